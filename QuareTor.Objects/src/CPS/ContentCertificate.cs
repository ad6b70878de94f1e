/*
 * Plain holder for one content certificate's header values, all starting at zero. AACSInfoAsset
 * keeps one per layer: Initialize leaves the first at layer number 0, and
 * UpdateTotalNumberOfLayers sets 1 on a second certificate when a second layer is added. The field
 * types fix the ranges, such as 0 to 255 for Layer_Number and 0 to 65535 for the ushort fields.
 */
namespace QuareTor.Objects.CPS
{
	public class ContentCertificate
	{
		private uint m_Total_Number_of_HashUnits = 0;

		private byte m_Layer_Number = 0;

		private ushort m_Number_of_Digests = 0;

		private ushort m_ApplicantID = 0;

		private uint m_ContentSequenceNumber = 0;

		private ushort m_MinimumCRLVersion = 0;

		private ushort m_Length_Format_Specific_Section = 0;

		//Constructor
		public ContentCertificate(){}

		//Property
		public uint Total_Number_of_HashUnits
		{
			get{return m_Total_Number_of_HashUnits;}
			set{m_Total_Number_of_HashUnits = value;}
		}

		public byte Layer_Number
		{
			get{return m_Layer_Number;}
			set{m_Layer_Number = value;}
		}

		public ushort Number_of_Digests
		{
			get{return m_Number_of_Digests;}
			set{m_Number_of_Digests = value;}
		}

		public ushort ApplicantID
		{
			get{return m_ApplicantID;}
			set{m_ApplicantID = value;}
		}

		public uint ContentSequenceNumber
		{
			get{return m_ContentSequenceNumber;}
			set{m_ContentSequenceNumber = value;}
		}

		public ushort MinimumCRLVersion
		{
			get{return m_MinimumCRLVersion;}
			set{m_MinimumCRLVersion = value;}
		}

		public ushort Length_Format_Specific_Section
		{
			get{return m_Length_Format_Specific_Section;}
			set{m_Length_Format_Specific_Section = value;}
		}
	}
}
