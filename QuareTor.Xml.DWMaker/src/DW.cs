using System;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// DW XMLに対応したデータクラスです。
	/// </summary>
	public class DW
	{
		/// <summary>
		/// Source, Version and CmfInfo must be non-null for AddDW; both destinations and CpInfo may
		/// be left null and are then left out.
		/// </summary>
		protected Source source;
		protected BDDestination m_bdDestination;
		protected SonyDestination m_sonyDestination;
		protected CmfInfo m_cmfInfo;
		protected CpInfo cpInfo;
		protected string version;
		protected string schemaFilePath;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DW()
		{
		}

		/// <summary>
		/// DW要素のSourceを設定します。
		/// </summary>
		/// <param name='source'>設定するSource要素</param>
		public void SetSource(Source source)
		{
			this.source = source;
		}

		/// <summary>
		/// DW要素のSource要素を取得します。
		/// </summary>
		/// <returns>DW要素のSource要素</returns>
		public Source GetSource()
		{
			return source;
		}

		/// <summary>
		/// DW要素のBD_Destinationを設定します。
		/// </summary>
		/// <param name='bdDestination'>設定するBD_Destination要素</param>
		public void SetBDDestination(BDDestination bdDestination)
		{
			m_bdDestination = bdDestination;
		}

		/// <summary>
		/// DW要素のBD_Destinationを取得します。
		/// </summary>
		/// <returns>DW要素のBD_Destination要素</returns>
		public BDDestination GetBDDestination()
		{
			return m_bdDestination;
		}

		/// <summary>
		/// DW要素のSONY_Destinationを設定します。
		/// </summary>
		/// <param name='sonyDestination'>設定するSONY_Destination要素</param>
		public void SetSonyDestination(SonyDestination sonyDestination)
		{
			m_sonyDestination = sonyDestination;
		}

		/// <summary>
		/// DW要素のSONY_Destinationを取得します。
		/// </summary>
		/// <returns>DW要素のSONY_Destinationを取得します。</returns>
		public SonyDestination GetSonyDestination()
		{
			return m_sonyDestination;
		}

		/// <summary>
		/// DW要素のCP_Info要素を設定します。
		/// </summary>
		/// <param name='cpInfo'>設定するCP_Info要素</param>
		public void SetCpInfo( CpInfo cpInfo )
		{
			this.cpInfo = cpInfo;
		}

		/// <summary>
		/// DW要素のCP_Info要素を取得します。
		/// </summary>
		/// <returns>DW要素のCP_Info要素</returns>
		public CpInfo GetCpInfo()
		{
			return cpInfo;
		}

		/// <summary>
		/// DW要素のCMF_Infoを設定します。
		/// </summary>
		/// <param name='cmfInfo'>設定するCMF_Info要素</param>
		public void SetCmfInfo(CmfInfo cmfInfo)
		{
			m_cmfInfo = cmfInfo;
		}

		/// <summary>
		/// DW要素のCMF_Info要素を取得します。
		/// </summary>
		/// <returns>DW要素のCMF_Info要素</returns>
		public CmfInfo GetCmfInfo()
		{
			return m_cmfInfo;
		}

		/// <summary>
		/// DW要素のVersionを設定します。
		/// </summary>
		/// <param name='version'>設定するVersion属性の値</param>
		/// <returns>設定に成功した場合はtrue、失敗した場合はfalse</returns>
		/// <remarks>lenght = "4"</remarks>
		public bool SetVersion( string version )
		{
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
		/// DW要素のVersion属性の値を取得します。
		/// </summary>
		/// <returns>DW要素のVersion属性の値</returns>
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
	/// Source要素に対応したデータクラスです。
	/// </summary>
	public class Source
	{
		/// <summary>
		/// The lists only grow: each Set call appends, so calling a setter twice adds a second
		/// entry. AddDW rejects more than two entries in any list.
		/// </summary>
		protected System.Collections.ArrayList imageFile = new System.Collections.ArrayList();
		protected System.Collections.ArrayList cptbl = new System.Collections.ArrayList();
		protected System.Collections.ArrayList ucd = new System.Collections.ArrayList();
		protected System.Collections.ArrayList sktbl = new System.Collections.ArrayList();
		protected string igOutputDirectory;
		/// <summary>
		/// Defaults to HDD so the required Device element has a value without a call to SetDevice;
		/// setting null makes AddDW fail.
		/// </summary>
		protected string device ="HDD";
		/// <summary>
		/// The AACS entries are written only when non-null, and FAI only when also not empty.
		/// </summary>
		protected string m_aacs1 = null;
		protected string m_aacs2 = null;
		protected string m_fai = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Source()
		{
		}

		/// <summary>
		/// Source要素のImageFileを設定します。
		/// </summary>
		/// <param name='imageFile'>設定するImageFile要素</param>
		public void SetImageFile(ImageFile imageFile)
		{
			// Appends rather than replaces; duplicates are kept and each one becomes its own
			// ImageFile element.
			this.imageFile.Add(imageFile);
		}

		/// <summary>
		/// Source要素のImageFile要素を取得します。
		/// </summary>
		/// <returns>Source要素のImageFile要素</returns>
		public System.Collections.ArrayList GetImageFile()
		{
			return imageFile;
		}
		
		/// <summary>
		/// Source要素のCPTBLを設定します。
		/// </summary>
		/// <param name='cptbl'>設定するCPTBL要素</param>
		public void SetCptbl(Cptbl cptbl)
		{
			this.cptbl.Add(cptbl);
		}

		/// <summary>
		/// Source要素のCPtbl要素を取得します。
		/// </summary>
		/// <returns>Source要素のCPTBL要素</returns>
		public System.Collections.ArrayList GetCptbl()
		{
			return cptbl;
		}

		/// <summary>
		/// Source要素のUCDを設定します。
		/// </summary>
		/// <param name='ucd'>設定するUCD要素</param>
		public void SetUcd(Ucd ucd)
		{
			this.ucd.Add(ucd);
		}

		/// <summary>
		/// Source要素のUCD要素を取得します。
		/// </summary>
		/// <returns>Source要素のUCD要素</returns>
		public System.Collections.ArrayList GetUcd()
		{
			return ucd;
		}

		/// <summary>
		/// Source要素のSKTBLを設定します。
		/// </summary>
		/// <param name='sktbl'>設定するSKTBL要素</param>
		public void SetSktbl(Sktbl sktbl)
		{
			this.sktbl.Add(sktbl);
		}

		/// <summary>
		/// Source要素のSktbl要素を取得します。
		/// </summary>
		/// <returns>Source要素のSktbl要素</returns>
		public System.Collections.ArrayList GetSktbl()
		{
			return sktbl;
		}

		/// <summary>
		/// Source要素のIGOutputDirectoryを設定します。
		/// </summary>
		/// <param name='igOutputDirectory'>設定するIGOutputDirectory要素</param>
		public void SetIgOutputDirectory(string igOutputDirectory)
		{
			this.igOutputDirectory = igOutputDirectory;
		}

		/// <summary>
		/// Source要素のIGOutputDirectory要素を取得します。
		/// </summary>
		/// <returns>Source要素のIGOutputDirectory要素</returns>
		public string GetIgOutputDirectory()
		{
			return igOutputDirectory;
		}
		
		/// <summary>
		/// Source要素のDeviceを設定します。
		/// </summary>
		/// <param name='device'>設定するDevice要素</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・Network
		/// ・HDD
		/// ・Optical Disc
		/// ・Tape
		/// </remarks>
		public bool SetDevice(string device)
		{
			bool returnValue = false;

			if(null == device)
			{
				this.device = null;
				returnValue = true;
			}
			else if((device == "Network")
				||	(device == "HDD")
				||	(device == "Optical Disc")
				||	(device == "Tape"))
			{
				this.device = device;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Source要素のDevice要素を取得します。
		/// </summary>
		/// <returns>Source要素のDevice要素</returns>
		public string GetDevice()
		{
			return device;
		}

		/// <summary>
		/// Source要素のAACS1を設定します。
		/// </summary>
		/// <param name='aacs1'>設定するAACS1要素</param>
		public void SetAACS1(string aacs1)
		{
			m_aacs1 = aacs1;
		}

		/// <summary>
		/// Source要素のAACS1要素を取得します。
		/// </summary>
		/// <returns>Source要素のAACS1要素</returns>
		public string GetAACS1()
		{
			return m_aacs1;
		}

		/// <summary>
		/// Source要素のAACS2を設定します。
		/// </summary>
		/// <param name='aacs2'>設定するAACS2要素</param>
		public void SetAACS2(string aacs2)
		{
			m_aacs2 = aacs2;
		}

		/// <summary>
		/// Source要素のAACS2要素を取得します。
		/// </summary>
		/// <returns>Source要素のAACS2要素</returns>
		public string GetAACS2()
		{
			return m_aacs2;
		}

		/// <summary>
		/// Source要素のFAIを設定します。
		/// </summary>
		/// <param name='fai'>設定するFAI要素</param>
		public void SetFAI(string fai)
		{
			m_fai = fai;
		}

		/// <summary>
		/// Source要素のFAI要素を取得します。
		/// </summary>
		/// <returns>Source要素のFAI要素</returns>
		public string GetFAI()
		{
			return m_fai;
		}
	}

	/// <summary>
	/// Source要素のImageFile要素に対応したデータクラスです。
	/// </summary>
	public class ImageFile
	{
		protected string imageFile;
		/// <summary>
		/// Starts null, which the writer rejects, so SetLayer must be called with "0" or "1" before
		/// output.
		/// </summary>
		protected string layer = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public ImageFile()
		{
		}

		/// <summary>
		/// ImageFile要素の値を設定します。
		/// </summary>
		/// <param name='imageFile'>設定するImageFile要素の値</param>
		public void SetImageFile(string imageFile)
		{
			this.imageFile = imageFile;
		}

		/// <summary>
		/// ImageFile要素の値を取得します。
		/// </summary>
		/// <returns>ImageFile要素の値</returns>
		public string GetImageFile()
		{
			return imageFile;
		}

		/// <summary>
		/// Layer要素の値を設定します。
		/// </summary>
		/// <param name='layer'>設定するLayer属性の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・ 0
		/// ・ 1
		/// </remarks>
		public bool SetLayer(string layer)
		{
			bool returnValue = false;

			// Null is accepted here but fails later when the element is written; only "0" and "1"
			// produce output.
			if(null == layer)
			{
				this.layer = null;
				returnValue = true;
			}
			else if((layer == "0")
				||	(layer == "1"))
			{
				this.layer = layer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer要素の値を取得します。
		/// </summary>
		/// <returns>Layer要素の値</returns>
		public string GetLayer()
		{
			return layer;
		}
	}

	/// <summary>
	/// Source要素のCPTBL要素に対応したデータクラスです。
	/// </summary>
	public class Cptbl
	{
		protected string cptbl;
		protected string layer = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Cptbl()
		{
		}
		
		/// <summary>
		/// Cptbl要素の値を設定します。
		/// </summary>
		/// <param name='cptbl'>設定するCptbl要素の値</param>
		public void SetCptbl(string cptbl)
		{
			this.cptbl = cptbl;
		}

		/// <summary>
		/// Cptbl要素の値を取得します。
		/// </summary>
		/// <returns>Cptbl要素の値</returns>
		public string GetCptbl()
		{
			return cptbl;
		}

		/// <summary>
		/// Layer要素の値を設定します。
		/// </summary>
		/// <param name='layer'>設定するLayer属性の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・ 0
		/// ・ 1
		/// </remarks>
		public bool SetLayer(string layer)
		{
			bool returnValue = false;

			// Same rule as ImageFile.SetLayer: null is allowed when set but rejected when written.
			if(null == layer)
			{
				this.layer = null;
				returnValue = true;
			}
			else if((layer == "0")
				||	(layer == "1"))
			{
				this.layer = layer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer要素の値を取得します。
		/// </summary>
		/// <returns>Layer要素の値</returns>
		public string GetLayer()
		{
			return layer;
		}
	}

	/// <summary>
	/// Source要素のUCD要素に対応したデータクラスです。
	/// </summary>
	public class Ucd
	{
		protected string ucd;
		protected string layer = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Ucd()
		{
		}
		
		/// <summary>
		/// UCD要素の値を設定します。
		/// </summary>
		/// <param name='ucd'>設定するUCD要素の値</param>
		public void SetUcd(string ucd)
		{
			this.ucd = ucd;
		}

		/// <summary>
		/// UCD要素の値を取得します。
		/// </summary>
		/// <returns>UCD要素の値</returns>
		public string GetUcd()
		{
			return ucd;
		}

		/// <summary>
		/// Layer要素の値を設定します。
		/// </summary>
		/// <param name='layer'>設定するLayer属性の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・ 0
		/// ・ 1
		/// </remarks>
		public bool SetLayer(string layer)
		{
			bool returnValue = false;

			// Same rule as ImageFile.SetLayer: null is allowed when set but rejected when written.
			if(null == layer)
			{
				this.layer = null;
				returnValue = true;
			}
			else if((layer == "0")
				||	(layer == "1"))
			{
				this.layer = layer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer要素の値を取得します。
		/// </summary>
		/// <returns>Layer要素の値</returns>
		public string GetLayer()
		{
			return layer;
		}
	}

	/// <summary>
	/// Source要素のSKTBL要素に対応したデータクラスです。
	/// </summary>
	public class Sktbl
	{
		protected string sktbl;
		protected string layer = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Sktbl()
		{
		}
		
		/// <summary>
		/// SKTBL要素の値を設定します。
		/// </summary>
		/// <param name='sktbl'>設定するSKTBL要素の値</param>
		public void SetSktbl(string sktbl)
		{
			this.sktbl = sktbl;
		}

		/// <summary>
		/// SKTBL要素の値を取得します。
		/// </summary>
		/// <returns>SKTBL要素の値</returns>
		public string GetSktbl()
		{
			return sktbl;
		}

		/// <summary>
		/// Layer要素の値を設定します。
		/// </summary>
		/// <param name='layer'>設定するLayer属性の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・ 0
		/// ・ 1
		/// </remarks>
		public bool SetLayer(string layer)
		{
			bool returnValue = false;

			// Same rule as ImageFile.SetLayer: null is allowed when set but rejected when written.
			if(null == layer)
			{
				this.layer = null;
				returnValue = true;
			}
			else if((layer == "0")
				||	(layer == "1"))
			{
				this.layer = layer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer要素の値を取得します。
		/// </summary>
		/// <returns>Layer要素の値</returns>
		public string GetLayer()
		{
			return layer;
		}
	}

	/// <summary>
	/// BD_Destination要素に対応したデータクラスです。
	/// </summary>
	public class BDDestination
	{
	/// <summary>
	/// Dir is not checked before it is written, so it is output even when null.
	/// </summary>
	protected string m_dir = null;
	/// <summary>
	/// Defaults to HDD; a null device is written as is, because the writer does not check it here.
	/// </summary>
	protected string m_device = "HDD";

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public BDDestination()
		{
		}

		/// <summary>
		/// Dir要素の値を設定します。
		/// </summary>
		/// <param name='dir'>設定するDir要素の値</param>
		public void SetDir(string dir)
		{
			m_dir = dir;
		}

		/// <summary>
		/// Dir要素の値を取得します。
		/// </summary>
		/// <returns>Dir要素の値</returns>
		public string GetDir()
		{
			return m_dir;
		}

		/// <summary>
		/// Device要素の値を設定します。
		/// </summary>
		/// <param name='device'>設定するDevice要素の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・Network
		/// ・HDD
		/// ・Optical Disc
		/// ・Tape
		/// </remarks>
		public bool SetDevice(string device)
		{
			bool returnValue = false;

			if(null == device)
			{
				m_device = null;
				returnValue = true;
			}
			else if((device == "Network")
				||	(device == "HDD")
				||	(device == "Optical Disc")
				||	(device == "Tape"))
			{
				m_device = device;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Dev要素の値を取得します。
		/// </summary>
		/// <returns>Device要素の値</returns>
		public string GetDevice()
		{
			return m_device;
		}
	}

	/// <summary>
	/// SONY_Destination要素に対応したデータクラスです。
	/// </summary>
	public class SonyDestination
	{
	/// <summary>
	/// SetName caps this at two entries, matching the writer's limit of two Name elements.
	/// </summary>
	protected System.Collections.ArrayList name = new System.Collections.ArrayList();
	protected string device = "HDD";

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public SonyDestination()
		{
		}

		/// <summary>
		/// Name要素の値を設定します。
		/// </summary>
		/// <param name='name'>設定するName要素の値</param>
		public bool SetName(Name name)
		{
			bool returnValue = false;
			// A third call returns false and is not added; entries cannot be removed, so the first
			// two stay.
			if(2 > this.name.Count)
			{
				this.name.Add(name);
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Name要素の値を取得します。
		/// </summary>
		/// <returns>Name要素の値</returns>
		public System.Collections.ArrayList GetName()
		{
			return name;
		}

		/// <summary>
		/// Device要素の値を設定します。
		/// </summary>
		/// <param name='device'>設定するDevice要素の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・Network
		/// ・HDD
		/// ・Optical Disc
		/// ・Tape
		/// </remarks>
		public bool SetDevice(string device)
		{
			bool returnValue = false;

			if(null == device)
			{
				this.device = null;
				returnValue = true;
			}
			else if((device == "Network")
				||	(device == "HDD")
				||	(device == "Optical Disc")
				||	(device == "Tape"))
			{
				this.device = device;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Dev要素の値を取得します。
		/// </summary>
		/// <returns>Device要素の値</returns>
		public string GetDevice()
		{
			return device;
		}
	}

	/// <summary>
	/// Name要素に対応したデータクラスです。
	/// </summary>
	public class Name
	{
		protected string name;
		protected string layer = null;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public Name()
		{
		}
		
		/// <summary>
		/// Name要素の値を設定します。
		/// </summary>
		/// <param name='name'>設定するName要素の値</param>
		public void SetName(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Name要素の値を取得します。
		/// </summary>
		/// <returns>Name要素の値</returns>
		public string GetName()
		{
			return name;
		}

		/// <summary>
		/// Layer要素の値を設定します。
		/// </summary>
		/// <param name='layer'>設定するLayer属性の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・ 0
		/// ・ 1
		/// </remarks>
		public bool SetLayer(string layer)
		{
			bool returnValue = false;

			// Same rule as ImageFile.SetLayer: null is accepted by the setter but rejected by the
			// writer.
			if(null == layer)
			{
				this.layer = null;
				returnValue = true;
			}
			else if((layer == "0")
				||	(layer == "1"))
			{
				this.layer = layer;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer要素の値を取得します。
		/// </summary>
		/// <returns>Layer要素の値</returns>
		public string GetLayer()
		{
			return layer;
		}
	}

	/// <summary>
	/// CP_Info要素に対応したデータクラスです。
	/// </summary>
	public class CpInfo
	{
		/// <summary>
		/// Starts null, while the other defaults are "00"; the writer rejects a null field, so
		/// version and the other fields without a default must be set.
		/// </summary>
		protected string version = null;
		protected string m_layerType;
		/// <summary>
		/// Defaults of "00" let BCA_Flag and Region pass the writer's null check without a setter
		/// call.
		/// </summary>
		protected string m_bcaFlag = "00";
		protected string m_cpMode;
		protected string m_region = "00";

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public CpInfo()
		{
		}
		
		/// <summary>
		/// version要素の値を設定します。
		/// </summary>
		/// <param name='version'>設定するversion要素の値</param>
		public bool SetVersion(string version)
		{
			// Written as a guard, but with the same rule as the other SetVersion methods: null or
			// exactly four characters.
			if (null != version && 4 != version.Length)
			{
				return false;
			}
			this.version = version;
			return true;
		}

		/// <summary>
		/// version要素の値を取得します。
		/// </summary>
		/// <returns>version要素の値</returns>
		public string GetVersion()
		{
			return version;
		}
		
		/// <summary>
		/// Layer_Type要素の値を設定します。
		/// </summary>
		/// <param name='layerType'>設定するLayer_Type要素の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・00
		/// ・01
		/// ・10
		/// ・11
		/// </remarks>
		public bool SetLayerType(string layerType)
		{
			bool returnValue = false;

			if(null == layerType)
			{
				m_layerType = null;
				returnValue = true;
			}
			else if((layerType == "00")		// 二進数表記
				||	(layerType == "01")
				||	(layerType == "10")
				||	(layerType == "11"))
			{
				m_layerType = layerType;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Layer_Type要素の値を取得します。
		/// </summary>
		/// <returns>Layer_Type要素の値</returns>
		public string GetLayerType()
		{
			return m_layerType;
		}
		
		/// <summary>
		/// BCA_Flag要素の値を設定します。
		/// </summary>
		/// <param name='bcaFlag'>設定するBCA_Flag要素の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・00 :BDではない場合
		/// ・01 :BD-ROMの場合
		/// </remarks>
		public bool SetBcaFlag(string bcaFlag)
		{
			bool returnValue = false;

			if(null == bcaFlag)
			{
				m_bcaFlag = null;
				returnValue = true;
			}
			else if( ("00" == bcaFlag)
				||	("01" == bcaFlag))
			{
				m_bcaFlag = bcaFlag;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// BCA_Flag要素の値を取得します。
		/// </summary>
		/// <returns>BCA_Flag要素の値</returns>
		public string GetBcaFlag()
		{
			return m_bcaFlag;
		}

		/// <summary>
		/// CP_Mode要素の値を設定します。
		/// </summary>
		/// <param name='cpMode'>設定するCP_Mode要素の値</param>
		/// <remarks>
		/// 値は以下のいずれかを指定してください。
		/// ・00 :DVD or BD-RE、BD-R、BD-ROM
		/// ・80 :CPRM for BD
		/// </remarks>
		public bool SetCpMode(string cpMode)
		{
			bool returnValue = false;

			if(null == cpMode)
			{
				m_cpMode = null;
				returnValue = true;
			}
			else if((cpMode == "00")
				||	(cpMode == "80"))
			{
				m_cpMode = cpMode;
				returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// CP_Mode要素の値を取得します。
		/// </summary>
		/// <returns>CP_Mode要素の値</returns>
		public string GetCpMode()
		{
			return m_cpMode;
		}

		/// <summary>
		/// Region要素の値を設定します。
		/// </summary>
		/// <param name='region'>設定するRegion要素の値</param>
		public void SetRegion(string region)
		{
			// Region is not checked; any value, including null, is stored, and null later makes
			// the writer fail.
			m_region = region;
		}

		/// <summary>
		/// Region要素の値を取得します。
		/// </summary>
		/// <returns>Region要素の値</returns>
		public string GetRegion()
		{
			return m_region;
		}
	}

	/// <summary>
	/// CMF_Info要素に対応したデータクラスです。
	/// </summary>
	public class CmfInfo
	{
		/// <summary>
		/// All four values must be set explicitly before AddDW; a CmfInfo that is only constructed
		/// fails the flag check.
		/// </summary>
		protected bool m_bdRomCmf = false;
		protected bool m_sonyCmf = false;
		protected bool m_bdp = false;
		protected bool m_sk = false;
		protected bool m_bdRomCmfFlg = false;
		protected bool m_sonyCmfFlg = false;
		protected bool m_bdpFlg = false;
		protected bool m_skFlg = false;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public CmfInfo()
		{
		}
		
		/// <summary>
		/// BDROM_CMF要素の値を設定します。
		/// </summary>
		/// <param name='bdRomCmf'>設定するBDROM_CMF要素の値</param>
		public void SetBDRomCmf(bool bdRomCmf)
		{
			m_bdRomCmf = bdRomCmf;
			m_bdRomCmfFlg = true;
		}

		/// <summary>
		/// BDROM_CMF要素の値を取得します。
		/// </summary>
		/// <returns>BDROM_CMF要素の値</returns>
		public bool GetBDRomCmf()
		{
			return m_bdRomCmf;
		}

		/// <summary>
		/// BDROM_CMF要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>BDROM_CMF要素が設定されているかどうか</returns>
		public bool IsBDRomCmfFlg()
		{
			return m_bdRomCmfFlg;
		}

		/// <summary>
		/// SONY_CMF要素の値を設定します。
		/// </summary>
		/// <param name='sonyCmf'>設定するSONY_CMF要素の値</param>
		public void SetSonyCmf(bool sonyCmf)
		{
			m_sonyCmf = sonyCmf;
			m_sonyCmfFlg = true;
		}

		/// <summary>
		/// SONY_CMF要素の値を取得します。
		/// </summary>
		/// <returns>SONY_CMF要素の値</returns>
		public bool GetSonyCmf()
		{
			return m_sonyCmf;
		}

		/// <summary>
		/// SONY_CMF要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>SONY_CMF要素が設定されているかどうか</returns>
		public bool IsSonyCmfFlg()
		{
			return m_sonyCmfFlg;
		}

		/// <summary>
		/// BDP要素の値を設定します。
		/// </summary>
		/// <param name='bdp'>設定するBDP要素の値</param>
		public void SetBdp(bool bdp)
		{
			m_bdp = bdp;
			m_bdpFlg = true;
		}

		/// <summary>
		/// BDP要素の値を取得します。
		/// </summary>
		/// <returns>BDP要素の値</returns>
		public bool GetBdp()
		{
			return m_bdp;
		}

		/// <summary>
		/// BDP要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>BDP要素が設定されているかどうか</returns>
		public bool IsBdpFlg()
		{
			return m_bdpFlg;
		}

		/// <summary>
		/// SK要素の値を設定します。
		/// </summary>
		/// <param name='sk'>設定するSK要素の値</param>
		public void SetSk(bool sk)
		{
			m_sk = sk;
			m_skFlg = true;
		}

		/// <summary>
		/// SK要素の値を取得します。
		/// </summary>
		/// <returns>SK要素の値</returns>
		public bool GetSk()
		{
			return m_sk;
		}

		/// <summary>
		/// SK要素が設定されているかどうかを返します
		/// </summary>
		/// <returns>SK要素が設定されているかどうか</returns>
		public bool IsSkFlg()
		{
			return m_skFlg;
		}
	}
}
