/*
 * Holds project-level settings and exposes them as an IAssetObject of type ProjectInfo. Most
 * string setters enforce a maximum length from the constants below and throw MaxOverException when
 * it is exceeded, while BDROMVersion must have exactly four characters. The constructor and
 * InitProjectInfo both run Init, which restores the default versions, empties the strings and
 * replaces the three GraphicParameterInfo objects with blank ones. The IAssetObject members for
 * ID, virtual folder and parents return fixed values and ignore assignment.
 */
using System;
using QuareTor.Common.Interface;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset;

namespace QuareTor.Objects.Project
{
	public class ProjectInfoAsset : IAssetObject
	{
		// ================================================================================
		#region 定数定義
		//================================
		private const string BDROM_VERSION = "0200";	// BDメディアバージョン
		/// <summary>
		/// Public, unlike the other constants; Init copies it into m_applicationVersion as the
		/// default.
		/// </summary>
		public  const string BDA_VERSION = "0.9.11.0006";	// アプリケーションバージョン
		/// <summary>
		/// Length limits are inclusive: a setter accepts a string whose Length equals the limit and
		/// throws only above it, e.g. 512 characters pass for ProjectName and 513 throw.
		/// </summary>
		private const int PRJNAME_LENGTH = 512;			// プロジェクト名の文字数
		private const int PRJNOTE_LENGTH = 512;			// プロジェクトメモの文字数
		private const int DISCNUM_LENGTH = 20;			// ディスク固有番号の文字数
		private const int DISCTITLE_LENGTH = 512;		// ディスクタイトルの文字数
		private const int AUTHNAME_LENGTH = 255;		// 著作者の文字数
		private const int MANUFACT_LENGTH = 255;		// 製造元の文字数
		/// <summary>
		/// BDROMVersion must match this length exactly; BDROM_VERSION "0200" has four characters
		/// and so satisfies it.
		/// </summary>
		private const int BDROMVER_LENGTH = 4;			// BDROM規格バージョンの文字数
		private const int CONTENSOWNER_LENGTH = 512;    // 版権者名の文字数
		private const int OUTPATH_LENGTH = 260;			// 出力パスの文字数
		private const int ENCPATH_LENGTH = 260;			// エンコードパスの文字数
		private const int SIMUPATH_LENGTH = 260;		// シミュレーションパスの文字数
		#endregion // 定数定義：ここまで

		// ================================================================================
		#region メンバー
		//================================
		protected string m_bdromVersion;				// Video Application Version
		protected string m_applicationVersion;			// Application Version
		protected string m_projectName;					// プロジェクト名
		protected string m_projectNote;					// プロジェクトメモ
		protected string m_discNumber;					// ディスク固有番号
		protected string m_dicsTitleName;				// ディスクタイトル名
		protected string m_authorName;					// 著作者名
		protected string m_manufacturerName;			// 製造元名
		protected string m_contentsOwner;				// 版権者名
		protected string m_outputPath;					// 出力パス
		protected string m_encodePath;					// エンコードパス
		protected string m_simulatePath;				// シミュレーションパス
		protected string m_organizationID;				// 組織ID
		protected string m_discID;						// ディスクID
		/// <summary>
		/// Software and Version are set only by these initializers; Init does not touch them and
		/// neither has a setter.
		/// </summary>
		protected string m_software = "DVDit Pro HD";	// 作成ソフトウェア
		protected string m_version = "6.4";				// ソフトバージョン
		/// <summary>
		/// Init replaces these three with new default-constructed instances, so a reference a
		/// caller took earlier no longer reflects the project's settings afterwards.
		/// </summary>
		protected GraphicParameterInfo m_pgParamInfo;	// PGのパラメータ情報
		protected GraphicParameterInfo m_igParamInfo;	// IGのパラメータ情報
		protected GraphicParameterInfo m_textstParamInfo;	// TextSTのパラメータ情報
		protected string m_languageCode;				// 言語コード
		protected string m_note;						// ノート
		#endregion // メンバー：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		/// <summary>
		/// ID
		/// </summary>
		public long ID
		{
			// Fixed at 0; the setter discards any value.
			get{ return (long)0; }
			set{}
		}

		/// <summary>
		/// プロジェクト名
		/// </summary>
		public string Name
		{
			get{ return this.m_projectName; }
		}

