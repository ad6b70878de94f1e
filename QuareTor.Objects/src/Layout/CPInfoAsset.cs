/*
 * Holds copy-protection settings for a layout: a few table-wide values and a list of per-file
 * CPSFileEntry records keyed by file ID. The constructor calls Init, which sets defaults and a
 * fresh empty list, so calling Init later also discards all entries. Every lookup goes through the
 * private linear search GetCPSEntryIndex, which gives the first entry with a matching FileID or
 * -1. NewCPSEntry does not check for an existing ID, so two entries can share a FileID, and only
 * the first is then reachable by ID.
 */
using System.Collections;

using QuareTor.Common.Interface;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// Has the same names and values as DefineCpsValue.CP_Mode but is a separate type in this
    /// namespace; CPInfoAsset uses this one.
    /// </summary>
    public enum CP_Mode {
        use_AACS = 0x00,
        for_evaluation = 0x80,
    }
    
    /// <summary>
    /// CP情報
    /// </summary>
    public class CPInfoAsset : IAssetObject {
        private bool m_isCpCmf;             //CP破棄の情報
        private string m_cptblVer;          //CPTBLバージョン情報
        private string m_volumeID;          //CPTBLバージョン0910の時は、ISANとなる
        private CP_Mode m_cpMode;           //CPGeneratorのModeタイプ情報
        private bool m_pmsn;                //PMSN 0910の時必要となる情報

        /// <summary>
        /// Untyped list whose elements are cast to CPSFileEntry on every read, so any other type
        /// stored through the setter makes lookups throw InvalidCastException.
        /// </summary>
        private ArrayList m_cpsFileList;    //ファイル毎のCP情報リスト

        #region プロパティ
        /// <summary>
        /// CP破棄の情報
        /// </summary>
        public bool IsCpCmf {
            get { return m_isCpCmf; }
            set { m_isCpCmf = value; }
        }
        /// <summary>
        /// CPTBLバージョン情報
        /// </summary>
        public string CptblVer {
            get { return m_cptblVer; }
            set { m_cptblVer = value; }
        }
        /// <summary>
        /// CPGeneratorのModeタイプ情報
        /// </summary>
        public CP_Mode CpMode
        {
            get { return m_cpMode; }
            set { m_cpMode = value; }
        }
        /// <summary>
        /// PMSN情報
        /// </summary>
        public bool Pmsn
        {
            get { return m_pmsn; }
            set { m_pmsn = value; }
        }
        /// <summary>
        /// Volume ID
        /// </summary>
        public string VolumeID
        {
            get { return m_volumeID; }
            set { m_volumeID = value; }
        }
        /// <summary>
        /// ファイル毎のCP情報リスト
        /// </summary>
        public ArrayList CpsFileList {
            // The setter replaces the list outright; every by-ID method reads its Count, so it
            // must not be set to null.
            get { return m_cpsFileList; }
            set { m_cpsFileList = value; }
        }
        #endregion

        #region IAssetObject メンバ
        /// <summary>
        /// オブジェクトID
        /// </summary>
        public long ID {
            // ID always reads 0, and the parent folder and parent object IDs read -1; all three
            // setters discard the value.
            get { return 0; }
            set { ; }
        }

        /// <summary>
        /// オブジェクト名
        /// </summary>
        public string Name {
            get { return "Layout_CPInfo"; }
        }

        /// <summary>
        /// オブジェクトタイプ
        /// </summary>
        public QuareTor.Common.ObjectType ObjectType {
            get { return QuareTor.Common.ObjectType.CPInfo; }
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

        /// <summary>
        /// Starts true, so a new asset counts as needing an index update until a caller clears it;
        /// nothing in this class changes it.
        /// </summary>
        private bool m_updateFlag = true;
        /// <summary>
        /// Indexテーブルの更新が必要かどうか。
        /// </summary>
        public bool UpdateFlag {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPInfoAsset() {
            Init();
        }
        #endregion

        #region メソッド(CPInfoListへのアクセス方法)

        /// <summary>
        /// CPEntryを作成してラップする。
        /// </summary>
        /// <param name="FileID">ファイルID(VolumeEntry.FileID)</param>
        /// <returns>作成したCPEntry</returns>
        public CPSFileEntry NewCPSEntry(int FileID) {
            // Appends without checking for an existing entry with the same FileID. The new entry
            // carries CPSFileEntry's defaults: unit 1, segment and variation 0xFF.
            CPSFileEntry cpsEntry = new CPSFileEntry(FileID);
            m_cpsFileList.Add(cpsEntry);
            return cpsEntry;
        }
        /// <summary>
        /// CPEntryを削除する。
        /// </summary>
        /// <param name="FileID">ファイルID(VolumeEntry.FileID)</param>
        /// <returns>削除後のCPEntry数</returns>
        public int RemoveCPEntry(int FileID) {
            // Returns the number of entries left after removal, or -1 when no entry has this
            // FileID. With three entries, removing a present one returns 2, and removing the only
            // entry returns 0, which is distinct from the -1 miss.
            int index = GetCPSEntryIndex(FileID);
            int retIndex;
            if (-1 != index) {
                m_cpsFileList.RemoveAt(index);
                retIndex = m_cpsFileList.Count;
            }
            else
                retIndex = index;

            return retIndex;
        }
        /// <summary>
        /// 指定行のCPSFileEntryを取得する
        /// </summary>
        /// <param name="FileID">ファイルID(VolumeEntry.FileID)</param>
        /// <returns>取得したエントリ</returns>
        /// <remarks>指定行が存在しない場合はnullを返す</remarks>
        public CPSFileEntry GetCPSFileEntry(int FileID) {
            // Returns the stored object itself, so changing its properties changes the list entry
            // without calling SetCPSFileEntry.
            CPSFileEntry cpEntry = null;

            int index = GetCPSEntryIndex(FileID);
            if (-1 != index) {
                cpEntry = (CPSFileEntry)m_cpsFileList[index];
            }
            return cpEntry;
        }
        /// <summary>
        /// 同じファイルIDのCPSFileEntryを置き換える
        /// </summary>
        /// <param name="cpEntry">設定するエントリ</param>
        /// <returns>置き換えた場合はtrue</returns>
        public bool SetCPSFileEntry(CPSFileEntry cpEntry) {
            bool ret = true;
            // Matches on the argument's own FileID and replaces only the first match. An entry
            // with a new FileID is not appended; the method only returns false, and a null
            // argument throws on the FileID read.
            int index = GetCPSEntryIndex(cpEntry.FileID);
            if (-1 != index) {
                m_cpsFileList[index] = cpEntry;
            }
            else {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// CP情報の初期化
        /// </summary>
        public void Init(){
            // Defaults are table version "0910", AACS mode, PMSN off, an empty volume ID and a new
            // empty list.
            m_isCpCmf = false;
            m_cptblVer = "0910";
            m_cpMode = CP_Mode.use_AACS;
            m_pmsn = false;
            m_volumeID = "";
            m_cpsFileList = new ArrayList();
        }
        #endregion
        
        #region メソッド(汎用)
        /// <summary>
        /// CPSEntryListのインデックスを取得する
        /// </summary>
        /// <param name="FileID">ボリュームファイルID(VolumeEntry.FileID)</param>
        /// <returns>見つからなければ-1を返す</returns>
        private int GetCPSEntryIndex(int FileID) {
            // The loop index survives the break, so i reaching cnt means no match. For FileIDs [5,
            // 9], looking for 9 breaks at i = 1, while looking for 7 ends at i = 2 = cnt and gives
            // -1.
            int i;
            int cnt = m_cpsFileList.Count;
            for (i = 0; i < cnt; i++) {
                CPSFileEntry cpsEntry;
                cpsEntry = (CPSFileEntry)m_cpsFileList[i];
                if (cpsEntry.FileID == FileID)
                    break;
            }
            if (i >= cnt)
                return -1;
            return i;
        }
        #endregion
    }
}
