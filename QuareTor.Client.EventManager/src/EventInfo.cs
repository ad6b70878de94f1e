using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.UI.Log;


namespace QuareTor.Client.EventManager
{
	/// <summary>
	/// このイベントで、影響を受けるオブジェクトの情報、それに対してどのようなイベントが発生したのかを保存する構造体
	/// </summary>
	public class EventInfo
	{
		#region protected member variable

		/// <summary>
		/// ビジネス情報に対して行われた変更の種類 
		/// </summary>
		protected EventType						m_evtType;

		/// <summary>
		/// このイベントが発生したアプリケーション
		/// </summary>
		protected AuthAppUIType					m_uiType;

		/// <summary>
		/// プロジェクトに対して変更を行ったオブジェクトの情報（ObjectInfo 型）のリスト
		/// </summary>
		protected ArrayList						m_objInfoList;

		/// <summary>
		/// 変更を行ったオブジェクトの Undo 時に戻すデータへのパス情報（array で、ArrayList を入れる）のリスト
		/// </summary>
		protected ArrayList						m_paramList;
		#endregion


		#region public property

		public EventType EventType
		{
			get
			{
				return	m_evtType;
			}
		}

		public AuthAppUIType UiType
		{
			get
			{
				return	m_uiType;
			}
		}

		public ArrayList ObjInfoList
		{
			get
			{
				return	m_objInfoList;
			}
		}

		public ArrayList ParamList
		{
			get
			{
				return	m_paramList;
			}
		}
		#endregion


		#region public constructor

		public EventInfo()
		{
			m_evtType	= EventType.Unknown;
			m_uiType	= AuthAppUIType.BC_UNKNOWN;
			m_objInfoList	= null;
			m_paramList	= null;
		}
		#endregion


		#region public method

		/// <summary>
		/// イベントの情報を設定する
		/// </summary>
		/// <param name="eventType">ビジネス情報に対して行われた変更の種類 </param>
		/// <param name="uiType">変更を加えたアプリケーション</param>
		/// <param name="objInfoList">プロジェクトに対して変更を加えたオブジェクトの情報（ObjectInfo 型）のリスト</param>
		/// <param name="paramList">変更を行ったオブジェクトの Undo 時に戻すデータへのパス情報（array で、ArrayList を入れる）のリスト</param>
		public void SetEventInfo(EventType eventType, AuthAppUIType uiType, ArrayList objInfoList, ArrayList paramList)
		{
			// Every object in the list is flagged as coming from undo/redo, so a null objInfoList
			// throws here before any field is assigned.
			foreach (ObjectInfo objInfo in objInfoList)
			{
				objInfo.IsUndoRedo	= true;
			}
			m_evtType				= eventType;
			m_uiType				= uiType;
			// The lists are stored by reference, not copied; the callers in OperateMng build fresh
			// lists so later caller edits do not leak in.
			m_objInfoList			= objInfoList;
			// May be null, and may be shorter than the object list; RestoreInfo treats a missing
			// entry at index j as no parameter for object j.
			m_paramList				= paramList;
		}
		#endregion
	}
}
