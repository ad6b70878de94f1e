/*
 * Wraps one XmlDocument and hands its nodes to callers as DbNode wrappers built with the current
 * XmlInfo; creating, adding, inserting, deleting, replacing and searching all take and return
 * these wrappers. The constructors either start an empty document with an XML declaration (and
 * optional doctype) or load one from a file, and by default index each element carrying an integer
 * "ID" attribute into a Hashtable keyed by long. DeleteElement and ReplaceNode keep that index in
 * step themselves, while elements added by other methods only enter it when CommitNode is called
 * on them. Searches either turn a path into an XPath whose steps gain the configured prefix,
 * evaluated through the namespace manager filled by AddNamespaceInfo, or walk the tree depth-first
 * comparing names, text and attributes chosen by a bit mask. Namespace settings made with
 * SetXmlInfo and AddNamespaceInfo are read at each call, so they should be in place before
 * creating or searching, and ClearDom leaves the instance unusable.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using QuareTor.Resource;

namespace QuareTor.Xml
{

    /// <summary>
    /// 帳票定義のXMLデータアクセス機能です。
    /// このクラスは、デフォルトのNameSpace、プレフィックス付きの要素や属性を扱うメソッドのみを提供します。
    /// （Defaultを空文字""、プレフィックスをcmXmlとします）プレフィックス付きのメソッドは、
    /// 同一メソッド名に、"WithPrefix"を付加し、区別しています。
    /// </summary>
    public class BdAuthoringAccessXml
    {
        /// <summary>Xml Schema Instance の名前空間URI</summary>
        public const string XmlSchemaInstanceString = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>XML Schemaの名前空間URI</summary>
        public const string XmlSchemaString = "http://www.w3.org/2001/XMLSchema";
        /// <summary>チェックフラグ：要素名</summary>
        private const int Flg_ElemName = 1;
        /// <summary>チェックフラグ：要素テキスト</summary>
        private const int Flg_ElemText = 2;
        /// <summary>チェックフラグ：属性名</summary>
        private const int Flg_AttrName = 4;
        /// <summary>チェックフラグ：属性値</summary>
        private const int Flg_AttrText = 8;
        /// <summary>XmlNodeを保存するハッシュテーブル</summary>
        private Hashtable m_idNodeMap = new Hashtable();
        /// <summary>XML操作用情報</summary>
        protected XmlInfo m_xmlInfo;
        /// <summary>名前空間操作用object</summary>
        protected XmlNamespaceManager m_xmlNameSpaceMng;
        /// <summary>名前空間情報を配列にして保存</summary>
        protected ArrayList m_xmlNamespaceInfoList;
        /// <summary>XMLドキュメントオブジェクト</summary>
        private XmlDocument doc;

        /// <summary>
        /// ID収集時に各ノードに対して行う操作を表すデリゲートです
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="node">IDを持つXmlNode</param>
        private delegate void CollectIDsOperation(long id, XmlNode node);

        /// <summary>
        /// BdAuthoringAccessXmlのデフォルトのコンストラクタです
        /// </summary>
        public BdAuthoringAccessXml()
        {
            // The document must exist before InitNamespaceInfo runs, because the namespace manager
            // is built on this document's NameTable and later XPath lookups use that same table.
            doc = new XmlDocument();

            // XMLで独自のDTDを使用し、外部にあるDTDファイルを読み込む必要がある場合にはXmlResolverをnullに指定しないと
            // 外部のDTDを読み込む際に、XmlExceptionが発生してしまう（重要）
            doc.XmlResolver = null;
            // Resets the setting to no prefix, no namespace URI and unqualified elements and
            // attributes, and starts an empty namespace list; SetXmlInfo and AddNamespaceInfo
            // switch these on later.
            InitNamespaceInfo();
            // Passing null for standalone leaves that attribute out of the declaration; as the
            // first child appended it heads the document.
            XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(decl);
            // InitIDNodeTable does nothing and the ID table already exists, so a new empty
            // document starts with no IDs indexed.
            InitIDNodeTable();
        }

        /// <summary>
        /// BdAuthoringAccessXmlのコンストラクタです
        /// </summary>
        /// <param name="name">Document type name.</param>
        /// <param name="publicId">File containing an identifier for the external DTD containing a PUBLIC definition.</param>
        /// <param name="systemId">FIle containing a URL for an the external DTD.</param>
        /// <param name="internalSubset">Internal DTD subset.</param>
        public BdAuthoringAccessXml(string name, string publicId, string systemId, string internalSubset) : this()
        {
            // Runs after the default constructor has appended the XML declaration, so the doctype
            // follows it; the DOM only accepts a doctype before any root element, which holds here
            // because the document is still empty.
            XmlDocumentType type = doc.CreateDocumentType(name, publicId, systemId, internalSubset);
            doc.AppendChild(type);
        }

        /// <summary>
        /// BdAuthoringAccessXmlのコンストラクタです
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="isIDCollect">isIDCollect</param>
        public BdAuthoringAccessXml(string filePath, bool isIDCollect)
        {
            // The reader is opened outside the try block: if the file cannot be opened the
            // exception leaves the constructor at once and there is nothing to close. StreamReader
            // decodes as UTF-8 unless a byte order mark says otherwise.
            TextReader reader = new StreamReader(filePath);
            try
            {
                // Creating the document inside the try means the reader is still closed if
                // creating or loading fails.
                doc = new XmlDocument();

                // XMLで独自のDTDを使用し、外部にあるDTDファイルを読み込む必要がある場合にはXmlResolverをnullに指定しないと
                // 外部のDTDを読み込む際に、XmlExceptionが発生してしまう（重要）
                doc.XmlResolver = null;

                // Namespace state is set up before Load because it needs this document's
                // NameTable; the loaded file's own xmlns declarations are not copied into the
                // namespace manager or the namespace list.
                InitNamespaceInfo();
                // Parses the whole file into the DOM; a malformed file throws here, the finally
                // block still closes the reader, and no ID collection happens.
                doc.Load(reader);
            }
            finally
            {
                if (reader != null)
                {
                    // Closing in finally releases the file handle whether or not Load succeeded.
                    reader.Close();
                }
            }
            InitIDNodeTable();
            if (isIDCollect)
            {
                // Indexes every element at or below the root that has an "ID" attribute; a value
                // that is not a whole number in the long range makes this throw and the
                // constructor fails. With duplicate IDs the element later in document order wins.
                CollectIDs(doc.DocumentElement);
            }
        }

        /// <summary>
        /// BdAuthoringAccessXmlのコンストラクタです
        /// </summary>
        /// <param name="filePath"></param>
        public BdAuthoringAccessXml(string filePath) : this(filePath, true)
        {
        }

        /// <summary>
        /// エレメントの変更を保存します。このメソッドは、
        /// DbNodeへのデータの追加や更新を行った後のエレメントに対して行ってください。
        /// </summary>
        /// <param name="dbNode">コミットを行うエレメント</param>
        public void CommitNode(DbNode dbNode)
        {
            // Rescans the given element and its descendant elements and adds or overwrites their
            // ID entries; it never removes entries. Call it after adding elements, otherwise
            // GetElementByID and GetIDsByNodeName will not see them. The node need not be attached
            // to the document yet.
            CollectIDs(dbNode.XmlNode);
        }

        /// <summary>
        /// IDを引数にして、エレメントを取得します。
        /// 引数にしたIDが、辞書に保存されていない場合は、nullを返します
        /// </summary>
        /// <param name="id">取得するIDです</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode GetElementByID(long id)
        {
            // Keys are stored as boxed long values, so the lookup must also use a long; the
            // Hashtable indexer yields null for an unknown ID instead of throwing.
            XmlNode xmlNode = (XmlNode)m_idNodeMap[id];
            if (xmlNode != null)
            {
                // A new wrapper is built on every call, so two lookups of the same ID return
                // different DbNode objects over the same XmlNode.
                return new DbNode(xmlNode, m_xmlInfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// nodeNameを引数にして、辞書に保存されているXmlNodeのNameを検索し、一致するXmlNode
        /// のIDを返します。
        /// </summary>
        /// <param name="nodeName">検索するノードの名前</param>
        /// <returns>指定した名前のXmlNodeのIDのリスト</returns>
        public long[] GetIDsByNodeName(string nodeName)
        {
            ArrayList list = new ArrayList();
            // Every indexed entry is scanned, so the cost grows with the number of IDs, and
            // results follow Hashtable enumeration order, not document order.
            IDictionaryEnumerator e = m_idNodeMap.GetEnumerator();
            while(e.MoveNext())
            {
                // Name is the qualified name including any prefix, so "cm:Item" does not match
                // "Item".
                if(string.Equals(((XmlNode)e.Value).Name, nodeName))
                {
                    // Keys are unboxed as long, the type CollectingOperation stores.
                    list.Add((long)e.Key);
                }
            }    
            // An empty match list yields a zero-length array, never null.
            long[] idList = new long[list.Count];
            list.CopyTo(idList);
            return idList;
        }

        /// <summary>
        /// 辞書コレクションを初期化します
        /// </summary>
        private void InitIDNodeTable()
        {
        }

        /// <summary>
        /// 引数のnodeの下にあるXmlNodeの属性を走査して、属性名がID属性の
        /// XmlNodeを辞書コレクションに保存します。
        /// </summary>
        /// <param name="node">走査するXmlNode</param>
        private void CollectIDs(XmlNode node)
        {
            // Same traversal as ReleaseIDs; only the delegate differs, here storing each found ID.
            CollectIDsRecursivelyCore(node, new CollectIDsOperation(CollectingOperation));
        }

        /// <summary>
        /// 引数のnodeの下にあるXmlNodeの属性を走査して、属性名がID属性の
        /// XmlNodeを辞書コレクションから削除します。
        /// </summary>
        /// <param name="node">削除するXmlNode</param>
        private void ReleaseIDs(XmlNode node)
        {
            // Entries are removed by ID value alone, so an entry is dropped even if the table maps
            // that ID to a different element.
            CollectIDsRecursivelyCore(node, new CollectIDsOperation(ReleasingOperation));
        }

        /// <summary>
        /// XmlNodeを引数にして属性の走査を再帰的に呼び出します。
        /// 収集する操作には、辞書に保存するのか、辞書から削除するのかをデリゲートを
        /// 使用して引数で渡します。
        /// </summary>
        /// <param name="node">走査するXmlNode</param>
        /// <param name="collectOperation">収集する操作をデリゲートで表したもの</param>
        private void CollectIDsRecursivelyCore(XmlNode node, CollectIDsOperation collectOperation)
        {
            // The lookup is by the exact name "ID", case-sensitive and without prefix, so
            // attributes such as "id" or "x:ID" are not indexed.
            XmlAttribute idAttribute = node.Attributes["ID"];
            if (idAttribute != null)
            {
                string idRawValue = idAttribute.Value;
                // The full System.Xml name selects the framework converter; the unqualified
                // XmlConvert in AddValueElement refers to a type with ConvertObjcetToString, which
                // the framework type lacks. ToInt64 turns "42" into 42 but throws FormatException
                // for "abc" and OverflowException above the long range; a throw stops the walk
                // with earlier entries already changed.
                collectOperation(System.Xml.XmlConvert.ToInt64(idRawValue), node);
            }

            // Leaf elements end the recursion here.
            if (!node.HasChildNodes)
            {
                return;
            }
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Only element children are visited, since text, comments and other nodes carry no
                // attributes; recursion depth equals the subtree's depth.
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    CollectIDsRecursivelyCore(childNode, collectOperation);
                }
            }
        }

        #region CollectIDsメソッドで使用する操作

        /// <summary>
        /// 辞書コレクションに保存するための操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="node"></param>
        private void CollectingOperation(long id, XmlNode node)
        {
            // Indexer assignment overwrites, so a duplicate ID keeps only the node seen last.
            m_idNodeMap[id] = node;
        }
        /// <summary>
        /// 辞書コレクションから削除するための操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="node"></param>
        private void ReleasingOperation(long id, XmlNode node)
        {
            // Hashtable.Remove does nothing when the key is absent, so releasing a subtree whose
            // IDs were never indexed changes nothing.
            m_idNodeMap.Remove(id);
        }

        #endregion

        /// <summary>
        /// XmlNodeを取得します。
        /// 引数がnullならば、ドキュメントルートを返します。
        /// （ドキュメントの要素の追加を行なう場合に使用します）
        /// </summary>
        /// <param name="dbNode">XmlNodeを取得するための相当するDbNode</param>
        /// <returns>戻り値はXmlNodeです</returns>
        private XmlNode GetXmlNodeFromDbNode(DbNode dbNode)
        {
            XmlNode xmlNode = null;
            if (dbNode != null)
            {
                xmlNode = dbNode.XmlNode;
            }
            else
            {
                // Null maps to the root element here, or to null if the document has none;
                // GetBaseXmlNode instead maps null to the document node, and AddElement and the
                // XPath searches rely on that difference.
                xmlNode = doc.DocumentElement;
            }
            return xmlNode;
        }

        /// <summary>
        /// エレメントを生成します
        /// </summary>
        /// <param name="elemName">新規DbNodeの名前</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode CreateElement(string elemName)
        {
            string namespaceURI = null;
            string prefix = null;
            DbNode dbNode = null;

            // Namespace and prefix are applied only when a namespace URI is set and elements are
            // qualified; e.g. with prefix "cm" and qualified elements, "Item" becomes cm:Item in
            // that namespace, otherwise it has no namespace.
            GetCurrentNamespaceData(out namespaceURI, out prefix);
            // The element is created by this document but left detached; pass it to AddElement or
            // InsertElement to place it in the tree.
            dbNode = CreateElem(elemName, prefix, namespaceURI);
            return dbNode;
        }

        /// <summary>
        /// 名前空間とプレフィックス付きのエレメントを生成します
        /// </summary>
        /// <param name="elemName">新規DbNodeの名前</param>
        /// <param name="prefix">プレフィックス</param>
        /// <param name="namespaceURI">名前空間のURI</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode CreateElementWithNamespace(string elemName, string prefix, string namespaceURI)
        {
            string pref = prefix;
            DbNode dbNode = null;

            // With no URI the prefix is discarded, so the element ends up unprefixed and in no
            // namespace; a URI with a null prefix gives an unprefixed element in that namespace.
            if (namespaceURI == null)
            {
                pref = null;
            }
            dbNode = CreateElem(elemName, pref, namespaceURI);
            return dbNode;
        }

        /// <summary>
        /// Node(element)をparentNode下に追加します
        /// 引数NodeがparentNodeと異なるDocumentの場合はImportNode()を事前に実施して下さい
        /// </summary>
        /// <param name="childDbNode">子ノード</param>
        /// <param name="parentDbNode">親ノード</param>
        /// <returns>新規追加されたDbNode</returns>
        public DbNode AddElement(DbNode childDbNode, DbNode parentDbNode)
        {
            DbNode dbNode = null;

            if (childDbNode == null)
            {
                // ThrowXmlInternalException always throws, so execution never continues past this
                // point for a null child.
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("DOMAddElementError"));
            }
            XmlNode cNode = GetXmlNodeFromDbNode(childDbNode);
            // A null parent means the document node, not the root element: the child then becomes
            // the root, and the DOM rejects this if the document already has a root element.
            XmlNode pNode = GetBaseXmlNode(parentDbNode);
            // AppendChild moves a node that already sits elsewhere in this document; a node from
            // another document must be imported first. IDs inside the added subtree stay unindexed
            // until CommitNode.
            XmlNode resultNode = pNode.AppendChild(cNode);
            dbNode = new DbNode(resultNode, m_xmlInfo);
            return dbNode;
        }

        /// <summary>
        /// 要素を生成して、テキストを追加します。
        /// </summary>
        /// <param name="elemName">要素名</param>
        /// <param name="elemText">テキスト</param>
        /// <param name="dbNode">親となるDbNode</param>
        /// <returns>新しく作成されたDbNode</returns>
        public DbNode AddTextElement(string elemName, string elemText, DbNode dbNode)
        {
            string namespaceURI = null;
            string prefix = null;
            DbNode newDbNode = null;

            // Same namespace rule as CreateElement, so with qualified elements the new element
            // carries the configured prefix and URI.
            GetCurrentNamespaceData(out namespaceURI, out prefix);
            // A null parent appends the element to the document node, making it the root.
            newDbNode = AddElemWithNamespace(elemName, elemText, dbNode, prefix, namespaceURI);
            return newDbNode;
        }

        /// <summary>
        /// 子要素を追加してobject型の値を入れます
        /// データはstringに変換するように指定されています
        /// </summary>
        /// <param name="elemName">要素名</param>
        /// <param name="elemValue">object型のテキスト</param>
        /// <param name="dbNode">親となるDbNode</param>
        /// <returns>新しく作成されたDbNode</returns>
        public DbNode AddValueElement(string elemName, object elemValue, DbNode dbNode)
        {
            DbNode newDbNode = null;
            string elemText = null;
            // The object is converted into elemText by reference; a null or empty result leaves
            // the new element without text.
            XmlConvert.ConvertObjcetToString(elemValue, ref elemText);
            newDbNode = AddTextElement(elemName, elemText, dbNode);
            return newDbNode;
        }

        /// <summary>
        /// エレメントを削除します
        /// </summary>
        /// <param name="dbNode">削除する対象のDbNode</param>
        /// <returns>削除した対象のDbNode</returns>
        public DbNode DeleteElement(DbNode dbNode)
        {
            DbNode oldNode = null;

            if (dbNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("ElementDeleteError"));
            }
            XmlNode dNode = GetXmlNodeFromDbNode(dbNode);
            // For the root element the parent is the document node, so the root can be removed
            // too; the node must be attached to have a parent to remove it from.
            XmlNode pNode = dNode.ParentNode;
            XmlNode resultNode = pNode.RemoveChild(dNode);
            // RemoveChild returns the removed node, so normally the caller's own wrapper comes
            // back; the other branch only wraps whatever was returned.
            if (dNode.Equals(resultNode))
            {
                oldNode = dbNode;
            }
            else
            {
                oldNode = new DbNode(resultNode, m_xmlInfo);
            }
            // Releasing the subtree's IDs once it has left the tree keeps GetElementByID from
            // returning elements no longer in the document.
            ReleaseIDs(resultNode);
            return oldNode;
        }

        /// <summary>
        /// 子エレメントを全て削除します
        /// </summary>
        /// <param name="dbNode">削除する子エレメントの親エレメント</param>
        public void DeleteChildrenElement(DbNode dbNode)
        {
            if (dbNode == null)
            {
                // 引数が不正です。
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("ElementDeleteError"));
            }
            //　属性を退避しておく
            ArrayList arrList = new ArrayList();

            // XmlNode.RemoveAll removes attributes as well as children, so the attributes are
            // copied out first to be put back afterwards.
            for (int i = 0; i < dbNode.GetAttributeNum(); i++)
            {
                DbAttribute dbAttr = dbNode.GetAttributeAt(i);
                arrList.Add(dbAttr);
            }
            XmlNode dNode = GetXmlNodeFromDbNode(dbNode);
            // Clears all children and attributes of the element in one call.
            dNode.RemoveAll();

            //　属性を設定しなおす
            foreach (DbAttribute obj in arrList)
            {
                // Attributes are restored by name and value in their original order; the children
                // are not restored.
                dbNode.SetAttributeText(obj.attrName, obj.attrText);
            }
        }

        /// <summary>
        /// エレメントを挿入します
        /// </summary>
        /// <param name="dbInsertNode">挿入するDbNode</param>
        /// <param name="dbBaseNode">基準となるDbNode</param>
        /// <param name="insertAfter">挿入する位置(後の場合にはtrue、前場合にはfalseです)</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode InsertElement(DbNode dbInsertNode, DbNode dbBaseNode, bool insertAfter)
        {
            DbNode resultDbNode = null;

            // Both the node to insert and the reference node are required.
            if (dbInsertNode == null || dbBaseNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("ElementInsertError"));
            }
            XmlNode bNode = GetXmlNodeFromDbNode(dbBaseNode);
            // The new node becomes a sibling of the reference node under the same parent, so the
            // reference node must be attached.
            XmlNode pNode = bNode.ParentNode;
            XmlNode iNode = GetXmlNodeFromDbNode(dbInsertNode);
            XmlNode resultNode = null;
            if (insertAfter)
            {
                // InsertAfter and InsertBefore move the node if it is already in the tree and
                // return the inserted node; its IDs stay unindexed until CommitNode.
                resultNode = pNode.InsertAfter(iNode, bNode);
            }
            else
            {
                resultNode = pNode.InsertBefore(iNode, bNode);
            }

            // A successful insert returns the same node, so the caller's wrapper is returned
            // unchanged; any other result is treated as failure and throws.
            if (iNode.Equals(resultNode))
            {
                resultDbNode = dbInsertNode;
            }
            else
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("ElementInsertError"));
            }
            return resultDbNode;
        }

        /// <summary>
        /// 親の要素を返します
        /// </summary>
        /// <param name="dbNode">自分自身のDbNode</param>
        /// <returns>戻り値は親を表すDbNodeです</returns>
        public DbNode GetParentElement(DbNode dbNode)
        {
            DbNode parentDbNode = null;

            if (dbNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("GetParentElementError"));
            }
            XmlNode dNode = GetXmlNodeFromDbNode(dbNode);
            // For the root element the parent is the document node, which is wrapped as well, so
            // the result is not always an element.
            XmlNode pNode = dNode.ParentNode;
            parentDbNode = new DbNode(pNode, m_xmlInfo);
            return parentDbNode;
        }

        /// <summary>
        /// 第一の子要素を返します
        /// </summary>
        /// <param name="dbNode">目的とするDbNode</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode GetFirstChildElement(DbNode dbNode)
        {
            DbNode firstDbNode = null;

            if (dbNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("GetFirstChildElementError"));
            }
            XmlNode dNode = GetXmlNodeFromDbNode(dbNode);
            // Text, whitespace, comments and processing instructions are skipped; null comes back
            // when the element has no element child.
            for (XmlNode item = dNode.FirstChild; item != null; item = item.NextSibling)
            {
                if (item is XmlElement)
                {
                    firstDbNode = new DbNode(item, m_xmlInfo);
                    break;
                }
            }
            return firstDbNode;
        }

        /// <summary>
        /// 一つ前の要素を返します
        /// </summary>
        /// <param name="dbNode">自分自身のDbNode</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode GetPreviousElement(DbNode dbNode)
        {
            DbNode previousDbNode = null;

            if (dbNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("GetPreviousElementError"));
            }
            XmlNode item = GetXmlNodeFromDbNode(dbNode);
            // Steps back one sibling at a time and stops at the first element; once
            // PreviousSibling runs out, item becomes null, the type test fails and the loop ends
            // returning null.
            while (item != null)
            {
                item = item.PreviousSibling;
                if (item is XmlElement)
                {
                    previousDbNode = new DbNode(item, m_xmlInfo);
                    break;
                }
            }
            return previousDbNode;
        }

        /// <summary>
        /// 次の要素を返します
        /// </summary>
        /// <param name="dbNode">自分自身のDbNode</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode GetNextElement(DbNode dbNode)
        {
            DbNode nextDbNode = null;

            if (dbNode == null)
            {
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("GetNextElementError"));
            }
            XmlNode item = GetXmlNodeFromDbNode(dbNode);
            // Mirrors GetPreviousElement walking forward through NextSibling; text, comments and
            // other non-element siblings are passed over.
            while (item != null)
            {
                item = item.NextSibling;
                if (item is XmlElement)
                {
                    nextDbNode = new DbNode(item, m_xmlInfo);
                    break;
                }
            }
            return nextDbNode;
        }

        /// <summary>
        /// ドキュメントのルート要素返します。
        /// </summary>
        /// <returns>戻り値はDocumentElementです</returns>
        public DbNode GetRootElement()
        {
            DbNode rootNode = null;
            // A document made with the default constructor has no root yet, so null comes back
            // until one is added.
            if (doc.DocumentElement != null)
            {
                rootNode = new DbNode(doc.DocumentElement, m_xmlInfo);
            }
            return rootNode;
        }

        /// <summary>
        /// XPathを使用して、単一のリーフ要素を検索します。
        /// プレフィックスをつけた文字列を引数にしてXPathとして渡しても使用できます。
        /// </summary>
        /// <param name="path">条件を指定した文字列を引数にします</param>
        /// <param name="baseNode">開始地点のDbNode</param>
        /// <returns>戻り値は検索条件に一致した最初のDbNodeです</returns>
        public DbNode SearchElementByXpath(string path, DbNode baseNode)
        {
            DbNode resultNode = null;
            bool isRootElem = false;

            if (baseNode == null)
            {
                // Starting at the document node makes the first XPath step name the root element,
                // so ConvertXpathWithPrefix is told to prefix that step even when elements are
                // unqualified.
                isRootElem = true;
            }
            // With prefix "cm", a namespace URI and qualified elements, "Form/Item" becomes
            // "cm:Form/cm:Item"; with unqualified elements and a null base it becomes
            // "cm:Form/Item".
            path = ConvertXpathWithPrefix(path, m_xmlInfo.xmlNamespaceInfo.xmlPrefix, isRootElem);
            // The prefix must have been registered with AddNamespaceInfo, because the namespace
            // manager resolves it; otherwise XPath evaluation throws.
            resultNode = SearchElemByXpath(path, baseNode);
            return resultNode;
        }

        /// <summary>
        /// XPathを使用して、単一のリーフ要素を検索します。
        /// プレフィックスをつけた文字列を引数にしてXPathとして渡した場合に使用します。
        /// （なお、プレフィックスをつけた場合のベースはnullの場合のみを想定します）
        /// </summary>
        /// <param name="path">条件を指定した文字列を引数にします</param>
        /// <param name="baseNode">開始地点のDbNode</param>
        /// <returns>戻り値は検索条件に一致した最初のDbNodeです</returns>
        public DbNode SearchElementByXpathWithPrefix(string path, DbNode baseNode)
        {
            DbNode resultNode = null;
            // The path is used as given, so any prefixes must already be in it and registered with
            // AddNamespaceInfo.
            resultNode = SearchElemByXpath(path, baseNode);
            return resultNode;
        }

        /// <summary>
        /// XPathを使用して、単一のリーフ要素を検索します。
        /// プレフィックスをつけた文字列を引数にしてXPathとして渡しても使用できます。
        /// </summary>
        /// <param name="path">条件指定しない文字列を引数にします</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrValue">属性値</param>
        /// <param name="baseNode">開始地点のDbNode</param>
        /// <returns>戻り値は検索条件に一致した最初のDbNodeです</returns>
        public DbNode SearchElementByXpathWithAttribute(string path, string attrName, string attrValue, DbNode baseNode)
        {
            DbNode resultNode = null;
            bool isRootElem = false;

            if (baseNode == null)
            {
                isRootElem = true;
            }
            StringBuilder builder = new StringBuilder();
            // The path part is converted exactly as in SearchElementByXpath.
            builder.Append(ConvertXpathWithPrefix(path, m_xmlInfo.xmlNamespaceInfo.xmlPrefix, isRootElem));
            // Without an attribute name no predicate is added and attrValue is ignored.
            if (attrName != null)
            {
                builder.Append("[@");
                // The attribute gets the prefix only when a namespace URI is set and attributes
                // are qualified; e.g. path "Item", name "no", value "3", both qualifications and a
                // null base give "cm:Item[@cm:no='3']".
                if (m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI != null && m_xmlInfo.isQualifiedAttribute)
                {
                    builder.Append(m_xmlInfo.xmlNamespaceInfo.xmlPrefix);
                    builder.Append(":");
                }
                builder.Append(attrName);
                builder.Append("='");
                // The value goes inside single quotes as given, so it must not contain a single
                // quote itself.
                builder.Append(attrValue);
                builder.Append("']");
            }
            resultNode = SearchElemByXpath(builder.ToString(), baseNode);
            return resultNode;
        }

        /// <summary>
        /// XPathを使用して、単一のリーフ要素を検索します。
        /// プレフィックスをつけた文字列を引数にしてXPathとして渡した場合に使用します。
        /// （なお、プレフィックスをつけた場合のベースはnullの場合のみを想定します）
        /// </summary>
        /// <param name="path">条件指定しない文字列を引数にします</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrValue">属性値</param>
        /// <param name="baseNode">開始地点のDbNode</param>
        /// <returns>戻り値は検索条件に一致した最初のDbNodeです</returns>
        public DbNode SearchElementByXpathWithAttributePrefix(string path, string attrName, string attrValue, DbNode baseNode)
        {
            DbNode resultNode = null;
            string str = path;
            if (attrName != null)
            {
                // Neither path nor attribute name is changed; e.g. "cm:Item", "no", "3" gives
                // "cm:Item[@no='3']", and a null attrValue leaves the quotes empty.
                str = path + "[@" + attrName + "='" + attrValue + "']";
            }
            resultNode = SearchElemByXpath(str, baseNode);
            return resultNode;
        }

        /// <summary>
        /// 単一のリーフ要素を検索します
        /// </summary>
        /// <param name="dbNode">検索をスタートするDbNode</param>
        /// <param name="elemName">検索要素の名前空間付き名称</param>
        /// <param name="elemText">検索要素のデータ値</param>
        /// <param name="attrName">検索要素の属性名</param>
        /// <param name="attrText">検索要素の属性値</param>
        /// <param name="isRootElem">ルート要素かどうか</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode SearchElement(DbNode dbNode, string elemName, string elemText, string attrName, string attrText, bool isRootElem)
        {
            DbNode resultNode = null;
            // With qualified elements "Item" becomes "cm:Item"; the tree walk compares this string
            // with each node's qualified Name, so a match needs the document to use the same
            // prefix text, not just the same namespace URI.
            elemName = ConvertXpathWithPrefix(elemName, m_xmlInfo.xmlNamespaceInfo.xmlPrefix, isRootElem);
            if (attrName != null)
            {
                if (m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI != null && m_xmlInfo.isQualifiedAttribute)
                {
                    // With qualified attributes the prefix goes in front of the name, e.g. "no"
                    // becomes "cm:no", and it is likewise compared with the attribute's qualified
                    // Name.
                    attrName = attrName.Insert(0, m_xmlInfo.xmlNamespaceInfo.xmlPrefix + ":");
                }
            }
            resultNode = SearchElementWithPrefix(dbNode, elemName, elemText, attrName, attrText);
            return resultNode;
        }

        /// <summary>
        /// プレフィックスを付与して、単一のリーフ要素を検索します
        /// </summary>
        /// <param name="dbNode">検索をスタートするDbNode</param>
        /// <param name="elemName">検索要素の名前空間付き名称</param>
        /// <param name="elemText">検索要素のデータ値</param>
        /// <param name="attrName">検索要素の属性名</param>
        /// <param name="attrText">検索要素の属性値</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode SearchElementWithPrefix(DbNode dbNode, string elemName, string elemText, string attrName, string attrText)
        {
            ArrayList dbElemList;
            DbNode resultNode;

            // A null start node maps to the root element here, and the start node itself is tested
            // before its descendants.
            XmlNode xmlNode = GetXmlNodeFromDbNode(dbNode);
            dbElemList = new ArrayList(1);
            // A one-item list is built because the shared search helpers take a list of starting
            // nodes.
            dbElemList.Add(xmlNode);
            resultNode = SearchElem(dbElemList, elemName, elemText, attrName, attrText);
            return resultNode;
        }

        /// <summary>
        /// 帳票表示定義ファイルに保存する
        /// </summary>
        /// <param name="xmlFilePath">帳票表示定義ファイルパス</param>
        /// <returns>保存に成功したかどうか</returns>
        public bool SaveXml(string xmlFilePath)
        {
            bool result = true;
            try
            {
                // XmlDocument.Save writes the whole document, creating or overwriting the file.
                doc.Save(xmlFilePath);
            }
            catch (Exception)
            {
                // Every exception, for example a bad path or denied access, becomes false; the
                // cause is not passed on.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// XmlNodeを作成してDbNodeにカプセル化して返します。
        /// </summary>
        /// <param name="elemName"></param>
        /// <param name="prefix"></param>
        /// <param name="namespaceURI"></param>
        /// <returns></returns>
        private DbNode CreateElem(string elemName, string prefix, string namespaceURI)
        {
            DbNode newNode = null;
            // The element belongs to this document but is detached; a null prefix and URI give an
            // unprefixed element in no namespace.
            XmlElement newElement = doc.CreateElement(prefix, elemName, namespaceURI);
            newNode = new DbNode(newElement, m_xmlInfo);
            return newNode;
        }

        /// <summary>
        /// 指定した引数の文字列と一致するエレメントを検索します
        /// </summary>
        /// <param name="srcList">検索するエレメントリスト(XMLNode)</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <returns>戻り値は最初に見つかったDbNodeです</returns>
        private DbNode SearchElem(ArrayList srcList, string elemName, string elemText, string attrName, string attrText)
        {
            DbNode dbNode = null;

            dbNode = GetElem(srcList, elemName, elemText, attrName, attrText);
            return dbNode;
        }

        /// <summary>
        /// XPathを使用して、単一のリーフ要素を検索します
        /// </summary>
        /// <param name="path">条件指定した文字列</param>
        /// <param name="baseNode">開始地点のDbNode</param>
        /// <returns>戻り値はDbNodeです</returns>
        private DbNode SearchElemByXpath(string path, DbNode baseNode)
        {
            DbNode resultNode = null;
            XmlNode resultXmlNode = null;
            // A null base means the document node, so the path's first step matches the root
            // element.
            XmlNode baseXmlNode = GetBaseXmlNode(baseNode);
            // SelectSingleNode returns the first match in document order, resolving prefixes
            // through the manager filled by AddNamespaceInfo.
            resultXmlNode = baseXmlNode.SelectSingleNode(path, m_xmlNameSpaceMng);
            if (resultXmlNode != null)
            {
                resultNode = new DbNode(resultXmlNode, m_xmlInfo);
            }
            return resultNode;
        }

        /// <summary>
        /// XPathに文字列を条件に従ってプレフィックスを付与します
        /// </summary>
        /// <param name="path">元となるXPathの文字列</param>
        /// <param name="prefix">付与するプレフィックスの文字列</param>
        /// <param name="isRoot">ルートであるかどうか</param>
        /// <returns>戻り値は結果の文字列です</returns>
        private string ConvertXpathWithPrefix(string path, string prefix, bool isRoot)
        {
            string temp = path;
            if (prefix != null)
            {
                // Nothing changes unless both a prefix and a namespace URI are configured.
                if (m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI != null)
                {
                    StringBuilder builder = new StringBuilder(path);
                    if (m_xmlInfo.isQualifiedElement)
                    {
                        // Qualified elements: the prefix goes at the front and after every "/", so
                        // each step is prefixed; this expects a plain relative path of element
                        // names.
                        builder.Insert(0, prefix + ":");
                        builder.Replace("/", "/" + prefix + ":");
                    }
                    else
                    {
                        // Unqualified elements: only the first step is prefixed, and only when the
                        // search starts at the document node, so the root element is the only
                        // element looked for in the namespace.
                        if (isRoot)
                        {
                            builder.Insert(0, prefix + ":");
                        }
                    }
                    temp = builder.ToString();
                }
            }
            return temp;
        }

        /// <summary>
        /// プレフィックス付きの要素を追加します
        /// </summary>
        /// <param name="elemName">要素名</param>
        /// <param name="elemText">要素テキスト</param>
        /// <param name="dbNode">親となるDbNode</param>
        /// <param name="prefix">prefix</param>
        /// <param name="namespaceURI">namespace</param>
        /// <returns>新しく作成されたDbNode</returns>
        private DbNode AddElemWithNamespace(string elemName, string elemText, DbNode dbNode, string prefix, string namespaceURI)
        {
            DbNode newNode = null;
            // A null parent means the document node, so the new element becomes the root.
            XmlNode baseNode = GetBaseXmlNode(dbNode);

            // NameSpaceの指定が必要なDOM関数の場合(createElement()[prefixの有無のみ]のみ:それ以外はprefixの有無にかかわらずnamespaceURIを基準とする)
            XmlNode newXmlNode = baseNode.AppendChild(doc.CreateElement(prefix, elemName, namespaceURI));
            // Only non-empty text is written; setting InnerText replaces the element's content
            // with a single text node.
            if (elemText != null && !elemText.Equals(string.Empty))
            {
                newXmlNode.InnerText = elemText;
            }
            newNode = new DbNode(newXmlNode, m_xmlInfo);
            return newNode;
        }

        /// <summary>
        /// パラメータの値によって、どの引数が有効かをチェックするフラグを取得します。
        /// </summary>
        /// <param name="elemName">要素名</param>
        /// <param name="elemText">要素テキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <returns>checkLagには、有効なパラメータをビットで表したものをintで返す</returns>
        private int GetCheckFlg(string elemName, string elemText, string attrName, string attrText)
        {
            // Each non-null argument sets one bit and null means that criterion is not checked;
            // e.g. name "Item" and attribute name "no" with both texts null gives 1|4 = 5. An
            // empty string is still checked and must match exactly.
            int checkFlg = 0;
            if (elemName != null)
            {
                checkFlg |= Flg_ElemName;
            }
            if (elemText != null)
            {
                checkFlg |= Flg_ElemText;
            }
            if (attrName != null)
            {
                checkFlg |= Flg_AttrName;
            }
            if (attrText != null)
            {
                checkFlg |= Flg_AttrText;
            }
            return checkFlg;
        }

        /// <summary>
        /// データ取得を行うクラスです。
        /// </summary>
        /// <param name="srcList">探す対象とするDbNodeのリスト</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <returns>指定したパラメータと一致するDbNodelistを返す</returns>
        private ArrayList GetElemList(ArrayList srcList, string elemName, string elemText, string attrName, string attrText)
        {
            ArrayList destList = new ArrayList();
            int checkFlg = 0;

            checkFlg = GetCheckFlg(elemName, elemText, attrName, attrText);

            // Every start node is searched in turn and all matches are collected in pre-order,
            // start nodes included.
            foreach (XmlNode item in srcList)
            {
                // 探索をする
                GetElemListRecursive(item, elemName, elemText, attrName, attrText, checkFlg, destList);
            }
            return destList;
        }

        /// <summary>
        /// XmlNodeを再帰的に取得します
        /// </summary>
        /// <param name="node">取得するXmlNode</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <param name="checkFlg">チェックフラグ</param>
        /// <param name="arrayList">パラメータと一致するXmlNodeを保存するArrayList</param>
        private void GetElemListRecursive(XmlNode node, string elemName, string elemText, string attrName, string attrText,
                                 int checkFlg, ArrayList arrayList)
        {
            // Non-element nodes are neither matched nor descended into; a match is added before
            // its children, giving document order.
            if (node is XmlElement)
            {
                if (CheckNodeMember(node, elemName, elemText, attrName, attrText, checkFlg))
                {
                    arrayList.Add(node);
                }
                foreach (XmlNode item in node.ChildNodes)
                {
                    GetElemListRecursive(item, elemName, elemText, attrName, attrText, checkFlg, arrayList);
                }
            }
        }

        /// <summary>
        /// データ取得を行うクラスです。
        /// </summary>
        /// <param name="srcList">探す対象とするDbNodeのリスト</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <returns>指定したパラメータと一致する最初のDbNodeを返す</returns>
        private DbNode GetElem(ArrayList srcList, string elemName, string elemText, string attrName, string attrText)
        {
            DbNode dbNode = null;
            int checkFlg = 0;

            checkFlg = GetCheckFlg(elemName, elemText, attrName, attrText);

            // dbNode is overwritten each round, so the result comes from the last start node in
            // the list; SearchElementWithPrefix passes exactly one.
            foreach (XmlNode item in srcList)
            {
                // 探索をする
                dbNode = GetElemRecursive(item, elemName, elemText, attrName, attrText, checkFlg);
            }
            return dbNode;
        }

        /// <summary>
        /// XmlNodeを再帰的に取得します
        /// </summary>
        /// <param name="node">取得するXmlNode</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <param name="checkFlg">チェックフラグ</param>
        /// <returns>パラメータと一致するXmlNodeを返す</returns>
        private DbNode GetElemRecursive(XmlNode node, string elemName, string elemText, string attrName, string attrText,
                                 int checkFlg)
        {
            DbNode dbNode = null;
            if (node is XmlElement)
            {
                // The node is tested before its children, so the first match in pre-order wins and
                // an ancestor beats its descendants.
                if (CheckNodeMember(node, elemName, elemText, attrName, attrText, checkFlg))
                {
                    dbNode = new DbNode(node, m_xmlInfo);
                    return dbNode;
                }
                foreach (XmlNode item in node.ChildNodes)
                {
                    dbNode = GetElemRecursive(item, elemName, elemText, attrName, attrText, checkFlg);
                    // Stops at the first child subtree that yields a match.
                    if (dbNode != null)
                    {
                        break;
                    }
                }
            }
            return dbNode;
        }

        /// <summary>
        /// 引数node内のメンバがパラメータelemNameと一致するかをチェックします
        /// </summary>
        /// <param name="node">チェックするXmlNode</param>
        /// <param name="elemName">エレメント名</param>
        /// <param name="elemText">エレメントテキスト</param>
        /// <param name="attrName">属性名</param>
        /// <param name="attrText">属性値</param>
        /// <param name="checkFlg">チェックフラグ</param>
        /// <returns>trueならば一致します</returns>
        private bool CheckNodeMember(XmlNode node, string elemName, string elemText, string attrName, string attrText, int checkFlg)
        {
            bool matched = true;
            if ((checkFlg & Flg_ElemName) == Flg_ElemName)
            {
                // Name is the qualified name, prefix included.
                if (elemName != node.Name)
                {
                    matched = false;
                }
            }
            if (matched == true)
            {
                if ((checkFlg & Flg_ElemText) == Flg_ElemText)
                {
                    // InnerText concatenates all descendant text, so an element with child
                    // elements matches only their combined text; e.g. <A><B>x</B><C>y</C></A> has
                    // InnerText "xy".
                    if (elemText != node.InnerText)
                    {
                        matched = false;
                    }
                }
            }
            if (matched == true)
            {
                if (((checkFlg & Flg_AttrName) == Flg_AttrName)
                    || ((checkFlg & Flg_AttrText) == Flg_AttrText))
                {
                    // With any attribute criterion the element starts as unmatched and needs one
                    // single attribute meeting all of them; a name on one attribute and the value
                    // on another does not count.
                    matched = false;
                    bool subMatched = true;
                    // Namespace declarations such as xmlns:cm appear in this collection too, so
                    // they can match a value-only search; an element without attributes never
                    // matches here.
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        subMatched = true;
                        if ((checkFlg & Flg_AttrName) == Flg_AttrName)
                        {
                            // Attribute names are compared as qualified names, including any
                            // prefix.
                            if (attrName != attr.Name)
                            {
                                subMatched = false;
                            }
                        }
                        if (subMatched == true)
                        {
                            if ((checkFlg & Flg_AttrText) == Flg_AttrText)
                            {
                                if (attrText != attr.Value)
                                {
                                    subMatched = false;
                                }
                            }
                        }
                        if (subMatched == true)
                        {
                            matched = true;
                            break;
                        }
                    }
                }
            }
            return matched;
        }

        /// <summary>
        /// 渡されたインスタンスをArrayListクラスから作成します
        /// </summary>
        /// <param name="arrayList">渡すArrayList</param>
        /// <returns>作成されたArrayListを返す</returns>
        private DbNodeList CreateDbNodeList(ArrayList arrayList)
        {
            DbNodeList dbNodeList = null;
            // An empty input gives null rather than an empty DbNodeList.
            if (arrayList.Count != 0)
            {
                dbNodeList = new DbNodeList();
                for (int i = 0; i < arrayList.Count; i++)
                {
                    // The DbNodeList indexer inserts at the given position, and because i counts
                    // up from 0 each node is appended in order.
                    dbNodeList[i] = new DbNode((XmlNode)arrayList[i], m_xmlInfo);
                }

            }
            return dbNodeList;
        }

        /// <summary>
        /// 引数のDbNodeから、XmlNodeを取得します
        /// dbNodeがnullの場合はドキュメントルートを返します
        /// </summary>
        /// <param name="dbNode">XmlNodeを取得するためのDbNode</param>
        /// <returns>戻り値はXmlNodeです</returns>
        private XmlNode GetBaseXmlNode(DbNode dbNode)
        {
            XmlNode baseNode = null;
            if (dbNode == null)
            {
                // The document node is used for null so that appending creates the root element
                // and XPath paths can begin with the root's own name.
                baseNode = doc;
            }
            else
            {
                baseNode = GetXmlNodeFromDbNode(dbNode);
            }
            return baseNode;
        }

        /// <summary>
        /// 名前空間をしようするかどうかの情報を保存するクラスを初期化します
        /// </summary>
        protected void InitNamespaceInfo()
        {
            // Resets to no prefix, no URI and unqualified elements and attributes, the state in
            // which ConvertXpathWithPrefix and GetCurrentNamespaceData add no prefix.
            m_xmlInfo.isQualifiedElement = false;
            m_xmlInfo.isQualifiedAttribute = false;
            m_xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
            m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
            // The manager shares the document's NameTable, so it has to be rebuilt whenever doc is
            // replaced; earlier prefixes are discarded.
            m_xmlNameSpaceMng = new XmlNamespaceManager(doc.NameTable);
            // The list records pairs for SetNamespaceDeclare and starts empty even when the loaded
            // file has declarations of its own.
            m_xmlNamespaceInfoList = new ArrayList();
        }

        /// <summary>
        /// XmlNamespaceManagerに名前空間情報を追加するメソッド
        /// </summary>
        /// <param name="prefix">追加するプレフィックス</param>
        /// <param name="namespaceURI">追加するNamespaceのURI</param>
        public void AddNamespaceInfo(string prefix, string namespaceURI)
        {
            // Registers the pair for XPath prefix resolution; XmlNamespaceManager rejects the
            // reserved prefixes xml and xmlns.
            m_xmlNameSpaceMng.AddNamespace(prefix, namespaceURI);

            // プレフィックス、NamespaceをArrayListに追加する
            // 注意点として、ここではAddNamespaceを1回呼ぶごとに1要素追加する事を想定。
            // (プレフィックス、NamespaceのMappingを一つのものとして扱う)
            XmlNamespaceInfo xmlInfo;
            xmlInfo.xmlPrefix = prefix;
            xmlInfo.xmlNamespaceURI = namespaceURI;
            // The pair is also recorded so SetNamespaceDeclare can write it as an xmlns attribute;
            // each call adds one entry, so adding a pair twice records it twice.
            m_xmlNamespaceInfoList.Add(xmlInfo);
        }

        /// <summary>
        /// XmlNamespaceManagerから名前空間情報を削除するメソッド
        /// </summary>
        /// <param name="prefix">削除するプレフィックス</param>
        /// <param name="namespaceURI">削除するNamespaceのURI</param>
        public void RemoveNamespaceInfo(string prefix, string namespaceURI)
        {
            // Removes the mapping from the manager, then drops recorded entries whose prefix and
            // URI both equal the arguments; string == compares values.
            m_xmlNameSpaceMng.RemoveNamespace(prefix, namespaceURI);
            for (int i = 0; i < m_xmlNamespaceInfoList.Count; i++)
            {
                XmlNamespaceInfo info = (XmlNamespaceInfo)m_xmlNamespaceInfoList[i];
                    
                // もしプレフィックス、またはNamespace(両方でもよありません）
                // 双方がnullではないが、削除するプレフィックスあるいはNamespaceと等しくない場合は、
                // 削除しない。
                if (info.xmlPrefix == prefix && info.xmlNamespaceURI == namespaceURI)
                {
                    m_xmlNamespaceInfoList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// XMLに関する情報の設定を行うメソッドです
        /// </summary>
        /// <param name="xmlInfo">設定する情報を含むstruct型 </param>
        public void SetXmlInfo(XmlInfo xmlInfo)
        {
            // プレフィックスがnullでないのに、NamespaceのURIがnullのDbNodeを渡されるのはおかしい
            if (xmlInfo.xmlNamespaceInfo.xmlNamespaceURI == null
                     && xmlInfo.xmlNamespaceInfo.xmlPrefix != null)
            {
                // A prefix without a namespace URI is refused with an exception before anything is
                // stored.
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("SetXmlInfoError"));
            }
            // The whole setting is replaced at once, including both qualification flags.
            m_xmlInfo = xmlInfo;
        }

        /// <summary>
        /// XMLに関係する情報を取得
        /// </summary>
        /// <returns>戻り値はstruct型のインスタンスです</returns>
        public XmlInfo GetXmlInfo()
        {
            // Returns the current setting that the namespace and prefix decisions in this class
            // read.
            return m_xmlInfo;
        }

        /// <summary>
        /// NamespaceのURIとプレフィックスを取得するメソッドです
        /// このメソッドの引数にはref指定をしています
        /// NamespaceのURIはnamespaceURI変数に設定されます。
        /// プレフィックスはprefix変数に設定されます
        /// </summary>
        /// <param name="namespaceURI">Namespaceを取得</param>
        /// <param name="prefix">プレフィックスを取得</param>
        private void GetCurrentNamespaceData(out string namespaceURI, out string prefix)
        {
            // 設定されているデータを取得する。
            // ここでは設定する際に、両方がnullでない事をチェックしているので、
            // URIがnullならば、ここでデータを取る必要はない。
            if (m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI != null && m_xmlInfo.isQualifiedElement)
            {
                // Both values are returned only when a URI is set and elements are qualified; the
                // prefix may still be null, which gives an unprefixed element in the namespace.
                namespaceURI = m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI;
                prefix = m_xmlInfo.xmlNamespaceInfo.xmlPrefix;
            }
            else
            {
                // Out parameters must be assigned on every path, so both are nulled here.
                namespaceURI = null;
                prefix = null;
            }
        }

        /// <summary>
        /// スキーマの場所を設定する
        /// </summary>
        /// <param name="filePath">スキーマファイルパス</param>
        /// <param name="dbNode">スキーマファイルの場所を設定するDbNode</param>
        public void SetSchemaLocation(string filePath, DbNode dbNode)
        {
            if (m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI != null)
            {
                // With a target namespace, xsi:schemaLocation holds the pair "namespaceURI
                // filePath" separated by a space, as XML Schema requires.
                dbNode.SetAttributeTextWithNamespace("xsi", "schemaLocation", XmlSchemaInstanceString,
                                                     m_xmlInfo.xmlNamespaceInfo.xmlNamespaceURI + " " + filePath);
            }
            else
            {
                // Without one, xsi:noNamespaceSchemaLocation holds only the file path.
                dbNode.SetAttributeTextWithNamespace("xsi", "noNamespaceSchemaLocation", XmlSchemaInstanceString,
                                                     filePath);
            }
        }

        /// <summary>
        /// ネームスペース宣言を設定する
        /// </summary>
        /// <param name="dbNode">設定するDbNode</param>
        public void SetNamespaceDeclare(DbNode dbNode)
        {
            foreach (XmlNamespaceInfo i in m_xmlNamespaceInfoList)
            {
                // Each recorded pair becomes an xmlns:prefix attribute in the reserved xmlns
                // namespace, in the order the pairs were added.
                dbNode.SetAttributeTextWithNamespace("xmlns", i.xmlPrefix, "http://www.w3.org/2000/xmlns/", i.xmlNamespaceURI);
            }
        }

        /// <summary>
        /// 例外を投げます
        /// </summary>
        /// <param name="msg">投げる例外のメッセージ</param>
        private void ThrowXmlInternalException(string msg)
        {
            // XmlInternalExceptionは数が多くなるので、ExceptionをThrowするようにした。
            //ここを使用してThrowする場合は、try-catchの例外処理で(System.Exception exObj)で受けること！
            throw new Exception(msg);
        }

        /// <summary>
        /// 指定したノードを置換えます
        /// </summary>
        /// <param name="newNode">新たなDbNode</param>
        /// <param name="oldNode">置き換えられるDbNode</param>
        /// <returns>新しいDbNode</returns>
        public DbNode ReplaceNode(DbNode newNode, DbNode oldNode)
        {
            DbNode resultDbNode = null;
            if (newNode == null)
            {
                // Only the new node is checked for null; a null oldNode maps to the root element
                // through GetXmlNodeFromDbNode.
                ThrowXmlInternalException(MessageResourceAccessor.GetMessage("DOMReplaceError"));
            }
            XmlNode newNodeChild = GetXmlNodeFromDbNode(newNode);
            XmlNode oldNodeChild = GetXmlNodeFromDbNode(oldNode);
            XmlNode newNodeNode = null;
            // The new node is placed before the old one is removed, so the old node's previous
            // sibling still marks the position.
            if (oldNodeChild.ParentNode != null)
            {
                if (oldNodeChild.PreviousSibling != null)
                {
                    // Inserting after the previous sibling puts the new node directly before the
                    // old one; removing the old one then leaves the new node in its slot.
                    newNodeNode = oldNodeChild.ParentNode.InsertAfter(newNodeChild, oldNodeChild.PreviousSibling);
                    oldNodeChild.ParentNode.RemoveChild(oldNodeChild);
                }
                else
                {
                    // When the old node is the first child, PrependChild gives the same position.
                    newNodeNode = oldNodeChild.ParentNode.PrependChild(newNodeChild);
                    oldNodeChild.ParentNode.RemoveChild(oldNodeChild);
                }
            }
            resultDbNode = new DbNode(newNodeNode, m_xmlInfo);
            // Old IDs are released before new ones are collected, so an ID present in both
            // subtrees ends up pointing at the new node.
            ReleaseIDs(oldNodeChild);
            CollectIDs(newNodeNode);
            return resultDbNode;
        }

        /// <summary>
        /// データ取得を行うメソッドです。
        /// </summary>
        /// <param name="path">XPath(プレフィックス付き)</param>
        /// <param name="baseNode">開始ノード</param>
        /// <returns>指定したパラメータと一致するDbNodelistを返す</returns>
        public DbNodeList SearchElementListByXpath(string path, DbNode baseNode)
        {
            DbNodeList result = null;
            bool isRootElem = false;
            if (baseNode == null)
            {
                isRootElem = true;
            }
            // Path conversion follows the same rules as SearchElementByXpath.
            path = ConvertXpathWithPrefix(path, m_xmlInfo.xmlNamespaceInfo.xmlPrefix, isRootElem);
            result = SearchElemListByXpath(path, baseNode);
            return result;
        }

        /// <summary>
        /// データ取得を行うメソッドです。
        /// </summary>
        /// <param name="path">XPath(プレフィックス付き)</param>
        /// <param name="baseNode">開始ノード</param>
        /// <returns>指定したパラメータと一致するDbNodelistを返す</returns>
        private DbNodeList SearchElemListByXpath(string path, DbNode baseNode)
        {
            DbNodeList result = null;
            XmlNodeList resultXmlNode = null;
            XmlNode baseXmlNode = GetBaseXmlNode(baseNode);
            // SelectNodes returns every match in document order, resolving prefixes through the
            // namespace manager.
            resultXmlNode = baseXmlNode.SelectNodes(path, m_xmlNameSpaceMng);
            if (resultXmlNode != null)
            {
                result = new DbNodeList();
                for (int i = 0; i < resultXmlNode.Count; i++)
                {
                    // Each match is wrapped in turn; as in CreateDbNodeList, the indexer's insert
                    // appends because i rises from 0.
                    result[i] = new DbNode(resultXmlNode[i], m_xmlInfo);
                }
            }
            return result;
        }
    /// <summary>
    /// DOMの大きさを軽減させます
    /// (辞書型コレクションのクリアや、各クラス変数の開放を行います。
    /// そのため、実行後のDbBdAuthoirng割り当て後のインスタンスにはアクセスできないので
    /// 注意が必要です)
    /// </summary>
    public void ClearDom()
        {
            // Every reference is dropped, so any later call on this instance fails with a
            // NullReferenceException.
            doc = null;
            if (m_idNodeMap != null)
            {
                m_idNodeMap.Clear();
                m_idNodeMap = null;
            }
            m_xmlNameSpaceMng = null;
            if (m_xmlNamespaceInfoList != null)
            {
                m_xmlNamespaceInfoList.Clear();
                m_xmlNamespaceInfoList = null;
            }
            // Forces a blocking collection of all generations so the released DOM memory is
            // reclaimed now.
            GC.Collect(2);
        }

        /// <summary>
        /// XMLファイルの何行目かを取得します
        /// </summary>
        /// <param name="dbNode">取得する要素</param>
        /// <returns>XML内で指定した要素が記述されている行番号</returns>
        public int GetLineNumber(DbNode dbNode)
        {
            int result = 0;
            try
            {
                // A null dbNode means the root element here; the number is estimated from the
                // DOM's structure, not a position recorded while parsing.
                XmlNode node = GetXmlNodeFromDbNode(dbNode);
                if (node == null)
                {
                    // Only reached when the document has no root element.
                    return -1;
                }
                // Each round adds the line counts of all earlier siblings, then climbs to the
                // parent and, unless it has reached the document, adds one line for that parent's
                // start tag.
                while (node != null)
                {
                    //行数が探したい要素が存在するタグの前の要素の行までを足し
                    //終了条件以外では行数を加算しないように、１行として加算したがあとで引く。
                    //(インデントによって要素の行数が異なってもよいようにする)
                    while (node.PreviousSibling != null)
                    {
                        // GetLineCount includes the sibling's whole subtree and its closing line.
                        result += GetLineCount(node.PreviousSibling);
                        node = node.PreviousSibling;
                    }
                    node = node.ParentNode;
                    //ルートノードに行き着いたか、親要素が存在しない(ドキュメントノードに行き着いた時)
                    //場合は終了条件を満たすので終了。(一回目は行ったり来たりしない)
                    if (node.ParentNode == null || node.NodeType == XmlNodeType.Document)
                    {
                        // Stops on reaching the document node; the root element's start tag was
                        // already counted in the round before.
                        break;
                    }
                    //自分自身に到達した場合、閉じタグ分の行を加算する。
                    //閉じタグと開始タグで行ズレが起こるのを防ぐためにLineCount(自分)+LineCout(要素)とする。
                    result += GetChangingLineCountInAttributes(node.Attributes);
                    result++;
                }
                result++;
            }
            catch
            {
                // Any exception during the walk gives -1, the same value as a document without a
                // root.
                result = -1;
            }
            return result;
        }
        /// <summary>
        /// 指定したノード以下の子要素の行数を取得します
        /// </summary>
        /// <param name="node">行数を取得したいノード</param>
        /// <returns>指定ノード以下の子要素の行数</returns>
        private int GetLineCount(XmlNode node)
        {
            int result = 0;
            //Elementの場合、Attribute分行数が増える(全て同じ行に書く場合もあるかもしれないが
            //そこまで見ていない(属性が複数無いと仮定))
            switch (node.NodeType)
            {
                case XmlNodeType.None:
                case XmlNodeType.Attribute:
                case XmlNodeType.Text:
                case XmlNodeType.DocumentFragment:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                case XmlNodeType.EndEntity:
                    // Text, whitespace and similar nodes do not start a line of their own; only
                    // breaks inside their value are counted below.
                    break;
                default:
                    // Elements, comments, declarations and other nodes count one line plus any
                    // line breaks in their attribute values.
                    result += GetChangingLineCountInAttributes(node.Attributes);
                    result++;
                    break;
            }
            // Value is null for elements, so this counts breaks inside text, comments and similar
            // nodes.
            if (node.Value != null)
            {
                result += GetChangingLineCount(node.Value);
            }
            bool childHasNewLine = false; 
            foreach (XmlNode item in node.ChildNodes)
            {
                // Child subtrees are counted recursively.
                result += GetLineCount(item);
                if (item.NodeType == XmlNodeType.Element)
                {
                    childHasNewLine = true;
                }
            }
            //子要素にインデントがある。but,子要素にインデントがない場合でも行を加算しているので
            //インデント無し時はイレギュラー。
            if (childHasNewLine)
            {
                // An element child puts the closing tag on a line of its own; e.g. <A> holding
                // <B/> over three lines counts 1 + 1 + 1 = 3.
                result++;
            }
            return result;
        }
        /// <summary>
        /// 文字列中の改行を探して改行している行数を返します。
        /// </summary>
        /// <param name="str">探す対象の文字列</param>
        /// <returns>検査した文字列中の改行を行った数</returns>
        private int GetChangingLineCount(string str)
        {
            int result = 0;
            // Null and empty text have no line breaks.
            if (str == null || str.Equals(string.Empty))
            {
                return 0;
            }
            StringReader reader = new StringReader(str);
            bool needLine = false;
            // Counts lines read minus one, i.e. the breaks between lines; e.g. "a\nb" reads two
            // lines and gives 1.
            while (true)
            {
                if (reader.ReadLine() == null)
                {
                    break;
                }
                if (needLine)
                {
                    result++;
                }
                needLine = true;
            }
            int lastEnter = -1;
            // ReadLine reports no empty line after a trailing break, so a break at the very end is
            // added here; e.g. "a\n" reads one line (0) and gains 1. "\r\n" is tested first so it
            // counts once.
            lastEnter = str.LastIndexOf("\r\n");
            //Windows改行コード
            if (lastEnter != -1 && lastEnter == str.Length - 2)
            {
                result++;
            }
            else
            {
                lastEnter = str.LastIndexOf("\r");
                //Mac改行コード
                if (lastEnter != -1 && lastEnter == str.Length - 1)
                {
                    result++;
                }
                else
                {
                    lastEnter = str.LastIndexOf("\n");
                    //Unix系改行コード
                    if (lastEnter != -1 && lastEnter == str.Length - 1)
                    {
                        result++;
                    }
                }
            }
            if (reader != null)
            {
                // StringReader holds no outside resources; closing it just ends its use.
                reader.Close();
            }
            return result;
        }
        /// <summary>
        /// 指定した要素の持つ属性が入っている文字列に改行があるかどうかを調べて
        /// あった場合はその数を返す
        /// </summary>
        /// <param name="attributes">調べるノードの持つ属性コレクション</param>
        /// <returns>属性値に入っている改行数</returns>
        private int GetChangingLineCountInAttributes(XmlAttributeCollection attributes)
        {
            int result = 0;
            // Text and other non-element nodes have a null Attributes collection.
            if (attributes == null)
            {
                return 0;
            }
            foreach (XmlAttribute attr in attributes)
            {
                // Parsers normalize literal line breaks in attribute values to spaces, so for a
                // loaded file this mostly counts breaks written as character references or set in
                // code.
                result += GetChangingLineCount(attr.Value);
            }
            return result;
        }

    }
    /// <summary>
    /// XmlNodeを保存するコレクションクラスです
    /// </summary>
    public class DbNodeList
    {
        /// <summary>">格納するXmlNodeリスト</summary>
        private ArrayList dbNodes;

        /// <summary>
        /// DbNodeListクラスのインデクサです
        /// </summary>
        /// <param name="index">添字</param>
        /// <returns>戻り値はDbNodeです</returns>
        public DbNode this[int index]
        {
            get
            {
                // The getter casts back to DbNode; an index outside 0 to Count-1 throws
                // ArgumentOutOfRangeException.
                return (DbNode)dbNodes[index];
            }
            set
            {
                // The setter inserts rather than replaces: setting index 0 on a one-item list
                // shifts the old item to index 1, and an index above Count throws.
                dbNodes.Insert(index, value);
            }
        }

        /// <summary>
        /// DbNodeListクラスのデフォルトコンストラクタです
        /// </summary>
        public DbNodeList()
        {
            // Starts empty; items are only added through the indexer setter.
            dbNodes = new ArrayList();
        }
        /// <summary>
        /// DbNodeの数を取得します
        /// </summary>
        /// <returns>戻り値はidbNodesの数です</returns>
        public int Count
        {
            get
            {
                return dbNodes.Count;
            }
        }
    }
    /// <summary>
    /// 属性を格納するクラス
    /// </summary>
    public class DbAttribute
    {
        /// <summary>属性名</summary>
        public string attrName;
        /// <summary>属性値</summary>
        public string attrText;

        /// <summary>
        /// DbAttribute型のデフォルトコンストラクタです
        /// </summary>
        public DbAttribute()
        {
            // Both fields start null; DeleteChildrenElement reads them back to restore attributes.
            attrName = null;
            attrText = null;
        }
    }
}
