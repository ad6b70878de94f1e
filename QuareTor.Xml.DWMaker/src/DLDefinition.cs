namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// DLDefinition XMLに対応したデータクラスです。
	/// </summary>
	public class DLDefinition
	{
		/// <summary>
		/// Stays null until SetInformation is called; AddDLDefinition never reads it, so it does
		/// not reach the written XML.
		/// </summary>
		protected Information information;
		protected DlXmlList dlXmlList;
		protected Transaction transaction;
		protected string version;
		/// <summary>
		/// Passed as is to SetSchemaLocation on the root element when the document is built; it may
		/// be null.
		/// </summary>
		protected string schemaFilePath;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DLDefinition()
		{
		}

		/// <summary>
		/// DLDefinition要素のInformationを設定します。
		/// </summary>
		/// <param name='information'>設定するInformation要素</param>
		public void SetInformation( Information information )
		{
			this.information = information;
		}

		/// <summary>
		/// DLDefinition要素のInformationを取得します。
		/// </summary>
		/// <returns>DLDefinition要素のInformation要素の値</returns>
		public Information GetInformation()
		{
			return information;
		}

		/// <summary>
		/// DLDefinition要素のDlXmlListを設定します。
		/// </summary>
		/// <param name='dlXmlList'>設定するDLXML_List要素</param>
		public void SetDlXmlList( DlXmlList dlXmlList )
		{
			this.dlXmlList = dlXmlList;
		}

		/// <summary>
		/// DLDefnition要素のDlXmlListを取得します。
		/// </summary>
		/// <returns>DLDefinition要素のDlXmlList要素の値</returns>
		public DlXmlList GetDlXmlList()
		{
			return dlXmlList;
		}

		/// <summary>
		/// DLDefinition要素のTransactionを設定します。
		/// </summary>
		/// <param name='transaction'>設定するTransaction要素</param>
		public void SetTransaction( Transaction transaction )
		{
			this.transaction = transaction;
		}

		/// <summary>
		/// DLDefinition要素のTransactionを取得します。
		/// </summary>
		/// <returns>DLDefinition要素のTransaction要素の値</returns>
		public Transaction GetTransaction()
		{
			return transaction;
		}

		/// <summary>
		/// DLDefinition要素のVersionを設定します。
		/// </summary>
		/// <param name='version'>設定するVersion属性の値</param>
		/// <returns>設定に成功した場合はtrue、失敗した場合はfalse</returns>
		/// <remarks>lenght = "4"</remarks>
		public bool SetVersion( string version )
		{
			// Null is accepted and clears the value, but AddDLDefinition then refuses the whole
			// definition, so clearing Version makes it unwritable.
			bool returnValue = false;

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
		/// DLDefinition要素のVerisonを取得しえます。
		/// </summary>
		/// <returns>DLDefinition要素のVersion属性の値</returns>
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

	/// <summary>
	/// DLDefinition要素のInformation要素に対応したデータクラスです。
	/// </summary>
	public class Information
	{
		protected string projectName;
		protected string author;
		protected string manufacturer;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Information()
		{
		}

		/// <summary>
		/// ProjectName要素の値を設定します。
		/// </summary>
		/// <param name='projectName'>設定するProjectName要素の値</param>
		/// <remarks>length = 512</remarks>
		public bool SetProjectName( string projectName )
		{
			// Null clears the field and returns true; a non-null value must be 512 characters or
			// fewer, so 512 passes and 513 is rejected, keeping the old value.
			bool returnValue = false;

			if ( null == projectName )
			{
				this.projectName = null;
				returnValue = true;
			}
			else if( 512 >= projectName.Length )
			{
				this.projectName = projectName;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// ProjectName要素の値を取得します。
		/// </summary>
		/// <returns>ProjectName要素の値</returns>
		public string GetProjectName()
		{
			return projectName;
		}
		
		/// <summary>
		/// Author要素の値を設定します。
		/// </summary>
		/// <param name='author'>設定するAuthor要素の値</param>
		/// <remarks>length = 255 </remarks>
		public bool SetAuthor( string author )
		{
			// Same rule as ProjectName with a limit of 255 characters; the empty string passes.
			bool returnValue = false;

			if ( null == author )
			{
				this.author = null;
				returnValue = true;
			}
			else if( 255 >= author.Length )
			{
				this.author = author;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Author要素の値を取得します。
		/// </summary>
		/// <returns>Author要素の値</returns>
		public string GetAuthor()
		{
			return author;
		}
		
		/// <summary>
		/// Manufacture要素の値を設定します。
		/// </summary>
		/// <param name='manufacturer'>設定するManufacturer要素の値</param>
		/// <remarks>length = 255 </remarks>
		public bool SetManufacturer( string manufacturer )
		{
			// Same rule as Author: null or up to 255 characters, otherwise false with the old
			// value kept.
			bool returnValue = false;

			if ( null == manufacturer )
			{
				this.manufacturer = null;
				returnValue = true;
			}
			else if( 255 >= manufacturer.Length )
			{
				this.manufacturer = manufacturer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Manufacturer要素の値を取得します。
		/// </summary>
		/// <returns>Manufacturer要素の値</returns>
		public string GetManufacturer()
		{
			return manufacturer;
		}

	}

	/// <summary>
	/// DLDefinition要素のDLXML_List要素に対応したデータクラスです。
	/// </summary>
	public class DlXmlList
	{
		/// <summary>
		/// All three paths must be non-null when AddDLDefinition runs, or it returns false before
		/// any node is added.
		/// </summary>
		protected string igDescriptorFile;
		protected string dwDescriptorFile;
		protected string m_bdCmfFile;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DlXmlList()
		{
		}

		/// <summary>
		/// IgDescriptorFile要素の値を設定します。
		/// </summary>
		/// <param name='igDescriptorFile'>設定するIgDescriptorFile要素の値</param>
		public void SetIgDescriptorFile( string igDescriptorFile )
		{
			this.igDescriptorFile = igDescriptorFile;
		}

		/// <summary>
		/// IgDescriptorFile要素の値を取得します。
		/// </summary>
		/// <returns>IgDescriptorFile要素の値</returns>
		public string GetIgDescriptorFile()
		{
			return igDescriptorFile;
		}
		
		/// <summary>
		/// DwDescriptorFile要素の値を設定します。
		/// </summary>
		/// <param name='dwDescriptorFile'>設定するDWDescriptorFile要素の値</param>
		public void SetDwDescriptorFile( string dwDescriptorFile )
		{
			this.dwDescriptorFile = dwDescriptorFile;
		}

		/// <summary>
		/// DwDescriptorFile要素の値を取得します。
		/// </summary>
		/// <returns>DwDescriptorFile要素の値</returns>
		public string GetDwDescriptorFile()
		{
			return dwDescriptorFile;
		}

		/// <summary>
		/// BDCMFFile要素の値を設定します。
		/// </summary>
		/// <param name='bdCmfFile'>設定するBDCMFFile要素の値</param>
		public void SetBDCmfFile( string bdCmfFile )
		{
			this.m_bdCmfFile = bdCmfFile;
		}

		/// <summary>
		/// BDCMFFile要素の値を取得します。
		/// </summary>
		/// <returns>BDCMFFile要素の値</returns>
		public string GetBDCmfFile()
		{
			return m_bdCmfFile;
		}
	}

	/// <summary>
	/// DLDefinition要素のTransaction要素に対応したデータクラスです。
	/// </summary>
	public class Transaction
	{
		protected IgProcess igProcess;
		protected DwProcess dwProcess;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Transaction()
		{
		}

		/// <summary>
		/// IG_Process要素を設定します。
		/// </summary>
		/// <param name='igProcess'>設定するIG_Process要素</param>
		public void SetIgProcess( IgProcess igProcess )
		{
			this.igProcess = igProcess;
		}

		/// <summary>
		/// IG_Process要素を取得します。
		/// </summary>
		/// <returns>IG_Process要素</returns>
		public IgProcess GetIgProcess()
		{
			return igProcess;
		}
		
		/// <summary>
		/// DW_Process要素を設定します。
		/// </summary>
		/// <param name='dwProcess'>設定するdw_Process要素</param>
		public void SetDwProcess( DwProcess dwProcess )
		{
			this.dwProcess = dwProcess;
		}

		/// <summary>
		/// DW_Process要素を取得します。
		/// </summary>
		/// <returns>DW_Process要素</returns>
		public DwProcess GetDwProcess()
		{
			return dwProcess;
		}
	}

	/// <summary>
	/// Transaction要素のIG_Process要素に対応したデータクラスです。
	/// </summary>
	public class IgProcess
	{
		/// <summary>
		/// Each value has a matching Flg field so that an unset false can be told apart from an
		/// explicit false.
		/// </summary>
		protected bool bdcmfProcess;
		protected bool controlProcess;
		protected bool picProcess;
		protected bool bdcmfProcessFlg;
		protected bool controlProcessFlg;
		protected bool picProcessFlg;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public IgProcess()
		{
			// The Flg fields start false and only become true through the setters; nothing clears
			// them again.
			this.bdcmfProcessFlg = false;
			this.controlProcessFlg = false;
			this.picProcessFlg = false;
		}

		/// <summary>
		/// BDCMF_process要素の値を設定します。
		/// </summary>
		/// <param name='bdcmfProcess'>設定するBDCMF_process要素の値</param>
		public void SetBdcmfProcess(bool bdcmfProcess)
		{
			// Setting the flag here marks the element as given even when the value is false.
			this.bdcmfProcess = bdcmfProcess;
			this.bdcmfProcessFlg = true;
		}

		/// <summary>
		/// BDCMF_process要素の値を取得します。
		/// </summary>
		/// <returns>BDCMF_process要素の値</returns>
		public bool GetBdcmfProcess()
		{
			return bdcmfProcess;
		}
		
		/// <summary>
		/// BDCMF_process要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>BDCMF_process要素が設定されているかどうか</returns>
		public bool IsBdcmfProcessFlg()
		{
			return bdcmfProcessFlg;
		}

		/// <summary>
		/// Control_process要素の値を設定します。
		/// </summary>
		/// <param name='controlProcess'>設定するControl_process要素の値</param>
		public void SetControlProcess(bool controlProcess)
		{
			this.controlProcess = controlProcess;
			this.controlProcessFlg = true;
		}

		/// <summary>
		/// Control_process要素の値を取得します。
		/// </summary>
		/// <returns>Control_process要素の値</returns>
		public bool GetControlProcess()
		{
			return controlProcess;
		}

		/// <summary>
		/// Control_process要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>Control_process要素が設定されているかどうか</returns>
		public bool IsControlProcessFlg()
		{
			return controlProcessFlg;
		}
		
		/// <summary>
		/// Pic_process要素の値を設定します。
		/// </summary>
		/// <param name='picProcess'>設定するPic_process要素の値</param>
		public void SetPicProcess(bool picProcess)
		{
			this.picProcess = picProcess;
			this.picProcessFlg = true;
		}

		/// <summary>
		/// Pic_process要素の値を取得します。
		/// </summary>
		/// <returns>Pic_process要素の値</returns>
		public bool GetPicProcess()
		{
			return picProcess;
		}

		/// <summary>
		/// Pic_process要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>Pic_process要素が設定されているかどうか</returns>
		public bool IsPicProcessFlg()
		{
			return picProcessFlg;
		}
	}

	/// <summary>
	/// Transaction要素のDwProcess要素に対応したデータクラスです。
	/// </summary>
	public class DwProcess
	{
		/// <summary>
		/// AddDLDefinition requires both flags to be set, so both setters must be called before
		/// writing, even with false.
		/// </summary>
		protected bool downloadProcess;
		protected bool verifyProcess;
		protected bool downloadProcessFlg;
		protected bool verifyProcessFlg;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DwProcess()
		{
			downloadProcessFlg = false;
			verifyProcessFlg = false;
		}

		/// <summary>
		/// Download_process要素の値を設定します。
		/// </summary>
		/// <param name='downloadProcess'>設定するDownload_process要素の値</param>
		public void SetDownloadProcess(bool downloadProcess)
		{
			// The flag records that the value was given explicitly; the writer checks it, not the
			// value.
			this.downloadProcess = downloadProcess;
			this.downloadProcessFlg = true;
		}

		/// <summary>
		/// Download_process要素の値を取得します。
		/// </summary>
		/// <returns>Download_process要素の値</returns>
		public bool GetDownloadProcess()
		{
			return downloadProcess;
		}

		/// <summary>
		/// Download_process要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>Download_process要素が設定されているかどうか</returns>
		public bool IsDownloadProcessFlg()
		{
			return downloadProcessFlg;
		}

		/// <summary>
		/// Verify_process要素の値を設定します。
		/// </summary>
		/// <param name='verifyProcess'>設定するVerify_process要素の値</param>
		public void SetVerifyProcess(bool verifyProcess)
		{
			// As with Download_process, the flag, not the value, tells the writer this element is
			// present.
			this.verifyProcess = verifyProcess;
			this.verifyProcessFlg = true;
		}

		/// <summary>
		/// Verify_process要素の値を取得します。
		/// </summary>
		/// <returns>Verify_process要素の値</returns>
		public bool GetVerifyProcess()
		{
			return verifyProcess;
		}

		/// <summary>
		/// Verify_process要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>Verify_process要素が設定されているかどうか</returns>
		public bool IsVerifyProcessFlg()
		{
			return verifyProcessFlg;
		}
	}
}
