using System;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	///  AVCTiming_and_HRD_Descriptor の概要の説明です。
	/// </summary>
	[Serializable]
	public struct AVCTimingAndHRDDescriptorStruct
	{
		public bool			bHRDManagementValidFlag;// bHRD_Management_Valid_Flag ( hrd_management_valid_flag ) ?
		public bool			bPictureAndTimingIntoPreset;//bPictureAndTimingIntoPreset ( Preset・を使⽤しない時KBDは使⽤禁⽌(0) )
		public bool			b90kHzFlag;					// b90kHzFlag(90kHzのクロックを使⽤する時 (0) )
		/// <summary>
		/// N and K are stored as given. Nothing in this struct checks them against the frame rate.
		/// </summary>
		public ulong		N;							// N - frame_rate規格で定めた値
		public ulong		K;							// K - frame_rate規格で定めた値
		public ulong		NumUnitsInTick;				// NumUnitsInTick
		public bool			FixedFrameRateFlag;			// - fixed_framerete_flag(現在のkBDではalways true)
		public bool			TemporalPOCFlag;			// - temporal_point_of_coding_flag(PC-STREAMビデオでは常にfalse([0])
		public bool			PictureToDisplayConversionFlag;// - picture_to_display_conversion_flag (ビデオで一番目のfield_info()が表す ⽅向。注) 0(top_field_first),1(bottom_field_firstかも)
	}
}
