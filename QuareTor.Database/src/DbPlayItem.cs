/*
 * Models a play item and the structures beneath it. DbPlayItem carries timing, connection,
 * still-mode and random-access values, plus optional references to a MultiAngleBlock and a
 * DbStnTableBlock. DbStnTableBlock groups one list of DbPlayItemStreamInfo objects per stream
 * kind, and the secondary audio and video kinds use subclasses that add lists of ushort ID
 * references. MultiAngleBlock holds an ordered list of Angle objects. In every class here, a
 * scalar setter stores its value and raises a presence flag, and no method lowers a flag.
 */
using System;
using System.Collections;

namespace QuareTor.Database {
	/// <summary>
	/// PlayItemを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPlayItem : DbPLSubordinate {
		/// <summary>
		/// Each scalar has a matching ...Flg field below, because a default of zero or false cannot
		/// otherwise be told apart from a stored zero or false.
		/// </summary>
		private bool isMultiAngle;
		private byte connectionCondition;
		private byte refToStcId;
		private ulong inTime;
		private ulong outTime;
		private long uoMaskTableId;
		private bool playItemRandomAccessFlag;
		/// <summary>
		/// One-element array allocated in the constructor. SetStillMode overwrites index 0 and
		/// GetStillMode returns the array itself, so writes through the returned array bypass
		/// stillModeFlg.
		/// </summary>
		private byte[] stillMode;
		private ushort stillTime;
		/// <summary>
		/// These two object references have no presence flags. Null, set in the constructor, stands
		/// for absence, and readers must check for it.
		/// </summary>
		private MultiAngleBlock multiAngleBlock;
		private long clipInfoIdRef;
		private DbStnTableBlock	m_stnTableBlock;
		private bool isMultiAngleFlg;
		private bool connectionConditionFlg;
		private bool refToStcIdFlg;
		private bool inTimeFlg;
		private bool outTimeFlg;
		private bool uoMaskTableIdFlg;
		private bool playItemRandomAccessFlagFlg;
		private bool stillTimeFlg;
		private bool clipInfoIdRefFlg;
		private bool stillModeFlg;
		private bool			m_isDifferentAudios;
		private bool			m_isDifferentAudiosFlg;

		/// <summary>
		/// Passes 6 to the DbPLSubordinate constructor. The flags are set to false explicitly,
		/// although false is also the C# field default.
		/// </summary>
		public DbPlayItem()
			: base(6) {
			this.stillMode = new byte[1];
			multiAngleBlock = null;
			this.isMultiAngleFlg				= false;
			this.connectionConditionFlg			= false;
			this.refToStcIdFlg					= false;
			this.inTimeFlg						= false;
			this.outTimeFlg						= false;
			this.uoMaskTableIdFlg				= false;
			this.playItemRandomAccessFlagFlg	= false;
			this.stillTimeFlg					= false;
			this.clipInfoIdRefFlg				= false;
			this.stillModeFlg					= false;
			this.m_isDifferentAudiosFlg			= false;
			this.m_stnTableBlock				= null;
		}

		/// <summary>
		/// isMultiAngle is independent of multiAngleBlock: setting one neither sets nor clears the
		/// other.
		/// </summary>
		public Boolean GetIsMultiAngle() {
			return this.isMultiAngle;
		}

		public void SetIsMultiAngle(Boolean isMultiAngle) {
			this.isMultiAngle					= isMultiAngle;
			this.isMultiAngleFlg				= true;
		}
		public Boolean IsIsMultiAngleFlg() {
			return this.isMultiAngleFlg;
		}

		public byte GetConnectionCondition() {
			return this.connectionCondition;
		}

		public void SetConnectionCondition(byte connectionCondition) {
			this.connectionCondition			= connectionCondition;
			this.connectionConditionFlg			= true;
		}
		public Boolean IsConnectionConditionFlg() {
			return this.connectionConditionFlg;
		}

		public byte GetRefToStcId() {
			return this.refToStcId;
		}

		/// <summary>
		/// Rejects only 255, the single byte value above 254. For 255 it returns false and leaves
		/// refToStcId and refToStcIdFlg unchanged, while any value from 0 to 254 is stored and
		/// returns true. Callers must check the result, because a rejected call keeps any earlier
		/// stored id in place.
		/// </summary>
		public Boolean SetRefToStcId(byte refToStcId) {
			if (refToStcId > 254) {
				return false;
			}
			this.refToStcId						= refToStcId;
			this.refToStcIdFlg					= true;
			return true;
		}
		public Boolean IsRefToStcIdFlg() {
			return this.refToStcIdFlg;
		}

