namespace QuareTor.Resource
{
    using System.Drawing;

    /// <summary>
    /// アイコンリソースクラス
    /// </summary>
    public class IconResource : ResourceAccesser
    {
        #region Inner Class/Struct Define
        
        /// <summary>
        /// アイコンのリソースサイズを表す列挙体
        /// </summary>
        public enum IconSize 
        {
            /// <summary>16ピクセルサイズ </summary>
            Iconsize16 = 16,
            /// <summary>32ピクセルサイズ </summary>
            Iconsize32 = 32,
            /// <summary>48ピクセルサイズ </summary>
            Iconsize48 = 48
        }
        #endregion

        #region 定数

        /// <summary>
        /// アイコンリソースファイルのファイル名
        /// </summary>
        private const string m_iconResFileName              = "icon.resources";

        /// <summary>
        /// Appended after the size digits, so a disabled 16-pixel folder icon is keyed
        /// "FolderIcon16-Gray".
        /// </summary>
        private const string m_grayIconKeyPart              = "-Gray";
        
        //
        // 以降 アイコンに対するキー
        //

        /// <summary>
        /// オーサーアプリケーションアイコン
        /// </summary>
        public const string IconKey_AuthAppExeIcon          = "AuthAppExeIcon";

        /// <summary>
        /// 多重化リモートアプリケーションアイコン
        /// </summary>
        public const string IconKey_MuxRemoteExeIcon          = "MuxRemoteExeIcon";
        /// <summary>
        /// ダウンローダーリモートアプリケーションアイコン
        /// </summary>
        public const string IconKey_DownLoaderRemoteExeIcon   = "DownLoaderRemoteExeIcon";
        /// <summary>
        /// MUIファイルをBD用に作成する、ツールのアイコン
        /// </summary>
        public const string IconKey_MuiGeneratorExeIcon     = "MuiGeneratorExeIcon";

        /// <summary>
        /// ディレクトリツリーコントロールのルートノードに使用されるフォルダアイコン
        /// </summary>
        public const string IconKey_DataTreeRootIcon        = "DataTreeRootIcon";
        /// <summary>
        /// ストリームディレクトリツリーコントロールのルートノードに使用されるフォルダアイコン
        /// </summary>
        public const string IconKey_StreamTreeRootIcon      = "StreamTreeRootIcon";
        /// <summary>
        /// シナリオディレクトリツリーコントロールのルートノードに使用されるフォルダアイコン
        /// </summary>
        public const string IconKey_ScenarioTreeRootIcon    = "ScenarioTreeRootIcon";

        /// <summary>
        /// フォルダアイコン
        /// </summary>
        public const string IconKey_FolderIcon              = "FolderIcon";

        /// <summary>
        /// ビデオアイコン
        /// </summary>
        public const string IconKey_VideoIcon               = "VideoIcon";

        /// <summary>
        /// オーディオアイコン
        /// </summary>
        public const string IconKey_AudioIcon               = "AudioIcon";

        /// <summary>
        /// インタラクティブグラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_IGIcon                  = "InteractiveGraphicsIcon";

        /// <summary>
        /// プレゼンテーショングラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_PGIcon                  = "PresentionGraphicsIcon";

        /// <summary>
        /// テキストサブタイトルファイルアイコン
        /// </summary>
        public const string IconKey_TextSTIcon              = "TextSTIcon";

        /// <summary>
        /// イメージファイルアイコン
        /// </summary>
        public const string IconKey_StillImageIcon          = "StillImageIcon";

        /// <summary>
        /// サウンドファイルアイコン
        /// </summary>
        public const string IconKey_SoundIcon               = "SoundIcon";

        /// <summary>
        /// フォントファイルアイコン
        /// </summary>
        public const string IconKey_FontIcon                = "FontIcon";

        /// <summary>
        /// 仮想ビデオファイルアイコン
        /// </summary>
        public const string IconKey_VirtualVideoIcon        = "VirtualVideoIcon";

        /// <summary>
        /// 仮想オーディオファイルアイコン
        /// </summary>
        public const string IconKey_VirtualAudioIcon        = "VirtualAudioIcon";

        /// <summary>
        /// 仮想インタラクティブグラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_VirtaulIGIcon           = "VirtaulInteractiveGraphicsIcon";

