/*
 * Fills a new play item's STN table from its play list's sub paths, shifts sub play item sync ids
 * after a play item is inserted or removed, imports a chapter file as entry marks on one play
 * item, and compares play list settings before a paste. All of them edit the in-memory PlayList
 * objects and look up clip info and marks through m_pmng. The update info from
 * GetPlayListUpdateInfo collects the sub play item and mark indexes each edit touches. Only
 * ImportChapterFile writes to the database, through DBUpdate_PlayList as its last step, after it
 * clears the update info at the start.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.Library.ChapterImport;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

using QuareTor.Library;

using QuareTor.Environment;
using QuareTor.UI.Log;

using QuareTor.Engine;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// StreamEditorEngine の概要の説明です。
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{
		#region internal methods

		/// <summary>
		/// Adds STN table entries to playItem for three sub path kinds. A primary audio slide show
		/// path adds PrimaryAudio stream 0 of every clip entry. An out-of-mux PiP path adds
		/// SecondaryAudio stream 0 of its single clip. An in-mux PiP path adds each SecondaryVideo
		/// stream in the used stream list. Other sub path types and empty sub paths are skipped.
		/// The first failure stops the whole scan and returns Error, or the failing Add result.
		/// Entries added before the failure stay in the table.
		/// </summary>
		private AuthAppResult UpdateSTN_tableOfAddedPlayItem(PlayList playList, PlayItem playItem)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			// The sub path index idx0 goes into each STN entry as a ushort, so every entry points
			// back to the sub path it came from.
			for ( int idx0 = 0 ; idx0 < playList.Number_of_SubPaths ; idx0++ )
			{
				SubPath subPath = playList.GetSubPathByIdx(idx0);
				if ( null == subPath )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
					result.Code = AuthAppResultCode.Error; 
					break;
				}

				SubPlayItem		subPlayItem = null;
				ClipInfo		clip_info   = null;
				ClipStreamInfo	stream      = null;
				// Only the slide show branch moves this index. The other two branches always pass
				// 0.
				int multiClipEntriesIdx = 0;	// マルチクリップエントリーのインデックス
				ushort stream_pid;

				// subPlayItem 数
				if (0 < subPath.Number_of_SubPlayItems)
				{

					#region MainPath

					// Only sub play item 0 is read. Its clip entries are walked in order, and each
					// clip contributes its first PrimaryAudio stream.
					if ( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType )
					{
						subPlayItem = subPath.GetSubPlayItemByIdx(0);		// テーブルは一つだけ
						if ( null == subPlayItem )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						if ( false == subPlayItem.HasClip )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}

						// subPlayItemの参照するClipよりStreamを選択
						long clipInfoId = subPlayItem.ClipInfoID;
						// The first clip comes from subPlayItem.ClipInfoID. Clip k+1 comes from
						// multi clip entry k. With 3 clip entries, pass 0 uses ClipInfoID and then
						// loads entry 0's id, pass 1 uses that clip and loads entry 1's id, and
						// pass 2 adds its stream and stops at the last-entry check.
						for (multiClipEntriesIdx = 0; multiClipEntriesIdx < subPlayItem.Number_of_Clip_entries; multiClipEntriesIdx++)
						{
						clip_info = (ClipInfo)m_pmng.GetClipInfo( clipInfoId );
						if ( null == clip_info )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}

						// Any other primary audio streams in the clip are ignored. A clip without
						// one fails the whole update.
						stream = clip_info.GetClipStreamInfo( ClipStreamType.PrimaryAudio, 0 );
						if ( null == stream )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						stream_pid = clip_info.GetStreamPID( stream );

						result = playItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PrimaryAudio, subPlayItem.ID, stream_pid, 
							(ushort)idx0, (ushort)multiClipEntriesIdx, stream);
						if ( AuthAppResultCode.Success != result.Code )
						{
							break;
						}
							
							// マルチクリップ級索引の場合、
							// クリップ情報の参照を進める
							if (true == subPlayItem.IsMultiClipEntries)
							{
								// 最終クリップ情報の場合、ループ終了
								if (subPlayItem.Number_of_Clip_entries == (multiClipEntriesIdx + 1))
								{
									break;
								}
								// クリップエントリに対応するマルチクリップエントリを取得
								SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx(multiClipEntriesIdx);
								if (null == multiClipEntries)
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
									result.Code = AuthAppResultCode.Error; 
									break;
								}
								// 次のクリップ情報IDを更新（このクリップ情報IDのクリップ情報を参照）
								clipInfoId = multiClipEntries.ClipInfoID;
							}
						}
						// A break inside the clip entry loop only leaves that loop. This check
						// carries a failure out of the sub path loop as well. The normal
						// last-entry break leaves result at Success.
						if ( AuthAppResultCode.Success != result.Code )
						{
							break;
						}
					}
					#endregion

					#region SubPath
					else if ( SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType )
					{
						subPlayItem = subPath.GetSubPlayItemByIdx(0);		// テーブルは一つだけ
						if ( null == subPlayItem )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						if ( false == subPlayItem.HasClip ) 
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						// This branch handles one clip only. A multi clip sub play item is treated
						// as an error and not walked.
						if ( true == subPlayItem.IsMultiClipEntries )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}

						clip_info = (ClipInfo)m_pmng.GetClipInfo( subPlayItem.ClipInfoID );
						if ( null == clip_info )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						stream = clip_info.GetClipStreamInfo( ClipStreamType.SecondaryAudio, 0 );	// メイン・サブで

						if ( null == stream )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						stream_pid = clip_info.GetStreamPID( stream );

						result = playItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.SecondaryAudio, subPlayItem.ID, stream_pid, 
							(ushort)idx0, (ushort)multiClipEntriesIdx, stream);
						if ( AuthAppResultCode.Success != result.Code )
						{
							break;
						}
					}
					#endregion

					#region SubPip
					else if ( SubPathType.InMux_Sync_PiP == subPath.SubPathType )
					{
						subPlayItem = subPath.GetSubPlayItemByIdx(0);		// テーブルは一つだけ
						if ( null == subPlayItem )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						if ( false == subPlayItem.HasClip ) 
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}

						clip_info = (ClipInfo)m_pmng.GetClipInfo( subPlayItem.ClipInfoID );
						if ( null == clip_info )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}

						// The stream list is asked for clip entry 0 only, because
						// multiClipEntriesIdx is still 0 here.
						ArrayList streamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, multiClipEntriesIdx);
						if ( null == streamList )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						// The seventh element of the returned list is read as a list of boxed
						// ints. Each int is a SecondaryVideo stream index in the clip. An empty
						// list adds nothing and still succeeds.
						ArrayList videoTranscodingList = (ArrayList)streamList[6];
						if ( null == videoTranscodingList )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							result.Code = AuthAppResultCode.Error; 
							break;
						}
						
						for ( int idx = 0 ; idx < videoTranscodingList.Count ; idx++ )
						{
							int id = (int)videoTranscodingList[idx];
							stream = clip_info.GetClipStreamInfo( ClipStreamType.SecondaryVideo, id );
							
							if ( null == stream )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
								result.Code = AuthAppResultCode.Error; 
								break;
							}
							
							stream_pid = clip_info.GetStreamPID( stream );

							result = playItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.SecondaryVideo, subPlayItem.ID, stream_pid, 
								(ushort)idx0, (ushort)multiClipEntriesIdx, stream);
							if ( AuthAppResultCode.Success != result.Code )
							{
								break;
							}
						}
						// Passes a failure from the stream loop out to the sub path loop. Without
						// it, the next sub path would still be processed.
						if ( AuthAppResultCode.Success != result.Code )
						{
							break;
						}
					}
					#endregion
				}
			}

			return result;
		}

		/// <summary>
		/// Shifts Sync_PlayItem_id of sub play items in the listed sub path types after a play item
		/// is inserted or deleted at playItemIdx. Ids at or above playItemIdx drop by one on
		/// RemovePlayItemFromPlayList and rise by one for any other edit type. For example, inserting at 2 turns sync ids 2 and 3
		/// into 3 and 4, and leaves 1 unchanged. Each touched (sub path, sub play item) pair is
		/// recorded in the play list update info.
		/// </summary>
		private AuthAppResult UpdateSubPathSyncPlayItemID(PlayList playList, int playItemIdx, EditType type)
		{
			// Starts as Error, so a null sub path returns failure. Sub play items already
			// renumbered in earlier sub paths keep their new ids.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			SubPlayItem subPlayItem = null;
			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			for ( int idx0 = 0 ; idx0 < playList.Number_of_SubPaths ; idx0++ )
			{
				SubPath subPath = playList.GetSubPathByIdx(idx0);
				if ( null == subPath )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
					return result;
				}
				if ( ( SubPathType.OutOfMux_ASync_PiP 	   == subPath.SubPathType ) ||
					 ( SubPathType.TextST == subPath.SubPathType ) ||
					 ( SubPathType.InMux_Sync_PiP == subPath.SubPathType ) ||
					 ( SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType ) )
				{
					int idx = 0;
					// Walks until GetSubPlayItemByIdx returns null instead of using a count. The
					// index recorded in the update info is this position inside the sub path.
					while( null != (subPlayItem = subPath.GetSubPlayItemByIdx( idx ) ) )
					{
						if ( subPlayItem.Sync_PlayItem_id >= playItemIdx )
						{
							if ( type == EditType.RemovePlayItemFromPlayList )
							{
								// The ushort cast wraps. If playItemIdx is 0 and a sync id is 0, a
								// removal turns it into 65535.
								subPlayItem.Sync_PlayItem_id = (ushort)(subPlayItem.Sync_PlayItem_id - 1);
							}
							else
							{
								subPlayItem.Sync_PlayItem_id = (ushort)(subPlayItem.Sync_PlayItem_id + 1);
							}

							playListUpdateInfo.AddSubPlayItemIdx(idx0, idx);
						}
						idx++;
					}
				}
			}
			result.Code = AuthAppResultCode.Success;

			return result;
		}

		#endregion

		#region internal methods : for chapter file import

		/// <summary>
		/// 指定のプレイリストにチャプターファイルを読み込んで、プレイリストマークに追加します。
		/// </summary>
		/// <param name="playListID">プレイリストID</param>
		/// <param name="playItemIdx">チャプターを追加するプレイアイテムインデックス</param>
		/// <param name="pluginIdx">利用するプラグインのインデックス</param>
		/// <param name="chapterFile">チャプターファイル</param>
		/// <returns>処理結果</returns>
		public AuthAppResult ImportChapterFile(
			long				playListID,
			int					playItemIdx,
			int					pluginIdx,
			string				chapterFile
		)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Clearing first means the update info lists only the marks this import adds.
			ClearPlayListUpdateInfo();
			PlayListUpdateInfo playListUpdateInfo = this.GetPlayListUpdateInfo(playListID);

			//---------------------------------------------------
			//	プレイアイテムの取得チェック

			PlayList playList = null;
			if(null == (playList = this.GetPlayListProc(playListID)))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// Index -1 changes nothing. It logs an info message and reports Success.
			if(playItemIdx == -1)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ChapterImportToPlayList);
				result.Code = AuthAppResultCode.Success; 
				return result;
			}

			PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
			if(playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			//---------------------------------------------------
			//	クリップ情報の取得チェック

			if(!playItem.HasClip)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
				return result;
			}

			ClipInfo clipInfo =(ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			//---------------------------------------------------
			//	ビデオストリームの取得チェック

			if(!clipInfo.HasVideoStream)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClipInPlayItem);
				return result;
			}

			// The play item must have a video stream selected in its STN table, not just a video
			// stream in its clip.
			if(playItem.GetVideoStreamFromSTN_table(0) == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoSelectionOfVideoInPlayItem);
				return result;
			}

			ClipStreamInfo streamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.Video, 0);
			if(streamInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			//---------------------------------------------------
			//	動画チェック

			VideoAsset videoAsset = (VideoAsset)streamInfo.StreamAsset;
			if(videoAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// Slide show videos are rejected, so marks are only placed on regular video.
			if((videoAsset.VideoType == VideoType.VideoType_TimebaseSlideShow) ||
				(videoAsset.VideoType == VideoType.VideoType_BrowsableSlideShow))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddPlmk_VideoTypeIsSlideShow);
				return result;
			}

			//---------------------------------------------------
			//	チャプターファイルの読み込み（時系列で格納済み）

			ChapterImportManager manager = new ChapterImportManager(AppEnv.PluginFolderPath + @"\");

			string fileNameOfVesf;
			// A virtual asset has no file, so the chapter plugin gets a null name.
			if(!videoAsset.IsVirtual)
			{
				FileInfo videoFileInfo = new FileInfo(videoAsset.FilePath);
				// Removes the last four characters, the length of ".ves", without checking what
				// they are. For example, "clip01.ves" gives "clip01". A name shorter than four
				// characters makes Substring throw.
				string fileName = videoFileInfo.Name.Substring(
										0, 
										videoFileInfo.Name.Length-".ves".Length);
				fileNameOfVesf = fileName;
			}
			else
			{
				fileNameOfVesf = null;
			}

			TCFrameMode frameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);

			// pluginIdx picks the plugin. A null result means the file could not be read and is
			// logged as invalid. The elements are later unboxed as uint, so the plugin must return
			// boxed uint time stamps.
			ArrayList timeStampList = manager.GetChapter(pluginIdx, chapterFile, fileNameOfVesf, frameMode);
			if(timeStampList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidChapterFile, chapterFile);
				return result;
			}
			// An empty chapter file returns Error after only an info log.
			if(timeStampList.Count == 0)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_NoDataInChapterFile, chapterFile);
				return result;
			}

			// Sorting in ascending order makes the list match the mark order of the play list. It
			// also places equal time stamps next to each other, which the previous-mark check in
			// the add loop relies on.
			timeStampList.Sort();

			//---------------------------------------------------
			//	指定PIにあるプレイリストマーク削除（全て）

			for(int i = playList.Number_of_PlayList_marks - 1; 0 < i; i--)
			{
				// Walks backwards from the last mark down to index 1, so index 0 is never removed.
				// Marks that refer to playItemIdx are dropped from the play list and from the
				// project manager. The walk stops at the first mark of an earlier play item.
				PlayList.PlayListMarkData mark = playList.GetPlayListMarkDataByIdx(i);

				if(playItemIdx == mark.Ref_to_PlayItem_id)
				{
					playList.RemovePlayListMarkByIdx(i);
					
					if(m_pmng.RemovePLMark( mark ).Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error; 
						return result;
					}
				}
				else if(playItemIdx > mark.Ref_to_PlayItem_id)
				{
					break;
				}
			}

			//---------------------------------------------------
			//	追加位置の決定

			int insertIdx = 1;	// 最前部

			// With one play item, or when importing into item 0, insertion starts at 1, right
			// after the kept mark 0. For the last play item it starts after all remaining marks.
			if((1 < playList.Number_of_PlayItems) && (playItemIdx != 0))
			{
				if(playList.Number_of_PlayItems == playItemIdx + 1)
				{
					insertIdx = playList.Number_of_PlayList_marks; // 最後部
				}
				else
				{
					// Finds the first mark that refers to a later play item. For example, after
					// the clear, marks on items [0,0,2,2] with playItemIdx 1 give insertIdx 2.
					int idx;
					// 現在のプレイアイテムIDよりも大きいプレイアイテムを参照するPLマークの最後尾
					for(idx = 0; idx < playList.Number_of_PlayList_marks; idx++)
					{
						PlayList.PlayListMarkData mark = playList.GetPlayListMarkDataByIdx(idx);

						if(mark.Ref_to_PlayItem_id > playItemIdx)
						{
							break;
						}
					}

					insertIdx = idx;
				}
			}

			//---------------------------------------------------
			//	プレイアイテムのスタート先頭は、チャプター削除

			// 位置が最前部で、最初のチャプターで代用できてしまうような場合は、除去する
			if((playItemIdx == 0) && (playItem.IN_time == (uint)timeStampList[0]))
			{
				// This path runs when importing into item 0 and the first chapter falls on the
				// item's IN time. If it is the only chapter, nothing is added and the result is
				// Success. Otherwise that chapter is dropped and the rest are imported.
				if((timeStampList.Count - 1) == 0)
				{
					TCFrameMode frameMode2 = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);
					TimeCode tc1 = TimeConverter.STCToTimeCode((uint)timeStampList[0], frameMode2, false);
					TimeCode tc2 = TimeConverter.STCToTimeCode((uint)timeStampList[0], frameMode2, true);

					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_NotAddPlmk_PlayListMarkAlreadyExists, tc1.Hours, tc1.Minutes, tc1.Seconds, tc1.Frames, tc2.Hours, tc2.Minutes, tc2.Seconds, tc2.Frames);
					result.Code = AuthAppResultCode.Success; 
					return result;
				}
				else
				{
					timeStampList.RemoveAt(0);
				}
			}

			//---------------------------------------------------
			//	最大数チェック

			// 追加すると最大数を超える場合、エラーとする

			if(!playList.IsAddOK_PlMark(insertIdx, timeStampList.Count))
			{
				// The limit is checked once for the full remaining count at insertIdx. Chapters
				// later skipped as out of range or as duplicates still count toward this check.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayListMark);
				return result;
			}

			//---------------------------------------------------
			//	指定PIの範囲外のPLマークは排除


			for(int i = 0; i < timeStampList.Count; i++)
			{
				// 新規プレイリストマーク生成
				PlayList.PlayListMarkData newMark = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
				// Each chapter gets a fresh mark from the project manager before its fields are
				// set below.
				if(newMark == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}
				
				#region プレイリストマークの値設定
					
				// Chapters become entry marks on playItemIdx with zero duration. ParentObjectID
				// ties each mark to this play list.
				newMark.Mark_Type = MarkType.EntryMark;
				newMark.Ref_to_PlayItem_id = playItemIdx;
				newMark.Mark_time_stamp = (uint)timeStampList[i];
				newMark.Entry_ES_PID = 0xffff; // 規格上はチャプタマークは0xFFFFでOK

				newMark.Duration = 0;

				newMark.ParentObjectID = playList.ID;

				#endregion

				//---------------------------------------------------
				//	BDMVチェッカー（チャプターをＩピクチャに整える）

				ConvertTime convTime;

				// A null result ends the import with Error before the database update. Marks
				// already added stay in the in-memory play list.
				convTime = StreamCheckRoutine.CheckPLMarkIsIPicture(newMark, m_pmng);

				// A null result from the I-picture check stops the import and also skips the
				// database update.
				if(null == convTime) {
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				//---------------------------------------------------

				if(playItem.IsTimeStampWithin(newMark.Mark_time_stamp))
				{
					// 直前に同じ位置のプレイリストマークあったら追加しない
					PlayList.PlayListMarkData prevMark = playList.GetPlayListMarkDataByIdx(insertIdx-1);
					// insertIdx is at least 1, so the mark before it always exists. A new mark is
					// skipped only when that previous mark is on the same play item with the same
					// time stamp. The time stamp compared is the one left on newMark after the
					// I-picture check.
					if(prevMark.Ref_to_PlayItem_id == newMark.Ref_to_PlayItem_id)
					{
						if(newMark.Mark_time_stamp != prevMark.Mark_time_stamp)
						{
							// 範囲内のプレイリストマーク追加
							result = playList.AddPlayListMark(insertIdx, newMark);	// プレイリスト内部のハンドリングへ
							// Only the code value -1 stops the loop here. After any other code,
							// the mark index is still recorded and insertIdx moves forward.
							if ( -1 == (int)result.Code ) { 
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
								return result; 
							}
							playListUpdateInfo.AddPlayListMarkIdx(insertIdx);	// プレイリスト変更情報に登録

							insertIdx++;
						}
						else
						{
							TCFrameMode frameMode2 = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);
							TimeCode tc1 = TimeConverter.STCToTimeCode(newMark.Mark_time_stamp, frameMode2, false);
							TimeCode tc2 = TimeConverter.STCToTimeCode(newMark.Mark_time_stamp, frameMode2, true);

							LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_NotAddPlmk_PlayListMarkAlreadyExists, tc1.Hours, tc1.Minutes, tc1.Seconds, tc1.Frames, tc2.Hours, tc2.Minutes, tc2.Seconds, tc2.Frames);
						}
					}
					else
					{
						// 範囲内のプレイリストマーク追加
						result = playList.AddPlayListMark(insertIdx, newMark);	// プレイリスト内部のハンドリングへ
						if ( -1 == (int)result.Code ) { 
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
							return result; 
						}
						playListUpdateInfo.AddPlayListMarkIdx(insertIdx);	// プレイリスト変更情報に登録

						insertIdx++;
					}
				}
				else
				{
					// Skipped chapters are not added. The log shows their time and the IN or OUT
					// bound they fall outside, each formatted twice with the two flag values of
					// STCToTimeCode.
					TCFrameMode frameMode2 = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);
					TimeCode tc1 = TimeConverter.STCToTimeCode(newMark.Mark_time_stamp, frameMode2, false);
					TimeCode tc2 = TimeConverter.STCToTimeCode(newMark.Mark_time_stamp, frameMode2, true);

					if(newMark.Mark_time_stamp < playItem.IN_time)
					{
						TimeCode tc3 = TimeConverter.STCToTimeCode(playItem.IN_time, frameMode2, false);
						TimeCode tc4 = TimeConverter.STCToTimeCode(playItem.IN_time, frameMode2, true);
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_MarkTimeIsLessThanPiInTime, tc1.Hours, tc1.Minutes, tc1.Seconds, tc1.Frames, tc2.Hours, tc2.Minutes, tc2.Seconds, tc2.Frames, tc3.Hours, tc3.Minutes, tc3.Seconds, tc3.Frames, tc4.Hours, tc4.Minutes, tc4.Seconds, tc4.Frames);
					}
					else if(playItem.OUT_time < newMark.Mark_time_stamp)
					{
						TimeCode tc3 = TimeConverter.STCToTimeCode(playItem.OUT_time, frameMode2, false);
						TimeCode tc4 = TimeConverter.STCToTimeCode(playItem.OUT_time, frameMode2, true);
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_MarkTimeIsMoreThanPiOutTime, tc1.Hours, tc1.Minutes, tc1.Seconds, tc1.Frames, tc2.Hours, tc2.Minutes, tc2.Seconds, tc2.Frames, tc3.Hours, tc3.Minutes, tc3.Seconds, tc3.Frames, tc4.Hours, tc4.Minutes, tc4.Seconds, tc4.Frames);
					}
				}
			}

			// The database is written once, after every chapter is handled. Its result becomes the
			// method's result and replaces the result of the last AddPlayListMark.
			if (AuthAppResultCode.Success != (result = DBUpdate_PlayList( playList, false )).Code ) { 
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError ); 
			}

			return result;
		}

		#endregion

		#region internal methods : copy & paste

		/// <summary>
		/// Compares the fields in a fixed order, and the first difference decides the result. Only
		/// a different playback type or UO mask is validated, using the new play list's value. A
		/// different playback count or random access flag, or no difference at all, returns
		/// Success.
		/// </summary>
		private AuthAppResult CheckDiffToPlayList(PlayList DBPlayList, PlayList novelPlayList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// 再生タイプ
			if (DBPlayList.PlayList_playback_type != novelPlayList.PlayList_playback_type)
			{
				// Later fields are not compared once the playback type differs, so a UO mask that
				// also changed is not validated in the same call.
				return StreamCheckRoutine.ChkPlayListPlayBackType(novelPlayList.PlayList_playback_type);
			}
			// リピート数
			if (DBPlayList.Playback_count != novelPlayList.Playback_count)
			{
				return result;
			}
			// デコード禁止コマンド
			if (DBPlayList.UO_mask_table.TableValue != novelPlayList.UO_mask_table.TableValue)
			{
				return StreamCheckRoutine.ChkUoMask(novelPlayList.UO_mask_table.TableValue);
			}
			// ランダムアクセスフラグ
			if (DBPlayList.PlayList_random_access_flag != novelPlayList.PlayList_random_access_flag)
			{
				return result;
			}

			return result;
		}
		
		#endregion
	}
}
