namespace QuareTor.Database
{
	using System;
	using System.Collections;
	/// <summary>
	/// Application Descriptor クラス
	/// </summary>
	[Serializable]
	public class DbApplicationDescriptor 
	{
		private byte m_descriptorTag;					// ディスクリプタタグ
        /// <summary>
        /// Holds ids of profile records, boxed as long by AddApplicationProfileIdList.
        /// </summary>
        private ArrayList m_applicationProfileIdList;	// application Profile
		private byte m_applicationPriority;				// アプリケーション優先度
		private byte m_applicationBinding;				// アプリケーション結合セマンティクス
		private byte m_visibility;						// 表示識別子
        /// <summary>
        /// Holds ids of name records, boxed as long by AddApplicationNameIdList.
        /// </summary>
        private ArrayList m_applicationNameIdList;		// Application Name
		private string m_applicationIconLocator;		// アプリケーションアイコンロケータ
		private ushort m_applicationIconFlags;			// アプリケーションアイコンフラグ
		private string m_baseDirectory;					// ベースディレクトリ
		private string m_classpathExtension;			// クラスパス拡張
		private string m_initialClassName;				// 初期クラス名
        private ArrayList m_parameterList;				// パラメータ
		private bool m_descriptorTagFlg;				// ディスクリプタタグ指定有無
		private bool m_applicationPriorityFlg;			// アプリケーション優先度指定有無
		private bool m_applicationBindingFlg;			// アプリケーション結合セマンティクス指定有無
		private bool m_visibilityFlg;					// 表示識別子指定有無
		private bool m_applicationIconFlagsFlg;			// アプリケーションアイコンフラグ指定有無

