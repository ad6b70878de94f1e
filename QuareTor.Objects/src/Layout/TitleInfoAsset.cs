using System.Collections;

using QuareTor.Common.Interface;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// TitleInfoオブジェクト
    /// Holds one TitleRelation per title: the content files that belong to that title.
    /// </summary>
    public class TitleInfoAsset : IAssetObject {
        private ArrayList m_titleRelationsList;         //TitleRelation情報を格納する領域

        #region プロパティ
        public ArrayList TitleRelationsList {
            get { return m_titleRelationsList; }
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
            get { return "Layout_TitleInfo"; }
        }
        /// <summary>
        /// オブジェクトタイプ
        /// </summary>
        public QuareTor.Common.ObjectType ObjectType {
            get { return QuareTor.Common.ObjectType.TitleInfo; }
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
        /// TitleInfoAsset コンストラクタ
        /// </summary>
        public TitleInfoAsset() {
            m_titleRelationsList = new ArrayList();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// TitleRelation追加
        /// </summary>
        /// <param name="titleRelation">追加するTitleRelation</param>
        /// <returns>追加後のTitleRelation数</returns>
        public int AddTitleRelation(TitleRelation titleRelation) {
            m_titleRelationsList.Add(titleRelation);
            return m_titleRelationsList.Count;
        }

        /// <summary>
        /// タイトルからコンテンツファイルを削除する
        /// </summary>
        /// <param name="titleBDID">タイトルのBDID</param>
        /// <param name="fileID">削除するファイルID</param>
        /// <returns>削除後のファイル数(削除失敗は-1)</returns>
        public int RemoveContentFile(int titleBDID, int fileID) {
            foreach (TitleRelation titleRelation in m_titleRelationsList) {
                if (titleRelation.TitleBDID == titleBDID) {
                    return titleRelation.RemoveFileEntry(fileID);
                }
            }
            return -1;
        }
        #endregion
    }
}
