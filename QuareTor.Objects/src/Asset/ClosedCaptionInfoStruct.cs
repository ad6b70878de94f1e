/*
 * Serializable closed-caption settings: a language string, a service number byte and four boolean
 * flags.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct ClosedCaptionInfoStruct
    {
        public string Lauguage;
        public bool bCCType;
        public bool bLine21Number;
        public byte CaptionServiceNumber;
        public bool bEasyReader;
        public bool bWideAspectRatio;
    }
}
