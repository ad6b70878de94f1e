/*
 * AVC level and profile codes equal to the coded level_idc and profile_idc numbers, so level 3.1
 * is 31 and High profile is 100; any other coded number has no member.
 */
namespace QuareTor.Objects.Asset
{
    public enum MPEG4Level
    {
        Unknown = 0,
        Level_1 = 10,
        Level_1_1 = 11,
        Level_1_2 = 12,
        Level_1_3 = 13,
        Level_2 = 20,
        Level_2_1 = 21,
        Level_2_2 = 22,
        Level_3_0 = 30,     // 720X480 29.97i
        Level_3_1 = 31,     // 1280X720 59.94p
        Level_3_2 = 32,
        Level_4_0 = 40,     // 1920X1080i 1440X1080i
        Level_4_1 = 41,
        Level_4_2 = 42,
        Level_5_0 = 50,
        Level_5_1 = 51
    }


    public enum MPEG4Profile
    {
        Unknown = 0,
        BaseLineProfile = 66,
        MainProfile = 77,
        ExtendedProfile = 88,
        HighProfile = 100
    }
}
