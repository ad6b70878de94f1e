using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// BDCMF_Creator情報クラス
	/// </summary>
	public class ForBDCMFCreator
	{
		/// <summary>
		/// Stays null until SetApplicationInfo is called, so callers of GetApplicationInfo must
		/// handle null.
		/// </summary>
		private ApplicationInfo m_applicationInfo;									//	ApplicationInfo情報
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ForBDCMFCreator()
		{
			m_applicationInfo	= null;
		}

		/// <summary>
		/// ApplicationInfo情報取得
		/// </summary>
		/// <returns>ApplicationInfo情報</returns>
		public ApplicationInfo GetApplicationInfo()
		{
			return m_applicationInfo;
		}

		/// <summary>
		/// ApplicationInfo情報設定
		/// </summary>
		/// <param name="applicationInfo">ApplicationInfo情報</param>
		public void SetApplicationInfo(ApplicationInfo applicationInfo)
		{
			m_applicationInfo = applicationInfo;
		}
	}

	/// <summary>
	/// ApplicationInfo情報クラス
	/// </summary>
	public class ApplicationInfo
	{
		protected	string			m_software;				//	ソフトウェア種別
		protected	string			m_version;				//	ソフトウエアバージョン
		protected	string			m_note;					//	政策に関する付加的な説明

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ApplicationInfo()
		{
			m_software				= null;				//	ソフトウェア種別
			m_version				= null;				//	ソフトウエアバージョン
			m_note					= null;				//	政策に関する付加的な説明
		}

		/// <summary>
		/// ソフトウェア種別設定
		/// </summary>
		/// <param name="software">ソフトウェア種別</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetSoftware( string software )
		{
			// Null is accepted and clears the field; only a non-null string over 256 characters is
			// refused. An empty string passes.
			if (software != null)
			{
				if (software.Length > 256)
				{
					// On rejection the earlier value is kept unchanged, so a false return leaves
					// the object as it was.
					return false;
				}
			}
			m_software = software;
			return true;
		}

		/// <summary>
		/// ソフトウェア種別取得
		/// </summary>
		/// <returns>ソフトウェア種別</returns>
		public string GetSoftware()
		{
			return m_software;
		}

		/// <summary>
		/// ソフトウエアバージョン設定
		/// </summary>
		/// <param name="version">ソフトウエアバージョン</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetVersion( string version )
		{
			// Same rule as SetSoftware: null clears, length 0 to 256 is stored, 257 or more
			// returns false and keeps the old value.
			if (version != null)
			{
				if (version.Length > 256)
				{
					return false;
				}
			}
			m_version = version;
			return true;
		}

		/// <summary>
		/// ソフトウエアバージョン取得
		/// </summary>
		/// <returns>ソフトウエアバージョン</returns>
		public string GetVersion()
		{
			return m_version;
		}

		/// <summary>
		/// 政策に関する付加的な説明設定
		/// </summary>
		/// <param name="note">政策に関する付加的な説明</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetNote(string note)
		{
			if (note != null)
			{
				// The note allows up to 4096 characters, a longer limit than software and version
				// at 256.
				if (note.Length > 4096)
				{
					return false;
				}
			}
			m_note = note;
			return true;
		}

		/// <summary>
		/// 政策に関する付加的な説明取得
		/// </summary>
		/// <returns>政策に関する付加的な説明</returns>
		public string GetNote()
		{
			return m_note;
		}
	}
}
