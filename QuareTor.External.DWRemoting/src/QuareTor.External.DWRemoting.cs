/*
 * Defines the shared contract for a queued request service: default endpoint constants, an
 * exception that carries an integer error code, a read-only snapshot of one request's state,
 * status enums, the service interface, and a table of numeric status codes. A client calls Enqueue
 * to get a Guid and then passes that Guid to the query and control methods of IDWRemotingService.
 * Each DWRequestInfo it gets back is filled in once through its constructor and is not changed
 * afterwards. DWRequestStatus stores a small ordinal in its low bits and category flags in its
 * high bits, so callers can mask for RunningFlag or EndFlag instead of listing every state.
 */
using System;
using System.Runtime.Serialization;

namespace QuareTor.External.DWRemoting
{
	/// <summary>
	/// Holds only constants, and the private constructor blocks instantiation. Because these are
	/// const, their values are compiled into each referencing assembly, so changing them requires
	/// rebuilding the clients too.
	/// </summary>
	public sealed class DWRemotingConsts
	{
		public const int DWServiceDefaultPort = 8920;
		public const string DWServiceDefaultPath = "DWRemotingService";

		private DWRemotingConsts()
		{
		}
	}

	/// <summary>
	/// The error code travels with serialization because GetObjectData and the serialization
	/// constructor use the same key "errCode". If either key is renamed, deserialization fails,
	/// since GetInt32 throws when the key is absent.
	/// </summary>
	[Serializable]
	public class DWRemotingException : Exception
	{
		/// <summary>
		/// Stays 0 when the parameterless constructor is used.
		/// </summary>
		private int errCode;
		public int ErrorCode { get { return errCode; } }
		public DWRemotingException() {}
		public DWRemotingException( int errCode ) {this.errCode = errCode;}
		public DWRemotingException( int errCode, string message ) : base(message) {this.errCode = errCode;}
		/// <summary>
		/// The formatter calls this when deserializing. It restores the code written by
		/// GetObjectData after the base class has restored the message and other Exception state.
		/// </summary>
		protected DWRemotingException( SerializationInfo info, StreamingContext context ) : base( info, context ) {errCode = info.GetInt32("errCode");}
		/// <summary>
		/// Calls the base first so the standard Exception fields are stored, then adds the code
		/// under the key the serialization constructor reads.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {base.GetObjectData(info, context);info.AddValue("errCode",errCode);}
	}

	/// <summary>
	/// A read-only snapshot of one request that is passed by value. Every field is set in the
	/// constructor and has no setter. Only ElapsedTime can change between reads, because it may use
	/// the current clock.
	/// </summary>
	[Serializable]
	public class DWRequestInfo
	{
		private Guid m_guid;
		private string m_request;
		private DWRequestStatus m_status;

		/// <summary>
		/// DateTime.MinValue in these fields means the moment has not happened yet, and ElapsedTime
		/// relies on that sentinel.
		/// </summary>
		private DateTime m_acceptTime;
		private DateTime m_startProcessTime;
		private DateTime m_endProcessTime;
		private int     m_lastDWStatusCode;
		private string  m_lastDWStatusString;

		/// <summary>
		/// No range is enforced on either progress value; they are stored exactly as passed.
		/// </summary>
		private float m_totalProgress;
		/// <summary>
		/// Per-stage completion flags, independent of each other and of Status. Nothing here checks
		/// that they agree.
		/// </summary>
		private bool m_isDoneBDCMF;
		private bool m_isDoneCONTROL;
		private bool m_isDonePIC;
		private bool m_isDoneDownload;
		private bool m_isDoneVerify;

		private string m_stageName;
		private float m_stageProgress;

		public Guid Guid { get { return m_guid; } }
		public string Request { get { return m_request; } }
		public DWRequestStatus Status { get { return m_status; } }
		public DateTime AcceptTime { get { return m_acceptTime; } }
		public DateTime StartProcessTime { get { return m_startProcessTime; } }
		public DateTime EndProcessTime { get { return m_endProcessTime; } }
		/// <summary>
		/// Chooses one of three cases from the two sentinel timestamps. For example, with start
		/// 10:00:00 UTC, end unset and the clock at 10:00:30 UTC, it returns 30 seconds.
		/// </summary>
		public TimeSpan ElapsedTime
		{
			get
			{
				// Not started: returns TimeSpan.MinValue, a large negative value rather than zero,
				// so callers must test for it before displaying or summing durations.
				if (m_startProcessTime == DateTime.MinValue)
				{
					return TimeSpan.MinValue;
				}
				else if (m_endProcessTime == DateTime.MinValue)
				{
					// Still running: measured against DateTime.UtcNow, so the value grows on each
					// read. The result is only correct if the start time was stored in UTC,
					// because subtraction does not convert between time kinds.
					return DateTime.UtcNow - m_startProcessTime;
				}
				else
				{
					// Finished: a fixed duration between the two stored times.
					return m_endProcessTime - m_startProcessTime;
				}
			}
		}

