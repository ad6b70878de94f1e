using System.Collections;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Streamの制限値の情報データ
	/// </summary>
	public class StreamLimitInfo
	{
		/// <summary>
		/// BrowsableTSRecratedの最大値の格納構体
		/// </summary>
		public struct BrowsableTSRecRate
		{
			/// <summary>
			/// MainTSにおけるTSRecRateの最大値
			/// </summary>
			public long	MainTS;
			/// <summary>
			/// SubTSにおけるTSRecRateの最大値
			/// </summary>
			public long	SubTS;
		}

		/// <summary>
		/// LimitsForSubPathType_Table内の１レコードを保持する構体
		/// </summary>
		public struct LimitsForSubPathType
		{
			/// <summary>
			/// 許される最大のSubPlayItem数
			/// </summary>
			public int MaxNumOfSubPlayItem;
			/// <summary>
			/// 許される最小のSubPlayItem数
			/// </summary>
			public int MinNumOfSubPlayItem;
			/// <summary>
			/// SubpathRepeatが許されるか
			/// </summary>
			public bool PermitedOfSubPathRepeat;
			/// <summary>
			/// 複数のClipを記載可能かどうか
			/// </summary>
			public bool PermitedOfMultiClip;
			/// <summary>
			/// SyncToPLItemによる参照が許されているかどうか
			/// </summary>
			public bool PermitedOfSyncToPlayItem;
			/// <summary>
			/// 利用が許可されているApplicationtype（MainPathRepeatを使っていいApplicationTypeなど）
			/// </summary>
			public ArrayList ApplicationtypeOfSubPlayItem;
		}

		/// <summary>
		/// ClipAIの制限情報保持用の構体
		/// </summary>
		public struct StreamLimitInf
		{
			//最大

			/// <summary>
			/// VideoStreamの最大値
			/// </summary>
			public int MaxOfVideo;
			/// <summary>
			/// PrimaryAudioStreamの最大値
			/// </summary>
			public int MaxOfPrimaryAudio;
			/// <summary>
			/// PresentationGraphicsStreamの最大値
			/// </summary>
			public int MaxOfPG;
			/// <summary>
			/// InteractiveGraphicsStreamの最大値
			/// </summary>
			public int MaxOfIG;
			/// <summary>
			/// TextSubtitlesStreamの最大値
			/// </summary>
			public int MaxOfTextST;
			/// <summary>
			/// SecondaryAudioStreamの最大値
			/// </summary>
			public int MaxOfSecondaryAudio;
			/// <summary>
			/// SecondaryVideoStreamの最大値
			/// </summary>
			public int MaxOfSecondaryVideo;

			//最小

			/// <summary>
			/// VideoStreamの最小値
			/// </summary>
			public int MinOfVideo;
			/// <summary>
			/// PrimaryAudioStreamの最小値
			/// </summary>
			public int MinOfPrimaryAudio;
			/// <summary>
			/// PresentationGraphicsStreamの最小値
			/// </summary>
			public int MinOfPG;
			/// <summary>
			/// InteractiveGraphicsStreamの最小値
			/// </summary>
			public int MinOfIG;
			/// <summary>
			/// TextSubtitlesStreamの最小値
			/// </summary>
			public int MinOfTextST;
			/// <summary>
			/// SecondaryAudioStreamの最小値
			/// </summary>
			public int MinOfSecondaryAudio;
			/// <summary>
			/// SecondaryVideoStreamの最小値
			/// </summary>
			public int MinOfSecondaryVideo;
		}

        /// <summary>
        /// ClipStreamInfoTable内にある、
        /// 各Streamの最小値テーブル
        /// </summary>
        private static int[,] m_streamMinLimitInf =
            {
            //   VIDEO,上映モード(PrimaryAudio), PG , IG , TextST, SecondaryAudio,SecondaryVideo
				{0,  0, 0, 0, 0, 0, 0},	//IMAGE
				{1,  0, 0, 0, 0, 0, 0},	//M2TS
				{1,  0, 0, 0, 0, 0, 0},	//FI(M2TS)
				{1,  0, 0, 0, 0, 0, 0},	//ASYNC
				{0,  1, 0, 0, 0, 0, 0},	//AUDIO
				{0,  0, 0, 1, 0, 0, 0},	//IG
				{0,  0, 0, 0, 1, 0, 0},	//TS
				{0,  0, 0, 0, 0, 0, 0}	//ALL
            };
		/// <summary>
		/// ClipStreamInfoTable内にある、
		/// 各Streamの最大値テーブル
		/// </summary>
		private static int[,] m_streamMaxLimitInf =
			{
			//VIDEO, PrimaryAudio, PG , IG , TextST, SecondaryAudio,SecondaryVideo
				{ 0, 0, 0, 0, 0,  0,  0},	//IMAGE
				{ 1,32,32,32, 0, 32, 32},	//M2TS
				{ 1,32,32,32, 0, 32, 32},	//FI(M2TS)
				{ 1, 0,32,32, 0,  0,  0},	//ASYNC
				{ 0, 1, 0, 0, 0,  0,  0},	//AUDIO
				{ 0, 0, 0, 1, 0,  0,  0},	//IG
				{ 0, 0, 0, 0, 1,  0,  0},	//TS
				{ 0,32,32,32, 0, 32, 32}	//ALL
			};
		/// <summary>
		/// ClipStreamInfoTable内にある、
		/// 各Applicationtypeで持つことのできるTSRecordingRateの最大値テーブル
		/// </summary>
		private static long[,] m_maxValTSRecTate =
			{
			//				BD-R(DL/TL)	BD-RE(DL/TL)
			//Images			N/A			N/A
				{	0,			0		},
			//M2TS			28,000,000	48,000,000
				{	28000000,	48000000},
			//FI(M2TS)		28,000,000	48,000,000
				{	28000000,	48000000},
			//Browsable(Asynchronous)	15,000,000	15,000,000
				{	15000000,	15000000},
			//Browsable(Synchronous)	15,000,000	30,000,000
				{	15000000,	30000000},
			//Dual Main, 1body	28,000,000	48,000,000
				{	28000000,	48000000},
			//Dual Main, 2body	28,000,000	48,000,000
				{	28000000,	48000000},
			//此仕様によるSTreamの全てがある場合	28,000,000	48,000,000
				{	28000000,	48000000}			
			};

		/// <summary>
		/// 制限値テーブルの初期化
		/// </summary>
		static StreamLimitInfo()
		{
			// Builds the sub-path table once, before any static member is first used.
			DefLimitsForSubPathType();
		}

		/// <summary>
		/// 与えられたapplicationType, streamTypeから
		/// 持つことが出来るStreamの最大値を返す
		/// </summary>
		/// <param name="applicationType">ClipのApplicationType</param>
		/// <param name="streamType">Streamの種類</param>
		/// <returns>持つことが出来るStreamの最大値</returns>
		public static int GetMaxNumOfStreamInClip( ClipInfo.ApplicationTypes applicationType, ClipStreamType streamType )
		{
			// No range check is made; an enum value beyond the table throws instead of returning a
			// default.
			return m_streamMaxLimitInf[(int)applicationType, (int)streamType];
		}
		/// <summary>
		/// 与えられたapplicationType, streamTypeから
		/// 持つことが出来るStreamの最小値を返す
		/// </summary>
		/// <param name="applicationType">ClipのApplicationType</param>
		/// <param name="streamType">Streamの種類</param>
		/// <returns>持つことが出来るStreamの最小値</returns>
		public static int GetMinNumOfStreamInClip( ClipInfo.ApplicationTypes applicationType, ClipStreamType streamType )
		{
			return m_streamMinLimitInf[(int)applicationType, (int)streamType];
		}
		/// <summary>
		/// applicationTypeに対するStream毎情報を返す
		/// </summary>
		/// <param name="applicationType">ClipInfo.ApplicationTypes</param>
		/// <returns>Stream毎情報</returns>
		public static StreamLimitInf GetStreamLimitInfInClip( ClipInfo.ApplicationTypes applicationType )
		{
			StreamLimitInf retInf = new StreamLimitInf();
			// Columns 0 to 6 match the order of the table header comment: video, primary audio,
			// PG, IG, TextST, secondary audio, secondary video.
			retInf.MaxOfVideo =					m_streamMaxLimitInf[(int)applicationType,0];
			retInf.MaxOfPrimaryAudio =			m_streamMaxLimitInf[(int)applicationType,1];
			retInf.MaxOfPG =					m_streamMaxLimitInf[(int)applicationType,2];
			retInf.MaxOfIG =					m_streamMaxLimitInf[(int)applicationType,3];
			retInf.MaxOfTextST =				m_streamMaxLimitInf[(int)applicationType,4];
			retInf.MaxOfSecondaryAudio =		m_streamMaxLimitInf[(int)applicationType,5];
			retInf.MaxOfSecondaryVideo =		m_streamMaxLimitInf[(int)applicationType,6];

			retInf.MinOfVideo =					m_streamMinLimitInf[(int)applicationType,0];
			retInf.MinOfPrimaryAudio =			m_streamMinLimitInf[(int)applicationType,1];
			retInf.MinOfPG =					m_streamMinLimitInf[(int)applicationType,2];
			retInf.MinOfIG =					m_streamMinLimitInf[(int)applicationType,3];
			retInf.MinOfTextST =				m_streamMinLimitInf[(int)applicationType,4];
			retInf.MinOfSecondaryAudio =		m_streamMinLimitInf[(int)applicationType,5];
			retInf.MinOfSecondaryVideo =		m_streamMinLimitInf[(int)applicationType,6];
			return retInf;
		}
		/// <summary>
		/// 与えられたapplicationTypeを持つClipのTSRecordingRateの最大値を返す
		/// </summary>
		/// <param name="applicationType">applicationType</param>
		/// <param name="discType">DiscType</param>
		/// <returns>applicationTypeを持つClipのTSRecordingRateの最大値</returns>
		public static long GetMaxValTSRecordingRate( ClipInfo.ApplicationTypes applicationType, LayoutDiscType discType )
		{
			return m_maxValTSRecTate[(int)applicationType, (int)discType];
		}
		/// <summary>
		/// 与えられたsubpathTypeを持つClipのTSRecordingRateの最大値を返す（TPなどブラウザブルタイプ以外のもので、
		/// 論理値のHigh/Low差を吸収して判定したい時に利用）
		/// High:Case1イメージ	Main:	15Mbps	Sub: 2Mbps
		///               	Main:	2Mbps	Sub: 30Mbps
		/// Low :Case2イメージ	Main:	15Mbps	Sub: 2Mbps
		///               	Main:	2Mbps	Sub: 15Mbps
		/// </summary>
		public static BrowsableTSRecRate MaxValOfTSRecRateBrowsableHighLCPMCase1
		{
			get
			{
				BrowsableTSRecRate retInf = new BrowsableTSRecRate();
				// Values are bits per second, so this pair is 2 Mbps main and 30 Mbps sub.
				retInf.MainTS =				2000000;
				retInf.SubTS =				30000000;
				return retInf;
			}
		}
		/// <summary>
		/// Browsableの最大値情報を返す(Case1)
		/// </summary>
		public static BrowsableTSRecRate[] MaxValOfTSRecRateBrowsableCase1
		{
			get
			{
				// Each array entry is one allowed main/sub pair; a new array is built on every
				// read, so callers may change it without side effects.
				BrowsableTSRecRate[] browsableArray = new BrowsableTSRecRate[]{
					new BrowsableTSRecRate {MainTS=15000000, SubTS= 2000000},
					new BrowsableTSRecRate {MainTS= 2000000, SubTS=30000000}
				};
				return browsableArray;
			}
		}
		/// <summary>
		/// Browsableの最大値情報を返す(Case2)
		/// </summary>
		public static BrowsableTSRecRate[] MaxValOfTSRecRateBrowsableCase2
		{
			get
			{
				BrowsableTSRecRate[] browsableArray = new BrowsableTSRecRate[]{
					new BrowsableTSRecRate {MainTS=15000000, SubTS= 2000000},
					new BrowsableTSRecRate {MainTS= 2000000, SubTS=15000000}
				};
				return browsableArray;
			}
		}

		//======================================================================
		//共通コードの制限値
		/// <summary>
		/// Renderingで必要なFontFileの最大サイズを格納
		/// </summary>
		public static long		MaxSizeOfFontFile
		{
			get
			{
				// 4 MiB, that is 4 × 1024 × 1024 bytes.
				return 4194304;
			}
		}
		/// <summary>
		/// TextSTリソース用TEXT-STDSSの最大サイズを格納
		/// </summary>
		public static long		MaxSizeOfTextSTESFile
		{
			get
			{
				// 512 KiB, that is 512 × 1024 bytes.
				return 524288;
			}
		}
		//======================================================================
		//再生装置の制限値
		/// <summary>
		/// FSBufferのデフォルトサイズ
		/// </summary>
		public static long		MinimumFPBBufferSize
		{
			get
			{
				// 2 MiB, that is 2 × 1024 × 1024 bytes.
				return 2097152;
			}
		}
		/// <summary>
		/// 作成可能なのPlayListの最大数を取得
		/// </summary>
		/// <returns>作成可能なのPlayListの最大数</returns>
		public static uint MaxNumOfPlayList
		{
			get
			{
				return (uint)2000;
			}
		}
		/// <summary>
		/// 作成可能なのPlayItemの最大数を取得
		/// </summary>
		/// <returns>作成可能なのPlayItemの最大数</returns>
		public static uint MaxNumOfPlayItem
		{
			get
			{
				return (uint)999;
			}
		}
		/// <summary>
		/// 作成可能なのPlayListMarkの最大数を取得
		/// </summary>
		/// <returns>作成可能なのPlayListMarkの最大数</returns>
		public static uint MaxNumOfPlayListMark
		{
			get
			{
				return (uint)999;
			}
		}
		/// <summary>
		/// 作成可能なのSubPathの最大数を取得
		/// </summary>
		/// <returns>作成可能なのSubPathの最大数</returns>
		public static uint MaxNumOfSubPath
		{
			get
			{
				return 255;
			}
		}
		/// <summary>
		/// MPEG-2 TS main video stream、MPEG-4 AVC、additional video streamの最大数
		/// </summary>
		/// <returns>MPEG-2 TS main video stream、MPEG-4 AVC、additional video streamの最大数</returns>
		public static ushort MaxNumOfMainVideo
		{
			get
			{
				return (ushort)1;
			}
		}
		/// <summary>
		/// Angle(Non Seamless angle + Seamless angle + Seamless multi angle)の最大数
		/// </summary>
		/// <returns>Angle(Non Seamless angle + Seamless angle + Seamless multi angle)の最大数</returns>
		public static ushort MaxNumOfAngle
		{
			get
			{
				return (ushort)8;
			}
		}
		/// <summary>
		/// MPEG-2 TS main video streamとMPEG-2 TS sub video stream
		/// (Non Seamless angleとSeamless angleとAdditional video streams)
		/// とSeamless multi angleの最大数
		/// </summary>
		/// <returns>MPEG-2 TS main video streamとMPEG-2 TS sub video stream(Non Seamless angleとSeamless angleとAdditional video streams)とSeamless multi angleの最大数</returns>
		public static ushort MaxNumOfAngleWithMainAngle
		{
			get
			{
				// One more than MaxNumOfAngle: 8 angles plus the main angle make 9.
				return (ushort)9;
			}
		}
		/// <summary>
		/// STN-tableにある、VideoStreamの最大数
		/// </summary>
		/// <returns>STN-tableにある、VideoStreamの最大値</returns>
		public static ushort MaxNumOfVideoInSTNTable
		{
			get
			{
				return (ushort)1;
			}
		}
		/// <summary>
		/// STN-tableにある、Primary Audio Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Primary Audio Streamの最大値</returns>
		public static ushort MaxNumOfPrimaryAudioInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、PG text subtitle streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、PG text subtitle streamの最大値</returns>
		public static ushort MaxNumOfPGTextSTInSTNTable
		{
			get
			{
				return (ushort)255;
			}
		}
		/// <summary>
		/// STN-tableにある、IG Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、IG Streamの最大値</returns>
		public static ushort MaxNumOfIGInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、Secondary Audio Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Secondary Audio Streamの最大値</returns>
		public static ushort MaxNumOfSecondaryAudioInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、Secondary Video Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Secondary Video Streamの最大値</returns>
		public static ushort MaxNumOfSecondaryVideoInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、Secondary Video Stream中にあるPIP PG text subtitle streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Secondary Video Stream中にあるPIP PG text subtitle streamの最大値</returns>
		public static ushort MaxNumOfPiPPGTextSTInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、Secondary Video Stream中にあるSecondary Audio Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Secondary Video Stream中にあるSecondary Audio Streamの最大値</returns>
		public static ushort MaxNumOfPiPSecondaryAudioInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// STN-tableにある、Mixing Flag on Primary Audio Streamの最大数
		/// </summary>
		/// <returns>STN-tableにある、Mixing Flag on Primary Audio Streamの最大値</returns>
		public static ushort MaxNumOfMixingPrimaryAudioInSTNTable
		{
			get
			{
				return (ushort)32;
			}
		}
		/// <summary>
		/// SubPathTypeによるClipのClip Application Typeの制限数を返す
		/// </summary>
		/// <param name="subPathType">SubPathType</param>
		/// <returns>LimitsForSubPathType</returns>
		public static LimitsForSubPathType GetLimitsForSubPathType( SubPathType subPathType )
		{
			// Index is the SubPathType value; the table holds types 0 to 7, so a higher value
			// throws.
			return (LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType];
		}
		/// <summary>
		/// SubPathが持つSubPlayItemの最大数。
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>Max of SubPlayItem</returns>
		public static int MaxNumOfSubPlayItem( SubPathType subPathType )
		{
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).MaxNumOfSubPlayItem;
		}
		/// <summary>
		/// SubPathが持つSubPlayItemの最小数。
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>Min of SubPlayItem</returns>
		public static int MinNumOfSubPlayItem( SubPathType subPathType )
		{
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).MinNumOfSubPlayItem;
		}
		/// <summary>
		/// SubPathにおいてRepeatの機能を持っているかどうか
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>Repeatの可否</returns>
		public static bool IsPermitedOfSubPathRepeat( SubPathType subPathType )
		{
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).PermitedOfSubPathRepeat;
		}
		/// <summary>
		/// SubPathにおいて複数のClipInfoを参照する機能を持っているかどうか
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>複数のClipInfoを参照する機能を持っているか</returns>
		public static bool IsPermitedOfMultiClip( SubPathType subPathType )
		{
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).PermitedOfMultiClip;
		}
		/// <summary>
		/// SubPathにおいてSyncToPLItemによる参照が許されているかどうか
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>SyncToPLItemによる参照の可否</returns>
		public static bool IsPermitedOfSyncToPlayItem( SubPathType subPathType )
		{
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).PermitedOfSyncToPlayItem;
		}
		/// <summary>
		/// 許可されているClipのApplicationType
		/// </summary>
		/// <param name="subPathType">ActionType from SubPath</param>
		/// <returns>ApplicationTypeOfSubPlayItem</returns>
		public static ArrayList ApplicationtypeOfSubPlayItem( SubPathType subPathType )
		{
			// The list itself is returned, not a copy, so a caller that changes it changes the
			// shared limit for every later lookup.
			return ((LimitsForSubPathType)m_limitsForSubPathTypeArray[(int)subPathType]).ApplicationtypeOfSubPlayItem;
		}

		/// <summary>
		/// SubPathType毎の制限値のリストの元データ
		/// </summary>
		private static ArrayList			m_limitsForSubPathTypeArray = null;
		/// <summary>
		/// SubPathType毎の制限値のリストの初期化メソッド
		/// </summary>
		private static void	DefLimitsForSubPathType()
		{
			m_limitsForSubPathTypeArray	= new ArrayList();

			// Entry i must be the value for SubPathType i, so one entry is added for every index,
			// including any that no case covers.
			for( int i = 0; i <= 7; i++ )
			{
				LimitsForSubPathType refStr = new LimitsForSubPathType();
				switch( (SubPathType)i )
				{
					// These types allow no sub play items, so the only permitted type is None.
					case SubPathType.reserved1:
					case SubPathType.reserved2:
						refStr.MinNumOfSubPlayItem					= 0;
						refStr.MaxNumOfSubPlayItem					= 0;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= false;
						refStr.PermitedOfSyncToPlayItem				= false;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.Unknown );
						break;
					case SubPathType.PrimaryAudioForBrowsableSlideShow:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 1;
						refStr.PermitedOfSubPathRepeat				= true;
						refStr.PermitedOfMultiClip					= false;
						refStr.PermitedOfSyncToPlayItem				= false;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow );
						break;
					case SubPathType.IGMenu:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 1;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= true;
						refStr.PermitedOfSyncToPlayItem				= false;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.PopupMenu );
						break;
					case SubPathType.TextST:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 1;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= true;
						refStr.PermitedOfSyncToPlayItem				= true;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.TextSubtitle );
						break;
					case SubPathType.OutOfMux_Sync_PiP_MoreES:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 255;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= false;
						refStr.PermitedOfSyncToPlayItem				= true;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
						break;
					case SubPathType.OutOfMux_ASync_PiP:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 1;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= false;
						refStr.PermitedOfSyncToPlayItem				= false;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
						break;
					case SubPathType.InMux_Sync_PiP:
						refStr.MinNumOfSubPlayItem					= 1;
						refStr.MaxNumOfSubPlayItem					= 255;
						refStr.PermitedOfSubPathRepeat				= false;
						refStr.PermitedOfMultiClip					= false;
						refStr.PermitedOfSyncToPlayItem				= true;
						refStr.ApplicationtypeOfSubPlayItem			= new ArrayList();
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.MovieApplication );
						refStr.ApplicationtypeOfSubPlayItem.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
						break;
				}
				// An index that no case covers still gets a default struct: zero limits, all flags
				// false and a null type list.
				m_limitsForSubPathTypeArray.Add( refStr );
			}
		}

		/// <summary>
		/// Segments Table内のNumber_of_Segmentsフィールドの領域において表すことのできるSegmentの最大値
		/// </summary>
		public static uint				MaxNumOfSkb
		{
			get
			{
				return (uint)6;
			}
		}
		/// <summary>
		/// Segments Table内のNumber_of_Segmentsフィールドの領域において表すことのできるSegmentの最大値
		/// </summary>
		public static uint				MaxNumOfSkPlayList
		{
			get
			{
				return (uint)256;
			}
		}
		/// <summary>
		/// Segmentが持つことのできるVariantの最大値
		/// </summary>
		public static uint				MaxNumOfVariant
		{
			get
			{
				return (uint)1024;
			}
		}
		/// <summary>
		/// 特別再生時、デフォルトで再生されるプレイイテムの最小値
		/// </summary>
		public static uint				MinNumOfSkbPlayItem
		{
			get
			{
				return (uint)256;
			}
		}
		/// <summary>
		/// 特別再生時のデフォルトで再生されるプレイイテムを除いたプレイイテムのそれぞれの閲覧時間の最小値
		/// </summary>
		public static uint				MinNumOfSkPlayItem
		{
			get
			{
				return (uint)31;
			}
		}
		/// <summary>
		/// 許されているSegmentの数
		/// </summary>
		public static uint				NumOfSegment
		{
			get
			{
				return (uint)15;
			}
		}
		/// <summary>
		/// 許されているPlayItemの数
		/// </summary>
		public static uint				NumOfPlayItemInSegment
		{
			get
			{
				return (uint)16;
			}
		}
		/// <summary>
		/// PlayitemからClipEntriesOfSubPathを利用する時、
		/// SubPlayItemにTable化される最大数
		/// </summary>
		public static byte				MaxNumOfClipEntriesOfSubPlayItem
		{
			get
			{
				return (byte)255;
			}
		}
		/// <summary>
		/// 作成可能なClipの最大数を取得
		/// </summary>
		/// <returns>作成可能なClipの最大数</returns>
		public static uint MaxNumOfClip
		{
			get
			{
				return (uint)4000;
			}
		}
	}
}
