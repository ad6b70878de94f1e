namespace QuareTor.Xml
{
	// *********************************************
	///<summary>
	/// XMLスキーマチェック項目のビットフラグ
	/// </summary>
	// *********************************************
	internal struct XmlCheckItem
	{
		// チェック項目ビットフラグ
		public const int	ElemName	= 0x01;	// 要素名
		/// <summary>
		/// Each item is a separate bit, so several checks can be combined with OR, e.g. ElemName |
		/// AttrValue = 0x09.
		/// </summary>
		public const int	ElemValue	= 0x02;	// 要素値
		public const int	AttrName	= 0x04;	// 属性名
		public const int	AttrValue	= 0x08;	// 属性値
	}
}
