/*
 * Carries the reason for a change event, an affected property name fixed at construction, and a
 * loose payload object that callers may attach later.
 */
namespace QuareTor.Common.Interface
{
	public class BCEventParams
	{
		private BCEventReason m_reason;
		private string m_affectedProperty;

		private object m_innerParam;

		public BCEventReason Reason
		{
			get { return m_reason; }
			set { m_reason = value; }
		}

		public string AffectedProperty
		{
			get { return m_affectedProperty; }
		}

		public object Param
		{
			get { return m_innerParam; }
			set { m_innerParam = value; }
		}

		/// <summary>
		/// Passes null as the affected property.
		/// </summary>
		public BCEventParams(BCEventReason reason)
			: this(reason, null)
		{
		}

		public BCEventParams(BCEventReason reason, string affectedProperty)
		{
			m_reason = reason;
			m_affectedProperty = affectedProperty;
			m_innerParam = null;
		}
	};
}
