using System;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	///		CImfAlignment: opening alignment.ifo and looking records up.
	/// </summary>
	public partial class CImfAlignment
	{
		/// <summary>
		/// Opens SSQ0/alignment.ifo of the IMF folder and reads its first and last records and
		/// the coarse list; on failure ErrorString tells why (it is "" after a good open).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Open(string imfFolder)
		{
			SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_NONE,
						 MuxCommon.MuxStatusCode.NoError, "" );
			m_path = imfFolder;
			m_coarseList = null;
			m_file = new CIMF_alignment(imfFolder, 0);

			if(!m_file.Open())
			{
				m_file = null;
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "Failed in opening the alignment.ifo file.");
				return(false);
			}

			if(!SetLastSPN())
			{
				return(false);
			}

			if( false == SeekByRecNo(0) || false == ReadRecord(ref m_firstData) ||
				false == SeekByRecNo(m_lastAU) || false == ReadRecord(ref m_lastData) ||
				false == CreateCoarseList() )
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "Failed in reading the alignment.ifo file.");
				return(false);
			}

			return(true);
		}

		public void Close()
		{
			if(m_file != null)
			{
				m_file.Close();
				m_file = null;
			}
			m_coarseList = null;
		}

		/// <summary>
		/// Start ATS of the alignment unit (record) nAU; 0 with ErrorString set when it cannot be
		/// read.
		/// </summary>
		public UInt64 GetStartATSByAU(long nAU)
		{
			if(false == SeekByRecNo(nAU) || false == ReadRecord(ref m_data))
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "Failed in reading the alignment.ifo file.");
				return(0);
			}
			return(m_data.uiStartATC);
		}

		/// <summary>
		/// End ATS of the alignment unit (record) nAU; 0 with ErrorString set when it cannot be
		/// read.
		/// </summary>
		public UInt64 GetEndATSByAU(long nAU)
		{
			if(false == SeekByRecNo(nAU) || false == ReadRecord(ref m_data))
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "Failed in reading the alignment.ifo file.");
				return(0);
			}
			return(m_data.uiEndATC);
		}

		/// <summary>
		/// Number of the alignment unit holding nATS (or the last one before it): the coarse list
		/// narrows the search to 32 records, FindRecord finds the record. -1 with ErrorString set
		/// when none is found.
		/// </summary>
		public long GetAlignNoByATS(UInt64 nATS)
		{
			long nStartRecNo = 0;
			long nEndRecNo = m_lastAU;

			if(m_coarseList != null && m_coarseList.Length > 0)
			{
				nStartRecNo = (long)FindCoarseList(nATS) * 32;
				if(nStartRecNo + 32 < nEndRecNo)
				{
					nEndRecNo = nStartRecNo + 32;
				}
			}

			long nResult = FindRecord(nATS, nStartRecNo, nEndRecNo);
			if(nResult < 0)
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "ATS was not found in the alignment.ifo file.");
			}
			return(nResult);
		}
	}
}
