/*
 * Holds a text box position and size change as four pairs of a byte code and a ushort amount:
 * horizontal and vertical position, width and height. Each of the eight values has its own flag,
 * false after construction and set true only by its setter. A reader should call the Is...Flg
 * method before trusting a getter that returns 0. Nothing validates the codes or amounts, and no
 * flag is ever cleared.
 */
using System;
using QuareTor.Library;

namespace QuareTor.Database
{
	public class TextBoxRect
	{
		/// <summary>
		/// The byte fields are direction or IncDec codes, and the ushort fields are amounts from 0
		/// to 65535. Each code and amount is set independently.
		/// </summary>
		protected byte   m_horizontalPositionDirection;
		protected ushort m_horizontalPositionDelta;
		protected byte   m_verticalPositionDirection;
		protected ushort m_verticalPositionDelta;
		protected byte   m_widthIncDec;
		protected ushort m_widthDelta;
		protected byte   m_heightIncDec;
		protected ushort m_heightDelta;

		/// <summary>
		/// One flag per value, in the same order as the fields above.
		/// </summary>
		protected Boolean m_horizontalPositionDirectionFlg;
		protected Boolean m_horizontalPositionDeltaFlg;
		protected Boolean m_verticalPositionDirectionFlg;
		protected Boolean m_verticalPositionDeltaFlg;
		protected Boolean m_widthIncDecFlg;
		protected Boolean m_widthDeltaFlg;
		protected Boolean m_heightIncDecFlg;
		protected Boolean m_heightDeltaFlg;

		public TextBoxRect()
		{
			m_horizontalPositionDirectionFlg	= false;
			m_horizontalPositionDeltaFlg		= false;
			m_verticalPositionDirectionFlg		= false;
			m_verticalPositionDeltaFlg			= false;
			m_widthIncDecFlg			= false;
			m_widthDeltaFlg				= false;
			m_heightIncDecFlg			= false;
			m_heightDeltaFlg			= false;
		}

		public void SetHorizontalPositionDirection(byte horizontalPositionDirection)
		{
			m_horizontalPositionDirection = horizontalPositionDirection;
			m_horizontalPositionDirectionFlg = true;
		}
		public byte GetHorizontalPositionDirection()
		{
			return(m_horizontalPositionDirection);
		}
		public Boolean IsHorizontalPositionDirectionFlg()
		{
			return(m_horizontalPositionDirectionFlg);
		}

		public void SetHorizontalPositionDelta(ushort horizontalPositionDelta)
		{
			m_horizontalPositionDelta = horizontalPositionDelta;
			m_horizontalPositionDeltaFlg = true;
		}
		public ushort GetHorizontalPositionDelta()
		{
			return(m_horizontalPositionDelta);
		}
		public Boolean IsHorizontalPositionDeltaFlg()
		{
			return(m_horizontalPositionDeltaFlg);
		}

		public void SetVerticalPositionDirection(byte verticalPositionDirection)
		{
			m_verticalPositionDirection = verticalPositionDirection;
			m_verticalPositionDirectionFlg = true;
		}
		public byte GetVerticalPositionDirection()
		{
			return(m_verticalPositionDirection);
		}
		public Boolean IsVerticalPositionDirectionFlg()
		{
			return(m_verticalPositionDirectionFlg);
		}

		public void SetVerticalPositionDelta(ushort verticalPositionDelta)
		{
			m_verticalPositionDelta = verticalPositionDelta;
			m_verticalPositionDeltaFlg = true;
		}
		public ushort GetVerticalPositionDelta()
		{
			return(m_verticalPositionDelta);
		}
		public Boolean IsVerticalPositionDeltaFlg()
		{
			return(m_verticalPositionDeltaFlg);
		}

		/// <summary>
		/// Width and height use IncDec codes where position uses direction codes. Both kinds are
		/// stored as the bytes given.
		/// </summary>
		public void SetWidthIncDec(byte widthIncDec)
		{
			m_widthIncDec = widthIncDec;
			m_widthIncDecFlg = true;
		}
		public byte GetWidthIncDec()
		{
			return(m_widthIncDec);
		}
		public Boolean IsWidthIncDecFlg()
		{
			return(m_widthIncDecFlg);
		}

		/// <summary>
		/// Setting a delta does not set the matching IncDec code. A caller may set one without the
		/// other, so a reader must check both flags.
		/// </summary>
		public void SetWidthDelta(ushort widthDelta)
		{
			m_widthDelta = widthDelta;
			m_widthDeltaFlg = true;
		}
		public ushort GetWidthDelta()
		{
			return(m_widthDelta);
		}
		public Boolean IsWidthDeltaFlg()
		{
			return(m_widthDeltaFlg);
		}

		public void SetHeightIncDec(byte heightIncDec)
		{
			m_heightIncDec = heightIncDec;
			m_heightIncDecFlg = true;
		}
		public byte GetHeightIncDec()
		{
			return(m_heightIncDec);
		}
		public Boolean IsHeightIncDecFlg()
		{
			return(m_heightIncDecFlg);
		}

		/// <summary>
		/// Same pattern as the width pair: the height amount is stored unchanged, and only its own
		/// flag is raised.
		/// </summary>
		public void SetHeightDelta(ushort heightDelta)
		{
			m_heightDelta = heightDelta;
			m_heightDeltaFlg = true;
		}
		public ushort GetHeightDelta()
		{
			return(m_heightDelta);
		}
		public Boolean IsHeightDeltaFlg()
		{
			return(m_heightDeltaFlg);
		}
	}
}
