using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Layer break of the FSDescriptor XML; LayerBreak stays null when no break is set.
	/// </summary>
	public class MuxDBFsLayer
	{
		public LayerBreak LayerBreak;

		public bool IsValidLayerBreak
		{
			get { return (LayerBreak != null); }
		}
	}
}
