/*
 * Validates an H.264 (MPEG-4 AVC) video asset's parsed stream parameters against fixed per-format
 * limits and returns an AuthAppResult. BdAnalyze stores the asset in a field, runs CommonCheck,
 * then picks one format-specific check by VideoFormat. Each check stops at the first out-of-range
 * field, records that field's name through OutPutErrorLog(string) and returns false. The
 * AuthAppResult overload of OutPutErrorLog then turns the recorded name into a formatted message
 * and an asset-value error code. Assets that pass every check get Success, plus an informational
 * log entry when their start time was reset.
 */
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Resource;
namespace QuareTor.Library.BdAnalyze
{
	/// <summary>
	/// Implements IBdAnalyze. An instance keeps the current asset and the last failing field name
	/// in fields between the check calls. BdAnalyze assigns the asset before any check reads it.
	/// </summary>
	public class BdMpeg4AVCForSecondaryAnalyze : IBdAnalyze
	{
		/// <summary>
		/// Asset under analysis. BdAnalyze sets it, and every check method and the message builder
		/// read it, so none of them may run before it is assigned.
		/// </summary>
		private VideoMPEG4AVC mpeg4 = null;

		/// <summary>
		/// Name of the field that failed a check, used as the second format argument of the error
		/// message. Null means no field was recorded.
		/// </summary>
		private string m_ErrMsg = null; 



		/// <summary>
		/// Nothing is set up here; all state is assigned per call by BdAnalyze and the checks.
		/// </summary>
		public BdMpeg4AVCForSecondaryAnalyze()
		{
		}
		/// <summary>
		/// Runs the common rules first, then exactly one format rule set, so a stream that breaks
		/// both a common rule and a format rule reports the common field. Example: a 1080i asset
		/// 1440 wide passes CommonCheck, goes to Format_1080iCheck, and fails there with
		/// Aspect_ratio_idc if that value is 1.
		/// </summary>
		public AuthAppResult BdAnalyze( object assetClass )
		{
			// Starts as Error so every early return only has to adjust the message and code; only
			// the end of the method sets Success.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// Null or any other type makes the is-test false, so the method returns plain Error
			// with no message and leaves the mpeg4 field unchanged.
			if (!(assetClass is VideoMPEG4AVC)) {
				return result; 
			}

			// Stored in a field rather than passed down, because every check method and the
			// message builder read it from there.
			this.mpeg4 = (VideoMPEG4AVC)assetClass;

			if( !this.CommonCheck() )
			{
				return this.OutPutErrorLog(result);
			}

			// Exactly one branch runs, keyed on VideoFormat. Each branch either continues to the
			// success path or returns the result built from the recorded field name.
			if (this.mpeg4.VideoFormat == VideoFormatCode.Format_480i)
			{
				if (!this.Format_480Check())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Format_480p)
			{
				if (!this.Format_480pCheck())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Format_576i)
			{
				if (!this.Format_576Check())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Format_576p)
			{
				if (!this.Format_576pCheck())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Format_1080i)
			{
				if (!this.Format_1080iCheck())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Format_1080p)
			{
				if (!this.Format_1080pCheck())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else if (this.mpeg4.VideoFormat == VideoFormatCode.Foramt_720p)
			{
				if (!this.Format_720pCheck())
				{
					return this.OutPutErrorLog(result);
				}
			}
			else
			{
				// Any other format code, including one that CommonCheck let through, is rejected
				// with VideoFormat as the recorded field.
				this.OutPutErrorLog("VideoFormat"); 
				return this.OutPutErrorLog(result);
			}

			// A reset start time does not fail the analysis; it only adds an Info entry with the
			// file path to the result log window.
			if (this.mpeg4.IsStartTimeReseted)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TimeStampIsInvalid", new object[] { this.mpeg4.FilePath });
			}

			// Reached only when CommonCheck and the selected format check have both returned true.
			result.Code = AuthAppResultCode.Success;

			return result; 
		}

