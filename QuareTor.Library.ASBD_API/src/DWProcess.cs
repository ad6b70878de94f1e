/*
 * Writes the DL file for an ASBD project. WriteDLFile creates the CMF folder if it does not exist,
 * then runs DLController.WriteDLFile on the instance's project manager. It maps the integer result
 * to an ASBD_Error: 0 becomes Success, 1 becomes DLCancelled and anything else becomes Error.
 */
using System.Runtime.InteropServices;
using System.IO;

using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Objects;
using QuareTor.Client.ProjectManager;
using QuareTor.External.DWControl;

namespace QuareTor.Library.ASBD_API
{
	/// <summary>
	/// Summary description for DWProcess.
	/// </summary>
	[ComVisible(false)]
	public class DWProcess
	{
		private ASBD m_asbd=null;
		public DWProcess( ASBD asbd )
		{
			m_asbd= asbd;
		}

		public ASBD_Error WriteDLFile( string inCMFPath , string inOutputPath , IASBDTickler inTickler )
		{
			ASBD_Error res = ASBD_Error.Success;
			if( ! Directory.Exists( inCMFPath)) 
			{
				Directory.CreateDirectory( inCMFPath );
			}
			DLController dl=new DLController( m_asbd.ProjectManger );
			int error = dl.WriteDLFile( inCMFPath , inOutputPath );
			if( error == 1 )
			{
				res = ASBD_Error.DLCancelled;
			}
			else if( error != 0 )
			{
				res = ASBD_Error.Error;
			}
			return res;
		}

	}
}
