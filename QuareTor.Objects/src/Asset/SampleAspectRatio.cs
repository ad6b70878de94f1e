/*
 * Sample aspect ratio codes: 1 to 13 give one sample's width:height, 0 is unspecified, 14 reserved
 * and 15 means sizes are sent explicitly.
 */
namespace QuareTor.Objects.Asset
{
	//MPEG2 Sequence Extensionのaspect_ratio_informationから抽出したサンプル縦横比
	public enum SampleAspectRatio
	{
		Unspecified = 0,
		_1_1_square = 1,
		_12_11 = 2,
		_10_11 = 3,
		_16_11 = 4,
		_40_33 = 5,
		_24_11 = 6,
		_20_11 = 7,
		_32_11 = 8,
		_80_33 = 9,
		_18_11 = 10,
		_15_11 = 11,
		_64_33 = 12,
		_160_99 = 13,
		SMPTE_Reserved = 14,
        Aspect_width_and_height_transmitted = 15
	}
}
