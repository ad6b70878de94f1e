/*
 * Holds only the version string and schema file location for a movie playlist document. Both start
 * as null, and the setters store any value, null included, without checks.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// MoviePlayList用XMLファイル作成クラス
	/// </summary>
	public class MoviePlaylistFile
	{
		protected string          version;					//< chapterXMLファイルのVersion
		protected string          schemaFilePath;			//< ベースとなるXMLスキーマファイル

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MoviePlaylistFile()
		{
			version         = null;
			schemaFilePath  = null;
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
			// Stored as given; no path or existence check is made.
			this.schemaFilePath = schemaFilePath;
		}
	}
}
