/*
 * Bundles drag-and-drop data: an identity string and UI type fixed by the constructor, plus a list
 * of asset objects filled through AddObject.
 */
namespace QuareTor.Common.Interface
{
    public class DragDropInfo
    {
        // ドラッグ＆ドロップするときのmaindatabaseの識別子
        private string m_aplIdentity;
        
        // ドラッグ＆ドロップするときのUIType
        private AuthAppUIType m_uiType;

        // 保持するトリー要素オブジェクトのリスト
        private System.Collections.ArrayList m_objectList;

        public DragDropInfo( string identity, AuthAppUIType uiType )
        {
            m_aplIdentity = identity;
            m_uiType = uiType;
            m_objectList = new System.Collections.ArrayList();
        }

        public string AplIdentity
        {
            get{ return m_aplIdentity; }
        }

        public AuthAppUIType UIType
        {
            get{ return m_uiType; }
        }

        /// <summary>
        /// Returns the live list itself, so callers can read or modify its items directly.
        /// </summary>
        public System.Collections.ArrayList ObjectList
        {
            get{ return m_objectList;}
        }

        /// <summary>
        /// Appends without checks, so null and repeated objects are kept in order.
        /// </summary>
        public void AddObject( IAssetObject obj )
        {
            m_objectList.Add( obj );
        }
    }
}