		/// <summary>
		/// オブジェクトタイプ
		/// </summary>
		public ObjectType ObjectType
		{
			// Always ProjectInfo, whatever the object's contents.
			get{ return ObjectType.ProjectInfo; }
		}

		/// <summary>
		/// Video Application Version
		/// </summary>
		public string BDROMVersion
		{
			set
			{
				// Exact-length check: "200" or "02000" throw InvalidDataException, and value must
				// not be null because Length is read first.
				if ( value.Length != BDROMVER_LENGTH )
				{
					throw( new InvalidDataException( "BDROMVersion" ) );
				}
				this.m_bdromVersion = value;
			}
			get{ return this.m_bdromVersion; }
		}

		/// <summary>
		/// アプリケーションバージョン
		/// </summary>
		public string ApplicationVersion
		{
			set
			{
				this.m_applicationVersion = value;
			}
			get{ return this.m_applicationVersion; }
		}
		
		/// <summary>
		/// プロジェクト名
		/// </summary>
		public string ProjectName
		{
			set
			{
				// A null value is not accepted here or in the other length-checked setters of this
				// class, since value.Length is read before any assignment.
				if ( PRJNAME_LENGTH < value.Length )
				{
					throw( new MaxOverException( "ProjectName" ) );
				}
				this.m_projectName = value;
			}
			get{ return this.m_projectName; }
		}

		/// <summary>
		/// プロジェクトメモ
		/// </summary>
		public string ProjectNote
		{
			set
			{
				if ( PRJNOTE_LENGTH < value.Length )
				{
					throw( new MaxOverException( "ProjectNote" ) );
				}
				this.m_projectNote = value;
			}
			get{ return this.m_projectNote; }
		}

		/// <summary>
		/// ディスク固有番号
		/// </summary>
		public string DiscNumber
		{
			set
			{
				if ( DISCNUM_LENGTH < value.Length )
				{
					throw( new MaxOverException( "DiscNumber" ) );
				}
				this.m_discNumber = value;
			}
			get{ return this.m_discNumber; }
		}

		/// <summary>
		/// ディスクタイトル名
		/// </summary>
		public string DiscTitleName
		{
			set
			{
				if ( DISCTITLE_LENGTH < value.Length )
				{
					throw( new MaxOverException( "DicsTitleName" ) );
				}
				this.m_dicsTitleName = value;
			}
			get{ return this.m_dicsTitleName; }
		}

		/// <summary>
		/// 著作者名
		/// </summary>
		public string AuthorName
		{
			set
			{
				if ( AUTHNAME_LENGTH < value.Length )
				{
					throw( new MaxOverException( "AuthorName" ) );
				}
				this.m_authorName = value;
			}
			get{ return this.m_authorName; }
		}

		/// <summary>
		/// 製造元名
		/// </summary>
		public string ManufacturerName
		{
			set
			{
				if ( MANUFACT_LENGTH < value.Length )
				{
					throw( new MaxOverException( "ManufacturerName" ) );
				}
				this.m_manufacturerName = value;
			}
			get{ return this.m_manufacturerName; }
		}


		/// <summary>
		/// 版権者名
		/// </summary>
		public string ContentsOwner
		{
			set
			{
				if ( CONTENSOWNER_LENGTH < value.Length )
				{
					throw( new MaxOverException( "ContentsOwner" ) );
				}
				this.m_contentsOwner = value;
			}
			get{ return this.m_contentsOwner; }
		}

		/// <summary>
		/// 出力パス
		/// </summary>
		public string OutputPath
		{
			set
			{
				if( OUTPATH_LENGTH < value.Length )
				{
					throw( new MaxOverException( "OutputPath" ) );
				}
				this.m_outputPath = value;
			}
			get{ return this.m_outputPath; }
		}

		/// <summary>
		/// エンコードパス
		/// </summary>
		public string EncodePath
		{
			set
			{
				if( ENCPATH_LENGTH < value.Length )
				{
					throw( new MaxOverException( "EncodePath" ) );
				}
				this.m_encodePath = value;
			}
			get{ return this.m_encodePath; }
		}

		/// <summary>
		/// シミュレーションパス
		/// </summary>
		public string SimulatePath
		{
			set
			{
				if( SIMUPATH_LENGTH < value.Length )
				{
					throw( new MaxOverException( "SimulatePath" ) );
				}
				this.m_simulatePath = value;
			}
			get{ return this.m_simulatePath; }
		}

