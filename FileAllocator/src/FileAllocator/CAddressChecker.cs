/*
 * Gathers the extents of every file whose FileType is 2, sorts them by starting LBN and checks
 * that no extent runs into the one after it. DoCheck runs CreateExtentList, CheckAddress and
 * CheckExtentSize in that order and stops at the first false. The shared m_extents list carries
 * the sorted extents between these steps. Files must be set before DoCheck is called.
 */
using System;
using System.Collections;

namespace FileAllocator
{
    /// <summary>
    /// アドレスチェックを行うクラス
    /// </summary>
    public partial class CAddressChecker
    {
        #region フィールド

        /// <summary>
        /// Holds the exception message when CreateExtentList fails.
        /// </summary>
        public string       m_errMsg;

        private ArrayList   m_files;		// BaseFileインスタンスのコレクション
        private ArrayList   m_extents;      // Extentインスタンスのコレクション

        #endregion

        #region プロパティ

        /// <summary>
        /// ファイルリストのセット
        /// </summary>
        public ArrayList Files
        {
            set { m_files = value; }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// アドレスチェック実行
        /// </summary>
        /// <returns></returns>
        public bool DoCheck()
        {
            bool ret = CreateExtentList();

            if (ret) ret = CheckAddress();
            if (ret) ret = CheckExtentSize();

            return ret;
        }

        #endregion

        #region プライベート メソッド

        /// <summary>
        /// 全Extent情報を保持するリストを作成し、Sortを行う
        /// </summary>
        /// <returns></returns>
        private bool CreateExtentList()
        {
            CBaseFile tmpFile = null;
		    CAllocationFile tmpAlFile = null;
            Exception tmpEx = null;

            try
            {
                // Clearing first keeps extents from an earlier DoCheck out of this run.
                if (m_extents.Count > 0) m_extents.Clear();

                for (int i = 0; i < m_files.Count; i++)
                {
                    tmpFile = m_files[i] as CBaseFile;
                    // Only entries with FileType 2 are treated as CAllocationFile and read for
                    // extents.
                    if (tmpFile.FileType != 2) continue;
                    tmpAlFile = tmpFile as CAllocationFile;
                    for (int k = 0; k < tmpAlFile.NumOfExtents; k++)
                    {
                        m_extents.Add(tmpAlFile.GetExtent(k));
                    }
                }

                //Sort
                CAddressCheckerExtentCompare tmpCompare = new CAddressCheckerExtentCompare();
                // Sorting ascending by LBN lets CheckAddress compare only neighbouring extents.
                m_extents.Sort(tmpCompare);
                return true;
            }
            catch (Exception e)
            {
                // An exception from any entry aborts the whole list build, and DoCheck then
                // returns false.
                tmpEx = e;
                m_errMsg = tmpEx.Message;
            }
            return false;
        }

        /// <summary>
        /// 全Extent情報を保存したリストをもとにアドレスチェックを行う
        /// </summary>
        /// <returns></returns>
        private bool CheckAddress()
        {
            CExtent cur = null;
            CExtent next = null;
		    int		ret = 1;
            uint    num = 0;            

            if (m_extents.Count <= 0)
                return true;

            cur = m_extents[0] as CExtent;
            for (int i = 1; i < m_extents.Count; i++)
            {
                next = m_extents[i] as CExtent;

                // LBN = 0 のエクステントはチェック対象外とする

                num = GetLastLBN(cur);
                // Example: cur at LBN 100 with length 4096 ends at 101, so a next LBN of 101 fails
                // and 102 passes. An extent at LBN 0, or a cur ending at 0, is skipped. Only the
                // first overlap is reported.
                if (num != 0 && next.LBN != 0 && num >= next.LBN)
                {
                    SetErrorMsg(cur, next);
                    ret = 0;
                    break;
                }
                cur = next;
            }

            return ret == 1 ? true : false;
        }

        /// <summary>
        /// Extent配置の最終LBNを計算し取得する
        /// </summary>
        /// <param name="extent">Extent情報</param>
        /// <returns>配置の最終LBN</returns>
        private uint GetLastLBN(CExtent extent)
        {
            uint secLen = 0;
            uint lastLBN = 0;

            if (extent != null)
            {
                // Rounds up to whole 2048-byte sectors. For example, length 5000 at LBN 10 needs 3
                // sectors, so the last LBN is 12. A null extent gives 0.
                secLen = extent.ExtentLength / 2048;            // 記録に必要なセクタ数の計算
                if (extent.ExtentLength % 2048 != 0) secLen++;	// +1はここ
                lastLBN = extent.LBN + secLen - 1;				// -1はここ
            }

            return lastLBN;
        }

        #endregion


    }
}

/// <summary>
/// Extent配列をSortするために、Sortメソッドにパスする比較メソッドを持つクラス
/// </summary>
public class CAddressCheckerExtentCompare : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        FileAllocator.CExtent cur = null;
        FileAllocator.CExtent next = null;

        cur = x as FileAllocator.CExtent;
        next = y as FileAllocator.CExtent;
        // The unsigned difference wraps, and the cast turns it back into a signed result. For
        // example, 5 minus 10 gives -5.
        return (int)(cur.LBN - next.LBN);
    }
}
