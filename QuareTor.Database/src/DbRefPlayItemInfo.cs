using System;


using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    /// <summary>
    /// RefPlayItemInfo部クラス
    /// </summary>
    public class DbRefPlayItemInfo
    {
        // メンバ変数
        private long m_playListId;
        /// <summary>
        /// PlayListId, PlayItemId and AngleId each have their own flag, so a partial reference can
        /// tell which parts were given.
        /// </summary>
        private long m_playItemId;
        /// <summary>
        /// An int with no range check, so negative values are stored as given.
        /// </summary>
        private int m_angleId;

        private Boolean m_playListIdFlg;
        private Boolean m_playItemIdFlg;
        private Boolean m_angleIdFlg;



        public DbRefPlayItemInfo()
        {
            m_playListIdFlg = false;
            m_playItemIdFlg = false;
            m_angleIdFlg = false;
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
            // Setting 0 still turns the flag on, so 0 counts as a given value and is not read as
            // unset.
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
        /// 「PlayItemId」を返す
        /// </summary>
        /// <returns>[Outputs]「PlayItemId」を返す</returns>
        public long GetPlayItemId()
        {
            return m_playItemId;
        }


        /// <summary>
        /// 「PlayItemId」を設定する
        /// </summary>
        /// <param name="playItemId">[Inputs]設定値</param>
        public void SetPlayItemId(long playItemId)
        {
            m_playItemId = playItemId;
            m_playItemIdFlg = true;
        }

        /// <summary>
        /// 「m_playItemId フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_playItemId フラグ」</returns>
        public Boolean IsPlayItemIdFlg()
        {
            return m_playItemIdFlg;
        }

        /// <summary>
        /// 「AngleId」を返す
        /// </summary>
        /// <returns>[Outputs]「AngleId」を返す</returns>
        public int GetAngleId()
        {
            return m_angleId;
        }


        /// <summary>
        /// 「AngleId」を設定する
        /// </summary>
        /// <param name="angleId">[Inputs]設定値</param>
        public void SetAngleId(int angleId)
        {
            m_angleId = angleId;
            m_angleIdFlg = true;
        }

        /// <summary>
        /// 「m_angleId フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_angleId フラグ」</returns>
        public Boolean IsAngleIdFlg()
        {
            return m_angleIdFlg;
        }
    }
}
