/*
 * Decodes an ES file segment by segment, following the order given by the MUI manager. The file is
 * opened read-only, and each segment body is read into one shared buffer while m_esFileOffset
 * advances. The body is then handed to the current segment manager together with the segment's
 * start offset. For coding types other than TextSubtitle, composition segments (PCS/ICS) go first
 * to APDisplaySetManager, which can have the whole display set skipped up to its END segment. A
 * later epoch start resets the segment managers and counts a new epoch, and ComputeHashOfODSAsset
 * reopens the file separately to hash the decoded ODS assets.
 */
using System;
using System.IO;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

using QuareTor.Objects.Asset;

using static QuareTor.Library.EncDec.MUIManager;

using QuareTor.Library;
using QuareTor.Library.ODS;

using QuareTor.UI.Log;
using QuareTor.Resource;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// Decoder クラスの概要の説明です
    /// 複数のサブクラスで共用する変数、メソッドの定義をしています。
    /// </summary>
    public abstract class Decoder : EncDecCommon
    {

        /// <summary>
        /// Size of the shared segment buffer: 1920 * 1080 = 2,073,600 bytes; ReadSegment always
        /// fills it from index 0.
        /// </summary>
        private const uint dataBuffSize = 1920 * 1080;

        /// <summary>
        /// Wraps the same FileStream as m_fs, so reads through it and seeks through m_fs move one
        /// shared position.
        /// </summary>
        private BinaryReader m_br = null;

        /// <summary>
        /// m_dataBuff
        /// </summary>
        protected byte[] m_dataBuff = null;

        /// <summary>
        /// Created only when the coding type is not TextSubtitle; SetFrameRate checks it for null
        /// before use.
        /// </summary>
        private APDisplaySetManager m_apDisplaySetManager = null;
        #region コンストラクタ

        /// <summary>
        /// Decoder の新しいインスタンスを初期化します。
        /// </summary>
        public Decoder(QuareTor.Client.ProjectManager.ProjectMng pmng, CodingType codingType, string esFileName, string muiFileName) :
            base(pmng, codingType, EncDecMode.Dec, esFileName, muiFileName)
        {
            m_dataBuff = new byte[dataBuffSize];

            if (codingType != CodingType.TextSubtitle)
            {
                this.m_apDisplaySetManager = new APDisplaySetManager();
            }
        }
        /// <summary>
        /// Passes the frame rate to the AP display set manager, when one exists, before the base
        /// class stores it.
        /// </summary>
        protected void SetFrameRate(VideoFrameRate frameRate)
        {
            if (m_apDisplaySetManager != null)
            {
                m_apDisplaySetManager.FrameRate = frameRate;
            }
            base.SetFrameRate(frameRate);
        }
        protected ulong APInterval
        {
            get
            {
                return m_apDisplaySetManager.APInterval;
            }
        }
        #endregion

        #region ESファイル操作

        /// <summary>
        /// A missing directory gives DirectoryNotFound and any other exception gives
        /// ESFileReadError; the message is logged in both cases.
        /// </summary>
        protected AuthAppResult OpenESFile()
        {
            try
            {
                this.m_fs = new FileStream(m_esFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.m_br = new BinaryReader(m_fs);
            }
            catch (DirectoryNotFoundException ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                return new AuthAppResult(AuthAppResultCode.DirectoryNotFound);
            }
            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }
            return new AuthAppResult(AuthAppResultCode.Success);

        }
        /// <summary>
        /// Each stream is null-checked, so this can be called after OpenESFile failed part way.
        /// </summary>
        protected void CloseESFile()
        {
            if (this.m_fs != null)
            {
                this.m_fs.Close();
            }
            if (this.m_br != null)
            {
                this.m_br.Close();
            }
        }

        #region デコード

        /// <summary>
        /// ReadSegment
        /// </summary>
        /// <param name="muiItem"></param>
        /// <returns></returns>
        protected AuthAppResult ReadSegment(MuiItem muiItem)
        {

            // The offset is advanced before reading, so afterwards it points past the segment;
            // with offset 100 and size 20 it becomes 120, and DecodeSegment recovers the start as
            // 120 - 20 = 100.
            this.m_esFileOffset += muiItem.segment_size;
            return ReadESFile(this.m_br, m_dataBuff, 0, muiItem.segment_size);

        }
        /// <summary>
        /// Seeks relative to the current position and advances the offset the same way ReadSegment
        /// does, so both stay in step.
        /// </summary>
        private AuthAppResult SkipSegment(MuiItem muiItem)
        {
            this.m_esFileOffset += muiItem.segment_size;
            return SeekESFile(this.m_fs, muiItem.segment_size, SeekOrigin.Current);
        }
        protected void StartProgress()
        {
            // The progress total is the MUI item count, and skipped segments also call
            // AddProgress, so the bar can reach the total.
            StartProgress("Decoding ES file...", m_muiManager.NumberOfMuiItems);
        }
        protected AuthAppResult GetNextMUIItem(ref MuiItem muiItem)
        {
            return m_muiManager.GetNextMUIItem(ref muiItem);
        }

        /// <summary>
        /// SegmentのBodyをデコードする。
        /// </summary>
        /// <param name="muiItem"></param>
        /// <returns></returns>
        protected AuthAppResult DecodeSegment(MuiItem muiItem, ref bool isNoDisplayUpdateAP)
        {
            AuthAppResult result = null;

            // Reset first so the caller sees false unless a composition segment triggers a skip.
            isNoDisplayUpdateAP = false;

            if (muiItem.segment_type == ESSegmentType.PCS || muiItem.segment_type == ESSegmentType.ICS)
            {
                ODS.CBitAccess bitAccess = new ODS.CBitAccess();
                bitAccess.Init(m_dataBuff, 8);

                ushort compositionNumber = 0;
                EpochFlag epochFlag = EpochFlag.EpochStart;
                ESCompositionDescriptor.Decode(ref compositionNumber, ref epochFlag, bitAccess);

                // If CSFound reports the display set as not needed, this composition segment and
                // the rest of its set are never decoded or counted.
                isNoDisplayUpdateAP = this.m_apDisplaySetManager.CSFound(compositionNumber, epochFlag, muiItem.PTS);

                //不要なDSをスキップする場合
                if (isNoDisplayUpdateAP)
                {
                    return SkipDisplaySet();
                }

                // Because m_totalSegmentCount is still 0 for the first decoded segment, the first
                // epoch uses the managers as constructed, and only later epoch starts reset them.
                if (m_totalSegmentCount != 0 && epochFlag == EpochFlag.EpochStart)
                {
                    this.InitSegmentManagers();
                    this.m_totalEpochCount++;
                }

                if (m_totalSegmentCount != 0)
                {
                    this.ChangeCurrentSegmentManager();
                }
            }

            // Passes the segment's start offset, which is the current offset minus the segment
            // size.
            result = this.CurrentSegmentManager.DecodeSegment(muiItem, m_dataBuff, m_esFileOffset - muiItem.segment_size);

            if (!result.IsResultSuccess)
            {
                return result;
            }
            // Only successful decodes are counted, so a failed first segment leaves the epoch
            // logic treating the next one as first.
            m_totalSegmentCount++;

            return result;
        }

        /// <summary>
        /// Reads MUI items and seeks past each one until an END segment (which is itself skipped),
        /// until no item is returned, or until a call fails; it returns the last result.
        /// </summary>
        private AuthAppResult SkipDisplaySet()
        {
            AuthAppResult result = null;
            MuiItem muiItem = null;
            do
            {
                if (!(result = GetNextMUIItem(ref muiItem)).IsResultSuccess)
                {
                    break;
                }
                if (muiItem != null)
                {
                    if (!(result = SkipSegment(muiItem)).IsResultSuccess)
                    {
                        break;
                    }
                    AddProgress();
                    if (muiItem.segment_type == ESSegmentType.END)
                    {
                        break;
                    }
                }
            } while (muiItem != null);
            return result;
        }
        /// <summary>
        /// Decodes the descriptor and compares it with the type and length expected from the MUI
        /// item; both checks run, so both mismatches can be logged, and either one sets
        /// ESFileFormatError.
        /// </summary>
        public static AuthAppResult DecodeSegmentDescriptor(ESSegmentType segmentType, uint length,
            ref ESSegmentType segmentType_decoded, ref uint length_decoded,
            ODS.CBitAccess bitAccess)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Segment Descriptor のデコード
            ESSegmentDescriptor.Decode(ref segmentType_decoded, ref length_decoded, bitAccess);

            if (segmentType != segmentType_decoded)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnknownSegmentTypeWasFound");
                result.Code = AuthAppResultCode.ESFileFormatError;
            }
            if (length_decoded != length)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentLengthWasFound");
                result.Code = AuthAppResultCode.ESFileFormatError;
            }
            return result;
        }
        #endregion
        #region Assetの処理
        /// <summary>
        /// Hashes each ODS asset once per distinct ID: the first asset with an ID is decoded into
        /// displayBuff and hashed, and later assets with that ID copy its hash from the table.
        /// </summary>
        protected AuthAppResult ComputeHashOfODSAsset()
        {
            AuthAppResult result = null;
            System.Collections.ArrayList list = this.m_assetFactory.ODSAssetList;
            System.Collections.Hashtable table = new System.Collections.Hashtable();

            byte[] displayBuff = new byte[1920 * 1080 + 4];

            // An empty asset list returns Success without opening the file.
            if (list.Count == 0)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            DecodeODS decodeODS = new DecodeODS();
            if (!(result = decodeODS.OpenESFile(this.m_esFileName)).IsResultSuccess)
            {
                return result;
            }
            StartProgress("Preparing to adding Assets to DB...", (uint)list.Count);
            System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();

            for (int i = 0; i < list.Count; i++)
            {
                if (IsCancel())
                {
                    result.Code = AuthAppResultCode.Cancel;
                    break;
                }
                OdsAsset odsAsset = (OdsAsset)list[i];
                if (table.Contains(odsAsset.ID))
                {
                    OdsAsset tempOdsAsset = (OdsAsset)table[odsAsset.ID];
                    odsAsset.HashValue = tempOdsAsset.HashValue;
                }
                else
                {
                    if (!(result = decodeODS.Decode(odsAsset.DataLength, odsAsset.DataOffset, odsAsset.Width, odsAsset.Height, displayBuff)).IsResultSuccess)
                    {
                        break;
                    }
                    OdsAsset.ComputeHash(sha, odsAsset, displayBuff, null);

                    table.Add(odsAsset.ID, odsAsset);
                }

                AddProgress();
            }

            // Reached after a cancel or failed decode as well, so the second file handle is closed
            // on those paths too.
            decodeODS.CloseESFile();

            table.Clear();
            table = null;
            return result;
        }
        #endregion
        
        #endregion
    }
}
