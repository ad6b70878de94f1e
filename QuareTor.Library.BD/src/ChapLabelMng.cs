/*
 * Adds and locates named labels in a navigation command list so callers can insert block labels
 * and find where each block starts. Label names come from inherited ChapLabelDef members when
 * adding, and from either those members or string literals when checking or locating. Every query
 * goes through the NaviCmdList given to the constructor. A start position is a label's command ID,
 * moved back by one when the command before it passes IsCompCmd, and -1 means not found. The
 * branch-block search is bounded by the normal play block position, so it returns -1 whenever that
 * label is absent.
 */
using System;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.BD
{    
    /// <summary>
    /// NaviCmdListのチャプターラベルを管理するクラス
    /// NC生成時に使用。
    /// </summary>
    public class ChapLabelMng : ChapLabelDef
    {
        /// <summary>
        /// Every add, existence check and position lookup reads or changes this list; it is set
        /// once in the constructor and is not checked for null.
        /// </summary>
        private NaviCmdList m_naviCmdList = null;

        /// <summary>
        /// ChapLabelMngクラスのインスタンスを初期化する。
        /// </summary>
        /// <param name="naviCmdList">ラベルを管理するするNaviCmdListのインスタンス</param>
        public ChapLabelMng(NaviCmdList naviCmdList)
        {            
            m_naviCmdList = naviCmdList;
        }

        /// <summary>
        /// ノーマルプレイブロックラベルを追加
        /// NaviCmdList末尾追加前提
        /// </summary>
        /// <returns></returns>
        public AuthAppResult AddNormalPlayBlockLabel(int insertPos)
        {
            // The label goes in at insertPos and the list's result is returned unchanged, so a
            // failure shows only in the returned AuthAppResult.
            AuthAppResult result = m_naviCmdList.AddLabelInf(NormalPlayBlockLabelName, insertPos);
            return result;
        }

        /// <summary>
        /// エンドブロックラベルを追加
        /// NaviCmdList末尾追加前提
        /// </summary>
        /// <returns></returns>
        public AuthAppResult AddEndBlockLabel(int insertPos)
        {
            AuthAppResult result = m_naviCmdList.AddLabelInf(EndBlockLabelName, insertPos);
            return result;
        }
               
        /// <summary>
        /// チャプタープレイブロックラベルを追加
        /// NaviCmdList末尾追加前提
        /// </summary>
        /// <returns></returns>
        public AuthAppResult AddChapPlayBlockLabel(int PlId, int insertPos)
        {
            // The name is built from PlId by the inherited helper, and IsExistChapPlayLabel and
            // GetBeginningPos_ChapPlayBlock use the same helper, so all three agree on the name
            // for a given PlId.
            String LabelName = GetChapLabelName_ChapPlayBlock(PlId);
            AuthAppResult result = m_naviCmdList.AddLabelInf(LabelName, insertPos);

            return result;
        }

        /// <summary>
        /// ノーマルプレイブロック用のラベルがあるか
        /// </summary>        
        public bool IsExistNormalPlayLabel()
        {
            // Checks by the literal name, the same one GetBeginningPos_NormalPlayBlock looks up,
            // not through the inherited constant used by AddNormalPlayBlockLabel.
            return m_naviCmdList.IsExistSameNameLabel("NormalPlayBlock");
        }
        /// <summary>
        /// スタートブロック用のラベルがあるか
        /// </summary>  
        public bool IsExistStartBlockLabel()
        {
            return m_naviCmdList.IsExistSameNameLabel("StartBlock");
        }
        /// <summary>
        /// エンドブロック用のラベルがあるか
        /// </summary>  
        public bool IsExistEndBlockLabel()
        {
            return m_naviCmdList.IsExistSameNameLabel("EndBlock");
        }
        /// <summary>
        /// チャプタープレイブロック用のラベルがあるか
        /// </summary>       
        public bool IsExistChapPlayLabel(int PlId)
        {
            String LabelName = GetChapLabelName_ChapPlayBlock(PlId);
            return m_naviCmdList.IsExistSameNameLabel(LabelName);
        }

        /// <summary>
        /// チャプター分岐セルコピー ブロックの先頭コマンド位置取得
        /// </summary>               
        public int GetBeginningPos_ChapBranckBlock()
        {
            // The scan stops before the normal play block start; if that label is missing this is
            // -1, the loop never runs and -1 is returned.
            int searchBeginPos = GetBeginningPos_NormalPlayBlock();
            NaviCmd tmpCmd;                      //一時的なコマンド
            int ret = -1;

            // Looks for the first Move whose first operand is GPR 4092 and that is followed by a
            // GoTo to the normal play block label. The Move's index is returned, so a Move at 3
            // with a matching GoTo at 4 gives 3.
            for (int i = 0 ; i < searchBeginPos; i++)
            {
                tmpCmd = m_naviCmdList[i];

                if ( tmpCmd.NaviCmdType != NaviCmdType.Move)
                    continue;
                if ( tmpCmd.GetOperand(0).OperandType != NaviCmdOperandType.GPR)
                    continue;
                if ( tmpCmd.GetOperand(0).Val != 4092)
                    continue;

                // Gotoコマンドを探す
                tmpCmd = m_naviCmdList[i + 1];

                if (tmpCmd.NaviCmdType != NaviCmdType.GoTo)
                    continue;

                LabelInf jumpLabelInf = null;

                // The GoTo operand is resolved as a label ID; a lookup that finds nothing leaves
                // jumpLabelInf null and the pair is skipped.
                m_naviCmdList.GetLabelInf((int)tmpCmd.GetOperand(0).Val, ref jumpLabelInf);
                
                if ( jumpLabelInf == null || jumpLabelInf.Name != GetChapLabelName_NomalPlayBlock())
                    continue;

                // ここまで通ったらチャプター分岐セルコピー ブロック発見
                ret = i;

                break;
            }
            return ret;
        }

        /// <summary>
        /// ノーマルプレイブロック 先頭コマンド位置取得
        /// </summary>
        /// <returns></returns>
        public int GetBeginningPos_NormalPlayBlock()
        {
            return LabelPos("NormalPlayBlock");
        }

        /// <summary>
        /// スタートブロック 先頭コマンド位置取得
        /// </summary>
        /// <returns></returns>
        public int GetBeginningPos_StartBlockt()
        {
            return LabelPos("StartBlock");
        }

        /// <summary>
        /// エンドブロック 先頭コマンド位置取得
        /// </summary>
        /// <returns></returns>
        public int GetBeginningPos_EndBlock()
        {
            return LabelPos("EndBlock");
        }

        /// <summary>
        /// チャプタープレイブロック 先頭コマンド位置取得
        /// </summary>
        /// <returns></returns>
        public int GetBeginningPos_ChapPlayBlock(int PlId)
        {
            String LabelName = GetChapLabelName_ChapPlayBlock(PlId);
            return LabelPos(LabelName);
        }

        /// <summary>
        /// Shared by all the GetBeginningPos_* lookups except the branch-block search; returns -1
        /// when no label has this name.
        /// </summary>
        private int LabelPos(String LabelName)
        {
            LabelInf tmpLabelInf = null;
            m_naviCmdList.GetLabelInf(LabelName, ref tmpLabelInf);

            // 見つかった場合
            if (tmpLabelInf != null)
            {
                // The block is taken to start one command early when the command before the label
                // passes IsCompCmd, so that command stays with the block. A label at command 10
                // with command 9 passing gives 9; a label at command 0 checks index -1, which
                // fails, and gives 0.
                if (IsCompCmd(tmpLabelInf.CommandId - 1))
                    return tmpLabelInf.CommandId - 1;
                else
                    return tmpLabelInf.CommandId;
            }

            // 見つからなかった場合            
            return -1;
        }

        /// <summary>
        /// Relies on the enum order of NaviCmdType: every type declared between BC and LT
        /// counts, so reordering the enum changes the result.
        /// </summary>
        private bool IsCompCmd(int cmdidx)
        {
            // This guard covers a label at position 0, whose predecessor index is -1.
            if( cmdidx<0)
            {
                return false;
            }

            NaviCmd checkCmd = m_naviCmdList[cmdidx];
            NaviCmdType naviType = checkCmd.NaviCmdType;

            // Both ends of the range are inclusive.
            if( NaviCmdType.BC <= naviType  && naviType <= NaviCmdType.LT )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
