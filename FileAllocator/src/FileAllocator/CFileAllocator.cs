/*
 * Front end for file allocation. Init stores the two XML paths and must succeed before Allocate.
 * Allocate passes the shared error object, notice, paths, drive type and clips to a
 * CAllocateThread, then runs it on a new thread or on the caller's thread. Pause suspends or
 * resumes that thread. Failures go into m_pError and most are also reported through SetErrorInfo.
 */
using System;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	public class CFileAllocator : CMuxBase
	{
	    private string m_pFSDescriptorXml;
	    private string m_pUdfXml;
	    private MuxDriveType m_driveType;
	    private CErrorDetail m_pError;
	    private System.Threading.Thread m_pThread;
	    private bool m_bInitDone;
	    private ErrorDelegate m_pED;
	    private WarningDelegate m_pWD;
	    private CLPI[] m_clips;
	    
	    public CFileAllocator(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
	    {
            m_pError = new CErrorDetail();
	        m_bInitDone = false;
	        m_pED = pED;
	        m_pWD = pWD;
	        // Drive type defaults to HDD until SetDriveType is called.
	        m_driveType = MuxDriveType.MUX_HDD;
        }
	    
	    public Boolean Init(string pFSDescriptorXml, string pUdfXml)
	    {
	    
			int rv;
			// Init succeeds only once, and any later call is rejected even with valid paths.
			if(m_bInitDone)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INIT_DONE, this);
				SetErrorInfo (MuxCommon.MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				rv = 0;
			}
			else if(pFSDescriptorXml == null || pUdfXml == null)
			{
				// This branch records the error with SetError and makes no SetErrorInfo call,
				// unlike the other failure branches.
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_POINTER, this);
				m_pError.SetError(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_POINTER);
				rv = 0;
			}
			else
			{
				m_pFSDescriptorXml = pFSDescriptorXml;
				m_pUdfXml = pUdfXml;
				m_bInitDone = true;
				rv = 1;
			}

			return (rv!=0);
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
		}

		public void SetClips(CLPI[] clips)
		{
			// The array is handed on as given, and a null one is passed through to the worker.
			m_clips = clips;
		}

		public Boolean Allocate(GaltaVo.CNotice pNotice, Boolean bThread)
		{
			Boolean rv;
			CAllocateThread pAllocateThread = null;
			if(!m_bInitDone)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_UN_INIT, this);
				SetErrorInfo (MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				rv = false;
			}
			else if(pNotice == null)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_POINTER, this);
				SetErrorInfo (MuxStatusCode.MUX_INVALID_POINTER, m_pError.GetErrorList());
				rv = false;
			}
			else
			{
				pAllocateThread = new CAllocateThread(m_pED, m_pWD);
				pAllocateThread.SetError(m_pError);
				pAllocateThread.SetNotice(pNotice);
				pAllocateThread.SetFilePath(m_pFSDescriptorXml, m_pUdfXml);
				pAllocateThread.SetDriveType(m_driveType);
                pAllocateThread.SetClips(m_clips);

				// With bThread true, the call returns once the thread starts. With false it blocks
				// until ThreadProc ends and leaves m_pThread null, so a later Pause fails.
				if(bThread)
				{
					m_pThread = new System.Threading.Thread(new System.Threading.ThreadStart(pAllocateThread.ThreadProc));
					m_pThread.Start();
				}
				else
				{
					m_pThread = null;
					pAllocateThread.ThreadProc();
				}
				pAllocateThread = null;
				// True only means the work was started or run; ThreadProc's outcome is not
				// reflected here.
				rv = true;
			}

			return rv;

		}

		public string GetLastError()
		{
		    string rv;
		   	rv = m_pError.GetLastErrorDescription();
		   	return rv;
		}

		public int GetLastErrorCode()
		{
		    int rv;
		    rv = m_pError.GetLastError();
			return rv;
		}

		public Boolean Pause(Boolean bPause)
		{
		    int rv;

			// Pause needs a thread from a threaded Allocate call.
			if(null == m_pThread)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_NOT_ALLOCATE_START, this);
				SetErrorInfo (MuxCommon.MuxStatusCode.MUX_INVALID_POINTER, m_pError.GetErrorList());
				rv = 0;
			}
			else
			{
				try
				{
					if(bPause)
					{
						m_pThread.Suspend();
					}
					else
					{
						m_pThread.Resume();
					}
					rv = 1;
				}
				catch(System.Threading.ThreadStateException)
				{
					m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_NOT_ALLOCATE_START, this);
					SetErrorInfo (MuxCommon.MuxStatusCode.MUX_INVALID_POINTER, m_pError.GetErrorList());
					rv = 0;
				}
			}

			return (rv!=0);
		}

		public void __dtor()
		{
		    // Finalization is suppressed first so the runtime does not finalize the object again
		    // after the explicit Finalize call below.
		    System.GC.SuppressFinalize(this);
		    typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
		}
	}
}
