// Stand-in for the mux core's UDF image writer (not in this code, can't be had): it writes the
// file-system image that the file allocator laid out in udf.xml. The stand-in can write no image:
// it reports that through the error callback and the notice, and answers false.
using MuxBase;
using MuxCommon;

namespace UdfImage
{
	public class CUdfImageWriter : CMuxBase
	{
		public CUdfImageWriter( ErrorDelegate pED, WarningDelegate pWD ) : base( pED, pWD )
		{
		}

		public bool Create( string pUdfXml, GaltaVo.CNotice pNotice )
		{
			SetErrorInfo( MuxStatusCode.OSError, "UDF image writer not available." );
			if ( pNotice != null )
			{
				pNotice.EndNotice( 2 );
			}
			return false;
		}
	}
}
