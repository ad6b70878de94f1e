/*
 * Contract for looking up icon images by key and visual state, with a check for whether an icon is
 * present; IconState lists four states.
 */
using System.Drawing;

namespace QuareTor.UI.Common
{
    /// <summary>
    /// ImageListFix‚ÌÝ’èúŠ‡à‚Ì‚Ú‚½ê‡ƒŠƒXƒg‚ðÝ’è‚·‚é‚àAƒAƒCƒRƒ“‚ð¬ŒÌ‚¹‚é‚à
    /// </summary>
    public interface IIconProvider
    {

        Image GetIcon(string key, IconState iconState);

        bool IsIconPresented(string Key, IconState iconState);
    }

    /// <summary>
    /// ŠÈˆÕI‚ÉEnum‚ð‚Á‚Ä‚ÄÝ’èËÜâ“¹Ç‚¹‚é‚Ì‚Ç‚¤‚©
    /// </summary>
    public enum IconState
    {
        Normal,
        Disabled,
        HotTrack,
        Pressed
    }
}
