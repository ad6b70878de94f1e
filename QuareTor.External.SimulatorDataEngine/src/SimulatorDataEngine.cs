/*
 * Builds AU map files for the simulator's stream assets and hands elementary-stream encoding to
 * SimulatorAssetEncoder. An instance keeps a project manager, a simulation asset and a progress
 * bar given at construction. The progress bar's cancel flag is polled inside every generation
 * loop. Each of the three map methods follows one pattern. It picks the streams whose map is
 * missing or must be redone. For each one it calls AuMapGenerator's start method for a step count,
 * drives the step method while advancing the progress bar, and writes the result to a path. A
 * failure or a cancel stops any further file from being started.
 */
using QuareTor.Objects.BD;
using System;
using System.Collections;
using QuareTor.UI.Log;
using QuareTor.Resource;
using QuareTor.Library.BD;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.External.SimulatorEncoder;
using QuareTor.External.SimulatorProgressBar;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.UI.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Library;
using QuareTor.Objects.Asset;
using QuareTor.Library.EncDec;

namespace QuareTor.External.SimulatorDataEngine
{
    public enum ModuleType
    {
        mux,                // BD-ROM Multiplexer         
        simulate,           // BD-ROM Simulator
        appCentor,          // AppCentor
    };

    /// <summary>
    /// Explicit numbers pin each mode to a fixed integer, with zero as the reserve mode, so
    /// conversions between this enum and int keep these values.
    /// </summary>
    public enum BDSM_INIT_MODE
    {
        BDSM_MODE_RESERVE = 0,
        BDSM_MODE_SCENARIO = 1,
        BDSM_MODE_STREAM = 2,
        BDSM_MODE_DATA = 3,
        BDSM_MODE_IG = 4,
        BDSM_MODE_PG = 5,
        BDSM_MODE_TEXTST = 6,
        BDSM_MODE_NAVICMD = 7,
    }

    /// <summary>
    /// Instance state is set once by the constructor and then only read. CreateAUMap and
    /// CreateAUMap_partialVideoAndAudio take their own manager, asset and progress-bar arguments,
    /// yet both still poll the stored progress bar for cancellation.
    /// </summary>
    public class SimulatorDataEngine
    {
        /// <summary>
        /// Passed to the encoder that Encode creates; CreateAUMap uses its prjMngr argument
        /// instead.
        /// </summary>
        protected ProjectMng m_pMngr = null;
        /// <summary>
        /// Read only by CreateOffsettedAUMap, for the BDMV folder under which the TEMPAUMAP map
        /// files are placed.
        /// </summary>
        protected SimulationAsset m_simAsset = null;
        /// <summary>
        /// Polled for IsCancel in every generation loop; CreateOffsettedAUMap also reports its step
        /// totals and progress through it.
        /// </summary>
        protected SimulatorProgressBar.SimulatorProgressBar m_progressBar = null;

        public SimulatorDataEngine(ProjectMng projectManager, SimulationAsset simAsset, SimulatorProgressBar.SimulatorProgressBar progressBar)
        {
            m_pMngr = projectManager;
            m_simAsset = simAsset;
            m_progressBar = progressBar;
        }

        /****************************************************************************/
        /// <summary>
        /// Encode
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="prevESAsset"></param>
        /// <param name="nextESAsset"></param>
        /// <param name="numberOfDoneTransaction"></param>
        /// <param name="numberOfTotalTransaction"></param>
        /// <returns></returns>
        /****************************************************************************/
        public AuthAppResult Encode(AbstractAsset asset, AbstractAsset prevESAsset, AbstractAsset nextESAsset, int numberOfDoneTransaction, int numberOfTotalTransaction)
        {
            // A new encoder is built on each call with the stored manager and progress bar, so no
            // encoder state carries over between assets; the neighbouring ES assets and the
            // transaction counters pass through unchanged.
            SimulatorAssetEncoder simulatorAssetEncoder = new SimulatorAssetEncoder(m_pMngr, m_progressBar);
            return simulatorAssetEncoder.Encode(asset, prevESAsset, nextESAsset, numberOfDoneTransaction, numberOfTotalTransaction);
        }

