#pragma warning disable 1591

namespace GaltaVo
{
	using System;

	/// <summary>
	/// Notify Progress Notice Class	
	/// </summary>
	public abstract class CNotice
	{
		/// <summary>
		/// Abort, end and progress state are plain fields with no locking; a notice object is reset
		/// only by making a new one.
		/// </summary>
		bool	m_abort;
		bool	m_end;
		int		m_progNo;

		/// <summary>
		/// Progress is reported as a dividend over a divisor, so the receiver does the division and
		/// must guard against a zero divisor.
		/// </summary>
		public abstract void ProgressNotice( uint dividend, uint divisor );
		public abstract void ProgressNoticeFile( byte layer, uint dividend, uint divisor, string pFile );
		public abstract void SetFileName( byte layer, string pFile );
		public abstract void EndNotice(int endCode);

		/// <summary>
		/// Construnct
		/// </summary>
		public CNotice()
		{
			m_abort		= false;
			m_end		= false;
			m_progNo	= 0;
		}

		/// <summary>
		/// Set Abort Flag
		/// </summary>
		public virtual void Abort()
		{
			m_abort = true;
		}

		/// <summary>
		/// Get Abort Flag
		/// </summary>
		/// <returns></returns>
		public virtual bool IsAborted()
		{
			return m_abort;
		}

		/// <summary>
		/// Set Interface-End Flag
		/// </summary>
		public virtual void End()
		{
			m_end = true;
		}

		/// <summary>
		/// Get Interface-End Flag
		/// </summary>
		/// <returns></returns>
		public virtual bool IsEnd()
		{
			return m_end;
		}

		/// <summary>
		/// Get Progress Number
		/// </summary>
		/// <returns></returns>
		public virtual int GetProgNo()
		{
			return m_progNo;
		}

		/// <summary>
		/// Set Progress Number
		/// </summary>
		/// <param name="progNo"></param>
		public virtual void SetProgNo(int progNo)
		{
			m_progNo = progNo;
		}
	};
}
