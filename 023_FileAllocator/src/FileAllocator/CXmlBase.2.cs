namespace FileAllocator
{
	using System;

	public partial class CXmlBase
	{
		/// <summary>
		/// Close Xml File: releases the reader and the document opened last, so nothing of it is
		/// left to save.
		/// </summary>
		public void Close()
		{
			if ( null != m_xmlReader )
			{
				m_xmlReader.Close();
				m_xmlReader = null;
			}
			m_xmlDoc = null;
			m_root = null;
		}
	}
}
