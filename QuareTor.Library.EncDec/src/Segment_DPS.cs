/*
 * Converts a text-subtitle dialog presentation segment between its asset form and its byte-stream
 * form. Encode writes the snapped PTS pair, an optional palette and each dialog region, then
 * back-fills the 3-byte segment descriptor once the total length is known. Decode reads the same
 * layout through the base class bit reader and builds a new presentation from it. The two forms of
 * a region's inline text differ only in font-set entries: the asset form holds an 8-byte font
 * asset ID and the stream a 1-byte font ID, and both directions build the converted text in one
 * shared scratch buffer. VideoFrameGrid must be assigned before Encode, because Encode_PTSs snaps
 * both times through it.
 */
using System;
using System.Text;

using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Library.ODS;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
    public class Segment_DPS : Segment
    {
        /// <summary>
        /// Used only by decoding, to turn a stream font ID into a registered font asset whose ID
        /// goes into the asset text.
        /// </summary>
        private FontRegister m_fontRegister = null;
        /// <summary>
        /// Used only by encoding, to map an 8-byte font asset ID back to the 1-byte font ID written
        /// to the stream.
        /// </summary>
        private TextSTFontList m_fontList = null;
        /// <summary>
        /// Scratch buffer shared by both text conversions; each conversion writes from index 0, so
        /// its content is valid only until the next conversion, which is why results are copied out
        /// right after.
        /// </summary>
        private byte[] m_textData = null;

        private TextSTDialogStyle m_dialog_style_set = null;
        private VideoFrameRate m_videoFrameRate = VideoFrameRate.Rate_Unknown;
        /// <summary>
        /// Becomes true during Decode when the palette decoder reports an old version or an inline
        /// style or color parameter byte is 0xff; nothing in this class sets it back to false.
        /// </summary>
        private bool m_isOldVersionTextST = false;
        private VideoFrameGrid_TextST m_videoFrameGrid = null;

        /// <summary>
        /// Set-only; Encode_PTSs calls GetPTS on it, so it must be assigned before Encode.
        /// </summary>
        public VideoFrameGrid_TextST VideoFrameGrid
        {
            set { this.m_videoFrameGrid = value; }
        }

        /// <summary>
        /// Holds the grid-snapped start PTS last written by Encode_PTSs, so callers can read the
        /// time actually encoded.
        /// </summary>
        private ulong m_dialog_start_PTS = 0;
        public ulong DialogStartPTS
        {
            get { return m_dialog_start_PTS; }
        }

        private ulong m_dialog_end_PTS = 0;
        public ulong DialogEndPTS
        {
            get { return m_dialog_end_PTS; }
        }

        public Segment_DPS(TextSTFontList fontList, AssetFactory assetFactory,
                    FontRegister fontRegister, TextSTDialogStyle dialog_style_set, VideoFrameRate videoFrameRate)
            : base(assetFactory)
        {
            this.m_segmentType = ESSegmentType.DPS;
            this.m_fontRegister = fontRegister;
            this.m_fontList = fontList;

            this.m_dialog_style_set = dialog_style_set;
            // Decode checks each write into this buffer against its length and returns
            // SizeOverFlow rather than overrunning it.
            this.m_textData = new byte[0x1ffe4];
            this.m_videoFrameRate = videoFrameRate;
        }
        
        /// <summary>
        /// Releases the scratch buffer; both Encode and Decode write into it, so call this only
        /// once the segment is no longer used.
        /// </summary>
        public void Dispose() 
        {
            this.m_textData = null;
        }

        public bool IsOldVersionTextST
        {
            get { return m_isOldVersionTextST; }
        }

        /// <summary>
        /// Command codes found in the second byte of each inline text entry; only FONT_SET gets its
        /// parameter rewritten, and FONT_STYLE and FONT_COLOR are inspected for the old-version
        /// marker, while every other code is copied through with its parameters.
        /// </summary>
        public const byte INLINE_TEXT_START = 0x01;
        public const byte INLINE_FONT_SET = 0x02;
        public const byte INLINE_FONT_STYLE = 0x03;
        public const byte INLINE_FONT_SIZE = 0x04;
        public const byte INLINE_FONT_COLOR = 0x05;

        public const byte INLINE_LINE_BREAK = 0x0A;
        public const byte INLINE_ENDOF_INLINE_STYLE = 0x0B;

        public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
        {
            ulong originalStartPointer = offset;

            TextSTDialogPresentation presentation = (TextSTDialogPresentation)this.m_asset;
            // Leaves 3 bytes for the segment descriptor, which can only be written once the length
            // is known at the end.
            offset += 3;
            this.Encode_PTSs(dataBuff, (int)offset, presentation.StartTime, presentation.EndTime);
            // Skips the two 5-byte PTS fields that Encode_PTSs has just filled.
            offset += 10;

            //*********************************************
            // Palette Update - 1 byte
            //*********************************************
            dataBuff[offset++] = (byte)presentation.PaletteUpdateFlag;
            // The palette body follows the flag byte only for PaletteUpdate; otherwise the region
            // count comes next.
            if (presentation.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
            {
                ESTextSTPalette.Encode(presentation.Palette, dataBuff, ref offset);
            }
                        
            //*********************************************
            // Dialog Region 
            //*********************************************
            dataBuff[offset++] = presentation.NumberOfDialogRegions;
            for (int i = 0; i < presentation.NumberOfDialogRegions; i++)
            {
                TextSTDialogRegion dialog_region = (TextSTDialogRegion)presentation.DialogRegions[i];
                this.Encode_dialog_region(dataBuff, ref offset, dialog_region);
            }

            // The length counts from the descriptor start, so it includes the 3 descriptor bytes;
            // above 65522 the segment is rejected and no descriptor is written.
            m_length = (uint)(offset - originalStartPointer);
            if (m_length > 65522u)
            {
                // Max PES Packet size [%u] exceed MAX [%u]
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "SizeOfDialogPresentationExceedMaximumSize",
                                65522u); 
                return new AuthAppResult(AuthAppResultCode.SizeOverFlow);
            }
            // The descriptor length excludes its own 3 bytes; e.g. a 100-byte segment is described
            // as 97.
            ESSegmentDescriptor.Encode(ESSegmentType.DPS, m_length - 3u,
                                dataBuff, ref originalStartPointer);
            

            // Encoded segments carry zero PTS and DTS here; Decode instead takes them from the MUI
            // item.
            m_PTS = 0;
            m_DTS = 0;
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Writes one region as a style byte, a style ID byte, a 2-byte big-endian text length and
        /// the converted inline text.
        /// </summary>
        private void Encode_dialog_region(byte[] dataBuff, ref ulong offset, TextSTDialogRegion dialog_region)
        {
            byte refinedViewFlag = 0;

            //*********************************************
            // region_style - 1 byte
            //*********************************************

            // continuous_present_flag - 1 bit [0x80]
            refinedViewFlag = (byte)(dialog_region.ContinuousPresentFlag ? 0x80 : 00);

            // forced_on_flag - 1 bit [0x40]
            if (dialog_region.ForcedOnFlag)
            {
                refinedViewFlag |= 0x40;
            }
            dataBuff[offset++] = refinedViewFlag;

            // region_style_id_ref - 1 byte
            dataBuff[offset++] = dialog_region.RegionStyleRef.RegionStyleID;

            //*********************************************
            // region_subtitle  
            //*********************************************
            TextSTRegionSubtitle regionSuptitie = dialog_region.RegionSubtitle;
            // Rewrites the asset text into m_textData and returns the converted byte count, which
            // is what the length field must hold.
            int region_subtitle_length = this.ConvertTextData_AssetIDToFontID(regionSuptitie.TextData);

            // region_subtitle_length - 2 bytes
            dataBuff[offset++] = (byte)(region_subtitle_length >> 8);
            dataBuff[offset++] = (byte)(region_subtitle_length);

            // Copies from the scratch buffer immediately, before another conversion can overwrite
            // it.
            System.Array.Copy(m_textData, 0, dataBuff, (int)offset, region_subtitle_length);
            offset += (ulong)region_subtitle_length;
        }

        //Map ID to Presentation Data
        private int ConvertTextData_AssetIDToFontID(byte[] textData)
        {
            int textDataLength = textData.Length;
            int textDataPos = 0;
            int newTextDataPos = 0;
            int textDataPosBp = 0;

            byte inlineStyleCommand = 0;
            byte parameterLength = 0;
            while(textDataLength > 0)
            {
                textDataPosBp = textDataPos;
                // Reads the command and length before the first two bytes are copied, since the
                // length byte is rewritten rather than copied.
                inlineStyleCommand = textData[textDataPos+1];
                parameterLength = textData[textDataPos+2];
                System.Array.Copy(textData, textDataPos, m_textData, newTextDataPos, 2);
                newTextDataPos += 2;
                textDataPos += 2;

                // A font-set entry shrinks from 11 bytes (2 header, length, 8-byte asset ID) to 4
                // bytes (2 header, length 1, font ID); the stored length byte is skipped, not
                // trusted.
                if(inlineStyleCommand == INLINE_FONT_SET)
                {
                    m_textData[newTextDataPos++] = 1;
                    textDataPos = textDataPos + 1;

                    // BitConverter reads in machine byte order; SetAssetID writes least
                    // significant first, so the two match on a little-endian machine.
                    Int64 fontId = BitConverter.ToInt64(textData, textDataPos);
                    byte newFontId = this.m_fontList.GetFontID(fontId);
                    m_textData[newTextDataPos++] = newFontId;

                    textDataPos += 8;
                }
                else
                {
                    // Any other entry keeps its length and parameter bytes unchanged, so an entry
                    // with length 2 takes 5 bytes in and out.
                    m_textData[newTextDataPos++] = parameterLength;
                    textDataPos++;
                    //Encode parameter
                    if (parameterLength != 0)
                    {
                        System.Array.Copy(textData, textDataPos, m_textData, newTextDataPos, parameterLength);
                        textDataPos += parameterLength;
                        newTextDataPos += parameterLength;
                    }
                }

                // Counts down by the bytes consumed from the input, not by the bytes written,
                // since font-set entries change size.
                textDataLength -= (textDataPos - textDataPosBp);
            }

            return newTextDataPos;
        }

        /// <summary>
        /// Stores the ID least significant byte first; e.g. 0x0102 becomes 02 01 00 00 00 00 00 00.
        /// </summary>
        private void SetAssetID(Int64 assetID, byte[] textData, int offset)
        {
            for (int i = 0; i < 8; i++)
            {
                textData[offset + i] = (byte)assetID;
                assetID = assetID >> 8;
            }
        }

        /// <summary>
        /// Builds a new presentation from a segment whose size comes from the MUI item, reading
        /// fields in the order Encode writes them.
        /// </summary>
        public AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff)
        {
            AuthAppResult retVal = null;
            TextSTDialogPresentation dialogPresentation = null;
            retVal = m_assetFactory.NewDialogPresentation(ref dialogPresentation);
            if(retVal.IsResultSuccess == false)
            {
                return retVal;
            }
            this.m_asset = dialogPresentation;

            m_bitAccess.Init(dataBuff, 0);
            ESSegmentType segType = ESSegmentType.UnKnown;
            uint segmentSize = 0;
            retVal = Decoder.DecodeSegmentDescriptor(ESSegmentType.DPS,
                muiItem.segment_size - 3u, 
                ref segType, ref segmentSize, m_bitAccess);
            if(retVal.IsResultSuccess == false)
            {
                return retVal;
            }

            // The default offset is removed from each PTS only when the value is at least as
            // large, so smaller values are kept as read.
            ulong defaultAudioOffset = EncDecCommon.GetDefaultVideoOffsetPTS();

            // dialog_start_PTS - 5 bytes
            m_bitAccess.AddStartBit(7);
            ulong firstDialog_start_PTS_Value = m_bitAccess.GetValue(33);
            if (firstDialog_start_PTS_Value >= defaultAudioOffset)
            {
                firstDialog_start_PTS_Value -= defaultAudioOffset;
            }

            // dialog_end_PTS - 5 bytes
            m_bitAccess.AddStartBit(7);
            dialogPresentation.EndTime = m_bitAccess.GetValue(33);
            if (dialogPresentation.EndTime >= defaultAudioOffset)
            {
                dialogPresentation.EndTime -= defaultAudioOffset;
            }
            dialogPresentation.StartTime = firstDialog_start_PTS_Value;


            // Both times are converted to the clock used by the asset, based on the frame rate
            // given to the constructor.
            dialogPresentation.StartTime = EncDecCommon.PTSToPTSClock(dialogPresentation.StartTime, m_videoFrameRate);
            dialogPresentation.EndTime = EncDecCommon.PTSToPTSClock(dialogPresentation.EndTime, m_videoFrameRate);

            //*************************************
            // Palette Update - 1 bytes
            //*************************************
            byte bitValue = (byte)m_bitAccess.GetValue(1);
            // The single flag bit is shifted back to bit 7 so it compares against the same enum
            // values Encode writes as a whole byte.
            dialogPresentation.PaletteUpdateFlag = (PaletteUpdateFlagType)(byte)(bitValue << 7);
            // Skips the remaining 7 bits of the flag byte to stay byte aligned.
            m_bitAccess.AddStartBit(7);

            if (dialogPresentation.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
            {
                TextSTPalette paletteData = null;
                retVal = m_assetFactory.NewTextSTPalette(ref paletteData);
                if (retVal.IsResultSuccess == false)
                {
                    return retVal;
                }
                bool isOldVersion = false;
                ESTextSTPalette.Decode(paletteData, m_bitAccess, ref isOldVersion);
                dialogPresentation.Palette = paletteData;
                if (isOldVersion)
                {
                    m_isOldVersionTextST = true;
                }
            }

            //*************************************
            // Dialog Region
            //*************************************
            byte numDialogRegions = (byte)m_bitAccess.GetValue(8);
            // On a failure the loop stops and the failed result is returned; regions added before
            // it stay in the presentation.
            for (int i = 0; i < numDialogRegions; i++)
            {
                TextSTDialogRegion dialog_region = null;
                retVal = m_assetFactory.NewDialogRegion(ref dialog_region);
                if (retVal.IsResultSuccess == false)
                {
                    break;
                }
                retVal = this.Decode_dialog_region(dialog_region);
                if (retVal.IsResultSuccess == false)
                {
                    break;
                }

                dialogPresentation.AddDialogRegion(dialog_region);
            }

            m_PTS = muiItem.PTS;
            m_DTS = muiItem.DTS;

            return retVal;
        }

        public AuthAppResult Decode_dialog_region(TextSTDialogRegion dialog_region)
        {
            AuthAppResult retVal = null;

            // The same byte layout Encode_dialog_region writes: bit 7 continuous presentation, bit
            // 6 forced-on.
            byte flag = (byte)m_bitAccess.GetValue(8);

            if ((flag & 0x80) != 0)
            {
                dialog_region.ContinuousPresentFlag = true;
            }
            else
            {
                dialog_region.ContinuousPresentFlag = false;
            }

            if ((flag & 0x40) != 0)
            {
                dialog_region.ForcedOnFlag = true;
            }
            else
            {
                dialog_region.ForcedOnFlag = false;
            }

            // * region_style_id_ref - 1 Bytes
            dialog_region.RegionStyleIDRef = (byte)m_bitAccess.GetValue(8);
            if ((retVal = Decode_region_subtitle(dialog_region.RegionSubtitle)).IsResultSuccess == false)
            {
                return retVal;
            }

            return retVal;
        }

        public AuthAppResult Decode_region_subtitle(TextSTRegionSubtitle region_subtitle)
        {
            AuthAppResult retVal = null;

            // Length of the stream text in bytes, before any font-set entry is expanded.
            ushort region_subtitle_length = (ushort)m_bitAccess.GetValue(16);
            byte[] textData = null;

            if ((retVal = this.ConvertTextData_FontIDToAssetID(region_subtitle_length, ref textData)).IsResultSuccess == false)
            {
                return retVal;
            }
            region_subtitle.TextData = textData;

            return retVal;
        }

        /// <summary>
        /// Reads the region text straight from the reader's source bytes at the current bit
        /// position divided by 8, expanding each 4-byte font-set entry to the 11-byte asset form;
        /// every read and write is range-checked first.
        /// </summary>
        private AuthAppResult ConvertTextData_FontIDToAssetID(ushort region_subtitle_length, ref byte[] textData)
        {
            AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);
            byte[] dataSrc = this.m_bitAccess.GetSrc();
            int dataSrcPos = this.m_bitAccess.GetStartBit() / 8;
            int textDataLength = region_subtitle_length;
            int newTextDataPos = 0;
            int startTextPos = 0;
            byte inlineStyleCommand = 0;
            byte parameterLength = 0;

            while (textDataLength > 0)
            {
                startTextPos = dataSrcPos;
                if (dataSrcPos < 0 || dataSrcPos + 3 > dataSrc.Length || newTextDataPos + 3 > m_textData.Length)
                {
                    return new AuthAppResult(AuthAppResultCode.SizeOverFlow);
                }
                inlineStyleCommand = dataSrc[dataSrcPos + 1];
                parameterLength = dataSrc[dataSrcPos + 2];
                System.Array.Copy(dataSrc, dataSrcPos, m_textData, newTextDataPos, 2);
                newTextDataPos += 2;
                dataSrcPos += 2;

                if (inlineStyleCommand == INLINE_FONT_SET)
                {
                    // A font-set entry is read as a 1-byte font ID whatever its length byte says,
                    // and is written with length 8 for the asset ID.
                    if (dataSrcPos + 2 > dataSrc.Length || newTextDataPos + 9 > m_textData.Length)
                    {
                        return new AuthAppResult(AuthAppResultCode.SizeOverFlow);
                    }
                    m_textData[newTextDataPos++] = 8;
                    dataSrcPos = dataSrcPos + 1;

                    byte fontID = dataSrc[dataSrcPos++];
                    FontAsset fontAsset = null;
                    // Registering the font ID yields the asset whose ID replaces it in the asset
                    // text.
                    if ((retVal = this.m_fontRegister.Regist(fontID, out fontAsset)).IsResultSuccess == false)
                    {
                        return retVal;
                    }

                    SetAssetID(fontAsset.ID, m_textData, newTextDataPos);

                    newTextDataPos += 8;
                }
                else
                {
                    if (dataSrcPos + 1 + parameterLength > dataSrc.Length ||
                        newTextDataPos + 1 + parameterLength > m_textData.Length)
                    {
                        return new AuthAppResult(AuthAppResultCode.SizeOverFlow);
                    }

                    if (inlineStyleCommand == INLINE_FONT_STYLE)
                    {
                        // An old-version stream is recognised by 0xff in the second parameter byte
                        // of a style entry or the first of a color entry; both offsets are counted
                        // from the length byte.
                        if (dataSrcPos + 2 < dataSrc.Length && dataSrc[dataSrcPos + 2] == 0xff)
                        {
                            m_isOldVersionTextST = true;
                        }
                    }
                    else if (inlineStyleCommand == INLINE_FONT_COLOR)
                    {
                        if (dataSrcPos + 1 < dataSrc.Length && dataSrc[dataSrcPos + 1] == 0xff)
                        {
                            m_isOldVersionTextST = true;
                        }
                    }

                    m_textData[newTextDataPos++] = parameterLength;
                    dataSrcPos++;
                    //Encode parameter
                    if (parameterLength != 0)
                    {
                        System.Array.Copy(dataSrc, dataSrcPos, m_textData, newTextDataPos, parameterLength);
                        dataSrcPos += parameterLength;
                        newTextDataPos += parameterLength;
                    }
                }

                // Counts down by bytes consumed from the stream, matching how the encoder counts
                // its input.
                textDataLength -= (dataSrcPos - startTextPos);
            }

            // Moves the bit reader past the text by the declared length, since the loop read from
            // the raw array and not through the reader.
            m_bitAccess.AddStartBit(region_subtitle_length*8);

            // Copies into a new exact-size array so the result does not share the scratch buffer.
            textData = new byte[newTextDataPos];
            System.Array.Copy(this.m_textData, 0, textData, 0, newTextDataPos);

            return retVal;
        }

        //Set Video PTS
        public void Encode_PTSs(byte[] dataBuff, int offset, ulong dialog_start_PTS, ulong dialog_end_PTS)
        {
            dialog_start_PTS = this.m_videoFrameGrid.GetPTS(dialog_start_PTS);
            dialog_end_PTS = this.m_videoFrameGrid.GetPTS(dialog_end_PTS);
            m_dialog_start_PTS = dialog_start_PTS;
            m_dialog_end_PTS = dialog_end_PTS;

            dataBuff[offset] = (byte)(dialog_start_PTS >> 32);
            dataBuff[offset + 1] = (byte)(dialog_start_PTS >> 24);
            dataBuff[offset + 2] = (byte)(dialog_start_PTS >> 16);
            dataBuff[offset + 3] = (byte)(dialog_start_PTS >> 8);
            dataBuff[offset + 4] = (byte)(dialog_start_PTS);

            dataBuff[offset + 5] = (byte)(dialog_end_PTS >> 32);
            dataBuff[offset + 6] = (byte)(dialog_end_PTS >> 24);
            dataBuff[offset + 7] = (byte)(dialog_end_PTS >> 16);
            dataBuff[offset + 8] = (byte)(dialog_end_PTS >> 8);
            dataBuff[offset + 9] = (byte)(dialog_end_PTS);
        }


    }
}
