/*
 * Checks an IG asset tree and encodes it into an ES file and a MUI file. The tree runs from epochs
 * to display sets, pages, effect sequences and button overlap groups, buttons, and finally still
 * images. Encode runs a fixed chain of steps: video frame grid setup, a check of the continuing
 * ES, a check that still images exist and are not virtual (which also queues missing hashes), hash
 * computation, swapping PNGs for matching ODS assets, a structural and timing check, and then the
 * encode itself. Both the check and the encode walk the tree with two segment managers that take
 * turns per display set, and these share one ODS manager and one PDS manager. When a previous ES
 * asset is set, its last epoch primes the segment managers first. The counters m_totalEpochCount
 * and m_currentDisplaySet track the current position so that DisplayRepresentativeErrMsg can name
 * the failing epoch and display set.
 */
using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library;
using QuareTor.Library.ODS;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;

namespace QuareTor.Library.EncDec{
	/// <summary>
	/// Encoder for an IG asset; most state (file handles, counters, previous and next ES, m_pmng,
	/// m_noUpdateDB) lives in the Encoder base class and is driven from here.
	/// </summary>
	public class IGEncoder : Encoder{

		private IGAsset m_ig                  = null;
		/// <summary>
		/// Two segment managers in slots 0 and 1; the check and encode loops call
		/// ChangeCurrentSegmentManager after every display set, and all of them share the ODS and
		/// PDS managers below.
		/// </summary>
		private IGSegmentManager[] m_segmentManager = null;

		private ODSManager_IG m_odsManager    = null;
		private PDSManager_IG m_pdsManager    = null;

		/// <summary>
		/// Exists only when the IG has a nonzero APInterval and the first display set of the first
		/// epoch is Multiplexed; when it is null, every AP-related step in the check and the encode
		/// is skipped.
		/// </summary>
		private IGAPDisplaySetManager m_apDisplaySetManager = null;

		/// <summary>
		/// Progress bar maximum for FullEncodeProc, summed display set by display set in
		/// CheckIGAsset, so that check must run before the encode starts.
		/// </summary>
		private int m_numberOfTotalODSs       = 0;

