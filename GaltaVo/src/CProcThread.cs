/*
 * Runs file-system image creation on a dedicated worker thread driven by commands from the
 * caller's thread. Both threads share one CProcThreadParam: the caller validates a command against
 * the step sequence, marks the work as executing, stores the command id and sets a
 * ManualResetEvent, and the worker wakes, runs the step, records any error and clears the
 * executing flag. The mutex in that shared state guards the executing flag, pause flag and
 * settings, so setters and new commands are refused while a step runs. Steps must follow
 * SetFilePath, StartAllocation, then CreateImage; Pause, Resume, Cancel and EndThread control the
 * thread itself.
 */
namespace GaltaVo {
using System;

using System.Runtime.InteropServices;
using System.Threading;
using MuxBase;
using FileAllocator;
using MuxCommon;

// コマンド
public enum CommandID
{
	/// <summary>
	/// Ids sent to the worker; COMMAND_ID_SET_FILE_PATH and COMMAND_ID_UNKNOWN are not dispatched
	/// by ProcThreadMain, which simply waits again when it receives them.
	/// </summary>
	COMMAND_ID_SET_FILE_PATH = 0,
	COMMAND_ID_START_ALLOCATION,
	COMMAND_ID_CREATE_IMAGE,
	COMMAND_ID_UNKNOWN
}

// コマンド発行ステップ
public enum CmdSequence
{
	/// <summary>
	/// Next step allowed by CheckCommand; OnAllocation moves it from SEQ_START_ALLOCATION to
	/// SEQ_CREATE_IMAGE after a successful run.
	/// </summary>
	SEQ_SET_FILE_PATH = 0,
	SEQ_START_ALLOCATION,
	SEQ_CREATE_IMAGE,
	SEQ_COMPLETE,
}

/// <summary>プロセススレッドへの命令</summary>
public class CProcThreadParam
{
	public CommandID		m_eCommandId;
	public CmdSequence		m_eSequence;
	
	public string		m_pFsDescriptorXml;
	public string		m_pUdfXml;
	public string		m_pUdfSchema;
	public MuxDriveType	m_driveType;
	public CLPI[]		m_clips;
	/// <summary>
	/// Result of the last worker step; set to MUX_STATUS_PROGRESS when a command is issued and
	/// overwritten when the step returns.
	/// </summary>
	public MuxStatusCode	m_eError;
	
	public bool			m_bPause;
	/// <summary>
	/// True from the moment a command is issued until the worker finishes it; read and written
	/// under m_pMutex.
	/// </summary>
	public bool			m_bExecute;
	
	/// <summary>コマンド受信用Event</summary>
	public ManualResetEvent m_pEventCommandRecv;
	/// <summary>出力Mutex</summary>
	public Mutex			m_pMutex;

	/// <summary>誤り情報</summary>
	public CErrorDetail			m_pError;

	/// <summary>進捗通知</summary>
	public CProgress			m_pProgress;

	// previous notice value.
	public float	m_prevPer;
	public string	m_prevPath;
	public string	m_prevMsg;	
	
	public CProcThreadParam()
	{
		m_pFsDescriptorXml	= null;
		m_pUdfXml		= null;
		
		m_driveType = MuxDriveType.MUX_HDD;
		m_eError = MuxStatusCode.NoError;
		
		m_bPause = false;		
		m_bExecute= false;
		
		m_eSequence = CmdSequence.SEQ_SET_FILE_PATH;

		// Starts unsignalled, so the worker blocks in RecvCommand until the first SendCommand.
		m_pEventCommandRecv	= new ManualResetEvent(false);
		m_pEventCommandRecv.Reset();

		m_pMutex			= new Mutex();

		m_pError			= new CErrorDetail();
		
		m_prevPer			= 0;
		m_prevPath			= null;
		m_prevMsg			= null;
	}
}

//****************************************
/// <summary>プロセススレッド</summary>
public partial class CProcThread : CMuxBase
{
	private System.Threading.Thread m_pProcThread;

	private CProcThreadParam		m_param;

	ErrorDelegate m_pED;
	WarningDelegate m_pWD;
	
	public CProcThread(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD){
		m_param = new CProcThreadParam();
		m_pED = pED;
		m_pWD = pWD;
	}

