/*
 * Copies in-memory play item, sub path, sub play item, sub clip entry and clip info objects into
 * rows of the shared m_dataSet. A key found by Rows.Find updates its row in place; otherwise a new
 * row is created and added. Each Set…Core method finds or creates the row, and an UpdateRowOf…
 * method writes the columns, then writes child tables keyed by the owner's ID. An optional value
 * becomes DBNull when the object's matching …Flg check is false. Ordered children are rebuilt as a
 * list of child IDs in source order, handed to UpdateOrders with the owner's ID, and clip stream
 * rows are reconciled against existing ones before leftovers are deleted.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using QuareTor.Common.Error;
using QuareTor.Resource;

namespace QuareTor.Database.DataSet
{
	public	partial class	DataSetAccessor
	{
		///////////////////////////////////////////////////////////////
		protected void	SetDbPlayItemToDataSetCore(DbPlayItem playItem)
		{
			DataTable	playItemsTable	= m_dataSet.PlayItemsTable;
			// Find looks up by the table's primary key, so a play item that is already stored is
			// updated in place rather than duplicated.
			DataRow		row				= playItemsTable.Rows.Find(playItem.GetId());
			if (row == null)
			{
				// A new row stays detached while UpdateRowOfPlayItems fills it and is only added
				// afterwards.
				row	= playItemsTable.NewRow();
				row["ID"]				= playItem.GetId();
			}
			UpdateRowOfPlayItems(row,playItem);
			// Only a row created above is still Detached; a found row already belongs to the
			// table, and Rows.Add would reject it a second time.
			if (row.RowState == DataRowState.Detached)
			{
				playItemsTable.Rows.Add(row);
			}
		}

		protected void	UpdateRowOfPlayItems(DataRow row, DbPlayItem playItem)
		{
			try
			{
				// BeginEdit holds back change events and constraint checks until EndEdit, and the
				// finally block closes the edit even if one of the getters throws partway.
				row.BeginEdit();
				row["IsMultiAngle"]					= playItem.GetIsMultiAngle();
				row["ConnectionCondition"]			= playItem.GetConnectionCondition();
				row["RefToStcID"]					= playItem.GetRefToStcId();
				row["InTime"]						= playItem.GetInTime();
				row["OutTime"]						= playItem.GetOutTime();
				// The column gets DBNull when the flag is false, so a value saved earlier does not
				// survive once the play item no longer has one.
				if (playItem.IsUoMaskTableIdFlg())
				{
					row["UoMaskTableID"]				= playItem.GetUoMaskTableId();
				}
				else
				{
					row["UoMaskTableID"]				= DBNull.Value;
				}
				row["PlayItemRandomAccessFlag"]		= playItem.GetPlayItemRandomAccessFlag();
				// Only the first element of the array returned by GetStillMode is stored.
				row["StillMode"]					= playItem.GetStillMode()[0];
				row["StillTime"]					= playItem.GetStillTime();
				if (playItem.IsClipInfoIdRefFlg())
				{
					row["ClipInfoIDRef"]				= playItem.GetClipInfoIdRef();
				}
				else
				{
					row["ClipInfoIDRef"]				= DBNull.Value;
				}
				row["IsDifferentAudios"]			= playItem.GetIsDifferentAudios();
			}
			finally
			{
				row.EndEdit();
			}

			// Stream Tableに関わる要素は、自前で面倒を見る必要がある!!!
			DeleteRowOfStnTables(row);
			// The stream rows are rewritten only after DeleteRowOfStnTables has run for this row;
			// when GetStnTableBlock returns null, nothing is written back.
			DbStnTableBlock	stnTableBlock	= playItem.GetStnTableBlock();
			if (stnTableBlock != null)
			{
				SetDbStnTableBlockToDataSetCore(stnTableBlock, playItem.GetId());
			}

			// MultiAngleの要素を自分の管理下に
			MultiAngleBlock	multiAngleBlock		= playItem.GetMultiAngleBlock();
			// GetMultiAngleBlock must return an object here, because UpdateRowOfMultiAngleBlocks
			// reads from it without a check.
			SetDbMultiAngleBlockToDataSetCore(multiAngleBlock, playItem.GetId());
		}

		/// <summary>
		/// Finds or creates the multi-angle row of one play item; its primary key is the play item
		/// ID itself, so a play item has at most one such row.
		/// </summary>
		protected void	SetDbMultiAngleBlockToDataSetCore(MultiAngleBlock multiAngleBlock, long playItemId)
		{
			// カレントのPlayItemIDをもとに探す。
			DataTable				multiAngleBlocksTable	= m_dataSet.MultiAngleBlocksTable;
			DataRow					row						= multiAngleBlocksTable.Rows.Find(playItemId);
			if (row == null)
			{
				row	= multiAngleBlocksTable.NewRow();
				row["ID"]				= playItemId;
			}
			UpdateRowOfMultiAngleBlocks(row, multiAngleBlock,playItemId);
		}

		/// <summary>
		/// Writes the seamless flag and attaches the row if it is new, then replaces all angles
		/// under it. Old angles reached through the relation are removed, each incoming angle gets
		/// a new row, and the new IDs are put in order by UpdateOrders.
		/// </summary>
		protected void	UpdateRowOfMultiAngleBlocks(DataRow row, MultiAngleBlock multiAngleBlock, long playItemId)
		{
			row["IsSeamlessAngleChange"] = multiAngleBlock.GetIsSeamlessAngleChange();
			// The row is attached before the child lookup below, so the relation is followed from
			// a row that is in the table.
			if (row.RowState == DataRowState.Detached)
			{
				m_dataSet.MultiAngleBlocksTable.Rows.Add(row);
			}

			// きわめて初歩的な Angleの削除
			DataRow[]	rows	= row.GetChildRows(m_dataSet.AnglesToOwnerMultiAngleBlockRelation);
			foreach (DataRow childRow in rows)
			{
				RemoveAngleByAngleID(((long)childRow["AngleID"]));
			}
			// Holds the new angle IDs in the order GetAngle yields them; UpdateOrders then uses
			// that order for the link rows owned by this play item's ID.
			ArrayList	angleIdList	= new ArrayList();
			foreach (Angle angle in multiAngleBlock.GetAngle())
			{
				angleIdList.Add(SetDbAngleToDataSetCore(angle));
			}
			// 一時的にAngleの順序を記撥


			UpdateOrders(		m_dataSet.AngleToMultiAngleBlockTable	// TargetTable DataTable型
							,	angleIdList								// SourceItemsList ICollection型
							,	"OwnerID"								// TargetColumnName string型
							,	playItemId);							// OwnerClassInstanceID object型


		}
		
		protected long 	SetDbAngleToDataSetCore(Angle angle)
		{
			DataTable	anglesTable	= m_dataSet.AnglesTable;
			// Every call creates a new angle row and never matches an existing one, which is why
			// the caller removes the old angles first.
			DataRow		row			= anglesTable.NewRow();

			UpdateRowOfAngles(row, angle);
			if (row.RowState == DataRowState.Detached)
			{
				anglesTable.Rows.Add(row);
			}
			// AngleID is not written by this code, so its value comes from the table's column
			// definition; Convert.ToInt64 returns it as the long the caller collects.
			return	Convert.ToInt64(row["AngleID"]);
		}

		/// <summary>
		/// An angle row receives only these two references, and each becomes DBNull when its flag
		/// is false.
		/// </summary>
		protected void	UpdateRowOfAngles(DataRow row, Angle angle)
		{
			if (angle.IsRefToStcIdFlg())
			{
				row["RefToStcID"]	= angle.GetRefToStcId();
			}
			else
			{
				row["RefToStcID"]	= DBNull.Value;
			}
			if (angle.IsClipInfoIdRefFlg())
			{
				row["ClipInfoIDRef"]				= angle.GetClipInfoIdRef();
			}
			else
			{
				row["ClipInfoIDRef"]				= DBNull.Value;
			}
		}

		/// <summary>
		/// Writes the six stream lists of a stream number table, each into its own table keyed by
		/// (position, play item ID). For example, the third primary audio stream of play item 7 is
		/// looked up with keys {2, 7}, and a new row is added if none exists. This method leaves
		/// rows at positions beyond the incoming count as they are.
		/// </summary>
		protected void	SetDbStnTableBlockToDataSetCore(DbStnTableBlock stnTable, long playItemId)
		{
			#region LoopVideoStream
			int				videoIndex		= 0;
			DataTable		videoStreamTable	= m_dataSet.LoopVideoStreamTable;
			foreach (DbPlayItemStreamInfo videoStream in stnTable.GetLoopVideoStream())
			{
				#region LoopVideoOneStream
				// The order of the key values must match the order of the table's primary-key
				// columns for Find to hit.
				object[]	findVideoStreamKeys = new object[]{videoIndex,playItemId};
				DataRow	videoRow	= videoStreamTable.Rows.Find(findVideoStreamKeys);
				if (videoRow == null)
				{
					videoRow	= videoStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				// The loop index is passed as the order, so a stream's position in the source list
				// becomes both its Order column and half of its lookup key.
				UpdateRowOfLoopVideo(videoRow,videoStream,videoIndex,playItemId);
				if (videoRow.RowState == DataRowState.Detached)
				{
					videoStreamTable.Rows.Add(videoRow);
				}
				#endregion
				// The index advances for every stream, so positions stay dense from 0 to count
				// minus 1.
				videoIndex++;
			}
			#endregion

			#region LoopPrimaryAudioStream
			int				priAudioIndex		= 0;
			DataTable		priAudioStreamTable	= m_dataSet.LoopPrimaryAudioStreamTable;
			foreach (DbPlayItemStreamInfo priAudioStream in stnTable.GetLoopPrimaryAudioStream())
			{
				#region LoopPrimaryAudio
				object[]	findPriAudioStreamKeys = new object[]{priAudioIndex,playItemId};
				DataRow	priAudioRow	= priAudioStreamTable.Rows.Find(findPriAudioStreamKeys);
				if (priAudioRow == null)
				{
					priAudioRow	= priAudioStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				UpdateRowOfLoopPrimaryAudio(priAudioRow,priAudioStream,priAudioIndex,playItemId);
				if (priAudioRow.RowState == DataRowState.Detached)
				{
					priAudioStreamTable.Rows.Add(priAudioRow);
				}
				#endregion
				priAudioIndex++;
			}
			#endregion

			#region LoopPgTextSsStream
			int				pgTextStIndex		= 0;
			DataTable		pgTextStStreamTable	= m_dataSet.LoopPgTextStStreamTable;
			foreach (DbPlayItemStreamInfo pgTextStStream in stnTable.GetLoopPgTextStStream())
			{
				#region LoopPgTextEs
				object[]	findPgTextStStreamKeys = new object[]{pgTextStIndex,playItemId};
				DataRow		pgTextStRow	= pgTextStStreamTable.Rows.Find(findPgTextStStreamKeys);
				if (pgTextStRow == null)
				{
					pgTextStRow	= pgTextStStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				UpdateRowOfLoopPgTextSt(pgTextStRow,pgTextStStream,pgTextStIndex,playItemId);
				if (pgTextStRow.RowState == DataRowState.Detached)
				{
					pgTextStStreamTable.Rows.Add(pgTextStRow);
				}
				#endregion
				pgTextStIndex++;
			}
			#endregion

			#region LoopIGStream
			int				igIndex		= 0;
			DataTable		igStreamTable	= m_dataSet.LoopIgStreamTable;
			foreach (DbPlayItemStreamInfo igStream in stnTable.GetLoopIgStream())
			{
				#region LoopIG
				object[]	findIgStreamKeys = new object[]{igIndex,playItemId};
				DataRow		igRow	= igStreamTable.Rows.Find(findIgStreamKeys);
				if (igRow == null)
				{
					igRow	= igStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				UpdateRowOfLoopIg(igRow, igStream, igIndex, playItemId);
				if (igRow.RowState == DataRowState.Detached)
				{
					igStreamTable.Rows.Add(igRow);
				}
				#endregion
				igIndex++;
			}
			#endregion

			#region LoopSecondaryAudioStream
			int				secAudioIndex		= 0;
			DataTable		secAudioStreamTable	= m_dataSet.LoopSecondaryAudioStreamTable;
			foreach (DbPlayItemStreamInfo_SecAudio secAudioStream in stnTable.GetLoopSecondaryAudioStream())
			{
				#region LoopSecondaryAudio
				object[]	findSecAudioStreamKeys = new object[]{secAudioIndex,playItemId};
				DataRow	secAudioRow	= secAudioStreamTable.Rows.Find(findSecAudioStreamKeys);
				if (secAudioRow == null)
				{
					secAudioRow	= secAudioStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				UpdateRowOfLoopSecondaryAudio(secAudioRow,secAudioStream,secAudioIndex,playItemId);
				if (secAudioRow.RowState == DataRowState.Detached)
				{
					secAudioStreamTable.Rows.Add(secAudioRow);
				}
				// Runs after the row is in the table, because it reads the row's auto-numbered
				// PlayItemStreamInfID and uses it as the owner of the combination rows.
				UpdateRowOfStreamInfo_SecAudio(secAudioRow,secAudioStream);
				#endregion
				secAudioIndex++;
			}
			#endregion

			#region LoopSecondaryVideoStream
			int				secVideoIndex		= 0;
			DataTable		secVideoStreamTable	= m_dataSet.LoopSecondaryVideoStreamTable;
			foreach (DbPlayItemStreamInfo_SecVideo secVideoStream in stnTable.GetLoopSecondaryVideoStream())
			{
				#region LoopSecondaryVideo
				object[]	findSecVideoStreamKeys = new object[]{secVideoIndex,playItemId};
				DataRow		secVideoRow	= secVideoStreamTable.Rows.Find(findSecVideoStreamKeys);
				if (secVideoRow == null)
				{
					secVideoRow	= secVideoStreamTable.NewRow();
					// PlayItemStreamInfIDは自動採番なのでここでは設定しない
				}
				UpdateRowOfLoopSecondaryVideo(secVideoRow, secVideoStream, secVideoIndex, playItemId);
				if (secVideoRow.RowState == DataRowState.Detached)
				{
					secVideoStreamTable.Rows.Add(secVideoRow);
				}
				// Same as the secondary audio case: the row must be added before its
				// PlayItemStreamInfID is read.
				UpdateRowOfStreamInfo_SecVideo(secVideoRow,secVideoStream);
				#endregion
				secVideoIndex++;
			}
			#endregion
		}

		/// <summary>
		/// All six wrappers below pass their arguments unchanged to UpdateRowOfStreamInfo, so every
		/// stream kind gets the same columns.
		/// </summary>
		protected void	UpdateRowOfLoopVideo(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfLoopPrimaryAudio(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfLoopPgTextSt(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfLoopIg(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfLoopSecondaryAudio(DataRow row, DbPlayItemStreamInfo_SecAudio streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfLoopSecondaryVideo(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			UpdateRowOfStreamInfo(row, streamInfo, order, playItemId);
		}
		protected void	UpdateRowOfStreamInfo(DataRow row, DbPlayItemStreamInfo streamInfo, int order, long playItemId)
		{
			row["ParentObjectID"] = streamInfo.GetParentObjectId();
			row["StreamPatentClipID"] = streamInfo.GetStreamParentClipId();
			row["StreamObjectType"] = streamInfo.GetStreamObjectType();
			row["StreamObjectID"] = streamInfo.GetStreamObjectId();
			// The entry type decides which reference columns are filled. 0x01 writes the main clip
			// PID. 0x02 writes the sub path, the sub clip entry and the sub clip PID. 0x03 writes
			// the sub path and the main clip PID. Any other value writes none of them, and
			// reference columns not named in the chosen case keep whatever the row held before.
			byte	bEntry = streamInfo.GetStreamEntryType();
			row["StreamEntryType"] = bEntry;
			switch (bEntry)
			{
			case	0x01:
				row["RefToStreamPIDofMainClip"] = streamInfo.GetRefToStreamPidOfMainClip();
				break;
			case	0x02:
				row["RefToSubPathID"] = streamInfo.GetRefToSubPathId();
				row["RefToSubClipEntryID"] = streamInfo.GetRefToSubClipEntryId();
				row["RefToStreamPIDofSubClip"] = streamInfo.GetRefToStreamPidOfSubClip();
				break;
			case	0x03:
				row["RefToSubPathID"] = streamInfo.GetRefToSubPathId();
				row["RefToStreamPIDofMainClip"] = streamInfo.GetRefToStreamPidOfMainClip();
				break;
			}
			// Order and OwnerID together match the (position, play item ID) key the caller used
			// with Find.
			row["Order"] = order;
			row["OwnerID"] = playItemId;
		}

		/// <summary>
		/// Appends one combination row for each primary audio stream ID that the secondary audio
		/// stream refers to, all owned by the stream's PlayItemStreamInfID.
		/// </summary>
		protected void	UpdateRowOfStreamInfo_SecAudio(DataRow row, DbPlayItemStreamInfo_SecAudio streamInfo)
		{
			DataTable	combTable	= m_dataSet.CombInfoSecAudioPriAudioTable;
			// The unboxing cast needs an Int64 value; a DBNull or a value of another type throws
			// InvalidCastException.
			long		ownerId = (long)row["PlayItemStreamInfID"];
			foreach (ushort streamIDRef in streamInfo.GetLoopPriAudioStreamIdRef())
			{
				SetCombSecAudioPriAudioToDataSetCore(streamIDRef,ownerId);
			}
		}
		protected void	SetCombSecAudioPriAudioToDataSetCore(ushort streamIDRef, long ownerId)
		{
			DataTable		combTable	= m_dataSet.CombInfoSecAudioPriAudioTable;
			// Always a new row; no existing combination with the same owner and stream ID is
			// looked up.
			DataRow			row			= combTable.NewRow();

			UpdateRowOfCombSecAudioPriAudio(row, streamIDRef, ownerId);
			if (row.RowState == DataRowState.Detached)
			{
				combTable.Rows.Add(row);
			}
		}
		protected void	UpdateRowOfCombSecAudioPriAudio(DataRow row, ushort streamIDRef, long ownerId)
		{
			row["StreamIDRef"]			= streamIDRef;
			row["OwnerID"]			= ownerId;
		}

		/// <summary>
		/// Works like the secondary audio case but over two lists, the audio and the PG/text
		/// streams referenced for picture-in-picture, each written to its own combination table
		/// under the same owner ID.
		/// </summary>
		protected void	UpdateRowOfStreamInfo_SecVideo(DataRow row, DbPlayItemStreamInfo_SecVideo streamInfo)
		{
			DataTable	combTable1	= m_dataSet.CombInfoSecVideoSecAudioForPiPTable;
			long		ownerId = (long)row["PlayItemStreamInfID"];
			foreach (ushort streamIDRef in streamInfo.GetLoopSecAudioForPiPStreamIdRef())
			{
				SetCombSecVideoSecAudioForPiPToDataSetCore(streamIDRef,ownerId);
			}
			DataTable	combTable2	= m_dataSet.CombInfoSecVideoPGTextSTForPiPTable;
			ownerId = (long)row["PlayItemStreamInfID"];
			foreach (ushort streamIDRef in streamInfo.GetLoopPgTextStForPiPStreamIdRef())
			{
				SetCombSecVideoPgTextStForPiPToDataSetCore(streamIDRef,ownerId);
			}
		}
		/// <summary>
		/// Like SetCombSecAudioPriAudioToDataSetCore, every call appends a new row without looking
		/// for an existing one.
		/// </summary>
		protected void	SetCombSecVideoSecAudioForPiPToDataSetCore(ushort streamIDRef, long ownerId)
		{
			DataTable		combTable	= m_dataSet.CombInfoSecVideoSecAudioForPiPTable;
			DataRow			row			= combTable.NewRow();

			UpdateRowOfCombSecVideoSecAudioForPiP(row, streamIDRef, ownerId);
			if (row.RowState == DataRowState.Detached)
			{
				combTable.Rows.Add(row);
			}
		}
		protected void	UpdateRowOfCombSecVideoSecAudioForPiP(DataRow row, ushort streamIDRef, long ownerId)
		{
			row["StreamIDRef"]			= streamIDRef;
			row["OwnerID"]			= ownerId;
		}
		protected void	SetCombSecVideoPgTextStForPiPToDataSetCore(ushort streamIDRef, long ownerId)
		{
			DataTable		combTable	= m_dataSet.CombInfoSecVideoPGTextSTForPiPTable;
			DataRow			row			= combTable.NewRow();

			UpdateRowOfCombSecVideoPgTextStForPiP(row, streamIDRef, ownerId);
			if (row.RowState == DataRowState.Detached)
			{
				combTable.Rows.Add(row);
			}
		}
		protected void	UpdateRowOfCombSecVideoPgTextStForPiP(DataRow row, ushort streamIDRef, long ownerId)
		{
			row["StreamIDRef"]			= streamIDRef;
			row["OwnerID"]			= ownerId;
		}

		/// <summary>
		/// The base-object part is stored first, then the sub path's own row.
		/// </summary>
		protected void	SetDbSubPathToDataSet(DbSubPath subPath)
		{
			SetDbDataObjectBaseToDataSet(subPath);
			SetDbSubPathToDataSetCore(subPath);
		}

		protected void	SetDbSubPathToDataSetCore(DbSubPath subPath)
		{
			DataTable	subPathsTable	= m_dataSet.SubPathsTable;
			DataRow		row				= subPathsTable.Rows.Find(subPath.GetId());
			if (row == null)
			{
				row	= subPathsTable.NewRow();
				row["ID"]					= subPath.GetId();
				// A new row is added as soon as its ID is set, so it is already in the table when
				// UpdateRowOfSubPaths runs, and the Detached check below does nothing for it.
				subPathsTable.Rows.Add(row);
			}
			UpdateRowOfSubPaths(row,subPath);
			if (row.RowState == DataRowState.Detached)
			{
				subPathsTable.Rows.Add(row);
			}
		}
		protected void	UpdateRowOfSubPaths(DataRow row, DbSubPath subPath)
		{
			row["SubPathType"]			= subPath.GetSubPathType();
			row["IsRepeatSubPath"]		= subPath.GetIsRepeatSubPath();

			// Lays out the link rows owned by this sub path in the order of GetSubPlayItemIdList.
			UpdateOrders(		m_dataSet.SubPlayItemToSubPathTable		// TargetTable DataTable型
							,	subPath.GetSubPlayItemIdList()			// SourceItemsList ICollection型
							,	"OwnerID"								// TargetColumnName string型
							,	subPath.GetId());						// OwnerClassInstanceID object型
		}

		protected void	SetDbSubPlayItemToDataSet(DbSubPlayItem subPlayItem)
		{
			SetDbDataObjectBaseToDataSet(subPlayItem);
			SetDbSubPlayItemToDataSetCore(subPlayItem);
		}

		protected void	SetDbSubPlayItemToDataSetCore(DbSubPlayItem subPlayItem)
		{
			DataTable	subPlayItemTable	= m_dataSet.SubPlayItemTable;
			// Same find-or-create as for sub paths: a new row is added right after its ID is set.
			DataRow		row					= subPlayItemTable.Rows.Find(subPlayItem.GetId());
			if (row == null)
			{
				row	= subPlayItemTable.NewRow();
				row["ID"]					= subPlayItem.GetId();
				subPlayItemTable.Rows.Add(row);
			}
			UpdateRowOfSubPlayItems(row, subPlayItem);
			if (row.RowState == DataRowState.Detached)
			{
				subPlayItemTable.Rows.Add(row);
			}
		}
		/// <summary>
		/// Writes the sub play item's columns, with DBNull for each optional reference whose flag
		/// is false, then reconciles its sub clip entries and their order.
		/// </summary>
		protected void	UpdateRowOfSubPlayItems(DataRow row,DbSubPlayItem subPlayItem)
		{
			row["IsMultiClipEntries"]		= subPlayItem.GetIsMultiClipEntries();
			if (subPlayItem.IsRefToStcIdFlg())
			{
				row["RefToStcID"]		= subPlayItem.GetRefToStcId();
			}
			else
			{
				row["RefToStcID"]		= DBNull.Value;
			}
			row["SubPlayItemInTime"]	= subPlayItem.GetSubPlayItemInTime();
			row["SubPlayItemOutTime"]	= subPlayItem.GetSubPlayItemOutTime();
			if (subPlayItem.IsSyncPlayItemIdFlg())
			{
				row["SyncPlayItemId"]	= subPlayItem.GetSyncPlayItemId();
			}
			else
			{
				row["SyncPlayItemId"]	= DBNull.Value;
			}
			row["SyncStartPtsOfPlayItem"]	= subPlayItem.GetSyncStartPtsOfPlayItem();
			if (subPlayItem.IsClipInfoIdRefFlg())
			{
				row["ClipInfoIDRef"]	= subPlayItem.GetClipInfoIdRef();
			}
			else
			{
				row["ClipInfoIDRef"]	= DBNull.Value;
			}
			row["SpConnectionCondtion"]		= subPlayItem.GetSpConnectionCondtion();

			// きわめて初歩的な SubClipEntryToSubPlayItemTable の削除
			ArrayList	table	= SelectDataRows(m_dataSet.SubClipEntryToSubPlayItemTable,"OwnerID",subPlayItem.GetId());
			// The link rows map each SubClipEntryID to its SubClipEntriesEntryID. IDs still in
			// GetSubClipEntryIdList are taken out of the map, and the entries left over are
			// deleted. For example, links {1→10, 2→11, 3→12} with the current list {1, 3} leave
			// {2→11}, so entry 11 is deleted.
			Hashtable	removalSubEntryIndexTable	= new Hashtable();	// SubClipEntryID　　　⇒　SubClipEntriesEntryID
			foreach (DataRow subEntryRelation in table)
			{
				// Hashtable.Add throws ArgumentException on a duplicate key, so two link rows with
				// the same SubClipEntryID under one owner would throw here. The values are later
				// enumerated as long, so SubClipEntriesEntryID must hold Int64.
				removalSubEntryIndexTable.Add(subEntryRelation["SubClipEntryID"],subEntryRelation["SubClipEntriesEntryID"]);
			}
			foreach (object oldSubEntryIndex in subPlayItem.GetSubClipEntryIdList())
			{
				// Removing a key that is not present does nothing, so IDs new to the list are
				// simply skipped here.
				removalSubEntryIndexTable.Remove(oldSubEntryIndex);
			}
			// 生き残っているSubClipEntriesEntryIDを削除
			foreach (long removalSubClipEntriesEntryIndex in removalSubEntryIndexTable.Values)
			{
				DeleteSubClipEntryFromDataSetBySubClipEntriesEntryID(removalSubClipEntriesEntryIndex);
			}

			// This call passes the sub play item ID as an extra second argument, so it resolves to
			// a different UpdateOrders overload than the other calls in this file.
			UpdateOrders(		m_dataSet.SubClipEntryToSubPlayItemTable	// TargetTable DataTable型
							,	subPlayItem.GetId()
							,	subPlayItem.GetSubClipEntryIdList()							// SourceItemsList ICollection型
							,	"OwnerID"									// TargetColumnName string型
							,	subPlayItem.GetId()							// OwnerClassInstanceID object型
							);
		}


		/// <summary>
		/// The index is passed through as the sub clip entry ID.
		/// </summary>
		protected void	SetDbSubClipEntryToDataSet(SubClipEntry dbSubClipEntry, long subPlayItemId, ushort index)
		{
			SetDbSubClipEntryToDataSetCore(dbSubClipEntry, subPlayItemId, index);
		}

		/// <summary>
		/// Works in two steps. First the link row, keyed by (sub play item ID, sub clip entry ID),
		/// is found or created with Order 0. Then the entry row is found or created by the link's
		/// SubClipEntriesEntryID, and that ID is copied onto it so both rows share one key.
		/// </summary>
		protected void	SetDbSubClipEntryToDataSetCore(SubClipEntry dbSubClipEntry, long subPlayItemId, ushort subClipEntryId)
		{
			DataTable		subClipEntriesTable			= m_dataSet.SubClipEntriesTable;
			DataTable		subClipEntryToSubPlayItem	= m_dataSet.SubClipEntryToSubPlayItemTable;
			DataRowCollection col						= subClipEntryToSubPlayItem.Rows;	// Find 用
			DataRow		subEntryRelationRow,subEntryRow;
			object[]	findKeys						= new object[]{subPlayItemId,subClipEntryId};
			subEntryRelationRow	= col.Find(findKeys);
			if (subEntryRelationRow == null)
			{
				subEntryRelationRow	= subClipEntryToSubPlayItem.NewRow();
				subEntryRelationRow["OwnerID"]					= subPlayItemId;			// SPIのID
				subEntryRelationRow["SubClipEntryID"]			= subClipEntryId;			// SCEのID
				subEntryRelationRow["Order"]					= 0;
				// The link row is added before its SubClipEntriesEntryID is read below; this
				// method never writes that column, so the value comes from the table's column
				// definition.
				subClipEntryToSubPlayItem.Rows.Add(subEntryRelationRow);
			}
			// 位置付けのアルゴリズムが融通が利かなかったか・・・（残念・・・）
			subEntryRow	= subClipEntriesTable.Rows.Find(subEntryRelationRow["SubClipEntriesEntryID"]);
			if (subEntryRow == null)
			{
				subEntryRow	= subClipEntriesTable.NewRow();
			}
			// Copying the key from the link row is what ties a newly created entry row to its
			// link.
			subEntryRow["SubClipEntriesEntryID"]	= subEntryRelationRow["SubClipEntriesEntryID"];
			UpdateRowOfSubClipEntries(subEntryRow,dbSubClipEntry);
			if (subEntryRow.RowState == DataRowState.Detached)
			{
				subClipEntriesTable.Rows.Add(subEntryRow);
			}
		}

		protected void	UpdateRowOfSubClipEntries(DataRow row, SubClipEntry dbSubClipEntry)
		{
			if (dbSubClipEntry.IsRefToStcIdFlg())
			{
				row["RefToStcID"] = dbSubClipEntry.GetRefToStcId();
			}
			else
			{
				row["RefToStcID"] = DBNull.Value;
			}
			if (dbSubClipEntry.IsClipInfoIdRefFlg())
			{
				row["ClipInfoIDRef"]				= dbSubClipEntry.GetClipInfoIdRef();
			}
			else
			{
				row["ClipInfoIDRef"]				= DBNull.Value;
			}
		}

		protected void	SetDbClipInfoToDataSet(DbClipInfo clipInfo)
		{
			SetDbDataObjectBaseToDataSet(clipInfo);
			SetDbClipInfoToDataSetCore(clipInfo);
		}

		/// <summary>
		/// Finds or creates a clip info row. SetClipInfoBDIDsTable runs only for a new row, while
		/// it is still detached; UpdateRowOfClipInfos then adds it to the table.
		/// </summary>
		protected void SetDbClipInfoToDataSetCore(DbClipInfo clipInfo)
		{
			DataTable	clipInfosTable	= m_dataSet.ClipInfosTable;
			DataRow		row				= clipInfosTable.Rows.Find(clipInfo.GetId());
			if (row == null)
			{
				row	= clipInfosTable.NewRow();
				row["ID"]					= clipInfo.GetId();
				SetClipInfoBDIDsTable(clipInfo,row);
			}
			UpdateRowOfClipInfos(row, clipInfo);
		}
		/// <summary>
		/// Writes the clip info columns and its references, then reconciles each of the seven
		/// stream kinds in turn: video, primary audio, PG, IG, TextST, secondary audio and
		/// secondary video.
		/// </summary>
		protected void	UpdateRowOfClipInfos(DataRow row, DbClipInfo clipInfo)
		{
			row["TsUpdateFlag"]			= clipInfo.GetTsUpdateFlag();
			row["ApplicationType"]		= clipInfo.GetApplicationType();
			row["TsRecordingRate"]		= clipInfo.GetTsRecordingRate();
			if (clipInfo.IsExtensionDataIdRefFlg())
			{
				row["ExtensionDataIdRef"]	= clipInfo.GetExtensionDataIdRef();
			}
			else
			{
				row["ExtensionDataIdRef"]	= DBNull.Value;
			}
			row["IsUsedContent"]		= clipInfo.GetIsUsedContent();
			if (clipInfo.IsBDSystemUseDescriptorFlg())
			{
				row["BDSystemUseDescriptor"]	= clipInfo.GetBDSystemUseDescriptor();
			}
			else
			{
				row["BDSystemUseDescriptor"]	= DBNull.Value;
			}
			// The row must be in the table before SetDbRefOfClipInfoToDataSetCore and the
			// GetChildRows calls below follow relations from it.
			if (row.RowState == DataRowState.Detached)
			{
				m_dataSet.ClipInfosTable.Rows.Add(row);
			}
			SetDbRefOfClipInfoToDataSetCore(row,clipInfo);

			// クリップストリームの削除
			Hashtable	removalClipTable			= new Hashtable();
			// Both maps are keyed by StreamInfoID. removalClipTable holds the link rows and
			// removalAssetTable the ClipStreamInfo rows. They start with every old stream of the
			// current kind, SetDbClipStreamInfo takes out those it reuses, and
			// RemoveDbClipStreamInfo deletes the rest.
			Hashtable	removalAssetTable			= new Hashtable();
			DataRow[]	oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.VideoStreamInfosToOwnerClipInfoRelation);
			ArrayList	oldStreamInfoList			= new ArrayList();
			DataRow		oldStreamInfo;
			foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
			{
				oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
				if (oldStreamInfo != null)
				{
					// Hashtable.Add throws on a duplicate StreamInfoID, so each old stream may
					// appear only once per kind.
					removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
					removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
				}
				oldStreamInfoList.Add(oldStreamInfo);
			}

			ArrayList	streamInfoList;

			// Video
			{
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoop_VideoStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				// streamInfoList holds StreamInfoIDs in source order, so UpdateOrders lays out
				// this kind's rows for the clip info in that order before the unused rows are
				// deleted.
				UpdateOrders(
					m_dataSet.VideoStreamInfoTable,	// TargetTable DataTable型
					streamInfoList,					// SourceItemsList ICollection型
					"OwnerID",						// TargetColumnName string型
					clipInfo.GetId());				// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				// The maps are cleared so the next stream kind starts without this kind's
				// leftovers.
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// PrimaryAudio
			{
				// Each following block repeats the video steps for one kind, refilling the shared
				// oldStreamInfoList from that kind's relation.
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.PrimaryAudioStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopPrimaryAudioStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.PrimaryAudioStreamInfoTable,// TargetTable DataTable型
					streamInfoList,						// SourceItemsList ICollection型
					"OwnerID",							// TargetColumnName string型
					clipInfo.GetId());					// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// PG
			{
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.PGStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopPGStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.PGStreamInfoTable,	// TargetTable DataTable型
					streamInfoList,					// SourceItemsList ICollection型
					"OwnerID",						// TargetColumnName string型
					clipInfo.GetId());				// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// IG
			{
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.IGStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopIGStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.IGStreamInfoTable,	// TargetTable DataTable型
					streamInfoList,					// SourceItemsList ICollection型
					"OwnerID",						// TargetColumnName string型
					clipInfo.GetId());				// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// TextST
			{
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.TextSTStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopTextSTStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.TextSTStreamInfoTable,// TargetTable DataTable型
					streamInfoList,					// SourceItemsList ICollection型
					"OwnerID",						// TargetColumnName string型
					clipInfo.GetId());				// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// SecondaryAudio
			{
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.SecondaryAudioStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopSecondaryAudioStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.SecondaryAudioStreamInfoTable,// TargetTable DataTable型
					streamInfoList,						// SourceItemsList ICollection型
					"OwnerID",							// TargetColumnName string型
					clipInfo.GetId());					// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
				removalClipTable.Clear();
				removalAssetTable.Clear();
			}
			// SecondaryVideo
			{
				oldStreamInfoRelationRows	= row.GetChildRows(m_dataSet.SecondaryVideoStreamInfosToOwnerClipInfoRelation);
				oldStreamInfoList.Clear();
				foreach (DataRow oldStreamInfoRelation in oldStreamInfoRelationRows)
				{
					oldStreamInfo	= m_dataSet.ClipStreamInfoTable.Rows.Find(oldStreamInfoRelation["StreamInfoID"]);
					if (oldStreamInfo != null)
					{
						removalClipTable.Add(oldStreamInfoRelation["StreamInfoID"],oldStreamInfoRelation);
						removalAssetTable.Add(oldStreamInfo["StreamInfoID"],oldStreamInfo);
					}
					oldStreamInfoList.Add(oldStreamInfo);
				}
				streamInfoList	= new ArrayList();
				foreach (DbClipStreamInfo streamInfo in clipInfo.GetLoopSecondaryVideoStream())
				{
					SetDbClipStreamInfo(streamInfo, streamInfoList, oldStreamInfoList, removalAssetTable, removalClipTable);
				}
				UpdateOrders(
					m_dataSet.SecondaryVideoStreamInfoTable,// TargetTable DataTable型
					streamInfoList,							// SourceItemsList ICollection型
					"OwnerID",								// TargetColumnName string型
					clipInfo.GetId());						// OwnerClassInstanceID object型
				RemoveDbClipStreamInfo(removalAssetTable, removalClipTable);
			}
		}

		/// <summary>
		/// Matches one incoming stream against the old rows of its kind on ParentObjectID,
		/// ClipStreamType, StreamAssetId and StreamObjectType, and only the first match is used. A
		/// match with equal Offset, Duration and OffsetFromVideo is reused as it is. A match with
		/// different timing goes to UpdateRowOfClipStreamTimeInfo, and the ID it returns is listed.
		/// Either way the row is taken out of both removal maps. Without a match,
		/// UpdateRowOfClipStreamInfos creates the stream and its ID is listed.
		/// </summary>
		protected void	SetDbClipStreamInfo(DbClipStreamInfo clipStreamInfo,
										ArrayList idList, ArrayList rowList, Hashtable removalClipTable, Hashtable removalAssetTable)
		{
			bool	isUpdated	= false;
			foreach (DataRow row in rowList)
			{
				DbStreamTimeInfo	timeInfo = clipStreamInfo.GetStreamTimeInfo();
				// These unboxing casts need the columns to hold Int64, and the timing casts below
				// need UInt64; any other stored type throws InvalidCastException.
				if (((long)row["ParentObjectID"] == clipStreamInfo.GetParentObjectId()) &&
					((long)row["ClipStreamType"] == clipStreamInfo.GetClipStreamType()) &&
					((long)row["StreamAssetId"] == clipStreamInfo.GetStreamAssetId()) &&
					((long)row["StreamObjectType"] == clipStreamInfo.GetStreamObjectType()))
				{
					if (((ulong)row["Offset"] == timeInfo.GetOffset()) &&
						((ulong)row["Duration"] == timeInfo.GetDuration()) &&
						((ulong)row["OffsetFromVideo"] == timeInfo.GetOffsetFromVideo()))
					{
						// The existing ID is listed unchanged, so this stream keeps its position
						// in the ordering.
						idList.Add(row["StreamInfoID"]);
						removalClipTable.Remove(row["StreamInfoID"]);
						removalAssetTable.Remove(row["StreamInfoID"]);
						isUpdated	= true;
						break;
					}
					else
					{
						long	subId	= UpdateRowOfClipStreamTimeInfo(row,timeInfo);
						idList.Add(subId);
						removalClipTable.Remove(row["StreamInfoID"]);
						removalAssetTable.Remove(row["StreamInfoID"]);
						isUpdated	= true;
						break;
					}
				}
			}
			// No old row matched on the four identity fields, so the stream is stored as a new
			// one.
			if (isUpdated == false)
			{
				long	subId		= UpdateRowOfClipStreamInfos(clipStreamInfo);
				idList.Add(subId);
			}
		}

		/// <summary>
		/// Link rows are deleted before stream rows. DataRow.Delete removes rows added since the
		/// last AcceptChanges outright and marks the others as Deleted.
		/// </summary>
		protected void RemoveDbClipStreamInfo(Hashtable removalClipTable, Hashtable removalAssetTable)
		{
			foreach (DataRow row in removalClipTable.Values)
			{
				row.Delete();
			}
			foreach (DataRow row in removalAssetTable.Values)
			{
				row.Delete();
			}
		}

		/// <summary>
		/// Looks up the clip info row by ID and passes it on; if the clip info is not in the table,
		/// Find returns null and null is what gets passed.
		/// </summary>
		protected void	SetDbRefOfClipInfoToDataSet(DbClipInfo clipInfo)
		{
			DataRow		clipInfoRow	= m_dataSet.ClipInfosTable.Rows.Find(clipInfo.GetId());
			SetDbRefOfClipInfoToDataSetCore(clipInfoRow,clipInfo);
		}
	}
}
