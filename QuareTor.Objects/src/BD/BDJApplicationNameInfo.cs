using System;
using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Summary description for BDJApplicationNameInfo.
    /// </summary>
    [Serializable]
    public class BDJApplicationNameInfo: IAssetObject
    {
        /// <summary>
        /// The language code is stored as given, with no check on its length or content.
        /// </summary>
        private string		m_applicationLanguageCode;
        private string		m_applicationName;


        long m_id;
        ObjectType m_objectType;
        string m_name;
        bool m_isVirtual;
        long m_parentObjectID;

        /// <summary>
        /// The parameterless constructor leaves the id at 0 and the name null; only the named
        /// constructor builds a default name.
        /// </summary>
        public BDJApplicationNameInfo()
        {
            m_parentObjectID = -1;
            m_objectType = ObjectType.BDJApplicationName;
            return;
        }
        public BDJApplicationNameInfo(long ID, string name)
        {
            m_id = ID;
            // A null name becomes "BDJApplicationName#" plus the id, e.g. "BDJApplicationName#3";
            // an empty string is kept as given.
            if(name == null)
                this.m_name = "BDJApplicationName#" + ID;
            else
                this.m_name = name;

            m_parentObjectID = -1;
            m_objectType = ObjectType.BDJApplicationName;
            return;
        }
        #region "Properties"
        /// <summary>
        /// Gets or sets the application language code.
        /// </summary>
        /// <value>The application language code.</value>
        public string		ApplicationLanguageCode
        {
            get { return this.m_applicationLanguageCode; }
            set { this.m_applicationLanguageCode = value; }
        }
        /// <summary>
        /// Gets the length of the application name.
        /// </summary>
        /// <value>The length of the application name.</value>
        public byte		ApplicationNameLength
        {
            // Derived from the name, so there is no setter; a null name reports 0.
            get
            {
                if(m_applicationName == null)
                    return 0;

                // The cast to byte wraps without an error, so a 300-character name reports 44;
                // this counts characters, not encoded bytes.
                return (byte) m_applicationName.Length;
            }
        }
        /// <summary>
        /// Gets or sets Name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        public string		ApplicationName
        {
            get { return this.m_applicationName; }
            set { this.m_applicationName = value; }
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
            // Always -1 and writes are discarded, so no parent folder can be recorded for this
            // object.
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
