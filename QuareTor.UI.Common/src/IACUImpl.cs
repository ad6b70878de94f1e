/*
 * Contract exposing two read-only properties: the app center and the main Windows Forms form.
 */
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
    /// <summary>
    /// MainForm‚âApCenter‚È‚Ç‚Ì‘S‘ÌŽÀ‘•—p‚ÌƒtƒŒ[ƒ€ƒ[ƒN‚ÌAIImpl‚É“ü‚é‚à‚Ì
    /// </summary>
    public interface IACUImpl
    {
        IAppCenter AppCenter
        {
            get;
        }

        Form MainForm
        {
            get;
        }
    }
}
