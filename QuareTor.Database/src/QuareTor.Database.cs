/*
 * Holds the data objects for a project database and the helpers that convert and format their
 * values. Most setters on the data classes store a value and raise a matching flag; once raised,
 * no method shown here lowers it, so each flag records that a setter has been called, not that the
 * current value is meaningful. A few setters check the value first and return false without
 * changing anything when it is out of range. DBConverter picks a strategy object once, in its
 * constructor, from a working version and the version that was read, and routes every Convert call
 * through that object. DBUtil turns a DateTime into a fixed text format and parses the same format
 * back.
 */
#pragma warning disable 1591
namespace QuareTor.Database
{
/// <summary>
/// Holds one title id and a growing list of file ids; each of the two values has its own flag that
/// the matching setter raises.
/// </summary>
public class TitleContents
{                      
	/// <summary>コンストラクタ
	/// </summary>
	public TitleContents()
	{
		// The list starts empty and its flag starts false. titleIdFlg is not set here, so it keeps
		// the default false until SetTitleId runs.
		contentsFileId = new System.Collections.ArrayList();
		contentsFileIdFlg = false;
	}
	
	protected int titleId;
	protected System.Collections.ArrayList contentsFileId;

	/// <summary>
	/// Flags that remember whether the matching setter has ever been called. Nothing in this class
	/// resets them.
	/// </summary>
	protected bool titleIdFlg;
	protected bool contentsFileIdFlg;

	
	/// <param name="titleId">titleId</param>
	public void	SetTitleId(int titleId)
	{
		this.titleId = titleId;
		titleIdFlg = true;
	}
	
	public int GetTitleId()
	{ 
		return titleId; 
	}
	
	public bool IsTitleIdFlg() 
	{ 
		return titleIdFlg; 
	}

	
	/// <param name="contentsFileId">contentsFileId</param>
	public void	SetContentsFileId(uint contentsFileId)
	{
		// Appends rather than replaces, so calling it twice with the same id keeps both entries.
		// The uint is boxed into the ArrayList, so readers must cast each element back to uint.
		this.contentsFileId.Add(contentsFileId);
		contentsFileIdFlg = true;
	}
	
	/// <summary>
	/// Returns the live list, not a copy. Changes the caller makes to it show up here, and items
	/// added through it do not raise contentsFileIdFlg.
	/// </summary>
	public System.Collections.ArrayList GetContentsFileId()
	{ 
		return contentsFileId; 
	}
	
	public bool IsContentsFileIdFlg() 
	{ 
		return contentsFileIdFlg; 
	}

}

/// <summary>
/// Same pattern as TitleContents but with only a list: ids pile up through SetPlayListFileId, and
/// the flag turns true on the first add.
/// </summary>
public class ProgressivePlayList
{
   
	/// <summary>コンストラクタ
	/// </summary>
	public ProgressivePlayList()
	{
		// The list is created empty so that SetPlayListFileId can append without a null check.
		playListFileId = new System.Collections.ArrayList();
		playListFileIdFlg = false;
	}
	
	protected System.Collections.ArrayList playListFileId;

	protected bool playListFileIdFlg;

	
	/// <param name="playListFileId">playListFileId</param>
	public void	SetPlayListFileId(uint playListFileId)
	{
		// Duplicates are kept in insertion order, each boxed as uint. The flag stays true from the
		// first call on.
		this.playListFileId.Add(playListFileId);
		playListFileIdFlg = true;
	}
	
	public System.Collections.ArrayList GetPlayListFileId()
	{ 
		// Hands out the internal ArrayList itself, so edits by the caller change this object's
		// state.
		return playListFileId; 
	}
	
	public bool IsPlayListFileIdFlg() 
	{ 
		return playListFileIdFlg; 
	}

}

/// <summary>
/// Layer settings, each with its own flag. Only SetNumberOfLayer checks its value; every other
/// setter stores whatever it is given and raises the flag.
/// </summary>
public class LayerInfo : DbLayoutObjectBase
{
	protected ulong layerMaxSize;
	protected byte  numberOfLayer;
	protected uint breakBeforeFileId;
	protected bool  m_isLayerBreakPTS;
	protected ushort m_stcId;
	protected uint  m_layerBreakPTS;
	protected uint  m_layerBreakPTSTolerance;
	protected uint  m_mirrorBeforeFileId;
	protected int	m_discType;

	/// <summary>
	/// One flag per value above; a getter's result only counts as set when the matching Is...Flg
	/// returns true, because the values themselves start at their type defaults (0 or false).
	/// </summary>
	protected bool layerMaxSizeFlg;
	protected bool numberOfLayerFlg;
	protected bool breakBeforeFileIdFlg;
	protected bool m_isLayerBreakPTSFlg;
	protected bool m_stcIdFlg;
	protected bool m_layerBreakPTSFlg;
	protected bool m_layerBreakPTSToleranceFlg;
	protected bool m_mirrorBeforeFileIdFlg;
	protected bool m_discTypeFlg;

	/// <summary>コンストラクタ
	/// </summary>
	public LayerInfo()
		: base()
	{           
		// Every flag starts lowered, so a new LayerInfo reports no value as set until the matching
		// setter runs.
		layerMaxSizeFlg = false;
		numberOfLayerFlg = false;
		breakBeforeFileIdFlg = false;
		m_isLayerBreakPTSFlg = false;
		m_stcIdFlg = false;
		m_layerBreakPTSFlg = false;
		m_layerBreakPTSToleranceFlg = false;
		m_mirrorBeforeFileIdFlg = false;
		m_discTypeFlg = false;
	}	
	
	/// <param name="layerMaxSize">layerMaxSize</param>
	public void	SetLayerMaxSize(ulong layerMaxSize)
	{
		this.layerMaxSize = layerMaxSize;
		this.layerMaxSizeFlg = true;
	}
	
	public ulong GetLayerMaxSize()
	{ 
		return layerMaxSize; 
	}
	
	public bool IsLayerMaxSizeFlg() 
	{ 
		return layerMaxSizeFlg; 
	}
	
	
	/// <param name="numberOfLayer">numberOfLayer</param>
	public bool	SetNumberOfLayer(byte numberOfLayer)
	{
		// Returns true only when the value was accepted. A rejected value leaves both the stored
		// number and its flag as they were.
		bool result = false;
		// A byte is never negative, so in practice this accepts 0, 1 or 2. For example, 3 returns
		// false and GetNumberOfLayer keeps its earlier value.
		if (numberOfLayer >= 0 && numberOfLayer <= 2)
		{
			this.numberOfLayer = numberOfLayer;
			this.numberOfLayerFlg = true;
			result = true;
		}
		
		return result;
	}
	
	public byte GetNumberOfLayer()
	{ 
		return numberOfLayer; 
	}
	
	public bool IsNumberOfLayerFlg() 
	{ 
		return numberOfLayerFlg; 
	}
	
	/// <param name="breakBeforeFileId">ブレイク後のファイルId</param>
	public void	SetBreakBeforeFileId(uint breakBeforeFileId)
	{
		this.breakBeforeFileId = breakBeforeFileId;
		this.breakBeforeFileIdFlg = true;
	}
	
