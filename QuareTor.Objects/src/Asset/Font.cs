/*
 * Serializable font records: FontInfoStruct gives a size change as direction plus magnitude,
 * FontStruct a font by ID and asset with style, size and palette entries.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct FontInfoStruct
    {
        public IncDecType SizeIncDec;
        public byte SizeDelta;
    }

    [Serializable]
    public struct FontStruct
    {
        public byte FontIDRef;
        public FontAsset FontRef;
        public FontStyleType FontStyle;
        public byte FontSize;
        public byte PaletteEntryIDRef;
        public byte OutLinePaletteEntryIDRef;
        public OutlineTicknessType OutLineThickness;
    }
}
