/*
 * Holds a folder's ID, name, parent folder ID and parent object ID as a serializable IAssetObject
 * that always reports ObjectType.Folder and is never virtual.
 */
using System;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Summary description for Folder.
	/// </summary>
	[Serializable]
	public class Folder : IAssetObject
	{
		protected long 	m_ID;
		protected string m_name;

		/// <summary>
		/// Both parent IDs stay -1 until a caller assigns them.
		/// </summary>
		long m_parentFolderID = -1;
		long m_parentObjectID = -1;

		public Folder(long id, string name)
		{
			m_ID = id;
			m_name = name;	
		}
		public string Name
		{
			get{return m_name;}
			set { m_name = value;}
		}

		public QuareTor.Common.ObjectType ObjectType
		{
			get{return QuareTor.Common.ObjectType.Folder;}
		}

		public long ID
		{
			get { return m_ID;}
			set { m_ID = value;}
		}

		public bool IsVirtual
		{
			get { return false;}
		}

		public long ParentFolderID
		{
			get { return m_parentFolderID;}
			set { m_parentFolderID = value;}
		}

		public long ParentObjectID
		{
			get { return m_parentObjectID;}
			set { m_parentObjectID = value;}
		}
	}
}
