using System;

namespace FileAllocator
{
	/// <summary>
	/// Copy protection information of a Sony CMF disc, as SonyCMF_CP_Info and SonyCMF_Filename
	/// of the FS descriptor give it; CAllocator.CreateCPTableFile writes the CP table from it.
	/// </summary>
	public class CCPInfoSonyCMF : CCPInfo
	{
		private string			m_version;
		private byte			m_cpMode;
		private string			m_uniqueID;
		private byte			m_bcaFlag;
		private byte			m_regionCode;
		private uint			m_layerSize;
		private string			m_cpTblPath;
		private string			m_cpTblPath0;
		private string			m_cpTblPath1;
		private CCPTableFile	m_cpTableFile;

		public CCPInfoSonyCMF()
		{
			m_version = "";
			m_uniqueID = "";
			m_cpTblPath = "";
			m_cpTblPath0 = "";
			m_cpTblPath1 = "";
		}

		/// <summary>
		/// Version of the CP information (descriptor text, e.g. "1.00").
		/// </summary>
		public string Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		public byte CpMode
		{
			get { return m_cpMode; }
			set { m_cpMode = value; }
		}

		public string UniqueID
		{
			get { return m_uniqueID; }
			set { m_uniqueID = value; }
		}

		public byte BCAFlag
		{
			get { return m_bcaFlag; }
			set { m_bcaFlag = value; }
		}

		/// <summary>
		/// 0 when the descriptor gives no region code.
		/// </summary>
		public byte RegionCode
		{
			get { return m_regionCode; }
			set { m_regionCode = value; }
		}

		/// <summary>
		/// The maximum layer size of the disc in sectors (Layer_Info/Layer_max_size).
		/// </summary>
		public uint LayerSize
		{
			get { return m_layerSize; }
			set { m_layerSize = value; }
		}

		/// <summary>
		/// Output path of the CP table of a single-layer disc (CPTBL).
		/// </summary>
		public string CpTblPath
		{
			get { return m_cpTblPath; }
			set { m_cpTblPath = value; }
		}

		/// <summary>
		/// Output path of layer 0's CP table of a two-layer disc (CPTBL_0).
		/// </summary>
		public string CpTblPath0
		{
			get { return m_cpTblPath0; }
			set { m_cpTblPath0 = value; }
		}

		/// <summary>
		/// Output path of layer 1's CP table of a two-layer disc (CPTBL_1).
		/// </summary>
		public string CpTblPath1
		{
			get { return m_cpTblPath1; }
			set { m_cpTblPath1 = value; }
		}

		/// <summary>
		/// The CP table written last; null until CreateCPTableFile has run.
		/// </summary>
		public CCPTableFile CPTableFile
		{
			get { return m_cpTableFile; }
			set { m_cpTableFile = value; }
		}
	}
}
