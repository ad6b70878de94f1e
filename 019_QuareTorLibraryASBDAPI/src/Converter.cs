using System.Runtime.InteropServices;

using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;


namespace QuareTor.Library.ASBD_API
{
	[ComVisible(false)]
	internal class ErrorCodeConverter
	{
		/// <summary>
		/// Any result that is not a success becomes the generic Error code, so callers cannot tell
		/// failure causes apart.
		/// </summary>
		public static ASBD_Error CovErrorAppResult(AuthAppResult result)
		{
			if (result.IsResultSuccess)
			{
				return ASBD_Error.Success;
			}
			return ASBD_Error.Error;
		}
	}

	[ComVisible(false)]
	internal class FrameRateConverter
	{
		public static TCFrameMode CnvTimeCodeFrameRate(VideoFrameRate frameRate)
		{
			TCFrameMode tcFrameMode;

			switch(frameRate)
			{
				case VideoFrameRate.ntsc29_97Fps: 
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_29_97;
					break;
				// The 23.976 film rate has its own case, mapped to the 23 mode, separate from true
				// 24 fps.
				case VideoFrameRate.film23_976Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_23;
					break;
				case VideoFrameRate.film24Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_24;
					break;
				case VideoFrameRate.video25Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_25;
					break;
				case VideoFrameRate.video30Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_30;
					break;
				case VideoFrameRate.video50Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_50;
					break;
				case VideoFrameRate.ntsc59_94Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_59_94;
					break;
				case VideoFrameRate.video60Fps:
					tcFrameMode = TCFrameMode.DFTC_SMPTE_MODE_60;
					break;
				default:
					// An unlisted frame rate yields the enum's zero value instead of throwing, so
					// callers get no error for unsupported rates.
					tcFrameMode = (TCFrameMode)0;
					break;

			}

			return tcFrameMode;
		}
	}

}