		public int LastDWStatusCode { get { return m_lastDWStatusCode; } }
		public string LastDWStatusString { get { return m_lastDWStatusString; } }

		public bool IsDoneBDCMF { get { return m_isDoneBDCMF; } }
		public bool IsDoneCONTROL { get { return m_isDoneCONTROL; } }
		public bool IsDonePIC { get { return m_isDonePIC; } }
		public bool IsDoneDownload { get { return m_isDoneDownload; } }
		public bool IsDoneVerify { get { return m_isDoneVerify; } }

		public float TotalProgress { get { return m_totalProgress; } }

		public string StageName { get { return m_stageName; } }
		public float StageProgress { get { return m_stageProgress; } }

		/// <summary>
		/// The parameter order differs from the field order: stageName and stageProgress come
		/// before totalProgress. Because stageProgress and totalProgress are adjacent floats,
		/// swapping them at a call site still compiles.
		/// </summary>
		public DWRequestInfo(Guid guid, string request, DWRequestStatus status,
			DateTime acceptTime, DateTime startProcessTime, DateTime endProcessTime,
			int lastDWStatusCode, string lastDWStatusString,
			string stageName, float stageProgress, float totalProgress,
			bool isDoneBDCMF, bool isDoneCONTROL, bool isDonePIC, bool isDoneDownload, bool isDoneVerify)
		{
			this.m_guid = guid;
			this.m_request = request;
			this.m_status = status;
			this.m_acceptTime = acceptTime;
			this.m_startProcessTime = startProcessTime;
			this.m_endProcessTime = endProcessTime;
			this.m_lastDWStatusCode = lastDWStatusCode;
			this.m_lastDWStatusString = lastDWStatusString;
			this.m_totalProgress = totalProgress;
			this.m_stageName = stageName;
			this.m_stageProgress = stageProgress;
			this.m_isDoneBDCMF = isDoneBDCMF;
			this.m_isDoneCONTROL = isDoneCONTROL;
			this.m_isDonePIC = isDonePIC;
			this.m_isDoneDownload = isDoneDownload;
			this.m_isDoneVerify = isDoneVerify;
		}
	}

	/// <summary>
	/// Low bits hold an ordinal state, and bits 27, 28 and 30 hold category flags. For example,
	/// Processing = 0x8000000|0x4 = 0x8000004 and Canceled = 0x10000000|0xA = 0x1000000A. Test the
	/// categories with a mask, e.g. (status &amp; EndFlag) != 0 is true for both Processed and
	/// Canceled. Compare ordinals with ==, because they share bits: HasFlag(Accepted) is true for
	/// WaitingToProcess (3) and for Paused (0x8000005).
	/// </summary>
	[Serializable]
	[Flags]
	public enum DWRequestStatus
	{
		None = 0,
		RunningFlag = 0x8000000,
		EndFlag = 0x10000000,
		/// <summary>
		/// No named value includes this bit. If it is OR'ed onto a state, e.g. Processed |
		/// ConfirmedFlag = 0x50000006, a plain == Processed test no longer matches.
		/// </summary>
		ConfirmedFlag = 0x40000000,
		Accepted = 1,
		Enqueued = 2,
		WaitingToProcess = 3,
		Processing = RunningFlag | 0x4,
		Paused = RunningFlag | 0x5,
		Processed = EndFlag | 0x6,
		Canceled = EndFlag | 0xA
	}

	/// <summary>
	/// An ordinary enum, not flags: Running and Busy take the implicit values 2 and 3, and 4 is
	/// unused, so compare with ==.
	/// </summary>
	[Serializable]
	public enum DWServiceStatus
	{
		None = 0,
		Ready = 1,
		Running,
		Busy,
		QueuingStopped = 5,
		Error = 10
	}

	public interface IDWRemotingService
	{
		string Version { get; }
		
		DWServiceStatus GetServiceStatus();

		/// <summary>
		/// The returned Guid identifies the request in every per-request method of this interface.
		/// </summary>
		Guid Enqueue(string request);
		int GetCountOfWaitingRequests();
		
