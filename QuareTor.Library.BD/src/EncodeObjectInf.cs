/*
 * Holds the per-asset linking state for the epoch-continue check: a current IG/PG asset, the asset
 * it continues from and the asset that continues it, plus a hashtable and a flag. It also keeps
 * the localized error texts used by those checks. SetPrevAsset fills PrevObject, and SetNextAsset
 * later matches on PrevObject to fill NextObject on an earlier entry.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// EncodeObjectInf の概要の説明です。
	/// </summary>
	public class EncodeObjectInf
	{
		private AbstractAsset m_CurrentObject = null;
		/// <summary>
		/// Assigned by SetPrevAsset only when the current stream starts with EpochContinue;
		/// SetNextAsset reads its ID, so it must be set before that call.
		/// </summary>
		private AbstractAsset m_PrevObject	  = null;
		/// <summary>
		/// Filled on the entry whose CurrentObject ID equals another entry's PrevObject ID.
		/// </summary>
		private AbstractAsset m_NextObject	  = null;
		private Hashtable	  m_ClipInfoList  = new Hashtable();
		private bool		  m_isFirstEpochContinue= false;
		
		public EncodeObjectInf()
		{
		}
		public AbstractAsset CurrentObject
		{
			set{m_CurrentObject = value;}
			get{return m_CurrentObject;}
		}
		public AbstractAsset PrevObject
		{
			set{m_PrevObject = value;}
			get{return m_PrevObject;}
		}
		public AbstractAsset NextObject
		{
			set{m_NextObject = value;}
			get{return m_NextObject;}
		}
		public Hashtable clipInfoList
		{
			set{m_ClipInfoList = value;}
			get{return m_ClipInfoList;}
		}
		public bool IsFirstEpochContinue
		{
			set{m_isFirstEpochContinue = value;}
			get{return m_isFirstEpochContinue;}
		}
	}

	/// <summary>
	/// EpochContinue Errorメッセージクラス
	/// </summary>
	public class ErrMsg
	{
		// Resource Keyの作成
		public static readonly string PlayItemDoesNotHaveClip =
			MessageResourceAccessor.GetMessage( "PlayItemDoesNotHaveClip" );
		public static readonly string SubPlayItemDoesNotHaveClip =
			MessageResourceAccessor.GetMessage( "SubPlayItemDoesNotHaveClip" );
		public static readonly string FirstPlayItemSeamless =
			MessageResourceAccessor.GetMessage( "FirstPlayItemIsSpecifiedInTheSeamless" );
		public static readonly string DisplaySetNotFound =
			MessageResourceAccessor.GetMessage( "DisplaySetIsNotFound" );
		public static readonly string EsStartsEpContinueUsedTwoOrMorePlaces =
			MessageResourceAccessor.GetMessage( "ESThatStartsByEpochontinueIsUsedInTwoOrMorePlaces" );
		public static readonly string EsStartsEpContinueUsedPiOtherThanSeamlessConnection =
			MessageResourceAccessor.GetMessage( "ESThatStartsFromEpochContinueByPlayItemOtherThanSeamlessConnectionIsUsed" );
		public static readonly string SeamlessCurPiAndPrePiObjectNumDifferent =
			MessageResourceAccessor.GetMessage( "NumberOfObjectsOfCurrentPlayItemAndPrevPlayItemSeamlessConnectedIsDifferent" );
	}
}