        /// <summary>
        /// 仮想プレゼンテーショングラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_VirtaulPGIcon           = "VirtaulPresentionGraphicsIcon";

        /// <summary>
        /// 仮想テキストサブタイトルファイルアイコン
        /// </summary>
        public const string IconKey_VirtualTextSTIcon       = "VirtualTextSTIcon";

        /// <summary>
        /// 仮想イメージファイルアイコン
        /// </summary>
        public const string IconKey_VirtualStillImageIcon   = "VirtualStillImageIcon";

        /// <summary>
        /// 仮想サウンドファイルアイコン
        /// </summary>
        public const string IconKey_VirtualSoundIcon        = "VirtualSoundIcon";

        /// <summary>
        /// 仮想フォントファイルアイコン
        /// </summary>
        public const string IconKey_VirtualFontIcon         = "VirtualFontIcon";

        /// <summary>
        /// ファーストプレイバックアイコン
        /// </summary>
        public const string IconKey_FirstPlayBackIcon       = "FirstPlayBackIcon";

        /// <summary>
        /// トップメニューアイコン
        /// </summary>
        public const string IconKey_TopMenuIcon             = "TopMenuIcon";

        /// <summary>
        /// タイトルアイコン
        /// </summary>
        public const string IconKey_TitleIcon               = "TitleIcon";

        /// <summary>
        /// ムービーオブジェクトアイコン
        /// </summary>
        public const string IconKey_MovieObjectIcon         = "MovieObjectIcon";

        /// <summary>
        /// プレイリストアイコン
        /// </summary>
        public const string IconKey_PlayListIcon            = "PlayListIcon";

        /// <summary>
        /// プレイアイテムアイコン
        /// </summary>
        public const string IconKey_PlayItemIcon            = "PlayItemIcon";

        /// <summary>
        /// プレイリストマークアイコン
        /// </summary>
        public const string IconKey_PlayListMarkIcon        = "PlayListMarkIcon";

        /// <summary>
        /// サブプレイアイテムアイコン
        /// </summary>
        public const string IconKey_SubPlayItemIcon         = "SubPlayItemIcon";

        /// <summary>
        /// エポックアイコン
        /// </summary>
        public const string IconKey_EpochIcon               = "EpochIcon";

        /// <summary>
        /// ボタンアイコン
        /// </summary>
        public const string IconKey_ButtonIcon              = "ButtonIcon";

        /// <summary>
        /// パレットアイコン
        /// </summary>
        public const string IconKey_PaletteIcon             = "PaletteIcon";

        /// <summary>
        /// ページアイコン
        /// </summary>
        public const string IconKey_PageIcon                = "PageIcon";

        /// <summary>
        /// ユーザーオペレーションマスクアイコン
        /// </summary>
        public const string IconKey_UoMaskIcon              = "UoMaskIcon";

        /// <summary>
        /// エフェクトアイコン
        /// </summary>
        public const string IconKey_EffectIcon              = "EffectIcon";

        /// <summary>
        /// ガループアイコン
        /// </summary>
        public const string IconKey_BoGIcon                 = "BoGIcon";

        /// <summary>
        /// ナビゲーションコマンドアイコン
        /// </summary>
        public const string IconKey_NaviCmdIcon             = "NaviCmdIcon";

        /// <summary>
        /// ディスクレイアウトアイコン
        /// </summary>
        public const string IconKey_DiscLayoutIcon          = "DiscLayoutIcon";

        /// <summary>
        /// 多重化アイコン
        /// </summary>
        public const string IconKey_MuxIcon                 = "MuxIcon";

        /// <summary>
        /// ダウンロードアイコン
        /// </summary>
        public const string IconKey_DownloaderIcon          = "DownloaderIcon";

        /// <summary>
        /// インポートアイコン
        /// </summary>
        public const string IconKey_ImportIcon              = "ImportIcon";

        /// <summary>
        /// エクスポートアイコン
        /// </summary>
        public const string IconKey_ExportIcon              = "ExportIcon";

        /// <summary>
        /// ビデオプレーン表示アイコン
        /// </summary>
        public const string IconKey_ShowVideoPlaneIcon      = "ShowVideoPlaneIcon";

