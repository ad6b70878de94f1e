namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// UO_Mask処理: テーブルの行から古いバージョンのマスクを得る関数 (ProjectMngCore.UoMaskTableFunc.MaskFieldFunc)
	/// </summary>
	public delegate object UoMaskFieldFunc(object row);
}
