/*
 * Checks a disc project's layout against size and placement limits and collects the problems it
 * finds for the log window. VerifyLayoutAll runs four checks in a fixed order: organization IDs of
 * BD-J objects, per-layer sizes, JAR file sizes, and whether grouped clips sit on one layer. It
 * stops at the first check that returns a non-success code. VerifySelectedContents separately
 * checks that every playlist and clip referenced by navigation commands or BD-J objects is flagged
 * as used content. Each check follows m_option: Interrupt returns the first failure's code, while
 * other options append an ErrorStatus to m_errorList through SetErrorCode and report Success, so
 * OutPutLog can later print every recorded problem.
 */
using System;
using System.Collections;
using System.Text;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.CPS;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Resource;
using QuareTor.UI.Log;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Verify metadata layouting.
	/// </summary>
	public class VerifyLayout : VerifyBase
	{
		#region private declarations
		/// <summary>
		/// Directory entry in the virtual package whose children are checked one by one against
		/// MaxJarFileSize.
		/// </summary>
		private const int				JarDirEntryID			= 10;
		/// <summary>
		/// Directory entry whose JAR children are summed and compared with MaxBackupJarTotalSize.
		/// </summary>
		private const int				BackupJarDirEntryID		= 21;
		/// <summary>
		/// Limit on the summed size of backup JARs; 4194304 is 4 × 1024 × 1024, in the units
		/// returned by LayoutLib.GetFileSizeByFileEntry.
		/// </summary>
		private const long				MaxBackupJarTotalSize	= 4194304;
		/// <summary>
		/// Limit on any single JAR under JarDirEntryID; same value as the backup total, but
		/// compared per file as an unsigned value.
		/// </summary>
		private const ulong				MaxJarFileSize			= 4194304;

		private ProjectMng				m_projectMgr;
		/// <summary>
		/// ErrorStatus records appended by SetErrorCode in the order problems are found; printed by
		/// OutPutLog and exposed through ErrorList.
		/// </summary>
		private ArrayList				m_errorList;
		/// <summary>
		/// Decides in every check whether the first failure is returned at once (Interrupt) or
		/// recorded and passed over.
		/// </summary>
		private BDSpecVerifier.VerifyErrorOption	m_option;
		private LayoutLib				m_layoutLib;
		/// <summary>
		/// Target window for OutPutLog; Result unless changed through OutputLogWindowType.
		/// </summary>
		private LogWindowType			m_logWindowType = LogWindowType.Result;
		#endregion

		#region public method
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="prjMng">a project object</param>
		/// <param name="option">the error control option</param>
		public VerifyLayout( ProjectMng prjMng, BDSpecVerifier.VerifyErrorOption option )
		{
			m_projectMgr	= prjMng;
			m_errorList		= new ArrayList();
			m_option		= option;
			// The LayoutLib is built on the same project, so its size and layer-break lookups read
			// the same assets as this class.
			m_layoutLib		= new LayoutLib(m_projectMgr);
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="prjMng">a project object</param>
		/// <param name="option">the error control option</param>
		/// <param name="mode">verfication mode</param>
		public VerifyLayout( ProjectMng prjMng, BDSpecVerifier.VerifyErrorOption option, VerifyMode mode ) 
			: base(mode)
		{
			// Same setup as the two-argument constructor; only the verification mode handed to the
			// base differs.
			m_projectMgr	= prjMng;
			m_errorList		= new ArrayList();
			m_option		= option;
			m_layoutLib		= new LayoutLib(m_projectMgr);
		}

		/// <summary>
		/// Verification BD Video contents
		/// </summary>
		/// <returns>The verification result</returns>
		public AuthAppResult VerifyLayoutAll()
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			
			// Each early return hands back that step's code; in non-Interrupt mode the steps
			// report Success after recording, so all four run and their problems collect in
			// m_errorList.
			result = VerifyBDJO();
			if( result.Code != AuthAppResultCode.Success ){
				return result;
			}
			result = VerifyLayerSize();
			if( result.Code != AuthAppResultCode.Success ){
				return result;
			}
			result = VerifyLayoutFileSize();
			if( result.Code != AuthAppResultCode.Success ){
				return result;
			}
			result = VerifyFileInterLayer();
			if( result.Code != AuthAppResultCode.Success ){
				return result;
			}
			return result;
		}

		#endregion

		#region private method
		/// <summary>
		/// Sums the file sizes placed on each layer and checks each sum against LayerMaxSize, then,
		/// for a two-layer disc, checks that the first layer holds at least as much as the second.
		/// The first sum is reported with the Layer0 codes and the second with the Layer1 codes.
		/// </summary>
		private AuthAppResult VerifyLayerSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			string strMessage;
			LayoutFileEntryListAsset	layoutFileEntryList = m_projectMgr.GetLayoutFileEntryListAsset();
			InterleaveGroupingAsset		interleaveGrouping	= m_projectMgr.GetInterleaveGroupingAsset();
			LayoutLayerAsset			layoutLaerInfo		= (LayoutLayerAsset)m_projectMgr.GetLayoutLayer();
			ulong filesizeLayer1 = (ulong)m_layoutLib.GetFileSizeByLayer1(layoutFileEntryList,interleaveGrouping,layoutLaerInfo,false) ;
			ulong filesizeLayer2 = (ulong)m_layoutLib.GetFileSizeByLayer2(layoutFileEntryList,interleaveGrouping,layoutLaerInfo,false) ;

			// Interrupt returns on the first limit exceeded, so the later size checks do not run;
			// otherwise each failure is recorded and checking goes on.
			if(  filesizeLayer1 > layoutLaerInfo.LayerMaxSize)
			{
				strMessage = string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_SizeInformation"), filesizeLayer1, layoutLaerInfo.LayerMaxSize);

				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					result.Code = AuthAppResultCode.VRFY_WARNING_SizeOfLayer0IsTooLarge; 
					result.Message = strMessage;
					return result;
				}
				else
				{
					// エラー情報を生成
					this.SetErrorCode(ObjectType.LayoutLayer,0,AuthAppResultCode.VRFY_WARNING_SizeOfLayer0IsTooLarge,strMessage) ;
				}
			}
			if(  filesizeLayer2 > layoutLaerInfo.LayerMaxSize)
			{
				strMessage = string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_SizeInformation"), filesizeLayer2, layoutLaerInfo.LayerMaxSize);

				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					result.Code = AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsTooLarge; 
					result.Message = strMessage;
					return result;
				}
				else
				{
					// エラー情報を生成
					this.SetErrorCode(ObjectType.LayoutLayer,0,AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsTooLarge,strMessage) ;
				}
			}
			// Example: sums of 20 and 25 on a two-layer disc trigger this warning, while 25 and 20
			// pass; with one layer the comparison is skipped.
			if(  (layoutLaerInfo.NumberOfLayer == 2)
				&& (filesizeLayer1 < filesizeLayer2) )
			{
				strMessage = string.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_LayerSizeInfomation"), filesizeLayer1, filesizeLayer2);

				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					result.Code = AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsLargerThanSizeOfLayer0; 
					result.Message = strMessage;
					return result;
				}
				else
				{
					// エラー情報を生成
					this.SetErrorCode(ObjectType.LayoutLayer,0,AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsLargerThanSizeOfLayer0,strMessage) ;
				}
			}

			return result;
		}

		/// <summary>
		/// Runs the backup JAR total check and then the per-file JAR check. In Interrupt mode
		/// either failure returns at once with VRFY_TotalSizeOfJarFilesIsTooLarge; in other modes
		/// both helpers record their problems and return Success, so Success is returned.
		/// </summary>
		private AuthAppResult VerifyLayoutFileSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// バックアップファイルチェック
			result = CheckBackUpJarSize();
			if( !result.IsResultSuccess
				&& m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
			{
				result.Code = AuthAppResultCode.VRFY_TotalSizeOfJarFilesIsTooLarge;
				return result;
			}

			// ファイルチェック
			AuthAppResult ret;
			ret = CheckJarFileSize();
			if( !ret.IsResultSuccess )
			{
				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					result.Code = AuthAppResultCode.VRFY_TotalSizeOfJarFilesIsTooLarge;
					return result;
				}
				else
				{
					result = ret;
				}
			}

			return result;
		}

		/// <summary>
		/// Adds up the sizes of JAR entries under the backup directory entry, using each child's
		/// DirID as an index into the layout file entry list. Non-JAR entries are ignored, and an
		/// empty directory gives a total of 0, which passes.
		/// </summary>
		private AuthAppResult CheckBackUpJarSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			LayoutFileEntryListAsset layoutFileEntryList = m_projectMgr.GetLayoutFileEntryListAsset();

			VirtualPackageAsset VPackage = m_projectMgr.GetVirtualPackageAsset();
			LayoutDirEntry DirEntry = VPackage.GetDirEntry( BackupJarDirEntryID );
			long backUPjarTotalSize = 0;
			for( int i = 0; i < DirEntry.DirList.Count; i++)
			{
				LayoutFileEntry lp = layoutFileEntryList[((LayoutDirEntry)DirEntry.DirList[i]).DirID];
				if( lp.FileType == BDROM_FILETYPE.JAR )
				{
					backUPjarTotalSize += (long)m_layoutLib.GetFileSizeByFileEntry(lp);
				}
			}
			// The error is recorded with empty additional info, so the log shows the plain message
			// rather than the _WithInfo form.
			if( backUPjarTotalSize > MaxBackupJarTotalSize )
			{
				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					result.Code = AuthAppResultCode.VRFY_TotalSizeOfJarFilesIsTooLarge;
					return result;
				}

				// エラーを格納
				this.SetErrorCode(ObjectType.LayoutLayer,0,AuthAppResultCode.VRFY_TotalSizeOfJarFilesIsTooLarge,"") ;
			}
			return result;
		}

		/// <summary>
		/// Checks each JAR under JarDirEntryID on its own against MaxJarFileSize. In non-Interrupt
		/// mode every oversized JAR gets its own record and the loop continues through the rest.
		/// </summary>
		private AuthAppResult CheckJarFileSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			LayoutFileEntryListAsset	layoutFileEntryList = m_projectMgr.GetLayoutFileEntryListAsset();

			VirtualPackageAsset VPackage = m_projectMgr.GetVirtualPackageAsset();

			// JARファイル一覧を取得
			LayoutDirEntry DirEntry = VPackage.GetDirEntry( JarDirEntryID );
			for( int i = 0; i < DirEntry.DirList.Count; i++)
			{
				LayoutFileEntry lp = layoutFileEntryList[((LayoutDirEntry)DirEntry.DirList[i]).DirID];
				// JARファイルの場合
				if( lp.FileType == BDROM_FILETYPE.JAR )
				{
					// ファイルサイズを取得
					if( m_layoutLib.GetFileSizeByFileEntry(lp) >  MaxJarFileSize)
					{
						if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
						{
							result.Code = AuthAppResultCode.VRFY_JarFileSizeIsTooLarge;
							return result;
						}

						// エラーを格納
						string strName = "";
						// The file entry's TitleName is parsed as the JAR's BDID, and long.Parse
						// throws if it is not a number. When no JAR matches, the record carries
						// empty info and the plain message is used.
						Jar jar = (Jar)m_projectMgr.GetJarByBDID(long.Parse(lp.TitleName));
						if( jar != null )
						{
							strName = String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_Name_ID"), jar.Name, jar.ID);
						}
						this.SetErrorCode(ObjectType.LayoutLayer,0,AuthAppResultCode.VRFY_JarFileSizeIsTooLarge,strName) ;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 再生制御情報のレイヤー配置をチェックする
		/// </summary>
		private AuthAppResult VerifyFileInterLayer()
		{
			// Only a two-layer disc is checked. For each playlist, the type of its first
			// PlayItem's clip chooses the rule. Browsable slide-show playlists need all their
			// presentation and music clips on one layer, and other playlists need each seamless
			// multi-angle group on one layer. The scan stops at the first playlist that breaks its
			// rule, and that playlist's clip list supplies the BDIDs named in the message.
			bool					inValidPlaylist	= false;
			AuthAppResult			appResult		= new AuthAppResult( AuthAppResultCode.Success );
			// Remembers which rule was applied, so the error code can be chosen after the loop.
			ClipInfo.ApplicationTypes applicationType =	ClipInfo.ApplicationTypes.Unknown;

			LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectMgr.GetLayoutLayer();
			if ( layoutLayer.NumberOfLayer != 2 )
			{
				return appResult; //１レイヤーならチェックは不要
			}

			// レイヤーでのクリップ配置の制約チェック
			ArrayList playList = m_projectMgr.GetPlayListAll();
			ArrayList clipList = null;
			for ( int i = 0; i < playList.Count; i++ )
			{
				PlayList pl = (PlayList)playList[i];

				// コンテンツ再生不整合ビットをチェックするべきか判定
				if (IsNeedVerifyCheck(pl.IsUsedContent)==false)	continue;
				
				if ( pl.Number_of_PlayItems <= 0 ) 
				{
					continue;
				}

				// 最初のPlayItemの種別からビデオ制約かオーディオ制約か判断する
				PlayItem pi = pl.GetPlayItemByIdx( 0 );
				// Only the first PlayItem picks the rule; ci is dereferenced without a null test,
				// so the referenced clip is expected to resolve.
				ClipInfo ci = (ClipInfo)m_projectMgr.GetClipInfo( pi.ClipInfoID );
				if ( ci.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath )
				{
					//１つのプレイリストに含まれるオーディオプレゼンテーションクリップ群の配置制約チェック
					clipList = GetBrowsableClipListInSamePlayList( pl );
					applicationType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
				}
				else
				{
					// 複数クリップ再生用のPLにマルチアングルが含まれていないかチェック
					for ( int j = 0; j < pl.Number_of_PlayItems; j++ )
					{
						// Each seamless multi-angle PlayItem is checked in turn, and the scan stops
						// at the first group that is not in one layer.
						pi = pl.GetPlayItemByIdx( j );
						// マルチアングルならクリップリストを取得
						if ( pi.Is_multi_angle == true && pi.Is_seamless_angle_change == true )
						{
							clipList = GetSeamlessMultiAngleClipList( pi );
							if ( !AreClipsInOneLayer(clipList, layoutLayer) )
							{
								break;
							}
						}
					}
				}

				// マルチアングルのクリップ群がすべて同一レイヤーにあるかチェック
				if ( clipList != null )
				{
					// For the multi-angle rule, clipList holds the last group examined. If the
					// inner loop broke, that is the failing group, which fails again here;
					// otherwise it is the last passing group, which passes. It stays null when a
					// playlist has no seamless multi-angle item, so nothing is checked.
					if ( !AreClipsInOneLayer(clipList, layoutLayer) )
					{
						inValidPlaylist = true;
						break;
					}
					// Cleared after a pass so a later playlist with no groups does not recheck
					// this playlist's clips.
					clipList.Clear();
					clipList = null;
				}
			}
			
			// 不正なレイヤー配置があればエラー進行可能設定であればERROR出力
			if ( inValidPlaylist == true )
			{
				// 制約項目
				if(applicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath) //PGの場合
				{
					appResult.Code = AuthAppResultCode.VRFY_BrowsableClipsAreNotInSameLayer;
				}
				else
				{
					appResult.Code = AuthAppResultCode.VRFY_MultiAngleClipsAreNotInSameLayer;
				}

				StringBuilder sb = new StringBuilder();
				// clipList is still the failing group here because the loop broke before clearing
				// it; each clip's BDID is appended with the AdditionalInfo_D5 format.
				for ( int i = 0; i < clipList.Count; i++ )
				{
					sb.Append(String.Format(MessageResourceAccessor.GetMessage("AdditionalInfo_D5"), ((ClipInfo)clipList[i]).BDID)); 
				}
				
				// Interrupt returns the error code with the clip list as message; otherwise the
				// error is recorded and Success is returned so later checks run.
				if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
				{
					appResult.Message = sb.ToString();
				}
				else
				{
					// エラー情報を生成
					this.SetErrorCode(ObjectType.LayoutLayer,0,appResult.Code, sb.ToString()) ;
					appResult.Code = AuthAppResultCode.Success;
				}
			}
			return appResult;
		}

		/// <summary>
		/// Gathers the clips whose placement is checked for a browsable slide-show playlist. These
		/// are every PlayItem clip of the elementary-streams type, plus the first SubPlayItem clip
		/// of each primary-audio sub path when that clip is slide-show music. Clips that do not
		/// resolve or have another type are left out. A playlist that IsNeedVerifyCheck rejects
		/// yields an empty list, which AreClipsInOneLayer accepts.
		/// </summary>
		private ArrayList GetBrowsableClipListInSamePlayList( PlayList playList )
		{	// 配置制約チェックのためのクリップリスト生成
			ArrayList clipList = new ArrayList();

			//配置制約チェックすべきか判定
			if (IsNeedVerifyCheck(playList.IsUsedContent)==false)	return clipList;

			// PlayItem配下　プレゼンテーショングラフィックスクリップ
			for ( int i = 0; i < playList.Number_of_PlayItems; i++ )
			{
				PlayItem   playItem = playList.GetPlayItemByIdx(i);
				ClipInfo clp = (ClipInfo)m_projectMgr.GetClipInfo( playItem.ClipInfoID );
				if ( clp != null && clp.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath )
				{
					clipList.Add( clp );
				}
			}

			// SubPath内プレイリスト同期ビデオクリップ　オーディオプレゼンテーションクリップ
			for ( int i = 0; i < playList.Number_of_SubPaths; i++ )
			{
				SubPath subPath = playList.GetSubPathByIdx(i);
				if ( subPath.SubPathType == SubPathType.PrimaryAudioForBrowsableSlideShow )
				{
					SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(0);
					if ( subPlayItem != null )
					{
						ClipInfo clp = (ClipInfo)m_projectMgr.GetClipInfo( subPlayItem.ClipInfoID );
						if ( clp != null && clp.ApplicationType == ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow )
						{
							clipList.Add(clp);
						}
					}
				}
			}
			
			return clipList;
		}

		/// <summary>
		/// Lists the base clip of a multi-angle PlayItem followed by each angle's clip, skipping
		/// any that do not resolve; repeats are harmless because AreClipsInOneLayer drops duplicate
		/// BDIDs.
		/// </summary>
		private ArrayList GetSeamlessMultiAngleClipList( PlayItem playItem )
		{
			ArrayList clipList = new ArrayList();
			ClipInfo clp;

			// PlayItem配下　ベースアングル
			clp = (ClipInfo)m_projectMgr.GetClipInfo( playItem.ClipInfoID );
			if ( clp != null )
			{
				clipList.Add( clp );
			}

			// PlayItem配下　マルチアングルクリップ
			for ( int i = 0; i < playItem.Number_of_angles; i++ )
			{
				PlayItem.Angle angle = playItem.GetAngle(i);
				clp = (ClipInfo)m_projectMgr.GetClipInfo( angle.ClipInfoID );
				if ( clp != null )
				{
					clipList.Add(clp);
				}
			}

			return clipList;
		}

		/// <summary>
		/// Returns false when the clips would span the layer break. It walks the physical file
		/// order from the interleave grouping and crosses off each listed clip as its M2TS entry
		/// appears. Reaching the layer-break file after at least one clip was found but before all
		/// were found means the group is split.
		/// </summary>
		private bool AreClipsInOneLayer( ArrayList clipList, LayoutLayerAsset layoutLayer )
		{
			// LayerBreakがPTSベースの場合
			if ( layoutLayer.IsLayerBreakByPTS )
			{
				int subPathBDID;
				// With a PTS-based break, the clip holding the break point is itself split across
				// layers, so any group containing it fails at once.
				m_layoutLib.GetLayerBreakPTSClipBDID( out subPathBDID );

				// サブパスが含まれているか
				for ( int j = 0; j < clipList.Count; j++ )
				{
					ClipInfo clp = (ClipInfo)clipList[j];
					if ( clp.BDID == subPathBDID )
					{
						return false;
					}
				}
			}

			// Clip BDIDs are collected without repeats, so each clip needs to be found only once
			// in the file order.
			ArrayList clipIDList = new ArrayList();
			int i;
			for ( i = 0; i < clipList.Count; i++ )
			{
				int id = ((ClipInfo)clipList[i]).BDID;
				if ( !clipIDList.Contains(id) )
				{
					clipIDList.Add(id);
				}
			}
			
			LayoutFileEntryListAsset layoutFileEntryList = m_projectMgr.GetLayoutFileEntryListAsset();
			// Runs before LayerBreakFileID is read in the loop below.
			m_layoutLib.GetLayerBreakFileEntry( layoutFileEntryList, layoutLayer );	// LayerBreak位置取得
			
			InterleaveGroupingAsset interleaveGrouping = m_projectMgr.GetInterleaveGroupingAsset();
			ArrayList seq = interleaveGrouping.GetPhysicalFileSequence();

			// Becomes true once any listed clip has been seen earlier in the file order.
			bool inLayer1 = false;
			for( i = 0; i < seq.Count; i++ )
			{
				int fileEntryID = (int)seq[i];

				// Example: clips 5 and 7 with order 5, break, 7. Clip 5 sets the flag and leaves 7
				// outstanding, so reaching the break returns false. With order 5, 7, break, clip 7
				// empties the list and true is returned before the break. A break before both
				// clips also passes.
				if( fileEntryID == layoutLayer.LayerBreakFileID)
				{
					if( inLayer1 )
					{
						if( clipIDList.Count > 0 )
						{
							return false;
						}
					}
				}

				LayoutFileEntry fileEntry = m_layoutLib.GetLayoutFileEntry( layoutFileEntryList, fileEntryID );
				if( fileEntry.FileType != BDROM_FILETYPE.M2TS )
				{
					continue;
				}

				// The M2TS entry's TitleName is read as the clip BDID to match against the list;
				// entries of other types were skipped above.
				int id = System.Convert.ToInt32(fileEntry.TitleName);
				if( clipIDList.Contains(id) )
				{
					inLayer1 = true;
					clipIDList.Remove(id);
					if( clipIDList.Count == 0 )
					{
						return true;
					}
				}
			}

			// Also reached when some listed clips never appear in the file order.
			return true;
		}

		/// <summary>
		/// Requires all applications in all BD-J objects to share one organization ID, and the
		/// first ID seen becomes the reference. The first application with another ID is reported
		/// with its object's name and ID, its index in the table and its ID. The method then
		/// returns without looking further, in both modes. Example: IDs 1, 1, 2 fail at the third
		/// application.
		/// </summary>
		private AuthAppResult VerifyBDJO()
		{
			AuthAppResult			appResult = new AuthAppResult( AuthAppResultCode.Success );
			ArrayList bdjList = new ArrayList();

			// 複数BDJO使用チェック
			ArrayList BDJObjectList = m_projectMgr.GetBDJObjectAll();
			for ( int i = 0; i < BDJObjectList.Count; i++ )
			{
				BDJObject bdjObj = (BDJObject)BDJObjectList[i];
				// BDJOは単体でBD-Jアプリケーションだが、organization_idの設定値が同じでないといけない
				BDJApplication[] bdjApplist = bdjObj.ApplicationManagementTable.Applications;
				for ( int j = 0; j < bdjApplist.Length; j++ )
				{
					uint organization_id = bdjApplist[j].ApplicationIdentifier.OrganizationID;
					if ( !bdjList.Contains(organization_id) )
					{
						if ( bdjList.Count > 0 )
						{
							// organization_idの不一致
							string strMessage = MessageResourceAccessor.GetMessage("AdditionalInfo_BDJOInfo");
							string strTitle	  = String.Format( strMessage, bdjObj.Name, bdjObj.ID, j, organization_id );

							appResult.Code = AuthAppResultCode.VRFY_WARNING_BDJOOrganizationIDMismatch;
							if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
							{
								appResult.Message = strTitle;
							}
							else
							{
								// エラー情報を生成
								this.SetErrorCode(ObjectType.LayoutLayer, 0,
									appResult.Code, strTitle.ToString()) ;
								// Reset after recording so VerifyLayoutAll goes on to the next
								// check.
								appResult.Code = AuthAppResultCode.Success;
							}
							return appResult;							
						}
						else
						{	// 初回だから追加
							bdjList.Add(organization_id);
						}
					}
				}
			}

			return appResult;
		}		

		#endregion

		#region 再生コンテンツチェック用メソッド
		/// <summary>
		/// Movieプロジェクトから再生コンテンツ妥当性チェックを行う
		/// </summary>
		public AuthAppResult VerifySelectedContents()
		{
			// Keyed by BDID so each playlist appears once: used playlists first, then referenced
			// ones not yet present.
			Hashtable targetPlayListTb = new Hashtable();

			// 使用フラグの立っているプレイリストを対象にする
			ArrayList playListList = this.m_projectMgr.GetPlayListAll();
			if( playListList != null )
			{
				foreach( PlayList playList in playListList )
				{
					if( playList.IsUsedContent == true )	targetPlayListTb.Add( playList.BDID, playList );
				}
				playListList.Clear();
			}

			// 再生コンテンツチェック
			{
				//ナビゲーションコマンドから参照されているプレイリストを取得
				ArrayList refPlayListIDList = GetReferencedPlayListBDIDs();
			
				foreach( int bdid in refPlayListIDList )
				{
					// Referenced playlists are added whether or not they are used, which lets the
					// checks below find referenced content not flagged as used; BDIDs with no
					// playlist are skipped.
					if( !targetPlayListTb.ContainsKey(bdid) )
					{
						PlayList playList = this.m_projectMgr.GetPlayListByBDID(bdid) as PlayList;
						if( playList != null )
						{
							targetPlayListTb.Add( playList.BDID, playList );
						}
					}
				}

				ArrayList targetPlayLists = new ArrayList();
				targetPlayLists.AddRange(targetPlayListTb.Values);
				targetPlayListTb.Clear();

				// 再生コンテンツチェック(プレイリストチェック)
				AuthAppResult authAppRet = VerifyPlayListUsedState(targetPlayLists);
				try
				{
					// Interrupt returns the playlist check's failure before the clip check runs;
					// in other modes both checks run and record, and the clip check's result is
					// returned.
					if ( !authAppRet.IsResultSuccess && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
					{
						return authAppRet;
					}

					// 再生コンテンツチェック(クリップインフォチェック)
					authAppRet = VerifyClipInfoUsedState(targetPlayLists);
					if ( !authAppRet.IsResultSuccess && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
					{
						return authAppRet;
					}

					return authAppRet;
				}
				finally
				{
					// The working list is emptied on every exit path, including the early return.
					if(targetPlayLists!=null)
					{
						targetPlayLists.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Flags every playlist in the list whose IsUsedContent is false, naming it in the record.
		/// The record is written before the Interrupt test, so in Interrupt mode the first offender
		/// is both recorded and returned as the code.
		/// </summary>
		private AuthAppResult VerifyPlayListUsedState(ArrayList playLists)
		{
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
			foreach( PlayList pl in playLists )
			{
				if( !pl.IsUsedContent )
				{
					this.SetErrorCode(ObjectType.PlayList, pl.ID, AuthAppResultCode.VRFY_RefContentIsNotContainUsedContent, pl.Name);
					// 途中で中断設定なら
					if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
					{
						appResult.Code = AuthAppResultCode.VRFY_RefContentIsNotContainUsedContent;
						break;
					}
				}
			}
			return appResult;
		}

		/// <summary>
		/// Wraps a single playlist in a list for the list overload.
		/// </summary>
		private AuthAppResult VerifyClipInfoUsedState(PlayList playList)
		{
			ArrayList playLists = new ArrayList();
			playLists.Add(playList);
			return this.VerifyClipInfoUsedState(playLists);
		}

		/// <summary>
		/// Gathers the clip IDs referenced by all given playlists without repeats, then flags each
		/// clip the project does not mark as used content. As with playlists, the record is written
		/// first and Interrupt stops after the first offender.
		/// </summary>
		private AuthAppResult VerifyClipInfoUsedState(ArrayList playLists)
		{
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			// クリップインフォをリストアップする
			ArrayList idList = new ArrayList();
			foreach( PlayList playList in playLists )
			{
				foreach( long assetId in this.GetReferencedClipIDs(playList) )
				{
					if(! idList.Contains(assetId)) idList.Add(assetId);
				}
			}

			// クリップインフォをチェックする
			foreach( long assetId in idList )
			{
				if( !this.m_projectMgr.GetIsUsedContentFlag(assetId, ObjectType.ClipInfo) )
				{
					this.SetErrorCode(ObjectType.ClipInfo, assetId,
							AuthAppResultCode.VRFY_RefContentIsNotContainUsedContent, this.m_projectMgr.GetObjectName(assetId));
					// 途中で中断設定なら
					if( m_option == BDSpecVerifier.VerifyErrorOption.Interrupt )
					{
						appResult.Code = AuthAppResultCode.VRFY_RefContentIsNotContainUsedContent;
						break;
					}
				}
			}

			return appResult;
		}
		#endregion

		#region 参照Asset取得用メソッド
		/// <summary>
		/// Union of playlist BDIDs referenced by navigation commands and by BD-J objects, in that
		/// order, with repeats dropped.
		/// </summary>
		public ArrayList GetReferencedPlayListBDIDs()
		{
			ArrayList retList = this.GetReferencedPlayListBDIDsByNaviCmd();
			foreach( int bdid in this.GetReferencedPlayListBDIDsByBDJO() )
			{
				if(!retList.Contains(bdid)) retList.Add(bdid);
			}

			return retList;
		}

		/// <summary>
		/// Scans every command of every navigation command list for title jumps and playlist plays;
		/// only operands held as immediate values give a BDID, and others are skipped.
		/// </summary>
		private ArrayList GetReferencedPlayListBDIDsByNaviCmd()
		{
			ArrayList retList = new ArrayList();

			ArrayList naviCmdListList = this.m_projectMgr.GetNaviCmdListAll();
			foreach( NaviCmdList naviCmdList in naviCmdListList )
			{
				for( int numOfNaviCmd=0; numOfNaviCmd<naviCmdList.Number_of_NaviCmd; numOfNaviCmd++ )
				{
					NaviCmdUIInf naviCmdUIInf = new NaviCmdUIInf();
					naviCmdList.GetNaviCmdUIInf(numOfNaviCmd, ref naviCmdUIInf);
					if( naviCmdUIInf.type == NaviCmdType.JumpTitle 
						|| naviCmdUIInf.type == NaviCmdType.JumpTitle
						|| naviCmdUIInf.type == NaviCmdType.PlayPL )
					{
						if( naviCmdUIInf.operand1.OperandType == NaviCmdOperandType.ImmediateValue )
						{
							int bdid = Convert.ToInt32(naviCmdUIInf.operand1.Val);
							if(!retList.Contains(bdid)) retList.Add(bdid);
						}
					}
				}
			}

			return retList;
		}

		/// <summary>
		/// Takes each BD-J object's accessible playlist entries and converts their file name values
		/// to BDIDs, dropping repeats.
		/// </summary>
		private ArrayList GetReferencedPlayListBDIDsByBDJO()
		{
			ArrayList retList = new ArrayList();

			ArrayList bdjObjList = this.m_projectMgr.GetBDJObjectAll();
			foreach( BDJObject bdjObj in bdjObjList )
			{
				foreach( BDJAccessiblePlayList playList in bdjObj.TableOfAccessiblePlayLists.AccessiblePlayLists )
				{
					int bdid = Convert.ToInt32(playList.PlayListFileNameValue);
					if(!retList.Contains(bdid)) retList.Add(bdid);
				}
			}

			return retList;
		}

		/// <summary>
		/// Collects the ClipInfo IDs a playlist refers to: each PlayItem's own clip when HasClip is
		/// set, every angle clip, and every clip entry of every SubPlayItem. PlayItem and angle IDs
		/// are added without repeats, but sub path clip IDs are appended as found, so the list can
		/// hold duplicates; VerifyClipInfoUsedState removes them.
		/// </summary>
		public ArrayList GetReferencedClipIDs(PlayList playList)
		{
			ArrayList retList = new ArrayList();;
		
			// PlayListからClipInfoを取得
			for( int i=0; i<playList.Number_of_PlayItems; i++ )
			{
				PlayItem playItem = playList.GetPlayItemByIdx(i);

				// PlayItemで参照しているIDを所得
				if( playItem.HasClip && !retList.Contains(playItem.ClipInfoID) ){
					retList.Add(playItem.ClipInfoID);
				}

				// PlayItemで参照するAngle内で参照するIDを所得
				for( int j=0; j<playItem.Number_of_angles; j++ )
				{
					PlayItem.Angle angle = playItem.GetAngle(j);
					if(!retList.Contains(angle.ClipInfoID)) retList.Add(angle.ClipInfoID);
				}
			}

			// PlayListで参照するSubPlayItemで参照するIDを取得
			for( int i=0; i<playList.Number_of_SubPaths; i++ )
			{
				SubPath subPath = playList.GetSubPathByIdx(i);
				for( int j=0; j<subPath.Number_of_SubPlayItems; j++ )
				{
					SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(j);
					for( int n=0; n<subPlayItem.Number_of_Clip_entries; n++ )
					{
						retList.Add( subPlayItem.GetClipID(n) );
					}
				}
			}

			return retList;
		}
		#endregion

		#region 共通インターフェース
		/// <summary>
		/// Verification the layout
		/// </summary>
		public void OutPutLog()
		{
			// Prints records in the order they were recorded.
			foreach( BDSpecVerifier.ErrorStatus eror in m_errorList )
			{
				OutputLogWindow( eror );
			}
		}

		/// <summary>
		/// Show error log window
		/// </summary>
		/// <param name="error"></param>
		private void OutputLogWindow( BDSpecVerifier.ErrorStatus error )
		{
			// Turns one record into a log line. Each known code has a plain resource message and a
			// _WithInfo variant that takes the record's additional info; the variant is used only
			// when that info is non-empty.
			string strMessage;
			string strInfo = "";
			bool bInfo = false;

			if( error.addtionalInfo != null && 0 < error.addtionalInfo.Length )
			{
				// 追加情報が格納された場合
				bInfo = true;
				strInfo = error.addtionalInfo;
			}

			// エラー内容により表示を変更する
			switch( error.errCode )
			{
				case AuthAppResultCode.VRFY_WARNING_SizeOfLayer0IsTooLarge:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("SizeOfLayer0IsTooLarge_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("SizeOfLayer0IsTooLarge");
					}
					break;

				case AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsTooLarge:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("SizeOfLayer1IsTooLarge_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("SizeOfLayer1IsTooLarge");
					}
					break;

				case AuthAppResultCode.VRFY_WARNING_SizeOfLayer1IsLargerThanSizeOfLayer0:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("SizeOfLayer1IsLargerThanSizeOfLayer0_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("SizeOfLayer1IsLargerThanSizeOfLayer0");
					}
					break;

				case AuthAppResultCode.VRFY_TotalSizeOfJarFilesIsTooLarge:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("TotalSizeOfJarFilesIsTooLarge_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("TotalSizeOfJarFilesIsTooLarge");
					}
					break;

				case AuthAppResultCode.VRFY_JarFileSizeIsTooLarge:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("JarFileSizeIsTooLarge_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("JarFileSizeIsTooLarge");
					}
					break;

				case AuthAppResultCode.VRFY_WARNING_BDJOOrganizationIDMismatch:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("BDJOOrganizationIDMismatch_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("BDJOOrganizationIDMismatch");
					}
					break;

				// This message always takes the object type and asset ID as well, with an empty
				// string in place of missing info.
				case AuthAppResultCode.VRFY_RefContentIsNotContainUsedContent:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("RefContentIsNotContainUsedContent"), error.objectType, error.assetID, strInfo);
					}
					else
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("RefContentIsNotContainUsedContent"), error.objectType, error.assetID, "");
					}
					break;

				case AuthAppResultCode.VRFY_BrowsableClipsAreNotInSameLayer:
					if( bInfo )
					{
						strMessage = string.Format(MessageResourceAccessor.GetMessage("BrowsableClipsAreNotInSameLayer_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("BrowsableClipsAreNotInSameLayer");
					}
					break;

				case AuthAppResultCode.VRFY_MultiAngleClipsAreNotInSameLayer:
					if( bInfo )
					{
						strMessage = string.Format(MessageResourceAccessor.GetMessage("MultiAngleClipsAreNotInSameLayer_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("MultiAngleClipsAreNotInSameLayer");
					}
					break;

				case AuthAppResultCode.Error:
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("UndefinedError_WithInfo"), strInfo);
					}
					else
					{
						strMessage = MessageResourceAccessor.GetMessage("UndefinedError");
					}
					break;
				// Unlisted codes are shown by their numeric value.
				default:
					// エラーコード不明
					if( bInfo )
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("UnknownErrorCode_WithInfo"), (int)error.errCode, strInfo);
					}
					else
					{
						strMessage = String.Format(MessageResourceAccessor.GetMessage("UnknownErrorCode"), (int)error.errCode);
					}
					break;
			}
			// ログ表示
			LogCtrl.OutPut( m_logWindowType, LogType.Error, strMessage);
		}

		/// <summary>
		/// Appends one record; the message becomes the additional info that OutputLogWindow checks
		/// for emptiness.
		/// </summary>
		private void SetErrorCode(ObjectType objectType, long assetID, AuthAppResultCode errCode, string message)
		{
			BDSpecVerifier.ErrorStatus errorState = new  BDSpecVerifier.ErrorStatus();
			errorState.objectType		= objectType;
			errorState.assetID			= assetID;
			errorState.errCode			= errCode;
			errorState.addtionalInfo	= message;
			m_errorList.Add( errorState );
		}

		/// <summary>
		/// Error Code list
		/// </summary>
		public System.Collections.ArrayList ErrorList
		{
			get
			{
				return m_errorList;
			}
		}

		/// <summary>
		/// Log window type
		/// </summary>
		public LogWindowType OutputLogWindowType
		{
			set
			{
				m_logWindowType = value;
			}
			get
			{
				return m_logWindowType;
			}
		}
		#endregion
	}
}
