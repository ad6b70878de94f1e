using System;
using System.Drawing;
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// IGPage 클래스에 대한 요약 설명입니다.
    /// </summary>
	[Serializable]
	public class IGPage : DataAsset
	{
		/// <summary>
		/// IGPage 클래스의 인스턴스를 생성한다. 
		/// [03, B-322]
		/// </summary>
		/// <param name="lID">Asset ID</param>
		public IGPage(long lID, string strName) : base(lID, strName)
		{
            // Only a null name gets a generated one: ID 7 gives "Page#7". An empty string is kept
            // as given.
            if(strName == null)
            {
                this.Name = "Page#" + lID;
            }
			this.ObjectType = Common.ObjectType.IGPage;
		}
		/// <summary>
		/// Page의 ID. 하나의 IG내에서 unique한 값이어야 한다. Max=255
		/// </summary>
        public byte PageID
        {	
            get
            {
                return m_bPageID;
            }
            set
            {
                // Page IDs are limited to 0..254. 255 is rejected even though the byte could hold
                // it.
                if(value > 254)
                {
                    throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_254"), value));
                }
                m_bPageID = value;
            }
        }
        private byte m_bPageID = 0;
        /// <summary>
		/// Page의 버전번호. Page Animation자료가 Byte Array의 형태로 변경되면서 이전 Page와
		/// 동일한 PageID를 가지고 있더라도 Page Animation이 다른 이전 Page의 Animation은 업데이트가
		/// 되지 않는 문제를 처리하기 위한 FIELD이다. 이는 각Page의 Name이 임의로 사용자가 정의하기
		/// 때문에 발생한 문제로서 version number는 page animation이 새로 저장될 때마다 증가되어 기록
		/// 되고 PC 또는 BDP는 version number를 이용하여 Cache 되어 있는 page animation을 업데이트
		/// 하는사용된다. IG의 Page전체가 새로 저장되는 경우 version number는 초기화 된다.
		/// </summary>
        public byte PageVersionNumber
        {	
            get
            {
                return m_bPageVerNum;
            }
            set
            {
                m_bPageVerNum = value;
            }
        }
        private byte m_bPageVerNum = 0;
        /// <summary>
		/// Masking Table 정보
		/// </summary>
        public UOMaskTable UOMaskTable
        {	
            get
            {
                return m_bUOMask;
            }
            set
            {
                // Once a table is set it cannot be cleared back to null through this property,
                // although the field starts as null.
                if(value == null)
                {
                    throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("ThisValueMustNotBeNull"));
                }
                m_bUOMask = value;
            }
        }
        private UOMaskTable m_bUOMask = null;
        /// <summary>
		/// Page가 화면에 display될 때 재생될 Effect
		/// </summary>
        public EffectSequence InEffect
        {	
            get
            {
                return m_bInEffect;
            }
            set
            {
                // The field starts as null, but the setter never accepts null, so an effect once
                // assigned can only be replaced.
                if(value == null)
                {
                    throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                m_bInEffect = value;
            }
        }
        private EffectSequence m_bInEffect = null;
        /// <summary>
        /// Page가 화면에서 사라질때 display될 Effect
        /// </summary>
        public EffectSequence OutEffect
        {	
            get
            {
                return m_bOutEffect;
            }
            set
            {
                if(value == null)
                {
                    throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                m_bOutEffect = value;
            }
        }
        private EffectSequence m_bOutEffect = null;

        private byte m_palette_id_ref = 0;

        /// <summary>
        /// Page Animation의 FrameRate코드
        /// </summary>
		public byte AnimationFrameRateCode
		{	
			get
			{
				return m_bAnimationFrameRateCode;
			}
			set
			{
				m_bAnimationFrameRateCode = value;
			}
		}
        private byte m_bAnimationFrameRateCode = 0;
        /// <summary>
		/// Default Activated Button정보가 Button ID일때 Button을 가리킨다.
		/// 다른 경우에는 이 값은 사용되지 않기 때문에 이 값을 null이 될 수 있다.
		/// </summary>
        public Button SelectedButtonRef
        {	
            get
            {
                return m_sSelectedButtonRef;
            }
            set
            {
                // No check here. This is read only when the default state is ButtonID, and may
                // stay null otherwise.
                m_sSelectedButtonRef = value;
            }
        }
        private Button m_sSelectedButtonRef = null;
        /// <summary>
		/// Page가 화면에 처음 display될 때 Activated 상태인 Button이 없는 경우
		/// 어떤 Button을 먼저 Activated 상태로 만들 것인가를 나타내는 값
		/// </summary>
		public DefaultActivatedButtonState DefaultActivatedButtonState
		{	
			get
			{
				return m_DefaultActivatedButtonState;
			}
			set
			{
				m_DefaultActivatedButtonState = value;
			}
		}
        private DefaultActivatedButtonState m_DefaultActivatedButtonState = DefaultActivatedButtonState.NoButton;
		/// <summary>
        /// Default Activated Button 정보. activated 상태인 button들 중에서 어떤 button을 default
        /// 로 할 것인가를 나타낸다..
        /// </summary>
        public Button ActivatedButtonRef
        {	
            get
            {
                return m_sActivatedButtonRef;
            }
            set
            {
                // The setter refuses null. SetDefaultActivatedButton writes the field directly and
                // can store null.
                if(value == null)
                {
                    throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                m_sActivatedButtonRef = value;
            }
        }
        private Button m_sActivatedButtonRef = null;
        /// <summary>
		/// Page에서 사용하는 Palette의 참조이다.
		/// 만일 Page에서 사용하지 않는다면 null을 가진다.
		/// </summary>
        public IGPGPalette PaletteRef
        {	
            get
            {
                return m_bPaletteRef;
            }
            set
            {
                // Null means the page uses no palette. It is kept separately from PaletteIDRef,
                // which this setter does not update.
                m_bPaletteRef = value;
            }
        }
        private IGPGPalette m_bPaletteRef = null;
		/// <summary>
        /// Button Overlap Group들의 리스트
        /// </summary>
        public ArrayList ButtonOverlapGroup
        {	
            get
            {
                return m_bButtonOverlapGroup;
            }
            set
            {
				// The list is replaced by reference, so later changes by the caller's list show up
				// here. The 255 limit is not rechecked on assignment.
				if(value == null)
                {
                    throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                m_bButtonOverlapGroup = value;
            }
        }
        private ArrayList m_bButtonOverlapGroup = new ArrayList();

        #region named child
        /// <summary>
        /// named child의 검색. 대소문자를 구분한다.
        /// </summary>
        public ButtonOverlapGroup GetNamedButtonOverlapGroup(string strGroupName)
        {
            // The lookup is delegated to FindNamedChild. A match that is not a ButtonOverlapGroup
            // comes back as null because of the as cast.
            return FindNamedChild(m_bButtonOverlapGroup, strGroupName) as ButtonOverlapGroup;
        }
        #endregion

        public byte PaletteIDRef
        {
            get{return m_palette_id_ref;}
            set{m_palette_id_ref = value;}
        }

        public BackColorInfo BackColorInfo
        {	
            get
            {
                return m_BackColorInfo;
            }
            set
            {
                m_BackColorInfo = value;
            }
        }
        private BackColorInfo m_BackColorInfo = new BackColorInfo();
        #region PIP 블록 모음
        public Bitmap GetPageThumbnailImage(int nWidth, int nHeight)
        {
            return null;
        }

        #endregion

        #region ButtonOverlapGroup 컬렉션 관리
        public int GetBOGCount()
        {
            return m_bButtonOverlapGroup.Count;
        }
        public bool RemoveBOGByAssetID(long lID)
        {
            // Removal is by asset ID, not position. The bool result comes from SortByAsset.
            return SortByAsset.RemoveItemByAssetID(lID, m_bButtonOverlapGroup);
        }
        /// <summary>
		/// ButtonOverlapGroup를 생성하여 IGPage에 추가한다.
		/// </summary>
        /// <param name="lID">Asset ID</param>
        /// <param name="strName">Asset 이름</param>
		public bool CreateBOG(long lID, string strName)
		{
			// At most 255 groups per page. A page that already holds 255 rejects the new group
			// before it is constructed.
			if(m_bButtonOverlapGroup.Count >= 255)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_BOGIsMaximumNumver"), 255));
			}

			ButtonOverlapGroup sButtonOverlapGroup = new ButtonOverlapGroup(lID, strName);
			this.m_bButtonOverlapGroup.Add(sButtonOverlapGroup);
			return true;
		}
		/// <summary>
        /// 이 IGPage에 ButtonOverlapGroup를 추가한다.
		/// </summary>
		public bool AddBOG(ButtonOverlapGroup bog)
		{
			// A null group is refused before the count check.
			if(bog == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The 255-group limit is shared with CreateBOG and InsertBOG.
			if(m_bButtonOverlapGroup.Count >= 255)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_BOGIsMaximumNumver"), 255));
			}

			this.m_bButtonOverlapGroup.Add(bog);
			return true;
		}
		public bool InsertBOG(int nPos, ButtonOverlapGroup bog)
		{
			if(bog == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The position is validated before capacity. nPos equal to Count appends.
			if(nPos < 0 || nPos > m_bButtonOverlapGroup.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtonOverlapGroup.Count, nPos));
			}
			if(m_bButtonOverlapGroup.Count >= 255)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_BOGIsMaximumNumver"), 255));
			}

			this.m_bButtonOverlapGroup.Insert(nPos, bog);
			return true;
		}
		/// <summary>
        /// 지정한 인덱스의 ButtonOverlapGroup를 삭제한다.
		/// </summary>
		public bool RemoveBOG(int nPos)
		{
			// On an empty list every index is rejected, because the upper bound becomes -1.
			if(nPos < 0 || nPos > m_bButtonOverlapGroup.Count - 1)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtonOverlapGroup.Count - 1, nPos));
			}

			this.m_bButtonOverlapGroup.RemoveAt(nPos);
			return true;
		}
		/// <summary>
        /// 지정한 인덱스에서 nCount개의 ButtonOverlapGroup를 삭제한다.
		/// </summary>
		public bool RemoveBOGs(int nPos, int nCount)
		{
			// The same rule applies as for RemoveButtons. An empty list always throws, even when
			// nCount is 0.
			if(nPos < 0 || nPos > m_bButtonOverlapGroup.Count - 1 || nPos + nCount > m_bButtonOverlapGroup.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtonOverlapGroup.Count - 1, nPos));
			}

			this.m_bButtonOverlapGroup.RemoveRange(nPos, nCount);
			return true;
		}
		/// <summary>
        /// ButtonOverlapGroup 컬렉션을 초기화한다.
		/// </summary>
		public bool ClearBOGs()
		{
			// Empties the list in place. Holders of the same list reference see it empty too.
			this.m_bButtonOverlapGroup.Clear();
			return true;
		}
		#endregion
        #region DefaultActivatedButton 셋팅
		/// <summary>
		/// DefaultActivatedButtonState와 Button을 설정한다.
		/// </summary>
		public void SetDefaultActivatedButton(DefaultActivatedButtonState state, Button button)
		{
			// Only the ButtonID state needs a button. For other states null is accepted, because
			// this writes the field directly and skips the ActivatedButtonRef setter's null check.
			// SelectedButtonRef is left unchanged.
			if(state == DefaultActivatedButtonState.ButtonID && button == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_NotFoundButton"));
			}

			this.m_DefaultActivatedButtonState = state;
			this.m_sActivatedButtonRef = button;
		}

        #endregion

        #region PageInfoResolver for DB NCL
        /// <summary>
        /// Page의 버전번호. Page Animation자료가 Byte Array의 형태로 변경되면서 이전 Page와
        /// 동일한 PageID를 가지고 있더라도 Page Animation이 다른 이전 Page의 Animation은 업데이트가
        /// 되지 않는 문제를 처리하기 위한 FIELD이다. 이는 각Page의 Name이 임의로 사용자가 정의하기
        /// 때문에 발생한 문제로서 version number는 page animation이 새로 저장될 때마다 증가되어 기록
        /// 되고 PC 또는 BDP는 version number를 이용하여 Cache 되어 있는 page animation을 업데이트
        /// 하는사용된다. IG의 Page전체가 새로 저장되는 경우 version number는 초기화 된다.
        /// </summary>
        public byte PageVersionNumberDB
        {	
            get
            {
                // This shares its backing field with PageVersionNumber, so writing either property
                // changes both.
                return m_bPageVerNum;
            }
            set
            {
                m_bPageVerNum = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// ButtonOverlapGroup 클래스에 대한 요약 설명입니다.
    /// </summary>
	[Serializable]
	public class ButtonOverlapGroup : DataAsset
	{
		/// <summary>
		/// ButtonOverlapGroup 클래스의 인스턴스를 생성한다.
		/// </summary>
        /// <param name="lID">Asset ID</param>
        /// <param name="strName">Asset 이름</param>
		public ButtonOverlapGroup(long lID, string strName) : base(lID, strName)
		{
            // A null name becomes "BOG#" plus the ID; for example, 12 gives "BOG#12".
            if(strName == null)
            {
                this.Name = "BOG#" + lID;
            }
			this.ObjectType = Common.ObjectType.IGButtonOverlapGroup;
		}

		/// <summary>
		/// 이 오버랩 그룹을 기준으로한 default 버튼.
		/// 버튼은 최대 32개까지 겹쳐질 수 있으므로 꼭 그럴 필요는 없지만
		/// 이 Group으로 인해서 최소한 1개의 버튼이 Selected 상태가 된다.
		/// 만일 page의 default selected 버튼이 이 그룹내의 버튼으로 지정됬을 경우
		/// 그 버튼이 이 필드값으로 지정된 버튼으로부터 2 Layer이상 겹쳐지고
		/// 이전 버튼이 Normal 상태로 돌아간다.
		/// </summary>
		public Button DefaultValidButtonRef
		{	
			get
			{
				return m_sDefaultValidButtonRef;
			}
			set
			{
                // Null means no default button. Otherwise the ID must be in 0..8159 or be 0xFFFF.
                // The Button.ButtonID setter itself stops at 8159.
                if( value != null && value.ButtonID > 8159 && value.ButtonID != 0xFFFF)
                {
                    throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_ButtonID"), value.ButtonID));
                }
				m_sDefaultValidButtonRef = value;
			}
		}
        private Button m_sDefaultValidButtonRef = null;
		/// <summary>
        /// Button들의 리스트
        /// </summary>
		public ArrayList Buttons
		{	
			get
			{
				return m_bButtons;
			}
			set
			{
				// The list is replaced by reference, and the 32-button limit is not checked on
				// assignment.
				if(value == null)
				{
					throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
				}
				m_bButtons = value;
			}
		}
        private ArrayList m_bButtons = new ArrayList();

        #region named child
        /// <summary>
        /// named child의 검색. 대소문자를 구분한다.
        /// </summary>
        public Button GetNamedButton(string strButtonName)
        {
            // A match that is not a Button comes back as null because of the as cast.
            return FindNamedChild(m_bButtons, strButtonName) as Button;
        }
        #endregion

		/// <summary>
		/// button의 개수. Max = 32
		/// </summary>
		public byte NumberOfButtons
		{	
			get
			{
				// The add and insert methods keep the count at 32 or below, so the cast to byte
				// holds for lists built through them. A list assigned through Buttons is not
				// checked.
				return (byte)(m_bButtons.Count);
			}
		}
		public int GetButtonCount()
		{
			return m_bButtons.Count;
		}
		public bool RemoveButtonByAssetID(long lID)
		{
			// Removal is by asset ID, not position.
			return SortByAsset.RemoveItemByAssetID(lID, m_bButtons);
		}	
		public bool AddButton(Button button)
		{
			if(button == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// A full group is 32 buttons. The check is == because the add paths never let the
			// count go past 32.
			if(m_bButtons.Count == 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}

			this.m_bButtons.Add(button);
			return true;
		}
		public bool AddButtons(Button[] buttons)
		{
			if(buttons == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The whole batch is refused if it would make the total exceed 32; for example, 30
			// existing plus 3 new fails and nothing is added.
			if(buttons.Length + m_bButtons.Count > 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}

			this.m_bButtons.AddRange(buttons);
			return true;
		}
		public bool AddButtons(ArrayList arybuttons)
		{
			if(arybuttons == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if(arybuttons.Count + m_bButtons.Count > 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}

			// Items are copied one by one in order. They are not type-checked as Button.
			for(int i = 0; i < arybuttons.Count; ++i)
			{
				this.m_bButtons.Add(arybuttons[i]);
			}
			return true;
		}
		public bool InsertButton(int nPos, Button button)
		{
			if(button == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// Capacity is checked before the position, so a full group reports the count error
			// even when nPos is also out of range.
			if(m_bButtons.Count == 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}
			// nPos equal to Count is allowed and appends at the end.
			if(nPos < 0 || nPos > m_bButtons.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtons.Count, nPos));
			}

			this.m_bButtons.Insert(nPos, button);
			return true;
		}
		public bool InsertButtons(int nPos, Button[] buttons)
		{
			if(buttons == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The batch is refused whole if the total would pass 32. Then the position is checked,
			// and nPos equal to Count appends.
			if(buttons.Length + m_bButtons.Count > 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}
			if(nPos < 0 || nPos > m_bButtons.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtons.Count, nPos));
			}

			this.m_bButtons.InsertRange(nPos, buttons);
			return true;
		}
		public bool InsertButtons(int nPos, ArrayList arybuttons)
		{
			if(arybuttons == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_MustNotBeNullData"));
			}
			// The check runs on the combined count before any item is inserted, so a refused call
			// leaves the list unchanged.
			if(arybuttons.Count + m_bButtons.Count > 32)
			{
				throw new MaxOverException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OverMax_Lessthan32"), new object[0]));
			}
			if(nPos < 0 || nPos > m_bButtons.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtons.Count, nPos));
			}

			// Inserting at nPos + i keeps the incoming order. For example, [a, b] inserted at 2
			// lands at indexes 2 and 3.
			for(int i = 0; i < arybuttons.Count; ++i)
			{
				this.m_bButtons.Insert(nPos + i, arybuttons[i]);
			}
			return true;
		}
		public bool RemoveButton(int nPos)
		{
			// On an empty list the upper bound is -1, so every index is rejected.
			if (nPos < 0 || nPos > m_bButtons.Count - 1)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtons.Count - 1, nPos));
			}

			this.m_bButtons.RemoveAt(nPos);
			return true;
		}
		public bool RemoveButtons(int nPos, int nCount)
		{
			// The start index must point at an existing item, and the range must end by Count. A
			// negative nCount passes this check, and the list's RemoveRange then throws.
			if(nPos < 0 || nPos > m_bButtons.Count - 1 || nPos + nCount > m_bButtons.Count)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bButtons.Count - 1, nPos));
			}

			this.m_bButtons.RemoveRange(nPos, nCount);
			return true;
		}
		public bool ClearButtons()
		{
			// Empties the list in place. DefaultValidButtonRef is not cleared and may still name a
			// removed button.
			this.m_bButtons.Clear();
			return true;
		}
    }
   /// <summary>
    /// Button 클래스에 대한 요약 설명입니다.
    /// </summary>
	[Serializable]
	public class Button : DataAsset
	{
        public enum ButtonState
        {
            /// <summary>
            /// None precedes Normal, so the default value of this enum is None.
            /// </summary>
            None,
            Normal,
            Selected, 
            Activated
        };
       /// <summary>
		/// Button 클래스의 인스턴스를 생성한다.
		/// </summary>
        /// <param name="lID">Asset ID</param>
        /// <param name="strName">Asset 이름</param>
		public Button(long lID, string strName) : base(lID, strName)
		{
            // A null name becomes "Button#" plus the ID.
            if(strName == null)
            {
                this.Name = "Button#" + lID;
            }
			this.ObjectType = Common.ObjectType.IGButton;
			// Every new button starts with all four neighbours pointing at itself, so pressing any
			// direction key keeps it selected until real neighbours are set. The field initializer
			// has already run, so the struct exists before these assignments.
			m_bNeigborInfo.LeftButtonRef = this;
			m_bNeigborInfo.RightButtonRef = this;
			m_bNeigborInfo.UpperButtonRef = this;
			m_bNeigborInfo.LowerButtonRef = this;
		}

		/// <summary>
		/// Button ID. IG내에서 Max=8,159
		/// </summary>
        public ushort ButtonID
        {	
            get
            {
                return m_ButtonID;
            }
            set
            {
                // Button IDs are limited to 0..8159 within an IG. There is no 0xFFFF escape here.
                if(value > 8159)
                {
                    throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_8159"), value));
                }
                m_ButtonID = value;
            }
        }
        private ushort m_ButtonID = 0;
    
       /// <summary>
		/// Select 리모컨 키에 대한 버튼의 NUMERIC VALUE
		/// </summary>
        public ushort ButtonNumericSelectValue
        {	
            get
            {
                return m_ButtonNumericSelectValue;
            }
            set
            {
                // The numeric select value is 0..9999, or 0xFFFF as the only value above that
                // range.
                if (value > 9999 && value != 0xFFFF)
                {
                    throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_0_9999or0xFFFF"), value));
                }
                m_ButtonNumericSelectValue = value;
            }
        }


 
        private ushort m_ButtonNumericSelectValue = 0;
		/// <summary>
        /// Button이 Selected 상태일 때 (0:Non Automatically, 1:Automatically)
		/// Selected 상태의 타입
		/// 0 : 사용자가 키 입력을 하지 않으면 계속 Selected 상태를 유지하는 버튼
		/// 1 : 버튼의 반응시간 값에 따라 Selected 상태를 유지하는 버튼
		/// </summary>
		public AutoActionFlagType AutoActionFlag
		{	
			get
			{
				return m_bAutoActionFlagType;
			}
			set
			{
				m_bAutoActionFlagType = value;
			}
		}

        private AutoActionFlagType m_bAutoActionFlagType = AutoActionFlagType.NonAutomatically;
		/// <summary>
        /// Button을 선택하여 사용할 때 수행할 Navigation Command . NavigationCommand.Length
		/// = 0 이면 Navigation Command를 생략한다.
		/// </summary>
        public NaviCmdList NaviCmdList
        {	
            get
            {
                return m_bNaviCmdList;
            }
            set
            {
				this.m_bNaviCmdList = value;
				// Null is stored as is. A non-null list is stamped as belonging to a button
				// object, so the same list handed in from elsewhere is changed in place.
				if(value != null)
				{
					this.m_bNaviCmdList.MovieOrButton = MovieOrButton.ButtonObject;
				}

            }
        }
        private NaviCmdList m_bNaviCmdList = null;

		/// <summary>
		/// Button의 Position 정보를 설정한다.
		/// </summary>
		/// <param name="bButtonPosition">Button Position 정보</param>
		/// <param name="sVideoWidth">현재 설정된 비디오 폭</param>
		/// <param name="sVideoHeight">현재 설정된 비디오 높이</param>
		public void SetButtonPosition(ButtonPositionStruct bButtonPosition, ushort sVideoWidth, ushort sVideoHeight)
		{
			// The accepted range is 0 to size minus 1 on each axis; for a 1920x1080 video, X runs
			// 0..1919 and Y 0..1079. The subtraction is done in int, so a width or height of 0
			// rejects every position instead of wrapping round.
			if(bButtonPosition.HorizontalPosition < 0 || 
				bButtonPosition.HorizontalPosition > sVideoWidth - 1 ||
				bButtonPosition.VerticalPosition < 0 ||
				bButtonPosition.VerticalPosition > sVideoHeight - 1)
			{
				throw new OutOfRangeException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_VideoWidth_Height"), new object[0]));
			}
			m_bButtonPosition = bButtonPosition;
		}

        public ButtonPositionStruct GetButtonPosition()
        {
            return m_bButtonPosition;
        }

        /// <summary>
		/// Button의 Neiborheud 정보를 설정한다
		/// </summary>
		/// <param name="bNeigborInfo">Button Neigborheoud 정보</param>
		public void SetNeigborInfo(NeigborInfoStruct bNeigborInfo)
		{
			// The struct is copied first, and only the copy is checked and stored.
			NeigborInfoStruct neighborInfo = bNeigborInfo;
			if(neighborInfo.LeftButtonRef == null ||
				neighborInfo.RightButtonRef == null ||
				neighborInfo.UpperButtonRef == null ||
				neighborInfo.LowerButtonRef == null)
			{
				throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_AllOfMembersOfBNeiborInfoMustNotBeNull"));
			}
			// Each neighbour must carry an ID within 0..8159. 0xFFFF is not accepted here, unlike
			// DefaultValidButtonRef.
			if(neighborInfo.LeftButtonRef.ButtonID > 8159 ||
				neighborInfo.RightButtonRef.ButtonID > 8159 ||
				neighborInfo.LowerButtonRef.ButtonID > 8159 ||
				neighborInfo.UpperButtonRef.ButtonID > 8159)
			{
				throw new OutOfRangeException(QuareTor.Resource.MessageResourceAccessor.GetMessage("OutOfRange_BNeigborInfoLessThan0x1FDF"));
			}

			m_bNeigborInfo = neighborInfo;
		}

        /// <summary>
        /// 검사 없이 Neigborheoud 정보를 설정한다.
        /// </summary>
        /// <param name="bNeigborInfo">Button Neigborheoud 정보</param>
        public void SetNeigborInfoWorkData(NeigborInfoStruct bNeigborInfo)
        {
            // Stores the neighbours with no null or ID check, so a half-built link set can be held
            // while editing. Only SetNeigborInfo enforces the rules.
            m_bNeigborInfo = bNeigborInfo;
        }

        /// <summary>
        /// GetNeigborInfo
        /// </summary>
        public NeigborInfoStruct GetNeigborInfo()
        {
            return m_bNeigborInfo;
        }
		/// <summary>
        /// Neigborheoud 버튼 정보
        /// </summary>
		public NeigborInfoStruct NeigborInfoDB
		{	
			get
			{
				return m_bNeigborInfo;
			}
			set
			{
				// Like SetNeigborInfoWorkData, this bypasses the checks in SetNeigborInfo.
				m_bNeigborInfo = value;
			}
		}
        private ButtonPositionStruct m_bButtonPosition = new ButtonPositionStruct();
        public NormalStateInfoStruct NormalStateInfoDB
        {	
            get
            {
                return m_bNormalStateInfo;
            }
            set
            {
                // These DB setters store state info without the ObjectRef null check that the
                // Set*StateInfo methods apply.
                m_bNormalStateInfo = value;
            }
        }
        public SelectedStateInfoStruct SelectedStateInfoDB
        {	
            get
            {
                return m_bSelectedStateInfo;
            }
            set
            {
                m_bSelectedStateInfo = value;
            }
        }
        public ActivatedStateInfoStruct ActivatedStateInfoDB
        {	
            get
            {
                return m_bActivatedStateInfo;
            }
            set
            {
                m_bActivatedStateInfo = value;
            }
        }
		public ButtonPositionStruct ButtonPositionDB
        {	
            get
            {
                return m_bButtonPosition;
            }
            set
            {
                m_bButtonPosition = value;
            }
        }	
		/// <summary>
		/// Normal 상태의 Button Information을 반환한다.
		/// </summary>
		public NormalStateInfoStruct GetNormalStateInfo()
		{
			return m_bNormalStateInfo;
		}
		/// <summary>
		/// Normal 버튼의 정보를 설정한다.
		/// </summary>
		/// <param name="bNormalStateInfo">Button Normal 상태 정보</param>
		public void SetNormalStateInfo(NormalStateInfoStruct bNormalStateInfo)
		{
			NormalStateInfoStruct info = bNormalStateInfo;
			// A Normal-state visual must reference an object. A null ObjectRef is rejected, and
			// the stored info is left unchanged.
			if(info.ObjectRef == null)
			{
				throw new InvalidDataException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_ClickSoundorMustNotBeNull"), "ObjectRef"));
			}
			m_bNormalStateInfo = bNormalStateInfo;
		}

		/// <summary>
		/// Selected 상태의 버튼 정보를 반환한다.
		/// </summary>
		public SelectedStateInfoStruct GetSelectedStateInfo()
		{
			return m_bSelectedStateInfo;
		}
		/// <summary>
		/// Selected 버튼에 대한 정보를 설정한다.
		/// </summary>
		/// <param name="bSelectedStateInfo">Button Selected 상태 값</param>
		public void SetSelectedStateInfo(SelectedStateInfoStruct bSelectedStateInfo)
		{
			SelectedStateInfoStruct selectedstateinfo = bSelectedStateInfo;
			// Same rule for the Selected state: a null ObjectRef is rejected.
			if(selectedstateinfo.ObjectRef == null)
			{
				throw new InvalidDataException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_NotBeNull_Info"), "ObjectRef"));
			}
			m_bSelectedStateInfo = bSelectedStateInfo;
		}
		/// <summary>
		/// Activated 상태의 버튼에 대한 정보를 반환한다.
		/// </summary>
		public ActivatedStateInfoStruct GetActivatedStateInfo()
		{
			return m_bActivatedStateInfo;
		}
		/// <summary>
		/// Activated 버튼에 대한 정보를 설정한다.
		/// </summary>
		/// <param name="bActivatedStateInfo">Button Activated 상태 정보</param>
		public void SetActivatedStateInfo(ActivatedStateInfoStruct bActivatedStateInfo)
		{
			ActivatedStateInfoStruct activatedstateinfo = bActivatedStateInfo;
			// Same rule for the Activated state: a null ObjectRef is rejected.
			if(activatedstateinfo.ObjectRef == null)
			{
				throw new InvalidDataException(string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("InvalidData_NotBeNull_Info"), "ObjectRef"));
			}
			m_bActivatedStateInfo = bActivatedStateInfo;
		}

        private NormalStateInfoStruct m_bNormalStateInfo = new NormalStateInfoStruct();
        private SelectedStateInfoStruct m_bSelectedStateInfo = new SelectedStateInfoStruct();
        private ActivatedStateInfoStruct m_bActivatedStateInfo = new ActivatedStateInfoStruct();
        private NeigborInfoStruct m_bNeigborInfo = new NeigborInfoStruct();
	}
}
