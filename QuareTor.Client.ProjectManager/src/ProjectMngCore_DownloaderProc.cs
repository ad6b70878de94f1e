/*
 * Converts the project's downloader settings between the database form, DbDownloaderInfo with its
 * config and result blocks, and the DownloaderInfo object used by callers. GetDownloaderInfo reads
 * through access.GetDownloaderInfo and copies each optional DB value only when its presence flag
 * is set, so unset values keep the defaults of the newly created DownloaderInfo parts.
 * SetDownloaderInfo goes the other way, building a fresh DbDownloaderInfo from the DownloaderInfo
 * and storing it with access.SetDownloaderInfo. A successful store refreshes the project DB state,
 * sets the undo/redo exclusion flag and marks the project Updated.
 */
using System;

namespace QuareTor.Client.ProjectManager
{
    using QuareTor.Common.Error;
    using QuareTor.Objects;
    using QuareTor.Database;

    public partial class ProjectMngCore
    {
        #region Downloader Process

        /// <summary>
        /// Function for acquiring DownloaderInfo
        /// </summary>
        /// <returns>Class object of DownloaderInfo</returns>
        public object GetDownloaderInfo()
        {
            // Any exception in the conversion returns null, as does a missing DB record, so a null
            // result does not tell a failure apart from absent downloader info.
            try
            {
                DbDownloaderInfo p_dbDownloaderInfo = this.access.GetDownloaderInfo();

                if (p_dbDownloaderInfo != null)
                {
                    // The object is created as soon as a DB record exists; blocks missing in the
                    // DB, whether the config, the result data or a sub-structure, are not
                    // assigned, so those members keep whatever the DownloaderInfo constructor gave
                    // them.
                    DownloaderInfo p_downloaderInfo = new DownloaderInfo();

                    DownloaderConfigInfo p_config = p_dbDownloaderInfo.GetDownloaderConfigInfo();

                    if (p_config != null)
                    {
                        // GetDbStringObject is passed the getter itself rather than its result, so
                        // the helper does the reading of the DB string.
                        p_downloaderInfo.OutputPath = GetDbStringObject(p_config.GetOutputPath);

                        {
                            // Each sub-block sits in its own braces so its local names stay
                            // scoped; a null sub-structure leaves the matching DownloaderInfo
                            // member unassigned.
                            MessageLevelStruct p_tmpMessageLevel = p_config.GetMessageLevelStruct();

                            if (p_tmpMessageLevel != null)
                            {
                                DownloaderInfo.MessageLevelStruct p_messageLevelStruct = new DownloaderInfo.MessageLevelStruct();

                                // Each message level is copied only when its flag says the DB
                                // holds it. For example, if only IsWaringFlg is set, the new
                                // struct gets warning and keeps defaults for the six progress and
                                // end levels.
                                if (p_tmpMessageLevel.IsIGFileProgressFlg())
                                {
                                    p_messageLevelStruct.IGFileProgress = p_tmpMessageLevel.GetIGFileProgress();
                                }

                                if (p_tmpMessageLevel.IsIGFileProcessEndFlg())
                                {
                                    p_messageLevelStruct.IGFileProcessEnd = p_tmpMessageLevel.GetIGFileProcessEnd();
                                }

                                if (p_tmpMessageLevel.IsIGProcessEndFlg())
                                {
                                    p_messageLevelStruct.IGProcessEnd = p_tmpMessageLevel.GetIGProcessEnd();
                                }

                                if (p_tmpMessageLevel.IsDWFileProgressFlg())
                                {
                                    p_messageLevelStruct.DWFileProgress = p_tmpMessageLevel.GetDWFileProgress();
                                }

                                if (p_tmpMessageLevel.IsDWFileProcessEndFlg())
                                {
                                    p_messageLevelStruct.DWFileProcessEnd = p_tmpMessageLevel.GetDWFileProcessEnd();
                                }

                                if (p_tmpMessageLevel.IsDWProcessEndFlg())
                                {
                                    p_messageLevelStruct.DWProcessEnd = p_tmpMessageLevel.GetDWProcessEnd();
                                }

                                if (p_tmpMessageLevel.IsWaringFlg())
                                {
                                    p_messageLevelStruct.warning = p_tmpMessageLevel.GetWaring();
                                }

                                p_downloaderInfo.MessageLevel = p_messageLevelStruct;
                            }
                        }

                        {
                            DWInfoStruct p_dwInfoStruct = p_config.GetDWInfoStruct();

                            if (p_dwInfoStruct != null)
                            {
                                DownloaderInfo.DWInfoStruct p_tmpDwInfoStruct = new DownloaderInfo.DWInfoStruct();

                                // DW info has no presence flags; all five strings are read through
                                // GetDbStringObject.
                                p_tmpDwInfoStruct.IGOutputDirectory = GetDbStringObject(p_dwInfoStruct.GetIGOutputDirectory);
                                p_tmpDwInfoStruct.sourceDevice = GetDbStringObject(p_dwInfoStruct.GetSourceDevice);
                                p_tmpDwInfoStruct.destinationName0 = GetDbStringObject(p_dwInfoStruct.GetDestinationName0);
                                p_tmpDwInfoStruct.destinationName1 = GetDbStringObject(p_dwInfoStruct.GetDestinationName1);
                                p_tmpDwInfoStruct.destinationDevice = GetDbStringObject(p_dwInfoStruct.GetDestinationDevice);

                                p_downloaderInfo.DWInfo = p_tmpDwInfoStruct;
                            }
                        }

                        {
                            ProcessInfoStruct p_processInfoStruct = p_config.GetProcessInfoStruct();

                            if (p_processInfoStruct != null)
                            {
                                DownloaderInfo.ProcessInfoStruct p_tmpProcessInfoStrcut = new DownloaderInfo.ProcessInfoStruct();

                                // Same flag-gated copy as the message levels, applied to the five
                                // process switches.
                                if (p_processInfoStruct.IsBdCmfProcessFlg())
                                {
                                    p_tmpProcessInfoStrcut.BDCMFProcess = p_processInfoStruct.GetBdCmfProcess();
                                }

                                if (p_processInfoStruct.IsDownloadProcessFlg())
                                {
                                    p_tmpProcessInfoStrcut.downloadProcess = p_processInfoStruct.GetDownloadProcess();
                                }

                                if (p_processInfoStruct.IsPICProcessFlg())
                                {
                                    p_tmpProcessInfoStrcut.PICProcess = p_processInfoStruct.GetPICProcess();
                                }

                                if (p_processInfoStruct.IsControlProcessFlg())
                                {
                                    p_tmpProcessInfoStrcut.CONTROLProcess = p_processInfoStruct.GetControlProcess();
                                }

                                if (p_processInfoStruct.IsVerifyProcessFlg())
                                {
                                    p_tmpProcessInfoStrcut.verifyProcess = p_processInfoStruct.GetVerifyProcess();
                                }

                                p_downloaderInfo.ProcessInfo = p_tmpProcessInfoStrcut;
                            }
                        }

                        {
                            CPSSectorStruct p_cpsSectorStruct = p_config.GetCpsSector();

                            if (p_cpsSectorStruct != null)
                            {
                                DownloaderInfo.CPSSectorStruct p_tmpCPSSectorStruct = new DownloaderInfo.CPSSectorStruct();
                                // The ROM mark flag is read directly without a presence check,
                                // while the IV string goes through GetDbStringObject.
                                p_tmpCPSSectorStruct.romMarkFlag = p_cpsSectorStruct.GetRomMarkFlag();
                                p_tmpCPSSectorStruct.romMarkIV = GetDbStringObject(p_cpsSectorStruct.GetRomMarkIV);
                                p_downloaderInfo.CPSSector = p_tmpCPSSectorStruct;
                            }
                        }

                        {
                            BD9InfoStruct p_bd9InfoStruct = p_config.GetBD9InfoStruct();

                            if (p_bd9InfoStruct != null)
                            {
                                DownloaderInfo.BD9InfoStruct p_tmp_bd9InfoStruct = new DownloaderInfo.BD9InfoStruct();

                                if (p_bd9InfoStruct.IsTrackPathFlg())
                                {
                                    // The integers from the DB are cast to the BD9 enums; a C#
                                    // enum cast does not check the value, so a number with no
                                    // named member is kept as it is.
                                    p_tmp_bd9InfoStruct.trackPath = (DownloaderInfo.BD9TrackPath)p_bd9InfoStruct.GetTrackPath();
                                }

                                if (p_bd9InfoStruct.IsDiscTypeFlg())
                                {
                                    p_tmp_bd9InfoStruct.discType = (DownloaderInfo.BD9DiscType)p_bd9InfoStruct.GetDiscType();
                                }

                                if (p_bd9InfoStruct.IsChannelBitLengthFlg())
                                {
                                    p_tmp_bd9InfoStruct.channelBitLength = (DownloaderInfo.BD9ChannelBitLength)p_bd9InfoStruct.GetChannelBitLength();
                                }

                                if (p_bd9InfoStruct.IsBcaFlagFlg())
                                {
                                    p_tmp_bd9InfoStruct.BCAFlag = p_bd9InfoStruct.GetBcaFlag();
                                }

                                // IsSetBD9Info is set whenever the DB has a BD9 block, whichever
                                // of its flags were present; SetDownloaderInfo uses it to decide
                                // whether to write BD9 info back.
                                p_downloaderInfo.BD9Info = p_tmp_bd9InfoStruct;
                                p_downloaderInfo.IsSetBD9Info = true;
                            }
                        }

                        // The loop runs over every index below CountNumber, and the switch maps
                        // First to unit 0 and Second to unit 1; indexes with no case are passed
                        // over. The unit read from the DB may be null and is handed to
                        // ConvertToAssetDiscInfoUnit as is.
                        for (int i = 0; i < (int)DownloaderInfo.DiscInformationUnitNumber.CountNumber; ++i)
                        {
                            DiscInformationUnit p_discInfoUnit = null;

                            switch (i)
                            {
                                case (int)DownloaderInfo.DiscInformationUnitNumber.First:
                                    p_discInfoUnit = p_config.GetDiscInformationUnit0();
                                    p_downloaderInfo.DiscInformationUnit0 = ConvertToAssetDiscInfoUnit(p_discInfoUnit);
                                    break;

                                case (int)DownloaderInfo.DiscInformationUnitNumber.Second:
                                    p_discInfoUnit = p_config.GetDiscInformationUnit1();
                                    p_downloaderInfo.DiscInformationUnit1 = ConvertToAssetDiscInfoUnit(p_discInfoUnit);
                                    break;
                            }
                        }
                    }

                    {
                        // Result data is read even when the config block is missing, since this
                        // block sits outside the config check.
                        DownloaderResultData p_tmp = p_dbDownloaderInfo.GetDownloaderResultData();

                        if (p_tmp != null)
                        {
                            DownloaderInfo.DownloaderResultData p_downloaderResult = new DownloaderInfo.DownloaderResultData();

                            // Each done flag is copied only when present, so a missing one keeps
                            // the struct default.
                            if (p_tmp.IsIsDoneBdCmfProcessFlg())
                            {
                                p_downloaderResult.isDoneBDCMFProcess = p_tmp.GetIsDoneBdCmfProcess();
                            }

                            if (p_tmp.IsIsDoneDownloadProcessFlg())
                            {
                                p_downloaderResult.isDoneDownloadProcess = p_tmp.GetIsDoneDownloadProcess();
                            }

                            if (p_tmp.IsIsDonePICProcessFlg())
                            {
                                p_downloaderResult.isDonePICProcess = p_tmp.GetIsDonePICProcess();
                            }

                            if (p_tmp.IsIsDoneControlProcessFlg())
                            {
                                p_downloaderResult.isDoneCONTROLProcess = p_tmp.GetIsDoneControlProcess();
                            }

                            if (p_tmp.IsIsDoneVerifyProcessFlg())
                            {
                                p_downloaderResult.isDoneVerifyProcess = p_tmp.GetIsDoneVerifyProcess();
                            }

                            p_downloaderInfo.DownloaderResult = p_downloaderResult;
                        }
                    }

                    // DW server and request ID are top-level values of the DB record; the request
                    // ID is copied only when flagged.
                    p_downloaderInfo.DWServer = GetDbStringObject(p_dbDownloaderInfo.GetDWServer);

                    if (p_dbDownloaderInfo.IsDWRequestIDFlg())
                    {
                        p_downloaderInfo.DWRequestID = p_dbDownloaderInfo.GetDWRequestID();
                    }

                    return p_downloaderInfo;
                }
            }
            catch
            {
                // Whatever was built before the exception is discarded.
                return null;
            }

