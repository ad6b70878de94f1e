// Stand-in for MuxBase.MultiAngleEntry of the mux core's base library (not in this code, can't be
// had): the clips of the further angles of a play item. Only the members the callers read.
namespace MuxBase
{
	public class MultiAngleEntry
	{
		public string[] AngleClipInfoFileNames;
	}
}
