/*
 * Wraps one XmlNode and edits it: element text is read and written as a string, as a typed value
 * through this namespace's XmlConvert, or by long arithmetic, and attributes are read, set,
 * inserted, deleted or walked. An attribute cursor index is shared by GetCurrentAttribute,
 * GetAttributeAdvance, GetNextAttribute and GetPreviousAttribute. The insert paths shift that
 * cursor so it keeps naming the same attribute. The XmlInfo value decides whether attribute names
 * passed by callers get a prefix, and which prefix and namespace URI new attributes receive.
 * Failures are thrown as plain Exception with messages taken from MessageResourceAccessor.
 */
using System;
using System.Xml;
using QuareTor.Resource;

namespace QuareTor.Xml
{
	/// ****************************************************************
	/// <summary>
	/// DbNodeクラス。XML を操作するためのクラスです。
	/// </summary>
	/// ****************************************************************
	public class DbNode
	{
		/// <value>保持しているXMLNodeオブジェクト</value>
		private XmlNode xmlNode;

		/// <value>現在の属性位置</value>
		private int dbNodeAttrIndex;

		/// <value>操作対象の Xmlドキュメントの情報を表したオブジェクト</value>
		private XmlInfo m_xmlInfo;

		// ******************************************************
		/// <summary>
		/// このオブジェクトが内部で保持しているXmlNode オブジェクトを返します。
		/// </summary>
		/// <value name="XmlNode">保持しているXmlNode オブジェクト</value>
		// ******************************************************
		internal XmlNode XmlNode
		{
			get { return xmlNode; }
		}

		// ******************************************************
		/// <summary>
		/// パラメータが指定されていない場合の DbNodeコンストラクタです。
		/// </summary>
		// ******************************************************
		public DbNode()
		{
			// The node stays null here, so a node is needed before any member that reads or edits
			// it is called; this constructor only sets the cursor and unqualified namespace
			// settings.
			this.dbNodeAttrIndex = 0;
			this.xmlNode = null;
			this.InitNamespaceInfo();
		}

		// ******************************************************
		/// <summary>
		/// XmlNode オブジェクトが指定された場合の DbNodeコンストラクタです。
		/// </summary>
		/// <param name="node">DbNodeにさせる元となるオブジェクト</param>
		// ******************************************************
		public DbNode(XmlNode node)
		{
			// A null node is rejected before any field is set; the helper always throws, so
			// construction stops here.
			if(node == null)
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("DbNodeCreateError"));
			}
			
