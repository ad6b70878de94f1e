/*
 * Builds the disc volume for an ASBD project. WriteVolume first encodes the project's IG and PG
 * virtual assets into an ES subfolder. It then stores the volume path as the project's output path
 * and runs MuxController with the tickler wired to its progress and cancel events. Finally it maps
 * the controller's integer result to an ASBD_Error. ESEncode walks every clip from the project
 * manager and uses ClipStreamLib to find the virtual assets each clip uses.
 */
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using MUI;
using QuareTor.Library.EncDec;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using QuareTor.UI.ProgressBar;
using QuareTor.External.MuxControl;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.ASBD_API
{
    /// <summary>MuxProcess class</summary>
	[ComVisible(false)]
	public class MuxProcess
	{
		private ASBD m_asbd=null;
		public MuxProcess( ASBD asbd )
		{
			m_asbd=asbd;
		}

		public ASBD_Error WriteVolume( string inVolumePath , bool inCreateImage , IASBDTickler inTickler )
		{
			// The shorter overload passes false for bCreateFileOfEachLayer.
			return WriteVolume( inVolumePath , inCreateImage , false, inTickler );
		}

		public ASBD_Error WriteVolume( string inVolumePath , bool inCreateImage , bool bCreateFileOfEachLayer , IASBDTickler inTickler )
		{
			ASBD_Error res= ASBD_Error.Success;
			if( ! Directory.Exists( inVolumePath ) )	Directory.CreateDirectory( inVolumePath );
			// The ES folder is a backslash-joined subfolder of the volume path, so "D:\out" gives
			// "D:\out\ES".
			ESEncode( inVolumePath + @"\ES" , inTickler );
			// OutputPath is set on the project info and written back through SetProjectInfo before
			// the mux controller is created.
			ProjectInfoAsset projInfo= (ProjectInfoAsset)m_asbd.ProjectManger.GetProjectInfo();
			projInfo.OutputPath=inVolumePath;
			m_asbd.ProjectManger.SetProjectInfo( projInfo );
			MuxController mux=new MuxController( null, m_asbd.EventManger, m_asbd.ProjectManger );
			ASBDTicklerContext ctx=new ASBDTicklerContext( inTickler );
			mux.BeginProgress+= new MuxController.BeginProgressTarget( ctx.Message );
			mux.InquireCancel+= new MuxController.InquireCancelTarget( ctx.IsCancelled );
			mux.NoticeProgress +=new MuxController.NoticeProgressTarget( ctx.Tickle );
			// A result of 0 leaves Success, 1 maps to MuxCancelled and any other value maps to
			// Error.
			int error=mux.WriteVolume( inVolumePath , inCreateImage, bCreateFileOfEachLayer );
			if( error == 1 ) 
			{
				res = ASBD_Error.MuxCancelled;
			}
			else if( error != 0 )
			{
				res = ASBD_Error.Error;
			}
			return res;
		}

		/// <summary>
		/// Returns true only when the clip uses virtual assets, and in that case fills
		/// virtualAssets with their list. A null clip, or a clip without virtual assets, leaves the
		/// list null.
		/// </summary>
		private bool IsVirtualAssetsExist( ClipInfo clip , out ArrayList virtualAssets )
		{
			virtualAssets = null;
			if( clip == null )	return false;
			ClipStreamLib stream=new ClipStreamLib( m_asbd.ProjectManger );
			stream.SetClipInfo( clip );
			if( stream.IsClipUseVirtualAsset( ) )
			{
				virtualAssets = stream.GetVirtualAssetList( );
				return true;
			}
			return false;
		}

		private void ESEncode( string inESFolder , IASBDTickler  inTickler )
		{
			ArrayList clipList = m_asbd.ProjectManger.GetAllClipInfo( );

			if(!Directory.Exists( inESFolder ))	Directory.CreateDirectory( inESFolder );
			foreach( ClipInfo clip in clipList )
			{
				ArrayList virtualAssets = null;
				if( IsVirtualAssetsExist( clip , out virtualAssets ) )
				{
					for( int i=0;i<virtualAssets.Count;++i)
					{
						if( ((AbstractAsset)virtualAssets[i]).CodingType == CodingType.InteractiveGraphics ||
							((AbstractAsset)virtualAssets[i]).CodingType == CodingType.PresentionGraphics )
						{
							// Only assets coded as interactive or presentation graphics are
							// encoded, each to a file named after the asset's Name in the ES
							// folder. Assets of any other coding type are skipped.
							m_asbd.ASBD_IGPG_Encode( ((AbstractAsset)virtualAssets[i]).ID , inESFolder+@"\"+((AbstractAsset)virtualAssets[i]).Name , inTickler ); 
						}
					}
				}
			}
		}
	}
}
