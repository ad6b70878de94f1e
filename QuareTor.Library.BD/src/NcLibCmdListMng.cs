/*
 * Adds a current command list and command comparison to the project lookups inherited from
 * NcLibAssetInf. A list must be set with SetNaviCmdList before CheckCmdError can inspect it,
 * otherwise Error is returned. The check itself is done by CmdErrorCheck, and its result is mapped
 * onto this class's own ReturnCode. IsSameCmd and IsSameOperand are static and need no list.
 */
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD
{
    public class NcLibCmdListMng : NcLibAssetInf
    {
        public enum ReturnCode
        {
            Success = 0,
            Error = 1,
            Error_CmdIsBroken_GotoJumpLabelNotFound,    // コマンドが不整合を検出 GoToコマンド ジャンプラベルがない        
        }

        /// <summary>
        /// Created in the constructor and reused for every check; CmdErrorCheck keeps no fields of
        /// its own.
        /// </summary>
        private CmdErrorCheck m_CmdErrCheck;
        private NaviCmdList m_naviCmdList = null;

        public NcLibCmdListMng(ProjectMng pmg)
            : base(pmg)
        {
            m_CmdErrCheck = new CmdErrorCheck(); 
        }
        
        public void SetNaviCmdList(NaviCmdList naviCmdList)
        {
            // A null argument is ignored, so the previously set list stays in effect.
            if (null == naviCmdList)
            {
                return;
            }
            m_naviCmdList = naviCmdList;
        }

        /// <summary>
        /// コマンドに不正がないかチェックする
        /// </summary>
        /// <param name="cmdid"></param>
        /// <returns></returns>
        public ReturnCode CheckCmdError(int cmdid)
        {
            if (null == m_naviCmdList)
            {
                return ReturnCode.Error;
            }

            CmdErrorCheck.ReturnCode ret = m_CmdErrCheck.CheckCmd(cmdid, m_naviCmdList);
            // Only the GoTo label error is passed on; CmdErrorCheck's Right and Error both become
            // Success.
            switch (ret)
            {
                case CmdErrorCheck.ReturnCode.Error_CmdIsBroken_GotoJumpLabelNotFound:
                    return ReturnCode.Error_CmdIsBroken_GotoJumpLabelNotFound;
                default:
                    break;
            }
            return ReturnCode.Success;
        }

        /// <summary>
        /// 同一のコマンドで、Operand も同じ値というか揃っているか
        /// 揃っていればtrue
        /// </summary>
        /// <param name="cmd1"></param>
        /// <param name="cmd2"></param>
        /// <returns></returns>
        public static bool IsSameCmd(NaviCmd cmd1, NaviCmd cmd2)
        {
            // コマンドが違っている 
            if ((cmd1.NaviCmdType != cmd2.NaviCmdType)
                || (cmd1.Number_of_operands != cmd2.Number_of_operands))
            {
                return false;
            }

            // オペランドが違っている            
            for (int i = 0; i < cmd1.Number_of_operands; i++)
            {
                // Operands are compared pairwise by position, so the same values in a different
                // order count as different.
                if (IsSameOperand(cmd1.GetOperand(i), cmd2.GetOperand(i)) == false)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsSameOperand(NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            // 両者がヌル、同じ
            if( null == operand1 && null == operand2 )
            {
                // Two null operands match; one null and one non-null operand fall through to
                // false.
                return true;
            }

            // 両者が同じオペランド、タイプが同じオペランド値が同じ 
            if (null != operand1 && null != operand2 
                && (operand1.OperandType == operand2.OperandType) && ((operand1.Val == operand2.Val)))
            {
                // Non-null operands match only when both type and value agree, so an immediate 5
                // and a GPR 5 differ.
                return true;                
            }          

            // 上記以外は違っている
            return false;
        }
    }
}
