/*
 * Records where a stream is found using one of three layouts, chosen by EntryType and held in the
 * Type1, Type2 and Type3 structs. Each constructor sets EntryType and fills only its matching
 * struct, leaving the other two at zero. The SetStreamPID overloads and the struct setters change
 * stored values without touching EntryType, so the caller must keep EntryType and the filled
 * struct in step.
 */
using System;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class StreamEntry
    {
        //////////////////////////////////////////////////////////////
        // 
        //  Constructor
        // 
        //////////////////////////////////////////////////////////////
        public StreamEntry(UInt16 streamPID_of_mainClip)
        {
            // Overloads are picked by argument count: one UInt16 gives UsedByPlayItem with Type1,
            // three give UsedBySubPath with Type2, and two give UsedBySubPathInMux with Type3.
            m_type = StreamEntryType.UsedByPlayItem;
            m_type1.ref_to_stream_PID_of_mainClip = streamPID_of_mainClip;
        }
        
        public StreamEntry(UInt16 subPathID, UInt16 subClipEntryID, UInt16 streamPID_of_subClip)
        {
            m_type = StreamEntryType.UsedBySubPath;
            m_type2.ref_to_SubPath_id = subPathID;
            m_type2.ref_to_SubClip_entry_id = subClipEntryID;
            m_type2.ref_to_stream_PID_of_subClip = streamPID_of_subClip;
        }

        public StreamEntry(UInt16 subPathID, UInt16 streamPID_of_mainClip)
        {
            m_type = StreamEntryType.UsedBySubPathInMux;
            m_type3.ref_to_SubPath_id = subPathID;
            m_type3.ref_to_stream_PID_of_mainClip = streamPID_of_mainClip;
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Structures
        // 
        //////////////////////////////////////////////////////////////
        [Serializable()]
        public struct Type1
        {
            public UInt16 ref_to_stream_PID_of_mainClip;
        }

        [Serializable()]
        public struct Type2
        {
            public UInt16 ref_to_SubPath_id;
            public UInt16 ref_to_SubClip_entry_id;
            public UInt16 ref_to_stream_PID_of_subClip;
        }

        [Serializable()]
        public struct Type3
        {
            public UInt16 ref_to_SubPath_id;
            public UInt16 ref_to_stream_PID_of_mainClip; 
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Private Members
        // 
        //////////////////////////////////////////////////////////////
        private Type1 m_type1;
        private Type2 m_type2;
        private Type3 m_type3;
        /// <summary>
        /// The NoEntry initializer runs before each constructor body, which then replaces it, so
        /// NoEntry appears only when assigned through EntryType.
        /// </summary>
        private StreamEntryType m_type = StreamEntryType.NoEntry;

        //////////////////////////////////////////////////////////////
        // 
        //  Properties
        // 
        //////////////////////////////////////////////////////////////
        public StreamEntryType EntryType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public Type1 Type1Inf
        {
            // The struct getters return copies, so changing a field of the returned value has no
            // effect on the entry. Change it by setting a whole struct or through SetStreamPID.
            get { return m_type1; }
            set { m_type1 = value; }
        }

        public Type2 Type2Inf
        {
            get { return m_type2; }
            set { m_type2 = value; }
        }

        public Type3 Type3Inf
        {
            get { return m_type3; }
            set { m_type3 = value; }
        }
        
        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions
        // 
        //////////////////////////////////////////////////////////////

        public void SetStreamPID(UInt16 streamPID_of_mainClip)
        {
            // Writes only the Type1 PID. Called on an entry of another type, it leaves EntryType
            // unchanged, so the getters in PlayItemStreamInf keep reading the other struct.
            m_type1.ref_to_stream_PID_of_mainClip = streamPID_of_mainClip;
        }
        public void SetStreamPID(UInt16 subPathID, UInt16 subClipEntryID, UInt16 streamPID_of_subClip)
        {
            m_type2.ref_to_SubPath_id = subPathID;
            m_type2.ref_to_SubClip_entry_id = subClipEntryID;
            m_type2.ref_to_stream_PID_of_subClip = streamPID_of_subClip;
        }

        /// <summary>
        /// Distinguished from the Type1 overload only by taking two arguments; it fills Type3.
        /// </summary>
        public void SetStreamPID(UInt16 subPathID, UInt16 streamPID_of_mainClip)
        {
            m_type3.ref_to_SubPath_id = subPathID;
            m_type3.ref_to_stream_PID_of_mainClip = streamPID_of_mainClip;
        }
    }
}
