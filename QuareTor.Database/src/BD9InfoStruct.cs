namespace QuareTor.Database
{
    /// <summary>
    /// BD ROM 付加情報
    /// </summary>
    public class BD9InfoStruct
    {
        #region 宣言

        /// <summary>
        /// トラックパス
        /// </summary>
        protected int m_trackPath;
        /// <summary>
        /// ディスクタイプ
        /// </summary>
        protected int m_discType;
        /// <summary>
        /// チャンネルビットの長さ
        /// </summary>
        protected int m_channelBitLength;
        /// <summary>
        /// BCA情報の作成
        /// </summary>
        protected bool m_bcaFlag;

        /// <summary>
        /// トラックパスの有無
        /// </summary>
        protected bool m_trackPathFlg;
        /// <summary>
        /// ディスクタイプの有無
        /// </summary>
        protected bool m_discTypeFlg;
        /// <summary>
        /// チャンネルビットの長さの有無
        /// </summary>
        protected bool m_channelBitLengthFlg;
        /// <summary>
        /// BCA情報の作成の有無
        /// </summary>
        protected bool m_bcaFlagFlg;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Only the flags are cleared; the ints read 0 and m_bcaFlag reads false until set, so
        /// check the Is...Flg methods.
        /// </summary>
        public BD9InfoStruct()
        {
            m_trackPathFlg = false;
            m_discTypeFlg = false;
            m_channelBitLengthFlg = false;
            m_bcaFlagFlg = false;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// トラックパスのセッター
        /// </summary>
        /// <param name="trackPath">トラックパス</param>
        public void SetTrackPath(int trackPath)
        {
            // Any int is accepted, including 0 and negative values; no range check is done.
            this.m_trackPath = trackPath;
            this.m_trackPathFlg = true;
        }

        /// <summary>
        /// トラックパスのゲッター
        /// </summary>
        public int GetTrackPath()
        {
            return this.m_trackPath;
        }

        /// <summary>
        /// トラックパスの存在判定用
        /// </summary>
        public bool IsTrackPathFlg()
        {
            return this.m_trackPathFlg;
        }

        /// <summary>
        /// ディスクタイプのセッター
        /// </summary>
        /// <param name="discType">ディスクタイプ</param>
        public void SetDiscType(int discType)
        {
            this.m_discType = discType;
            this.m_discTypeFlg = true;
        }

        /// <summary>
        /// ディスクタイプのゲッター
        /// </summary>
        public int GetDiscType()
        {
            return this.m_discType;
        }

        /// <summary>
        /// ディスクタイプの有無判定用
        /// </summary>
        public bool IsDiscTypeFlg()
        {
            return this.m_discTypeFlg;
        }

        /// <summary>
        /// チャンネルビットの長さのセッター
        /// </summary>
        /// <param name="channelBitLength">チャンネルビットの長さ</param>
        public void SetChannelBitLength(int channelBitLength)
        {
            // No range check; 0 is stored and counts as set.
            this.m_channelBitLength = channelBitLength;
            this.m_channelBitLengthFlg = true;
        }

        /// <summary>
        /// チャンネルビットの長さのゲッター
        /// </summary>
        public int GetChannelBitLength()
        {
            return this.m_channelBitLength;
        }

        /// <summary>
        /// チャンネルビットの長さの有無判定用
        /// </summary>
        public bool IsChannelBitLengthFlg()
        {
            return this.m_channelBitLengthFlg;
        }

        /// <summary>
        /// BCA情報の作成のセッター
        /// </summary>
        /// <param name="bcaFlag">BCA情報の作成</param>
        public void SetBcaFlag(bool bcaFlag)
        {
            // Setting false still marks the BCA choice as given.
            this.m_bcaFlag = bcaFlag;
            this.m_bcaFlagFlg = true;
        }

        /// <summary>
        /// BCA情報の作成のゲッター
        /// </summary>
        public bool GetBcaFlag()
        {
            return this.m_bcaFlag;
        }

        /// <summary>
        /// BCA情報の作成の有無判定用
        /// </summary>
        public bool IsBcaFlagFlg()
        {
            return this.m_bcaFlagFlg;
        }
        #endregion

    }
}
