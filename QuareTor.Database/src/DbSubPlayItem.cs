using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    /// <summary>
    /// DbSubPlayItem部クラス
    /// </summary>
    public class DbSubPlayItem : DbPLSubordinate
    {
        // メンバ変数
        private Boolean isMultiClipEntries;
        /// <summary>
        /// Only 255 is refused, so any value from 0 to 254 is stored; the setter returns false for
        /// 255 and leaves both value and flag untouched.
        /// </summary>
        private byte refToStcId;
        private ulong subPlayItemInTime;
        private ulong subPlayItemOutTime;
        private long syncPlayItemId;
        private ulong syncStartPtsOfPlayItem;
        /// <summary>
        /// Never null after construction, but SetSubClipEntryIdList can replace it with whatever
        /// list the caller passes, including null.
        /// </summary>
        private System.Collections.ArrayList subClipEntryIdList;
        private long clipInfoIdRef;
        private byte m_spConnectionCondtion;


        /// <summary>
        /// Each flag starts false and turns true only through its setter, so later stages can tell
        /// a real zero from a field that was never given.
        /// </summary>
        private Boolean isMultiClipEntriesFlg;
        private Boolean refToStcIdFlg;
        private Boolean subPlayItemInTimeFlg;
        private Boolean subPlayItemOutTimeFlg;
        private Boolean syncPlayItemIdFlg;
        private Boolean syncStartPtsOfPlayItemFlg;
        // Flg on means the attribute is set.
        private Boolean clipInfoIdRefFlg;
        private Boolean m_spConnectionCondtionFlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbSubPlayItem()
            : base(16)
        {
            // Created empty here so callers can add IDs at once without a null check.
            subClipEntryIdList = new System.Collections.ArrayList();
            isMultiClipEntriesFlg = false;
            refToStcIdFlg = false;
            subPlayItemInTimeFlg = false;
            subPlayItemOutTimeFlg = false;
            syncPlayItemIdFlg = false;
            syncStartPtsOfPlayItemFlg = false;
            clipInfoIdRefFlg = false;
            m_spConnectionCondtionFlg = false;
        }

        /// <summary>
        /// メンバ値として「Is Multi Clip Entries」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「Is Multi Clip Entries」を返す</returns>
        public Boolean GetIsMultiClipEntries()
        {
            return isMultiClipEntries;
        }

        /// <summary>
        /// メンバ値として「Is Multi Clip Entries」を設定する
        /// </summary>
        /// <param name="isMultiClipEntries">[Inputs]設定値</param>
        public void SetIsMultiClipEntries(Boolean isMultiClipEntries)
        {
            this.isMultiClipEntries = isMultiClipEntries;
            isMultiClipEntriesFlg = true;
        }

        /// <summary>
        /// 「Is Multi Clip Entries Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「Is Multi Clip Entries Flg」</returns>
        public Boolean IsIsMultiClipEntriesFlg()
        {
            return isMultiClipEntriesFlg;
        }

        /// <summary>
        /// メンバ値として「RefToSTC_ID」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「RefToSTC_ID」を返す</returns>
        public byte GetRefToStcId()
        {
            return refToStcId;
        }

        /// <summary>
        /// メンバ値として「RefToSTC_ID」を設定する
        /// </summary>
        /// <param name="refToStcId">[Inputs]設定値</param>
        public bool SetRefToStcId(byte refToStcId)
        {
            // A byte tops out at 255, so this test rejects exactly one value: 255.
            if (refToStcId > 254)
                return false;

            this.refToStcId = refToStcId;
            refToStcIdFlg = true;
            return true;
        }

        /// <summary>
        /// 「RefToSTC_ID Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「RefToSTC_ID Flg」</returns>
        public Boolean IsRefToStcIdFlg()
        {
            return refToStcIdFlg;
        }

        /// <summary>
        /// メンバ値として「SubPlayItemInTime」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「SubPlayItemInTime」を返す</returns>
        public ulong GetSubPlayItemInTime()
        {
            return subPlayItemInTime;
        }

        /// <summary>
        /// メンバ値として「SubPlayItemInTime」を設定する
        /// </summary>
        /// <param name="subPlayItemInTime">[Inputs]設定値</param>
        public void SetSubPlayItemInTime(ulong subPlayItemInTime)
        {
            this.subPlayItemInTime = subPlayItemInTime;
            subPlayItemInTimeFlg = true;
        }

        /// <summary>
        /// 「SubPlayItemInTime Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「SubPlayItemInTime Flg」</returns>
        public Boolean IsSubPlayItemInTimeFlg()
        {
            return subPlayItemInTimeFlg;
        }

        /// <summary>
        /// メンバ値として「SubPlayItemOutTime」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「SubPlayItemOutTime」を返す</returns>
        public ulong GetSubPlayItemOutTime()
        {
            return subPlayItemOutTime;
        }

        /// <summary>
        /// メンバ値として「SubPlayItemOutTime」を設定する
        /// </summary>
        /// <param name="subPlayItemOutTime">[Inputs]設定値</param>
        public void SetSubPlayItemOutTime(ulong subPlayItemOutTime)
        {
            this.subPlayItemOutTime = subPlayItemOutTime;
            subPlayItemOutTimeFlg = true;
        }

        /// <summary>
        /// 「SubPlayItemOutTime Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「SubPlayItemOutTime Flg」</returns>
        public Boolean IsSubPlayItemOutTimeFlg()
        {
            return subPlayItemOutTimeFlg;
        }

        /// <summary>
        /// メンバ値として「Sync_PlayItem_ID」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「Sync_PlayItem_ID」を返す</returns>
        public long GetSyncPlayItemId()
        {
            return syncPlayItemId;
        }

        /// <summary>
        /// メンバ値として「Sync_PlayItem_ID」を設定する
        /// </summary>
        /// <param name="syncPlayItemId">[Inputs]設定値</param>
        public bool SetSyncPlayItemId(long syncPlayItemId)
        {
            // Always returns true; the bool return only mirrors setters that can refuse.
            this.syncPlayItemId = syncPlayItemId;
            syncPlayItemIdFlg = true;
            return true;
        }

        /// <summary>
        /// 「Sync_PlayItem_ID Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「Sync_PlayItem_ID Flg」</returns>
        public Boolean IsSyncPlayItemIdFlg()
        {
            return syncPlayItemIdFlg;
        }

        /// <summary>
        /// メンバ値として「Sync_Start_PTS_of_PlayItem」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「Sync_Start_PTS_of_PlayItem」を返す</returns>
        public ulong GetSyncStartPtsOfPlayItem()
        {
            return syncStartPtsOfPlayItem;
        }

        /// <summary>
        /// メンバ値として「Sync_Start_PTS_of_PlayItem」を設定する
        /// </summary>
        /// <param name="syncStartPtsOfPlayItem">[Inputs]設定値</param>
        public void SetSyncStartPtsOfPlayItem(ulong syncStartPtsOfPlayItem)
        {
            this.syncStartPtsOfPlayItem = syncStartPtsOfPlayItem;
            syncStartPtsOfPlayItemFlg = true;
        }

        /// <summary>
        /// 「Sync_Start_PTS_of_PlayItem Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「Sync_Start_PTS_of_PlayItem Flg」</returns>
        public Boolean IsSyncStartPtsOfPlayItemFlg()
        {
            return syncStartPtsOfPlayItemFlg;
        }

        /// <summary>
        /// SubClipEntryクラスのIDリストを返す
        /// </summary>
        public System.Collections.ArrayList GetSubClipEntryIdList()
        {
            return subClipEntryIdList;
        }

        /// <summary>
        /// SubClipEntryクラスのIDリストを格納
        /// </summary>
        public void SetSubClipEntryIdList(System.Collections.ArrayList subClipEntryIdList)
        {
            // Stores the caller's list itself, not a copy, so later edits by the caller show up
            // here; this list has no flag, so an empty list is the only sign it was never filled.
            this.subClipEntryIdList = subClipEntryIdList;
        }


        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「ClipInformationFile_Id_Ref_0」を返す</returns>
        public long GetClipInfoIdRef()
        {
            return clipInfoIdRef;
        }


        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0」を設定する
        /// </summary>
        /// <param name="clipInfoIdRef">[Inputs]設定値</param>
        public void SetClipInfoIdRef(long clipInfoIdRef)
        {
            this.clipInfoIdRef = clipInfoIdRef;
            clipInfoIdRefFlg = true;
        }

        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0 Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「ClipInformationFile_Id_Ref_0 Flg」</returns>
        public Boolean IsClipInfoIdRefFlg()
        {
            return clipInfoIdRefFlg;
        }
        /// <summary>
        /// メンバ値としてSPConnectionCondtionを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてSPConnectionCondtionを返す</returns>
        public byte GetSpConnectionCondtion()
        {
            return m_spConnectionCondtion;
        }
        /// <summary>
        /// メンバ値としてSPConnectionCondtionを設定する
        /// </summary>
        /// <param name="spConnectionCondtion">[Inputs]設定値</param>
        public void SetSpConnectionCondtion(byte spConnectionCondtion)
        {
            m_spConnectionCondtion = spConnectionCondtion;
            m_spConnectionCondtionFlg = true;
        }
        /// <summary>
        /// メンバ値として「SPConnectionCondition フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「SPConnectionCondition フラグ」</returns>
        public Boolean IsSpConnectionCondtionFlg()
        {
            return m_spConnectionCondtionFlg;
        }

    }


    /// <summary>
    /// SubClipEntryクラス
    /// </summary>
    public class SubClipEntry
    {
        /// <summary>
        /// Holds the same two fields as DbSubPlayItem, with the same rule that a flag turns on only
        /// when its setter runs.
        /// </summary>
        private byte refToStcId;
        private long clipInfoIdRef;


        private Boolean refToStcIdFlg;
        // Flg on means the attribute is set.
        private Boolean clipInfoIdRefFlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SubClipEntry()
        {
            refToStcIdFlg = false;
            clipInfoIdRefFlg = false;
        }



        /// <summary>
        /// メンバ値として「RefToSTC_ID」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「RefToSTC_ID」を返す</returns>
        public byte GetRefToStcId()
        {
            return refToStcId;
        }

        /// <summary>
        /// メンバ値として「RefToSTC_ID」を設定する
        /// </summary>
        /// <param name="refToStcId">[Inputs]設定値</param>
        public bool SetRefToStcId(byte refToStcId)
        {
            // Same rule as in DbSubPlayItem: 255 is refused with false, and 0 to 254 are stored.
            if (refToStcId > 254)
                return false;

            this.refToStcId = refToStcId;
            refToStcIdFlg = true;
            return true;
        }

        /// <summary>
        /// 「RefToSTC_ID Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「RefToSTC_ID Flg」</returns>
        public Boolean IsRefToStcIdFlg()
        {
            return refToStcIdFlg;
        }

        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「ClipInformationFile_Id_Ref_0」を返す</returns>
        public long GetClipInfoIdRef()
        {
            return clipInfoIdRef;
        }


        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0」を設定する
        /// </summary>
        /// <param name="clipInfoIdRef">[Inputs]設定値</param>
        public void SetClipInfoIdRef(long clipInfoIdRef)
        {
            this.clipInfoIdRef = clipInfoIdRef;
            clipInfoIdRefFlg = true;
        }

        /// <summary>
        /// メンバ値として「ClipInformationFile_Id_Ref_0 Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「ClipInformationFile_Id_Ref_0 Flg」</returns>
        public Boolean IsClipInfoIdRefFlg()
        {
            return clipInfoIdRefFlg;
        }

    }

}
