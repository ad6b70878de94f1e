/*
 * Extends PlayItemStreamInf with a list of primary audio stream id references held in a
 * CombInfo_SecAudio_PriAudio, and forwards add, remove, lookup, contains and clear calls to it.
 * RefreshPriAudioIdRefInCombInfoPriAudio shifts stored references at or above an inserted id up by
 * one, or those above a removed id down by one.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class PlayItemStreamInf_SecAudio : PlayItemStreamInf
    {
        //////////////////////////////////////////////////////////////
        // 
        //  Constructor
        // 
        //////////////////////////////////////////////////////////////
        public PlayItemStreamInf_SecAudio(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry)
            : base(parentID, streamParentClipId, streamObjectType, streamId, streamEntry)
        {
            // Starts with an empty list, so the forwarding methods can be called immediately.
            m_combInfoPriAudio = new CombInfo_SecAudio_PriAudio();
        }

        public PlayItemStreamInf_SecAudio(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry, CombInfo_SecAudio_PriAudio combInfoPriAudio)
            : base(parentID, streamParentClipId, streamObjectType, streamId, streamEntry)
        {
            // Stores the caller's object itself, so changes made through this instance show up for
            // anyone else holding the same CombInfo. Passing null makes every forwarding member
            // throw NullReferenceException.
            m_combInfoPriAudio = combInfoPriAudio;
        }
        //////////////////////////////////////////////////////////////
        // 
        //  Properties
        // 
        //////////////////////////////////////////////////////////////

        public CombInfo_SecAudio_PriAudio CombInfoPriAudio
        {
            get { return m_combInfoPriAudio; }
            set { m_combInfoPriAudio = value; }
        }

        public UInt16 Number_of_CombInfoPriAudio
        {
            get
            {
                return m_combInfoPriAudio.Number_of_primary_audio_ref_entries;
            }
        }
        
        private CombInfo_SecAudio_PriAudio m_combInfoPriAudio;

        //////////////////////////////////////////////////////////////
        // 
        //  Public CombInfo Functions
        // 
        //////////////////////////////////////////////////////////////
        public void AddPriAudioIdRefToCombInfoPriAudio(UInt16 streamIdRef)
        {
            m_combInfoPriAudio.AddPriAudioIdRef(streamIdRef);
        }
        public void AddPriAudioIdRefToCombInfoPriAudio(int idx, UInt16 streamIdRef)
        {
            m_combInfoPriAudio.AddPriAudioIdRef(idx, streamIdRef);
        }
        public void RemovePriAudioIdRefFromCombInfoPriAudio(UInt16 streamIdRef)
        {
            m_combInfoPriAudio.RemovePriAudioIdRef(streamIdRef);
        }
        public void RemovePriAudioIdRefFromCombInfoPriAudio(int idx)
        {
            m_combInfoPriAudio.RemovePriAudioIdRef(idx);
        }
        public UInt16 GetPriAudioIdRefFromCombInfoPriAudio(int idx)
        {
            return m_combInfoPriAudio.GetPriAudioIdRef(idx);
        }
    
        public void RefreshPriAudioIdRefInCombInfoPriAudio(UInt16 targetStreamIdRef, bool isAdded)
        {
            // Worked example with references [1, 3, 5]: isAdded with target 3 gives [1, 4, 6],
            // because 3 <= 3 and 3 <= 5. Removal with target 3 gives [1, 3, 4], since only values
            // strictly greater shift down and an entry equal to the target is left in place.
            for (int i = 0; i < this.Number_of_CombInfoPriAudio; i++)
            {
                UInt16 tempStreamIdRef = this.GetPriAudioIdRefFromCombInfoPriAudio(i);
                if (isAdded)
                {
                    if (targetStreamIdRef <= tempStreamIdRef)
                    {
                        tempStreamIdRef++;
                        // Removing at i and inserting at i replaces the value without changing
                        // order or count, so the loop index and bound stay valid. The index
                        // overload is needed because it accepts duplicates. With [3, 4] and target
                        // 3, the value overload would skip the new 4 while the old 4 is still
                        // stored, losing an entry; the index overload gives [4, 4] and then [4,
                        // 5].
                        this.RemovePriAudioIdRefFromCombInfoPriAudio(i);
                        this.AddPriAudioIdRefToCombInfoPriAudio(i, tempStreamIdRef);
                    }
                }
                else
                {
                    if (targetStreamIdRef < tempStreamIdRef)
                    {
                        tempStreamIdRef--;
                        this.RemovePriAudioIdRefFromCombInfoPriAudio(i);
                        this.AddPriAudioIdRefToCombInfoPriAudio(i, tempStreamIdRef);
                    }
                }
            }
        }
    
        public bool IsPriAudioIdRefContained(UInt16 streamIdRef)
        {
            return m_combInfoPriAudio.IsContained(streamIdRef);
        }

        public void ClearPriAudioIdRef()
        {
            m_combInfoPriAudio.Clear();
        }
    }
}
