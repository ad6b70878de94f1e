/*
 * Writes a per-sector binary table for one disc layer, with one fixed-size record for each of
 * SectorCount sectors starting at OffsetLSN. A record's first byte is 0x80 when its sector lies in
 * an extent of a non-plain stream file and bus encryption is on. CreateFile opens the output,
 * CreateExtentList gathers this layer's extents split at the layer-break file and LBN, and
 * WriteBlocks looks up each sector in that list.
 */
using System;
using System.IO;
using System.Collections;
using MuxBase;
using MuxCommon;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	public partial class CUCDFile : CBinFile
	{
		private CAllocateThread	m_pAllocThread = null;
		private MuxDriveType		m_driveType;
		private ushort			m_cmfType;

		private byte				m_layerNo;
		private uint				m_sectorCount;
		private uint				m_offsetLSN;		// 変更前LSN
		private bool				m_busEncryptionEnabled;
		private uint				m_layerBreakFileID;
		private bool				m_layerBreakIsPTS;
		private uint				m_layerBreakLBN;
		private ArrayList			m_files;
		private ArrayList			m_exts;

		[return: MarshalAs(UnmanagedType.U1)]		public virtual bool CreateFile()
		{
			// Progress is reset before opening, so AllocateThread must already be set.
			m_pAllocThread.ProgressNoticeFile(0, 0, 0, null);
			
			if(!OpenWrite(FileMode.OpenOrCreate, true))
			{
				return false;
			}
			CreateExtentList();

			bool retCode = WriteBlocks();

			Close();
			return retCode;
		}

		public override void Close()
		{
			m_exts.Clear();
			// On error the hash object's init mode is reset before the base close; the extent list
			// is emptied in every case.
			if(m_hash != null && m_pError.GetLastError() != 0)
			{
				m_hash.ResetInitMode();
			}
			base.Close();
		}

		public byte LayerNo
		{
			set{ m_layerNo = value; }
			get{ return m_layerNo; }
		}
		public uint SectorCount
		{
			set{ m_sectorCount = value; }
			get{ return m_sectorCount; }
		}
		public uint OffsetLSN
		{
			set{ m_offsetLSN = value; }
			get{ return m_offsetLSN; }
		}
		public uint LayerBreakFileID
		{
			set{ m_layerBreakFileID = value; }
		}
		
		public bool LayerBreakIsPTS
		{
			[param: MarshalAs(UnmanagedType.U1)]			set{ m_layerBreakIsPTS = value; }
			
			[return: MarshalAs(UnmanagedType.U1)]			get{ return m_layerBreakIsPTS; }
		}
		public uint LayerBreakLBN
		{
			set{ m_layerBreakLBN = value; }
			get{ return m_layerBreakLBN; }
		}

		public bool BusEncryptionEnabled
		{
			[param: MarshalAs(UnmanagedType.U1)]			set{ m_busEncryptionEnabled = value; }
			
			[return: MarshalAs(UnmanagedType.U1)]			get{ return m_busEncryptionEnabled; }
		}

		public ArrayList Files
		{
			set{ m_files = value; }
			get{ return m_files; }
		}

		public CAllocateThread AllocateThread
		{
			set{ m_pAllocThread = value; }
		}

		public MuxDriveType DriveType
		{
			set{ m_driveType = value; }
		}
		public ushort CMFType
		{
			set{ m_cmfType = value; }
		}

		private void CreateExtentList()
		{
			CBaseFile			file = null;

			m_exts.Clear();

			// Layer 0 takes non-directory files in list order up to the layer-break file. It adds
			// that file only when LayerBreakIsPTS is set, and then only its extents below
			// LayerBreakLBN.
			if(m_layerNo == 0)
			{
				for(int i=0; i<m_files.Count; ++i)
				{
					file = m_files[i] as CBaseFile;
					if(file.FileType == (byte)CBaseFile.FILE_CHARACTERISTICS.FILE_CHAR_DIRECTORY)
					{
						continue;
					}
					else if(m_layerBreakFileID == file.FileId)
					{
						if(m_layerBreakIsPTS)
						{
							CreateExtentItems(file as CAllocationFile);
						}
						break;
					}
					else
					{
						CreateExtentItems(file as CAllocationFile);
					}
				}
			}
			else
			{
				// Other layers skip files until the layer-break file and take it and every later
				// non-directory file. For a PTS break file, only extents from the first one at or
				// past LayerBreakLBN are kept.
				bool lcond = false;
				for(int i=0; i<m_files.Count; ++i)
				{
					file = m_files[i] as CBaseFile;
					if(file.FileType == (byte)CBaseFile.FILE_CHARACTERISTICS.FILE_CHAR_DIRECTORY)
					{
						continue;
					}
					else if(m_layerBreakFileID == file.FileId)
					{
						lcond = true;
					}
					if(lcond)
					{
						CreateExtentItems(file as CAllocationFile);
					}
				}
			}
		}

		private CCPExtentItem CreateExtentItem(CAllocationFile file, CExtent ex)
		{
			CCPExtentItem item = null;
			item = new CCPExtentItem();
			item.file = file;
			item.LSN = LBN2LSN(ex.LBN);
			item.BlockCount = ex.ExtentSector;

			return item;
		}

		[return: MarshalAs(UnmanagedType.U1)]		private bool WriteBlocks()
		{
			uint				i;
			byte[]				bom		= null;
			byte[]				zero	= null;
			bool				retCode = true;
			CCPExtentItem		item	= null;
			bool				encrypt;
			
			// BDCMF on BD9 uses 6-byte records, and every other combination uses 18 bytes.
			if( (m_cmfType == (ushort)CMFTYPE.BDCMF)
			 && (m_driveType == MuxDriveType.driveType_BD9) )
			{
				bom		= new byte[6];
				bom.Initialize();
				zero	= new byte[6];
				zero.Initialize();
			}
			else
			{
				bom		= new byte[18];
				bom.Initialize();
				zero	= new byte[18];
				zero.Initialize();
			}

			bom[0] = (byte)0x80;

			for(i=0; i<m_sectorCount; ++i)
			{
				encrypt = false;
				// Example: with OffsetLSN 0, an extent at LBN 100 of 32 sectors covers LSNs 388 to
				// 419, so sectors 388 to 419 match it.
				item = GetSectorExtentItem(i + m_offsetLSN);
				if(item != null)
				{
					if( m_busEncryptionEnabled
					 && item.file.IsStreamFile
					 && !item.file.IsPlain)
					{
						encrypt = true;
					}
				}
				if(encrypt)
				{
					retCode = Write(bom);
				}
				else
				{
					retCode = Write(zero);
				}
				if(!retCode)
				{
					break;
				}
				// Every 64 sectors, starting at sector 0, progress is reported and abort is
				// checked. An abort records STS_ALLOCATE_ABORTED and returns false.
				if(i % 0x40 == 0)
				{
					m_pAllocThread.ProgressNoticeFile(0, i, m_sectorCount, m_path);
					if(m_pAllocThread.IsAborted())
					{
						m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_ABORTED, this);
						SetErrorInfo(	MuxStatusCode.MUX_STS_ALLOCATE_ABORTED,
										m_pError.GetErrorList(),
										-1f,
										m_pError.GetErrorPath());
						retCode = false;
						break;
					}
				}
			}
			return retCode;
		}

		private void CreateExtentItems(CAllocationFile file)
		{
			CExtent			ex			= null;
			int				i, nExtents = file.NumOfExtents;

			if(m_layerBreakIsPTS && m_layerBreakFileID == file.FileId)
			{
				if(m_layerNo == 0)
				{
					for(i=0; i<nExtents; ++i)
					{
						ex = file.GetExtent(i);
						// Stops at the first extent at or past the break LBN, so any later extent
						// is not added.
						if(ex.LBN >= m_layerBreakLBN)
						{
							break;
						}
						m_exts.Add(CreateExtentItem(file, ex));
					}
				}
				else
				{
					bool lcond = false;
					for(i=0; i<nExtents; ++i)
					{
						ex = file.GetExtent(i);
						if(ex.LBN >= m_layerBreakLBN)
						{
							lcond = true;
						}
						// Once one extent reaches the break LBN, all later extents are kept even
						// if their LBN is lower.
						if(lcond)
						{
							m_exts.Add(CreateExtentItem(file, ex));
						}
					}
				}
			}
			else
			{
				for(i=0; i<nExtents; ++i)
				{
					ex = file.GetExtent(i);
					m_exts.Add(CreateExtentItem(file, ex));
				}
			}
		}

		/// <summary>
		/// Linear search in which the first extent whose LSN range holds the sector wins; null
		/// means no extent covers it.
		/// </summary>
		private CCPExtentItem GetSectorExtentItem(uint LSN)
		{
			CCPExtentItem item = null;

			item = null;
			for(int i=0; i<m_exts.Count; ++i)
			{
				item = m_exts[i] as CCPExtentItem;
				if(LSN >= item.LSN && LSN < item.LSN + item.BlockCount)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a fixed 288 to turn an LBN into an LSN; for example, LBN 100 becomes LSN 388.
		/// </summary>
		private uint LBN2LSN(uint nLBN)
		{
			return(nLBN + 288);
		}

		~CUCDFile()
		{
			GC.SuppressFinalize(this);
		}
	}
}
