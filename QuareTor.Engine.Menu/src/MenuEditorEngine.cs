using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;


namespace QuareTor.Engine.Menu
{
   
    /// <summary>
    ///Menu機能で使用するエンジン処理
    /// </summary>
    public class MenuEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// プロジェクトマネージャーオブジェクト
        /// </summary>
        private ProjectMng m_pmng = null;

        /// <summary>
        /// エンジン クラス 新規作成コンストラクタ。
        /// </summary>
        /// <param name="pmng">ProjectMngオブジェクト</param>
        public MenuEditorEngine( ProjectMng pmng )
        {
            this.m_pmng = pmng;
        }

        #region IEngineControlIF メンバ

        /// <summary>
		/// Menu機能で使用を想定とした更新が可能かどうかチェックする
		/// </summary>
		/// <param name="oldObj">変更対象オブジェクト</param>
		/// <param name="newObj">変更後オブジェクト</param>
		/// <param name="updateObjectList">更新対象オブジェクトリスト(ボタン座標調整で変更されたオブジェクトリストを返す)</param>
		/// <param name="updateMsgList">更新対象オブジェクトに対応したメッセージリスト(ボタン座標調整で変更されたメッセージリストを返す)</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsObjectUpdatable( Object oldObj, Object newObj, ArrayList updateObjectList, ArrayList updateMsgList )
		{
            // 戻り値定義
            AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

            // アセットオブジェクトタイプごとの処理
			ObjectType type = ((IAssetObject)oldObj).ObjectType;
			// Only still images and buttons are checked. Other asset types return success and
			// leave both lists unchanged.
			switch( type )
			{
				// 静止画
				case ObjectType.StillImage:
					ret = IsStillImageUpdatable( oldObj, newObj, updateObjectList, updateMsgList );
					break;
				// ボタン
				case ObjectType.IGButton:
					ret = IsButtonUpdatable( oldObj, newObj, updateObjectList, updateMsgList );
					break;
			}
			return ret;
		}
    
    #endregion

