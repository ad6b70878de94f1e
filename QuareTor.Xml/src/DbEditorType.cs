namespace QuareTor.Xml
{
	// ***********************************************
	/// <summary>
	/// Xml エディタの型
	/// </summary>
	// ***********************************************
	public enum DbEditorType
	{
		DataEditor,			// データエディタ
		StreamEditor,		// ストリームエディタ
		ScenarioEditor,		// シナリオエディタ
		NonDisplay,			// エディタ参照がない
		/// <summary>
		/// Used for editors outside the named kinds.
		/// </summary>
		Unknown				// その他のエディタ
	}
}
