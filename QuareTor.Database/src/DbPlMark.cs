/*
 * Holds one playlist mark: a one-byte mark type, a play item reference, a timestamp, an entry ES
 * PID and a duration. Each value has a presence flag that only its setter raises. The class
 * derives from DbPLSubordinate and passes 14 to its constructor.
 */
using System;

namespace QuareTor.Database {
	/// <summary>
	/// PLMarkを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPlMark : DbPLSubordinate {
		/// <summary>
		/// Kept as a one-element array created in the constructor, and SetMarkType writes index 0.
		/// GetMarkType hands out the array itself, so a caller who writes into it changes the
		/// stored mark type without raising markTypeFlg.
		/// </summary>
		private byte[] markType;
		private long refToPlayItemId;
		private ulong markTimeStamp;
		private ushort entryEsPid;
		private ulong duration;
		private bool refToPlayItemIdFlg;
		private bool markTimeStampFlg;
		private bool entryEsPidFlg;
		private bool durationFlg;
		private bool markTypeFlg;

		public DbPlMark() : base(14) {
			this.markType = new byte[1];
			this.refToPlayItemIdFlg				= false;
			this.markTimeStampFlg				= false;
			this.entryEsPidFlg					= false;
			this.durationFlg					= false;
			this.markTypeFlg					= false;
		}

		public byte[] GetMarkType() {
			return this.markType;
		}

		public void SetMarkType(byte markType) {
			this.markType[0]					= markType;
			this.markTypeFlg					= true;
		}
		public Boolean IsMarkTypeFlg() {
			return this.markTypeFlg;
		}

		public long GetRefToPlayItemId() {
			return this.refToPlayItemId;
		}

		/// <summary>
		/// Accepts any long value and always returns true. DbPlayItem.SetRefToStcId, by contrast,
		/// can reject a value and return false.
		/// </summary>
		public Boolean SetRefToPlayItemId(long refToPlayItemId) {
			this.refToPlayItemId				= refToPlayItemId;
			this.refToPlayItemIdFlg				= true;
			return true;
		}
		public Boolean IsRefToPlayItemIdFlg() {
			return this.refToPlayItemIdFlg;
		}

		public ulong GetMarkTimeStamp() {
			return this.markTimeStamp;
		}

		public void SetMarkTimeStamp(ulong markTimeStamp) {
			this.markTimeStamp					= markTimeStamp;
			this.markTimeStampFlg				= true;
		}
		public Boolean IsMarkTimeStampFlg() {
			return this.markTimeStampFlg;
		}

		public ushort GetEntryEsPid() {
			return this.entryEsPid;
		}

		public void SetEntryEsPid(ushort entryEsPid) {
			this.entryEsPid						= entryEsPid;
			this.entryEsPidFlg					= true;
		}
		public Boolean IsEntryEsPidFlg() {
			return this.entryEsPidFlg;
		}

		public ulong GetDuration() {
			return this.duration;
		}

		public void SetDuration(ulong duration) {
			this.duration						= duration;
			this.durationFlg					= true;
		}
		public Boolean IsDurationFlg() {
			return this.durationFlg;
		}
	}
}