			this.dbNodeAttrIndex = 0;
			this.xmlNode = node;
			// Resets the namespace settings to unqualified with no prefix or URI, so attribute
			// names are used exactly as given until SetXmlInfo is called.
			this.InitNamespaceInfo();
		}

		// ******************************************************
		/// <summary>
		/// XmlNode オブジェクトと、XmlInfo オブジェクトが指定さ
		/// れた場合の DbNode コンストラクタです。
		/// </summary>
		/// <param name="node">DbNodeにさせる元となるオブジェクト</param>
		/// <param name="xmlInfo">
		/// DbNodeで使う namespaceの情報(属性・要素ごとに)
		/// </param>
		// ******************************************************
		public DbNode(XmlNode node, XmlInfo xmlInfo)
		{
			if(node == null)
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("DbNodeCreateError"));
			}

			this.dbNodeAttrIndex = 0;
			this.xmlNode = node;
			// Unlike the other constructors, the supplied settings are stored as given, without
			// the prefix-without-URI check that SetXmlInfo applies.
			this.m_xmlInfo = xmlInfo;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXMLNodeオブジェクトのElement名を取得します。
		/// </summary>
		/// <returns>保持しているXMLNodeオブジェクトのElement名</returns>
		// ******************************************************
		public string GetElementName()
		{
			// Name is the qualified name, so a prefixed element gives for example "q:item" rather
			// than "item".
			return this.xmlNode.Name;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトのElement値を取得します。
		/// </summary>
		/// <returns>保持しているXMLNodeオブジェクトのElement値(テキスト)</returns>
		// ******************************************************
		public string GetElementText()
		{
			// InnerText joins the text of all descendant nodes, so for an element with child
			// elements this is their combined text, not only its own.
			return this.xmlNode.InnerText;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトのElement値を取得します。
		/// </summary>
		/// <param name="type">
		/// 保持しているXmlNodeオブジェクトのElement値をオブジェクトにする際の
		/// 型のタイプ(System.Type)
		/// </param>
		/// <returns>
		/// 指定した型にした、保持しているXMLNodeオブジェクトのElement値
		/// </returns>
		// ******************************************************
		public object GetElementValue(Type type)
		{
			// XmlConvert here resolves to this namespace's class, not System.Xml.XmlConvert; an
			// unsupported type gives null.
			return XmlConvert.ConvertStringToObject((string)this.xmlNode.InnerText, type);
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトのElement値を、指定した値で上書き
		/// します。
		/// </summary>
		/// <param name="elemText">
		/// 保持しているXmlNodeオブジェクトのElement値を上書きする文字列
		/// </param>
		// ******************************************************
		public void SetElementText(string elemText)
		{
			// Setting InnerText replaces every child node with a single text node, so any child
			// elements are removed.
			this.xmlNode.InnerText = elemText;

		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトのElement値を、指定した値で上書き
		/// します(タイプが指定された場合）。
		/// </summary>
		/// <param name="elemValue">
		/// 保持しているXmlNodeオブジェクトのElement値を指定した型にした後、
		/// 上書きする値値
		/// </param>
		/// <param name="type">上書きする値値をXmlドキュメントに書き出す型(データ型)</param>
		// ******************************************************
		public void SetElementValue(object elemValue, Type type)
		{
			string destString = null;
			// Byte arrays become hex digits and booleans lower case, matching what
			// ConvertStringToObject reads back; a null value becomes an empty string.
			XmlConvert.ConvertObjcetToString(elemValue, ref destString);
			this.xmlNode.InnerText = destString;
		}

		// ******************************************************
		/// <summary>
		/// XML要素の現在値に指定された値を加算する
		/// 但し現状では long を対象
		/// </summary>
		/// <param name="addValue">加算する値</param>
		// ******************************************************
		public void AddElementValue(long addValue)
		{
			// The text must parse as a long: empty or non-numeric text makes Convert.ToInt64 throw
			// FormatException, and text beyond the long range throws OverflowException, leaving
			// the node unchanged. Example: text "40" with addValue 2 is written back as "42".
			long targelong = Convert.ToInt64(this.xmlNode.InnerText);
			targelong = targelong + addValue;
			string text = Convert.ToString(targelong);
			this.xmlNode.InnerText = text;
		}

		// ******************************************************
		/// <summary>
		/// 指定された値だけ減算する
		/// 但し現状では long を対象
		/// </summary>
		/// <param name="subValue">減算する値</param>
		// ******************************************************
		public void SubElementValue(long subValue)
		{
			// Same parse rules as AddElementValue; for example, text "10" with subValue 15 becomes
			// "-5".
			long targelong = Convert.ToInt64(this.xmlNode.InnerText);
			targelong = targelong - subValue;
			string text = Convert.ToString(targelong);
			this.xmlNode.InnerText = text;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で取得します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <returns>指定した属性値</returns>
		// ******************************************************
		public string GetAttributeText(string attrName)
		{
			string attrText = null;

			// In qualified mode the lookup uses the prefixed name, so "id" with prefix "q" is
			// looked up as "q:id"; a null prefix leaves the name as it is.
			if(m_xmlInfo.isQualifiedAttribute)
			{
				attrName = ConvertLocalNameToQName(attrName, m_xmlInfo.xmlNamespaceInfo.xmlPrefix);
			}
			// Gives null when no attribute has that name.
			attrText = this.GetAttrText(attrName);

			return attrText;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された位置にある属性を返します。
		/// </summary>
		/// <param name="attrIndex">属性位置の数字</param>
		/// <returns>指定された位置にある属性のアトリビュート型オブジェクト</returns>
		// ******************************************************
		public DbAttribute GetAttributeAt(int attrIndex)
		{
			DbAttribute dbAttr = null;
			// The collection indexer throws for an index out of range, so the position is checked
			// first and a missing position gives a null result.
			XmlAttribute attr = null;
			if((0 <= attrIndex) && (attrIndex < this.xmlNode.Attributes.Count))
			{
				attr = this.xmlNode.Attributes[attrIndex];
			}
			if(attr != null)	// この属性あれば
			{
				dbAttr = new DbAttribute();
				// Name is the qualified name and Value the text; the returned DbAttribute holds
				// copies of these strings, so changing it does not change the node.
				dbAttr.attrName = attr.Name;
				dbAttr.attrText = attr.Value;
			}

			return dbAttr;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で、指定された型にして返します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="type">取得する値の型(System.Type)</param>
		/// <returns>指定した属性値を指定した型にした値</returns>
		// ******************************************************
		public object GetAttributeValue(string attrName, Type type)
		{
			string attrText = null;

			// Goes through GetAttributeText, so the name is prefixed in qualified mode. A missing
			// attribute passes null to the converter, where the numeric types give 0 and Boolean
			// gives false.
			attrText = GetAttributeText(attrName);

			return XmlConvert.ConvertStringToObject(attrText, type);
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で属性値を
		/// 指定された値で上書きします。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrText">属性値を上書きする値(string)</param>
		// ******************************************************
		public void SetAttributeText(string attrName, string attrText)
		{
			string prefix = null;
			string namespaceURI = null;

			// Only qualified mode supplies the stored prefix and URI; otherwise both stay null and
			// the attribute is created without a namespace.
			if(m_xmlInfo.isQualifiedAttribute)
			{
				prefix = m_xmlInfo.xmlNamespaceInfo.xmlPrefix;
				namespaceURI = m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI;
			}
			// SetAttrText either replaces an attribute with the same local name and namespace URI
			// or adds a new one.
			this.SetAttrText(attrName, attrText, prefix, namespaceURI);
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で属性値を
		/// 指定された値(基、型で指定された型にしたもの)で上書きします。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrValue">属性値を上書きする値</param>
		/// <param name="type">属性値を上書きする値値をXmlドキュメントに書き出す型(データ型)</param>
		// ******************************************************
		public void SetAttributeValue(string attrName, object attrValue, Type type)
		{
			string destString = null;
			// Converted by the same rules as SetElementValue, then written through
			// SetAttributeText, so namespace handling is the same as for text.
			XmlConvert.ConvertObjcetToString(attrValue, ref destString);
			this.SetAttributeText(attrName, destString);
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性の前または後に、
		/// 指定された属性名、値の属性を挿入します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrText">挿入する属性値(string)</param>
		/// <param name="baseAttrName">挿入場所の基となる属性名</param>
		/// <param name="insertAfter">挿入位置として基となる属性の前、あるいは後を指定する(後:True)</param>
		// ******************************************************
		public void SetAttributeTextInsert(string attrName, string attrText, string baseAttrName, bool insertAfter)
		{
			int baseIndex = 0;

			// Linear search by the qualified name as written in the document, with no prefixing
			// through XmlInfo; when names repeat, the first match wins.
			for(baseIndex = 0; baseIndex < this.xmlNode.Attributes.Count; baseIndex++)
			{
				// 指定された属性を探し、見つかったらループを抜ける
				if(this.xmlNode.Attributes[baseIndex].Name == baseAttrName)
				{
					break;
				}
			}
			// The loop leaves baseIndex equal to Count only when no attribute matched; that case
			// throws and inserts nothing.
			if(baseIndex != this.xmlNode.Attributes.Count)
			{
				this.AttrInsert(attrName, attrText, baseIndex, insertAfter);
			}
			else
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("SetAttributeTextInsertError"));
			}
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された位置の属性の前または後に、
		/// 指定された属性名、値の属性を挿入します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrText">挿入する属性値(string)</param>
		/// <param name="baseIndex">挿入場所の基となる属性のインデックス</param>
		/// <param name="insertAfter">挿入位置として基となる属性の前、あるいは後を指定する(後:True)</param>
		// ******************************************************
		public void SetAttributeTextInsertAt(string attrName, string attrText, int baseIndex, bool insertAfter)
		{
			// baseIndex is not range-checked here; AttrInsert reads Attributes[baseIndex], and
			// that indexer throws for a position outside the collection.
			this.AttrInsert(attrName, attrText, baseIndex, insertAfter);

		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性の前または後に、
		/// 指定された属性名、値の属性を挿入します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrValue">挿入する属性値</param>
		/// <param name="type">属性値をXmlドキュメントに書き出す型(データ型)</param>
		/// <param name="baseAttrName">挿入場所の基となる属性名</param>
		/// <param name="insertAfter">挿入位置として基となる属性の前、あるいは後を指定する(後:True)</param>
		// ******************************************************
		public void SetAttributeValueInsert(string attrName, object attrValue, Type type, string baseAttrName, bool insertAfter)
		{
			string destString = null;
			// Converts first, then searches and inserts exactly as SetAttributeTextInsert does,
			// failing with its own message when the base attribute is absent.
			XmlConvert.ConvertObjcetToString(attrValue, ref destString);

			int baseIndex = 0;
			for(baseIndex = 0; baseIndex < this.xmlNode.Attributes.Count; baseIndex++)
			{
				// 指定された属性を探し、見つかったらループを抜ける
				if(this.xmlNode.Attributes[baseIndex].Name == baseAttrName)
				{
					break;
				}
			}
			if(baseIndex != this.xmlNode.Attributes.Count)
			{
				this.AttrInsert(attrName, destString, baseIndex, insertAfter);
			}
			else
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("SetAttributeValueInsertError"));
			}
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された位置の属性の前または後に、
		/// 指定された属性名、値の属性を挿入します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrValue">挿入する属性値</param>
		/// <param name="type">属性値をXmlドキュメントに書き出す型(データ型)</param>
		/// <param name="baseIndex">挿入場所の基となる属性のインデックス</param>
		/// <param name="insertAfter">挿入位置として基となる属性の前、あるいは後を指定する(後:True)</param>
		// ******************************************************
		public void SetAttributeValueInsertAt(string attrName, object attrValue, Type type, int baseIndex, bool insertAfter)
		{
			string destString = null;
			XmlConvert.ConvertObjcetToString(attrValue, ref destString);
			this.AttrInsert(attrName, destString, baseIndex, insertAfter);
		}

		// ******************************************************
		/// <summary>
		/// 現在の属性を取得し、属性位置を1つ進めます。
		/// </summary>
		/// <returns>
		/// 保持している属性(XmlAttribute型を変換したもの(DbAttribute型)を返す)
		/// </returns>
		// ******************************************************
		public DbAttribute GetAttributeAdvance()
		{
			DbAttribute dbAttr = null;

			dbAttr = this.GetCurrentAttribute();
			// The cursor moves only when an attribute was returned, so it stops at Count. With two
			// attributes, successive calls return index 0, then index 1, then null, while the
			// cursor stays at 2.
			if(dbAttr != null)
			{
				this.dbNodeAttrIndex++;
			}

			return dbAttr;
		}

		// ******************************************************
		/// <summary>
		/// 現在保持している属性を取得します。
		/// </summary>
		/// <returns>
		/// 保持している属性(XmlAttribute型を変換したもの(DbAttribute型)を返す)
		/// </returns>
		// ******************************************************
		public DbAttribute GetCurrentAttribute()
		{
			DbAttribute dbAttr = null;

			// A cursor that is out of range, for example after the last attribute was read or
			// after attributes were deleted, yields null.
			dbAttr = GetAttributeAt(this.dbNodeAttrIndex);

			return dbAttr;
		}

		// ******************************************************
		/// <summary>
		/// 現在保持している属性の次の属性を取得します
		/// </summary>
		/// <returns>
		/// 保持している属性(XmlAttribute型を変換したもの(DbAttribute型)を返す)
		/// </returns>
		// ******************************************************
		public DbAttribute GetNextAttribute()
		{
			DbAttribute dbAttr = null;

			// Reads the neighbour without moving the cursor; at the last attribute this gives
			// null.
			dbAttr = this.GetAttributeAt(this.dbNodeAttrIndex + 1);
			
			return dbAttr;
		}

		// ******************************************************
		/// <summary>
		/// 現在保持している属性の前の属性を取得します
		/// </summary>
		/// <returns>
		/// 保持している属性(XmlAttribute型を変換したもの(DbAttribute型)を返す)
		/// </returns>
		// ******************************************************
		public DbAttribute GetPreviousAttribute()
		{
			DbAttribute dbAttr = null;
			
			// With the cursor at 0 this asks for index -1 and gets null; the cursor is unchanged.
			dbAttr = this.GetAttributeAt(this.dbNodeAttrIndex - 1);

			return dbAttr;
		}

		// ******************************************************
		/// <summary>
		/// 指定された属性を削除します。
		/// </summary>
		/// <param name="attrName">削除する属性名</param>
		// ******************************************************
		public void DeleteAttribute(string attrName)
		{
			// Prefixed the same way as in GetAttributeText, so in qualified mode callers pass the
			// local name.
			if(m_xmlInfo.isQualifiedAttribute)
			{
				attrName = ConvertLocalNameToQName(attrName, m_xmlInfo.xmlNamespaceInfo.xmlPrefix);
			}

			// The cursor is not adjusted, so removing an attribute before it makes the cursor
			// refer to the attribute that followed.
			DeleteAttr(attrName);
		}

		// ******************************************************
		/// <summary>
		/// 指定された位置にある属性を削除します。
		/// </summary>
		/// <param name="attrIndex">削除する属性の位置</param>
		// ******************************************************
		public void DeleteAttributeAt(int attrIndex)
		{
			// The indexer throws for a position outside the collection; the cursor is left where
			// it was.
			XmlAttribute attr = this.xmlNode.Attributes[attrIndex];
			if(attr != null)	// 指定番目の属性があれば
			{
				XmlElement element = this.xmlNode as XmlElement;
			
				element.RemoveAttributeAt(attrIndex);
			}
		}

		// ******************************************************
		/// <summary>
		/// 保持しているすべての属性を削除します。
		/// </summary>
		// ******************************************************
		public void DeleteAllAttributes()
		{
			// The cursor is not reset, so afterwards GetCurrentAttribute returns null until
			// attributes exist again at the cursor's position.
			XmlElement element = this.xmlNode as XmlElement;
			
			if(element.HasAttributes) // 属性があれば
			{
				element.RemoveAllAttributes();
			}
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlElementオブジェクトの子Element数を取得します。
		/// </summary>
		/// <returns>xmlNodeオブジェクトの子Element数</returns>
		// ******************************************************
		public int GetChildElementNum()
		{
			int elemNum = 0;

			// Only direct children are visited; for example, <a>text<b/><!--c--><d/></a> gives 2.
			foreach(XmlNode node in this.xmlNode.ChildNodes)
			{
				if(node is XmlElement)
				{
					// 子Nodeがエレメント型になっているもの
					// XmlDeclaration や Comment などは数えない
					elemNum++;
				}
			}
			return elemNum;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの属性数を取得します。
		/// </summary>
		/// <returns>Element属性の数</returns>
		// ******************************************************
		public int GetAttributeNum()
		{
			int attrNum = 0;
			XmlElement element = this.xmlNode as XmlElement;

			if(element.Attributes != null)	// Element属性がある場合数を格納
			{
				attrNum = element.Attributes.Count;
			}

			return attrNum;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの属性IndexNo.を取得します。
		/// </summary>
		/// <returns>保持しているXmlNodeオブジェクトのElement属性IndexNo.</returns>
		// ******************************************************
		public int GetCurrentAttributeIndex()
		{
			return this.dbNodeAttrIndex;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの属性IndexNo.を設定し、返します。
		/// </summary>
		/// <param name="index">属性の位置</param>
		/// <returns>DbNodeインスタンスの属性位置（範囲内なら設定した値、範囲外なら現在の値）</returns>
		// ******************************************************
		public int SetCurrentAttributeIndex(int index)
		{
			// 指定された位置に属性があるかを、属性数（XmlAttributeCollection.Count）で評価する。
			if((0 <= index) && (index < xmlNode.Attributes.Count))
			{
				// Out-of-range values leave the cursor unchanged. With three attributes, passing 5
				// returns the old index, so callers can compare the result with the requested
				// index to see whether it took effect.
				dbNodeAttrIndex = index;
			}
			return dbNodeAttrIndex;
		}

		// ******************************************************
		/// <summary>
		/// 指定されたprefix値、名前空間URI値を使って、
		/// 指定された属性名の属性値を上書きします。
		/// </summary>
		/// <param name="prefix">属性プレフィックス値</param>
		/// <param name="localName">属性名</param>
		/// <param name="namespaceURI">属性名前空間URI値</param>
		/// <param name="val">属性値を上書きする値(string)</param>
		// ******************************************************
		public void SetAttributeTextWithNamespace(string prefix, string localName, string namespaceURI, string val)
		{
			// Bypasses XmlInfo entirely: the given prefix and URI are used even when attributes
			// are not qualified, and the name is not prefixed.
			this.SetAttrText(localName, val, prefix, namespaceURI);
		}

		// ******************************************************
		/// <summary>
		/// 操作対象XmlNodeの属性情報を設定します。
		/// </summary>
		/// <param name="xmlInfo">操作対象ドキュメントの名前空間情報</param>
		// ******************************************************
		public void SetXmlInfo(XmlInfo xmlInfo)
		{
			// A prefix without a namespace URI is rejected, since a prefix must be bound to a URI;
			// a URI with a null prefix is accepted.
			if (xmlInfo.xmlNamespaceInfo.xmlNamespaceURI == null
				&& xmlInfo.xmlNamespaceInfo.xmlPrefix != null)
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("SetXmlInfoError"));
			}

			// XmlInfo is a struct, so this stores a copy and later changes to the caller's value
			// do not reach this node.
			m_xmlInfo = xmlInfo;
		}

		// ******************************************************
		/// <summary>
		/// 操作対象XmlNodeの属性情報を取得します
		/// </summary>
		/// <returns>操作対象ドキュメントの名前空間情報</returns>
		// ******************************************************
		public XmlInfo GetXmlInfo()
		{
			// Returns a copy of the struct; editing it has no effect until it is passed back
			// through SetXmlInfo.
			return m_xmlInfo;
		}

		// ******************************************************
		/// <summary>
		/// 操作対象のノードの指定された属性の前または後に属性を挿入します。
		/// </summary>
		/// <param name="attrName">挿入する属性の属性名</param>
		/// <param name="attrText">挿入する属性の属性値</param>
		/// <param name="baseIndex">挿入位置の基となる属性の位置</param>
		/// <param name="insertAfter">属性を挿入する指定。true：後、false：前</param>
		// ******************************************************
		private void AttrInsert(string attrName, string attrText, int baseIndex, bool insertAfter)
		{
			// 挿入する属性オブジェクトを生成
			XmlAttribute createAttr = this.xmlNode.OwnerDocument.CreateAttribute(attrName);
			// CreateAttribute with a single name takes a qualified name; the attribute belongs to
			// the node's document but is not attached until the insert below.
			createAttr.Value = attrText;	// 指定された属性値を挿入オブジェクトに入れる

			XmlAttribute resAttr = null;
			if(insertAfter == true)	// 属性を後に挿入する場合
			{
				// The new attribute lands at baseIndex + 1, so only a cursor above baseIndex
				// shifts. Example: with cursor 2 and base 1, the new attribute goes to 2 and the
				// cursor moves to 3, still on the same attribute.
				resAttr = this.xmlNode.Attributes.InsertAfter(createAttr, this.xmlNode.Attributes[baseIndex]);
				if(this.dbNodeAttrIndex > baseIndex)
				{
					this.dbNodeAttrIndex++;
				}
			}
			else					// 前に挿入する場合
			{
				// Inserting before puts the new attribute at baseIndex, so a cursor at or above it
				// shifts; with cursor 1 and base 1, the cursor becomes 2.
				resAttr = this.xmlNode.Attributes.InsertBefore(createAttr, this.xmlNode.Attributes[baseIndex]);
				if(this.dbNodeAttrIndex >= baseIndex)	// 現在の属性より前に挿入したら、位置をずらす
				{
					this.dbNodeAttrIndex++;
				}
			}
			// Both insert calls return the inserted attribute, so any other result is reported as
			// an insert failure.
			if(createAttr.Equals(resAttr) == false)
			{
				ThrowDbNodeInternalException(MessageResourceAccessor.GetMessage("AttrInsertError"));
			}
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で属性値を
		/// 取得します。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <returns>属性値</returns>
		// ******************************************************
		protected string GetAttrText(string attrName)
		{
			string attrText = null;
			
			// The string indexer matches the qualified name and gives null when the attribute is
			// absent, which is passed on as a null result.
			XmlAttribute attr = this.xmlNode.Attributes[attrName];
			if(attr != null)	// この属性あれば
			{
				attrText = attr.Value;
			}

			return attrText;
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの、指定された属性で属性値を指定された値で上書きします。
		/// </summary>
		/// <param name="attrName">属性名</param>
		/// <param name="attrText">属性値を上書きする値(string)</param>
		/// <param name="prefix">属性プレフィックス値</param>
		/// <param name="namespaceURI">属性名前空間URI値</param>
		// ******************************************************
		protected void SetAttrText(string attrName, string attrText, string prefix, string namespaceURI)
		{
			// 属性生成
			XmlAttribute newAttr = this.xmlNode.OwnerDocument.CreateAttribute(prefix, attrName, namespaceURI);
			// A null prefix and URI create an attribute with no namespace.
			newAttr.Value = attrText;

			XmlElement element = this.xmlNode as XmlElement;
			// SetAttributeNode replaces an attribute with the same local name and namespace URI,
			// or adds the new one; the cursor is not changed.
			element.SetAttributeNode(newAttr);
		}

		// ******************************************************
		/// <summary>
		/// 保持しているXmlNodeオブジェクトの指定された属性を削除します。
		/// </summary>
		/// <param name="attrName">削除する属性名</param>
		// ******************************************************
		protected void DeleteAttr(string attrName)
		{
			XmlElement element = this.xmlNode as XmlElement;
			// A missing name is ignored, so deleting an absent attribute does nothing.
			if(element.HasAttribute(attrName) == true)	// 指定された属性があるとき
			{
				element.RemoveAttribute(attrName);
			}
		}

		// ******************************************************
		/// <summary>
		/// ローカル名をXML指定で使われるQNameに変換する
		/// </summary>
		/// <param name="localName">属性ローカル名</param>
		/// <param name="prefix">プレフィックス値</param>
		/// <returns>XML指定のQName属性名</returns>
		// ******************************************************
		protected string ConvertLocalNameToQName(string localName, string prefix)
		{
			string qName = localName;
			if(prefix != null)
			{
				// Example: localName "id" with prefix "q" gives "q:id"; a null prefix returns the
				// name unchanged.
				qName = localName.Insert(0, prefix + ":");
			}
			return qName;
		}

		// ******************************************************
		/// <summary>
		/// ネームスペース情報を初期化します
		/// </summary>
		// ******************************************************
		protected void InitNamespaceInfo()
		{
			// Only the first two constructors call this; m_xmlInfo is a struct field, so its
			// members can be set in place without creating it first.
			this.m_xmlInfo.isQualifiedElement = false;
			this.m_xmlInfo.isQualifiedAttribute = false;
			this.m_xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
			this.m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
		}

		// ******************************************************
		/// <summary>
		/// 内部的な例外エラーのメッセージをスローする
		/// </summary>
		/// <param name="msg">エラーメッセージ</param>
		// ******************************************************
		private void ThrowDbNodeInternalException(string msg)
		{
			// Every failure here throws a plain System.Exception, so callers can tell these errors
			// apart only by message, not by type.
			throw new Exception(msg);
		}

		// **********************************************
		/// <summary>
		/// 保持しているXmlNodeのネストレベルのみクローンする
		/// </summary>
		// **********************************************
		public void MakeClone()
		{
			// XmlNode.Clone copies the node with all its descendants. The copy has no parent, so
			// later edits through this object no longer touch the original tree. The cursor and
			// XmlInfo are kept.
			this.xmlNode = this.xmlNode.Clone();
		}
	}
}
