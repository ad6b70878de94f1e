namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// DBオブジェクトから文字列を得る関数 (ProjectMngCore.GetDbStringObject に渡す)
	/// </summary>
	public delegate string GetDbStr();
}
