/*
 * Exposes the file-system creation component to callers: CFSComp owns one CProcThread, which runs
 * the work on a background thread, and forwards each call to it, turning the returned
 * MuxStatusCode into a bool. Initialize must come first; SetParameter, StartAllocation,
 * CreateImage and GetProgress fail with a recorded error until it has run, while Cancel, Pause and
 * Resume report success when there is nothing to act on. CProgress is the progress sink handed to
 * the allocator: it keeps a fraction and file name for two layers under a mutex, plus abort and
 * error flags that the worker reads after allocation.
 */
namespace GaltaVo {
using System;
using System.Runtime.InteropServices;
using MuxBase;
using FileAllocator;
using MuxCommon;

public partial class CProgress : CNotice
{
    /// <summary>
    /// The bool is marshalled as a single byte for unmanaged callers, as on the other methods
    /// marked this way. Init clears both flags and both layers so a new run starts at 0 progress.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	public bool Init()
	{
		m_bError = false;
		m_bAborted = false;
		m_fpProgress[0] = 0.0f;
		m_fpProgress[1] = 0.0f;
		m_pFileName[0] = null;
		m_pFileName[1] = null;

		return true;
	}

	/// <summary>
	/// A byLayer of 0 reads the first slot; any other value reads the second, matching how
	/// ProgressNoticeFile and SetFileName store them.
	/// </summary>
	public void GetProgress(byte byLayer, ref float fpProgress, ref string ppFileName)
	{
		m_pMutex.WaitOne();

		if(byLayer == 0){
			fpProgress = m_fpProgress[0];
			ppFileName = m_pFileName[0];			
		}else{
			fpProgress = m_fpProgress[1];
			ppFileName = m_pFileName[1];		
		}

		m_pMutex.ReleaseMutex();
	}

	public void GetProgress(ref float fpProgress)
	{
		m_pMutex.WaitOne();

		fpProgress = m_fpProgress[0];
		m_pMutex.ReleaseMutex();
	}

	/// <summary>
	/// Notices with a zero divisor are ignored. The percentage is computed in uint arithmetic,
	/// truncated and capped at 100, then stored as a fraction: 3 of 8 gives 300/8 = 37, stored as
	/// 0.37.
	/// </summary>
	public override void ProgressNotice(uint dividend, uint divisor)
	{
		if(divisor != 0){
			// lock
			m_pMutex.WaitOne();

			int pct = (int)((dividend * 100) / divisor);			
			if(pct > 100){
				pct = 100;
			}
			m_fpProgress[0] = pct * 0.01f ;

			m_pMutex.ReleaseMutex();
			
		}
	}
	
	public override void ProgressNoticeFile(byte byLayer, uint dividend, uint divisor, string pFileName)
	{
		// lock
		m_pMutex.WaitOne();			

		int pct;
		// Unlike ProgressNotice, a zero divisor still updates the layer, recording 0 progress
		// together with the new file name.
		if(divisor == 0){
			pct = 0;
		}else{
			pct = (int)((dividend * 100) / divisor);				
			if(pct > 100){
				pct = 100;
			}
		}
		if(byLayer == 0){
			m_fpProgress[0] = pct * 0.01f ;
			m_pFileName[0] = pFileName;
		}else{
			m_fpProgress[1] = pct * 0.01f ;
			m_pFileName[1] = pFileName;
		}
		
		m_pMutex.ReleaseMutex();
	}
	
	public override void EndNotice(int endCode)
	{
		// Only codes 1 (aborted) and 2 (error) change state; any other code leaves both flags as
		// they are, and neither flag is reset except by Init.
		if(endCode == 1){
			m_bAborted = true;
		}else if(endCode == 2){
			m_bError = true;
		}
	}

    [return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsError()
	{
		return m_bError;
	}
    [return: MarshalAs(UnmanagedType.U1)]
	public override bool IsAborted()
	{
		return m_bAborted;
	}

	override public void Abort(){
		m_bAborted = true;
	}

	public override void SetFileName(byte byLayer, string pFileName)
	{
		m_pMutex.WaitOne();
		
		if(byLayer == 0){
			m_pFileName[0] = pFileName;
		}else{
			m_pFileName[1] = pFileName;
		}
		
		m_pMutex.ReleaseMutex();
	}
}

public class CFSComp : MuxBase.CMuxBase, MuxBase.IMuxComp
{
	CProcThread m_pProcClass;
	CErrorDetail	m_pErrorDetail = new CErrorDetail();

