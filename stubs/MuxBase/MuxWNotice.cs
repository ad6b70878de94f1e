// Stand-in for MuxBase.MuxWNotice of the mux core's base library (not in this code, can't be had):
// a MuxNotice that also reports warnings through the warning callback it was given.
using MuxCommon;

namespace MuxBase
{
	public class MuxWNotice : MuxNotice
	{
		private WarningDelegate m_pWD;

		public MuxWNotice( WarningDelegate pWD )
		{
			m_pWD = pWD;
		}

		public WarningDelegate WngDelegate
		{
			get { return m_pWD; }
		}

		/// <summary>
		/// Reports the warning through the callback and returns the user's choice (0: continue).
		/// With no callback there is nobody to ask, and it answers 0.
		/// </summary>
		protected int InternalWarning( MuxStatusCode code, string[] warningInfo )
		{
			if ( m_pWD == null )
			{
				return 0;
			}
			return m_pWD( code, warningInfo );
		}
	}
}
