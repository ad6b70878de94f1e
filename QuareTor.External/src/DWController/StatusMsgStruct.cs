using System;
using System.Runtime.InteropServices;

namespace QuareTor.External.DWController
{
    /// <summary>
    /// Field order and Pack = 8 fix the native layout, so reordering or adding fields breaks the
    /// exchange with the external module. Both strings marshal as ANSI char pointers, and FileName
    /// may be null when no file applies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8) ]
    public struct StatusMsgStruct
    {
        // 1: Start Signals 
        // 2: Exit Signals 
        // 3: Status Changed Signals 
        // 4: Progress Changed Signals 
        // 5: Error Case
        // 6: File Complete Signal (Module dependent, can be used to signal whichever file is needed.  This signal is helpful for running DaisyWorks offline because the paths of files are given instead of just the status number)
        // 7: Error Report popup
        public short Type;

        // The current status code (see DWStatus.txt)
        public int StatusNum;

        // The status Message
        [MarshalAs( UnmanagedType.LPStr ) ]
        public string MsgStr;

        // Optional param. Filled in if there is a file associated with the status
        [MarshalAs( UnmanagedType.LPStr ) ]
        public string FileName;

        // The current progress percentage.  ( 0.0 ->  1.0 Scaled )
        public float Percentage;
    }
}
