/*
 * Keeps an ordered list of down-mix coefficient entries for a DownMixCoefficient extension object.
 * An entry can be reached by its position in the list through the int overloads, or by its
 * RefToStreamIndex through the byte overloads. Each mutator returns an AuthAppResult that starts
 * as Error and becomes Success only when the change is made. A new CoefficientEntry starts with
 * eight per-channel CoefficientInfo values. Updates copy values into the stored entry rather than
 * replacing the entry object.
 */
using System;
using System.Collections.Generic;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;

namespace QuareTor.Objects.BD
{
    [Serializable]
    public class DownMixCoefficient : ExtensionData
    {
        //	DownMixCoefficientEntry<CoreInformationファイルの格納順にデータを保持>
        private System.Collections.ArrayList m_coefficientEntryArray;

        public DownMixCoefficient( long objId ) 
           : base( objId, ObjectType.DownMixCoefficient )
        {
            this.m_coefficientEntryArray = new System.Collections.ArrayList();
        }

		public ushort NumOfCoefficientEntries
		{
			// The count is cast to ushort, which wraps if there are more than 65535 entries.
			get{ return (ushort)this.m_coefficientEntryArray.Count;}
		}

        /// <summary>
        /// Looks up by list position. An index at or past the count gives null rather than
        /// throwing. An int literal argument selects this overload, so searching by stream index
        /// needs a byte-typed argument.
        /// </summary>
        public CoefficientEntry GetCoefficientEntry(int entryIdx)
        {
            CoefficientEntry result = null;

            if (entryIdx < this.m_coefficientEntryArray.Count)
            {
                result = (CoefficientEntry)this.m_coefficientEntryArray[entryIdx];
            }

            return result;
        }

		/// <summary>
		/// A linear search that returns the first entry whose RefToStreamIndex matches, or null if
		/// none does.
		/// </summary>
		public CoefficientEntry GetCoefficientEntry(byte refStreamIdx)
		{
            CoefficientEntry result = null;

			foreach (CoefficientEntry entry in this.m_coefficientEntryArray)
            {
                if (entry.RefToStreamIndex == refStreamIdx)
                {
                    result = entry;
                    break;
                }
            }

            return result;
		}

		public AuthAppResult AddCoefficientEntry(CoefficientEntry entry)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Appends without checking whether an entry with the same RefToStreamIndex already
			// exists, so a later byte lookup finds only the earlier one.
			this.m_coefficientEntryArray.Add(entry);
            result.Code = AuthAppResultCode.Success;

            return result;
		}

		public AuthAppResult AddCoefficientEntry(int entryIdx, CoefficientEntry entry)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // An index equal to the count appends. For example, with 3 entries an index of 3
            // appends, while 4 returns Error.
            if (entryIdx <= this.m_coefficientEntryArray.Count)
            {
                this.m_coefficientEntryArray.Insert(entryIdx, entry);

                result.Code = AuthAppResultCode.Success;
            }

            return result;
		}

        public AuthAppResult RemoveCoefficientEntry(int entryIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (entryIdx < (m_coefficientEntryArray.Count))
            {
                this.m_coefficientEntryArray.RemoveAt(entryIdx);

                result.Code = AuthAppResultCode.Success;
            }

            return result;
        }

		public AuthAppResult RemoveCoefficientEntry(byte refStreamIdx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            foreach (CoefficientEntry entry in this.m_coefficientEntryArray)
            {
                if (entry.RefToStreamIndex == refStreamIdx)
                {
                    // Breaking straight after Remove is required, because continuing the foreach
                    // over a modified ArrayList throws on the next step. Only the first match is
                    // removed.
                    this.m_coefficientEntryArray.Remove(entry);

                    result.Code = AuthAppResultCode.Success;
                    break;
                }
            }

            return result;
		}

		public AuthAppResult UpdateCoefficientEntry(int entryIdx, CoefficientEntry entry)
		{			
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// The stored entry object is kept and its EntryInfo items are overwritten one by one,
			// so its RefToStreamIndex does not change. If the new entry has fewer items, the index
			// error is caught and Error is returned, but the items already copied stay copied.
			// Extra items in the new entry are ignored.
			if(entryIdx < this.m_coefficientEntryArray.Count)
			{
                CoefficientEntry oldEntry = (CoefficientEntry)m_coefficientEntryArray[entryIdx];
				try
				{
				    for(int i =0 ;i < oldEntry.EntryInfo.Count; i++)
					{
						oldEntry.EntryInfo[i] = entry.EntryInfo[i];
					}
				}
				catch
				{
					return result;
				}
                result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		public AuthAppResult UpdateCoefficientEntry( CoefficientEntry entry)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error); 
			
			foreach (CoefficientEntry oldEntry in this.m_coefficientEntryArray)
			{
				// Matches on RefToStreamIndex and updates only the first match, with the same
				// item-by-item copy and partial-failure behavior as the index overload.
				if(oldEntry.RefToStreamIndex == entry.RefToStreamIndex)
				{
					try
					{
						for(int i=0 ;i < oldEntry.EntryInfo.Count; i++)
						{
							oldEntry.EntryInfo[i] = entry.EntryInfo[i];
						}
					}
					catch
					{
						return result; 
					}
					
					result.Code = AuthAppResultCode.Success;
					break;
				}
			}

			return result; 

		}

        [Serializable]
        public class CoefficientEntry
        {
            /// <summary>
            /// Creates one CoefficientInfo for each of eight channels, each non-inverted on both
            /// sides with both coefficients set to 255.
            /// </summary>
            public CoefficientEntry()
            {
                this.m_entryInfoArray = new System.Collections.ArrayList();

                // LPCM max channel number on SD-ROM is 8
                for (int i = 0; i < 8; i++)
                {
                    CoefficientInfo info = new CoefficientInfo();

                    info.mixPhaseLeft = InputSignalType.Noninverted;
                    info.mixPhaseRight = InputSignalType.Noninverted;

                    info.downMixCoefficientLeft = 255;
                    info.downMixCoefficientRight = 255;

                    this.m_entryInfoArray.Add(info);
                }

            }

            [Serializable]
            public struct CoefficientInfo
            {
                public InputSignalType mixPhaseLeft;		// non-inverted or inverted
                public InputSignalType mixPhaseRight;		// non-inverted or inverted
                public byte downMixCoefficientLeft;
                public byte downMixCoefficientRight;
            }

            private const int LPCM_CH_NUM = 8; 
            private byte m_refToStreamIndex;
            private System.Collections.ArrayList m_entryInfoArray;

            private const byte DOWN_MIX_COEFF_DEFAUT_VALUE = 255; 

            public byte RefToStreamIndex
            {
                get { return this.m_refToStreamIndex;}
                set { this.m_refToStreamIndex = value;}
            }

            /// <summary>
            /// The setter replaces the list as a whole, so its length can differ from eight. The
            /// Update methods copy only as many items as the stored list holds.
            /// </summary>
            public System.Collections.ArrayList EntryInfo
            {
                get { return this.m_entryInfoArray; }
                set { this.m_entryInfoArray = value; }
            }


        }
    }
}
