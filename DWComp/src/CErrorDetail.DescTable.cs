namespace DWComp
{
	using System;
	public partial class CErrorDetail
	{
		/// <summary>
		/// Fills the description table that SetError looks codes up in: one entry for each error
		/// code of DWComp_ErrorCode (success has none), described by the code's name.
		/// </summary>
		void InitDescTable()
		{
			Array codes = Enum.GetValues(typeof(DWComp_ErrorCode));
			m_DescTable = new ErrorDescription[codes.Length - 1];
			m_DescTableCnt = 0;
			foreach (DWComp_ErrorCode code in codes){
				if(code == DWComp_ErrorCode.DWCOMP_SUCCESSFUL){
					continue;
				}
				m_DescTable[m_DescTableCnt].code = code;
				m_DescTable[m_DescTableCnt].Message = code.ToString();
				m_DescTableCnt++;
			}
		}
	}
}
