using System;

namespace FileAllocator
{
	/// <summary>
	/// Copy protection (AACS) information of the allocation.
	/// </summary>
	public class CCPInfo
	{
		private bool m_bValid;
		private bool m_bBusEncryptionEnabled;

		/// <summary>
		/// False when the descriptor asks for no copy permission ("none"): then no CPS data is set
		/// and no copy protection file is written.
		/// </summary>
		public bool IsValid
		{
			get { return m_bValid; }
			set { m_bValid = value; }
		}

		/// <summary>
		/// Whether AACS bus encryption is on; the Unit Control file marks the sectors of encrypted
		/// stream files only then.
		/// </summary>
		public bool BusEncryptionEnabled
		{
			get { return m_bBusEncryptionEnabled; }
			set { m_bBusEncryptionEnabled = value; }
		}

		/// <summary>
		/// The CPS unit number of a usage rule file named CPSUnitNNNNN.cci (AACS), e.g. 1 for
		/// CPSUnit00001.cci; 0 when the name carries no number.
		/// </summary>
		public static ushort GetCCICPSUnitNo( string pFileName )
		{
			if( pFileName == null ) {
				return 0;
			}
			string name = System.IO.Path.GetFileNameWithoutExtension( pFileName );
			int start = name.Length;
			while( start > 0 && Char.IsDigit( name[start - 1] ) ) {
				start--;
			}
			ushort no;
			if( start == name.Length || ! UInt16.TryParse( name.Substring( start ), out no ) ) {
				return 0;
			}
			return no;
		}
	}
}
