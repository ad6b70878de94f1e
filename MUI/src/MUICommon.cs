/*
 * Shared base class that writes status and errors into one StatusInfo buffer, which the
 * controlling code reads. Call SetMutex and SetStatus(StatusInfo) before the updates. Without a
 * buffer, updates do nothing, and without a mutex they run unlocked. Each update takes the mutex,
 * writes the fields and releases it, and exceptions are discarded.
 */
using System;
using System.Threading;

namespace MUI
{
	/// <summary>MUI機能へのインタフェース</summary>
	internal class MUICommon
	{
		#region メンバ

		/// <summary>排他処理制御用</summary>
		protected Mutex m_mx;

		/// <summary>ステータス情報</summary>
		protected StatusInfo m_st;

		#endregion
				
		/// <summary>コンストラクタ</summary>
		public MUICommon()
		{}

		/// <summary>排他処理制御用の mutex を設定する</summary>
		public void SetMutex(Mutex mx)
		{
			// A null mutex is allowed. Updates are then made without locking.
			m_mx = mx;
		}

		/// <summary>ステータスバッファを設定する</summary>
		public void SetStatus(StatusInfo st)
		{
			// Stores the reference so that every object given the same buffer writes to it.
			m_st = st;
		}

		/// <summary>ステータスを更新する</summary>
		public void SetStatus(MUIStatusCode code, string file, float per)
		{
			try
			{
				if(m_mx != null)
				{
					m_mx.WaitOne();
				}

				if(m_st != null)
				{
					m_st.MsgType   = MUIMessageType.STATUS;
					m_st.StatusNum = code;
					// Clears any earlier error text, so a progress update replaces an error
					// message.
					m_st.pMsgStr   = "";
					m_st.pFileName = file;
					m_st.Perc      = per;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				if(m_mx != null)
				{
					m_mx.ReleaseMutex();
				}
			}
		}

		/// <summary>ステータスを更新する</summary>
		public void SetStatus(MUIStatusCode code, float per)
		{
			try
			{
				if(m_mx != null)
				{
					m_mx.WaitOne();
				}

				if(m_st != null)
				{
					// This overload leaves the file name and message text unchanged.
					m_st.MsgType   = MUIMessageType.STATUS;
					m_st.StatusNum = code;
					m_st.Perc      = per;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				if(m_mx != null)
				{
					m_mx.ReleaseMutex();
				}
			}
		}

		/// <summary>エラーを通知する</summary>
		public void SetError(MUIStatusCode code, string msg, string file)
		{
			try
			{
				if(m_mx != null)
				{
					m_mx.WaitOne();
				}

				if(m_st != null)
				{
					m_st.MsgType   = MUIMessageType.ERROR;
					m_st.StatusNum = code;
					m_st.pMsgStr   = msg;
					m_st.pFileName = file;
					// An error always resets the percentage to 0.
					m_st.Perc      = 0.0f;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				if(m_mx != null)
				{
					m_mx.ReleaseMutex();
				}
			}
		}
	}
}