		public ulong GetInTime() {
			return this.inTime;
		}

		/// <summary>
		/// inTime and outTime are stored independently, and this class applies no ordering check
		/// between them.
		/// </summary>
		public void SetInTime(ulong inTime) {
			this.inTime							= inTime;
			this.inTimeFlg						= true;
		}
		public Boolean IsInTimeFlg() {
			return this.inTimeFlg;
		}

		public ulong GetOutTime() {
			return this.outTime;
		}

		public void SetOutTime(ulong outTime) {
			this.outTime						= outTime;
			this.outTimeFlg						= true;
		}
		public Boolean IsOutTimeFlg() {
			return this.outTimeFlg;
		}

		public long GetUoMaskTableId() {
			return this.uoMaskTableId;
		}

		public void SetUoMaskTableId(long uoMaskTableId) {
			this.uoMaskTableId					= uoMaskTableId;
			this.uoMaskTableIdFlg				= true;
		}
		public Boolean IsUoMaskTableIdFlg() {
			return this.uoMaskTableIdFlg;
		}

		public Boolean GetPlayItemRandomAccessFlag() {
			return this.playItemRandomAccessFlag;
		}

		public void SetPlayItemRandomAccessFlag(Boolean playItemRandomAccessFlag) {
			this.playItemRandomAccessFlag		= playItemRandomAccessFlag;
			this.playItemRandomAccessFlagFlg	= true;
		}
		public Boolean IsPlayItemRandomAccessFlagFlg() {
			return this.playItemRandomAccessFlagFlg;
		}

		public byte[] GetStillMode() {
			return this.stillMode;
		}

		/// <summary>
		/// Writes into the existing array rather than allocating a new one, so an array obtained
		/// earlier from GetStillMode also shows the new value.
		/// </summary>
		public void SetStillMode(byte stillMode) {
			this.stillMode[0]					= stillMode;
			this.stillModeFlg					= true;
		}
		public Boolean IsStillModeFlg() {
			return this.stillModeFlg;
		}

		public ushort GetStillTime() {
			return stillTime;
		}

		public void SetStillTime(ushort stillTime) {
			this.stillTime						= stillTime;
			this.stillTimeFlg					= true;
		}
		public Boolean IsStillTimeFlg() {
			return this.stillTimeFlg;
		}

		/// <summary>
		/// Returns null until SetMultiAngleBlock stores a block.
		/// </summary>
		public MultiAngleBlock GetMultiAngleBlock() {
			return this.multiAngleBlock;
		}

		/// <summary>
		/// Replaces the reference without any flag. Passing null returns the play item to the same
		/// null state the constructor sets.
		/// </summary>
		public void SetMultiAngleBlock(MultiAngleBlock multiAngleBlock) {
			this.multiAngleBlock				= multiAngleBlock;
		}

		public long GetClipInfoIdRef() {
			return this.clipInfoIdRef;
		}

		public void SetClipInfoIdRef(long clipInfoIdRef) {
			this.clipInfoIdRef					= clipInfoIdRef;
			this.clipInfoIdRefFlg				= true;
		}
		public Boolean IsClipInfoIdRefFlg() {
			return this.clipInfoIdRefFlg;
		}

		public Boolean GetIsDifferentAudios() {
			return m_isDifferentAudios;
		}

		public void SetIsDifferentAudios(Boolean isDifferentAudios) {
			m_isDifferentAudios				= isDifferentAudios;
			m_isDifferentAudiosFlg			= true;
		}
		public Boolean IsIsDifferentAudiosFlg() {
			return m_isDifferentAudiosFlg;
		}

		public DbStnTableBlock GetStnTableBlock() {
			return m_stnTableBlock;
		}

