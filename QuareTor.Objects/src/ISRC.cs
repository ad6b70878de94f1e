using System;

namespace QuareTor.Objects
{
	/// <summary>
	/// ISRC (国際標準レコーディングコード)
	/// </summary>
	[Serializable]
	public struct ISRC
	{
		/// <summary>
		/// All four parts are kept as strings, so leading zeros are preserved.
		/// </summary>
		public string	CountryCode;		// 国コード
		public string	CopyrightHolder;	// 登録者コード
		public string	RecordingYear;		// 録音年
		public string	RecordingNumber;	// 録音番号
	}
}
