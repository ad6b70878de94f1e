/*
 * Holds one PiP metadata entry: a timestamp, a horizontal and a vertical position, and a scale
 * type. Each value is paired with a flag that its setter raises. Unset numeric fields read as
 * zero, so callers should check the matching Is...Flg method before trusting a getter. Once
 * raised, a flag stays true, since nothing here lowers it. DbPiPMetadataBlockHeader collects these
 * entries through AddLoopPiPMetadataBlockData.
 */
using System;

namespace QuareTor.Database {
	/// <summary>
	/// PiP_Metadata()を格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPiPMetadataBlockData {
		/// <summary>
		/// Value fields start at the type default of zero, so only the matching flag below tells a
		/// stored zero from a value never assigned.
		/// </summary>
		private uint		m_pipMetadataTimeStamp;
		private ushort		m_pipHorizontalPosition;
		private ushort		m_pipVerticalPosition;
		private byte		m_pipScaleType;
		private bool		m_pipMetadataTimeStampFlg;
		private bool		m_pipHorizontalPositionFlg;
		private bool		m_pipVerticalPositionFlg;
		private bool		m_pipScaleTypeFlg;

		public DbPiPMetadataBlockData() {
			this.m_pipMetadataTimeStampFlg		= false;
			this.m_pipHorizontalPositionFlg		= false;
			this.m_pipVerticalPositionFlg		= false;
			this.m_pipScaleTypeFlg				= false;
		}

		public uint GetPiPMetadataTimeStamp() {
			return this.m_pipMetadataTimeStamp;
		}

		/// <summary>
		/// Stores the value and raises the flag together, so IsPiPMetadataTimeStampFlg returns true
		/// afterwards even when the stored timestamp is 0.
		/// </summary>
		public void SetPiPMetadataTimeStamp(uint piPMetadataTimeStamp) {
			this.m_pipMetadataTimeStamp				= piPMetadataTimeStamp;
			this.m_pipMetadataTimeStampFlg			= true;
		}
		public Boolean IsPiPMetadataTimeStampFlg() {
			return this.m_pipMetadataTimeStampFlg;
		}

		public ushort GetPiPHorizontalPosition() {
			return this.m_pipHorizontalPosition;
		}

		public void SetPiPHorizontalPosition(ushort piPHorizontalPosition) {
			this.m_pipHorizontalPosition			= piPHorizontalPosition;
			this.m_pipHorizontalPositionFlg			= true;
		}
		public Boolean IsPiPHorizontalPositionFlg() {
			return this.m_pipHorizontalPositionFlg;
		}

		public ushort GetPiPVerticalPosition() {
			return this.m_pipVerticalPosition;
		}

		public void SetPiPVerticalPosition(ushort piPVerticalPosition) {
			this.m_pipVerticalPosition				= piPVerticalPosition;
			this.m_pipVerticalPositionFlg			= true;
		}
		public Boolean IsPiPVerticalPositionFlg() {
			return this.m_pipVerticalPositionFlg;
		}

		public byte GetPiPScaleType() {
			return this.m_pipScaleType;
		}

		public void SetPiPScaleType(byte piPScaleType) {
			this.m_pipScaleType						= piPScaleType;
			this.m_pipScaleTypeFlg					= true;
		}
		public Boolean IsPiPScaleTypeFlg() {
			return this.m_pipScaleTypeFlg;
		}
	}
}
