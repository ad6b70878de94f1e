/*
 * Holds one title's attributes: an integer number, a playback type byte, a title access type kept
 * in a one-element byte array, a TitleMobjIdRef value and an index object type. Each value has a
 * setter that raises its own presence flag and an Is...Flg query. The constructor also gives the
 * base object a parent folder id of -3 before any caller can change it.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Error; 

namespace QuareTor.Database
{
    /// <summary>
    /// タイトル情報クラスです。
    /// </summary>
    public class DbTitle : DbDataObjectBase
    {
        // メンバ変数
        private int number;
        private byte titlePlaybackType;
        /// <summary>
        /// A one-element array rather than a byte: SetTitleAccessType writes element 0, and
        /// GetTitleAccessType hands out the array itself.
        /// </summary>
        private byte[] titleAccessType;
        private long titleMobjIdRef;

        private Boolean numberFlg;
        private Boolean titlePlaybackTypeFlg;
        private Boolean titleMobjIdRefFlg;
        /// <summary>
        /// Protected, so a subclass can write it directly without raising m_indexObjectTypeFlg.
        /// </summary>
        protected byte m_indexObjectType;

        // Flg on means the attribute is set.
        protected Boolean m_indexObjectTypeFlg;
        private Boolean titleAccessTypeFlg;



        // コンストラクタ
        public DbTitle()
            : base(10)
        {
            // Allocated with length 1 so SetTitleAccessType can write index 0 without a null
            // check; the array is never replaced afterwards.
            titleAccessType = new byte[1];
            numberFlg = false;
            titlePlaybackTypeFlg = false;
            titleMobjIdRefFlg = false;
            titleAccessTypeFlg = false;
            m_indexObjectTypeFlg = false;

            // Calls the base setter directly with -3, so every new title starts with that parent
            // folder id until SetParentFolderId is called.
            base.SetParentFolderId(-3L);
        }


        /// <summary>
        /// メンバ値としてNumberを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてNumberを返す</returns>
        public int GetNumber()
        {
            return number;
        }

        /// <summary>
        /// メンバ値としてNumberを設定する
        /// </summary>
        /// <param name="number">[Inputs]設定値</param>
        public bool SetNumber(int number)
        {
            // Uses this.number because the parameter hides the field. The method returns true in
            // every case.
            this.number = number;
            numberFlg = true;
            return true;
        }

        /// <summary>
        /// 「Number Flg」を返す
        /// </summary>
        public Boolean IsNumberFlg()
        {
            return numberFlg;
        }



        /// <summary>
        /// メンバ値としてTitlePlaybackTypeを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてTitlePlaybackTypeを返す</returns>
        public byte GetTitlePlaybackType()
        {
            return titlePlaybackType;
        }

        /// <summary>
        /// メンバ値としてTitlePlaybackTypeを設定する
        /// </summary>
        /// <param name="titlePlaybackType">[Inputs]設定値</param>
        public void SetTitlePlaybackType(byte titlePlaybackType)
        {
            // Stores any byte and raises the flag, even for 0.
            this.titlePlaybackType = titlePlaybackType;
            titlePlaybackTypeFlg = true;
        }

        /// <summary>
        /// 「TitlePlaybackType Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「TitlePlaybackType Flg」</returns>
        public Boolean IsTitlePlaybackTypeFlg()
        {
            return titlePlaybackTypeFlg;
        }

        /// <summary>
        /// メンバ値としてTitleAccessTypeを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてTitleAccessTypeを返す</returns>
        public byte[] GetTitleAccessType()
        {
            // Returns the internal array, not a copy. Writing element 0 through it changes the
            // stored value but does not raise titleAccessTypeFlg.
            return titleAccessType;
        }

        /// <summary>
        /// メンバ値としてTitleAccessTypeを設定する
        /// </summary>
        /// <param name="titleAccessType">[Inputs]設定値</param>
        public void SetTitleAccessType(byte titleAccessType)
        {
            // Overwrites element 0 in place, so arrays obtained earlier from GetTitleAccessType
            // also show the new value.
            this.titleAccessType[0] = titleAccessType;
            titleAccessTypeFlg = true;
        }

        /// <summary>
        /// 「TitleAccessType Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「TitleAccessType Flg」</returns>
        public Boolean IsTitleAccessTypeFlg()
        {
            return titleAccessTypeFlg;
        }

        /// <summary>
        /// メンバ値としてTitleMobjIdRefを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてTitleMobjIdRefを返す</returns>
        public long GetTitleMobjIdRef()
        {
            return titleMobjIdRef;
        }

        /// <summary>
        /// メンバ値としてTitleMobjIdRefを設定する
        /// </summary>
        /// <param name="titleMobjIdRef">[Inputs]設定値</param>
        public void SetTitleMobjIdRef(long titleMobjIdRef)
        {
            // Overwrites any earlier reference; the flag stays true once raised.
            this.titleMobjIdRef = titleMobjIdRef;
            titleMobjIdRefFlg = true;
        }

        /// <summary>
        /// メンバ値としてTitleMobjIdRefフラグを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてTitleMobjIdRefフラグを返す</returns>
        public Boolean IsTitleMobjIdRefFlg()
        {
            return titleMobjIdRefFlg;
        }

        /// <summary>
        /// 「IndexObjectType」を返す
        /// </summary>
        /// <returns>[Outputs]「IndexObjectType」を返す</returns>
        public byte GetIndexObjectType()
        {
            return m_indexObjectType;
        }


        /// <summary>
        /// 「IndexObjectType」を設定する
        /// </summary>
        /// <param name="indexObjectType">[Inputs]設定値</param>
        public void SetIndexObjectType(byte indexObjectType)
        {
            // Stores the byte and raises m_indexObjectTypeFlg, with no range check.
            m_indexObjectType = indexObjectType;
            m_indexObjectTypeFlg = true;
        }

        /// <summary>
        /// 「m_indexObjectType フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_indexObjectType フラグ」</returns>
        public Boolean IsIndexObjectTypeFlg()
        {
            return m_indexObjectTypeFlg;
        }

        /// <summary>
        /// 親フォルダIDを設定する
        /// </summary>
        /// <param name="parentFolderId">[Inputs] 設定値</param>
        public new void SetParentFolderId(long parentFolderId)
        {
            // Forwards to the base setter, replacing the -3 set in the constructor. The new
            // modifier hides the base member, and both paths end in the base implementation.
            base.SetParentFolderId(parentFolderId);
        }

    }

}
