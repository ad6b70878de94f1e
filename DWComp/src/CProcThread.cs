/*
 * Runs image copy, image verify and BDCMF update on a worker thread, one command at a time. Each
 * public command method takes m_pMutex, refuses while m_bExecute is set, checks that the worker
 * exists, then stores the command id and signals m_pEventCommandRecv. RecvCommand waits for that
 * signal and returns the id, and OnCopyImage, OnVerifyImage and OnUpdateBDCMF perform the three
 * commands. Most state is static, so all instances share one worker, one progress object and one
 * error record. Pausing works through m_pEventResume, which the worker's progress object waits on
 * at each abort check.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Threading;

namespace DWComp
{
	public partial class CProcThread
	{
		/// <summary>
		/// Each new instance replaces the shared events, mutexes and error record and clears the
		/// shared paths and flags, so creating a second instance resets state that the first one
		/// uses.
		/// </summary>
		public CProcThread()
		{
			m_pDwDescriptorXml = null;
			m_pIgDescriptorXml = null;
			m_pBDCMFXml = null;
			m_eError = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			m_bPause = false;
			m_bExecute = false;

			// Starts unsignalled, so RecvCommand blocks until SendCommand; m_pEventResume starts
			// signalled, which means not paused.
			m_pEventCommandRecv = new ManualResetEvent(false);
			m_pEventCommandRecv.Reset();
			m_pEventResume = new ManualResetEvent(true);

			m_pMutex = new Mutex();
			m_pMutexCopy = new Mutex();

			m_pError = new CErrorDetail();

			m_CopyVerify = false;
		}
		#region <<パブリックメソッド>>

		/// <summary>
		/// Refused while a command is running; otherwise a paused thread is let go first.
		/// </summary>
		public DWComp_ErrorCode EndThread()
		{
			// The lock covers only the m_bExecute test; the abort and Join run after it is
			// released, so m_pMutex is not held while waiting for the worker to end.
			m_pMutex.WaitOne();

			if(m_bExecute == true){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			}

			m_pMutex.ReleaseMutex();

			if(m_pProcThread != null){
				// A paused worker may be blocked in CPauseProgress.IsAborted, and setting the
				// resume event lets it run on to the abort.
				if(m_bPause == true){
					m_pEventResume.Set();
					m_bPause = false;
				}
				m_pProcThread.Abort();
				m_pProcThread.Join();
				m_pProcThread = null;
			}

			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// pIgXml needs at least three entries: 0 is the Ig descriptor, 1 the Dw descriptor and 2
		/// the BDCMF file. Only the Dw descriptor is checked for existence, and all paths are
		/// stored before that check, so they stay set even when it fails.
		/// </summary>
		public DWComp_ErrorCode SetFilePath(String[] pIgXml)
		{
			m_pMutex.WaitOne();

			if(m_bExecute == true){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			}

			m_pIgDescriptorXml = pIgXml[0];
			m_pDwDescriptorXml = pIgXml[1];
			m_pBDCMFXml = pIgXml[2];

			// XMLの存在をチェック
			if( !File.Exists(m_pDwDescriptorXml) ){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_INVALID_PARAMETER);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_INVALID_PARAMETER;
			}

			m_pMutex.ReleaseMutex();

			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

		}

		public DWComp_ErrorCode CopyImage()
		{
			m_pMutex.WaitOne();


			if(m_bExecute == true){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			}

			// CheckCommand only requires that the worker thread exists; otherwise the call fails
			// with DWCOMP_ERROR_INVALID_CALL, which is also recorded in m_pError.
			DWComp_ErrorCode result = CheckCommand( CommandID.COMMAND_ID_COPY_IMAGE );

			if( result == DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				m_bExecute = true;
				// m_eError marks a run as in progress, and the progress flags and percentages are
				// cleared so the new run starts from zero.
				m_eError = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
				if(m_pProgress != null){
					 m_pProgress.Init();
				}
				 SendCommand( CommandID.COMMAND_ID_COPY_IMAGE );
				m_eSequence = CmdSequence.SEQ_COPY_IMAGE;

			}
			else{
				m_pError.SetError(result);
			}

			m_pMutex.ReleaseMutex();

			return result;

		}

		/// <summary>
		/// Like CopyImage, this refuses when m_bExecute is already set, so it cannot
		/// overwrite a command the worker has not yet picked up.
		/// </summary>
		public DWComp_ErrorCode VerifyImage()
		{
			m_pMutex.WaitOne();

			if(m_bExecute == true){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			}

			DWComp_ErrorCode result = CheckCommand( CommandID.COMMAND_ID_VERIFY_IMAGE );

			if( result == DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				m_bExecute = true;
				m_eError = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
				if(m_pProgress != null){
					m_pProgress.Init();
				}
				 SendCommand( CommandID.COMMAND_ID_VERIFY_IMAGE );
				m_eSequence = CmdSequence.SEQ_VERIFY_IMAGE;
			}
			else{
				m_pError.SetError(result);
			}

			m_pMutex.ReleaseMutex();

			return result;

		}

		/// <summary>
		/// Also refuses when m_bExecute is already set.
		/// </summary>
		public DWComp_ErrorCode UpdateBDCMF()
		{
			m_pMutex.WaitOne();

			if(m_bExecute == true){
				m_pError.SetError(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC);
				m_pMutex.ReleaseMutex();
				return DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
			}

			DWComp_ErrorCode result = CheckCommand( CommandID.COMMAND_ID_UPDATE_BDCMF );

			if( result == DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				m_bExecute = true;
				m_eError = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
				if(m_pProgress != null){
					m_pProgress.Init();
				}
				 SendCommand( CommandID.COMMAND_ID_UPDATE_BDCMF );
				m_eSequence = CmdSequence.SEQ_UPDATE_BDCMF;
			}
			else{
				m_pError.SetError(result);
			}

			m_pMutex.ReleaseMutex();

			return result;
		}

		/// <summary>
		/// Always returns success. It releases a pause first so the worker can reach its abort
		/// check, then sets the progress object's abort flag, which IsAborted reports from then on.
		/// </summary>
		public DWComp_ErrorCode Cancel()
		{
			m_pMutex.WaitOne();

			if(m_pProcThread != null){
				if( m_bPause == true ){
					m_pEventResume.Set();
					m_bPause = false;
				}
				if(m_pProgress != null){
					m_pProgress.Abort();
				}
			}

			m_pMutex.ReleaseMutex();

			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

		}

		public DWComp_ErrorCode Pause()
		{
			m_pMutex.WaitOne();

			// The worker stops at its next abort check (CPauseProgress), where it holds no lock;
			// suspending it could stop it inside a progress update, holding the progress mutex
			// that GetProgress waits for.
			if( m_pProcThread != null && m_bPause == false){
				m_pEventResume.Reset();
				m_bPause = true;

			}

			m_pMutex.ReleaseMutex();
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		public DWComp_ErrorCode Resume()
		{
			m_pMutex.WaitOne();

			if( m_pProcThread != null && m_bPause == true ){

					m_pEventResume.Set();
					m_bPause = false;
			}

			m_pMutex.ReleaseMutex();
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

		}

		/// <summary>
		/// Returns the description text of the last error, not its code.
		/// </summary>
		public String GetLastError()
		{
			if( m_pError != null ){
				return m_pError.GetLastErrorDescription();
			}
			return null;
		}
		#endregion

		#region <<プロセススレッド関数>>

		/// <summary>
		/// Blocks until SendCommand signals, then resets the manual-reset event so the next call
		/// waits again, and returns the stored command id as an int.
		/// </summary>
		static int RecvCommand()
		{
			if(m_pEventCommandRecv.WaitOne()==true){
				m_pEventCommandRecv.Reset();
				return (int)(m_eCommandId);
			}
			return (int)CommandID.COMMAND_ID_UNKNOWN;
		}

		/// <summary>
		/// The id is stored before the event is set, so a waiter woken by the event reads the new
		/// id.
		/// </summary>
		static bool SendCommand(CommandID eCmmandId)
		{
			m_eCommandId = eCmmandId;
			m_pEventCommandRecv.Set();
			return true;
		}

		static DWComp_ErrorCode CheckCommand(CommandID eCmmandId)
		{
			if(m_pProcThread == null){
				return DWComp_ErrorCode.DWCOMP_ERROR_INVALID_CALL;
			}

			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}



		/// <summary>
		/// Creates the progress object only if none exists, and unlike the verify and update
		/// handlers, runs Init only in that case. An abort set by Cancel after the caller's Init is
		/// therefore still seen here, and IsAborted also waits while paused.
		/// </summary>
		static DWComp_ErrorCode OnCopyImage()
		{

			if( m_pProgress == null ){
				m_pProgress = new CPauseProgress();
				if(m_pProgress == null){
					return DWComp_ErrorCode.DWCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE;
				}
				m_pProgress.Init();
			}

			if( m_pProgress.IsError() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ERROR_FAIL_CREATE_IMAGE;
			}
			if( m_pProgress.IsAborted() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ABORT;
			}

			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			CCopyImage pCopy = new CCopyImage();
			pCopy.Init( m_pDwDescriptorXml, m_pBDCMFXml, m_pProgress );

			result = pCopy.ExecCopy();
			if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				// Failure and success both leave the sequence at SEQ_COMPLETE; only the result
				// code tells them apart.
				m_eSequence = CmdSequence.SEQ_COMPLETE;
				return result;
			}

			m_eSequence = CmdSequence.SEQ_COMPLETE;

			return	DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		static DWComp_ErrorCode OnVerifyImage()
		{

			if( m_pProgress == null ){
				m_pProgress = new CPauseProgress();
				if(m_pProgress == null){
					return DWComp_ErrorCode.DWCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE;
				}
			}
			// Init runs before the checks and clears any earlier abort or error flag. The checks
			// below therefore mostly pass through the pause wait and report a flag only if one is
			// set in between.
			m_pProgress.Init();

			if( m_pProgress.IsError() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ERROR_FAIL_CREATE_IMAGE;
			}
			if( m_pProgress.IsAborted() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ABORT;
			}

			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			CVerifyImage pVerify = new CVerifyImage();
			pVerify.Init(m_pDwDescriptorXml, m_pBDCMFXml, m_pProgress );

			result = pVerify.ExecVerify();
			if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				m_eSequence = CmdSequence.SEQ_COMPLETE;
				return result;
			}

			m_eSequence = CmdSequence.SEQ_COMPLETE;
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		static DWComp_ErrorCode OnUpdateBDCMF()
		{
			if( m_pProgress == null ){
				m_pProgress = new CPauseProgress();
				if(m_pProgress == null){
					return DWComp_ErrorCode.DWCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE;
				}
			}
			m_pProgress.Init();

			if( m_pProgress.IsError() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ERROR_FAIL_CREATE_IMAGE;
			}
			if( m_pProgress.IsAborted() == true ){
				return DWComp_ErrorCode.DWCOMP_DW_ABORT;
			}

			DWComp_ErrorCode result = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
			CUpdateBDCMF pUpdate = new CUpdateBDCMF();
			pUpdate.Init(m_pDwDescriptorXml, m_pBDCMFXml, m_pProgress );

			result = pUpdate.ExecUpdate();
			if( result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL ){
				m_eSequence = CmdSequence.SEQ_COMPLETE;
				return result;
			}

			m_eSequence = CmdSequence.SEQ_COMPLETE;
			return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
		}

		/// <summary>
		/// The worker's progress: while paused, the abort check waits until Resume or Cancel.
		/// </summary>
		class CPauseProgress : CProgress
		{
			/// <summary>
			/// Blocks while m_pEventResume is reset, that is while paused, then reports the
			/// ordinary abort flag. Resume, Cancel and EndThread set the event so a paused worker
			/// is not left waiting.
			/// </summary>
			public override bool IsAborted()
			{
				m_pEventResume.WaitOne();
				return base.IsAborted();
			}
		}

		static void _DbgTrace(string  pStr)
		{
			return;
		}

		/// <summary>
		/// Records that schema validation reported a problem and writes the message to debug
		/// output.
		/// </summary>
		void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			this.m_bInvalidXML = true;
			String pMessage = args.Message;
			System.Diagnostics.Debug.WriteLine(args.Message);
			return;
		}
		#endregion
		#region <<コマンドのＩＤとシーケンス状態>>
		enum CommandID
		{
			COMMAND_ID_COPY_IMAGE = 0,
			COMMAND_ID_VERIFY_IMAGE,
			COMMAND_ID_UPDATE_BDCMF,
			COMMAND_ID_UNKNOWN,
		};

		enum CmdSequence
		{
			SEQ_COPY_IMAGE = 0,
			SEQ_VERIFY_IMAGE,
			SEQ_UPDATE_BDCMF,
			SEQ_COMPLETE,
		};
		#endregion
		#region <<プロセススレッドで使用するメンバー>>
		/// <summary>
		/// Single slot for the pending command, written by SendCommand and read by RecvCommand.
		/// </summary>
		static CommandID  m_eCommandId;
		static CmdSequence m_eSequence;

		static String m_pDwDescriptorXml;
		static String m_pIgDescriptorXml;
		static String m_pBDCMFXml;

		/// <summary>
		/// m_bPause tracks whether m_pEventResume is reset. While m_bExecute is true, the command
		/// methods, SetFilePath and EndThread refuse with DWCOMP_ERROR_EXECUTE_PROC.
		/// </summary>
		static bool m_bPause;
		static bool m_bExecute;
		static DWComp_ErrorCode m_eError = DWComp_ErrorCode.DWCOMP_SUCCESSFUL;

		static Thread m_pProcThread;
		static CProgress m_pProgress;

		static ManualResetEvent m_pEventCommandRecv;
		static ManualResetEvent m_pEventResume;
		static Mutex m_pMutex;
		static Mutex m_pMutexCopy;


		static CErrorDetail	m_pError;
		static bool m_CopyVerify = false;
		private bool m_bInvalidXML;
		String m_p0SourceImageFile;
		String m_p1SourceImageFile;
		String m_pSourceOutputDirectory;
		String m_pSourceDevice;
		String m_p0DestinationName;
		String m_p1DestinationName;
		String m_pDestinationDevice;

		FileStream m_pFs;
		BinaryReader m_pBReader;
		StreamWriter m_pWriter;
		BinaryWriter m_pBWriter;
		#endregion
	}
}
