using System;
using System.IO;
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// ファイル情報管理クラス (construction)
	/// </summary>
	public partial class CAllocationFile
	{
		/// <summary>
		/// コンストラクタ
		/// A file is of file type 2 (a directory is 1). The size is that of the file at
		/// pFilePath (0 when there is none there). A file given an IMF folder is a stream file
		/// and gets clip information holding that folder.
		/// </summary>
		public CAllocationFile( uint nFileId, string pFileName, string pFilePath, string pImfFolder, CBaseFile pParentDir )
			:base(( byte )2, nFileId, GetFileSize( pFilePath ), pFileName, pFilePath, Path.GetExtension( pFileName ))
		{
			m_nNumOfExtents = 0;
			m_byLayer = 0;
			m_bInterleaved = false;
			m_bLayerBreak = false;
			m_bBackUpFile = false;
			m_bAACSFile = false;
			m_bStreamFile = false;
			m_pExtents = new ArrayList();
			m_pParentDir = pParentDir;
			m_groupType = 0;

			if( pImfFolder != null ) {
				m_clipInfo = new CClipFileInfo();
				m_clipInfo.m_pImfFolder = pImfFolder;
			}
		}

		private static long GetFileSize( string pFilePath )
		{
			if( pFilePath == null || ! File.Exists( pFilePath ) ) {
				return 0;
			}
			return new FileInfo( pFilePath ).Length;
		}
	}
}
