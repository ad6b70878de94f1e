namespace QuareTor.UI.Common
{
	/// <summary>
	/// ‘I‘ðó‘Ô‚É•Ï‰»‚ª‚ ‚Á‚½ê‡‚ÉÄ•`‰æˆ—‚µ‚½‚è‚·‚éˆ—‚È‚Ç‚É“n‚³‚ê‚éDelegate
	/// </summary>
	public delegate void UISelectionEventHandler(object sender, UISelectionEventArgs e);
}
