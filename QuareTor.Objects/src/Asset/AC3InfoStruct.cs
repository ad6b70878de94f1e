using System;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// AC3InfoStruct の概要の説明です。
	/// </summary>
	[Serializable]
	public struct AC3InfoStruct
	{
		public byte		SampleRateCode;			// sample_rate_code
		public byte		Bsid;					// bsid

		public byte		BitRateCode;			// bit_rate_code
		public byte		Bsmod;					// bsmod
		public byte		Acmod;					// acmod
		public byte		LfeOn;					// lfeon
		public byte		Full_svc;				// full_svc
		public byte		DsurMod;				// dsurmod

		public byte		LangCod;				// langcode
		public byte		LangCod2;				// langcode2
		/// <summary>
		/// Stored as a separate field rather than read from the frame data. The noted range is
		/// binary 000000 to 100000.
		/// </summary>
		public byte		FrameSizeCode;			// separated from frame data (only 000000 to 100000)

		public byte		NumChannels;			// cnannel数
		public byte		MainID;					// main_id
		public byte		AsvcFlag;				// asvc

		//for function string
		public bool		TextCode;
		public string	Text;
	}
}
