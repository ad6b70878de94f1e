namespace FileAllocator
{
	/// <summary>
	/// The cutting master format written for the disc: Sony's CMF, or the Blu-ray Disc CMF
	/// (BDCProtect.cmf with its FileAddressInfo.tbl). CAllocator.CMFType holds it as a ushort.
	/// </summary>
	public enum CMFTYPE : ushort
	{
		SONY = 0,
		BDCMF = 1
	}
}
