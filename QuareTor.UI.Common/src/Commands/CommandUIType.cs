/*
 * Serializable enum of command UI element kinds; Button through ComboList implicitly take 1 to 7,
 * and FontList and ColorPicker take 10 and 11.
 */
using System;

namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// Commad‚ÉŠÖ˜A‚·‚é•\Ž¦ŽíŽ¯‚ðŽw’è‚·‚é‚à‚Ì
    /// </summary>
    [Serializable()]
    public enum CommandUIType
    {
        None = 0,
        Button,
        StateButton,
        PopupMenu,
        Label,
        TextBox,
        ComboBox,
        ComboList,
        FontList = 10,
        ColorPicker = 11,
        
    }
}
