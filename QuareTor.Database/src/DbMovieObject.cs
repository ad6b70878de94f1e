/*
 * Holds one movie object's attributes: an integer number, three boolean settings for resume
 * intention, menu call mask and title search mask, and a command list id. Each value has a getter,
 * a setter that also raises a private presence flag, and an Is...Flg query. A false or 0 read back
 * can therefore be told apart from a value never set. Parent ids go straight to DbDataObjectBase.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Error; 

namespace QuareTor.Database
{
    /// <summary>
    /// ムービーオブジェクトの情報があります。
    /// </summary>
    public class DbMovieObject : DbDataObjectBase
    {
        // メンバ変数
        private int number;
        private Boolean resumeIntentionFlag;
        private Boolean menuCallMask;
        private Boolean titleSearchMask;
        /// <summary>
        /// Stored as a long, not as a CmdList object; reading it back gives 0 until SetCmdListId
        /// runs.
        /// </summary>
        private long cmdListId;

        private Boolean numberFlg;
        private Boolean resumeIntentionFlagFlg;
        private Boolean menuCallMaskFlg;
        private Boolean titleSearchMaskFlg;
        private Boolean cmdListIdFlg;

        // コンストラクタ
        public DbMovieObject()
            : base(11)
        {
            // Every flag starts false, and the value fields keep their type defaults (0 or false)
            // until a setter runs.
            numberFlg = false;

            resumeIntentionFlagFlg = false;
            menuCallMaskFlg = false;
            titleSearchMaskFlg = false;
            cmdListIdFlg = false;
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
            // Uses this.number because the parameter shares the field's name; without it the
            // parameter would be assigned to itself.
            this.number = number;
            numberFlg = true;
            // Always returns true. No range check is made, so the result carries no information
            // for callers.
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
        /// メンバ値としてResumeIntentionFlagを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてResumeIntentionFlagを返す</returns>
        public Boolean GetResumeIntentionFlag()
        {
            // Returns false both when the value was set false and when it was never set;
            // IsResumeIntentionFlagFlg tells the two apart.
            return resumeIntentionFlag;
        }

        /// <summary>
        /// メンバ値としてResumeIntentionFlagを設定する
        /// </summary>
        /// <param name="resumeIntentionFlag">[Inputs]設定値</param>
        public void SetResumeIntentionFlag(Boolean resumeIntentionFlag)
        {
            this.resumeIntentionFlag = resumeIntentionFlag;
            resumeIntentionFlagFlg = true;
        }

        /// <summary>
        /// 「ResumeIntentionFlag Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「ResumeIntentionFlag Flg」</returns>
        public Boolean IsResumeIntentionFlagFlg()
        {
            return resumeIntentionFlagFlg;
        }

        /// <summary>
        /// メンバ値としてMenuCallMaskを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてMenuCallMaskを返す</returns>
        public Boolean GetMenuCallMask()
        {
            return menuCallMask;
        }

        /// <summary>
        /// メンバ値としてMenuCallMaskを設定する
        /// </summary>
        /// <param name="menuCallMask">[Inputs]設定値</param>
        public void SetMenuCallMask(Boolean menuCallMask)
        {
            // Setting false still raises menuCallMaskFlg, so an explicit false is recorded as set.
            this.menuCallMask = menuCallMask;
            menuCallMaskFlg = true;
        }

        /// <summary>
        /// 「MenuCallMask Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「MenuCallMask Flg」</returns>
        public Boolean IsMenuCallMaskFlg()
        {
            return menuCallMaskFlg;
        }

        /// <summary>
        /// メンバ値としてTitleSearchMaskを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてTitleSearchMaskを返す</returns>
        public Boolean GetTitleSearchMask()
        {
            return titleSearchMask;
        }

        /// <summary>
        /// メンバ値としてTitleSearchMaskを設定する
        /// </summary>
        /// <param name="titleSearchMask">[Inputs]設定値</param>
        public void SetTitleSearchMask(Boolean titleSearchMask)
        {
            this.titleSearchMask = titleSearchMask;
            titleSearchMaskFlg = true;
        }

        /// <summary>
        /// 「TitleSearchMask Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「TitleSearchMask Flg」</returns>
        public Boolean IsTtleSearchMaskFlg()
        {
            // Flag query for titleSearchMask, named IsTtleSearchMaskFlg as it stands; callers must
            // use this exact name.
            return titleSearchMaskFlg;
        }


        /// <summary>
        /// メンバ値としてCmdListIdを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてCmdListIdを返す</returns>
        public long GetCmdListId()
        {
            return cmdListId;
        }

        /// <summary>
        /// メンバ値としてCmdListIdを設定する
        /// </summary>
        /// <param name="cmdListId">[Inputs]設定値</param>
        public void SetCmdListId(long cmdListId)
        {
            // Overwrites any earlier id; the flag stays true once raised.
            this.cmdListId = cmdListId;
            cmdListIdFlg = true;
        }

        /// <summary>
        /// 「CmdListId Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「CmdListId Flg」</returns>
        public Boolean IsCmdListIdFlg()
        {
            return cmdListIdFlg;
        }

        /// <summary>
        /// 親オブジェクトIDを設定する
        /// </summary>
        /// <param name="parentObjectId">[Inputs] 設定値</param>
        public new void SetParentObjectId(long parentObjectId)
        {
            // Forwards to DbDataObjectBase.SetParentObjectId. The new modifier hides the base
            // member, and either path ends in the base implementation.
            base.SetParentObjectId(parentObjectId);
        }


    }

}
