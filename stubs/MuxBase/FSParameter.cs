// Stand-in for MuxBase.FSParameter of the mux core's base library (not in this code, can't be had):
// what the file-system composer (CFSComp.SetParameter) is given before it allocates.
namespace MuxBase
{
	public class FSParameter
	{
		public string		FsXmlPath;	// the FSDescriptor.xml
		public MuxDriveType	Type;
		public CLPI[]		Clips;
	}
}
