namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// XMLの入力データを管理するクラス
	/// </summary>
	public class InputFilename
	{
		/// <summary>[F] CPS Unit Key info file name</summary>
		protected string cpsUnitInfo;
		/// <summary>[F] PIC file name</summary>
		protected string picEd;
		/// <summary>[F] MDC for Layer 0 image file name</summary>
		protected string mdcL0Image;
		/// <summary>[F] MDC for Layer 1 image file name</summary>
		protected string mdcL1Image;
		/// <summary>[F] PIC(E)() Differential file name</summary>
		protected string picInfoMux;
		/// <summary>[F] File Address Mapping List file name</summary>
		protected string fileAddrMap;
		/// <summary>[F] FS Descriptor file</summary>
		protected string m_fsDescriptorFile;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InputFilename()
		{
		}

		#region CpsUnitInfo, PicEd, MdcL0Image, MdcL1Image, PicInfoMux, FileAddrMapのsetter/getterメソッド

		/// <summary>
		/// cpsUnitInfoのセッターメソッド
		/// </summary>
		/// <param name="cpsUnitInfo"></param>
		public void SetCpsUnitInfo(string cpsUnitInfo)
		{
			// No member of this class validates its value: null, empty and any path string are
			// stored as given. Every field starts as null until its setter is called.
			this.cpsUnitInfo = cpsUnitInfo;
		}

		/// <summary>
		/// cpsUnitInfoのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetCpsUnitInfo()
		{
			return this.cpsUnitInfo;
		}

		/// <summary>
		/// picEdのセッターメソッド
		/// </summary>
		/// <param name="picEd"></param>
		public void SetPicEd(string picEd)
		{
			this.picEd = picEd;
		}

		/// <summary>
		/// picEdのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetPicEd()
		{
			return  this.picEd;
		}

		/// <summary>
		/// mdcL0Imageのセッターメソッド
		/// </summary>
		/// <param name="mdcL0Image"></param>
		public void SetMdcL0Image(string mdcL0Image)
		{
			this.mdcL0Image = mdcL0Image;
		}

		/// <summary>
		/// mdcL0Imageのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetMdcL0Image()
		{
			return this.mdcL0Image;
		}

		/// <summary>
		/// mdcL1Imageのセッターメソッド
		/// </summary>
		/// <param name="mdcL1Image"></param>
		public void SetMdcL1Image(string mdcL1Image)
		{
			this.mdcL1Image = mdcL1Image;
		}

		/// <summary>
		/// mdcL1Imageのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetMdcL1Image()
		{
			return this.mdcL1Image;
		}

		/// <summary>
		/// picInfoMuxのセッターメソッド
		/// </summary>
		/// <param name="picInfoMux"></param>
		public void SetPicInfoMux(string picInfoMux)
		{
			this.picInfoMux = picInfoMux;
		}

		/// <summary>
		/// picInfoMuxのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetPicInfoMux()
		{
			return this.picInfoMux;
		}
		/// <summary>
		/// fileAddrMapのセッターメソッド
		/// </summary>
		/// <param name="fileAddrMap"></param>
		public void SetFileAddrMap(string fileAddrMap)
		{
			this.fileAddrMap = fileAddrMap;
		}

		/// <summary>
		/// fileAddrMapのゲッターメソッド
		/// </summary>
		/// <returns></returns>
		public string GetFileAddrMap()
		{
			return this.fileAddrMap;
		}

		#endregion

		/// <summary>
		/// FSディスクリプタ記述ファイルのfile名を設定
		/// </summary>
		/// <param name="fsDescriptorFile"></param>
		public void SetFSDescriptorFile(string fsDescriptorFile)
		{
			// Like the other file-name setters, this stores null or any string unchecked. It
			// starts as null because the constructor sets nothing.
			m_fsDescriptorFile = fsDescriptorFile;
		}

		/// <summary>
		/// FSディスクリプタ記述ファイルのfile名を取得
		/// </summary>
		/// <returns></returns>
		public string GetFSDescriptorFile()
		{
			return m_fsDescriptorFile;
		}
	}
}
