// Stand-in for Ctrl.MessageType of the mux core's control library (not in this code, can't be had).
// Only the kinds callers name; the values are the stand-in's own (022 writes kind 1 as its
// "nothing loaded" status).
namespace Ctrl
{
	public enum MessageType : short
	{
		STATUS = 1,
		ERROR = 2,
		QUESTION = 3,
	}
}
