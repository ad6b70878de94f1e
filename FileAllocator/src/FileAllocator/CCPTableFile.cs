using System;
using System.IO;
using System.Text;
using System.Collections;
using MuxBase;
using MuxCommon;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	/// The CP table of a Sony CMF disc (CPS Unit Key Table), one file per layer: the copy
	/// protection settings and, for every extent of a clip AV stream file on the layer, its CPS
	/// unit and physical sectors. All numbers are big-endian:
	///   0  Version, 4 ASCII bytes (zero padded)
	///   4  layer count, layer number, CP mode, BCA flag, region code (1 byte each), 3 reserved
	///  12  Unique ID, 16 ASCII bytes (zero padded)
	///  28  layer size (sectors), first PSN of the layer, sector count of the layer (4 each)
	///  40  number of CPS units on the layer (2), number of entries (2)
	///  44  entries of 12 bytes in PSN order: CPS unit number (2), 0x80 when encrypted else 0
	///      (1), reserved (1), start PSN (4), sector count (4)
	/// </summary>
	public class CCPTableFile : CBinFile
	{
		private const int VERSION_LENGTH = 4;
		private const int UNIQUE_ID_LENGTH = 16;

		private CAllocateThread		m_pAllocThread;
		private MuxDriveType		m_driveType;
		private uint				m_layerBreakFileID;
		private bool				m_layerBreakIsPTS;
		private uint				m_layerBreakLBN;
		private CContentHashTable	m_cht;
		private ArrayList			m_files;
		private string				m_version;
		private byte				m_bcaFlag;
		private byte				m_cpMode;
		private string				m_uniqueID;
		private byte				m_regionCode;
		private uint				m_sectorCount;
		private uint				m_offsetLSN;
		private uint				m_layerFAU;
		private byte				m_layerNo;
		private byte				m_layerCount;
		private uint				m_layerSize;

		public CCPTableFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_version = "";
			m_uniqueID = "";
			m_layerCount = 1;
		}

		/// <summary>
		/// Writes the table of layer LayerNo to the path set.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateFile()
		{
			ArrayList items = CreateItemList();
			ArrayList units = new ArrayList();
			CCPExtentItem item = null;
			bool bRet;

			m_pAllocThread.ProgressNoticeFile(m_layerNo, 0, 0, null);
			for(int i = 0; i < items.Count; i++)
			{
				item = items[i] as CCPExtentItem;
				if(units.Contains(item.file.CpsUnitNo) == false)
				{
					units.Add(item.file.CpsUnitNo);
				}
			}

			if(!OpenWrite(FileMode.OpenOrCreate, false))
			{
				return false;
			}
			bRet = Write(ToFixedBytes(m_version, VERSION_LENGTH));
			if(bRet) bRet = Write(m_layerCount);
			if(bRet) bRet = Write(m_layerNo);
			if(bRet) bRet = Write(m_cpMode);
			if(bRet) bRet = Write(m_bcaFlag);
			if(bRet) bRet = Write(m_regionCode);
			if(bRet) bRet = Write(new byte[3]);
			if(bRet) bRet = Write(ToFixedBytes(m_uniqueID, UNIQUE_ID_LENGTH));
			if(bRet) bRet = Write(m_layerSize);
			if(bRet) bRet = Write(m_layerFAU);
			if(bRet) bRet = Write(m_sectorCount);
			if(bRet) bRet = Write((ushort)units.Count);
			if(bRet) bRet = Write((ushort)items.Count);

			for(int i = 0; bRet && i < items.Count; i++)
			{
				item = items[i] as CCPExtentItem;
				bRet = Write(item.file.CpsUnitNo);
				if(bRet) bRet = Write(item.file.IsPlain ? (byte)0 : (byte)0x80);
				if(bRet) bRet = Write((byte)0);
				if(bRet) bRet = Write(LSN2PSN(item.LSN));
				if(bRet) bRet = Write(item.BlockCount);
				m_pAllocThread.ProgressNoticeFile(m_layerNo, (uint)(i + 1), (uint)items.Count, m_path);
				if(bRet && m_pAllocThread.IsAborted())
				{
					break;
				}
			}
			Close();
			return bRet;
		}

		/// <summary>
		/// The extents of the stream files that lie on this layer, in LSN order.
		/// </summary>
		private ArrayList CreateItemList()
		{
			ArrayList items = new ArrayList();
			ArrayList lsns = new ArrayList();
			CAllocationFile file = null;
			CExtent ext = null;
			CCPExtentItem item = null;

			for(int i = 0; i < m_files.Count; i++)
			{
				file = m_files[i] as CAllocationFile;
				if(file == null || file.IsStreamFile == false)
				{
					continue;
				}
				for(int n = 0; n < file.NumOfExtents; n++)
				{
					ext = file.GetExtent(n);
					if(ext.Layer != m_layerNo)
					{
						continue;
					}
					item = new CCPExtentItem();
					item.file = file;
					item.LSN = ext.LBN + 288;
					item.BlockCount = ext.ExtentSector;
					lsns.Add(item.LSN);
					items.Add(item);
				}
			}
			object[] keys = lsns.ToArray();
			object[] vals = items.ToArray();
			Array.Sort(keys, vals);
			return new ArrayList(vals);
		}

		/// <summary>
		/// A logical sector of the volume as a physical sector of this layer.
		/// </summary>
		private uint LSN2PSN(uint nLSN)
		{
			return nLSN - m_offsetLSN + m_layerFAU;
		}

		private static byte[] ToFixedBytes(string text, int length)
		{
			byte[] buf = new byte[length];
			if(text != null)
			{
				byte[] src = Encoding.ASCII.GetBytes(text);
				Array.Copy(src, buf, Math.Min(src.Length, length));
			}
			return buf;
		}

		public CAllocateThread AllocateThread
		{
			set{ m_pAllocThread = value; }
		}
		public MuxDriveType DriveType
		{
			set{ m_driveType = value; }
		}
		public uint LayerBreakFileID
		{
			set{ m_layerBreakFileID = value; }
		}
		public bool LayerBreakIsPTS
		{
			[param: MarshalAs(UnmanagedType.U1)]			set{ m_layerBreakIsPTS = value; }
		}
		public uint LayerBreakLBN
		{
			set{ m_layerBreakLBN = value; }
		}
		public CContentHashTable CHT
		{
			set{ m_cht = value; }
			get{ return m_cht; }
		}
		public ArrayList Files
		{
			set{ m_files = value; }
		}
		public string Version
		{
			set{ m_version = value; }
		}
		public byte BCAFlag
		{
			set{ m_bcaFlag = value; }
		}
		public byte CpMode
		{
			set{ m_cpMode = value; }
		}
		public string UniqueID
		{
			set{ m_uniqueID = value; }
		}
		public byte RegionCode
		{
			set{ m_regionCode = value; }
		}
		public uint SectorCount
		{
			set{ m_sectorCount = value; }
		}
		public uint OffsetLSN
		{
			set{ m_offsetLSN = value; }
		}
		public uint LayerFAU
		{
			set{ m_layerFAU = value; }
		}
		public byte LayerNo
		{
			set{ m_layerNo = value; }
		}
		public byte LayerCount
		{
			set{ m_layerCount = value; }
		}
		public uint LayerSize
		{
			set{ m_layerSize = value; }
		}
	}
}
