/*
 * Defines inline tag type codes and walks byte sequences of such tags in subtitle text, either
 * collecting font asset IDs or finding and rewriting palette entry ID bytes. All three walkers use
 * one layout: a leading byte that is skipped, a type byte, a length byte, then that many payload
 * bytes, so each step consumes 3 plus the length. A walk ends once the array's byte count is used
 * up.
 */
using System;

namespace QuareTor.Library
{
    /// <summary>
    /// Tag type codes, matched against the second byte of each tag.
    /// </summary>
    public class InlineDef
    {
        public const byte INLINE_TEXT_START = 0x01;
        public const byte INLINE_FONT_SET = 0x02;
        public const byte INLINE_FONT_STYLE = 0x03;
        public const byte INLINE_FONT_SIZE = 0x04;
        public const byte INLINE_FONT_COLOR = 0x05;
        public const byte INLINE_LINE_BREAK = 0x0a;
        public const byte INLINE_ENDOF_INLINE_STYLE = 0x0b;
    }

    public class RegionSubTitleLib
    {
        /// <summary>
        ///     FontAsset設定が含まれているかをチェックし、含まれる場合はそのFontAssetIDのリストを返す
        /// </summary>
        public static System.Collections.ArrayList GetFontAssetIDList(byte[] textData)
        {
            // Stays empty for null input or when no font set tag appears.
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            if (textData != null)
            {
                int length = textData.Length;
                long fontID;

                int pos = 0;
                int startpos = 0;
                byte tagType;
                byte tagLen;
                while (length > 0)
                {
                    startpos = pos;
                    pos += 1;
                    tagType = textData[pos++];
                    tagLen = textData[pos++];
                    if (tagType == InlineDef.INLINE_FONT_SET)
                    {
                        // The payload starts with an 8-byte ID read in the machine's byte order; a
                        // repeated ID is added once, so the list keeps first-appearance order.
                        fontID = BitConverter.ToInt64(textData, pos);
                        if (!list.Contains(fontID))
                        {
                            list.Add(fontID);
                        }
                    }
                    pos += tagLen;
                    // Example: a font set tag with length 8 consumes 11 bytes, so an 11-byte array
                    // is done after one step; the array must hold only whole tags.
                    length -= pos - startpos;
                }
            }
            return list;
        }


        /// <summary>
        ///     ENTRY_IDの0xff、0xfeが使われていた場合は、
        ///     それぞれを0xfe、newEntryID に変更する。
        /// </summary>
        public static bool ConvertPaletteEntryIDRef(byte[] textData, byte newEntryID)
        {
            // The array is rewritten in place, and this flag reports whether any byte changed.
            bool fixedText = false;

            if (textData != null)
            {
                int length = textData.Length;

                int pos = 0;
                int startpos = 0;
                byte tagType;
                byte tagLen;
                while (length > 0)
                {
                    startpos = pos;
                    pos += 1;
                    tagType = textData[pos++];
                    tagLen = textData[pos++];
                    if (tagType == InlineDef.INLINE_FONT_STYLE)
                    {
                        // For a font style tag the entry ID is the second payload byte; for a font
                        // color tag it is the first.
                        if (textData[pos + 1] == 0xff)
                        {
                            textData[pos + 1] = 0xfe;
                            fixedText = true;
                        }
                        else if (textData[pos + 1] == 0xfe &&
                            newEntryID != 0xfe)
                        {
                            // Because this is an else branch, a byte just changed from 0xff to
                            // 0xfe is not remapped again in the same pass; with newEntryID 0x10,
                            // 0xfe becomes 0x10 and 0xff becomes 0xfe. When newEntryID is 0xfe, an
                            // existing 0xfe is left alone and not counted as a change.
                            textData[pos + 1] = newEntryID;
                            fixedText = true;
                        }
                    }
                    else if (tagType == InlineDef.INLINE_FONT_COLOR)
                    {
                        if (textData[pos] == 0xff)
                        {
                            textData[pos] = 0xfe;
                            fixedText = true;
                        }
                        else if (textData[pos] == 0xfe &&
                            newEntryID != 0xfe)
                        {
                            textData[pos] = newEntryID;
                            fixedText = true;
                        }
                    }
                    pos += tagLen;
                    length -= pos - startpos;
                }
            }
            return fixedText;
        }

        /// <summary>
        ///     ENTRY_IDの0xff、0xfeが使われているかをチェックし、
        ///     結果をisFF、isFEに返す
        /// </summary>
        public static void CheckPaletteEntryIDRef(byte[] textData, ref bool isFF, ref bool isFE)
        {
            // Both flags are reset first, so null data leaves both false.
            isFF = false;
            isFE = false;

            if (textData != null)
            {
                int length = textData.Length;

                int pos = 0;
                int startpos = 0;
                byte tagType;
                byte tagLen;
                while (length > 0)
                {
                    startpos = pos;
                    pos += 1;
                    tagType = textData[pos++];
                    tagLen = textData[pos++];
                    if (tagType == InlineDef.INLINE_FONT_STYLE)
                    {
                        if (textData[pos + 1] == 0xff)
                        {
                            isFF = true;
                        }
                        else if (textData[pos + 1] == 0xfe)
                        {
                            isFE = true;
                        }
                    }
                    else if (tagType == InlineDef.INLINE_FONT_COLOR)
                    {
                        if (textData[pos] == 0xff)
                        {
                            isFF = true;
                        }
                        else if (textData[pos] == 0xfe)
                        {
                            isFE = true;
                        }
                    }
                    // Stops scanning once both values have been seen, since nothing more can
                    // change.
                    if (isFF && isFE)
                    {
                        return;
                    }
                    pos += tagLen;
                    length -= pos - startpos;
                }
            }
        }
    }

}
