/*
 * Drives database creation on a worker thread, then derives clip lists for each play list and mark
 * times for each clip from parsed play-list data. StartDBCreation stores the request in fields and
 * starts ProcThreadMain, which hands those fields and a fresh CNotice to CwdxParse.ParseXML and
 * sets m_bAnalyzeXmlFlag when that call returns true. Pause, Resume, Cancel and Termination act on
 * that thread from the caller's side. m_bPause records whether the thread was suspended, so Cancel
 * and Termination resume it before they act on it. SetMoviePlayLists runs only while no worker is
 * alive, and Clean resets the state so another run can start.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Threading;

namespace DBComp
{
	//----- CDBComp
	//=============================================================================
	// CDBComp クラスのメンバ関数
	//=============================================================================
	/// <summary>
	/// Database ()クラス
	/// Ifoファイルを解析し、PlayListとClipをDatabaseに起こす
	/// </summary>
	public class CDBComp : MuxBase.CMuxBase,MuxBase.IMuxComp
	{

		//-------------------------------------------------------------------------
		///<summary>
		/// コンストラクタ
		/// エラー報告用/警告報告用デリゲートを登録する
		/// </summary>
		public CDBComp(MuxBase.ErrorDelegate pED, MuxBase.WarningDelegate pWD) : base(pED, pWD)
		{
			// メンバ変数の初期化
			m_EpMapPlayLists = null;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// 初期化メソッド
		/// </summary>
		/// <returns>
		/// true  = 成功
		/// false = 失敗
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Initialize()
		{
			// Sets the same fields as Clean and also gives m_ArraySTime0ClipName a new empty list;
			// any exception is reported through SetErrorInfo as OSError and turned into a false
			// return instead of being thrown.
			Exception ex = null;
			try
			{
				// 値格納変数の初期化
				m_pProcThread   = null      ; // サブスレッドハンドラ設定ポインタ
				m_AuiPathName   = null      ; // Aui設定ファイル格納パス
				m_OutputPathName= null      ; // Aui設定ファイル格納パス
				m_bPause        = false     ; // サブスレッド処理中断フラグ
				m_bAnalyzeXmlFlag = false   ; // CDBComp クラスのメンバ関数使用可否フラグ

				// マーク算出用 TS 到着時間算出用格納格納テーブル
				m_ArraySTime0ClipName = new ArrayList();
			}
			catch (Exception e)
			{
				ex = e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, ex.Message);//システムエラー
				return false;
			}
			return true;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// Database 作成開始メソッド
		/// Starts the worker on one descriptor of the request: xmlFileName is the descriptor,
		/// outputPathName the folder of the database files, auiPathName the folder of the
		/// transport-stream step's intermediate files, id the numbers of the files to make (null:
		/// all). Termination waits for it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool StartDBCreation(String xmlFileName, String outputPathName, String auiPathName, int[] id)
		{
			// Every argument goes into a field because ProcThreadMain takes no parameters; the
			// worker reads these fields on its own thread once it is started.
			m_XmlFileName    = xmlFileName;
			m_OutputPathName = outputPathName;
			m_AuiPathName    = auiPathName;
			m_ID             = id;
			// A new CNotice for each run means an Abort set by an earlier Cancel does not stop
			// this run.
			m_pNotice        = new CNotice();
			m_bPause         = false;
			m_pProcThread    = new Thread(new ThreadStart(ProcThreadMain));
			m_pProcThread.Start();
			// Returns true as soon as the thread is started, without waiting; the parse outcome
			// shows only through m_bAnalyzeXmlFlag and the errors reported with SetErrorInfo.
			return true;
		}

		/// <summary>Aui設定ファイル格納パス: the intermediate files of the transport-stream step.</summary>
		internal String AuiPathName
		{
			get { return m_AuiPathName; }
		}

		//-----------------------------------------------------------------------------
		// サブスレッド処理メソッド
		public void ProcThreadMain()
		{
			bool parseResult = true;
			MuxBase.MuxApplicationException appEx = null;
			dBparse.CwdxParse wdxParse = null;
			try
			{
				//  CWdxParse クラスを使用してストリームの解析を行う
				wdxParse = new dBparse.CwdxParse(this, ErrDelegate, WngDelegate);

				// The flag is set only when ParseXML returns true; a false return or an exception
				// leaves it unchanged, and nothing in this method clears it.
				if (wdxParse.ParseXML(	m_XmlFileName		// xmlファイル名格納ポインタ
										, m_OutputPathName	// 設定ファイル格納ポインタ
										, m_ID				// ID設定ポインタ
										, m_pNotice			// Interrupt設定ポインタ
										) == parseResult)
				{
					// 途中キャンセルが行われていない時にのみ
					// どのPlayListにどのClipが設定されているか判断可能にする。
					m_bAnalyzeXmlFlag = true;
				}			

			}
			catch (MuxBase.MuxApplicationException ex)
			{
				// A MuxApplicationException is stored with SetErrorInfo rather than rethrown,
				// since no caller on this thread can catch it; other exception types are not
				// caught here.
				appEx = ex;
				SetErrorInfo(appEx);
			}
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// 処理中断メソッド
		/// サブスレッドでブロック中にエラーを起こす
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Cancel()
		{
			// The worker is resumed before the notice is set, so a suspended thread can run on and
			// meet the request.
			uint succeeded;
			Exception ex = null;
			try
			{
				// スレッドが動作中の場合のみ
				if (m_pProcThread != null)
				{
					// 中断状態の場合
					if (m_bPause)
					{
						// 処理を開始する
						m_pProcThread.Resume();
						// 中断フラグの更新
						m_bPause = false;
					}
					// 処理中断を行う
					if (m_pNotice != null)
					{
						// Abort only sets the flag in the CNotice handed to ParseXML; Cancel
						// returns without waiting for the worker to stop, which is what
						// Termination does.
						m_pNotice.Abort();
					}
				}
				succeeded = 1;
			}
			catch(Exception e)
			{
				ex=e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, ex.Message);//システムエラー
				succeeded = 0;
			}
			return (succeeded != 0) ? true : false;
		}


		//-----------------------------------------------------------------------------
		/// <summary>
		/// CDBComp クラスのメンバを使った処理を行う前に実行するメソッド
		/// XMLが解析終了しているかどうかの判定を行う
		/// </summary>
		/// <returns>
		///	true  = 処理続行
		///	false = 処理終了
		/// </returns>
		/// <exception cref="MuxBase.MuxApplicationException">解析中エラー</exception>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetMoviePlayLists(ref MuxBase.MPLSInfo[] MPLSInfo)
		{
			// Nothing is read until both guards pass; after that, entry cnt of m_EpMapPlayLists
			// always belongs to MPLSInfo[cnt], and m_MarkLists and m_EpMapPlayLists are both
			// replaced on each call.
			bool bResult = true;
			int cnt;
			int cntPLM, cntMA;
			MuxBase.PlayListInfo    playList  = null;
			MuxBase.PL_MarkInfo[]   plMark    = null;
			MuxBase.PL_MarkInfo     mark      = null;
			MuxBase.PlayItemInfo    item      = null;
			MuxBase.MultiAngleEntry multiAngle= null;
			String                  strBuf    = null;
			MuxBase.MuxApplicationException appEx      = null;
			Exception ex        = null;

			try
			{

				// スレッドが実行中の場合
				if (m_pProcThread != null && m_pProcThread.IsAlive)
				{
					// Building is refused while the worker is alive, so these tables are not built
					// while the parser is still running.
					ThrowMuxErr(MuxCommon.MuxStatusCode.MUX_ERR_DB_PROC_ERR, "XML is analyzed, and generated.");
					return false;
				}

				// XMLが解析済みの場合
				if (m_bAnalyzeXmlFlag == bResult)
				{
					// bResult is true here, so this branch refuses the call once a run has set
					// m_bAnalyzeXmlFlag; Clean clears the flag again.
					ThrowMuxErr(MuxCommon.MuxStatusCode.MUX_ERR_DB_PROC_ERR, "XML is analyzed, and generation ends.");
					return false;
				}

				// マーク算出用 PTS(マーク発生時刻) 格納テーブルの生成
				m_MarkLists = new ClipHashtable();

				// 保持数分の Clip 情報格納クラス配列を生成
				m_EpMapPlayLists = new CalPlayList[MPLSInfo.Length];


				// ファイル数(MPLS数)分のループ
				for (cnt = 0; cnt < MPLSInfo.Length; cnt++)
				{
					// MPLSのプレイリストへのポインタをセット
					playList = MPLSInfo[cnt].PlayList;
					// MPLSのプレイリストマーク情報へのポインタをセット
					plMark = MPLSInfo[cnt].PlayListMark;

					/* マークごとに参照先 Clip の PTS を登録する */
					for (cntPLM = 0; cntPLM < plMark.Length; cntPLM++)
					{
						// Every mark adds its time under the clip of the play item it references
						// and under each angle clip of that item, and duplicates are kept.
						// Example: a mark at 900 on a play item with clip A and angle clips B and
						// C appends 900 to the lists of A, B and C.
						mark = plMark[cntPLM];

						// ref_to_PlayItem_id is used directly as an index; a value outside
						// PlayItems raises IndexOutOfRangeException, which the general catch below
						// passes to ThrowMuxErr as OSError.
						int PlayItem_id = mark.ref_to_PlayItem_id;
						item = playList.PlayItems[PlayItem_id];

						// クリップ内マーク算出用に PTS (マーク時刻) を登録
						m_MarkLists.AddClipPTS(item.ClipInfoFileName, mark.mark_time_stamp);

						// マルチアングル情報の取得
						if (item.multiAngleEntry != null)
						{
							multiAngle = item.multiAngleEntry;
							// AngleClipInfoFileNames must be non-null whenever multiAngleEntry is
							// set, since its Length is read without a check.
							for (cntMA = 0; cntMA < multiAngle.AngleClipInfoFileNames.Length; cntMA++)
							{
								strBuf = multiAngle.AngleClipInfoFileNames[cntMA];
								m_MarkLists.AddClipPTS(strBuf, mark.mark_time_stamp);
							}// cntAngleのループ最終
						}// マルチアングル情報の取得最終
					}// plmark_num のループ最終

					// PlayList一覧の生成と設定
					m_EpMapPlayLists[cnt] = this.CreatePlayListUseClip(MPLSInfo[cnt]);
				}// MPLS数分のループ最終
			}
			catch (MuxBase.MuxApplicationException e)
			{
				// Mux errors pass through unchanged; any other exception goes to ThrowMuxErr as
				// OSError with its message.
				appEx = e;
				throw appEx;
			}
			catch (Exception e)
			{
				ex = e;
				ThrowMuxErr(MuxCommon.MuxStatusCode.OSError, ex.Message);	// システムエラー
				return false;
			}
			return true;
		}  

		//-----------------------------------------------------------------------------
		// ここでこの変数を初期化しないと、二度処理を実施することが出来ないのでここで初期化しておく。
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Clean()
		{
			// 値格納変数の初期化
			m_pProcThread   = null      ; // サブスレッドハンドラ設定ポインタ
			// Clearing m_bAnalyzeXmlFlag lets SetMoviePlayLists run again. The worker reference is
			// only dropped, not stopped, and m_EpMapPlayLists, m_MarkLists and m_pNotice keep
			// their values.
			m_AuiPathName   = null      ; // Aui設定ファイル格納パス
			m_OutputPathName= null      ; // Aui設定ファイル格納パス
			m_bPause        = false     ; // サブスレッド処理中断フラグ
			m_bAnalyzeXmlFlag = false; // CDBComp クラスのメンバ関数使用可否フラグ
			return true;
		}


		//-----------------------------------------------------------------------------
		/// <summary>
		/// サブスレッド処理の中断を行う。
		/// サブスレッドを停止した状態にする。
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Pause()
		{
			// Thread.Suspend stops the worker wherever it is; m_bPause records this so Resume,
			// Cancel and Termination resume it first. A finished or already paused worker is left
			// alone, and true is still returned.
			uint succeeded;
			Exception ex = null;

			try
			{
				// スレッドが動作中の場合
				if (m_pProcThread != null
					&& m_pProcThread.IsAlive == true
					&& m_bPause == false)
				{
					// スレッドをストップ(resume出来る。)
					m_pProcThread.Suspend();
					m_bPause = true;
				}
				succeeded = 1;
			}
			catch(Exception e)
			{
				ex=e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, ex.Message);//システムエラー
				succeeded = 0;
			}
			return (succeeded != 0) ? true : false;
		}


		//-----------------------------------------------------------------------------
		/// <summary>
		/// サブスレッド処理の再開を行う。
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Resume()
		{
			// Resumes only a live worker that Pause suspended; in every other state it does
			// nothing and returns true. Errors from Thread.Resume are reported as OSError and give
			// false.
			uint succeeded;
			Exception      ex1 = null;
			ThreadStateException  esex = null;
			System.Security.SecurityException     sy_ex= null;

			try
			{
				// プロセススレッドが居る場合
				if (m_pProcThread != null
					&& m_pProcThread.IsAlive == true
					&& m_bPause == true)
				{
					// 内部スレッドの起動（サブスレッド処理を起動する）
					m_pProcThread.Resume();
					// サブスレッドの状態を通常にする
					m_bPause = false;
				}
				succeeded = 1;

			}
			catch (ThreadStateException e)
			{
				esex = e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, esex.Message);	// システムエラー
				succeeded = 0;
			}
			catch (System.Security.SecurityException e)
			{
				sy_ex = e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, sy_ex.Message);	// システムエラー
				succeeded = 0;
			}
			catch(Exception e)
			{
				ex1 = e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, ex1.Message);//システムエラー
				succeeded = 0;
			}
			return (succeeded != 0) ? true : false;
		}


		//-----------------------------------------------------------------------------
		/// <summary>
		/// 終了処理
		/// サブスレッドが生きていた場合は、中断し、非同期処理を終了し、メモリを破棄する
		/// </summary>
		/// <param name="millisecondsTimeout">何ミリ秒でプロセスを終了するか</param>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Termination(int millisecondsTimeout)
		{
			// The worker is resumed first because a suspended thread cannot finish, so Join would
			// only time out. If the worker is still alive after millisecondsTimeout, Thread.Abort
			// ends it. The notice is not set here, so a parse still running is not asked to stop
			// before the timeout.
			Exception ex = null;

			try
			{
				// サブスレッドが実行中の場合(Timeout値内でWorkThread完了をまっている。)
				if (m_pProcThread != null && m_pProcThread.IsAlive == true)
				{
					// 処理が中断されていた場合には、Resumeをかける
					if (m_bPause == true)
					{
						m_pProcThread.Resume();
						m_bPause = false;
					}
					// サブスレッド処理が終了していない場合には、中断処理を開始する
					if (m_pProcThread.Join(millisecondsTimeout) == false)
					{
						m_pProcThread.Abort();
					}
					// The reference is cleared only when the worker was alive on entry; a finished
					// worker stays referenced, which SetMoviePlayLists allows because it checks
					// IsAlive.
					m_pProcThread = null;
				}
			}
			catch (Exception e)
			{
				ex = e;
				SetErrorInfo(MuxCommon.MuxStatusCode.OSError, ex.Message);	// システムエラー
				return false;
			}
			return true;
		}


		//-----------------------------------------------------------------------------
		/// <summary>
		/// PlayListUseClip クラスのメンバ関数を使用して PlayList と Clip の一覧を作成する
		/// </summary>
		private CalPlayList CreatePlayListUseClip(MuxBase.MPLSInfo mpls)
		{
			// Collects clips in first-seen order without duplicates: the clip of each play item,
			// the angle clips of each multi-angle item, and, for sub paths whose SubPathType
			// equals 2, each sub play item's clip and its MultiClipInfoFileNames. Example: items
			// with clips A and B, with B having angle clip C, plus a type-2 sub path whose item
			// uses A, give A, B, C.
			MuxBase.PlayListInfo     playList  = null;
			PlayListUseClip playlistUseClip = null;
			MuxBase.SubPlayItemInfo  subItem = null;
			int itemIndex, subItemIndex;
			int subpathIndex, angleIndex, clipIndex;
			int clipNum;

			CalPlayList playlist;

			playList  = mpls.PlayList;
			playlistUseClip = new PlayListUseClip();

			/* PlayItem の Clip を獲得 */
			MuxBase.PlayItemInfo item;
			MuxBase.MultiAngleEntry multiAngle;
			int itemNum         = playList.PlayItems.Length;
			int angleNum;
			for (itemIndex = 0; itemIndex < itemNum; itemIndex++)
			{
				item = playList.PlayItems[itemIndex];
				playlistUseClip.AddClip(item.ClipInfoFileName);
				if (item.multiAngleEntry != null)
				{
					// マルチアングル情報の取得
					multiAngle = item.multiAngleEntry;
					angleNum = multiAngle.AngleClipInfoFileNames.Length;
					// アングル別の Clip を獲得する
					for (angleIndex = 0; angleIndex < angleNum; angleIndex++)
					{
						playlistUseClip.AddClip(multiAngle.AngleClipInfoFileNames[angleIndex]);
					}
				}
			}
			MuxBase.SubPathInfo subPath = null;
			/* SubPathのClipを獲得 */
			if (playList.SubPaths != null)
			{
				subpathIndex = playList.SubPaths.Length;
				for (subItemIndex = 0; subItemIndex < subpathIndex; subItemIndex++)
				{
					subPath = playList.SubPaths[subItemIndex];
					// Sub paths of any other type add no clips; a null SubPaths array leaves only
					// the play-item clips.
					if (subPath.SubPathType == 2)
					{
						angleNum = subPath.SubPlayItems.Length;
						for (angleIndex = 0; angleIndex < angleNum; angleIndex++)
						{
							subItem = subPath.SubPlayItems[angleIndex];
							playlistUseClip.AddClip(subItem.ClipInfoFileName);
							// A null MultiClipInfoFileNames is skipped.
							if (subItem.MultiClipInfoFileNames != null)
							{
								clipNum = subItem.MultiClipInfoFileNames.Length;
								for (clipIndex = 0; clipIndex < clipNum; clipIndex++)
								{
									playlistUseClip.AddClip(subItem.MultiClipInfoFileNames[clipIndex]);
								}
							}
						}
					}
				}
			}

			/* PlayListの一覧を作成する */
			playlist = new CalPlayList();
			playlist.PlayListName =  mpls.FileName;
			// Every CalClip comes out of CreateList with FineTables, CoarseTables and FileSize
			// still zero.
			playlist.ClipInPL = playlistUseClip.CreateList();
			return playlist;
		}

		#region メンバ変数群