        /// <summary>
        /// セーフティエリア表示アイコン
        /// </summary>
        public const string IconKey_ShowSafetyAreaIcon      = "ShowSafetyAreaIcon";

        /// <summary>
        /// 背景色設定アイコン
        /// </summary>
        public const string IconKey_SetBackGroundColorIcon  = "SetBackGroundColorIcon";

        /// <summary>
        /// トラックマークアイコン
        /// </summary>
        public const string IconKey_TrackMarkIcon           = "TrackMarkIcon";

        /// <summary>
        /// メイントラック線アイコン
        /// </summary>
        public const string IconKey_MainTrackLineIcon       = "MainTrackLineIcon";

        /// <summary>
        /// アングルトラック線アイコン
        /// </summary>
        public const string IconKey_AngleTrackLineIcon      = "AngleTrackLineIcon";

        /// <summary>
        /// チャプタ線アイコン
        /// </summary>
        public const string IconKey_ChapterLineIcon         = "ChapterLineIcon";

        /// <summary>
        /// トラック表示アイコン
        /// </summary>
        public const string IconKey_TrackShowIcon           = "TrackShowIcon";

        /// <summary>
        /// 新規プレイアイテムアイコン
        /// </summary>
        public const string IconKey_NewPlayItemIcon         = "NewPlayItemIcon";

        /// <summary>
        /// 新規サブパスアイコン
        /// </summary>
        public const string IconKey_NewSubPathIcon          = "NewSubPathIcon";

        /// <summary>
        /// 新規トラックアイコン
        /// </summary>
        public const string IconKey_NewTrackIcon            = "NewTrackIcon";

        
        /// <summary>
        /// プレイアイテム表示切替アイコン
        /// </summary>
        public const string IconKey_ShowHidePlayItemIcon    = "ShowHidePlayItemIcon";

        /// <summary>
        /// サブパス表示切替アイコン
        /// </summary>
        public const string IconKey_ShowHideSubPathIcon     = "ShowHideSubPathIcon";

        /// <summary>
        /// チャプタ表示切替アイコン
        /// </summary>
        public const string IconKey_ShowHideChapterIcon     = "ShowHideChapterIcon";

        /// <summary>
        /// デフォルトレイアウトアイコン
        /// </summary>
        public const string IconKey_DefaultLayoutIcon       = "DefaultLayoutIcon";

        /// <summary>
        /// 接続線アイコン
        /// </summary>
        public const string IconKey_ConnnectLineIcon        = "ConnnectLineIcon";

        /// <summary>
        /// 接続線表示切替アイコン
        /// </summary>
        public const string IconKey_ShowHideConnectLineIcon = "ShowHideConnectLineIcon";

        /// <summary>
        /// 編集対象接続線のみ表示 切替アイコン 
        /// </summary>
        public const string IconKey_SelectIcon              = "SelectIcon";

        /// <summary>
        /// 接続線強調アイコン
        /// </summary>
        public const string IconKey_EmphasisConnectLineIcon = "EmphasisConnectLineIcon";

        /// <summary>
        /// 拡大アイコン
        /// </summary>
        public const string IconKey_ZoomInIcon              = "ZoomInIcon";
        
        /// <summary>
        /// 縮小アイコン
        /// </summary>
        public const string IconKey_ZoomOutIcon             = "ZoomOutIcon";

        /// <summary>
        /// 新規タイトルアイコン
        /// </summary>
        public const string IconKey_NewTitleIcon            = "NewTitleIcon";

        /// <summary>
        /// 新規ムービーオブジェクトアイコン
        /// </summary>
        public const string IconKey_NewMovieObjectIcon      = "NewMovieObjectIcon";

        /// <summary>
        /// 動画レイアウトツリールートのアイコン 
        /// </summary>
        public const string IconKey_LayoutTreeRootIcon      = "LayoutTreeRootIcon";

        /// <summary>
        /// BD規格フォルダアイコン
        /// </summary>
        public const string IconKey_BdSpecFolderIcon        = "BdSpecFolderIcon";

        /// <summary>
        /// BD規格ファイルアイコン 
        /// </summary>
        public const string IconKey_BdSpecFileIcon          = "BdSpecFileIcon";

