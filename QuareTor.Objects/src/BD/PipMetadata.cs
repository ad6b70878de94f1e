/*
 * Holds picture-in-picture metadata as a two-level collection. The outer level is a list of block
 * headers keyed by a play item index and a secondary video stream index. Each header holds a list
 * of block data entries keyed by a time stamp. Each add method first looks the key up with the
 * matching Get method and does nothing if it is found; otherwise it appends and re-sorts the whole
 * ArrayList with a nested IComparer, so position-based reads come back in key order. Remove
 * methods also look the key up first, then find the object itself with IndexOf before removing it.
 * Duplicates on add and missing keys on remove both still report Success.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Resource;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class PipMetadata : ExtensionData
    {
        /// <summary>
        /// Starts with an empty header list. Identity and object type are handled by the
        /// ExtensionData base constructor.
        /// </summary>
        public PipMetadata(long objId) :
            base(objId, ObjectType.PipMetadata)
        {
            m_pipBlockHeaderArray = new ArrayList();
        }

        #region Public property for PiP Metadata body

        /// <summary>
        /// The list count is cast to UInt16, so a count above 65535 would wrap; for example, 65536
        /// entries would read as 0.
        /// </summary>
        public UInt16 NumOfPiPBlockHeaderEntries
        {
            get { return (UInt16)m_pipBlockHeaderArray.Count; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// This overload always returns Success, whether it adds a header or finds the key already
        /// present. Because GetPiPInfo treats -1 as "not found", a key containing -1 is added
        /// without a duplicate check.
        /// </summary>
        public AuthAppResult AddPiPRef(int playItemIdx, int secondaryVideoIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            PipBlockHeader pipHeader = GetPiPInfo(playItemIdx, secondaryVideoIdx);
            if (null != pipHeader)
            {   // Already exist
                return result;
            }

            pipHeader = new PipBlockHeader(playItemIdx, secondaryVideoIdx);
            m_pipBlockHeaderArray.Add(pipHeader);

            // The whole list is re-sorted after every append, which keeps GetPiPInfoByIdx in key
            // order. For example, adding (2,1), then (1,5), then (1,3) leaves the order (1,3),
            // (1,5), (2,1).
            m_pipBlockHeaderArray.Sort(new PipBlockHeaderListKey());

            return result;
        }

        /// <summary>
        /// Adds the caller's own object, not a copy, so later changes to its keys through the
        /// property setters are not re-sorted or checked for duplicates.
        /// </summary>
        public AuthAppResult AddPiPRef(PipBlockHeader pipHeader)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // The duplicate check compares only the two key values. If another header already has
            // the same pair, the passed object is dropped silently.
            if (null != GetPiPInfo(pipHeader.RefToPlayItemId, pipHeader.RefToSecVideoStreamId))
            {   // Already exist
                return result;
            }

            m_pipBlockHeaderArray.Add(pipHeader);

            m_pipBlockHeaderArray.Sort(new PipBlockHeaderListKey());

            return result;
        }

        /// <summary>
        /// Returns Error only if the header found by key cannot then be located in the list, or if
        /// the removal throws; a missing key is Success.
        /// </summary>
        public AuthAppResult RemovePiPRef(int playItemIdx, int secondaryVideoIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            PipBlockHeader pipHeader = GetPiPInfo(playItemIdx, secondaryVideoIdx);
            if (null == pipHeader)
            {   // Not exist
                return result;
            }

            // IndexOf uses Equals, and PipBlockHeader does not override it, so this finds the
            // exact object that GetPiPInfo returned.
            int iIdx = m_pipBlockHeaderArray.IndexOf(pipHeader);
            if (-1 == iIdx)
            {   // Coding error
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            else
            {
                // Any exception from RemoveAt is caught and reported through the result code
                // instead of being thrown to the caller.
                try
                {
                    m_pipBlockHeaderArray.RemoveAt(iIdx);
                }
                catch
                {   // A know exception
                    result.Code = AuthAppResultCode.Error;
                }
            }
            return result;
        }

        /// <summary>
        /// The key lookup and the IndexOf search are separate steps. If the passed object is a
        /// different instance carrying an existing key, the key is found but IndexOf returns -1,
        /// and the result is Error.
        /// </summary>
        public AuthAppResult RemovePiPRef(PipBlockHeader pipHeader)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (null == GetPiPInfo(pipHeader.RefToPlayItemId, pipHeader.RefToSecVideoStreamId))
            {   // Not exist
                return result;
            }

            int idx = m_pipBlockHeaderArray.IndexOf(pipHeader);
            if (-1 == idx)
            {   // Coding error
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            else
            {
                try
                {
                    m_pipBlockHeaderArray.RemoveAt(idx);
                }
                catch
                {   // A know exception
                    result.Code = AuthAppResultCode.Error;
                }
            }
            return result;
        }

        /// <summary>
        /// A linear scan that returns the first header matching both indices, or null.
        /// </summary>
        public PipBlockHeader GetPiPInfo(int playItemIdx, int secondaryVideoIdx)
        {
            PipBlockHeader pipHeader = null;
            // If either index is -1, the method returns null without scanning the list.
            if ((-1 == playItemIdx) || (-1 == secondaryVideoIdx))
            {
                return pipHeader;
            }

            foreach (PipBlockHeader header in m_pipBlockHeaderArray)
            {
                if ((playItemIdx == header.RefToPlayItemId)
                    && (secondaryVideoIdx == header.RefToSecVideoStreamId))
                {
                    pipHeader = header;
                    break;
                }
            }
            return pipHeader;
        }

        /// <summary>
        /// Reads by position in the sorted list, so index 0 is the header with the smallest play
        /// item index, and then the smallest stream index. Out-of-range indices return null instead
        /// of throwing.
        /// </summary>
        public PipBlockHeader GetPiPInfoByIdx(int idx)
        {
            if (0 > idx)
            {
                return null;
            }
            else if (NumOfPiPBlockHeaderEntries <= idx)
            {
                return null;
            }
            return (PipBlockHeader)m_pipBlockHeaderArray[idx];
        }

        #endregion

        #region internal class helper

        /// <summary>
        /// A Sorted List is used to store a list of PipBlockHeader.
        /// This helper is used in sorting PipMetadata.PipBlockHeader sorted list.
        /// </summary>
        /// <remarks>
        /// The list is sorted by:
        ///     1. PipMetadata.PipBlockHeader.RefToPlayItemId
        ///     2. PipMetadata.PipBlockHeader.RefToSecVideoStreamId
        /// </remarks>
        private class PipBlockHeaderListKey : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Orders first by RefToPlayItemId, then by RefToSecVideoStreamId. Equal pairs compare
            /// as 0, so the sort order between them is not fixed.
            /// </summary>
            public int Compare(object x, object y)
            {
                if ((x is PipBlockHeader) && (y is PipBlockHeader))
                {
                    int xPlayItemId = ((PipBlockHeader)x).RefToPlayItemId;
                    int yPlayItemId = ((PipBlockHeader)y).RefToPlayItemId;
                    if (xPlayItemId < yPlayItemId)
                    {
                        return -1;
                    }
                    else if (xPlayItemId > yPlayItemId)
                    {
                        return 1;
                    }
                    else if (xPlayItemId == yPlayItemId)
                    {
                        // This branch is reached only when the play item indices are equal, so the
                        // secondary stream index breaks the tie.
                        int xSecIdx = ((PipBlockHeader)x).RefToSecVideoStreamId;
                        int ySecIdx = ((PipBlockHeader)y).RefToSecVideoStreamId;
                        if (xSecIdx < ySecIdx)
                        {
                            return -1;
                        }
                        else if (xSecIdx > ySecIdx)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                // The throw is reached only when either argument is not a PipBlockHeader. Its
                // message is read from the resource key shown.
                throw new ArgumentException(MessageResourceAccessor
                    .GetMessage(@"InvalidSortedKey_ObjectIsNotPiPBlockHeaderKey"));
            }

            #endregion
        }

        /// <summary>
        /// One header per play item and secondary stream pair. It owns a list of time-stamped
        /// composition entries, kept sorted by the add methods.
        /// </summary>
        [Serializable()]
        public class PipBlockHeader
        {
            /// <summary>
            /// Defaults are a Reserved timeline type, luma key and trick play off, a luma upper
            /// limit of 0, and no data entries.
            /// </summary>
            public PipBlockHeader(int PlayItemIdx, int SecondaryVideoIdx)
            {
                m_refToPlayItemId = PlayItemIdx;
                m_refToSecondaryVideoStreamId = SecondaryVideoIdx;
                m_pipTimelineType = PipTimelineType.Reserved;
                m_isLumaKey = false;
                m_trickPlayingFlag = false;
                m_upperLimitLumaKey = 0;
                m_pipBlockDataArray = new ArrayList();
            }

            #region Public property for PiP Block Header

            /// <summary>
            /// Changing this after the header is in a PipMetadata list does not re-sort the list or
            /// check for a duplicate key.
            /// </summary>
            public int RefToPlayItemId
            {
                get { return m_refToPlayItemId; }
                set { m_refToPlayItemId = value; }
            }

            /// <summary>
            /// Like RefToPlayItemId, setting this afterwards leaves the outer list's order and
            /// uniqueness unchecked.
            /// </summary>
            public int RefToSecVideoStreamId
            {
                get { return m_refToSecondaryVideoStreamId; }
                set { m_refToSecondaryVideoStreamId = value; }
            }


            public PipTimelineType PipTimelineType
            {
                get { return m_pipTimelineType; }
                set { m_pipTimelineType = value; }
            }

            public bool IsLumaKey
            {
                get { return m_isLumaKey; }
                set { m_isLumaKey = value; }
            }

            public bool TrickPlayingFlag
            {
                get { return m_trickPlayingFlag; }
                set { m_trickPlayingFlag = value; }
            }


            public byte UpperLimitLumaKey
            {
                get { return m_upperLimitLumaKey; }
                set { m_upperLimitLumaKey = value; }
            }

            /// <summary>
            /// The same UInt16 cast as the outer count, so more than 65535 entries would wrap.
            /// </summary>
            public UInt16 NumOfPiPBlockDataEntries
            {
                get { return (UInt16)m_pipBlockDataArray.Count; }
            }

            #endregion

            #region Public Method

            /// <summary>
            /// Always returns Success. An existing time stamp is left untouched, including its
            /// position and scale.
            /// </summary>
            public AuthAppResult AddPiPTimeStamp(uint timeStamp)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

                PipBlockData pipData = GetPiPComposition(timeStamp);
                if (null != pipData)
                {   // Already exist
                    return result;
                }

                pipData = new PipBlockData(timeStamp);
                m_pipBlockDataArray.Add(pipData);

                // Re-sorted by time stamp after each append, so GetPiPCompositionByIdx(0) returns
                // the earliest entry.
                m_pipBlockDataArray.Sort(new PipBlockDataListKey());

                return result;
            }

            /// <summary>
            /// Stores the caller's object. If an entry with the same time stamp already exists,
            /// this one is discarded and the existing entry is kept.
            /// </summary>
            public AuthAppResult AddPiPTimeStamp(PipBlockData pipData)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

                if (null != GetPiPComposition(pipData.PiPTimeStamp))
                {   // Already exist
                    return result;
                }

                m_pipBlockDataArray.Add(pipData);

                m_pipBlockDataArray.Sort(new PipBlockDataListKey());

                return result;
            }

            /// <summary>
            /// Same steps as the header removal: look up by time stamp, find the object with
            /// IndexOf, then remove it, turning a failed find or an exception into Error.
            /// </summary>
            public AuthAppResult RemovePiPTimeStamp(uint timeStamp)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
                PipBlockData pipData = GetPiPComposition(timeStamp);
                if (null == pipData)
                {   // Not exist
                    return result;
                }

                int idx = m_pipBlockDataArray.IndexOf(pipData);
                if (-1 == idx)
                {   // Coding error
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                else
                {
                    try
                    {
                        m_pipBlockDataArray.RemoveAt(idx);
                    }
                    catch
                    {   // A know exception
                        result.Code = AuthAppResultCode.Error;
                    }
                }
                return result;
            }

            /// <summary>
            /// The found entry and the passed object must be the same instance; an equal time stamp
            /// on a different object gives Error.
            /// </summary>
            public AuthAppResult RemovePiPTimeStamp(PipBlockData pipData)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
                if (null == GetPiPComposition(pipData.PiPTimeStamp))
                {   // Not exist
                    return result;
                }

                int idx = m_pipBlockDataArray.IndexOf(pipData);
                if (-1 == idx)
                {   // Coding error
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                else
                {
                    try
                    {
                        m_pipBlockDataArray.RemoveAt(idx);
                    }
                    catch
                    {   // A know exception
                        result.Code = AuthAppResultCode.Error;
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns the first entry whose time stamp matches exactly, or null. Unlike
            /// GetPiPInfo, it has no sentinel value, so every uint value is searched.
            /// </summary>
            public PipBlockData GetPiPComposition(uint timeStamp)
            {
                PipBlockData pipData = null;
                foreach (PipBlockData data in m_pipBlockDataArray)
                {
                    if (timeStamp == data.PiPTimeStamp)
                    {
                        pipData = data;
                        break;
                    }
                }
                return pipData;
            }

            /// <summary>
            /// Position-based read over the time-sorted list. Negative or too-large indices give
            /// null.
            /// </summary>
            public PipBlockData GetPiPCompositionByIdx(int idx)
            {
                if (0 > idx)
                {
                    return null;
                }
                else if (NumOfPiPBlockDataEntries <= idx)
                {
                    return null;
                }
                return (PipBlockData)m_pipBlockDataArray[idx];
            }

            #endregion

            #region Internal Class

            /// <summary>
            /// A Sorted List is used to store a list of PiPComposition.
            /// This helper is used to sort PipMetadata.PipBlockHeader.PipBlockData sorted list.
            /// </summary>
            /// <remarks>
            /// The list is soreted by:
            ///     1. PipMetadata.PipBlockHeader.PipBlockData.PiPTimeStamp
            /// </remarks>
            private class PipBlockDataListKey : IComparer
            {
                #region IComparer Members

                /// <summary>
                /// Orders by PiPTimeStamp alone, using unsigned comparison. For example, 100 sorts
                /// before 4000000000.
                /// </summary>
                public int Compare(object x, object y)
                {
                    if ((x is PipBlockData) && (y is PipBlockData))
                    {
                        uint xTimeStamp = ((PipBlockData)x).PiPTimeStamp;
                        uint yTimeStamp = ((PipBlockData)y).PiPTimeStamp;
                        if (xTimeStamp < yTimeStamp)
                        {
                            return -1;
                        }
                        else if (xTimeStamp > yTimeStamp)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    // Thrown only for arguments that are not PipBlockData. Equal time stamps
                    // return 0 above and never get here.
                    throw new ArgumentException(MessageResourceAccessor
                        .GetMessage(@"InvalidSortedkey_ObjectIsNotPiPBlockDataKey"));
                }

                #endregion
            }

            [Serializable()]
            public class PipBlockData
            {
                /// <summary>
                /// New entries start at position 0,0 with NoScaling, and only the time stamp is
                /// set.
                /// </summary>
                public PipBlockData(uint timeStamp)
                {
                    m_pipTimeStamp = timeStamp;
                    m_pipHorizontalPosition = 0;
                    m_pipVerticalPosition = 0;
                    m_pipScaleType = PipScaleType.NoScaling;
                }

                #region Public property for PiP Composition

                /// <summary>
                /// Setting this on an entry already in a header's list does not re-sort it, and can
                /// create two entries with the same time stamp.
                /// </summary>
                public uint PiPTimeStamp
                {
                    get { return m_pipTimeStamp; }
                    set { m_pipTimeStamp = value; }
                }

                public UInt16 PiPHorizontalPosition
                {
                    get { return m_pipHorizontalPosition; }
                    set { m_pipHorizontalPosition = value; }
                }

                public UInt16 PiPVerticalPosition
                {
                    get { return m_pipVerticalPosition; }
                    set { m_pipVerticalPosition = value; }
                }


                public PipScaleType PiPScaleType
                {
                    get { return m_pipScaleType; }
                    set { m_pipScaleType = value; }
                }

                #endregion

                private uint m_pipTimeStamp;
                private UInt16 m_pipHorizontalPosition;
                private UInt16 m_pipVerticalPosition;
                private PipScaleType m_pipScaleType;
            }

            #endregion

            private int m_refToPlayItemId;
            private int m_refToSecondaryVideoStreamId;
            private PipTimelineType m_pipTimelineType;
            private bool m_isLumaKey;
            private bool m_trickPlayingFlag;
            private byte m_upperLimitLumaKey;
            /// <summary>
            /// Holds only PipBlockData objects, which the add methods keep in ascending time-stamp
            /// order.
            /// </summary>
            private ArrayList m_pipBlockDataArray;
        }

        #endregion

        /// <summary>
        /// Holds only PipBlockHeader objects, which the add methods keep in ascending order of play
        /// item index, then stream index.
        /// </summary>
        private ArrayList m_pipBlockHeaderArray;

    }
}
