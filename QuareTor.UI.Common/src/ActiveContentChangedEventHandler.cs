using System;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// ƒAƒNƒeƒBƒu‚ÈContnet‚ª•ÏX‚³‚ê‚½‚±‚Æ‚ð’Ê’m‚·‚éƒCƒxƒ“ƒgˆ—‚ÌDelegate
	/// </summary>
	public delegate void ActiveContentChangedEventHandler(System.Object sender, ActiveContentChangedEventArgs e);
}
