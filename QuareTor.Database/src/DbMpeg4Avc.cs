/*
 * Holds MPEG-4 AVC video stream parameters as a DbVideo subtype built with
 * DbEncodeType.Video_MPEG4AVC, plus two holder classes for AVC video descriptor values and AVC
 * timing-and-HRD descriptor values. Every scalar field is paired with a boolean presence flag: the
 * setter writes the value and raises the flag, the getter returns the value as stored, and the
 * matching Is...Flg method reports whether that setter has run. Unset fields keep their C#
 * defaults of zero or false, so callers need the flag to tell a real zero or false from an absent
 * value. DbMpeg4Avc refers to at most one instance of each descriptor class through references
 * that start null and carry no presence flag.
 */
using System;
using QuareTor.Library;
using QuareTor.Common.Error;

namespace QuareTor.Database {
	/// <summary>
	/// DB AccessクラスのMPEG4AVCクラス
	/// </summary>
	public class DbMpeg4Avc : DbVideo {
		/// <summary>
		/// Cell Stream 情報(SPS) profile_idc
		/// </summary>
		private byte profileIdc;
		/// <summary>
		/// Cell Stream 情報(SPS) level_idc
		/// </summary>
		private byte levelIdc;
		/// <summary>
		/// プログレッシブシーケンス
		/// </summary>
		private bool frameMbsOnlyFlag;
		/// <summary>
		/// GOP長
		/// </summary>
		private bool longGOP;
		/// <summary>
		/// image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16
		/// </summary>
		private UInt16 pic_width_in_mbs_minus1;
		/// <summary>
		/// progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16
		/// </summary>
		private UInt16 pic_height_in_map_units_minus1;
		/// <summary>
		/// アスペクトレシオ
		/// </summary>
		private UInt16 aspect_ratio_idc;
		/// <summary>
		/// エントロピーコーディング
		/// </summary>
		private bool entropy_coding_mode_flag;
		/// <summary>
		/// hrd_parameters内bit_rate_scale(4bit)
		/// </summary>
		private byte bit_rate_scale;
		/// <summary>
		/// hrd_parameters内cpb_size_scale(4bit)
		/// </summary>
		private byte cpb_size_scale;
		/// <summary>ビデオディスクリプタ</summary>
		private AvcVideoDescriptor avcVideoDescriptor;
		/// <summary>タイミングディスクリプタ</summary>
		private AvcTimingAndHrdDescriptor avcTimingAndHrdDescriptor;
		/// <summary>
		/// hrd_parameters内cpb_size
		/// </summary>
		private UInt64 cpb_size;
		/// <summary>3:2PullDown編集実施有無</summary>
		private bool m_isContain3_2PullDown;

		/// <summary>
		/// Presence flags for the scalar fields above, one per field. Each starts false, and only
		/// the matching setter turns it true. No method in this class sets any of them back to
		/// false, so once a value has been set the object reports it as present for the rest of its
		/// life.
		/// </summary>
		private bool m_isContain3_2PullDownFlg;
		private bool profileIdcFlg = false;
		private bool levelIdcFlg = false;
		private bool frameMbsOnlyFlagFlg = false;
		private bool longGOPFlg = false;
		/// <summary>
		/// These two flags track the raw minus-one counts, not pixel sizes, so a true flag does not
		/// mean a width or height in pixels has been worked out.
		/// </summary>
		private bool pic_width_in_mbs_minus1Flg = false;
		private bool pic_height_in_map_units_minus1Flg = false;
		private bool aspect_ratio_idcFlg = false;
		private bool entropy_coding_mode_flagFlg = false;
		/// <summary>
		/// bit_rate_scale and cpb_size_scale are described as 4-bit values but are held in a byte;
		/// their flags say only that a setter ran, not that the stored byte lies in 0 to 15.
		/// </summary>
		private bool bit_rate_scaleFlg = false;
		private bool cpb_size_scaleFlg = false;
		private bool cpb_sizeFlg = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbMpeg4Avc() : base(DbEncodeType.Video_MPEG4AVC) {
			// The base DbVideo constructor has already run with Video_MPEG4AVC before these
			// assignments. Every presence flag is forced to false here, so a new object reports no
			// AVC field as set, even though profileIdc, levelIdc, the size counts and the other
			// numeric fields already hold zero.
			frameMbsOnlyFlag					= false;
			longGOP								= false;
			profileIdcFlg						= false;
			levelIdcFlg							= false;
			frameMbsOnlyFlagFlg					= false;
			longGOPFlg							= false;
			pic_width_in_mbs_minus1Flg			= false;
			pic_height_in_map_units_minus1Flg	= false;
			aspect_ratio_idcFlg					= false;
			entropy_coding_mode_flagFlg			= false;
			bit_rate_scaleFlg					= false;
			cpb_size_scaleFlg					= false;
			cpb_sizeFlg							= false;
			m_isContain3_2PullDownFlg			= false;
			// Both descriptor references start null, and null is the only sign that a descriptor
			// is absent, since neither reference has a presence flag.
			avcVideoDescriptor					= null;
			avcTimingAndHrdDescriptor			= null;
		}

