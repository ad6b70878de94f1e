/*
 * Contract for a control that takes an untyped ArrayList of initialization parameters and an app
 * center for setting up editors.
 */
using System.Collections;

namespace QuareTor.UI.Common
{
    /// <summary>
    /// GridControl‚âUserform‚Æ“¯ˆÊ’u‚ð–Ú“I‚Æ‚µ‚ÄŽÀ‘•‚³‚ê‚é‚Ì‚Å‚Í
    /// </summary>
    public interface IUIControl
    {

        void SetInitializeParameter(ArrayList paramArray);

        void InitializeEditors(IAppCenter appCenter);
    }
}
