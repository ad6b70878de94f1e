/************************************************************/
/*                                                          */
/*  Disc Information Data Field 抽象化                      */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Disc Information Data Field抽象化
	/// </summary>
	public class DiscInformationData
	{
		/// <summary>Disc Type識別氏</summary>
		protected string discTypeIdentifier;
		/// <summary>ディスク サイズ</summary>
		protected byte[] discSize;
		/// <summary>ディスク分類</summary>
		protected byte[] discClass;
		/// <summary>ディスク バージョン</summary>
		protected byte[] discVersion;
		/// <summary>記録レイヤ層数</summary>
		protected byte[] discStructureNumOfRecLayer;
		/// <summary>レイヤのタイプ</summary>
		protected byte[] discStructureTypeOfRecLayer;
		/// <summary>チャネルビット長</summary>
		protected byte[] channelBitLength;
		/// <summary>ポジション・ポーラリティフラグ</summary>
		protected byte[] ppPolarityFlagBits;
		/// <summary>BCA別ファイル記録フラグ</summary>
		protected byte[] bcaDescriptor;
		/// <summary>アプリケーション標準転送レート</summary>
		protected byte[] maxTransRateOfApp;
		/// <summary>Data Zone 開始AUN番号</summary>
		protected byte[] dataZoneAllocAun;	
		/// <summary>DVDハイブリットプログラム専用情報</summary>
		protected byte[] m_dVDHybrid;
		/// <summary>CD-ROMハイブリットプログラム専用情報</summary>
		protected byte[] m_cDHybrid;
		/// <summary>ディスク作成日時(日時バイナリ)</summary>
		protected byte[] m_timeStamp;
		/// <summary>ディスク記録レイヤー作成フラグ</summary>
		protected bool discStructureNumOfRecLayerFlg;
		/// <summary>
		/// ディスク情報データ用に、各Unit構築クラスのインスタンスを生成します。
		/// </summary>
		/// <param name="flg">false：Disc Information Unit 0,true:Disc Information Unit 1</param>
		public DiscInformationData(bool flg)
		{
			// The single-byte fields are one-element arrays for the same reason as in the list
			// header: getters return byte[].
			discSize = new byte[1];
			discClass = new byte[1];
			discVersion = new byte[1];
			discStructureNumOfRecLayer = new byte[1];
			discStructureTypeOfRecLayer = new byte[1];
			channelBitLength = new byte[1];
			ppPolarityFlagBits = new byte[1];
			bcaDescriptor = new byte[1];
			maxTransRateOfApp = new byte[1];
			discTypeIdentifier = "BDO";
			discSize[0] = 0;
			discClass[0] = 0;
			discVersion[0] = 1;
			discStructureNumOfRecLayer[0] = 2;
			discStructureTypeOfRecLayer[0] = 1;
			channelBitLength[0] = 1;
			ppPolarityFlagBits[0] = 0;
			bcaDescriptor[0] = 0x00;
			maxTransRateOfApp[0] = 0x00;
			// The flag selects the unit: false for unit 0, true for unit 1, and the two get
			// different 4-byte starting AUN values.
			if(!flg)
			{
				dataZoneAllocAun = new byte[]{0x00,0x10,0x00,0x00};
			} 
			else 
			{
				dataZoneAllocAun = new byte[]{0x01,0xEF,0xFF,0xFE};
			}
			m_dVDHybrid = new byte[1];
			m_cDHybrid = new byte[1];
			m_dVDHybrid[0] = 0x00;
			m_cDHybrid[0] = 0x00;
			// The timestamp starts as two zero bytes, matching the 2-byte length SetTimeStamp
			// requires.
			m_timeStamp = new byte[2];
			// The flag records only whether SetDiscStructureNumOfRecLayer was called, so it stays
			// false with the constructor default of 2.
			discStructureNumOfRecLayerFlg = false;
		}
		/// <summary>
		/// 指定したDisc Type識別子を設定します。
		/// </summary>
		/// <param name="discTypeIdentifier">Disc Type識別氏</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetDiscTypeIdentifier(string discTypeIdentifier)
		{
			bool ret = false;
			if (discTypeIdentifier == null)
			{
				this.discTypeIdentifier = null;
				ret = true;
			}
			else if (discTypeIdentifier.Length != 3)
			{
				// 3文字固定長
			}
			else
			{
				this.discTypeIdentifier = discTypeIdentifier;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Disc Type識別子を返します。
		/// </summary>
		/// <returns>Disc Type識別子</returns>
		public string GetDiscTypeIdentifier()
		{
			return discTypeIdentifier;
		}
		/// <summary>
		/// 指定したディスクサイズを設定します。
		/// </summary>
		/// <param name="discSize">ディスクサイズ</param>
		public void SetDiscSize(byte discSize)
		{
			this.discSize[0] = discSize;
		}
		/// <summary>
		/// ディスクサイズを返します。
		/// </summary>
		/// <returns>ディスクサイズ</returns>
		public byte[] GetDiscSize()
		{
			return discSize;
		}
		/// <summary>
		/// ディスク分類を設定します。
		/// </summary>
		/// <param name="discClass">ディスク分類</param>
		public void SetDiscClass(byte discClass)
		{
			this.discClass[0] = discClass;
		}
		/// <summary>
		/// ディスク分類を返します。
		/// </summary>
		/// <returns>ディスク分類</returns>
		public byte[] GetDiscClass()
		{
			return discClass;
		}
		/// <summary>
		/// ディスクフォーマットバージョンを設定します。
		/// </summary>
		/// <param name="discVersion">ディスクフォーマットバージョン</param>
		public void SetDiscVersion(byte discVersion)
		{
			this.discVersion[0] = discVersion;
		}
		/// <summary>
		/// ディスクフォーマットバージョンを返します。
		/// </summary>
		/// <returns>ディスクフォーマットバージョン</returns>
		public byte[] GetDiscVersion()
		{
			return discVersion;
		}
		/// <summary>
		/// 記録層のディスク記録レイヤー数を設定します。
		/// </summary>
		/// <param name="discStructureNumOfRecLayer">記録層のディスク記録レイヤー数</param>
		public void SetDiscStructureNumOfRecLayer(byte discStructureNumOfRecLayer)
		{
			this.discStructureNumOfRecLayer[0] = discStructureNumOfRecLayer;
			// Setting the flag even when the stored value equals the default lets callers tell an
			// explicit choice from the default.
			discStructureNumOfRecLayerFlg = true;
		}
		/// <summary>
		/// 記録層のディスク記録レイヤー数を返します。
		/// </summary>
		/// <returns>記録層のディスク記録レイヤー数</returns>
		public byte[] GetDiscStructureNumOfRecLayer()
		{
			return discStructureNumOfRecLayer;
		}
		/// <summary>
		/// 記録層のディスク記録レイヤー数をセットしたかを返します。
		/// </summary>
		/// <returns>セット済みであればtrue、それ以外であればfalse</returns>
		public bool IsDiscStructureNumOfRecLayerFlg()
		{
			return discStructureNumOfRecLayerFlg;
		}
		/// <summary>
		/// 記録層のレイヤータイプを設定します。
		/// </summary>
		/// <param name="discStructureTypeOfRecLayer">記録層のレイヤータイプ</param>
		public void SetDiscStructureTypeOfRecLayer(byte discStructureTypeOfRecLayer)
		{
			this.discStructureTypeOfRecLayer[0] = discStructureTypeOfRecLayer;
		}
		/// <summary>
		/// 記録層のレイヤータイプを返します。
		/// </summary>
		/// <returns>記録層のレイヤータイプ</returns>
		public byte[] GetDiscStructureTypeOfRecLayer()
		{
			return discStructureTypeOfRecLayer;
		}
		/// <summary>
		/// DVDハイブリットプログラム専用情報を設定します。
		/// </summary>
		/// <param name="dVDHybrid">DVDハイブリットプログラム専用情報</param>
		public void SetDVDHybrid(byte dVDHybrid)
		{
			this.m_dVDHybrid[0] = dVDHybrid;
		}
		/// <summary>
		/// DVDハイブリットプログラム専用情報を返します。
		/// </summary>
		/// <returns>DVDハイブリットプログラム専用情報</returns>
		public byte[] GetDVDHybrid()
		{
			return m_dVDHybrid;
		}
		/// <summary>
		/// CD-ROMハイブリットプログラム専用情報を設定します。
		/// </summary>
		/// <param name="cDHybrid">CD-ROMハイブリットプログラム専用情報</param>
		public void SetCDHybrid(byte cDHybrid)
		{
			this.m_cDHybrid[0] = cDHybrid;
		}
		/// <summary>
		/// CD-ROMハイブリットプログラム専用情報を返します。
		/// </summary>
		/// <returns>CD-ROMハイブリットプログラム専用情報</returns>
		public byte[] GetCDHybrid()
		{
			return m_cDHybrid;
		}
		/// <summary>
		/// チャネルビット長を設定します。
		/// </summary>
		/// <param name="channelBitLength">チャネルビット長</param>
		public void SetChannelBitLength(byte channelBitLength)
		{
			this.channelBitLength[0] = channelBitLength;
		}
		/// <summary>
		/// チャネルビット長を返します。
		/// </summary>
		/// <returns>チャネルビット長</returns>
		public byte[] GetChannelBitLength()
		{
			return channelBitLength;
		}
		/// <summary>
		/// ポジション・ポーラリティフラグを設定します。
		/// </summary>
		/// <param name="ppPolarityFlagBits">ポジション・ポーラリティフラグ</param>
		public void SetPpPolarityFlagBits(byte ppPolarityFlagBits)
		{
			this.ppPolarityFlagBits[0] = ppPolarityFlagBits;
		}
		/// <summary>
		/// ポジション・ポーラリティフラグを返します。
		/// </summary>
		/// <returns>ポジション・ポーラリティフラグ</returns>
		public byte[] GetPpPolarityFlagBits()
		{
			return ppPolarityFlagBits;
		}
		/// <summary>
		/// BCA別ファイル記録フラグを設定します。
		/// </summary>
		/// <param name="bcaDescriptor">BCA別ファイル記録フラグ</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetBcaDescriptor(byte bcaDescriptor)
		{
			bool ret = false;
			// Only 0 and 1 are valid; other values return false and the stored flag is kept.
			if (bcaDescriptor == 0 ||
				bcaDescriptor == 1)
			{
				this.bcaDescriptor[0] = bcaDescriptor;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// BCA別ファイル記録フラグを返します。
		/// </summary>
		/// <returns>BCA別ファイル記録フラグ</returns>
		public byte[] GetBcaDescriptor()
		{
			return bcaDescriptor;
		}
		/// <summary>
		/// アプリケーション標準転送レートを設定します。
		/// </summary>
		/// <param name="maxTransRateOfApp">アプリケーション標準転送レート</param>
		public void SetMaxTransRateOfApp(byte maxTransRateOfApp)
		{
			this.maxTransRateOfApp[0] = maxTransRateOfApp;
		}
		/// <summary>
		/// アプリケーション標準転送レートを返します。
		/// </summary>
		/// <returns>アプリケーション標準転送レート</returns>
		public byte[] GetMaxTransRateOfApp()
		{
			return maxTransRateOfApp;
		}
		/// <summary>
		/// Data Zone 先頭AUN番号を設定します。
		/// </summary>
		/// <param name="dataZoneAllocAun">Data Zone 先頭AUN番号</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetDataZoneAllocAun(byte[] dataZoneAllocAun)
		{
			bool ret = false;
			// A null array throws NullReferenceException here instead of returning false, unlike
			// the string setters.
			if (dataZoneAllocAun.Length != 4)
			{
				// 4バイト固定長
			}
			else
			{
				// The caller's array is stored without copying, so later changes to it by the
				// caller change this field too.
				this.dataZoneAllocAun = dataZoneAllocAun;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Data Zone 先頭AUN番号を返します。
		/// </summary>
		/// <returns>Data Zone 先頭AUN番号</returns>
		public byte[] GetDataZoneAllocAun()
		{
			return dataZoneAllocAun;
		}
		/// <summary>
		/// ディスク作成日時(日時バイナリ)を設定します。
		/// </summary>
		/// <param name="timeStamp">ディスク作成日時(日時バイナリ)</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetTimeStamp(byte[] timeStamp)
		{
			bool ret = false;
			// Exactly 2 bytes are required; a null argument throws instead of returning false.
			if (timeStamp.Length != 2)
			{
				// 2バイト固定長
			}
			else
			{
				this.m_timeStamp = timeStamp;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ディスク作成日時(日時バイナリ)を返します。
		/// </summary>
		/// <returns>ディスク作成日時(日時バイナリ)</returns>
		public byte[] GetTimeStamp()
		{
			return m_timeStamp;
		}
	}
}
