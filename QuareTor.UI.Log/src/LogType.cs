namespace QuareTor.UI.Log
{
    /// <summary>
    /// ログ文字列種別
    /// </summary>
	public enum LogType
	{
        /// <summary>
        /// ノーマル文字列種別
        /// </summary>
        Normal	    = 0,

        /// <summary>
        /// インフォメーション文字列種別
        /// </summary>
        Info	    = 1,

        /// <summary>
        /// ワーニング文字列種別
        /// </summary>
        Warning	    = 2,

        /// <summary>
        /// エラー文字列種別
        /// </summary>
		Error	    = 3
	}
}
