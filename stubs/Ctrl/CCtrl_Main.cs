// Stand-in for Ctrl.CCtrl_Main, the engine of the mux core (not in this code, can't be had). It is
// not rebuilt: it muxes no streams and writes no image. It does the host's part for the mux
// components that are in this code, no more: Start reads the request (ProjectDefinition.xml) and
// runs, in the order the request implies, the database component (015 CDBComp) on the index
// table and the clip descriptor, with the request's play lists and marks, then, when the request
// asks for it, the file-system composer (032 CFSComp) on the FS descriptor, in the request's folder
// (where it writes udf.xml), whatever the database component reported (its clips stop on the
// transport-stream step's files, which are not made here).
// It reports the steps' progress through the callback, and ends with an error status whose
// message (GetStatus) says what ran and what was not done, because the run is never complete.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace Ctrl
{
	public class CCtrl_Main
	{
		private StatusMsg m_status;
		private CallBackFunc m_callBack;
		private List<string> m_errors = new List<string>();
		private List<string> m_warnings = new List<string>();

		public CCtrl_Main()
		{
			m_status.MsgType = MessageType.STATUS;
			m_status.StatusNum = MuxStatusCode.NoError;
			m_status.Perc = -1;
			m_status.pMsgStr = "Mux core stand-in: no mux run requested.";
			m_status.pMsgStr2 = "";
			m_status.pFileName = "";
		}

		/// <summary>
		/// Runs the components of this code on the request fileName, reporting through pCallBack,
		/// and answers Process_Stop_MPToolProcessingError when they are done: nothing was muxed.
		/// </summary>
		public MuxStatusCode Start( string fileName, CallBackFunc pCallBack, MuxEvent iEvents )
		{
			m_callBack = pCallBack;
			m_errors.Clear();
			m_warnings.Clear();
			List<string> ran = new List<string>();
			string cwd = Environment.CurrentDirectory;
			try
			{
				XmlDocument project = new XmlDocument();
				project.Load( fileName );
				Environment.CurrentDirectory = Path.GetDirectoryName( fileName.Replace( '\\', Path.DirectorySeparatorChar ) );
				if( Find( project, "DB_process" ) != null )
				{
					RunDatabase( project, ran );
				}
				if( Text( project, "FS_process" ) == "true" )
				{
					RunAllocation( Text( project, "FSDescriptorFile" ), ran );
				}
			}
			catch( Exception e )
			{
				m_errors.Add( e.Message );
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
			string what = ( ran.Count == 0 ? "no component ran" : "ran " + string.Join( "; ", ran.ToArray() ) )
				+ ( m_errors.Count == 0 ? "" : "; errors: " + string.Join( "; ", m_errors.ToArray() ) )
				+ ( m_warnings.Count == 0 ? "" : "; warnings: " + string.Join( "; ", m_warnings.ToArray() ) )
				+ "; not done: no streams were muxed (the mux core's transport-stream step, movie object, play list and clip information files are not here) and no disc image was written";
			Report( "Start", what, fileName );
			if( m_callBack != null )
			{
				m_callBack( m_status );
			}
			return m_status.StatusNum;
		}

		// The database component: the play lists and their marks first, then the index table
		// (when the request asks for it) and the clips the request lists.
		private void RunDatabase( XmlDocument project, List<string> ran )
		{
			DBComp.CDBComp db = new DBComp.CDBComp( OnError, OnWarning );
			if( !db.Initialize() )
			{
				return;
			}
			string output = Text( project, "DB_output_dir" ), aui = Text( project, "DB_Intermediatefile_dir" );
			try
			{
				MPLSInfo[] playLists = PlayLists( Text( project, "MoviePlayListFile" ) );
				db.SetMoviePlayLists( ref playLists );
			}
			catch( MuxApplicationException e )
			{
				OnError( e.StatusCode, new string[] { "SetMoviePlayLists", e.Message }, -1, Text( project, "MoviePlayListFile" ) );
				return;
			}
			if( Text( project, "IndexTable_process" ) == "true" )
			{
				RunDatabaseStep( db, Text( project, "IndexTableFile" ), output, aui, null, ran, "index.bdmv written" );
			}
			XmlElement clips = Find( project, "CLPI_List" );
			List<int> ids = new List<int>();
			bool all = false;
			if( clips != null )
			{
				foreach( XmlNode id in clips.SelectNodes( "*[local-name()='CLIP_id']" ) )
				{
					ids.Add( int.Parse( id.InnerText ) );
				}
				all = clips.GetAttribute( "All_CLPI", clips.NamespaceURI ) == "true";
			}
			if( m_errors.Count == 0 && ( all || ids.Count > 0 ) )
			{
				RunDatabaseStep( db, Text( project, "CLIPDescriptorFile" ), output, aui, all ? null : ids.ToArray(), ran, "EP maps made" );
			}
		}

		private void RunDatabaseStep( DBComp.CDBComp db, string xml, string output, string aui, int[] ids, List<string> ran, string made )
		{
			string step = "the database component on " + Path.GetFileName( xml.Replace( '\\', '/' ) );
			Progress( step, 0, xml );
			int errors = m_errors.Count;
			if( db.StartDBCreation( xml, output, aui, ids ) && db.Termination( Timeout.Infinite ) && m_errors.Count == errors )
			{
				ran.Add( step + " (" + made + ")" );
			}
			Progress( step, -1, xml );
		}

		// The file-system composer on the FS descriptor: the allocation runs on its own thread,
		// and its progress is asked for until it ends.
		private void RunAllocation( string fsDescriptor, List<string> ran )
		{
			GaltaVo.CFSComp fs = new GaltaVo.CFSComp( OnError, OnWarning );
			string step = "the file allocation on " + Path.GetFileName( fsDescriptor.Replace( '\\', '/' ) );
			try
			{
				FSParameter param = new FSParameter();
				param.FsXmlPath = fsDescriptor;
				param.Type = MuxDriveType.MUX_HDD;
				if( !fs.Initialize() || !fs.SetParameter( param ) || !fs.StartAllocation() )
				{
					m_errors.Add( step + " did not start: " + fs.GetLastError() );
					return;
				}
				StatusInfo status = new StatusInfo();
				ProgressRetCode ret;
				Progress( step, 0, fsDescriptor );
				while( ( ret = fs.GetProgress( ref status ) ) == ProgressRetCode.PROCESS_EXECUTE || ret == ProgressRetCode.PROCESS_NO_CHANGE )
				{
					if( ret == ProgressRetCode.PROCESS_EXECUTE )
					{
						Progress( step, status.Percentage, status.FileName );
					}
					Thread.Sleep( 50 );
				}
				Progress( step, -1, fsDescriptor );
				if( ret == ProgressRetCode.PROCESS_END )
				{
					ran.Add( step + " (udf.xml, the file address map, the PIC file and the copy-protection files written)" );
				}
				else
				{
					m_errors.Add( step + ": " + ret + " " + status.Message );
				}
			}
			finally
			{
				fs.Termination( 5000 );
			}
		}

		// The play lists of the request's MoviePlayList.xml, as the database component takes them.
		private static MPLSInfo[] PlayLists( string file )
		{
			XmlDocument doc = new XmlDocument();
			doc.Load( file );
			List<MPLSInfo> lists = new List<MPLSInfo>();
			foreach( XmlElement mpls in doc.SelectNodes( "//*[local-name()='MPLS']" ) )
			{
				MPLSInfo info = new MPLSInfo();
				info.FileName = mpls.GetAttribute( "FileName" );
				info.PlayList = new PlayListInfo();
				List<PlayItemInfo> items = new List<PlayItemInfo>();
				foreach( XmlElement e in mpls.SelectNodes( ".//*[local-name()='PlayItem']" ) )
				{
					PlayItemInfo item = new PlayItemInfo();
					item.ClipInfoFileName = Text( e, "Clip_Information_file_name" );
					List<string> angles = new List<string>();
					foreach( XmlElement angle in e.SelectNodes( ".//*[local-name()='angle']" ) )
					{
						angles.Add( Text( angle, "Clip_Information_file_name" ) );
					}
					if( angles.Count > 0 )
					{
						item.multiAngleEntry = new MultiAngleEntry();
						item.multiAngleEntry.AngleClipInfoFileNames = angles.ToArray();
					}
					items.Add( item );
				}
				info.PlayList.PlayItems = items.ToArray();
				List<SubPathInfo> subPaths = new List<SubPathInfo>();
				foreach( XmlElement e in mpls.SelectNodes( ".//*[local-name()='SubPath']" ) )
				{
					SubPathInfo subPath = new SubPathInfo();
					subPath.SubPathType = Convert.ToByte( Text( e, "SubPath_type" ), 16 );
					List<SubPlayItemInfo> subItems = new List<SubPlayItemInfo>();
					foreach( XmlElement s in e.SelectNodes( ".//*[local-name()='SubPlayItem']" ) )
					{
						SubPlayItemInfo subItem = new SubPlayItemInfo();
						subItem.ClipInfoFileName = Text( s, "Clip_Information_file_name" );
						subItems.Add( subItem );
					}
					subPath.SubPlayItems = subItems.ToArray();
					subPaths.Add( subPath );
				}
				info.PlayList.SubPaths = subPaths.ToArray();
				List<PL_MarkInfo> marks = new List<PL_MarkInfo>();
				foreach( XmlElement e in mpls.SelectNodes( ".//*[local-name()='PL_Mark']" ) )
				{
					PL_MarkInfo mark = new PL_MarkInfo();
					mark.ref_to_PlayItem_id = ushort.Parse( Text( e, "ref_to_PlayItem_id" ) );
					mark.mark_time_stamp = uint.Parse( Text( e, "mark_time_stamp" ) );
					marks.Add( mark );
				}
				info.PlayListMark = marks.ToArray();
				lists.Add( info );
			}
			return lists.ToArray();
		}

		private static XmlElement Find( XmlNode parent, string name )
		{
			return (XmlElement)parent.SelectSingleNode( ".//*[local-name()='" + name + "']" );
		}

		private static string Text( XmlNode parent, string name )
		{
			XmlElement e = Find( parent, name );
			return e == null ? null : e.InnerText.Trim();
		}

		private void OnError( MuxStatusCode code, string[] errorInfo, float percentage, string fileName )
		{
			m_errors.Add( code + ": " + string.Join( " ", errorInfo ) + ( fileName == null ? "" : " (" + fileName + ")" ) );
		}

		// A component's warning is kept for the status message, and the component goes on.
		private int OnWarning( MuxStatusCode code, string[] warningInfo )
		{
			m_warnings.Add( code + ": " + string.Join( " ", warningInfo ) );
			return 0;
		}

		// A progress message of a step: perc is a fraction, -1 ends the step.
		private void Progress( string step, float perc, string fileName )
		{
			m_status.MsgType = MessageType.STATUS;
			m_status.StatusNum = MuxStatusCode.MUX_STATUS_PROGRESS;
			m_status.Perc = perc;
			m_status.pMsgStr = "Mux core stand-in: " + step;
			m_status.pMsgStr2 = "";
			m_status.pFileName = fileName;
			if( m_callBack != null )
			{
				m_callBack( m_status );
			}
		}

		public MuxStatusCode Cancel()
		{
			return Report( "Cancel", "no mux run is going, so nothing was canceled", m_status.pFileName );
		}

		public MuxStatusCode Pause()
		{
			return Report( "Pause", "no mux run is going, so nothing was paused", m_status.pFileName );
		}

		public MuxStatusCode Resume()
		{
			return Report( "Resume", "no mux run is going, so nothing was resumed", m_status.pFileName );
		}

		/// <summary>
		/// Gives the last status message: what the last call did and did not do.
		/// </summary>
		public void GetStatus( ref StatusMsg pStatusMsg )
		{
			pStatusMsg = m_status;
		}

		public string GetStatusString( MuxStatusCode statusNum )
		{
			return statusNum.ToString();
		}

		private MuxStatusCode Report( string call, string what, string fileName )
		{
			m_status.MsgType = MessageType.ERROR;
			m_status.StatusNum = MuxStatusCode.Process_Stop_MPToolProcessingError;
			m_status.Perc = -1;
			m_status.pMsgStr = "Mux core stand-in: " + call + ": " + what + ".";
			m_status.pMsgStr2 = "";
			m_status.pFileName = fileName;
			return m_status.StatusNum;
		}
	}
}
