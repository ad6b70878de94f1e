namespace GaltaVo
{
	/// <summary>
	/// The end code a CNotice is given by EndNotice: 1 marks an abort and 2 an error (CProgress).
	/// </summary>
	public enum NOTICE_EXIT_CODE
	{
		_OK = 0,
		_ABORT = 1,
		_ERR = 2
	}
}
