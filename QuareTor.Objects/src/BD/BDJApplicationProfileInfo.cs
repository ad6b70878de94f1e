using System;
using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Summary description for BDJApplicationProfileInfo.
    /// </summary>
    [Serializable]
    public class BDJApplicationProfileInfo : IAssetObject
    {
        /// <summary>
        /// The four values default to profile 1, version 1.0.0 in both constructors; the setters
        /// accept any value without checking it.
        /// </summary>
        private ushort	m_applicationProfile;
        private Byte	m_versionMajor;
        private Byte	m_versionMinor;
        private Byte	m_versionMicro;

        /// <summary>
        /// Identity fields for IAssetObject; the parent object id is -1 until a parent is assigned.
        /// </summary>
        long m_id;
        ObjectType m_objectType;
        string m_name;
        bool m_isVirtual;
        long m_parentObjectID;


        /// <summary>
        /// The parameterless constructor leaves the id at 0 and the name null, unlike the named
        /// constructor.
        /// </summary>
        public BDJApplicationProfileInfo()
        {
            m_parentObjectID = -1;
            m_objectType = ObjectType.BDJProfile;
            
            m_applicationProfile = (ushort)1;	//Note: BD-J Spec. note says that application_profile can only have value 1, for now;
            m_versionMajor		= (Byte)1;		//1: Version 1.0.0, according to Spec.
            m_versionMinor		= (Byte)0;
            m_versionMicro		= (Byte)0;
            return;
        }
        public BDJApplicationProfileInfo(long ID, string name)
        {
            m_id = ID;
            // A null name falls back to a generated one, e.g. ID 7 gives
            // "BDJApplicationProfile#7"; an empty string is kept as given.
            if(name == null)
                this.m_name = "BDJApplicationProfile#" + ID;
            else
                this.m_name = name;

            // The same defaults are repeated here, so a change to either constructor must be
            // copied to the other.
            m_parentObjectID = -1;
            m_objectType = ObjectType.BDJProfile;

            m_applicationProfile = (ushort)1;	//Note: BD-J Spec. note says that application_profile can only have value 1, for now;
            m_versionMajor		= (Byte)1;		//1: Version 1.0.0, according to Spec.
            m_versionMinor		= (Byte)0;
            m_versionMicro		= (Byte)0;
            return;
        }
        #region "Properties"
        /// <summary>
        /// Gets or sets the size of application profile.
        /// </summary>
        /// <value>The size of the application profile</value>
        public ushort		ApplicationProfile
        {
            get { return this.m_applicationProfile;	}
            set { m_applicationProfile = value;		}
        }

        /// <summary>
        /// Gets or sets version major.
        /// </summary>
        /// <value>The version major.</value>
        public Byte			VersionMajor
        {
            get { return this.m_versionMajor; }
            set { m_versionMajor = value;}
        }
        
        /// <summary>
        /// Gets or sets version minor.
        /// </summary>
        /// <value>The version minor.</value>
        public Byte			VersionMinor
        {
            get { return this.m_versionMinor; }
            set { m_versionMinor = value;}
        }
        /// <summary>
        /// Gets or sets the version micro.
        /// </summary>
        /// <value>The version micro.</value>
        public Byte			VersionMicro
        {
            get { return this.m_versionMicro; }
            set { m_versionMicro = value;}
        }

        #endregion

        #region "IAssetObject Implementation."
        /// <summary>
        /// Gets of sets the Object ID.
        /// </summary>
        /// <value>ID.</value>
        public long ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>The type of the object.</value>
        public ObjectType ObjectType
        {
            get
            {
                return m_objectType;
            }
            set
            {
                m_objectType = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is virtual.
        /// </summary>
        /// <value><c>true</c> if this instance is virtual; otherwise, <c>false</c>.</value>
        public bool	IsVirtual
        {
            get
            {
                return m_isVirtual;
            }
            set
            {
                m_isVirtual = value;
            }
        }

        /// <summary>
        /// Gets or sets the Parent Folder ID.
        /// </summary>
        /// <value>The ID of the Parent Folder.</value>
        public long ParentFolderID
        {
            // Always reports -1 and ignores writes, so this object never sits under a folder
            // regardless of what callers set.
            get
            {
                return -1;
            }
            set
            {
                //do nothing.
            }
        }
        /// <summary>
        /// Gets or sets the Parent Object ID.
        /// </summary>
        /// <value>ID of the Parent Object.</value>
        public long ParentObjectID
        {
            // Only the parent object link is stored; -1 means no parent.
            get
            {
                return m_parentObjectID;
            }
            set
            {
                m_parentObjectID = value;
            }
        }
        #endregion
    }
}
