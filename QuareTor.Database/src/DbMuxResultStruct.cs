/*
 * Reports what a mux run completed: whether the TS, DB and FS stages were done, and whether
 * keeping the same extent size was set. Each result pairs a boolean with a presence flag that only
 * its setter turns on, so a reader can tell a result that was not reported from one reported as
 * false.
 */
namespace QuareTor.Database
{
    public class DbMuxResultStruct
    {
        #region 宣言

        protected bool isDoneTS;
        protected bool isDoneDB;
        protected bool isDoneFS;

        protected bool isDoneTSFlg;
        protected bool isDoneDBFlg;
        protected bool isDoneFSFlg;

        /// <summary>
        /// 同一エクステントサイズ保持が設定済みかを示す情報
        /// </summary>
        protected bool m_isSetKeepSameExtentSize;
        /// <summary>
        /// セットしてるか
        /// </summary>
        protected bool m_isSetKeepSameExtentSizeFlg;
        #endregion
        #region コンストラクタ
        public DbMuxResultStruct()
        {
            // Only the flags are cleared; the done values start false by default, which is why the
            // flags are needed to read them.
            isDoneDBFlg = false;
            isDoneFSFlg = false;
            isDoneTSFlg = false;
            m_isSetKeepSameExtentSizeFlg = false;
        }
        #endregion

        #region メソッド
        public void SetIsDoneDB(bool isDoneDB)
        {
            // Records the result and marks it as reported; repeated calls overwrite the value.
            this.isDoneDB = isDoneDB;
            this.isDoneDBFlg = true;
        }
        public bool GetIsDoneDB()
        {
            return this.isDoneDB;
        }
        public bool IsIsDoneDBFlg()
        {
            return this.isDoneDBFlg;
        }

        public void SetIsDoneFS(bool isDoneFS)
        {
            this.isDoneFS = isDoneFS;
            this.isDoneFSFlg = true;
        }
        public bool GetIsDoneFS()
        {
            return this.isDoneFS;
        }
        public bool IsIsDoneFSFlg()
        {
            return this.isDoneFSFlg;
        }

        public void SetIsDoneTS(bool isDoneTS)
        {
            this.isDoneTS = isDoneTS;
            this.isDoneTSFlg = true;
        }
        public bool GetIsDoneTS()
        {
            return this.isDoneTS;
        }
        public bool IsIsDoneTSFlg()
        {
            return this.isDoneTSFlg;
        }

        /// <summary>
        /// A call with false still sets the flag, so false becomes a reported value rather than an
        /// unset one.
        /// </summary>
        public void SetIsSetKeepSameExtentSize(bool isSetKeepSameExtentSize)
        {
            m_isSetKeepSameExtentSize = isSetKeepSameExtentSize;
            m_isSetKeepSameExtentSizeFlg = true;
        }
        public bool GetIsSetKeepSameExtentSize()
        {
            return m_isSetKeepSameExtentSize;
        }
        public bool IsIsSetKeepSameExtentSizeFlg()
        {
            return m_isSetKeepSameExtentSizeFlg;
        }
        #endregion
    }
}
