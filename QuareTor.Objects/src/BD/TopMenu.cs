/*
 * Describes the top menu entry. One shared reference holds either a Movie Object or a BD-J object,
 * and IndexObjectType decides which of MO and BDJO will return it. A single title playback type
 * field records BD-J titles as separate BDJ_ variants. SetIndexObjectType converts that field
 * between plain and BDJ_ variants when the object type changes. GetTitlePlaybackTypeForProperty
 * and SetTitlePlaybackTypeForProperty show only the plain variant to callers and store the BDJ_
 * variant when the object type is BD-J.
 */
using System;

using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// ナビケーションオブジェクトを表すクラス
    /// </summary>
    public class TopMenu : IAssetObject
    {
        // ナビゲーションコマンドリスト内部で TopMenu コール時に使用
        private const int TITLE_NUMBER_TOPMENU = 0;

        #region メンバ変数
        private Int64 m_ID = 0;

        private string m_Name = "TopMenu";
        /// <summary>
        /// Only a getter exists and nothing in this class assigns it, so BDID stays 0.
        /// </summary>
        private Int32 m_BDID = 0;
        /// <summary>
        /// Holds whichever object was last assigned through MO or BDJO; assigning through one
        /// replaces the other.
        /// </summary>
        private object m_refObject = null;
        private bool m_updateFlag = true;
        /// <summary>
        /// Defaults form a consistent pair: a movie object with the plain MovieTitle playback type.
        /// </summary>
        private IndexObjectType m_indexObjectType = IndexObjectType.MovieObject;
        private TitlePlaybackType m_titlePlaybackType = TitlePlaybackType.MovieTitle;
        #endregion

        public TopMenu(Int64 ID)
        {
            m_ID = ID;
        }

        #region プロパティ

        public Int64 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public ObjectType ObjectType
        {
            get { return ObjectType.TopMenu; }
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
            get { return -1; }
            // Assigned values are discarded, so reads always return -1.
            set { }
        }

        public Int32 BDID
        {
            get { return m_BDID; }
        }

        public MovieObject MO
        {
            get
            {
                // An object is returned only when the index type is MovieObject and the stored
                // object really is a MovieObject. Assigning BDJO while the type is MovieObject
                // makes MO return null, because the type check fails.
                if (m_indexObjectType == IndexObjectType.MovieObject)
                {
                    if (m_refObject is MovieObject)
                        return((MovieObject)m_refObject);
                    else
                        return(null);
                }
                else
                {
                    return(null);
                }
            }

            set
            {
                // Does not change IndexObjectType; SetIndexObjectType must also select
                // MovieObject, or the getter returns null.
                m_refObject = value;
            }
        }
        
        public BDJObject BDJO
        {
            get
            {
                if (m_indexObjectType == IndexObjectType.BDJObject)
                {
                    if (m_refObject is BDJObject)
                        return ((BDJObject)m_refObject);
                    else
                        return (null);
                }
                else
                {
                    return (null);
                }
            }

            set
            {
                // Stores into the same reference as MO; the getter returns it only once
                // SetIndexObjectType has selected BDJObject.
                m_refObject = value;
            }
        }

        public bool UpdateFlag
        {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        public IndexObjectType IndexObjectType
        {
            get { return m_indexObjectType; }
            set { m_indexObjectType = value; }
        }

        /// <summary>
        /// All three playback-type properties read and write the same field, and their setters skip
        /// the conversion done by SetIndexObjectType and SetTitlePlaybackTypeForProperty.
        /// </summary>
        public TitlePlaybackType HDMVTitlePlaybackType
        {
            get { return m_titlePlaybackType; }
            set { m_titlePlaybackType = value; }
        }

        public TitlePlaybackType BDJTitlePalybackType
        {
            get { return m_titlePlaybackType; }
            set { m_titlePlaybackType = value; }
        }

        public TitlePlaybackType TitlePalybackType
        {
            get { return m_titlePlaybackType; }
            set { m_titlePlaybackType = value; }
        }

        #endregion

        public void SetIndexObjectType(IndexObjectType type)
        {
            // Switching to BDJObject promotes MovieTitle to BDJ_MovieTitle and InteractiveTitle to
            // BDJ_InteractiveTitle; other playback values are kept.
            if (type == IndexObjectType.BDJObject)
            {
                if (m_titlePlaybackType == TitlePlaybackType.MovieTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_MovieTitle;
                }
                else if (m_titlePlaybackType == TitlePlaybackType.InteractiveTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_InteractiveTitle;
                }
            }
            else if (type == IndexObjectType.MovieObject)
            {
                // Switching to MovieObject reverses the promotion; any other index type leaves the
                // playback type unchanged.
                if (m_titlePlaybackType == TitlePlaybackType.BDJ_MovieTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.MovieTitle;
                }
                else if (m_titlePlaybackType == TitlePlaybackType.BDJ_InteractiveTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.InteractiveTitle;
                }
            }

            // Stored after the conversion, which looks only at the current playback value. For
            // example, MovieTitle becomes BDJ_MovieTitle on switching to BDJObject and MovieTitle
            // again on switching back.
            m_indexObjectType = type;
        }

        public TitlePlaybackType GetTitlePlaybackTypeForProperty()
        {
            // Collapses the BDJ_ variants to their plain form and returns every other value
            // unchanged.
            TitlePlaybackType type = m_titlePlaybackType;
            if (m_titlePlaybackType == TitlePlaybackType.BDJ_MovieTitle)
            {
                type = TitlePlaybackType.MovieTitle;
            }
            else if (m_titlePlaybackType == TitlePlaybackType.BDJ_InteractiveTitle)
            {
                type = TitlePlaybackType.InteractiveTitle;
            }

            return type;
        }

        public void SetTitlePlaybackTypeForProperty(TitlePlaybackType type)
        {
            // For a BD-J object, plain values are stored as their BDJ_ variants and any other
            // value leaves the field unchanged. For example, InteractiveTitle is stored as
            // BDJ_InteractiveTitle, and the getter above returns InteractiveTitle.
            if (m_indexObjectType == IndexObjectType.BDJObject)
            {
                if (type == TitlePlaybackType.MovieTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_MovieTitle;
                }
                else if (type == TitlePlaybackType.InteractiveTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_InteractiveTitle;
                }
            }
            else
            {
                // For any other index type the value is stored as given, including a BDJ_ variant.
                m_titlePlaybackType = type;
            }
        }
    }
}
