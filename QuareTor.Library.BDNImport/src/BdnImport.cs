/*
 * Imports a BDN subtitle description into the project. It reads the file through BdnReadDom,
 * creates a target folder, restructures the events on the timeline, hands them to a graphic (PGS)
 * or text asset generator, and registers the resulting parent asset. Restructuring widens each
 * event by its outside-anchored effects, splits overlapping events into consecutive time segments
 * covered by at most two events, and re-cuts every effect to its segment. Results, progress,
 * cancel queries, cancel enabling and modal dialogs all go out through events, so the host
 * attaches its handlers before calling Import. The public palette and still-image helpers read
 * m_assetFactory and m_bdn: Import creates the factory before generation and sets m_bdn to null at
 * its end.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using QuareTor;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Library.EncDec;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Common;
using QuareTor.Library.BdAnalyze;
using QuareTor.Environment;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// Construct with the project manager, the parent folder ID and the BDN path, attach the event
	/// handlers, then call Import.
	/// </summary>
	public class BdnImport
	{
		/// <summary>
		/// Project manager used to register folders and assets and to read and save system
		/// settings; it is also passed on to the asset factory and the generators.
		/// </summary>
		private ProjectMng				m_pmng						= null;
		/// <summary>
		/// Path of the BDN file; it also supplies the fallback folder name through ImportFilePath.
		/// </summary>
		private string					m_strBdnFile				= null;
		/// <summary>
		/// Parent asset taken from the generator after GenerateAssets succeeds, and null until
		/// then; Import sets its folder and name before registering it.
		/// </summary>
		private AbstractAsset			m_parentAsset				= null;
		/// <summary>
		/// Data assets produced under the parent asset, taken from the generator's DataAssetList;
		/// null until generation succeeds.
		/// </summary>
		private SortedList				m_dataAssetList				= null;

		/// <summary>
		/// Turns transaction counts into percentage notifications through NoticeProgress; created
		/// in the constructor.
		/// </summary>
		private ProgressManage			m_progressManage			= null;

		/// <summary>
		/// Created in Import for the chosen subtitle type: AssetFactory_NoDB for graphic and
		/// AssetFactory for text. UnitingPalettesAndChangeImageData and GetEditStillImage call into
		/// it, so they depend on Import having reached that point.
		/// </summary>
		private AssetFactory			m_assetFactory				= null;
		/// <summary>
		/// Folder under which Import creates the new folder for this BDN.
		/// </summary>
		private long					m_parentFolderID			= 0;

		/// <summary>
		/// Parsed BDN description and events. BdnEventRestructure rewrites its event list in place,
		/// GetSelectPalette may store the palette choice in it, and Import frees it and sets it to
		/// null after registration.
		/// </summary>
		private BdnClass				m_bdn						= new BdnClass();

		/// <summary>
		/// Import replaces this with the result of GetFolder, so a value set beforehand is lost
		/// once a run gets that far.
		/// </summary>
		private Folder					m_ParentFolder				= null;

		/// <summary>
		/// Receives the result of Import through Finished; nothing is reported when no handler is
		/// attached.
		/// </summary>
		public event NoticeResultHandler			NoticeResult;
		/// <summary>
		/// Receives the status text and the whole-number percentage from ProgressManage.
		/// </summary>
		public event NoticeProgressAndStatusHandler	NoticeProgress ;
		/// <summary>
		/// Polled by IsCancel; a handler returning true counts as a cancel request.
		/// </summary>
		public event InquireCancelHandler			InquireCancel ;
		/// <summary>
		/// Switched off before the frame-interval dialog and back on after it, through
		/// StopProgressCancel and StartProgressCancel.
		/// </summary>
		public event ProgressEnableCancelHandler	EnableCancel;
		/// <summary>
		/// Lets the host show a dialog with ACU.MainForm as its owner; ShowDialog falls back to
		/// Form.ShowDialog when no handler is attached.
		/// </summary>
		public event ShowModalDialogHandler			ShowModalDialog;
		/// <summary>
		/// Import overwrites this with the newly created folder, whose name also becomes the parent
		/// asset's name.
		/// </summary>
		public Folder ParentFolder
		{
			get{ return m_ParentFolder; }
			set{ m_ParentFolder = value; }
		}


		public AbstractAsset ParentAsset
		{
			get	{	return m_parentAsset;	}
		}

		public SortedList AssetList
		{
			get{	return m_dataAssetList;		}
		}

		public long ParentFolderID
		{
			set	{	m_parentFolderID = value;	}
			get	{	return m_parentFolderID;	}
		}

		public string ImportFilePath
		{
			get{ return m_strBdnFile;	}
		}



		/// <summary>
		/// Only stores the arguments and creates the progress helper; the file is not checked until
		/// Import.
		/// </summary>
		public BdnImport(ProjectMng bPmng, long parentFolderID, string strBdnFile )
		{
			m_pmng = bPmng;
			m_strBdnFile = strBdnFile;
			m_parentFolderID = parentFolderID;

			m_progressManage = new ProgressManage(this);
		}

		/// <summary>
		/// Runs the whole import synchronously and reports through Finished instead of returning a
		/// value. On success the parent asset is registered with AddAsset and exposed, with its
		/// data assets, through ParentAsset and AssetList. An exception escaping the steps inside
		/// the try is logged and reported with code -1.
		/// </summary>
		public void Import()
		{
			// Starts as code 0; later steps overwrite it with their own results.
			AuthAppResult result = new AuthAppResult(0);

			//	指定したBDNファイルが存在しなければ
			//	ファイルないよエラー
			if(File.Exists(m_strBdnFile) == false )
			{
				// A missing file is reported before anything is read or created.
				result.Code = (AuthAppResultCode)(-3);
				Finished(result);
				return;
			}

			// The reader is given this instance, and Read fills m_bdn through the ref parameter.
			BdnReadDom bdReadDom = new BdnReadDom(this);

			try
			{
				//	BDNファイルを読み込む
				if((result = bdReadDom.Read(m_strBdnFile, ref m_bdn)).IsResultSuccess == false )
				{
					Finished(result);
					return;
				}

				//	ビットマップが1つもなければ
				if(m_bdn.Events.NumOfEvents == 0)
				{
					//	エラー出力
					BdnError.ErrorOutput((AuthAppResultCode)(-1263));

					//	終了する
					result.Code = (AuthAppResultCode)(-1);
					// A BDN with no events ends here with code -1, before any folder is created.
					Finished(result);
					return;
				}

				// The folder name is the untrimmed title if its trimmed form is not empty;
				// Path.GetExtension serves as a validity test, and a title that makes it throw is
				// dropped in favour of the file name. Example: title "Movie" with language code
				// "eng" gives "Movie_eng"; an empty title with file "sub01.xml" gives "sub01_eng".
				string folderName = null;
				string strTitle = "";
				if(m_bdn.Description.Name.Title != null)
					strTitle = m_bdn.Description.Name.Title.Trim();
				if(strTitle.Length != 0)
				{
					folderName = m_bdn.Description.Name.Title;
					try
					{
						Path.GetExtension(folderName);
					}
					catch{		folderName = null;	}
				}
				if(folderName == null)
				{
					//	フォルダ名が文字列として有効でなければ、ファイル名をフォルダ名とする
					folderName = Path.GetFileNameWithoutExtension(ImportFilePath);

					//	エラー出力
					BdnError.ErrorOutput((AuthAppResultCode)(-11004));
				}

				//フォルダ名に言語コードをつける
				folderName += "_" + m_bdn.Description.LanguageCode;

				//作成するフォルダＩＤ
				long newFolderID = 0;
				// Code -16 leads to one retry with the bare file name, without the language
				// suffix; if the retry fails too, the import ends with that result.
				result = m_pmng.AddFolder(m_parentFolderID,folderName, ref newFolderID);

				//フォルダ登録成功か
				if(!result.IsResultSuccess)
				{
					//名前重複エラーだったら
					if((int)result.Code == -16)
					{
						//デフォルトのフォルダ名で作成する
						folderName = Path.GetFileNameWithoutExtension(ImportFilePath);
						if((result = m_pmng.AddFolder(m_parentFolderID,folderName,ref newFolderID)).IsResultSuccess==false)
						{
							Finished(result);
							return;
						}
					}
				}

				// Fetched after creation so that the parent asset can take the folder's stored
				// name.
				m_ParentFolder = (Folder)m_pmng.GetFolder(newFolderID);

				//	主に再配置した際の変更を行う
				result = BdnEventRestructure(ref m_bdn);

				//	何かエラーが出ていたら
				if(result.IsResultSuccess == false)
				{
					Finished(result);
					return;
				}

				AssetGenerator assetGenerator = null;		//	グラフィックAsset生成クラス

				//	基本、グラフィック部分の生成
				//	BDN.EVENTS.TYPE
				//	"graphic" = PGS字幕
				//	"text"	=	テキスト字幕
				if(m_bdn.Description.Events.Type == "graphic")
				{
					// Cancel is disabled while the modal frame-interval dialog is up and
					// re-enabled once the dialog closes with OK.
					StopProgressCancel();

					//	グラフィックだったら

					SystemInfo systemInfo	=	m_pmng.GetSystemInfo();
					// Current PG auto-encode interval from the system settings; together with the
					// BDN video frame rate it seeds the dialog.
					ulong apInterval	=	systemInfo.APInterval_PG_AutoEncode;

					//	［フレーム数記入ダイアログ］を出す
					APIntervalInputDialog d = new APIntervalInputDialog(
																			m_bdn.Description.Format.VideoFrameRate,
																			apInterval );
					DialogResult dres = ShowDialog( d );
					// Cancel in the dialog ends the import with -1000, for which Finished writes
					// an extra error entry.
					if( dres == DialogResult.Cancel)
					{
						d.Dispose();

						//OKキャンセルエラー
						result.Code = (AuthAppResultCode)(-1000);
						Finished(result);
						return;
					}
					d.Dispose();
					
					//In/Out設定実行中はキャンセル不可
					StartProgressCancel();
					
					bool isRegStillImage	= false;
					// The interval confirmed in the dialog, read after Dispose and passed to the
					// PG generator.
					apInterval				= d.APInterval;

					//	グラフィック(PGS字幕)生成クラスを作る
					m_assetFactory = new AssetFactory_NoDB(m_pmng);
					// Still-image registration is off: the same false value goes to the generator
					// and to the factory setting below, and duplicate-name checks are disabled as
					// well.
					assetGenerator = new PGAssetGenerator(m_bdn, this, m_assetFactory, m_pmng,
															isRegStillImage, apInterval);
				
					//	重複チェック無し
					m_assetFactory.CheckDuplicateAssetName	= false;
					//	静止画重複チェック
					m_assetFactory.RegistStillImage			= isRegStillImage;

					//	APIntervalが読み込まれている値から変更されていたら、更新
					if( systemInfo.APInterval_PG_AutoEncode != apInterval)
					{
						// A changed interval is written back to the in-memory system info and to
						// system.xml in the application system folder, so later imports read it as
						// the current value.
						systemInfo.APInterval_PG_AutoEncode	=	apInterval;
						m_pmng.SetSystemInfo( systemInfo );

						string systemPath = Path.Combine( AppEnv.SystemFolderPath,
														"system.xml");

						m_pmng.SaveSystemInfo( systemPath );
					}
				}
				else
				{
					//	テキストST生成クラスを作る
					m_assetFactory = new AssetFactory(m_pmng);
					// Text subtitles skip the dialog and use the regular AssetFactory.
					assetGenerator = new TextSTAssetGenerator(m_bdn, this, m_assetFactory, m_pmng);
				}
				
				//	各基本素材にXMLの情報を付与していく
				if((result = assetGenerator.GenerateAssets()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}

				//	親素材とその下のAsset群を渡す
				m_parentAsset	= assetGenerator.ParentAsset;
				m_dataAssetList	= assetGenerator.DataAssetList;

				//	親素材の所属フォルダを指定
				m_parentAsset.ParentFolderID = newFolderID;
				m_parentAsset.Name = m_ParentFolder.Name;

				//	親素材の登録
				long tmpAssetID = 0;
				// The result of AddAsset is what Finished reports; the generator and the BDN data
				// are released whether or not it succeeded.
				result = m_pmng.AddAsset( m_parentAsset, ref tmpAssetID );

				assetGenerator.Free(); 
				assetGenerator = null;

				//	BDN情報のデータの破棄
				m_bdn.Free();
				// From here m_bdn is null, and GetSelectPalette and GetEditStillImage both read
				// it.
				m_bdn = null;

				Finished(result);

				// Logged after the result has already been handed to NoticeResult.
				BdnError.ErrorOutput((AuthAppResultCode)(-1265));
			}
			catch
			{
				//	エラー出力
				BdnError.ErrorOutput((AuthAppResultCode)(-1263));

				//	終了する
				result.Code = (AuthAppResultCode)(-1);
				// Exceptions from any step above end here with -1, including those raised inside
				// the dialogs and the generator.
				Finished(result);
				return;
			}

		}

		/// <summary>
		/// Shared reporting point: code -1000 gets an extra error entry before the result goes to
		/// NoticeResult, if a handler is attached.
		/// </summary>
		private void Finished(AuthAppResult result)
		{
			//	変換中断の場合
			if((int)result.Code == -1000)
			{
				BdnError.ErrorOutput((AuthAppResultCode)(-1266));
			}

			//	あとは親に任せる
			if(NoticeResult != null)
				NoticeResult(result);
		}



		/// <summary>
		/// Starts a new progress phase: resets the count and reports 0% with the given status text.
		/// </summary>
		public void SetNumberOfTotalTransaction(string statusMsg , uint numberOfTotalTransaction)
		{
			m_progressManage.SetNumberOfTotalTransaction(statusMsg,numberOfTotalTransaction);
		}

		/// <summary>
		/// Counts one finished transaction; nothing happens when no NoticeProgress handler is
		/// attached.
		/// </summary>
		public void AddProgress()
		{
			if( m_progressManage != null && NoticeProgress != null )
			{
				m_progressManage.AddProgress();
			}
		}


		/// <summary>
		/// Returns false when no handler is attached, so without a handler this call never reports
		/// a cancel.
		/// </summary>
		public bool IsCancel()
		{			
			bool ret = false;
			if( InquireCancel != null && InquireCancel() )
			{
					ret = true;
			}
			return ret;
		}

		// Dialogs are shown through the ShowModalDialog handler, on the progress dialog's thread;
		// with no handler attached, on this thread.
		private DialogResult ShowDialog( Form dialog )
		{
			// Both paths use ACU.MainForm as the owner and return the dialog result unchanged; the
			// caller disposes the dialog.
			if( ShowModalDialog != null)
			{
				return ShowModalDialog( dialog, ACU.MainForm );
			}
			return dialog.ShowDialog( ACU.MainForm );
		}

		//比較演算中は、キャンセル不可にする
		public  void StopProgressCancel()
		{
			// Both cancel toggles do nothing when no EnableCancel handler is attached.
			if( EnableCancel != null)
			{
				EnableCancel(false);
			}
		}

		//比較演算中のキャンセルを許可する
		public  void StartProgressCancel()
		{
			if( EnableCancel != null)
			{
				EnableCancel(true);
			}
		}


		//-------------------------------------------------------------------
		//	Event構造再配置Method
		/*********************************************************************
		 * @fn		BdnEventRestructure
		 * @brief	BDNに記述されたEventの時間エフェクトを再配置する
		 * @return	成功:0	失敗:0以外
		 * @param	ref BdnClass	BDN情報
		 * @remark
		 *	1.時間調整したかどうかかフラグをここで作る。ここで作ったフラグを
		 *	後で、描画部分に使う。
		 *	エフェクト時間がEvent時間を超えていた場合の調整にも使う
		 *	エフェクト時間がEvent時間を超えていないかチェック
		 * 
		 *	2.Eventが時間軸上でかぶっていた場合、区切って、EventFlgを立てる。
		 *	EventFlgを立てることで、エフェクトによっては始めのイベントから
		 *	始めたり、終わりのイベントで終わるのを防ぐ。
		**********************************************************************/
		private AuthAppResult BdnEventRestructure( ref BdnClass bdn )
		{
			// Runs three steps in order, each only while the previous one succeeded.
			// SetTimeAdjustment widens event times by outside effects, TimeOverlapEventAdjustment
			// splits overlaps into segments, and for graphic BDNs CheckBdnParam then rejects
			// overlapping effects of the same kind. The order matters because the splitting reads
			// the widened InTC and OutTC. An exception from any step becomes -1 after logging
			// -1267.
			AuthAppResult result = new AuthAppResult(0);

			try
			{
				//エフェクト時間がEvent時間をはみ出していないかのチェック
				result = SetTimeAdjustment(ref bdn);

				//時間調整で問題がなかったら	
				if(result.IsResultSuccess == true)
				{
					//かぶってるイベント区間を再配置して区切るをその区切ったところ
					//にEvent区間調整フラグをつける
					result = TimeOverlapEventAdjustment(ref bdn);
				}

				//タイプがテキスト字幕以外(PGS字幕のとき)スタイル指定か位置指定のチェック
				if(string.Compare(bdn.Description.Events.Type.ToLower(),"graphic") == 0)
				{
					if(result.IsResultSuccess == true)
						result = CheckBdnParam(bdn);
				}
			}
			catch
			{
				//	エラー出力
				BdnError.ErrorOutput((AuthAppResultCode)(-1267));

				result.Code = (AuthAppResultCode)(-1);
				return result;
			}

			return result;
		}



		/*********************************************************************
		 * @fn		CheckBdnParam
		 * @brief	PGS字幕のBDNに必要情報があるかどうかチェック
		 * @return	成功:0	失敗:0以外
		 * @param	BdnClass	BDN情報
		 * @remark
		 *	1.Graphic情報のEffectリストの中のEffectのタイプによって
		 *	そのEffectの始まりの時間と終わりの時間をリストに積んでいく。
		 * 
		 *	2.同じタイプのEffectの始まりの時間と終わりの時間が重なっていると
		 *	エラーを返す。
		**********************************************************************/
		private AuthAppResult CheckBdnParam(BdnClass bdn)
		{
			// The result starts as -5 and is returned unchanged at the first clash, so -5 is what
			// callers see for an overlap; code 0 is set only after every effect of every graphic
			// has passed.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-5));

			// Fade and Color share one list, so a fade overlapping a color effect also counts as a
			// clash; Crop and Position each have their own list, and other effect types are not
			// checked.
			System.Collections.SortedList cropEffectTimeList;
			System.Collections.SortedList positionEffectTimeList;
			System.Collections.SortedList fadeColorEffectTimeList;

			//	Event数分LOOP
			for(int i = 0 ; i < bdn.Events.NumOfEvents ; ++i )
			{
				BdnEvent bdnEvent = bdn.Events[i];
				//	Event内にあるGraphic数分LOOP
				for(int grpLpCount = 0 ; grpLpCount < bdnEvent.NumberOfObjects ; ++grpLpCount)
				{
					// The lists are recreated for each graphic, so effects are compared only
					// within one graphic, never across graphics or events.
					cropEffectTimeList = new SortedList();
					positionEffectTimeList = new SortedList();
					fadeColorEffectTimeList = new SortedList();
					BdnGraphic bdnGraphic	= bdnEvent.GetGraphic(grpLpCount);
					//	Effect数分LOOP
					foreach(BdnEffect e in bdnGraphic.EffectList)
					{
						//	Effectの開始時間と終了時間を取得
						ulong effectStartTime = 0;
						ulong effectEndTime = 0;
						// GetEffectTime on the PG generator supplies the span. Its second value is
						// treated as a length: both the stored value and the tested interval are
						// the start plus that value.
						PGAssetGenerator.GetEffectTime(bdnEvent,e,ref effectStartTime,ref effectEndTime);
						//	もしFadeエフェクト、又はColorエフェクトだったら
						if(e.Type == EffectType.Fade || e.Type == EffectType.Color)
						{
							//	同じタイプのエフェクトと重なっていたら
							if(IsExistSameTypeEffect(effectStartTime,effectEndTime,fadeColorEffectTimeList))
							{
								// Returning here keeps the -5 set at the start; otherwise the span
								// is stored with its start as the key. A second effect of the same
								// kind with the same start only passes the check if the first has
								// zero length, and then SortedList.Add throws on the repeated key,
								// which BdnEventRestructure turns into -1.
								return result;
							}

							//	同じタイプのエフェクトと重なっていなかったら配列に積む
							fadeColorEffectTimeList.Add(effectStartTime,effectStartTime+effectEndTime);
						}
						//	もしCropエフェクトだったら
						else if(e.Type == EffectType.Crop)
						{
							//	同じタイプのエフェクトと重なっていたら
							if(IsExistSameTypeEffect(effectStartTime,effectEndTime,cropEffectTimeList))
							{
								return result;
							}

							//	同じタイプのエフェクトと重なっていなかったら配列に積む
							cropEffectTimeList.Add(effectStartTime,effectStartTime+effectEndTime);					
						}
						//	もしPositionエフェクトだったら
						else if(e.Type == EffectType.Position)
						{
							//	同じタイプのエフェクトと重なっていたら
							if(IsExistSameTypeEffect(effectStartTime,effectEndTime,positionEffectTimeList))
							{
								return result;
							}

							//	同じタイプのエフェクトと重なっていなかったら配列に積む
							positionEffectTimeList.Add(effectStartTime,effectStartTime+effectEndTime);					
						}
					}
				}
			}

			//	同じタイプのエフェクトが重なっていなかったら成功
			result.Code = 0;
			return result;
		}



		/*********************************************************************
		 * @fn		IsExistSameTypeEffect
		 * @brief	同じタイプのEffectの始まりの時間と終わりの時間が重なっているか判定
		 * @return	true:重なっている false:重なっていない
		 * @param	ulong			Effectの開始時間
		 * @param	ulong			Effectの期間
		 * @param	SortedList		これまでの重なっていない同じタイプのEffect達
		 * @remark
		 *	今回のEffectの開始時間がリストに入っている期間外である場合は返って来る値はfalse
		 *	今回のEffectの開始時間がリストに入っている期間内であれば返って来る値はtrue
		**********************************************************************/
		private bool IsExistSameTypeEffect(ulong startTime,ulong duration,SortedList effectStartEndTimeList)
		{
			// Scans every stored span (key is the start, value is the end) and stops at the first
			// overlap after logging -1269; an empty list gives false.
			bool ret = false;

			//	今回Effectの開始時間が、リストに入っている期間内であるか確認
			for(int i = 0 ; i < effectStartEndTimeList.Count; ++i)
			{
				ulong key = (ulong)effectStartEndTimeList.GetKey(i);
				ulong val = (ulong)effectStartEndTimeList.GetByIndex(i);

				//	期間内であれば
				if((ret = IsTimeOverlapping(startTime,startTime+duration,key,val)) == true)
				{
					//	エラー出力
					BdnError.ErrorOutput((AuthAppResultCode)(-1269),"Same Effect Type Overlap.");
					break;
				}
			}
			return ret;
		}



		/*********************************************************************
		 * @fn		IsTimeOverlapping
		 * @brief	時間が被っているか
		 * @return	被っていたらtrue 被っていなかったらfalse
		 * @param	startTime		比べる時間の始まり
		 * @param	endTime			比べる時間の終わり
		 * @param	startTime2		基準となる始まり時間
		 * @param	endTime2		基準となる終り時間
		 * @remark
		**********************************************************************/
		private bool IsTimeOverlapping(ulong startTime, ulong endTime, ulong startTime2, ulong endTime2)
		{
			//	比べた時間の始まりが基準の時間内にある場合
			if(((startTime2 <= startTime) && (startTime < endTime2)) || ((startTime <= startTime2) && (startTime2 < endTime)))
			{
					// Spans are half-open [start, end) and overlap when either start lies inside
					// the other span. Example: [0,10) and [10,20) do not overlap because 10 < 10
					// fails, while [0,10) and [9,20) do.
					return true;
			}

			return false;
		}



		#region		//	For ReConfigure
		/*********************************************************************
		 * @fn		SetTimeAdjustment
		 * @brief	Event開始時間前に始まるか、Event終了時間後に終わるエフェクトのEvent時間の調整
		 * @return	0でものごとなく処理が行われている	0以外何か異常発生
		 * @param	ref BdnClass		編集するBDN情報
		 * @remark
		**********************************************************************/
		private AuthAppResult SetTimeAdjustment(ref BdnClass bdn)
		{
			// Widens each event so that effects anchored outside it fit: the longest non-inclusive
			// start-anchored duration is subtracted from InTC, and the longest non-inclusive
			// end-anchored duration is added to OutTC. Example: InTC 100, OutTC 300, a
			// non-inclusive fade-in of 20 and a fade-out of 30 give 80 and 330. InTC_XML and
			// OutTC_XML are not touched here, so GetBdnEffectInfo still sees the original times.
			AuthAppResult result = new AuthAppResult(0);

			// Running maxima, reset for each event and shared by all of its graphics or texts.
			ulong inEffTmTotal;
			ulong outEffTmTotal;

			//	Event数分LOOP
			foreach(BdnEvent bdnEvent in bdn.Events.BdnEventList)
			{
				inEffTmTotal = 0;
				outEffTmTotal = 0;

				//	Event内にGraphic又はText数分LOOP
				for(int obcnt=0 ; obcnt<bdnEvent.NumberOfObjects; obcnt++)
				{
					//	GRファイルか
					if(string.Compare(bdn.Description.Events.Type.ToLower(),"graphic") == 0)
					{
						BdnGraphic	bdnGraphic = bdnEvent.GetGraphic(obcnt);

						//	Effect数分LOOP
						foreach(BdnEffect effect in bdnGraphic.EffectList)
						{
							// Inclusive effects lie within the event and do not widen it.
							if(!effect.Inclusive)
							{
								if(effect.Anchor == AnchorType.Start)
								{
									if(effect.Duration > inEffTmTotal)
										inEffTmTotal = effect.Duration;
								}
								if(effect.Anchor == AnchorType.End)
								{
									if(effect.Duration > outEffTmTotal)
										outEffTmTotal = effect.Duration;
								}
							}

							// InTC must be at least the start widening, or the unsigned
							// subtraction later would wrap below zero. The check uses the maximum
							// so far, so a longer effect later in the list is caught when it is
							// reached. Graphic errors also log the 1-based event number and the
							// image file.
							if( bdnEvent.InTC < inEffTmTotal )
							{
								//	エラー出力
								result.Code = (AuthAppResultCode)(-1290);
								BdnError.ErrorOutput(result.Code,
									"Effect Duration Long",
									EncDecCommon.GetStringTimeCode(	effect.Duration,
																	bdn.Description.Format.VideoFrameRate));
								BdnError.ErrorOutput((AuthAppResultCode)(-1310),
									bdnEvent.Index+1 ,bdnGraphic.FileName);
								return result;
							}

							// Length the effect needs: the offset span for Else-anchored effects,
							// the duration for the others.
							ulong effTime = 0;
							if(effect.Anchor == AnchorType.Else)
							{
								effTime = effect.OrgOffsetEndTC - effect.OrgOffsetStartTC;
							}
							else
							{
								effTime = effect.Duration;
							}

							// The effect must fit into the event as widened so far. Example:
							// 80..330 is 250 long, so an effect needing 260 fails with -1290.
							if( bdnEvent.OutTC + outEffTmTotal - (bdnEvent.InTC - inEffTmTotal) < effTime )
							{
								//	エラー出力
								result.Code = (AuthAppResultCode)(-1290);
								BdnError.ErrorOutput(result.Code,
									"Effect Duration Long",
									EncDecCommon.GetStringTimeCode(	effTime,
									bdn.Description.Format.VideoFrameRate));
								BdnError.ErrorOutput((AuthAppResultCode)(-1310),
									bdnEvent.Index+1 ,bdnGraphic.FileName);
								return result;
							}
						}
					}
					else
					{
						// Text events follow the same rules, but their errors do not name an event
						// or a file.
						BdnText bdnText = bdnEvent.GetText(obcnt);

						//	Effect数分LOOP
						foreach(BdnEffect effect in bdnText.EffectList)
						{
							if( !effect.Inclusive )
							{
								if(effect.Anchor == AnchorType.Start)
								{
									if(effect.Duration > inEffTmTotal)
										inEffTmTotal = effect.Duration;
								}
								if(effect.Anchor == AnchorType.End)
								{
									if(effect.Duration > outEffTmTotal)
										outEffTmTotal = effect.Duration;
								}
							}

							if(bdnEvent.InTC < inEffTmTotal)
							{
								//	エラー出力
								result.Code = (AuthAppResultCode)(-1290);
								BdnError.ErrorOutput(result.Code,
														"Effect Duration Long",
														EncDecCommon.GetStringTimeCode( effect.Duration,
																						bdn.Description.Format.VideoFrameRate));
								return result;
							}

							ulong effTime = 0;
							if(effect.Anchor == AnchorType.Else)
							{
								effTime = effect.OrgOffsetEndTC - effect.OrgOffsetStartTC;
							}
							else
							{
								effTime = effect.Duration;
							}

							if(bdnEvent.OutTC + outEffTmTotal - (bdnEvent.InTC - inEffTmTotal) < effTime)
							{
								//	エラー出力
								result.Code = (AuthAppResultCode)(-1290);
								BdnError.ErrorOutput(	result.Code,
														"Effect Duration Long",
														EncDecCommon.GetStringTimeCode(	effTime,
																						bdn.Description.Format.VideoFrameRate));
								return result;
							}
						}
					}
				}

				// Widening is applied only after all objects of the event were checked, so a
				// failure leaves that event's times unchanged while earlier events are already
				// widened.
				if(inEffTmTotal != 0)
					bdnEvent.InTC -= inEffTmTotal;
				if(outEffTmTotal != 0)
					bdnEvent.OutTC += outEffTmTotal;

			}

			return result;
		}



		/*********************************************************************
		 * @fn		TimeOverlapEventAdjustment
		 * @brief	重なっている区間を見つける
		 * @return	0でものごとなく処理が行われている	0以外何か異常発生
		 * @param	ref BdnClass		編集するBDN情報
		 * @remark
		**********************************************************************/
		private AuthAppResult TimeOverlapEventAdjustment(ref BdnClass bdn)
		{
			// Replaces the event list with one event per time segment from GetInTcOutTcDivideList.
			// Each new event copies the timing parameters of the first event covering the segment,
			// gathers deep copies of the objects of every covering event with effects re-cut by
			// GetBdnEffectInfo, and takes the segment's times and ordinal. Example: events 100–300
			// and 200–400 become 100–200 (first event's objects), 200–300 (both events' objects)
			// and 300–400 (second event's objects).
			AuthAppResult result = new AuthAppResult(0);

			//	組み直したBDNの時間区切りDB
			System.Collections.SortedList TcDivideList = new SortedList();

			//	組み直し前BDNをIOで区切る
			result = GetInTcOutTcDivideList(bdn,ref TcDivideList);

			//	エラーだったら全処理を抜ける
			if(result.IsResultSuccess == false)
				return result;

			//	新BDN情報
			ArrayList savList = new ArrayList();

			//	In/Outで区切った時間ごとの
			//	BDNの情報を見つけて新BDN情報を作る
			for(int i = 0 ; i < TcDivideList.Count ; ++i)
			{
				//	ここで区切った時間の情報を取得、内包しているEvent番を保持
				InTcOutTcInfo inTcOutTcInfo = (InTcOutTcInfo)TcDivideList.GetByIndex(i);

				//	組み直し時間ごとのBDNevent情報
				BdnEvent cvtedBdnEvent = null;

				//	In/Outで区切った時間ごとの内包しているイベント番でループ(二つのはず)
				bool	noDivideEventFalgSet = false;
				// Every segment carries at least one event index, so cvtedBdnEvent is created on
				// the first pass; the indices come in ascending event order.
				for(int Eventindex = 0 ; Eventindex < inTcOutTcInfo.EventIndexList.Count ; ++Eventindex)
				{
					//	中でどちらかはこっちで区切った時間全体を網羅する感じで置かれているはずです

					//	違うイベントを区切っていたらBDNEventを作る
					//	サンプルは二つまでしか用意していない
					int qEvtNo = (int)inTcOutTcInfo.EventIndexList.GetByIndex(Eventindex);
					// Deep copy of the source event, so the effect rewrites below never touch
					// bdn's own objects.
					BdnEvent qEvt = new BdnEvent(((BdnEvent)(bdn.Events.BdnEventList[qEvtNo])).BdnType);

					//	コピー
					CopyBdnEventParam(ref qEvt,(BdnEvent)(bdn.Events.BdnEventList[qEvtNo]));

					if(cvtedBdnEvent == null)
					{
						cvtedBdnEvent = new BdnEvent(bdn.Description.Events.Type);
						CopyBdnEventParam(ref cvtedBdnEvent,qEvt);
						// CopyBdnEventParam also copies objects and BdnType, so the objects are
						// cleared here to keep only the clones added below.
						cvtedBdnEvent.ClearObject();
					}

					//今回のEVENTの開始時間と、BDNの開始時間が違ったら
					if(inTcOutTcInfo.InTc != qEvt.InTC)
						cvtedBdnEvent.ContinueEventFalg = true;

					//BDN時間とコンバート済み時間が一致していたら
					//コンバート基準を持つ
					if(inTcOutTcInfo.InTc == qEvt.InTC && inTcOutTcInfo.OutTc == qEvt.OutTC)
					{
						//	まだ取得していなかったら
						if(noDivideEventFalgSet == false)
							cvtedBdnEvent.NoDivideEventFalg = true;
					}
					else
					{
						// NoDivideEventFalg ends up true only when every covering event spans
						// exactly this segment: a mismatch sets it false, and noDivideEventFalgSet
						// stops later exact matches from setting it back. ContinueEventFalg marks
						// a segment that starts later than a covering event's InTC. For 200–300 in
						// the example, ContinueEventFalg is true and NoDivideEventFalg is false.
						cvtedBdnEvent.NoDivideEventFalg = false;
						//	ここ以外でTrueが立っていたら
						noDivideEventFalgSet = true;
					}

					//整形後のBDN(cvtedBdnEvent)に区切ったEventのGraphic情報をワークに入れなおして、
					//EventのGraphicの数ループさせる。ループさせた上で、BDNに登録する
					//	Event内にGraphic又はText数分LOOP
					for(int gploop=0 ; gploop<qEvt.NumberOfObjects; gploop++)
					{
						BdnGraphicTextCommon bdnCommonBase = new BdnGraphicTextCommon();

						//	PGSだったら
						if(bdn.Description.Events.Type == "graphic")
						{
							// A null object ends the restructuring with -1. The type strings
							// compared here are exact, and a type other than "graphic" or "text"
							// also gives -1.
							BdnGraphic qGrp = qEvt.GetGraphic(gploop);
							if(qGrp == null)
							{
								result.Code = (AuthAppResultCode)(-1);
								return result;
							}
							//	クローン作成
							BdnGraphic cvtedToWorkGraphic = new BdnGraphic();
							CopyBdnGraphicParam(ref cvtedToWorkGraphic,qGrp);

							// GetBdnEffectInfo gets the clone to rewrite, plus the original
							// graphic and event to measure against.
							bdnCommonBase = cvtedToWorkGraphic;

							//	整形後の時間とEffectの時間比較し、整形後の時間の参照グラフィックエフェクトの調整
							result = GetBdnEffectInfo(	ref bdnCommonBase,
														qGrp,
														qEvt,
														inTcOutTcInfo);
							if(result.IsResultSuccess == false)
							{
								return result;
							}

							//	直接イベントに追加
							result = cvtedBdnEvent.AddGraphic(cvtedToWorkGraphic);
						}
						//	テキストだったら
						else if(bdn.Description.Events.Type == "text")
						{
							BdnText qTxt = qEvt.GetText(gploop);
							if(qTxt == null)
							{
								result.Code = (AuthAppResultCode)(-1);
								return result;
							}
							//	クローン作成
							BdnText cvtedToWorkText = new BdnText();
							CopyBdnTextParam(ref cvtedToWorkText,qTxt);

							bdnCommonBase = cvtedToWorkText;

							//	整形後の時間とEffectの時間比較し、整形後の時間の参照グラフィックエフェクトの調整
							result = GetBdnEffectInfo(	ref bdnCommonBase,
															qTxt,
															qEvt,
															inTcOutTcInfo);

							if(result.IsResultSuccess == false)
							{
								return result;
							}
							//	直接イベントに追加
							result = cvtedBdnEvent.AddText(cvtedToWorkText);
						}
						else
						{
							result.Code = (AuthAppResultCode)(-1);
							return result;
						}

						if(result.IsResultSuccess == false)
						{
							return result;
						}
					}
				}

				//	おわりに区切ったN時間をBdnEventへ登録
				cvtedBdnEvent.InTC = inTcOutTcInfo.InTc;
				// The segment times replace the copied ones only after all objects were added.
				cvtedBdnEvent.OutTC = inTcOutTcInfo.OutTc;

				//	コンバートし終わった素材に起こっているException系は
				//	ビットマップインスタンスとエフェクトインスタンスを
				//	直接取得しているときに出る
				result = CheckRestructEventEffect(cvtedBdnEvent);

				//	何かあったら
				if(result.IsResultSuccess == false)
				{
					return result;
				}

				// Index becomes the segment ordinal, so the new events are numbered 0, 1, 2… in
				// InTc order.
				cvtedBdnEvent.Index = (ushort)i;

				savList.Add(cvtedBdnEvent);
			}

			//	今までの登録が終わったら、生成前BDN情報を消して、
			//	生成済みBDN情報を登録
			bdn.Events.Clear();
			// The old list is replaced only after every segment succeeded; an early return leaves
			// bdn's events as they were.
			bdn.Events.BdnEventList = savList;

			return result;
		}



		/*********************************************************************
		 * @fn		GetBdnEffectInfo
		 * @brief	BDNの組み直しの際に重なっていた場合の最終的なEffect情報を作る
		 * @return	0でものごとなく処理が行われている	0以外何か異常発生
		 * @param	ref BdnGraphicTextCommon	組み込むEffect情報
		 * @param	BdnGraphicTextCommon		フォントBdn情報
		 * @param	BdnEvent					今回参照しているイベント
		 * @param	InTcOutTcInfo				参照するInOut
		 * @remark
		**********************************************************************/
		private AuthAppResult GetBdnEffectInfo(	ref BdnGraphicTextCommon refBdnCommon,
												BdnGraphicTextCommon orgBdnCommon,
												BdnEvent orgBdnEvent,
												InTcOutTcInfo inTcOutTcInfo)
		{
			// Keeps the source object's effects whose window touches the segment, re-cuts them
			// with GetEffect one type at a time, and writes them to refBdnCommon in the order
			// Fade, Color, Crop, Position, replacing the effects copied earlier. Windows are built
			// from InTC_XML and OutTC_XML, not from the times SetTimeAdjustment widened.
			AuthAppResult result = new AuthAppResult(0);

			//	整形後のEffect一時的な保持用
			ArrayList savFadeIni	= new ArrayList();
			ArrayList savClrIni		= new ArrayList();
			ArrayList savCropIni	= new ArrayList();
			ArrayList savPosIni		= new ArrayList();

			//	GRの親のイベントのEffect数でループ
			for(int Efloop=0; Efloop < orgBdnCommon.NumberOfEffects; Efloop++)
			{
				//	Effectを取得
				BdnEffect qEf			= orgBdnCommon.GetEffect(Efloop);
				// Window in absolute time: start-anchored inclusive is [In, In+d] and
				// non-inclusive [In−d, In]; end-anchored inclusive is [Out−d, Out] and
				// non-inclusive [Out, Out+d]; Else takes its offsets from In. Any other anchor
				// leaves the window at 0..0.
				ulong	  EventStartTC	= 0;
				ulong	  EventEndTC	= 0;

				//	Eventの開始時間と終了時間を作る
				if(qEf.Anchor == AnchorType.Start)
				{
					if(qEf.Inclusive)
					{
						EventStartTC = orgBdnEvent.InTC_XML;
						EventEndTC = orgBdnEvent.InTC_XML + qEf.OrgDuration;
					}
					else
					{
						EventStartTC = orgBdnEvent.InTC_XML - qEf.OrgDuration;
						EventEndTC = orgBdnEvent.InTC_XML;
					}
				}
				else if(qEf.Anchor == AnchorType.End)
				{
					if(qEf.Inclusive)
					{
						EventStartTC = orgBdnEvent.OutTC_XML - qEf.OrgDuration;
						EventEndTC = orgBdnEvent.OutTC_XML;
					}
					else
					{
						EventStartTC = orgBdnEvent.OutTC_XML;
						EventEndTC = orgBdnEvent.OutTC_XML + qEf.OrgDuration;
					}
				}
				else if(qEf.Anchor == AnchorType.Else)
				{
					EventStartTC = orgBdnEvent.InTC_XML + qEf.OrgOffsetStartTC;
					EventEndTC = orgBdnEvent.InTC_XML + qEf.OrgOffsetEndTC;
				}

				//	区切った時間
				ulong bdnTmWidStart	= inTcOutTcInfo.InTc;
				ulong bdnTmWidEnd	= inTcOutTcInfo.OutTc;

				// Same half-open overlap rule as IsTimeOverlapping. Example: XML In 100 with a
				// non-inclusive fade-in of 20 gives the window 80..100, which is kept for segment
				// 80..200 and dropped for 200..300.
				if((bdnTmWidStart <= EventStartTC && EventStartTC < bdnTmWidEnd) ||
				   (EventStartTC <= bdnTmWidStart && bdnTmWidStart < EventEndTC))
				{
					BdnEffect savEffect = new BdnEffect();
					CopyBdnEffectParam(ref savEffect,qEf);
					//	Effectのタイプで分けて一時情報に位置的タイミングで積む
					switch(savEffect.Type)
					{
						case EffectType.Fade:
							savFadeIni.Add(savEffect);
							
							break;

						case EffectType.Color:
							savClrIni.Add(savEffect);
							break;

						case EffectType.Crop:
							savCropIni.Add(savEffect);
							break;

						case EffectType.Position:
							savPosIni.Add(savEffect);
							break;

						// An effect type outside the four handled ones ends with -1.
						default:
							result.Code = (AuthAppResultCode)(-1);
							return result;
					}
				}
			}

			ArrayList fadeEffList = new ArrayList();
			ArrayList colorEffList = new ArrayList();
			ArrayList cropEffList = new ArrayList();
			ArrayList positionEffList = new ArrayList();

			//	タイプに分けてすすめる
			//	Fade
			if(savFadeIni.Count > 0)
			{
				result = GetEffect(ref fadeEffList,	savFadeIni,orgBdnEvent,inTcOutTcInfo,orgBdnCommon);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}
			//	Color
			if(savClrIni.Count > 0)
			{
				result = GetEffect(ref colorEffList,savClrIni,orgBdnEvent,inTcOutTcInfo,orgBdnCommon);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}
			//	Crop
			if(savCropIni.Count > 0)
			{
				result = GetEffect(ref cropEffList,savCropIni,orgBdnEvent,inTcOutTcInfo,orgBdnCommon);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}
			//	Position
			if(savPosIni.Count > 0)
			{
				result = GetEffect(ref positionEffList,savPosIni,orgBdnEvent,inTcOutTcInfo,orgBdnCommon);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}

			// Effects cloned from the source by CopyBdnGraphicParam or CopyBdnTextParam are
			// removed, so that only effects touching this segment remain.
			refBdnCommon.EffectClear();
			//	割り当て
			foreach(BdnEffect eff in fadeEffList)
			{		
				result = refBdnCommon.AddEffect(eff);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}

			foreach(BdnEffect eff in colorEffList)
			{		
				result = refBdnCommon.AddEffect(eff);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}

			foreach(BdnEffect eff in cropEffList)
			{		
				result = refBdnCommon.AddEffect(eff);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}

			foreach(BdnEffect eff in positionEffList)
			{		
				result = refBdnCommon.AddEffect(eff);
				if(result.IsResultSuccess == false)
				{
					return result;
				}
			}

			return result;
		}


		/*********************************************************************
		 * @fn		GetEffect
		 * @brief	区切ったBDNの時間にあうようにEffectの情報を書き直す
		 * @return	0でものごとなく処理が行われている	0以外何か異常発生
		 * @param	ref ArrayList				Effect保持用配列
		 * @param	ArrayList					今回時間合致検査Effect
		 * @param	BdnEvent					探しているEvent
		 * @param	InTcOutTcInfo				探しているIn/Out情報
		 * @param	BdnGraphicTextCommon		参照するGraphic又はText共通のclass
		 * @remark
		**********************************************************************/
		private AuthAppResult GetEffect(ref ArrayList refEffectList,
										ArrayList effectList,
										BdnEvent orgBdnEvent,
										InTcOutTcInfo inTcOutTcInfo,
										BdnGraphicTextCommon orgBdnCommon)
		{
			// Works on a clone of each effect and appends it to refEffectList, leaving the input
			// list unchanged. Durations are shortened by the part of the effect outside the
			// segment and then clamped to the segment length. The comparisons use the event's
			// widened InTC and OutTC.
			AuthAppResult result = new AuthAppResult(0);

			//	いったんクローン生成
			foreach(BdnEffect wrkQeff in effectList)
			{
				BdnEffect qeff = new BdnEffect();
				CopyBdnEffectParam(ref qeff,wrkQeff);

				//	設定エフェクトの開始がFromStart以外の場合はスルーする
				if(wrkQeff.Anchor == AnchorType.Start)
				{
					//	整形前のBDNと、整形したイベントのインアウトが異なっている場合にInTCとeffect の長さを調整する
					if(orgBdnEvent.InTC != inTcOutTcInfo.InTc)
					{	//	今回整形した時のBDNのTCと、エフェクトのオリジナル情報の長さから終了時間を引く
						// Example: event InTC 100, an inclusive fade-in with OrgDuration 50, and a
						// segment starting at 120 give a duration of 50 − 20 = 30.
						qeff.Duration = wrkQeff.OrgDuration - (inTcOutTcInfo.InTc - orgBdnEvent.InTC);
					}
				}
				//	fadeEffectの開始がFromEnd以外の場合はスルーする
				else if(wrkQeff.Anchor == AnchorType.End)
				{
					//	整形前BDNとOUTが違ったら
					if(orgBdnEvent.OutTC != inTcOutTcInfo.OutTc)
					{
						//	今回整形した時のBDNのTCと、エフェクトのオリジナル情報の長さから終了時間を引く
						qeff.Duration = wrkQeff.OrgDuration - (orgBdnEvent.OutTC - inTcOutTcInfo.OutTc);
					}
				}
				//	「閉」期間を表しているエフェクト
				else
				{
					// Else-anchored effects are clipped by their offsets: a start before the
					// segment moves to 0, an end after the segment moves to the segment length,
					// and Duration becomes end minus start.
					if(orgBdnEvent.InTC + wrkQeff.OffsetStartTC < inTcOutTcInfo.InTc)
					{
						qeff.OffsetStartTC = 0;
					}

					if(inTcOutTcInfo.OutTc < orgBdnEvent.InTC + wrkQeff.OffsetEndTC)
					{
						qeff.OffsetEndTC = inTcOutTcInfo.OutTc - inTcOutTcInfo.InTc;
					}

					qeff.Duration = qeff.OffsetEndTC - qeff.OffsetStartTC;
				}

				//	自作素材の時間内に納まるように
				if(qeff.Duration > inTcOutTcInfo.OutTc - inTcOutTcInfo.InTc)
					qeff.Duration = inTcOutTcInfo.OutTc - inTcOutTcInfo.InTc;

				// The source event's XML times are stored with the effect, next to the cut
				// duration.
				qeff.OrgEventInTc = orgBdnEvent.InTC_XML;
				qeff.OrgEventOutTc = orgBdnEvent.OutTC_XML;

				//	保存する配列(限りなく下)に積む
				refEffectList.Add(qeff);
			}

			return result;
		}



		/*********************************************************************
		 * @fn		GetInTcOutTcDivideList
		 * @brief	BDNで白色でかぶる部分をVideoFrameで区切る
		 * @return	0でものごとなく処理が行われている	0以外何か異常発生
		 * @param	BdnClass		対象のBDN情報
		 * @param	ref SortedList	区切った時間とGraphic又はText番号
		 * @remark
		**********************************************************************/
		private AuthAppResult GetInTcOutTcDivideList(BdnClass bdn, ref SortedList refTcDivideList)
		{
			// First cuts each event at every other event's In or Out that lies strictly inside it,
			// giving consecutive segments per event. Then it merges all segments into
			// refTcDivideList keyed by InTc, recording in EventIndexList which events cover each
			// one. Example: events 100–300 and 200–400 give 100→{0}, 200→{0,1} and 300→{1}. A
			// segment covered by more than two events ends with -1 after logging -1250.
			AuthAppResult result = new AuthAppResult(0);

			//	終了Event
			System.Collections.SortedList CvtEnableBdnEventList = new SortedList();

			//	まず、EventがかぶってるとこをVideoFrameで区切ってすべての塊を用意する
			for(int x = 0 ; x < bdn.Events.NumOfEvents ; ++x)
			{
				//	いずれ必要になるBDNの参照点
				BdnEvent bdnEvent = bdn.Events[x];

				//	何かの間違いでInTCとOutTCが同じになっていたら
				if(bdnEvent.InTC == bdnEvent.OutTC)
				{
					//「組直し対象EventのTC同じです。Event番号%5d」
					result.Code = (AuthAppResultCode)(-1);
					// Equal In and Out would also make the second Add below throw on a duplicate
					// key, so this case is rejected first.
					return result;
				}

				//	一つ一つのEventに対してGetした時間を区切って作っていく
				System.Collections.SortedList tcDivList	= new SortedList();

				//	先頭EventのIn/Out時間を突っ込む
				tcDivList.Add(bdnEvent.InTC,x);
				tcDivList.Add(bdnEvent.OutTC,x);
				
				//	BDNすべてのevent loopにかけて、対象のbdnとかぶっているかどうか調べる
				for(int y = 0 ; y < bdn.Events.NumOfEvents ; ++y)
				{
					BdnEvent cmpEvent = bdn.Events[y];

					//	もし対象BDNの時間内に、今回調べているイベントの時間が開始時間があるていたら
					if(bdnEvent.InTC < cmpEvent.InTC && cmpEvent.InTC < bdnEvent.OutTC
						&& !(tcDivList.Contains(cmpEvent.InTC)))
					{
						// Contains keeps a time shared by several events from being added twice;
						// the stored value records which event supplied the cut.
						tcDivList.Add(cmpEvent.InTC,y);
					}
					//	もし対象BDNの時間内に、今回調べているイベントの時間が終了時間があるていたら
					if(bdnEvent.InTC < cmpEvent.OutTC && cmpEvent.OutTC < bdnEvent.OutTC
						&& !(tcDivList.Contains(cmpEvent.OutTC)))
					{
						tcDivList.Add(cmpEvent.OutTC,y);
					}
				}

				//	かぶってるIN OUTで区切れた！！
				System.Collections.ArrayList addInOutTc = new ArrayList();
				// n sorted cut times give n−1 segments, each running from one cut to the next.
				for(int z = 0 ;z < (tcDivList.Count-1) ; ++z)
				{
					InTcOutTcInfo tc = new InTcOutTcInfo();
					tc.InTc = (ulong)(tcDivList.GetKey(z));
					tc.OutTc = (ulong)(tcDivList.GetKey(z+1));
					addInOutTc.Add(tc);
				}
				CvtEnableBdnEventList.Add(x,addInOutTc);
			}

			//	実際に描かれてるかどうか検査する
			//	ここまでのループは、測定単位ごとの時間を割り出しただけ
			//	まだその各時間について相当するイベントを検出する作業はしていない。
			for(int i = 0 ; i < CvtEnableBdnEventList.Count ; ++i)
			{
				// CvtEnableBdnEventList is keyed by event numbers 0..n−1, so the position i equals
				// the event number.
				System.Collections.ArrayList divIoTcList =
						(System.Collections.ArrayList)CvtEnableBdnEventList.GetByIndex(i);
				for(int j = 0 ; j < divIoTcList.Count ; ++j)
				{
					InTcOutTcInfo iotc = (InTcOutTcInfo)divIoTcList[j];
					//	同じものを登録しないように
					if(!refTcDivideList.Contains(iotc.InTc))
					{
						refTcDivideList.Add(iotc.InTc,iotc);
					}
					else
					{
						// A segment whose InTc is already registered is reused, so a later event's
						// segment with that start only adds its event number.
						iotc = (InTcOutTcInfo)refTcDivideList[iotc.InTc];
					}
					if(!iotc.EventIndexList.ContainsKey(i))
					{
						iotc.EventIndexList.Add(i,i);
					}
					//	イベントが三つ以上かぶることはありえない
					if(iotc.EventIndexList.Count > 2)
					{
						//「組直し対象Eventのかぶり方がおかしいです」
						BdnError.ErrorOutput((AuthAppResultCode)(-1250));
						result.Code = (AuthAppResultCode)(-1);
						return result;
					}
				}
			}

			return result;
		}

		
		/*********************************************************************
		 * @fn		CheckRestructEventEffect
		 * @brief	使用不可Effectの検査
		 * @return	検査後のエフェクト情報
		 * @param	検査対象BDN
		 * @remark
		**********************************************************************/
		private AuthAppResult CheckRestructEventEffect(BdnEvent bdnEvent)
		{
			// Walks every effect of every object in the segment event and sorts fade-ins and
			// fade-outs into local lists. An exception while reading an object or effect
			// propagates to the catch in BdnEventRestructure.
			AuthAppResult result = new AuthAppResult(0);
			System.Collections.ArrayList fadeinEffectList = new ArrayList();
			System.Collections.ArrayList fadeoutEffectList = new ArrayList();

			//	Event内にあるGraphic数分LOOP
			for(int gpcnt=0 ; gpcnt<bdnEvent.NumberOfObjects ; gpcnt++)
			{
				//	グラフィックだったら
				if(bdnEvent.BdnType == "graphic")
				{
					BdnGraphic bdnGraphic	= bdnEvent.GetGraphic(gpcnt);
					//	Effect数分LOOP
					for(int grpefcnt=0 ; grpefcnt<bdnGraphic.NumberOfEffects ; grpefcnt++)
					{
						BdnEffect effect = bdnGraphic.GetEffect(grpefcnt);

						if(effect.Fade.FadeType == FadeType.FadeIn)
							fadeinEffectList.Add(effect);
						else if(effect.Fade.FadeType == FadeType.FadeOut)
							fadeoutEffectList.Add(effect);
					}
				}
				else
				{
					//	テキストだったら
					BdnText bdnText	= bdnEvent.GetText(gpcnt);
					//	Effect数分LOOP
					for(int txtefcnt=0 ; txtefcnt<bdnText.NumberOfEffects ; txtefcnt++)
					{
						BdnEffect effect = bdnText.GetEffect(txtefcnt);

						if(effect.Fade.FadeType == FadeType.FadeIn)
							fadeinEffectList.Add(effect);
						else if(effect.Fade.FadeType == FadeType.FadeOut)
							fadeoutEffectList.Add(effect);
					}
				
				}
			}

			return result;
		}
		#endregion		//	For ReConfigure



		#region BdnCommonBase system
		/*********************************************************************
		 * @fn		CopyBdnGraphicParam 
		 * @brief	GraphicBaseClassをコピーする
		 * @return	-
		 * @param	BdnGraphic訂正対象
		 * @param	BdnGraphic_BASE
		 * @remark
		**********************************************************************/
		private void CopyBdnGraphicParam(ref BdnGraphic copyBdnGraphic, BdnGraphic bdnOrgGraphic)
		{
			// Copies the graphic's fields and deep-copies each effect through CopyBdnEffectParam.
			// An exception stops the copying silently and leaves the target partly filled.
			try
			{
				copyBdnGraphic.AutoCrop = bdnOrgGraphic.AutoCrop;
				copyBdnGraphic.DTS = bdnOrgGraphic.DTS;
				copyBdnGraphic.PTS = bdnOrgGraphic.PTS;
				copyBdnGraphic.FileName = bdnOrgGraphic.FileName;
				copyBdnGraphic.SetFilePath(bdnOrgGraphic.FilePath);
				copyBdnGraphic.Forced = bdnOrgGraphic.Forced;
				copyBdnGraphic.Height = bdnOrgGraphic.Height;
				copyBdnGraphic.Width = bdnOrgGraphic.Width;
				copyBdnGraphic.PaletteID = bdnOrgGraphic.PaletteID;
				copyBdnGraphic.PosX = bdnOrgGraphic.PosX;
				copyBdnGraphic.PosY = bdnOrgGraphic.PosY;
				copyBdnGraphic.Type = bdnOrgGraphic.Type;
				copyBdnGraphic.AutoSize = bdnOrgGraphic.AutoSize;
				copyBdnGraphic.ImageOrgPosX = bdnOrgGraphic.ImageOrgPosX;
				copyBdnGraphic.ImageOrgPosY = bdnOrgGraphic.ImageOrgPosY;
				copyBdnGraphic.ImageOrgWidth = bdnOrgGraphic.ImageOrgWidth;
				copyBdnGraphic.ImageOrgHeight = bdnOrgGraphic.ImageOrgHeight;
				copyBdnGraphic.AutoSizeWidth = bdnOrgGraphic.AutoSizeWidth;
				copyBdnGraphic.AutoSizeHeight = bdnOrgGraphic.AutoSizeHeight;
				copyBdnGraphic.EffectClear();
				for(int i = 0;i<bdnOrgGraphic.NumberOfEffects;++i)
				{
					BdnEffect bdnOrgEffect = bdnOrgGraphic.GetEffect(i);
					BdnEffect copyBdnEffect= new BdnEffect();
					CopyBdnEffectParam(ref copyBdnEffect,bdnOrgEffect);
					copyBdnGraphic.AddEffect(copyBdnEffect);
				}
			}
			catch
			{
			}
		}

		/*********************************************************************
		 * @fn		CopyBdnTextParam 
		 * @brief	TextBaseClassをコピーする
		 * @return	-
		 * @param	BdnText訂正対象
		 * @param	BdnText_BASE
		 * @remark
		 *		    
		**********************************************************************/
		private void CopyBdnTextParam(ref BdnText copyBdnText, BdnText bdnOrgText)
		{
		    // Copies the region subtitle, the forced flag, the region style ID and clones of the
		    // effects; exceptions are swallowed as in the other copy helpers.
		    try
		    {
				copyBdnText.SetRegionSubtitle(bdnOrgText.GetRegionSubtitle());
				//	ここは、Textによって増える
				copyBdnText.Forced = bdnOrgText.Forced;
				//增加 For RegionStyle
				copyBdnText.RegionStyleID = bdnOrgText.RegionStyleID;
				copyBdnText.EffectClear();
				for(int i = 0;i<bdnOrgText.NumberOfEffects;++i)
				{
					BdnEffect bdnOrgEffect = bdnOrgText.GetEffect(i);
					BdnEffect copyBdnEffect= new BdnEffect();
					CopyBdnEffectParam(ref copyBdnEffect,bdnOrgEffect);
					copyBdnText.AddEffect(copyBdnEffect);
				}
		    }
		    catch
		    {
		    }
		}

		/*********************************************************************
		 * @fn		CopyBdnEffectParam 
		 * @brief	Effect系共通パラメータをコピーする
		 * @return	-
		 * @param	ref BdnEffect
		 * @param	BdnEffect
		 * @remark
		 *		    
		**********************************************************************/
		private void CopyBdnEffectParam(ref BdnEffect copyBdnEffect, BdnEffect bdnOrgEffect)
		{
		    // Field-by-field copy of the effect settings, including the Org values that
		    // GetBdnEffectInfo and GetEffect rely on; exceptions are swallowed.
		    try
		    {
                copyBdnEffect.Anchor=bdnOrgEffect.Anchor;
				copyBdnEffect.Duration=bdnOrgEffect.Duration;
				copyBdnEffect.Fade=bdnOrgEffect.Fade;
				copyBdnEffect.Color=bdnOrgEffect.Color;
				copyBdnEffect.Crop=bdnOrgEffect.Crop;
				copyBdnEffect.Position=bdnOrgEffect.Position;
				copyBdnEffect.OffsetStartTC=bdnOrgEffect.OffsetStartTC;
				copyBdnEffect.OffsetEndTC=bdnOrgEffect.OffsetEndTC;
				copyBdnEffect.Inclusive=bdnOrgEffect.Inclusive;
				copyBdnEffect.OrgEventInTc = bdnOrgEffect.OrgEventInTc;
				copyBdnEffect.OrgEventOutTc = bdnOrgEffect.OrgEventOutTc;
				//増加 For RegionStyle
				copyBdnEffect.Steps = bdnOrgEffect.Steps;
				copyBdnEffect.Type = bdnOrgEffect.Type;
				copyBdnEffect.OrgDuration = bdnOrgEffect.OrgDuration;
				copyBdnEffect.OrgOffsetStartTC =bdnOrgEffect.OrgOffsetStartTC;
				copyBdnEffect.OrgOffsetEndTC = bdnOrgEffect.OrgOffsetEndTC ;
			}
			catch
			{
			}
		}

		/*********************************************************************
		 * @fn		CopyBdnEventParam 
		 * @brief	EventBaseClassをコピーする
		 * @return	-
		 * @param	BdnEvent訂正対象
		 * @param	BdnEvent
		 * @remark
		 *		    
		**********************************************************************/
		private void CopyBdnEventParam(ref BdnEvent copyBdnEvent, BdnEvent bdnOrgEvent)
		{
		    // Copies event timing, XML times, the no-divide flag and window rectangles, then
		    // appends a clone of each source object chosen by BdnType. ContinueEventFalg is not
		    // among the copied fields.
		    try
		    {
				copyBdnEvent.BdnType = bdnOrgEvent.BdnType;
				copyBdnEvent.DTS = bdnOrgEvent.DTS;
				copyBdnEvent.Index = bdnOrgEvent.Index;
				copyBdnEvent.InTC = bdnOrgEvent.InTC;
				copyBdnEvent.OutTC = bdnOrgEvent.OutTC;
				copyBdnEvent.PTS_END = bdnOrgEvent.PTS_END;
				copyBdnEvent.InTC_XML = bdnOrgEvent.InTC_XML;
				copyBdnEvent.OutTC_XML = bdnOrgEvent.OutTC_XML;
				copyBdnEvent.NoDivideEventFalg = bdnOrgEvent.NoDivideEventFalg;

				//	実験コードによって追加
				if(bdnOrgEvent.WindowRect1 != null)
				{
					// A null rectangle on the source leaves the target's value as it was.
					copyBdnEvent.WindowRect1 = bdnOrgEvent.WindowRect1;
				}
				if(bdnOrgEvent.WindowRect2 != null)
				{
					copyBdnEvent.WindowRect2 = bdnOrgEvent.WindowRect2;
				}

				//	Graphic又はText(それぞれクローン作成)
				for(int i = 0; i< bdnOrgEvent.NumberOfObjects; ++i)
				{
					if(bdnOrgEvent.BdnType == "graphic")
					{
						BdnGraphic bdnOrgGraphic = bdnOrgEvent.GetGraphic(i);
						BdnGraphic copyBdnGraphic= new BdnGraphic();
						CopyBdnGraphicParam(ref copyBdnGraphic,bdnOrgGraphic);
						copyBdnEvent.AddGraphic(copyBdnGraphic);
					}
					else
					{
						BdnText bdnOrgText = bdnOrgEvent.GetText(i);
						BdnText copyBdnText= new BdnText();
						CopyBdnTextParam(ref copyBdnText,bdnOrgText);
						copyBdnEvent.AddText(copyBdnText);
					}
				}
			}
			catch
			{
			}
		}
		#endregion

		#region		//	Palette関連の欠損データを救済する

		/*********************************************************************
		 * @fn		UnitingPalettesAndChangeImageData 
		 * @brief	パレットを統合し、イメージのピクセルデータを書き換える
		 * @return	エラーコード
		 * @param	BdnEventクラス
		 * @remark
		**********************************************************************/
		public AuthAppResult UnitingPalettesAndChangeImageData(BdnEvent bdnEvent)
		{
			// Merges the palettes of an event's one or two graphics into bdnEvent.Palette and
			// rewrites each image's pixels to the merged entry numbers. Entries are numbered in
			// the order their pixels first appear, image by image, and each graphic's
			// IamgeEntryIDInfoList maps new number to original ID. Example: image 0 uses IDs 5,7,5
			// and image 1 uses 5,9, giving 5→0, 7→1, PaletteEntryOffset 2, then 5→2, 9→3. Any
			// exception returns -1200.
			AuthAppResult result = new AuthAppResult(0);

			try
			{
				// More than two objects, or no palette, ends with -1200 before anything changes.
				if(bdnEvent.NumberOfObjects > 2)
				{
					result.Code = (AuthAppResultCode)(-1200);
					return result;
				}
				if(bdnEvent.Palette == null)
				{
					result.Code = (AuthAppResultCode)(-1200);
					return result;
				}
				bdnEvent.Palette.Clear();
				bdnEvent.PaletteEntryOffset = 0;
				if(bdnEvent.NumberOfObjects == 2)
				{
					//	2つのImageが同じかどうか確認
					BdnGraphic gu1 = (BdnGraphic)(bdnEvent.ObjectList[0]);
					BdnGraphic gu2 = (BdnGraphic)(bdnEvent.ObjectList[1]);
					// Two graphics pointing at the same image (same path and ID) get separate
					// StillImage objects, since the loop below frees each graphic's image data
					// after copying its pixels.
					if(gu1.StillImage.FilePath == gu2.StillImage.FilePath && gu1.StillImage.ID == gu2.StillImage.ID)
					{
						//同じImageが来た場合
						//	新たにimageインスタンスを作る
						StillImage savStImage = null;
						string savePath = null;
						savePath = gu1.StillImage.FilePath;
						// A null new image from the factory ends with -1200.
						m_assetFactory.GetNewStillImage(ref savStImage , gu1.StillImage.CodingType,savePath);
						if(savStImage == null)
						{
							result.Code = (AuthAppResultCode)(-1200);
							return result;
						}

						//	入れ替え
						gu2.StillImage = savStImage;
					}
				}

				// Rewritten pixel buffers per image; they are assigned back only after every image
				// was processed.
				ArrayList eQdat = new ArrayList();
				for(int imgCnt = 0 ; imgCnt < bdnEvent.NumberOfObjects ; ++imgCnt)
				{
					//	working pallete
					SortedList palEntryTmp = new SortedList();
					// palChgList maps original entry ID to merged number for this image only;
					// palEntryTmp records the pixel index where each ID was first seen.
					Hashtable palChgList = new Hashtable();

					//	イメージ取得
					BdnGraphic bdnGraphic = bdnEvent.GetGraphic(imgCnt);

					//	PGS字幕に与えられているYUVをいったんキャッシュする
					BasePalette imgPalette = bdnGraphic.ImagePalette;

					//	PIXデータを取得する
					StillImage.PixelData imgPixelData = new StillImage.PixelData();
					//	コピる
					imgPixelData.width = bdnGraphic.PixelData.width;
					imgPixelData.height = bdnGraphic.PixelData.height;
					// Pixels are copied into a new buffer before FreeData releases the image's own
					// data.
					imgPixelData.data = new byte[bdnGraphic.PixelData.data.Length];
					for(int i= 0 ;i< bdnGraphic.PixelData.data.Length;++i)
					{
						imgPixelData.data[i]=bdnGraphic.PixelData.data[i];
					}
					//未パターン化のため、メモリ解放
					bdnGraphic.StillImage.FreeData();

					//Cur palEntry
					ushort palEntry = bdnEvent.PaletteEntryOffset;

					#region YUV Palette Entry ID :: Position Hold Loop
					// First pass: assigns merged numbers to IDs in the order they first appear in
					// the pixels.
					for(int pixCnt = 0 ; pixCnt < imgPixelData.data.Length ; ++pixCnt)
					{
						byte entryID = imgPixelData.data[pixCnt];

						//	すでにImageYUVPalette毎に次に置くエントリーのIDを抜いたかどうか
						//	むかしのPGS字幕は01-FFの構成なのでひょっとしたら重複するかもしれない
						if(!palChgList.ContainsKey(entryID))
						{
							bool foundFlg = false;
							//	EntryIDを抜く変数作成
							YUVPaletteEntry entryTmp = new YUVPaletteEntry();

							//イメージと紐付いているパレット上でループ
							foreach(YUVPaletteEntry imgYUVEntry in imgPalette.YUVPalette.entries)
							{
								//	ピクセルはイメージに向けて振られた(本来)エントリIDを抜いている
								if(imgYUVEntry.entry_id == entryID)
								{
									//完全一致しているかどうかのフラグ
									foundFlg = true;
									entryTmp = imgYUVEntry;
									break;
								}
							}
							// A pixel ID missing from the image's own palette ends with -1308, and
							// that ID is logged.
							if(!foundFlg)
							{
								//foreachで見つからなかったら
								result.Code = (AuthAppResultCode)(-1308);
								BdnError.ErrorOutput(result.Code,"Entry_id: "+entryID.ToString());
								return result;
							}

							#region YUVエントリー数や置くエントリIDが境界を超えているかどうかのチェック
							//	オフセットがイベント全体のエントリ数を超えていないかどうか確認
							if(palEntry > 255)
							{
								// Past 255 merged entries the choice from GetSelectPalette
								// decides. 0 or 1 takes that image's palette whole for the event,
								// gives every graphic an identity ID map and returns at once; 2
								// stops scanning this image once the merged palette holds 255
								// entries; any other value gives -1200.
								int selectFlg = 0;
								result = GetSelectPalette(ref selectFlg,bdnEvent.ObjectList);
								if(result.IsResultSuccess == false)
								{
									return result;
								}

								//	0か1
								//	(0枚目、1枚目のとき)
								if(selectFlg == 0 || selectFlg == 1)
								{
									//	パレットを一度クリア
									bdnEvent.Palette.Clear();

									//	Image全数LOOP
									for(int k=0;k<bdnEvent.ObjectList.Count;++k)
									{
										//	Imageエントリー数移し替え
										((BdnGraphic)bdnEvent.ObjectList[k]).IamgeEntryIDInfoList.Clear();
										for(int lp=0;
												lp<
												(((BdnGraphic)bdnEvent.ObjectList[selectFlg]).ImagePalette).YUVPalette.EntryCount;
												++lp)
										{
											((BdnGraphic)bdnEvent.ObjectList[k]).IamgeEntryIDInfoList.Add(lp,lp);
										}
									}

									//	字幕パレット移し替え
									for(int i=0;
											i<
											(((BdnGraphic)bdnEvent.ObjectList[selectFlg]).ImagePalette).YUVPalette.EntryCount;
											++i)
									{
										bdnEvent.Palette.Add(((BdnGraphic)bdnEvent.ObjectList[selectFlg]).
																ImagePalette.YUVPalette.entries[i]);
									}

									// The offset becomes the chosen palette's size; on this path
									// the buffers in eQdat are not assigned back to the graphics.
									bdnEvent.PaletteEntryOffset = bdnEvent.Palette.YUVPalette.EntryCount;
									return result;
								}

								//	2(EntryMaxのとき)
								if(selectFlg == 2)
								{
									//	替えるパレットのエントリサイズ確認
									if(bdnEvent.Palette.YUVPalette.EntryCount >= 255)
									{
										//	エントリーをこれ以上増やせなかったら走査を打ち切る
										break;
									}
								}
								else
								{
									//	その他
									result.Code = (AuthAppResultCode)(-1200);
									BdnError.ErrorOutput(result.Code);
									return result;
								}
							}
							#endregion

							//	フラグをつける
							bdnGraphic.IamgeEntryIDInfoList.Add((byte)palEntry,entryTmp.entry_id);
							//エントリIDを設定する。
							entryTmp.entry_id = (byte)palEntry;

							//	字幕にやるパレットを追加
							bdnEvent.Palette.Add(entryTmp);

							//このイメージと紐付いたパレット(1枚のImageでpalEntry数ループ)
							palChgList.Add(entryID, (byte)palEntry);

							//この図にの座標情報を抜く(まだパレットは組み込んでいない)
							palEntryTmp.Add(pixCnt,(byte)palEntry);

							// Next free merged number. After image 0, PaletteEntryOffset is set to
							// the number of distinct IDs it used, and image 1's numbering starts
							// there.
							palEntry++;
						}
					}
					#endregion

					//	EntryIDの座標
					if(imgCnt==0)
					{
						//	いったんパレットでのImage開始位置を記録
						bdnEvent.PaletteEntryOffset = (ushort)palEntryTmp.Count;
					}

					#region PGS processing ：： レンダリングして得た各ピクセル値をEntryテーブルの値に書き換える
					// Second pass: pixels whose ID has a mapping get the merged number; IDs left
					// unmapped by an early stop keep their original value.
					for(int pixCnt = 0 ; pixCnt < imgPixelData.data.Length ; ++pixCnt)
					{
						byte tmpImg = imgPixelData.data[pixCnt];
						//レンダリングして得た各ピクセル値をEntryテーブルの値に書き換える
						if(palChgList.ContainsKey(tmpImg))
						{
							imgPixelData.data[pixCnt] = (byte)palChgList[tmpImg];
						}
					}
					#endregion

					//	今回のImageの会
					eQdat.Add(imgPixelData);
				}

				#region PGS processing conpleted ::EntryIDの書き換えが完了したStillImage.PixelDataをGraphicに登録
				// Buffers are assigned to the graphics in the same order they were built.
				for(int imgCnt = 0 ; imgCnt < bdnEvent.NumberOfObjects ; ++imgCnt)
				{
					//	イメージ取得
					BdnGraphic bdnGraphic = bdnEvent.GetGraphic(imgCnt);
					//	書き換え済みのピクセルデータを設定
					bdnGraphic.PixelData =(StillImage.PixelData)eQdat[imgCnt];
				}
				#endregion
				return result;
			}
			catch
			{
				result.Code = (AuthAppResultCode)(-1200);
				return result;
			}
		}

		/*********************************************************************
		 * @fn		GetSelectPalette 
		 * @brief	パレット選択ダイアログを出す
		 * @return	エラーコード
		 * @param	ダイアログの結果
		 * @param	BdnEventクラス
		 * @remark
		**********************************************************************/
		private AuthAppResult GetSelectPalette(	ref int selectIndex,
												ArrayList srcImageList)
		{
			// Returns 0 or 1 for the first or second image's palette, or 2 for EntryMax. With no
			// stored choice it asks through a dialog that names the first two graphics' image
			// files; a stored choice skips the dialog. Cancel returns -1000, any exception returns
			// -1200, and the dialog is disposed in every case.
			AuthAppResult result = new AuthAppResult(0);

			UISelectUsePaletteDialog dialog = new UISelectUsePaletteDialog();
			try
			{
				//	どのパレットを使わせるかのダイアログを
				//	記述されている設定に手を加える前に一回しか出ないので,
				//	ここでとめるようになっている
				if(m_bdn.SelectPalette == SelectPalette.None)
				{
					// Both srcImageList[0] and srcImageList[1] are read, so fewer than two
					// graphics throws and ends in -1200.
					dialog.RadioButton1.Text = Path.GetFileName(((BdnGraphic)(srcImageList[0])).
																	StillImage.FilePath);
					dialog.RadioButton2.Text = Path.GetFileName(((BdnGraphic)(srcImageList[1])).
																	StillImage.FilePath);
					dialog.ToolTip1.SetToolTip(dialog.RadioButton1 ,dialog.RadioButton1.Text);
					dialog.ToolTip2.SetToolTip(dialog.RadioButton2 ,dialog.RadioButton2.Text);
				
					// Measured on a bitmap: the dialog's window is made on the thread that shows it.
					Graphics g = Graphics.FromImage(new Bitmap(1, 1));
					// Each label loses its last character until its measured width plus 25 pixels
					// fits the radio button's client width, for at most length−1 rounds, and gets
					// "..." when it was shortened. Example: a 40-character name is trimmed at most
					// 39 times.
					StringFormat stringFormat = new StringFormat();
					bool isOmitted = false;
					//表示部分の文字列を削っていく
					for( int i = dialog.RadioButton1.Text.Length , j = 1  ; j < i ; j++ )
					{
						SizeF size = g.MeasureString( dialog.RadioButton1.Text , 
														dialog.RadioButton1.Font , 1000 , stringFormat );
						if( size.Width + 25 < dialog.RadioButton1.ClientRectangle.Width )
						{
							break;
						}
						isOmitted = true;
						dialog.RadioButton1.Text = 
							dialog.RadioButton1.Text.Remove( dialog.RadioButton1.Text.Length - 1 , 1 );
					}
				
					//省略した場合には「...」をつける
					if( isOmitted )
					{
						dialog.RadioButton1.Text = dialog.RadioButton1.Text + "...";
					}
				
					isOmitted = false;
					//表示部分の文字列を削っていく
					for( int i = dialog.RadioButton2.Text.Length , j = 1  ; j < i ; j++ )
					{
						SizeF size = g.MeasureString( dialog.RadioButton2.Text , 
														dialog.RadioButton2.Font , 1000 , stringFormat );
						if( size.Width + 25 < dialog.RadioButton2.ClientRectangle.Width )
						{
							break;
						}
						isOmitted = true;
						dialog.RadioButton2.Text = 
							dialog.RadioButton2.Text.Remove( dialog.RadioButton2.Text.Length - 1 , 1 );
					}
				
					//省略した場合には「...」をつける
					if( isOmitted )
					{
						dialog.RadioButton2.Text = dialog.RadioButton2.Text + "...";
					}

					// Shown through ShowDialog, so an attached ShowModalDialog handler hosts it.
					DialogResult dRes = ShowDialog(dialog);
					if(dRes == DialogResult.Cancel)
					{
						//	キャンセルエラー
						result.Code = (AuthAppResultCode)(-1000);
						return result;
					}

					//	選ばれたものを
					if(dialog.RadioButton1.Checked == true)
						selectIndex = 0;
					else if(dialog.RadioButton2.Checked == true)
						selectIndex = 1;
					else if(dialog.RadioButton3.Checked == true)
						selectIndex = 2;

					//	チェックボックス使う場合
					if(dialog.CheckBox.Checked == true)
						//	複製元情報クラスを変更
						m_bdn.SelectPalette = (SelectPalette)selectIndex;

					}
				else
				{
					//	設定に有ればそれを使う
					if(m_bdn.SelectPalette == SelectPalette.Image1)
						selectIndex = 0;
					//	設定に有ればそれを使う
					else if( m_bdn.SelectPalette == SelectPalette.Image2)
						selectIndex = 1;
					//	設定に有ればそれを使う
					else if( m_bdn.SelectPalette == SelectPalette.EntryMax)
						selectIndex = 2;
				}
			// With no radio button checked, selectIndex keeps its incoming value. Ticking the
			// check box stores (SelectPalette)selectIndex in m_bdn, so later calls during this
			// import skip the dialog and take the stored value.
			result.Code = 0;
			return result;
			}
			catch
			{
				result.Code = (AuthAppResultCode)(-1200);
				return result;
			}
			finally
			{
				dialog.Dispose();
			}
		}

		/*********************************************************************
		 * @fn		GetEditStillImage 
		 * @brief	静止画のピクセルデータを編集する
		 * @return	エラーコード
		 * @param	BdnEventクラス
		 * @remark	For BDN再配置
		**********************************************************************/
		public AuthAppResult GetEditStillImage(BdnEvent bdnEvent)
		{
			// For each graphic whose image coding type is known, loads a copy of the pixels, frees
			// the image's data, and stores as its PixelData the raw pixels, an auto-cropped
			// version, or an auto-sized one (also cropped when AutoCrop is set). Auto-sizing also
			// replaces the graphic's ImagePalette with a new palette from m_assetFactory. A
			// failure returns at that graphic, leaving earlier graphics edited; exceptions give
			// -1200.
			AuthAppResult result = new AuthAppResult(0);
			try
			{
				//	Image編集開始地点
				for(int i = 0;i < bdnEvent.NumberOfObjects; ++i)
				{
					BdnGraphic bdnGraphic = bdnEvent.GetGraphic(i);

					#region	pattened不可能コーデックの場合の、ぴくせるコード書き換えを編集するかどうかのチェック
					// Graphics with CodingType.Unknown are left as they are.
					if(bdnGraphic.StillImage.CodingType != CodingType.Unknown)
					{
						// A nonzero status from GetImageData or FreeData ends with -1200.
						StillImage.PixelData qImgPixData = new StillImage.PixelData();
						//	PIXデータを取得
						if(bdnGraphic.StillImage.GetImageData(out qImgPixData,true) != 0)
						{
							result.Code = (AuthAppResultCode)(-1200);
							return result;
						}

						//	これは、GetImageDataによってメモリCloneを取得している
						if (bdnGraphic.StillImage.FreeData() != 0)
						{
							result.Code = (AuthAppResultCode)(-1200);
							return result;
						}

						#region Auto Crop 、Auto size処理

						StillImage.PixelData savPix = new StillImage.PixelData();
						int orgPosX = 0;
						int orgPosY = 0;

						//	解像度フィット手続き無し
						if(!bdnGraphic.AutoCrop && !bdnGraphic.AutoSize)
						{
							savPix = qImgPixData;
						}
						else if(bdnGraphic.AutoCrop && !bdnGraphic.AutoSize)
						{
							result = bdnGraphic.StillImage.GetAutoCropPixelData(
															qImgPixData,
															bdnGraphic.ImagePalette,
															ref savPix,	ref orgPosX,ref orgPosY);
						}
						else
						{
							// The color mode follows the BDN video height, nearest-neighbour
							// scaling copies existing pixel values instead of blending them, and
							// cropping is added when AutoCrop is set.
							IGPGPalette palette = null;

							//	手続き中の一時的な記憶装置インスタンスを生成して、上書き
							result = m_assetFactory.GetNewPaletteObject(ref palette);
							((BasePalette)palette).Clear();

							//	ビデオの走査線数からカラーモードを決定
							ColorMode mode = ColorCoefficient.GetColorModeByScanLine(
														(ushort)m_bdn.Description.Format.VideoHeight);

							//	アンチエイリアスの掛け方
							InterpolationMode imode	= InterpolationMode.NearestNeighbor;
							//	解像度フィットで余分なものを捨てるかどうか
							bool isCrop				= false;
							
							if(bdnGraphic.AutoCrop)
							{
								isCrop = true;
							}

							//	解像度フィット開始
							result = bdnGraphic.StillImage.GetAutoSizePixelDataAndPalette(
															mode,
															bdnGraphic.AutoSizeWidth,
															bdnGraphic.AutoSizeHeight,
															ref savPix,
															ref palette,
															ref orgPosX,ref orgPosY,
															imode,
															isCrop);
							// The palette returned by auto-sizing replaces the graphic's palette.
							bdnGraphic.ImagePalette = palette;
						}

						//	解像度フィットの結果が失敗だったら
						if(result.IsResultSuccess == false)
						{
							//	エラー通知以外何もしない
							return result;
						}

						//ピクセルデータの編集部分
						bdnGraphic.PixelData = savPix;

						savPix.data = null;
						#endregion
					}
					#endregion
				}
				return result;
			}
			catch
			{
				result.Code = (AuthAppResultCode)(-1200);
				return result;
			}
		}
		#endregion

		//進捗用クラス
		private class ProgressManage
		{
			//インスタンス格納用メンバ
			private BdnImport	m_parent					= null;

			//イベント総エンコードパケット数を格納するメンバ
			private uint		m_numberOfTotalTransaction	= 0;
			//着手済のパケット数を格納するメンバ
			private uint		m_numberOfDoneTransaction	= 0;
			//進捗率を格納するメンバ（100％＝100）
			private int			m_percentage				= 0;
			//ステータス文字列格納用メンバ
			private string		m_statusMsg					= null;


			public ProgressManage(BdnImport parent)
			{
				m_parent = parent;
			}

			/// <summary>
			/// Resets the counters and reports 0% with the status text through the parent's
			/// NoticeProgress.
			/// </summary>
			public void SetNumberOfTotalTransaction(string statusMsg , uint numberOfTotalTransaction)
			{
				m_statusMsg					= statusMsg;
				m_numberOfTotalTransaction	= numberOfTotalTransaction;
				m_numberOfDoneTransaction	= 0;
				m_percentage				= 0;
				m_parent.NoticeProgress(statusMsg , 0);
			}

			/// <summary>
			/// Counts one finished transaction, caps the count at the total, and reports only when
			/// the whole-number percentage changes. Example: a total of 3 reports 33, 66 and 100.
			/// </summary>
			public void AddProgress()
			{
				int percentage = 0;

				m_numberOfDoneTransaction++;
				// The cap keeps extra AddProgress calls at 100%.
				if( m_numberOfDoneTransaction > m_numberOfTotalTransaction)
					m_numberOfDoneTransaction = m_numberOfTotalTransaction;

				percentage = (int) ( (double)( (double)m_numberOfDoneTransaction / (double)m_numberOfTotalTransaction ) * 100 );

				if( percentage != m_percentage )
				{
					m_percentage = percentage;
					m_parent.NoticeProgress( m_statusMsg , m_percentage);
				}

			}

		}
	}
}
