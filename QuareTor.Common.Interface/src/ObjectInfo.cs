/*
 * Identifies an object by type and id, both fixed at construction, and lets callers attach an
 * undo/redo flag and an extra payload afterwards.
 */
namespace QuareTor.Common.Interface
{
    public class ObjectInfo
    {
        ObjectType m_objectType;
        long m_objectID;
        
        // フォルダ、戻る、やり直しの場合の特別な情報(フォルダオフセット、型、IDなど)
        object m_param;

        bool m_isUndoRedo;

        /// <summary>
        /// Param starts null and IsUndoRedo false until they are set through their properties.
        /// </summary>
        public ObjectInfo(ObjectType objectType, long objectID)
        {
            m_objectType = objectType;
            m_objectID = objectID;
            m_isUndoRedo = false;
        }

        public ObjectType ObjectType
        {
            get{ return m_objectType; }
        }

        public long ObjectID
        {
            get{ return m_objectID; }
        }

        /// <summary>
        /// The value is untyped, so readers must cast it to whatever the sender stored.
        /// </summary>
        public object Param
        {
            get{ return m_param; }
            set{ m_param = value; }
        }

        public bool IsUndoRedo
        {
            get{ return m_isUndoRedo; }
            set{ m_isUndoRedo = value; }
        }
    }
}
