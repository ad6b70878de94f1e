/*
 * Holds header fields for a disc information list: a string identifier and six byte fields. Each
 * byte field pairs with a flag that its setter raises, so a reader can tell which header values
 * were supplied, while the getters return 0 for anything never set. The identifier has no flag and
 * stays null until set.
 */
namespace QuareTor.Database
{
	public class ListHeader
	{
		/// <summary>
		/// Has no flag; it is null until SetDiscInformationIdentifier is called and is stored
		/// without checking length or content.
		/// </summary>
		protected string m_discInformationIdentifier;
		protected byte m_diFormat;
		protected byte m_numOfDiUnitsInEachDiBlock;
		protected byte m_numOfLayerToWhichThisDiUnitApplies;
		protected byte m_diUnitSeqNumInDiBlock;
		/// <summary>
		/// Although named a flag, this is an ordinary byte value with its own set flag,
		/// m_configurationFlagFlg, beside it.
		/// </summary>
		protected byte m_configurationFlag;
		protected byte m_numOfBiBytesInUseInThisDiUnit;
		protected bool m_diFormatFlg;
		protected bool m_numOfDiUnitsInEachDiBlockFlg;
		protected bool m_numOfLayerToWhichThisDiUnitAppliesFlg;
		protected bool m_diUnitSeqNumInDiBlockFlg;
		protected bool m_configurationFlagFlg;
		protected bool m_numOfBiBytesInUseInThisDiUnitFlg;
		
		/// <summary>
		/// Flags start false explicitly, while the byte values are left at their default of 0.
		/// </summary>
		public	ListHeader()
		{
			this.m_discInformationIdentifier = null;
			this.m_diFormatFlg = false;
			this.m_numOfDiUnitsInEachDiBlockFlg = false;
			this.m_numOfLayerToWhichThisDiUnitAppliesFlg = false;
			this.m_diUnitSeqNumInDiBlockFlg = false;
			this.m_configurationFlagFlg = false;
			this.m_numOfBiBytesInUseInThisDiUnitFlg = false;
		}
		
		public void SetDiscInformationIdentifier(string discInformationIdentifier)
		{
			this.m_discInformationIdentifier = discInformationIdentifier;
		}
		
		public string GetDiscInformationIdentifier()
		{
			return this.m_discInformationIdentifier;
		}
		
		public void SetDiFormat(byte diFormat)
		{
			this.m_diFormat = diFormat;
			this.m_diFormatFlg = true;
		}
		
		public byte GetDiFormat()
		{
			return this.m_diFormat;
		}
		
		public bool IsDiFormatFlg()
		{
			return this.m_diFormatFlg;
		}
		
		/// <summary>
		/// Counts are bytes, so any value from 0 to 255 is stored unchecked, and a count of 0 still
		/// raises the flag.
		/// </summary>
		public void SetNumOfDiUnitsInEachDiBlock(byte numOfDiUnitsInEachDiBlock)
		{
			this.m_numOfDiUnitsInEachDiBlock = numOfDiUnitsInEachDiBlock;
			this.m_numOfDiUnitsInEachDiBlockFlg = true;
		}
		
		public byte GetNumOfDiUnitsInEachDiBlock()
		{
			return this.m_numOfDiUnitsInEachDiBlock;
		}
		
		public bool IsNumOfDiUnitsInEachDiBlockFlg()
		{
			return this.m_numOfDiUnitsInEachDiBlockFlg;
		}
		
		public void SetNumOfLayerToWhichThisDiUnitApplies(byte numOfLayerToWhichThisDiUnitApplies)
		{
			this.m_numOfLayerToWhichThisDiUnitApplies = numOfLayerToWhichThisDiUnitApplies;
			this.m_numOfLayerToWhichThisDiUnitAppliesFlg = true;
		}
		
		public byte GetNumOfLayerToWhichThisDiUnitApplies()
		{
			return this.m_numOfLayerToWhichThisDiUnitApplies;
		}
		
		public bool IsNumOfLayerToWhichThisDiUnitAppliesFlg()
		{
			return this.m_numOfLayerToWhichThisDiUnitAppliesFlg;
		}
		
		/// <summary>
		/// No check compares this sequence number with the unit count set above.
		/// </summary>
		public void SetDiUnitSeqNumInDiBlock(byte diUnitSeqNumInDiBlock)
		{
			this.m_diUnitSeqNumInDiBlock = diUnitSeqNumInDiBlock;
			this.m_diUnitSeqNumInDiBlockFlg = true;
		}
		
		public byte GetDiUnitSeqNumInDiBlock()
		{
			return this.m_diUnitSeqNumInDiBlock;
		}
		
		public bool IsDiUnitSeqNumInDiBlockFlg()
		{
			return this.m_diUnitSeqNumInDiBlockFlg;
		}
		
		public void SetConfigurationFlag(byte configurationFlag)
		{
			this.m_configurationFlag = configurationFlag;
			this.m_configurationFlagFlg = true;
		}
		
		public byte GetConfigurationFlag()
		{
			return this.m_configurationFlag;
		}
		
		public bool IsConfigurationFlagFlg()
		{
			return this.m_configurationFlagFlg;
		}
		
		/// <summary>
		/// Setting again overwrites the byte and keeps the flag true.
		/// </summary>
		public void SetNumOfBiBytesInUseInThisDiUnit(byte numOfBiBytesInUseInThisDiUnit)
		{
			this.m_numOfBiBytesInUseInThisDiUnit = numOfBiBytesInUseInThisDiUnit;
			this.m_numOfBiBytesInUseInThisDiUnitFlg = true;
		}
		
		public byte GetNumOfBiBytesInUseInThisDiUnit()
		{
			return this.m_numOfBiBytesInUseInThisDiUnit;
		}
		
		public bool IsNumOfBiBytesInUseInThisDiUnitFlg()
		{
			return this.m_numOfBiBytesInUseInThisDiUnitFlg;
		}
	}
}
