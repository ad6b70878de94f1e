using System;
using System.Runtime.InteropServices;
using MuxBase;

namespace FileAllocator
{
	/// <summary>
	/// The AACS CPS unit key file (Unit_Key_RO.inf). Its first 32-bit value is the length of the
	/// header section; the 16-bit number of CPS unit table entries follows right after that
	/// section.
	/// </summary>
	public class CUKInfFile : CBinFile
	{
		private ushort m_numOfCPSUnit;

		public CUKInfFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_numOfCPSUnit = 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ReadInfo()
		{
			uint headerLength = 0;
			if (!OpenRead())
			{
				return false;
			}

			bool result = Read32(ref headerLength);
			if (result)
			{
				result = Seek(headerLength);
			}

			if (result)
			{
				result = Read16(ref m_numOfCPSUnit);
			}

			Close();
			return result;
		}

		/// <summary>
		/// The number of CPS units (entries of the CPS unit table).
		/// </summary>
		public ushort NumOfCPSUnit
		{
			get
			{
				return m_numOfCPSUnit;
			}
		}
	}
}