        /// <summary>
        /// Menu更新が可能かどうかチェックする
        /// </summary>
        /// <param name="oldObj">変更対象オブジェクト</param>
        /// <param name="newObj">変更後オブジェクト</param>
        /// <returns>エラー情報</returns>
        public AuthAppResult IsObjectUpdatable(Object oldObj, Object newObj)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            return ret;
        }

        /// <summary>
		/// 静止画更新が可能かどうかチェックする
		/// </summary>
		/// <param name="oldObj">変更対象オブジェクト</param>
		/// <param name="newObj">変更後オブジェクト</param>
		/// <param name="updateObjectList">更新対象オブジェクトリスト(ボタン座標調整で変更されたオブジェクトリストを返す)</param>
		/// <param name="updateMsgList">更新対象オブジェクトに対応したメッセージリスト(ボタン座標調整で変更されたメッセージリストを返す)</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsStillImageUpdatable( Object oldObj, Object newObj, ArrayList updateObjectList, ArrayList updateMsgList )
		{
			// 変更対象のオブジェクトを参照するボタン
			ArrayList buttonList = m_pmng.GetButtonObjectByReferenceId( ((IAssetObject)oldObj).ID );

			// Every button that references the replaced image is checked against the video size of
			// the submenu above it. If no button references it, the result is success.
			if( buttonList.Count!=0 )
			{
				foreach( Button btn in buttonList )
				{
					IGAsset assetObj = (IGAsset)m_pmng.GetUpstreamAssetObject( btn.ID, ObjectType.IGButton, ObjectType.IG );
					// ビデオエリア外に行く場合エラー
					if( !IGCheck.IsStillImageInVideoArea( btn, new System.Drawing.Size( (int)((StillImage)newObj).Width, (int)((StillImage)newObj).Height ), assetObj.VideoWidth, assetObj.VideoHeight ) )
					{
						// Checking stops at the first button that would leave the video area, and
						// that button's ID is logged. Buttons corrected earlier in the loop stay
						// in updateObjectList even though the result is an error.
						LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "ImageOutsideVideoArea", new object[] { btn.ID.ToString() } );
						return new AuthAppResult( AuthAppResultCode.ImageSizeOutsideVideoArea );
					}

					// メニューを考慮した範囲外の場合、自動調整を行い、リストに追加（自動調整を行うとImageRectも損壊するため、
					// ビデオエリア内であるかどうかのチェックを行った後、自動調整を行う。
					if( IGCheck.CorrectButtonPositionForObjectSizeUpdate( btn, new System.Drawing.Size( (int)((StillImage)newObj).Width, (int)((StillImage)newObj).Height ), assetObj.VideoWidth, assetObj.VideoHeight ) )
					{
						// 更新対象オブジェクトリストを返す
						updateObjectList.Add( btn );
						// 更新対象オブジェクトに対応したメッセージリスト
						updateMsgList.Add( MessageResourceAccessor.GetMessage( "ButtonPositionIsCorrected" ) );
					}
				}
			}
			
			// 問題がないため、成功を返す
			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// ボタン更新が可能かどうかチェックする
		/// </summary>
		/// <param name="oldObj">変更対象オブジェクト</param>
		/// <param name="newObj">変更後オブジェクト</param>
		/// <param name="updateObjectList">更新対象オブジェクトリスト(ボタン座標調整で変更されたオブジェクトリストを返す)</param>
		/// <param name="updateMsgList">更新対象オブジェクトに対応したメッセージリスト(ボタン座標調整で変更されたメッセージリストを返す)</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsButtonUpdatable( Object oldObj, Object newObj, ArrayList updateObjectList, ArrayList updateMsgList )
		{
			// 戻り値定義
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );

			// 変更対象のオブジェクトを参照するサブメニュー
			IGAsset assetObj = (IGAsset)m_pmng.GetUpstreamAssetObject( ((Button)newObj).ID, ObjectType.IGButton, ObjectType.IG );

			// ビデオエリア外に行く場合、自動調整を行い、リストに追加（自動調整を行うとImageRectも損壊するため、
			// ビデオエリア内であるかどうかのチェックを行った後、自動調整を行う。
			if( IGCheck.CorrectButtonPositionForObjectSizeUpdate( (Button)oldObj, new System.Drawing.Size( (int)IGCheck.GetButtonImageMaxWidth( (Button)newObj ), (int)IGCheck.GetButtonImageMaxHeight( (Button)newObj ) ), assetObj.VideoWidth, assetObj.VideoHeight ) )
			{
				// 座標を再設定する
				((Button)newObj).SetButtonPosition( ((Button)oldObj).GetButtonPosition(), assetObj.VideoWidth, assetObj.VideoHeight );
				// 更新対象オブジェクトリストを返す
				updateObjectList.Add( (Button)newObj );
				// 更新対象オブジェクトに対応したメッセージリスト
				updateMsgList.Add( MessageResourceAccessor.GetMessage( "ButtonPositionIsCorrected" ) );
			}

			// The result here is always success, because a button that does not fit is moved
			// rather than rejected. The correction uses oldObj and the largest image size of
			// newObj, and the corrected position is then copied to newObj.
			return ret;
		}

		/// <summary>
		/// ボタン編集画面すべての更新操作完了ボタンの処理
		/// </summary>
		/// <param name="parentObjInfo">親アセットの情報</param>
		/// <param name="dataInfo">貼り付けデータ</param>
		/// <param name="selectedIndex">貼り付け先の選択位置</param>
		/// <param name="listSelected">編集要求対象リスト</param>
		/// <param name="bcInfoList">親情報</param>
		public AuthAppResult IsButtonDlgUpdatable( IAssetObject parentObjInfo, PasteInfo dataInfo, int selectedIndex, Button.ButtonState listSelected, ref ArrayList bcInfoList )
		{			
			// ボタン
			Button btn = null;
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			// Only a Button is accepted as the parent. Null or any other type returns
			// Error before anything is inserted or added to bcInfoList.
			if( parentObjInfo != null && parentObjInfo is Button )
			{
				btn = (Button)parentObjInfo;
			}
			else
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}
			// 上位アセット(サブMenuのXGAPを参照するため)
			IGAsset PAss = (IGAsset)m_pmng.GetUpstreamAssetObject( btn.ID, parentObjInfo.ObjectType, ObjectType.IG );
			// Without a submenu above the button, this returns an error before any image is
			// inserted, so the button is left as it was.
			if( PAss == null )
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}
			// ボタンの情報を設定
			int count = selectedIndex;
			// count starts at selectedIndex and goes up by one for every pasted image, so the
			// images keep their paste order. For example, with selectedIndex 2 and three images,
			// they go to positions 2, 3 and 4. An entry that is not a StillImage does not advance
			// count.
			foreach( PasteObjInfo objtmp in dataInfo.DataPastelist )
			{
				if( objtmp.AssetObject != null && objtmp.AssetObject is StillImage )
				{
					StillImage target = (StillImage)objtmp.AssetObject;
					// N1
					if( listSelected == Button.ButtonState.Normal )
					{
						// A negative selectedIndex means append to the end of the state's list
						// instead of inserting.
						if( selectedIndex < 0 )
						{
							btn.GetNormalStateInfo().ObjectRef.Add( target );
						}
						else
						{
							btn.GetNormalStateInfo().ObjectRef.Insert( count, target );
						}
					}
					// S1
					else if( listSelected == Button.ButtonState.Selected )
					{
						if( selectedIndex < 0 )
						{
							btn.GetSelectedStateInfo().ObjectRef.Add( target );
						}
						else
						{
							btn.GetSelectedStateInfo().ObjectRef.Insert( count, target );
						}
					}
					// A1
					else if( listSelected == Button.ButtonState.Activated )
					{
						if( selectedIndex < 0 )
						{
							btn.GetActivatedStateInfo().ObjectRef.Add( target );
						}
						else
						{
							btn.GetActivatedStateInfo().ObjectRef.Insert( count, target );
						}
					}
				}
				// 情報
				IAssetObject assObj = (IAssetObject)objtmp.AssetObject;
				
				// 次の貼り付け先の選択位置をセット
				if( objtmp.AssetObject is StillImage ) count++;
			}
			{
			
			// 親情報の作成
			PasteObjInfo bcInfo = new PasteObjInfo();
			//	ｉｎ	bcInfo.BcCode		更新時のBC種別	Update
			bcInfo.BcCode = BC_CODE.OBJECT_UPDATED;
			// Two UPDATE entries are appended to the caller's list, first the button and then its
			// submenu. Existing entries in bcInfoList are kept.
			ObjectInfo temp1 = new ObjectInfo( ObjectType.IGButton, btn.ID );
			// 情報
			bcInfo.AssetObject = temp1;
			bcInfoList.Add( bcInfo );
			{
			PasteObjInfo bcInfo1 = new PasteObjInfo();
			//	ｉｎ	bcInfo.BcCode		更新時のBC種別	Update
			bcInfo1.BcCode = BC_CODE.OBJECT_UPDATED;
			ObjectInfo temp2 = new ObjectInfo( ObjectType.IG, PAss.ID );
			// 情報
			bcInfo1.AssetObject = temp2;
			// These entries are added before SetAsset runs, so they remain in bcInfoList even when
			// SetAsset returns an error.
			bcInfoList.Add( bcInfo1 );
			
			
			
			// DataBaseでの更新実行処理
			return m_pmng.SetAsset( btn );
			}}
		}
    }
}
