/*
 * Sends formatted log messages to a set of rich-text log panes and, when enabled, to one log file.
 * The constructor creates the pane list and the two fonts. InitializeEditors then stores the app
 * center and creates the panes through AddLog. OutPut and OutPutByKey find a pane by using the
 * numeric value of LogWindowType as a list index. All state is static, so every instance and both
 * output methods share one list, one pair of fonts and one file setting. SetLogSave turns file
 * output on or off, and LogSave writes a header once per chosen file, then appends one timestamped
 * line for each message.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;

using QuareTor.UI.Common;

using QuareTor.Environment;
using QuareTor.Resource;


namespace QuareTor.UI.Log
{
	/// <summary>
	/// ログ表示クラス
	/// </summary>
	public class LogCtrl : IUIControl
	{
        #region メンバ変数

        // UI制御クラス
        private static IAppCenter m_appCenter;

        // ログウィンドウ保持クラス
        private static ArrayList m_logWindowList;

        // ログ編集部フォント
        private static Font m_logTypesFont;

        // ログ出力部フォント
        private static Font m_logOutputFont;

        // ログファイル出力先定義と識別用パス名+ファイル名
        private static string m_saveFilePath     = null;
        /// <summary>
        /// Used only for the file header, where LogSave writes the project's name, folder, creation
        /// time and last access time.
        /// </summary>
        private static string m_projectFilePath  = null;
        /// <summary>
        /// Stays false until the header has been written to the current save file. SetLogSave
        /// clears it so a newly chosen file gets a fresh header, and the first write opens the file
        /// with FileMode.Create.
        /// </summary>
        private static bool   m_IsLogHeaderInfo  = false;

        #endregion

        #region 公開メソッド
        /// <summary>
		/// ログ表示クラスのインスタンスを生成します。
		/// </summary>
		public LogCtrl()
		{
            // ログ保持クラス生成
            m_logWindowList = new ArrayList();
            // The bold font is applied to the type prefix and the regular one to the message text,
            // for every pane.
            m_logTypesFont = new Font("Arial", 9, FontStyle.Bold);
            m_logOutputFont = new Font("Arial", 9, FontStyle.Regular);
        }

        /// <summary>
        /// 初期化パラメータをセットします
        /// この関数を呼び出さずにInitializeEditorsをよびだすと、
        /// 既定のパラメータで初期化されます。
        /// </summary>
        /// <param name="paramArray"></param>
        public void SetInitializeParameter(ArrayList paramArray)
        {
        }
        
        /// <summary>
		/// 各エディタを初期化し、IDEに登録します。
		/// </summary>
        /// <param name="appCenter"></param>
        public void InitializeEditors(IAppCenter appCenter)
        {
            // SBREから情報取得
            m_appCenter = appCenter;

            // リソース中の「ログウィンドウ名_1，2，3」の取得
			EditorResource res = new EditorResource(AppEnv.ResourceFolderPath);
            // These calls fill indices 0, 1 and 2, as LogWindowType maps Result, External and
            // Simulate.
            AddLog(res.GetEditorName("UI.Log.Window1.Name"));
            AddLog(res.GetEditorName("UI.Log.Window2.Name"));
            AddLog(res.GetEditorName("UI.Log.Window3.Name"));
        }

        /// <summary>
		/// Output関数の文字列出力のみパターン
		/// ログ文字列を処理する
		/// </summary>
		/// <param name="window">ログウィンドウ識別キー＞</param>
        /// <param name="type">ログ文字列種別</param>
        /// <param name="format">フォーマット</param>
        /// <param name="logData">ログデータ</param>
        public static void OutPut( LogWindowType window, LogType type, string format, params object[] logData )
        {
            // ログウィンドウリストが未生成
            if( null == m_logWindowList ) {
                string logtypesName;
                switch( type ) {
                    case LogType.Normal:    logtypesName = "SBRE "; break;
                    case LogType.Info:      logtypesName = "SBRE Info : "; break;
                    case LogType.Warning:   logtypesName = "SBRE Warning : "; break;
                    case LogType.Error:     logtypesName = "SBRE Error : "; break;
                    default:                return;
                }
                logtypesName += String.Format( format, logData );
                return;
            }else {
                // The enum value is used directly as a list index, so a window the list does not
                // cover is dropped without any message. For example, Simulate is 2, so it is
                // dropped when Count is 2.
                int win = (int)window;
                // ログウィンドウ・リストのインデックス範囲外
                if( ( m_logWindowList.Count <= win) || ( 0 > win ) ){
                    return;
                }

                // 該当のログウィンドウインスタンス取得
                LogWindow logWindow = (LogWindow)m_logWindowList[win];

                // 該当ログウィンドウがDispose状態であれば処理しない
                lock( logWindow ) {

                    // Both output methods lock the pane object, so calls for the same pane run one
                    // at a time, and a disposed pane is never written to.
                    if( logWindow.IsDisposed ) {
                        return;
                    }

                    // ログ出力文字列取得
                    string logtypesName;
                    // Picks the prefix text and its colour. An undefined enum value returns here,
                    // before anything reaches the file or the pane.
                    switch( type ) {
                        case LogType.Normal : {
                            logWindow.SelectionColor = Color.Blue;
                            logtypesName = "";
                        } break;
                        case LogType.Info : {
                            logWindow.SelectionColor = Color.Blue;
                            logtypesName = "Info : ";
                        } break;
                        case LogType.Warning : {
                            logWindow.SelectionColor = Color.Orange;
                            logtypesName = "Warning : ";
                        } break;
                        case LogType.Error : {
                            logWindow.SelectionColor = Color.Red;
                            logtypesName = "Error : ";
                        } break;
                        default : {
                            return;
                        }
                    }

                    // ログファイル出力処理
                    if( null != m_saveFilePath ) {
                        // The file is written before the pane. If the save fails the message is
                        // still shown on screen.
                        LogSave( logWindow.Name, logtypesName, String.Format( format, logData ) );
                    }

                    // Asks the app center to activate the pane before any text is appended.
                    m_appCenter.ActivateContent(logWindow);    // アクティブ化

                    // Order matters here. Each LogWindow setter moves the caret to the end before
                    // it applies, so the colour from the switch and the bold font affect only the
                    // prefix appended next.
                    logWindow.SelectionFont = m_logTypesFont;
                    logWindow.AppendText(logtypesName);

                    // The message text then goes back to the system text colour and the regular
                    // font. An Error line, for example, shows a red bold "Error : " followed by
                    // plain text.
                    logWindow.SelectionColor = SystemColors.WindowText;
                    logWindow.SelectionFont = m_logOutputFont;
                    // The trailing newline puts the next message on its own line. If format has
                    // placeholders that logData cannot fill, String.Format throws FormatException.
                    logWindow.AppendText(String.Format( format, logData ) + "\n");
                }
            }
        }

        /// <summary>
		/// Output関数のエラーメッセージ出力のみパターン
		/// ログ文字列を処理する
		/// </summary>
		/// <param name="window">ログウィンドウ識別キー＞</param>
        /// <param name="type">ログ文字列種別</param>
        /// <param name="eroorKey">エラーキー</param>
        /// <param name="logData">ログデータ</param>
        public static void OutPutByKey( LogWindowType window, LogType type, string errorKey, params object[] logData )
        {
            // ログウィンドウリストが未生成
            if( null == m_logWindowList ) {
                string logTypeName;
                switch( type ) {
                    case LogType.Normal:  logTypeName = "SBRE "; break;
                    case LogType.Info:    logTypeName = "SBRE Info : "; break;
                    case LogType.Warning: logTypeName = "SBRE Warning : "; break;
                    case LogType.Error:   logTypeName = "SBRE Error : ";  break;
                    default:              return;
                }
                logTypeName += String.Format( errorKey, logData );
                return;
            } else {
                int win = (int)window;
            
                // ログウィンドウ・リストのインデックス範囲外
                if( ( m_logWindowList.Count <= win) || ( 0 > win ) ){
                    return;
                }

                // 該当のログウィンドウインスタンス取得
                LogWindow logWindow = (LogWindow)m_logWindowList[win];

                // 該当ログウィンドウがDispose状態であれば処理しない
                lock( logWindow ) {

                    if( logWindow.IsDisposed ) {
                        return;
                    }

                    // ログ出力文字列取得
                    string logTypeName;
                    // Uses the same prefixes and colours as OutPut.
                    switch( type ) {
                        case LogType.Normal: {
                            logWindow.SelectionColor = Color.Blue;
                            logTypeName = "";
                        } break;
                    
                        case LogType.Info: {
                            logWindow.SelectionColor = Color.Blue;
                            logTypeName = "Info : ";
                        } break;
                    
                        case LogType.Warning: {
                            logWindow.SelectionColor = Color.Orange;
                            logTypeName = "Warning : ";
                        } break;
                    
                        case LogType.Error: {
                            logWindow.SelectionColor = Color.Red;
                            logTypeName = "Error : ";
                        } break;
                    
                        default: {
                            return;
                        }
                    }

                    // エラー定義からメッセージ文字列取得
                    string errorMessage = MessageResourceAccessor.GetMessage( errorKey );
                    // The key is resolved to a message text first, and that text, not the key, is
                    // formatted with logData. An unknown key logs nothing, although the prefix
                    // colour has already been set on the pane.
                    if( null == errorMessage ) {
                        return;
                    }

                    // ログファイル出力処理
                    if( null != m_saveFilePath ) {
                        // As in OutPut, the file line is written before the pane is updated.
                        LogSave( logWindow.Name, logTypeName, String.Format( errorMessage, logData ) );
                    }

                    // ログ結果ウィンドウ表示処理
                    m_appCenter.ActivateContent(logWindow);    // アクティブ化
            
                    logWindow.SelectionFont = m_logTypesFont;
                    logWindow.AppendText( logTypeName );

                    logWindow.SelectionColor = SystemColors.WindowText;
                    logWindow.SelectionFont = m_logOutputFont;
                    logWindow.AppendText( String.Format( errorMessage, logData ) + "\n" );
                }
            }
        }

        /// <summary>
        /// 指定された名称、IDのログウィンドウを追加します。
        /// </summary>
        /// <param name="logName">ログウィンドウ名称</param>
        /// <returns>ログウィンドウキー</returns>
        public LogWindowID AddLog( string logName )
        {
            // ログウィンドウ名チェック
            if( null == logName ) {
                // A null name creates no pane and returns null instead of a key.
                return null;
            }

            // ログウィンドウキー生成
            LogWindowID key;

            // 既存の同学名ログウィンドウチェック
            int sameIdx = IsSameName( logName );
            // Names are unique. A repeated name returns a key for the existing pane and adds
            // nothing. So if two resource names in InitializeEditors were equal, only two panes
            // would exist and Simulate (2) would fall outside the list.
            if( 0 <= sameIdx ) {
                key = new LogWindowID( logName, sameIdx );
                return key;
            }

            // 生成するログウィンドウのIDを決定する。
            int nextID = m_logWindowList.Count;

            // ログウィンドウ領域生成
            LogWindow logWindow = new LogWindow();
            logWindow.Text  = logName;
            logWindow.Name  = logName;

            // The new pane's ID is the list count taken before Add; with two panes, the third gets
            // ID 2. The pane is then registered with the app center under its name.
            m_logWindowList.Add( logWindow );
            m_appCenter.AddContent( logWindow, logName );

            key = new LogWindowID( logName, nextID );
            return key;
        }

        /// <summary>
        /// A null or empty save path turns file logging off and returns true. Otherwise the project
        /// file and the save file's folder must both exist; if not, it returns false and the
        /// earlier settings stay. On success the paths are stored and the header flag cleared, so
        /// the next message recreates the file.
        /// </summary>
        public bool SetLogSave( string projectFilePath ,string logSaveFilePath )
        {
            if( null == logSaveFilePath || "" == logSaveFilePath ){
                m_saveFilePath     = null;
                m_projectFilePath  = null;
                return true;
            }
            if( null == projectFilePath || false == File.Exists( projectFilePath ) ){
                return false;
            }

            // 出力先ディレクトリの有無を確認
            if( false == Directory.Exists( Path.GetDirectoryName( logSaveFilePath ) ) ){
                return false;
            }

            m_projectFilePath  = projectFilePath;
            m_saveFilePath     = logSaveFilePath;
            m_IsLogHeaderInfo  = false;
            return true;
        }

        /// <summary>
        /// 全ログウィンドウの表示内容をクリアします。
        /// </summary>
        public void LogAllClear()
        {
            // Only the on-screen text is cleared; lines already in the log file remain.
            foreach( LogWindow logWindow in m_logWindowList ) {
                logWindow.Clear();
            }
        }

        #endregion

        #region private メソッド 

        /// <summary>
        /// 指定された名称が登録済みか確認します。
        /// </summary>
        /// <param name="name">ログウィンドウ名称</param>
        /// <returns>一致するログウィンドウログID、見つからなかった場合は-1、既存なしは-2 </returns>
        private int IsSameName( string name ){
            // Only a null name gives -2. AddLog checks for null first, so its calls get an index
            // or -1.
            if( null == name ){
                return -2;
            }

            for( int idx = 0; idx<m_logWindowList.Count; idx++ ){
                LogWindow logWindow = (LogWindow)m_logWindowList[idx];

                // The match is an exact, case-sensitive comparison with the Name that AddLog set.
                if( logWindow.Name == name ){
                    return idx;
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定された文字列をログファイルに格納する
        /// </summary>
        /// <param name="logWindowName">ログウィンドウ名称</param>
        /// <param name="logTypeName">ログ文字列種別</param>
        /// <param name="logOutPutData">ログ文字列</param>
        /// <returns>TRUE成功　FALSE失敗</returns>
        private static bool LogSave( string logWindowName, string logTypeName, string logOutPutData )
        {
            // ログファイル作成部 //
            if( false == m_IsLogHeaderInfo ) {
                // FileMode.Create truncates any existing file at the path, so the header starts a
                // new log each time SetLogSave has been called successfully.
                try{ 
                    // ログファイル初回オーブンか　
                    using( FileStream str = new FileStream( m_saveFilePath,FileMode.Create ) ){
                        using( StreamWriter stw = new StreamWriter( str ) ) {

                            try{

                                // ファイル情報取得・出力処理
                                stw.WriteLine("[ProjectName]      : {0}",Path.GetFileNameWithoutExtension( m_projectFilePath ) );
                                stw.WriteLine("[Directory Path]   : {0}",Path.GetDirectoryName( m_projectFilePath ) );
                                // These times are read from the project file, not from the log
                                // file, and use a year/month/day, 24-hour layout.
                                stw.WriteLine("[Creat Date]       : {0}",File.GetCreationTime( m_projectFilePath ).ToString("yyyy/MM/dd HH:mm:ss") );
                                stw.WriteLine("[Last Access Date] : {0}",File.GetLastAccessTime( m_projectFilePath ).ToString("yyyy/MM/dd HH:mm:ss") );
                                stw.WriteLine("");
                            } catch {
                                return false;
                            }
                        }
                    }
                } catch {
                    // After a failure the header flag stays false, so the next message tries to
                    // create the file again.
                    return false;
                }
                m_IsLogHeaderInfo = true;
            }


            // ログ情報出力部分・各行ごとにストリームを生成・破棄を繰り返す
            try {
                // Each line opens the file in Append mode and closes it again, so a line is on
                // disk once this call returns.
                using( FileStream str = new FileStream( m_saveFilePath , FileMode.Append ) ) {
                    using( StreamWriter stw = new StreamWriter( str ) ) {
                        try {
                            // A line reads "[now] [window name]prefix message", with no space
                            // before the prefix. A Normal message has an empty prefix, so its text
                            // follows the window name directly.
                            stw.WriteLine( "[{0}] [{1}]{2}" , DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") ,
                                                              logWindowName ,
                                                              logTypeName + logOutPutData );
                        }catch {
                            return false;
                        }
                    }
                }
            } catch {
                // Any I/O error is turned into false; OutPut still shows the on-screen line.
                return false;
            }
            return true;
        }

        #endregion
    }
}
