/*
 * Keeps an ordered, index-addressable list of 16-bit stream id references and exposes it through
 * three public wrappers that differ only in member names. CombInfo owns one ArrayList per instance
 * and keeps its operations protected. Each subclass forwards its public calls to those base
 * members, so every wrapper instance has its own independent list. Adding by value skips a value
 * already present, while inserting by index makes no duplicate check; the renumbering loops in the
 * PlayItemStreamInf subclasses rely on that when they replace an entry in place. Lookups outside
 * the list return UInt16.MaxValue instead of throwing.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class CombInfo
    {
        /// <summary>
        /// Holds boxed UInt16 values. GetStreamIdRef casts each element back to UInt16, so an
        /// element of any other type, such as an int added through the exposed list, would make
        /// that unboxing throw InvalidCastException.
        /// </summary>
        private ArrayList m_stream_id_ref_Array;

        protected CombInfo()
        {
            m_stream_id_ref_Array = new ArrayList();
        }
        //////////////////////////////////////////////////////////////
        // 
        //  Protected Properties
        // 
        //////////////////////////////////////////////////////////////
        protected UInt16 Number_of_stream_ref_entries
        {
            get
            {
                // Count is cast to UInt16, so the result only matches Count while the list holds
                // at most 65535 entries.
                return (UInt16)m_stream_id_ref_Array.Count;
            }
        }

        protected ArrayList Stream_id_ref_Array
        {
            get
            { 
                // Returns the live list, not a copy, so changes a caller makes go straight into
                // this object and skip the duplicate check in AddStreamIdRef.
                return m_stream_id_ref_Array;
            }
        }
             
        //////////////////////////////////////////////////////////////
        // 
        //  Protected Functions
        // 
        //////////////////////////////////////////////////////////////
        protected void AddStreamIdRef(UInt16 m_stream_id_ref)
        {
            // Contains compares boxed values with Equals, so a UInt16 matches only an equal UInt16
            // element; adding 7 twice leaves one entry.
            if (!m_stream_id_ref_Array.Contains(m_stream_id_ref))
            {
                m_stream_id_ref_Array.Add(m_stream_id_ref);
            }
        }
        protected void AddStreamIdRef(int idx, UInt16 streamIdRef)
        {
            // An idx equal to the count appends at the end, and a larger idx is ignored without
            // error. A negative idx passes this check and makes Insert throw
            // ArgumentOutOfRangeException. No duplicate check is made here.
            if (idx <= Number_of_stream_ref_entries) 
            {
                m_stream_id_ref_Array.Insert(idx, streamIdRef);
            }
        }
        protected void RemoveStreamIdRef(UInt16 m_stream_id_ref)
        {
            // Remove deletes only the first matching element, so a value inserted twice through
            // the index overload leaves one copy behind.
            if (m_stream_id_ref_Array.Contains(m_stream_id_ref))
            {
                m_stream_id_ref_Array.Remove(m_stream_id_ref);
            }
        }
        protected void RemoveStreamIdRef(int idx)
        {
            // An idx at or past the end is ignored; a negative idx reaches RemoveAt, which throws
            // ArgumentOutOfRangeException.
            if (idx < Number_of_stream_ref_entries)
            {
                m_stream_id_ref_Array.RemoveAt(idx);
            }
        }
        
        protected UInt16 GetStreamIdRef(int idx)
        {
            // For an empty list, or an idx at or past the end, the method returns UInt16.MaxValue,
            // which a caller cannot tell apart from a stored MaxValue. A negative idx passes the
            // check and the indexer throws.
            if (Number_of_stream_ref_entries != 0 && Number_of_stream_ref_entries > idx)
            {
                return (UInt16)m_stream_id_ref_Array[idx];
            }

            return UInt16.MaxValue;
        }
        
        protected bool IsContained(UInt16 m_stream_id_ref)
        {
            return m_stream_id_ref_Array.Contains(m_stream_id_ref);
        }

        protected void Clear()
        {
            m_stream_id_ref_Array.Clear();
        }
    }

    /// <summary>
    /// Wraps CombInfo under names for primary audio references. IsContained and Clear hide the
    /// protected base members of the same signature, and the explicit base prefix makes them call
    /// the base version rather than themselves.
    /// </summary>
    [Serializable()]
    public class CombInfo_SecAudio_PriAudio : CombInfo
    {
        public CombInfo_SecAudio_PriAudio()
            : base()
        { }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Properties 
        // 
        //////////////////////////////////////////////////////////////
        public UInt16 Number_of_primary_audio_ref_entries
        {
            get { return base.Number_of_stream_ref_entries; }
        }
        
        public ArrayList PrimaryAudioSreamIdRefArray
        {
            get { return base.Stream_id_ref_Array; }

        }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions
        // 
        //////////////////////////////////////////////////////////////
        public void AddPriAudioIdRef(UInt16 m_stream_id_ref)
        {
            base.AddStreamIdRef(m_stream_id_ref);
        }
        public void AddPriAudioIdRef(int idx, UInt16 streamIdRef)
        {
            base.AddStreamIdRef(idx, streamIdRef);
        }
        public void RemovePriAudioIdRef(UInt16 m_stream_id_ref)
        {
            base.RemoveStreamIdRef(m_stream_id_ref);
        }
        public void RemovePriAudioIdRef(int idx)
        {
            base.RemoveStreamIdRef(idx);
        }
        public UInt16 GetPriAudioIdRef(int idx)
        {
            return base.GetStreamIdRef(idx);
        }
        
        public bool IsContained(UInt16 m_stream_id_ref)
        {
            return base.IsContained(m_stream_id_ref);
        }

        public void Clear()
        {
            base.Clear();
        }
    }

    /// <summary>
    /// Same forwarding wrapper as CombInfo_SecAudio_PriAudio, named for secondary audio references
    /// for PiP.
    /// </summary>
    [Serializable()]
    public class CombInfo_SecVideo_SecAudioForPiP : CombInfo
    {
        public CombInfo_SecVideo_SecAudioForPiP()
            : base()
        { }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Properties 
        // 
        //////////////////////////////////////////////////////////////
        public UInt16 Number_of_secondary_audio_ref_entries
        {
            get { return base.Number_of_stream_ref_entries; }
        }

        public ArrayList SecondaryAudioSreamIdRefArray
        {
            get { return base.Stream_id_ref_Array; }
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions
        // 
        //////////////////////////////////////////////////////////////
        public void AddSecAudioIdRefForPiP(UInt16 m_stream_id_ref)
        {
            base.AddStreamIdRef(m_stream_id_ref);
        }
        public void AddSecAudioIdRefForPiP(int idx, UInt16 streamIdRef)
        {
            base.AddStreamIdRef(idx, streamIdRef);
        }
        public void RemoveSecAudioIdRefForPiP(UInt16 m_stream_id_ref)
        {
            base.RemoveStreamIdRef(m_stream_id_ref);
        }
        public void RemoveSecAudioIdRefForPiP(int idx)
        {
            base.RemoveStreamIdRef(idx);
        }
        public UInt16 GetSecAudioIdRefForPiP(int idx)
        {
            return base.GetStreamIdRef(idx);
        }

        public bool IsContained(UInt16 m_stream_id_ref)
        {
            return base.IsContained(m_stream_id_ref);
        }

        public void Clear()
        {
            base.Clear();
        }
    }
    
    /// <summary>
    /// Same forwarding wrapper again, named for PG/TextST references for PiP; its list is separate
    /// from the secondary audio one.
    /// </summary>
    [Serializable()]
    public class CombInfo_SecVideo_PGTextSTForPiP : CombInfo
    {
        public CombInfo_SecVideo_PGTextSTForPiP()
            : base()
        { }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Properties 
        // 
        //////////////////////////////////////////////////////////////
        public UInt16 Number_of_PG_textST_ref_entries_for_PiP
        {
            get { return base.Number_of_stream_ref_entries; }
        }

        public ArrayList PGTextSTIdRefForPiPArray
        {
            get { return base.Stream_id_ref_Array; }
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions
        // 
        //////////////////////////////////////////////////////////////
        public void AddPGTextSTIdRefForPiP(UInt16 m_stream_id_ref)
        {
            base.AddStreamIdRef(m_stream_id_ref);
        }
        public void AddPGTextSTIdRefForPiP(int idx, UInt16 streamIdRef)
        {
            base.AddStreamIdRef(idx, streamIdRef);
        }
        public void RemovePGTextSTIdRefForPiP(UInt16 m_stream_id_ref)
        {
            base.RemoveStreamIdRef(m_stream_id_ref);
        }
        public void RemovePGTextSTIdRefForPiP(int idx)
        {
            base.RemoveStreamIdRef(idx);
        }
        public UInt16 GetPGTextSTIdRefForPiP(int idx)
        {
            return base.GetStreamIdRef(idx);
        }
        
        public bool IsContained(UInt16 m_stream_id_ref)
        {
            return base.IsContained(m_stream_id_ref);
        }

        public void Clear()
        {
            base.Clear();
        }
    }
}
