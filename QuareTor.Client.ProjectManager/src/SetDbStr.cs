namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// 文字列をDBオブジェクトにセットする関数 (ProjectMngCore.SetDbStringObject に渡す)
	/// </summary>
	public delegate void SetDbStr(string str);
}