		/// <summary>
		/// Cell Stream 情報(SPS) profile_idcを返す
		/// </summary>
		/// <returns>Cell Stream 情報(SPS) profile_idc</returns>
		public byte GetProfileIdc() {
			// Returns 0 when SetProfileIdc has not been called; check IsProfileIdcFlg first. This
			// value is separate from the profile identifier inside AvcVideoDescriptor, and nothing
			// here keeps the two equal.
			return profileIdc;
		}
		/// <summary>
		/// Cell Stream 情報(SPS) profile_idcを設定する
		/// </summary>
		/// <param name="profileIdc">Cell Stream 情報(SPS) profile_idc</param>
		public void SetProfileIdc(byte profileIdc) {
			// Overwrites any earlier value; calling the setter again leaves the flag true.
			this.profileIdc = profileIdc;
			this.profileIdcFlg = true;
		}
		/// <summary>
		/// Cell Stream 情報(SPS) profile_idcが設定済みかを返す
		/// </summary>
		/// <returns>Cell Stream 情報(SPS) profile_idcが設定済みならtrue</returns>
		public bool IsProfileIdcFlg() {
			return profileIdcFlg;
		}
		/// <summary>
		/// Cell Stream 情報(SPS) level_idcを返す
		/// </summary>
		/// <returns>Cell Stream 情報(SPS) level_idc</returns>
		public byte GetLevelIdc() {
			// Returns 0 when unset. Like the profile identifier, this is stored apart from
			// AvcVideoDescriptor's level identifier and is never compared with it.
			return levelIdc;
		}
		/// <summary>
		/// Cell Stream 情報(SPS) level_idcを設定する
		/// </summary>
		/// <param name="levelIdc">Cell Stream 情報(SPS) level_idc</param>
		public void SetLevelIdc(byte levelIdc) {
			this.levelIdc = levelIdc;
			this.levelIdcFlg = true;
		}
		/// <summary>
		/// Cell Stream 情報(SPS) level_idcが設定済みかを返す
		/// </summary>
		/// <returns>Cell Stream 情報(SPS) level_idcが設定済みならtrue</returns>
		public bool IsLevelIdcFlg() {
			return levelIdcFlg;
		}
		/// <summary>
		/// プログレッシブシーケンスを返す
		/// </summary>
		/// <returns>プログレッシブシーケンス</returns>
		public bool GetFrameMbsOnlyFlag() {
			// False here means either that the field is unset or that the stream is not
			// frame-only; IsFrameMbsOnlyFlagFlg separates the two. The height formula used with
			// pic_height_in_map_units_minus1 needs this as a number, so a caller converts true to
			// 1 and false to 0 before using it.
			return frameMbsOnlyFlag;
		}
		/// <summary>
		/// プログレッシブシーケンスを設定する
		/// </summary>
		/// <param name="frameMbsOnlyFlag">プログレッシブシーケンス</param>
		public void SetFrameMbsOnlyFlag(bool frameMbsOnlyFlag) {
			this.frameMbsOnlyFlag = frameMbsOnlyFlag;
			this.frameMbsOnlyFlagFlg = true;
		}
		/// <summary>
		/// プログレッシブシーケンスが設定済みかを返す
		/// </summary>
		/// <returns>プログレッシブシーケンスが設定済みならtrue</returns>
		public bool IsFrameMbsOnlyFlagFlg() {
			return frameMbsOnlyFlagFlg;
		}
		/// <summary>
		/// GOP長を返す
		/// </summary>
		/// <returns>GOP長</returns>
		public bool GetLongGOP() {
			// Holds only true or false, not a GOP length in pictures, so there is no count to read
			// from it.
			return longGOP;
		}
		/// <summary>
		/// GOP長を設定する
		/// </summary>
		/// <param name="longGOP">GOP長</param>
		public void SetLongGOP(bool longGOP) {
			this.longGOP = longGOP;
			this.longGOPFlg = true;
		}
		/// <summary>
		/// GOP長が設定済みかを返す
		/// </summary>
		/// <returns>GOP長が設定済みならtrue</returns>
		public bool IsLongGOPFlg() {
			return longGOPFlg;
		}
		/// <summary>
		/// image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16を返す
		/// </summary>
		/// <returns>image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16</returns>
		public UInt16 GetPic_width_in_mbs_minus1() {
			// Returns the raw minus-one count in macroblocks, not pixels. Width in pixels is
			// (value + 1) * 16, so a stored 119 gives 120 * 16 = 1920. An unset field returns 0,
			// which would read as 16 pixels if converted without checking
			// IsPic_width_in_mbs_minus1Flg first.
			return pic_width_in_mbs_minus1;
		}
		/// <summary>
		/// image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16を設定する
		/// </summary>
		public void SetPic_width_in_mbs_minus1(UInt16 pic_width_in_mbs_minus1) {
			// Any UInt16 is accepted and stored unchanged. The largest value, 65535, gives (65535
			// + 1) * 16 = 1048576, which does not fit in a UInt16, so work out the pixel width in
			// a wider type such as int.
			this.pic_width_in_mbs_minus1 = pic_width_in_mbs_minus1;
			this.pic_width_in_mbs_minus1Flg = true;
		}
		/// <summary>
		/// image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16が設定済みかを返す
		/// </summary>
		/// <returns>image_width_in_mbs=(Pic_width_in_mbs_minus1 + 1) X 16が設定済みならtrue</returns>
		public bool IsPic_width_in_mbs_minus1Flg() {
			return pic_width_in_mbs_minus1Flg;
		}
		/// <summary>
		/// progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16を返す
		/// </summary>
		/// <returns>progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16</returns>
		public UInt16 GetPic_height_in_map_units_minus1() {
			// Returns the raw minus-one map-unit count. Frame height is (2 - frame_mbs_only_flag)
			// * (value + 1) * 16. With frame_mbs_only_flag 1, a stored 67 gives 1 * 68 * 16 =
			// 1088; with frame_mbs_only_flag 0, a stored 33 gives 2 * 34 * 16 = 1088. Both this
			// field and the frame flag must be set before the height is known.
			return pic_height_in_map_units_minus1;
		}
		/// <summary>
		/// progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16を設定する
		/// </summary>
		public void SetPic_height_in_map_units_minus1(UInt16 pic_height_in_map_units_minus1) {
			// Stores the value without reference to frameMbsOnlyFlag, so the two may be set in
			// either order.
			this.pic_height_in_map_units_minus1 = pic_height_in_map_units_minus1;
			this.pic_height_in_map_units_minus1Flg = true;
		}
		/// <summary>
		/// progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16が設定済みかを返す
		/// </summary>
		/// <returns>progressive_sequenceが1の場合frame_height_in_mbs = (2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16 それ以外は(2 - frame_mbs_only_flag) * (pic_height_in_map_units_minus1 + 1) * 16が設定済みならtrue</returns>
		public bool IsPic_height_in_map_units_minus1Flg() {
			return pic_height_in_map_units_minus1Flg;
		}
		/// <summary>
		/// アスペクトレシオを返す
		/// </summary>
		/// <returns>アスペクトレシオ</returns>
		public UInt16 GetAspect_ratio_idc() {
			// Returns 0 when unset. This UInt16 is kept apart from the aspectRatio byte in
			// DbVideo; setting one does not change the other or its flag.
			return aspect_ratio_idc;
		}
		/// <summary>
		/// アスペクトレシオを設定する
		/// </summary>
		/// <param name="aspect_ratio_idc">アスペクトレシオ</param>
		public void SetAspect_ratio_idc(UInt16 aspect_ratio_idc) {
			this.aspect_ratio_idc = aspect_ratio_idc;
			this.aspect_ratio_idcFlg = true;
		}
		/// <summary>
		/// アスペクトレシオが設定済みかを返す
		/// </summary>
		/// <returns>アスペクトレシオが設定済みならtrue</returns>
		public bool IsAspect_ratio_idcFlg() {
			return aspect_ratio_idcFlg;
		}
		/// <summary>
		/// エントロピーコーディングを返す
		/// </summary>
		/// <returns>エントロピーコーディング</returns>
		public bool GetEntropy_coding_mode_flag() {
			// A false return is ambiguous until IsEntropy_coding_mode_flagFlg confirms that the
			// setter ran.
			return entropy_coding_mode_flag;
		}
		/// <summary>
		/// エントロピーコーディングを設定する
		/// </summary>
		/// <param name="entropy_coding_mode_flag">エントロピーコーディング</param>
		public void SetEntropy_coding_mode_flag(bool entropy_coding_mode_flag) {
			this.entropy_coding_mode_flag = entropy_coding_mode_flag;
			this.entropy_coding_mode_flagFlg = true;
		}
		/// <summary>
		/// エントロピーコーディングが設定済みかを返す
		/// </summary>
		/// <returns>エントロピーコーディングが設定済みならtrue</returns>
		public bool IsEntropy_coding_mode_flagFlg() {
			return entropy_coding_mode_flagFlg;
		}
		/// <summary>
		/// hrd_parameters内bit_rate_scale(4bit)を返す
		/// </summary>
		/// <returns>hrd_parameters内bit_rate_scale(4bit)</returns>
		public byte GetBit_rate_scale() {
			// Returns the byte exactly as set; no masking to four bits is done on the way out.
			return bit_rate_scale;
		}
		/// <summary>
		/// hrd_parameters内bit_rate_scale(4bit)を設定する
		/// </summary>
		/// <param name="bit_rate_scale">hrd_parameters内bit_rate_scale(4bit)</param>
		public void SetBit_rate_scale(byte bit_rate_scale) {
			// The caller must pass a value in 0 to 15 to match the field's 4-bit description; any
			// byte is stored as given.
			this.bit_rate_scale = bit_rate_scale;
			this.bit_rate_scaleFlg = true;
		}
		/// <summary>
		/// hrd_parameters内bit_rate_scale(4bit)が設定済みかを返す
		/// </summary>
		/// <returns>hrd_parameters内bit_rate_scale(4bit)が設定済みならtrue</returns>
		public bool IsBit_rate_scaleFlg() {
			return bit_rate_scaleFlg;
		}
		/// <summary>
		/// hrd_parameters内cpb_size_scale(4bit)を返す
		/// </summary>
		/// <returns>hrd_parameters内cpb_size_scale(4bit)</returns>
		public byte GetcCpb_size_scale() {
			// Pairs with SetCpb_size_scale and IsCpb_size_scaleFlg despite its spelling, and
			// callers must use this exact name.
			return cpb_size_scale;
		}
		/// <summary>
		/// hrd_parameters内cpb_size_scale(4bit)を設定する
		/// </summary>
		/// <param name="cpb_size_scale">hrd_parameters内cpb_size_scale(4bit)を設定する</param>
		public void SetCpb_size_scale(byte cpb_size_scale) {
			this.cpb_size_scale = cpb_size_scale;
			this.cpb_size_scaleFlg = true;
		}
		/// <summary>
		/// hrd_parameters内cpb_size_scale(4bit)が設定済みかを返す
		/// </summary>
		/// <returns>hrd_parameters内cpb_size_scale(4bit)が設定済みならtrue</returns>
		public bool IsCpb_size_scaleFlg() {
			return cpb_size_scaleFlg;
		}
		/// <summary>ビデオディスクリプタを取得する</summary>
		/// <returns>ビデオディスクリプタ</returns>
		public AvcVideoDescriptor GetAvcVideoDescriptor () {
			// Returns the object last passed to SetAvcVideoDescriptor, or null if none has been
			// set or null was passed; test for null before reading from it.
			return avcVideoDescriptor;
		}
		/// <summary>ビデオディスクリプタを設定する</summary>
		/// <param name="avcVideoDescriptor">ビデオディスクリプタ</param>
		public void SetAvcVideoDescriptor (AvcVideoDescriptor avcVideoDescriptor) {
			// Stores the reference, not a copy, so later changes made through the caller's
			// descriptor object show up through the getter. Passing null puts the object back into
			// its no-descriptor state.
			this.avcVideoDescriptor = avcVideoDescriptor;
		}
		/// <summary>タイミングディスクリプタを取得する</summary>
		/// <returns>タイミングディスクリプタ</returns>
		public AvcTimingAndHrdDescriptor GetAvcTimingAndHrdDescriptor () {
			// Returns null until a timing descriptor is set; callers must test for null before
			// use.
			return avcTimingAndHrdDescriptor;
		}
		/// <summary>タイミングディスクリプタを設定する</summary>
		/// <param name="avcTimingAndHrdDescriptor">タイミングディスクリプタ</param>
		public void SetAvcTimingAndHrdDescriptor (AvcTimingAndHrdDescriptor avcTimingAndHrdDescriptor) {
			// Like the video descriptor setter, this keeps a shared reference, and null clears it.
			this.avcTimingAndHrdDescriptor = avcTimingAndHrdDescriptor;
		}
		/// <summary>
		/// hrd_parameters内cpb_sizeを返す
		/// </summary>
		/// <returns>hrd_parameters内cpb_size</returns>
		public UInt64 GetCpb_size() {
			// Returns 0 when unset. This value is stored apart from cpb_size_scale, and neither
			// the getter nor the setter applies any scaling.
			return cpb_size;
		}
		/// <summary>
		/// hrd_parameters内cpb_sizeを設定する
		/// </summary>
		/// <param name="cpb_size">hrd_parameters内cpb_size</param>
		public void SetCpb_size(UInt64 cpb_size) {
			// Accepts the full UInt64 range and raises cpb_sizeFlg whatever the value, including
			// zero.
			this.cpb_size = cpb_size;
			this.cpb_sizeFlg = true;
		}
		/// <summary>
		/// hrd_parameters内cpb_sizeが設定済みかを返す
		/// </summary>
		/// <returns>hrd_parameters内cpb_sizeが設定済みならtrue</returns>
		public bool IsCpb_sizeFlg() {
			return cpb_sizeFlg;
		}
		/// <summary>
		/// 3:2PullDown編集実施有無を取得する
		/// </summary>
		/// <returns>3:2PullDown編集実施有無</returns>
		public bool GetIsContain3_2PullDown () {
			// Returns false both when unset and when set to false; IsIsContain3_2PullDownFlg tells
			// the cases apart.
			return m_isContain3_2PullDown;
		}
		/// <summary>
		/// 3:2PullDown編集実施有無を設定する
		/// </summary>
		/// <param name="isContain3_2PullDown">3:2PullDown編集実施有無</param>
		public void SetIsContain3_2PullDown (bool isContain3_2PullDown) {
			this.m_isContain3_2PullDown = isContain3_2PullDown;
			this.m_isContain3_2PullDownFlg = true;
		}
		/// <summary>3:2PullDown編集実施有無が設定済みかを返す
		/// </summary>
		/// <returns>3:2PullDown編集実施有無が設定済みならtrue</returns>
		public bool IsIsContain3_2PullDownFlg () {
			// Becomes true once SetIsContain3_2PullDown runs, whatever value was passed to it.
			return m_isContain3_2PullDownFlg;
		}
	}

