/*
 * Plans the sector layout of a disc volume by keeping a tree of directories and files under a root
 * directory with id 0. It estimates how many 2048-byte sectors the metadata, file entries and UID
 * mapping data need. It turns those counts into start addresses, volume length and per-layer
 * lengths and address ranges. All layout queries read the same shared sector counters
 * (MetadataFile, UIDMappingDataFile, Files0, Files1, MetadataMirrorFile), so those should be set
 * first; CalcUIDMappingDataSectors and CalcTotalFileSector overwrite them with ECC-rounded values.
 * The drive type set through SetDriveType changes the data-zone size, the rounding and the layer
 * address arithmetic.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using MuxBase;

namespace FileAllocator
{
	public partial class CVolumeManager
	{
		/// <summary>
		/// The leading and trailing volume-structure areas both start at 288 sectors and every
		/// other sector counter starts at zero. The root is created with id 0, which
		/// SearchDirectory and GetLogicalFilePath treat as the root marker. The drive type stays at
		/// its enum default until SetDriveType is called.
		/// </summary>
		public CVolumeManager()
		{
			m_byNumOfLayers = 0x00;
			m_nVolumeStructure = 288;
			m_nMetadataFile = 0x00000000;
			m_nUIDMappingDataFile = 0x00000000;
			m_nFiles_0 = 0x00000000;
			m_nMetadataMirrorFile = 0x00000000;
			m_nFiles_1 = 0x00000000;
			m_nRserveVolumeStructure = 288;
			m_bRecordingDateValid = false;
			m_nMirrorLayerNo=0;
			m_pLogicalRoot = new CAllocationDirectory(0,null,null);

		}

		public byte NumOfLayers
		{
            get { return m_byNumOfLayers; }
            set { m_byNumOfLayers = value; }
        }

        public uint MetadataFile
        {
            get { return m_nMetadataFile; }
            set { m_nMetadataFile = value; }
        }

        public uint UIDMappingDataFile
        {
            get { return m_nUIDMappingDataFile; }
            set { m_nUIDMappingDataFile = value; }
        }

        public uint MetadataMirrorFile
        {
            get { return m_nMetadataMirrorFile; }
            set { m_nMetadataMirrorFile = value; }
        }

        public uint Files0
        {
            get { return m_nFiles_0; }
            set { m_nFiles_0 = value; }
        }

        public uint Files1
        {
            get { return m_nFiles_1; }
            set { m_nFiles_1 = value; }
        }

        public string VolumeID
        {
            get { return m_pVolumeId; }
            set { m_pVolumeId = value; }
        }

        public string VolumeSetID
        {
            get { return m_pVolumeSetId; }
            set { m_pVolumeSetId = value; }
        }	
		
		public string ApplicationID
        {
            get { return m_AppId; }
            set { m_AppId = value; }
        }

        public string ImplementationID
        {
            get { return m_ImpId; }
            set { m_ImpId = value; }
        }

        public string ImplementationUse
        {
            get { return m_ImpUse; }
            set { m_ImpUse = value; }
        }

        public string LogicalVolumeID
        {
            get { return m_pLogicalId; }
            set { m_pLogicalId = value; }
        }

        public string FileSetID
        {
            get { return m_pFileSetId; }
            set { m_pFileSetId = value; }
        }

        public byte MirrorLayerNo
        {
            get { return m_nMirrorLayerNo; }
            set { m_nMirrorLayerNo  = value; }
        }

        /// <summary>
        /// Setting a date also marks it valid; IsRecordingDateValid can clear that flag later
        /// without changing the stored date.
        /// </summary>
        public System.DateTime RecordingDate
        {
            get { return m_dRecordingDate; }
            set 
			{ 
				m_dRecordingDate = value;
				m_bRecordingDateValid = true;
			}
        }

        public bool IsRecordingDateValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bRecordingDateValid; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bRecordingDateValid = value; }
        }

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
		}

		public CAllocationDirectory GetLogicalRootDirectory()
		{
			return m_pLogicalRoot;
		}

		/// <summary>
		/// The count comes from the root directory's NumOfAllFiles and is cast to uint.
		/// </summary>
		public uint GetNumOfAllFiles()
		{
			return ((uint)m_pLogicalRoot.NumOfAllFiles);
		}

		/// <summary>
		/// The parent is looked up by id, where 0 selects the root, and null is returned when it is
		/// not in the tree. Ids are not checked for duplicates, so a later lookup returns whichever
		/// match the depth-first search reaches first.
		/// </summary>
		public CAllocationDirectory AddDirectory(uint nParentDirId, uint nDirId, string pFilename)
		{
			CAllocationDirectory pDirectory = null;
			CAllocationDirectory pParentDir = null;
			pDirectory = null;
			pParentDir = SearchDirectory(nParentDirId);
			if (pParentDir != null)
			{
				pDirectory = new CAllocationDirectory(nDirId, pFilename, pParentDir);
				if (pDirectory == null)
				{
					return null;
				}
				else
				{
					pParentDir.AddDirectory(pDirectory);
				}
				return pDirectory;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Finds the file anywhere in the tree and hands the extent to it; returns false only when
		/// no file has that id, otherwise the file's own result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AddExtent(uint nFileId, byte byLayer, uint nLBN ,uint nLength, uint nSectors)
		{
			CAllocationFile pFile = null;
			pFile = SearchFile(nFileId, m_pLogicalRoot);
			if (pFile != null)
			{
				return pFile.AddExtent(byLayer, nLBN, nLength, nSectors);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Adds to nSectors rather than resetting it, so the caller chooses the starting value. Per
		/// directory it counts one sector for the directory itself and one per file, plus extra
		/// extent sectors estimated from the file size. It then recurses into subdirectories and
		/// finally adds the directory's FID bytes rounded up to whole 2048-byte sectors. Returns
		/// false on a null directory or when the counted children disagree with NumOfFiles or
		/// NumOfDirectories, leaving nSectors partly updated.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CalcMetaDataSectors(ref uint nSectors, CAllocationDirectory pParent)
		{
			int i;
					
					
			uint nLength;
			uint nFidLength;
			uint nMaxExtentLength;
			uint nExtents;
			uint nTempLength;
			int j;
			CBaseFile pAlloc = null;
			CBaseFile pAlloc1 = null;

			if (pParent == null)
			{
				return false;
			}

			// AED
			nSectors++;

			// parent directory fid size
			nLength = 38;

			// Count child directory-file
			j=0;
			i=0;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pAlloc = pParent.GetDirectoryOrFile(i);
				if (pAlloc.FileType == AllocationFileType.FILE_TYPE_FILE)
				{
					nLength += GetFIDLength(pAlloc.FileName);
					nSectors++;
					// The comparison is case-sensitive, so a name ending in ".M2TS" falls into the
					// first branch with the larger limit.
					if (0 != (String.Compare(pAlloc.FileExt, ".m2ts")))
					{
						nMaxExtentLength = (uint)((1024*1024*1024)-2048);
						
					}
					else
					{
					
						nMaxExtentLength= (uint)((1024*1024*1024)-(1024*64));

					}
					
					// Extents per file are estimated from the file size: each extent holds at most
					// nMaxExtentLength bytes, rounded up. A 3 GiB non-.m2ts file needs 4 extents.
					nExtents=(uint)(pAlloc.FileSize/nMaxExtentLength);
					nTempLength= 0;
					if(pAlloc.FileSize%nMaxExtentLength != 0)
					{
						nExtents+=1;
					}
					// The first 112 extents need no extra sector, and each further block of up to
					// 124 extents adds one: 300 extents gives (188+123)/124 = 2.
					if(nExtents > 112)
					{
						nTempLength	=(((nExtents - 112)+123)/124);						
					}

					nSectors+=nTempLength;
					
				
					j++;
				}
			}

			// A mismatch means the child list and the directory's file count disagree, so the
			// estimate is abandoned.
			if (j != pParent.NumOfFiles)
			{
				return false;
			}

			// Calc child Directory metadata size
			j = 0;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pAlloc1 = pParent.GetDirectoryOrFile(i);
				if (pAlloc1.FileType == AllocationFileType.FILE_TYPE_DIR)
				{
					nLength += GetFIDLength(pAlloc1.FileName);
					// The subdirectory's sectors accumulate into the same counter, and its FID is
					// counted in this directory's FID bytes.
					if (!CalcMetaDataSectors(ref nSectors, (CAllocationDirectory)(pAlloc1)))
					{
						return false;
					}
					j++;
				}
			}

			if (j != pParent.NumOfDirectories)
			{
				return false;
			}

			// length of FIDs
			nFidLength = (uint)(nLength/2048);
			if (nLength%2048 != 0)
			{
				nFidLength++;
			}
			nSectors += nFidLength;

			return true;
		}

		/// <summary>
		/// Same walk as CalcMetaDataSectors, but each file's extra sectors come from its recorded
		/// NumOfExtents instead of an estimate from its size. 112 extents adds nothing, and 113
		/// adds (1+123)/124 = 1.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CalcMetaDataSectorsAED(ref uint nSectors, CAllocationDirectory pParent)
		{
			int i;
			uint nLength;
			uint nFidLength;
			uint nExtentBlock;
			uint nTempLength;
			int j;
			CBaseFile pAlloc = null;
			CAllocationFile pFile = null;
			CBaseFile pAlloc1 = null;

			pFile = null;
			pAlloc = null;
			nExtentBlock = 0;
			if (pParent == null)
			{
				return false;
			}
			// AED
			nSectors++;

			// parent directory fid size
			nLength = 38;
			// Count child directory-file
			j=0;
			i=0;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pAlloc = pParent.GetDirectoryOrFile(i);
				if (pAlloc.FileType == AllocationFileType.FILE_TYPE_FILE)
				{
					nExtentBlock =0;
					pFile = (CAllocationFile)(pAlloc);
					nLength += GetFIDLength(pFile.FileName);
					nSectors++;
					if (pFile.NumOfExtents > 112)
					{
						nTempLength = (uint)(((pFile.NumOfExtents - 112 )+ 123) / 124);
						nExtentBlock = nTempLength;
					}

					nSectors += nExtentBlock;
					j++;
				}
			}

			if (j != pParent.NumOfFiles)
			{
				return false;
			}

			// Calc child Directory metadata size
			j = 0;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pAlloc1 = pParent.GetDirectoryOrFile(i);
				if (pAlloc1.FileType == AllocationFileType.FILE_TYPE_DIR)
				{
					nLength += GetFIDLength(pAlloc1.FileName);
					if (!CalcMetaDataSectorsAED(ref nSectors, (CAllocationDirectory)(pAlloc1)))
					{
						return false;
					}
					j++;
				}
			}
			
			if (j != pParent.NumOfDirectories)
			{
				return false;
			}

			// length of FIDs
			nFidLength = (uint)(nLength/2048);
			if (nLength%2048 != 0)
			{
				nFidLength++;
			}
			nSectors += nFidLength;

			return true;
		}

		/// <summary>
		/// Rounds the mapping bytes up to 2048-byte sectors, then up to a multiple of 32. Stores
		/// the result in UIDMappingDataFile, which GetFileStartLBN and the layout sums read: 1648
		/// bytes gives 1 sector, then 32.
		/// </summary>
		public uint CalcUIDMappingDataSectors()
		{
			uint nSize;
			// calc 2kB logical sector
			nSize = GetUIDMappingDataBytes();
			m_nUIDMappingDataFile = nSize/2048;
			if (((nSize) % 2048) != 0)
			{
				m_nUIDMappingDataFile++;
			}
			
			// Ecc Block
			m_nUIDMappingDataFile = AdjustEccBlock(m_nUIDMappingDataFile, false);

			return m_nUIDMappingDataFile;
		}

		/// <summary>
		/// 48 bytes plus 16 per file or directory anywhere in the tree: 100 entries gives 48 + 1600
		/// = 1648.
		/// </summary>
		public uint GetUIDMappingDataBytes()
		{
			uint Intifier = 48;
		
			// for all File and Directory in Player Data Zone; 
			Intifier += (uint)m_pLogicalRoot.NumOfAllFilesAndDirectories * 16;

			// total
			uint Size;
			Size = (Intifier);
			return Size;
		}

		/// <summary>
		/// Rounds the chosen layer's file-sector counter up to a multiple of 32 in place and
		/// returns it. Layer 0 selects Files0, and any other value selects Files1.
		/// </summary>
		public uint CalcTotalFileSector(byte byLayer)
		{
			uint nSectorSize = 0;
			
			if (byLayer == 0)
			{
				m_nFiles_0 = AdjustEccBlock(m_nFiles_0, false);
				nSectorSize = m_nFiles_0;
			}
			else
			{
				m_nFiles_1 = AdjustEccBlock(m_nFiles_1, false);
				nSectorSize = m_nFiles_1;
			}
			return nSectorSize;
		}

		/// <summary>
		/// Builds a backslash-separated path from the file up to, but not including, the root, such
		/// as "\BDMV\INDEX.BDMV". Returns null for a null file or an unnamed ancestor.
		/// </summary>
		public string GetLogicalFilePath(CAllocationFile pFile)
		{
			CBaseFile pParent = null;
			string pString = null;
			pParent = null;
			if (pFile == null)
			{
				return null;
			}
			pString = String.Copy(pFile.FileName);
			pString = pString.Insert(0, @"\");
			pParent = pFile.ParentDir;
			// Reaching the root (id 0) or an ancestor with no parent ends the walk.
			while (pParent != null && pParent.FileId != 0)		// Root Directory
			{
				if (pParent.FileName == null)
				{
					return null;
				}
				pString = pString.Insert(0, pParent.FileName);
				pString = pString.Insert(0, @"\");
				if (pParent.FileType == AllocationFileType.FILE_TYPE_DIR)
				{
					pParent = ((CAllocationDirectory)(pParent)).ParentDir;
				}
				else
				{
					pParent = ((CAllocationFile)(pParent)).ParentDir;
				}
			}

			return pString;
		}

		
		/// <summary>
		/// Depth-first and in child order: a file is compared as it is met, and a subdirectory is
		/// searched fully before its later siblings. Returns the first file with the id, or null.
		/// </summary>
		private CAllocationFile SearchFile(uint nFileId, CAllocationDirectory pParent)
		{
			CAllocationFile pFile = null;
			int i;
			CAllocationDirectory pDir = null;
			pDir = null;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pFile = pParent.GetDirectoryOrFile(i) as CAllocationFile;
				if (pFile != null)
				{
					if (pFile.FileId == nFileId)
					{
						return pFile;
					}
				}
				else
				{
					pDir = pParent.GetDirectoryOrFile(i) as CAllocationDirectory;
					if (pDir != null)
					{
						pFile = SearchFile(nFileId, pDir);
						if (pFile != null)
						{
							return pFile;
						}
					}
				}
			}
			return null;
		}

		public CAllocationFile SearchFile(uint nFileId)
		{
			return (SearchFile(nFileId, m_pLogicalRoot));
		}

		/// <summary>
		/// Appends the ids of all files below pParent as decimal strings, skipping directories
		/// themselves. The returned count is IDs.Count, so it includes entries the list already
		/// held.
		/// </summary>
		private int GetLogicalFileIDs(ArrayList IDs, CAllocationDirectory pParent)
		{
			CBaseFile pFileAndDirectory = null;
			for (int i = 0; i < pParent.NumOfFilesAndDirectories; ++i)
			{
				pFileAndDirectory = pParent.GetDirectoryOrFile(i);
				if (pFileAndDirectory != null)
				{
					if (pFileAndDirectory.FileType == AllocationFileType.FILE_TYPE_FILE)
					{
						IDs.Add(Convert.ToString(pFileAndDirectory.FileId));
					}
					else
					{
						GetLogicalFileIDs(IDs, (CAllocationDirectory)pFileAndDirectory);
					}
				}
			}

			return IDs.Count;
		}

		public int GetLogicalFileIDs(ArrayList IDs)
		{
			return GetLogicalFileIDs(IDs, m_pLogicalRoot);
		}

		/// <summary>
		/// Files start after the metadata file, a 32-sector gap and the UID mapping data: metadata
		/// 64 and mapping 32 gives 128.
		/// </summary>
		public uint GetFileStartLBN()
		{
			uint nLBN = 0;

			nLBN = m_nMetadataFile + 32 + m_nUIDMappingDataFile;
			return nLBN;
		}

		public uint GetUIDMappingDataStartLBN()
		{
			uint nLBN = 0;

			nLBN = m_nMetadataFile + 32;
			return nLBN;
		}

		/// <summary>
		/// The partition span plus the 288-sector areas before and after it.
		/// </summary>
		public uint GetVolumeSpaceLength()
		{
			// Dummy Volume Structure
			// Volume Space Length
			return (m_nVolumeStructure + GetLogicalVolumeSpaceLength() + m_nRserveVolumeStructure) ;
		}

		public uint GetLogicalVolumeSpaceLength()
		{
			// Main UDF metadata file (32LSN)
			// Main UDF metadata file length
			// Player-data-zone UID mapping file
			// Player-data-zone UID mapping file length
			// File System Structure 
			// Metadata Mirror file (32LSN)
			// Reserve UDF metadata file length (32LSN)
			// Metadata File 2 ///////don't align

			return (m_nMetadataFile + 32 + m_nUIDMappingDataFile + m_nFiles_0
				+ 32	//Metadata Mirror File
				+ m_nMetadataMirrorFile
				+ m_nFiles_1);
		}

		/// <summary>
		/// Layer 0 holds the leading volume structure, the 32-sector gap, metadata, UID mapping and
		/// Files0. A single-layer disc also gets the mirror, its 32-sector gap and the reserve
		/// structure. With two layers, the mirror is counted on the layer named by MirrorLayerNo,
		/// and layer 1 always carries Files1 and the reserve structure.
		/// </summary>
		public uint GetLayerLength(byte byLayer)
		{
			uint nLJ = 0;
			if (byLayer == 0)
			{
				nLJ = m_nVolumeStructure + 32 + m_nMetadataFile + m_nUIDMappingDataFile + m_nFiles_0;

				if(m_byNumOfLayers == 1)
				{
					nLJ+=m_nMetadataMirrorFile+32;
					nLJ+=m_nRserveVolumeStructure;
				}
				else
				{
					if (m_nMirrorLayerNo == 0)
					{
						// Metadata Mirror File
						nLJ += m_nMetadataMirrorFile+32;
					}
				}
			}
			else
			{
				nLJ = m_nFiles_1 + m_nRserveVolumeStructure;
				if (m_nMirrorLayerNo ==1)
				{
					// Metadata Mirror File
					nLJ += m_nMetadataMirrorFile+32;
				}


			}

			return nLJ;
		}

		/// <summary>
		/// Layer 0 starts at the data-zone size. Layer 1 is derived from the bitwise complement of
		/// layer 0's last address, and for DVD every result is kept to 24 bits.
		/// </summary>
		public uint GetLayerFAU(byte byLayer)
		{
			uint nFau = 0;
			if (byLayer == 0)
			{
				nFau = GetDataZoneSize();
			}
			else
			{
				if(m_driveType != MuxDriveType.DRIVE_TYPE_DVD)
				{
					// Example for a non-DVD drive with layer-0 LAU 0x00100FFE: 0x00100FFE +
					// 0xFE000001 = 0xFE100FFF, whose complement is 0x01EFF000.
					nFau = (~(GetLayerLAU(0)+0xFE000001));
				}
				else
				{
					// Example for DVD with layer-0 LAU 0x0003FFFF: the complement 0xFFFC0000
					// masked to 24 bits gives 0x00FC0000.
					nFau = (~GetLayerLAU(0));
				}
			}

			if(m_driveType == MuxDriveType.DRIVE_TYPE_DVD)
				nFau &= 0x00ffffff;	//MAX 24bit
			
			return nFau;
		}

		/// <summary>
		/// Layer 0 ends at its length plus the data-zone size, less 2 (non-DVD) or 1 (DVD). Layer 1
		/// ends at its FAU plus its length less 1. That calls GetLayerLAU(0) through GetLayerFAU,
		/// which does not call back into layer 1.
		/// </summary>
		public uint GetLayerLAU(byte byLayer)
		{
			uint nLau = 0;
			if (byLayer == 0)
			{
				if(m_driveType != MuxDriveType.DRIVE_TYPE_DVD)
				{
					nLau = (GetLayerLength(0) + GetDataZoneSize()-2);
				}
				else
				{
					nLau = (GetLayerLength(0) + GetDataZoneSize()-1);
				}
			}
			else
			{
				nLau = (GetLayerFAU(1) + GetLayerLength(1) - 1);
			}

			if(m_driveType == MuxDriveType.DRIVE_TYPE_DVD)
				nLau &= 0x00ffffff;

			return nLau;
		}

		public uint GetDataZoneSize()
		{
			if(m_driveType != MuxDriveType.DRIVE_TYPE_DVD)
			{
				return 0x00100000;
			}
			else
			{
				return 0x00030000;	//DVD
			}
		}

		/// <summary>
		/// Rounds up to a multiple of 32, or 16 when driveTypeOn is set and the drive is DVD: 33
		/// becomes 64 (or 48), and 0 stays 0.
		/// </summary>
		public uint AdjustEccBlock(uint nLBN, [MarshalAs(UnmanagedType.U1)] bool driveTypeOn )
		{
			uint u;

			if(driveTypeOn)
			{
				if(m_driveType != MuxDriveType.DRIVE_TYPE_DVD)
				{
					u = ((nLBN+31)/32)*32;
				}
				else
				{
					u = ((nLBN+15)/16)*16;
				}
			}
			else
			{
				u = ((nLBN+31)/32)*32;
			}


			return u;
		}

		/// <summary>
		/// LBNs count from the end of the leading 288-sector volume structure, so LBN 0 maps to LSN
		/// 288.
		/// </summary>
		public uint ConvertLBNToLSN(uint nLBN)
		{
			return (nLBN+m_nVolumeStructure);
		}

		/// <summary>
		/// Identifier bytes plus 38, rounded up to a multiple of 4: a 10-character name gives 11 +
		/// 38 = 49, then 52.
		/// </summary>
		public uint GetFIDLength(string pName)
		{
			uint nFIDLength;
			nFIDLength = GetLengthofFileIdentifier(pName) + 38;
			nFIDLength = ((nFIDLength+3)/4)*4;
			return nFIDLength;
		}

		/// <summary>
		/// Writes the CPS fields onto the file with that id and returns it, or returns null without
		/// changes when no file matches.
		/// </summary>
		public CAllocationFile SetCPSFileInfo(uint fileID, ushort cpsUnitNo, byte skbNo, byte segNo, byte valNo, [MarshalAs(UnmanagedType.U1)] bool isPlain)
		{
			CAllocationFile pFile = null;
			pFile = SearchFile(fileID);
			if (pFile == null)
			{
				return null;
			}
			pFile.CpsUnitNo = cpsUnitNo;
			pFile.CpsSkbNo = skbNo;
			pFile.CpsSegNo = segNo;
			pFile.CpsValNo = valNo;
			pFile.IsPlain = isPlain;
			return pFile;
		}

		/// <summary>
		/// Returns the largest id of any file or directory below parent, recursing through
		/// subdirectories; null selects the root. A directory with no children gives 0.
		/// </summary>
		public uint GetMaxFileID(CAllocationDirectory parent)
		{
			CBaseFile pChild;
			uint nMaxFileId;
			nMaxFileId = (uint)0;
			pChild = null;
			if (parent == null)
			{
				parent = m_pLogicalRoot;
			}
			int numTotal = parent.NumOfFilesAndDirectories;
			uint childMaxFileId;
			for (int i = 0; i != numTotal; ++i)
			{
				pChild = parent.GetDirectoryOrFile(i);
				if (nMaxFileId < pChild.FileId)
				{
					nMaxFileId = pChild.FileId;
				}
				if (pChild.FileType == AllocationFileType.FILE_TYPE_DIR)
				{
					childMaxFileId = GetMaxFileID((CAllocationDirectory)pChild);
					if (nMaxFileId < childMaxFileId)
					{
						nMaxFileId = childMaxFileId;
					}
				}
			}
			return nMaxFileId;
		}
		
		/// <summary>
		/// Depth-first search for the first directory flagged as an AACS directory whose backup
		/// flag equals bBack. A non-matching directory is searched before its later siblings.
		/// Returns 0 when none is found.
		/// </summary>
		public uint GetAACSFolderID(CAllocationDirectory parent, [MarshalAs(UnmanagedType.U1)] bool bBack)
		{
			uint UIDNum = new uint();
			CAllocationDirectory pChild;
			pChild = null;
			if (parent == null)
			{
				parent = m_pLogicalRoot;
			}

			for(int i = 0; i < parent.NumOfFilesAndDirectories; i++)
			{
				CBaseFile pAlloc = parent.GetDirectoryOrFile(i);
			
				if(pAlloc.FileType == AllocationFileType.FILE_TYPE_DIR)
				{
					pChild = (CAllocationDirectory)pAlloc;
					if(pChild.IsAACSDirectory && (pChild.IsBackUpDirectory == bBack))
					{
						UIDNum = pChild.FileId;
						break;
					}
					else
					{
						UIDNum = GetAACSFolderID(pChild, bBack);
						if(UIDNum != 0)
							break;
					}
				}
			}
			
			return UIDNum;
		}


		/// <summary>
		/// Rounds up to a multiple of 96: 100 becomes 192, and 96 stays 96.
		/// </summary>
		public uint AdjustHashBlock(uint nLBN)
		{
			uint u = ((nLBN+95)/96)*96;
			
			return u;
		}

		/// <summary>
		/// Searches only directories, depth-first, and descends only into children that have
		/// subdirectories.
		/// </summary>
		private CAllocationDirectory SearchDirectory(uint nDirId, CAllocationDirectory pParent)
		{
			CAllocationDirectory pChild = null;
			int i;
			for(i = 0; i < pParent.NumOfFilesAndDirectories; i++)
			{
				pChild = (pParent.GetDirectoryOrFile(i) as CAllocationDirectory);
				if (pChild != null)
				{
					// The assignment inside the condition replaces pChild with the nested result.
					// So the return below yields either the matching child or a match found
					// deeper, and a null nested result just moves on to the next sibling.
					if ((pChild.FileId != nDirId) && 
						(pChild.NumOfDirectories == 0 || (pChild = SearchDirectory(nDirId, pChild)) == null))
						continue;
					return pChild;
				}
			}
			return null;
		}

		/// <summary>
		/// Id 0 is answered directly with the root, because the recursive search only compares the
		/// root's children.
		/// </summary>
		private CAllocationDirectory SearchDirectory(uint nDirId)
		{
			if (nDirId == 0)
			{
				return m_pLogicalRoot;
			}
			return SearchDirectory(nDirId, m_pLogicalRoot);
		}

		/// <summary>
		/// An empty name gives 0; otherwise one byte is added to the character count, and the total
		/// is capped at 255.
		/// </summary>
		private uint GetLengthofFileIdentifier(string pFileIdentifier)
		{
			uint length;
			length = (uint)pFileIdentifier.Length;
			if (length == 0)
			{
				return 0;
			}
			length++;
			if (length > 255)
			{
				length = 255;
			}
			return length;
		}

		private CErrorDetail m_pError;
		private byte m_byNumOfLayers;
		/// <summary>
		/// Sectors of the leading volume structure, added by ConvertLBNToLSN, GetVolumeSpaceLength
		/// and the layer 0 length.
		/// </summary>
		private uint m_nVolumeStructure;
		private uint m_nMetadataFile;
		private uint m_nUIDMappingDataFile;
		private uint m_nFiles_0;
		private uint m_nMetadataMirrorFile;
		private uint m_nFiles_1;
		/// <summary>
		/// Sectors of the trailing volume structure, counted in the total volume length and the
		/// last layer's length.
		/// </summary>
		private uint m_nRserveVolumeStructure;
		private string m_pVolumeId;
		private string m_pVolumeSetId;
		private string m_AppId;
		private string m_ImpId;
		private string m_ImpUse;
		private string m_pLogicalId;
		private string m_pFileSetId;
		private System.DateTime m_dRecordingDate;
		private bool m_bRecordingDateValid;
		private byte m_nMirrorLayerNo;
		/// <summary>
		/// Root of the allocation tree, created with id 0 in the constructor and never replaced by
		/// the code here.
		/// </summary>
		private CAllocationDirectory m_pLogicalRoot;
		private MuxDriveType m_driveType;
	}
}
