using System.Collections;

using QuareTor.Objects.BD;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// A seamless connection unit: the clip played before (prevClip) and the clips connected
	/// seamlessly after it (currentClipList, ClipInfo items).
	/// </summary>
	public class MuxDBFsPrevious
	{
		public ClipInfo prevClip;
		public ArrayList currentClipList = new ArrayList();
	}
}
