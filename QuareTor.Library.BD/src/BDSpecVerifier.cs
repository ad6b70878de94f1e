/*
 * Runs four verifiers over one project (scenario, clip stream, layout and metadata) and merges
 * their errors into one list. The constructor builds all four with the same project and the
 * CheckWithoutUnusedContent mode. The second constructor also sets which log window each verifier
 * writes to. ClipList must be set before VerifyScenario or VerifyStream is called, because each of
 * those copies the current list into its verifier at call time. GetVerifyErrorList reads the
 * results the verifiers hold from their last run.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Layout;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Library.BD
{
	public class BDSpecVerifier
	{
		#region 要素変数
		/// <summary>
		/// Stays null until the ClipList setter is used. VerifyScenario and VerifyStream pass it on
		/// as it is at the moment they are called.
		/// </summary>
		private SortedList				m_clipList			= null;					//Clipリスト
		#endregion
		#region public method
		public SortedList ClipList
		{
			get
			{
				return m_clipList;
			}
			set
			{
				m_clipList = value;
			}
		}
		/// <summary>
		/// 現在のディスクフォーマットをセット
		/// </summary>
		public LayoutDiscType DiscType
		{
			get
			{
				// The disc format lives only in the stream verifier, so reading and writing this
				// property affects that verifier alone.
				return this.m_verifyStream.DiscType;
			}
			set
			{
				this.m_verifyStream.DiscType = value;
			}
		}
		/// <summary>
		/// 現在のディスクメディアタイプをセット
		/// </summary>
		public QuareTor.Objects.MUXInfo.MuxDiscType DiscMediaType
		{
			set
			{
				this.m_verifyStream.DiscMediaType = value;
				// The media type goes to both the stream and the scenario verifiers; the layout
				// and metadata verifiers do not receive it.
				this.m_verifyScenario.DiscMediaType = value;
			}
		}
		#endregion

		/// <summary>
		/// ErrorListで見つけたエラー毎に処理をするか、全てのチェックをしてからErrorListの値を処理するか
		/// </summary>
		public enum VerifyErrorOption
		{
			/// <summary>
			/// ErrorListで見つけたエラー毎に処理をする
			/// </summary>
			LogoutAndContinue = 0,
			/// <summary>
			/// 全てのチェックをしてからErrorListの値を処理する
			/// </summary>
			Interrupt
		}


		/// <summary>
		/// 検証してユーザがハンドル出来るようにしたエラー情報のリスト
		/// </summary>
		public struct ErrorStatus
		{
			//エラーを見つけた対象オブジェクトのタイプ
			public ObjectType				objectType;
			//エラーを見つけた対象オブジェクトのAssetID
			public long						assetID;
			//見つけたエラー
			public AuthAppResultCode		errCode;
			//その他の情報
			public string					addtionalInfo;
		}

		#region 要素変数
		/// <summary>
		/// 検証対象のプロジェクト
		/// </summary>
		private ProjectMng				m_projectMng;
		/// <summary>
		/// 検証をするシナリオ
		/// </summary>
		/// <value>検証をするシナリオ</value>
		private VerifyScenario			m_verifyScenario;
		/// <summary>
		/// 検証をするClipStreamオブジェクト
		/// </summary>
		/// <value>検証をするClipStreamオブジェクト</value>
		private VerifyClipStream		m_verifyStream;
		/// <summary>
		/// 検証をするLayoutオブジェクト
		/// </summary>
		/// <value>検証をするLayoutオブジェクト</value>
		private VerifyLayout			m_verifyLayout;
		/// <summary>
		/// 検証をするMetadataオブジェクト
		/// </summary>
		/// <value>検証をするMetadataオブジェクト</value>
		private VerifyMetadata			m_verifyMetadata;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BDSpecVerifier( ProjectMng projectMgr )
		{
			m_projectMng = projectMgr;
			// The scenario verifier gets no error option, and the metadata verifier gets no verify
			// mode. The stream and layout verifiers are set to keep going after each error instead
			// of stopping at the first one.
			m_verifyScenario = new VerifyScenario(m_projectMng, VerifyMode.CheckWithoutUnusedContent );
			m_verifyStream = new VerifyClipStream(m_projectMng, BDSpecVerifier.VerifyErrorOption.LogoutAndContinue, VerifyMode.CheckWithoutUnusedContent );
			m_verifyLayout = new VerifyLayout(m_projectMng, BDSpecVerifier.VerifyErrorOption.LogoutAndContinue, VerifyMode.CheckWithoutUnusedContent );
			m_verifyMetadata = new VerifyMetadata(m_projectMng, BDSpecVerifier.VerifyErrorOption.LogoutAndContinue );
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BDSpecVerifier( ProjectMng projectMgr, LogWindowType logWindowType ) :  this( projectMgr )
		{
			// These run after the chained constructor has built all four verifiers, so the log
			// window type reaches each of them.
			if ( m_verifyScenario != null )
			{
				this.m_verifyScenario.OutputLogWindowType = logWindowType;
			}
			if ( m_verifyStream != null )
			{
				this.m_verifyStream.OutputLogWindowType = logWindowType;
			}
			if ( m_verifyLayout != null )
			{
				this.m_verifyLayout.OutputLogWindowType = logWindowType;
			}
			if ( m_verifyMetadata != null )
			{
				this.m_verifyMetadata.OutputLogWindowType = logWindowType;
			}
			return;
		}
		#endregion
		
		/// <summary>
		/// シナリオの検証処理
		/// </summary>
		/// <returns>検証の結果</returns>
		public AuthAppResult VerifyScenario()
		{
			m_verifyScenario.ClipList = this.m_clipList;
			return m_verifyScenario.VerifyBDSpecScenario();
		}
		
		/// <summary>
		/// ClipStreamの検証処理
		/// </summary>
		/// <returns>検証の結果</returns>
		public AuthAppResult VerifyStream()
		{
			m_verifyStream.ClipList = this.m_clipList;
			AuthAppResult result = m_verifyStream.VerifyBDSpecClipStream();
			// The log is written before the error count is checked. Errors are therefore logged
			// even when the returned result is forced to Error.
			m_verifyStream.OutPutLog();
			// The stream verifier's own result code can say success while it still collects
			// errors. Any collected error changes the code to Error, and the other fields of the
			// result are kept.
			if ( 0 < m_verifyStream.ErrorList.Count )
			{
				result.Code = AuthAppResultCode.Error;
			}
			
			return result;
		}
		
		/// <summary>
		/// Layoutの検証処理
		/// </summary>
		/// <returns>検証の結果</returns>
		public AuthAppResult VerifyLayout()
		{
			AuthAppResult result = m_verifyLayout.VerifyLayoutAll();
			m_verifyLayout.OutPutLog();
			if ( 0 < m_verifyLayout.ErrorList.Count )
			{
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}
		/// <summary>
		/// Metadataの検証処理
		/// </summary>
		/// <returns>検証の結果</returns>
		public AuthAppResult VerifyMetadata()
		{
			AuthAppResult result = m_verifyMetadata.VerifyMetadataAll();
			m_verifyMetadata.OutPutLog();
			if ( 0 < m_verifyMetadata.ErrorList.Count )
			{
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}
		
		/// <summary>
		/// コントローラが検証結果情報を取得するためのメソッド
		/// </summary>
		/// <returns>検証してユーザがハンドル出来るようにしたエラー情報のリスト</returns>
		public ArrayList GetVerifyErrorList()
		{
			ArrayList allArray = new ArrayList();
			// Errors are merged in a fixed order: layout, then stream, then at most one scenario
			// entry, then metadata.
			allArray.AddRange( m_verifyLayout.ErrorList );
			allArray.AddRange( m_verifyStream.ErrorList );
			
			// The scenario verifier has no error list. Its last result is turned into a single
			// ErrorStatus, and only when that result is not a success.
			AuthAppResult retInfo = m_verifyScenario.ResultCode;
			
			if ( !retInfo.IsResultSuccess )
			{
				// All four fields of the struct are assigned before it is boxed into the list.
				ErrorStatus status;
				status.errCode = retInfo.Code;
				status.assetID = retInfo.TargetAssetID;
				status.objectType = retInfo.TargetObjectType;
				status.addtionalInfo = retInfo.Message;
				allArray.Add( status );
			}
			
			allArray.AddRange( m_verifyMetadata.ErrorList );
			
			return allArray;
		}
	}
}
