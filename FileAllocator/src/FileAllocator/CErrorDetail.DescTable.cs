using System;

namespace FileAllocator
{
	public partial class CErrorDetail
	{
		/// <summary>
		/// Fills the description table that SetError looks codes up in: one entry for each code
		/// of FileAllocatorErrorCode except STS_NONE and the count STS_NUM, described by the
		/// code's name.
		/// </summary>
		private void InitDescTable()
		{
			Array codes = Enum.GetValues(typeof(FileAllocatorErrorCode));
			m_DescTable = new ErrorDescription[codes.Length];
			m_DescTableCnt = 0;
			foreach (FileAllocatorErrorCode code in codes)
			{
				if (code == FileAllocatorErrorCode.STS_NONE || code == FileAllocatorErrorCode.STS_NUM)
				{
					continue;
				}
				m_DescTable[m_DescTableCnt].code = code;
				m_DescTable[m_DescTableCnt].Message = code.ToString();
				m_DescTableCnt++;
			}
		}
	}
}
