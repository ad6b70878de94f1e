namespace FileAllocator
{
	using System;

	public partial class CXmlBase
	{
		/// <summary>
		/// Close Xml File: releases the reader of the file opened last. The document stays loaded,
		/// so it can still be saved after Close.
		/// </summary>
		public bool Close()
		{
			Exception tmpEx = null;
			try
			{
				if ( null != m_xmlReader )
				{
					m_xmlReader.Close();
					m_xmlReader = null;
				}
				return true;
			}
			catch ( Exception e )
			{
				tmpEx = e;
				m_errStr = tmpEx.Message;
			}
			return false;
		}
	}
}
