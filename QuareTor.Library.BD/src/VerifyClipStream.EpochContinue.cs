/*
 * Checks the epoch-continue rules for IG and PG graphics streams in playlists.
 * CheckEpochContinueCondition walks every playlist, or a single one, and CheckEpochContinue visits
 * each PlayItem and then each SubPlayItem of each SubPath. For every item, GetStreamInfoArray
 * builds one list of streams for each clip or angle, and the IG and PG checks reject a stream
 * whose first display set carries EpochContinue when the item is not seamlessly connected.
 * GetFirstEpochFlag is the shared reader of that flag. SetPrevAsset, SetNextAsset and
 * CheckPrevCurrentObjectNum pair a stream with the stream at the same list position in the
 * previous item, and assets are shared by ID through m_EncodeObjectList. Every check stops at its
 * first failure and returns an AuthAppResult that SetAuthAppResult has filled in.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Environment;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using static QuareTor.Objects.MUXInfo;
using QuareTor.Resource;
using QuareTor.UI.Log;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Verify の概要の説明です。
	/// </summary>
	public partial class VerifyClipStream:VerifyBase
	{
		#region プロパティ
		/// <summary>
		/// Verify結果Errorのリスト
		/// </summary>
		public ArrayList ErrorList
		{
			get{ return m_errList; }
		}

		/// <summary>
		/// Log Windowへ出力するWindowType (BD/BDAV/BDROM)
		/// </summary>
		public LogWindowType OutputLogWindowType
		{
			set{ m_logWindowType = value; }
			get{ return m_logWindowType; }
		}

		/// <summary>
		/// Verify対象のClipListをセット
		/// </summary>
		public SortedList ClipList
		{
			set{ m_clipList = value; }
			get{ return m_clipList; }
		}

		/// <summary>
		/// Verify対象になっているLayoutDiscTypeの取得・セット
		/// </summary>
		public LayoutDiscType DiscType
		{
			get{ return m_layoutDiscType; }
			set{ m_layoutDiscType = value; }
		}

		///<summary>
		///Disc Media Type
		/// </summary>
		public MuxDiscType DiscMediaType
		{
			get{ return m_discMediaType; }
			set{ m_discMediaType = value; }
		}

		/// <summary>
		/// 戻り値で使用するAngle情報を管理するEnum.
		/// </summary>
		private enum AngleIdx
		{
			/// <summary>
			/// Used as a clip index, so index 0 always selects the item's main clip.
			/// </summary>
			MainAngle = 0,	// PlayItemのメインAngle
		}

		/// <summary>
		/// EpochContinueをCheckする際のCheckタイプを管理するEnum
		/// </summary>
		private enum ESCheckType
		{
			PlayItemConnection = 0,	// PlayItemのConnectionConditionのポインタ
			SeamlessAngle      = 1,	// Seamless Angleのポインタ
		}
		#endregion

		/// <summary>
		/// Clipの解析情報よりSetObjectの検査を行なう。
		/// 検査する内容はAsset情報に紐付いているストリーム情報より、
		/// EpochContinueFlagが立っている場合、前方のSetObjectよりContinue
		/// して接続されていることを検査する。ここで【前方接続】とは、
		/// 同一Playlistの前方のPlayItem、もしくはメインパス、または副パ
		/// スの中にあるAngleで使われているSetObject、前PlayItem同様に
		/// 副パスにある前方接続されているSetObject。
		/// </summary>
		/// <param name="encodeObjectInf">EncodeObjectInfクラス</param>
		/// <param name="currentObject">Set Object</param>
		/// <param name="clipIndex">Clip Index</param>
		/// <param name="streamIndex">Stream Index</param>
		/// <param name="prevInfoArray">前のPlayItemにセットされたInfo</param>
		/// <param name="isCreate">作成するかどうか?</param>
		/// <returns>AuthAppResult</returns>
		private AuthAppResult SetPrevAsset( ref EncodeObjectInf encodeObjectInf,
			object currentObject, int clipIndex, int streamIndex,
			ArrayList prevInfoArray, bool isCreate )
		{
			// The result starts as Success. Each early exit returns it, and callers test
			// IsResultSuccess.
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// currentObjectのタイプチェック
			if( ! (currentObject is AbstractAsset) )
			{
				// A non-asset input gets a bare Error code, with no message and no target fields.
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}

			// 取得したObjectをType変換
			AbstractAsset targetObject = (AbstractAsset)currentObject;

			// IG/PGストリーム以外は、前方ポインターへのセットを行なわない
			// 仕様書の規約です。
			if( ObjectType.PG != targetObject.ObjectType &&
				ObjectType.IG != targetObject.ObjectType )
			{
				// Any other stream type returns Success and leaves encodeObjectInf untouched.
				return ret;
			}

			// 以下、引数currentObjectにてObjectType.IGSTREAM || ObjectType.PGSTREAM
			// と確定する
			bool isEpochContinue = false;
			// This placeholder is read only after GetFirstEpochFlag returns true.
			EpochFlag flag = 0;

			// 先頭のDisplaySetのFlagを取得
			if( GetFirstEpochFlag( currentObject, ref flag ) )
			{
				// Epoch Continueの場合
				if( EpochFlag.EpochContinue == flag )
				{
					isEpochContinue = true;
				}
			}
			else
			{
				// Objectが見つからない
				SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound,
					targetObject.Name, targetObject.ID, targetObject.ObjectType,
					ErrMsg.DisplaySetNotFound );
				return ret;
			}

			// EpochContinueかどうか
			if( isEpochContinue )
			{
				// 前方オブジェクトの取得
				ArrayList prevPiInf = ( ArrayList )prevInfoArray[clipIndex];
				if( prevPiInf.Count <= streamIndex )
				{
					if( ObjectType.IG == targetObject.ObjectType )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_EpochContinuePrevPG_NotFound,
							targetObject.Name, targetObject.ID, targetObject.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
					}
					else if( ObjectType.PG == targetObject.ObjectType )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_EpochContinuePrevPG_NotFound,
							targetObject.Name, targetObject.ID, targetObject.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
					}
					return ret;
				}

				// コピー
				ClipStreamInfo streaminf = (ClipStreamInfo)prevPiInf[streamIndex];
				AbstractAsset prevAsset = (AbstractAsset)streaminf.StreamAsset;

				// epochinfo.PrevAssetにセットする
				if( !isCreate &&
					null != encodeObjectInf.PrevObject &&
					encodeObjectInf.PrevObject.ID != prevAsset.ID) 
				{
					SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_StartEpochContinue_UsesInTwoOrMorePlaces,
						targetObject.Name, targetObject.ID, targetObject.ObjectType,
						ErrMsg.EsStartsEpContinueUsedTwoOrMorePlaces );
					return ret;
				}
				else
				{
					// Stores the shared instance for that ID, so every entry that continues from
					// the same asset refers to one object.
					encodeObjectInf.PrevObject = GetEncodeInfoObject( prevAsset );
				}
			}
			return ret;
		}
		/// <summary>
		/// 先頭のDisplaySetのEpochFlagを取得する。PG/IGアセットの最初のEpochの最初のDisplaySetのFlagを
		/// flagに設定する。アセットがPG/IGでない場合、EpochまたはDisplaySetがない場合はfalseを返す。
		/// </summary>
		/// <param name="asset">PG/IGアセット</param>
		/// <param name="flag">取得したEpochFlag</param>
		/// <returns>取得できたかどうか</returns>
		private bool GetFirstEpochFlag( object asset, ref EpochFlag flag )
		{
			// A PG fetched without its children keeps that flag as FirstEpochCompositionState.
			PGAsset pgAsset = asset as PGAsset;
			// A PG asset without valid epochs reports its first-epoch state directly. The value
			// Error counts as "not found".
			if( null != pgAsset && ! pgAsset.HasValidEpochs )
			{
				flag = pgAsset.FirstEpochCompositionState;
				return EpochFlag.Error != flag;
			}
			GraphBaseAsset graphAsset = asset as GraphBaseAsset;
			// A non-graphics asset or one with zero epochs returns false and leaves flag
			// unchanged.
			if( null == graphAsset || 0 == graphAsset.NumberOfEpochs )
			{
				return false;
			}
			IGPGEpoch epoch = (IGPGEpoch)graphAsset.Epochs[0];
			if( null == epoch || 0 == epoch.NumberOfDisplaySets )
			{
				return false;
			}
			// Only the first display set of the first epoch decides whether the stream starts with
			// EpochContinue.
			flag = ((IGPGDisplaySet)epoch.DisplaySets[0]).EpochFlag;
			return true;
		}
		/// <summary>
		/// Next EncodeObjectInfをセットする
		/// </summary>
		/// <param name="encodeInfArrayList"></param>
		/// <param name="nextEncodeInf"></param>
		/// <returns></returns>
		private AuthAppResult SetNextAsset( ref ArrayList encodeInfArrayList,
			EncodeObjectInf nextEncodeInf )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// Only the first entry whose CurrentObject ID matches the newcomer's PrevObject ID is
			// linked. When nothing matches, the list is unchanged and the result is still Success.
			foreach( EncodeObjectInf eoinf in encodeInfArrayList )
			{
				if( eoinf.CurrentObject.ID == nextEncodeInf.PrevObject.ID )
				{
					eoinf.NextObject = nextEncodeInf.CurrentObject;
					break;
				}
			}
			return ret;
		}

		#region Playlistの情報取得用メソッド
		/// <summary>
		/// ストリーム情報の取得
		/// </summary>
		/// <param name="playItem">取得するPlayItem</param>
		/// <param name="refPlayItemStreamInfList">取得した格納場所</param>
		/// <returns>AuthAppResult</returns>
		private AuthAppResult GetStreamInfoArray( PlayItem playItem,
			ClipStreamType clipStreamtype, ref ArrayList refPlayItemStreamInfList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// ClipInfo存在チェック
			if( ! playItem.HasClip )
			{
				SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ConectCond_PlayItemHasNotClip,
					playItem.Name, playItem.ID, playItem.ObjectType,
					ErrMsg.PlayItemDoesNotHaveClip );
				return ret;
			}

			// The caller's list gets one list for the main clip, then one for each angle that has
			// a clip. Empty lists are not added, so positions shift: with no main-clip streams and
			// 2 in an angle, that angle's list lands at index 0.
			ArrayList streamInfoList = new ArrayList();

			// PlayItemのメインClipより必要なStreamInfoを取得
			long clipID = playItem.GetClipID( ( int )AngleIdx.MainAngle );
			ClipInfo clipInfo = GetClipInfo( clipID );

			ArrayList clipStreamInfoArray = clipInfo.GetClipStreamInfoArrayByStreamType( clipStreamtype );
			for( int streamIndex = 0; streamIndex < clipStreamInfoArray.Count; streamIndex++ )
			{
				ClipStreamInfo clipStreamInfo = ( ClipStreamInfo )clipStreamInfoArray[streamIndex];
				streamInfoList.Add( clipStreamInfo );
			}

			// Playlistの定義でElementが存在していない場合
			// falseになる。
			if( streamInfoList.Count > 0 )
			{
				// Lists are appended to the caller's list, so it must start empty for each call
				// for positions to line up.
				refPlayItemStreamInfList.Add( streamInfoList );
			}

			// マルチアングルのストリーム情報を取得
			for( int angleIndex = 0; angleIndex < playItem.Number_of_angles; angleIndex++ )
			{
				PlayItem.Angle angle = playItem.GetAngle( angleIndex );
				// Angles without a clip add nothing.
				if( angle.HasClip )
				{
					// 各Angleにストリーム情報をセット
					ArrayList tmpStreamInfoList = new ArrayList();

					ClipInfo inf = GetClipInfo( angle.ClipInfoID );
					ArrayList tmpClipStreamInfoArray = inf.GetClipStreamInfoArrayByStreamType( clipStreamtype );
					for( int streamIndex = 0; streamIndex < tmpClipStreamInfoArray.Count; streamIndex++ )
					{
						ClipStreamInfo clipStreamInfo = ( ClipStreamInfo )tmpClipStreamInfoArray[streamIndex];
						tmpStreamInfoList.Add( clipStreamInfo );
					}

					// Playlistの定義でElementが存在していない場合
					// falseになる。
					if( tmpStreamInfoList.Count > 0 )
					{
						refPlayItemStreamInfList.Add( tmpStreamInfoList );
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// ストリーム情報の取得
		/// </summary>
		/// <param name="subPlayItem">取得するSubPlayItem</param>
		/// <param name="refSubPlayItemStreamInfList">取得した格納場所</param>
		/// <returns>AuthAppResult</returns>
		private AuthAppResult GetStreamInfoArray( SubPlayItem subPlayItem,
			ClipStreamType clipStreamtype, ref ArrayList refSubPlayItemStreamInfList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// ClipInfo存在チェック
			if( ! subPlayItem.HasClip )
			{
				SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ConectCond_SubPlayItemHasNotClip,
					subPlayItem.Name, subPlayItem.ID, subPlayItem.ObjectType,
					ErrMsg.SubPlayItemDoesNotHaveClip );
				return ret;
			}

			ArrayList streamInfoList = new ArrayList();

			// SubPlayItemのメインClipより必要なStreamInfoを取得
			long clipID = subPlayItem.GetClipID( ( int )AngleIdx.MainAngle );
			ClipInfo clipInfo = GetClipInfo( clipID );

			ArrayList clipStreamInfoArray = clipInfo.GetClipStreamInfoArrayByStreamType( clipStreamtype );
			for( int streamIndex = 0; streamIndex < clipStreamInfoArray.Count; streamIndex++ )
			{
				ClipStreamInfo clipStreamInfo = ( ClipStreamInfo )clipStreamInfoArray[streamIndex];
				streamInfoList.Add( clipStreamInfo );
			}

			// SubPlayItemの定義でElementが存在していない場合
			// falseになる。
			if( streamInfoList.Count > 0 )
			{
				refSubPlayItemStreamInfList.Add( streamInfoList );
			}

			//-----------------------------------------
			// Multi-angle対応
			//-----------------------------------------
			// アングルごとのストリーム情報を取得
			for( int clipIdx = 1; clipIdx < subPlayItem.Number_of_Clip_entries; clipIdx++ )
			{
				long targAngleClipID = subPlayItem.GetClipID( clipIdx );
				ArrayList tmpStreamInfoList = new ArrayList();
				ClipInfo tempClipInfo = GetClipInfo( targAngleClipID );
				ArrayList tmpClipStreamInfoArray = tempClipInfo.GetClipStreamInfoArrayByStreamType( clipStreamtype );
				for( int streamIndex = 0; streamIndex < tmpClipStreamInfoArray.Count; streamIndex++ )
				{
					ClipStreamInfo clipStreamInfo	= ( ClipStreamInfo )tmpClipStreamInfoArray[streamIndex];
					tmpStreamInfoList.Add( clipStreamInfo );
				}

				// SubPath定義でElementが存在していない場合
				// falseになる。
				if( tmpStreamInfoList.Count > 0 )
				{
					refSubPlayItemStreamInfList.Add( tmpStreamInfoList );
				}
			}
			//-----------------------------------------

			return ret;
		}
		#endregion

		/// <summary>
		/// Multi-angle対応：
		/// PrevとCurrentの関連チェック(現在のチェック内容はObject数が等しい)
		/// </summary>
		/// <returns></returns>
		private AuthAppResult CheckPrevCurrentObjectNum( ArrayList prevIgInfoArray,
			ArrayList prevPgInfoArray, ArrayList currentIgInfoArray,
			ArrayList currentPgInfoArray, PlayItem playItem )
		{
			// Returns Success unless a current stream starts with EpochContinue, in which case it
			// requires the list layout of the previous item to match the current one.
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// 現在ClipのEpoch Continue判定
			EpochFlag flag = 0;

			// Seamless Connectionかどうか
			bool isSeamlessIg = false;
			bool isSeamlessPg = false;

			// IG
			foreach( ArrayList clipStreamArray in currentIgInfoArray )
			{
				foreach( ClipStreamInfo streamInf in clipStreamArray )
				{
					// Assetの最初のDisplaySetが検出できない場合はエラー
					flag = 0;
					if( ! GetFirstEpochFlag( streamInf.StreamAsset, ref flag ) )
					{
						AbstractAsset oaa = ( AbstractAsset )streamInf.StreamAsset;
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound,
							oaa.Name, oaa.ID, oaa.ObjectType, ErrMsg.DisplaySetNotFound );
						return ret;
					}

					// Finding one EpochContinue stream is enough to mark IG as seamless and end
					// both loops.
					if( EpochFlag.EpochContinue == flag )
					{
						isSeamlessIg = true;
						break;
					}
				}

				if( isSeamlessIg )
				{
					break;
				}
			}

			// PG
			foreach( ArrayList clipStreamArray in currentPgInfoArray )
			{
				foreach( ClipStreamInfo streamInf in clipStreamArray )
				{
					// Assetの最初のDisplaySetが検出できない場合はエラー
					flag = 0;
					if( ! GetFirstEpochFlag( streamInf.StreamAsset, ref flag ) )
					{
						AbstractAsset oaa = ( AbstractAsset )streamInf.StreamAsset;
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound,
							oaa.Name, oaa.ID, oaa.ObjectType, ErrMsg.DisplaySetNotFound );
						return ret;
					}

					if( EpochFlag.EpochContinue == flag )
					{
						isSeamlessPg = true;
						break;
					}
				}

				if( isSeamlessPg )
				{
					break;
				}
			}

			// 設定用
			if( isSeamlessIg )
			{
				// IG
				// 先行PlayItemとのPlayElement個数チェック
				if( prevIgInfoArray.Count != currentIgInfoArray.Count )
				{
					SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_Different_Cur_Pre_IG_Num,
						playItem.Name, playItem.ID, playItem.ObjectType,
						ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
					return ret;
				}

				// Multi-angle
				for( int playItemIdx = 0; playItemIdx < currentIgInfoArray.Count; playItemIdx++ )
				{
					// 先行PlayItemにAngleのないPlayItemでチェックしてはいけない。
					if( 0 == ( ( ArrayList )prevIgInfoArray[playItemIdx] ).Count )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_EpochContinuePrevIG_NotFound,
							playItem.Name, playItem.ID, playItem.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
						return ret;
					} 

					// 先行PlayItemに同一Index番目にAngleがあるかどうかチェック
					if( ( ( ArrayList )prevIgInfoArray[playItemIdx] ).Count !=
						( ( ArrayList )currentIgInfoArray[playItemIdx] ).Count )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_Different_Cur_Pre_IG_Num,
							playItem.Name, playItem.ID, playItem.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
						return ret;
					}
				}
			}

			// 設定用
			if( isSeamlessPg )
			{
				// PG
				// 先行PlayItemとのPlayElement個数チェック
				if( prevPgInfoArray.Count != currentPgInfoArray.Count )
				{
					SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_Different_Cur_Pre_PG_Num,
						playItem.Name, playItem.ID, playItem.ObjectType,
						ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
					return ret;
				}

				// Multi-angle
				for( int playItemIdx = 0; playItemIdx < currentPgInfoArray.Count; playItemIdx++ )
				{
					// 先行PlayItemにAngleのないPlayItemでチェックしてはいけない。
					if( 0 == ( ( ArrayList )prevPgInfoArray[playItemIdx] ).Count )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_EpochContinuePrevPG_NotFound,
							playItem.Name, playItem.ID, playItem.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
						return ret;
					} 

					// 先行PlayItemに同一Index番目にAngleがあるかどうかチェック
					if( ( ( ArrayList )prevPgInfoArray[playItemIdx] ).Count !=
						( ( ArrayList )currentPgInfoArray[playItemIdx] ).Count )
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_Different_Cur_Pre_PG_Num,
							playItem.Name, playItem.ID, playItem.ObjectType,
							ErrMsg.SeamlessCurPiAndPrePiObjectNumDifferent );
						return ret;
					}
				}
			}
			return ret;
		}

		#region "Playlist EpochContinue"
		/// <summary>
		/// Playlist関連のEpochContinue Check
		/// </summary>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult CheckEpochContinueCondition()
		{
			// Passing null means every playlist in the project.
			return CheckEpochContinueCondition( null );
		}
		/// <summary>
		/// Playlist関連のEpochContinue Check
		/// </summary>
		/// <param name="specificPlayList">特定のPlayList(null時: 全PlayList)</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult CheckEpochContinueCondition( PlayList specificPlayList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			if( null == specificPlayList )
			{
				// 全PlayList取得
				ArrayList playListAll = m_prjMng.GetPlayListAll();
				foreach( PlayList playList in playListAll )
				{
					// Playlists that IsNeedVerifyCheck rejects count as success.
					if(IsNeedVerifyCheck(playList.IsUsedContent)) {
						ret = CheckEpochContinue( playList );
					} else {
						ret.Code = AuthAppResultCode.Success;
					}
					// チェックして成功しなかったら
					if( ! ret.IsResultSuccess )
					{
						// The first failing playlist ends the walk. If all pass, the result is the
						// last playlist's.
						return ret;
					}
				}
			}
			else
			{
				// 指定のPlayListのみチェック
				if(IsNeedVerifyCheck(specificPlayList.IsUsedContent)) {
					ret = CheckEpochContinue( specificPlayList );
				} else {
					ret.Code = AuthAppResultCode.Success;
				}
			}

			return ret;
		}

		/// <summary>
		/// Playlist関連のEpochContinue Check
		/// </summary>
		/// <param name="checkPlayList">チェックするPlayList</param>
		/// <returns>AuthAppResult</returns>
		private AuthAppResult CheckEpochContinue( PlayList checkPlayList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			//
			// Seamless Connectionの場合
			//
			// PlayItem毎にチェック
			for( int piIdx = 0; piIdx < checkPlayList.Number_of_PlayItems ; piIdx++ )
			{
				PlayItem pi = checkPlayList.GetPlayItemByIdx( piIdx );

				bool isSeamlessPi = false;
				// Both Seamless and SeamlessConcatenated allow a stream to start with
				// EpochContinue.
				if( ConnectionCondition.Seamless == pi.Connection_condition ||
					ConnectionCondition.SeamlessConcatenated == pi.Connection_condition )
				{
					isSeamlessPi = true;
				}

				ArrayList igInfoArray = new ArrayList();
				// IG is checked before PG within each item, and any failure returns at once.
				ret = GetStreamInfoArray( pi, ClipStreamType.IG, ref igInfoArray );
				if( ! ret.IsResultSuccess )
				{
					return ret;
				}
				ret = CheckIGStreamEpochContinue( isSeamlessPi, igInfoArray );
				if( ! ret.IsResultSuccess )
				{
					return ret;
				}

				ArrayList pgInfoArray = new ArrayList();
				ret = GetStreamInfoArray( pi, ClipStreamType.PG, ref pgInfoArray );
				if( ! ret.IsResultSuccess )
				{
					return ret;
				}
				ret = CheckPGStreamEpochContinue( isSeamlessPi, pgInfoArray );
				if( ! ret.IsResultSuccess )
				{
					return ret;
				}
			}

			// SubPlayItem毎にチェック
			for( int subPathIdx = 0; subPathIdx < checkPlayList.Number_of_SubPaths; subPathIdx++ )
			{
				SubPath subPath = checkPlayList.GetSubPathByIdx( subPathIdx );
				for( int spiIdx = 0; spiIdx < subPath.Number_of_SubPlayItems; spiIdx++ )
				{
					SubPlayItem spi = subPath.GetSubPlayItemByIdx( spiIdx );

					bool isSeamlessSpi = false;
					if( SpConnectionCondition.Seamless == spi.Sp_Connection_Condition ||
						SpConnectionCondition.SeamlessConcatenated == spi.Sp_Connection_Condition )
					{
						isSeamlessSpi = true;
					}

					ArrayList igInfoArray = new ArrayList();
					ret = GetStreamInfoArray( spi, ClipStreamType.IG, ref igInfoArray );
					if( ! ret.IsResultSuccess )
					{
						return ret;
					}
					ret = CheckIGStreamEpochContinue( isSeamlessSpi, igInfoArray );
					if( ! ret.IsResultSuccess )
					{
						return ret;
					}

					ArrayList pgInfoArray = new ArrayList();
					ret = GetStreamInfoArray( spi, ClipStreamType.PG, ref pgInfoArray );
					if( ! ret.IsResultSuccess )
					{
						return ret;
					}
					ret = CheckPGStreamEpochContinue( isSeamlessSpi, pgInfoArray );
					if( ! ret.IsResultSuccess )
					{
						return ret;
					}
				}
			}
			return ret;
		}

		private AuthAppResult CheckIGStreamEpochContinue( bool isSeamless, ArrayList clipStreamList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			foreach( ArrayList clipInfArray in clipStreamList )
			{
				foreach( ClipStreamInfo streamInf in clipInfArray )
				{
					// Idx = 3はIG
					if( ! ( streamInf.StreamAsset is IGAsset ) )
					{
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					AbstractAsset tempObject = ( IGAsset )streamInf.StreamAsset;

					EpochFlag flag = 0;
					if( GetFirstEpochFlag( tempObject, ref flag ) )
					{
						// Seamless接続以外でストリームのFlagがEpochContinue
						// だったらエラー
						if( ! isSeamless && EpochFlag.EpochContinue == flag )
						{
							SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_StartEpochContinue_Use_NotSeamless,
								tempObject.Name, tempObject.ID, tempObject.ObjectType,
								ErrMsg.EsStartsEpContinueUsedPiOtherThanSeamlessConnection );
							return ret;
						}
					}
					else
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound,
							tempObject.Name, tempObject.ID, tempObject.ObjectType,
							ErrMsg.DisplaySetNotFound );
						return ret;
					}
				}
			}
			return ret;
		}
		private AuthAppResult CheckPGStreamEpochContinue( bool isSeamless, ArrayList clipStreamList )
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			foreach( ArrayList clipInfArray in clipStreamList )
			{
				foreach( ClipStreamInfo streamInf in clipInfArray )
				{
					// Idx = 2はPG
					if( ! ( streamInf.StreamAsset is PGAsset ) )
					{
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					AbstractAsset tempObject = ( PGAsset )streamInf.StreamAsset;

					EpochFlag flag = 0;
					if( GetFirstEpochFlag( tempObject, ref flag ) )
					{
						// Seamless接続以外でストリームのFlagがEpochContinue
						// だったらエラー
						if( ! isSeamless && EpochFlag.EpochContinue == flag )
						{
							SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_StartEpochContinue_Use_NotSeamless,
								tempObject.Name, tempObject.ID, tempObject.ObjectType,
								ErrMsg.EsStartsEpContinueUsedPiOtherThanSeamlessConnection );
							return ret;
						}
					}
					else
					{
						SetAuthAppResult( ref ret, AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound,
							tempObject.Name, tempObject.ID, tempObject.ObjectType,
							ErrMsg.DisplaySetNotFound );
						return ret;
					}
				}
			}
			return ret;
		}
		#endregion

		/// <summary>
		/// オブジェクトを追加して返す（オブジェクトが重複しないように）
		/// </summary>
		/// <param name="setObject"></param>
		/// <returns></returns>
		private AbstractAsset GetEncodeInfoObject( AbstractAsset setObject )
		{
			// すでに追加されていたら、重複しないオブジェクトを取得
			if( m_EncodeObjectList.ContainsKey( setObject.ID ) )
			{
				return ( AbstractAsset )m_EncodeObjectList[setObject.ID];
			}
			else
			{
				// 無ければ追加
				m_EncodeObjectList.Add( setObject.ID, setObject );
			}
			return setObject;
		}

		/// <summary>
		/// 戻り値生成
		/// </summary>
		/// <param name="retCode">戻り値Code</param>
		/// <param name="objectType">ObjectType</param>
		/// <param name="ErrorMsg">ErrorMsg</param>
		private void SetAuthAppResult( ref AuthAppResult result, AuthAppResultCode retCode,
			string objectName, long objectID, ObjectType objectType, string ErrorMsg )
		{
			// The format arguments are, in order, the message, the name, the type and the ID. If
			// any step throws, Code becomes Error, and target fields set before the throw stay as
			// they are.
			try
			{
				// Errorの生成
				result.Code = retCode;
				result.TargetAssetID = objectID;
				result.TargetObjectType = objectType;
				result.Message = string.Format(
					MessageResourceAccessor.GetMessage( "ErrorFormat_Message_Name_Type_ID" ),
					new object[]{ ErrorMsg, objectName, objectType.ToString(), objectID.ToString() } );
			}
			catch
			{
				result.Code = AuthAppResultCode.Error;
			}
		}
	}
}
