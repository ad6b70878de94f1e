/*
 * Carries the reason for a SettingsManager change and the affected "category/item" path; both are
 * set only through the constructors.
 */
using System;

namespace QuareTor.UI.Common.Settings
{
	/// <summary>
	/// 设置管理器的事件参数
	/// </summary>
	public class SettingsManagerEventArgs : EventArgs
	{
		SettingsManagerEventReason m_reason;
		string m_affectedPath;
		
		public SettingsManagerEventReason Reason
		{
			get
			{
				return m_reason; 
			}
		}

		public string AffectedPath
		{
			get
			{
				return m_affectedPath; 
			}
		}

		public SettingsManagerEventArgs() : base()
		{
			
		}

		/// <summary>
		/// With this constructor AffectedPath stays null.
		/// </summary>
		public SettingsManagerEventArgs(SettingsManagerEventReason reason) : base()
		{
			m_reason = reason;
		}

		public SettingsManagerEventArgs(SettingsManagerEventReason reason, string affectedPath) : base()
		{
			m_reason = reason;
			m_affectedPath = affectedPath;
		}

	}
}