		/// <summary>
		///初期化処理
		/// </summary>
		public DbApplicationDescriptor()
		{
			m_descriptorTagFlg = false;						// ディスクリプタタグ指定有無
			m_applicationPriorityFlg = false;				// アプリケーション優先度指定有無
			m_applicationBindingFlg = false;				// アプリケーション結合セマンティクス指定有無
			m_visibilityFlg = false;						// 表示識別子指定有無
			m_applicationIconFlagsFlg = false;				// アプリケーションアイコンフラグ指定有無
			m_applicationIconLocator = null;				// アプリケーションアイコンロケータ
			m_baseDirectory = null;							// ベースディレクトリ
			m_classpathExtension = null;					// クラスパス拡張
			m_initialClassName = null;						// 初期クラス名
			m_applicationProfileIdList = new ArrayList();	        // application Profile
			m_applicationNameIdList = new ArrayList();		        // Application Name
			m_parameterList = new ArrayList();			        //パラメータ
		}
		/// <summary>
		/// ディスクリプタタグ 参照処理
		/// </summary>
        /// <remarks>
        /// ディスクリプタタグを参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetDescriptorTag()
		{
			return m_descriptorTag;
		}
		/// <summary>
		/// ディスクリプタタグ 設定処理
		/// </summary>
        /// <remarks>
        /// ディスクリプタタグを設定する
        /// </remarks>
		/// <param name="descriptorTag"></param>
		public void SetDescriptorTag(byte descriptorTag)
		{
			m_descriptorTag = descriptorTag;
			m_descriptorTagFlg = true;
		}
		/// <summary>
		/// ディスクリプタタグ指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// ディスクリプタタグ指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsDescriptorTagFlg()
		{
			return m_descriptorTagFlg;
		}
		/// <summary>
		/// application Profile 参照処理
		/// </summary>
        /// <remarks>
        /// application Profileを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetApplicationProfileIdList()
		{
			return m_applicationProfileIdList;
		}
        /// <summary>
        /// application Profile 設定処理(配列)
        /// </summary>
        /// <remarks>
        /// application Profileを配列に設定する
        /// </remarks>
        /// <param name="id"></param>
		public void AddApplicationProfileIdList(long id)
		{
			m_applicationProfileIdList.Add(id);
			return;
		}
		/// <summary>
		/// application Profile 設定処理
		/// </summary>
        /// <remarks>
        /// application Profileを設定する
        /// </remarks>
		/// <param name="applicationProfileList"></param>
		public void SetApplicationProfileIdList(ArrayList applicationProfileList)
		{
			m_applicationProfileIdList = applicationProfileList;
		}
		/// <summary>
		/// アプリケーション優先度 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーション優先度を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetApplicationPriority()
		{
			return m_applicationPriority;
		}
		/// <summary>
		/// アプリケーション優先度 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション優先度を設定する
        /// </remarks>
		/// <param name="applicationPriority"></param>
		public void SetApplicationPriority(byte applicationPriority)
		{
			m_applicationPriority = applicationPriority;
			m_applicationPriorityFlg = true;
		}
		/// <summary>
		/// アプリケーション優先度指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション優先度指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationPriorityFlg()
		{
			return m_applicationPriorityFlg;
		}
		/// <summary>
		/// アプリケーション結合セマンティクス 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーション結合セマンティクスを参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetApplicationBinding()
		{
			return m_applicationBinding;
		}
		/// <summary>
		/// アプリケーション結合セマンティクス 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション結合セマンティクスを設定する
        /// </remarks>
		/// <param name="applicationBinding"></param>
		public void SetApplicationBinding(byte applicationBinding)
		{
			m_applicationBinding = applicationBinding;
			m_applicationBindingFlg = true;
		}
		/// <summary>
		/// アプリケーション結合セマンティクス指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーション結合セマンティクス指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationBindingFlg()
		{
			return m_applicationBindingFlg;
		}
		/// <summary>
		/// 表示識別 参照処理
		/// </summary>
        /// <remarks>
        /// 表示識別を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetVisibility()
		{
			return m_visibility;
		}
		/// <summary>
		/// 表示識別 設定処理
		/// </summary>
        /// <remarks>
        /// 表示識別を設定する
        /// </remarks>
		/// <param name="visibility"></param>
		public void SetVisibility(byte visibility)
		{
			m_visibility = visibility;
			m_visibilityFlg = true;
		}
		/// <summary>
		/// 表示指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// 表示指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsVisibilityFlg()
		{
			return m_visibilityFlg;
		}
		/// <summary>
		/// Application Name 参照処理
		/// </summary>
        /// <remarks>
        /// Application Name を参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetApplicationNameIdList()
		{
			return m_applicationNameIdList;
		}
		/// <summary>
		/// Application Name 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// Application Name を配列に設定する
        /// </remarks>
		/// <param name="id"></param>
		public void AddApplicationNameIdList(long id)
		{
			m_applicationNameIdList.Add(id);
			return;
		}
		/// <summary>
		/// Application Name 設定処理
		/// </summary>
        /// <remarks>
        /// Application Name を設定する
        /// </remarks>
		/// <param name="applicationNameList"></param>
		public void SetApplicationNameIdList(ArrayList applicationNameList)
		{
			m_applicationNameIdList = applicationNameList;
		}
		/// <summary>
		/// アプリケーションアイコンロケータ 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーションアイコンロケータを参照する
        /// </remarks>
		/// <returns></returns>
		public string GetApplicationIconLocator()
		{
			return m_applicationIconLocator;
		}
		/// <summary>
		/// アプリケーションアイコンロケータ 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションアイコンロケータを設定する
        /// </remarks>
		/// <param name="applicationIconLocator"></param>
		public void SetApplicationIconLocator(string applicationIconLocator)
		{
			m_applicationIconLocator = applicationIconLocator;
		}
		/// <summary>
		/// アプリケーションアイコンフラグ 参照処理
		/// </summary>
        /// <remarks>
        /// アプリケーションアイコンフラグを参照する
        /// </remarks>
		/// <returns></returns>
		public ushort GetApplicationIconFlags()
		{
			return m_applicationIconFlags;
		}
		/// <summary>
		/// アプリケーションアイコンフラグ 設定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションアイコンフラグを設定する
        /// </remarks>
		/// <param name="applicationIconFlags"></param>
		public void SetApplicationIconFlags(ushort applicationIconFlags)
		{
			m_applicationIconFlags = applicationIconFlags;
			m_applicationIconFlagsFlg = true;
		}
		/// <summary>
		/// アプリケーションアイコンフラグ指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アプリケーションアイコンフラグ指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsApplicationIconFlagsFlg()
		{
			return m_applicationIconFlagsFlg;
		}
		/// <summary>
		/// ベースディレクトリ 参照処理
		/// </summary>
        /// <remarks>
        /// ベースディレクトリを参照する
        /// </remarks>
		/// <returns></returns>
		public string GetBaseDirectory()
		{
			return m_baseDirectory;
		}
		/// <summary>
		/// ベースディレクトリ 設定処理
		/// </summary>
        /// <remarks>
        /// ベースディレクトリを設定する
        /// </remarks>
		/// <param name="baseDirectory"></param>
		public void SetBaseDirectory(string baseDirectory)
		{
			m_baseDirectory = baseDirectory;
		}
		/// <summary>
		/// クラスパス拡張 参照処理
		/// </summary>
        /// <remarks>
        /// クラスパス拡張を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetClasspathExtension()
		{
			return m_classpathExtension;
		}
		/// <summary>
		/// クラスパス拡張 設定処理
		/// </summary>
        /// <remarks>
        /// クラスパス拡張を設定する
        /// </remarks>
		/// <param name="classpathExtension"></param>
		public void SetClasspathExtension(string classpathExtension)
		{
			m_classpathExtension = classpathExtension;
		}
		/// <summary>
		/// 初期クラス名 参照処理
		/// </summary>
        /// <remarks>
        /// 初期クラス名を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetInitialClassName()
		{
			return m_initialClassName;
		}
		/// <summary>
		/// 初期クラス名 設定処理
		/// </summary>
        /// <remarks>
        /// 初期クラス名を設定する
        /// </remarks>
		/// <param name="initialClassName"></param>
		public void SetInitialClassName(string initialClassName)
		{
			m_initialClassName = initialClassName;
		}
		/// <summary>
		/// パラメータ 参照処理
		/// </summary>
        /// <remarks>
        /// パラメータを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetParameterList()
		{
			return m_parameterList;
		}
		/// <summary>
		/// パラメータ 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// パラメータを配列に設定する
        /// </remarks>
		/// <param name="parameter"></param>
		public void AddParameterList(string parameter)
		{
			m_parameterList.Add(parameter);
			return;
		}
		/// <summary>
		/// パラメータ 設定処理
		/// </summary>
        /// <remarks>
        /// パラメータを設定する
        /// </remarks>
		/// <param name="parameterList"></param>
		public void SetParameterList(ArrayList parameterList)
		{
			m_parameterList = parameterList;
		}
	} // DbApplicationDescriptor
}
