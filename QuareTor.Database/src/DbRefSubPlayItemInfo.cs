using System;


using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    /// <summary>
    /// RefSubPlayItemInfo部クラス
    /// </summary>
    public class DbRefSubPlayItemInfo
    {
        // メンバ変数
        private long m_playListId;
        /// <summary>
        /// Each of the three IDs is set and flagged on its own, so a reader must check every flag
        /// before it trusts a reference.
        /// </summary>
        private long m_subPathId;
        private long m_subPlayItemId;

        private Boolean m_playListIdFlg;
        private Boolean m_subPathIdFlg;
        private Boolean m_subPlayItemIdFlg;



        public DbRefSubPlayItemInfo()
        {
            m_playListIdFlg = false;
            m_subPathIdFlg = false;
            m_subPlayItemIdFlg = false;
        }

        /// <summary>
        /// 「PlayListId」を返す
        /// </summary>
        /// <returns>[Outputs]「PlayListId」を返す</returns>
        public long GetPlayListId()
        {
            return m_playListId;
        }


        /// <summary>
        /// 「PlayListId」を設定する
        /// </summary>
        /// <param name="playListId">[Inputs]設定値</param>
        public void SetPlayListId(long playListId)
        {
            // There is no check that this ID matches anything; the flag records only that the
            // setter ran.
            m_playListId = playListId;
            m_playListIdFlg = true;
        }

        /// <summary>
        /// 「m_playListId フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_playListId フラグ」</returns>
        public Boolean IsPlayListIdFlg()
        {
            return m_playListIdFlg;
        }


        /// <summary>
        /// 「SubPathId」を返す
        /// </summary>
        /// <returns>[Outputs]「SubPathId」を返す</returns>
        public long GetSubPathId()
        {
            return m_subPathId;
        }


        /// <summary>
        /// 「SubPathId」を設定する
        /// </summary>
        /// <param name="subPathId">[Inputs]設定値</param>
        public void SetSubPathId(long subPathId)
        {
            m_subPathId = subPathId;
            m_subPathIdFlg = true;
        }

        /// <summary>
        /// 「subPathId フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「subPathId フラグ」</returns>
        public Boolean IsSubPathIdFlg()
        {
            return m_subPathIdFlg;
        }

        /// <summary>
        /// 「SubPlayItemId」を返す
        /// </summary>
        /// <returns>[Outputs]「SubPlayItemId」を返す</returns>
        public long GetSubPlayItemId()
        {
            return m_subPlayItemId;
        }


        /// <summary>
        /// 「SubPlayItemId」を設定する
        /// </summary>
        /// <param name="subPlayItemId">[Inputs]設定値</param>
        public void SetSubPlayItemId(long subPlayItemId)
        {
            // Any long is stored, negative values included; the flag turns on in every case.
            m_subPlayItemId = subPlayItemId;
            m_subPlayItemIdFlg = true;
        }

        /// <summary>
        /// 「subPlayItemId フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「subPlayItemId フラグ」</returns>
        public Boolean IsSubPlayItemIdFlg()
        {
            return m_subPlayItemIdFlg;
        }

    }

}