        /// <summary>
        /// USERフォルダアイコン
        /// </summary>
        public const string IconKey_UserFolderIcon          = "UserFolderIcon";

        /// <summary>
        /// USERファイルアイコン 
        /// </summary>
        public const string IconKey_UserFileIcon            = "UserFileIcon";

        /// <summary>
        /// PointSequenceのアイコン
        /// </summary>
        public const string IconKey_ObjectsIcon             = "ObjectsIcon";

        /// <summary>
        /// PointSequence内のさらに親のアイコン
        /// </summary>
        public const string IconKey_ObjectIcon              = "ObjectIcon";

        /// <summary>
        /// リドゥ アイコン
        /// </summary>
        public const string IconKey_RedoIcon                = "RedoIcon";

        /// <summary>
        /// アンドゥ アイコン
        /// </summary>
        public const string IconKey_UndoIcon                = "UndoIcon";

        /// <summary>
        /// ClipTreeのRootノードアイコン
        /// </summary>
        public const string IconKey_ClipTreeRootIcon        = "ClipTreeRootIcon";
        
        /// <summary>
        /// Clipのアイコン
        /// </summary>
        public const string IconKey_ClipIcon                = "ClipIcon";

        /// <summary>
        /// コピーのアイコン
        /// </summary>
        public const string IconKey_CopyIcon                = "CopyIcon";
        
        /// <summary>
        /// 貼り付けのアイコン
        /// </summary>
        public const string IconKey_PasteIcon               = "PasteIcon";

        /// <summary>
        /// 切り取りのアイコン
        /// </summary>
        public const string IconKey_CutIcon                 = "CutIcon";

        /// <summary>
        /// 表示できませんのアイコン   
        /// </summary>
        public const string IconKey_NoImageIcon             = "NoImageIcon";

        /// <summary>
        /// シミュレータ
        /// </summary>
        public const string IconKey_SimulatorIcon           = "SimulatorIcon";

        /// <summary>
        /// DISPLAY SETのアイコン
        /// </summary>
        public const string IconKey_DisplaySetIcon          = "DisplaySetIcon";

        /// <summary>
        /// WINDOWのアイコン
        /// </summary>
        public const string IconKey_WindowIcon              = "WindowIcon";

        /// <summary>
        /// COMPOSITION OBJECTのアイコン
        /// </summary>
        public const string IconKey_CompositionObjectIcon   = "CompositionObjectIcon";

        /// <summary>
        /// IN EFFECTのアイコン
        /// </summary>
        public const string IconKey_InEffectIcon            = "InEffectIcon";

        /// <summary>
        /// OUT EFFECTのアイコン
        /// </summary>
        public const string IconKey_OutEffectIcon           = "OutEffectIcon";
        /// <summary>
        /// DIALOG STYLEのアイコン
        /// </summary>
        public const string IconKey_DialogStyleIcon         = "DialogStyleIcon";

        /// <summary>
        /// REGION STYLEのアイコン
        /// </summary>
        public const string IconKey_RegionStyleIcon         = "RegionStyleIcon";

        /// <summary>
        /// USERCONTROL STYLEのアイコン
        /// </summary>
        public const string IconKey_UserControlStyleIcon    = "UserControlStyleIcon";

        /// <summary>
        /// DIALOG PRESENTATIONのアイコン
        /// </summary>
        public const string IconKey_DialogPresentationIcon  = "DialogPresentationIcon";

        /// <summary>
        /// DIALOG REGION OBJECTのアイコン
        /// </summary>
        public const string IconKey_DialogRegionIcon        = "DialogRegionIcon";

        /// <summary>
        /// REGION SUBTITLE OBJECTのアイコン
        /// </summary>
        public const string IconKey_RegionSubTitleIcon      = "RegionSubTitleIcon";

        /// <summary>
        /// SUB PATHのアイコン
        /// </summary>
        public const string IconKey_SubPathIcon             = "SubPathIcon";

        /// <summary>
        /// BD-J TITLEのアイコン
        /// </summary>
        public const string IconKey_BdjTitleIcon            = "BdjTitleIcon";

        /// <summary>
        /// BD-J OBJECTのアイコン
        /// </summary>
        public const string IconKey_BdjoIcon                = "BdjoIcon";

