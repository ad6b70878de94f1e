/*
 * Holds one button object's data in memory: its id, numeric select value, auto action flag and
 * position, Int64 references to its upper, lower, left and right neighbours and to a navigation
 * command list, and three state info objects. Every scalar setter stores the value and raises a
 * matching flag. Callers read Is...Flg to tell a value that was set, even 0, from the untouched
 * default. The nested abstract ButtonStateInfo keeps a sound reference, an ordered list of object
 * data ids and a repeat flag for one state. Its three subclasses differ only in the flag queries
 * they override: NormalStateInfo always reports no sound reference, and ActivatedStateInfo always
 * reports no repeat flag.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// <para>ボタンオブジェクト(DbButton)クラスです</para>
	/// </summary>

	public class DbButton : DbAssetSubordinate
	{
		// Button Class Member Data 
		protected UInt16 m_buttonId;
		protected UInt16 m_buttonNumericSelectValue;
		protected byte m_autoActionFlag;
		protected UInt16 m_buttonHorizontalPos;
		protected UInt16 m_buttonVerticalPos;
		/// <summary>
		/// Neighbour links are stored as Int64 ids of other objects rather than object references.
		/// Each has its own flag, so a link of 0 that was set can be told apart from one never set.
		/// </summary>
		protected Int64  m_upperButtonIdRef;
		protected Int64  m_lowerButtonIdRef;
		protected Int64  m_leftButtonIdRef;
		protected Int64  m_rightButtonIdRef;
		/// <summary>
		/// The three state info fields have no flags. They stay null until their setters run, so a
		/// null check is the only way to tell whether a state was supplied.
		/// </summary>
		protected NormalStateInfo m_normalStateInfo;
		protected SelectedStateInfo m_selectedStateInfo;
		protected ActivatedStateInfo m_activatedStateInfo;
		protected Int64  m_naviCmdListIdRef;
		
		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_buttonIdFlg;
		protected bool m_buttonNumericSelectValueFlg;
		protected bool m_autoActionFlagFlg;
		protected bool m_buttonHorizontalPosFlg;
		protected bool m_buttonVerticalPosFlg;
		protected bool m_upperButtonIdRefFlg;
		protected bool m_lowerButtonIdRefFlg;
		protected bool m_leftButtonIdRefFlg;
		protected bool m_rightButtonIdRefFlg;
		protected bool m_naviCmdListIdRefFlg;

		#region メソッド

		/// <summary>
		/// Value fields keep the C# default of 0, so every getter returns 0 until its setter runs.
		/// Only the flags cleared here show whether that 0 was set on purpose.
		/// </summary>
		public DbButton() : base((byte)DbDataObjectType.BO)
		{
			m_buttonIdFlg = false;
			m_buttonNumericSelectValueFlg = false;
			m_autoActionFlagFlg = false;
			m_buttonHorizontalPosFlg = false;
			m_buttonVerticalPosFlg = false;
			m_upperButtonIdRefFlg = false;
			m_lowerButtonIdRefFlg = false;
			m_leftButtonIdRefFlg = false;
			m_rightButtonIdRefFlg = false;
			m_naviCmdListIdRefFlg = false;
		}
		
		// Setter
		public void SetButtonId(UInt16 buttonId)
		{
			// Each setter overwrites without checks and sets its flag. Calling it twice keeps the
			// last value, and the flag stays true.
			m_buttonId = buttonId;
			m_buttonIdFlg = true;
		}

		public void SetButtonNumericSelectValue(UInt16 buttonNumericSelectValue)
		{
			m_buttonNumericSelectValue = buttonNumericSelectValue;
			m_buttonNumericSelectValueFlg = true;
		}

		public void SetAutoActionFlag(byte autoActionFlag)
		{
			m_autoActionFlag = autoActionFlag;
			m_autoActionFlagFlg = true;
		}

		public void SetButtonHorizontalPos(UInt16 buttonHorizontalPos)
		{
			m_buttonHorizontalPos = buttonHorizontalPos;
			m_buttonHorizontalPosFlg = true;
		}

		public void SetButtonVerticalPos(UInt16 buttonVerticalPos)
		{
			m_buttonVerticalPos = buttonVerticalPos;
			m_buttonVerticalPosFlg = true;
		}

		public void SetUpperButtonIdRef(Int64 upperButtonIdRef)
		{
			m_upperButtonIdRef = upperButtonIdRef;
			m_upperButtonIdRefFlg = true;
		}

		public void SetLowerButtonIdRef(Int64 lowerButtonIdRef)
		{
			m_lowerButtonIdRef = lowerButtonIdRef;
			m_lowerButtonIdRefFlg = true;
		}

		public void SetLeftButtonIdRef(Int64 leftButtonIdRef)
		{
			m_leftButtonIdRef = leftButtonIdRef;
			m_leftButtonIdRefFlg = true;
		}

		public void SetRightButtonIdRef(Int64 rightButtonIdRef)
		{
			m_rightButtonIdRef = rightButtonIdRef;
			m_rightButtonIdRefFlg = true;
		}

		/// <summary>
		/// Stores the reference itself, so later changes made through the caller's object show up
		/// here. Passing null returns the field to its unset state.
		/// </summary>
		public void SetNormalStateInfo(NormalStateInfo normalStateInfo)
		{
			m_normalStateInfo = normalStateInfo;
		}

		public void SetSelectedStateInfo(SelectedStateInfo selectedStateInfo)
		{
			m_selectedStateInfo = selectedStateInfo;
		}

		public void SetActivatedStateInfo(ActivatedStateInfo activatedStateInfo)
		{
			m_activatedStateInfo = activatedStateInfo;
		}

		public void SetNaviCmdListIdRef(Int64 naviCmdListIdRef)
		{
			m_naviCmdListIdRef = naviCmdListIdRef;
			m_naviCmdListIdRefFlg = true;
		}

		// Getter
		public UInt16 GetButtonId()
		{
			return m_buttonId;
		}

		public UInt16 GetButtonNumericSelectValue()
		{
			return m_buttonNumericSelectValue;
		}

		public byte GetAutoActionFlag()
		{
			return m_autoActionFlag;
		}

		public UInt16 GetButtonHorizontalPos()
		{
			return m_buttonHorizontalPos;
		}

		public UInt16 GetButtonVerticalPos()
		{
			return m_buttonVerticalPos;
		}

		public Int64 GetUpperButtonIdRef()
		{
			return m_upperButtonIdRef;
		}

		public Int64 GetLowerButtonIdRef()
		{
			return m_lowerButtonIdRef;
		}

		public Int64 GetLeftButtonIdRef()
		{
			return m_leftButtonIdRef;
		}
	
		public Int64 GetRightButtonIdRef()
		{
			return m_rightButtonIdRef;
		}

		public NormalStateInfo GetNormalStateInfo()
		{
			return m_normalStateInfo;
		}

		public SelectedStateInfo GetSelectedStateInfo()
		{
			return m_selectedStateInfo;
		}

		public ActivatedStateInfo GetActivatedStateInfo()
		{
			return m_activatedStateInfo;
		}

		public Int64 GetNaviCmdListIdRef()
		{
			return m_naviCmdListIdRef;
		}

		// IsFlg
		public bool IsButtonIdFlg()
		{
			// No member of DbButton turns these flags back to false once a setter has raised them.
			return m_buttonIdFlg;
		}

		public bool IsButtonNumericSelectValueFlg()
		{
			return m_buttonNumericSelectValueFlg;
		}

		public bool IsAutoActionFlagFlg()
		{
			return m_autoActionFlagFlg;
		}

		public bool IsButtonHorizontalPosFlg()
		{
			return m_buttonHorizontalPosFlg;
		}

		public bool IsButtonVerticalPosFlg()
		{
			return m_buttonVerticalPosFlg;
		}

		public bool IsUpperButtonIdRefFlg()
		{
			return m_upperButtonIdRefFlg;
		}

		public bool IsLowerButtonIdRefFlg()
		{
			return m_lowerButtonIdRefFlg;
		}

		public bool IsLeftButtonIdRefFlg()
		{
			return m_leftButtonIdRefFlg;
		}

		public bool IsRightButtonIdRefFlg()
		{
			return m_rightButtonIdRefFlg;
		}

		public bool IsNaviCmdListIdRefFlg()
		{
			return m_naviCmdListIdRefFlg;
		}
		#endregion

		/// <summary>
		/// <para>ボタンオブジェクト(DbButton)の状態情報クラスです</para>
		/// </summary>
		public abstract class ButtonStateInfo
		{
			// State Information Class Member Data
			protected Int64 m_soundIdRef;
			/// <summary>
			/// Holds boxed Int64 ids in the order they were added, and duplicates are kept.
			/// </summary>
			protected ArrayList m_objectDataIdList;
			protected byte m_repeatFlag;
		
			/// <summary>
			/// フィールドフラグ
			/// </summary>
			protected bool m_soundIdRefFlg;
			protected bool m_repeatFlagFlg;

			#region メソッド

			public ButtonStateInfo ()
			{
				// The list starts empty rather than null, so GetObjectDataIdList can be iterated
				// before anything is added.
				m_objectDataIdList = new ArrayList();
				m_soundIdRefFlg = false;
				m_repeatFlagFlg = false;
			}
		
			// Setter
			public void SetSoundIdRef(Int64 soundIdRef)
			{
				m_soundIdRef = soundIdRef;
				m_soundIdRefFlg = true;
			}

			public void AddObjectDataIdList(Int64 objectDataId)
			{
				m_objectDataIdList.Add(objectDataId);
			}

			public void SetRepeatFlag(byte repeatFlag)
			{
				m_repeatFlag = repeatFlag;
				m_repeatFlagFlg = true;
			}

			// Getter
			public Int64 GetSoundIdRef()
			{
				return m_soundIdRef;
			}

			public ArrayList GetObjectDataIdList()
			{
				// Returns the live list, not a copy, so edits by the caller change this state.
				return m_objectDataIdList;
			}

			public byte GetRepeatFlag()
			{
				return m_repeatFlag;
			}
	
			//IF
			public virtual bool IsSoundIdRefFlg()
			{
				return m_soundIdRefFlg;
			}

			public virtual bool IsRepeatFlagFlg()
			{
				return m_repeatFlagFlg;
			}

			#endregion

			#region プロジェクション用メソッド

			/// <summary>
			/// <para>サウンドデータ参照ID属性 消去メソッドです</para>
			/// </summary>
			public void ClearSoundIdRef()
			{
				// Puts the sound reference back to its constructor state: value 0 and flag false.
				m_soundIdRef = 0;
				m_soundIdRefFlg = false;
			}

			/// <summary>
			/// <para>オブジェクトデータ群 管理領域 消去メソッドです</para>
			/// <para>削除されるIDによっては管理整合性が失われます</para>
			/// <para>整合性を維持したい場合は他のIDに置き換えてください</para>
			/// </summary>
			/// <param name="objectDataId">オブジェクトデータ参照ID</param>
			public void RemoveObjectDataIdList(Int64 objectDataId)
			{
				// Builds a fresh list holding every entry that differs from objectDataId, so all
				// matches are removed. For [5, 7, 5] and 5 the result is [7]. An id that is not
				// present leaves the contents unchanged.
				ArrayList newObjectDataIdList = new ArrayList();
				foreach(Int64 nowObjectDataId in m_objectDataIdList)
				{
					if(nowObjectDataId != objectDataId)
						newObjectDataIdList.Add(nowObjectDataId);
				}
				// Because the old list is cleared before it is replaced, any reference obtained
				// earlier from GetObjectDataIdList now sees an empty list instead of the old
				// contents.
				m_objectDataIdList.Clear();
				m_objectDataIdList = newObjectDataIdList;
			}
			#endregion
		}

		/// <summary>
		/// <para>ボタンオブジェクト(DbButton)の状態情報のnormalStateインフォメーションクラスです</para>
		/// </summary>
		public class NormalStateInfo : ButtonStateInfo
		{
			#region メソッド

			public NormalStateInfo() : base()
			{

			}

			//IF
			public override bool IsSoundIdRefFlg()
			{
				// Reports the sound reference as never set, even after SetSoundIdRef. The stored
				// value stays readable through GetSoundIdRef.
				return false;
			}

			public override bool IsRepeatFlagFlg()
			{
				return base.IsRepeatFlagFlg();
			}
			#endregion
		}

		/// <summary>
		/// <para>ボタンオブジェクト(DbButton)の状態情報のselectedStateインフォメーションクラスです</para>
		/// </summary>
		public class SelectedStateInfo : ButtonStateInfo
		{
			#region メソッド

			public SelectedStateInfo() : base()
			{

			}

			//IF
			public override bool IsSoundIdRefFlg()
			{
				// The selected state keeps both base flag answers unchanged.
				return base.IsSoundIdRefFlg();
			}

			public override bool IsRepeatFlagFlg()
			{
				return base.IsRepeatFlagFlg();
			}
			#endregion
		}

		/// <summary>
		/// <para>ボタンオブジェクト(DbButton)の状態情報のactivatedStateインフォメーションクラスです</para>
		/// </summary>
		public class ActivatedStateInfo : ButtonStateInfo
		{
			#region メソッド

			public ActivatedStateInfo() : base()
			{

			}

			//IF
			public override bool IsSoundIdRefFlg()
			{
				return base.IsSoundIdRefFlg();
			}

			public override bool IsRepeatFlagFlg()
			{
				// Reports the repeat flag as never set, even after SetRepeatFlag. GetRepeatFlag
				// still returns the stored byte.
				return false;
			}
			#endregion
		}
	}
}