	public const int FILE_PATH_NUM	= 3;
	public enum FilePathIndex : int
	{
		FILE_PATH_INDEX_MAX					= FILE_PATH_NUM,
		FILE_PATH_INDEX_UDF_SCHEMA			= 2,
		FILE_PATH_INDEX_CLIP_DESCRIPTOR_XML	= 1,
		FILE_PATH_INDEX_FS_DESCRIPTOR_XML	= 0
	};

    /// <summary>
    /// Relative path, resolved against the process's current directory, passed as the second file
    /// path to CProcThread.SetFilePath alongside the FS descriptor path.
    /// </summary>
    string m_pUdfXml = ".\\udf.xml";	//暫定PC版用

	ErrorDelegate m_pED;
	WarningDelegate m_pWD;

	public CFSComp(ErrorDelegate pED, WarningDelegate pWD) : base( pED, pWD){
		m_pED = pED;
		m_pWD = pWD;
	}
	
    [return: MarshalAs(UnmanagedType.U1)]
	public override bool Initialize()	{
		// A second Initialize without a successful Termination is refused, so at most one worker
		// exists per CFSComp.
		if(m_pProcClass != null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
				       "Already Initialized.");
			return false;
		}

		try{
			m_pProcClass = new CProcThread(m_pED, m_pWD);
			MuxStatusCode err = m_pProcClass.StartThread();
			return (err == MuxStatusCode.NoError);

		}catch(System.Exception ex){
			m_pErrorDetail.SetErrorList(MuxStatusCode.OSError, this,
				       ex.Message);
		}
		return false;
	}

    [return: MarshalAs(UnmanagedType.U1)]
	public override bool Termination(int millisecondsTimeout)	{
		if(m_pProcClass != null){
			MuxStatusCode err = m_pProcClass.EndThread(millisecondsTimeout);
			if(err != MuxStatusCode.NoError){
				return false;
			}
			// The worker is released only after EndThread succeeds; while it still reports busy
			// the instance is kept, so Termination can be retried, and once released Initialize
			// can run again.
			m_pProcClass = null;
		}
		return true;
	}

    [return: MarshalAs(UnmanagedType.U1)]
	public bool SetParameter( FSParameter fsParam )	{
		
		// PathSet
		bool bRet = this.SetFilePath(fsParam.FsXmlPath);
		// Steps run in order and stop at the first failure, so a bad path leaves drive type and
		// clips unset.
		if(bRet != true)
			return bRet;

		// DriveType
		bRet = this.SetDriveType(fsParam.Type);
		if(bRet != true)
			return bRet;

		// clips
		bRet = this.SetClips(fsParam.Clips);
		return bRet;
	}

	//Thread#2 call
    [return: MarshalAs(UnmanagedType.U1)]
	public bool StartAllocation()	{
		
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return false;
		}
		MuxStatusCode err = m_pProcClass.StartAllocation();
		return (err == MuxStatusCode.NoError);
	}

	// 資料作功成功，FS作成起動。
    [return: MarshalAs(UnmanagedType.U1)]
	public bool CreateImage()	{
		
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return false;
		}
		
