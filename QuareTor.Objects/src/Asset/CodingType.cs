/*
 * Asset coding identifiers for video, audio, graphics, text, still image, font, sound and other
 * data, numbered without gaps from 0 (unknown) to 0x1D.
 */
namespace QuareTor.Objects.Asset
{
    public enum CodingType
    {
        Unknown = 0,
        Video_MPEG2 = 0x01,
        Video_MPEG4AVC = 0x02,
        Video_VC1 = 0x03,
        Audio_Wave = 0x04,
        Audio_AC3 = 0x05,
        Audio_DolbyDigitalPlus_Primary = 0x06,
		Audio_DolbyLossless = 0x07,
        Audio_DTS = 0x08,
        Audio_DTSHD = 0x09,
        Audio_DolbyDigitalPlus_Secondary = 0x0A,
        Audio_DTSHDLBR_Secondary = 0x0B,
        PresentionGraphics = 0x0C,
        InteractiveGraphics = 0x0D,
        TextSubtitle = 0x0E,
		Still_TIFF = 0x0F,
        Still_PNG = 0x10,
        Still_OSDImage = 0x11,
        Font_OpenType = 0x12,
        Sound_Wave = 0x13,
        Jar = 0x14,
        /// <summary>
        /// These numbers differ from the StreamCodingType byte values, e.g. MPEG-2 video is 0x01
        /// here and 0x02 there, so converting needs a mapping, not a cast.
        /// </summary>
        Video_MPEG4MVC = 0x15,
        // Codings that only the data editor engine (035) names; no coding above means the same.
        IMAGE_PRIMARY = 0x16,
        IMAGE_SECONDARY = 0x17,
        STILLIMAGE = 0x18,
        Queue = 0x19,
        NinetyTwelveBitIg = 0x1A,
        QuareTorJavaCredit = 0x1B,
        QuareTorJavaCriptivaImage = 0x1C,
        BdMv = 0x1D
    }
}