        #region AUMAPファイル生成
        /****************************************************************************/
        /// <summary>
        /// CreateAUMap
        /// </summary>
        /// <param name="prjMngr"></param>
        /// <param name="simAsset"></param>
        /// <param name="progressBar"></param>
        /// <param name="isDBUpdated"></param>
        /// <returns></returns>
        /****************************************************************************/
        /// AUMapファイル生成
        /// sltファイルに記載されている順番にAUMapファイルを生成する
        public AuthAppResult CreateAUMap(ProjectMng prjMngr, SimulationAsset simAsset, SimulatorProgressBar.SimulatorProgressBar progressBar, out bool isDBUpdated)
        {
            // The list is walked twice in the same index order: first to count the pending maps
            // for the "[n/total]" progress text, then to build them.
            SortedList streamAssetList = simAsset.GetStreamAssetList();
            int srccnt = 0;
            int count = 0;
            isDBUpdated = false;

            // 未生成数に加算
            for (int i = 0; i < streamAssetList.Count; i++)
            {
                // 一旦ファイル情報はstreamAssetをつかわずstreamAssetInf.asset使用
                SimulationAsset.StreamAssetInfStruct streamAssetInf = (SimulationAsset.StreamAssetInfStruct)streamAssetList.GetByIndex(i);
                // Virtual assets get no map file and are not counted.
                if (!((IAssetObject)streamAssetInf.asset).IsVirtual) // popArticle除外
                {
                    // A map is pending when its file is missing or the asset's created flag is
                    // clear, so a file already on disk is rebuilt if the flag is unset; the second
                    // loop repeats this exact test so the count matches.
                    if (!File.Exists(streamAssetInf.aumapFilePath) || !streamAssetInf.asset.IsCreatedAUMap)
                    {
                        srccnt++;
                    }
                }
            }

            // 生成処理
            for (int i = 0; i < streamAssetList.Count; i++)
            {
                // Cancel is checked before every entry, including entries that need no map. Maps
                // already written and assets already stored stay in place, and isDBUpdated keeps
                // whatever value it has reached.
                if (m_progressBar.IsCancel())
                {
                    // 全てキャンセルした場合
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfAumapFilesWasCanceled");
                    return new AuthAppResult(AuthAppResultCode.Cancel);
                }

                SimulationAsset.StreamAssetInfStruct streamAssetInf = (SimulationAsset.StreamAssetInfStruct)streamAssetList.GetByIndex(i);
                if (!((IAssetObject)streamAssetInf.asset).IsVirtual) 
                {
                    if (!File.Exists(streamAssetInf.aumapFilePath) || !streamAssetInf.asset.IsCreatedAUMap)
                    {
                        try
                        {
                            // count rises only for pending assets, so with three pending out of
                            // five entries the messages read [1/3], [2/3] and [3/3].
                            count++;

                            AuMapGenerator gen = new AuMapGenerator();

                            // アセットよりAUMap処理を開始する
                            int x = gen.ExecuteStart(streamAssetInf.asset, 0);
                            // With offset 0 the whole stream is mapped. A negative return means
                            // the source could not be opened; otherwise the value is the number of
                            // ExecuteNext steps and becomes the progress bar's total.
                            if (x < 0)
                            {
                                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateAumapFile", SimulationAsset.GetMUIFilePath(streamAssetInf.asset));
                                return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                            }
                            else
                            {
                                // ステータスバーでAUMap生成のプログレスバーを表示
                                string message = string.Format("Creating aumap files. [{0}/{1}]", count, srccnt);
                                
                                // Progress text and totals go to the progressBar argument, while
                                // cancellation is read from the stored field.
                                progressBar.SetNumberOfTotalTransaction(message, (uint)x);
                                // Each true return from ExecuteNext advances the bar by one step;
                                // false ends generation, and the map is then written.
                                while (gen.ExecuteNext())
                                {
                                    if (m_progressBar.IsCancel())
                                    {
                                        // 全てキャンセルした場合
                                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfAumapFilesWasCanceled");
                                        return new AuthAppResult(AuthAppResultCode.Cancel);
                                    }
                                    progressBar.UpdateProgressWappar();
                                }
                                // A false return from Writer ends the whole run with
                                // FILE_CANNOT_BE_OPEN, and the created flag for this asset is not
                                // set.
                                if (!gen.Writer(streamAssetInf.aumapFilePath))
                                {
                                    return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                                }
                            }
                        }
                        catch
                        {
                            // Any exception from generation or writing is logged with the asset
                            // name. The flag below is skipped, so the asset stays pending for the
                            // next call.
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "AumapFileCreateFailed", streamAssetInf.asset.Name);
                            return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                        }

                        // AUマップファイル作成済フラグを立てる
                        streamAssetInf.asset.IsCreatedAUMap = true;
                        // The asset is stored back to the project only after its file was written.
                        // isDBUpdated stays true even if a later asset fails or is canceled,
                        // because earlier assets were already stored.
                        prjMngr.SetAsset(streamAssetInf.asset);
                        isDBUpdated = true;
                    }
                }
            }

