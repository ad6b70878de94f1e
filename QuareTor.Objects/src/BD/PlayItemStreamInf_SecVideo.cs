/*
 * Extends PlayItemStreamInf with two independent lists of stream id references, one of secondary
 * audio references and one of PG/TextST references, each held in its own CombInfo wrapper. Every
 * public member forwards to one of the two wrappers, so changes to one list never touch the other.
 * The two Refresh methods renumber their own list after an insertion or removal at a given id,
 * shifting entries by one in place, just as PlayItemStreamInf_SecAudio does for primary audio.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class PlayItemStreamInf_SecVideo : PlayItemStreamInf
    {
        //////////////////////////////////////////////////////////////
        // 
        //  Constructor
        // 
        //////////////////////////////////////////////////////////////
        public PlayItemStreamInf_SecVideo(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry)
            : base(parentID, streamParentClipId, streamObjectType, streamId, streamEntry)
        {
            // Both lists start empty and are not shared with any other object.
            m_combInfoPiPAudio = new CombInfo_SecVideo_SecAudioForPiP();
            m_combInfoPiPTextST = new CombInfo_SecVideo_PGTextSTForPiP();
        }

        public PlayItemStreamInf_SecVideo(long parentID, long streamParentClipId, ObjectType streamObjectType, long streamId, StreamEntry streamEntry, CombInfo_SecVideo_SecAudioForPiP combInfoPiPAudio, CombInfo_SecVideo_PGTextSTForPiP combInfoPiPTextST)
            : base(parentID, streamParentClipId, streamObjectType, streamId, streamEntry)
        {
            // Keeps the caller's objects by reference. A null argument leaves that list unusable,
            // and its forwarding members and count property then throw NullReferenceException.
            m_combInfoPiPAudio = combInfoPiPAudio;
            m_combInfoPiPTextST = combInfoPiPTextST;
        }

        //////////////////////////////////////////////////////////////
        // 
        //  Properties
        // 
        //////////////////////////////////////////////////////////////

        public CombInfo_SecVideo_SecAudioForPiP CombInfoCombInfoPiPAudio
        {
            get { return m_combInfoPiPAudio; }
            set { m_combInfoPiPAudio = value; }
        }
        public CombInfo_SecVideo_PGTextSTForPiP CombInfoPiPTextST
        {
            get { return m_combInfoPiPTextST; }
            set { m_combInfoPiPTextST = value; }
        }
        /// <summary>
        /// Read on every pass of the secondary audio refresh loop, so it always reflects the
        /// current list length.
        /// </summary>
        public UInt16 Number_of_CombInfoSecAudio
        {
            get
            {
                return m_combInfoPiPAudio.Number_of_secondary_audio_ref_entries;
            }
        }
        public UInt16 Number_of_CombInfoPGTextST
        {
            get
            {
                return m_combInfoPiPTextST.Number_of_PG_textST_ref_entries_for_PiP;
            }
        }
        
        private CombInfo_SecVideo_SecAudioForPiP m_combInfoPiPAudio;
        private CombInfo_SecVideo_PGTextSTForPiP m_combInfoPiPTextST;

        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions Secondary Audio About PiP
        // 
        //////////////////////////////////////////////////////////////
        public void AddSecAudioIdRefToCombInfoPiPAudio(UInt16 streamIdRef)
        {
            // Adds by value, so a reference already in the secondary audio list is not added
            // again.
            m_combInfoPiPAudio.AddSecAudioIdRefForPiP(streamIdRef);
        }
        public void AddSecAudioIdRefToCombInfoPiPAudio(int idx, UInt16 streamIdRef)
        {
            m_combInfoPiPAudio.AddSecAudioIdRefForPiP(idx, streamIdRef);
        }
        public void RemoveSecAudioIdRefFromCombInfoPiPAudio(UInt16 streamIdRef)
        {
            m_combInfoPiPAudio.RemoveSecAudioIdRefForPiP(streamIdRef);
        }
        public void RemoveSecAudioIdRefFromCombInfoPiPAudio(int idx)
        {
            m_combInfoPiPAudio.RemoveSecAudioIdRefForPiP(idx);
        }
        public UInt16 GetSecAudioIdRefFromCombInfoPiPAudio(int idx)
        {
            return m_combInfoPiPAudio.GetSecAudioIdRefForPiP(idx);
        }
        public void RefreshSecAudioIdRefInCombInfoPiPAudio(UInt16 targetStreamIdRef, bool isAdded)
        {
            // Worked example with references [2, 4]: isAdded with target 1 gives [3, 5], and
            // removal with target 3 gives [2, 3]. Removal with target 4 leaves [2, 4], because
            // only values strictly above the target shift down.
            for (int i = 0; i < this.Number_of_CombInfoSecAudio; i++)
            {
                UInt16 tempStreamIdRef = this.GetSecAudioIdRefFromCombInfoPiPAudio(i);
                if (isAdded)
                {
                    if (targetStreamIdRef <= tempStreamIdRef)
                    {
                        tempStreamIdRef++;
                        // The remove-then-insert at the same index keeps order and count
                        // unchanged. The index insert is needed because it accepts duplicates:
                        // shifting [2, 3] up from target 2, the value overload would skip the new
                        // 3 while the old 3 is still stored, shrinking the list.
                        this.RemoveSecAudioIdRefFromCombInfoPiPAudio(i);
                        this.AddSecAudioIdRefToCombInfoPiPAudio(i, tempStreamIdRef);
                    }
                }
                else
                {
                    if (targetStreamIdRef < tempStreamIdRef)
                    {
                        tempStreamIdRef--;
                        this.RemoveSecAudioIdRefFromCombInfoPiPAudio(i);
                        this.AddSecAudioIdRefToCombInfoPiPAudio(i, tempStreamIdRef);
                    }
                }
            }
        }
        public bool IsSecAudioIdRefContained(UInt16 streamIdRef)
        {
            return m_combInfoPiPAudio.IsContained(streamIdRef);
        }

        public void ClearSecAudioIdRef()
        {
            m_combInfoPiPAudio.Clear();
        }
        //////////////////////////////////////////////////////////////
        // 
        //  Public Functions Graphics or TextST About PiP
        // 
        //////////////////////////////////////////////////////////////
        public void AddPGTextSTIdRefForPiP(UInt16 streamIdRef)
        {
            m_combInfoPiPTextST.AddPGTextSTIdRefForPiP(streamIdRef);
        }
        public void AddPGTextSTIdRefForPiP(int idx, UInt16 streamIdRef)
        {
            m_combInfoPiPTextST.AddPGTextSTIdRefForPiP(idx, streamIdRef);
        }
        public void RemovePGTextSTIdRefForPiP(UInt16 streamIdRef)
        {
            // Removes only the first equal entry, if there is one.
            m_combInfoPiPTextST.RemovePGTextSTIdRefForPiP(streamIdRef);
        }
        public void RemovePGTextSTIdRefForPiP(int idx)
        {
            m_combInfoPiPTextST.RemovePGTextSTIdRefForPiP(idx);
        }
        public UInt16 GetPGTextSTIdRefForPiP(int idx)
        {
            return m_combInfoPiPTextST.GetPGTextSTIdRefForPiP(idx);
        }

        public void RefreshPGTextSTIdRefInCombInfoPiP(UInt16 targetStreamIdRef, bool isAdded)
        {
            // Same renumbering as the secondary audio refresh, but over the PG/TextST list. With
            // [0, 1], isAdded at target 1 gives [0, 2], while target 0 gives [1, 2].
            for (int i = 0; i < this.Number_of_CombInfoPGTextST; i++)
            {
                UInt16 tempStreamIdRef = this.GetPGTextSTIdRefForPiP(i);
                if (isAdded)
                {
                    if (targetStreamIdRef <= tempStreamIdRef)
                    {
                        tempStreamIdRef++;
                        // Replaced in place at the same index for the same reason as in the
                        // secondary audio loop, so the loop's count check stays correct.
                        this.RemovePGTextSTIdRefForPiP(i);
                        this.AddPGTextSTIdRefForPiP(i, tempStreamIdRef);
                    }
                }
                else
                {
                    if (targetStreamIdRef < tempStreamIdRef)
                    {
                        tempStreamIdRef--;
                        this.RemovePGTextSTIdRefForPiP(i);
                        this.AddPGTextSTIdRefForPiP(i, tempStreamIdRef);
                    }
                }
            }
        }
        public bool IsPGTextSTIdRefContained(UInt16 streamIdRef)
        {
            return m_combInfoPiPTextST.IsContained(streamIdRef);
        }

        public void ClearPGTextSTIdRef()
        {
            m_combInfoPiPTextST.Clear();
        }
    }
}
