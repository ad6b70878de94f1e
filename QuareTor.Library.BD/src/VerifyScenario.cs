/*
 * Runs Blu-ray scenario spec checks over the project held by a ProjectMng. Each finding is written
 * to a log window and folded into one shared AuthAppResult. VerifyBDSpecScenario is the entry
 * point. It resets the result and checks the total navigation command size. It then walks First
 * Playback, Top Menu and each listed Title, checking the playback-type pairing and the CPS unit
 * numbers, then checks standalone Movie Objects, and for BD-RE discs adds PSR and BD+ command
 * checks. Title checks fan out into movie objects, playlists, IG buttons and the movie objects
 * those buttons call. The clip cache is passed to ClipStreamLib by reference and later read by the
 * BD-RE pass.
 */
using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Interface;
using static QuareTor.Objects.MUXInfo;
using QuareTor.UI.Log;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// BDAV movieアプリケーション用シナリオ検証機能クラス。
    /// </summary>
    public class VerifyScenario : VerifyBase
    {
        #region Const

        /// <summary>PSR番号 96</summary>
        private const int PSR_NUMBER_FOR_SK_1 = 96;

        /// <summary>PSR番号 97</summary>
        private const int PSR_NUMBER_FOR_SK_2 = 97;

        /// <summary>PSR番号 20</summary>
        private const int PSR_NUMBER_FOR_REGION = 20;

        #endregion

        #region Field

        /// <summary>プロジェクトマネージャー</summary>
        private ProjectMng m_projectMng;

        /// <summary>LoggWindowType</summary>
        private LogWindowType m_logWindowType = LogWindowType.Result;

        /// <summary>処理結果オブジェクト</summary>
        private AuthAppResult m_retCode;

        /// <summary>キャッシュされたClipソートリスト</summary>
        private SortedList m_clipList = null;

        /// <summary>Discメディアタ</summary>
        private MuxDiscType m_discMediaType = new MuxDiscType();

        #endregion

        #region Property

        /// <summary>
        /// LoggWindowType
        /// </summary>
        public LogWindowType OutputLogWindowType
        {
            // Chooses the window that every later log line of this instance goes to. Set it before
            // calling VerifyBDSpecScenario to redirect output; it defaults to Result.
            set
            {
                m_logWindowType = value;
            }
            get
            {
                return m_logWindowType;
            }
        }

        /// <summary>
        /// キャッシュされたClipソートリスト
        /// </summary>
        public SortedList ClipList
        {
            // The cache is passed by reference to ClipStreamLib.GetStreamAssets during the
            // playlist checks, so that call can set or replace it. The BD-RE pass then iterates
            // whatever it holds, so a caller can pre-populate it or read it back after
            // verification.
            set
            {
                m_clipList = value;
            }
            get
            {
                return m_clipList;
            }
        }

        /// <summary>
        /// 処理結果オブジェクト
        /// </summary>
        public AuthAppResult ResultCode
        {
            // Null until VerifyBDSpecScenario runs. Each run replaces it with a new object, so a
            // reference taken before a run keeps the earlier run's outcome.
            get
            {
                return m_retCode;
            }
        }

        /// <summary>
        /// Discメディアタ
        /// </summary>
        public MuxDiscType DiscMediaType
        {
            // Only the BDRE value changes behavior: it enables the PSR and BD+ command pass and
            // the BD-J PSR 20 warning in VerifyBDSpecScenario. It must therefore be set before
            // that call.
            set
            {
                m_discMediaType = value;
            }
            get
            {
                return m_discMediaType;
            }
        }

        #endregion

        #region CTOR

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VerifyScenario(ProjectMng projectMgr)
        {
            // This overload chains implicitly to VerifyBase's parameterless constructor, so the
            // verify mode is whatever the base class sets by default.
            m_projectMng = projectMgr;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VerifyScenario(ProjectMng projectMgr, VerifyMode mode)
            :
            base(mode)
        {
            // Same as the single-argument form, but hands mode to VerifyBase; no member of this
            // class reads the mode itself.
            m_projectMng = projectMgr;
        }

        #endregion

        #region Public method

        /// <summary>
        /// 各シナリオオブジェクトに対して、BDSpec検証を行う。
        /// </summary>
        public AuthAppResult VerifyBDSpecScenario()
        {
            // Must come first. SetErrInfoAndOutPutLog reads m_retCode.IsResultSuccess, so a check
            // run before this line would see null or the previous run's result. Starting from
            // Success lets the first warning of the run still be recorded.
            m_retCode = new AuthAppResult(AuthAppResultCode.Success);

            //1.Verify whether the size of the NavigationCommands in all MOs exceeds 614,400 bytes.
            VerifyMaxNaviCmdInMO();

            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            CheckCPS check = new CheckCPS();
            // One variable is reused across all CPS checks and filled through ref by each of them.
            // Each read therefore relies on the check just before it having set it.
            MismatchCPSUnitNoInfo emptyCPSClipInfo = null;

            //2.Verify about Title.
            FirstPlayback firstPlayback = (FirstPlayback)m_projectMng.GetFirstPlayback();
            if (firstPlayback == null)
            {
                // A missing First Playback is reported with the generic Error code, which maps to
                // the UnexpectedError message. The Top Menu and Title checks still run afterwards.
                SetErrInfoAndOutPutLog(AuthAppResultCode.Error, null, null, false);
            }
            else
            {
                //2.1.Verify whether the Title of one or more Movie Titles with a MO setting is set including the MO setting in the First Playback.
                VerifyTitle(firstPlayback.TitlePalybackType, firstPlayback, firstPlayback.MO, firstPlayback.BDJO);

                //2.2.Verify the CPS_unit_number of First Playback.
                ret = check.CheckCPSUnitofFirstPlayback(m_projectMng, firstPlayback, ref emptyCPSClipInfo);
                if (!ret.IsResultSuccess)
                {
                    // VRFY_InvalidCPSUnitNo is the only code for which the out parameter's clip
                    // list is read; each offending clip is logged paired with its owning object
                    // and with BDIDs shown. Any other failure logs only the owning object.
                    if (AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code)
                    {
                        // The clip is passed first and the owning First Playback second. The
                        // two-object log format prints both names, IDs and BDIDs, while the result
                        // records only the clip.
                        foreach (ClipInfo clip in emptyCPSClipInfo.ClipList)
                        {
                            SetErrInfoAndOutPutLog(ret.Code,
                                                    new ErrorObjectInfo(clip.ID,
                                                                        clip.BDID,
                                                                        clip.ObjectType,
                                                                        clip.Name),
                                                    new ErrorObjectInfo(firstPlayback.ID,
                                                                        firstPlayback.BDID,
                                                                        firstPlayback.ObjectType,
                                                                        firstPlayback.Name),
                                                    true);
                        }
                    }
                    else
                    {
                        // The three-argument ErrorObjectInfo carries no BDID, which matches
                        // isDispBdid false, so only the name and ID are logged.
                        SetErrInfoAndOutPutLog(ret.Code,
                                                new ErrorObjectInfo(firstPlayback.ID,
                                                                    firstPlayback.ObjectType,
                                                                    firstPlayback.Name),
                                                null,
                                                false);
                    }
                }
            }

            //3.Verify about TopMenu.
            TopMenu topMenu = (TopMenu)m_projectMng.GetTopMenu();
            if (topMenu == null)
            {
                // Handled like a missing First Playback: a generic error is logged, then the Title
                // checks continue.
                SetErrInfoAndOutPutLog(AuthAppResultCode.Error, null, null, false);
            }
            else
            {
                //3.1.Verify whether all pairs of Title_playback_type and corresponding MO or BDJO are set.
                VerifyTitle(topMenu.TitlePalybackType, topMenu, topMenu.MO, topMenu.BDJO);

                //3.2.Verify the CPS_unit_number of TopMenu.
                ret = check.CheckCPSUnitofTopMenu(m_projectMng, topMenu, ref emptyCPSClipInfo);
                if (!ret.IsResultSuccess)
                {
                    // Same reporting scheme as for First Playback: one entry per offending clip
                    // for an invalid CPS unit number, otherwise a single entry naming the Top
                    // Menu.
                    if (AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code)
                    {
                        foreach (ClipInfo clip in emptyCPSClipInfo.ClipList)
                        {
                            SetErrInfoAndOutPutLog(ret.Code,
                                                    new ErrorObjectInfo(clip.ID,
                                                                        clip.BDID,
                                                                        clip.ObjectType,
                                                                        clip.Name),
                                                    new ErrorObjectInfo(topMenu.ID,
                                                                        topMenu.BDID,
                                                                        topMenu.ObjectType,
                                                                        topMenu.Name),
                                                    true);
                        }
                    }
                    else
                    {
                        SetErrInfoAndOutPutLog(ret.Code,
                                                new ErrorObjectInfo(topMenu.ID,
                                                                    topMenu.ObjectType,
                                                                    topMenu.Name),
                                                null,
                                                false);
                    }
                }
            }

            //4.Verify about all Title except First Playback and TopMenu.
            bool hasBDJTitle = false;
            {
                // GetTitleAll supplies the titles checked here; First Playback and Top Menu were
                // handled above. A null list skips straight to the Movie Object checks.
                ArrayList titleList = m_projectMng.GetTitleAll();
                if (titleList != null)
                {
                    foreach (Title title in titleList)
                    {
                        //4.1.Verify whether all pairs of Title_playback_type and corresponding MO or BDJO are set.
                        VerifyTitle(title.Title_playback_type, title, title.MO, title.BDJO);

                        //4.2.Verify the CPS_unit_number of Title.
                        ret = check.CheckCPSUnitofTitle(m_projectMng, title, ref emptyCPSClipInfo);
                        if (!ret.IsResultSuccess)
                        {
                            if (AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code)
                            {
                                foreach (ClipInfo clip in emptyCPSClipInfo.ClipList)
                                {
                                    SetErrInfoAndOutPutLog(ret.Code,
                                                            new ErrorObjectInfo(clip.ID,
                                                                                clip.BDID,
                                                                                clip.ObjectType,
                                                                                clip.Name),
                                                            new ErrorObjectInfo(title.ID,
                                                                                title.BDID,
                                                                                title.ObjectType,
                                                                                title.Name),
                                                            true);
                                }
                            }
                            else
                            {
                                SetErrInfoAndOutPutLog(ret.Code,
                                                        new ErrorObjectInfo(title.ID,
                                                                            title.ObjectType,
                                                                            title.Name),
                                                        null,
                                                        false);
                            }
                        }

                        // Only titles from this list set the flag, so a BD-J First Playback or Top
                        // Menu does not raise the PSR 20 warning below. One BD-J title is enough,
                        // and the warning is logged once however many there are.
                        if ((TitlePlaybackType.BDJ_MovieTitle == title.Title_playback_type) ||
                            (TitlePlaybackType.BDJ_InteractiveTitle == title.Title_playback_type))
                        {
                            hasBDJTitle = true;
                        }
                    }
                }

                //5.Verify about all MOs.
                VerifyMO();

                //6.Verify MovieObject by Disc Media Type (BDMV or BD-RE).
                if (MuxDiscType.BDRE == DiscMediaType)
                {
                    // Runs after all Title and MO checks, so the playlist checks have had their
                    // chance to fill m_clipList, which this pass iterates.
                    VerifyNaviCommandForBDR_RE();

                    if (hasBDJTitle)
                    {
                        // Logged with no object, so it uses the plain SpecError format. Being a
                        // warning, it updates the result only if the result still reports success.
                        SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_BDJApplicationMayAccessPSR20, null, null, false);
                    }
                }
            }
            // The same object is also exposed through ResultCode until the next run replaces it.
            return m_retCode;
        }

        #endregion

        #region Private method

        /// <summary>
        /// 全MOのNavigationCommandsのサイズが最大614,400バイトを超えるかどうかを検証する。
        /// </summary>
        private void VerifyMaxNaviCmdInMO()
        {
            // Builds a size estimate in bytes: a fixed start of 60, then 4 per Movie Object plus
            // 12 per navigation command, then alignment and 4 more bytes. Every addend is even, so
            // max is always even and max % 4 is either 0 or 2. Adding 2 therefore always lands on
            // a multiple of 4.
            int max = 0;

            //MO head
            max += 50;
            max += 10;

            // Example: two Movie Objects with 3 and 5 commands give 60 + (4 + 36) + (4 + 60) =
            // 164. That is already a multiple of 4; adding 4 gives 168, also aligned, so 168 is
            // compared with the limit.
            ArrayList movieObjectList = m_projectMng.GetMovieObjectAll();
            if (movieObjectList != null)
            {
                foreach (MovieObject mo in movieObjectList)
                {
                    //MO
                    max += 2;

                    //NavigationCommands
                    max += 2;
                    max += 12 * mo.NaviCmdList.Number_of_NaviCmd;

                    // Checked inside the loop, so the scan stops at the first Movie Object that
                    // pushes the total past the limit. The error is logged once and the padding
                    // steps are skipped.
                    if (614400 < max)
                    {
                        SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_TooManyNaviCommands, null, null, false);
                        return;
                    }
                }
            }

            // Relies on the evenness noted above: a remainder of 2 is the only case, and 2 bytes
            // align it.
            if (0 != max % 4) { max += 2; }

            //Extention data start address
            max += 4;

            if (0 != max % 4) { max += 2; }

            // Catches totals that cross the limit only through padding and the trailing 4 bytes.
            // For example, 614,396 after the loop ends at exactly 614,400 and passes, while
            // 614,398 pads to 614,400, ends at 614,404 and fails.
            if (614400 < max)
            {
                SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_TooManyNaviCommands, null, null, false);
            }
        }

        /// <summary>
        /// 各シナリオオブジェクトに対して、BDSpec検証を行う、Titleのチェックロジック
        /// </summary>
        private void VerifyTitle(TitlePlaybackType playbackType,
                                IAssetObject titleAsset,
                                MovieObject MO, BDJObject BDJO)
        {
            // The playback type chooses the check, not the kind of object. The object kind only
            // decides between warning and error when the required MO or BDJO is missing. Playback
            // types other than the four handled cases are ignored.
            switch (playbackType)
            {
                //1.Movie title (including FirstPlayback and TopMenu)
                case TitlePlaybackType.MovieTitle:
                    if (MO == null)
                    {
                        // Top Menu and ordinary Titles get only a warning. Any other asset, such
                        // as the First Playback passed in by VerifyBDSpecScenario, gets the error
                        // code.
                        if ((ObjectType.TopMenu == titleAsset.ObjectType)
                            || (ObjectType.Title == titleAsset.ObjectType))
                        {
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO,
                            new ErrorObjectInfo(titleAsset.ID, titleAsset.ObjectType, titleAsset.Name),
                            null,
                            false);
                        }
                        else
                        {
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_MovieTitle_UnsetMO,
                            new ErrorObjectInfo(titleAsset.ID, titleAsset.ObjectType, titleAsset.Name),
                            null,
                            false);
                        }
                    }
                    else
                    {
                        // true switches VerifyNaviCmdInMO to the Movie Title rules. These add the
                        // forbidden object and BD+ command check, the multiple-playlist warning,
                        // and the Sequential playback and IG button checks on each playlist.
                        VerifyNaviCmdInMO(MO, true);
                    }
                    break;
                //2.HDMV title
                case TitlePlaybackType.InteractiveTitle:
                    if (MO == null)
                    {
                        // Interactive titles only ever get a warning for a missing MO, whatever
                        // the asset kind.
                        SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO,
                        new ErrorObjectInfo(titleAsset.ID, titleAsset.ObjectType, titleAsset.Name),
                        null,
                        false);
                    }
                    else
                    {
                        // With false, only the mark-type check and the Random/Shuffle link check
                        // apply to the commands and their playlists.
                        VerifyNaviCmdInMO(MO, false);
                    }
                    break;
                //3.HDJ title
                case TitlePlaybackType.BDJ_MovieTitle:
                case TitlePlaybackType.BDJ_InteractiveTitle:
                    if (BDJO == null)
                    {
                        // Mirrors the Movie Title case: a warning for Top Menu and Titles, an
                        // error for any other asset.
                        if ((ObjectType.TopMenu == titleAsset.ObjectType)
                            || (ObjectType.Title == titleAsset.ObjectType))
                        {
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_BDJTitle_UnsetBDJO,
                            new ErrorObjectInfo(titleAsset.ID, titleAsset.ObjectType, titleAsset.Name),
                            null,
                            false);
                        }
                        else
                        {
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_BDJTitle_UnsetBDJO,
                            new ErrorObjectInfo(titleAsset.ID, titleAsset.ObjectType, titleAsset.Name),
                            null,
                            false);
                        }
                    }
                    else
                    {
                        // A present BDJO is checked for file size and for virtual JAR and font
                        // references.
                        VerifyBDJO(BDJO);
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 各シナリオオブジェクトに対して、BDSpec検証を行う、MOのチェックロジック
        /// </summary>
        private void VerifyMO()
        {
            // Only Movie Objects whose ParentObjectID is -1 are checked here, using the
            // non-Movie-Title rules. MOs with any other value are skipped by this pass.
            ArrayList list = m_projectMng.GetMovieObjectAll();
            if (list != null)
            {
                foreach (MovieObject mo in list)
                {
                    if (-1 == mo.ParentObjectID)
                    {
                        VerifyNaviCmdInMO(mo, false);
                    }
                }
            }
        }

        /// <summary>
        /// 各シナリオオブジェクトに対して、BDSpec検証を行う、BDJOのチェックロジック
        /// </summary>
        private void VerifyBDJO(BDJObject BDJO)
        {
            //1.check whether the size of one file exceeds 614,400 bytes.
            if (614400ul < BDJO.GetFileSize())
            {
                // The size is compared as an unsigned long, so a file of exactly 614,400 bytes
                // passes. Both objects in the finding print their BDIDs.
                SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_TooLargeBDJOFileSize,
                                        new ErrorObjectInfo(BDJO.ID, (int)BDJO.BDID, BDJO.ObjectType, BDJO.Name),
                                        null,
                                        true);
            }

            //2.check whether Virtual JARs are used.
            long[] refJarBdIDs = BDJO.AppCacheInfo.GetRefJarBDIDs();
            if (0 < refJarBdIDs.Length)
            {
                Jar refJar;
                // Each referenced JAR BDID is looked up in the project. Every virtual JAR produces
                // its own error naming both the BDJO and that JAR.
                foreach (long bdid in refJarBdIDs)
                {
                    refJar = (Jar)m_projectMng.GetJarByBDID(bdid);
                    if (refJar.IsVirtual)
                    {
                        SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_Virtual_Jar,
                                                new ErrorObjectInfo(BDJO.ID, (int)BDJO.BDID, BDJO.ObjectType, BDJO.Name),
                                                new ErrorObjectInfo(refJar.ID, (int)bdid, refJar.ObjectType, refJar.Name),
                                                true);
                    }
                }
            }

            //3.check whether Virtual fonts are used.
            long bdidFontFileNameValue = BDJO.TerminalInfo.DefaultFontFileNameValue;
            // A value of -1 skips the font lookup. Any other value is treated as the BDID of the
            // default font.
            if (-1L != bdidFontFileNameValue)
            {
                FontAsset font = (FontAsset)m_projectMng.GetFontByBDID(bdidFontFileNameValue);
                if (font.IsVirtual)
                {
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_Virtual_Font,
                                            new ErrorObjectInfo(BDJO.ID, (int)BDJO.BDID, BDJO.ObjectType, BDJO.Name),
                                            new ErrorObjectInfo(font.ID, (int)bdidFontFileNameValue, font.ObjectType, font.Name),
                                            true);
                }
            }
        }

        /// <summary>
        /// MOのNavigationCommandsのシナリオ化制約検証
        /// </summary>
        /// <param name="movieObject"></param>
        /// <param name="isMovieTitle">MovieTitleMakerオブジェクトからコールされたかどうか（コールされたらtrue）</param>
        private void VerifyNaviCmdInMO(MovieObject movieObject, bool isMovieTitle)
        {
            // tempPlayList keeps the first playlist any play command resolves to, and
            // isMultiPlayList turns true once a later command resolves to a different ID. Example:
            // PlayPL to playlist 5, then PlayPLatPI into playlist 5, then PlayPL to playlist 7
            // leaves tempPlayList at 5 and sets the flag on the third command.
            PlayList firstPlayList;
            bool isMultiPlayList = false;
            PlayList tempPlayList = null;
            // One instance is refilled through ref for every command index.
            NaviCmdUIInf naviCmdInfo = new NaviCmdUIInf();

            for (int i = 0; i < movieObject.NaviCmdList.Number_of_NaviCmd; i++)
            {
                // Reset on each pass so that only a command that resolved a playlist in this
                // iteration triggers VerifyPlayList below.
                firstPlayList = null;
                movieObject.NaviCmdList.GetNaviCmdUIInf(i, ref naviCmdInfo);
                switch (naviCmdInfo.type)
                {
                    //PLMarkへのLinkはMark_Typeを検証する。
                    case NaviCmdType.PlayPLatMK:
                        // The mark type is checked first, and the playlist is then resolved again
                        // for tracking. Both steps use GetPlayListByNaviCmd, which yields null
                        // when the mark index is not found. Such a command is neither mark-checked
                        // nor tracked.
                        VerifyPlayMKCmd(naviCmdInfo);
                        firstPlayList = GetPlayListByNaviCmd(naviCmdInfo);
                        if (firstPlayList == null)
                        {
                            break;
                        }
                        if (null == tempPlayList)
                        {
                            tempPlayList = firstPlayList;
                        }
                        else if (tempPlayList.ID != firstPlayList.ID)
                        {
                            isMultiPlayList = true;
                        }
                        break;
                    //In a Movie Title, the source movie must not use Jump Object, Call Object or BD_PLUS commands.
                    case NaviCmdType.JumpObject:
                    case NaviCmdType.CallObject:
                    case NaviCmdType.SetStatusBD:
                    case NaviCmdType.SetMessageBD:
                        // Outside Movie Titles these commands pass here. Each offending command
                        // logs its own entry, so an MO with three such commands is reported three
                        // times.
                        if (isMovieTitle)
                        {
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_MO_InMovieTitle_InvalidNaviCmd,
                                new ErrorObjectInfo(movieObject.ID, movieObject.ObjectType, movieObject.Name),
                                null,
                                false);
                        }
                        break;
                    case NaviCmdType.PlayPL:
                    case NaviCmdType.PlayPLatPI:
                        // A command whose playlist does not resolve, including one whose PlayItem
                        // index is missing, is skipped without a finding.
                        firstPlayList = GetPlayListByNaviCmd(naviCmdInfo);
                        if (firstPlayList != null)
                        {
                            if (null == tempPlayList)
                            {
                                tempPlayList = firstPlayList;
                            }
                            else if (tempPlayList.ID != firstPlayList.ID)
                            {
                                isMultiPlayList = true;
                            }
                        }
                        break;
                    default:
                        break;
                }

                if (firstPlayList != null)
                {
                    // Runs once per resolving command, so a playlist reached by several commands
                    // is verified, and reported, that many times.
                    VerifyPlayList(firstPlayList, isMovieTitle);
                }
            }

            if (isMovieTitle)
            {
                //First Playback, Top Menu or Movie TitleのMOが複数のPlayListを指す制約検証
                if (isMultiPlayList)
                {
                    // Logged at most once per Movie Object, after all of its commands have been
                    // scanned.
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_MOHasMultiplePlayLists,
                        new ErrorObjectInfo(movieObject.ID, movieObject.ObjectType, movieObject.Name),
                        null,
                        false);
                }
            }
        }

        /// <summary>
        /// PlayListのシナリオ化制約検証
        /// </summary>
        /// <param name="playList"></param>
        /// <param name="isMovieTitle">MovieTitleMakerオブジェクトからコールされたかどうか（コールされたらtrue）</param>
        private void VerifyPlayList(PlayList playList, bool isMovieTitle)
        {
            // Random and Shuffle playlists must not have IG buttons with PlayItem or Mark link
            // commands. This rule applies to every caller, Movie Title or not.
            if (PlayListPlaybackType.Random == playList.PlayList_playback_type
                || PlayListPlaybackType.Shuffle == playList.PlayList_playback_type)
            {
                if (HasLinkCmdInPlayList(playList))
                {
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_BO_InvalidLinkCmd,
                        new ErrorObjectInfo(playList.ID, playList.ObjectType, playList.Name),
                        null,
                        false);
                }
            }
            if (isMovieTitle)
            {
                // The Sequential-type rule and the IG button checks are added only for Movie
                // Titles.
                VerifyPlayListInMovieTitle(playList);
            }
        }

        /// <summary>
        /// PlayListメディアにLinkコマンドがあるかどうかをチェックする
        /// </summary>
        /// <param name="playList"></param>
        /// <returns></returns>
        private bool HasLinkCmdInPlayList(PlayList playList)
        {
            ClipStreamLib csLib = new ClipStreamLib();
            // The shared clip cache goes in by reference, so this call can fill or replace
            // m_clipList for the later BD-RE pass.
            ArrayList igList = csLib.GetStreamAssets(playList, ClipStreamType.IG, m_projectMng, ref m_clipList);

            NaviCmdUIInf tempNaviCmdInfo;
            if (igList != null)
            {
                tempNaviCmdInfo = new NaviCmdUIInf();
                foreach (IGAsset igAsset in igList)
                {
                    ArrayList buttonList = GetBOinIG(igAsset);

                    foreach (Button boAsset in buttonList)
                    {
                        for (int i = 0; i < boAsset.NaviCmdList.Number_of_NaviCmd; i++)
                        {
                            boAsset.NaviCmdList.GetNaviCmdUIInf(i, ref tempNaviCmdInfo);
                            switch (tempNaviCmdInfo.type)
                            {
                                //PlayItem、PLMarkへのLink
                                case NaviCmdType.LinkPI:
                                case NaviCmdType.LinkMK:
                                    // Returns on the first LinkPI or LinkMK found in any button of
                                    // any IG. The calling check therefore logs at most one error
                                    // per playlist.
                                    return true;
                            }
                        }
                    }
                }
            }

            // Also reached when the playlist has no IG streams at all.
            return false;
        }

        /// <summary>
        /// Movie TitleにあるPlayListのチェック
        /// </summary>
        /// <param name="playList"></param>
        private void VerifyPlayListInMovieTitle(PlayList playList)
        {
            //1.the PlayList_playback_type of playlists defining a Movie Title other than 1 (NORMAL).
            if (PlayListPlaybackType.Sequential != playList.PlayList_playback_type)
            {
                // Any type other than Sequential is an error here. A Random or Shuffle playlist in
                // a Movie Title whose buttons link can therefore be reported twice: once here and
                // once by VerifyPlayList.
                SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_PlayList_InvalidPlaybackType,
                                        new ErrorObjectInfo(playList.ID, playList.ObjectType, playList.Name),
                                        null,
                                        false);
            }
            // Runs whether or not the playback type check above failed.
            VerifyIGinPlayList(playList);
        }

        /// <summary>
        /// Movie TitleのPlayListにあるIGのBOのNavigationCommandsをチェックするためのロジック
        /// </summary>
        /// <param name="playList">Movie TitleのPlayList</param>
        private void VerifyIGinPlayList(PlayList playList)
        {
            NaviCmdUIInf tempNaviCmdInfo = new NaviCmdUIInf();
            ClipStreamLib csLib = new ClipStreamLib();
            ArrayList igList = csLib.GetStreamAssets(playList, ClipStreamType.IG, m_projectMng, ref m_clipList);

            if (igList != null)
            {
                //PlayListにあるIG重複排除
                Hashtable igMap = new Hashtable();
                // Keyed by ID, keeping the first occurrence, so an IG referenced by several clips
                // of the playlist is checked once per call. The Hashtable's values have no defined
                // order, so log order need not follow clip order.
                foreach (IGAsset igAsset in igList)
                {
                    if (!igMap.Contains(igAsset.ID))
                    {
                        igMap.Add(igAsset.ID, igAsset);
                    }
                }

                //IGにあるBO取得（BO内NavigationCommand検証実行）
                ArrayList buttonList;
                MovieObject tempMO;
                foreach (IGAsset igAsset in igMap.Values)
                {
                    buttonList = GetBOinIG(igAsset);

                    foreach (Button boAsset in buttonList)
                    {
                        for (int i = 0; i < boAsset.NaviCmdList.Number_of_NaviCmd; i++)
                        {
                            boAsset.NaviCmdList.GetNaviCmdUIInf(i, ref tempNaviCmdInfo);
                            switch (tempNaviCmdInfo.type)
                            {
                                //ボタンでの使用に適さないコマンドは、BO中でコールしない。
                                case NaviCmdType.JumpObject:
                                case NaviCmdType.SetStatusBD:
                                case NaviCmdType.SetMessageBD:
                                    // Each offending command of each button is logged separately
                                    // and attributed to the button.
                                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_BO_InvalidNaviCmd,
                                        new ErrorObjectInfo(boAsset.ID, boAsset.ObjectType, boAsset.Name),
                                        null,
                                        false);
                                    break;

                                case NaviCmdType.CallObject:
                                    // Only an immediate-value operand names a concrete Movie
                                    // Object BDID. A register-based operand, or a BDID with no
                                    // matching MO, is skipped.
                                    if (NaviCmdOperandType.ImmediateValue == tempNaviCmdInfo.operand1.OperandType)
                                    {
                                        tempMO = (MovieObject)m_projectMng.GetMovieObjectByBDID((int)tempNaviCmdInfo.operand1.Val);
                                        if (tempMO != null)
                                        {
                                            // The called MO gets its own check. An MO called from
                                            // several buttons is checked, and reported, once per
                                            // call.
                                            VerifyMOCalledByBO(tempMO);
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BOからコールされるMOのNavigationCommandsのシナリオ化制約検証
        /// </summary>
        /// <param name="MO"></param>
        private void VerifyMOCalledByBO(MovieObject MO)
        {
            NaviCmdUIInf tempNaviCmdInfo = new NaviCmdUIInf();

            for (int i = 0; i < MO.NaviCmdList.Number_of_NaviCmd; i++)
            {
                MO.NaviCmdList.GetNaviCmdUIInf(i, ref tempNaviCmdInfo);

                //5.A MO called from a BO must not use Jump Object, Call Object or BD_PLUS commands.
                if (NaviCmdType.JumpObject == tempNaviCmdInfo.type
                 || NaviCmdType.CallObject == tempNaviCmdInfo.type
                 || NaviCmdType.SetStatusBD == tempNaviCmdInfo.type
                 || NaviCmdType.SetMessageBD == tempNaviCmdInfo.type)
                {
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_MO_CalledByCallObject_InvalidNaviCmd,
                                            new ErrorObjectInfo(MO.ID, MO.ObjectType, MO.Name),
                                            null,
                                            false);
                    // Stops at the first forbidden command, so each call logs at most one entry
                    // for the MO.
                    return;
                }
            }
        }

        /// <summary>
        /// IGからBOを参照する
        /// </summary>
        /// <param name="igAsset">IGアセット</param>
        /// <returns>Buttonリスト</returns>
        private ArrayList GetBOinIG(IGAsset igAsset)
        {
            // Walks Epochs, then DisplaySets, Pages, ButtonOverlapGroups and Buttons in that
            // order, skipping any null level. The returned list is never null, may be empty and
            // keeps duplicates.
            ArrayList boList = new ArrayList();
            ArrayList temp = igAsset.Epochs;
            if (temp != null)
            {
                foreach (IGEpoch epoch in temp)
                {
                    ArrayList displaySetList = epoch.DisplaySets;

                    if (displaySetList != null)
                    {
                        foreach (IGDisplaySet displaySet in displaySetList)
                        {
                            ArrayList pageList = displaySet.Pages;
                            if (pageList != null)
                            {
                                foreach (IGPage page in pageList)
                                {
                                    ArrayList btnOlpGrpLst = page.ButtonOverlapGroup;
                                    if (btnOlpGrpLst != null)
                                    {
                                        foreach (ButtonOverlapGroup btnOlpGrp in btnOlpGrpLst)
                                        {
                                            ArrayList btns = btnOlpGrp.Buttons;
                                            if (btns != null)
                                            {
                                                boList.AddRange(btns);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return boList;
        }

        /// <summary>
        /// LinkコマンドのオペランドからPlayListを参照する
        /// </summary>
        /// <param name="naviCmdInfo">コマンドユーザーUI表示情報</param>
        /// <returns>PlayList</returns>
        private PlayList GetPlayListByNaviCmd(NaviCmdUIInf naviCmdInfo)
        {
            // The playlist is resolved only from an immediate-value first operand; a register
            // operand yields null.
            PlayList tempPlayList = null;

            if (NaviCmdOperandType.ImmediateValue == naviCmdInfo.operand1.OperandType)
            {
                tempPlayList = (PlayList)m_projectMng.GetPlayListByBDID((int)naviCmdInfo.operand1.Val);
            }

            if (tempPlayList != null)
            {
                switch (naviCmdInfo.type)
                {
                    //Play at
                    //Linkコマンドに使うPlayItem番号がPlayListに設定されているかをチェックする。
                    case NaviCmdType.PlayPLatPI:
                        // A register-based second operand is not checked, so the playlist is
                        // returned as long as it exists.
                        if ((NaviCmdOperandType.ImmediateValue == naviCmdInfo.operand2.OperandType)
                            && (null == tempPlayList.GetPlayItemByIdx((int)naviCmdInfo.operand2.Val)))
                        {
                            // Returning null makes callers treat the command as pointing at no
                            // playlist at all. It then drops out of multiple-playlist tracking and
                            // VerifyPlayList.
                            return null;
                        }
                        break;
                    //Mark（PLMark）
                    //Linkコマンドに使うPLMark番号がPlayListに設定されているかをチェックする。
                    case NaviCmdType.PlayPLatMK:
                        if ((NaviCmdOperandType.ImmediateValue == naviCmdInfo.operand2.OperandType)
                            && (null == tempPlayList.GetPlayListMarkDataByIdx((int)naviCmdInfo.operand2.Val)))
                        {
                            return null;
                        }
                        break;

                    default:
                        break;
                }
            }

            // Commands other than the two handled play-at types return the resolved playlist
            // unchanged.
            return tempPlayList;
        }

        /// <summary>
        /// PLMrakの制約検証
        /// </summary>
        /// <param name="naviCmdInfo"></param>
        private void VerifyPlayMKCmd(NaviCmdUIInf naviCmdInfo)
        {
            PlayList playList = GetPlayListByNaviCmd(naviCmdInfo);

            // Only an immediate mark index is checked; a register-based index is not.
            if (playList != null
                && NaviCmdOperandType.ImmediateValue == naviCmdInfo.operand2.OperandType)
            {
                //4.the mark_type of PLMarks linked with the command
                PlayList.PlayListMarkData markData = playList.GetPlayListMarkDataByIdx((int)naviCmdInfo.operand2.Val);
                if (markData != null && MarkType.EntryMark != markData.Mark_Type)
                {
                    // The entry names the mark itself, not the MO holding the command.
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_PLMark_InvalidMarkType,
                        new ErrorObjectInfo(markData.ID, markData.ObjectType, markData.Name),
                        null,
                        false);
                }
            }
        }

        /// <summary>
        /// BDMVまたはBD-RE用のBDスペックチェック追加ロジック
        /// </summary>
        private void VerifyNaviCommandForBDR_RE()
        {
            // Unlike VerifyMO, this pass covers every Movie Object regardless of ParentObjectID.
            // It then covers every IG button in every clip held in m_clipList, and one instance is
            // reused for all commands.
            NaviCmdUIInf tempNaviCmdUIInf = new NaviCmdUIInf();

            //MovieObject
            ArrayList movieObjectList = m_projectMng.GetMovieObjectAll();
            if (null != movieObjectList)
            {
                foreach (MovieObject movieObject in movieObjectList)
                {
                    for (int commandCount = 0; commandCount < movieObject.NaviCmdList.Number_of_NaviCmd; commandCount++)
                    {
                        movieObject.NaviCmdList.GetNaviCmdUIInf(commandCount, ref tempNaviCmdUIInf);

                        //Navigation Command
                        VerifyNaviCommandAndPSRForBDR_RE(tempNaviCmdUIInf, movieObject);
                    }
                }
            }

            //各ClipのIGストリームからIGアセットを取得
            for (int clipCount = 0; clipCount < m_clipList.Count; clipCount++)
            {
                // SortedList.GetByIndex visits clips in key order. The deduplication below is per
                // clip only, so an IG shared by two clips is scanned, and reported, once for each.
                ClipInfo clipInfo = (ClipInfo)m_clipList.GetByIndex(clipCount);
                ArrayList streamList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
                if (streamList != null)
                {
                    Hashtable igMap = new Hashtable();
                    IGAsset igAsset = null;
                    foreach (ClipStreamInfo stream in streamList)
                    {
                        igAsset = (IGAsset)stream.StreamAsset;
                        if (!igMap.Contains(igAsset.ID))
                        {
                            igMap.Add(igAsset.ID, igAsset);
                        }
                    }

                    //ボタンアセットを取得
                    ArrayList buttonList;
                    foreach (IGAsset igAssetTmp in igMap.Values)
                    {
                        // Button findings are attributed to the IG asset, not the button. Several
                        // offending buttons in one IG therefore produce several entries naming the
                        // same IG.
                        buttonList = GetBOinIG(igAssetTmp);

                        foreach (Button boAsset in buttonList)
                        {
                            for (int i = 0; i < boAsset.NaviCmdList.Number_of_NaviCmd; i++)
                            {
                                boAsset.NaviCmdList.GetNaviCmdUIInf(i, ref tempNaviCmdUIInf);

                                //Navigation Command
                                VerifyNaviCommandAndPSRForBDR_RE(tempNaviCmdUIInf, igAssetTmp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BDMVまたはBD-RE用のBDスペックチェック追加ロジック
        /// </summary>
        /// <param name="naviCmdInfo">Navi Command構築用オブジェクト</param>
        /// <param name="targetObject">Navi Command構築用のアセットオブジェクト</param>
        private void VerifyNaviCommandAndPSRForBDR_RE(NaviCmdUIInf naviCmdInfo, IAssetObject targetObject)
        {
            //Navi Command判定
            switch (naviCmdInfo.type)
            {
                //Set Navi Command
                case NaviCmdType.SetStatusBD:
                case NaviCmdType.SetMessageBD:
                    // BD+ status and message commands are reported as errors, and their operands
                    // are not examined for PSR use. BDID 0 is passed because isDispBdid is false
                    // and the BDID is never printed.
                    SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_BDPlusNaviCommandIsUsed,
                        new ErrorObjectInfo(targetObject.ID, 0, targetObject.ObjectType, targetObject.Name),
                        null,
                        false);
                    break;

                // Both operands are examined independently, so one command can yield two warnings.
                // For example, operand1 PSR 20 and operand2 PSR 97 log one PSR 20 warning and one
                // PSR 96/97 warning.
                default:
                    //PSRの使用判定結果
                    if (NaviCmdOperandType.PSR == naviCmdInfo.operand1.OperandType)
                    {
                        if (naviCmdInfo.operand1.Val == PSR_NUMBER_FOR_SK_1 ||
                            naviCmdInfo.operand1.Val == PSR_NUMBER_FOR_SK_2)
                        {
                            //PSR Set Result
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_PSR96_97_IsAccessed,
                                new ErrorObjectInfo(targetObject.ID, 0, targetObject.ObjectType, targetObject.Name),
                                null,
                                false);
                        }
                        if (naviCmdInfo.operand1.Val == PSR_NUMBER_FOR_REGION)
                        {
                            //PSR Set Result
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_PSR20_IsAccessed,
                                new ErrorObjectInfo(targetObject.ID, 0, targetObject.ObjectType, targetObject.Name),
                                null,
                                false);
                        }

                    }
                    if (NaviCmdOperandType.PSR == naviCmdInfo.operand2.OperandType)
                    {
                        if (naviCmdInfo.operand2.Val == PSR_NUMBER_FOR_SK_1 ||
                            naviCmdInfo.operand2.Val == PSR_NUMBER_FOR_SK_2)
                        {
                            //PSR Set Result
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_PSR96_97_IsAccessed,
                                new ErrorObjectInfo(targetObject.ID, 0, targetObject.ObjectType, targetObject.Name),
                                null,
                                false);
                        }
                        if (naviCmdInfo.operand2.Val == PSR_NUMBER_FOR_REGION)
                        {
                            //PSR Set Result
                            SetErrInfoAndOutPutLog(AuthAppResultCode.VRFY_WARNING_PSR20_IsAccessed,
                                new ErrorObjectInfo(targetObject.ID, 0, targetObject.ObjectType, targetObject.Name),
                                null,
                                false);
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// 出力ログを切替える
        /// </summary>
        /// <param name="errCode"></param>
        /// <param name="errObj1"></param>
        /// <param name="errObj2"></param>
        /// <param name="isDispBdid"></param>
        private void SetErrInfoAndOutPutLog(AuthAppResultCode errCode, ErrorObjectInfo errObj1, ErrorObjectInfo errObj2, bool isDispBdid)
        {
            // The switch only picks the message and whether the finding counts as a warning. The
            // ErrorObjectInfo arguments then pick one of five log formats.
            string outPutMassage = null;
            bool isWorning = false;
            LogType type;

            switch (errCode)
            {
                // Warning codes log at Warning level and can set the result only while it still
                // reports success.
                case AuthAppResultCode.VRFY_WARNING_MOHasMultiplePlayLists:
                    outPutMassage = MessageResourceAccessor.GetMessage("MOHasMultiplePlayLists");
                    isWorning = true;
                    break;
                case AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO:
                    outPutMassage = MessageResourceAccessor.GetMessage("HDMVTitle_UnsetMO");
                    isWorning = true;
                    break;
                case AuthAppResultCode.VRFY_WARNING_BDJTitle_UnsetBDJO:
                    outPutMassage = MessageResourceAccessor.GetMessage("BDJTitle_UnsetBDJO");
                    isWorning = true;
                    break;
                case AuthAppResultCode.VRFY_WARNING_PSR20_IsAccessed:
                    outPutMassage = MessageResourceAccessor.GetMessage("PSR20_IsAccessed");
                    isWorning = true;
                    break;
                case AuthAppResultCode.VRFY_WARNING_PSR96_97_IsAccessed:
                    outPutMassage = MessageResourceAccessor.GetMessage("PSR96_97_IsAccessed");
                    isWorning = true;
                    break;
                case AuthAppResultCode.VRFY_WARNING_BDJApplicationMayAccessPSR20:
                    outPutMassage = MessageResourceAccessor.GetMessage("BDJApplicationMayAccessPSR20");
                    isWorning = true;
                    break;
                // From here down the codes are errors: when logged, they always update the
                // recorded result.
                case AuthAppResultCode.VRFY_TooManyNaviCommands:
                    outPutMassage = MessageResourceAccessor.GetMessage("TooManyNaviCommands");
                    break;
                case AuthAppResultCode.VRFY_PLMark_InvalidMarkType:
                    outPutMassage = MessageResourceAccessor.GetMessage("PLMark_InvalidMarkType");
                    break;
                case AuthAppResultCode.VRFY_MO_InMovieTitle_InvalidNaviCmd:
                    outPutMassage = MessageResourceAccessor.GetMessage("MO_InMovieTitle_InvalidNaviCmd");
                    break;
                case AuthAppResultCode.VRFY_PlayList_InvalidPlaybackType:
                    outPutMassage = MessageResourceAccessor.GetMessage("PlayList_InvalidPlaybackType");
                    break;
                case AuthAppResultCode.VRFY_BDPlusNaviCommandIsUsed:
                    outPutMassage = MessageResourceAccessor.GetMessage("BDPlusNaviCommandIsUsed");
                    break;
                case AuthAppResultCode.VRFY_MO_CalledByCallObject_InvalidNaviCmd:
                    outPutMassage = MessageResourceAccessor.GetMessage("MO_CalledByCallObject_InvalidNaviCmd");
                    break;
                case AuthAppResultCode.VRFY_MovieTitle_UnsetMO:
                    outPutMassage = MessageResourceAccessor.GetMessage("MovieTitle_UnsetMO");
                    break;
                case AuthAppResultCode.VRFY_BDJTitle_UnsetBDJO:
                    outPutMassage = MessageResourceAccessor.GetMessage("BDJTitle_UnsetBDJO");
                    break;
                case AuthAppResultCode.VRFY_BO_InvalidNaviCmd:
                    outPutMassage = MessageResourceAccessor.GetMessage("BO_InvalidNaviCmd");
                    break;
                case AuthAppResultCode.VRFY_BO_InvalidLinkCmd:
                    outPutMassage = MessageResourceAccessor.GetMessage("BO_InvalidLinkCmd");
                    break;
                case AuthAppResultCode.VRFY_InvalidCPSUnitNo:
                    outPutMassage = MessageResourceAccessor.GetMessage("InvalidCPSUnitNo");
                    break;
                // JAR and font findings share one message; the second logged object shows which
                // asset was virtual.
                case AuthAppResultCode.VRFY_Virtual_Jar:
                case AuthAppResultCode.VRFY_Virtual_Font:
                    outPutMassage = MessageResourceAccessor.GetMessage("UseVirtualAsset");
                    break;
                case AuthAppResultCode.VRFY_TooLargeBDJOFileSize:
                    outPutMassage = MessageResourceAccessor.GetMessage("TooLargeBDJOFileSize");
                    break;
                default:
                    // Codes without their own message fall back to UnexpectedError, including the
                    // generic Error used for a missing First Playback or Top Menu.
                    outPutMassage = MessageResourceAccessor.GetMessage("UnexpectedError");
                    break;
            }

            // If the resource lookup returned null, both logging and the result update are
            // skipped.
            if (outPutMassage != null)
            {
                type = LogType.Normal;
                if (isWorning)
                {
                    type = LogType.Warning;
                }

                // With no object, the result gets only the code and message, and the SpecError key
                // logs the message alone. An errObj2 passed alongside a null errObj1 is not used.
                if (null == errObj1)
                {
                    // Errors always update m_retCode, but warnings do so only while it still
                    // reports success. Once it does not, later warnings are logged without
                    // changing it.
                    if (false == isWorning || m_retCode.IsResultSuccess)
                    {
                        m_retCode.SetErrorInfo(errCode, outPutMassage);
                    }

                    LogCtrl.OutPutByKey(m_logWindowType,
                                        type,
                                        "SpecError",
                                        new Object[] { outPutMassage });
                }
                else if (null != errObj1 && null != errObj2)
                {
                    if (false == isWorning || m_retCode.IsResultSuccess)
                    {
                        // With two objects the result records only the first, which callers pass
                        // as the object at fault: the clip for CPS findings, the BDJO for JAR and
                        // font findings.
                        m_retCode.SetErrorInfo(errCode, errObj1.objID, errObj1.objType, outPutMassage);
                    }

                    if (isDispBdid)
                    {
                        // SpecError_BDIDs prints the message, then the name, ID and BDID of each
                        // object. SpecError_IDs in the else branch drops the BDIDs.
                        LogCtrl.OutPutByKey(m_logWindowType,
                                            type,
                                            "SpecError_BDIDs",
                                            new Object[] { outPutMassage,
                                                           errObj1.objName,
                                                           errObj1.objID,
                                                           errObj1.objBDID,
                                                           errObj2.objName,
                                                           errObj2.objID,
                                                           errObj2.objBDID});
                    }
                    else
                    {
                        LogCtrl.OutPutByKey(m_logWindowType,
                                            type,
                                            "SpecError_IDs",
                                            new Object[] { outPutMassage,
                                                           errObj1.objName,
                                                           errObj1.objID,
                                                           errObj2.objName,
                                                           errObj2.objID });
                    }
                }
                else
                {
                    // With one object the same recording rule applies, and the log uses
                    // SpecError_BDID or SpecError_ID depending on isDispBdid.
                    if (false == isWorning || m_retCode.IsResultSuccess)
                    {
                        m_retCode.SetErrorInfo(errCode, errObj1.objID, errObj1.objType, outPutMassage);
                    }

                    if (isDispBdid)
                    {
                        LogCtrl.OutPutByKey(m_logWindowType,
                                            type,
                                            "SpecError_BDID",
                                            new Object[] { outPutMassage,
                                                           errObj1.objName,
                                                           errObj1.objID,
                                                           errObj1.objBDID });
                    }
                    else
                    {
                        LogCtrl.OutPutByKey(m_logWindowType,
                                            type,
                                            "SpecError_ID",
                                            new Object[] { outPutMassage,
                                                           errObj1.objName,
                                                           errObj1.objID});
                    }
                }
            }
        }

        #endregion
    }
}
