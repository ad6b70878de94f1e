using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Objects.Asset;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// PlayList: an ordered list of PlayItems, its SubPaths and its PlayListMarks, with the
	/// AppInfoPlayList settings. The database keeps the same data in DbPlayList.
	/// </summary>
	[Serializable]
	public class PlayList : IAssetObject
	{
		#region PlayListTypes
		/// <summary>
		/// Kind of playlist. Stored in the database as int; a playlist without a stored type is
		/// MAIN_MOVIE.
		/// </summary>
		public enum PlayListTypes : int
		{
			MAIN_MOVIE = 0,
			SEQUENCE_MPLS = 1,
			SKB_AVCHD = 2
		}
		#endregion

		#region PlayListMarkData Class
		/// <summary>
		/// One PlayListMark. Ref_to_PlayItem_id is the index of the PlayItem in the playlist, not
		/// its ID.
		/// </summary>
		[Serializable]
		public class PlayListMarkData : IAssetObject
		{
			private long m_ID;
			private long m_parentObjectID;
			private long m_parentFolderID;
			private bool m_isVirtual;
			private string m_name;
			private ObjectType m_objectType;

			private MarkType m_mark_type;
			private int m_ref_to_PlayItem_id;
			private UInt32 m_mark_time_stamp;
			private ushort m_entry_ES_PID;
			private UInt32 m_duration;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="ID">ID</param>
			/// <param name="name">name</param>
			public PlayListMarkData(long ID, string name)
			{
				m_ID = ID;
				m_parentObjectID = 0;
				m_parentFolderID = 0;
				m_isVirtual = false;
				m_objectType = ObjectType.PlayListMarkData;

				m_mark_type = MarkType.EntryMark;
				m_ref_to_PlayItem_id = 0;
				m_mark_time_stamp = 0;
				m_entry_ES_PID = 0;
				m_duration = 0;

				if (name == null)
					m_name = "PLMark#" + ID.ToString();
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
			/// Get / Set property "mark_type"
			/// </summary>
			public MarkType Mark_Type
			{
				get { return m_mark_type; }
				set { m_mark_type = value; }
			}

			/// <summary>
			/// Get / Set property "ref_to_PlayItem_id" (index of the PlayItem in the playlist)
			/// </summary>
			public int Ref_to_PlayItem_id
			{
				get { return m_ref_to_PlayItem_id; }
				set { m_ref_to_PlayItem_id = value; }
			}

			/// <summary>
			/// Get / Set property "mark_time_stamp" (45 kHz)
			/// </summary>
			public UInt32 Mark_time_stamp
			{
				get { return m_mark_time_stamp; }
				set { m_mark_time_stamp = value; }
			}

			/// <summary>
			/// Get / Set property "entry_ES_PID"
			/// </summary>
			public ushort Entry_ES_PID
			{
				get { return m_entry_ES_PID; }
				set { m_entry_ES_PID = value; }
			}

			/// <summary>
			/// Get / Set property "duration"
			/// </summary>
			public UInt32 Duration
			{
				get { return m_duration; }
				set { m_duration = value; }
			}
		}
		#endregion

		#region Variables
		private long m_ID;
		private long m_parentObjectID;
		private long m_parentFolderID;
		private bool m_isVirtual;
		private string m_name;
		private ObjectType m_objectType;

		private int m_BDID;
		private PlayListTypes m_playListType;
		private PlayListPlaybackType m_playList_playback_type;
		private ushort m_playback_count;
		private UOMaskTable m_UO_mask_table;
		private Mask m_playList_random_access_flag;
		private Mask m_playList_audio_mix_app_flag;
		private Mask m_playList_lossless_may_bypass_mixer_flag;
		private ExtensionData m_extensionData;

		private ArrayList m_playItemArray;
		private ArrayList m_subPathArray;
		private ArrayList m_playListMarkArray;

		private bool m_isUsedContent = true;
		private bool m_isUsed = false;

		// whether or not to update xml file
		private bool m_updateFlag = true;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ID">ID</param>
		/// <param name="BDID">BDID (the number of the mpls file)</param>
		/// <param name="name">name</param>
		public PlayList(long ID, int BDID, string name)
		{
			m_ID = ID;
			m_BDID = BDID;

			m_parentObjectID = 0;
			m_isVirtual = false;
			m_parentFolderID = 0;
			m_objectType = ObjectType.PlayList;

			m_playListType = PlayListTypes.MAIN_MOVIE;
			m_playList_playback_type = PlayListPlaybackType.Sequential;
			m_playback_count = 0;
			m_UO_mask_table = null;
			m_playList_random_access_flag = Mask.Permitted;
			m_playList_audio_mix_app_flag = Mask.Permitted;
			m_playList_lossless_may_bypass_mixer_flag = Mask.Permitted;
			m_extensionData = null;

			m_playItemArray = new ArrayList();
			m_subPathArray = new ArrayList();
			m_playListMarkArray = new ArrayList();

			if (name == null)
				m_name = "PlayList#" + ID.ToString();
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
		/// Get / Set property "BDID" (the number of the mpls file)
		/// </summary>
		public int BDID
		{
			get { return m_BDID; }
			set { m_BDID = value; }
		}

		/// <summary>
		/// Get / Set property "PlayListType"
		/// </summary>
		public PlayListTypes PlayListType
		{
			get { return m_playListType; }
			set { m_playListType = value; }
		}

		/// <summary>
		/// Get / Set property "PlayList_playback_type"
		/// </summary>
		public PlayListPlaybackType PlayList_playback_type
		{
			get { return m_playList_playback_type; }
			set { m_playList_playback_type = value; }
		}

		/// <summary>
		/// Get / Set property "playback_count"
		/// </summary>
		public ushort Playback_count
		{
			get { return m_playback_count; }
			set { m_playback_count = value; }
		}

		/// <summary>
		/// Get / Set property "UO_mask_table"
		/// </summary>
		public UOMaskTable UO_mask_table
		{
			get { return m_UO_mask_table; }
			set { m_UO_mask_table = value; }
		}

		/// <summary>
		/// Get / Set the value of the UO_mask_table. This throws while UO_mask_table is null.
		/// </summary>
		public UInt64 UO_mask_table_value
		{
			get { return m_UO_mask_table.TableValue; }
			set { m_UO_mask_table.TableValue = value; }
		}

		/// <summary>
		/// Get / Set property "PlayList_random_access_flag"
		/// </summary>
		public Mask PlayList_random_access_flag
		{
			get { return m_playList_random_access_flag; }
			set { m_playList_random_access_flag = value; }
		}

		/// <summary>
		/// Get / Set property "audio_mix_app_flag"
		/// </summary>
		public Mask PlayList_audio_mix_app_flag
		{
			get { return m_playList_audio_mix_app_flag; }
			set { m_playList_audio_mix_app_flag = value; }
		}

		/// <summary>
		/// Get / Set property "lossless_may_bypass_mixer_flag"
		/// </summary>
		public Mask PlayList_lossless_may_bypass_mixer_flag
		{
			get { return m_playList_lossless_may_bypass_mixer_flag; }
			set { m_playList_lossless_may_bypass_mixer_flag = value; }
		}

		/// <summary>
		/// Get / Set property "ExtensionData" (PiP metadata); null when there is none
		/// </summary>
		public ExtensionData ExtensionData
		{
			get { return m_extensionData; }
			set { m_extensionData = value; }
		}

		/// <summary>
		/// Get / Set property "IsUsedContent"
		/// </summary>
		public bool IsUsedContent
		{
			get { return m_isUsedContent; }
			set { m_isUsedContent = value; }
		}

		/// <summary>
		/// Get / Set property "IsUsed" (set by the simulator for the playlists it uses)
		/// </summary>
		public bool IsUsed
		{
			get { return m_isUsed; }
			set { m_isUsed = value; }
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
		/// Get property "number_of_PlayItems"
		/// </summary>
		public ushort Number_of_PlayItems
		{
			get { return ((ushort)m_playItemArray.Count); }
		}

		/// <summary>
		/// Get property "number_of_SubPaths"
		/// </summary>
		public ushort Number_of_SubPaths
		{
			get { return ((ushort)m_subPathArray.Count); }
		}

		/// <summary>
		/// Get property "number_of_PlayList_marks"
		/// </summary>
		public ushort Number_of_PlayList_marks
		{
			get { return ((ushort)m_playListMarkArray.Count); }
		}

		/// <summary>
		/// Frame rate of a video asset as a TCFrameMode, for converting mark times.
		/// </summary>
		public TCFrameMode ConvFrameRate(VideoFrameRate videoRate)
		{
			return ObjectCommonLib.ConvFrameRate(videoRate);
		}

		#region PlayItem

		/// <summary>
		/// AddPlayItem method
		/// </summary>
		/// <param name="playItemIdx">index of playitem array (Count appends)</param>
		/// <param name="playItem">PlayItem object</param>
		/// <returns>result</returns>
		public AuthAppResult AddPlayItem(int playItemIdx, PlayItem playItem)
		{
			return InsertItem(m_playItemArray, playItemIdx, playItem);
		}

		/// <summary>
		/// RemovePlayItemByIdx method
		/// </summary>
		/// <param name="playItemIdx">index of playitem array</param>
		/// <returns>result</returns>
		public AuthAppResult RemovePlayItemByIdx(int playItemIdx)
		{
			return RemoveItemByIdx(m_playItemArray, playItemIdx);
		}

		/// <summary>
		/// RemovePlayItemByID method
		/// </summary>
		/// <param name="playItemID">ID of the PlayItem</param>
		/// <returns>result</returns>
		public AuthAppResult RemovePlayItemByID(long playItemID)
		{
			return RemoveItemByIdx(m_playItemArray, GetPlayItemIndex(playItemID));
		}

		/// <summary>
		/// GetPlayItemByIdx method
		/// </summary>
		/// <param name="playItemIdx">index of playitem array</param>
		/// <returns>PlayItem, or null when the index is out of range</returns>
		public PlayItem GetPlayItemByIdx(int playItemIdx)
		{
			return (PlayItem)ItemAt(m_playItemArray, playItemIdx);
		}

		/// <summary>
		/// GetPlayItemByID method
		/// </summary>
		/// <param name="playItemID">ID of the PlayItem</param>
		/// <returns>PlayItem, or null when not found</returns>
		public PlayItem GetPlayItemByID(long playItemID)
		{
			return GetPlayItemByIdx(GetPlayItemIndex(playItemID));
		}

		/// <summary>
		/// GetPlayItemIndex method
		/// </summary>
		/// <param name="playItemID">ID of the PlayItem</param>
		/// <returns>index of the PlayItem, or -1 when not found</returns>
		public int GetPlayItemIndex(long playItemID)
		{
			return IndexOfID(m_playItemArray, playItemID);
		}

		#endregion

		#region SubPath

		/// <summary>
		/// AddSubPath method
		/// </summary>
		/// <param name="subPathIdx">index of subpath array (Count appends)</param>
		/// <param name="subPath">SubPath object</param>
		/// <returns>result</returns>
		public AuthAppResult AddSubPath(int subPathIdx, SubPath subPath)
		{
			return InsertItem(m_subPathArray, subPathIdx, subPath);
		}

		/// <summary>
		/// RemoveSubPathByID method
		/// </summary>
		/// <param name="subPathID">ID of the SubPath</param>
		/// <returns>result</returns>
		public AuthAppResult RemoveSubPathByID(long subPathID)
		{
			return RemoveItemByIdx(m_subPathArray, GetSubPathIndex(subPathID));
		}

		/// <summary>
		/// GetSubPathByIdx method
		/// </summary>
		/// <param name="subPathIdx">index of subpath array</param>
		/// <returns>SubPath, or null when the index is out of range</returns>
		public SubPath GetSubPathByIdx(int subPathIdx)
		{
			return (SubPath)ItemAt(m_subPathArray, subPathIdx);
		}

		/// <summary>
		/// GetSubPathByID method
		/// </summary>
		/// <param name="subPathID">ID of the SubPath</param>
		/// <returns>SubPath, or null when not found</returns>
		public SubPath GetSubPathByID(long subPathID)
		{
			return GetSubPathByIdx(GetSubPathIndex(subPathID));
		}

		/// <summary>
		/// GetSubPathIndex method
		/// </summary>
		/// <param name="subPathID">ID of the SubPath</param>
		/// <returns>index of the SubPath, or -1 when not found</returns>
		public int GetSubPathIndex(long subPathID)
		{
			return IndexOfID(m_subPathArray, subPathID);
		}

		#endregion

		#region PlayListMark

		/// <summary>
		/// Whether count more marks fit in this playlist at playListMarkIdx
		/// (ObjectMinMaxDef.MAX_NUM_OF_PLAYLISTMARKS_IN_PLAYLIST marks at most).
		/// </summary>
		/// <param name="playListMarkIdx">index where the marks would be inserted</param>
		/// <param name="count">number of marks to add</param>
		/// <returns>true when they can be added</returns>
		public bool IsAddOK_PlMark(int playListMarkIdx, int count)
		{
			if (playListMarkIdx < 0 || m_playListMarkArray.Count < playListMarkIdx)
				return false;

			if (m_playListMarkArray.Count + count > ObjectMinMaxDef.MAX_NUM_OF_PLAYLISTMARKS_IN_PLAYLIST)
				return false;

			return true;
		}

		/// <summary>
		/// Whether one more mark fits in this playlist at playListMarkIdx
		/// </summary>
		/// <param name="playListMarkIdx">index where the mark would be inserted</param>
		/// <returns>true when it can be added</returns>
		public bool IsAddOK_PlMark(int playListMarkIdx)
		{
			return IsAddOK_PlMark(playListMarkIdx, 1);
		}

		/// <summary>
		/// AddPlayListMark method
		/// </summary>
		/// <param name="playListMarkIdx">index of playlistmark array (Count appends)</param>
		/// <param name="playListMark">PlayListMarkData object</param>
		/// <returns>result</returns>
		public AuthAppResult AddPlayListMark(int playListMarkIdx, PlayListMarkData playListMark)
		{
			return InsertItem(m_playListMarkArray, playListMarkIdx, playListMark);
		}

		/// <summary>
		/// RemovePlayListMarkByIdx method
		/// </summary>
		/// <param name="playListMarkIdx">index of playlistmark array</param>
		/// <returns>result</returns>
		public AuthAppResult RemovePlayListMarkByIdx(int playListMarkIdx)
		{
			return RemoveItemByIdx(m_playListMarkArray, playListMarkIdx);
		}

		/// <summary>
		/// RemovePlayListMarkByID method
		/// </summary>
		/// <param name="playListMarkID">ID of the PlayListMarkData</param>
		/// <returns>result</returns>
		public AuthAppResult RemovePlayListMarkByID(long playListMarkID)
		{
			return RemoveItemByIdx(m_playListMarkArray, GetPlayListMarkDataIndex(playListMarkID));
		}

		/// <summary>
		/// Sets the mark_time_stamp of the mark at playListMarkIdx
		/// </summary>
		/// <param name="playListMarkIdx">index of playlistmark array</param>
		/// <param name="mark_time_stamp">new mark_time_stamp</param>
		/// <returns>result</returns>
		public AuthAppResult ReplacePlayListMark_TimeStamp(int playListMarkIdx, UInt32 mark_time_stamp)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			PlayListMarkData playListMark = GetPlayListMarkDataByIdx(playListMarkIdx);
			if (playListMark == null)
				return result;

			playListMark.Mark_time_stamp = mark_time_stamp;

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// GetPlayListMarkDataByIdx method
		/// </summary>
		/// <param name="playListMarkIdx">index of playlistmark array</param>
		/// <returns>PlayListMarkData, or null when the index is out of range</returns>
		public PlayListMarkData GetPlayListMarkDataByIdx(int playListMarkIdx)
		{
			return (PlayListMarkData)ItemAt(m_playListMarkArray, playListMarkIdx);
		}

		/// <summary>
		/// GetPlayListMarkDataByID method
		/// </summary>
		/// <param name="playListMarkID">ID of the PlayListMarkData</param>
		/// <returns>PlayListMarkData, or null when not found</returns>
		public PlayListMarkData GetPlayListMarkDataByID(long playListMarkID)
		{
			return GetPlayListMarkDataByIdx(GetPlayListMarkDataIndex(playListMarkID));
		}

		/// <summary>
		/// GetPlayListMarkDataIndex method
		/// </summary>
		/// <param name="playListMarkID">ID of the PlayListMarkData</param>
		/// <returns>index of the mark, or -1 when not found</returns>
		public int GetPlayListMarkDataIndex(long playListMarkID)
		{
			return IndexOfID(m_playListMarkArray, playListMarkID);
		}

		#endregion

		/// <summary>
		/// The item at idx, or null when the index is out of range.
		/// </summary>
		private static object ItemAt(ArrayList array, int idx)
		{
			if (idx < 0 || array.Count <= idx)
				return null;

			return array[idx];
		}

		/// <summary>
		/// The index of the item with the ID, or -1 when there is none.
		/// </summary>
		private static int IndexOfID(ArrayList array, long id)
		{
			for (int i = 0; i < array.Count; i++)
			{
				if (((IAssetObject)array[i]).ID == id)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Inserts item at idx; an index equal to Count appends.
		/// </summary>
		private AuthAppResult InsertItem(ArrayList array, int idx, object item)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// check array
			if (idx < 0 || array.Count < idx)
				return result;

			array.Insert(idx, item);

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// Removes the item at idx; an index out of range (also -1 for "not found") fails.
		/// </summary>
		private AuthAppResult RemoveItemByIdx(ArrayList array, int idx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// check array
			if (idx < 0 || array.Count <= idx)
				return result;

			array.RemoveAt(idx);

			result.Code = AuthAppResultCode.Success;
			return result;
		}
	}
}
