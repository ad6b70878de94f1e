/*
 * Holds progress shared between a worker that reports it and a caller that polls it. There are two
 * layer slots, each a fraction from 0 to 1 with a file name, guarded by one mutex, plus abort and
 * error flags that are set outside the lock.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DWComp
{
	public class CProgress
	{
		public CProgress()
		{
			m_bError = false;
			m_bAborted = false;
			m_nLayer = 0;
			m_fpProgress = new float[2];
			m_fpProgress.Initialize();
			m_pFileName = new String[2];
			m_pMutex = new Mutex();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Init()
		{
			m_bError = false;
			m_bAborted = false;
			m_fpProgress[0] = 0.0f;
			m_fpProgress[1] = 0.0f;
			m_pFileName[0] = null;
			m_pFileName[1] = null;
			return true;
		}


		/// <summary>
		/// A byLayer of 0 reads slot 0; any other value reads slot 1.
		/// </summary>
		public void GetProgress(byte byLayer, ref float fpProgress, ref String ppFileName )
		{
			m_pMutex.WaitOne();

    		if( byLayer == 0 ){
				fpProgress = m_fpProgress[0];
				ppFileName = m_pFileName[0];
			}
			else{
    			fpProgress = m_fpProgress[1];
				ppFileName = m_pFileName[1];
			}

			m_pMutex.ReleaseMutex();
		}

		public void GetProgress( ref float fpProgress )
		{
			m_pMutex.WaitOne();
			fpProgress = m_fpProgress[0];
			m_pMutex.ReleaseMutex();
			return;
		}
		/// <summary>
		/// Converts to a whole percent with integer division, clamps at 100 and stores a fraction
		/// in slot 0. For example, 50 of 200 gives 25 and 0.25f, while 300 of 200 gives 100 and
		/// 1.0f. A zero divisor leaves progress unchanged.
		/// </summary>
		virtual public void ProgressNotice( uint dividend, uint divisor)
		{
			if( divisor != 0 ) {
				m_pMutex.WaitOne();
				int param = (int)(dividend * 100 / divisor);
				if( 100 < param ) {
					param = 100;
				}
				m_fpProgress[0] = param * 0.01f;
				m_pMutex.ReleaseMutex();
			}
		}

		virtual public void ProgressNoticeFile( byte byLayer, uint dividend, uint divisor, String pFileName)
		{
			if( divisor != 0 ) {

				m_pMutex.WaitOne();

				int param = (int)(dividend * 100 / divisor);
				if( 100 < param ) {
					param = 100;
				}

				if( byLayer == 0 ){
					m_fpProgress[0] = param * 0.01f;
					m_pFileName[0] = pFileName;
				}
				else{
					m_fpProgress[1] = param * 0.01f;
					m_pFileName[1] = pFileName;
				}
				m_pMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Code 1 sets aborted and 2 sets error, while other codes do nothing; the flags stay set
		/// until Init clears them.
		/// </summary>
		virtual public void EndNotice( int endCode)
		{
			if( endCode == 1 ) {
				m_bAborted = true;
			}
			else if( endCode == 2 ) {
				m_bError = true;
			}

		}
		[return: MarshalAs(UnmanagedType.U1)]
		virtual public bool IsError()
		{
			return m_bError;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		virtual public bool IsAborted()
		{
			return m_bAborted;
		}
		virtual public void Abort()
		{
			m_bAborted = true;
		}

		bool m_bError;
		bool m_bAborted;
		float[] m_fpProgress;
		String[] m_pFileName;
		int m_nLayer;
		Mutex m_pMutex;
	}
}
