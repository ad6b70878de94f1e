using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// SubPath
	/// </summary>
	[Serializable]
	public class SubPath : IAssetObject
	{
		#region Variables
		private long m_ID;
		private long m_parentObjectID;
		private long m_parentFolderID;
		private bool m_isVirtual;
		private string m_name;
		private ObjectType m_objectType;

		private SubPathType m_subPathType;
		private bool m_isRepeatSubPath;
		private ArrayList m_subPlayItemArray;

		// whether or not to update xml file
		private bool m_updateFlag = true;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ID">ID</param>
		/// <param name="name">name</param>
		public SubPath(long ID, string name)
		{
			// A null name falls back to "SubPath#" plus the ID, so ID 7 gives "SubPath#7"; Name
			// itself is never null after construction.
			m_ID = ID;

			m_parentObjectID = 0;
			m_isVirtual = false;
			m_parentFolderID = 0;
			m_objectType = ObjectType.SubPath;

			// Zero is cast to whatever SubPathType member has that value; set the real type before
			// calling GetNewSubPlayItemIdx.
			m_subPathType = 0;
			m_isRepeatSubPath = false;
			m_subPlayItemArray = new ArrayList();

			if (name == null)
				m_name = "SubPath#" + ID.ToString();
			else
				m_name = name;

		}

		#region IAssetObject Member

		public long ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public long ParentObjectID
		{
			get { return m_parentObjectID; }
			set { m_parentObjectID = value; }
		}

		public long ParentFolderID
		{
			get { return m_parentFolderID; }
			set { m_parentFolderID = value; }
		}


		public bool IsVirtual
		{
			get { return m_isVirtual; }
		}

		// Other data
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
		/// Get property "number_of_SubPlayItemss"
		/// </summary>
		public ushort Number_of_SubPlayItems
		{
			get
			{
				// The cast to ushort wraps silently past 65535 items, and the loops below that
				// bound on this property would then stop early.
				return ((ushort)m_subPlayItemArray.Count);
			}
		}

		/// <summary>
		/// Get / Set property "SubPath_type"
		/// </summary>
		public SubPathType SubPathType
		{
			get { return m_subPathType; }
			set { m_subPathType = value; }
		}

		/// <summary>
		/// Get / Set property "IsRepeatSubPath"
		/// </summary>
		public bool IsRepeatSubPath
		{
			get { return m_isRepeatSubPath; }
			set { m_isRepeatSubPath = value; }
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
		/// AddSubPlayItem method
		/// </summary>
		/// <param name="subPlayItemIdx">index of subplayitem array</param>
		/// <param name="subPlayItem">SubPlayItem object</param>
		/// <returns>result</returns>
		public AuthAppResult AddSubPlayItem(int subPlayItemIdx, SubPlayItem subPlayItem)
		{
			// Every failure returns FAIL_UNKNOWN; callers cannot tell a bad index from a failed
			// insert.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// check array
			if (m_subPlayItemArray.Count < subPlayItemIdx)
				return result;

			try
			{
				// An index equal to Count appends; a negative index passes the check above and is
				// rejected by the catch.
				m_subPlayItemArray.Insert(subPlayItemIdx, subPlayItem);
			}
			catch (Exception)
			{
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;

		}

		/// <summary>
		/// RemoveSubPlayItemByIdx method
		/// </summary>
		/// <param name="subPlayItemIdx">index of subplayitem array</param>
		/// <returns>result</returns>
		public AuthAppResult RemoveSubPlayItemByIdx(int subPlayItemIdx)
		{
			// Unlike the add check, an index equal to Count is out of range here because it names
			// no existing item.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// check array
			if (m_subPlayItemArray.Count <= subPlayItemIdx)
				return result;

			try
			{
				m_subPlayItemArray.RemoveAt(subPlayItemIdx);
			}
			catch (Exception)
			{
				return result;
			}

			result.Code = AuthAppResultCode.Success;

			return result;
		}

		/// <summary>
		/// RemoveSubPlayItemByID method
		/// </summary>
		/// <param name="subPlayItemID">ID of the SubPlayItem</param>
		/// <returns>result</returns>
		public AuthAppResult RemoveSubPlayItemByID(long subPlayItemID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// remove SubPlayItem
			SubPlayItem subPlayItem = null;
			// Only the first item with a matching ID is removed; duplicates stay in the list.
			for (int i = 0; i < m_subPlayItemArray.Count; i++)
			{
				subPlayItem = (SubPlayItem)m_subPlayItemArray[i];

				if (subPlayItem.ID == subPlayItemID)
				{
					try
					{
						m_subPlayItemArray.RemoveAt(i);
					}
					catch (Exception)
					{
						return result;
					}

					result.Code = AuthAppResultCode.Success;
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// GetSubPlayItemByIdx method
		/// </summary>
		/// <param name="subPlayItemIdx">index of subplayitem array</param>
		/// <returns>SubPlayItem id</returns>
		public SubPlayItem GetSubPlayItemByIdx(int subPlayItemIdx)
		{
			if (subPlayItemIdx < 0)
				return null;

			if (m_subPlayItemArray.Count > subPlayItemIdx)
				return (SubPlayItem)m_subPlayItemArray[subPlayItemIdx];
			else
				return null;
		}

		public SubPlayItem GetSubPlayItemByID(long subPlayItemID)
		{
			foreach (SubPlayItem playItem in m_subPlayItemArray)
			{
				if (playItem.ID == subPlayItemID)
					return playItem;
			}

			return null;
		}

		/// <summary>
		/// GetSubPlayItemIdxByID method
		/// </summary>
		/// <param name="subPlayItemId">id of the SubPlayItem</param>
		/// <returns>index in ArrayList of SubPlaYItems</returns>
		public int GetSubPlayItemIdxByID(long subPlayItemId)
		{
			// Position in the whole list, across all sync groups; contrast
			// GetSubPlayItemIdxSameSyncPI, which counts within one group.
			for (int i = 0; i < Number_of_SubPlayItems; i++)
			{
				SubPlayItem subPlayItem = (SubPlayItem)m_subPlayItemArray[i];

				if (subPlayItemId == subPlayItem.ID)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// GetSubPlayItemIdxSameSyncPI method
		/// </summary>
		/// <param name="subPlayItemId">id of the SubPlayItem</param>
		/// <returns>index in ArrayList of SubPlaYItems</returns>
		public int GetSubPlayItemIdxSameSyncPI(long subPlayItemId)
		{
			// Returns the position of the item among the run of consecutive items sharing its
			// Sync_PlayItem_id, e.g. sync ids [0,0,1,1,1] and a match at list index 3 give 1.
			int idx = 0;
			// Starting at 0 means a first run with sync id 0 needs no reset; the count restarts
			// only when the id changes from the previous item, so the result assumes items with
			// the same sync id sit next to each other.
			int lastSyncPlayItemID = 0;

			for (int i = 0; i < Number_of_SubPlayItems; i++)
			{
				SubPlayItem subPlayItem = (SubPlayItem)m_subPlayItemArray[i];

				if (lastSyncPlayItemID != subPlayItem.Sync_PlayItem_id)
				{
					lastSyncPlayItemID = subPlayItem.Sync_PlayItem_id;
					idx = 0;
				}

				if (subPlayItemId == subPlayItem.ID)
				{
					return idx;
				}

				idx++;
			}

			return -1;
		}
		
		/// <summary>
		/// GetSubPlayItemIDByIdxSameSyncPI method
		/// </summary>
		/// <param name="syncPlayItemIdx">sync playitem index in ArrayList of SubPlaYItems</param>
		/// <param name="orderInSameSyncPI">order in sync playitem index in ArrayList of SubPlaYItems</param>
		/// <returns>subplayitem ID</returns>
		public long GetSubPlayItemIDByIdxSameSyncPI(int syncPlayItemIdx, int orderInSameSyncPI)
		{
			// Counts matching items anywhere in the list, so unlike the method above it does not
			// need same-sync items to be adjacent. Returns -1 when fewer than orderInSameSyncPI+1
			// items match.
			int idx = 0;
			for (int i = 0; i < Number_of_SubPlayItems; i++)
			{
				SubPlayItem subPlayItem = (SubPlayItem)m_subPlayItemArray[i];

				if (subPlayItem.Sync_PlayItem_id == syncPlayItemIdx)
				{
					if (idx == orderInSameSyncPI)
					{
						return subPlayItem.ID;
					}

					idx++;
				}
			}

			return -1;
		}



		/// <summary>
		/// GetNewSubPlayItemIdx method
		/// </summary>
		/// <param name="syncPlayItemIdx">Sync_PlayItem_id of new SubPlayItem</param>
		/// <returns>new index for SubPlayItem</returns>
		public int GetNewSubPlayItemIdx(int syncPlayItemIdx)
		{
			/// set index as bottom index
			int index = Number_of_SubPlayItems;

			/// special check for PiP-Subpath type
			if (this.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
				this.SubPathType == SubPathType.InMux_Sync_PiP)
			{
				// For picture-in-picture types the list is kept ordered by Sync_PlayItem_id: the
				// new item goes before the first item with a larger id, i.e. after all items with
				// an equal id. Ids [0,1,1,3] and sync id 1 give index 3. Other types always
				// append.
				for (int i = 0; i < Number_of_SubPlayItems; i++)
				{
					SubPlayItem subPlayItem = (SubPlayItem)m_subPlayItemArray[i];

					/// if there is SubPlayItem that has bigger Sync_PlayItem_id,
					/// set its index as new SubPlayItem index
					if (subPlayItem.Sync_PlayItem_id > syncPlayItemIdx)
					{
						index = i;
						break;
					}
				}
			}

			return index;
		}
	}
}