	public uint GetBreakBeforeFileId()
	{ 
		return breakBeforeFileId; 
	}
	
	public bool IsBreakBeforeFileIdFlg() 
	{ 
		return breakBeforeFileIdFlg; 
	}

	/// <summary>
	/// レイヤーブレイクでのレイヤー切り替えを次のレイヤーの再生ポイントで行うか
	/// </summary>
	/// <param name="isLayerBreakPTS">レイヤーブレイクでのレイヤー切り替えを次のレイヤーの再生ポイントで行うかを示すフラグ</param>
	public void SetIsLayerBreakPTS(bool isLayerBreakPTS)
	{
		// Stores the choice and raises its flag, so a stored false can be told apart from "never
		// set" through IsIsLayerBreakPTSFlg.
		this.m_isLayerBreakPTS = isLayerBreakPTS;
		this.m_isLayerBreakPTSFlg = true;
	}
	/// <summary>
	/// レイヤーブレイクでのレイヤー切り替えを次のレイヤーの再生ポイントで行うか
	/// </summary>
	/// <returns></returns>
	public bool	GetIsLayerBreakPTS()
	{
		return this.m_isLayerBreakPTS;
	}
	/// <summary>
	/// レイヤーブレイクでのレイヤー切り替えを次のレイヤーの再生ポイントで行うかのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsIsLayerBreakPTSFlg()
	{
		return this.m_isLayerBreakPTSFlg;
	}

	/// <summary>
	/// ストリーム識別子
	/// </summary>
	/// <param name="stcId">ストリーム識別子</param>
	public void SetStcId(ushort stcId)
	{
		this.m_stcId = stcId;
		this.m_stcIdFlg = true;
	}
	/// <summary>
	/// ストリーム識別子
	/// </summary>
	/// <returns></returns>
	public ushort GetStcId()
	{
		return this.m_stcId;	
	}
	/// <summary>
	/// ストリーム識別子のフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsStcIdFlg()
	{
		return this.m_stcIdFlg;
	}
	/// <summary>
	/// BreakPoint
	/// </summary>
	/// <param name="layerBreakPTS">BreakPoint</param>
	public void SetLayerBreakPTS(uint layerBreakPTS)
	{
		// Stored as given with no range check; only the flag marks it as present.
		this.m_layerBreakPTS = layerBreakPTS;
		this.m_layerBreakPTSFlg = true;
	}
	/// <summary>
	/// BreakPoint
	/// </summary>
	/// <returns></returns>
	public uint	GetLayerBreakPTS()
	{
		return this.m_layerBreakPTS;
	}
	/// <summary>
	/// BreakPointのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsLayerBreakPTSFlg()
	{
		return this.m_layerBreakPTSFlg;
	}

	/// <summary>
	/// BreakPoint誤差
	/// </summary>
	/// <param name="layerBreakPTSTolerance">BreakPoint誤差</param>
	public void SetLayerBreakPTSTolerance(uint layerBreakPTSTolerance)
	{
		// Kept independent of the break point value; setting one does not raise the other's flag.
		this.m_layerBreakPTSTolerance = layerBreakPTSTolerance;
		this.m_layerBreakPTSToleranceFlg = true;
	}
	/// <summary>
	/// BreakPoint誤差
	/// </summary>
	/// <returns></returns>
	public uint GetLayerBreakPTSTolerance()
	{
		return this.m_layerBreakPTSTolerance;
	}
	/// <summary>
	/// BreakPoint誤差のフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsLayerBreakPTSToleranceFlg()
	{
		return this.m_layerBreakPTSToleranceFlg;
	}

	/// <summary>
	/// ミラー先ファイルId
	/// </summary>
	/// <param name="mirrorBeforeFileId">ミラー先ファイルId</param>
	public void SetMirrorBeforeFileId(uint mirrorBeforeFileId)
	{
		this.m_mirrorBeforeFileId = mirrorBeforeFileId;
		this.m_mirrorBeforeFileIdFlg = true;
	}
	/// <summary>
	/// ミラー先ファイルId
	/// </summary>
	/// <returns></returns>
	public uint GetMirrorBeforeFileId()
	{
		return this.m_mirrorBeforeFileId;
	}
	/// <summary>
	/// ミラー先ファイルIdのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsMirrorBeforeFileIdFlg()
	{
		return this.m_mirrorBeforeFileIdFlg;
	}

	/// <summary>
	/// ディスク形状 単一ディスク/分割ディスク
	/// </summary>
	/// <param name="discType">ディスク形状 単一ディスク/分割ディスク</param>
	public void SetDiscType(int discType)
	{
		// Any int is accepted; this setter limits the value to no set of codes.
		this.m_discType = discType;
		this.m_discTypeFlg = true;
	}
	/// <summary>
	/// ディスク形状 単一ディスク/分割ディスク
	/// </summary>
	/// <returns></returns>
	public int GetDiscType()
	{
		return this.m_discType;
	}
	/// <summary>
	/// ディスク形状 単一ディスク/分割ディスクのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsDiscTypeFlg()
	{
		return this.m_discTypeFlg;
	}
}

/// <summary>
/// A plain record of one file's path, size, two UTC timestamps, a checksum and an unlinked marker.
/// Unlike the other classes here it has properties and no flags, so an unset field just keeps its
/// default.
/// </summary>
public class DbFileRecord
{
	/// <summary>
	/// ファイルパス
	/// </summary>
	private string m_filePath;
	/// <summary>
	/// ファイルサイズ
	/// </summary>
	private long m_size;
	/// <summary>
	/// 作成日時
	/// </summary>
	private System.DateTime m_creationTimeUtc;
	/// <summary>
	/// 最終更新日時
	/// </summary>
	private System.DateTime m_lastWriteTimeUtc;
	/// <summary>
	/// チェックサム
	/// </summary>
	private string m_checksum;
	
	/// <summary>
	/// プロジェクトから切り離されているかどうかのフラグ
	/// </summary>
	private bool m_unlinked = false;
	
	public string FilePath
	{
		get
		{
			return this.m_filePath;
		}
		set
		{
			this.m_filePath = value;
		}
	}
	
	public long Size
	{
		get
		{
			return this.m_size;
		}
		set
		{
			this.m_size = value;
		}
	}

	public System.DateTime CreationTimeUtc
	{
		get
		{
			return this.m_creationTimeUtc;
		}
		set
		{
			this.m_creationTimeUtc = value;
		}
	}
	
	public System.DateTime LastWriteTimeUtc
	{
		get
		{
			return this.m_lastWriteTimeUtc;
		}
		set
		{
			this.m_lastWriteTimeUtc = value;
		}
	}
	
	public string Checksum
	{
		get
		{
			return this.m_checksum;
		}
		set
		{
			this.m_checksum = value;
		}
	}
	
	public bool Unlinked
	{
		get
		{
			return this.m_unlinked;
		}
		set
		{
			this.m_unlinked = value;
		}
	}

