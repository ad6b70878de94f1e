/*
 * Reads fixed-size alignment records from an alignment.ifo file held in m_file and finds the
 * record whose ATC range contains a given time. FindRecord halves the record range recursively,
 * reading the middle record, until at most 4096 records remain. FindRecordSequence then scans them
 * in order and leaves the chosen record in m_data. CreateCoarseList caches every 32nd record for
 * FindCoarseList, and SetLastSPN fixes the upper bound that SeekBySPN checks. m_file must be set
 * before any of these run, and failures are reported through SetErrorMsg and the three error
 * properties.
 */
using System;
using System.Runtime.InteropServices;

namespace FileAllocator
{
	/// <summary>
	///		CImfAlignment の概要の説明です。
	/// </summary>
	public partial class CImfAlignment
	{
		#region private

		private string						m_path;
		private IMFData_Alignment			m_data;
		private IMFData_Alignment			m_firstData;
		private IMFData_Alignment			m_lastData;
		/// <summary>
		/// Highest SPN that SeekBySPN accepts; it stays 0 until SetLastSPN runs, so before that
		/// only SPN 0 passes the range check.
		/// </summary>
		private long						m_lastSPN;
		private long						m_lastAU;
		/// <summary>
		/// Entry k holds record k*32; the array is built once by CreateCoarseList and stays null
		/// when the file has fewer than 32 records.
		/// </summary>
		private IMFData_Alignment[]			m_coarseList;
		private CIMF_alignment				m_file;

		/// <summary>
		/// These three error fields are overwritten together by SetErrorMsg, so only the latest
		/// error is kept.
		/// </summary>
		private string						m_errorStr;
		private CErrorDetail.FileAllocatorErrorCode		m_fsErrCode;
		private MuxCommon.MuxStatusCode		m_cmnErrCode;

		#endregion

		#region dll

		public string ErrorString
		{
			get{ return m_errorStr;}
		}

		public CErrorDetail.FileAllocatorErrorCode	FsErrCode
		{
			get{ return m_fsErrCode;}
		}

		public MuxCommon.MuxStatusCode	cmnErrCode
		{
			get{ return m_cmnErrCode;}
		}
		
		public long GetAUCount()
		{
			return(m_file.GetRecordCount());
		}
		
		public UInt64 GetFirstATS()
		{
			return(m_firstData.uiStartATC);
		}

