/*
 * Holds a region position as horizontal and vertical direction codes and offsets, with one flag
 * per value that only its setter turns true. Directions are bytes and offsets are ushort, so an
 * offset can range from 0 to 65535. Nothing checks either kind of value. Getters return 0 until a
 * setter runs.
 */
using System;

namespace QuareTor.Database
{
	public class RegionRect
	{
		protected  byte   m_horizontalPositionDirection;
		protected  ushort m_horizontalPositionDelta;
		protected  byte   m_verticalPositionDirection;
		protected  ushort m_verticalPositionDelta;
		/// <summary>
		/// Each flag matches the field of the same name above and starts false in the constructor.
		/// </summary>
		protected  Boolean m_horizontalPositionDirectionFlg;
		protected  Boolean m_horizontalPositionDeltaFlg;
		protected  Boolean m_verticalPositionDirectionFlg;
		protected  Boolean m_verticalPositionDeltaFlg;

		public RegionRect()
		{
			m_horizontalPositionDirectionFlg  = false;
			m_horizontalPositionDeltaFlg      = false;
			m_verticalPositionDirectionFlg    = false;
			m_verticalPositionDeltaFlg        = false;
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

		/// <summary>
		/// Stores the offset unchanged. The direction is a separate field, so setting one leaves
		/// the other and its flag as they were.
		/// </summary>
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
	}
}