	/// <summary>
	/// Fills every field except Unlinked, which keeps its initializer value of false.
	/// </summary>
	public DbFileRecord(string filePath, long size, System.DateTime creationTimeUtc, System.DateTime lastWriteTimeUtc, string checksum)
	{
		this.m_filePath = filePath;
		this.m_size = size;
		this.m_creationTimeUtc = creationTimeUtc;
		this.m_lastWriteTimeUtc = lastWriteTimeUtc;
		this.m_checksum = checksum;
	}

	/// <summary>
	/// Leaves the path and checksum null, the size 0 and both times at default(DateTime). Callers
	/// fill them in through the properties.
	/// </summary>
	public DbFileRecord()
	{
	}
}

/// <summary>
/// Project-wide descriptive settings. Most string setters accept null, accept strings up to a fixed
/// length and reject longer ones, and raise the flag only for a non-empty value. The
/// graphic-parameter, id and language members have no flag at all.
/// </summary>
public class ProjectDesc
{
	/// <summary>コンストラクタ
	/// </summary>
	public ProjectDesc()
	{
		// Every string starts null and every listed flag starts false. A null here is how the
		// getters report "not given".
		this.projectName = null;
		this.bdRomVersion = null;
		this.authorName = null;
		this.manufacturerName = null;
		this.applicationVersion = null;
		this.discTitleName = null;
		this.contentsOwner = null;
		this.discNumber = null;
		this.outputPath = null;
		this.encodePath = null;
		this.simulatePath = null;

		this.projectNameFlg = false;
		this.bdRomVersionFlg = false;
		this.authorNameFlg = false;
		this.manufacturerNameFlg = false;
		this.applicationVersionFlg = false;
		this.discTitleNameFlg = false;
	 	this.contentsOwnerFlg = false;
		this.discNumberFlg	= false;
		this.outputPathFlg = false;
		this.encodePathFlg = false;
		this.simulatePathFlg = false;
		// organizationIDFlg is not assigned in this constructor, so it keeps the bool default of
		// false.
		this.organizationID = null;
		this.discID = null;
		this.m_igGraphParam = null;
		this.m_pgGraphParam = null;
		this.m_textStGraphParam = null;
		this.m_languageCode = null;
	}
	
	protected string	projectName;
	protected string	bdRomVersion;
	protected string	authorName; 
	protected string	manufacturerName; 
	protected string	applicationVersion; 
	protected string	discTitleName; 
	protected string	contentsOwner; 
	protected string	discNumber; 
	protected string	outputPath; 
	protected string	encodePath; 
	protected string	simulatePath; 
	/// <summary>
	/// Unlike the fields above, these two are stored by plain setters with no length check and no
	/// flag.
	/// </summary>
	protected string	organizationID;	// Pingの企業ID
	protected string 	discID;			// Pingのディスク識別子
	/// <summary>
	/// The graphic parameter objects are stored by reference. Changes made later to the object
	/// passed in are seen through the getter.
	/// </summary>
	protected DbGraphParamInfo m_igGraphParam;	// IG(メニュー)用グラフィックパラメータ
	protected DbGraphParamInfo m_pgGraphParam;	// PG(エフェクト)用グラフィックパラメータ
	protected DbTextSTGraphParamInfo m_textStGraphParam;	// TextST用グラフィックパラメータ
	protected string	m_languageCode;		// 言語コード
	
	protected bool projectNameFlg;
	protected bool bdRomVersionFlg;
	protected bool authorNameFlg;
	protected bool manufacturerNameFlg;
	protected bool applicationVersionFlg;
	protected bool discTitleNameFlg;
	protected bool contentsOwnerFlg;
	protected bool discNumberFlg;
	protected bool outputPathFlg; 
	protected bool encodePathFlg; 
	protected bool simulatePathFlg; 
	protected bool organizationIDFlg;
	
