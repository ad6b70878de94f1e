using System;
using System.Threading;

namespace DWComp
{
	public partial class CProcThread
	{
		#region <<パブリックメソッド>>

		/// <summary>
		/// Starts the worker thread (ProcThreadMain); only one may run.
		/// </summary>
		public DWComp_ErrorCode StartThread()
		{
			m_pMutex.WaitOne();

			if(m_pProcThread != null){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_DUPLICATE_THREAD);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_DUPLICATE_THREAD;
			}

			try{
				m_pProcThread = new Thread(new ThreadStart(ProcThreadMain));
				m_pProcThread.Name = "DW Comp Process Thread";
				m_pProcThread.Start();
			}catch(System.Exception ex){
				m_pProcThread = null;
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_FAIL_CREATE_THREAD, ex.Message);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_FAIL_CREATE_THREAD;
			}

			m_pMutex.ReleaseMutex();
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// pSts gets the state of the last command (DWCOMP_ERROR_EXECUTE_PROC while it runs),
		/// pProgress the fraction done of layer 0.
		/// </summary>
		public DWComp_ErrorCode GetProgress(ref float pProgress, ref DWComp_ErrorCode pSts)
		{
			m_pMutex.WaitOne();

			pSts = m_eError;
			pProgress = 0.0f;
			if(m_pProgress != null){
				m_pProgress.GetProgress(ref pProgress);
			}

			m_pMutex.ReleaseMutex();
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// As above, and pName[0] and pName[1] get the files being processed on layer 0 and 1;
		/// pProgress is that of layer 1 once a layer-1 file is under way. *seq is false while
		/// copying and true while verifying.
		/// </summary>
		public unsafe DWComp_ErrorCode GetProgress(String[] pName, ref float pProgress, ref DWComp_ErrorCode pSts, bool* seq)
		{
			m_pMutex.WaitOne();

			pSts = m_eError;
			pProgress = 0.0f;
			if(m_pProgress != null){
				float fp0 = 0.0f;
				float fp1 = 0.0f;
				String name0 = null;
				String name1 = null;
				m_pProgress.GetProgress(0, ref fp0, ref name0);
				m_pProgress.GetProgress(1, ref fp1, ref name1);
				pProgress = (name1 != null) ? fp1 : fp0;
				if(pName != null && pName.Length > 0){
					pName[0] = name0;
				}
				if(pName != null && pName.Length > 1){
					pName[1] = name1;
				}
			}
			if(seq != null){
				*seq = m_CopyVerify;
			}

			m_pMutex.ReleaseMutex();
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}
		#endregion

		#region <<プロセススレッド関数>>

		/// <summary>
		/// The worker: waits for a command, runs it, stores its result in m_eError and clears
		/// m_bExecute. It ends only when EndThread aborts it.
		/// </summary>
		static void ProcThreadMain()
		{
			try{
				while(true){
					CommandID cmd = (CommandID)RecvCommand();
					DWComp_ErrorCode result;
					try{
						switch(cmd){
						case CommandID.COMMAND_ID_COPY_IMAGE:
							m_CopyVerify = false;
							result = OnCopyImage();
							break;
						case CommandID.COMMAND_ID_VERIFY_IMAGE:
							m_CopyVerify = true;
							result = OnVerifyImage();
							break;
						case CommandID.COMMAND_ID_UPDATE_BDCMF:
							result = OnUpdateBDCMF();
							break;
						default:
							continue;
						}
					}catch(ThreadAbortException){
						throw;
					}catch(System.Exception ex){
						m_pError.SetExceptionError(ex.Message);
						result = DWComp_ErrorCode.DWCOMP_ERROR_EXCEPTION;
					}

					m_pMutex.WaitOne();
					if(result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL && m_pError.GetLastError() == 0){
						m_pError.SetError(result);
					}
					m_eError = result;
					m_bExecute = false;
					m_pMutex.ReleaseMutex();
				}
			}catch(ThreadAbortException){
			}
		}
		#endregion
	}
}
