using System;

namespace FileAllocator
{
	/// <summary>
	/// ファイル情報管理クラス (path in the image)
	/// </summary>
	public partial class CAllocationFile
	{
		/// <summary>
		/// The path of this file in the image: its directory's path and its name, e.g.
		/// \BDMV\STREAM\00001.m2ts; a file in the root is \NAME, one without a directory just NAME.
		/// </summary>
		public string PathInImage {
			get {
				CAllocationDirectory parentDir = m_pParentDir as CAllocationDirectory;
				if( parentDir == null || parentDir.PathInImage == null ) {
					return FileName;
				}
				if( parentDir.PathInImage == "\\" ) {
					return "\\" + FileName;
				}
				return parentDir.PathInImage + "\\" + FileName;
			}
		}
	}
}