	/// <summary>
	/// プロジェクト名
	/// </summary>
	/// <param name="projectName">プロジェクト名</param>
	/// <returns></returns>
	public bool	SetProjectName(string projectName)
	{
		// The result is false only for an over-length string; null and any string up to 512
		// characters return true.
		bool result = false;
		if (projectName == null)
		{
			// Null is accepted and clears the value but leaves the flag as it was. For example,
			// after SetProjectName("abc") and then SetProjectName(null), GetProjectName returns
			// null while IsProjectNameFlg is still true.
			this.projectName = null;
			result = true;
		}
		else
		{
			if (projectName.Length <= 512)
			{
				this.projectName = projectName;
				result = true;
				// An empty string is stored, yet it does not raise the flag. A flag that is
				// already raised stays raised.
				if (projectName != "")
				{
					this.projectNameFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// プロジェクト名の取得
	/// </summary>
	/// <returns>プロジェクト名</returns>
	public string GetProjectName()
	{ 
		return projectName; 
	}
	
	/// <summary>
	/// プロジェクト名の有無の取得
	/// </summary>
	public bool IsProjectNameFlg() 
	{ 
		return projectNameFlg; 
	}
	
	/// <summary>
	/// バージョン情報の設定
	/// </summary>
	/// <param name="bdRomVersion">バージョン情報</param>
	/// <returns></returns>
	public bool	SetBdRomVersion(string bdRomVersion)
	{
		bool result = false;
		
		if (bdRomVersion == null)
		{
			this.bdRomVersion = null;
			result = true;
		}
		else
		{
			// Only a string of exactly 4 characters is accepted. Any other length, including the
			// empty string, returns false and changes nothing.
			switch (bdRomVersion.Length)
			{
				case 4:
					this.bdRomVersion = bdRomVersion;
					result = true;
					// Inside the length-4 case the string is never empty, so an accepted value
					// always raises the flag.
					if (bdRomVersion != "")
					{
						this.bdRomVersionFlg = true;
					}
					break;
				default:
					break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// バージョン情報の取得
	/// </summary>
	/// <returns>バージョン情報</returns>
	public string GetBdRomVersion()
	{ 
		return bdRomVersion; 
	}
	
	/// <summary>
	/// バージョン情報の有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsBdRomVersionFlg() 
	{ 
		return bdRomVersionFlg; 
	}
	
	/// <summary>
	/// 著者名の設定
	/// </summary>
	/// <param name="authorName">著者名</param>
	/// <returns></returns>
	public bool	SetAuthorName(string authorName)
	{
		bool result = false;
		if (authorName == null)
		{
			this.authorName = null;
			result = true;
		}
		else
		{
			// Author name is capped at 255 characters. A 256-character string returns false and
			// keeps the previous name.
			if (authorName.Length <= 255)
			{
				this.authorName = authorName;
				result = true;
				if (authorName != "")
				{
					this.authorNameFlg = true;
				}
			}
		}
		return result;
	}  
	
	/// <summary>
	/// 著者名の取得
	/// </summary>
	/// <returns>著者名</returns>
	public string GetAuthorName()
	{ 
		return authorName; 
	}
	
	/// <summary>
	/// 著者名の有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsAuthorNameFlg() 
	{ 
		return authorNameFlg; 
	}
	
	/// <summary>
	/// メーカー名の設定
	/// </summary>
	/// <param name="manufacturerName">メーカー名</param>
	/// <returns></returns>
	public bool	SetManufacturerName(string manufacturerName)
	{
		bool result = false;
		if (manufacturerName == null)
		{
			this.manufacturerName = null;
			result = true;
		}
		else
		{
			// Same 255-character cap and the same null and empty handling as SetAuthorName.
			if (manufacturerName.Length <= 255)
			{
				this.manufacturerName = manufacturerName;
				result = true;
				if (manufacturerName != "")
				{
					this.manufacturerNameFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// メーカー名の取得
	/// </summary>
	/// <returns>メーカー名</returns>
	public string GetManufacturerName()
	{ 
		return manufacturerName; 
	}
	
	/// <summary>
	/// メーカー名の有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsManufacturerNameFlg() 
	{ 
		return manufacturerNameFlg; 
	}
	
	/// <summary>
	/// ユーザーバージョンの設定
	/// </summary>
	/// <param name="applicationVersion">ユーザーバージョン</param>
	/// <returns></returns>
	public bool	SetApplicationVersion(string applicationVersion)
	{
		bool result = false;
		if (applicationVersion == null)
		{
			this.applicationVersion = null;
			result = true;
		}
		else
		{
				// This setter has no length check. Every non-null string is stored and the method
				// always returns true.
				this.applicationVersion = applicationVersion;
				result = true;
				if (applicationVersion != "")
				{
					this.applicationVersionFlg = true;
				}
		}
		return result;
	}
	
	/// <summary>
	/// ユーザーバージョンの取得
	/// </summary>
	/// <returns>ユーザーバージョン</returns>
	public string GetApplicationVersion()
	{ 
		return applicationVersion; 
	}
	
	/// <summary>
	/// ユーザーバージョンの有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsApplicationVersionFlg() 
	{ 
		return applicationVersionFlg; 
	}
	
	/// <summary>
	/// ディスクタイトル名の設定
	/// </summary>
	/// <param name="discTitleName">ディスクタイトル名</param>
	/// <returns></returns>
	public bool	SetDiscTitleName(string discTitleName)
	{
		bool result = false;
		if (discTitleName == null)
		{
			this.discTitleName = null;
			result = true;
		}
		else
		{
			// Disc title uses the 512-character cap, the same one as the project name.
			if (discTitleName.Length <= 512)
			{
				this.discTitleName = discTitleName;
				result = true;
				if (discTitleName != "")
				{
					this.discTitleNameFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// ディスクタイトル名の取得
	/// </summary>
	/// <returns>ディスクタイトル名</returns>
	public string GetDiscTitleName()
	{ 
		return discTitleName; 
	}
	
	/// <summary>
	/// ディスクタイトル名の有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsDiscTitleNameFlg() 
	{ 
		return discTitleNameFlg; 
	}
	
	/// <summary>
	/// コンテンツオーナーの設定
	/// </summary>
	/// <param name="contentsOwner">コンテンツオーナー</param>
	/// <returns></returns>
	public bool	SetContentsOwner(string contentsOwner)
	{
		bool result = false;
		if (contentsOwner == null)
		{
			this.contentsOwner = null;
			result = true;
		}
		else
		{
			// Same 512-character limit; an over-length owner leaves the previous value and flag
			// untouched.
			if (contentsOwner.Length <= 512)
			{
				this.contentsOwner = contentsOwner;
				result = true;
				if (contentsOwner != "")
				{
					this.contentsOwnerFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// コンテンツオーナーの取得
	/// </summary>
	/// <returns>コンテンツオーナー</returns>
	public string GetContentsOwner()
	{ 
		return contentsOwner; 
	}
	
	/// <summary>
	/// コンテンツオーナーの有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsContentsOwnerFlg() 
	{ 
		return contentsOwnerFlg; 
	}
	
	/// <summary>
	/// ディスク番号の設定
	/// </summary>
	/// <param name="discNumber">ディスク番号</param>
	/// <returns></returns>
	public bool	SetDiscNumber(string discNumber)
	{
		bool result = false;
		if (discNumber == null)
		{
			this.discNumber = null;
			result = true;
		}
		else
		{
			// The tightest cap here: 20 characters. For example, a 21-character string returns
			// false.
			if (discNumber.Length <= 20)
			{
				this.discNumber = discNumber;
				result = true;
				if (discNumber != "")
				{
					this.discNumberFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// ディスク番号の取得
	/// </summary>
	/// <returns>ディスク番号</returns>
	public string GetDiscNumber()
	{ 
		return discNumber; 
	}
	
	/// <summary>
	/// ディスク番号の有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsDiscNumberFlg() 
	{ 
		return discNumberFlg; 
	}

	/// <summary>
	/// 出力パス
	/// </summary>
	/// <param name="outputPath">出力パス</param>
	/// <returns></returns>
	public bool	SetOutputPath(string outputPath)
	{
		bool result = false;
		if (outputPath == null)
		{
			this.outputPath = null;
			result = true;
		}
		else
		{
			// The three path setters share a 260-character cap. Length is the only check; the
			// path's form and whether it exists are not looked at.
			if (outputPath.Length <= 260)
			{
				this.outputPath = outputPath;
				result = true;
				if (outputPath != "")
				{
					this.outputPathFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// 出力パスの取得
	/// </summary>
	/// <returns>出力パス</returns>
	public string GetOutputPath()
	{ 
		return outputPath; 
	}
	
	/// <summary>
	/// 出力パスの有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsOutputPathFlg() 
	{ 
		return outputPathFlg; 
	}

	/// <summary>
	/// エンコードパス
	/// </summary>
	/// <param name="encodePath">エンコードパス</param>
	/// <returns></returns>
	public bool	SetEncodePath(string encodePath)
	{
		bool result = false;
		if (encodePath == null)
		{
			this.encodePath = null;
			result = true;
		}
		else
		{
			// Same 260-character rule as SetOutputPath.
			if (encodePath.Length <= 260)
			{
				this.encodePath = encodePath;
				result = true;
				if (encodePath != "")
				{
					this.encodePathFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// エンコードパスの取得
	/// </summary>
	/// <returns>エンコードパス</returns>
	public string GetEncodePath()
	{ 
		return encodePath; 
	}
	
	/// <summary>
	/// エンコードパスの有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsEncodePathFlg() 
	{ 
		return encodePathFlg; 
	}

	/// <summary>
	/// シュミレートパス
	/// </summary>
	/// <param name="simulatePath">シュミレートパス</param>
	/// <returns></returns>
	public bool	SetSimulatePath(string simulatePath)
	{
		bool result = false;
		if (simulatePath == null)
		{
			this.simulatePath = null;
			result = true;
		}
		else
		{
			// Same 260-character rule as the other two path setters.
			if (simulatePath.Length <= 260)
			{
				this.simulatePath = simulatePath;
				result = true;
				if (simulatePath != "")
				{
					this.simulatePathFlg = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// シュミレートパスの取得
	/// </summary>
	/// <returns>シュミレートパス</returns>
	public string GetSimulatePath()
	{ 
		return simulatePath; 
	}
	
	/// <summary>
	/// シュミレートパスの有無の取得
	/// </summary>
	/// <returns></returns>
	public bool IsSimulatePathFlg() 
	{ 
		return simulatePathFlg; 
	}
	
	/// <summary>
	/// These two getters return whatever was last set, or null from the constructor. There is no
	/// flag to tell an empty value from a missing one.
	/// </summary>
	public string GetOrganizationID()
	{
		return organizationID;
	}
	
	/// <summary>
	/// Stores the string as given, with no length or format check.
	/// </summary>
	public void SetOrganizationID(string organizationID)
	{
		this.organizationID = organizationID;
	}
	
	public string GetDiscID()
	{
		return discID;
	}
	
	public void SetDiscID(string discID)
	{
		this.discID = discID;
	}
	
	/// <summary>
	/// IG(メニュー)用グラフィックパラメータを設定する
	/// </summary>
	/// <param name="igGraphParam">IG(メニュー)用グラフィックパラメータ</param>
	public void SetIgGraphParam(DbGraphParamInfo igGraphParam)
	{
		// Replaces the reference. Passing null clears it, and the getter then returns null.
		m_igGraphParam = igGraphParam;
	}
	/// <summary>
	/// IG(メニュー)用グラフィックパラメータを取得する
	/// </summary>
	/// <returns>IG(メニュー)用グラフィックパラメータが取得できればグラフィックパラメータ情報が返る。取得できなければnullが返る</returns>
	public DbGraphParamInfo	GetIgGraphParam()
	{
		return m_igGraphParam;
	}
	/// <summary>
	/// PG(エフェクト)用グラフィックパラメータを設定する
	/// </summary>
	/// <param name="pgGraphParam">PG(エフェクト)用グラフィックパラメータ</param>
	public void SetPgGraphParam(DbGraphParamInfo pgGraphParam)
	{
		// Stores the reference with no copy or check, like SetIgGraphParam.
		m_pgGraphParam = pgGraphParam;
	}
	/// <summary>
	/// PG(エフェクト)用グラフィックパラメータを取得する
	/// </summary>
	/// <returns>PG(エフェクト)用グラフィックパラメータが取得できればグラフィックパラメータ情報が返る。取得できなければnullが返る</returns>
	public DbGraphParamInfo	GetPgGraphParam()
	{
		return m_pgGraphParam;
	}
	/// <summary>
	/// TextST用グラフィックパラメータを設定する
	/// </summary>
	/// <param name="textStGraphParam">TextST用グラフィックパラメータ</param>
	public void SetTextStGraphParam(DbTextSTGraphParamInfo textStGraphParam)
	{
		// Takes the subclass type, so this slot can also read the character code that the two
		// plain graphic slots lack.
		m_textStGraphParam = textStGraphParam;
	}
	/// <summary>
	///TetST用グラフィックパラメータを取得する
	/// </summary>
	/// <returns>TextST用グラフィックパラメータが取得できればグラフィックパラメータ情報が返る。取得できなければnullが返る</returns>
	public DbTextSTGraphParamInfo GetTextStGraphParam()
	{
		return m_textStGraphParam;
	}

	/// <summary>
	/// 言語コードを取得する
	/// </summary>
	/// <returns></returns>
	public string GetLanguageCode()
	{
		return this.m_languageCode;
	}
	/// <summary>
	/// 言語コードを設定する
	/// </summary>
	/// <returns></returns>
	public bool SetLanguageCode(string languageCode)
	{
		// Unlike the other string setters, this one has no flag, and an empty string is kept as
		// empty rather than treated as missing.
		bool result = false;
		if (languageCode == null || languageCode.Equals(string.Empty))
		{
			// Null and the empty string are both stored exactly as given and accepted.
			this.m_languageCode = languageCode;
			result = true;
		}
		else if (languageCode.Length == 3)
		{
			// Any other value must be exactly 3 characters. For example, a 2-character string
			// returns false and the old code stays.
			this.m_languageCode = languageCode;
			result = true;
		}
		return result;
	}
}
/// <summary>
/// Four screen or video settings, each paired with a flag. No setter here checks its value.
/// </summary>
public class DbGraphParamInfo
{
	protected ushort m_horizontalSize;
	protected ushort m_verticalSize;
	protected int	 m_videoFrameRate;
	protected int	 m_progressiveInterlace;
	
	protected bool	m_horizontalSizeFlg;
	protected bool	m_verticalSizeFlg;
	protected bool	m_videoFrameRateFlg;
	protected bool	m_progressiveInterlaceFlg;
	
	/// <summary>コンストラクタ
	/// </summary>
	public DbGraphParamInfo()
	{
		// Only the flags are reset. The sizes and the rate and mode values keep their type default
		// of 0 until set.
		m_horizontalSizeFlg = false;
		m_verticalSizeFlg = false;
		m_videoFrameRateFlg = false;
		m_progressiveInterlaceFlg = false;
	}
	
	/// <summary>
	/// 横方向サイズ
	/// </summary>
	/// <param name="horizontalSize">横方向サイズ</param>
	public void	SetHorizontalSize(ushort horizontalSize)
	{
		this.m_horizontalSize = horizontalSize;
		this.m_horizontalSizeFlg = true;
	}
	/// <summary>
	/// 横方向サイズ取得
	/// </summary>
	/// <returns></returns>
	public ushort	GetHorizontalSize()
	{
		return this.m_horizontalSize;
	}
	/// <summary>
	/// 横方向サイズのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsHorizontalSizeFlg()
	{
		return this.m_horizontalSizeFlg;
	}
	
	/// <summary>
	/// 縦方向サイズ
	/// </summary>
	/// <param name="verticalSize">縦方向サイズ</param>
	public void	SetVerticalSize(ushort verticalSize)
	{
		this.m_verticalSize = verticalSize;
		this.m_verticalSizeFlg = true;
	}
	/// <summary>
	/// 縦方向サイズ取得
	/// </summary>
	/// <returns></returns>
	public ushort	GetVerticalSize()
	{
		return this.m_verticalSize;
	}
	/// <summary>
	/// 縦方向サイズのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsVerticalSizeFlg()
	{
		return this.m_verticalSizeFlg;
	}
	
	/// <summary>
	/// ビデオフレームレート
	/// </summary>
	/// <param name="videoFrameRate">ビデオフレームレート</param>
	public void	SetVideoFrameRate(int videoFrameRate)
	{
		// Any int is accepted as the rate. The class defines no set of allowed codes.
		this.m_videoFrameRate = videoFrameRate;
		this.m_videoFrameRateFlg = true;
	}
	/// <summary>
	/// ビデオフレームレート
	/// </summary>
	/// <returns></returns>
	public int	GetVideoFrameRate()
	{
		return this.m_videoFrameRate;
	}
	/// <summary>
	/// ビデオフレームレートのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsVideoFrameRateFlg()
	{
		return this.m_videoFrameRateFlg;
	}
	
	/// <summary>
	/// プログレッシブ／インタースレース・モード
	/// </summary>
	/// <param name="progressiveInterlace">プログレッシブ／インタースレース・モード</param>
	public void	SetProgressiveInterlace(int progressiveInterlace)
	{
		this.m_progressiveInterlace = progressiveInterlace;
		this.m_progressiveInterlaceFlg = true;
	}
	/// <summary>
	/// プログレッシブ／インタースレース・モード
	/// </summary>
	/// <returns></returns>
	public int	GetProgressiveInterlace()
	{
		return this.m_progressiveInterlace;
	}
	/// <summary>
	/// プログレッシブ／インタースレース・モードのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsProgressiveInterlaceFlg()
	{
		return this.m_progressiveInterlaceFlg;
	}
}
/// <summary>
/// Adds one character code value and its flag to the base graphic parameters, for the TextST slot
/// in ProjectDesc.
/// </summary>
public class DbTextSTGraphParamInfo : DbGraphParamInfo
{
	protected byte m_charactorCode;

	protected bool m_charactorCodeFlg;
	/// <summary>コンストラクタ
	/// </summary>
	public DbTextSTGraphParamInfo() : base()
	{
		// The base constructor has already lowered the four inherited flags; this adds the fifth.
		m_charactorCodeFlg = false;
	}
	/// <summary>
	/// キャラクタコード
	/// </summary>
	/// <param name="charactorCode">キャラクタコード</param>
	public void	SetCharactorCode(byte charactorCode)
	{
		this.m_charactorCode = charactorCode;
		this.m_charactorCodeFlg = true;
	}
	/// <summary>
	/// キャラクタコード
	/// </summary>
	/// <returns></returns>
	public byte	GetCharactorCode()
	{
		return this.m_charactorCode;
	}
	/// <summary>
	/// キャラクタコードのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsCharactorCodeFlg()
	{
		return this.m_charactorCodeFlg;
	}
}

/// <summary>
/// Position and placement data for one object in a scenario. It holds its own id and type, its
/// parent's id and type, two display settings, and a list of selected IG ids. Each single value has
/// a flag; the list does not.
/// </summary>
public class DbScenarioObjectInfo
{
	protected long			id;
	protected int			x;
	protected int			y;
	protected bool			extend; 
	protected DbDataObjectType	type;
	protected long			parentId;
	protected DbDataObjectType	parentType;

	/// <summary>
	/// Filled only through AddSelectedIGID. Its emptiness is the only way to tell whether any id
	/// was added.
	/// </summary>
	protected System.Collections.ArrayList m_selectedIGIdList;
	protected bool m_isDispPlmark;
	protected int m_index;
	protected bool m_isDispPlmarkFlg;
	protected bool m_indexFlg;

	protected bool			idFlg;
	protected bool			xFlg;
	protected bool			yFlg;
	protected bool			extendFlg;
	protected bool			typeFlg;
	protected bool			parentIdFlg;
	protected bool			parentTypeFlg;

	/// <summary>コンストラクタ
	/// </summary>
	public DbScenarioObjectInfo()
	{
		this.idFlg = false;
		this.xFlg = false;
		this.yFlg = false;
		this.extendFlg = false;
		this.typeFlg = false;
		this.parentIdFlg = false;
		this.parentTypeFlg = false;

		// The list is created here so that AddSelectedIGID never sees null. The two display flags
		// start lowered like the rest.
		m_selectedIGIdList = new System.Collections.ArrayList();
		this.m_isDispPlmarkFlg = false;
		this.m_indexFlg = false;
	}
	
	/// <summary>
	/// ID
	/// </summary>
	/// <param name="id">ID</param>
	public void SetID(long id)
	{
		// Any long is accepted, including 0 and negative values. The flag, not the value, marks
		// the id as set.
		this.id = id;
		this.idFlg = true;
	}
	/// <summary>
	/// ID
	/// </summary>
	/// <returns></returns>
	public long	GetID()
	{
		return this.id;
	}
	/// <summary>
	/// IDのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsIdFlg() 
	{ 
		return idFlg; 
	}

	/// <summary>
	/// X座標
	/// </summary>
	/// <param name="x">X座標</param>
	public void	SetX(int x)
	{
		this.x = x;
		this.xFlg = true;
	}
	/// <summary>
	/// X座標
	/// </summary>
	/// <returns></returns>
	public int	GetX()
	{
		return this.x;
	}
	/// <summary>
	/// X座標のフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsXFlg()
	{
		return this.xFlg;
	}

	/// <summary>
	/// Y座標
	/// </summary>
	/// <param name="y">Y座標</param>
	public void	SetY(int y)
	{
		this.y = y;
		this.yFlg = true;
	}
	/// <summary>
	/// Y座標
	/// </summary>
	/// <returns></returns>
	public int	GetY()
	{
		return this.y;
	}
	/// <summary>
	/// Y座標のフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsYFlg()
	{
		return this.yFlg;
	}

	/// <summary>
	/// 拡張ファイルかどうか
	/// </summary>
	/// <param name="extend">拡張ファイルかどうか</param>
	public void	SetExtend(bool extend)
	{
		this.extend = extend;
		this.extendFlg = true;
	}
	/// <summary>
	/// 拡張ファイルかどうか
	/// </summary>
	/// <returns></returns>
	public bool	GetExtend()
	{
		return this.extend;
	}
	/// <summary>
	/// 拡張ファイルかどうかのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsExtendFlg()
	{
		return this.extendFlg;
	}

	/// <summary>
	/// タイプ
	/// </summary>
	/// <param name="type">タイプ</param>
	public void	SetUserInfoType(DbDataObjectType type)
	{
		// The enum value is stored without checking that it is a defined member.
		this.type = type;
		this.typeFlg = true;
	}
	/// <summary>
	/// タイプ
	/// </summary>
	/// <returns></returns>
	public DbDataObjectType GetUserInfoType()
	{
		return this.type;
	}

	/// <summary>
	/// タイプのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsUserInfoTypeFlg()
	{
		return this.typeFlg;
	}

	/// <summary>
	/// 親ID
	/// </summary>
	/// <param name="parentId">親ID</param>
	public void	SetParentId(long parentId)
	{
		this.parentId = parentId;
		this.parentIdFlg = true;
	}
	/// <summary>
	/// 親ID
	/// </summary>
	/// <returns></returns>
	public long	GetParentId()
	{
		return this.parentId;
	}
	/// <summary>
	/// 親IDのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsParentIdFlg()
	{
		return this.parentIdFlg;
	}

	/// <summary>
	/// 親要素のタイプ
	/// </summary>
	/// <param name="parentType">親要素のタイプ</param>
	public void	SetParentUserInfoType(DbDataObjectType parentType)
	{
		this.parentType = parentType;
		this.parentTypeFlg = true;
	}
	/// <summary>
	/// 親要素のタイプ
	/// </summary>
	/// <returns></returns>
	public DbDataObjectType GetParentUserInfoType()
	{
		return this.parentType;
	}
	/// <summary>
	/// 親要素のタイプのフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsParentUserInfoTypeFlg()
	{
		return this.parentTypeFlg;
	}
	
	/// <summary>
	/// Pingマークを表示するかどうか
	/// </summary>
	/// <param name="isDispPlmark">Pingマークを表示するかどうか</param>
	public void SetIsDispPlmark(bool isDispPlmark)
	{
		this.m_isDispPlmark = isDispPlmark;
		this.m_isDispPlmarkFlg = true;
	}
	/// <summary>
	/// Pingマークを表示するかどうか
	/// </summary>
	/// <returns></returns>
	public bool	GetIsDispPlmark()
	{
		return m_isDispPlmark;
	}
	/// <summary>
	/// Pingマークの表示フラグ取得
	/// </summary>
	/// <returns></returns>
	public bool	IsIsDispPlmarkFlg()
	{
		return this.m_isDispPlmarkFlg;
	}

	/// <summary>
	/// 親ガイドで選択するボタンのインデックス
	/// </summary>
	/// <param name="index">親ガイドで選択するボタンのインデックス</param>
	public void SetIndex(int index)
	{
		// No range check: a negative index is stored and raises the flag like any other.
		this.m_index = index;
		this.m_indexFlg = true;
	}
	/// <summary>
	/// 親ガイドで選択するボタンのインデックス
	/// </summary>
	/// <returns></returns>
	public int GetIndex()
	{
		return m_index;
	}
	/// <summary>
	/// IGのインデックスフラグ取得
	/// </summary>
	/// <returns></returns>
	public bool IsIndexFlg()
	{
		return this.m_indexFlg;
	}

	/// <summary>
	/// Pingマークリンク先のIGのIDを追加する
	/// </summary>
	/// <param name="id">リンク先のIGのID</param>
	public void	AddSelectedIGID(long id)
	{
		// Appends the id boxed as a long. Duplicates are kept, and nothing removes entries.
		this.m_selectedIGIdList.Add(id);
	}
	/// <summary>
	/// Pingマークリンク先のIGのIDのリストを返す
	/// </summary>
	/// <returns></returns>
	public System.Collections.ArrayList	GetSelectedIGIDList()
	{
		// Returns the internal list itself, so callers that modify it change this object.
		return this.m_selectedIGIdList;
	}
}

/// <summary>
/// プロジェクトIDの値を変換するクラスです
/// </summary>
public class DBConverter
{
	/// <summary>
	/// 変換対象となる値の種類
	/// </summary>
	public enum ConvertType
	{
		/// <summary>
		/// 企業ID
		/// </summary>
		OrganizationID = 0,
		/// <summary>
		/// ディスク識別子
		/// </summary>
		DisdID = 1,
		/// <summary>
		/// 日付
		/// </summary>
		DateTime = 2
	}

	/// <summary>
	/// 変換処理用のインターフェース
	/// </summary>
	interface IConvertV
	{
		/// <summary>
		/// 引数で渡した値を変換を行い、変換値を返す
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <param name="type">変換対象となる値の種類</param>
		/// <returns>変換値</returns>
		string Convert(string val, ConvertType type);
	}

	/// <summary>
	/// 変換0.9.2.0000変換クラス
	/// </summary>
	private class ConvertV0_9_2_0000 : IConvertV
	{
		/// <summary>
		/// バージョン
		/// </summary>
		private string m_version;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="version">バージョン</param>
		public ConvertV0_9_2_0000(string version)
		{
			// The version stored here is the one passed in by DBConverter, which is the read
			// version, not the working version.
			this.m_version = version;
		}

		/// <summary>
		/// 引数で渡した値を変換を行い、変換値を返す
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <param name="type">変換対象となる値の種類</param>
		/// <returns>変換値</returns>
		public string Convert(string val, ConvertType type)
		{
			// Only OrganizationID and DisdID are rewritten. DateTime and any other type fall
			// through and return the input unchanged.
			string ret = val;
			switch (type)
			{
				case ConvertType.OrganizationID: ret = this.ConvertOrganizationID(val); break;
				case ConvertType.DisdID: ret = this.ConvertDiscID(val); break;
			}
			return ret;
		}

		/// <summary>
		/// 企業IDの変換
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <returns>変換値</returns>
		private string ConvertOrganizationID(string val)
		{
			string ret = val;
			if (val != null)
			{
				// The rewrite happens only when the stored version is exactly one of these two
				// strings. With any other version, the value passes through as it is.
				if (this.m_version == "0.9.1.0000" || this.m_version == "0.9.1.0001")
				{
					// Parses the text as a decimal number and writes it back in lowercase hex. For
					// example, "255" becomes "ff" and "4096" becomes "1000". Text that is not a
					// number makes Convert.ToInt64 throw, and nothing here catches it.
					ret = System.Convert.ToInt64(val).ToString("x");
				}
			}
			return ret;
		}

		/// <summary>
		/// ディスク識別子の変換
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <returns>変換値</returns>
		private string ConvertDiscID(string val)
		{
			string ret = val;
			if (val != null)
			{
				if (this.m_version == "0.9.1.0000" || this.m_version == "0.9.1.0001")
				{
					// Same decimal-to-hex rewrite as for the organization id. For example, "10"
					// becomes "a".
					ret = System.Convert.ToInt64(val).ToString("x");
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// 変換0.9.3.0000変換クラス
	/// </summary>
	private class ConvertV0_9_3_0000 : ConvertV0_9_2_0000, IConvertV
	{
		/// <summary>
		/// バージョン
		/// </summary>
		private string m_version;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="version">バージョン</param>
		public ConvertV0_9_3_0000(string version) : base(version)
		{
			// Passes the version to the base class, whose own copy is the one the inherited
			// conversion methods check.
			this.m_version = version;
		}

		/// <summary>
		/// 引数で渡した値を変換を行い、変換値を返す
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <param name="type">変換対象となる値の種類</param>
		/// <returns>変換値</returns>
		public new string Convert(string val, ConvertType type)
		{
			// Declared with new and listed again as implementing IConvertV, so a call made through
			// the interface reaches this method rather than the base one.
			string ret = val;
			switch (type)
			{
					// OrganizationIDとDisdIDの変換
				case ConvertType.OrganizationID:
				case ConvertType.DisdID:
					// Both id types go to the base dispatch, and from there to the same hex
					// rewrite. Every other type is returned unchanged.
					ret = base.Convert(val, type);
					break;
			}
			return ret;
		}
	}

	/// <summary>
	/// 変換0.9.6.0006変換クラス
	/// </summary>
	private class ConvertV0_9_6_0006 : IConvertV
	{
		/// <summary>
		/// バージョン
		/// </summary>
		private string m_version;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="version">バージョン</param>
		public ConvertV0_9_6_0006(string version)
		{
			// The version is kept but the date conversion below never checks it. The choice of
			// this class is made entirely in DBConverter.
			this.m_version = version;
		}

		/// <summary>
		/// 引数で渡した値を変換を行い、変換値を返す
		/// </summary>
		/// <param name="val">変換対象となる値</param>
		/// <param name="type">変換対象となる値の種類</param>
		/// <returns>変換値</returns>
		public string Convert(string val, ConvertType type)
		{
			// Only DateTime values are rewritten. Id values pass through unchanged when this
			// strategy is active.
			string ret = val;
			switch (type)
			{
				case ConvertType.DateTime: ret = this.ConvertDateTime(val); break;
			}
			return ret;
		}

		/// <summary>
		/// 日付文字列の変換
		/// </summary>
		/// <param name="dateTimeStr">変換対象となる値</param>
		/// <returns>変換値</returns>
		private string ConvertDateTime(string dateTimeStr)
		{
			// 文字列が空の場合は値をそのまま返す
			if (dateTimeStr == null || dateTimeStr.Equals(string.Empty))
			{
				// Null and empty strings are returned as they are, before any parse is tried.
				return dateTimeStr;
			}

			// 日付変換
			System.DateTime tmpDateTime = System.DateTime.Now;
			// Makes up to three parse attempts, from strictest to loosest. Every success is
			// rewritten in the one invariant pattern "M/d/yyyy h:mm:ss tt", and total failure
			// returns the text unchanged.
			try
			{
				// 1回目：QuareTor 0.9.6.0006の保存形式での日付変換
				tmpDateTime = System.DateTime.ParseExact(dateTimeStr, "M/d/yyyy h:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo);
					// A string already in the target pattern is parsed and written back in that
					// same pattern, which normalizes it under the invariant culture.
					dateTimeStr = tmpDateTime.ToString("M/d/yyyy h:mm:ss tt",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			}
			catch
			{
				try
				{
					// The list of patterns for the second attempt: three explicit patterns plus
					// standard single-letter specifiers. ParseExact with an array succeeds on the
					// first pattern that matches, read with invariant culture settings.
					string[] fomatString = new string[18];
					fomatString[0] = "G";
					fomatString[1]= "M/d/yyyy h:mm:ss tt";
					fomatString[2] = "dd/MM/yyyy HH:mm:ss";
					fomatString[3] = "yyyy/MM/dd H:mm:ss";
					fomatString[4] = "yyyy/MM/dd HH:mm";
					fomatString[5] = "d";
					fomatString[6] = "D";
					fomatString[7] = "f";
					fomatString[8] = "F";
					fomatString[9] = "g";
					fomatString[10] = "m";
					fomatString[11] = "r";
					fomatString[12] = "s";
					fomatString[13] = "t";
					fomatString[14] = "T";
					fomatString[15] = "u";
					fomatString[16] = "U";
					fomatString[17] = "y";

					// 2回目：規定フォーマットで変換
					tmpDateTime = System.DateTime.ParseExact(dateTimeStr, fomatString, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);
					// Output goes to the same pattern as the first attempt, so callers get one
					// text shape no matter which input pattern matched.
					dateTimeStr = tmpDateTime.ToString("M/d/yyyy h:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo);
				}
				catch
				{
					try
					{
						// 3回目：リージョンごとで変換処理を行う
						System.Globalization.CultureInfo[] cultureList = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
						// Third attempt: tries the general "G" pattern under every culture the
						// runtime lists, in the order returned. The first culture that parses the
						// text decides the result, so a string that is ambiguous between cultures
						// takes the first match.
						foreach (System.Globalization.CultureInfo region in cultureList)
						{
							try
							{
								// A culture that fails to parse, or throws for any reason, is
								// skipped by the empty catch below, and the loop moves on to the
								// next culture.
								tmpDateTime = System.DateTime.ParseExact(dateTimeStr, "G", region);
								dateTimeStr = tmpDateTime.ToString("M/d/yyyy h:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo);
								// Stops at the first success, so the text is converted only once.
								break;
							}
							catch
							{
								// 変換できなかった場合は次へ
							}
						}
					}
					catch
					{
						// 変換できない場合はそのまま
					}
				}
			}
			// Holds either the rewritten text or, when every attempt failed, the original input.
			return dateTimeStr;
		}
	}

	/// <summary>
	/// ベースバージョンの保持
	/// </summary>
	private string m_baseVersion;

	/// <summary>
	/// 変換インターフェースの保持
	/// </summary>
	private IConvertV m_convertV;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="version">作業中のバージョン</param>
	/// <param name="readVersion">読み込んだバージョン</param>
	public DBConverter(string version, string readVersion)
	{
		// Kept but not read by any method shown; the working version is compared only in the
		// checks below.
		this.m_baseVersion = version;

		// 0.9.2.0000の変換
		if (version == "0.9.2.0000")
		{
			// The checks below are separate ifs, not else-ifs. A later match replaces the object
			// chosen here.
			this.m_convertV = new ConvertV0_9_2_0000(readVersion);
		}
		// 0.9.3.0000の変換
		if (version == "0.9.3.0000")
		{
			// Chosen by the working version. The read version is passed on for the hex rewrite
			// check. For example, working version "0.9.3.0000" with read version "0.9.1.0000"
			// gives a converter that turns "255" into "ff".
			this.m_convertV = new ConvertV0_9_3_0000(readVersion);
		}
		// 0.9.6.0006の変換
		if (readVersion == "0.9.4.0000" || 
		   	readVersion == "0.9.5.0000" ||
			readVersion == "0.9.5.0001" ||
			readVersion == "0.9.5.0002" ||
			readVersion == "0.9.5.0003" ||
		   	readVersion == "0.9.6.0000" ||
		   	readVersion == "0.9.6.0001" ||
		   	readVersion == "0.9.6.0002" || 
			readVersion == "0.9.6.0003" ||
			readVersion == "0.9.6.0004" ||
			readVersion == "0.9.6.0005" ||
		   	readVersion == "0.9.6.0006" ||
		   	readVersion == "0.9.6.0007" )
		{
			// Checked last, so a read version in this list wins over either choice above. If no
			// check matches, m_convertV stays null.
			this.m_convertV = new ConvertV0_9_6_0006(readVersion);
		}
	}

	/// <summary>
	/// 引数で渡した値を変換を行い、変換値を返す
	/// </summary>
	/// <param name="val">変換対象となる値</param>
	/// <param name="type">変換対象となる値の種類</param>
	/// <returns>変換値</returns>
	public string Convert(string val, ConvertType type)
	{
		// The input is the default result when no strategy was chosen.
		string ret = val;

		// With no strategy, every value passes through unchanged, whatever the type.
		if (null != this.m_convertV)
		{
			ret = this.m_convertV.Convert(val, type);
		}

		return ret;
	}
}
/// <summary>
/// Static date-text helpers. The private constructor stops instances from being made, and sealed
/// stops subclassing.
/// </summary>
public sealed class DBUtil
{
	// iso8601の日付形式
	public const string ISO8601DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";

	// コンストラクタの隠蔽
	private DBUtil()
	{}

	// DateTimeから8601形式の日付文字列を作る関数
	public static string CreateISO8601DateTimeFromDateTimeUtc(System.DateTime dateTimeUtc)
	{
		// Formats with the invariant culture and no time-zone conversion, so the caller must pass
		// a value that is already UTC. The T and the trailing Z are written as literal characters,
		// and fractions of a second are dropped.
		return dateTimeUtc.ToString(DBUtil.ISO8601DateTimeFormat, 
			                        System.Globalization.CultureInfo.InvariantCulture);
	}

	// 文字列からDateTimeに変換
	public static System.DateTime ParseISO8601DateTimeString(string dateTimeString)
	{
		// Accepts only text in exactly that pattern. Anything else makes ParseExact throw
		// FormatException. Because the create method drops fractions of a second, a value that
		// goes out and back in comes back rounded down to whole seconds.
		return System.DateTime.ParseExact(dateTimeString,
			                              DBUtil.ISO8601DateTimeFormat,
										  System.Globalization.CultureInfo.InvariantCulture,
										  System.Globalization.DateTimeStyles.AdjustToUniversal);
	}
}
}
#pragma warning restore 1591
