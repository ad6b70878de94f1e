/*
 * Keeps a small directory tree for binding-unit data and answers the asset interface with fixed
 * values. InitDirEntry must run before any lookup, because every method reads the root field,
 * which is null until then. Lookups, adds and removes all go through the recursive seek helpers
 * inherited from DirEntryCommonBase. The add and remove methods turn a -1 result from
 * LayoutDirEntry into a null return.
 */
using System.Collections;

using QuareTor.Common.Interface;
using System.Xml.Serialization;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// BindingUnitDataオブジェクト
    /// </summary>
    public class BindingUnitDataAsset : DirEntryCommonBase, IAssetObject {
        #region プロパティ
        //BindingUnitData編集用ディレクトリ情報
        private LayoutDirEntry m_bindingUnitDataDir;
        /// <summary>
        /// Directry Entry To Edit Binding Unit Data
        /// </summary>
        public LayoutDirEntry BindingUnitDataDir {
            get { return m_bindingUnitDataDir; }
            set { m_bindingUnitDataDir = value; }
        }
        #endregion

        #region IAssetObject メンバ
        /// <summary>
        /// オブジェクトID
        /// </summary>
        public long ID {
            get { return 0; }
            set { ; }
        }
        /// <summary>
        /// オブジェクト名
        /// </summary>
        public string Name {
            get { return "Layout_BindingUnitData"; }
        }
        /// <summary>
        /// オブジェクトタイプ
        /// </summary>
        public QuareTor.Common.ObjectType ObjectType {
            get { return QuareTor.Common.ObjectType.BindingUnitData; }
        }
        /// <summary>
        /// 仮想ファイル判定フラグ
        /// </summary>
        public bool IsVirtual {
            get { return false; }
        }
        /// <summary>
        /// 属するフォルダのID
        /// </summary>
        public long ParentFolderID {
            get { return -1; }
            set { ; }
        }
        /// <summary>
        /// 属するドキュメントのID
        /// </summary>
        public long ParentObjectID {
            get { return -1; }
            set { ; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// BindingUnitDataAsset コンストラクタ
        /// </summary>
        public BindingUnitDataAsset() {
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ディレクトリ情報の初期化
        /// </summary>
        public void InitDirEntry() {
            // Builds root 0 with children 22 and 23, then gives child 22 its own children 24 and
            // 25. The result is 0 -> {22 -> {24, 25}, 23}. Clearing and reusing the ID list is
            // harmless because CreateChildDirEntry turns the IDs into new entries in a new list.
            ArrayList dirIDList = new ArrayList();
            //Root
            dirIDList.Add(22);  //BindingUnitData_BindingUnitSet
            dirIDList.Add(23);  //BindingUnitData_BcaInformation
            m_bindingUnitDataDir = new LayoutDirEntry( 0, CreateChildDirEntry( dirIDList ) );
            //BindingUnitSet
            dirIDList.Clear();
            dirIDList.Add(24);  //BindingUnit #0
            dirIDList.Add(25);  //BindingUnit #1

            // Node 22 is found in the tree just built: it is a leaf, so its ID is compared
            // directly. Its empty child list is then replaced as a whole.
            LayoutDirEntry layoutDir = GetSeekDirEntry(m_bindingUnitDataDir, 22);
            layoutDir.DirList = CreateChildDirEntry(dirIDList);
        }
        
        /// <summary>
        /// ディレクトリ情報の取得
        /// </summary>
        /// <param name="dirID">取得するディレクトリID</param>
        /// <returns>取得したディレクトリ情報の階層</returns>
        public LayoutDirEntry GetDirEntry(int dirID) {
            return GetSeekDirEntry(m_bindingUnitDataDir, dirID);
        }
        
        /// <summary>
        /// 親ディレクトリ情報の取得
        /// </summary>
        /// <param name="dirID">親ディレクトリ情報を取得するディレクトリID</param>
        /// <returns>親ディレクトリ情報の階層</returns>
        public LayoutDirEntry GetParentDirEntry(int dirID) {
            // The root has no parent, so asking for its ID returns null without searching; an
            // unknown ID also comes back null from the search.
            LayoutDirEntry dirEntry = null;
            if (m_bindingUnitDataDir.DirID != dirID) {
                dirEntry = GetParentSeekDirEntry(m_bindingUnitDataDir, dirID);
            }

            return dirEntry;
        }
        
        /// <summary>
        /// ディレクトリ情報の追加
        /// </summary>
        /// <param name="dirID">親ディレクトリID</param>
        /// <param name="dirEntry">追加するディレクトリ情報</param>
        /// <returns>追加したディレクトリ情報</returns>
        public LayoutDirEntry AddDirEntry(int dirID, LayoutDirEntry dirEntry) {
            // Returns the parent node on success. It returns null if the parent ID is not in the
            // tree or if the parent already has a child with the same DirID (AddDirEntry's -1).
            LayoutDirEntry layoutDir = GetSeekDirEntry(m_bindingUnitDataDir, dirID);
            if ((layoutDir != null) && (-1 == layoutDir.AddDirEntry(dirEntry))) {
                layoutDir = null;
            }

            return layoutDir;
        }
        
        /// <summary>
        /// ディレクトリ情報の削除
        /// </summary>
        /// <param name="dirID">削除するディレクトリID</param>
        /// <returns>該当ディレクトリの親ディレクトリの階層</returns>
        public LayoutDirEntry RemoveDirEntry(int dirID) {
            // 親を取得
            LayoutDirEntry parentDirEntry = GetParentSeekDirEntry(m_bindingUnitDataDir, dirID);
            // The parent is looked up first, so the root ID and unknown IDs stop here with null.
            if (parentDirEntry == null) {
                return null;
            }

            // 該当ディレクトリ情報を削除
            LayoutDirEntry dirEntry = GetSeekDirEntry(m_bindingUnitDataDir, dirID);
            // The node is found again by ID and removed from its parent's list by DirID match. If
            // that removal reports -1, null is returned instead of the parent.
            if ((dirEntry != null) && (-1 == parentDirEntry.RemoveDirEntry(dirEntry))) {
                parentDirEntry = null;
            }

            return parentDirEntry;
        }

        /// <summary>
        /// ディレクトリ情報の削除
        /// </summary>
        /// <param name="dirID">親ディレクトリID</param>
        /// <param name="dirEntry">削除するディレクトリ情報</param>
        /// <returns>親ディレクトリの階層</returns>
        public LayoutDirEntry RemoveDirEntry(int dirID, LayoutDirEntry dirEntry) {
            // Unlike the one-argument overload, dirID here names the parent, and the entry is
            // matched by DirID among that parent's direct children only. For example,
            // RemoveDirEntry(22, entry with DirID 24) removes 24 and returns node 22.
            LayoutDirEntry layoutDir = GetSeekDirEntry(m_bindingUnitDataDir, dirID);
            if ((layoutDir != null) && (-1 == layoutDir.RemoveDirEntry(dirEntry))) {
                layoutDir = null;
            }

            return layoutDir;
        }
        #endregion
    }
}
