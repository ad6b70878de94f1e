/*
 * Guards one shared parameter block with its mutex across two caller-facing steps and one worker
 * step. SetFilePath stores the two XML paths and moves the sequence to SEQ_START_ALLOCATION.
 * GetProgress hands the caller a snapshot of progress, file name and last error. OnCreate builds
 * the FS image from the UDF XML and sets SEQ_COMPLETE only when it succeeds.
 */
namespace GaltaVo {
using System;

using MuxBase;
using MuxCommon;
using UdfImage;

public partial class CProcThread
{
	/// <summary>FSDescriptor.xml と udf.xml のPath定義処理。</summary>
	/// 最初に一度だけ呼び出す。
	public MuxStatusCode SetFilePath(string pFsDescriptorXml, string pUdfXml){
		// The mutex is held until the method returns, so each exit path releases it before
		// returning.
		m_param.m_pMutex.WaitOne();
		
		m_param.m_pError.ClearError();

		if(m_param.m_bExecute){
			m_param.m_pError.SetErrorList(MuxStatusCode.MUX_STATUS_DUPLICATE, this,
								"Busy.");
			m_param.m_pMutex.ReleaseMutex();
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		// The paths and the new sequence are stored only when CheckCommand accepts this command;
		// otherwise the refusal code is recorded as the error and returned.
		MuxStatusCode result = CheckCommand(CommandID.COMMAND_ID_SET_FILE_PATH);
		if(result == MuxStatusCode.NoError){
			m_param.m_pFsDescriptorXml = pFsDescriptorXml;
			m_param.m_pUdfXml = pUdfXml;
			m_param.m_eSequence = CmdSequence.SEQ_START_ALLOCATION;
		}else{
			m_param.m_pError.SetError(result);
		}
		m_param.m_pMutex.ReleaseMutex();

		return result;
	}

	/// <summary>進捗取得</summary>
	/// 実行中は前回と同じ値ならば PROCESS_NO_CHANGE を返す。
	public ProgressRetCode GetProgress(ref StatusInfo ExecuteStatusInfo){
		ProgressRetCode ret;
		float per = 0.0f;
		string path = null;

		m_param.m_pMutex.WaitOne();

		if(m_param.m_pProgress != null){
			m_param.m_pProgress.GetProgress(0, ref per, ref path);
		}
		string msg = m_param.m_pError.GetLastErrorDescription();

		ExecuteStatusInfo.Status = m_param.m_eError;
		ExecuteStatusInfo.Percentage = per;
		ExecuteStatusInfo.FileName = path;
		ExecuteStatusInfo.Message = msg;

		if(m_param.m_bExecute){
			// Exact comparison with the snapshot from the previous call. For example, two calls
			// that both see 0.5, the same file and the same message give PROCESS_NO_CHANGE.
			if(per == m_param.m_prevPer && path == m_param.m_prevPath && msg == m_param.m_prevMsg){
				ret = ProgressRetCode.PROCESS_NO_CHANGE;
			}else{
				ret = ProgressRetCode.PROCESS_EXECUTE;
			}
			m_param.m_prevPer = per;
			m_param.m_prevPath = path;
			m_param.m_prevMsg = msg;
		}else if(m_param.m_eError == MuxStatusCode.NoError){
			ret = ProgressRetCode.PROCESS_END;
		}else if(m_param.m_eError == MuxStatusCode.MUX_FS_IS_ABORTED){
			ret = ProgressRetCode.PROCESS_ABORTED;
		}else{
			ret = ProgressRetCode.PROCESS_ERROR;
		}

		m_param.m_pMutex.ReleaseMutex();

		return ret;
	}

	// FS作成スレッド実行処理
	private MuxStatusCode OnCreate(){

		// udf.xml からFSイメージを作成
		CUdfImageWriter writer = new CUdfImageWriter(m_pED, m_pWD);
		if(!writer.Create(m_param.m_pUdfXml, m_param.m_pProgress)){
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}

		// The error flag is tested before the abort flag, so when both are set the error code is
		// returned.
		if( m_param.m_pProgress.IsError()){
			return MuxStatusCode.MUX_STATUS_DUPLICATE;
		}
		
		if( m_param.m_pProgress.IsAborted()){
			return MuxStatusCode.MUX_FS_IS_ABORTED;
		}
		
		m_param.m_eSequence = CmdSequence.SEQ_COMPLETE;

		return MuxStatusCode.NoError;
	}
}
}
