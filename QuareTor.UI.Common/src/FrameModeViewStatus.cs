namespace QuareTor.UI.Common
{
	/// <summary>
	/// Summary description for FrameModeViewStatus.
	/// </summary>
	public class FrameModeViewStatus
	{
		/// <summary>
		/// One shared process-wide value, with no locking.
		/// </summary>
		private static bool m_isDropFrameView;

		public static bool IsDropFrameView
		{
			get{return m_isDropFrameView;}
			set{m_isDropFrameView=value;}
		}
	}
}
