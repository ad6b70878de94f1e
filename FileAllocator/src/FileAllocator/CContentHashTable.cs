using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// The AACS content hash table: one file per layer, ContentHashNNN.tbl in \AACS (NNN the layer
	/// number, a copy in \AACS\DUPLICATE), holding one 8-byte hash value per hash unit (96 sectors)
	/// of the clip AV stream files on that layer, ordered by clip number. The values are hashes
	/// of the encrypted content, which does not exist at this stage, so they are written as zeros
	/// that give the table its final size. After allocation it also counts the hash units and clip
	/// files of each layer, which the Content Certificate takes over.
	/// </summary>
	public class CContentHashTable : CBinFile
	{
		private const uint SECTORS_PER_HASH_UNIT = 96;
		private const int HASH_VALUE_SIZE = 8;

		private CAllocator	m_allocator;
		private ArrayList	m_items;
		private uint		m_layerBreakFileID;
		private uint		m_layerBreakLBN;
		private uint		m_numOfHU_0;
		private uint		m_numOfHU_1;
		private uint		m_numOfClipFiles_0;
		private uint		m_numOfClipFiles_1;

		public CContentHashTable(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_allocator = null;
			m_items = new ArrayList();
			m_layerBreakFileID = 0;
			m_layerBreakLBN = 0;
			m_numOfHU_0 = 0;
			m_numOfHU_1 = 0;
			m_numOfClipFiles_0 = 0;
			m_numOfClipFiles_1 = 0;
		}

		/// <summary>
		/// The allocator whose file layout the table is made from when WriteFile runs.
		/// </summary>
		public void SetAllocator(CAllocator aloc)
		{
			m_allocator = aloc;
		}

		public uint TotalNumOfHU
		{
			get{ return m_numOfHU_0 + m_numOfHU_1; }
		}

		public uint NumOfHU_0
		{
			get{ return m_numOfHU_0; }
		}

		public uint NumOfHU_1
		{
			get{ return m_numOfHU_1; }
		}

		public uint NumOfClipFiles_0
		{
			get{ return m_numOfClipFiles_0; }
		}

		public uint NumOfClipFiles_1
		{
			get{ return m_numOfClipFiles_1; }
		}

		/// <summary>
		/// The LBN of the layer break; 0 on a single-layer disc.
		/// </summary>
		public uint LayerBreakLBN
		{
			get{ return m_layerBreakLBN; }
		}

		/// <summary>
		/// Counts the hash units and clips of each layer from the allocated extents and writes the
		/// table file of each layer (and its backup copy) found in the file list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool WriteFile()
		{
			ArrayList files = m_allocator.GetPhysicalFileList();
			CLayerBreak layerBreak = m_allocator.LayerBreak;
			if (layerBreak != null)
			{
				m_layerBreakFileID = layerBreak.LayerBreak_FileId;
				m_layerBreakLBN = layerBreak.LayerBreakPoint;
			}
			else
			{
				m_layerBreakFileID = 0;
				m_layerBreakLBN = 0;
			}

			CreateItems(files);
			// Clips are counted as the Content Certificate sizes its digest area, so the
			// layer-break file counts on both layers.
			m_numOfClipFiles_0 = (uint)Module.CountStreamFiles(files, m_layerBreakFileID, 0);
			m_numOfClipFiles_1 = (layerBreak != null) ? (uint)Module.CountStreamFiles(files, m_layerBreakFileID, 1) : 0U;

			byte numOfLayers = (layerBreak != null) ? (byte)2 : (byte)1;
			for (byte layerNo = 0; layerNo < numOfLayers; layerNo++)
			{
				string name = string.Format("ContentHash{0:D3}.tbl", layerNo);
				if (!WriteTable(FindAACSFile(files, name, false), layerNo))
				{
					return false;
				}

				if (!WriteTable(FindAACSFile(files, name, true), layerNo))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// One item per hash unit: each stream file's sectors on a layer make whole hash units,
		/// the last one rounded up.
		/// </summary>
		private void CreateItems(ArrayList files)
		{
			m_items.Clear();
			m_numOfHU_0 = 0;
			m_numOfHU_1 = 0;
			for (int i = 0; i < files.Count; i++)
			{
				CAllocationFile file = files[i] as CAllocationFile;
				if (file == null || !file.IsStreamFile)
				{
					continue;
				}

				uint[] sectors = new uint[2];
				for (int n = 0; n < file.NumOfExtents; n++)
				{
					CExtent ext = file.GetExtent(n);
					sectors[(ext.Layer == 0) ? 0 : 1] += ext.ExtentSector;
				}

				uint clipNo = GetClipNo(file.FileName);
				for (int layerNo = 0; layerNo < 2; layerNo++)
				{
					uint numOfHU = (sectors[layerNo] + SECTORS_PER_HASH_UNIT - 1) / SECTORS_PER_HASH_UNIT;
					for (uint u = 0; u < numOfHU; u++)
					{
						CContentHashItem item = new CContentHashItem();
						item.LayerNo = layerNo;
						item.ClipNo = clipNo;
						m_items.Add(item);
					}

					if (layerNo == 0)
					{
						m_numOfHU_0 += numOfHU;
					}
					else
					{
						m_numOfHU_1 += numOfHU;
					}
				}
			}

			m_items.Sort(new CContentHashTableCompare());
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool WriteTable(CAllocationFile file, byte layerNo)
		{
			if (file == null)
			{
				return true;
			}

			SetPath(file.FilePath);
			if (!OpenWrite(FileMode.OpenOrCreate, false))
			{
				return false;
			}

			byte[] hash = new byte[HASH_VALUE_SIZE];
			bool result = true;
			for (int i = 0; i < m_items.Count && result; i++)
			{
				CContentHashItem item = m_items[i] as CContentHashItem;
				if (item.LayerNo == layerNo)
				{
					result = Write(hash);
				}
			}

			Close();
			if (result)
			{
				result = ResetFileSize(file);
			}

			return result;
		}

		/// <summary>
		/// Gives the allocated file the length written, in one extent from its first LBN, as the
		/// Content Certificate does.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ResetFileSize(CAllocationFile file)
		{
			FileInfo fi = new FileInfo(file.FilePath);
			if (file.FileSize == fi.Length)
			{
				return true;
			}

			CExtent ext = file.GetExtent(0);
			if (ext == null)
			{
				string msg = string.Format("No sector is allocated to the file. {0}", file.FilePath);
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
				ThrowMuxErr((MuxStatusCode)2002, msg);
				return false;
			}

			file.FileSize = fi.Length;
			uint numSectors = (uint)((file.FileSize + 2047L) / 2048L);
			file.RemoveAllExtent();
			file.AddExtent(ext.Layer, ext.LBN, (uint)file.FileSize, numSectors);
			return true;
		}

		private CAllocationFile FindAACSFile(ArrayList files, string name, bool back)
		{
			for (int i = 0; i < files.Count; i++)
			{
				CBaseFile baseFile = files[i] as CBaseFile;
				if (baseFile.FileType == 2 && string.Compare(baseFile.FileName, name, true) == 0)
				{
					CAllocationFile aloc = baseFile as CAllocationFile;
					CAllocationDirectory dir = aloc.ParentDir as CAllocationDirectory;
					if (dir.IsAACSDirectory && dir.IsBackUpDirectory == back)
					{
						return aloc;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The clip number of a stream file name, e.g. 1 for 00001.m2ts; 0 when the name is no
		/// number.
		/// </summary>
		private static uint GetClipNo(string fileName)
		{
			uint clipNo;
			if (!UInt32.TryParse(Path.GetFileNameWithoutExtension(fileName), out clipNo))
			{
				return 0;
			}

			return clipNo;
		}
	}
}
