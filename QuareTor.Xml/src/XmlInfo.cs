namespace QuareTor.Xml
{
	/// <summary>
	/// XmlNode に名前空間の情報を加えられた情報をもつ構造体
	/// </summary>
	public struct XmlInfo
	{
		public XmlNamespaceInfo xmlNamespaceInfo;	// ネームスペースの情報
		public bool				isQualifiedElement;	// Element名は、指定したネームスペースのものか？(そうなら真)
		/// <summary>
		/// When true, attribute names are prefixed with xmlNamespaceInfo.xmlPrefix and created in
		/// xmlNamespaceURI.
		/// </summary>
		public bool				isQualifiedAttribute;	// 属性名は、指定したネームスペースのものか？(そうなら真)
	}

	/// <summary>
	/// 操作対象 XML ドキュメントの名前空間情報をもつ構造体
	/// </summary>
	public struct XmlNamespaceInfo
	{
		public string xmlNamespaceURI;	// 操作対象ドキュメントのネームスペースURI
		/// <summary>
		/// May be null with a URI set, but SetXmlInfo refuses a prefix without a URI.
		/// </summary>
		public string xmlPrefix;		// ネームスペースのプレフィクス
	}
}
