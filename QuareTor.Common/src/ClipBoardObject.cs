/*
 * Holds the data for one clipboard copy or cut as a serializable tree. ClipBoardObject carries
 * settings shared by the whole copy, such as the source process identity, UI type, cut flag,
 * graphic resolution, frame rate and top graphic object ID. It also holds two lists: top-level
 * ClipBoardAssetObject entries and referenced clips. Each ClipBoardAssetObject wraps one object
 * and can hold child asset objects, so nested items form a tree. Because both classes are marked
 * [Serializable], every object placed in them must also be serializable for the tree to serialize.
 */
using System;
using System.Collections;

namespace QuareTor.Common
{
    /// <summary>
    /// The entire class which treats copy data
    /// </summary>
    [Serializable]
    public class ClipBoardObject
    {
        private string m_processIdentity;
        private AuthAppUIType m_uiType;
        private int m_bFrameRate;
        /// <summary>
        /// Both lists are created with the instance and exposed without setters, so they are never
        /// null. The getters return the live lists, so items added through them skip the parameter
        /// types of AddObject and AddRefClip.
        /// </summary>
        private ArrayList m_objectList = new ArrayList();
        private ArrayList m_RefClipList = new ArrayList();
        /// <summary>
        /// False, the default, marks a copy; true marks a cut.
        /// </summary>
        private bool m_cutFlag = false;

        //  graphic resolution
        private ushort m_GraphicVideoWidth = 0;
        private ushort m_GraphicVideoHeight = 0;
		private long m_TopGraphicObjectID = 0;		// Top Graphic Object

        // constructor.
        public ClipBoardObject()
        {
        }
        /// <summary>
        /// Only identity and UI type are set here; resolution, frame rate and top graphic ID stay 0
        /// until assigned.
        /// </summary>
        public ClipBoardObject(string processIdentity, AuthAppUIType uiType)
        {
            m_processIdentity = processIdentity;
            m_uiType = uiType;
        }

        // Data Access
        public ArrayList ObjectList
        {
            get { return m_objectList; }
        }

        // processIdentiy property
        public string ProcessIdentity
        {
            get { return m_processIdentity; }
            set { m_processIdentity = value; }
        }
        // UIType property
        public AuthAppUIType UIType
        {
            get { return m_uiType; }
            set { m_uiType = value; }
        }
        // Cut or Copy
        public bool IsCut
        {
            get { return m_cutFlag; }
            set { m_cutFlag = value; }
        }
        /// <summary>
        /// There is no null or duplicate check: the argument is appended as given.
        /// </summary>
        public void AddObject(ClipBoardAssetObject clipboardAssetObject)
        {
            m_objectList.Add(clipboardAssetObject);
        }

        // RecCllipList
        public ArrayList RefClipList
        {
            get { return m_RefClipList; }
        }
        public void AddRefClip(Object refClip)
        {
            m_RefClipList.Add(refClip);
        }


        public ushort GraphicVideoWidth
        {
            get { return m_GraphicVideoWidth; }
            set { m_GraphicVideoWidth = value; }
        }
        public ushort GraphicVideoHeight
        {
            get { return m_GraphicVideoHeight; }
            set { m_GraphicVideoHeight = value; }
        }
        /// <summary>
        /// Backed by m_bFrameRate and stored as a plain int with no range check.
        /// </summary>
        public int GraphicFrameRate
        {
            get { return m_bFrameRate; }
            set { m_bFrameRate = value; }
        }
		public long TopGraphicObjectID
		{	// Top Graphic Object
			get { return m_TopGraphicObjectID; }
			set { m_TopGraphicObjectID = value; }
		}
    }

    /// <summary>
    ///     AssetNode copy management class
    /// </summary>
    [Serializable]
    public class ClipBoardAssetObject
    {
        private object m_myObject;

        /// <summary>
        /// Children are appended without checks, so nothing here stops the same node from being
        /// added twice or under itself.
        /// </summary>
        private ArrayList m_childObjectList = new ArrayList();
        private object m_NaviCmdAdditionalInfo = null;
        private object m_CopyItemAdditionalInfo = null;
        /// <summary>
        /// Starts at -1 and keeps that value until ObjectIndex is set.
        /// </summary>
        private int m_objectIndex = -1;

        public ClipBoardAssetObject()
        {
        }
        public ClipBoardAssetObject(object myObject)
        {
            m_myObject = myObject;
        }

        // Data Access Property
        public object MyObject
        {
            get { return m_myObject; }
            set { m_myObject = value; }
        }
        public ArrayList ChildObjectList
        {
            get { return m_childObjectList; }
        }
        public object NaviCmdAdditionalInfo
        {
            get { return m_NaviCmdAdditionalInfo; }
            set { m_NaviCmdAdditionalInfo = value; }
        }
        public object CopyItemAdditionalInfo
        {
            get { return m_CopyItemAdditionalInfo; }
            set { m_CopyItemAdditionalInfo = value; }
        }

        // Data access methods
        public void AddChildObject(ClipBoardAssetObject childClipboardAssetObject)
        {
            m_childObjectList.Add(childClipboardAssetObject);
        }

        // Object Index
        public int ObjectIndex
        {
            get { return m_objectIndex; }
            set { m_objectIndex = value; }
        }
    }
}
