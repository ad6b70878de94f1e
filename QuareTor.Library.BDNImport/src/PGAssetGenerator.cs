/*
 * Turns an imported BDN description into a PG asset tree. GenerateAssets creates the PG asset and
 * a PGEpochManager, then walks the events in order. For each event it takes an epoch, merges
 * palettes, creates ODS assets and calls CreateAssetProc. CreateAssetProc expands every effect of
 * every graphic into timed steps that carry palettes or composition objects. CreateDisplaySetInfo
 * cuts the event at the step boundaries into display set intervals, and CreateDisplaySets builds
 * one PGDisplaySet per interval. Events share state through m_bdn.PrevGraphicInfoList, so a
 * continue event can take over the previous event's position, crop, palette and image.
 * GenerateAssets must run first, because it creates the m_epochManager that later steps query.
 */
using System;
using System.Collections;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.EncDec;
using QuareTor.UI.Log;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// Pg素材データ作成クラス
	/// </summary>
	public partial class PGAssetGenerator : AssetGenerator
	{
		#region フィールド
		/// <summary>字幕素材</summary>
		private PGAsset m_pg = null;

		/// <summary>エポック保存用 キー:ALF素材ID</summary>
		private SortedList m_epochList = null;

		/// <summary>静止画データリスト</summary>
		private SortedList m_stillImageAssetList = null;

		/// <summary>エポック管理</summary>
		private PGEpochManager m_epochManager = null;
		/// <summary> 静止画素材をGUIに登録するかどうかフラグ(true : 登録, false : 未登録)</summary>
		private	bool		m_registStillImage	= false;

		/// <summary>
		/// APインターバルタイム
		/// </summary>
		private ulong m_APInterval = 0;
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bdn">BdnClassオブジェクト</param>
		/// <param name="parent">BdnImportクラス</param>
		/// <param name="assetFactory">AssetFactoryクラス</param>
		/// <param name="pmng">プロジェクト情報管理オブジェクト</param>
		/// <param name="registStillImage">静止画素材をGUIに登録するかどうか(true : 登録, false : 未登録)</param>
        public PGAssetGenerator(BdnClass bdn, BdnImport parent, AssetFactory assetFactory, ProjectMng pmng, bool registStillImage, ulong APInterval)
			: base(bdn, parent, assetFactory, pmng)
		{
			// Epochs are keyed by ID, so an epoch that several consecutive events share is stored
			// only once.
			this.m_epochList = new SortedList();
			// Receives assets only through RegistStillImageAsset, and only while
			// m_registStillImage is true. At the end of GenerateAssets it becomes m_dataAssetList.
			this.m_stillImageAssetList = new SortedList();
			this.m_registStillImage	= registStillImage;
			// Kept until GenerateAssets copies it onto the new PG asset.
			this.m_APInterval = APInterval;


		}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// 静止画素材をGUIに登録するかどうかの設定
		/// </summary>
		public bool RegistStillImage
		{
			// Write-only. A change affects RegistStillImageAsset calls made afterwards and the
			// list swap at the end of GenerateAssets.
			set { m_registStillImage = value; }
		}
		#endregion
		
		#region オーバーライドメソッド
		/// <summary>
		/// 素材データを作成
		/// </summary>
		/// <returns>AuthAppResult</returns>
		public override AuthAppResult GenerateAssets()
		{
			// Starts as Success and is reassigned by each step. The event loop condition also
			// tests it, so a failed AddAsset ends the loop without a break.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
		
			// Overwritten for every event by GetNextEventEpoch. CreateDisplaySets then gives it to
			// the first display set of that event only.
			EpochFlag compositionState = EpochFlag.EpochStart;

			// Declared outside the try so the error reporting after the loop can name the event
			// that was being processed when the loop stopped.
			int eventCount = 0;
			try
			{
				// NewPG fills m_pg through ref. On failure the method returns before any buffer or
				// epoch manager exists.
				if (!(authAppResult = m_assetFactory.NewPG(ref m_pg)).IsResultSuccess) { return authAppResult; }
				// m_pg becomes the base class's ParentAsset before any child asset is created
				// below.
				this.ParentAsset = this.m_pg;
				this.m_pg.LanguageCode = this.m_bdn.Description.LanguageCode;
				this.m_pg.FrameRate  = this.m_bdn.Description.Format.VideoFrameRate;
				// Width and height are narrowed to ushort for the PG asset. The video format
				// values are still used unnarrowed later, for clipping and cropping.
				this.m_pg.VideoWidth  = (ushort)this.m_bdn.Description.Format.VideoWidth;
				this.m_pg.VideoHeight = (ushort)this.m_bdn.Description.Format.VideoHeight;
				this.m_pg.DropFrame = this.m_bdn.Description.Format.DropFrame;
				this.m_pg.ImportFilePath = this.m_parent.ImportFilePath;

				m_frameDuration = this.m_bdn.Description.Format.FrameDuration;

				this.m_pg.APInterval = m_APInterval;

				// Both work buffers are allocated on every GenerateAssets call and dropped again
				// in Free.
				this.m_OdsDataBuff = new byte[4147200];
				this.m_segmentDataBuff = new byte[2073600];
				
				// The manager receives this generator as well as the factory. CreateEpochConstruct
				// must succeed before the loop, because GetNextEventEpoch, GetMaxStep and
				// GetMinIntervalOfNonPaletteUpdate are asked about the events afterwards.
				this.m_epochManager = new PGEpochManager(this.m_parent, this.m_bdn, this, this.m_assetFactory, this.m_pmng);
				if (!(authAppResult = m_epochManager.CreateEpochConstruct()).IsResultSuccess) { return authAppResult; }
				
				//BdnEventにインデックスを振る
				for (UInt16 i = 0; i < this.m_bdn.Events.NumOfEvents; i++)
				{
					BdnEvent bdnEvent;
					bdnEvent = this.m_bdn.Events[i];
					// Gives each event its position 0 to N-1. CreateAssetProc passes Event.Index
					// to the epoch manager's per-event queries.
					bdnEvent.Index = i;
				}
				// The total equals the event count, and AddProgress is called once at the end of
				// each completed iteration.
				m_parent.SetNumberOfTotalTransaction("Creating PG data structure...", (uint)(this.m_bdn.Events.NumOfEvents));

				// The loop ends when every event is done, when a result fails, or when a cancel or
				// failure breaks out of it.
				for (; eventCount < this.m_bdn.Events.NumOfEvents && authAppResult.IsResultSuccess; eventCount++)
				{
					// Set when at least one graphic of a continue event took over the previous
					// palette and image. It decides whether m_bdn.OrgYUVPalette is replaced
					// further down.
					bool isUsePrevGraphicInfo = false;
					// Cancel is checked before each event. The Cancel code keeps the error output
					// after the loop silent.
					if (IsCancel())
					{	// 中止キー押下時
						authAppResult.Code = AuthAppResultCode.Cancel;
						break;
					}
					BdnEvent bdnEvent;
					bdnEvent = this.m_bdn.Events[eventCount];

					//----------------------------
					//PGデータ用エポック作成
					PGEpoch epoch = null;
					// Returns both the epoch for this event and its composition state. A failure
					// breaks the loop and is then reported with the event number.
					if (!(authAppResult = m_epochManager.GetNextEventEpoch(out epoch, out compositionState)).IsResultSuccess)
					{
						break;
					}
					// SortedList.Add throws on a duplicate key, and consecutive events can get the
					// same epoch back, so the ID is tested first.
					if(!this.m_epochList.Contains(epoch.ID))
					{
						this.m_epochList.Add(epoch.ID, epoch);
					}

					// ContinueEventFlag( 直前のグラフィックデータの引継ぎ)
					if( bdnEvent.ContinueEventFalg)
					{
						// Each graphic is handled on its own. Only graphics for which
						// SetPrevGraphicPaletteAndImage finds a stored match receive the previous
						// still image and palette entries.
						for(int gpCount=0; gpCount<bdnEvent.NumberOfObjects; gpCount++)
						{
							// パレットと表示データの引継ぎ
							IGPGPalette allSettingPalette = null;
							BdnGraphic bdnGpTarget = bdnEvent.GetGraphic(gpCount);
							StillImage	allSettingImageRef	= bdnGpTarget.StillImage;
							// The && evaluates the lookup only when a fresh palette object was
							// obtained. The lookup copies the stored YUV palette into that object
							// and replaces allSettingImageRef.
							if(	( authAppResult = m_assetFactory.GetNewPaletteObject(ref allSettingPalette) ).IsResultSuccess &&
								SetPrevGraphicPaletteAndImage(bdnEvent, bdnGpTarget, ref allSettingPalette, ref allSettingImageRef) )
							{
								// Update Color entry ID 
								bdnGpTarget.StillImage	= allSettingImageRef;
								// For an OSD-coded image the pixel data is read back from the
								// taken-over ODS asset, so the graphic carries the pixels of the
								// image it now refers to.
								if (allSettingImageRef.CodingType == CodingType.Still_OSDImage)
								{
									StillImage.PixelData pixelData = new StillImage.PixelData();
									((OdsAsset) allSettingImageRef).GetSettingImageData(out pixelData);
									bdnGpTarget.PixelData = pixelData;
								}
								
								// The graphic's own palette is rebuilt entry by entry from the
								// taken-over palette, in entry order.
								bdnGpTarget.ImagePalette.Clear();
								for(int i=0; i<allSettingPalette.YUVPalette.EntryCount; i++)
								{
									bdnGpTarget.ImagePalette.Add( allSettingPalette.YUVPalette.entries[i]);
								}
								isUsePrevGraphicInfo = true;
							}
						}
					}

					// パレット合成
					IGPGPalette allSettingColorPalette = null;
					// A fresh palette object for the whole event. Failures here and up to the
					// palette branch return at once, which skips the error output, the list swap
					// and the final PG flags below.
					if (!(authAppResult = m_assetFactory.GetNewPaletteObject(ref allSettingColorPalette)).IsResultSuccess)
					{
						return authAppResult;
					}
					bdnEvent.Palette = allSettingColorPalette;
					// Runs on the parent importer before the palette branch. A failure returns
					// directly.
					authAppResult = m_parent.GetEditStillImage(bdnEvent);
					if (!authAppResult.IsResultSuccess) { return authAppResult; }
					// Events marked as not divided with other than two objects skip uniting. The
					// first graphic's palette becomes the event palette, and its entry count
					// becomes the offset. For example, 40 entries give PaletteEntryOffset 40, and
					// MakePaletteForColor and AdjustedPalette then treat entries 0 to 39 as the
					// first graphic's range. All other events go through
					// UnitingPalettesAndChangeImageData.
					if(bdnEvent.NoDivideEventFalg && bdnEvent.NumberOfObjects != 2)
					{
						allSettingColorPalette.YUVPalette = bdnEvent.GetGraphic(0).ImagePalette.YUVPalette;
						bdnEvent.Palette = allSettingColorPalette;
						bdnEvent.PaletteEntryOffset = (ushort)bdnEvent.Palette.YUVPalette.EntryCount;
					}
					else
					{
						authAppResult = m_parent.UnitingPalettesAndChangeImageData(bdnEvent);
						if (!authAppResult.IsResultSuccess) 
						{ 
							return authAppResult; 
						}
					}

					// A continue event that took over previous graphics leaves OrgYUVPalette as it
					// was. Every other event stores its own event palette there.
					if (!bdnEvent.ContinueEventFalg || !isUsePrevGraphicInfo)
					{
						m_bdn.OrgYUVPalette = bdnEvent.Palette.YUVPalette;
					}
					
					// ODS assets are created with the current registration flag before the display
					// sets of the event are built.
					if (!(authAppResult = CreateOdsAsset(bdnEvent, this.m_registStillImage)).IsResultSuccess) { break; }

					//Displayset, composition object, Window の作成
					if (!(authAppResult = CreateAssetProc(compositionState, epoch, bdnEvent)).IsResultSuccess) { break; }

					// The AddAsset result becomes the loop result, so a failure here stops the
					// loop after AddProgress has still counted this event.
					authAppResult = m_assetFactory.AddAsset();
					AddProgress();
				}
			}
			catch (InvalidDataException ex)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError, ex.Message);
				authAppResult.Code = AuthAppResultCode.Error;
			}
			catch (OutOfRangeException ex)
			{	
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError, ex.Message);
				authAppResult.Code = AuthAppResultCode.Error;
			}
			catch (MaxOverException ex)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnExceptionError, ex.Message);
				authAppResult.Code = AuthAppResultCode.Error;
			}

			// エラー処理
			if (!authAppResult.IsResultSuccess && authAppResult.Code != AuthAppResultCode.Cancel)
			{	// メモリ確保失敗時
				// An Error code only logs the general import failure. Any other failure is
				// reported with a one-based event number and the first graphic's file name, while
				// the loop has not reached the end. For example, a failure with eventCount 4
				// reports event 5.
				if (authAppResult.Code == AuthAppResultCode.Error)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BDNImportFailed");
				}
				else if (eventCount != this.m_bdn.Events.NumOfEvents)
				{
					BdnError.ErrorOutput(AuthAppResultCode.BdnPGProcessError, eventCount + 1, this.m_bdn.Events[eventCount].GetGraphic(0).FileName);
				}
			}

			if(!m_registStillImage)
			{
				for(int i=0; i<m_dataAssetList.Count; i++)
				{
					StillImage	ignoreRegistImage = (StillImage)m_dataAssetList.GetByIndex(i);
				}
				m_dataAssetList = null;
			}
			// From here on the base list holds only the still image assets collected while
			// registration was on. Without registration it is an empty list.
			m_dataAssetList = m_stillImageAssetList;

			if( authAppResult.IsResultSuccess)
			{
				// Both flags are set only on success, so a failed or cancelled import returns the
				// PG asset without them.
				m_pg.NonDisplayChildrenFlag = true;
				m_pg.FirstEpochCompositionState = EpochFlag.EpochStart;
			}
			return authAppResult;
		}

		/// <summary>
		/// DisplaySet等の作成
		/// </summary>
		/// <param name="compositionState">Epoch 状態</param>
		/// <param name="epoch">PGEpoch</param>
		/// <param name="Event">BdnEventクラス</param>
		/// <returns>成否</returns>
		public AuthAppResult CreateAssetProc(EpochFlag compositionState, PGEpoch epoch, BdnEvent Event)
		{
			// Every early return passes the failing result straight back. GenerateAssets then
			// breaks its loop and reports the event.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList effectInfo1 = new ArrayList();			//Event内のスタート時間を反映した各グラフィックのエフェクト全体の情報
			ArrayList effectInfo2 = new ArrayList();			//Event内のスタート時間を反映した各グラフィックのエフェクト全体の情報
			// Keyed by time, so every boundary appears once and GetKey returns them in ascending
			// order. Each pair of neighbouring keys later becomes one display set interval.
			SortedList divideTimeList = new SortedList();
			ArrayList createDispInfoList = new ArrayList();

			// Effects of the first graphic go to effectInfo1. Every later graphic goes to
			// effectInfo2 with GraphicNum 1, so only two graphics are told apart.
			for(int bdnGraphicCount = 0; bdnGraphicCount < Event.NumberOfObjects; bdnGraphicCount++)
			{
				ArrayList startTimeOrderEffectList = new ArrayList();
				BdnGraphic bdnGraphic = Event.GetGraphic(bdnGraphicCount);
				// The effects are sorted by start time, so each Make call can continue from the
				// end state that the previous effect of the same kind left in prevPosition,
				// prevCrop or prevColor.
				SortEffectStartTimeOrder(Event, bdnGraphic, startTimeOrderEffectList);

				// These hold the end state of the last effect of each kind for this graphic. They
				// restart as null for every graphic, and the Make methods create them when they
				// are still null.
				Position prevPosition	= null;
				Crop prevCrop			= null;
				Color prevColor			= null;
				
				if (Event.ContinueEventFalg)
				{	//コンティニューイベントだったら
					CompositionObject prevCompositionObject	= null;
					// A fresh object is requested first. SetPrevGraphicComposition replaces the
					// reference with the stored object when a match is found.
					m_assetFactory.GetNewCompositionObject( ref prevCompositionObject);
					if(SetPrevGraphicComposition(Event, bdnGraphic, ref prevCompositionObject))
					{
						if (prevPosition == null) 
						{
							prevPosition = new Position();
						}
						if (prevCrop == null)
						{ 
							prevCrop = new Crop(); 
						}
						// The taken-over position is marked relative, so a relative Position
						// effect starts from where the previous event left the graphic.
						prevPosition.X = prevCompositionObject.CompositionPosition.HorizontalPosition;
						prevPosition.Y = prevCompositionObject.CompositionPosition.VerticalPosition;
						prevPosition.IsRelative = true;
						
						// The crop is taken over only when the stored object was cropped.
						// Otherwise prevCrop stays a default Crop.
						if(prevCompositionObject.ObjectCroppingFlag)
						{
							prevCrop.Height_Bottom	= prevCompositionObject.CroppingRectDB.Height;
							prevCrop.Width_Right	= prevCompositionObject.CroppingRectDB.Width;
							prevCrop.X_Left			= prevCompositionObject.CroppingRectDB.HorizontalPosition;
							prevCrop.Y_Top			= prevCompositionObject.CroppingRectDB.VerticalPosition;
							prevCrop.IsRelative		= true;
						}
					}
				}
				
				//エフェクトに関する情報
				for(int bdnEffectCount = 0; bdnEffectCount < bdnGraphic.NumberOfEffects && authAppResult.IsResultSuccess; bdnEffectCount++)
				{	// Eventに属する全てのObjectの全てのエフェクトに関する情報を追加してゆく
                    // These are filled per effect. GetEffectTime gives the start time and
                    // duration, and the epoch manager gives the interval between steps, the step
                    // count, the time after which the last division is stretched, and the minimum
                    // interval.
                    ulong effectStartTime = 0;
                    ulong effectDuration = 0;
                    ulong secondStepStartTime = 0;
                    ulong lastDisplaySetStartTime = 0;
                    ulong minimumInterval=0;
                    int  adjustedSteps = 0;
					
					// エフェクト開始時刻の取得
					BdnEffect bdnEffect = (BdnEffect)startTimeOrderEffectList[bdnEffectCount];
					GetEffectTime(Event, bdnEffect, ref effectStartTime, ref effectDuration);

                    // The step count and interval come from the epoch manager and replace
                    // bdnEffect.Steps. A failure returns at once.
                    authAppResult = GetAdjustedStepsAndInterval(effectStartTime, Event.Index, bdnEffect.Steps, effectDuration, bdnEffect.Type, out secondStepStartTime, out adjustedSteps, out lastDisplaySetStartTime, out minimumInterval);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }

					ArrayList paletteList   = new ArrayList();		//各ステップ毎のパレットリスト
					ArrayList compositionList  = new ArrayList();		//各ステップ毎のコンポジションリスト（クロップ・ポジション情報)

					// Fade and Color effects fill paletteList, Crop and Position effects fill
					// compositionList, one entry per step. Any other type leaves both lists empty.
					if (bdnEffect.Type == EffectType.Fade)
					{
						authAppResult = MakePaletteForFade(paletteList, bdnEffect.Fade.FadeType, adjustedSteps, bdnGraphicCount, Event);
					}
					else if (bdnEffect.Type == EffectType.Color)
					{
						authAppResult = MakePaletteForColor(paletteList, bdnEffect.Color, ref prevColor, Event.Palette, adjustedSteps, Event.PaletteEntryOffset, bdnGraphicCount, bdnGraphic.IamgeEntryIDInfoList);
					}
					else if (bdnEffect.Type == EffectType.Crop)
					{
						authAppResult = MakeCompositionForCrop(compositionList, bdnGraphic, adjustedSteps, bdnEffect.Crop, ref prevCrop, epoch);
					}
					else if (bdnEffect.Type == EffectType.Position)
					{
						authAppResult = MakeCompositionForPos(compositionList, bdnGraphic, adjustedSteps, bdnEffect.Position, ref prevPosition, epoch);
					}

					if (!authAppResult.IsResultSuccess) { return authAppResult; }

					// There are adjustedSteps + 1 steps. Example: start 1000, duration 300,
					// interval 100, 3 steps. The starts are 1000, 1100, 1200 and 1300. The ends
					// are 1100, 1200 and 1300, and the last step ends at Event.OutTC.
					for(int i=0; i<(adjustedSteps+1); i++)
					{
						BdnEffectStepInfo bdnEffectStepInfo = new BdnEffectStepInfo();
						
						// Once interval × i goes past the duration, the start is held at effect
						// start + duration, so steps never begin after the effect has ended.
						if(effectDuration >= (ulong)((ulong)secondStepStartTime * (ulong)i))
						{
							bdnEffectStepInfo.StartTime = (ulong)(effectStartTime + (ulong)secondStepStartTime * (ulong)i);
						}
						else
						{
							bdnEffectStepInfo.StartTime = (ulong)(effectStartTime + effectDuration);
						}
						
						// The last step always runs to the event's out time, so the final effect
						// state stays until the event ends.
						if( i == adjustedSteps)
						{
							bdnEffectStepInfo.EndTime = (ulong)(Event.OutTC);
						}
						else if (effectDuration >= (ulong)((ulong)secondStepStartTime * (ulong)(i+1)))
						{
							bdnEffectStepInfo.EndTime = (ulong)(effectStartTime + (ulong)secondStepStartTime * (ulong)( i + 1 ));
						}
						else
						{
							bdnEffectStepInfo.EndTime = (ulong)(effectStartTime + effectDuration);
						}
						
						// An empty or reversed step ends the loop, and the remaining steps of this
						// effect are dropped. This happens once the clamped start reaches the
						// clamped end.
						if( bdnEffectStepInfo.StartTime >= bdnEffectStepInfo.EndTime)
						{
							break;
						}
						
						// In the last division of an effect's original event, a step that reaches
						// past lastDisplaySetStartTime is stretched to OutTC. Setting i to
						// adjustedSteps makes this step the last one.
						if(bdnEffectStepInfo.EndTime > lastDisplaySetStartTime && IsLastDivideEvent(Event, bdnEffect))
						{
							bdnEffectStepInfo.EndTime = (ulong)(Event.OutTC);
							i = adjustedSteps;
						}
						
						// Steps are clipped at the event end, because the effect times come from
						// the original event and can run past a divided event.
						if(bdnEffectStepInfo.EndTime > Event.OutTC)
						{
							bdnEffectStepInfo.EndTime = (ulong)(Event.OutTC);
						}
						
						// Only steps that start inside [InTC, OutTC) are recorded. Steps that fall
						// into an earlier division of the same original event are skipped.
						if( Event.InTC <= bdnEffectStepInfo.StartTime &&  Event.OutTC > bdnEffectStepInfo.StartTime)
						{
							bdnEffectStepInfo.EffectType = bdnEffect.Type;
							bdnEffectStepInfo.MinimumInterval = minimumInterval;
							
							if (bdnEffect.Type == EffectType.Fade || bdnEffect.Type == EffectType.Color)
							{
								// The step index i picks the matching entry, so the palette and
								// composition lists must have as many entries as there are steps.
								bdnEffectStepInfo.Palette = (IGPGPalette)paletteList[i];
							}
							if (bdnEffect.Type == EffectType.Crop || bdnEffect.Type == EffectType.Position)
							{
								bdnEffectStepInfo.CompositionObject = (CompositionObject)(compositionList[i]);
							}
							
							// The first recorded step of a graphic is moved back to InTC when
							// earlier steps were skipped. This way the event starts with an effect
							// state instead of a gap.
							if(bdnGraphicCount == 0 && effectInfo1.Count == 0 && i > 0)
							{
								bdnEffectStepInfo.StartTime = (ulong)(Event.InTC);
							}
							if(bdnGraphicCount == 1 && effectInfo2.Count == 0 && i > 0)
							{
								bdnEffectStepInfo.StartTime = (ulong)(Event.InTC);
							}
							
							// Both ends of every recorded step become boundaries. Duplicate times
							// are skipped because Add would throw on them.
							if(!divideTimeList.ContainsKey(bdnEffectStepInfo.StartTime))
							{
								divideTimeList.Add(bdnEffectStepInfo.StartTime, bdnEffectStepInfo.StartTime);
							}
							if(!divideTimeList.ContainsKey(bdnEffectStepInfo.EndTime))
							{
								divideTimeList.Add(bdnEffectStepInfo.EndTime, bdnEffectStepInfo.EndTime);
							}
							
							if(bdnGraphicCount == 0)
							{
								effectInfo1.Add(bdnEffectStepInfo);
							}
							else
							{
								bdnEffectStepInfo.GraphicNum = 1;
								effectInfo2.Add(bdnEffectStepInfo);
							}
						}
					}
				}
			}

			// InTC and OutTC are always boundaries, so an event without effects still yields one
			// interval covering the whole event.
			if(!divideTimeList.ContainsKey(Event.InTC))
			{
				divideTimeList.Add(Event.InTC, Event.InTC);
			}

			if(!divideTimeList.ContainsKey(Event.OutTC))
			{
				divideTimeList.Add(Event.OutTC, Event.OutTC);
			}

            ulong displaySeIntervalMin = 0;
            // The minimum interval for display sets without palette updates comes from the epoch
            // manager for this event. CreateDisplaySetInfo applies it to intervals without effect
            // steps and to the last one.
            displaySeIntervalMin = m_epochManager.GetMinIntervalOfNonPaletteUpdate(Event.Index);

			// The intervals are grouped and merged first. Only then are display sets created from
			// the result.
			CreateDisplaySetInfo(ref createDispInfoList, divideTimeList, effectInfo1, effectInfo2, displaySeIntervalMin);
			authAppResult = CreateDisplaySets(createDispInfoList, compositionState, epoch, Event);
			return authAppResult;
		}
		
        /// <summary>
        /// Builds one composition object per graphic for one display set, with window, image,
        /// position, forced flag and, in the first display set, cropping at the video edge.
        /// prevComPos1 and prevComPos2 hold the positions carried between display sets. In the
        /// first display set they are set from the graphic or the taken-over object, and later sets
        /// use them as they stand.
        /// </summary>
        private AuthAppResult GetCompositionInfo(BdnEvent Event, ref CompositionPosition prevComPos1, ref CompositionPosition prevComPos2, ref ArrayList compositionList, PGEpoch epoch, ArrayList graphicList, bool b_firstDisplaySet) {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
            for (int i = 0; i < Event.NumberOfObjects; i++) {
                CompositionObject compositionObject = null;
                BdnGraphic targetBdnGraphic = Event.GetGraphic(i);
                bool isUsePrev = false;
                // Only the first display set of a continue event tries to take over a stored
                // composition object.
                if (b_firstDisplaySet && Event.ContinueEventFalg) {
                    //前回グラフィックの情報を引き継いでいたら
                    isUsePrev = SetPrevGraphicComposition(Event, targetBdnGraphic, ref compositionObject);
                    // The object is non-null only when a stored match was found, so isUsePrev is
                    // then true as well.
                    if (compositionObject != null) {
                        // The stored object itself is changed and placed in this display set, not
                        // a copy of it.
                        compositionObject.ObjectRef = targetBdnGraphic.StillImage;
                        if (i == 0) {
                            prevComPos1.HorizontalPosition = compositionObject.CompositionPosition.HorizontalPosition;
                            prevComPos1.VerticalPosition = compositionObject.CompositionPosition.VerticalPosition;
                        } else {
                            prevComPos2.HorizontalPosition = compositionObject.CompositionPosition.HorizontalPosition;
                            prevComPos2.VerticalPosition = compositionObject.CompositionPosition.VerticalPosition;
                        }
                    }
                }
                if (!isUsePrev) {
                    // In the first display set the carried position starts at the graphic's own
                    // PosX and PosY. Later display sets keep whatever GetEffectInfo left in
                    // prevComPos.
                    if (b_firstDisplaySet) {
                        if (i == 0) {
                            prevComPos1.HorizontalPosition = (ushort)targetBdnGraphic.PosX;
                            prevComPos1.VerticalPosition = (ushort)targetBdnGraphic.PosY;
                        } else {
                            prevComPos2.HorizontalPosition = (ushort)targetBdnGraphic.PosX;
                            prevComPos2.VerticalPosition = (ushort)targetBdnGraphic.PosY;
                        }
                    }

                    authAppResult = m_assetFactory.NewCompositionObject(ref compositionObject);
                    if (!authAppResult.IsResultSuccess) {
                        BdnError.ErrorOutput(authAppResult.Code);
                        // A failure stops the loop, so compositionList can be shorter than the
                        // graphic count. The failing result is returned.
                        break;
                    }
                    // A graphic that fits in no epoch window makes the display set fail with
                    // BdnPGProcessError.
                    compositionObject.WindowRef = GetRefWindow(epoch.Windows, targetBdnGraphic);
                    if (compositionObject.WindowRef == null) {
                        authAppResult.Code = AuthAppResultCode.BdnPGProcessError;
                        BdnError.ErrorOutput(authAppResult.Code);
                        break;
                    }
                    //グラフィック
                    compositionObject.ObjectRef = targetBdnGraphic.StillImage;

                    //コンポジションポジション
                    CompositionPosition compositionPosition = new CompositionPosition();
                    // The second graphic and any later one take their position from prevComPos2.
                    if (i == 0) {
                        compositionPosition = (CompositionPosition)prevComPos1;
                    } else {
                        compositionPosition = (CompositionPosition)prevComPos2;
                    }
                    compositionObject.CompositionPositionDB = compositionPosition;
                    //フォースオン
                    compositionObject.ForcedOnFlag = targetBdnGraphic.Forced;

                    //クロップ
                    if (b_firstDisplaySet) {
                        //アウト位置がイメージサイズからはみ出しているかチェック
                        ACroppingRect croppingRect = new ACroppingRect();
                        croppingRect.HorizontalPosition = 0;
                        croppingRect.VerticalPosition = 0;
                        croppingRect.Width = (ushort)targetBdnGraphic.ImageOrgWidth;
                        croppingRect.Height = (ushort)targetBdnGraphic.ImageOrgHeight;
                        // Only one side is cropped per axis, and the left side is checked first.
                        // Example: ImageOrgPosX -20 and width 200 give crop X 20 and width 180.
                        // PosX 1800 and width 200 on 1920 wide video give crop width 120.
                        if (targetBdnGraphic.ImageOrgPosX < 0) {
                            //左にあふれているばあい
                            croppingRect.HorizontalPosition = (ushort)(-targetBdnGraphic.ImageOrgPosX);
                            croppingRect.Width = (ushort)(targetBdnGraphic.ImageOrgWidth + targetBdnGraphic.ImageOrgPosX);
                            compositionObject.ObjectCroppingFlag = true;
                        } else if ((targetBdnGraphic.PosX + targetBdnGraphic.ImageOrgWidth) > m_bdn.Description.Format.VideoWidth) {
                            //右にあふれているばあい
                            croppingRect.HorizontalPosition = 0;
                            croppingRect.Width = (ushort)(m_bdn.Description.Format.VideoWidth - targetBdnGraphic.PosX);
                            compositionObject.ObjectCroppingFlag = true;

                        }
                        // The vertical check mirrors the horizontal one: top spill first,
                        // otherwise bottom spill.
                        if (targetBdnGraphic.ImageOrgPosY < 0) {
                            //上にあふれているばあい
                            croppingRect.VerticalPosition = (ushort)(-targetBdnGraphic.ImageOrgPosY);
                            croppingRect.Height = (ushort)(targetBdnGraphic.ImageOrgHeight + targetBdnGraphic.ImageOrgPosY);
                            compositionObject.ObjectCroppingFlag = true;
                        } else if ((targetBdnGraphic.PosY + targetBdnGraphic.ImageOrgHeight) > m_bdn.Description.Format.VideoHeight) {
                            //下にあふれているばあい
                            croppingRect.VerticalPosition = 0;
                            croppingRect.Height = (ushort)(m_bdn.Description.Format.VideoHeight - targetBdnGraphic.PosY);
                            compositionObject.ObjectCroppingFlag = true;
                        }
                        // The rectangle is stored only when some edge spilled over. Otherwise the
                        // object stays uncropped.
                        if (compositionObject.ObjectCroppingFlag) {
                            compositionObject.CroppingRectDB = croppingRect;
                        }
                    }
                }
                // Every object is added, whether taken over or new, in graphic order, so index 0
                // and 1 line up with EffectList1 and EffectList2.
                compositionList.Add(compositionObject);
            }
            return authAppResult;
        }

        /// <summary>
		/// DisplaySetの作成
		/// </summary>
		/// <param name="displaySetInfoList">DisplaySetInfo</param>
		/// <param name="compositionState">Epoch 状態</param>
		/// <param name="epoch">PGEpoch</param>
		/// <param name="Event">BdnEventクラス</param>
		/// <returns></returns>
		private AuthAppResult CreateDisplaySets(ArrayList displaySetInfoList, EpochFlag compositionState, PGEpoch epoch, BdnEvent Event)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			//ADD 前処理文追加
			for (int i = 0;i < this.m_bdn.PrevGraphicInfoList.Count;i++){
				((PrevGraphicInfo)this.m_bdn.PrevGraphicInfoList[i]).PrevStillImage.FreeData();
				((PrevGraphicInfo)this.m_bdn.PrevGraphicInfoList[i]).CompositionObject.ObjectRef.FreeData();
			}

			// The previous event's stored graphics are freed and the list is emptied. This happens
			// after CreateAssetProc's lookups for this event and before this event's last display
			// set refills the list.
			this.m_bdn.PrevGraphicInfoList.Clear();
			//ADD END

			//Position、cropパラメータをDisplaySet間で引き渡す引数として定義
			CompositionPosition prevComPos1	= new CompositionPosition();
			CompositionPosition prevComPos2	= new CompositionPosition();
			ACroppingRect pervCroping1		= new ACroppingRect();
			ACroppingRect prevCroping2		= new ACroppingRect();

			bool b_firstDisplaySet = true;
			for (int displaySetCount = 0; displaySetCount < displaySetInfoList.Count; displaySetCount++)
			{
				EpochFlag epockFlag;
                // Only the first display set of the event carries the epoch state from
                // GetNextEventEpoch. All later ones are NormalCase.
                if (displaySetCount == 0)
                    epockFlag = compositionState;
                else
                    epockFlag = EpochFlag.NormalCase;
				
				BdnDisplaySetInfo dispInfo	= (BdnDisplaySetInfo)(displaySetInfoList[displaySetCount]);
				
				ArrayList compositionList		= new ArrayList();
				// Taking over a stored composition is only tried for display set 0.
				if(displaySetCount != 0)
				{	// 前回のグラフィックから引継ぎは最初のディスプレイセットのみ
					b_firstDisplaySet = false;
				}

				// A failure returns at once, so display sets already added to the epoch stay in
				// it.
				if(!(authAppResult = GetCompositionInfo(Event, ref prevComPos1, ref prevComPos2, ref compositionList, epoch, Event.ObjectList, b_firstDisplaySet)).IsResultSuccess)
					{ return authAppResult; }

				//Display Set 作成
				PGDisplaySet dispSet = null;
				if (!(authAppResult = m_assetFactory.NewPGDisplaySet(ref dispSet)).IsResultSuccess) { return authAppResult; }

				//Display Epoch
				PGPage page = dispSet.Page;
				// The page times are the merged interval bounds from CreateDisplaySetInfo.
				page.StartTime = dispInfo.StartTime;
				page.EndTime = dispInfo.EndTime;
				
				bool singleEvent = false;
				
				PaletteUpdateFlagType PaletteUpdateType = PaletteUpdateFlagType.NonPaletteUpdate;
				IGPGPalette palette1 = null;
				IGPGPalette palette2 = null;
				// エフェクト情報取得
				if (!(authAppResult = GetEffectInfo(dispInfo.EffectList1, (CompositionObject)compositionList[0], ref palette1, ref prevComPos1, pervCroping1, singleEvent, ref PaletteUpdateType)).IsResultSuccess)
					{ return authAppResult; }

				singleEvent = false;
				// The second graphic's effects are applied only when a second composition object
				// exists.
				if(compositionList.Count == 2)
				{
					if (!(authAppResult = GetEffectInfo(dispInfo.EffectList2, (CompositionObject)compositionList[1], ref palette2, ref prevComPos2, prevCroping2, singleEvent, ref PaletteUpdateType)).IsResultSuccess)
						{ return authAppResult; }
				}

				IGPGPalette useColorInfoPalette = null;
				// Builds the display set's palette. Where a graphic has no effect palette in this
				// interval, its range comes from the event palette.
				authAppResult = AdjustedPalette(palette1, palette2, Event.Palette, Event.PaletteEntryOffset, ref useColorInfoPalette);
				if(!authAppResult.IsResultSuccess)
				{
					return authAppResult;
				}

				string grLog = null;

				// Each composition object is linked to the display set by ID. The graphic's pixel
				// data is freed once its object is added.
				for(int gpCount=0; gpCount<compositionList.Count; gpCount++)
				{
					BdnGraphic bdnGraphic = Event.GetGraphic(gpCount);
					((CompositionObject)compositionList[gpCount]).ParentObjectID = dispSet.ID;
					dispSet.AddCompositionObject((CompositionObject)compositionList[gpCount]);
					bdnGraphic.FreePixelData();
					
					grLog += "_(" + bdnGraphic.OrgImageName + ")";

					// The last display set of the event records each graphic so that the next
					// event can take it over. A match needs the same original position and the
					// same XML in and out times.
					if( displaySetCount == (displaySetInfoList.Count -1) )
					{
						// このプロジェクトの最後のディスプレイセットに含まれる各グラフィックの前回情報を保持する
						PrevGraphicInfo	prevGr		= new PrevGraphicInfo();
						prevGr.CompositionObject	= (CompositionObject)compositionList[gpCount];
						prevGr.OrgPosition.X		= bdnGraphic.PosX;
						prevGr.OrgPosition.Y		= bdnGraphic.PosY;
						prevGr.PrevStillImage		= ((CompositionObject)compositionList[gpCount]).ObjectRef;
						prevGr.EventOrgInTc			= Event.InTC_XML;
						prevGr.EventOrgOutTc		= Event.OutTC_XML;
						// The graphic's own effect palette from this interval is stored when there
						// is one. Otherwise the whole event palette is stored.
						if( gpCount == 0 && palette1 != null)
						{
							prevGr.PrevPalette = palette1;
						}
						else if( gpCount == 1 && palette2 != null)
						{
							prevGr.PrevPalette = palette2;
						}
						else
						{
							prevGr.PrevPalette = Event.Palette;
						}

						this.m_bdn.PrevGraphicInfoList.Add(prevGr);
					}
				}
				
				//EpochDisplayDataに含まれるディスプレイセットに対するEpoch Flag設定（最初のディスプレイセットのみがエポック状態、他のディスプレイセットは Normal Case を設定する）
				dispSet.EpochFlag = epockFlag;
				// IDs link each level to its parent: the display set to the epoch, and the page
				// and palette to the display set.
				dispSet.ParentObjectID = epoch.ID;
				dispSet.PaletteRef = useColorInfoPalette;
				dispSet.Page = page;
				dispSet.PaletteUpdateFlag = PaletteUpdateType;
				
				page.ParentObjectID = dispSet.ID;
				useColorInfoPalette.ParentObjectID = dispSet.ID;

				epoch.AddDisplaySet(dispSet);
			}

			return authAppResult;
		}

		/// <summary>
		/// Applies the effect steps of one graphic that cover this display set to its composition
		/// object and palette, in list order. A Fade or Color step gives the palette. A Position step
		/// gives the position, with the cropping it carries at the video edge, and the position is
		/// kept in prevComPos for the next display set. A Crop step gives the cropping rectangle.
		/// paletteUpdateType is left as the caller set it: the PG encoder decides palette updates
		/// itself when it encodes (PGEncoder.CheckPaletteUpdateInDisplaySet).
		/// </summary>
		/// <param name="effectList">BdnEffectStepInfo of the graphic for this display set</param>
		/// <param name="compositionObject">composition object of the graphic</param>
		/// <param name="palette">palette of the last Fade or Color step; unchanged without one</param>
		/// <param name="prevComPos">position carried to the next display set</param>
		/// <param name="prevCroping">cropping carried from the previous display set (not changed here)</param>
		/// <param name="singleEvent">whether the event stands alone (not used by the steps)</param>
		/// <param name="paletteUpdateType">palette update flag of the display set (left as it is)</param>
		/// <returns></returns>
		private AuthAppResult GetEffectInfo(ArrayList effectList, CompositionObject compositionObject, ref IGPGPalette palette, ref CompositionPosition prevComPos, ACroppingRect prevCroping, bool singleEvent, ref PaletteUpdateFlagType paletteUpdateType)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			// Steps arrive sorted by start time from CreateDisplaySetInfo. For each kind, the last
			// step in the list that covers this interval decides the value.
			foreach (BdnEffectStepInfo stepInfo in effectList)
			{
				if (stepInfo.EffectType == EffectType.Fade || stepInfo.EffectType == EffectType.Color)
				{
					palette = stepInfo.Palette;
				}
				else if (stepInfo.EffectType == EffectType.Position)
				{
					compositionObject.CompositionPositionDB = stepInfo.CompositionObject.CompositionPositionDB;
					if (stepInfo.CompositionObject.ObjectCroppingFlag)
					{
						compositionObject.ObjectCroppingFlag = true;
						compositionObject.CroppingRectDB = stepInfo.CompositionObject.CroppingRectDB;
					}
					prevComPos = stepInfo.CompositionObject.CompositionPositionDB;
				}
				else if (stepInfo.EffectType == EffectType.Crop)
				{
					compositionObject.ObjectCroppingFlag = true;
					compositionObject.CroppingRectDB = stepInfo.CompositionObject.CroppingRectDB;
				}
			}

			return authAppResult;
		}

		/// <summary>
		/// パレットの設定値を調整する
		/// </summary>
		/// <param name="palette1">GraphicPalette[0]</param>
		/// <param name="palette2">GraphicPalette[1]</param>
		/// <param name="orgColorPalette">Color Palette</param>
		/// <param name="paletteOffset">Max Palette id</param>
		/// <param name="adjustPalette">調整後のパレット</param>
		/// <returns></returns>
		private AuthAppResult AdjustedPalette(IGPGPalette palette1, IGPGPalette palette2, IGPGPalette orgColorPalette, UInt16 paletteOffset, ref IGPGPalette adjustPalette)
		{
			// Merges the two graphics' effect palettes around paletteOffset. Example: offset 40
			// and 100 event entries. With only palette1, entries 0 to 39 come from palette1 and 40
			// to 99 from the event palette. With only palette2, it is the other way round. With
			// both, 0 to 39 come from palette1 and 40 to 99 from palette2. With neither, the event
			// palette is copied whole.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				// The new palette is created through the factory, and CreateDisplaySets then gives
				// it the display set as parent.
				if(!(authAppResult = m_assetFactory.NewPalette(ref adjustPalette)).IsResultSuccess)
				{ return authAppResult; }

				adjustPalette.Clear();
				if(palette1 != null && palette2 == null)
				{
					for(int i=0; i < paletteOffset; i++)
					{
						adjustPalette.Add(palette1.YUVPalette.entries[i]);
					}
					for(int j=paletteOffset; j < orgColorPalette.YUVPalette.EntryCount; j++)
					{
						adjustPalette.Add(orgColorPalette.YUVPalette.entries[j]);
					}
				}
				else if(palette1 == null && palette2 != null)
				{
					for(int i=0; i < paletteOffset; i++)
					{
						adjustPalette.Add(orgColorPalette.YUVPalette.entries[i]);
					}
					for(int j=paletteOffset; j < orgColorPalette.YUVPalette.EntryCount; j++)
					{
						adjustPalette.Add(palette2.YUVPalette.entries[j]);
					}
				}
				else if(palette1 != null && palette2 != null)
				{	//両方調整
					for(int i=0; i < paletteOffset; i++)
					{
						adjustPalette.Add(palette1.YUVPalette.entries[i]);
					}
					for(int j=paletteOffset; j < orgColorPalette.YUVPalette.EntryCount; j++)
					{
						adjustPalette.Add(palette2.YUVPalette.entries[j]);
					}
				}
				else 
				{
					for(int i=0; i < orgColorPalette.YUVPalette.EntryCount; i++)
					{
						adjustPalette.Add(orgColorPalette.YUVPalette.entries[i]);
					}
				}
			}
			catch
			{
				authAppResult.Code = AuthAppResultCode.Error;
				return authAppResult;
			}

			return authAppResult;
		}

		#endregion
		#region エフェクト情報のリスト作成
		#region 最終分割Eventか判定

		/// <summary>
		/// 最終分割Eventか判定
		/// </summary>
		/// <param name="bdnEvent">BdnEvent</param>
		/// <param name="bdnEffect">BdnEffect</param>
		/// <returns></returns>
		private bool IsLastDivideEvent(BdnEvent bdnEvent, BdnEffect bdnEffect)
		{
			// Tells whether this event is the last division of the effect's original event.
			// Inclusive effects and effects not anchored at the end compare the original out time
			// with OutTC. An exclusive end-anchored effect runs after the original out time, so
			// the test is OrgEventOutTc + OrgDuration; for example, 5000 + 500 matches OutTC 5500.
			bool isLast = false;

			if(bdnEffect.Inclusive)
			{
				if(bdnEffect.OrgEventOutTc == bdnEvent.OutTC)
				{
					isLast = true;
				}
			}
			else
			{
				if(bdnEffect.Anchor == AnchorType.End)
				{
					if((bdnEffect.OrgEventOutTc + bdnEffect.OrgDuration) == bdnEvent.OutTC)
					{
						isLast = true;
					}
				}
				else
				{
					if(bdnEffect.OrgEventOutTc == bdnEvent.OutTC)
					{
						isLast = true;
					}
				}
			}

			return isLast;
		}
		#endregion 最終分割Eventか判定
		#region エフェクト実行時刻の昇順に並び替え
		/// <summary>
		/// エフェクト実行時刻の昇順に並び替え
		/// </summary>
		/// <param name="bdnEvent"></param>
		/// <param name="bdnGraphic"></param>
		/// <param name="startTimeOrderEffectList"></param>
		private void SortEffectStartTimeOrder(BdnEvent bdnEvent, BdnGraphic bdnGraphic, ArrayList startTimeOrderEffectList)
		{
			// The duration is only a scratch value that GetEffectTime needs.
			ulong effectDuration = 0;

			for(int bdnEffectCount = 0; bdnEffectCount<bdnGraphic.NumberOfEffects; bdnEffectCount++)
			{
				int insertPos = 0;
				BdnEffect inBdnEffect = (BdnEffect)bdnGraphic.GetEffect(bdnEffectCount);
				ulong inEffectStartTime = 0;
				
				GetEffectTime(bdnEvent, inBdnEffect, ref inEffectStartTime, ref effectDuration);

				// The insert position counts listed effects that start strictly earlier, so a new
				// effect goes before any with an equal start. Example: A at 100, B at 50 and C at
				// 100 give B, C, A.
				for(int i=0; i<startTimeOrderEffectList.Count; i++)
				{
					BdnEffect listBdnEffect = (BdnEffect)startTimeOrderEffectList[i];
					ulong listEffectTime = 0;
					GetEffectTime(bdnEvent, listBdnEffect, ref listEffectTime, ref effectDuration);

					if(inEffectStartTime   > listEffectTime)
					{
						insertPos++;
					}
				}

				startTimeOrderEffectList.Insert(insertPos, inBdnEffect);
			}
		}
		#endregion 実行時刻の昇順に並び替え
		#region 引継ぎグラフィック情報の取得


		/// <summary>
		/// 引継ぎグラフィック情報の取得
		/// </summary>
		/// <param name="bdnEvent">bdnEvent</param>
		/// <param name="bdnGraphic">bdnGraphic</param>
		/// <param name="prevCompositionObject">prevCompositionObject</param>
		/// <returns></returns>
		private bool SetPrevGraphicComposition(BdnEvent bdnEvent, BdnGraphic bdnGraphic, ref CompositionObject prevCompositionObject)
		{
            // A Position or Crop effect that starts at or before the event start sets the values
            // itself, so the stored composition is not taken over.
            foreach (BdnEffect bdnEffect in bdnGraphic.EffectList)
            {
                //エフェクトの実行時刻がイベント開始時刻以前の場合、前回情報を使用しない
                if (bdnEffect.Type == EffectType.Position || bdnEffect.Type == EffectType.Crop)
                {
                    ulong effectStartTime = 0;
                    ulong effectDuration = 0;
                    GetEffectTime(bdnEvent, bdnEffect, ref effectStartTime, ref effectDuration);

                    if (effectStartTime <= (ulong)bdnEvent.InTC)
                    {
                        return false;
                    }
                }
            }

            // The first stored graphic that matches on non-null composition, original position and
            // both XML times wins.
            foreach (PrevGraphicInfo prevBdnGraphic in m_bdn.PrevGraphicInfoList)
            {
                if (prevBdnGraphic.CompositionObject != null
                   && prevBdnGraphic.OrgPosition.X == bdnGraphic.PosX
                   && prevBdnGraphic.OrgPosition.Y == bdnGraphic.PosY
                   && bdnEvent.InTC_XML == prevBdnGraphic.EventOrgInTc
                   && bdnEvent.OutTC_XML == prevBdnGraphic.EventOrgOutTc)
                {
                    prevCompositionObject = prevBdnGraphic.CompositionObject;
                    return true;
                }
            }

			return false;
		}


		/// <summary>
		/// 引継ぎグラフィック情報の取得
		/// </summary>
		/// <param name="bdnEvent">bdnEvent</param>
		/// <param name="bdnGraphic">bdnGraphic</param>
		/// <param name="prevPalette">prevPalette</param>
		/// <param name="prevStillImage">prevStillImage</param>
		/// <returns></returns>
		private bool SetPrevGraphicPaletteAndImage(BdnEvent bdnEvent, BdnGraphic bdnGraphic, ref IGPGPalette prevPalette, ref StillImage prevStillImage)
		{
			// The same rule applies to Fade and Color effects: one starting at or before InTC
			// blocks the takeover of palette and image.
			foreach(BdnEffect bdnEffect in bdnGraphic.EffectList)
			{
				// エフェクトの実行時刻がイベント開始時刻以前の場合、前回情報を使用しない
				if(bdnEffect.Type == EffectType.Fade || bdnEffect.Type == EffectType.Color)
				{
					ulong effectStartTime = 0;
					ulong effectDuration = 0;
					GetEffectTime(bdnEvent, bdnEffect, ref effectStartTime, ref effectDuration);

					if(effectStartTime <= (ulong)bdnEvent.InTC)
					{
						return false;
					}
				}
			}

			foreach(PrevGraphicInfo prevBdnGraphic in m_bdn.PrevGraphicInfoList)
			{
				if( prevBdnGraphic.PrevPalette != null
					&& prevBdnGraphic.OrgPosition.X == bdnGraphic.PosX
					&& prevBdnGraphic.OrgPosition.Y == bdnGraphic.PosY
					&& bdnEvent.InTC_XML == prevBdnGraphic.EventOrgInTc
					&& bdnEvent.OutTC_XML == prevBdnGraphic.EventOrgOutTc)
				{
					// The stored YUV palette is placed in the caller's palette object, and the
					// caller's image reference is replaced with the stored still image.
					prevPalette.YUVPalette	= prevBdnGraphic.PrevPalette.YUVPalette;
					prevStillImage			= prevBdnGraphic.PrevStillImage;
					return true;
				}
			}

			return false;
		}


		#endregion 実行準備グラフィック情報の取得
		#region コンポジションデータを作成(位置変更)
		/// <summary>
		/// コンポジションデータを作成(位置変更)
		/// </summary>
		/// <param name="compList">IImageAssetターゲット</param>
		/// <param name="bdnGraphic">BdnGraphicクラス</param>
		/// <param name="adjustedSteps">ステップ数</param>
		/// <param name="position">位置情報</param>
		/// <param name="prevposition">前回位置情報が格納されている変数</param>
		/// <param name="epoch">PGEpoch</param>
		/// <returns></returns>
		private AuthAppResult MakeCompositionForPos(ArrayList compList , BdnGraphic bdnGraphic , int adjustedSteps , Position position ,ref Position prevposition , PGEpoch epoch)
		{
			// Makes adjustedSteps + 1 composition objects that move the graphic in equal steps.
			// Example: from (100,50) to (160,50) in 3 steps, stepX is 20 and the positions are
			// 100, 120, 140 and 160. With 0 steps the only object takes the target directly.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			int targetX = 0;
			int targetY = 0;
			int prevX = 0;
			int prevY = 0;
			float stepX = (float)0.0;
			float stepY = (float)0.0;
			// Without an earlier Position effect or a taken-over position, the start is the
			// graphic's PosX and PosY.
			if (prevposition == null)
			{
				prevposition = new Position();
				prevposition.X = bdnGraphic.PosX;
				prevposition.Y = bdnGraphic.PosY;
			}
			//前回位置引継ぎなら
			if (position.IsRelative)
			{
				prevX = prevposition.X;
				prevY = prevposition.Y;
			}
			else
			{
				prevX = (int)bdnGraphic.ImageOrgPosX;
				prevY = (int)bdnGraphic.ImageOrgPosY;
			}
			//Delta指定なら
			if (position.IsDelta)
			{
				// Delta values are added to the carried position when relative, or to PosX and
				// PosY otherwise. Non-delta values are absolute targets.
				if (position.IsRelative)
				{
					targetX = prevposition.X + position.X;
					targetY = prevposition.Y + position.Y;
				}
				else
				{
					targetX = (int)bdnGraphic.PosX + position.X;
					targetY = (int)bdnGraphic.PosY + position.Y;
				}
			}
			else
			{
				targetX = position.X;
				targetY = position.Y;
			}
			//ストリームが画面外に表示されている
			if (targetX >= m_bdn.Description.Format.VideoWidth)
			{
				targetX = m_bdn.Description.Format.VideoWidth - 1;
			}
			if (targetY >= m_bdn.Description.Format.VideoHeight)
			{
				targetY = m_bdn.Description.Format.VideoHeight - 1;
			}
			//Change end
			
			//ステップあたりの増加量計算
			if (targetX == prevX)
			{
				stepX = (float)0.0;
			}
			else
			{
				stepX = (float)(targetX - prevX) / (float)adjustedSteps;
			}
			if (targetY == prevY)
			{
				stepY = (float)0.0;
			}
			else
			{
				stepY = (float)(targetY - prevY) / (float)adjustedSteps;
			}

			int px = prevX;
			int py = prevY;
			float px2 = prevX;
			float py2 = prevY; 

			for (int i = 0; i < adjustedSteps + 1; i++)
			{
				CompositionObject co = null;
				authAppResult = m_assetFactory.GetNewCompositionObject(ref co);
				if (!authAppResult.IsResultSuccess) { return authAppResult; }

				if (i > 0)
				{
					px2 = px2 + stepX;
					py2 = py2 + stepY;
				}
				co.WindowRef = GetRefWindow(epoch.Windows, bdnGraphic);
				if (co.WindowRef == null)
				{
					authAppResult.Code = AuthAppResultCode.BdnPGProcessError;
					BdnError.ErrorOutput(authAppResult.Code);
					return authAppResult;
				}
				co.ObjectRef = bdnGraphic.StillImage;
				//アウト位置描画
				if (i != adjustedSteps)
				{
					// Intermediate positions are cut to int toward zero. The last step uses the
					// exact target, so rounding never moves the end point.
					px = (int)px2;
					py = (int)py2;
				}
				else
				{
					px = (int)targetX;
					py = (int)targetY;
				}
				//コンポジションポジション
				CompositionPosition comPosition = new CompositionPosition();
				comPosition.HorizontalPosition = (ushort)px;
				comPosition.VerticalPosition = (ushort)py;
				
				//クロップ
				ACroppingRect crop = new ACroppingRect();
				// The crop starts as the whole image and is applied only when an edge goes off
				// screen.
				crop.Width = (ushort)co.ObjectRef.Width;
				crop.Height = (ushort)co.ObjectRef.Height;
				bool isOverDisplay = false;
				//左にはみ出るときは左をカットし、表示開始位置をできるだけ0にする
				if (px < 0)
				{
					comPosition.HorizontalPosition = 0;
					crop.HorizontalPosition = (ushort)(px * -1);
					isOverDisplay = true;
					if ((long)co.ObjectRef.Width + px < 0)
					{
						crop.Width = 1;
					}
					else
					{
						crop.Width = (ushort)(co.ObjectRef.Width + px);
					}
				}
				//右にはみ出るとき
				else if ((px + co.ObjectRef.Width) > m_bdn.Description.Format.VideoWidth)
				{
					isOverDisplay = true;
					// An image that starts at or past the right edge ends the loop. The list is
					// then shorter than adjustedSteps + 1, and prevposition is not updated.
					if (px >= m_bdn.Description.Format.VideoWidth)
					{
						break;
					}
					crop.Width = (ushort)(m_bdn.Description.Format.VideoWidth - px);
				}
				//上にはみ出るとき
				if (py < 0)
				{
					comPosition.VerticalPosition = 0;
					crop.VerticalPosition = (ushort)(py * -1);
					isOverDisplay = true;
					if ((long)co.ObjectRef.Height + py < 0)
					{
						crop.Height = 1;
					}
					else
					{
						crop.Height = (ushort)(co.ObjectRef.Height + py);
					}
				}
				//下にはみ出るとき
				else if ((py + co.ObjectRef.Height) > m_bdn.Description.Format.VideoHeight)
				{
					isOverDisplay = true;
					if (py >= m_bdn.Description.Format.VideoHeight)
					{
						break;
					}
					crop.Height = (ushort)(m_bdn.Description.Format.VideoHeight - py);
				}
				if (isOverDisplay)
				{
					co.ObjectCroppingFlag = true;
					co.CroppingRectDB = crop;
				}

				//ステップ数を最後まで行ったときは渡すpositionを更新する。最後のステップまでは更新しない。
				if (i == adjustedSteps)
				{
					prevposition.X = px;
					prevposition.Y = py;					
				}
				co.CompositionPositionDB = (CompositionPosition)comPosition;
				compList.Add((CompositionObject)co);
			}

			return authAppResult;
		}
		#endregion コンポジション情報を作成(位置変更)
		#region コンポジションデータを作成(クロップ)
		/// <summary>
		/// コンポジションデータを作成(クロップ)
		/// </summary>
		/// <param name="compList">IImageAssetターゲット</param>
		/// <param name="bdnGraphic">BdnGraphicクラス</param>
		/// <param name="adjustedSteps">ステップ数</param>
		/// <param name="crop">クロップ情報</param>
		/// <param name="prevCrop">前回クロップ領域が格納された変数</param>
		/// <param name="epoch">PGEpoch</param>
		/// <returns>成否</returns>
		private AuthAppResult MakeCompositionForCrop(ArrayList compList , BdnGraphic bdnGraphic , int adjustedSteps , Crop crop , ref Crop prevCrop , PGEpoch epoch)
		{
			// Makes adjustedSteps + 1 cropped composition objects that move the crop rectangle in
			// equal steps from a start rectangle to a target rectangle. The final rectangle is
			// left in prevCrop.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
			float stepX = (float)0.0;
			float stepY = (float)0.0;
			float stepW = (float)0.0;
			float stepH = (float)0.0;

			// Without an earlier crop, the carried value is the whole original image.
			if (prevCrop == null)
			{
				prevCrop = new Crop();
				prevCrop.X_Left = 0;
				prevCrop.Y_Top = 0;
				prevCrop.Width_Right = bdnGraphic.ImageOrgWidth;
				prevCrop.Height_Bottom = bdnGraphic.ImageOrgHeight;
			}
			//ステップ毎でサイズ増分を出して描画しちゃう
			if ((bdnGraphic.Width < crop.Width_Right) || (bdnGraphic.Height < crop.Height_Bottom))
			{
				//クロップ幅がイメージの幅を超えている
				authAppResult.Code = AuthAppResultCode.BdnCropSizeError;
				return authAppResult;
			}
			
			//rectと相対と指定でprevCrop
			ACroppingRect prevCropRect = new ACroppingRect();
			ACroppingRect targetCropRect = new ACroppingRect();
			
			//前回値
			if (crop.IsRelative)
			{
				prevCropRect.Width = (ushort)prevCrop.Width_Right;
				prevCropRect.Height = (ushort)prevCrop.Height_Bottom;
				prevCropRect.HorizontalPosition = (ushort)prevCrop.X_Left;
				prevCropRect.VerticalPosition = (ushort)prevCrop.Y_Top;
			}
			//プロジェクト上にあるグラフィックのサイズをそのまま使用
			else
			{
				prevCropRect.Width = (ushort)bdnGraphic.ImageOrgWidth;
				prevCropRect.Height = (ushort)bdnGraphic.ImageOrgHeight;
				prevCropRect.HorizontalPosition = 0;
				prevCropRect.VerticalPosition = 0;
				//アウト位置がイメージサイズからはみ出しているかチェック
				if (bdnGraphic.ImageOrgPosX < 0)
				{
					//左にあふれているばあい
					prevCropRect.HorizontalPosition = (ushort)(-bdnGraphic.ImageOrgPosX);
					prevCropRect.Width = (ushort)(bdnGraphic.ImageOrgWidth + bdnGraphic.ImageOrgPosX);
				}
				else if ((bdnGraphic.PosX + bdnGraphic.ImageOrgWidth) > m_bdn.Description.Format.VideoWidth)
				{
					//右にあふれているばあい
					prevCropRect.HorizontalPosition = 0;
					prevCropRect.Width = (ushort)(m_bdn.Description.Format.VideoWidth - bdnGraphic.PosX);
				}
				if (bdnGraphic.ImageOrgPosY < 0)
				{
					//上にあふれているばあい
					prevCropRect.VerticalPosition = (ushort)(-bdnGraphic.ImageOrgPosY);
					prevCropRect.Height = (ushort)(bdnGraphic.ImageOrgHeight + bdnGraphic.ImageOrgPosY);
				}
				else if ((bdnGraphic.PosY + bdnGraphic.ImageOrgHeight) > m_bdn.Description.Format.VideoHeight)
				{
					//下にあふれているばあい
					prevCropRect.VerticalPosition = 0;
					prevCropRect.Height = (ushort)(m_bdn.Description.Format.VideoHeight - bdnGraphic.PosY);
				}

			}
			//ターゲット値
			if (crop.IsRect)
			{
				targetCropRect.Width = (ushort)crop.Width_Right;
				targetCropRect.Height = (ushort)crop.Height_Bottom;
				targetCropRect.HorizontalPosition = (ushort)crop.X_Left;
				targetCropRect.VerticalPosition = (ushort)crop.Y_Top;
			}
			else
			{
				targetCropRect.Width = (ushort)(prevCrop.Width_Right - crop.Width_Right);
				targetCropRect.Height = (ushort)(prevCrop.Height_Bottom - crop.Height_Bottom);
				targetCropRect.HorizontalPosition = (ushort)crop.X_Left;
				targetCropRect.VerticalPosition = (ushort)crop.Y_Top;
			}

			//クロップ領域がイメージからはみ出ていないかチェック
			if (((targetCropRect.HorizontalPosition + targetCropRect.Width) > bdnGraphic.Width) ||
				((targetCropRect.VerticalPosition + targetCropRect.Height) > bdnGraphic.Height))
			{
				//クロップ領域がイメージからはみ出ているエラー
				authAppResult.Code = AuthAppResultCode.BdnCropSizeError;
				BdnError.ErrorOutput(authAppResult.Code, "Crop Position", "Crop Size.");
				return authAppResult;
			}
			
			//ステップあたりの増加量計算
			if (targetCropRect.HorizontalPosition == prevCropRect.HorizontalPosition)
			{
				stepX = (float)0.0;
			}
			else
			{
				// ushort operands are promoted to int, so a shrinking value gives a negative step
				// instead of wrapping. Example: from X 0 and width 200 to X 20 and width 160 in 4
				// steps gives stepX 5 and stepW -10.
				stepX = (float)(targetCropRect.HorizontalPosition - prevCropRect.HorizontalPosition) / (float)adjustedSteps;
			}
			if (targetCropRect.VerticalPosition == prevCropRect.VerticalPosition)
			{
				stepY = (float)0.0;
			}
			else
			{
				stepY = (float)(targetCropRect.VerticalPosition - prevCropRect.VerticalPosition) / (float)adjustedSteps;
			}
			if (targetCropRect.Width == prevCropRect.Width)
			{
				stepW = (float)0.0;
			}
			else
			{
				stepW = (float)(targetCropRect.Width - prevCropRect.Width) / (float)adjustedSteps;
			}
			if (targetCropRect.Height == prevCropRect.Height)
			{
				stepH = (float)0.0;
			}
			else
			{
				stepH = (float)(targetCropRect.Height - prevCropRect.Height) / (float)adjustedSteps;
			}
			
			float cx = prevCropRect.HorizontalPosition;
			float cy = prevCropRect.VerticalPosition;
			float cw = prevCropRect.Width;
			float ch = prevCropRect.Height;
			for (int i = 0; i < adjustedSteps + 1; i++)
			{
				//-------------------------
				//PGデータ用のComopositionObject, Window,DisplaySet作成

				CompositionObject co = null;
				authAppResult = m_assetFactory.GetNewCompositionObject(ref co);
				if (!authAppResult.IsResultSuccess) { return authAppResult; }
				//クロップしているフラグON
				co.ObjectCroppingFlag = true;
				//ウィンドウ
				co.WindowRef = GetRefWindow(epoch.Windows, bdnGraphic);
				if (co.WindowRef == null)
				{
					authAppResult.Code = AuthAppResultCode.BdnPGProcessError;
					BdnError.ErrorOutput(authAppResult.Code);
					return authAppResult;
				}
				//グラフィック
				co.ObjectRef = bdnGraphic.StillImage;
				ACroppingRect workCroppingRect = new ACroppingRect();
				//アウト位置描画
				if (i > 0)
				{
					cx = (cx + stepX);
					cy = (cy + stepY);
					cw = (cw + stepW);
					ch = (ch + stepH);
				}

				// Intermediate steps are cut to ushort. The final step uses the target exactly.
				if (i != adjustedSteps)
				{
					workCroppingRect.HorizontalPosition = (ushort)cx;
					workCroppingRect.VerticalPosition = (ushort)cy;
					workCroppingRect.Width = (ushort)cw;
					workCroppingRect.Height = (ushort)ch;
				}
				else
				{
					workCroppingRect.HorizontalPosition = (ushort)targetCropRect.HorizontalPosition;
					workCroppingRect.VerticalPosition = (ushort)targetCropRect.VerticalPosition;
					workCroppingRect.Width = (ushort)targetCropRect.Width;
					workCroppingRect.Height = (ushort)targetCropRect.Height;
				}
				
				//クロップ情報が変なとき
				if (workCroppingRect.Width + workCroppingRect.HorizontalPosition > bdnGraphic.ImageOrgWidth)
				{
					workCroppingRect.Width = (ushort)(bdnGraphic.ImageOrgWidth - workCroppingRect.HorizontalPosition);
				}
				if (workCroppingRect.Height + workCroppingRect.VerticalPosition > bdnGraphic.ImageOrgHeight)
				{
					workCroppingRect.Height = (ushort)(bdnGraphic.ImageOrgHeight - workCroppingRect.VerticalPosition);
				}
				//Change End。						
				co.CroppingRect = workCroppingRect;
				compList.Add((CompositionObject)co);

				//ステップ数を最後まで行ったときのみ更新
				if (i == adjustedSteps)
				{
					prevCrop.X_Left			= workCroppingRect.HorizontalPosition;
					prevCrop.Y_Top			= workCroppingRect.VerticalPosition;
					prevCrop.Width_Right	= workCroppingRect.Width;
					prevCrop.Height_Bottom	= workCroppingRect.Height;
				}

			}

			return authAppResult;
		}
		#endregion コンポジション情報を作成(クロップ)
		#region パレットデータを作成(カラー)
		/// <summary>
		/// パレットデータを作成(カラー)
		/// </summary>
		/// <param name="paletteList">各ステップ毎のパレットリスト</param>
		/// <param name="color">カラー情報</param>
		/// <param name="prevColor">前回カラーが格納されている変数</param>
		/// <param name="palette">カラーパレット情報</param>
		/// <param name="steps">ステップ数 </param>
		/// <param name="paletteOffset">画像パレットインデックスの最大値</param>
		/// <param name="graphicNum">グラフィック番号</param>
		/// <param name="imageEntryInfoList">画像エントリーID変換リスト</param>
		/// <returns>成否</returns>
        private AuthAppResult MakePaletteForColor(ArrayList paletteList, Color color, ref Color prevColor, IGPGPalette palette, int steps, UInt16 paletteOffset, int graphicNum, SortedList imageEntryInfoList) {

            // Builds one palette per step for a Color effect on one graphic. The palettes are
            // either scaled by coefficients or blended toward a palette chosen by PaletteID. The
            // final palette is left in prevColor for the next relative Color effect of the same
            // graphic.
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
            // The YUV/RGB conversion mode is chosen from the video height.
            ColorMode colorMode = ColorCoefficient.GetColorModeByScanLine((UInt16)m_bdn.Description.Format.VideoHeight);

            //各エフェクトステップにかける前のパレット情報
            YUVPalette prevPalette;

            // A relative effect starts from the last Color result. Otherwise it starts from the
            // event palette. prevColor is created when needed so the final step can be stored.
            if (color.IsRelative && prevColor != null)
            {
                //前のカラーパレットを引き継ぐ場合
                prevPalette = prevColor.YUVPalette;
            }
            else
            {
                //前のカラー初期値がまだ無い場合はColorPaletteから持ってくる
                prevPalette = palette.YUVPalette;
                if (prevColor == null)
                {
                    prevColor = new Color();
                }
            }

            //opacity設定用
            int maxEntry = palette.YUVPalette.EntryCount;
            UInt16 opacityStart = 0;
            // The first graphic owns entries below paletteOffset, or all entries when the offset
            // is 0. The second graphic owns the entries from the offset to the end.
            if (graphicNum == 0)
            {
                opacityStart = 0;
                if (paletteOffset != 0)
                {
                    maxEntry = paletteOffset;
                }
            }
            if (graphicNum == 1)
            {
                maxEntry = palette.YUVPalette.EntryCount;
                opacityStart = paletteOffset;
            }

            // In factor mode each owned entry moves linearly toward its coefficient. Example: R
            // 200, coefficient 0.5 and 4 steps give a delta of 25, so R goes 200, 175, 150, 125,
            // 100. The per-step delta is cut to a byte before it is multiplied by i.
            if (color.IsFactor)
            {
                for (int i = 0; i < steps + 1; i++)
                {
                    IGPGPalette stepPalette = null;
                    UInt16 colorStart = opacityStart;

                    authAppResult = m_assetFactory.GetNewPaletteObject(ref stepPalette);
                    if (!authAppResult.IsResultSuccess) { break; }
                    stepPalette.Clear();

                    //変更を受けない箇所のパレットを追加
                    if (graphicNum == 1)
                    {
                        for (int j = 0; j < opacityStart; j++)
                        {
                            YUVPaletteEntry yuv = palette.YUVPalette.entries[j];
                            stepPalette.Add(yuv);
                        }
                    }

                    for (int j = colorStart; j < maxEntry && authAppResult.IsResultSuccess; j++)
                    {
                        YUVPaletteEntry orgYUV = prevPalette.entries[j];
                        RGBPaletteEntry rgb = new RGBPaletteEntry();
                        ColorCoefficient.YUVtoRGB(colorMode, orgYUV, ref rgb);

                        rgb.R = (byte)(rgb.R - (byte)(((float)(rgb.R * (1f - color.Coefficients_Y_R) / steps)) * i));
                        rgb.G = (byte)(rgb.G - (byte)(((float)(rgb.G * (1f - color.Coefficients_Cb_G) / steps)) * i));
                        rgb.B = (byte)(rgb.B - (byte)(((float)(rgb.B * (1f - color.Coefficients_Cr_B) / steps)) * i));
                        rgb.A = (byte)(rgb.A - (byte)(((float)(rgb.A * (1f - color.Coefficients_T_A) / steps)) * i));

                        YUVPaletteEntry yuv = new YUVPaletteEntry();
                        yuv.entry_id = orgYUV.entry_id;

                        ColorCoefficient.RGBtoYUV(colorMode, rgb, ref yuv);

                        stepPalette.Add(yuv);
                    }

                    if (graphicNum == 0)
                    {
                        for (int j = maxEntry; j < palette.YUVPalette.EntryCount; j++)
                        {
                            YUVPaletteEntry yuv = palette.YUVPalette.entries[j];
                            stepPalette.Add(yuv);
                        }
                    }

                    // The entries are sorted after assembly, so the order does not depend on which
                    // graphic's range was added first.
                    stepPalette.Sort();

                    paletteList.Add(stepPalette);

                    if (i == steps)
                    {
                        prevColor.YUVPalette = stepPalette.YUVPalette;
                    }
                }
            }
            else
            {
                // In palette mode the target colours come from the palette named by
                // color.PaletteID. A failed lookup returns after the palette has been stored on
                // the color.
                YUVPalette unitedPalette = new YUVPalette();
                authAppResult = SetYuvPaletteFromPaletteID(ref unitedPalette, color.PaletteID);
                color.YUVPalette = unitedPalette;
                if (!authAppResult.IsResultSuccess) { return authAppResult; }

                //RGBパレットのフェードだと表示が変化してしまう場合があるので、入力インデックスと出力インデックスの変換テーブルを作成する
                SortedList colorIndexLinkTable = new SortedList();
                // Builds a table from source entry ID to target entry ID, for the owned range
                // only. Entries outside the table are copied unchanged in every step.
                for (UInt16 j = opacityStart; j < maxEntry; j++)
                {
                    YUVPaletteEntry orgYUV = palette.YUVPalette.entries[j];
                    byte targetIndex = orgYUV.entry_id;

                    byte inIndex = targetIndex;
                    //ストリームから入力される映像のIDと、プロジェクトファイルから入力される映像のIDが異なっている場合、色変換データファイルから変換後IDを見つけてくる
                    if (imageEntryInfoList.Count > 0)
                    {
                        if (!imageEntryInfoList.ContainsKey(targetIndex))
                        {
                            //変換後IDが見つからない
                            authAppResult.Code = AuthAppResultCode.BdnPGProcessError;
                            return authAppResult;
                        }

                        inIndex = (byte)(imageEntryInfoList[targetIndex]);
                    }

                    for (UInt16 k = 0; k < color.YUVPalette.EntryCount; k++)
                    {
                        YUVPaletteEntry unitedYUV = color.YUVPalette.entries[k];

                        //inIndexが変換される下地色の場合
                        if (inIndex == unitedYUV.entry_id)
                        {
                            if (!colorIndexLinkTable.ContainsKey(targetIndex))
                            {
                                colorIndexLinkTable.Add(targetIndex, inIndex);
                            }
                        }
                    }
                }

                byte entryCount = 0;
                // At most 255 entries are processed, because the counter is a byte.
                if (prevPalette.EntryCount > 255)
                {
                    entryCount = 255;
                }
                else
                {
                    entryCount = (byte)(prevPalette.EntryCount);
                }

                for (int i = 0; i < steps + 1; i++)
                {
                    IGPGPalette stepPalette = null;
                    authAppResult = m_assetFactory.GetNewPaletteObject(ref stepPalette);
                    if (!authAppResult.IsResultSuccess) { break; }
                    stepPalette.Clear();


                    for (UInt16 j = 0; j < entryCount; j++)
                    {
                        YUVPaletteEntry stepYUV = new YUVPaletteEntry();
                        YUVPaletteEntry orgYUV = prevPalette.entries[j];

                        // A linked entry is blended between its own colour and the target colour
                        // for step i of steps. The result keeps the source entry ID.
                        if (colorIndexLinkTable.ContainsKey(orgYUV.entry_id))
                        {
                            RGBPaletteEntry orgRGB = new RGBPaletteEntry();
                            ColorCoefficient.YUVtoRGB(colorMode, orgYUV, ref orgRGB);

                            YUVPaletteEntry colorYUV = new YUVPaletteEntry();
                            bool b_setFlag = false;
                            for (int k = 0; k < color.YUVPalette.EntryCount; k++)
                            {
                                colorYUV = color.YUVPalette.entries[k];
                                //BDN画像から取得した画像入力IDと色情報ファイルの入力IDが異なることがある
                                if (colorYUV.entry_id == (byte)(colorIndexLinkTable[orgYUV.entry_id]))
                                {
                                    b_setFlag = true;
                                    break;
                                }
                            }

                            // A linked ID missing from the target palette fails the whole effect
                            // with BdnPGProcessError.
                            if (!b_setFlag)
                            {
                                authAppResult.Code = AuthAppResultCode.BdnPGProcessError;
                                return authAppResult;
                            }

                            RGBPaletteEntry colorRGB = new RGBPaletteEntry();
                            ColorCoefficient.YUVtoRGB(colorMode, colorYUV, ref colorRGB);

                            RGBPaletteEntry effectRGB = GetEffectRgbPaletteEntry(colorRGB, orgRGB, steps, i);
                            ColorCoefficient.RGBtoYUV(colorMode, effectRGB, ref stepYUV);
                            stepYUV.entry_id = orgYUV.entry_id;
                        }
                        else
                        {
                            stepYUV = orgYUV;
                        }

                        stepPalette.Add(stepYUV);
                    }

                    stepPalette.Sort();

                    paletteList.Add(stepPalette);
                    if (i == steps)
                    {
                        prevColor.YUVPalette = stepPalette.YUVPalette;
                    }
                }
            }

            return authAppResult;
        }
		#endregion カラー情報を作成
		#region #241 同一ウィンドウ内に表示されるかどうか検索
		/// <summary>
		/// Returns the first window whose rectangle holds all four corners of the graphic, with
		/// edges inclusive. Example: a window at X 0 with width 1920 holds a graphic at 1800 with
		/// width 120. Callers treat null as BdnPGProcessError.
		/// </summary>
		private Window GetRefWindow(ArrayList windows, BdnGraphic graphic)
		{
			
			int g_x1 = graphic.PosX;
			int g_x2 = graphic.PosX + graphic.Width;
			int g_y1 = graphic.PosY;
			int g_y2 = graphic.PosY + graphic.Height;

			for (int i = 0; i < windows.Count; i++)
			{
				Window window = (Window)windows[i];
				AWindow rect = window.GetWindowRect();
				if( (rect.HorizontalPosition <= g_x1 && g_x1 <= (rect.HorizontalPosition + rect.Width)) 
					&& (rect.HorizontalPosition <= g_x2 && g_x2 <= (rect.HorizontalPosition + rect.Width))
					&& (rect.VerticalPosition <= g_y1 && g_y1 <= (rect.VerticalPosition + rect.Height)) 
					&& (rect.VerticalPosition <= g_y2 && g_y2 <= (rect.VerticalPosition + rect.Height)))
				{
					return window;
				}
			}
			return null;
		}
		#endregion
		#endregion

        /// <summary>
        /// Drops the epoch list, the factory and both buffers, so this instance cannot generate
        /// again after Free.
        /// </summary>
        public override void Free()
        {
            this.m_epochList.Clear();
            this.m_epochList = null;
            this.m_assetFactory = null;
            this.m_segmentDataBuff = null;
            this.m_OdsDataBuff = null;
        }
        /// <summary>
        /// Always returns Success. The step count, interval, last display set time and minimum
        /// interval all come from GetMaxStep for the event index.
        /// </summary>
        private AuthAppResult GetAdjustedStepsAndInterval(ulong effectStarttime, int evtIndex, int steps, ulong duration, EffectType effectType, out ulong adjustedInterval, out int adjustedSteps, out ulong lastDisplaySetStarttime, out ulong minimumInterval)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
            adjustedSteps = this.m_epochManager.GetMaxStep(evtIndex, steps, duration, effectType, out adjustedInterval, out lastDisplaySetStarttime, out minimumInterval);
            return authAppResult;
        }

        private void GetStillImageList()
        {
            
            // Registers every project still image that is not OSD-coded and has a file path, keyed
            // by that path.
            ArrayList stillImageList = m_pmng.GetAllStillImage();
            foreach (StillImage asset in stillImageList)
            {
                if (asset.CodingType != CodingType.Still_OSDImage && asset.FilePath != null)
                    RegistDataAsset(asset.FilePath, asset);
            }


        }

        /// <summary>
        /// The first asset registered for a key is kept and later ones are ignored. The
        /// registration list only collects assets while m_registStillImage is true.
        /// </summary>
        public void RegistStillImageAsset(object key, IAssetObject asset)
        {

            if (!this.m_dataAssetList.Contains(key))
            {
                this.m_dataAssetList.Add(key, asset);
            }

            if (m_registStillImage)
            {
                if (!this.m_stillImageAssetList.Contains(key))
                {
                    this.m_stillImageAssetList.Add(key, asset);
                }
            }
        }
        #region エフェクトが始まった時刻を取得
        /// <summary>
        /// エフェクトが始まった時刻を取得
        /// </summary>
        /// <param name="bdnEvent">対象イベント</param>
        /// <param name="effect">対象エフェクト</param>
        /// <param name="effectStartTime">エフェクトの開始時刻</param>
        /// <param name="effectDuration">エフェクトの演出時間</param>
        public static void GetEffectTime(BdnEvent bdnEvent, BdnEffect effect, ref ulong effectStartTime, ref ulong effectDuration)
        {
            // Start-anchored inclusive effects begin at the original in time, and exclusive ones
            // end there. Example: in 1000 and duration 200 give a start of 800. End-anchored
            // inclusive effects end at the out time, and exclusive ones begin there. Any other
            // anchor uses offsets from the in time.
            if (effect.Anchor == AnchorType.Start)
            {
                effectDuration = effect.OrgDuration;
                if (effect.Inclusive)
                {
                    // inclusive
                    effectStartTime = effect.OrgEventInTc;
                }
                else
                {
                    // exclusive
                    effectStartTime = effect.OrgEventInTc - effect.OrgDuration;
                }
            }
            else if (effect.Anchor == AnchorType.End)
            {
                effectDuration = effect.OrgDuration;
                if (effect.Inclusive)
                {
                    // inclusive
                    effectStartTime = effect.OrgEventOutTc - effect.OrgDuration;
                }
                else
                {
                    // exclusive
                    effectStartTime = effect.OrgEventOutTc;
                }
            }
            else
            {
                effectStartTime = effect.OrgEventInTc + effect.OrgOffsetStartTC;
                effectDuration = effect.OrgOffsetEndTC - effect.OrgOffsetStartTC;
            }
        }
        #endregion

        private void CreateDisplaySetInfo(ref ArrayList createDispInfoList, SortedList divideTimeList,
                                          ArrayList effectInfo1, ArrayList effectInfo2, UInt64 displaySetMinInterval)
        {
            // すべての情報が入力されたらDisplaySetを作成する

            BdnDisplaySetInfo lastDispInfo = null;

            //エフェクト情報を開始時刻の昇順に並べ替える
            ArrayList dummyEffectInfoList1 = new ArrayList();
            ArrayList dummyEffectInfoList2 = new ArrayList();

            // Both step lists are re-sorted by start time by insertion, with earlier-listed steps
            // going after later ones that have an equal start.
            foreach (BdnEffectStepInfo info in effectInfo1)
            {
                int count = 0;
                foreach (BdnEffectStepInfo tempEffectInfo in dummyEffectInfoList1)
                {
                    if (info.StartTime > tempEffectInfo.StartTime)
                    {
                        count++;
                    }
                }
                dummyEffectInfoList1.Insert(count, info);
            }
            foreach (BdnEffectStepInfo info in effectInfo2)
            {
                int count = 0;
                foreach (BdnEffectStepInfo tempEffectInfo in dummyEffectInfoList2)
                {
                    if (info.StartTime > tempEffectInfo.StartTime)
                    {
                        count++;
                    }
                }
                dummyEffectInfoList2.Insert(count, info);
            }

            // Each pair of neighbouring boundaries is one candidate interval. It receives every
            // step covering its start time, and its minimum interval is the largest of those
            // steps' minimums.
            for (int i = 0; i < divideTimeList.Count - 1; i++)
            {
                BdnDisplaySetInfo dispInfo = new BdnDisplaySetInfo();
                dispInfo.StartTime = (UInt64)divideTimeList.GetKey(i);
                dispInfo.EndTime = (UInt64)divideTimeList.GetKey(i + 1);
                foreach (BdnEffectStepInfo effectInfo in dummyEffectInfoList1)
                {
                    if (effectInfo.StartTime <= dispInfo.StartTime && dispInfo.StartTime < effectInfo.EndTime)
                    {
                        if (dispInfo.MinimumInterval < effectInfo.MinimumInterval)
                        {
                            dispInfo.MinimumInterval = effectInfo.MinimumInterval;
                        }
                        dispInfo.EffectList1.Add(effectInfo);
                    }
                }
                foreach (BdnEffectStepInfo effectInfo in dummyEffectInfoList2)
                {
                    if (effectInfo.StartTime <= dispInfo.StartTime && dispInfo.StartTime < effectInfo.EndTime)
                    {
                        if (dispInfo.MinimumInterval < effectInfo.MinimumInterval)
                        {
                            dispInfo.MinimumInterval = effectInfo.MinimumInterval;
                        }
                        dispInfo.EffectList2.Add(effectInfo);
                    }
                }

                if (lastDispInfo == null)
                {
                    lastDispInfo = new BdnDisplaySetInfo();
                }
                

                // The spacing test uses the previous candidate's minimum interval. It is raised to
                // the display-set minimum when the current candidate has no steps, or for the last
                // candidate.
                UInt64 divideMinInterval = lastDispInfo.MinimumInterval;

                UInt64 nextDisplaySetStartTime = 0;
                UInt64 divideEndTime = 0;
                
                if (dispInfo.EffectList1.Count == 0 && dispInfo.EffectList2.Count == 0){
                    if (dispInfo.MinimumInterval < displaySetMinInterval)
                    {
                        divideMinInterval = displaySetMinInterval;
                    }
                }
                
                // The last candidate is checked against its own end. Every other candidate is
                // checked against the previous candidate's start.
                if (i == divideTimeList.Count - 2)
                {
                    //event終了時間付近でdiplaysetが生成されなかった場合の処理
                    if (lastDispInfo.MinimumInterval < displaySetMinInterval)
                    {
                        divideMinInterval = displaySetMinInterval;
                    }
                    nextDisplaySetStartTime = dispInfo.StartTime + divideMinInterval ;
                    divideEndTime = dispInfo.EndTime;
                        
                }
                else
                {
                    nextDisplaySetStartTime = lastDispInfo.StartTime + divideMinInterval;
                    divideEndTime = dispInfo.StartTime;
                }

                // Too little spacing merges the candidate into the previous one: that one is
                // removed and the candidate takes its start. Example: previous start 100 and
                // minimum 80 merge a candidate at 150, because 180 > 150, but append one at 200. A
                // failing candidate is dropped when nothing has been accepted yet.
                if (nextDisplaySetStartTime > divideEndTime)
                {
                    //最低インターバル時間を下回ってしまう場合
                    if (createDispInfoList.Count > 0)
                    {
                        createDispInfoList.RemoveAt(createDispInfoList.Count - 1);
                        dispInfo.StartTime = lastDispInfo.StartTime;
                        createDispInfoList.Insert(createDispInfoList.Count, dispInfo);
                    }
                }
                else
                {
                    createDispInfoList.Add(dispInfo);
                }


                
                // Fields are copied, not the reference. After a merge the start stays the earliest
                // one, so a chain of merges keeps measuring from the same time.
                lastDispInfo.StartTime = dispInfo.StartTime;
                lastDispInfo.EndTime = dispInfo.EndTime;
                lastDispInfo.MinimumInterval = dispInfo.MinimumInterval;
                
            }
        }
    }


}