		/// <summary>
		/// Built in InitVideoFrameGrid and handed to both segment managers and to the AP manager,
		/// so those must exist before it is created.
		/// </summary>
		private VideoFrameGrid_IG m_videoFrameGrid = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pmng">ProjectManager</param>
		/// <param name="ig">IG エンコード元</param>
		/// <param name="esFileName">出力ストリームファイル名称</param>
		/// <param name="muiFileName">出力多重情報ファイル名称</param>
		public IGEncoder( ProjectMng pmng , IGAsset ig , string esFileName , string muiFileName ) : base( pmng , CodingType.InteractiveGraphics , esFileName , muiFileName ){
			
			// One ODS manager in Enc mode serves the whole encode, so object numbering is shared
			// across both segment managers.
			this.m_odsManager = new ODSManager_IG(EncDecMode.Enc, this.m_assetFactory, esFileName);
			
			this.m_pdsManager = new PDSManager_IG( this.m_assetFactory );

			// Exactly two segment managers; Dispose and InitVideoFrameGrid address slots 0 and 1
			// directly.
			this.m_segmentManager    = new IGSegmentManager[2];
			this.m_odsManager.BitRateAdjustment = ig.BitRateAdjustment;

			for( int i = 0 ; i < 2 ; i++ ){
				this.m_segmentManager[i] = new IGSegmentManager( ig.FrameRate, this.m_assetFactory, null, m_esFileName );
				// Registering each manager in the base array lets base-class members such as
				// CurrentSegmentManager work on these same instances.
				this.m_segMng[i] = this.m_segmentManager[i];

				// Every segment manager points at the same stream asset and the same ODS and PDS
				// managers, so objects and palettes created while one manager builds a display set
				// stay visible to the other.
				this.m_segmentManager[i].StreamAsset = ig;
				this.m_segmentManager[i].ODSManager = this.m_odsManager;
				this.m_segmentManager[i].PDSManager = this.m_pdsManager;

				// デフォルト値の設定
				((Segment_ICS)this.m_segmentManager[i].GetCS()).SetVideoDefaultOffsetPTS( ig.FrameRate );
			}
			this.m_ig = ig;

			this.SetFrameRate( ig.FrameRate );

			// ここでODSとPDSを作成している
			// Assetは関連を考えないといけないのでずれないように一端此処で作成
			base.m_odsManager = this.m_odsManager;
			base.m_pdsManager = this.m_pdsManager;
			this.m_asset = ig;

			// The AP manager is created only if APInterval is nonzero, at least one epoch exists,
			// that epoch has a display set, and that first display set is Multiplexed; for
			// example, APInterval 0 leaves m_apDisplaySetManager null.
			if( ig.APInterval != 0 && ig.Epochs.Count != 0 ){
				IGEpoch epoch = (IGEpoch)ig[0];
				if( epoch.NumberOfDisplaySets != 0 ){
					IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[0];
					if( displaySet.StreamModel == StreamModelType.Multiplexed ){
						this.m_apDisplaySetManager = new IGAPDisplaySetManager( this.m_pdsManager , this.m_odsManager , ig , esFileName );
						this.aa = this.m_apDisplaySetManager;
					}
				}
			}

			// AssetのIDから実MCPCassetの関連づけ
			for( int i = 0; i < this.m_ig.NumberOfEpochs; i++ ){
				// Re-binds each page's SelectedButtonRef and each BOG's DefaultValidButtonRef by
				// ID to the Button object actually held in that page or BOG. Later hash and
				// replacement steps then update the same instances the buttons list holds. An ID
				// that matches no button sets the reference to null.
				IGEpoch epoch = (IGEpoch)this.m_ig[i];
				for( int j = 0; j < epoch.NumberOfDisplaySets; j++ ){
					IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];
					for( int k = 0; k < ds.Pages.Count; k++ ){
						IGPage page = (IGPage)ds.Pages[k];
						if( page.SelectedButtonRef != null ){
							// The page-level lookup scans every BOG of the page and takes the
							// first button whose ID matches.
							page.SelectedButtonRef = this.GetButtonAssetInPage( page, page.SelectedButtonRef.ID );
						}
						for( int l = 0; l < page.ButtonOverlapGroup.Count; l++ ){
							ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[l];
							if( bog.DefaultValidButtonRef != null ){
								bog.DefaultValidButtonRef = this.GetButtonAssetInBOG( bog, bog.DefaultValidButtonRef.ID );
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// このオブジェクトが利用しているリソースを開放します.
		/// </summary>
		public void Dispose(){
			// The base resources are released first, then each owned manager; setting each field
			// to null makes a second Dispose call skip what was already released.
			base.Dispose();

			if( this.m_odsManager != null ){
				this.m_odsManager.Dispose();
				this.m_odsManager = null;
			}
			if( this.m_pdsManager != null ){
				this.m_pdsManager.Dispose();
				this.m_pdsManager = null;
			}
			if( this.m_segmentManager[0] != null ){
				this.m_segmentManager[0].Dispose();
				this.m_segmentManager[0] = null;
			}
			if( this.m_segmentManager[1] != null ){
				this.m_segmentManager[1].Dispose();
				this.m_segmentManager[1] = null;
			}
			if( this.m_apDisplaySetManager != null ){
				this.m_apDisplaySetManager.Dispose();
				this.m_apDisplaySetManager = null;
			}
			if( this.m_videoFrameGrid != null ){
				this.m_videoFrameGrid.Dispose();
				this.m_videoFrameGrid = null;
			}

		}

		/// <summary>
		/// エンコード
		/// </summary>
		public void Encode(){

			// Starts as Success and is replaced by each step; every early exit calls Finished once
			// before returning, and the normal path calls it once at the end.
			AuthAppResult        result = new AuthAppResult( AuthAppResultCode.Success );

			try{

				// Video Frame Gridの初期化
				if( !( result = this.InitVideoFrameGrid() ).IsResultSuccess ){
					this.Finished( result );
					return;
				}

				// 継続している前ESとの関連づけ
				if( this.m_prevESAsset != null ){
					// Gives the ODS manager the previous ES file path before any check or encode
					// step touches ODS objects.
					this.m_odsManager.PrevESFilePath = m_prevESAsset.FilePath;
				}

				// Checck続きのESのPageとButton
				if( !( result = this.CheckContinuingESAsset() ).IsResultSuccess ){
					// Both counters are set to MaxValue so DisplayRepresentativeErrMsg finds them
					// out of range and prints the IG-level message only.
					this.m_totalEpochCount = uint.MaxValue;
					this.m_currentDisplaySet = uint.MaxValue;
					this.DisplayRepresentativeErrMsg();
					this.Finished( result );
					return;
				}

				// Check静止画
				if( !( result = this.CheckStillImage() ).IsResultSuccess ){
					// CheckStillImage queues every still image whose HashValue is null, so it must
					// come before ComputeHash.
					this.Finished( result );
					return;
				}

				// HASH値計算 ( ver1.3.0から順番を変更 )
				if( !( result = this.ComputeHash() ).IsResultSuccess ){
					// ComputeHash fills HashValue from the queue built by CheckStillImage; the
					// replacement step that follows compares images by these hashes.
					this.Finished( result );
					return;
				}

				// 静止画置き換え ( ver1.3.0から順番を変更 )
				if( !( result = this.ReplaceImageToODS_BeforeEncode() ).IsResultSuccess ){
					// The PNG-to-ODS swap runs before CheckIGAsset so that the check and ODS
					// counting see the swapped references.
					this.Finished( result );
					return;
				}

				// IGCheck
				if( !( result = this.CheckIGAsset() ).IsResultSuccess ){
					// CheckIGAsset also fills m_numberOfTotalODSs, which FullEncodeProc uses as
					// the progress maximum.
					this.Finished( result );
					return;
				}

				// Reached only when every check above succeeded.
				result = this.FullEncodeProc();

			}
			catch( Exception ex ){
				// Any exception from the chain is logged and turned into an Error result, which
				// still reaches the single Finished call below.
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ex.Message );
				result.Code = AuthAppResultCode.Error;
			}
			this.Finished( result );

		}
		/// <summary>
		/// フルエンコード
		/// </summary>
		/// <returns></returns>
		private AuthAppResult FullEncodeProc(){

			AuthAppResult result = null;

			// The progress maximum is the ODS total gathered by CheckIGAsset.
			this.StartProgress( "Encoding ES file..." , (uint)this.m_numberOfTotalODSs );

			// Files open in the order ES then MUI; each failure path closes only what was already
			// opened and passes the failing result to the close call.
			if( !( result = this.OpenESFile() ).IsResultSuccess ){
				return result;
			}

			if( !( result = this.OpenMUIFile() ).IsResultSuccess ){
				this.CloseESFile( result );
				return result;
			}

			if( !( result = this.EncodeMain() ).IsResultSuccess ){
				this.CloseESFile( result );
				this.CloseMUIFile( result );
				return result;
			}

			this.CloseESFile( result );
			this.CloseMUIFile( result );

			// Renaming happens only after both files are closed and EncodeMain succeeded; its
			// result becomes the final result.
			result = this.RenameESFile();

			return result;
		}

		/// <summary>
		/// エンコードメイン
		/// </summary>
		/// <returns></returns>
		private AuthAppResult EncodeMain(){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			// Counters restart at zero because CheckIGAsset left them at its own end positions.
			this.m_totalEpochCount    = 0;
			this.m_totalDisplaySetCount = 0;
			this.m_totalSegmentCount  = 0;

			this.m_prevDisplaySet = null;

			this.m_currentDisplaySet = 0;

			try{

				// 前ESのセグメントへ構造を設定
				if( this.m_prevESAsset != null ){
					// Primes the segment managers with the previous ES's last epoch, in encode
					// mode, so the first epoch here can continue from it; a failure throws and
					// lands in the catch below.
					this.SetSegmentConstruction_PrevES( false );
				}

				this.m_totalEpochCount    = 0;
				// Stops at the first failed or cancelled epoch because EncodeEpoch's result feeds
				// the loop condition.
				while( this.m_totalEpochCount < this.m_ig.NumberOfEpochs && result.IsResultSuccess ){
					IGEpoch epoch = (IGEpoch)this.m_ig[(int)this.m_totalEpochCount];
					
					if( this.IsCancel() ){
						result.Code = AuthAppResultCode.Cancel;
						break;
					}
					
					// エポック切り替え
					if( this.m_prevESAsset == null || this.m_totalEpochCount != 0 ){
						// With a previous ES, the first epoch skips reinitialisation so that the
						// state primed from the previous ES carries into it; every later epoch,
						// and every epoch when there is no previous ES, starts clean.
						this.InitSegmentManagers();
					}

					IGEpoch epoch_next = null;
					// epoch_next stays null for the last epoch, which EncodeEpoch reads as the end
					// of this ES.
					if( this.m_totalEpochCount + 1 != this.m_ig.NumberOfEpochs ){
						epoch_next = (IGEpoch)this.m_ig[(int)this.m_totalEpochCount + 1];
					}

					// 前ESから静止画を取得
					if( this.m_prevESAsset != null && this.m_totalEpochCount == 0 ){
						// For a continuing ES, the first epoch's still images are registered with
						// the ODS manager after its epoch list is reset.
						this.RegistStillImagesInEpoch( epoch );
					}

					// エンコード
					result = this.EncodeEpoch( epoch , epoch_next );

					// The counter advances even after a failed epoch; EncodeEpoch has already
					// reported the error with the index that was current during the failure.
					this.m_totalEpochCount++;
				}
			}
			catch( Exception ex ){
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ex.Message );
				this.DisplayRepresentativeErrMsg();
				// An exception here, including the InvalidDataException from
				// SetSegmentConstruction_PrevES, is reported with the current epoch and display
				// set and becomes a new Error result.
				return new AuthAppResult( AuthAppResultCode.Error );
			}

			if( !result.IsResultSuccess ){
				return result;
			}

			// Skipped保存
			if( this.m_apDisplaySetManager != null ){
				// Finishes the AP display sets only when the AP manager exists.
				if( !( result = this.EncodeLastAP() ).IsResultSuccess ){
					return result;
				}
			}

			// When m_noUpdateDB is set, the post-encode image swap and the creation of the ES
			// asset are both skipped, and the encode result is returned as it is.
			if( !m_noUpdateDB ){
				if( !( result = this.ReplaceImageToODS() ).IsResultSuccess ){
					return result;
				}

				// ESのAssetを作成
				result = this.AddAsset();
			}

			return result;
		}

		/// <summary>
		/// エンコード
		/// </summary>
		/// <returns></returns>
		private AuthAppResult EncodeEpoch( IGEpoch epoch , IGEpoch epoch_next ){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			// Holds the first display set's PTS minus DTS within the epoch, for handing over to
			// the next ES.
			ulong               last_pts                 = 0;

			this.m_currentDisplaySet = 0;
			for( int i = 0 ; i < epoch.NumberOfDisplaySets && result.IsResultSuccess ; i++ ){
				
				if( this.IsCancel() ){
					result.Code = AuthAppResultCode.Cancel;
					break;
				}
				
				// Each display set is built from a rewound segment manager.
				this.CurrentSegmentManager.Rewind();

				IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[i];

				// エポックフラグを調べてセグメント構造を切り替える
				bool isHead = false;
				// EpochStart is always a head. EpochContinue is a head only when there is no
				// previous ES, so it is then treated as a fresh start. EpochContinue with a
				// previous ES continues the primed state. Any other flag is not a head.
				if( ds.EpochFlag == EpochFlag.EpochStart ){
					isHead = true;
				}
				else if( ds.EpochFlag == EpochFlag.EpochContinue &&
						( this.m_prevESAsset == null ) ){
					isHead = true;
				}

				// The false first argument selects the encode mode; the same call with true is
				// used in CheckIGAsset.
				if( !( result = this.CurrentSegmentManager.SetSegmentConstruction( false , isHead , 
																				 this.m_totalDisplaySetCount , 
																				 ds ,
																				 m_prevDisplaySet ,
																				 null ) ).IsResultSuccess ){
					break;
				}

				// エンコード
				if( !( result = this.EncodeDisplaySet() ).IsResultSuccess ){
					break;
				}

				// AP bookkeeping runs only when the AP manager exists and IsChangePTS is false.
				if( !this.IsChangePTS && this.m_apDisplaySetManager != null ){

					if( this.m_nextESAsset != null && epoch_next == null ){
						if( i == 0 ){
							// Taken from the first display set only; for example, a CS with PTS
							// 90000 and DTS 87000 gives 3000, which is then passed on when the
							// last display set is reached.
							last_pts = this.CurrentSegmentManager.GetCS().PTS - this.CurrentSegmentManager.GetCS().DTS;
						}
						// 後ESがあって、しかも次のエポックがない場合は、最後のPSSなのでNextESファーストのDTS
						if( i == epoch.NumberOfDisplaySets - 1){
							// Applies only when a next ES exists and this is the last epoch, and
							// only at its last display set.
							this.m_apDisplaySetManager.SetNextESFirstICSInf( (IGAsset)this.m_nextESAsset ,last_pts );
						}
					}

					IGDisplaySet next_ds = null;
					// next_ds is null for the last display set of the epoch, which the AP manager
					// reads together with epoch_next.
					if( i != epoch.DisplaySets.Count - 1 ){
						next_ds = (IGDisplaySet)epoch.DisplaySets[i + 1];
					}

					this.m_apDisplaySetManager.SetSegmentConstruction( false , this.CurrentSegmentManager , next_ds , epoch_next );
				}
				// The next display set is built in the other segment manager.
				this.ChangeCurrentSegmentManager();

				this.m_totalDisplaySetCount++;
				this.m_prevDisplaySet = ds;

				this.m_currentDisplaySet++;

			}

			// A cancel is returned without the error message; any other failure names the epoch
			// and display set that failed.
			if( !result.IsResultSuccess && result.Code != AuthAppResultCode.Cancel ){
				DisplayRepresentativeErrMsg();
			}

			return result;
		}

		/// <summary>
		/// 静止画を差し替えます。
		/// </summary>
		/// <returns></returns>
		private AuthAppResult ReplaceImageToODS(){

			// Runs after the encode, once the ODS manager has produced an ODS for every epoch and
			// object ID, and binds each still image reference to that produced ODS.
			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			for( int i = 0 ; i < this.m_ig.NumberOfEpochs && result.IsResultSuccess  ; i++ ){
				IGEpoch epoch = (IGEpoch)this.m_ig[i];
				for( int j = 0 ; j < epoch.NumberOfDisplaySets && result.IsResultSuccess ; j++ ){
					IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];

					// The new-ODS list is reset at every display set before its pages are
					// processed.
					this.ResetNewODSList();

					for( int k = 0 ; k < ds.Pages.Count && result.IsResultSuccess ; k++ ){
						IGPage page = (IGPage)ds.Pages[k];

						// The epoch index i is the epoch number used for ODS lookups.
						if( !( result = this.ReplaceImageToODS_EffectSequence( i , page.InEffect ) ).IsResultSuccess ){
							break;
						}
						if( !( result = this.ReplaceImageToODS_EffectSequence( i , page.OutEffect ) ).IsResultSuccess ){
							break;
						}

						for( int l = 0 ; l < page.ButtonOverlapGroup.Count && result.IsResultSuccess ; l++ ){
							ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[l];
							for( int m = 0 ; m < bog.Buttons.Count && result.IsResultSuccess  ; m++ ){
								Button button = (Button)bog.Buttons[m];
								// One flag is shared across the button's three states, so the
								// button asset is saved at most once, after all three were
								// processed.
								bool isReplaced = false;

								NormalStateInfoStruct normalInfo = button.GetNormalStateInfo();
								if( !( result = this.ReplaceImageToODS_Button( i , normalInfo.ObjectRef , normalInfo.start_object_id_ref , normalInfo.end_object_id_ref , ref isReplaced  ) ).IsResultSuccess ){
									break;
								}

								SelectedStateInfoStruct selectedInfo = button.GetSelectedStateInfo();
								if( !( result = this.ReplaceImageToODS_Button( i , selectedInfo.ObjectRef , selectedInfo.start_object_id_ref , selectedInfo.end_object_id_ref , ref isReplaced ) ).IsResultSuccess ){
									break;
								}

								ActivatedStateInfoStruct activatedInfo = button.GetActivatedStateInfo();
								if( !( result = this.ReplaceImageToODS_Button( i , activatedInfo.ObjectRef , activatedInfo.start_object_id_ref , activatedInfo.end_object_id_ref , ref isReplaced ) ).IsResultSuccess ){
									break;
								}

								if( isReplaced ){
									// ButtonのAsset情報更新
									result = this.m_pmng.SetAsset( button );
								}
							} // Button
						} // BOG
					} // Page
				} // DisplaySet
			} // Epoch

			return result;

		}

		/// <summary>
		/// 静止画を差し替えます。
		/// </summary>
		/// <param name="effect_sequence"></param>
		/// <returns></returns>
		private AuthAppResult ReplaceImageToODS_EffectSequence( int epochNo , EffectSequence effect_sequence ){
			// A break exits only the inner loop, but the outer loop condition also tests result,
			// so any failure ends the method.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			for( int i = 0 ; i < effect_sequence.Effects.Count && result.IsResultSuccess ; i++ ){
				Effect effect = (Effect)effect_sequence.Effects[i];
				for( int j = 0 ; j < effect.CompositionObjects.Count ; j++ ){
					CompositionObject compositionObject = (CompositionObject)effect.CompositionObjects[j];
					// The coding type is read before ObjectRef may be reassigned below.
					CodingType codingType = compositionObject.ObjectRef.CodingType;

					// Finds the ODS that the encoder produced for this epoch and object ID; if
					// none exists, the method ends with an internal error.
					OdsAsset newODSAsset = this.m_odsManager.GetOdsAssetByEpochNoAndObjectID( (ushort)epochNo , compositionObject.ObjectIDRef );
					if( newODSAsset == null ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InternalError_ReplaceImageToODS_EffectSequence" );
						return new AuthAppResult( AuthAppResultCode.Error );
					}

					// A non-ODS image (for example a PNG) is converted into an ODS asset; the
					// composition object is then re-pointed and saved.
					if( codingType != CodingType.Still_OSDImage ){
						OdsAsset ods = null;
						if( !( result = this.GetOdsAssetByPng( compositionObject.ObjectRef , newODSAsset , out ods ) ).IsResultSuccess ){
							break;
						}
						compositionObject.ObjectRef = ods;
						if( !( result = this.m_pmng.SetAsset( compositionObject ) ).IsResultSuccess ){
							break;
						}
					}
					else{

						// When both sides carry an original image and the paths differ,
						// CopyOdsAsset is called with the referenced ODS and the produced one,
						// instead of re-pointing the reference; otherwise the composition object
						// adopts the produced ODS.
						if( newODSAsset.OrigImage != null && ((OdsAsset)compositionObject.ObjectRef).OrigImage != null &&
							newODSAsset.OrigImage.FilePath != ((OdsAsset)compositionObject.ObjectRef).OrigImage.FilePath ){
							// 異なるASSETから同じODSファイルが参照された時はコピーした odsファイルを作成する必要がある

							this.CopyOdsAsset( (OdsAsset)compositionObject.ObjectRef , newODSAsset );
						}
						else{
							compositionObject.ObjectRef = newODSAsset;
						}

						// Either way, the asset now held by ObjectRef is saved.
						if( !( result = this.m_pmng.SetAsset( compositionObject.ObjectRef ) ).IsResultSuccess ){
							break;
						}
					}						

				} // composition objects
			} // Effects

			return result;
		}

		/// <summary>
		/// Buttonの静止画を差し替えます。
		/// </summary>
		/// <param name="list">静止画リスト</param>
		/// <param name="start_object_id_ref">静止画先頭ID</param>
		/// <param name="end_object_id_ref">静止画終端ID</param>
		/// <param name="isReplaced">置き換えが行われた場合にTrue</param>
		private AuthAppResult ReplaceImageToODS_Button( int epochNo , ArrayList list , ushort start_object_id_ref , ushort end_object_id_ref , ref bool isReplaced  ){

			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			IGSegmentManager scm = (IGSegmentManager)this.CurrentSegmentManager;
			// If either end of the range is 65535, the button state is left untouched and success
			// is returned.
			if( start_object_id_ref == 65535 || end_object_id_ref == 65535 ){
				// エッジケースで65535～65535の参照がある場合の対応
				return result;
			}

			// List index j and object ID i advance together; for example, start 5 and end 7 pair
			// list[0] with ID 5, list[1] with 6 and list[2] with 7, so the list needs end-start+1
			// entries.
			if( start_object_id_ref <= end_object_id_ref ){
				int j = 0;
				for( int i = start_object_id_ref ; i <= end_object_id_ref ; j++ , i++ ){

					StillImage img = (StillImage)list[j];

					OdsAsset newODSAsset = this.m_odsManager.GetOdsAssetByEpochNoAndObjectID( (ushort)epochNo , (ushort)i );
					if( newODSAsset == null ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InternalError_ReplaceImageToODS_Button" );
						result.Code = AuthAppResultCode.Error;
						break;
					}

					// A PNG frame is always converted and always marks the button as replaced.
					if( img.CodingType != CodingType.Still_OSDImage ){
						// PNG静止画参照の場合

						isReplaced = true;

						OdsAsset ods;
						if( !( result = this.GetOdsAssetByPng( img , newODSAsset , out ods ) ).IsResultSuccess ){
							break;
						}

						list[j] = ods;
					}
					else{
						// When paths differ, the produced ODS is copied with the referenced one
						// and the frame asset is saved, while isReplaced stays unchanged.
						if( newODSAsset.OrigImage != null && ((OdsAsset)img).OrigImage != null &&
							newODSAsset.OrigImage.FilePath != ((OdsAsset)img).OrigImage.FilePath ){
							// 異なるASSETから同じODSファイルが参照された時はコピーした odsファイルを作成する必要がある

							this.CopyOdsAsset( (OdsAsset)img , newODSAsset );
							if( !( result = this.m_pmng.SetAsset( img ) ).IsResultSuccess ){
								break;
							}
						}
						else{
							// The frame slot adopts the produced ODS; isReplaced is set only when
							// its ID differs from the old frame's.
							list[j] = newODSAsset;

							if( !( result = this.m_pmng.SetAsset( newODSAsset ) ).IsResultSuccess ){
								break;
							}
							
							if( img.ID != newODSAsset.ID ){
								isReplaced = true;
							}
						}
					}
				}
			}
			else{

				int j = 0;
				// Descending range: start 7 and end 5 pair list[0] with ID 7, list[1] with 6 and
				// list[2] with 5; each step otherwise matches the ascending branch.
				for( int i = start_object_id_ref ; i >= end_object_id_ref ; j++ , i-- ){
					StillImage img = (StillImage)list[j];

					OdsAsset newODSAsset = this.m_odsManager.GetOdsAssetByEpochNoAndObjectID( (ushort)epochNo , (ushort)i );
					if( newODSAsset == null ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InternalError_ReplaceImageToODS_Button" );
						result.Code = AuthAppResultCode.Error;
						break;
					}

					if( img.CodingType != CodingType.Still_OSDImage ){
						// PNG静止画参照の場合

						isReplaced = true;

						OdsAsset ods;
						if( !( result = this.GetOdsAssetByPng( img , newODSAsset , out ods ) ).IsResultSuccess ){
							break;
						}

						list[j] = ods;
					}
					else{
						if( newODSAsset.OrigImage != null && ((OdsAsset)img).OrigImage != null &&
							newODSAsset.OrigImage.FilePath != ((OdsAsset)img).OrigImage.FilePath ){
							// 異なるASSETから同じODSファイルが参照された時はコピーした odsファイルを作成する必要がある

							this.CopyOdsAsset( (OdsAsset)img , newODSAsset );
							if( !( result = this.m_pmng.SetAsset( img ) ).IsResultSuccess ){
								break;
							}
						}
						else{
							list[j] = newODSAsset;

							if( !( result = this.m_pmng.SetAsset( newODSAsset ) ).IsResultSuccess ){
								break;
							}
							
							if( img.ID != newODSAsset.ID ){
								isReplaced = true;
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// IG内の各静止画の有効性をチェックする
		/// </summary>
		private AuthAppResult CheckStillImage(){
			// The count itself is discarded; only whether each display set passes matters here.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			for( int i = 0 ; i < this.m_ig.NumberOfEpochs ; i++ ){
				IGEpoch epoch = (IGEpoch)this.m_ig.Epochs[i];
				for( int j = 0 ; j < epoch.NumberOfDisplaySets ; j++ ){
					IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];

					ushort numberOfODSs = 0;
					if( !( result = this.GetNumberOfODSsInDisplaySet( ds , ref numberOfODSs ) ).IsResultSuccess ){
						// Logs which IG, epoch and display set failed before returning the inner
						// result.
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "IGEncodeError_DisplaySet" , this.m_ig.Name , epoch.Name , ds.Name );
						return result;
					}
				}
			}
			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// ODSの数を求める
		/// </summary>
		/// <param name="displaySet"></param>
		private AuthAppResult GetNumberOfODSsInDisplaySet( IGDisplaySet displaySet , ref ushort numberOfODSs ){

			// The count is the number of distinct IDs in marge plus every animation frame. For
			// example, effects using images A and B plus a button whose normal state is [A] and
			// whose selected state is [C,D,E] give {A,B}, which is 2, plus 3, for 5.
			numberOfODSs = 0;

			// 同一ODSが使われていたら、１とカウントする
			SortedList           marge              = new SortedList();

			ushort               buttonCount        = 0;

			AuthAppResult        result;

			for( int i = 0 ; i < displaySet.Pages.Count ; i++ ){
				IGPage page = (IGPage)displaySet.Pages[i];

				// effect
				for( int k = 0 ; k < 2 ; k++ ){
					EffectSequence effectSeq = null;
					if( k == 0 ){
						effectSeq = page.InEffect;
					}
					else{
						effectSeq = page.OutEffect;
					}

					// Both the in and out effect sequences go through the same checks: each object
					// must be set, not virtual, and present on disk.
					for( int l = 0 ; l < effectSeq.Effects.Count ; l++ ){
						Effect effect = (Effect)effectSeq.Effects[l];

						for( int m = 0 ; m < effect.CompositionObjects.Count ; m++ ){
							CompositionObject obj = (CompositionObject)effect.CompositionObjects[m];

							if( obj.ObjectRef != null ){

								if( obj.ObjectRef.IsVirtual ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "VirtualStillImageIsUsed_Page" , effect.Name , page.Name );
									return new AuthAppResult( AuthAppResultCode.StillImageIsVirtual );
								}

								if( !this.IsFileExist( obj.ObjectRef ) ){
									return new AuthAppResult( AuthAppResultCode.FileNotFound );
								}

								// Effect objects are de-duplicated by ID in marge.
								if( !marge.Contains( obj.ObjectRef.ID ) ){
									marge.Add( obj.ObjectRef.ID , obj.ObjectRef );
								}

								// Images lacking a hash are queued for ComputeHash.
								if( obj.ObjectRef.HashValue == null ){
									this.m_objectHash.RegistComputeHashList( obj.ObjectRef );
								}
							}
							else{
								// A composition object with no image reference stops the check
								// with ObjectNotSpecified.
								LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "TheReferenceObjectHasNotBeenSetUpToCompositionObject_Effect_Page" , effect.Name , page.Name );
								return new AuthAppResult( AuthAppResultCode.ObjectNotSpecified );
							}
						}
					} // Effect

				} // EffectSequence

				// Button
				for( int j = 0 ; j < page.ButtonOverlapGroup.Count ; j++ ){
					ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[j];

					for( int k = 0 ; k < bog.Buttons.Count ; k++ ){
						Button button = (Button)bog.Buttons[k];

						{
							NormalStateInfoStruct info = button.GetNormalStateInfo();
							if( !( result = this.GetNumberOfODSsInAnimationButton( marge , info.ObjectRef , ref buttonCount , page , bog , button ) ).IsResultSuccess ){
								return result;
							}
						}

						{
							SelectedStateInfoStruct info = button.GetSelectedStateInfo();
							if( !( result = this.GetNumberOfODSsInAnimationButton( marge , info.ObjectRef , ref buttonCount , page , bog , button ) ).IsResultSuccess ){
								return result;
							}
						}

						{
							ActivatedStateInfoStruct info = button.GetActivatedStateInfo();
							if( !( result = this.GetNumberOfODSsInAnimationButton( marge , info.ObjectRef , ref buttonCount , page , bog , button ) ).IsResultSuccess ){
								return result;
							}
						}

					} // Button
				} // BOG
			} // Page

			// all odss
			numberOfODSs = (ushort)( marge.Count + buttonCount );

			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// Buttonの静止画の数をmargeListに登録する
		/// </summary>
		/// <param name="margeList">静止画リスト</param>
		/// <param name="list">静止画リスト</param>
		/// <param name="numberOfButtonObject">静止画の数</param>
		private AuthAppResult GetNumberOfODSsInAnimationButton( SortedList margeList , ArrayList list , ref ushort numberOfButtonObject , IGPage page , ButtonOverlapGroup bog , Button button ){

			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			// A single-frame state is merged by ID into the shared list, while a multi-frame state
			// adds every frame to the count without de-duplication; an empty list adds nothing.
			if( list.Count == 1 ){
				StillImage tmp = (StillImage)list[0];

				if( !margeList.Contains( tmp.ID ) ){
					margeList.Add( tmp.ID , tmp );
				}
			}
			else{
				numberOfButtonObject += (ushort)(list.Count);
			}

			for( int i = 0 ; i < list.Count ; i++ ){

				StillImage still = (StillImage)list[i];

				// A virtual frame ends the loop with StillImageIsVirtual; a missing file returns
				// FileNotFound at once.
				if( still.IsVirtual ){
					LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "VirtualStillImageIsUsed_Button" , page.Name , bog.Name , button.Name );
					result.Code = AuthAppResultCode.StillImageIsVirtual;
					break;
				}

				// ここで静止画の存在チェック
				if( !this.IsFileExist( still ) ){
					return new AuthAppResult( AuthAppResultCode.FileNotFound );
				}

				// ハッシュ値は静止画の差し替え時かここで
				if( still.HashValue == null ){
					// Queued here so that ComputeHash can fill in the hash.
					this.m_objectHash.RegistComputeHashList( still );
				}
			}

			return result;
		}

		/// <summary>
		/// IG内の各静止画のハッシュ値を計算する
		/// </summary>
		private AuthAppResult ComputeHash(){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			// エンコードする前にハッシュ値の収集、計算を行う
			if( !( result = this.m_objectHash.ComputeHash( this ) ).IsResultSuccess ){
				// Hashes are computed in one batch from the queue, before any are assigned.
				return result;
			}

			// ハッシュ値設定
			for( int i = 0 ; i < this.m_ig.NumberOfEpochs ; i++ ){
				// ObjectRef is non-null here because CheckStillImage already stopped the chain on
				// a missing reference; only null hashes are filled, looked up by asset ID.
				IGEpoch epoch = (IGEpoch)this.m_ig.Epochs[i];
				for( int j = 0 ; j < epoch.NumberOfDisplaySets ; j++ ){
					IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];
					
					for( int k = 0 ; k < ds.Pages.Count ; k++ ){

						IGPage page = (IGPage)ds.Pages[k];

						for( int l = 0 ; l < 2 ; l++ ){
							EffectSequence effectSeq = null;
							if( l == 0 ){
								effectSeq = page.InEffect;
							}
							else{
								effectSeq = page.OutEffect;
							}
							for( int m = 0 ; m < effectSeq.Effects.Count ; m++ ){
								Effect effect = (Effect)effectSeq.Effects[m];
								for( int n = 0 ; n < effect.CompositionObjects.Count ; n++ ){
									CompositionObject obj = (CompositionObject)effect.CompositionObjects[n];
									if( obj.ObjectRef.HashValue == null ){
										obj.ObjectRef.HashValue = this.m_objectHash.GetHash( obj.ObjectRef.ID );
									}
								}
							}
						}
						
						// SelectButton
						if( page.SelectedButtonRef != null ){
							// The page's selected and default-activated buttons are hashed too,
							// but the activated one only when the page's state is ButtonID.
							this.ComputeHashOfButton( page.SelectedButtonRef );
						}

						// ActivatedButton
						if( page.DefaultActivatedButtonState == DefaultActivatedButtonState.ButtonID ){
							this.ComputeHashOfButton( page.ActivatedButtonRef );
						}

						for( int l = 0 ; l < page.ButtonOverlapGroup.Count ; l++ ){
							ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[l];

							// DefaultValidButton
							if( bog.DefaultValidButtonRef != null ){
								this.ComputeHashOfButton( bog.DefaultValidButtonRef );
							}

							for( int m = 0 ; m < bog.Buttons.Count ; m++ ){
								Button button = (Button)bog.Buttons[m];

								// A button reached through several references is hashed once,
								// because later visits find HashValue already set.
								this.ComputeHashOfButton( button );
							}
						}
					}

				}
			}

			return result;			
		}

		/// <summary>
		/// Button 1単位で静止画ハッシュ値を計算する
		/// </summary>
		/// <param name="button"></param>
		private void ComputeHashOfButton( Button button ){

			// The same fill is applied to the normal, selected and activated frame lists.
			NormalStateInfoStruct nsi = button.GetNormalStateInfo();
			this.ComputeHashOfButtonAnimation( nsi.ObjectRef );

			SelectedStateInfoStruct ssi = button.GetSelectedStateInfo();
			this.ComputeHashOfButtonAnimation( ssi.ObjectRef );

			ActivatedStateInfoStruct asi = button.GetActivatedStateInfo();
			this.ComputeHashOfButtonAnimation( asi.ObjectRef );

		}
		/// <summary>
		/// Button内のコマの静止画ハッシュ値を計算する
		/// </summary>
		/// <param name="list"></param>
		private void ComputeHashOfButtonAnimation( ArrayList list ){
			// ハッシュ値設定
			for( int i = 0 ; i < list.Count ; i++ ){ 
				StillImage still = (StillImage)list[i];

				// Only missing hashes are filled, so a hash that is already set is never
				// overwritten.
				if( still.HashValue == null ){
					still.HashValue = this.m_objectHash.GetHash( still.ID );
				}
			}
		}

		/// <summary>
		/// IG全体のチェック
		/// </summary>
		private AuthAppResult CheckIGAsset(){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			int                  startFirstPlaylistODSOffset = 0;

			// 初期化
			this.m_totalEpochCount = uint.MaxValue;
			// Kept at MaxValue until the loop starts, so failures before it produce the IG-level
			// message only.
			this.m_currentDisplaySet = uint.MaxValue;

			// APInterval 設定
			if( this.m_apDisplaySetManager != null ){
				// The AP interval is validated against the IG before any epoch is walked.
				if( !( result = this.m_apDisplaySetManager.SetAPInterval( this.m_ig.APInterval , this.m_ig ) ).IsResultSuccess ){
					this.DisplayRepresentativeErrMsg();
					return result;
				}
			}

			// エポック数判定
			if( this.m_ig.NumberOfEpochs == 0 ){
				// An IG without epochs is rejected with EpochNotRegisted.
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "NoEpochInIG" );
				this.DisplayRepresentativeErrMsg();
				return new AuthAppResult( AuthAppResultCode.EpochNotRegisted );
			}

			// 前ESがある場合
			try{
				if( this.m_prevESAsset != null ){
					// Primes the segment managers from the previous ES in check mode; this skips
					// page version numbering, and any failure throws into the catch below.
					this.SetSegmentConstruction_PrevES( true );
				}

				// IGチェック メインループ
				this.m_totalEpochCount    = 0;
				this.m_totalDisplaySetCount = 0;
				this.m_currentDisplaySet = 0;
				for( int i = 0 ; i < this.m_ig.NumberOfEpochs && result.IsResultSuccess ; i++ ){
					IGEpoch epoch = (IGEpoch)this.m_ig[i];

					// An empty epoch stops the check with DisplaySetNotRegisted.
					if( epoch.NumberOfDisplaySets == 0 ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "NoDisplaySetInAEpoch" );
						result.Code = AuthAppResultCode.DisplaySetNotRegisted;
						break;
					}

					// PTS of the epoch's last display set, used below as a lower bound for every
					// composition timeout in the epoch.
					ulong lastInCaluculatedPTS = ((IGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count-1]).GetPts();

					// エポック切り替え
					if( this.m_prevESAsset == null || i != 0 ){
						// Same rule as in the encode: the first epoch of a continuing ES keeps the
						// state primed from the previous ES.
						this.InitSegmentManagers();
					}

					// 次が無い場合は null
					IGEpoch nextEpoch = null;
					if( i + 1 != this.m_ig.NumberOfEpochs ){
						nextEpoch = (IGEpoch)this.m_ig[i+1];
					}

					// 前ESから静止画を取得
					if( this.m_prevESAsset != null && i == 0 ){
						this.RegistStillImagesInEpoch( epoch );
					}

					for( int j = 0 ; j < epoch.NumberOfDisplaySets && result.IsResultSuccess ; j++ ){
						IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];

						// ds のエポックフラグで、１個目の DisplaySet かどうかを判別する
						// もし、先頭がEpoch継続フラグだったらエラー
						// ヘッドフラグが中途にあったらエラー
						if( j == 0 ){
							// The first display set of an epoch must be EpochStart, or
							// EpochContinue but only in the first epoch, and later ones must be
							// neither. For example, an EpochContinue opening the second epoch
							// gives InvalidValue_CompositionState.
							if( ds.EpochFlag == EpochFlag.EpochStart ||
								( ds.EpochFlag == EpochFlag.EpochContinue && i == 0 ) ){
							}
							else{
								LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidCompositionState" );
								result.Code = AuthAppResultCode.InvalidValue_CompositionState;
								break;
							}
						}
						else{
							if( ds.EpochFlag == EpochFlag.EpochStart ||
								ds.EpochFlag == EpochFlag.EpochContinue ){
								LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidCompositionState" );
								result.Code = AuthAppResultCode.InvalidValue_CompositionState;
								break;
							}
						}

						// StreamModelTypeとuserInterfaceModelの組み合わせのチェック
						if( ds.StreamModel == StreamModelType.NonMultiplexed &&
							ds.UserInterfaceModel != UserInterfaceModelType.PopUp ){
							// NonMultiplexed is accepted only with the PopUp user interface model.
							LogCtrl.OutPutByKey( LogWindowType.Result ,
									   LogType.Error , "InvalidCombinationOfStreamModelAndUserInterfaceModel" );
							result.Code = AuthAppResultCode.InvalidValue_UserInterfaceModel;
							break;
						}

						// StreamModel時はエポック数は１、またStreamModel時はDSも１似個でオーサリングする
						if( ds.StreamModel == StreamModelType.NonMultiplexed ){
							// NonMultiplexed requires exactly one epoch holding one display set
							// that is not EpochContinue; its PTS is then forced to the default
							// video offset.
							if( this.m_ig.NumberOfEpochs > 1 ||
								epoch.NumberOfDisplaySets > 1 ||
								ds.EpochFlag == EpochFlag.EpochContinue ){
								LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error ,
												 "TheInteractiveGraphicsMenuShallConsistOfOneAndOnlyOneDisplaySet" );
								result.Code = AuthAppResultCode.DifferentValueDuringEpoch;
								break;
							}
							ds.PtsDB = EncDecCommon.GetDefaultVideoOffsetPTS( );
						}

						// 継続しているdisplaysetのチェック
						if( j != 0 || ds.EpochFlag == EpochFlag.EpochContinue && this.m_prevDisplaySet != null ){
							// Because && binds tighter than ||, this runs for every non-first
							// display set, and for a first display set only when it is
							// EpochContinue and a previous display set exists, such as one primed
							// from the previous ES.
							if( !( result = this.CheckContinuousDisplaySet( ds , (IGDisplaySet)this.m_prevDisplaySet ) ).IsResultSuccess ){
								break;
							}
						}

						// チェック
						if( !( result = this.CheckPageAndButton( j , ds , epoch ) ).IsResultSuccess ){
							// Page IDs, effect objects, button sizes, unique button IDs, overlap
							// and numeric select values are checked before the segment structure
							// is built.
							break;
						}

						// DisplaySetにPaletteが存在するか
						if( ds.Palettes.Count == 0 ){
							// Each display set needs at least one palette.
							LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "NoPaletteInADisplaySet" );
							result.Code = AuthAppResultCode.ImpossiblePaletteUpdate;
							break;
						}

						// セグメント構造を設定
						bool isHead = false;
						if( ds.EpochFlag == EpochFlag.EpochStart ){
							isHead = true;
						}
						else if( ds.EpochFlag == EpochFlag.EpochContinue &&
							( this.m_prevESAsset == null ) ){
							isHead = true;
						}
						// Builds the segment structure in check mode with the same head rule as
						// the encode, so PTS and DTS can be checked.
						if( !( result = this.CurrentSegmentManager.SetSegmentConstruction( true , isHead ,
							this.m_totalDisplaySetCount , 
							ds ,
							this.m_prevDisplaySet ,
							null ) ).IsResultSuccess ){
							break;
						}

						// PTS DTSのチェック
						if( !( result = this.CheckPTSDTS( ds.EpochFlag ) ).IsResultSuccess ){
							break;
						}

						if( j == 0 && ds.EpochFlag == EpochFlag.EpochContinue && this.m_prevESAsset != null ){
							// For a continuing ES, the first CS timing is stored in base fields.
							this.m_topCSPTS = this.CurrentSegmentManager.GetCS().PTS;
							this.m_topCSDTS = this.CurrentSegmentManager.GetCS().DTS;
						}

						if( ds.StreamModel == StreamModelType.Multiplexed ){
							// TimeOutのチェック
							if( ds.GetCompositionTimeoutPts() != 0 ){
								// A nonzero composition timeout must exceed both this display
								// set's PTS and the epoch's last PTS; for example, a last PTS of
								// 180000 and a timeout of 180000 is an error.
								if( ds.GetCompositionTimeoutPts() <= ds.GetPts() || ds.GetCompositionTimeoutPts() <= lastInCaluculatedPTS ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidCompositionTimeOutPts_CompositionTimeOutPtsMoreThanPTSICS_CompositionTimeOutPtsMoreThanPTSICSOfLastDisplaySetInTheEpoch_CompositionTimeOutPtsLessThanDTSFirstICSInTheNextEpoch" );
									result.Code = AuthAppResultCode.InvalidValue_CompositionTimeoutPTS;
									break;
								}
							}
							// Timeoutのチェック
							if( ds.EpochFlag == EpochFlag.EpochStart && i != 0 ){
								// For an EpochStart after the first epoch, this CS's DTS must
								// exceed the previous display set's composition timeout, while not
								// exceeding its selection timeout only gives a warning.
								ulong dts = this.CurrentSegmentManager.GetCS().DTS;
								// 先頭のデイスプレイセット
								if( dts <= ((IGDisplaySet)this.m_prevDisplaySet).CompositionTimeoutPtsDB ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error ,
											 "InvalidCompositionTimeOutPts_CompositionTimeOutPtsMoreThanPTSICS_CompositionTimeOutPtsMoreThanPTSICSOfLastDisplaySetInTheEpoch_CompositionTimeOutPtsLessThanDTSFirstICSInTheNextEpoch" );
									result.Code = AuthAppResultCode.InvalidValue_CompositionTimeoutPTS;
									break;
								}
								if( dts <= ((IGDisplaySet)this.m_prevDisplaySet).SelectionTimeoutPtsDB ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Warning , "SelectionTimeOutPtsIsGreaterThanDTS" );
								}
							}

