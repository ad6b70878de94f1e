using System;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// BD9用のディスク情報ファイルのInformationData/DiscInfo情報
	/// </summary>
	public class Bd9Info
	{
		/// <summary>Version number</summary>
		protected string version;
		/// <summary>Disc category</summary>
		protected string discCategory;
		/// <summary>Maximum transfer rate</summary>
		protected string maxTransferRate;
		/// <summary>Disc size</summary>
		protected string discSize;
		/// <summary>Type of Recorded Layer</summary>
		protected string typeOfRecordedLayer;
		/// <summary>Track Path</summary>
		protected string trackPath;
		/// <summary>Disc Type</summary>
		protected string discType;
		/// <summary>Channel Bit Length</summary>
		protected string channelBitLength;
		/// <summary>First physical sector number</summary>
		protected string firstPhysicalSectorNumber;
		/// <summary>BCA Flag</summary>
		protected string bcaFlag;
		/// <summary>CPS Sector Data</summary>
		protected CpsSector cpsSector;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Bd9Info()
		{
			// These fields have no setters, so the values assigned here are the only ones their
			// getters ever return.
			this.version = "0001";
			this.discCategory = "0000";
			this.maxTransferRate = "0011";
			this.discSize = "120";
			this.typeOfRecordedLayer = "0001";
			// Track path, disc type and channel bit length start as null, meaning not specified.
			// Their setters accept null again to reset them.
			this.trackPath = null;
			this.discType = null;
			this.bcaFlag = "0";
			this.channelBitLength = null;
			// The first physical sector number is kept as a 6-character string and is not
			// converted to a number here.
			this.firstPhysicalSectorNumber = "030000";
		}

		#region 固定値情報取得メソッド

		/// <summary>
		/// Version number情報の取得
		/// </summary>
		/// <returns>固定値4桁の文字列</returns>
		public string GetVersion()
		{
			return this.version;
		}

		/// <summary>
		/// Disc category情報の取得
		/// </summary>
		/// <returns>固定値4桁の文字列</returns>
		public string GetDiscCategory()
		{
			return this.discCategory;
		}

		/// <summary>
		/// Maximum transfer rate情報の取得
		/// </summary>
		/// <returns>固定値4桁の文字列</returns>
		public string GetMaxTransferRate()
		{
			return this.maxTransferRate;
		}

		/// <summary>
		/// Disc size情報の取得
		/// </summary>
		/// <returns>固定値3桁の文字列</returns>
		public string GetDiscSize()
		{
			return this.discSize;
		}

		/// <summary>
		/// Type of Recorded Layer情報の取得
		/// </summary>
		/// <returns>固定値4桁の文字列</returns>
		public string GetTypeOfRecordedLayer()
		{
			return this.typeOfRecordedLayer;
		}

		/// <summary>
		/// First physical sector number情報の取得
		/// </summary>
		/// <returns>固定値6桁の文字列</returns>
		public string GetFirstPhysicalSectorNumber()
		{
			return this.firstPhysicalSectorNumber;
		}
		#endregion

		#region 引数が不正な場合にはfalseを返却。セットに成功した場合はtrueを返却

		/// <summary>
		/// Track Path情報を設定
		/// </summary>
		/// <param name="trackPath">PTP or OTP以外はfalse</param>
		/// <returns></returns>
		public bool SetTrackPath(string trackPath)
		{
			bool ret = false;
			// Unlike the PACUnknownRules setters, null is accepted and clears the field. Only
			// "PTP" or "OTP", compared case-sensitively, are stored otherwise.
			if(trackPath == null)
			{
				this.trackPath = null;
				ret = true;
			}
			else if(trackPath == "PTP" || trackPath == "OTP")
			{
				this.trackPath = trackPath;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Track Path情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetTrackPath()
		{
			return this.trackPath;
		}

		/// <summary>
		/// Disc Type情報を設定
		/// </summary>
		/// <param name="discType">"A" or "C"以外はfalse</param>
		/// <returns></returns>
		public bool SetDiscType(string discType)
		{
			bool ret = false;
			if(discType == null)
			{
				this.discType = null;
				ret = true;
			}
			else if(discType == "A" || discType == "C")
			{
				this.discType = discType;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Disc Type情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetDiscType()
		{
			return this.discType;
		}

		/// <summary>
		/// Channel Bit Length情報を設定
		/// </summary>
		/// <param name="channelBitLength">0.133 or 0.147以外はfalse</param>
		/// <returns></returns>
		public bool SetChannelBitLength(string channelBitLength)
		{
			bool ret = false;
			if(channelBitLength == null)
			{
				this.channelBitLength = null;
				ret = true;
			}
			else if(channelBitLength == "0.133" || channelBitLength == "0.147")
			{
				this.channelBitLength = channelBitLength;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Channel Bit Length情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetChannelBitLength()
		{
			return this.channelBitLength;
		}

		/// <summary>
		/// BCA Flag情報を設定
		/// </summary>
		/// <param name="bcaFlag">"0" or "1"以外はfalse</param>
		/// <returns></returns>
		public bool SetBcaFlag(string bcaFlag)
		{
			bool ret = false;
			if(bcaFlag == null)
			{
				// Null clears the flag even though the constructor starts it at "0". Callers may
				// therefore get null from GetBcaFlag.
				this.bcaFlag = null;
				ret = true;
			}
			else if(bcaFlag == "0" || bcaFlag == "1")
			{
				this.bcaFlag = bcaFlag;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// BCA Flag情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetBcaFlag()
		{
			return this.bcaFlag;
		}
		#endregion

		/// <summary>
		/// CPS Sector情報のセット
		/// </summary>
		/// <param name="cpsSector"></param>
		public void SetCpsSector(CpsSector cpsSector)
		{
			// No null check is made, and the field stays null until this is called, so
			// GetCpsSector may return null.
			this.cpsSector = cpsSector;
		}

		/// <summary>
		/// CPS Sector情報の取得
		/// </summary>
		/// <returns></returns>
		public CpsSector GetCpsSector()
		{
			return this.cpsSector;
		}
	}
}
