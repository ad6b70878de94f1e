using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;


namespace QuareTor.Engine.Menu
{
   
    /// <summary>
    ///Effect機能で使用するエンジン処理
    /// </summary>
    public class EffectEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// プロジェクトマネージャーオブジェクト
        /// </summary>
        private ProjectMng m_pmng = null;

        /// <summary>
        /// エンジン クラス 新規作成コンストラクタ。
        /// </summary>
        /// <param name="pmng">ProjectMngオブジェクト</param>
        public EffectEditorEngine( ProjectMng pmng )
        {
            this.m_pmng = pmng;
        }

        #region IEngineControlIF メンバ

        /// <summary>
		/// Effect機能で使用を想定とした更新が可能かどうかチェックする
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
			// Only still images are checked here. Any other asset type skips the switch and
			// returns the success result created above.
			switch( type )
			{
				// 静止画
				case ObjectType.StillImage:
					// The type is read from oldObj only, so newObj must also be a StillImage or
					// this cast throws InvalidCastException.
					ret = IsReplaceStillImageResize( (StillImage)oldObj, (StillImage)newObj, updateObjectList, updateMsgList );
					break;
			}
			return ret;
		}

        #endregion

        /// <summary>
        /// Effect更新が可能かどうかチェックする
        /// </summary>
        /// <param name="oldObj">変更対象オブジェクト</param>
        /// <param name="newObj">変更後オブジェクト</param>
        /// <returns>エラー情報</returns>
        public AuthAppResult IsObjectUpdatable(Object oldObj, Object newObj)
        {
            // 戻り値定義
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // This overload reports success without looking at either object.
            return ret;
        }


        /// <summary>
		/// 静止画置き換え時リサイズをチェックする
		/// </summary>
		/// <param name="oldObj">変更対象オブジェクト</param>
		/// <param name="newObj">変更後オブジェクト</param>
		/// <param name="updateObjectList">更新対象オブジェクトリスト</param>
		/// <param name="updateMsgList">更新対象オブジェクトに対応したメッセージリスト</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsReplaceStillImageResize( StillImage oldObj, StillImage newObj, ArrayList updateObjectList, ArrayList updateMsgList )
		{
			// 戻り値定義
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Error );

			// 戻り値定義
			ret = new AuthAppResult( AuthAppResultCode.Success );

			// The result is always success, and the two lists are never changed, so callers get no
			// corrected buttons from this engine.
			return ret;
		}
    }
}