            return null;
        }

        /// <summary>
        /// DownloaderInfo Set function of project building block
        /// </summary>
        /// <param name="DownloaderInfoClass">Class object of DownloaderInfo</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult SetDownloaderInfo(object DownloaderInfoClass)
        {
            // Starts as Error, which is what the caller gets when the argument is not a
            // DownloaderInfo, null included: the type test fails and nothing is stored.
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (DownloaderInfoClass is DownloaderInfo)
                {
                    DownloaderInfo p_downloaderInfo = (DownloaderInfo)DownloaderInfoClass;
                    // A fresh DB object is built on every call and handed to
                    // access.SetDownloaderInfo whole, so what is stored comes only from this
                    // DownloaderInfo.
                    DbDownloaderInfo p_dbDownloaderInfo = new DbDownloaderInfo();

                    {
                        DownloaderConfigInfo p_downloaderConfigInfo = new DownloaderConfigInfo();

                        if (p_downloaderConfigInfo != null)
                        {
                            // SetDbStringObject takes the setter as a delegate together with the
                            // value, matching how GetDbStringObject takes the getter on the read
                            // side.
                            SetDbStringObject(p_downloaderConfigInfo.SetOutputPath, p_downloaderInfo.OutputPath);

                            {
                                // Set MessageLevel
                                MessageLevelStruct p_messageLevel = new MessageLevelStruct();

                                if (p_messageLevel != null)
                                {
                                    // All seven message levels are written unconditionally, unlike
                                    // the read side, which copies only flagged ones; a
                                    // DownloaderInfo read by GetDownloaderInfo and saved unchanged
                                    // writes back the defaults it held for values the DB did not
                                    // flag.
                                    p_messageLevel.SetIGFileProgress(p_downloaderInfo.MessageLevel.IGFileProgress);
                                    p_messageLevel.SetIGFileProcessEnd(p_downloaderInfo.MessageLevel.IGFileProcessEnd);
                                    p_messageLevel.SetIGProcessEnd(p_downloaderInfo.MessageLevel.IGProcessEnd);
                                    p_messageLevel.SetDWFileProgress(p_downloaderInfo.MessageLevel.DWFileProgress);
                                    p_messageLevel.SetDWFileProcessEnd(p_downloaderInfo.MessageLevel.DWFileProcessEnd);
                                    p_messageLevel.SetDWProcessEnd(p_downloaderInfo.MessageLevel.DWProcessEnd);
                                    p_messageLevel.SetWaring(p_downloaderInfo.MessageLevel.warning);


                                    p_downloaderConfigInfo.SetMessageLevelStruct(p_messageLevel);
                                }
                            }

                            {
                                // Set DWInfo
                                DWInfoStruct p_dwInfoStruct = new DWInfoStruct();
                                if (p_dwInfoStruct != null)
                                {
                                    // The five DW strings are written through SetDbStringObject,
                                    // the counterpart of the reads in GetDownloaderInfo.
                                    SetDbStringObject(p_dwInfoStruct.SetIGOutputDirectory, p_downloaderInfo.DWInfo.IGOutputDirectory);
                                    SetDbStringObject(p_dwInfoStruct.SetSourceDevice, p_downloaderInfo.DWInfo.sourceDevice);
                                    SetDbStringObject(p_dwInfoStruct.SetDestinationName0, p_downloaderInfo.DWInfo.destinationName0);
                                    SetDbStringObject(p_dwInfoStruct.SetDestinationName1, p_downloaderInfo.DWInfo.destinationName1);
                                    SetDbStringObject(p_dwInfoStruct.SetDestinationDevice, p_downloaderInfo.DWInfo.destinationDevice);

                                    p_downloaderConfigInfo.SetDWInfoStruct(p_dwInfoStruct);
                                }
                            }

                            {
                                // Set ProcessInfo
                                ProcessInfoStruct p_processInfoStruct = new ProcessInfoStruct();

                                if (p_processInfoStruct != null)
                                {
                                    // Process switches are set in a different order from the read
                                    // side, with control before PIC; each comes from its own
                                    // member, so the order does not change the values.
                                    p_processInfoStruct.SetBdCmfProcess(p_downloaderInfo.ProcessInfo.BDCMFProcess);
                                    p_processInfoStruct.SetDownloadProcess(p_downloaderInfo.ProcessInfo.downloadProcess);
                                    p_processInfoStruct.SetControlProcess(p_downloaderInfo.ProcessInfo.CONTROLProcess);
                                    p_processInfoStruct.SetPICProcess(p_downloaderInfo.ProcessInfo.PICProcess);
                                    p_processInfoStruct.SetVerifyProcess(p_downloaderInfo.ProcessInfo.verifyProcess);

                                    p_downloaderConfigInfo.SetProcessInfoStruct(p_processInfoStruct);
                                }
                            }

                            {
                                // Set CPSSector
                                CPSSectorStruct p_cpsSector = new CPSSectorStruct();

                                if (p_cpsSector != null)
                                {
                                    SetDbStringObject(p_cpsSector.SetRomMarkIV, p_downloaderInfo.CPSSector.romMarkIV);
                                    p_cpsSector.SetRomMarkFlag(p_downloaderInfo.CPSSector.romMarkFlag);

                                    p_downloaderConfigInfo.SetCpsSector(p_cpsSector);
                                }
                            }

                            // BD9 info is the only config block written conditionally; when
                            // IsSetBD9Info is false the new config gets no BD9InfoStruct.
                            if (p_downloaderInfo.IsSetBD9Info)
                            {
                                // Set BD9Info
                                BD9InfoStruct p_bd9InfoStruct = new BD9InfoStruct();

                                // Enum values are stored as their integers, the reverse of the
                                // casts in GetDownloaderInfo.
                                p_bd9InfoStruct.SetTrackPath((int)p_downloaderInfo.BD9Info.trackPath);
                                p_bd9InfoStruct.SetDiscType((int)p_downloaderInfo.BD9Info.discType);
                                p_bd9InfoStruct.SetChannelBitLength((int)p_downloaderInfo.BD9Info.channelBitLength);
                                p_bd9InfoStruct.SetBcaFlag(p_downloaderInfo.BD9Info.BCAFlag);

                                p_downloaderConfigInfo.SetBD9InfoStruct(p_bd9InfoStruct);
                            }


                            // Both disc information units are converted and set on every call,
                            // whatever they hold.
                            p_downloaderConfigInfo.SetDiscInformationUnit0(ConvertToDBDiscInfoData(p_downloaderInfo.DiscInformationUnit0));
                            p_downloaderConfigInfo.SetDiscInformationUnit1(ConvertToDBDiscInfoData(p_downloaderInfo.DiscInformationUnit1));
                            p_dbDownloaderInfo.SetDownloaderConfigInfo(p_downloaderConfigInfo);
                        }
                    }

                    {
                        DownloaderResultData p_result = new DownloaderResultData();

                        if (p_result != null)
                        {
                            // All five done flags are written unconditionally, whereas the read
                            // side copies only flagged ones.
                            p_result.SetIsDoneBdCmfProcess(p_downloaderInfo.DownloaderResult.isDoneBDCMFProcess);
                            p_result.SetIsDoneDownloadProcess(p_downloaderInfo.DownloaderResult.isDoneDownloadProcess);
                            p_result.SetIsDonePICProcess(p_downloaderInfo.DownloaderResult.isDonePICProcess);
                            p_result.SetIsDoneControlProcess(p_downloaderInfo.DownloaderResult.isDoneCONTROLProcess);
                            p_result.SetIsDoneVerifyProcess(p_downloaderInfo.DownloaderResult.isDoneVerifyProcess);

                            p_dbDownloaderInfo.SetDownloaderResultData(p_result);
                        }
                    }

                    // DW server is set directly rather than through SetDbStringObject, and the
                    // request ID is set without the presence check used when reading.
                    p_dbDownloaderInfo.SetDWServer(p_downloaderInfo.DWServer);
                    p_dbDownloaderInfo.SetDWRequestID(p_downloaderInfo.DWRequestID);
                    // No EnableUpdateDB check precedes this write, unlike the scenario setters.
                    p_ret = this.access.SetDownloaderInfo(p_dbDownloaderInfo);

                    if (p_ret.IsResultSuccess)
                    {
                        // On success the DB state is refreshed, undo/redo exclusion is marked done
                        // and the project becomes Updated; on failure none of these change.
                        this.UpdateProjectDBState();
                        this.m_isDoneRedoUndoExclusionEvent = true;
                        SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the conversion or the store replace the code of whichever p_ret
                // is current.
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        #endregion
    }
}
