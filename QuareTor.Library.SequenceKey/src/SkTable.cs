/*
 * Reads a binary SK map file whose path comes from the project's SK info, checks its values, and
 * writes the variant IDs as a flat byte table in an output directory. CreateFile runs the steps in
 * order: CheckArgument, then AnalyzeSKMap, which fills an SKB × variant × segment byte array from
 * little-endian 16-bit values read through ReadInt16Data, then CreateSKTableFile, which writes
 * that array. Each step returns an AuthAppResult, and CreateFile stops at the first one that is
 * not successful.
 */
using System;
using System.IO;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.UI.Log;

namespace QuareTor.Library.SequenceKey
{
    public class SkTable
    {
        /// <summary>
        /// Appended to the output directory to form the table file's full path.
        /// </summary>
        private const string SK_TABLE_FILE_NAME = "SKTBL.DAT";

        public AuthAppResult CreateFile(ProjectMng pmng, string outputPath)
        {
            AuthAppResult resResult = new AuthAppResult(AuthAppResultCode.Error);
            // The assignment keeps the failing step's result, so it can be returned unchanged.
            if (!(resResult = CheckArgument(pmng, outputPath)).IsResultSuccess)
            {
                return resResult;
            }
            // Sized for the maximum counts, so entries beyond the SKBs in the map stay zero.
            byte[, ,] variantList = new byte[StreamLimitInfo.MaxNumOfSkb, StreamLimitInfo.MaxNumOfVariant, StreamLimitInfo.NumOfSegment];
            SK_Info skInfo = (SK_Info)pmng.GetSkInfo();
            if (!(resResult = AnalyzeSKMap(skInfo.SK_MAP_Filename, ref variantList)).IsResultSuccess)
            {
                return resResult;
            }
            // Rows are written up to skInfo.SKB_count, not up to the SKB count read from the map.
            return CreateSKTableFile(variantList, skInfo, outputPath);
        }

        /// <summary>
        /// Only null is rejected; an empty output path passes this check.
        /// </summary>
        private static AuthAppResult CheckArgument(ProjectMng pmng, string outputPath)
        {
            AuthAppResult resResult = new AuthAppResult(AuthAppResultCode.Error);
            if (pmng == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ProjectManagerIsNotSet");
                return resResult;
            }
            if (outputPath == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "OutputFilePathIsNotSet");
                return resResult;
            }
            resResult.Code = AuthAppResultCode.Success;
            return resResult;
        }

