using System.Collections;
using MuxCommon;
namespace DBComp.dBparse
{
    /// <summary>
    /// Holds the parsed index table: header addresses, AppInfoBDMV, the first-playback, top-menu
    /// and title entries, and extension data.
    /// </summary>
    class CParseIndex : CParseBase
    {
        #region 構造体定義
        public struct DBData
        {
            public string type_indicator;
            public string version_number;
            public uint indexes_start_address;
            public uint extensionData_start_address;
            public byte[] reserved_for_future_use;
            public AppInfoBDMV appInfoBDMV;
            public ArrayList loop_Padding_word_1;
            public Indexes2 indexes2;
            public ArrayList loop_Padding_word_2;
            public CExtensionData pExtension_data;
            public ArrayList loop_Padding_word_3;
        }

        DBData m_DBData;

        public struct AppInfoBDMV
        {
            public uint length;
            public ushort reserved_for_future_use;
            public string content_provider_user_data;
        };

        public struct FirstPlayback
        {
            public byte firstPlayback_object_type;
            public byte reserved_for_word_align_1;
            public uint reserved_for_future_use;
            public TitleObj firstPlayback_object;
        };

        public struct TopMenu
        {
            public uint reserved_for_future_use;
            public byte topMenu_object_type;
            public TitleObj topMenu_object;
        };


        public class Title
        {
            public byte title_object_type;
            public byte title_access_type;
            public uint reserved_for_future_use;
            public TitleObj title_object;
        };

        /// <summary>
        /// Empty base class, so a title slot can hold either a Title_mobj or a Title_bdjo; callers
        /// test the runtime type.
        /// </summary>
        public class TitleObj
        {
        }

        public class Title_mobj : TitleObj
        {
            public byte hdmv_Title_playback_type;
            public ushort reserved_for_word_align;
            public ushort title_mobj_id_ref;
            public uint reserved_for_future_use;
        }

        public class Title_bdjo : TitleObj
        {
            public byte bdj_Title_playback_type;
            public ushort reserved_for_word_align_1;
            public string title_bdjo_file_name;
            public byte reserved_for_word_align_2;
        }

        /// <summary>
        /// number_of_Titles gives the count of Title entries that loop_Title is expected to hold.
        /// </summary>
        public struct Indexes2
        {
            public uint length;
            public FirstPlayback firstPlayback;
            public TopMenu topMenu;
            public ushort number_of_Titles;
            public ArrayList loop_Title;
        }

        #endregion


    }
}
