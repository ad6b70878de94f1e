using System;
using System.Collections;
using QuareTor.Common.Error;

using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using QuareTor.Common.Interface;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnEvent の概要の説明です。
	/// </summary>
	public class BdnEvent
	{
		/// <summary>
		/// The type string is stored as given and is not checked in this class.
		/// </summary>
		private string m_bdnType;
		/// <summary>
		/// Set on an event that continues a divided event; the class only stores it.
		/// </summary>
		public bool ContinueEventFalg
		{
			get{return m_ContinueEventFalg;}
			set{m_ContinueEventFalg = value;}
		}

		/// <summary>
		/// Set on an event whose out curve must not be divided; the class only stores it.
		/// </summary>
		public bool NoDivideEventFalg
		{
			get{return m_NoDivideEventFalg;}
			set{m_NoDivideEventFalg = value;}
		}

		// 分割イベントの継続イベントフラグ
		private bool m_ContinueEventFalg = false;

		// アウトカーブを割らないイベントのフラグ
		private bool m_NoDivideEventFalg = false;

		/// <summary>
		/// BdnEvent クラスの新しいインスタンスを初期化します。
		/// </summary>
		public BdnEvent(string strBdnType)
		{
			m_bdnType = strBdnType;
		}

		/// <summary>
		/// BDNファイルタイプ
		/// </summary>
		public string BdnType
		{
			get 
			{
				return m_bdnType; 
			}
			set 
			{
				m_bdnType = value;
			}
		}


		// イベントインデックス
		private ushort  m_index = 0;
		/// <summary>
		/// イベントインデックス
		/// </summary>
		public ushort  Index
		{
			get 
			{
				return  m_index; 
			}
			set 
			{
				m_index = value;
			}
		}

		// DTS(Decode TimeStamp)
		private ulong m_DTS = 0;

		// DTSの保存先
		private ulong m_DTS_save= 0;

		/// <summary>
		/// DTS(Decode TimeStamp)
		/// </summary>
		public ulong DTS
		{
			get 
			{
				return  m_DTS; 
			}
			set 
			{
				m_DTS = value;
			}
		}

		// PTS_END (Presentation time stamp (end))
		private ulong m_PTS_END = 0;

		// PTS_ENDの保存先
		private ulong m_PTS_END_save = 0;

		/// <summary>
		/// PTS_END (Presentation time stamp (end))
		/// </summary>
		public ulong PTS_END
		{
			get 
			{
				return  m_PTS_END; 
			}
			set 
			{
				m_PTS_END = value;
			}
		}

		/// <summary>
		/// TC情報の保存
		/// </summary>
		public void SaveTC()
		{
			m_nOutTC_save = m_nOutTC;
			m_DTS_save = m_DTS;
			m_PTS_END_save = m_PTS_END;
		}

		/// <summary>
		/// TC情報の復帰
		/// </summary>
		public void RestoreTC()
		{
			m_nOutTC = m_nOutTC_save;
			m_DTS = m_DTS_save;
			m_PTS_END = m_PTS_END_save;
		}



		// イベントインタイム
		private ulong m_nInTC = 0;
		/// <summary>
		/// イベントインタイム
		/// </summary>
		public ulong  InTC
		{
			get 
			{
				return  m_nInTC; 
			}
			set 
			{
				m_nInTC = value;
			}
		}

		// イベントインタイム(XMLより)
		private ulong m_OrgInTC = 0;
		/// <summary>
		/// イベントインタイム(XMLより)
		/// </summary>
		public ulong  InTC_XML
		{
			get 
			{
				return  m_OrgInTC; 
			}
			set 
			{
				m_OrgInTC = value;
			}
		}
		// イベントアウトタイム(XMLより)
		private ulong m_OrgOutTC = 0;
		/// <summary>
		/// イベントアウトタイム(XMLより)
		/// </summary>
		public ulong  OutTC_XML
		{
			get 
			{
				return  m_OrgOutTC; 
			}
			set 
			{
				m_OrgOutTC = value;
			}
		}

		// イベントアウトタイム
		private ulong m_nOutTC = 0;
		// イベントアウトタイムの保存先
		private ulong m_nOutTC_save = 0;
		/// <summary>
		/// イベントアウトタイム
		/// </summary>
		public ulong  OutTC
		{
			get 
			{
				return  m_nOutTC; 
			}
			set 
			{
				m_nOutTC = value;
			}
		}
		// ウィンドウサイズ1
		private WindowRect m_WindowRect1 = null;
		/// <summary>
		/// ウィンドウサイズ1
		/// </summary>
		public WindowRect  WindowRect1
		{
			get 
			{
				return  m_WindowRect1; 
			}
			set 
			{
				m_WindowRect1 = value;
			}
		}
		// ウィンドウサイズ2
		private WindowRect m_WindowRect2 = null;
		/// <summary>
		/// ウィンドウサイズ2
		/// </summary>
		public WindowRect  WindowRect2
		{
			get 
			{
				return  m_WindowRect2; 
			}
			set 
			{
				m_WindowRect2 = value;
			}
		}

		// コンポジション ステート
		private EpochFlag m_compositionState = EpochFlag.EpochStart;
		/// <summary>
		/// コンポジション ステート
		/// </summary>
		public EpochFlag CompositionState
		{
			get 
			{
				return m_compositionState;
			}
			set 
			{
				m_compositionState = value;
			}
		}
		/// <summary>
		/// オブジェクト配列
		/// </summary>
		private ArrayList m_object = new ArrayList();

		/// <summary>
		/// オブジェクト数
		/// </summary>
		/// <value>The number of objects.</value>
		public int  NumberOfObjects
		{
			get 
			{
				// Counts graphics and texts together, because both go into the same list.
				return m_object.Count;;
			}
		}

		private  IGPGPalette m_palette = null;
		public  IGPGPalette Palette
		{
			get
			{
				return m_palette;
			}
			set
			{
				m_palette = value;
			}
		}

		/// <summary>
		/// The class only stores this offset and never applies it.
		/// </summary>
		private ushort m_paletteEntryOffset = 0;
		public ushort PaletteEntryOffset
		{
			get
			{
				return m_paletteEntryOffset;
			}
			set
			{
				m_paletteEntryOffset = value;
			}
		}

		/// <summary>
		/// オブジェクト情報
		/// (BDNフォーマットでは一つのイベントで2つのグラフィックを表示する場合を定義しているが、
		///  弊社では一つまで対応している。)
		/// </summary>
		public ArrayList ObjectList
		{
			get 
			{
				return m_object;
			}
			set 
			{
				m_object = value;
			}
		}

		/// <summary>
		/// イベント名
		/// </summary>
		/// <value>The name of the event.</value>
		public string EventName
		{
			// Throws if the list is empty or slot 0 holds a BdnText, because GetGraphic casts
			// without a type check.
			get 
			{
				return GetGraphic(0).FileName;
			}
		}

		/// <summary>
		/// オブジェクト情報取得
		/// </summary>
		/// <param name="idx">idx</param>
		/// <returns></returns>
		public BdnGraphic GetGraphic(int idx)
		{
			// Casting a BdnText here throws InvalidCastException. An index out of range throws
			// ArgumentOutOfRangeException.
			return (BdnGraphic)m_object[idx];
		}
                
		/// <summary>
		/// グラフィック情報の追加
		/// </summary>
		/// <param name="graphic">graphic</param>
		public AuthAppResult AddGraphic(BdnGraphic graphic)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// The list holds at most two objects. A third add reports an error and returns Fail,
			// and the list stays unchanged.
			if(m_object.Count == 2)
			{
                // オブジェクト数が 2 で且つ、非対応の場合はエラー
				BdnError.ErrorOutput(AuthAppResultCode.BdnUnSupportedElement, new string[]{});
				result.Code = AuthAppResultCode.Error;
			}
			else
			{
				m_object.Add(graphic);
			}
			return result;
		}

		/// <summary>
		/// テキスト情報取得
		/// </summary>
		/// <param name="idx">index</param>
		/// <returns></returns>
		public BdnText GetText(int idx)
		{
			return (BdnText)m_object[idx];
		}

		/// <summary>
		/// テキスト情報の追加
		/// </summary>
		/// <param name="text">text</param>
		public AuthAppResult AddText(BdnText text)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Uses the same two-object limit as AddGraphic and shares the list with it, so
			// graphics and texts count together.
			if(m_object.Count == 2)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnUserMuximumGraphicTextSTOver, new string[]{});
				result.Code = AuthAppResultCode.Error;
			}
			else
			{
				m_object.Add(text);
			}
			return result;
		}

		/// <summary>
		/// 同一画像か？
		/// </summary>
		/// <returns>true / false</returns>
		public bool IsSameGraphic()
		{
			// オブジェクト1、オブジェクト2の画像で判定させます（存在を）
			bool bRet = false;
			// Returns true only with exactly two objects whose file paths match exactly, case
			// included. Both objects must be BdnGraphic or the cast throws.
			if(m_object.Count == 2)
			{
				BdnGraphic obj0 = (BdnGraphic)m_object[0];
				BdnGraphic obj1 = (BdnGraphic)m_object[1];

				if(obj0.FilePath == obj1.FilePath)
				{
					bRet = true;
				}
			}
			return bRet;
		}

		/// <summary>
		/// オブジェクト情報のクリア
		/// </summary>
		public void ClearObject()
		{
			m_object.Clear();
		}

		/// <summary>
		/// 専用リソース破棄処理(イベント)
		/// Object配列に存在するBdnGraphicTextCommonの処理を行う。
		/// BdnGraphicTextCommonの専用リソース破棄関数 Freeを呼び出す。
		/// </summary>
		public void Free()
		{
			// Each object is freed before the list is dropped.
			for(int i=0; i<m_object.Count ; i++)
			{
				BdnGraphicTextCommon gtCommon = (BdnGraphicTextCommon)m_object[i];
				gtCommon.Free();
				gtCommon = null;
			}
			// After Free the list is null, so NumberOfObjects, Add and Get throw
			// NullReferenceException. Treat the event as unusable.
			m_object = null;
		}
	}
}
