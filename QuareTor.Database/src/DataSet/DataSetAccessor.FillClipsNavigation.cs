/*
 * Copies rows of the typed DataSet held in m_dataSet into domain objects: play-item stream tables,
 * sub paths, sub play items, clip infos with their stream lists, down-mix coefficients,
 * first-playback and top-menu scenarios, titles, movie objects, command lists and navigation
 * registers. Several fillers share one shape: they fetch the parent row through a ...ToDbObjects
 * relation, pass it to FillParamsOfDbObject for the base fields, and then call a ...Core method
 * for the type's own columns. The Core methods walk child relations. They order child rows with
 * the ...WithSortedByOrder helpers or with an Order-keyed Hashtable, and they build one nested
 * object per child row before adding it to the owner. Optional columns are guarded by DBNull
 * checks. Other columns are read with unboxing casts, which need both a value and the exact stored
 * type.
 */
using System;
using System.Collections;
using System.Data;
using QuareTor.Database;

using QuareTor.Resource;


namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// <para>Class name : DataSetAccessor</para>
	/// <para>Description : This class accesses DataSet ojbect and does CRUD procedure.</para>
	/// <para>UpdateInfo : 2008/12/31 for Ver0.86 (Movie Object )</para>
	/// </summary>
	public partial class DataSetAccessor
	{
		/// <summary>
		/// Reads six child relations of a PlayItems row in turn: loop video, primary audio,
		/// PG/TextST, IG, secondary audio and secondary video. For each relation, every non-null
		/// row returned by GetRowsWithSortedByOrder becomes a fresh stream-info object. That object
		/// is filled by the matching FillParamsOfLoop... method and appended with the matching
		/// Add... call, so within one kind the objects are appended in the helper's sequence. A
		/// relation with no child rows adds nothing for that kind.
		/// </summary>
		protected void FillParamsOfStnTableBlock(DbStnTableBlock stnTable, DataRow row)
		{
			DataRow[] rows;
			DbPlayItemStreamInfo loopStreamInfo;
			
			#region StreamInfo
			// ●親子関係の取得
			// - PlayItems : LoopVideoStream
			//				(0 or 1)
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopVideoStreamRelation);
			// プライマリビデオは必ずあると仮定する。
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					// Null entries in the helper's result are skipped, because the fill methods
					// index the row directly.
					if(null != childRow)
					{
						loopStreamInfo = new DbPlayItemStreamInfo();
						this.FillParamsOfLoopVideo(loopStreamInfo, childRow);
						stnTable.AddLoopVideoStream(loopStreamInfo);
					}
				}
			}
			// - PlayItems : LoopPrimaryAudioStream
			//				(0 or 1)
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopPrimaryAudioStreamRelation);
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					if(null != childRow)
					{
						loopStreamInfo = new DbPlayItemStreamInfo();
						this.FillParamsOfLoopPrimaryAudio(loopStreamInfo, childRow);
						stnTable.AddLoopPrimaryAudioStream(loopStreamInfo);
					}
				}
			}
			// - PlayItems : LoopPgTextStStream
			//				(0 or 1)
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopPgTextStStreamRelation);			
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					if(null != childRow)
					{
						loopStreamInfo = new DbPlayItemStreamInfo();
						this.FillParamsOfLoopPgTextSt(loopStreamInfo, childRow);
						stnTable.AddLoopPgTextStStream(loopStreamInfo);
					}
				}
			}
			// - PlayItems : LoopIgStream
			//				(0 or 1)
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopIgStreamRelation);
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					if(null != childRow)
					{
						loopStreamInfo = new DbPlayItemStreamInfo();
						this.FillParamsOfLoopIg(loopStreamInfo, childRow);
						stnTable.AddLoopIgStream(loopStreamInfo);
					}
				}
			}
			// - PlayItems : LoopSecondaryAudioStream
			//				(0 or more)
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopSecondaryAudioStreamRelation);
			// Secondary audio and video use their own stream-info types, which
			// FillParamsOfStreamInfo also accepts. These types additionally carry the
			// cross-reference ID lists read from the combination child rows.
			DbPlayItemStreamInfo_SecAudio secAudioInfo;
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					if(null != childRow)
					{
						secAudioInfo = new DbPlayItemStreamInfo_SecAudio();
						this.FillParamsOfLoopSecondaryAudio(secAudioInfo, childRow);
						stnTable.AddLoopSecondaryAudioStream(secAudioInfo);
					}
				}
			}
			// - PlayItems : LoopSecondaryVideoStream
			//				(0 or more)
			DbPlayItemStreamInfo_SecVideo secVideoInfo;
			rows = row.GetChildRows(m_dataSet.PlayItemsToLoopSecondaryVideoStreamRelation);
			if(rows.Length > 0)
			{
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(rows))
				{
					if(null != childRow)
					{
						secVideoInfo = new DbPlayItemStreamInfo_SecVideo();
						this.FillParamsOfLoopSecondaryVideo(secVideoInfo, childRow);
						stnTable.AddLoopSecondaryVideoStream(secVideoInfo);
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// The video, primary audio, PG/TextST and IG loop fillers all read only the common stream
		/// columns through FillParamsOfStreamInfo. They differ only as separate entry points for
		/// each stream kind.
		/// </summary>
		protected void FillParamsOfLoopVideo(DbPlayItemStreamInfo streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
		}

		protected void FillParamsOfLoopPrimaryAudio(DbPlayItemStreamInfo streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
		}

		protected void FillParamsOfLoopPgTextSt(DbPlayItemStreamInfo streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
		}

		protected void FillParamsOfLoopIg(DbPlayItemStreamInfo streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
		}

		/// <summary>
		/// Fills the common columns first, then appends the primary-audio ID references taken from
		/// this row's combination child rows.
		/// </summary>
		protected void FillParamsOfLoopSecondaryAudio(DbPlayItemStreamInfo_SecAudio streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
			FillParamsOfStreamInfo_SecAudio(streamInfo, row);
		}

		/// <summary>
		/// Fills the common columns first, then appends the PiP secondary-audio and PiP PG/TextST
		/// ID references from this row's child rows.
		/// </summary>
		protected void FillParamsOfLoopSecondaryVideo(DbPlayItemStreamInfo_SecVideo streamInfo, DataRow row)
		{
			this.FillParamsOfStreamInfo(streamInfo, row);
			FillParamsOfStreamInfo_SecVideo(streamInfo, row);
		}

		/// <summary>
		/// Reads the columns common to every stream kind, then a further set chosen by
		/// StreamEntryType. A guarded column that holds DBNull leaves its setter uncalled, so the
		/// object keeps whatever value it already had.
		/// </summary>
		protected void FillParamsOfStreamInfo(DbPlayItemStreamInfo streamInfo, DataRow row)
		{
			if(row["ParentObjectID"] != DBNull.Value) streamInfo.SetParentObjectId((long)row["ParentObjectID"]);
			// -------------------- basic fields
			if(row["StreamPatentClipID"] != DBNull.Value) streamInfo.SetStreamParentClipId((long)row["StreamPatentClipID"]);
			if(row["StreamObjectType"] != DBNull.Value) streamInfo.SetStreamObjectType((int)row["StreamObjectType"]);
			if(row["StreamObjectID"] != DBNull.Value) streamInfo.SetStreamObjectId((long)row["StreamObjectID"]);
			// StreamEntryType has no DBNull check. If the column is null or stored as anything
			// other than Byte, the unboxing cast throws InvalidCastException and streamInfo is
			// left with only the fields set above.
			byte streamType = (byte)row["StreamEntryType"];
			streamInfo.SetStreamEntryType(streamType);
			// -------------------- the fields depends on its Stream entry type
			switch(streamType)
			{
				// Entry type 1 reads only the main-clip PID reference. For example, a row with
				// StreamEntryType 1 and RefToSubPathID 5 leaves the sub path reference unset,
				// because this case never reads that column. All reference columns are unboxed as
				// UInt16.
				case 1:
					if(row["RefToStreamPIDofMainClip"] != DBNull.Value) streamInfo.SetRefToStreamPidOfMainClip((ushort)row["RefToStreamPIDofMainClip"]);
					break;
				// Entry type 2 reads the sub path, sub clip entry and sub-clip PID references, but
				// not the main-clip PID.
				case 2:
					if(row["RefToSubPathID"] != DBNull.Value) streamInfo.SetRefToSubPathId((ushort)row["RefToSubPathID"]);
					if(row["RefToSubClipEntryID"] != DBNull.Value) streamInfo.SetRefToSubClipEntryId((ushort)row["RefToSubClipEntryID"]);
					if(row["RefToStreamPIDofSubClip"] != DBNull.Value) streamInfo.SetRefToStreamPidOfSubClip((ushort)row["RefToStreamPIDofSubClip"]);
					break;
				// Entry type 3 reads the sub path and main-clip PID references. A type value other
				// than 1, 2 or 3 matches no case, so only the basic fields above are set.
				case 3:
					if(row["RefToSubPathID"] != DBNull.Value) streamInfo.SetRefToSubPathId((ushort)row["RefToSubPathID"]);
					if(row["RefToStreamPIDofMainClip"] != DBNull.Value) streamInfo.SetRefToStreamPidOfMainClip((ushort)row["RefToStreamPIDofMainClip"]);
					break;
			}
		}

		/// <summary>
		/// Each CombSecAudioPriAudio child row adds one StreamIDRef, in the order GetChildRows
		/// returns the rows. Unlike the stream loops, no ordering helper is applied here.
		/// </summary>
		protected void FillParamsOfStreamInfo_SecAudio(DbPlayItemStreamInfo_SecAudio streamInfo, DataRow row)
		{
			DataRow[] childRows;
			childRows = row.GetChildRows(m_dataSet.CombSecAudioPriAudioToSecAudioRelation);
			if(childRows.Length > 0)
			{
				foreach(DataRow childRow in childRows)
				{
					FillParamsOfCombSecAudioPriAudioToSecAudio(streamInfo, childRow);
				}
			}
		}

		/// <summary>
		/// Reads two separate child relations: PiP secondary-audio references first, then PiP
		/// PG/TextST references, each in GetChildRows order. The two lists are filled
		/// independently, so either can stay empty.
		/// </summary>
		protected void FillParamsOfStreamInfo_SecVideo(DbPlayItemStreamInfo_SecVideo streamInfo, DataRow row)
		{
			DataRow[] childRows;
			childRows = row.GetChildRows(m_dataSet.CombSecVideoSecAudioForPiPToSecVideoRelation);
			if(childRows.Length > 0)
			{
				foreach(DataRow childRow in childRows)
				{
					FillParamsOfCombSecVideoSecAudioForPiPToSecVideo(streamInfo, childRow);
				}
			}
			childRows = row.GetChildRows(m_dataSet.CombSecVideoPgTextStForPiPToSecVideoRelation);
			if(childRows.Length > 0)
			{
				foreach(DataRow childRow in childRows)
				{
					FillParamsOfCombSecVideoPgTextStForPiPToSecVideo(streamInfo, childRow);
				}
			}
		}

		/// <summary>
		/// StreamIDRef is unboxed as UInt16 with no DBNull check, so a null or differently typed
		/// value throws InvalidCastException.
		/// </summary>
		protected void FillParamsOfCombSecAudioPriAudioToSecAudio(DbPlayItemStreamInfo_SecAudio streamInfo, DataRow row)
		{
			// 結果として代入される ID 群の中に 0xFFFF ( IDなし ) は含まれないため、
			// sec video, sec audio 間での結合は stream id = 0xFFFF の場合でも、有効となります。
			streamInfo.AddLoopPriAudioStreamIdRef((ushort)row["StreamIDRef"]);
		}

		/// <summary>
		/// Same unguarded UInt16 read as the primary-audio combination, appended to the PiP
		/// secondary-audio list.
		/// </summary>
		protected void FillParamsOfCombSecVideoSecAudioForPiPToSecVideo(DbPlayItemStreamInfo_SecVideo streamInfo, DataRow row)
		{
			streamInfo.AddLoopSecAudioForPiPStreamIdRef((ushort)row["StreamIDRef"]);
		}

		/// <summary>
		/// Same unguarded UInt16 read, appended to the PiP PG/TextST list.
		/// </summary>
		protected void FillParamsOfCombSecVideoPgTextStForPiPToSecVideo(DbPlayItemStreamInfo_SecVideo streamInfo, DataRow row)
		{
			streamInfo.AddLoopPgTextStForPiPStreamIdRef((ushort)row["StreamIDRef"]);
		}

		/// <summary>
		/// The DbObjects parent row supplies the base fields, and only then does the SubPaths row
		/// supply the sub-path columns. Sub play items, clip infos, coefficients, titles, movie
		/// objects and command lists use the same two-step order.
		/// </summary>
		protected void FillParamsOfDbSubPath(DbSubPath data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.SubPathsToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbSubPathCore(data, row);
		}

		protected void FillParamsOfDbSubPathCore(DbSubPath subPath, DataRow row)
		{
			subPath.SetSubPathType((byte)row["SubPathType"]);
			subPath.SetIsRepeatSubPath((bool)row["IsRepeatSubPath"]);

			// GetIDsWithSortedByOrder returns the sub play item ids, and each id is passed to
			// SetSubPlayItemIdList one call at a time. With no child rows, the setter is never
			// called.
			DataRow[] childRows = row.GetChildRows(m_dataSet.SubPlayItemsToOwnerSubPathRelation);
			if(childRows.Length > 0)
			{
				foreach(long id in this.GetIDsWithSortedByOrder(childRows))
				{
					subPath.SetSubPlayItemIdList(id);
				}
			}
		}

		protected void FillParamsOfDbSubPlayItem(DbSubPlayItem data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.SubPlayItemToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbSubPlayItemCore(data, row);
		}

		/// <summary>
		/// IsMultiClipEntries, the in and out times, SyncStartPtsOfPlayItem and
		/// SpConnectionCondtion are required columns, unboxed as Boolean, UInt64 and Byte.
		/// RefToStcID, SyncPlayItemId and ClipInfoIDRef are optional.
		/// </summary>
		protected void FillParamsOfDbSubPlayItemCore(DbSubPlayItem subPlayItem, DataRow row)
		{
			subPlayItem.SetIsMultiClipEntries((bool)row["IsMultiClipEntries"]);
			// 0.85 specific info
			if(row["RefToStcID"] != DBNull.Value) subPlayItem.SetRefToStcId((byte)row["RefToStcID"]);
			subPlayItem.SetSubPlayItemInTime((ulong)row["SubPlayItemInTime"]);
			subPlayItem.SetSubPlayItemOutTime((ulong)row["SubPlayItemOutTime"]);
			if(row["SyncPlayItemId"] != DBNull.Value) subPlayItem.SetSyncPlayItemId((long)row["SyncPlayItemId"]);
			subPlayItem.SetSyncStartPtsOfPlayItem((ulong)row["SyncStartPtsOfPlayItem"]);
			// 0.88
			if(row["ClipInfoIDRef"] != DBNull.Value) subPlayItem.SetClipInfoIdRef((long)row["ClipInfoIDRef"]);
			subPlayItem.SetSpConnectionCondtion((byte)row["SpConnectionCondtion"]);
			
			DataRow[] childRows = row.GetChildRows(m_dataSet.SubClipEntriesToOwnerSubPlayItemRelation);
			if(childRows.Length > 0)
			{
				// SubClipEntryID values are collected as the boxed objects stored in the rows, in
				// the helper's sequence, and handed over as one list. SetSubClipEntryIdList runs
				// only when at least one sub clip entry exists.
				ArrayList tmpIdStoringList = new ArrayList();
				foreach(DataRow childRow in this.GetRowsWithSortedByOrder(childRows))
				{
					tmpIdStoringList.Add(childRow["SubClipEntryID"]);
				}
				subPlayItem.SetSubClipEntryIdList(tmpIdStoringList);
			}
		}

		/// <summary>
		/// Both columns are optional, so a row with both set to DBNull leaves subClipEntry
		/// untouched. This type gets no DbObjects parent lookup.
		/// </summary>
		protected void FillParamsOfSubClipEntry(SubClipEntry subClipEntry, DataRow row)
		{
			if(row["RefToStcID"] != DBNull.Value) subClipEntry.SetRefToStcId((byte)row["RefToStcID"]);
			if(row["ClipInfoIDRef"] != DBNull.Value) subClipEntry.SetClipInfoIdRef((long)row["ClipInfoIDRef"]);
		}

		protected void FillParamsOfDbClipInfo(DbClipInfo data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.ClipInfosToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbClipInfoCore(data, row);
		}

		/// <summary>
		/// Reads the scalar clip columns, the BD id from a side table, the play-item and
		/// sub-play-item back-references, and then seven stream lists, each resolved through
		/// ClipStreamInfoTable. TsUpdateFlag, ApplicationType and TsRecordingRate are required.
		/// Their casts demand Boolean, Int32 and Int64 respectively.
		/// </summary>
		protected void FillParamsOfDbClipInfoCore(DbClipInfo clipInfo, DataRow row)
		{
			clipInfo.SetTsUpdateFlag((bool)row["TsUpdateFlag"]);
			clipInfo.SetApplicationType((int)row["ApplicationType"]);
			clipInfo.SetTsRecordingRate((long)row["TsRecordingRate"]);

			if(row["ExtensionDataIdRef"] != DBNull.Value) clipInfo.SetExtensionDataIdRef((long)row["ExtensionDataIdRef"]);

			// BDID especific info (>= v.89)
			DataRow bdIdRow = this.SearchUniqueIDRowByID(m_dataSet.ClipInfoBDIDsTable, clipInfo.GetId());
			if(bdIdRow["BDID"] != DBNull.Value) clipInfo.SetBDID(Convert.ToInt32(bdIdRow["BDID"]));
			
			
			// child rows settings
			DataRow[] childRows;
			DbRefPlayItemInfo refPlayItemInfo;
			childRows = row.GetChildRows(m_dataSet.RefPlayItemInfosToOwnerClipInfoRelation);
			// Each RefPlayItemInfos child row becomes one DbRefPlayItemInfo. A foreach over an
			// empty array adds none, so these two loops need no Length check.
			foreach(DataRow childRow in childRows)
			{
				refPlayItemInfo = new DbRefPlayItemInfo();
				refPlayItemInfo.SetPlayListId((long)childRow["PlayListId"]);
				refPlayItemInfo.SetPlayItemId((long)childRow["PlayItemId"]);
				refPlayItemInfo.SetAngleId((int)childRow["AngleID"]);
				clipInfo.AddRefPlayItemInfo(refPlayItemInfo);
			}
			DbRefSubPlayItemInfo refSubPlayInfo;
			childRows = row.GetChildRows(m_dataSet.RefSubPlayItemInfosToOwnerClipInfoRelation);
			foreach(DataRow childRow in childRows)
			{
				refSubPlayInfo = new DbRefSubPlayItemInfo();
				refSubPlayInfo.SetPlayListId((long)childRow["PlayListId"]);
				refSubPlayInfo.SetSubPathId((long)childRow["SubPathId"]);
				refSubPlayInfo.SetSubPlayItemId((long)childRow["SubPlayItemId"]);
				clipInfo.AddRefSubPlayItemInfo(refSubPlayInfo);
			}
			
			long[] idList;
			DbClipStreamInfo clipStreamInfo;
			DataRow streamInfoTableRow, clipStreamInfoTableRow;
			
			// Each of the seven stream kinds is resolved in two hops. First, the owner relation's
			// child rows yield StreamInfoID keys through GetIDsWithSortedByOrder, and each key
			// finds its row in the kind-specific table. Second, that row's StreamInfoID finds the
			// shared ClipStreamInfoTable row, which GetClipStreamInfo reads. Rows.Find needs a
			// primary key on the table and returns null when no row matches; indexing that null
			// result throws NullReferenceException.
			childRows = row.GetChildRows(m_dataSet.VideoStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.VideoStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoop_VideoStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.PrimaryAudioStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.PrimaryAudioStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoopPrimaryAudioStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.PGStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.PGStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);

					clipInfo.AddLoopPGStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.IGStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.IGStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoopIGStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.TextSTStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.TextSTStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoopTextSTStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.SecondaryAudioStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.SecondaryAudioStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoopSecondaryAudioStream(clipStreamInfo);
				}
			}
			childRows = row.GetChildRows(m_dataSet.SecondaryVideoStreamInfosToOwnerClipInfoRelation);
			if(childRows.Length > 0)
			{
				idList = GetIDsWithSortedByOrder(childRows, "StreamInfoID");
				foreach(long streamInfoTableId in idList)
				{
					clipStreamInfo = new DbClipStreamInfo();
					streamInfoTableRow = m_dataSet.SecondaryVideoStreamInfoTable.Rows.Find(streamInfoTableId);
					clipStreamInfoTableRow = m_dataSet.ClipStreamInfoTable.Rows.Find(streamInfoTableRow["StreamInfoID"]);
					this.GetClipStreamInfo(clipStreamInfoTableRow, clipStreamInfo);
					
					clipInfo.AddLoopSecondaryVideoStream(clipStreamInfo);
				}
			}
			// The descriptor is stored as the raw byte array from the row. IsUsedContent goes
			// through Convert.ToBoolean, so either a Boolean or a numeric column works, and any
			// nonzero number maps to true.
			if(row["BDSystemUseDescriptor"] != DBNull.Value) clipInfo.SetBDSystemUseDescriptor((byte[])row["BDSystemUseDescriptor"]);

			if(row["IsUsedContent"] != DBNull.Value) clipInfo.SetIsUsedContent(Convert.ToBoolean(row["IsUsedContent"]));
		}

		/// <summary>
		/// The first parameter is the ClipStreamInfoTable row and the second is the object being
		/// filled. The id and type columns are unboxed as Int64. The three time columns go through
		/// Convert.ToUInt64, which accepts any numeric type but throws OverflowException for a
		/// negative value. The new DbStreamTimeInfo is attached even when all three time columns
		/// are DBNull, so csInfo always receives one.
		/// </summary>
		protected void GetClipStreamInfo(DataRow clipStreamInfo, DbClipStreamInfo csInfo)
		{
			DbStreamTimeInfo dbStreamTimeInfo = new DbStreamTimeInfo();
			if(clipStreamInfo["ParentObjectID"] != DBNull.Value)
				csInfo.SetParentObjectId((long)clipStreamInfo["ParentObjectID"]);
			if(clipStreamInfo["ClipStreamType"] != DBNull.Value)
				csInfo.SetClipStreamType((long)clipStreamInfo["ClipStreamType"]);
			if(clipStreamInfo["StreamAssetId"] != DBNull.Value)
				csInfo.SetStreamAssetId((long)clipStreamInfo["StreamAssetId"]);
			if(clipStreamInfo["StreamObjectType"] != DBNull.Value)
				csInfo.SetStreamObjectType((long)clipStreamInfo["StreamObjectType"]);
			if(clipStreamInfo["Offset"] != DBNull.Value)
				dbStreamTimeInfo.SetOffset(Convert.ToUInt64(clipStreamInfo["Offset"]));
			if(clipStreamInfo["Duration"] != DBNull.Value)
				dbStreamTimeInfo.SetDuration(Convert.ToUInt64(clipStreamInfo["Duration"]));
			if(clipStreamInfo["OffsetFromVideo"] != DBNull.Value)
				dbStreamTimeInfo.SetOffsetFromVideo(Convert.ToUInt64(clipStreamInfo["OffsetFromVideo"]));

			csInfo.SetStreamTimeInfo(dbStreamTimeInfo);
		}

		protected void FillParamsOfDbCoeff(DbDownMixCoefficient data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.CoeffsToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbCoeffCore(data, row);
		}

		/// <summary>
		/// Coefficient entries are collected into a Hashtable keyed by their Order value, then
		/// fetched with integer keys 0 to Count-1. For example, rows with Order 2, 0, 1 are added
		/// to coeff as Order 0, 1, 2. Hashtable.Add throws ArgumentException on a duplicate Order.
		/// A lookup finds a row only when its Order is a boxed Int32 equal to i, so the values are
		/// expected to run 0..n-1 as Int32.
		/// </summary>
		protected void FillParamsOfDbCoeffCore(DbDownMixCoefficient coeff, DataRow row)
		{
			DataRow[] childRows;
			childRows = row.GetChildRows(m_dataSet.CoeffEntriesToOwnerCoeffRelation);
			Hashtable codeEntryToOrderTable = new Hashtable();
			foreach(DataRow childRow in childRows)
			{
				codeEntryToOrderTable.Add(childRow["Order"], childRow);
			}
			{
				{
					DbCoefficientEntry coeffEntry;
					for(int i=0; i<codeEntryToOrderTable.Count; i++)
					{
						coeffEntry = new DbCoefficientEntry();
						this.FillParamsOfDbCoeffEntryCore(coeffEntry, (DataRow)codeEntryToOrderTable[i]);
						coeff.AddCoefficientEntry(coeffEntry);
					}
					codeEntryToOrderTable.Clear();
				}
			}
		}

		/// <summary>
		/// Applies the same Order-keyed placement one level down. Each entry's CoeffInfos child
		/// rows are added in Order 0..Count-1. RefToStreamIndex is optional.
		/// </summary>
		protected void FillParamsOfDbCoeffEntryCore(DbCoefficientEntry coeffEntry, DataRow row)
		{
			if(row["RefToStreamIndex"] != DBNull.Value) 
                coeffEntry.SetRefToStreamIndex((byte)row["RefToStreamIndex"]);
			DataRow[] childRows;
			childRows = row.GetChildRows(m_dataSet.CoeffInfosToOwnerCoeffEntryRelation);
            Hashtable coeffInfoToOrdersTable = new Hashtable();
            foreach(DataRow childRow in childRows)
            {
                coeffInfoToOrdersTable.Add(childRow["Order"], childRow);
            }
            {
                {
                    DbCoefficientInfo coeffInfo;
                    for(int i=0; i<coeffInfoToOrdersTable.Count; i++)
                    {
                        coeffInfo = new DbCoefficientInfo();
                        this.FillParamsOfDbCoeffInfoCore(coeffInfo, (DataRow)coeffInfoToOrdersTable[i]);
                        coeffEntry.AddCoefficientInfo(coeffInfo);
                    }
                    coeffInfoToOrdersTable.Clear();
                }
            }
		}

		/// <summary>
		/// All four mix fields are optional Byte columns, and a DBNull leaves the matching setter
		/// uncalled.
		/// </summary>
		protected void FillParamsOfDbCoeffInfoCore(DbCoefficientInfo coeffInfo, DataRow row)
		{
			if(row["MixPhaseLeft"] != DBNull.Value)
				coeffInfo.SetMixPhaseLeft((byte)row["MixPhaseLeft"]);
			if(row["MixPhaseRight"] != DBNull.Value)
				coeffInfo.SetMixPhaseRight((byte)row["MixPhaseRight"]);
			if(row["DownMixCoeffLeft"] != DBNull.Value)
				coeffInfo.SetDownMixCoefficientLeft((byte)row["DownMixCoeffLeft"]);
			if(row["DownMixCoeffRight"] != DBNull.Value)
				coeffInfo.SetDownMixCoefficientRight((byte)row["DownMixCoeffRight"]);
		}

		/// <summary>
		/// Reads the index-base columns shared by first-playback and top-menu rows. BDID and MOID
		/// are optional. The three type columns are required Byte values.
		/// </summary>
		protected void FillParamsOfScenarioBase(ScenarioBase scenario, DataRow row)
		{
			if(row["BDID"] != DBNull.Value) scenario.SetBdId((int)row["BDID"]);
			if(row["MOID"] != DBNull.Value) scenario.SetMoIdRef((long)row["MOID"]);
			scenario.SetIndexObjectType((byte)row["IndexObjectType"]);
			scenario.SetHdmvTitlePlaybackType((byte)row["HdmvTitlePlaybackType"]);
			scenario.SetBdjTitlePlaybackType((byte)row["BdjTitlePlaybackType"]);
		}

		/// <summary>
		/// Walks two parent levels, from the FirstPlaybacks row to the IndexBases row and then to
		/// the DbObjects row. The grandparent supplies the DbObject fields. The scenario fields
		/// come from the IndexBases row, not from the FirstPlaybacks row itself.
		/// </summary>
		protected void FillParamsOfDbFirstPlayback(DbFirstPlayback fpb, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(this.m_dataSet.FirstPlaybacksToIndexBasesRelation);
			DataRow parentRow2 = parentRow1.GetParentRow(m_dataSet.IndexBasesToDbObjectsRelation);

			this.FillParamsOfDbObject(fpb, parentRow2);
			this.FillParamsOfScenarioBase(fpb, parentRow1);
		}

		/// <summary>
		/// Uses the same two-level parent chain as the first-playback filler, starting from the
		/// TopMenus relation.
		/// </summary>
		protected void FillParamsOfDbTopMenu(DbTopMenu top, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(this.m_dataSet.TopMenusToIndexBasesRelation);
			DataRow parentRow2 = parentRow1.GetParentRow(m_dataSet.IndexBasesToDbObjectsRelation);

			this.FillParamsOfDbObject(top, parentRow2);
			this.FillParamsOfScenarioBase(top, parentRow1);
		}

		protected void FillParamsOfDbTitle(DbTitle data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.TitlesToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbTitleCore(data, row);
		}

		/// <summary>
		/// TitlePlaybackType, TitleAccessType and IndexObjectType are required Byte columns, and
		/// TitleMobjIdRef is optional.
		/// </summary>
		protected void FillParamsOfDbTitleCore(DbTitle title, DataRow row)
		{
			title.SetTitlePlaybackType((byte)row["TitlePlaybackType"]);
			title.SetTitleAccessType((byte)row["TitleAccessType"]);
			if(row["TitleMobjIdRef"] != DBNull.Value) title.SetTitleMobjIdRef((long)row["TitleMobjIdRef"]);
			title.SetIndexObjectType((byte)row["IndexObjectType"]);
			// >= v.89
			DataRow numberRow = this.SearchUniqueIDRowByID(m_dataSet.TitleBDIDsTable, title.GetId());
			title.SetNumber(Convert.ToInt32(numberRow["BDID"]));
		}

		protected void FillParamsOfDbMovieObject(DbMovieObject data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.MovieObjectsToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfDbMovieObjectCore(data, row);
		}

		protected void FillParamsOfDbMovieObjectCore(DbMovieObject movieObject, DataRow row)
		{
			// The three flags are required Boolean columns, and CmdListId is a required Int64.
			movieObject.SetResumeIntentionFlag((bool)row["ResumeIntentionFlag"]);
			movieObject.SetMenuCallMask((bool)row["MenuCallMask"]);
			movieObject.SetTitleSearchMask((bool)row["TitleSearchMask"]);

			movieObject.SetCmdListId((long)row["CmdListId"]);
			// >= v.89
			DataRow numberRow = this.SearchUniqueIDRowByID(m_dataSet.MovieObjectBDIDsTable, movieObject.GetId());
			movieObject.SetNumber(Convert.ToInt32(numberRow["BDID"]));
		}

		protected void FillParamsOfCmdList(CmdList data, DataRow row)
		{
			DataRow parentRow = row.GetParentRow(m_dataSet.NaviCmdListsToDbObjectsRelation);
			this.FillParamsOfDbObject(data, parentRow);
			this.FillParamsOfCmdListCore(data, row);
		}

		/// <summary>
		/// Label infos and commands are both stored as child rows holding an id.
		/// GetObjectsWithSortedByOrder yields those ids, and each id is resolved by primary key in
		/// LabelInfosTable or NaviCmdsTable, then filled and handed to the command list. Labels are
		/// processed before commands, and SetCmd is called once per command. MovieOrButton is a
		/// required Int32.
		/// </summary>
		protected void FillParamsOfCmdListCore(CmdList cmdList, DataRow row)
		{
			cmdList.SetMovieOrBurron((int)row["MovieOrButton"]);

			DataRow[] childRows;
			LabelInfo labelInfoObject;
			childRows = row.GetChildRows(m_dataSet.LabelInfoToNaviCmdListRelation);
			if(childRows.Length > 0)
			{
				DataRow targetChildRow;
				foreach(long id in this.GetObjectsWithSortedByOrder(childRows, "LabelInfoID"))
				{
					labelInfoObject = new LabelInfo();
					targetChildRow = m_dataSet.LabelInfosTable.Rows.Find(id);
					this.FillParamsOfLabelInfo(labelInfoObject, targetChildRow);
					cmdList.AddLabelInfo(labelInfoObject);
				}
			}

			childRows = row.GetChildRows(m_dataSet.NaviCmdsToNaviCmdListRelation);
			if(childRows.Length > 0)
			{
				Cmd cmd;
				DataRow targetChildRow;
				foreach(long id in this.GetObjectsWithSortedByOrder(childRows, "NaviCmdID"))
				{
					cmd = new Cmd();
					targetChildRow = m_dataSet.NaviCmdsTable.Rows.Find(id);
					this.FillParamsOfCmd(cmd, targetChildRow);
					cmdList.SetCmd(cmd);
				}
			}
		}

		protected void FillParamsOfLabelInfo(LabelInfo info, DataRow row)
		{
			// The name text goes through ConvertRowValueToString, while CommandID is a required
			// Int32.
			info.SetName(this.ConvertRowValueToString(row["Name"]));
			info.SetCommandId((int)row["CommandID"]);
		}

		protected void FillParamsOfCmd(Cmd cmd, DataRow row)
		{
			cmd.SetOperationCode(this.ConvertRowValueToString(row["OperationCode"]));
		}

		// add 0.87
		protected void FillParamsOfDbNaviRegister(DbNaviRegister data, DataRow row)
		{
			this.FillParamsOfDbNaviRegisterCore(data, row);
		}

		/// <summary>
		/// Navigation registers take their id straight from the NaviRegisterID column and get no
		/// DbObjects parent lookup.
		/// </summary>
		protected void FillParamsOfDbNaviRegisterCore(DbNaviRegister data, DataRow row)
		{
			data.SetId((long)row["NaviRegisterID"]);
			data.SetName(this.ConvertRowValueToString(row["Name"]));
			data.SetExplanation(this.ConvertRowValueToString(row["Explanation"]));
		}

		/// <summary>
		/// Like the navigation-register filler, this passes straight to its Core method without a
		/// DbObjects parent lookup.
		/// </summary>
		protected void FillParamsOfDbMuxInfo(DbMuxInfo data, DataRow row)
		{
			this.FillParamsOfDbMuxInfoCore(data, row);
		}
	}
}
