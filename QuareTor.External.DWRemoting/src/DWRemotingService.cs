using System;
using System.Collections;
using System.Threading;
using System.Xml;
using DWComp;
using IGComp;
using QuareTor.External.MuxRemoting;

namespace QuareTor.External.DWRemoting
{
	/// <summary>
	/// The disc-writing service, as the DL controller (024) and its monitor dialog call it: each
	/// request is the path of a DLDefinition.xml. The worker reads it and the IG and DW
	/// definitions it names, and runs the IG component (002: hash of the image; PIC and UCD with
	/// copy protection; CONTROL of a BD-9 disc; MSTBL with sequence keys; BDCMF) and the DW
	/// component (049: copy and verify of the image as the DL definition asks; BDCMF update),
	/// each step one stage of the request.
	/// </summary>
	public class DWRemotingService : RequestQueueService, IDWRemotingService
	{
		//--------
		#region DWRequest
		//--------
		private class DWRequest : Request
		{
			public bool IsDoneBDCMF;
			public bool IsDoneCONTROL;
			public bool IsDonePIC;
			public bool IsDoneDownload;
			public bool IsDoneVerify;
			public int Steps;
			public int StepsDone;
		}
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		public DWRemotingService() : base( ( int )StatusCode.DWNLDR_SN_E_UNKNOWN )
		{
		}
		//--------
		#endregion
		//--------
		#region service method
		//--------
		public DWServiceStatus GetServiceStatus()
		{
			return ( m_current != null ) ? DWServiceStatus.Running : DWServiceStatus.Ready;
		}
		//--------
		#endregion
		//--------
		#region request method
		//--------
		public Guid Enqueue( string request )
		{
			DWRequest dwRequest = new DWRequest();
			dwRequest.Path = request;
			return Accept( dwRequest );
		}
		//--------
		/// <summary>
		/// None for a request the service does not know.
		/// </summary>
		public DWRequestStatus GetRequestStatus( Guid guid )
		{
			return ( DWRequestStatus )StatusOf( guid );
		}
		//--------
		public DWRequestStatus[] GetRequestStatus( Guid[] guids )
		{
			DWRequestStatus[] results = new DWRequestStatus[guids.Length];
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
		public DWRequestInfo GetRequestInfo( Guid guid )
		{
			lock( m_requests )
			{
				DWRequest r = ( DWRequest )m_requests[guid];
				if( r == null )
				{
					return null;
				}
				return new DWRequestInfo( r.Guid, r.Path, ( DWRequestStatus )r.Status, r.AcceptTime, r.StartTime, r.EndTime,
					r.LastStatusCode, r.LastStatusString, r.StageName, r.StageProgress, r.TotalProgress,
					r.IsDoneBDCMF, r.IsDoneCONTROL, r.IsDonePIC, r.IsDoneDownload, r.IsDoneVerify );
			}
		}
		//--------
		public DWRequestInfo[] GetRequestInfos( Guid[] guids )
		{
			DWRequestInfo[] results = new DWRequestInfo[guids.Length];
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
			DWRequest r = ( DWRequest )request;
			XmlDocument dl = new XmlDocument();
			dl.Load( r.Path );
			string[] paths = { Text( dl, "IGDescriptorFile" ), Text( dl, "DWDescriptorFile" ), Text( dl, "BDCMFFile" ) };
			XmlDocument ig = new XmlDocument();
			ig.Load( paths[0] );
			XmlDocument dw = new XmlDocument();
			dw.Load( paths[1] );

			// each component's set up, start and descriptors, the hash, and the steps asked for
			ArrayList igSteps = new ArrayList( new string[] { "set up", "start", "descriptors", "hash" } );
			ArrayList dwSteps = new ArrayList( new string[] { "set up", "start", "descriptors" } );
			if( dw.GetElementsByTagName( "CP_Info" ).Count > 0 )
			{
				igSteps.Add( "PIC" );
				igSteps.Add( "UCD" );
			}
			if( ig.GetElementsByTagName( "BD9Info" ).Count > 0 )
			{
				igSteps.Add( "CONTROL" );
			}
			if( IsOn( dw, "SK" ) )
			{
				igSteps.Add( "MSTBL" );
			}
			if( IsOn( dl, "Download_process" ) )
			{
				dwSteps.Add( "copy" );
			}
			if( IsOn( dl, "Verify_process" ) )
			{
				dwSteps.Add( "verify" );
			}
			if( IsOn( dw, "BDROM_CMF" ) )
			{
				igSteps.Add( "BDCMF" );
				dwSteps.Add( "BDCMF" );
			}
			r.Steps = igSteps.Count + dwSteps.Count;

			Report( r, ( int )StatusCode.DWNLDR_SN_S_PROC_IG, "IG" );
			CIGComp igComp = new CIGComp();
			try
			{
				foreach( string step in igSteps )
				{
					Stage( r, "IG: " + step, 0 );
					IGComp_ErrorCode code = RunIGStep( igComp, step, paths );
					if( !Done( r, "IG: " + step, ( int )code, code.ToString() ) )
					{
						return;
					}
				}
			}
			finally
			{
				igComp.Termination();
			}

			Report( r, ( int )StatusCode.DWNLDR_SN_S_PROC_DW, "DW" );
			CDWComp dwComp = new CDWComp();
			try
			{
				foreach( string step in dwSteps )
				{
					Stage( r, "DW: " + step, 0 );
					DWComp_ErrorCode code = RunDWStep( r, dwComp, step, paths );
					if( !Done( r, "DW: " + step, ( int )code, code.ToString() ) )
					{
						return;
					}
				}
			}
			finally
			{
				dwComp.Termination();
			}
			Report( r, ( int )StatusCode.DWNLDR_SN_S_DONE, "Done" );
		}
		//--------
		/// <summary>
		/// One IG step: the component runs it within the call.
		/// </summary>
		private IGComp_ErrorCode RunIGStep( CIGComp igComp, string step, string[] paths )
		{
			switch( step )
			{
				case "set up":		return igComp.Initialize();
				case "start":		return igComp.StartThread();
				case "descriptors":	return igComp.SetFilePath( paths );
				case "hash":		return igComp.CreateHASH();
				case "PIC":			return igComp.CreatePIC();
				case "UCD":			return igComp.CreateUCD();
				case "CONTROL":		return igComp.CreateCONTROL();
				case "MSTBL":		return igComp.CreateMSTBL();
				default:			return igComp.UpdateBDCMF();
			}
		}
		//--------
		/// <summary>
		/// One DW step: the copy, the verify and the BDCMF update run on the component's thread,
		/// and their end is waited for.
		/// </summary>
		private DWComp_ErrorCode RunDWStep( DWRequest r, CDWComp dwComp, string step, string[] paths )
		{
			switch( step )
			{
				case "set up":		return dwComp.Initialize();
				case "start":		return dwComp.StartThread();
				case "descriptors":	return dwComp.SetFilePath( paths );
				case "copy":		return Ended( r, "DW: copy", dwComp, dwComp.CopyImage() );
				case "verify":		return Ended( r, "DW: verify", dwComp, dwComp.VerifyImage() );
				default:			return Ended( r, "DW: BDCMF", dwComp, dwComp.UpdateBDCMF() );
			}
		}
		//--------
		/// <summary>
		/// Records the end of a step (code 0: it succeeded); false when it failed or the request
		/// is canceled.
		/// </summary>
		private bool Done( DWRequest r, string stage, int code, string name )
		{
			if( code != 0 )
			{
				Report( r, code, stage + ": " + name );
				return false;
			}
			lock( m_requests )
			{
				r.TotalProgress = ++r.StepsDone / ( float )r.Steps;
				switch( stage )
				{
					case "IG: UCD":		r.IsDonePIC = true; break;
					case "IG: CONTROL":	r.IsDoneCONTROL = true; break;
					case "DW: copy":	r.IsDoneDownload = true; break;
					case "DW: verify":	r.IsDoneVerify = true; break;
					case "DW: BDCMF":	r.IsDoneBDCMF = true; break;
				}
			}
			return !IsCanceled( r );
		}
		//--------
		/// <summary>
		/// Waits for the end of the DW command just started (code is its start's answer), showing
		/// its progress, and answers its result; a cancel of the request cancels the command.
		/// </summary>
		private DWComp_ErrorCode Ended( DWRequest r, string stage, CDWComp comp, DWComp_ErrorCode code )
		{
			float progress = 0;
			DWComp_ErrorCode sts = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			while( code == DWComp_ErrorCode.DWCOMP_SUCCESSFUL && sts == DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC )
			{
				Thread.Sleep( 20 );
				comp.GetProgress( ref progress, ref sts );
				Stage( r, stage, progress );
				if( IsCanceled( r ) )
				{
					comp.Cancel();
				}
			}
			return ( code != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ) ? code : sts;
		}
		//--------
		private static string Text( XmlDocument doc, string name )
		{
			XmlNodeList nodes = doc.GetElementsByTagName( name );
			return ( nodes.Count > 0 ) ? nodes[0].InnerText.Trim() : "";
		}
		//--------
		private static bool IsOn( XmlDocument doc, string name )
		{
			string value = Text( doc, name );
			return value == "1" || string.Equals( value, "true", StringComparison.OrdinalIgnoreCase );
		}
		//--------
		#endregion
		//--------
	}
}
