/*
 * Records which GoTo commands in a copied navigation command list jump to a label, and the name of
 * that label. MakeAdditonalInf walks the copy list by index. For each GoTo whose first operand is
 * a label, it resolves the operand value through the source list and stores the index and label
 * name as a GotoCmdInf. MakeAdditonalInf does not clear the array, so repeated calls append to it.
 */
using System;
using QuareTor.Common.Error;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// コマンドコピー用追加情報
    /// </summary>
	[Serializable]
	public class NaviCmdCopyAdditionalInf
	{
		private System.Collections.ArrayList m_gotoCmdInfArray;
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public NaviCmdCopyAdditionalInf()
		{
			m_gotoCmdInfArray = new System.Collections.ArrayList();
		}
        /// <summary>
        /// GOTOCMD情報配列取得
        /// </summary>
		public System.Collections.ArrayList GotoCmdInfArray
		{
			// Returns the live list rather than a copy, so callers can change the stored entries.
			get { return m_gotoCmdInfArray;}
		}

        /// <summary>
        /// 追加情報作成
        /// </summary>
        /// <param name="copyList">コピー先情報</param>
        /// <param name="srcList">コピー元情報</param>
        /// <returns>結果コード</returns>
		public AuthAppResult MakeAdditonalInf(NaviCmdList copyList, NaviCmdList srcList)
		{
			if (null == copyList ||
				null == srcList)
			{
				// Both lists are checked before any entries are added, so a null input leaves the
				// array unchanged.
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			AuthAppResult result;
			for (int cntId = 0;cntId < copyList.Number_of_NaviCmd; cntId++)
			{
				if (copyList[cntId].NaviCmdType == NaviCmdType.GoTo
					&& copyList[cntId].GetOperand(0).OperandType == NaviCmdOperandType.Label)
				{
					LabelInf hInf = null;
					// The label is looked up in srcList, not copyList. A failed lookup just skips
					// this command, and the method still returns Success.
					result = srcList.GetLabelInf((int)copyList[cntId].GetOperand(0).Val,ref hInf);
					if(result.IsResultSuccess)
					{
						// cntId is the command's position in copyList, so a GoTo at index 3 is
						// stored as GotoCmdInf(3, name).
						AddGotoCmdInf(cntId,hInf.Name);
					}
				}
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

        /// <summary>
        /// GOTOコマンド情報追加
        /// </summary>
        /// <param name="cmdId">コマンドのID</param>
        /// <param name="jumpLabelName">ジャンプ先ラベル名</param>
		private void AddGotoCmdInf(int cmdId,string jumpLabelName)
		{
			GotoCmdInf info = new GotoCmdInf(cmdId,jumpLabelName);
			m_gotoCmdInfArray.Add(info);
		}
   }

    /// <summary>
    /// GOTOコマンド情報格納クラス
    /// </summary>
    [Serializable]
    public class GotoCmdInf
    {
        private int m_cmdId;
        private string m_jumpLabelName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cmdId">コマンドのID</param>
        /// <param name="jumpLabelName">ジャンプラベル名</param>
        public GotoCmdInf(int cmdId,string jumpLabelName)
        {
            m_cmdId = cmdId;
            m_jumpLabelName = jumpLabelName;
        }
        /// <summary>
        /// GOTOコマンドのＩＤ取得
        /// </summary>
        public int CmdId
        {
            get { return m_cmdId; }
        }
        /// <summary>
        /// ジャンプ先ラベル名取得
        /// </summary>
        public string LabelName
        {
            get { return m_jumpLabelName; }
        }
    }
}
