namespace QuareTor.Database
{
	using System;

	/// <summary>
	/// BD-J application名称クラス
    /// </summary>
    [Serializable]
	public class DbBDJApplicationName : DbDataObjectBase
	{
		private string m_applicationLanguageCode;		// アプリケーション用ISO639言語コード
		private string m_applicationName;				// アプリケーション名

		/// <summary>
		///初期化処理
		/// </summary>
		public DbBDJApplicationName() : base(47)
		{
			m_applicationLanguageCode = null;				// アプリケーション用ISO639言語コード
			m_applicationName = null;						// アプリケーション名
		}
		/// <summary>
		/// アプリケーション用ISO639言語コード 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーション用ISO639言語コードを参照する
        /// </remarks>
		/// <returns></returns>
		public string GetApplicationLanguageCode()
		{
			return m_applicationLanguageCode;
		}
		/// <summary>
		/// アプリケーション用ISO639言語コード 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション用ISO639言語コードを設定する
        /// </remarks>
		/// <param name="applicationLanguageCode"></param>
		public void SetApplicationLanguageCode(string applicationLanguageCode)
		{
			m_applicationLanguageCode = applicationLanguageCode;
		}
		/// <summary>
		/// アプリケーション名 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーション名を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetApplicationName()
		{
			return m_applicationName;
		}
		/// <summary>
		/// アプリケーション名 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション名を設定する
        /// </remarks>
		/// <param name="applicationName"></param>
		public void SetApplicationName(string applicationName)
		{
			m_applicationName = applicationName;
		}
		/// <summary>
		///     直属される親OIDの設定処理
		/// </summary>
		/// <remarks>
		///     直属される親のOIDを設定する
		/// </remarks>
		/// <param name="parentObjectId"></param>
		public void SetParentObjectId(long parentObjectId)
		{
			base.SetParentObjectId(parentObjectId);
		}
	} // class DbBDJApplicationName
}
