/*
 * Validates one navigation command, chosen by index from a list. Only GoTo commands are examined,
 * and every other type is reported as Right.
 */
using QuareTor.Objects.BD;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD
{
    public class CmdErrorCheck
    {
        /// <summary>
        /// 戻り値 
        /// </summary>
        public enum ReturnCode
        {
            Right = 0,
            Error,
            Error_CmdIsBroken_GotoJumpLabelNotFound,    // コマンドが不整合を検出 GoToコマンド ジャンプラベルがない        
        }

        public CmdErrorCheck()
        {
        }

        /// <summary>
        /// cmdId is used directly as an index into naviCmdList, so it must be in range.
        /// </summary>
        public ReturnCode CheckCmd(int cmdId, NaviCmdList naviCmdList) 
        {
            NaviCmd srcCmd = naviCmdList[cmdId];
            NaviCmdType srcCmdType = srcCmd.NaviCmdType;

            switch ( srcCmdType )
            {
                case NaviCmdType.GoTo:
                {
                    return Check_GoToCmd(srcCmd, naviCmdList);
                }
                default:
                {
                    break;
                }
            }

            return ReturnCode.Right;
        }

        /// <summary>
        /// GOTOコマンドの内容チェック
        /// </summary>
        /// <param name="naviCmd"></param>
        /// <param name="naviCmdList"></param>
        /// <returns></returns>
        private ReturnCode Check_GoToCmd(NaviCmd naviCmd, NaviCmdList naviCmdList)
        {
            // オペランドは一つしか無い前提で
            if ( naviCmd.NaviCmdType == NaviCmdType.GoTo 
                && naviCmd.GetOperand(0).OperandType == NaviCmdOperandType.ImmediateValue)
            {
                // An operand equal to uint.MaxValue is reported as a missing jump label before any
                // lookup is tried.
                if(uint.MaxValue == naviCmd.GetOperand(0).Val)
                {
                    return ReturnCode.Error_CmdIsBroken_GotoJumpLabelNotFound;
                }

                LabelInf tmpLabelInf = null;
                // Any other value is cast to int and looked up as a label ID, and an unsuccessful
                // result means the target label is not in the list. A GoTo whose operand is not an
                // immediate value skips both checks and passes.
                AuthAppResult result = naviCmdList.GetLabelInf((int)naviCmd.GetOperand(0).Val, ref tmpLabelInf);

                // コマンドが不整合を検出 ジャンプラベルがない
                if (!result.IsResultSuccess)
                {
                    return ReturnCode.Error_CmdIsBroken_GotoJumpLabelNotFound;
                }
            }

            return ReturnCode.Right;
        }
    }
}
