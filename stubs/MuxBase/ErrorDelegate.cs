// Stand-in for MuxBase.ErrorDelegate of the mux core's base library (not in this code, can't be
// had): the callback through which a mux component reports an error: its status code, the error
// texts (component, class, method, ..., message), the progress reached (-1 for none) and the file
// concerned.
using MuxCommon;

namespace MuxBase
{
	public delegate void ErrorDelegate( MuxStatusCode code, string[] errorInfo, float percentage, string fileName );
}