	// プロセススレッド
	//	GaltaVo::Initialize()からスレッド起動
	//	GaltaVo::Termination()からスレッド停止
	public void ProcThreadMain(){ try{
		// Loops until EndThread aborts the thread; the ThreadAbortException is caught below so the
		// thread ends without an unhandled exception.
		while(true){
			CommandID cmd = (CommandID)RecvCommand();
			switch(cmd){
			case CommandID.COMMAND_ID_START_ALLOCATION:
				// 資料作成
				m_param.m_eError = OnAllocation();
				break;
			
			case CommandID.COMMAND_ID_CREATE_IMAGE:
				// FS作成
				m_param.m_eError = OnCreate();
				break;
				
			default:
				continue;
			}

			if( m_param.m_eError != MuxStatusCode.NoError){
				// A step that already recorded a specific error through SetErrorList keeps it;
				// only an unexplained failure gets the bare code. ClearError in the issuing method
				// keeps an earlier command's code from blocking this.
				if( m_param.m_pError.GetLastError() == 0){
					m_param.m_pError.SetError(m_param.m_eError);
				}
			}

			// コマンド実行完了
			m_param.m_pMutex.WaitOne();		//lock command variable
			// Cleared under the mutex, after the error state above is in place, so EndThread and
			// the next command see the worker as idle only once its result is recorded.
			m_param.m_bExecute = false;
			m_param.m_pMutex.ReleaseMutex();
		}

	}catch( System.Threading.ThreadAbortException ex){
		string Str = string.Format("---Thread ThreadAbortException --- {0}\n", ex.Message);
	}
	}
	
	// プロセススレッド起動、終了
	public MuxStatusCode StartThread(){
		// 二重起動禁止
		if(m_pProcThread != null){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"Duplicate Thread.");
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		try{
			// A second CProcThread instance runs the loop but is given the same m_param object, so
			// settings, events and errors written through this instance are seen by the worker.
			CProcThread threadClass = new CProcThread(m_pED, m_pWD);
			threadClass.m_param = m_param;
			
			m_pProcThread = new System.Threading.Thread(
									new System.Threading.ThreadStart(threadClass.ProcThreadMain) );
			m_pProcThread.Name = "FS Comp Process Thread\n";
			m_pProcThread.Start();

		}catch(System.Exception ex){
			m_param.m_pError.SetErrorList(MuxStatusCode.OSError, this, ex.Message);
			return MuxStatusCode.OSError;
		}

		return MuxStatusCode.NoError;
	}
	public MuxStatusCode EndThread(int timeOut){
		// Polls every 500 ms for the worker to go idle, for at most 500000 ms in total; timeOut is
		// used only for the final Join, not for this wait.
		int sleepTime = 500;
		int totalTime = 0;
		do{
			Thread.Sleep(sleepTime);
			m_param.m_pMutex.WaitOne();
			bool execute = m_param.m_bExecute;
			m_param.m_pMutex.ReleaseMutex();
			if(execute == false){
				break;
			}
			totalTime += sleepTime;
		}while(totalTime < 500000);

		// 実行中資料作成中終了不可能
		m_param.m_pMutex.WaitOne();
		// If the worker is still executing after the poll, the thread is left running and Busy is
		// reported.
		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy.");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		m_param.m_pMutex.ReleaseMutex();

		if(m_pProcThread != null){
			// A suspended thread is resumed before it is aborted, and m_bPause is cleared to
			// match.
			if(m_param.m_bPause){
				// 停止中ならば、最初に再起動する
				m_pProcThread.Resume();
				m_param.m_bPause = false;
			}

			m_pProcThread.Abort();
			m_pProcThread.Join((int)timeOut);
			// スレッド終了確認
			
			m_pProcThread = null;
		}

		return MuxStatusCode.NoError;
	}
	
	/// <summary>ドライブ毎のストリームサイズ最適値設定処理。</summary>
	/// FS作成を行う前に呼び出す。
	/// <param name="type">ドライブの物理形式</param>
	public MuxStatusCode SetDriveType(MuxDriveType type){
		m_param.m_pMutex.WaitOne();
		
		// Clearing first means an error left from an earlier call is dropped even when this call
		// is refused as busy; the refusal then records its own.
		m_param.m_pError.ClearError();

		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy.");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		
		m_param.m_driveType = type;
		m_param.m_pMutex.ReleaseMutex();

		return MuxStatusCode.NoError;
	}

	/// <summary>StrのPath定義処理。</summary>
	public MuxStatusCode SetClips(CLPI[] clips){
		m_param.m_pMutex.WaitOne();
		
		m_param.m_pError.ClearError();

		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy.");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		
		m_param.m_clips = clips;
		m_param.m_pMutex.ReleaseMutex();

		return MuxStatusCode.NoError;
	}

