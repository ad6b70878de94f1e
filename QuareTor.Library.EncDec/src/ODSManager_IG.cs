/*
 * Tracks the object segments of an interactive graphics epoch. In decode mode GetNewODS collects
 * each parsed segment into m_odsList. In encode mode RegistODS groups still images into
 * ODSIDSequence objects. NumberingObjectID then numbers them through one shared counter and links
 * their ends into a single forward/backward chain, and MakeODSPhisicalRow rebuilds m_odsList
 * ordered by display group. GetObjectIDRef looks images up in m_odsList or walks that chain for a
 * matching run of objects, so those two steps must run first. A per-epoch image set keyed by image
 * ID lets ReplaceStillImagesForEpochContinue swap assets when an epoch continues from a previous
 * stream file, and SetODSRelativePTS stamps decode and presentation times.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Epoch of Presentation Graphics Streamのアイテムを管理するクラス
	/// </summary>
	public class ODSManager_IG : ODSManager
	{
		#region protected field

		/// <summary>
		/// Copied into m_maxNumberOfODSs by the constructor; GetNewODS returns null once this count
		/// is reached, and MakeODSPhisicalRow fails when its rebuilt list exceeds it.
		/// </summary>
		protected const ushort MAX_NUMBER_OF_ODS = 4096;

		/// <summary>
		/// 16 × 1024 × 1024 = 16,777,216, handed to the base class as the decoded object buffer
		/// size.
		/// </summary>
		private const uint SIZEOF_DECODED_OBJECT_BUFFER = 16*1024*1024;

		#endregion

		#region private field

		/// <summary>
		/// ODSIDSequence objects in registration order; this order fixes both the ID numbering and
		/// the order in which each group's objects are gathered.
		/// </summary>
		private ArrayList	m_idSequenceList = null;
		/// <summary>
		/// Head and tail of the chain built by NumberingObjectID; GetObjectID_Array walks from the
		/// head when searching forward and from the tail when searching backward.
		/// </summary>
		private Segment_ODS_IG	m_firstIDODS = null;
		private Segment_ODS_IG	m_lastIDODS = null;

		/// <summary>
		/// Only in EncDecMode.Dec does GetNewODS keep the segments it creates in m_odsList.
		/// </summary>
		private EncDecMode		m_mode = EncDecMode.UnKnown;

		/// <summary>
		/// Keys are image IDs; RegistStillImagesInEpoch checks Contains before Add because
		/// SortedList.Add throws on a duplicate key.
		/// </summary>
		private SortedList			m_stillImageListOfEpoch = null;	// ODSに含まれる全PNGが重複なく含まれているリスト

		/// <summary>
		/// ReplaceStillImagesForEpochContinue does nothing unless this is true.
		/// </summary>
		private bool				m_epochContinueing = false;

		/// <summary>
		/// SetODSRelativePTS divides decode durations by this value when advancing its time cursor;
		/// 1.0 leaves them unchanged.
		/// </summary>
		private float	m_bitRateAdjustment = 1.0f;

		/// <summary>
		/// Group boundary markers, reset and set by MakeODSPhisicalRow and read by
		/// GetLastODS_multiPlexed.
		/// </summary>
		private Segment_ODS_IG m_grp_1_1_last_ods = null;
		private Segment_ODS_IG m_grp_1_2_last_ods = null;
		private Segment_ODS_IG m_grp_1_3_first_ods = null;
		private Segment_ODS_IG m_grp_1_3_last_ods = null;
		private Segment_ODS_IG m_first_ods = null;

		#endregion


		#region 構築/消滅/初期化

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="assetFactory"></param>
		/// <param name="esFileName"></param>
		public ODSManager_IG( EncDecMode mode,  AssetFactory assetFactory, string esFileName ) : 
														base(CodingType.InteractiveGraphics, assetFactory, esFileName)
		{
			m_maxNumberOfODSs = MAX_NUMBER_OF_ODS;

			m_idSequenceList = new ArrayList();

			m_mode = mode;

			m_decodedObjectBufferSize = SIZEOF_DECODED_OBJECT_BUFFER;

			m_stillImageListOfEpoch = new SortedList();

		}

		/// <summary>
		/// 消滅
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();

			m_stillImageListOfEpoch.Clear();
			m_stillImageListOfEpoch = null;

			this.m_idSequenceList.Clear();
			this.m_idSequenceList = null;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialyze()
		{
			// 親クラスを初期化
			base.Initialyze();

			// Only the sequence list is replaced; the chain head and tail and the epoch image set
			// keep their values.
			this.m_idSequenceList = new ArrayList();
		}

		#endregion


		#region 新しいODSを取得

		/// <summary>
		/// ODSのビット解析でODSオブジェクトを取得するが本メソッドで使われる
		/// ここでは、virtual関数とすることで、
		/// 派生クラスでSegment_ODSの派生オブジェクトを取得できるようにしている。
		/// </summary>
		/// <returns></returns>
		public override Segment_ODS GetNewODS()
		{
			// Check Overflow OD
			if ( this.NumberOfODS == m_maxNumberOfODSs )
			{
				// A null return means the object limit is reached, so callers must check for it.
				return null;
			}

			// Every new segment is built on the shared m_segmentDataBuff.
			Segment_ODS_IG ods = new Segment_ODS_IG(null, m_segmentDataBuff);

			// In encode mode the caller keeps the segment; m_odsList is rebuilt later by
			// MakeODSPhisicalRow.
			if ( ods != null && m_mode == EncDecMode.Dec )
			{
				this.m_odsList.Add(ods);
			}
			return ods;
		}

		#endregion


		#region ODSを登録

		/// <summary>
		/// 登録
		/// </summary>
		/// <param name="imageList"></param>
		/// <param name="group"></param>
		/// <param name="start_object_id_ref"></param>
		/// <param name="end_object_id_ref"></param>
		/// <returns></returns>
		public AuthAppResult RegistODS(bool isNewEpoch, ArrayList imageList, ODSGroup group, ref ushort start_object_id_ref, ref ushort end_object_id_ref)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			LocalResult local_result = LocalResult.Impossible;
			bool	isPartialContain = false;
			PartialContainInf prev_contain_inf = new PartialContainInf();

			// An empty or null list registers nothing and returns 0xffff for both references as
			// the "no object" value.
			if ( imageList == null || imageList.Count == 0 )
			{
				start_object_id_ref = 0xffff;
				end_object_id_ref = 0xffff;
				return result;
			}

			// エポック内にオブジェクトの登録がない場合
			if ( !isNewEpoch )
			{
				// A continuing display set may only reuse objects already in m_odsList;
				// GetObjectIDRef is called with isNewEpoch false, so a miss logs an error and
				// returns ImpossibleObjectUpdate.
				return RegistODS_ForContinuousDisplaySet(imageList, group, ref start_object_id_ref, ref end_object_id_ref);
			}


			prev_contain_inf.Initialyze();


			PartialContainInf contain_inf = new PartialContainInf();
			// SegmentID_SequenceList内の全てのSegmentIDSequenceに対して登録チェック
			for ( int i = 0;  i < m_idSequenceList.Count;  i++ )
			{
				ODSIDSequence sequence = (ODSIDSequence) m_idSequenceList[i];

				// The first sequence that already holds every image ends the search; contain_inf
				// is passed by reference and filled by each IsAddOK call.
				if ( (local_result = sequence.IsAddOK(imageList, ref contain_inf)) == LocalResult.ContainAll )
				{
					break;
				}
				else if ( local_result == LocalResult.ContainPartial )
				{
					// The strict comparison keeps the earliest sequence on ties, e.g. partial
					// matches of 2, 3 and 3 images select the second sequence.
					if ( prev_contain_inf.numberOfContain < contain_inf.numberOfContain )
					{
						prev_contain_inf = contain_inf;
						prev_contain_inf.idSequence = sequence;
					}
					isPartialContain = true;
				}

			}

			// local_result is ContainAll only after the break; then nothing is registered and the
			// reference arguments are left untouched.
			if ( local_result == LocalResult.ContainAll )
			{
					return result;
			}
			else if ( isPartialContain )
			{
				// The images are merged into the best partially matching sequence, using the
				// contain information recorded for it.
				if ( !(result = prev_contain_inf.idSequence.Add(imageList, group, prev_contain_inf)).IsResultSuccess )
				{
					return result;
				}
			}
			else
			{
				// With no full or partial match, a new sequence is appended at the end of the
				// list, so NumberingObjectID numbers it after all existing ones.
				ODSIDSequence sequence = new ODSIDSequence(this);

				if ( !(result = sequence.Regist(imageList, group)).IsResultSuccess )
				{
					return result;
				}

				// 新規SegmentIDSequenceをSegmentID_SequenceListに登録
				m_idSequenceList.Add(sequence);
			}

			return result;
		}

		/// <summary>
		/// ImageListとEpochが持っているbitmap_listを比較して、
		/// 未登録のものをEpochが持っているbitmap_listに登録する
		/// </summary>
		/// <param name="imageList"></param>
		public void RegistStillImagesInEpoch( ArrayList imageList )
		{
			if ( imageList != null )
			{
				foreach ( StillImage image in imageList )
				{
					// An ID already present keeps its first image, and the new image is ignored.
					if ( !this.m_stillImageListOfEpoch.Contains(image.ID) )
					{
						m_stillImageListOfEpoch.Add(image.ID, image);
					}
				}
			}
		}

		/// <summary>
		/// imageがEpochが持っているbitmap_listに未登録なら登録する
		/// </summary>
		/// <param name="image"></param>
		public void RegistStillImagesInEpoch( StillImage image )
		{
			// A null image is ignored, and an already present ID is not replaced.
			if ( image != null && !this.m_stillImageListOfEpoch.Contains(image.ID) )
			{
				m_stillImageListOfEpoch.Add(image.ID, image);
			}
		}

		/// <summary>
		/// 重複がの場合に有り得る、ResultはSegmentBase.ContainAll
		/// </summary>
		/// <param name="image"></param>
		/// <param name="object_id_ref"></param>
		/// <returns></returns>
		public AuthAppResult RegistODS(bool isNewEpoch, StillImage image, ODSGroup group, ref ushort object_id_ref)
		{
			// Unlike the list overload, a single image never uses partial matching: it is either
			// already contained, starts the first sequence, or is added to sequence 0.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			LocalResult	local_result = LocalResult.Impossible;
			PartialContainInf contain_inf = new PartialContainInf();

			if ( image == null )
			{
				object_id_ref = 0xffff;
				return result;
			}

			// エポック内にオブジェクトの登録がない場合
			if ( !isNewEpoch )
			{
				return RegistODS_ForContinuousDisplaySet(image, group, ref object_id_ref);
			}

			// SegmentID_SequenceList内の全てのSegmentIDSequenceに対して登録チェック
			for ( int i = 0;  i < m_idSequenceList.Count;  i++ )
			{
				ODSIDSequence sequence = (ODSIDSequence) m_idSequenceList[i];

				if ( (local_result = sequence.IsAddOK(image, ref contain_inf)) == LocalResult.ContainAll )
				{
					break;
				}
			}

			if ( local_result == LocalResult.ContainAll )
			{
				return result;
			}
			else if ( m_idSequenceList.Count == 0 )
			{
				ODSIDSequence sequence = new ODSIDSequence(this);

				if ( !(result = sequence.Regist(image, group)).IsResultSuccess )
				{
					return result;
				}

				// 新規SegmentIDSequenceをSegmentID_SequenceListに登録
				m_idSequenceList.Add(sequence);
			}
			else if ( !(result = ((ODSIDSequence) m_idSequenceList[0]).Add(image, group)).IsResultSuccess )
			{
				return result;
			}
			return result;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="image"></param>
		/// <param name="group"></param>
		/// <param name="object_id_ref"></param>
		/// <returns></returns>
		private AuthAppResult RegistODS_ForContinuousDisplaySet(StillImage image, ODSGroup group, ref ushort object_id_ref)
		{
			// isNewEpoch is passed as false, so a miss is reported as ImpossibleObjectUpdate
			// rather than a plain Error.
			return GetObjectIDRef(false, group, image, ref object_id_ref);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="imageList"></param>
		/// <param name="group"></param>
		/// <param name="start_object_id_ref"></param>
		/// <param name="end_object_id_ref"></param>
		/// <returns></returns>
		private AuthAppResult RegistODS_ForContinuousDisplaySet(ArrayList imageList, ODSGroup group, ref ushort start_object_id_ref, ref ushort end_object_id_ref)
		{
			return	GetObjectIDRef(false, group, imageList, ref start_object_id_ref, ref end_object_id_ref);
		}


		/// <summary>
		/// 
		/// </summary>
		public void NumberingObjectID()
		{
			// The counter is passed by reference, so each sequence continues numbering from where
			// the previous one stopped.
			ushort id = 0;

			for ( int i = 0;  i < m_idSequenceList.Count;  i++ )
			{
				ODSIDSequence sequence = (ODSIDSequence) m_idSequenceList[i];

				sequence.NumberingObjectID(ref id);
				
				if ( i == 0 )
				{
					m_firstIDODS = sequence.FirstIDODS;
					m_lastIDODS = sequence.LastIDODS;
				}
				else
				{
					// Splices this sequence onto the chain: the previous tail points forward to
					// this head, this head points back to it, and this sequence's tail becomes the
					// new chain tail.
					m_lastIDODS.ForwardIDODS = sequence.FirstIDODS;
					sequence.FirstIDODS.BackwardIDODS = m_lastIDODS;
					m_lastIDODS = sequence.LastIDODS;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public AuthAppResult MakeODSPhisicalRow()
		{
			int prclIdx = 0;
			// A fresh list replaces whatever m_odsList held, including segments collected by
			// GetNewODS.
			this.m_odsList = new ArrayList();

			// The markers are cleared so that values from an earlier call cannot remain when a
			// group turns out empty.
			m_grp_1_1_last_ods = null;
			m_grp_1_2_last_ods = null;
			m_grp_1_3_first_ods = null;
			m_grp_1_3_last_ods = null;
			m_first_ods = null;


			// The order of these calls is the physical order of the objects: in-effect first-page
			// objects first, undefined-group objects last.
			GetODSListByGroup(ODSGroup.FirstPageInEffect, m_odsList);
			if ( m_odsList.Count > 0 )
			{
				m_grp_1_1_last_ods = (Segment_ODS_IG) m_odsList[m_odsList.Count - 1];
			}

			// prclIdx holds the count before each group is appended; a changed count means that
			// group added objects.
			prclIdx = m_odsList.Count;

			GetODSListByGroup(ODSGroup.FirstPageDefaultValidButtonNormal, m_odsList);
			if ( m_odsList.Count != prclIdx )
			{
				m_grp_1_2_last_ods = (Segment_ODS_IG) m_odsList[m_odsList.Count - 1];
			}

			prclIdx = m_odsList.Count;

			// Group 1_3 spans two groups: its first marker is the first selected-state object, and
			// its last marker may be moved on by the valid-button-selected group. Example: counts
			// 2, 5, 7, 9 after the four groups give markers at indices 1, 4, 5 and 8.
			GetODSListByGroup(ODSGroup.FirstPageDefaultSelectedButtonSelected, m_odsList);
			if ( m_odsList.Count != prclIdx )
			{
				m_grp_1_3_first_ods = (Segment_ODS_IG) m_odsList[prclIdx];
				m_grp_1_3_last_ods = (Segment_ODS_IG) m_odsList[m_odsList.Count - 1];
			}

			prclIdx = m_odsList.Count;

			GetODSListByGroup(ODSGroup.FirstPageDefaultValidButtonSelected, m_odsList);
			if ( m_odsList.Count != prclIdx )
			{
				m_grp_1_3_last_ods = (Segment_ODS_IG) m_odsList[m_odsList.Count - 1];
			}


			// The remaining groups are appended without recording any markers.
			GetODSListByGroup(ODSGroup.FirstPageDefaultValidButtonActivated, m_odsList);

			GetODSListByGroup(ODSGroup.FirstPageElse, m_odsList);

			GetODSListByGroup(ODSGroup.Else, m_odsList);

			GetODSListByGroup(ODSGroup.NotDefined, m_odsList);

			// The list and markers stay filled even when the limit is exceeded; only the result
			// code reports the failure.
			if ( m_odsList.Count > this.m_maxNumberOfODSs )
			{
				LogCtrl.OutPutByKey
					(
					LogWindowType.Result,
					LogType.Error,
					"NumberOfObjectsInADisplaySetExceedsMaximum",
					this.m_maxNumberOfODSs
					);

				return new AuthAppResult( AuthAppResultCode.ExceedMaxNumberOfObject );
			}

			if ( m_odsList.Count != 0 )
			{
				m_first_ods = (Segment_ODS_IG) m_odsList[0];
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Deflate圧縮前のPresentation Graphics Streamを作成するにあたって
		/// Multiplexed Stream 対応
		/// </summary>
		/// <returns></returns>
		public Segment_ODS GetLastODS_multiPlexed()
		{
			Segment_ODS retODS = null;

			// Priority is the first object of group 1_3, then its last object (set alone when only
			// the valid-button-selected group had objects), then the last of 1_2, then the last of
			// 1_1, and finally the first object overall, which is null for an empty list.
			if ( m_grp_1_3_first_ods != null )
			{
				retODS = m_grp_1_3_first_ods;
			}
			else if ( m_grp_1_3_last_ods != null )
			{
				retODS = m_grp_1_3_last_ods;
			}
			else if ( m_grp_1_2_last_ods != null )
			{
				retODS = m_grp_1_2_last_ods;
			}
			else if ( m_grp_1_1_last_ods != null )
			{
				retODS = m_grp_1_1_last_ods;
			}
			else
			{
				retODS = m_first_ods;
			}

			return retODS;
		}

		/// <summary>
		/// Deflate圧縮用Presentation Graphics Streamを作成するにあたって
		/// </summary>
		/// <returns></returns>
		public new Segment_ODS GetLastODS()
		{
			// Hides the base method with new, so the call goes to the base only when made through
			// this type.
			return base.GetLastODS();
		}


		/// <summary>
		/// 同一Coded_Data_Bufferにそれぞれ異なるgroup_idで入れ替えていたものを
		/// 上書きの様な入れ替えをする場合、
		/// 別のODSが同一id_refを使用出来る為、問題が起こる
		/// そのため、ODSのグループをNotDefineにしてから
		/// 次のCoded_Data_Bufferに入れ替えていたものを
		/// 上書きの様に入れ替える。
		/// </summary>
		public void ChangeDisplaySet()
		{
			// Group assignment in GetObjectIDRef only tags objects whose group is NotDefined, so
			// resetting every object here lets the next display set assign its own groups.
			for ( int i = 0;  i < m_odsList.Count;  i++ )
			{
				Segment_ODS_IG ods = (Segment_ODS_IG) this.m_odsList[i];
				ods.Group = ODSGroup.NotDefined;
			}
		}

		#endregion


		#region ODSのIDを取得

		/// <summary>
		/// 
		/// </summary>
		/// <param name="image"></param>
		/// <param name="object_id_ref"></param>
		/// <returns></returns>
		public AuthAppResult GetObjectIDRef(bool isNewEpoch, StillImage image, ref ushort object_id_ref)
		{		
			// NotDefined means the lookup never tags any object with a group.
			return	GetObjectIDRef(isNewEpoch, ODSGroup.NotDefined, image, ref object_id_ref);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="imageList"></param>
		/// <param name="start_object_id_ref"></param>
		/// <param name="end_object_id_ref"></param>
		/// <returns></returns>
		public AuthAppResult GetObjectIDRef(bool isNewEpoch, ArrayList imageList, ref ushort start_object_id_ref, ref ushort end_object_id_ref)
		{
			return	GetObjectIDRef(isNewEpoch, ODSGroup.NotDefined, imageList, ref start_object_id_ref, ref end_object_id_ref);
		}

		#endregion

		#region private

		/// <summary>
		/// 
		/// </summary>
		/// <param name="image"></param>
		/// <param name="object_id"></param>
		/// <returns></returns>
		private AuthAppResult GetObjectIDRef(bool isNewEpoch, ODSGroup group, StillImage image, ref ushort object_id)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// A miss therefore returns object ID 0 together with an error code.
			object_id = 0x0000;

			// リストからコンテナのIDRefを求める
			for ( int i = 0;  i < m_odsList.Count;  i++ )
			{
				Segment_ODS_IG ods = (Segment_ODS_IG) m_odsList[i];

				// An object matches by asset ID or by equal image hash; each object's asset is
				// cast to StillImage.
				if ( ods.ImageAssetID == image.ID || ObjectHash.HashCmp(((StillImage)ods.Asset).HashValue, image.HashValue) )
				{
					object_id = ods.ID;
					// group assign, definite
					if ( group != ODSGroup.NotDefined && ods.Group == ODSGroup.NotDefined )
					{
						ods.Group = group;
					}
					result.Code = AuthAppResultCode.Success;
					break;
				}
			}

			// When isNewEpoch is true, a miss returns the Error code without logging.
			if ( !result.IsResultSuccess && !isNewEpoch)
			{
				LogCtrl.OutPutByKey
					(
					LogWindowType.Result,
					LogType.Error,
					"ItIsNotPossibleToReferTheDifferentObjectFromPreviousDisplaySet"
					);

				result.Code = AuthAppResultCode.ImpossibleObjectUpdate;
			}
			return result;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="isNewEpoch"></param>
		/// <param name="group"></param>
		/// <param name="imageList"></param>
		/// <param name="start_object_id_ref"></param>
		/// <param name="end_object_id_ref"></param>
		/// <returns></returns>
		public AuthAppResult GetObjectIDRef(bool isNewEpoch, ODSGroup group, ArrayList imageList, ref ushort start_object_id_ref, ref ushort end_object_id_ref)
		{
			// An empty list gives 0xffff for both references; a single image skips the chain
			// search and uses the m_odsList scan, with end equal to start.
			if ( imageList.Count == 0 )
			{
				start_object_id_ref = 0xffff;
				end_object_id_ref = 0xffff;
				return new AuthAppResult( AuthAppResultCode.Success );
			}
			else if ( imageList.Count == 1 )
			{
				AuthAppResult result = null;
				if ( !(result = GetObjectIDRef(isNewEpoch, group, (StillImage)imageList[0], ref start_object_id_ref)).IsResultSuccess )
				{
					return result;
				}
				end_object_id_ref = start_object_id_ref;
				return result;
			}

			// Looks for a run first along the forward links and then along the backward links;
			// only if both fail is the request rejected.
			if
				(	GetObjectID_Array(Direction.Forward, group, imageList, ref start_object_id_ref, ref
								end_object_id_ref) != LocalResult.ContainAll
								)
			{
				if
					(	GetObjectID_Array(Direction.Backward, group, imageList, ref start_object_id_ref,
													ref end_object_id_ref) != LocalResult.ContainAll
													)
				{
					if ( !isNewEpoch )
					{
						LogCtrl.OutPutByKey
							(
							LogWindowType.Result,
							LogType.Error,
							"ItIsNotPossibleToReferTheDifferentObjectFromPreviousDisplaySet"
							);

						return new AuthAppResult
							(
							AuthAppResultCode.ImpossibleObjectUpdate
							);
					}
					else
					{
						LogCtrl.OutPutByKey
							(
							LogWindowType.Result,
							LogType.Error,
							"InternalError_GetObjectID"
							);
						return new AuthAppResult
							(
							AuthAppResultCode.Error
							);
					}
				}
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="imageList"></param>
		/// <param name="start_object_id_ref"></param>
		/// <param name="end_object_id_ref"></param>
		/// <returns></returns>
		private LocalResult GetObjectID_Array(Direction direction, ODSGroup group, ArrayList imageList, ref ushort start_object_id_ref, ref ushort end_object_id_ref)
		{
			LocalResult local_result = LocalResult.Impossible;

			StillImage image1 = (StillImage) imageList[0];

			Segment_ODS_IG startODS = null;

			if ( direction == Direction.Forward )
			{
				// The chain exists only after NumberingObjectID; with a null head the loop does
				// not run and Impossible is returned.
				startODS = this.m_firstIDODS;
			}
			else
			{
				startODS = this.m_lastIDODS;
			}

			while ( startODS != null )
			{
				// The first image may match by ID or by hash, but IsContainAllImages compares the
				// remaining images by hash only.
				if ( image1.ID == startODS.ImageAssetID || ObjectHash.HashCmp(image1.HashValue, ((StillImage)startODS.Asset).HashValue) )
				{
					Segment_ODS_IG startODS_2 = startODS;

					if ( (local_result = this.IsContainAllImages(direction, startODS, imageList)) == LocalResult.ContainAll )
					{
						start_object_id_ref = startODS.ID;

						if ( direction == Direction.Forward )
						{
							// The end ID is computed, not read from the chain, so it assumes
							// consecutive IDs. Example: start 10 with 3 images gives 12 forward,
							// or 8 backward, where end is below start.
							end_object_id_ref = (ushort) (start_object_id_ref + imageList.Count - 1);
						}
						else
						{
							end_object_id_ref = (ushort) (start_object_id_ref - imageList.Count + 1);
						}

						// group assign, definite

						if ( group != ODSGroup.NotDefined )
						{
							// startODS is moved back to the anchor because the tagging loop reuses
							// it to walk the run.
							startODS = startODS_2;
							for ( int j = 0;  j < imageList.Count;  j++ )
							{
								if ( startODS.Group == ODSGroup.NotDefined )
								{
									startODS.Group = group;
								}

								if ( direction == Direction.Forward )
								{
									startODS = startODS.ForwardIDODS;
								}
								else
								{
									startODS = startODS.BackwardIDODS;
								}
							}
						}
						// The first matching run found in the walk is used.
						break;
					}
				}

				// With no match at this object, the walk moves to the next anchor candidate.
				if ( direction == Direction.Forward )
				{
					startODS = startODS.ForwardIDODS;
				}
				else
				{
					startODS = startODS.BackwardIDODS;
				}
			}

			return local_result;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="startODS"></param>
		/// <param name="imageList"></param>
		/// <returns></returns>
		private LocalResult IsContainAllImages(Direction direction, Segment_ODS_IG startODS, ArrayList imageList)
		{
			// Stays Impossible if the chain ends before every image is matched.
			LocalResult local_result = LocalResult.Impossible;

			Segment_ODS_IG nextODS = null;

			if ( direction == Direction.Forward )
			{
				nextODS = startODS.ForwardIDODS;
			}
			else
			{
				nextODS = startODS.BackwardIDODS;
			}

			// The loop starts at index 1 because the caller has already matched image 0; with a
			// one-image list it never runs and returns Impossible, which is why the caller handles
			// that case separately.
			for ( int i = 1;  i < imageList.Count;  i++ )
			{
				if ( nextODS == null )
				{
					break;
				}

				StillImage image = (StillImage) imageList[i];
				if ( !ObjectHash.HashCmp(image.HashValue, ((StillImage)nextODS.Asset).HashValue ))
				{
					local_result = LocalResult.Impossible;
					break;
				}
				else if ( i == imageList.Count - 1)
				{
					local_result = LocalResult.ContainAll;
					break;
				}
				else
				{
					if ( direction == Direction.Forward )
					{
						nextODS = nextODS.ForwardIDODS;
					}
					else
					{
						nextODS = nextODS.BackwardIDODS;
					}
				}
			}

			return local_result;
		}

		#endregion

		#region オーバーラップ登録関係メソッド
		/// <summary>
		/// 
		/// </summary>
		/// <param name="group"></param>
		/// <param name="list"></param>
		private void GetODSListByGroup(ODSGroup group, ArrayList list)
		{
			// Each sequence appends its members of the group, so objects of one group are listed
			// in sequence order.
			for ( int i = 0;  i < m_idSequenceList.Count;  i++ )
			{
				ODSIDSequence sequence = (ODSIDSequence) m_idSequenceList[i];
				sequence.GetODSListByGroup(group, list);
			}
		}
		#endregion

		#region
		/// <summary>
		/// 表示用
		/// </summary>
		/// <param name="ods"></param>
		/// <param name="epochNo"></param>
		/// <param name="object_id_ref"></param>
		public void AddODSAssetList(OdsAsset ods, ushort epochNo, ushort object_id_ref)
		{
			// The first object stored under a key is kept, and later ones with the same key are
			// ignored.
			string key = MakeOdsAssetKey(epochNo, object_id_ref);
			if ( !this.m_odsAssetList.Contains(key) )
			{
				this.m_odsAssetList.Add(key, ods);
			}
		}

		/// <summary>
		/// 同一EPOCH内に複数のODSがある場合、object_id_refが一致していても、ODSも一致している保証がないため、
		/// EPOCHもキー値として持つ
		/// </summary>
		/// <param name="epochNo"></param>
		/// <param name="object_id_ref"></param>
		/// <returns></returns>
		public OdsAsset GetOdsAssetByEpochNoAndObjectID(ushort epochNo, ushort object_id_ref)
		{
			OdsAsset ods = null;
			string key = MakeOdsAssetKey(epochNo, object_id_ref);
			if ( this.m_odsAssetList.Contains(key) )
			{
				ods = (OdsAsset) this.m_odsAssetList[key];
			}
			return ods;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="epochNo"></param>
		/// <param name="object_id_ref"></param>
		/// <returns></returns>
		private string MakeOdsAssetKey(ushort epochNo, ushort object_id_ref)
		{
			// Both values are padded to five digits, which fits any ushort, so each pair gives one
			// fixed 10-character key, e.g. epoch 3 and ID 12 give "0000300012".
			return string.Format("{0:D5}{1:D5}", epochNo, object_id_ref);
		}
		#endregion

		#region new for epoch continue
		/// <summary>
		/// 
		/// </summary>
		public bool EpochContinueing
		{
			set	{	m_epochContinueing = value;	}
			get	{	return m_epochContinueing;	}
		}

		/// <summary>
		/// 
		/// </summary>
		public void InitStillImageListOfEpoch()
		{
			m_stillImageListOfEpoch.Clear();
		}


		/// <summary>
		/// 
		/// </summary>
		public void ReplaceStillImagesForEpochContinue()
		{
			// Nothing is replaced unless a previous stream file path is known and the epoch
			// continues.
			if ( m_prevESFilePath == null || !m_epochContinueing )
			{
				return;
			}
			foreach ( Segment_ODS ods in m_odsList )
			{
				StillImage prev = (StillImage) ods.Asset;
				// Only PNG assets taken from the previous stream file are replaced; their
				// IsEncoded flag is cleared even when no replacement is found.
				if ( prev.CodingType == CodingType.Still_PNG  &&  prev.FilePath == m_prevESFilePath )
				{
					ods.IsEncoded = false;

					for ( int i = 0;  i < m_stillImageListOfEpoch.Count;  i++ )
					{
						StillImage pngNew = (StillImage) m_stillImageListOfEpoch.GetByIndex(i);
						// The first image in key order with an equal hash replaces the asset, and
						// its data offset is copied, so that image must also be an OdsAsset.
						if ( ObjectHash.HashCmp(prev.HashValue, pngNew.HashValue) )
						{
							ods.Asset = pngNew;
							ods.DataOffset_org = ((OdsAsset)pngNew).DataOffset;
							break;
						}
					}
				}
			}
		}
		#endregion

		#region ビットレート調整
		/// <summary>
		/// 
		/// </summary>
		public float BitRateAdjustment
		{
			// The value can only be written; SetODSRelativePTS reads the field directly.
			set
			{
				m_bitRateAdjustment = value;
			}
		}

		/// <summary>
		/// Gives each used ODS a DTS from a running cursor that starts at 0, and a PTS of DTS plus
		/// its decode duration. The cursor advances by the duration divided by the bit-rate
		/// adjustment. Example: adjustment 2.0 with durations 900 and 600 gives DTS 0 and PTS 900,
		/// then DTS 450 and PTS 1050. Unused objects are skipped and do not advance the cursor.
		/// </summary>
		public void SetODSRelativePTS()
		{
			ulong ulCurPTS = 0;

			float f_decodeDuration = 0;
			float f_bitRateAdjustment = 1 / this.m_bitRateAdjustment;

			for ( int i = 0;  i < this.NumberOfODS;  i++ )
			{
				Segment_ODS ods = (Segment_ODS) this.m_odsList[i];

				if ( ods.Used )
				{
					// DTSは0起点
					ods.DTS = ulCurPTS;

					ulong ul_decodeDuration = ods.GetDecodeDuration();
					ods.PTS = ods.DTS + ul_decodeDuration;

					// 次回のためのPTSをビットレートを加味して計算しておく
					f_decodeDuration = (float) ul_decodeDuration * f_bitRateAdjustment;
					// The cast truncates toward zero, so a fraction of a tick is lost at each
					// step.
					ulong d_add = (ulong)f_decodeDuration;
					ulCurPTS += d_add;
				}
			}
		}
		#endregion


	}
}
