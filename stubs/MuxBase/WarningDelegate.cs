// Stand-in for MuxBase.WarningDelegate of the mux core's base library (not in this code, can't be
// had): the callback through which a mux component reports a warning (its status code and texts)
// and gets back the user's choice, 0 meaning continue.
using MuxCommon;

namespace MuxBase
{
	public delegate int WarningDelegate( MuxStatusCode code, string[] warningInfo );
}
