/*
 * Raw field holders for the MPEG-2 sequence display extension and sequence extension, one member
 * per header field.
 */
using System;

namespace QuareTor.Objects.Asset
{
    //----------------------------------
    // MPEG2 SequenceDisplayExtension
    //----------------------------------
    public struct MPEG2SequenceDisplayExtension
    {
        public byte video_format;
        public byte colour_description;
        public byte colour_primaries;
        public byte transfer_characteristics;
        public byte matrix_coefficients;
        /// <summary>
        /// An int because the display size fields are 14 bits wide, too wide for a byte.
        /// </summary>
        public int display_horizontal_size;
        public byte marker_bit;
        public int display_vertical_size;
    }

    //----------------------------------
    // MPEG2 SequenceExtension
    //----------------------------------
    public struct MPEG2SequenceExtension
    {
        public int ProfileAndLevel;
        public byte HorizontalSizeExtension;
        public byte VerticalSizeExtension;
        public Int32 BitRateExtension;
        public byte ProgressiveSequence;
        public Int32 ChromaFormat;
        public Int32 VBVBufferSizeExtension;
        public Int32 LowDelay;
        /// <summary>
        /// MPEG-2 scales the base frame rate by (n+1)/(d+1); with n = 1 and d = 0, 30000/1001
        /// doubles to 60000/1001.
        /// </summary>
        public Int32 FrameRateExt_n;
        public Int32 FrameRateExt_d;
    }
}