            // Also reached when nothing was pending, in which case isDBUpdated is still false.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /****************************************************************************/
        /// <summary>
        /// PartialVideoAndAudioAUMap
        ///   部分ストリームのうちAUMapが未生成のものを抽出し、AUMapを生成する
        /// </summary>
        /// <param name="simAsset"></param>
        /// <param name="progressBar"></param>
        /// <returns></returns>
        /****************************************************************************/
        public AuthAppResult CreateAUMap_partialVideoAndAudio(SimulationAsset simAsset, SimulatorProgressBar.SimulatorProgressBar progressBar)
        {
            // Entries are ClipStreamInfo objects. The first pass normalises their offsets and
            // keeps only those whose map file is missing; the second pass builds each kept map
            // starting from the clip's offset.
            ArrayList partial_list = simAsset.PartialAssetList;
            ArrayList partialAssetList = new ArrayList();

            #region [pallial aumap一覧の作成]

            ClipStreamInfo clip = null;
            AbstractAsset assetForPartialMap = null;
            for (int i = 0; i < partial_list.Count; i++)
            {
                clip = (ClipStreamInfo)partial_list[i];
                assetForPartialMap = (AbstractAsset)clip.StreamAsset;

                // Only video clips have their offset converted, using the asset's frame rate code;
                // other clips keep the stored offset.
                if (clip.StreamObjectType == ObjectType.Video)
                {
                    // 映像assetの場合、clip.Offsetを実際のPTSに変換してセットし直す
                    VideoAsset vid_ast = (VideoAsset)assetForPartialMap;
                    ulong actualPTS = ExternalAdjustTimeLib.ConvertActualPTS(clip.TimeInf.Offset, vid_ast.FrameRateCode);
                    clip.SetOffset(actualPTS);
                }

                // Every clip gets this value, after any video conversion, whether or not its map
                // is rebuilt.
                clip.SimulatorExtension = clip.TimeInf.Offset;
                // The map path replaces the last four characters of the stream path, so x\clip.abc
                // becomes x\clip.aumap.
                string auMapFilePath = assetForPartialMap.FilePath.Substring(0, assetForPartialMap.FilePath.Length - 4) + ".aumap";
                // Only the file's existence is tested here, not the IsCreatedAUMap flag used by
                // CreateAUMap.
                if (!File.Exists(auMapFilePath)) // なければ一連の生成処理対象に残す
                {
                    partialAssetList.Add(clip);
                }
                else // あれば作成済みとしてリストから除外する
                {
                    // update時に行ったoffset記録の書き換えを戻す
                    SimulationAsset.ResetOffsetInfOfPartialMUI(clip);
                }
            }

            #endregion

            #region [未生成のAUマップファイル作成]

            // loopCount is also the total shown in each "[n/total]" message.
            int loopCount = partialAssetList.Count;
            int count = 0;
            for (int i = 0; i < loopCount; i++)
            {
                if (m_progressBar.IsCancel())
                {
                    // 全てキャンセルした場合
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfPartialAumapFilesWasCanceled");
                    return new AuthAppResult(AuthAppResultCode.Cancel);
                }

                ClipStreamInfo clipInfo = (ClipStreamInfo)partialAssetList[i];
                AbstractAsset asset = (AbstractAsset)clipInfo.StreamAsset;
                string auMapFilePath = asset.FilePath.Substring(0, asset.FilePath.Length - 4) + ".aumap";
                try
                {
                    count++;

                    AuMapGenerator gen = new AuMapGenerator();

                    // アセットよりAUMap処理を開始する
                    int x = gen.ExecuteStart(asset, clipInfo.TimeInf.Offset);
                    // Generation starts at the clip's offset rather than 0, so the map begins at
                    // that point in the stream; a negative return still means the file could not
                    // be opened.
                    if (x < 0)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateAumapFile", SimulationAsset.GetMUIFilePath(asset));
                        return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                    }
                    else
                    {
                        // ステータスバーでAUMap生成のプログレスバーを表示
                        string message = string.Format("Creating aumap files of partial ES. [{0}/{1}]", count, loopCount);
                        progressBar.SetNumberOfTotalTransaction(message, (uint)x);
                        while (gen.ExecuteNext())
                        {
                            if (m_progressBar.IsCancel())
                            {
                                // 全てキャンセルした場合
                                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfPartialAumapFilesWasCanceled");
                                return new AuthAppResult(AuthAppResultCode.Cancel);
                            }
                            progressBar.UpdateProgressWappar();
                        }
                        if (!gen.Writer(auMapFilePath))
                        {
                            return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                        }
                    }
                }
                catch
                {
                    // An exception ends the run; for this clip the offset record is not reset and
                    // the asset's created flag is not set.
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "PartialAumapFileCreateFailed", asset.Name);
                    return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                }

