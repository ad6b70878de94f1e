/*
 * Rewrites a NaviCmdList for chapter playback, and handles the five-command chapter jump groups
 * kept in button command lists. For a movie list, the existing commands are wrapped into labelled
 * regions. These are a start block, a branch block of EQ/GoTo pairs testing GPR 4092 and GPR 4094,
 * and the NormalPlayBlock holding the original commands. After those come one two-command
 * ChapPlayBlock_PL# block per playlist id and an EndBlock of Moves that zero GPR 4092 to 4095. No
 * region bounds are kept in fields: they are recomputed from labels through ChapLabelMng on each
 * call, so every insertion or removal moves what the next call sees. For a button list,
 * AddChapterJump adds Moves of GPR 4092 to 4095 plus a JumpTitle, and IsChapterJumpCmd,
 * GetChapterJumpCmd and IsAlreadyLinkedToChapter recognise and read such groups back.
 */
using QuareTor.Common.Error;
using QuareTor.Objects.BD;
using System;
using System.Collections;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// チャプター情報管理クラス
    /// </summary>
    public class ChapCmdMng
    {
        #region private

        #region enum定義
        /// <summary>
        /// チャプタージャンプのChapter情報算OffSet
        /// </summary>
        private enum ChapterJumpOffsetIdx
        {
            /// <summary>
            /// Offset of each command inside a chapter jump group, counted from its first Move: the
            /// Moves into GPR 4092, 4093, 4094 and 4095 sit at 0 to 3 and the JumpTitle at 4;
            /// IsChapterJumpCmd casts its loop offset to these values to pick the check for each
            /// command.
            /// </summary>
            IsChapterCmd = 0,
            ChapMoCmd = 1,
            ChapPLCmd = 2,
            ChapPLMarkCmd = 3,
            ChapTitleCmd = 4
        }

        /// <summary>
        /// Chapターンリスト作成モード
        /// </summary>
        private enum CreateMode
        {
            /// <summary>
            /// NewCreate first builds the EndBlock and NormalPlayBlock around the existing commands
            /// and scans the whole list for playlists; ReCreate keeps those two regions, clears the
            /// branch and chapter play blocks, and scans only the NormalPlayBlock.
            /// </summary>
            NewCreate = 0,
            ReCreate = 1
        }


        #endregion enum定義


        #region フィールド宣言部
        // NaviCmd操作クラス
        private NaviCmdList m_naviCmdList = null;
        // ChapLabel情報操作クラス
        private ChapLabelMng m_chapLabelMng = null;
        #endregion フィールド宣言部

        #endregion private

        #region public

        #region 定数定義部
        /// <summary>
        /// Length of a chapter jump group, matching the five ChapterJumpOffsetIdx values;
        /// IsChapterJumpCmd needs this many commands from the group start.
        /// </summary>
        public const int CHAPTER_JUMP_CMD_NUM = 5;

        public const int TRUE = 1;
        public const int FALSE = 0;
        #endregion 定数定義部


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="naviCmdList"></param>
        public ChapCmdMng(NaviCmdList naviCmdList)
        {
            m_naviCmdList = naviCmdList;
            // The label manager is given the same NaviCmdList; the block positions it reports are
            // the boundaries every region method below works from.
            m_chapLabelMng = new ChapLabelMng(naviCmdList);
        }
        #region プロパティ定義部


        /// <summary>
        /// MovieOrButtonに格納されているNaviCmd群にChapterPlayModeの命令列が登録されているかを調べる
        /// </summary>
        public bool IsChapterPlayMode
        {
            // Detection uses labels only, not a scan of the commands: both the NormalPlayBlock and
            // EndBlock labels must exist.
            get { return IsChapPlayCmdList(); }
        }

        #endregion プロパティ定義部

        #region メソッド定義

        /// <summary>
        ///
        /// Chapターンジャンプ命令を登録する
        ///
        /// <param name = "titleID">タイトル番号</param>
        /// <param name = "moID">プレイリストID</param>
        /// <param name = "playListID">プレイリストID</param>
        /// <param name = "plMarkIndex">プレイリストマークID</param>
        /// <returns>処理結果クラス</returns>
        /// </summary>
        public AuthAppResult AddChapterJump(int titleID, int moID, int playListID, int plMarkIndex)
        {
            // MovieCommandが設定されている場合はチャプタージャンプコマンドは追加しない
            if (m_naviCmdList.MovieOrButton != MovieOrButton.ButtonObject) return new AuthAppResult(AuthAppResultCode.Error);

            // プレイリスト情報を記録しておく
            AddMoveCmd(4092, 1, -1);
            // With the Move of GPR 4092 = 1 above, these are offsets 0 to 3 of the group
            // IsChapterJumpCmd looks for; AddMoveCmd casts the values to uint, so a moID of -1
            // would be stored as 4294967295.
            AddMoveCmd(4093, moID, -1);
            AddMoveCmd(4094, playListID, -1);
            AddMoveCmd(4095, plMarkIndex, -1);

            // Titleジャンプ命令を登録
            AddJumpTitleCmd(titleID);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        ///
        /// チャプター再生命令リスト化
        /// チャプターリストが空の場合(0箇所)は自タイトル再生命+Endを追記し、それ以外はチャプター再生ブロックを生成する
        ///
        /// </summary>
        /// <returns>処理結果クラス</returns>
        public AuthAppResult MakeChapPlayCmdList()
        {
            //チャプター再生リストの挿入先がムービーならチャプター再生リストを作成しない
            if (m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject || IsChapPlayCmdList()) return new AuthAppResult(AuthAppResultCode.Error);

            //Chap再生ブロック作成
            CreateChapPlayModeList(CreateMode.NewCreate);

            // Success is returned whatever CreateChapPlayModeList reported, including when it
            // found no playlist ids and stopped after building the EndBlock and NormalPlayBlock.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        ///
        /// チャプター再生命令から通常再生処理命令リスト化
        /// チャプターリストが空の場合(0箇所)は自タイトル再生命+Endを追記し、それ以外はチャプター再生ブロックを生成する
        ///
        /// </summary>
        /// <returns>処理結果クラス</returns>
        public AuthAppResult RemakeChapPlayCmdList()
        {
            //チャプター再生リストの挿入先がムービーならチャプター再生リストを作成しない
            if (m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject || !IsChapPlayCmdList()) return new AuthAppResult(AuthAppResultCode.Error);

            //Chap再生ブロック作成
            CreateChapPlayModeList(CreateMode.ReCreate);

            // Success is returned whatever the rebuild reported; by the time the playlist scan
            // runs, the old branch and chapter play blocks have already been removed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// チャプター情報を上書きする
        /// </summary>
        /// <param name = "playListID">再生機器名</param>
        /// <returns>処理結果クラス</returns>
        public AuthAppResult RemoveLinkToPlayListFromChapPlayList(long playListID)
        {
            //チャプター再生リストの削除先がムービーならチャプター再生リストを作成しない
            if (m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject || !IsChapPlayCmdList()) return new AuthAppResult(AuthAppResultCode.Error);

            // Three outcomes follow. If the only ChapPlayBlock belongs to playListID,
            // GoBackBasicCmdList drops the whole chapter layout and every remaining branch command
            // linked to the playlist is removed from the full list. If there are more blocks, only
            // that playlist is taken out and the layout is rebuilt. A playlist with no
            // ChapPlayBlock label changes nothing and still yields Success.
            AuthAppResult retVal;

            //チャプターブロック数取得
            int chapPlayBlockNum = GetChapPlayBlockNum();
            // Zero blocks means the list carries the NormalPlayBlock and EndBlock labels but no
            // ChapPlayBlock_PL# label; that case is refused.
            if (chapPlayBlockNum == 0)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            //チャプターブロック数が1個且つ通常再生ブロックのプレイリストマークで挿入されている場合
            if (chapPlayBlockNum == 1 && m_chapLabelMng.IsExistChapPlayLabel((int)playListID))
            {
                ///--------------------------------------------------------------
                ///"ChapPlayMode"から"BasicMode"へ移行する際の処理
                ///--------------------------------------------------------------
                //"BasicMode"に移行
                GoBackBasicCmdList();

                //リンク情報の上書き
                RemoveLinkToPlayList(playListID);
            }
            //チャプターブロック数が1個以上で、チャプター再生リストか否か
            else if (m_chapLabelMng.IsExistChapPlayLabel((int)playListID))
            {
                ///--------------------------------------------------------------
                ///"ChapPlayMode"から"ReChapPlayMode"へ移行する際の処理
                ///--------------------------------------------------------------
                //"NormalPlayBlock"から再生機器名削除
                retVal = RemoveLinkToPlayListFromNormalPlayBlock(playListID);
                // A failure while removing the playlist from the NormalPlayBlock stops here,
                // before the rebuild; otherwise the chapter blocks are rebuilt from what the
                // NormalPlayBlock still holds, and then the start and end blocks are purged of
                // branch commands linked to the playlist.
                if(!retVal.IsResultSuccess) return retVal;
                ///--------------------------------------------------------------
                ///"ReChapPlayMode"から"ChapPlayMode"へ移行する際の処理
                ///--------------------------------------------------------------
                //ChapイベントハンドラからCreateChapPlayModeList命令生成
                retVal = CreateChapPlayModeList(CreateMode.ReCreate);

                ///--------------------------------------------------------------
                ///"ReChapPlayMode"から"ChapPlayMode"へ移行する際の処理終了
                ///--------------------------------------------------------------

                //ChapStartBlockから再生機器名削除
                RemoveLinkToPlayListFromStartBlock(playListID);
                //ChapEndBlockから再生機器名削除
                RemoveLinkToPlayListFromEndBlock(playListID);
                ///--------------------------------------------------------------
                ///"ChapPlayMode"から"ReChapPlayMode"へ移行する際の処理終了
                ///--------------------------------------------------------------
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// チャプター再生命令から通常再生処理命令リスト化
        /// チャプターリストが空の場合(0箇所)は自タイトル再生命+Endを追記し、それ以外はチャプター再生ブロックを生成する
        /// </summary>
        /// <returns>処理結果クラス</returns>
        public AuthAppResult GoBackBasicCmdList()
        {
            //チャプター再生リストの挿入先がムービーならチャプター再生リストを作成しない
            if (m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject || !IsChapPlayCmdList()) return new AuthAppResult(AuthAppResultCode.Error);

            // The steps run in this order because each finds its region from labels that later
            // steps remove. The branch block ends at the NormalPlayBlock label, the chapter play
            // blocks end at the EndBlock label, and the GoTo removal matches the EndBlock
            // position, so both labels are dropped only after those steps.
            int normalBlockStartPos;

            //チャプター分岐ブロックの削除
            ClearChapBranchBlock();

            //チャプター再生処理ブロック削除
            ClearChapPlayBlock();

            //NormalPlayBlockの先頭のラベル削除
            normalBlockStartPos = GetNormalBlockStartPos();
            // Only the label is removed; the commands of the normal block stay and become the
            // basic command list.
            m_naviCmdList.RemoveLabelInf(normalBlockStartPos);

            //NormalPlayBlock末尾からEndBlockのラベルへのジャンプ命令削除
            RemoveGotoCmd(GetEndBlockStartPos());

            //EndBlockのラベル削除
            m_naviCmdList.RemoveLabelInf(GetEndBlockStartPos());

            //初期化ブロック削除
            RemoveChapGprInitCmds();

            // The last step removes every Move into GPR 4092 to 4095 anywhere in the list, with a
            // comparison right before it, not just the four EndBlock initialisers.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// チャプター設定で使用するコマンドの数を取得する
        /// </summary>
        public int GetChapterJumpCmdNum()
        {
            // Always 5, the number of commands in one chapter jump group.
            return CHAPTER_JUMP_CMD_NUM;
        }

        /// <summary>
        /// ChapPlayMode(PlayList情報が書き換えられても、そのたびにチャプター再生リストが作成される再生モード)
        /// での再生命令を登録する
        /// </summary>
        /// <param name = "naviCmdType">登録する再生命令の命令No(再生機器名に対応する命令No以外はそのまま登録を行う)</param>
        /// <param name = "operand1">命令番号の第1命令</param>
        /// <param name = "operand2">命令番号の第2命令</param>
        /// <returns>処理結果クラス</returns>
        public AuthAppResult AddNaviCmd2ChapModeList(NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            // New commands go at the end of the NormalPlayBlock, ahead of its closing command as
            // found by GetCmdInsertPos2ChapModeList; -1 there means no ChapPlayBlock label exists,
            // and nothing is inserted.
            int inputPos;
            int plId;
            //挿入先判定(再生機器名の場合は処理を変更する)
            inputPos = GetCmdInsertPos2ChapModeList();
            //挿入先が取得できない場合はエラーを返す
            if (inputPos == -1)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // The command is inserted before its type is examined, so a type that reaches the
            // default case stays in the list even though Error is returned.
            m_naviCmdList.InsertNaviCmd(inputPos, naviCmdType, operand1, operand2);

            //入力命令が再生機器名に対する場合の処理
            //既にラベルの付加されている命令コードNo以外は付加する
            switch (naviCmdType)
            {
                // These types need no block of their own and finish with Success after the insert.
                case NaviCmdType.BC:
                    break;
                case NaviCmdType.JumpTitle:
                    break;
                case NaviCmdType.LinkPI:
                    break;
                case NaviCmdType.LinkMK:
                    break;
                // Play commands take their playlist id from operand1. The first play command for
                // an id also creates that id's ChapPlayBlock before the EndBlock and an EQ/GoTo
                // pair at the NormalPlayBlock start. Later commands for the same id are only
                // inserted.
                case NaviCmdType.PlayPLatPI:
                case NaviCmdType.PlayPL:
                case NaviCmdType.PlayPLatMK:

                    //命令に紐付いている再生機器名の取得
                    plId = (int)operand1.Val;
                    //該当する再生機器名ラベルがない場合はラベルを挿入する
                    if (!m_chapLabelMng.IsExistChapPlayLabel(plId))
                    {
                        // The play block is added before the branch pair because AddBranchChapCmd
                        // reads that block's label position as its GoTo target.
                        AddChapPlayBlock(plId);
                        AddBranchChapCmd(plId);
                    }
                    return new AuthAppResult(AuthAppResultCode.Success);

                case NaviCmdType.SetStream:
                    break;
                default:
                    // Any type not listed above, such as Move, EQ, GoTo or Nop, yields Error.
                    return new AuthAppResult(AuthAppResultCode.Error);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// ChapModeListへの命令挿入先を取得する
        /// </summary>
        /// <returns>挿入位置</returns>
        public int GetCmdInsertPos2ChapModeList()
        {
            int insertPos;

            insertPos = GetFirstChapterPlayBlockPos();

            if (insertPos == -1)
            {
                return -1;
            }
            // Steps back from the first ChapPlayBlock to the last command of the NormalPlayBlock,
            // and one further when the command before that is a comparison, so a conditional pair
            // is not split. With the block at 12 and a comparison at 10 the result is 10,
            // otherwise 11.
            insertPos--;
            if (IsCompCmd(insertPos - 1))
                insertPos--;

            return insertPos;
        }

        /// <summary>
        /// Title再生命令が直前の命令で登録されているかどうか調べる
        /// </summary>
        /// <param name = "playListID">調べる再生機器名ID</param>
        /// <param name = "plMarkIdx">調べる再生機器名マークID</param>
        /// <returns>true:命令有り false:命令無し</returns>
        public bool IsAlreadyLinkedToChapter(int playListID, int plMarkIdx)
        {
            //MovieListである場合はチャプター設定無効
            if (m_naviCmdList.MovieOrButton != MovieOrButton.ButtonObject) return false;

            // Every index is tried, so the five members of one group each resolve to the same
            // start and that group may be compared up to five times; the first group whose GPR
            // 4094 and GPR 4095 Move values equal playListID and plMarkIdx ends the search.
            for (int i = 0; i < m_naviCmdList.Number_of_NaviCmd; i++)
            {
                int idx = 0;

                if (IsChapterJumpCmd(i, ref idx))
                {
                    NaviCmdUIInf inf = new NaviCmdUIInf();

                    GetChapterJumpCmd(idx, ref inf);

                    if ((long)inf.operand1.Val == playListID && (long)inf.operand2.Val == plMarkIdx)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chapター命令で使用するGPR命令を登録する
        /// </summary>
        /// <returns>処理結果クラス</returns>
        /// <remarks>コマンド編集画面の初期化で使用することを想定しているため、インデックスを変更することは出来ない</remarks>
        public AuthAppResult AddChapterGprInitCmds()
        {
            if (m_naviCmdList.MovieOrButton != MovieOrButton.MovieObject)
                return new AuthAppResult(AuthAppResultCode.Error);

            // -1 makes AddInitChapGprCmds start at the current count, so the four zero Moves
            // follow the last command.
            return AddInitChapGprCmds(-1);
        }

        /// <summary>
        /// 一つ前の命令がChapター命令を示す物かどうかを調べる
        /// </summary>
        /// <param name = "index">チェック対象の命令コードは順</param>
        /// <param name = "satrtPos">チャプタージャンプに使用している命令群先頭位置</param>
        /// <returns>チャプタージャンプ命令群であればtrue</returns>
        public bool IsChapterJumpCmd(int index, ref int satrtPos)
        {
            if (m_naviCmdList.MovieOrButton != MovieOrButton.ButtonObject)
            {
                return false;
            }

            int cmdNum = GetChapterJumpCmdNum();
            // satrtPos is written even when false is returned; IsAlreadyLinkedToChapter reads it
            // only after a true result.
            satrtPos = GetChapterJumpStartPos(index);

            // The whole group must fit in the list: a start of 5 needs at least 10 commands.
            if (satrtPos == -1 || (satrtPos + cmdNum) > m_naviCmdList.Number_of_NaviCmd)
            {
                return false;
            }


            bool isComp = true;

            // Each command is checked against the role its offset gives it. Only the first Move
            // also has its value checked (0x1); the other Moves just need GPR targets 4093 to
            // 4095, and the fifth command must be a JumpTitle.
            for (int offset = 0, i = satrtPos; offset < cmdNum; offset++, i++)
            {
                NaviCmd cmd = m_naviCmdList[i];

                switch ((ChapterJumpOffsetIdx)offset)
                {
                    case ChapterJumpOffsetIdx.IsChapterCmd:
                        if (cmd.NaviCmdType != NaviCmdType.Move ||
                            cmd.GetOperand(0).OperandType != NaviCmdOperandType.GPR || cmd.GetOperand(0).Val != 4092 || cmd.GetOperand(1).Val != 0x1)
                            isComp = false;
                        break;

                    case ChapterJumpOffsetIdx.ChapMoCmd:
                        if (cmd.NaviCmdType != NaviCmdType.Move ||
                            cmd.GetOperand(0).OperandType != NaviCmdOperandType.GPR || cmd.GetOperand(0).Val != 4093)
                            isComp = false;
                        break;

                    case ChapterJumpOffsetIdx.ChapPLCmd:
                        if (cmd.NaviCmdType != NaviCmdType.Move ||
                            cmd.GetOperand(0).OperandType != NaviCmdOperandType.GPR || cmd.GetOperand(0).Val != 4094)
                            isComp = false;
                        break;

                    case ChapterJumpOffsetIdx.ChapPLMarkCmd:
                        if (cmd.NaviCmdType != NaviCmdType.Move ||
                            cmd.GetOperand(0).OperandType != NaviCmdOperandType.GPR || cmd.GetOperand(0).Val != 4095)
                            isComp = false;
                        break;

                    case ChapterJumpOffsetIdx.ChapTitleCmd:
                        if (cmd.NaviCmdType != NaviCmdType.JumpTitle)
                            isComp = false;
                        break;

                    default:
                        isComp = false;
                        break;
                }

                if (!isComp)
                    break;
            }

            return isComp;
        }

        /// <summary>
        /// チャプタージャンプ命令の開始位置を取得する
        /// </summary>
        /// <param name = "idx">基準位置</param>
        /// <returns>命令群開始位置 -1:命令長が足りない</returns>
        private int GetChapterJumpStartPos(int idx)
        {
            // Maps the command at idx to its own offset in a group and steps back by that much. A
            // Move into GPR 4094 at index 7 gives start 5, and a JumpTitle at index 2 gives -2,
            // which is reported as -1. idx is read directly, so it must lie inside the list.
            NaviCmd cmd = m_naviCmdList[idx];
            int startIndex;

            if (cmd.NaviCmdType == NaviCmdType.Move &&
                cmd.GetOperand(0).OperandType == NaviCmdOperandType.GPR && cmd.GetOperand(0).Val == 4092)
                startIndex = idx;
            else if (cmd.NaviCmdType == NaviCmdType.Move &&
                     cmd.GetOperand(0).OperandType == NaviCmdOperandType.GPR && cmd.GetOperand(0).Val == 4093)
                startIndex = idx - 1;
            else if (cmd.NaviCmdType == NaviCmdType.Move &&
                     cmd.GetOperand(0).OperandType == NaviCmdOperandType.GPR && cmd.GetOperand(0).Val == 4094)
                startIndex = idx - 2;
            else if (cmd.NaviCmdType == NaviCmdType.Move &&
                     cmd.GetOperand(0).OperandType == NaviCmdOperandType.GPR && cmd.GetOperand(0).Val == 4095)
                startIndex = idx - 3;
            else if (cmd.NaviCmdType == NaviCmdType.JumpTitle)
                startIndex = idx - 4;
            else
                return -1;

            if (startIndex < 0)
                return -1;

            return startIndex;
        }

        /// <summary>
        /// チャプタージャンプ命令を取得する
        /// </summary>
        /// <param name = "startIdx">NaviCmdが保存されている配列の開始開始ID</param>
        /// <param name="inf">チャプタージャンプ命令情報(NaviCmdTypeがチャプタージャンプ命令以外の場合は不正な値)</param>
        public void GetChapterJumpCmd(int startIdx, ref NaviCmdUIInf inf)
        {
            // Only reads values. type is set to LinkMK, operand1 is the value operand of the Move
            // at offset 2 (the playlist) and operand2 that of offset 3 (the mark). startIdx is not
            // validated, so IsChapterJumpCmd has to confirm the group first.
            inf.type = NaviCmdType.LinkMK;
            inf.operand1 = m_naviCmdList[startIdx + 2].GetOperand(1);
            inf.operand2 = m_naviCmdList[startIdx + 3].GetOperand(1);
        }

        /// <summary>
        /// Chapター再生命令リスト化
        /// </summary>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult CreateChapPlayModeList(CreateMode mode)
        {
            //初回生成時に一部ブロックを追加
            if (mode == CreateMode.NewCreate)
            {
                //EndBlock作成
                CreateChapEndBlock();

                //NormalPlayBlock作成
                CreatedNormalPlayBlock();
            }
            else
            {
                //Chapターン再生命令ブロック削除
                ClearChapBranchBlock();
                // ReCreate removes the EQ/GoTo pairs and then all ChapPlayBlock commands, keeping
                // the NormalPlayBlock and EndBlock to be refilled.
                ClearChapPlayBlock();
            }

            //チャプター再生リストに登録されているプレイリストIDの抽出
            ArrayList chapPLids = GetPLIdsOfChapPlayList(mode);

            // An empty id list returns Error with the earlier steps left in place: in NewCreate
            // the EndBlock and NormalPlayBlock now exist, and in ReCreate the old chapter blocks
            // are gone.
            if(chapPLids == null || chapPLids.Count < 1)
                return new AuthAppResult(AuthAppResultCode.Error);

            //対象とするプレイリストIDが未登録の場合にChap再生処理ブロックの登録
            CreateChapPlayAllBlocks(chapPLids, mode);

            //ChapBranchブロックの生成
            CreateChapBranchBlock(chapPLids, mode);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Chap再生処理ブロック生成
        /// </summary>
        /// <param name = "ChapPLId">生成対象とするChap再生リスト</param>
        /// <returns>命令作成結果</returns>
        private AuthAppResult CreateChapPlayAllBlocks(ArrayList ChapPLId, CreateMode mode)
        {
            // Each id's block is inserted at the position the EndBlock label has at that moment;
            // mode has no effect here.
            foreach (int i in ChapPLId)
            {
                AddChapPlayBlock(i);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 再生処理ブロックへのジャンプ命令を登録
        /// </summary>
        /// <param name = "ChapPLId">生成対象とするChap再生リスト</param>
        /// <returns>命令作成結果</returns>
        private AuthAppResult CreateChapBranchBlock(ArrayList ChapPLId, CreateMode mode)
        {
            // The branch block is built at the current NormalPlayBlock start. First comes EQ GPR
            // 4092 == 0 with a GoTo to the normal block, then an EQ GPR 4094 == id plus GoTo for
            // each playlist, each pair two slots further on. With two ids and a start of 3, the
            // EQs land at 3, 5 and 7.
            int normalBlockStartPos = GetNormalBlockStartPos();

            //NormalBlock再生にジャンプする命令の追加
            if (normalBlockStartPos == -1)
                return new AuthAppResult(AuthAppResultCode.Error);
            AddNormalPlayBranchCmd(normalBlockStartPos);
            normalBlockStartPos += (2);

            //Chap再生リスト分分岐命令の登録
            foreach (int i in ChapPLId)
            {
                AddChapPLPalyBranchCmd(normalBlockStartPos, i);
                normalBlockStartPos += 2;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// NormalBlock再生命令分岐命令の登録
        /// </summary>
        /// <param name = "InsertPos"></param>
        /// <returns>命令作成結果</returns>
        private AuthAppResult AddNormalPlayBranchCmd(int InsertPos)
        {
            // Sends playback into the normal block while GPR 4092 is still 0, the value the
            // EndBlock and AddChapterGprInitCmds store; the GoTo target is read after the EQ has
            // been inserted.
            AddCompEqualCmd(4092, 0, InsertPos);
            AddGotoCmd(GetNormalBlockStartPos(), InsertPos + 1);

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// 特定再生ブロック再生命令分岐命令の登録
        /// </summary>
        /// <param name = "InsertPos">挿入位置</param>
        /// <param name = "plid">プレイリストID</param>
        /// <returns>命令作成結果</returns>
        private AuthAppResult AddChapPLPalyBranchCmd(int InsertPos, int plid)
        {
            // Compares GPR 4094, the register a chapter jump group sets to its playlist id, and
            // jumps to the ChapPlayBlock label of that playlist.
            AddCompEqualCmd(4094, plid, InsertPos);
            AddGotoCmd(m_chapLabelMng.GetBeginningPos_ChapPlayBlock(plid), InsertPos + 1);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 通常再生パスからPlayListマークに対するリンク情報を消去する
        /// </summary>
        /// <param name = "playListID">削除するPlayList ID</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult RemoveLinkToPlayListFromNormalPlayBlock(long playListID)
        {
            int navPathStartPos = GetNormalBlockStartPos();
            int navPathEndPos = GetNormalBlockEndPos();
            int dispIdx = navPathStartPos;

            LabelInf info = null;
            bool insertNormalPlayBlockLabel = false;

            // i counts the commands of the original range, while dispIdx is the live read
            // position. After RemoveNaviCmd, dispIdx stays put so the next command is read from
            // the same index. Take a range 0 to 3 where index 1 matches and index 0 is a
            // non-matching comparison: i=0 keeps index 0, i=1 removes indexes 0 and 1 and leaves
            // dispIdx at 0, and i=2 reads the original third command at index 0.
            for (int i = navPathStartPos; i <= navPathEndPos; i++)
            {
                NaviCmd cmd = m_naviCmdList[dispIdx];

                //指定したPlayList IDをパラメータに持つ再生系命令の場合はその命令を削除(Label付きの場合はLabel削除)
                if (cmd.IsBranchCmd() && cmd.IsLinkedToPlayList(playListID))
                {
                    //ラベルが付いていた場合はLabel削除
                    if (m_naviCmdList.GetLabelInf(dispIdx, ref info).IsResultSuccess)
                    {
                        // If the removed command carried the NormalPlayBlock label, it is added
                        // back at dispIdx after the removals, so the block start moves to the
                        // command that slides into that slot.
                        m_naviCmdList.RemoveLabelInf(info.CommandId);
                        //NormalPlayBlockに挿入されているラベルと一致した場合はフラグを立てておいて最後に再挿入する
                        if (info.Name == "NormalPlayBlock")
                        {
                            insertNormalPlayBlockLabel = true;
                        }
                    }
                    //比較命令も削除
                    if (IsCompCmd(dispIdx - 1))
                    {
                        // A comparison directly before the branch is its condition, so it goes
                        // with it; dispIdx steps back one so the branch is removed from the same
                        // slot afterwards.
                        dispIdx--;
                        m_naviCmdList.RemoveNaviCmd(dispIdx);
                    }
                    //PlayListに関する命令(Goto命令、再生命令)を削除
                    m_naviCmdList.RemoveNaviCmd(dispIdx);

                    //指定IDの命令が入っていた場所に(NormalPlayBlockラベルを挿入する場所に)NormalPlayBlockラベルが挿入されていた場合は、挿入する
                    if (insertNormalPlayBlockLabel)
                    {
                        m_naviCmdList.AddLabelInf("NormalPlayBlock", dispIdx);
                        insertNormalPlayBlockLabel = false; //ラベル挿入したのでフラグ初期化
                    }
                }
                else
                    dispIdx++;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// ChapStartBlockに登録された条件分岐に対して与えられたPlayListIDをパラメータに持つコマンドを全部(条件分岐のみ)消す
        /// </summary>
        /// <param name = "playListID"></param>
        /// <returns></returns>
        private AuthAppResult RemoveLinkToPlayListFromStartBlock(long playListID)
        {
            int startBlockStartPos = GetStartBlockStartPos();
            // The start block is everything before the branch block; an end of -1 means the branch
            // block begins at index 0, the start block is empty, and nothing is scanned.
            int startBlockEndPos = GetStartBlockEndPos();


            //ChapStartBlockが無効の場合
            if (startBlockEndPos == -1)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            //ここからの比較処理を繰返す
            RemoveLinkToPlayList(playListID, startBlockStartPos, startBlockEndPos);
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// ChapEndBlockに登録された条件分岐に対して与えられたPlayListIDをパラメータに持つコマンドを全部(条件分岐のみ)消す
        /// </summary>
        /// <param name = "playListID"></param>
        /// <returns></returns>
        private AuthAppResult RemoveLinkToPlayListFromEndBlock(long playListID)
        {
            // The end block runs from the EndBlock label to the last command.
            int endBlockStartPos = GetEndBlockStartPos();
            int endblockEndPos = GetEndBlockEndPos();


            //ここからの比較処理を繰返す
            RemoveLinkToPlayList(playListID, endBlockStartPos, endblockEndPos);
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 全命令に対して与えられたPlayListIDをパラメータに持つコマンドを全部(条件分岐のみ)消す
        /// </summary>
        /// <param name = "playListID"></param>
        /// <returns></returns>
        private AuthAppResult RemoveLinkToPlayList(long playListID)
        {
            //ここからの比較処理を繰返す
            int StartPos = 0;
            // Whole-list variant, used after GoBackBasicCmdList has removed the labels that
            // bounded the blocks.
            int EndPos = m_naviCmdList.Number_of_NaviCmd - 1;

            RemoveLinkToPlayList(playListID, StartPos, EndPos);
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 指定領域に存在する、指定IDをパラメータに持つコマンドを全部(条件分岐のみ)消す
        /// </summary>
        /// <param name = "playListID"></param>
        /// <returns></returns>
        private AuthAppResult RemoveLinkToPlayList(long playListID,int StartPos,int EndPos)
        {
            int dispIdx = StartPos;

            LabelInf info = null;

            // Same walk as the NormalPlayBlock version, without re-adding labels: a label on a
            // removed command is dropped, and a comparison right before a removed branch goes too.
            for (int i = StartPos; i <= EndPos; i++)
            {
                NaviCmd cmd = m_naviCmdList[dispIdx];

                //指定したPlayList IDをパラメータに持つ再生系命令の場合はその命令を削除(Label付きの場合はLabel削除)
                if (cmd.IsBranchCmd() && cmd.IsLinkedToPlayList(playListID))
                {
                    //ラベルが付いていた場合はLabel削除
                    if (m_naviCmdList.GetLabelInf(dispIdx, ref info).IsResultSuccess)
                    {
                        m_naviCmdList.RemoveLabelInf(info.CommandId);
                    }
                    //比較命令も削除
                    if (IsCompCmd(dispIdx - 1))
                    {
                        dispIdx--;
                        m_naviCmdList.RemoveNaviCmd(dispIdx);
                    }
                    //PlayListに関する命令(Goto命令、再生命令)を削除
                    m_naviCmdList.RemoveNaviCmd(dispIdx);
                }
                else
                    dispIdx++;
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 指定した命令IDに移動するジャンプ命令を削除する
        /// </summary>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult RemoveGotoCmd(int JumpCmdId)
        {
            // Removes, over the whole list, every GoTo whose immediate target equals JumpCmdId,
            // with any comparison right before it; GoBackBasicCmdList passes the EndBlock position
            // to drop the GoTo that closes the NormalPlayBlock. A GoTo with a register operand is
            // never matched.
            int NovPathStartPos = 0;
            int NavPathEndPos = m_naviCmdList.Number_of_NaviCmd - 1;
            int dispIdx = NovPathStartPos;

            LabelInf info = null;

            for (int i = NovPathStartPos; i <= NavPathEndPos; i++)
            {
                NaviCmd cmd = m_naviCmdList[dispIdx];

                //指定した命令IDへのジャンプ命令の場合はその命令を削除(Label付きの場合はLabel削除)
                if (cmd.NaviCmdType == NaviCmdType.GoTo &&
                    cmd.GetOperand(0).OperandType == NaviCmdOperandType.ImmediateValue && cmd.GetOperand(0).Val == JumpCmdId)
                {
                    //ラベルが付いていた場合はLabel削除
                    if (m_naviCmdList.GetLabelInf(dispIdx, ref info).IsResultSuccess)
                    {
                        m_naviCmdList.RemoveLabelInf(info.CommandId);
                    }

                    //比較命令も削除
                    if (IsCompCmd(dispIdx - 1))
                    {
                        dispIdx--;
                        m_naviCmdList.RemoveNaviCmd(dispIdx);
                    }
                    //Goto命令を削除
                    m_naviCmdList.RemoveNaviCmd(dispIdx);
                }
                else
                    dispIdx++;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// チャプター情報を削除する
        /// </summary>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult RemoveChapGprInitCmds()
        {
            // Matches any Move into GPR 4092 to 4095 anywhere in the list. Besides the EndBlock
            // initialisers, it also removes such Moves from the start and normal blocks, each with
            // a comparison right before it.
            int NovPathStartPos = 0;
            int NavPathEndPos = m_naviCmdList.Number_of_NaviCmd - 1;
            int dispIdx = NovPathStartPos;

            LabelInf info = null;

            for (int i = NovPathStartPos; i <= NavPathEndPos; i++)
            {
                NaviCmd cmd = m_naviCmdList[dispIdx];

                //チャプター情報初期化登録部は削除
                if (cmd.NaviCmdType == NaviCmdType.Move &&
                    cmd.GetOperand(0).OperandType == NaviCmdOperandType.GPR &&
                    (cmd.GetOperand(0).Val == 4092 ||
                    cmd.GetOperand(0).Val == 4093 ||
                    cmd.GetOperand(0).Val == 4094 ||
                    cmd.GetOperand(0).Val == 4095))
                {
                    //ラベルが付いていた場合はLabel削除
                    if (m_naviCmdList.GetLabelInf(dispIdx, ref info).IsResultSuccess)
                    {
                        m_naviCmdList.RemoveLabelInf(info.CommandId);
                    }

                    //比較命令も削除
                    if (IsCompCmd(dispIdx - 1))
                    {
                        dispIdx--;
                        m_naviCmdList.RemoveNaviCmd(dispIdx);
                    }
                    //初期化命令を削除
                    m_naviCmdList.RemoveNaviCmd(dispIdx);
                }
                else
                    dispIdx++;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// スタートブロック開始位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetStartBlockStartPos()
        {
            // The start block always begins at the first command.
            return 0;
        }

        /// <summary>
        /// スタートブロック終了位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetStartBlockEndPos()
        {
            //NormalPlayBlockラベルの位置 - 1が終了位置(命令が挿入/削除されているので配列を算出できない場合は-1を返しておく)
            return m_chapLabelMng.GetBeginningPos_ChapBranckBlock() - 1;
        }

        /// <summary>
        /// 終了処理ブロック開始位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetEndBlockStartPos()
        {
            //EndblockラベルがEndBlockの先頭位置
            return m_chapLabelMng.GetBeginningPos_EndBlock();
        }

        /// <summary>
        /// 終了処理ブロック終了位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetEndBlockEndPos()
        {
            // The end block reaches the last command; an empty list gives -1.
            return m_naviCmdList.Number_of_NaviCmd - 1;
        }

        /// <summary>
        /// 通常再生処理ブロック開始ラベル位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetNormalBlockStartPos()
        {
            // CreateChapBranchBlock treats -1 from here as a missing NormalPlayBlock label.
            return m_chapLabelMng.GetBeginningPos_NormalPlayBlock();
        }

        /// <summary>
        /// 通常再生処理ブロック終了位置取得
        /// </summary>
        /// <returns>開始位置</returns>
        private int GetNormalBlockEndPos()
        {
            int endPos = GetFirstChapterPlayBlockPos();

            // The normal block ends just before the first ChapPlayBlock; when there is none, -1 is
            // returned rather than a position.
            if (endPos == -1)
            {
                return -1;
            }
            return endPos - 1;
        }

        /// <summary>
        /// 先頭Chap再生処理ブロック位置取得(存在しない場合は-1を返す)
        /// </summary>
        /// <returns>開始位置</returns>
        public int GetFirstChapterPlayBlockPos()
        {
            // Returns the command id of the first label, in GetLabelInfArray order, whose name
            // starts with ChapPlayBlock_PL#; it is the lowest position only if that array is kept
            // in position order.
            ArrayList labelInfArray = m_naviCmdList.GetLabelInfArray();

            foreach (LabelInf inf in labelInfArray)
            {
                if (inf.Name.StartsWith("ChapPlayBlock_PL#"))
                {
                    return inf.CommandId;
                }
            }
            return -1;
        }

        /// <summary>
        /// 登録されているチャプター再生ブロック数を取得
        /// </summary>
        /// <returns>チャプター再生ブロック数</returns>
        private int GetChapPlayBlockNum()
        {
            // Counts labels with the same prefix; RemoveLinkToPlayListFromChapPlayList uses the
            // count to choose between leaving chapter mode and rebuilding.
            int sum = 0;
            ArrayList labelInfArray = m_naviCmdList.GetLabelInfArray();

            foreach (LabelInf inf in labelInfArray)
            {
                if (inf.Name.StartsWith("ChapPlayBlock_PL#"))
                {
                    sum++;
                }
            }
            return sum;
        }


        /// <summary>
        /// 通常再生処理ブロック生成
        /// </summary>
        /// <returns>生成結果</returns>
        private AuthAppResult CreatedNormalPlayBlock()
        {
            // The normal block always starts at index 0, so it wraps every command present before
            // chapter mode. After labelling, a GoTo to the EndBlock start is inserted at that same
            // position, closing the normal block.
            const int NormalBlockStartPos = 0;

            //NormalPlayBlockラベルが挿入されている場所に新しい命令を挿入する場合
            if (m_naviCmdList.IsCommandIdWithLabel(NormalBlockStartPos))
            {
                // When index 0 already carries a label, a Nop is inserted there first, and the
                // NormalPlayBlock label is then placed at index 0.
                AddNopCmd(NormalBlockStartPos);
            }
            //NormalPlayBlockラベルの挿入
            m_chapLabelMng.AddNormalPlayBlockLabel(NormalBlockStartPos);

            //再生命令の後にEdblockまでジャンプする命令を挿入
            AddGotoCmd(m_chapLabelMng.GetBeginningPos_EndBlock(), m_chapLabelMng.GetBeginningPos_EndBlock());

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// チャプター再生処理終了および初期化処理ブロック生成
        /// </summary>
        /// <returns>生成結果</returns>
        private AuthAppResult CreateChapEndBlock()
        {
            //EndBlock開始位置
            int EndPlayBlockStartPos = m_naviCmdList.Number_of_NaviCmd;

            //初期化処理命令登録
            AddInitChapGprCmds(EndPlayBlockStartPos);

            //ラベルの挿入
            m_chapLabelMng.AddEndBlockLabel(EndPlayBlockStartPos);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// チャプター情報・通常再生に飛ばすためのか分岐処理ブロックをクリアする
        /// </summary>
        /// <returns>クリア結果</returns>
        private AuthAppResult ClearChapBranchBlock()
        {
            // Removes NormalPlayBlock start minus branch start commands, all at the branch start
            // index as later ones slide down. A branch at 2 and a normal block at 8 means six
            // removals at index 2: the pair for the normal block and pairs for two playlists.
            int BrunchStartPos = m_chapLabelMng.GetBeginningPos_ChapBranckBlock();
            //NormalPlayBlockラベルがの挿入されている場合は1を引いて開始位置を取得する
            int NormalPlayBlockStartPos = GetNormalBlockStartPos() - 1;

            int dispIdx = BrunchStartPos;
            //NormalBlock終了位置まで削除
            for (int i = BrunchStartPos; i <= NormalPlayBlockStartPos; i++)
            {
                m_naviCmdList.RemoveNaviCmd(dispIdx);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 各再生機器名に対するChap再生処理ブロック削除
        /// </summary>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult ClearChapPlayBlock()
        {
            // Chapーラベルがもともと存在しなければ処理を行わない
            int startPos = GetFirstChapterPlayBlockPos();
            if (startPos == -1)
            {
                // Without any ChapPlayBlock label, nothing is removed and Error is returned.
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // The play blocks run from the first ChapPlayBlock to just before the EndBlock. A
            // first block at 12 and an EndBlock at 16 give four removals at index 12, that is, two
            // blocks of two commands.
            int EndPlayBlockPos = m_chapLabelMng.GetBeginningPos_EndBlock() - 1;
            int dispIdx = startPos;

            for (int i = startPos; i <= EndPlayBlockPos; i++)
            {
                m_naviCmdList.RemoveNaviCmd(dispIdx);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 終了用便宜ブロック挿入
        /// </summary>
        /// <returns></returns>
        private AuthAppResult AddChapStartBlock()
        {
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 各再生機器名に対するChap再生処理ブロック挿入
        /// </summary>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddChapPlayBlock(int PlId)
        {
            NaviCmdOperand operand1;
            NaviCmdOperand operand2;


            //EndBlockの先頭にChap再生リスト処理を登録する
            int ChapPlayPos = m_chapLabelMng.GetBeginningPos_EndBlock();

            //該当プレイリストマーク再生命令登録

            operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)PlId);
            // The mark operand is GPR 4095, so the block plays playlist PlId from whatever mark a
            // chapter jump group stored in that register.
            operand2 = new NaviCmdOperand(NaviCmdOperandType.GPR, 4095);
            m_naviCmdList.InsertNaviCmd(ChapPlayPos, NaviCmdType.PlayPLatMK, operand1, operand2);

            // The label goes on the play command, which gives AddBranchChapCmd and
            // AddChapPLPalyBranchCmd their GoTo target.
            m_chapLabelMng.AddChapPlayBlockLabel(PlId, ChapPlayPos);

            // The Move that resets GPR 4095 to 0 goes right after the play command, making each
            // block two commands long.
            int NormalPlayBlockStartPos = ChapPlayPos + 1;

            //マーク番号レジスタの初期化命令登録
            AddMoveCmd(4095, 0, NormalPlayBlockStartPos);

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// Chap処理での再生機器名分岐命令を登録
        /// </summary>
        /// <param name = "playListID">登録する再生機器名番号</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddBranchChapCmd(int playListID)
        {
            // The EQ goes at the NormalPlayBlock start and its GoTo right after it, so the new
            // pair sits directly ahead of the normal block; the GoTo target is read after the EQ
            // is inserted.
            int NormalBlockStartPos = GetNormalBlockStartPos();

            AddCompEqualCmd(4094, playListID, NormalBlockStartPos);
            AddGotoCmd(m_chapLabelMng.GetBeginningPos_ChapPlayBlock(playListID), NormalBlockStartPos + 1);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// 指定したレジスタ命令に指定した値を挿入する命令を登録する
        /// </summary>
        /// <param name = "GprId">挿入対象とするレジスタID</param>
        /// <param name = "val">挿入値</param>
        /// <param name = "insertPos">挿入命令位置</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddMoveCmd(int GprId, int Val, int insertPos)
        {
            // The (uint) casts wrap negative register ids and values, so -1 becomes 4294967295.
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, (uint)GprId);
            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)Val);

            return m_naviCmdList.InsertNaviCmd(insertPos, NaviCmdType.Move, operand1, operand2);
        }

        /// <summary>
        /// 指定したレジスタの値が指定した値と等しいかを判定する命令を登録する
        /// </summary>
        /// <param name = "GprId">比較対象とするレジスタID</param>
        /// <param name = "Val">比較値</param>
        /// <param name = "insertPos">挿入命令位置</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddCompEqualCmd(int GprId, int Val, int insertPos)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, (uint)GprId);
            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)Val);

            return m_naviCmdList.InsertNaviCmd(insertPos, NaviCmdType.EQ, operand1, operand2);
        }

        /// <summary>
        /// 指定したの命令へジャンプさせる命令を登録する
        /// </summary>
        /// <param name = "GotoDestPos">ジャンプ目標とする命令位置</param>
        /// <param name = "insertPos">挿入命令位置</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddGotoCmd(int GotoDestPos, int insertPos)
        {
            //ジャンプ命令の遷移先が比較命令であれば、ジャンプ先を比較命令からずらす
            if (IsCompCmd(GotoDestPos))
            {
                // A GoTo never targets a comparison directly: if destination 7 holds an EQ, the
                // stored target becomes 8, the command that EQ guards.
                GotoDestPos++;
            }

            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)GotoDestPos);

            return m_naviCmdList.InsertNaviCmd(insertPos, NaviCmdType.GoTo, operand, null);
        }

        /// <summary>
        /// Nop命令を登録する
        /// </summary>
        /// <param name = "insertPos">Nop命令を登録したい位置</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddNopCmd(int insertPos)
        {
            return m_naviCmdList.InsertNaviCmd(insertPos, NaviCmdType.Nop, null, null);
        }

        /// <summary>
        /// 指定した命令が比較命令か判定する
        /// </summary>
        /// <param name = "cmdidx">判定するする命令位置</param>
        /// <returns>判定結果</returns>
        private bool IsCompCmd(int cmdidx)
        {
            // A negative index, as produced by dispIdx - 1 at the list start, counts as not a
            // comparison.
            if (0 > cmdidx) return false;

            NaviCmd cmd = m_naviCmdList[cmdidx];

            // Every type whose enum value lies between BC and LT inclusive counts as a comparison,
            // so this check depends on NaviCmdType declaring them together in that order.
            if ((int)cmd.NaviCmdType >= (int)NaviCmdType.BC && (int)cmd.NaviCmdType <= (int)NaviCmdType.LT)
                return true;
            else
                return false;
        }

        /// <summary>
        /// タイトルジャンプを登録する
        /// </summary>
        /// <param name = "titleId">タイトル番号</param>
        /// <returns>処理結果クラス</returns>
        private AuthAppResult AddJumpTitleCmd(int titleId)
        {
            NaviCmdOperand Operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)titleId);

            // Uses the same position -1 as the Moves AddChapterJump inserts just before, so the
            // JumpTitle is placed the same way and closes the group at offset 4.
            return m_naviCmdList.InsertNaviCmd(-1, NaviCmdType.JumpTitle, Operand, null);
        }

        /// <summary>
        /// チャプターリスト作成用初期化GPRを設定する命令を追加する
        /// </summary>
        /// <param name="insertStartPos"></param>
        private AuthAppResult AddInitChapGprCmds(int insertStartPos)
        {
            // -1 means append: the four Moves start at the current command count.
            if (insertStartPos == -1)
            {
                insertStartPos = m_naviCmdList.Number_of_NaviCmd;
            }

            try
            {
                // Pre-increment gives consecutive slots: starting at 20, the Moves of GPR 4092 to
                // 4095 go to 20, 21, 22 and 23.
                AddMoveCmd(4092, 0, insertStartPos);
                AddMoveCmd(4093, 0, ++insertStartPos);
                AddMoveCmd(4094, 0, ++insertStartPos);
                AddMoveCmd(4095, 0, ++insertStartPos);
            }
            catch
            {
                // An exception from any insert becomes Error; Moves already inserted stay in the
                // list.
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// ChapModeList命令が格納されているかを調べる
        /// </summary>
        /// <returns>チャプター再生用命令が格納されている場合はtrue</returns>
        private bool IsChapPlayCmdList()
        {
            //NormalPlayBlockのラベルが存在するか&&EndBlockのラベルが存在する場合はチャプター再生用命令が格納されている
            //命令の走査、ラベルで指定される情報から総合的に判断する事も出来るが個性能を重視してラベル参照とする
            if (m_chapLabelMng.IsExistNormalPlayLabel() && m_chapLabelMng.IsExistEndBlockLabel())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ChapターンリストへのPlayList情報取得
        /// </summary>
        /// <returns>ChapターンリストへのPlayList情報</returns>
        private ArrayList GetPLIdsOfChapPlayList(CreateMode mode)
        {
            int navPathStartPos;
            int navPathEndPos;

            // NewCreate scans every command. ReCreate scans from the NormalPlayBlock start up to
            // the EndBlock label, or to the list end when that label is missing. navPathEndPos is
            // lowered by one and the loop test is strict, so with the EndBlock at 20 the last
            // index read is 18.
            if (mode == CreateMode.NewCreate)
            {
                //チャプター再生リスト作成の場合、全命令を走査する
                navPathStartPos = 0;
                navPathEndPos = m_naviCmdList.Number_of_NaviCmd;
            }
            else
            {
                //GoToNormalPlayの場合、チャプター再生リストは、各再生ブロック先の通常再生ブロック内のPlayListのみを取得する
                navPathStartPos = GetNormalBlockStartPos();
                //EndBlockのラベルが見つかっていれば退避して、見つからなければ全部の命令を走査
                navPathEndPos = m_chapLabelMng.IsExistEndBlockLabel() ? m_chapLabelMng.GetBeginningPos_EndBlock() : m_naviCmdList.Number_of_NaviCmd;
                //退避したEndBlockラベルから1つ前の命令を境としてNavPathが確定する
                navPathEndPos--;
            }


            NaviCmd cmd;
            ArrayList PLIds = new ArrayList();

            for (int i = navPathStartPos; i < navPathEndPos; i++)
            {
                cmd = m_naviCmdList[i];

                if (cmd.NaviCmdType == NaviCmdType.PlayPLatPI ||
                    cmd.NaviCmdType == NaviCmdType.PlayPL || cmd.NaviCmdType == NaviCmdType.PlayPLatMK)
                {
                    // Only ids given as immediate values are collected. Ids that already have a
                    // ChapPlayBlock label, or are already in the list, are skipped, so each id
                    // appears once, in first-seen order.
                    if (cmd.GetOperand(0).OperandType == NaviCmdOperandType.ImmediateValue &&
                        !m_chapLabelMng.IsExistChapPlayLabel((int)cmd.GetOperand(0).Val) && !IsContainsSamePLid((int)cmd.GetOperand(0).Val, PLIds))
                        PLIds.Add((int)cmd.GetOperand(0).Val);
                }
            }

            return PLIds;
        }

        /// <summary>
        /// 対象とするプレイリストIDが同じものがあるかを調べる
        /// </summary>
        /// <param name = "PLId">調べる再生機器名ID</param>
        /// <param name = "PLIds">調べる再生機器名ID</param>
        /// <returns>trueの場合はPLid(再生機器名ID)が含まれている場合</returns>
        private bool IsContainsSamePLid(int PLId, ArrayList PLIds)
        {
            // A null or empty list contains no id.
            if (PLIds == null || PLIds.Count <= 0)
                return false;

            foreach (int id in PLIds)
            {
                if (id == PLId)
                    return true;
            }

            return false;
        }

        #endregion メソッド定義
        #endregion public

    }
}
