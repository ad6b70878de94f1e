/*
 * A modal progress dialog that a background file reader drives, and ProgressProc, which runs that
 * reader for an asset while the dialog is shown. ReadFileProgressProc builds the dialog, hooks the
 * asset's progress, cancel-query and result events, starts the reader thread once the dialog is
 * shown, and blocks in ShowDialog. Updates from the reader are marshalled onto the dialog's thread
 * with Invoke. The result event stores the outcome and closes the dialog, after which the caller
 * disposes it and waits for the thread to end. Cancelling through the button, session end or one
 * system command sets a flag the reader polls, and raises a state-change event once per
 * transition.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using QuareTor.Objects.Asset;

namespace QuareTor.UI.ProgressBar
{
	public delegate void CancelHandler();
	public delegate void NoticeProgressAndStatusHandler(string status, int percentage);
	public delegate void NoticeProgressHandler(int percentage);
	public delegate bool InquireCancelHandler();
	public delegate void ProgressEnableCancelHandler(bool enableDisable);
	public delegate void NoticeResultHandler(QuareTor.Common.Error.AuthAppResult result);
	public delegate DialogResult ShowModalDialogHandler(Form dialog, IWin32Window owner);
	
	/// <summary>
	/// Summary description for ProgressBar.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.Form
	{
		/// <summary>
		/// The handler receives args wrapping a copy of the dialog's current state info.
		/// </summary>
		public delegate void ProgressStateChangedHandler(ProgressStateChangedEventArgs e);

		private delegate void UpdateProgressDelegate(int percentage);
		private delegate void UpdateProgressAndStatusDelegate(string status, int percentage);
		private delegate void ProgressBarClose();
		private delegate void ProgressEnableCancelDelegate(bool enableDisable);

		private System.Windows.Forms.ProgressBar ultraProgressBar1;
		private System.Windows.Forms.Button	button1;
		public System.Windows.Forms.Label label1;

		public event CancelHandler CancelClientProcess
		{
			// Adds and removes lock on the form; the handlers run in button1_Click on the dialog's
			// thread.
			add { lock (this) { m_cancelProc += value; } }
			remove { lock (this) { m_cancelProc -= value; } }
		}

		// フィールド変数
		private bool m_isCancel = false;
		/// <summary>
		/// Set only by the window messages in WndProc, so callers can tell a session end or system
		/// command apart from a button cancel.
		/// </summary>
		public	bool m_isWindowEventClose = false;
		private CancelHandler m_cancelProc = null;

		//-----------------------------------------------------------
		// 各状態遷移制御
		public enum ProgressState
		{
			Normal,
			Canceled,
		};

		/// <summary>
		/// A value type holding the current and previous state; Normal is the first enum member, so
		/// a default instance already reads Normal for both.
		/// </summary>
		public struct ProgressStateInfo
		{
			public void InitProgressState()
			{
				m_progressState = ProgressState.Normal;
				m_progressStatePrev = ProgressState.Normal;
			}

			public bool UpdateProgressStateInfo(
				ProgressState progressState
				)
			{
				// True only on a real change: Normal to Canceled returns true, and a second
				// Canceled returns false, so repeated cancels raise no further events.
				bool bUpdate = false;

				if (m_progressState != progressState)
				{
					m_progressStatePrev = m_progressState;
					m_progressState = progressState;

					bUpdate = true;
				}

				return bUpdate;
			}

			public ProgressState ProgressState
			{
				get { return m_progressState; }
			}

			public ProgressState ProgressStatePrev
			{
				get { return m_progressStatePrev; }
			}

			private ProgressState m_progressState;
			private ProgressState m_progressStatePrev;
		}

		public class ProgressStateChangedEventArgs : EventArgs
		{
			public ProgressStateChangedEventArgs(
				ProgressStateInfo info
				)
			{
				// The struct is copied here, so later changes to the dialog's state do not show in
				// args already sent.
				m_progressStateInfo = info;
			}

			public ProgressState ProgressState
			{
				get { return m_progressStateInfo.ProgressState; }
			}

			private ProgressStateInfo m_progressStateInfo;
		}

		public event ProgressStateChangedHandler	m_progressStateChangedEvent;

		/// <summary>
		/// Held as a field so that UpdateProgressStateInfo changes it in place rather than a copy.
		/// </summary>
		private ProgressStateInfo m_progressStateInfo;

		//-----------------------------------------------------------

		private System.ComponentModel.Container components = null;

		public ProgressBar()
		{
			//
			// Windows Form Designer support.
			//
			InitializeComponent();

			m_progressStateInfo.InitProgressState();
		}

		//
		// 閉じる処理
		//
		public void Close()
		{
			// Invoke blocks until base.Close has run on the dialog's thread, which ends the modal
			// ShowDialog loop.
			this.Invoke(new ProgressBarClose(base.Close));
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ultraProgressBar1 = new System.Windows.Forms.ProgressBar();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ultraProgressBar1
			// 
			this.ultraProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraProgressBar1.Location = new System.Drawing.Point(12, 56);
			this.ultraProgressBar1.Name = "ultraProgressBar1";
			this.ultraProgressBar1.Size = new System.Drawing.Size(240, 32);
			this.ultraProgressBar1.TabIndex = 0;
			this.ultraProgressBar1.Text = "[Formatted]";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(88, 104);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "Cancel";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("‚l‚r ‚oƒSƒVƒbƒN", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(266, 48);
			this.label1.TabIndex = 2;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ProgressBar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(266, 136);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.ultraProgressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressBar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProgressBar";
			this.ResumeLayout(false);

		}
		#endregion

		//
		// ダイアログの戻り値を設定する
		//
		public void SetDialogResult(System.Windows.Forms.DialogResult dialogResult)
		{
			// With None, clicking Cancel (or Esc, since it is the CancelButton) no longer closes
			// the modal dialog; it stays open until the result closes it.
			this.button1.DialogResult = dialogResult;
		}

		//
		// キャンセルボタンハンドラ
		//
		private void button1_Click(object sender, System.EventArgs e)
		{
			// The flag is set before the state event and the cancel callbacks, so they already see
			// IsCancel as true.
			m_isCancel = true;
			UpdateProgressState(ProgressState.Canceled);

			if (m_cancelProc != null)
			{
				m_cancelProc();
			}
		}

		//
		// プログレスバー更新
		//
		public void UpdateProgress(int percentage)
		{
			if (this.IsDisposed)
			{
				return;
			}

			// From the reader thread, Invoke waits until the UI thread has applied the value, and
			// the empty catch discards any exception it raises.
			if (this.InvokeRequired)
			{
				try
				{
					UpdateProgressDelegate theDelegate = new UpdateProgressDelegate(this.UpdateProgressBar);
					this.Invoke(theDelegate, new object[] { percentage });
				}
				catch {}
			}
			else
			{
				// On the dialog's thread the call is made directly, without that catch.
				UpdateProgressBar(percentage);
			}
		}

		//
		// プログレスバー更新
		//
		public void UpdateProgressAndStatus(string status, int percentage)
		{
			if (this.IsDisposed)
			{
				return;
			}

			// ステータス更新
			if (this.InvokeRequired)
			{
				try
				{
					UpdateProgressAndStatusDelegate theDelegate = new UpdateProgressAndStatusDelegate(this.UpdateProgressBarAndStatus);
					this.Invoke(theDelegate, new object[] { status, percentage});
				}
				catch {}
			}
			else
			{
				UpdateProgressBarAndStatus(status, percentage);
			}
		}

		private void UpdateProgressBar(int percentage)
		{
			// Minimum and Maximum keep their defaults of 0 and 100; a value such as 120 makes the
			// setter throw ArgumentOutOfRangeException.
			this.ultraProgressBar1.Value = percentage;
		}

		private void UpdateProgressBarAndStatus(string status, int percentage)
		{
			this.label1.Text = status;
			this.ultraProgressBar1.Value = percentage;
		}

		public void ProgressEnableCancel(bool enableDisable)
		{
			if (this.IsDisposed)
			{
				return;
			}

			// The worker thread calls this as it calls the updates above, so the button is
			// changed on the dialog's thread.
			if (this.InvokeRequired)
			{
				try
				{
					// Invokes itself, so the second call takes the else branch on the dialog's
					// thread.
					ProgressEnableCancelDelegate theDelegate = new ProgressEnableCancelDelegate(this.ProgressEnableCancel);
					this.Invoke(theDelegate, new object[] { enableDisable });
				}
				catch {}
			}
			else
			{
				this.button1.Enabled = enableDisable;
			}
		}

		public DialogResult ShowModalDialog(Form dialog, IWin32Window owner)
		{
			// The worker thread shows its dialogs through this, so they run on the dialog's
			// thread as the updates above do; once this dialog is gone, on the caller's.
			if (this.InvokeRequired && !this.IsDisposed)
			{
				ShowModalDialogHandler theDelegate = new ShowModalDialogHandler(this.ShowModalDialog);
				return (DialogResult)this.Invoke(theDelegate, new object[] { dialog, owner });
			}
			return dialog.ShowDialog(owner);
		}
		
		public bool IsCancel()
		{
			return m_isCancel;
		}

		//
		// メッセージハンドラー
		//
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				// WM_ENDSESSION and the system command below count as a cancel, yet the message
				// still goes on to base.WndProc.
				case 0x16:	// WM_ENDSESSION
					m_isWindowEventClose = true;
					m_isCancel = true;
					UpdateProgressState(ProgressState.Canceled);
					break;
				case 0x112:	// WM_SYSCOMMAND
					// 特定のコマンドか？
					if ((int)m.WParam == 0xF060)
					{
						m_isWindowEventClose = true;
						m_isCancel = true;
						UpdateProgressState(ProgressState.Canceled);
					}
					break;
				// WM_CLOSE gets no handling of its own and only reaches base.WndProc.
				case 0x10:	// WM_CLOSE
					break;
			}

			base.WndProc (ref m);
		}

		/// <summary>
		/// 状態変更登録
		/// </summary>
		public void RegisterProgressStateChangedHandler(
			ProgressStateChangedHandler	handler
			)
		{
			m_progressStateChangedEvent += handler;
		}

		/// <summary>
		/// 状態変更解除
		/// </summary>
		public void UnRegisterProgressStateChangedHandler(
			ProgressStateChangedHandler handler
			)
		{
			m_progressStateChangedEvent -= handler;
		}

		private void UpdateProgressState(ProgressState progressState)
		{
			if (m_progressStateInfo.UpdateProgressStateInfo(progressState))
			{
				SendProgressStateChangedEvent(m_progressStateInfo);
			}
		}

		private void SendProgressStateChangedEvent(
			ProgressStateInfo info
			)
		{
			// Handlers run synchronously on the thread that changed the state, which is the
			// dialog's thread for both the button and WndProc.
			if (m_progressStateChangedEvent != null)
			{
				ProgressStateChangedEventArgs args
					= new ProgressStateChangedEventArgs(info);
				m_progressStateChangedEvent(args);
			}
		}

		public bool IsWindowsEventClose()
		{
			return m_isWindowEventClose;
		}
	}

	
	
	/// <summary>
	/// 処理状態遷移確認用
	/// </summary>
	public class ProgressProc
	{
		/// <summary>
		/// These fields are shared between ReadFileProgressProc on the calling thread and the
		/// callbacks running on the reader thread.
		/// </summary>
		ProgressBar					m_prgBar = null; // プログレスバー
		Thread						m_thread = null;
		QuareTor.Common.Error.AuthAppResult	m_Result = null;

		public ProgressProc()
		{
		}

		/// <summary>
		/// プロキシストリームファイルからデータ読み込みルーチンの進行状況表示
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult ReadFileProgressProc(ref AbstractAsset abstAsset)
		{
			// Success stays the result unless NoticeResult replaces it or an exception turns it
			// into Error.
			m_Result	= new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

			//
			// 排他制御
			//
            lock( abstAsset )
			{
				// The enclosing lock on the asset serializes calls for the same asset object.
				try
				{
					m_prgBar		= new ProgressBar();
					m_prgBar.SetDialogResult(DialogResult.None);
					m_prgBar.label1.Text		= abstAsset.FilePath;

					m_thread			= null;
                    // 拡張PluginVideoMPEG4AVCでしか設定しない為下記IF内限定
                    if ( abstAsset.CodingType == CodingType.Video_MPEG4AVC )
					{
						VideoMPEG4AVC videoMPEG4AVC	= (VideoMPEG4AVC)abstAsset;
						m_thread		= new Thread(new ThreadStart(videoMPEG4AVC.ReadFile));
                        // All three handlers run on the reader thread: progress updates the bar,
                        // the cancel query returns the dialog's flag, and the result ends the
                        // dialog.
                        videoMPEG4AVC.ReadFileProgress  += new ReadFileProgressHandler(UpdateProgress);
                        videoMPEG4AVC.ReadFileCansel    += new ReadFileCancelHandler(m_prgBar.IsCancel);
                        videoMPEG4AVC.ReadFileResult    += new ReadFileResultHandler(NoticeResult);
                        
                    }

					// Only the MPEG4 AVC asset type gets a reader thread; every other coding type
					// returns Error without showing the dialog.
					if (m_thread == null)
					{
						m_Result.Code	= QuareTor.Common.Error.AuthAppResultCode.Error;
						return m_Result;
					}

					// The worker starts once the dialog is shown: a worker that ended before the
					// dialog's handle existed could not close it (Invoke throws there).
					m_prgBar.Shown += new System.EventHandler(this.m_prgBar_Shown);
					// プログレスバー表示
					m_prgBar.ShowDialog(QuareTor.UI.Common.ACU.MainForm);

					// ShowDialog returns after the dialog closes, but the form still has to be
					// disposed here.
					if (m_prgBar != null && !m_prgBar.IsDisposed)
					{
						m_prgBar.Dispose();
					}
					// The worker is waited for whether it is running, blocked inside Invoke or
					// sleeping; this thread keeps handling messages meanwhile, as a worker blocked in
					// Invoke on the closed dialog needs them to go on.
					while (m_thread.IsAlive)
					{
						Application.DoEvents();
						m_thread.Join(10);
					}

					// Cleared only after the thread has ended; until then a late progress call
					// reaches the disposed dialog, and its IsDisposed check returns early.
					m_thread= null;
					m_prgBar		= null;
				}
				catch
				{
					if (m_prgBar != null && !m_prgBar.IsDisposed)
					{
						m_prgBar.Dispose();
					}
					m_prgBar		= null;
					// Any exception, including a failed cast or close, is reported as Error
					// and the reader's result is discarded.
					m_Result.Code	= QuareTor.Common.Error.AuthAppResultCode.Error;
					return m_Result;
				}
			}
			return m_Result;
		}

		/// <summary>
		/// プログレスバー表示後に読み込みスレッドを開始する
		/// </summary>
		private void m_prgBar_Shown(object sender, System.EventArgs e)
		{
			// Shown fires once for this form, so the thread is started only once.
			m_thread.Start();
		}

		/// <summary>
		/// ファイル読み込み進行状況更新
		/// </summary>
		private void UpdateProgress(int percent)
		{
			// After ReadFileProgressProc has cleared the field, progress calls are dropped.
			if (m_prgBar == null)
			{
				return;
			}

			m_prgBar.UpdateProgress(percent);
		}

		/// <summary>
		/// 進行状況閉じる
		/// </summary>
		private delegate void ProgCloseDelegate();

		private void ProgressBarClose()
		{
			if (m_prgBar == null)
			{
				return;
			}

			// Called from the reader thread, so the close is marshalled; ProgressBar.Close then
			// invokes base.Close once more.
			if (m_prgBar.InvokeRequired)
			{
				ProgCloseDelegate		closeDelegate = new ProgCloseDelegate(m_prgBar.Close);
				m_prgBar.Invoke(closeDelegate, null);
				return;
			}

			m_prgBar.Close();
		}
		
		/// <summary>
		/// 解析結果の通知
		/// </summary>
		private void NoticeResult(QuareTor.Common.Error.AuthAppResult result)
		{
			// Replaces the Success result created at the start; the caller gets whatever object the
			// reader passes, including null.
			m_Result	= result;

			// The result is stored before closing, so the caller returns it once ShowDialog comes
			// back.
			ProgressBarClose();
		}
	}
}
