using System;

namespace QuareTor.UI.Common
{
    /// <summary>
    /// ƒAƒNƒeƒBƒu‚ÈƒGƒfƒBƒ^‚ª•ÏXV‚³‚ê‚½ê‡‚ÌƒƒbƒZ[ƒWÝ’èˆ—
    /// </summary>
    public delegate void ActiveEditorChangedEventHandler(System.Object sender, ActiveEditorChangedEventArgs e);
}
