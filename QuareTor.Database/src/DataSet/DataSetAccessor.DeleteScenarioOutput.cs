using System;
using System.Collections;
using System.Data;
using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// This class provides functions clean up DataSet.
	///	It used DataSet in singleton manner.
	/// </summary>
	public partial class DataSetAccessor
	{
		#region DBNumberingType

		/// <summary>
		/// Numbering categories stored as a byte. The explicit values fix each category's code, so
		/// renumbering changes the meaning of any code already stored.
		/// </summary>
		public enum DBNumberingType : byte
		{
			PlayListBDID = 0,
			MovieObjectBDID = 1,
			TitleBDID = 2,
			ClipInfoBDID = 3,
			BDJObjectBDID = 4,
			JarBDID = 5,
			FontFileNameID = 6,
		}

		#endregion

		#region ByOrderComparer

		/// <summary>
		/// This class is used by CreateDisplaySourceOrderedChild. 
		/// It compares DataRows by OrderIn? or previous?.
		/// </summary>
		public class ByOrderComparer : IComparer
		{
			/// <summary>
			/// When false, rows keep the order CompareRowsByOrder returns; the parameterless
			/// constructor leaves it false.
			/// </summary>
			private bool m_reverse = false;

			public ByOrderComparer(
				bool reverse
			)
			{
				m_reverse = reverse;
			}

			public ByOrderComparer()
			{
			}

			public int Compare(
				object x,
				object y
			)
			{
				// Both arguments must be DataRow instances, or the cast throws
				// InvalidCastException.
				int result = CompareRowsByOrder((DataRow)x,(DataRow)y);

				if(!m_reverse)
				{
					return result;
				}
				else
				{
					// Negating the result gives descending order without a second comparison
					// routine. For example, 3 becomes -3, so the two rows swap places.
					return -result;
				}
			}
		}

		#endregion

		#region Delete

		#region PlayItem (previous subPlayItem)

		/// <summary>
		/// This function clean up DbSubPlayItem with specified ID.
		/// </summary>
		protected void DeleteDbSubPlayItemFromDataSetByID(
			long id
		)
		{
			// Find the specified subPlayItem.
			DataRow subPlayItemRow
					= m_dataSet.SubPlayItemTable.Rows.Find(
						id
					);
			if(subPlayItemRow != null)
			{
				DeleteRowOfSubPlayItems(
					subPlayItemRow
				);
			}
		}

		/// <summary>
		/// Delete specified subPlayItem, its connection info, childs etc.
		/// </summary>
		protected void DeleteRowOfSubPlayItems(
			DataRow row
		)
		{
			// The parent and child rows are fetched before anything is deleted. Once a row is
			// deleted, its relations and values can no longer be read through it.
			DataRow dbObjectRow
					= row.GetParentRow(m_dataSet.SubPlayItemToDbObjectsRelation);
			// Find child subClip-subPlayItem connection rows.
			DataRow[] subClipConnectionRows
					= row.GetChildRows(m_dataSet.SubClipEntriesToOwnerSubPlayItemRelation);

			// This runs before the children are removed. That is safe only because the connection
			// rows were captured above.
			DeleteRowOfDbObjects(
				dbObjectRow
			);

			foreach(DataRow subClipConnectionRow in subClipConnectionRows)
			{
				// The key is read before the connection row is deleted, since a deleted row's
				// fields throw on access.
				DeleteSubClipEntryFromDataSetBySubClipEntriesEntryID((long)subClipConnectionRow["SubClipEntriesEntryID"]);
				subClipConnectionRow.Delete();
			}

			row.Delete();
		}

		/// <summary>
		/// This function clean up subClipEntry in dataSet.
		/// </summary>
		protected void DeleteSubClipEntryFromDataSet(
			long subPlayItemID,
			ushort subClipEntryID
		)
		{
			// Find the specified subClipEntry.
			DataRow subClipEntryRow
					= m_dataSet.SubClipEntryToSubPlayItemTable.Rows.Find(
						new object[]{
							subPlayItemID,
							subClipEntryID
						}
					);

			// A missing (subPlayItem, subClipEntry) pair is ignored rather than treated as an
			// error.
			if(subClipEntryRow != null)
			{
				// The entry row is removed first, while the connection row's SubClipEntriesEntryID
				// is still readable.
				DeleteSubClipEntryFromDataSetBySubClipEntriesEntryID((long)subClipEntryRow["SubClipEntriesEntryID"]);

				DeleteRowOfSubClipEntryToSubPlayItem(
					subClipEntryRow
				);
			}
		}

		/// <summary>
		/// Removes the shared SubClipEntries row by its own key. It does nothing if the key is
		/// absent.
		/// </summary>
		protected void DeleteSubClipEntryFromDataSetBySubClipEntriesEntryID(
			long subClipEntriesEntryID
		)
		{
			// Find the specified subClipEntry.
			DataRow subClipEntryRow
					= m_dataSet.SubClipEntriesTable.Rows.Find(
						subClipEntriesEntryID
					);
			if(subClipEntryRow != null)
			{
				DeleteRowOfSubClipEntries(
					subClipEntryRow
				);
			}
		}

		/// <summary>
		/// Delete subClip-subPlayItem connection row.
		/// </summary>
		protected void DeleteRowOfSubClipEntryToSubPlayItem(
			DataRow row
		)
		{
			// Delete its connection info.
			row.Delete();
		}

		protected void DeleteRowOfSubClipEntries(
			DataRow row
		)
		{
			row.Delete();
		}

		#endregion

		#region ClipInfo

		/// <summary>
		/// This function clean up DbClipInfo with specified ID.
		/// </summary>
		protected void DeleteDbClipInfoFromDataSetByID(
			long id
		)
		{
			// Find the specified clipInfo.
			DataRow clipInfoRow
					= m_dataSet.ClipInfosTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(clipInfoRow != null)
			{
                DeleteRowOfClipInfos(
					clipInfoRow
				);
			}
		}

		/// <summary>
		/// Delete specified clipInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfClipInfos(
			DataRow row
		)
		{
			// Get IDRow by ID
			DataRow clipInfoBdidRow
					= SearchUniqueIDRowByID(
						m_dataSet.ClipInfoBDIDsTable,
						row["ID"]
					);

			// Find parent IdBase.
			DataRow dbObjectRow =
			        row.GetParentRow(
						m_dataSet.ClipInfosToDbObjectsRelation
					);

			// Find child RefPlayItemInfos.
			DataRow[] refPlayItemRows
					= row.GetChildRows(
						m_dataSet.RefPlayItemInfosToOwnerClipInfoRelation
					);
			// Find child RefSubPlayItemInfos.
			DataRow[] refSubPlayItemRows
					= row.GetChildRows(
						m_dataSet.RefSubPlayItemInfosToOwnerClipInfoRelation
					);

			//Find child StreamInfos.
			DataRow[] videoStreamRows
					= row.GetChildRows(
						m_dataSet.VideoStreamInfosToOwnerClipInfoRelation
					);
			// Every stream kind is gathered up front, because the clip row must stay undeleted
			// until all of its relations have been walked.
			DataRow[] allAudioStreamRows
					= row.GetChildRows(
						m_dataSet.PrimaryAudioStreamInfosToOwnerClipInfoRelation
					);
			DataRow[] allPGStreamRows
					= row.GetChildRows(
						m_dataSet.PGStreamInfosToOwnerClipInfoRelation
					);
			DataRow[] allIGStreamRows
					= row.GetChildRows(
						m_dataSet.IGStreamInfosToOwnerClipInfoRelation
					);
			DataRow[] allTextSTStreamRows
					= row.GetChildRows(
						m_dataSet.TextSTStreamInfosToOwnerClipInfoRelation
					);
            DataRow[] allSecondaryAudioStreamRows
					= row.GetChildRows(
						m_dataSet.SecondaryAudioStreamInfosToOwnerClipInfoRelation
					);
            DataRow[] allSecondaryVideoStreamRows
					= row.GetChildRows(
						m_dataSet.SecondaryVideoStreamInfosToOwnerClipInfoRelation
					);

			// Reference rows have no further children here, so they are deleted directly.
			foreach(DataRow refPlayItemRow in refPlayItemRows)
			{
				refPlayItemRow.Delete();
			}

			foreach(DataRow refSubPlayItemRow in refSubPlayItemRows)
			{
				refSubPlayItemRow.Delete();
			}

			foreach(DataRow videoStreamRow in videoStreamRows)
			{
				// The StreamInfoID is looked up while the stream row is still live. The matching
				// ClipStreamInfo row must exist, because a null result is not checked before
				// Delete.
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							videoStreamRow["StreamInfoID"]
						);
				// The shared stream info row is deleted before the link row that points to it. The
				// same order is used for every stream kind below.
				streamInfoRow.Delete();
				videoStreamRow.Delete();
			}
			foreach(DataRow allAudioStreamRow in allAudioStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allAudioStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allAudioStreamRow.Delete();
			}
			foreach(DataRow allPGStreamRow in allPGStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allPGStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allPGStreamRow.Delete();
			}
			foreach(DataRow allIGStreamRow in allIGStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allIGStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allIGStreamRow.Delete();
			}
			foreach(DataRow allTextSTStreamRow in allTextSTStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allTextSTStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allTextSTStreamRow.Delete();
			}
			foreach(DataRow allSecondaryAudioStreamRow in allSecondaryAudioStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allSecondaryAudioStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allSecondaryAudioStreamRow.Delete();
			}
			foreach(DataRow allSecondaryVideoStreamRow in allSecondaryVideoStreamRows)
			{
				DataRow streamInfoRow
						= m_dataSet.ClipStreamInfoTable.Rows.Find(
							allSecondaryVideoStreamRow["StreamInfoID"]
						);
				streamInfoRow.Delete();
				allSecondaryVideoStreamRow.Delete();
			}

			// The BDID row was found by row["ID"] before any deletion. The clip row itself is
			// removed last, so its ID stays readable until the end.
			DeleteRowOfClipInfoBDIDs(
				clipInfoBdidRow
			);

			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}

		#endregion

		#region Coeffs (OBS)

		/// <summary>
		/// This function clean up DbCoeff with specified ID.
		/// </summary>
		protected void DeleteDbCoeffFromDataSetByID(
			long id
		)
		{
			// Find the specified coeff.
			DataRow coeffRow
					= m_dataSet.CoeffsTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(coeffRow != null)
			{
                DeleteRowOfCoeffs(
					coeffRow
				);
			}
		}

		/// <summary>
		/// Delete specified coeff, its connection info, childs etc.
		/// </summary>
		protected void DeleteRowOfCoeffs(
			DataRow row
		)
		{
			// Find the parent DbObject.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.CoeffsToDbObjectsRelation);

			// Find child CoeffEntries.
			DataRow[] coeffEntryRows
					= row.GetChildRows(m_dataSet.CoeffEntriesToOwnerCoeffRelation);

			// Each entry's CoeffInfo children are deleted before the entry, so no info row is left
			// without its owner.
			foreach(DataRow coeffEntryRow in coeffEntryRows)
			{
				// Find child CoeffInfos.
				DataRow[] coeffInfoRows
						= coeffEntryRow.GetChildRows(m_dataSet.CoeffInfosToOwnerCoeffEntryRelation);

				// Same steps as DeleteRowOfCoeffEntry, done inline for every entry of this coeff.
				DeleteRows(
					coeffInfoRows
				);

				coeffEntryRow.Delete();
			}

			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}

		/// <summary>
		/// Delete specified CoeffEntry and its childs-coeffInfos.
		/// </summary>
		protected void DeleteRowOfCoeffEntry(
			DataRow row
		)
		{
			// Find child CoeffInfos.
			DataRow[] coeffInfoRows
					= row.GetChildRows(m_dataSet.CoeffInfosToOwnerCoeffEntryRelation);

			DeleteRows(
				coeffInfoRows
			);

			row.Delete();
		}

		#endregion

		#region IndexObject

		/// <summary>
		/// This function clean up DbFirstPlayBack with specified ID.
		/// </summary>
		protected void DeleteDbFirstPlayBackFromDataSetByID(
				long id
		)
		{
			// Find the specified firstPlayBack.
			DataRow firstPlayBackRow
					= m_dataSet.IndexBasesTable.Rows.Find(
						id
					);
			// FirstPlayBack and TopMenu rows share IndexBasesTable, so both delete paths end in
			// DeleteRowOfIndexBases.
			if(firstPlayBackRow != null)
			{
				DeleteRowOfIndexBases(
					firstPlayBackRow
				);
			}
		}

		/// <summary>
		/// This function clean up DbTopMenu with specified ID.
		/// </summary>
		protected void DeleteDbTopMenuFromDataSetByID(
				long id
		)
		{
			// Find the specified topMenu.
			DataRow topMenuRow
					= m_dataSet.IndexBasesTable.Rows.Find(
						id
					);
			// Same lookup as the FirstPlayBack path. Only the calling context differs.
			if(topMenuRow != null)
			{
				DeleteRowOfIndexBases(
					topMenuRow
				);
			}
		}

		/// <summary>
		/// Removes the IndexBases row together with its parent DbObjects row.
		/// </summary>
		protected void DeleteRowOfIndexBases(
			DataRow row
		)
		{
			// Find parent IdBase.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.IndexBasesToDbObjectsRelation);

			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}

		#endregion

		#region Title

		/// <summary>
		/// This function clean up DbTitle with specified ID.
		/// </summary>
		protected void DeleteDbTitleFromDataSetByID(
			long id
		)
		{
			// Find the specified title.
			DataRow titleRow
					= m_dataSet.TitlesTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(titleRow != null)
			{
				DeleteRowOfTitles(
					titleRow
				);
			}
		}

		/// <summary>
		/// Delete specified title, its childs etc.
		/// </summary>
		protected void DeleteRowOfTitles(
			DataRow row
		)
		{
			// Get IDRow by ID
			DataRow titleBdidRow
					= SearchUniqueIDRowByID(
						m_dataSet.TitleBDIDsTable,
						row["ID"]
					);

			// Find parent IdBase.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.TitlesToDbObjectsRelation);

			// The BDID row, the DbObjects parent and then the title row are removed in that order.
			// All were looked up while the title row was still live.
			DeleteRowOfTitleBDIDs(
				titleBdidRow
			);

			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}

		#endregion

		#region MovieObject

		/// <summary>
		/// This function clean up DbMovieObject with specified ID.
		/// </summary>
		protected void DeleteDbMovieObjectFromDataSetByID(
			long id
		)
		{
			// Find the specified movieObject.
			DataRow movieObjectRow
					= m_dataSet.MovieObjectsTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(movieObjectRow != null)
			{
				DeleteRowOfMovieObjects(
					movieObjectRow
				);
			}
		}

		/// <summary>
		/// Delete specified movieObject, its childs etc.
		/// </summary>
		protected void DeleteRowOfMovieObjects(
			DataRow row
		)
		{
			// Get IDRow by ID
			DataRow movieObjectBdidRow
					= SearchUniqueIDRowByID(
						m_dataSet.MovieObjectBDIDsTable,
						row["ID"]
					);

			// Find parent IdBase.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.MovieObjectsToDbObjectsRelation);

			// CmdListId must hold a long value; DBNull would make the cast throw. The owned
			// command list is removed before the movie object row.
			DeleteDbNaviCmdListFromDataSetByID((long)row["CmdListId"]);

			DeleteRowOfMovieObjectBDIDs(
				movieObjectBdidRow
			);

			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}
		#endregion

		#region NaviCmdLists

		/// <summary>
		/// This function clean up DbNaviCmdList with specified ID.
		/// </summary>
		protected void DeleteDbNaviCmdListFromDataSetByID(
			long id
		)
		{
			// Find the specified naviCmd.
			DataRow naviCmdListRow
					= m_dataSet.NaviCmdListsTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(naviCmdListRow != null)
			{
				DeleteRowOfNaviCmdLists(
					naviCmdListRow
				);
			}
		}

		/// <summary>
		/// Delete specified naviCmdList, its childs etc.
		/// </summary>
		protected void DeleteRowOfNaviCmdLists(
			DataRow row
		)
		{
			// Find parent IdBase.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.NaviCmdListsToDbObjectsRelation);
			// Find child LabelInfo.

			DataRow[] labelInfoListRows
					= row.GetChildRows(m_dataSet.LabelInfoToNaviCmdListRelation);
	
			// Find child NaviCmdList.
			DataRow[] naviCmdListRows
					= row.GetChildRows(m_dataSet.NaviCmdsToNaviCmdListRelation);

			// Each link row's LabelInfoID is read, and its target row deleted, before the link row
			// itself is deleted.
			foreach(DataRow labelInfowListRow in labelInfoListRows)
			{
				// This also deletes the target LabelInfo row, not just the link to it.
				DeleteDbLabelInfoFromDataSetByID((long)labelInfowListRow["LabelInfoID"]);
				labelInfowListRow.Delete();
			}
			foreach(DataRow naviCmdListRow in naviCmdListRows)
			{
                // This also deletes the NaviCmd row itself, not just its link to this list.
                DeleteDbNaviCmdFromDataSetByID((long)naviCmdListRow["NaviCmdID"]);
				naviCmdListRow.Delete();
			}

			// The DbObjects parent is removed after every child link is gone, and the list row
			// last.
			DeleteRowOfDbObjects(
				dbObjectRow
			);

			row.Delete();
		}
		#endregion

		#region LabelInfos

		/// <summary>
		/// This function clean up LabelInfos with specified ID.
		/// </summary>
		protected void DeleteDbLabelInfoFromDataSetByID(
			long id
		)
		{
			// Find the specified LabelInfos.
			DataRow LabelInfoListRow
					= m_dataSet.LabelInfosTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(LabelInfoListRow != null)
			{
				DeleteRowOfLabelInfos(
					LabelInfoListRow
				);
			}
		}
		/// <summary>
		/// Delete specified LabelInfos, its childs etc.
		/// </summary>
		protected void DeleteRowOfLabelInfos(
			DataRow row
		)
		{
			row.Delete();
		}
		#endregion

		#region NaviCmds

		/// <summary>
		/// This function clean up DbNaviCmd with specified ID.
		/// </summary>
		protected void DeleteDbNaviCmdFromDataSetByID(
			long id
		)
		{
			// Find the specified naviCmd.
			DataRow naviCmdRow
					= m_dataSet.NaviCmdsTable.Rows.Find(
						id
					);
			// An unknown ID is a no-op.
			if(naviCmdRow != null)
			{
				DeleteRowOfNaviCmds(
					naviCmdRow
				);
			}
		}

		/// <summary>
		/// Delete specified naviCmd, its childs etc.
		/// </summary>
		protected void DeleteRowOfNaviCmds(
			DataRow row
		)
		{
			row.Delete();
		}

		#endregion

		#region NaviRegister

		/// <summary>
		/// This function clean up DbNaviRegister from DataSet.
		/// </summary>
		protected void DeleteDbNaviRegisterFromDataSetByNaviRegisterID(
				long naviRegisterID
		)
		{
			// Find the specified naviRegister.
			DataRow naviRegisterRow
					= m_dataSet.NaviRegistersTable.Rows.Find(
						naviRegisterID
					);

			// An unknown ID is a no-op.
			if(naviRegisterRow != null)
			{
				DeleteRowOfNaviRegisters(
					naviRegisterRow
				);
			}
		}

		/// <summary>
		/// Delete specified DeleteRowOfNaviRegisters, its childs etc.
		/// </summary>
		protected void DeleteRowOfNaviRegisters(
			DataRow row
		)
		{

			row.Delete();
		}

		#endregion

		#region MuxInfo

		/// <summary>
		/// This function clean up MuxInfo (shuld be one instance of MuxInfo) from DataSet.
		/// </summary>
		protected void DeleteDbMuxInfoFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.MuxInfoTable.Rows.Count > 0)
			{
				// Only the row at index 0 is treated as the mux info. Any further rows in the
				// table are left alone.
				DataRow row = m_dataSet.MuxInfoTable.Rows[0];
				DeleteRowOfMuxInfo(row);
			}
		}

		/// <summary>
		/// Delete specified DbMuxInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfMuxInfo(
			DataRow row
		)
		{
            // Every live row in these tables is removed, whatever its owner, since the table as a
            // whole belongs to the single mux info. Rows already marked Deleted are skipped.
            foreach (DataRow resultDBObject in m_dataSet.MuxResultInfoTable.Select())
			{
				if (resultDBObject.RowState != DataRowState.Deleted)
				{
					// It's multiple because only relation method is checked by DateSet.
					//   New data is completely overwritten on old data
					//   get unintended data if test for NewIfExist is failed
					//
					DeleteRowOfMuxResultInfo(resultDBObject);
				}
			}

			foreach (DataRow requestDBObject in m_dataSet.MuxRequestInfoTable.Select())
			{
				if(requestDBObject.RowState != DataRowState.Deleted)
				{
					// It's multiple because only relation method is checked by DateSet.
					//   New data is completely overwritten on old data
					//						==> get unintended data if test for NewIfExist is failed
					//
					DeleteRowOfMuxRequestInfo(requestDBObject);
				}
			}

			// Delete child DbFsOutputFiles
			DeleteDbFsOutputFilesFromDataSet();

			// Delete child CompletedFiles
			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow completedFileRow in m_dataSet.CompletedFilesTable.Select())
			{
				if(completedFileRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfCompletedFiles(completedFileRow);
				}
			}

			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow requestTsFileRow in m_dataSet.RequestTsFilesTable.Select())
			{
				if(requestTsFileRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfRequestTsCompletedFiles(requestTsFileRow);
				}
			}
			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow requestCLPIFileRow in m_dataSet.RequestCLPIFilesTable.Select())
			{
				if(requestCLPIFileRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfRequestCLPICompletedFiles(requestCLPIFileRow);
				}
			}
			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow requestMPLSFileRow in m_dataSet.RequestMPLSFilesTable.Select())
			{
				if(requestMPLSFileRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfRequestMPLSCompletedFiles(requestMPLSFileRow);
				}
			}
			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow requestFSFileRow in m_dataSet.RequestFSFilesTable.Select())
			{
				if(requestFSFileRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfRequestFSCompletedFiles(requestFSFileRow);
				}
			}
			// It's multiple because only relation method is checked by DateSet.
			//   New data is completely overwritten on old data
			//						==> get unintended data if test for NewIfExist is failed
			//
			foreach(DataRow requestEsPathRow in m_dataSet.RequestEsPathsTable.Select())
			{
				if(requestEsPathRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfRequestEsPaths(requestEsPathRow);
				}
			}

			// The mux info row is removed only after all dependent tables have been emptied.
			row.Delete();

		}

        /// <summary>
        /// Delete specified DbMuxResultInfo, its childs etc.
        /// </summary>
        protected void DeleteRowOfMuxResultInfo(
            DataRow row
        )
        {
            row.Delete();
        }

        /// <summary>
        /// Delete specified DbMuxRequestInfo, its childs etc.
        /// </summary>
        protected void DeleteRowOfMuxRequestInfo(
            DataRow row
        )
        {
            row.Delete();
        }

		/// <summary>
		/// This function clean up FsOutput (shuld be one instance of FsOutput).
		/// !!The base DB Object is FsOutput, but the core data is FsOutputFilesTable.
		/// </summary>
		protected void DeleteDbFsOutputFilesFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.FsOutputFilesTable.Rows.Count > 0)
			{
				// At most one output-files row is expected; only index 0 is deleted.
				DataRow row = m_dataSet.FsOutputFilesTable.Rows[0];
				DeleteRowOfFsOutput(row);
			}
		}

		/// <summary>
		/// Delete specified DbFsOutputFiles.
		/// !!The base DB Object is FsOutput, but the core data is FsOutputFilesTable.
		/// </summary>
		protected void DeleteRowOfFsOutput(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
        /// Delete specified DbCompletedFiles, its childs etc.
        /// </summary>
        protected void DeleteRowOfCompletedFiles(
            DataRow row
        )
        {
            row.Delete();
        }

        /// <summary>
        /// Delete specified DbRequestTsCompletedFiles, its childs etc.
        /// </summary>
        protected void DeleteRowOfRequestTsCompletedFiles(
            DataRow row
        )
        {
            row.Delete();
        }

		/// <summary>
        /// Delete specified DbRequestCLPICompletedFiles, its childs etc.
        /// </summary>
        protected void DeleteRowOfRequestCLPICompletedFiles(
            DataRow row
        )
        {
            row.Delete();
        }

		/// <summary>
        /// Delete specified DbRequestMPLSCompletedFiles, its childs etc.
        /// </summary>
        protected void DeleteRowOfRequestMPLSCompletedFiles(
            DataRow row
        )
        {
            row.Delete();
        }

		/// <summary>
        /// Delete specified DbRequestFSCompletedFiles, its childs etc.
        /// </summary>
        protected void DeleteRowOfRequestFSCompletedFiles(
            DataRow row
        )
        {
            row.Delete();
        }

		/// <summary>
        /// Delete specified DbRequestEsPaths, its childs etc.
        /// </summary>
        protected void DeleteRowOfRequestEsPaths(
            DataRow row
        )
        {
            row.Delete();
        }

		#endregion

		#region DownloaderInfos

		/// <summary>
		/// This function clean up DownloaderInfo (shuld be one instance of DownloaderInfo) from DataSet.
		/// </summary>
		protected void DeleteDbDownloaderInfoFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.DownloaderInfoTable.Rows.Count > 0)
			{
				// Only the row at index 0 is treated as the downloader info.
				DataRow row = m_dataSet.DownloaderInfoTable.Rows[0];
				DeleteRowOfDownloaderInfo(row);
			}
		}

		/// <summary>
		/// Delete specified DbDownloaderInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfDownloaderInfo(
			DataRow row
		)
		{
			// The config and its sub-structures are removed before the result data and before the
			// owning row.
			DeleteDbDownloaderConfigInfoFromDataSet();

			// should be no relation, but for sure
			DeleteDbDownloaderResultDataFromDataSet();

			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderConfigInfo (shuld be one instance of DownloaderConfigInfo) from DataSet.
		/// </summary>
		protected void DeleteDbDownloaderConfigInfoFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.DownloaderConfigInfoTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.DownloaderConfigInfoTable.Rows[0];
				DeleteRowOfDownloaderConfigInfo(row);
			}
		}

		/// <summary>
		/// Delete specified DbDownloaderConfigInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfDownloaderConfigInfo(
			DataRow row
		)
		{
			// Each of these single-instance tables is cleared by deleting its first row. An empty
			// table is skipped.
			DeleteDbMessageLevelStructFromDataSet();
			DeleteDbDWInfoStructFromDataSet();
			DeleteDbProcessInfoStructFromDataSet();
			DeleteDbBD9InfoStructFromDataSet();
			DeleteDbCPSSectorStructFromDataSet();
			// The reference may be DBNull when no disc information unit is attached. The non-null
			// value must be an int for the cast.
			if(row["DiscInformationUnit0"] != null &&
				row["DiscInformationUnit0"] != DBNull.Value)
			{
				// The unit is removed by its key. A key with no matching row is ignored.
				DeleteDbDiscInformationUnitFromDataSet(
					(int)row["DiscInformationUnit0"]
				);
			}
			// The second unit reference is handled the same way as the first, independently of it.
			if(row["DiscInformationUnit1"] != null &&
				row["DiscInformationUnit1"] != DBNull.Value)
			{
				DeleteDbDiscInformationUnitFromDataSet(
					(int)row["DiscInformationUnit1"]
				);
			}

			// The config row is deleted last, after its referenced units were read from it.
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderMessageLevelStruct (shuld be one instance of DownloaderMessageLevelStruct) from DataSet.
		/// </summary>
		protected void DeleteDbMessageLevelStructFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.MessageLevelStructTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.MessageLevelStructTable.Rows[0];
				DeleteRowOfMessageLevelStruct(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderMessageLevelStruct, its childs etc.
		/// </summary>
		protected void DeleteRowOfMessageLevelStruct(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderDWInfoStruct (shuld be one instance of DownloaderDWInfoStruct) from DataSet.
		/// </summary>
		protected void DeleteDbDWInfoStructFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.DWInfoStructTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.DWInfoStructTable.Rows[0];
				DeleteRowOfDWInfoStruct(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderDWInfoStruct, its childs etc.
		/// </summary>
		protected void DeleteRowOfDWInfoStruct(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderProcessInfoStruct (shuld be one instance of DownloaderProcessInfoStruct) from DataSet.
		/// </summary>
		protected void DeleteDbProcessInfoStructFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.ProcessInfoStructTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.ProcessInfoStructTable.Rows[0];
				DeleteRowOfProcessInfoStruct(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderProcessInfoStruct, its childs etc.
		/// </summary>
		protected void DeleteRowOfProcessInfoStruct(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderBD9InfoStruct (shuld be one instance of DownloaderBD9InfoStruct) from DataSet.
		/// </summary>
		protected void DeleteDbBD9InfoStructFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.BD9InfoStructTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.BD9InfoStructTable.Rows[0];
				DeleteRowOfBD9InfoStruct(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderBD9InfoStruct, its childs etc.
		/// </summary>
		protected void DeleteRowOfBD9InfoStruct(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderCPSSectorStruct (shuld be one instance of DownloaderCPSSectorStruct) from DataSet.
		/// </summary>
		protected void DeleteDbCPSSectorStructFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.CPSSectorStructTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.CPSSectorStructTable.Rows[0];
				DeleteRowOfCPSSectorStruct(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderCPSSectorStruct, its childs etc.
		/// </summary>
		protected void DeleteRowOfCPSSectorStruct(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderDiscInformationUnit from DataSet.
		/// </summary>
		protected void DeleteDbDiscInformationUnitFromDataSet(
			int discInfoUnitId
		)
		{
			// Find the specified row.
			DataRow row =
					m_dataSet.DiscInformationUnitsTable.Rows.Find(
						discInfoUnitId
					);
			// A missing unit ID is a no-op.
			if(row != null)
			{
				DeleteRowOfDiscInformationUnit(
					row
				);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderDiscInformationUnit, its childs etc.
		/// </summary>
		protected void DeleteRowOfDiscInformationUnit(
			DataRow row
		)
		{
			// Delete its childs
			if(row["ListHeaderID"] != null &&
				row["ListHeaderID"] != DBNull.Value)
			{
				// The header and data references are optional. Each is followed only when it holds
				// a non-DBNull int.
				DeleteDbListHeaderFromDataSet(
					(int)row["ListHeaderID"]
				);
			}
			if(row["DiscInformationDataID"] != null &&
				row["DiscInformationDataID"] != DBNull.Value)
			{
				DeleteDbDiscInformationDataFromDataSet(
					(int)row["DiscInformationDataID"]
				);
			}

			// The unit row is deleted after both references have been read.
			row.Delete();
		}

		/// <summary>
		/// This function clean up DbListHeader from DataSet.
		/// </summary>
		protected void DeleteDbListHeaderFromDataSet(
			int listHeaderId
		)
		{
			// Find the specified row.
			DataRow row =
					m_dataSet.ListHeadersTable.Rows.Find(
						listHeaderId
					);
			if(row != null)
			{
				DeleteRowOfListHeader(
					row
				);
			}
		}
		/// <summary>
		/// Delete specified DbListHeader, its childs etc.
		/// </summary>
		protected void DeleteRowOfListHeader(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DbDiscInformationData from DataSet.
		/// </summary>
		protected void DeleteDbDiscInformationDataFromDataSet(
			int discInfoDataId
		)
		{
			// Find the specified row.
			DataRow row =
					m_dataSet.DiscInformationDatasTable.Rows.Find(
						discInfoDataId
					);
			if(row != null)
			{
				DeleteRowOfDiscInformationData(
					row
				);
			}
		}
		/// <summary>
		/// Delete specified DeleteRowOfDbDiscInformationData, its childs etc.
		/// </summary>
		protected void DeleteRowOfDiscInformationData(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// This function clean up DownloaderResultData (shuld be one instance of DownloaderResultData) from DataSet.
		/// </summary>
		protected void DeleteDbDownloaderResultDataFromDataSet()
		{
			// always only one row, or zero
			if(m_dataSet.DownloaderResultDataTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.DownloaderResultDataTable.Rows[0];
				DeleteRowOfDownloaderResultData(row);
			}
		}
		/// <summary>
		/// Delete specified DbDownloaderResultData, its childs etc.
		/// </summary>
		protected void DeleteRowOfDownloaderResultData(
			DataRow row
		)
		{
			row.Delete();
		}

		#endregion

		#region ProjectInfo

		/// <summary>
		/// Delete ProjectInfo and its derived classes.
		/// </summary>
		protected void DeleteDbProjectInfoFromDataSet()
		{
			// ProjectInfoTable
			if(m_dataSet.ProjectInfoTable.Rows.Count > 0)
			{
				// Each of the three tables holds at most one project row, and each is cleared
				// independently. An empty table is skipped.
				DataRow row = m_dataSet.ProjectInfoTable.Rows[0];
				// No child
				row.Delete();
			}
			// ProjectInfoBDROMVersionTable
			if(m_dataSet.ProjectInfoBDROMVersionTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.ProjectInfoBDROMVersionTable.Rows[0];
				// No child
				row.Delete();
			}
			// ProjectInfoOrganizationIDTable
			if(m_dataSet.ProjectInfoOrganizationIDTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.ProjectInfoOrganizationIDTable.Rows[0];
				// No child
				row.Delete();
			}
		}

		#endregion

		#region ScenarioObjectInfo

		/// <summary>
		/// This function clean up DB ScenarioObjectInfo from DataSet.
		/// </summary>
		protected void DeleteDbScenarioObjectInfoFromDataSet(
			long id,
			DbDataObjectType type,
			long parentId,
			DbDataObjectType parentType,
			int index
		)
		{
			// The search uses id, parentId, parentType and index. Only the first match is deleted,
			// even if several are returned.
			ArrayList scenarioObjectInfoRows =
				SearchDbScenarioObjectInfo(
					id,
					parentId,
					parentType,
					index
				);
			// Should be only one.
			if(scenarioObjectInfoRows.Count > 0)
			{
				DeleteRowOfScenarioObjectInfo(
					(DataRow)scenarioObjectInfoRows[0]
				);
			}
			// Clears the local result list only; the rows found stay deleted.
			scenarioObjectInfoRows.Clear();
		}

		/// <summary>
		/// Delete specified ScenarioObjectInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfScenarioObjectInfo(
			DataRow row
		)
		{
			// Delete child SelectedIGInfos
			DataRow[] rows =
					row.GetChildRows(m_dataSet.SelectedIGToOwnerScenarioObjectInfoRelation);
			// The SelectedIG child rows are removed before their owner, while the relation can
			// still be walked.
			if(rows.Length > 0)
			{
				DeleteRows(rows);
			}
			row.Delete();
		}

		/// <summary>
		/// Delete specified ScenarioObjectInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfScenarioObjectInfo(
			DataRow row,
			bool isRemoveChild
		)
		{
			// Delete child SelectedIGInfos
			DataRow[] rows =
					row.GetChildRows(m_dataSet.SelectedIGToOwnerScenarioObjectInfoRelation);
			if(rows.Length > 0)
			{
				DeleteRows(rows);
			}
			// Child scenario rows are matched by ParentID equal to this row's ObjectID. ObjectID
			// is read before this row is deleted.
			if(isRemoveChild)
			{
				// Children are deleted one level deep only. Their own SelectedIG rows and
				// descendants are not walked here.
				DeleteDbChildScenarioObjectInfoFromDataSetByParentID(
					(long)row["ObjectID"]
				);
			}
			row.Delete();
		}

		/// <summary>
		/// This function clean up DB ScenarioObjectInfo from DataSet by ID.
		/// </summary>
		protected void DeleteDbScenarioObjectInfoFromDataSetByID(
			long id,
			bool isRemoveChild
		)
		{
			// Find the specified rows.
			DataTable dataTable = m_dataSet.ScenarioObjectInfosTable;
			// Every row with this ObjectID is deleted, not just the first.
			ArrayList scenarioObjectInfoRows =
					SelectDataRows(
						dataTable,
						"ObjectID",
						id
					);
			foreach(DataRow row in scenarioObjectInfoRows)
			{
				DeleteRowOfScenarioObjectInfo(
					row,
					isRemoveChild
				);
			}
		}

		/// <summary>
		/// This function clean up DB ScenarioObjectInfo from DataSet by ParnetID.
		/// </summary>
		protected void DeleteDbChildScenarioObjectInfoFromDataSetByParentID(
			long parentId
		)
		{
			// Find the specified rows.
			ArrayList scenarioObjectInfoRows =
					SelectDataRows(
						m_dataSet.ScenarioObjectInfosTable,
						"ParentID",
						parentId
					);
			foreach(DataRow row in scenarioObjectInfoRows)
			{
				// These rows are deleted directly, without first removing their SelectedIG
				// children.
				row.Delete();
			}
		}

		#endregion

		#region BDJObject

		/// <summary>
		/// This function clean up DataSet.BDJObjects and BDJApplicationsToBDJO for BDJObject.
		/// </summary>
		/// <param name="id">
		/// A <see cref="System.Int64"/>
		/// </param>
		protected void DeleteDbBDJObjectFromDataSetByID(
			long id
		)
		{
			// BDJObjectsTable.
			DataRow row =
					m_dataSet.BDJObjectsTable.Rows.Find(id);
			// An unknown ID skips the object row, but the link row with the same key is still
			// looked up and removed below.
			if(row != null)
			{
				DeleteRowOfBDJObjects(row);
			}
			// BDJObjectToApplicationTable.
			DataRow btorow =
					m_dataSet.BDJApplicationsToBDJOTable.Rows.Find(id);
			if(btorow != null)
			{
				btorow.Delete();
			}
		}

		/// <summary>
		/// This function clean up BDJObjects for BDJObject delete procedure.
		/// </summary>
		/// <param name="row">
		/// A <see cref="DataRow"/>
		/// </param>
		protected void DeleteRowOfBDJObjects(
			DataRow row
		)
		{
			// Get IDRow by ID
			DataRow bdjObjectBdidRow =
					SearchUniqueIDRowByID(
						m_dataSet.BDJObjectBDIDsTable,
						row["ID"]
					);
			// Parent's are DbObject and FileResouce.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.BDJObjectsToDbObjectsRelation);
			// The DbObjects parent must exist and have at least one FileResources child. Otherwise
			// this line or the [0] index below throws.
			DataRow[] fileResourceRows =
					dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// The BDID row, the first file resource, the DbObjects parent and then the object row
			// are removed in that order.
			DeleteRowOfBDJObjectBDIDs(bdjObjectBdidRow);
			// Only the first file resource is removed. Any further resources under the same
			// DbObjects row remain.
			DeleteRowOfFileResources(fileResourceRows[0]);
			DeleteRowOfDbObjects(dbObjectRow);
			row.Delete();
		}
		#endregion

		#region BDJApplication

		/// <summary>
		/// This function clean up DataSet.BDJApplications, etc.
		/// </summary>
		/// <param name="id">
		/// A <see cref="System.Int64"/>
		/// </param>
		protected void DeleteDbBDJApplicationFromDataSetByID(
			long id
		)
		{
			// BDJApplicationsTable.
			DataRow row =
					m_dataSet.BDJApplicationsTable.Rows.Find(id);
			// An unknown ID skips the application row, but the name and profile link rows with the
			// same key are still removed.
			if(row != null)
			{
				DeleteRowOfBDJApplication(row);
			}
			// BDJApplicationToNameTable.
			DataRow btnrow =
					m_dataSet.BDJAppNamesToBDJAppTable.Rows.Find(id);
			if(btnrow != null)
			{
				btnrow.Delete();
			}
			// BDJApplicationToProfileTable.
			DataRow btprow =
					m_dataSet.BDJProfilesToBDJAppTable.Rows.Find(id);
			if(btprow != null)
			{
				btprow.Delete();
			}

			// Runs on every call, including when no matching rows were found.
			SetUpdateFlagOfProjectInfoOrganizationID();
		}

		/// <summary>
		/// This function clean up BDJApplications for BDJApplication delete procedure.
		/// </summary>
		/// <param name="row">
		/// A <see cref="DataRow"/>
		/// </param>
		protected void DeleteRowOfBDJApplication(
			DataRow row
		)
		{
			// Parents are DbObject.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.BDJApplicationsToDbObjectsRelation);

			DeleteRowOfDbObjects(dbObjectRow);
			row.Delete();
		}
		#endregion

		#region BDJAppName

		/// <summary>
		/// This function clean up DataSet.BDJApplicationNames, etc.
		/// </summary>
		/// <param name="id">
		/// A <see cref="System.Int64"/>
		/// </param>
		protected void DeleteDbBDJAppNameFromDataSetByID(
			long id
		)
		{
			// BDJApplicationNamesTable.
			DataRow row =
					m_dataSet.BDJApplicationNamesTable.Rows.Find(id);
			if(row != null)
			{
				DeleteRowOfBDJAppName(row);
			}
		}

		/// <summary>
		/// This function clean up BDJApplicationNames for BDJAppName delete procedure.
		/// </summary>
		/// <param name="row">
		/// A <see cref="DataRow"/>
		/// </param>
		protected void DeleteRowOfBDJAppName(
			DataRow row
		)
		{
			// Parents are DbObject.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.BDJAppNamesToDbObjectsRelation);

			DeleteRowOfDbObjects(dbObjectRow);
			row.Delete();
		}
		#endregion

		#region BDJProfile

		/// <summary>
		/// This function clean up DataSet.BDJProfiles, etc.
		/// </summary>
		/// <param name="id">
		/// A <see cref="System.Int64"/>
		/// </param>
		protected void DeleteDbBDJProfileFromDataSetByID(
			long id
		)
		{
			// BDJProfilesTable.
			DataRow row =
					m_dataSet.BDJProfilesTable.Rows.Find(id);
			if(row != null)
			{
				DeleteRowOfBDJProfile(row);
			}
		}

		/// <summary>
		/// This function clean up BDJProfiles for BDJProfile delete procedure.
		/// </summary>
		/// <param name="row">
		/// A <see cref="DataRow"/>
		/// </param>
		protected void DeleteRowOfBDJProfile(
			DataRow row
		)
		{
			// Parents are DbObject.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.BDJProfilesToDbObjectsRelation);

			DeleteRowOfDbObjects(dbObjectRow);
			row.Delete();
		}
		#endregion

		#region Jar

		/// <summary>
		/// This function clean up DataSet.Jars for Jar.
		/// </summary>
		/// <param name="id">
		/// A <see cref="System.Int64"/>
		/// </param>
		protected void DeleteDbJarFromDataSetByID(
			long id
		)
		{
			// Find the specified jar.
			DataRow jarRow =
					m_dataSet.JarsTable.Rows.Find(
						id
					);
			if(jarRow != null)
			{
				DeleteRowOfJars(
					jarRow
				);
			}
		}

		/// <summary>
		/// This function clean up Jars for Jar delete procedure.
		/// </summary>
		/// <param name="row">
		/// A <see cref="DataRow"/>
		/// </param>
		protected void DeleteRowOfJars(
			DataRow row
		)
		{
			// Get IDRow by ID
			DataRow jarBdidRow =
					SearchUniqueIDRowByID(
						m_dataSet.JarBDIDsTable,
						row["ID"]
					);
			// Parent's are DbObject and FileResouce.
			DataRow dbObjectRow =
			        row.GetParentRow(m_dataSet.JarsToDbObjectsRelation);
			// The same preconditions as for BDJ objects apply: a DbObjects parent and at least one
			// file resource.
			DataRow[] fileResourceRows =
					dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			DeleteRowOfJarBDIDs(jarBdidRow);
			// Only the first file resource under the DbObjects row is removed.
			DeleteRowOfFileResources(fileResourceRows[0]);
			DeleteRowOfDbObjects(dbObjectRow);
			row.Delete();
		}
		#endregion

		#region FileRecord

		/// <summary>
		/// This function clean up FileRecords from DataSet.
		/// </summary>
		/// <param name="filePath">
		/// A <see cref="System.String"/>
		/// </param>
		protected void DeleteDbFileRecord(
			string filePath
		)
		{
			// FileRecordsTable.
			DataRow row =
					m_fileRecordsDataSet.FileRecordsTable.Rows.Find(
						filePath
					);
			if(row != null)
			{
				DeleteRowOfFileRecords(row);
			}
		}

		/// <summary>
		/// Delete specified FileRecord.
		/// </summary>
		protected void DeleteRowOfFileRecords(
			DataRow row
		)
		{
			row.Delete();
		}
		#endregion

		#region AACSInfo

		/// <summary>
		/// Delete AACSInfo and its derived classes.
		/// </summary>
		protected void DeleteDbAACSInfoFromDataSet()
		{
			// AACSInfosTable
			if(m_dataSet.AACSInfosTable.Rows.Count > 0)
			{
				// Only the first row not already marked Deleted is treated as the AACS info. The
				// break stops after it.
				foreach(DataRow row in m_dataSet.AACSInfosTable.Rows)
				{
					if (row.RowState != DataRowState.Deleted)
					{
						DeleteRowOfAACSInfo(row);
                        break;
					}
				}
			}
		}

		/// <summary>
		/// Delete specified AACSInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfAACSInfo(
			DataRow row
		)
		{
			// ContentCertificateTable
			foreach (DataRow subRow in m_dataSet.ContentCertificatesTable.Select())
			{
				if (subRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfContentCertificate(subRow);
				}
			}
			// CPSUnitInfosTable
			foreach (DataRow subRow in m_dataSet.CPSUnitInfosTable.Select())
			{
				if (subRow.RowState != DataRowState.Deleted)
				{
					DeleteRowOfCPSUnitInfo(subRow);
				}
			}
			row.Delete();
		}

		/// <summary>
		/// Delete specified ContentCertificate, its childs etc.
		/// </summary>
		protected void DeleteRowOfContentCertificate(
			DataRow row
		)
		{
			row.Delete();
		}

		/// <summary>
		/// Delete specified CPSUnitInfo, its childs etc.
		/// </summary>
		protected void DeleteRowOfCPSUnitInfo(
			DataRow row
		)
		{
			row.Delete();
		}
		#endregion

		#region CPCMF

		/// <summary>
		/// Delete CPCMF and its derived classes.
		/// </summary>
		protected void DeleteDbCPCMFFromDataSet()
		{
			// CPCMFTable
			if(m_dataSet.CPCMFsTable.Rows.Count > 0)
			{
				// Only the first row not already marked Deleted is deleted; the break stops the
				// loop there.
				foreach(DataRow row in m_dataSet.CPCMFsTable.Rows)
				{
					if (row.RowState != DataRowState.Deleted)
					{
						DeleteRowOfCPCMF(row);
                        break;
					}
				}
			}
		}

		/// <summary>
		/// Delete specified CPCMF, its childs etc.
		/// </summary>
		protected void DeleteRowOfCPCMF(
			DataRow row
		)
		{
			row.Delete();
		}
		#endregion
		#endregion
	}
}
