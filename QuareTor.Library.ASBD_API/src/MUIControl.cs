/*
 * Runs the MUI library to build a .ves file from a single elementary stream and blocks the caller
 * until the library reports completion, error or cancellation. CreateMUI stores the tickler,
 * resets m_event, starts MUICtrl with MUICallBack, and then waits on m_event. MUICallBack is
 * invoked by the library: it writes m_result.Code and sets m_event, and it forwards progress and
 * cancel polling to the tickler. GetESType chooses the stream type from the file extension.
 */
using System;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;

using MUI;
using QuareTor.Common.Error;

namespace QuareTor.Library.ASBD_API
{
    /// <summary>MUIControl  </summary>
	[ComVisible(false)]
	public class MUIControl
	{
		private MUICtrl m_muiCtrl = new MUICtrl();
		private AutoResetEvent m_event = new AutoResetEvent(false);
		/// <summary>
		/// This result is shared with MUICallBack and reused across runs; CreateMUI returns a new
		/// object that holds only its Code.
		/// </summary>
		private AuthAppResult  m_result = new AuthAppResult( AuthAppResultCode.Success );
        private IASBDTickler m_tickler = null;

        public MUIControl()
        {
        }
		
		public AuthAppResult CreateMUI( string esFile , IASBDTickler inTickler )
		{
			m_tickler =inTickler;
			// The output is the input path with ".ves" appended, so "D:\a\clip.m2v" gives
			// "D:\a\clip.m2v.ves".
			string outputfile=string.Format( "{0}.ves", esFile );
			
			MUIVESItem pVESItem = new MUIVESItem( outputfile ); //CreateVESItem
			pVESItem.StartPTS = 131070L;
			// The item is given only the file name, without its folder, and a type taken from the
			// extension; an unrecognised extension gives UNKNOWN.
			pVESItem.AddItem( new MUIESItem( GetFileName( esFile ), GetESType( esFile ) ) );
			
			CallBackFunc stsCallback = new CallBackFunc(MUICallBack);
			m_event.Reset();
			MUIStatusCode  code=m_muiCtrl.Start( pVESItem, stsCallback );
			// If Start fails, the method returns MUIFileCreateError at once and does not wait on
			// the event.
			if( code !=  MUIStatusCode.S_SUCCESS )
			{
				Console.WriteLine("Start Failed MUI Fies = {0}", esFile );
				return new AuthAppResult(AuthAppResultCode.MUIFileCreateError);
			}
			// m_event is an AutoResetEvent, so each Set releases one wait. It is reset before Start,
			// so a Set left over from an earlier run does not release this call early.
			m_event.WaitOne();
            // The code here is the one MUICallBack wrote just before it set the event.
            return new AuthAppResult( m_result.Code);
		}

        /// <summary>
        /// With no tickler the run is never treated as cancelled.
        /// </summary>
        private bool InquireCancel()
        {
            if (m_tickler != null)
                return m_tickler.IsCancelled();
            return false;
        }

        /// <summary>
        /// Any exception the tickler throws is swallowed, so a failing progress report does not
        /// break out of the callback.
        /// </summary>
        private void NoticeProgress(int percentage)
        {
			try
			{
				if(m_tickler !=null)
					m_tickler.Tickle( percentage);
			}
			catch
			{
			}        
		}

		private int MUICallBack( MUIStatusMsg StsMsg )
		{
			// Only a STATUS message with S_DONE counts as success, and any ERROR message counts as
			// failure. Every other message, including STATUS messages with other codes, is handled
			// as progress.
			if( StsMsg.MsgType == MUIMessageType.STATUS && 
				StsMsg.StatusNum == MUIStatusCode.S_DONE )
			{
                NoticeProgress( 100 );
				m_result.Code=AuthAppResultCode.Success;
				m_event.Set();
			}
			else if( StsMsg.MsgType==MUIMessageType.ERROR )
			{
				m_result.Code = AuthAppResultCode.MUIFileCreateError;
				m_event.Set();
			}
			else
			{
				// Perc is multiplied by 100 and truncated, so a Perc of 0.456 is reported as 45.
				NoticeProgress( (int)(((float)StsMsg.Perc)*100) );
				// Cancellation is checked only on progress messages. The result is set and the
				// waiting caller released before MUICtrl.Cancel is called.
				if( InquireCancel() )
				{
					m_result.Code = AuthAppResultCode.Cancel;
					m_event.Set();
			        m_muiCtrl.Cancel();
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Returns the extension including its dot, for example ".m2v". It returns "" when the path
		/// has no extension or when Path.GetExtension throws.
		/// </summary>
		public static string GetExt(string path)
		{
			try
			{
				return Path.GetExtension(path);
			}
			catch(Exception ex)
			{
				ex=ex;
			}
			return "";
		}

		public static MUIESType GetESType( string path  )
		{
			MUIESType type = MUIESType.UNKNOWN;
			string ext = GetExt( path );
			// Every comparison ignores case, so ".M2V" and ".m2v" both map to MPEG2.
			if( string.Compare( ext , ".mpv" , true ) == 0 ||
				string.Compare( ext , ".m2v" , true ) == 0 ||
				string.Compare( ext , ".mpg" , true ) == 0 ||
				string.Compare( ext , ".mpeg" , true ) == 0 )
			{
				type = MUIESType.MPEG2;
			}
			else if( string.Compare( ext , ".264" , true ) == 0 ||
				string.Compare( ext , ".avc" , true ) == 0 ||
				string.Compare( ext , ".bsf" , true ) == 0 )
			{
				type = MUIESType.AVC;
			}
			else if( string.Compare( ext , ".vc1" , true ) == 0 )
			{
				type = MUIESType.VC1;
			}
			else if( string.Compare( ext , ".wav" , true ) == 0 ||
				string.Compare( ext , ".lpcm" , true ) == 0 )
			{
				type = MUIESType.LPCM;
			}
			else if( string.Compare( ext , ".ac3" , true ) == 0 )
			{
				type = MUIESType.AC3;
			}
			else if( string.Compare( ext , ".ec3" , true ) == 0 )
			{
				type = MUIESType.DDP;
			}
			else if( string.Compare( ext , ".dts" , true ) == 0 ||
				string.Compare( ext , ".cpt" , true ) == 0 )
			{
				type = MUIESType.DTS;
			}
			else if( string.Compare( ext , ".cptl" , true ) == 0 )
			{
				type = MUIESType.DTS_HD;
			}
			return type;
		}

		/// <summary>
		/// Returns "" when Path.GetFileName throws.
		/// </summary>
		public static string GetFileName(string path)
		{
			try
			{
				return Path.GetFileName(path);
			}
			catch(Exception ex)
			{
				ex=ex;
			}
			return "";
		}
		
	}
}
