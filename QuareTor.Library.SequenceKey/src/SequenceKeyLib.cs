using System;
using System.IO;
using System.Collections;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.UI.SKProgress;
using QuareTor.UI.Log;

namespace QuareTor.Library.SequenceKey
{
	/// <summary>
	/// Generates the sequence-key playlists for one block from SK-Info and an SK-Map file. Instance
	/// state holds the reserved start BDID between steps.
	/// </summary>
	public class SequenceKeyLib
	{
		private const string m_sk_PlayListName = "SK_PlayList#";

		private EventMng m_emng;
		private ProjectMng m_pmng;
		private SKProgressBar m_progress;
		private int m_skStartPlayListBDID;
		private ArrayList m_mainClipList;
		private ArrayList m_subClipList;

		public SequenceKeyLib(EventMng emng, ProjectMng pmng, SKProgressBar progress)
		{
			m_emng = emng;
			m_pmng = pmng;
			m_progress = progress;

			m_skStartPlayListBDID = 0;

			m_mainClipList = new ArrayList();
			m_subClipList = new ArrayList();
		}

		/// <summary>
		/// Validates first, then builds. Any failure is returned as is; skInfo receives the start
		/// BDID only on full success.
		/// </summary>
		public AuthAppResult Generate(int skbID, ref SK_Info skInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Check the argument.
			result = CheckArgument(skbID, skInfo);
			if (result.IsResultSuccess == false)
				return result;

			// Create the new playlist by using SK-Info.
			result = CreateSkPlayList(skbID, ref skInfo);
			if (result.IsResultSuccess == false)
				return result;

			return result;
		}

		#region "Check the Argument"
		/// <summary>
		/// Validates the inputs before anything is modified. It returns Success only when every
		/// segment's base play item exists, is neither the first nor the last two items, has a
		/// clip, and is not equal or adjacent to another segment's item.
		/// </summary>
		private AuthAppResult CheckArgument(int skbID, SK_Info skInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Check the null object.
			if (skInfo == null)
				return result;

			// Check the skbID
			if ((skbID <= 0) || (skbID > StreamLimitInfo.MaxNumOfSkb))
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,"InvalidSKBID");
				return result;
			}

