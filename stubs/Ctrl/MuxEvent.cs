// Stand-in for Ctrl.MuxEvent of the mux core's control library (not in this code, can't be had):
// the events a caller asks Start to report. Only the flags callers name; the bit values are the
// stand-in's own.
using System;

namespace Ctrl
{
	[Flags]
	public enum MuxEvent
	{
		MP_EventSourceData   = 0x0001,
		MP_EventESProgress   = 0x0002,
		MP_EventMPToolStatus = 0x0004,
		MP_EventCmdStatus    = 0x0008,
		MP_EventErrorCode    = 0x0010,
		MP_EventMonitoring   = 0x0020,
		MP_EventBDCompPath   = 0x0040,
		MP_EventOutPathInfo  = 0x0080,
		MP_EventPacketSize   = 0x0100,
	}
}
