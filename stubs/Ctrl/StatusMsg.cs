// Stand-in for Ctrl.StatusMsg of the mux core's control library (not in this code, can't be had):
// one status message of a mux run, as callers read and write it.
using MuxCommon;

namespace Ctrl
{
	public struct StatusMsg
	{
		public MessageType MsgType;
		public MuxStatusCode StatusNum;
		/// <summary>Progress as a fraction (0.42 is 42 %); -1 ends a phase or means none.</summary>
		public float Perc;
		public string pMsgStr;
		public string pMsgStr2;
		public string pFileName;
	}
}
