using System;
using System.IO;
using System.Runtime.InteropServices;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// レイヤーブレイク情報
	/// Where layer 0 ends. With LayerOver false the break comes before the file LayerBreak_FileId
	/// (CAllocator.CalcLayerBreakLBN places it); with LayerOver true it comes inside that stream
	/// file, at the GOP start nearest to the given PTS (45 kHz units, as Layer_break_PTS) within
	/// the permission range. LayerBreakPoint is the first LBN of layer 1 once it is placed.
	/// </summary>
	public class CLayerBreak : CMuxBase
	{
		private CAllocationFile		m_pFile;			// レイヤーブレイク対象ファイル
		private uint				m_nFileId;			// ファイルID
		private uint				m_nStcId;			// STC ID
		private uint				m_nPts;				// PTS (45kHz)
		private uint				m_nRange;			// 許容範囲 (45kHz)
		private uint				m_nLayerBreakPoint;	// レイヤー1の先頭LBN
		private bool				m_bMirrorSpec;
		private bool				m_bLayerOver;
		private CVolumeManager		m_pVolume;
		private CErrorDetail		m_pError;
		private MuxDriveType		m_driveType;

		public CLayerBreak(CAllocationFile pFile, uint nFileId, uint nStcId, uint nPts, ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_pFile = pFile;
			m_nFileId = nFileId;
			m_nStcId = nStcId;
			m_nPts = nPts;
			m_nRange = 0;
			m_nLayerBreakPoint = 0;
			m_bMirrorSpec = false;
			m_bLayerOver = false;
		}

		public void SetVolumeManager(CVolumeManager pVolume)
		{
			m_pVolume = pVolume;
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		/// <summary>
		/// PTSの許容範囲 (Permission_scope)
		/// </summary>
		public void SetRange(uint nRange)
		{
			m_nRange = nRange;
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
		}

		/// <summary>
		/// Byte offset in the layer break file where layer 1 begins: the start of the aligned
		/// unit (6144 bytes) holding the first packet of the GOP chosen from the video CPI of
		/// SSQ(stc_id). -1 with the error set when no GOP start lies within the range.
		/// </summary>
		public long GetBreakOffset()
		{
			string strMsg = null;
			string strImf = m_pFile.ImfFolder;
			string strCpiName = null;
			IMFData_CPI cpi = new IMFData_CPI();
			bool bFound = false;
			ulong nBestDiff = 0;
			uint nBestSPN = 0;
			CIMF_cpi pIMF = null;
			long nOffset;

			if(strImf == null)
			{
				return SetBreakError("TS_Intermediatefile_dir is not specified.");
			}
			try
			{
				// cpi.list: one line per PID, "PID(hex) stream_coding_type(hex) \"file name\""
				string strList = string.Format(@"{0}/SSQ{1}/CPI/cpi.list", strImf, m_nStcId);
				foreach(string strLine in File.ReadAllLines(strList))
				{
					string[] items = strLine.Split(new char[] { '"' });
					string[] head = items[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if(items.Length < 2 || head.Length < 2)
					{
						continue;
					}
					byte byType = Convert.ToByte(head[1], 16);
					// MPEG-2, AVC, VC-1
					if(byType == 0x02 || byType == 0x1B || byType == 0xEA)
					{
						strCpiName = items[1];
						break;
					}
				}
				if(strCpiName == null)
				{
					return SetBreakError(string.Format("No video CPI for the layer break is found. {0}", strList));
				}

				pIMF = new CIMF_cpi(strImf, (byte)m_nStcId);
				if(pIMF.Open((byte)m_nStcId, strCpiName) == false)
				{
					return SetBreakError(string.Format("Failed in opening the CPI file. {0}", strCpiName));
				}
				while(pIMF.ReadRecord(ref cpi))
				{
					if(cpi.bIsStartGop == false)
					{
						continue;
					}
					ulong nPts = cpi.uiPTS >> 1;
					ulong nDiff = (nPts > m_nPts) ? (nPts - m_nPts) : (m_nPts - nPts);
					if(nDiff <= m_nRange && (bFound == false || nDiff < nBestDiff))
					{
						bFound = true;
						nBestDiff = nDiff;
						nBestSPN = cpi.uiStartSPN;
					}
				}
			}
			catch(Exception ex)
			{
				return SetBreakError(ex.Message);
			}
			finally
			{
				if(pIMF != null)
				{
					pIMF.Close();
				}
			}

			if(bFound == false)
			{
				strMsg = string.Format("No GOP start is found at Layer_break_PTS {0} (scope {1}). {2}",
										m_nPts, m_nRange, m_pFile.FilePath);
				return SetBreakError(strMsg);
			}
			// 32 source packets (192 bytes) make one aligned unit
			nOffset = (long)(nBestSPN / 32) * 6144L;
			if(nOffset <= 0 || nOffset >= m_pFile.FileSize)
			{
				strMsg = string.Format("The layer break point is at the edge of the file. {0}", m_pFile.FilePath);
				return SetBreakError(strMsg);
			}
			return nOffset;
		}

		private long SetBreakError(string strMsg)
		{
			m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_LAYER_BREAK_FAIL, this, strMsg);
			SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
			return -1;
		}

		/// <summary>
		/// LayerBreak_FileIdプロパティ
		/// </summary>
		public uint LayerBreak_FileId
		{
			get
			{
				return m_nFileId;
			}
		}

		/// <summary>
		/// LayerBreakPointプロパティ (レイヤー1の先頭LBN)
		/// </summary>
		public uint LayerBreakPoint
		{
			get
			{
				return m_nLayerBreakPoint;
			}
			set
			{
				m_nLayerBreakPoint = value;
			}
		}

		/// <summary>
		/// MirrorSpecプロパティ
		/// </summary>
		public bool MirrorSpec
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bMirrorSpec;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bMirrorSpec = value;
			}
		}

		/// <summary>
		/// LayerOverプロパティ (True: ファイル中, False: ファイルの前)
		/// </summary>
		public bool LayerOver
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bLayerOver;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bLayerOver = value;
			}
		}
	}
}
