using System;
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// Helpers of CAllocator that walk the logical tree or the physical file list.
	/// </summary>
	public static class RecursiveOperations
	{
		/// <summary>
		/// Adds to dataSize the bytes the file address map takes for every file under pParent:
		/// per file the name length (16 bits), the logical path as written by
		/// CAllocator.WriteFileAddrress, the extent count (16 bits) and 8 bytes per extent.
		/// </summary>
		public static void AddSize(ref uint dataSize, CVolumeManager pVolume, CAllocationDirectory pParent)
		{
			int i;
			CAllocationFile pFile = null;
			CAllocationDirectory pSubDir = null;
			string pFilename = null;

			if(pParent == null)
			{
				return;
			}
			for(i = 0 ; i < pParent.NumOfFilesAndDirectories ; i++)
			{
				pFile = pParent.GetDirectoryOrFile(i) as CAllocationFile;
				if(pFile != null)
				{
					pFilename = pVolume.GetLogicalFilePath(pFile);
					dataSize += sizeof(ushort);
					dataSize += (uint)pFilename.Length;
					dataSize += sizeof(ushort);
					dataSize += (uint)pFile.NumOfExtents * (sizeof(uint) * 2);
				}
				else
				{
					pSubDir = pParent.GetDirectoryOrFile(i) as CAllocationDirectory;
					if(pSubDir != null)
					{
						AddSize(ref dataSize, pVolume, pSubDir);
					}
				}
			}
		}

		/// <summary>
		/// True when nToID comes before nFromID in pFileList (a list of CAllocationFile in layout
		/// order). False when either is missing.
		/// </summary>
		public static bool IsReversedOrder(uint nFromID, uint nToID, ArrayList pFileList)
		{
			int i;
			CAllocationFile pFile = null;
			int nFromIdx = -1;
			int nToIdx = -1;

			for(i = 0 ; i < pFileList.Count ; i++)
			{
				pFile = pFileList[i] as CAllocationFile;
				if(pFile == null)
				{
					continue;
				}
				if(nFromIdx < 0 && pFile.FileId == nFromID)
				{
					nFromIdx = i;
				}
				if(nToIdx < 0 && pFile.FileId == nToID)
				{
					nToIdx = i;
				}
			}
			if(nFromIdx < 0 || nToIdx < 0)
			{
				return false;
			}
			return (nToIdx < nFromIdx);
		}

		/// <summary>
		/// Exchanges the two IDs.
		/// </summary>
		public static void SwapIDs(ref uint nID1, ref uint nID2)
		{
			uint nTemp = nID1;
			nID1 = nID2;
			nID2 = nTemp;
		}
	}
}
