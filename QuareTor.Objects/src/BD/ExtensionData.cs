/*
 * Base class that gives extension data objects the IAssetObject identity members, with ObjectType
 * fixed at construction. The ID comes from the constructor and both parent IDs start at -1; all
 * three can be set later. Name and IsVirtual have no setters, so they stay null and false for
 * every instance.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
    [Serializable] 
    public class ExtensionData : IAssetObject
    {
        private ObjectType m_objectType;
        private long m_ID;
        private long m_parentFolderID; 
        private long m_parentObjectID;
        private string m_name;
        private bool m_isVirtual;

        public ExtensionData(long objId, ObjectType objType)
        {
            this.m_objectType = objType;
            this.m_ID = objId;        // 使われない
            this.m_parentFolderID = -1; // 使われない
            this.m_parentObjectID = -1; // 使われない
            this.m_name = null;
            this.m_isVirtual = false;
        }

        public ObjectType ObjectType { get { return this.m_objectType; } }
        public long ID { get { return m_ID; } set { m_ID = value; } }
        public long ParentFolderID { get { return m_parentFolderID; } set { m_parentFolderID = value; } }
        public long ParentObjectID { get { return m_parentObjectID; } set { m_parentObjectID = value; } }
        public string Name { get { return m_name; } }
        public bool IsVirtual { get { return m_isVirtual; } }
    }
}
