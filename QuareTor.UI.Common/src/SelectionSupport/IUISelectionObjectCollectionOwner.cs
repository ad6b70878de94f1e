/*
 * Callbacks that tell an owner a collection item was added, removed or changed, or that the
 * collection was cleared.
 */
using System;

namespace QuareTor.UI.Common.SelectionSupport
{
    /// <summary>
    /// Collection‚ðƒTƒ|[ƒg‚·‚é‚±‚Æ‚Ì‚Å‚«‚é‚à‚Ì
    /// </summary>
    public interface IUISelectionObjectCollectionOwner
    {
        void CollectionAdded(Object value);
        void CollectionRemoved(Object value);
        void CollectionItemChanged(Object value);
        void CollectionCleared();
    }
}
