// Stand-in for MuxCommon.StatusInfo of the mux core's common library (not in this code, can't be
// had): the state of a component's command as its GetProgress fills it in.
namespace MuxCommon
{
	public struct StatusInfo
	{
		public MuxStatusCode	Status;		// MUX_STATUS_PROGRESS while running
		public float			Percentage;	// 0.0 to 1.0
		public string			FileName;	// the file being processed
		public string			Message;	// the last error's description
	}
}
