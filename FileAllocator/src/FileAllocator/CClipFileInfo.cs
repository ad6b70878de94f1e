/*
 * Public fields for one clip's settings: a folder path, a rate, unit and index numbers, and flags.
 */
using System;
using MuxBase;

namespace FileAllocator
{
	public class CClipFileInfo
	{
		public string m_pImfFolder;
		public UInt32 m_nRecRate;
		public UInt16 m_cpsUnitNo;
		public Byte   m_cpsSkbNo;
		public Byte   m_cpsSegNo;
		public Byte   m_cpsValNo;
		public Boolean  m_isPlain;
		public Byte     m_cpi;
	}

}