		/// <summary>
		/// 組織ID
		/// </summary>
		public string OrganizationID
		{
			// The setter stores the value unchecked, including null.
			set{ this.m_organizationID = value; }
			get
			{
				// Returns null only when m_organizationID was set to null; otherwise it returns
				// the stored string, which Init sets to empty.
				string tmpStr = null;
				if( null != this.m_organizationID )
				{
					tmpStr = this.m_organizationID.ToString();
				}
				return tmpStr;
			}
		}

		/// <summary>
		/// ディスクID
		/// </summary>
		public string DiscID
		{
			set{ this.m_discID = value; }
			get{ return this.m_discID; }
		}

		/// <summary>
		/// 仮想フォルダか
		/// </summary>
		public bool IsVirtual
		{
			// Fixed at false; this object is never a virtual folder.
			get{ return false; }
		}

		/// <summary>
		/// 親フォルダのID
		/// </summary>
		public long ParentFolderID
		{
			set{}
			// Both parent IDs are fixed at -1 and their setters discard values.
			get{ return (long)-1; }
		}

		/// <summary>
		/// 親のID
		/// </summary>
		public long ParentObjectID
		{
			set{}
			get{ return (long)-1; }
		}

		/// <summary>
		/// ＰＧの詳細情報
		/// </summary>
		public GraphicParameterInfo PGParamInfo
		{
			// The PG, IG and TextST parameter setters store any reference, including null, and
			// keep the caller's object rather than a copy.
			set{ this.m_pgParamInfo = value; }
			get{ return this.m_pgParamInfo; }
		}

		/// <summary>
		/// ＩＧの詳細情報
		/// </summary>
		public GraphicParameterInfo IGParamInfo
		{
			set{ this.m_igParamInfo = value; }
			get{ return this.m_igParamInfo; }
		}

		/// <summary>
		/// ＴｅｘｔＳＴの詳細情報
		/// </summary>
		public GraphicParameterInfo TextSTParamInfo
		{
			set{ this.m_textstParamInfo = value; }
			get{ return this.m_textstParamInfo; }
		}

		/// <summary>
		/// 言語コード
		/// </summary>
		public string LanguageCode
		{
			set{ this.m_languageCode = value; }
			get{ return this.m_languageCode; }
		}

		/// <summary>
		/// 作成ソフトウェア
		/// </summary>
		public string Software
		{
			get{ return this.m_software; }
		}

		/// <summary>
		/// ソフトウェアのバージョン
		/// </summary>
		public string Version
		{
			get{ return this.m_version; }
		}

		public string Note
		{
			get{ return this.m_note; }
		}
		#endregion

		// ================================================================================
		#region コンストラクタ
		//================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ProjectInfoAsset()
		{
			// All fields are set through Init, so the constructor and InitProjectInfo produce the
			// same state.
			Init();
		}
		#endregion

		// ================================================================================
		#region 共通関数
		//================================
		/// <summary>
		/// 初期化
		/// </summary>
		public void InitProjectInfo()
		{
			// Resets the same fields as construction; Software and Version keep their current
			// values because Init does not assign them.
			Init();
		}
		#endregion

		// ================================================================================
		#region 内部関数
		//================================
		/// <summary>
		/// 内部的な初期化
		/// </summary>
		private void Init()
		{
			// The version fields return to the class constants; writing the fields directly here
			// skips the setters' length checks.
			this.m_bdromVersion = BDROM_VERSION;
			this.m_applicationVersion = BDA_VERSION;
			// Strings are reset to empty rather than null, so getters such as Name return "" after
			// initialization.
			this.m_projectName = "";
			this.m_projectNote = "";
			this.m_discNumber = "";
			this.m_dicsTitleName = "";
			this.m_authorName = "";
			this.m_manufacturerName = "";
			this.m_contentsOwner = "";
			this.m_outputPath = "";
			this.m_encodePath = "";
			this.m_simulatePath = "";
			this.m_organizationID = "";
			this.m_discID = "";
			// Each parameter object is built with the parameterless constructor, so its sizes are
			// 0 and its enums hold their zero values.
			this.m_pgParamInfo = new GraphicParameterInfo();
			this.m_igParamInfo = new GraphicParameterInfo();
			this.m_textstParamInfo = new GraphicParameterInfo();
			this.m_languageCode = "";
		}
		#endregion
	}
}
