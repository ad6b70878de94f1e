/*
 * Provides static helpers over untyped ArrayLists whose elements must be IAssetObject: an
 * ascending sort by ID using a private comparer, removal of adjacent duplicate references, and
 * removal of the first item with a given ID. RemoveOverlappedItems only finds duplicates that sit
 * next to each other. Sorting by ID first brings equal references together, so the two calls are
 * meant to be used in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using QuareTor.Common.Interface;

namespace QuareTor.Objects.Asset.GraphAsset
{
    /// <summary>
    /// Objectを、アセットID順にSortをかける
    /// </summary>
    public abstract class SortByAsset
    {
        /// <summary>
        /// アセットIDのSortを実行
        /// </summary>
        /// <param name="bAry"></param>
        public static void SortByAssetID(ArrayList bAry)
        {
            sortByAssetID sort = new sortByAssetID();
            // Sorts the list in place, and every element is cast to IAssetObject during
            // comparison.
            bAry.Sort(sort);
        }

        /// <summary>
        /// 重なったアセットアイテムを削除する
        /// </summary>
        /// <param name="bAry"></param>
        public static void RemoveOverlappedItems(ArrayList bAry)
        {
            // With zero or one element there is nothing to compare. This guard also stops the
            // do-while from reading index 1 of a list that is too short.
            if (bAry.Count < 2)
                return;

            int i = 1;
            do
            {
                // The == here compares object references, not IDs. After a removal, i is not
                // advanced, so a whole run collapses; for example [A, A, A, B] becomes [A, B].
                if (bAry[i - 1] == bAry[i])
                {
                    bAry.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            } while (i < bAry.Count);
        }

        /// <summary>
        /// IDを元に、Itemを削除する。
        /// </summary>
        /// <param name="lID"></param>
        /// <param name="bAry"></param>
        /// <returns></returns>
        public static bool RemoveItemByAssetID(long lID, ArrayList bAry)
        {
            // Only the first element with a matching ID is removed, and true is returned at once.
            // The list is scanned in order without assuming that it is sorted.
            for (int i = 0; i < bAry.Count; i++)
            {
                if (((IAssetObject)bAry[i]).ID == lID)
                {
                    bAry.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        private class sortByAssetID : System.Collections.IComparer
        {		
            int System.Collections.IComparer.Compare(object x, object y)
            {
                IAssetObject first = (IAssetObject)x;
                IAssetObject second = (IAssetObject)y;

                // Returns 1, -1 or 0 from direct comparisons, which gives ascending order by ID.
                if (first.ID > second.ID)
                {
                    return 1;
                }
                else if (first.ID < second.ID)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
