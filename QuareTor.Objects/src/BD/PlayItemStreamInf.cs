/*
 * Describes one stream as seen from a parent object and presents it as an IAssetObject. The object
 * stores the parent id, the id of the clip that holds the stream, the stream's object type and id,
 * and a StreamEntry that says how the stream is reached. ParentObjectType and the three
 * StreamEntryType_ getters are derived from that entry's EntryType and pick the Type1, Type2 or
 * Type3 data that matches it. IsSameStreamInfo compares five of these values to recognise the same
 * stream. ID and Name are constant, so these objects are told apart by those fields rather than by
 * an asset id.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class PlayItemStreamInf : IAssetObject
    {
        private long m_ID;
        private long m_parentObjectID;
        private long m_parentFolderID;

        private long         m_streamParentClipID;
        /// <summary>
        /// Set to false at initialisation and given no setter, so IsVirtual always returns false.
        /// </summary>
        private bool         m_isVirtual;
        private string       m_name;
        private ObjectType   m_objectType;

        private ObjectType   m_streamObjectType;
        private long         m_streamID;

        private StreamEntry  m_streamEntry;
        private StreamAttributes m_streamAttributes = null;

        //////////////////////////////////////////////////////////////
        // 
        //  Constructor
        // 
        //////////////////////////////////////////////////////////////
        public PlayItemStreamInf(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry)
        {
            // This is the only constructor, and it passes null for the attributes. As a result,
            // the attributes field stays null for every instance built here, including both
            // subclasses.
            InitPlayItemStreamInf(parentID, streamParentClipId, streamObjectType, streamId, streamEntry, null);
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Private Functions
        // 
        //////////////////////////////////////////////////////////////
        
        /// -------------------------------------------
        /// InitPlayItemStreamInf
        /// -------------------------------------------
        private void InitPlayItemStreamInf(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry, StreamAttributes streamAttributes)
        {
            m_ID               = 0;
            m_name             = null;
            m_parentFolderID   = 0;
            m_isVirtual        = false;
            // Fixed to PlayItemStreamInf. The subclasses go through this same path, so ObjectType
            // reports PlayItemStreamInf for them too.
            m_objectType       = ObjectType.PlayItemStreamInf;
            m_parentObjectID   = parentID;

            m_streamParentClipID = streamParentClipId;
            m_streamObjectType = streamObjectType;
            m_streamID         = streamId;
            m_streamEntry      = streamEntry;

            m_streamAttributes = streamAttributes;
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Properties
        // 
        //////////////////////////////////////////////////////////////
        /// -------------------------------------------
        /// ID
        /// -------------------------------------------
        public long ID
        {
            // Always reports 0, and the setter discards the value whatever m_ID holds; an id
            // stored here is never read back.
            get { return 0; }
            set { }
        }

        /// -------------------------------------------
        /// Name
        /// -------------------------------------------
        public string Name
        {
            // Always null, independent of m_name.
            get { return null; }
        }

        /// -------------------------------------------
        /// ObjectType
        /// -------------------------------------------
        public ObjectType ObjectType
        {
            get { return m_objectType; }
        }

        /// -------------------------------------------
        /// ParentObjectType
        /// -------------------------------------------
        public ObjectType ParentObjectType
        {
            // Maps the entry's type to the kind of parent: PlayItem for UsedByPlayItem, SubPath
            // for both UsedBySubPath and UsedBySubPathInMux, and Unknown for a missing entry,
            // NoEntry or any other value.
            get
            {
                // Checking null first lets this getter work for an object built without an entry.
                if (m_streamEntry == null ||
                    m_streamEntry.EntryType == StreamEntryType.NoEntry)
                {
                    return ObjectType.Unknown;
                }
                else if (StreamEntryType.UsedByPlayItem == m_streamEntry.EntryType)
                {
                    return ObjectType.PlayItem;
                }
                else if (StreamEntryType.UsedBySubPath   == m_streamEntry.EntryType ||
                         StreamEntryType.UsedBySubPathInMux == m_streamEntry.EntryType)
                {
                    return ObjectType.SubPath;
                }

                return ObjectType.Unknown;
            }
        }

        /// -------------------------------------------
        /// ParentObjectID
        /// -------------------------------------------
        public long ParentObjectID
        {
            get { return m_parentObjectID; }
            set { m_parentObjectID = value; }
        }

        /// -------------------------------------------
        /// ParentFolderID
        /// -------------------------------------------
        public long ParentFolderID
        {
            get { return m_parentFolderID; }
            set { m_parentFolderID = value; }
        }

        /// -------------------------------------------
        /// IsVirtual
        /// -------------------------------------------
        public bool IsVirtual
        {
            get { return m_isVirtual; }
        }

        /// -------------------------------------------
        /// StreamParentClipID
        /// -------------------------------------------
        public long StreamParentClipID
        {
            get { return m_streamParentClipID; }
            set { m_streamParentClipID = value; }
        }

        /// -------------------------------------------
        /// StreamObjectType
        /// -------------------------------------------
        public ObjectType StreamObjectType
        {
            get { return m_streamObjectType; }
        }

        /// -------------------------------------------
        /// StreamID
        /// -------------------------------------------
        public long StreamID
        {
            get { return m_streamID; }
        }

        /// -------------------------------------------
        /// StreamEntry
        /// -------------------------------------------
        public StreamEntry StreamEntry
        {
            get { return m_streamEntry; }
        }

        // should be considered the stream entry type
        public UInt16 StreamEntryType_PID
        {
            // Picks the PID from the struct that matches EntryType. For an entry built as new
            // StreamEntry(2, 17), the type is UsedBySubPathInMux, so the result is Type3's
            // main-clip PID, 17; NoEntry gives UInt16.MaxValue. Unlike ParentObjectType, this
            // reads m_streamEntry without a null check, so it needs an entry.
            get
            {
                if (StreamEntryType.UsedByPlayItem == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type1Inf.ref_to_stream_PID_of_mainClip;
                }
                else if (StreamEntryType.UsedBySubPath == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type2Inf.ref_to_stream_PID_of_subClip;
                }
                else if (StreamEntryType.UsedBySubPathInMux == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type3Inf.ref_to_stream_PID_of_mainClip;
                }
                else
                {
                    return UInt16.MaxValue;
                }
            }
        }

        /// <summary>
        /// Only the two sub-path layouts carry a SubPath id. An entry used by the PlayItem, or one
        /// with NoEntry, yields UInt16.MaxValue, and a null entry is not checked.
        /// </summary>
        public UInt16 StreamEntryType_SubPathId
        {
            get
            {
                if (StreamEntryType.UsedBySubPath == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type2Inf.ref_to_SubPath_id;
                }
                else if (StreamEntryType.UsedBySubPathInMux == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type3Inf.ref_to_SubPath_id;
                }
                else
                {
                    return UInt16.MaxValue;
                }
            }
        }

        /// <summary>
        /// Only the UsedBySubPath layout has a SubClip entry id; every other type, including
        /// UsedBySubPathInMux, yields UInt16.MaxValue.
        /// </summary>
        public UInt16 StreamEntryType_SubClipEntryId
        {
            get
            {
                if (StreamEntryType.UsedBySubPath == m_streamEntry.EntryType)
                {
                    return m_streamEntry.Type2Inf.ref_to_SubClip_entry_id;
                }
                else
                {
                    return UInt16.MaxValue;
                }
            }
        }
        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions
        // 
        //////////////////////////////////////////////////////////////

        /// -------------------------------------------
        /// IsSameStreamInfo
        /// -------------------------------------------
        public bool IsSameStreamInfo(ObjectType parentObjType, long parentObjId, long streamParentClipId, ObjectType streamObjType, long streamId)
        {
            // ParentObjectType is derived from the StreamEntry rather than stored, so two objects
            // with equal ids still differ when one entry is used by a PlayItem and the other by a
            // SubPath. The checks stop at the first mismatch, and the entry's PIDs are not
            // compared.
            if (ParentObjectType != parentObjType)
                return false;
 
            if( ParentObjectID != parentObjId)
                return false;

            if (StreamParentClipID != streamParentClipId)
                return false;

            if (StreamObjectType != streamObjType)
                return false;

            if (StreamID != streamId)
                return false;

            return true;
        }
    }
}
