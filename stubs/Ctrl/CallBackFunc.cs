// Stand-in for Ctrl.CallBackFunc of the mux core's control library (not in this code, can't be
// had): the callback through which a mux run reports its status messages; the caller answers with
// a message-box result code.
namespace Ctrl
{
	public delegate int CallBackFunc( StatusMsg statusMsg );
}
