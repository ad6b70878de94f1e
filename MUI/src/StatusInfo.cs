/*
 * Holds one operation's status, which worker threads and their controllers share and read or write
 * under a common mutex.
 */
namespace MUI
{
	/// <summary>
	/// Status information management class
	/// </summary>
	internal class StatusInfo
	{
		public MUIMessageType MsgType;
		public MUIStatusCode StatusNum;
		public string pMsgStr;
		public string pFileName;
		public float Perc;
		public StatusInfo()
		{
			Clear();
		}
		public void Clear()
		{
			MsgType = MUIMessageType.STATUS;
			// S_DONE rather than S_PROC, so IsExecute reports a freshly cleared status as not
			// running.
			StatusNum = MUIStatusCode.S_DONE;
			pMsgStr = "";
			pFileName = "";
			Perc = (float)0.0;
		}
	}
}
