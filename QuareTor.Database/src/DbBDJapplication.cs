namespace QuareTor.Database
{
	using System;

	/// <summary>
	/// BD-J application クラス
    /// </summary>
    [Serializable]
	public class DbBDJApplication : DbDataObjectBase
	{
		private uint m_organizationID;						// 組織ID
		private ushort m_applicationID;						// アプリケーションID
		private byte m_applicationControlCode;				// アプリケーション制御コード
		private byte m_applicationType;						// アプリケーションタイプ識別子
		private DbApplicationDescriptor m_applicationDescriptor;		// Application Descriptor
		private bool m_organizationIDFlg;					// 組織ID指定有無
		private bool m_applicationIDFlg;					// アプリケーションID指定有無
		private bool m_applicationControlCodeFlg;			// アプリケーション制御コード指定有無
		private bool m_applicationTypeFlg;					// アプリケーションタイプ識別子指定有無


		/// <summary>
		///初期化処理
		/// </summary>
		public DbBDJApplication() : base(46)
		{
			m_applicationDescriptor = null;
			m_organizationIDFlg = false;					// 組織ID指定有無
			m_applicationIDFlg = false;						// アプリケーションID指定有無
			m_applicationControlCodeFlg = false;			// アプリケーション制御コード指定有無
			m_applicationTypeFlg = false;					// アプリケーションタイプ識別子指定有無
		}
		/// <summary>
		/// 組織ID 参照処理
		/// </summary>
        /// <remarks>
        /// 組織IDを参照する
        /// </remarks>
		/// <returns></returns>
		public uint GetOrganizationID()
		{
			return m_organizationID;
		}
		/// <summary>
		/// 組織ID 設定処理
		/// </summary>
        /// <remarks>
        /// 組織IDを設定する
        /// </remarks>
		/// <param name="organizationID"></param>
		public void SetOrganizationID(uint organizationID)
		{
			m_organizationID = organizationID;
			m_organizationIDFlg = true;
		}
		/// <summary>
		/// 組織ID指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// 組織ID指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsOrganizationIDFlg()
		{
			return m_organizationIDFlg;
		}
		/// <summary>
		/// アプリケーションID 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーションIDを参照する
        /// </remarks>
		/// <returns></returns>
		public ushort GetApplicationID()
		{
			return m_applicationID;
		}
		/// <summary>
		/// アプリケーションID 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションIDを設定する
        /// </remarks>
		/// <param name="applicationID"></param>
		public void SetApplicationID(ushort applicationID)
		{
			m_applicationID = applicationID;
			m_applicationIDFlg = true;
		}
		/// <summary>
		/// アプリケーションID指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションID指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationIDFlg()
		{
			return m_applicationIDFlg;
		}
		/// <summary>
		/// アプリケーション制御コード 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーション制御コードを参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetApplicationControlCode()
		{
			return m_applicationControlCode;
		}
		/// <summary>
		/// アプリケーション制御コード 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション制御コードを設定する
        /// </remarks>
		/// <param name="applicationControlCode"></param>
		public void SetApplicationControlCode(byte applicationControlCode)
		{
			m_applicationControlCode = applicationControlCode;
			m_applicationControlCodeFlg = true;
		}
		/// <summary>
		/// アプリケーション制御コード指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション制御コード指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationControlCodeFlg()
		{
			return m_applicationControlCodeFlg;
		}
		/// <summary>
		/// アプリケーションタイプ識別子 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーションタイプ識別子を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetApplicationType()
		{
			return m_applicationType;
		}
		/// <summary>
		/// アプリケーションタイプ識別子 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションタイプ識別子を設定する
        /// </remarks>
		/// <param name="applicationType"></param>
		public void SetApplicationType(byte applicationType)
		{
			m_applicationType = applicationType;
			m_applicationTypeFlg = true;
		}
		/// <summary>
		/// アプリケーションタイプ識別子指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションタイプ識別子指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationTypeFlg()
		{
			return m_applicationTypeFlg;
		}
		/// <summary>
		/// Application Descriptor 参照処理
		/// </summary>
        /// <remarks>
        /// Application Descriptorを参照する
        /// </remarks>
		/// <returns></returns>
		public DbApplicationDescriptor GetApplicationDescriptor()
		{
			return m_applicationDescriptor;
		}
		/// <summary>
		/// Application Descriptor 設定処理
		/// </summary>
        /// <remarks>
        /// Application Descriptorを設定する
        /// </remarks>
		/// <param name="applicationDescriptor"></param>
		public void SetApplicationDescriptor(DbApplicationDescriptor applicationDescriptor)
		{
			m_applicationDescriptor = applicationDescriptor;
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
	} // DbBDJapplication
}
