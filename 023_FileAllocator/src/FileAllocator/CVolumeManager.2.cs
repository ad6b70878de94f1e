using System;

namespace FileAllocator
{
	public partial class CVolumeManager
	{
		/// <summary>
		/// Adds a file under the directory nDirId, in the same way AddDirectory adds a
		/// directory. An unknown directory gives null and nothing is added.
		/// </summary>
		public CAllocationFile AddFile(uint nDirId, uint nFileId, string pFilename, string pFilePath, string pImfFolder)
		{
			CAllocationFile pFile = null;
			CAllocationDirectory pParentDir = null;
			pParentDir = SearchDirectory(nDirId);
			if (pParentDir != null)
			{
				pFile = new CAllocationFile(nFileId, pFilename, pFilePath, pImfFolder, pParentDir);
				pParentDir.AddFile(pFile);
			}
			return pFile;
		}
	}
}