		/// <summary>
		/// Stores the given block by reference, so later Add calls made on that block stay visible
		/// through GetStnTableBlock.
		/// </summary>
		public void SetStnTableBlock(DbStnTableBlock stnTableBlock) {
			this.m_stnTableBlock			= stnTableBlock;
		}

	}

	/// <summary>
	/// playItemのStream表を格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbStnTableBlock {
		/// <summary>
		/// Each list is created in the constructor and never replaced, so no getter returns null.
		/// Every getter returns the live list, not a copy.
		/// </summary>
		private ArrayList		m_loopVideoStream;
		private ArrayList		m_loopPrimaryAudioStream;
		private ArrayList		m_loopPgTextStStream;
		private ArrayList		m_loopIgStream;
		private ArrayList		m_loopSecondaryAudioStream;
		private ArrayList		m_loopSecondaryVideoStream;

		public DbStnTableBlock() {
			this.m_loopVideoStream			= new ArrayList();
			this.m_loopPrimaryAudioStream	= new ArrayList();
			this.m_loopPgTextStStream		= new ArrayList();
			this.m_loopIgStream				= new ArrayList();
			this.m_loopSecondaryAudioStream	= new ArrayList();
			this.m_loopSecondaryVideoStream	= new ArrayList();
		}

		/// <summary>
		/// Returns the list itself. As a non-generic ArrayList, its items come back as object and
		/// must be cast to DbPlayItemStreamInfo.
		/// </summary>
		public ArrayList GetLoopVideoStream() {
			return this.m_loopVideoStream;
		}

		public void AddLoopVideoStream(DbPlayItemStreamInfo playItemStreamInfo) {
			this.m_loopVideoStream.Add(playItemStreamInfo);
		}

		public ArrayList GetLoopPrimaryAudioStream() {
			return this.m_loopPrimaryAudioStream;
		}

		public void AddLoopPrimaryAudioStream(DbPlayItemStreamInfo playItemStreamInfo) {
			this.m_loopPrimaryAudioStream.Add(playItemStreamInfo);
		}

		public ArrayList GetLoopPgTextStStream() {
			return this.m_loopPgTextStStream;
		}

		public void AddLoopPgTextStStream(DbPlayItemStreamInfo playItemStreamInfo) {
			this.m_loopPgTextStStream.Add(playItemStreamInfo);
		}

		public ArrayList GetLoopIgStream() {
			return this.m_loopIgStream;
		}

		public void AddLoopIgStream(DbPlayItemStreamInfo playItemStreamInfo) {
			this.m_loopIgStream.Add(playItemStreamInfo);
		}

		public ArrayList GetLoopSecondaryAudioStream() {
			return this.m_loopSecondaryAudioStream;
		}

		/// <summary>
		/// Typed to the secondary-audio subclass, so only those objects enter this list, though
		/// each item still reads back as object. The primary lists take the base type, which also
		/// admits subclass instances.
		/// </summary>
		public void AddLoopSecondaryAudioStream(DbPlayItemStreamInfo_SecAudio playItemStreamInfo) {
			this.m_loopSecondaryAudioStream.Add(playItemStreamInfo);
		}

		public ArrayList GetLoopSecondaryVideoStream() {
			return this.m_loopSecondaryVideoStream;
		}

		/// <summary>
		/// Typed like AddLoopSecondaryAudioStream, but restricted to DbPlayItemStreamInfo_SecVideo
		/// items.
		/// </summary>
		public void AddLoopSecondaryVideoStream(DbPlayItemStreamInfo_SecVideo playItemStreamInfo) {
			this.m_loopSecondaryVideoStream.Add(playItemStreamInfo);
		}
	}

	/// <summary>
	/// playItemのStreamを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPlayItemStreamInfo {
		/// <summary>
		/// Identifiers and references for one stream entry, covering its parent object, parent
		/// clip, object type and id, entry type, and main-clip and sub-clip references. Each field
		/// has a presence flag that only its own setter raises.
		/// </summary>
		private long			m_parentObjectId;
		private long			m_streamParentClipId;
		private int				m_streamObjectType;
		private long			m_streamObjectId;
		private byte			m_streamEntryType;
		private ushort			m_refToStreamPidOfMainClip;
		private ushort			m_refToSubPathId;
		private ushort			m_refToSubClipEntryId;
		private ushort			m_refToStreamPidOfSubClip;

		private bool			m_parentObjectIdFlg;
		private bool			m_streamParentClipIdFlg;
		private bool			m_streamObjectTypeFlg;
		private bool			m_streamObjectIdFlg;
		private bool			m_streamEntryTypeFlg;
		private bool			m_refToStreamPidOfMainClipFlg;
		private bool			m_refToSubPathIdFlg;
		private bool			m_refToSubClipEntryIdFlg;
		private bool			m_refToStreamPidOfSubClipFlg;
		
		public DbPlayItemStreamInfo() {
			this.m_parentObjectIdFlg			= false;
			this.m_streamParentClipIdFlg		= false;
			this.m_streamObjectTypeFlg			= false;
			this.m_streamObjectIdFlg			= false;
			this.m_streamEntryTypeFlg			= false;
			this.m_refToStreamPidOfMainClipFlg	= false;
			this.m_refToSubPathIdFlg			= false;
			this.m_refToSubClipEntryIdFlg		= false;
			this.m_refToStreamPidOfSubClipFlg	= false;
		}

		public long GetParentObjectId() {
			return this.m_parentObjectId;
		}

		public void SetParentObjectId(long parentObjectId) {
			this.m_parentObjectId				= parentObjectId;
			this.m_parentObjectIdFlg			= true;
		}
		public Boolean IsParentObjectIdFlg() {
			return this.m_parentObjectIdFlg;
		}

		public long GetStreamParentClipId() {
			return this.m_streamParentClipId;
		}

		public void SetStreamParentClipId(long streamParentClipId) {
			this.m_streamParentClipId			= streamParentClipId;
			this.m_streamParentClipIdFlg		= true;
		}
		public Boolean IsStreamParentClipIdFlg() {
			return this.m_streamParentClipIdFlg;
		}

		public int GetStreamObjectType() {
			return this.m_streamObjectType;
		}

		public void SetStreamObjectType(int streamObjectType) {
			this.m_streamObjectType				= streamObjectType;
			this.m_streamObjectTypeFlg			= true;
		}
		public Boolean IsStreamObjectTypeFlg() {
			return this.m_streamObjectTypeFlg;
		}

		public long GetStreamObjectId() {
			return this.m_streamObjectId;
		}

		public void SetStreamObjectId(long streamObjectId) {
			this.m_streamObjectId				= streamObjectId;
			this.m_streamObjectIdFlg			= true;
		}
		public Boolean IsStreamObjectIdFlg() {
			return this.m_streamObjectIdFlg;
		}

		public byte GetStreamEntryType() {
			return this.m_streamEntryType;
		}

		public void SetStreamEntryType(byte streamEntryType) {
			this.m_streamEntryType				= streamEntryType;
			this.m_streamEntryTypeFlg			= true;
		}
		public Boolean IsStreamEntryTypeFlg() {
			return this.m_streamEntryTypeFlg;
		}

		public ushort GetRefToStreamPidOfMainClip() {
			return this.m_refToStreamPidOfMainClip;
		}

		public void SetRefToStreamPidOfMainClip(ushort refToStreamPidOfMainClip) {
			this.m_refToStreamPidOfMainClip		= refToStreamPidOfMainClip;
			this.m_refToStreamPidOfMainClipFlg	= true;
		}
		public Boolean IsRefToStreamPidOfMainClipFlg() {
			return this.m_refToStreamPidOfMainClipFlg;
		}

		public ushort GetRefToSubPathId() {
			return this.m_refToSubPathId;
		}

		public void SetRefToSubPathId(ushort refToSubPathId) {
			this.m_refToSubPathId				= refToSubPathId;
			this.m_refToSubPathIdFlg			= true;
		}
		public Boolean IsRefToSubPathIdFlg() {
			return this.m_refToSubPathIdFlg;
		}

		public ushort GetRefToSubClipEntryId() {
			return this.m_refToSubClipEntryId;
		}

		public void SetRefToSubClipEntryId(ushort refToSubClipEntryId) {
			this.m_refToSubClipEntryId			= refToSubClipEntryId;
			this.m_refToSubClipEntryIdFlg		= true;
		}
		public Boolean IsRefToSubClipEntryIdFlg() {
			return this.m_refToSubClipEntryIdFlg;
		}

		public ushort GetRefToStreamPidOfSubClip() {
			return this.m_refToStreamPidOfSubClip;
		}

		public void SetRefToStreamPidOfSubClip(ushort refToStreamPidOfSubClip) {
			this.m_refToStreamPidOfSubClip		= refToStreamPidOfSubClip;
			this.m_refToStreamPidOfSubClipFlg	= true;
		}
		public Boolean IsRefToStreamPidOfSubClipFlg() {
			return this.m_refToStreamPidOfSubClipFlg;
		}

	}

	/// <summary>
	/// playItemのSecondaryAudioStreamを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPlayItemStreamInfo_SecAudio : DbPlayItemStreamInfo {
		/// <summary>
		/// Holds ushort IDs boxed into the ArrayList by AddLoopPriAudioStreamIdRef. A reader must
		/// unbox each item as ushort, since unboxing to int or long throws InvalidCastException.
		/// </summary>
		private ArrayList		m_loopPriAudioStreamIdRef;

		/// <summary>
		/// The base constructor runs first and sets all nine inherited flags to false. This
		/// constructor only adds the empty ID list.
		/// </summary>
		public DbPlayItemStreamInfo_SecAudio() {
			this.m_loopPriAudioStreamIdRef	= new ArrayList();
		}

		public ArrayList GetLoopPriAudioStreamIdRef() {
			return this.m_loopPriAudioStreamIdRef;
		}

		/// <summary>
		/// Appends in call order and accepts duplicates. No check is made against any stream list.
		/// </summary>
		public void AddLoopPriAudioStreamIdRef(ushort Id) {
			this.m_loopPriAudioStreamIdRef.Add(Id);
		}
	}

	/// <summary>
	/// playItemのSecondaryVideoStreamを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbPlayItemStreamInfo_SecVideo : DbPlayItemStreamInfo {
		/// <summary>
		/// Two independent ushort ID lists, filled in call order and boxed like the secondary-audio
		/// list, so their items must be unboxed as ushort.
		/// </summary>
		private ArrayList		m_loopSecAudioForPiPStreamIdRef;
		private ArrayList		m_loopPgTextStForPiPStreamIdRef;

		public DbPlayItemStreamInfo_SecVideo() {
			this.m_loopSecAudioForPiPStreamIdRef	= new ArrayList();
			this.m_loopPgTextStForPiPStreamIdRef	= new ArrayList();
		}

		public ArrayList GetLoopSecAudioForPiPStreamIdRef() {
			return this.m_loopSecAudioForPiPStreamIdRef;
		}

		public void AddLoopSecAudioForPiPStreamIdRef(ushort Id) {
			this.m_loopSecAudioForPiPStreamIdRef.Add(Id);
		}

		public ArrayList GetLoopPgTextStForPiPStreamIdRef() {
			return this.m_loopPgTextStForPiPStreamIdRef;
		}

		public void AddLoopPgTextStForPiPStreamIdRef(ushort Id) {
			this.m_loopPgTextStForPiPStreamIdRef.Add(Id);
		}
	}


	/// <summary>
	/// MultiClipを格納するデータベースのデータ保持クラス
	/// </summary>
	public class MultiAngleBlock {
		/// <summary>
		/// The angle list starts empty, and isSeamlessAngleChange uses the same
		/// value-plus-presence-flag pair as the other scalars.
		/// </summary>
		private bool isSeamlessAngleChange;
		private ArrayList angle;
		private bool isSeamlessAngleChangeFlg;

		public MultiAngleBlock() {
			this.angle = new ArrayList();
			this.isSeamlessAngleChangeFlg		= false;
		}

		public Boolean GetIsSeamlessAngleChange() {
			return this.isSeamlessAngleChange;
		}

		public void SetIsSeamlessAngleChange(Boolean isSeamlessAngleChange) {
			this.isSeamlessAngleChange			= isSeamlessAngleChange;
			this.isSeamlessAngleChangeFlg		= true;
		}
		public Boolean IsIsSeamlessAngleChangeFlg() {
			return this.isSeamlessAngleChangeFlg;
		}

		public ArrayList GetAngle() {
			return this.angle;
		}

		/// <summary>
		/// Despite its name, this appends one Angle to the list rather than replacing anything.
		/// Duplicates and null are added as given.
		/// </summary>
		public void SetAngle(Angle angle) {
			this.angle.Add(angle);
		}

		/// <summary>
		/// Swaps in the caller's list by reference and drops the current one. Later SetAngle calls
		/// add to that same list, so changes on either side are shared, and its items are not
		/// checked to be Angle objects.
		/// </summary>
		public void SetAllAngle(ArrayList list) {
			this.angle = list;
		}
	}

	/// <summary>
	/// AngleListを格納するデータベースのデータ保持クラス
	/// </summary>
	public class Angle {
		private byte refToStcId;
		private long clipInfoIdRef;
		private bool refToStcIdFlg;
		private bool clipInfoIdRefFlg;

		public Angle() {
			this.refToStcIdFlg					= false;
			this.clipInfoIdRefFlg				= false;
		}

		public byte GetRefToStcId() {
			return refToStcId;
		}

		/// <summary>
		/// Has no range check, unlike DbPlayItem.SetRefToStcId, so 255 is stored and the flag is
		/// raised.
		/// </summary>
		public void SetRefToStcId(byte refToStcId) {
			this.refToStcId						= refToStcId;
			this.refToStcIdFlg					= true;
		}
		public Boolean IsRefToStcIdFlg() {
			return this.refToStcIdFlg;
		}

		public long GetClipInfoIdRef() {
			return clipInfoIdRef;
		}

		public void SetClipInfoIdRef(long clipInfoIdRef) {
			this.clipInfoIdRef					= clipInfoIdRef;
			this.clipInfoIdRefFlg				= true;
		}
		public Boolean IsClipInfoIdRefFlg() {
			return this.clipInfoIdRefFlg;
		}

	}

}
