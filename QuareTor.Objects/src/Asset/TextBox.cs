/*
 * Serializable text box records: TextBoxInfoStruct changes position and size by deltas, each a
 * direction or IncDecType byte with an unsigned magnitude; TextBoxStruct gives the absolute box
 * and its text flow and alignment.
 */
using System;


namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct TextBoxInfoStruct
    {
        public HorizontalDirectionType HorizontalPositionDirection;
        public UInt16 HorizontalPositionDelta;
        public VerticalDirectionType VerticalPositionDirection;
        public UInt16 VerticalPositionDelta;
        public IncDecType WidthIncDec;
        public UInt16 WidthDelta;
        public IncDecType HeightIncDec;
        public UInt16 HeightDelta;
    }

    [Serializable]
    public struct TextBoxStruct
    {
        public UInt16 HorizontalPos;
        public UInt16 VerticalPos;
        public UInt16 Width;
        public UInt16 Height;
        public TextFlowType TextFlow;
        public TextHorizontalAlignmentType HorizontalAlignment;
        public TextVerticalAlignmentType VerticalAlignment;
    }
}
