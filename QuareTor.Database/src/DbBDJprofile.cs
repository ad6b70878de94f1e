namespace QuareTor.Database
{
	using System;

	/// <summary>
	/// BD-J profile クラス
    /// </summary>
    [Serializable]
	public class DbBDJProfile : DbDataObjectBase
	{
		private ushort m_applicationProfile;			// アプリケーションプロファイル
		private byte m_versionMajor;					// バージョン識別(major)
		private byte m_versionMinor;					// バージョン識別(minor)
		private byte m_versionMicro;					// バージョン識別(micro)
		private bool m_applicationProfileFlg;			// アプリケーションプロファイル指定有無
		private bool m_versionMajorFlg;					// バージョン識別(major)指定有無
		private bool m_versionMinorFlg;					// バージョン識別(minor)指定有無
		private bool m_versionMicroFlg;					// バージョン識別(micro)指定有無

		/// <summary>
		///初期化処理
		/// </summary>
		public DbBDJProfile() : base(48)
		{
			m_applicationProfileFlg = false;					// アプリケーションプロファイル指定有無
			m_versionMajorFlg = false;						// バージョン識別(major)指定有無
			m_versionMinorFlg = false;						// バージョン識別(minor)指定有無
			m_versionMicroFlg = false;						// バージョン識別(micro)指定有無
		}
		/// <summary>
		/// アプリケーションプロファイル 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーションプロファイルを参照する
        /// </remarks>
		/// <returns></returns>
		public ushort GetApplicationProfile()
		{
			return m_applicationProfile;
		}
		/// <summary>
		/// アプリケーションプロファイル 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションプロファイルを設定する
        /// </remarks>
		/// <param name="applicationProfile"></param>
		public void SetApplicationProfile(ushort applicationProfile)
		{
			m_applicationProfile = applicationProfile;
			m_applicationProfileFlg = true;
		}
		/// <summary>
		/// アプリケーションプロファイル指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションプロファイル指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationProfileFlg()
		{
			return m_applicationProfileFlg;
		}
		/// <summary>
		/// バージョン識別(major) 参照処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(major)を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetVersionMajor()
		{
			return m_versionMajor;
		}
		/// <summary>
		/// バージョン識別(major) 設定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(major)を設定する
        /// </remarks>
		/// <param name="versionMajor"></param>
		public void SetVersionMajor(byte versionMajor)
		{
			m_versionMajor = versionMajor;
			m_versionMajorFlg = true;
		}
		/// <summary>
		/// バージョン識別(major)指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(major)指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsVersionMajorFlg()
		{
			return m_versionMajorFlg;
		}
		/// <summary>
		/// バージョン識別(minor) 参照処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(minor)を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetVersionMinor()
		{
			return m_versionMinor;
		}
		/// <summary>
		/// バージョン識別(minor) 設定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(minor)を設定する
        /// </remarks>
		/// <param name="versionMinor"></param>
		public void SetVersionMinor(byte versionMinor)
		{
			m_versionMinor = versionMinor;
			m_versionMinorFlg = true;
		}
		/// <summary>
		/// バージョン識別(minor)指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(minor)指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsVersionMinorFlg()
		{
			return m_versionMinorFlg;
		}
		/// <summary>
		/// バージョン識別(micro) 参照処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(micro)を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetVersionMicro()
		{
			return m_versionMicro;
		}
		/// <summary>
		/// バージョン識別(micro) 設定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(micro)を設定する
        /// </remarks>
		/// <param name="versionMicro"></param>
		public void SetVersionMicro(byte versionMicro)
		{
			m_versionMicro = versionMicro;
			m_versionMicroFlg = true;
		}
		/// <summary>
		/// バージョン識別(micro)指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// バージョン識別(micro)指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsVersionMicroFlg()
		{
			return m_versionMicroFlg;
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
	} // DbBDJprofile
}
