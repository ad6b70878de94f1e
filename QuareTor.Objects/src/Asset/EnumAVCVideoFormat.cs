/*
 * AVC video format codes; each name reads width, height, frame rate with _ for the decimal point,
 * scan suffix and aspect ratio, and -1 is unknown.
 */
namespace QuareTor.Objects.Asset
{
    public enum EnumAVCVideoFormat
    {
        EnumUnknown = -1,
        Enum720_480_29_97_int_4_3 = 0,
        Enum720_480_29_97_int_16_9 = 1,
        Enum720_576_25_int_4_3 = 2,
        Enum720_576_25_int_16_9 = 3,
        Enum1280_720_23_976_pro_16_9 = 4,
        Enum1280_720_24_pro_16_9 = 5,
        Enum1280_720_50_pro_16_9 = 6,
        Enum1280_720_59_94_pro_16_9 = 7,
        Enum1440_1080_23_976_pro_16_9 = 8,
        Enum1440_1080_24_pro_16_9 = 9,
        Enum1440_1080_25_int_16_9 = 10,
        Enum1440_1080_29_97_int_16_9 = 11,
        Enum1920_1080_23_976_pro_16_9 = 12,
        Enum1920_1080_24_pro_16_9 = 13,
        Enum1920_1080_25_int_16_9 = 14,
        Enum1920_1080_29_97_int_16_9 = 15,
        /// <summary>
        /// Codes 16 to 23 add the other 720-wide formats after the 1920 ones, so numeric order does
        /// not follow resolution.
        /// </summary>
        Enum720_480_23_976_pro_4_3 = 16,
        Enum720_480_23_976_pro_16_9 = 17,
        Enum720_480_24_pro_4_3 = 18,
        Enum720_480_24_pro_16_9 = 19,
        Enum720_480_29_97_pro_4_3 = 20,
        Enum720_480_29_97_pro_16_9 = 21,
        Enum720_576_25_pro_4_3 = 22,
        Enum720_576_25_pro_16_9 = 23,
    };
}
