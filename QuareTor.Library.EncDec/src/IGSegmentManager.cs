/*
 * Builds and decodes the segment layout of an interactive-graphics elementary stream. On encode,
 * SetSegmentConstruction takes one display set and works in a fixed order: it resets
 * per-display-set state, registers palettes with the PDS manager, registers objects with the ODS
 * manager in a set priority order, then derives PTS and DTS for the ICS, each used PDS and ODS,
 * and the END segment. On decode, DecodeSegment is called once per segment in file order and
 * accepts segments only in the stage order ICS, PDS, ODS, END. The fields m_firstPage and
 * m_lastODS carry results of the construction steps into the timing calculations. m_isNewEpoch
 * decides whether object IDs are written back during registration or assigned once every object
 * has been registered. ODSManager, PDSManager and VideoFrameGrid must be set before
 * SetSegmentConstruction runs.
 */
using System;
using System.Collections;

using QuareTor.Library;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.UI.Log;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// IGセグメント管理クラス
    /// </summary>
    public class IGSegmentManager : SegmentManager
    {
        #region メンバーフィールド
        /// <summary>最後のODS</summary>
        private Segment_ODS      m_lastODS   = null;
        /// <summary>エポック内の最初のページ</summary>
        private IGPage           m_firstPage = null;
        /// <summary>ODS管理クラスの参照</summary>
        private ODSManager_IG    m_odsManager = null;
        /// <summary>PDS管理クラスの参照</summary>
        private PDSManager_IG    m_pdsManager = null;
        /// <summary>新規Epochフラグ</summary>
        private bool             m_isNewEpoch = true;
        /// <summary>ESとしてのストリームモデル</summary>
        private StreamModelType  m_streamModel = StreamModelType.Multiplexed;
        #endregion

        #region プロパティー
        /// <summary>
        /// ODS管理クラスの参照を取得または設定する。
        /// </summary>
        public ODSManager_IG ODSManager
        {
            get { return m_odsManager; }
            // The setter stores the same instance twice, once here under the IG-specific type and
            // once in the base class, so code on both levels shares one manager. Set it before
            // SetSegmentConstruction or DecodeSegment, which use it without a null check.
            set { m_odsManager = value;     base.ODSManager = value; }
        }
        /// <summary>
        /// PDS管理クラスの参照を取得または設定する。
        /// </summary>
        public PDSManager_IG PDSManager
        {
            get { return m_pdsManager; }
            // The setter stores the same instance both here and in the base class, as ODSManager
            // does. It must be set before any encode or decode call that registers or decodes
            // palettes.
            set { m_pdsManager = value;     base.PDSManager = value; }
        }
        /// <summary>
        /// ICSを取得または設定する。
        /// </summary>
        public IGDisplaySet ICS
        {
            // Casts whatever asset the ICS segment currently holds. Any asset that is not an
            // IGDisplaySet throws InvalidCastException.
            get { return (IGDisplaySet)m_cs.Asset; }
            set
            {
                m_cs.Asset = value;
                // Caches the display set's stream model. SetSegmentConstruction_ODS reads it to
                // choose which ODS-manager call supplies the last ODS. A null value throws here,
                // after the asset has already been replaced.
                m_streamModel = value.StreamModel;
            }
        }
        /// <summary>
        /// ビデオフレームを設定する。
        /// </summary>
        public VideoFrameGrid_IG VideoFrameGrid
        {
            // Write-only. The grid goes into the base field that SetSegmentConstruction uses to
            // convert the display set's PTS, and it is also handed to the ICS segment. It must be
            // assigned before encoding.
            set { m_videoFrameGrid = value; ((Segment_ICS)m_cs).VideoFrameGrid = value; }
        }
        #endregion

        #region エンコード：コンストラクタ、破棄
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="frameRate">ビデオフレームレート</param>
        /// <param name="assetFactory">アセットファクトリーの参照</param>
        /// <param name="soundRegister">サウンド管理テーブルの参照</param>
        /// <param name="esFileName">ESファイル名</param>
        public IGSegmentManager(VideoFrameRate frameRate, AssetFactory assetFactory
            , SoundRegister soundRegister, string esFileName)
            : base(CodingType.InteractiveGraphics, frameRate, assetFactory, esFileName)
        {
            // One ICS segment is created per manager and reused for every display set. Encode and
            // decode both read and overwrite its state.
            m_cs = new Segment_ICS(this, soundRegister);
        }
        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            // Base resources are released before the ICS reference is dropped.
            base.Dispose();

            // After Dispose, m_cs is null, so the ICS property, SetPTSDTS and DecodeSegment would
            // throw if called again.
            m_cs = null;
        }
        #endregion

        #region エンコード：情報設定
        /// <summary>
        /// セグメント管理情報を初期化する。
        /// </summary>
        /// <param name="isNewEpoch">新規エポックか。</param>
        public override void Initialyze(bool isNewEpoch)
        {
            // Both references are cleared before the base reset. Without this, timing for a
            // display set with no pages would reuse the last ODS and first page of the previous
            // display set. With them null, LastODSPTS is 0 and GetTransferDuration is 0.
            m_lastODS = null;
            m_firstPage = null;

            base.Initialyze(isNewEpoch);
        }
        /// <summary>
        /// セグメント管理情報を設定する。
        /// </summary>
        /// <param name="isOnlyCheck">プロパティーのチェックだけの場合は<c>true</c></param>
        /// <param name="isNewEpoch">新規エポックか。</param>
        /// <param name="totalDisplaySetCount">DisplaySet総数</param>
        /// <param name="displaySet">現在のDisplaySet</param>
        /// <param name="displaySet_prev">直前のDisplaySet</param>
        /// <param name="epoch">現在のEpoch</param>
        /// <returns>処理結果</returns>
        public override AuthAppResult SetSegmentConstruction(bool isOnlyCheck, bool isNewEpoch
            , UInt32 totalDisplaySetCount, IGPGDisplaySet displaySet, IGPGDisplaySet displaySet_prev, IGPGEpoch epoch)
        {
            // Starts as Success so that a display set passing every step returns Success; each
            // later step replaces the result.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // A display set that is not an IGDisplaySet throws InvalidCastException here, before
            // any state changes.
            IGDisplaySet ds = (IGDisplaySet)displaySet;

            // The flag must be set before the steps below run. Every registration helper reads it
            // to decide whether IDs are written back immediately.
            m_isNewEpoch = isNewEpoch;
            Initialyze(isNewEpoch);
            // EpochContinueing becomes true only for an Epoch Continue display set that does not
            // start a new epoch. Any other epoch flag clears it. An Epoch Continue display set
            // that does start a new epoch leaves the flag as it was.
            if (((IGPGDisplaySet)ds).EpochFlag == EpochFlag.EpochContinue)
            {
                if (!m_isNewEpoch)
                {
                    m_odsManager.EpochContinueing = true;
                }
            }
            else
            {
                m_odsManager.EpochContinueing = false;
            }
            // m_firstPage stays null when the display set has no pages. GetTransferDuration then
            // returns 0 and the ODS step is skipped.
            if (ds.Pages.Count != 0) m_firstPage = (IGPage)ds.Pages[0];
            // Going through the property also caches the stream model, which the ODS step needs.
            this.ICS = ds;

            // composition_number
            if (!isOnlyCheck)
            {
                // Check-only runs never touch composition or version numbers. With a nonzero
                // display-set count, the composition number is advanced only when
                // IsNeedIncrementCompositionNumber reports a change. With a zero count, only an
                // Epoch Continue display set that has a predecessor goes through
                // SetPageVersionNumber.
                if (totalDisplaySetCount != 0)
                {
                    if (IsNeedIncrementCompositionNumber(displaySet, displaySet_prev))
                    {
                        AddCompositionNumber();
                    }
                }
                else
                {
                    if ((((IGPGDisplaySet)ds).EpochFlag == EpochFlag.EpochContinue) && (displaySet_prev != null))
                    {
                        // SetPageVersionNumber discards the boolean from the same check, so only
                        // that check's own side effects apply here.
                        SetPageVersionNumber((IGDisplaySet)displaySet, (IGDisplaySet)displaySet_prev);
                    }
                }
            }

            // PDS設定
            if (!(result = this.SetSegmentConstruction_PDS(ds, (IGDisplaySet)displaySet_prev)).IsResultSuccess)
            {
                // A palette failure returns before any ODS is registered or any timing is
                // computed.
                return result;
            }

            // ODS設定
            if (ds.Pages.Count != 0)
            {
                // Objects are registered only when a first page exists, because
                // SetSegmentConstruction_ODS dereferences m_firstPage. A page-less display set
                // gets only the palette registered in the PDS step.
                if (!(result = this.SetSegmentConstruction_ODS(isOnlyCheck, totalDisplaySetCount, ds)).IsResultSuccess)
                {
                    return result;
                }

                if (m_odsManager.EpochContinueing)
                {
                    // Still-image replacement runs after every object of the display set has been
                    // registered. That way it sees the complete registration for the continued
                    // epoch.
                    m_odsManager.ReplaceStillImagesForEpochContinue();
                }

            }

            // PTS、DTS設定
            UInt64 ics_pts = m_videoFrameGrid.GetPTS(ds.GetPts());
            // Timing must come last. SetPTSDTS reads m_lastODS and m_firstPage, and the ODS PTS
            // values, which the ODS step has just set.
            result = this.SetPTSDTS(ics_pts);

            // Returns the timing result, either Success or InvalidValue_PTS.
            return result;
        }

        #region SS：セグメント：PDS
        /// <summary>
        /// セグメント管理情報を設定する：PDS
        /// </summary>
        /// <param name="displaySet">現在のDisplaySet</param>
        /// <param name="displaySet_prev">直前のDisplaySet</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_PDS(IGDisplaySet displaySet, IGDisplaySet displaySet_prev)
        {
            // Starts as Success. A page-less display set with a successful palette registration
            // returns this unchanged path's result.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

             // Declared outside the loops and reassigned only while a previous page exists. In a
             // new epoch it stays null, so every palette is registered without a predecessor.
             IGPGPalette prev_effect_palette = null;     // エフェクト時の、直前のpaletteへの参照
            IGPage page = null;
            IGPage prev_page = null;
            EpochFlag eflg = ((IGPGDisplaySet)displaySet).EpochFlag;
            // The previous display set is passed to the PDS manager only when one exists.
            // Continuing display sets depend on this before any RegistPDS call.
            if (displaySet_prev != null) m_pdsManager.SetPrevDisplaySet(displaySet_prev);
            // The loop condition also tests result. A failure from the page-palette registration
            // below, which is not returned on the spot, ends the loop and is returned at the end.
            for (int page_idx = 0; page_idx < displaySet.Pages.Count && result.IsResultSuccess; page_idx++)
            {
                page = (IGPage)displaySet.Pages[page_idx];
                // Outside a new epoch, this requires displaySet_prev to be non-null and to have at
                // least as many pages as the current display set. Pages are paired by index.
                if (!m_isNewEpoch) prev_page = (IGPage)displaySet_prev.Pages[page_idx];
                
                // effect
                int effect_idx = 0;
                Effect effect = null;
                // In-effect palettes are registered before out-effect palettes and before the page
                // palette. Each one is paired with the palette of the effect at the same index on
                // the previous page.
                if (page.InEffect.Effects.Count != 0)
                {
                    for (effect_idx = 0; effect_idx < page.InEffect.Effects.Count; effect_idx++)
                    {
                        effect = (Effect)page.InEffect.Effects[effect_idx];
                        // GetEffectPalette yields null when the previous page has fewer effects.
                        // For example, previous page has two in-effects and current page has
                        // three: the third effect registers with no previous palette.
                        if (prev_page != null) prev_effect_palette = GetEffectPalette(prev_page.InEffect, effect_idx);

                        if (effect.PaletteRef != null)
                        {
                            if (!(result = m_pdsManager.RegistPDS(m_isNewEpoch, eflg, effect.PaletteRef, prev_effect_palette)).IsResultSuccess)
                            {
                                return result;
                            }
                        }
                        else
                        {
                            // An effect without a palette logs the page and effect names and stops
                            // the whole construction with PaletteNotDefined.
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
                                                    , "TheReferencePaletteHasNotBeenSetUpToInEffects"
                                                    , page.Name, effect.Name);
                            return new AuthAppResult(AuthAppResultCode.PaletteNotDefined);
                        }
                    }
                }
                if (page.OutEffect.Effects.Count != 0)
                {
                    for (effect_idx = 0; effect_idx < page.OutEffect.Effects.Count; effect_idx++)
                    {
                        effect = (Effect)page.OutEffect.Effects[effect_idx];
                        // Out-effects are paired by index with the previous page's out-effects, in
                        // the same way as in-effects.
                        if (prev_page != null) prev_effect_palette = GetEffectPalette(prev_page.OutEffect, effect_idx);
                        
                        if (effect.PaletteRef != null)
                        {
                            if (!(result = m_pdsManager.RegistPDS(m_isNewEpoch, eflg, effect.PaletteRef, prev_effect_palette)).IsResultSuccess)
                            {
                                return result;
                            }
                        }
                        else
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
                                                    , "TheReferencePaletteHasNotBeenSetUpToOutEffects"
                                                    , page.Name, effect.Name);
                            return new AuthAppResult(AuthAppResultCode.PaletteNotDefined);
                        }
                    }
                }

                // The page's own palette is registered last for each page. It is paired with the
                // previous page's palette when one exists.
                if (page.PaletteRef != null)
                {
                    if (prev_page != null)
                    {
                        result = m_pdsManager.RegistPDS(m_isNewEpoch, eflg, page.PaletteRef, prev_page.PaletteRef);
                    }
                    else
                    {
                        result = m_pdsManager.RegistPDS(m_isNewEpoch, eflg, page.PaletteRef, null);
                    }
                }
                else
                {
                    // A page without a palette logs the page name and returns PaletteNotDefined,
                    // even if its effects had palettes.
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
                                            , "TheReferencePaletteHasNotBeenSetUpToPage"
                                            , page.Name);
                    return new AuthAppResult(AuthAppResultCode.PaletteNotDefined);
                }
            }

            // A display set with no pages still gets a PDS. Its first palette is registered with
            // no predecessor, so the display set must contain at least one palette.
            if (displaySet.Pages.Count == 0)
            {
                result = m_pdsManager.RegistPDS(m_isNewEpoch, eflg, (IGPGPalette)displaySet.Palettes[0], null);
            }

            return result;
        }
        #endregion

        #region SS：セグメント：ODS
        /// <summary>
        /// セグメント管理情報を設定する：ODS
        /// </summary>
        /// <param name="isOnlyCheck">プロパティーのチェックだけの場合はtrue</param>
        /// <param name="totalDisplaySetCount">DisplaySet総数</param>
        /// <param name="displaySet">現在のDisplaySet</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_ODS(bool isOnlyCheck, uint totalDisplaySetCount, IGDisplaySet displaySet)
        {
            // Starts as Success. Each registration below replaces it, and the first failure is
            // returned at once.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // OCSを変更した時の処理
            m_odsManager.ChangeDisplaySet();

            // Registration order sets ODS order. First come the first page's in-effect objects,
            // then each default-valid button's normal image, then the default selected button's
            // selected image, then the remaining default-valid buttons' selected images, then
            // their activated images. After that come the first page's out-effect objects and all
            // other buttons, and finally every later page.
            if (!(result = this.SetSegmentConstruction_ODS_EffectSequence(
                            m_firstPage.InEffect, ODSGroup.FirstPageInEffect)).IsResultSuccess)
            {
                return result;
            }
            // Only groups that name a default-valid button contribute here. Groups without one are
            // handled by the FirstPageElse loop below.
            for (int boi = 0; boi < m_firstPage.ButtonOverlapGroup.Count; boi++)
            {
                ButtonOverlapGroup bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[boi];
                if (bog.DefaultValidButtonRef != null)
                {
                    if (!(result = this.SetSegmentConstruction_ODS_NormalStateInfo(
                                    bog.DefaultValidButtonRef, ODSGroup.FirstPageDefaultValidButtonNormal)).IsResultSuccess)
                    {
                        return result;
                    }
                }
            }
            // Runs only when the first page names a default selected button. Its selected image is
            // registered before any other selected image.
            if (m_firstPage.SelectedButtonRef != null)
            {
                if (!(result = this.SetSegmentConstruction_ODS_SelectedStateInfo(
                                m_firstPage.SelectedButtonRef, ODSGroup.FirstPageDefaultSelectedButtonSelected)).IsResultSuccess)
                {
                    return result;
                }
            }
            for (int boi = 0; boi < m_firstPage.ButtonOverlapGroup.Count; boi++)
            {
                ButtonOverlapGroup bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[boi];
                if (bog.DefaultValidButtonRef != null)
                {
                    // Skips the button whose selected image was already registered above. For
                    // example, if the page's selected button has ID 5 and a group's default-valid
                    // button is also 5, that group adds nothing here. A group whose default is 7
                    // adds 7's selected image.
                    if (m_firstPage.SelectedButtonRef == null ||
                        bog.DefaultValidButtonRef.ButtonID != m_firstPage.SelectedButtonRef.ButtonID)
                    {
                        if (!(result = this.SetSegmentConstruction_ODS_SelectedStateInfo(
                                        bog.DefaultValidButtonRef, ODSGroup.FirstPageDefaultValidButtonSelected)).IsResultSuccess)
                        {
                            return result;
                        }
                    }
                }
            }
            // Activated images of every default-valid button are registered regardless of which
            // button is selected.
            for (int boi = 0; boi < m_firstPage.ButtonOverlapGroup.Count; boi++)
            {
                ButtonOverlapGroup bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[boi];
                if (bog.DefaultValidButtonRef != null)
                {
                    if (!(result = this.SetSegmentConstruction_ODS_ActivatedStateInfo(
                                    bog.DefaultValidButtonRef, ODSGroup.FirstPageDefaultValidButtonActivated)).IsResultSuccess)
                    {
                        return result;
                    }
                }
            }
            // First-page out-effect objects go into the same FirstPageElse group as the first
            // page's non-default buttons.
            if (!(result = this.SetSegmentConstruction_ODS_EffectSequence(
                            m_firstPage.OutEffect, ODSGroup.FirstPageElse)).IsResultSuccess)
            {
                return result;
            }
            for (int boi = 0; boi < m_firstPage.ButtonOverlapGroup.Count; boi++)
            {
                ButtonOverlapGroup bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[boi];
                for (int btni = 0; btni < bog.Buttons.Count; btni++)
                {
                    Button btn = (Button)bog.Buttons[btni];
                    // A group's default-valid button is skipped because all three of its states
                    // were registered above. Every other button registers normal, selected and
                    // activated images, in that order.
                    if (bog.DefaultValidButtonRef == null || bog.DefaultValidButtonRef.ButtonID != btn.ButtonID)
                    {
                        if (!(result = this.SetSegmentConstruction_ODS_NormalStateInfo(
                                        btn, ODSGroup.FirstPageElse)).IsResultSuccess)
                        {
                            return result;
                        }
                        if (!(result = this.SetSegmentConstruction_ODS_SelectedStateInfo(
                                        btn, ODSGroup.FirstPageElse)).IsResultSuccess)
                        {
                            return result;
                        }
                        if (!(result = this.SetSegmentConstruction_ODS_ActivatedStateInfo(
                                        btn, ODSGroup.FirstPageElse)).IsResultSuccess)
                        {
                            return result;
                        }
                    }
                }
            }

            // 2ページ目以降
            for (int pagei = 1; pagei < displaySet.Pages.Count; pagei++)
            {
                IGPage page = (IGPage)displaySet.Pages[pagei];
                if (!(result = this.SetSegmentConstruction_ODS_EffectSequence(
                                page.InEffect, ODSGroup.Else)).IsResultSuccess)
                {
                    return result;
                }
                if (!(result = this.SetSegmentConstruction_ODS_EffectSequence(
                                page.OutEffect, ODSGroup.Else)).IsResultSuccess)
                {
                    return result;
                }
                for (int boi = 0; boi < page.ButtonOverlapGroup.Count; boi++)
                {
                    ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[boi];
                    for (int btni = 0; btni < bog.Buttons.Count; btni++)
                    {
                        Button btn = (Button)bog.Buttons[btni];
                        if (!(result = this.SetSegmentConstruction_ODS_NormalStateInfo(
                                        btn, ODSGroup.Else)).IsResultSuccess)
                        {
                            return result;
                        }
                        if (!(result = this.SetSegmentConstruction_ODS_SelectedStateInfo(
                                        btn, ODSGroup.Else)).IsResultSuccess)
                        {
                            return result;
                        }
                        if (!(result = this.SetSegmentConstruction_ODS_ActivatedStateInfo(
                                        btn, ODSGroup.Else)).IsResultSuccess)
                        {
                            return result;
                        }
                    }
                }
            }
            // A Normal Case display set sets ForceEmpty and builds no physical rows. Any other
            // epoch flag builds them, and a failure there is returned.
            if (((IGPGDisplaySet)displaySet).EpochFlag == EpochFlag.NormalCase)
            {
                m_odsManager.ForceEmpty = true;
            }
            else
            {
                if (!(result = m_odsManager.MakeODSPhisicalRow()).IsResultSuccess)
                {
                    return result;
                }
            }
            if (isOnlyCheck)
            {
                // Only check-only runs verify the decoded object buffer size, after all objects
                // are registered.
                if (!(result = m_odsManager.CheckDecodedObjectBufferSize()).IsResultSuccess) return result;
            }
            // In a new epoch the registration helpers do not write IDs back. Instead, the manager
            // numbers all objects once every registration is done, and SetObjectIDRef writes the
            // final IDs into every page's composition objects and button states.
            if (m_isNewEpoch)
            {
                m_odsManager.NumberingObjectID();
                SetObjectIDRef(displaySet);
            }

            // 最後のODSを更新
            if (m_streamModel == StreamModelType.Multiplexed)
            {
                // The stream model chosen through the ICS property selects which ODS counts as
                // last. Its PTS later feeds GetDecodeDuration.
                m_lastODS = m_odsManager.GetLastODS_multiPlexed();
            }
            else
            {
                m_lastODS = m_odsManager.GetLastODS();
            }

            return result;
        }
        #endregion

        #region SS：セグメント：ODS：EffectSequence
        /// <summary>
        /// OCSのeffect_sequence用のセグメントアサート情報を設定する。
        /// </summary>
        /// <param name="effect_sequence">EffectSequence</param>
        /// <param name="group">ODSEntry登録グループ</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_ODS_EffectSequence(EffectSequence effect_sequence, ODSGroup group)
        {
            // Starts as Success. An empty effect sequence registers nothing and returns Success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Walks each effect in order, then each of its composition objects, registering the
            // referenced object under the given group.
            for (int efi = 0; efi < effect_sequence.Effects.Count; efi++)
            {
                Effect ef = (Effect)effect_sequence.Effects[efi];
                for (int cmpi = 0; cmpi < ef.CompositionObjects.Count; cmpi++)
                {
                    CompositionObject cmp = (CompositionObject)ef.CompositionObjects[cmpi];
                    UInt16 object_id_ref = 0;

                    // The manager fills object_id_ref, which starts at 0. A failure ends the
                    // sequence immediately.
                    if (!(result = m_odsManager.RegistODS(m_isNewEpoch, cmp.ObjectRef, group, ref object_id_ref)).IsResultSuccess)
                    {
                        return result;
                    }

                    // The ID is written only outside a new epoch. In a new epoch, SetObjectIDRef
                    // overwrites it after numbering.
                    if (!m_isNewEpoch) cmp.ObjectIDRef = object_id_ref;
                }
            }

            return result;
        }
        #endregion

        #region SS：セグメント：ODS：ButtonStateInfo
        /// <summary>
        /// OCSのnormal_state_info用のセグメントアサート情報を設定する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <param name="group">ODSEntry登録グループ</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_ODS_NormalStateInfo(Button button, ODSGroup group)
        {
            // Assigned by RegistODS below before use.
            AuthAppResult result = null;
            NormalStateInfoStruct normal_state_info = button.GetNormalStateInfo();

            // The start and end ID fields of the fetched info are filled through ref by the ODS
            // manager.
            if (!(result = m_odsManager.RegistODS(m_isNewEpoch, normal_state_info.ObjectRef, group
                , ref normal_state_info.start_object_id_ref, ref normal_state_info.end_object_id_ref)).IsResultSuccess)
            {
                return result;
            }

            // Outside a new epoch the filled IDs are stored back on the button. In a new epoch the
            // button keeps its old info until SetObjectIDRef runs.
            if (!m_isNewEpoch) button.SetNormalStateInfo(normal_state_info);

            return result;
        }
        /// <summary>
        /// OCSのselected_state_info用のセグメントアサート情報を設定する。
        /// </summary>
        /// <param name="button">Button</param>
        /// <param name="group">ODSEntry登録グループ</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_ODS_SelectedStateInfo(Button button, ODSGroup group)
        {
            AuthAppResult result = null;
            SelectedStateInfoStruct selected_state_info = button.GetSelectedStateInfo();

            // Same pattern as the normal state: the manager fills the start and end IDs, and the
            // info is stored back on the button only outside a new epoch.
            if (!(result = m_odsManager.RegistODS(m_isNewEpoch, selected_state_info.ObjectRef, group
                , ref selected_state_info.start_object_id_ref, ref selected_state_info.end_object_id_ref)).IsResultSuccess)
            {
                return result;
            }

            if (!m_isNewEpoch) button.SetSelectedStateInfo(selected_state_info);

            return result;
        }
        /// <summary>
        /// OCSのactivated_state_info用のセグメントアサート情報を設定する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <param name="group">ODSEntry登録グループ</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetSegmentConstruction_ODS_ActivatedStateInfo(Button button, ODSGroup group)
        {
            AuthAppResult result = null;
            ActivatedStateInfoStruct activated_state_info = button.GetActivatedStateInfo();

            // Same pattern for the activated state. The first failing registration is returned to
            // the caller.
            if (!(result = m_odsManager.RegistODS(m_isNewEpoch, activated_state_info.ObjectRef, group
                , ref activated_state_info.start_object_id_ref, ref activated_state_info.end_object_id_ref)).IsResultSuccess)
            {
                return result;
            }

            if (!m_isNewEpoch) button.SetActivatedStateInfo(activated_state_info);

            return result;
        }
        #endregion

        #region SS：セグメント：ODS：ObjectIDRef設定
        /// <summary>
        /// ObjectIDRefを設定する。
        /// </summary>
        /// <param name="displaySet">現在のDisplaySet</param>
        private void SetObjectIDRef(IGDisplaySet displaySet)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // Walks every page, including the first, covering the same members that registration
            // touched. Each composition object and button state receives the ID numbered by the
            // ODS manager.
            for (int pagei = 0; pagei < displaySet.Pages.Count; pagei++)
            {
                IGPage page = (IGPage)displaySet.Pages[pagei];
                SetObjectIDRef_EffectSequence(page.InEffect);
                SetObjectIDRef_EffectSequence(page.OutEffect);
                for (int boi = 0; boi < page.ButtonOverlapGroup.Count; boi++)
                {
                    ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[boi];
                    for (int btni = 0; btni < bog.Buttons.Count; btni++)
                    {
                        Button btn = (Button)bog.Buttons[btni];
                        SetObjectIDRef_Button_NormalStateInfo(btn);
                        SetObjectIDRef_Button_SelectedStateInfo(btn);
                        SetObjectIDRef_Button_ActivatedStateInfo(btn);
                    }
                }
            }
        }
        /// <summary>
        /// effect_sequence用のObjectIDRefを設定する。
        /// </summary>
        /// <param name="effect_sequence">EffectSequence</param>
        private void SetObjectIDRef_EffectSequence(EffectSequence effect_sequence)
        {
            for (int efi = 0; efi < effect_sequence.Effects.Count; efi++)
            {
                Effect ef = (Effect)effect_sequence.Effects[efi];
                for (int cmpi = 0; cmpi < ef.CompositionObjects.Count; cmpi++)
                {
                    CompositionObject cmp = (CompositionObject)ef.CompositionObjects[cmpi];
                    UInt16 object_id_ref = 0;
                    // Every composition object gets the looked-up ID written back, starting from 0
                    // for each one.
                    m_odsManager.GetObjectIDRef(m_isNewEpoch, cmp.ObjectRef, ref object_id_ref);
                    cmp.ObjectIDRef = object_id_ref;
                }
            }
        }
        /// <summary>
        /// normal_state_info用のObjectIDRefを設定する。
        /// </summary>
        /// <param name="btn">Button</param>
        private void SetObjectIDRef_Button_NormalStateInfo(Button btn)
        {
            NormalStateInfoStruct normal_state_info = btn.GetNormalStateInfo();
            // The button info's start and end IDs are refreshed from the numbered objects, then
            // stored back on the button.
            m_odsManager.GetObjectIDRef(m_isNewEpoch, normal_state_info.ObjectRef
                , ref normal_state_info.start_object_id_ref, ref normal_state_info.end_object_id_ref);
            btn.SetNormalStateInfo(normal_state_info);
        }
        /// <summary>
        /// selected_state_info用のObjectIDRefを設定する。
        /// </summary>
        /// <param name="btn">Button</param>
        private void SetObjectIDRef_Button_SelectedStateInfo(Button btn)
        {
            SelectedStateInfoStruct selected_state_info = btn.GetSelectedStateInfo();
            // Selected-state IDs are refreshed and stored back in the same way as the normal
            // state.
            m_odsManager.GetObjectIDRef(m_isNewEpoch, selected_state_info.ObjectRef
                , ref selected_state_info.start_object_id_ref, ref selected_state_info.end_object_id_ref);
            btn.SetSelectedStateInfo(selected_state_info);
        }
        /// <summary>
        /// activated_state_info用のObjectIDRefを設定する。
        /// </summary>
        /// <param name="btn">Button</param>
        private void SetObjectIDRef_Button_ActivatedStateInfo(Button btn)
        {
            ActivatedStateInfoStruct activated_state_info = btn.GetActivatedStateInfo();
            // Activated-state IDs are refreshed and stored back, which completes the button's
            // three states.
            m_odsManager.GetObjectIDRef(m_isNewEpoch, activated_state_info.ObjectRef
                , ref activated_state_info.start_object_id_ref, ref activated_state_info.end_object_id_ref);
            btn.SetActivatedStateInfo(activated_state_info);
        }
        #endregion

        #region SS：セグメント：ODS：抜き出しユーティリティ
        /// <summary>
        /// エフェクト時の、直前のpaletteへの参照を取得する。
        /// </summary>
        /// <param name="effect_sequence">EffectSequence</param>
        /// <param name="effectIdx">EffectSequence内のEffectインデックス</param>
        /// <returns>直前のpaletteへの参照</returns>
        private IGPGPalette GetEffectPalette(EffectSequence effect_sequence, int effectIdx)
        {
            IGPGPalette result = null;
            // Returns null when the sequence is missing or has no effect at effectIdx. The caller
            // then registers the current palette with no predecessor.
            if (effect_sequence != null && effect_sequence.Effects.Count > effectIdx)
            {
                result = ((Effect)effect_sequence.Effects[effectIdx]).PaletteRef;
            }
            return result;
        }
        #endregion
        #endregion

        #region デコード：コンストラクタ、破棄
        /// <summary>
        /// ESファイルから順に、この関数をコールして、
        /// エンコードしたESを読み込む。
        /// ＰＴＳ、ＤＴＳは絶対値を使っている。
        /// </summary>
        /// <param name="muiItem">デコードに必要な情報</param>
        /// <param name="dataBuff">スタティクな読み込み用の領域(ポインタとのこと)</param>
        /// <param name="esFileOffset">ESファイルにおける先頭のオフセット。</param>
        /// <returns>処理結果</returns>
        public override AuthAppResult DecodeSegment(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong esFileOffset)
        {
            // Starts as ESFileFormatError. Any segment rejected by the stage checks below, or of
            // an unknown type, returns that code.
            AuthAppResult          result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);

            switch (muiItem.segment_type)
            {
                case ESSegmentType.ICS:
                    // Decoding is a state machine: an ICS is accepted only after an END (or as a
                    // later fragment of the ICS just begun), PDS only before any ODS, and ODS only
                    // after any PDS. A segment that arrives out of order leaves the result as
                    // Error_UnknownStream.
                    if (m_stage == Stage.END || (m_stage == Stage.CS && ((Segment_ICS)m_cs).FirstInSequence == 1))
                    {
                        // The PDS manager is reset for each accepted ICS, so palettes from the
                        // previous display set are not kept.
                        m_pdsManager.Initialyze();
                        result = ((Segment_ICS)m_cs).Decode(muiItem, dataBuff);
                        m_stage = Stage.CS;
                    }
                    break;
                case ESSegmentType.PDS:
                    // PDS segments are accepted only right after the ICS or after another PDS. A
                    // PDS following an ODS is rejected.
                    if (m_stage == Stage.CS || m_stage == Stage.PDS)
                    {
                        result = m_pdsManager.DecodePDS(muiItem, dataBuff);
                        m_stage = Stage.PDS;
                    }
                    break;
                case ESSegmentType.ODS:
                    // ODS segments may follow the ICS, a PDS or another ODS. Once an ODS is seen,
                    // no further PDS is accepted until the next ICS.
                    if (m_stage == Stage.CS || m_stage == Stage.PDS || m_stage == Stage.ODS)
                    {
                        result = m_odsManager.DecodeODS(muiItem, dataBuff, esFileOffset);
                        m_stage = Stage.ODS;
                    }
                    break;
                case ESSegmentType.END:
                    // A second END in a row is rejected. Otherwise the END's PTS and DTS are
                    // copied from the segment and the stage returns to END, which allows the next
                    // ICS.
                    if (m_stage != Stage.END)
                    {
                        m_end.PTS = muiItem.PTS;
                        m_end.DTS = muiItem.DTS;
                        m_stage = Stage.END;
                        result.Code = AuthAppResultCode.Success;
                    }
                    break;
                case ESSegmentType.TRM:
                    // A TRM segment always succeeds and leaves the stage unchanged.
                    result.Code = AuthAppResultCode.Success;
                    break;
                default:
                    // An unknown segment type is logged and returns ESFileFormatError.
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
                                        , "UnknownSegmentTypeWasFound");
                    break;
            }
            return result;
        }
        #endregion

        #region デコード：PTS、DTS設定
        /// <summary>
        /// ICS、PDS、ODSのPTS、DTSを設定する。
        /// </summary>
        /// <param name="pts_ics">（ICSの）PTS</param>
        /// <returns>処理結果</returns>
        public AuthAppResult SetPTSDTS(UInt64 pts_ics)
        {
            Segment_PDS              pds = null;
            Segment_ODS              ods = null;

            // The ODS manager first sets ODS PTS and DTS values relative to the ICS DTS. The loop
            // below adds that DTS to them.
            m_odsManager.SetODSRelativePTS();

            UInt64 decode_duration = this.GetDecodeDuration();      // ＯＣＳデコードに必要な時間（Plane  Initialize）
            UInt64 transfer_duration = this.GetTransferDuration();  // ＯＣＳトランスファーに必要な時間
            // For example, decode duration 1000 and transfer duration 500 give an offset of 1500.
            // With pts_ics 10000, the ICS DTS becomes 8500.
            UInt64 ics_to_pds_and_ods = decode_duration + transfer_duration;

            // When the offset exceeds the ICS PTS, for example an offset of 1500 against a PTS of
            // 1200, the unsigned subtraction below would wrap. The error is logged and
            // InvalidValue_PTS is returned instead.
            if (ics_to_pds_and_ods > pts_ics)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error
                        , "PTS_ICS_IsTooSmal"
                        , EncDecCommon.GetStringTimeCode(ics_to_pds_and_ods, m_frameRate));
                return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
            }

            // ICS
            m_cs.PTS = pts_ics;
            // The ICS DTS is set before the loops below, which read it.
            m_cs.DTS = pts_ics - ics_to_pds_and_ods;

            // PDS
            for (int pdsi = 0; pdsi < this.NumberOfPDS; pdsi++)
            {
                // Every used PDS gets PTS and DTS equal to the ICS DTS. pds ends up as the last
                // used one.
                Segment_PDS pds_work = m_pdsManager.GetPDS(pdsi);
                if (pds_work.Used)
                {
                    pds_work.PTS = m_cs.DTS;
                    pds_work.DTS = m_cs.DTS;
                    pds = pds_work;
                }
            }

            // ODS
            for (int odsi = 0; odsi < this.NumberOfODS; odsi++)
            {
                // Each used ODS is shifted by the ICS DTS, so in the example above a relative PTS
                // of 300 becomes 8800. ods ends up as the last used one.
                Segment_ODS ods_work = m_odsManager.GetODSByIdx(odsi);
                if (ods_work.Used)
                {
                    ods_work.PTS += m_cs.DTS;
                    ods_work.DTS += m_cs.DTS;
                    ods = ods_work;
                }
            }

            // END
            if (ods != null)
            {
                // END takes the last used ODS's PTS as both its PTS and DTS.
                m_end.PTS = ods.PTS;
                m_end.DTS = ods.PTS;
            }
            else
            {
                // With no used ODS, END takes the last used PDS's PTS. This path needs at least
                // one used PDS.
                m_end.PTS = pds.PTS;
                m_end.DTS = pds.PTS;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }
        #endregion

        #region デコード：プロパティー
        /// <summary>
        /// PTSとDTSの差を取得する。（２セグメント間で）
        /// </summary>
        /// <returns>PTSとDTSの差</returns>
        private UInt64 GetDecodeDuration()
        {
            UInt64 result = 0;

            // For Epoch Start, the result is the larger of the plane clear time and the last ODS
            // PTS. For example, clear time 900 and last ODS PTS 600 give 900. Any other
            // composition state uses the last ODS PTS alone.
            if (((Segment_ICS)GetCS()).CompositionState == EpochFlag.EpochStart)
            {
                // Epochの 初めの PCSが " Epoch_Start " の場合、 Epochの 初めのODSは、
                // PCS の DTS ＋ max( Plane initialize遅れ, ＦＲＭＷの劣化を防ぐためのODSデコード時間 )がPTS
                UInt64 decodeDuration = this.PlaneClearTime;
                if (this.LastODSPTS >= decodeDuration)
                {
                    result = this.LastODSPTS;
                }
                else
                {
                    result = decodeDuration;
                }
            }
            else
            {
                result = this.LastODSPTS;
            }

            return result;
        }
        /// <summary>
        /// PTSとDTSの差を取得する。（画像の転送を完了するまでの時間）
        /// </summary>
        /// <returns>PTSとDTSの差</returns>
        private UInt64 GetTransferDuration()
        {
            // With no first page, which happens for page-less display sets, the transfer time is
            // 0.
            if (m_firstPage == null) return 0;

            UInt64 result = 0;
            // When the first page has in-effects, the ICS segment supplies the transfer time.
            // Otherwise it depends on whether the page names a default selected button.
            if (m_firstPage.InEffect.Effects.Count != 0)
            {
                result = ((Segment_ICS)m_cs).GetEffecttd();
            }
            else
            {
                if (m_firstPage.SelectedButtonRef == null)
                {
                    result = this.GetPageNoDefaulttd(); // Default Selectedボタンの参照がない
                }
                else
                {
                    result = GetPageDefaulttd();    // Default Selectedボタンの参照がある。
                }
            }

            return result;
        }
        /// <summary>
        /// PTSとDTSの差を取得する。
        /// （Default Selectedボタンの参照がある場合、
        ///  画像の転送を完了するまでの時間）
        /// </summary>
        /// <returns>PTSとDTSの差</returns>
        private UInt64 GetPageDefaulttd()
        {
            UInt64 size = 0;
            double result = 0;

            // ButtonOverlapGroup内のDefault有効ボタンのn(NormalState)画像のサイズ
            size = this.GetBOGDefaultValidButtonNBSizeTotal();

            // Page内のDefault Selectedに該当するボタンをＢOGよりピックアップ
            if (m_firstPage.SelectedButtonRef != null)
            {
                // The default selected button contributes its selected image in place of its
                // normal image. For example, a total of 200,000 with that button's normal image at
                // 50,000 and selected image at 80,000 gives 230,000.
                size = size - this.GetNBSize(m_firstPage.SelectedButtonRef)
                            + this.GetSBSize(m_firstPage.SelectedButtonRef);
            }

            if (size != 0)
            {
                // For example, a size of 1,000,000 gives 90,000,000,000 / 128,000,000 = 703.125,
                // which rounds up to 704. A size of 0 gives 0.
                result = Math.Ceiling((double)(90000ul * size / (128 * Math.Pow(10, 6))));
            }

            return (UInt64)result;
        }
        /// <summary>
        /// PTSとDTSの差を取得する。
        /// （Default Selectedボタンの参照がない場合、
        ///  画像の転送を完了するまでの時間）
        /// </summary>
        /// <returns>PTSとDTSの差</returns>
        private UInt64 GetPageNoDefaulttd()
        {
            UInt64 size = 0;
            UInt64 size_work = 0;
            UInt64 size_max = 0;

            Button max_sb_btn = null;

            // ButtonOverlapGroup内のDefault有効ボタンのn(NormalState)画像のサイズ
            size = this.GetBOGDefaultValidButtonNBSizeTotal();

            ButtonOverlapGroup bog = null;
            // Only the first page's groups are considered. The strict comparison keeps the first
            // button found when several have equally large selected images.
            for (int bogIdx = 0; bogIdx < m_firstPage.ButtonOverlapGroup.Count; bogIdx++)
            {
                // ButtonOverlapGroup内のDefault有効ボタンのサイズを取得
                bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[bogIdx];
                if (bog.DefaultValidButtonRef != null)
                {
                    // The size of the button's selected-state image, which the player may show
                    // first when the page names no default selected button.
                    size_work = this.GetSBSize(bog.DefaultValidButtonRef);
                    if (size_work > size_max)
                    {
                        max_sb_btn = bog.DefaultValidButtonRef;
                        size_max = size_work;
                    }
                }
            }

            // Starts from the sum of default-valid normal-state images, then swaps the normal
            // image of the default-valid button with the largest selected-state image for that
            // selected image. When no default-valid button has a selected image, max_sb_btn stays
            // null, GetNBSize returns 0, and size is left unchanged.
            size = size + size_max - this.GetNBSize(max_sb_btn);

            // Uses the same rounding-up formula as GetPageDefaulttd. A size of 0 yields 0.
            double result = Math.Ceiling((double)(90000ul * size / (128 * Math.Pow(10, 6))));
            return (UInt64)result;
        }
        /// <summary>
        /// ButtonOverlapGroup内のDefault有効ボタンの
        /// n(NormalState)画像の使用サイズの合計を取得する。
        /// </summary>
        /// <returns>使用サイズ</returns>
        private UInt64 GetBOGDefaultValidButtonNBSizeTotal()
        {
            UInt64 result = 0;
            ButtonOverlapGroup bog = null;
            // Sums the normal-image sizes of the default-valid buttons on the first page only.
            // Groups without a default-valid button add nothing.
            for (int bogIdx = 0; bogIdx < m_firstPage.ButtonOverlapGroup.Count; bogIdx++)
            {
                bog = (ButtonOverlapGroup)m_firstPage.ButtonOverlapGroup[bogIdx];
                if (bog.DefaultValidButtonRef != null)
                {
                    result += this.GetNBSize(bog.DefaultValidButtonRef);
                }
            }

            return result;
        }
        /// <summary>
        /// ボタンのNormalStateがあれば、その使用サイズを、
        /// なければSelectedStateの使用サイズを、
        /// どちらともなければ、ActivatedStateの使用サイズを取得する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetBSize(Button button)
        {
            UInt64 result = 0;

            // Each step falls through only when the previous size is 0, which also happens when an
            // image has zero width or height.
            if ((result = this.GetNBSize(button)) == 0)
            {
                if ((result = this.GetSBSize(button)) == 0)
                    result = this.GetABSize(button);
            }

            return result;
        }
        /// <summary>
        /// NormalStateの使用サイズを取得する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetNBSize(Button button)
        {
            UInt64 result = 0;
            // A null button yields 0. That lets GetPageNoDefaulttd subtract for a button that was
            // never found.
            if (button != null)
            {
                // Normal状態
                NormalStateInfoStruct nsinfo = button.GetNormalStateInfo();
                result = this.GetButtonSize(nsinfo.ObjectRef);
            }
            return result;
        }
        /// <summary>
        /// SelectedStateの使用サイズを取得する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetSBSize(Button button)
        {
            UInt64 result = 0;
            // A null button yields 0, as in GetNBSize.
            if (button != null)
            {
                // Selected状態
                SelectedStateInfoStruct nsinfo = button.GetSelectedStateInfo();
                result = this.GetButtonSize(nsinfo.ObjectRef);
            }
            return result;
        }
        /// <summary>
        /// ActivatedStateの使用サイズを取得する。
        /// </summary>
        /// <param name="button">ボタン</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetABSize(Button button)
        {
            UInt64 result = 0;
            // A null button yields 0, as in GetNBSize.
            if (button != null)
            {
                // Activate状態
                ActivatedStateInfoStruct nsinfo = button.GetActivatedStateInfo();
                result = this.GetButtonSize(nsinfo.ObjectRef);
            }
            return result;
        }
        /// <summary>
        /// 静止画像/動画像を参照するリストから、使用サイズを取得する。
        /// </summary>
        /// <param name="list">静止画像/動画像を参照するリスト</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetButtonSize(ArrayList list)
        {
            UInt64 result = 0;
            // Only the first image in the list is measured. A null or empty list yields 0.
            if (list != null && list.Count != 0)
                result = this.GetButtonSize((StillImage)(list[0]));
            return result;
        }
        /// <summary>
        /// 静止画像/動画像の使用サイズを取得する。
        /// </summary>
        /// <param name="image">静止画像/動画像</param>
        /// <returns>使用サイズ</returns>
        private UInt64 GetButtonSize(StillImage image)
        {
            // Width times height times 8. For example, a 200 by 100 image gives 160,000.
            return image.Width * image.Height * 8u;
        }
        #endregion

        #region デコード：プロパティー
        /// <summary>
        /// m_lastODSのPTS
        /// </summary>
        private UInt64 LastODSPTS
        {
            get
            {
                UInt64 result = 0;
                // With no last ODS, for example in a display set without pages, this returns 0.
                // GetDecodeDuration then relies on the plane clear time alone.
                if (m_lastODS != null)
                {
                    result = m_lastODS.PTS;
                }
                return result;
            }
        }
        /// <summary>
        /// Plane clear時間（ビデオ初期化に要する時間）
        /// </summary>
        private UInt64 PlaneClearTime
        {
            get
            {
                // Re-evaluated on every read, so it reflects the current video initialize
                // duration.
                return this.GetVideoInitializeDuration();
            }
        }
        #endregion

        #region デコード：メソッド
        /// <summary>
        /// m_lastODSの値を設定する。
        /// </summary>
        public void SetLastODS()
        {
            // 最後のODSを更新
            m_lastODS = m_odsManager.GetLastODS();
        }
        /// <summary>
        /// m_firstPageの値を設定する。
        /// </summary>
        /// <param name="displaySet">必要なPageのデータを持ったDisplaySetデータ</param>
        public void SetFirstPage(IGDisplaySet displaySet)
        {
            // A display set without pages leaves m_firstPage as it was.
            if (displaySet.Pages.Count != 0) m_firstPage = (IGPage)displaySet.Pages[0];
        }
        /// <summary>
        /// Object管理クラスのPageバージョン番号を設定する。
        /// </summary>
        /// <param name="displaySet">現在のDisplayset</param>
        /// <param name="displaySet_prev">直前のDisplaySet</param>
        public void SetPageVersionNumber(IGDisplaySet displaySet, IGDisplaySet displaySet_prev)
        {
            // The boolean result is discarded. Only the side effects of the check on the
            // composition and page numbers take effect.
            IsNeedIncrementCompositionNumber(displaySet, displaySet_prev);
        }
        #endregion
    }
}
