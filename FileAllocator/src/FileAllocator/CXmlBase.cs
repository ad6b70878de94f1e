namespace FileAllocator
{
	using System;
	using System.Text;
	using System.Xml;
	using MuxBase;

	/// <summary>
	/// Summary description for CXmlBase.
	/// </summary>
	public partial class CXmlBase
		:CMuxBase
	{
		private string				m_errStr;
		private ErrorDelegate		m_pED;
		private WarningDelegate		m_pWD;
		/*-------------------------*/
		private string				m_path;
		private XmlValidatingReader	m_xmlReader;
		private XmlDocument			m_xmlDoc;
		private XmlNode				m_root;
		private Encoding			m_enc;
		/*-------------------------*/
		/// <summary>
		/// Constractor
		/// </summary>
		public CXmlBase( ErrorDelegate pED, WarningDelegate pWD )
			:base( pED, pWD )
		{
			m_pED = pED;
			m_pWD = pWD;
		}

		/// <summary>
		/// Get Error String
		/// </summary>
		/// <returns></returns>
		public string GetErrorStr()
		{
			// Callers get an empty string instead of null when no error has been recorded.
			return (null == m_errStr) ? "" : m_errStr;
		}

		/// <summary>
		/// Open Notification Xml File
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool Open( string path )
		{
			XmlTextReader	rTmpXmlReader = null;
			Exception		rTmpError = null;

			// Any document already open is closed and dropped first, so a failed open leaves no
			// earlier document to save.
			Close();
			m_xmlDoc = null;
			m_path = path;

			try
			{
				rTmpXmlReader = new XmlTextReader( m_path );
				// 空白文字情報を保存するように指定
				rTmpXmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.Significant;
				// With no resolver on either reader, external DTDs and entities are not fetched
				// while loading.
				rTmpXmlReader.XmlResolver = null;
				m_xmlReader = new XmlValidatingReader( rTmpXmlReader );
				m_xmlReader.XmlResolver = null;
				// Schema validation applies only to schemas the document itself names; any error
				// ends the load and is stored as the error string.
				m_xmlReader.ValidationType = ValidationType.Schema;
				m_xmlDoc = new XmlDocument();
				m_xmlDoc.Load( m_xmlReader );
				m_root = m_xmlDoc.DocumentElement;
				// The result of the encoding read is ignored, so a file without a declaration
				// still opens with a null encoding.
				ReadEncording();
				return true;
			}
			catch ( Exception e )
			{
				rTmpError = e;
				m_errStr = rTmpError.Message;
			}
			finally
			{
				if ( null != rTmpXmlReader )
				{
					rTmpXmlReader.Close();
				}
			}
			return false;
		}

		/// <summary>
		/// Save To Xml File
		/// </summary>
		/// <returns></returns>
		public bool Save()
		{
			Exception tmpEx = null;
			try
			{
				// The document is written back to the path it was opened from, overwriting that
				// file.
				m_xmlDoc.Save( m_path );
				return true;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return false;
		}

		/// <summary>
		/// Get Text Encording Object of Xml File
		/// </summary>
		/// <returns></returns>
		public Encoding GetEncoding()
		{
			return m_enc;
		}

		/// <summary>
		/// Accessor: Get Xml Document Object
		/// </summary>
		/// <returns></returns>
		public XmlDocument GetDocument()
		{
			return m_xmlDoc;
		}

		/// <summary>
		/// Accessor: Get Root Element Object
		/// </summary>
		/// <returns></returns>
		public XmlNode GetRoot()
		{
			return m_root;
		}

		#region Find Methods
		// 引数: 検索対象親要素、検索要素名
		// 親要素の直下にある 検索対象名を持つ要素を検出し返す
		// 戻値: 検出要素
		public XmlNode FindElement( XmlNode parent, string name )
		{
			XmlNode tmpNode = null;
			XmlNodeList tmpNodes = null;
			XmlNode tmp = null;
			Exception tmpEx = null;

			tmpNode = null;
			if ( null == parent )
			{
				// A null parent means the root; this fallback is shared by the find, insert and
				// delete helpers.
				parent = m_root;
			}
			if ( null == parent )
			{
				return null;
			}

			try
			{
				tmpNodes = parent.ChildNodes;
				for ( int i = 0; i < tmpNodes.Count; i++ )
				{
					tmp = tmpNodes[i];
					if ( XmlNodeType.Element != tmp.NodeType )
					{
						continue;
					}
					// The match is case-sensitive and uses the local name, so a namespace prefix
					// is ignored.
					if ( 0 == String.Compare( name, tmp.LocalName ) )
					{
						tmpNode = tmp;
						break;
					}
				}
				return tmpNode;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return null;
		}

		// 引数: 検索対象親要素、検索対象属性名
		// 親要素が持つ属性のうち検索対象名を持つ属性を
		// 検出し返す
		// 戻値: 検出属性
		public XmlAttribute FindAttribute( XmlNode node, string attrName )
		{
			XmlAttribute tmpAttr = null;
			XmlAttributeCollection tmpAttrs = null;
			Exception tmpEx = null;

			if ( null == node )
			{
				node = m_root;
			}
			if ( null == node )
			{
				return null;
			}

			//get a collection of Attribute
			try
			{
				tmpAttr = null;
				tmpAttrs = node.Attributes;
				for ( int i = 0; i < tmpAttrs.Count; i++ )
				{
					tmpAttr = tmpAttrs[i];
					if ( XmlNodeType.Attribute != tmpAttr.NodeType )
					{
						continue;
					}
					// The attribute name is matched case-sensitively on its local name.
					if ( 0 == String.Compare( tmpAttr.LocalName, attrName ) )
					{
						return tmpAttr;
					}
				}
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return null;
		}

		#endregion

		#region DVD-Video Layer Addressing Methods

		/// <summary>
		/// Delete Child Element
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		/// <returns></returns>
		public bool DeleteChildElement(XmlNode parent, XmlNode child)
		{
			Exception tmpEx = null;

			if(null == parent)
			{
				parent = m_root;
			}
			if(null == parent)
			{
				return false;
			}

			try
			{
				// A child that does not belong to the parent throws, which comes back as false
				// with the error string set.
				parent.RemoveChild(child);
				return true;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return false;
		}

		/// <summary>
		/// create Xml Element that has specified Tag Name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public XmlNode CreateRootElement(string name)
		{
			Exception		tmpEx;
			XmlElement		root = null;

			tmpEx = null;
			try
			{
				root = m_xmlDoc.CreateElement( name );
				// The new element is appended at document level and then becomes the root used by
				// the null-parent fallbacks.
				m_root = m_xmlDoc.AppendChild( root );
				return m_root;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}		
			return null;
		}

		/// <summary>
		/// create Xml Element that has specified Tag Name in parant after specified node
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="after"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public XmlNode InsertElement( XmlNode parent, XmlNode after, string name )
		{
			Exception	tmpEx;
			XmlElement	tmpElem = null;
			XmlNode		ret;

			tmpEx = null;
			ret = null;
			if ( null == parent )
			{
				parent = m_root;
			}
			if ( null == parent )
			{
				return null;
			}

			try
			{
				tmpElem = m_xmlDoc.CreateElement( name );
				// A null after places the new element first in the parent.
				ret = parent.InsertAfter( tmpElem, after );
				return ret;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return null;
		}

		/// <summary>
		/// create Xml Element that has specified Tag Name in parant as last element
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public XmlNode InsertElement( XmlNode parent, string name )
		{
			Exception	tmpEx;
			XmlElement	tmpElem = null;
			XmlNode		ret;

			tmpEx = null;
			ret = null;
			if ( null == parent )
			{
				parent = m_root;
			}
			if ( null == parent )
			{
				return null;
			}

			try
			{
				tmpElem = m_xmlDoc.CreateElement( name );
				ret = parent.AppendChild( tmpElem );
				return ret;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return null;
		}

		/// <summary>
		/// Create Xml Attribute that has specified Name and Value on specified Element
		/// </summary>
		/// <param name="node"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public XmlAttribute InsertAttr( XmlNode node, string name, string value )
		{
			XmlAttribute attr = null;
			Exception	tmpEx = null;

			try
			{
				attr = m_xmlDoc.CreateAttribute( name );
				attr.Value = value;
				// An attribute with the same name is replaced, not added a second time.
				node.Attributes.SetNamedItem( attr );
				return attr;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return null;
		}

		// 引数:	更新対象属性要素
		//			更新属性値
		// 対象属性の値を更新値に変更する
		// 戻値:	成功：True, 失敗：False
		public bool UpdateAttr( XmlNode attr, string value )
		{
			Exception tmpEx = null;
			try
			{
				attr.Value = value;
				return true;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return false;
		}

		// 引数:	無し
		// XmlDocument の Encording 要素値から
		// ファイルの文字セットを決定し、
		// そのEncording情報を保持する
		// 戻値:	成功：True, 失敗：False
		private bool ReadEncording()
		{
			XmlNode tmpNode = null;
			XmlDeclaration	tmpDecl = null;
			Exception tmpEx = null;
			m_enc = null;

			try
			{
				// Only a declaration that is the first node counts; one behind a comment or
				// whitespace leaves the encoding null.
				tmpNode = m_xmlDoc.FirstChild;
				if ( null == tmpNode )
				{
					return false;
				}
				if ( XmlNodeType.XmlDeclaration == tmpNode.NodeType )
				{
					tmpDecl = tmpNode as XmlDeclaration;
					// An encoding name that .NET does not know throws here and leaves m_enc null.
					m_enc = Encoding.GetEncoding( tmpDecl.Encoding );
					return true;
				}
			}
			catch ( Exception e )
			{
				tmpEx = e;
			}
			return false;
		}

		/// <summary>
		/// Find Element that is lastChild from parent's Childs
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		private XmlNode FindLastChildElement(XmlNode parent)
		{
			XmlNode tmpNode = null;
			XmlNodeList tmpNodes = null;
			XmlNode tmp = null;

			tmpNode = null;
			if ( null == parent )
			{
				parent = m_root;
			}
			// There is no second null check here, so with no root this throws instead of returning
			// null.
			tmpNodes = parent.ChildNodes;
			for ( int i = tmpNodes.Count - 1; 0 <= i; i-- )
			{
				tmp = tmpNodes[i];
				if ( XmlNodeType.Element != tmp.NodeType )
				{
					continue;
				}
				tmpNode = tmp;
				break;
			}
			return tmpNode;
		}

		#endregion

	}
}
