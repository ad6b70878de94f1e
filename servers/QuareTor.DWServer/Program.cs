// The disc-writing server's start: publishes the disc-writing service on
// tcp://this machine:8920/DWRemotingService and runs its requests until the process is ended.
using QuareTor.External.DWRemoting;
using QuareTor.Common;

static class Program
{
	static void Main()
	{
		RemotingServer.Serve( new DWRemotingService(), DWRemotingConsts.DWServiceDefaultPort,
			DWRemotingConsts.DWServiceDefaultPath, typeof( IDWRemotingService ) );
	}
}
