// Stand-in for MuxBase.MuxNotice of the mux core's base library (not in this code, can't be had):
// the base of the mux components' classes, which raises their errors.
using MuxCommon;

namespace MuxBase
{
	public class MuxNotice
	{
		/// <summary>
		/// Raises the error code with its message as a MuxApplicationException.
		/// </summary>
		protected void ThrowMuxErr( MuxStatusCode code, string message )
		{
			throw new MuxApplicationException( code, message );
		}
	}
}