	/// <summary>FS作成の為の資料作成</summary>
	public MuxStatusCode StartAllocation(){

		m_param.m_pMutex.WaitOne();
		
		m_param.m_pError.ClearError();

		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		// Checked and issued under one lock, so two callers cannot both pass the busy test and
		// send overlapping commands.
		MuxStatusCode result = CheckCommand(CommandID.COMMAND_ID_START_ALLOCATION);
		if(result == MuxStatusCode.NoError){
		
			m_param.m_bExecute = true;

			m_param.m_eError = MuxStatusCode.MUX_STATUS_PROGRESS;
			
			// Progress is reset before the worker starts; on the first allocation it is still null
			// here and OnAllocation creates it.
			if(m_param.m_pProgress != null) m_param.m_pProgress.Init();

			SendCommand(CommandID.COMMAND_ID_START_ALLOCATION);

		}else{
			// CheckCommand has already stored a code and message; this sets the same code again
			// and leaves the message.
			m_param.m_pError.SetError(result);
		}
		m_param.m_pMutex.ReleaseMutex();

		return result;
	}

	/// <summary>FS作成実行</summary>
	public MuxStatusCode CreateImage(){
		m_param.m_pMutex.WaitOne();
		
		m_param.m_pError.ClearError();

		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy.");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		MuxStatusCode result = CheckCommand(CommandID.COMMAND_ID_CREATE_IMAGE);
		if(result == MuxStatusCode.NoError){
		
			m_param.m_bExecute = true;

			m_param.m_eError = MuxStatusCode.MUX_STATUS_PROGRESS;
			
			if(m_param.m_pProgress != null) m_param.m_pProgress.Init();

			SendCommand(CommandID.COMMAND_ID_CREATE_IMAGE);
			
		}else{
			m_param.m_pError.SetError(result);
		}
		m_param.m_pMutex.ReleaseMutex();

		return result;
	}
	/// <summary>キャンセル</summary>
	public MuxStatusCode Cancel(){
		MuxStatusCode ret = MuxStatusCode.NoError;
		m_param.m_pMutex.WaitOne();
		try{
			if(m_pProcThread != null){
				// The worker is resumed before the progress abort flag is set, since a suspended
				// thread cannot run its step to the end; OnAllocation then reports
				// MUX_FS_IS_ABORTED when it sees the flag. Without a worker or progress object
				// nothing happens and NoError is returned.
				if(m_param.m_bPause){
					// 停止中ならば、最初に再起動する
					m_pProcThread.Resume();
					m_param.m_bPause = false;
				}

				if(m_param.m_pProgress != null){
					m_param.m_pProgress.Abort();
				}
			}
		}catch(System.Exception ex){
			m_param.m_pError.SetErrorList(MuxStatusCode.OSError, this,
								ex.Message);
			ret = MuxStatusCode.OSError;
		}
		m_param.m_pMutex.ReleaseMutex();

		return ret;
	}
	
	/// <summary>一時停止</summary>
	public MuxStatusCode Pause(){
		MuxStatusCode ret = MuxStatusCode.NoError;
		
		m_param.m_pMutex.WaitOne();
		try{
			// m_bPause keeps Suspend and Resume paired: a second Pause does nothing, and Resume
			// only acts on a thread this code suspended.
			if(m_pProcThread != null
			&& m_param.m_bPause!=true
			){
				m_pProcThread.Suspend();
				m_param.m_bPause = true;
			}
		}catch(System.Exception ex){
			m_param.m_pError.SetErrorList(MuxStatusCode.OSError, this,
								ex.Message);
			ret = MuxStatusCode.OSError;
		}
		m_param.m_pMutex.ReleaseMutex();

		return ret;
	}
	
	/// <summary>再開</summary>
	public MuxStatusCode Resume(){
		MuxStatusCode ret = MuxStatusCode.NoError;
		
		m_param.m_pMutex.WaitOne();
		try{
			if(m_pProcThread != null
			&& m_param.m_bPause==true
			){
				m_pProcThread.Resume();
				m_param.m_bPause = false;
			}
		}catch(System.Exception ex){
			m_param.m_pError.SetErrorList(MuxStatusCode.OSError, this,
								ex.Message);
			ret = MuxStatusCode.OSError;
		}
		m_param.m_pMutex.ReleaseMutex();

		return ret;
	}

	/// <summary>最後のエラー文字列取得</summary>
	public string GetLastError(){
		if(m_param.m_pError != null){
			return m_param.m_pError.GetLastErrorDescription();
		}
		return null;
	}	

