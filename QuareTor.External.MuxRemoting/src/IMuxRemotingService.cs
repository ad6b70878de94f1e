/*
 * Declares the operations a mux remoting service offers: service-wide version, status and
 * queue-length queries, and per-request operations. Enqueue returns a Guid, and the remaining
 * request methods take such Guids to query, cancel, pause, resume, confirm or read the log of a
 * request. Most request operations come as a single-Guid overload and an array overload returning
 * an array.
 */
using System;

namespace QuareTor.External.MuxRemoting
{
	public interface IMuxRemotingService
	{
		//--------
		#region service method
		//--------
		string Version { get; }
		MuxServiceStatus GetServiceStatus();
		//--------
		#endregion
		//--------
		#region request method
		//--------
		Guid Enqueue( MuxEnqueueStruct request );
		int GetCountOfWaitingRequests();
		//--------
		MuxRequestStatus GetRequestStatus( Guid guid );
		MuxRequestStatus[] GetRequestStatus( Guid[] guids );
		//--------
		MuxRequestInfo GetRequestInfo( Guid guid );
		MuxRequestInfo[] GetRequestInfos( Guid[] guids );
		//--------
		bool Cancel( Guid guid );
		bool[] Cancel( Guid[] guids );
		//--------
		bool Pause( Guid guid );
		bool[] Pause( Guid[] guids );
		//--------
		bool Resume( Guid guid );
		bool[] Resume( Guid[] guids );
		//--------
		string GetLogMessage( Guid guid );
		/// <summary>
		/// Same log query as above with an extra start position; how it is applied is left to the
		/// implementation.
		/// </summary>
		string GetLogMessage( Guid guid, int startPosition );
		string[] GetLogMessages( Guid[] guids );
		//--------
		bool Confirm( Guid guid );
		bool[] Confirm( Guid[] guids );
		//--------
		#endregion
		//--------
	}
}
