/*
 * Reads scenario jump entries from a navigation command list and adds or removes commands in it;
 * the list is set once through SetNaviCmdList and is the only state the methods share. Each public
 * method first checks that a list has been set, and otherwise returns null, an empty entry, false
 * or a result object. Chapter-mode work goes to a ChapCmdMng, and SK play work to an SKPlayPLMng,
 * built fresh over the same list on each call, so these helpers hold no state here between calls.
 * Jump entries are gathered as NaviCmdUIInf records and deduplicated by type, both operands and
 * whether a compare command directly precedes them.
 */
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// シナリオ情報のライブラリクラス
    /// </summary>
    public class NcLibScenario : NcLibAssetInf
    {
        /// <summary>
        /// Stays null until SetNaviCmdList receives a non-null list; every public method tests it
        /// before touching the list.
        /// </summary>
        private NaviCmdList m_naviCmdList = null;	//!< ナビゲーションコマンドのリスト

        /// <summary>
        /// Only hands the project manager to the base class; the command list must still be
        /// supplied through SetNaviCmdList before any other call does work.
        /// </summary>
        public NcLibScenario( ProjectMng pmg ) : base( pmg ) { }

        /// <summary>
        /// ナビゲーションコマンドのリストをセットする
        /// </summary>
        /// <param name="naviCmdList"></param>
        public void SetNaviCmdList(NaviCmdList naviCmdList)
        {
            // A null argument is ignored, so a list that was already set is kept rather than
            // cleared.
            if(naviCmdList == null)
                return;

            m_naviCmdList = naviCmdList;
        }
        /// <summary>
        /// シナリオジャンプ情報の取得（FirstPlayを除く）
        /// </summary>
        public System.Collections.ArrayList GetScenarioJumpInf()
        {
            // Returns null, not an empty list, when no command list has been set, so callers can
            // tell that case from a list with no jumps.
            if(m_naviCmdList == null)
                return null;

            System.Collections.ArrayList jumpList = new System.Collections.ArrayList();
            // True while the command just before index i is a compare command; a plain jump found
            // in that position is recorded as conditional.
            bool IsPrevCmdCmp = false;

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            for(int i = 0; i < m_naviCmdList.Number_of_NaviCmd; i++)
            {
                NaviCmd cmd = m_naviCmdList[i];
                int chapCmdIdx = 0;

                // A chapter jump spans several consecutive commands. When one starts at i,
                // chapCmdIdx receives its index for ChapCmdMng, and the whole block is read as a
                // single non-conditional entry.
                if(chapCmdMng.IsChapterJumpCmd(i, ref chapCmdIdx))
                {
                    NaviCmdUIInf naviCmdUIInf = new NaviCmdUIInf();
                    naviCmdUIInf.IsConditionalCmd = false;
                    chapCmdMng.GetChapterJumpCmd(chapCmdIdx, ref naviCmdUIInf);

                    if(GetAllowingAddScenarioJumpList(naviCmdUIInf, jumpList))
                        jumpList.Add(naviCmdUIInf);

                    // Skips the rest of the chapter jump block. With the loop's own increment,
                    // this lands on the first command after the block. For example, a 3-command
                    // block at i = 5 sets i to 7, and the next pass reads index 8.
                    i += chapCmdMng.GetChapterJumpCmdNum() - 1;
                }
                else if(IsScenarioJumpCmd(cmd))
                {
                    NaviCmdUIInf naviCmdUIInf = new NaviCmdUIInf();
                    naviCmdUIInf.type = cmd.NaviCmdType;
                    naviCmdUIInf.operand1 = cmd.GetOperand(0);
                    naviCmdUIInf.operand2 = cmd.GetOperand(1);
                    // Conditional only when the immediately preceding command was a compare.
                    naviCmdUIInf.IsConditionalCmd = IsPrevCmdCmp;

                    // The same jump seen twice under the same condition yields one entry; the
                    // first one found is kept.
                    if(GetAllowingAddScenarioJumpList(naviCmdUIInf, jumpList))
                        jumpList.Add(naviCmdUIInf);
                }

                // Runs for every command, jump or not, so a compare only marks the single command
                // that follows it.
                if(cmd.IsCompareCmd())
                {
                    IsPrevCmdCmp = true;
                }
                else
                {
                    IsPrevCmdCmp = false;
                }

            }

            return jumpList;
        }

        /// <summary>
        /// シナリオジャンプ情報の取得
        /// </summary>
        public NaviCmdUIInf GetScenarioJumpInf(int cmdLine)
        {
            // Returned as is when no list is set. In that case type and IsConditionalCmd keep
            // their defaults rather than the Nop values set below.
            NaviCmdUIInf jumpInf = new NaviCmdUIInf();

            if(m_naviCmdList == null)
                return jumpInf;

            jumpInf.type = NaviCmdType.Nop;
            jumpInf.IsConditionalCmd = false;

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            // Command lines start at 1; zero or a negative line returns the Nop entry.
            if(cmdLine <= 0)
                return jumpInf;

            int cmdId;

            // Maps a displayed command line to one or two command indices. When there are two, the
            // second index is taken as the jump, and the entry is marked conditional further down.
            ArrayList cmdLineInfo = m_naviCmdList.GetCommandId( cmdLine );
            if( cmdLineInfo == null)
                return jumpInf;
            if(cmdLineInfo.Count == 1)
            {
                cmdId = (int)cmdLineInfo[0];
            }
            else
            {
                cmdId = (int)cmdLineInfo[1];
            }

            NaviCmd cmd = m_naviCmdList[cmdId];
            int chapCmdIdx = 0;

            // Chapter jump details come from ChapCmdMng and are never conditional, whatever the
            // line's index count.
            if(chapCmdMng.IsChapterJumpCmd(cmdId, ref chapCmdIdx))
            {
                jumpInf.IsConditionalCmd = false;
                chapCmdMng.GetChapterJumpCmd(chapCmdIdx, ref jumpInf);
            }
            else if(IsScenarioJumpCmd(cmd))
            {
                jumpInf.type = cmd.NaviCmdType;
                jumpInf.operand1 = cmd.GetOperand(0);
                jumpInf.operand2 = cmd.GetOperand(1);
                // The two-index line is the only path that marks the result as conditional.
                if(cmdLineInfo.Count == 2)
                {
                    jumpInf.IsConditionalCmd = true;
                }
            }
            return jumpInf;
        }

        /// <summary>
        /// ナビゲーションコマンドの追加（特殊セルの情報は作成しない）
        /// </summary>
        /// <param name="naviCmdType"></param>
        /// <param name="operand1"></param>
        /// <param name="operand2"></param>
        /// <returns></returns>
        public AuthAppResult AddNaviCmd(NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            // Unlike the removal methods below, an unset list is reported as Error here.
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            AuthAppResult result;

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            // This switch sets which command types may be added here. PlayPLatPI is listed as
            // a scenario jump but is rejected here.
            switch(naviCmdType)
            {
                case NaviCmdType.PlayPL:
                case NaviCmdType.LinkPI:
                case NaviCmdType.LinkMK:
                case NaviCmdType.PlayPLatMK:
                case NaviCmdType.CallObject:
                case NaviCmdType.JumpTitle:
                case NaviCmdType.JumpChapter:
                case NaviCmdType.CallTitle:
                case NaviCmdType.JumpObject:
                case NaviCmdType.SetButtonPage:
                    break;
                default:
                    return new AuthAppResult(AuthAppResultCode.Error);
            }

            // In chapter play mode, the command is routed into the chapter mode list by ChapCmdMng
            // instead of being inserted into the main list.
            if(!chapCmdMng.IsChapterPlayMode)
            {
                // Passes -1 as the position, as every direct insertion in this class does.
                result = m_naviCmdList.InsertNaviCmd(-1,naviCmdType, operand1, operand2);
            }
            else
            {
                result = chapCmdMng.AddNaviCmd2ChapModeList(naviCmdType, operand1, operand2);
            }

            return result;
        }

        /// <summary>
        /// チャプタへのジャンプ情報を追加する
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="moID"></param>
        /// <param name="playListID"></param>
        /// <param name="plMarkIndex"></param>
        /// <returns></returns>
        public AuthAppResult AddChapterJump(int titleID, int moID, int playListID, int plMarkIndex)
        {
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            // The chapter jump's multi-command layout is built entirely by ChapCmdMng; this class
            // only guards and forwards.
            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.AddChapterJump(titleID, moID, playListID, plMarkIndex);
        }

        /// <summary>
        /// スプリアブ再生情報を追加する
        /// </summary>
        /// <param name="skbID"></param>
        /// <param name="startPlayListID"></param>
        /// <returns></returns>
        public AuthAppResult AddSK_PlayPL(uint skbID, uint startPlayListID)
        {
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            SKPlayPLMng sbPlayMng = new SKPlayPLMng(m_naviCmdList);

            // The -1 third argument matches the position value used with InsertNaviCmd elsewhere
            // in the class.
            return sbPlayMng.AddSK_PlayPL(skbID, startPlayListID, -1);
        }

        /// <summary>
        /// タイトルへのジャンプ情報を追加する
        /// </summary>
        /// <param name="naviCmdType"></param>
        /// <param name="titleID"></param>
        /// <returns></returns>
        public AuthAppResult AddBranchToTitle(NaviCmdType naviCmdType, int titleID)
        {
            if (m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            // Accepts only JumpObject or JumpTitle, with titleID from 0 to 100 or exactly 65535.
            // For example, 101 or -1 returns Error and inserts nothing.
            if ((naviCmdType == NaviCmdType.JumpObject ||
                 naviCmdType == NaviCmdType.JumpTitle) &&
                ((titleID >= 1 && titleID <= 100) ||
                 (titleID == 0 || titleID == 65535)))
                {
                // The cast to uint happens only after the range check, so only the accepted
                // non-negative values reach it.
                NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)titleID);
                // Inserted straight into the main list with no second operand, whatever the
                // chapter play mode, unlike AddNaviCmd.
                return m_naviCmdList.InsertNaviCmd(-1, naviCmdType, operand, null);
            }
            else
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
        }

        /// <summary>
        /// チャプタモードのコマンドリスト先頭にレジスタを初期化するコマンドを追加する
        /// </summary>
        /// <returns></returns>
        public AuthAppResult AddChapterGprInitCmds()
        {
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.AddChapterGprInitCmds();
        }

        /// <summary>
        /// ボタンのグループ付け情報の追加
        /// </summary>
        /// <param name="BtnUpdate">ボタングループ付け情報のアップデートフラグ</param>
        /// <param name="ButtonID">ボタングループID</param>
        /// <param name="PageUpdate">ページグループ付け情報のアップデートフラグ</param>
        /// <param name="PageID">ページグループID</param>
        /// <returns></returns>
        public AuthAppResult AddSetButtonPage(bool BtnUpdate, uint ButtonID, bool PageUpdate, uint PageID)
        {
            if (m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);
            // Button group IDs above 0x1F and page group IDs above 0xFE are rejected before any
            // operand is built. For example, ButtonID 32 returns Error.
            if (ButtonID < 0 || ButtonID > 0x1F ||
                PageID < 0 || PageID > 0xFE )
                return new AuthAppResult(AuthAppResultCode.Error);

            NaviCmdOperand Operand1 = new NaviCmdOperand();
            // Each operand carries its own update flag, so a command can update the button group
            // while leaving the page group flagged NotSet.
            Operand1 = GetSetButtonPageOperand(BtnUpdate, ButtonID);
            NaviCmdOperand Operand2 = new NaviCmdOperand();
            Operand2 = GetSetButtonPageOperand(PageUpdate, PageID);

            // Like AddBranchToTitle, this goes directly into the main list without a chapter play
            // mode check.
            return m_naviCmdList.InsertNaviCmd(-1, NaviCmdType.SetButtonPage, Operand1, Operand2);
            }

        /// <summary>
        /// チャプタモードの再生リスト作成
        /// </summary>
        /// <returns></returns>
        public AuthAppResult MakeChapPlayCmdList()
        {
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            // Builds the chapter mode play list inside the shared command list; IsChapPlayMode
            // reports the resulting mode through a new ChapCmdMng.
            return chapCmdMng.MakeChapPlayCmdList();
        }

        /// <summary>
        /// Same guard and delegation as MakeChapPlayCmdList, calling the remake variant instead.
        /// </summary>
        public AuthAppResult RemakeChapPlayCmdList()
        {
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.RemakeChapPlayCmdList();
        }

        /// <summary>
        /// ナビゲーションコマンドのコンディションに含まれる TitleNo/ObjectNo/PlayListIDを検索して、該当コマンドを消去する
        /// </summary>
        /// <param name="dstType">消去するアイテムのタイプ</param>
        /// <param name="dstID">消去するアイテムのID</param>
        /// <param name="dstParentID">消去するアイテムの親ID</param>
        /// <returns></returns>
        public AuthAppResult RemoveLink( ObjectType dstType, long dstID, long dstParentID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if(m_naviCmdList == null)
                return result;

            // The loop walks backwards so that removing a command, or a command and its preceding
            // compare, never shifts an index still to be visited. result stays Success whether or
            // not anything is removed.
            for(int i=m_naviCmdList.Number_of_NaviCmd-1; i>=0; i--)
            {
                NaviCmd naviCmd = m_naviCmdList[i];
                // Only branch commands are tested against the target; a compare command is removed
                // only as the partner of a removed branch.
                if(naviCmd.IsBranchCmd() &&
                    naviCmd.IsLinkedToObject(dstType, dstID, dstParentID))
                {
                    m_naviCmdList.RemoveNaviCmd(i);

                    //比較コマンなら一つ前のコマンドも削除する
                    if(i>=1 && m_naviCmdList[i-1].IsCompareCmd())
                    {
                        // After index i is removed, the compare is still at i-1. Pre-decrementing
                        // removes it and lets the loop continue from the command before it.
                        m_naviCmdList.RemoveNaviCmd(--i);
                    }

                    result.Code = AuthAppResultCode.Success;
                }
            }

            return result;
        }

        /// <summary>
        /// ナビゲーションコマンドのコンディションに含まれる PlayListID を検索して、該当コマンドを消去する
        /// </summary>
        /// <param name="playListID"></param>
        /// <returns></returns>
        public AuthAppResult RemoveLinkToPlayList( long playListID )
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if(m_naviCmdList == null)
                return result;

            // Same backwards walk and compare-partner removal as RemoveLink, but matching by play
            // list ID alone.
            for(int i=m_naviCmdList.Number_of_NaviCmd-1; i>=0; i--)
            {
                NaviCmd naviCmd = m_naviCmdList[i];
                if(naviCmd.IsBranchCmd() &&
                    naviCmd.IsLinkedToPlayList(playListID))
                {
                    m_naviCmdList.RemoveNaviCmd(i);

                    //比較コマンなら一つ前のコマンドも削除する
                    if(i>=1 && m_naviCmdList[i-1].IsCompareCmd())
                    {
                        m_naviCmdList.RemoveNaviCmd(--i);
                    }

                    result.Code = AuthAppResultCode.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// チャプタモードへの再生リストに含まれる PlayListID を検索して、該当コマンドを消去する
        /// </summary>
        /// <param name="playListID"></param>
        /// <returns></returns>
        public AuthAppResult RemoveLinkToPlayListFromChapPlayList( long playListID )
        {
            // Unlike the two removal loops above, an unset list gives Error here.
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.RemoveLinkToPlayListFromChapPlayList(playListID);
        }

        /// <summary>
        /// 基本再生リストに戻る
        /// </summary>
        /// <returns></returns>
        public AuthAppResult GoBackBasicCmdList()
        {
            // Leaves chapter play mode through ChapCmdMng; afterwards AddNaviCmd inserts into the
            // main list again.
            if(m_naviCmdList == null)
                return new AuthAppResult(AuthAppResultCode.Error);

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.GoBackBasicCmdList();
        }

        /// <summary>
        /// 現在チャプタモードかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsChapPlayMode()
        {
            // An unset list reads as not being in chapter play mode.
            if(m_naviCmdList == null)
                return false;

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.IsChapterPlayMode;
        }

        /// <summary>
        /// すでにチャプターとして登録されているかどうか
        /// </summary>
        /// <param name="playListID"></param>
        /// <param name="plMarkIdx"></param>
        /// <returns></returns>
        public bool IsAlreadyLinkedToChapter(int playListID, int plMarkIdx)
        {
            // An unset list reads as no existing chapter link, so callers may go on to add one.
            if(m_naviCmdList == null)
                return false;

            ChapCmdMng chapCmdMng = new ChapCmdMng(m_naviCmdList);

            return chapCmdMng.IsAlreadyLinkedToChapter(playListID, plMarkIdx);
        }

        /// <summary>
        /// シナリオジャンプコマンドかどうか
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private bool IsScenarioJumpCmd(NaviCmd cmd)
        {
            // Includes PlayPLatPI, which AddNaviCmd refuses. Such commands already in the list
            // still appear in the jump entries.
            switch(cmd.NaviCmdType)
            {
                case NaviCmdType.PlayPL:
                case NaviCmdType.LinkPI:
                case NaviCmdType.LinkMK:
                case NaviCmdType.PlayPLatMK:
                case NaviCmdType.CallObject:
                case NaviCmdType.JumpTitle:
                case NaviCmdType.JumpChapter:
                case NaviCmdType.PlayPLatPI:
                case NaviCmdType.CallTitle:
                case NaviCmdType.JumpObject:
                    return true;
                //グループ付け情報が更新されるもののみコマンドの情報とする
                case NaviCmdType.SetButtonPage:
                    // Tests the second operand's flag, which AddSetButtonPage fills from the page
                    // update flag. A SetButtonPage command whose flag is NotSet is left out of the
                    // jump entries.
                    if (cmd.GetOperand(1).SetBtnPageExpandInfo.SetFlg == SetBtnPageExpandInf.SetFlag.Set)
                        return true;
                    else
                        return false;
            }

            return false;
        }

        /// <summary>
        /// ボタングループ情報の作成
        /// </summary>
        /// <param name="UpdateFlag">情報のアップデートフラグ</param>
        /// <param name="ID">グループID</param>
        /// <returns></returns>
        private NaviCmdOperand GetSetButtonPageOperand(bool UpdateFlag, uint ID)
        {
            // The update flag is stored beside the ID rather than folded into Val, so operand
            // comparison ignores it.
            SetBtnPageExpandInf Inf = new SetBtnPageExpandInf();
            if (UpdateFlag == true)
                Inf.SetFlg = SetBtnPageExpandInf.SetFlag.Set;
            else
                Inf.SetFlg = SetBtnPageExpandInf.SetFlag.NotSet;

            NaviCmdOperand Operand = new NaviCmdOperand();
            Operand.OperandType = NaviCmdOperandType.ImmediateValue;
            Operand.Val = ID;
            Operand.SetBtnPageExpandInfo = Inf;

            return Operand;
        }


        /// <summary>
        /// シナリオジャンプ情報が追加可能かどうか
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="cmdList"></param>
        /// <returns></returns>
        private bool GetAllowingAddScenarioJumpList(NaviCmdUIInf cmd, System.Collections.ArrayList cmdList)
        {
            // A linear scan over the entries collected so far, so building the full list takes
            // time quadratic in the number of entries.
            foreach( NaviCmdUIInf naviCmdUIInf in cmdList)
            {
                // All four must match to count as a duplicate. Two entries that differ only in
                // being conditional are both kept.
                if(naviCmdUIInf.type == cmd.type
                    && CheakOperandInfo(naviCmdUIInf.operand1,cmd.operand1)
                    && CheakOperandInfo(naviCmdUIInf.operand2,cmd.operand2)
                    && naviCmdUIInf.IsConditionalCmd == cmd.IsConditionalCmd)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// ナビゲーションコマンドのオペランドが一致するかどうか
        /// </summary>
        /// <param name="operand1"></param>
        /// <param name="operand2"></param>
        /// <returns></returns>
        private bool CheakOperandInfo(NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            // A null operand never matches a non-null one. Only Val and OperandType are compared,
            // so two SetButtonPage entries that differ only in their update flags count as
            // duplicates.
            if(operand1 == null && operand2 == null) //両方ともnullなら true
                return true;
            else if(operand1 != null && operand2 != null   //nullでなく
                && operand1.Val == operand2.Val    //値が同じで
                && operand1.OperandType == operand2.OperandType) //オペランドタイプが同じなら
                return true;

            return false;
        }
    }
}
