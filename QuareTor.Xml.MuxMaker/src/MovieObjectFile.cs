/*
 * Holds the header values of a movie object file, which MovieObjectFileWriter.AddMovieObjectFile
 * writes as the root element and its first children. The writer requires the type indicator,
 * version number and version. The extension data start address is written only after its setter
 * has run, and the schema location is passed through to the root.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// MovieObject用XMLファイル作成クラス
	/// </summary>
	public class MovieObjectFile
	{
		protected string          typeIndicator;			//< "MOBJ"に固定
		protected string          versionNumber;			//< Version番号
		protected ulong           m_extensionDataStartAddress;
		protected bool            m_extensionDataStartAddressFlg;
		protected string          version;					//< chapterXMLファイルのVersion
		protected string          schemaFilePath;			//< ベースとなるXMLスキーマファイル
        
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MovieObjectFile()
		{
			// Defaults to "MOBJ", so callers need not set it.
			typeIndicator = "MOBJ";
			versionNumber   = null;
			version         = null;
			schemaFilePath  = null;
			m_extensionDataStartAddressFlg = false;
		}

		/// <summary>
		/// MovieObjectFile()の()[type_indicator]をsetする
		/// </summary>
		public bool SetTypeIndicator(string typeIndicator)
		{
			// Accepts null or exactly 4 characters; any other length returns false and keeps the
			// current value. Storing null makes the writer reject the file.
			bool ret = false;

			if (typeIndicator == null) {
				this.typeIndicator = null;
				ret = true;
			} else if (typeIndicator.Length == 4) {
				this.typeIndicator = typeIndicator;
				ret = true;
			}

			return ret;
		}

		public string GetTypeIndicator()
		{
			return typeIndicator;
		}

		/// <summary>
		/// MovieObjectFile()の()[version_number]をsetする
		/// </summary>
		public bool SetVersionNumber(string versionNumber)
		{
			// Any value, null included, is stored, and true is always returned.
			this.versionNumber = versionNumber;
			return true;
		}

		public string GetVersionNumber()
		{
			return versionNumber;
		}

		public void SetExtensionDataStartAddress(ulong extensionDataStartAddress)
		{
			m_extensionDataStartAddress = extensionDataStartAddress;
			// Setting address 0 still raises the flag, so 0 is written rather than skipped.
			m_extensionDataStartAddressFlg = true;
		}

		public ulong GetExtensionDataStartAddress()
		{
			return m_extensionDataStartAddress;
		}

		public bool IsExtensionDataStartAddressFlg()
		{
			return m_extensionDataStartAddressFlg;
		}

		/// <summary>
		/// 生成されるchapterXMLファイルのVersionをsetする
		/// </summary>
		/// <param name="version">Version</param>
		public void SetVersion(string version)
		{
			this.version = version;
		}

		public string GetVersion()
		{
			return version;
		}

		public string GetSchemaLocation()
		{
			return schemaFilePath;
		}

		public void SetSchemaLocation(string schemaFilePath)
		{
			this.schemaFilePath = schemaFilePath;
		}
	}
}
