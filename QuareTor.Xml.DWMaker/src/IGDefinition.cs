namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// IGDefinition XML形式の属性情報クラスです。
	/// </summary>
	public class IGDefinition
	{
		/// <summary>
		/// A plain holder; CpInfo and CmfInfo are the same types that DW uses, so they have the
		/// same setter rules.
		/// </summary>
		protected BdIdInfo bdIdInfo;
		protected PicDiInfo picDiInfo;
		protected Bd9Info bd9Info;
		protected CpInfo cpInfo;
		protected CmfInfo m_cmfInfo;
		protected PAC m_pac;
		protected InputFilename inputFilename;
		/// <summary>
		/// Not checked; any string, including null, is stored.
		/// </summary>
		protected string outputDirectoryname;
		protected string version;
		/// <summary>
		/// Stored as is; nothing here checks the path.
		/// </summary>
		protected string schemaFilePath;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public IGDefinition()
		{
		}

		/// <summary>
		/// IGDefinition要素のbdIdInfoを設定します。
		/// </summary>
		/// <param name='bdIdInfo'>設定するBDIDInfo要素</param>
		public void SetBdIdInfo(BdIdInfo bdIdInfo)
		{
			this.bdIdInfo = bdIdInfo;
		}

		/// <summary>
		/// IGDefinition要素のBDIDInfo要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のBDIDInfo要素の値</returns>
		public BdIdInfo GetBdIdInfo()
		{
			return bdIdInfo;
		}

		/// <summary>
		/// IGDefinition要素のPicDiInfoを設定します。
		/// </summary>
		/// <param name='picDiInfo'>設定するPicDiInfo要素</param>
		public void SetPicDiInfo(PicDiInfo picDiInfo)
		{
			this.picDiInfo = picDiInfo;
		}

		/// <summary>
		/// IGDefinition要素のPicDiInfo要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のPicDiInfo要素の値</returns>
		public PicDiInfo GetPicDiInfo()
		{
			return picDiInfo;
		}

		/// <summary>
		/// IGDefinition要素のBd9Info要素を設定します。
		/// </summary>
		/// <param name='bd9Info'>設定するBd9Info要素</param>
		public void SetBd9Info(Bd9Info bd9Info)
		{
			this.bd9Info = bd9Info;
		}

		/// <summary>
		/// IGDefinition要素のBd9Info要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のBd9Info要素の値</returns>
		public Bd9Info GetBd9Info()
		{
			return bd9Info;
		}

		/// <summary>
		/// IGDefinition要素のCPInfo要素を設定します。
		/// </summary>
		/// <param name='cpInfo'>設定するCPInfo要素</param>
		public void SetCpInfo(CpInfo cpInfo)
		{
			this.cpInfo = cpInfo;
		}

		/// <summary>
		/// IGDefinition要素のCPInfo要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のCPInfo要素の値</returns>
		public CpInfo GetCpInfo()
		{
			return cpInfo;
		}

		/// <summary>
		/// IGDefinition要素のCmfInfoを設定します。
		/// </summary>
		/// <param name='cmfInfo'>設定するCmfInfo要素</param>
		public void SetCmfInfo(CmfInfo cmfInfo)
		{
			m_cmfInfo = cmfInfo;
		}

		/// <summary>
		/// IGDefinition要素のCmfInfo要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のCmfInfo要素</returns>
		public CmfInfo GetCmfInfo()
		{
			return m_cmfInfo;
		}


		/// <summary>
		/// IGDefinition要素のPacを設定します。
		/// </summary>
		/// <param name='pac'>設定するPAC要素</param>
		public void SetPAC(PAC pac)
		{
			m_pac = pac;
		}

		/// <summary>
		/// IGDefinition要素のPAC要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のPAC要素</returns>
		public PAC GetPAC()
		{
			return m_pac;
		}

		/// <summary>
		/// IGDefinition要素のInputFilenameを設定します。
		/// </summary>
		/// <param name='inputFilename'>設定するInputFilename要素</param>
		public void SetInputFilename(InputFilename inputFilename)
		{
			this.inputFilename = inputFilename;
		}

		/// <summary>
		/// IGDefinition要素のInputFilename要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のinputFilename要素</returns>
		public InputFilename GetInputFilename()
		{
			return inputFilename;
		}

		/// <summary>
		/// IGDefinition要素のOutputDirectorynameを設定します。
		/// </summary>
		/// <param name='outputDirectoryname'>設定するOutputDirectoryname要素</param>
		public void SetOutputDirectoryname(string outputDirectoryname)
		{
			this.outputDirectoryname = outputDirectoryname;
		}

		/// <summary>
		/// IGDefinition要素のoutputDirectoryname要素を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のoutputDirectoryname要素</returns>
		public string GetOutputDirectoryname()
		{
			return outputDirectoryname;
		}

		/// <summary>
		/// IGDefinition要素のVersionを設定します。
		/// </summary>
		/// <param name='version'>設定するVersion属性の値</param>
		/// <returns>設定に成功した場合はtrue、失敗した場合はfalse</returns>
		/// <remarks>lenght = "4"</remarks>
		public bool SetVersion( string version )
		{
			bool returnValue = false;

			// Null clears the value; otherwise the value must be exactly four characters, or false
			// is returned and the old value is kept.
			if ( null == version )
			{
				this.version = null;
				returnValue = true;
			}
			else if( 4 == version.Length )
			{
				this.version = version;
				returnValue = true;
			}
			return returnValue;
		}
		
		/// <summary>
		/// IGDefinition要素のVersion属性の値を取得します。
		/// </summary>
		/// <returns>IGDefinition要素のVersion属性の値</returns>
		public string GetVersion()
		{
			return version;
		}

		/// <summary>
		/// SchemaFilePath値を取得します。
		/// </summary>
		/// <returns>SchemaFilePath値</returns>
		public string GetSchemaLocation()
		{
			return schemaFilePath;
		}

		/// <summary>
		/// SchemaFilePath値を設定します。
		/// </summary>
		/// <param name='schemaFilePath'>設定するSchemaFilePath値</param>
		public void SetSchemaLocation( string schemaFilePath )
		{
			this.schemaFilePath = schemaFilePath;
		}
	}
}
