using QuareTor.Common.Error;
using QuareTor.Objects.Asset;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ObjectType 別のアセット処理関数 (ProjectMngCore.assetFunc に ObjectType をキーとして登録する)
	/// </summary>
	public class AssetFunc
	{
		/// <summary> アセットを新規作成する関数 </summary>
		public delegate object NewAssetFunc(CodingType codingType, bool isVirtual, string filePath, long id);
		/// <summary> DBオブジェクトからアセットを作成する関数 </summary>
		public delegate object GetAssetFunc(object dbObject);
		/// <summary> アセットをDBに登録する関数 </summary>
		public delegate AuthAppResult SetAssetFunc(object assetClass);

		/// <summary> アセットを新規作成する </summary>
		public NewAssetFunc NewFunc;
		/// <summary> DBオブジェクトからアセットを作成する </summary>
		public GetAssetFunc GetFunc;
		/// <summary> アセットをDBに登録する </summary>
		public SetAssetFunc SetFunc;
	}
}
