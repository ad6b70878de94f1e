/*
 * Holds one play item's settings: its main clip reference, IN and OUT times, playback flags, a
 * list of angles that each carry their own clip, and an STN table of stream entries grouped by
 * stream type. Most stream calls on PlayItem pass straight through to the nested STN_table, which
 * keeps one ArrayList per StreamType value. When a stream is added without an explicit index,
 * STN_table picks the insert position so that play item streams stay ahead of sub play item
 * streams and stay ordered by sub path, sub clip entry and PID. After every insert or remove at an
 * index, STN_table hands the changed position to the secondary audio and secondary video entries,
 * because those entries refer to other streams by list index. Clip references use -1
 * (ClipID.NoClip) for "no clip", and most mutators report Success or Error through AuthAppResult
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Common.Exceptions;

namespace QuareTor.Objects.BD
{
	/// <summary>
	/// Marked Serializable, so every field is serialized with the object, including the nested
	/// STN_table and Angle types, which are marked the same way.
	/// </summary>
	[Serializable]
	public class PlayItem : IAssetObject
	{
		/// <summary>
		/// NoClip (-1) is the "no clip assigned" value for m_clipInfoID and for each Angle's clip
		/// ID. HasClip, RemoveClip and GetClipID all compare against it.
		/// </summary>
		public enum ClipID : long
		{
			NoClip = -1,
		}

		/// <summary>
		/// Identity of this play item. AddStreamToSTN_tableFromPlayItem copies it into each new
		/// stream entry as the parent ID, and RemoveStreamInSTN_tableFromPlayItem matches on it, so
		/// changing ID after streams are added leaves those entries pointing at the old value.
		/// </summary>
		private long						m_ID;
		private long						m_parentObjectID;
		private long						m_parentFolderID;
		/// <summary>
		/// Main clip reference, with -1 for none. GetClipIndex treats it as clip index 0, and
		/// GetClipID returns -1 for every index while it is -1.
		/// </summary>
		private long						m_clipInfoID;
		private bool						m_isVirtual = false;
		private string						m_name;
		private ObjectType					m_objectType;
		private bool						m_is_multi_angle;
		private ConnectionCondition			m_connection_condition;
		private ushort						m_ref_to_STC_id;
		private UInt32						m_IN_time;
		private UInt32						m_OUT_time;
		/// <summary>
		/// Null after construction. UO_mask_table_value reads and writes through this object, so a
		/// table must be assigned first.
		/// </summary>
		private UOMaskTable					m_UO_mask_table;
		private Mask						m_playItem_random_access_flag;
		private StillMode					m_still_mode;
		private ushort						m_still_time;
		private bool						m_is_seamless_angle_change;
		private	bool						m_is_different_audios;
		/// <summary>
		/// Holds Angle objects in insertion order. The angle at position i is clip index i + 1 in
		/// GetClipIndex and GetClipID.
		/// </summary>
		private ArrayList					m_angleArray;
		/// <summary>
		/// Created once in the constructor and has no setter; GetSTN_table hands out this same
		/// instance.
		/// </summary>
		private STN_table					m_STN_table;

		private bool						m_updateFlag = true;

		/// <summary>
		/// Starts with no main clip, no angles, an empty STN table and no UO mask table. Object
		/// type is fixed to PlayItem.
		/// </summary>
		public PlayItem(long ID, string name)
		{
			m_is_multi_angle				= false;
			m_connection_condition			= ConnectionCondition.NotSeamless;
			m_ref_to_STC_id					= 0;
			m_IN_time						= 0;
			m_OUT_time						= 0;
			m_playItem_random_access_flag	= Mask.Permitted;
			m_still_mode					= StillMode.NotStill;
			m_still_time					= 0;
			m_is_seamless_angle_change		= false;
			m_is_different_audios			= false;
			
			m_angleArray					= new ArrayList();

			m_UO_mask_table					= null;
			
			m_ID							= ID;
			m_parentObjectID				= 0;
			m_isVirtual						= false;
			m_parentFolderID				= 0;
			m_clipInfoID					= (long)ClipID.NoClip;
			m_objectType					= ObjectType.PlayItem;

			m_STN_table						= new STN_table();

			// Only a null name gets the generated form: for example, ID 12 gives "PlayItem#12". An
			// empty string is kept as given.
			if(name==null)
				m_name						= "PlayItem#" + ID.ToString();
			else
				m_name						= name;
		}

		public long					ID
		{
			set { m_ID = value; }
			get { return m_ID; }
		}

		public string				Name
		{
			set { m_name = value; }
			get { return m_name; }
		}

		public long					ParentObjectID
		{
			set { m_parentObjectID = value; }
			get { return m_parentObjectID; }
		}

		public long					ParentFolderID
		{
			set { m_parentFolderID = value; }
			get { return m_parentFolderID; }
		}

		public long					ClipInfoID
		{
			set { m_clipInfoID = value; }
			get { return m_clipInfoID; }
		}

		/// <summary>
		/// Set to false in the constructor, and the class gives it no setter.
		/// </summary>
		public bool					IsVirtual
		{
			get { return m_isVirtual; }
		}

		public ObjectType			ObjectType
		{
			get { return m_objectType; }
		}

		public bool					Is_multi_angle
		{
			set { m_is_multi_angle = value; }
			get { return m_is_multi_angle; }
		}

		public ConnectionCondition	Connection_condition
		{
			// Accepts only Seamless, NotSeamless and SeamlessConcatenated. Any other value throws
			// InvalidDataException and leaves the stored value unchanged.
			set	
			{
				if(value==ConnectionCondition.Seamless 
					|| value==ConnectionCondition.NotSeamless
					|| value==ConnectionCondition.SeamlessConcatenated)
					m_connection_condition = value;
				else
					throw new InvalidDataException("connection_condition");
			}
			get { return m_connection_condition; }
		}

		public ushort				Ref_to_STC_id
		{
			set { m_ref_to_STC_id = value; }
			get { return m_ref_to_STC_id; }
		}

		public UInt32				IN_time
		{
			set { m_IN_time = value; }
			get { return m_IN_time; }
		}

		public UInt32				OUT_time
		{
			set { m_OUT_time = value; }
			get { return m_OUT_time; }
		}

		public UOMaskTable			UO_mask_table
		{
			set { m_UO_mask_table = value; }
			get { return m_UO_mask_table; }
		}

		public UInt64				UO_mask_table_value
		{
			// Forwards to the current UO_mask_table object, so it throws if no table has been
			// assigned yet.
			set { m_UO_mask_table.TableValue = value; }
			get { return m_UO_mask_table.TableValue; }
		}

		public Mask					PlayItem_random_access_flag
		{
			set	
			{
				// Only Permitted and Prohibited are stored. Any other Mask value throws and keeps
				// the previous flag.
				if(value==Mask.Permitted || value==Mask.Prohibited)
					m_playItem_random_access_flag = value;
				else
					throw new InvalidDataException("playItem_random_access_flag");
			}
			get { return m_playItem_random_access_flag; }
		}

		public StillMode			Still_mode
		{
			set	
			{
				bool bCheckError = false;
				// Checks the value against the members StillMode actually declares. This rejects
				// integers cast to StillMode that match no named member.
				Array temp = Enum.GetValues(typeof(StillMode));
				foreach(StillMode mode in temp)
				{
					if(value == mode)
					{
						bCheckError = true;
						break;
					}
				}
				if (bCheckError)
				{
					m_still_mode = value;
					// Switching to NotStill also sets still time to zero. Other modes keep
					// whatever Still_time already holds, so set the mode before setting the time.
					if(m_still_mode == StillMode.NotStill)
						m_still_time = 0;
				}
				else
					throw new InvalidDataException("still_mode");
			}
			get { return m_still_mode; }
		}

		public ushort				Still_time
		{
			set { m_still_time = value; }
			get { return m_still_time; }
		}

		public ushort				Number_of_angles
		{
			// Counts the entries in the angle list. AddAngle refuses to add beyond eight, so the
			// ushort cast cannot lose anything.
			get { return (ushort)m_angleArray.Count; }
		}

		public bool					Is_seamless_angle_change
		{
			set { m_is_seamless_angle_change = value; }
			get { return m_is_seamless_angle_change; }
		}

		public bool					Is_different_audios
		{
			set { m_is_different_audios = value; }
			get { return m_is_different_audios; }
		}

		public STN_table			GetSTN_table
		{
			get { return m_STN_table; }
		}

		public bool					UpdateFlag
		{
			set { m_updateFlag = value; }
			get { return m_updateFlag; }
		}

		public bool					HasClip
		{
			get	
			{
				// Only -1 counts as no clip. The ClipInfoID setter accepts any value, while
				// AddClip rejects negative IDs.
				if(m_clipInfoID == (long)ClipID.NoClip)
					return false;
				else
					return true;
			}
		}

		public ushort				Number_of_video_stream_entries
		{
			get	{ return m_STN_table.Number_of_video_stream_entries; }
		}

		public ushort				Number_of_primary_audio_stream_entries
		{
			get	{ return m_STN_table.Number_of_primary_audio_stream_entries; }
		}

		public ushort				Number_of_PG_textST_stream_entries
		{
			get	{ return m_STN_table.Number_of_PG_textST_stream_entries; }
		}

		/// <summary>
		/// PG/TextST entries minus the PiP PG/TextST references summed over all secondary video
		/// entries (see the STN_table property of the same name).
		/// </summary>
		public ushort				Number_of_Non_PiP_PG_textST_stream_entries
		{
			get	{ return m_STN_table.Number_of_Non_PiP_PG_textST_stream_entries; }
		}

		public ushort				Number_of_IG_stream_entries
		{
			get	{ return m_STN_table.Number_of_IG_stream_entries; }
		}

		public ushort Number_of_secondary_audio_stream_entries
		{
			get { return m_STN_table.Number_of_secondary_audio_stream_entries; }
		}

		public ushort Number_of_mixing_PriAudio_stream_ref_entries
		{
			get { return m_STN_table.Number_of_mixing_PriAudio_stream_ref_entries; }
		}

		public ushort				Numbre_of_secondary_video_stream_entries
		{
			get	{ return m_STN_table.Number_of_secondary_video_stream_entries; }
		}

		public ushort				Number_of_PiP_PG_textST_stream_ref_entries
		{
			get	{ return m_STN_table.Number_of_PiP_PG_textST_stream_ref_entries; }
		}

		public ushort				Number_of_PiP_SecAudio_stream_ref_entries
		{
			get	{ return m_STN_table.Number_of_PiP_SecAudio_stream_ref_entries; }
		}

		public AuthAppResult AddAngle(int ref_to_STC_id, long clipInfoID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// Caps the list at eight angles. A ninth call returns Error without changing anything.
			if (m_angleArray.Count >= 8)
				return result;

			Angle angle = new Angle();
			// The int is narrowed to a byte. In the default unchecked context only the low eight
			// bits survive, so 300 is stored as 44.
			angle.ref_to_STC_id = (byte)ref_to_STC_id;
			angle.ClipInfoID = clipInfoID;

			// An exception from Add is turned into an Error result, and the angle is then not in
			// the list.
			try
			{
				m_angleArray.Add(angle);
			}
			catch(Exception)
			{
				return result;
			}
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		public AuthAppResult RemoveAngle()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Removes the most recently added angle. An empty list gives Error.
			if (m_angleArray.Count == 0)
				return result;

			try
			{
				m_angleArray.RemoveAt(m_angleArray.Count - 1);
				result.Code = AuthAppResultCode.Success;
			}
			catch(Exception)
			{
				return result;
			}

			return result;
		}

		public AuthAppResult RemoveAngle(int angleIdx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// Indexes at or beyond Count give Error up front. A negative index makes RemoveAt
			// throw, which the catch also turns into Error; later angles shift down by one clip
			// index.
			if (m_angleArray.Count <= angleIdx)
				return result;

			try
			{
				m_angleArray.RemoveAt(angleIdx);
				result.Code = AuthAppResultCode.Success;
			}
			catch(Exception)
			{
				return result;
			}

			return result;
		}

		public Angle GetAngle(int angleIdx)
		{
			// Returns null for indexes at or beyond Count, and the stored Angle object itself
			// otherwise.
			if (m_angleArray.Count > angleIdx)
				return (Angle)m_angleArray[angleIdx];
			else
				return null;
		}

        public AuthAppResult AddClip(long clipInfoID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // Negative IDs, including NoClip, are refused, so this method cannot clear the clip;
            // use RemoveClip for that.
            if (clipInfoID < 0)
				return result;

            m_clipInfoID = clipInfoID;
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		public AuthAppResult RemoveClip()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// Returns Error when there is no clip to remove, so a caller can tell a real removal
			// from a no-op.
			if (m_clipInfoID == (long)ClipID.NoClip)
				return result;

			m_clipInfoID = (long)ClipID.NoClip;
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// Get a clip index using clip info id.
        /// Main clip index can be get 0, angle clip info index can be get 1 ~ 7.
		/// </summary>
		/// <param name="clipInfoID"></param>
		/// <returns>If clipInfoID is exist in playItem, return clip index(>=0). or else return -1.</returns>
		public int GetClipIndex(long clipInfoID)
		{
			// The main clip is checked first, so an ID that is both the main clip and an angle
			// clip yields 0. Otherwise, with angles [clip 7, clip 9], ID 9 is found at i = 1 and
			// gives 2. An ID found nowhere gives -1.
			int clipIdx = -1;
            // main clip
			if (m_clipInfoID == clipInfoID)
				return 0;

			// angle clip info
			for(int i=0 ; i<m_angleArray.Count ; ++i)
			{
				Angle angle = (Angle)m_angleArray[i];
                // if angle is exist, get the angle angle index as a result.
                if (angle.ClipInfoID == clipInfoID)
                {
				        // The loop does not stop at a match, so if several angles hold the same
				        // clip ID the highest clip index wins.
				        clipIdx = i + 1;
                }
            }

            return clipIdx;
		}

		/// <summary>
		/// Get a clip id using  a clip  index.
		/// Main clip index is 0 and angle clip index is 1 ~ 7. 
		/// </summary>
		/// <param name="clipIdx">0:main clip, 1~7 angle clip</param>
		/// <returns>If clip index is exist, return clip index. or else return -1.</returns>
		public long GetClipID(int clipIdx)
		{
            // Returns -1 while there is no main clip, whatever the index. Index 0 gives the main
            // clip ID, and index k gives angle k - 1's clip ID: with two angles, index 2 reads
            // m_angleArray[1]. An index past the angles, or an angle without a clip, also gives
            // -1.
            long angleClipID = -1;

            if(HasClip)
			{
                // Main clip info index is 0
				if( clipIdx == 0 )
                    angleClipID = ClipInfoID;
				// Angle clip info index is 1 ~ 7.
				else if( m_angleArray.Count > clipIdx-1 )
				{
					// The cast holds because AddAngle is the only place the list is filled, and it
					// adds only Angle objects.
					Angle angle = (Angle)m_angleArray[clipIdx-1];
					if(angle.HasClip)
						angleClipID = angle.ClipInfoID;
				}
			}
			return angleClipID;
		}

		public AuthAppResult AddStreamToSTN_tableFromPlayItem(StreamType streamType, ushort streamPID, ClipStreamInfo clipStreamInfo)
		{
			// The entry carries only the PID, and this play item's ID becomes the parent ID.
			// STN_table.AddStream then places it by PID among the play item streams.
			StreamEntry streamEntry = new StreamEntry(streamPID);
			PlayItemStreamInf streamInfo = new PlayItemStreamInf(
				ID, clipStreamInfo.ParentObjectID, 
				clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);

			AuthAppResult result = m_STN_table.AddStream(streamType, streamInfo);
			return result;
		}

		public AuthAppResult AddStreamToSTN_tableFromSubPlayItem(StreamType streamType, long subPlayItemID, 
			ushort streamPID, ushort subPathID, ushort subClipEntryID, ClipStreamInfo clipStreamInfo)
		{
			// This overload builds the entry from sub path ID, sub clip entry ID and PID.
			// STN_table uses these fields when it orders sub play item streams.
			StreamEntry streamEntry = new StreamEntry(subPathID, subClipEntryID, streamPID);
			PlayItemStreamInf streamInfo;
			// Secondary audio and secondary video need the subclasses whose combination info other
			// streams are checked against. Video, Unknown and Else cannot come from a sub play
			// item here and return Error before anything is added.
			if(StreamType.SecondaryAudio == streamType)
			{
				streamInfo = new PlayItemStreamInf_SecAudio(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else if(StreamType.SecondaryVideo == streamType)
			{
				streamInfo = new PlayItemStreamInf_SecVideo(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else if(StreamType.Video != streamType && StreamType.Unknown != streamType
				&& StreamType.Else != streamType)
			{
				// Primary audio, PG/TextST, IG and any other type not excluded above get a plain
				// stream entry that has the sub play item as its parent.
				streamInfo = new PlayItemStreamInf(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			AuthAppResult result = m_STN_table.AddStream(streamType, streamInfo);
			return result;
		}

		public AuthAppResult AddStreamToSTN_tableFromSubPlayItem(StreamType streamType, long subPlayItemID, 
			ushort streamPID, ushort subPathID, ClipStreamInfo clipStreamInfo)
		{
			// Same dispatch as the overload above, but the entry is built from sub path ID and PID
			// only, with no sub clip entry ID.
			StreamEntry streamEntry = new StreamEntry(subPathID, streamPID);
			PlayItemStreamInf streamInfo;
			if(StreamType.SecondaryAudio == streamType)
			{
				streamInfo = new PlayItemStreamInf_SecAudio(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else if(StreamType.SecondaryVideo == streamType)
			{
				streamInfo = new PlayItemStreamInf_SecVideo(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else if(StreamType.Video != streamType && StreamType.Unknown != streamType
				&& StreamType.Else != streamType)
			{
				streamInfo = new PlayItemStreamInf(
					subPlayItemID, clipStreamInfo.ParentObjectID,
					clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID, streamEntry);
			}
			else
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			AuthAppResult result = m_STN_table.AddStream(streamType, streamInfo);
			return result;
		}

		/// <summary>
		/// Add a used stream information to STN table.
		/// </summary>
		/// <param name="streamType">used stream type</param>
		/// <param name="streamInfo">played item stream information that using in play item</param>
		/// <returns>success or fail</returns>
		public AuthAppResult AddStreamToSTN_table(StreamType streamType, PlayItemStreamInf streamInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
		
			// Accepts only the six listed stream types and lets STN_table choose the position. Any
			// other type returns Error without touching the table.
			switch(streamType)
			{
				case StreamType.Video:
				case StreamType.PrimaryAudio:
				case StreamType.PG_TextST:
				case StreamType.IG:
				case StreamType.SecondaryAudio:
				case StreamType.SecondaryVideo:
					result = m_STN_table.AddStream(streamType, streamInfo);
					break;
				default:
					return result;
			}

			return result;
		}

		/// <summary>
		/// Add a used stream information to STN table at the given stream index.
		/// </summary>
		/// <param name="streamType">used stream type</param>
		/// <param name="streamInfo">played item stream information that using in play item</param>
		/// <returns>success or fail</returns>
		public AuthAppResult AddStreamToSTN_table(StreamType streamType, int streamIdx, PlayItemStreamInf streamInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
		
			// Inserts at the caller's index and skips the automatic ordering. An index beyond the
			// list makes Insert throw, and that comes back as Error.
			switch(streamType)
			{
				case StreamType.Video:
				case StreamType.PrimaryAudio:
				case StreamType.PG_TextST:
				case StreamType.IG:
				case StreamType.SecondaryAudio:
				case StreamType.SecondaryVideo:
					result = m_STN_table.AddStreamByIdx(streamType, streamIdx, streamInfo);
					break;
				default:
					return result;
			}

			return result;
		}

        /// <summary>
        /// Remove a used stream information to assigned play item.
        /// </summary>
        /// <param name="clipStreamInfo">used clip stream information</param>
        /// <returns>success or fail</returns>
		public AuthAppResult RemoveStreamInSTN_tableFromPlayItem(StreamType streamType, ClipStreamInfo clipStreamInfo)
		{
			// Matches on this play item's own object type and ID as the parent, plus the clip
			// stream's parent, object type and asset ID. Only the first match is removed.
			AuthAppResult result = m_STN_table.RemoveStream(streamType, ObjectType, ID,
				clipStreamInfo.ParentObjectID, clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID);

			return result;
		}

		/// <summary>
		/// Remove a used stream information to play item stream.
		/// </summary>
		/// <param name="clipStreamInfo">used clip stream information</param>
		/// <returns>success or fail</returns>
		public AuthAppResult RemoveStreamInSTN_tableFromSubPlayItem(StreamType streamType, long subPlayItemId, ClipStreamInfo clipStreamInfo)
		{
			// Same as the play item removal, except the parent is given as a SubPlayItem with the
			// supplied ID.
			AuthAppResult result = m_STN_table.RemoveStream(streamType, ObjectType.SubPlayItem, subPlayItemId,
				clipStreamInfo.ParentObjectID, clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID);

			return result;
		}

		public AuthAppResult ClearSTN_table()
		{
			// Empties the list of every stream type, not only the ones counted by the Number_of
			// properties.
			AuthAppResult result = m_STN_table.ClearStreamArray();
			return result;
		}

		public int GetStreamIdxInSTN_table(StreamType streamType, ObjectType parentObjType, long parentObjId, ClipStreamInfo clipStreamInfo)
		{
			// Returns the list position of the first match, or -1 when there is none.
			return m_STN_table.GetStreamIdx(streamType, parentObjType, parentObjId, 
				clipStreamInfo.ParentObjectID, clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetStreamFromSTN_table(StreamType streamType, ObjectType parentObjType, long parentObjId, ClipStreamInfo clipStreamInfo)
		{
			return m_STN_table.GetStream(streamType, parentObjType, parentObjId, 
				clipStreamInfo.ParentObjectID, clipStreamInfo.StreamObjectType, clipStreamInfo.StreamAssetID);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetStreamFromSTN_table(StreamType streamType, int streamIdx)
		{
			return m_STN_table.GetStream(streamType, streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetVideoStreamFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetVideoStream(streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetPrimaryAudioStreamFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetPrimaryAudioStream(streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetPG_textSTFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetPG_textSTStream(streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf GetIGStreamFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetIGStream(streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf_SecAudio GetSecondaryAudioStreamFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetSecondaryAudioStream(streamIdx);
		}

		/// <returns>If it's exist , return that data. else return null.</returns>
		public PlayItemStreamInf_SecVideo GetSecondaryVideoStreamFromSTN_table(int streamIdx)
		{
			return m_STN_table.GetSecondaryVideoStream(streamIdx);
		}

		/// <summary>
		/// Collects every secondary audio entry whose primary audio references include the given
		/// primary audio index. The index is narrowed to ushort before the comparison.
		/// </summary>
		public ArrayList GetMixingSecAudioWithPriAudio(int streamIdx)
		{
			ArrayList list = new ArrayList();

			// The bound is re-read through the STN table on each pass. A null entry is skipped
			// rather than ending the scan.
			for(int i=0 ; i<Number_of_secondary_audio_stream_entries ; i++)
			{
				PlayItemStreamInf_SecAudio secAudioStream = GetSecondaryAudioStreamFromSTN_table(i);
				if(secAudioStream != null)
				{
					if(secAudioStream.IsPriAudioIdRefContained((ushort)streamIdx))
						list.Add(secAudioStream);
				}
			}

			return list;
		}

		/// <summary>
		/// Collects every secondary video entry whose PiP audio references include the given
		/// secondary audio index.
		/// </summary>
		public ArrayList GetLinkingSecVideoToSecAudio(int streamIdx)
		{
			ArrayList list = new ArrayList();

			for(int i=0 ; i<Numbre_of_secondary_video_stream_entries ; i++)
			{
				PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStreamFromSTN_table(i);
				if(secVideoStream != null)
				{
					if(secVideoStream.IsSecAudioIdRefContained((ushort)streamIdx))
						list.Add(secVideoStream);
				}
			}

			return list;
		}

		/// <summary>
		/// Collects every secondary video entry whose PiP PG/TextST references include the given
		/// PG/TextST index.
		/// </summary>
		public ArrayList GetLinkingSecVideoToPG_TextST(int streamIdx)
		{
			ArrayList list = new ArrayList();

			for(int i=0 ; i<Numbre_of_secondary_video_stream_entries ; i++)
			{
				PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStreamFromSTN_table(i);
				if(secVideoStream != null)
				{
					if(secVideoStream.IsPGTextSTIdRefContained((ushort)streamIdx))
						list.Add(secVideoStream);
				}
			}

			return list;
		}

		public PlayItemStreamInf GetVideoStream(int streamIdx)
		{
			return m_STN_table.GetVideoStream(streamIdx);
		}

		public ArrayList GetUsedStreamListBy(ObjectType useObjType, ClipStreamType clipStreamType)
		{
			// Only play items and sub play items can use streams. Any other object type returns
			// null, and so does an unlisted ClipStreamType.
			if(ObjectType.PlayItem != useObjType && ObjectType.SubPlayItem != useObjType)
			{
				return null;
			}
			// ushort.MaxValue marks a pairing that is not allowed. Video counts only for play
			// items, and secondary audio and video count only for sub play items; other pairings
			// return an empty list, not null.
			ushort num = ushort.MaxValue;
			switch(clipStreamType)
			{
				case ClipStreamType.Video:
					// A sub play item asking for Video leaves num at MaxValue and gets an empty
					// list.
					if(ObjectType.PlayItem == useObjType)
					{
						num = Number_of_video_stream_entries;
					}
				break;
				case ClipStreamType.PrimaryAudio:
					num = Number_of_primary_audio_stream_entries;
				break;
				case ClipStreamType.PG:	
				case ClipStreamType.TextST:
					num = Number_of_PG_textST_stream_entries;
				break;
				case ClipStreamType.IG:
					num = Number_of_IG_stream_entries;
				break;
				case ClipStreamType.SecondaryAudio:
					// A play item asking for SecondaryAudio or SecondaryVideo gets an empty list
					// the same way.
					if(ObjectType.SubPlayItem == useObjType)
					{
						num = Number_of_secondary_audio_stream_entries;
					}
				break;
				case ClipStreamType.SecondaryVideo:
					if(ObjectType.SubPlayItem == useObjType)
					{
						num = Numbre_of_secondary_video_stream_entries;
					}
				break;
				default:
				return null;
			}
			// An empty list here means "nothing for this pairing", while null means "invalid
			// request".
			if(ushort.MaxValue == num)
			{
				return new ArrayList();
			}
			ArrayList ret_list = new ArrayList();
			for(int i = 0; i < num; ++i)
			{
				// PG and TextST both walk the full shared PG_TextST count. Entries of the other
				// kind come back null and are skipped, so each list holds only its own kind.
				PlayItemStreamInf playItmStream = m_STN_table.GetUsedStreamBy(useObjType, clipStreamType, i);
				if(null != playItmStream)
				{
					try
					{
						ret_list.Add(playItmStream);
					}
					catch(Exception)
					{
						return null;
					}
				}
			}
			return ret_list;
		}

		public int GetStreamNum(StreamType streamType)
		{
			int streamNum = 0;

			streamNum = m_STN_table.GetStreamNum(streamType);

			return streamNum;
		}

		/// <summary>
		/// True as soon as any secondary audio entry refers to the given primary audio index. It
		/// stops at the first hit, unlike GetMixingSecAudioWithPriAudio.
		/// </summary>
		public bool	IsReferencedPriAudioBySecAudio(int streamIdx)
		{
			bool bRet = false;

			for(int i=0 ; i<Number_of_secondary_audio_stream_entries ; i++)
			{
				PlayItemStreamInf_SecAudio secAudioStream = GetSecondaryAudioStreamFromSTN_table(i);
				if(secAudioStream != null)
				{
					if(secAudioStream.IsPriAudioIdRefContained((ushort)streamIdx))
					{
						bRet = true;
						break;
					}
				}
			}

			return bRet;
		}

		/// <summary>
		/// True as soon as any secondary video entry refers to the given secondary audio index.
		/// </summary>
		public bool	IsReferencedSecAudioBySecVideo(int streamIdx)
		{
			bool bRet = false;

			for(int i=0 ; i<Numbre_of_secondary_video_stream_entries ; i++)
			{
				PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStreamFromSTN_table(i);
				if(secVideoStream != null)
				{
					if(secVideoStream.IsSecAudioIdRefContained((ushort)streamIdx))
					{
						bRet = true;
						break;
					}
				}
			}

			return bRet;
		}

		/// <summary>
		/// True as soon as any secondary video entry refers to the given PG/TextST index.
		/// </summary>
		public bool	IsReferencedPgTextStBySecVideo(int streamIdx)
		{
			bool bRet = false;
			for(int i=0 ; i<Numbre_of_secondary_video_stream_entries ; i++)
			{
				PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStreamFromSTN_table(i);
				if(secVideoStream != null)
				{
					if(secVideoStream.IsPGTextSTIdRefContained((ushort)streamIdx))
					{
						bRet = true;
						break;
					}
				}
			}

			return bRet;
		}

		/// <summary>
		/// Passes the clip stream's parent and object type through. The clip stream's asset ID is
		/// not used, so every matching stream of that clip gets its PID shifted.
		/// </summary>
		public AuthAppResult RefreshStreamPidByEsEdited(StreamType streamType, ObjectType parentObjType, long parentObjId, 
									ClipStreamInfo clipStreamInfo, ushort streamPID, bool isAdded)
		{
			AuthAppResult result = m_STN_table.RefreshStreamPidByEsEdited(streamType, parentObjType, parentObjId, 
									clipStreamInfo.ParentObjectID, clipStreamInfo.StreamObjectType, streamPID, isAdded);
			return result;
		}

		public bool IsTimeStampWithin(UInt32 mark_time_stamp)
		{
			// Both ends are inclusive: with IN 100 and OUT 200, time stamps 100 and 200 are inside
			// and 201 is not.
			if(m_IN_time <= mark_time_stamp && mark_time_stamp <= m_OUT_time)
				return true;
			return false;
		}

		#region STN_Table

		/// <summary>
		/// Stores the stream entries of one play item as one ArrayList per StreamType, indexed by
		/// the enum's integer value. The Number_of counts are computed from these lists, not read
		/// from StreamNumInf.
		/// </summary>
		[Serializable] 
		public class STN_table
		{
			/// <summary>
			/// A plain holder of per-type counts with setters. Nothing in this class updates it
			/// when streams are added or removed.
			/// </summary>
			[Serializable] 
			public class StreamNumInfo
			{
				private ushort			m_NumOfVideoStream;
				private ushort			m_NumOfPrimaryAudioStream;		// Primary Audio Stream
				private ushort			m_NumOfSecondaryAudioStream;	// Secondary Audio Stream
				private ushort			m_NumOfPG_textSTStream;			// Presentation Graphic Stream or Text Subtitle Stream
				private ushort			m_NumOfIGStream;				// Interactive Graphic Stream
				private ushort			m_NumOfSecondaryVideoStream;	// Secondary Video Stream

				public StreamNumInfo()
				{
					m_NumOfVideoStream			= 0;
					m_NumOfPrimaryAudioStream	= 0;
					m_NumOfSecondaryAudioStream	= 0;
					m_NumOfPG_textSTStream		= 0;
					m_NumOfIGStream				= 0;
					m_NumOfSecondaryVideoStream	= 0;
				}

				public ushort VideoStreamNum
				{
					get { return m_NumOfVideoStream; }
					set { m_NumOfVideoStream = value; }
				}

				public ushort PrimaryAudioStreamNum
				{
					get { return m_NumOfPrimaryAudioStream; }
					set { m_NumOfPrimaryAudioStream = value; }
				}

				public ushort SecondaryAudioStreamNum
				{
					get { return m_NumOfSecondaryAudioStream; }
					set { m_NumOfSecondaryAudioStream = value; }
				}

				public ushort PG_TextSTStreamNum
				{
					get { return m_NumOfPG_textSTStream; }
					set { m_NumOfPG_textSTStream = value; }
				}

				public ushort IGStreamNum
				{
					get { return m_NumOfIGStream; }
					set { m_NumOfIGStream = value; }
				}
					
				public ushort SecondaryVideoStreamNum
				{
					get { return m_NumOfSecondaryVideoStream; }
					set { m_NumOfSecondaryVideoStream = value; }
				}
			}

			/// <summary>
			/// One list per StreamType value below End. Each list's order is the stream index that
			/// secondary entries refer to.
			/// </summary>
			private ArrayList[]			m_streamArray;
			/// <summary>
			/// Starts at all zeros and is replaced only through StreamNumInf.
			/// </summary>
			private StreamNumInfo		m_streamNumInfo;

			public STN_table()
			{
				// Every slot gets its own empty list, so lookups by any type below End never meet
				// a null list.
				m_streamArray = new ArrayList[(int)StreamType.End];
				for (int i=0 ; i<(int)StreamType.End ; i++)
					m_streamArray[i]  = new ArrayList();

				m_streamNumInfo = new StreamNumInfo();
			}

			public StreamNumInfo	StreamNumInf
			{
				set { m_streamNumInfo = value; }
				get { return m_streamNumInfo; }
			}

			public ushort Number_of_video_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.Video].Count; }
			}

			public ushort Number_of_secondary_video_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.SecondaryVideo].Count; }
			}

			public ushort Number_of_primary_audio_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.PrimaryAudio].Count; }
			}

			public ushort Number_of_secondary_audio_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.SecondaryAudio].Count; }
			}
		
			public ushort Number_of_Non_PiP_PG_textST_stream_entries
			{
				// Example: 5 PG/TextST entries with 2 PiP references give 3. The result wraps
				// around as a ushort if there are more references than entries.
				get { return (ushort)(Number_of_PG_textST_stream_entries - Number_of_PiP_PG_textST_stream_ref_entries); }
			}

			public ushort Number_of_PiP_PG_textST_stream_ref_entries
			{
				get 
				{
					// Adds up each secondary video entry's count of PiP PG/TextST references: two
					// entries with 1 and 2 give 3. Null entries add nothing.
					if(Number_of_secondary_video_stream_entries != 0)	//secondary video stream is exist
					{
						ushort PG_textST_stream_ref_entries = 0;
						for(int i=0 ; i<Number_of_secondary_video_stream_entries ; i++)
						{
							PlayItemStreamInf_SecVideo secVideo = GetSecondaryVideoStream(i);
							if(secVideo != null)
								PG_textST_stream_ref_entries += secVideo.CombInfoPiPTextST.Number_of_PG_textST_ref_entries_for_PiP;
						}
						return PG_textST_stream_ref_entries;
					}
					else
						return 0;
				}
			}

			public ushort Number_of_PG_textST_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.PG_TextST].Count; }
			}

			public ushort Number_of_PiP_SecAudio_stream_ref_entries
			{
				get 
				{
					// Same summing pattern as the PG/TextST property, using each secondary video
					// entry's PiP secondary audio reference count.
					if(Number_of_secondary_video_stream_entries != 0)	//secondary video stream is exist
					{
						ushort PiP_SecAudio_stream_ref_entries = 0;
						for(int i=0 ; i<Number_of_secondary_video_stream_entries ; i++)
						{
							PlayItemStreamInf_SecVideo secVideo = GetSecondaryVideoStream(i);
							if(secVideo != null)
								PiP_SecAudio_stream_ref_entries += secVideo.CombInfoCombInfoPiPAudio.Number_of_secondary_audio_ref_entries;
						}
						return PiP_SecAudio_stream_ref_entries;
					}
					else
						return 0;
				}
			}

			public ushort Number_of_mixing_PriAudio_stream_ref_entries
			{
				get 
				{
					// Adds up the primary audio reference counts of every secondary audio entry,
					// and gives 0 when there are no secondary audio entries.
					if(Number_of_secondary_audio_stream_entries != 0)	//secondary audio stream is exist
					{
						ushort PriAudio_stream_ref_entries = 0;
						for(int i=0 ; i<Number_of_secondary_audio_stream_entries ; i++)
						{
							PlayItemStreamInf_SecAudio streamInf = GetSecondaryAudioStream(i);
							if(streamInf != null)
								PriAudio_stream_ref_entries += streamInf.CombInfoPriAudio.Number_of_primary_audio_ref_entries;
						}
						return PriAudio_stream_ref_entries;
					}
					else
						return 0;
				}
			}
			
			public ushort				Number_of_IG_stream_entries
			{
				get { return (ushort)m_streamArray[(int)StreamType.IG].Count; }
			}

			public AuthAppResult AddStream(StreamType streamType, PlayItemStreamInf streamInfo)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				// The position comes from the ordering rules, so callers cannot choose it.
				// AddStreamByIdx then inserts there and updates the references.
				int insertIdx = GetInsertIdx(streamType, streamInfo);
				result = AddStreamByIdx(streamType, insertIdx, streamInfo);
	
				return result;
			}

			/// <summary>
			/// Get index of play item stream list which will insert stream.
			/// </summary>
			/// <param name="streamType"></param>
			/// <param name="streamInfo"></param>
			/// <returns>
			/// Index in the stream list at which the stream is inserted.
			/// </returns>
			private int GetInsertIdx(StreamType streamType, PlayItemStreamInf streamInfo)
			{
				// Play item streams and sub play item streams are ordered by different rules. Any
				// parent type other than PlayItem follows the sub play item rules.
				if(ObjectType.PlayItem == streamInfo.ParentObjectType)
					return GetInsertIdxForPlayItemStream(m_streamArray[(int)streamType], streamInfo);
				
				// Player object type is SubPlayItem.
				return GetInsertIdxForSubPlayItemStream(m_streamArray[(int)streamType], streamInfo);
			}

			/// <summary>
			/// Play item stream is always sorted as sub path stream ref!
			/// It needs stream ordering to insert into displaying order by parent object type.
			/// </summary>
			private int GetInsertIdxForPlayItemStream(ArrayList streamList, PlayItemStreamInf streamInfo)
			{
				int nStreamIdx;
				// Stops at the first sub play item entry or the first entry with a higher PID.
				// With [PI pid 2, PI pid 5, SPI], a PI pid 4 goes to index 1 and a PI pid 6 goes
				// to index 2, still ahead of the SPI. Equal PIDs go after the existing one.
				for(nStreamIdx = 0 ; nStreamIdx < streamList.Count ; nStreamIdx++)
				{
					PlayItemStreamInf PISInfo = (PlayItemStreamInf)streamList[nStreamIdx];
					if(ObjectType.SubPlayItem == (PISInfo).ParentObjectType 
						|| streamInfo.StreamEntryType_PID < (PISInfo).StreamEntryType_PID)
						break;

				}

				return nStreamIdx;
			}

			/// <summary>
			/// Sub path stream ref is always sorted as play item ordering!. It needs nothing.
			/// </summary>
			private int GetInsertIdxForSubPlayItemStream(ArrayList streamList, PlayItemStreamInf streamInfo)
			{
				int nStreamIdx;
				// Play item entries are stepped over, so a new sub play item stream never lands
				// before them. If no break happens the stream is appended at the end.
				for(nStreamIdx = 0 ; nStreamIdx < streamList.Count ; nStreamIdx++)
				{
					PlayItemStreamInf PISInfo = (PlayItemStreamInf)streamList[nStreamIdx];
					if(ObjectType.SubPlayItem != (PISInfo).ParentObjectType)
						continue;
					// Lower sub path IDs come first. A higher ID keeps scanning past this sub
					// path's group; a lower one is inserted before it.
					if(streamInfo.StreamEntryType_SubPathId != (PISInfo).StreamEntryType_SubPathId)
					{
						//new sub path(may be change sub path id)
						if(streamInfo.StreamEntryType_SubPathId < (PISInfo).StreamEntryType_SubPathId)
							break;
						else
							continue;
					}
					// When the new entry is not of the UsedBySubPath kind, only PID decides order
					// within the same sub path, and sub clip entry IDs are ignored.
					if(StreamEntryType.UsedBySubPath != streamInfo.StreamEntry.EntryType)
					{
						if(streamInfo.StreamEntryType_PID < (PISInfo).StreamEntryType_PID)
							break;
						else
							continue;
					}
					// For UsedBySubPath entries the sub clip entry ID is compared before PID.
					// Example: with [PI, SPI sub 1 pid 3, SPI sub 2 pid 1], a new sub 1 pid 4 on
					// the same clip entry passes index 1 and stops at index 2.
					if(streamInfo.StreamEntryType_SubClipEntryId != (PISInfo).StreamEntryType_SubClipEntryId)
					{
						//new sub path clip
						if(streamInfo.StreamEntryType_SubClipEntryId < (PISInfo).StreamEntryType_SubClipEntryId)
							break;
						else
							continue;
					}
					// Same sub path and sub clip entry, so PID decides, and equal PIDs go after
					// the existing one.
					if(streamInfo.StreamEntryType_PID < (PISInfo).StreamEntryType_PID)
						break;
				}

				return nStreamIdx;
			}

			public AuthAppResult AddStreamByIdx(StreamType streamType, int idx, PlayItemStreamInf streamInf)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				try
				{
					// Insert throws for an index below zero or above Count, which leaves the
					// result as Error. After a successful insert, the secondary entries'
					// references are shifted with isAdded true.
					m_streamArray[(int)streamType].Insert(idx, streamInf);

					// 각 comb info 을 갱신해 줘야 함.
					result = RefreshCombInfoWithSecStream(streamType, (ushort)idx, true);
				}
				catch(Exception)
				{
					return result;
				}
	
				return result;
			}

			public AuthAppResult RemoveStream(StreamType streamType, ObjectType parentObjType, long parentObjId, 
				long streamParentClipId, ObjectType streamObjType, long streamId)
			{
				AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

				// Removes only the first entry that matches all five keys. The result stays Error
				// when nothing matches.
				for(int i=0 ; i<m_streamArray[(int)streamType].Count ; i++)
				{
					PlayItemStreamInf stream = m_streamArray[(int)streamType][i] as PlayItemStreamInf;
					// The as-cast gives null for an entry of another type, and the scan then gives
					// up with Error instead of skipping it.
					if(stream == null)
						return appResult;
					if(stream.IsSameStreamInfo(parentObjType, parentObjId, streamParentClipId, streamObjType, streamId))
					{
						try
						{
							m_streamArray[(int)streamType].RemoveAt(i);

							// 각 comb info 을 갱신해 줘야 함.
							appResult = RefreshCombInfoWithSecStream(streamType, (ushort)i, false);
						}
						catch(Exception) {}
						
						// Stops after the first match even when removal or the reference update
						// threw. An exception leaves the result as Error, and the entry may
						// already be gone.
						break;
					}
				}

				return appResult;
			}

			//Refreshes the PID of the current stream registered in STN_Table(Sec Path Stream, etc.)
			//Refreshes the PID of the stream used in the current playItem(Mux PlayItem)
			public AuthAppResult RefreshStreamPidByEsEdited(StreamType streamType, ObjectType parentObjType, long parentObjId, 
								long streamParentClipId, ObjectType streamObjType, ushort streamPID, bool isAdded)
			{
				// Starts as Success, so a list with no matching stream also reports Success.
				AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

				// Update the PID of the stream used in the current Playitem
				for(int i=0 ; i<m_streamArray[(int)streamType].Count ; i++)
				{
					PlayItemStreamInf stream = m_streamArray[(int)streamType][i] as PlayItemStreamInf;
					if(stream == null)
					{
						appResult.Code = AuthAppResultCode.Error;
						return appResult;
					}

					// Only streams of the same parent, clip and stream object type are shifted.
					// Streams from other clips keep their PIDs.
					if(stream.ParentObjectType != parentObjType || stream.ParentObjectID != parentObjId 
						|| stream.StreamParentClipID != streamParentClipId || stream.StreamObjectType != streamObjType)
						continue;
					
					// On insertion at PID 3, PIDs 3 and up move up by one (3 to 4) and PID 2
					// stays. On removal at PID 3, PIDs above 3 move down (5 to 4) and PID 3 itself
					// stays.
					ushort refreshedStreamPID = 0;
					if(isAdded)
					{
						if(stream.StreamEntryType_PID >= streamPID)
							refreshedStreamPID = (ushort)(stream.StreamEntryType_PID + 1);
					}
					else
					{
						if(stream.StreamEntryType_PID > streamPID)
							refreshedStreamPID = (ushort)(stream.StreamEntryType_PID - 1);
					}
					
					// Zero here means "no change for this stream", and the loop goes on to the
					// next one.
					if(0 == refreshedStreamPID)
						continue;

					// The PID sits in a different entry layout for each entry type. Each branch
					// reads that layout, sets the PID and assigns it back to the entry; other
					// entry types are left alone.
					if(StreamEntryType.UsedByPlayItem == stream.StreamEntry.EntryType)
					{
						StreamEntry.Type1 streamEntry = stream.StreamEntry.Type1Inf;
						streamEntry.ref_to_stream_PID_of_mainClip = refreshedStreamPID;
						stream.StreamEntry.Type1Inf = streamEntry;
					}
					else if(StreamEntryType.UsedBySubPath == stream.StreamEntry.EntryType)
					{
						StreamEntry.Type2 streamEntry = stream.StreamEntry.Type2Inf;
						streamEntry.ref_to_stream_PID_of_subClip = refreshedStreamPID;
						stream.StreamEntry.Type2Inf = streamEntry;
					}
					else if(StreamEntryType.UsedBySubPathInMux == stream.StreamEntry.EntryType)
					{
						StreamEntry.Type3 streamEntry = stream.StreamEntry.Type3Inf;
						streamEntry.ref_to_stream_PID_of_mainClip = refreshedStreamPID;
						stream.StreamEntry.Type3Inf = streamEntry;
					}
				}

				return appResult;
			}

			public AuthAppResult ClearStreamArray()
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
				try
				{
					// Clears every type's list without updating any references, since all lists
					// end up empty together.
					for(int i=0 ; i<m_streamArray.Length ; i++)
						m_streamArray[i].Clear();
				}
				catch
				{
					return result;
				}

				result.Code = AuthAppResultCode.Success;

				return result;
			}

			/// <summary>
			/// Get a stream number using by each stream type.
			/// </summary>
			/// <param name="streamType">Stream type.</param>
			/// <returns></returns>
			public int GetStreamNum(StreamType streamType)
			{
				// Unknown and Else return 0. Every other value is used directly as a list index.
				if(StreamType.Unknown != streamType
					&& StreamType.Else != streamType)
				{
					return m_streamArray[(int)streamType].Count;
				}
				else // error!!
				{
					return 0;
				}
			}

			public int GetStreamIdx(StreamType streamType, ObjectType parentObjType, long parentObjId, 
				long streamParentClipId, ObjectType streamObjType, long streamId)
			{
				// A non-PlayItemStreamInf entry ends the scan early, which reads the same as "not
				// found" (-1).
				for(int i=0 ; i<m_streamArray[(int)streamType].Count ; i++)
				{
					PlayItemStreamInf stream = m_streamArray[(int)streamType][i] as PlayItemStreamInf;
					if(stream == null)
						break;

					if(stream.IsSameStreamInfo(parentObjType, parentObjId, streamParentClipId, streamObjType, streamId))
						return i;
				}

				return -1;
			}

			public PlayItemStreamInf GetStream(StreamType streamType, ObjectType parentObjType, long parentObjId, 
				long streamParentClipId, ObjectType streamObjType, long streamId)
			{
				for(int i=0 ; i<m_streamArray[(int)streamType].Count ; i++)
				{
					PlayItemStreamInf stream = m_streamArray[(int)streamType][i] as PlayItemStreamInf;
					if(stream == null)
						break;

					if(stream.IsSameStreamInfo(parentObjType, parentObjId, streamParentClipId, streamObjType, streamId))
						return stream;
				}

				return null;
			}

			public PlayItemStreamInf GetStream(StreamType streamType, int streamIdx)
			{
				// Returns null for indexes at or beyond Count. The Count == 0 test is already
				// covered by the second test.
				if(m_streamArray[(int)streamType].Count == 0 || m_streamArray[(int)streamType].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf)m_streamArray[(int)streamType][streamIdx];
			}

			public PlayItemStreamInf GetVideoStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.Video].Count == 0 || m_streamArray[(int)StreamType.Video].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf)m_streamArray[(int)StreamType.Video][streamIdx];
			}

			public PlayItemStreamInf_SecVideo GetSecondaryVideoStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.SecondaryVideo].Count == 0 || m_streamArray[(int)StreamType.SecondaryVideo].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf_SecVideo)m_streamArray[(int)StreamType.SecondaryVideo][streamIdx];
			}

			public PlayItemStreamInf GetPrimaryAudioStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.PrimaryAudio].Count == 0 || m_streamArray[(int)StreamType.PrimaryAudio].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf)m_streamArray[(int)StreamType.PrimaryAudio][streamIdx];
			}

			public PlayItemStreamInf_SecAudio GetSecondaryAudioStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.SecondaryAudio].Count == 0 || m_streamArray[(int)StreamType.SecondaryAudio].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf_SecAudio)m_streamArray[(int)StreamType.SecondaryAudio][streamIdx];
			}

			public PlayItemStreamInf GetPG_textSTStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.PG_TextST].Count == 0 || m_streamArray[(int)StreamType.PG_TextST].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf)m_streamArray[(int)StreamType.PG_TextST][streamIdx];
			}

			public PlayItemStreamInf GetPGStream(int streamIdx)
			{
				// PG and TextST share one list. This accessor returns the entry only when its
				// object type is PG, and GetTextSTStream does the same for TextST, so a given
				// index yields a result from only one of them.
				if(m_streamArray[(int)StreamType.PG_TextST].Count != 0 && m_streamArray[(int)StreamType.PG_TextST].Count > streamIdx)
				{
					PlayItemStreamInf ret_stream = (PlayItemStreamInf)m_streamArray[(int)StreamType.PG_TextST][streamIdx];
					if(null != ret_stream)
					{
						if(ObjectType.PG == ret_stream.StreamObjectType)
						{
							return ret_stream;
						}
					}
				}
				return null;
			}

			public PlayItemStreamInf GetTextSTStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.PG_TextST].Count != 0 && m_streamArray[(int)StreamType.PG_TextST].Count > streamIdx)
				{
					PlayItemStreamInf ret_stream = (PlayItemStreamInf)m_streamArray[(int)StreamType.PG_TextST][streamIdx];
					if(null != ret_stream)
					{
						if(ObjectType.TextST == ret_stream.StreamObjectType)
						{
							return ret_stream;
						}
					}
				}
				return null;
			}

			public PlayItemStreamInf GetIGStream(int streamIdx)
			{
				if(m_streamArray[(int)StreamType.IG].Count == 0 || m_streamArray[(int)StreamType.IG].Count <= streamIdx)
					return null;

				return (PlayItemStreamInf)m_streamArray[(int)StreamType.IG][streamIdx];
			}

			/// <summary>
			/// Get stream from sub path by specific type id.
			/// </summary>
			/// <param name="parentID">attribute by id from DB(per each stream type1)</param>
			/// <returns></returns>
			public PlayItemStreamInf GetStreamFromSubPathByParentID(long parentID)
			{
				// Scans every type's list from Video to End and returns the first UsedBySubPath
				// entry whose parent ID matches, or null.
				for(int i = (int)StreamType.Video ; i < (int)StreamType.End ; ++i)
				{
					ArrayList streamList = m_streamArray[i];
					for(int j=0 ; j < streamList.Count ; ++j )
					{
						PlayItemStreamInf playItmStream = (PlayItemStreamInf)streamList[j];
						if(StreamEntryType.UsedBySubPath == playItmStream.StreamEntry.EntryType)
						{
							if(parentID == playItmStream.ParentObjectID)
							{
								return playItmStream;
							}
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Picks the accessor by clip stream type. An unlisted type leaves the result null.
			/// </summary>
			public PlayItemStreamInf GetUsedStreamBy(ObjectType useObjType, ClipStreamType clipStreamType, int streamIdx)
			{
				PlayItemStreamInf ret_stream = null;
				switch(clipStreamType)
				{
					case ClipStreamType.Video:
						ret_stream = GetVideoStream(streamIdx);
					break;
					case ClipStreamType.PrimaryAudio:
						ret_stream = GetPrimaryAudioStream(streamIdx);
					break;
					case ClipStreamType.PG:
						ret_stream = GetPGStream(streamIdx);
					break;
					case ClipStreamType.TextST:
						ret_stream = GetTextSTStream(streamIdx);
					break;
					case ClipStreamType.IG:
						ret_stream = GetIGStream(streamIdx);
					break;
					case ClipStreamType.SecondaryAudio:
						ret_stream = GetSecondaryAudioStream(streamIdx);
					break;
					case ClipStreamType.SecondaryVideo:
						ret_stream = GetSecondaryVideoStream(streamIdx);
					break;
				}
				// Both branches return ret_stream, so the result is the same whether or not the
				// parent type equals useObjType.
				if((null != ret_stream) && (ret_stream.ParentObjectType == useObjType))
				{
					return ret_stream;
				}
				return ret_stream;
			}

			private AuthAppResult RefreshCombInfoWithSecStream(StreamType streamType, ushort streamIdx, bool isAdded)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				// Only primary audio, PG/TextST and secondary audio positions are referenced by
				// other entries. For those types the changed index is passed on; other types
				// report Success with nothing to update.
				switch(streamType)
				{
					case StreamType.PrimaryAudio :
						result = RefreshPriAudioCombInfoWithSecAudioStream(streamIdx, isAdded);
						break;
					case StreamType.PG_TextST :
						result = RefreshPG_textSTCombInfoWithSecVideoStream(streamIdx, isAdded);
						break;
					case StreamType.SecondaryAudio :
						result = RefreshSecAudioCombInfoWithSecVideoStream(streamIdx, isAdded);
						break;
					default :
						result.Code = AuthAppResultCode.Success;
						break;
				}
				return result;
			}

			private AuthAppResult RefreshPriAudioCombInfoWithSecAudioStream(ushort priAudioStreamIdx, bool isAdded)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				// Passes the primary audio index and the add or remove direction to each secondary
				// audio entry. A null entry stops with Error, and the entries before it have
				// already been updated.
				for(int i=0 ; i<Number_of_secondary_audio_stream_entries ; i++)
				{
					PlayItemStreamInf_SecAudio secAudioStream = GetSecondaryAudioStream(i);
					if(secAudioStream == null)
						return result;

					secAudioStream.RefreshPriAudioIdRefInCombInfoPriAudio(priAudioStreamIdx, isAdded);
				}

				result.Code = AuthAppResultCode.Success;
				return result;
			}

			private AuthAppResult RefreshSecAudioCombInfoWithSecVideoStream(ushort secAudioStreamIdx, bool isAdded)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				// Passes the secondary audio index and the direction to each secondary video
				// entry's PiP audio references.
				for(int i=0 ; i<Number_of_secondary_video_stream_entries ; i++)
				{
					PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStream(i);
					if(secVideoStream == null)
						return result;

					secVideoStream.RefreshSecAudioIdRefInCombInfoPiPAudio(secAudioStreamIdx, isAdded);
				}

				result.Code = AuthAppResultCode.Success;
				return result;
			}

			private AuthAppResult RefreshPG_textSTCombInfoWithSecVideoStream(ushort pgTextSTStreamIdx, bool isAdded)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

				// Passes the PG/TextST index and the direction to each secondary video entry's PiP
				// PG/TextST references.
				for(int i=0 ; i<Number_of_secondary_video_stream_entries ; i++)
				{
					PlayItemStreamInf_SecVideo secVideoStream = GetSecondaryVideoStream(i);
					if(secVideoStream == null)
						return result;

					secVideoStream.RefreshPGTextSTIdRefInCombInfoPiP(pgTextSTStreamIdx, isAdded);
				}

				result.Code = AuthAppResultCode.Success;
				return result;
			}

			public enum DeleteType
			{
				Separate=0,
				All=1
			}
		}
		#endregion

		#region Angle
		/// <summary>
		/// One angle of a play item, holding its own STC reference and clip ID. PlayItem.AddAngle
		/// creates it with the clip ID already filled in.
		/// </summary>
		[Serializable]
		public class Angle
		{

			private byte					m_ref_to_STC_id;
			private long					m_clipInfoID;

			public Angle()
			{
				m_ref_to_STC_id = 0;
                // A new angle has no clip until ClipInfoID or AddClip sets one.
                m_clipInfoID = (long)ClipID.NoClip;
			}

			public byte		ref_to_STC_id
			{
				set { m_ref_to_STC_id = value; }
				get { return m_ref_to_STC_id; }
			}

			public long		ClipInfoID
			{
				set { m_clipInfoID = value; }
				get { return m_clipInfoID; }
			}

			public bool	HasClip
			{
				get	
				{
					if(m_clipInfoID == (long)ClipID.NoClip)
						return false;
					else
						return true;
				}
			}

			public AuthAppResult AddClip(long clipInfoID)
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
				// Same rule as PlayItem.AddClip: negative IDs are refused, so NoClip can only be
				// restored through RemoveClip.
				if (clipInfoID < 0)
					return result;

				m_clipInfoID = clipInfoID;
				result.Code = AuthAppResultCode.Success;

				return result;
			}

			public AuthAppResult RemoveClip()
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
				// Removing from an angle that has no clip reports Error.
				if (m_clipInfoID == (long)ClipID.NoClip)
					return result;

				m_clipInfoID = (long)ClipID.NoClip;
				result.Code = AuthAppResultCode.Success;
				return result;
			}
		}
		#endregion
	}
}
