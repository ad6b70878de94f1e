/*
 * Translates library values into ASBD API values. An authentication result becomes a success or
 * generic error code, and a video frame rate becomes its timecode frame mode; both converters are
 * static and hold no state.
 */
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
		public static ASBD_Error CovErrorAppResult(AuthAppResult result)
		{
			// Only success versus failure survives: every failing result maps to the same
			// ASBD_Error.Error, whatever its cause.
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
		public static TCFrameMode CnvTimeCodeFrameRate(QuareTor.Objects.Asset.VideoFrameRate frameRate)
		{
			TCFrameMode tcFrameMode;

			// A rate added to VideoFrameRate without a case here lands in default.
			switch(frameRate)
			{
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_29_97: 
					tcFrameMode = TCFrameMode.TC_Rate_29_97;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_23_97:
					tcFrameMode = TCFrameMode.TC_Rate_23_976;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_24_00:
					tcFrameMode = TCFrameMode.TC_Rate_24;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_25_00:
					tcFrameMode = TCFrameMode.TC_Rate_25;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_30_00:
					tcFrameMode = TCFrameMode.TC_Rate_30;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_50_00:
					tcFrameMode = TCFrameMode.TC_Rate_50;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_59_94:
					tcFrameMode = TCFrameMode.TC_Rate_59_94;
					break;
				case QuareTor.Objects.Asset.VideoFrameRate.Rate_60_00:
					tcFrameMode = TCFrameMode.TC_Rate_60;
					break;
				// Unlisted rates, including out-of-range enum values, become the zero TCFrameMode
				// rather than throwing.
				default:
					tcFrameMode = (TCFrameMode)0;
					break;

			}

			return tcFrameMode;
		}
	}

}
