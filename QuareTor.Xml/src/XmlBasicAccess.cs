/*
 * Writes a described structure into an XML tree through a BdAuthoringAccessXml object. Each entry
 * of a DbElementInfoList carries a name, a type code, a valid-data flag and a value.
 * SetGeneralStruct walks a parent's existing children in step with the list: it reuses a child
 * whose name matches the entry, or inserts a new element, and it appends once the children run
 * out. AddNodeTree appends every entry as a new element. InsertDestNode places one prebuilt node
 * at the position the list's order implies. The class keeps no state, so all context comes in
 * through parameters.
 */
using System.Xml;
using System.Xml.Resolvers;
using QuareTor;

namespace QuareTor.Xml
{
    /// <summary>
    /// XmlBasicAccess
    /// BdAuthoringAccessXmlクラスの拡張機能
    /// 構造体の一括格納／検索機能等
    /// </summary>
    public class XmlBasicAccess
    {
        /// <summary>
        /// 宛先エレメントの取得
        /// </summary>
        /// <param name="elemName">エレメント名</param>
        /// <param name="isValidData">有効データフラグ</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="baseNode">基準ノード</param>
        /// <returns>宛先ノード</returns>
        public DbNode GetDestNode(string elemName, bool isValidData, BdAuthoringAccessXml access, DbNode baseNode)
        {
            DbNode destNode = null;
            // A matching name means the element already exists at this position and is reused as
            // is.
            if (elemName == baseNode.GetElementName())
            {
                destNode = baseNode;
            }
            else if (isValidData)
            {
                // 宛先エレメント作成
                // 同階層にデータが存在しないため、新規作成する。
                DbNode destElement = access.CreateElement(elemName);
                // The new element is placed relative to baseNode rather than appended, so the
                // list's order among existing siblings is kept.
                destNode = access.InsertElement(destElement, baseNode, false);
            }
            // Null when the name differs and isValidData is false, so the caller neither writes
            // nor advances.
            return destNode;
        }
        /// <summary>
        /// 宛先エレメントの取得(Override)
        /// </summary>
        /// <param name="elemName">エレメント名</param>
        /// <param name="isValidData">有効データフラグ</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="baseNode">基準ノード</param>
        /// <param name="isNewCreate">新規作成フラグ</param>
        /// <returns>宛先ノード</returns>
        public DbNode GetDestNode(string elemName, bool isValidData, BdAuthoringAccessXml access, DbNode baseNode, ref bool isNewCreate)
        {
            DbNode destNode = null;
            // Reset first so the caller sees true only when an element was created in this call.
            isNewCreate = false;
            if (elemName == baseNode.GetElementName())
            {
                destNode = baseNode;
            }
            else if (isValidData)
            {
                // 宛先エレメント作成
                // 同階層にデータが存在しないため、新規作成する。
                DbNode destElement = access.CreateElement(elemName);
                destNode = access.InsertElement(destElement, baseNode, false);
                isNewCreate = true;
            }
            return destNode;
        }
        /// <summary>
        /// 宛先エレメント追加
        /// </summary>
        /// <param name="elemName">エレメント名</param>
        /// <param name="isValidData">有効データフラグ</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="parentNode">親エレメント</param>
        /// <returns>追加ノード</returns>
        public DbNode AddDestNode(string elemName, bool isValidData, BdAuthoringAccessXml access, DbNode parentNode)
        {
            DbNode destNode = null;
            // Invalid entries produce no element and return null.
            if (isValidData)
            {
                // 宛先エレメント作成
                destNode = access.AddTextElement(elemName, null, parentNode);
            }
            return destNode;
        }
        /// <summary>
        /// リスト型のスキップ処理
        /// </summary>
        /// <param name="elemName">エレメント名</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="node">ノード</param>
        /// <returns>リストの次のノード</returns>
        public DbNode SkipListNode(string elemName, BdAuthoringAccessXml access, DbNode node)
        {
            DbNode skipNode = node;
            // Returns the first node whose name differs from elemName, or null if the run reaches
            // the last sibling. For siblings A, A, B and elemName A it returns B. If the starting
            // node already differs, it comes back unchanged.
            for (; skipNode != null; skipNode = access.GetNextElement(skipNode))
            {
                if (skipNode.GetElementName() != elemName)
                {
                    break;
                }
            }
            return skipNode;
        }
        /// <summary>
        /// 指定順に挿入
        /// 挿入ノードの要素型は、複合型
        /// 挿入先の要素型は複合型または文字列型いずれも可能
        /// </summary>
        /// <param name="insertNode">挿入ノード</param>
        /// <param name="elemInfoList">エレメント情報リスト</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="parentNode">親エレメント</param>
        /// <returns>挿入ノード</returns>
        public DbNode InsertDestNode(DbNode insertNode, DbElementInfoList elemInfoList, BdAuthoringAccessXml access, DbNode parentNode)
        {
            DbNode destNode = null;
            string insElemName = insertNode.GetElementName();
            DbNode node = access.GetFirstChildElement(parentNode);
            // The list is walked in order while node follows the children, so each entry consumes
            // the siblings that belong to it.
            for (int i = 0; i < elemInfoList.elemNum; i++)
            {
                DbElementInfo elemInfo = elemInfoList.dbElemInfo[i];
                // 同じエレメント名が存在しなくなったら、最後にした要素に格納する。
                if (node == null)
                {
                    destNode = access.AddElement(insertNode, parentNode);
                    break;
                }
                else if (elemInfo.elemName == insElemName)
                {
                    // 挿入先のエレメントに達した場合、挿入を行う。
                    node = SkipListNode(insElemName, access, node);
                    // Same-named siblings are skipped first, so the new node lands after any
                    // existing ones. With none left after them, it is appended.
                    destNode = node == null ? access.AddElement(insertNode, parentNode) : access.InsertElement(insertNode, node, false);
                    break;
                }
                else if (elemInfo.elemName == node.GetElementName())
                {
                    node = access.GetNextElement(node);
                }
                // Type codes 3 and 4 are repeating entries, so every remaining sibling of that
                // name is passed over. A null node stays null.
                if (elemInfo.elemType == 4 || elemInfo.elemType == 3)
                {
                    node = SkipListNode(elemInfo.elemName, access, node);
                }
            }
            // Null if the insert name is not in the list and children remain after the last entry;
            // nothing is inserted then.
            return destNode;
        }
        /// <summary>
        /// 構造体を格納(一括)
        /// </summary>
        /// <param name="elemInfoList">エレメント情報リスト</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="parentNode">親エレメント</param>
        /// <returns>セット終了時または異常終了時false、正常終了時true</returns>
        public bool SetGeneralStruct(DbElementInfoList elemInfoList, BdAuthoringAccessXml access, DbNode parentNode)
        {
            bool ret = false;
            DbNode destNode;

            DbNode node = access.GetFirstChildElement(parentNode);
            for (int i = 0; i < elemInfoList.elemNum; i++)
            {
                DbElementInfo elemInfo = elemInfoList.dbElemInfo[i];
                // While existing children remain, an entry is matched against the current child.
                // After that, entries are appended under parentNode.
                if (node != null)
                {
                    destNode = GetDestNode(elemInfo.elemName, elemInfo.isValidData, access, node);
                }
                else
                {
                    destNode = AddDestNode(elemInfo.elemName, elemInfo.isValidData, access, parentNode);
                }
                // 格納処理
                if (destNode != null)
                {
                    if (elemInfo.isValidData)
                    {
                        // Type 1 expects elemObject to be a string. Type 2 hands the object to
                        // SetElementValue. Type 0 recurses with the created or reused node as the
                        // new parent, and its return value is ignored.
                        if (elemInfo.elemType == 1)
                        {
                            // 文字列型
                            destNode.SetElementText((string)elemInfo.elemObject);
                        }
                        else if (elemInfo.elemType == 2)
                        {
                            // 日付型
                            destNode.SetElementValue(elemInfo.elemObject, null);
                        }
                        else if (elemInfo.elemType == 0 && elemInfo.elemObject != null)
                        {
                            // 構造型
                            SetGeneralStruct((DbElementInfoList)elemInfo.elemObject, access, destNode);
                        }
                    }
                    // Moves past the written node. When destNode is null, node does not move, so
                    // the next entry is compared against the same child.
                    node = access.GetNextElement(destNode);
                }
                // リスト型のとき、次の型の格納先へ移動する。
                if (elemInfo.elemType == 4 || elemInfo.elemType == 3)
                {
                    node = SkipListNode(elemInfo.elemName, access, node);
                }
                // True once any entry is processed, so an empty list returns false.
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// 構造体ツリーを格納
        /// </summary>
        /// <param name="elemInfoList">エレメント情報リスト</param>
        /// <param name="access">BdAuthoringAccessXmlオブジェクト</param>
        /// <param name="parentNode">親エレメント</param>
        /// <returns>セット終了時または異常終了時false 正常終了時true</returns>
        public bool AddNodeTree(DbElementInfoList elemInfoList, BdAuthoringAccessXml access, DbNode parentNode)
        {
            bool ret = false;

            DbNode addNode;
            for (int i = 0; i < elemInfoList.elemNum; i++)
            {
                DbElementInfo elemInfo = elemInfoList.dbElemInfo[i];

                // Every entry is appended under parentNode. No matching against existing children
                // happens here.
                addNode = AddDestNode(elemInfo.elemName, elemInfo.isValidData, access, parentNode);
                // 格納処理
                if (addNode != null)
                {
                    if (elemInfo.isValidData)
                    {
                        if (elemInfo.elemType == 1)
                        {
                            // 文字列型
                            addNode.SetElementText((string)elemInfo.elemObject);
                        }
                        else if (elemInfo.elemType == 2)
                        {
                            // 日付型
                            addNode.SetElementValue(elemInfo.elemObject, null);
                        }
                        else if (elemInfo.elemType == 0 && elemInfo.elemObject != null)
                        {
                            // 構造型
                            ret = AddNodeTree((DbElementInfoList)elemInfo.elemObject, access, addNode);
                            // A nested list that returns false, for example an empty one, stops
                            // the remaining entries. The call then returns false.
                            if (ret == false)
                            {
                                break;
                            }
                        }
                    }
                }
                // Set after every completed entry, so only an empty list or a failed nested call
                // yields false.
                ret = true;
            }
            return ret;
        }
    }
}
