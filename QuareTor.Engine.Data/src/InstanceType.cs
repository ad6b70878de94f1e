using System;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// Instance kinds passed as the nest level to ProjectMng.GetAssetWithInstance.
	/// </summary>
	public class InstanceType
	{
		/// <summary>
		/// The instance to edit and encode: the asset with all its children (three levels, as
		/// RelAssetLevel.AssetThumbAttr).
		/// </summary>
		public const int EDIT = 3;
	}
}
