using System;

using QuareTor.Common;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// UOMaskTable
	/// </summary>
	[Serializable]
	public class UOMaskTable : IAssetObject
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ID">ID</param>
		/// <param name="name">name</param>
		public UOMaskTable(long ID, string name)
		{
			m_tableValue = 0;
			m_ID = ID;
			m_objectType = ObjectType.UOMaskTable;

			if (name == null)
				m_name = "UOMaskTable#" + ID.ToString();
			else
				m_name = name;
		}

		#region IAssetObject Member

		public long ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}


		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}


		public ObjectType ObjectType
		{
			get { return m_objectType; }
		}

		#endregion
		/// <summary>
		/// Get/set property "TableValue"
		/// </summary>
		public ulong TableValue
		{
			get { return m_tableValue; }
			set { m_tableValue = value; }
		}

		/// <summary>
		/// Property "IsVirtual"
		/// </summary>
		public bool IsVirtual
		{
			get { return false; }
		}

		/// <summary>
		/// Private write-only accessor; the interface member below provides the public get and set.
		/// </summary>
		private long ParentFolderID
		{
			set { m_parentFolderID = value; }
		}

		/// <summary>
		/// Get/Set property "ParentObjectID"
		/// </summary>
		public long ParentObjectID
		{
			get { return m_parentObjectID; }
			set { m_parentObjectID = value; }
		}

		long IAssetObject.ParentFolderID
		{
			get
			{
				return this.m_parentFolderID;
			}
			set
			{
				this.m_parentFolderID = value;
			}
		}

		/// <summary>
		/// Get Mask value
		/// </summary>
		/// <param name="UOType">UO_Type</param>
		/// <returns>Mask value</returns>
		public Mask GetMaskValue(UO_Type UOType)
		{
			Mask mask = Mask.Permitted;

			// Types sharing no bit with ALL_PROHIBITTED always read as Permitted.
			if (IsValidUOType(UOType) == true)
			{
				// A combined UO_Type reads Prohibited if any one of its bits is set.
				if ((m_tableValue & (ulong)UOType) != 0)
					mask = Mask.Prohibited;
			}

			return mask;
		}

		/// <summary>
		/// Permit_All method
		/// </summary>
		public void Permit_All()
		{
			m_tableValue = 0;
		}

		/// <summary>
		/// Prohibit_All method
		/// </summary>
		public void Prohibit_All()
		{
			m_tableValue = 0x3dbffdff40000000;
		}

		/// <summary>
		/// Permit method
		/// </summary>
		/// <param name="UO_Type">UO_Type</param>
		/// <returns>return value</returns>
		public int Permit(UO_Type UOType)
		{
			if (IsValidUOType(UOType) == true)
			{
				// Clears every bit of UOType, so a combined value permits several operations at
				// once.
				m_tableValue &= ~((ulong)UOType);
				return 0;
			}

			return -1;
		}

		/// <summary>
		/// Prohibit method
		/// </summary>
		/// <param name="UO_Type">UO_Type</param>
		/// <returns>return value</returns>
		public int Prohibit(UO_Type UOType)
		{
			if (IsValidUOType(UOType) == true)
			{
				m_tableValue |= ((ulong)UOType);
				return 0;
			}

			return -1;
		}

		/// <summary>
		/// IsValidUOType method
		/// </summary>
		/// <param name="UO_Type">UO_Type</param>
		/// <returns>true/false</returns>
		private bool IsValidUOType(UO_Type UOType)
		{
			// Valid if at least one bit falls inside ALL_PROHIBITTED; bits outside it in the same
			// value are not stripped before Permit or Prohibit apply them.
			if ((UOType & UO_Type.ALL_PROHIBITTED) != 0)
				return true;

			return false;
		}

		/// <summary>
		/// SetTableValue method : _unsafe_
		/// </summary>
		/// <param name="UO_Type">UO_Type</param>
		/// <returns></returns>
		public int SetTableValue(ulong tableValue)
		{
			// Any bit in this mask makes the whole value rejected with -1, leaving the table
			// unchanged.
			if ((tableValue & 0xc2400200bfffffff) != 0)
				return -1;

			m_tableValue = tableValue;
			return 0;
		}

		//private fields
		private string m_name;
		private ObjectType m_objectType;

		private ulong m_tableValue;

		/// <summary>
		/// -1 marks the parent IDs as unset until assigned.
		/// </summary>
		private long m_ID = -1;
		private long m_parentFolderID = -1;
		private long m_parentObjectID = -1;
	}
}
