/*
 * Collects disc information values: a string type identifier, a uint allocation figure and nine
 * byte fields. Every numeric value pairs with a flag that its setter raises, so a consumer can
 * tell which fields were supplied before reading them. The getters alone return 0 for unset
 * values. The string identifier has no flag, and null means unset. No setter checks ranges, so any
 * value is stored as given.
 */
namespace QuareTor.Database
{
	public class DiscInformationData
	{
		/// <summary>
		/// Null until SetDiscTypeIdentifier is called, and stored with no length or content check.
		/// </summary>
		protected string m_discTypeIdentifier;
		protected byte m_discSize;
		protected byte m_discClass;
		protected byte m_discVersion;
		protected byte m_discStructureNumOfRecLayer;
		protected byte m_discStructureTypeOfRecLayer;
		protected byte m_channelBitLength;
		protected byte m_ppPolarityFlagsBits;
		protected byte m_bcaDescriptor;
		protected byte m_maxTransRateOfApp;
		/// <summary>
		/// This is the only uint field here, so unlike the byte fields it can hold values above
		/// 255.
		/// </summary>
		protected uint m_dataZoneAllocAUN;
		/// <summary>
		/// Flags start false in the constructor and only the matching setter raises them. No method
		/// here lowers them again, so one set marks the field for the object's life.
		/// </summary>
		protected bool m_discSizeFlg;
		protected bool m_discClassFlg;
		protected bool m_discVersionFlg;
		protected bool m_discStructureNumOfRecLayerFlg;
		protected bool m_discStructureTypeOfRecLayerFlg;
		protected bool m_channelBitLengthFlg;
		protected bool m_ppPolarityFlagsBitsFlg;
		protected bool m_bcaDescriptorFlg;
		protected bool m_maxTransRateOfAppFlg;
		protected bool m_dataZoneAllocAUNFlg;
		
		public	DiscInformationData()
		{
			this.m_discTypeIdentifier = null;
			this.m_discSizeFlg = false;
			this.m_discClassFlg = false;
			this.m_discVersionFlg = false;
			this.m_discStructureNumOfRecLayerFlg = false;
			this.m_discStructureTypeOfRecLayerFlg = false;
			this.m_channelBitLengthFlg = false;
			this.m_ppPolarityFlagsBitsFlg = false;
			this.m_bcaDescriptorFlg = false;
			this.m_maxTransRateOfAppFlg = false;
			this.m_dataZoneAllocAUNFlg = false;
		}
		
		public void SetDiscTypeIdentifier(string discTypeIdentifier)
		{
			this.m_discTypeIdentifier = discTypeIdentifier;
		}
		
		public string GetDiscTypeIdentifier()
		{
			return this.m_discTypeIdentifier;
		}
		
		/// <summary>
		/// Raises the flag even for 0. After SetDiscSize(0), IsDiscSizeFlg reports true while
		/// GetDiscSize returns the same 0 it returned before.
		/// </summary>
		public void SetDiscSize(byte discSize)
		{
			this.m_discSize = discSize;
			this.m_discSizeFlg = true;
		}
		
		public byte GetDiscSize()
		{
			return this.m_discSize;
		}
		
		/// <summary>
		/// Returns false until SetDiscSize has run at least once.
		/// </summary>
		public bool IsDiscSizeFlg()
		{
			return this.m_discSizeFlg;
		}
		
		public void SetDiscClass(byte discClass)
		{
			this.m_discClass = discClass;
			this.m_discClassFlg = true;
		}
		
		public byte GetDiscClass()
		{
			return this.m_discClass;
		}
		
		public bool IsDiscClassFlg()
		{
			return this.m_discClassFlg;
		}
		
		public void SetDiscVersion(byte discVersion)
		{
			this.m_discVersion = discVersion;
			this.m_discVersionFlg = true;
		}
		
		public byte GetDiscVersion()
		{
			return this.m_discVersion;
		}
		
		public bool IsDiscVersionFlg()
		{
			return this.m_discVersionFlg;
		}
		
		public void SetDiscStructureNumOfRecLayer(byte discStructureNumOfRecLayer)
		{
			this.m_discStructureNumOfRecLayer = discStructureNumOfRecLayer;
			this.m_discStructureNumOfRecLayerFlg = true;
		}
		
		public byte GetDiscStructureNumOfRecLayer()
		{
			return this.m_discStructureNumOfRecLayer;
		}
		
		public bool IsDiscStructureNumOfRecLayerFlg()
		{
			return this.m_discStructureNumOfRecLayerFlg;
		}
		
		public void SetDiscStructureTypeOfRecLayer(byte discStructureTypeOfRecLayer)
		{
			this.m_discStructureTypeOfRecLayer = discStructureTypeOfRecLayer;
			this.m_discStructureTypeOfRecLayerFlg = true;
		}
		
		public byte GetDiscStructureTypeOfRecLayer()
		{
			return this.m_discStructureTypeOfRecLayer;
		}
		
		public bool IsDiscStructureTypeOfRecLayerFlg()
		{
			return this.m_discStructureTypeOfRecLayerFlg;
		}
		
		public void SetChannelBitLength(byte channelBitLength)
		{
			this.m_channelBitLength = channelBitLength;
			this.m_channelBitLengthFlg = true;
		}
		
		public byte GetChannelBitLength()
		{
			return this.m_channelBitLength;
		}
		
		public bool IsChannelBitLengthFlg()
		{
			return this.m_channelBitLengthFlg;
		}
		
		/// <summary>
		/// Stored whole as one byte; the class does not split it into separate bits.
		/// </summary>
		public void SetPpPolarityFlagsBits(byte ppPolarityFlagsBits)
		{
			this.m_ppPolarityFlagsBits = ppPolarityFlagsBits;
			this.m_ppPolarityFlagsBitsFlg = true;
		}
		
		public byte GetPpPolarityFlagsBits()
		{
			return this.m_ppPolarityFlagsBits;
		}
		
		public bool IsPpPolarityFlagsBitsFlg()
		{
			return this.m_ppPolarityFlagsBitsFlg;
		}
		
		public void SetBcaDescriptor(byte bcaDescriptor)
		{
			this.m_bcaDescriptor = bcaDescriptor;
			this.m_bcaDescriptorFlg = true;
		}
		
		public byte GetBcaDescriptor()
		{
			return this.m_bcaDescriptor;
		}
		
		public bool IsBcaDescriptorFlg()
		{
			return this.m_bcaDescriptorFlg;
		}
		
		public void SetMaxTransRateOfApp(byte maxTransRateOfApp)
		{
			this.m_maxTransRateOfApp = maxTransRateOfApp;
			this.m_maxTransRateOfAppFlg = true;
		}
		
		public byte GetMaxTransRateOfApp()
		{
			return this.m_maxTransRateOfApp;
		}
		
		public bool IsMaxTransRateOfAppFlg()
		{
			return this.m_maxTransRateOfAppFlg;
		}
		
		/// <summary>
		/// Setting the same field twice overwrites the value and leaves the flag true.
		/// </summary>
		public void SetDataZoneAllocAUN(uint dataZoneAllocAUN)
		{
			this.m_dataZoneAllocAUN = dataZoneAllocAUN;
			this.m_dataZoneAllocAUNFlg = true;
		}
		
		public uint GetDataZoneAllocAUN()
		{
			return this.m_dataZoneAllocAUN;
		}
		
		public bool IsDataZoneAllocAUNFlg()
		{
			return this.m_dataZoneAllocAUNFlg;
		}
	}
}
