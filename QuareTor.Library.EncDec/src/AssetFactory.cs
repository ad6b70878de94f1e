/*
 * Creates new asset objects through the project manager and keeps them in a pending list until
 * AddAsset writes them to the project database in one pass. Each typed New method calls one of the
 * two private NewAsset overloads. That overload asks ProjectMng for an instance, logs and returns
 * on failure, and otherwise appends the instance to m_assetList; the typed method then casts it
 * and sets IsVirtual. AddAsset walks the pending list in order and stores each asset, plus the
 * font file for a non-virtual font. It reports progress, stops on cancel or on the first failure,
 * and then replaces the list. ODS assets are also kept in a second list that AddAsset never
 * clears, and the GetNew methods build objects that never enter the pending list.
 */
using System;
using System.Collections;

using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;

using static QuareTor.Library.EncDec.EncDecCommon;

using QuareTor.Library.ODS;


namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// AssetFactory のまとめの説明です。
	/// </summary>
	public class AssetFactory
	{
		#region field

		/// <summary>
		/// Project manager used both to create assets in NewAsset and to store them in AddAsset.
		/// </summary>
		protected ProjectMng m_pmng;

		/// <summary>
		/// Pending assets from NewAsset or ObjectAddToAssetList, in the order they were added;
		/// AddAsset stores them in that order and then replaces the list, and CancelAsset removes
		/// one by ID.
		/// </summary>
		private ArrayList m_assetList = null;
        /// <summary>
        /// ODS assets from NewODS, kept apart from the pending list and exposed through
        /// ODSAssetList; AddAsset never clears this list, so it keeps growing until Dispose.
        /// </summary>
        protected ArrayList m_assetList_ods = null;

		/// <summary>
		/// Null when the one-argument constructor is used, in which case AddAsset reports no
		/// progress and cannot be cancelled.
		/// </summary>
		private ProgressManage m_progressManage = null;

		/// <summary>
		/// Set only by NoUpdateDB; once true, AddAsset returns success without storing anything and
		/// leaves the pending list intact.
		/// </summary>
		private bool m_noUpdateDB = false;//Iris1137追加

		//Iris1139 Vegaの外部エンコーダーが使用しているアセットファクトリから、ProjectManagerのプロジェクトオープン中チェック（VALIDATEエラー？）のロジックを使用させないようにする。
		//が、Vega、StringTableCompilerが使用しているアセットファクトリは、プロジェクトオープン中チェックロジックをOFFにはしない。
		//Iris1156 重複アセット名チェックをViewerでは利用しないようにフラグを用意
		private bool m_checkDuplicateAssetName = true;
        
        /// <summary>
        /// When true, NewStillImage creates images through the project manager and adds them to the
        /// pending list; when false, it builds them locally with no database entry. Protected so a
        /// subclass can turn it off in its constructor.
        /// </summary>
        protected bool m_registStillImage = true;//Iris1231

		#endregion

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pmng"></param>
		public AssetFactory(ProjectMng pmng)
		{
			// Without a progress manager, AddAsset skips progress reporting and cancellation
			// checks.
			m_pmng = pmng;
			m_assetList = new ArrayList();
			m_assetList_ods = new ArrayList();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pmng"></param>
		/// <param name="progressManage"></param>
		public AssetFactory(ProjectMng pmng, ProgressManage progressManage)
		{
			// progressManage may be null; AddAsset checks it before every use.
			m_progressManage = progressManage;
			m_pmng = pmng;
			m_assetList = new ArrayList();
			m_assetList_ods = new ArrayList();
		}

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void  Dispose()
		{
			// Both lists end up null, so any later call that adds to the pending list, commits it
			// or searches it throws, and ODSAssetList returns null.
			m_assetList.Clear();
			m_assetList = null;	

			m_assetList_ods.Clear();
			m_assetList_ods = null;					
		}
		
		/// <summary>
		/// Returns the list itself, so callers see ODS assets added by later NewODS calls.
		/// </summary>
		public ArrayList ODSAssetList
		{
			get
			{
				return m_assetList_ods;
			}
		}

		/// <summary>
		/// 新しいプライマリー・グラフィック・アセットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したプライマリー・グラフィック・アセット</param>
		/// <returns></returns>
		public AuthAppResult NewPG(ref PGAsset asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.PG, CodingType.PresentionGraphics, ref newObj);

			// On failure the ref argument is left unchanged, so callers must check the result
			// before using it; the same holds for every typed New method below.
			if(result.IsResultSuccess)
			{
				// Object変換
				asset = (PGAsset) newObj;
				// PG assets are marked virtual, as are TextST and sound assets, while most other
				// typed New methods mark theirs non-virtual.
				asset.IsVirtual = true;
			}

			return result;
		}

		/// <summary>
		/// 新しいプライマリー・グラフィック・エポックを取得します。
		/// </summary>
		/// <param name="asset">新規作成したプライマリー・グラフィック・エポック</param>
		/// <returns></returns>
		public virtual AuthAppResult NewPGEpoch(ref PGEpoch asset)
		{
			object newObj = null;
			// Virtual, so a subclass can build this type without the project manager.
			AuthAppResult result = NewAsset(ObjectType.PGEpoch, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (PGEpoch)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいプライマリー・グラフィック・ディスプレイ・セットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したプライマリー・グラフィック・ディスプレイ・セット</param>
		/// <returns></returns>
		public virtual AuthAppResult NewPGDisplaySet(ref PGDisplaySet asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.PGDisplaySet, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (PGDisplaySet)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいプライマリー・グラフィック・ページを取得します。
		/// </summary>
		/// <param name="asset">新規作成したプライマリー・グラフィック・ページ</param>
		/// <returns></returns>
		public AuthAppResult NewPGPage(ref PGPage asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.PGPage, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (PGPage)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいコンポジション・オブジェクトを取得します。
		/// </summary>
		/// <param name="asset">新規作成したコンポジション・オブジェクト</param>
		/// <returns></returns>
		public virtual AuthAppResult NewCompositionObject(ref CompositionObject asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGPGCompositionObject, CodingType.Unknown, ref newObj);
		
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (CompositionObject)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいインタラクティブ・グラフィック・アセットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したインタラクティブ・グラフィック・アセット</param>
		/// <returns></returns>
		public AuthAppResult NewIG(ref IGAsset asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IG, CodingType.InteractiveGraphics, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (IGAsset)newObj;
				asset.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいインタラクティブ・グラフィック・エポックを取得します。
		/// </summary>
		/// <param name="asset">新規作成したインタラクティブ・グラフィック・エポック</param>
		/// <returns></returns>
		public AuthAppResult NewIGEpoch(ref IGEpoch asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGEpoch, CodingType.Unknown, ref newObj);
		
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (IGEpoch)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいインタラクティブ・グラフィック・ディスプレイ・セットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したインタラクティブ・グラフィック・ディスプレイ・セット</param>
		/// <returns></returns>
		public AuthAppResult NewIGDisplaySet(ref IGDisplaySet asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGDisplaySet, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (IGDisplaySet)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいインタラクティブ・グラフィック・ページを取得します。
		/// </summary>
		/// <param name="asset">新規作成したインタラクティブ・グラフィック・ページ</param>
		/// <returns></returns>
		public AuthAppResult NewIGPage(ref IGPage asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGPage, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (IGPage)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいボタン・オーバーラップ・グループを取得します。
		/// </summary>
		/// <param name="asset">新規作成したボタン・オーバーラップ・グループ</param>
		/// <returns></returns>
		public AuthAppResult NewBOG(ref ButtonOverlapGroup asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGButtonOverlapGroup, CodingType.Unknown, ref newObj);
		
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (ButtonOverlapGroup)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいボタンを取得します。
		/// </summary>
		/// <param name="asset">新規作成したボタン</param>
		/// <returns></returns>
		public AuthAppResult NewButton(ref Button asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGButton, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (Button)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいパレット・テーブルを取得します。
		/// </summary>
		/// <param name="asset">新規作成したパレット・テーブル</param>
		/// <returns></returns>
		public virtual AuthAppResult NewPalette(ref IGPGPalette asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGPGPalette, CodingType.Unknown, ref newObj);

			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (IGPGPalette)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいコンポジション・オブジェクトを取得します。
		/// （アセット情報取得のために、インスタンスを生成するのみ。DBには保存されません。）
		/// </summary>
		/// <param name="asset">新規作成したコンポジション・オブジェクト</param>
		/// <returns></returns>
		public AuthAppResult GetNewCompositionObject(ref CompositionObject asset)
		{
			try
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
				// The instance is built directly with ID 0 and an empty name and never enters the
				// pending list, so AddAsset will not store it; the catch turns a constructor
				// exception into an Error result.
				asset = new CompositionObject(0, "");
				
				return result;
			}
			catch
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}
		}

		/// <summary>
		/// 新しいパレット・テーブルを取得します。
		/// （アセット情報取得のために、インスタンスを生成するのみ。DBには保存されません。）
		/// </summary>
		/// <param name="asset">新規作成したパレット・テーブル</param>
		/// <returns></returns>
		public AuthAppResult GetNewPaletteObject(ref IGPGPalette asset)
		{
			try
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
				// As in GetNewCompositionObject, the palette is not added to the pending list, and
				// a constructor exception becomes an Error result.
				asset = new IGPGPalette(0, "");
			
				return result;
			}
			catch
			{
				return new AuthAppResult(AuthAppResultCode.Error);
			}
		}

		/// <summary>
		/// 新しい静止画データを取得します。
		/// （アセット情報取得のために、インスタンスを生成するのみ。DBには保存されません。）
		/// </summary>
		/// <param name="codingType">静止画データのコーディング情報</param>
		/// <param name="filePath">ファイル（PNG、TIFF）</param>
		/// <param name="image">新規作成した静止画データ</param>
		/// <returns></returns>
		public virtual AuthAppResult GetNewStillImage(ref StillImage image, CodingType codingType, string filePath)
		{
            object newObj = null;
            StillImage csImage = null;
			// Always goes through NewStillImage_NoAddDB, whatever RegistStillImage is set to, so
			// the image is read from filePath but never added to the pending list for AddAsset.
			AuthAppResult result = NewStillImage_NoAddDB(ref csImage, codingType, filePath);
            newObj = csImage;
			if (result.IsResultSuccess)
			{
				// Object変換
				image = (StillImage)newObj;
				image.IsVirtual = false;
				// ODS images get the same parent folder value that NewODS assigns.
				if (codingType == CodingType.Still_OSDImage)
				{
					image.ParentFolderID = -10;//ODSの場合フォルダIDにごみ箱IDを入れる
				}
			}

			return result;
		}

		/// <summary>
		/// 新しいODSアセットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したODSアセット</param>
		/// <returns></returns>
		public virtual AuthAppResult NewODS(ref OdsAsset asset)
		{
			object newObj = null;
			// An ODS is requested as a still image with the ODS coding type, and the cast below
			// expects the project manager to return an OdsAsset for that pair.
			AuthAppResult result = NewAsset(ObjectType.StillImage, CodingType.Still_OSDImage, ref newObj);

			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (OdsAsset)newObj;
				asset.IsVirtual = false;
				asset.ParentFolderID = -10;
				// The asset now sits in both the pending list and the ODS list; CancelAsset
				// removes it only from the pending list.
				m_assetList_ods.Add(asset);
			}

			return result;
		}

		/// <summary>
		/// 新しいウィンドウを取得します。
		/// </summary>
		/// <param name="asset">新規作成したウィンドウ</param>
		/// <returns></returns>
		public virtual AuthAppResult NewWindow(ref Window asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGPGWindow, CodingType.Unknown, ref newObj);

			if (result.IsResultSuccess)
			{
				// Object変換
				asset = (Window)newObj;
				asset.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいエフェクトを取得します。
		/// </summary>
		/// <param name="effect">新規作成したエフェクト</param>
		/// <returns></returns>
		public AuthAppResult NewEffect(ref Effect effect)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.IGEffect, CodingType.Unknown, ref newObj);

			if (result.IsResultSuccess)
			{
				// Object変換
				effect = (Effect)newObj;
				effect.IsVirtual = false;
			}

			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）アセットを取得します。
		/// </summary>
		/// <param name="asset">新規作成したテキストSTアセット</param>
		/// <returns></returns>
		public AuthAppResult NewTextST(ref TextSTAsset asset)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextST, CodingType.TextSubtitle, ref newObj);

			if(result.IsResultSuccess)
			{
				// Object変換
				asset = (TextSTAsset)newObj;
				asset.IsVirtual = true;//トランザクション未終了
			}

			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）リージョンスタイルを取得します。
		/// </summary>
		/// <param name="regionStyle">新規作成したテキストSTリージョンスタイル</param>
		/// <returns></returns>
		public AuthAppResult NewRegionStyle(ref TextSTRegionStyle regionStyle)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextSTRegionStyle, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				regionStyle = (TextSTRegionStyle)newObj;
				regionStyle.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）ユーザーコントロールスタイルを取得します。
		/// </summary>
		/// <param name="userControlStyle">新規作成したテキストSTユーザーコントロールスタイル</param>
		/// <returns></returns>
		public AuthAppResult NewUserControlStyle(ref TextSTUserControlStyle userControlStyle)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextSTUserControlStyle, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				userControlStyle = (TextSTUserControlStyle)newObj;
				userControlStyle.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）ダイアログプレゼンテーションを取得します。
		/// </summary>
		/// <param name="dialogPresentation">新規作成したテキストSTダイアログプレゼンテーション</param>
		/// <returns></returns>
		public AuthAppResult NewDialogPresentation(ref TextSTDialogPresentation dialogPresentation)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextSTDialogPresentation, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				dialogPresentation = (TextSTDialogPresentation)newObj;
				dialogPresentation.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）ダイアログリージョンを取得します。
		/// </summary>
		/// <param name="dialogRegion">新規作成したテキストSTダイアログリージョン</param>
		/// <returns></returns>
		public AuthAppResult NewDialogRegion(ref TextSTDialogRegion dialogRegion)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextSTDialogRegion, CodingType.Unknown, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				dialogRegion = (TextSTDialogRegion)newObj;
				dialogRegion.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいテキストST（字幕）パレットを取得します。
		/// </summary>
		/// <param name="palette">新規作成したテキストSTパレット</param>
		/// <returns></returns>
		public AuthAppResult NewTextSTPalette(ref TextSTPalette palette)
		{
			object newObj = null;
			AuthAppResult result = NewAsset(ObjectType.TextSTPalette, CodingType.TextSubtitle, ref newObj);
			
			if (result.IsResultSuccess)
			{
				// Object変換
				palette = (TextSTPalette)newObj;
				palette.IsVirtual = false;
			}
			
			return result;
		}

		/// <summary>
		/// 新しいフォントを取得します。
		/// </summary>
		/// <param name="font">新規作成したフォント</param>
		/// <param name="fontFile">フォントファイル</param>
		/// <returns></returns>
        public AuthAppResult NewFont(ref FontAsset font, string fontFile)
		{
			object newObj = null;
            // fontFileがnullでない場合にはfontFileを引数に
            AuthAppResult result = NewAsset(ObjectType.Font, CodingType.Font_OpenType, fontFile, ref newObj);

			if(result.IsResultSuccess)
			{
				// Object変換
				font = (FontAsset)newObj;
                // A null fontFile is passed to the project manager unchanged and makes the font
                // virtual; AddAsset registers an .otf file only for non-virtual fonts, so a font
                // created without a file gets no file entry.
                if (fontFile == null)
                {
                    font.IsVirtual = true;
                }else
                {
                    font.IsVirtual = false;
                }
			}

			return result;
		}

		/// <summary>
		/// 新しいサウンドを取得します。
		/// </summary>
		/// <param name="sound">新規作成したサウンド</param>
		/// <returns></returns>
		public AuthAppResult NewSound(ref SoundAsset sound)
		{
			object newObj = null;
			// Sound assets are requested with the AC3 coding type and marked virtual.
			AuthAppResult result = NewAsset(ObjectType.Sound, CodingType.Audio_AC3, ref newObj);

			if(result.IsResultSuccess)
			{
				// Object変換
				sound = (SoundAsset)newObj;
				sound.IsVirtual = true;
			}
			return result;
		}

		/// <summary>
		/// 新しい静止画データを取得します。
		/// </summary>
		/// <param name="codingType">静止画データのコーディング情報</param>
		/// <param name="filePath">ファイル（PNG、TIFF）</param>
		/// <param name="image">新規作成した静止画データ</param>
		/// <returns></returns>
		public virtual AuthAppResult NewStillImage(ref StillImage image, CodingType codingType, string filePath)
		{
			// The initial Success is always replaced by one of the two branches; RegistStillImage
			// picks the branch, and only the first adds the image to the pending list for
			// AddAsset.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			//Iris1231追加
			if(m_registStillImage)
			//DBに初期値登録をする
			{
				object newObj = null;
				result = NewAsset(ObjectType.StillImage, codingType, filePath, ref newObj);

				if(result.IsResultSuccess)
				{
					// Object変換
					image = (StillImage)newObj;
					image.IsVirtual = false;
				}
			}
			else
			{
				//DBに初期値登録をせず登録内容に合わせて値を変更する
				result = NewStillImage_NoAddDB(ref image, codingType, filePath);
			}

			return result;
		}

		/// <summary>
		/// Builds a still image locally from codingType and reads filePath into it, without the
		/// project manager or the pending list. The concrete type follows the coding type (ODS, PNG
		/// or TIFF); for any other coding type, image keeps the value the caller passed in.
		/// </summary>
		public AuthAppResult NewStillImage_NoAddDB(ref StillImage image, CodingType codingType, string filePath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			if (codingType == CodingType.Still_OSDImage)
			{
				image = new OdsAsset(0, "", false, null);	// Iris1353 filePath is already set in "foldered" Create_XXXXX functions
			}//この時点でODSファイルパスを入れても操作がResetImageされてしまうため　入れません
			else if (codingType == CodingType.Still_PNG)
			{
				image = new PngAsset(0, "", false, filePath);
			}
			else if (codingType == CodingType.Still_TIFF)
			{
				image = new TiffAsset(0, "", false, filePath);
			}
			
			// The result of ReadFile becomes the method's result, so a read failure is reported
			// even though image has already been replaced.
			result = image.ReadFile(filePath);

			return result;
		}

		/// <summary>
		/// 新しいアセットを取得します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="codingType"></param>
		/// <param name="asset"></param>
		private AuthAppResult NewAsset(ObjectType type, CodingType codingType, ref object asset)
		{
			// Passes false and a null file path; this is the only difference from the overload
			// below, and ProjectMng fills asset through the ref argument.
			AuthAppResult result = m_pmng.NewAsset(type, codingType, false, null, ref asset);
			
			if (!result.IsResultSuccess)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredInProjectManager_NewAsset");
				return result;
			}
			else
			{
				IAssetObject IasObj = (IAssetObject)asset;
				// Only successful creations are added, in call order, which is the order AddAsset
				// later stores them in.
				m_assetList.Add(asset);
				return result;
			}
		}

		/// <summary>
		/// 新しいアセットを取得します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="codingType"></param>
		/// <param name="filePath"></param>
		/// <param name="asset"></param>
		private AuthAppResult NewAsset(ObjectType type, CodingType codingType, string filePath, ref object asset)
		{
			// filePath may be null, since NewFont passes its argument through unchanged.
			AuthAppResult result = m_pmng.NewAsset(type, codingType, false, filePath, ref asset);
			
			if (!result.IsResultSuccess)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredInProjectManager_NewAsset");
				return result;
			}
			else
			{
				IAssetObject IasObj = (IAssetObject)asset;
				m_assetList.Add(asset);
				return result;
			}
		}

		/// <summary>
		/// 新しく作成したアセットをDBに追加します。
		/// m_assetListが空になる。
		/// </summary>
		/// <returns></returns>
		public virtual AuthAppResult AddAsset()
		{
			// Returns Success for an empty list, under NoUpdateDB, or when every asset is stored;
			// otherwise it returns the Cancel result or the first failing result.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if (m_assetList.Count == 0)
			{
				return result;
			}

			// Iris1137 エンコード時、上書き保存オプションが利用できることに対応
			// 元のアセット == 一時保存したデータをそのまま利用する
			// 処理を終了（上書き・自動ODS作成と元のアセットが衝突しない）
			if (m_noUpdateDB)
			{
				// Both early returns happen before the list is replaced, so under NoUpdateDB the
				// pending assets stay in the list.
				return result;
			}

			if (m_progressManage != null)
			{
				// The total equals the number of pending assets; for example, 5 assets give a
				// total of 5.
				m_progressManage.SetNumberOfTotalTransaction("Adding Assets to DB...", (uint)m_assetList.Count);
			}

			for (int i = 0; i < m_assetList.Count; i++)
			{
				// Iris1075　キャンセルボタンを押された場合はループを抜け処理を終了する
				if(m_progressManage != null)
				{
					// Cancellation is checked before each asset, so assets already stored stay
					// stored and the rest are skipped.
					if(m_progressManage.IsCancel())
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}
				}

				IAssetObject asset = (IAssetObject)m_assetList[i];
				long id = 0;
				// With duplicate checking off, the three-argument overload is called with false;
				// checking is on by default. id receives the stored ID but is not used further
				// here.
				if(m_checkDuplicateAssetName)
				{
					result = m_pmng.AddAsset(asset, ref id);
				}
				else
				{
					result = m_pmng.AddAsset(asset, false, ref id);	   //Iris1156 
				}

				// Stops at the first failure, and later assets are not attempted.
				if (!result.IsResultSuccess)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredInProjectManager_AddAsset");
					break;
				}

				if (asset.ObjectType == ObjectType.Font && !asset.IsVirtual)
				{
					// The font file name is the FontFileNameID padded to five digits, so ID 12
					// gives "00012.otf". A failure to register it stops the loop just like an
					// asset failure.
					string otffile = ((FontAsset)asset).FontFileNameID.ToString("00000")+ ".otf";
					result = m_pmng.AddBDFile(BDROM_FILETYPE.FONT, otffile);
					if (!result.IsResultSuccess)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AnErrorOccurredInProjectManager_AddBDFile_Font");
						break;
					}
				}

				if (m_progressManage != null)
				{
					// Progress advances once per fully stored asset, so after a cancel or failure
					// it stays below the total.
					m_progressManage.AddProgress();
				}
			}
			// The list is replaced whether the loop finished, was cancelled or failed, so assets
			// not yet stored are dropped and must be created again to be stored.
			m_assetList = new ArrayList();

			return result;
		}

		/// <summary>
		/// 新しく作成したアセットをキャンセルします。m_IassetListからも削除して、DBには保存しない
		/// </summary>
		/// <param name="asset"></param>
		public void CancelAsset(IAssetObject asset)
		{
			// Matches by ID and removes only the first match; if nothing matches, the list is
			// unchanged, and the ODS list is never touched.
			for (int i = 0; i < m_assetList.Count; i++)
			{
				IAssetObject newAsset = (IAssetObject)m_assetList[i];
				if (newAsset.ID == asset.ID)
				{
					m_assetList.Remove(newAsset);
					break;
				}
			}
		}

		/// <summary>
		/// アセットリストに追加する。
		/// </summary>
		/// <param name="asset">比較対象</param>
		public void ObjectAddToAssetList(object asset)
		{
			// Adds any object without checking it; AddAsset later casts each entry to
			// IAssetObject, so the object must implement that interface.
			m_assetList.Add(asset);
		}

		public void NoUpdateDB()//Iris1137
		{
			// Nothing turns this back off on the same instance.
			m_noUpdateDB = true;
		}

		//Iris1156 重複を許可するかどうかのフラグを用意する　Viewerでは重複名を利用できるように
		public bool CheckDuplicateAssetName
		{
			set
			{
				// Write-only; takes effect on the next AddAsset call.
				m_checkDuplicateAssetName = value;
			}
		}

        // Iris1231 一時ファイル作成時など、アセットリストへ登録したくない場合に
        public bool RegistStillImage
        {
            set
            {
                // Write-only; NewStillImage reads it on each call, and GetNewStillImage ignores
                // it.
                m_registStillImage = value;
            }
        }
	}
}