			// Check the exsitence of SK-Map into the SK info
			if (skInfo.SK_MAP_Filename == null)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,"SKMapPathIsNotSet");
				return result;
			}

			// Check the base playlist and its all of playitem in the SK-Info. 
			PlayList basePlayList = (PlayList)m_pmng.GetPlayList(skInfo.GetBasePlayList(skbID));
			if (basePlayList == null)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PlayListNotFound_SequenceKey");
				return result;
			}

			ArrayList checkBCEList = new ArrayList();	// Check BCE flag
			for (int segmnetIdx = 0; segmnetIdx < StreamLimitInfo.NumOfSegment; segmnetIdx++)
			{
				// Check BasePlayItem Existence
				long playItemID = skInfo.GetBasePlayItem(skbID, segmnetIdx + 1);
				int playItemIdx = basePlayList.GetPlayItemIndex(playItemID);
				// Index 0 is rejected, so a segment can never start the playlist.
				if (playItemIdx == 0)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentIndex");
					return result;
				}

				// Check PlayItem Index Position
				if (playItemIdx >= (basePlayList.Number_of_PlayItems - 1))
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentIndex");
					return result;
				}

				// Check BCE flag between play items by contignuous index position from the tail of play list
				foreach (int checkBCEIdx in checkBCEList)
				{
					if (playItemIdx == checkBCEIdx)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentPlayItemIndex");
						return result;
					}
					else if ((playItemIdx == (checkBCEIdx - 1)) || (playItemIdx == (checkBCEIdx + 1)))
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentPlayItemIndex");
						return result;
					}
				}
				checkBCEList.Add(playItemIdx);

				// Check Clip Registeration
				PlayItem playItem = basePlayList.GetPlayItemByIdx(playItemIdx);
				if (playItem == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItemID);
					return result;
				}
				if (playItem.HasClip == false)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ClipIsNotRegisteredInPlayItem", playItemID);
					return result;
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion // Check the Argument

		#region "Create the SK PlayList"
		/// <summary>
		/// Builds MaxNumOfSkPlayList playlists for one block. Each pass fetches the base playlist
		/// again, swaps the clips chosen by the map into every segment, gives it BDID start +
		/// index, renews its IDs, snaps its marks, and registers it. The start BDID is written to
		/// skInfo only after all passes succeed.
		/// </summary>
		private AuthAppResult CreateSkPlayList(int skbID, ref SK_Info skInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Get SK-Map information from selected sk-map file.
			int[,,] skMap = new int[StreamLimitInfo.MaxNumOfSkb, StreamLimitInfo.MaxNumOfSkPlayList, StreamLimitInfo.NumOfSegment];
			result = AnalyzeSKMap(skInfo.SK_MAP_Filename, ref skMap);
			if (result.IsResultSuccess == false)
			{
				return result;
			}

			// Define the playlist ID to be used.
			result = GetPlaylistID();
			if (result.IsResultSuccess == false)
			{
				return result;
			}

			int[] currPlayItemIdx = new int[StreamLimitInfo.NumOfSegment];
			for (int skPlayListIdx = 0; skPlayListIdx < StreamLimitInfo.MaxNumOfSkPlayList; skPlayListIdx++)
			{
				// Get the base playlist from SK-Info with BDMV stream interface
				PlayList playList = (PlayList)m_pmng.GetPlayList(skInfo.GetBasePlayList(skbID));
				if (playList == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_PlayListNotFound");
					result.Code = AuthAppResultCode.Error;
					return result;
				}
				playList.ParentFolderID = skInfo.GetSKBFolderId(skbID);
				// Names are 1-based: pass 0 gives "SK_PlayList#1".
				playList.Name = m_sk_PlayListName + (skPlayListIdx + 1).ToString();

				// Find and replace the play items by used in SK-Map in the SK PlayList
				for (int segmentIdx = 0; segmentIdx < StreamLimitInfo.NumOfSegment; segmentIdx++)
				{
					// Get the using PlayItem ID by SK-Map
					int variationID = skMap[skbID - 1, skPlayListIdx, segmentIdx];

					// Add new play item into the play list.
					PlayItem playItem = playList.GetPlayItemByID(skInfo.GetBasePlayItem(skbID, segmentIdx + 1));

					// Get the registered media ID by using SK-Info.
					ClipInfo mainClip = (ClipInfo)m_pmng.GetClipInfo(skInfo.GetMainClip(skbID, segmentIdx + 1, variationID));
					if (mainClip == null)
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// Replace the main play item conponent by registered media ID.
					result = playItem.AddClip(mainClip.ID);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
						return result;
					}

					// Update the STN table into the play item.
					result = UpDataSTNtable(playItem, mainClip);
					if (result.IsResultSuccess == false)
					{
						return result;
					}

					// Check the exsitence of streams of the secondary clip
					ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);
					ClipStreamInfo clipStream = null;
					ulong presentationStartTime = ClipStreamLib.GetPresentationStartTime(null, mainClip, usedStreamList, false, out clipStream);
					clipStream = null;
					ulong presentationEndTime = ClipStreamLib.GetPresentationEndTime(mainClip, null, usedStreamList, false, out clipStream);
					// IN_time and OUT_time are doubled before comparison with the clip's
					// presentation start and end times; the play item must lie inside the new
					// clip's presented range.
					if ((playItem.IN_time * 2) < presentationStartTime)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemInTime", playItem.IN_time);
						return new AuthAppResult(AuthAppResultCode.Error);
					}
					if (presentationEndTime < (playItem.OUT_time * 2))
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemOutTime", playItem.OUT_time);
						return new AuthAppResult(AuthAppResultCode.Error);
					}

					// Add multi-angle clip by registered clip ID.
					for (int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++)
					{
						// Replace the multi angle play item component by registered media ID.
						PlayItem.Angle angle = playItem.GetAngle(angleIdx);
						result = angle.AddClip(skInfo.GetMultiAngleClip(skbID, segmentIdx + 1, variationID, angleIdx + 1));
						if (result.IsResultSuccess == false)
						{
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
							return result;
						}
					}

					// The index is kept per segment so that OptimizePlayListMark can find marks on
					// these items; removing and re-adding at the same index keeps the playlist's
					// item order unchanged.
					currPlayItemIdx[segmentIdx] = playList.GetPlayItemIndex(playItem.ID);
					result = playList.RemovePlayItemByIdx(currPlayItemIdx[segmentIdx]);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
						return result;
					}
					result = playList.AddPlayItem(currPlayItemIdx[segmentIdx], playItem);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
						return result;
					}
				}

				//  Register PlayList BDID to EventManager.
				playList.BDID = m_skStartPlayListBDID + skPlayListIdx;
				playList.PlayListType = PlayList.PlayListTypes.SEQUENCE_MPLS;
				result = m_pmng.AddBDFile(BDROM_FILETYPE.PLAYLIST, playList.BDID.ToString("00000") + ".mpls");
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
					return result;
				}

				// IDs are renewed after the clip swap so that the clip references registered there
				// point at the final item IDs.
				result = UpdataPlayListID(playList, currPlayItemIdx);
				if (result.IsResultSuccess == false)
				{
					return result;
				}

				result = OptimizePlayListMark(playList, currPlayItemIdx);
				if (result.IsResultSuccess == false)
				{
					return result;
				}

				//  Register PlayList to EventManager.
				result = m_emng.SetSkPlayList(playList, AuthAppUIType.SK_AUTH_PLAYLIST);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,	"PlayListCannotBeRegistered");
					return result;
				}

				// Update the progress bar wapparance.
				m_progress.UpdateProgressWappar((int)(0.39 * skPlayListIdx));

				// Check alloc cancel button pressed.
				if (m_progress.IsCancel() == true)
				{
					return new AuthAppResult(AuthAppResultCode.Cancel);
				}
			}

			// Set start SK-Playlist BDID to SK-Info 
			skInfo.SetStartSKPlayListBDID(skbID, m_skStartPlayListBDID);

			//Update the progress bar wapparance.
			m_progress.UpdateProgressWappar(100);

			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion // "Create the SK PlayList"

		#region "Support function to create The SK PlayList"
		/// <summary>
		/// Reads the binary SK-Map into skMap[skb, playlist, segment]. The file is 16-bit
		/// little-endian values: a block count, then for each block MaxNumOfVariant records, each a
		/// playlist index followed by NumOfSegment variant IDs. Any read, range or I/O failure logs
		/// and returns Error.
		/// </summary>
		private AuthAppResult AnalyzeSKMap(string skMapPath, ref int[,,] skMap)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			FileStream skFileReader = null;

			try
			{
				// Check the exsitence of SK-Map file
				if (!File.Exists(skMapPath))
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileDoesNotExist");
					return result;
				}
					
				// Open the SK-Map file as reading mode
				skFileReader = new FileStream(skMapPath, FileMode.Open, FileAccess.Read);
				if (skFileReader == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileOpenError");
					return result;
				}

				// Read first data as NumOfSkb. 
				short numOfSkb = 0;
				result = ReadInt16Data(skFileReader, ref numOfSkb);
				if (result.IsResultSuccess == false)
				{
					return result;
				}

				// Check a NumOfSkb structure is valid
				if ((numOfSkb <= 0) || (numOfSkb > StreamLimitInfo.MaxNumOfSkb))
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// Read SK-Map file data that has detail information about creating the SK PlayList.
				for (int skbIdx = 0; skbIdx < numOfSkb; skbIdx++) 
				{ 
					for (int skIdx = 0; skIdx < StreamLimitInfo.MaxNumOfVariant; skIdx++) 
					{
						// Check a NumOfSkb structure is valid
						short skValue = 0;
						result = ReadInt16Data(skFileReader, ref skValue);
						if (result.IsResultSuccess == false)
						{
							return result;
						}
						// skValue selects the playlist slot the following variant IDs are written
						// to; records may arrive in any order, and a slot never written keeps
						// variant 0.
						if (skValue < 0 || (skValue > StreamLimitInfo.MaxNumOfSkPlayList))
						{
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						// Check variant id is vaild
						for (int segmentIdx = 0; segmentIdx < StreamLimitInfo.NumOfSegment; segmentIdx++) 
						{ 
							short variantID = 0;
							result = ReadInt16Data(skFileReader, ref variantID);
							if( result.IsResultSuccess == false)
							{
								return result;
							}
							// Variant IDs are 1-based, matching the variationID lookups in
							// SK-Info, so 0 is rejected here.
							if (variantID < 1 || variantID > StreamLimitInfo.NumOfPlayItemInSegment)
							{
								LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidVariationID");
								result.Code = AuthAppResultCode.Error;
								return result;
							}
							skMap[skbIdx, skValue, segmentIdx] = variantID;
						} 
					} 
				} 
			}
			catch (Exception)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
				result.Code = AuthAppResultCode.Error;
				return result;
			} 
			finally
			{
				// Close SK-Map file
				if (skFileReader != null)
				{
					skFileReader.Close();
				}
			}
	
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// Reserves MaxNumOfSkPlayList consecutive BDMV playlist IDs and stores the first in
		/// m_skStartPlayListBDID. Every SK playlist's BDID and file name are derived as start +
		/// index, so the IDs must form an unbroken run.
		/// </summary>
		private AuthAppResult GetPlaylistID()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			ArrayList usedBDIDList = new ArrayList();
			ArrayList wasteIDList = new ArrayList();
			while(usedBDIDList.Count < StreamLimitInfo.MaxNumOfSkPlayList) 
			{ 
				int newID = (int)m_pmng.GetNewId(NumberingType.PlayListBDID); 
				// IDs above MaxNumOfPlayList - 1 cannot be used as playlist numbers, so allocation
				// stops with an error.
				if (newID > (StreamLimitInfo.MaxNumOfPlayList - 1)) 
				{	 
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", newID);
					return result; 
				} 
         
				// A gap breaks the run: for example, with a target of 3, receiving 5, 6, 8 moves 5
				// and 6 to the waste list, drops 8, and starts a new run with the next ID.
				if (usedBDIDList.Count != 0) 
				{		 
					if ((int)usedBDIDList[usedBDIDList.Count - 1] + 1 == newID) 
					{		 
						usedBDIDList.Add(newID); 
					} 
					else 
					{		 
						wasteIDList.AddRange(usedBDIDList); 
						usedBDIDList.Clear(); 
					} 
				} 
				else 
				{		 
					usedBDIDList.Add(newID); 
	 
				} 
			} 

			// IDs that were set aside are handed back only once a full run exists; the loop exits
			// only in that case.
			if (usedBDIDList.Count == (StreamLimitInfo.MaxNumOfSkPlayList)) 
			{ 
				foreach (int wasteID in wasteIDList) 
				{ 
					m_pmng.ReturnUsedBdId(NumberingType.PlayListBDID, wasteID); 
				} 
			} 
       
			m_skStartPlayListBDID = (int)usedBDIDList[0];

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// For every mark that references a segment's play item, moves its time stamp to the
		/// I-picture at or before it. A mark outside the item is searched from IN_time, or from
		/// OUT_time - 1, instead. Any movement is logged with both time codes.
		/// </summary>
		private AuthAppResult OptimizePlayListMark(PlayList playList, int[] segmentPlayItemIdx)  
		{ 
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			for (int markIdx = 0; markIdx < StreamLimitInfo.NumOfSegment; markIdx++)
			{
				for (int listMarkIdx = 0; listMarkIdx < playList.Number_of_PlayList_marks; listMarkIdx++)	
				{
					PlayList.PlayListMarkData markData = playList.GetPlayListMarkDataByIdx(listMarkIdx);
					if (markData == null)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListMarkID", markData.ID);
						return result;
					}
					// Ref_to_PlayItem_id is compared with the item index recorded during creation,
					// not with the item ID.
					if (markData.Ref_to_PlayItem_id == segmentPlayItemIdx[markIdx])
					{
						// Get the appral PlayItem 
						PlayItem playItem = playList.GetPlayItemByIdx(markData.Ref_to_PlayItem_id);
						if (playItem == null)
						{
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListMarkID", markData.ID);
							return result;
						}
						ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
						if ((clipInfo == null) || (clipInfo.HasVideoStream == false))
						{
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
							return result;
						}
						VideoAsset videoAsset = (VideoAsset)clipInfo.VideoStream.StreamAsset;

						// Convert the preview time to picutre time.
						TCFrameMode frameRate = playList.ConvFrameRate(videoAsset.FrameRateCode);
						ConvertTime newPreview = new ConvertTime(markData.Mark_time_stamp, frameRate);

						// Find the closest time to new preview time to I-Picutre time. 
						ConvertTime newIPicture = videoAsset.FindPicture(PictureSearchMode.Mode_PTS_Prev, PictureType.PictureType_I, newPreview.PTSClock);
						if (newIPicture == null)
						{
							if (markData.Mark_time_stamp < playItem.IN_time)
							{
								newIPicture = new ConvertTime(playItem.IN_time, frameRate);
								newIPicture = videoAsset.FindPicture(PictureSearchMode.Mode_PTS_Prev, PictureType.PictureType_I, newIPicture.PTSClock);
								if (newIPicture == null)
								{
									LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
									return result;
								}
							}
							else if (markData.Mark_time_stamp >= playItem.OUT_time)
							{
								// OUT_time - 1 is used because the search is "before or same", and
								// OUT_time itself lies past the item.
								newIPicture = new ConvertTime(playItem.OUT_time - 1, frameRate);
								newIPicture = videoAsset.FindPicture(PictureSearchMode.Mode_PTS_Prev, PictureType.PictureType_I, newIPicture.PTSClock);
								if (newIPicture == null)
								{
									LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
									return result;
								}
							}
							else
							{
								// A mark inside the item without an I-picture at or before it
								// stops the whole build with Error.
								return result;
							}
						}

						// Apply the new IDR to preview time.
						if (newPreview.PTSClock != newIPicture.PTSClock)
						{
							// Convert PTS to Time Code.
							TimeCode currStart = TimeConverter.PTSToTimeCode(newPreview.PTSClock, frameRate, false);
							TimeCode currEnd = TimeConverter.PTSToTimeCode(newPreview.PTSClock, frameRate, true);
							TimeCode rontStart = TimeConverter.PTSToTimeCode(newIPicture.PTSClock, frameRate, false);
							TimeCode frontEnd = TimeConverter.PTSToTimeCode(newIPicture.PTSClock, frameRate, true);
							LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info,	"AutoCorrectIPicture", 
																									rontStart.Hours, rontStart.Minutes, rontStart.Seconds, rontStart.Frames,
																									frontEnd.Hours, frontEnd.Minutes, frontEnd.Seconds, frontEnd.Frames,
																									currStart.Hours, currStart.Minutes, currStart.Seconds, currStart.Frames,
																									currEnd.Hours, currEnd.Minutes, currEnd.Seconds, currEnd.Frames);
						}
						// The mark is stored as the I-picture's system time clock even when it did
						// not move, so every matching mark is written back in that unit.
						markData.Mark_time_stamp = newIPicture.SystemTimeClock;						
					}
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}  
 
		/// <summary>
		/// Rebuilds the play item's STN table from the clip's first four stream lists, with the
		/// stream type taken from the list index. A null list set leaves the table cleared and
		/// returns Error.
		/// </summary>
		private AuthAppResult UpDataSTNtable(PlayItem playItem, ClipInfo clipInfo) 
		{ 
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			playItem.ClearSTN_table(); 
      
			// Choose Clip Info streams by using STN table of main playout
			ArrayList[] clipStreamInfList = clipInfo.GetClipStreamInfList(); 
			if (clipStreamInfList == null) 
			{ 
				return result; 
			}
			for (int streamIdx = 0; streamIdx < 4; streamIdx++) 
			{		 
				ArrayList streamList = clipStreamInfList[streamIdx]; 
				for (int listIdx = 0; listIdx < streamList.Count; listIdx++) 
				{		 
					ClipStreamInfo clipStream = (ClipStreamInfo)streamList[listIdx]; 
					UInt16 streamPID = clipInfo.GetStreamPID(clipStream); 
						result = playItem.AddStreamToSTN_tableFromPlayItem((StreamType)streamIdx, streamPID, clipStream); 
						if (result.IsResultSuccess == false)
						{
							return result;
						} 
				} 
			} 
			
			return result; 
		}

		/// <summary>
		/// Looks up each SK playlist by start BDID + index and runs the BD spec check on it,
		/// printing the verifier log on the first failure.
		/// </summary>
		private AuthAppResult CheckSKPlayList(VerifyClipStream verifyStream) 
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			for (int skPlayListIdx = 0; skPlayListIdx < StreamLimitInfo.MaxNumOfSkPlayList; skPlayListIdx++ )
			{
				PlayList playList = (PlayList)m_pmng.GetPlayListByBDID(m_skStartPlayListBDID +skPlayListIdx);
				if (playList == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PlayListNotFound_SequenceKey");
					return result;
				}

				result = verifyStream.VerifyBDSpecPlayList(playList);
				if (result.IsResultSuccess == false)
				{
					verifyStream.OutPutLog();
					return result;
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}	
		#endregion // "Support function to create The SK PlayList"

		#region "Support function to update ID of The SK PlayList"
		/// <summary>
		/// Gives the cloned playlist and everything inside it fresh IDs from the PLAYLIST numbering
		/// and re-parents them. The playlist ID is set first because every child takes it as
		/// ParentObjectID.
		/// </summary>
		private AuthAppResult UpdataPlayListID(PlayList playList, int[] segmentPlayItemIdx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Updata the PlayList ID by using EventManager
			playList.ID = m_pmng.GetNewId(NumberingType.ApplicationId);
			if (playList.UO_mask_table != null)
			{
				playList.UO_mask_table.ParentObjectID = playList.ID;
				playList.UO_mask_table.ID = m_pmng.GetNewId(NumberingType.ApplicationId);
			}

			// Updata the current PlayItem ID by using EventManager
			for (int currPlayItemIdx = 0; currPlayItemIdx < playList.Number_of_PlayItems; currPlayItemIdx++) 
			{ 
				PlayItem playItem = playList.GetPlayItemByIdx(currPlayItemIdx);
				if (playItem == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
					return result;
				}
				playItem.ID = m_pmng.GetNewId(NumberingType.ApplicationId); 
				playItem.ParentObjectID = playList.ID; 
				// The UO mask table of each play item is renumbered without a null check, unlike
				// the playlist's own table above.
				playItem.UO_mask_table.ID = m_pmng.GetNewId(NumberingType.ApplicationId); 

				// Updata the STN_table ID in the current PlayItem.
				PlayItem.STN_table stnTable = playItem.GetSTN_table; 
				// Only the first four stream types are considered here, and only rip-tool entries
				// are re-parented to the play item.
				for (int streamType = (int)StreamType.Video; streamType < 4; streamType++) 
				{ 
					int numOfStream = stnTable.GetStreamNum((StreamType)streamType); 
					for (int streamIdx = 0; streamIdx < numOfStream; streamIdx++) 
					{		 
						PlayItemStreamInf playItemStreamInf = stnTable.GetStream((StreamType)streamType, streamIdx); 
						StreamEntry playItemStrmEntry = playItemStreamInf.StreamEntry; 
						if (playItemStrmEntry.EntryType == StreamEntryType.UsedByPlayItem) 
						{		 
							playItemStreamInf.ParentObjectID = playItem.ID; 
						} 
					} 
				} 

				// Updata the ClipInfo information which are referred ID by using EventManager 
				result = m_pmng.AddPlayItemRefOfClipInfo(playItem.ClipInfoID,playList.ID, playItem.ID,0);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ClipInfoCannotBeUpdated");
					return result;
				}

				// Updata the ClipInfo information of multi-angle
				for(int stream = 0; stream < playItem.Number_of_angles; stream++)
				{
					PlayItem.Angle angle = playItem.GetAngle(stream); 
					if (angle == null)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayItemID", playItem.ID);
						return result;
					}

					result = m_pmng.AddPlayItemRefOfClipInfo(angle.ClipInfoID,playList.ID, playItem.ID, stream + 1);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ClipInfoCannotBeUpdated");
						return result;
					}
				}
			}

			// Updata the current PlayListMarkData ID by using EventManager 
			for(int markDataIdx = 0; markDataIdx < playList.Number_of_PlayList_marks; markDataIdx++)
			{
				PlayList.PlayListMarkData markData = playList.GetPlayListMarkDataByIdx(markDataIdx); 
				if (markData == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
					return result;
				}

				markData.ID = m_pmng.GetNewId(NumberingType.ApplicationId); 
				markData.ParentObjectID = playList.ID; 
			} 
   
			// Updata the current SubPath ID by using EventManager 
			for (int subPathIdx = 0; subPathIdx < playList.Number_of_SubPaths; subPathIdx++) 
			{ 
				SubPath subPath = playList.GetSubPathByIdx(subPathIdx); 
				if (subPath == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPlayListID", playList.ID);
					return result;
				}

				subPath.ID = m_pmng.GetNewId(NumberingType.ApplicationId); 
				subPath.ParentObjectID = playList.ID; 
				for (int subPlayItemIdx = 0; subPlayItemIdx < subPath.Number_of_SubPlayItems; subPlayItemIdx++) 
				{ 
					SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx);
					if (subPlayItem == null)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSubPathID", subPath.ID);
						return result;
					}
					subPlayItem.ID = m_pmng.GetNewId(NumberingType.ApplicationId); 
					subPlayItem.ParentObjectID = subPath.ID; 

					// Updata the relative STN_table.
					PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
					if (playItem == null)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSubPlayItemID", subPlayItem.ID);
						return result;
					}
					PlayItem.STN_table stnTable = playItem.GetSTN_table; 
					// From PG/TextST upward, entries not separated by the rip tool belong to the
					// sub play item and take its new ID.
					for (int streamType = (int)StreamType.PG_TextST; streamType < (int)StreamType.End; streamType++) 
					{ 
						int numOfStream = stnTable.GetStreamNum((StreamType)streamType); 
						for (int streamIdx = 0; streamIdx < numOfStream; streamIdx++) 
						{		 
							PlayItemStreamInf playItemStreamInf = stnTable.GetStream((StreamType)streamType, streamIdx); 
							StreamEntry playItemStrmEntry = playItemStreamInf.StreamEntry; 
							if (playItemStrmEntry.EntryType != StreamEntryType.UsedByPlayItem) 
							{		 
								playItemStreamInf.ParentObjectID = subPlayItem.ID; 
							} 
						}
					} 

					// Updata the ClipInfo which are referred ID by using EventManager 
					result = m_pmng.AddSubPlayItemRefOfClipInfo(subPlayItem.ClipInfoID, playList.ID, subPath.ID, subPlayItem.ID);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ClipInfoCannotBeUpdated");
						return result;
					}
				} 
			}
			
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion // "Support function to update ID of The SK PlayList"

		#region Common Function
		private AuthAppResult ReadInt16Data(FileStream reader, ref short int16Data)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			Byte[] byteData = new Byte[2];
			try
			{
				// A short read, such as a truncated map file, is treated as a failure rather than
				// zero-padded.
				int readSize = reader.Read(byteData, 0, 2);
				if (readSize != 2)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError");
					return result;
				}
				// Little-endian: bytes 0x34, 0x12 give 0x1234. The high byte is shifted unmasked,
				// so bytes 0xFF, 0xFF give -1 after the cast to short.
				int16Data = (short)(((byteData[1]) << 8) | (byteData[0] & 0xFF));
			}
			catch (Exception)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError");
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;		
		}
		#endregion
	}
}