		public UInt64 GetLastATS()
		{
			return(m_lastData.uiEndATC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SetLastSPN()
		{
			if(m_file == null)
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "alignment.ifo file has not been opened.");
				return(false);
			}

			long	recordCount;
			
			recordCount = m_file.GetRecordCount();

			if(recordCount < 0)
			{
				SetErrorMsg( CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							 MuxCommon.MuxStatusCode.STS_E2006_IMF_E_INVALID_IMF, 
							 "Failed in reading the alignment.ifo file.");
				return(false);
			}

			// Example: 10 records give a last SPN of 10*32-1 = 319 and a last AU of 9.
			m_lastSPN = recordCount * 32 - 1;
			m_lastAU  = recordCount - 1;
			
			return(true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreateCoarseList()
		{
			// The list is built only once; later calls reuse it even if the file has changed
			// since.
			if(m_coarseList != null)
			{
				return true;
			}

			long	endCount = 0;
			uint	nCount = 0;
			uint	nDataMax = 0;

			endCount = m_file.GetRecordCount();

			// Example: 100 records give 3 entries holding records 0, 32 and 64; the trailing 4
			// records are not cached. With fewer than 32 records no array is made, the loop is
			// skipped and the method returns true.
			nDataMax = (uint)((long)endCount / 32);
			if(nDataMax > 0) 
			{
				//make lenght
				IMFData_Alignment[] data = new IMFData_Alignment[nDataMax];
				data.Initialize();

				//
				// Coarse Hierarcy Table 作成
				//
				m_coarseList = data;
			}

			// Data Loop
			for(nCount=0;nCount<nDataMax;nCount++)
			{
				long nEndRecord;

				// 初期値
				nEndRecord = (long)nCount * 32;

				// ファイルSeek
				if (false == SeekByRecNo(nEndRecord) || false == ReadRecord(ref m_coarseList[nCount])) 
				{
					// A failed seek or read stops the loop with nCount below nDataMax, so the
					// method returns false; entries already read stay in the list.
					break;

				}
			} // Data Loop End

			if(nCount >= nDataMax)
			{
				return true;
			}
			
			return false;
		}

		private long FindRecord(UInt64 nATS, 
					  long nStartRecNo,
					  long nEndRecNo)
		{
			IMFData_Alignment	buffer = new IMFData_Alignment();
			long				nResult = -1;
			
			// 候補4096個まで高速二分探索
			if(nEndRecNo - nStartRecNo <= 4096)
			{
				// フレーム順探索
				return( nResult = FindRecordSequence(nATS, nStartRecNo, nEndRecNo) );
			}
			
			// 存在確認
			long	midRecNo;

			// Example: start 0 and end 10000 give mid 5000; the following search keeps the middle
			// record in whichever half it chooses.
			midRecNo = (nEndRecNo-nStartRecNo)/2;
			midRecNo = midRecNo + nStartRecNo;

			// The split assumes records are in ascending ATC order: a time past the middle
			// record's end goes to the upper half, otherwise to the lower.
			if( false == SeekByRecNo(midRecNo) ||
				false == ReadRecord(ref buffer))
			{
				// エラー発生
				nResult = -1;
			}
			else
			{
				// 検索候補が分割
				if(nATS > buffer.uiEndATC)
				{
					// 【後半】
					nResult = FindRecord(nATS, midRecNo, nEndRecNo);
				}
				else
				{
					// 【前半】
					nResult = FindRecord(nATS, nStartRecNo, midRecNo);
				}
			}
			

			return(nResult);
		}

		private long FindRecordSequence(UInt64 nATS, 
					  long nStartRecNo,
					  long nEndRecNo)
		{
			// After one seek, ReadRecord is called once for each recNo from nStartRecNo through
			// nEndRecNo inclusive; -1 means a read failed or no record matched.
			IMFData_Alignment	buffer = new IMFData_Alignment();
			IMFData_Alignment	buffer0 = new IMFData_Alignment();
			long				nResult = -1;
			
			nResult = -1;
			
			// ファイルSeek
			if( false == SeekByRecNo(nStartRecNo) )
			{
				// エラー発生
				return( nResult = -1);
			}
			
			// 順探索
			for(long recNo = nStartRecNo; 
					(nResult<0) && (recNo<=nEndRecNo); 
					recNo++)
			{
				if (nResult >= 0) 
				{
					break;
				}

				// 読み込み
				if (false == ReadRecord(ref buffer)) 
				{
					break;
				}
				
				// フレーム含む？
				if (nATS>=buffer.uiStartATC && nATS<=buffer.uiEndATC)
				{
					// 検索一致Record # をセット
					nResult = recNo;
				}
					
				// フレーム前？
				if (nATS<buffer.uiStartATC)
				{
					// ラストレコードセットして
					nResult = (recNo==0) ? 0 : (recNo-1);
					// Example: records 4 [100..199] and 5 [300..399] with nATS 250: record 5
					// starts after 250, so record 4 is chosen; a gap before record 0 gives 0.
					break;
				}
			}

			if (nResult >= 0) 
			{
				// ファイル読み込み
				if( false == SeekByRecNo(nResult) ||
					false == ReadRecord( ref m_data)) 
				{

					// The chosen record is read again into m_data; if that read fails, the match
					// is reported as -1.
					nResult = - 1;

				}
			}
			
			return(nResult);

		}
			

		/// <summary>
		/// Returns the index of the last coarse entry starting at or before nATS. Example: starts
		/// 0, 1000, 2000 and nATS 1500 give index 1. If no entry starts after nATS, or entry 0
		/// already does, the result is the last index.
		/// </summary>
		private int FindCoarseList(UInt64 nATS)
		{
			int nCount;
			int nEndIndex;
			int nCoarseCount = m_coarseList.Length;

			nEndIndex = -1;

			// Search Point
			for (nCount=0; nCount<nCoarseCount; nCount++)
			{
				if (m_coarseList[nCount].uiStartATC > nATS) 
				{
					// Coarse Code Found
					nEndIndex = nCount - 1;
					break;
				}
				else
				{
					continue;
				}
			}
 
			
			if (nEndIndex < 0)
			{
				nEndIndex = (nCoarseCount)-1;
			}
            return(nEndIndex);
		}		

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SeekBySPN(long nSPN)
		{	
			// Example: with m_lastSPN 319, SPN 320 is rejected, and SPN 319 maps to record 319/32
			// = 9.
			if(nSPN < 0 || nSPN > m_lastSPN)
			{	
				// out of range
				return(false);
			}

			// Set Seek Pointer
			long recordNumber = nSPN / 32;

			if(m_file.SeekRecord(recordNumber) < 0)
			{
				return(false);
			}

			return(true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SeekByRecNo(long nRecNo)
		{	
			if(m_file.SeekRecord(nRecNo) < 0)
			{
				return(false);
			}

			return(true);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ReadRecord(ref IMFData_Alignment data)
		{	
			return(m_file.ReadRecord(ref data));
		}

		/// <summary>
		/// Sets the file-system code, the common status code and the message together.
		/// </summary>
		private void SetErrorMsg(CErrorDetail.FileAllocatorErrorCode fsErrCode, MuxCommon.MuxStatusCode cmnErrCode, string msg)
		{
			m_fsErrCode  = fsErrCode;
			m_cmnErrCode = cmnErrCode;
			m_errorStr   = msg;
		}
		#endregion
	}

}
