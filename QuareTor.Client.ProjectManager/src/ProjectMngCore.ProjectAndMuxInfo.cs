/*
 * Moves project information and MUX settings between the client objects ProjectInfoAsset and
 * MUXInfo and the database description objects that this.access reads and writes. The getters
 * fetch one database object, copy each field that is present or flagged into a new client object,
 * and return it typed as Object; any exception becomes null. The setters build a fresh database
 * object from the client object and hand it to this.access in a single call. Only when that call
 * succeeds do they mark the project Updated through SetProjectState, and some also set
 * m_isDoneRedoUndoExclusionEvent. SetProjectInfo and the two Remove methods first check
 * EnableUpdateDB, and every method returning AuthAppResult maps exceptions to a code through
 * ConvertExceptionToPmngCode.
 */
using System;
using QuareTor.Common.Error;

using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;

using QuareTor.Database;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// ProjectMngCore クラス
    /// </summary>
    public partial class ProjectMngCore
    {
        #region プロジェクト情報

        /// <summary>
        /// プロジェクト情報を取得する
        /// </summary>
        public Object GetProjectInfo()
        {
            // Returns null both when the database has no project description and when any step
            // throws, so a caller cannot tell the two cases apart; otherwise the result is a
            // ProjectInfoAsset typed as Object.
            Object retInfo = null;
            try
            {
                // The description is read once, and every field copied below comes from this one
                // snapshot.
                ProjectDesc projectDesc = this.access.GetProjectInfo();
                if (projectDesc != null)
                {
                    ProjectInfoAsset projectInfo = new ProjectInfoAsset ();

                    // Each string is copied only when its getter returns non-null, so a missing
                    // database value leaves that ProjectInfoAsset property at whatever its
                    // constructor set instead of overwriting it with null.
                    String tmpStr;
                    if ((tmpStr = projectDesc.GetAuthorName()) != null) { projectInfo.AuthorName = tmpStr; }
                    if ((tmpStr = projectDesc.GetBdRomVersion()) != null) { projectInfo.BDROMVersion = tmpStr; }
                    if ((tmpStr = projectDesc.GetManufacturerName()) != null) { projectInfo.ManufacturerName = tmpStr; }
                    if ((tmpStr = projectDesc.GetProjectName()) != null) { projectInfo.ProjectName = tmpStr; }
                    if ((tmpStr = projectDesc.GetApplicationVersion()) != null) { projectInfo.ApplicationVersion = tmpStr; }
                    if ((tmpStr = projectDesc.GetDiscNumber()) != null) { projectInfo.DiscNumber = tmpStr; }
                    if ((tmpStr = projectDesc.GetDiscTitleName()) != null) { projectInfo.DiscTitleName = tmpStr; }
                    if ((tmpStr = projectDesc.GetContentsOwner()) != null) { projectInfo.ContentsOwner = tmpStr; }
                    if ((tmpStr = projectDesc.GetOutputPath()) != null) { projectInfo.OutputPath = tmpStr; }
                    if ((tmpStr = projectDesc.GetEncodePath()) != null) { projectInfo.EncodePath = tmpStr; }
                    if ((tmpStr = projectDesc.GetSimulatePath()) != null) { projectInfo.SimulatePath = tmpStr; }
                    if ((tmpStr = projectDesc.GetOrganizationID()) != null) { projectInfo.OrganizationID = tmpStr; }
                    if ((tmpStr = projectDesc.GetDiscID()) != null) { projectInfo.DiscID = tmpStr; }

                    // Each of the three graphic parameter blocks is optional: when its getter
                    // returns null, IGParamInfo, PGParamInfo or TextSTParamInfo is simply not
                    // assigned. The getter is called twice, once for the test and once to fetch
                    // the value.
                    if (projectDesc.GetIgGraphParam() != null)
                    {
                        DbGraphParamInfo igGraphParam = projectDesc.GetIgGraphParam();
                        UInt16 HorizontalSize = igGraphParam.GetHorizontalSize();
                        UInt16 VerticalSize = igGraphParam.GetVerticalSize();
                        Int32 videoFrameRate = igGraphParam.GetVideoFrameRate();
                        Int32 ProgressiveInterlace = igGraphParam.GetProgressiveInterlace();
                        // The stored integers are cast straight to the enums, and a C# enum cast
                        // does not check range. A stored value with no matching member therefore
                        // passes through as that bare number instead of failing here.
                        GraphicParameterInfo gp = new GraphicParameterInfo(
                            HorizontalSize,
                            VerticalSize,
                            (VideoFrameRate)videoFrameRate,
                            (GraphicParameterInfo.ProgressiveInterlace)ProgressiveInterlace);
                        projectInfo.IGParamInfo = gp;
                    }

                    if (projectDesc.GetPgGraphParam() != null)
                    {
                        DbGraphParamInfo pgGraphParam = projectDesc.GetPgGraphParam();
                        UInt16 HorizontalSize = pgGraphParam.GetHorizontalSize();
                        UInt16 VerticalSize = pgGraphParam.GetVerticalSize();
                        Int32 videoFrameRate = pgGraphParam.GetVideoFrameRate();
                        Int32 ProgressiveInterlace = pgGraphParam.GetProgressiveInterlace();
                        GraphicParameterInfo gp = new GraphicParameterInfo(
                            HorizontalSize,
                            VerticalSize,
                            (VideoFrameRate)videoFrameRate,
                            (GraphicParameterInfo.ProgressiveInterlace)ProgressiveInterlace);
                        projectInfo.PGParamInfo = gp;
                    }

                    // The TextST block differs from IG and PG only by its character code byte,
                    // which is passed to the five-argument GraphicParameterInfo constructor.
                    if (projectDesc.GetTextStGraphParam() != null)
                    {
                        DbTextSTGraphParamInfo textStGraphParam = projectDesc.GetTextStGraphParam();
                        UInt16 HorizontalSize = textStGraphParam.GetHorizontalSize();
                        UInt16 VerticalSize = textStGraphParam.GetVerticalSize();
                        Int32 videoFrameRate = textStGraphParam.GetVideoFrameRate();
                        Int32 ProgressiveInterlace = textStGraphParam.GetProgressiveInterlace();
                        Byte CharactorCode = textStGraphParam.GetCharactorCode();
                        GraphicParameterInfo gp = new GraphicParameterInfo(
                            HorizontalSize,
                            VerticalSize,
                            (VideoFrameRate)videoFrameRate,
                            (GraphicParameterInfo.ProgressiveInterlace)ProgressiveInterlace,
                            (TextSTCharactorCode)CharactorCode);
                        projectInfo.TextSTParamInfo = gp;
                    }

                    if ((tmpStr = projectDesc.GetLanguageCode()) != null) { projectInfo.LanguageCode = tmpStr; }
                    // The asset becomes the result only after every copy above has finished, so a
                    // throw part way through never returns a half-filled object.
                    retInfo = projectInfo;
                }
            }
            catch
            {
                // The catch takes any exception, including one thrown by the database access or by
                // a GraphicParameterInfo constructor, and returns null with no result code.
                return null;
            }

            return retInfo;
        }

        /// <summary>
        /// プロジェクト情報の設定
        /// </summary>
        public AuthAppResult SetProjectInfo (Object projectInfoAssetClass, bool isUnrelatedProjectState)
        {
            // The result starts as AuthAppResultCode.Error, and that is what the method returns
            // for every early exit that does not assign another code, such as a rejected setter.
            AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // When EnableUpdateDB is false nothing is built or written, and the code comes
                // from GetProjectDBStateErrorResultCode instead of the generic Error.
                if (!this.EnableUpdateDB)
                {
                    retResult.Code = GetProjectDBStateErrorResultCode();
                    return retResult;
                }

                // This is a direct cast. An argument of another type throws InvalidCastException,
                // which the catch converts to a code. A null argument passes the cast and fails at
                // the first property read.
                ProjectInfoAsset projectInfo = (ProjectInfoAsset)projectInfoAssetClass;
                ProjectDesc projectDesc = new ProjectDesc();
                // The boolean setters are chained, so once one returns false every later link is
                // skipped. For example, if SetBdRomVersion rejects its value, SetManufacturerName
                // through SetSimulatePath are never called. The unchained fields below are still
                // set, and the method returns Error without calling SetProjectDesc.
                bool bRet = projectDesc.SetAuthorName(projectInfo.AuthorName);
                if (bRet) bRet = projectDesc.SetBdRomVersion(projectInfo.BDROMVersion);
                if (bRet) bRet = projectDesc.SetManufacturerName(projectInfo.ManufacturerName);
                if (bRet) bRet = projectDesc.SetProjectName(projectInfo.ProjectName);
                if (bRet) bRet = projectDesc.SetApplicationVersion(projectInfo.ApplicationVersion);
                if (bRet) bRet = projectDesc.SetDiscNumber(projectInfo.DiscNumber);
                if (bRet) bRet = projectDesc.SetDiscTitleName(projectInfo.DiscTitleName);
                if (bRet) bRet = projectDesc.SetContentsOwner(projectInfo.ContentsOwner);
                if (bRet) bRet = projectDesc.SetOutputPath(projectInfo.OutputPath);
                if (bRet) bRet = projectDesc.SetEncodePath(projectInfo.EncodePath);
                if (bRet) bRet = projectDesc.SetSimulatePath(projectInfo.SimulatePath);
                // OrganizationID, DiscID and the graphic parameter setters run whatever bRet
                // holds, and their outcome is not folded into bRet.
                projectDesc.SetOrganizationID(projectInfo.OrganizationID);
                projectDesc.SetDiscID(projectInfo.DiscID);
                // All three parameter blocks are read with no null test. If IGParamInfo,
                // PGParamInfo or TextSTParamInfo is null, the property read throws and the catch
                // turns it into a result code. GetProjectInfo leaves these unset when a block is
                // absent in the database.
                DbGraphParamInfo igGraphParam = new DbGraphParamInfo();
                igGraphParam.SetHorizontalSize(projectInfo.IGParamInfo.HorizontalSize);
                igGraphParam.SetVerticalSize(projectInfo.IGParamInfo.VerticalSize);
                // The enums are written back as their integer values, the reverse of the casts in
                // GetProjectInfo, so a value that is read and written unchanged keeps its number.
                igGraphParam.SetVideoFrameRate((int)projectInfo.IGParamInfo.FrameRate);
                igGraphParam.SetProgressiveInterlace((int)projectInfo.IGParamInfo.PI);
                projectDesc.SetIgGraphParam(igGraphParam);
                DbGraphParamInfo pgGraphParam = new DbGraphParamInfo();
                pgGraphParam.SetHorizontalSize(projectInfo.PGParamInfo.HorizontalSize);
                pgGraphParam.SetVerticalSize(projectInfo.PGParamInfo.VerticalSize);
                pgGraphParam.SetVideoFrameRate((int)projectInfo.PGParamInfo.FrameRate);
                pgGraphParam.SetProgressiveInterlace((int)projectInfo.PGParamInfo.PI);
                projectDesc.SetPgGraphParam(pgGraphParam);

                DbTextSTGraphParamInfo textStGraphParam = new DbTextSTGraphParamInfo();
                textStGraphParam.SetHorizontalSize(projectInfo.TextSTParamInfo.HorizontalSize);
                textStGraphParam.SetVerticalSize(projectInfo.TextSTParamInfo.VerticalSize);
                textStGraphParam.SetVideoFrameRate((int)projectInfo.TextSTParamInfo.FrameRate);
                textStGraphParam.SetProgressiveInterlace((int)projectInfo.TextSTParamInfo.PI);
                // The character code enum is narrowed to a Byte, matching the Byte that
                // GetProjectInfo reads back for the same field.
                textStGraphParam.SetCharactorCode((Byte)projectInfo.TextSTParamInfo.CharactorCode);
                projectDesc.SetTextStGraphParam(textStGraphParam);

                // The language code is set only when the chain above succeeded, so any rejected
                // value makes the method return before writing.
                if (bRet) bRet = projectDesc.SetLanguageCode(projectInfo.LanguageCode);

                // The database is not touched unless every checked setter succeeded; the result keeps
                // its IOERROR code.
                if (!bRet)
                {
                    return retResult;
                }

                // On a database failure the result from SetProjectDesc is returned as it is, and
                // the project state is left untouched.
                retResult = this.access.SetProjectDesc(projectDesc);
                if (retResult.IsResultSuccess)
                {
                    // isUnrelatedProjectState lets a caller write project info without setting
                    // m_isDoneRedoUndoExclusionEvent. The project state still becomes Updated in
                    // both cases.
                    if (!isUnrelatedProjectState) {
                        this.m_isDoneRedoUndoExclusionEvent = true;
                    }
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Only the Code property is overwritten, on whichever result retResult holds at
                // that point. That is the initial Error result, or the object returned by
                // SetProjectDesc if SetProjectState throws.
                retResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return retResult;
        }

        /// <summary>
        /// Delegates straight to this.access with no EnableUpdateDB check, no try block and no
        /// project state change. Exceptions therefore reach the caller, and the project is not
        /// marked Updated.
        /// </summary>
        public void UpdateProjectInfoOrganizationID()
        {
            this.access.UpdateProjectInfoOrganizationID();
        }

        #endregion

        #region MUX 情報
        /// <summary>
        /// Builds a MUXInfo from the stored MUX record. Like GetProjectInfo, it returns null both
        /// when no record exists and when anything throws.
        /// </summary>
        public Object GetMuxInfo()
        {
            Object retInfo = null;
            try
            {
                DbMuxInfo muxInfo = this.access.GetMuxInfo();
                if (muxInfo != null)
                {
                    MUXInfo maxClass = new MUXInfo();

                    // A value guarded by an Is...Flg test is copied only when the database marks
                    // it as set; otherwise the MUXInfo property keeps the value it had after
                    // construction.
                    if (muxInfo.IsMessageLevelFlg())
                    {
                        maxClass.MessageLevel = muxInfo.GetMessageLevel();
                    }

                    // MuxResultList is read at indexes 0 and 1 with no length check. Index 0 fills
                    // the plain properties and index 1 the _2nd ones. A record with fewer than two
                    // entries throws, and the catch then discards the whole object and returns
                    // null.
                    DbMuxResultStruct dbResult = muxInfo.MuxResultList[0];
                    if (dbResult.IsIsDoneDBFlg()) { maxClass.IsDoneDB = dbResult.GetIsDoneDB(); }
                    if (dbResult.IsIsDoneFSFlg()) { maxClass.IsDoneFS = dbResult.GetIsDoneFS(); }
                    if (dbResult.IsIsDoneTSFlg()) { maxClass.IsDoneTS = dbResult.GetIsDoneTS(); }
                    if (dbResult.IsIsSetKeepSameExtentSizeFlg()) { maxClass.IsSetKeepSameExtentSize = dbResult.GetIsSetKeepSameExtentSize(); }

                    dbResult = muxInfo.MuxResultList[1];
                    if (dbResult.IsIsDoneDBFlg()) { maxClass.IsDoneDB_2nd = dbResult.GetIsDoneDB(); }
                    if (dbResult.IsIsDoneFSFlg()) { maxClass.IsDoneFS_2nd = dbResult.GetIsDoneFS(); }
                    if (dbResult.IsIsDoneTSFlg()) { maxClass.IsDoneTS_2nd = dbResult.GetIsDoneTS(); }
                    if (dbResult.IsIsSetKeepSameExtentSizeFlg()) { maxClass.IsSetKeepSameExtentSize_2nd = dbResult.GetIsSetKeepSameExtentSize(); }

                    // Folder strings go through GetDbStringObject, which is handed the getter
                    // method itself rather than its value, so the conversion is left to that
                    // helper.
                    maxClass.DiskImageFolder =
                        this.GetDbStringObject(muxInfo.GetDiskImageFolder);
                    maxClass.OutputRootFolder =
                        this.GetDbStringObject(muxInfo.GetOutputRootFolder);
                    maxClass.ESOutputFolder =
                        this.GetDbStringObject(muxInfo.GetEsOutputFolder);

                    // The output type integer is cast to MuxOutputType without a range check, like
                    // the other enum casts in this method.
                    if (muxInfo.IsMuxOutputTypeFlg())
                    {
                        maxClass.OutputType = (MUXInfo.MuxOutputType)muxInfo.GetMuxOutputType();
                    }

                    // A null FsOutputFiles leaves FSOutputFiles unassigned. GetCompletedFiles
                    // below has no such test, so a null there throws and the method returns null.
                    FsOutputFiles fsOut = muxInfo.GetFsOutputFiles();
                    if (fsOut != null)
                    {
                        MUXInfo.FSOutputFilesStruct fsOutput = new MUXInfo.FSOutputFilesStruct();
                        fsOutput.FileAddrMapFile =
                            this.GetDbStringObject(fsOut.GetFileAddrMapFile);
                        fsOutput.FSImageLayer0File =
                            this.GetDbStringObject(fsOut.GetFsImageLayer0File);
                        fsOutput.FSImageLayer1File =
                            this.GetDbStringObject(fsOut.GetFsImageLayer1File);
                        fsOutput.MDCFSImageLayer0File =
                            this.GetDbStringObject(fsOut.GetMDCFSImageLayer0File);
                        fsOutput.MDCFSImageLayer1File =
                            this.GetDbStringObject(fsOut.GetMDCFSImageLayer1File);
                        fsOutput.PicInfoMuxFile =
                            this.GetDbStringObject(fsOut.GetPicInfoMuxFile);
                        maxClass.FSOutputFiles = fsOutput;
                    }

                    CompletedFiles cf = muxInfo.GetCompletedFiles();

                    // Each stored file is added again through AddCompletedFileInfo; the
                    // OutputFileInfoStruct is only a local staging value and is not kept. The
                    // stored date text is turned into a DateTime by StringToDateTime, while
                    // SetMuxInfo writes it with DateTimeToString.
                    foreach (MuxFileInfo info in cf.GetFileInfoList())
                    {
                        MUXInfo.OutputFileInfoStruct out_info =
                            new MUXInfo.OutputFileInfoStruct();
                        out_info.FileUse = (MUXInfo.FileUseType)info.GetFileUse();
                        out_info.Type = (MUXInfo.OutputFileType)info.GetFileType();
                        out_info.FilePath = this.GetDbStringObject(info.GetFilePath);
                        out_info.DateOfCreate = this.StringToDateTime(info.GetDataOfCreate());
                        maxClass.AddCompletedFileInfo(out_info.FilePath,
                                                     out_info.DateOfCreate,
                                                     out_info.Type,
                                                     out_info.FileUse);
                    }

                    // MuxRequestList uses the same slots as MuxResultList: entry 0 for the plain
                    // properties and entry 1 for the _2nd ones. The server string and the five
                    // file and path values are copied without a flag test, while the request ID,
                    // process switches and extent size setting each need their flag.
                    DbMuxRequestStruct req = muxInfo.MuxRequestList[0];
                    maxClass.MuxServer =
                        this.GetDbStringObject(req.GetMuxServer);
                    if (req.IsMuxRequestIDFlg()) { maxClass.MuxRequestID = req.GetMuxRequestID(); }
                    if (req.IsRequestTSProcessFlg()) { maxClass.RequestTSProcess = req.GetRequestTSProcess(); }
                    if (req.IsRequestIndexProcessFlg()) { maxClass.RequestIndexProcess = req.GetRequestIndexProcess(); }
                    if (req.IsRequestMoProcessFlg()) { maxClass.RequestMOProcess = req.GetRequestMoProcess(); }
                    if (req.IsRequestMplsProcessFlg()) { maxClass.RequestMPLSProcess = req.GetRequestMplsProcess(); }
                    if (req.IsRequestClpiProcessFlg()) { maxClass.RequestCLPIProcess = req.GetRequestClpiProcess(); }
                    if (req.IsRequestFSProcessFlg()) { maxClass.RequestFSProcess = req.GetRequestFSProcess(); }
                    maxClass.RequestTSFiles = req.GetRequestTSFiles();
                    maxClass.RequestCLPIFiles = req.GetRequestClpiFiles();
                    maxClass.RequestMPLSFiles = req.GetRequestMplsFiles();
                    maxClass.RequestFSFiles = req.GetRequestFsFiles();
                    maxClass.ESFilePaths = req.GetRequestESPaths();
                    if (req.IsRequestKeepSameExtentSizeFlg()) { maxClass.RequestKeepSameExtentSize = req.GetRequestKeepSameExtentSize(); }

                    req = muxInfo.MuxRequestList[1];
                    maxClass.MuxServer_2nd =
                        this.GetDbStringObject(req.GetMuxServer);
                    if (req.IsMuxRequestIDFlg()) { maxClass.MuxRequestID_2nd = req.GetMuxRequestID(); }
                    if (req.IsRequestTSProcessFlg()) { maxClass.RequestTSProcess_2nd = req.GetRequestTSProcess(); }
                    if (req.IsRequestIndexProcessFlg()) { maxClass.RequestIndexProcess_2nd = req.GetRequestIndexProcess(); }
                    if (req.IsRequestMoProcessFlg()) { maxClass.RequestMOProcess_2nd = req.GetRequestMoProcess(); }
                    if (req.IsRequestMplsProcessFlg()) { maxClass.RequestMPLSProcess_2nd = req.GetRequestMplsProcess(); }
                    if (req.IsRequestClpiProcessFlg()) { maxClass.RequestCLPIProcess_2nd = req.GetRequestClpiProcess(); }
                    if (req.IsRequestFSProcessFlg()) { maxClass.RequestFSProcess_2nd = req.GetRequestFSProcess(); }
                    maxClass.RequestTSFiles_2nd = req.GetRequestTSFiles();
                    maxClass.RequestCLPIFiles_2nd = req.GetRequestClpiFiles();
                    maxClass.RequestMPLSFiles_2nd = req.GetRequestMplsFiles();
                    maxClass.RequestFSFiles_2nd = req.GetRequestFsFiles();
                    maxClass.ESFilePaths_2nd = req.GetRequestESPaths();
                    if (req.IsRequestKeepSameExtentSizeFlg()) { maxClass.RequestKeepSameExtentSize_2nd = req.GetRequestKeepSameExtentSize(); }

                    // These remaining record-level settings are also flag-guarded, so an unset
                    // value keeps its MUXInfo default.
                    if (muxInfo.IsMuxProcessingTypeFlg())
                    {
                        maxClass.ProcessingType = muxInfo.GetMuxProcessingType();
                    }
                    
                    if (muxInfo.IsKeepSameAngleExtentSizeFlg()) {
                        maxClass.KeepSameAngleExtentSize = muxInfo.GetKeepSameAngleExtentSize();
                    }

                    if (muxInfo.IsDisableFSProcessingFlg()) {
                        maxClass.DisableFSProcessing = muxInfo.GetDisableFSProcessing();
                    }

                    // CmfOutputType and LastOutputDiscType are cast from stored integers, and
                    // SetMuxInfo converts them back with Convert.ToInt32.
                    if (muxInfo.IsCmfOutputTypeFlg()) {
                        maxClass.CmfOutputType = (MUXInfo.CMFOutputType)muxInfo.GetCmfOutputType();
                    }

                    if (muxInfo.IsLastOutputDiscTypeFlg()) {
                        maxClass.LastOutputDiscType = (MUXInfo.MuxDiscType)muxInfo.GetLastOutputDiscType();
                    }

                    retInfo = maxClass;
                }
            }
            catch
            {
                // Any exception, such as an index error on the two-entry lists or a null
                // CompletedFiles, yields null with no result code.
                return null;
            }

            return retInfo;
        }

        /// <summary>
        /// Writes the whole MUX record in one call to this.access.SetMuxInfo. An argument that is
        /// not a MUXInfo, null included, fails the type test, skips all work and returns Error.
        /// </summary>
        public AuthAppResult SetMuxInfo(Object MuxInfoClass)
        {
            AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (MuxInfoClass is MUXInfo)
                {
                    MUXInfo maxClass = (MUXInfo)MuxInfoClass;

                    // Unlike GetMuxInfo, nothing here is gated by a flag: every MUXInfo property
                    // is passed to a setter, whether or not it was ever assigned.
                    DbMuxInfo dbmuxInfo = new DbMuxInfo();

                    this.SetDbStringObject(dbmuxInfo.SetDiskImageFolder,
                                          maxClass.DiskImageFolder);

                    // Result entry 0 takes the plain properties and entry 1 the _2nd ones, the
                    // same slots GetMuxInfo reads. A read followed by a write therefore keeps each
                    // entry in its place.
                    DbMuxResultStruct mrs = new DbMuxResultStruct();
                    mrs.SetIsDoneDB(maxClass.IsDoneDB);
                    mrs.SetIsDoneFS(maxClass.IsDoneFS);
                    mrs.SetIsDoneTS(maxClass.IsDoneTS);
                    mrs.SetIsSetKeepSameExtentSize(maxClass.IsSetKeepSameExtentSize);
                    dbmuxInfo.MuxResultList[0] = mrs;

                    mrs = new DbMuxResultStruct();
                    mrs.SetIsDoneDB(maxClass.IsDoneDB_2nd);
                    mrs.SetIsDoneFS(maxClass.IsDoneFS_2nd);
                    mrs.SetIsDoneTS(maxClass.IsDoneTS_2nd);
                    mrs.SetIsSetKeepSameExtentSize(maxClass.IsSetKeepSameExtentSize_2nd);
                    dbmuxInfo.MuxResultList[1] = mrs;

                    dbmuxInfo.SetMessageLevel(maxClass.MessageLevel);
                    this.SetDbStringObject(dbmuxInfo.SetOutputRootFolder,
                                          maxClass.OutputRootFolder);
                    dbmuxInfo.SetMuxOutputType((Int32)maxClass.OutputType);
                    this.SetDbStringObject(dbmuxInfo.SetEsOutputFolder,
                                          maxClass.ESOutputFolder);

                    // FSOutputFiles is read with no null test. If it is null the property reads
                    // throw, and the catch converts the exception into a result code.
                    FsOutputFiles fsOut = new FsOutputFiles();
                    this.SetDbStringObject(fsOut.SetFileAddrMapFile,
                                          maxClass.FSOutputFiles.FileAddrMapFile);
                    this.SetDbStringObject(fsOut.SetFsImageLayer0File,
                                          maxClass.FSOutputFiles.FSImageLayer0File);
                    this.SetDbStringObject(fsOut.SetFsImageLayer1File,
                                          maxClass.FSOutputFiles.FSImageLayer1File);
                    this.SetDbStringObject(fsOut.SetMDCFSImageLayer0File,
                                          maxClass.FSOutputFiles.MDCFSImageLayer0File);
                    this.SetDbStringObject(fsOut.SetMDCFSImageLayer1File,
                                          maxClass.FSOutputFiles.MDCFSImageLayer1File);
                    this.SetDbStringObject(fsOut.SetPicInfoMuxFile,
                                          maxClass.FSOutputFiles.PicInfoMuxFile);
                    dbmuxInfo.SetFsOutputFiles(fsOut);

                    // Completed files are copied in enumeration order, and an empty collection
                    // leads to an empty CompletedFiles being set. A null collection makes the
                    // foreach throw.
                    CompletedFiles cf = new CompletedFiles();
                    foreach (MUXInfo.OutputFileInfoStruct info in maxClass.CompletedFiles)
                    {
                        MuxFileInfo t1 = new MuxFileInfo();
                        t1.SetFileUse((Int32)info.FileUse);
                        t1.SetFileType((Int32)info.Type);
                        t1.SetFilePath(info.FilePath);
                        t1.SetDataOfCreate(this.DateTimeToString(info.DateOfCreate));
                        cf.AddFileInfo(t1);
                    }
                    dbmuxInfo.SetCompletedFiles(cf);

                    // Request entry 0 and entry 1 follow the same slot scheme as the result
                    // entries, with the _2nd properties going to index 1.
                    DbMuxRequestStruct req = new DbMuxRequestStruct();
                    req.SetMuxServer(maxClass.MuxServer);
                    req.SetMuxRequestID(maxClass.MuxRequestID);
                    req.SetRequestTSProcess(maxClass.RequestTSProcess);
                    req.SetRequestIndexProcess(maxClass.RequestIndexProcess);
                    req.SetRequestMoProcess(maxClass.RequestMOProcess);
                    req.SetRequestMplsProcess(maxClass.RequestMPLSProcess);
                    req.SetRequestClpiProcess(maxClass.RequestCLPIProcess);
                    req.SetRequestClpiFiles(maxClass.RequestCLPIFiles);
                    req.SetRequestMplsFiles(maxClass.RequestMPLSFiles);
                    req.SetRequestFsFiles(maxClass.RequestFSFiles);
                    req.SetRequestFSProcess(maxClass.RequestFSProcess);
                    req.SetRequestTSFiles(maxClass.RequestTSFiles);
                    req.SetRequestESPaths(maxClass.ESFilePaths);
                    req.SetRequestKeepSameExtentSize(maxClass.RequestKeepSameExtentSize);
                    dbmuxInfo.MuxRequestList[0] = req;

                    req = new DbMuxRequestStruct();
                    req.SetMuxServer(maxClass.MuxServer_2nd);
                    req.SetMuxRequestID(maxClass.MuxRequestID_2nd);
                    req.SetRequestTSProcess(maxClass.RequestTSProcess_2nd);
                    req.SetRequestIndexProcess(maxClass.RequestIndexProcess_2nd);
                    req.SetRequestMoProcess(maxClass.RequestMOProcess_2nd);
                    req.SetRequestMplsProcess(maxClass.RequestMPLSProcess_2nd);
                    req.SetRequestClpiProcess(maxClass.RequestCLPIProcess_2nd);
                    req.SetRequestClpiFiles(maxClass.RequestCLPIFiles_2nd);
                    req.SetRequestMplsFiles(maxClass.RequestMPLSFiles_2nd);
                    req.SetRequestFsFiles(maxClass.RequestFSFiles_2nd);
                    req.SetRequestFSProcess(maxClass.RequestFSProcess_2nd);
                    req.SetRequestTSFiles(maxClass.RequestTSFiles_2nd);
                    req.SetRequestESPaths(maxClass.ESFilePaths_2nd);
                    req.SetRequestKeepSameExtentSize(maxClass.RequestKeepSameExtentSize_2nd);
                    dbmuxInfo.MuxRequestList[1] = req;

                    dbmuxInfo.SetMuxProcessingType(maxClass.ProcessingType);
                    dbmuxInfo.SetKeepSameAngleExtentSize(maxClass.KeepSameAngleExtentSize);
                    dbmuxInfo.SetDisableFSProcessing(maxClass.DisableFSProcessing);
                    // Convert.ToInt32 turns the enum values into their underlying integers, the
                    // form that GetMuxInfo casts back from.
                    dbmuxInfo.SetCmfOutputType(Convert.ToInt32 (maxClass.CmfOutputType));
                    dbmuxInfo.SetLastOutputDiscType (Convert.ToInt32(maxClass.LastOutputDiscType));

                    // On failure the result from this.access is returned unchanged, and no state
                    // is touched.
                    retResult = this.access.SetMuxInfo(dbmuxInfo);
                    if (retResult.IsResultSuccess)
                    {
                        // Three steps follow a successful write: UpdateProjectDBState, then
                        // m_isDoneRedoUndoExclusionEvent, then the Updated state. Here
                        // m_isDoneRedoUndoExclusionEvent is always set, since there is no
                        // parameter to skip it as in SetProjectInfo.
                        this.UpdateProjectDBState();
                        this.m_isDoneRedoUndoExclusionEvent = true;
                        this.SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the null reads above, becomes a code through
                // ConvertExceptionToPmngCode on whatever result retResult holds.
                retResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return retResult;
        }

        /// <summary>
        /// Deletes the stored MUX record after the same EnableUpdateDB check as SetProjectInfo. On
        /// success it marks the project Updated, but unlike SetMuxInfo it calls neither
        /// UpdateProjectDBState nor sets m_isDoneRedoUndoExclusionEvent.
        /// </summary>
        public AuthAppResult RemoveMuxInfo()
        {
            AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    retResult.Code = GetProjectDBStateErrorResultCode();
                    return retResult;
                }

                retResult = this.access.RemoveMuxInfo();
                if (retResult.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, whether from this.access or from SetProjectState, end here as a
                // converted code instead of reaching the caller.
                retResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return retResult;
        }
        
        /// <summary>
        /// Follows the same steps as RemoveMuxInfo for the downloader record: check EnableUpdateDB,
        /// delegate to this.access, mark the project Updated only on success, and map exceptions to
        /// a code.
        /// </summary>
        public AuthAppResult RemoveDownloaderInfo()
        {
            AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    retResult.Code = GetProjectDBStateErrorResultCode();
                    return retResult;
                }

                retResult = this.access.RemoveDownloaderInfo();
                if (retResult.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                retResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return retResult;
        }
        #endregion
    }
}
