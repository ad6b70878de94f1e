namespace QuareTor.Common.Interface
{
    public enum BCEventReason
    {
        None = 0,
        Added,
        Removed,
        Changed,
        /// <summary>
        /// Raised on the using side when a reference relationship changes.
        /// </summary>
        RefUpdate, // 参照関係(共有テーブルにおいては、利用している方)が更新
        /// <summary>
        /// An update that undo has taken back; redo turns it into Changed again (RestoreInfo).
        /// </summary>
        Undone
    }
}
