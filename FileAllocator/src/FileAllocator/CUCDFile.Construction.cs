using System;
using System.Collections;
using MuxBase;

namespace FileAllocator
{
	public partial class CUCDFile
	{
		public CUCDFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_layerNo = 0;
			m_sectorCount = 0;
			m_offsetLSN = 0;
			m_busEncryptionEnabled = false;
			m_layerBreakFileID = 0;
			m_layerBreakIsPTS = false;
			m_layerBreakLBN = 0;
			// m_files starts null, unlike m_exts, which starts as an empty list.
			m_files = null;
			m_exts = new ArrayList();
		}
	}
}
