using System;

namespace FileAllocator
{
	/// <summary>
	/// Copy protection (AACS) information of the allocation.
	/// </summary>
	public class CCPInfo
	{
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
