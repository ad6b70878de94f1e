/*
 * Builds the epoch structure of a presentation-graphics stream from an imported BDN event list,
 * then hands out one PGEpoch asset per epoch. CreateEpochConstruct walks the events in order. For
 * each event it registers the images as assets and sizes the windows. RegistEventProc then places
 * the event as a continuation of the last epoch or as a new epoch, computing DTS/PTS with
 * CalcDTSPTS and checking the timing against earlier events with CheckDTSPTS. ODSManager keeps
 * per-epoch image lists and WDSManager keeps per-epoch window sets, both addressed by epoch index
 * next to m_epochFirstEventIdxList. GetNextEventEpoch, GetMaxStep and
 * GetMinIntervalOfNonPaletteUpdate read that finished structure, so CreateEpochConstruct must run
 * first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;
using QuareTor.Library.EncDec;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;
using QuareTor.Resource;
using System.Drawing.Drawing2D;
using QuareTor.Xml;
using QuareTor.UI.Log;
using QuareTor.UI.Common;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// EpochManager の概要の説明です。
	/// </summary>
	public class PGEpochManager
	{
		/// <summary>
		/// Working state for one event as CreateEpochConstruct and CheckAfterMargeEpochWindow place
		/// events. One instance is reused across the whole walk, so eventIdx and Event_prev carry
		/// over from event to event.
		/// </summary>
		public class EventRegistParam
		{
			private BdnEvents m_events = null;
			public int		epochIdx						= 0;
			public int		eventIdx						= 0;
			public BdnEvent	Event							= null;
			public BdnEvent	Event_prev						= null;
			public EpochFlag	compositionState			= EpochFlag.EpochStart;
			public bool		isPaletteUpdate					= false;
			public bool		enableDeleteBeforeBlank			= false;	// 前回挿入を破棄に向かわせても良いか…
			/// <summary>
			/// needRetry asks RegistEventProc to drop a just-made epoch start and retry as a
			/// continuation. needRetry_fromEpochStart plus its index asks CreateEpochConstruct to
			/// rewind to the first event of the last epoch.
			/// </summary>
			public bool		needRetry						= false;
			public bool		needRetry_fromEpochStart		= false;
			public int		needRetry_fromEpochStartIdx		= -1;
			public bool		eventDeleted					= false;
			public UInt64	currentEpochWindowDecodeDuration = 0;
			public int		numberOfDeletedEvent			= 0;
			public bool		numberOfMaxODSError				= false;	// epoch中に異なる画像で作ろうとして、ODS_LIMITに引っかかった
			public bool		afterMargeCheck					= false;
			public bool		windowMarged					= false;
			public string	errMsg							= null;
			public string	errDetailMsg					= null;

			/// <summary>
			/// The first event never has a blank before it. For other events the answer comes from
			/// the event list.
			/// </summary>
			public bool	IsDispBlankBeforeThisEvent
			{
				get
				{
					if (eventIdx == 0)
						return false;
					else
						return m_events.IsDispBlank_beforeThisEvent (eventIdx);
				}
			}

			/// <summary>
			/// The last event is always treated as followed by a blank, so CheckDTSPTS always makes
			/// sure its OutTC leaves room for the window decode.
			/// </summary>
			public bool	IsDispBlankAfterThisEvent
			{
				get
				{
					if (eventIdx == m_events.NumOfEvents-1)
						return true;
					else
						return m_events.IsDispBlank_afterThisEvent (eventIdx);
				}
			}

			public EventRegistParam (BdnEvents events)
			{
				m_events = events;
			}

			/// <summary>
			/// Resets only the per-event flags. eventIdx, Event_prev, needRetry_fromEpochStart, its
			/// index, numberOfDeletedEvent and the error texts survive. CreateEpochConstruct relies
			/// on that: a retry flag left from the previous pass steers the next event's
			/// composition state.
			/// </summary>
			public void	Clear()
			{
				epochIdx = 0;
				Event = null;
				compositionState = EpochFlag.EpochStart;
				isPaletteUpdate = false;
				enableDeleteBeforeBlank = false;
				needRetry = false;
				eventDeleted = false;
				numberOfMaxODSError = false;
				afterMargeCheck = false;
				windowMarged = false;
				currentEpochWindowDecodeDuration = 0;
			}
		}

		/// <summary>
		/// Tracks, per epoch, which image files and which distinct image sizes are in use, so that
		/// an event whose images would push the epoch past MAX_NUMBER_OF_ODS_IN_EPOCH distinct
		/// sizes is refused. It also gives each graphic a decode time from its pixel count.
		/// </summary>
		class ODSManager
		{
			public const int					MAX_NUMBER_OF_ODS_IN_EPOCH	= 64;
			private PGAssetGenerator			m_parent = null;
			/// <summary>
			/// One ODSList per registered epoch. Callers pass the epoch index, normally
			/// m_numberOfEpochs-1 for the epoch being built.
			/// </summary>
			private System.Collections.ArrayList m_epochList = null;
			/// <summary>
			/// Divisor in GetObjectDecodeDuration. The window manager uses its own, larger divisor.
			/// </summary>
			private double						m_rd = 0;

			public ODSManager (PGAssetGenerator	parent)
			{
				m_parent = parent;
				m_epochList = new System.Collections.ArrayList ();
				m_rd = 128 * Math.Pow (10, 6);
			}

			class ODSList
			{
				/// <summary>
				/// Distinct images by file path, which GetImageByFilePath searches.
				/// </summary>
				private System.Collections.ArrayList	m_imageList			= null;
				/// <summary>
				/// One image per distinct width/height pair. Its count is what is held against the
				/// 64 limit.
				/// </summary>
				private ArrayList						m_diffSizeImageList	= null;

				public int	NumberOfImages
				{
					get
					{
						return m_imageList.Count;
					}
				}

				public StillImage	this[int idx]
				{
					get	{ return (StillImage) m_imageList[idx]; }
				}

				public ODSList ()
				{
					m_imageList = new ArrayList ();
					m_diffSizeImageList = new ArrayList ();
				}

				/// <summary>
				/// Epoch上で使用出来るODSかどうかをチェック。
				/// </summary>
				/// <param name="Event">ODSチェックするイベント</param>
				/// <param name="parent">使用ファイル取得コントローラー</param>
				/// <returns></returns>
				public bool	CanRegistImage (BdnEvent Event, AssetGenerator parent)
				{
					// Counts how many of the event's images would add a new size. A second image
					// is not counted again when it matches the first image's size. Example: 63
					// sizes already stored and an event with two unseen images of different sizes
					// gives 2, and 65 > 64 refuses.
					bool		result = true;
					StillImage	image = null;
					StillImage	image_0 = null;
					int			diffSizeImageCount = 0;

					for (int g = 0; g < Event.NumberOfObjects; g++)
					{
						BdnGraphic	graph = Event.GetGraphic (g);
						image = (StillImage)parent.GetDataAsset (graph.StillImage.FilePath);

						// The size is new to the epoch; only then can it add to the count.
						if (GetSpecifiedSizeImage (image) == null)
						{
							// For the second image, one of the same size as the first would share
							// the first's new entry, so only a differing size counts.
							if (g == 1)
							{
								if ((image.Width != image_0.Width) || (image.Height != image_0.Height))
								{
									diffSizeImageCount++;
								}
							}
							else
							{
								diffSizeImageCount++;
							}
						}

						if (g == 0)
						{
							image_0 = image;
						}
					}

					if (m_diffSizeImageList.Count + diffSizeImageCount > MAX_NUMBER_OF_ODS_IN_EPOCH)
					{
						result = false;
					}

					return result;
				}

				/// <summary>
				/// ODSリストに登録する
				/// </summary>
				/// <param name="Event"></param>
				/// <param name="parent"></param>
				public void	RegistImage (BdnEvent Event, AssetGenerator parent)
				{
					// Must stay consistent with CanRegistImage, which runs first. Two same-sized
					// images in one event add only one size entry, because the second finds the
					// first already in m_diffSizeImageList.
					for (int g = 0; g < Event.NumberOfObjects; g++)
					{
						BdnGraphic	graph = Event.GetGraphic (g);
						StillImage	image = (StillImage) parent.GetDataAsset (graph.StillImage.FilePath);

						// File-path de-duplication: an image used by several events of the epoch
						// is stored once.
						if (GetImageByFilePath (image.FilePath) == null)
						{
							m_imageList.Add (image);
						}

						// Size de-duplication is separate. Two different files with equal
						// dimensions share one size entry.
						if (GetSpecifiedSizeImage (image) == null)
						{
							m_diffSizeImageList.Add (image);
						}
					}
				}

				/// <summary>
				/// compare image to image in this epoch.
				/// </summary>
				/// <param name="image_in"></param>
				/// <returns></returns>
				public StillImage GetSpecifiedSizeImage (StillImage image_in)
				{
					// Returns the first stored image with exactly the same width and height, or
					// null when this size is new to the epoch.
					StillImage	image_out = null;

					for (int i = 0; i < m_diffSizeImageList.Count; i++)
					{
						StillImage target = (StillImage) m_diffSizeImageList[i];

						if ((image_in.Width == target.Width) && (image_in.Height == target.Height))
						{
							image_out = target;
							break;
						}
					}

					return image_out;
				}

				/// <summary>
				/// Linear search by exact file path. Returns null when the file is not yet in this
				/// epoch.
				/// </summary>
				public StillImage	GetImageByFilePath (string filePath)
				{
					StillImage	image = null;

					for (int i=0; i<m_imageList.Count; i++)
					{
						StillImage	baseImage = (StillImage) m_imageList[i];

						if (baseImage.FilePath == filePath)
						{
							image = baseImage;
							break;
						}
					}

					return image;
				}
			}

			public void	NewEpoch ()
			{
				ODSList	epoch = new ODSList ();
				m_epochList.Add (epoch);
			}

			public bool	CanRegistImageToEpoch (int epochIdx, BdnEvent Event)
			{
				ODSList epoch = (ODSList) m_epochList[epochIdx];
				return epoch.CanRegistImage (Event, m_parent);
			}

			/// <summary>
			/// Used only after an epoch start has passed every timing check. Failed attempts
			/// therefore leave no list behind.
			/// </summary>
			public void	RegistImageToNewEpoch (BdnEvent Event)
			{
				ODSList epoch = new ODSList ();
				epoch.RegistImage (Event, m_parent);
				m_epochList.Add (epoch);
			}

			/// <summary>
			/// Adds the event's images to an existing epoch's lists. This is the continuation
			/// counterpart of RegistImageToNewEpoch.
			/// </summary>
			public void	RegistImageToEpoch (int epochIdx, BdnEvent Event)
			{
				ODSList epoch = (ODSList) m_epochList[epochIdx];
				epoch.RegistImage (Event, m_parent);
			}

			public StillImage GetImageByFilePath (int epochIdx, string filePath)
			{
				ODSList epoch = (ODSList) m_epochList[epochIdx];
				return epoch.GetImageByFilePath (filePath);
			}

			/// <summary>
			/// Lays the event's graphics back to back from time 0. Each graphic's DTS is the
			/// running total, and its PTS is the total after its own decode time. Example: decode
			/// times 29 and 10 give graphic 0 DTS 0 / PTS 29 and graphic 1 DTS 29 / PTS 39. These
			/// values are overwritten each call, so repeated CalcDTSPTS runs do not accumulate.
			/// </summary>
			public void	SetODSRelativePTS (BdnEvent Event)
			{
				int numberOfObjects = Event.NumberOfObjects;

				if (Event.NumberOfObjects == 2)
				{
					Event.IsSameGraphic ();
				}

				UInt64	pts = 0;
				for (int i=0; i<Event.NumberOfObjects; i++)
				{
					BdnGraphic	currentGraphic = Event.GetGraphic (i);

					currentGraphic.DTS = pts;
					pts += GetObjectDecodeDuration (currentGraphic.Width, currentGraphic.Height);
					currentGraphic.PTS = pts;
				}
			}

			/// <summary>
			/// Rounds up to a whole unit. Example: 100x50 gives 720000*5000/128e6 = 28.125, so 29.
			/// </summary>
			public UInt64 GetObjectDecodeDuration (int imageWidth, int imageHeight)
			{
				double resultDouble = Math.Ceiling (720000d * imageHeight * imageWidth / m_rd);
				return (UInt64)resultDouble;
			}

			public void Free ()
			{
				for (int i=0; i<m_epochList.Count; i++)
				{
					ODSList epoch = (ODSList) m_epochList[i];
				}

				m_epochList = null;
			}
		}		
		
		/// <summary>
		/// Holds one EpochWindow_BDN per epoch, indexed by epoch number. It computes window decode
		/// durations and keeps a single snapshot so the latest merge can be undone.
		/// </summary>
		class WDSManager
		{
			private ArrayList		m_epochWindowList			= null;
			private PGAssetGenerator		m_parent					= null;
			/// <summary>
			/// One snapshot only. It holds the window set from just before the most recent
			/// MargeEpochWindow, whichever epoch that was.
			/// </summary>
			private EpochWindow_BDN	m_beforeMargeEpochWindow	= null;
			private double			m_rd						= 0;

			public WDSManager (PGAssetGenerator parent)
			{
				m_parent = parent;
				m_epochWindowList = new ArrayList ();
				m_beforeMargeEpochWindow = new EpochWindow_BDN ();
				m_rd = 256 * Math.Pow (10, 6);
			}

			public EpochWindow_BDN GetEpochWindow (int epochIdx)
			{
				return (EpochWindow_BDN)m_epochWindowList[epochIdx];
			}

			public void CreateEpochWindow (BdnEvent Event)
			{
				EpochWindow_BDN	epochWindow = new EpochWindow_BDN ();
				epochWindow.CreateEpochWindow (Event, m_parent);
				m_epochWindowList.Add (epochWindow);
			}

			public void	DeleteEpochWindow (int epochIdx)
			{
				m_epochWindowList.RemoveAt (epochIdx);
			}

			/// <summary>
			/// Snapshots the epoch's windows into m_beforeMargeEpochWindow before merging, so that
			/// RestoreEpochWindow can return to the pre-merge set if the merged epoch fails its
			/// checks.
			/// </summary>
			public AuthAppResult MargeEpochWindow (BdnEvent Event, int epochIdx)
			{
				AuthAppResult result = new AuthAppResult (0);
				EpochWindow_BDN	epochWindow = (EpochWindow_BDN) m_epochWindowList[epochIdx];
				m_beforeMargeEpochWindow.Copy (epochWindow);
				result = epochWindow.MargeEpochWindow (Event, m_parent);
				return result;
			}

			/// <summary>
			/// Copies the last snapshot back. It is only meaningful for the epoch that was merged
			/// most recently.
			/// </summary>
			public void RestoreEpochWindow(int epochIdx)
			{
				EpochWindow_BDN	epochWindow 			= (EpochWindow_BDN) m_epochWindowList[epochIdx];
								epochWindow.Copy (m_beforeMargeEpochWindow);
			}

			/// winodwがepoch毎や、sizeがepochの最大を指定出来るので、epoch毎にwindowdecoderを計算
			public UInt64 GetWindowDecodeDuration (int epochIdx, int windowIdx)
			{
				// A windowIdx of -1 sums the unrounded durations of every window and then divides
				// and rounds up once. The total can therefore be smaller than the sum of the
				// per-window rounded values in the devide form below.
				double	windowDecodeDuration = 0;
				EpochWindow_BDN	epochWindow = (EpochWindow_BDN) m_epochWindowList[epochIdx];

				if (windowIdx == -1)	// 全window
				{
					for (int i=0; i<epochWindow.NumberOfWindows; i++)
					{
						windowDecodeDuration += GetWindowDecodeDuration (epochWindow[i], false);
					}
				}
				else					// 对应するwindow
				{
					windowDecodeDuration = GetWindowDecodeDuration (epochWindow[windowIdx], false);
				}

				return (UInt64) Math.Ceiling (windowDecodeDuration / m_rd);
			}

			/// <summary>
			/// Without devide it returns the raw product for summing. With it, the result is
			/// divided and rounded up. Example: a 200x100 window gives 720000*20000/256e6 = 56.25,
			/// so 57.
			/// </summary>
			public UInt64	GetWindowDecodeDuration (WindowRect windowRect, bool devide)
			{
				double windowDecodeDuration = 720000d * windowRect.Width * windowRect.Height;

				if (devide)
				{
					return (UInt64) Math.Ceiling (windowDecodeDuration / m_rd);
				}
				else
				{
					return (UInt64) windowDecodeDuration;
				}
			}

			public void Free ()
			{
				for (int i=0; i<m_epochWindowList.Count; i++)
				{
					EpochWindow_BDN	epochWindow = (EpochWindow_BDN) m_epochWindowList[i];
				}

				m_epochWindowList = null;
				m_beforeMargeEpochWindow = null;
			}
		}


		/// <summary>
		/// Window set of one epoch, built on the base EpochWindow and its m_windows list. It adds
		/// BDN-specific creation, merging and lookup of the window a graphic falls in.
		/// </summary>
		class EpochWindow_BDN : EpochWindow
		{
			public EpochWindow_BDN ()
			{
				// nop
			}

			/// <summary>
			/// Adds one window per graphic. Graphic 0 uses Event.WindowRect1 and any later graphic
			/// uses WindowRect2. A graphic whose rectangle is unset falls back to its own position
			/// and size.
			/// </summary>
			public void CreateEpochWindow (BdnEvent Event, PGAssetGenerator assetGenerator)
			{
				for (int i=0; i<Event.NumberOfObjects; i++)
				{
					BdnGraphic	cGraphic = Event.GetGraphic (i);
					WindowRect	window = null;

					if (i == 0)
					{
						if (Event.WindowRect1 == null)
						{
							window = new WindowRect ((UInt16)cGraphic.PosX, (UInt16)cGraphic.PosY, (UInt16)cGraphic.Width, (UInt16)cGraphic.Height);
						}
						else
						{
							window = Event.WindowRect1;
						}
					}
					else
					{
						if (Event.WindowRect2 == null)
						{
							window = new WindowRect ((UInt16)cGraphic.PosX, (UInt16)cGraphic.PosY, (UInt16)cGraphic.Width, (UInt16)cGraphic.Height);
						}
						else
						{
							window = Event.WindowRect2;
						}
					}

					m_windows.Add (window);
				}
			}

			/// <summary>
			/// Rebuilds each of the event's window rectangles and merges it into this epoch's
			/// windows through the base class. WindowRect1, and WindowRect2 for a second graphic,
			/// are read directly, so they must be set. The returned result is always the success
			/// code.
			/// </summary>
			public AuthAppResult MargeEpochWindow (BdnEvent Event, PGAssetGenerator assetGenerator)
			{
				AuthAppResult result = new AuthAppResult (0);

				for (int i=0; i<Event.NumberOfObjects; i++)
				{
					UInt16	width = 0;
					UInt16	height = 0;
					UInt16	x = 0;
					UInt16	y = 0;

					if (i == 0)
					{
						width	= Event.WindowRect1.Width;
						height	= Event.WindowRect1.Height;
						x		= Event.WindowRect1.X;
						y		= Event.WindowRect1.Y;
					}
					else
					{
						width = Event.WindowRect2.Width;
						height = Event.WindowRect2.Height;
						x = Event.WindowRect2.X;
						y = Event.WindowRect2.Y;
					}

					WindowRect window = new WindowRect (x, y, width, height);
					base.MargeEpochWindow (window);
				}

				return result;
			}

			/// <summary>
			/// Returns the first window whose area contains the graphic's top-left point, or null
			/// if none does.
			/// </summary>
			public WindowRect GetCompositionWindow (BdnGraphic graphic)
			{
				WindowRect	window = null;

				for (int i=0; i<m_windows.Count; i++)
				{
					WindowRect	cWindow = (WindowRect) m_windows[i];

					// Bounds are inclusive. Example: X=100 and Width=50 cover columns 100 to 149.
					if ((cWindow.X <= graphic.PosX) && (graphic.PosX <= (cWindow.X + cWindow.Width - 1)))
					{
						if ((cWindow.Y <= graphic.PosY) && (graphic.PosY <= (cWindow.Y + cWindow.Height - 1)))
						{
							window = cWindow;
							break;
						}
					}
				}

				return window;
			}
		}

		/// <summary>
		/// Shared state of the epoch build. CreateEpochConstruct fills m_epochFirstEventIdxList and
		/// m_numberOfEpochs, and later lookups read them.
		/// </summary>
		private BdnImport			m_bdnImport		= null;
		private BdnClass			m_bdn			= null;
		private EncDec.AssetFactory	m_assetFactory	= null;
		private ODSManager			m_odsManager	= null;
		private WDSManager			m_wdsManager	= null;
		/// <summary>
		/// Index of the first event of each epoch, in ascending order, valid up to
		/// m_numberOfEpochs. The array is sized to the event count because each epoch starts at a
		/// distinct event.
		/// </summary>
		private int					[]m_epochFirstEventIdxList = null;
		private int					m_numberOfEpochs = 0;
		private PGAssetGenerator	m_parent		= null;
		private PGAsset				m_pg			= null;

		/// <summary>
		/// These start at -1 so that the first GetNextEventEpoch call reads event 0 and always
		/// creates an epoch asset.
		/// </summary>
		private int					m_currentEventIdx	= -1;
		private int					m_currentEpochIdx	= -1;
		private PGEpoch				m_currentEpoch		= null;
		private ulong				m_videoInitializeDuration = 0;
		
		private const int			SAME_EPPOCH_INTERVAL_FRAME_COUNT = 6;

		public PGEpochManager (BdnImport bdnImport, BdnClass bdn, PGAssetGenerator parent, EncDec.AssetFactory assetFactory, ProjectMng pmng)
		{
			m_bdnImport = bdnImport;
			m_parent = parent;
			m_bdn = bdn;
			m_pg = (PGAsset) m_parent.ParentAsset;
			m_assetFactory = assetFactory;
			m_odsManager = new ODSManager (m_parent);
			m_wdsManager = new WDSManager (m_parent);
			m_epochFirstEventIdxList = new int [m_bdn.Events.NumOfEvents];
			// Same formula as a window decode over the whole video frame. Example: 1920x1080 gives
			// 720000*2073600/256e6 = 5832. GetPlaneInitializationDuration uses it for epoch
			// starts.
			m_videoInitializeDuration = (UInt64) Math.Ceiling (720000d * m_bdn.Description.Format.VideoWidth * m_bdn.Description.Format.VideoHeight / (256 * Math.Pow (10, 6)));
		}

		/// <summary>
		/// Steps to the next event (the first call gives event 0) and returns the epoch it belongs
		/// to, by the epoch structure CreateEpochConstruct built, with the composition state of the
		/// event. A new epoch asset is made through the asset factory when the event starts an epoch
		/// other than the current one, given the windows the WDS manager worked out for that epoch
		/// and added to the PG; events of the same epoch get the same asset.
		/// </summary>
		public AuthAppResult GetNextEventEpoch (out PGEpoch epoch, out EpochFlag compositionState)
		{
			AuthAppResult	result = new AuthAppResult (0);

			// The index advances even when the call fails below.
			m_currentEventIdx++;
			int epochIdx = GetEventEpochIdx (m_currentEventIdx);
			// Epoch indices do not decrease as event indices grow, so a change of index marks the
			// first event of the next epoch.
			if (epochIdx != m_currentEpochIdx)
			{
				PGEpoch newEpoch = null;
				if (!(result = m_assetFactory.NewPGEpoch (ref newEpoch)).IsResultSuccess)
				{
					epoch = null;
					compositionState = EpochFlag.NormalCase;
					return result;
				}
				// One window for each window rectangle of the epoch, as PGEncoder does for an epoch
				// it splits off.
				EpochWindow_BDN	epochWindow = m_wdsManager.GetEpochWindow (epochIdx);
				for (int i=0; i<epochWindow.NumberOfWindows; i++)
				{
					Window newWindow = null;
					if (!(result = m_assetFactory.NewWindow (ref newWindow)).IsResultSuccess)
					{
						epoch = null;
						compositionState = EpochFlag.NormalCase;
						return result;
					}
					// Each window is parented to the new epoch asset and copies the rectangle
					// worked out during construction.
					newWindow.ParentObjectID = newEpoch.ID;
					PGEncoder.DisplaySetAdjuster.CopyWindow (newWindow, epochWindow[i]);
					newEpoch.AddWindow (newWindow);
				}
				m_pg.AddEpoch (newEpoch);
				m_currentEpoch = newEpoch;
				m_currentEpochIdx = epochIdx;
			}

			// Events after the first in an epoch reuse the stored asset. The composition state is
			// the one CreateEpochConstruct wrote back on the event.
			epoch = m_currentEpoch;
			compositionState = m_bdn.Events[m_currentEventIdx].CompositionState;
			return result;
		}

		/// <summary>
		/// Places every event into epochs, event by event, until the list ends or a step fails. It
		/// returns the code -1000 on cancel or on a declined dialog, and -1 when there are no
		/// events.
		/// </summary>
		public AuthAppResult CreateEpochConstruct ()
		{
			AuthAppResult	result = new AuthAppResult (0);
			EventRegistParam param = new EventRegistParam (m_bdn.Events);
			WindowRect		videoRect = new WindowRect (0, 0, (ushort) m_bdn.Description.Format.VideoWidth, (ushort) m_bdn.Description.Format.VideoHeight);

			m_bdnImport.SetNumberOfTotalTransaction ("Analyzing Event structure...", (uint)m_bdn.Events.NumOfEvents);

			// eventIdx can move backwards on a retry and stays put after a deletion, so the loop
			// ends only when the index reaches the current, possibly shrunken, event count.
			while (param.eventIdx < m_bdn.Events.NumOfEvents && result.IsResultSuccess)
			{
				// キャンセル処理
				if (m_parent.IsCancel ())
				{
					result.Code = (AuthAppResultCode) (-1000);
					break;
				}

				// 変数クリア
				param.Clear ();

				// エラーチェック
				param.Event = m_bdn.Events[param.eventIdx];
				// Registers images, palettes and window rectangles before any timing work. A
				// failure here ends the whole build.
				if (! (result = RegistEventImageToList (param.Event, videoRect)).IsResultSuccess)
				{
					break;
				}

				// 既定では該当eventはepoch先頭になる
				param.compositionState = EpochFlag.EpochStart;
				// An event that is not the first is chosen in this order. An event flagged as
				// continuing from the previous frame becomes NormalCase in the last epoch. One
				// whose InTC equals the previous OutTC becomes EpochContinue. If the retry flag is
				// still set from a rewind, the epoch's old first event joins the preceding epoch
				// as EpochContinue.
				if (param.Event_prev != null)
				{
					// With a null graphic, CanODSOmitt just returns the event's ContinueEventFalg.
					if (CanODSOmitt (param.eventIdx, null))
					{
						param.compositionState = EpochFlag.NormalCase;
						param.epochIdx = m_numberOfEpochs-1;
					}
					else if (param.Event_prev.OutTC == param.Event.InTC)
					{
						// 前がOutで後〜がInなら、同じepoch
						param.compositionState = EpochFlag.EpochContinue;
						param.epochIdx = m_numberOfEpochs-1;
					}
					else if (param.needRetry_fromEpochStart)
					{
						param.compositionState = EpochFlag.EpochContinue;
						param.epochIdx = m_numberOfEpochs-1;
					}
				}

				// check if PaletteUpdateFlag
				if (param.eventIdx != 0)
				{
					// Skipped for event 0, which has nothing before it to update from.
					SetPaletteUpdateInf (param);
				}

				// イベント情報をepochに配置するルーチン
				if (! (result = RegistEventProc (param)).IsResultSuccess)
				{
					break;
				}

				// epoch先頭からやり直す場合
				if (param.needRetry_fromEpochStart)
				{
					// Rewinds to the first event of the epoch that was just deleted. That index is
					// never 0, because the retry is only raised for an epoch start with a nonzero
					// index, so index-1 is valid.
					param.eventIdx = param.needRetry_fromEpochStartIdx;
					param.Event_prev = m_bdn.Events[param.eventIdx-1];
				}
				else
				{
					// After a successful placement, the chosen state is written onto the event for
					// GetNextEventEpoch and CanODSOmitt to read later.
					if (!param.eventDeleted)
					{
						param.eventIdx++;
						param.Event_prev = param.Event;
						param.Event.CompositionState = param.compositionState;
					}
					else
					{
						// After a deletion the index is kept, so the next pass takes whatever
						// event now sits at that index. Event_prev is reloaded from the list
						// because the old previous event may have been changed by DeleteEvent.
						if (param.eventIdx == 0)
						{
							param.Event_prev = null;
						}
						else
						{
							param.Event_prev = m_bdn.Events[param.eventIdx-1];
						}

						param.numberOfDeletedEvent++;
					}

					// Progress counts events that were placed or discarded, not rewinds.
					m_parent.AddProgress ();
				}
			}		// while

			// The cancel code -1000 is left unreported. Other failures report the 1-based number
			// and the first graphic's file name of the event where the loop stopped.
			if (!result.IsResultSuccess && ((int) result.Code != -1000))
			{
				int			eventIdx = param.eventIdx + 1;
				string		inTC = m_bdn.Events[param.eventIdx].GetGraphic (0).FileName;
				AuthAppResultCode	resultCode = (AuthAppResultCode) (-1310);
				object [] objs = {	eventIdx,
									inTC
								 };
				
				BdnError.ErrorOutput (resultCode, objs);
			}
			else if (m_bdn.Events.NumOfEvents == 0)
			{
				// Reached only on success with an empty list. The result is turned into a failure
				// so that import stops.
				BdnError.ErrorOutput ((AuthAppResultCode) (-1263), new object [] {});
				result.Code = (AuthAppResultCode) (-1);	// 処理継続不可
			}

			return result;
		}

		/// <summary>
		/// Splits an effect of effectDuration into equal frame-aligned steps no shorter than the
		/// decode time allows. It returns how many steps fit, which can be fewer than requested.
		/// Example: FrameDuration 1800, effectDuration 36000 and 30 steps give an interval of 1200,
		/// rounded up to 1800, so 20 steps. With a minimum of 3600 the interval becomes 3600, so 10
		/// steps.
		/// </summary>
		public int	GetMaxStep (int eventIdx, int steps, UInt64 effectDuration, EffectType effectType,
								out UInt64 interval, out UInt64 lastDisplaySetStartTime, out UInt64 interval_minimum)
		{
			AuthAppResult	result = new AuthAppResult (0);

			int			maxStep = 0;
			interval = 0;
			interval_minimum = 0;
			lastDisplaySetStartTime = 0;

			BdnEvent	event_curr = m_bdn.Events[eventIdx];
			int			currentEpochIdx = GetEventEpochIdx (eventIdx);
			UInt64		decodeDuration_org = 0;
			// decodeDuration is what one display set of this event needs. decodeDuration_org
			// receives the decode time of every window in the epoch.
			UInt64		decodeDuration = GetDecodeDuration_forEffect (currentEpochIdx, event_curr, effectType, out decodeDuration_org);
			

			// Fade and Color can be done with one frame between steps. Other effects must leave
			// time for every window of the epoch to be decoded again.
			if ((effectType == EffectType.Fade) || (effectType == EffectType.Color))
			{
				interval_minimum = m_bdn.Description.Format.FrameDuration;
			}
			else
			{
				interval_minimum = decodeDuration_org;
				AdjustPTSToFrameDuration (ref interval_minimum, true);
			}

			// Decode処理が間に合うかを考慮した間隔
			UInt64	converted_inTC = EncDecCommon.PTSClockToPTS (event_curr.InTC + interval_minimum, m_bdn.Description.Format.VideoFrameRate);
			UInt64	delta = converted_inTC - decodeDuration;
			if (event_curr.PTS_END > delta)	// 準備までdeltaしか無い時にデコード時間が無ければはみ出てしまう
			{
				UInt64	diff = event_curr.PTS_END - delta;
				interval_minimum += diff;
				AdjustPTSToFrameDuration (ref interval_minimum, true);
			}

			// Integer division, then rounding up to a whole frame.
			interval = effectDuration / (UInt64)steps;
			AdjustPTSToFrameDuration (ref interval, true);

			if (interval < interval_minimum)
			{
				interval = interval_minimum;
				maxStep = (int) (effectDuration / interval);
			}
			else
			{
				maxStep = (int) (effectDuration / interval);
			}

			// Also works out when the effect's last display set may start, from the same decode
			// times.
			CheckEffectLastDisplaySetStartTime (	effectType, eventIdx, event_curr, decodeDuration,
													decodeDuration_org,
													out lastDisplaySetStartTime);

			return maxStep;
		}

		/// <summary>
		/// Gives the smallest frame-aligned gap between two display sets of this event that are not
		/// palette updates. It follows the same rule as the non-Fade path of GetMaxStep, with Crop
		/// so that the plane set-up time is counted.
		/// </summary>
		public UInt64 GetMinIntervalOfNonPaletteUpdate (int eventIdx)
		{
			BdnEvent	event_curr = m_bdn.Events[eventIdx];
			int			currentEpochIdx = GetEventEpochIdx (eventIdx);
			UInt64		maxObjectDecodeTime_org;
			UInt64		decodeDuration = GetDecodeDuration_forEffect (currentEpochIdx, event_curr, EffectType.Crop, out maxObjectDecodeTime_org);
			UInt64		interval_minimum = maxObjectDecodeTime_org;
			AdjustPTSToFrameDuration (ref interval_minimum, true);

			UInt64 converted_inTC = EncDecCommon.PTSClockToPTS (event_curr.InTC + interval_minimum, m_bdn.Description.Format.VideoFrameRate);
			UInt64 delta = converted_inTC - decodeDuration;
			if (event_curr.PTS_END > delta)	// 準備までdeltaしか無い時にデコード時間が無ければはみ出てしまう
			{
				UInt64 diff = event_curr.PTS_END - delta;
				interval_minimum += diff;
				AdjustPTSToFrameDuration (ref interval_minimum, true);
			}

			return interval_minimum;
		}

		/// <summary>
		/// epoch内で最後にWindowが表示される時間を作成。
		/// </summary>
		/// <param name="effectType"></param>
		/// <param name="eventIdx"></param>
		/// <param name="event_curr"></param>
		/// <param name="decodeDuration"></param>
		/// <param name="windowDecodeDuration"></param>
		/// <param name="lastDisplaySetStartTime"></param>
		private void CheckEffectLastDisplaySetStartTime (	EffectType effectType, int eventIdx, BdnEvent event_curr,
															UInt64	decodeDuration,
															UInt64	windowDecodeDuration,
														out UInt64	lastDisplaySetStartTime )
		{
			lastDisplaySetStartTime = 0;

			UInt64		lastDisplaySetStartTime_pts = 0;
			UInt64		decodeStartTime_pts = 0;
			UInt64		outTC_pts = 0;
			UInt64		limitTime_pts = 0;
			UInt64		windowDuration = 0;

			// With a blank after the event, the last display set must leave time for the windows
			// to be cleared by OutTC. Its start is OutTC minus the frame-rounded window decode
			// time.
			if (m_bdn.Events.IsDispBlank_afterThisEvent (eventIdx))
			{
				windowDuration = windowDecodeDuration;
				AdjustPTSToFrameDuration (ref windowDuration, true);
				outTC_pts = EncDecCommon.PTSClockToPTS (event_curr.OutTC, m_bdn.Description.Format.VideoFrameRate);

				lastDisplaySetStartTime = event_curr.OutTC - windowDuration;
				lastDisplaySetStartTime_pts = EncDecCommon.PTSClockToPTS (lastDisplaySetStartTime, m_bdn.Description.Format.VideoFrameRate);

				// OutTCまでにwindowの消去が間に合うように開始時間を前倒しする
				limitTime_pts = outTC_pts - windowDecodeDuration;
				decodeStartTime_pts = lastDisplaySetStartTime_pts - decodeDuration;
				if (decodeStartTime_pts > limitTime_pts)
				{
					// If decoding would start after the latest point that still lets the windows
					// clear by OutTC, the start is moved earlier by the excess.
					lastDisplaySetStartTime = lastDisplaySetStartTime - (decodeStartTime_pts - limitTime_pts);
				}
			}
			// 次のPCS-DTS値以内で終わるように設定する。
			else
			{
				// Without a blank after, the next event is read, so a following event must exist.
				int	currentEpochIdx = GetEventEpochIdx (eventIdx);
				int	nextEpochIdx	= GetEventEpochIdx (eventIdx+1);
				BdnEvent	event_next = m_bdn.Events[eventIdx+1];

				// If the next event starts a new epoch, the last display set must start one frame
				// before the clock value of the next event's DTS.
				if (currentEpochIdx != nextEpochIdx)
				{
					limitTime_pts = event_next.DTS;
					lastDisplaySetStartTime = EncDecCommon.PTSToPTSClock (limitTime_pts, m_bdn.Description.Format.VideoFrameRate);
					lastDisplaySetStartTime = lastDisplaySetStartTime - m_bdn.Description.Format.FrameDuration;
				}
				else
				{
					// Within the same epoch the OutTC-based start is used, but decoding must not
					// start later than the next event's DTS.
					windowDuration = windowDecodeDuration;
					AdjustPTSToFrameDuration (ref windowDuration, true);
					lastDisplaySetStartTime = event_curr.OutTC - windowDuration;
					lastDisplaySetStartTime_pts = EncDecCommon.PTSClockToPTS (lastDisplaySetStartTime, m_bdn.Description.Format.VideoFrameRate);

					limitTime_pts = event_next.DTS;
					decodeStartTime_pts = lastDisplaySetStartTime_pts - decodeDuration;
					if (decodeStartTime_pts > limitTime_pts)
					{
						lastDisplaySetStartTime = lastDisplaySetStartTime - (decodeStartTime_pts - limitTime_pts);
					}
				}
			}

			// The final start is rounded down, so it never moves past the limits worked out above.
			AdjustPTSToFrameDuration (ref lastDisplaySetStartTime, false);
		}

		/// <summary>
		/// Linear search over the epoch start list. Example: starts [0,3,7]; event 5 passes epoch 0
		/// but is not below 3, then fits epoch 1 as 3 &lt;= 5 &lt; 7, so it returns 1; event 9
		/// falls in the last epoch, 2. With no epochs it returns 0.
		/// </summary>
		private int GetEventEpochIdx (int eventIdx)
		{
			int currentEpochIdx = 0;
			for (currentEpochIdx = 0; currentEpochIdx < m_numberOfEpochs; currentEpochIdx++ )
			{
				if (eventIdx >= m_epochFirstEventIdxList[currentEpochIdx])
				{
					// まだ下のepochがあるか
					if (currentEpochIdx != m_numberOfEpochs-1)
					{
						// 次のEpochの先頭より前ならこのEpoch
						if (eventIdx < m_epochFirstEventIdxList[currentEpochIdx+1])
						{
							break;
						}
					}
					else
					{
						// 最後のEpoch
						break;
					}
				}
			}

			return currentEpochIdx;
		}

		/// <summary>
		/// Snaps a time to a whole number of frames. Example: FrameDuration 1800 and pts 4000 leave
		/// 400 over, so rounding up gives 5400 and rounding down gives 3600. Exact multiples stay
		/// unchanged.
		/// </summary>
		private void AdjustPTSToFrameDuration (ref UInt64 pts, bool roundUP)
		{
			int mod = (int) (pts % m_bdn.Description.Format.FrameDuration);

			if (mod != 0)
			{
				if (roundUP)
				{
					pts = pts + ((UInt64)((int)m_bdn.Description.Format.FrameDuration - mod));
				}
				else
				{
					pts = pts - ((UInt64) mod);
				}
			}
		}

		/// <summary>
		/// Tries to place param.Event in the state chosen by CreateEpochConstruct, changing state
		/// when checks demand it. A continuation that would break the ODS size limit becomes an
		/// epoch start in the same pass. An epoch start flagged needRetry is undone and retried
		/// once as a continuation. Images are registered only on the path that ends with success.
		/// </summary>
		private AuthAppResult RegistEventProc (EventRegistParam param)
		{
			AuthAppResult	result = new AuthAppResult (0);

			// These flags describe this attempt only and must not leak from the previous event.
			param.eventDeleted = false;
			param.numberOfMaxODSError = false;
			param.windowMarged = false;

			param.needRetry_fromEpochStart = false;

			// 該当イベントをepochに処理可能かどうかをシミュレートしている。
			while (true)
			{
				// NormalCase is handled like EpochContinue: both join the last epoch.
				if (param.compositionState == EpochFlag.EpochContinue ||
					param.compositionState == EpochFlag.NormalCase)
				{
					// ＯＤＳの限界値を超えるかどうか（継続不能か）
					if (!m_odsManager.CanRegistImageToEpoch (m_numberOfEpochs-1, param.Event))
					{
						if (param.numberOfMaxODSError)
						{
							DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCIsTooCloseAndCannotRegisterEventWithPreviousEpochByLimitationOfTheNumberOfDifferentSizeImagesInOneEpoch"), true, true);

							// ユーザーに破棄するかどうか確認
							if (! (result = ConfirmContinueOrCancel (param)).IsResultSuccess)
							{
								break;
							}

							DeleteEvent (param);
								break;
						}
						else
						{
							// Falls straight through to the epoch-start block below. The flag
							// makes CheckDTSPTS report a too-close InTC instead of asking for a
							// retry, so the state cannot switch back.
							param.compositionState = EpochFlag.EpochStart;	// epoch-start
							param.numberOfMaxODSError = true;
							// この時だけはもう一度epoch-start状態でチェックする。
						}
					}
					else
					{
						// Epoch-continue準備
						// 前回Epochの先頭用EventIdxを余分に記憶。（切り戻し用）
						int previousEpochIdx = m_epochFirstEventIdxList[m_numberOfEpochs-1];
						int previousLastEventIdx = param.eventIdx - 1;

						m_bdn.Events.SaveTC (previousEpochIdx, previousLastEventIdx);

						#region margeEpochWindow
						// 前回Epochと今回EventのWindowをマージ
						if (!(result = m_wdsManager.MargeEpochWindow (param.Event, param.epochIdx)).IsResultSuccess)
						{
							break;
						}

						// Windowをマージした為、Windowdecodeが増加する可能性がある。
						param.currentEpochWindowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (m_numberOfEpochs-1, -1);

						// マージ後のEpochを再度最初からすべて確認する
						if (!(result = CheckAfterMargeEpochWindow (param)).IsResultSuccess)
						{
							// ユーザーに破棄するかどうか確認
							if (! (result = ConfirmContinueOrCancel (param)).IsResultSuccess)
							{
								break;
							}
							else
							{
								param.windowMarged = true;
								DeleteEvent (param);
								break;
							}
						}

						// epoch先頭からやり直す
						if (param.needRetry_fromEpochStart)
						{
							// A check of the merged epoch found that its first event now collides
							// with the epoch before. The whole last epoch is dropped and the saved
							// TCs come back, and CreateEpochConstruct rewinds to this index. The
							// window snapshot is not needed because the epoch's window set is
							// deleted outright.
							param.needRetry_fromEpochStartIdx = m_epochFirstEventIdxList[m_numberOfEpochs-1];
							DeleteEpoch (param);
							m_bdn.Events.RestoreTC ();
							break;
						}

						// Tells DeleteEvent that a later failure must restore the pre-merge
						// windows and TCs.
						param.windowMarged = true;
						#endregion margeEpochWindow

					}
				}

				// Epoch-startを作る
				if (param.compositionState == EpochFlag.EpochStart)
				{
					// Opens the new epoch at this event. Its windows come only from this event,
					// and the all-window decode time is recomputed for the checks.
					m_epochFirstEventIdxList[m_numberOfEpochs++] = param.eventIdx;
					m_wdsManager.CreateEpochWindow (param.Event);
					// 必要最短時間を計算しておく
					param.currentEpochWindowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (m_numberOfEpochs-1, -1);
				}

				// In every path the event belongs to the last epoch. A CalcDTSPTS or CheckDTSPTS
				// failure ends the loop either on a declined dialog, which gives -1000, or with
				// the event discarded.
				param.epochIdx = m_numberOfEpochs-1;

				// DTS/PTSを計算する
				if (!(result = CalcDTSPTS (param)).IsResultSuccess)
				{
					// ユーザーに破棄するかどうか確認
					if (! (result = ConfirmContinueOrCancel (param)).IsResultSuccess)
					{
						break;
					}
					else
					{
						DeleteEvent (param);
						break;
					}
				}

				// Only a continuation may remove the blank before this event to make room. An
				// epoch start keeps it.
				if (param.compositionState == EpochFlag.EpochStart)
				{
					param.enableDeleteBeforeBlank = false;
				}
				else
				{
					param.enableDeleteBeforeBlank = true;
				}

				if (!(result = CheckDTSPTS (param)).IsResultSuccess)
				{
					// ユーザーに破棄するかどうか確認
					if (! (result = ConfirmContinueOrCancel (param)).IsResultSuccess)
					{
						break;
					}
					else
					{
						DeleteEvent (param);
						break;
					}
				}

				if (param.compositionState == EpochFlag.EpochStart)
				{
					// Set by CheckDTSPTS when an epoch start would begin decoding before the
					// previous presentation ends. The fresh epoch is dropped and the event tries
					// to join the previous one.
					if (param.needRetry)
					{
						// 作ったエポックを破棄し、epoch-continueとしてやり直す。
						DeleteEpoch (param);
						param.compositionState = EpochFlag.EpochContinue;
					}
					else
					{
						// Reached only when the epoch start passed every check. This is where the
						// new epoch gets its ODS list.
						m_odsManager.RegistImageToNewEpoch (param.Event);
						break;
					}
				}
				else
				{
					// The continuation passed every check, so its images now count against the
					// epoch's limit.
					m_odsManager.RegistImageToEpoch (m_numberOfEpochs-1, param.Event);
					break;
				}
			}		// while

			return result;
		}		// RegistEventProc

		/// <summary>
		/// Discards param.Event and undoes what the failed attempt built. An epoch start removes
		/// its epoch, and a merged continuation restores the pre-merge windows and TCs. It then
		/// rechecks that the previous event can still clear its windows by its OutTC, and finally
		/// removes the event from the list.
		/// </summary>
		private void DeleteEvent (EventRegistParam param)
		{
			// epoch新規?
			if (param.compositionState == EpochFlag.EpochStart)
			{
				DeleteEpoch (param);
			}
			// epoch-continue
			else if (param.windowMarged)
			{
				// Only a merged attempt changed windows and TCs. An unmerged continuation has
				// nothing to undo.
				m_wdsManager.RestoreEpochWindow (param.epochIdx);
				m_bdn.Events.RestoreTC ();
			}

			// BlankAfterが前回成立により、削除不可能になっている可能性あり。
			// Dispblank-afterを成立し直す事を試みる。
			if (param.eventIdx != 0)
			{
				// The previous event may have had its blank-after kept on the assumption that this
				// event followed. With this event gone, its OutTC must allow for the last epoch's
				// whole window decode time.
				UInt64	newOutTC = 0;
				UInt64	currentEpochWindowDecodeDuration = 0;
				currentEpochWindowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (m_numberOfEpochs-1, -1);
				
				bool results = CanDispBlankAfterThisEvent (param.Event_prev, currentEpochWindowDecodeDuration, out newOutTC);

				if (!results)
				{
					// These values are frame numbers. If the new OutTC falls in the same frame as
					// the old one, it is pushed up to the next frame boundary. Example:
					// FrameDuration 1800, old OutTC 9000 and new 9500 are both frame 5, so the new
					// OutTC becomes 10800.
					int	mod = (int) (param.Event_prev.OutTC / m_bdn.Description.Format.FrameDuration);
					int min = (int) (newOutTC           / m_bdn.Description.Format.FrameDuration);

					if (mod == min)
					{
						int mod2 = (int) (newOutTC % m_bdn.Description.Format.FrameDuration);
						newOutTC = newOutTC + (((UInt64) m_bdn.Description.Format.FrameDuration) - (UInt64) mod2);
					}

					// The corrected OutTC is kept and a warning, not an error, is logged.
					param.Event_prev.OutTC = newOutTC;
					DispErrMsg (param, param.Event_prev, param.eventIdx-1, MessageResourceAccessor.GetMessage ("InTCToOutTCIsTooCloseOutTCWasReplacedWithAppropriateTC"), false, false);
				}
			}
			
			// Sets eventDeleted so that CreateEpochConstruct keeps the same index for the next
			// pass.
			m_bdn.Events.DeleteEvent (param.eventIdx);
			param.eventDeleted = true;

			return;
		}

		/// <summary>
		/// After a merge, re-runs the DTS/PTS calculation and checks for every earlier event of the
		/// last epoch using the merged windows. It stops at the first failure. When the epoch's
		/// first event now clashes with the epoch before, it sets
		/// param_org.needRetry_fromEpochStart and returns success.
		/// </summary>
		private AuthAppResult CheckAfterMargeEpochWindow (EventRegistParam param_org)
		{
			AuthAppResult	result = new AuthAppResult (0);
			EventRegistParam param = new EventRegistParam (m_bdn.Events);

			param_org.needRetry_fromEpochStart = false;

			// The range covered is the epoch's first event up to the event just before the one
			// being added.
			int epochStartIndex = m_epochFirstEventIdxList[m_numberOfEpochs-1];
			int lastIndex = param_org.eventIdx - 1;

			param.epochIdx = m_numberOfEpochs-1;
			// The first event is replayed as an epoch start and the rest as continuations, all
			// timed with the merged all-window duration.
			param.compositionState = EpochFlag.EpochStart;
			param.currentEpochWindowDecodeDuration = param_org.currentEpochWindowDecodeDuration;
			// afterMargeCheck turns a collision at the epoch start into a retry request instead of
			// an error. Continuations may drop blanks before them.
			param.enableDeleteBeforeBlank = true;
			param.afterMargeCheck = true;

			if (epochStartIndex != 0)
			{
				param.Event_prev = m_bdn.Events[epochStartIndex-1];
			}

			for (param.eventIdx = epochStartIndex; param.eventIdx <= lastIndex; param.eventIdx++)
			{
				param.Event = m_bdn.Events[param.eventIdx];

				// The first event's palette state is not recomputed, since it opens the epoch.
				if (param.eventIdx != epochStartIndex)
				{
					SetPaletteUpdateInf (param);
				}

				if (!(result = CalcDTSPTS (param)).IsResultSuccess)
				{
					break;
				}

				if (!(result = CheckDTSPTS (param)).IsResultSuccess)
				{
					break;
				}

				if (param.needRetry_fromEpochStart)
				{
					// 呼び出し元を一段戻してやり直す。
					param_org.needRetry_fromEpochStart = true;
					// Ends the replay at once so that RegistEventProc can drop the epoch.
					break;
				}
				else
				{
					param.Event_prev = param.Event;
					param.compositionState = EpochFlag.EpochContinue;
				}
			}

			return result;
		}

		/// <summary>
		/// Always removes the last epoch, never one in the middle. The window set goes, the count
		/// drops and the freed slot is zeroed. param.epochIdx is kept in step.
		/// </summary>
		private void DeleteEpoch (EventRegistParam param)
		{
			m_wdsManager.DeleteEpochWindow (m_numberOfEpochs-1);
			m_epochFirstEventIdxList[--m_numberOfEpochs] = 0;
			param.epochIdx--;
		}

		/// <summary>
		/// Sets the event's DTS so that decoding ends exactly at its InTC, moves its graphics'
		/// relative times onto that DTS, and records in PTS_END when the last graphic is done. It
		/// fails with -5 and a logged message when the needed decode time is longer than InTC
		/// itself.
		/// </summary>
		private AuthAppResult CalcDTSPTS (EventRegistParam param)
		{
			BdnEvent	Event = param.Event;
			UInt64		maxObjectDecodeTime = 0;	// consideration of animation-effect use
			UInt64		minObjectDecodeTime = 0;	// palette-update-flag for header
			UInt64		maxObjectDecodeTime_pts = 0;
			UInt64		PTSDuration = EncDecCommon.PTSClockToPTS (Event.InTC, m_bdn.Description.Format.VideoFrameRate);

			// Recomputes each graphic's relative DTS/PTS from 0. GetDecodeDuration below relies on
			// these relative values.
			m_odsManager.SetODSRelativePTS (Event);

			UInt64 decodeDuration = GetDecodeDuration (param.epochIdx, param.eventIdx, Event, param.compositionState);

			// Example: InTC converted to 90000 with a decode time of 6000 gives DTS 84000. A
			// decode time above 90000 would underflow, so it is refused.
			if (decodeDuration > PTSDuration)
			{
				string message = string.Format (MessageResourceAccessor.GetMessage("InTCIsTooSmall"),
					AssetGenerator.GetStringTimeCode (decodeDuration,
						m_bdn.Description.Format.VideoFrameRate,
						m_bdn.Description.Format.DropFrame )
					);

				DispErrMsg (param, param.Event, param.eventIdx, message, true, true);
				return new AuthAppResult ((AuthAppResultCode) (-5));
			}

			Event.DTS = PTSDuration - decodeDuration;

			if (param.compositionState != EpochFlag.NormalCase || ! param.isPaletteUpdate)
			{
				minObjectDecodeTime = Event.DTS;
			}

			maxObjectDecodeTime = Event.DTS;

			int numberOfObjects = Event.NumberOfObjects;

			if (Event.NumberOfObjects == 2)
			{
				Event.IsSameGraphic ();
			}

			// Example: with DTS 84000, relative PTS 29 becomes 84029. After the loop,
			// maxObjectDecodeTime_pts holds the last graphic's PTS.
			for (int i=0; i<Event.NumberOfObjects; i++)
			{
				BdnGraphic	currentGraphic = Event.GetGraphic (i);
				currentGraphic.PTS += Event.DTS;
				currentGraphic.DTS += Event.DTS;
				maxObjectDecodeTime_pts = currentGraphic.PTS;
			}

			// With at least one graphic, PTS_END is the last graphic's PTS. With none, every
			// fallback ends at the event DTS.
			if (maxObjectDecodeTime_pts != 0)
			{
				Event.PTS_END = maxObjectDecodeTime_pts;
			}
			else if (maxObjectDecodeTime != 0)
			{
				Event.PTS_END = maxObjectDecodeTime;
			}
			else if (minObjectDecodeTime != 0)
			{
				Event.PTS_END = minObjectDecodeTime;
			}
			else
			{
				Event.PTS_END = Event.DTS;
			}

			return new AuthAppResult (0);
		}

		/// <summary>
		/// Checks the event's new DTS against earlier presentation in two steps. First it makes
		/// sure a blank after this event can still clear the windows. Then it checks its start
		/// against what came before, according to the composition state. It may move OutTC, remove
		/// blanks, ask for a retry through param, or fail with -1015.
		/// </summary>
		private AuthAppResult CheckDTSPTS (EventRegistParam param)
		{
			BdnEvent	Event = param.Event;
			param.needRetry = false;
			param.needRetry_fromEpochStart = false;

			UInt64		PTS_convertedDuration = 0;
			UInt64		PTSDuration = EncDecCommon.PTSClockToPTS (Event.InTC, m_bdn.Description.Format.VideoFrameRate);
			// The earlier presentation's end, as returned by GetPTS_PrevPCS, converted to PTS.
			// Both composition branches compare against it.
			UInt64		PTS_EndConvert = m_bdn.Events.GetPTS_PrevPCS (param.eventIdx, true);
			PTS_EndConvert = EncDecCommon.PTSClockToPTS (PTS_EndConvert, m_bdn.Description.Format.VideoFrameRate);

			// For the last event this is always true.
			if (param.IsDispBlankAfterThisEvent)
			{
				UInt64	newOutTC = 0;
				bool	results = true;

				results = CanDispBlankAfterThisEvent (param.Event, param.currentEpochWindowDecodeDuration, out newOutTC);

				if (!results)
				{
					// These values are frame numbers. If the corrected OutTC stays in the old
					// OutTC's frame, it is moved up to the next frame boundary.
					int	mod = (int) (Event.OutTC / m_bdn.Description.Format.FrameDuration);
					int min = (int) (newOutTC / m_bdn.Description.Format.FrameDuration);

					if (mod == min)
					{
						int mod2 = (int) (newOutTC % m_bdn.Description.Format.FrameDuration);
						newOutTC = newOutTC + (((UInt64) m_bdn.Description.Format.FrameDuration) - (UInt64) mod2);
					}

					// The last event can always get the later OutTC, since nothing follows it.
					if (param.eventIdx == m_bdn.Events.NumOfEvents-1)
					{
						Event.OutTC = newOutTC;
						DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage ("InTCToOutTCIsTooCloseOutTCWasReplacedWithAppropriateTC"), false, false);
					}
					else
					{
						// The later OutTC is used only if the windows can still clear again before
						// the next event's InTC. Otherwise the blank after this event is dropped
						// and a warning is logged.
						BdnEvent	nextEvent = m_bdn.Events[param.eventIdx+1];

						// 必要なデコード時間からOutTCを算出しても、後続PCS値を越えるならば
						// OutTC値書き換え適用外にする。
						if ((newOutTC + param.currentEpochWindowDecodeDuration) <= nextEvent.InTC)
						{
							Event.OutTC = newOutTC;
							DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage ("InTCToOutTCIsTooCloseOutTCWasReplacedWithAppropriateTC"), false, false);
						}
						else
						{
							m_bdn.Events.DeleteBlank_afterThisEvent (param.eventIdx);
							DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCToOutTCIsTooClose"), false, false);
						}
					}
				}
			}

			AuthAppResult	result = new AuthAppResult (0);

			// An epoch start that begins decoding before the previous presentation ends cannot
			// stand as a separate epoch. What happens depends on why it is an epoch start.
			if (param.compositionState == EpochFlag.EpochStart)
			{
				if ((param.eventIdx != 0) && (Event.DTS < PTS_EndConvert))
				{
					// An epoch start forced by the ODS limit, or replayed after a merge, must not
					// be sent back as a continuation.
					if (param.numberOfMaxODSError || param.afterMargeCheck)
					{
						if (param.afterMargeCheck)
						{
							// やり直しを呼び出し元に回す。
							param.needRetry_fromEpochStart = true;
							// Returns success. CheckAfterMargeEpochWindow passes the request up
							// and RegistEventProc drops the epoch.
							return new AuthAppResult (0);
						}

						bool isOmert = false;

						// For an ODS-forced start, removing the blank before this event can be
						// enough. The DTS is compared with the end given by GetPTS_PrevPCS with
						// false, and if it is not earlier, the blank goes.
						if (param.IsDispBlankBeforeThisEvent)
						{
							UInt64	PTS_END = m_bdn.Events.GetPTS_PrevPCS (param.eventIdx, false);
							PTS_END = EncDecCommon.PTSClockToPTS (PTS_END, m_bdn.Description.Format.VideoFrameRate);

							if (Event.DTS >= PTS_END)
							{
								DispErrMsg (param, param.Event_prev, param.eventIdx-1, MessageResourceAccessor.GetMessage ("OutTCToInTCIsTooClose"), false, false);
								m_bdn.Events.DeleteBlank_beforeThisEvent (param.eventIdx);
								isOmert = true;
							}
						}

						if (!isOmert)
						{
							if (param.numberOfMaxODSError)
							{
								DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCIsTooCloseAndCannotRegisterEventWithPreviousEpochByLimitationOfTheNumberOfDifferentSizeImagesInAEpoch"), true, true);
							}
							else
							{
								DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCIsTooCloseAndCannotRegisterEventWithPreviousEpoch"), true, true);
							}

							result.Code = (AuthAppResultCode) (-1015);
						}
					}
					else
					{
						// An ordinary epoch start gets another try as a continuation of the
						// previous epoch, and no error is raised.
						param.needRetry = true;
						result.Code = (AuthAppResultCode) 0;
					}
				}
			}
			else
			{
				bool	isChange = false;

				// Between display sets of one epoch, a palette update needs one frame. Anything
				// else needs time to decode every window.
				if (param.isPaletteUpdate)
				{
					PTS_convertedDuration = m_bdn.Description.Format.FrameDuration;
				}
				else
				{
					PTS_convertedDuration = param.currentEpochWindowDecodeDuration;
				}

				// InTC is too close to the previous presentation. A blank before this event is
				// removed when allowed. Without a blank, the event cannot continue and fails at
				// once.
				if ((PTS_EndConvert + PTS_convertedDuration) > PTSDuration)
				{
					if (param.IsDispBlankBeforeThisEvent)
					{
						if (param.enableDeleteBeforeBlank)
						{
							m_bdn.Events.DeleteBlank_beforeThisEvent (param.eventIdx);
							isChange = true;
						}
					}
					else
					{
						DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCIsTooClose"), true, true);
						return new AuthAppResult ((AuthAppResultCode) (-1015));	// continue不能
					}
				}

				// This is evaluated again, so a blank removed above now counts as absent.
				if (!param.IsDispBlankBeforeThisEvent)
				{
					// Without a blank, this event's decoding may not start before the previous
					// event's graphics are done.
					if (param.Event_prev.PTS_END > Event.DTS)
					{
						DispErrMsg (param, param.Event, param.eventIdx, MessageResourceAccessor.GetMessage("InTCIsTooClose"), true, true);
						result.Code = (AuthAppResultCode) (-1015);
					}
					else if (isChange)
					{
						DispErrMsg (param, param.Event_prev, param.eventIdx-1, MessageResourceAccessor.GetMessage ("OutTCToInTCIsTooClose"), false, false);
					}
				}
				else
				{
					// With a blank kept, that blank's window clear needs the whole window decode
					// time before the previous OutTC. If the clear would still be running at this
					// DTS, the blank is removed when allowed.
					UInt64	PTS_OutTC = EncDecCommon.PTSClockToPTS (param.Event_prev.OutTC, m_bdn.Description.Format.VideoFrameRate) - (param.currentEpochWindowDecodeDuration);

					if ((PTS_OutTC > Event.DTS) && param.enableDeleteBeforeBlank)
					{
						DispErrMsg (param, param.Event_prev, param.eventIdx-1, MessageResourceAccessor.GetMessage ("OutTCToInTCIsTooClose"), false, false);
						m_bdn.Events.DeleteBlank_beforeThisEvent (param.eventIdx);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true when the event's OutTC already leaves time to clear its windows. Otherwise
		/// it returns false and puts the earliest workable OutTC in newOutTC.
		/// </summary>
		private bool CanDispBlankAfterThisEvent (BdnEvent Event, UInt64 windowDecodeDuration, out UInt64 newOutTC)
		{
			newOutTC = 0;

			// 切り出すべき時間から出力時間を算出できているか
			if (Event.InTC + windowDecodeDuration > Event.OutTC)
			{
				// OutTC is too soon after InTC. Example: InTC 1000, window decode 300 and OutTC
				// 1200 give newOutTC 1300.
				newOutTC = Event.InTC + windowDecodeDuration;
			}
			// レンダリング完了までに処理に割り込まれているところが無いか調べる
			else
			{
				// 受け取ったwindowDecodeDurationはEpoch全体のもの…
				UInt64	PTS_end_BDN_convert = EncDecCommon.PTSClockToPTS (Event.OutTC, m_bdn.Description.Format.VideoFrameRate) - windowDecodeDuration;

				// The clear must start windowDecodeDuration before OutTC. If the graphics finish
				// decoding later than that, OutTC moves later by the difference.
				if (Event.PTS_END > PTS_end_BDN_convert)
				{
					newOutTC = Event.OutTC + (Event.PTS_END - PTS_end_BDN_convert);
				}
			}

			// A newOutTC of 0 is the sign that nothing needs to change.
			if (newOutTC == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Total time before InTC that the event's display set needs. It starts with plane set-up,
		/// then for each graphic waits until it is decoded, then adds the decode of the window it
		/// falls in. Graphic PTS values are still the relative ones from SetODSRelativePTS. Events
		/// with neither one nor two graphics get only the set-up time.
		/// </summary>
		private ulong GetDecodeDuration (int epochIdx, int eventIdx, BdnEvent Event, EpochFlag compositionState)
		{
			EpochWindow_BDN	epochWindow = m_wdsManager.GetEpochWindow (epochIdx);

			UInt64 decodeDuration = 0;
			decodeDuration += GetPlaneInitializationDuration (epochIdx, compositionState);
			
			if (Event.NumberOfObjects == 2)
			{
				BdnGraphic		graphic1 = Event.GetGraphic (0);
				BdnGraphic		graphic2 = Event.GetGraphic (1);
				WindowRect		window1 = epochWindow.GetCompositionWindow (graphic1);
				WindowRect		window2 = epochWindow.GetCompositionWindow (graphic2);

				decodeDuration += GetWait (graphic1, decodeDuration, eventIdx, compositionState);
				// Two graphics in one window are both waited for first, and the shared window is
				// counted once. In separate windows, each window is counted after its own graphic.
				if (window1 == window2)
				{
					decodeDuration += GetWait (graphic2, decodeDuration, eventIdx, compositionState);
					decodeDuration += m_wdsManager.GetWindowDecodeDuration (window1, true);
				}
				else
				{
					decodeDuration += m_wdsManager.GetWindowDecodeDuration (window1, true);
					decodeDuration += GetWait (graphic2, decodeDuration, eventIdx, compositionState);
					decodeDuration += m_wdsManager.GetWindowDecodeDuration (window2, true);
				}
			}
			else if (Event.NumberOfObjects == 1)
			{
				BdnGraphic		graphic1 = Event.GetGraphic (0);
				WindowRect		window1 = epochWindow.GetCompositionWindow (graphic1);
				decodeDuration += GetWait (graphic1, decodeDuration, eventIdx, compositionState);
				decodeDuration += m_wdsManager.GetWindowDecodeDuration (window1, true);
			}

			return decodeDuration;
		}

		/// <summary>
		/// Decode time of one display set of an effect on this event. For Crop and Position it
		/// includes a plane set-up counted as a normal case, plus the windows its graphics use.
		/// windowDecodeDuration_allWindows receives the whole epoch's window time.
		/// </summary>
		private ulong GetDecodeDuration_forEffect (int epochIdx, BdnEvent Event, EffectType effectType, out UInt64 windowDecodeDuration_allWindows)
		{
			EpochWindow_BDN	epochWindow = m_wdsManager.GetEpochWindow (epochIdx);
			UInt64	effectDecodeDuration = 0;
			UInt64	windowDecodeDuration = 0;

			windowDecodeDuration_allWindows = 0;

			// effect decode-time
			if ((effectType == EffectType.Crop) || (effectType == EffectType.Position))
			{
				effectDecodeDuration += (UInt64)GetPlaneInitializationDuration (epochIdx, EpochFlag.NormalCase);
			}

			// 最大decode時間
			if (Event.NumberOfObjects == 2)
			{
				BdnGraphic		graphic1 = Event.GetGraphic (0);
				BdnGraphic		graphic2 = Event.GetGraphic (1);
				WindowRect		window1 = epochWindow.GetCompositionWindow (graphic1);
				WindowRect		window2 = epochWindow.GetCompositionWindow (graphic2);

				// Two graphics sharing a window count that window once.
				if (window1 == window2)
				{
					windowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (window1, true);
				}
				else
				{
					windowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (window1, true);
					windowDecodeDuration += m_wdsManager.GetWindowDecodeDuration (window2, true);
				}
			}
			else if (Event.NumberOfObjects == 1)
			{
				BdnGraphic		graphic1 = Event.GetGraphic (0);
				WindowRect		window1 = epochWindow.GetCompositionWindow (graphic1);
				windowDecodeDuration = m_wdsManager.GetWindowDecodeDuration (window1, true);
			}

			// epoch内の全windowのdecode時間
			windowDecodeDuration_allWindows = m_wdsManager.GetWindowDecodeDuration (epochIdx, -1);

			return effectDecodeDuration + windowDecodeDuration;
		}

		/// <summary>
		/// An epoch start needs the whole video plane, with the value fixed in the constructor.
		/// Otherwise the epoch's all-window decode time plus 1 is used.
		/// </summary>
		private ulong GetPlaneInitializationDuration (int epochIdx, EpochFlag compositionState)
		{
			UInt64	planeDecodeTime = 0;

			if (compositionState == EpochFlag.EpochStart)
			{
				planeDecodeTime = m_videoInitializeDuration;
			}
			else
			{
				planeDecodeTime = m_wdsManager.GetWindowDecodeDuration (epochIdx, -1) + 1;
			}

			return planeDecodeTime;	// +1は必要…
		}

		/// <summary>
		/// Extra time needed before the running total reaches the graphic's relative PTS. Example:
		/// running total 10 and PTS 29 give a wait of 19. With a total of 5832 the wait is 0. A
		/// normal-case graphic whose file appears earlier in the epoch adds no wait.
		/// </summary>
		private ulong GetWait (BdnGraphic graphic, UInt64 current_duration, int eventIdx, EpochFlag compositionState)
		{
			UInt64	wait = 0;
			UInt64	current = current_duration;
			UInt64	pts = 0;

			if (compositionState != EpochFlag.NormalCase || !CanODSOmitt (eventIdx, graphic))
			{
				pts = graphic.PTS;

				if (current < pts)
				{
					wait += pts - current;
				}
			}

			return wait;
		}

		private bool IsSameImageExistInCurrentEpoch (BdnEvent Event)
		{
			bool result = false;

			for (int i=0; i<Event.NumberOfObjects; i++)
			{
				BdnGraphic	graphic = Event.GetGraphic (i);
				StillImage	image = m_odsManager.GetImageByFilePath (m_numberOfEpochs-1, graphic.FilePath);

				if (image != null)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// EventをBdnEventのリストに登録する。
		/// </summary>
		/// <param name="Event"></param>
		/// <returns></returns>
		private AuthAppResult RegistEventImageToList (BdnEvent Event, WindowRect videoRect)
		{
			AuthAppResult	result = new AuthAppResult (0);
			StillImage		image = null;
			WindowRect		windowRect1 = null;

			// Each graphic's image is looked up as an asset by file path and created only when
			// absent, so events sharing a file share one StillImage.
			for (int i=0; i<Event.NumberOfObjects; i++)
			{
				BdnGraphic graphic = Event.GetGraphic (i);

				// #1 画像本体の登録
				if ((image = (StillImage) m_parent.GetDataAsset (graphic.FilePath)) == null)
				{
					// #1.1 書庫に情報を準備
					if (! (result = m_assetFactory.NewStillImage (ref image, graphic.CodingType, graphic.FilePath)).IsResultSuccess)
					{
						return result;
					}

					// #1.2 属性の登録
					image.Name = "StillImage_" + graphic.FileName;
					// File size and last write time are recorded when the asset is created.
					// Failing to read either reports -1270 and returns -1012.
					image.ParentFolderID = m_bdnImport.ParentFolder.ID;
					
					if (!image.SetFileSize (image.FilePath) || !image.SetLastWriteTime (image.FilePath))
					{
						AuthAppResultCode	resultCode  = (AuthAppResultCode) (-1270);
						object [] objs = { image.FilePath };
						
						BdnError.ErrorOutput (resultCode, objs);	
						result.Code = (AuthAppResultCode)(-1012);
						return result;
					}

					// #1.3 登録
					m_parent.RegistStillImageAsset (image.FilePath, image);
				}

				// CreateImageAndWindow reloads this image by path, so the asset must already be
				// registered.
				graphic.OrgImageName = image.Name;
				graphic.StillImage = image;

				if (! (result = CreateImageAndWindow (Event, graphic)).IsResultSuccess)
				{
					return result;
				}

				// Auto-crop and auto-size replace the image's size with the processed pixel data's
				// size and shift the position by the crop offset. Plain images keep their full
				// size.
				if (graphic.AutoCrop || graphic.AutoSize)
				{
					StillImage.PixelData	pixelData = new StillImage.PixelData ();
					Int32 cropPointX = 0;
					Int32 cropPointY = 0;

					// Crop alone trims the pixel data using the graphic's palette.
					if (graphic.AutoCrop && !graphic.AutoSize)	// Auto-crop
					{
						StillImage.PixelData	image_pixelData = new StillImage.PixelData ();

						int retvalue = 0;

						if ((retvalue = graphic.StillImage.GetImageData (out image_pixelData, false)) != 0)
						{
							result.Code = (AuthAppResultCode) (-1200);
							return result;
						}

						if (! (result = graphic.StillImage.GetAutoCropPixelData (image_pixelData, graphic.ImagePalette, ref pixelData, ref cropPointX, ref cropPointY)).IsResultSuccess)
						{
							return result;
						}
					}
					else
					{
						// Auto-size runs on its own, or together with crop, in which case isInput
						// is set. The colour mode comes from the video height.
						bool	isInput = false;

						if (graphic.AutoCrop)	// 切り出しと拡大
						{
							isInput = true;
						}

						ColorMode			colorMode = ColorCoefficient.GetColorModeByScanLine ((ushort) m_bdn.Description.Format.VideoHeight);
						IGPGPalette tmpImagePalette = null;

						if (! (result = m_assetFactory.GetNewPaletteObject (ref tmpImagePalette)).IsResultSuccess)
						{
							return result;
						}

						// -1 means the image's own dimension.
						if (graphic.AutoSizeWidth == -1)
						{
							graphic.AutoSizeWidth = (int) graphic.StillImage.Width;
						}

						if (graphic.AutoSizeHeight == -1)
						{
							graphic.AutoSizeHeight = (int) graphic.StillImage.Height;
						}

						// 画像サイズを超える指定はエラー
						if (graphic.AutoSizeWidth > graphic.StillImage.Width)
						{
							// A target larger than the image is refused with -1290, naming the
							// field and value, and the result is -5.
							AuthAppResultCode	resultCode  = (AuthAppResultCode) (-1290);
							object [] objs = { "AutoSizeWidth", graphic.AutoSizeWidth.ToString () };

							BdnError.ErrorOutput (resultCode, objs);	
							return new AuthAppResult ((AuthAppResultCode) (-5));
						}

						if (graphic.AutoSizeHeight > graphic.StillImage.Height)
						{
							AuthAppResultCode	resultCode  = (AuthAppResultCode) (-1290);
							object [] objs = { "AutoSizeHeight", graphic.AutoSizeHeight.ToString () };

							BdnError.ErrorOutput (resultCode, objs);	
							return new AuthAppResult ((AuthAppResultCode) (-5));
						}

						result = graphic.StillImage.GetAutoSizePixelDataAndPalette (	colorMode,
																						graphic.AutoSizeWidth,
																						graphic.AutoSizeHeight,
																						ref pixelData,
																						ref tmpImagePalette,
																						ref cropPointX,
																						ref cropPointY, 
                                                                                        InterpolationMode.NearestNeighbor,
																						isInput);
						if (!result.IsResultSuccess)
						{
							return result;
						}
					}

					// Later window sizing reads these original size and position values.
					graphic.ImageOrgWidth = pixelData.width;
					graphic.ImageOrgHeight = pixelData.height;
					graphic.ImageOrgPosX += cropPointX;
					graphic.ImageOrgPosY += cropPointY;

					// とりあえずバッファ解放
					graphic.StillImage.FreeData ();
				}
				else
				{
					graphic.ImageOrgWidth = (int) graphic.StillImage.Width;
					graphic.ImageOrgHeight = (int) graphic.StillImage.Height;
					graphic.StillImage.FreeData ();
				}
			}

			// Window rectangles can only be set once every graphic's size and position are final.
			if (! (result = SetWindowSize (ref Event)).IsResultSuccess)
			{
				return result;
			}

			// 処理の影響で、寸法がデフォルト値になっている可能性があるので
			for (int i=0; i<Event.NumberOfObjects; i++)
			{
				BdnGraphic		graphic = Event.GetGraphic (i);

				if (graphic.ImageOrgWidth == 0)
				{
					graphic.ImageOrgWidth = (int) image.Width;
				}

				if (graphic.ImageOrgHeight == 0)
				{
					graphic.ImageOrgHeight = (int) image.Height;
				}

				WindowRect	baseWindow = null;

				if (i == 0)
				{
					// The second graphic checks against WindowRect1 when it has no rectangle of
					// its own.
					baseWindow = Event.WindowRect1;
				}
				else
				{
					if (Event.WindowRect2 == null)
					{
						baseWindow = Event.WindowRect1;
					}
					else
					{
						baseWindow = Event.WindowRect2;
					}
				}

				// Every window must lie inside the video frame. Otherwise -1272 is reported and
				// the result is -5.
				if (!EpochWindow.IsRectInside (videoRect, baseWindow))
				{
					BdnError.ErrorOutput ((AuthAppResultCode) (-1272), new object [] {});
					result.Code = (AuthAppResultCode) (-5);
					break;
				}

				if (i == 0)
				{
					windowRect1 = baseWindow;
				}
				else
				{
					// The second window may not overlap the first. Otherwise -1273 is reported and
					// the result is -5.
					if (EpochWindow.IsRectOverlapped (windowRect1, baseWindow))
					{
						BdnError.ErrorOutput ((AuthAppResultCode) (-1273), new object [] {});
						result.Code = (AuthAppResultCode) (-5);
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Shows the message that DispErrMsg stored and asks whether to go on. Anything but Yes
		/// gives -1000, which stops the build and is treated as a cancel by CreateEpochConstruct. A
		/// Yes lets the caller discard the event.
		/// </summary>
		private AuthAppResult ConfirmContinueOrCancel (EventRegistParam param)
		{
			AuthAppResult	result = new AuthAppResult (0);
			string errStringMsg = string.Format ("{0} \n\n{1} \n\nDo you want to continue import processing?", 
												param.errMsg,
												param.errDetailMsg);
			// The progress cancel is stopped while the dialog is open and started again
			// afterwards.
			m_bdnImport.StopProgressCancel ();
            System.Windows.Forms.DialogResult msgResult = MessageBox.Show(errStringMsg, "InTC/OutTC Error", MessageBoxButtons.YesNo, MessageBoxIcon.None);

			if (msgResult != System.Windows.Forms.DialogResult.Yes)
			{
				result.Code = (AuthAppResultCode) (-1000);
			}
			m_bdnImport.StartProgressCancel ();

			return result;
		}

		private void DispErrMsg (EventRegistParam param, BdnEvent Event, int eventIdx, string detailMsg, bool isDiscard, bool isError)
		{
			// The event is named by its 1-based position and its timecode from InTC_XML.
			string eventNumMessage = string.Format (MessageResourceAccessor.GetMessage ("Event_InTC"),
				(Event.Index+1), 
				AssetGenerator.GetStringTimeCode (Event.InTC_XML,
				m_bdn.Description.Format.VideoFrameRate,
				m_bdn.Description.Format.DropFrame ));

			// isDiscard adds the discard wording. The text is kept in param so
			// ConfirmContinueOrCancel can show it.
			if (isDiscard)
			{
				param.errMsg = string.Format (MessageResourceAccessor.GetMessage ("EventWillBeDiscarded"), eventNumMessage);
			}
			else
			{
				param.errMsg = string.Format ("{0}", eventNumMessage);
			}

			param.errDetailMsg = detailMsg;

			// isError picks the log level only. Whether the event is dropped is up to the caller.
			if (isError)
			{
				LogCtrl.OutPut (LogWindowType.Result, LogType.Error, param.errMsg + " " + param.errDetailMsg);
			}
			else
			{
				LogCtrl.OutPut (LogWindowType.Result, LogType.Warning, param.errMsg + " " + param.errDetailMsg);
			}
		}
		
		/// <summary>
		/// register-before-image's PaletteFlag to this.
		/// </summary>
		/// <param name="param"></param>
		private void SetPaletteUpdateInf (EventRegistParam param)
		{
			param.isPaletteUpdate = false;
		}

		/// <summary>
		/// 同じepoch内に、指定graphicを持つBdnEventがあるか確認する。<br />
		/// graphic_curr=nullの時は、前のフレームから継続しているeventかどうかを返す。
		/// </summary>
		/// <param name="eventIdx_curr"></param>
		/// <param name="graphic_curr"></param>
		/// <returns></returns>
		private bool	CanODSOmitt (int eventIdx_curr, BdnGraphic graphic_curr)
		{
			// For event 0 it always returns false.
			bool	canOmmit = false;

			if (eventIdx_curr == 0)
			{
				return false;
			}

			BdnEvent	cEvent = m_bdn.Events[eventIdx_curr];

			// With a null graphic the answer is just the event's continue flag, and the search
			// below is not run.
			if (graphic_curr == null)
			{
				if (cEvent.ContinueEventFalg)	// graphic is continue from previous frame
				{
					return true;
				}
				else if (graphic_curr == null)
				{
					return false;
				}
			}

			// 継続中のepoch先頭のODSまで検索する
			for (int i=eventIdx_curr-1; i>=0; i--)
			{
				// Searches back from the previous event. The search stops at the first event that
				// uses the same file, or at the first event that is not a NormalCase; that event
				// is still checked.
				BdnEvent	pEvent = m_bdn.Events[i];

				if (graphic_curr == null)
				{
					canOmmit = IsReferSameGraphic (cEvent, pEvent);
				}
				else
				{
					canOmmit = IsReferSameGraphicSpecified (graphic_curr, pEvent);
				}

				if (canOmmit || pEvent.CompositionState != EpochFlag.NormalCase)
				{
					break;
				}
			}

			return canOmmit;
		}

		/// <summary>
		/// 指定されたBdnEventが、currentの参照しているBdnGraphicを参照しているか
		/// </summary>
		/// <param name="curr"></param>
		/// <param name="prev"></param>
		/// <returns></returns>
		private bool	IsReferSameGraphic (BdnEvent curr, BdnEvent prev)
		{
			bool	result = false;

			for (int i=0; i<curr.NumberOfObjects; i++)
			{
				BdnGraphic	graphic_curr = curr.GetGraphic (i);
				result = IsReferSameGraphicSpecified (graphic_curr, prev);

				if (result)	{ break; }
			}

			return result;
		}

		private bool IsReferSameGraphicSpecified (BdnGraphic graphic_curr, BdnEvent prev)
		{
			// Also sets the graphic's CanOmitt flag as a side effect, so the result stays on the
			// graphic.
			graphic_curr.CanOmitt = false;

			for (int j=0; j<prev.NumberOfObjects; j++)
			{
				BdnGraphic	graphic_prev = prev.GetGraphic (j);

				if (string.Compare (graphic_curr.FilePath, graphic_prev.FilePath) == 0)
				{
					graphic_curr.CanOmitt = true;
					break;
				}
			}

			return graphic_curr.CanOmitt;
		}

		/// <summary>
		/// graphicの位置とPositionエフェクトからwindowサイズを設定する
		/// </summary>
		/// <param name="bdnEvent"></param>
		/// <returns></returns>
		private AuthAppResult	SetWindowSize (ref BdnEvent bdnEvent)
		{
			// Gives each graphic a window rectangle that fits the image at every position its
			// Position effects move it to, clipped to the video. It runs only for events of type
			// "graphic". An error -1290 comes back when a graphic would sit wholly outside the
			// frame.
			AuthAppResult	result = new AuthAppResult (0);
			if (m_bdn.Description.Events.Type != "graphic")
			{
				return result;
			}

			int	maxOffsetX = 0;
			int	maxOffsetY = 0;
			int	minOffsetX = 0;
			int	minOffsetY = 0;

			for (int i=0; i<bdnEvent.NumberOfObjects; i++)
			{
				BdnGraphic	graphic = bdnEvent.GetGraphic (i);

				// A missing file returns success at once. That graphic and any after it get no
				// window rectangle here.
				if (!System.IO.File.Exists (graphic.FilePath))
				{
					return result;
				}

				{
					graphic.Width = graphic.ImageOrgWidth;
					graphic.Height = graphic.ImageOrgHeight;
					graphic.PosX = graphic.ImageOrgPosX;
					graphic.PosY = graphic.ImageOrgPosY;

					// A negative position is clipped: the graphic starts at 0 and loses the part
					// that sits off-screen.
					if (graphic.ImageOrgPosX < 0)
					{
						graphic.PosX = 0;
						graphic.Width += graphic.ImageOrgPosX;
					}

					if (graphic.ImageOrgPosY < 0)
					{
						graphic.PosY = 0;
						graphic.Height += graphic.ImageOrgPosY;
					}

					// Part past the right or bottom edge is cut off.
					if ((graphic.ImageOrgPosX + graphic.ImageOrgWidth) > m_bdn.Description.Format.VideoWidth)
					{
						graphic.Width = m_bdn.Description.Format.VideoWidth - graphic.ImageOrgPosX;
					}

					if ((graphic.ImageOrgPosY + graphic.ImageOrgHeight) > m_bdn.Description.Format.VideoHeight)
					{
						graphic.Height = m_bdn.Description.Format.VideoHeight - graphic.ImageOrgPosY;
					}

					// The min/max track the top-left corner over all positions of this graphic
					// only. They are reset for each graphic.
					maxOffsetX = graphic.PosX;
					maxOffsetY = graphic.PosY;
					minOffsetX = graphic.PosX;
					minOffsetY = graphic.PosY;

					int	currentPosX = graphic.PosX;
					int	currentPosY = graphic.PosY;
					bool	isFirstLoop = true;

					for (int k=0; k<graphic.EffectList.Count; k++)
					{
						BdnEffect	effect = (BdnEffect) graphic.EffectList[k];

						if (effect.Type == EffectType.Position)
						{
							// An absolute, non-relative effect other than the first resets the
							// running position to the graphic's base position.
							if (!effect.Position.IsRelative && !isFirstLoop)
							{
								currentPosX = graphic.PosX;
								currentPosY = graphic.PosY;
							}

							isFirstLoop = false;

							// A delta effect widens the range with the running position plus the
							// delta. Example: PosX 100 with deltas +50 and +50 gives a maxOffsetX
							// of 150, then 200.
							if (effect.Position.IsDelta)
							{
								if (effect.Position.X > 0)
								{
									if (maxOffsetX < (currentPosX + effect.Position.X))
									{
										maxOffsetX = currentPosX + effect.Position.X;
									}
								}

								if (effect.Position.X < 0)
								{
									if (minOffsetX > (currentPosX + effect.Position.X))
									{
										minOffsetX = currentPosX + effect.Position.X;
									}
								}

								if (effect.Position.Y > 0)
								{
									if (maxOffsetY < (currentPosY + effect.Position.Y))
									{
										maxOffsetY = currentPosY + effect.Position.Y;
									}
								}

								if (effect.Position.Y < 0)
								{
									if (minOffsetY > (currentPosY + effect.Position.Y))
									{
										minOffsetY = currentPosY + effect.Position.Y;
									}
								}
							}
							else
							{
								// An absolute effect widens the range with its own coordinates.
								if (effect.Position.X > maxOffsetX)
									maxOffsetX = effect.Position.X;

								if (effect.Position.X < minOffsetX)
									minOffsetX = effect.Position.X;

								if (effect.Position.Y > maxOffsetY)
									maxOffsetY = effect.Position.Y;

								if (effect.Position.Y < minOffsetY)
									minOffsetY = effect.Position.Y;
							}

							if (effect.Position.IsDelta)
							{
								currentPosX += effect.Position.X;
								currentPosY += effect.Position.Y;
							}
							else
							{
								currentPosX = effect.Position.X;
								currentPosY = effect.Position.Y;
							}
						}
					}	

					ushort revisedPosX = 0;
					ushort revisedPosY = 0;
					ushort revisedWidth = 0;
					ushort revisedHeight = 0;

					string errmsg = null;
					int param = 0;

					// The check refuses a graphic that starts at or past the right edge, or ends
					// at or before the left edge, at any position reached. It allows for a
					// negative original position.
					int checkOffsetX = maxOffsetX;
					if (graphic.ImageOrgPosX < 0)
					{
						checkOffsetX = maxOffsetX + graphic.ImageOrgPosX;
					}

					if ((checkOffsetX >= m_bdn.Description.Format.VideoWidth) || ((minOffsetX + graphic.ImageOrgWidth) <= 0))
					{
						result.Code = (AuthAppResultCode) (-1290);
						errmsg = "X Position";
						param = graphic.ImageOrgPosX;
					}

					int checkOffsetY = maxOffsetY;
					if (graphic.ImageOrgPosY < 0)
					{
						checkOffsetY = maxOffsetY + graphic.ImageOrgPosY;
					}

					if ((checkOffsetY >= m_bdn.Description.Format.VideoHeight) || ((minOffsetY + graphic.ImageOrgHeight) <= 0))
					{
						result.Code = (AuthAppResultCode) (-1290);
						errmsg = "Y Position";
						param = graphic.ImageOrgPosY;
					}

					if (!result.IsResultSuccess)
					{
						AuthAppResultCode	resultCode = result.Code;
						object [] objs = { errmsg, param.ToString () };

						BdnError.ErrorOutput (resultCode, objs);	
						return result;
					}

					// window生成位置（左上基点）の最小から最大までを覆うサイズにする
					if (minOffsetX > 0)
					{
						revisedPosX = (ushort)minOffsetX;
						revisedWidth = (ushort)(maxOffsetX - minOffsetX + graphic.ImageOrgWidth);
					}
					else
					{
						// A minimum at or below 0 keeps the window at 0. Example: min 100, max 200
						// and image width 200 give X 100 and width 200 - 100 + 200 = 300.
						revisedWidth = (ushort)(maxOffsetX - revisedPosX + graphic.ImageOrgWidth);
					}

					if (minOffsetY > 0)
					{
						revisedPosY = (ushort)minOffsetY;
						revisedHeight = (ushort)(maxOffsetY - minOffsetY + graphic.ImageOrgHeight);
					}
					else
					{
						revisedHeight = (ushort)(maxOffsetY - revisedPosY + graphic.ImageOrgHeight);
					}

					// The window is cut back to the video frame.
					if (revisedPosX + revisedWidth > m_bdn.Description.Format.VideoWidth)
					{
						revisedWidth = (ushort) (m_bdn.Description.Format.VideoWidth - revisedPosX);
					}

					if (revisedPosY + revisedHeight > m_bdn.Description.Format.VideoHeight)
					{
						revisedHeight = (ushort) (m_bdn.Description.Format.VideoHeight - revisedPosY);
					}

					// The first graphic gets WindowRect1 and any later graphic WindowRect2.
					if (i == 0)
					{
						bdnEvent.WindowRect1 = new WindowRect (revisedPosX, revisedPosY, revisedWidth, revisedHeight);
					}
					else
					{
						bdnEvent.WindowRect2 = new WindowRect (revisedPosX, revisedPosY, revisedWidth, revisedHeight);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Drops both managers and the epoch start list. After this the object cannot be used for
		/// further lookups.
		/// </summary>
		public void Free ()
		{
			m_odsManager.Free ();
			m_odsManager = null;

			m_wdsManager.Free ();
			m_wdsManager = null;

			m_epochFirstEventIdxList = null;
		}

		/// <summary>
		/// Reloads the graphic's image asset, records its full size, and fills
		/// graphic.ImagePalette. Without a PaletteID the palette comes from the image file. With
		/// one, it comes from the BDN palette of that ID.
		/// </summary>
		private AuthAppResult	CreateImageAndWindow (BdnEvent Event, BdnGraphic graphic)
		{
			AuthAppResult		result = new AuthAppResult (0);
			UInt16				bitDepth = 0;

			// #2.1 書庫に入っている情報のロード
			graphic.StillImage = (StillImage) m_parent.GetDataAsset (graphic.StillImage.FilePath);
			graphic.ImageOrgWidth = (int) graphic.StillImage.Width;
			graphic.ImageOrgHeight = (int) graphic.StillImage.Height;

			if (graphic.StillImage == null)
			{
				AuthAppResultCode	resultCode  = (AuthAppResultCode) (-1270);
				object [] objs = { graphic.FilePath };
				BdnError.ErrorOutput (resultCode, objs);	
				return new AuthAppResult ((AuthAppResultCode) (-1));
			}

			// #2.2 StillImageのパレット情報の取得
			// #2.2.1 空パレットを用意
			IGPGPalette	imagePalette = null;

			// A fresh palette object is made per graphic, so graphics do not share palette
			// entries.
			if (! (result = m_assetFactory.GetNewPaletteObject (ref imagePalette)).IsResultSuccess)
			{
				result.Code = (AuthAppResultCode) (-1200);
				BdnError.ErrorOutput (result.Code);	
				return result;
			}

			graphic.ImagePalette = imagePalette;

			// #2.2.2 StillImageからパレット情報を取得
			if (graphic.PaletteID == null)
			{
				// Palette reading is wrapped so that an exception becomes -1271.
				IGPGPalette	palette = null;

				// #2.2.2.1
				try
				{
					if (! (result = GetImagePalette (graphic.StillImage, ref palette)).IsResultSuccess)
					{
						return result;
					}
				}
				catch
				{
					result.Code = (AuthAppResultCode) (-1271);
					BdnError.ErrorOutput (result.Code);	
					return result;
				}

				((BasePalette) imagePalette).YUVPalette = ((BasePalette) palette).YUVPalette;
			}
			else	// PaletteIDが入っている場合、画像のパレット情報とリテラルのパレット情報の検証を行う
			{
				// An unknown PaletteID reports -1217.
				BdnPalette	bdnPalette = m_bdn.GetPaletteByPaletteID (graphic.PaletteID);

				if (bdnPalette == null)
				{
					result.Code = (AuthAppResultCode) (-1217);
					AuthAppResultCode	resultCode  = result.Code;
					object [] objs = { graphic.PaletteID };
					BdnError.ErrorOutput (resultCode, objs);
					return result;
				}

				if (bitDepth == 256)
				{
					bitDepth--;
				}

				if ((bitDepth - 1) > bdnPalette.NumberOfEntry)
				{
					result.Code = (AuthAppResultCode) (-1308);
					AuthAppResultCode	resultCode  = result.Code;
					object [] objs = { graphic.PaletteID };
					BdnError.ErrorOutput (resultCode, objs);
					return result;
				}

				// The colour mode used for RGB conversion depends on the video height.
				ColorMode	colorMode = ColorCoefficient.GetColorModeByScanLine ((ushort) m_bdn.Description.Format.VideoHeight);

				// #2.2.2.2 値の正当チェック
				for (UInt16 i=0; i<bdnPalette.NumberOfEntry; i++)
				{
					byte					paletteEntryIdx = 0;
					// The entry index from the BDN palette is kept as entry_id, so entries need
					// not be numbered 0 to n-1.
					BdnPaletteEntry			bdnPaletteEntry = bdnPalette.GetPaletteEntryByIdx ((byte) i, ref paletteEntryIdx);
					YUVPaletteEntry			newPaletteEntry = new YUVPaletteEntry ();

					// RGB entries are converted to YUV. A failed conversion reports -1200.
					if (string.Compare (bdnPalette.ColorMode.ToLower (), "rgb") == 0)
					{
						RGBPaletteEntry 		rgbEntry = new RGBPaletteEntry ();
						rgbEntry.A = bdnPaletteEntry.A_T;
						rgbEntry.B = bdnPaletteEntry.B_Cr;
						rgbEntry.G = bdnPaletteEntry.G_Cb;
						rgbEntry.R = bdnPaletteEntry.R_Y;

						if (! ColorCoefficient.RGBtoYUV (colorMode, rgbEntry, ref newPaletteEntry))
						{
							result.Code = (AuthAppResultCode) (-1200);
							BdnError.ErrorOutput (result.Code);	
							return result;
						}
					}
					else
					{
						// Non-RGB entries are copied field by field: R_Y to Y, G_Cb to Cb, B_Cr to
						// Cr and A_T to T.
						newPaletteEntry.Cb = bdnPaletteEntry.G_Cb;
						newPaletteEntry.Cr = bdnPaletteEntry.B_Cr;
						newPaletteEntry.Y = bdnPaletteEntry.R_Y;
						newPaletteEntry.T = bdnPaletteEntry.A_T;
					}

					newPaletteEntry.entry_id = paletteEntryIdx;

					((BasePalette) graphic.ImagePalette).Add (newPaletteEntry);
				}
			}

			return result;
		}	

		/// <summary>
		/// Reads the image's own palette as YUV, using a colour mode set on the image from the PG's
		/// video height.
		/// </summary>
		private AuthAppResult GetImagePalette (StillImage image, ref IGPGPalette palette)
		{
			// The result stays at -1201 unless the palette data is read and a palette object is
			// created.
			AuthAppResult	result = new AuthAppResult ((AuthAppResultCode) (-1201));

		    image.ColorMode = ColorCoefficient.GetColorModeByScanLine (m_pg.VideoHeight);
                                       
		    YUVPalette	imagePaletteTmp = new YUVPalette ();
			int			returnValue = image.GetPaletteData(out imagePaletteTmp);

			// A nonzero return from GetPaletteData reports -1271 and leaves palette unset.
			if (returnValue == 0){
				if ((result = m_assetFactory.GetNewPaletteObject (ref palette)).IsResultSuccess)
				{
					((BasePalette) palette).YUVPalette = imagePaletteTmp;
				}
			}
		    else
			{
				BdnError.ErrorOutput ((AuthAppResultCode) (-1271));	
			}

			return result;
		}

		private bool IsUseOriginalPixelDataAndPalette (BdnEvent bdnEvent)
		{
			for (int objectCount=0; objectCount<bdnEvent.NumberOfObjects; objectCount++)
			{
				BdnGraphic	cGraphic = bdnEvent.GetGraphic (objectCount);

				for (int effectCount=0; effectCount<cGraphic.NumberOfEffects; effectCount++)
				{
					BdnEffect	cEffect = cGraphic.GetEffect (effectCount);

					if (cEffect.Type == EffectType.Color || cEffect.Type == EffectType.Fade)
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
