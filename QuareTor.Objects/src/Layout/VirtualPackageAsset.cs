using System.Collections;

using QuareTor.Common.Interface;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// VirtualPackageオブジェクト
    /// The directory tree of the virtual package. Each node's DirID is the FileID of an entry in
    /// LayoutFileEntryListAsset.
    /// </summary>
    public class VirtualPackageAsset : DirEntryCommonBase, IAssetObject {
        #region プロパティ
        //VirtualPackage編集用ディレクトリ情報
        private LayoutDirEntry m_virtualPackageDir;
        /// <summary>
        /// Directory Entry of the Virtual Package
        /// </summary>
        public LayoutDirEntry VirtualPackageDir {
            get { return m_virtualPackageDir; }
            set { m_virtualPackageDir = value; }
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
            get { return "Layout_VirtualPackage"; }
        }
        /// <summary>
        /// オブジェクトタイプ
        /// </summary>
        public QuareTor.Common.ObjectType ObjectType {
            get { return QuareTor.Common.ObjectType.VirtualPackage; }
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

        private bool m_updateFlag = true;
        /// <summary>
        /// VirtualPackage情報の更新が必要かどうか。
        /// </summary>
        public bool UpdateFlag {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// VirtualPackageAsset コンストラクタ
        /// </summary>
        public VirtualPackageAsset() {
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ディレクトリ情報の初期化
        /// </summary>
        public void InitDirEntry() {
            // Builds the tree of the default entries of LayoutFileEntryListAsset.InitFileEntry
            // (DefaultDiscEntryID): ROOT 0 holds BDMV 1 first, then CERTIFICATE 11 and AACS 26.
            // Calling it again discards any edits to the tree.
            ArrayList dirIDList = new ArrayList();
            //Root
            dirIDList.Add(1);   //BDMV
            dirIDList.Add(11);  //CERTIFICATE
            dirIDList.Add(26);  //AACS
            m_virtualPackageDir = new LayoutDirEntry( 0, CreateChildDirEntry( dirIDList ) );
            //BDMV
            dirIDList.Clear();
            dirIDList.Add(2);   //index.bdmv
            dirIDList.Add(3);   //MovieObject.bdmv
            dirIDList.Add(4);   //PLAYLIST
            dirIDList.Add(5);   //CLIPINF
            dirIDList.Add(6);   //STREAM
            dirIDList.Add(7);   //AUXDATA
            dirIDList.Add(8);   //META
            dirIDList.Add(9);   //BDJO
            dirIDList.Add(10);  //JAR
            dirIDList.Add(15);  //BACKUP
            GetSeekDirEntry(m_virtualPackageDir, 1).DirList = CreateChildDirEntry(dirIDList);
            //BDMV/BACKUP
            dirIDList.Clear();
            dirIDList.Add(16);  //index.bdmv
            dirIDList.Add(17);  //MovieObject.bdmv
            dirIDList.Add(18);  //PLAYLIST
            dirIDList.Add(19);  //CLIPINF
            dirIDList.Add(20);  //BDJO
            dirIDList.Add(21);  //JAR
            GetSeekDirEntry(m_virtualPackageDir, 15).DirList = CreateChildDirEntry(dirIDList);
            //CERTIFICATE
            dirIDList.Clear();
            dirIDList.Add(12);  //id.bdmv
            dirIDList.Add(13);  //BACKUP
            GetSeekDirEntry(m_virtualPackageDir, 11).DirList = CreateChildDirEntry(dirIDList);
            //CERTIFICATE/BACKUP
            dirIDList.Clear();
            dirIDList.Add(14);  //id.bdmv
            GetSeekDirEntry(m_virtualPackageDir, 13).DirList = CreateChildDirEntry(dirIDList);
            //AACS
            dirIDList.Clear();
            dirIDList.Add(27);  //DUPLICATE
            GetSeekDirEntry(m_virtualPackageDir, 26).DirList = CreateChildDirEntry(dirIDList);
        }

        /// <summary>
        /// ディレクトリ情報の取得
        /// </summary>
        /// <param name="dirID">取得するディレクトリID</param>
        /// <returns>取得したディレクトリ情報の階層</returns>
        public LayoutDirEntry GetDirEntry(int dirID) {
            return GetSeekDirEntry(m_virtualPackageDir, dirID);
        }

        /// <summary>
        /// 親ディレクトリ情報の取得
        /// </summary>
        /// <param name="dirID">親ディレクトリ情報を取得するディレクトリID</param>
        /// <returns>親ディレクトリ情報の階層</returns>
        public LayoutDirEntry GetParentDirEntry(int dirID) {
            LayoutDirEntry dirEntry = null;
            // The root has no parent, so asking for it returns null without searching.
            if (m_virtualPackageDir.DirID != dirID) {
                dirEntry = GetParentSeekDirEntry(m_virtualPackageDir, dirID);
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
            LayoutDirEntry layoutDir = GetSeekDirEntry(m_virtualPackageDir, dirID);
            // Returns null both when the parent is not found and when a child with the same ID
            // already exists.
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
            LayoutDirEntry parentDirEntry = GetParentSeekDirEntry(m_virtualPackageDir, dirID);
            // Returns null for the root or an unknown ID, since neither has a parent in the tree.
            if (parentDirEntry == null) {
                return null;
            }

            // 該当ディレクトリ情報を削除
            LayoutDirEntry dirEntry = GetSeekDirEntry(m_virtualPackageDir, dirID);
            if ((dirEntry != null) && (-1 == parentDirEntry.RemoveDirEntry(dirEntry))) {
                parentDirEntry = null;
            }

            return parentDirEntry;
        }
        #endregion
    }
}
