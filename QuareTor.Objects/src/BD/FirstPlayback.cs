/*
 * Represents the first-playback entry as an IAssetObject whose identity is mostly fixed: its
 * object type, a constant BDID, not virtual, and parent IDs of -1 whose setters do nothing. It
 * refers to one target object held in a single field. The MO and BDJO getters return that object
 * only when IndexObjectType and the object's runtime type both match. One title playback type
 * field backs three properties. SetIndexObjectType converts that field between the plain and BDJ_
 * forms, and the ForProperty methods show and accept only the plain form.
 */
using System;
using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    public class FirstPlayback : IAssetObject
    {
        const int TITLE_NUMBER_FIRSTPLAYBACK = 0xFFFF;

        long m_ID = 0;
        String m_Name = "FirstPlayback";
        int m_BDID = TITLE_NUMBER_FIRSTPLAYBACK;
        bool m_updateFlag = true;

        object m_refObject = null;
        IndexObjectType m_indexObjectType = QuareTor.Objects.BD.IndexObjectType.MovieObject;
        TitlePlaybackType m_titlePlaybackType = TitlePlaybackType.MovieTitle;

        public FirstPlayback(long ID)
        {
            m_ID = ID;
        }

        #region IBasicDatabaseObject メンバ
        public long ID
        {
            get 
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        public string Name
        {
            get 
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// ***************************************************************************
        public QuareTor.Common.ObjectType ObjectType
        {
            get { return QuareTor.Common.ObjectType.FirstPlayback; }
        }

        public bool IsVirtual
        {
            get { return false; }
        }

        /// ***************************************************************************
        public long ParentFolderID
        {
            get
            {
                return -1;
            }
            set
            {
                // 実際はなにもしない（親フォルダが使われないオブジェクトのため）
                return;
            }
        }

        /// ***************************************************************************
        public long ParentObjectID
        {
            get
            {
                return -1;
            }
            set
            {
                // 実際はなにもしない（親オブジェクトが使われないオブジェクトのため）
                return;
            }
        }

        #endregion

        #region IGeneralObject メンバ

        public int BDID
        {
            get { return m_BDID; }
        }

        #endregion

        public MovieObject MO
        {
            get 
            {
                // Setting MO or BDJO does not change IndexObjectType, and both write the same
                // field. So after BDJO is set, this getter returns null.
                if (m_indexObjectType != IndexObjectType.MovieObject) return null;
                if (m_refObject is MovieObject) return (MovieObject)m_refObject;
                return null;
            }
            set
            {
                m_refObject = value;
            }
        }

        public BDJObject BDJO
        {
            get
            {
                if (m_indexObjectType != IndexObjectType.BDJObject) return null;
                if (m_refObject is BDJObject) return (BDJObject)m_refObject;
                return null;
            }
            set
            {
                m_refObject = value;
            }
        }

        public bool UpdateFlag
        {
            get
            {
                return m_updateFlag;
            }
            set
            {
                m_updateFlag = value;
            }
        }

        public IndexObjectType IndexObjectType
        {
            get
            {
                return m_indexObjectType;
            }
            set
            {
                // Assigns directly, without the playback type conversion that SetIndexObjectType
                // performs.
                m_indexObjectType = value;
            }
        }

        /// <summary>
        /// HDMVTitlePlaybackType, BDJTitlePalybackType and TitlePalybackType all read and write the
        /// same field.
        /// </summary>
        public TitlePlaybackType HDMVTitlePlaybackType
        {
            get
            {
                return m_titlePlaybackType;
            }
            set
            {
                m_titlePlaybackType = value;
            }
        }

        public TitlePlaybackType BDJTitlePalybackType
        {
            get
            {
                return m_titlePlaybackType;
            }
            set
            {
                m_titlePlaybackType = value;
            }
        }

        public TitlePlaybackType TitlePalybackType
        {
            get
            {
                return m_titlePlaybackType;
            }
            set
            {
                m_titlePlaybackType = value;
            }
        }

        public void SetIndexObjectType(IndexObjectType type)
        {
            // Example: with MovieTitle stored, switching to BDJObject stores BDJ_MovieTitle, and
            // switching back to MovieObject restores MovieTitle. Any other playback type is left
            // unchanged.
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
                if (m_titlePlaybackType == TitlePlaybackType.BDJ_MovieTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.MovieTitle;
                }
                else if (m_titlePlaybackType == TitlePlaybackType.BDJ_InteractiveTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.InteractiveTitle;
                }
            }
            m_indexObjectType = type;
        }
        public TitlePlaybackType GetTitlePlaybackTypeForProperty()
        {
            // Maps BDJ_MovieTitle and BDJ_InteractiveTitle to their plain forms and returns any
            // other value unchanged.
            TitlePlaybackType typeProperty = m_titlePlaybackType;
            if (m_titlePlaybackType == TitlePlaybackType.BDJ_MovieTitle)
            {
                typeProperty = TitlePlaybackType.MovieTitle;
            }
            else if(m_titlePlaybackType == TitlePlaybackType.BDJ_InteractiveTitle)
            {
                typeProperty = TitlePlaybackType.InteractiveTitle;
            }
            return typeProperty;
        }
        public void SetTitlePlaybackTypeForProperty(TitlePlaybackType type)
        {
            // For a BDJ object only MovieTitle and InteractiveTitle are accepted and converted to
            // their BDJ_ forms; any other value is ignored and the stored type kept. For other
            // index object types the value is stored as given.
            if (m_indexObjectType == IndexObjectType.BDJObject)
            {
                if (type == TitlePlaybackType.MovieTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_MovieTitle;
                }
                else if(type == TitlePlaybackType.InteractiveTitle)
                {
                    m_titlePlaybackType = TitlePlaybackType.BDJ_InteractiveTitle ;
                }
            }
            else
            {
                m_titlePlaybackType = type;
            }
        }

    }
}
