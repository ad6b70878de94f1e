namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Whether the project DB may be updated now. Undefined until the project is opened.
	/// </summary>
	public enum ProjectDBState
	{
		/// <summary> 未設定 </summary>
		Undefined,
		/// <summary> 更新可能 </summary>
		UpdatePermission,
		/// <summary> MUX中のため更新禁止 </summary>
		Prohibit_DuringMUX,
		/// <summary> DL中のため更新禁止 </summary>
		Prohibit_DuringDL,
	}
}
