/*
 * Encodes a PG asset into an ES file and an MUI file, after validating it and adjusting its
 * epochs, display sets and windows so that the segment timing fits. Encode runs a fixed pipeline.
 * It builds the video frame grid, checks continuity with a previous stream, hashes the images,
 * validates the structure, decides palette-only updates, adjusts time codes and AP display sets,
 * and then writes the segments epoch by epoch. Two segment managers take turns between consecutive
 * display sets and share one ODS manager, one PDS manager and one valid-display-set manager.
 * Changes made while adjusting go into sorted lists keyed by asset ID, and they reach the project
 * database only after both output files are written and the ES file is renamed. Nested classes
 * hold the per-display-set timing, the per-epoch window layouts, the state of one time-code scan
 * and the window adjustment logic.
 */
using System;

using System.IO;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// Extends Encoder. The constructor fills base fields such as m_segMng, m_odsManager,
    /// m_pdsManager and m_asset, and the methods here read base state such as m_prevESAsset,
    /// m_nextESAsset, m_noUpdateDB, m_frameDuration and the epoch and display-set counters that
    /// drive the error messages.
    /// </summary>
    public class PGEncoder : Encoder
	{
        private PGAsset m_pg = null;
        /// <summary>
        /// Holds the two managers that take turns. The base properties CurrentSegmentManager and
        /// PrevSegmentManager pick between them, and ChangeCurrentSegmentManager swaps them after
        /// each display set.
        /// </summary>
        private PGSegmentManager[] m_segmentManager = null;
        private ODSManager_PG m_odsManager = null;
        private PDSManager_PG m_pdsManager = null;
        /// <summary>
        /// Null when the PG's APInterval is 0. Every use in this class checks it for null first, so
        /// AP display sets are simply skipped for such a PG.
        /// </summary>
        private PGAPDisplaySetManager m_apDisplaySetManager = null;
        private PGValidDisplaySetManager m_validDisplaySetmanager = null;
        /// <summary>
        /// Set by CheckPGAsset after all adjustments and used as the progress maximum in
        /// FullEncodeProc, so it stays 0 until the checks have run.
        /// </summary>
        private int m_numberOfTotalDisplaySet = 0;
        /// <summary>
        /// Created anew by each CheckPGAsset_Adjust run. It stays null before that, which is why
        /// Dispose checks it.
        /// </summary>
        private DisplaySetAdjuster m_displaySetAdjuster = null;
        /// <summary>
        /// Maps asset ID to asset. UpdateAsset adds to it, RemoveAsset removes from it, and
        /// DeterminateAssetChangesForDB writes each entry with SetAsset.
        /// </summary>
        private SortedList m_updatedAssetList = null;
        private SortedList m_addedAssetList = null;
        /// <summary>
        /// Maps asset ID to asset for records deleted from the database at the end. An ID entered
        /// here is also removed from the update list.
        /// </summary>
        private SortedList m_removedAssetList = null;
        /// <summary>
        /// The PG end time taken in the constructor, before any adjustment. DurationChanged
        /// compares the current end time against it.
        /// </summary>
        private ulong m_pgEndTime_beforEncode = 0;
        /// <summary>
        /// Created once by InitVideoFrameGrid and shared with both segment managers, with the AP
        /// manager and with the time-code checks through the VideoFrameGrid property.
        /// </summary>
        private VideoFrameGrid_PG m_videoFrameGrid = null;
        /// <summary>
        /// File paths of PNG-coded images with an ".ods" extension, collected during
        /// PresetComputeHashImageList and deleted only after a fully successful encode.
        /// </summary>
        private ArrayList m_tempODSFileList = null;
        /// <summary>
        /// Set only through NoChangeDuration. When true, CheckPGAsset_Adjust fails if the
        /// adjustments moved the PG end time.
        /// </summary>
        private bool m_noChangeDuration = false;

		/// <summary>
		/// Builds the shared managers before the segment managers, because each segment manager is
		/// handed references to them. It then records the PG end time as the baseline for
		/// DurationChanged.
		/// </summary>
		public PGEncoder( QuareTor.Client.ProjectManager.ProjectMng pmng, PGAsset pg, string esFileName, string muiFileName)
			:base(pmng, CodingType.PresentionGraphics, esFileName, muiFileName)
		{
            // Created first because the ODS and PDS managers take it in their constructors, and
            // the segment and AP managers are pointed at the same instance.
            m_validDisplaySetmanager = new PGValidDisplaySetManager();
			m_odsManager = new ODSManager_PG(m_assetFactory, esFileName, m_validDisplaySetmanager);
			m_pdsManager = new PDSManager_PG(m_assetFactory, m_validDisplaySetmanager);

            // Both managers get the same frame rate, factory, stream asset and shared managers, so
            // either can build any display set and the ODS/PDS state carries over when they
            // alternate.
            m_segmentManager = new PGSegmentManager[2];
            for (int i = 0; i < 2; i++)
            {
                m_segmentManager[i] = new PGSegmentManager(pg.FrameRate, m_assetFactory, m_esFileName);
                // Registers each manager in the base class's array, so base members that go
                // through m_segMng work on these same two instances.
                m_segMng[i] = m_segmentManager[i];
                m_segmentManager[i].StreamAsset = pg;
                m_segmentManager[i].ODSManager = m_odsManager;
                m_segmentManager[i].PDSManager = m_pdsManager;
                m_segmentManager[i].ValidDisplaySetManager = m_validDisplaySetmanager;
            }

            m_pg = pg;
            this.SetFrameRate( pg.FrameRate );

            // The base class sees the same ODS and PDS managers as the segment managers, so work
            // done through base methods such as EncodeDisplaySet affects the same state.
            base.m_odsManager = m_odsManager;
            base.m_pdsManager = m_pdsManager;

			// An APInterval of 0 means no AP display sets, so the AP manager is never created and
			// every AP step is skipped.
			if(pg.APInterval != 0)
			{
                m_apDisplaySetManager = new PGAPDisplaySetManager(m_pdsManager, m_odsManager, pg, esFileName);
			    aa = m_apDisplaySetManager;
                m_apDisplaySetManager.ValidDisplaySetManager = m_validDisplaySetmanager;
            }

            m_asset = pg;

            m_updatedAssetList = new SortedList();
            m_addedAssetList = new SortedList();
            m_removedAssetList = new SortedList();

            // Taken last, once the PG is fully wired. Everything the encode later changes, such as
            // EndTime adjustments, is measured against this snapshot.
            m_pgEndTime_beforEncode = GetPGEndTime();

            //ODS追加したものをリストアップ
            m_tempODSFileList = new ArrayList();
        }


        /// <summary>
        /// Calls the base Dispose first, then disposes each owned helper and nulls its field. The
        /// segment manager array itself is never null after construction, so only its two elements
        /// are checked.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();

            if (m_validDisplaySetmanager != null)
            {
                m_validDisplaySetmanager.Dispose();
                m_validDisplaySetmanager = null;
            }

            if (m_odsManager != null)
            {
                m_odsManager.Dispose();
                m_odsManager = null;
            }

            if (m_pdsManager != null)
            {
                m_pdsManager.Dispose();
                m_pdsManager = null;
            }

            if (m_segmentManager[0] != null)
            {
                m_segmentManager[0].Dispose();
                m_segmentManager[0] = null;
            }

            if (m_segmentManager[1] != null)
            {
                m_segmentManager[1].Dispose();
                m_segmentManager[1] = null;
            }

            if (m_apDisplaySetManager != null)
            {
                m_apDisplaySetManager.Dispose();
                m_apDisplaySetManager = null;
            }

            if (m_tempODSFileList != null)
            {
                m_tempODSFileList.Clear();
                m_tempODSFileList = null;
            }

            if (m_displaySetAdjuster != null)
            {
                m_displaySetAdjuster.Dispose();
                m_displaySetAdjuster = null;
            }

            if (m_videoFrameGrid != null)
            {
                m_videoFrameGrid.Dispose();
                m_videoFrameGrid = null;
            }

            return;
        }


        /// <summary>
        /// Durationが変更されているかどうか
        /// </summary>
        public bool DurationChanged
        {
            // Compares the PG's current EndTime with the value captured in the constructor. For
            // example, a snapshot of 90000 and an end time of 90100 after a blank was pushed later
            // give true.
            get
            {
                //エンコード前後でDurationの比較。
                if (m_pgEndTime_beforEncode != GetPGEndTime())
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// エンコード時に作成した、VideoFrameGridを返す
        /// </summary>
        public VideoFrameGrid VideoFrameGrid
        {
            // Returns null until InitVideoFrameGrid has run. EventRegistParam.GetPTS_PrevPCS reads
            // the grid through this property.
            get { return m_videoFrameGrid; }
        }


        /// <summary>
        /// duration不変断続エンコードGUIのように、エンコードによってdurationの変更が許可されないケースに設定する。
        /// </summary>
        public bool NoChangeDuration
        {
            // Write-only. The flag is read only at the end of CheckPGAsset_Adjust, so it must be
            // set before Encode is called.
            set { m_noChangeDuration = value; }
        }


        /// <summary>
        /// エンコード
        /// </summary>
        public void Encode()
		{
            // Starts as Success. Each step replaces it with its own result object, so on an
            // exception the catch sets Error on whichever result object the last call returned.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			try
			{
                // A PG whose children cannot be displayed is encoded read-only, and its first
                // display set is forced to the stored first-epoch composition state.
                if (m_pg.NonDisplayChildrenFlag == true)
                {
                    //編集不可だった場合は以降の処理を編集不可前提で行うためにフラグの変更も行う。
                    m_noUpdateDB = true;

                    // The first display set is adjusted to the PG's stored
                    // FirstEpochCompositionState only when a display set exists and the two
                    // differ.
                    PGDisplaySet display = (PGDisplaySet)m_pg.GetFirstDisplaySet();
                    if (display != null && m_pg.FirstEpochCompositionState != display.EpochFlag)
                    {
                        display.EpochFlag = m_pg.FirstEpochCompositionState;
                    }
                }						
				
				// The order matters. The frame grid must exist before any time check, and hashes
				// must exist before the palette and ODS comparisons in CheckPGAsset.
				if( ( result = InitVideoFrameGrid() ).IsResultSuccess != true)
				{
					Finished(result);
					return;
				}
				
				// CheckContinuingESAsset is a base-class check. Its failure is reported at PG
				// level because no epoch or display set is being processed yet.
				if( ( result = CheckContinuingESAsset() ).IsResultSuccess != true)
				{
					// The MaxValue sentinels make DisplayRepresentativeErrMsg fall back to a
					// message naming only the PG.
					m_totalEpochCount = UInt32.MaxValue;
					m_currentDisplaySet = UInt32.MaxValue;
					DisplayRepresentativeErrMsg();
					Finished(result);
					return;
				}


                // Every referenced image must exist and be non-virtual before ComputeHash runs,
                // because this step also queues the images that ComputeHash will hash.
                if ((result = PresetComputeHashImageList()).IsResultSuccess != true)
                {
					Finished(result);
					return;
                }
				
				// Hash値の算出
				if ((result = ComputeHash()).IsResultSuccess != true)
				{
					Finished(result);
					return;
				}			

				// All validation and timing adjustment happens here, before any output file is
				// opened. A failure therefore leaves the ES and MUI files untouched.
				if ((result = CheckPGAsset()).IsResultSuccess != true)
				{
					Finished(result);
					return;
				}

				// Database changes are applied only after both output files have been closed and
				// renamed without error.
				result = FullEncodeProc();
                if (result.IsResultSuccess)
                {
                    // Runs only after FullEncodeProc succeeded, so a failed write or rename leaves
                    // the database as it was.
                    result = DeterminateAssetChangesForDB();
                }

                //エンコード終了
                if (result.IsResultSuccess)
                {
                    //一時ODSの削除を行う
                    DeleteTempODSFiles();
                }
			}
			catch(Exception ex)
			{
                // Any exception from the pipeline is logged with its message and turned into an
                // Error result instead of propagating out of Encode.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
				result.Code = AuthAppResultCode.Error;
			}
            // Start and end times are refreshed only after a successful encode.
            if( result.IsResultSuccess == true )
            {
                // UpdateStartEndTime runs after the database commit and only on success, so a
                // failed encode keeps the PG's stored times.
                m_pg.UpdateStartEndTime();
            }
            Finished( result );
		}


        /// <summary>
        /// Opens the ES file and then the MUI file, writes all segments through EncodeMain, closes
        /// whatever was opened, and renames the ES file only on success. The progress bar is
        /// started with the display-set total that CheckPGAsset computed.
        /// </summary>
        private AuthAppResult FullEncodeProc()
		{
			AuthAppResult result = null;
			
			//---エンコード開始
			StartProgress( "Encoding ES file...", (uint)m_numberOfTotalDisplaySet );
			// If the ES file cannot be opened, nothing is open yet, so there is nothing to close.
			if((result = OpenESFile()).IsResultSuccess != true)
			{
				return result;
			}

			if((result = OpenMUIFile()).IsResultSuccess != true)
			{
				// The ES file is closed with the failing result, presumably so a partially written
				// file is not committed.
				CloseESFile(result);
				return result;
			}

			if((result = EncodeMain()).IsResultSuccess != true)
			{
				// Both files are closed with the failing result, so the close routines know the
				// write did not complete.
				CloseESFile(result);
				CloseMUIFile(result);
				return result;
			}
			
			// The success path closes both files with the EncodeMain result before the rename.
			CloseESFile(result);
			CloseMUIFile(result);

            // The rename takes place only after both files are closed and only when EncodeMain
            // succeeded.
            result = RenameESFile();
			return result;			
		}
		

		/// <summary>
		/// Resets the stream counters, rebuilds the previous stream's final state when this stream
		/// continues one, and encodes each epoch. After an epoch, either a closing blank or, for
		/// the last epoch, the final AP display set is written. Database-side ODS replacement and
		/// asset addition follow only if database updates are allowed.
		/// </summary>
		private AuthAppResult EncodeMain()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// These base counters double as the position that DisplayRepresentativeErrMsg names in
			// error messages, so they must track the display set being encoded.
			m_totalEpochCount = 0;
			m_totalDisplaySetCount = 0;
			m_totalSegmentCount = 0;

			m_prevDisplaySet = null;
			m_currentDisplaySet = 0;

            //前ESの最後のepochのsegementからprevDisplaySet を構築
            if (m_prevESAsset != null)
            {
                // The valid-display-set manager is cleared before the previous stream's last epoch
                // is replayed, so that the replay starts from an empty state.
                m_validDisplaySetmanager.Initialyze();
                SetSegmentConstruction_PrevES();
            }

			// Both managers restart composition numbering at 0 for the stream, because the
			// managers take turns and either may build the first display set.
			m_segmentManager[0].CompositionNumber = 0;
			m_segmentManager[1].CompositionNumber = 0;

			try
			{
				// The loop condition stops on a failed result. A cancel breaks out before the
				// increment, while a failure inside EncodeEpoch has already been reported there,
				// before the increment moves m_totalEpochCount past that epoch.
				for(m_totalEpochCount = 0; m_totalEpochCount < m_pg.NumberOfEpochs && result.IsResultSuccess == true; m_totalEpochCount++)
				{
                    if (IsCancel())
                    {
                        result.Code = AuthAppResultCode.Cancel;
                        break;
                    }

                    // When a previous stream exists, the first epoch reuses the segment state
                    // built by SetSegmentConstruction_PrevES, so it is not reset here.
                    if (m_prevESAsset == null || m_totalEpochCount != 0)
                    {
                        InitSegmentManagers();
                    }
                    // Cleared at every epoch, including the first one after the previous-stream
                    // replay, so that valid display sets never span two epochs of this stream.
                    m_validDisplaySetmanager.Initialyze();

                    // The epoch is looked up through the PG indexer with the running counter, so
                    // the epochs must be in presentation order.
                    PGEpoch epoch = (PGEpoch)m_pg[(int)m_totalEpochCount];
					result = EncodeEpoch(epoch);
					if( result.IsResultSuccess == true )
					{
                        //前コンテンツの最後のDisplaySet と今回エンコードする最初のDisplaySetの間に、ブランクを挿入する
                        bool insertBlankEndOfEpoch = IsNeedInsertBlankEndOfEpoch( m_totalEpochCount );
                        if( insertBlankEndOfEpoch == true )
                        {
                            // The blank that closes the epoch is timed at the last real display
                            // set's EndTime.
                            result = EncodeDisplaySet_Brank( m_totalEpochCount, false, ((PGDisplaySet)m_prevDisplaySet).Page.EndTime );
                        }
                        else
                        {
                            // The final AP display set is written only when no closing blank was
                            // written for the last epoch.
                            if (  ( m_totalEpochCount + 1 ) == m_pg.NumberOfEpochs && m_apDisplaySetManager != null)
                            {
                                result = EncodeLastAP();
                            }
                        }

						if( m_apDisplaySetManager != null)
						{
							// Called after every successfully encoded epoch, whether or not a
							// blank or an AP display set was written for it.
							m_apDisplaySetManager.Cancel();
						}
					}
				}
			}
			catch(Exception ex)
			{
                // Any exception while encoding, including the one SetSegmentConstruction_PrevES
                // throws, ends here. The counters still point at the epoch and display set being
                // processed, so the representative message names them.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                this.DisplayRepresentativeErrMsg();
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			
			if( result.IsResultSuccess != true)
			{
				return result;
			}

			// When the database must not be updated, the encode writes only the stream and index
			// files, and the ODS references and asset records are left untouched.
			if ( m_noUpdateDB == false )
			{
				// The ODS replacement runs before AddAsset, so the records added reflect the
				// composition objects after their image references were swapped.
				if( ( result = ReplaceImageToODS() ).IsResultSuccess != true)
				{
					return result;
				}

				result = AddAsset();
			}

			return result;
		}


		/// <summary>
		/// Builds and writes every display set of one epoch in order, with the two segment managers
		/// taking turns. A blank display set is inserted wherever one display set's EndTime differs
		/// from the next one's StartTime. The AP manager is fed after each real display set.
		/// </summary>
		private AuthAppResult EncodeEpoch(PGEpoch epoch)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			bool isNeedBlank = false;

			ArrayList displaySetList = epoch.DisplaySets;

			// Counts display sets within this epoch only, so an error message names the display
			// set by its index inside the epoch.
			m_currentDisplaySet = 0;

			for(int i = 0; i < epoch.NumberOfDisplaySets; i++)
			{
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }

                // The manager is rewound before each build so it starts empty, even though it last
                // held the display set two positions back.
                CurrentSegmentManager.Rewind();

				PGDisplaySet displaySet = (PGDisplaySet)displaySetList[i];
				IGPGDisplaySet prev_displaySet = null;
				// After an inserted blank, the blank display set becomes the predecessor in place
				// of the last real display set.
				if( isNeedBlank == false )
				{
					prev_displaySet = m_prevDisplaySet;
				}
				else
				{
					prev_displaySet = ((PGSegmentManager)PrevSegmentManager).BrankDisplaySet;
				}

                // The previous display set is ignored at an epoch start, and also for a
                // continuation (EpochContinue) when there is no previous stream to continue from.
                bool isNull = false;
                // Only the first display set of an epoch carries EpochStart or EpochContinue after
                // validation, so this check applies at most once per epoch.
                if (displaySet.EpochFlag == EpochFlag.EpochStart)
                {
                    isNull = true;
                }
                else if (displaySet.EpochFlag == EpochFlag.EpochContinue && m_prevESAsset == null)
                {
                    isNull = true;
                }

				// The third argument is the running count across the whole stream, including
				// blanks, not the index within this epoch.
				result = CurrentSegmentManager.SetSegmentConstruction(false, isNull, m_totalDisplaySetCount, displaySet, prev_displaySet, epoch);

				if(result.IsResultSuccess != true)
				{
					break;
				}

				if( (result = EncodeDisplaySet()).IsResultSuccess != true )
				{
					break;
				}
				
				// Reset each pass so that a blank is written only for the gap after this display
				// set.
				isNeedBlank = false;
				
				if( i!= epoch.NumberOfDisplaySets-1)
				{
					PGDisplaySet next_displaySet = (PGDisplaySet)displaySetList[i+1];
					
					// For example, an EndTime of 5000 and a next StartTime of 6000 need a blank at
					// 5000, while an EndTime of 6000 makes the two contiguous and needs none. The
					// gap after an epoch's last display set is handled in EncodeMain.
					if(displaySet.Page.EndTime != next_displaySet.Page.StartTime)
					{
						isNeedBlank = true;
					}
				}

				if( (m_apDisplaySetManager != null))
                {
					// IsChangePTS is a base property. When it is true, the AP manager gets no
					// segment data for this display set.
					if(IsChangePTS == false)
					{
                        // Information about the next stream's first display set is passed on only
                        // once, for the last display set of the last epoch, and only when a next
                        // stream exists.
                        if( (m_nextESAsset != null)
                            && (m_totalEpochCount == m_pg.Epochs.Count - 1)
                            && ( i == epoch.NumberOfDisplaySets - 1))
                        {
                            m_apDisplaySetManager.SetNextESFirstICSInf((PGAsset)m_nextESAsset);
                        }

						m_apDisplaySetManager.SetSegmentConstruction(false, CurrentSegmentManager);
					}
				}
                // The window definition of the epoch's first display set is copied to the other
                // manager. The two managers alternate, so both must carry the same WDS.
                if( i == 0 )
                {
                    PrevSegmentManager.CopyWDS(CurrentSegmentManager.WDS);
                }
                ChangeCurrentSegmentManager();

				// An inserted blank counts as its own display set, so the total advances twice for
				// this iteration.
				if(isNeedBlank == true )
				{
				    m_totalDisplaySetCount++;
                    // Passed epochIdx 0 with inTheMiddleOfEpoch true. In that mode the epoch index
                    // is not read, and the blank is always written.
                    if ((result = EncodeDisplaySet_Brank(0, true, displaySet.Page.EndTime)).IsResultSuccess != true)
                    {
                        break;
                    }
                    if (m_apDisplaySetManager != null)
                    {
                        m_apDisplaySetManager.Cancel();
                    }
                    // A second swap puts the blank in PrevSegmentManager, where the next real
                    // display set picks it up as its predecessor.
                    ChangeCurrentSegmentManager();

                    // Producing the blank sets the managers to force empty ODS/PDS output. The
                    // flags are cleared so the next real display set writes its own data.
                    m_pdsManager.ForceEmpty = false;
                    m_odsManager.ForceEmpty = false;
                }

				// Counts the real display set, and m_prevDisplaySet becomes this display set even
				// when a blank followed it.
				m_totalDisplaySetCount++;
				m_prevDisplaySet = displaySet;
				this.AddProgress();
                m_currentDisplaySet++;
			}

            // A cancel is not reported as an error. Other failures name the epoch and display set
            // still held in the counters.
            if (result.IsResultSuccess != true && result.Code != AuthAppResultCode.Cancel)
            {
                DisplayRepresentativeErrMsg();
            }

            return result;
		}

		
		/// <summary>
		/// ODSをエンコードし、中身を新ODSに差し替えます。
		/// </summary>
		private AuthAppResult ReplaceImageToODS()
		{
			// The three nested loops all stop as soon as the result fails, so a failure leaves the
			// remaining objects unchanged.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            for (int epochIdx = 0; epochIdx < m_pg.NumberOfEpochs && result.IsResultSuccess == true; epochIdx++)
            {
                PGEpoch epoch = (PGEpoch)m_pg[epochIdx];
                for (int displaySetIdx = 0; displaySetIdx < epoch.NumberOfDisplaySets && result.IsResultSuccess == true; displaySetIdx++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
                    // ResetNewODSList is a base call made for each display set before its objects
                    // are processed.
                    ResetNewODSList();
                    for (int j = 0; j < displaySet.CompositionObject.Count && result.IsResultSuccess == true; j++)
                    {
                        CompositionObject co = (CompositionObject)displaySet.CompositionObject[j];

                        // The image before the swap is kept so its file path can be compared with
                        // the path recorded on the ODS found for it.
                        StillImage orgImage = co.ObjectRef;
                        // A non-PNG reference is replaced with the ODS generated for that image.
                        if (co.ObjectRef.CodingType != CodingType.Still_PNG)
                        {
                            // The lookup is by the image asset. A null result means no ODS was
                            // produced for this image, and the object then borrows from its
                            // partner object.
                            co.ObjectRef = m_odsManager.GetOdsAssetByImageAssetID(co.ObjectRef);

                            //CompositionObject.ObjectRefに何も設定されていない場合は、もう一方のcoのObjectRefをセットする。
                            if (co.ObjectRef == null)
                            {
                                //２つしかcoが無い。という前提であれば、下のコードであっている。

                                int otherCoIdx = j ^ 0x01;
                                // The partner index must exist. A display set with one object and
                                // an unresolved ODS cannot borrow a reference.
                                if (otherCoIdx > displaySet.CompositionObject.Count - 1)
                                {
                                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_ODSNotFound");
                                    result.Code = AuthAppResultCode.Error;
                                    break;
                                }
                                else
                                {
                                    // The partner index is j XOR 1, so object 0 borrows from
                                    // object 1 and object 1 from object 0.
                                    CompositionObject otherCompObject = (CompositionObject)displaySet.CompositionObject[otherCoIdx];
                                    co.ObjectRef = otherCompObject.ObjectRef;
                                }
                            }

                            // The reference is treated as an ODS asset from here on. It was either
                            // looked up as one or borrowed from the partner object in the same
                            // display set.
                            OdsAsset ods = (OdsAsset)co.ObjectRef;
                            // The ODS was generated from a different file than the one now
                            // referenced, so it is regenerated from the current image.
                            if (ods.OrigImage != null && ods.OrigImage.FilePath != orgImage.FilePath)
                            {
                                OdsAsset newODS = null;
                                // GetOdsAssetByPng is a base call. It builds a new ODS from the
                                // current image, using the stale ODS passed to it, and a failure
                                // stops all processing.
                                if ((result = GetOdsAssetByPng(orgImage, ods, out newODS)).IsResultSuccess != true)
                                {
                                    break;
                                }
                                co.ObjectRef = (StillImage)newODS;
                            }
                            // The composition object itself is saved in this branch, because its
                            // ObjectRef field changed.
                            if ((result = m_pmng.SetAsset(co)).IsResultSuccess != true)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // コンポジションオブジェクトが2つある場合で両方ともサイズが同じ場合
                            // 片方が、一時png変換によってODSに変換されている可能性が存在するので、ODSの内容を差し替える
                            if (j == 0 && displaySet.CompositionObject.Count == 2)
                            {
                                CompositionObject objectRef2 = (CompositionObject)displaySet.CompositionObject[1];
                                StillImage image1 = co.ObjectRef;
                                StillImage image2 = objectRef2.ObjectRef;
                                if( image1.ID != image2.ID )
                                {
                                    // The images must match in width, height and hash before any
                                    // ODS content is copied between them.
                                    if (image2.Width == image1.Width && image2.Height == image1.Height && ObjectHash.HashCmp(image2.HashValue, image1.HashValue))
                                    {
                                        if (image2.CodingType != CodingType.Still_PNG)
                                        {
                                            // When the second image is not PNG-coded, its
                                            // generated ODS is used, and nothing is copied if none
                                            // exists.
                                            StillImage ods2 = m_odsManager.GetOdsAssetByImageAssetID(image2);
                                            if (ods2 != null)
                                            {
                                                CopyOdsAsset((OdsAsset)co.ObjectRef, (OdsAsset)ods2);
                                            }
                                        }
                                        else
                                        {
                                            CopyOdsAsset((OdsAsset)co.ObjectRef, (OdsAsset)image2);
                                        }
                                    }
                                }
                            }

                            // In the PNG branch the referenced image asset is saved, not the
                            // composition object, because only the image's content can have
                            // changed.
                            if ((result = m_pmng.SetAsset(co.ObjectRef)).IsResultSuccess != true)
                            {
                                break;
                            }
                        }

                    }
                }
            }
			return result;
		}


        /// <summary>
        /// Builds and writes one blank display set at a grid-aligned time. Between epochs, the
        /// blank is skipped when the next epoch starts exactly at the previous EndTime. Inside an
        /// epoch the caller has already decided that a blank is needed.
        /// </summary>
        private AuthAppResult EncodeDisplaySet_Brank(uint epochIdx, bool inTheMiddleOfEpoch, ulong pts)
        {
            AuthAppResult result = null;

            if (inTheMiddleOfEpoch == false)
            {
                bool needEncode = true;                
                // Between epochs, no blank is needed when the next epoch starts exactly at the
                // previous display set's EndTime.
                if ((epochIdx + 1) != m_pg.NumberOfEpochs)
                {
                    PGEpoch nextEpoch = (PGEpoch)m_pg[(int)epochIdx + 1];
                    PGDisplaySet nextDisplaySet = (PGDisplaySet)nextEpoch.DisplaySets[0];
                    // For example, a previous EndTime of 12000 and a next-epoch StartTime of 12000
                    // skip the blank, while 12500 would write one.
                    if (((PGDisplaySet)m_prevDisplaySet).Page.EndTime == nextDisplaySet.Page.StartTime)
                    {
                        needEncode = false;
                    }
                }
                if (needEncode == false)
                {
                    return new AuthAppResult(AuthAppResultCode.Success);
                }
            }
            // After the swap, PrevSegmentManager holds the display set just written. The blank
            // reuses that display set's palette ID, which must fit in a byte.
            PGDisplaySet prevDisplaySet = (PGDisplaySet)PrevSegmentManager.GetCS().Asset;

            // The blank is aligned to the video frame grid before it is built.
            pts = m_videoFrameGrid.GetPTS(pts);
            if ((result = ((PGSegmentManager)CurrentSegmentManager).SetSegmentConstruction_Brank(pts, inTheMiddleOfEpoch, (byte)prevDisplaySet.PaletteRef.PaletteID)).IsResultSuccess != true)
            {
                return result;
            }
            // The blank is written through the same base EncodeDisplaySet as real display sets,
            // from the current manager.
            return EncodeDisplaySet();
        }

		
		/// <summary>
		/// Decides whether the display set that ends an epoch needs a closing blank. For any epoch
		/// but the last, the answer is true, and EncodeDisplaySet_Brank checks the next epoch
		/// itself.
		/// </summary>
		private bool IsNeedInsertBlankEndOfEpoch(uint epochIdx)
		{
			// Starts as true, so the last epoch gets a blank unless one of the two cases below
			// clears it.
			bool result = true;
			
			if( (epochIdx+1) == m_pg.NumberOfEpochs)
			{//最後のEpochの最後のDisplaySet
				
				// An EndTime of 0 on the last display set means no end was given, so no closing
				// blank is written.
				if(((PGDisplaySet)m_prevDisplaySet).Page.EndTime == 0)
				{//ブランクの挿入は不要（そもそも指定されていない）
					return false;
				}

				if(m_nextESAsset != null)
				{
					PGAsset nextPG = (PGAsset)m_nextESAsset;
					// The next stream starts exactly where this one ends, so a blank would add a
					// gap.
					if( ((PGDisplaySet)m_prevDisplaySet).Page.EndTime == nextPG.StartTime )
					{//ブランクの挿入は不要（ピタ付け）
						result = false;
					}
				}
			}
			return result;
		}
		
        /// <summary>
        /// palette切替の抑止機能で必要な事前準備
        /// オリジナルODSのハッシュを算出するリストアップ
        /// 指定PNGファイルのチェック
        /// オリジナルファイルのパスを記憶
        /// </summary>
        private AuthAppResult PresetComputeHashImageList()
        {
            // A PG without epochs passes here. The empty structure is reported later by
            // CheckPGAsset_BasicParam.
            if (m_pg.Epochs == null)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            for (int epochIdx = 0; epochIdx < m_pg.NumberOfEpochs; epochIdx++)
            {
                PGEpoch epoch = (PGEpoch)m_pg[epochIdx];
                if (epoch.DisplaySets != null)
                {
                    for (int j = 0; j < epoch.NumberOfDisplaySets; j++)
                    {
                        PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[j];
                        if (displaySet.CompositionObject != null)
                        {
                            for (int k = 0; k < displaySet.CompositionObject.Count; k++)
                            {
                                CompositionObject compositionObject = (CompositionObject)displaySet.CompositionObject[k];
                                if (compositionObject.ObjectRef != null)
                                {
                                    // Virtual images have no file to encode and are rejected
                                    // before any hashing.
                                    if (compositionObject.ObjectRef.IsVirtual)
                                    {
                                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "VirtualStillImageIsUsed_DisplaySet", epoch.Name, displaySet.Name);
                                        return new AuthAppResult(AuthAppResultCode.StillImageIsVirtual);
                                    }
                                    // IsFileExist is a base check. This path returns FileNotFound
                                    // without adding its own log entry.
                                    if (!IsFileExist(compositionObject.ObjectRef))
                                    {
                                        return new AuthAppResult(AuthAppResultCode.FileNotFound);
                                    }
                                    // Only objects without a hash are queued; ComputeHash fills in
                                    // the rest later.
                                    if (compositionObject.ObjectRef.HashValue == null)
                                    {
                                        m_objectHash.RegistComputeHashList(compositionObject.ObjectRef);
                                    }

                                    // Called for every object reference, so an image used by
                                    // several objects is recorded once per use.
                                    ListUpTempODSFiles(compositionObject.ObjectRef);
                                }
                            }
                        }
                    }
                }
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// Runs the queued hash computation with a progress bar, then copies each computed hash
        /// onto the object references still lacking one.
        /// </summary>
        private AuthAppResult ComputeHash()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            //ProgressBarを表示しながら、ハッシュ値の算出を行う。
            if ((result = m_objectHash.ComputeHash(this)).IsResultSuccess != true)
			{
				return result;
			}

            //カレントに使われているODSへのハッシュ値の移動
            for (int epochIdx = 0; epochIdx < m_pg.NumberOfEpochs; epochIdx++)
            {
                PGEpoch epoch = (PGEpoch)m_pg[epochIdx];
                for (int displaySetIdx = 0; displaySetIdx < epoch.NumberOfDisplaySets; displaySetIdx++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
                    if (displaySet.CompositionObject != null)
                    {
                        for (int obj = 0; obj < displaySet.CompositionObject.Count; obj++)
                        {
                            CompositionObject compositionObject = (CompositionObject)displaySet.CompositionObject[obj];
                            // Hashes are copied only onto objects that still lack one, so values
                            // that are already present are kept.
                            if (compositionObject.ObjectRef != null && compositionObject.ObjectRef.HashValue == null)
                            {
                                // The hash is fetched by image asset ID, so several objects that
                                // share one image get the same value.
                                compositionObject.ObjectRef.HashValue = m_objectHash.GetHash(compositionObject.ObjectRef.ID);
                            }
                        }
                    }
                }
            }
            return result;
		}


        /// <summary>
        /// 一時ODSファイルのリストアップ
        /// </summary>
        private void ListUpTempODSFiles(StillImage image)
        {
            if (image.CodingType == CodingType.Still_PNG)
            {
                string filePath = Path.GetExtension(image.FilePath);
                // The extension comparison is exact and case-sensitive, so only ".ods" in lower
                // case is treated as a temporary file.
                if (filePath == ".ods")
                {
                    m_tempODSFileList.Add(image.FilePath);
                }
            }
        }


        /// <summary>
        /// Best-effort cleanup run only after a successful encode and database commit. Every
        /// recorded file is deleted, and then the directory of the first recorded path is removed.
        /// </summary>
        private void DeleteTempODSFiles()
        {
            foreach (string fileName in m_tempODSFileList)
            {
                try
                {
                    // Deletion failures are ignored, so a locked file does not fail an otherwise
                    // successful encode.
                    File.Delete(fileName);
                }
                catch
                {
                }
            }
            if (m_tempODSFileList.Count != 0)
            {
                try
                {
                    // Only the first temporary file's directory is removed. Directory.Delete fails
                    // on a non-empty directory, and that failure is swallowed.
                    string dir = System.IO.Path.GetDirectoryName((string)m_tempODSFileList[0]);
                    Directory.Delete(dir);
                }
                catch
                {
                }
            }
        }


		/// <summary>
		/// PGアセットのチェックを行います。
		/// </summary>
		private AuthAppResult CheckPGAsset()
		{
			AuthAppResult result = null;

			if((result = CheckPGAsset_BasicParam()).IsResultSuccess != true )
            {
				return result;
			}
            // The window comparison runs only when this stream continues a previous one.
            if (m_prevESAsset != null)
            {
                //ECのチェック
                if ((result = CheckPGAsset_EC()).IsResultSuccess != true)
                {
                    return result;
                }
            }

            //パレットの切替わり判定
            if ((result = CheckPaletteUpdate()).IsResultSuccess != true)
            {
                return result;
            }

            //断続の調整・PTMの確定
            if ((result = CheckPGAsset_TimeCode()).IsResultSuccess != true )
			{
				return result;
			}

			//APの決定。
            if ((result = CheckPGAsset_APInterval()).IsResultSuccess != true)
            {
				return result;
			}
			
			
			// The total feeds the progress bar in FullEncodeProc. It is counted after the
			// adjustments, because those can add or remove display sets.
			m_numberOfTotalDisplaySet = 0;
			for(int i = 0; i < m_pg.NumberOfEpochs; i++)
			{
				PGEpoch epoch = (PGEpoch)m_pg[i];
				// Uses the collection count, which still holds after the adjustments may have
				// changed the number of display sets.
				m_numberOfTotalDisplaySet+=epoch.DisplaySets.Count;
			}

			
			return result;
		}
		

		/// <summary>
		/// PGアセットのチェックを行います。
		/// </summary>
		private AuthAppResult CheckPGAsset_BasicParam()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Set to MaxValue so the "no epoch" error names only the PG.
            m_totalEpochCount = UInt32.MaxValue;
            m_currentDisplaySet = UInt32.MaxValue;

			if(m_pg.Epochs == null || m_pg.Epochs.Count == 0)
			{
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoEpochInPG");
                DisplayRepresentativeErrMsg();
                return new AuthAppResult(AuthAppResultCode.EpochNotRegisted);
			}
			else
			{
				// From here the counters follow the loops, so DisplayRepresentativeErrMsg names
				// the exact epoch and display set that failed. The display-set counter advances in
				// the inner loop's increment clause.
				m_totalEpochCount = 0;
                m_currentDisplaySet = 0;
				for(int i = 0; i < m_pg.NumberOfEpochs && result.IsResultSuccess == true; i++)
				{
					PGEpoch epoch = (PGEpoch)m_pg[i];
					if(epoch.DisplaySets == null || epoch.DisplaySets.Count == 0)
					{
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoDisplaySetInAEpoch");
                        result.Code = AuthAppResultCode.DisplaySetNotRegisted;
						break;
					}

                    // Replaced on every run, which discards any window layouts left on the epoch
                    // by an earlier check.
                    epoch.Extension = new PGEpochExtension();

                    ArrayList displaySetList = epoch.DisplaySets;
					for(int j = 0; j < epoch.NumberOfDisplaySets && result.IsResultSuccess == true; j++, m_currentDisplaySet++)
					{
						PGDisplaySet displaySet = (PGDisplaySet)displaySetList[j];

                        // Each display set gets a fresh extension. The original epoch name and
                        // EndTime kept here let later messages report the state from before
                        // splits, relocations and EndTime changes.
                        displaySet.Extension = new PGDisplaySetExtension();
                        ((PGDisplaySetExtension)displaySet.Extension).epochName_org = epoch.Name;
                        ((PGDisplaySetExtension)displaySet.Extension).endTime_orig = displaySet.Page.EndTime;

						if(j == 0)
						{
							// Rules for the first display set of an epoch: it must be EpochStart,
							// except that the very first epoch of the PG may also use EpochContinue
							// to continue a previous stream.
							if(displaySet.EpochFlag != EpochFlag.EpochStart
								&& (displaySet.EpochFlag != EpochFlag.EpochContinue || i != 0) )
							{
                                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidCompositionState");
                                result.Code = AuthAppResultCode.InvalidValue_CompositionState;
                                break;
							}
						}
						else
						{
							// Display sets after the first in an epoch must be neither EpochStart
							// nor EpochContinue.
							if(displaySet.EpochFlag == EpochFlag.EpochStart 
								|| displaySet.EpochFlag == EpochFlag.EpochContinue )
							{
                                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidCompositionState");
                                result.Code = AuthAppResultCode.InvalidValue_CompositionState;
                                break;
							}
						}

						// A null list, an empty list and a missing page are all reported with the
						// same message and result code.
						if(displaySet.CompositionObject == null)
						{
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoCompositionObjectInADisplaySet");
                            result.Code = AuthAppResultCode.ObjectNotSpecified;
                            break;
						}

						if(displaySet.CompositionObject.Count == 0)
						{
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoCompositionObjectInADisplaySet");
                            result.Code = AuthAppResultCode.ObjectNotSpecified;
                            break;
						}

						if(displaySet.Page == null)
						{
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoCompositionObjectInADisplaySet");
                            result.Code = AuthAppResultCode.ObjectNotSpecified;
                            break;
						}

                        // CheckCompositionObject is a base check applied to the object list of
                        // each display set.
                        if ((result = CheckCompositionObject(displaySet.CompositionObject)).IsResultSuccess != true)
                        {
                            break;
                        }

						// The last display set of an epoch is compared with the first display set
						// of the next epoch. Other display sets are compared with the next one in
						// the same epoch.
						if(j == epoch.NumberOfDisplaySets-1)
						{
							if(i != m_pg.NumberOfEpochs -1)
							{
								PGEpoch nextEpoch = (PGEpoch)m_pg[i+1];
								
								// Guards against an empty next epoch before its first display set
								// is read, because that epoch's own empty check comes only in the
								// next outer iteration.
								if(nextEpoch.NumberOfDisplaySets == 0 )
								{
                                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoDisplaySetInAEpoch");
                                    result.Code = AuthAppResultCode.DisplaySetNotRegisted;
                                    break;
								}
								else
								{
									PGDisplaySet nextDisplaySet = (PGDisplaySet)nextEpoch.DisplaySets[0];
									// Across epochs and inside an epoch, the next display set may
									// start at or after this EndTime, but never before it. Equal
									// times mean the two are contiguous.
									if(displaySet.Page.EndTime != nextDisplaySet.Page.StartTime)
									{
										// For example, an EndTime of 5000 against a next StartTime
										// of 4800 is an error, while 5200 is allowed and leaves a
										// gap for a blank.
										if(displaySet.Page.EndTime > nextDisplaySet.Page.StartTime)
										{
                                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "EndTimeIsLargerThanStartTimeOfContinuousDisplaySet");
                                            result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                                            break;
										}
									}
									//最後ではないディスプレイセットのEndTimeは0にできない
									if(displaySet.Page.EndTime == 0 )
									{
                                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "StartTimeShallBeSetLessThanEndTime");
                                        result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                                        break;
									}
								}
							}
							else
							{//最後のEpochの最後のDisplaySet
                                // An EndTime of 0 on the very last display set only warns.
                                // EncodeMain then writes no closing blank for it.
                                if (displaySet.Page.EndTime == 0 )
                                {
                                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "EndTimeIsZero");
                                }
							}
						}
						else
						{
							PGDisplaySet nextDisplaySet = (PGDisplaySet)epoch.DisplaySets[(j+1)];
							if(displaySet.Page.EndTime != nextDisplaySet.Page.StartTime)
							{
								if(displaySet.Page.EndTime > nextDisplaySet.Page.StartTime)
								{
                                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "EndTimeIsLargerThanStartTimeOfContinuousDisplaySet");
                                    result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                                    break;
								}
							}
							//最後ではないディスプレイセットのEndTimeは0にできない
							if(displaySet.Page.EndTime == 0 )
							{
                                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "StartTimeShallBeSetLessThanEndTime");
                                result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                                break;
							}
						}

                    }
                    if (result.IsResultSuccess != true)
                    {
                        break;
                    }

                    // Counts the epoch as passed and resets the display-set counter before the
                    // next epoch.
                    this.m_totalEpochCount++;
                    m_currentDisplaySet = 0;
                }
			}

            if (result.IsResultSuccess != true)
            {
                DisplayRepresentativeErrMsg();
            }

			return result;
		}


        /// <summary>
        /// パレット切替の判定
        /// </summary>
        private AuthAppResult CheckPaletteUpdate()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            uint numberOfTotalDisplayeSet = 0;
            for (int i = 0; i < m_pg.NumberOfEpochs; i++)
            {
                PGEpoch epoch = (PGEpoch)m_pg[i];
                numberOfTotalDisplayeSet += (uint)epoch.DisplaySets.Count;
            }
            StartProgress("Checking PaletteUpdate Status...", numberOfTotalDisplayeSet);

            for (int i = 0; i < m_pg.NumberOfEpochs && result.IsResultSuccess; i++)
            {
                if (this.IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }
                result = CheckPaletteUpdateInEpoch(i);
            }

            return result;
        }


        /// <summary>
        /// EPOCH内のパレット切替判定
        /// </summary>
        private AuthAppResult CheckPaletteUpdateInEpoch(int epochIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            PGEpoch epoch = (PGEpoch)m_pg[epochIdx];
            PGDisplaySet displaySet_prev = null;
            PGDisplaySet displaySet_current = null;

            ArrayList displaySetList = epoch.DisplaySets;

            for (int j = 0; j < epoch.NumberOfDisplaySets; j++)
            {
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }

                //パレット状態のクリア
                displaySet_current = (PGDisplaySet)displaySetList[j];
                displaySet_current.PaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;

                //前にブランクがある場合、パレット流用不可
                if (displaySet_current.EpochFlag == EpochFlag.NormalCase) 
                {
                    // A blank between two display sets ends palette reuse, so such a display set
                    // keeps NonPaletteUpdate.
                    if (m_pg.IsDispBlank_beforeThisDisplaySet(epochIdx, j) != true)
                    {
					    CheckPaletteUpdateInDisplaySet(displaySet_prev, displaySet_current);
                    }
                }                
                // The predecessor advances on every display set, including those that were not
                // compared.
                displaySet_prev = displaySet_current;
                this.AddProgress();
            }
            return result;
        }


        /// <summary>
        /// Displayset内のパレット切替り判定
        /// </summary>
        private void CheckPaletteUpdateInDisplaySet(PGDisplaySet displaySet_prev, PGDisplaySet displaySet)
        {
            displaySet.PaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;

            // A palette-only update is flagged when the composition objects are the same and only
            // the palette contents differ.
            if(displaySet.EpochFlag == EpochFlag.NormalCase && Segment_PCS.IsSameCompositionObject(displaySet, displaySet_prev))
            {
                bool isSameAsPrevPalette = ESPalette.IsSame(displaySet.PaletteRef, displaySet_prev.PaletteRef);
                if (isSameAsPrevPalette == false)
                {
                    displaySet.PaletteUpdateFlag = PaletteUpdateFlagType.PaletteUpdate;
                }
            }
        }


        /// <summary>
        /// Updateしたアセットの保存
        /// </summary>
        public void UpdateAsset(IAssetObject asset)
        {
            // Assets are keyed by ID, so repeated updates are recorded once.
            if (m_updatedAssetList.Contains(asset.ID) == false)
            {
                m_updatedAssetList.Add(asset.ID, (asset));
            }
        }


        /// <summary>
        /// Removeしたアセットの保存
        /// </summary>
        public void RemoveAsset(IAssetObject asset)
        {
            if (m_removedAssetList.Contains(asset.ID) == false)
            {
                m_removedAssetList.Add(asset.ID, (asset));
            }
            // A removed asset is taken out of the update list, so it is never written back after
            // it has been deleted.
            if (m_updatedAssetList.Contains(asset.ID) == true)
            {
                m_updatedAssetList.Remove(asset.ID);
            }
            m_assetFactory.CancelAsset(asset);
        }


        /// <summary>
        /// Runs the adjustment scan, then, for a continuing stream, the PTS/DTS check against the
        /// previous stream's MUI. It reports adjusted EndTimes only when both passed.
        /// </summary>
        private AuthAppResult CheckPGAsset_TimeCode()
        {
            AuthAppResult result = null;
            if ((result = CheckPGAsset_Adjust()).IsResultSuccess != true)
            {
                // A cancel skips the PG-level error message, and the MaxValue counters keep that
                // message from naming a display set.
                if (result.Code != AuthAppResultCode.Cancel)
                {
                    m_totalEpochCount = UInt32.MaxValue;
                    m_currentDisplaySet = UInt32.MaxValue;
                    DisplayRepresentativeErrMsg();
                }
                return result;
            }

            if (m_prevESAsset != null)
            {
                // CheckEC_PTSDTS_ByMUI is a base check that runs only when a previous stream
                // exists.
                if ((result = CheckEC_PTSDTS_ByMUI()).IsResultSuccess != true)
                {
                    m_totalEpochCount = UInt32.MaxValue;
                    m_currentDisplaySet = UInt32.MaxValue;
                    DisplayRepresentativeErrMsg();
                    return result;
                }
            }

            //EndTimeが調整されたディスプレイセットのメッセージを表示する
            DispEndTimeAdjuetmentMsg();
            return result;
        }


        /// <summary>
        /// MUI作成前のタイムコード関連のエラーチェック、および調整。
        /// </summary>
        private AuthAppResult CheckPGAsset_Adjust()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // The scan state carries the base frame duration, which the one-frame rounding and
            // palette-update spacing rely on.
            EventRegistParam param = new EventRegistParam(this, m_pg, m_frameDuration);
            // A new adjuster is created per run. Its pending lists and snapshots start empty.
            this.m_displaySetAdjuster = new DisplaySetAdjuster(this, m_assetFactory, m_pg);
            PGSegmentManager segmentManager = m_segmentManager[0];

            param.checkPhase = EventRegistParam.TimeCodeCheckPhase.Adjust;
            param.enableDeleteBeforeBlank = true;

            m_totalEpochCount = UInt32.MaxValue;
            m_currentDisplaySet = UInt32.MaxValue;

            // The progress maximum is the epoch count at the start. The table below advances
            // progress once per distinct epoch ID, so a rescan does not count twice, while an
            // epoch added by a split counts as new.
            StartProgress( "During optimization of PG data...", (uint)m_pg.NumberOfEpochs );
            AddProgress();

            Hashtable epochUpdateHash = new Hashtable();

            for (param.epochIdx = 0; param.epochIdx < m_pg.NumberOfEpochs && result.IsResultSuccess == true; param.epochIdx++)
            {
                PGEpoch epoch = (PGEpoch)m_pg[param.epochIdx];
                if (epochUpdateHash.Contains(epoch.ID) == false)
                {
                    epochUpdateHash.Add(epoch.ID, epoch);
                    AddProgress();
                }

				// Each epoch, including a rescanned one, starts from fresh segment managers, a
				// cleared valid-display-set manager and a recomputed window layout.
				InitSegmentManagers();
                m_validDisplaySetmanager.Initialyze();
                m_displaySetAdjuster.EpochChanged(epoch);
                for (param.displaySetIdx = 0; param.displaySetIdx < epoch.NumberOfDisplaySets && result.IsResultSuccess == true; param.displaySetIdx++)
                {
                    if (this.IsCancel())
                    {
                        result.Code = AuthAppResultCode.Cancel;
                        break;
                    }

                    // Clears only the per-display-set flags. The indices, the predecessor, the
                    // phase and windowMarged carry over.
                    param.Clear();

                    ArrayList displaySetList = epoch.DisplaySets;

                    param.displaySet = (PGDisplaySet)displaySetList[param.displaySetIdx];
                    PGDisplaySetExtension ext = (PGDisplaySetExtension)param.displaySet.Extension;
                    PGSegmentManager segmentManager_displaySetCheck = segmentManager;
                    // Only the first segment manager is used here. It is rebuilt for each epoch by
                    // InitSegmentManagers, and only the first display set of an epoch is treated
                    // as the epoch's start.
                    result = segmentManager_displaySetCheck.SetSegmentConstruction(false, (param.displaySetIdx == 0 ? true : false), 0, param.displaySet, param.displaySet_prev, epoch);
                    if (result.IsResultSuccess != true)
                    {
                        // Only a too-many-objects failure is recoverable, by splitting the epoch
                        // at this display set. Any other failure ends the adjustment.
                        if (result.Code != AuthAppResultCode.ExceedMaxNumberOfObject)
                        {
                            break;
                        }

                        // A split is refused while a merge into the previous epoch is in progress,
                        // because the merged window state would be left inconsistent.
                        if (param.windowMarged == true)
                        {//エポック纏めた状態で、この状態になることは無いと思うが
                            result.Code = AuthAppResultCode.Error;
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_CheckPGAsset_Adjust_ExceedMaxNumberOfObject");
                            return result;
                        }

                        ext.numberOfMaxODSError = true;
                        // After the split, the inner loop stops. The next outer iteration starts
                        // on the new epoch, which was inserted right after this one.
                        result = CreateNewEpoch(param);
                        break;
                    }

                    // These segment times are saved per display set because later checks of the
                    // following display set read them as prev_tc.
                    ext.tc.DTS_PCS = segmentManager.GetCS().DTS;
                    ext.tc.PTS_END = segmentManager.END.PTS;
                    param.currentEpochWindowDecodeDuration = segmentManager.WDS.GetDecodeDuration(null);

                    if (((result = CheckPTSDTS(param)).IsResultSuccess != true))
                    {
                        // ConfirmContinueOrCancel shows the message prepared by the check. Any
                        // result other than success stops the scan.
                        if ((result = ConfirmContinueOrCancel(param.errMsg, param.errDetailMsg)).IsResultSuccess != true)
                        {
                            break;
                        }

                        // The deletion result replaces the scan result, so a failed deletion ends
                        // the outer loop through its condition once the break returns there.
                        result = DeleteDisplaySet(param);
                        // The epoch's window layout is cleared after the deletion. A rescan
                        // rebuilds it through EpochChanged.
                        m_displaySetAdjuster.RemoveEpochInf(epoch);

                        //epochの最初のディスプレイセットがなくなった時の処理
                        if (param.epochIdx == 0)
                        {
                            // -1 plus the loop's increment restarts at epoch 0 with no
                            // predecessor.
                            param.epochIdx = (-1);
                            param.displaySet_prev = null;
                            break;
                        }
                        // The previous epoch's last display set becomes the predecessor. After -=
                        // 1 and the loop's ++, the same epoch index is checked again from its
                        // first display set.
                        PGEpoch epoch_next = (PGEpoch)m_pg.Epochs[param.epochIdx - 1];
                        param.displaySet_prev = (PGDisplaySet)epoch_next.DisplaySets[epoch_next.DisplaySets.Count - 1];

                        param.epochIdx -= 1;
                        break;
                    }

                    // Applies only to the stream's first display set when it continues a previous
                    // stream. It warns when the times do not join, and it records the first CS
                    // times in base fields.
                    if(param.displaySetIdx == 0 && param.displaySet.EpochFlag == EpochFlag.EpochContinue && m_prevESAsset != null)
                    {
                        PGAsset prevpg = (PGAsset)m_prevESAsset;
                        PGEpoch prev_epoch = (PGEpoch)prevpg.Epochs[prevpg.Epochs.Count - 1];
                        PGDisplaySet prevDisplay = (PGDisplaySet)prev_epoch.DisplaySets[prev_epoch.DisplaySets.Count - 1];
                        if (prevDisplay.Page.EndTime != 0 && prevDisplay.Page.EndTime != param.displaySet.Page.StartTime)
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ThePGESStartWithEpochContinueButTheStartTimeOfFirstDisplaySetIsNotEqualToEndTimeOfPreviousESLastDisplaySet");
                        }
                        m_topCSPTS = segmentManager.GetCS().PTS;
                        m_topCSDTS = segmentManager.GetCS().DTS;
                    }

                    //this epoch window over 1 frame
                    if (param.isNeedWindowAdjust)
                    {
                        // The computed windows are written into the epoch's Window assets and
                        // committed at once. The timing then changes, so the epoch must be
                        // rescanned.
                        m_displaySetAdjuster.AdjustEpochWindow(epoch);
                        m_displaySetAdjuster.DeterminateEpochWindow();

                        // Window adjustment changed the timing, so the scan restarts: from epoch 0
                        // when this is the first epoch, otherwise by re-running this epoch with
                        // the previous epoch's last display set as predecessor.
                        if (param.epochIdx == 0)
                        {
                            param.epochIdx = (-1);
                            param.displaySet_prev = null;
                            break;
                        }
                        PGEpoch epoch_next = (PGEpoch)m_pg.Epochs[param.epochIdx - 1];
                        param.displaySet_prev = (PGDisplaySet)epoch_next.DisplaySets[epoch_next.DisplaySets.Count - 1];
                        param.epochIdx--;
                        break;
                    }

                    if (param.isNeedRelocateDisplaySet)
                    {
                        // RelocateDisplaySet moves the display set and following palette-only
                        // updates into the previous epoch, or removes the current epoch when all
                        // of its display sets moved.
                        m_displaySetAdjuster.RelocateDisplaySet(param);
                        // A relocation moves display sets into the previous epoch, so the scan
                        // must restart one epoch earlier. With epochIdx 1 there is no epoch before
                        // that, so the scan restarts from 0. Otherwise the index drops by 2 and
                        // the loop's ++ lands on the epoch that received the display sets.
                        if (param.epochIdx == 1)
                        {
                            param.epochIdx = -1;
                            param.displaySet_prev = null;
                            break;
                        }
                        // The predecessor is the last display set of the epoch two before, which
                        // is the display set just ahead of the epoch that will be rescanned.
                        PGEpoch epoch_next = (PGEpoch)m_pg.Epochs[param.epochIdx - 2];
                        param.displaySet_prev = (PGDisplaySet)epoch_next.DisplaySets[epoch_next.DisplaySets.Count - 1];

                        param.epochIdx -= 2;
                        break;
                    }
                    // Reached only when no change was made, so this display set becomes the
                    // predecessor of the next one.
                    param.displaySet_prev = param.displaySet;
                    m_currentDisplaySet++;
                }

                // A buffer overflow from the decoded objects ends the whole scan; it is not
                // reported per display set.
                if (m_odsManager.IsDecodedObjectBufferSizeOverFlow)
                {
                    result.Code = AuthAppResultCode.SizeOverFlow;
                    break;
                }

                // A merge that did not end in a relocation is committed here, so its window
                // changes are kept.
                if (param.isNeedRelocateDisplaySet == false && param.windowMarged == true)
                {
                    param.windowMarged = false;
                    m_displaySetAdjuster.DeterminateEpochWindow();
                }
            }

            // When the duration must stay fixed, any change to the PG end time caused by the
            // adjustments is an error, even if every individual step succeeded.
            if (m_noChangeDuration && DurationChanged == true)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "EndTimeOfLastDisplaySetWasAdjusted");
                result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                return result;
            }

            return result;
        }


        /// <summary>
        /// PTMの決定
        /// </summary>
        private AuthAppResult CheckPTSDTS(EventRegistParam param)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            PGDisplaySet displaySet = param.displaySet;

            // The start time is snapped to the video frame grid before any comparison.
            ulong PTS_START = m_videoFrameGrid.GetPTS(displaySet.Page.StartTime);
            // The blank between the two display sets counts, so the predecessor's PCS time is its
            // EndTime when a blank follows it and its StartTime when the two are contiguous.
            ulong PTS_PrevPCS = param.GetPTS_PrevPCS(true);
            // A blank after this display set needs room for a window decode. If there is none, the
            // out time is moved later, or the blank is removed when it would collide with the next
            // display set.
            if (param.IsDispBlankAfterThisDisplaySet == true)
            {
                //無効なブランクは設定させない様にする
                ulong newOutTC = 0;
                bool canSetTimeCode = true;
                // Returns false together with the later out time that would leave enough room for
                // the blank's window decode.
                canSetTimeCode = CanDispBlankAfterThisDisplaySet(param.displaySet, param.currentEpochWindowDecodeDuration, out newOutTC);
                // An EndTime of 0 means no end was given, so nothing is moved for such a display
                // set.
                if (canSetTimeCode == false && displaySet.Page.EndTime != 0)
                {
                    //現在のウインドウで、時刻調整が可能で適用されていないなら調整を促す。
                    if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust && m_displaySetAdjuster.IsWindowAdjustable)
                    {
                        param.isNeedWindowAdjust = true;
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    // Both times are converted to frame numbers by integer division. If the new
                    // out time still falls in the same frame as the original EndTime, it is pushed
                    // to the start of the next frame. For example, with frameDuration 100, EndTime
                    // 250 and newOutTC 280, both are frame 2, rem is 80, and newOutTC becomes 300.
                    int check1 = (int)(displaySet.Page.EndTime / param.frameDuration);
                    int check2 = (int)(newOutTC / param.frameDuration);
                    if (check1 == check2)
                    {
                        int rem = (int)(newOutTC % param.frameDuration);
                        newOutTC = newOutTC + (ulong)((int)param.frameDuration - rem);//1 frame へ切り上げ
                    }

                    // The next display set may be in the following epoch, and null means this is
                    // the last display set of the PG.
                    PGDisplaySet CheckSet = m_pg.GetNextDisplaySet(param.epochIdx, param.displaySetIdx);
                    if (CheckSet == null)
                    {//次のディスプレイセットが無い場合
                        displaySet.Page.EndTime = newOutTC;
                    }
                    else if (newOutTC + param.currentEpochWindowDecodeDuration <= CheckSet.Page.StartTime)
                    {//次のディスプレイセットが、今回の終了時刻より後ろならＯＫ
                        displaySet.Page.EndTime = newOutTC;
                        // If the new end now touches the next display set exactly, the two become
                        // contiguous, and the palette-update decision between them has to be made
                        // again.
                        if (displaySet.Page.EndTime == CheckSet.Page.StartTime)
                        {//EndTimeが変わってピタ付けになったのでパレット判定
                            this.CheckPaletteUpdateInDisplaySet(displaySet, CheckSet);
                        }
                    }
                    else
                    {//次のディスプレイセットが、今回の終了時刻より前の場合（このブランクPCSを削除する）
                        // The blank after this display set is removed, and the palette flag of the
                        // following display set is decided again against this one.
                        DeleteBlank_afterThisDisplaySet(param);
                    }

                    // The display set and its page are recorded for the database commit, both for
                    // a moved EndTime and for a removed blank.
                    UpdateAsset(displaySet);
                    UpdateAsset(displaySet.Page);
                }
            }

            result = new AuthAppResult(AuthAppResultCode.Success);
            // The first display set of the first epoch has no predecessor, so no timing against a
            // previous PCS applies to it.
            if (displaySet.EpochFlag == EpochFlag.EpochStart || displaySet.EpochFlag == EpochFlag.EpochContinue)
            {//epochの最初のdisplaySet
                if (param.displaySet_prev != null)
                {//最初のDisplaySetでなければ
                    // The first display set of the whole PG has no predecessor and skips this
                    // check.
                    result = CheckPTSDTS_EpochStart(param, PTS_START, PTS_PrevPCS);
                }
            }
            else
            {
                result = CheckPTSDTS_WithoutEpochStart(param, PTS_START, PTS_PrevPCS);
            }
            return result;
        }


        /// <summary>
        /// Handles a display set that starts an epoch or continues one. Its PCS decode must not
        /// begin before the previous PCS is presented, and the check only fires when it would.
        /// </summary>
        private AuthAppResult CheckPTSDTS_EpochStart(EventRegistParam param, ulong PTS_PCS, ulong PTS_PrevPCS)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            PGDisplaySetExtension ext = (PGDisplaySetExtension)param.displaySet.Extension;
            PGDisplaySetExtension.TimeCodeInf tc = ext.tc;

			// An epoch-start display set must not begin decoding before the previous display set
			// is presented. The fixes are tried in this order: adjust the window, delete the blank
			// before it, relocate it to the previous epoch. If none of these applies, the display
			// set is reported.
			if (tc.DTS_PCS < PTS_PrevPCS)
			{
                if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust && m_displaySetAdjuster.IsWindowAdjustable)
                {
                	param.isNeedWindowAdjust = true;
	                return new AuthAppResult(AuthAppResultCode.Success);
                }
                else
                {
                    // numberOfMaxODSError marks a display set that already exceeded the object
                    // limit once. In that case, or during a trial merge, relocation is not tried.
                    // Because MargeCheck always takes this branch, the trial never starts a second
                    // trial.
                    if (ext.numberOfMaxODSError == true || param.checkPhase == EventRegistParam.TimeCodeCheckPhase.MargeCheck)
                    {
                        string detailMsg = null;
                        bool deleteDispSet = false;
                        if (param.IsDispBlankBeforeThisDisplaySet == true)
                        {
                            // Ignoring the blank gives the previous display set's grid-aligned
                            // StartTime as the reference.
                            ulong prevTime = param.GetPTS_PrevPCS(false);

                            // Deleting the blank before this display set is only enough if the DTS
                            // is not earlier than the previous display set's own start PTS.
                            if (tc.DTS_PCS >= prevTime)
                            {
                                PGEpoch prev_epoch = (PGEpoch)m_pg.Epochs[param.epochIdx - 1];
                                DeleteBlank_beforeThisDisplaySet(param);
                                deleteDispSet = true;
                            }
                        }
                        if(deleteDispSet == false)
                        {
                            if (ext.numberOfMaxODSError == true)
                            {
                                detailMsg = MessageResourceAccessor.GetMessage("StartTimeIsTooCloseAndCannotRegisterDisplaySetWithPreviousEpochByLimitationOfTheNumberOfDifferentSizeImagesInAEpoch");
                            }
                            else
                            {
                                detailMsg = MessageResourceAccessor.GetMessage("StartTimeIsTooCloseAndCannotRegisterDisplaySetWithPreviousEpoch");
                            }
                            DispTimeCodeCheckErrMsg(param, param.epochIdx, param.displaySetIdx , detailMsg, true, true, false , false);
                            result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                        }
                    }
                    else
                    {
                        // Relocation is tried only in the Adjust phase. A successful trial leaves
                        // the merged windows in place and sets isNeedRelocateDisplaySet.
                        if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust)
                        {
                            //前のエポックへディスプレイセットを移動できるか判定する。
                            if ((result = CanRelocateDisplaySet(param, out param.isNeedRelocateDisplaySet)).IsResultSuccess != true)
                            {
                                return result;
                            }
                            // Returns Success with the flag set, and CheckPGAsset_Adjust then
                            // performs the move and rescans.
                            if (param.isNeedRelocateDisplaySet == true)
                            {
                                return result;
                            }
                        }

                        string detailMsg = null;
                        bool deleteDispSet = false;
                        if (param.IsDispBlankBeforeThisDisplaySet == true)
                        {
                            ulong prevTime = param.GetPTS_PrevPCS(false);

                            if (tc.DTS_PCS >= prevTime)
                            {
                                DeleteBlank_beforeThisDisplaySet(param);
                                deleteDispSet = true;
                            }
                        }

                        if (deleteDispSet == false)
                        {
                            if (ext.numberOfMaxODSError == true)
                            {
                                detailMsg = MessageResourceAccessor.GetMessage("StartTimeIsTooCloseAndCannotRegisterDisplaySetWithPreviousEpochByLimitationOfTheNumberOfDifferentSizeImagesInAEpoch");
                            }
                            else
                            {
                                detailMsg = MessageResourceAccessor.GetMessage("StartTimeIsTooCloseAndCannotRegisterDisplaySetWithPreviousEpoch");
                            }
                            DispTimeCodeCheckErrMsg(param, param.epochIdx, param.displaySetIdx, detailMsg, true, true, false, false);
                            result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Handles a display set that is not at an epoch start. It first checks the spacing between
        /// PCS presentations, then checks that the previous END, or the blank's decode, is finished
        /// before this PCS decode. A fixable overlap asks for window adjustment or removes the
        /// blank before this display set.
        /// </summary>
        private AuthAppResult CheckPTSDTS_WithoutEpochStart(EventRegistParam param, ulong PTS_PCS, ulong PTS_PrevPCS)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            ulong intervalTime = 0;
            PGDisplaySet displaySet = param.displaySet;
            PGDisplaySetExtension.TimeCodeInf tc = ((PGDisplaySetExtension)param.displaySet.Extension).tc;
            // The predecessor always exists here, because a display set after the first in an
            // epoch is scanned after its predecessor and carries an extension from that scan.
            PGDisplaySetExtension.TimeCodeInf prev_tc = ((PGDisplaySetExtension)param.displaySet_prev.Extension).tc;

            // A palette-only update needs one frame of spacing. Any other update needs the full
            // window decode duration after the previous PCS.
            if (displaySet.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
            {
                intervalTime = param.frameDuration;
            }
            else
            {
                intervalTime = param.currentEpochWindowDecodeDuration;
            }
            // For example, a previous PCS at 1000 and a decode duration of 57 require a PTS of at
            // least 1057.
            if (PTS_PrevPCS + intervalTime > PTS_PCS)
            {
                // Only updates that are not palette-only can be cured by window adjustment,
                // because the palette-only spacing is a fixed frame.
                if (displaySet.PaletteUpdateFlag != PaletteUpdateFlagType.PaletteUpdate)
                {
                    if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust && m_displaySetAdjuster.IsWindowAdjustable)
                    {
                        //this displayset window 1 epoch over 1 frame
                        param.isNeedWindowAdjust = true;
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }
                }

				if(param.IsDispBlankBeforeThisDisplaySet == true)
				{
					// Removing the blank before this display set makes it contiguous with its
					// predecessor, and the checks below then continue with the blank gone.
					if(param.enableDeleteBeforeBlank == true)
					{
						DeleteBlank_beforeThisDisplaySet(param);
					}
				}
				else
				{
                    DispTimeCodeCheckErrMsg(param, param.epochIdx, param.displaySetIdx,
                        MessageResourceAccessor.GetMessage("StartTimeIsTooClose"), true, true, false, false);
					return new AuthAppResult(AuthAppResultCode.InvalidContinuousPresentation);
				}
			}

			if(param.IsDispBlankBeforeThisDisplaySet== false)
			{
				// With no blank in between, the previous END presentation must not come after this
				// display set's PCS decode.
				if( prev_tc.PTS_END > tc.DTS_PCS)
				{
                    // This fires when the previous END segment is presented after this PCS starts
                    // decoding. Window adjustment is asked for in the Adjust phase, and otherwise
                    // the display set is reported.
                    if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust && m_displaySetAdjuster.IsWindowAdjustable)
                    {//this displayset window 1 epoch over 1 frame
                        param.isNeedWindowAdjust = true;
                    }
                    else
                    {
                        DispTimeCodeCheckErrMsg(param, param.epochIdx, param.displaySetIdx,
                            MessageResourceAccessor.GetMessage("StartTimeIsTooClose"), true, true, false, false);
                        result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                    }
                    return result;
                }
			}
            else
			{
                // With a blank in between, the blank's decode is taken to start one window decode
                // duration before the previous display set's grid end time.
                ulong prev_startPTS = m_videoFrameGrid.GetPTS(param.displaySet_prev.Page.EndTime) - param.currentEpochWindowDecodeDuration;
                // When the blank would still be decoding at this PCS decode time, the blank is
                // removed, or window adjustment is asked for.
                if (prev_startPTS > tc.DTS_PCS)
                {
                    if (param.checkPhase == EventRegistParam.TimeCodeCheckPhase.Adjust && m_displaySetAdjuster.IsWindowAdjustable)
                    {
                        param.isNeedWindowAdjust = true;
                    }
                    else if (param.enableDeleteBeforeBlank == true)
                    {
                        DeleteBlank_beforeThisDisplaySet(param);
                    }
                }
			}
            return result;
        }


        /// <summary>
        /// Tries merging a display set that starts an epoch into the previous epoch. The previous
        /// epoch's windows are widened to cover the display set's objects, each of its display sets
        /// is rebuilt and rechecked with throw-away managers, and then the candidate is built. A
        /// failed trial restores the saved time codes and windows and returns Success with
        /// canRelocateDisplaySet false.
        /// </summary>
        private AuthAppResult CanRelocateDisplaySet(EventRegistParam param_in, out bool canRelocateDisplaySet)
        {
            canRelocateDisplaySet = false;
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            EventRegistParam param = new EventRegistParam(this, m_pg, m_frameDuration);

            // The scan targets the epoch before the candidate, and its predecessor is the display
            // set just before that epoch's first display set.
            param.epochIdx = param_in.epochIdx - 1;
            param.displaySet_prev = m_pg.GetPrevDisplaySet(param.epochIdx, 0);

            param.enableDeleteBeforeBlank = true;
            param.checkPhase = EventRegistParam.TimeCodeCheckPhase.MargeCheck;

            // Throw-away managers that share only the asset factory, the file name, the frame grid
            // and the encoder's valid-display-set manager.
            ODSManager_PG odsManager = new ODSManager_PG(m_assetFactory, m_esFileName, m_validDisplaySetmanager);
            PDSManager_PG pdsManager = new PDSManager_PG( m_assetFactory, m_validDisplaySetmanager );
            PGSegmentManager segmentManager = new PGSegmentManager(m_pg.FrameRate, m_assetFactory, m_esFileName);
            segmentManager.VideoFrameGrid = m_videoFrameGrid;
            PGValidDisplaySetManager validDisplaySetManager = new PGValidDisplaySetManager();

            segmentManager.StreamAsset = m_pg;
            segmentManager.ODSManager = odsManager;
            segmentManager.PDSManager = pdsManager;
            segmentManager.ValidDisplaySetManager = validDisplaySetManager;

            // The time codes of the target epoch are saved before the merge so that RestoreTC can
            // undo the trial.
            m_displaySetAdjuster.SaveTC(param.epochIdx);

            // The windows are merged and written to the epoch's Window assets at once. A failure
            // here returns before windowMarged is set, and nothing is restored.
            if ((result = m_displaySetAdjuster.MargeEpochWindow(param.epochIdx, param_in.displaySet)).IsResultSuccess != true)
            {
                return result;
            }
            // Stays true after a successful trial, so CheckPGAsset_Adjust later commits the merged
            // windows once relocation is done.
            param_in.windowMarged = true;

            PGEpoch epoch = (PGEpoch)m_pg[param.epochIdx];
            ArrayList displaySetList = epoch.DisplaySets;

            // Every display set of the target epoch is rebuilt under MargeCheck, and its time
            // codes are overwritten. That is why SaveTC ran first.
            for (param.displaySetIdx = 0; param.displaySetIdx < epoch.NumberOfDisplaySets && result.IsResultSuccess == true; param.displaySetIdx++)
            {
                param.Clear();

                param.displaySet = (PGDisplaySet)displaySetList[param.displaySetIdx];

                if( (result = this.CanRelocateDisplaySet_Check(param, epoch, segmentManager)).IsResultSuccess != true )
                {
                    break;
                }
                param.displaySet_prev = param.displaySet;
            }

            //compositionObject.WindowRefがデータベース上で保持していないWindowを参照する可能性があるので、完了前に、WindowRefを元に戻す
            PGEpochExtension ext = (PGEpochExtension)epoch.Extension;

            // The flag is temporarily set to EpochUpdate so the display set is built as part of
            // the merged previous epoch. It is set back to EpochStart below in every case. Any
            // actual move is done later by RelocateDisplaySet.
            param_in.displaySet.EpochFlag = EpochFlag.EpochContinue;
            ArrayList windowRefList = new ArrayList();
            for (int i = 0; i < param_in.displaySet.CompositionObject.Count; i++)
            {
                CompositionObject coIF = (CompositionObject)param_in.displaySet.CompositionObject[i];
                windowRefList.Add(coIF.WindowRef);

                // The window references are pointed at the merged windows for the trial build. The
                // original references are kept in windowRefList so they can be restored when the
                // object limit is exceeded.
                WindowRect rect = ext.epochWindow_adjusted.GetCompositionWindowRect(coIF);
                coIF.WindowRef = rect.WindowAsset;
            }

            // This uses the temporary managers created above, so the trial build does not disturb
            // the encoder's own segment or ODS/PDS state.
            if (result.IsResultSuccess == true)
            {
                // After a complete loop, param.displaySetIdx equals the display-set count, so the
                // candidate is built as a non-first display set that follows the target epoch's
                // last display set.
                result = segmentManager.SetSegmentConstruction(false, ((param.displaySetIdx == 0 ? true : false)), 1, param_in.displaySet, param.displaySet_prev, epoch);
            }
            // The original window references are put back only for the object-limit failure, and
            // the candidate is marked so that later checks do not try relocating it again.
            if (result.IsResultSuccess != true && result.Code == AuthAppResultCode.ExceedMaxNumberOfObject)
            {
                ((PGDisplaySetExtension)param_in.displaySet.Extension).numberOfMaxODSError = true;
                for (int i = 0; i < param_in.displaySet.CompositionObject.Count; i++)
                {
                    CompositionObject coIF = (CompositionObject)param_in.displaySet.CompositionObject[i];
                    coIF.WindowRef = (Window)windowRefList[i];
                }
            }
            // The candidate leaves this method as EpochStart in every case, and RelocateDisplaySet
            // sets it to EpochContinue when it actually moves.
            param_in.displaySet.EpochFlag = EpochFlag.EpochStart;
            if (result.IsResultSuccess == true)
            {
                canRelocateDisplaySet = true;
            }
            else
            {
                param_in.windowMarged = false;
                canRelocateDisplaySet = false;

                // A failed trial is not an error. It only means the display set cannot be
                // relocated, and the saved time codes and windows are put back.
                result.Code = AuthAppResultCode.Success;

                // The time codes are restored before the windows, and both come from the snapshots
                // taken before the merge.
                m_displaySetAdjuster.RestoreTC(param.epochIdx);
                m_displaySetAdjuster.RestoreEpochWindow(param.epochIdx);
            }


            return result;
        }


        /// <summary>
        /// Builds one display set of the trial epoch in the throw-away manager, stores its segment
        /// times the same way the main scan does, and runs the full time-code check in MargeCheck
        /// mode. That mode never asks for window adjustment.
        /// </summary>
        private AuthAppResult CanRelocateDisplaySet_Check(EventRegistParam param, PGEpoch epoch, PGSegmentManager segmentManager)
        {
            AuthAppResult result = null;
            result = segmentManager.SetSegmentConstruction(false, ((param.displaySetIdx == 0 ? true : false)), 1, param.displaySet, param.displaySet_prev, epoch);
            if (result.IsResultSuccess != true)
            {
                return result;
            }

            PGDisplaySetExtension ext = (PGDisplaySetExtension)param.displaySet.Extension;
            ext.tc.DTS_PCS = segmentManager.GetCS().DTS;
            ext.tc.PTS_END = segmentManager.END.PTS;
            param.currentEpochWindowDecodeDuration = segmentManager.WDS.GetDecodeDuration(null);

            return this.CheckPTSDTS(param);
        }
		
		
		/// <summary>
		/// Decides whether a blank after this display set leaves room for its window decode. It
		/// returns true with newOutTC 0 when no change is needed, and false with the later out time
		/// when the EndTime must move.
		/// </summary>
		private bool CanDispBlankAfterThisDisplaySet(PGDisplaySet displaySet , ulong windowDecodeDuration , out ulong newOutTC)
		{
			PGDisplaySetExtension.TimeCodeInf tc = ((PGDisplaySetExtension)displaySet.Extension).tc;
			newOutTC = 0;
			// Case one: the page is shorter than the window decode time, so the end must move to
			// StartTime + decode duration. For example, StartTime 1000, decode 57 and EndTime 1030
			// give newOutTC 1057.
			if (displaySet.Page.StartTime + windowDecodeDuration > displaySet.Page.EndTime)
			{
				newOutTC = displaySet.Page.StartTime + windowDecodeDuration;
			}
			else
			{
				// Case two: the decode of the following blank must start after the END segment's
				// PTS. If PTS_END is later than (grid EndTime − decode), the end is shifted later
				// by the difference.
				ulong FrameCount_end = m_videoFrameGrid.GetPTS(displaySet.Page.EndTime) - windowDecodeDuration;
				ulong FrameCount_tc = tc.PTS_END;
				if (FrameCount_tc > FrameCount_end)
				{
					// For example, a grid EndTime of 5000 and a decode duration of 57 give 4943. A
					// PTS_END of 4960 is 17 later, so newOutTC is the raw EndTime plus 17.
					newOutTC = displaySet.Page.EndTime + FrameCount_tc - FrameCount_end;
				}
			}
			// A newOutTC of 0 is the "no change needed" signal, so true means the blank after this
			// display set can stay where it is.
			if (newOutTC == 0)
			{
				return true;
			}
			return false;
		}


        /// <summary>
        /// Hands the PG's AP interval to the AP manager. It does nothing when the PG has no AP
        /// manager, and a failure is reported at PG level only.
        /// </summary>
        private AuthAppResult CheckPGAsset_APInterval()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (m_apDisplaySetManager != null)
            {
                if ((result = m_apDisplaySetManager.SetAPInterval(m_pg.APInterval, m_pg)).IsResultSuccess != true)
                {
                    m_totalEpochCount = UInt32.MaxValue;
                    m_currentDisplaySet = UInt32.MaxValue;
                    DisplayRepresentativeErrMsg();
                }
            }
            return result;
        }


		/// <summary>
		/// For a stream that continues a previous one, every composition object in this stream's
		/// first epoch must sit in a window whose position and size exactly equal one of the
		/// previous stream's last-epoch windows. For example, an object window at 100,800 of
		/// 1720×200 needs a previous window with exactly those four values.
		/// </summary>
		private AuthAppResult CheckPGAsset_EC()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			PGAsset prevPG = (PGAsset)m_prevESAsset;
			PGEpoch prevEpoch = (PGEpoch)prevPG.Epochs[prevPG.Epochs.Count-1];

			PGEpoch epoch = (PGEpoch)m_pg.Epochs[0];

			for( int displaySetIdx = 0 ; displaySetIdx < epoch.DisplaySets.Count; displaySetIdx++ )
			{
				PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
				for(int j =0; j < displaySet.CompositionObject.Count; j++)
				{
					CompositionObject currentCompObj = (CompositionObject)displaySet.CompositionObject[j];
					bool isExist = false;
					// Windows are compared field by field on their stored rectangles, and the
					// first exact match ends the search.
					for(int i = 0 ; i < prevEpoch.Windows.Count ; i++)
					{
						Window prevWindow = (Window)prevEpoch.Windows[i];
						if( currentCompObj.WindowRef.WindowRectDB.HorizontalPosition == prevWindow.WindowRectDB.HorizontalPosition)
						{
							if( currentCompObj.WindowRef.WindowRectDB.VerticalPosition == prevWindow.WindowRectDB.VerticalPosition)
							{
								if( currentCompObj.WindowRef.WindowRectDB.Width == prevWindow.WindowRectDB.Width)
								{
									if( currentCompObj.WindowRef.WindowRectDB.Height == prevWindow.WindowRectDB.Height)
									{
										isExist = true;
										break;
									}
								}
							}
						}
					}
					if(isExist == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error , "TheSizeAndPositionOfContinuousEpochWindowDoesNotAccordWithPreviousESOne");
						DisplayRepresentativeErrMsg();

						result.Code = AuthAppResultCode.Error;
						return result;
					}
				}
			}
			if(result.IsResultSuccess != true)
			{
				DisplayRepresentativeErrMsg();
			}
			return result;
		}

        /// <summary>
        /// アセットのDeleteを実行します。
        /// </summary>
        private AuthAppResult DeleteDisplaySet(EventRegistParam param)
        {
            PGEpoch epoch = (PGEpoch)m_pg.Epochs[param.epochIdx];
            bool needUpdate = false;
            // Deleting the only display set also deletes its epoch, unless that epoch is the only
            // one left, which is an error.
            if (epoch.DisplaySets.Count == 1)
            {
                if (m_pg.Epochs.Count == 1)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NoEpochInPG");
                    return new AuthAppResult(AuthAppResultCode.EpochNotRegisted);
                }
                DeleteEpoch(param.epochIdx);
                needUpdate = true;
            }
            else if (param.displaySet.EpochFlag == EpochFlag.EpochStart)
            {//次のディスプレイセットをエポックの先頭にする．
                PGDisplaySet nextDisplaySet = (PGDisplaySet)epoch.DisplaySets[param.displaySetIdx + 1];
                nextDisplaySet.EpochFlag = EpochFlag.EpochStart;
                nextDisplaySet.PaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;
                UpdateAsset(nextDisplaySet);
            }
            else if (param.windowMarged == true && param.displaySetIdx == epoch.NumberOfDisplaySets - 1)
            {
                m_displaySetAdjuster.RestoreEpochWindow(param.epochIdx);
                m_displaySetAdjuster.RestoreTC(param.epochIdx);
                param.windowMarged = false;
            }

            // The previous display set's EndTime may need extending so that a blank after it still
            // has time for a window decode.
            if (param.epochIdx != 0 || param.displaySetIdx != 0)
            {
                ulong decodeStartPTS = 0;
                ulong windowDecodeDuration = 0;

                PGEpoch checkEpoch = null;

                // When the first display set of an epoch is removed, the predecessor belongs to
                // the previous epoch, so that epoch's window decode time applies.
                if (param.displaySetIdx == 0)
                {
                    checkEpoch = (PGEpoch)m_pg.Epochs[param.epochIdx - 1];
                }
                else
                {
                    checkEpoch = (PGEpoch)m_pg.Epochs[param.epochIdx];
                }

                PGEpochExtension ext = (PGEpochExtension)checkEpoch.Extension;
                // The decode time comes from the real window layout, which reflects the stored
                // windows rather than the computed ones.
                windowDecodeDuration = ext.epochWindow_real.DecodeDuration;
                bool result = CanDispBlankAfterThisDisplaySet(param.displaySet_prev, windowDecodeDuration, out decodeStartPTS);
                if (result == false)
                {
                    //１Frame へ切上げ
                    int check1 = (int)(param.displaySet_prev.Page.EndTime / m_frameDuration);
                    int check2 = (int)(decodeStartPTS / m_frameDuration);
                    if (check1 == check2)
                    {
                        int rem = (int)(decodeStartPTS % m_frameDuration);
                        decodeStartPTS = decodeStartPTS + (ulong)((int)m_frameDuration - rem);//1 frame へ切り上げ
                    }
                    param.displaySet_prev.Page.EndTime = decodeStartPTS;
                    this.UpdateAsset(param.displaySet_prev.Page);
                }
            }

            // The overload records the display set, its palette, its page and its objects for
            // removal, and takes the display set out of the epoch.
            this.DeleteDisplaySet(epoch, param.displaySet);

            // When the epoch itself was deleted, there is nothing left in it to recheck.
            if (needUpdate == false)
            {
                AuthAppResult updateResult = null;
                if ((updateResult = this.CheckPaletteUpdateInEpoch(param.epochIdx)).IsResultSuccess != true)
                {
                    return updateResult;
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// 指定したディスプレイセットの前のブランクを削除し、パレット切替りを再判定する
        /// </summary>
        private void DeleteBlank_beforeThisDisplaySet(EventRegistParam param)
        {
            param.DeleteBlank_beforeThisDisplaySet();

            CheckPaletteUpdateInDisplaySet(param.displaySet_prev, param.displaySet);
        }


        /// <summary>
        /// 指定したディスプレイセットの後ろのブランクは削除し、それに関連する処理を行う
        /// </summary>
        private void DeleteBlank_afterThisDisplaySet(EventRegistParam param)
        {
            param.DeleteBlank_afterThisDisplaySet();

            PGDisplaySet nextDisplaySet = m_pg.GetNextDisplaySet(param.epochIdx, param.displaySetIdx);
            CheckPaletteUpdateInDisplaySet(param.displaySet, nextDisplaySet);
        }


        /// <summary>
        /// Epoch分割処理。
        /// </summary>
        private AuthAppResult CreateNewEpoch(EventRegistParam param)
        {
            AuthAppResult result = null;

            PGEpoch orgEpoch = (PGEpoch)m_pg.Epochs[param.epochIdx];

            PGEpoch newEpoch = null;

            // The factory creates the epoch asset, and a failure returns before anything is moved.
            if ((result = m_assetFactory.NewPGEpoch(ref newEpoch)).IsResultSuccess != true)
            {
                return result;
            }
            newEpoch.Extension = new PGEpochExtension();

            newEpoch.ParentObjectID = m_pg.ID;
            SortedList origWindowList = new SortedList();

            EpochWindow_ENC targetEpochWindow = new EpochWindow_ENC();

            int movedCount = 0;
            // Removing the display set at the index shifts the rest down, so the index stays fixed
            // until the tail of the epoch has been moved.
            while (param.displaySetIdx < orgEpoch.DisplaySets.Count)
            {
                PGDisplaySet displaySet = (PGDisplaySet)orgEpoch.DisplaySets[param.displaySetIdx];
                displaySet.ParentObjectID = newEpoch.ID;
                UpdateAsset(displaySet);
                newEpoch.DisplaySets.Add(displaySet);
                orgEpoch.DisplaySets.Remove(displaySet);

                // movedCount 0 starts the layout from the first moved display set's objects, and
                // later display sets merge into it.
                targetEpochWindow.CreateEpochWindow(movedCount, displaySet, origWindowList);
                movedCount++;
            }
            // The original epoch is recorded as changed because its display-set list shrank.
            UpdateAsset(orgEpoch);

            // The display set that caused the overflow becomes the start of the new epoch.
            param.displaySet.EpochFlag = EpochFlag.EpochStart;

            for (int i = 0; i < targetEpochWindow.NumberOfWindows; i++)
            {
                Window newWindow = null;
                // One Window asset is created for each computed window rectangle, and its position
                // and size are copied from it.
                if ((result = m_assetFactory.NewWindow(ref newWindow)).IsResultSuccess != true)
                {
                    return result;
                }
                newWindow.ParentObjectID = newEpoch.ID;

                WindowRect rect = (WindowRect)targetEpochWindow[i];
                DisplaySetAdjuster.CopyWindow(newWindow, rect);
                newEpoch.Windows.Add(newWindow);
            }

            // Every object in the new epoch is pointed at the matching new window and recorded as
            // updated.
            m_displaySetAdjuster.SetCompositionObjectWindowRef_EpochDisplaySetAll(targetEpochWindow, newEpoch);
            // Inserted at the next index, so the caller's outer loop reaches the new epoch in its
            // next iteration.
            m_pg.InsertEpoch(param.epochIdx + 1, newEpoch);

			return new AuthAppResult(AuthAppResultCode.Success);
		}


		/// <summary>
		/// エポックの削除。
		/// </summary>
		private void DeleteEpoch(int epochIdx)
		{
			PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
			m_displaySetAdjuster.RemoveEpochInf(epoch);
		
			for( int i = 0; i < epoch.Windows.Count; i++)
			{
                Window window = (Window)epoch.Windows[i];
                this.RemoveAsset(window);
            }

            m_pg.Epochs.Remove(epoch);

            this.RemoveAsset(epoch);
		}
		

		/// <summary>
		/// Records the display set, its palette, its page and each composition object for removal,
		/// takes the display set out of the epoch, and records the epoch as changed.
		/// </summary>
		private void DeleteDisplaySet(PGEpoch epoch , PGDisplaySet displaySet)
		{
			this.RemoveAsset(displaySet);
			//参照PALETTE
			this.RemoveAsset(displaySet.PaletteRef);
			//page
            this.RemoveAsset(displaySet.Page);

            for(int i = 0; i < displaySet.CompositionObject.Count; i++)
			{
                this.RemoveAsset((CompositionObject)displaySet.CompositionObject[i]);
            }

            epoch.DisplaySets.Remove(displaySet);

            this.UpdateAsset(epoch);
		}


        /// <summary>
        /// Duration変更チェック用
        /// </summary>
        private ulong GetPGEndTime()
        {
            ulong endTime = 0;
            endTime = m_pg.EndTime;
            return endTime;
        }

        /// <summary>
        /// 追加・更新・削除したアセットをデータベースに反映する
        /// </summary>
        private AuthAppResult DeterminateAssetChangesForDB()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // When database updates are disabled, nothing is written, and success is returned.
            if (m_noUpdateDB == true)
            {
                return result;
            }

            // Order: new assets first, then updates, then removals, so that updated records can
            // refer to newly added ones.
            if ((result = m_assetFactory.AddAsset()).IsResultSuccess != true)
            {
                return result;
            }

            for (int i = 0; i < m_updatedAssetList.Count; i++)
            {
                IAssetObject asset = (IAssetObject)m_updatedAssetList.GetByIndex(i);
                // Entries are written in sorted-key order of the list, that is, by asset ID.
                if ((result = m_pmng.SetAsset(asset)).IsResultSuccess != true)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_SetAsset", asset.ID);
                    return result;
                }
            }

            for (int i = 0; i < m_removedAssetList.Count; i++)
            {
                IAssetObject asset = (IAssetObject)m_removedAssetList.GetByIndex(i);
                if ((result = m_pmng.RemoveAsset(asset.ID, asset.ObjectType)).IsResultSuccess != true)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_RemoveAsset", asset.ID);
                    return result;
                }
            }
			return result;
		}


		/// <summary>
		/// EndTimeが調整されたディスプレイセットのメッセージ表示を行います。
		/// </summary>
		private void DispEndTimeAdjuetmentMsg()
		{
            // The scan state here only carries the original and adjusted times into the message
            // formatter.
            EventRegistParam param = new EventRegistParam(this, m_pg, m_frameDuration);

			for(int epochIdx = 0 ; epochIdx < m_pg.NumberOfEpochs; epochIdx++)
			{
				PGEpoch epoch = (PGEpoch)m_pg[epochIdx];
				for(int displaySetIdx = 0 ; displaySetIdx < epoch.NumberOfDisplaySets ; displaySetIdx++)
				{
					PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
					PGDisplaySetExtension ext = (PGDisplaySetExtension)displaySet.Extension;

					if( displaySet.Page.EndTime != ext.endTime_orig)
					{
						param.time_orig = ext.endTime_orig;
						param.time_adjusted = displaySet.Page.EndTime;

                        string msg = MessageResourceAccessor.GetMessage("WithSubstitutionOfAppropriateTimeForEndTimeDueToSpecificationOfPTSAndDTS");


                        DispTimeCodeCheckErrMsg(param, epochIdx, displaySetIdx,
                            msg, false, false, true, true);
					}
				}
			}
		}


        /// <summary>
        /// Logs the most specific location it can name: PG, epoch and display set when both
        /// counters are in range, PG and epoch when only the epoch counter is, and otherwise the PG
        /// alone.
        /// </summary>
        private void DisplayRepresentativeErrMsg()
        {
            string epochName = null;
            string displaySetName = null;
            // m_totalEpochCount and m_currentDisplaySet are uint. When they are MaxValue, these
            // range checks fail and the message is less specific.
            if (m_totalEpochCount < m_pg.Epochs.Count)
            {
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[(int)m_totalEpochCount];
                epochName = epoch.Name;
                if (m_currentDisplaySet < epoch.DisplaySets.Count)
                {
                    displaySetName = ((PGDisplaySet)epoch.DisplaySets[(int)m_currentDisplaySet]).Name;
                }
            }

            if (epochName != null && displaySetName != null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGEncodeError_DisplaySet", m_pg.Name, epochName, displaySetName);
                return;
            }

            if (epochName != null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGEncodeError_Epoch", m_pg.Name, epochName);
                return;
            }
            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGEncodeError", m_pg.Name);

        }

        /// <summary>
        /// Builds the message into param.errMsg and param.errDetailMsg, where
        /// ConfirmContinueOrCancel later reads them, and logs it. The discard form wins over the
        /// adjusted form, and the error level wins over warning, which wins over info. The discard
        /// form names the epoch as it was called before any split or relocation.
        /// </summary>
        private void DispTimeCodeCheckErrMsg(EventRegistParam param, int epochIdx, int displaySetIdx,
            string detailMsg, bool isDiscard, bool isError, bool isWarning, bool isAdjusted )
        {
			PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
			PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
			PGDisplaySetExtension ext = (PGDisplaySetExtension)displaySet.Extension;
			// The start time is shown as a timecode string using the PG's frame rate and
			// drop-frame setting.
			string index_area = EncDecCommon.GetStringTimeCode(displaySet.Page.StartTime, m_pg.FrameRate, m_pg.DropFrame);


            string msg;
			if(isDiscard == true)
			{
                string errMsgFmt = "[PG={0} Epoch={1}, DisplaySet={2} StartTime={3}] .";
                msg = String.Format(errMsgFmt, m_pg.Name, ext.epochName_org, displaySet.Name, index_area);
				param.errMsg = String.Format(MessageResourceAccessor.GetMessage("DisplaySetWillBeDiscarded"), msg);
			}
			else if (isAdjusted == true)
			{
                string errMsgFmt = "[PG={0} Epoch={1}, DisplaySet={2} StartTime={3}] .";
                msg = String.Format(errMsgFmt, m_pg.Name, epoch.Name, displaySet.Name, index_area);

                param.errMsg = String.Format(MessageResourceAccessor.GetMessage("EndTimeWasReplaced"), msg,
                    EncDecCommon.GetStringTimeCode(param.time_orig, m_pg.FrameRate, m_pg.DropFrame),
                    EncDecCommon.GetStringTimeCode(param.time_adjusted, m_pg.FrameRate, m_pg.DropFrame));
			}
			else
			{
                string tempStr = string.Format("[Epoch={0}, DisplaySet={1} StartTime={2}] .", epoch.Name, displaySet.Name, index_area);
                param.errMsg = string.Format("{0}", tempStr);
			}
			
			param.errDetailMsg = detailMsg;
			
			if(isError == true)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, param.errMsg + "  " + param.errDetailMsg);
			}
			else if(isWarning == true)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, param.errMsg + "  " + param.errDetailMsg);
			}
			else
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, param.errMsg + "  " + param.errDetailMsg);
			}
		}	


		/// <summary>
		/// Rebuilds the previous stream's last epoch in the two alternating managers, so the first
		/// epoch of this stream can continue from its state. When it finishes, m_prevDisplaySet
		/// holds the previous stream's last display set.
		/// </summary>
		private void SetSegmentConstruction_PrevES()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			PGAsset prevPG = (PGAsset)m_prevESAsset;
			PGEpoch prevEpoch = (PGEpoch)prevPG.Epochs[prevPG.Epochs.Count-1];
			
			InitSegmentManagers();
			for(int j = 0; j < prevEpoch.NumberOfDisplaySets && result.IsResultSuccess == true; j++)
			{
				PGDisplaySet displaySet = (PGDisplaySet)prevEpoch.DisplaySets[j];
				// Only index 0 is built as the epoch start, and the stream counter argument is 0
				// because nothing is written during the replay.
				result = this.CurrentSegmentManager.SetSegmentConstruction(false, (j==0 ? true : false) , 0 , displaySet , m_prevDisplaySet , prevEpoch );
                if (result.IsResultSuccess != true)
                {
                    break;
                }
                if (j == 0)
                {
                    PrevSegmentManager.CopyWDS(CurrentSegmentManager.WDS);
                }
                ChangeCurrentSegmentManager();
				m_prevDisplaySet = displaySet;
			}
			// Failing to rebuild the previous stream's final epoch is thrown rather than returned,
			// so EncodeMain's catch reports it as an internal error.
			if(result.IsResultSuccess != true)
			{
                string reason = string.Format(MessageResourceAccessor.GetMessage("InternalError_PreviousESEncodeError"), prevPG.Name, m_pg.Name);
                throw new QuareTor.Common.Exceptions.InvalidDataException(reason);
			}
            // Window state from the previous stream is reset so that it does not carry into this
            // stream's first epoch.
            m_segmentManager[0].ResetWindow();
            m_segmentManager[1].ResetWindow();
		}
		

		/// <summary>
		/// Builds the video frame grid from base-class timing fields and this PG, hands it to both
		/// segment managers and the AP manager, and initialises it. Only a successful first
		/// initialisation switches the factory to no-update mode when database updates are
		/// disabled.
		/// </summary>
		private AuthAppResult InitVideoFrameGrid()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
					
			// The grid is built only once, so later calls, such as CheckFirstEpoch after an
			// encode, reuse it.
			if(m_videoFrameGrid != null)
			{//２回目以降は、既に設定されている値を返すだけ
				return result;
			}

            m_videoFrameGrid = new VideoFrameGrid_PG(m_videoAsset, m_vesInfo_video, m_presentationStartTime, m_presentationEndTime, this.m_pg, m_videoOffset, m_syncStartPTSOfPlayItem, m_adjustEncodeMode);


			// The grid is handed out before Init, so the managers hold the same instance whether
			// or not Init succeeds.
			m_segmentManager[0].VideoFrameGrid = m_videoFrameGrid;
			m_segmentManager[1].VideoFrameGrid = m_videoFrameGrid;
			if(m_apDisplaySetManager != null)
			{
				m_apDisplaySetManager.VideoFrameGrid = m_videoFrameGrid;
			}

			if( (result = m_videoFrameGrid.Init()).IsResultSuccess != true)
			{
				return result;
			}

			// The factory is put into no-update mode only after the grid initialises successfully.
			if(m_noUpdateDB == true)
			{
				m_assetFactory.NoUpdateDB();
			}

			return result;
		}

		/// <summary>
		/// GUIからのCheckFirstEpochボタンの押下時に実行される。
		/// </summary>
		public AuthAppResult CheckFirstEpoch()
		{
			AuthAppResult result = null;

			if( ( result = InitVideoFrameGrid() ).IsResultSuccess != true)
			{
				return result;
			}

            //パレットの切替わり判定
            if ((result = CheckPaletteUpdate()).IsResultSuccess != true)
            {
                return result;
            }

            //PTMのチェック
            if ((result = CheckFirstEpoch_TimeCode()).IsResultSuccess != true)
			{
				return result;
			}

            return result;

        }

		/// <summary>
		/// Checks the timing of the stream's first two display sets, counted across epochs, using
		/// segment manager 0. The "_Simple" checks only report problems and change no time code.
		/// </summary>
		private AuthAppResult CheckFirstEpoch_TimeCode()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			EventRegistParam param = new EventRegistParam(this, m_pg, m_frameDuration);
			PGSegmentManager segmentManager = m_segmentManager[0];
			param.checkPhase = EventRegistParam.TimeCodeCheckPhase.Adjust;
			param.enableDeleteBeforeBlank = true;

			int displaySetCount = 0;
			// The outer loop also stops once two display sets have been checked, which covers an
			// epoch with a single display set.
			for(param.epochIdx = 0; param.epochIdx < m_pg.NumberOfEpochs && result.IsResultSuccess==true && displaySetCount < 2; param.epochIdx++)
			{
				PGEpoch epoch = (PGEpoch)m_pg[param.epochIdx];

				InitSegmentManagers();
                m_validDisplaySetmanager.Initialyze();
				for(param.displaySetIdx = 0; param.displaySetIdx < epoch.NumberOfDisplaySets && result.IsResultSuccess==true; param.displaySetIdx++)
				{
					param.Clear();

                    ArrayList displaySetList = epoch.DisplaySets;

                    param.displaySet = (PGDisplaySet)displaySetList[param.displaySetIdx];
					PGSegmentManager segmentManager_displaySetCheck = segmentManager;
					result = segmentManager_displaySetCheck.SetSegmentConstruction(false, (param.displaySetIdx==0 ? true : false) , 0 , param.displaySet , param.displaySet_prev , epoch );
					if(result.IsResultSuccess != true)
					{
						break;
					}

                    // A fresh extension is attached here. This path does not go through
                    // CheckPGAsset_BasicParam, so no extension may exist yet.
                    PGDisplaySetExtension ext = new PGDisplaySetExtension();
                    ext.tc.DTS_PCS = segmentManager.GetCS().DTS;
                    ext.tc.PTS_END = segmentManager.END.PTS;
                    param.currentEpochWindowDecodeDuration = segmentManager.WDS.GetDecodeDuration(null);
                    param.displaySet.Extension = ext;


					if( (result = CheckPTSDTS_Simple(param) ).IsResultSuccess != true)
					{
						break;
					}
						
					param.displaySet_prev = param.displaySet;
					// The quick check covers only the first two display sets, counted across
					// epochs.
					if(++displaySetCount == 2)
					{
						break;
					}
                    m_currentDisplaySet++;
				}
			}
			return result;
		}


		/// <summary>
		/// Makes the same decisions as CheckPTSDTS but never changes anything. A blank after the
		/// display set that lacks decode room is an InvalidContinuousPresentation failure, and no
		/// window adjustment, blank removal or relocation is tried.
		/// </summary>
		private AuthAppResult CheckPTSDTS_Simple(EventRegistParam param)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            PGDisplaySet displaySet = param.displaySet;

            ulong PTS_START = m_videoFrameGrid.GetPTS(displaySet.Page.StartTime);

			ulong PTS_PrevPCS = param.GetPTS_PrevPCS(true);

			if(param.IsDispBlankAfterThisDisplaySet == true)
			{
				
				bool canSetTimeCode = true;
                PGDisplaySet CheckSet = param.displaySet;
                ulong CheckSet_outTC = param.currentEpochWindowDecodeDuration;
                ulong newOutTC = 0;
				canSetTimeCode = CanDispBlankAfterThisDisplaySet(CheckSet , CheckSet_outTC , out newOutTC);
				if(canSetTimeCode == false)
				{
                    result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                    return result;
				}
			}
			if(param.displaySet.EpochFlag == EpochFlag.EpochStart || param.displaySet.EpochFlag == EpochFlag.EpochContinue)
			{//epochの最初のdisplaySet
				if(param.displaySet_prev != null)
				{//最初のDisplaySetでなければ
					result = CheckPTSDTS_EpochStart_Simple(param, PTS_START, PTS_PrevPCS);
				}
			}
			else
			{
				result = CheckPTSDTS_WithoutEpochStart_Simple(param , PTS_START , PTS_PrevPCS);
			}
			return result;
		}
		

		/// <summary>
		/// Fails when the PCS decode starts before the previous PCS presentation, with no attempt
		/// to repair it.
		/// </summary>
		private AuthAppResult CheckPTSDTS_EpochStart_Simple(EventRegistParam param, ulong PTS_PCS, ulong PTS_PrevPCS)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			PGDisplaySetExtension ext = (PGDisplaySetExtension)param.displaySet.Extension;
			PGDisplaySetExtension.TimeCodeInf tc = ext.tc;
			if ( tc.DTS_PCS < PTS_PrevPCS)
			{
				result.Code = AuthAppResultCode.InvalidContinuousPresentation;
			}
			return result;
		}
		
		/// <summary>
		/// Applies the same spacing and overlap rules as CheckPTSDTS_WithoutEpochStart, returning
		/// InvalidContinuousPresentation where the full check would adjust or report.
		/// </summary>
		private AuthAppResult CheckPTSDTS_WithoutEpochStart_Simple(EventRegistParam param, ulong PTS_PCS, ulong PTS_PrevPCS)
		{
			ulong intervalTime = 0;
            PGDisplaySet displaySet = param.displaySet;
			PGDisplaySetExtension.TimeCodeInf tc = ((PGDisplaySetExtension)param.displaySet.Extension).tc;
			PGDisplaySetExtension.TimeCodeInf prev_tc = ((PGDisplaySetExtension)param.displaySet_prev.Extension).tc;
			if (displaySet.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
			{
				intervalTime = param.frameDuration;
			}
			else
			{
                intervalTime = param.currentEpochWindowDecodeDuration;
			}

			if (PTS_PrevPCS + intervalTime > PTS_PCS)
			{
				return new AuthAppResult(AuthAppResultCode.InvalidContinuousPresentation);
			}
			
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			
			if(param.IsDispBlankBeforeThisDisplaySet== false)
			{
				if( prev_tc.PTS_END > tc.DTS_PCS)
				{
					result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                }
			}
			else
			{
                ulong prev_startPTS = m_videoFrameGrid.GetPTS(param.displaySet_prev.Page.EndTime) - param.currentEpochWindowDecodeDuration;
                if (prev_startPTS > tc.DTS_PCS)
                {
                    result.Code = AuthAppResultCode.InvalidContinuousPresentation;
                }
			}
			return result;
		}


        /// <summary>
        /// Per-display-set working data, attached as the display set's Extension during validation
        /// and cast back by every later check.
        /// </summary>
        public class PGDisplaySetExtension
        {
            /// <summary>
            /// Segment timing of one build. DTS_PCS is the PCS decode time and PTS_END is the END
            /// segment presentation time. endTime is filled only in the backup copy, for the page
            /// EndTime.
            /// </summary>
            public class TimeCodeInf
            {
                public ulong endTime = 0;
                public ulong DTS_PCS = 0;
                public ulong PTS_END = 0;

                public void Copy(TimeCodeInf src)
                {
                    endTime = src.endTime;
                    DTS_PCS = src.DTS_PCS;
                    PTS_END = src.PTS_END;
                }
            }
            /// <summary>
            /// Set when a build exceeded the object limit, either at a split or in a failed
            /// relocation trial. CheckPTSDTS_EpochStart then picks the matching message and skips
            /// relocation.
            /// </summary>
            public bool numberOfMaxODSError = false;
            public TimeCodeInf tc = new TimeCodeInf();
            /// <summary>
            /// Filled by SaveTC and copied back by RestoreTC around a relocation trial.
            /// </summary>
            public TimeCodeInf tc_backup = new TimeCodeInf();
            public string epochName_org = null;
            public ulong endTime_orig = 0;
        }


        /// <summary>
        /// Per-epoch working data. The adjusted layout is computed from the composition objects,
        /// and the real layout is taken from the Window assets the objects reference. Both are set
        /// by SetAdjustedWindow and cleared by RemoveEpochInf.
        /// </summary>
        public class PGEpochExtension
        {
            public EpochWindow_ENC epochWindow_adjusted = null;
            public EpochWindow_ENC epochWindow_real = null;
        }


        /// <summary>
        /// The state of one time-code scan position, shared by the checks. It holds the indices,
        /// the current and previous display sets, the phase, the requests raised by the checks, and
        /// the message text.
        /// </summary>
        public class EventRegistParam
        {
            /// <summary>
            /// TimeCode
            /// </summary>
            public enum TimeCodeCheckPhase
            {
                Init = -1,
                Adjust,
                MargeCheck,
            }

            private PGEncoder parent = null;
            public PGAsset pg = null;
            public TimeCodeCheckPhase checkPhase = TimeCodeCheckPhase.Init;
            public int epochIdx = 0;
            public int displaySetIdx = 0;
            public PGDisplaySet displaySet = null;
            public PGDisplaySet displaySet_prev = null;

            /// <summary>
            /// When false, a blank before the display set is never removed by the checks, even when
            /// it is what causes the conflict.
            /// </summary>
            public bool enableDeleteBeforeBlank = false;

            /// <summary>
            /// Requests raised by a check and acted on by CheckPGAsset_Adjust. Clear resets both
            /// before each display set.
            /// </summary>
            public bool isNeedWindowAdjust = false;
            public bool isNeedRelocateDisplaySet = false;
            public ulong currentEpochWindowDecodeDuration = 0;

            public int numberOfDeletedEvent = 0;
            /// <summary>
            /// True while a relocation trial's merged windows are in place and not yet committed or
            /// restored.
            /// </summary>
            public bool windowMarged = false;

            public string errMsg = null;
            public string errDetailMsg = null;
            public ulong frameDuration = 0;

            public ulong time_orig = 0;
            public ulong time_adjusted = 0;

            public EventRegistParam(PGEncoder parent_in , PGAsset pg_in , ulong frameDurtaion_in)
            {
                this.parent = parent_in;
                this.pg = pg_in;
                this.frameDuration = frameDurtaion_in;

            }
            /// <summary>
            /// Clears only the per-display-set fields. The indices, the predecessor, the phase, the
            /// frame duration and windowMarged survive across display sets.
            /// </summary>
            public void Clear()
            {
                this.displaySet = null;
                this.currentEpochWindowDecodeDuration = 0;
                this.isNeedWindowAdjust = false;
                this.isNeedRelocateDisplaySet = false;
            }


            /// <summary>
            /// Both blank queries go to the PG with the current indices, so the indices must point
            /// at the current display set before either is read.
            /// </summary>
            public bool IsDispBlankBeforeThisDisplaySet
            {
                get { return pg.IsDispBlank_beforeThisDisplaySet(epochIdx, displaySetIdx); }
            }

            public bool IsDispBlankAfterThisDisplaySet
            {
                get { return pg.IsDispBlank_afterThisDisplaySet(epochIdx, displaySetIdx); }
            }

            /// <summary>
            /// True only when both indices point at the final display set of the PG's final epoch.
            /// </summary>
            public bool IsLastDisplaySet
            {
                get
                {
                    bool check = false;
                    if (pg.Epochs.Count - 1 == epochIdx)
                    {
                        PGEpoch checkEpoch = (PGEpoch)pg.Epochs[epochIdx];
                        if (checkEpoch.DisplaySets.Count - 1 == displaySetIdx)
                        {
                            check = true;
                        }
                    }
                    return check;
                }
            }

            /// <summary>
            /// The result is 0 for the very first display set. Otherwise the previous PCS is taken
            /// at the previous display set's start when the two are contiguous (or when blanks are
            /// ignored), and at its end when a blank follows it. The time is then aligned to the
            /// frame grid.
            /// </summary>
            public ulong GetPTS_PrevPCS(bool containBlank)
            {
                if (epochIdx == 0 && displaySetIdx == 0)
                {
                    return 0;
                }

                ulong Time_PrevPCS = 0;
                if (containBlank == false)
                {
                    Time_PrevPCS = displaySet_prev.Page.StartTime;
                }
                else if (displaySet_prev.Page.EndTime == displaySet.Page.StartTime)
                {
                    Time_PrevPCS = displaySet_prev.Page.StartTime;
                }
                else
                {
                    Time_PrevPCS = displaySet_prev.Page.EndTime;
                }

                //グリッド化する
                Time_PrevPCS = this.parent.VideoFrameGrid.GetPTS(Time_PrevPCS);
                return Time_PrevPCS;
            }

            public PGDisplaySet GetLastDisplaySetInEpoch()
            {
                PGEpoch epoch = (PGEpoch) pg.Epochs[epochIdx];
                return (PGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count - 1];
            }

            public void DeleteBlank_afterThisDisplaySet()
            {
                // The PG removes the blank and returns the EndTime before and after the change,
                // and this display set's page is recorded as updated.
                pg.DeleteBlank_afterThisDisplaySet(epochIdx, displaySetIdx, out time_orig, out time_adjusted);
                parent.UpdateAsset(displaySet.Page);
            }


            /// <summary>
            /// 指定したディスプレイセットの前のブランクを削除します
            /// </summary>
            public void DeleteBlank_beforeThisDisplaySet()
            {
                PGDisplaySet prevDisplaySet = null;
                // The PG also returns the previous display set, whose page carries the blank's
                // timing and is recorded as updated.
                pg.DeleteBlank_beforeThisDisplaySet(epochIdx, displaySetIdx, out prevDisplaySet, out time_orig, out time_adjusted);
                parent.UpdateAsset(prevDisplaySet.Page);
            }
        }

        /// <summary>
        /// Manages the window layout of the epoch under scan. It can shrink stored windows to the
        /// area the composition objects need, merge a candidate display set's windows into the
        /// previous epoch, and move display sets between epochs. Window changes wait in its own
        /// lists until DeterminateEpochWindow hands them to the encoder or RestoreEpochWindow
        /// discards them.
        /// </summary>
        public class DisplaySetAdjuster
        {
            /// <summary>
            /// True when the windows computed from the composition objects cover less area than the
            /// stored windows. It is recomputed each time EpochChanged sets a new epoch.
            /// </summary>
            public bool IsWindowAdjustable
            {
                get
                {
                    if (m_isWindowAdjustEffective)
                    {
                        return true;
                    }
                    return false;
                }
            }

            private PGEncoder m_parent = null;
            private PGAsset m_pg = null;
            private bool m_isWindowAdjustEffective = false;
            private PGEpoch m_currentEpoch = null;
            private PGDisplaySet m_currentDisplaySet = null;
            private AssetFactory m_assetFactory = null;


            private SortedList m_updatedAssetList = null;
            private SortedList m_addedAssetList = null;
            private SortedList m_removedAssetList = null;

            /// <summary>
            /// A single snapshot of the layout from before a merge. A second MargeEpochWindow call
            /// before a restore overwrites the first snapshot.
            /// </summary>
            private EpochWindow_ENC m_beforeMargeEpochWindow_real = null;
            private EpochWindow_ENC m_beforeMargeEpochWindow_adjusted = null;

            public DisplaySetAdjuster(PGEncoder parent, AssetFactory assetFactory, PGAsset pg)
            {
                m_parent = parent;
                m_pg = pg;
                m_assetFactory = assetFactory;
                m_beforeMargeEpochWindow_real = new EpochWindow_ENC();
                m_beforeMargeEpochWindow_adjusted = new EpochWindow_ENC();

                m_addedAssetList = new SortedList();
                m_updatedAssetList = new SortedList();
                m_removedAssetList = new SortedList();
            }
            public void Dispose()
            {
                m_beforeMargeEpochWindow_real = null;
                m_beforeMargeEpochWindow_adjusted = null;
            }

            /// <summary>
            /// Makes the epoch current, clears adjustability, and recomputes both layouts for it.
            /// </summary>
            public void EpochChanged(PGEpoch epoch)
            {
                m_currentEpoch = epoch;
                m_isWindowAdjustEffective = false;
                this.SetAdjustedWindow();
            }

            /// <summary>
            /// Drops both layouts from the epoch's extension and forgets the current epoch, so a
            /// rescan must call EpochChanged before using them.
            /// </summary>
            public void RemoveEpochInf(PGEpoch epoch)
            {
                PGEpochExtension ext = (PGEpochExtension)epoch.Extension;
                ext.epochWindow_adjusted = null;
                ext.epochWindow_real = null;
                m_currentEpoch = null;
            }

            public void DisplaySetChanged(PGDisplaySet displaySet)
            {
                this.m_currentDisplaySet = displaySet;
            }

            /// <summary>
            /// Writes the adjusted layout into the epoch's Window assets. When the counts match,
            /// windows are matched by index. Otherwise the first window is updated and a second one
            /// is either dropped or created. Every object is then pointed at its window, and the
            /// real layout is made to equal the adjusted one.
            /// </summary>
            public AuthAppResult AdjustEpochWindow(PGEpoch epoch)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

                PGEpochExtension ext = (PGEpochExtension)epoch.Extension;
                EpochWindow_ENC epochWindow_adjusted = ext.epochWindow_adjusted;
                EpochWindow_ENC epochWindow_real = ext.epochWindow_real;
                if (epoch.Windows.Count == epochWindow_adjusted.NumberOfWindows)
                {
                    for (int i = 0; i < epoch.Windows.Count; i++)
                    {
                        Window window = (Window)epoch.Windows[i];
                        WindowRect rect = epochWindow_adjusted[i];
                        this.DispAdjustWindowMsg(window, rect, epoch);
                        CopyWindow(window, rect);
                        // Linking the rectangle to its asset lets GetCompositionWindowRect hand
                        // back the stored window for each object.
                        rect.WindowAsset = window;
                        // Recorded in the adjuster's pending list, not the encoder's, so a restore
                        // can discard it.
                        this.UpdateAsset(window);
                    }
                }
                else
                {
                    // For example, one stored window and two computed windows update the stored
                    // window from the first rectangle and create a new window from the second.
                    Window window1 = (Window)epoch.Windows[0];
                    this.DispAdjustWindowMsg(window1, epochWindow_adjusted[0], epoch);
                    CopyWindow(window1, epochWindow_adjusted[0]);
                    epochWindow_adjusted[0].WindowAsset = window1;
                    this.UpdateAsset(window1);

                    // When going from two stored windows to one computed window, the extra window
                    // is dropped. Any other mismatch in count creates a second window.
                    if (epoch.Windows.Count == 2 && epochWindow_adjusted.NumberOfWindows == 1)
                    {
                        Window window2 = (Window)epoch.Windows[1];
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "WindowWasRemoved", window2.Name, epoch.Name);
                        epoch.Windows.Remove(window2);
                        RemoveAsset(window2);
                    }
                    else
                    {
                        Window newWindow = null;
                        // The new window is recorded as added, so CancelAssets can cancel it in
                        // the factory if the merge is rolled back.
                        if ((result = NewWindow(ref newWindow)).IsResultSuccess != true)
                        {
                            return result;
                        }
                        CopyWindow(newWindow, epochWindow_adjusted[1]);
                        newWindow.ParentObjectID = epoch.ID;
                        epoch.AddWindow(newWindow);
                        epochWindow_adjusted[1].WindowAsset = newWindow;
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "NewWindowWasCreatedInTheEpoch", epoch.Name);
                    }
                    this.UpdateAsset(epoch);
                }
                this.SetCompositionObjectWindowRef_EpochDisplaySetAll(epochWindow_adjusted, epoch);
                // After adjustment, the real window layout matches the adjusted one, so both
                // describe the same windows from now on.
                epochWindow_real.Copy(epochWindow_adjusted);

                return result;
            }

            /// <summary>
            /// Points every composition object in the epoch at the window that contains its
            /// top-left position, recording each object in the encoder's update list.
            /// </summary>
            public void SetCompositionObjectWindowRef_EpochDisplaySetAll(EpochWindow_ENC epochWindow, PGEpoch epoch)
            {
                for (int i = 0; i < epoch.NumberOfDisplaySets; i++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[i];
                    SetCompositionObjectWindowRef(epochWindow, displaySet, true);
                }
            }

            /// <summary>
            /// With isUpdate false, the references change in memory only and no update is recorded.
            /// </summary>
            public void SetCompositionObjectWindowRef(EpochWindow_ENC epochWindow, PGDisplaySet displaySet, bool isUpdate)
            {
                for (int i = 0; i < displaySet.CompositionObject.Count; i++)
                {
                    CompositionObject compObj = (CompositionObject)displaySet.CompositionObject[i];
                    WindowRect winRect = epochWindow.GetCompositionWindowRect(compObj);
                    compObj.WindowRef = winRect.WindowAsset;
                    if ( isUpdate == true )
                    {
                        m_parent.UpdateAsset(compObj);
                    }
                }
            }


            /// <summary>
            /// The stored rectangle is read, its four fields are overwritten from the computed one,
            /// and it is assigned back to WindowRectDB so the change goes through the property
            /// setter.
            /// </summary>
            public static void CopyWindow(Window dst, WindowRect src)
            {
                AWindow window = dst.WindowRectDB;
                window.HorizontalPosition = src.X;
                window.VerticalPosition = src.Y;
                window.Width = src.Width;
                window.Height = src.Height;
                dst.WindowRectDB = window;
            }

            /// <summary>
            /// Builds the adjusted layout from every display set of the current epoch, where the
            /// first initialises it and the rest merge into it. The real layout is built from the
            /// distinct Window assets the objects reference, ordered by window ID. Adjustment is
            /// marked effective only when the adjusted area is smaller.
            /// </summary>
            private void SetAdjustedWindow()
            {
                SortedList origWindowList = new SortedList();

                PGEpochExtension ext = (PGEpochExtension)m_currentEpoch.Extension;
                ext.epochWindow_adjusted = new EpochWindow_ENC();

                for (int i = 0; i < m_currentEpoch.DisplaySets.Count; i++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)m_currentEpoch.DisplaySets[i];
                    ext.epochWindow_adjusted.CreateEpochWindow(i, displaySet, origWindowList);
                }

                ext.epochWindow_real = new EpochWindow_ENC();
                for (int i = 0; i < origWindowList.Count; i++)
                {
                    Window win = (Window)origWindowList.GetByIndex(i);
                    WindowRect wRect = new WindowRect(win.WindowRectDB.HorizontalPosition, win.WindowRectDB.VerticalPosition, win.WindowRectDB.Width, win.WindowRectDB.Height);
                    wRect.WindowAsset = win;
                    ext.epochWindow_real.AddWindowRect(wRect);
                }

                // Adjustment is worthwhile only when the windows derived from the composition
                // objects cover less area than the windows currently stored.
                if (ext.epochWindow_adjusted.GetWindowSize() < ext.epochWindow_real.GetWindowSize())
                {
                    m_isWindowAdjustEffective = true;
                }
                else
                {
                    m_isWindowAdjustEffective = false;
                }
            }

            /// <summary>
            /// Saves both layouts, widens the adjusted layout with the display set's object
            /// rectangles, and applies the result to the epoch's windows through AdjustEpochWindow.
            /// </summary>
            public AuthAppResult MargeEpochWindow(int epochIdx, PGDisplaySet displaySet)
            {
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
                PGEpochExtension ext = (PGEpochExtension)epoch.Extension;

                // A copy of the layout is taken before merging so that RestoreEpochWindow can
                // return to it.
                m_beforeMargeEpochWindow_adjusted.Copy(ext.epochWindow_adjusted);
                m_beforeMargeEpochWindow_real.Copy(ext.epochWindow_real);

                ext.epochWindow_adjusted.MargeEpochWindow(epochIdx, displaySet);

                return this.AdjustEpochWindow(epoch);
            }

            /// <summary>
            /// Committing a merge or adjustment only hands the pending window changes to the
            /// encoder. The window assets were already modified in memory.
            /// </summary>
            public void DeterminateEpochWindow()
            {
                DeterminateAssets();
            }

            /// <summary>
            /// Undoes a merge. It cancels newly created windows and drops pending changes, copies
            /// both snapshots back, rebuilds the epoch's window list from the real layout's linked
            /// assets, and points every object back at them.
            /// </summary>
            public void RestoreEpochWindow( int epochIdx)
            {
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
                PGEpochExtension ext = (PGEpochExtension)epoch.Extension;



                // Windows created during the failed merge are cancelled in the factory, and
                // pending updates and removals are discarded.
                CancelAssets();
                ext.epochWindow_adjusted.Copy( m_beforeMargeEpochWindow_adjusted);
                ext.epochWindow_real.Copy( m_beforeMargeEpochWindow_real );

                // The list is rebuilt from the snapshot, so a window created during the merge
                // drops out of it, and a removed one comes back through its linked asset.
                epoch.Windows.Clear();
                for( int i = 0; i < ext.epochWindow_real.NumberOfWindows; i ++ )
                {
                    WindowRect rect = ext.epochWindow_real[i];
                    Window window = rect.WindowAsset;
                    CopyWindow(window, rect);
                    epoch.Windows.Add(window);
                }
                SetCompositionObjectWindowRef_EpochDisplaySetAll( ext.epochWindow_real , epoch );
            }

            /// <summary>
            /// Copies each display set's segment times and page EndTime into its backup, because
            /// the trial rebuild overwrites both.
            /// </summary>
            public void SaveTC(int epochIdx)
            {
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
                for (int i = 0; i < epoch.DisplaySets.Count; i++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[i];
                    PGDisplaySetExtension.TimeCodeInf src = ((PGDisplaySetExtension)displaySet.Extension).tc;
                    PGDisplaySetExtension.TimeCodeInf dst = ((PGDisplaySetExtension)displaySet.Extension).tc_backup;
                    dst.Copy(src);
                    // The page EndTime is saved together with the segment times because the
                    // adjustment can change it.
                    dst.endTime = displaySet.Page.EndTime;
                }
            }
            /// <summary>
            /// Copies the backup back into the time codes and restores each page EndTime, for every
            /// display set now in the epoch.
            /// </summary>
            public void RestoreTC(int epochIdx)
            {
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[epochIdx];
                for (int i = 0; i < epoch.DisplaySets.Count; i++)
                {
                    PGDisplaySet displaySet = (PGDisplaySet)epoch.DisplaySets[i];
                    PGDisplaySetExtension.TimeCodeInf tc = ((PGDisplaySetExtension)displaySet.Extension).tc;
                    PGDisplaySetExtension.TimeCodeInf tc_back = ((PGDisplaySetExtension)displaySet.Extension).tc_backup;
                    tc.Copy(tc_back);
                    displaySet.Page.EndTime = tc_back.endTime;
                }
            }

            /// <summary>
            /// Moves an EpochStart display set to the end of the previous epoch as EpochContinue,
            /// together with the palette-only updates that follow it. The first following display
            /// set that is not a palette-only update becomes the new epoch start. When every
            /// display set moved, the emptied epoch is removed.
            /// </summary>
            public void RelocateDisplaySet(EventRegistParam param)
            {
                if (param.displaySet.EpochFlag != EpochFlag.EpochStart)
                {
                    return;
                }
                string detailMsg = null;
                PGEpoch prev_epoch = (PGEpoch)m_pg.Epochs[param.epochIdx - 1];
                PGEpoch epoch = (PGEpoch)m_pg.Epochs[param.epochIdx];
                param.displaySet.EpochFlag = EpochFlag.EpochContinue;
                param.displaySet.ParentObjectID = prev_epoch.ID;
                // The display set is added to the previous epoch here. It is taken out of its old
                // epoch only in the branch below that keeps that epoch.
                prev_epoch.DisplaySets.Add(param.displaySet);

                this.m_parent.UpdateAsset(param.displaySet);
                this.m_parent.UpdateAsset(prev_epoch);

                detailMsg = MessageResourceAccessor.GetMessage("DisplaySetWasRelocatedToPreviousEpoch");
                m_parent.DispTimeCodeCheckErrMsg(param, param.epochIdx, param.displaySetIdx, detailMsg, false, false, false, false);

                ArrayList relocateDisplaySetList = new ArrayList();
                bool removeEpoch = true;
                // Display sets that follow and are palette-only updates move along with the
                // relocated display set. The first one that is not becomes the new epoch start,
                // and the epoch stays.
                for (int i = param.displaySetIdx + 1; i < epoch.DisplaySets.Count; i++)
                {
                    PGDisplaySet targetDisplaySet = (PGDisplaySet)epoch.DisplaySets[i];
                    // Every following display set up to the break is recorded as changed, whether
                    // it moves or becomes the new epoch start.
                    m_parent.UpdateAsset(targetDisplaySet);
                    if (targetDisplaySet.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
                    {
                        relocateDisplaySetList.Add(targetDisplaySet);
                        prev_epoch.DisplaySets.Add(targetDisplaySet);
                        targetDisplaySet.ParentObjectID = prev_epoch.ID;
                        detailMsg = MessageResourceAccessor.GetMessage("DisplaySetWasRelocatedToPreviousEpoch");
                        m_parent.DispTimeCodeCheckErrMsg(param, param.epochIdx, i, detailMsg, false, false, false, false);
                    }
                    else
                    {
                        detailMsg = MessageResourceAccessor.GetMessage("CompositionStateWasChangedToEpochStart");
                        m_parent.DispTimeCodeCheckErrMsg(param, param.epochIdx, i, detailMsg, false, false, false, false);

                        targetDisplaySet.EpochFlag = EpochFlag.EpochStart;
                        removeEpoch = false;
                        break;
                    }
                }
                PGEpochExtension ext = (PGEpochExtension)prev_epoch.Extension;
                // Points every object of the receiving epoch at its real windows, which the merge
                // has already widened to cover the moved display sets.
                SetCompositionObjectWindowRef_EpochDisplaySetAll(ext.epochWindow_real, prev_epoch);

                // If every display set moved, the now-empty epoch and its window information are
                // removed.
                if (removeEpoch)
                {
                    m_pg.Epochs.Remove(epoch);
                    this.m_parent.RemoveAsset(epoch);
                    this.RemoveEpochInf(epoch);
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "ThisEpochWasRemoved", epoch.Name);
                }
                else
                {
                    epoch.DisplaySets.Remove(param.displaySet);
                    foreach (PGDisplaySet targetDisplaySet in relocateDisplaySetList)
                    {
                        epoch.DisplaySets.Remove(targetDisplaySet);
                    }
                    this.m_parent.UpdateAsset(epoch);
                }
                return;
            }

            /// <summary>
            /// Logs an info entry only when the new rectangle differs from the stored window in
            /// position or size.
            /// </summary>
            private void DispAdjustWindowMsg(Window orgWindow, WindowRect newWindow, PGEpoch epoch)
            {
                AWindow window = orgWindow.WindowRectDB;
                if (window.HorizontalPosition != newWindow.X ||
                    window.VerticalPosition != newWindow.Y ||
                    window.Width != newWindow.Width ||
                    window.Height != newWindow.Height)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "WindowSizeAndPositionWasAdjusted", epoch.Name, orgWindow.Name);
                }
                return;
            }


            /// <summary>
            /// Pending changes are passed to the encoder's own lists, which are what is written to
            /// the database at the end.
            /// </summary>
            private void DeterminateAssets()
            {
                // The encoder's RemoveAsset also cancels each removed window in the factory and
                // drops any pending update for it.
                for (int i = 0; i < m_updatedAssetList.Count; i++)
                {
                    IAssetObject asset = (IAssetObject)m_updatedAssetList.GetByIndex(i);
                    m_parent.UpdateAsset(asset);
                }
                for (int i = 0; i < m_removedAssetList.Count; i++)
                {
                    IAssetObject asset = (IAssetObject)m_removedAssetList.GetByIndex(i);
                    m_parent.RemoveAsset(asset);

                }
                m_updatedAssetList.Clear();
                m_removedAssetList.Clear();
                // Added windows need no separate hand-over, because they are already in the
                // factory and are linked to their epoch.
                m_addedAssetList.Clear();
            }

            /// <summary>
            /// Cancels every window created since the last commit and drops all pending updates and
            /// removals.
            /// </summary>
            private void CancelAssets()
            {
                for (int i = 0; i < m_addedAssetList.Count; i++)
                {
                    IAssetObject asset = (IAssetObject)m_addedAssetList.GetByIndex(i);
                    m_assetFactory.CancelAsset(asset);
                }
                m_updatedAssetList.Clear();
                m_removedAssetList.Clear();
                m_addedAssetList.Clear();
            }

            /// <summary>
            /// Creates a window through the factory and records it as added, keyed by its new ID.
            /// </summary>
            private AuthAppResult NewWindow(ref Window window)
            {
                AuthAppResult result = null;
                if ((result = m_assetFactory.NewWindow(ref window)).IsResultSuccess != true)
                {
                    return result;
                }
                m_addedAssetList.Add(window.ID, window);
                return result;
            }

            private void UpdateAsset(IAssetObject asset)
            {
                if (m_updatedAssetList.Contains(asset.ID) == false)
                {
                    m_updatedAssetList.Add(asset.ID, asset);
                }
            }


            /// <summary>
            /// Unlike the encoder's RemoveAsset, this only records the asset. The factory cancel
            /// and update-list cleanup happen when DeterminateAssets passes the asset on.
            /// </summary>
            private void RemoveAsset(IAssetObject asset)
            {
                if (m_removedAssetList.Contains(asset.ID) == false)
                {
                    m_removedAssetList.Add(asset.ID, asset);
                }
            }
        }

        /// <summary>
        /// A window layout held as a list of window rectangles in the base EpochWindow, with a
        /// decode duration derived from the total window area.
        /// </summary>
        public class EpochWindow_ENC : EpochWindow
        {
            public ulong DecodeDuration
            {
                get
                {
                    // The result is cached once it is non-zero. A zero-area or empty window list
                    // gives 0 and is recomputed on every read.
                    if (m_decodeDuration == 0)
                    {
                        double product = 0;
                        for (int i = 0; i < m_windows.Count; i++)
                        {
                            WindowRect window = (WindowRect)m_windows[i];
                            // Each window adds 720000 × width × height, and the total is divided
                            // by 256,000,000 and rounded up. For example, a single 1920×1080
                            // window gives 720000 × 2073600 / 256000000 = 5832. Two 100×100
                            // windows give 14,400,000,000 / 256,000,000 = 56.25, which rounds up
                            // to 57.
                            product += (double)((double)720000 * window.Width * window.Height);
                        }

                        m_decodeDuration = (UInt64)System.Math.Ceiling(product / (256 * 1000000));
                    }
                    return m_decodeDuration;
                }

            }


            /// <summary>
            /// Cache for DecodeDuration. It stays 0, and is recomputed on each read, until a
            /// non-zero value is computed.
            /// </summary>
            private ulong m_decodeDuration = 0;

            public EpochWindow_ENC()
            {
            }



            /// <summary>
            /// Adds a display set's object rectangles to the layout. The first display set's
            /// rectangles become windows directly, and later ones merge into the existing windows.
            /// The window assets the objects reference are collected by ID, so each is listed once.
            /// </summary>
            public void CreateEpochWindow(int displaySetIdx, PGDisplaySet displaySet, SortedList origWindowList)
            {
                for (int i = 0; i < displaySet.CompositionObject.Count; i++)
                {
                    CompositionObject compObj = (CompositionObject)displaySet.CompositionObject[i];
                    WindowRect rect = CreateCompositionWindowRect(compObj);
                    if (displaySetIdx == 0)
                    {
                        m_windows.Add(rect);
                    }
                    else
                    {
                        MargeEpochWindow(rect);
                    }

                    if (compObj.WindowRef != null && origWindowList.Contains(compObj.WindowRef.ID) == false)
                    {
                        origWindowList.Add(compObj.WindowRef.ID, compObj.WindowRef);
                    }
                }
            }


            /// <summary>
            /// Merges each object rectangle of the display set into the layout and reports whether
            /// the total area grew.
            /// </summary>
            public bool MargeEpochWindow(int epochIdx, PGDisplaySet displaySet)
            {
                bool ret = false;

                ret = false;
                int prevWindowSize = GetWindowSize();

                for (int i = 0; i < displaySet.CompositionObject.Count; i++)
                {
                    CompositionObject compObj = (CompositionObject)displaySet.CompositionObject[i];
                    WindowRect inputRect = CreateCompositionWindowRect(compObj);
                    MargeEpochWindow(inputRect);
                }

                int newWindowSize = GetWindowSize();
                // True only when merging made the total window area grow.
                if (newWindowSize > prevWindowSize)
                {
                    ret = true;
                }
                return ret;
            }

            /// <summary>
            /// Sums the Size of every rectangle. An empty layout gives 0.
            /// </summary>
            public int GetWindowSize()
            {
                int size = 0;
                for (int i = 0; i < m_windows.Count; i++)
                {
                    WindowRect rect = (WindowRect)m_windows[i];
                    size += rect.Size;
                }
                return size;
            }

            /// <summary>
            /// For example, a 400×100 image at 200,900 gives 200,900 of 400×100, while the same
            /// object with a 300×80 crop gives 200,900 of 300×80.
            /// </summary>
            public WindowRect CreateCompositionWindowRect(CompositionObject compObj)
            {
                WindowRect rect = null;
                // The object's window is its cropped size when cropping is on, and the full image
                // size otherwise.
                if (compObj.ObjectCroppingFlag == false)
                {
                    rect = new WindowRect(compObj.CompositionPosition.HorizontalPosition, compObj.CompositionPosition.VerticalPosition, (ushort)compObj.ObjectRef.Width, (ushort)compObj.ObjectRef.Height);
                }
                else
                {
                    rect = new WindowRect(compObj.CompositionPosition.HorizontalPosition, compObj.CompositionPosition.VerticalPosition, compObj.CroppingRect.Width, compObj.CroppingRect.Height);
                }
                return rect;
            }

            /// <summary>
            /// Returns the first window that contains the object's top-left position. Rectangles
            /// are scanned in list order, so with overlapping windows the earlier one wins.
            /// </summary>
            public WindowRect GetCompositionWindowRect(CompositionObject compObj)
            {
                WindowRect rect = null;
                for (int i = 0; i < m_windows.Count; i++)
                {
                    WindowRect window = (WindowRect)m_windows[i];
                    // Bounds are inclusive: a window at X 100 with width 50 covers X 100 to 149.
                    // The lookup goes by the object's top-left position only, and returns null
                    // when no window contains it.
                    if (window.X <= compObj.CompositionPosition.HorizontalPosition)
                    {
                        if (compObj.CompositionPosition.HorizontalPosition <= window.X + window.Width - 1)
                        {
                            if (window.Y <= compObj.CompositionPosition.VerticalPosition)
                            {
                                if (compObj.CompositionPosition.VerticalPosition <= window.Y + window.Height - 1)
                                {
                                    rect = window;
                                    break;
                                }
                            }
                        }
                    }
                }
                return rect;
            }
        }
	}
}
