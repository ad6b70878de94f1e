// The mux server's start: publishes the mux service on tcp://this machine:9920/MuxRemotingService
// and runs its requests until the process is ended.
using QuareTor.Common;
using QuareTor.External.MuxRemoting;

static class Program
{
	static void Main()
	{
		RemotingServer.Serve( new MuxRemotingService(), MuxRemotingConsts.MuxServiceDefaultPort,
			MuxRemotingConsts.MuxServiceDefaultPath, typeof( IMuxRemotingService ) );
	}
}
