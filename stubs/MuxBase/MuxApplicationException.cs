// Stand-in for MuxBase.MuxApplicationException of the mux core's base library (not in this code,
// can't be had): an error of a mux component, carrying its status code.
using System;
using MuxCommon;

namespace MuxBase
{
	public class MuxApplicationException : ApplicationException
	{
		private MuxStatusCode m_statusCode;

		public MuxApplicationException( MuxStatusCode statusCode, string message ) : base( message )
		{
			m_statusCode = statusCode;
		}

		public MuxStatusCode StatusCode
		{
			get { return m_statusCode; }
		}
	}
}