        /// <summary>
        /// 仮想BD-J OBJECTのアイコン
        /// </summary>
        public const string IconKey_VirtualBdjoIcon         = "VirtualBdjoIcon";

        /// <summary>
        /// BD-J APPLICATIONのアイコン
        /// </summary>
        public const string IconKey_BdjApplicationIcon      = "BdjApplicationIcon";

        /// <summary>
        /// BD-J APPLICATION NAMEのアイコン
        /// </summary>
        public const string IconKey_BdjApplicationNameIcon  = "BdjApplicationNameIcon";

        /// <summary>
        /// BD-J APPLICATION PROFILESのアイコン
        /// </summary>
        public const string IconKey_BdjApplicationProfileIcon = "BdjApplicationProfileIcon";

        /// <summary>
        /// JARのアイコン
        /// </summary>
        public const string IconKey_JarIcon                 = "JarIcon";

        /// <summary>
        /// 未引用のJARのアイコン
        /// </summary>
        public const string IconKey_VirtualJarIcon          = "VirtualJarIcon";

        /// <summary>
        /// 副音声のアイコン
        /// </summary>
        public const string IconKey_SecondaryAudioIcon      = "SecondaryAudioIcon";

        /// <summary>
        /// 未参照の副音声のアイコン
        /// </summary>
        public const string IconKey_VirtualSecondaryAudioIcon = "VirtualSecondaryAudioIcon";

        /// <summary>
        /// 新規BD-Jタイトルアイコン
        /// </summary>
        public const string IconKey_NewBdjTitleIcon         = "NewBdjTitleIcon";

        /// <summary>
        /// 新規BD-Jオブジェクトアイコン
        /// </summary>
        public const string IconKey_NewBdjoIcon             = "NewBdjoIcon";

        /// <summary>
        /// 新規JarDiscアイコン
        /// </summary>
        public const string IconKey_NewJarIcon              = "NewJarIcon";

        /// <summary>
        /// 新規プロジェクト
        /// </summary>
        public const string IconKey_NewProjectIcon          = "NewProjectIcon";

        /// <summary>
        /// プロジェクトを開く
        /// </summary>
        public const string IconKey_OpenProjectIcon         = "OpenProjectIcon";

        /// <summary>
        /// プロジェクトを上書き保存
        /// </summary>
        public const string IconKey_SaveProjectIcon         = "SaveProjectIcon";

        /// <summary>
        /// 字幕整形ツールを起動
        /// </summary>
        public const string IconKey_STArrangerIcon          = "STArrangerIcon";

        /// <summary>
        /// 字幕整形ツール ファイルを出力
        /// </summary>
        public const string IconKey_STArrangerCommitIcon    = "STArrangerCommitIcon";

        /// <summary>
        /// 字幕整形ツール オフセット
        /// </summary>
        public const string IconKey_STArrangerOffsetIcon    = "STArrangerOffsetIcon";

        /// <summary>
        /// 検証を行いエラー・警告結果を一覧表示
        /// </summary>
        public const string IconKey_ValidateAllIcon          = "ValidateAllIcon";

        /// <summary>
        /// 検証した結果をクリア
        /// </summary>
        public const string IconKey_ClearAllErrorIcon        = "ClearAllErrorIcon";

        /// <summary>
        /// サーバ状態:通常
        /// </summary>
        public const string IconKey_ServerStatusNormalIcon  = "ServerStatusNormalIcon";

        /// <summary>
        /// サーバ状態:ビジー
        /// </summary>
        public const string IconKey_ServerStatusBusyIcon    = "ServerStatusBusyIcon";

        /// <summary>
        /// サーバ状態:停止
        /// </summary>
        public const string IconKey_ServerStatusStoppedIcon = "ServerStatusStoppedIcon";

        /// <summary>
        /// サーバ状態:不明
        /// </summary>
        public const string IconKey_ServerStatusUnknownIcon = "ServerStatusUnknownIcon";

        /// <summary>
        /// 新規再生リストアイコン
        /// </summary>
        public const string IconKey_NewPlayListIcon         = "NewPlayListIcon";
        
        /// <summary>
        /// 新規サブプレイアイテムアイコン
        /// </summary>
        public const string IconKey_NewSubPlayItemIcon      = "NewSubPlayItemIcon";