        /// <summary>
        /// Expected layout is one Int16 SKB count, then for each SKB and each of MaxNumOfVariant
        /// variants an Int16 playlist count followed by NumOfSegment Int16 variant IDs. For 2 SKBs
        /// that is 2 + 2·MaxNumOfVariant·(2 + 2·NumOfSegment) bytes; any bytes after that are not
        /// read.
        /// </summary>
        private static AuthAppResult AnalyzeSKMap(string skMapPath, ref byte[, ,] variantList)
        {
            AuthAppResult resResult = new AuthAppResult(AuthAppResultCode.Error);
            FileStream skMapReader = null;
            try
            {
                if (!File.Exists(skMapPath))
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileDoesNotExist");
                    return resResult;
                }
                skMapReader = new FileStream(skMapPath, FileMode.Open, FileAccess.Read);
                if (skMapReader == null)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileOpenError");
                    return resResult;
                }
                short SKBCount = 0;
                if (!(resResult = ReadInt16Data(skMapReader, ref SKBCount)).IsResultSuccess)
                {
                    return resResult;
                }
                // The count must be 1 to MaxNumOfSkb so every row index fits the array's first
                // dimension.
                if ((SKBCount <= 0) || (SKBCount > StreamLimitInfo.MaxNumOfSkb))
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
                    resResult.Code = AuthAppResultCode.Error;
                    return resResult;
                }
                int i;
                for (i = 0; i < SKBCount; ++i)
                {
                    for (int j = 0; j < StreamLimitInfo.MaxNumOfVariant; ++j)
                    {
                        short playListCount = 0;
                        if (!(resResult = ReadInt16Data(skMapReader, ref playListCount)).IsResultSuccess)
                        {
                            return resResult;
                        }
                        // The playlist count is only range-checked; it is neither stored nor used
                        // to read further data.
                        if ((playListCount < 0) || (playListCount > StreamLimitInfo.MaxNumOfSkPlayList))
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
                            resResult.Code = AuthAppResultCode.Error;
                            return resResult;
                        }
                        for (int k = 0; k < StreamLimitInfo.NumOfSegment; ++k)
                        {
                            short variantID = 0;
                            if (!(resResult = ReadInt16Data(skMapReader, ref variantID)).IsResultSuccess)
                            {
                                return resResult;
                            }
                            // Variant IDs are 1-based, so 0 and negative values are rejected here.
                            if ((variantID < 1) || (variantID > StreamLimitInfo.NumOfPlayItemInSegment))
                            {
                                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidVariationID");
                                resResult.Code = AuthAppResultCode.Error;
                                return resResult;
                            }
                            variantList[i, j, k] = (byte)variantID;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions raised outside ReadInt16Data, such as while opening the stream, are
                // logged as invalid map data.
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSKMapFileData");
                return resResult;
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the loops.
                if (skMapReader != null)
                {
                    skMapReader.Close();
                }
            }
            resResult.Code = AuthAppResultCode.Success;
            return resResult;
        }

        /// <summary>
        /// filePath is treated as a directory: "C:\out" becomes "C:\out\SKTBL.DAT". Bytes are
        /// written in SKB, variant, segment order with no header, so the file is SKB_count ×
        /// MaxNumOfVariant × NumOfSegment bytes long. Failures here return an error without logging
        /// a message.
        /// </summary>
        private static AuthAppResult CreateSKTableFile(byte[, ,] variationList, SK_Info skInfo, string filePath)
        {
            AuthAppResult resResult = new AuthAppResult(AuthAppResultCode.Error);
            if (!filePath[filePath.Length - 1].Equals('\\'))
            {
                filePath += @"\";
            }
            filePath += SK_TABLE_FILE_NAME;
            // Directory creation happens before the try block, so an exception from it is not
            // caught here.
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            try
            {
                // FileMode.Create replaces any existing table file.
                FileStream SKTableFile = new FileStream(filePath, FileMode.Create);
                if (SKTableFile == null)
                {
                    return resResult;
                }
                for (int SKBID = 0; SKBID < skInfo.SKB_count; ++SKBID)
                {
                    for (int variant = 0; variant < StreamLimitInfo.MaxNumOfVariant; ++variant)
                    {
                        for (int segment = 0; segment < StreamLimitInfo.NumOfSegment; ++segment)
                        {
                            SKTableFile.WriteByte(variationList[SKBID, variant, segment]);
                        }
                    }
                }
                SKTableFile.Close();
            }
            catch (Exception)
            {
                return resResult;
            }
            resResult.Code = AuthAppResultCode.Success;
            return resResult;
        }

        /// <summary>
        /// Reads exactly two bytes as a little-endian value, so bytes 0x34 0x12 give 0x1234 (4660).
        /// A short read, for example at end of file, logs a read error and leaves int16Data
        /// unchanged.
        /// </summary>
        private static AuthAppResult ReadInt16Data(FileStream reader, ref short int16Data)
        {
            AuthAppResult resResult = new AuthAppResult(AuthAppResultCode.Error);
            byte[] data = new byte[2];
            try
            {
                int retVal = reader.Read(data, 0, 2);
                if (retVal != 2)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError");
                    return resResult;
                }
                // Casting to short makes bytes 0xFF 0xFF give -1, which the callers' range checks
                // then reject.
                int16Data = (short)((data[1] << 8) | (data[0] & 0x00ff));
            }
            catch (Exception)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SKMapFileReadError");
                return resResult;
            }
            resResult.Code = AuthAppResultCode.Success;
            return resResult;
        }
    }
}