		DWRequestStatus GetRequestStatus(Guid guid);
		DWRequestStatus[] GetRequestStatus(Guid[] guids);
		
		DWRequestInfo GetRequestInfo(Guid guid);
		DWRequestInfo[] GetRequestInfos(Guid[] guids);

		bool Cancel(Guid guid);
		bool[] Cancel(Guid[] guids);
		
		bool Pause(Guid guid);
		bool[] Pause(Guid[] guids);

		bool Resume(Guid guid);
		bool[] Resume(Guid[] guids);
		
		string GetLogMessage(Guid guid);
		string GetLogMessage(Guid guid, int startPosition);
		string[] GetLogMessages(Guid[] guids);
		
		bool Confirm(Guid guid);
		bool[] Confirm(Guid[] guids);
	}

	/// <summary>
	/// Values come in blocks starting at 0, 201, 301 and 401. Each unassigned member is one more
	/// than the member before it, e.g. DWNLDR_SN_S_PROC_DW = 202 and DWNLDR_SN_E_DWNLDR_ACTIVE =
	/// 206. Inserting a member inside a block shifts every later implicit value in that block.
	/// </summary>
	public enum StatusCode
	{
		DWNLDR_SN_S_SUCCESS = 0,
		DWNLDR_SN_S_PROC_IG = 201,
		DWNLDR_SN_S_PROC_DW,
		DWNLDR_SN_S_DONE_IG,
		DWNLDR_SN_S_DONE_DW,
		DWNLDR_SN_S_DONE,

		/// <summary>
		/// The DWNLDR block continues from 205 up to DWNLDR_SN_W_UNDEFINED = 225, well below the
		/// next block at 301.
		/// </summary>
		DWNLDR_SN_E_DWNLDR_ACTIVE,
		DWNLDR_SN_E_NO_DWNLDR,
		DWNLDR_SN_E_PAUSED,
		DWNLDR_SN_E_NOT_PAUSED,
		DWNLDR_SN_E_MEM,
		DWNLDR_SN_E_IO_NOEXIST,
		DWNLDR_SN_E_IO_EXIST,
		DWNLDR_SN_E_IO_OPEN,
		DWNLDR_SN_E_IO_SEEK,
		DWNLDR_SN_E_IO_READ,
		DWNLDR_SN_E_IO_WRITE,
		DWNLDR_SN_E_IO_FREE,
		DWNLDR_SN_E_INIT,
		DWNLDR_SN_E_INV_INPUT,
		DWNLDR_SN_E_INV_PARAM,
		DWNLDR_SN_E_DWNLDR,
		DWNLDR_SN_E_UNKNOWN,
		DWNLDR_SN_E_UNDEFINED,
		DWNLDR_SN_W_NOT_PAUSED,
		DWNLDR_SN_W_UNDEFINED,

