/*
 * Writes and reads three kinds of elementary-stream segments for TextST subtitles: a dialog style
 * segment, an end segment, and a base for segments whose data is handed out in fragments.
 * Segment_DSS writes a dialog style asset into a byte buffer. The layout is region styles, each
 * followed by its user control styles, then a palette, then a dialog presentation segment count.
 * It reads the same layout back through the inherited bit reader, building new style objects
 * through the asset factory. Encode leaves 3 bytes at the start and fills in the segment
 * descriptor there once the body length is known. FragmentalSegment tracks how much segment data
 * remains and hands out successive fragment ranges with first/last-in-sequence flags.
 */
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// Converts the dialog style held in m_asset (cast to TextSTDialogStyle) to and from bytes. The
    /// video size is used only when decoding region geometry, the font list only when encoding, and
    /// the font register only when decoding.
    /// </summary>
    public class Segment_DSS : Segment
    {
        //=============================
        //variables
        //=============================
        //video information
        private ushort m_videoWidth = 0;
        private ushort m_videoHeight = 0;

        //textST information
        private TextSTAsset m_textST = null;
        /// <summary>
        /// Encode uses this to turn each region font's FontRef ID into the font ID byte it writes.
        /// </summary>
        private TextSTFontList m_fontList = null;
        /// <summary>
        /// Decode passes each font ID byte it reads to this register and gets back the FontRef
        /// stored in the region's font.
        /// </summary>
        private FontRegister m_fontRegister = null;

        //DSS member
        private ushort m_number_of_dialog_presentation_segments = 0;

        //version information
        private bool m_isOldVersionTextST = false;

        //=============================
        //constructor
        //=============================
        public Segment_DSS(TextSTFontList fontList, AssetFactory assetFactory,
            TextSTAsset textST, FontRegister fontRegister, ushort videoWidth, ushort videoHeight) : base(assetFactory)
        {
            m_segmentType = ESSegmentType.DSS;

            m_videoWidth = videoWidth;
            m_videoHeight = videoHeight;
            m_textST = textST;
            m_fontRegister = fontRegister;

            m_fontList = fontList;
        }

        //=============================
        //properties
        //=============================
        public ushort NumberOfDialogPresentationSegments { get { return m_number_of_dialog_presentation_segments; } set { m_number_of_dialog_presentation_segments = value; } }
        /// <summary>
        /// Becomes true during Decode when the palette decoder reports the old layout, or when any
        /// region's background, font or outline palette reference is 0xFF. Nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool IsOldVersionTextST { get { return m_isOldVersionTextST; } }

        //=============================
        //method
        //=============================
        public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
        {
            // Kept so the descriptor can be written at the segment start and the length measured
            // after the body is laid out.
            ulong start_offset = offset;

            //textST dialog style
            TextSTDialogStyle dialog_style = (TextSTDialogStyle)m_asset;

            //encode DSS
            offset += 3;
            // Decode keeps only the top bit of this byte and rebuilds the enum as 0 or 0x80.
            dataBuff[offset++] = (byte)dialog_style.PlayerStyleFlag;
            // Reserved byte; Decode skips it together with the 7 low bits of the previous byte (15
            // bits in all).
            dataBuff[offset++] = 0;
            dataBuff[offset++] = (byte)dialog_style.RegionStyles.Count;
            // The user control count is taken from region 0 and written once for all regions.
            // Decode reads this single count and expects every region to carry exactly that many
            // user control styles. Encoding therefore needs at least one region, and all regions
            // must have equal user control counts.
            dataBuff[offset++] = (byte)((TextSTRegionStyle)dialog_style.RegionStyles[0]).UserControls.Count;

            //region style
            for (int i = 0; i < dialog_style.RegionStyles.Count; i++)
            {
                TextSTRegionStyle region_style = (TextSTRegionStyle)dialog_style.RegionStyles[i];

                //set index
                region_style.RegionStyleID = (byte)i;

                //encode region style
                Encode_region_style(dataBuff, ref offset, region_style);

                //user control style
                for (int j = 0; j < region_style.UserControls.Count; j++)
                {
                    TextSTUserControlStyle user_control_style = (TextSTUserControlStyle)region_style.UserControls[j];

                    //set index
                    user_control_style.UserStyleID = (byte)j;

                    //encode user control syle
                    Encode_user_control_style(dataBuff, ref offset, user_control_style);
                }
            }

            //default palette
            ESTextSTPalette.Encode(dialog_style.Palette, dataBuff, ref offset);

            //set length
            m_length = (uint)(offset - start_offset);

            // Fills the 3 bytes skipped earlier. start_offset moves by ref, but offset stays at
            // the body end. The length field excludes the descriptor. For example, one region with
            // one user control gives 4 + 29 + 15 bytes plus the palette bytes.
            ESSegmentDescriptor.Encode(ESSegmentType.DSS, (m_length - 3), dataBuff, ref start_offset);

            // The presentation segment count follows the palette big-endian, e.g. 300 becomes
            // 0x01, 0x2C. It is written after the descriptor, so the descriptor length does not
            // cover it.
            dataBuff[offset++] = (byte)(m_number_of_dialog_presentation_segments >> 8);
            dataBuff[offset++] = (byte)(m_number_of_dialog_presentation_segments);
            // m_length ends as descriptor (3) + body + count (2).
            m_length += 2;

            //set pts, dts
            m_PTS = 0;
            m_DTS = 0;

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Writes 29 bytes: id (1), region rectangle (8), background palette ref (1), reserved (1),
        /// text box rectangle (8), flow and two alignments (3), line space (1) and font (6). The
        /// font ID byte is looked up in m_fontList from the FontRef, not copied from FontIDRef.
        /// </summary>
        private void Encode_region_style(byte[] dataBuff, ref ulong offset, TextSTRegionStyle region_style)
        {
            //region style id
            dataBuff[offset++] = region_style.RegionStyleID;

            //region info
            RegionRectStruct region_rec = region_style.GetRegionRect();

            // Each 16-bit value is written high byte first, e.g. 1920 (0x0780) becomes 0x07, 0x80,
            // which is the order Decode reads with GetValue(16).
            dataBuff[offset++] = (byte)((region_rec.HorizontalPos >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.HorizontalPos) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.VerticalPos >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.VerticalPos) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.Width >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.Width) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.Height >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((region_rec.Height) & 0xFF);
            dataBuff[offset++] = region_rec.BackgroundPaletteEntryIDRef;
            // Reserved byte that Decode skips with AddStartBit(8).
            dataBuff[offset++] = 0;

            //textBox info
            TextBoxStruct text_box = region_style.GetTextBox();

            dataBuff[offset++] = (byte)((text_box.HorizontalPos >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.HorizontalPos) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.VerticalPos >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.VerticalPos) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.Width >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.Width) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.Height >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((text_box.Height) & 0xFF);
            dataBuff[offset++] = (byte)text_box.TextFlow;
            dataBuff[offset++] = (byte)text_box.HorizontalAlignment;
            dataBuff[offset++] = (byte)text_box.VerticalAlignment;

            //line_space
            dataBuff[offset++] = region_style.LineSpace;

            //font
            dataBuff[offset++] = m_fontList.GetFontID(region_style.Font.FontRef.ID);
            dataBuff[offset++] = (byte)region_style.Font.FontStyle;
            dataBuff[offset++] = region_style.Font.FontSize;
            dataBuff[offset++] = region_style.Font.PaletteEntryIDRef;
            dataBuff[offset++] = region_style.Font.OutLinePaletteEntryIDRef;

            // Outline thickness is the last of the 29 region-style bytes.
            dataBuff[offset++] = (byte)region_style.Font.OutLineThickness;
        }

        /// <summary>
        /// Writes 15 bytes: id (1), region position deltas (2 × 2), font size (1), text box
        /// position and size deltas (4 × 2) and line space (1). The byte layout matches the bit
        /// fields Decode_user_control_style reads.
        /// </summary>
        private void Encode_user_control_style(byte[] dataBuff, ref ulong offset, TextSTUserControlStyle user_control_style)
        {
            //user style id
            dataBuff[offset++] = user_control_style.UserStyleID;

            //region info
            RegionInfoStruct region_info = user_control_style.RegionInfo;
            Encode_flagAndDelta(dataBuff, ref offset, (byte)region_info.HorizontalPositionDirection, region_info.HorizontalPositionDelta);
            Encode_flagAndDelta(dataBuff, ref offset, (byte)region_info.VerticalPositionDirection, region_info.VerticalPositionDelta);

            //font size
            FontInfoStruct font_info = user_control_style.FontInfo;
            // Direction enum in bit 7, 7-bit delta below it, e.g. SizeIncDec 0x80 with SizeDelta 5
            // gives 0x85. A delta above 127 loses its high bits.
            dataBuff[offset++] = (byte)((byte)font_info.SizeIncDec | ((byte)font_info.SizeDelta & 0x7F));

            //text box info
            TextBoxInfoStruct text_box_info = user_control_style.TextBoxInfo;
            Encode_flagAndDelta(dataBuff, ref offset, (byte)text_box_info.HorizontalPositionDirection, text_box_info.HorizontalPositionDelta);
            Encode_flagAndDelta(dataBuff, ref offset, (byte)text_box_info.VerticalPositionDirection, text_box_info.VerticalPositionDelta);
            Encode_flagAndDelta(dataBuff, ref offset, (byte)text_box_info.WidthIncDec, text_box_info.WidthDelta);
            Encode_flagAndDelta(dataBuff, ref offset, (byte)text_box_info.HeightIncDec, text_box_info.HeightDelta);

            //line space
            LineSpaceStruct line_space = user_control_style.LineSpace;

            // Same packing as the font size byte: the flag in bit 7 and the delta masked to 7
            // bits.
            dataBuff[offset++] = (byte)((byte)line_space.SpaceIncDec | ((byte)line_space.SpaceDelta & 0x7F));
        }

        /// <summary>
        /// Packs the enum byte into the upper byte and a 15-bit delta into the rest, then writes
        /// two bytes, high first. Decode produces these enums as 0 or 0x80, so the flag lands in
        /// bit 15 alone.
        /// </summary>
        private void Encode_flagAndDelta(byte[] dataBuff, ref ulong offset, byte flag, ushort delta)
        {
            ushort flag_and_delta = 0;
            // Example: flag 0x80 and delta 300 (0x012C) give 0x812C, written as 0x81, 0x2C. A
            // delta of 0x8000 or more loses its top bit.
            flag_and_delta = (ushort)((flag << 8) | (delta & 0x7FFF));

            dataBuff[offset++] = (byte)((flag_and_delta >> 8) & 0xFF);
            dataBuff[offset++] = (byte)((flag_and_delta) & 0xFF);
        }

        /// <summary>
        /// DSS解析
        /// </summary>
        /// <param name="muiItem">ファイル情報管理用オブジェクト</param>
        /// <param name="dataBuff">バッファ</param>
        /// <returns></returns>
        public AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff)
        {
            AuthAppResult result = null;

            TextSTDialogStyle dialog_style = (TextSTDialogStyle)m_asset;

            // The reader starts at bit 0 of dataBuff, so the descriptor is read first. Every later
            // GetValue and AddStartBit moves on from where the previous one stopped.
            m_bitAccess.Init(dataBuff, 0);

            //segment descriptor
            ESSegmentType type = ESSegmentType.UnKnown;
            uint length = 0;
            // Subtracting 5 removes the 3-byte descriptor and the 2-byte count that Encode places
            // outside the descriptor's length. A failure returns before anything is added to the
            // dialog style.
            result = Decoder.DecodeSegmentDescriptor(ESSegmentType.DSS, (muiItem.segment_size - 5), ref type, ref length, m_bitAccess);
            if (!result.IsResultSuccess) return result;


            //decode DSS
            byte player_style_flag = 0;
            player_style_flag = (byte)m_bitAccess.GetValue(1);
            // The single bit is moved to bit 7 so the enum value matches the byte Encode writes.
            dialog_style.PlayerStyleFlag = (PlayerStyleFlagType)(byte)(player_style_flag << 7);
            // Skips the 7 remaining bits of the flag byte and the reserved byte that follows.
            m_bitAccess.AddStartBit(15);


            byte number_of_region_styles = (byte)m_bitAccess.GetValue(8);
            // One count shared by every region, read from the same position Encode writes region
            // 0's count to.
            byte number_of_user_control_styles = (byte)m_bitAccess.GetValue(8);

            for (int i = 0; i < number_of_region_styles; i++)
            {
                TextSTRegionStyle region_style = null;
                // A factory failure only leaves the loop: the palette and count are still read,
                // and the failing result is what Decode returns at the end.
                if (!(result = m_assetFactory.NewRegionStyle(ref region_style)).IsResultSuccess) break;

                // On a region decode failure, the region is not added and the reader is left
                // partway through its fields.
                if (!(result = Decode_region_style(region_style)).IsResultSuccess) return result;

                for (int j = 0; j < number_of_user_control_styles; j++)
                {
                    TextSTUserControlStyle user_control_style = null;
                    if (!(result = m_assetFactory.NewUserControlStyle(ref user_control_style)).IsResultSuccess) return result;

                    // Called without a result check; it always reads the fixed 15 bytes.
                    Decode_user_control_style(user_control_style);

                    region_style.AddUserControlStyle(user_control_style);
                }

                // Added only after all its user control styles are attached, so the dialog keeps
                // the file order of regions.
                dialog_style.AddRegionStyle(region_style);
            }


            bool isOldVersion = false;
            // Reads the default palette that follows the last region; the decoder reports the old
            // layout through isOldVersion.
            ESTextSTPalette.Decode(dialog_style.Palette, m_bitAccess, ref isOldVersion);
            if (isOldVersion)
            {
                m_isOldVersionTextST = true;
            }

            // Reads the 2-byte count that Encode appends after the palette.
            m_number_of_dialog_presentation_segments = (ushort)m_bitAccess.GetValue(16);


            //update
            m_PTS = muiItem.PTS;
            // Timestamps come from the file entry, whereas Encode sets both to 0.
            m_DTS = muiItem.DTS;

            return result;
        }

        /// <summary>
        /// Region Style
        /// </summary>
        public AuthAppResult Decode_region_style(TextSTRegionStyle region_style)
        {
            // Stays null unless the font registration below runs. Its result is what the method
            // returns.
            AuthAppResult result = null;

            //region style id
            region_style.RegionStyleID = (byte)m_bitAccess.GetValue(8);

            //region info
            RegionRectStruct rect = new RegionRectStruct();
            rect.HorizontalPos = (ushort)m_bitAccess.GetValue(16);
            rect.VerticalPos = (ushort)m_bitAccess.GetValue(16);
            rect.Width = (ushort)m_bitAccess.GetValue(16);
            rect.Height = (ushort)m_bitAccess.GetValue(16);
            rect.BackgroundPaletteEntryIDRef = (byte)m_bitAccess.GetValue(8);
            // Skips the reserved byte after the background palette reference.
            m_bitAccess.AddStartBit(8);

            // A palette reference of 0xFF marks the older TextST variant. The same check is
            // applied to the font and outline references.
            if (rect.BackgroundPaletteEntryIDRef == 0xFF) m_isOldVersionTextST = true;

            TextBoxStruct textBox = new TextBoxStruct();
            textBox.HorizontalPos = (ushort)m_bitAccess.GetValue(16);
            textBox.VerticalPos = (ushort)m_bitAccess.GetValue(16);
            textBox.Width = (ushort)m_bitAccess.GetValue(16);
            textBox.Height = (ushort)m_bitAccess.GetValue(16);
            textBox.TextFlow = (TextFlowType)(byte)m_bitAccess.GetValue(8);
            textBox.HorizontalAlignment = (TextHorizontalAlignmentType)(byte)m_bitAccess.GetValue(8);
            textBox.VerticalAlignment = (TextVerticalAlignmentType)(byte)m_bitAccess.GetValue(8);
            // Region and text box rectangles are handed over together with the video size given to
            // the constructor.
            region_style.SetRegionStyleRect(rect, textBox, m_videoWidth, m_videoHeight);

            region_style.LineSpace = (byte)m_bitAccess.GetValue(8);

            FontStruct font = new FontStruct();
            //font id
            font.FontIDRef = (byte)m_bitAccess.GetValue(8);
            // Maps the font ID byte to a FontRef. On failure the remaining font fields are not
            // read and the region's Font stays unset.
            if (!(result = m_fontRegister.Regist(font.FontIDRef, out font.FontRef)).IsResultSuccess) return result;
            font.FontStyle = (FontStyleType)(byte)m_bitAccess.GetValue(8);
            font.FontSize = (byte)m_bitAccess.GetValue(8);
            font.PaletteEntryIDRef = (byte)m_bitAccess.GetValue(8);
            if (font.PaletteEntryIDRef == 0xFF) m_isOldVersionTextST = true;
            font.OutLinePaletteEntryIDRef = (byte)m_bitAccess.GetValue(8);
            if (font.OutLinePaletteEntryIDRef == 0xFF) m_isOldVersionTextST = true;
            font.OutLineThickness = (OutlineTicknessType)(byte)m_bitAccess.GetValue(8);

            region_style.Font = font;


            return result;
        }



        /// <summary>
        /// User control style (VF4500-09_マスタリングガイドライン.00.pdf FIG.5-293)
        /// </summary>
        public void Decode_user_control_style(TextSTUserControlStyle user_control_style)
        {
            //user style id
            user_control_style.UserStyleID = (byte)m_bitAccess.GetValue(8);

            //region info
            RegionInfoStruct regionInfo = new RegionInfoStruct();
            // Each flag is one bit shifted to 0x80 to form the enum, followed by a 15-bit delta.
            // The pair takes the two bytes Encode_flagAndDelta writes.
            byte flag = (byte)m_bitAccess.GetValue(1);
            regionInfo.HorizontalPositionDirection = (HorizontalDirectionType)(byte)(flag << 7);
            regionInfo.HorizontalPositionDelta = (ushort)m_bitAccess.GetValue(15);
            flag = (byte)m_bitAccess.GetValue(1);
            regionInfo.VerticalPositionDirection = (VerticalDirectionType)(byte)(flag << 7);
            regionInfo.VerticalPositionDelta = (ushort)m_bitAccess.GetValue(15);
            user_control_style.RegionInfo = regionInfo;

            FontInfoStruct fontInfo = new FontInfoStruct();
            // Font size uses 1 flag bit and a 7-bit delta, matching the single byte Encode writes.
            flag = (byte)m_bitAccess.GetValue(1);
            fontInfo.SizeIncDec = (IncDecType)(byte)(flag << 7);
            fontInfo.SizeDelta = (byte)m_bitAccess.GetValue(7);
            user_control_style.FontInfo = fontInfo;

            TextBoxInfoStruct textboxInfo = new TextBoxInfoStruct();
            flag = (byte)m_bitAccess.GetValue(1);
            textboxInfo.HorizontalPositionDirection = (HorizontalDirectionType)(byte)(flag << 7);
            textboxInfo.HorizontalPositionDelta = (ushort)m_bitAccess.GetValue(15);
            flag = (byte)m_bitAccess.GetValue(1);
            textboxInfo.VerticalPositionDirection = (VerticalDirectionType)(byte)(flag << 7);
            textboxInfo.VerticalPositionDelta = (ushort)m_bitAccess.GetValue(15);
            flag = (byte)m_bitAccess.GetValue(1);
            textboxInfo.WidthIncDec = (IncDecType)(byte)(flag << 7);
            textboxInfo.WidthDelta = (ushort)m_bitAccess.GetValue(15);
            flag = (byte)m_bitAccess.GetValue(1);
            textboxInfo.HeightIncDec = (IncDecType)(byte)(flag << 7);
            textboxInfo.HeightDelta = (ushort)m_bitAccess.GetValue(15);
            user_control_style.TextBoxInfo = textboxInfo;

            LineSpaceStruct lineSpace = new LineSpaceStruct();
            // Line space uses the same 1 + 7 bit layout as font size and closes the 15-byte user
            // control style.
            flag = (byte)m_bitAccess.GetValue(1);
            lineSpace.SpaceIncDec = (IncDecType)(byte)(flag << 7);
            lineSpace.SpaceDelta = (byte)m_bitAccess.GetValue(7);
            user_control_style.LineSpace = lineSpace;
        }
    }

    /// <summary>
    /// End segment: it carries only a descriptor with no body.
    /// </summary>
    public class Segment_END : Segment
    {
        //=============================
        //constructor
        //=============================
        public Segment_END(CodingType codingType, SegmentManager segmentManager) : base(codingType, segmentManager)
        {
            m_segmentType = ESSegmentType.END;
        }

        //=============================
        //method
        //=============================
        public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
        {
            // Writes the 3-byte descriptor with length 0, so the whole segment is 3 bytes.
            ESSegmentDescriptor.Encode(ESSegmentType.END, 0,dataBuff,ref offset);
            m_length = 3;
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        public override AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong offset)
        {

            AuthAppResult result = null;

            return result;
        }
    }

    /// <summary>
    /// Base for segments whose data is split into fragments. Derived classes set the total and
    /// remaining sizes, then call GetNextFragmentData until it returns 0.
    /// </summary>
    public class FragmentalSegment : Segment
    {
        //=============================
        //constant
        //=============================
        //segment force max size: 65536 * 4
        //segment descriptor: 3
        //first/last in sequence flag: 1
        //---------------------
        //ods size: 65520
        //---------------------
        //ods segmennt data max size:
        // 65520(ods size)*4 - 3(segment descriptor)*5 - 1 (first/last in sequence flag)*4
        //---------------------
        //ods fragment data size: 
        // 65536(ods segment data 65515 + segment descriptor 3 + first/last in sequence flag 1)*3 + 65508(65512-segment descriptor 3-frist/last 1)
        //---------------------
        //pcs segmennt data max size:
        // 65520(pcs size)*4 - 3(segment descriptor)*5 - 1 (first/last in sequence flag)*4
        //---------------------
        //pcs fragment data size: 
        // 65536(pcs segment data 65510 + segment descriptor 3 + first/last in sequence flag 1)*3 + 65505(65512-segment descriptor 3)

        //=============================
        //variable
        //=============================
        protected ulong m_segmentDataSize = 0;
        /// <summary>
        /// Bytes of segment data not yet handed out. It equals m_segmentDataSize until the first
        /// fragment is taken.
        /// </summary>
        protected ulong m_remainDataSize = 0; // encode or decode
        /// <summary>
        /// Position in the segment data where the next fragment starts.
        /// </summary>
        protected ulong m_offset = 0;

        //fragmental information
        protected byte m_first_in_sequence_flag = 0;
        protected byte m_last_in_sequence_flag = 0;

        //PES data
        protected byte[] m_segmentDataBuff = null;

        //=============================
        //constructor
        //=============================
        public FragmentalSegment(CodingType codingType, SegmentManager segmentManager) : base(codingType, segmentManager)
        {
        }

        //=============================
        //properties
        //=============================
        public byte FirstInSequence { get { return m_first_in_sequence_flag; } set { m_first_in_sequence_flag = value; } }
        public byte LastInSequence { get { return m_last_in_sequence_flag; } set { m_last_in_sequence_flag = value; } }
        /// <summary>
        /// First flag in bit 7, last flag in bit 6. A single fragment gives 0xC0, a first fragment
        /// of several gives 0x80, a middle one 0x00 and the final one 0x40.
        /// </summary>
        public byte SequenceDescriptor { get { return (byte)(m_first_in_sequence_flag << 7 | m_last_in_sequence_flag << 6); } }

        /// <summary>
        /// Holds the segment data whose fragments GetNextFragmentData measures out.
        /// </summary>
        public byte[] SegmentDataBuff { get { return m_segmentDataBuff; } }

        //=============================
        //method
        //=============================
        public override void Initialyze()
        {
            // Resets all fragment bookkeeping so a new segment's data can be measured from the
            // start.
            m_segmentDataSize = 0;
            m_remainDataSize = 0;
            m_offset = 0;

            m_first_in_sequence_flag = 0;
            m_last_in_sequence_flag = 0;

            m_segmentDataBuff = null;

            // The base class is reset after this class's own fields.
            base.Initialyze();
        }

        /// <summary>
        /// Returns the length of the next fragment and sets offset to where it starts in the
        /// segment data. Example for a 150000-byte ODS: the first call gives 65508 at offset 0
        /// (first flag set). The second gives 65515 at 65508. The third gives 18977 at 131023 (last
        /// flag set). The fourth returns 0.
        /// </summary>
        protected ushort GetNextFragmentData(ref ulong offset)
        {
            ushort fragment_data_length = 0; //max fragment data length
            ushort now_data_size = 0;

            // Nothing left: returns 0 and leaves offset and the flags from the previous fragment
            // untouched.
            if (m_remainDataSize == 0)
            {
                return 0;
            }

            // The flags describe only the fragment being handed out now, so they are cleared
            // before being set again.
            m_first_in_sequence_flag = 0;
            m_last_in_sequence_flag = 0;

            //avail data size
            if (m_segmentType == ESSegmentType.ODS)
            {
                // For ODS the first fragment gets a smaller limit (65508) than the later ones
                // (65515).
                if (m_remainDataSize == m_segmentDataSize)
                {
                    fragment_data_length = 65508;
                }
                else
                {
                    fragment_data_length = 65515;
                }
            }
            else
            {
                // Every other segment type uses one limit, 65510, for all fragments.
                fragment_data_length = 65510;
            }

            // Nothing has been consumed yet, so this is the first fragment.
            if (m_remainDataSize == m_segmentDataSize)
            {
                m_first_in_sequence_flag = 1;
            }
            // The rest fits in this fragment, so it is the last. If it is also the first, both
            // flags are set.
            if (m_remainDataSize <= fragment_data_length)
            {
                now_data_size = (ushort)m_remainDataSize;
                m_last_in_sequence_flag = 1;
            }
            else
            {
                now_data_size = fragment_data_length;
            }

            // The fragment starts where the previous one ended; the bookkeeping then advances past
            // it.
            offset = m_offset;
            m_offset += now_data_size;
            m_remainDataSize -= now_data_size;

            return now_data_size;
        }
    }
}
