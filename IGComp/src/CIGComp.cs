/*
 * Wraps a single CProcThread worker behind public calls that each return an IGComp_ErrorCode. The
 * worker exists only between a successful Initialize and a successful Termination, and a null
 * m_pProcClass is the whole uninitialized state. Every forwarding call checks that state first and
 * returns IGCOMP_ERROR_NO_INITIALIZE (411) instead of throwing. Past that check, each call passes
 * its arguments and result straight through to the worker, so Initialize has to come before any
 * Create, thread or progress call.
 */
namespace IGComp
{
    using System;

    public class CIGComp
    {
        /// <summary>
        /// Holds 1, the same count as FilePathIndex.FILE_PATH_INDEX_MAX.
        /// </summary>
        public const int FILE_PATH_NUM = 1;
        /// <summary>
        /// Null means not initialized. Initialize sets it, and Termination clears it only after the
        /// worker's EndThread reports success.
        /// </summary>
        private CProcThread m_pProcClass = null;
        /// <summary>
        /// Created in the constructor, so it is non-null even before Initialize. Here only a failed
        /// Initialize writes to it, and GetLastError does not read it.
        /// </summary>
        private CErrorDetail m_pErrorDetail = null;
        private string m_pUdfXml = ".\\udf.xml";

        public CIGComp()
        {
            this.m_pErrorDetail = new CErrorDetail();
            this.m_pUdfXml = ".\\udf.xml";
        }

        public IGComp_ErrorCode CreateCONTROL()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.CreateCONTROL();
        }

        public IGComp_ErrorCode CreateHASH()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.CreateHASH();
        }

        public IGComp_ErrorCode CreateMSTBL()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.CreateMSTBL();
        }

        public IGComp_ErrorCode CreatePIC()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.CreatePIC();
        }

        public IGComp_ErrorCode CreateUCD()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.CreateUCD();
        }

        /// <summary>
        /// Has an empty body, so any message passed to it is dropped.
        /// </summary>
        private void _DbgTrace(string szMsg)
        {
        }

        public IGComp_ErrorCode Cancel()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.Cancel();
        }

        public IGComp_ErrorCode EndThread()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.EndThread();
        }

        /// <summary>
        /// When not initialized it returns before touching pProgress and pSts, so the caller's
        /// values stay as they were. Since IGCOMP_SUCCESSFUL is 0, a pSts left at its default reads
        /// as success, so check the return code first.
        /// </summary>
        public IGComp_ErrorCode GetProgress(ref float pProgress, ref IGComp_ErrorCode pSts)
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.GetProgress(ref pProgress, ref pSts);
        }

        /// <summary>
        /// Same as the overload above, with pName also handed to the worker unchanged.
        /// </summary>
        public IGComp_ErrorCode GetProgress(string[] pName, ref float pProgress, ref IGComp_ErrorCode pSts)
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.GetProgress(pName, ref pProgress, ref pSts);
        }

        /// <summary>
        /// A second call while a worker exists returns IGCOMP_ERROR_ALREADY_INITIALIZE (410) and
        /// keeps the existing worker.
        /// </summary>
        public IGComp_ErrorCode Initialize()
        {
            if (this.m_pProcClass != null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_ALREADY_INITIALIZE;
            }
            try
            {
                this.m_pProcClass = new CProcThread();
            }
            catch (Exception)
            {
                // Any exception from the CProcThread constructor lands here. m_pProcClass stays
                // null, so Initialize can be called again, and code 416 is passed to
                // m_pErrorDetail as well as returned.
                this.m_pErrorDetail.SetError(IGComp_ErrorCode.IGCOMP_ERROR_FAIL_INITIALIZE);
                return IGComp_ErrorCode.IGCOMP_ERROR_FAIL_INITIALIZE;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// Returns null rather than an error code when no worker exists, including after a failed
        /// Initialize.
        /// </summary>
        public string GetLastError()
        {
            if (this.m_pProcClass != null)
            {
                return this.m_pProcClass.GetLastError();
            }
            return null;
        }

        public IGComp_ErrorCode Pause()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.Pause();
        }

        public IGComp_ErrorCode Resume()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.Resume();
        }

        /// <summary>
        /// The array goes to the worker as is; no null or length check happens at this level.
        /// </summary>
        public IGComp_ErrorCode SetFilePath(string[] pInputFile)
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.SetFilePath(pInputFile);
        }

        public IGComp_ErrorCode StartThread()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.StartThread();
        }

        /// <summary>
        /// When not initialized this does nothing and reports success, so calling it more than once
        /// is harmless.
        /// </summary>
        public IGComp_ErrorCode Termination()
        {
            if (this.m_pProcClass != null)
            {
                IGComp_ErrorCode eIGCompErrorCode = this.m_pProcClass.EndThread();
                // If EndThread fails, its code is returned and the worker is kept, so the instance
                // stays initialized and Termination can be retried.
                if (eIGCompErrorCode != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                {
                    return eIGCompErrorCode;
                }
                // Dropping the reference lets a later Initialize build a fresh worker.
                this.m_pProcClass = null;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        public IGComp_ErrorCode UpdateBDCMF()
        {
            if (this.m_pProcClass == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_NO_INITIALIZE;
            }
            return this.m_pProcClass.UpdateBDCMF();
        }

        /// <summary>
        /// Only suppresses finalization. It calls neither Termination nor EndThread and leaves
        /// m_pProcClass set, so ending the worker is left to Termination.
        /// </summary>
        public void __dtor()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both descriptor members have the value 0 and name the same slot, so a switch can't list
        /// them as separate cases, and ToString on 0 may give either name. FILE_PATH_INDEX_MAX at 1
        /// is the slot count and matches FILE_PATH_NUM.
        /// </summary>
        public enum FilePathIndex
        {
            FILE_PATH_INDEX_IG_DESCRIPTOR_XML = 0,
            FILE_PATH_INDEX_MAX = 1,
            FILE_PATH_INDEX_DW_DESCRIPTOR_XML = 0
        }
    }
}
