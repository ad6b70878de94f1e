/*
 * Keeps the last error as a code plus a text detail. The text comes from a description table,
 * which the constructor builds through InitDescTable and SetError searches by code.
 * SetExceptionError skips the table and stores the exception text directly.
 */
namespace DWComp
{
	using System;
	public partial class CErrorDetail
	{
		public struct ErrorDescription
		{

		    public DWComp_ErrorCode code;
			public String Message;
		};
		public CErrorDetail()
		{
			m_pDetail = null;
			m_eErrorCode = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			InitDescTable();
		}


		void _DbgTrace( String pStr1, String pStr2)
		{
			return;
		}


		void _DbgTrace( String pStr)
		{
			return;
		}
		/// <summary>
		/// Scans the whole table, so if a code appears twice the last entry's message wins; for
		/// example, message "X" with Detail "Y" becomes "X --- Y". An unknown code leaves the code
		/// at SUCCESSFUL and keeps the previous detail text.
		/// </summary>
		public void SetError( DWComp_ErrorCode code, String Detail)
		{
			m_eErrorCode = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

			for (int n = 0; n < m_DescTableCnt; n++){
				if(m_DescTable[n].code == code){
					m_pDetail = m_DescTable[n].Message;
					m_eErrorCode = code;
				}
			}

			if(m_eErrorCode == DWComp_ErrorCode.DWCOMP_SUCCESSFUL){
				return;
			}
			m_pDetail += " --- ";
			m_pDetail += Detail;
			return;

		}

		public void SetError( DWComp_ErrorCode code)
		{
			m_eErrorCode = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

			for (int n = 0; n < m_DescTableCnt; n++){
				if(m_DescTable[n].code == code){
					m_pDetail = m_DescTable[n].Message;
					m_eErrorCode = code;
				}
			}

			if(m_eErrorCode == DWComp_ErrorCode.DWCOMP_SUCCESSFUL){
				return;
			}
			return;

		}
		public void SetExceptionError( String pException)
		{
			m_eErrorCode = DWComp_ErrorCode.DWCOMP_ERROR_EXCEPTION;
			m_pDetail = pException;

		}
		public String GetLastErrorDescription()
		{
			return m_pDetail;
		}
		public int GetLastError()
		{
			return (int)m_eErrorCode;
		}

		ErrorDescription[] m_DescTable;
		uint m_DescTableCnt = 0;
		String m_pDetail;
		DWComp_ErrorCode m_eErrorCode;
	}
}
