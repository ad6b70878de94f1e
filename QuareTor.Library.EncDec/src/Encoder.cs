/*
 * Encodes graphics display sets segment by segment into an ES file and records each segment in an
 * MUI file through m_muiManager. OpenESFile opens the output. Each segment is encoded at the start
 * of the shared m_dataBuff, appended by WriteSegment (which advances m_esFileOffset) and then
 * recorded by WriteMUIFile. CloseESFile, and RenameESFile for types other than TextSubtitle,
 * finish the file. ODS data already written is read back from the file being written and
 * re-encoded, omittable ODS and PDS are skipped in the regular path, and each ODS asset is
 * repointed to its offset and length in the new ES. AP display sets can also be encoded through
 * aa, and CheckContinuingESAsset and CheckEC_PTSDTS_ByMUI check that this ES can continue its
 * neighbouring ES assets.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

using QuareTor.Objects;
using QuareTor.Objects.Asset;

using QuareTor.Client.ProjectManager;

using MUI;

using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Resource;


namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// IG,PG,VESのEncode操作を行うクラスです
    /// </summary>
    public abstract class Encoder : EncDecCommon
    {
        //*********************************************************************
        // 定数
        //*********************************************************************
        private const UInt32 dataBuffSize = 0x1FA400;

        // Writerはミキサー・Buffer間との受け渡しに、Readerは書き込みストリームの検証のため利用する
        protected BinaryWriter m_bw                    = null;
        /// <summary>
        /// Shares one stream with m_bw; ReadODSDataFromNowEncodingFile uses it to read back an ODS
        /// that was written earlier in this same output file.
        /// </summary>
        protected BinaryReader m_br                    = null;
        /// <summary>
        /// One scratch buffer shared by every encode call. Each segment is encoded at offset 0 and
        /// WriteSegment writes segment.Length bytes from its start, so a segment must be written
        /// before the next encode overwrites it.
        /// </summary>
        protected Byte[]       m_dataBuff              = null;
        // 2009.10.10 m_isChangePTS追加
        protected bool         m_isChangePTS           = false;
        /// <summary>
        /// When this is null, EncodeDisplaySet skips the AP step and encodes only the regular
        /// display set.
        /// </summary>
        protected APDisplaySetManager aa               = null;
        /// <summary>
        /// Created in the constructor and disposed in Dispose.
        /// </summary>
        protected ObjectHash   m_objectHash            = null;

        /// <summary>
        /// Passed to every FullEncode call and selects which branch of IsFileExist runs; from
        /// outside it can only be set, through the write-only IsRebuildEnc property.
        /// </summary>
        protected bool         m_isRebuildEnc          = false;

        /// <summary>
        /// The asset being encoded. It is handed to FullEncode, and CheckContinuingESAsset casts it
        /// to GraphBaseAsset to read its epochs.
        /// </summary>
        protected IAssetObject        m_asset         = null;
        /// <summary>
        /// When set, an ODS asset whose FilePath equals this asset's path is taken to be stored in
        /// that earlier ES already, so the encoders neither repoint it nor read it back from the
        /// current file.
        /// </summary>
        protected AbstractAsset       m_prevESAsset   = null;
        protected AbstractAsset       m_nextESAsset   = null;
        /// <summary>
        /// Timestamps of this asset's first composition segment; CheckEC_PTSDTS_ByMUI compares them
        /// with the last timestamps of the previous ES.
        /// </summary>
        protected UInt64              m_topCSDTS      = 0;
        protected UInt64              m_topCSPTS      = 0;

        /// <summary>
        /// Video context stored by SetAdjustParam and exposed read-only through the properties
        /// below.
        /// </summary>
        protected VideoAsset          m_videoAsset                  = null;
        protected MUIVESInfo          m_vesInfo_video               = null;
        protected UInt64              m_videoOffset                 = 0;
        protected UInt64              m_presentationStartTime       = 0;
        protected UInt64              m_presentationEndTime         = 0;
        protected UInt64              m_syncStartPTSOfPlayItem      = 0;
        protected bool                m_noUpdateDB                  = false;

        /// <summary>
        /// Set only by SetAdjustParam.
        /// </summary>
        protected bool                m_adjustEncodeMode            = false;

        /// <summary>
        /// Cache for GetOdsAssetByPng, keyed by image file path and holding one OdsAsset per path;
        /// ResetNewODSList and Dispose empty it.
        /// </summary>
        private Hashtable              m_newODSList    = null;


        #region Encoder( )
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pmng">PJ管理クラス</param>
        /// <param name="codingType">エンコードタイプ</param>
        /// <param name="esFileName">書き出しESファイル名</param>
        /// <param name="muiFileName">書き出しMUIファイル名</param>
        public Encoder(ProjectMng pmng,
                       CodingType codingType,
                       String esFileName,
                       String muiFileName)
            : base(pmng, codingType, EncDecMode.Enc, esFileName, muiFileName)
        {
            // Allocated once per encoder with the fixed dataBuffSize and reused for every segment
            // rather than allocated per segment.
            m_dataBuff  = new Byte[dataBuffSize];
            m_objectHash = new ObjectHash(pmng);

            m_newODSList = new Hashtable();
        }
        #endregion

        public void Dispose()
        {
            // Base resources are released first; the buffer, hash object and ODS cache are then
            // dropped, so the encoder cannot be used afterwards.
            base.Dispose();

            m_dataBuff = null;
            m_objectHash.Dispose();
            m_objectHash = null;

            m_newODSList.Clear();
            m_newODSList = null;
        }

        public Boolean IsRebuildEnc
        {
            set { m_isRebuildEnc = value; }
        }   

        /// <summary>
        /// The neighbouring ES assets are checked by CheckContinuingESAsset. A previous asset also
        /// decides which ODS assets count as stored outside the current file.
        /// </summary>
        public AbstractAsset PrevESAsset
        {
            get { return m_prevESAsset; }
            set { m_prevESAsset = value; }
        }

        public AbstractAsset NextESAsset
        {
            get { return m_nextESAsset; }
            set { m_nextESAsset = value; }
        }

        // 2009.10.10 m_isChangePTS追加
        protected Boolean IsChangePTS
        {
            get { return m_isChangePTS; }
            set
            {
                // The flag is mirrored into m_muiManager so both stay in the same mode. The
                // encoder field alone decides whether regular segments are encoded and written to
                // the ES.
                m_isChangePTS = value;
                m_muiManager.IsChangePTS = value;
            }
        }

        public void SetAdjustParam(VideoAsset videoAsset,
                                   MUIVESInfo vesInfo_video,
                                   UInt64 videoOffset,
                                   UInt64 presentationStartTime,
                                   UInt64 presentationEndTime,
                                   UInt64 syncStartPTSOfPlayItem
                                   )
        {
            // Storing these switches the encoder into adjust mode: m_noUpdateDB and
            // m_adjustEncodeMode become true, and this class never sets them back to false.
            m_videoAsset                  = videoAsset;
            m_vesInfo_video               = vesInfo_video;
            m_videoOffset                 = videoOffset;
            m_presentationStartTime       = presentationStartTime;
            m_presentationEndTime         = presentationEndTime;
            m_syncStartPTSOfPlayItem      = syncStartPTSOfPlayItem;
            m_noUpdateDB                  = true;

            m_adjustEncodeMode            = true;
        }

        public VideoAsset VideoAsset
        {
            get { return m_videoAsset; }
        }

        public MUIVESInfo VideoVESInfo
        {
            get { return m_vesInfo_video; }
        }

        public UInt64 VideoOffset
        {
            get { return m_videoOffset; }
        }

        public UInt64 VideoPresentationStartTime
        {
            get { return m_presentationStartTime; }
        }

        public UInt64 VideoPresentationEndTime
        {
            get { return m_presentationEndTime; }
        }

        /// <summary>
        /// True only after SetAdjustParam has been called.
        /// </summary>
        public Boolean NoUpdateDB
        {
            get { return m_noUpdateDB; }
        }

        #region EncodeDisplaySet( )
        /// <summary>
        /// DisplaySet単位のエンコードを行う
        /// 通常DSをエンコードして、必要に応じて前にAP_DSをエンコードする
        /// </summary>
        protected AuthAppResult EncodeDisplaySet()
        {
            // AP display sets may be inserted before a regular one only when aa is not null,
            // m_totalDisplaySetCount is non-zero, and aa.IsNeedInsertAP agrees for the current
            // segment manager. A failed or cancelled AP pass returns at once, so the regular set
            // is not encoded after it.
            AuthAppResult result = null;

            if (aa != null)
            {
                // ２重化が起動しているかつ、なおかつ新規にAP_DSを挿入するか？
                if (m_totalDisplaySetCount != 0)
                {
                    if (aa.IsNeedInsertAP(CurrentSegmentManager))
                    {
                        // AP_DSエンコードへ処理を移す
                        result = EncodeAPDisplaySetControl();

                        // どこかの時点でエラーが発生したら抜ける
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }
                    }
                }
            }

            // Regularな通常DSのエンコード
            result = EncodeRegularDisplaySet();
            // The regular set's result replaces the AP result, which by this point was a success.
            return result;
        }
        #endregion

        protected AuthAppResult EncodeLastAP()
        {
            // Starts as Success, so when aa reports no continuing AP the caller gets success with
            // nothing written; otherwise the AP control loop's result is returned.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (aa.IsContinuousAP)
            {
                result = EncodeAPDisplaySetControl();
            }

            return result;
        }


        #region EncodeRegularDisplaySet( )
        /// <summary>
        ///　通常DSをエンコード
        /// </summary>
        /// <remarks>
        /// </remarks>
        private AuthAppResult EncodeRegularDisplaySet()
        {
            // 戻り値
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // DisplaySetから抜き出したSegmentを保持するローカル変数
            Segment segment = null;

            // Segment毎のループ
            CurrentSegmentManager.Rewind();
            // Each pass takes one segment from the current display set. The loop ends when
            // GetNextSegment returns null, on the first failure, or on cancel, which leaves result
            // as Cancel.
            do
            {
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }

                // Segment取得
                segment = CurrentSegmentManager.GetNextSegment();

                // NULLだったら最後に達しているので無視
                if (segment != null)
                {
                    // isOmitt stays false in change-PTS mode, so every segment then reaches
                    // WriteMUIFile.
                    Boolean isOmitt = false;

                    // In change-PTS mode nothing is encoded or written to the ES here; only the
                    // MUI timestamps are changed further down.
                    if (m_isChangePTS == false)
                    {
                        // ODS＆PDSだったら省略するかどうか見てみる
                        if (segment.ESSegmentType == ESSegmentType.ODS)
                        {
                            Segment_ODS segmentODS = (Segment_ODS)segment;
                            // An omittable ODS is neither encoded nor written, but its
                            // ESFileOffset and asset are still updated below.
                            isOmitt = segmentODS.CanOmitt;
                            if(isOmitt == false)
                            {
                                // An ODS already written earlier in this file is read back from
                                // its recorded offset into its own segment buffer and re-encoded
                                // from there instead of being built again from its source.
                                if (((Segment_ODS)segment).IsEncoded)
                                {
                                    // すでに出力済みのODSだったら、先に出力した場所から読み込んで返す
                                    result = ReadODSDataFromNowEncodingFile(segmentODS);
                                    if (!result.IsResultSuccess)
                                    {
                                        return result;
                                    }

                                    result = segmentODS.ReEncode(m_dataBuff, 0);
                                }
                                else
                                {
                                    // FullEncodeでSegmentの中身を作る
                                    result = segmentODS.FullEncode(m_dataBuff, 0, m_isRebuildEnc, m_codingType, m_asset);
                                }
                            }
                            // Records where this segment will start. m_esFileOffset is advanced
                            // only after WriteSegment, so here it is still the current end of the
                            // output; an omitted ODS simply gets that offset, since nothing is
                            // written for it.
                            segmentODS.ESFileOffset = m_esFileOffset;

                            // 2009.11.19 ODSEpochListにAssetを切っている部分を移動しました
                        }
                        else if (segment.ESSegmentType == ESSegmentType.PDS)
                        {
                            Segment_PDS segmentPDS = (Segment_PDS)segment;
                            // A PDS follows the same rule as an ODS: an omittable one is skipped,
                            // any other one is encoded normally.
                            isOmitt = segmentPDS.CanOmitt;
                            if (isOmitt == false)
                            {
                                // 変更があったら通常のエンコード
                                result = segment.Encode(m_dataBuff, 0);
                            }
                        }
                        else
                        {
                            // 上２つ以外は通常のエンコード
                            result = segment.Encode(m_dataBuff, 0);
                        }

                        // エンコードに失敗した時は終了する
                        if (result.IsResultSuccess == false)
                        {
                            // Stops before any asset bookkeeping or writing is done for the failed
                            // segment.
                            break;
                        }

                        // 可変長の作りが決定した所でODSかPDSならASSETを切る
                        if (segment.ESSegmentType == ESSegmentType.ODS)
                        {
                            // The segment's final length is known only after encoding, so this is
                            // where the ODS asset is pointed at its place in the new ES file.
                            StillImage origImage = (StillImage)segment.Asset;
                            OdsAsset odsAsset = null;
                            Boolean isSameFile = false;
                            UInt64 dataLength = 0;
                            UInt64 dataOffset = 0;
                            // For IG, or for a non-omitted ODS, this yields the segment's own
                            // Length and ESFileOffset; an omitted PG ODS takes its length and
                            // offset from the PG ODS manager.
                            GetOmittedODSDataLengthAndOffset((Segment_ODS)segment, out dataLength, out dataOffset);

                            // 2010.2.27 開始が「ODSファイルとPNGファイルが同じだが、形が違う場合」は、改めて作らないといけない
                            if (origImage.CodingType == CodingType.Still_OSDImage)
                            {
                                // The segment's asset is already an OdsAsset. It is repointed to
                                // this ES file unless it lives in the previous ES asset's file.
                                odsAsset = (OdsAsset)origImage;

                                if (m_prevESAsset != null && m_prevESAsset.FilePath == odsAsset.FilePath)
                                {
                                    // List内にすでにこのPNG(ODS)のAssetはあるので作らない
                                    isSameFile = true;
                                }
                                else
                                {
                                    odsAsset.FilePath = m_esFileName;
                                    odsAsset.DataLength = dataLength;
                                    odsAsset.DataOffset = dataOffset;

                                    // 2012.8.7 PGの場合ODSが二重なので、それを所とかないと行けない…はず
                                    if (m_codingType == CodingType.PresentionGraphics)
                                    {
                                        // For PG, a second composition object's asset, when
                                        // present, gets the same file, length and offset.
                                        Segment_ODS segmentPG = (Segment_ODS)segment;
                                        if (segmentPG.ODSAsset_CompositionObjectIdx2 != null)
                                        {
                                            OdsAsset odsAsset2 = segmentPG.ODSAsset_CompositionObjectIdx2;
                                            odsAsset2.FilePath = m_esFileName;
                                            odsAsset2.DataLength = dataLength;
                                            odsAsset2.DataOffset = dataOffset;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any other image gets a new OdsAsset from the factory. It points
                                // at the encoded data, copies size and hash from the source image,
                                // and takes the source file name with an .ods extension, so
                                // btn.png becomes btn.ods; ReplaceImageToODS then swaps it in for
                                // the source image.
                                result = m_assetFactory.NewODS(ref odsAsset);
                                // On failure the loop ends with that result before anything is
                                // written for this segment.
                                if (!result.IsResultSuccess) { break; }

                                odsAsset.FilePath = m_esFileName;
                                odsAsset.DataLength = dataLength;
                                odsAsset.DataOffset = dataOffset;
                                odsAsset.Width = origImage.Width;
                                odsAsset.Height = origImage.Height;
                                odsAsset.HashValue = origImage.HashValue;
                                odsAsset.Name = Path.GetFileNameWithoutExtension(origImage.FilePath) + ".ods";
                                odsAsset.OrigImage = origImage;

                                m_odsManager.ReplaceImageToODS(origImage, odsAsset);
                            }

                            // For IG, IsEncoded is set only for an ODS now stored in this file, so
                            // a later display set reusing it reads it back through
                            // ReadODSDataFromNowEncodingFile.
                            if (m_codingType == CodingType.InteractiveGraphics)
                            {
                                if (isSameFile == false)
                                {
                                    ((Segment_ODS)segment).IsEncoded = true;
                                }

                                // Listを開く判定をする
                                EpochFlag compositionState = ((ISegment_CS)CurrentSegmentManager.GetCS()).CompositionState;
                                // The ODS is added to the epoch list at an EpochStart. It is also
                                // added at the first display set of the whole encode when that set
                                // is EpochContinue, but only if the ODS is not from the previous
                                // ES file. Elsewhere it is added only while the IG ODS manager
                                // reports EpochContinueing. Example: an EpochContinue set with
                                // both counters at 0 and isSameFile true adds nothing.
                                if (compositionState == EpochFlag.EpochStart
                                    || (compositionState == EpochFlag.EpochContinue && m_totalEpochCount == 0 && m_totalDisplaySetCount == 0))
                                {
                                    // Epoch Start、もしくは0表示目の時はListを開く動作を行う
                                    if ((compositionState != EpochFlag.EpochContinue) || (isSameFile == false))
                                    {
                                        ((ODSManager_IG)m_odsManager).AddODSAssetList(odsAsset, (UInt16)m_totalEpochCount, segment.ID);
                                    }
                                }
                                else
                                {
                                    if (((ODSManager_IG)m_odsManager).EpochContinueing)
                                    {
                                        // 新しいODSをAdd
                                        ((ODSManager_IG)m_odsManager).AddODSAssetList(odsAsset, (UInt16)m_totalEpochCount, segment.ID);
                                    }
                                }
                            }
                            else
                            {
                                ((Segment_ODS)segment).IsEncoded = true;

                                // For PG every ODS is marked as encoded, and a non-omitted one
                                // also has its length and offset recorded in the PG ODS manager's
                                // epoch data.
                                if (((Segment_ODS)segment).CanOmitt == false)
                                {
                                    ((ODSManager_PG)m_odsManager).SetEpochODSDataLengthAndOffset((Segment_ODS)segment, dataLength, dataOffset);
                                }
                            }
                        }

                        // Segment単位でESファイルに書き出し
                        // ODSかPDSが省略対象ならESには書き込まない
                        if (isOmitt == false)
                        {
                            // Writes segment.Length bytes from m_dataBuff and, on success,
                            // advances m_esFileOffset by the same amount.
                            result = WriteSegment(segment);

                            // エラー状態を検知したら脱出
                            if (result.IsResultSuccess == false)
                            {
                                break;
                            }
                        }
                    }

                    if (m_codingType == CodingType.InteractiveGraphics && segment.ESSegmentType == ESSegmentType.ODS)
                    {
                        // Progress advances once per IG ODS, whether that ODS was omitted, encoded
                        // or only retimed.
                        AddProgress();
                    }

                    // Segment単位でMUIに書き出し
                    if (isOmitt == false)
                    {
                        // In change-PTS mode this only rewrites PTS and DTS; otherwise it adds an
                        // item. A failure here ends the loop through the while condition.
                        result = WriteMUIFile(segment);
                    }
                }

            } while (result.IsResultSuccess && segment != null);
            // A null segment ends the loop normally, so success here means the whole display set
            // was processed.
            return result;
        }
        #endregion

        #region EncodeAPDisplaySetControl( )
        /// <summary>
        ///　AP_DSコントローラのエンコード
        /// ここではAP_DSのリピート数分GetNextDisplaySetを回してEncodeDisplaySetを呼ぶ
        /// </summary>
        /// <remarks>
        /// </remarks>
        private AuthAppResult EncodeAPDisplaySetControl()
        {
            // Stays Success if aa reports no continuing AP at the first check, in which case no AP
            // segment is written.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // The if-with-assignment form below saves each manager's ForceEmpty flag and clears it
            // while AP display sets are encoded; the saved value is put back after the loop.
            bool tempODSListFlag = false;
            bool tempSegListFlag = false;

            // IG限定処理
            if (tempODSListFlag = m_odsManager.ForceEmpty)
            {
                m_odsManager.ForceEmpty = false;
            }
            if (tempSegListFlag = CurrentSegmentManager.ForceEmpty)
            {
                CurrentSegmentManager.ForceEmpty = false;
            }

            // リピート數分、EncodeDisplaySetを呼ぶ
            AuthAppResult tempResult;
            // Each pass encodes one whole AP display set. It repeats while aa.IsContinuousAP stays
            // true and each pass succeeds; cancel ends it with Cancel.
            do
            {
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }

                if (aa.IsContinuousAP == false)
                    break;

                tempResult = EncodeAPDisplaySet();

                // result and tempResult refer to the same object from here on.
                result = tempResult;
            } while (tempResult.IsResultSuccess && result.IsResultSuccess);

            // IG限定処理
            if (tempODSListFlag)
            {
                // Restores the ForceEmpty flags saved before the loop, whatever the loop returned.
                m_odsManager.ForceEmpty = true;
            }
            if (tempSegListFlag)
            {
                CurrentSegmentManager.ForceEmpty = true;
            }

            // ２重化情報の終了を影響処理
            if (m_codingType == CodingType.PresentionGraphics)
            {
                // 2重化住んでいたら、制御情報を終了させる
                PGAPDisplaySetManager pg_aa = (PGAPDisplaySetManager)aa;
                // For PG this step runs whatever the loop returned. SetLastPrecedingAP is called
                // first; if the PG manager then reports an incremented composition number, the
                // current PCS's display set is compared with the previous segment manager's PCS.
                pg_aa.SetLastPrecedingAP();

                // Dupulicate←→Normalが切り替わっていたら、PGDS.ComptsitionNumber++する
                if (pg_aa.IsCompositionNumberIncremented)
                {
                    Segment_PCS segmentPCS_ = (Segment_PCS)CurrentSegmentManager.GetCS();
                    Segment_PCS preSegPCS_ = (Segment_PCS)PrevSegmentManager.GetCS();
                    PGDisplaySet ds = (PGDisplaySet)segmentPCS_.Asset;
                    PGDisplaySet dsPrev = (PGDisplaySet)preSegPCS_.Asset;
                    // The current PCS composition number is incremented when its display set
                    // updates the palette or differs from the previous set apart from the palette
                    // update flag. An identical set without a palette update keeps its number.
                    if (ds.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate ||
                        !Segment_PCS.IsSameDisplaySetWithoutPaletteUpdateFlag(ds, dsPrev))
                    {
                        ((Segment_PCS)CurrentSegmentManager.GetCS()).AddCompositionNumber();
                    }
                }

            }

            return result;
        }

        /// <summary>
        ///　AP_DSのエンコード
        /// ここでは有効なAP_DSをGetNextDisplaySetで全部取ってEncodeDisplaySetを呼ぶ
        /// </summary>
        /// <remarks>
        /// </remarks>
        private AuthAppResult EncodeAPDisplaySet()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // DisplaySetから抜き出したSegmentを保持するローカル変数
            Segment segment = null;
            // Rewinds the AP segments so that each call encodes the whole AP display set from its
            // first segment.
            aa.RewindSegment();

            // Segment毎のループ
            do
            {
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }

                if (m_codingType == CodingType.PresentionGraphics)
                {
                    // Segment取得
                    segment = ((PGAPDisplaySetManager)aa).GetNextSegment();
                }
                else
                {
                    // Segment取得
                    segment = aa.GetNextSegment();
                }

                // NULLだったら最後に達しているので無視
                if (segment != null)
                {
                    // AP segments are never omitted: every one that encodes successfully is
                    // written to both the ES and the MUI file.
                    if (segment.ESSegmentType == ESSegmentType.ODS)
                    {
                        // ODSだったら、エンコードの方法を場合分けする
                        Segment_ODS segODS = (Segment_ODS)segment;
                        StillImage odsImage = (StillImage)segODS.Asset;
                        // need stays true only for an ODS whose asset is already an OdsAsset
                        // stored outside the previous ES asset's file. Such data is read back from
                        // this output and re-encoded; every other ODS is fully encoded from its
                        // source.
                        Boolean need = true;
                        if (odsImage.CodingType != CodingType.Still_OSDImage)
                        {
                            need = false;
                        }
                        else
                        {
                            if (m_prevESAsset != null && odsImage.FilePath == m_prevESAsset.FilePath)
                            {
                                need = false;
                            }
                        }

                        if (need)
                        {
                            // 既に出力したODSを読み込んでエンコードを行う
                            result = ReadODSDataFromNowEncodingFile(segODS);
                            if (!result.IsResultSuccess) { return result; }
                            result = segODS.ReEncode(m_dataBuff, 0);
                        }
                        else
                        {
                            // FullEncodeでSegmentの中身を作る
                            result = segODS.FullEncode(m_dataBuff, 0, m_isRebuildEnc, m_codingType, m_asset);
                        }

                        // いずれかのエンコードでエラーが発生したかどうかを見る
                        if (!result.IsResultSuccess)
                        {
                            // An ODS failure returns immediately and other failures leave through
                            // the loop break; either way result carries the error.
                            return result;
                        }
                    }
                    else
                    {
                        // ODS以外だったら通常のエンコード
                        result = segment.Encode(m_dataBuff, 0);
                        
                        if (result.IsResultSuccess == false)
                        {
                            break;
                        }
                    }                    

                    // Segment単位でESファイルに書き出し
                    result = WriteSegment(segment);

                    // エラー状態を検知したら脱出
                    if (result.IsResultSuccess == false)
                    {
                        break;
                    }

                    // Segment単位でMUIに書き出し
                    result = WriteMUIFile(segment);
                }
            } while (result.IsResultSuccess && segment != null);

            return result;
        }
        #endregion

        private AuthAppResult ReadODSDataFromNowEncodingFile(Segment_ODS ods)
        {
            // Seeks to the asset's DataOffset, reads DataLength bytes into the segment's own
            // buffer, then seeks back to m_esFileOffset so the next write appends at the current
            // end. Example: data at 1000 with length 500 while the end is 8000 means seek to 1000,
            // read 500 bytes, seek to 8000. If either of the first two steps fails, the method
            // returns early without restoring the position.
            AuthAppResult result = null;

            // The segment's asset is cast to OdsAsset here, and its offset and length are used as
            // positions in the file currently being written.
            OdsAsset odsAsset = (OdsAsset)ods.Asset;

            result = SeekESFile(m_fs, odsAsset.DataOffset, SeekOrigin.Begin);
            if (!result.IsResultSuccess) { return result; }

            result = ReadESFile(m_br, ods.SegmentDataBuff, 0, (uint)odsAsset.DataLength);
            if (!result.IsResultSuccess) { return result; }
            
            result = SeekESFile(m_fs, m_esFileOffset, SeekOrigin.Begin);
            if (!result.IsResultSuccess) { return result; }

            return result;
        }

        protected AuthAppResult OpenESFile()
        {
            try
            {
                String filePath = null;

                // TextSubtitle writes straight to m_esFileName. A fresh encode creates the file,
                // truncating any existing one; change-PTS mode opens the existing file for update
                // and adds a reader.
                if (m_codingType == CodingType.TextSubtitle)
                {
                    filePath = m_esFileName;

                    if (m_isChangePTS == false)
                    {
                        m_fs = new FileStream(filePath , FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                        m_bw = new BinaryWriter(m_fs);
                    }
                    else
                    {
                        m_fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        m_bw = new BinaryWriter(m_fs);
                        m_br = new BinaryReader(m_fs);
                    }
                }
                else
                {
                    // Every other type writes to the temporary name from GetTempESFileName, always
                    // created anew with a writer and a reader over one stream; RenameESFile later
                    // moves it to the final name.
                    filePath = GetTempESFileName();
                    m_fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    m_bw = new BinaryWriter(m_fs);
                    m_br = new BinaryReader(m_fs);
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // Exceptions are logged to the result window and mapped to result codes: a missing
                // directory gives DirectoryNotFound, anything else gives Error.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
                return new AuthAppResult(AuthAppResultCode.DirectoryNotFound);
            }
            catch (Exception e)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
                return new AuthAppResult( AuthAppResultCode.Error);
            }

            return new AuthAppResult( AuthAppResultCode.Success);
        }

        protected void CloseESFile(AuthAppResult result)
        {
            // Closes the stream and both wrappers when present, then removes the partial output if
            // the result is a failure.
            if (m_fs != null)
            {
                m_fs.Close();
            }

            if (m_bw != null)
            {
                m_bw.Close();
            }

            if (m_br != null)
            {
                m_br.Close();
            }


            if (result.IsResultSuccess == false && m_fs != null)
            {
                // On failure, TextSubtitle deletes m_esFileName itself in either mode; other types
                // delete the temp file only outside change-PTS mode.
                if (m_codingType == CodingType.TextSubtitle)
                {
                    File.Delete(m_esFileName);
                }
                else
                {
                    if (m_isChangePTS == false)
                    {
                        File.Delete( GetTempESFileName());
                    }
                }
            }
            // Nulling the fields makes a second call do nothing, since every step checks them
            // first.
            m_fs = null;
            m_bw = null;
            m_br = null;
        }

        protected AuthAppResult RenameESFile()
        {
            try
            {
                // The temp file is opened with FileShare.None, so it has to be closed by
                // CloseESFile first. File.Delete does not fail when the target is absent, so a
                // first encode with no existing output also succeeds.
                File.Delete(m_esFileName);
                File.Move(GetTempESFileName(), m_esFileName);
            }
            catch (Exception e)
            {
                // A failure in either the delete or the move is logged and reported as Error.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                               e.Message);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        #region WriteSegment
        /// <summary>
        /// m_dataBuffのSegmentを、ESファイルに書き出す。
        /// </summary>
        /// <param name="segment">書き出すSegment</param>
        /// <returns>処理結果</returns>
        protected AuthAppResult WriteSegment(Segment segment)
        {
            AuthAppResult result = null;
            
            // Writes from the start of m_dataBuff, so the segment must have just been encoded
            // there.
            result = WriteESFile(m_bw, m_dataBuff, 0, segment.Length);

            if (result.IsResultSuccess)
            {
                // Example: an offset of 1000 and a 40-byte segment give 1040. On failure the
                // offset is left as it was.
                m_esFileOffset += segment.Length;
            }
            return result;
        }
        #endregion

        #region WriteMUIFile
        /// <summary>
        /// 単一のSegmentをMUIファイルに書き出す
        /// </summary>
        /// <param name="segment">単一のSegment。これをMUIファイルに書き出す。</param>
        /// <returns>処理結果</returns>
        protected AuthAppResult WriteMUIFile( Segment segment )
        {
            AuthAppResult result = null;

            // Normal mode adds a new MUI item; change-PTS mode only calls ChangeMUIItemPTSDTS with
            // this segment's type and timestamps.
            if (m_isChangePTS == false)
            {
                // Segments longer than MAX_SIZEOF_SEGMENT_DATA are passed together with their
                // bytes from m_dataBuff, with the length cast to Int32; shorter ones are added by
                // length alone.
                if (segment.Length > MAX_SIZEOF_SEGMENT_DATA)
                {
                    result = m_muiManager.AddItem(segment.ESSegmentType,
                                                  segment.DTS,
                                                  segment.PTS,
                                                  m_dataBuff,
                                                  (Int32)segment.Length);
                }
                else
                {
                    result = m_muiManager.AddItem(segment.ESSegmentType,
                                                  segment.Length,
                                                  segment.DTS,
                                                  segment.PTS);
                }
            }
            else
            {
                result = m_muiManager.ChangeMUIItemPTSDTS(segment.ESSegmentType, segment.DTS, segment.PTS);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// ODSがODSByPngかODSかで出力先ファイル名が異なるために、
        /// 場合わけを行ったファイルの存在を見る条件文です
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        protected Boolean IsFileExist(StillImage image)
        {
            // Returns true when the image can be found; otherwise it logs FileNotFound with the
            // missing name and returns false. An ODS asset linked to an original image passes if
            // either its own file or the original exists, and when neither exists the message
            // names both.
            String fileName = null;
            // ODSとODSByPngの扱いでファイルの存在を見る手法が異なる
            if (m_isRebuildEnc == false)
            {
                // Without rebuild, the image's own file is checked first, and a linked original is
                // consulted only when that file is missing.
                if (!image.IsFileExist())
                {
                    if (image.CodingType == CodingType.Still_OSDImage)
                    {
                        OdsAsset odsAsset = (OdsAsset)image;
                        if (odsAsset.OrigImage != null)
                        {
                            if (!odsAsset.OrigImage.IsFileExist())
                            {
                                // ODSByPngに含まれるODSとPNGのどちらも無い時にはエラーを表示
                                fileName = String.Format("both {0} and {1}", odsAsset.FilePath, odsAsset.OrigImage.FilePath);
                            }
                        }
                        else
                        {
                            fileName = odsAsset.FilePath;
                        }
                    }
                    else
                    {
                        fileName = image.FilePath;
                    }
                }
            }
            else
            {
                // RebuildEncが引数としてtrueで来る時は、存在チェックが不要な場合もある
                if (image.CodingType == CodingType.Still_OSDImage)
                {
                    // With rebuild, a linked ODS is tested together with its original image, and
                    // an unlinked ODS or any other image is tested on its own file.
                    OdsAsset odsAsset = (OdsAsset)image;
                    if (odsAsset.OrigImage != null)
                    {
                        if (!odsAsset.OrigImage.IsFileExist() && !odsAsset.IsFileExist())
                        {
                            fileName = String.Format("both {0} and {1}", odsAsset.FilePath, odsAsset.OrigImage.FilePath);
                        }
                    }
                    else
                    {
                        if (!odsAsset.IsFileExist())
                        {
                            fileName = odsAsset.FilePath;
                        }
                    }
                }
                else // CodingType.OdsByPng以外
                {
                    if (!image.IsFileExist())
                    {
                        fileName = image.FilePath;
                    }
                }
            }


            // fileName stays null when nothing is missing.
            if (fileName == null)
                return true;

            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FileNotFound", fileName);
            return false;

        }

        public void GetOmittedODSDataLengthAndOffset(Segment_ODS ods, out UInt64 dataLength, out UInt64 dataOffset)
        {
            // Both outputs start at zero. IG segments and non-omitted ODS use the segment's own
            // Length and ESFileOffset; only an omitted PG ODS asks the PG ODS manager, which is
            // why m_odsManager is cast only on that path.
            dataLength = 0;
            dataOffset = 0;

            if (m_codingType == CodingType.InteractiveGraphics || ods.CanOmitt == false)
            {
                dataLength = ods.Length;
                dataOffset = ods.ESFileOffset;
                return;
            }

            ((ODSManager_PG)m_odsManager).GetOmittedODSDataLengthAndOffset(ods, out dataLength, out dataOffset);
        }

        protected AuthAppResult CheckContinuingESAsset()
        {
            // Each neighbour that is set must share this asset's coding type, video width, video
            // height and frame rate, and the boundary between them must be an epoch continuation.
            // The first rule that fails is logged and returns Error; with no neighbours set the
            // result is Success.
            GraphBaseAsset asset = (GraphBaseAsset)m_asset;

            if (m_prevESAsset != null)
            {
                GraphBaseAsset prevAsset = (GraphBaseAsset)m_prevESAsset;
                if (asset.CodingType != prevAsset.CodingType)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_CodingTypeOfAssetDoesNotAccordWithPreviousESAsset");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // A virtual previous asset is rejected because its ES has not been encoded yet.
                if (prevAsset.IsVirtual)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_PerviousESIsNotEncoded", m_prevESAsset.Name);
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                if (prevAsset.VideoHeight != asset.VideoHeight ||
                    prevAsset.VideoWidth != asset.VideoWidth ||
                    prevAsset.FrameRate != asset.FrameRate)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "VideoParameterDoesNotAccordWithPreviousESAsset");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // This asset's first display set must be EpochContinue; with no epochs, or no
                // display sets in the first epoch, the check is skipped.
                if(asset.Epochs.Count > 0)
                {
                    // このESAssetの最初のEPOCHが、EpochContinueではない
                    IGPGEpoch epoch = (IGPGEpoch)asset.Epochs[0];
                    if (epoch.DisplaySets.Count > 0)
                    {
                        IGPGDisplaySet ds = (IGPGDisplaySet)epoch.DisplaySets[0];
                        if (ds.EpochFlag != EpochFlag.EpochContinue)
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_PerviousESAssetWasAppointedButThisAssetIsNotStartFromEpochContinue");
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                    }
                }
            }

            if (m_nextESAsset != null)
            {
                GraphBaseAsset nextAsset = (GraphBaseAsset)m_nextESAsset;
                if (asset.CodingType != nextAsset.CodingType)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_CodingTypeDoesNotAccordWithNextESAsset");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
                if (nextAsset.VideoHeight != asset.VideoHeight ||
                    nextAsset.VideoWidth != asset.VideoWidth ||
                    nextAsset.FrameRate != asset.FrameRate)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "VideoParameterDoesNotAccordWithNextESAsset");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // The flag defaults to EpochStart. When this asset is PG, the next asset is cast
                // to PGAsset and supplies FirstEpochCompositionState; otherwise a next asset with
                // no epochs or no first display set keeps EpochStart and fails the check below.
                EpochFlag nextEpochFlag = EpochFlag.EpochStart;
                if (m_asset.ObjectType == ObjectType.PG)
                {
                    nextEpochFlag = ((PGAsset)nextAsset).FirstEpochCompositionState;
                }
                else
                {
                    if (nextAsset.Epochs.Count != 0)
                    {
                        // 次のESAssetの最初のEPOCHのフラグを取得
                        IGPGEpoch epoch = (IGPGEpoch)nextAsset.Epochs[0];
                        if (epoch.DisplaySets.Count > 0)
                        {
                            IGPGDisplaySet ds = (IGPGDisplaySet)epoch.DisplaySets[0];
                            nextEpochFlag = ds.EpochFlag;
                        }
                    }
                }


                if (nextEpochFlag != EpochFlag.EpochContinue)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_NextESAssetIsNotStartFromEpochContinue");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        protected AuthAppResult CheckEC_PTSDTS_ByMUI()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Analyzes the previous ES asset's MUI data to get its last CS, WDS and END
            // timestamps.
            MUIAnalyzer analyzer = new MUIAnalyzer((GraphBaseAsset)m_prevESAsset);
            result = analyzer.Analyze();
            if (!result.IsResultSuccess)
            {
                return result;
            }

            // ３つの値の判定（PTS/DTSの）を踏ん張る
            // CS.DTS ≧ PrevCSPTS
            // PrevCSPTS + 最小間隔 ≦ CS.PTS
            // PrevENDPTS ≦ CS.DTS
            UInt64 incertMiliSecond = 0;
            // IG also requires the first ICS DTS not to be below the previous last ICS PTS, and
            // uses one frame duration as the minimum interval. PG uses the previous last CS PTS
            // minus its last WDS PTS.
            if (m_codingType == CodingType.InteractiveGraphics)
            {
                if (m_topCSDTS < analyzer.LastCSPTS)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheDTSOfFirstICSIsLessThanPTSOfPreviousICS");
                    return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
                }

                incertMiliSecond = m_frameDuration;
            }
            else
            {
                incertMiliSecond = analyzer.LastCSPTS - analyzer.LastWDSPTS;
            }

            // Example: a last CS PTS of 9000 with an interval of 1500 needs a first CS PTS of at
            // least 10500, so 10400 returns InvalidValue_PTS.
            if (analyzer.LastCSPTS + incertMiliSecond > m_topCSPTS)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ThePTSOfFirstICSOrPCSIsLessThanPTSOfPreviousICSOrPCSPlusMinimumInterval");
                return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
            }

            // The previous END PTS must not exceed the first CS DTS; an END at 12000 with a DTS of
            // 11000 fails.
            if (analyzer.LastENDPTS > m_topCSDTS)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheDTSOfFirstICSOrPCSIsLessThanPTSOfPreviousEND");
                return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
            }

            // Still the analyzer's successful result at this point.
            return result;
        }

        // ODSByPngの場合に、outputFolder内でODSに参照実体があるかどうか
        // ( + Pngの参照実体も)
        protected AuthAppResult GetOdsAssetByPng(StillImage image, OdsAsset odsAsset_in, out OdsAsset odsAsset_out)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            odsAsset_out = null;

            // The input asset is returned unchanged when it has no original image or when its
            // original is this same image path.
            if (odsAsset_in.OrigImage == null)
            {
                odsAsset_out = odsAsset_in;
            }
            else if(odsAsset_in.OrigImage.FilePath == image.FilePath)
            {
                odsAsset_out = odsAsset_in;
            }
            else
            {
                // Otherwise one new OdsAsset is made per image path and cached, so repeated calls
                // with the same path return the same object until ResetNewODSList. It copies
                // location, size and hash from the input and is named after the image with .ods.
                if (m_newODSList.Contains(image.FilePath))
                {
                    odsAsset_out = (OdsAsset)m_newODSList[image.FilePath];
                }
                else
                {
                    result = m_assetFactory.NewODS(ref odsAsset_out);
                    // If the factory fails, nothing is cached and the failing result is returned.
                    if (result.IsResultSuccess)
                    {
                        odsAsset_out.FilePath = odsAsset_in.FilePath;
                        odsAsset_out.DataLength = odsAsset_in.DataLength;
                        odsAsset_out.DataOffset = odsAsset_in.DataOffset;
                        ((StillImage)odsAsset_out).Width = ((StillImage)odsAsset_in).Width;
                        ((StillImage)odsAsset_out).Height = ((StillImage)odsAsset_in).Height;
                        ((StillImage)odsAsset_out).HashValue = ((StillImage)odsAsset_in).HashValue;
                        odsAsset_out.Name = Path.GetFileNameWithoutExtension(image.FilePath) + ".ods";
                        odsAsset_out.OrigImage = image;

                        // Hashtable.Add throws on a duplicate key; the Contains check above
                        // ensures each path is added only once.
                        m_newODSList.Add(image.FilePath, odsAsset_out);
                    }
                }
            }

            return result;
        }

        protected void ResetNewODSList()
        {
            // Later GetOdsAssetByPng calls then build fresh assets instead of reusing cached ones.
            m_newODSList.Clear();        
        }

        protected void CopyOdsAsset(OdsAsset dst, OdsAsset src)
        {
            // Only the location fields are copied; dst keeps its own size, hash, name and original
            // image.
            dst.FilePath = src.FilePath;
            dst.DataOffset = src.DataOffset;
            dst.DataLength = src.DataLength;
        }
    }
}
