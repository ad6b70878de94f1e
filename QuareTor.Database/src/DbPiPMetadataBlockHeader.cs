/*
 * Holds the header of one PiP metadata block: a play item reference, a secondary video stream
 * reference, a timeline type, luma-key settings and a trick-playing flag. It also keeps an ordered
 * list of DbPiPMetadataBlockData entries. Each scalar setter stores its value and raises a
 * presence flag, and each getter returns the value whether or not it was set. Entries are appended
 * in call order and read back through the list returned by GetLoopPiPMetadataBlockData.
 */
using System;
using System.Collections;

namespace QuareTor.Database {
	/// <summary>
	/// PiP_Metadata()を格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPiPMetadataBlockHeader {
		private int				m_refToPlayItemId;
		private int				m_refToSecVideoStreamId;
		private byte			m_piPTimeLineType;
		private bool			m_isLumaKey;
		private bool			m_trickPlayingFlag;
		private byte			m_upperLimitLumaKey;

		/// <summary>
		/// Created empty in the constructor and never replaced, so GetLoopPiPMetadataBlockData
		/// never returns null. Its items are DbPiPMetadataBlockData objects, which readers of this
		/// non-generic ArrayList must cast back from object.
		/// </summary>
		private ArrayList		m_loopPiPMetadataBlockData;
		private bool			m_refToPlayItemIdFlg;
		private bool			m_refToSecVideoStreamIdFlg;
		private bool			m_piPTimeLineTypeFlg;
		private bool			m_isLumaKeyFlg;
		private bool			m_trickPlayingFlagFlg;
		private bool			m_upperLimitLumaKeyFlg;

		public DbPiPMetadataBlockHeader() {
			this.m_refToPlayItemIdFlg			= false;
			this.m_refToSecVideoStreamIdFlg		= false;
			this.m_piPTimeLineTypeFlg			= false;
			this.m_isLumaKeyFlg					= false;
			this.m_trickPlayingFlagFlg			= false;
			this.m_upperLimitLumaKeyFlg			= false;
			this.m_loopPiPMetadataBlockData		= new ArrayList();
		}

		public int GetRefToPlayItemId() {
			return this.m_refToPlayItemId;
		}

		public void SetRefToPlayItemId(int refToPlayItemId) {
			this.m_refToPlayItemId					= refToPlayItemId;
			this.m_refToPlayItemIdFlg				= true;
		}
		public Boolean IsRefToPlayItemIdFlg() {
			return this.m_refToPlayItemIdFlg;
		}

		public int GetRefToSecVideoStreamId() {
			return this.m_refToSecVideoStreamId;
		}

		public void SetRefToSecVideoStreamId(int refToSecVideoStreamId) {
			this.m_refToSecVideoStreamId			= refToSecVideoStreamId;
			this.m_refToSecVideoStreamIdFlg			= true;
		}
		public Boolean IsRefToSecVideoStreamIdFlg() {
			return this.m_refToSecVideoStreamIdFlg;
		}

		public byte GetPiPTimeLineType() {
			return this.m_piPTimeLineType;
		}

		public void SetPiPTimeLineType(byte piPTimeLineType) {
			this.m_piPTimeLineType					= piPTimeLineType;
			this.m_piPTimeLineTypeFlg				= true;
		}
		public Boolean IsPiPTimeLineTypeFlg() {
			return this.m_piPTimeLineTypeFlg;
		}
		
		/// <summary>
		/// For the two bool fields an unset value reads as false, so only IsIsLumaKeyFlg or
		/// IsTrickPlayingFlagFlg can tell a stored false from no value at all.
		/// </summary>
		public Boolean GetIsLumaKey() {
			return this.m_isLumaKey;
		}

		public void SetIsLumaKey(Boolean isLumaKey) {
			this.m_isLumaKey						= isLumaKey;
			this.m_isLumaKeyFlg						= true;
		}
		public Boolean IsIsLumaKeyFlg() {
			return this.m_isLumaKeyFlg;
		}

		public Boolean GetTrickPlayingFlag() {
			return this.m_trickPlayingFlag;
		}

		public void SetTrickPlayingFlag(Boolean trickPlayingFlag) {
			this.m_trickPlayingFlag					= trickPlayingFlag;
			this.m_trickPlayingFlagFlg				= true;
		}
		public Boolean IsTrickPlayingFlagFlg() {
			return this.m_trickPlayingFlagFlg;
		}

		public byte GetUpperLimitLumaKey() {
			return this.m_upperLimitLumaKey;
		}

		public void SetUpperLimitLumaKey(byte upperLimitLumaKey) {
			this.m_upperLimitLumaKey				= upperLimitLumaKey;
			this.m_upperLimitLumaKeyFlg				= true;
		}
		public Boolean IsUpperLimitLumaKeyFlg() {
			return this.m_upperLimitLumaKeyFlg;
		}

		/// <summary>
		/// Returns the live list rather than a copy, so items the caller adds or removes change
		/// this header directly.
		/// </summary>
		public ArrayList GetLoopPiPMetadataBlockData() {
			return this.m_loopPiPMetadataBlockData;
		}

		public void AddLoopPiPMetadataBlockData(DbPiPMetadataBlockData pipMetadataBlockData) {
			this.m_loopPiPMetadataBlockData.Add(pipMetadataBlockData);
		}
	}
}
