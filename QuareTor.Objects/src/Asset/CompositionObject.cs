using System;
using System.Xml.Serialization;
using System.Drawing;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// IGPGAsset에서 사용하는 CompositionObject Class.
	/// </summary>
	[Serializable]
	public class CompositionObject : GraphAsset.DataAsset
	{
		/// <summary>
		/// 참조되는 Object(Still Image Asset)
		/// </summary>
		protected StillImage m_bObjectRef					= null;
		
		/// <summary>
		/// Window 참조
		/// </summary>
		private Window			m_bWindowRef				= null;
		
		/// <summary>
		/// Cropping여부
		/// </summary>
		private bool			m_bObjectCropping			= false;
		
		/// <summary>
		/// Composition 좌표
		/// </summary>
		private CompositionPosition	m_bCompositionPosition	= new CompositionPosition();

		/// <summary>
		/// Cropping 좌표
		/// </summary>
		private ACroppingRect			m_bACroppingRect = new ACroppingRect();
        
		/// <summary>
		/// DB에서 CompositionObject를 을 찾기 위해 같은 Name이 아니라 ObjectID를 DB에 Write할 때 사용한다.
		/// </summary>
		private ushort			m_object_id_ref				= 0;

		/// <summary>
		/// Forced On Flag
		/// </summary>
		private bool			m_forced_on_flag			= false;

		/// <summary>
		/// IGPGCompositionObject을 초기화함.
		/// </summary>
		/// <param name="lID">장치 ID. 장치의 고유한 식별자.</param>
		/// <param name="strName">장치 이름</param>
		public CompositionObject(long lID, String strName) : base(lID, strName)
		{
			ObjectType = ObjectType.IGPGCompositionObject;

			// A zero-size cropping rectangle stands for "no cropping set yet".
			m_bACroppingRect.HorizontalPosition = 0;
			m_bACroppingRect.VerticalPosition = 0;
			m_bACroppingRect.Width = 0;
			m_bACroppingRect.Height = 0;
		}

		/// <summary>
		/// Object정보를 가진 Still Image Asset.		
		/// </summary>
		public virtual StillImage ObjectRef
		{
			get { return m_bObjectRef; }
			set	{ m_bObjectRef = value;	}
		}

		/// <summary>
		/// Window정보를 가진 Window Asset.		
		/// </summary>
		public Window WindowRef
		{
			get { return m_bWindowRef; }
			set	{ m_bWindowRef = value;	}
		}
		
		/// <summary>
		/// m_bObjectCropping값을 true로 했을 때, CroppingRect를 Still Image의 크기로 초기화 시킨다.
		/// </summary>
		public bool ObjectCroppingFlag
		{
			get
			{
				return m_bObjectCropping;
			}
			set
			{
				// The rectangle is reset to the full image only when cropping is turned on from
				// off with an image assigned.
				if ( m_bObjectRef != null && !m_bObjectCropping)
				{
					if (value)
					{
						//Cropping 범위를 Object자체로 한다.
						m_bACroppingRect.HorizontalPosition = 0;
						m_bACroppingRect.VerticalPosition = 0;
						// The image's Width and Height are truncated to ushort.
						m_bACroppingRect.Width = (ushort)m_bObjectRef.Width;
						m_bACroppingRect.Height = (ushort)m_bObjectRef.Height;
					}
				}
				m_bObjectCropping = value;
			}
		}
		
		/// <summary>
		/// CompositionPosition을 설정.
		/// </summary>
		public CompositionPosition CompositionPosition
		{
			get { return m_bCompositionPosition; }
			set
			{
				// A window is required because the position is checked against it.
				if (m_bWindowRef == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_WindowRefMustNotBeNullData"));
				}
				
				if (IGPGCheck.CheckCompositionObjectPixelsInsideWindow(value,
					m_bObjectCropping, m_bObjectRef, m_bWindowRef, m_bACroppingRect))
				{
					m_bCompositionPosition = value;
				}
				else
				{		
					// With no image assigned, an out-of-window position snaps to the window's
					// top-left instead of throwing.
					if (m_bObjectRef == null)
					{
						AWindow awindow = m_bWindowRef.GetWindowRect();
						CompositionPosition ocp = new CompositionPosition();
						ocp.HorizontalPosition = (ushort)awindow.HorizontalPosition;
						ocp.VerticalPosition = (ushort)awindow.VerticalPosition;

						this.m_bCompositionPosition = ocp;
					}
					else
					{
						throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_InCompositionPosition")));
					}
				}
			}
		}

		/// <summary>
		/// CroppingRect를 설정.
		/// </summary>
		public ACroppingRect CroppingRect
		{
			get { return m_bACroppingRect; }
			set 
			{
				// The rectangle can only be set while cropping is on, and it must lie inside the
				// image.
				if( m_bObjectCropping )
				{
					if( (value.HorizontalPosition > (m_bObjectRef.Width - 1)) || (value.VerticalPosition > (m_bObjectRef.Height - 1)) )
					{
						throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_CroppingHorizontal_VerticalPositions"),
														value.HorizontalPosition, value.VerticalPosition));
					}
					else if( (value.Width < 1)	|| (value.Height < 1) 
						|| (value.Width > (m_bObjectRef.Width  - value.HorizontalPosition)) 
						|| (value.Height > (m_bObjectRef.Height - value.VerticalPosition))	)
					{ 
						throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_CroppingSize"),
														value.Width, value.Height));
					}

					m_bACroppingRect = value;
				}
				else
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_WhenObjectCroppingIsFalse_CroppingRectCouldNotBeSet"));
				}
			}
		}
	
		/// <summary>
		/// Forced On Flag의 프로퍼티
		/// </summary>
		public bool ForcedOnFlag
		{
			get
			{
				return m_forced_on_flag;
			}
			set
			{
				m_forced_on_flag = value;
			}
		}
		
		/// <summary>
		/// DB에서 읽고 저장하기 위한 Composition Position
		/// </summary>
		public CompositionPosition CompositionPositionDB
		{
			// Bypasses the window check, for loading from the DB.
			get { return m_bCompositionPosition;  }
			set { m_bCompositionPosition = value; }
		}

		/// <summary>
		/// DB에서 읽고 저장하기 위한 Cropping Rectangle
		/// </summary>
		public ACroppingRect CroppingRectDB
		{
			get
			{
				return m_bACroppingRect;
			}
			set
			{
				// Bypasses the cropping-flag and bound checks, for loading from the DB.
				m_bACroppingRect = value;
			}
		}
        
		/// <summary>
		/// Repository에서 ObjectID로 찾을 수 있게 ObjectID 레퍼런스 프로퍼티를 추가함.
		/// </summary>
		public ushort ObjectIDRef
		{
			get
			{
				return m_object_id_ref;
			}
			set
			{
				m_object_id_ref = value;
			}
		}
	}
}
