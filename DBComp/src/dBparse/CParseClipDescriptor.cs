/*
 * Holds the clip information of one clip as nested types that follow the clip file's fields. Parse
 * fills part of it from a CLPI element of the request and from the intermediate files of the
 * transport stream step. It reads the header and clip fields from XML, then getOptional_ClipInfo
 * loads the m2ts information. That information also supplies the sequence count that CCreateEPMap
 * needs, so the EP map can only be built after that call. The EP map is built in place into
 * cpi.cpi_data.ep_map, and the m2ts information is read once for the directory and kept in
 * m_myM2TSIfoData.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Xml;
using MuxCommon;
using DBComp.DBCreat;

namespace DBComp.dBparse
{
    class CParseClipDescriptor : CParseBase
	{
        #region 構造体定義
        public struct TS_type_info_block
        {
            public byte[] format_identifier;
            public byte[] network_information;
            public ushort length;
            public byte validity_flags;
            public byte[] stream_format_name;
        }

        /// <summary>
        /// Parse sets CPI_type to 1 and gives it an empty EP_map for CCreateEPMap to fill.
        /// </summary>
        public class CPI_data
        {
            public ushort reserved_for_word_align;
            public byte CPI_type;
            public EP_map ep_map;
        }

        /// <summary>
        /// One coarse entry as built by CCreateEPMap.Create: the index of its first fine entry, the
        /// 14-bit PTS part and the full SPN.
        /// </summary>
        public class EP_coarse_entry
        {
            public uint ref_to_EP_fine_id;
            public ushort PTS_EP_coarse;
            public uint SPN_EP_coarse;
        }

        public class EP_fine_entry
        {
            public bool is_angle_change_point;
            public byte I_end_position_offset;
            public ushort PTS_EP_fine;
            public uint SPN_EP_fine;
        }

        /// <summary>
        /// A struct held by value inside EP_map_for_one_stream_PID_entry;
        /// EP_fine_table_start_address is a byte offset from the start of this block.
        /// </summary>
        public struct EP_map_for_one_stream_PID
        {
            public uint EP_fine_table_start_address;
            public ArrayList loop_EP_coarse_entries;
            public ArrayList loop_Padding_word;
            public ArrayList loop_EP_fine_entries;
        }

        /// <summary>
        /// EP_map_for_one_stream_PID_start_address is a byte offset that Create computes from the
        /// PID count and the sizes of earlier blocks; EP_stream_type stays 0 for coding types
        /// Create does not map.
        /// </summary>
        public class Stream_PID_entry
        {
            public ushort stream_PID;
            public ushort reserved_for_word_align;
            public byte EP_stream_type;
            public ushort number_of_EP_coarse_entries;
            public uint number_of_EP_fine_entries;
            public uint EP_map_for_one_stream_PID_start_address;
        }

        /// <summary>
        /// loop_stream_PID_entries and loop_EP_map_for_one_stream_PID hold the same PIDs in the
        /// same order, as Create adds to both in one pass.
        /// </summary>
        public class EP_map
        {
            public byte reserved_for_word_align;
            public byte number_of_stream_PID_entries;
            public ArrayList loop_stream_PID_entries;
            public ArrayList loop_Padding_word;
            public ArrayList loop_EP_map_for_one_stream_PID;
        }

        public struct CPI
        {
            public uint length;
            public CPI_data cpi_data;
        }

        public struct ClipMark
        {
            public uint length;
        }

        public struct ISRC
        {
            public string country_code;
            public string copyright_holder;
            public string recording_year;
            public string recording_number;
        }

        public class CodingInfo_video
        {
            public byte video_format;
            public byte frame_rate;
            public byte aspect_ratio;
            public byte reserved_for_future_use_1;
            public bool cc_flag;
            public uint reserved_for_future_use_2;
            public ISRC isrc;
            public uint reserved_for_future_use_3;
        }

        public class CodingInfo_audio
        {
            public byte audio_presentation_type;
            public byte sampling_frequency;
            public string audio_language_code;
            public ISRC isrc;
            public uint reserved_for_future_use;
        }

        public class CodingInfo_PGIG
        {
            public string language_code;
            public byte reserved_for_future_use_1;
            public ISRC isrc;
            public uint reserved_for_future_use_2;
        }

        public class CodingInfo_textST
        {
            public byte character_code;
            public string textST_language_code;
            public ISRC isrc;
            public uint reserved_for_future_use;
        }

        public struct StreamCodingInfo
        {
            public byte length;
            public byte stream_coding_type;
            public CodingInfo_video pVideo;
            public CodingInfo_audio pAudio;
            public CodingInfo_PGIG pPG;
            public CodingInfo_PGIG pIG;
            public CodingInfo_textST pTextST;
        }


        public class Program_sequence
        {
            public uint SPN_program_sequence_start;
            public ushort program_map_PID;
            public byte number_of_streams_in_ps;
            public byte reserved_for_future_use;
            public ArrayList loop_stream_in_ps;
        }


        public class Stream_in_ps
        {
            public ushort stream_PID;
            public StreamCodingInfo streamCodingInfo;
        }

        public struct ProgramInfo
        {
            public uint length;
            public byte reserved_for_word_align;
            public byte number_of_program_sequences;
            public ArrayList loop_program_sequences;
        }

        public class STC_sequence
        {
            public ushort PCR_PID;
            public uint SPN_STC_start;
            public uint presentation_start_time;
            public uint presentation_end_time;
        }

        public class ATC_sequence
        {
            public uint SPN_ATC_start;
            public byte number_of_STC_sequences;
            public byte offset_STC_id;
            public ArrayList loop_STC_sequence;
        }

        public struct SequenceInfo
        {
            public uint length;
            public byte reserved_for_word_align;
            public byte number_of_ATC_sequences;
            public ArrayList loop_ATC_sequence;
        }

        /// <summary>
        /// TS_recording_rate comes from the request when given, else from the m2ts data;
        /// number_of_source_packets comes from the m2ts data.
        /// </summary>
        public struct ClipInfo
        {
            public uint length;
            public ushort reserved_for_future_use_1;
            public byte clip_stream_type;
            public byte application_type;
            public uint reserved_for_future_use_2;
            public bool is_ATC_delta;
            public uint TS_recording_rate;
            public uint number_of_source_packets;
            public byte[] reserved_for_future_use_3;
            public TS_type_info_block TS_type_info_block;
            public ATC_delta_info atc_delta_info;
            public Application_type_textST application_type_textST;
        }

        public class Font_file_data
        {
            public string font_file_name;
            public byte reserved_for_future_use;
        }



        public class Application_type_textST
        {
            public byte reserved_for_future_use;
            public byte number_of_font_files;
            public ArrayList loop_font_file_name;
        }

        public class ATC_delta_entry
        {
            public uint ATC_delta;
            public string following_Clip_Information_file_name;
            public string clip_codec_identifier;
            public byte reserved_for_future_use;
        }

        public class ATC_delta_info
        {
            public byte reserved_for_future_use;
            public byte number_of_ATC_delta_entries;
            public ArrayList loop_ATC_delta_entries;
            public long presentation_end_time_27MHz;
        }

        public class EP_map_for_one_stream_PID_entry
        {
            public EP_map_for_one_stream_PID ep_map_for_one_stream_PID;
            public ArrayList loop_Padding_word;
        }

        /// <summary>
        /// Source of the warning delegate handed to CCreateEPMap.
        /// </summary>
        private CwdxParse cwdx;

        /// <summary>
        /// Layout of the whole clip file. Parse sets only the header strings, some clipInfo fields
        /// and cpi; the other members keep their defaults.
        /// </summary>
        public struct DBData
        {
            public string type_indicator;
            public string version_number;
            public uint sequenceInfo_start_address;
            public uint programInfo_start_address;
            public uint CPI_start_address;
            public uint clipMark_start_address;
            public uint extensionData_start_address;
            public byte[] reserved_for_future_use;
            public ClipInfo clipInfo;
            public ArrayList loop_Padding_word_1;
            public SequenceInfo sequenceInfo;
            public ArrayList loop_Padding_word_2;
            public ProgramInfo programInfo;
            public ArrayList loop_Padding_word_3;
            public CPI cpi;
            public ArrayList loop_Padding_word_4;
            public ClipMark clipMark;
            public ArrayList loop_Padding_word_5;
            public CExtensionData pExtension_data;
            public ArrayList loop_Padding_word_6;
        };
        /// <summary>
        /// Data returns a copy of this struct, but the lists and entry objects inside it are still
        /// shared with the copy.
        /// </summary>
        DBData m_DBData;

        private string m_pIMFDir;

        /// <summary>
        /// m2ts reader created on first use for m_pIMFDir and then kept.
        /// </summary>
        private CIMF_m2ts m_pIMF_m2ts;
        private IMFData_SeqInfo m_mySeqIfo;			//最終読み込みクリップのSeq情報
        bool m_bIsGetMySeqIfo;
        private IMFData_MSTSInfo m_myM2TSIfoData;	    //読み込まれているM2TSData

        #endregion
        /// <summary>
        /// A clip of the request; pIMFDir holds the transport-stream step's intermediate files of
        /// the clip (m2ts.ifo, SSQn/sequence.ifo, SSQn/CPI/cpi.list and the cpi files).
        /// </summary>
        public CParseClipDescriptor(CwdxParse parse, string pIMFDir)
        {
            cwdx = parse;
            m_pIMFDir = pIMFDir;
        }

        /// <summary>The parsed clip information.</summary>
        public DBData Data
        {
            get { return m_DBData; }
        }

        /// <summary>
        /// Fills the clip information from a CLPI element of the request. The recording rate is
        /// taken from the request when it is there; the source packet count and the EP map come
        /// from the intermediate files, which a missing file reports as a MuxApplicationException.
        /// marks are the play list mark times in the clip (null: none), which the EP map keeps.
        /// </summary>
        public void Parse(XmlElement clpi, uint[] marks)
        {
            m_DBData.type_indicator = Text(clpi, "type_indicator");
            m_DBData.version_number = Text(clpi, "version_number");
            m_DBData.clipInfo.clip_stream_type = Hex(clpi, "Clip_stream_type");
            m_DBData.clipInfo.application_type = Hex(clpi, "application_type");
            // True only for the exact text "true"; any other or missing value gives false.
            m_DBData.clipInfo.is_ATC_delta = Text(clpi, "is_ATC_delta") == "true";
            // Bit 1 records that the request gave the recording rate, so getOptional_ClipInfo
            // leaves it. Bit 2 is never set here, so the packet count always comes from the m2ts
            // data.
            byte byOptItemFlg = 0;
            if (Text(clpi, "TS_recording_rate") != null)
            {
                m_DBData.clipInfo.TS_recording_rate = Dec(clpi, "TS_recording_rate");
                byOptItemFlg |= 1;
            }
            getOptional_ClipInfo(ref m_DBData.clipInfo, byOptItemFlg);

            string clipName = clpi.GetAttribute("FileName");
            // Runs after getOptional_ClipInfo, which loaded byNumSSQ. The marks constructor is
            // used only for a non-null array, so priorities are set only when marks exist.
            CCreateEPMap epMap = (marks == null)
                ? new CCreateEPMap(m_pIMFDir, m_myM2TSIfoData.byNumSSQ, m_DBData.clipInfo.application_type, clipName, cwdx.WngDelegate)
                : new CCreateEPMap(m_pIMFDir, m_myM2TSIfoData.byNumSSQ, m_DBData.clipInfo.application_type, clipName, cwdx.WngDelegate, marks);
            m_DBData.cpi.cpi_data = new CPI_data();
            m_DBData.cpi.cpi_data.CPI_type = 1;
            m_DBData.cpi.cpi_data.ep_map = new EP_map();
            // ep_map is a class, so the lists that Create fills are visible through m_DBData
            // without copying back.
            epMap.Create(m_DBData.cpi.cpi_data.ep_map);
        }

        #region Clipオプション情報を取り出す関数
        /// <summary>
        /// Loads the m2ts information for the clip's directory, then copies the recording rate and
        /// the packet count into pData unless the flag bits say they are already set.
        /// </summary>
        private void getOptional_ClipInfo(ref ClipInfo pData, byte byOptItemFlg)
        {
            Parse_IMF_M2TS(m_pIMFDir, ref m_myM2TSIfoData);

            if ((byOptItemFlg & 1) == 0)
            {
                pData.TS_recording_rate = m_myM2TSIfoData.uiTSRecRate;
            }

            if ((byOptItemFlg & 2) == 0)
            {
                pData.number_of_source_packets = m_myM2TSIfoData.uiNumSourcePackets;
            }
        }
        #endregion

        #region STC_Sequenceオプション情報を取り出す関数
        /// <summary>
        /// Reads the sequence information of one STC id and copies PCR_PID and SPN_STC_start into
        /// pData unless bits 1 and 2 of byOptItemFlg say the caller already set them.
        /// </summary>
        private void getOptional_STC_sequence(byte bySTC_id, STC_sequence pData, byte byOptItemFlg)
        {
            IMFData_SeqInfo iMFSeqInfo;
            MuxStatusCode hr = MuxStatusCode.NoError;
            iMFSeqInfo = new IMFData_SeqInfo();
            iMFSeqInfo = new IMFData_SeqInfo();

            //プロファイルによりsequence.infoが格納されたフォルダの位置が異なるため引数を以下に変更
            Parse_IMF_Sequence(m_pIMFDir, bySTC_id, ref iMFSeqInfo);

            if ((byOptItemFlg & 1) == 0)
            {
                pData.PCR_PID = iMFSeqInfo.uiPCR_PID;
            }

            if ((byOptItemFlg & 2) == 0)
            {
                pData.SPN_STC_start = iMFSeqInfo.uiSPN_STC_start;
            }

        }
        #endregion

        #region IMFファイルパース関数
        /// <summary>
        /// For the constructor's directory, the data is read once into m_myM2TSIfoData and later
        /// calls return it. Any other directory is read fresh into pData and not cached.
        /// </summary>
        private void Parse_IMF_M2TS(string pIMFDir, ref IMFData_MSTSInfo pData)
        {
            bool bSameDir;

            //引数のディレクトリが変わっていない場合は前回CIMF_manager::readData
            //で読み込んだデータを渡す
            bSameDir = string.Equals(m_pIMFDir, pIMFDir);
            if (bSameDir == true)
            {
                if ( m_pIMF_m2ts == null )
                {
                    m_pIMF_m2ts = new CIMF_m2ts(pIMFDir);
                    m_pIMF_m2ts.ReadData(ref m_myM2TSIfoData);
                }
                pData= m_myM2TSIfoData;
            }
            //ディレクトリが変わった場合CIMF_m2tsにディレクトリを渡し、
            //その内部のデータを読み込む
            else
            {
                CIMF_m2ts pIMF = new CIMF_m2ts(pIMFDir);
                pIMF.ReadData(ref pData);
                pIMF.__dtor();
            }
        }   



        /// <summary>
        /// Opens the sequence file of one STC id, reads it into pData, then closes and releases the
        /// reader.
        /// </summary>
        private void Parse_IMF_Sequence(string pIMFDir, byte bySTC_id, ref IMFData_SeqInfo pData)
        {
            CIMF_sequence pIMF;
            pIMF = new CIMF_sequence(pIMFDir, bySTC_id);
            pIMF.ReadData(ref pData);
            pIMF.Close();
            pIMF.__dtor();
        }
        #endregion
	}
}
