using System;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// Title
	/// </summary>
	[Serializable()]
	public class Title : IAssetObject
	{
		long m_parentFolderID;

		long m_ID = 0;
		string m_name = null;

		/// <summary>
		/// BDID
		/// </summary>
		int m_BDID = 0;
		//  playback type of this title: BD-ROM specific attribute
		TitlePlaybackType m_title_playback_type = TitlePlaybackType.MovieTitle;

		//  access type of this title: BD-ROM specific attribute
		TitleAccessType m_title_access_type = TitleAccessType.Permitted;
		/// <summary>
		/// Holds either a MovieObject or a BDJObject; which one is returned is decided by
		/// m_indexObjectType, not by the stored type alone.
		/// </summary>
		object m_refObject = null;

		// whether or not to update xml file
		private bool m_updateFlag = true;
		// MO or BDJObject
		IndexObjectType m_indexObjectType = IndexObjectType.MovieObject;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ID">ID</param>
		/// <param name="BDID">BDID</param>
		/// <param name="name">name</param>
		public Title(long ID, int BDID, string name)
		{
			m_BDID = BDID;

			m_ID = ID;
			if (name == null)
				m_name = "Title#" + ID.ToString();
			else
				m_name = name;
		}

		/// <summary>
		/// Property "ID"
		/// </summary>
		public long ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		/// <summary>
		/// Property "Name"
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Property "ObjectType"
		/// </summary>
		public ObjectType ObjectType
		{
			get { return ObjectType.Title; }
		}

		/// <summary>
		/// Property "IsVirtual"
		/// </summary>
		public bool IsVirtual
		{
			get { return false; }
		}

		/// <summary>
		/// Property "parentFolderID"
		/// </summary>
		public long ParentFolderID
		{
			get { return m_parentFolderID; }
			set { m_parentFolderID = value; }
		}

		/// <summary>
		/// Property "ParentObjectID"
		/// </summary>
		public long ParentObjectID
		{
			// A title reports no parent object and ignores assignments.
			get { return -1; }
			set { }
		}

		/// <summary>
		/// Get / Set property "BDID"
		/// </summary>
		public int BDID
		{
			get { return m_BDID; }
			set { m_BDID = value; }
		}




		/// <summary>
		/// Get / Set property "title_playback_type" : This value is valid for title of BD-ROM only.
		/// </summary>
		public TitlePlaybackType Title_playback_type
		{
			get { return m_title_playback_type; }
			set
			{
				// Values outside these four, such as an unnamed cast integer, are ignored
				// silently, leaving the old type in place.
				if ((value == TitlePlaybackType.InteractiveTitle) ||
					(value == TitlePlaybackType.MovieTitle) ||
					(value == TitlePlaybackType.BDJ_MovieTitle) ||
					(value == TitlePlaybackType.BDJ_InteractiveTitle))
					m_title_playback_type = value;
			}
		}

		/// <summary>
		/// Get / Set property "title_access_type" : This value is valid for title of BD-ROM only.
		/// </summary>
		public TitleAccessType Title_access_type
		{
			get { return m_title_access_type; }
			set
			{
				bool result = false;
				// Unlike Title_playback_type, an undefined value throws instead of being ignored.
				Array arrTypes = Enum.GetValues(typeof(TitleAccessType));
				foreach(TitleAccessType type in arrTypes)
				{
					if (type == value)
					{
						result = true;
						break;
					}
				}

				if (result == true)
				{
					m_title_access_type = value;
				}
				else
				{
					throw new InvalidDataException("title_access_type");
				}
			}
		}

		/// <summary>
		/// Get/Set property "MO"
		/// </summary>
		public MovieObject MO
		{
			get
			{
				if (m_indexObjectType != IndexObjectType.MovieObject)
				{
					return null;
				}

				// Returns null both when the title is set to BDJObject and when the stored object
				// is of the other type.
				if (m_refObject is MovieObject)
				{
					return (MovieObject)m_refObject;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// The setter does not change IndexObjectType, so after setting MO the getter
				// returns null unless IndexObjectType is MovieObject.
				m_refObject = value;
			}
		}

		public BDJObject BDJO
		{
			get
			{
				if (m_indexObjectType != IndexObjectType.BDJObject)
				{
					return null;
				}

				if (m_refObject is BDJObject)
				{
					return (BDJObject)m_refObject;
				}
				else
				{
					return null;
				}
			}
			set
			{
				m_refObject = value;
			}
		}


		/// <summary>
		/// Get / Set property "UpdateFlag"
		/// </summary>
		public bool UpdateFlag
		{
			get { return m_updateFlag; }
			set { m_updateFlag = value; }
		}

		/// <summary>
		/// Get / Set property "IndexObjectType"
		/// </summary>
		public IndexObjectType IndexObjectType
		{
			get { return m_indexObjectType; }
			// Setting this directly skips the playback type remapping done in SetIndexObjectType,
			// so the BDJ_ and plain variants can end up out of step with the object type.
			set
			{
				m_indexObjectType = value;
			}
		}


		/// <summary>
		///  Set property "IndexObjectType"
		/// </summary>
		public void SetIndexObjectType(IndexObjectType type)
		{
			// Keeps playback type in step with the object type: Movie and Interactive swap with
			// their BDJ_ counterparts. Other playback values are left as they are.
			if (type == QuareTor.Objects.BD.IndexObjectType.BDJObject)
			{
				if (m_title_playback_type == TitlePlaybackType.MovieTitle)
				{
					m_title_playback_type = TitlePlaybackType.BDJ_MovieTitle;
				}
				else if (m_title_playback_type == TitlePlaybackType.InteractiveTitle)
				{
					m_title_playback_type = TitlePlaybackType.BDJ_InteractiveTitle;
				}
			}
			else if (type == QuareTor.Objects.BD.IndexObjectType.MovieObject)
			{
				if (m_title_playback_type == TitlePlaybackType.BDJ_MovieTitle)
				{
					m_title_playback_type = TitlePlaybackType.MovieTitle;
				}
				else if (m_title_playback_type == TitlePlaybackType.BDJ_InteractiveTitle)
				{
					m_title_playback_type = TitlePlaybackType.InteractiveTitle;
				}
			}

			m_indexObjectType = type;
		}

		/// <summary>
		///  Get  TitlePlaybackType for proeprty sheet display on GUI
		/// </summary>
		public TitlePlaybackType GetTitlePlaybackTypeForProperty()
		{
			// The GUI shows only the plain variants; the BDJ_ prefix is implied by
			// IndexObjectType.
			TitlePlaybackType type = m_title_playback_type;
			if (m_title_playback_type == TitlePlaybackType.BDJ_MovieTitle)
			{
				type =  TitlePlaybackType.MovieTitle;
			}
			else if (m_title_playback_type == TitlePlaybackType.BDJ_InteractiveTitle)
			{
				type = TitlePlaybackType.InteractiveTitle;
			}

			return type;
		}

		/// <summary>
		/// Set TitlePlaybackType form proeprty sheet modified on GUI
		/// </summary>
		public void SetTitlePlaybackTypeForProperty(TitlePlaybackType type)
		{
			// For BDJ titles a plain GUI choice is mapped to its BDJ_ variant; other values are
			// ignored. Non-BDJ titles store the value as given.
			if (m_indexObjectType == QuareTor.Objects.BD.IndexObjectType.BDJObject)
			{
				if(type ==  TitlePlaybackType.MovieTitle)
				{
					m_title_playback_type = TitlePlaybackType.BDJ_MovieTitle;
				}
				else if(type == TitlePlaybackType.InteractiveTitle)
				{
					m_title_playback_type = TitlePlaybackType.BDJ_InteractiveTitle;
				}
			}
			else
			{
				m_title_playback_type = type;
			}
	
		}
	}
}
