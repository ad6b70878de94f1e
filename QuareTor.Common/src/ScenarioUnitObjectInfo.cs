using System;
using System.Collections;

namespace QuareTor.Common
{
	/// <summary>
	/// Summary description for ScenarioUnitObjectInfo.
    /// this struct is used for struct ScenarioUnitInfo of ObjectSelectCtrl.cs 
    /// to record the item that has been selected in last time
	/// </summary>
	public struct ScenarioUnitObjectInfo
	{
        #region -- Private Member
        /// <summary>
        /// Snapshot of the last selection in a scenario view. Because this is a struct, assigning
        /// it copies the value fields. The ArrayList is a reference type, so copies share the same
        /// list.
        /// </summary>
        private int m_x;
        private int m_y;
        private bool m_extend;
        private ObjectType m_type;
        private long m_id;
        private long m_parentId;
        private ObjectType m_parentType;
        /// <summary>
        /// Exists only for PlayItem and SubPlayItem selections, and is null for every other type.
        /// The add, remove and clear methods do nothing while it is null.
        /// </summary>
        private ArrayList m_selectedIGIdxList;
        private bool m_isDispPlmark;
        private int m_index;
        #endregion
        #region -- Construct
        /// <summary>
        /// Constructor
        /// </summary>
        public ScenarioUnitObjectInfo(ObjectType type, long id, ObjectType parentType, long parentId, int x, int y, bool extend)
        {
            this.m_type = type;
            this.m_id = id;
            this.m_x = x;
            this.m_y = y;
            this.m_extend = extend;
            this.m_parentId = parentId;
            this.m_parentType = parentType;
            // A new selection starts with marks hidden and index 0.
            this.m_isDispPlmark = false;
            this.m_index = 0;
            // Only play items and subplay items can have IG selections, so other types get no
            // list.
            if (type == ObjectType.PlayItem || type == ObjectType.SubPlayItem)
            {
                m_selectedIGIdxList = new ArrayList();
            }
            else
            {
                m_selectedIGIdxList = null;
            }
        }
        #endregion
        #region -- Public Propertys
        /// <summary>
        /// protery of m_x
        /// </summary>
        public int X
        {
            get { return m_x; }
            set { m_x = value; }
        }
        
        /// <summary>
        /// protery of m_y
        /// </summary>
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }
        
        /// <summary>
        /// protery of m_extend,and this param is only used in ObjectStructView
        /// </summary>
        public bool Extend
        {
            get { return m_extend; }
            set { m_extend = value; }
        }
        
        /// <summary>
        /// property of m_type
        /// </summary>
        public ObjectType ObjectType
        {
            get { return m_type; }
            set 
            { 
                m_type = value;
                // A list is created only when none exists yet. Changing the type away from a play
                // item keeps the old list and its contents.
                if (m_selectedIGIdxList == null)
                {
                    if (m_type == ObjectType.PlayItem || m_type == ObjectType.SubPlayItem)
                    {
                        m_selectedIGIdxList = new ArrayList();
                    }
                }
            }
        }
        /// <summary>
        /// this select object's ID
        /// </summary>
        public long ID
        {
            get { return m_id; }
            set { m_id = value; }
        }
        /// <summary>
        /// this select object's container type
        /// </summary>
        public ObjectType ParentType
        {
            get { return m_parentType; }
            set { m_parentType = value; }
        }
        /// <summary>
        /// this select object's container ID
        /// </summary>
        public long ParentID
        {
            get { return m_parentId; }
            set { m_parentId = value; }
        }
        /// <summary>
        /// PlayListMark display or not
        /// </summary>
        public bool IsDispPlmark
        {
            get { return m_isDispPlmark; }
            set { m_isDispPlmark = value; }
        }
        
        /// <summary>
        /// the index of Array
        /// </summary>
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        /// <summary>
        /// Using Index for reference to IGObject for Pregram IG create a array contains many IGObject ID
        /// </summary>
        public ArrayList SelectedIGIdxList
        {
            get { return m_selectedIGIdxList; }
            // A null can be assigned here. After that, the add, remove and clear methods do
            // nothing until a list is set again or the type setter creates one.
            set { m_selectedIGIdxList = value; }
        }
        #endregion

        #region -- public functions
        /// <summary>
        /// add select igobj idx to selectedIgIdx
        /// </summary>
        /// <param name="selectedIGIdx">the idx you want to add to Array</param>
        public void AddSelectedIGIdx(long selectedIGIdx)
        {
            // If the list is null, the call is silently ignored. Duplicates are not checked, so
            // the same index can be added twice.
            if (m_selectedIGIdxList != null)
            {
                m_selectedIGIdxList.Add(selectedIGIdx);
            }

        }
        
        /// <summary>
        /// When Ig is selected it is highlight Blue.
        /// When click ig button it will cancel the highlight
        /// </summary>
        /// <param name="selectedIGIdx"> the idx you want to remove from array</param>
        public void RemoveSelectedIGID(long selectedIGIdx)
        {
            if (m_selectedIGIdxList != null)
            {
                // The index is boxed as a long. ArrayList.Remove compares with Equals, so a match
                // needs a boxed long of the same value. Only the first occurrence is removed, and
                // a missing value does nothing.
                m_selectedIGIdxList.Remove(selectedIGIdx); 
            }
        }
        
        /// <summary>
        /// clear Array
        /// </summary>
        public void ClearSelectedIGIdx()
        {
            if (m_selectedIGIdxList != null)
            {
                m_selectedIGIdxList.Clear();
            }
        }
        #endregion
    }
}
