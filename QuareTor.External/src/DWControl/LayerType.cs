namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Number of recorded layers of the disc, as DLDBAccess.GetLayerNum gives it. The layer
	/// members take the layer count itself, because GetLayerNum casts
	/// LayoutLayerAsset.NumberOfLayer (1 or 2) to this type; LayerNumErr means no layout.
	/// </summary>
	public enum LayerType
	{
		LayerNumErr = 0,
		LayerNum1 = 1,
		LayerNum2 = 2
	}
}
