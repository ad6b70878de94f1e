using System.Collections;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Directories of the FSDescriptor XML: logicalDir holds Xml.MuxMaker.Directory items,
	/// physicalDir holds MuxDBPhysicalDir items.
	/// </summary>
	public class MuxDBFsDir
	{
		public ArrayList logicalDir;
		public ArrayList physicalDir;

		public bool IsValidLogicalDir
		{
			get { return (logicalDir != null && logicalDir.Count > 0); }
		}

		public bool IsValidPhysicalDir
		{
			get { return (physicalDir != null && physicalDir.Count > 0); }
		}
	}
}
