/*
 * Reasons for settings manager events: none, or a setting registered or unregistered.
 */
namespace QuareTor.UI.Common.Settings
{
    public enum SettingsManagerEventReason
    {
        None = 0,
        SettingRegistered = 1,
        SettingUnregistered = 2
    }
}
