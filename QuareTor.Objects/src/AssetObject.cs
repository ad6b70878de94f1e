using System;
using QuareTor.Common.Interface;
using QuareTor.Common;

namespace QuareTor.Objects
{
	/// <summary>
	/// Summary description for AssetObject.
	/// </summary>
	[Serializable]
	public abstract class AssetObject: IProjectAttribute, IAssetObject
	{
		#region Fields (10) 

		/// <summary>
		/// Not set by the constructor, so it stays Guid.Empty until assigned.
		/// </summary>
		protected Guid m_objectGUID;


		protected Guid m_projectID;

		protected ProjectType m_projectType;


		//IAssetObject Declarations

		protected long m_id = -1;

		protected string m_name;

		protected bool m_isVirtual;

		/// <summary>
		/// Subclasses are expected to overwrite this default type with their own.
		/// </summary>
		protected ObjectType m_objectType =  ObjectType.Unknown;

		/// <summary>
		/// -1 means no parent folder and -1 means no parent object; unlike the BD-J info classes,
		/// the folder id here can be stored.
		/// </summary>
		protected long m_parentFolderID =  - 1;

		protected long m_parentObjectID = - 1;

		/// <summary>
		/// Stays null until assigned, so readers must allow for a null version.
		/// </summary>
		protected Version m_fileVersion;
		#endregion Fields 

		

		#region Constructors (1) 

        /// <summary>
        /// Single Constructor.
        /// </summary>
        protected AssetObject() { }

		#endregion Constructors 

		#region Properties (11) 

		#region "IProjectAttribute Implementation"
		/// <summary>
		/// Gets or Sets the Project ID.
		/// </summary>
		/// <value>
		/// Project ID.
		/// </value>
		public Guid	ProjectID
		{
			get
			{
				return m_projectID;
			}
			set
			{
				m_projectID = value;
			}
		}

		/// <summary>
		/// Gets or Sets the Project Type.
		/// </summary>
		/// <value>
		/// Project Type.
		/// </value>
		public ProjectType ProjectType
		{
			get
			{
				return m_projectType;
			}
			set
			{
				m_projectType = value;
			}
		}
		#endregion
		#region "IAssetObject implementation"
		/// <summary>
		///  Gets or sets the ID of the object.
		/// </summary>
		/// <value>
		///  The ID of the object.
		/// </value>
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
		/// Gets or sets a value indicating whether this instance is virtual.
		/// </summary>
		/// <value><c>true</c> if this instance is virtual; otherwise <c>false</c>.</value>
		public bool IsVirtual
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
		///  Gets or sets the name of the object.
		/// </summary>
		/// <value>
		///  The name of the object.
		/// </value>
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
		///  Gets or sets the type of the object.
		/// </summary>
		/// <value>
		///  The type of the object.
		/// </value>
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
		///  Gets or sets the parent object ID.
		/// </summary>
		/// <value>
		///  The ID of the parent.
		/// </value>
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

		/// <summary>
		/// Gets or sets the ID of the parent folder.
		/// </summary>
		/// <value>
		///  The ID of the parent folder.
		/// </value>
		public long ParentFolderID
		{
			get
			{
				return m_parentFolderID;
			}
			set
			{
				m_parentFolderID = value;
			}
		}
		#endregion
		/// <summary>
		/// Stored separately from the numeric id, and neither is kept in step with the other.
		/// </summary>
		public Guid ObjectGUID
		{
			get
			{
				return m_objectGUID;
			}
			set
			{
				m_objectGUID = value;
			}
		}
		public Version FileVersion
		{
			get
			{
				return m_fileVersion;
			}
			set
			{
				m_fileVersion = value;
			}
		}

		/// <summary>
		/// Gets the Type of the Project the object belongs to in string.
		/// </summary>
		/// <value>
		/// Type of the Project in string.
		/// </value>
		public string ProjectTypeStr
		{
			get
			{
				// Any project type not listed below falls through and yields an empty string.
				string retVal = "";
				switch(m_projectType)
				{
					// Only BD is given a display label; the other listed types use their enum
					// member names.
					case QuareTor.Common.ProjectType.Disc:
					{
						retVal = "Binding Unit Data Area";
						break;
					}
					case QuareTor.Common.ProjectType.DVD:
					case QuareTor.Common.ProjectType.EITHER:
					case QuareTor.Common.ProjectType.None:
                    case QuareTor.Common.ProjectType.ARCADE:
					{
						retVal = m_projectType.ToString();
						break;
					}
				}
				return retVal;
			}
		}
		#endregion Properties 
	}
}