		/// <summary>
		/// This block has sixty members, so it runs from 301 to 360 and never reaches 401.
		/// </summary>
		IGCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE = 301,
		IGCOMP_ALLOCATOR_ERROR_FAIL_ALLOCATE,
		IGCOMP_ALLOCATOR_ABORT,
		IGCOMP_IG_ERROR_FAIL_INITIALIZE,
		IGCOMP_IG_ERROR_FAIL_CREATE_IMAGE,
		IGCOMP_IG_ABORT,
		IGCOMP_ERROR_NO_CALL_SET_FILE_PATH,
		IGCOMP_ERROR_NO_CALL_START_ALLOCATION,
		IGCOMP_ERROR_EXECUTE_PROC,
		IGCOMP_ERROR_IG_DESCRIPTOR_READ,
		IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT,
		IGCOMP_ERROR_IG_DESCRIPTOR_FILE_NOT_FOUND,
		IGCOMP_ERROR_IG_DESCRIPTOR_DIRECTORY_NOT_FOUND,
		IGCOMP_ERROR_IG_DESCRIPTOR_IO_EXCEPTION,
		IGCOMP_ERROR_IG_DESCRIPTOR_XML_EXCEPTION,
		IGCOMP_ERROR_DW_DESCRIPTOR_READ,
		IGCOMP_ERROR_DW_DESCRIPTOR_FORMAT,
		IGCOMP_ERROR_DW_DESCRIPTOR_FILE_NOT_FOUND,
		IGCOMP_ERROR_DW_DESCRIPTOR_DIRECTORY_NOT_FOUND,
		IGCOMP_ERROR_DW_DESCRIPTOR_IO_EXCEPTION,
		IGCOMP_ERROR_DW_DESCRIPTOR_XML_EXCEPTION,
		IGCOMP_ERROR_PIC_INFO_MUX_OPEN,
		IGCOMP_ERROR_PIC_INFO_MUX_READ,
		IGCOMP_ERROR_PIC_INFO_MUX_FORMAT,
		IGCOMP_ERROR_CREATE_OUTPUT_DIRECTORY,
		IGCOMP_ERROR_PIC0_DAT_OPEN,
		IGCOMP_ERROR_PIC0_DAT_FORMAT,
		IGCOMP_ERROR_PIC1_DAT_OPEN,
		IGCOMP_ERROR_PIC1_DAT_COPY,
		IGCOMP_ERROR_CPTBL_DAT_OPEN,
		IGCOMP_ERROR_CPTBL_DAT_FORMAT,
		IGCOMP_ERROR_BDID0_INF_OPEN,
		IGCOMP_ERROR_BDID0_INF_FORMAT,
		IGCOMP_ERROR_BDID1_INF_OPEN,
		IGCOMP_ERROR_BDID1_INF_FORMAT,
		IGCOMP_ERROR_BDCMF_CMF_SAVE,
		IGCOMP_ERROR_IMAGE0_OPEN,
		IGCOMP_ERROR_IMAGE0_READ,
		IGCOMP_ERROR_MDC_IMAGE0_OPEN,
		IGCOMP_ERROR_MDC_IMAGE0_READ,
		IGCOMP_EXECUTE_BUSY,
		IGCOMP_ERROR_DUPLICATE_THREAD,
		IGCOMP_ERROR_ALREADY_INITIALIZE,
		IGCOMP_ERROR_NO_INITIALIZE,
		IGCOMP_ERROR_NO_CREATE_THREAD,
		IGCOMP_ERROR_FAIL_CREATE_THREAD,
		IGCOMP_ERROR_SUSPEND_THREAD,
		IGCOMP_ERROR_RESUME_THREAD,
		IGCOMP_ERROR_FAIL_INITIALIZE,
		IGCOMP_ERROR_ALREADY_CREATE_BDID,
		IGCOMP_ERROR_ALREADY_CREATE_BDCMF,
		IGCOMP_ERROR_ALREADY_CREATE_PIC,
		IGCOMP_ERROR_ALREADY_CREATE_CONTROL,
		IGCOMP_ERROR_ALREADY_CREATE_UCD,
		IGCOMP_ERROR_ALREADY_CREATE_MSTBL,
		IGCOMP_ERROR_INVALID_PARAMETER,
		IGCOMP_ERROR_NOGET_LASTERROR,
		IGCOMP_ERROR_EXCEPTION,
		IGCOMP_ERROR_CONTROL_DAT_OPEN,
		IGCOMP_ERROR_CONTROL_DAT_FORMAT,

