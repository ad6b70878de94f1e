/*
 * Holds one Movie Object's settings: its IDs, name, resume-intention flag, two permission masks,
 * parent object ID and navigation command list. The constructor fills in defaults and a fallback
 * name. The flag and mask setters accept only two values each and throw on anything else, while
 * assigning a command list stamps that list as belonging to a movie object. ObjectType, IsVirtual
 * and ParentFolderID return fixed values.
 */
using System;

using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// ナビケーションオブジェクトを表すクラス
    /// </summary>
    [Serializable]
    public class MovieObject : IAssetObject
    {
        #region メンバ変数
        private Int64 m_ID;
        private String m_name;

        private Int32 m_BDID;
        private Int64 m_parentObjectID;
        private ResumeIntentionFlag m_resume_intention_flag;
        private Mask m_menu_call_mask;
        private Mask m_title_search_mask;
        private NaviCmdList m_naviCmdList;
        /// <summary>
        /// Starts true on every new instance; nothing in this class clears it.
        /// </summary>
        private bool m_updateFlag = true;
        #endregion

        #region コンストラクタ

        public MovieObject(Int64 ID, Int32 BDID, string name)
        {
            // Defaults are assigned straight to the fields, bypassing the property setters'
            // validation.
            m_resume_intention_flag = ResumeIntentionFlag.Discarded;
            m_menu_call_mask = Mask.Permitted;
            m_title_search_mask = Mask.Permitted;

            m_BDID = BDID;
            m_ID = ID;

            // A null name falls back to "MO#" plus the ID, so ID 12 gives "MO#12"; any non-null
            // name is kept as given.
            if (name == null)
                m_name = "MO#" + ID.ToString();
            else
                m_name = name;

            // Starts at -1, the same value ParentFolderID always returns.
            m_parentObjectID = -1;
        }

        #endregion

        #region プロパティ
        public Int64 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public ObjectType ObjectType
        {
            get { return ObjectType.MovieObject; }
        }

        public bool IsVirtual
        {
            get { return false; }
        }

        public Int64 ParentFolderID
        {
            get { return -1; }
            // Assigned values are discarded, so reads always return -1.
            set { }
        }

        public Int64 ParentObjectID
        {
            get { return m_parentObjectID; }
            set { m_parentObjectID = value; }
        }

        public Int32 BDID
        {
            get { return m_BDID; }
            set { m_BDID = value; }
        }

        public ResumeIntentionFlag Resume_intention_flag
        {
            get { return m_resume_intention_flag; }
            set 
            {
                // Any other enum value, such as an integer cast to the enum, throws
                // InvalidDataException naming the field and leaves the stored flag unchanged.
                if (value == ResumeIntentionFlag.Discarded || value == ResumeIntentionFlag.Suspended)
                    m_resume_intention_flag = value;
                else
                    throw new Common.Exceptions.InvalidDataException("resume_intention_flag");
            }
        }

        public Mask Menu_call_mask
        {
            get { return m_menu_call_mask; }
            set 
            {
                // Only Permitted and Prohibited are stored; any other value throws and keeps the
                // previous mask.
                if (value == Mask.Permitted || value == Mask.Prohibited)
                    m_menu_call_mask = value;
                else
                    throw new Common.Exceptions.InvalidDataException("menu_call_mask");
            }
        }

        public Mask Title_search_mask
        {
            get { return m_title_search_mask; }
            set 
            {
                // Same rule as Menu_call_mask: two accepted values, and anything else throws
                // without changing the field.
                if (value == Mask.Permitted || value == Mask.Prohibited)
                    m_title_search_mask = value;
                else
                    throw new Common.Exceptions.InvalidDataException("title_search_mask");
            }
        }

        public NaviCmdList NaviCmdList
        {
            get { return m_naviCmdList; }
            set 
            { 
                // The value must not be null, because it is dereferenced on the next line after
                // being stored.
                m_naviCmdList = value;
                // Marks the assigned list as used by a movie object, so the same list object
                // carries that marking wherever else it is referenced.
                m_naviCmdList.MovieOrButton = global::QuareTor.Objects.BD.MovieOrButton.MovieObject;
            }
        }

        public bool UpdateFlag
        {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        #endregion
    }
}