		MuxStatusCode err = m_pProcClass.CreateImage();
		return (err == MuxStatusCode.NoError);
	}

    [return: MarshalAs(UnmanagedType.U1)]
	public override bool Cancel(){
		// Without a worker there is nothing to cancel, pause or resume, so these report success
		// rather than an error.
		if(m_pProcClass == null){
			return true;
		}
		
		MuxStatusCode err = m_pProcClass.Cancel();
		return (err == MuxStatusCode.NoError);
	}
    [return: MarshalAs(UnmanagedType.U1)]
	public override bool Pause(){
		if(m_pProcClass == null){
			return true;
		}
		MuxStatusCode err = m_pProcClass.Pause();
		return (err == MuxStatusCode.NoError);
	}
    [return: MarshalAs(UnmanagedType.U1)]
	public override bool Resume(){
		if(m_pProcClass == null){
			return true;
		}
		MuxStatusCode err = m_pProcClass.Resume();
		return (err == MuxStatusCode.NoError);
	}

	//Thread#1
	public override ProgressRetCode GetProgress(ref StatusInfo ExecuteStatusInfo)	{
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return ProgressRetCode.PROCESS_ERROR;
		}
		
		return m_pProcClass.GetProgress(ref ExecuteStatusInfo);
	}
	
	public string GetLastError()
	{
		// Returns the worker's last message text, not a code; null before Initialize or after a
		// successful Termination.
		if(m_pProcClass == null){
			return null;
		}
		return m_pProcClass.GetLastError();
	}

	//private メソッド群
    [return: MarshalAs(UnmanagedType.U1)]
	private bool SetFilePath(string pFsDesc){
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return false;
		}
		if(pFsDesc == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"FSDescriptor.xml path is invalid.");
			return false;
		}
		MuxStatusCode err = m_pProcClass.SetFilePath(pFsDesc, m_pUdfXml);
		return (err == MuxStatusCode.NoError);
	}

    [return: MarshalAs(UnmanagedType.U1)]
	private bool SetDriveType(MuxDriveType type){
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return false;
		}
		// Only HDD and USB drives are accepted; any other type records MUX_STATUS_INVALID_DRV_TYPE
		// and returns false.
		switch(type){
			case MuxDriveType.MUX_HDD:
			case MuxDriveType.MUX_USB:
				m_pProcClass.SetDriveType(type);
				break;
			default:
				m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_INVALID_DRV_TYPE, this,
						"Drive type is invalid.");
				return false;
		}
		return true;
	}

    [return: MarshalAs(UnmanagedType.U1)]
	private bool SetClips(CLPI[] clips){
		if(m_pProcClass == null){
			m_pErrorDetail.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
					"No Initialize.");
			return false;
		}
		MuxStatusCode err = m_pProcClass.SetClips(clips);
		return (err == MuxStatusCode.NoError);
	}

	//DbgTrace
	private void _DbgTrace(string pStr)
	{
	}

	~CFSComp()
	{
		GC.SuppressFinalize(this);
	}

}

// GaltaVo エラーコード
public enum GaltaVo_ErrorCode : int
{
	/// <summary>
	/// Integer result codes numbered from 0 upward; GALTAVO_ERROR_NUM equals the count of codes
	/// before it.
	/// </summary>
	GALTAVO_SUCCESSFUL = 0,
	GALTAVO_ALLOCATOR_ERROR_FAIL_INITIALIZE = 1,
	GALTAVO_ALLOCATOR_ERROR_FAIL_ALLOCATE = 2,
	GALTAVO_ALLOCATOR_ABORT = 3,
	GALTAVO_FS_ERROR_FAIL_INITIALIZE = 4,
	GALTAVO_FS_ERROR_FAIL_CREATE_IMAGE = 5,
	GALTAVO_FS_ABORT = 6,
	GALTAVO_ERROR_NO_CALL_SET_FILE_PATH = 7,
	GALTAVO_ERROR_NO_CALL_START_ALLOCATION = 8,
	GALTAVO_ERROR_EXECUTE_PROC = 9,
	GALTAVO_EXECUTE_BUSY = 10,
	GALTAVO_ERROR_DUPLICATE_THREAD = 11,
	GALTAVO_ERROR_ALREADY_INITIALIZE = 12,
	GALTAVO_ERROR_NO_INITIALIZE = 13,
	GALTAVO_ERROR_NO_CREATE_THREAD = 14,
	GALTAVO_ERROR_FAIL_CREATE_THREAD = 15,
	GALTAVO_ERROR_SUSPEND_THREAD = 16,
	GALTAVO_ERROR_RESUME_THREAD = 17,
	GALTAVO_ERROR_FAIL_INITIALIZE = 18,
	GALTAVO_ERROR_ALREADY_SET_FILE_PATH = 19,
	GALTAVO_ERROR_ALREADY_START_ALLOCATION = 20,
	GALTAVO_ERROR_ALREADY_CREATE_IMAGE = 21,
	GALTAVO_ERROR_INVALID_PARAMETER = 22,
	GALTAVO_ERROR_NOGET_LASTERROR = 23,
	GALTAVO_ERROR_EXCEPTION = 24,
	GALTAVO_ERROR_NUM = 25
}
}
