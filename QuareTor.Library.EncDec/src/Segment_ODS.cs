/*
 * Builds and parses object definition segments that carry one run-length-coded image, split into
 * several fragments. For output, FullEncode calls PrepareEncodeData, which fills the shared
 * m_segmentDataBuff in one of two ways: it copies the packed bytes back out of an existing ES file
 * (OpenESFile, then SetOdsPackData), or it RLE-packs the pixels of a still image. FullEncode then
 * writes each fragment, with its header, into the caller's buffer. ReEncode instead re-emits
 * stored segment bytes, with only the ID and version rewritten. Decode runs once per incoming
 * fragment and keeps sequence flags, PTS/DTS and a running length in fields between calls, until
 * the last fragment sets the asset's DataLength.
 */
using System;
using System.IO;
using static QuareTor.Library.EncDec.MUIManager;
using QuareTor.Objects.Asset;
using QuareTor.Common.Interface;
using QuareTor.Library.EncDec;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
    public class Segment_ODS : FragmentalSegment
    {
        /// <summary>
        /// Pixels supplied from outside when IsBdn is set; PrepareEncodeData then packs these
        /// instead of reading the image file.
        /// </summary>
        private StillImage.PixelData m_PixelData;
        /// <summary>
        /// Divisor used by GetDecodeDuration, chosen by the constructor from the coding type.
        /// </summary>
        private double m_rd = 0;
        /// <summary>
        /// Reader and stream opened by OpenESFile. SetOdsPackData closes both and nulls them on
        /// every path after a successful open.
        /// </summary>
        private BinaryReader m_br = null;
        private FileStream m_fs = null;
        private bool m_isEncoded = false;
        private long m_imageAssetID = 0;
        private bool m_isUsed = false;
        /// <summary>
        /// -1 is both the initial value and the value Initialyze restores.
        /// </summary>
        private int m_compositionObjectIdx = -1;
        private int m_compositionObjectIdx2 = -1;
        private OdsAsset m_odsAsset_compositionObjectIdx2 = null;
        /// <summary>
        /// Sum of segment_size over the fragments Decode has seen in the current sequence. It is
        /// written to the asset's DataLength when the last fragment arrives.
        /// </summary>
        private ulong m_dataLength = 0;
        private bool m_canOmitt = false;
        private ulong m_esFileOffset = 0;
        /// <summary>
        /// Position in the ES file of the first stored fragment, where SetOdsPackData starts
        /// reading.
        /// </summary>
        private ulong m_dataOffset_org = 0;
        private bool m_IsBdn = false;

        #region Constructor
        public Segment_ODS(
            CodingType codingType,
            SegmentManager segmentManager,
            byte[] segmentDataBuff) 
            :
            base(codingType, segmentManager)
        {
            this.m_segmentDataBuff = segmentDataBuff;
            this.m_segmentType = ESSegmentType.ODS;

            // Presentation graphics gets twice the divisor of other types, so the same image size
            // yields half the decode duration.
            if (this.m_codingType == CodingType.PresentionGraphics)
            {
                this.m_rd = 128 * Math.Pow(10.0, 6.0);
            }
            else
            { 
                this.m_rd = 64 * Math.Pow(10.0, 6.0);
            }
        }
        #endregion

        #region Properties
        public bool Used
        {
            get { return m_isUsed; }
            set { m_isUsed = value; }
        }

        public bool IsEncoded
        {
            get { return m_isEncoded; }
            set { m_isEncoded = value; }
        }

        public long ImageAssetID
        {
            get { return m_imageAssetID; }
            set { m_imageAssetID = value; }
        }

        public int CompositionObjectIdx
        {
            get { return m_compositionObjectIdx; }
            set { m_compositionObjectIdx = value; }
        }

        public int CompositionObjectIdx2
        {
            get { return m_compositionObjectIdx2; }
            set { m_compositionObjectIdx2 = value; }
        }

        public OdsAsset ODSAsset_CompositionObjectIdx2
        {
            get { return m_odsAsset_compositionObjectIdx2; }
            set { m_odsAsset_compositionObjectIdx2 = value; }
        }

        public bool CanOmitt
        {
            get { return m_canOmitt; }
            set { m_canOmitt = value; }
        }

        public ulong ESFileOffset
        {
            get { return m_esFileOffset; }
            set { m_esFileOffset = value; }
        }

        public bool IsBdn
        {
            get { return m_IsBdn; }
            set { m_IsBdn = value; }
        }

        public StillImage.PixelData PixelData
        {
            get { return m_PixelData; }
            set { m_PixelData = value; }
        }

        public ulong DataOffset_org
        {
            get { return m_dataOffset_org; }
            set { m_dataOffset_org = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets encoding and placement state only; Used, CanOmitt, IsBdn, PixelData, ImageAssetID
        /// and the decode length keep their values.
        /// </summary>
        public override void Initialyze()
        {
            m_isEncoded = false;
            m_compositionObjectIdx = -1;
            m_compositionObjectIdx2 = -1;
            m_odsAsset_compositionObjectIdx2 = null;
            m_esFileOffset = 0;
            m_dataOffset_org = 0;

            base.Initialyze();
        }

        /// <summary>
        /// Copies identity, sequence flags and placement fields, sharing src's asset reference;
        /// PixelData, IsEncoded, IsBdn and ImageAssetID are not copied.
        /// </summary>
        public virtual void Copy(Segment_ODS src)
        {
            this.m_ID = src.ID;
            this.m_versionNumber = src.VersionNumber;
            this.m_asset = src.Asset;
            this.m_first_in_sequence_flag = src.FirstInSequence;
            this.m_last_in_sequence_flag = src.LastInSequence;
            this.m_isUsed = src.Used;
            this.m_compositionObjectIdx = src.CompositionObjectIdx;
            this.m_compositionObjectIdx2 = src.CompositionObjectIdx2;
            this.m_esFileOffset = src.ESFileOffset;
            this.m_canOmitt = src.CanOmitt;
            this.m_dataOffset_org = src.DataOffset_org;
            this.m_odsAsset_compositionObjectIdx2 = src.ODSAsset_CompositionObjectIdx2;
        }

        /// <summary>
        /// rle encode the pixel data.
        /// </summary>
        /// <param name="isRebuildEnc">Flag to rebuild the ES file, if the ImageAsset exists.</param>
        private AuthAppResult PrepareEncodeData(bool isRebuildEnc, CodingType codingType, IAssetObject parentAsset)
        {
            StillImage.PixelData stLocalPixelData = new StillImage.PixelData();
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            StillImage localImageAsset = null;
            bool isProcessingNecessary = false;
            int enc_imageWidth = 0;

            // For an ODS asset, the source is the original image on a rebuild; otherwise the
            // stored ES data is tried first, and the original image is the fallback.
            if (((AbstractAsset)m_asset).CodingType == CodingType.Still_OSDImage)
            {
                OdsAsset odsAsset = (OdsAsset)m_asset;
                if (isRebuildEnc && odsAsset.OrigImage != null && odsAsset.OrigImage.IsFileExist())
                {
                    localImageAsset = odsAsset.OrigImage;
                }
                else
                {
                    if (odsAsset.IsFileExist())
                    {
                        // On success, the stored packed data is used as is and no RLE packing
                        // follows; FullEncode sets m_remainDataSize afterwards for this path.
                        appResult = SetOdsPackData(m_segmentDataBuff);
                        if (appResult.IsResultSuccess) return appResult;
                    }

                    // A failed copy is remembered so that the recovery from the linked image is
                    // logged at the end.
                    if (!appResult.IsResultSuccess) isProcessingNecessary = true;

                    if (odsAsset.OrigImage != null)
                    {
                        if (odsAsset.OrigImage.IsFileExist())
                        {
                            localImageAsset = odsAsset.OrigImage;
                            // Replaces the failure code from SetOdsPackData so that encoding
                            // continues from the original image.
                            appResult.Code = AuthAppResultCode.Success;
                        }
                        else
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ODSFileIsBrokenOrMissing",
                                new string[] { odsAsset.FilePath, odsAsset.OrigImage.FilePath });
                            // Keeps an earlier failure code; otherwise reports FileNotFound.
                            if (appResult.IsResultSuccess) appResult.Code = AuthAppResultCode.FileNotFound;
                            return appResult;
                        }
                    }
                    else
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ESFileIsBrokenOrMissing",
                            new string[] { odsAsset.FilePath });
                        if (appResult.IsResultSuccess) appResult.Code = AuthAppResultCode.FileNotFound;
                        return appResult;
                    }
                }
            }
            else
            {
                localImageAsset = (StillImage)m_asset;
            }

            enc_imageWidth = 0;

            // Width handed to the packer: the parent IG asset's video width for interactive
            // graphics (parentAsset must then be an IGAsset), and 4096 otherwise.
            if (codingType == CodingType.InteractiveGraphics)
            {
                IGAsset igAsset = (IGAsset)parentAsset;
                enc_imageWidth = igAsset.VideoWidth;
            }
            else
            {
                enc_imageWidth = 4096;
            }

            // Any exception while getting pixel data is logged and returned as ImageFileReadError.
            try
            {
                if (this.IsBdn)
                {
                    // If BDN, PixelData has make at already.
                    stLocalPixelData = this.PixelData;
                }
                else
                {
                    // Any non-zero return from GetImageData counts as a read failure.
                    if (localImageAsset.GetImageData(out stLocalPixelData) != 0)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredWhenReadingTheImageFile",
                            new string[] { localImageAsset.FilePath });
                        return new AuthAppResult(AuthAppResultCode.ImageFileReadError);
                    }
                }
                /* Free image data. */
                localImageAsset.FreeData();
            }

            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);

                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredWhenReadingTheImageFile",
                    new string[] { localImageAsset.FilePath });

                return new AuthAppResult(AuthAppResultCode.ImageFileReadError);
            }
            // Packs the pixels into m_segmentDataBuff from index 0; the return value is the packed
            // length, and 0 means packing failed.
            m_segmentDataSize = (uint)(CRunLength.Pack_RunLength(stLocalPixelData.data, stLocalPixelData.height, stLocalPixelData.width, m_segmentDataBuff, 0, enc_imageWidth));

            if (m_segmentDataSize == 0)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "RunLengthEncodingError",
                    new string[] { localImageAsset.FilePath });
                appResult.Code = AuthAppResultCode.RunLengthError;
                return appResult;
            }

            m_remainDataSize = m_segmentDataSize;

            if (appResult.IsResultSuccess)
            {
                if (isProcessingNecessary)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "AboveErrorWasRecoveredByReadingTheLinkedPngOrTiffFile");
                }
            }

            return appResult;

        }

        /// <summary>
        /// Copies only the object data of the stored fragments into packData, skipping a 14-byte
        /// header on the first fragment and a 7-byte header on each later one. Every fragment but
        /// the last is taken as 0xFFF2 bytes. For DataLength 70000, it reads 65508 bytes, then
        /// 4471, leaving m_segmentDataSize at 69979.
        /// </summary>
        private AuthAppResult SetOdsPackData(byte[] packData)
        {
            AuthAppResult appResult = null;
            uint read_size_org;
            // Header size of the first fragment; it becomes 7 after the first pass.
            uint ods_header_size = 14;
            uint read_size = 0;
            uint read_offset = 0;

            m_segmentDataSize = 0;
            OdsAsset asset = (OdsAsset)m_asset;

            if ((appResult = this.OpenESFile(asset.FilePath)).IsResultSuccess == false) return appResult;

            read_size_org = (uint)asset.DataLength;

            // The streams are closed here because a failed initial seek returns before the cleanup
            // after the loop.
            if ((appResult = EncDecCommon.SeekESFile(this.m_fs, this.m_dataOffset_org, System.IO.SeekOrigin.Begin)).IsResultSuccess
                == false)
            {
                /* Close the ES file. */
                this.m_fs.Close();

                /* Close the BinaryReader. */
                this.m_br.Close();

                m_fs = null;
                m_br = null;

                return appResult;
            }

            while (read_size_org > 0)
            {
                if ((appResult = EncDecCommon.SeekESFile(m_fs, ods_header_size, System.IO.SeekOrigin.Current)).IsResultSuccess == false)
                {
                    break;
                }

                // A remainder of 0xFFF2 or more means a full fragment; anything smaller is the
                // final one.
                if (read_size_org >= (0xFFF2))
                {
                    read_size = 0xFFF2 - ods_header_size;
                }
                else
                {
                    read_size = read_size_org - ods_header_size;
                }

                // A seek or read failure ends the loop with that failure as the result; bytes
                // already copied stay counted in m_segmentDataSize.
                if ((appResult = EncDecCommon.ReadESFile(m_br, packData, read_offset, read_size)).IsResultSuccess == false)
                {
                    break;
                }

                m_segmentDataSize += read_size;
                read_offset += read_size;
                // Removes the whole fragment, header included, from the bytes still to read.
                read_size_org -= (read_size + ods_header_size);
                ods_header_size = 7;
            }

            /* Close the ES file. */
            this.m_fs.Close();

            /* Close the BinaryReader. */
            this.m_br.Close();

            m_fs = null;
            m_br = null;

            return appResult;
        }

        /// <summary>
        /// Returns ceil(720000 × height × width / m_rd). For example, a 1920×1080 image under
        /// presentation graphics gives 720000 × 2073600 / 128000000 = 11664.
        /// </summary>
        public override UInt64 GetDecodeDuration()
        {
            double n;
            StillImage asset = (StillImage)m_asset;

            n = Math.Ceiling(720000 * asset.Height * asset.Width / m_rd);
            return (UInt64)n;
        }

        public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
        {
            return new AuthAppResult(AuthAppResultCode.Error);
        }

        /// <summary>
        /// Fills m_segmentDataBuff through PrepareEncodeData, then writes it into dataBuff at
        /// offset as a chain of segments sized by GetNextFragmentData, each a header followed by
        /// its slice of packed data. m_length ends as the total bytes written; above 0x100000 the
        /// result is SizeOverFlow, although the bytes are already in dataBuff by then.
        /// </summary>
        public AuthAppResult FullEncode(byte[] dataBuff, ulong offset, bool isRebuildEnc, CodingType codingType, IAssetObject parentAsset)
        {
            AuthAppResult appResult = null;
            ulong dataOffset = offset;
            ulong read_size = 0;
            ulong read_offset = 0;
            StillImage odsAsset = (StillImage)m_asset;

            m_offset = 0;

            if ((appResult = PrepareEncodeData(isRebuildEnc, codingType, parentAsset)).IsResultSuccess == false) return appResult;

            // Set again because the ES-copy path of PrepareEncodeData returns before setting it.
            m_remainDataSize = m_segmentDataSize;

            while ((read_size = this.GetNextFragmentData(ref read_offset)) != 0)
            {
                // The first fragment has a 14-byte header: type, 2-byte length, 2-byte ID,
                // version, sequence descriptor, 3-byte object_data_length, then 2-byte width and
                // 2-byte height.
                if (FirstInSequence == 1)
                {
                    dataBuff[offset++] = (byte)ESSegmentType.ODS;
                    // The length field counts the bytes after itself: 2 ID + 1 version + 1
                    // descriptor + 3 object length + 4 width and height = 11, plus the payload.
                    ulong dataLength = (ulong)(read_size + 4 + 7);

                    dataBuff[offset++] = (byte)(dataLength >> 8);
                    dataBuff[offset++] = (byte)dataLength;

                    dataBuff[offset++] = (byte)(ID >> 8);
                    dataBuff[offset++] = (byte)ID;
                    dataBuff[offset++] = (byte)VersionNumber;

                    dataBuff[offset++] = SequenceDescriptor;

                    // object_data_length: length of ODS information
                    // object_data_length = read_size + 4(width + height)
                    dataBuff[offset++] = (byte)((this.m_segmentDataSize + 4) >> 16);
                    dataBuff[offset++] = (byte)((this.m_segmentDataSize + 4) >> 8);
                    dataBuff[offset++] = (byte)(this.m_segmentDataSize + 4);
                    dataBuff[offset++] = (byte)(odsAsset.Width >> 8);
                    dataBuff[offset++] = (byte)odsAsset.Width;
                    dataBuff[offset++] = (byte)(odsAsset.Height >> 8);
                    dataBuff[offset++] = (byte)odsAsset.Height;
                }
                else
                {
                    // Later fragments have a 7-byte header with no object length or size, so their
                    // length field is the payload plus 4.
                    dataBuff[offset++] = (byte)ESSegmentType.ODS;

                    ulong dataLength = read_size + 4;

                    dataBuff[offset++] = (byte)(dataLength >> 8);
                    dataBuff[offset++] = (byte)dataLength;

                    dataBuff[offset++] = (byte)(ID >> 8);
                    dataBuff[offset++] = (byte)ID;
                    dataBuff[offset++] = (byte)VersionNumber;

                    dataBuff[offset++] = SequenceDescriptor;
                }

                // Copies this fragment's slice of packed data, starting at the read_offset that
                // GetNextFragmentData returned.
                Array.Copy(m_segmentDataBuff, (Int64)read_offset, dataBuff, (Int64)offset, (Int64)read_size);
                offset += read_size;
            }
            this.m_length = (uint)(offset - dataOffset);

            if (this.m_length > 0x100000)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheSizeOfODSExceedAllowableSize",
                    new object[] { odsAsset.Name, 0x100000u, this.m_length });
                return new AuthAppResult(AuthAppResultCode.SizeOverFlow);
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Re-emits the full stored segments from m_segmentDataBuff, rewriting only the ID and
        /// version at bytes 3 to 5 of each fragment, stepping 0xFFF2 bytes per fragment. For
        /// DataLength 70000, it patches at offsets 3 and 65525.
        /// </summary>
        public AuthAppResult ReEncode(byte[] dataBuff, ulong offset)
        {
            OdsAsset asset = (OdsAsset)m_asset;
            int data_length = (int)asset.DataLength;

            // sett id.
            for (int id_offset = 3; data_length > 0; data_length -= (0xFFF2))
            {
                m_segmentDataBuff[id_offset] = (byte)(ID >> 8);
                m_segmentDataBuff[id_offset + 1] = (byte)ID;
                m_segmentDataBuff[id_offset + 2] = (byte)VersionNumber;

                id_offset += (0xFFF2);
            }

            Array.Copy(m_segmentDataBuff, 0, dataBuff, (Int64)offset, (Int64)asset.DataLength);
            m_length = (uint)asset.DataLength;

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Called once per fragment with offset at the sequence descriptor byte: the top bit is the
        /// first flag, the next bit is the last flag, and the remaining 6 bits are skipped.
        /// </summary>
        public override AuthAppResult Decode(MuiItem muiItem, byte[] dataBuff, ulong offset)
        {
            byte first_in_sequence_flag;
            byte last_in_sequence_flag;
            OdsAsset odsAsset = (OdsAsset)m_asset;
            ODS.CBitAccess bitAccess = new ODS.CBitAccess();
            bitAccess.Init(dataBuff, (Int32)offset);

            first_in_sequence_flag = (byte)bitAccess.GetValue(1);
            last_in_sequence_flag = (byte)bitAccess.GetValue(1);

            bitAccess.AddStartBit(6);

            // A new first fragment while an earlier sequence is still open is rejected.
            if (this.m_first_in_sequence_flag == 1 && first_in_sequence_flag == 1)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidFirstInSequenceFlagWasFoundInODS");
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }

            // Decode clears any stored last flag it sets before returning, so a set value here was
            // put in place outside Decode.
            if (this.m_last_in_sequence_flag == 1)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidLastInSequenceFlagWasFoundInODS");
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }

            this.m_first_in_sequence_flag = first_in_sequence_flag;
            this.m_last_in_sequence_flag = last_in_sequence_flag;

            if (this.m_first_in_sequence_flag == 1)
            {
                // The 24-bit object data length and the 16-bit width and height follow the
                // descriptor only in the first fragment.
                this.m_segmentDataSize = bitAccess.GetValue(24);

                // Width and height for still image only
                ((StillImage)odsAsset).Width = (uint)bitAccess.GetValue(16);
                ((StillImage)odsAsset).Height = (uint)bitAccess.GetValue(16);
                this.m_PTS = muiItem.PTS;
                this.m_DTS = muiItem.DTS;
                this.m_dataLength = muiItem.segment_size;
            }
            else
            {
                // Every continuation fragment must carry the first fragment's PTS and DTS.
                if (this.m_PTS != muiItem.PTS || this.m_DTS != muiItem.DTS)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPTSOrDTSWasFoundInODS");
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
                this.m_dataLength += muiItem.segment_size;
            }

            // An object held in a single fragment has both flags set and completes in this same
            // call.
            if (this.m_last_in_sequence_flag == 1)
            {
                m_first_in_sequence_flag = 0;
                m_last_in_sequence_flag = 0;
                ((OdsAsset)(this.Asset)).DataLength = this.m_dataLength;
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Opens the file read-only while allowing other readers, and leaves m_fs and m_br open for
        /// the caller to close.
        /// </summary>
        private AuthAppResult OpenESFile(string fileName)
        {
            try
            {
                this.m_fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.m_br = new BinaryReader(this.m_fs);
            }
            catch (DirectoryNotFoundException e)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
                return new AuthAppResult(AuthAppResultCode.DirectoryNotFound);
            }

            catch (Exception e)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredWhenReadingTheESFile");
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        #endregion
    }
}
