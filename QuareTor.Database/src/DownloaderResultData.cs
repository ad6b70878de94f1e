/*
 * Records the outcome of five steps, the BdCmf, PIC, control, download and verify processes, each
 * as a done value with a companion flag. The constructor sets all ten fields to false, and each
 * setter stores its value and raises its flag. A step whose flag is false was never reported,
 * while a step with flag true and value false was reported as not done.
 */
namespace QuareTor.Database
{
	public class DownloaderResultData
	{
		/// <summary>
		/// Done values and their flags are independent fields, and reading a done value does not
		/// check its flag.
		/// </summary>
		protected bool m_isDoneBdCmfProcess;
		protected bool m_isDonePICProcess;
		protected bool m_isDoneControlProcess;
		protected bool m_isDoneDownloadProcess;
		protected bool m_isDoneVerifyProcess;
		protected bool m_isDoneBdCmfProcessFlg;
		protected bool m_isDonePICProcessFlg;
		protected bool m_isDoneControlProcessFlg;
		protected bool m_isDoneDownloadProcessFlg;
		protected bool m_isDoneVerifyProcessFlg;
		
		public	DownloaderResultData()
		{
			this.m_isDoneBdCmfProcess = false;
			this.m_isDonePICProcess = false;
			this.m_isDoneControlProcess = false;
			this.m_isDoneDownloadProcess = false;
			this.m_isDoneVerifyProcess = false;
			this.m_isDoneBdCmfProcessFlg = false;
			this.m_isDonePICProcessFlg = false;
			this.m_isDoneControlProcessFlg = false;
			this.m_isDoneDownloadProcessFlg = false;
			this.m_isDoneVerifyProcessFlg = false;
		}
		
		/// <summary>
		/// Setting false still raises the flag. For example, SetIsDoneBdCmfProcess(false) leaves
		/// GetIsDoneBdCmfProcess false but IsIsDoneBdCmfProcessFlg true, marking the step as
		/// reported.
		/// </summary>
		public void SetIsDoneBdCmfProcess(bool isDoneBdCmfProcess)
		{
			this.m_isDoneBdCmfProcess = isDoneBdCmfProcess;
			this.m_isDoneBdCmfProcessFlg = true;
		}
		
		public bool GetIsDoneBdCmfProcess()
		{
			return this.m_isDoneBdCmfProcess;
		}
		
		public bool IsIsDoneBdCmfProcessFlg()
		{
			return this.m_isDoneBdCmfProcessFlg;
		}
		
		/// <summary>
		/// Setters may run in any order, since each touches only its own pair of fields.
		/// </summary>
		public void SetIsDoneControlProcess(bool isDoneControlProcess)
		{
			this.m_isDoneControlProcess = isDoneControlProcess;
			this.m_isDoneControlProcessFlg = true;
		}
		
		public bool GetIsDoneControlProcess()
		{
			return this.m_isDoneControlProcess;
		}
		
		public bool IsIsDoneControlProcessFlg()
		{
			return this.m_isDoneControlProcessFlg;
		}
		
		public void SetIsDonePICProcess(bool isDonePICProcess)
		{
			this.m_isDonePICProcess = isDonePICProcess;
			this.m_isDonePICProcessFlg = true;
		}
		
		public bool GetIsDonePICProcess()
		{
			return this.m_isDonePICProcess;
		}
		
		public bool IsIsDonePICProcessFlg()
		{
			return this.m_isDonePICProcessFlg;
		}
		
		public void SetIsDoneDownloadProcess(bool isDoneDownloadProcess)
		{
			this.m_isDoneDownloadProcess = isDoneDownloadProcess;
			this.m_isDoneDownloadProcessFlg = true;
		}
		
		public bool GetIsDoneDownloadProcess()
		{
			return this.m_isDoneDownloadProcess;
		}
		
		public bool IsIsDoneDownloadProcessFlg()
		{
			return this.m_isDoneDownloadProcessFlg;
		}
		
		public void SetIsDoneVerifyProcess(bool isDoneVerifyProcess)
		{
			this.m_isDoneVerifyProcess = isDoneVerifyProcess;
			this.m_isDoneVerifyProcessFlg = true;
		}
		
		public bool GetIsDoneVerifyProcess()
		{
			return this.m_isDoneVerifyProcess;
		}
		
		public bool IsIsDoneVerifyProcessFlg()
		{
			return this.m_isDoneVerifyProcessFlg;
		}
	}
}
