namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// UO_Mask処理: テーブルの行からIDを得る関数 (ProjectMngCore.UoMaskTableFunc.IdFunc)
	/// </summary>
	public delegate long UoMaskFieldIdFunc(object row);
}
