/*
 * Collects the name of each non-null PlayItem in a PlayList and takes the timecode frame mode from
 * the first PlayItem whose clip has a video stream and a video entry at STN index 0. It then shows
 * SyncSPISettingDlg through a shared SyncSPISettingDlgIO, with that mode's maximum frame value as
 * the frame bound. It parses the returned "HH:MM:SS:FF" offset into a TimeCode, a converted
 * TimeCode and an STC value. SyncPISettingDlgResults carries these values; if no frame mode is
 * found or the dialog is cancelled, only ResultCode is changed and the other fields keep their
 * defaults.
 */
using System;
using System.Windows.Forms;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Common;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// Results of the sync PlayItem setting dialog
	/// </summary>
	public class SyncPISettingDlgResults
	{
		/// <summary>
		/// Only the constructor sets the result code; the other fields stay at their defaults
		/// unless the success path fills them.
		/// </summary>
		AuthAppResultCode m_resultCode;
		int m_syncPiIdx;
		uint m_syncOffset;
		TimeCode m_offestTimeCode;
		TimeCode m_correctTimeCode;

		//-------------------------------------------------------+
		// Accesser
		//-------------------------------------------------------+
		public AuthAppResultCode ResultCode { get { return this.m_resultCode; } set { this.m_resultCode = value; } }
		public int SyncPiIdx { get { return this.m_syncPiIdx; } set { this.m_syncPiIdx = value; } }
		public uint SyncOffset { get { return this.m_syncOffset; } set { this.m_syncOffset = value; } }
		public TimeCode OffsetTimeCode { get { return this.m_offestTimeCode; } set { this.m_offestTimeCode = value; } }
		public TimeCode CorrectTimeCode { get { return this.m_correctTimeCode; } set { this.m_correctTimeCode = value; } }

		/// <param name="resultCode"></param>
		public SyncPISettingDlgResults(AuthAppResultCode resultCode)
		{
			this.m_resultCode = resultCode;
		}
	}


	/// <summary>
	/// Shows the dialog for setting the sync PlayItem
	/// </summary>
	public class ShowSyncSPISettingDlg
	{
		//-------------------------------------------------------+
		/// <summary>
		/// Shows the Sync SPI setting dialog
		/// </summary>
		/// <param name="playList"></param>
		/// <param name="pmng"></param>
		/// <param name="result"></param>
		//-------------------------------------------------------+
		public static void ShowSyncPISettingDialog(PlayList playList, ProjectMng pmng, out SyncPISettingDlgResults result)
		{
			// Starts as Success because the out parameter must be assigned before every return.
			result = new SyncPISettingDlgResults(AuthAppResultCode.Success);

			TCFrameMode frameMode = TCFrameMode.TC_Rate_Unknown;
			SyncSPISettingDlgIO yuusiIO = new SyncSPISettingDlgIO();
			yuusiIO.PlayItemList = new System.Collections.ArrayList();


			// Get Frame Mode
			for (int piIdx = 0; piIdx < playList.Number_of_PlayItems; piIdx++)
			{
				PlayItem pi = playList.GetPlayItemByIdx(piIdx);
				if (null != pi)
				{
					// Names are added for every non-null PlayItem, even after the frame mode has
					// been found.
					yuusiIO.PlayItemList.Add(pi.Name);

					// The frame mode is looked up only while it is still unknown, so the first
					// qualifying PlayItem decides it.
					if (TCFrameMode.TC_Rate_Unknown == frameMode && pi.HasClip)
					{
						ClipInfo ci = (ClipInfo)pmng.GetClipInfo(pi.ClipInfoID);
						if (null != ci && ci.HasVideoStream && null != pi.GetVideoStreamFromSTN_table(0))
						{
							VideoAsset ast = (VideoAsset)ci.VideoStream.StreamAsset;
							frameMode = VideoAsset.ConvertToTCFrameMode(ast.FrameRateCode);
						}
					}
				}
			}

			// Without a video-bearing PlayItem there is no frame bound for the dialog, so it is
			// never shown.
			if (frameMode == TCFrameMode.TC_Rate_Unknown)
			{
				result.ResultCode = (AuthAppResultCode)AuthAppResultCode.VRFY_PlayItemIsNotFound;
				return;
			}


			ConvertTime convTime = new ConvertTime(frameMode);
			// This value becomes the upper clamp of the dialog's frames box.
			yuusiIO.FrameRate = convTime.GetFrameMaxValue();
			SyncSPISettingDlg dlg = new SyncSPISettingDlg(ref yuusiIO);
			dlg.ShowDialog();
			// Result stays false unless OK was pressed, so closing the window any other way counts
			// as Cancel.
			if (false == yuusiIO.Result)
			{
				result.ResultCode = (AuthAppResultCode)AuthAppResultCode.Cancel;
				return;
			}


			result.SyncPiIdx = yuusiIO.SelectedPiIdx;
			string iti = yuusiIO.Offset;
			TimeCode offsetTimeCode = new TimeCode();
			// Offset comes from SetPTSTimeCtrl.GetTime, so its fields sit at offsets 0, 3, 6 and 9
			// of "HH:MM:SS:FF".
			offsetTimeCode.Hours = Convert.ToInt32(iti.Substring(0, 2));
			offsetTimeCode.Minutes = Convert.ToInt32(iti.Substring(3, 2));
			offsetTimeCode.Seconds = Convert.ToInt32(iti.Substring(6, 2));
			offsetTimeCode.Frames = Convert.ToInt32(iti.Substring(9, 2));
			// The raw offset is kept alongside the converted one, and only the converted TimeCode
			// is turned into SyncOffset.
			TimeCode correctTimeCode = TimeConverter.ConvertToValidTimeCode(offsetTimeCode, frameMode, FrameModeViewStatus.IsDropFrameView);

			result.OffsetTimeCode = offsetTimeCode;
			result.CorrectTimeCode = correctTimeCode;
			result.SyncOffset = TimeConverter.TimeCodeToSTC(correctTimeCode, frameMode, FrameModeViewStatus.IsDropFrameView);

			return;
		}
	}
}
