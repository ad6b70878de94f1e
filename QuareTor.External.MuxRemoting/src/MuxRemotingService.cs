using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MuxCommon;
using QuareTor.External.MuxControl;

namespace QuareTor.External.MuxRemoting
{
	/// <summary>
	/// The mux service, as the mux controller (026) and its monitor dialog call it: each request
	/// is the path of a mux request's ProjectDefinition.xml, which the worker hands to the mux
	/// engine through Interop as MuxController.WriteVolume does in process; the engine's status
	/// messages become the request's stages, its completed TS files and its last status. A run
	/// the engine finishes has done each step (TS, DB, FS) the request asks for.
	/// </summary>
	public class MuxRemotingService : RequestQueueService, IMuxRemotingService
	{
		//--------
		#region MuxRequest
		//--------
		private class MuxRequest : Request
		{
			public int ClipNum;
			public ArrayList TSCompletedFiles = new ArrayList();
			public bool IsDoneTS;
			public bool IsDoneDB;
			public bool IsDoneFS;
		}
		//--------
		#endregion
		//--------
		#region fields
		//--------
		private const string PROJECT_DEFINITION_NS = "http://tempuri.org/ProjectDefinition.xsd";
		/// <summary>
		/// Set by the engine's last message of a run: an error, a question (answered No) or the end.
		/// </summary>
		private ManualResetEvent m_eventEndMessageReceived = new ManualResetEvent( false );
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public MuxRemotingService() : base( ( int )MuxStatusCode.OSError )
		{
		}
		//--------
		#endregion
		//--------
		#region service method
		//--------
		public MuxServiceStatus GetServiceStatus()
		{
			return ( m_current != null ) ? MuxServiceStatus.Running : MuxServiceStatus.Ready;
		}
		//--------
		#endregion
		//--------
		#region request method
		//--------
		public Guid Enqueue( MuxEnqueueStruct request )
		{
			MuxRequest muxRequest = new MuxRequest();
			muxRequest.Path = request.Request;
			muxRequest.ClipNum = request.ClipNum;
			return Accept( muxRequest );
		}
		//--------
		/// <summary>
		/// None for a request the service does not know.
		/// </summary>
		public MuxRequestStatus GetRequestStatus( Guid guid )
		{
			return StatusOf( guid );
		}
		//--------
		public MuxRequestStatus[] GetRequestStatus( Guid[] guids )
		{
			MuxRequestStatus[] results = new MuxRequestStatus[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = GetRequestStatus( guids[i] );
			}
			return results;
		}
		//--------
		/// <summary>
		/// Null for a request the service does not know.
		/// </summary>
		public MuxRequestInfo GetRequestInfo( Guid guid )
		{
			lock( m_requests )
			{
				MuxRequest r = ( MuxRequest )m_requests[guid];
				if( r == null )
				{
					return null;
				}
				return new MuxRequestInfo( r.Guid, r.Path, r.Status, r.AcceptTime, r.StartTime, r.EndTime,
					( MuxStatusCode )r.LastStatusCode, r.LastStatusString, r.StageName, r.StageProgress, r.TotalProgress,
					( string[] )r.TSCompletedFiles.ToArray( typeof( string ) ), r.IsDoneTS, r.IsDoneDB, r.IsDoneFS,
					r.ClipNum, new ArrayList() );
			}
		}
		//--------
		public MuxRequestInfo[] GetRequestInfos( Guid[] guids )
		{
			MuxRequestInfo[] results = new MuxRequestInfo[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = GetRequestInfo( guids[i] );
			}
			return results;
		}
		//--------
		#endregion
		//--------
		#region worker
		//--------
		protected override void Run( Request request )
		{
			MuxRequest r = ( MuxRequest )request;
			m_eventEndMessageReceived.Reset();
			Interop plugin = new Interop();
			Stage( r, "Starting the mux engine", 0 );
			MuxStatusCode statusCode = plugin.Start( r.Path, new Ctrl.CallBackFunc( MuxCallBackProc ),
				Ctrl.MuxEvent.MP_EventSourceData | Ctrl.MuxEvent.MP_EventESProgress | Ctrl.MuxEvent.MP_EventMPToolStatus |
				Ctrl.MuxEvent.MP_EventCmdStatus | Ctrl.MuxEvent.MP_EventErrorCode | Ctrl.MuxEvent.MP_EventMonitoring |
				Ctrl.MuxEvent.MP_EventBDCompPath | Ctrl.MuxEvent.MP_EventOutPathInfo | Ctrl.MuxEvent.MP_EventPacketSize );
			if( statusCode != MuxStatusCode.NoError )
			{
				Report( r, ( int )statusCode, plugin.MuxGetStatus().pMsgStr );
				return;
			}
			Stage( r, "Muxing", 0 );
			while( !m_eventEndMessageReceived.WaitOne( 500, false ) )
			{
				if( IsCanceled( r ) )
				{
					plugin.Cancel();
					return;
				}
			}
			if( r.LastStatusCode == ( int )MuxStatusCode.Process_Finish_OK )
			{
				// A step the request asks for has content in the request (FS_process: true).
				XmlDocument project = new XmlDocument();
				project.Load( r.Path );
				lock( m_requests )
				{
					r.IsDoneTS = Text( project, "TS_process" ) != "";
					r.IsDoneDB = Text( project, "DB_process" ) != "";
					r.IsDoneFS = Text( project, "FS_process" ) == "true";
				}
			}
		}
		//--------
		/// <summary>
		/// The engine's status messages, on the request it runs. No one is there to answer the
		/// engine's questions: a question is answered No, which ends the run, as when the user
		/// declines it in WriteVolume.
		/// </summary>
		private int MuxCallBackProc( Ctrl.StatusMsg statusMsg )
		{
			MuxRequest r = ( MuxRequest )m_current;
			Report( r, ( int )statusMsg.StatusNum, statusMsg.pMsgStr );
			lock( m_requests )
			{
				if( statusMsg.Perc >= 0 )
				{
					r.StageName = statusMsg.pMsgStr;
					r.StageProgress = r.TotalProgress = statusMsg.Perc;
				}
				if( statusMsg.StatusNum == MuxStatusCode.Status_08_MPEG_TS && statusMsg.Perc == -1 )
				{
					r.TSCompletedFiles.Add( statusMsg.pFileName );
				}
			}
			if( statusMsg.MsgType == Ctrl.MessageType.QUESTION || statusMsg.MsgType == Ctrl.MessageType.ERROR )
			{
				m_eventEndMessageReceived.Set();
				return ( int )DialogResult.No;
			}
			if( statusMsg.StatusNum == MuxStatusCode.Process_Finish_OK )
			{
				m_eventEndMessageReceived.Set();
			}
			return ( int )DialogResult.OK;
		}
		//--------
		private static string Text( XmlDocument project, string name )
		{
			XmlNodeList nodes = project.GetElementsByTagName( name, PROJECT_DEFINITION_NS );
			return ( nodes.Count > 0 ) ? nodes[0].InnerText.Trim() : "";
		}
		//--------
		#endregion
		//--------
	}
}
