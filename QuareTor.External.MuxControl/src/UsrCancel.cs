namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Result of MuxController.WriteVolume: 0 when the mux ended well, 1 when the user cancelled,
	/// -1 on a failure (MuxProcess of part 019 reads 1 as cancelled and any other non-zero value as
	/// an error).
	/// </summary>
	public enum UsrCancel
	{
		Success = 0,
		UserCancel = 1,
		Fail = -1
	}
}
