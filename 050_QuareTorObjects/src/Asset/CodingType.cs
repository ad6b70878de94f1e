namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// These are internal codes, not stream_type values. For example, MPEG-2 video is 0x01 here but
    /// 0x02 in StreamCodingType, so never cast one enum to the other.
    /// </summary>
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
        Audio_RALMEDEX = 0x08,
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
        // Wave format kinds that ProjectMngCore.ConvertToCondingType and SetAudio (031) name;
        // no coding type above means the same.
        LINEAR_PCM_BE = 0x15,
        LINEAR_ULAW = 0x16,
        LINEAR_ALAW = 0x17,
        LINEAR_PCM_BE_4BIT = 0x18,
        INTEL_IMAADPCM = 0x19,
        MS_IMAADPCM = 0x1A,
        ACM_IMAADPCM = 0x1B,
        CD2VSD_ADPCM = 0x1C,
        CD2VSD_VARITABLE_ADPCM = 0x1D,
        DVI4 = 0x1E,
        VOX = 0x1F,
        DVI_IMAADPCM = 0x20,
        OKI_ADPCM = 0x21,
        OKI_ADPCM_NIBBLE = 0x22,
        MS_ADPCM = 0x23,
        MPEGAUDIO = 0x24,
        OKI_ADCPM4B = 0x25,
        YAMAHA_ADPCM = 0x26,
        GSM610 = 0x27,
        FLAC = 0x28
    }
}