        /// <summary>
        /// 新規クリップアイコン
        /// </summary>
        public const string IconKey_NewClipIcon             = "NewClipIcon";

        /// <summary>
        /// トリミングアイコン
        /// </summary>
        public const string IconKey_TorimingIcon            = "TorimingIcon";

        /// <summary>
        /// データビューアイコン 
        /// </summary>
        public const string IconKey_DataViewIcon            = "DataViewIcon";

        /// <summary>
        /// シナリオ作成メニューアイコン
        /// </summary>
        public const string IconKey_ScenarioCreateObjDialogIcon = "ScenarioCreateObjDialogIcon";

        /// <summary>
        /// バインディングアイコン
        /// </summary>
        public const string IconKey_BindingIcon             = "BindingIcon";

        /// <summary>
        /// 編集前画像アイコン
        /// </summary>
        public const string IconKey_EditBeforeGraphicIcon   = "EditBeforeGraphicIcon";

        /// <summary>
        /// 編集後画像アイコン
        /// </summary>
        public const string IconKey_EditNextGraphicIcon     = "EditNextGraphicIcon";

        /// <summary>
        /// ボタン推移アイコン
        /// </summary>
        public const string IconKey_ViewButtonTransitionIcon = "ViewButtonTransitionIcon";

        /// <summary>
        /// 新規フォルダアイコン
        /// </summary>
        public const string IconKey_NewFolderIcon           = "NewFolderIcon";

        /// <summary>
        /// 親フォルダアイコン
        /// </summary>
        public const string IconKey_MoveUpFolderIcon        = "MoveUpFolderIcon";

        /// <summary>
        /// シナリオBDファイル生成アイコン
        /// </summary>
        public const string IconKey_SKBGenerateIcon         = "SKBGenerateIcon";

        /// <summary>
        /// SKBFileのルートアイコン
        /// </summary>
        public const string IconKey_SKBTreeRootIcon         = "SKBTreeRootIcon";
        
        /// <summary>
        /// ウィンドウにフィット
        /// </summary>
        public const string IconKey_FitToWindowIcon         = "FitToWindowIcon";

        /// <summary>
        /// 等倍で見る
        /// </summary>
        public const string IconKey_ShowActualSizeIcon      = "ShowActualSizeIcon";

        /// <summary>
        /// 変更されたビデオアイコン
        /// </summary>
        public const string IconKey_ChangedVideoIcon        = "ChangedVideoIcon";

        /// <summary>
        /// 変更されたオーディオアイコン
        /// </summary>
        public const string IconKey_ChangedAudioIcon        = "ChangedAudioIcon";

        /// <summary>
        /// 変更されたインタラクティブグラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_ChangedIGIcon           = "ChangedInteractiveGraphicsIcon";

        /// <summary>
        /// 変更されたプレゼンテーショングラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_ChangedPGIcon           = "ChangedPresentationGraphicsIcon";

        /// <summary>
        /// 変更されたテキストサブタイトルファイルアイコン
        /// </summary>
        public const string IconKey_ChangedTextSTIcon       = "ChangedTextSTIcon";

        /// <summary>
        /// 変更されたイメージファイルアイコン
        /// </summary>
        public const string IconKey_ChangedStillImageIcon   = "ChangedStillImageIcon";

        /// <summary>
        /// 変更されたサウンドファイルアイコン
        /// </summary>
        public const string IconKey_ChangedSoundIcon        = "ChangedSoundIcon";

        /// <summary>
        /// 変更されたフォントファイルアイコン
        /// </summary>
        public const string IconKey_ChangedFontIcon         = "ChangedFontIcon";

        /// <summary>
        /// 変更されたJarファイルアイコン
        /// </summary>
        public const string IconKey_ChangedJarIcon          = "ChangedJarIcon";

        /// <summary>
        /// 変更されたBdjoファイルアイコン
        /// </summary>
        public const string IconKey_ChangedBdjoIcon         = "ChangedBdjoIcon";

        /// <summary>
        /// 利用不可能なビデオアイコン
        /// </summary>
        public const string IconKey_UnavailableVideoIcon        = "UnavailableVideoIcon";

        /// <summary>
        /// 利用不可能なオーディオアイコン
        /// </summary>
        public const string IconKey_UnavailableAudioIcon        = "UnavailableAudioIcon";

