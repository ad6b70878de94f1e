// Stand-in for MuxCommon.ProgressRetCode of the mux core's common library (not in this code, can't
// be had): what a component's GetProgress answers about the command it runs. The values are the
// stand-in's own.
namespace MuxCommon
{
	public enum ProgressRetCode
	{
		PROCESS_EXECUTE = 0,	// running, status changed since the last call
		PROCESS_NO_CHANGE,		// running, nothing new since the last call
		PROCESS_END,			// finished without error
		PROCESS_ABORTED,		// stopped by Cancel
		PROCESS_ERROR			// finished with an error, or no component to ask
	}
}
