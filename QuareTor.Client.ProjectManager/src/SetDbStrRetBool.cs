namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// 文字列をDBオブジェクトにセットし、成否を返す関数 (ProjectMngCore.SetDbStringObject に渡す)
	/// </summary>
	public delegate bool SetDbStrRetBool(string str);
}
