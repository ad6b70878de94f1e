/*
 * Keeps the open project file held by a FileStream while a project is open, and runs project XML
 * save, project load and close, BD-J editor DB export and system-info load, save and setting
 * through the access objects, turning exceptions into AuthAppResult codes. The lock state is two
 * fields: fileKeepToLock, the open stream, and filePathToLock, the path it belongs to. LockFile
 * and LockFileCore set both, UnlockFile clears both, and UnlockFileTemporary closes only the
 * stream so ReLockFile can reopen the same path. SaveXml and LoadProject release the lock before
 * touching the file and take it again only after success, and CloseProject releases it last.
 */
using System;
using System.IO;

namespace QuareTor.Client.ProjectManager
{
    using QuareTor.Common;
    using QuareTor.Common.Error;
    using QuareTor.Xml.SysInfoMaker;
    using QuareTor.Database;
    using QuareTor.Objects;
    using QuareTor.Objects.Project;

    /// <summary>
    /// ProjectManager Function Class
    /// </summary>
    public partial class ProjectMngCore
    {
        #region Common File Access

        /// <summary>
        /// Reopening is skipped only when the same path is asked for and its stream is still open;
        /// after UnlockFileTemporary the stream is null, so the same path is opened again.
        /// </summary>
        private void LockFile(string filePath)
        {
            if (String.Equals(this.filePathToLock, filePath) && (fileKeepToLock != null))
            {
                return;
            }

            this.LockFileCore(filePath);
        }

        /// <summary>
        /// Used from SaveXml's finally block to restore the lock that UnlockFileTemporary released
        /// before the save.
        /// </summary>
        private void ReLockFile()
        {
            // The stored path is reused. After UnlockFile has cleared it, there is no file to
            // reopen, so nothing is done.
            if (filePathToLock == null)
            {
                return;
            }

            this.LockFileCore(filePathToLock);
        }

        /// <summary>
        /// When a stream is held, UnlockFile closes it and clears filePathToLock first; the new
        /// path is stored only once File.Open has succeeded.
        /// </summary>
        private void LockFileCore(string filePath)
        {
            if (fileKeepToLock != null)
            {
                this.UnlockFile();
            }

            try
            {
                // FileShare.Read lets other handles read the file but refuses any that ask to
                // write or delete it while this stream is open. FileMode.Open makes a missing file
                // throw FileNotFoundException, which is not caught here and reaches the caller's
                // handler.
                fileKeepToLock = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                filePathToLock = filePath;
            }
            catch (UnauthorizedAccessException)
            {
                // An access denial is swallowed: no stream is held and the method returns
                // normally, so callers report their own result without any lock in place.
                ;
            }
        }

        /// <summary>
        /// Full release: after this, ReLockFile has no path and does nothing until LockFile is
        /// called again.
        /// </summary>
        private void UnlockFile()
        {
            if (fileKeepToLock != null)
            {
                fileKeepToLock.Close();
                fileKeepToLock = null;
            }

            filePathToLock = null;
        }

        /// <summary>
        /// Closes the stream but leaves filePathToLock set, which is the path ReLockFile later
        /// reopens.
        /// </summary>
        private void UnlockFileTemporary()
        {
            if (fileKeepToLock != null)
            {
                fileKeepToLock.Close();
                fileKeepToLock = null;
            }
        }

        /// <summary>
        /// Save xml
        /// </summary>
        /// <param name="filePath">Save path</param>
        /// <param name="isStateUpdate">Whether the project state is updated</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult SaveXml(string filePath, bool isStateUpdate)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            // The held stream only shares read access, so it is closed before saving so that
            // writing to the same path is not refused; the path is kept for relocking.
            this.UnlockFileTemporary();