							// A nonzero selection timeout must not exceed a nonzero composition
							// timeout and must exceed this display set's PTS.
							if( ds.GetSelectionTimeoutPts() != 0 ){
								// TimeOutのチェック
								if( ds.GetCompositionTimeoutPts() != 0 && ds.GetSelectionTimeoutPts() > ds.GetCompositionTimeoutPts() ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidSelectionTimeOutPts_SectionTimeOutPTSLessThanOrEqualToCompositionTimeOutPts_SelectionTimeOutPtsMoreThanPTSICS" );
									result.Code = AuthAppResultCode.InvalidValue_SelectionTimeoutPTS;
									break;
								}
								if( ds.GetSelectionTimeoutPts() <= ds.GetPts() ){
									LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidSelectionTimeOutPts_SectionTimeOutPTSLessThanOrEqualToCompositionTimeOutPts_SelectionTimeOutPtsMoreThanPTSICS" );
									result.Code = AuthAppResultCode.InvalidValue_SelectionTimeoutPTS;
									break;
								}
							}
						}

						// IG CheckAPInterval & PlayList作成
						if( this.m_apDisplaySetManager != null ){

							IGDisplaySet nextDs = null;
							if( j != epoch.DisplaySets.Count - 1 ){
								nextDs = (IGDisplaySet)epoch.DisplaySets[j+1];
							}
							// The AP manager receives the next display set, or null at the end of
							// the epoch, together with the next epoch.
							if( !( result = this.m_apDisplaySetManager.SetSegmentConstruction( true , this.CurrentSegmentManager , nextDs , nextEpoch ) ).IsResultSuccess ){
								break;
							}

						}

