/*
 * Holds application-wide settings and helpers: SystemInfo groups paths, logging, backup and
 * numbering options with one SystemInfoMUX, SystemInfoDL, SafetyArea and SystemInfoSim object
 * created in its constructor. The MUX and DL classes each keep a list of PC name strings capped at
 * 256 entries and report rejected additions or replacements by returning false rather than
 * throwing. Several string setters accept null but throw MaxOverException above a length limit,
 * and SafetyArea throws when a value leaves the range 1 to 100. ObjectCommonLib maps
 * VideoFrameRate values to TCFrameMode and converts PTS values, and BDIDMapInfo pairs an object ID
 * with a BD ID and a type.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Exceptions;

namespace QuareTor.Objects
{
	/// <summary>
	/// Its constructor fills in the defaults; every property reads and writes its field directly
	/// apart from the length checks on four string properties.
	/// </summary>
	public class SystemInfo
	{
		// ================================================================================
		#region 定義
		// ================================
		public enum NumberingIDType
		{
			FillEmptyID,
			NotFillEmptyID,
		}
		#endregion // 定義：ここまで

		// ================================================================================
		#region メンバ変数
		// ================================
		private string m_culture;
		private string m_userInformationFilePath;		// ユーザ情報格納パス
		private SystemInfoMUX m_systemInfoMux;			// マックス設定の情報
		private SystemInfoDL m_systemInfoDL;			// ＤＬ設定の情報
		/// <summary>
		/// Initialized here rather than in the constructor, which does not assign it; the default
		/// is FillEmptyID.
		/// </summary>
		private NumberingIDType m_numberingType  = NumberingIDType.FillEmptyID;
		private SafetyArea m_safetyArea;				// Safety Area?
		/// <summary>
		/// Stored as given; no range is enforced on the interval.
		/// </summary>
		private int  m_autoBackupInterval;				// 自動保存間隔
		private bool m_isLogging;						// ログを取るか?
		private string m_logFilePath;					// ログファイルの格納パス
		private SystemInfoSim m_systemInfoSim;			// シミュレータの設定情報
		private int m_numBackupPrjOpened;				// BackupしたPrj をOpenしたか
		private string m_projectBackupPath;				// Prjのバックアップパス
		private ulong m_APInterval_PG_AutoEncode;		// PGComposeでのAPIntervalでのAutoEncode設定値
		private System.Collections.SortedList m_extentionList;		// RiP直後に付加するextension
		#endregion // メンバ変数：ここまで

		//////////////////////////////////////
		/// <summary>インスタンス確保</summary>
		//////////////////////////////////////
		public SystemInfo()
		{
			// Defaults: culture "en-US", paths null, backup interval 0, logging off and a new
			// empty extension list; each sub-settings object starts with its own constructor
			// defaults.
			m_culture                  = "en-US";
			m_userInformationFilePath  = null;
			m_systemInfoMux            = new SystemInfoMUX();         
			m_systemInfoDL             = new SystemInfoDL();
			m_safetyArea             = new SafetyArea();
			m_autoBackupInterval       = 0;
			m_isLogging                = false;
			m_logFilePath              = null;
			m_systemInfoSim            = new SystemInfoSim();
			m_numBackupPrjOpened       = 0;
			m_projectBackupPath        = null;
			m_extentionList            = new System.Collections.SortedList();
			m_APInterval_PG_AutoEncode = 0;
		}

		// ================================================================================
		#region プロパティ
		//================================
		public string Culture
		{
			set
			{
				// Null is allowed; the limit is inclusive, so 260 characters are stored and 261
				// throw.
				if ( value != null && 260 < value.Length )
				{
					throw( new MaxOverException( "Culture" ) );
				}
				this.m_culture = value;
			}
			get{ return this.m_culture; }
		}

		/// <summary>
		/// ユーザ情報格納パスを取得/設定
		/// </summary>
		public string UserInformationFilePath
		{
			set
			{
				// Same inclusive 260-character limit as Culture, with null allowed.
				if ( value != null && 260 < value.Length )
				{
					throw( new MaxOverException( "UserInformationFilePath" ) );
				}
				this.m_userInformationFilePath = value;
			}
			get{ return this.m_userInformationFilePath; }
		}

		/// <summary>
		/// マックスパラメータを取得/設定
		/// </summary>
		public SystemInfoMUX MUX
		{
			// The sub-settings setters store the reference unchecked, so MUX, DL, SafetyArea and
			// Simulator can be replaced with null.
			set{ this.m_systemInfoMux = value; }
			get{ return this.m_systemInfoMux; }
		}

		/// <summary>
		/// ＤＬＰＣパラメータを取得/設定
		/// </summary>
		public SystemInfoDL DL
		{
			set{ this.m_systemInfoDL = value; }
			get{ return this.m_systemInfoDL; }
		}

		/// <summary>
		/// Safety Area?を取得/設定
		/// </summary>
		public SafetyArea SafetyArea
		{
			set{ this.m_safetyArea = value; }
			get{ return this.m_safetyArea; }
		}

		/// <summary>
		/// 自動保存間隔を取得/設定
		/// </summary>
		public int AutoBackupInterval
		{
			set{ this.m_autoBackupInterval = value; }
			get{ return this.m_autoBackupInterval; }
		}

		/// <summary>
		/// ログを取るか取得/設定
		/// </summary>
		public bool IsLogging
		{
			set{ this.m_isLogging = value; }
			get{ return this.m_isLogging; }
		}

		/// <summary>
		/// ログファイルの格納パスを取得/設定
		/// </summary>
		public string LogFilePath
		{
			set
			{
				// Uses a longer limit, 512 characters inclusive, than the 260 used by the other
				// paths here; null is allowed.
				if ( value != null && 512 < value.Length )
				{
					throw( new MaxOverException( "LogFilePath" ) );
				}
				this.m_logFilePath = value;
			}
			get{ return this.m_logFilePath; }
		}

		/// <summary>
		/// シミュレータパラメータを取得/設定
		/// </summary>
		public SystemInfoSim Simulator
		{
			set{ this.m_systemInfoSim = value; }
			get{ return this.m_systemInfoSim; }
		}

		/// <summary>
		///＊Buckup する前に Prject をラストにオープンしていた数
		/// </summary>
		public int NumBackupPrjOpened
		{
			set{ this.m_numBackupPrjOpened = value; }
			get{ return this.m_numBackupPrjOpened; }
		}

		/// <summary>
		/// プロジェクトバックアップパスを取得/設定
		/// </summary>
		public string ProjectBackupPath
		{
			set
			{
				// This limit is exclusive, unlike the other length checks here: 259 characters are
				// stored and 260 throw MaxOverException.
				if ( value != null && value.Length >= 260 )
				{
					throw( new MaxOverException( "ProjectBackupPath" ) );
				}
				this.m_projectBackupPath = value;
			}
			get{ return this.m_projectBackupPath; }
		}

		/// <summary>
		/// Defaults to FillEmptyID from the field initializer; the setter accepts either enum
		/// value.
		/// </summary>
		public NumberingIDType NumberingType
		{
			set{ this.m_numberingType = value; }
			get{ return this.m_numberingType; }
		}

		public System.Collections.SortedList ExtentionList
		{
			// Replacing the list drops the one created in the constructor; null is stored as
			// given.
			set{ this.m_extentionList = value; }
			get{ return this.m_extentionList; }
		}

		/// <summary>
		/// Starts at 0 from the constructor and is stored without any range check.
		/// </summary>
		public ulong APInterval_PG_AutoEncode
		{
			set{ this.m_APInterval_PG_AutoEncode = value; }
			get{ return this.m_APInterval_PG_AutoEncode; }
		}
		#endregion // プロパティ：ここまで
	}

	/// <summary>
	/// Keeps the MUX PC names and two I/O sizes; through the setters the sizes can be changed only
	/// to values of 10240 or more.
	/// </summary>
	public class SystemInfoMUX
	{
		// ================================================================================
		#region メンバ変数
		// ================================
		private ArrayList m_muxPCList;
		/// <summary>
		/// Both I/O sizes start at 10240, which is also the smallest value the setters accept.
		/// </summary>
		private uint m_networkIOSize = 10240;
		private uint m_localIOSize = 10240;
		#endregion // メンバ変数：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		/// <summary>
		/// ＭｕｘＰＣの数を取得
		/// </summary>
		public int Number_of_MuxPCs
		{
			// Counts the stored entries; this is the number that the 256 limit in the add and set
			// methods is checked against.
			get{ return this.m_muxPCList.Count; }
		}

		/// <summary>
		/// ネットI/Oのサイズを取得
		/// </summary>
		public uint Network_IO_Size
		{
			get{ return this.m_networkIOSize; }
		}

		/// <summary>
		/// ローカルI/Oのサイズを取得
		/// </summary>
		public uint Local_IO_Size
		{
			get{ return this.m_localIOSize; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region コンストラクタ
		//================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SystemInfoMUX()
		{
			this.m_muxPCList = new ArrayList();
			this.m_networkIOSize = 10240;
			this.m_localIOSize = 10240;
		}
		#endregion

		// ================================================================================
		#region パブリック関数
		//================================
		/// <summary>
		/// ネットI/Oのサイズを設定．
		/// ただし，小さ過ぎる場合には設定せず false を返す．
		/// </summary>
		/// <param name="ioSize">ネットI/Oのサイズ</param>
		/// <returns>true: 書き込み OK,  false: 書き込み NG(値は無効)</returns>
		public bool SetNetworkIOSize( uint ioSize )
		{
			bool bResult = false;

			// Values below 10240 are rejected and the current size is kept; e.g. 8192 returns
			// false, while 10240 or 20480 is stored and returns true.
			if ( ioSize < 10240 )
			{
				return bResult;
			}
			this.m_networkIOSize = ioSize;
			bResult = true;

			return bResult;
		}

		/// <summary>
		/// ローカルI/Oのサイズを設定．
		/// ただし，小さ過ぎる場合には設定せず false を返す．
		/// </summary>
		/// <param name="ioSize">ローカルI/Oのサイズ</param>
		/// <returns>true: 書き込み OK,     false: 書き込み NG(値は無効)</returns>
		public bool SetLocalIOSize( uint ioSize )
		{
			bool bResult = false;

			// Same rule as SetNetworkIOSize: anything under 10240 leaves the local size unchanged
			// and returns false.
			if ( ioSize < 10240 )
			{
				return bResult;
			}
			this.m_localIOSize = ioSize;
			bResult = true;

			return bResult;
		}

		public bool IsAddOK_MuxPC()
		{
			bool retVal = false;
			// True while fewer than 256 entries exist, so with 255 entries one more can still be
			// added and with 256 none can.
			if ( this.m_muxPCList.Count < 256 )
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// MUXPCを追加
		/// </summary>
		public bool AddMuxPC( string muxPC )
		{
			bool retVal = false;
			// Rejects null and a full list; duplicates are not checked, so the same name can be
			// added twice.
			if( ( null != muxPC ) && ( this.m_muxPCList.Count < 256 ) )
			{
				this.m_muxPCList.Add( muxPC );
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// 指定したMUXPC をListに登録
		/// </summary>
		public bool SetMuxPCList( string [] muxPCList )
		{
			bool retVal = false;
			// Up to 256 names are accepted, inclusive; on rejection the existing list is left
			// untouched, and an empty array clears it and returns true.
			if( ( null != muxPCList ) && ( muxPCList.Length <= 256 ) )
			{
				retVal = true;
				// The old entries are cleared before copying, so the call replaces the list
				// instead of appending to it.
				this.m_muxPCList.Clear();
				this.m_muxPCList.AddRange( muxPCList );
			}
			return retVal;
		}

		/// <summary>
		/// MUXPCを取得
		/// </summary>
		public string GetMuxPC( int idx )
		{
			string retVal = null;
			// An index outside 0 to Count-1 returns null instead of throwing.
			if( 0 <= idx && idx < this.m_muxPCList.Count )
			{
				retVal = ( string )this.m_muxPCList[idx];
			}
			return retVal;
		}

		/// <summary>
		/// MUX PCリストを取得
		/// </summary>
		public string [] GetMuxPCList()
		{
			// Returns a new string array, so changes to it do not affect the stored list.
			return ( string[] )this.m_muxPCList.ToArray( typeof( string ) );
		}
		
		/// <summary>
		/// MuxPCを削除
		/// </summary>
		public void RemoveMuxPC( int idx )
		{
			// Out-of-range indexes are ignored silently.
			if( 0 <= idx && idx < this.m_muxPCList.Count )
			{
				this.m_muxPCList.RemoveAt( idx );
			}
		}

		/// <summary>
		/// MuxPCを削除
		/// </summary>
		public void RemoveMuxPC( string muxPC )
		{
			// Removes only the first entry equal to muxPC and does nothing when no entry matches.
			this.m_muxPCList.Remove( muxPC );
		}
		#endregion // パブリック関数：ここまで
	}

	/// <summary>
	/// Works like the PC list in SystemInfoMUX, with the same 256-entry cap, but has no I/O size
	/// settings.
	/// </summary>
	public class SystemInfoDL
	{
		// ================================================================================
		#region メンバ変数
		// ================================
		private ArrayList m_dlPCList;					// DLPC
		#endregion // メンバ変数：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		/// <summary>
		/// ＤＬ＿ＰＣの数を取得
		/// </summary>
		public int Number_of_DLPCs
		{
			get{ return this.m_dlPCList.Count; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region コンストラクタ
		//================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SystemInfoDL()
		{
			// Starts with an empty list, so Number_of_DLPCs is 0 until names are added.
			this.m_dlPCList = new ArrayList();
		}
		#endregion

		// ================================================================================
		#region パブリック関数
		//================================
		public bool IsAddOK_DLPC()
		{
			bool retVal = false;
			// True while fewer than 256 entries exist.
			if ( this.m_dlPCList.Count < 256 )
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// DLPCを追加
		/// </summary>
		public bool AddDLPC( string dlPC )
		{
			bool retVal = false;
			// Null names and additions beyond 256 entries are refused with false.
			if( ( null != dlPC ) && ( this.m_dlPCList.Count < 256 ) )
			{
				this.m_dlPCList.Add( dlPC );
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// 指定したDLPC をListに登録
		/// </summary>
		public bool SetDLPCList( string [] dlPCList )
		{
			bool retVal = false;
			// As with SetMuxPCList, the list is replaced only when the array is non-null and has
			// at most 256 names.
			if( ( null != dlPCList ) && ( dlPCList.Length <= 256 ) )
			{
				retVal = true;
				this.m_dlPCList.Clear();
				this.m_dlPCList.AddRange( dlPCList );
			}
			return retVal;
		}

		/// <summary>
		/// DLPCを取得
		/// </summary>
		public string GetDLPC( int idx )
		{
			string retVal = null;
			// Returns null for an out-of-range index.
			if( 0 <= idx && idx < this.m_dlPCList.Count )
			{
				retVal = ( string )this.m_dlPCList[idx];
			}
			return retVal;
		}

		/// <summary>
		/// DLPC リストを取得
		/// </summary>
		public string [] GetDLPCList()
		{
			// Copies the entries into a new string array.
			return ( string[] )this.m_dlPCList.ToArray( typeof( string ) );
		}
		
		/// <summary>
		/// DLPCを削除
		/// </summary>
		public void RemoveDLPC( int idx )
		{
			if( 0 <= idx && idx < this.m_dlPCList.Count )
			{
				this.m_dlPCList.RemoveAt( idx );
			}
		}

		/// <summary>
		/// DLPCを削除
		/// </summary>
		public void RemoveDLPC( string dlPC )
		{
			// Removes the first matching entry; an absent name is ignored.
			this.m_dlPCList.Remove( dlPC );
		}
		#endregion // パブリック関数：ここまで
	}

	/// <summary>
	/// Safety Area?
	/// </summary>
	public class SafetyArea
	{
		// ================================================================================
		#region メンバー変数
		//================================
		private uint m_titleArea;
		private uint m_actionArea;
		#endregion // メンバー変数：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		/// <summary>
		/// TitleArea?
		/// </summary>
		public uint TitleArea
		{
			set
			{
				// The accepted range is 1 to 100 inclusive: 0 throws MinBelowException and 101
				// throws MaxOverException, leaving the old value.
				if ( value < 1 )
				{
					throw( new MinBelowException( "TitleArea" ) );
				}
				else if ( 100 < value )
				{
					throw( new MaxOverException( "TitleArea" ) );
				}
				else
				{
					// Reached only for values 1 to 100.
					this.m_titleArea = value;
				}
			}
			get{ return this.m_titleArea; }
		}

		/// <summary>
		/// ActionArea?
		/// </summary>
		public uint ActionArea
		{
			set
			{
				// Same 1 to 100 rule as TitleArea.
				if ( value < 1 )
				{
					throw( new MinBelowException( "ActionArea" ) );
				}
				else if ( 100 < value )
				{
					throw( new MaxOverException( "ActionArea" ) );
				}
				else
				{
					this.m_actionArea = value;
				}
			}
			get{ return this.m_actionArea; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region コンストラクタ
		//================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SafetyArea()
		{
			// Defaults are assigned to the fields directly; 80 and 90 are both within the range
			// the setters enforce.
			this.m_titleArea  = 80;
			this.m_actionArea = 90;
		}
		#endregion
	}

	/// <summary>
	/// シミュレータの設定情報
	/// </summary>
	public class SystemInfoSim
	{
		// ================================================================================
		#region メンバー変数
		//================================
		private string m_simulatorInstallFolder;		// シミュレータがインスト−ルされているフォルダのパス
		private string m_simulatorParameter;			// シミュレータ起動パラメータ
		private Hashtable m_PSR;						// プレーヤ変数の情報 (16000byte)
		private bool m_isSaveSmulatorData;				// シミュレータ情報を保存するか
		#endregion // メンバー変数：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		/// <summary>
		/// インストールされているフォルダのパスを取得／設定
		/// </summary>
		public string SimulatorInstallFolder
		{
			set
			{
				// Null is stored; more than 260 characters throw MaxOverException.
				if ( value != null && 260 < value.Length )
				{
					throw( new MaxOverException( "SimulatorInstallFolder" ) );
				}
				this.m_simulatorInstallFolder = value;
			}
			get{ return this.m_simulatorInstallFolder; }
		}

		/// <summary>
		/// シミュレータ起動パラメータを取得／設定
		/// </summary>
		public string SimulatorParameter
		{
			// Stored unchecked, with no length limit, unlike the install folder.
			set{ this.m_simulatorParameter = value; }
			get{ return this.m_simulatorParameter; }
		}

		/// <summary>
		/// プレーヤ変数の情報を取得／設定
		/// </summary>
		public Hashtable PSR
		{
			get{ return this.m_PSR; }
			// The constructor creates a new Hashtable; the setter can replace it with any table or
			// with null.
			set{ this.m_PSR = value; }
		}

		/// <summary>
		/// シミュレータ情報を保存するかを取得／設定
		/// </summary>
		public bool IsSaveSimulatorData
		{
			set{ this.m_isSaveSmulatorData = value; }
			get{ return this.m_isSaveSmulatorData; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region コンストラクタ
		//================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SystemInfoSim()
		{
			// The install folder and the parameter start as null, and saving simulator data starts
			// off.
			this.m_simulatorInstallFolder = null;
			this.m_simulatorParameter = null;
			this.m_PSR = new Hashtable();
			this.m_isSaveSmulatorData = false;
		}
		#endregion
	}

	/// <summary>
	/// Static helpers only; the class is sealed and has no instance state.
	/// </summary>
	public sealed class ObjectCommonLib
	{
		/// <summary>
		/// The PTS is first split into hour, minute, second and frame under the chosen mode, and a
		/// second ConvertTime rebuilt from those fields supplies PTSClock, so the result comes from
		/// that timecode rather than from pts directly.
		/// </summary>
		public static ulong ConvertPTSToPTSClock( ulong pts, QuareTor.Objects.Asset.VideoFrameRate frameRate )
		{
			// This uses ConvFrameRate, which maps 30 and 60 to TC_Rate_Unknown.
			QuareTor.Library.TCFrameMode tempTC = ConvFrameRate( frameRate );

			QuareTor.Library.ConvertTime tempCon = new QuareTor.Library.ConvertTime( tempTC );
			tempCon.PTS = pts;

			QuareTor.Library.ConvertTime tempRet = new QuareTor.Library.ConvertTime( tempCon.Hour, tempCon.Minute, tempCon.Second, tempCon.Frame, tempTC );

			return tempRet.PTSClock;
		}

		/// <summary>
		/// Unlike VideoFrameRateToTCFrameMode, this has no 30.00 or 60.00 case, so both return
		/// TC_Rate_Unknown here.
		/// </summary>
		public static QuareTor.Library.TCFrameMode ConvFrameRate( QuareTor.Objects.Asset.VideoFrameRate videoRate )
		{
			QuareTor.Library.TCFrameMode retVal;
			switch( videoRate )
			{
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_23_97:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_23_976;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_24_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_24;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_25_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_25;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_29_97:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_29_97;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_50_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_50;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_59_94:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_59_94;
					break;
				default:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Maps all eight VideoFrameRate values listed here, including 30.00 and 60.00, to their
		/// TCFrameMode; any other value gives TC_Rate_Unknown.
		/// </summary>
		public static QuareTor.Library.TCFrameMode VideoFrameRateToTCFrameMode( QuareTor.Objects.Asset.VideoFrameRate videoRate )
		{
			QuareTor.Library.TCFrameMode retVal;
			switch( videoRate )
			{
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_23_97:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_23_976;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_24_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_24;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_25_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_25;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_29_97:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_29_97;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_30_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_30;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_50_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_50;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_59_94:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_59_94;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_60_00:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_60;
					break;
				default:
					retVal = QuareTor.Library.TCFrameMode.TC_Rate_Unknown;
					break;
			}
			return retVal;
		}
	}

	/// <summary>
	/// Links an object ID to its BD ID. The default constructor uses -1 and ObjectType.Unknown to mark
	/// an unassigned entry.
	/// </summary>
	public class BDIDMapInfo
	{
		protected long				m_ID;
		protected int				m_bdid;
		protected ObjectType		m_objectType;

		public BDIDMapInfo()
		{
			m_ID			= -1;
			m_bdid			= -1;
			m_objectType	= ObjectType.Unknown;
		}
		
		/// <summary>
		/// Stores the given ID, BD ID and type as they are, with no range checks.
		/// </summary>
		public BDIDMapInfo( long id, int bdid, ObjectType type )
		{
			m_ID			= id;
			m_bdid			= bdid;
			m_objectType	= type;
		}

		public long ID
		{
			// The setters also accept any value, so an entry can be set back to -1 and Unknown by
			// hand.
			set{ this.m_ID = value; }
			get{ return this.m_ID; }
		}

		public ObjectType ObjectType
		{
			set{ this.m_objectType = value; }
			get{ return this.m_objectType; }
		}

		public int BDID
		{
			set{ this.m_bdid = value; }
			get{ return this.m_bdid; }
		}

	}
}
