/*
 * Builds a binary Segment_Key.inf file from a project's sequence key data. CreateFile checks its
 * arguments, then fills two tables for the first SKB_count SKBs. One holds the play item index of
 * each base play item within the SKB's base play list; the other holds the SK play list index that
 * an SK map file gives for each variant. It then writes both tables big-endian into the output
 * folder. Each step returns an AuthAppResult, and CreateFile stops at the first one that is not a
 * success.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.SequenceKey
{
    public class SegmentKeyFile
    {
        private const string SEGMENT_KEY_FILE_NAME = "Segment_Key.inf";
        private const int DUMMY_DATA_SIZE = 16;

        /// <summary>
        /// Null until CreateFile succeeds. After a failed call it keeps the path from the last
        /// successful call.
        /// </summary>
        private String m_filePath;

        public string FilePath
        {
            get { return m_filePath; }
        }


        /// <summary>
        /// ファイル取得
        /// </summary>
        /// <param name="pmng"></param>
        /// <param name="outputPath"></param>
        /// <returns></returns>
        public AuthAppResult CreateFile(ProjectMng pmng, string outputPath)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            //引数チェック
            result = CheckArgument(pmng, outputPath);
            if (result.IsResultSuccess == false)
            {
                return result;
            }

            // インデックスリスト取得
            int[,] segmentIdxList = new int[StreamLimitInfo.MaxNumOfSkb, StreamLimitInfo.NumOfSegment];
            result = GetSegmentIdxFromSegmentInfo(pmng, ref segmentIdxList);
            if (result.IsResultSuccess == false)
            {
                return result;
            }

            //スプリクトキー情報の取得
            SK_Info skInfo = (SK_Info)pmng.GetSkInfo();
            if (skInfo == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKInfoNotFound", new object[0]);
                return result;
            }

            //SKマップの解析
            int[,] variantList = new int[StreamLimitInfo.MaxNumOfSkb, StreamLimitInfo.MaxNumOfVariant];
            result = AnalyzeSKMap(skInfo, ref variantList);
            if (result.IsResultSuccess == false)
            {
                return result;
            }

            //Segment_Key.inf作成
            result = CreateSegmentKeyFile(pmng, skInfo, segmentIdxList, variantList, outputPath);
            if (result.IsResultSuccess)
            {
                m_filePath = MakeSegmentKeyFilePath(outputPath);
            }

            return result;
        }

        /// <summary>
        /// 引数チェック
        /// </summary>
        /// <param name="pmng"></param>
        /// <param name="outputPath"></param>
        /// <returns></returns>
        private static AuthAppResult CheckArgument(ProjectMng pmng, string outputPath)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (pmng == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ProjectManagerIsNotSet", new object[0]);
                return result;
            }

            // An empty path names no folder either; MakeSegmentKeyFilePath reads its last character.
            if (String.IsNullOrEmpty(outputPath))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "OutputFilePathIsNotSet", new object[0]);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// セグメント情報からセグメントインデックスを取得
        /// </summary>
        /// <param name="pmng"></param>
        /// <param name="segmentIdxList"></param>
        /// <returns></returns>
        private static AuthAppResult GetSegmentIdxFromSegmentInfo(ProjectMng pmng, ref int[,] segmentIdxList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            //スプリクトキー情報連想配列取得
            SK_Info skInfo = (SK_Info)pmng.GetSkInfo();
            if (skInfo == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKInfoNotFound", new object[0]);
                return result;
            }

            // SK_Info numbers SKBs and segments from 1, so each zero-based loop index is raised by
            // one before the lookup. The result is stored at the zero-based position.
            for (int skbIdx = 0; skbIdx < skInfo.SKB_count; skbIdx++)
            {
                //シーケンスキー対象のプレイリストの取得
                PlayList playList = (PlayList)pmng.GetPlayList(skInfo.GetBasePlayList(skbIdx + 1));
                if (playList == null)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PlayListNotFound_SequenceKey", new object[0]);
                    return result;
                }

                //基準プレイアイテムのプレイリストインデックスを取得する
                for (int seg_idx = 0; seg_idx < StreamLimitInfo.NumOfSegment; seg_idx++)
                {
                    // Stores the position of the base play item within the SKB's base play list,
                    // not the play item's own identifier. The writer later emits this position as
                    // the segment number.
                    segmentIdxList[skbIdx, seg_idx] = playList.GetPlayItemIndex(skInfo.GetBasePlayItem(skbIdx + 1, seg_idx + 1));
                }
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// SKMAPファイルを解析する
        /// </summary>
        /// <param name="skInfo"></param>
        /// <param name="variantList"></param>
        /// <returns></returns>
        private static AuthAppResult AnalyzeSKMap(SK_Info skInfo, ref int[,] variantList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            FileStream strm = null;

            try
            {
                // SKMAP_filenameに何もない場合は処理終了
                if (File.Exists(skInfo.SK_MAP_Filename) == false)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileDoesNotExist", new object[0]);
                    
                    return result;
                }

                // The finally block closes this stream on every exit path, including the early
                // returns inside the loops.
                strm = new FileStream(skInfo.SK_MAP_Filename, FileMode.Open, FileAccess.Read);
                if (strm == null)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileOpenError", new object[0]);
                    return result;
                }

                Int16 int16Data = 0;
                // The map file starts with a two-byte SKB count, then holds for each SKB
                // MaxNumOfVariant records, each the SK play list index of the variant followed by
                // NumOfSegment two-byte variation IDs. It must hold at least SKB_count SKBs; any
                // bytes after them are ignored.
                result = ReadInt16Data(strm, ref int16Data);
                if (result.IsResultSuccess == false)
                {
                    return result;
                }
                for (int skbIdx = 0; skbIdx < skInfo.SKB_count; skbIdx++)
                {
                    for (int variantIdx = 0; variantIdx < StreamLimitInfo.MaxNumOfVariant; variantIdx++)
                    {
                        //2バイト取得
                        result = ReadInt16Data(strm, ref int16Data);
                        if (result.IsResultSuccess == false)
                        {
                            return result;
                        }

                        //0との比較を行っています、一見間違いに見えてしまう・・
                        if (int16Data < 0 || int16Data > StreamLimitInfo.MaxNumOfSkPlayList)
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData", new object[0]);
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }

                        //リストに連想させていく
                        variantList[skbIdx, variantIdx] = int16Data;

                        // The variation IDs are not used here.
                        for (int segmentIdx = 0; segmentIdx < StreamLimitInfo.NumOfSegment; segmentIdx++)
                        {
                            result = ReadInt16Data(strm, ref int16Data);
                            if (result.IsResultSuccess == false)
                            {
                                return result;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData", new object[0]);
                return result;
            }
            finally
            {
                if (strm != null)
                {
                    strm.Close();
                }
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Segment_key.infを作成する
        /// </summary>
        /// <param name="pmng"></param>
        /// <param name="skInfo"></param>
        /// <param name="segmentIdxList"></param>
        /// <param name="variationList"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static AuthAppResult CreateSegmentKeyFile(ProjectMng pmng, SK_Info skInfo, int[,] segmentIdxList, int[,] variationList, string filePath)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            //ファイルパス
            filePath = MakeSegmentKeyFilePath(filePath);
            if (Directory.Exists(Path.GetDirectoryName(filePath)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }

            try
            {
                //ストリーム生成
                FileStream strm = new FileStream(filePath, FileMode.Create);
                if (strm == null)
                {
                    return result;
                }

                //バイナリライターの生成
                BinaryWriter bw = new BinaryWriter(strm, System.Text.Encoding.ASCII);
                if (bw == null)
                {
                    return result;
                }

                // SKBカウント
                bw.Write(ConvertNum((short)skInfo.SKB_count));

                // Layout per SKB: MaxNumOfVariant records, each a two-byte menu ID followed by
                // NumOfSegment entries of a two-byte segment number and 16 zero bytes. With 2
                // segments a record takes 2 + 2 × 18 = 38 bytes. The whole file is 2 + SKB_count ×
                // MaxNumOfVariant × 38 bytes.
                for (int skbIdx = 0; skbIdx < skInfo.SKB_count; skbIdx++)
                {
                    // SKのメニュー開始ID
                    int firstSKBPlayListBDID = skInfo.GetStartSKPlayListBDID(skbIdx + 1);

                    // SKBのバリエーションカウント
                    for (int variantIdx = 0;
                         variantIdx < StreamLimitInfo.MaxNumOfVariant;
                         variantIdx++)
                    {
                        // SKメニューID: the SK play list the SK map names for this variant
                        bw.Write(ConvertNum((short)(firstSKBPlayListBDID + variationList[skbIdx, variantIdx])));

                        //セグメントのカウント
                        for (int segmentIdx = 0;
                             segmentIdx < StreamLimitInfo.NumOfSegment;
                             segmentIdx++)
                        {
                            // セグメント番号
                            bw.Write(ConvertNum((short)segmentIdxList[skbIdx, segmentIdx]));

                            // ダミー
                            byte dummy = 0x00;
                            // Padding that fills each segment entry to 18 bytes.
                            for (int dummyCount = 0; dummyCount < DUMMY_DATA_SIZE; dummyCount++)
                            {
                                bw.Write(dummy);
                            }
                        }
                    }
                }
                // Closing the writer flushes its buffered bytes to the stream before the stream is
                // closed.
                bw.Close();
                strm.Close();
            }
            catch (Exception)
            {
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// byte配列に変換する
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private static byte[] ConvertNum(Int16 num)
        {
            try
            {
                ArrayList buf = new ArrayList();
                buf.AddRange(BitConverter.GetBytes(num));

                //CPUのエンディアンによってリストをひっくり返す
                if (BitConverter.IsLittleEndian)
                {
                    // After the reversal, the high byte is first. On a big-endian CPU BitConverter
                    // already returns that order, so no reversal is needed.
                    buf.Reverse();
                }

                byte[] byteData = new byte[2];
                // The ArrayList holds boxed bytes, so each element is unboxed back to byte.
                byteData[0] = (byte)buf[0];
                byteData[1] = (byte)buf[1];
                return byteData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Int16型のデータを読み込む
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="int16Data"></param>
        /// <returns></returns>
        private static AuthAppResult ReadInt16Data(FileStream reader, ref Int16 int16Data)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            byte[] readByte = new byte[2];
            try
            {
                //1回で2バイト読み込む
                int readSize = reader.Read(readByte, 0, 2);
                if (readSize != 2)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError", new object[0]);
                    return result;
                }

                //0xFFと論理積（AND）をとることで、上8桁を00000000にする
                int16Data = (short)(readByte[1] << 8 | readByte[0] & 0xFF);
            }
            catch (Exception)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError", new object[0]);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }


        /// <summary>
        /// セグメントキーファイルのパスを作成する
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static string MakeSegmentKeyFilePath(string filePath)
        {
            //最後の文字を検出する
            if (filePath[filePath.Length - 1].Equals('\\') == false)
            {
                filePath += @"\";
            }
            filePath += SEGMENT_KEY_FILE_NAME;
            return filePath;
        }
    }
}
