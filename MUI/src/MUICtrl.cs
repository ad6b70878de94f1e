/*
 * Public controller that runs generation in the background and reports its progress. Start creates
 * a worker MUIThread and a WatchThread that share this object's StatusInfo and Mutex, and it
 * refuses to start again while the worker is executing. MUICallBack gives the user callback a
 * snapshot taken under the mutex and stops the watcher once the worker has stopped. Pause, Resume
 * and Cancel pass the request to both threads and keep the m_pause flag in step with it.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Diagnostics;

namespace MUI
{
	/// <summary>MUIの機能を簡易に実行する</summary>
	public class MUICtrl
	{
		#region メンバ

		/// <summary>ステータス更新用</summary>
        private StatusInfo m_st;

		/// <summary>コールバック</summary>
        private CallBackFunc m_callBack;

		/// <summary>生成スレッド</summary>
        private MUIThread m_mui;

		/// <summary>コールバック監視スレッド</summary>
        private WatchThread m_watch;

		/// <summary>排他処理用 mutex</summary>
        private Mutex m_mx;

		/// <summary>一時停止</summary>
		private bool m_pause;

		#endregion

		#region パブリック

		/// <summary>コンストラクタ</summary>
		public MUICtrl()
		{
			m_mx = new Mutex();
			m_st = new StatusInfo();
			m_pause = false;
		}

		/// <summary>バックグラウンド処理を開始する</summary>
        public MUIStatusCode Start(MUIVESItem vesItem, CallBackFunc CallBack)
		{
            if (m_mui != null)
            {
                if (m_mui.IsExecute())
                {
                    // A second Start during a run returns S_PROC and changes nothing.
                    return MUIStatusCode.S_PROC;
                }
            }

			// Clears the shared buffer before the new threads write to it.
			m_st.Clear();
            m_callBack = CallBack;

			try
			{
				m_mui = new MUIThread();
				m_mui.SetMUICtrl(this);
				m_mui.SetStatus(m_st);
				m_mui.SetMutex(m_mx);

                // The watcher runs before the worker: a worker that ends at once stops it in
                // MUICallBack.
                m_watch = new WatchThread();
                m_watch.SetMUICtrl(this);
                m_watch.SetStatus(m_st);
                m_watch.SetMutex(m_mx);
                if (!m_watch.Start())
				{
                    // The watcher's failure status is already in the shared buffer, so its code is
                    // returned.
                    return m_st.StatusNum;
				}

                if (!m_mui.Start(vesItem))
				{
                    // The watcher started but the worker did not, so the watcher is stopped as
                    // well.
                    m_watch.Abort();
                    return m_st.StatusNum;
				}

				return MUIStatusCode.S_SUCCESS;
			}
			catch(Exception ex)
			{
				SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (MUICtrl.Start)");
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>バックグラウンド処理をキャンセルする</summary>
		public MUIStatusCode Cancel()
		{
			if(m_mui == null)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			if(!m_mui.IsExecute())
			{
				return MUIStatusCode.S_SUCCESS;
			}

            // 一時停止状態からの中断
            if (m_pause)
            {
                // A paused run is resumed before the abort, which also clears m_pause.
                Resume();
            }
            Thread.Sleep(500);

			try
			{
				m_mui.Abort();
                m_watch.Abort();

                // MUI処理が完全に終了するまで待つ
                while (true)
                {
                    // Checks every 200 ms until the worker reports that it is no longer executing.
                    // There is no time limit.
                    if (!m_mui.IsExecute())
                        break;
                    Thread.Sleep(200);
                }

                if (m_callBack != null)
                {
                    // Sends the final status to the user callback once the worker has stopped.
                    m_callBack(CreateStatusMsg());
                }

				return MUIStatusCode.S_SUCCESS;				
			}
			catch(Exception ex)
			{
				SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (MUICtrl.Cancel)");
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>バックグラウンド処理を一時停止状態にする</summary>
		public MUIStatusCode Pause()
		{
			if (m_pause)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			try
			{
				if (m_mui != null)
				{
					if (m_mui.IsExecute())
					{
						// m_pause is set only while the worker is executing. When nothing runs,
						// Resume later returns at once.
						m_pause = true;
						m_mui.Pause();
					}
				}

				if (m_watch != null)
				{
					if (m_watch.IsExecute())
					{
						m_watch.Pause();						
					}
				}

                Thread.Sleep(500);

				return MUIStatusCode.S_SUCCESS;
			}
			catch(Exception ex)
			{
				SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (MUICtrl.Pause)");
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>バックグラウンド処理の一時停止を解除する</summary>
		public MUIStatusCode Resume()
		{
			if(!m_pause)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			try
			{
                Thread.Sleep(500);

                if (m_mui != null)
				{
                    // m_pause is cleared only when a worker exists.
                    m_pause = false;
					m_mui.Resume();					
				}

                if (m_watch != null)
				{
					m_watch.Resume();					
				}

				return MUIStatusCode.S_SUCCESS;
			}
			catch(Exception ex)
			{
				SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (MUICtrl.Resume)");
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>ステータス情報を取得する</summary>
		public bool GetStatus(ref MUIStatusMsg sMsg)
		{
			try
			{
				// The fields are copied under the mutex so that the caller gets one consistent
				// snapshot.
				m_mx.WaitOne();

				sMsg.MsgType   = m_st.MsgType;
				sMsg.Perc      = m_st.Perc;
				sMsg.pFileName = m_st.pFileName;
				sMsg.pMsgStr   = m_st.pMsgStr;
                sMsg.StatusNum = m_st.StatusNum;
			}
			finally
			{
				m_mx.ReleaseMutex();
			}
			return true;
		}

        /// <summary>アセンブリからバージョン文字列を取得する</summary>
        public string GetVersionString()
        {
            Assembly version = Assembly.GetExecutingAssembly();

            // Reads ProductVersion from the version resource of this assembly's file.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(version.Location);
            return versionInfo.ProductVersion;
        }

		#endregion

		#region 内部

		/// <summary>コールバック関数</summary>
		internal int MUICallBack()
		{
			if(m_mui == null)
			{
				// With no worker, returns 1, the same value returned after the worker has ended.
				return 1;
			}

            // スレッドの終了確認をスレッド状態で判断する
			// スレッドが終了したからといって処理が完了したとは限らないため
			bool IsEnd = m_mui.IsExecute();

            int ret = 0;
			
			if(m_callBack != null)
			{
				MUIStatusMsg msg = CreateStatusMsg();
				m_callBack(msg);
			}

			// IsEnd holds IsExecute(), so this branch runs once the worker has stopped executing.
			// The watcher is aborted and 1 is returned. While the worker runs, the return value is
			// 0.
			if(!IsEnd)
			{
				m_watch.Abort();
				ret = 1;//スレッドが終了していれば、１を返してコールバックを抜けるように。
			}
			
			return ret;
		}

		/// <summary>ステータスから処理結果情報を構造体を作成する</summary>
		private MUIStatusMsg CreateStatusMsg()
		{
			// Copies the shared fields under the mutex so that the user callback sees a consistent
			// set.
			MUIStatusMsg sMsg = new MUIStatusMsg();

			try
			{
				m_mx.WaitOne();

				sMsg.MsgType   = m_st.MsgType;
				sMsg.StatusNum = m_st.StatusNum;
				sMsg.pMsgStr   = m_st.pMsgStr;
				sMsg.pFileName = m_st.pFileName;
				sMsg.Perc      = m_st.Perc;
			}
			catch(Exception)
			{
			}
			finally
			{
				m_mx.ReleaseMutex();
			}

			return sMsg;
		}

        /// <summary>エラーを通知する</summary>
        private void SetError(MUIStatusCode code, string msg)
        {
            try
            {
                m_mx.WaitOne();

                // Unlike MUICommon.SetError, this leaves pFileName as it was.
                m_st.MsgType   = MUIMessageType.ERROR;
                m_st.StatusNum = code;
                m_st.pMsgStr   = msg;
                m_st.Perc      = 0.0f;
            }
            catch(Exception)
            {
            }
            finally
            {
                m_mx.ReleaseMutex();
            }
        }

		#endregion
    }
}