		DWCOMP_ALLOCATOR_ERROR_FAIL_INITIALIZE = 401,
		DWCOMP_ALLOCATOR_ERROR_FAIL_ALLOCATE,
		DWCOMP_ALLOCATOR_ABORT,
		DWCOMP_DW_ERROR_FAIL_INITIALIZE,
		DWCOMP_DW_ERROR_FAIL_CREATE_IMAGE,
		DWCOMP_DW_ABORT,
		DWCOMP_ERROR_NO_CALL_SET_FILE_PATH,
		DWCOMP_ERROR_NO_CALL_START_ALLOCATION,
		DWCOMP_ERROR_EXECUTE_PROC,
		DWCOMP_EXECUTE_BUSY,
		DWCOMP_ERROR_DUPLICATE_THREAD,
		DWCOMP_ERROR_ALREADY_INITIALIZE,
		DWCOMP_ERROR_NO_INITIALIZE,
		DWCOMP_ERROR_NO_CREATE_THREAD,
		DWCOMP_ERROR_FAIL_CREATE_THREAD,
		DWCOMP_ERROR_SUSPEND_THREAD,
		DWCOMP_ERROR_RESUME_THREAD,
		DWCOMP_ERROR_FAIL_INITIALIZE,
		DWCOMP_ERROR_ALREADY_SET_FILE_PATH,
		DWCOMP_ERROR_ALREADY_COPY_IMAGE,
		DWCOMP_ERROR_ALREADY_VERIFY_IMAGE,
		DWCOMP_ERROR_INVALID_PARAMETER,
		DWCOMP_ERROR_NOGET_LASTERROR,
		DWCOMP_ERROR_EXCEPTION,
		DWCOMP_ERROR_DW_DESCRIPTOR_READ,
		DWCOMP_ERROR_DW_DESCRIPTOR_FORMAT,
		DWCOMP_ERROR_DW_DESCRIPTOR_FILE_NOT_FOUND,
		DWCOMP_ERROR_DW_DESCRIPTOR_DIRECTORY_NOT_FOUND,
		DWCOMP_ERROR_DW_DESCRIPTOR_IO_EXCEPTION,
		DWCOMP_ERROR_DW_DESCRIPTOR_XML_EXCEPTION,
		DWCOMP_ERROR_CPTBL0_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_CPTBL0_COPY_DESTINATION_OPEN,
		/// <summary>
		/// The implicit count from 401 would also give 433 here. The explicit value pins this
		/// member and everything after it, so later codes keep their numbers even if members are
		/// added above.
		/// </summary>
		DWCOMP_ERROR_CPTBL0_COPY_NO_FREE_SPACE = 433,
		DWCOMP_ERROR_CPTBL0_COPY,
		DWCOMP_ERROR_PIC0_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_PIC0_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_PIC0_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_PIC0_COPY,
		DWCOMP_ERROR_IMAGE0_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_IMAGE0_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_IMAGE0_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_IMAGE0_COPY,
		DWCOMP_ERROR_CPTBL1_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_CPTBL1_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_CPTBL1_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_CPTBL1_COPY,
		DWCOMP_ERROR_PIC1_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_PIC1_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_PIC1_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_PIC1_COPY,
		DWCOMP_ERROR_IMAGE1_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_IMAGE1_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_IMAGE1_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_IMAGE1_COPY,
		/// <summary>
		/// As with 433, counting from 433 in groups of four (CPTBL0, PIC0, IMAGE0, CPTBL1, PIC1,
		/// IMAGE1) also reaches 455. The explicit value pins the rest of the block to these
		/// numbers.
		/// </summary>
		DWCOMP_ERROR_BDCMF_COPY_SOURCE_OPEN = 455,
		DWCOMP_ERROR_BDCMF_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_BDCMF_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_BDCMF_COPY,
		DWCOMP_ERROR_CPTBL0_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_CPTBL0_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_CPTBL0_VERIFY,
		DWCOMP_ERROR_PIC0_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_PIC0_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_PIC0_VERIFY,
		DWCOMP_ERROR_IMAGE0_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_IMAGE0_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_IMAGE0_VERIFY,
		DWCOMP_ERROR_CPTBL1_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_CPTBL1_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_CPTBL1_VERIFY,
		DWCOMP_ERROR_PIC1_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_PIC1_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_PIC1_VERIFY,
		DWCOMP_ERROR_IMAGE1_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_IMAGE1_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_IMAGE1_VERIFY,
		DWCOMP_ERROR_BDCMF_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_BDCMF_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_BDCMF_VERIFY,
		DWCOMP_ERROR_CONTROL_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_CONTROL_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_CONTROL_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_CONTROL_COPY,
		DWCOMP_ERROR_UCD0_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_UCD0_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_UCD0_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_UCD0_COPY,
		DWCOMP_ERROR_SKTBL0_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_SKTBL0_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_SKTBL0_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_SKTBL0_COPY,
		DWCOMP_ERROR_UCD1_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_UCD1_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_UCD1_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_UCD1_COPY,
		DWCOMP_ERROR_SKTBL1_COPY_SOURCE_OPEN,
		DWCOMP_ERROR_SKTBL1_COPY_DESTINATION_OPEN,
		DWCOMP_ERROR_SKTBL1_COPY_NO_FREE_SPACE,
		DWCOMP_ERROR_SKTBL1_COPY,
		DWCOMP_ERROR_CONTROL_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_CONTROL_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_CONTROL_VERIFY,
		DWCOMP_ERROR_UCD0_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_UCD0_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_UCD0_VERIFY,
		DWCOMP_ERROR_SKTBL0_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_SKTBL0_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_SKTBL0_VERIFY,
		DWCOMP_ERROR_UCD1_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_UCD1_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_UCD1_VERIFY,
		DWCOMP_ERROR_SKTBL1_VERIFY_SOURCE_OPEN,
		DWCOMP_ERROR_SKTBL1_VERIFY_DESTINATION_OPEN,
		DWCOMP_ERROR_SKTBL1_VERIFY
	}
}
