/*
 * Contract for a settings panel with apply and reject actions.
 */
namespace QuareTor.UI.Common.Settings
{
    public interface ISettingPanel
    {
        void ApplySettings();

        void RejectSettings();
    }
}
