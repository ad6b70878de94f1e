/*
 * Reads the index table from the request's IndexTableFile element and serializes it. Parse builds
 * the first playback, top menu and title entries, each carrying an HDMV movie object or a BD-J
 * object from ParseObject. Write lays out the 12-byte entries in a separate buffer first, so their
 * total length is known before the header and AppInfoBDMV are written. Parse must run before
 * Write, which reads the title list that only Parse creates.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using MuxCommon;
namespace DBComp.dBparse
{
    class CParseIndex : CParseBase
    {
        #region 構造体定義
        /// <summary>
        /// Parse sets the header strings, the content provider data and indexes2; the address,
        /// reserved and extension members keep their defaults because Write computes the addresses
        /// itself.
        /// </summary>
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
        /// Empty base class so an entry can hold either kind of object; WriteEntry tells them apart
        /// by their type.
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

        public struct Indexes2
        {
            public uint length;
            public FirstPlayback firstPlayback;
            public TopMenu topMenu;
            public ushort number_of_Titles;
            public ArrayList loop_Title;
        }

        #endregion

        /// <summary>The parsed index table.</summary>
        public DBData Data
        {
            get { return m_DBData; }
        }

        /// <summary>
        /// Fills the index table from the IndexTableFile element of the request: the first
        /// playback, the top menu and each title, with the movie object or BD-J object it
        /// starts.
        /// </summary>
        public void Parse(XmlElement root)
        {
            m_DBData.type_indicator = Text(root, "type_indicator");
            m_DBData.version_number = Text(root, "version_number");
            m_DBData.appInfoBDMV.content_provider_user_data = Text(root, "content_provider_user_data");

            XmlElement fp = Find(root, "FirstPlayback");
            m_DBData.indexes2.firstPlayback.firstPlayback_object_type = Hex(fp, "FirstPlayback_object_type");
            m_DBData.indexes2.firstPlayback.firstPlayback_object = ParseObject(fp, "FirstPlayback");
            XmlElement tm = Find(root, "TopMenu");
            m_DBData.indexes2.topMenu.topMenu_object_type = Hex(tm, "TopMenu_object_type");
            m_DBData.indexes2.topMenu.topMenu_object = ParseObject(tm, "TopMenu");

            // Kept as read; Write uses the count of parsed titles instead.
            m_DBData.indexes2.number_of_Titles = (ushort)Dec(root, "number_of_Titles");
            m_DBData.indexes2.loop_Title = new ArrayList();
            // local-name() matches the elements whatever namespace they are in; titles are added
            // in document order, which is the order Write writes them in.
            foreach (XmlNode node in root.SelectNodes(".//*[local-name()='Loop_Title']/*[local-name()='Title']"))
            {
                Title title = new Title();
                title.title_object_type = Hex(node, "Title_object_type");
                title.title_access_type = Hex(node, "Title_access_type");
                title.title_object = ParseObject(node, "Title");
                m_DBData.indexes2.loop_Title.Add(title);
            }
        }

        /// <summary>
        /// Writes the index table as the database file (index.bdmv), big-endian: the header with
        /// the start addresses, AppInfoBDMV (34 bytes), then the indexes: first playback and top
        /// menu (object type in the top 2 bits, then the 8-byte object), the title count and
        /// each title (object and access type in the top 4 bits, then the object).
        /// </summary>
        public void Write(string path)
        {
            // The indexes body is built first. Each entry is 12 bytes, so with 2 titles it is 12 +
            // 12 + 2 + 24 = 50 bytes.
            MemoryStream indexes = new MemoryStream();
            WriteEntry(indexes, (uint)m_DBData.indexes2.firstPlayback.firstPlayback_object_type << 30, m_DBData.indexes2.firstPlayback.firstPlayback_object);
            WriteEntry(indexes, (uint)m_DBData.indexes2.topMenu.topMenu_object_type << 30, m_DBData.indexes2.topMenu.topMenu_object);
            Put(indexes, (uint)m_DBData.indexes2.loop_Title.Count, 2);
            foreach (Title title in m_DBData.indexes2.loop_Title)
            {
                // The object type goes to bits 30-31 of the type word and the access type to bits
                // 28-29.
                WriteEntry(indexes, ((uint)title.title_object_type << 30) | ((uint)title.title_access_type << 28), title.title_object);
            }

            MemoryStream file = new MemoryStream();
            // Exactly 8 bytes are taken from the joined type indicator and version; if the joined
            // string is shorter than 8, MemoryStream.Write throws ArgumentException.
            file.Write(Encoding.ASCII.GetBytes(m_DBData.type_indicator + m_DBData.version_number), 0, 8);
            // The 40-byte header, the 4-byte AppInfoBDMV length and its 34-byte body put the
            // indexes at byte 78.
            Put(file, 40 + 4 + 34, 4);                  // indexes_start_address
            Put(file, 0, 4);                            // no extension data
            file.Write(new byte[24], 0, 24);
            Put(file, 34, 4);                           // AppInfoBDMV length
            Put(file, 0, 2);
            // Takes up to the first 32 characters, treating null as empty; the remaining bytes
            // stay zero.
            byte[] userData = new byte[32];
            Encoding.ASCII.GetBytes(m_DBData.appInfoBDMV.content_provider_user_data ?? "", 0,
                Math.Min(32, (m_DBData.appInfoBDMV.content_provider_user_data ?? "").Length), userData, 0);
            file.Write(userData, 0, 32);
            // Length of the indexes body, not counting this 4-byte field itself.
            Put(file, (uint)indexes.Length, 4);
            indexes.WriteTo(file);
            File.WriteAllBytes(path, file.ToArray());
        }

        // One entry: its 32-bit type word, then the 8-byte object (HDMV: playback type, movie
        // object id; BD-J: playback type, 5-character BD-J object file name).
        private static void WriteEntry(Stream s, uint typeWord, TitleObj obj)
        {
            Put(s, typeWord, 4);
            // A null object leaves all 8 bytes zero.
            byte[] o = new byte[8];
            Title_mobj mobj = obj as Title_mobj;
            Title_bdjo bdjo = obj as Title_bdjo;
            if (mobj != null)
            {
                o[0] = (byte)(mobj.hdmv_Title_playback_type << 6);
                // Movie object id in big-endian order in bytes 2 and 3; for example, id 300 writes
                // 0x01 0x2C.
                o[2] = (byte)(mobj.title_mobj_id_ref >> 8);
                o[3] = (byte)mobj.title_mobj_id_ref;
            }
            else if (bdjo != null)
            {
                o[0] = (byte)(bdjo.bdj_Title_playback_type << 6);
                // At most 5 ASCII characters go into bytes 2 to 6; a shorter name leaves the rest
                // zero.
                Encoding.ASCII.GetBytes(bdjo.title_bdjo_file_name, 0, Math.Min(5, bdjo.title_bdjo_file_name.Length), o, 2);
            }
            s.Write(o, 0, 8);
        }

        private static void Put(Stream s, uint value, int bytes)
        {
            // Writes the low bytes of value, most significant first; for example, 0x12345678 with
            // 2 bytes gives 0x56 0x78.
            for (int i = bytes - 1; i >= 0; i--)
            {
                s.WriteByte((byte)(value >> (8 * i)));
            }
        }

        // The object that an entry starts: prefix_mobj (HDMV) or prefix_bdjo (BD-J).
        private static TitleObj ParseObject(XmlNode entry, string prefix)
        {
            // An _mobj child is used over a _bdjo child. With neither, null is returned, which
            // WriteEntry writes as zeros.
            XmlElement mobj = Find(entry, prefix + "_mobj");
            if (mobj != null)
            {
                Title_mobj m = new Title_mobj();
                m.hdmv_Title_playback_type = Hex(mobj, "HDMV_Title_playback_type");
                m.title_mobj_id_ref = (ushort)Dec(mobj, prefix + "_mobj_id_ref");
                return m;
            }
            XmlElement bdjo = Find(entry, prefix + "_bdjo");
            if (bdjo != null)
            {
                Title_bdjo b = new Title_bdjo();
                b.bdj_Title_playback_type = Hex(bdjo, "BD-J_Title_playback_type");
                b.title_bdjo_file_name = Text(bdjo, prefix + "_bdjo_file_name");
                return b;
            }
            return null;
        }
    }
}