            try
            {
                // If this call throws, p_ret is still the Error result created above and only its
                // Code is replaced in the catch.
                p_ret = this.access.SaveXml(filePath);

                if (p_ret.IsResultSuccess)
                {
                    if (isStateUpdate)
                    {
                        // With isStateUpdate true the saved file becomes the project file: the
                        // state goes to Open, the current revision becomes the baseline, and the
                        // lock moves to filePath. Because the stream is closed at this point,
                        // LockFile opens filePath whatever path was held before.
                        SetProjectState(ProjectState.Open);
                        this.RevisionAtOpenState = this.Revision;

                        this.m_isDoneRedoUndoExclusionEvent = false;
                        this.LockFile(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }
            finally
            {
                // Without a state update, the lock returns to the previously held path whether or
                // not the save succeeded, and the path just written is not locked. With
                // isStateUpdate true and a failed save, neither branch reopens a stream, so
                // filePathToLock keeps the old path while no stream is held.
                if (!isStateUpdate)
                {
                    this.ReLockFile();
                }
            }

            // Forces a full, blocking collection of all generations after the save.
            System.GC.Collect(2);

            return p_ret;
        }

        /// <summary>
        /// Function For loading project information
        /// </summary>
        /// <param name="filePath">File path of project information file</param>
        /// <returns></returns>
        public AuthAppResult LoadProject(string filePath, ProjectReader.ProcessingHandler handler)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            // The previous project's lock is fully released first, so a load that fails leaves no
            // file locked.
            this.UnlockFile();

            try
            {
                // State is reset to None before loading; an early return below leaves it at None
                // rather than Open.
                this.m_projectStateInfo.ProjectStateChanged(ProjectState.None);

                p_ret = this.access.LoadProject(filePath, handler);

                if (p_ret.IsResultSuccess)
                {
                    this.m_isConverted = false;
                    SetProjectDBState(ProjectDBState.UpdatePermission);

                    // Conversion steps run in a fixed order and the first failure returns its
                    // result at once, skipping the accept, the Open state, the lock and the
                    // GC.Collect at the end.
                    p_ret = this.ConvertOldTextST();
                    if (!p_ret.IsResultSuccess)
                    {
                        return p_ret;
                    }

                    p_ret = this.ConvertCPS();
                    if (!p_ret.IsResultSuccess)
                    {
                        return p_ret;
                    }

                    p_ret = this.ConvertMultiLPCM();
                    if (!p_ret.IsResultSuccess)
                    {
                        return p_ret;
                    }

                    ProjectInfoAsset project = (ProjectInfoAsset)this.GetProjectInfo();

                    // With no project info the method returns p_ret, which at this point holds the
                    // successful result of ConvertMultiLPCM, so the caller sees success although
                    // the project was neither set Open nor locked.
                    if (project == null)
                    {
                        return p_ret;
                    }

                    p_ret = this.DBConvertProc(project);
                    if (!p_ret.IsResultSuccess)
                    {
                        return p_ret;
                    }

                    p_ret = this.ConvertStillImage();
                    if (!p_ret.IsResultSuccess)
                    {
                        return p_ret;
                    }

                    // Changes are accepted only after every conversion step succeeded. The result
                    // of ConvertPostProcess is not checked.
                    this.access.AcceptChanges();
                    this.ConvertPostProcess();

                    // The baseline revision is taken after the conversions and post-processing, so
                    // their changes are part of the revision recorded at open.
                    this.RevisionAtOpenState = this.Revision;

                    this.UpdateProjectDBState();
                    this.SetProjectState(ProjectState.Open);
                    this.m_isDoneRedoUndoExclusionEvent = false;
                    InitLayoutInstance();
                    this.LockFile(filePath);
                }
            }
            catch (Exception e)
            {
                // Exceptions from any step, including LockFile, end up here; steps already done,
                // such as a state change, are not undone.
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            System.GC.Collect(2);

            return p_ret;

        }

        /// <summary>
        /// Function for exporting the DB file for the BD-J editor
        /// </summary>
        /// <param name="filePath">Export path</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult ExportDBFileForBDJEditor(string filePath)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                p_ret = this.access.ExportDBFileForBDJEditor(filePath);
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// Post Process to Convert from Past version
        /// </summary>
        /// <returns></returns>
        private AuthAppResult ConvertPostProcess()
        {
            // Starts from Success so that, with no project info, no version, or no conversion
            // needed, the method reports success without changing anything.
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Success);

            ProjectInfoAsset project = (ProjectInfoAsset)this.GetProjectInfo();

            if (project == null)
            {
                return p_ret;
            }

            string curVersion = project.ApplicationVersion;

            if (curVersion == null)
            {
                return p_ret;
            }

            // curVersion differs from the base version
            if (CompareVersion("0.9.11.0006", curVersion) != 0)
            {
                // Only sets the flag and never clears it, so a true value set earlier in the load
                // is kept even when the versions match. Any version that compares unequal to the
                // base one triggers the cleanup.
                m_isConverted = true;
            }

            if (m_isConverted)
            {
                // remove downloader muxInfo
                object obj = this.GetMuxInfo();

                if (obj is MUXInfo)
                {
                    MUXInfo info = (MUXInfo)obj;
                    // Only four folder and server fields are copied into a fresh MUXInfo, so any
                    // other values the old object held are dropped when it is written back. When
                    // GetMuxInfo returns anything other than a MUXInfo, this step is skipped and
                    // p_ret stays Success, so downloader info removal still runs.
                    MUXInfo p_muxInfo = new MUXInfo();

                    p_muxInfo.OutputRootFolder = info.OutputRootFolder;
                    p_muxInfo.DiskImageFolder = info.DiskImageFolder;
                    p_muxInfo.ESOutputFolder = info.ESOutputFolder;
                    p_muxInfo.MuxServer = info.MuxServer;

                    p_ret = this.SetMuxInfo(p_muxInfo);
                }

                // remove downloader info
                if (p_ret.IsResultSuccess)
                {
                    // Each step runs only if the previous one succeeded, and the first failing
                    // result is the one returned.
                    p_ret = this.access.RemoveDownloaderInfo();
                }

                // Accept Changes
                if (p_ret.IsResultSuccess)
                {
                    AcceptChanges();
                }
            }

            return p_ret;
        }

        /// <summary>
        /// Function for closing currently opened project
        /// </summary>
        /// <returns></returns>
        public AuthAppResult CloseProject()
        {
            // initialize return value
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            // Resets state in order: updatability flag, state None, revision baseline 0, exclusion
            // flag, then the DB and layout. Success is set just before unlocking, so an exception
            // in any earlier step skips UnlockFile and the file stays locked.
            try
            {
                // Updatable load project information states
                this.m_isProjectStateUpdatable = true;

                // Initialize status
                SetProjectState(ProjectState.None);

                this.RevisionAtOpenState = 0;

                // Initialize variable for Menu Exclusion control
                this.m_isDoneRedoUndoExclusionEvent = false;

                // Initialize the project built-in database
                this.access.InitProjectDB();

                InitLayoutInstance();

                // Convert information
                m_isConverted = false;

                p_ret.Code = AuthAppResultCode.Success;

                this.UnlockFile();
            }
            catch (Exception)
            {
                // Exceptions are swallowed and the Error result is returned; unlike the other
                // methods here, no exception is converted to a code.
                ;
            }

            System.GC.Collect(2);

            return p_ret;
        }

        /// <summary>
        /// Function for SystemInfo Save
        /// </summary>
        /// <param name="filePath">Save path</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult SaveSystemInfo(string filePath)
        {
            // Return value
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // A false return from SaveSystemXML leaves the Error code; only a thrown exception
                // gets a converted code.
                if (this.systemInfoAccess.SaveSystemXML(filePath))
                {
                    p_ret.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// Function for SystemInfo Load
        /// </summary>
        /// <param name="filePath">File Path of System iformation</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult LoadSystemInfo(string filePath)
        {
            // Return value
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // Same result rule as SaveSystemInfo: false keeps Error, and an exception is
                // converted to a code.
                if (this.systemInfoAccess.LoadSystemXML(filePath))
                {
                    p_ret.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }
        
        /// <summary>
        /// Function for SystemInfoSetting
        /// </summary>
        /// <param name="info">System inforamation</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult SetSystemInfo(SystemInfo info)
        {
            // Return value
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // Set Culture
                DbSystemInfo dbSysjInfo = new DbSystemInfo();
                // Any exception while copying, from info or its nested blocks, is caught below and
                // converted, and in that case no system info is stored.
                dbSysjInfo.SetCulture(info.Culture);
                dbSysjInfo.SetFilePath(info.UserInformationFilePath);

                // Set MUXBlock
                MUX_BlockInfo mux = new MUX_BlockInfo();
                mux.SetLocal_IOSize(info.MUX.Local_IO_Size);
                mux.SetNetwork_IOSize(info.MUX.Network_IO_Size);
                mux.SetMUXPCList(info.MUX.GetMuxPCList());
                dbSysjInfo.SetMUX_Block(mux);

                // Set DLBlock
                DL_BlockInfo dl = new DL_BlockInfo();
                dl.SetDLPCList(info.DL.GetDLPCList());
                dbSysjInfo.SetDL_Block(dl);

                // Set Safety areas
                SafetyAreaInfo sa = new SafetyAreaInfo();
                sa.SetTitleArea(info.SafetyArea.TitleArea);
                sa.SetActionArea(info.SafetyArea.ActionArea);
                dbSysjInfo.SetSafety_Area(sa);

                // Set backupinformation
                dbSysjInfo.SetAutoBackupInterval(info.AutoBackupInterval);
                dbSysjInfo.SetIsLogging(info.IsLogging);
                dbSysjInfo.SetLogFilePath(info.LogFilePath);
                dbSysjInfo.SetNumBackupPrjOpened(info.NumBackupPrjOpened);
                dbSysjInfo.SetProjectBackupPath(info.ProjectBackupPath);


                // Set numbering rule
                dbSysjInfo.SetNumberingType((int)info.NumberingType);
                dbSysjInfo.SetExtentionList(info.ExtentionList);

                // Set Simulator parameter
                SimulatorBlockInfo simBlock = new SimulatorBlockInfo();
                simBlock.SetSimulatorInstallFolder(info.Simulator.SimulatorInstallFolder);
                simBlock.SetSimulatorParameter(info.Simulator.SimulatorParameter);
                simBlock.SetPSR(info.Simulator.PSR);
                simBlock.SetIsSaveSmulatorData(info.Simulator.IsSaveSimulatorData);
                dbSysjInfo.SetSimulatorBlockInfo(simBlock);

                // Setting Minimal Valid Referenc Time of AP_Interval before and after PG When
                // Automatically Decode Transport Stream.
                dbSysjInfo.SetAPIntervalPGAutoEncode(
                    info.APInterval_PG_AutoEncode);

                // Nothing is handed over until every field has been copied; a false return leaves
                // the Error code.
                if (this.systemInfoAccess.SetSystemInfo(dbSysjInfo))
                {
                    p_ret.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        #endregion
    }
}
