using System;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// Nest levels passed to ProjectMng.GetAssetWithInstance (the number of child levels to load).
	/// </summary>
	public class RelAssetLevel
	{
		/// <summary>
		/// The asset with all its children: a PG stream is loaded with its epochs, display sets and
		/// composition objects (three levels).
		/// </summary>
		public const int AssetThumbAttr = 3;
	}
}
