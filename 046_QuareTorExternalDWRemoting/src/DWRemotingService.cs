using System;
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
	public class DWRemotingService : RequestQueueService<DWRequestStatus, DWRequestInfo>, IDWRemotingService
	{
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

		public DWServiceStatus GetServiceStatus()
		{
			return IsRunning ? DWServiceStatus.Running : DWServiceStatus.Ready;
		}

		public Guid Enqueue( string request )
		{
			DWRequest dwRequest = new DWRequest();
			dwRequest.Path = request;
			return Accept( dwRequest );
		}

		protected override DWRequestInfo Info( Request request )
		{
			DWRequest r = ( DWRequest )request;
			return new DWRequestInfo( r.Guid, r.Path, ( DWRequestStatus )r.Status, r.AcceptTime, r.StartTime, r.EndTime,
				r.LastStatusCode, r.LastStatusString, r.StageName, r.StageProgress, r.TotalProgress,
				r.IsDoneBDCMF, r.IsDoneCONTROL, r.IsDonePIC, r.IsDoneDownload, r.IsDoneVerify );
		}

		protected override int ExceptionCode
		{
			get { return ( int )StatusCode.DWNLDR_SN_E_UNKNOWN; }
		}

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
			bool copyProtection = dw.GetElementsByTagName( "CP_Info" ).Count > 0;
			bool bd9 = ig.GetElementsByTagName( "BD9Info" ).Count > 0;
			bool bdcmf = IsOn( dw, "BDROM_CMF" );
			// each component's set up, start and descriptors, the hash, and the steps asked for
			r.Steps = 7 + ( copyProtection ? 2 : 0 ) + ( bd9 ? 1 : 0 ) + ( IsOn( dw, "SK" ) ? 1 : 0 ) + ( bdcmf ? 2 : 0 )
				+ ( IsOn( dl, "Download_process" ) ? 1 : 0 ) + ( IsOn( dl, "Verify_process" ) ? 1 : 0 );

			Report( r, ( int )StatusCode.DWNLDR_SN_S_PROC_IG, "IG" );
			CIGComp igComp = new CIGComp();
			try
			{
				if( !Step( r, "IG: set up", igComp.Initialize ) || !Step( r, "IG: start", igComp.StartThread )
					|| !Step( r, "IG: descriptors", delegate { return igComp.SetFilePath( paths ); } )
					|| !Step( r, "IG: hash", delegate { return igComp.CreateHASH(); } ) )
				{
					return;
				}
				if( copyProtection )
				{
					if( !Step( r, "IG: PIC", delegate { return igComp.CreatePIC(); } ) || !Step( r, "IG: UCD", delegate { return igComp.CreateUCD(); } ) )
					{
						return;
					}
					r.IsDonePIC = true;
				}
				if( bd9 )
				{
					if( !Step( r, "IG: CONTROL", delegate { return igComp.CreateCONTROL(); } ) )
					{
						return;
					}
					r.IsDoneCONTROL = true;
				}
				if( IsOn( dw, "SK" ) && !Step( r, "IG: MSTBL", delegate { return igComp.CreateMSTBL(); } ) )
				{
					return;
				}
				if( bdcmf && !Step( r, "IG: BDCMF", delegate { return igComp.UpdateBDCMF(); } ) )
				{
					return;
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
				if( !Step( r, "DW: set up", dwComp.Initialize ) || !Step( r, "DW: start", dwComp.StartThread )
					|| !Step( r, "DW: descriptors", delegate { return dwComp.SetFilePath( paths ); } ) )
				{
					return;
				}
				if( IsOn( dl, "Download_process" ) )
				{
					if( !Step( r, "DW: copy", delegate { return Ended( r, "DW: copy", dwComp, dwComp.CopyImage() ); } ) )
					{
						return;
					}
					r.IsDoneDownload = true;
				}
				if( IsOn( dl, "Verify_process" ) )
				{
					if( !Step( r, "DW: verify", delegate { return Ended( r, "DW: verify", dwComp, dwComp.VerifyImage() ); } ) )
					{
						return;
					}
					r.IsDoneVerify = true;
				}
				if( bdcmf )
				{
					if( !Step( r, "DW: BDCMF", delegate { return Ended( r, "DW: BDCMF", dwComp, dwComp.UpdateBDCMF() ); } ) )
					{
						return;
					}
					r.IsDoneBDCMF = true;
				}
			}
			finally
			{
				dwComp.Termination();
			}
			Report( r, ( int )StatusCode.DWNLDR_SN_S_DONE, "Done" );
		}

		/// <summary>
		/// Runs one IG step (the component runs it within the call); false when it failed or the
		/// request is canceled.
		/// </summary>
		private bool Step( DWRequest r, string stage, Func<IGComp_ErrorCode> step )
		{
			Stage( r, stage, 0 );
			IGComp_ErrorCode code = step();
			return Done( r, stage, ( int )code, code.ToString() );
		}

		private bool Step( DWRequest r, string stage, Func<DWComp_ErrorCode> step )
		{
			Stage( r, stage, 0 );
			DWComp_ErrorCode code = step();
			return Done( r, stage, ( int )code, code.ToString() );
		}

		private bool Done( DWRequest r, string stage, int code, string name )
		{
			if( code != 0 )
			{
				Report( r, code, stage + ": " + name );
				return false;
			}
			lock( m_lock )
			{
				r.TotalProgress = ++r.StepsDone / ( float )r.Steps;
			}
			return !IsCanceled( r );
		}

		/// <summary>
		/// Waits for the end of the DW command just started (code is its start's answer), showing
		/// its progress, and answers its result; a cancel of the request cancels the command.
		/// </summary>
		private DWComp_ErrorCode Ended( Request r, string stage, CDWComp comp, DWComp_ErrorCode code )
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

		private static string Text( XmlDocument doc, string name )
		{
			XmlNodeList nodes = doc.GetElementsByTagName( name );
			return ( nodes.Count > 0 ) ? nodes[0].InnerText.Trim() : "";
		}

		private static bool IsOn( XmlDocument doc, string name )
		{
			string value = Text( doc, name );
			return value == "1" || string.Equals( value, "true", StringComparison.OrdinalIgnoreCase );
		}
	}
}