	///////
	private int RecvCommand() {
		
		// WaitOne without a timeout blocks until SendCommand sets the event; the event is
		// manual-reset, so it is reset here or the next wait would return at once.
		if(m_param.m_pEventCommandRecv.WaitOne()){
			m_param.m_pEventCommandRecv.Reset();
			return (int)m_param.m_eCommandId;
		}

		return (int)CommandID.COMMAND_ID_UNKNOWN;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool SendCommand(CommandID eCmmandId){
		// コマンド送信

		m_param.m_eCommandId = eCmmandId;
		// The id is written before the event is set so the woken worker reads the new command.
		m_param.m_pEventCommandRecv.Set();

		return true;
	}
	
	private MuxStatusCode CheckCommand(CommandID eCmmandId){

		if(m_pProcThread == null){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
						"No Crete Thread.");
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		
		// Example: after a successful StartAllocation the sequence is SEQ_CREATE_IMAGE, so a
		// repeated StartAllocation fails with "Already StartAllocation Done." while CreateImage
		// passes.
		CmdSequence cseq = m_param.m_eSequence;

		switch(eCmmandId){
			case CommandID.COMMAND_ID_SET_FILE_PATH:
				if(cseq != CmdSequence.SEQ_SET_FILE_PATH){
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"Already SetFilePath Done.");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
				}
				break;

			case CommandID.COMMAND_ID_START_ALLOCATION:			// 資料作成

				if(cseq == CmdSequence.SEQ_SET_FILE_PATH){
					
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"No Call SetFilePath.");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
					
				}else if(cseq != CmdSequence.SEQ_START_ALLOCATION){
					
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"Already StartAllocation Done.");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
				
				}
				break;

			case CommandID.COMMAND_ID_CREATE_IMAGE:				// FS作成
			{
				if(cseq == CmdSequence.SEQ_SET_FILE_PATH){
					
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"No Call SetFilePath.");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
					
				}else if(cseq == CmdSequence.SEQ_START_ALLOCATION){
				
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"No Call StartAllocation.");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
					
				}else if(cseq != CmdSequence.SEQ_CREATE_IMAGE){
					
					m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
							"Already CreateImage Done");
					return MuxStatusCode.MUX_STATUS_DUPLICATE;
					
				}
				break;
			}
			default:
				break;
		}

		return MuxStatusCode.NoError;
	}


	///////　以下ワーカースレッドから呼び出されるメソッド

	// 資料作成スレッド実行処理
	private MuxStatusCode OnAllocation(){

		// The progress sink is created once and reused by later runs, which reset it through Init
		// in StartAllocation or CreateImage.
		if( m_param.m_pProgress == null){
			m_param.m_pProgress = new CProgress();
			
			if(m_param.m_pProgress == null){
				m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_ALLOC_NO_MEMORY, this,
										"New failure of CProgress object");
				return MuxStatusCode.MUX_STATUS_ALLOC_NO_MEMORY;
			}
			
			m_param.m_pProgress.Init();
		}

		// make allocate file info
		CFileAllocator allocator = new CFileAllocator(m_pED, m_pWD);
		if(allocator == null){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_ALLOC_NO_MEMORY, this,
									"New failure of CProgress object");
			return MuxStatusCode.MUX_STATUS_ALLOC_NO_MEMORY;
		}
		// Allocator init and allocation failures, and an error flag set through EndNotice, all
		// return MUX_STATUS_DUPLICATE without setting a message here.
		if(!(allocator.Init(m_param.m_pFsDescriptorXml, m_param.m_pUdfXml))){
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		allocator.SetDriveType(m_param.m_driveType);
		allocator.SetClips(m_param.m_clips);

		if(!allocator.Allocate(m_param.m_pProgress, false)){
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		if( m_param.m_pProgress.IsError()){
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		
		// Abort is checked after the error flag, so a run that both failed and was cancelled
		// reports the failure.
		if( m_param.m_pProgress.IsAborted()){
			return MuxStatusCode.MUX_FS_IS_ABORTED;
		}
		
		// Only a completed, unaborted allocation advances the sequence, which is what lets
		// CreateImage pass CheckCommand.
		m_param.m_eSequence = CmdSequence.SEQ_CREATE_IMAGE;

		return MuxStatusCode.NoError;

	}

	// debug trace
	private static void _DbgTrace(string pStr){
	}

	~CProcThread()
	{
		GC.SuppressFinalize(this);
	}

}
}
