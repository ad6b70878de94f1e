using System;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// Serializable 16-bit horizontal and vertical position of a button.
    /// </summary>
    [Serializable]
    public struct ButtonPositionStruct
    {
        public UInt16 HorizontalPosition;
        public UInt16 VerticalPosition;
    }
}
