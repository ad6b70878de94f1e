using System.Collections;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// One physical directory group of the FSDescriptor XML: list holds SequenceUnit items when
	/// isSequenceUint is true, else InterleavedUnit items.
	/// </summary>
	public class MuxDBPhysicalDir
	{
		public bool isSequenceUint;
		public ArrayList list;

		public MuxDBPhysicalDir(bool isSequenceUnit)
		{
			isSequenceUint = isSequenceUnit;
		}
	}
}