						if( j == 0 ){
							startFirstPlaylistODSOffset += this.CurrentSegmentManager.NumberOfODS;
						}

						// The next display set is checked in the other segment manager, the same
						// way the encode builds it.
						this.ChangeCurrentSegmentManager();

						this.m_prevDisplaySet = ds;

						this.m_totalDisplaySetCount++;

						// Adds the ODS manager's NumberOfODS after each display set to form the
						// progress maximum.
						this.m_numberOfTotalODSs += this.m_odsManager.NumberOfODS;

						this.m_currentDisplaySet++;

					} // DisplaySet

					if( !result.IsResultSuccess ){
						break;
					}

					this.m_totalEpochCount++;
					// The display set index restarts for the next epoch, so error messages point
					// at the right position.
					this.m_currentDisplaySet = 0;
				} // Epoch

			} // try
			catch( Exception ex ){
				// Exceptions, including the one thrown by SetSegmentConstruction_PrevES, become
				// Error while the counters still mark the failure point.
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ex.Message );
				result.Code = AuthAppResultCode.Error;
			}

			// ECチェック
			if( result.IsResultSuccess && this.m_prevESAsset != null ){
				// For a continuing ES, the counters point at the first epoch and display set
				// before the MUI-based PTS/DTS check.
				this.m_totalEpochCount = 0;
				this.m_currentDisplaySet = 0;
				result = this.CheckEC_PTSDTS_ByMUI();
			}

			// エラー時の代表表示
			if( !result.IsResultSuccess ){
				this.DisplayRepresentativeErrMsg();
			}

			return result;
		}

		/// <summary>
		/// Page , Buttonのチェック
		/// </summary>
		/// <param name="displaySet"></param>
		private AuthAppResult CheckPageAndButton( int displaySetIdx , IGDisplaySet displaySet , IGEpoch epoch ){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			try{
				// Pages must appear in PageID order starting at 0; a page at index 1 with PageID 2
				// gives InvalidValue_PageID.
				for( byte i = 0 ; i < displaySet.Pages.Count && result.IsResultSuccess ; i++ ){
					IGPage page = (IGPage)displaySet.Pages[i];

					bool hasAnimationButton = false;

					// IDのチェック
					if( i != page.PageID ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InternalError_InvalidPageId" );
						result.Code = AuthAppResultCode.InvalidValue_PageID;
						break;
					}

					// Effect EffectsをチェックCompositionObjectを見る
					if( !( result = this.CheckEffectSequence( page.InEffect ) ).IsResultSuccess ){
						break;
					}
					if( !( result = this.CheckEffectSequence( page.OutEffect ) ).IsResultSuccess ){
						break;
					}

					// Keys are button IDs across all BOGs of the page; SortedList.Add throws
					// ArgumentException on a duplicate ID, which the outer catch turns into
					// InternalError_InvalidButtonId.
					SortedList IDList = new SortedList();

					for( int j = 0 ; j < page.ButtonOverlapGroup.Count && result.IsResultSuccess ; j++ ){
						ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[j];

						// ButtonIDと静止画サイズのチェック ( ButtonのIDを取得しておく )
						for( int k = 0 ; k < bog.Buttons.Count && result.IsResultSuccess ; k++ ){
							Button button = (Button)bog.Buttons[k];
							if( !IGCheck.CheckButtonSize( button ) ){
								LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , 
													"AllReferencedObjectsShallHaveTheSameWidthAndHeight" , page.Name , bog.Name , button.Name );
								result.Code = AuthAppResultCode.InvalidButtonObjectSize;
								break;
							}

							// Animation判定
							if( !hasAnimationButton ){
								// A button counts as animated when any of its three states has two
								// or more frames.
								if( button.GetNormalStateInfo().ObjectRef.Count >= 2 ){
									hasAnimationButton = true;
								}
								else if( button.GetSelectedStateInfo().ObjectRef.Count >= 2 ){
									hasAnimationButton = true;
								}
								else if( button.GetActivatedStateInfo().ObjectRef.Count >= 2 ){
									hasAnimationButton = true;
								}
							}

							IDList.Add( button.ButtonID , button );
						}
					}
					if( !result.IsResultSuccess ){
						break;
					}

					// IGCheck reports overlapping areas or a shared numeric select value by
					// throwing, and the exception message is added to the log entry.
					try{
						// ButtonOverlapGroup矩形エリアオーバーラップチェック
						IGCheck.CheckButtonAreaOverlap( page.ButtonOverlapGroup );
					}
					catch( Exception ex ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "TwoOrMoreButtonsAreOverlapping"
							, page.Name , ex.Message );
						result.Code = AuthAppResultCode.ButtonOverlap;
						break;
					}

					try{
						// 同一選択番号チェック
						IGCheck.CheckButtonNumericSelectValue( page.ButtonOverlapGroup );
					}
					catch( Exception ex ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , 
											 "ShallNotShareTheSameButtonNumericSelectValueWithButtonInDifferentBOG" , page.Name , ex.Message );
						result.Code = AuthAppResultCode.ButtonNumericSelectValueDuplicate;
						break;
					}

					// ver 1.3.8  version番号判定
					if( displaySetIdx == 0 ){
						// The first display set of an epoch resets every page's version number to
						// 0.
						page.PageVersionNumber = 0;
					}

					// ver 1.3.8 Animation Boundary & redraw bitに合わせて，Frame Rate Codeの値を各Pageで判定する
					if( hasAnimationButton && page.AnimationFrameRateCode == 0 ){
						LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Warning , "AnimationFrameRateCodeIsZero" ,
							epoch.Name , displaySet.Name , page.Name );
					}
						
				} // Page
			} // try
			catch( ArgumentException ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InternalError_InvalidButtonId" );
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}

		/// <summary>
		/// 継続しているDisplaySetをチェックする
		/// </summary>
		/// <param name="displaySet"> 現在チェックしているDisplaySet</param>
		/// <param name="displaySet_prev">前回チェックしていたDisplaySet</param>
		private AuthAppResult CheckContinuousDisplaySet( IGDisplaySet displaySet , IGDisplaySet displaySet_prev ){

			// Page count, stream model, user interface model and user timeout must match the
			// previous display set; the first mismatch ends the check.
			if( displaySet.Pages.Count != displaySet_prev.Pages.Count ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidNumberOfPages" );
				return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
			}
			if( displaySet.StreamModel != displaySet_prev.StreamModel ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidStreamModel" );
				return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
			}
			if( displaySet.UserInterfaceModel != displaySet_prev.UserInterfaceModel ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidUserInterfaceModel" );
				return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
			}
			if( displaySet.UserTumeoutDurationDB != displaySet_prev.UserTumeoutDurationDB ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidUserTimeOutDuration" );
				return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
			}

			// ver 1.3.4 継続している場合エポックフラグの値をチェック
			if( displaySet.EpochFlag != EpochFlag.EpochContinue ){
				// Within an epoch, both timeouts must stay the same from one display set to the
				// next.
				if( displaySet.CompositionTimeoutPtsDB != displaySet_prev.CompositionTimeoutPtsDB ){
					LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidCompositionTimeOutPts" );
					return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
				}

				if( displaySet.SelectionTimeoutPtsDB != displaySet_prev.SelectionTimeoutPtsDB ){
					LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "InvalidSelectionTimeOutPts_ItShouldBeSameValueDuringAEpoch" );
					return new AuthAppResult( AuthAppResultCode.InvalidContinuousPresentation );
				}
			}
			else{
				// ver 1.3.8 非同期ESを含むことで判定を反転させる
				if( displaySet_prev.CompositionTimeoutPtsDB != 0  && displaySet.GetPts() >= displaySet_prev.CompositionTimeoutPtsDB ){
					LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "ThePTSIsNotLessThanCompositionTimeOutPtsOfPreviousES" );
					return new AuthAppResult( AuthAppResultCode.InvalidValue_CompositionTimeoutPTS );
				}
			}

			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// EffectSequenceをチェックする
		/// </summary>
		/// <param name="effectSequence"></param>
		private AuthAppResult CheckEffectSequence( EffectSequence effectSequence ){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			// An empty sequence passes as is; otherwise each effect's composition objects are
			// checked until the first failure.
			if( effectSequence.Effects.Count == 0 ){
				return result;
			}

			foreach( Effect effect in effectSequence.Effects ){
				if( !( result = this.CheckCompositionObject( effect.CompositionObjects ) ).IsResultSuccess ){
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// ODSを差し替えます。
		/// </summary>
		private AuthAppResult ReplaceImageToODS_BeforeEncode(){

			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			// すべてのODSの比較をしなければいけないのでSortedListとして取り出しておく
			SortedList           odsList;

			// DisplaySets
			for( int i = 0 ; i < this.m_ig.NumberOfEpochs && result.IsResultSuccess ; i++ ){
				IGEpoch epoch = (IGEpoch)this.m_ig[ i ];
				for( int j = 0 ; j < epoch.NumberOfDisplaySets && result.IsResultSuccess  ; j++ ){
					IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];


					// Only ODS images already used in the same display set are candidates; a
					// display set without any is skipped.
					odsList = this.GetODSListInDisplaySet( ds );
					if( odsList.Count == 0 ){
						continue;
					}

					// Pages
					for( int k = 0 ; k < ds.Pages.Count && result.IsResultSuccess ; k++ ){
						IGPage page = (IGPage)ds.Pages[k];

						if( !( result = ReplaceImageToODS_EffectSequence_BeforeEncode( page.InEffect , odsList ) ).IsResultSuccess ){
							break;
						}
						if( !( result = ReplaceImageToODS_EffectSequence_BeforeEncode( page.OutEffect , odsList ) ).IsResultSuccess ){
							break;
						}

						for( int l = 0 ; l < page.ButtonOverlapGroup.Count && result.IsResultSuccess ; l++ ){
							ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[l];

							for( int m = 0 ; m < bog.Buttons.Count && result.IsResultSuccess ; m++ ){
								Button button = (Button)bog.Buttons[m];
								bool isReplaced = false;

								NormalStateInfoStruct normalInfo = button.GetNormalStateInfo();
								// The button results are void; only the shared flag decides
								// whether the button is saved.
								this.ReplaceImageToODS_Button_BeforeEncode( normalInfo.ObjectRef , odsList , ref isReplaced );

								SelectedStateInfoStruct selectedInfo = button.GetSelectedStateInfo();
								this.ReplaceImageToODS_Button_BeforeEncode( selectedInfo.ObjectRef , odsList , ref isReplaced );

								ActivatedStateInfoStruct activatedInfo = button.GetActivatedStateInfo();
								this.ReplaceImageToODS_Button_BeforeEncode( activatedInfo.ObjectRef , odsList , ref isReplaced );

								// Saving is skipped when m_noUpdateDB is set, but the swaps in
								// memory remain.
								if( isReplaced && !m_noUpdateDB ){
									result = this.m_pmng.SetAsset( button );
								}
							} // Button
						} // BOG
					} // Page
				} // Displayset
			} // Epoch
			return result;
		}

		/// <summary>
		/// 静止画を差し替えます。
		/// </summary>
		/// <param name="effect_sequence"></param>
		/// <returns></returns>
		private AuthAppResult ReplaceImageToODS_EffectSequence_BeforeEncode( EffectSequence effect_sequence , SortedList odsList ){
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			OdsAsset ods = null;

			for( int i = 0 ; i < effect_sequence.Effects.Count && result.IsResultSuccess ; i++ ){
				Effect effect = (Effect)effect_sequence.Effects[i];
				foreach( CompositionObject compositionObject in effect.CompositionObjects ){
					CodingType codingType = compositionObject.ObjectRef.CodingType;

					if( codingType != CodingType.Still_OSDImage ){
						// The match is looked up by path first and then by hash, and is accepted
						// only if the ODS has no original image or shares the PNG's path. A
						// hash-only match from another file is therefore left alone.
						if( ( ods = this.GetODSAssetByHash( odsList , compositionObject.ObjectRef.HashValue , ((StillImage)compositionObject.ObjectRef).FilePath ) ) != null ){
							if( ods.OrigImage == null || ods.OrigImage.FilePath == compositionObject.ObjectRef.FilePath ){
								compositionObject.ObjectRef = ods;
								if( !this.m_noUpdateDB ){
									if( !( result = this.m_pmng.SetAsset( compositionObject ) ).IsResultSuccess ){
										// The break leaves only the foreach; the outer loop
										// condition stops on the failed result.
										break;
									}
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Buttonの静止画を差し替えます。
		/// </summary>
		private void ReplaceImageToODS_Button_BeforeEncode( ArrayList imageList , SortedList odsList , ref bool isReplaced ){

			OdsAsset ods = null;

			for( int i = 0 ; i < imageList.Count ; i++ ){
				StillImage still = (StillImage)imageList[i];
				if( still.CodingType != CodingType.Still_OSDImage ){
					if( ( ods = this.GetODSAssetByHash( odsList , still.HashValue , ((StillImage)still).FilePath ) ) != null ){
						if( ods.OrigImage == null || ods.OrigImage.FilePath == still.FilePath ){
							// The frame slot adopts the ODS, and the flag tells the caller to save
							// the button.
							imageList[i] = ods;

							isReplaced = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// 表示セット内にある静止画のODSをSortedListに保存する( PNG差し替え用 )
		/// </summary>
		private SortedList GetODSListInDisplaySet( IGDisplaySet displaySet ){

			// ODS-coded images of every page, both effect sequences and every button state, keyed
			// by asset ID so that each appears once.
			SortedList marge = new SortedList();

			for( int j = 0 ; j < displaySet.Pages.Count ; j++ ){
				IGPage page = (IGPage)displaySet.Pages[j];

				this.GetODSList_EffectSequence( page.InEffect , marge );
				this.GetODSList_EffectSequence( page.OutEffect , marge );

				for( int l = 0 ; l < page.ButtonOverlapGroup.Count ; l++ ){
					ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[l];

					for( int m = 0 ; m < bog.Buttons.Count ; m++ ){
						Button button = (Button)bog.Buttons[m];

						NormalStateInfoStruct normalInfo = button.GetNormalStateInfo();
						GetODSList_Button( normalInfo.ObjectRef , marge );
						SelectedStateInfoStruct selectedInfo = button.GetSelectedStateInfo();
						GetODSList_Button( selectedInfo.ObjectRef , marge );
						ActivatedStateInfoStruct activatedInfo = button.GetActivatedStateInfo();
						GetODSList_Button( activatedInfo.ObjectRef , marge );
					}
				}

			}

			return marge;
		}
		/// <summary>
		/// EffectSequence内のODSをリストに登録します。
		/// </summary>
		/// <param name="effect_sequence"></param>
		private void GetODSList_EffectSequence( EffectSequence effect_sequence , SortedList odsList ){
	
			for( int i = 0 ; i < effect_sequence.Effects.Count  ; i++ ){
				Effect effect = (Effect)effect_sequence.Effects[i];
				for( int j = 0 ; j < effect.CompositionObjects.Count ; j++ ){
					CompositionObject compositionObject = (CompositionObject)effect.CompositionObjects[j];
					if( compositionObject.ObjectRef.CodingType == CodingType.Still_OSDImage &&
						!odsList.Contains( compositionObject.ObjectRef.ID ) ){
						odsList.Add( compositionObject.ObjectRef.ID , compositionObject.ObjectRef );
					}

				} // composition objects
			} // Effects

		}
		/// <summary>
		/// Buttonの静止画のうちODSをリストに登録します。
		/// </summary>
		/// <param name="imageList"></param>
		private void GetODSList_Button( ArrayList imageList , SortedList odsList ){

			for( int i = 0 ; i < imageList.Count ; i++ ){
				StillImage img = (StillImage)imageList[i];

				if( img.CodingType == CodingType.Still_OSDImage &&
					!odsList.Contains( img.ID ) ){
					odsList.Add( img.ID , img );
				}
			}

		}

		/// <summary>
		/// ODSファイルパスとハッシュ値を比較してODSを取得する
		/// </summary>
		private OdsAsset GetODSAssetByHash( SortedList odsList , byte[] hash , string filePath ){

			OdsAsset result = null;

			for( int i = 0 ; i < odsList.Count ; i++ ){
				OdsAsset ods = (OdsAsset)odsList.GetByIndex(i);

				// First pass: an ODS whose original image path equals the given path wins.
				if( ods.OrigImage != null && string.Compare( ods.OrigImage.FilePath , filePath ) == 0 ){
					result = ods;
					break;
				}
			}
			if( result != null ){
				return result;
			}

			// Second pass: the first ODS in ascending ID order whose hash matches.
			for( int i = 0 ; i < odsList.Count ; i++ ){
				OdsAsset ods = (OdsAsset)odsList.GetByIndex(i);

				if( ObjectHash.HashCmp( hash , ods.HashValue ) ){
					result = ods;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// エラー発生時、一番「ありそうな原因」を表示する
		/// </summary>
		private void DisplayRepresentativeErrMsg(){

			// Out-of-range counters such as uint.MaxValue fall through to the IG-level message;
			// for example, a valid epoch with display set index 5 out of 3 gives the epoch-level
			// message.
			string epochName = null , dsName = null;

			// とりあえず、エポックとデイスプレイセットの名前だけ出力
			if( this.m_totalEpochCount < this.m_ig.Epochs.Count ){
				IGEpoch epoch = (IGEpoch)this.m_ig.Epochs[(int)this.m_totalEpochCount];			
				epochName = epoch.Name;

				if( this.m_currentDisplaySet < epoch.DisplaySets.Count ){
					IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[(int)this.m_currentDisplaySet];
					dsName = displaySet.Name;
				}
			}

			if( epochName != null && dsName != null ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "IGEncodeError_DisplaySet" , this.m_ig.Name , epochName , dsName );
			}
			else if( epochName != null ){
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "IGEncodeError_Epoch" , this.m_ig.Name , epochName );
			}
			else{			
				LogCtrl.OutPutByKey( LogWindowType.Result , LogType.Error , "IGEncodeError" , this.m_ig.Name );
			}

		}

		/// <summary>
		/// ボタンの名前を変更する
		/// FlashToPG（ボタン置き換え）の時に仮の名前がついているのでそれを置き換える
		/// ボタンの名前とIDが違うとエラーになるので、それを合わせる
		/// </summary>
		/// <param name="page"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		private Button GetButtonAssetInPage( IGPage page , long ID ){
			// Searches every BOG of the page for a button with this asset ID; returns null if none
			// is found.
			Button result = null;

			for( int i = 0 ; i < page.ButtonOverlapGroup.Count ; i++ ){
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				if( ( result = GetButtonAssetInBOG( bog , ID ) ) != null ){
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// ボタンの名前を変更する
		/// FlashToPG（ボタン置き換え）の時に仮の名前がついているのでそれを置き換える
		/// ボタンの名前とIDが違うとエラーになるので、それを合わせる
		/// </summary>
		/// <param name="bog"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		private Button GetButtonAssetInBOG( ButtonOverlapGroup bog , long ID ){
			// Returns the first button in the BOG whose asset ID matches, or null.
			Button result = null;

			for( int i = 0 ; i < bog.Buttons.Count ; i++ ){
				Button button = (Button)bog.Buttons[i];

				if( button.ID == ID ){
					result = button;
					break;
				}
			}
			return result;
		}


		/// <summary>
		/// 前ESと後ろESのセグメント構造を設定
		/// </summary>
		/// <returns></returns>
		private void SetSegmentConstruction_PrevES( bool isCheck ){
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			// Only the last epoch of the previous ES is replayed.
			IGAsset ig = (IGAsset)this.m_prevESAsset;
			IGEpoch epoch = (IGEpoch)ig.Epochs[ig.Epochs.Count-1];

			this.InitSegmentManagers();
			for( int j = 0 ; j < epoch.NumberOfDisplaySets && result.IsResultSuccess ; j++ ){
				IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];

				// Always called in check mode, with the first display set as head and a display
				// set count of 0.
				if( !( result = this.CurrentSegmentManager.SetSegmentConstruction( true ,
																				 ( j == 0 ? true : false ) ,
																				 0 ,
																				 ds ,
																				 m_prevDisplaySet ,
																				 null ) ).IsResultSuccess ){
					break;
				}

				// VersionNumber
				if( !isCheck ){
					// In encode mode only, page version numbers are set from the second display
					// set onward against the one before it.
					if( j != 0 ){
						((IGSegmentManager)this.CurrentSegmentManager).SetPageVersionNumber( ds , (IGDisplaySet)m_prevDisplaySet );
					}
				}

				this.ChangeCurrentSegmentManager();
				// Leaves m_prevDisplaySet on the previous ES's last display set, which the main
				// loops then use as their predecessor.
				this.m_prevDisplaySet = ds;
			}

			if( !result.IsResultSuccess ){
				string message = string.Format( MessageResourceAccessor.GetMessage(  "InternalError_PreviousESEncodeError" ) , ig.Name , this.m_ig.Name );
				// Thrown rather than returned, so callers handle it in their catch blocks.
				throw new InvalidDataException( message );
			}
		}

		/// <summary>
		/// エポック単位にエポックのリストを初期化します。( 前ESがあった場合はパターンが異なります )
		/// </summary>
		/// <param name="epoch"></param>
		private void RegistStillImagesInEpoch( IGEpoch epoch ){

			// The epoch's still image list is reset, then every effect object and every button
			// state frame is registered.
			this.m_odsManager.InitStillImageListOfEpoch();

			for( int i = 0 ; i < epoch.NumberOfDisplaySets ; i++ ){
				IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[i];

				for( int j = 0 ; j < ds.Pages.Count ; j++ ){
					IGPage page = (IGPage)ds.Pages[j];

					this.RegistStillImagesInEpoch_EffectSequence( page.InEffect );
					this.RegistStillImagesInEpoch_EffectSequence( page.OutEffect );

					for( int k = 0 ; k < page.ButtonOverlapGroup.Count ; k++ ){
						ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[k];

						for( int l = 0 ; l < bog.Buttons.Count ; l++ ){
							Button button = (Button)bog.Buttons[l];

							NormalStateInfoStruct normalInfo = button.GetNormalStateInfo();
							this.m_odsManager.RegistStillImagesInEpoch( normalInfo.ObjectRef );

							SelectedStateInfoStruct selectedInfo = button.GetSelectedStateInfo();
							this.m_odsManager.RegistStillImagesInEpoch( selectedInfo.ObjectRef );

							ActivatedStateInfoStruct activatedInfo = button.GetActivatedStateInfo();
							this.m_odsManager.RegistStillImagesInEpoch( activatedInfo.ObjectRef );
						}
					}
				}
			}
		}

		/// <summary>
		/// 前ESがあったときに静止画を取得する
		/// </summary>
		/// <param name="effect_sequence"></param>
		private void RegistStillImagesInEpoch_EffectSequence( EffectSequence effect_sequence ){
			for( int i = 0 ; i < effect_sequence.Effects.Count ; i++ ){
				Effect effect = (Effect)effect_sequence.Effects[i];
				foreach( CompositionObject compositionObject in effect.CompositionObjects ){
					this.m_odsManager.RegistStillImagesInEpoch( compositionObject.ObjectRef );
				} // composition objects
			} // Effects
		}

		/// <summary>
		/// InitVideoFrameGrid
		/// </summary>
		/// <returns></returns>
		private AuthAppResult InitVideoFrameGrid(){
			AuthAppResult result = null;

			// RetainedPGAsset, OffSyncPGAsset の場合は VideoGrid は作る
			this.m_videoFrameGrid = new VideoFrameGrid_IG( this.m_videoAsset , this.m_vesInfo_video , this.m_presentationStartTime, this.m_presentationEndTime,
														   this.m_ig , this.m_videoOffset , this.m_syncStartPTSOfPlayItem,m_adjustEncodeMode);
			this.m_segmentManager[0].VideoFrameGrid = m_videoFrameGrid;
			this.m_segmentManager[1].VideoFrameGrid = m_videoFrameGrid;

			if( this.m_apDisplaySetManager != null ){
				this.m_apDisplaySetManager.VideoFrameGrid = m_videoFrameGrid;
			}

			// Init's failure result is returned as it is.
			if( !( result = this.m_videoFrameGrid.Init() ).IsResultSuccess ){
				return result;
			}

			if( this.m_noUpdateDB ){
				// The asset factory is switched to no-update only after a successful Init.
				this.m_assetFactory.NoUpdateDB();    
			}

			return result;
		}

		/// <summary>
		/// Synchunuous Check用のFirstEpocチェック( PTS DTS だけのチェック )
		/// </summary>
		/// <returns></returns>
		public AuthAppResult CheckFirstEpoch(){

			// Public entry for the synchronous check: sets up the grid, then checks only PTS and
			// DTS at the start of the IG.
			AuthAppResult result  = null;

			// 最初だけ作る
			if( !( result = this.InitVideoFrameGrid() ).IsResultSuccess ){
				return result;
			}

			// TimeCodeの計算
			if( !( result = this.CheckFirstEpoch_TimeCode() ).IsResultSuccess ){
				return result;
			}

			return result;
		}

		/// <summary>
		/// CheckFirstEpochのTimeCode 計算用
		/// </summary>
		/// <returns></returns>
		private AuthAppResult CheckFirstEpoch_TimeCode(){
			AuthAppResult        result             = new AuthAppResult( AuthAppResultCode.Success );

			try{
				this.m_totalEpochCount    = 0;
				this.m_totalDisplaySetCount = 0;
				this.m_currentDisplaySet = 0;
				for( int i = 0 ; i < this.m_ig.NumberOfEpochs && result.IsResultSuccess ; i++ ){
					IGEpoch epoch = (IGEpoch)this.m_ig[i];

					// エポック切り替え
					this.InitSegmentManagers();

					for( int j = 0 ; j < epoch.NumberOfDisplaySets && result.IsResultSuccess ; j++ ){
						IGDisplaySet ds = (IGDisplaySet)epoch.DisplaySets[j];

						// セグメント構造を設定
						bool isHead = false;
						// Only EpochStart counts as a head here.
						if( ds.EpochFlag == EpochFlag.EpochStart ){
							isHead = true;
						}
						if( !( result = this.CurrentSegmentManager.SetSegmentConstruction( true , isHead ,
							this.m_totalDisplaySetCount , 
							ds ,
							this.m_prevDisplaySet ,
							null ) ).IsResultSuccess ){
							break;
						}

						// PTS DTS
						if( !( result = this.CheckPTSDTS( ds.EpochFlag ) ).IsResultSuccess ){
							break;
						}

						this.ChangeCurrentSegmentManager();
						this.m_prevDisplaySet = ds;

						// The current epoch's loop ends at the moment the running display set
						// count reaches 2.
						if( ++m_totalDisplaySetCount == 2 ){
							break;
						}
						this.m_currentDisplaySet++;
					}
					if( !result.IsResultSuccess ){
						break;
					}

					this.m_totalEpochCount++;
					this.m_currentDisplaySet = 0;
				}
			} // try
			catch( Exception ex ){
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ex.Message );
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}
	}
}
