/*
 * Character code of text subtitle strings, as a byte.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // TextSTCharactorCode Data
    //-------------------------------------
    public enum TextSTCharactorCode : byte
    { 
        Reserved = 0,
        Unicode_2_0_UTF_8 = 1,
        Unicode_2_0 = 2,
		/// <summary>
		/// Shares 2 with Unicode_2_0, so ToString on 2 may give either name.
		/// </summary>
		Unicode_2_0_UTF_16BE = 2,
        ShiftJIS = 3,
        KSC_5601_1987 = 4,
        GB_18030_2000 = 5,
        GB_2312 = 6,
        Big_5 = 7
    };
}
