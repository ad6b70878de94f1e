using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// ボリューム情報
	/// </summary>
	public class Volume
	{
		protected string volumeId;						//	ボリューム識別子
		protected string volumeSetId;						//	ボリュームセット識別子
		protected string applicationId;					//	アプリケーション識別子
		protected string implementationId;				//	実行識別子
		protected string implementationUse;				//	実行コメント
		protected string logicalVolumeId;					//	論理ボリューム識別子
		protected string fileSetId;						//	ファイルセット識別子

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Volume()
		{
			volumeId = null;
			volumeSetId = null;
			applicationId = null;
			implementationId = null;
			implementationUse = null;
			logicalVolumeId	= null;
			fileSetId = null;
		}
		/// <summary>
		/// Volume.VolumeId設定
		/// </summary>
		/// <param name="volumeId">ボリューム識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetVolumeId( string volumeId )
		{
			// Null clears the identifier without any check. A non-null value must be 1 to 30
			// characters, so an empty string is refused, unlike the ApplicationInfo setters.
			if(volumeId!=null)
			{
				if(volumeId.Length < 1 || volumeId.Length > 30)
				{
					// A false return leaves the previous identifier in place.
					return false;
				}
			}
			this.volumeId = volumeId;
			return true;
		}
		/// <summary>
		/// Volume.VolumeId取得
		/// </summary>
		/// <returns>ボリューム識別子</returns>
		public string GetVolumeId()						// Volume.VolumeId 取得
		{
			return volumeId;
		}

		/// <summary>
		/// Volume.VolumeSetIdの設定
		/// </summary>
		/// <param name="volumeSetId">ボリュームセット識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetVolumeSetId( string volumeSetId )
		{
			if(volumeSetId!=null)
			{
				// The volume set identifier allows 1 to 126 characters, a wider range than the
				// volume identifier at 30.
				if(volumeSetId.Length < 1 || volumeSetId.Length > 126)
				{
					return false;
				}
			}
			this.volumeSetId = volumeSetId;
			return true;
		}

		/// <summary>
		/// Volume.VolumeSetId取得
		/// </summary>
		/// <returns>ボリュームセット識別子</returns>
		public string GetVolumeSetId()						// Volume.VolumeSetId 取得
		{
			return volumeSetId;
		}
		
		/// <summary>
		/// Volume.applicationIdの設定
		/// </summary>
		/// <param name="applicationId">アプリケーション識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2008/08/15 visserd.dtd -> visserd.xsd
		public bool SetApplicationId( string applicationId )
		{
			if(applicationId!=null)
			{
				// Application and implementation identifiers share the 1 to 23 character range.
				if(applicationId.Length < 1 || applicationId.Length > 23)
				{
					return false;
				}
			}
			this.applicationId = applicationId;
			return true;
		}

		/// <summary>
		/// Volume.applicationId取得
		/// </summary>
		/// <returns>アプリケーション識別子</returns>
		public string GetApplicationID()						// Volume.applicationId 取得
		{
			return applicationId;
		}

		/// <summary>
		/// Volume.implementationIdの設定
		/// </summary>
		/// <param name="implementationId">実行識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2008/08/15 visserd.dtd -> visserd.xsd
		public bool SetImplementationId( string implementationId )
		{
			if(implementationId!=null)
			{
				if(implementationId.Length < 1 || implementationId.Length > 23)
				{
					return false;
				}
			}
			this.implementationId = implementationId;
			return true;
		}

		/// <summary>
		/// Volume.implementationId取得
		/// </summary>
		/// <returns>実行識別子</returns>
		public string GetImplementationId()						// Volume.implementationId 取得
		{
			return implementationId;
		}

		/// <summary>
		/// Volume.implementationUseの設定
		/// </summary>
		/// <param name="implementationUse">実行コメント</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetImplementationUse( string implementationUse )
		{
			if(implementationUse!=null)
			{
				// Implementation use allows 1 to 64 characters; null clears it.
				if(implementationUse.Length < 1 || implementationUse.Length > 64)
				{
					return false;
				}
			}
			this.implementationUse = implementationUse;
			return true;
		}

		/// <summary>
		/// Volume.implementationUse取得
		/// </summary>
		/// <returns>実行コメント</returns>
		public string GetImplementationUse()						// Volume.implementationUse 取得
		{
			return implementationUse;
		}

		/// <summary>
		/// Volume.SetLogicalVolumeIdの設定
		/// </summary>
		/// <param name="logicalVolumeId">論理ボリューム識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetLogicalVolumeId( string logicalVolumeId )
		{
			if(logicalVolumeId!=null)
			{
				// The logical volume identifier allows 1 to 126 characters, the same range as the
				// volume set identifier.
				if(logicalVolumeId.Length < 1 || logicalVolumeId.Length > 126)
				{
					return false;
				}
			}
			this.logicalVolumeId = logicalVolumeId;
			return true;
		}

		/// <summary>
		/// Volume.SetLogicalVolumeId取得
		/// </summary>
		/// <returns>論理ボリューム識別子</returns>
		public string GetLogicalVolumeId()						// Volume.logicalVolumeId 取得
		{
			return logicalVolumeId;
		}

		/// <summary>
		/// ファイルセット識別子の設定
		/// </summary>
		/// <param name="fileSetId">ファイルセット識別子</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		/// @date 2021/12/02 RTN_TS_XML.300 追加
		public bool SetFileSetId( string fileSetId )
		{
			if(fileSetId!=null)
			{
				// The file set identifier uses the same 1 to 30 range as the volume identifier.
				if(fileSetId.Length < 1 || fileSetId.Length > 30)
				{
					return false;
				}
			}
			this.fileSetId = fileSetId;
			return true;
		}

		/// <summary>
		/// ファイルセット識別子取得
		/// </summary>
		/// <returns>ファイルセット識別子</returns>
		/// @date 2021/12/02 RTN_TS_XML.300 追加
		public string GetFileSetId()						// Volume.fileSetId 取得
		{
			return fileSetId;
		}
	}
}