                // AUマップファイル作成済フラグを立てる
                asset.IsCreatedAUMap = true;
                // update時に行ったoffset記録の書き換えを戻す
                SimulationAsset.ResetOffsetInfOfPartialMUI(clipInfo);
            }

            #endregion

            // Unlike CreateAUMap, no SetAsset call is made, so the created flag is set only on the
            // asset objects in memory.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /****************************************************************************/
        /// <summary>
        /// OffsettedAUMap
        ///   Esごとに格納しているオフセット情報を元に部分ビデオ/オーディオのAUMapを生成する
        /// </summary>
        /// <param name="esGroup"></param>
        /// <returns></returns>
        /****************************************************************************/
        public AuthAppResult CreateOffsettedAUMap(CEsGroup esGroup)
        {
            // rsl is returned after the build loop. Cancels and write failures set its code and
            // break out of the loop, while an exception returns a new result instead.
            AuthAppResult rsl = new AuthAppResult(AuthAppResultCode.Success);

            // All three lists use the same keys, the TEMPAUMAP save path of each ES. Because the
            // keys sort the same way in each list, entry i of every list belongs to the same ES,
            // and the build loop reads all three with one index.
            SortedList partialAssetList = new SortedList();
            SortedList pstList = new SortedList();
            SortedList clipInfoList = new SortedList();
            // Walks every clip, every STC sequence in that clip and every ES in each sequence; an
            // ES without a file path is skipped.
            for (int si = 0; si < esGroup.GetMaxClip(); si++)
            {
                CEsGroupInfo grpInfo = esGroup.GetEsGroupInfo(si);

                for (int sti = 0; sti < grpInfo.GetSTCSequenceNumber(); sti++)
                {
                    CSeqGroup grpSub = grpInfo.GetSeqGroup(sti);
                    for (int seti = 0; seti < grpSub.GetEsInfoNumber(); seti++)
                    {
                        CEsInfo info = grpSub.GetEsInfo(seti);
                        if (info.GetEsFilePath() == null) { continue; } // スキップ対象

                        ClipStreamInfo.StreamTimeInf tf = info.ClipTimeInf;
                        bool hasOffsetToBeProcessed = false;
                        AbstractAsset mainAsset = info.Asset;
                        if (mainAsset.CodingType == CodingType.InteractiveGraphics || mainAsset.CodingType == CodingType.PresentionGraphics)
                        {
                            #region オフセット記録有無判定：グラフィックスストリーム(IG/PG)

                            // Graphics need a new map when the asset is adjusted, when it has an
                            // offset from the video, or when the main video has an offset or a
                            // start time different from the stream's.
                            if (SimulationAsset.GraphicAssetExtension.IsAdjusted(mainAsset)) { hasOffsetToBeProcessed = true; }
                            else if (tf.OffsetFromVideo != 0) { hasOffsetToBeProcessed = true; }
                            else if (info.MainVideoOffset != 0 || info.MainVideoStartTime != tf.StartTime) { hasOffsetToBeProcessed = true; }

                            #endregion
                        }
                        else if (mainAsset.CodingType == CodingType.Audio_Wave || mainAsset.CodingType == CodingType.Audio_DolbyLossless || mainAsset.CodingType == CodingType.Audio_DTS)
                        {
                            #region オフセット記録有無判定：オーディオストリーム(LPCM/MLP/DTS)

                            // Audio needs one when it has an offset or when its duration differs
                            // from end minus start; for example start 0, end 900000 and duration
                            // 450000 would trigger a rebuild.
                            if (tf.Offset != 0 || tf.Duration != (tf.EndTime - tf.StartTime)) { hasOffsetToBeProcessed = true; }

                            #endregion
                        }
                        else
                        {
                            #region オフセット記録有無判定：ビデオストリーム

                            // Every other coding type is handled as video. Any offset, a duration
                            // mismatch, a main video offset, or a main video start later than the
                            // stream start triggers a rebuild.
                            if (tf.OffsetFromVideo != 0 || tf.Offset != 0 || tf.Duration != (tf.EndTime - tf.StartTime)) { hasOffsetToBeProcessed = true; }
                            else if (info.MainVideoOffset != 0 || info.MainVideoStartTime > tf.StartTime) { hasOffsetToBeProcessed = true; }

                            // 調整済みの場合も再作成対象とする
                            if (mainAsset.CodingType == CodingType.Video_VC1 && hasOffsetToBeProcessed == false && SimulationAsset.GraphicAssetExtension.IsAdjusted(mainAsset))
                            {
                                // VC-1 video marked as adjusted is rebuilt even when none of the
                                // offset tests above fired.
                                hasOffsetToBeProcessed = true;
                            }

                            #endregion
                        }

                        // オフセット記録有の場合は当該AUMapを再作成する
                        if (hasOffsetToBeProcessed)
                        {
                            // Only the file name of the current extended MUI path is kept, and the
                            // map is redirected into TEMPAUMAP under the BDMV folder.
                            string currAUMapFilePath = info.GetMuiExFilePath();

                            string origAUMapFileName = Path.GetFileName(currAUMapFilePath);
                            string currAUMap_pathOrigin = m_simAsset.BDMVPath + @"\TEMPAUMAP\" + origAUMapFileName;
                            string currAUMap_pathForSave = m_simAsset.BDMVPath + @"\TEMPAUMAP\" + origAUMapFileName;
                            // SortedList.Add throws on a duplicate key, so when two ES share a
                            // file name a numbered suffix keeps the keys unique: a second
                            // ...\TEMPAUMAP\f becomes ...\TEMPAUMAP\f(1), and a third becomes
                            // ...\TEMPAUMAP\f(2).
                            if (partialAssetList.Contains(currAUMap_pathForSave))
                            {
                                int i = 0;
                                do
                                {
                                    currAUMap_pathForSave = string.Format("{0}({1})", currAUMap_pathOrigin, i + 1);
                                    i++;
                                } while (partialAssetList.Contains(currAUMap_pathForSave));
                            }
                            info.SetMuiExFilePath(currAUMap_pathForSave); // オフセット有を記録するキー値をここに格納する
                            partialAssetList.Add(currAUMap_pathForSave, info);

                            // Application type 4 takes the main path's presentation start time
                            // from the clip extension; every other type uses the sequence's own
                            // PST.
                            if (grpInfo.GetApplicationType() == 4)
                            {
                                pstList.Add(currAUMap_pathForSave, grpSub.GetClipExtension().mainPathPresentationStartTime);
                            }
                            else
                            {
                                pstList.Add(currAUMap_pathForSave, grpSub.GetPST());
                            }

                            clipInfoList.Add(currAUMap_pathForSave, grpSub.GetClipInfo());
                        }
                    }
                }
            }

            #region [オフセットを記録している値に修正する]

            // Entries are processed in sorted key order, not in the order the walk above found
            // them.
            int loopCount = partialAssetList.Count;
            int count = 0;
            for (int i = 0; i < loopCount; i++)
            {
                if (m_progressBar.IsCancel())
                {
                    // 全てキャンセルした場合
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfPartialAumapFilesWasCanceled");
                    rsl.Code = AuthAppResultCode.Cancel;
                    break;
                }

                CEsInfo info = (CEsInfo)partialAssetList.GetByIndex(i);
                uint pst = (uint)pstList.GetByIndex(i);
                ClipInfo cInf = (ClipInfo)clipInfoList.GetByIndex(i);

                try
                {
                    count++;

                    AuMapGenerator gen = new AuMapGenerator();

                    #region [アセットをoffset(時刻移動)して再作成、再書き込みを行う]

                    // The offset variant rebuilds from the clip info, the ES, its source MUI path
                    // and the presentation start time. A negative return means failure; otherwise
                    // the value is the step count.
                    int x = gen.ExecuteStart_forOffset(cInf, info, GetMUIFilePath(info), pst);
                    if (x < 0)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateAumapFile", GetMUIFilePath(info));
                        rsl.Code = AuthAppResultCode.FILE_CANNOT_BE_OPEN;
                        break;
                    }
                    else
                    {
                        // ステータスバーでAUMap生成のプログレスバーを表示
                        string message = string.Format("Creating partial aumap files. [{0}/{1}]", count, partialAssetList.Count);
                        // Unlike the other two map methods, progress here goes through the stored
                        // progress bar.
                        m_progressBar.SetNumberOfTotalTransaction(message, (uint)x);
                        while (gen.ExecuteNext_forOffset())
                        {
                            if (m_progressBar.IsCancel())
                            {
                                // 全てキャンセルした場合
                                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "MakingOfPartialAumapFilesWasCanceled");
                                rsl.Code = AuthAppResultCode.Cancel;
                                break;
                            }
                            m_progressBar.UpdateProgressWappar();
                        }
                        // The map is written to the unique TEMPAUMAP path stored in the ES info
                        // during the walk, not to its original location.
                        if (!gen.Writer(info.GetMuiExFilePath()))
                        {
                            rsl.Code = AuthAppResultCode.FILE_CANNOT_BE_OPEN;
                            break;
                        }
                    }
                    #endregion
                }
                catch
                {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "PartialAumapFileCreateFailed", info.Asset.Name);
                    return new AuthAppResult(AuthAppResultCode.FILE_CANNOT_BE_OPEN);
                }
            }

            #endregion

            // Stays Success when no ES needed an offset map.
            return rsl;
        }

        // esInfoのパス情報は常にMUI
        private string GetMUIFilePath(CEsInfo esInfo)
        {
            string muiPath = null;

            string path = esInfo.GetEsFilePath();
            // The stream type from the ES coding info decides which naming rule applies.
            StreamCodingType codec = (StreamCodingType)esInfo.GetEsCodingInfo().GetStreamType();
            // These three audio types keep their full path and gain ".mui", so a.wav gives
            // a.wav.mui; other types have their last four characters replaced, so v.abc gives
            // v.mui.
            if ((codec == StreamCodingType.DolbyLosslessAudio) || (codec == StreamCodingType.DTSAudio) || (codec == StreamCodingType.LPCMAudio))
            {
                muiPath = path + ".mui";
            }
            else
            {
                muiPath = path.Substring(0, path.Length - 4) + ".mui";
            }

            return muiPath;
        }

        #endregion
    }
}
