/*
 * Defines the serializable values that cross the remoting boundary of IMuxRemotingService.
 * MuxEnqueueStruct carries a request in, and MuxRequestInfo returns a read-only snapshot of one
 * request with a list of TSProcessStatusInfo entries. Two enums encode service and request state.
 * MuxRemotingException writes its integer error code into serialization data so the code survives
 * marshalling, and MuxRemotingConsts holds default port and path values.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace QuareTor.External.MuxRemoting
{
	#region MuxEnqueueStruct
	/// <summary>
	/// Immutable value whose fields are written only by the constructor; a default instance has a
	/// null Request and a ClipNum of 0.
	/// </summary>
	[Serializable]
	public struct MuxEnqueueStruct
	{
		//--------
		#region fields
		//--------
		private string m_request;
		private int m_clipNum;
		//--------
		#endregion
		//--------
		#region properties - MuxEnqueueStruct
		//--------
		public string Request { get { return m_request; } }
		public int ClipNum { get { return m_clipNum; } }
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public MuxEnqueueStruct( String request, int clipNum ) 
		{
			m_request = request;
			m_clipNum = clipNum;
		}
		//--------
		#endregion
		//--------
	}
	#endregion
	//--------
	#region MuxRemotingConsts
	public sealed class MuxRemotingConsts
	{
		/// <summary>
		/// Sealed with a private constructor, so the class is never instantiated or derived from
		/// and serves only to hold constants.
		/// </summary>
		public const int MuxServiceDefaultPort = 9920;
		public const string MuxServiceDefaultPath = "MuxRemotingService";
		private MuxRemotingConsts() {}
	}
	#endregion
	//--------
	#region MuxRemotingException
	[Serializable]
	public class MuxRemotingException : Exception
	{
		//--------
		#region fields
		//--------
		private int errCode;
		//--------
		#endregion
		//--------
		#region properties - MuxRemotingException
		//--------
		public int ErrorCode { get { return errCode; } }
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public MuxRemotingException() : base() {}
		//--------
		public MuxRemotingException( int errCode ) : base() 
		{
			this.errCode = errCode;
		}
		//--------
		public MuxRemotingException( int errCode, string message ) : base(message) 
		{
			this.errCode = errCode;
		}
		//--------
		#endregion
		//--------
		#region serialization
		//--------
		protected MuxRemotingException(
			SerializationInfo info,
			StreamingContext context ) : base(info, context) 
		{
			// Reads the entry GetObjectData writes; the "errCode" key must match in both places,
			// since GetInt32 throws SerializationException when the entry is missing.
			errCode = info.GetInt32("errCode");
		}
		//--------
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// The base call stores the message and other Exception state that base(info, context)
			// expects on deserialization; errCode is added beside it.
			base.GetObjectData(info,context);
			info.AddValue("errCode", errCode);
		}
		//--------
		#endregion
		//--------
	}
	#endregion
	//--------
	#region MuxRequestInfo
	[Serializable]
	public class MuxRequestInfo
	{
		//--------
		#region fields - MuxRequestInfo
		//--------
		private Guid m_guid;
		private string m_request;
		private MuxRequestStatus m_status;
		private DateTime m_acceptTime;
		private DateTime m_startProcessTime;
		private DateTime m_endProcessTime;
		private MuxCommon.MuxStatusCode m_lastMuxStatusCode;
		private string m_lastMuxStatusString;
		private float m_totalProgress;
		private string[] m_tsCompletedFiles;
		private bool m_isDoneTS;
		private bool m_isDoneDB;
		private bool m_isDoneFS;
		private string m_stageName;
		private float m_stageProgress;
		private int m_tsProcNum;
		/// <summary>
		/// The constructor stores this list and the completed-files array by reference, and the
		/// properties return those same objects, so later changes made through either reference
		/// show up here within one process.
		/// </summary>
		private ArrayList/*of TSProcessStatusInfo*/ m_tsProcStatus;

		//--------
		#endregion
		//--------
		#region properties - MuxRequestInfo
		//--------
		public Guid Guid { get { return m_guid; } }
		public string Request { get { return m_request; } }
		public MuxRequestStatus Status { get { return m_status; } }
		public DateTime AcceptTime { get { return m_acceptTime; } }
		public DateTime StartProcessTime { get { return m_startProcessTime; } }
		public DateTime EndProcessTime { get { return m_endProcessTime; } }
		public TimeSpan ElapsedTime  
		{ 
			get 
			{ 
				// DateTime.MinValue marks an unset time. Not started gives the TimeSpan.MinValue
				// sentinel; started but unfinished measures against DateTime.UtcNow, so the start
				// should be in UTC. Start 10:00:00 and end 10:05:30 give 5 min 30 s.
				if ( m_startProcessTime == DateTime.MinValue ) 
				{ 
					return TimeSpan.MinValue;
				}
				else if ( m_endProcessTime == DateTime.MinValue ) 
				{
					return DateTime.UtcNow - m_startProcessTime ;	
				}
				else
				{
					return m_endProcessTime - m_startProcessTime ;	
				}
			} 
		}
		//--------
		public MuxCommon.MuxStatusCode LastMuxStatusCode { get { return m_lastMuxStatusCode; } }
		public string LastMuxStatusString { get { return m_lastMuxStatusString; } }
		public string[] TSCompletedFiles { get { return m_tsCompletedFiles; } }
		public bool IsDoneTS { get { return m_isDoneTS; } }
		public bool IsDoneDB { get { return m_isDoneDB; } }
		public bool IsDoneFS { get { return m_isDoneFS; } }
		public float TotalProgress { get { return m_totalProgress; } }
		public string StageName { get { return m_stageName; } }
		public float StageProgress { get { return m_stageProgress; } }
		public int TSProcNum { get { return m_tsProcNum; } }
		public ArrayList /*of TSProcessStatusInfo*/ TSProcessStatusList { get { return m_tsProcStatus; } }
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public MuxRequestInfo( 
			Guid guid, 
			string request, 
			MuxRequestStatus status, 
			DateTime acceptTime, 
			DateTime startProcessTime, 
			DateTime endProcessTime, 
			MuxCommon.MuxStatusCode lastMuxStatusCode, 
			string lastMuxStatusString,
			string stageName, 
			float stageProgress,
			float totalProgress,
			string[] tsCompletedFiles, 
			bool isDoneTS, 
			bool isDoneDB, 
			bool isDoneFS, 
			int tsProcNum, 
			ArrayList tsProcStatus ) /*of TSProcessStatusInfo*/
		{
			// Parameter order differs from field order, with stageName and stageProgress before
			// totalProgress; both progress values are adjacent floats, so swapping them at a call
			// site still compiles.
			m_guid = guid;
			m_request = request;
			m_status = status;
			m_acceptTime = acceptTime;
			m_startProcessTime = startProcessTime;
			m_endProcessTime = endProcessTime;
			m_lastMuxStatusCode = lastMuxStatusCode;
			m_lastMuxStatusString = lastMuxStatusString;
			m_tsCompletedFiles = tsCompletedFiles;
			m_isDoneTS = isDoneTS;
			m_isDoneDB = isDoneDB;
			m_isDoneFS = isDoneFS;
			m_totalProgress = totalProgress;
			m_stageName = stageName;
			m_stageProgress = stageProgress;
			m_tsProcNum = tsProcNum;
			m_tsProcStatus = tsProcStatus;
		}
		//--------
		#endregion
		//--------
	}
	#endregion
	//--------
	#region TSProcessStatusInfo
	[Serializable]
	public class TSProcessStatusInfo
	{
		//--------
		#region fields - TSProcessStatusInfo
		//--------
		private string m_clipName;
		private string m_tsServerName;
		private float m_progress;
		//--------
		#endregion
		//--------
		#region properties - TSProcessStatusInfo
		//--------
		public string ClipName { get { return m_clipName; } }
		public string TSServerName { get { return m_tsServerName; } }
		/// <summary>
		/// Progress is the only setter among these types, so an entry can be updated in place.
		/// </summary>
		public float Progress { get { return m_progress; } set { m_progress = value; } }
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public TSProcessStatusInfo( string clipName, string serverName, float progress ) 
		{
			m_tsServerName = serverName;
			m_clipName = clipName;
			m_progress = progress;
		}
		//--------
		#endregion
		//--------
	}
	#endregion
	//--------
	#region MuxServiceStatus
	[Serializable]
	public enum MuxServiceStatus
	{
		/// <summary>
		/// Values are explicit and not contiguous; 4 and 6 to 9 have no name.
		/// </summary>
		None				= 0,
		Ready				= 1,
		Running				= 2,
		Busy				= 3,
		QueuingStopped		= 5,
		Error				= 10,
	}
	#endregion
	//--------
	#region MuxRequestStatus
	[Serializable]
	[Flags]
	public enum MuxRequestStatus
    {
        /// <summary>
        /// Low bits hold a state number, not independent bits: Accepted|Enqueued equals
        /// WaitingToProcess (3). High bits are flags, so (status &amp; RunningFlag) != 0 matches
        /// both Processing (0x08000004) and Paused (0x08000005). Compare the low part for the exact
        /// state.
        /// </summary>
        None								= 0x00000000,
        Accepted							= 0x00000001, 
        Enqueued							= 0x00000002, 
        WaitingToProcess					= 0x00000003, 
        //--------
        RunningFlag							= 0x08000000, 
        Processing							= 0x00000004|RunningFlag, 
        Paused								= 0x00000005|RunningFlag, 
        //--------
        EndFlag								= 0x10000000, 
        Processed							= 0x00000006|EndFlag, 
        /// <summary>
        /// ConfirmedFlag has no named combination and is meant to be ORed onto another state, e.g.
        /// Processed|ConfirmedFlag is 0x50000006.
        /// </summary>
        Canceled							= 0x0000000A|EndFlag, 
        //--------
        ConfirmedFlag						= 0x40000000, 
    }
	#endregion
	//--------
}
