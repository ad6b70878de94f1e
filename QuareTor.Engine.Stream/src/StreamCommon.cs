using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;

namespace QuareTor.Engine.Stream
{
    public class StreamCommon
    {
        public StreamCommon()
        {
        }
        /// <summary>
        /// Records the play item index that a sub play item is synchronized to, together with its
        /// offset from that play item.
        /// </summary>
        public class SubPlayItemSyncInf
        {
            private ushort m_syncPlayItemIdx;
            private uint m_offsetFromSyncfPlayItem;
            public SubPlayItemSyncInf(ushort syncPlayItemIdx, uint offsetFromSyncfPlayItem)
            {
                m_syncPlayItemIdx = syncPlayItemIdx;
                m_offsetFromSyncfPlayItem = offsetFromSyncfPlayItem;
            }
            public ushort SyncPlayItemIdx
            {
                set { m_syncPlayItemIdx = value; }
                get { return m_syncPlayItemIdx; }
            }
            public uint OffsetFromSyncfPlayItem
            {
                set { m_offsetFromSyncfPlayItem = value; }
                get { return m_offsetFromSyncfPlayItem; }
            }
        }

        public static TCFrameMode ConvFrameRate(VideoFrameRate videoRate)
        {
            // Only forwards to ObjectCommonLib, so engine code does not need to reference that
            // library.
            return ObjectCommonLib.ConvFrameRate(videoRate);
        }

        /// <summary>
        /// Gets the stream type of an asset.
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="isSecVideo"></param>
        /// <returns></returns>
        public static ClipStreamType GetStreamType(AbstractAsset asset, bool isSecVideo)
        {
            // A null asset maps to RESERVED instead of throwing.
            if (asset == null) return ClipStreamType.Unknown;
            return ClipInfo.GetStreamType(asset.CodingType, isSecVideo);
        }

        /// <summary>
        /// Checks whether the play item or one of its angles refers to the clip info.
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="clipInfoID"></param>
        /// <returns></returns>
        public static bool HasClipInfoInPlayItem(PlayItem playItem, long clipInfoID)
        {
            // The play item's own clip is tested before its angles. The angle loop runs from 0 up
            // to, but not including, Number_of_angles.
            if (true == playItem.HasClip && playItem.ClipInfoID == clipInfoID)
            {
                return true;
            }

            for (int ni = 0; ni < playItem.Number_of_angles; ni++)
            {
                PlayItem.Angle angle;
                angle = playItem.GetAngle(ni);

                if (true == angle.HasClip && angle.ClipInfoID == clipInfoID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether the sub play item refers to the clip info.
        /// </summary>
        /// <param name="subPlayItem"></param>
        /// <param name="clipInfoID"></param>
        /// <returns></returns>
        public static bool HasClipInfoInSubPlayItem(SubPlayItem subPlayItem, long clipInfoID)
        {
            // The main clip is checked first, then the multi clip entries.
            if (HasClipInfoInSubPlayItemMainClip(subPlayItem, clipInfoID))
            {
                return true;
            }

            if (HasClipInfoInSubPlayItemMultiClipEntries(subPlayItem, clipInfoID))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the main clip of the sub play item is the clip info.
        /// </summary>
        /// <param name="subPlayItem"></param>
        /// <param name="clipInfoID"></param>
        /// <returns></returns>
        public static bool HasClipInfoInSubPlayItemMainClip(SubPlayItem subPlayItem, long clipInfoID)
        {
            if (subPlayItem.ClipInfoID == clipInfoID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether one of the multi clip entries refers to the clip info.
        /// </summary>
        /// <param name="subPlayItem"></param>
        /// <param name="clipInfoID"></param>
        /// <returns></returns>
        public static bool HasClipInfoInSubPlayItemMultiClipEntries(SubPlayItem subPlayItem, long clipInfoID)
        {
            // The loop stops one short of Number_of_Clip_entries, so with 3 clip entries only
            // indexes 0 and 1 are looked up. With 0 or 1 entries the loop does not run.
            for (int ni = 0; ni < subPlayItem.Number_of_Clip_entries - 1; ni++)
            {
                SubPlayItem.MultiClipEntries multiClipEntries;
                multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx(ni);
                if (multiClipEntries.ClipInfoID == clipInfoID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the index of the sub play item in the sub path.
        /// </summary>
        /// <param name="subPath"></param>
        /// <param name="subPlayItemID"></param>
        /// <returns></returns>
        public static int GetSubPlayItemIndex(SubPath subPath, long subPlayItemID)
        {
            // This is a linear search comparing ID.
            for (int ni = 0; ni < subPath.Number_of_SubPlayItems; ni++)
            {
                SubPlayItem subPlayItem;
                subPlayItem = subPath.GetSubPlayItemByIdx(ni);
                if (subPlayItem.ID == subPlayItemID)
                {
                    return ni;
                }
            }
            // 0xFFFF (65535) means "not found". Callers must compare against this value, because
            // it is not a valid index.
            return 0xFFFF;
        }

        /// <summary>
        /// Checks whether the sub play item is the first one synchronized to its play item.
        /// </summary>
        /// <param name="subPath"></param>
        /// <param name="subPlayItem"></param>
        /// <returns></returns>
        public static bool IsFirstSubPlayItemInSyncPlayItem(SubPath subPath, SubPlayItem subPlayItem)
        {
            int subPlayItemIdx;
            SubPlayItem prevSubPlayItem;

            // If the ID is not found, the index is 0xFFFF and the previous item is fetched at
            // 65534. The outcome then depends on what GetSubPlayItemByIdx returns for that index.
            subPlayItemIdx = GetSubPlayItemIndex(subPath, subPlayItem.ID);

            // The first sub play item in the path always counts as the first one for its sync play
            // item.
            if (subPlayItemIdx == 0)
            {
                return true;
            }

            prevSubPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx - 1);

            // A missing previous item is treated as "not first".
            if (prevSubPlayItem == null)
            {
                return false;
            }

            // The sub play item is first only when the item directly before it syncs to a
            // different play item. This assumes sub play items for the same sync play item sit
            // next to each other in the path.
            if (prevSubPlayItem.Sync_PlayItem_id == subPlayItem.Sync_PlayItem_id)
            {
                return false;
            }

            return true;
        }
    }
}
