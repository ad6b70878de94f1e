/*
 * Validates and corrects text subtitle data: control bytes in subtitle byte streams, the font size
 * range, the number of characters per dialog presentation segment, overlap between regions, and
 * region and text-box geometry against the video frame. Subtitle text is a byte stream of records,
 * each with a three-byte header followed by a payload whose length comes from the header. Each
 * method reads that header in its own layout. The Correct methods return adjusted copies of
 * rectangles and deltas, while the Check methods only return true or false.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;

using QuareTor.Common.Interface;
using QuareTor.Library.Mui;
using QuareTor.Library.Mpeg2Decoder;
using QuareTor.Library;
using QuareTor.Resource;
using QuareTor.Common.Exceptions;

namespace QuareTor.Objects.Asset
{
	///----------------------------------------------------------------------------------------
	/// <summary>
	///   TextSTのAXMLデータの制御チェッククラス
	/// </summary>
	///----------------------------------------------------------------------------------------
	public abstract class TextSTCheck
	{
		/// <summary>
		/// DialogPresentationSegmentの最大文字数
		/// </summary>
		private const int MAX_NUMBEROF_CHARACTERS_IN_DPS = 200;

        /// <summary>
        /// 字幕文字が字幕開始制御文字以外にCharに入っているかどうかチェック
        /// </summary>
        /// <param name="src"></param>
        /// <param name="nOffset"></param>
        /// <returns></returns>
        public static bool VerifyCharacter(byte[] src, int nOffset)
        {
            // Returns false for null or for arrays shorter than two bytes. Otherwise it inspects
            // only the byte at nOffset, which must be a valid index, and for codes 0x03 to 0x05
            // the next byte must exist too.
            bool bret = true;
            if (src == null)
                return false;
            if (src.Length < 2)
                return false;

            switch (src[nOffset])
            {
                case 0x01://字幕開始制御文字
                    // The start marker is accepted only as the very first byte.
                    if (nOffset != 0)
                        bret = false;
                    break;
                case 0x0B://字幕終了制御文字
                    // The end marker is accepted only as the last byte.
                    if (nOffset != (src.Length - 1))
                        bret = false;
                    break;
                case 0x03://Control sequence Start Character, Control sequence 1 Byte
                case 0x04://Control sequence Start Character, Control sequence 2 Byte
                case 0x05://Control sequence Start Character, Control sequence 1 Byte
                    // The byte after one of these control codes is read as its length, and a
                    // length of exactly 1 is rejected.
                    byte glen = src[nOffset + 1];
                    if (glen == 0x01)
                        bret = false;
                    break;

                default:
                    break;
            }
            return bret;
        }

        public static bool CheckFontSize(TextSTRegionStyle region_style, byte[] region_subtitle)
        {
            int length = region_subtitle.Length;
            int textIndex = 0, oldIndex = 0;
            byte code = 0, glen = 0;
            ushort min_delta = 0, max_delta = 0, min_size = 0, max_size = 0;
            // The range starts at the style's base font size, so the base size always takes part
            // in the final check.
            min_size = region_style.Font.FontSize;
            max_size = region_style.Font.FontSize;

            // The final test passes when min_delta <= min_size - 8 and max_size + max_delta <=
            // 144. For example, min_delta 10, min_size 24, max_size 48 and max_delta 20 give 10 <=
            // 16 and 68 <= 144, so it returns true. Because the ushort values are promoted to int,
            // min_size - 8 can go below zero without wrapping.
            region_style.GetMinMaxFontSizeDelta(ref min_delta, ref max_delta);

            // Each record skips one byte, reads a code and a payload length glen, then skips glen
            // payload bytes. length drops by 3 + glen per record, and the loop stops once it
            // reaches zero or below.
            while (length > 0)
            {
                oldIndex = textIndex;
                textIndex++;
                code = region_subtitle[textIndex++];
                glen = region_subtitle[textIndex++];
                // A code 0x04 record carries a font size in its first payload byte, which widens
                // the min/max range.
                if (code == (byte)0x04)
                {
                    byte size = region_subtitle[textIndex];
                    if (min_size > size)
                        min_size = size;
                    if (max_size < size)
                        max_size = size;
                }
                textIndex += glen;
                length -= (textIndex - oldIndex);
            }

            //フォントサイズにより－８、＋８のチェック
            if (min_delta <= min_size - 8 && max_size + max_delta <= 144)
                return true;

            return false;
        }

        /// <summary>
        /// DialogPresentationSegment単位の文字数チェック。超えた場合、falseを返す。
        /// </summary>
        /// <param name="dialogRegions"></param>
        /// <param name="charCode"></param>
        /// <returns></returns>
        public static bool CheckNumberOfCharacters(ArrayList dialogRegions, TextSTCharactorCode charCode)
        {
            // The count is taken across all regions together, so it applies to the whole segment,
            // not to each region.
            int nNumberOfCharacters = 0;
            foreach (TextSTDialogRegion region in dialogRegions)
            {
                byte[] dataArray = region.RegionSubtitle.TextData;
                // Regions with no text data add nothing to the count.
                if (dataArray == null || dataArray.Length == 0)
                {
                    continue;
                }

                byte code = 0;
                byte glen = 0;
                string result;
                // Each record has three header bytes: a skipped byte, a code and a payload length
                // glen. The loop's increment then jumps over the glen payload bytes.
                for (int i = 0; i < dataArray.Length; i += (int)glen)
                {
                    byte size = dataArray[i++];
                    code = dataArray[i++];
                    glen = dataArray[i++];
                    switch (code)
                    {
                        case 0x01://文字列
                            result = "";
                            // The characters decoded from the payload are counted, not its bytes.
                            // For example, 4 bytes of UTF-16 big-endian text count as 2
                            // characters. Any other character code leaves the result empty and
                            // adds 0.
                            switch (charCode)
                            {
                                case TextSTCharactorCode.Unicode_2_0_UTF_8:
                                    result = Encoding.UTF8.GetString(dataArray, i, (int)glen);
                                    break;
                                case TextSTCharactorCode.Unicode_2_0:
                                    result = Encoding.BigEndianUnicode.GetString(dataArray, i, (int)glen);
                                    break;
                            }
                            nNumberOfCharacters += result.Length;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Exactly 200 characters still passes; 201 fails.
            if (nNumberOfCharacters > MAX_NUMBEROF_CHARACTERS_IN_DPS)
                return false;

            return true;
        }


        private static Rectangle GetRegionRect(TextSTDialogRegion region)
        {
            // Returns an empty rectangle when there is no region style, and callers treat Width 0
            // as "no region".
            Rectangle rect = new Rectangle(0, 0, 0, 0);
            if (region.RegionStyleRef == null)
                return rect;

            RegionRectStruct regionRect = region.RegionStyleRef.GetRegionRect();
            rect.X = regionRect.HorizontalPos;
            rect.Y = regionRect.VerticalPos;
            rect.Width = regionRect.Width;
            rect.Height = regionRect.Height;
            return rect;
        }

        /// <summary>
        /// GPで表示される1つの文書字幕の重なりをチェック
        /// </summary>
        /// <param name="dialogRegions"></param>
        /// <returns></returns>
        public static bool CheckRegionOverlapInGP(ArrayList dialogRegions)
        {
            // Zero or one region cannot overlap anything.
            if (dialogRegions.Count <= 1)
                return true;

            // Each pair (i, j) with i < j is tested exactly once, and regions with zero width are
            // skipped on either side.
            for(int i = 0 ; i < dialogRegions.Count - 1; i++)
            {
                TextSTDialogRegion region1 = (TextSTDialogRegion)dialogRegions[i];
                Rectangle rect1 = GetRegionRect(region1);
                if (rect1.Width == 0)
                    continue;
                for (int j = i + 1; j < dialogRegions.Count; j++)
                {
                    TextSTDialogRegion region2 = (TextSTDialogRegion)dialogRegions[j];
                    Rectangle rect2 = GetRegionRect(region2);
                    if (rect2.Width == 0)
                        continue;
                    // Rectangle.IntersectsWith uses strict bounds, so regions that only share an
                    // edge pass. For example, (0,0,100,50) and (0,50,100,50) do not intersect.
                    if (rect1.IntersectsWith(rect2) == true)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RegionRectの移動を修正する
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="videoWidth"></param>
        /// <param name="videoHight"></param>
        /// <param name="colorID"></param>
        /// <returns></returns>
        public static RegionRectStruct CorrectRegionRect(Rectangle rect, ushort videoWidth, ushort videoHight, byte colorID)
        {
            // Moves the rectangle into the frame without changing its size. Position, size and
            // colour are first copied as they are, and then each edge is corrected.
            RegionRectStruct inRect = new RegionRectStruct();

            inRect.HorizontalPos = (ushort)rect.Left;
            inRect.VerticalPos = (ushort)rect.Top;
            inRect.Width = (ushort)rect.Width;
            inRect.Height = (ushort)rect.Height;
            inRect.BackgroundPaletteEntryIDRef = colorID;
            // The left-edge check runs before the right-edge check, so when both apply, the
            // right-edge value overrides it.
            if (rect.Left < 0)
            {
                inRect.HorizontalPos = 0;
            }
            // A rectangle that sticks out on the right is shifted left to end at the frame edge.
            // For example, Left 1800, Width 200 and a width of 1920 give HorizontalPos 1720.
            if (rect.Left + rect.Width > videoWidth)
            {
                inRect.HorizontalPos = (ushort)(videoWidth - rect.Width);
            }
            if (rect.Top < 0)
            {
                inRect.VerticalPos = 0;
            }
            // Vertically this works the same way: the bottom-edge correction runs last and wins.
            if (rect.Top + rect.Height > videoHight)
            {
                inRect.VerticalPos = (ushort)(videoHight - rect.Height);
            }
            return inRect;

        }

        /// <summary>
        /// ビデオサイズと合わせて、RegionRectを修正する
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="videoWidth"></param>
        /// <param name="videoHight"></param>
        /// <param name="colorID"></param>
        /// <returns></returns>
        public static RegionRectStruct CorrectRegionSize(Rectangle rect, ushort videoWidth, ushort videoHight, byte colorID)
        {
            // Unlike CorrectRegionRect, this trims the size and keeps the visible part where it
            // is.
            RegionRectStruct outRect = new RegionRectStruct();

            outRect.HorizontalPos = (ushort)rect.Left;
            outRect.VerticalPos = (ushort)rect.Top;
            outRect.Width = (ushort)rect.Width;
            outRect.Height = (ushort)rect.Height;
            outRect.BackgroundPaletteEntryIDRef = colorID;
            // A negative X cuts the hidden part off the width. For example, X -20 and Width 200
            // give Width 180 at position 0. Because of the else-if, only one of the two
            // corrections applies on each axis.
            if (rect.X < 0)
            {
                outRect.Width = (ushort)(rect.Width + rect.X);
                outRect.HorizontalPos = 0;
            }
            else if (rect.Width > (videoWidth - rect.X))
            {
                // Trims the width to the space left before the right edge. For example, X 1800 and
                // Width 200 in a 1920-wide frame give Width 120.
                outRect.Width = (ushort)(videoWidth - rect.X);
            }

            if (rect.Y < 0)
            {
                outRect.Height = (ushort)(rect.Height + rect.Y);
                outRect.VerticalPos = 0;
            }
            else if (rect.Height > (videoHight - rect.Y))
            {
                outRect.Height = (ushort)(videoHight - rect.Y);
            }

            return outRect;
        }

        /// <summary>
        /// RegionInfo（Delta値）の修正を行う
        /// </summary>
        /// <param name="regionRect"></param>
        /// <param name="regionInfo"></param>
        /// <param name="videoWidth"></param>
        /// <param name="videoHight"></param>
        /// <returns></returns>
        public static RegionInfoStruct CorrectRegionInfo(RegionRectStruct regionRect, RegionInfoStruct regionInfo, ushort videoWidth, ushort videoHight)
        {
            // The delta is capped at the room available in the chosen direction. Moving left can
            // use at most HorizontalPos. Moving right can use at most the gap to the right edge;
            // for example, position 100 and width 1600 in a 1920-wide frame allow 220.
            if (regionInfo.HorizontalPositionDirection == HorizontalDirectionType.Left)
            {
                if (regionRect.HorizontalPos < regionInfo.HorizontalPositionDelta)
                    regionInfo.HorizontalPositionDelta = regionRect.HorizontalPos;
            }
            else
            {
                if ((videoWidth - (regionRect.HorizontalPos + regionRect.Width)) < regionInfo.HorizontalPositionDelta)
                    regionInfo.HorizontalPositionDelta = (ushort)(videoWidth - (regionRect.HorizontalPos + regionRect.Width));
            }

            // Vertically this works the same way, with Up capped at VerticalPos and down capped at
            // the gap below the region.
            if (regionInfo.VerticalPositionDirection == VerticalDirectionType.Up)
            {
                if (regionRect.VerticalPos < regionInfo.VerticalPositionDelta)
                    regionInfo.VerticalPositionDelta = regionRect.VerticalPos;
            }
            else
            {
                if ((videoHight - (regionRect.VerticalPos + regionRect.Height)) < regionInfo.VerticalPositionDelta)
                    regionInfo.VerticalPositionDelta = (ushort)(videoHight - (regionRect.VerticalPos + regionRect.Height));
            }

            return regionInfo;
        }

        /// <summary>
        /// 字幕Region情報チェック
        /// </summary>
        /// <param name="regionStyle"></param>
        /// <param name="regionInfo"></param>
        /// <param name="videoW"></param>
        /// <param name="videoH"></param>
        /// <returns></returns>
        public static bool CheckRegionOfUserControlStyle(TextSTRegionStyle regionStyle, RegionInfoStruct regionInfo, ushort videoW, ushort videoH)
		{
            // Applies the user's shift to the style's region rectangle in the given directions,
            // then tests the result against the video frame.
            RegionRectStruct retrectRegion = regionStyle.GetRegionRect();
            if (regionInfo.HorizontalPositionDirection == HorizontalDirectionType.Left)
                retrectRegion.HorizontalPos -= regionInfo.HorizontalPositionDelta;
            else
                retrectRegion.HorizontalPos += regionInfo.HorizontalPositionDelta;

            if (regionInfo.VerticalPositionDirection == VerticalDirectionType.Up)
                retrectRegion.VerticalPos -= regionInfo.VerticalPositionDelta;
            else
                retrectRegion.VerticalPos += regionInfo.VerticalPositionDelta;

            // Fails if the shifted region starts outside the frame, has zero size, or overruns the
            // right or bottom edge. For example, a 1800-wide region moved to 150 in a 1920-wide
            // frame fails, because only 1770 remains.
            if (retrectRegion.HorizontalPos > videoW - 1 ||
                retrectRegion.VerticalPos > videoH - 1 ||
                retrectRegion.Width < 1 || 
                retrectRegion.Width > videoW - retrectRegion.HorizontalPos ||
                retrectRegion.Height < 1 || 
                retrectRegion.Height > videoH - retrectRegion.VerticalPos)
                return false;

			return true;
		}

        /// <summary>
        /// 字幕TextBox情報のチェック
        /// </summary>
        /// <param name="regionStyle"></param>
        /// <param name="textBoxInfo"></param>
        /// <returns></returns>
        public static bool CheckTextBoxOfUserControlStyle(TextSTRegionStyle regionStyle, TextBoxInfoStruct textBoxInfo)
        {
            // Text box coordinates are relative to the region, so the bounds below use the
            // region's width and height, not the video frame.
            RegionRectStruct regionRect = regionStyle.GetRegionRect();
            TextBoxStruct textbox = regionStyle.GetTextBox();

            if (textBoxInfo.HorizontalPositionDirection == HorizontalDirectionType.Left)
                textbox.HorizontalPos -= textBoxInfo.HorizontalPositionDelta;
            else
                textbox.HorizontalPos += textBoxInfo.HorizontalPositionDelta;

            if (textBoxInfo.VerticalPositionDirection == VerticalDirectionType.Up)
                textbox.VerticalPos -= textBoxInfo.VerticalPositionDelta;
            else
                textbox.VerticalPos += textBoxInfo.VerticalPositionDelta;

            // Width and height change by their deltas, in addition to the position shifts above.
            if (textBoxInfo.WidthIncDec == IncDecType.Decrease)
                textbox.Width -= textBoxInfo.WidthDelta;
            else
                textbox.Width += textBoxInfo.WidthDelta;

            if (textBoxInfo.HeightIncDec == IncDecType.Decrease)
                textbox.Height -= textBoxInfo.HeightDelta;
            else
                textbox.Height += textBoxInfo.HeightDelta;

            // The adjusted box must start inside the region, be at least 1 in each dimension, and
            // fit within the region's right and bottom edges.
            if (textbox.HorizontalPos > regionRect.Width - 1 ||
				textbox.VerticalPos > regionRect.Height - 1 ||
                textbox.Width < 1 ||
                textbox.Height < 1 ||
                textbox.Width > regionRect.Width - textbox.HorizontalPos ||
				textbox.Height > regionRect.Height - textbox.VerticalPos)
                return false;

            return true;
        }

        /// <summary>
        /// 指定フォント情報のみを削除してStringを返す。
        /// </summary>
        /// <param name="subtitle"></param>
        /// <param name="delFontID"></param>
        /// <returns></returns>
        public static byte[] RemoveFontInfo(TextSTRegionSubtitle subtitle, long delFontID)
        {
            // Returns null when there is no text data. Otherwise it rebuilds the stream, leaving
            // out font records whose ID matches delFontID.
            byte[] ret = null;

            byte[] parData = subtitle.TextData;
            System.Collections.ArrayList outData = new System.Collections.ArrayList();
            if (parData == null)
                return ret;

            int nLen = subtitle.TextData.Length;
            byte size = 0;
            byte glen = 0;
            byte param = 0;
            bool bDelMode = false;

            // Here each record header is read as size, record type and param, and the second byte
            // selects how many payload bytes to copy.
            for (int idx = 0; idx < nLen; )
            {
                size = parData[idx++];
                glen = parData[idx++];
                param = parData[idx++];
                switch (glen)
                {
                    // A text record copies param payload bytes unchanged.
                    case 0x01://文字列
                        outData.Add(size);
                        outData.Add(glen);
                        outData.Add(param);
                        for (int i = 0; i < param; i++)
                        {
                            outData.Add(parData[idx++]);
                        }
                        break;
                    case 0x02:
                        // The font ID is read from the bytes after the header. A matching record
                        // is dropped, and bDelMode marks that a font was just removed.
                        long id = System.BitConverter.ToInt32(parData, idx);
                        idx += Marshal.SizeOf(typeof(long));
                        if (id != delFontID)
                        {
                            outData.Add(size);
                            outData.Add(glen);
                            outData.Add(param);
                            outData.AddRange(BitConverter.GetBytes(id));
                        }
                        else
                        {
                            bDelMode = true;
                        }
                        break;
                    // Records of type 0x03, 0x04, 0x05 and 0x0A are copied with 3, 1, 1 and 0
                    // payload bytes, and each one clears bDelMode.
                    case 0x03:
                        outData.Add(size);
                        outData.Add(glen);
                        outData.Add(param);
                        outData.Add(parData[idx++]);
                        outData.Add(parData[idx++]);
                        outData.Add(parData[idx++]);
                        bDelMode = false;
                        break;
                    case 0x04:
                        outData.Add(size);
                        outData.Add(glen);
                        outData.Add(param);
                        outData.Add(parData[idx++]);
                        bDelMode = false;
                        break;
                    case 0x05:
                        outData.Add(size);
                        outData.Add(glen);
                        outData.Add(param);
                        outData.Add(parData[idx++]);
                        bDelMode = false;
                        break;
                    case 0x0A:
                        outData.Add(size);
                        outData.Add(glen);
                        outData.Add(param);
                        bDelMode = false;
                        break;
                    case 0x0B:
                        // An end record that directly follows a dropped font record is also
                        // dropped, so the removed font leaves no unmatched end marker.
                        if (bDelMode == false)
                        {
                            outData.Add(size);
                            outData.Add(glen);
                            outData.Add(param);
                        }
                        bDelMode = false;
                        break;
                    // Unknown record types skip only their three header bytes and are left out of
                    // the output.
                    default:
                        break;
                }
            }

            // Only boxed bytes are added to outData, so each element unboxes back to a byte.
            ret = new byte[outData.Count];
            for (int i = 0; i < outData.Count; i++)
            {
                ret[i] = (byte)outData[i];
            }
            return ret;
        }
    }
}
