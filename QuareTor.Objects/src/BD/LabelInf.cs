/*
 * Holds a name paired with an integer command ID; both are set by the constructor and can be
 * reassigned through their properties without any checks.
 */
using System;

namespace QuareTor.Objects.BD
{
	[Serializable]
	public class LabelInf
	{
		private string	m_name;
		private int		m_commandId;

		public LabelInf(string name, int cmdId)
		{
			m_name = name;
			m_commandId = cmdId;
		}

		public int CommandId
		{
			get
			{
				return m_commandId;
			}
			set
			{
				m_commandId = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}
	}
}
