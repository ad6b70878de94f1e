/*
 * Enumerations for the analyzers. The WAVE group holds speaker layouts, a bit-flag speaker mask,
 * sampling-rate and sampling-frequency codes with their Hz values, and the accepted sample widths.
 * The Video group holds frame-size and TV-system codes. BdWaveAnalyze casts raw numbers onto
 * ChannelAssignment and compares against SamplingFrequencyValue.
 */
using System;

namespace QuareTor.Library.BdAnalyze
{
    #region <WAVE> Enum-types.

    /// <summary>
    /// An enums indicate the speaker configuration.
    /// </summary>
    public enum ChannelAssignment
    {
        /// <summary>
        /// No member has the value 2, so a raw 2 cast to this enum matches no name.
        /// </summary>
        mono = 1,
        stereo = 3,
        L_C_R = 4,
        L_R_S = 5,
        L_C_R_S = 6,
        L_R_LS_RS = 7,
        L_C_R_LS_RS = 8,
        L_C_R_LS_RS_IFE = 9,
        L_C_R_LS_CS1_CS2_RS = 10,
        L_C_R_LS_CS1_CS2_RS_IFE = 11,
    }

    /// <summary>
    /// An enums indicate the speaker activity.
    /// </summary>
    public enum SpkrActivityMask
    {
        /// <summary>
        /// Each value is a distinct power of two, so speakers combine with bitwise OR; for example,
        /// C | LR | LsRs gives 7.
        /// </summary>
        C = 1,
        LR = 2,
        LsRs = 4,
        LFE1 = 8,
        Cs = 16,
        LhRh = 32,
        LsrRsr = 64,
        Ch = 128,
        Oh = 256,
        LcRc = 512,
        LwRw = 1024,
        LssRss = 2048,
        LFE2 = 4096,
        LhsRhs = 8192,
        Chr = 16384,
        LhrRhr = 32768,
    }

    /// <summary>
    /// An enums indicate the Sampling rate.
    /// </summary>
    public enum SamplingRate
    {
        Rate_48 = 0,
        Rate_44_1 = 1,
        Rate_32 = 2
    }

    /// <summary>
    /// These values are in Hz, unlike the index codes in SamplingRate.
    /// </summary>
    public enum SamplingRateValue
    {
        Rate48 = 48000,
        Rate44_1 = 96000,
        Rate32 = 32000
    }


    public enum SamplingFrequencyValue
    {
        Freq48kHz = 48000,
        Freq96kHz = 96000,
        Freq192kHz = 192000
    }

    /// <summary>
    /// An enums indicate the Sampling frequency.
    /// </summary>
    public enum SamplingFrequency
    {
        /// <summary>
        /// These are coded values rather than Hz; Freq_Unknown (-1) lies outside the 0 to 15 coded
        /// range.
        /// </summary>
        Freq_Unknown = -1,
        Freq_Reserved_0 = 0,
        Freq_48kHz = 1,
        Freq_Reserved_2 = 2,
        Freq_Reserved_3 = 3,
        Freq_96kHz = 4,
        Freq_Reserved_5 = 5,
        Freq_Reserved_6 = 6,
        Freq_Reserved_7 = 7,
        Freq_Reserved_8 = 8,
        Freq_192kHz = 9,
        Freq_Reserved_10 = 10,
        Freq_Reserved_11 = 11,
        Freq_48_192kHz = 12,
        Freq_Reserved_13 = 13,
        Freq_48_92kHz = 14,
        Freq_Reserved_15 = 15
    }

    /// <summary>
    /// An enums indicate the value of LPBitsPerSample of LPCM.
    /// </summary>
    public enum BitsPerSample
    {
        /// <summary>
        /// Each value equals its width in bits, so it can be compared directly with a bit count.
        /// </summary>
        Bits_PerSample_16 = 16,
        Bits_PerSample_20 = 20,
        Bits_PerSample_24 = 24, 
    }

    #endregion

    #region <Video> Enum-types.

    public enum VideoFormat
    {
        /// <summary>
        /// Each value other than the unknown one is a pixel dimension.
        /// </summary>
        Format_Unknown = 0,

        Format_480 = 480,

        Format_576 = 576,

        Format_720 = 720,

        Format_1080 = 1080,

        Format_1280 = 1280,

        Format_1440 = 1440,

        Format_1920 = 1920
    }

    public enum TvSystems
    {
        TvSystems_Unkown = 0x00,

        TvSystems_NTSC = 0x01,

        TvSystems_PAL = 0x02,

        TvSystems_1920_1080 = 0x03,

        TvSystems_1280_720 = 0x04
    }

    #endregion
}