		/// <summary>
		/// Rules shared by all formats. Each one returns false at the first violation after
		/// recording the field name, so only one field is ever reported per failing call.
		/// </summary>
		private bool CommonCheck()
		{
			// BitRate, Cpb_size and the low-delay flag are tested here only when NAL HRD
			// parameters are present, so a stream without them skips all three. The SD format
			// checks test BitRate and Cpb_size again without this condition, and the HD format
			// checks test BitRate again.
			if (this.mpeg4.Nal_hrd_parameters_present_flag)
			{
				// Common check [4] 

				if (this.mpeg4.BitRate > 40000000)
				{
					this.OutPutErrorLog("BitRate");
					return false;
				}

				// Common check [6]

				if (this.mpeg4.Cpb_size > 30000000)
				{
					this.OutPutErrorLog("Cpb_size");
					return false;
				}

				// Common check [7] 

				if (this.mpeg4.Low_delay_hrd_flag)
				{
					this.OutPutErrorLog("Low_delay_hrd_flag");
					return false;
				}
			}

			// Common check [9]
			if ( (this.mpeg4.Profile != MPEG4Profile.HighProfile) 
				&& (this.mpeg4.Profile != MPEG4Profile.MainProfile) )
			{
				this.OutPutErrorLog("Profile");
				return false;
			}

			// Common check [10]
			if ((this.mpeg4.Level != MPEG4Level.Level_4_1) 
				&& (this.mpeg4.Level != MPEG4Level.Level_4_0) 
				&& (this.mpeg4.Level != MPEG4Level.Level_3_2)
				&& (this.mpeg4.Level != MPEG4Level.Level_3_1) 
				&& (this.mpeg4.Level != MPEG4Level.Level_3_0) ) 
			{
				// Levels 3.0 through 4.1 pass here. The SD format checks narrow this to 3.2 only,
				// while the 720p and 1080 checks do not test Level again, so any of these five
				// levels is accepted there.
				this.OutPutErrorLog("Level");
				return false;
			}

			// Common check [16] 
			if (!this.mpeg4.Vui_parameters_present_flag)
			{
				// VUI, timing info and fixed frame rate must all be present and are tested in that
				// order. A stream missing VUI therefore reports Vui_parameters_present_flag even
				// if the later flags are false too.
				this.OutPutErrorLog("Vui_parameters_present_flag");
				return false;
			}

			// Common check [17]
			if (!this.mpeg4.Timing_info_present_flag)
			{
				this.OutPutErrorLog("Timing_info_present_flag");
				return false;
			}

			// Common check [18] 
			if (!this.mpeg4.Fixed_frame_rate_flag)
			{
				this.OutPutErrorLog("Fixed_frame_rate_flag");
				return false;
			}

			// Common check [20]
			if (this.mpeg4.Gaps_in_frame_num_value_allowed_flag)
			{
				this.OutPutErrorLog("Gaps_in_frame_num_value_allowed_flag");
				return false;
			}

			// Common check [21]
			if ((this.mpeg4.Profile == MPEG4Profile.HighProfile)
				&& (this.mpeg4.Chroma_format_idc != 1)  )
			{
				// Only High profile streams must carry Chroma_format_idc 1; Main profile streams
				// skip this test.
				this.OutPutErrorLog("Chroma_format_idc");
				return false;
			}

			// Common check [22](a) 
			if ((this.mpeg4.VideoType == VideoType.VideoType_InterlaceField)
				|| (this.mpeg4.VideoType == VideoType.VideoType_InterlaceFrame))
			{
				// An interlaced VideoType is allowed only with an interlaced format code. A
				// progressive VideoType is not matched against the format here.
				if ((this.mpeg4.VideoFormat != VideoFormatCode.Format_1080i)
					&& (this.mpeg4.VideoFormat != VideoFormatCode.Format_576i)
					&& (this.mpeg4.VideoFormat != VideoFormatCode.Format_480i))
				{
					this.OutPutErrorLog("VideoFormat");
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Rules for 480i. Picture size is checked both as display size and as coded macroblock
		/// counts: the width is (44 + 1) × 16 = 720. With FrameMbsOnlyFlag required false, each map
		/// unit is a field pair of 32 lines, so the height is (14 + 1) × 32 = 480. All four crop
		/// offsets must be zero because the coded size already equals the display size.
		/// </summary>
		private bool Format_480Check()
		{
			// 480I[1]
			if (this.mpeg4.Level != MPEG4Level.Level_3_2)
			{
				this.OutPutErrorLog("Level");
				return false;
			}

			// 480I[2]
			if (this.mpeg4.BitRate > 8000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			// 480I[3]
			if (this.mpeg4.Cpb_size > 12000000)
			{
				this.OutPutErrorLog("Cpb_size");
				return false;
			}

			// 480I[4] 
			if (this.mpeg4.MaxDecFrameBuffering > 3110400)
			{
				this.OutPutErrorLog("MaxDecFrameBuffering");
				return false;
			}

			// 480I[5]
			if (this.mpeg4.HorizontalSize != 720)
			{
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			// 480I[6]
			if (this.mpeg4.VerticalSize != 480)
			{
				this.OutPutErrorLog("VerticalSize");
				return false;
			}

			// 480I[7]
			if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
				&& ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97) 
				|| !this.mpeg4.FrameMbsOnlyFlag)
				&& ( (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_24_00)
				|| !this.mpeg4.FrameMbsOnlyFlag) )
			{
				
				this.OutPutErrorLog("FrameRateCode");
				return false;
			}

			// 480I[9] 
			if ((this.mpeg4.Aspect_ratio_idc != 3) 
				&& (this.mpeg4.Aspect_ratio_idc != 5))
			{
				this.OutPutErrorLog("Aspect_ratio_idc");
				return false;
			}

			// 480I[12]
			if (this.mpeg4.Pic_width_in_mbs_minus1 != 44)
			{
				this.OutPutErrorLog("Pic_width_in_mbs_minus1");
				return false;
			}

			// 480I[13]
			if (this.mpeg4.Pic_height_in_map_units_minus1 != 14)
			{
				this.OutPutErrorLog("Pic_height_in_map_units_minus1");
				return false;
			}

			// 480I[20]
			if (this.mpeg4.FrameMbsOnlyFlag)
			{
				// Field coding is required here, and this is what makes the height arithmetic use
				// 32 lines per map unit.
				this.OutPutErrorLog("FrameMbsOnlyFlag");
				return false;
			}

			// 480I[25]
			if (this.mpeg4.Frame_crop_left_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_left_offset");
				return false;
			}

			// 480I[26]
			if (this.mpeg4.Frame_crop_right_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_right_offset");
				return false;
			}

			// 480I[27]
			if (this.mpeg4.Frame_crop_top_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_top_offset");
				return false;
			}

			// 480I[28]
			if (this.mpeg4.Frame_crop_bottom_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_bottom_offset");
				return false;
			}

			// 480I[31]
			if (this.mpeg4.Colour_description_present_flag)
			{
				// Colour values are compared only when the stream declares a colour description,
				// and an absent description passes. The 480 formats require 6 for all three
				// values, the 576 formats require 5, and the 720p and 1080 formats require 1.
				if (this.mpeg4.Colour_primaries != 6)
				{
					this.OutPutErrorLog("Colour_primaries");
					return false;
				}

				if (this.mpeg4.Transfer_characteristics != 6)
				{
					this.OutPutErrorLog("Transfer_characteristics");
					return false;
				}

				if (this.mpeg4.Matrix_coefficients != 6)
				{
					this.OutPutErrorLog("Matrix_coefficients");
					return false;
				}
			}

			// 480I[32]
			if (this.mpeg4.Video_full_range_flag)
			{

				// Full-range video and explicit chroma location info are both rejected. Unlike the
				// colour values, these flags are tested whether or not a colour description is
				// present.
				this.OutPutErrorLog("Video_full_range_flag");
				return false;
			}

			// 480I[34]
			if (this.mpeg4.Chroma_loc_info_present_flag)
			{
				this.OutPutErrorLog("Chroma_loc_info_present_flag");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Uses the same limits and field values as the 480i check, except that FrameMbsOnlyFlag
		/// must be true. Each map unit is then one 16-line macroblock row, so the height is (29 +
		/// 1) × 16 = 480.
		/// </summary>
		private bool Format_480pCheck()
		{
			// 480P[1]
			if (this.mpeg4.Level != MPEG4Level.Level_3_2)
			{
				this.OutPutErrorLog("Level");
				return false;
			}

			// 480P[2]
			if (this.mpeg4.BitRate > 8000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			// 480P[3]
			if (this.mpeg4.Cpb_size > 12000000)
			{
				this.OutPutErrorLog("Cpb_size");
				return false;
			}

			// 480P[4] 
			if (this.mpeg4.MaxDecFrameBuffering > 3110400)
			{
				this.OutPutErrorLog("MaxDecFrameBuffering");
				return false;
			}

			// 480P[5]
			if (this.mpeg4.HorizontalSize != 720)
			{
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			// 480P[6]
			if (this.mpeg4.VerticalSize != 480)
			{
				this.OutPutErrorLog("VerticalSize");
				return false;
			}

			// 480P[7]
			if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
				&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
				&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_24_00))
			{
				this.OutPutErrorLog("FrameRateCode");
				return false;
			}

			// 480P[9] 
			if ((this.mpeg4.Aspect_ratio_idc != 3) 
				&& (this.mpeg4.Aspect_ratio_idc != 5))
			{
				this.OutPutErrorLog("Aspect_ratio_idc");
				return false;
			}

			// 480P[12]
			if (this.mpeg4.Pic_width_in_mbs_minus1 != 44)
			{
				this.OutPutErrorLog("Pic_width_in_mbs_minus1");
				return false;
			}

			// 480P[13]
			if (this.mpeg4.Pic_height_in_map_units_minus1 != 29)
			{
				this.OutPutErrorLog("Pic_height_in_map_units_minus1");
				return false;
			}

			// 480P[20]
			if (!this.mpeg4.FrameMbsOnlyFlag)
			{
				this.OutPutErrorLog("FrameMbsOnlyFlag");
				return false;
			}

			// 480P[25]
			if (this.mpeg4.Frame_crop_left_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_left_offset");
				return false;
			}

			// 480P[26]
			if (this.mpeg4.Frame_crop_right_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_right_offset");
				return false;
			}

			// 480P[27]
			if (this.mpeg4.Frame_crop_top_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_top_offset");
				return false;
			}

			// 480P[28]
			if (this.mpeg4.Frame_crop_bottom_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_bottom_offset");
				return false;
			}

			// 480P[31]
			if (this.mpeg4.Colour_description_present_flag)
			{
				if (this.mpeg4.Colour_primaries != 6)
				{
					this.OutPutErrorLog("Colour_primaries");
					return false;
				}

				if (this.mpeg4.Transfer_characteristics != 6)
				{
					this.OutPutErrorLog("Transfer_characteristics");
					return false;
				}

				if (this.mpeg4.Matrix_coefficients != 6)
				{
					this.OutPutErrorLog("Matrix_coefficients");
					return false;
				}
			}

			// 480P[32]
			if (this.mpeg4.Video_full_range_flag)
			{

				this.OutPutErrorLog("Video_full_range_flag");
				return false;
			}

			// 480P[34]
			if (this.mpeg4.Chroma_loc_info_present_flag)
			{
				this.OutPutErrorLog("Chroma_loc_info_present_flag");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Rules for 576i. The rate, buffer, width and crop limits match the 480 checks, but only
		/// 25.00 frames per second passes, Aspect_ratio_idc must be 2 or 4, and the colour values
		/// must be 5. With field coding required, the height is (17 + 1) × 32 = 576.
		/// </summary>
		private bool Format_576Check()
		{
			// 576I[1]
			if (this.mpeg4.Level != MPEG4Level.Level_3_2)
			{
				this.OutPutErrorLog("Level");
				return false;
			}

			// 576I[2]
			if (this.mpeg4.BitRate > 8000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			// 576I[3]
			if (this.mpeg4.Cpb_size > 12000000)
			{
				this.OutPutErrorLog("Cpb_size");
				return false;
			}

			// 576I[4] 
			if (this.mpeg4.MaxDecFrameBuffering > 3110400)
			{
				this.OutPutErrorLog("MaxDecFrameBuffering");
				return false;
			}

			// 576I[5]
			if (this.mpeg4.HorizontalSize != 720)
			{
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			// 576I[6]
			if (this.mpeg4.VerticalSize != 576)
			{
				this.OutPutErrorLog("VerticalSize");
				return false;
			}

			// 576I[7]
			if (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_25_00) 
			{
				this.OutPutErrorLog("FrameRateCode");
				return false;
			}

			// 576I[9] 
			if ((this.mpeg4.Aspect_ratio_idc != 2) 
				&& (this.mpeg4.Aspect_ratio_idc != 4))
			{
				this.OutPutErrorLog("Aspect_ratio_idc");
				return false;
			}

			// 576I[12]
			if (this.mpeg4.Pic_width_in_mbs_minus1 != 44)
			{
				this.OutPutErrorLog("Pic_width_in_mbs_minus1");
				return false;
			}

			// 576I[13]
			if (this.mpeg4.Pic_height_in_map_units_minus1 != 17)
			{
				this.OutPutErrorLog("Pic_height_in_map_units_minus1");
				return false;
			}

			// 576I[20]
			if (this.mpeg4.FrameMbsOnlyFlag)
			{
				this.OutPutErrorLog("FrameMbsOnlyFlag");
				return false;
			}

			// 576I[25]
			if (this.mpeg4.Frame_crop_left_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_left_offset");
				return false;
			}

			// 576I[26]
			if (this.mpeg4.Frame_crop_right_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_right_offset");
				return false;
			}

			// 576I[27]
			if (this.mpeg4.Frame_crop_top_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_top_offset");
				return false;
			}

			// 576I[28]
			if (this.mpeg4.Frame_crop_bottom_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_bottom_offset");
				return false;
			}

			// 576I[31]
			if (this.mpeg4.Colour_description_present_flag)
			{
				if (this.mpeg4.Colour_primaries != 5)
				{
					this.OutPutErrorLog("Colour_primaries");
					return false;
				}

				if (this.mpeg4.Transfer_characteristics != 5)
				{
					this.OutPutErrorLog("Transfer_characteristics");
					return false;
				}

				if (this.mpeg4.Matrix_coefficients != 5)
				{
					this.OutPutErrorLog("Matrix_coefficients");
					return false;
				}
			}

			// 576I[32]
			if (this.mpeg4.Video_full_range_flag)
			{

				this.OutPutErrorLog("Video_full_range_flag");
				return false;
			}

			// 576I[34]
			if (this.mpeg4.Chroma_loc_info_present_flag)
			{
				this.OutPutErrorLog("Chroma_loc_info_present_flag");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Progressive counterpart of the 576i check. FrameMbsOnlyFlag must be true and the height
		/// is (35 + 1) × 16 = 576; all other values match the 576i rules.
		/// </summary>
		private bool Format_576pCheck()
		{
			// 576P[1]
			if (this.mpeg4.Level != MPEG4Level.Level_3_2)
			{
				this.OutPutErrorLog("Level");
				return false;
			}

			// 576P[2]
			if (this.mpeg4.BitRate > 8000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			// 576P[3]
			if (this.mpeg4.Cpb_size > 12000000)
			{
				this.OutPutErrorLog("Cpb_size");
				return false;
			}

			// 576P[4] 
			if (this.mpeg4.MaxDecFrameBuffering > 3110400)
			{
				this.OutPutErrorLog("MaxDecFrameBuffering");
				return false;
			}

			// 576P[5]
			if (this.mpeg4.HorizontalSize != 720)
			{
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			// 576P[6]
			if (this.mpeg4.VerticalSize != 576)
			{
				this.OutPutErrorLog("VerticalSize");
				return false;
			}

			// 576P[7]
			if (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_25_00) 
			{

				this.OutPutErrorLog("FrameRateCode");
				return false;
			}

			// 576P[9] 
			if ((this.mpeg4.Aspect_ratio_idc != 2) 
				&& (this.mpeg4.Aspect_ratio_idc != 4))
			{
				this.OutPutErrorLog("Aspect_ratio_idc");
				return false;
			}

			// 576P[12]
			if (this.mpeg4.Pic_width_in_mbs_minus1 != 44)
			{
				this.OutPutErrorLog("Pic_width_in_mbs_minus1");
				return false;
			}

			// 576P[13]
			if (this.mpeg4.Pic_height_in_map_units_minus1 != 35)
			{
				this.OutPutErrorLog("Pic_height_in_map_units_minus1");
				return false;
			}

			// 576P[20]
			if (!this.mpeg4.FrameMbsOnlyFlag)
			{
				this.OutPutErrorLog("FrameMbsOnlyFlag");
				return false;
			}

			// 576P[25]
			if (this.mpeg4.Frame_crop_left_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_left_offset");
				return false;
			}

			// 576P[26]
			if (this.mpeg4.Frame_crop_right_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_right_offset");
				return false;
			}

			// 576P[27]
			if (this.mpeg4.Frame_crop_top_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_top_offset");
				return false;
			}

			// 576P[28]
			if (this.mpeg4.Frame_crop_bottom_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_bottom_offset");
				return false;
			}

			// 576P[31]
			if (this.mpeg4.Colour_description_present_flag)
			{
				if (this.mpeg4.Colour_primaries != 5)
				{
					this.OutPutErrorLog("Colour_primaries");
					return false;
				}

				if (this.mpeg4.Transfer_characteristics != 5)
				{
					this.OutPutErrorLog("Transfer_characteristics");
					return false;
				}

				if (this.mpeg4.Matrix_coefficients != 5)
				{
					this.OutPutErrorLog("Matrix_coefficients");
					return false;
				}
			}

			// 576P[32]
			if (this.mpeg4.Video_full_range_flag)
			{

				this.OutPutErrorLog("Video_full_range_flag");
				return false;
			}

			// 576P[34]
			if (this.mpeg4.Chroma_loc_info_present_flag)
			{
				this.OutPutErrorLog("Chroma_loc_info_present_flag");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Rules for 1080i. BitRate is limited for every stream, then the display width selects one
		/// of two branches that differ only in Aspect_ratio_idc and macroblock width: 1920 needs
		/// (119 + 1) × 16 = 1920, and 1440 needs (89 + 1) × 16 = 1440. VerticalSize is not compared
		/// here; only the map-unit count and the crop fix the height.
		/// </summary>
		private bool Format_1080iCheck()
		{
			// 1080I[5] 

			if (this.mpeg4.BitRate > 40000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			if (this.mpeg4.HorizontalSize == 1920)
			{
				// 1080I[1-1]

				// 1080I[3-1] 
				if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
					&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_25_00))
				{
					this.OutPutErrorLog("FrameRateCode");
					return false;
				}

				// 1080I[4-1] 
				if (this.mpeg4.Aspect_ratio_idc != 1)
				{
					this.OutPutErrorLog("Aspect_ratio_idc");
					return false;
				}

				// 1080I[5-1] 
				if (this.mpeg4.Pic_width_in_mbs_minus1 != 119)
				{
					this.OutPutErrorLog("Pic_width_in_mbs_minus1");
					return false;
				}

				// 1080I[6-1] 
				if (this.mpeg4.Pic_height_in_map_units_minus1 != 33)
				{
					this.OutPutErrorLog("Pic_height_in_map_units_minus1");
					return false;
				}

				// 1080I[6-2] 
				if (this.mpeg4.FrameMbsOnlyFlag)
				{
					this.OutPutErrorLog("FrameMbsOnlyFlag");
					return false;
				}

				// 1080I[7-1]
				if (this.mpeg4.Frame_crop_left_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_left_offset");
					return false;
				}

				// 1080I[7-2]
				if (this.mpeg4.Frame_crop_right_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_right_offset");
					return false;
				}

				// 1080I[7-3]
				if (this.mpeg4.Frame_crop_top_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_top_offset");
					return false;
				}

				// 1080I[7-4]
				if (this.mpeg4.Frame_crop_bottom_offset != 2)
				{
					// The coded height is (33 + 1) × 32 = 1088 lines. With field coding and 4:2:0
					// chroma, each bottom crop unit is 4 lines, so an offset of 2 removes 8 lines
					// and leaves 1080.
					this.OutPutErrorLog("Frame_crop_bottom_offset");
					return false;
				}

				//1080I[8-1]

				if (this.mpeg4.Colour_description_present_flag)
				{
					// 1080I[8-2]
					if (this.mpeg4.Colour_primaries != 1)
					{
						this.OutPutErrorLog("Colour_primaries");
						return false;
					}

					//1080I[8-3]
					if (this.mpeg4.Transfer_characteristics != 1)
					{
						this.OutPutErrorLog("Transfer_characteristics");
						return false;
					}

					//1080I[8-4]
					if (this.mpeg4.Matrix_coefficients != 1)
					{
						this.OutPutErrorLog("Matrix_coefficients");
						return false;
					}
				}

				// 1080I[8-4]
				if (this.mpeg4.Video_full_range_flag)
				{

					this.OutPutErrorLog("Video_full_range_flag");
					return false;
				}

				// 1080I[8-5]
				if (this.mpeg4.Chroma_loc_info_present_flag)
				{
					this.OutPutErrorLog("Chroma_loc_info_present_flag");
					return false;
				}
			}
			else if (this.mpeg4.HorizontalSize == 1440)
			{
				// 1080I[2-1]

				// 1080I[3-1] 
				if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
					&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_25_00))
				{
					this.OutPutErrorLog("FrameRateCode");
					return false;
				}

				// 1080I[4-1] 
				if ((this.mpeg4.Aspect_ratio_idc != 14) 
					&& (this.mpeg4.Aspect_ratio_idc != 255))
				{
					this.OutPutErrorLog("Aspect_ratio_idc");
					return false;
				}

				// 1080I[5-1] 
				if (this.mpeg4.Pic_width_in_mbs_minus1 != 89)
				{
					this.OutPutErrorLog("Pic_width_in_mbs_minus1");
					return false;
				}

				// 1080I[6-1] 
				if (this.mpeg4.Pic_height_in_map_units_minus1 != 33)
				{
					this.OutPutErrorLog("Pic_height_in_map_units_minus1");
					return false;
				}

				// 1080I[6-2] 
				if (this.mpeg4.FrameMbsOnlyFlag)
				{
					this.OutPutErrorLog("FrameMbsOnlyFlag");
					return false;
				}

				// 1080I[7-1]
				if (this.mpeg4.Frame_crop_left_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_left_offset");
					return false;
				}

				// 1080I[7-2]
				if (this.mpeg4.Frame_crop_right_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_right_offset");
					return false;
				}

				// 1080I[7-3]
				if (this.mpeg4.Frame_crop_top_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_top_offset");
					return false;
				}

				// 1080I[7-4]
				if (this.mpeg4.Frame_crop_bottom_offset != 2)
				{
					// Same height and crop arithmetic as the 1920 branch: 1088 coded lines minus 2
					// × 4 cropped lines gives 1080.
					this.OutPutErrorLog("Frame_crop_bottom_offset");
					return false;
				}

				//1080I[8-1]

				if (this.mpeg4.Colour_description_present_flag)
				{
					// 1080I[8-2]
					if (this.mpeg4.Colour_primaries != 1)
					{
						this.OutPutErrorLog("Colour_primaries");
						return false;
					}

					//1080I[8-3]
					if (this.mpeg4.Transfer_characteristics != 1)
					{
						this.OutPutErrorLog("Transfer_characteristics");
						return false;
					}

					//1080I[8-4]
					if (this.mpeg4.Matrix_coefficients != 1)
					{
						this.OutPutErrorLog("Matrix_coefficients");
						return false;
					}
				}

				// 1080I[8-4]
				if (this.mpeg4.Video_full_range_flag)
				{

					this.OutPutErrorLog("Video_full_range_flag");
					return false;
				}

				// 1080I[8-5]
				if (this.mpeg4.Chroma_loc_info_present_flag)
				{
					this.OutPutErrorLog("Chroma_loc_info_present_flag");
					return false;
				}
			}
			else
			{
				// A width other than 1920 or 1440 ends the check; no other 1080 width is accepted.
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Rules for 1080p, laid out like the 1080i check with the same two width branches.
		/// Differences: frame rates must be 29.97 or 24.00 rather than 29.97 or 25.00, progressive
		/// coding is required, and the height and crop values differ.
		/// </summary>
		private bool Format_1080pCheck()
		{
			// 1080P[5] 

			if (this.mpeg4.BitRate > 40000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			if (this.mpeg4.HorizontalSize == 1920)
			{
				// 1080P[1-1]

				// 1080P[3-1] 
				if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
					&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_24_00))
				{
					this.OutPutErrorLog("FrameRateCode");
					return false;
				}

				// 1080P[4-1] 
				if (this.mpeg4.Aspect_ratio_idc != 1)
				{
					this.OutPutErrorLog("Aspect_ratio_idc");
					return false;
				}

				// 1080P[5-1] 
				if (this.mpeg4.Pic_width_in_mbs_minus1 != 119)
				{
					this.OutPutErrorLog("Pic_width_in_mbs_minus1");
					return false;
				}

				// 1080P[6-1] 
				if (this.mpeg4.Pic_height_in_map_units_minus1 != 67)
				{
					this.OutPutErrorLog("Pic_height_in_map_units_minus1");
					return false;
				}

				// 1080P[6-2] 
				if (!this.mpeg4.FrameMbsOnlyFlag)
				{
					this.OutPutErrorLog("FrameMbsOnlyFlag");
					return false;
				}

				// 1080P[7-1]
				if (this.mpeg4.Frame_crop_left_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_left_offset");
					return false;
				}

				// 1080P[7-2]
				if (this.mpeg4.Frame_crop_right_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_right_offset");
					return false;
				}

				// 1080P[7-3]
				if (this.mpeg4.Frame_crop_top_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_top_offset");
					return false;
				}

				// 1080P[7-4]
				if (this.mpeg4.Frame_crop_bottom_offset != 4)
				{
					// The coded height is (67 + 1) × 16 = 1088. With frame coding and 4:2:0
					// chroma, each bottom crop unit is 2 lines, so an offset of 4 removes 8 lines
					// and leaves 1080.
					this.OutPutErrorLog("Frame_crop_bottom_offset");
					return false;
				}

				//1080P[8-1]

				if (this.mpeg4.Colour_description_present_flag)
				{
					// 1080P[8-2]
					if (this.mpeg4.Colour_primaries != 1)
					{
						this.OutPutErrorLog("Colour_primaries");
						return false;
					}

					//1080P[8-3]
					if (this.mpeg4.Transfer_characteristics != 1)
					{
						this.OutPutErrorLog("Transfer_characteristics");
						return false;
					}

					//1080P[8-4]
					if (this.mpeg4.Matrix_coefficients != 1)
					{
						this.OutPutErrorLog("Matrix_coefficients");
						return false;
					}
				}

				// 1080P[8-4]
				if (this.mpeg4.Video_full_range_flag)
				{

					this.OutPutErrorLog("Video_full_range_flag");
					return false;
				}

				// 1080P[8-5]
				if (this.mpeg4.Chroma_loc_info_present_flag)
				{
					this.OutPutErrorLog("Chroma_loc_info_present_flag");
					return false;
				}
			}
			else if (this.mpeg4.HorizontalSize == 1440)
			{
				// 1080P[2-1]

				// 1080P[3-1] 
				if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
					&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_24_00))
				{
					this.OutPutErrorLog("FrameRateCode");
					return false;
				}

				// 1080P[4-1] 
				if ((this.mpeg4.Aspect_ratio_idc != 14) 
					&& (this.mpeg4.Aspect_ratio_idc != 255))
				{
					this.OutPutErrorLog("Aspect_ratio_idc");
					return false;
				}

				// 1080P[5-1] 
				if (this.mpeg4.Pic_width_in_mbs_minus1 != 89)
				{
					this.OutPutErrorLog("Pic_width_in_mbs_minus1");
					return false;
				}

				// 1080P[6-1] 
				if (this.mpeg4.Pic_height_in_map_units_minus1 != 67)
				{
					this.OutPutErrorLog("Pic_height_in_map_units_minus1");
					return false;
				}

				// 1080P[6-2] 
				if (!this.mpeg4.FrameMbsOnlyFlag)
				{
					this.OutPutErrorLog("FrameMbsOnlyFlag");
					return false;
				}

				// 1080P[7-1]
				if (this.mpeg4.Frame_crop_left_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_left_offset");
					return false;
				}

				// 1080P[7-2]
				if (this.mpeg4.Frame_crop_right_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_right_offset");
					return false;
				}

				// 1080P[7-3]
				if (this.mpeg4.Frame_crop_top_offset != 0)
				{
					this.OutPutErrorLog("Frame_crop_top_offset");
					return false;
				}

				// 1080P[7-4]
				if (this.mpeg4.Frame_crop_bottom_offset != 4)
				{
					// Same arithmetic as the 1920 branch: 1088 coded lines minus 4 × 2 cropped
					// lines gives 1080.
					this.OutPutErrorLog("Frame_crop_bottom_offset");
					return false;
				}

				//1080P[8-1]

				if (this.mpeg4.Colour_description_present_flag)
				{
					// 1080P[8-2]
					if (this.mpeg4.Colour_primaries != 1)
					{
						this.OutPutErrorLog("Colour_primaries");
						return false;
					}

					//1080P[8-3]
					if (this.mpeg4.Transfer_characteristics != 1)
					{
						this.OutPutErrorLog("Transfer_characteristics");
						return false;
					}

					//1080P[8-4]
					if (this.mpeg4.Matrix_coefficients != 1)
					{
						this.OutPutErrorLog("Matrix_coefficients");
						return false;
					}
				}

				// 1080P[8-4]
				if (this.mpeg4.Video_full_range_flag)
				{

					this.OutPutErrorLog("Video_full_range_flag");
					return false;
				}

				// 1080P[8-5]
				if (this.mpeg4.Chroma_loc_info_present_flag)
				{
					this.OutPutErrorLog("Chroma_loc_info_present_flag");
					return false;
				}
			}
			else
			{
				// As in the 1080i check, only widths 1920 and 1440 are accepted.
				this.OutPutErrorLog("HorizontalSize");
				return false;
			}

			return true; 
		}

		/// <summary>
		/// Rules for 720p. There is only one width, so no width branch, and HorizontalSize and
		/// VerticalSize are not compared; only the macroblock counts are. The coded size is (79 +
		/// 1) × 16 = 1280 by (44 + 1) × 16 = 720, which is why every crop offset must be zero.
		/// </summary>
		private bool Format_720pCheck()
		{
			// 720P[5]

			if (this.mpeg4.BitRate > 40000000)
			{
				this.OutPutErrorLog("BitRate");
				return false;
			}

			// 720P[1-1]

			// 720P[3-1] 
			if ((this.mpeg4.FrameRateCode != VideoFrameRate.Rate_59_94)
				&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_50_00)
				&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_29_97)
				&& (this.mpeg4.FrameRateCode != VideoFrameRate.Rate_24_00))
			{
				// Four rates pass here, including 59.94 and 50.00, which none of the other format
				// checks accept.
				this.OutPutErrorLog("FrameRateCode");
				return false;
			}

			// 720P[4-1] 
			if (this.mpeg4.Aspect_ratio_idc != 1)
			{
				this.OutPutErrorLog("Aspect_ratio_idc");
				return false;
			}

			// 720P[5-1] 
			if (this.mpeg4.Pic_width_in_mbs_minus1 != 79)
			{
				this.OutPutErrorLog("Pic_width_in_mbs_minus1");
				return false;
			}

			// 720P[6-1] 
			if (this.mpeg4.Pic_height_in_map_units_minus1 != 44)
			{
				this.OutPutErrorLog("Pic_height_in_map_units_minus1");
				return false;
			}

			// 720P[6-2] 
			if (!this.mpeg4.FrameMbsOnlyFlag)
			{
				this.OutPutErrorLog("FrameMbsOnlyFlag");
				return false;
			}

			// 720P[7-1]
			if (this.mpeg4.Frame_crop_left_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_left_offset");
				return false;
			}

			// 720P[7-2]
			if (this.mpeg4.Frame_crop_right_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_right_offset");
				return false;
			}

			// 720P[7-3]
			if (this.mpeg4.Frame_crop_top_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_top_offset");
				return false;
			}

			// 720P[7-4]
			if (this.mpeg4.Frame_crop_bottom_offset != 0)
			{
				this.OutPutErrorLog("Frame_crop_bottom_offset");
				return false;
			}

			//720P[8-1]

			if (this.mpeg4.Colour_description_present_flag)
			{
				// 720P[8-2]
				if (this.mpeg4.Colour_primaries != 1)
				{
					this.OutPutErrorLog("Colour_primaries");
					return false;
				}

				//720P[8-3]
				if (this.mpeg4.Transfer_characteristics != 1)
				{
					this.OutPutErrorLog("Transfer_characteristics");
					return false;
				}

				//720P[8-4]
				if (this.mpeg4.Matrix_coefficients != 1)
				{
					this.OutPutErrorLog("Matrix_coefficients");
					return false;
				}
			}

			// 720P[8-4]
			if (this.mpeg4.Video_full_range_flag)
			{

				this.OutPutErrorLog("Video_full_range_flag");
				return false;
			}

			// 720P[8-5]
			if (this.mpeg4.Chroma_loc_info_present_flag)
			{
				this.OutPutErrorLog("Chroma_loc_info_present_flag");
				return false;
			}
	
			return true; 
		}

		/// <summary>
		/// Records only the field name; it neither logs nor builds a message. A later call
		/// overwrites an earlier name, and the AuthAppResult overload reads it.
		/// </summary>
		public void OutPutErrorLog(string s_ErrContent)
		{
			this.m_ErrMsg = s_ErrContent; 
		}

		/// <summary>
		/// Turns the recorded field name into the result. With no recorded name, the result is left
		/// as plain Error with no message. With a name, the NotSupported resource text is formatted
		/// with the file path as argument 0 and the field name as argument 1, and the code becomes
		/// DataEngine_BdSpecAssetValueError.
		/// </summary>
		public AuthAppResult OutPutErrorLog(AuthAppResult resultClass)
		{
			if (this.m_ErrMsg == null) 
			{
				resultClass.Code = AuthAppResultCode.Error;
				return resultClass; 
			}
			// Reads mpeg4.FilePath, so this branch depends on BdAnalyze having stored the asset
			// first.
			resultClass.Message =
				string.Format(MessageResourceAccessor.GetMessage("NotSupported"), this.mpeg4.FilePath,  this.m_ErrMsg);
			resultClass.Code = AuthAppResultCode.DataEngine_BdSpecAssetValueError;

			return resultClass; 
		}


	}
}
