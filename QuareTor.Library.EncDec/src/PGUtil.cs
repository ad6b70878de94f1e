/*
 * Builds and decodes the segments of presentation-graphics display sets, and works out their
 * timing and window layout. PGSegmentManager keeps a per-display-set state for the composition,
 * window, palette, object and end segments. SetSegmentConstruction registers the palette and
 * objects with the ODS and PDS managers, derives PTS/DTS through SetPTSDTS and GetDecodeDuration,
 * and then records the set in PGValidDisplaySetManager, which allows at most 8 sets valid at once.
 * DecodeSegment runs a stage machine over incoming segments. EpochWindow merges window rectangles
 * so that merging alone never keeps more than two. The ODS, PDS and valid-set managers are
 * dereferenced directly, so they are assigned through their properties before construction or
 * decoding.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using QuareTor.Objects.Asset;
using QuareTor.Library.ODS;
using System.Collections.Generic;
using System.Linq;

using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;
using QuareTor.UI.Log;


namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// PG用 SegmentManager クラス
    /// </summary>
    public class PGSegmentManager : SegmentManager
    {
        /// <summary>
        /// One blank display set, built in the constructor and reused each time
        /// SetSegmentConstruction_Brank runs. That method also overwrites its PaletteIDRef.
        /// </summary>
        private PGDisplaySet m_brankPCS = null;
        /// <summary>
        /// Filled through a ref argument by Segment_PCS.Decode. While it is true, WDS, PDS and ODS
        /// segments are answered with success and are not decoded.
        /// </summary>
        private bool m_isBrankDisplaySet = false;
        private ODSManager_PG m_odsManager = null;
        private PDSManager_PG m_pdsManager = null;

        /// <summary>
        /// Counts epochs seen by DecodeSegment. It grows on every EpochStart, but on an
        /// AcquisitionPoint only while still 0, so a stream that opens at an acquisition point
        /// counts it as epoch 1. The WDS branch tests for that value 1.
        /// </summary>
        private ulong m_epochCount = 0;
        /// <summary>
        /// Shared with the caller through the write-only property. It receives every constructed
        /// display set and any blank set built mid-epoch.
        /// </summary>
        private PGValidDisplaySetManager m_validDisplaySetmanager = null;

        public PGSegmentManager(VideoFrameRate frameRate
            , AssetFactory assetFactory
            ,  string esFileName)
            : base(CodingType.PresentionGraphics, frameRate, assetFactory, esFileName)
        {
            m_brankPCS = new PGDisplaySet(0, null , EpochFlag.NormalCase , null  );

            // The composition segment wrapper. Its Asset is the current PGDisplaySet, which the
            // PCS property reads and writes.
            m_cs = new Segment_PCS(this);
        }

        public void Dispose()
        {
            base.Dispose();

            m_brankPCS = null;

            m_cs = null;
        }

        public PGValidDisplaySetManager ValidDisplaySetManager
        {
            set
            {
                m_validDisplaySetmanager = value;
            }
        }

        public PGDisplaySet BrankDisplaySet
        {
            get
            {
                return m_brankPCS;
            }
        }

        /// <summary>
        /// On a new epoch the window count and window definitions are cleared before the base
        /// reset. After that, the epoch "used" flags of the ODS manager are reset, so m_odsManager
        /// must already be assigned.
        /// </summary>
        override public void Initialyze(bool isNewEpoch)
        {

            if (isNewEpoch)
            {
                m_numberOfWDS = 0;

                m_wds.Initialyze();
            }

            base.Initialyze(isNewEpoch);

            m_odsManager.ResetEpochODSListUsedFlag();
        }

        public ODSManager_PG  ODSManager
        {
            get{
                return m_odsManager;
            }
            // Keeps a typed copy for this class's own calls and also hands the same manager to the
            // base class, so both layers work on one instance.
            set
            {
                m_odsManager = (ODSManager_PG)value;
                base.ODSManager = value;
            }
        }

        public PDSManager_PG PDSManager
        {
            get
            {
                return m_pdsManager;
            }
            // Same pattern as ODSManager: a typed field here and the same instance in the base
            // class.
            set
            {
                m_pdsManager = value;
                base.PDSManager = value;
            }
        }

        /// <summary>
        /// Reads through m_cs.Asset, so this reflects whatever set SetSegmentConstruction or
        /// SetSegmentConstruction_Brank last assigned.
        /// </summary>
        public PGDisplaySet PCS
        {
            get
            {
                return (PGDisplaySet)m_cs.Asset;
            }
            set
            {
                m_cs.Asset = value;
            }
        }


        public bool IsBlankDisplaySet
        {
            get { return m_isBrankDisplaySet; }
        }

        /// <summary>
        /// Window から Window Id を取得する
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        public byte GetWindowID(Window window)
        {
            return m_wds.GetWindowID(window);
        }

        /// <summary>
        /// Window Idから Window を取得する
        /// </summary>
        /// <param name="window_id"></param>
        /// <returns></returns>
        public Window GetWindow(byte window_id)
        {
            return m_wds.GetWindow(window_id);
        }

        /// <summary>
        /// Reuses the window already stored under window_id. Otherwise it creates one through the
        /// asset factory, registers it under that id and names it with a 1-based number, so id 0
        /// becomes "Window#1". Only a factory failure is returned as a failure.
        /// </summary>
        override public AuthAppResult AddWindow(byte window_id, ref Window window)
        {
            AuthAppResult result = null;

            window = m_wds.GetWindow(window_id);
            if (window == null)
            {

                if (!(result = m_assetFactory.NewWindow(ref window)).IsResultSuccess)
                {
                    return result;
                }

                m_wds.AddWindow(window, window_id);

                window.Name = string.Format("Window#{0}", window_id + 1);
            }


            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Clears the window definitions only; m_numberOfWDS keeps its value.
        /// </summary>
        public void ResetWindow()
        {
            m_wds.Initialyze();
        }


        /// <summary>
        /// Steps run in a fixed order. Initialise, assign PCS, register the palette and objects,
        /// set omit information, then timing, then version numbers, then the valid-set check.
        /// Timing must follow registration because the decode duration reads the registered
        /// objects' relative PTS and omit flags. With isOnlyCheck set, the composition-number
        /// increment, version numbers and buffer check are skipped, but the set is still recorded
        /// in the valid-set manager.
        /// </summary>
        override public AuthAppResult SetSegmentConstruction(bool isOnlyCheck,
            bool isNewEpoch,
            uint totalDisplaySetCount,
            IGPGDisplaySet displaySet,
            IGPGDisplaySet displaySet_prev,
            IGPGEpoch epoch)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            PGDisplaySet pcs = (PGDisplaySet)displaySet;

            PGEpoch pgEpoch = (PGEpoch)epoch;

            int reservedID = 0;

            // Runs before the new PCS is assigned, so epoch state is reset first and then refilled
            // from this display set.
            Initialyze(isNewEpoch);

            this.PCS = pcs;

            ((Segment_PCS)GetCS()).PaletteUpdateFlag
                            = pcs.PaletteUpdateFlag;

            // The composition number is never raised for the first display set (count 0) or in
            // check-only mode. Otherwise it rises on a palette update or when
            // IsNeedIncrementCompositionNumber asks for it.
            if (totalDisplaySetCount != 0)
            {
                if (!isOnlyCheck)
                {
                    if (pcs.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate  ||
                        IsNeedIncrementCompositionNumber(displaySet, displaySet_prev))
                    {
                        // No.281我々は、合成 Numver をノーマルケースで１増やす。
                        AddCompositionNumber();
                    }
                }
            }

            // A normal-case palette-only update carries no window definition. A WDS count of 0
            // makes SetPTSDTS skip window timing and keeps END from falling back to the WDS time.
            if (displaySet.EpochFlag == EpochFlag.NormalCase && 
                pcs.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
            {
                m_numberOfWDS = 0;
            }
            else
            {
                // Epoch_Start か Acquisition_Point かを判断
                if (isNewEpoch || displaySet.EpochFlag == EpochFlag.AcquisitionPoint)
                {
                    // Epoch windows are copied into the window definition by index, so window i of
                    // the epoch becomes entry i.
                    for (int i = 0; i < pgEpoch.Windows.Count ; i++)
                    {
                        Window window = (Window)pgEpoch.Windows[i];

                        m_wds[i] = window;
                    }
                }

                m_numberOfWDS = 1; // No.514
            }

            // A missing palette stops construction with PaletteNotSpecified before any object is
            // registered.
            if (pcs.PaletteRef != null)
            {
                m_pdsManager.RegistPDS( pcs.PaletteRef
                                      , pcs.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate ? true : false);
            }
            else
            {
                LogCtrl.OutPutByKey(LogWindowType.Result
                                    , LogType.Error
                                    , "TheReferencePaletteHasNotBeenSetUpToDisplaySet");

                return new AuthAppResult(AuthAppResultCode.PaletteNotSpecified); // パレットが設定されていない
            }

            m_odsManager.Initialyze2();

            m_odsManager.Initialyze_CompositionObjectInf();

            // Each composition object is registered with its index in the composition. reservedID
            // stays 0 for every call.
            for (int ObjectIdOfComposition = 0; 
                 ObjectIdOfComposition < pcs.CompositionObject.Count;
                 ObjectIdOfComposition++)
            {
                CompositionObject compositionObject 
                    = (CompositionObject)pcs.CompositionObject[ObjectIdOfComposition];

                if (!(result = m_odsManager.RegistODS( compositionObject.ObjectRef
                                                     , ObjectIdOfComposition
                                                     , reservedID ) ).IsResultSuccess)
                {
                    return result;
                }

            }

            // Omit information depends on the epoch flag. It must be set here because SetPTSDTS
            // and GetWait read each segment's CanOmitt.
            m_odsManager.SetOmittInf((Segment_PCS)GetCS(), displaySet.EpochFlag);

            m_pdsManager.SetOmittInf((Segment_PCS)GetCS(), displaySet.EpochFlag);

            // The page start time is snapped to a PTS through the video frame grid, and that value
            // becomes the composition PTS.
            ulong pts = m_videoFrameGrid.GetPTS(pcs.Page.StartTime);

            // DisplaySet 内の ODS PDS Segmentの構成を決めた後で PCSを構成する
            if (!(result = SetPTSDTS(pts)).IsResultSuccess)
            {
                return result;
            }

            if (!isOnlyCheck)
            {
                // PDS Version Number を設定する
                if (!(result = m_pdsManager.SetIDAndVersionNumber((Segment_PCS)GetCS(), displaySet.EpochFlag)).IsResultSuccess)
                {
                    return result;
                }

                    // ODS Version Number を設定する
                if (!(result = m_odsManager.SetIDAndVersionNumber((Segment_PCS)GetCS(), displaySet.EpochFlag)).IsResultSuccess)
                {
                    return result;
                }

                // Decoded Object Buffer Size のチェック
                if (!(result = m_odsManager.CheckDecodedObjectBufferSize()).IsResultSuccess)
                {
                    return result;
                }
            }

            int numberOfValidDisplaySets = 0;

            // Records this composition in the sliding list of valid sets. It fails with
            // MaxNumberOfValidPCSError when 8 stored sets are already valid at its DTS.
            if (!(result = m_validDisplaySetmanager
                .SetDisplaySet((Segment_PCS)GetCS(), ref numberOfValidDisplaySets)).IsResultSuccess)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// A stage machine. PCS is accepted only after END, then comes an optional WDS, PDS
        /// segments, ODS segments and END. The result starts as Error, so a segment out of order
        /// returns Error and leaves the stage unchanged, for example a WDS while the stage is END,
        /// or two ENDs in a row. TRM always succeeds, and unknown types are logged and return
        /// Error.
        /// </summary>
        override public AuthAppResult DecodeSegment(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong esFileOffset)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            switch (muiItem.segment_type)
            {
                case ESSegmentType.PCS:
                    if (m_stage == Stage.END) // END でないと受け取ってはいけない
                    {
                        // PDS Assetを新しい PCSに対応させる
                        m_pdsManager.Initialyze();

                        // Cleared before decoding so a previous blank set cannot leak into this
                        // one. Decode sets it again if needed.
                        m_isBrankDisplaySet = false;

                       result = ((Segment_PCS)m_cs).Decode(muiItem, dataBuff, ref m_isBrankDisplaySet);

                       m_stage = Stage.CS;

                       // Raised after decoding because CompositionState is read from the freshly
                       // decoded composition.
                       if (this.CompositionState == EpochFlag.EpochStart ||
                           (this.CompositionState == EpochFlag.AcquisitionPoint && m_epochCount == 0))
                       {
                           m_epochCount++;
                       }
                    }
                    break;
                case ESSegmentType.WDS:
                    if (m_stage == Stage.CS)
                    {
                        // ブランク DisplaySet の処理中ならwindow をリセットしていはいけない。

                        if (!m_isBrankDisplaySet )
                        {
                            // WDSはエポックの最初の１回しか処理しない。
                            if (this.CompositionState == EpochFlag.EpochStart ||
                                (this.CompositionState == EpochFlag.AcquisitionPoint && m_epochCount == 1))
                            {
                                // Only this path moves the stage to WDS. A skipped WDS leaves the
                                // stage at CS, which the PDS and ODS branches also accept.
                                result = m_wds.Decode(muiItem, dataBuff, 0);

                                m_stage = Stage.WDS;
                            }
                            else
                            {
                                result.Code = AuthAppResultCode.Success;
                            }
                        }
                        else
                        {
                            // ブランクdisplay Setの処理中の場合はスルーする
                            result.Code = AuthAppResultCode.Success;
                        }
                    }
                    break;
                case ESSegmentType.PDS:
                    // A PDS may follow CS, WDS or another PDS but not an ODS. That enforces
                    // palettes before objects.
                    if (m_stage == Stage.CS || m_stage == Stage.WDS || m_stage == Stage.PDS)
                    {
                        // ブランク DisplaySet の処理中ならセグメントをリセットしていはいけない。
                        if (!m_isBrankDisplaySet)
                        {
                            // The stage advances only when the segment is really decoded. Inside a
                            // blank set it stays where it was.
                            result = m_pdsManager.DecodePDS(muiItem, dataBuff);

                            m_stage = Stage.PDS;
                        }
                        else
                        {
                            // ブランクdisplay Setの処理中の場合はスルーする
                            result.Code = AuthAppResultCode.Success;
                        }
                    }
                    break;
                case ESSegmentType.ODS:
                    // An ODS is accepted after any earlier stage, including another ODS, so
                    // several objects can arrive in a row.
                    if (m_stage == Stage.CS || m_stage == Stage.WDS || m_stage == Stage.PDS  || m_stage == Stage.ODS)
                    {
                        // ブランク DisplaySet の処理中ならセグメントをリセットしていはいけない。
                        if (!m_isBrankDisplaySet)
                        {
                            result = m_odsManager.DecodeODS(muiItem, dataBuff, esFileOffset);

                            m_stage = Stage.ODS;
                        }
                        else
                        {
                            // ブランクdisplay Setの処理中の場合はスルーする
                            result.Code = AuthAppResultCode.Success;
                        }

                    }
                    break;
                case ESSegmentType.END:
                    if (m_stage != Stage.END)
                    {
                        // END takes its timestamps from the multiplex item and closes the set,
                        // allowing the next PCS.
                        m_end.PTS = muiItem.PTS;
                        m_end.DTS = muiItem.DTS;

                        m_stage = Stage.END;

                        result.Code = AuthAppResultCode.Success;
                    }
                    break;
                case ESSegmentType.TRM:
                    result.Code = AuthAppResultCode.Success;
                    break;
                default:
                    LogCtrl.OutPutByKey(LogWindowType.Result
                                        , LogType.Error
                                        , "UnknownSegmentTypeWasFound");
                    break;

            }
            return result;
        }

        /// <summary>
        /// PTS、DTSを求める
        /// </summary>
        /// <param name="pts_pcs"></param>
        public AuthAppResult SetPTSDTS(ulong pts_pcs)
        {
            Segment_ODS lastOds = null;
            Segment_PDS lastPds = null;

            // Must run before GetDecodeDuration, because GetWait compares the still-relative ODS
            // PTS values with the running duration.
            m_odsManager.SetODSRelativePTS();

            // 処理時間を求める
            ulong decodeDuration = GetDecodeDuration();

            // Both values are unsigned, so without this check pts_pcs - decodeDuration would wrap
            // to a huge DTS instead of failing.
            if (decodeDuration > pts_pcs)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result
                    , LogType.Error
                    , "PTS_PCS_IsTooSmal"
                    , EncDecCommon.GetStringTimeCode(decodeDuration, m_frameRate ));

                return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);

            }

            m_cs.PTS = pts_pcs;
            m_cs.DTS = pts_pcs - decodeDuration;

            if (m_numberOfWDS > 0)
            {
                m_wds.PTS = m_cs.PTS
                            - m_wds.GetDecodeDuration(null);

                m_wds.DTS = m_cs.DTS;

                if (m_wds.DTS == m_wds.PTS)
                {
                    // wdsの PTS と DTS が同じだとMUXのPTSDTS Checkerに引っかかるので デコードのラグ　を少し取る
                    m_wds.PTS += 1;
                }

            }

            // PDS の設定( timestampは必要)
            for (int i = 0; i < NumberOfPDS; i++)
            {
                Segment_PDS pds = m_pdsManager.GetPDS(i);

                // Option Segment で IsResumption = false なら出力しない
                if (!pds.CanOmitt || ((Segment_PCS)GetCS()).CompositionState != EpochFlag.NormalCase)
                {
                    pds.PTS = m_cs.DTS;
                    pds.DTS = m_cs.DTS;

                    lastPds = pds;

                }
            }

            // ODS の設定
            for (int i = 0; i < NumberOfODS; i++)
            {
                Segment_ODS ods = m_odsManager.GetODSByIdx(i);

                // 配信対象でない ODSは無視
                if (ods.Used)
                {
                    // Option Segment で IsResumption = false なら出力しない
                    if (!ods.CanOmitt || ((Segment_PCS)GetCS()).CompositionState != EpochFlag.NormalCase)
                    {
                        // 時間　オフセットを加味
                        ods.PTS += m_cs.DTS;
                        // ODS PTS/DTS hold times relative to the composition DTS at this point,
                        // and adding it makes them absolute.
                        ods.DTS += m_cs.DTS;

                        // END PTS / DTS=ODSのPTSとなる様に！
                        lastOds = ods;
                    }
                }
            }

            //CS / ODS
            //CS / PDS
            //CS / WDS
            if (lastOds != null)
            {
                m_end.PTS = lastOds.PTS;
                // Both END fields take the ODS PTS, so END's PTS and DTS are equal.
                m_end.DTS = lastOds.PTS;
            }
            else if (lastPds != null)
            {
                m_end.PTS = lastPds.PTS;
                m_end.DTS = lastPds.PTS;
            }
            else if (m_numberOfWDS > 0)
            {
                m_end.PTS = m_wds.DTS;
                m_end.DTS = m_wds.DTS;
            }
            else
            {
                m_end.PTS = m_cs.DTS;
                m_end.DTS = m_cs.DTS;
            }



            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// PGH の DisplaySetのブランクディスプレイセットを作成する
        /// </summary>
        /// <param name="pts_pcs"></param>
        /// <param name="inTheMiddleOfEpoch"></param>
        /// <param name="palette_id_ref"></param>
        public AuthAppResult SetSegmentConstruction_Brank(ulong pts_pcs, bool inTheMiddleOfEpoch, byte palette_id_ref)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // のエピック 中間点の場合は カウントを増やす
            AddCompositionNumber();

            PCS = m_brankPCS;

            // pcsにパレット更新無しを明示しておく
            ((Segment_PCS)GetCS()).PaletteUpdateFlag = PaletteUpdateFlagType.NonPaletteUpdate;

            m_numberOfWDS = 1;

            // PDS Version は tsMuxで増やすのでここでインクリメントしてはいけない
            // PDSの空のフラグを立ててTSMUXにPDSのサイズが0であることを知らせる
            // 特にPCSの最初で処理されたPDSは、パレットアップデートのフラグは無意味
            m_pdsManager.ForceEmpty = true;
            m_odsManager.ForceEmpty = true;

            SetPTSDTS_Brank(pts_pcs);

            m_stage = Stage.CS;

            // 全SYNC　中に Brankが入ってもよいの中間点のみ　DISPLAY_SET_QUEUEに入れてφ(・ω・ )
            if (inTheMiddleOfEpoch)
            {

                int numberOfValidDisplaySets = 0;

                if (!(result = m_validDisplaySetmanager.SetDisplaySet((Segment_PCS)GetCS(), ref numberOfValidDisplaySets)).IsResultSuccess)
                {
                    return result;
                }
            }

            // パレット ID を合わせて上げる
            ((Segment_PCS)GetCS()).PaletteIDRef = palette_id_ref;
            m_brankPCS.PaletteIDRef = palette_id_ref;

            return result;
        }

        /// <summary>
        /// PTS、DTSを求める
        /// </summary>
        /// <param name="pts_pcs"></param>
        private void SetPTSDTS_Brank(ulong pts_pcs)
        {
            // ブランクのところは親のディスプレイセット
            // ODSは不要

            m_cs.PTS = pts_pcs;
            m_cs.DTS = m_cs.PTS - GetDecodeDuration();

            m_wds.PTS = m_cs.PTS - m_wds.GetDecodeDuration(null);
            m_wds.DTS = m_cs.DTS;

            // Here the DTS moves instead of the PTS. Example: CS PTS 9000 and decode duration 500
            // give CS DTS 8500. A window duration of 500 gives WDS PTS 8500, so the WDS DTS
            // becomes 8501 and END is set to 8501.
            if (m_wds.DTS == m_wds.PTS)
            {
                // wdsの PTS と DTS が同じだとMUXのPTSDTS Checkerに引っかかるので デコードのラグ　を少し取る
                m_wds.DTS += 1;

                m_end.PTS = m_wds.DTS;
                m_end.DTS = m_wds.DTS;

                return;
            }

            m_end.PTS = m_cs.DTS;
            m_end.DTS = m_cs.DTS;
        }


        /// <summary>
        /// グラフィックプレーンの明示→コンポジションオブジェクトのデコード→グラフィックのwindowへの書き込み までにかかる時間を求める
        /// </summary>
        /// <returns></returns>
        private ulong GetDecodeDuration()
        {
            ulong decodeDuration = 0;

            decodeDuration = GetPlaneInitializationDuration();

            if (PCS.CompositionObject != null)
            {

                if (PCS.CompositionObject.Count == 2)
                {
                    // Each wait is measured against the running total, so an object ready earlier
                    // than the time already spent adds nothing.
                    decodeDuration += GetWait(0, decodeDuration);

                    // Windowが同じ場合は ODSが２つのときは２倍の時間がかかる
                    if (GetCompositionWindow(0).ID == GetCompositionWindow(1).ID)
                    {
                        // When both objects share a window, the window is drawn once after both
                        // waits.
                        decodeDuration += GetWait(1, decodeDuration);

                        decodeDuration += m_wds.GetDecodeDuration(GetCompositionWindow(0));

                    }
                    else
                    {
                        decodeDuration += m_wds.GetDecodeDuration(GetCompositionWindow(0));

                        decodeDuration += GetWait(1, decodeDuration);

                        decodeDuration += m_wds.GetDecodeDuration(GetCompositionWindow(1));
                    }
                    // template No.304:2枚の ODSの Windowのオブジェクトごとにそれぞれ WDSのグラフィック描画アルゴリズムは実行される

                }
                else if (PCS.CompositionObject.Count == 1)
                {
                    decodeDuration += GetWait(0, decodeDuration);

                    decodeDuration += m_wds.GetDecodeDuration(GetCompositionWindow(0));


                }
                
            }
            return decodeDuration;
        }

        /// <summary>
        /// An EpochStart costs the video initialisation time. Other sets cost the drawing time of
        /// each window that no composition object references, plus 1. Example: with two windows and
        /// only window 1 referenced, the result is the duration of window 0 plus 1.
        /// </summary>
        private ulong GetPlaneInitializationDuration()
        {
            ulong duration = 0;

            // PCSの示す Epoch が Epoch Startなら
            if (((ISegment_CS)GetCS()).CompositionState == EpochFlag.EpochStart)
            {
                duration = GetVideoInitializeDuration();
            }
            else
            {

                for (int i = 0; i < m_wds.NumberOfWindows; i++)
                {
                    Window window = m_wds[i];

                    PGDisplaySet pgdisplaySet = PCS;

                    //Epoch Start でない場合は Compositionに無い Window が処理時間に入る
                    bool isExistInCompositionObject = false;
                    if (pgdisplaySet.CompositionObject != null)
                    {
                        for (int j = 0; j < pgdisplaySet.CompositionObject.Count; j++)
                        {
                            CompositionObject displayCompositionObject = (CompositionObject)pgdisplaySet.CompositionObject[j];

                            if (displayCompositionObject.WindowRef.ID == window.ID)
                            {
                                isExistInCompositionObject = true;
                                break;
                            }

                        }
                    }

                    // Window Idが存在しなかった場合
                    if (!isExistInCompositionObject)
                    {
                        // template No.206
                        duration += m_wds.GetDecodeDuration(window);
                    }
                }

                // template No.202
                duration += 1;
            }

            return duration;
        }

        private Window GetCompositionWindow(int idx)
        {
            // Assumes idx is within CompositionObject, and callers use it only for counts 1 or 2.
            return ((CompositionObject)PCS.CompositionObject[idx]).WindowRef;
        }


        /// <summary>
        /// Returns how far the object's PTS lies beyond current_duration, or 0. It is also 0 when
        /// there is no ODS for that index, or when the ODS is omittable in a normal-case set.
        /// Example: PTS 300 with current 100 gives 200, and PTS 80 gives 0.
        /// </summary>
        private ulong GetWait(int odsIdx, ulong current_duration)
        {
            ulong wait = 0;

            ulong current = current_duration;


            ulong decodedStartTime = 0;

            Segment_ODS ods = m_odsManager.GetODSByCompositionObjectIdx(odsIdx);

            if (ods != null)
            {
                // Option Segment で IsResumption = false なら出力しない
                if (!ods.CanOmitt || ((Segment_PCS)GetCS()).CompositionState != EpochFlag.NormalCase)
                {
                    decodedStartTime = ods.PTS;

                    if (current < decodedStartTime)
                    {
                        wait += decodedStartTime - current;
                    }
                }
            }
            return wait;
        }
    }

    /// <summary>
    /// Epoch内のDisplay Set を保存する情報クラス
    /// DTS ,　PTS 情報
    /// </summary>
    public class PGDisplaySetInf
    {
        /// <summary>
        /// A snapshot of one composition's DTS, PTS and display set, held by
        /// PGValidDisplaySetManager.
        /// </summary>
        private ulong m_DTS = 0;
        private ulong m_PTS = 0;
        private PGDisplaySet m_displaySet = null;


        public ulong DTS
        {
            get { return m_DTS; }
            set { m_DTS = value; }
        }

        public ulong PTS
        {
            get { return m_PTS; }
            set { m_PTS = value; }
        }

        public PGDisplaySet DisplaySet
        {
            get { return m_displaySet; }
            set { m_displaySet = value; }
        }
        public PGDisplaySetInf()
        {
        }

        /// <summary>
        /// Resets only the times; the display set reference stays.
        /// </summary>
        public void Initialyze()
        {
            m_DTS = 0;
            m_PTS = 0;
        }

        /// <summary>
        /// Shares the source's display set reference rather than cloning the set.
        /// </summary>
        public void Copy(PGDisplaySetInf src)
        {
            m_DTS = src.DTS;
            m_PTS = src.PTS;
            m_displaySet = src.DisplaySet;
        }

        /// <summary>
        /// Captures the composition's current timestamps, so it must be called after they have been
        /// computed.
        /// </summary>
        public void SetPCS(Segment_PCS pcs)
        {
            m_DTS = pcs.DTS;
            m_PTS = pcs.PTS;
            m_displaySet = (PGDisplaySet)pcs.Asset;
        }

    }

    /// <summary>
    /// PCSは　1エポックの中での制約を持っている
    /// 
    /// A) Nomal caseの場合は 任意の時点で有効な PCS は 最大８つ
    /// B) Entire caseの場合は 任意の時点で有効な PCSは最大でも ８つ
    /// カウント対象は PCSのDTSからPTSの間にある物
    /// </summary>
    public class PGValidDisplaySetManager
    {
        public  const int NUMBER_OF_MAX_VALID_PCS = 8;

        /// <summary>
        /// Allocated once with 8 entries. Only the first m_numberOfDisplaySet entries are live,
        /// ordered from oldest to newest.
        /// </summary>
        PGDisplaySetInf[] m_displaySetList = null;

        int m_numberOfDisplaySet = 0;
    

        public PGValidDisplaySetManager()
        {
            m_displaySetList = new PGDisplaySetInf[NUMBER_OF_MAX_VALID_PCS];

            for (int i = 0; i < NUMBER_OF_MAX_VALID_PCS; i++)
            {
                m_displaySetList[i] = new PGDisplaySetInf();
            }
        }

        /// <summary>
        /// Leaves null entries, which Initialyze and SetDisplaySet dereference, so the manager is
        /// not used after this.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < NUMBER_OF_MAX_VALID_PCS; i++)
            {
                m_displaySetList[i] = null;
            }
        }

        /// <summary>
        /// Empties the list without reallocating it. Entries keep their display set references
        /// until they are overwritten.
        /// </summary>
        public void Initialyze()
        {
            m_numberOfDisplaySet = 0;

            for (int i = 0; i < NUMBER_OF_MAX_VALID_PCS; i++)
            {
                m_displaySetList[i].Initialyze();
            }
        }

        /// <summary>
        /// Counts the live entries whose inclusive [DTS, PTS] range contains the composition's DTS,
        /// and adds their sets to the list when one is given. Example: with stored ranges (100,400)
        /// and (300,600), DTS 350 or 400 gives 2, and DTS 601 gives 0.
        /// </summary>
        public int GetNumberOfValidDisplaySet(Segment_PCS pcs, ArrayList validDisplaySetList)
        {
            int numberOfValidDisplaySet = 0;

            for (int i = 0; i < m_numberOfDisplaySet; i++)
            {
                PGDisplaySetInf displaySetInf = m_displaySetList[i];

                if (displaySetInf.DTS <= pcs.DTS && pcs.DTS <= displaySetInf.PTS)
                {

                    if (validDisplaySetList != null)
                    {
                        validDisplaySetList.Add(displaySetInf.DisplaySet);
                    }

                    numberOfValidDisplaySet++;

                }
            }

            return numberOfValidDisplaySet;
        }


        public AuthAppResult SetDisplaySet(Segment_PCS pcs, ref int numberOfValidDisplaySets)
        {
            // The ref count is written before the limit test, so the caller sees it even on
            // failure.
            numberOfValidDisplaySets = GetNumberOfValidDisplaySet(pcs, null);

            // The count comes only from the stored sets. The new PCS is also valid at its own
            // DTS, so 8 valid stored sets already reach the limit.
            if (numberOfValidDisplaySets >= NUMBER_OF_MAX_VALID_PCS)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result
                    , LogType.Error
                    , "AtMost8PCSShallBeValidAtAnyPointOfTimeInAEpoch");

                return new AuthAppResult(AuthAppResultCode.MaxNumberOfValidPCSError); 
            }

            // The list works as a sliding window of the latest 8 display sets. The oldest entry is
            // dropped by shifting the rest, and the new one is always written last. Copy also
            // moves DisplaySet, so the shifted entries keep matching set references.
            if (m_numberOfDisplaySet == NUMBER_OF_MAX_VALID_PCS)
            {
                for (int i = 0; i < m_numberOfDisplaySet - 1; i++)
                {
                    m_displaySetList[i].Copy(m_displaySetList[i + 1]);
                }

            }
            else
            {
                m_numberOfDisplaySet ++;
            }
            // Below the cap the count grows first, so a count of 3 becomes 4 and index 3 is
            // written.
            m_displaySetList[m_numberOfDisplaySet - 1].SetPCS(pcs);

            return new AuthAppResult( AuthAppResultCode.Success);
        }
    }

    /// <summary>
    /// トランジションオプションを出力するときのエポック内ウィンドウ情報クラス
    /// </summary>
    public class EpochWindow
    {
        /// <summary>
        /// Window rectangles of one epoch. MargeEpochWindow alone never leaves more than two, but
        /// AddWindowRect appends without a limit.
        /// </summary>
        protected ArrayList m_windows = null;

        public EpochWindow()
        {
            // １エポック中window数は２を超えてはならない
            m_windows = new ArrayList(2);
        }

        /// <summary>
        /// Window の数を取得する
        /// </summary>
        public int NumberOfWindows
        {
            get { return m_windows.Count; }
        }

        /// <summary>
        /// Window の配置情報を返す
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public WindowRect this[int idx]
        {
            get { return (WindowRect)m_windows[idx]; }
        }

        /// <summary>
        /// windowを同エポック内の他のwindowとMargeする
        /// </summary>
        /// <param name="rect"></param>
        public void MargeEpochWindow(WindowRect rect)
        {
            bool hasSameRect = false;

            for (int i = 0; i < m_windows.Count; i++)
            {
                WindowRect r = (WindowRect)m_windows[i];
                if (IsRectInside(r, rect))
                {
                    hasSameRect = true;
                    break;
                }
            }
            // 完全に入ってしまったものは No.202の手順として Marge処理の必要はない
            if (!hasSameRect)
            {
                WindowRect rectOverlapped = null;

                // 重なっている場合
                for (int i = 0; i < m_windows.Count; i++)
                {
                    WindowRect r = (WindowRect)m_windows[i];

                    // 重なっていた場合
                    if (IsRectOverlapped(r, rect))
                    {
                        rectOverlapped = r;

                        // The stored rectangle grows in place. The argument is not added, and
                        // callers holding that stored object see the change.
                        MargeWindowRect(rectOverlapped, rect);

                        // 到達するのはm_windowsの数２のみ
                        if (m_windows.Count == 2)
                        {

                            if (i == 0)
                            {
                                r = (WindowRect)m_windows[1];
                            }
                            else
                            {
                                r = (WindowRect)m_windows[0];
                            }

                            // 再度 rectOverlapped と今 Margeした rect と重なるかどうかを Checkする
                            if (IsRectOverlapped(rectOverlapped, r))
                            {
                                // 複数のオーバーラップを Marge
                                MargeWindowRect(rectOverlapped, r);

                                // Once the other window is absorbed, the list shrinks from two to
                                // one.
                                m_windows.Remove(r);
                            }
                        }
                        break;
                    }
                }

                // 重なっていないケース
                if (rectOverlapped == null)
                {
                    // No.275以下を加味
                    if (m_windows.Count == 2)
                    {
                       WindowRect w0 = (WindowRect)m_windows[0];
                       WindowRect w1 = (WindowRect)m_windows[1];

                       // Copies keep the trial unions from changing the stored windows until one
                       // result is chosen.
                       WindowRect w0r = new WindowRect(w0);
                       WindowRect w1r = new WindowRect(w1);

                       MargeWindowRect(w0r, rect);
                       MargeWindowRect(w1r, rect);

                       // On equal Size, window 1 takes the union.
                       if (w0r.Size < w1r.Size)
                       {
                           w0.Copy(w0r);
                       }
                       else
                       {
                           w1.Copy(w1r);
                       }

                       if (IsRectOverlapped(w0, w1))
                       {
                           MargeWindowRect(w0, w1);
                           m_windows.Remove(w1);
                       }
                    }
                    else
                    {
                        m_windows.Add(rect);
                    }
                }
            }
        }

        /// <summary>
        /// 情報のコピーを行う
        /// </summary>
        /// <param name="src"></param>
        public void Copy(EpochWindow src)
        {
            // Each rectangle is copied fresh, but WindowAsset is shared with the source.
            m_windows = new ArrayList(2);

            // windowをコピーしてく
            for (int i = 0; i < src.NumberOfWindows; i++)
            {

                WindowRect srcRect = src[i];

                WindowRect newRect = new WindowRect(srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height);

                newRect.WindowAsset = srcRect.WindowAsset;

                m_windows.Add(newRect);
            }

        }

        /// <summary>
        /// ２つのWindowサイズからMargeしたWindowサイズを求める
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        private void MargeWindowRect(WindowRect rect1, WindowRect rect2)
        {
            System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(rect1.X, rect1.Y, rect1.Width, rect1.Height);
            System.Drawing.Rectangle r2 = new System.Drawing.Rectangle(rect2.X, rect2.Y, rect2.Width, rect2.Height);

            System.Drawing.Rectangle margedRect = System.Drawing.Rectangle.Union(r1, r2);

            rect1.X = (UInt16)margedRect.X;
            rect1.Y = (UInt16)margedRect.Y;
            rect1.Width = (UInt16)margedRect.Width;
            rect1.Height = (UInt16)margedRect.Height;
        }

        /// <summary>
        /// rect1の内部に rect2が完全に入っていたら true
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        static public bool IsRectInside(WindowRect rect1, WindowRect rect2)
        {
            bool inside = false;

            
            // rect2の左上がrect1の範囲内にあるか？
            if (IsCoordinateInsideRect(rect1, rect2.X, rect2.Y) &&
                IsCoordinateInsideRect(rect1, (UInt16)(rect2.X + rect2.Width - 1), (UInt16)(rect2.Y + rect2.Height - 1)))
            {
                inside = true;
            }
           
            return inside;
        }

        /// <summary>
        /// ２つの Rectが重なっていたら true
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns>オーバーラップしていたら true</returns>
        static public bool IsRectOverlapped(WindowRect rect1, WindowRect rect2)
        {
            System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(rect1.X, rect1.Y, rect1.Width, rect1.Height);
            System.Drawing.Rectangle r2 = new System.Drawing.Rectangle(rect2.X, rect2.Y, rect2.Width, rect2.Height);

            return r1.IntersectsWith(r2);
        }

        /// <summary>
        /// 座標が window の範囲内かどうかを判定する
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        static public bool IsCoordinateInsideRect(WindowRect rect, UInt16 X, UInt16 Y)
        {
            bool isInside = false;

            if (rect.X <= X && X <= rect.X + rect.Width - 1
             && rect.Y <= Y && Y <= rect.Y + rect.Height - 1)
            {
                isInside = true;
            }

            return isInside;
        }
        
        /// <summary>
        /// オブジェクトを削除する
        /// </summary>
        public void Remove()
        {
            m_windows = null;

        }

        /// <summary>
        /// Window Rect情報を登録
        /// </summary>
        /// <param name="windowRect"></param>
        public void AddWindowRect(WindowRect windowRect)
        {
            m_windows.Add(windowRect);
        }
    }

}
