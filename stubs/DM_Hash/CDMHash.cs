// Stand-in for the hash object of the mux core's DM_Hash library (not in this code, can't be had):
// a CBinFile opened for writing with hashing keeps one; its callers only put it back to its initial
// mode when the file ends in error. The stand-in computes nothing.
namespace DM_Hash
{
	public class CDMHash
	{
		public void ResetInitMode()
		{
		}
	}
}
