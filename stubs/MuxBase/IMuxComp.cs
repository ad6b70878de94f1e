// Stand-in for MuxBase.IMuxComp of the mux core's base library (not in this code, can't be had):
// the interface the mux core's components (CDBComp, CFSComp) implement, with the run control the
// engine (the stand-in CCtrl_Main) calls: Initialize before a run, GetProgress while it goes,
// Termination to wait for its end. CMuxBase declares them for each component.
using MuxCommon;

namespace MuxBase
{
	public interface IMuxComp
	{
		bool Initialize();

		ProgressRetCode GetProgress( ref StatusInfo ExecuteStatusInfo );

		bool Termination( int millisecondsTimeout );
	}
}