        /// <summary>
        /// 利用不可能なインタラクティブグラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableIGIcon           = "UnavailableInteractiveGraphicsIcon";

        /// <summary>
        /// 利用不可能なプレゼンテーショングラフィクスファイルアイコン
        /// </summary>
        public const string IconKey_UnavailablePGIcon           = "UnavailablePresentationGraphicsIcon";

        /// <summary>
        /// 利用不可能なテキストサブタイトルファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableTextSTIcon       = "UnavailableTextSTIcon";

        /// <summary>
        /// 利用不可能なイメージファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableStillImageIcon   = "UnavailableStillImageIcon";

        /// <summary>
        /// 利用不可能なサウンドファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableSoundIcon        = "UnavailableSoundIcon";

        /// <summary>
        /// 利用不可能なフォントファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableFontIcon         = "UnavailableFontIcon";

        /// <summary>
        /// 利用不可能なJarファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableJarIcon          = "UnavailableJarIcon";

        /// <summary>
        /// 利用不可能なBdjoファイルアイコン
        /// </summary>
        public const string IconKey_UnavailableBdjoIcon         = "UnavailableBdjoIcon";
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="resPath"></param>
        public IconResource(string resPath)
            : base(resPath, m_iconResFileName)
        {
        }
        #endregion

        #region privateメソッド

        /// <summary>
        /// リソースアクセスのキーを作成する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private string CreateKey(string key, IconSize size)
        {
            // Format "D" writes the enum's numeric value, not its name: "FolderIcon" with
            // Iconsize32 gives "FolderIcon32". Resource keys must follow this name-plus-pixel-size
            // pattern.
            return key + size.ToString("D");
        }
        
        /// <summary>
        /// リソースアクセスのキーを作成する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="size"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        private string CreateKey(string key, IconSize size, bool enable)
        {
            // Disabled items use a separate grayed entry that must exist in the resource file for
            // every key and size requested this way.
            if(!enable)
            {
                return key + size.ToString("D") + m_grayIconKeyPart;
            }
            // Enabled keys match the two-argument overload exactly, so both overloads reach the
            // same resource entries.
            return key + size.ToString("D");
        }
        #endregion

        #region publicメソッド

        /// <summary>
        /// アイコン取得
        /// </summary>
        /// <param name="key">eg,IconResource.IconKey,...</param>
        /// <returns></returns>
        public virtual Bitmap GetIcon(string key)
        {
            // Without a size the 16-pixel entry is used. The "as" cast yields null when the key is
            // absent or the entry is not an Icon.
            Icon icon = base.GetObject(CreateKey(key, IconSize.Iconsize16)) as Icon;
            // ToBitmap makes a new Bitmap on each call, so each caller owns the image it receives.
            if (icon != null)
                return icon.ToBitmap();
            // A missing icon is reported as null, not an exception; callers must check before
            // drawing.
            return null;
        }

        /// <summary>
        /// アイコン取得
        /// </summary>
        /// <param name="key">eg,IconResource.IconKey,...</param>
        /// <param name="size"></param>
        /// <returns></returns>
        public virtual Bitmap GetIcon(string key, IconSize size)
        {
            // Same lookup as the one-argument overload, but with the caller's size in the key.
            Icon icon = base.GetObject(CreateKey(key, size)) as Icon;
            if (icon != null)
                return icon.ToBitmap();
            // Null when no icon exists for this key and size; no fallback to another size is
            // tried.
            return null;
        }

        /// <summary>
        /// アイコン取得
        /// </summary>
        /// <param name="key">eg,IconResource.IconKey,...</param>
        /// <param name="size"></param>
        /// <param name="enable"> 通常のアイコンかグレーアウトアイコンかを取得する </param>
        /// <returns>アイコン[Bitmap]</returns>
        public virtual Bitmap GetIcon(string key, IconSize size,bool enable)
        {
            // With enable false this reads the "-Gray" entry; a missing gray entry returns null
            // rather than the normal icon.
            Icon icon = base.GetObject(CreateKey(key, size,enable)) as Icon;
            if (icon != null)
                return icon.ToBitmap();
            return null;
        }
        #endregion
    }
}