	/// <summary>
	/// Avcビデオディスクリプタデータを保持するクラス
	/// </summary>
	public class AvcVideoDescriptor {
		/// <summary>プロファイル識別子</summary>
		private byte profileIdc;
		/// <summary>レベル識別子</summary>
		private byte levelIdc;
		/// <summary>プロファイル、レベルに対応</summary>
		private bool constraintSet0Flag;
		/// <summary>プロファイル、レベルに対応</summary>
		private bool constraintSet1Flag;
		/// <summary>プロファイル、レベルに対応</summary>
		private bool constraintSet2Flag;
		/// <summary>プロファイル、レベルに対応</summary>
		private byte avcCompatibleFlags;
		/// <summary>静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリーム</summary>
		private bool avcStillPresent;
		/// <summary>無限時間静止画像であることを示す宣言(24時間の符号化静止画像)</summary>
		private bool avc24HourPictureFlag;

		/// <summary>
		/// Presence flags for the descriptor values. Each is raised only by its setter, and no
		/// method in this class clears one.
		/// </summary>
		private bool profileIdcFlg = false;
		private bool levelIdcFlg = false;
		private bool constraintSet0FlagFlg = false;
		private bool constraintSet1FlagFlg = false;
		private bool constraintSet2FlagFlg = false;
		private bool avcCompatibleFlagsFlg = false;
		private bool avcStillPresentFlg = false;
		private bool avc24HourPictureFlagFlg = false;
		