//=============================================================================
// CDBComp.CDBComp メンバ変数
//=============================================================================
		//-----------------------------------------------------------------------------
		// "CDBComp のインスタンス" 及び "メソッド" で使用する変数
		public ArrayList m_ArraySTime0ClipName;
		/// <summary>
		/// One entry per MPLS, in the order of the array given to SetMoviePlayLists; null until
		/// that method runs.
		/// </summary>
		public CalPlayList[] m_EpMapPlayLists;
		/// <summary>
		/// Mark times, keyed by clip information file name and kept in the order they were added.
		/// </summary>
		public ClipHashtable m_MarkLists;

		//-----------------------------------------------------------------------------
		// "ProcThreadMain" と "Pause" "Resume" メソッドで使用する変数
		private bool m_bPause;      // サブスレッド処理中断フラグ

		//-----------------------------------------------------------------------------
		// ProcThreadMain() メソッド内で利用する引数
		private int[]         m_ID           ; // ID設定ポインタ
		/// <summary>
		/// Shared between the caller's thread, which sets it in Cancel, and the worker, which
		/// receives it in ParseXML.
		/// </summary>
		private CNotice       m_pNotice      ; // Interrupt設定ポインタ
		private String        m_AuiPathName  ; // Aui設定ファイル格納パス
		private String        m_OutputPathName;// Aui設定ファイル格納パス
		private String        m_XmlFileName  ; // xmlファイル名格納ポインタ
		/// <summary>
		/// Written by the worker thread; read by SetMoviePlayLists and cleared by Clean on the
		/// caller's side.
		/// </summary>
		private bool m_bAnalyzeXmlFlag; // CDBComp クラスのメンバ関数使用可否フラグ
		private System.Threading.Thread	m_pProcThread  ; // サブスレッドハンドラ設定ポインタ

		#endregion
	}
}
