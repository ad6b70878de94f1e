/*
 * Serializable region records: RegionInfoStruct moves a region by direction and magnitude pairs,
 * RegionRectStruct gives an absolute rectangle with a background palette entry.
 */
using System;


namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct RegionInfoStruct
    {
        public HorizontalDirectionType HorizontalPositionDirection;
        /// <summary>
        /// Unsigned magnitude; the direction field before it supplies the sign.
        /// </summary>
        public UInt16 HorizontalPositionDelta;
        public VerticalDirectionType VerticalPositionDirection;        
        public UInt16 VerticalPositionDelta;
    }

    [Serializable]
    public struct RegionRectStruct
    {
        public UInt16 HorizontalPos;
        public UInt16 VerticalPos;
        public UInt16 Width;
        public UInt16 Height;
        public byte BackgroundPaletteEntryIDRef;
    }
}
