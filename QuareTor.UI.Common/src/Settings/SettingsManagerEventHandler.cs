/*
 * Delegate for settings manager events, taking a sender and SettingsManagerEventArgs.
 */
using System;

namespace QuareTor.UI.Common.Settings
{
    public delegate void SettingsManagerEventHandler(System.Object sender, SettingsManagerEventArgs e);
}
