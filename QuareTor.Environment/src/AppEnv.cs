/*
 * Resolves the process-wide folder paths and the UI culture, and holds them as static state. The
 * static constructor builds a process identity. Init must then run once to fix the executable
 * folder and the culture resource folder. After that, the path properties join those folders with
 * fixed subfolder names. Properties built on m_exePath or m_resourcePath can't be used before
 * Init, because Path.Combine throws when a part is null. The two remoting server paths have
 * defaults and can be replaced through their setters.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Globalization;

namespace QuareTor.Environment
{
	/// <summary>
	/// アプリケーションの環境設定を保持します。
	/// </summary>
	public class AppEnv
	{
		static AppEnv()
		{
			Process cProc = Process.GetCurrentProcess();
			// Joins the process name and id with no separator, so a process named X with id 42
			// yields X42, and two running copies of one program get different values.
			m_aplIdentity = cProc.ProcessName + cProc.Id.ToString();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public static bool Init()
		{
			// A case-sensitive substring test on the executable's file name only; any executable
			// whose name contains the marker takes the current-directory branch.
			if (-1 == System.IO.Path.GetFileName( System.Windows.Forms.Application.ExecutablePath ).IndexOf( "AvidMediaComposer" ))
			{
				//実行ファイルの場所と、カレントディレクトリは同一フォルダにある前提
				m_exePath = System.Windows.Forms.Application.StartupPath;
			}
			else
			{
				//AVIDの場合は実行ファイルの場所は、AVid内の共有ファイルフォルダを指し示してしまうようだ
				m_exePath = System.IO.Directory.GetCurrentDirectory();
			}
			// Provisional value; it is replaced below once the culture subfolder is settled.
			m_resourcePath = Path.Combine(m_exePath, m_resourcesFolder);
			//cultureはとりあえずサポートしない
			m_culture = "ja-JP";
			bool retry = false;
			string tmpcurrent = Path.Combine(m_resourcePath,m_culture);
			
			// The Japanese culture is kept only if its folder exists and the name forms a valid
			// culture; the CultureInfo built inside the try is discarded and serves only as that
			// check.
			if (Directory.Exists(tmpcurrent))
			{
				try
				{
					new CultureInfo(m_culture);
				}
				catch (Exception)
				{
					retry = true;
				}
			}
			else
			{
				retry = true;
			}
			
			if (retry)
			{
				m_culture = m_defulatCulture;
				// The fallback folder is not checked for existence, so it may point at a missing
				// exePath/resources/en-US.
				tmpcurrent = Path.Combine(m_resourcePath,m_culture);
			}
		
			m_resourcePath = tmpcurrent;
			
			try 
			{
				// This sets the UI culture of the calling thread only; other threads keep their
				// own.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_culture);
			}
			catch (Exception) 
			{
				// The paths are already assigned at this point, so callers still see the resolved
				// folders after a false result.
				return false;
			}		
			return true;
		}
		
		public static string AplIdentity {
			get {
				return m_aplIdentity;
			}
		}
		
		/// <summary>
		/// 起動しているアプリケーションのパス(アセンブリ有り)
		/// </summary>
		public static string AppStartUpPath {
			get {
				return m_exePath;
			}
		}		
	
		/// <summary>
		/// 現在のカルチャ
		/// </summary>
		public static string CurrentCulture {
			get {
				return m_culture;
			}
		}

		/// <summary>
		/// システムフォルダのパス
		/// </summary>
		public static string SystemFolderPath {
			get {
				return Path.Combine(m_exePath, m_sytemFolder);
			}
		}
		
		/// <summary>
		/// プラグインフォルダのパス
		/// </summary>
		public static string PluginFolderPath {
			get {
				return Path.Combine(m_exePath, m_pluginFolder);
			}
		}
		
		/// <summary>
		/// 一時フォルダのパス
		/// </summary>
		public static string TemporaryFolderPath {
			get {
				return Path.Combine(m_exePath, m_temporaryFolder);
			}
		}
		
		/// <summary>
		/// リソースフォルダのパス
		/// </summary>
		public static string ResourceRootFolderPath {
			// Returns the culture resource folder that holds the menu, toolbar and other subfolders.
			get {
				//Culture非対応が無くなったので、でメニューアイテムだけCulture切り替えできます
				return m_resourcePath;
			}
		}
		
		/// <summary>
		/// リソースフォルダのパス
		/// </summary>
		public static string ResourceFolderPath {
			// Appends a second resources level: with exePath C:\app and culture ja-JP, this gives
			// C:\app\resources\ja-JP\resources.
			get {
				//Culture非対応が無くなったので、でメニューアイテムだけCulture切り替えできます
				return Path.Combine(m_resourcePath, m_resourcesFolder);
			}
		}
		
		/// <summary>
		/// メニューアイテムフォルダのパス
		/// </summary>
		public static string MenuFolderPath {
			get {
				//Culture非対応が無くなったので、でメニューアイテムだけCulture切り替えできます
				return Path.Combine(m_resourcePath, m_menuFolder);
			}
		}
		
		/// <summary>
		/// ツールバーアイテムフォルダのパス
		/// </summary>
		public static string ToolbarFolderPath {
			get {
				//Culture非対応が無くなったので、でメニューアイテムだけCulture切り替えできます
				return Path.Combine(m_resourcePath, m_toolbarFolder);
			}
		}

		/// <summary>
		/// コンテキストメニューフォルダのパス
		/// </summary>
		public static string ContextMenuFolderPath {
			get {
				//Culture非対応が無くなったので、でメニューアイテムだけCulture切り替えできます
				return Path.Combine(m_resourcePath, m_contextMenuFolder);
			}
		}
		
		/// <summary>
		/// コマンド定義ファイルのパス
		/// </summary>
		public static string CommandFolderPath {
			get {
				// Like the menu, toolbar and context paths, this lies under the chosen culture
				// folder, so it moves with the en-US fallback.
				return Path.Combine(m_resourcePath, m_commandFolder);
			}
		}
		
		/// <summary>
		/// MXへのRemotingパス
		/// </summary>
		public static string MuxRemortingServerPath {
			get {
				return m_muxRemotingServerPath;
			}
			set {
                m_muxRemotingServerPath = value;
            }
		}

		/// <summary>
		/// DWへのRemotingパス
		/// </summary>
		public static string DWRemortingServerPath {
			get {
				return m_dwRemotingServerPath;
			}
			set {
                m_dwRemotingServerPath = value;
            }
		}

#region プライベート

		private const string m_defulatCulture = "en-US";
		private const string m_sytemFolder = "system";
		private const string m_pluginFolder = "plugin";
		private const string m_temporaryFolder = "temporary";
		private const string m_resourcesFolder = "resources";
		private const string m_menuFolder = "menu";
		private const string m_toolbarFolder = "toolbar";
		private const string m_contextMenuFolder = "context";
		private const string m_commandFolder = "command";
		
		/// <summary>
		/// Set only by the static constructor and exposed read-only through AplIdentity.
		/// </summary>
		private static string m_aplIdentity;
		
		private static string	m_exePath;
		private static string	m_resourcePath;
		private static string	m_culture;
		
		/// <summary>
		/// The server programs lie beside this program's assembly, unless a caller sets them.
		/// </summary>
		private static string	m_muxRemotingServerPath = Path.Combine( Path.GetDirectoryName( typeof( AppEnv ).Assembly.Location ), "MuxRemotingServer.exe" );
		private static string	m_dwRemotingServerPath = Path.Combine( Path.GetDirectoryName( typeof( AppEnv ).Assembly.Location ), "DWRemotingServer.exe" );
		
#endregion
	}
}
