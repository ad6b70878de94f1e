using System;

namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// CommandManager‚ÉŽÀs‚ª‘˜‚í‚ê‚½Æˆê—p‚É’ú¯ˆ“I‚Éì‚ç‚¯‚½‚à‚Ì
    /// </summary>
    public delegate void CommandManagerEventHandler(System.Object sender, CommandManagerEventArgs e);
}
