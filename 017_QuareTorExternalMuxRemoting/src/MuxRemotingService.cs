using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using MuxCommon;
using QuareTor.External.MuxControl;

namespace QuareTor.External.MuxRemoting
{
	/// <summary>
	/// The mux service, as the mux controller (026) and its monitor dialog call it: each request
	/// is the path of a mux request's ProjectDefinition.xml, which the worker hands to the mux
	/// engine through Interop as MuxController.WriteVolume does in process; the engine's status
	/// messages become the request's stages, its completed TS files and its last status.
	/// </summary>
	public class MuxRemotingService : RequestQueueService<MuxRequestStatus, MuxRequestInfo>, IMuxRemotingService
	{
		private class MuxRequest : Request
		{
			public int ClipNum;
			public ArrayList TSCompletedFiles = new ArrayList();
			public bool IsDone;
		}

		public MuxServiceStatus GetServiceStatus()
		{
			return IsRunning ? MuxServiceStatus.Running : MuxServiceStatus.Ready;
		}

		public Guid Enqueue( MuxEnqueueStruct request )
		{
			MuxRequest muxRequest = new MuxRequest();
			muxRequest.Path = request.Request;
			muxRequest.ClipNum = request.ClipNum;
			return Accept( muxRequest );
		}

		protected override MuxRequestInfo Info( Request request )
		{
			MuxRequest r = ( MuxRequest )request;
			return new MuxRequestInfo( r.Guid, r.Path, ( MuxRequestStatus )r.Status, r.AcceptTime, r.StartTime, r.EndTime,
				( MuxStatusCode )r.LastStatusCode, r.LastStatusString, r.StageName, r.StageProgress, r.TotalProgress,
				( string[] )r.TSCompletedFiles.ToArray( typeof( string ) ), r.IsDone, r.IsDone, r.IsDone,
				r.ClipNum, new ArrayList() );
		}

		protected override int ExceptionCode
		{
			get { return ( int )MuxStatusCode.OSError; }
		}

		protected override void Run( Request request )
		{
			MuxRequest r = ( MuxRequest )request;
			ManualResetEvent end = new ManualResetEvent( false );
			Ctrl.CallBackFunc callback = delegate( Ctrl.StatusMsg msg )
			{
				Report( r, ( int )msg.StatusNum, msg.pMsgStr );
				lock( m_lock )
				{
					if( msg.Perc >= 0 )
					{
						r.StageName = msg.pMsgStr;
						r.StageProgress = r.TotalProgress = msg.Perc;
					}
					if( msg.StatusNum == MuxStatusCode.Status_08_MPEG_TS && msg.Perc == -1 )
					{
						r.TSCompletedFiles.Add( msg.pFileName );
					}
					r.IsDone = ( msg.StatusNum == MuxStatusCode.Process_Finish_OK );
				}
				// No one is there to answer the engine's questions: a question is answered No,
				// which ends the run, as when the user declines it in WriteVolume.
				if( msg.MsgType == Ctrl.MessageType.QUESTION || msg.MsgType == Ctrl.MessageType.ERROR )
				{
					end.Set();
					return ( int )DialogResult.No;
				}
				if( r.IsDone )
				{
					end.Set();
				}
				return ( int )DialogResult.OK;
			};

			Interop plugin = new Interop();
			Stage( r, "Starting the mux engine", 0 );
			MuxStatusCode statusCode = plugin.Start( r.Path, callback,
				Ctrl.MuxEvent.MP_EventSourceData | Ctrl.MuxEvent.MP_EventESProgress | Ctrl.MuxEvent.MP_EventMPToolStatus |
				Ctrl.MuxEvent.MP_EventCmdStatus | Ctrl.MuxEvent.MP_EventErrorCode | Ctrl.MuxEvent.MP_EventMonitoring |
				Ctrl.MuxEvent.MP_EventBDCompPath | Ctrl.MuxEvent.MP_EventOutPathInfo | Ctrl.MuxEvent.MP_EventPacketSize );
			if( statusCode != MuxStatusCode.NoError )
			{
				Report( r, ( int )statusCode, plugin.MuxGetStatus().pMsgStr );
				return;
			}
			Stage( r, "Muxing", 0 );
			while( !end.WaitOne( 500 ) )
			{
				if( IsCanceled( r ) )
				{
					plugin.Cancel();
					return;
				}
			}
		}
	}
}