		/// <summary>コンストラクタ</summary>
		public AvcVideoDescriptor () {
			// profileIdc, levelIdc and avcCompatibleFlags are not assigned here and keep 0, so
			// only their flags show whether they were set.
			constraintSet0Flag			= false;
			constraintSet1Flag			= false;
			constraintSet2Flag			= false;
			avcStillPresent				= false;
			avc24HourPictureFlag		= false;
			profileIdcFlg				= false;
			levelIdcFlg					= false;
			constraintSet0FlagFlg		= false;
			constraintSet1FlagFlg		= false;
			constraintSet2FlagFlg		= false;
			avcCompatibleFlagsFlg		= false;
			avcStillPresentFlg			= false;
			avc24HourPictureFlagFlg		= false;
		}
		/// <summary>プロファイル識別子を返す</summary>
		/// <returns>プロファイル識別子</returns>
		public byte GetProfileIdc () {
			// Returns 0 when unset; this is the descriptor's own copy and may differ from the
			// DbMpeg4Avc profile identifier.
			return profileIdc;
		}
		/// <summary>プロファイル識別子を設定する</summary>
		/// <param name="profileIdc">プロファイル識別子</param>
		public void SetProfileIdc (byte profileIdc) {
			this.profileIdc = profileIdc;
			this.profileIdcFlg = true;
		}
		/// <summary>プロファイル識別子が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsProfileIdcFlg () {
			return profileIdcFlg;
		}
		/// <summary>レベル識別子を返す</summary>
		/// <returns>レベル識別子</returns>
		public byte GetLevelIdc () {
			return levelIdc;
		}
		/// <summary>レベル識別子を設定する</summary>
		/// <param name="levelIdc">レベル識別子</param>
		public void SetLevelIdc (byte levelIdc) {
			// Stores the level identifier for this descriptor only; the stream-level value in
			// DbMpeg4Avc is not updated.
			this.levelIdc = levelIdc;
			this.levelIdcFlg = true;
		}
		/// <summary>レベル識別子が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsLevelIdcFlg () {
			return levelIdcFlg;
		}
		/// <summary>プロファイル、レベルに対応を返す</summary>
		/// <returns>プロファイル、レベルに対応</returns>
		public bool GetConstraintSet0Flag () {
			return constraintSet0Flag;
		}
		/// <summary>プロファイル、レベルに対応を設定する</summary>
		/// <param name="constraintSet0Flag">プロファイル、レベルに対応</param>
		public void SetConstraintSet0Flag (bool constraintSet0Flag) {
			// The three constraint-set flags are stored separately, and setting one has no effect
			// on the others or on avcCompatibleFlags.
			this.constraintSet0Flag = constraintSet0Flag;
			this.constraintSet0FlagFlg = true;
		}
		/// <summary>プロファイル、レベルに対応が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsConstraintSet0FlagFlg () {
			return constraintSet0FlagFlg;
		}
		/// <summary>プロファイル、レベルに対応を返す</summary>
		/// <returns>プロファイル、レベルに対応</returns>
		public bool GetConstraintSet1Flag () {
			return constraintSet1Flag;
		}
		/// <summary>プロファイル、レベルに対応を設定する</summary>
		/// <param name="constraintSet1Flag">プロファイル、レベルに対応</param>
		public void SetConstraintSet1Flag (bool constraintSet1Flag) {
			this.constraintSet1Flag = constraintSet1Flag;
			this.constraintSet1FlagFlg = true;
		}
		/// <summary>プロファイル、レベルに対応が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsConstraintSet1FlagFlg () {
			return constraintSet1FlagFlg;
		}
		/// <summary>プロファイル、レベルに対応を返す</summary>
		/// <returns>プロファイル、レベルに対応</returns>
		public bool GetConstraintSet2Flag () {
			return constraintSet2Flag;
		}
		/// <summary>プロファイル、レベルに対応を設定する</summary>
		/// <param name="constraintSet2Flag">プロファイル、レベルに対応</param>
		public void SetConstraintSet2Flag (bool constraintSet2Flag) {
			this.constraintSet2Flag = constraintSet2Flag;
			this.constraintSet2FlagFlg = true;
		}
		/// <summary>プロファイル、レベルに対応が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsConstraintSet2FlagFlg () {
			return constraintSet2FlagFlg;
		}
		/// <summary>プロファイル、レベルに対応を返す</summary>
		/// <returns>プロファイル、レベルに対応</returns>
		public byte GetAvcCompatibleFlags () {
			// Returns the whole byte as stored; no bits are extracted from it or checked.
			return avcCompatibleFlags;
		}
		/// <summary>プロファイル、レベルに対応を設定する</summary>
		/// <param name="avcCompatibleFlags">プロファイル、レベルに対応</param>
		public void SetAvcCompatibleFlags (byte avcCompatibleFlags) {
			// Any byte is accepted, and the flag is raised even for 0.
			this.avcCompatibleFlags = avcCompatibleFlags;
			this.avcCompatibleFlagsFlg = true;
		}
		/// <summary>プロファイル、レベルに対応が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsAvcCompatibleFlagsFlg () {
			return avcCompatibleFlagsFlg;
		}
		/// <summary>静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリームを返す</summary>
		/// <returns>静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリーム</returns>
		public bool GetAvcStillPresent () {
			// False is returned both when unset and when explicitly set false; check
			// IsAvcStillPresentFlg.
			return avcStillPresent;
		}
		/// <summary>静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリームを設定する</summary>
		/// <param name="avcStillPresent">静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリーム</param>
		public void SetAvcStillPresent (bool avcStillPresent) {
			this.avcStillPresent = avcStillPresent;
			this.avcStillPresentFlg = true;
		}
		/// <summary>静止画像であるとみなしてよいISO/IEC14496-10符号化ビデオストリームが設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsAvcStillPresentFlg () {
			return avcStillPresentFlg;
		}
		/// <summary>無限時間静止画像であることを示す宣言を返す</summary>
		/// <returns>無限時間静止画像であることを示す宣言</returns>
		public bool GetAvc24HourPictureFlag () {
			// Stored apart from avcStillPresent; nothing here requires one to be true when the
			// other is.
			return avc24HourPictureFlag;
		}
		/// <summary>無限時間静止画像であることを示す宣言を設定する</summary>
		/// <param name="avc24HourPictureFlag">無限時間静止画像であることを示す宣言</param>
		public void SetAvc24HourPictureFlag (bool avc24HourPictureFlag) {
			this.avc24HourPictureFlag = avc24HourPictureFlag;
			this.avc24HourPictureFlagFlg = true;
		}
		/// <summary>無限時間静止画像であることを示す宣言が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsAvc24HourPictureFlagFlg () {
			return avc24HourPictureFlagFlg;
		}
	}

	/// <summary>
	/// AVCタイミングレートディスクリプタを保持するクラス
	/// </summary>
	public class AvcTimingAndHrdDescriptor {
		/// <summary>Hrd管理有効フラグ</summary>
		private bool hrdManagementValidFlag;
		/// <summary>ビットストリームにタイミング情報が含まれているか否かを示すフラグ</summary>
		private bool pictureAndTimingInfoPreset;
		/// <summary>クロック精度90kHz指定有無</summary>
		private bool b90kHzFlag;
		/// <summary>NumUnitsInTick/time_scaleの比</summary>
		private UInt64 ulN;
		/// <summary>time_scaleの値</summary>
		private UInt64 ulK;
		/// <summary>NumUnitsInTickの値</summary>
		private UInt64 numUnitsInTick;
		/// <summary>固定フレームレートであれば1、それ以外は0</summary>
		private bool fixedFrameRateFlag;
		/// <summary>Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示す</summary>
		private bool temporalPocFlag;
		/// <summary>フレームレートが表示フィールド間隔とどのように関係するかを示している</summary>
		private bool pictureToDisplayConversionFlag;

		/// <summary>
		/// Presence flags for the timing values, each false until its setter runs.
		/// </summary>
		private bool hrdManagementValidFlagFlg = false;
		private bool pictureAndTimingInfoPresetFlg = false;
		private bool b90kHzFlagFlg = false;
		private bool ulNFlg = false;
		private bool ulKFlg = false;
		private bool numUnitsInTickFlg = false;
		private bool fixedFrameRateFlagFlg = false;
		private bool temporalPocFlagFlg = false;
		private bool pictureToDisplayConversionFlagFlg = false;

		/// <summary>コンストラクタ</summary>
		public AvcTimingAndHrdDescriptor () {
			// ulN, ulK and numUnitsInTick are not assigned here and keep 0, so a zero read from
			// GetN, GetK or GetNumUnitsInTick is meaningful only when its flag is set.
			hrdManagementValidFlag				= false;
			pictureAndTimingInfoPreset			= false;
			b90kHzFlag							= false;
			fixedFrameRateFlag					= false;
			temporalPocFlag						= false;
			pictureToDisplayConversionFlag		= false;
			hrdManagementValidFlagFlg			= false;
			pictureAndTimingInfoPresetFlg		= false;
			b90kHzFlagFlg						= false;
			ulNFlg								= false;
			ulKFlg								= false;
			numUnitsInTickFlg					= false;
			fixedFrameRateFlagFlg				= false;
			temporalPocFlagFlg					= false;
			pictureToDisplayConversionFlagFlg	= false;
		}

		/// <summary>Hrd管理有効フラグを返す</summary>
		/// <returns>Hrd管理有効フラグ</returns>
		public bool GetHrdManagementValidFlag () {
			return hrdManagementValidFlag;
		}
		/// <summary>Hrd管理有効フラグを設定する</summary>
		/// <param name="hrdManagementValidFlag">Hrd管理有効フラグ</param>
		public void SetHrdManagementValidFlag (bool hrdManagementValidFlag) {
			// The stored value has no effect on which other timing fields may be set.
			this.hrdManagementValidFlag = hrdManagementValidFlag;
			this.hrdManagementValidFlagFlg = true;
		}
		/// <summary>Hrd管理有効フラグが設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsHrdManagementValidFlagFlg () {
			return hrdManagementValidFlagFlg;
		}
		/// <summary>ビットストリームにタイミング情報が含まれているか否かを示すフラグを返す</summary>
		/// <returns>ビットストリームにタイミング情報が含まれているか否かを示すフラグ</returns>
		public bool GetPictureAndTimingInfoPreset () {
			return pictureAndTimingInfoPreset;
		}
		/// <summary>ビットストリームにタイミング情報が含まれているか否かを示すフラグを設定する</summary>
		/// <param name="pictureAndTimingInfoPreset">ビットストリームにタイミング情報が含まれているか否かを示すフラグ</param>
		public void SetPictureAndTimingInfoPreset (bool pictureAndTimingInfoPreset) {
			// Setting this to false does not clear values already stored by other setters; each
			// field keeps its own value and flag.
			this.pictureAndTimingInfoPreset = pictureAndTimingInfoPreset;
			this.pictureAndTimingInfoPresetFlg = true;
		}
		/// <summary>ビットストリームにタイミング情報が含まれているか否かを示すフラグが設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsPictureAndTimingInfoPresetFlg () {
			return pictureAndTimingInfoPresetFlg;
		}
		/// <summary>クロック精度90kHz指定有無を返す</summary>
		/// <returns>クロック精度90kHz指定有無</returns>
		public bool Get90kHzFlag () {
			// Returns false when unset; Is90kHzFlagFlg tells an unset flag from an explicit false.
			return b90kHzFlag;
		}
		/// <summary>クロック精度90kHz指定有無を設定する</summary>
		/// <param name="b90kHzFlag">クロック精度90kHz指定有無</param>
		public void Set90kHzFlag (bool b90kHzFlag) {
			this.b90kHzFlag = b90kHzFlag;
			this.b90kHzFlagFlg = true;
		}
		/// <summary>クロック精度90kHz指定有無が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool Is90kHzFlagFlg () {
			return b90kHzFlagFlg;
		}
		/// <summary>NumUnitsInTick/time_scaleの比を返す</summary>
		/// <returns>NumUnitsInTick/time_scaleの比</returns>
		public UInt64 GetN () {
			// GetN, GetK and GetNumUnitsInTick each return their own field; nothing here derives
			// one value from another or checks that they agree.
			return ulN;
		}
		/// <summary>NumUnitsInTick/time_scaleの比を設定する</summary>
		/// <param name="ulN">NumUnitsInTick/time_scaleの比</param>
		public void SetN (UInt64 ulN) {
			this.ulN = ulN;
			this.ulNFlg = true;
		}
		/// <summary>NumUnitsInTick/time_scaleの比が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsNFlg () {
			return ulNFlg;
		}
		/// <summary>time_scaleの値を返す</summary>
		/// <returns>time_scaleの値</returns>
		public UInt64 GetK () {
			return ulK;
		}
		/// <summary>time_scaleの値を設定する</summary>
		/// <param name="ulK">time_scaleの値</param>
		public void SetK (UInt64 ulK) {
			// Zero is accepted and flagged as set like any other value.
			this.ulK = ulK;
			this.ulKFlg = true;
		}
		/// <summary>time_scaleの値が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsKFlg () {
			return ulKFlg;
		}
		/// <summary>NumUnitsInTickの値を返す</summary>
		/// <returns>NumUnitsInTickの値</returns>
		public UInt64 GetNumUnitsInTick () {
			return numUnitsInTick;
		}
		/// <summary>NumUnitsInTickの値を設定する</summary>
		/// <param name="numUnitsInTick">NumUnitsInTickの値</param>
		public void SetNumUnitsInTick (UInt64 numUnitsInTick) {
			// Stored and flagged on its own, without reference to N or K.
			this.numUnitsInTick = numUnitsInTick;
			this.numUnitsInTickFlg = true;
		}
		/// <summary>NumUnitsInTickの値が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsNumUnitsInTickFlg () {
			return numUnitsInTickFlg;
		}
		/// <summary>固定フレームレートであれば1、それ以外は0を返す</summary>
		/// <returns>固定フレームレートであれば1、それ以外は0</returns>
		public bool GetFixedFrameRateFlag () {
			// The stored bool stands for the 1 or 0 in the field description: true for 1, false
			// for 0.
			return fixedFrameRateFlag;
		}
		/// <summary>固定フレームレートであれば1、それ以外は0を設定する</summary>
		/// <param name="fixedFrameRateFlag">固定フレームレートであれば1、それ以外は0</param>
		public void SetFixedFrameRateFlag (bool fixedFrameRateFlag) {
			this.fixedFrameRateFlag = fixedFrameRateFlag;
			this.fixedFrameRateFlagFlg = true;
		}
		/// <summary>固定フレームレートであれば1、それ以外は0が設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsFixedFrameRateFlagFlg () {
			return fixedFrameRateFlagFlg;
		}
		/// <summary>Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示すを返す</summary>
		/// <returns>Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示す</returns>
		public bool GetTemporalPocFlag () {
			return temporalPocFlag;
		}
		/// <summary>Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示すを設定する</summary>
		/// <param name="temporalPocFlag">Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示す</param>
		public void SetTemporalPocFlag (bool temporalPocFlag) {
			// Overwrites any earlier value and leaves the flag raised.
			this.temporalPocFlag = temporalPocFlag;
			this.temporalPocFlagFlg = true;
		}
		/// <summary>Picture Order Counts(POC)はフィールドまたはフレーム内において時間的に変動する事を示すが設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsTemporalPocFlagFlg () {
			return temporalPocFlagFlg;
		}
		/// <summary>フレームレートが表示フィールド間隔とどのように関係するかを示しているを返す</summary>
		/// <returns>フレームレートが表示フィールド間隔とどのように関係するかを示している</returns>
		public bool GetPictureToDisplayConversionFlag () {
			return pictureToDisplayConversionFlag;
		}
		/// <summary>フレームレートが表示フィールド間隔とどのように関係するかを示しているを設定する</summary>
		/// <param name="pictureToDisplayConversionFlag">フレームレートが表示フィールド間隔とどのように関係するかを示している</param>
		public void SetPictureToDisplayConversionFlag (bool pictureToDisplayConversionFlag) {
			this.pictureToDisplayConversionFlag = pictureToDisplayConversionFlag;
			this.pictureToDisplayConversionFlagFlg = true;
		}
		/// <summary>フレームレートが表示フィールド間隔とどのように関係するかを示しているが設定済みかを返す</summary>
		/// <returns>設定済み真偽値</returns>
		public bool IsPictureToDisplayConversionFlagFlg () {
			// As with every flag in these classes, this stays true once the setter has run, since
			// nothing resets it.
			return pictureToDisplayConversionFlagFlg;
		}
	}
}
