using System;
using System.Collections;

namespace FileAllocator
{
    /// <summary>
    /// アドレスチェックを行うクラス (construction, size check, messages)
    /// </summary>
    public partial class CAddressChecker
    {
        /// <summary>
        /// Extents longer than this (1.07GB, the limit the extent calculation also uses) are
        /// rejected by CheckExtentSize.
        /// </summary>
        private const long MAX_EXTENT_LENGTH = 1073676288L;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CAddressChecker()
        {
            m_errMsg = null;
            m_files = new ArrayList();
            m_extents = new ArrayList();
        }

        /// <summary>
        /// 全Extentのサイズチェック
        /// </summary>
        /// <returns>true: all extents within the limit</returns>
        private bool CheckExtentSize()
        {
            CExtent cur = null;
            for (int i = 0; i < m_extents.Count; i++)
            {
                cur = m_extents[i] as CExtent;
                if (cur.ExtentLength > MAX_EXTENT_LENGTH)
                {
                    m_errMsg = String.Format("Extent size over. LBN={0} Length={1}", cur.LBN, cur.ExtentLength);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 重なったExtentのエラーメッセージを設定する
        /// </summary>
        private void SetErrorMsg(CExtent cur, CExtent next)
        {
            m_errMsg = String.Format("Extent overlap. LBN={0} Length={1} / LBN={2} Length={3}",
                cur.LBN, cur.ExtentLength, next.LBN, next.ExtentLength);
        }
    }
}
