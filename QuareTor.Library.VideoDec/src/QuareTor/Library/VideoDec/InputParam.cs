/*
 * Holds a file path, a pts value and a frame rate as public fields.
 */
using Microsoft.VisualC;

namespace QuareTor.Library.VideoDec
{
    [MiscellaneousBits(1)]
    public class InputParam
    {
        public string vesFilePath;

        public ulong pts;

        public int videoFrameRate;
    }
}
