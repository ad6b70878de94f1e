using System.Runtime.InteropServices;

namespace QuareTor.Library.VideoDec
{
    /// <summary>
    /// Native frame buffer of the sample grabber callback. Module reaches it by offset only: buffer
    /// pointer at 0, buffer size at 4, two more ints at 8 and 12, the "frame ready" event handle at
    /// 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct BufferCBParam
    {
    }
}
