// Stand-in for QuareTor.Library.AVCDecode.WrapperBitmap of the native AVC frame decoder (not in
// this code, can't be had): the holder its GetBitmap fills with the decoded frame.
using System.Drawing;

namespace QuareTor.Library.AVCDecode
{
	public class WrapperBitmap
	{
		public Bitmap m_bitmap;
	}
}
