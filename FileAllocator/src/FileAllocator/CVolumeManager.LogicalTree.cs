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

		/// <summary>
		/// Works out the metadata file size in sectors from the logical tree, before any extent
		/// is known: the File Set Descriptor and its Terminating Descriptor, then per directory
		/// and file what CalcMetaDataSectors(ref, dir) counts. The size is rounded up to an ECC
		/// block and kept as MetadataFile and MetadataMirrorFile (the mirror is a copy). 0 when
		/// the tree can not be counted.
		/// </summary>
		public uint CalcMetaDataSectors()
		{
			uint nSectors = 2;
			if (!CalcMetaDataSectors(ref nSectors, m_pLogicalRoot))
			{
				return 0;
			}
			m_nMetadataFile = AdjustEccBlock(nSectors, false);
			m_nMetadataMirrorFile = m_nMetadataFile;
			return m_nMetadataFile;
		}

		/// <summary>
		/// As CalcMetaDataSectors, but counts the allocation extent descriptors from the extents
		/// the files have now (for the second pass when a file has more than 112 extents).
		/// </summary>
		public uint CalcMetaDataSectorsAED()
		{
			uint nSectors = 2;
			if (!CalcMetaDataSectorsAED(ref nSectors, m_pLogicalRoot))
			{
				return 0;
			}
			m_nMetadataFile = AdjustEccBlock(nSectors, false);
			m_nMetadataMirrorFile = m_nMetadataFile;
			return m_nMetadataFile;
		}
	}
}
