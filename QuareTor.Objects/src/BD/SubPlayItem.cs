using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// SubPlayItem
	/// </summary>
	[Serializable]
	public class SubPlayItem : IAssetObject
	{
		/// <summary>
		/// ClipID
		/// </summary>
		public enum ClipID : long
		{
			/// <summary>
			/// Sentinel stored in ClipInfoID meaning no clip is attached; AddClip rejects all
			/// negative IDs so a real clip never equals it.
			/// </summary>
			NoClip = -1,
		}

		#region MultiClipEntries Class
		/// <summary>
		/// MultiClipEntries class
		/// </summary>
		[Serializable]
		public class MultiClipEntries
		{
			/// <summary>
			/// Constructor
			/// </summary>
			public MultiClipEntries()
			{
			}

			/// <summary>
			/// Get / Set property "ref_to_STC_id"
			/// </summary>
			public byte Ref_to_STC_id
			{
				get { return m_ref_to_STC_id; }
				set { m_ref_to_STC_id = value; }
			}

			/// <summary>
			/// Get / Set property "ClipIDs"
			/// </summary>
			public long ClipInfoID
			{
				get { return m_clipInfoID; }
				set { m_clipInfoID = value; }
			}

			/// <summary>
			/// Property "HasClip"
			/// </summary>
			public bool HasClip
			{
				get
				{
					// Note a freshly built entry holds 0, not NoClip, so HasClip is true until
					// RemoveClip or an explicit NoClip is set.
					if (((long)ClipID.NoClip) == m_clipInfoID)
						return false;

					return true;
				}
			}

			/// <summary>
			/// AddClip method
			/// </summary>
			/// <param name="clipInfoID">ClipInfoID</param>
			/// <returns>AuthAppResult</returns>
			public AuthAppResult AddClip(long clipInfoID)
			{
				#region Error check(Fail Case)
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
				if (clipInfoID < 0L)
				{
					return result;
				}
				#endregion

				// add clip
				m_clipInfoID = clipInfoID;

				result.Code = AuthAppResultCode.Success;
				return result;
			}

			/// <summary>
			/// RemoveClip method
			/// </summary>
			/// <returns>AuthAppResult</returns>
			public AuthAppResult RemoveClip()
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
				// Removing when no clip is attached fails rather than succeeding as a no-op.
				if (m_clipInfoID == (long)ClipID.NoClip)
				{
					return result;
				}

				// remove clip
				m_clipInfoID = (long)ClipID.NoClip;


				result.Code = AuthAppResultCode.Success;
				return result;
			}

			// BD-ROM specific attribute
			private byte m_ref_to_STC_id;

			// BD-ROM specific attribute
			private long m_clipInfoID;
		}
		#endregion

		#region Variables 
		private long m_ID;
		private long m_parentObjectID;
		private long m_parentFolderID;
		private long m_clipInfoID;
		private bool m_isVirtual = false;
		private string m_name;
		private ObjectType m_objectType;

		// BD-ROM specific attribute
		private bool m_isMultiClipEntries = false;
		private byte m_ref_to_STC_id = 0;

		private uint m_subPlayItem_IN_time;
		private uint m_subPlayItem_OUT_time;

		// Sync_PlayItem and ConnectionCondition
		private SpConnectionCondition m_sp_connection_condtion;
		private ushort m_sync_PlayItem_id = 0;
		private uint m_sync_start_PTS_of_PlayItem = 0;

		// for multi clips
		private ArrayList m_multi_clip_entries;

		// whether or not to update xml file
		private bool m_updateFlag = true;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ID">ID</param>
		/// <param name="name">name</param>
		public SubPlayItem(long ID, string name)
		{
			m_ID = ID;
			m_objectType = ObjectType.SubPlayItem;

			m_parentObjectID = 0;
			// Starts with no clip, so Number_of_Clip_entries is 0 until AddClip succeeds.
			m_clipInfoID = (long)ClipID.NoClip;
			m_isVirtual = false;
			m_parentFolderID = 0;
			m_multi_clip_entries = new ArrayList();

			if (name == null)
				m_name = "SubPlayItem#" + ID.ToString();
			else
				m_name = name;

			m_sp_connection_condtion = SpConnectionCondition.NotSeamless;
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

		public long ClipInfoID
		{
			get { return m_clipInfoID; }
			set { m_clipInfoID = value; }
		}

		public bool HasClip
		{
			get { return (((long)ClipID.NoClip) != m_clipInfoID); }
		}

		public bool IsVirtual
		{
			get { return m_isVirtual; }
		}

		/// <summary>
		/// Get / Set property "name"
		/// </summary>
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
		/// Get / Set property "IsMultiClipEntries"
		/// </summary>
		public bool IsMultiClipEntries
		{
			get { return m_isMultiClipEntries; }
			set { m_isMultiClipEntries = value; }
		}

		/// <summary>
		/// Get property "Number_of_Clip_entries"
		/// </summary>
		public byte Number_of_Clip_entries
		{
			get
			{
				// added clip
				if (((long)ClipID.NoClip) != m_clipInfoID)
					return (byte)(m_multi_clip_entries.Count + 1);
				else
					return 0;
			}
		}

		/// <summary>
		/// Get / Set property "ref_to_STC_id"
		/// </summary>
		public byte Ref_to_STC_id
		{
			get { return m_ref_to_STC_id; }
			set { m_ref_to_STC_id = value; }
		}

		/// <summary>
		/// Get / Set property "Sub_PlayItem_IN_time"
		/// </summary>
		public uint SubPlayItem_IN_time
		{
			get { return m_subPlayItem_IN_time; }
			set { m_subPlayItem_IN_time = value; }
		}

		/// <summary>
		/// Get / Set property "Sub_PlayItem_OUT_time"
		/// </summary>
		public uint SubPlayItem_OUT_time
		{
			get { return m_subPlayItem_OUT_time; }
			set { m_subPlayItem_OUT_time = value; }
		}

		/// <summary>
		/// Get/set property "Sp_Connection_Condition"
		/// </summary>
		public SpConnectionCondition Sp_Connection_Condition
		{
			get { return m_sp_connection_condtion; }
			set { m_sp_connection_condtion = value; }
		}

		/// <summary>
		/// Get/set property "Sync_PlayItem_id"
		/// </summary>
		public ushort Sync_PlayItem_id
		{
			get { return m_sync_PlayItem_id; }
			set { m_sync_PlayItem_id = value; }
		}

		/// <summary>
		/// Get/set property "Sync_start_PTS_of_PlayItem"
		/// </summary>
		public uint Sync_start_PTS_of_PlayItem
		{
			get { return m_sync_start_PTS_of_PlayItem; }
			set { m_sync_start_PTS_of_PlayItem = value; }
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
		/// AddID method
		/// </summary>
		/// <param name="clipInfoID">associated ClipInfo ID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddClip(long clipInfoID)
		{
			#region Error check(Fail Case)
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// Negative IDs are refused so NoClip (-1) cannot be set through AddClip; the
			// ClipInfoID setter has no such check.
			if (clipInfoID < 0L)
			{
				return result;
			}
			#endregion

			// add clip
			m_clipInfoID = clipInfoID;

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// RemoveClip method
		/// </summary>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemoveClip()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			if (((long)ClipID.NoClip) == m_clipInfoID)
			{
				return result;
			}

			// remove clip
			m_clipInfoID = (long)ClipID.NoClip;

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// AddMultiClipEntry method
		/// </summary>
		/// <param name="ref_to_STC_id">ref_to_STC_id</param>
		/// <param name="clipInfoID">ClipInfoID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddMultiClipEntry(byte ref_to_STC_id, long clipInfoID)
		{
			#region Error check(Fail Case)
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Max count of multiClipEntries is 254
			if (m_multi_clip_entries.Count >= 254)
			{
				return result;
			}
			#endregion

			MultiClipEntries multiClipEntries = new MultiClipEntries();
			multiClipEntries.Ref_to_STC_id = ref_to_STC_id;
			// clipInfoID is stored without the negative check AddClip applies, so an entry can
			// hold NoClip and then reports HasClip false.
			multiClipEntries.ClipInfoID = clipInfoID;

			try
			{
				m_multi_clip_entries.Add(multiClipEntries);
			}
			catch (Exception)
			{
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// RemoveMultiClipEntry method
		/// </summary>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemoveMultiClipEntry()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (m_multi_clip_entries.Count == 0)
			{
				return result;
			}

			// Remove last element
			try
			{
				// Entries behave as a stack here: only the most recently added one is removed.
				m_multi_clip_entries.RemoveAt(m_multi_clip_entries.Count - 1);
			}
			catch (Exception)
			{
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// RemoveMultiClipEntryByIdx method
		/// </summary>
		/// <param name="multiClipEntriesIdx">index of multiClipEntries</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemoveMultiClipEntryByIdx(int multiClipEntriesIdx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (m_multi_clip_entries.Count == 0)
			{
				return result;
			}

			// Remove element at index
			try
			{
				// An out-of-range or negative index is caught and reported as failure.
				m_multi_clip_entries.RemoveAt(multiClipEntriesIdx);
			}
			catch (Exception)
			{
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// RemoveMultiClipEntryByClipInfoID method
		/// </summary>
		/// <param name="clipInfoID">index of multiClipEntries</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemoveMultiClipEntryByClipInfoID(long clipInfoID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (m_multi_clip_entries.Count == 0)
			{
				return result;
			}

			// Remove matching element
			try
			{
				int idx = 0;
				foreach (MultiClipEntries multiClipEntries in m_multi_clip_entries)
				{
					if (multiClipEntries.ClipInfoID == clipInfoID)
					{
						// The method returns immediately after RemoveAt; continuing the foreach
						// after changing the list would throw. Only the first matching entry is
						// removed.
						m_multi_clip_entries.RemoveAt(idx);

						result.Code = AuthAppResultCode.Success;
						return result;
					}

					idx++;
				}
			}
			catch (Exception)
			{
				return result;
			}

			return result;
		}

		/// <summary>
		/// GetMultiClipEntriesByIdx method
		/// </summary>
		/// <param name="multiClipEntriesIdx">index of multiClipEntries</param>
		/// <returns>MultiClipEntries</returns>
		public MultiClipEntries GetMultiClipEntriesByIdx(int multiClipEntriesIdx)
		{
			// A negative index passes this check and the list indexer throws; only too-large
			// indices return null.
			if (m_multi_clip_entries.Count > multiClipEntriesIdx)
				return (MultiClipEntries)m_multi_clip_entries[multiClipEntriesIdx];
			else
				return null;
		}

		/// <summary>
		/// Get ClipIndex by ClipId
		/// </summary>
		/// <param name="ClipId">index of Clip</param>
		/// <returns>index of Clip</returns>
		public ushort GetClipIndex(long clipId)
		{
			ushort iClip = 0;

			// Index 0 is the main clip and multi-clip entry n is index n+1, matching GetClipID.
			// Returns 0xFFFF when not found.
			if (this.ClipInfoID == clipId)
			{
				return iClip;
			}

			// Entries are searched only when IsMultiClipEntries is set, although GetClipID reads
			// them regardless of that flag.
			if (this.IsMultiClipEntries == true)
			{
				foreach (SubPlayItem.MultiClipEntries multiClipEntry in this.m_multi_clip_entries)
				{
					iClip++;
					if (clipId == multiClipEntry.ClipInfoID)
					{
						return iClip;
					}
				}
			}

			return (ushort)0xFFFF;
		}

		/// <summary>
		/// Get ClipID from index
		/// </summary>
		/// <param name="idx">the index of Clip</param>
		/// <returns>the ClipInfoID. -1 if there is no clip under current index.</returns>
		public long GetClipID(int clipIdx)
		{
			long clipID = (long)ClipID.NoClip;

			// Without a main clip every index returns NoClip, even if multi-clip entries exist.
			if (HasClip == false)
			{
				return clipID;
			}

			if (clipIdx == 0)
			{
				clipID = ClipInfoID;
			}
			else
			{
				// Index clipIdx maps to entry clipIdx-1, so with 2 entries valid indices are 0, 1
				// and 2; anything else yields NoClip.
				if (m_multi_clip_entries.Count > (clipIdx - 1))
				{
					SubPlayItem.MultiClipEntries multiClipEntry = (SubPlayItem.MultiClipEntries)m_multi_clip_entries[clipIdx - 1];
					if (multiClipEntry.HasClip == true)
					{
						clipID = multiClipEntry.ClipInfoID;
					}
				}
			}

			return clipID;
		}

		/// <summary>
		/// Get Stream by its parent id 
		/// </summary>
		/// <param name="parentID">parent ID</param>
		/// <param name="stn_table">STN_table to find</param>
		/// <returns>PlayItemStreamInf</returns>
		public PlayItemStreamInf GetStreamByParentID(long parentID, PlayItem.STN_table stn_table)
		{
			return stn_table.GetStreamFromSubPathByParentID(parentID);
		}
	}
}
