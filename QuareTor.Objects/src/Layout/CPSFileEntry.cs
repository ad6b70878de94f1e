/*
 * Holds one file's copy-protection attributes: the file ID it belongs to, its CPS unit, segment
 * and variation numbers, and raw bytes for the CCI fields. Both constructors run Init, which sets
 * the unit to 1 and segment and variation to 0xFF, while the byte fields stay 0. Segment and
 * variation have no setters, so only Init assigns them.
 */
using QuareTor.Objects.CPS;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// ファイル毎のCP情報
    /// </summary>
    public class CPSFileEntry {
        // ファイルID
        private int m_fileID;
        // コンテンツ属性ID
        private int m_cpsUnitNo;
        // セグメントID
        private int m_segmentNo;
        // ユーザー属性ID
        private int m_variationNo;

        //CCI情報
        private byte m_CopyPermissionIndicator;
        /// <summary>
        /// These bytes, like CopyPermissionIndicator above, have no range check. Left at 0 they
        /// match the 0 member of the same-named DefineCpsValue enums, e.g. Forever, EPN_Asserted
        /// and CopyControlNotAsserted.
        /// </summary>
        private byte m_RetentionMoveMode;
        private byte m_RetentionState;
        private byte m_EPN;
        private byte m_CCI;
        private byte m_ImageConstraintToken;
        private byte m_APS;

        #region プロパティ

        public int FileID {
            get { return m_fileID; }
            set { m_fileID = value; }
        }

        public int CPSUnitNo {
            get { return m_cpsUnitNo; }
            set { m_cpsUnitNo = value; }
        }

        /// <summary>
        /// Read-only from outside; Init gives it 0xFF (255), and so it does for VariationNo below.
        /// </summary>
        public int SegmentNo {
            get { return m_segmentNo; }
        }

        public int VariationNo {
            get { return m_variationNo; }
        }

        public byte CopyPermissionIndicator {
            get { return m_CopyPermissionIndicator; }
            set { m_CopyPermissionIndicator = value; }
        }
        public byte RetentionMoveMode {
            get { return m_RetentionMoveMode; }
            set { m_RetentionMoveMode = value; }
        }
        public byte RetentionState {
            get { return m_RetentionState; }
            set { m_RetentionState = value; }
        }
        public byte EPN {
            get { return m_EPN; }
            set { m_EPN = value; }
        }
        /// <summary>
        /// CCI属性
        /// </summary>
        public byte CCI {
            get { return m_CCI; }
            set { m_CCI = value; }
        }
        public byte ImageConstraintToken {
            get { return m_ImageConstraintToken; }
            set { m_ImageConstraintToken = value; }
        }
        public byte APS {
            get { return m_APS; }
            set { m_APS = value; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPSFileEntry() {
            Init();
        }
        /// <param name="FileID">ファイルID(VolumeEntry.FileID)</param>
        public CPSFileEntry(int FileID) :
                this() {
            m_fileID = FileID;
        }
        #endregion
        #region メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
            // Calling Init again resets unit, segment and variation but leaves the file ID and the
            // CCI bytes as they were.
            m_cpsUnitNo = 1;
            m_segmentNo = 0xFF; //Variation0(-1)
            m_variationNo = 0xFF; //No Variation(-1)
        }

        #endregion
    }
}
