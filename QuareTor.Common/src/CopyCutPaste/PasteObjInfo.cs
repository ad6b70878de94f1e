using System;
using System.Collections;
using QuareTor.Common.Interface;

namespace QuareTor.Common.CopyCutPaste
{
    /// <summary>
    /// One pasted object, and the notification (BC) to send for it.
    /// </summary>
    public class PasteObjInfo
    {
        /// <summary>
        /// Where a clip is inserted into a play item.
        /// </summary>
        public struct AddClipToPlayItemInfo
        {
            public long playItemId;
            public int angleId;
        }

        /// <summary>
        /// Where a clip is inserted into a sub play item.
        /// </summary>
        public struct AddClipToSubPlayItemInfo
        {
            public long subPlayItemId;
            public int syncPlayItemIdx;
            public uint offsetFromRefPlayItem;
        }

        private object m_assetObject = null;
        private BC_CODE m_bcCode;
        /// <summary>
        /// True when a notification is sent for this object.
        /// </summary>
        private bool m_bcFlag = false;
        /// <summary>
        /// True for an object selected by the user (not a child copied with it).
        /// </summary>
        private bool m_topObjectFlag = false;
        private ObjectType m_parentObjectType = ObjectType.Unknown;
        private long m_parentObjectID = 0;
        /// <summary>
        /// Position of a cut object in its source; -1 when none.
        /// </summary>
        private int m_cutObjectIndex = -1;
        private ArrayList m_streamSelectIdxList = new ArrayList();
        private AddClipToPlayItemInfo m_addClipInfoToPlayItemData;
        private AddClipToSubPlayItemInfo m_addClipToSubPlayItemInfoData;

        // constructor.
        public PasteObjInfo()
        {
        }

        public object AssetObject
        {
            get { return m_assetObject; }
            set { m_assetObject = value; }
        }
        public BC_CODE BcCode
        {
            get { return m_bcCode; }
            set { m_bcCode = value; }
        }
        public bool BcFlag
        {
            get { return m_bcFlag; }
            set { m_bcFlag = value; }
        }
        public bool TopObjectFlag
        {
            get { return m_topObjectFlag; }
            set { m_topObjectFlag = value; }
        }
        public ObjectType ParentObjectType
        {
            get { return m_parentObjectType; }
            set { m_parentObjectType = value; }
        }
        public long ParentObjectID
        {
            get { return m_parentObjectID; }
            set { m_parentObjectID = value; }
        }
        public int CutObjectIndex
        {
            get { return m_cutObjectIndex; }
            set { m_cutObjectIndex = value; }
        }
        // selected stream indexes of a pasted clip
        public ArrayList StreamSelectIdxList
        {
            get { return m_streamSelectIdxList; }
            set { m_streamSelectIdxList = value; }
        }
        public AddClipToPlayItemInfo AddClipInfoToPlayItemData
        {
            get { return m_addClipInfoToPlayItemData; }
            set { m_addClipInfoToPlayItemData = value; }
        }
        public AddClipToSubPlayItemInfo AddClipToSubPlayItemInfoData
        {
            get { return m_addClipToSubPlayItemInfoData; }
            set { m_addClipToSubPlayItemInfoData = value; }
        }
    }
}
