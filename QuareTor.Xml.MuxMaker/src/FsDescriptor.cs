using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// FS 記述子情報
	/// </summary>
	public class FsDescriptor
	{
		/// <summary>
		/// Version has no length or null check here, unlike the Volume and file-name setters, so
		/// any string including null is stored and SetVersion always returns true.
		/// </summary>
		protected string version;							//	記述子情報のバージョン
		protected string schemaFilePath;							//	記述子情報スキーマファイルの場所
		protected DateTime commonDateTime;						//	共通制作日時
		/// <summary>
		/// commonDateTime is a value type and can never be null, so this flag is the only way to
		/// tell a real date from the DateTime default; check it before using GetCommonDateTime.
		/// </summary>
		protected bool commonDateTimeFlg;						//	コンテンツ制作年月日時分秒存在フラグRTN_TS_XML.300 2021/12/02 add

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FsDescriptor()
		{
			version = null;
			schemaFilePath = null;
			commonDateTimeFlg = false;										//	コンテンツ制作年月日時分秒存在フラグRTN_TS_XML.300 2021/12/02 add
		}

		/// <summary>
		/// 記述子情報バージョンのセットを行います。
		/// (FsDescriptor.Version)
		/// </summary>
		/// <param name="version">記述子情報バージョン</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)
		///</returns>
		public bool SetVersion( string version )
		{
			this.version = version;
			return true;
		}

		/// <summary>
		/// 記述子情報バージョンの取得を行います。
		/// (FsDescriptor.Version)
		/// </summary>
		/// <returns>記述子情報バージョン</returns>
		public string GetVersion()						// FsDescriptor.Version 取得
		{
			return version;
		}

		/// <summary>
		/// 記述子情報スキーマファイルの場所取得を行います。
		/// </summary>
		/// <returns>記述子情報スキーマファイルの場所</returns>
		/// @date 2008/08/15 追加
		public string GetSchemaLocation()
		{
			return schemaFilePath;
		}

		/// <summary>
		/// 記述子情報スキーマファイルの場所セットを行います。
		/// </summary>
		/// <param name="schemaFilePath">記述子情報スキーマファイルの場所</param>
		/// @date 2008/08/15 追加
		public void SetSchemaLocation(string schemaFilePath)
		{
			this.schemaFilePath = schemaFilePath;
		}

		/// <summary>
		/// コンテンツ制作年月日時分秒設定します。
		/// </summary>
		/// <param name="commonDateTime">コンテンツ制作年月日時分秒</param>
		/// @date 2021/12/02 RTN_TS_XML.300 追加
		public void SetCommonDateTime(DateTime commonDateTime)
		{
			this.commonDateTime = commonDateTime;
			// The flag is set on every call, even when the value passed is DateTime default, so
			// once a date has been set the flag never goes back to false.
			commonDateTimeFlg = true;									//	コンテンツ制作年月日時分秒存在フラグRTN_TS_XML.300 2021/12/02 add
		}

		/// <summary>
		/// コンテンツ制作年月日時分秒を取得します。
		/// </summary>
		/// <returns>コンテンツ制作年月日時分秒</returns>
		/// @date 2021/12/02 RTN_TS_XML.300 追加
		public DateTime GetCommonDateTime()
		{
			// When IsCommonDateTimeFlg is false this returns default(DateTime), not a missing
			// value.
			return commonDateTime;
		}

		/// <summary>
		/// コンテンツ制作年月日時分秒存在フラグ取得
		/// </summary>
		/// <returns>コンテンツ制作年月日時分秒存在フラグ</returns>
		/// @date 2021/12/02 RTN_TS_XML.300 追加
		public bool IsCommonDateTimeFlg()
		{
			return commonDateTimeFlg;
		}
	}
}
