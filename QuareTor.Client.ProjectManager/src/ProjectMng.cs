using System;
using System.Collections;

using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Library;
using QuareTor.Library.FileTracking;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.CPS;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.Environment;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// プロジェクトマネージャクラス
	/// </summary>
	public class ProjectMng
	{
		#region field

		// プロジェクト管理コア
		protected ProjectMngCore pmngCore = null;

		/// <summary>
		/// プロジェクト管理コアの確立状態を返す
		/// trueならば確立状態、それ以外は未確立
		/// </summary>
		public bool IsEnableTestOutput {
			// Forwards the flag that was handed to the core at construction. The parameterless
			// constructor passes false.
			get { return pmngCore.IsEnableTestOutput; }
		} // IsEnableTestOutput


		#endregion field


		#region constructor

		/// <summary>
		/// コンストラクタ 
		/// </summary>
		public ProjectMng() : this(false)
		{
		} // ProjectMng

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="isEnableTestOutput">テスト出力確立フラグ</param>
		public ProjectMng(bool isEnableTestOutput)
		{
			// インスタンス生成
			pmngCore = new ProjectMngCore(isEnableTestOutput);
			// エラーチェック
			if (pmngCore == null) {
				throw new Exception(MessageResourceAccessor.GetMessage("CreateInstanceError"));
			}

			// ストリーム情報のストリーム情報インスタンスフェッチ用デリゲートを登録
			ClipStreamInfo.StreamAssetRequired += new QuareTor.Objects.BD.ClipStreamInfo.StreamAssetRequiredEventHandler(this.ClipStreamInfo_StreamAssetRequired);
            
			// APS2-3662: Palette コンテンツのインスタンスフェッチ用デリゲートを登録
			BasePalette.PaletteContentsRequired += new QuareTor.Objects.Asset.BasePalette.PaletteContentsRequiredEventHandler(this.BasePalette_PaletteContentsRequired);
			// These three handlers are attached to static events, so every ProjectMng built adds
			// its own set and is kept reachable by those events for the life of the process.
			// Nothing in this class detaches them. With two instances alive, a single request
			// raises a handler on each, and the later handler overwrites what the earlier one set.
			IGDisplaySet.PagesRequired += new QuareTor.Objects.Asset.IGDisplaySet.PagesRequiredEventHandler(IGDisplaySet_PagesRequired);
		} // ProjectMng

		/// <summary>
		/// プロジェクト管理DBインターフェースの取得
		/// アセットエディタ送信用
		/// </summary>
		public object ProjectMngDBIF {
			get { return pmngCore.ProjectMngDBIF; }
		} // ProjectMngDBIF

		#endregion constructor

		/// <summary>
		/// フォルダーを追加する
		/// </summary>
		/// <param name="parentFolderId">親フォルダーのID</param>
		/// <param name="id">追加するフォルダのID(値は-1から始まる)</param>
		/// <returns>フォルダー追加結果</returns>
		public AuthAppResult AddFolder(long parentFolderId,
			ref long id)
		{
			// The ref id is reset to -1 before the call, so the caller never sees a stale value
			// when the core does not assign one.
			id = -1;
			// A null name is passed on, so the core is left to pick the folder name.
			AuthAppResult result = pmngCore.AddFolder(parentFolderId, null, ref id);

			return result;
		} // AddFolder

		/// <summary>
		/// フォルダーを追加する
		/// </summary>
		/// <param name="parentFolderId">親フォルダーのID</param>
		/// <param name="folderName">フォルダ名</param>
		/// <param name="id">追加するフォルダのID(値は-1から始まる)</param>
		/// <returns>フォルダー追加結果</returns>
		public AuthAppResult AddFolder(long parentFolderId,
			string folderName,
			ref long id)
		{
			// Same reset as the nameless overload: the caller sees -1 unless the core writes an
			// id.
			id = -1;
			AuthAppResult result = pmngCore.AddFolder(parentFolderId, folderName, ref id);

			return result;
		} // AddFolder

		/// <summary>
		/// FolderAssetクラスオブジェクトのデータセット処理
		/// </summary>
		/// <param name="folderAsset">セットするFolderAssetクラスオブジェクト</param>
		/// <returns>フォルダアセットクラスセット結果</returns>
		public AuthAppResult SetFolder(object folderAsset)
		{
			AuthAppResult result = pmngCore.SetFolder(folderAsset);

			return result;
		} // SetFolder

		/// <summary>
		/// フォルダーを削除する
		/// </summary>
		/// <param name="folderId">削除するフォルダのID</param>
		/// <returns>フォルダー削除結果</returns>
		public AuthAppResult RemoveFolder(long folderId)
		{
			AuthAppResult result = pmngCore.RemoveFolder(folderId);

			return result;
		} // RemoveFolder

		/// <summary>
		/// FolderAssetクラスオブジェクトを取得する
		/// </summary>
		/// <param name="folderId">取得するFolderAssetのアセットID</param>
		/// <returns>FolderAssetクラスオブジェクト</returns>
		public object GetFolder(long folderId)
		{
			return pmngCore.GetFolder(folderId);
		} // GetFolder

		/// <summary>
		/// フォルダアセット名変更
		/// </summary>
		/// <param name="folderId">フォルダID</param>
		/// <param name="folderName">フォルダ名</param>
		/// <returns>フォルダアセット名変更結果</returns>
		public AuthAppResult RenameFolder(long folderId,
			string folderName)
		{
			AuthAppResult result = pmngCore.RenameFolder(folderId, folderName);

			return result;
		} // RenameFolder

		/// <summary>
		/// フォルダを移動する
		/// </summary>
		/// <param name="srcFolderId">移動するフォルダID</param>
		/// <param name="dstParentFolderId">移動先のフォルダID</param>
		/// <returns>フォルダの移動結果</returns>
		public AuthAppResult MoveFolder(long srcFolderId, long dstParentFolderId)
		{
			AuthAppResult result = pmngCore.MoveFolder(srcFolderId, dstParentFolderId);

			return result;
		} // MoveFolder
        
        /// <summary>
        /// 親フォルダのエディタタイプと格納できるオブジェクトタイプに従い、
        /// 子フォルダ／子コンテンツの一覧を取得する。
        /// エディタタイプがNoneの場合はエラー
        /// </summary>
        /// <param name="editorType">エディタタイプ</param>
        /// <param name="parentFolderId">親フォルダID</param>
        /// <returns>子フォルダ／子コンテンツ情報(CompositeElementメイン)</returns>
        public ArrayList GetChildObjects(EditorType editorType,
            long parentFolderId)
        {
            return pmngCore.GetChildObjects(editorType, parentFolderId);
        } // GetChildObjects

        /// <summary>
        /// 親IDをもつオブジェクトのListを取得する
        /// </summary>
        /// <param name="parentId">親オブジェクトのID</param>
        /// <param name="isFolder">子オブジェクトがフォルダかどうか</param>
        /// <param name="childTypes">子オブジェクトのタイプ</param>
        /// <returns>IDのリスト</returns>
        public ArrayList GetChildIDListInParent(long parentId,
            bool isFolder,
            ObjectType[] childTypes)
        {
            return pmngCore.GetChildIDListInParent(parentId, isFolder, childTypes);
        } // GetChildIDListInParent


		/// <summary>
		/// アセットオブジェクトのデータセット処理
		/// </summary>
		/// <param name="assetClass">セットするAssetクラスオブジェクト</param>
		/// <param name="id">ファイル管理するアセットのID</param>
		/// <returns>アセットクラスセット結果</returns>
		public AuthAppResult AddAsset(object assetClass,
			ref long id)
		{
			// The default keeps asset names unique (true) and skips the path check (false).
			return pmngCore.AddAsset(assetClass, true, false, ref id);
		} // AddAsset

		/// <summary>
		/// アセットオブジェクトのデータセット処理
		/// </summary>
		/// <param name="assetClass">セットするAssetクラスオブジェクト</param>
		/// <param name="isSetUniqueAssetName">ファイル管理するアセット名が重複しないように変更するか</param>
		/// <param name="id">ファイル管理するアセットのID</param>
		/// <returns>アセットクラスセット結果</returns>
		public AuthAppResult AddAsset(object assetClass,
			bool isSetUniqueAssetName,
			ref long id)
		{
			// The path check is skipped (false); only name uniqueness is left to the caller.
			return pmngCore.AddAsset(assetClass, isSetUniqueAssetName, false, ref id);
		} // AddAsset
        
		/// <summary>
		/// アセットオブジェクトのデータセット処理
		/// </summary>
		/// <param name="assetClass">セットするAssetクラスオブジェクト</param>
		/// <param name="isSetUniqueAssetName">ファイル管理するアセット名が重複しないように変更するか</param>
		/// <param name="isNeedPathCheck">パスのチェックをするか</param>
		/// <param name="id">ファイル管理するアセットのID</param>
		/// <returns>アセットクラスセット結果</returns>
		public AuthAppResult AddAsset(object assetClass,
			bool isSetUniqueAssetName,
			bool isNeedPathCheck,
			ref long id)
		{
			return pmngCore.AddAsset(assetClass, isSetUniqueAssetName, isNeedPathCheck, ref id);
		} // AddAsset

		/// <summary>
		/// ビックリエッグ用アセットを作成する
		/// </summary>
		/// <param name="objectType">追加しようとしているアセットのタイプ</param>
		/// <param name="encodeType">エンコードフォーマット</param>
		/// <param name="isVirtual">バーチャルアセットならばtrue それ以外はfalse</param>
		/// <param name="filePath">ファイルパス</param>
		/// <param name="assetClass">作成したアセットオブジェクト</param>
		/// <returns>実行結果</returns>
		public AuthAppResult NewAsset(ObjectType objectType,
			CodingType encodeType,
			bool isVirtual,
			string filePath,
			ref object assetClass)
		{
			// No video type is passed (null), which is what separates this from NewVideoAsset on
			// the same core call.
			AuthAppResult result = pmngCore.NewAsset(objectType, encodeType, isVirtual, filePath, null, ref assetClass);

            return result;
		} // NewAsset

        /// <summary>
        /// VIDEOのObjectタイプ対象のアセットを作成する
        /// </summary>
        /// <param name="objectType">追加しようとしているアセットのタイプ</param>
        /// <param name="encodeType">エンコードフォーマット</param>
        /// <param name="isVirtual">バーチャルアセットならばtrue それ以外はfalse</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="videType">ビデオフォーマット</param>
        /// <param name="assetClass">作成したアセットオブジェクト</param>
        /// <returns>実行結果</returns>
        public AuthAppResult NewVideoAsset(ObjectType objectType,
            CodingType encodeType,
            bool isVirtual,
            string filePath,
            VideoType videType,
            ref object assetClass)
        {
            // The same core call as NewAsset, with the video format added as the extra argument.
            AuthAppResult result = pmngCore.NewAsset(objectType, encodeType, isVirtual, filePath, videType, ref assetClass);

            return result;
        } // NewVideoAsset

		/// <summary>
		/// アセットを削除する
		/// </summary>
		/// <param name="assetId">削除するアセットのID</param>
		/// <param name="objectType">削除するアセットのオブジェクトタイプ</param>
		/// <returns>アセット削除結果</returns>
		public AuthAppResult RemoveAsset(long assetId,
			ObjectType objectType)
		{
			AuthAppResult result = pmngCore.RemoveAsset(assetId, objectType);

			return result;
		} // RemoveAsset
        
		/// <summary>
		/// 効果音アセットから効果音情報を削除する
		/// </summary>
		/// <param name="assetId">効果音アセットID</param>
		/// <param name="soundId">削除する音声アセットID</param>
		/// <returns>効果音アセット削除結果</returns>
		public AuthAppResult RemoveSoundAsset(long assetId,
			long soundId)
		{
			AuthAppResult result = pmngCore.RemoveSoundAsset(assetId, soundId);

			return result;
		} // RemoveSoundAsset

		/// <summary>
		/// フォントアセットから
		/// 使用している各ファイルIDのリストにあるファイルを削除する
		/// </summary>
		/// <param name="assetId">フォントアセットのアセットID</param>
		/// <param name="fontFileNameId">削除するフォントファイルのassetID</param>
		/// <returns>アセット削除更新結果</returns>
		public AuthAppResult RemoveFontAsset(long assetId,
			long fontFileNameId)
		{
			AuthAppResult result = pmngCore.RemoveFontAsset(assetId, fontFileNameId);

			return result;
		} // RemoveFontAsset

		/// <summary>
		/// 引数に指定されたアセットIDに該当したアセットクラス情報を取得する
		/// </summary>
		/// <param name="assetId">取得するアセットのアセットID</param>
		/// <param name="objectType">取得するアセットのオブジェクトタイプ</param>
		/// <returns>アセットクラス情報</returns>
		public object GetAsset(long assetId,
			ObjectType objectType)
		{
			return pmngCore.GetAsset(assetId, objectType);
		} // GetAsset

		/// <summary>
		/// 引数のアセットIDに対応するクラス情報を取得する。入れ子のアセットも取得する。
		/// </summary>
		/// <param name="assetId">対象アセットID</param>
		/// <param name="objectType">対象アセットのオブジェクトタイプ</param>
		/// <param name="nestLevel">入れ子レベル</param>		
		/// <returns>iassetクラス情報</returns>
		public object GetAssetWithInstance(long assetId,
			ObjectType objectType,
			int nestLevel)
		{
			return pmngCore.GetAssetWithInstance(assetId, objectType, nestLevel);
		} // GetAssetWithInstance    

		/// <summary>
		/// 入れ子アセットのインスタンスを取得する。
		/// アセットの入れ子を辿りながら、入れ子アセットのインスタンスを取得する。
		/// 入れ子アセット情報は引数のインスタンスの中に入る。
		/// </summary>
		/// <param name="iAsset">対象アセットのインスタンス</param>
		/// <param name="isRecursive">再帰的に取得する</param>
		/// <returns>入れ子アセットを取得できたならtrue、できなければfalse</returns>
		public bool FetchAssetWithInstance(IAssetObject iAsset, bool isRecursive)
		{
			return pmngCore.FetchAssetWithInstance(iAsset, isRecursive);
		} // FetchAssetWithInstance

		/// <summary>
		/// アセットクラスオブジェクトのデータセット処理
		/// </summary>
		/// <param name="assetClass">セットするAssetクラスオブジェクト</param>
		/// <returns>アセットクラスセット結果</returns>
		public AuthAppResult SetAsset(object assetClass)
		{
			AuthAppResult result = pmngCore.SetAsset(assetClass);

			return result;
		} // SetAsset

		/// <summary>
		/// アセットの移動処理
		/// </summary>
		/// <param name="assetId">移動するアセットのID</param>
		/// <param name="dstParentId">移動先親値ID</param>
		/// <param name="objectType">移動するアセットのオブジェクトタイプ</param>
		/// <param name="dstParentType">移動先のオブジェクトタイプ</param>
		/// <returns>アセット移動結果</returns>
		public AuthAppResult MoveAsset(long assetId,
			long dstParentId,
			ObjectType objectType,
			ObjectType dstParentType)
		{
			AuthAppResult result = pmngCore.MoveAsset(assetId, dstParentId, objectType, dstParentType);

			return result;
		} // MoveAsset


		/// <summary>
		/// 変数で共有しているODSアセットの情報を
		/// DBから削除対象のODSアセットIDを取得する
		/// </summary>
		public void RemoveUnreferencedODS()
		{
			pmngCore.RemoveUnreferencedODS();
		}
        
		/// <summary>
		/// 再生リスト情報の取得を行う
		/// </summary>
		/// <param name="playListId">再生リストID</param>
		/// <returns>PlayerListオブジェクト</returns>
		public object GetPlayList(long playListId)
		{
			return pmngCore.GetPlayList(playListId);
		} // GetPlayList

		/// <summary>
		/// 再生リスト情報の取得を行う
		/// </summary>
		/// <param name="bdid">再生リストBDID</param>
		/// <returns>PlayerListオブジェクト</returns>
		public object GetPlayListByBDID(int bdid)
		{
			return pmngCore.GetPlayListByBDID(bdid);
		} // GetPlayListByBDID

		/// <summary>
		/// 再生リスト情報の設定を行う
		/// </summary>
		/// <param name="playListClass">設定する再生リストオブジェクト</param>
		/// <returns>再生リスト情報更新結果</returns>
		public AuthAppResult SetPlayList(object playListClass)
		{
			// By default the child PlayItem and PlayMark records are updated along with the
			// playlist.
			return SetPlayList(playListClass, true);
		} // SetPlayList

		/// <summary>
		/// 再生リスト情報の設定を行う
		/// </summary>
		/// <param name="playListClass">設定する再生リストオブジェクト</param>
		/// <param name="isUpdateChild">
		/// 内部で呼び出したPlayItem、PlayMarkの更新メソッドを呼び出すか指定するフラグ。
		/// PlayItem、PlayMarkの更新を行わないときは、せっとした再生リストにもそれらの情報は
		/// 含めない。
		/// </param>
		/// <returns>再生リスト情報更新結果</returns>
		public AuthAppResult SetPlayList(object playListClass, bool isUpdateChild)
		{
			AuthAppResult result = pmngCore.SetPlayList(playListClass, isUpdateChild);

			return result;
		} // SetPlayList
        
		/// <summary>
		/// 再生リスト情報の新規作成を行う
		/// </summary>
		/// <returns>PlayerListオブジェクト</returns>
		public object NewPlayList()
		{
			// -1 together with auto-assign (true) lets the core choose the BDID instead of using a
			// requested one.
			return pmngCore.NewPlayList(-1, true);
		} // NewPlayList

		/// <summary>
		/// 再生リスト情報の新規作成を行う
		/// </summary>
		/// <param name="bdid">新規BDID</param>
		/// <param name="isAutoAssign">新規のBDIDのチェック判定</param>
		/// <returns>PlayerListオブジェクト</returns>
		public object NewPlayList(int bdid,
			bool isAutoAssign)
		{
			return pmngCore.NewPlayList(bdid, isAutoAssign);
		} // NewPlayList
        
		/// <summary>
		/// 再生リスト情報の削除を行う
		/// </summary>
		/// <param name="playListClass">削除する再生リストオブジェクト</param>
		/// <returns>再生リスト情報の削除結果</returns>
		public AuthAppResult RemovePlayList(object playListClass)
		{
			AuthAppResult result = pmngCore.RemovePlayList(playListClass);

			return result;
		} // RemovePlayList

		/// <summary>
		/// 再生リスト情報の移動を行う
		/// </summary>
		/// <param name="playListID">移動する再生リスト情報のID</param>
		/// <param name="dstParentFolderId">移動先のフォルダID</param>
		/// <returns>再生リスト情報移動結果</returns>
		public AuthAppResult MovePlayList(long playListID,
			long dstParentFolderId)
		{
			AuthAppResult result = pmngCore.MovePlayList(playListID, dstParentFolderId);

			return result;
		} // MovePlayList
        
		/// <summary>
		/// 再生アイテム情報の取得を行う
		/// </summary>
		/// <param name="playItemId">再生アイテムID</param>
		/// <returns>PlayerItemオブジェクト</returns>
		public object GetPlayItem(long playItemId)
		{
			return pmngCore.GetPlayItem(playItemId);
		} // GetPlayItem


		/// <summary>
		/// 再生アイテム情報の設定を行う
		/// </summary>
		/// <param name="playItemClass">設定する再生アイテムオブジェクト</param>
		/// <returns>再生アイテム情報の更新結果</returns>
		public AuthAppResult SetPlayItem(object playItemClass)
		{
			AuthAppResult result = pmngCore.SetPlayItem(playItemClass);

			return result;
		} // SetPlayItem

		/// <summary>
		/// 再生アイテム情報の新規作成を行う
		/// </summary>
		/// <returns>PlayerItemオブジェクト</returns>
		public object NewPlayItem()
		{
			return pmngCore.NewPlayItem();
		} // NewPlayItem

        /// <summary>
        /// 再生アイテム情報の削除を行う
        /// </summary>
        /// <param name="playItemClass">削除する再生アイテムオブジェクト</param>
        /// <returns>再生アイテム情報の削除結果</returns>
        public AuthAppResult RemovePlayItem(object playItemClass)
        {
            AuthAppResult result = pmngCore.RemovePlayItem(playItemClass);

            return result;
        } // RemovePlayItem

		/// <summary>
		/// 再生リストマーク情報の取得を行う
		/// </summary>
		/// <param name="plmarkId">再生リストマークID</param>
		/// <returns>PLMarkオブジェクト</returns>
		public object GetPLMark(long plmarkId)
		{
			return pmngCore.GetPLMark(plmarkId);
		} // GetPLMark        

		/// <summary>
		/// 再生リストマーク情報の設定を行う
		/// </summary>
		/// <param name="plmarkClass">設定する再生リストマークオブジェクト</param>
		/// <returns>再生リストマーク情報の更新結果</returns>
		public AuthAppResult SetPLMark(object plmarkClass)
		{
			AuthAppResult result = pmngCore.SetPLMark(plmarkClass);

			return result;
		} // SetPLMark

		/// <summary>
		/// 再生リストマーク情報の新規作成を行う
		/// </summary>
		/// <returns>PLMarkオブジェクト</returns>
		public object NewPLMark()
		{
			return pmngCore.NewPLMark();
		} // NewPLMark

		/// <summary>
		/// 再生リストマーク情報の削除を行う
		/// </summary>
		/// <param name="plmarkClass">削除する再生リストマークオブジェクト</param>
		/// <returns>再生リストマーク情報の削除結果</returns>
		public AuthAppResult RemovePLMark(object plmarkClass)
		{
			AuthAppResult result = pmngCore.RemovePLMark(plmarkClass);

			return result;
		} // RemovePLMark
        
		/// <summary>
		/// ピクチャインピクチャ情報の取得を行う
		/// </summary>
		/// <param name="pipMetadataId">ピクチャインピクチャ情報ID</param>
		/// <returns>PipMetadataオブジェクト</returns>
		public object GetPipMetadata(long pipMetadataId)
		{
			return pmngCore.GetPipMetadata(pipMetadataId);
		} // GetPipMetadata

		/// <summary>
		/// ピクチャインピクチャ情報の設定を行う
		/// </summary>
		/// <param name="pipMetadata">設定するピクチャインピクチャオブジェクト</param>
		/// <returns>ピクチャインピクチャ情報の更新結果</returns>
		public AuthAppResult SetPipMetadata(object pipMetadata)
		{
			AuthAppResult result = pmngCore.SetPipMetadata(pipMetadata);

			return result;
		} // SetPipMetadata

		/// <summary>
		/// ピクチャインピクチャ情報の新規作成を行う
		/// </summary>
		/// <returns>PipMetadataオブジェクト</returns>
		public object NewPipMetadata()
		{
			return pmngCore.NewPipMetadata();
		} // NewPipMetadata

		/// <summary>
		/// ピクチャインピクチャ情報の削除を行う
		/// </summary>
		/// <param name="pipMetadata">削除するピクチャインピクチャオブジェクト</param>
		/// <returns>ピクチャインピクチャ情報の削除結果</returns>
		public AuthAppResult RemovePipMetadata(object pipMetadata)
		{
			AuthAppResult result = pmngCore.RemovePipMetadata(pipMetadata);

			return result;
		} // RemovePipMetadata
        
		/// <summary>
		/// STFムービーのコネクション情報取得
		/// </summary>
		/// <returns>コネクション情報</returns>
		public object GetSkInfo()
		{
			return pmngCore.GetSkInfo();
		} // GetSkInfo

		/// <summary>
		/// STFムービーのコネクション情報設定
		/// </summary>
		/// <param name="sk_Info">コネクション情報</param>
		/// <returns>STFムービーのコネクション情報設定結果</returns>
		public AuthAppResult SetSkInfo(object sk_Info)
		{
			AuthAppResult result = pmngCore.SetSkInfo(sk_Info);

			return result;
		} // SetSkInfo
        
		/// <summary>
		/// 引数のフォルダーIDのStoryBoardFolderのBDIDを返す
		/// このメソッドはプロジェクトアセットエディタに必要。
		/// 通常はコンストラクタでインスタンスの作成を行い、プロジェクトマネージャーの
		/// モードをDatabaseModeにセットしておく必要がある。
		/// これはStoryBoardContentsの作成方法が通常のプロジェクト作成ルールと異なることが原因である。
		/// </summary>
		/// <param name="folderId">folderId アセットID</param>
		/// <returns>StoryBoardFolderのBDID</returns>
		/// <exception cref="ArgumentOutOfRangeException">フォルダーIDが無効なとき</exception>
		/// <exception cref="InvalidOperationException">シナリオ親フォルダが見つからないとき</exception>
		public int GetSKBIDbyFolderID(long folderId)
		{
			return pmngCore.GetSKBIDbyFolderID(folderId);
		} // End of GetSKBIDbyFolderID

		/// <summary>
		/// 引数のフォルダーIDのStoryBoardFolderのBDIDを返す
		/// このメソッドはデバッガーモードに必要。
		/// 通常はコンストラクタでインスタンスの作成を行い、プロジェクトマネージャーの
		/// モードをDatabaseModeにセットしておく必要がある。
		/// これはStoryBoardContentsの作成方法が通常のプロジェクト作成ルールと異なることが原因である。
		/// </summary>
		/// <param name="skbID">StoryBoardのBDID</param>
		/// <returns>StoryBoardFolderのBDID。見つからないときは-1</returns>
		public int GetStartSKPlayListBDID(int skbID)
		{
			return pmngCore.GetStartSKPlayListBDID(skbID);
		} // End of GetStartSKPlayListBDID

		/// <summary>
		/// サブアイテム情報の取得を行う
		/// </summary>
		/// <param name="subPlayItemId">サブアイテムID</param>
		/// <returns>SubPlayItemオブジェクト</returns>
		public object GetSubPlayItem(long subPlayItemId)
		{
			return pmngCore.GetSubPlayItem(subPlayItemId);
		} // GetSubPlayItem

		/// <summary>
		/// サブアイテム情報の設定を行う
		/// </summary>
		/// <param name="subPlayItemClass">設定するサブアイテムオブジェクト</param>
		/// <returns>サブアイテム情報の更新結果</returns>
		public AuthAppResult SetSubPlayItem(object subPlayItemClass)
		{
			AuthAppResult result = pmngCore.SetSubPlayItem(subPlayItemClass);

			return result;
		} // SetSubPlayItem

		/// <summary>
		/// サブアイテム情報の新規作成を行う
		/// </summary>
		/// <returns>SubPlayItemオブジェクト</returns>
		public object NewSubPlayItem()
		{
			return pmngCore.NewSubPlayItem();
		} // NewSubPlayItem

		/// <summary>
		/// サブアイテム情報の削除を行う
		/// </summary>
		/// <param name="subPlayItemClass">削除するサブアイテムオブジェクト</param>
		/// <returns>サブアイテム情報の削除結果</returns>
		public AuthAppResult RemoveSubPlayItem(object subPlayItemClass)
		{
			AuthAppResult result = pmngCore.RemoveSubPlayItem(subPlayItemClass);

			return result;
		} // RemoveSubPlayItem
        
		/// <summary>
		/// サブパス情報の取得を行う
		/// </summary>
		/// <param name="subPathId">サブパスID</param>
		/// <returns>SubPathオブジェクト</returns>
		public object GetSubPath(long subPathId)
		{
			return pmngCore.GetSubPath(subPathId);
		} // GetSubPath

		/// <summary>
		/// サブパス情報の設定を行う
		/// </summary>
		/// <param name="subPathClass">設定するサブパスオブジェクト</param>
		/// <returns>サブパス情報の更新結果</returns>
		public AuthAppResult SetSubPath(object subPathClass)
		{
			AuthAppResult result = pmngCore.SetSubPath(subPathClass);

			return result;
		} // SetSubPath

		/// <summary>
		/// サブパス情報の新規作成を行う
		/// </summary>
		/// <returns>SubPathオブジェクト</returns>
		public object NewSubPath()
		{
			return pmngCore.NewSubPath();
		} // NewSubPath

		/// <summary>
		/// サブパス情報の削除を行う
		/// </summary>
		/// <param name="subPathClass">削除するサブパスオブジェクト</param>
		/// <returns>サブパス情報の削除結果</returns>
		public AuthAppResult RemoveSubPath(object subPathClass)
		{
			AuthAppResult result = pmngCore.RemoveSubPath(subPathClass);

			return result;
		} // RemoveSubPath

		/// <summary>
		/// クリップ情報を取得する
		/// </summary>
		/// <param name="id">オブジェクトのID</param>
		/// <returns>取得したクリップ情報</returns>
		public object GetClipInfo(long id)
		{
			return pmngCore.GetClipInfo(id);
		} // GetClipInfo        

		/// <summary>
		/// クリップ情報をBDIDで取得する
		/// </summary>
		/// <param name="bdid">クリップ情報BDID</param>
		/// <returns>取得したクリップ情報</returns>
		public object GetClipInfoByBDID(int bdid)
		{
			return pmngCore.GetClipInfoByBDID(bdid);
		} // GetClipInfoByBDID        

		/// <summary>
		/// 引数のオブジェクトIDを参照しているID(idsプロパティ)からクリップ情報を取得する。
		/// </summary>
		/// <param name="referenceId">参照するオブジェクトのID</param>
		/// <returns>クリップ情報</returns>
		public ArrayList GetClipInfoByReferenceId(long referenceId)
		{
			return pmngCore.GetClipInfoByReferenceId(referenceId);
		} // GetClipInfoByReferenceId

		/// <summary>
		/// 登録されているクリップ情報をすべて取得する
		/// </summary>
		/// <returns>クリップ情報</returns>
		public ArrayList GetAllClipInfo()
		{
			return pmngCore.GetAllClipInfo();
		} // GetAllClipInfo

		/// <summary>
		/// 登録されている再生リストをすべて取得する
		/// </summary>
		/// <returns>再生リストのID</returns>
		public ArrayList GetAllPlayList()
		{
			return pmngCore.GetAllPlayList();
		} // GetAllPlayList

		/// <summary>
		/// クリップ情報を更新する
		/// </summary>
		/// <param name="clipInfoClass">クリップ情報</param>
		/// <param name="isRefUpdate">参照の更新を行うかどうか</param>
		/// <returns>クリップ情報更新結果</returns>
		public AuthAppResult SetClipInfo(object clipInfoClass, bool isRefUpdate)
		{
			return pmngCore.SetClipInfo(clipInfoClass, isRefUpdate);
		} // SetClipInfo

		/// <summary>
		/// クリップ情報の新規作成を行う
		/// </summary>
		/// <returns>クリップ情報</returns>
		public object NewClipInfo()
		{
			return pmngCore.NewClipInfo();
		} // NewClipInfo

		/// <summary>
		/// クリップ情報を削除する。
		/// </summary>
		/// <param name="clipInfoClass">クリップ情報</param>
		/// <returns>処理結果</returns>
		public AuthAppResult RemoveClipInfo(object clipInfoClass)
		{
			return pmngCore.RemoveClipInfo(clipInfoClass);
		} // RemoveClipInfo

		/// <summary>
		/// クリップ情報から、PlayItemの参照情報を削除する。
		/// </summary>
		/// <param name="clipInfoId">クリップ情報ID</param>
		/// <param name="playListId">再生リストID</param>
		/// <param name="playItemId">再生アイテムID</param>
		/// <param name="angleId">アングルID</param>
		/// <returns>クリップ情報の更新結果</returns>
		public AuthAppResult RemoveRefPlayItemInfoFromClipInfo(long clipInfoId, long playListId, long playItemId, int angleId)
		{
			return pmngCore.RemoveRefPlayItemInfoFromClipInfo(clipInfoId, playListId, playItemId, angleId);
		} // RemoveRefPlayItemInfoFromClipInfo

		/// <summary>
		/// クリップ数を取得する
		/// </summary>
		/// <returns>クリップ数</returns>
		public long GetNumberOfClipInfos()
		{
			return pmngCore.GetNumberOfClipInfos();
		} // GetNumberOfClipInfos

		/// <summary>
		/// 引数のクリップのEP_MAP更新を行う
		/// </summary>
		/// <param name="clipInfo">更新するIClipInfoインスタンス</param>
		/// <param name="parentObject">対象クリップが属している再生オブジェクト(PlayItem, SubPlayItem, OneSequenceなど、IClipInfoPropertyOwnerの実装オブジェクト)</param>
		/// <returns>クリップ情報更新結果</returns>
		public AuthAppResult UpdateClipInfo(object clipInfo, object parentObject)
		{
			return pmngCore.UpdateClipInfo(clipInfo, parentObject);
		} // UpdateClipInfo

		/// <summary>
		/// クリップ情報に新たにPlayItemオブジェクトの参照情報を追加する。
		/// </summary>
		/// <param name="clipInfoId">クリップ情報ID</param>
		/// <param name="playListId">再生リストID</param>
		/// <param name="playItemId">再生アイテムID</param>
		/// <param name="angleId">アングルID</param>
		/// <returns>クリップ情報の更新結果</returns>
		public AuthAppResult AddPlayItemRefOfClipInfo(long clipInfoId, long playListId, long playItemId, int angleId)
		{
			return pmngCore.AddPlayItemRefOfClipInfo(clipInfoId, playListId, playItemId, angleId);
		} // AddPlayItemRefOfClipInfo

		/// <summary>
		/// クリップ情報に新たにSubPlayItemオブジェクトの参照情報を追加する。
		/// </summary>
		/// <param name="clipInfoId">クリップ情報ID</param>
		/// <param name="playListId">再生リストID</param>
		/// <param name="subPathId">サブパスID</param>
		/// <param name="subPlayItemId">サブ再生アイテムID</param>
		/// <returns>クリップ情報の更新結果</returns>
		public AuthAppResult AddSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, long subPathId, long subPlayItemId)
		{
			return pmngCore.AddSubPlayItemRefOfClipInfo(clipInfoId, playListId, subPathId, subPlayItemId);
		} // AddSubPlayItemRefOfClipInfo
		 
		/// <summary>
		/// クリップ情報からPlayItemオブジェクトの参照情報を削除する。
		/// </summary>
		/// <param name="clipInfoId">クリップ情報ID</param>
		/// <param name="playListId">再生リストID</param>
		/// <param name="playItemId">再生アイテムID</param>
		/// <param name="angleId">アングルID</param>
		/// <returns>クリップ情報の更新結果</returns>
		public AuthAppResult RemovePlayItemRefOfClipInfo(long clipInfoId, long playListId, long playItemId, int angleId)
		{
			return pmngCore.RemovePlayItemRefOfClipInfo(clipInfoId, playListId, playItemId, angleId);
		} // RemovePlayItemRefOfClipInfo

		/// <summary>
		/// クリップ情報からSubPlayItemオブジェクトの参照情報を削除する。
		/// </summary>
		/// <param name="clipInfoId">クリップ情報ID</param>
		/// <param name="playListId">再生リストID</param>
		/// <param name="subPathId">サブパスID</param>
		/// <param name="subPlayItemId">サブ再生アイテムID</param>
		/// <returns>クリップ情報の更新結果</returns>
		public AuthAppResult RemoveSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, long subPathId, long subPlayItemId)
		{
			return pmngCore.RemoveSubPlayItemRefOfClipInfo(clipInfoId, playListId, subPathId, subPlayItemId);
		} // RemoveSubPlayItemRefOfClipInfo

		//--------------------//
		// DownMixCoefficient //
		//--------------------//
		/// <summary>
		/// DownMixCoefficient情報の新規作成を行う
		/// </summary>
		/// <returns>DownMixCoefficientオブジェクト</returns>
		public object NewDownMixCoefficient()
		{
			return pmngCore.NewDownMixCoefficient();
		} // NewDownMixCoefficient

		/// <summary>
		/// DownMixCoefficient情報の取得を行う
		/// </summary>
		/// <param name="coeffId">DownMixCoefficientのID</param>
		/// <returns>DownMixCoefficientオブジェクト</returns>
		public object GetDownMixCoefficient(long coeffId)
		{
			return pmngCore.GetDownMixCoefficient(coeffId);
		} // GetDownMixCoefficient

		/// <summary>
		/// DownMixCoefficient情報の設定を行う
		/// </summary>
		/// <param name="downMixCoefficient">設定するDownMixCoefficientオブジェクト</param>
		/// <returns>DownMixCoefficient情報更新結果</returns>
		public AuthAppResult SetDownMixCoefficient(object downMixCoefficient)
		{
			return pmngCore.SetDownMixCoefficient(downMixCoefficient);
		} // SetDownMixCoefficient

		/// <summary>
		/// DownMixCoefficient情報の削除を行う
		/// </summary>
		/// <param name="downMixCoefficient">削除するDownMixCoefficientオブジェクト</param>
		/// <returns>DownMixCoefficient情報の削除結果</returns>
		public AuthAppResult RemoveDownMixCoefficient(object downMixCoefficient)
		{
			return pmngCore.RemoveDownMixCoefficient(downMixCoefficient);
		} // RemoveDownMixCoefficient

		/// <summary>
		/// 再生リスト数を取得する
		/// </summary>
		/// <returns>再生リスト数</returns>
		public int GetNumberOfPlayLists()
		{
			return pmngCore.GetNumberOfPlayLists();
		} // GetNumberOfPlayLists

		/// <summary>
		/// 再生アイテム数を取得する
		/// </summary>
		/// <returns>再生アイテム数</returns>
		public int GetNumberOfPlayItems()
		{
			return pmngCore.GetNumberOfPlayItems();
		} // GetNumberOfPlayItems

		/// <summary>
		/// サブパス数を取得する
		/// </summary>
		/// <returns>サブパス数</returns>
		public int GetNumberOfSubPaths()
		{
			return pmngCore.GetNumberOfSubPaths();
		} // GetNumberOfSubPaths

		/// <summary>
		/// 再生マーク数を取得する
		/// </summary>
		/// <returns>再生マーク数</returns>
		public int GetNumberOfPlMarks()
		{
			return pmngCore.GetNumberOfPlMarks();
		} // GetNumberOfPlMarks

		/// <summary>
		/// 引数のIdを持つ再生リストが所有する再生アイテム数を取得する
		/// </summary>
		/// <param name="playListId">Id</param>
		/// <returns>再生アイテム数</returns>
		public int GetNumberOfPlayItems(long playListId)
		{
			return pmngCore.GetNumberOfPlayItems(playListId);
		} // GetNumberOfPlayItems

		/// <summary>
		/// 引数のIdを持つ再生リストが所有するサブパス数を取得する
		/// </summary>
		/// <param name="playListId">Id</param>
		/// <returns>サブパス数</returns>
		public int GetNumberOfSubPaths(long playListId)
		{
			return pmngCore.GetNumberOfSubPaths(playListId);
		} // GetNumberOfSubPaths

		/// <summary>
		/// 引数のIdを持つ再生リストが所有する再生マーク数を取得する
		/// </summary>
		/// <param name="playListId">Id</param>
		/// <returns>再生マーク数</returns>
		public int GetNumberOfPlMarks(long playListId)
		{
			return pmngCore.GetNumberOfPlMarks(playListId);
		} // GetNumberOfPlMarks

		/// <summary>
		/// IDが引数に指定されたIDのPlayListタイプを返す
		/// </summary>
		/// <param name="id">PlayListのオブジェクトタイプ</param>
		/// <param name="playListType">格納メソッドのタイプ</param>
		/// <returns>実行結果(-1:Error 0:MainMenu 1:Menu 2:TopLevl 3:NotSet)
		/// </returns>
		public bool GetPlayListType(long id, ref PlayList.PlayListTypes playListType)
		{
			return pmngCore.GetPlayListType(id, ref playListType);
		} // GetPlayListType

		/// <summary>
		/// 新規プロジェクトの作成を行う
		/// </summary>
		/// <param name="filePath">プロジェクトファイルのパス</param>
		/// <param name="projectInfo">プロジェクト情報アセットクラス</param>
		/// <returns>プロジェクト新規作成結果</returns>
		public AuthAppResult NewProject(string filePath,
			ProjectInfoAsset projectInfo)
		{
			AuthAppResult result = pmngCore.NewProject(filePath, projectInfo);

			return result;
		} // NewProject

		/// <summary>
		/// FirstPlaybackオブジェクトを新規作成する
		/// </summary>
		/// <returns>FirstPlaybackオブジェクト</returns>
		public object NewFirstPlayback()
		{
			return pmngCore.NewFirstPlayback();
		} // NewFirstPlayback

		/// <summary>
		/// Top Menuオブジェクトを新規作成する
		/// </summary>
		/// <returns>Top Menuオブジェクト</returns>
		public object NewTopMenu()
		{
			return pmngCore.NewTopMenu();
		} // NewTopMenu

		/// <summary>
		/// FirstPlaybackオブジェクトを取得する
		/// </summary>
		/// <returns>FirstPlaybackオブジェクト</returns>
		public object GetFirstPlayback()
		{
			return pmngCore.GetFirstPlayback();
		} // GetFirstPlayback

		/// <summary>
		/// Top Menuオブジェクトを取得する
		/// </summary>
		/// <returns>Top Menuオブジェクト</returns>
		public object GetTopMenu()
		{
			return pmngCore.GetTopMenu();
		} // GetTopMenu

		/// <summary>
		/// FirstPlaybackオブジェクトを設定する
		/// </summary>
		/// <param name="obj">FirstPlaybackオブジェクト</param>
		/// <returns>FirstPlayback設定結果</returns>
		public AuthAppResult SetFirstPlayback(object obj)
		{
			return pmngCore.SetFirstPlayback(obj);
		} // SetFirstPlayback

		/// <summary>
		/// Top Menuオブジェクトを設定する
		/// </summary>
		/// <param name="obj">Top Menuオブジェクト</param>
		/// <returns>Top Menu設定結果</returns>
		public AuthAppResult SetTopMenu(object obj)
		{
			return pmngCore.SetTopMenu(obj);
		} // SetTopMenu

		/// <summary>
		/// Titleインフォメーション情報を取得する
		/// </summary>
		/// <param name="titleId">Titleインフォメーション情報ID</param>
		/// <returns>Titleオブジェクト</returns>
		public object GetTitle(long titleId)
		{
			return pmngCore.GetTitle(titleId);
		} // GetTitle

		/// <summary>
		/// Titleインフォメーション情報をBDIDで取得する
		/// </summary>
		/// <param name="bdid">Titleインフォメーション情報BDID</param>
		/// <returns>Titleオブジェクト</returns>
		public object GetTitleByBDID(int bdid)
		{
			return pmngCore.GetTitleByBDID(bdid);
		} // GetTitleByBDID

		/// <summary>
		/// Titleの数を取得する
		/// </summary>
		/// <returns>Titleの数</returns>
		public int GetNumberOfTitles()
		{
			return pmngCore.GetNumberOfTitles();
		} // GetNumberOfTitles

		/// <summary>
		/// 登録されている全てのTitleを取得する
		/// </summary>
		/// <returns>Titleオブジェクト</returns>
		public ArrayList GetTitleAll()
		{
			return pmngCore.GetTitleAll();
		} // GetTitleAll

		/// <summary>
		/// Titleインフォメーション情報を設定する
		/// </summary>
		/// <param name="titleClass">設定するTitleオブジェクト</param>
		/// <returns>Title更新結果</returns>
		public AuthAppResult SetTitle(object titleClass)
		{
			AuthAppResult result = pmngCore.SetTitle(titleClass);
			return result;
		} // SetTitle

		/// <summary>
		/// Titleインフォメーション情報を新規で作成する
		/// </summary>
		/// <returns>Titleオブジェクト</returns>
		public object NewTitle()
		{
			return pmngCore.NewTitle();
		} // NewTitle

		/// <summary>
		/// Titleインフォメーション情報を削除する
		/// </summary>
		/// <param name="titleClass">削除するTitleオブジェクト</param>
		/// <returns>Title削除結果</returns>
		public AuthAppResult RemoveTitle(object titleClass)
		{
			AuthAppResult result = pmngCore.RemoveTitle(titleClass);

			return result;
		} // RemoveTitle

		/// <summary>
		/// Movieオブジェクトの数を取得する
		/// </summary>
		/// <returns>Movieオブジェクトの数</returns>
		public int GetNumberOfMovieObjects()
		{
			return pmngCore.GetNumberOfMovieObjects();
		} // GetNumberOfMovieObjects

		/// <summary>
		/// MovieObject情報を取得する
		/// </summary>
		/// <param name="movieObjectId">MovieObject情報ID</param>
		/// <returns>MovieObjectオブジェクト</returns>
		public object GetMovieObject(long movieObjectId)
		{
			return pmngCore.GetMovieObject(movieObjectId);
		} // GetMovieObject

		/// <summary>
		/// MovieObject情報をBDIDで取得する
		/// </summary>
		/// <param name="bdid">MovieObject情報BDID</param>
		/// <returns>MovieObjectオブジェクト</returns>
		public object GetMovieObjectByBDID(int bdid)
		{
			return pmngCore.GetMovieObjectByBDID(bdid);
		} // GetMovieObjectByBDID

		/// <summary>
		/// MovieObject情報を設定する
		/// </summary>
		/// <param name="movieObjectClass">設定するMovieObjectオブジェクト</param>
		/// <returns>MovieObject更新結果</returns>
		public AuthAppResult SetMovieObject(object movieObjectClass)
		{
			AuthAppResult result = pmngCore.SetMovieObject(movieObjectClass);

			return result;
		} // SetMovieObject

		/// <summary>
		/// 新ムービーオブジェクト情報を新規で作成する
		/// </summary>
		/// <returns>MovieObjectオブジェクト</returns>
		public object NewMovieObject()
		{
			return pmngCore.NewMovieObject();
		} // NewMovieObject

		/// <summary>
		/// ムービーオブジェクト情報を削除する
		/// </summary>
		/// <param name="movieObjectClass">削除するMovieObjectオブジェクト</param>
		/// <returns>MovieObject削除結果</returns>
		public AuthAppResult RemoveMovieObject(object movieObjectClass)
		{
			AuthAppResult result = pmngCore.RemoveMovieObject(movieObjectClass);

			return result;
		} // RemoveMovieObject

		/// <summary>
		/// BDJO情報を新規で作成する
		/// </summary>
		/// <returns>BDJOオブジェクト</returns>
		public object NewBDJObject()
		{
			return pmngCore.NewBDJObject();
		} // NewBDJObject

		/// <summary>
		/// BDJOの数を取得する
		/// </summary>
		/// <returns>BDJOの数</returns>
		public int GetNumberOfBDJObjects()
		{
			return pmngCore.GetNumberOfBDJObjects();
		} // GetNumberOfBDJObjects		

		/// <summary>
		/// BDJO情報を取得する
		/// </summary>
		/// <param name="bdjObjectId">BDJO情報ID</param>
		/// <returns>BDJOオブジェクト</returns>
		public object GetBDJObject(long bdjObjectId)
		{
			return pmngCore.GetBDJObject(bdjObjectId);
		} // GetBDJObject

		/// <summary>
		/// BDJO情報を取得する
		/// </summary>
		/// <param name="bdid">BDJO情報ID</param>
		/// <returns>BDJOオブジェクト</returns>
		public object GetBDJObjectByBDID(long bdid)
		{
			return pmngCore.GetBDJObjectByBDID(bdid);
		} // GetBDJObjectByBDID

		/// <summary>
		/// BDJO情報を設定する
		/// </summary>
		/// <param name="bdjObjectClass">設定するBDJOオブジェクト</param>
		/// <returns>BDJO更新結果</returns>
		public AuthAppResult SetBDJObject(object bdjObjectClass)
		{
			return pmngCore.SetBDJObject(bdjObjectClass);
		} // SetBDJObject

		/// <summary>
		/// BDJO情報を削除する
		/// </summary>
		/// <param name="bdjObjectClass">削除するBDJOオブジェクト</param>
		/// <returns>BDJO削除結果</returns>
		public AuthAppResult RemoveBDJObject(object bdjObjectClass)
		{
			return pmngCore.RemoveBDJObject(bdjObjectClass);
		} // RemoveBDJObject

		/// <summary>
		/// ファイル追跡状態を取得する
		/// </summary>
		/// <returns>ファイル追跡状態</returns>
		public FileState GetDependentFileStateByID(long id)
		{
			// NoChange is the fallback. If FileTracker throws, the exception is swallowed and the
			// file is reported as existing and unchanged rather than as an error.
			FileState result = FileState.NoChange;
			try
			{
				// This is the only call in the class that bypasses the core and goes straight to
				// the FileTracker singleton.
				result = FileTracker.Instance.GetFileStateByID(id);
			}
			catch
			{
			}
			return result;
		} // GetDependentFileStateByID

		/// <summary>
		/// BDJO 一意なIDを取得
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <returns>BDJO 一意なID</returns>
		public long ConvertIDToBDJOBDID(long id)
		{
			return pmngCore.ConvertIDToBDJOBDID(id);
		} // ConvertIDToBDJOBDID	

		/// <summary>
		/// BDJアプレケーション情報を新規で作成する
		/// </summary>
		/// <returns></returns>
		public object NewBDJApplication()
		{
			return pmngCore.NewBDJApplication();
		} // NewBDJApplication

		/// <summary>
		/// BDJアプレケーションプロファイル情報を新規で作成する
		/// </summary>
		/// <returns></returns>
		public object NewBDJApplicationProfileInfo()
		{
			return pmngCore.NewBDJApplicationProfile();
		} // NewBDJApplicationProfileInfo

		/// <summary>
		/// BDJアプレケーションネーム情報を新規で作成する
		/// </summary>
		/// <returns></returns>
		public object NewBDJApplicationNameInfo()
		{
			return pmngCore.NewBDJApplicationName();
		} // NewBDJApplicationNameInfo

		/// <summary>
		/// BDJアプレケーションを設定する
		/// </summary>
		/// <param name="bdjAplication">BDJアプレケーションアセット</param>
		/// <returns></returns>
		public AuthAppResult SetBDJApplication(object bdjAplication)
		{
			return pmngCore.SetBDJApplication(bdjAplication);
		} // SetBDJApplication

		/// <summary>
		/// BDJアプレケーションプロファイルを設定する
		/// </summary>
		/// <param name="bdjApplicationProfileInfo">BDJアプレケーションプロファイルアセット</param>
		/// <returns></returns>
		public AuthAppResult SetBDJApplicationProfileInfo(object bdjApplicationProfileInfo)
		{
			return pmngCore.SetBDJApplicationProfile(bdjApplicationProfileInfo);
		} // SetBDJApplicationProfileInfo

		/// <summary>
		/// BDJアプレケーションネームを設定する
		/// </summary>
		/// <param name="bdjApplicationNameInfo"></param>
		/// <returns></returns>
		public AuthAppResult SetBDJApplicationNameInfo(object bdjApplicationNameInfo)
		{
			return pmngCore.SetBDJApplicationName(bdjApplicationNameInfo);
		} // SetBDJApplicationNameInfo

		/// <summary>
		/// BDJアプレケーションを取得する
		/// </summary>
		/// <param name="bdjAplicationID">BDJアプレケーションID</param>
		/// <returns></returns>
		public BDJApplication GetBDJApplication(long bdjAplicationID)
		{
			// A direct cast. A null result passes through as null, but an object of any other type
			// throws InvalidCastException.
			return (BDJApplication)pmngCore.GetBDJApplication(bdjAplicationID);
		} // GetBDJApplication

		/// <summary>
		/// BDJアプレケーションプロファイルを取得する
		/// </summary>
		/// <param name="bdjApplicationProfileInfoID">BDJアプレケーションプロファイルID</param>
		/// <returns></returns>
		public BDJApplicationProfileInfo GetBDJApplicationProfileInfo(long bdjApplicationProfileInfoID)
		{
			// Same cast rule: null passes, a foreign type throws.
			return (BDJApplicationProfileInfo)pmngCore.GetBDJApplicationProfile(bdjApplicationProfileInfoID);
		} // GetBDJApplicationProfileInfo

		/// <summary>
		/// BDJアプリケーションネームを取得する
		/// </summary>
		/// <param name="bdjApplicationNameInfoID">BDJアプレケーションネームID</param>
		/// <returns></returns>
		public BDJApplicationNameInfo GetBDJApplicationNameInfo(long bdjApplicationNameInfoID)
		{
			// Same cast rule: null passes, a foreign type throws.
			return (BDJApplicationNameInfo)pmngCore.GetBDJApplicationName(bdjApplicationNameInfoID);
		} // GetBDJApplicationNameInfo

		/// <summary>
		/// BDJアプレケーションを削除する
		/// </summary>
		/// <param name="bdjAplication">BDJアプレケーション情報</param>
		/// <returns></returns>
		public AuthAppResult RemoveBDJApplication(object bdjAplication)
		{
			return pmngCore.RemoveBDJApplication(bdjAplication);
		} // RemoveBDJApplication

		/// <summary>
		/// BDJアプレケーションプロファイル情報を削除する
		/// </summary>
		/// <param name="bdjApplicationProfileInfo">BDJアプレケーションプロファイル情報</param>
		/// <returns></returns>
		public AuthAppResult RemoveBDJApplicationProfileInfo(object bdjApplicationProfileInfo)
		{
			return pmngCore.RemoveBDJApplicationProfile(bdjApplicationProfileInfo);
		} // RemoveBDJApplicationProfileInfo

		/// <summary>
		/// BDJアプレケーションネーム情報を削除する
		/// </summary>
		/// <param name="bdjApplicationNameInfo">BDJアプレケーションネーム情報</param>
		/// <returns></returns>
		public AuthAppResult RemoveBDJApplicationNameInfo(object bdjApplicationNameInfo)
		{
			return pmngCore.RemoveBDJApplicationName(bdjApplicationNameInfo);
		} // RemoveBDJApplicationNameInfo

		/// <summary>
		/// 引数に指定されたアセットのBD-Jオブジェクトアセットを返す
		/// </summary>
		/// <param name="curId">Id</param>
		/// <param name="curType">タイプ</param>
		/// <returns>BD-JAOオブジェクト</returns>
		public object GetUpstreamBDJObject(long curId,
			ObjectType curType)
		{
			return pmngCore.GetUpstreamBDJObject(curId, curType);
		} // GetUpstreamBDJObject

		//---jar関連----
		/// <summary>
		/// jarの数を取得する
		/// </summary>
		/// <returns>jarの数</returns>
		public int GetNumberOfJars()
		{
			return pmngCore.GetNumberOfJars();
		} // GetNumberOfJars

		/// <summary>
		/// jar情報をBDIDで取得する
		/// </summary>
		/// <param name="bdid">Jar情報BDID</param>
		/// <returns>Jarオブジェクト</returns>
		public object GetJarByBDID(long bdid)
		{
			return pmngCore.GetJarByBDID(bdid);
		} // GetJarByBDID

		/// <summary>
		/// jar情報を削除する
		/// </summary>
		/// <param name="jarObjectClass">削除するjarオブジェクト</param>
		/// <returns>Jar削除結果</returns>
		public AuthAppResult RemoveJar(object jarObjectClass)
		{
			return pmngCore.RemoveJar(jarObjectClass);
		} // RemoveJar


		/// <summary>
		/// Jar 一意のIDを取得
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <returns>Jar 一意なID</returns>
		public long ConvertIDToJarBDID(long id)
		{
			return pmngCore.ConvertIDToJarBDID(id);
		} // ConvertIDToJarBDID

		/// <summary>
		/// デバッガ用 BDJ Command 設定・取得
		/// </summary>
		/// <returns>コマンド</returns>
		public string GetCommand()
		{
			return pmngCore.GetCommand();
		} // GetCommand

		/// <summary>
		/// BD-J EditorアプリケーションでのBD-J Command設定、BD-J Debuggerでの開始コマンド取得
		/// </summary>
		/// <param name="command">add/del:-destがあるemuコマンドを指定。origin(add/del)がある場合はそれを付加するので再度origin(add/del)を明示しないこと</param>
		/// <returns>処理結果</returns>
		public AuthAppResult SetCommand(string command)
		{
			return pmngCore.SetCommand(command);
		} // SetCommand

		/// <summary>
		/// BD-J EditorアプリケーションでのPSR設定、Debuggerの初期PSR取得
		/// *全101個のハービント（PSR０〜１００）Ｄｉｃｔ
		/// ◆PSR0～100までのget処理
		/// </summary>
		/// <returns>PSR情報</returns>
		public Hashtable GetPSRs()
		{
			return pmngCore.GetPSRs();
		} // GetPSRs


		/// <summary>
		/// BD-J EditorアプリケーションでのPSR設定、Debuggerの初期PSR取得
		/// ◆PSR0～100までのset処理
		/// </summary>
		/// <param name="psrs">PSR情報</param>
		/// <returns>設定処理結果</returns>
		public AuthAppResult SetPSRs(Hashtable psrs)
		{
			return pmngCore.SetPSRs(psrs);
		} // SetPSRs

		/// <summary>
		/// 全101個のハービントのGPRデータ
		/// ◆GPR0～100までのget処理
		/// </summary>
		/// <returns>取得結果</returns>
		public Hashtable GetGPRs()
		{
			return pmngCore.GetGPRs();
		} // GetGPRs

		/// <summary>
		/// ◆GPR0～100までのset処理
		/// </summary>
		/// <param name="gprs">GPR情報</param>
		/// <returns>設定処理結果</returns>
		public AuthAppResult SetGPRs(Hashtable gprs)
		{
			return pmngCore.SetGPRs(gprs);
		} // SetGPRs

		/// <summary>
		/// 取り込みファイル情報の追加を行う
		/// </summary>
		/// <param name="bdromFileType">追加するファイルのタイプ</param>
		/// <param name="fileName">ファイル名</param>
		/// <returns>ファイルのID</returns>
		public AuthAppResult AddBDFile(BDROM_FILETYPE bdromFileType,
			string fileName)
		{
			AuthAppResult result = pmngCore.AddBDFile(bdromFileType, fileName, null);

			return result;
		} // AddBDFile

		/// <summary>
		/// 取り込みファイル情報の追加を行う
		/// </summary>
		/// <param name="bdromFileType">追加するファイルのタイプ</param>
		/// <param name="fileName">ファイル名</param>
		/// <param name="sourcePath">ファイルのソースパス</param>
		/// <returns>ファイルのID</returns>
		public AuthAppResult AddBDFile(BDROM_FILETYPE bdromFileType,
			string fileName,
			string sourcePath)
		{
			AuthAppResult result = pmngCore.AddBDFile(bdromFileType, fileName, sourcePath);

			return result;
		} // AddBDFile

		/// <summary>
		/// 取り込みファイル情報の削除を行う
		/// </summary>
		/// <param name="bdromFileType">削除するファイルのタイプ</param>
		/// <param name="fileName">ファイル名</param>
		/// <returns>取り込みファイル削除結果</returns>
		public AuthAppResult RemoveBDFile(BDROM_FILETYPE bdromFileType,
			string fileName)
		{
			AuthAppResult result = pmngCore.RemoveBDFile(bdromFileType, fileName);

			return result;
		} // RemoveBDFile

		/// <summary>
		/// LayoutVolume情報を取得する
		/// </summary>
		/// <returns>LayoutVolumeオブジェクト</returns>
		public object GetLayoutVolume()
		{
			return pmngCore.GetLayoutVolume();
		} // GetLayoutVolume

		/// <summary>
		/// LayoutLayer情報を取得する
		/// </summary>
		/// <returns>LayoutLayerオブジェクト</returns>
		public object GetLayoutLayer()
		{
			return pmngCore.GetLayoutLayer();
		} // GetLayoutLayer
		
		/// <summary>
		/// LayoutDir情報を取得する
		/// </summary>
		/// <returns>LayoutDirオブジェクト</returns>
		public object GetLayoutDir()
		{
			return null;

		} // GetLayoutDir

		/// <summary>
		/// LayoutVolume情報を設定する
		/// </summary>
		/// <param name="LayoutVolumeClass">設定するLayoutVolumeオブジェクト</param>
		/// <returns>LayoutVolume設定結果</returns>
		public AuthAppResult SetLayoutVolume(object LayoutVolumeClass)
		{
			AuthAppResult result = pmngCore.SetLayoutVolume(LayoutVolumeClass);

			return result;
		} // SetLayoutVolume

		/// <summary>
		/// LayoutLayer情報を設定する
		/// </summary>
		/// <param name="LayoutLayerClass">設定するLayoutLayerオブジェクト</param>
		/// <returns>LayoutLayer設定結果</returns>
		public AuthAppResult SetLayoutLayer(object LayoutLayerClass)
		{
			AuthAppResult result = pmngCore.SetLayoutLayer(LayoutLayerClass);

			return result;
		} // SetLayoutLayer
        
		/// <summary>
		/// LayoutLogicalDir情報を設定する
		/// </summary>
		/// <param name="LayoutLogicalDirClass">設定するLayoutLogicalDirオブジェクト</param>
		/// <returns>LayoutLogicalDir設定結果</returns>
		public AuthAppResult SetLayoutDir(object LayoutLogicalDirClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			return result;
		} // SetLayoutDir
        
		/// <summary>
		/// LayoutFileEntryListAsset情報を取得する
		/// </summary>
		/// <returns>LayoutFileEntryListAssetオブジェクト</returns>
		public LayoutFileEntryListAsset GetLayoutFileEntryListAsset()
		{
			return pmngCore.GetLayoutFileEntryListAsset();
		} // GetLayoutFileEntryListAsset

		/// <summary>
		/// LayoutFileEntryListAsset情報を設定する
		/// </summary>
		/// <param name="LayoutFileEntryListAsset">設定するLayoutFileEntryListAssetオブジェクト</param>
		/// <returns>LayoutFileEntryListAsset情報設定結果</returns>
		public AuthAppResult SetLayoutFileEntryListAsset(object LayoutFileEntryListAsset)
		{
			AuthAppResult result = pmngCore.SetLayoutFileEntryListAsset(LayoutFileEntryListAsset);
			return result;
		} // SetLayoutFileEntryListAsset

		/// <summary>
		/// VirtualPackageAsset情報を取得する
		/// </summary>
		/// <returns>VirtualPackageAssetオブジェクト</returns>
		public VirtualPackageAsset GetVirtualPackageAsset()
		{
			// Same cast rule: null passes, a foreign type throws.
			return (VirtualPackageAsset)pmngCore.GetVirtualPackageAsset();
		} // GetVirtualPackageAsset

		/// <summary>
		/// VirtualPackageAsset情報を設定する
		/// </summary>
		/// <param name="VirtualPackageAsset">設定するVirtualPackageAssetオブジェクト</param>
		/// <returns>VirtualPackageAsset情報設定結果</returns>
		public AuthAppResult SetVirtualPackageAsset(object VirtualPackageAsset)
		{
			AuthAppResult result = pmngCore.SetVirtualPackageAsset(VirtualPackageAsset);
			return result;
		} // SetVirtualPackageAsset

		/// <summary>
		/// BindingUnitDataAsset情報を取得する
		/// </summary>
		/// <returns>BindingUnitDataAssetオブジェクト</returns>
		public BindingUnitDataAsset GetBindingUnitDataAsset()
		{
			// Same cast rule: null passes, a foreign type throws.
			return (BindingUnitDataAsset)pmngCore.GetBindingUnitAsset();
		} // GetBindingUnitDataAsset

		/// <summary>
		/// BindingUnitDataAsset情報を設定する
		/// </summary>
		/// <param name="BindingUnitDataAsset">設定するBindingUnitDataAssetオブジェクト</param>
		/// <returns>BindingUnitDataAsset情報設定結果</returns>
		public AuthAppResult SetBindingUnitDataAsset(object BindingUnitDataAsset)
		{
			AuthAppResult result = pmngCore.SetBindingUnitAsset(BindingUnitDataAsset);
			return result;
		} // SetBindingUnitDataAsset
       
		/// <summary>
		/// InterleaveGroupingAsset情報を取得する
		/// </summary>
		/// <returns>InterleaveGroupingAssetオブジェクト</returns>
		public InterleaveGroupingAsset GetInterleaveGroupingAsset()
		{
			return pmngCore.GetInterleaveGroupingAsset();
		} // GetInterleaveGroupingAsset

		/// <summary>
		/// InterleaveGroupingAsset情報を設定する
		/// </summary>
		/// <param name="InterleaveGroupingAsset">設定するInterleaveGroupingAssetオブジェクト</param>
		/// <returns>InterleaveGroupingAsset情報設定結果</returns>
		public AuthAppResult SetInterleaveGroupingAsset(object InterleaveGroupingAsset)
		{
			AuthAppResult result = pmngCore.SetInterleaveGroupingAsset(InterleaveGroupingAsset);
			return result;
		} // SetInterleaveGroupingAsset

		/// <summary>
		/// TitleInfoAsset情報を取得する
		/// </summary>
		/// <returns>TitleInfoAssetオブジェクト</returns>
		public TitleInfoAsset GetTitleInfoAsset()
		{
			return pmngCore.GetTitleInfoAsset();
		} // GetTitleInfoAsset

		/// <summary>
		/// TitleInfoAsset情報を設定する
		/// </summary>
		/// <param name="TitleInfoAsset">設定するTitleInfoAssetオブジェクト</param>
		/// <returns>TitleInfoAsset情報設定結果</returns>
		public AuthAppResult SetTitleInfoAsset(object TitleInfoAsset)
		{
			AuthAppResult result = pmngCore.SetTitleInfoAsset(TitleInfoAsset);
			return result;
		} // SetTitleInfoAsset

		/// <summary>
		/// TitleInfoAssetが所持している全ての情報を削除する
		/// </summary>
		/// <returns>処理結果</returns>
		public AuthAppResult ClearTitleInfoAsset()
		{
			return pmngCore.ClearTitleInfoAsset();
		} // ClearTitleInfoAsset

		/// <summary>
		/// ProgressiveEntryListAsset情報を取得する
		/// </summary>
		/// <returns>ProgressiveEntryListAssetオブジェクト</returns>
		public ProgressiveEntryListAsset GetProgressiveEntryListAsset()
		{
			return pmngCore.GetProgressiveEntryListAsset();
		} // GetProgressiveEntryListAsset

		/// <summary>
		/// ProgressiveEntryListAsset情報を設定する
		/// </summary>
		/// <param name="ProgressiveEntryListAsset">設定するProgressiveEntryListAssetオブジェクト</param>
		/// <returns>ProgressiveEntryListAsset情報設定結果</returns>
		public AuthAppResult SetProgressiveEntryListAsset(object ProgressiveEntryListAsset)
		{
			AuthAppResult result = pmngCore.SetProgressiveEntryListAsset(ProgressiveEntryListAsset);
			return result;
		} // SetProgressiveEntryListAsset

		/// <summary>
		/// CPInfoAsset情報を取得する
		/// </summary>
		/// <returns>CPInfoAssetオブジェクト</returns>
		public CPInfoAsset GetCPInfoAsset()
		{
			// 暗号化技術未実装の為、処理は無視して返す
			return null;
		} // GetCPInfoAsset
        
		/// <summary>
		/// InterleaveGroupingを取得する
		/// </summary>
		/// <param name="fileId">取得対象のファイルID</param>
		/// <param name="interleaveGrouping">取得したInterleaveGrouping情報</param>
		public void SetInterleaveGrouping(int fileId, ref InterleaveGroupingAsset interleaveGrouping)
		{
			// The core takes a list of file ids, so the single id is wrapped. For example, fileId
			// 5 is sent as a one-element list [5].
			ArrayList fileIdList = new ArrayList();
			fileIdList.Add(fileId);
			pmngCore.SetInterleaveGrouping(fileIdList, ref interleaveGrouping);
		} // SetInterleaveGrouping
        
		/// <summary>
		/// 引数のHashtableを利用して、指定されたオブジェクトの是非存在フラグを更新する。
		/// </summary>
		/// <param name="table">是非存在フラグを操作したいオブジェクトとその値を持つHashTable
		/// key = QuareTor.Common.ObjectInfo、value = bool</param>
		public AuthAppResult SetIsUsedContentFlag(Hashtable table)
		{
			return pmngCore.SetIsUsedContentFlag(table);
		} // SetIsUsedContentFlag

		/// <summary>
		/// 引数オブジェクトの是非存在フラグのを取得する。
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <param name="type">オブジェクトタイプ</param>
		/// <returns>true==IsContent, false==not IsContent</returns>
		public bool GetIsUsedContentFlag(long id, ObjectType type)
		{
			return pmngCore.GetIsUsedContentFlag(id, type);
		} // GetIsUsedContentFlag

		/// <summary>
		/// アセットの内容が変更されたとき、EP Info, LayoutFileEntryListの情報初期化
		/// </summary>
		public void ClearLayoutInstance()
		{
			// The public name says Clear but the core call is InitLayoutInstance; both names refer
			// to the same reset.
			pmngCore.InitLayoutInstance();
		} // ClearLayoutInstance

		/// <summary>
		/// プロジェクト情報取得
		/// </summary>
		/// <returns>プロジェクト情報</returns>
		public object GetProjectInfo()
		{
			return pmngCore.GetProjectInfo();
		} // GetProjectInfo

		/// <summary>
		/// プロジェクト情報設定
		/// </summary>
		/// <param name="projectInfo">プロジェクト情報</param>
		/// <returns>プロジェクト情報設定結果</returns>
		public AuthAppResult SetProjectInfo(object projectInfo)
		{
			// The default treats the caller as not the asset editor (false), so project-state
			// related lookups still run.
			return pmngCore.SetProjectInfo(projectInfo, false);
		} // SetProjectInfo

		/// <summary>
		/// プロジェクト情報設定
		/// </summary>
		/// <param name="projectInfo">プロジェクト情報</param>
		/// <param name="isUnrelatedProjectState">
		/// 呼出し元がアセットエディタからかどうかのフラグ。
		/// アセットエディタから呼出した場合はTrue
		/// なお、ProjectStateRelatedInfoクラスをスタックした上でのGetObjectNameのDB参照を抑止する
		/// </param>
		/// <returns>プロジェクト情報設定結果</returns>
		public AuthAppResult SetProjectInfo(object projectInfo, bool isUnrelatedProjectState)
		{
			return pmngCore.SetProjectInfo(projectInfo, isUnrelatedProjectState);
		} // SetProjectInfo

		/// <summary>
		/// プロジェクト情報設定
		/// </summary>
		public void UpdateProjectInfoOrganizationID()
		{
			pmngCore.UpdateProjectInfoOrganizationID();
		} // UpdateProjectInfoOrganizationID

		/// <summary>
		/// MuxInfo情報を取得
		/// </summary>
		/// <returns>MuxInfo</returns>
		public object GetMuxInfo()
		{
			return pmngCore.GetMuxInfo();
		} // GetMuxInfo

		/// <summary>
		/// MuxInfo・SetMuxInfo情報を設定
		/// </summary>
		/// <returns>MuxInfo設定結果</returns>
		public AuthAppResult SetMuxInfo(object MuxInfoClass)
		{
			AuthAppResult result = pmngCore.SetMuxInfo(MuxInfoClass);
			return result;
		} // SetMuxInfo

		/// <summary>
		/// MuxInfo情報を削除する
		/// </summary>
		/// <returns>削除した場合は0,削除しなかった場合は1</returns>
		public AuthAppResult RemoveMuxInfo()
		{
			AuthAppResult result = pmngCore.RemoveMuxInfo();

			return result;
		} // RemoveMuxInfo

		/// <summary>
		/// DBファイルからDownloaderInfo情報を削除する
		/// </summary>
		/// <returns>削除結果</returns>
		public AuthAppResult RemoveDownloaderInfo()
		{
			AuthAppResult result = pmngCore.RemoveDownloaderInfo();

			return result;
		} // RemoveDownloaderInfo

		/// <summary>
		/// DBファイルからDownloaderInfo情報を取得する
		/// </summary>
		/// <returns>DownloaderInfo</returns>
		public object GetDownloaderInfo()
		{
			return pmngCore.GetDownloaderInfo();
		} // GetDownloaderInfo

		/// <summary>
		/// DBファイルにDownloaderInfo情報を削除登録する
		/// </summary>
		/// <returns>登録結果</returns>
		public AuthAppResult SetDownloaderInfo(object DownloaderInfoClass)
		{
			AuthAppResult result = pmngCore.SetDownloaderInfo(DownloaderInfoClass);

			return result;
		} // SetDownloaderInfo

		/// <summary>
		/// 引数のオブジェクトIDに対応するオブジェクトタイプを返す。
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <returns>取得したオブジェクト IDがなければ、ObjectType.Unknown</returns>
		public ObjectType GetObjectType(long id)
		{
			return pmngCore.GetObjectType(id);
		} // GetObjectType

		/// <summary>
		/// 引数のオブジェクトIDに対応するオブジェクト名称を返す。
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <returns>取得したオブジェクト IDがなければ、String.Empty</returns>
		public string GetObjectName(long id)
		{
			return pmngCore.GetObjectName(id);
		} // GetObjectName

		/// <summary>
		/// オブジェクトのUniqueIDからIDの変換を行う
		/// </summary>
		/// <param name="uniqueId">UniqueID</param>
		/// <param name="type">UniqueIDが割り振られるタイプ：BD, Asset, BDJO</param>
		/// <returns>変換したオブジェクトのID</returns>
		public long ConvertUniqueIDToID(long uniqueId,
			NumberingType type)
		{
			return pmngCore.ConvertUniqueIDToID(uniqueId, type);
		} // ConvertUniqueIDToID

		/// <summary>
		/// 再生リストIDから一意なIDを取得
		/// </summary>
		/// <param name="playListBDID">再生リストのBDID</param>
		/// <returns>再生リスト 一意なID</returns>
		public long ConvertPlayListBDIDToID(int playListBDID)
		{
			return pmngCore.ConvertPlayListBDIDToID(playListBDID);
		} // ConvertPlayListBDIDToID

		/// <summary>
		/// クリップ情報BDIDから一意なIDを取得
		/// </summary>
		/// <param name="clipInfoBDID">クリップ情報ID</param>
		/// <returns>クリップ情報 一意なID</returns>
		public long ConvertClipInfoBDIDToID(int clipInfoBDID)
		{
			return pmngCore.ConvertClipInfoBDIDToID(clipInfoBDID);
		} // ConvertClipInfoBDIDToID

		/// <summary>
		/// TitleインフォメーションIDから一意なIDを取得
		/// </summary>
		/// <param name="titleBDID">TitleインフォメーションのBDID</param>
		/// <returns>Titleインフォメーション 一意なID</returns>
		public long ConvertTitleBDIDToID(int titleBDID)
		{
			return pmngCore.ConvertTitleBDIDToID(titleBDID);
		} // ConvertTitleBDIDToID

		/// <summary>
		/// MovieObject情報IDから一意なIDを取得
		/// </summary>
		/// <param name="movieObjectBDID">MovieObject情報のBDID</param>
		/// <returns>MovieObject 一意なID</returns>
		public long ConvertMovieObjectBDIDToID(int movieObjectBDID)
		{
			return pmngCore.ConvertMovieObjectBDIDToID(movieObjectBDID);
		} // ConvertMovieObjectBDIDToID

		/// <summary>
		/// 引数で指定された再生リスト内に存在する再生アイテムの序数から
		/// そのアセットIDを取得する。
		/// </summary>
		/// <param name="playListId">対象とする再生リストのアセットID</param>
		/// <param name="playItemIndex">再生アイテム序数</param>
		/// <returns>再生アイテムのID</returns>
		public long GetPlayItemIDFromIndex(long playListId,
			long playItemIndex)
		{
			return pmngCore.GetPlayItemIDFromIndex(playListId, playItemIndex);
		} // GetPlayItemIDFromIndex
        
        /// <summary>
        /// 引数で指定された再生リスト内に存在する再生マークの序数から
        /// そのアセットIDを取得する。
        /// </summary>
        /// <param name="playListId">対象とする再生リストのアセットID</param>
        /// <param name="plmarkIndex">再生マーク序数</param>
        /// <returns>再生マークのID</returns>
        public long GetPlmarkIDFromIndex(long playListId,
            long plmarkIndex)
        {
            return pmngCore.GetPlmarkIDFromIndex(playListId, plmarkIndex);
        } // GetPlmarkIDFromIndex

        /// <summary>
        /// 引数で指定された再生リスト内に存在する再生アイテムのアセットIDから
        /// 再生リスト内での再生アイテムの序数を返す。(0から数えて)       
        /// </summary>
        /// <param name="playListId">対象とする再生リストのアセットID</param>
        /// <param name="playItemId">再生アイテムのアセットID</param>
        /// <returns>再生アイテムの序数</returns>
        public int GetPlayItemIndexFromID(long playListId,
            long playItemId)
        {
            return pmngCore.GetPlayItemIndexFromID(playListId, playItemId);
        } // GetPlayItemIndexFromID        

        /// <summary>
        /// 引数で指定された再生リスト内に存在するサブパスのアセットIDから
        /// 再生リスト内でのサブパスの序数を返す。(0から数えて)       
        /// </summary>
        /// <param name="playListId">対象とする再生リストのアセットID</param>
        /// <param name="subPathId">サブパスのアセットID</param>
        /// <returns>サブパスの序数</returns>
        public int GetSubPathIndexFromID(long playListId,
            long subPathId)
        {
            return pmngCore.GetSubPathIndexFromID(playListId, subPathId);
        } // GetSubPathIndexFromID        

        /// <summary>
		/// 引数で指定された再生リスト内に存在する再生マークのアセットIDから
		/// 再生リスト内での再生マークの序数を返す。(0から数えて)       
		/// </summary>
		/// <param name="playListId">対象とする再生リストのアセットID</param>
		/// <param name="plmarkId">再生マークのアセットID</param>
		/// <returns>再生マークの序数</returns>
		public int GetPlMarkIndexFromID(long playListId,
			long plmarkId)
		{
			return pmngCore.GetPlMarkIndexFromID(playListId, plmarkId);
		} // GetPlMarkIndexFromID

		/// <summary>
		/// 登録されている全ての動画(Videoファンクション適応assetのみ)を取得する
		/// </summary>
		/// <returns>動画アセットId</returns>
		public ArrayList GetAllVideo()
		{
			return pmngCore.GetAllVideo();
		} // GetAllVideo

		/// <summary>
		/// 登録されている全てのStillImageアセット(SlideShow, Slideファンクション適応)を取得する
		/// </summary>
		/// <returns>StillImageアセットId</returns>
		public ArrayList GetAllStillImage()
		{
			return pmngCore.GetAllStillImage();
		} // GetAllStillImage		

		/// <summary>
		/// 登録されている全てのODSアセットを取得する
		/// </summary>
		/// <param name="isFilteringExt">拡張子でフィルターを設けて限定した資源を取得するか</param>
		/// <returns>ODSアセットId</returns>
		public ArrayList GetAllODSAsset(bool isFilteringExt)
		{
			return pmngCore.GetAllODSAsset(isFilteringExt);
		} // GetAllODSAsset

		/// <summary>
		/// 登録されている全ての動画(Videoファンクション適応のAsset)を取得する
		/// </summary>
		/// <returns>動画アセットId</returns>
		public ArrayList GetAllActualVideo()
		{
			return pmngCore.GetAllActualVideo();
		} // GetAllActualVideo

		/// <summary>
		/// 登録されている全てのStillImageアセット(SlideShow, Slideファンクション適応)を取得する
		/// </summary>
		/// <returns>夕イトル番号</returns>
		public ArrayList GetAllActualStillImage()
		{
			return pmngCore.GetAllActualStillImage();
		} // GetAllActualStillImage

		/// <summary>
		/// 再生リストのBDIDを取得する
		/// </summary>
		/// <returns>再生リストのBDID</returns>
		public ArrayList GetPlayListBDIDList()
		{
			return pmngCore.GetPlayListBDIDList();
		} // GetPlayListBDIDList

		/// <summary>
		/// TitleインフォメーションのBDIDを取得する
		/// </summary>
		/// <returns>TitleインフォメーションBDID</returns>
		public ArrayList GetTitleBDIDList()
		{
			return pmngCore.GetTitleBDIDList();
		} // GetTitleBDIDList

		/// <summary>
		/// MovieObject情報のBDIDを取得する
		/// </summary>
		/// <returns>MovieObject情報BDID</returns>
		public ArrayList GetMovieObjectBDIDList()
		{
			return pmngCore.GetMovieObjectBDIDList();
		} // GetMovieObjectBDIDList

		/// <summary>
		/// TitleインフォメーションのIDを取得する
		/// </summary>
		/// <returns>TitleインフォメーションID</returns>
		public ArrayList GetTitleIDList()
		{
			return pmngCore.GetTitleIDList();
		} // GetTitleIDList

		/// <summary>
		/// MovieObject情報のIDを取得する
		/// </summary>
		/// <returns>MovieObject情報ID</returns>
		public ArrayList GetMovieObjectIDList()
		{
			return pmngCore.GetMovieObjectIDList();
		} // GetMovieObjectIDList

		/// <summary>
		/// SILMixアセットのSoundIDリストを取得する
		/// </summary>
		/// <returns>SoundIDリスト</returns>
		public ArrayList GetSoundIDList()
		{
			return pmngCore.GetSoundIDList();
		} // GetSoundIDList

		/// <summary>
		/// 登録されている全てのMovieObject情報をHashTable情報で取得する
		/// </summary>
		/// <returns>MovieObject情報(ID, ObjectInfo)</returns>
		public Hashtable GetAllMovieObjectInfoTable()
		{
			return pmngCore.GetAllMovieObjectInfoTable();
		} // GetAllMovieObjectInfoTable

		/// <summary>
		/// 登録されている全てのTitle情報をHashTable情報で取得する
		/// </summary>
		/// <returns>Title情報(ID, ObjectInfo)</returns>
		public Hashtable GetAllTitleInfoTable()
		{
			return pmngCore.GetAllTitleInfoTable();
		} // GetAllTitleInfoTable

		/// <summary>
		/// 登録されている全ての再生リスト情報をHashTable情報で取得する
		/// </summary>
		/// <returns>PlayList情報(ID,Name)</returns>
		public Hashtable GetAllPlayListInfoTable()
		{
			return pmngCore.GetAllPlayListInfoTable();
		} // GetAllPlayListInfoTable

		/// <summary>
		/// 登録されている全てのTextST情報を取得する
		/// </summary>
		/// <returns>TextST情報(ID)</returns>
		public ArrayList GetAllTextST()
		{
			return pmngCore.GetAllTextST();
		} // GetAllTextST

		/// <summary>
		/// 引数のPlayListのIDを参照している全てのPlayItem情報を取得する
		/// </summary>
		/// <param name="playListId">PlayListのID</param>
		/// <returns>PlayItem情報リスト</returns>
		public ArrayList GetChildPlayItemNameList(long playListId)
		{
			return pmngCore.GetChildPlayItemNameList(playListId);
		} // GetChildPlayItemNameList

		/// <summary>
		/// 引数のPlayListのIDを参照している全てのPlListMark情報を取得する
		/// </summary>
		/// <param name="playListId">PlayListのID</param>
		/// <returns>PlayListMark情報リスト</returns>
		public ArrayList GetChildPlMarkNameList(long playListId)
		{
			return pmngCore.GetChildPlMarkNameList(playListId);
		} // GetChildPlMarkNameList

		/// <summary>
		/// 親Idから子Idのリストを取得する
		/// </summary>
		/// <param name="id">親オブジェクトのId</param>
		/// <param name="objectType">親オブジェクトのタイプ</param>
		/// <param name="childObjectType">子オブジェクトのタイプ</param>
		/// <param name="childIDList">子Idのリスト</param>
		/// <returns>親id所持の子Idが見つかったか。 True==見つかった, False==見つからなかった</returns>
		public bool GetChildIDList(long id,
			ObjectType objectType,
			ObjectType childObjectType,
			out ArrayList childIDList)
		{
			return pmngCore.GetChildIDList(id, objectType, childObjectType, out childIDList);
		} // GetChildIDList


		/// <summary>
		/// 一意なBDJOのIDからIDの変換を行う
		/// </summary>
		/// <param name="bdjObjectBDID">一意なBDJOのID</param>
		/// <returns>変換したオブジェクトのIDがない場合は、ObjectInfo.NULLID</returns>
		public long ConvertBDJObjectBDIDToID(int bdjObjectBDID)
		{
			return pmngCore.ConvertBDJObjectBDIDToID(bdjObjectBDID);
		} // ConvertBDJObjectBDIDToID

		/// <summary>
		/// 一意なjarのIDからIDの変換を行う
		/// </summary>
		/// <param name="jarBDID">一意なjarのID</param>
		/// <returns>変換したオブジェクトのID</returns>
		public long ConvertJarBDIDToID(int jarBDID)
		{
			return pmngCore.ConvertJarBDIDToID(jarBDID);
		} // ConvertJarBDIDToID        

		/// <summary>
		/// 参照情報を維持しているオブジェクトについて、自分を参照しているオブジェクトのIDをparentIdに格納する
		/// 戻り値はオブジェクト参照の依存関係を辿れたかどうか。
		/// </summary>
		/// <param name="id">オブジェクトのオブジェクトID</param>
		/// <param name="parentId">親オブジェクトのID格納先</param>
		/// <returns>探すことに成功したならばtrue+parentIDにオブジェクトIDを格納。失敗ならfalse</returns>
		public bool GetParentID(long id,
			out long parentId)
		{
			return pmngCore.GetParentID(id, out parentId);
		} // GetParentID

		/// <summary>
		/// 引数で指定された子オブジェクトIDを辿って、引数で指定された親オブジェクトMの ObjectIDを返す。
		/// 戻り値は辿れたかどうか。
		/// </summary>
		/// <param name="id">子オブジェクトID</param>
		/// <param name="parentType">親オブジェクトのObjectType</param>
		/// <param name="parentId">親オブジェクトMのオブジェクトID格納先</param>
		/// <returns>探すことに成功したならばtrue+親オブジェクトMのIDを格納、
		/// 失敗ならfalse</returns>
		public bool GetParentObjectIDReflexive(long id,
			ObjectType parentType,
			out long parentId)
		{
			return pmngCore.GetParentObjectIDReflexive(id, parentType, out parentId);
		} // GetParentObjectIDReflexive

		/// <summary>
		/// 引数のオブジェクトIDを参照しているID(CompositionObject.IdRefsプロパティ)から
		/// CompositionObjectを取得する。
		/// </summary>
		/// <param name="referenceId">検索するオブジェクトID</param>  
		/// <returns>CompositionObject情報</returns>
		public ArrayList GetCompositionObjectByReferenceId(long referenceId)
		{
			return pmngCore.GetCompositionObjectByReferenceId(referenceId);
		} // GetCompositionObjectByReferenceId

		/// <summary>
		/// 引数のオブジェクトIDを参照しているID(ButtonObject.PrevButtonIDプロパティ)から
		/// ButtonObjectを取得する。
		/// </summary>
		/// <param name="referenceId">buttonIDRef</param>  
		/// <returns>ButtonObject情報</returns>
		public ArrayList GetButtonObjectByReferenceId(long referenceId)
		{
			return pmngCore.GetButtonObjectByReferenceId(referenceId);
		} // GetButtonObjectByReferenceId

		/// <summary>
		/// プロジェクトのセーブ
		/// </summary>
		/// <param name="filePath">パスファイル名</param>
		/// <param name="isStateUpdate">状態更新をするかどうか</param>
		/// <returns>プロジェクトセーブ結果</returns>
		public AuthAppResult SaveProject(string filePath,
			bool isStateUpdate)
		{
			AuthAppResult result = pmngCore.SaveXml(filePath, isStateUpdate);

			return result;
		} // SaveProject        

		/// <summary>
		/// プロジェクトのロード
		/// </summary>
		/// <param name="filePath">パスファイル名</param>
		/// <param name="handler">ロード状況を通知するProcessingHandler</param>
		/// <returns>プロジェクトロード結果</returns>
		public AuthAppResult LoadProject(string filePath,
			ProjectReader.ProcessingHandler handler)
		{
			AuthAppResult result = pmngCore.LoadProject(filePath, handler);

			return result;
		} // LoadProject

		/// <summary>
		/// プロジェクトのクローズ
		/// </summary>
        /// <returns>プロジェクトクローズ結果</returns>
		public AuthAppResult CloseProject()
		{
		    return pmngCore.CloseProject();
		} // CloseProject

		/// <summary>
		/// BDJOEditor用のDB(manager.db.xml)ファイルを出力する
		/// </summary>
		/// <param name="filePath">BDJOEditor用のDbファイルのパス</param>
		/// <returns>起動結果</returns>
		public AuthAppResult ExportDBFileForBDJEditor(string filePath)
		{
			AuthAppResult result = pmngCore.ExportDBFileForBDJEditor(filePath);

			return result;
		} // ExportDBFileForBDJEditor

		/// <summary>
		/// システム情報をファイルに保存する
		/// </summary>
		/// <param name="filePath">保存先のファイルパス</param>
		/// <returns>保存結果</returns>
		public AuthAppResult SaveSystemInfo(string filePath) {
			return pmngCore.SaveSystemInfo(filePath);
		} // SaveSystemInfo

		/// <summary>
		/// システム情報をファイルから読み込む
		/// </summary>
		/// <param name="filePath">読込元のファイルパス</param>
		/// <returns>読込結果</returns>
		public AuthAppResult LoadSystemInfo(string filePath) {
			return pmngCore.LoadSystemInfo(filePath);
		} // LoadSystemInfo

		/// <summary>
		/// システム情報を設定する
		/// </summary>
		/// <param name="info">システム情報</param>
		/// <returns>設定結果</returns>
		public AuthAppResult SetSystemInfo(SystemInfo info) {
			return pmngCore.SetSystemInfo(info);
		} // SetSystemInfo
        
		/// <summary>
		/// BDMV、アセット以外のシステム情報を取得する処理
		/// </summary>
		/// <returns>システム情報</returns>
		public SystemInfo GetSystemInfo() {
			return pmngCore.GetSystemInfo();
		} // GetSystemInfo

		/// <summary>
		/// プロジェクトが元々持っているIDを返す
		/// </summary>
		/// <param name="usedId">プロジェクトが元々持っているID</param>
		public void ReturnUsedId(long usedId) {
			pmngCore.ReturnUsedId(usedId);
		} // ReturnUsedId

		/// <summary>
		/// プロジェクトが元々持っているBD IDを返す
		/// </summary>
		/// <param name="usedBdId">プロジェクトが元々持っているBD ID</param>
		public void ReturnUsedBdId(NumberingType type,
			int usedBdId) {
			pmngCore.ReturnUsedBdId(type, usedBdId);
		} // ReturnUsedBdId

		/// <summary>
		/// 指定されたオブジェクト用のロールバック情報を生成する。
		/// </summary>
		/// <param name="objType">ロールバック対象オブジェクトのタイプ</param>
		/// <returns>初期化処理結果</returns>
		public AuthAppResult InitRollbackInfo(ObjectType objType) {
			// The default leaves the pre-snapshot out (false); callers that need it use the
			// two-argument overload.
			return InitRollbackInfo(objType, false);
		} // InitRollbackInfo
        
		/// <summary>
		/// 指定されたオブジェクト用のロールバック情報を生成する。
		/// </summary>
		/// <param name="objType">ロールバック対象オブジェクトのタイプ</param>
		/// <param name="takesPreSnapshot">元状態保存アイテムをロールバック処理内部で生成するか否か</param>		
		/// <returns>初期化処理結果</returns>
		public AuthAppResult InitRollbackInfo(ObjectType objType, bool takesPreSnapshot) {
			return pmngCore.InitRollbackInfo(objType, takesPreSnapshot);
		} // InitRollbackInfo

		/// <summary>
		/// ロールバックシーケンスの処理を実行する。
		/// </summary>
		/// <returns>ロールバックシーケンスの実行結果</returns>
		public AuthAppResult RollBackSequence() {
			return pmngCore.RollBackSequence();
		} // RollBackSequence

		/// <summary>
		/// ロールバック処理のためのプロジェクト状態監視開始イベントを投げる。
		/// </summary>
		public void SetProjectStateBeginEvent() {
			pmngCore.SetProjectStateBeginEvent();
		} // SetProjectStateBeginEvent
        
		/// <summary>
		/// 直前のアセットエディタアクションを取りやめるイベントを投げる。
		/// </summary>
		/// <returns>イベントに伴ったロールバック結果</returns>
		public AuthAppResult RollBackProjectStateCancelEvent() {
			return pmngCore.RollBackProjectStateCancelEvent();
		} // RollBackProjectStateCancelEvent

		/// <summary>
		/// ロールバック時の採番系の処理開始イベントを投げる。
		/// </summary>
		/// <returns>開始イベント処理成否</returns>
		public AuthAppResult StartBackupNumbering() {
			return pmngCore.StartBackupNumbering();
		} // StartBackupNumbering

		/// <summary>
		/// ロールバック時の採番情報を復元する。
		/// アセットエディタにおける保存時の採番情報の格納方式に従う。
		/// </summary>
		/// <returns>保存時の採番情報の復元結果</returns>
		public AuthAppResult RollBackSequenceNumbering() {
			return pmngCore.RollBackSequenceNumbering();
		} // RollBackSequenceNumbering
        
		/// <summary>
		/// すべての再生リストIDを返す
		/// </summary>
		/// <returns>再生リスト</returns>
		public ArrayList GetPlayListAll()
		{
			return pmngCore.GetPlayListAll();
		} // GetPlayListAll

		/// <summary>
		/// すべての再生リスト情報を返す
		/// </summary>
		/// <returns>PLMarkオブジェクト</returns>
		public ArrayList GetPLMarkAll()
		{
			return pmngCore.GetPLMarkAll();
		} // GetPLMarkAll

		/// <summary>
		/// すべてのムービーオブジェクトを返す
		/// </summary>
		/// <returns>MovieObjectオブジェクト</returns>
		public ArrayList GetMovieObjectAll()
		{
			return pmngCore.GetMovieObjectAll();
		} // GetMovieObjectAll

		/// <summary>
		/// すべてのNaviCommandListを返す
		/// </summary>
		/// <returns>NaviCommandList</returns>
		public ArrayList GetNaviCmdListAll()
		{
			return pmngCore.GetNaviCmdListAll();
		} // GetNaviCmdListAll

		/// <summary>
		/// すべての字幕フォントを返す
		/// </summary>
		/// <returns>Fontオブジェクト</returns>
		public ArrayList GetFontAll()
		{
			return pmngCore.GetFontAll();
		} // GetFontAll

		/// <summary>
		/// 指定した字幕フォントIDの要素を返す
		/// </summary>
		/// <param name="bdid">ターゲットフォントID</param>
		/// <returns>Font</returns>
		public object GetFontByBDID(long bdid)
		{
			return pmngCore.GetFontByBDID(bdid);
		} // GetFontByBDID

		/// <summary>
		/// 登録されている全ての音声アセット情報取得
		/// </summary>
		/// <returns>Sound</returns>
		public ArrayList GetSoundAll()
		{
			return pmngCore.GetSoundAll();
		} // GetSoundAll

		/// <summary>
		/// BDJOオブジェクト情報をすべて取得する
		/// </summary>
		/// <returns>BDJOオブジェクト情報ID</returns>
		public ArrayList GetBDJObjectAll()
		{
			return pmngCore.GetBDJObjectAll();
		} // GetBDJObjectAll

		/// <summary>
		/// Jarオブジェクト情報をすべて取得する
		/// </summary>
		/// <returns>Jarオブジェクト情報ID</returns>
		public ArrayList GetJarAll()
		{
			return pmngCore.GetJarAll();
		} // GetJarAll
        
		/// <summary>
		/// NaviCmdListを更新する
		/// </summary>
		/// <param name="naviCmdListClass">更新するNaviCmdListオブジェクト</param>
		/// <returns>処理結果</returns>
		public AuthAppResult SetNaviCmdList(object naviCmdListClass)
		{
			return pmngCore.SetNaviCmdList(naviCmdListClass);
		} // SetNaviCmdList

		/// <summary>
		/// 引数で指定されたIdを持つNaviCmdListを取得する
		/// </summary>
		/// <param name="id">対象オブジェクトのID</param>
		/// <returns>NaviCmdListオブジェクト</returns>
		public object GetNaviCmdList(long id)
		{
			// There is no dedicated core getter for this; the generic asset lookup is used with
			// the type fixed to NaviCmdList.
			return pmngCore.GetAsset(id, ObjectType.NaviCmdList);
		} // GetNaviCmdList

		/// <summary>
		/// GetNaviCmdListByParentInfo : 親情報から
		/// NaviCmdListを取得する
		/// </summary>
		/// <param name="parentObjectId">親オブジェクトID</param>
		/// <param name="parentObjectType">親オブジェクトタイプ</param>
		/// <returns>NaviCmdListオブジェクト</returns>
		public object GetNaviCmdListByParentInfo(long parentObjectId,
			ObjectType parentObjectType)
		{
			return pmngCore.GetNaviCmdListByParentInfo(parentObjectId, parentObjectType);
		} // GetNaviCmdListByParentInfo

		/// <summary>
		/// 引数のIdで特定するアセットを
		/// 同ファイル名、かつ、同Typeで保持するか
		/// </summary>
		/// <param name="id">アセットId</param>
		/// <param name="type">アセットタイプ</param>
		/// <returns>trueなら保持している falseならしていない</returns>
		public bool IsExistAsset(long id,
			ObjectType type)
		{
			return pmngCore.IsExistAsset(id, type);
		} // IsExistAsset

		/// <summary>
		/// 引数のassetIDがPlayItemから参照されているか
		/// </summary>
		/// <param name="assetId">アセットID</param>
		/// <returns>true:している、false:していない</returns>
		public bool IsAssetRefByPlayItem(long assetId)
		{
			return pmngCore.IsAssetRefByPlayItem(assetId);
		} // IsAssetRefByPlayItem

		/// <summary>
		/// 引数のassetIDが参照されているか
		/// </summary>
		/// <param name="assetId">アセットID</param>
		/// <returns>true:されている、false:されていない</returns>
		public bool IsAssetReferenced(long assetId)
		{
			return pmngCore.IsAssetReferenced(assetId);
		} // IsAssetReferenced

		/// <summary>
		/// 引数のassetIDがCompositionObjectから参照されているか
		/// </summary>
		/// <param name="assetId">アセットID</param>
		/// <returns>true:している、false:していない</returns>
		public bool IsAssetReferencedByCompositionObject(long assetId)
		{
			return pmngCore.IsAssetReferencedByCompositionObject(assetId);
		} // IsAssetReferencedByCompositionObject

		/// <summary>
		/// 該当アセットが所属するBD-Jオブジェクトがあるか
		/// </summary>
		/// <param name="assetId">アセットID</param>
		/// <returns>true:ある、false:ない</returns>
		public bool IsAssetReferencedByBDJO(long assetId)
		{
			return pmngCore.IsAssetReferencedByBDJO(assetId);
		} // IsAssetReferencedByBDJO

		/// <summary>
		/// 引数のjarが参照されているか
		/// </summary>
		/// <param name="jarBDID">Jar BDID</param>
		/// <returns>true:されている、false:されていない</returns>
		public bool IsJarReferencedByBDJO( long  jarBDID)
		{
			return pmngCore.IsJarReferencedByBDJO(jarBDID);
		} // IsJarReferencedByBDJO

		/// <summary>
		/// 引数のassetIDがジャグリングアセットのバックカラーから参照されているか
		/// </summary>
		/// <param name="assetId">アセットID</param>
		/// <returns>true:参照されている、false:参照されていない</returns>
		public bool IsVideoRefByBackColorInfo(long assetId)
		{
			return pmngCore.IsVideoRefByBackColorInfo(assetId);
		} // IsVideoRefByBackColorInfo

		/// <summary>
		/// 引数のアセット（グラフィックアセット）が参照されているか
		/// </summary>
		/// <param name="objectType">参照するアセットのオブジェクトタイプ</param>
		/// <param name="objectID">参照先アセットのアセットID</param>
		/// <returns>true:参照されている、false:参照されていない</returns>
		public bool IsGraphicAssetReferenced(ObjectType objectType, long objectID)
		{
			return pmngCore.IsGraphicAssetReferenced(objectType, objectID);
		} // IsGraphicAssetReferenced

		/// <summary>
		/// 引数で指定したIdを参照している全てのオブジェクト情報を返す
		/// </summary>
		/// <param name="objectId">オブジェクトId</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>Key:const string MainObjectIdHeader + オブジェクトId
		/// Value: メインオブジェクトとその入れ子アセットのリスト
		/// リスト先頭がメインオブジェクト。</returns>
		public Hashtable GetRefInfoByRefObjectId(long objectId, ObjectType objectType)
		{
			return pmngCore.GetRefInfoByRefObjectId(objectId, objectType);
		} // GetRefInfoByRefObjectId

		/// <summary>
		/// 引数で指定したIdを参照するジャグリングアセット
		/// （バックカラー、シーン）のオブジェクト情報を返す
		/// </summary>
		/// <param name="objectId">オブジェクトId</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>Key:const string MainObjectIdHeader + オブジェクトId
		/// Value: メインオブジェクトとその入れ子アセットのリスト
		/// リスト先頭がメインオブジェクト。</returns>
		public Hashtable GetBackColorRefIDsByRefObjectId(long objectId, ObjectType objectType)
		{
			return pmngCore.GetBackColorRefIDsByRefObjectId(objectId, objectType);
		} // GetBackColorRefIDsByRefObjectId

		/// <summary>
		/// 指定したButtonオブジェクトに対して採番すべき
		/// ButtonIDを返す
		/// </summary>
		/// <param name="bogId">
		/// buttonオブジェクトのpageRefの
		/// オブジェクトID（IGPageオブジェクトId）
		/// </param>
		/// <param name="buttonId">ButtonId</param>
		/// <returns>ButtonID取得の成否</returns>
		public AuthAppResult GetButtonId(
			  long bogId
			, ref System.UInt16 buttonId
			)
		{
			return pmngCore.GetButtonId(bogId, ref buttonId);
		} // End of GetButtonId

		/// <summary>
		/// 指定したIGPageオブジェクトに
		/// 生成章すべき有効なButtonIDの配列を返す
		/// </summary>
		/// <param name="pageId">IGPageアセットのアセットID</param>
		/// <param name="cnt">必要とするButtonIDの数</param>
		/// <param name="buttonIdList">生成されたターゲットButtonID配列</param>
		/// <returns>ButtonID取得の成否</returns>
		public AuthAppResult GetButtonIdList(
			  long pageId
			, int cnt
			, ref ArrayList buttonIdList
			)
		{
			return pmngCore.GetButtonIdList(pageId, cnt, ref buttonIdList);
		} // End of GetButtonIdList

		/// <summary>
		/// 指定したIGPageに該当のIDのButtonObjectが登録されていた場合はtrueを、
		/// その他の場合はfalseを返す
		/// </summary>
		/// <param name="pageId">IGPageアセットのアセットID</param>
		/// <param name="buttonID">ButtonObjectのButtonID</param>
		/// <returns>
		/// 処理成功ならtrue
		/// それ以外はfalse
		/// </returns>
		public bool ContainsOccupiedButtonID(long pageId, 
			System.UInt16 buttonID)
		{
			return pmngCore.ContainsOccupiedButtonID(pageId, buttonID);
		} // End of ContainsOccupiedButtonID

		/// <summary>
		/// 指定した IGDisplaySetオブジェクトに対して採番すべきPageIDのリストを返す。
		/// </summary>
		/// <param name="parentDisplaysetID">Button親となりうるIGDisplaySetオブジェクトのID</param>
		/// <param name="pageIDList">返却するPageIDのリスト</param>
		/// <returns>処理結果</returns>
		public AuthAppResult GetEmptyPageIDList(long parentDisplaysetID, ref ArrayList pageIDList)
		{
			return pmngCore.GetEmptyPageIDList(parentDisplaysetID, ref pageIDList);
		} // GetEmptyPageIDList

		/// <summary>
		/// IGページアセットに指定したページIDを持つページアセットが既に存在したかどうかを返す。
		/// 存在していたならばtrue、存在しなければfalse。
		/// </summary>
		/// <param name="page">もとになるIGページアセット</param>
		/// <param name="inputPageID">存在チェック対象ページID</param>
		/// <returns>処理結果</returns>
		public bool ContainsOccupiedPageID(IGPage page, byte inputPageID)
		{
			return pmngCore.ContainsOccupiedPageID(page, inputPageID);
		} // ContainsOccupiedPageID

		/// <summary>
		/// BD-J Object Model 5.0専用のメソッドである
		/// ScenarioUnitObjectInfoを取得して返す。
		/// </summary>
		/// <param name="infoList">ScenarioUnitObjectInfoの格納先List</param>
		/// <returns>取得結果</returns>
		public AuthAppResult GetAllScenarioUnitObjectInfoList(out ArrayList infoList) {
			return pmngCore.GetAllScenarioUnitObjectInfo(out infoList);
		} // GetAllScenarioUnitObjectInfoList

		/// <summary>
		/// BD-J Object Model 5.0専用のメソッドである
		/// Scenario情報を取得する
		/// </summary>
		/// <param name="searchInfo">シナリオ情報</param>
		/// <param name="info">取得結果</param>
		/// <returns>取得結果</returns>
		public AuthAppResult GetScenarioUnitObjectInfo(ScenarioUnitObjectInfo searchInfo, out ScenarioUnitObjectInfo info) {
			return pmngCore.GetScenarioUnitObjectInfo(searchInfo, out info);
		} // GetScenarioUnitObjectInfo        

		/// <summary>
		/// BD-J Object Model 5.0専用のメソッドである
		/// ScenarioUnitObjectInfoを保存する
		/// </summary>
		/// <param name="info">ScenarioUnitObjectInfo</param>
		/// <param name="isUserOperation">ユーザ操作に伴うシナリオ部情報のセット処理かどうか</param>
		/// <returns>保存結果</returns>
		public AuthAppResult SetScenarioUnitObjectInfo(ScenarioUnitObjectInfo info, bool isUserOperation) {
			return pmngCore.SetScenarioUnitObjectInfo(info, isUserOperation);
		} // SetScenarioUnitObjectInfo        

		/// <summary>
		/// BD-J Object Model 5.0専用のメソッドである
		/// ScenarioUnitObjectInfoを削除する
		/// </summary>
		/// <param name="searchInfo">削除対象のシナリオ部情報</param>
		/// <returns>削除結果</returns>
		public AuthAppResult RemoveScenarioUnitObjectInfo(ScenarioUnitObjectInfo searchInfo) {
			return pmngCore.RemoveScenarioUnitObjectInfo(searchInfo);
		} // RemoveScenarioUnitObjectInfo

		/// <summary>
		/// BD-J Object Model 5.0専用のメソッドである。不要になったシナリオ部情報を削除する。
		/// </summary>
		/// <param name="parentId">選択イベントハンドラの設定先のアセットオブジェクトID</param>
		/// <returns>削除結果</returns>
		public AuthAppResult RemoveChildScenarioUnitObjectInfo(long parentId) {
			return pmngCore.RemoveChildScenarioUnitObjectInfo(parentId);
		} // RemoveChildScenarioUnitObjectInfo
        
		/// <summary>
		/// ナビゲーションレジスタリストを取得する
		/// </summary>
		/// <returns>ナビゲーションレジスタリストオブジェクト</returns>
		public NaviRegisterList GetNaviRegisterList()
		{
			return (NaviRegisterList)pmngCore.GetNaviRegisterList();
		} // GetNaviRegisterList

		/// <summary>
		/// ナビゲーションレジスタを追加する
		/// </summary>
		/// <param name="naviRegister">追加するナビゲーションレジスタオブジェクト</param>
		/// <returns>処理結果</returns>
		public AuthAppResult AddGPR(NaviRegisterItem naviRegister)
		{
			// Add and Update both go through SetNaviRegister, so the core decides whether this is
			// an insert or an update.
			return pmngCore.SetNaviRegister(naviRegister);
		} // AddGPR

		/// <summary>
		/// ナビゲーションレジスタを更新する
		/// </summary>
		/// <param name="naviRegister">更新するナビゲーションレジスタオブジェクト</param>
		/// <returns>処理結果</returns>
		public AuthAppResult UpdateGPR(NaviRegisterItem naviRegister)
		{
			// The same core call as AddGPR; the only difference is the name.
			return pmngCore.SetNaviRegister(naviRegister);
		} // UpdateGPR

		/// <summary>
		/// ナビゲーションレジスタを削除する
		/// </summary>
		/// <param name="naviRegister">削除するナビゲーションレジスタオブジェクト</param>
		/// <returns>処理結果</returns>
		public AuthAppResult DeleteGPR(NaviRegisterItem naviRegister)
		{
			// Only the ID is passed. A null naviRegister throws NullReferenceException here,
			// before the core is reached.
			return pmngCore.RemoveNaviRegister(naviRegister.ID);
		} // DeleteGPR       
        
		/// <summary>
		/// 引数で指定されたアセットに対するサムネイルデータを取得する
		///
		/// アセットコンテンツから取得するオブジェクトの判定を行う。
		/// 判定基準とするフラグがtrueならアセットの入れ子情報を取得する。
		/// 入れ子状態のアセットの場合は、該当アセットに所属している
		/// アセット情報を戻り値のリストに登録する。
		/// これはアセットの編集処理における処理の基本として、
		/// 入れ子となるアセットを共有して編集を行なっている場合でも
		/// 入れ子アセット以下を含むアセット全てを更新するためである。
		/// </summary>
		/// <param name="objType">対象アセットのオブジェクトタイプ</param>
		/// <param name="assetObject">引数指定で取得した対象アセットのオブジェクトインスタンス</param>
		/// <param name="flag">IsAssetNestFlagプロパティの値</param>
		/// <param name="removeAssetList">指定したアセットを参照する入れ子のアセットを保持する</param>
		/// <returns></returns>
		public bool GetChildObjectInfo(ObjectType objType,
			object assetObject,
			bool flag,
			ref ArrayList removeAssetList)
		{
			return pmngCore.GetChildObjectInfo(objType, assetObject, flag, ref removeAssetList);
		} // GetChildObjectInfo

		/// <summary>
		/// 引数で指定されたIAssetObjectの子アセット情報を取得する
		///
		/// IAssetObjectインターフェースを実装したアセットインスタンスを
		/// 対象し、指定されたフラグによって各フルパス情報を取得する。
		/// </summary>
		/// <param name="objType">対象アセットのオブジェクトタイプ</param>
		/// <param name="assetObject">引数指定で取得した対象アセットのオブジェクトインスタンス</param>
		/// <param name="flag">IsAssetNestFlagプロパティの値</param>
		/// <param name="removeAssetList">指定したアセットを参照する入れ子のアセットを保持する</param>
		/// <returns>リストの要素数が0より上位ならtrue、0なら false</returns>
		public bool GetChildIAssetInfo(ObjectType objType,
			object assetObject,
			bool flag,
			ref ArrayList removeAssetList)
		{
			return pmngCore.GetChildIAssetInfo(objType, assetObject, flag, ref removeAssetList);
		} // GetChildIAssetInfo

		/// <summary>
		/// 指定したフォルダー内に指定したタイプのオブジェクトが
		/// 存在するかを検査する。
		/// </summary>
		/// <param name="folderID">検査したいフォルダのID</param>
		/// <param name="searchTypes">検索したいオブジェクトタイプのArrayList</param>
		/// <param name="isRecursive">子フォルダを再帰的に検索する場合はtrue、それ以外はfalse</param>
		/// <returns>true==指定されたオブジェクトが存在していた、false = それ以外</returns>
		public bool HasTargetChildObjects(long folderID, ArrayList searchTypes, bool isRecursive)
		{
			return pmngCore.HasTargetChildObjects(folderID, searchTypes, isRecursive);
		} // End of HasTargetChildObjects

		/// <summary>
		/// 指定したオブジェクトタイプの配列に
		/// 該当するオブジェクトのIDリストを取得する
		/// </summary>
		/// <param name="objectTypes">指定のオブジェクトタイプの配列</param>
		/// <returns>該当アセットのID配列</returns>
		public ArrayList GetAssetIdListByObjectTypes(ObjectType[] objectTypes)
		{
			return pmngCore.GetAssetIdListByObjectTypes(objectTypes);
		} // GetAssetIdListByObjectTypes

		/// <summary>
		/// 採番すべきIDを格納したリストを返す
		/// </summary>
		/// <param name="type">ターゲットのタイプを指定する</param>
		/// <returns>採番すべきIDを格納したリスト</returns>
		public ArrayList GetUniqueIDListByTypes(NumberingType type)
		{
			return pmngCore.GetUniqueIDListByTypes(type);
		} // GetUniqueIDListByTypes

		/// <summary>
		/// すべてのIGオブジェクトIDのリストを返す。
		/// </summary>
		/// <returns>すべてのIGオブジェクトIDのリスト</returns>
		public ArrayList GetAllIGObjectID() {
			return pmngCore.GetAllIGObjectID();
		} // GetAllIGObjectID

		/// <summary>
		/// すべてのPGオブジェクトIDのリストを返す。
		/// </summary>
		/// <returns>すべてのPGオブジェクトIDのリスト</returns>
		public ArrayList GetAllPGObjectID() {
			return pmngCore.GetAllPGObjectID();
		} // GetAllPGObjectID
        
		/// <summary>
		/// 引数で与えられたIGオブジェクトに対するリストを探索して、内部で保持するIGオブジェクトに
		/// 保持されているリストを元の引数リストに格納して返す。
		/// </summary>
		/// <param name="id">探索対象オブジェクトID</param>
		/// <param name="compositionList">リストの格納先</param>
		/// <param name="buttonList">NavigationCommandリストの格納先</param>
		/// <returns>検索実行結果</returns>
		public AuthAppResult GetIGObjectRefList(long id, ref ArrayList compositionList, ref ArrayList buttonList) {
			return pmngCore.GetIGObjectRefList(id, ref compositionList, ref buttonList);
		} // GetIGObjectRefList

		/// <summary>
		/// 引数で与えられたIGオブジェクトに対するリストを探索して、内部で保持するIGオブジェクトに
		/// 保持されているリストを元の引数リストに格納して返す。
		/// </summary>
		/// <param name="id">探索対象オブジェクトID</param>
		/// <param name="compositionList">リストの格納先</param>
		/// <returns>検索実行結果</returns>
		public AuthAppResult GetPGObjectRefList(long id, ref ArrayList compositionList) {
			return pmngCore.GetPGObjectRefList(id, ref compositionList);
		} // GetPGObjectRefList
        
		/// <summary>
		/// アセットIDを指定すると、
		/// それと同じfileIDを持つナビゲーションコマンドリストを
		/// 全て返す
		/// </summary>
		/// <param name="id">アセットID（指定したナビゲーションコマンドファイルを特定するもの）</param>
		/// <param name="naviCmdList">該当のナビゲーションコマンドリスト</param>
		/// <returns>取得結果</returns>
		public AuthAppResult GetAllNaviCmdListByIGID(long id, ref ArrayList naviCmdList) {
			return pmngCore.GetAllNaviCmdListByIGID(id, ref naviCmdList);
		} // GetAllNaviCmdListByIGID
        
		/// <summary>
		/// すべてのTextStオブジェクトIDのリストを返す。
		/// </summary>
		/// <returns>すべてのTextStオブジェクトIDのリスト</returns>
		public ArrayList GetAllTextSTObjectID() {
			return pmngCore.GetAllTextSTObjectID();
		} // GetAllTextSTObjectID

		/// <summary>
		/// 引数で与えられた字幕アセットに対するリージョンスタイルリストを探索して、内部で保持する
		/// リージョンスタイルリストを元の引数アセットオブジェクトに格納して返す。
		/// </summary>
		/// <param name="id">探索対象オブジェクトID</param>
		/// <param name="regionStyleList">リストの格納先</param>
		/// <returns>検索実行結果</returns>
		public AuthAppResult GetRegionStyleListByTextSTId(long id, ref ArrayList regionStyleList) {
			return pmngCore.GetRegionStyleListByTextSTId(id, ref regionStyleList);
		} // GetRegionStyleListByTextSTId
        
		/// <summary>
		/// 引数に指定されたアセットオブジェクトに所属する親アセットオブジェクトを返す
		/// </summary>
		/// <param name="curId">アセットオブジェクトのアセットID</param>
		/// <param name="curType">アセットオブジェクトのオブジェクトタイプ</param>
		/// <param name="upstreamType">戻り値とする対象アセットのオブジェクトタイプ</param>
		/// <returns>親アセットオブジェクト</returns>
		public object GetUpstreamAssetObject(long curId,
			ObjectType curType,
			ObjectType upstreamType)
		{
			return pmngCore.GetUpstreamAssetObject(curId, curType, upstreamType);
		} // GetUpstreamAssetObject


		/// <summary>
		/// 引数に指定されたアセットオブジェクトを含むIGページアセットを返す
		/// </summary>
		/// <param name="curId">アセットID</param>
		/// <returns>IGページアセット</returns>
		public IGPage GetIgPageByChildButtonID(long curId)
		{
			return pmngCore.GetIgPageByChildButtonID(curId);
		} // GetIgPageByChildButtonID

		/// <summary>
		/// 引数に指定されたアセットオブジェクトに対して該当する上位アセットのフレームレートを返す
		/// </summary>
		/// <param name="curId">アセットオブジェクトのアセットID</param>
		/// <param name="curType">アセットオブジェクトのオブジェクトタイプ</param>
		/// <param name="upstreamType">戻り値とする対象アセットのオブジェクトタイプ</param>
		/// <returns>対象アセットのフレームレート</returns>
		public int GetUpstreamFrameRate(long curId,
			ObjectType curType,
			ObjectType upstreamType)
		{
			return pmngCore.GetUpstreamFrameRate(curId, curType, upstreamType);
		} // GetUpstreamFrameRate        

		/// <summary>
		/// 指定したフォルダー内に、同一もしくは同名のオブジェクトが含まれているか検査する。
		/// </summary>
		/// <param name="iAsset">アセットオブジェクトのインスタンス</param>
		/// <param name="parentFolderID">検査したいフォルダのID</param>
		/// <returns>処理成功ならObjectExist==true, ObjectExist == false
		/// 処理失敗なら具体的にはどこでも使われる項目名を格納するとともに、エラーコードを格納したASResultインスタンスを返す。
		/// </returns>
		public AuthAppResult ContainsSameNameObjectInFolder(IAssetObject iAsset, long parentFolderID) {
			return pmngCore.ContainsSameNameObjectInFolder(iAsset, parentFolderID);
		} // ContainsSameNameObjectInFolder

		/// <summary>
		/// 指定したオブジェクト情報に更新フラグを設定する。
		/// </summary>
		/// <param name="objectId">オブジェクトID</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <param name="flag">フラグの値</param>
		/// <returns>処理結果</returns>
		public AuthAppResult SetUpdateFlag(long objectId, ObjectType objectType, bool flag) {
			return pmngCore.SetUpdateFlag(objectId, objectType, flag);
		} // SetUpdateFlag

		/// <summary>
		/// 指定したオブジェクトに更新フラグがセットされているか取得する。
		/// </summary>
		/// <param name="objectId">オブジェクトID</param>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <param name="dstId">遷移先のID</param>
		/// <param name="dstType">遷移先のタイプ</param>
		/// <returns>結果</returns>
		public bool GetUpdateFlag(long objectId, ObjectType objectType, ref long dstId, ref ObjectType dstType) {
			return pmngCore.GetUpdateFlag(objectId, objectType, ref dstId, ref dstType);
		} // GetUpdateFlag

		/// <summary>
		/// 編集前後のオブジェクトの値が異なるかどうかを見る。
		/// </summary>
		/// <param name="newObj">編集後のオブジェクト</param>
		/// <param name="oldObj">編集前のオブジェクト</param>
		/// <returns>オブジェクトの値が異なるかどうか</returns>
		public bool IsObjectUpdate(object newObj, object oldObj) {
			return pmngCore.IsObjectUpdate(newObj, oldObj);
		} // IsObjectUpdate

		/// <summary>
		/// 編集前後のオブジェクトのバーチャルフラグが異なるかどうかを見る。
		/// </summary>
		/// <param name="newObj">編集後のオブジェクト</param>
		/// <param name="oldObj">編集前のオブジェクト</param>
		/// <returns>バーチャルフラグが異なるかどうか</returns>
		public bool IsVirtualFlagUpdate(object newObj, object oldObj) {
			return pmngCore.IsVirtualFlagUpdate(newObj, oldObj);
		} // IsVirtualFlagUpdate

		/// <summary>
		/// 引数のアセットがバーチャルアセットフラグを持っているかどうか
		/// （アセットがバーチャルアセットかどうか）を呼び出し先に返す。
		/// </summary>
		/// <param name="id">指定アセットのアセットID</param>
		/// <returns>指定アセットのバーチャルアセットフラグ</returns>
		public bool IsVirtualAsset(long id) {
			return pmngCore.IsVirtualAsset(id);
		} // IsVirtualAsset
        
		/// <summary>
		/// 指定したアセットオブジェクトのバーチャルアセットフラグを設定する。
		/// </summary>
		/// <param name="id">指定アセットのアセットID</param>
		/// <param name="virtualFlag">指定アセットのバーチャルフラグ</param>
		/// <returns>設定処理結果</returns>
		public AuthAppResult SetVirtualFlagByAssetID(long id, bool virtualFlag) {
			return pmngCore.SetVirtualFlagByAssetID(id, virtualFlag);
		} // SetVirtualFlagByAssetID
        
		/// <summary>
		/// 編集した変更を関連DB情報に伝搬させるメソッド
		/// </summary>
		/// <param name="newObj">編集後のオブジェクト</param>
		/// <param name="oldObj">編集前のオブジェクト</param>
		/// <returns>オブジェクトの関連情報の更新結果</returns>
		public AuthAppResult UpdateRelationalObject(object newObj, object oldObj) {
			return pmngCore.UpdateRelationalObject(newObj, oldObj);
		} // UpdateRelationalObject

		/// <summary>
		/// TS更新情報をセットする
		/// </summary>
		/// <param name="clipId">クリップID</param>
		/// <param name="flag">updateStreamBitRateFlag</param>
		/// <returns></returns>
		public AuthAppResult SetTSUpdateFlag(long clipId, bool flag) {
			return pmngCore.SetTSUpdateFlag(clipId, flag);
		} // SetTSUpdateFlag

		/// <summary>
		/// プロジェクトの状態を取得する。
		/// </summary>
		/// <returns>プロジェクトの状態</returns>
		public ProjectState GetProjectState() {
			return pmngCore.GetProjectState();
		} // GetProjectState

		/// <summary>
		/// プロジェクトの状態を設定する。
		/// </summary>
		/// <param name="state">プロジェクトの状態</param>
		public void SetProjectState(ProjectState state) {
			pmngCore.SetProjectState(state);
		} // SetProjectState

		/// <summary>
		/// プロジェクトの状態更新を実行させるかを設定する。
		/// </summary>
		/// <param name="isUpdatable">設定する値</param>
		public void SetProjectStateUpdatableFlag(bool isUpdatable) {
			pmngCore.SetProjectStateUpdatableFlag(isUpdatable);
		} // SetProjectStateUpdatableFlag

		/// <summary>
		/// プロジェクト状態変化時のイベントハンドラを登録する
		/// </summary>
		/// <param name="handler">登録するハンドラ</param>
		/// <remarks>
		/// 編集アプリケーションがプロジェクト状態の変更イベントを受け取るためのハンドラ
		/// </remarks>
		public void RegisterProjectStateChangedHandler(ProjectStateChangedHandler handler) {
			pmngCore.RegisterProjectStateChangedHandler(handler);
		} // RegisterProjectStateChangedHandler
              
		/// <summary>
		/// プロジェクト状態変化時のイベントハンドラを解放する
		/// </summary>
		public void UnRegisterProjectStateChangedHandler(ProjectStateChangedHandler handler) {
			pmngCore.UnRegisterProjectStateChangedHandler(handler);
		} // UnRegisterProjectStateChangedHandler

		/// <summary>
		/// プロジェクト内のオブジェクトが持つBD情報を参照して、プロジェクトの状態表示を更新させる。
		/// </summary>
		public void UpdateProjectState() {
			pmngCore.UpdateProjectState();
		} // UpdateProjectState

		/// <summary>
		/// 指定したタイプ情報に従って各オブジェクトのID取得ロジックへ分岐する。
		/// </summary>
		/// <param name="type">IDを取得するオブジェクトのタイプ</param>
		/// <returns>該当オブジェクトのID</returns>
		public long GetNewId(NumberingType type) {
			return pmngCore.GetNewId(type);
		} // GetNewId

		/// <summary>
		/// BDIDの使用状態を検索して状態を格納したインスタンスを返す。
		/// </summary>
		/// <param name="type">BDIDがひもづいているアセット。NumberingType.BD, NumberingType.Assetは処理されない。</param>
		/// <param name="bdid">検索対象BDID</param>
		/// <returns>BDIDのステータスを格納したBDIDStatus</returns>
		public bool ReservedBDID(
			NumberingType type,
			Int32 bdid) {
			return pmngCore.ReservedBDID(type, bdid);
		} // End of ReservedBDID

		/// <summary>
		/// 指定したIDが利用可能かどうか検査する。
		/// </summary>
		/// <param name="uniqueId">IDが利用可能かどうかを検査したいID</param>
		/// <param name="type">指定したIDの採番タイプ</param>
		/// <returns>true==利用可能, false==利用不可</returns>
		public bool IsUsedId(long uniqueId,
			NumberingType type) {
			return pmngCore.IsUsedId(uniqueId, type);
		} // IsUsedId

		/// <summary>
		/// Titleオブジェクトの採番を更新する。
		/// </summary>
		/// <param name="bdid">Titleオブジェクトに割り振られたBD ID</param>
		/// <param name="id">Titleオブジェクトに割り振られたアセットID</param>
		public void UpdateTitleBDID(Int32 bdid, long id) {
			pmngCore.UpdateTitleBDID(bdid, id);
		} // UpdateTitleBDID

		/// <summary>
		/// MovieObjectオブジェクトの採番を更新する。
		/// </summary>
		/// <param name="bdid">MovieObjectオブジェクトに割り振られたBD ID</param>
		/// <param name="id">MovieObjectオブジェクトに割り振られたアセットID</param>
		public void UpdateMovieObjectBDID(Int32 bdid, long id) {
			pmngCore.UpdateMovieObjectBDID(bdid, id);
		} // UpdateMovieObjectBDID


		/// <summary>
		/// 現在のリビジョンを取得する
		/// </summary>
		public int Revision
		{
			get { return pmngCore.Revision; }
		} // Revision

		/// <summary>
		/// オペレーション単位でデータをアンドゥする。
		/// undo 後の状態は、赤色変更（引数で指定したリビジョン）で保存した状態になる。
		/// </summary>
		/// <param name="revision">操作対象個所を保存したリビジョン</param>
		/// <returns>アンドゥ処理結果</returns>
		public AuthAppResult Undo(int revision) {
			return pmngCore.Undo(revision);
		} // Undo

		/// <summary>
		/// オペレーション単位でデータをアンドゥする。
		/// undo 後の状態は、赤色変更（引数で指定したリビジョン）で保存した状態になる。
		/// </summary>
		/// <param name="revision">操作対象個所を保存したリビジョン</param>
		/// <param name="isRemakeDelta">deltasが作られるかどうか</param>
		/// <returns>アンドゥ処理結果</returns>
		public AuthAppResult Undo(int revision, bool isRemakeDelta) {
			return pmngCore.Undo(revision, isRemakeDelta);
		} // Undo

		/// <summary>
		/// オペレーション単位でデータをやり直す。
		/// redo 後の状態は、黒色変更（引数で指定したリビジョン）で保存した後の状態になる。
		/// </summary>
		/// <param name="revision">操作対象個所を保存したリビジョン</param>
		/// <returns>やり直し処理結果</returns>
		public AuthAppResult Redo(int revision) {
			return pmngCore.Redo(revision);
		} // Redo
        
		/// <summary>
		/// DBに保存されている情報に赤色変更リビジョンで保存している変更情報をCommitするメソッドです。
		/// 
		/// 
		/// </summary>
		/// <returns>Commitしたリビジョンです。</returns>
		public int CommitChanges() {
			// The default commits without saving a post snapshot (false).
			return CommitChanges(false);
		}
        
		/// <summary>
		/// DBに保存されている情報に赤色変更リビジョンで保存している変更情報をCommitするメソッドです。
		/// 
		/// 
		/// </summary>
		/// <param name="takesPostSnapshot">2007/1/12 シーケンスロールバック確認メソッド向け、真値：Snapshotのセーブを行う/偽値：Snapshotはセーブしない	</param>
		/// <returns>Commitしたリビジョンです。</returns>
		public int CommitChanges(bool takesPostSnapshot) {
			// The returned int is the revision that was committed, which can later be passed to
			// Undo or Redo.
			return pmngCore.CommitChanges(takesPostSnapshot);
		} // CommitChanges
        
		/// <summary>
		/// commitbefore バージョンの情報を AssetTable に反映させる処理を行うメソッドです。
		/// 
		/// AcceptChanges を実行後には、CommitChanges() を実行しないと、BD内の情報は commitbefore バージョンに戻りません。
		/// </summary>
		public void AcceptChanges() {
			// This alone does not restore the BD-side information; CommitChanges must follow, as
			// the summary above says.
			pmngCore.AcceptChanges();
		} // AcceptChanges
        
		/// <summary>
		/// commitbefore バージョンの情報を FileRecords に反映させる処理を行うメソッドです。
		/// 
		/// AcceptChangesForFileRecords を実行後には、CommitChanges() を実行しないと、BD内の情報は commitbefore バージョンに戻りません。
		/// (AcceptChanges() 時の呼び出しに必要)
		/// </summary>
		public void AcceptChangesForFileRecords() {
			// The same rule as AcceptChanges: CommitChanges is needed afterwards.
			pmngCore.AcceptChangesForFileRecords();
		} // AcceptChangesForFileRecords

		/// <summary>
		/// 現在進行中の商用変更 の操作を取りやめるメソッド
		/// 
		/// 商用変更 の操作でエラーが発生した時に呼ぶメソッドです。
		/// このメソッドでは、AppUtilDBIFRollbackDelete と AppUtilDBIFRollback を呼び
		/// 戻し用情報の保存を再開する処理を同時に実行します。
		/// 商用変更 に対しての反映処理のみやり直します。
		/// </summary>
		public void DiscardChanges() {
			pmngCore.DiscardChanges();
		} // DiscardChanges

		/// <summary>
		/// 
		/// 5.11では、クリアに該当するメソッドであるドキュメントだが、
		/// disable の処理を行う。
		/// 
		/// リビジョン確認、更新処理、デルタクリア の処理を行うメソッドです。
		///
		/// リビジョン確認/更新処理：DataSet.AcceptChanges()と比較し、
		/// リビジョンを文言に入れる形で置き換える
		///
		/// </summary>
		public void ClearDeltas() {
			pmngCore.ClearDeltas();
		} // ClearDeltas
        
		/// <summary>
		/// 
		/// 5.11では、クリアに該当するメソッドであるドキュメントだが、
		/// disable の処理を行う。
		/// 
		/// 最古のリビジョン枝　と　イニシャルリビジョン枝を Catenate するメソッド。
		/// Catenate 後ダーティフラグをクリアする。			
		/// 
		/// 指定したリビジョンのデータベースを commitpost バージョンに置き換える処理を行い、イニシャルリビジョンに置き換えます。	
		/// </summary>
		public void ClearOldestDelta() {
			pmngCore.ClearOldestDelta();
		} // ClearOldestDelta

		/// <summary>
		/// 編集の状態の表示および操作の有効/無効化を
		/// 行うフラグの値を返す。falseならば編集状態の表示・無効化などを行わず、
		/// 単てオブジェクトの状態を監視する立ち位置で動作する。
		/// BDJOエデッターには必須。
		/// </summary>
		public bool EnableUpdateDB
		{
			get { return pmngCore.EnableUpdateDB; }
		} // EnableUpdateDB

		/// <summary>
		/// プロジェクトDB状態のエラー時に返すResultCode
		/// </summary>
		/// <returns>AuthAppResultCode</returns>
		public AuthAppResultCode GetProjectDBStateErrorResultCode()
		{
			return pmngCore.GetProjectDBStateErrorResultCode();
		} // GetProjectDBStateErrorResultCode

		/// <summary>
		/// PGオブジェクトの時間情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfPG(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfPG(id, ref startTime, ref endTime);
		} // End of GetStartAndEndTimeOfPG

		/// <summary>
		/// IGオブジェクトの時間情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="minPts">開始時間</param>
		/// <param name="maxPts">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetMinAndMaxPtsOfIG(long id, ref ulong minPts, ref ulong maxPts) {
			return pmngCore.GetMinAndMaxPtsOfIG(id, ref minPts, ref maxPts);
		} // End of GetMinAndMaxPtsOfIG

		/// <summary>
		/// IGオブジェクトのEpoch情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="minPts">開始時間</param>
		/// <param name="maxPts">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetMinAndMaxPtsOfIGEpoch(long id, ref ulong minPts, ref ulong maxPts) {
			return pmngCore.GetMinAndMaxPtsOfIGEpoch(id, ref minPts, ref maxPts);
		} // End of GetMinAndMaxPtsOfIGEpoch

		/// <summary>
		/// IGオブジェクトのDisplaySetPTS情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="pts">PTS</param>
		/// <returns>取得結果</returns>
		public bool GetPtsOfIGDisplaySet(long id, ref ulong pts) {
			return pmngCore.GetPtsOfIGDisplaySet(id, ref pts);
		} // End of GetPtsOfIGDisplaySet


		/// <summary>
		/// TextSTオブジェクトの時間情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfTextST(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfTextST(id, ref startTime, ref endTime);
		} // GetStartAndEndTimeOfTextST

		/// <summary>
		/// DialogPresentationオブジェクトの時間情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfDialogPresentation(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfDialogPresentation(id, ref startTime, ref endTime);
		} // GetStartAndEndTimeOfDialogPresentation

		/// <summary>
		/// IGオブジェクトの時間情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfIG(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfIG(id, ref startTime, ref endTime);
		} // End of GetStartAndEndTimeOfIG

		/// <summary>
		/// IGオブジェクトのEpoch情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfIGEpoch(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfIGEpoch(id, ref startTime, ref endTime);
		} // End of GetStartAndEndTimeOfIGEpoch

		/// <summary>
		/// IGオブジェクトのDisplaySet情報取得
		/// </summary>
		/// <param name="id">アセットID</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		/// <returns>取得結果</returns>
		public bool GetStartAndEndTimeOfIGDisplaySet(long id, ref ulong startTime, ref ulong endTime) {
			return pmngCore.GetStartAndEndTimeOfIGDisplaySet(id, ref startTime, ref endTime);
		} // End of GetStartAndEndTimeOfIGDisplaySet

		/// <summary>
		/// BD-ROM編集の追加ルールに従ってバージョン番号とシーケンスコンテンツを更新する
		/// </summary>
		public void ChangeBdRomVersionSequence()
		{
			pmngCore.ChangeBdRomVersionSequence();
		} // ChangeBdRomVersionSequence
        
		/// <summary>
		/// ストリーム情報のStreamAssetRequiredイベントに対応して、ギャップで参照済みの
		/// アセットのインスタンスを返す。
		/// </summary>
		/// <param name="sender">送信元のオブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ClipStreamInfo_StreamAssetRequired(object sender, QuareTor.Objects.BD.ClipStreamInfo.StreamAssetRequiredEventArgs e)
		{
			// The asset id and object type are taken from the requesting ClipStreamInfo, and the
			// result is written back into the event args. A missing asset leaves whatever GetAsset
			// returns, possibly null.
			e.StreamAsset = GetAsset(e.ClipStreamInfo.StreamAssetID, e.ClipStreamInfo.StreamObjectType);
		} // ClipStreamInfo_StreamAssetRequired       

		/// <summary>
		/// Paletteのコンテンツがリクエストされたときに使われる
		/// WorkAssetEntryを取得する。
		/// </summary>
		/// <param name="sender">送信元のオブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void BasePalette_PaletteContentsRequired(object sender, QuareTor.Objects.Asset.BasePalette.PaletteContentsRequiredEventArgs e)
		{
			// IGまたはPGコンテンツのパレットの場合
			IGPGPalette igpgPalette = e.BasePalette as IGPGPalette;
			// The IG/PG palette type is tested first, then TextST. If the palette is neither type,
			// Handled stays false so the requester can tell nothing was supplied.
			if (igpgPalette != null) {
				pmngCore.FetchContentsOfPalette(igpgPalette);
				// Handled is set after the fetch, so it reports that this manager took the
				// request. It does not report that the fetch succeeded.
				e.Handled = true;
			} else {
				// Text STコンテンツのパレットの場合
				TextSTPalette textStPalette = e.BasePalette as TextSTPalette;
				if (textStPalette != null) {
					pmngCore.FetchContentsOfPalette(textStPalette);
					e.Handled = true;
				}
			} // end of if
		} // BasePalette_PaletteContentsRequired


		/// <summary>
		/// IGページのコンテンツがリクエストされたときに使われる
		/// IGページアセットを取得する。
		/// </summary>
		/// <param name="sender">送信元のオブジェクト</param>
		/// <param name="e">イベント引数(取得対象ディスプレイセットを含む)</param>
		void IGDisplaySet_PagesRequired(object sender, QuareTor.Objects.Asset.IGDisplaySet.PagesRequiredEventArgs e) {
			// Handled is set only when the core reports that the pages were fetched. On failure it
			// stays false.
			if (pmngCore.FetchIGPagesOfDisplaySet(e.DisplaySet)) {
				e.Handled = true;
			}
		} // IGDisplaySet_PagesRequired
		
		/// <summary>
		/// TextSTパレットのEntryリストで無いと使えないパレットEntryIDを振る
		/// </summary>
		/// <param name="asset">TextSTアセット</param>
		public void ConvertTextSTPaletteEntryIDRef(TextSTAsset asset)
		{
			pmngCore.ConvertTextSTPaletteEntryIDRef(asset);		
        } // ConvertTextSTPaletteEntryIDRef
        
        /// <summary>
		/// 指定したアセットIDを持つDisplaySetを保持するIGページを返す。
		/// </summary>
		/// <param name="dispaySetId">DisplaySetのアセットID</param>
		/// <param name="pageId">PageID</param>
		/// <returns>真値=存在チェック対象ページID</returns>
		public object GetIGPageByPageID(long dispaySetId, byte pageId)
		{
			return pmngCore.GetIgPageByPageID(dispaySetId, pageId);
		} // GetIGPageByPageID

		/// <summary>
		/// 引数で指定したIDのファイルのパスを返す。
		/// </summary>
		/// <param name="id">ファイルのID</param>
		/// <returns>ファイルパス</returns>
		public string GetFilePathByID(long id) {
			return pmngCore.GetFilePathByID(id);
		} // GetFilePathByID

		/// <summary>
		/// 指定したアセットオブジェクトのパスを書き換える。
		/// </summary>
		/// <param name="id">オブジェクトID</param>
		/// <param name="filePath">再関連づけファイルのパス</param>
		/// <returns>パスを書き換え結果</returns>
		public AuthAppResult RewriteFilePath(long id, string filePath) {
			return pmngCore.RewriteFilePath(id, filePath);
		} // RewriteFilePath

		/// <summary>
		/// 編集対象オブジェクトにリクエストした編集情報を反映する。
		/// </summary>
		/// <param name="refObjects">編集操作が行われたオブジェクトのリスト</param>
		/// <param name="relatedObjects">編集対象オブジェクトのリスト</param>
		/// <param name="updatedObjects">編集操作された関連オブジェクトのリスト</param>
		/// <returns>編集処理結果</returns>
		public AuthAppResult UpdateAssetRelatedInfo(ArrayList refObjects, ArrayList relatedObjects, ref ArrayList updatedObjects) {
			return pmngCore.UpdateAssetRelatedInfo(refObjects, relatedObjects, ref updatedObjects);
		} // UpdateAssetRelatedInfo

		/// <summary>
		/// 静止画アセットに関連づけている図形アセットのリストを更新する
		/// </summary>
		/// <param name="stillImageID">静止画アセットのアセットIDです</param>
		/// <param name="relatedGraphicIDs">図形アセットのリストです</param>
		/// <returns>図形アセットのリスト更新結果</returns>
		public AuthAppResult UpdateRelatedGraphics(long stillImageID, ArrayList relatedGraphicIDs) {
			return pmngCore.UpdateRelatedGraphics(stillImageID, relatedGraphicIDs);
		} // UpdateRelatedGraphics

		/// <summary>
		/// 静止画アセットに関連づいている図形アセットのリストを取得する
		/// </summary>
		/// <param name="stillImageID">静止画アセットのアセットIDです</param>
		/// <param name="relatedGraphics">図形アセットのリストです</param>
		/// <returns>図形アセットのリスト取得結果</returns>
		public AuthAppResult GetRelatedGraphics(long stillImageID, out ArrayList relatedGraphics) {
			return pmngCore.GetRelatedGraphics(stillImageID, out relatedGraphics);
		} // GetRelatedGraphics

		/// <summary>
		/// アセットにより参照されるアセットIDのリストを更新する
		/// </summary>
		/// <param name="referencedID">参照されるアセットID</param>
		/// <param name="relatedObjectIDs">参照されるアセットIDのリストです</param>
		/// <returns>アセットIDのリスト更新結果</returns>
		public AuthAppResult UpdateRelatedInfo(long referencedID, ref ArrayList relatedObjectIDs) {
			return pmngCore.UpdateRelatedInfo(referencedID, ref relatedObjectIDs);
		} // UpdateRelatedInfo

		/// <summary>
		/// アセットオブジェクトを名前をもとに取得する
		/// </summary>
		/// <param name="name">取得対象のアセットの名前</param>
		/// <param name="foundObjects">取得したオブジェクトを保持するためのリスト</param>
		/// <returns>アセット情報の取得結果</returns>
		public AuthAppResult GetObjectByName(string name, ArrayList foundObjects) {
			// ObjectType.Unknown is passed as the type argument for the overload without a type
			// filter.
			return pmngCore.GetObjectByName(name, ObjectType.Unknown, foundObjects);
		} // GetObjectByName

		/// <summary>
		/// アセットオブジェクトを名前をもとに取得する（対象はタイプで絞られる）
		/// </summary>
		/// <param name="name">取得対象のアセットの名前</param>
		/// <param name="objectType">絞るタイプ</param>
		/// <param name="foundObjects">取得したオブジェクトを保持するためのリスト</param>
		/// <returns>アセット情報の取得結果</returns>
		public AuthAppResult GetObjectByName(string name, ObjectType objectType, ArrayList foundObjects) {
			return pmngCore.GetObjectByName(name, objectType, foundObjects);
		} // GetObjectByName

		/// <summary>
		/// アセットオブジェクトを名前をもとに取得する（オブジェクトは指定親IDが持つ直下子オブジェクトに絞られる）
		/// </summary>
		/// <param name="name">取得対象のアセットの名前</param>
		/// <param name="parenteID">親のアセットID</param>
		/// <param name="foundObjects">取得したオブジェクトを保持するためのリスト</param>
		/// <returns>アセット情報の取得結果</returns>
		public AuthAppResult GetObjectByName(string name, long parenteID, ArrayList foundObjects) {
			return pmngCore.GetObjectByName(name, parenteID, foundObjects);
		} // GetObjectByName

		/// <summary>
		/// 静止画アセットが所有している図形アセットのシステム内における参照切りを行う。
		/// </summary>
		/// <param name="id">静止画アセットが保持している図形アセットのID</param>
		/// <returns>処理結果</returns>
		public AuthAppResult RemoveGraphicES(long id) {
			return pmngCore.RemoveGraphicES(id);
		} // RemoveGraphicES

		/// <summary>
		/// IGグラフィック候補のID変更を行う
		/// </summary>
		/// <param name="currentID">現在のID</param>
		/// <param name="orgID">変更先のID</param>
		/// <returns>処理結果</returns>
		public AuthAppResult ExchangeIDofGraphicES(long currentID, long orgID) {
			return pmngCore.ExchangeIDofGraphicES(currentID, orgID);
		} // ExchangeIDofGraphicES

		/// <summary>
		/// 依存しているリソースのファイルパスのリストを取得する。
		/// </summary>
		/// <param name="types">ターゲットのオブジェクトタイプの配列</param>
		/// <param name="includesVirtualAssets">仮想アセットの依存情報も取得に含めるかどうか</param>
		/// <returns>依存リソースのファイルパスのリスト</returns>
		public IDictionary GetDependentFilePathsByObjectTypes(ObjectType[] types,
			bool includesVirtualAssets) {
			return pmngCore.GetDependentFilePathsByObjectTypes(types, includesVirtualAssets);
		} // GetDependentFilePathsByObjectTypes

		/// <summary>
		/// 依存するリソースのファイルパスのリストを指定されたIDをもとに取得する。
		/// </summary>
		/// <param name="id">アセットを指定するためのID</param>
		/// <param name="includesVirtualAssets">仮想アセットの依存情報も取得に含めるかどうか</param>
		/// <returns>依存するリソースのファイルパスのリスト</returns>
		public string[] GetDependentFilePathsByID(long id,
			bool includesVirtualAssets) {
			return pmngCore.GetDependentFilePathsByID(id, includesVirtualAssets);
		} // GetDependentFilePathsByID

		/// <summary>
		/// IDをもとにファイルのエンコードタイプを取得する
		/// </summary>
		/// <param name="id">アセットを指定するためのID</param>
		/// <returns>エンコードタイプ</returns>
		public CodingType GetCodingTypeByID(long id) {
			return pmngCore.GetCodingTypeByID(id);
		} // GetCodingTypeByID

		/// <summary>
		/// ファイルパスに対応するファイルレコードを取得する
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		/// <returns>ファイルに対応するレコード</returns>
		public DbFileRecord GetFileRecord(string filePath) {
			return pmngCore.GetFileRecord(filePath);
		} // GetFileRecord

		/// <summary>
		/// ファイルレコードを更新する
		/// </summary>
		/// <param name="fileRecord">ファイルレコード</param>
		/// <returns>処理結果</returns>
		public AuthAppResult SetFileRecord(DbFileRecord fileRecord) {
			return pmngCore.SetFileRecord(fileRecord);
		} // SetFileRecord

		/// <summary>
		/// ファイルパスに対応するファイルレコードを削除する
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		/// <returns>処理結果</returns>
		public AuthAppResult RemoveFileRecord(string filePath) {
			return pmngCore.RemoveFileRecord(filePath);
		} // RemoveFileRecord

		/// <summary>
		/// ファイルレコードに登録されているファイルパスの情報を取得する
		/// </summary>
		/// <returns>ファイルパスの情報</returns>
		public string[] GetFilePathsOfFileRecords()
		{
			return pmngCore.GetFilePathsOfFileRecords();
		} // GetFilePathsOfFileRecords

		/// <summary>
		/// ファイルレコードに登録されていないファイルだが
		/// 登録すべきファイルが指定されたかどうか
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		/// <returns>true==(filePathを処理対象に登録する必要がある) false==(filePathは処理対象外で良い)</returns>
		public bool IsUnlinkFileRecord(string filePath) {
			return pmngCore.IsUnlinkFileRecord(filePath);
		} // IsUnlinkFileRecord

		/// <summary>
		/// AACS情報取得
		/// </summary>
		/// <returns>AACS情報</returns>
		public AACSInfoAsset GetAACSInfo() {
			return pmngCore.GetAACSInfo();
		} // GetAACSInfo

		/// <summary>
		/// AACS情報設定
		/// </summary>
		/// <param name="aacsAsset">AACS情報</param>
		/// <returns>AACS情報設定結果</returns>
		public AuthAppResult SetAACSInfo(AACSInfoAsset aacsAsset) {
			return pmngCore.SetAACSInfo(aacsAsset);
		} // SetAACSInfo

		/// <summary>
		/// AACS情報削除
		/// </summary>
		/// <returns>AACS情報削除結果</returns>
		public AuthAppResult RemoveAACSInfo() {
			return pmngCore.RemoveAACSInfo();
		} // RemoveAACSInfo

		/// <summary>
		/// CPCM情報取得
		/// </summary>
		/// <returns>CPCM情報</returns>
		public CPCMFAsset GetCPCMF() {
			return pmngCore.GetCPCMF();
		} // GetCPCMF

		/// <summary>
		/// CPCM情報設定
		/// </summary>
		/// <param name="cpCmf">CPCM情報</param>
		/// <returns>CPCM情報設定結果</returns>
		public AuthAppResult SetCPCMF(CPCMFAsset cpCmf) {
			return pmngCore.SetCPCMF(cpCmf);
		} // SetCPCMF

		/// <summary>
		/// CPCM情報削除
		/// </summary>
		/// <returns>CPCM情報設定結果</returns>
		public AuthAppResult RemoveCPCMF() {
			return pmngCore.RemoveCPCMF();
		} // RemoveCPCMF

		#region DB変換機能
		/// <summary>
		/// DB変換用の登録処理を行います。
		/// </summary>
		/// <param name="handler">登録する変換メソッドを格納したデリゲート</param>
		public void RegisterDBConvertHandler(DBConvertHandler handler) {
			pmngCore.RegisterDBConvertHandler(handler);
		} // RegisterDBConvertHandler

		/// <summary>
		/// DB変換用の登録解除を行います。
		/// </summary>
		/// <param name="handler">解除する変換メソッドを格納したデリゲート</param>
		public void UnRegisterDBConvertHandler(DBConvertHandler handler) {
			pmngCore.UnRegisterDBConvertHandler(handler);
		} // UnRegisterDBConvertHandler

		/// <summary>
		/// BD-ROMのBD-J情報を変換する必要があるか否かを取得する。
		/// </summary>
		/// <param name="info">プロジェクトアッセット情報。ロードしたプロジェクトは自動生成されたアッセット情報アイテムを持たないため、引数に指定する</param>
		/// <returns>処理結果</returns>
		public bool IsNeedConvertBDJ(ProjectInfoAsset info) {
			return pmngCore.IsNeedConvertBDJ(info);
		} // IsNeedConvertBDJ

		/// <summary>
		/// BD-ROMのBD-J情報を変換する
		/// </summary>
		/// <param name="info">プロジェクトアッセット情報。ロードしたプロジェクトは自動生成されたアッセット情報アイテムを持たないため、引数に指定する</param>
		/// <param name="convertBDJOList">変換を行ったBD-JOのID一覧</param>
		/// <returns>処理結果</returns>
		public AuthAppResult ConvertBDJ(ProjectInfoAsset info, ref ArrayList convertBDJOList) {
			return pmngCore.ConvertBDJ(info, ref convertBDJOList);
		} // ConvertBDJ
        
		/// <summary>
		/// BD-ROMのPG情報を変換する必要があるか否かを取得する。
		/// </summary>
		/// <param name="info">プロジェクトアッセット情報。ロードしたプロジェクトは自動生成されたアッセット情報アイテムを持たないため、引数に指定する</param>
		/// <returns>処理結果</returns>
		public bool IsNeedConvertPG(ProjectInfoAsset info) {
			return pmngCore.IsNeedConvertPG(info);
		} // IsNeedConvertPG

		/// <summary>
		/// BD-ROMのSPI(BD-ROM Profile5以降の再生イン/アウト時刻)情報を変換する必要があるか否かを取得する。
		/// </summary>
		/// <param name="info">プロジェクトアッセット情報。ロードしたプロジェクトは自動生成されたアッセット情報アイテムを持たないため、引数に指定する</param>
		/// <returns>処理結果</returns>
		public bool IsNeedConvertSPIInOutTime(ProjectInfoAsset info) {
			return pmngCore.IsNeedConvertSPIInOutTime(info);
		} // IsNeedConvertSPIInOutTime

		/// <summary>
		/// BD-ROMのSPI(BD-ROM Profile5以降の再生イン/アウト時刻)を変換する
		/// </summary>
		/// <param name="info">プロジェクトアッセット情報。ロードしたプロジェクトは自動生成されたアッセット情報アイテムを持たないため、引数に指定する</param>
		/// <param name="convertSPIList">変換を行ったBD-JOのID一覧</param>
		/// <returns>処理結果</returns>
		public AuthAppResult ConvertSPI(ProjectInfoAsset info, ref ArrayList convertSPIList) {
			return pmngCore.ConvertSPI(info, ref convertSPIList);
		} // ConvertSPI
		#endregion
	} // ProjectMng
} // QuareTor.Client.ProjectManager
