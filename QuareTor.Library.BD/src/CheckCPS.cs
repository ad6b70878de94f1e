/*
 * Checks that every clip reached through play-playlist navigation commands has the same CPS unit
 * number as the first playback, top menu or title that issues the command. The CPS unit numbers
 * come from the AACS info. CheckCPSUnit is the entry point. It keeps the AACS info in a field for
 * the helper methods, checks the first playback, then the top menu, then each title, and clears
 * the field again on every exit. For each object with mismatches it collects one
 * MismatchCPSUnitNoInfo. Any other failure stops the whole check. The per-object methods go down a
 * fixed chain: the navigation command list, then the referenced playlist, then its clips, then a
 * per-clip CPS comparison.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;
using QuareTor.Objects.CPS;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// クリップのCPSユニット番号の整合性を確認する
	/// </summary>
	public class CheckCPS
	{
		//======================================================================================================================
		//
		// 要素変数
		//
		//======================================================================================================================
		private AACSInfoAsset	m_aacsInfo				= null;			//検証に使用するAACSInfo

		//======================================================================================================================
		//
		// publicメソッド
		//
		//======================================================================================================================
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CheckCPS()
		{
		}
		#endregion
		
		/// <summary>
		/// 指定されたAACSInfoAssetについて、CPSユニット番号の確認を行う
		/// </summary>
		/// <param name="aacsInfo">調べるAACSInfoAsset</param>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="mismatchInfoList">不整合情報を格納するためのリスト</param>
		/// <returns>正常に終るかどうかの判定</returns>
		public AuthAppResult CheckCPSUnit( AACSInfoAsset aacsInfo, ProjectMng prjMng, ref ArrayList mismatchInfoList )
		{
			// This result is overwritten by each per-object check. The final code is decided from
			// the mismatch list at the end, not from these intermediate results.
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			MismatchCPSUnitNoInfo mismatchClip = null;
			
			// A list the caller passes in is appended to, not cleared. Entries already in it also
			// count toward the final error code.
			if( null == mismatchInfoList )
			{
				mismatchInfoList = new ArrayList();
			}
			//プロジェクトからGetしたものを、汎用的にm_aacsInfoに保存しておいて、
			//使うメソッドの中で、そこを見るようにする
			m_aacsInfo = aacsInfo;
			//ファーストプレイバックをチェック
			FirstPlayback firstPlay = (FirstPlayback)prjMng.GetFirstPlayback();
			// A missing first playback or top menu ends the check with a not-found code, before
			// any later object is examined.
			if( null == firstPlay )
			{
				ret.Code = AuthAppResultCode.VRFY_FirstPlayback_NotFound;
				//使用Modelを初期化
				m_aacsInfo = null;
				return ret;
			}
			ret = CheckCPSUnitofFirstPlayback( prjMng, firstPlay, ref mismatchClip);
			if( !ret.IsResultSuccess )
			{
				//エラーの種類がCPSユニット不整合の場合は、エラーにしないで不整合情報を不整合情報リストに追加
				//それ以外は、ここで処理を中断する
				if( AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code && null != mismatchClip )
				{
					mismatchInfoList.Add( mismatchClip );
				}
				else
				{
					//使用Modelを初期化
					m_aacsInfo = null;
					return ret;
				}
			}
			
			//トップメニューをチェック
			TopMenu topMenu = (TopMenu)prjMng.GetTopMenu();
			if( null == topMenu )
			{
				ret.Code = AuthAppResultCode.VRFY_TopMenu_NotFound;
				//使用Modelを初期化
				m_aacsInfo = null;
				return ret;
			}
			ret = CheckCPSUnitofTopMenu( prjMng, topMenu, ref mismatchClip);
			if( !ret.IsResultSuccess )
			{
				//エラーの種類がCPSユニット不整合の場合は、エラーにしないで不整合情報を不整合情報リストに追加
				//それ以外は、ここで処理を中断する
				if( AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code && null != mismatchClip )
				{
					mismatchInfoList.Add( mismatchClip );
				}
				else
				{
					//使用Modelを初期化
					m_aacsInfo = null;
					return ret;
				}
			}
			//タイトルをチェック
			//Titleリストを取得
			ArrayList titleList = prjMng.GetTitleAll();
			if( null != titleList )
			{
				// Each title is checked on its own. The per-object method resets mismatchClip each
				// time, so a title with mismatches adds exactly one entry.
				foreach( Title title in titleList )
				{
					ret = CheckCPSUnitofTitle( prjMng, title, ref mismatchClip);
					if( !ret.IsResultSuccess )
					{
						//エラーの種類がCPSユニット不整合の場合は、エラーにしないで不整合情報を不整合情報リストに追加
						//それ以外は、ここで処理を中断する
						if( AuthAppResultCode.VRFY_InvalidCPSUnitNo == ret.Code && null != mismatchClip )
						{
							mismatchInfoList.Add( mismatchClip );
						}
						else
						{
							//使用Modelを初期化
							m_aacsInfo = null;
							return ret;
						}
					}
				}
			}
			//不整合情報が存在すれば、エラーを格納する
			if( 0 < mismatchInfoList.Count )
			{
				// Example: the first playback is fine and two titles each reference one mismatched
				// clip. The list then holds two entries, and the code becomes
				// VRFY_InvalidCPSUnitNo whatever the last per-title result was.
				ret.Code = AuthAppResultCode.VRFY_InvalidCPSUnitNo;
			}
			//使用Modelを初期化
			m_aacsInfo = null;
			return ret;
		}
		//======================================================================================================================
		//
		// FirstPlaybackの有効性の確認用メソッド群
		//
		//======================================================================================================================
		/// <summary>
		/// 指定されたFirstPlaybackを見て、参照しているクリップのCPSユニット番号が、AACSInfoから調べた値と同じか確認する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="firstPlayback">調べるFirstPlayback</param>
		/// <param name="mismatchInfo">不整合情報</param>
		/// <returns>正常に終るかどうかの判定</returns>
		public AuthAppResult CheckCPSUnitofFirstPlayback( ProjectMng prjMng, FirstPlayback firstPlayback, ref MismatchCPSUnitNoInfo mismatchInfo )
		{
			//結果
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			//不整合情報初期化
			mismatchInfo = null;
			
			// An object with no MO has no navigation commands to check and passes with Success.
			if( null != firstPlayback.MO )
			{
				// The object's own BDID is used as the key for its CPS unit number in the AACS
				// info, so every clip it plays is compared with that one number.
				ArrayList mismatchClipList = CheckCPSUnitofNaviCmdList( prjMng, firstPlayback.MO.NaviCmdList, firstPlayback.BDID );
				if( null != mismatchClipList && 0 < mismatchClipList.Count )
				{
					mismatchInfo = new MismatchCPSUnitNoInfo( firstPlayback, mismatchClipList );
					ret.Code = AuthAppResultCode.VRFY_InvalidCPSUnitNo;
				}
			}
			return ret;
		}
		/// <summary>
		/// 指定されたトップメニューを見て、参照しているクリップのCPSユニット番号が、AACSInfoから調べた値と同じか確認する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="topMenu">調べるトップメニュー</param>
		/// <param name="mismatchInfo">不整合情報</param>
		/// <returns>正常に終るかどうかの判定</returns>
		public AuthAppResult CheckCPSUnitofTopMenu( ProjectMng prjMng, TopMenu topMenu, ref MismatchCPSUnitNoInfo mismatchInfo )
		{
			//結果
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			//不整合情報初期化
			mismatchInfo = null;
			
			if( null != topMenu.MO )
			{
				ArrayList mismatchClipList = CheckCPSUnitofNaviCmdList( prjMng, topMenu.MO.NaviCmdList, topMenu.BDID );
				if( null != mismatchClipList && 0 < mismatchClipList.Count )
				{
					mismatchInfo = new MismatchCPSUnitNoInfo( topMenu, mismatchClipList );
					ret.Code = AuthAppResultCode.VRFY_InvalidCPSUnitNo;
				}
			}
			return ret;
		}
		/// <summary>
		/// 指定されたタイトルを見て、参照しているクリップのCPSユニット番号が、AACSInfoから調べた値と同じか確認する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="title">調べるタイトル</param>
		/// <param name="mismatchInfo">不整合情報</param>
		/// <returns>正常に終るかどうかの判定</returns>
		public AuthAppResult CheckCPSUnitofTitle( ProjectMng prjMng, Title title, ref MismatchCPSUnitNoInfo mismatchInfo )
		{
			//結果
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			//不整合情報初期化
			mismatchInfo = null;
			
			if( null != title.MO )
			{
				ArrayList mismatchClipList = CheckCPSUnitofNaviCmdList( prjMng, title.MO.NaviCmdList, title.BDID );
				if( null != mismatchClipList && 0 < mismatchClipList.Count )
				{
					mismatchInfo = new MismatchCPSUnitNoInfo( title, mismatchClipList );
					ret.Code = AuthAppResultCode.VRFY_InvalidCPSUnitNo;
				}
			}
			return ret;
		}

		/// <summary>
		/// 指定されたNaviCmdListを見て、参照しているクリップのCPSユニット番号が、AACSInfoから調べた値と同じか確認する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="naviCmdList">調べるNaviCmdList</param>
		/// <param name="parentTitleBDID">BDID</param>
		/// <returns>CPSユニット番号が不整合を起こしているクリップのリスト(全て整合している場合はnull)</returns>
		private ArrayList CheckCPSUnitofNaviCmdList( ProjectMng prjMng, NaviCmdList naviCmdList, int parentTitleBDID )
		{
			//結果
			ArrayList ret = null;
			// The field is null when this runs through a public per-object method called directly,
			// not through CheckCPSUnit. In that case the AACS info is fetched from the project. It
			// stays cached, because only CheckCPSUnit clears the field.
			if( null == m_aacsInfo )
			{
				m_aacsInfo = prjMng.GetAACSInfo();
			}
			//コマンドの内容を取得する
			NaviCmdUIInf naviCmdInfo = new NaviCmdUIInf();
			//NaviCmdを順に見て
			for( short i = 0; i < naviCmdList.Number_of_NaviCmd; i++ )
			{
				naviCmdList.GetNaviCmdUIInf( i, ref naviCmdInfo );
				
				//PlayPLの場合
				switch( naviCmdInfo.type )
				{
					// Only these three play-playlist command types are examined. Every other
					// command type falls through the switch untouched.
					case NaviCmdType.PlayPL:			//TitleCountのplay title
					case NaviCmdType.PlayPLatPI:			//TitleNumberのplay title
					case NaviCmdType.PlayPLatMK:	//StillTimeControlによるplay title
					{
						//PLを取得する
						PlayList refPL = GetPlayListByNaviCmd( prjMng, naviCmdInfo );
						if( null != refPL )
						{
							//PLから、そのPLに含まれるクリップを一覧で取る
							SortedList clipList = GetClipAllInPlayList( prjMng, refPL );
							if( null != clipList && 0 < clipList.Count )
							{
								//クリップ毎にCpsUnitNoを取得し、
								//クリップが属しているTitleのCpsUnitNoと同じか調べる
								AuthAppResult intRet = CheckCPSUnitNoInClipList( clipList, parentTitleBDID, m_aacsInfo, ref ret );
								if( !intRet.IsResultSuccess )
								{
									// A failed comparison returns null, which drops any mismatches
									// gathered so far. Callers treat null the same as no mismatch.
									return null;
								}
							}
						}
						break;
					}
				}
			}
			return ret;
		}
		//======================================================================================================================
		//
		// NaviCmdListに対する検証メソッド群
		//
		//======================================================================================================================
		/// <summary>
		/// 指定されたNaviCmdListから、PlayPLコマンドで指定されたPLを取得する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="naviCmdInfo">調べるNaviCmdListから取得したNaviCmdInf</param>
		/// <returns>指定されたPlayList(OPERAND1で指定していない場合はnullが返る)</returns>
		private PlayList GetPlayListByNaviCmd( ProjectMng prjMng, NaviCmdUIInf naviCmdInfo )
		{
			//結果
			PlayList ret = null;
			//コマンドパラメータがPL指定かどうか(=0)
			if( naviCmdInfo.operand1.OperandType == NaviCmdOperandType.ImmediateValue )
			{
				// Only an immediate-value operand names a playlist directly. Any other operand
				// type leaves the result null, and the command is skipped.
				ret = (PlayList)prjMng.GetPlayListByBDID( (int)naviCmdInfo.operand1.Val );
			}
			return ret;
		}
		/// <summary>
		/// 指定されたPlayListから含まれているクリップのリストを作成する
		/// </summary>
		/// <param name="prjMng">調べる対象のBDデータ</param>
		/// <param name="playList">調べるPlayList</param>
		/// <returns>instance of SortedList</returns>
		private SortedList GetClipAllInPlayList( ProjectMng prjMng, PlayList playList )
		{
			SortedList ret = null;
			ClipStreamLib clipStreamLib = new ClipStreamLib();
			//PLが持つclipはすべて取得する
			for( int i = 0; i < 7; i++ )
			{
				// Asks for assets of stream types 0 through 6, seven types in all. Each call
				// writes into the same list passed by reference, so the list may still be null if
				// nothing was found.
				clipStreamLib.GetStreamAssets( playList, (ClipStreamType)i, prjMng, ref ret );
			}
			return ret;
		}
		/// <summary>
		/// 指定されたクリップの: CPSユニット番号を得て: それがタイトルの持つCPSユニット番号と同じかを確認する
		/// </summary>
		/// <param name="clipList">調べるクリップリスト</param>
		/// <param name="titleBDID">BDID</param>
		/// <param name="aacsInfo">AACSInfoAsset</param>
		/// <param name="mismatchClipList">調べた結果, CPSユニット番号が整合しなかったクリップを格納して返す</param>
		/// <returns>正常に終るかどうかの判定</returns>
		private AuthAppResult CheckCPSUnitNoInClipList( SortedList clipList, int titleBDID, AACSInfoAsset aacsInfo, ref ArrayList mismatchClipList )
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			if( null == mismatchClipList )
			{
				mismatchClipList = new ArrayList();
			}
			//クリップ毎にCpsUnitNoを取得し、
			//クリップが属しているTitleのCpsUnitNoと同じか調べる
			foreach( ClipInfo clip in clipList.Values )
			{
				//Titleの持つCPSユニット番号取得
				int titleCPSNo = aacsInfo.GetCPSUnitNumberOfTitle( titleBDID );
				//不整合かどうかのフラグ
				bool isTarget = false;
				
				//対象クリップのCPSユニット番号取得
				CPSUnitInfoAsset clipCPSInfo = aacsInfo.GetCPSUnitInfoAssetFromClipBDID( clip.BDID );
				//UIの場合は、CPSユニット番号は登録されていないことがあるので
				if( null == clipCPSInfo )
				{
					// A clip with no CPS unit info registered counts as a mismatch. Example: if
					// the title's unit is 2, a clip in unit 2 passes, while a clip in unit 3 or
					// with no unit info is added to the list.
					isTarget = true;
				}
				else if( clipCPSInfo.CpsUnitNo != titleCPSNo )
				{
					isTarget = true;
				}
				
				//確認して、同じでないなら不整合リストに追加する
				if( isTarget && !mismatchClipList.Contains( clip ) )
				{
					mismatchClipList.Add( clip );
				}
			}
			
			// Success is returned here. Mismatches are reported only through mismatchClipList.
			return ret;
		}
	}
	
	/// <summary>
	/// タイトルとクリップとCpsUnitNoの整合性が不正になった場合の組み合わせ
	/// </summary>
	public class MismatchCPSUnitNoInfo
	{
		/// <summary>
		/// 組み合わせのタイトル
		/// </summary>
		private IAssetObject		m_title;
		/// <summary>
		/// 組み合わせのクリップリスト
		/// </summary>
		private ArrayList			m_clipList;
		/// <summary>
		/// タイトルのAssetプロパティ
		/// </summary>
		public IAssetObject TitleAsset
		{
			get
			{
				return m_title;
			}
		}
		/// <summary>
		/// 不整合クリップのリストプロパティ
		/// </summary>
		public ArrayList ClipList
		{
			get
			{
				return m_clipList;
			}
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="clipArray">クリップリスト</param>
		public MismatchCPSUnitNoInfo( IAssetObject title, ArrayList clipArray )
		{
			// The owner can be a first playback, a top menu or a title, which is why it is stored
			// as IAssetObject. The clip list is the mismatch list built for that owner.
			m_title = title;
			m_clipList = clipArray;
		}
	}
}
