/*
 * Models a directory tree in which each LayoutDirEntry has an integer ID and a list of child
 * entries, and DirEntryCommonBase supplies depth-first searches over it. GetSeekDirEntry finds a
 * node by ID, and GetParentSeekDirEntry finds the node whose direct child has that ID. Both return
 * the first match in child-list order, or null when nothing matches. AddDirEntry refuses duplicate
 * IDs only among siblings, so an ID can still occur in different branches, where the searches stop
 * at the first.
 */
using System;
using System.Collections;

using QuareTor.Common.Interface;
using System.Xml.Serialization;
namespace QuareTor.Objects.Layout {

    public abstract class DirEntryCommonBase {
        /// <summary>
        /// ディレクトリ情報取得
        /// </summary>
        /// <param name="DirEntry">検索を開始するディレクトリ情報の先頭アドレス</param>
        /// <param name="dirID">検索するディレクトリ情報ID</param>
        /// <returns>見つからない場合はnullを返す。</returns>
        public LayoutDirEntry GetSeekDirEntry(LayoutDirEntry DirEntry, int dirID) {
            // Checks the start node itself, then its children in order. A child with children is
            // searched recursively, with its own ID checked on entry, while a leaf is compared
            // directly; the first hit ends the search, and a null start node throws on the DirID
            // read.
            LayoutDirEntry retDirEntry = null;

            //自分をチェック(親)
            if (dirID == DirEntry.DirID) {
                retDirEntry = DirEntry;
            }
            else {//子を再帰的にチェック
                // For tree 0 -> {22 -> {24, 25}, 23}, seeking 25 recurses into 22, finds leaf 25
                // and breaks out of every level; seeking 99 returns null.
                foreach (LayoutDirEntry childDirEntry in DirEntry.DirList) {
                    if (0 != childDirEntry.DirList.Count) {
                        retDirEntry = GetSeekDirEntry(childDirEntry, dirID);
                        if (null != retDirEntry) {
                            break;
                        }
                    }
                    else {
                        if (dirID == childDirEntry.DirID) {
                            retDirEntry = childDirEntry;
                            break;
                        }
                    }
                }
            }
            return retDirEntry;
        }


        /// <summary>
        /// 親のディレクトリ情報を取得する。
        /// </summary>
        /// <param name="DirEntry">検索を開始するディレクトリ情報の先頭アドレス</param>
        /// <param name="dirID">検索するディレクトリ情報ID</param>
        /// <returns>見つからない場合はnullを返す。</returns>
        public LayoutDirEntry GetParentSeekDirEntry(LayoutDirEntry DirEntry, int dirID) {
            // Only children are compared, so seeking the start node's own ID returns null. In 0 ->
            // {22 -> {24}}, seeking 24 misses child 22, recurses into 22, matches child 24 and
            // returns 22.
            LayoutDirEntry retDirEntry = null;

            foreach (LayoutDirEntry childDirEntry in DirEntry.DirList) {
                if (dirID == childDirEntry.DirID) {
                    retDirEntry = DirEntry;
                    break;
                }
                else {
                    if (0 != childDirEntry.DirList.Count) {
                        retDirEntry = GetParentSeekDirEntry(childDirEntry, dirID);
                        if (null != retDirEntry) {
                            break;
                        }
                    }
                }
            }
            return retDirEntry;
        }

        /// <summary>
        /// 子ディレクトリ情報作成
        /// </summary>
        /// <param name="dirIDList"></param>
        /// <returns></returns>
        protected ArrayList CreateChildDirEntry( ArrayList dirIDList ) {
            ArrayList childDirList = new ArrayList();
            // A null list yields an empty list. Each ID gets a new leaf entry with its own empty
            // child list, so the caller's list is not kept and can be reused.
            if( null != dirIDList ) {
                LayoutDirEntry dirEntry;
                foreach( int id in dirIDList ) {
                    dirEntry = new LayoutDirEntry( id, null );
                    childDirList.Add( dirEntry );
                }
            }
            return childDirList;
        }

    }

    /// <summary>
    /// ディレクトリ情報
    /// </summary>
    public class LayoutDirEntry {
        /// <summary>
        /// Set only by the constructor; DirID has no setter.
        /// </summary>
        private int m_dirID;                // ディレクトリID
        private ArrayList m_dirList;        // サブディレクトリリスト

        #region プロパティ
        public int DirID {
            get { return m_dirID; }
        }

        /// <summary>
        /// The setter replaces the whole child list; the searches and AddDirEntry/RemoveDirEntry
        /// iterate it, so it must not be set to null.
        /// </summary>
        public ArrayList DirList {
            get { return m_dirList; }
            set { m_dirList = value; }
        }
        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="DirID">ディレクトリID</param>
        /// <param name="DirList">サブディレクトリリスト</param>
        public LayoutDirEntry(int DirID, ArrayList DirList) {
            m_dirID = DirID;
            // Null becomes a new empty list, so DirList is non-null after construction; a non-null
            // argument is stored by reference.
            if (null != DirList) {
                m_dirList = DirList;
            } else {
                m_dirList = new ArrayList();
            }
        }

        /// <summary>
        /// 子ディレクトリの追加
        /// </summary>
        /// <param name="DirEntry">追加するディレクトリ情報</param>
        /// <returns>追加したディレクトリ数(添付失敗は-1)</returns>
        public int AddDirEntry(LayoutDirEntry DirEntry) {
            //二重登録はしない。
            foreach (LayoutDirEntry entryTemp in m_dirList) {
                // The duplicate check compares DirID against direct children only, not against the
                // new entry's own children; a duplicate gives -1, otherwise the new child count is
                // returned.
                if (entryTemp.DirID == DirEntry.DirID) {
                    return -1;
                }
            }

            m_dirList.Add(DirEntry);
            return m_dirList.Count;
        }

        /// <summary>
        /// 子ディレクトリの削除
        /// </summary>
        /// <param name="DirEntry">削除するディレクトリ情報</param>
        /// <returns>削除したディレクトリ数(削除失敗は-1)</returns>
        public int RemoveDirEntry(LayoutDirEntry DirEntry) {
            int count = m_dirList.Count;
            int i;
            // Removes the first direct child with the same DirID, which need not be the same
            // object as the argument.
            for (i = 0; i < count; i++) {
                LayoutDirEntry entryTemp = (LayoutDirEntry)m_dirList[i];
                if (entryTemp.DirID == DirEntry.DirID) {
                    m_dirList.RemoveAt(i);
                    break;
                }
            }

            // for文から、どっち抜けだったのか確認する
            if (i < count) {
                // i below the original count means the loop broke on a match, and the count after
                // removal is returned, e.g. 3 children become 2; a miss gives -1.
                return m_dirList.Count;
            }
            else {
                return -1;
            }
        }
    }
}
