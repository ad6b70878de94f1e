/*
 * Builds one in-memory XML document of movie playlist (MPLS) data through a BdAuthoringAccessXml
 * object and saves it with WriteMoviePlaylist. Calls follow an order: AddMoviePlayListFile makes
 * the MoviePlayListFile root, AddMpls adds an MPLS element with zeroed counters and empty loop
 * containers, and AddPlayItem, AddSubPath and AddPlMark fill those containers. The per-PlayItem
 * methods reach their target by MPLS file name plus a zero-based PlayItem index. Counts such as
 * number_of_PlayItems are stored as element values in the document and are read and raised there.
 * Each public Add method catches every exception and reports any failure, limit or rejected input
 * as false.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// One instance holds one document. All Add methods write into the same DOM through the access
	/// field, and the two search helpers are the only way they locate an MPLS or a PlayItem.
	/// Dispose ends the instance's useful life.
	/// </summary>
	public class MoviePlaylistWriter
	{
		// アクセスクラスのインスタンス
		private BdAuthoringAccessXml access;
        /// <summary>
        /// Maps an MPLS FileName string to the element AddMpls created for it. SearchNodeInMpls and
        /// SearchNodePlayItem look here before falling back to an XPath query. Entries are only
        /// added, never removed. The Hashtable indexer returns null for an unknown key, and that
        /// null is what sends the helpers to the XPath path.
        /// </summary>
        private Hashtable           m_nodeTable;

        /// <summary>
        /// Number of MPLS skeletons AddMpls has finished. It is raised only after a complete build
        /// and is checked against a cap of 2000 before any other work, so calls that fail do not
        /// use up the quota.
        /// </summary>
        private int m_mplsCount = 0;

		//============================================
		//コンストラクタ
		//============================================
		public MoviePlaylistWriter()
		{
			// The access object owns the whole DOM. Every Add method writes through it and
			// WriteMoviePlaylist saves it, so its contents are the writer's output.
			access = new BdAuthoringAccessXml();
            // The cache starts empty. Before the first AddMpls, every lookup goes through XPath.
            m_nodeTable = new Hashtable();
        }




		//============================================
		//破棄する
		//============================================
		public void Dispose()
		{
			// The null check makes a second Dispose call a no-op. After Dispose the Add methods
			// hit a null access reference inside their try blocks and return false.
			// WriteMoviePlaylist has no catch, so it would throw instead.
			if( access != null)
			{
				// Clearing the DOM before dropping the reference releases the document the access
				// object holds, not only this writer's link to it.
				access.ClearDom();
				access = null;
			}
		}



        //============================================
        //Playlistファイルの情報を追加する
        //============================================
		public bool AddMoviePlayListFile( MoviePlaylistFile moviePlayListFile)
		{
			// ret becomes true only when a new root is created. A call that finds an existing root
			// returns false and leaves the root's attributes as they were.
			bool			ret = false;
			DbNode			node;

			try
			{
				// A null version is rejected before any namespace or settings change reaches the
				// DOM, so a rejected call leaves the access object untouched.
				if( moviePlayListFile.GetVersion() == null)
				{
					return	false;
				}
				// The xsi namespace is registered before the root search. Every call that passes
				// the version check registers it again, including calls that then find an existing
				// root.
				access.AddNamespaceInfo( "xsi", "http://www.w3.org/2001/XMLSchema-instance" );
				
				// Settings handed to the access layer: elements are namespace-qualified,
				// attributes are not, and the namespace URI and prefix are both null. SetXmlInfo
				// applies them before the root is searched for or created.
				XmlInfo xmlInfo = new XmlInfo();
				xmlInfo.isQualifiedAttribute = false;
				xmlInfo.isQualifiedElement  = true;
				xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
				xmlInfo.xmlNamespaceInfo.xmlPrefix = null;

				access.SetXmlInfo( xmlInfo);

				DbNode		topNode;
				// A MoviePlayListFile element is looked up first, so repeated calls never create a
				// second root.
				topNode = access.SearchElement( null, "MoviePlayListFile", null, null, null, true);

				if( topNode == null)
				{
					node = access.CreateElement( "MoviePlayListFile");
					
					// The returned node receives the attributes. The element is attached with a
					// null parent, and the later searches that start from null find it there.
					topNode = access.AddElement( node, null);
					// Version, namespace declarations and schema location are written only when
					// the root is created. A later call with a different version changes nothing.
					topNode.SetAttributeText( "Version", moviePlayListFile.GetVersion() );
					access.SetNamespaceDeclare( topNode );
					access.SetSchemaLocation( moviePlayListFile.GetSchemaLocation(), topNode );

					ret = true;
				}
			}
			catch
			{
			}

			// Any exception inside the try leaves ret false, so a caller cannot tell a thrown
			// error from a refused call.
			return	ret;
		}


		//============================================
        //MPLSの情報を追加する
		//============================================
		public bool AddMpls( Mpls mpls)
		{
			bool	ret = false;

			try
			{
                // The cap is checked before the input is read. Example: after 2000 successful
                // AddMpls calls, m_mplsCount is 2000 and the next call returns false immediately,
                // whatever it passes.
                if (2000 <= m_mplsCount )
                {
                    return false;
                }
                
                // Required input: type indicator, version number and file name must be non-null,
                // and the playback type and random-access flag must be marked as set. The
                // extension data start address and playback count are optional and are written
                // only when their own flags are set.
                if (mpls.GetTypeIndicator() == null || mpls.GetVersionNumber() == null ||  
                    mpls.IsPlayListPlaybackTypeFlg() == false || mpls.IsPlayListRandomAccessFlagFlg() == false ||
                    mpls.GetFileName() == null )
                {
                    return false;
                }


                DbNode node;
                // A null element name makes the helper return the MPLS element itself. It looks in
                // the cache first and then matches by the FileName attribute. If an MPLS with this
                // file name already exists, the if below is skipped and the method returns false
                // without touching the document.
                DbNode mplsNode = SearchNodeInMpls( null, mpls.GetFileName() );
                if( mplsNode == null)
                {
                	// The element is cached under its file name before it is attached under the
                	// root.
                	node = access.CreateElement( "MPLS");
                    
					// Hashtable.Add throws ArgumentException on a duplicate key. ContainsKey keeps
					// an entry that is already present and avoids that throw.
					if( m_nodeTable.ContainsKey( mpls.GetFileName()) == false )
					{
						m_nodeTable.Add( mpls.GetFileName(), node );
					}
					

                	// The MPLS goes under the root made by AddMoviePlayListFile. The XPath
                	// fallback in the search helpers looks for MPLS elements only beneath that
                	// root.
                	DbNode topNode = access.SearchElement( null, "MoviePlayListFile", null, null, null, true);

                    mplsNode = access.AddElement( node, topNode);

                	// The FileName attribute is the key that the XPath fallback in
                	// SearchNodeInMpls and SearchNodePlayItem matches on. Every later method that
                	// takes a fileName relies on it.
                	mplsNode.SetAttributeText( "FileName", mpls.GetFileName());
                	access.AddTextElement( "type_indicator", mpls.GetTypeIndicator() , mplsNode);
                	access.AddTextElement( "version_number", mpls.GetVersionNumber() , mplsNode);

                    // The optional start address sits right after version_number. Children
                    // appended in this method appear in the output in the order of these calls.
                    if (mpls.IsExtensionDataStartAddressFlg() == true)
                    {
                    	access.AddValueElement( "ExtensionData_start_address", mpls.GetExtensionDataStartAddress() , mplsNode);
                	}


					//	AppInfoPlayList
                	node = access.CreateElement( "AppInfoPlayList");
                    // AppInfoPlayList holds the playback type, the select element, and the
                    // random-access and mixer flags. AddAppInfoUoMaskTable later finds this
                    // element by name and inserts its mask table relative to
                    // Select_PlayList_playback_type inside it.
                    DbNode appInfoPlayListNode = access.AddElement( node, mplsNode);

                	access.AddValueElement( "PlayList_playback_type", mpls.GetPlayListPlaybackType() , appInfoPlayListNode);
                    
                	// The select element is always created, even when it stays empty.
                	// AddAppInfoUoMaskTable uses it as a reference node and needs it to exist.
                	node = access.CreateElement( "Select_PlayList_playback_type");
                    DbNode selectPlayListPlaybackTypeNode = access.AddElement( node, appInfoPlayListNode);

                    // playback_count is the only optional child of the select element and is
                    // written only when its flag is set.
                    if (mpls.IsPlaybackCountFlg() == true)
                    {
                    	access.AddValueElement( "playback_count", mpls.GetPlaybackCount() , selectPlayListPlaybackTypeNode);
                    }
                    
                    // These three values are appended after the select element, so in the output
                    // they follow it inside AppInfoPlayList.
                    access.AddValueElement( "PlayList_random_access_flag", mpls.GetPlayListRandomAccessFlag() , appInfoPlayListNode);
                    access.AddValueElement( "audio_mix_app_flag", mpls.GetAudioMixAppFlag() , appInfoPlayListNode);
                    access.AddValueElement( "lossless_may_bypass_mixer_flag", mpls.GetLosslessMayBypassMixerFlag() , appInfoPlayListNode);

                	// An empty padding element placed between AppInfoPlayList and PlayList. The
                	// padding elements fix the order of MPLS children that later inserts rely on.
                	node = access.CreateElement( "Loop_padding_word_1");
                	access.AddElement( node, mplsNode );


					//	PlayList
                	node = access.CreateElement( "PlayList");
                    // PlayList is the node AddPlayItem and AddSubPath reach by passing "PlayList"
                    // to SearchNodeInMpls.
                    DbNode playListNode = access.AddElement( node, mplsNode);

                    // Both counters start at 0 and live in the document. AddPlayItem raises
                    // number_of_PlayItems and AddSubPath raises number_of_SubPaths through
                    // AddElementValue(1), after checking them against their caps of 999 and 255.
                    access.AddValueElement( "number_of_PlayItems", 0 , playListNode);
                    access.AddValueElement( "number_of_SubPaths", 0 , playListNode);
                    
                    //PlayItem
                    node = access.CreateElement( "Loop_PlayItem");
                	// Empty container that AddPlayItem appends PlayItem elements into. The order
                	// of those appends becomes the playItemIndex used by the per-PlayItem methods.
                	access.AddElement( node, playListNode );


                    //SubPath
                    node = access.CreateElement( "Loop_SubPath");
                	// Empty container that AddSubPath appends SubPath elements into. Like
                	// Loop_PlayItem, it is found by name, so the name must stay as it is.
                	access.AddElement( node, playListNode );


                	node = access.CreateElement( "Loop_padding_word_2");
                	// Padding between PlayList and PlayListMark, appended directly under the MPLS
                	// element.
                	access.AddElement( node, mplsNode );



                    //PlayListMark
                	node = access.CreateElement( "PlayListMark");
                    // PlayListMark is the node AddPlMark reaches through SearchNodeInMpls.
                    DbNode playListMarkNode = access.AddElement( node, mplsNode);
                    
                    // Starts at 0 and is raised once per mark by AddPlMark, which refuses new
                    // marks once it reaches 999.
                    access.AddValueElement( "number_of_PlayList_marks", 0 , playListMarkNode);

                    
                    //PL_Mark
                    node = access.CreateElement( "Loop_PL_Mark");
                	// Empty container that AddPlMark appends PL_Mark elements into.
                	access.AddElement( node, playListMarkNode );


                	node = access.CreateElement( "Loop_padding_word_3");
                	// Loop_padding_word_3 is the reference node AddExtensionData finds by name and
                	// inserts the ExtensionData element next to, so it must stay in this position.
                	access.AddElement( node, mplsNode );

                	node = access.CreateElement( "Loop_padding_word_4");
                	// The last child of the skeleton. Anything inserted relative to padding word 3
                	// lands before it.
                	access.AddElement( node, mplsNode );

                    // The count is raised only after every skeleton element above has been added.
                    // A call that throws never reaches this line and leaves the quota unchanged.
                    m_mplsCount++;
					ret = true;
				}
			}
			catch
			{
			}

			// True only for a newly built MPLS. A duplicate file name, missing required fields or
			// the cap all give false.
			return	ret;
		}




		//============================================
		//APP_INFO_PLAYLIST(UO_mask_table)の情報を追加する
		//============================================
		public bool AddAppInfoUoMaskTable( UoMaskTable uoMaskTable, String fileName)
		{
			// ret becomes true only when a new UO_mask_table is built. An existing table makes the
			// call return false.
			bool			ret = false;

			try
			{
                // Every mask flag in this list must be set. The play, pause-off and PG textST
                // change masks are optional and are written only when their flags are set. The two
                // reserved menu-call and title-search masks are written with no flag check.
                if( uoMaskTable.IsChapterSearchMaskFlg() == false ||  
                    uoMaskTable.IsTimeSearchMaskFlg() == false ||  
                    uoMaskTable.IsSkipToNextPointMaskFlg() == false ||  
                    uoMaskTable.IsSkipBackToPreviousPointMaskFlg() == false ||  
                    uoMaskTable.IsStopMaskFlg() == false ||  
                    uoMaskTable.IsPauseOnMaskFlg() == false ||  
                    uoMaskTable.IsStillOffMaskFlg() == false ||  
                    uoMaskTable.IsForwardPlayMaskFlg() == false ||  
                    uoMaskTable.IsBackwardPlayMaskFlg() == false ||  
                    uoMaskTable.IsResumeMaskFlg() == false ||  
                    uoMaskTable.IsMoveUpSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveDownSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveLeftSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveRightSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsSelectButtonMaskFlg() == false ||  
                    uoMaskTable.IsActivateButtonMaskFlg() == false ||  
                    uoMaskTable.IsSelectAndActivateMaskFlg() == false ||  
                    uoMaskTable.IsAudioChangeMaskFlg() == false ||  
                    uoMaskTable.IsAngleChangeMaskFlg() == false ||  
                    uoMaskTable.IsPopupOnMaskFlg() == false ||  
                    uoMaskTable.IsPopupOffMaskFlg() == false ||  
                    uoMaskTable.IsPgTextStEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsPgTextStStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryVideoEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryVideoStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryAudioEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryAudioStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsPipPgTextStStreamNumberChangeMaskFlg() == false )
                {
                    return false;
                }
                
				DbNode node;
                // Passing "AppInfoPlayList" returns that child of the named MPLS. The result is
                // null when AddMpls has not run for this file name, and the method then returns
                // false.
                DbNode mplsNode = SearchNodeInMpls( "AppInfoPlayList", fileName );
                if( mplsNode == null)
                {
                    return false;
                }

                // Only one mask table is allowed per AppInfoPlayList. If one exists, the if is
                // skipped and the first table stays as it was.
                DbNode uoMaskTableNode = access.SearchElement( mplsNode, "UO_mask_table", null, null, null, false);
                if( uoMaskTableNode == null)
                {
					// The new table is placed relative to Select_PlayList_playback_type, which
					// AddMpls always creates, so its position among the AppInfoPlayList children
					// does not depend on call order.
					DbNode refNode = access.SearchElement( mplsNode, "Select_PlayList_playback_type", null, null, null, false);
                	node = access.CreateElement( "UO_mask_table");
                	uoMaskTableNode = access.InsertElement( node, refNode, true);

                	// The values returned into node are never read. The order of these calls is
                	// the order of the mask elements in the output, and the optional masks slot in
                	// between their neighbours.
                	node = access.AddValueElement( "reserved_for_menu_call_mask", uoMaskTable.GetReservedForMenuCallMask() , uoMaskTableNode);
                	node = access.AddValueElement( "reserved_for_title_search_mask", uoMaskTable.GetReservedForTitleSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "chapter_search_mask", uoMaskTable.GetChapterSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "time_search_mask", uoMaskTable.GetTimeSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "skip_to_next_point_mask", uoMaskTable.GetSkipToNextPointMask() , uoMaskTableNode);
                	node = access.AddValueElement( "skip_back_to_previous_point_mask", uoMaskTable.GetSkipBackToPreviousPointMask() , uoMaskTableNode);
                    // The optional play mask goes between skip_back_to_previous_point_mask and
                    // stop_mask.
                    if (uoMaskTable.IsPlayMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_play_FirstPlay_mask", uoMaskTable.GetPlayMask() , uoMaskTableNode);
                	}
                	node = access.AddValueElement( "stop_mask", uoMaskTable.GetStopMask() , uoMaskTableNode);
                	node = access.AddValueElement( "pause_on_mask", uoMaskTable.GetPauseOnMask() , uoMaskTableNode);
                    // The optional pause-off mask goes between pause_on_mask and still_off_mask.
                    if (uoMaskTable.IsPauseOffMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_pause_off_mask", uoMaskTable.GetPauseOffMask() , uoMaskTableNode);
					}
                	node = access.AddValueElement( "still_off_mask", uoMaskTable.GetStillOffMask() , uoMaskTableNode);
                	node = access.AddValueElement( "forward_play_mask", uoMaskTable.GetForwardPlayMask() , uoMaskTableNode);
                	node = access.AddValueElement( "backward_play_mask", uoMaskTable.GetBackwardPlayMask() , uoMaskTableNode);
                	node = access.AddValueElement( "resume_mask", uoMaskTable.GetResumeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_up_selected_button_mask", uoMaskTable.GetMoveUpSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_down_selected_button_mask", uoMaskTable.GetMoveDownSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_left_selected_button_mask", uoMaskTable.GetMoveLeftSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_right_selected_button_mask", uoMaskTable.GetMoveRightSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "select_button_mask", uoMaskTable.GetSelectButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "activate_button_mask", uoMaskTable.GetActivateButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "select_button_and_activate_mask", uoMaskTable.GetSelectAndActivateMask() , uoMaskTableNode);
                	node = access.AddValueElement( "primary_audio_stream_number_change_mask", uoMaskTable.GetAudioChangeMask() , uoMaskTableNode);
                    // The optional PG textST change mask goes between the audio change mask and
                    // angle_number_change_mask.
                    if (uoMaskTable.IsPgTextStChangeMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_PG_textST_change_mask", uoMaskTable.GetPgTextStChangeMask() , uoMaskTableNode);
					}
                	node = access.AddValueElement( "angle_number_change_mask", uoMaskTable.GetAngleChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "popup_on_mask", uoMaskTable.GetPopupOnMask() , uoMaskTableNode);
                	node = access.AddValueElement( "popup_off_mask", uoMaskTable.GetPopupOffMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PG_textST_enable_disable_mask", uoMaskTable.GetPgTextStEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PG_textST_stream_number_change_mask", uoMaskTable.GetPgTextStStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_video_enable_disable_mask", uoMaskTable.GetSecondaryVideoEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_video_stream_number_change_mask", uoMaskTable.GetSecondaryVideoStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_audio_enable_disable_mask", uoMaskTable.GetSecondaryAudioEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_audio_stream_number_change_mask", uoMaskTable.GetSecondaryAudioStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PiP_PG_textST_stream_number_change_mask", uoMaskTable.GetPipPgTextStStreamNumberChangeMask() , uoMaskTableNode);
					// ret is set only inside the creation branch, so reaching this line means the
					// full table was written.
					ret = true;
				}
			}
			catch
			{
			}
			return	ret;
		}




		//============================================
		//PlayItemの情報を追加する
		//============================================
		public bool AddPlayItem( PlayItem playItem, String fileName)
		{
			// ret becomes true once the PlayItem, its select elements and its empty STN_table have
			// all been appended.
			bool			ret = false;

			try
			{
                // Clip file name and codec identifier must be non-null, and the multi-angle,
                // connection condition, STC id, IN/OUT time, random-access and still-mode values
                // must be marked as set. still_time and every multi-angle detail are optional.
                if(playItem.GetClipInformationFileName() == null || 
                    playItem.GetClipCodecIdentifier() == null || 
                    playItem.IsisMultiAngleFlg() == false ||  
                    playItem.IsConnectionConditionFlg() == false ||  
                    playItem.IsRefToStcIdFlg() == false ||  
                    playItem.IsInTimeFlg() == false ||  
                    playItem.IsOutTimeFlg() == false ||  
                    playItem.IsPlayItemRandomAccessFlagFlg() == false ||  
                    playItem.IsStillModeFlg() == false )
                {
                    return false;
                }
                
				DbNode			node;
                // "PlayList" resolves to the PlayList child of the named MPLS. It is null if
                // AddMpls was never called for this file name.
                DbNode mplsNode = SearchNodeInMpls( "PlayList", fileName );
                if( mplsNode == null)
                {
                    return false;
                }
                
                // The count element AddMpls created under PlayList. It is read as Int32, checked
                // and then raised in place.
                DbNode numOfPlayItemsNode = access.SearchElement( mplsNode, "number_of_PlayItems", null, null, null, false);

				int cnt = (int)numOfPlayItemsNode.GetElementValue(typeof(System.Int32) );
				// Cap of 999 PlayItems per MPLS. Example: with 998 already added, cnt is 998, the
				// check passes and the count becomes 999; the next call reads 999 and returns
				// false.
				if( cnt >= 999 )
				{
					return false;
				}
				// The count is raised before the PlayItem element is built, so it already includes
				// this item.
				numOfPlayItemsNode.AddElementValue(1);


				// New PlayItems are appended at the end of Loop_PlayItem, so the first one added
				// has playItemIndex 0 in SearchNodePlayItem, the second 1, and so on.
				DbNode loopPlayItemNode = access.SearchElement( mplsNode, "Loop_PlayItem", null, null, null, false);

                node = access.CreateElement( "PlayItem");
                DbNode playItemNode = access.AddElement( node, loopPlayItemNode);
                

                // The children are written in a fixed order.
                access.AddTextElement( "Clip_Information_file_name", playItem.GetClipInformationFileName(), playItemNode);
                access.AddTextElement( "Clip_codec_identifier", playItem.GetClipCodecIdentifier(), playItemNode);
                access.AddValueElement( "is_multi_angle", playItem.GetIsMultiAngle(), playItemNode);
                access.AddValueElement( "connection_condition", playItem.GetConnectionCondition(), playItemNode);
                access.AddValueElement( "ref_to_STC_id", playItem.GetRefToStcId(), playItemNode);
                access.AddValueElement( "IN_time", playItem.GetInTime(), playItemNode);
                // OUT_time is the reference node AddPlayItemUoMaskTable uses to place a PlayItem's
                // UO_mask_table, so that method depends on this element existing.
                access.AddValueElement( "OUT_time", playItem.GetOutTime(), playItemNode);
                access.AddValueElement( "PlayItem_random_access_flag", playItem.GetPlayItemRandomAccessFlag(), playItemNode);
                access.AddValueElement( "still_mode", playItem.GetStillMode(), playItemNode);

                // Select_still_mode is always created. still_time is added inside it only when its
                // flag is set.
                node = access.CreateElement( "Select_still_mode");
                DbNode selectStillModeNode = access.AddElement( node, playItemNode);

                if (playItem.IsStillTimeFlg() == true)
                {
                    access.AddValueElement( "still_time", playItem.GetStillTime(), selectStillModeNode);
                }


                // Select_is_multi_angle is always created, even for a single-angle item, and stays
                // empty unless the condition below holds.
                node = access.CreateElement( "Select_is_multi_angle");
                DbNode selectIsMultiAngleNode = access.AddElement( node, playItemNode);

                DbNode multiClipEntriesNode;
                DbNode loopAngleNode;
                DbNode angleNode;
                // Multi-angle details are written only when is_multi_angle is true, the
                // seamless-change and different-audio flags are set, and the angle list is
                // non-null and non-empty. The && order reads the list only after the flags pass.
                if (playItem.GetIsMultiAngle() == true && playItem.IsisSeamlessAngleChangeFlg() == true && 
                    playItem.IsIsDifferentAudiosFlg() == true &&
                    playItem.GetAngle() != null && playItem.GetAngle().Count != 0 )
                {
                    //MultiClip_Entry
                    node = access.CreateElement( "multi_clip_entries");
                    multiClipEntriesNode = access.AddElement( node, selectIsMultiAngleNode);


                    // number_of_angles comes from GetNumberOfAngles, not from the size of the
                    // angle list that the loop below writes.
                    access.AddValueElement( "number_of_angles", playItem.GetNumberOfAngles(), multiClipEntriesNode);
                    access.AddValueElement( "is_different_audios", playItem.GetIsDifferentAudios(), multiClipEntriesNode);
                    access.AddValueElement( "is_seamless_angle_change", playItem.GetIsSeamlessAngleChange(), multiClipEntriesNode);
                    
                    //Angle
                    node = access.CreateElement( "Loop_angle");
                    loopAngleNode = access.AddElement( node, multiClipEntriesNode);

                    // A non-generic enumerator is used, so each item is cast to Angle. An item of
                    // another type throws InvalidCastException, and the catch turns that into a
                    // false result.
                    IEnumerator angleEnum = playItem.GetAngle().GetEnumerator();
                    while(  angleEnum.MoveNext()  )
                    {
                        Angle angle = (Angle)angleEnum.Current;

                        node = access.CreateElement( "angle");
                        angleNode = access.AddElement( node, loopAngleNode);

                        // Each angle gets its clip file name, codec identifier and STC id, in that
                        // order.
                        access.AddTextElement( "Clip_Information_file_name", angle.GetClipInformationFileName() , angleNode);
                        access.AddTextElement( "Clip_codec_identifier", angle.GetClipCodecIdentifier() , angleNode);
                        access.AddValueElement( "ref_to_STC_id", angle.GetRefToStcId() , angleNode);
                    }
                    
                    // The optional secondary-video flag is appended after Loop_angle inside
                    // multi_clip_entries.
                    if (playItem.IsIsDifferentSecondaryVideoFlg() == true)
                    {
                        access.AddValueElement( "is_different_secondary_video", playItem.GetIsDifferentSecondaryVideo() , multiClipEntriesNode);
                    }
                }


                //STN_table
                node = access.CreateElement( "STN_table");
                // STN_table holds one count and one empty loop for each stream kind. The stream
                // methods find both by name under the PlayItem.
                DbNode stnTableNode = access.AddElement( node, playItemNode);

                // Each count starts at 0 and is raised by its own method: primary video by
                // AddVideoStream (cap 1), primary audio by AddAudioStream (32), PG textST by
                // AddPgTextStStream (255), IG by AddIgStream (32), secondary audio by
                // AddSecondaryAudioStream (32), secondary video by AddSecondaryVideoStream (32),
                // and the PiP count by AddPiPPgTextStStream (32).
                access.AddValueElement( "number_of_primary_video_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_primary_audio_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_PG_textST_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_IG_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_secondary_audio_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_secondary_video_stream_entries", 0 , stnTableNode);
                access.AddValueElement( "number_of_PiP_PG_textST_stream_entries_plus", 0 , stnTableNode);


                //primary_video_stream
                node = access.CreateElement( "Loop_primary_video_stream");
                // Empty container for AddVideoStream's primary_video_stream element.
                access.AddElement( node, stnTableNode );

                //primary_audio_stream
                node = access.CreateElement( "Loop_primary_audio_stream");
                // Empty container for AddAudioStream.
                access.AddElement( node, stnTableNode );

                //PG_textST_stream
                node = access.CreateElement( "Loop_PG_textST_stream");
                // Empty container shared by AddPgTextStStream and AddPiPPgTextStStream. Both
                // append PG_textST_stream elements here in call order.
                access.AddElement( node, stnTableNode );

                //IG_stream
                node = access.CreateElement( "Loop_IG_stream");
                // Empty container for AddIgStream.
                access.AddElement( node, stnTableNode );

                //secondary_audio_stream
                node = access.CreateElement( "Loop_secondary_audio_stream");
                // Empty container for AddSecondaryAudioStream. The next statement creates
                // Loop_secondary_video_stream with AddTextElement and null text, which
                // AddSecondaryVideoStream finds by name just like the others.
                access.AddElement( node, stnTableNode );

                //secondary_video_stream
                node = access.AddTextElement( "Loop_secondary_video_stream", null, stnTableNode );


                // A failure anywhere above ends in the catch, and false is returned.
                ret = true;
			}
			catch
			{
			}
			return	ret;
		}

		
		//============================================
		//UO_mask_tableの情報を追加する
		//============================================
		public bool AddPlayItemUoMaskTable( UoMaskTable uoMaskTable, String fileName, int playItemIndex)
		{
			// ret becomes true only when a new mask table is built under the chosen PlayItem.
			bool			ret = false;

			try
			{
                // The same flag checks as AddAppInfoUoMaskTable. The two methods write identical
                // mask sets and differ only in where the table is placed.
                if( uoMaskTable.IsChapterSearchMaskFlg() == false ||  
                    uoMaskTable.IsTimeSearchMaskFlg() == false ||  
                    uoMaskTable.IsSkipToNextPointMaskFlg() == false ||  
                    uoMaskTable.IsSkipBackToPreviousPointMaskFlg() == false ||  
                    uoMaskTable.IsStopMaskFlg() == false ||  
                    uoMaskTable.IsPauseOnMaskFlg() == false ||  
                    uoMaskTable.IsStillOffMaskFlg() == false ||  
                    uoMaskTable.IsForwardPlayMaskFlg() == false ||  
                    uoMaskTable.IsBackwardPlayMaskFlg() == false ||  
                    uoMaskTable.IsResumeMaskFlg() == false ||  
                    uoMaskTable.IsMoveUpSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveDownSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveLeftSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsMoveRightSelectedButtonMaskFlg() == false ||  
                    uoMaskTable.IsSelectButtonMaskFlg() == false ||  
                    uoMaskTable.IsActivateButtonMaskFlg() == false ||  
                    uoMaskTable.IsSelectAndActivateMaskFlg() == false ||  
                    uoMaskTable.IsAudioChangeMaskFlg() == false ||  
                    uoMaskTable.IsAngleChangeMaskFlg() == false ||  
                    uoMaskTable.IsPopupOnMaskFlg() == false ||  
                    uoMaskTable.IsPopupOffMaskFlg() == false ||  
                    uoMaskTable.IsPgTextStEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsPgTextStStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryVideoEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryVideoStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryAudioEnableDisableMaskFlg() == false ||  
                    uoMaskTable.IsSecondaryAudioStreamNumberChangeMaskFlg() == false ||  
                    uoMaskTable.IsPipPgTextStStreamNumberChangeMaskFlg() == false )
                {
                    return false;
                }

                
				DbNode node;
                // Resolves the PlayItem by MPLS file name and zero-based index. It is null when
                // the MPLS is unknown or the index is past the last PlayItem.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }


                // Only one table per PlayItem. If one exists, the creation branch is skipped and
                // the method returns false.
                DbNode uoMaskTableNode = access.SearchElement( playItemNode, "UO_mask_table", null, null, null, false);
                if( uoMaskTableNode == null)
                {
					// OUT_time, written by AddPlayItem, is the reference node, so the table's
					// position among the PlayItem's children is fixed by that element.
					DbNode refNode = access.SearchElement( playItemNode, "OUT_time", null, null, null, false);
                	node = access.CreateElement( "UO_mask_table");
                	uoMaskTableNode = access.InsertElement( node, refNode, true);

                	// Same element order and optional positions as in AddAppInfoUoMaskTable. Any
                	// change to one list has to be matched in the other to keep the two tables
                	// alike.
                	node = access.AddValueElement( "reserved_for_menu_call_mask", uoMaskTable.GetReservedForMenuCallMask() , uoMaskTableNode);
                	node = access.AddValueElement( "reserved_for_title_search_mask", uoMaskTable.GetReservedForTitleSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "chapter_search_mask", uoMaskTable.GetChapterSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "time_search_mask", uoMaskTable.GetTimeSearchMask() , uoMaskTableNode);
                	node = access.AddValueElement( "skip_to_next_point_mask", uoMaskTable.GetSkipToNextPointMask() , uoMaskTableNode);
                	node = access.AddValueElement( "skip_back_to_previous_point_mask", uoMaskTable.GetSkipBackToPreviousPointMask() , uoMaskTableNode);
                    // Optional play mask, placed between skip_back_to_previous_point_mask and
                    // stop_mask.
                    if (uoMaskTable.IsPlayMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_play_FirstPlay_mask", uoMaskTable.GetPlayMask() , uoMaskTableNode);
                	}
                	node = access.AddValueElement( "stop_mask", uoMaskTable.GetStopMask() , uoMaskTableNode);
                	node = access.AddValueElement( "pause_on_mask", uoMaskTable.GetPauseOnMask() , uoMaskTableNode);
                    // Optional pause-off mask, placed between pause_on_mask and still_off_mask.
                    if (uoMaskTable.IsPauseOffMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_pause_off_mask", uoMaskTable.GetPauseOffMask() , uoMaskTableNode);
					}
                	node = access.AddValueElement( "still_off_mask", uoMaskTable.GetStillOffMask() , uoMaskTableNode);
                	node = access.AddValueElement( "forward_play_mask", uoMaskTable.GetForwardPlayMask() , uoMaskTableNode);
                	node = access.AddValueElement( "backward_play_mask", uoMaskTable.GetBackwardPlayMask() , uoMaskTableNode);
                	node = access.AddValueElement( "resume_mask", uoMaskTable.GetResumeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_up_selected_button_mask", uoMaskTable.GetMoveUpSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_down_selected_button_mask", uoMaskTable.GetMoveDownSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_left_selected_button_mask", uoMaskTable.GetMoveLeftSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "move_right_selected_button_mask", uoMaskTable.GetMoveRightSelectedButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "select_button_mask", uoMaskTable.GetSelectButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "activate_button_mask", uoMaskTable.GetActivateButtonMask() , uoMaskTableNode);
                	node = access.AddValueElement( "select_button_and_activate_mask", uoMaskTable.GetSelectAndActivateMask() , uoMaskTableNode);
                	node = access.AddValueElement( "primary_audio_stream_number_change_mask", uoMaskTable.GetAudioChangeMask() , uoMaskTableNode);
                    // Optional PG textST change mask, placed before angle_number_change_mask.
                    if (uoMaskTable.IsPgTextStChangeMaskFlg() == true)
                    {
                		node = access.AddValueElement( "reserved_for_PG_textST_change_mask", uoMaskTable.GetPgTextStChangeMask() , uoMaskTableNode);
					}
                	node = access.AddValueElement( "angle_number_change_mask", uoMaskTable.GetAngleChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "popup_on_mask", uoMaskTable.GetPopupOnMask() , uoMaskTableNode);
                	node = access.AddValueElement( "popup_off_mask", uoMaskTable.GetPopupOffMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PG_textST_enable_disable_mask", uoMaskTable.GetPgTextStEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PG_textST_stream_number_change_mask", uoMaskTable.GetPgTextStStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_video_enable_disable_mask", uoMaskTable.GetSecondaryVideoEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_video_stream_number_change_mask", uoMaskTable.GetSecondaryVideoStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_audio_enable_disable_mask", uoMaskTable.GetSecondaryAudioEnableDisableMask() , uoMaskTableNode);
                	node = access.AddValueElement( "secondary_audio_stream_number_change_mask", uoMaskTable.GetSecondaryAudioStreamNumberChangeMask() , uoMaskTableNode);
                	node = access.AddValueElement( "PiP_PG_textST_stream_number_change_mask", uoMaskTable.GetPipPgTextStStreamNumberChangeMask() , uoMaskTableNode);
					// Reached only after the whole table has been written.
					ret = true;
				}
			}
			catch
			{
			}
			return	ret;
		}



		//============================================
		//プライマリビデオストリームの情報を追加する
		//============================================
		public bool AddVideoStream( VideoStream videoStream, String fileName, int playItemIndex)
		{
			// ret becomes true only when the primary video stream elements have been written.
			bool			ret = false;

			try
			{
                // Entry type, coding type, video format and frame rate must all be marked as set
                // before any type-specific check runs.
                if( videoStream.IsTypeFlg() == false ||  
                    videoStream.IsStreamCodingTypeFlg() == false ||  
                    videoStream.IsVideoFormatFlg() == false ||  
                    videoStream.IsFrameRateFlg() == false )
                {
                    return false;
                }

                // The references required depend on the entry type. Type 0x01 needs the main-clip
                // PID. Type 0x02 needs the SubPath id, SubClip entry id and sub-clip PID. Any
                // other value falls into the last branch and is checked as type 3, needing the
                // SubPath id and main-clip PID. The writing step below branches the same way, so
                // the two must be changed together.
                if( videoStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( videoStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( videoStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( videoStream.IsRefToSubPathIdFlg() == false || 
                        videoStream.IsRefToSubClipEntryIdFlg() == false || 
                        videoStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( videoStream.IsRefToSubPathIdFlg() == false || 
                        videoStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }

                
				DbNode node;
                // Locates the target PlayItem before the count is touched. An unknown file name or
                // an out-of-range index returns false with no change.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }

				//プライマリビデオストリームの<number_of_primary_video_stream_entries>の取得と検索
                DbNode numOfPrimaryVideoStreamEntriesNode = access.SearchElement( playItemNode, "number_of_primary_video_stream_entries", null, null, null, false);

				// Reads the primary video count AddPlayItem set to 0.
				int cnt = (int)numOfPrimaryVideoStreamEntriesNode.GetElementValue(typeof(System.Int32) );
				// Only one primary video stream per PlayItem. The first call sees 0 and raises it
				// to 1; every later call sees 1 and returns false.
				if( cnt >= 1 )
				{
					return false;
				}
				//プライマリビデオストリームの<number_of_primary_video_stream_entries>の更新
				numOfPrimaryVideoStreamEntriesNode.AddElementValue(1);

				//プライマリビデオストリームの<video_stream>の検索と挿入
                //すでにあるかチェックする
                DbNode existPrimaryVideoStreamNode = access.SearchElement( playItemNode, "video_stream", null, null, null, false);
                // Elements are written only when a search for an existing video_stream element
                // under the PlayItem finds nothing.
                if( existPrimaryVideoStreamNode == null)
                {
					// The container AddPlayItem created inside STN_table.
					DbNode loopPrimaryVideoStreamNode = access.SearchElement( playItemNode, "Loop_primary_video_stream", null, null, null, false);

                	// The stream is built as primary_video_stream, holding stream_entry (type plus
                	// Select_type), then stream_attributes (coding type plus
                	// Select_stream_coding_type).
                	node = access.CreateElement( "primary_video_stream");
					DbNode primaryVideoStreamNode = access.AddElement( node, loopPrimaryVideoStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, primaryVideoStreamNode);

					// The raw entry type is stored as given. A value other than 0x01 or 0x02 is
					// still stored here while the branch below writes type_3.
					access.AddValueElement( "type", videoStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    // Mirrors the validation above, so each branch only reads references the
                    // validation required.
                    if (videoStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", videoStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (videoStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", videoStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", videoStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", videoStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", videoStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", videoStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }



                    // Attributes are appended after stream_entry, so they follow it inside
                    // primary_video_stream.
                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, primaryVideoStreamNode);

                    access.AddValueElement( "stream_coding_type", videoStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);

                    // The video_stream element created here is the one the search above looks for
                    // on later calls.
                    node = access.CreateElement( "video_stream");
                    DbNode videoStreamAttri = access.AddElement( node, selectStreamCodingTypeNode);

                    // Video format and frame rate, both required by the opening check.
                    access.AddValueElement( "video_format", videoStream.GetVideoFormat() , videoStreamAttri);
                    access.AddValueElement( "frame_rate", videoStream.GetFrameRate() , videoStreamAttri);

					// Reached only in the branch that wrote the elements. If the search found an
					// existing video_stream, the method returns false.
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the one-stream limit, an existing
			// video_stream, or any exception.
			return	ret;
		}
        


		//============================================
		//セカンダリビデオストリームの情報を追加する
		//============================================
		public bool AddSecondaryVideoStream( SecondaryVideoStream videoStream, String fileName, int playItemIndex)
		{
			// ret becomes true only after the secondary video stream and both of its reference
			// lists are written.
			bool			ret = false;

			try
			{
                // The same required flags as primary video: entry type, coding type, video format
                // and frame rate.
                if( videoStream.IsTypeFlg() == false ||  
                    videoStream.IsStreamCodingTypeFlg() == false ||  
                    videoStream.IsVideoFormatFlg() == false ||  
                    videoStream.IsFrameRateFlg() == false )
                {
                    return false;
                }

                // The same type 1, 2 and 3 reference checks as AddVideoStream. Any value other
                // than 0x01 or 0x02 is validated and written as type 3.
                if( videoStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( videoStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( videoStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( videoStream.IsRefToSubPathIdFlg() == false || 
                        videoStream.IsRefToSubClipEntryIdFlg() == false || 
                        videoStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( videoStream.IsRefToSubPathIdFlg() == false || 
                        videoStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                
				DbNode node;
                // An unknown file name or a PlayItem index past the end makes the method return
                // false before the count changes.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }

                DbNode numOfSecondaryVideoStreamEntriesNode = access.SearchElement( playItemNode, "number_of_secondary_video_stream_entries", null, null, null, false);

				int cnt = (int)numOfSecondaryVideoStreamEntriesNode.GetElementValue(typeof(System.Int32) );
				// Cap of 32 secondary video streams per PlayItem. Example: the 32nd call reads 31,
				// passes and stores 32; the 33rd reads 32 and returns false.
				if( cnt >= 32 )
				{
					return false;
				}
				// The count is raised before the loop container is looked up, so it already
				// includes this stream.
				numOfSecondaryVideoStreamEntriesNode.AddElementValue(1);

                // Created by AddPlayItem with AddTextElement. Elements are written only when it is
                // found.
                DbNode loopSecondaryVideoStreamNode = access.SearchElement( playItemNode, "Loop_secondary_video_stream", null, null, null, false);

                if( loopSecondaryVideoStreamNode != null)
                {
                	// Same stream_entry and stream_attributes layout as the primary video stream,
                	// under secondary_video_stream. Two combination-info blocks follow it.
                	node = access.CreateElement( "secondary_video_stream");
					DbNode secondaryVideoStreamNode = access.AddElement( node, loopSecondaryVideoStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, secondaryVideoStreamNode);

					// The raw entry type is stored, and the branch below picks type_1, type_2 or,
					// for any other value, type_3.
					access.AddValueElement( "type", videoStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    if (videoStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", videoStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (videoStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", videoStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", videoStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", videoStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", videoStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", videoStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, secondaryVideoStreamNode);

                    access.AddValueElement( "stream_coding_type", videoStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);

                    // A video_stream attribute element is created here as well, nested the same
                    // way as in the primary stream.
                    node = access.CreateElement( "video_stream");
                    DbNode videoStreamAttri = access.AddElement( node, selectStreamCodingTypeNode);

                    access.AddValueElement( "video_format", videoStream.GetVideoFormat() , videoStreamAttri);
                    access.AddValueElement( "frame_rate", videoStream.GetFrameRate() , videoStreamAttri);


                    // Lists the secondary audio streams this secondary video can be combined with.
                    // The count is taken from the list's Count, and the loop writes one entry per
                    // item, so the two always agree. An empty list gives a count of 0 and an empty
                    // loop element.
                    DbNode combInfoSvSaNode = access.AddTextElement( "comb_info_Secondary_video_Secondary_audio", null, secondaryVideoStreamNode );
                    access.AddValueElement( "number_of_secondary_audio_ref_entries", videoStream.GetSecondaryAudioIdRefEntries().Count , combInfoSvSaNode);

                    DbNode loopSaRefNode = access.AddTextElement( "Loop_secondary_audio_ref", null, combInfoSvSaNode );
                    // Each item is unboxed with a (byte) cast, so the list must hold boxed byte
                    // values. A boxed int, for example, throws InvalidCastException, and the catch
                    // turns that into false.
                    IEnumerator saRefEnum = videoStream.GetSecondaryAudioIdRefEntries().GetEnumerator();
                    while(  saRefEnum.MoveNext()  )
                    {
                        byte id = (byte)saRefEnum.Current;

                        // Each id gets its own secondary_audio_ref wrapper holding a single
                        // secondary_audio_id_ref value.
                        DbNode saRefNode = access.AddTextElement( "secondary_audio_ref", null, loopSaRefNode );
                        access.AddValueElement( "secondary_audio_id_ref", id , saRefNode);
                    }


                    // The same pattern for PiP PG textST ids: count from the list's Count, then
                    // one PiP_PG_textST_ref per item. A null list throws when Count is read, and
                    // the method returns false.
                    DbNode combInfoSvPgNode = access.AddTextElement( "comb_info_Secondary_video_PiP_PG_textST", null, secondaryVideoStreamNode );
                    access.AddValueElement( "number_of_PiP_PG_textST_ref_entries", videoStream.GetPipPGTextSTIdRefList().Count , combInfoSvPgNode);

                    DbNode loopPgRefNode = access.AddTextElement( "Loop_PiP_PG_textST_ref", null, combInfoSvPgNode );
                    IEnumerator pgRefEnum = videoStream.GetPipPGTextSTIdRefList().GetEnumerator();
                    while(  pgRefEnum.MoveNext()  )
                    {
                        // Items must be boxed bytes here too; any other boxed type fails the
                        // unboxing cast.
                        byte id = (byte)pgRefEnum.Current;

                        DbNode pgRefNode = access.AddTextElement( "PiP_PG_textST_ref", null, loopPgRefNode );
                        access.AddValueElement( "PiP_PG_textST_id_ref", id, pgRefNode);
                    }

					// Set only inside the branch that found the loop container.
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 32-stream cap, a missing
			// container, or any exception.
			return	ret;
		}







		//============================================
		//プライマリオーディオストリームの情報を追加する
		//============================================
		public bool AddAudioStream( AudioStream audioStream, String fileName, int playItemIndex)
		{
			// ret becomes true only when the primary audio stream has been written.
			bool			ret = false;

			try
			{
                // Entry type, coding type, presentation type and sampling frequency must be marked
                // as set, and the language code must be non-null, because it is written as text
                // below.
                if( audioStream.IsTypeFlg() == false ||  
                    audioStream.IsStreamCodingTypeFlg() == false ||  
                    audioStream.IsAudioPresentationTypeFlg() == false ||  
                    audioStream.IsSamplingFrequencyFlg() == false ||  
                    audioStream.GetAudioLanguageCode() == null )
                {
                    return false;
                }

                // The same three-way reference check as the video methods. Values other than 0x01
                // and 0x02 take the type 3 path.
                if( audioStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( audioStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( audioStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( audioStream.IsRefToSubPathIdFlg() == false || 
                        audioStream.IsRefToSubClipEntryIdFlg() == false || 
                        audioStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( audioStream.IsRefToSubPathIdFlg() == false || 
                        audioStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                
				DbNode node;
                // The PlayItem is resolved before the count is read. A missing one returns false
                // with no change.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }

                DbNode numOfPrimaryAudioStreamEntriesNode = access.SearchElement( playItemNode, "number_of_primary_audio_stream_entries", null, null, null, false);

				int cnt = (int)numOfPrimaryAudioStreamEntriesNode.GetElementValue(typeof(System.Int32) );
				// Cap of 32 primary audio streams per PlayItem. A count read as 32 stops the call
				// before any change.
				if( cnt >= 32 )
				{
					return false;
				}
				// Raised before the stream is built, so the stored count already includes this
				// stream.
				numOfPrimaryAudioStreamEntriesNode.AddElementValue(1);

                // The container AddPlayItem created. Entries are appended in call order.
                DbNode loopPrimaryAudioStreamNode = access.SearchElement( playItemNode, "Loop_primary_audio_stream", null, null, null, false);

                if( loopPrimaryAudioStreamNode != null)
                {
                	// primary_audio_stream holds stream_entry and stream_attributes, in the same
                	// layout as the video streams.
                	node = access.CreateElement( "primary_audio_stream");
					DbNode primaryAudioStreamNode = access.AddElement( node, loopPrimaryAudioStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, primaryAudioStreamNode);

					access.AddValueElement( "type", audioStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    // Branch selection matches the validation above, with a final else for type 3.
                    if (audioStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", audioStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (audioStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", audioStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", audioStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", audioStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", audioStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", audioStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, primaryAudioStreamNode);

                    access.AddValueElement( "stream_coding_type", audioStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);

                    // The coding-type choice is an audio_stream element holding presentation type,
                    // sampling frequency and language code.
                    node = access.CreateElement( "audio_stream");
                    DbNode audioStreamAttri = access.AddElement( node, selectStreamCodingTypeNode);
                    
                    access.AddValueElement( "audio_presentation_type", audioStream.GetAudioPresentationType() , audioStreamAttri);
                    access.AddValueElement( "sampling_frequency", audioStream.GetSamplingFrequency() , audioStreamAttri);
                    // The language code is written as text. The null check at the top ensures a
                    // value is present.
                    access.AddTextElement( "audio_language_code", audioStream.GetAudioLanguageCode() , audioStreamAttri);
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 32-stream cap, a missing
			// container, or any exception.
			return	ret;
		}
        


		//============================================
		//セカンダリオーディオストリームの情報を追加する
		//============================================
		public bool AddSecondaryAudioStream( SecondaryAudioStream audioStream, String fileName, int playItemIndex)
		{
			// ret becomes true only after the stream and its primary-audio reference list are
			// written.
			bool			ret = false;

			try
			{
                // The same required fields as AddAudioStream, including a non-null language code.
                if( audioStream.IsTypeFlg() == false ||  
                    audioStream.IsStreamCodingTypeFlg() == false ||  
                    audioStream.IsAudioPresentationTypeFlg() == false ||  
                    audioStream.IsSamplingFrequencyFlg() == false ||  
                    audioStream.GetAudioLanguageCode() == null )
                {
                    return false;
                }

                // Three-way reference validation. Any value other than 0x01 or 0x02 is checked as
                // type 3.
                if( audioStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( audioStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( audioStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( audioStream.IsRefToSubPathIdFlg() == false || 
                        audioStream.IsRefToSubClipEntryIdFlg() == false || 
                        audioStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( audioStream.IsRefToSubPathIdFlg() == false || 
                        audioStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                
				DbNode node;
                // Resolves the target PlayItem by file name and zero-based index.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }

                DbNode numOfSecondaryAudioStreamEntriesNode = access.SearchElement( playItemNode, "number_of_secondary_audio_stream_entries", null, null, null, false);

				int cnt = (int)numOfSecondaryAudioStreamEntriesNode.GetElementValue(typeof(System.Int32) );
				// Cap of 32 secondary audio streams per PlayItem. A count of 32 returns false
				// before anything is written.
				if( cnt >= 32 )
				{
					return false;
				}
				// Raised before the stream elements are appended, so it already includes this
				// stream.
				numOfSecondaryAudioStreamEntriesNode.AddElementValue(1);

                DbNode loopSecondaryAudioStreamNode = access.SearchElement( playItemNode, "Loop_secondary_audio_stream", null, null, null, false);

                // The container AddPlayItem created. Nothing is written if it cannot be found.
                if( loopSecondaryAudioStreamNode != null)
                {
                	// secondary_audio_stream gets the stream_entry and stream_attributes layout,
                	// followed by a combination-info block.
                	node = access.CreateElement( "secondary_audio_stream");
					DbNode secondaryAudioStreamNode = access.AddElement( node, loopSecondaryAudioStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, secondaryAudioStreamNode);

					access.AddValueElement( "type", audioStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    if (audioStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", audioStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (audioStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", audioStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", audioStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", audioStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", audioStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", audioStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    // The attribute block matches AddAudioStream: presentation type, sampling
                    // frequency and language code under audio_stream.
                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, secondaryAudioStreamNode);

                    access.AddValueElement( "stream_coding_type", audioStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);

                    node = access.CreateElement( "audio_stream");
                    DbNode audioStreamAttri = access.AddElement( node, selectStreamCodingTypeNode);
                    
                    access.AddValueElement( "audio_presentation_type", audioStream.GetAudioPresentationType() , audioStreamAttri);
                    access.AddValueElement( "sampling_frequency", audioStream.GetSamplingFrequency() , audioStreamAttri);
                    access.AddTextElement( "audio_language_code", audioStream.GetAudioLanguageCode() , audioStreamAttri);


                    // Lists the primary audio streams this secondary audio can be combined with.
                    // The count is the list's Count, and exactly one entry is written per item.
                    DbNode combInfoSaPaNode = access.AddTextElement( "comb_info_Secondary_audio_Primary_audio", null, secondaryAudioStreamNode );
                    access.AddValueElement( "number_of_primary_audio_ref_entries", audioStream.GetPrimaryAudioRefEntries().Count , combInfoSaPaNode);

                    // Unlike the other loop elements in this block, this container is built with
                    // CreateElement and AddElement rather than AddTextElement with null text.
                    node = access.CreateElement( "Loop_primary_audio_ref");
					DbNode loopPaRefNode = access.AddElement( node, combInfoSaPaNode);
                    IEnumerator paRefEnum = audioStream.GetPrimaryAudioRefEntries().GetEnumerator();
                    while(  paRefEnum.MoveNext()  )
                    {
                        // Items must be boxed bytes. Any other boxed type fails the cast and makes
                        // the method return false.
                        byte id = (byte)paRefEnum.Current;

                        DbNode paRefNode = access.AddTextElement( "primary_audio_ref", null, loopPaRefNode );
                        access.AddValueElement( "primary_audio_id_ref", id, paRefNode);
                    }

					// Set only in the branch that found the container.
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 32-stream cap, a missing
			// container, or any exception.
			return	ret;
		}







		//============================================
		//プライマリPG TexSTストリームの情報を追加する
		//============================================
		public bool AddPgTextStStream( PgTextStStream pgTextStStream, String fileName, int playItemIndex)
		{
			// ret becomes true only when the PG or TextST stream entry has been written.
			bool			ret = false;

			try
			{
                // Only the entry type and coding type flags are required up front. The remaining
                // checks depend on the entry type and the coding type.
                if( pgTextStStream.IsTypeFlg() == false ||  
                    pgTextStStream.IsStreamCodingTypeFlg() == false )
                {
                    return false;
                }

                // Three-way reference validation shared with the other stream methods. Any value
                // other than 0x01 or 0x02 is checked as type 3.
                if( pgTextStStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( pgTextStStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( pgTextStStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( pgTextStStream.IsRefToSubPathIdFlg() == false || 
                        pgTextStStream.IsRefToSubClipEntryIdFlg() == false || 
                        pgTextStStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( pgTextStStream.IsRefToSubPathIdFlg() == false || 
                        pgTextStStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }

                
                // The first byte of the coding-type array decides the branch, as the existing
                // comments say: 0x90 is the PG path and any other value is the TextST path. An
                // empty array throws IndexOutOfRangeException and the catch returns false.
                if (pgTextStStream.GetStreamCodingType()[0] == 0x90)
                {
                    //PGのとき
                    if (pgTextStStream.GetPgLnguageCode() == null)
                    {
                        // The PG path needs only a language code.
                        return false;
                    }
                }
                else
                {
                    //TextSTのとき
                    if( pgTextStStream.IsCharacterCodeFlg() == false ||
                        pgTextStStream.GetTextStLanguageCode() == null )
                    {
                        // The TextST path needs a character code marked as set and a non-null
                        // TextST language code.
                        return false;
                    }
                }
                
                
				DbNode node;
                // Resolves the PlayItem only after all input checks have passed.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }


                DbNode numOfPgTextStStreamNode = access.SearchElement( playItemNode, "number_of_PG_textST_stream_entries", null, null, null, false);

				int cnt = (int)numOfPgTextStStreamNode.GetElementValue(typeof(System.Int32) );
				// Cap of 255 entries in number_of_PG_textST_stream_entries. A count of 255 stops
				// the call.
				if( cnt >= 255 )
				{
					return false;
				}
				// Raised before the elements are appended, so it already includes this entry.
				numOfPgTextStStreamNode.AddElementValue(1);


                // The container shared with AddPiPPgTextStStream. Entries from both methods are
                // interleaved in call order.
                DbNode loopPgTextStStreamNode = access.SearchElement( playItemNode, "Loop_PG_textST_stream", null, null, null, false);

                if( loopPgTextStStreamNode != null)
                {
                	// PG_textST_stream holds stream_entry and stream_attributes.
                	node = access.CreateElement( "PG_textST_stream");
					DbNode pgTextStStreamNode = access.AddElement( node, loopPgTextStStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, pgTextStStreamNode);

					access.AddValueElement( "type", pgTextStStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    if (pgTextStStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", pgTextStStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (pgTextStStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", pgTextStStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", pgTextStStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", pgTextStStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", pgTextStStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", pgTextStStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, pgTextStStreamNode);

                    // The whole coding-type array is written as the value, while only its first
                    // byte is tested below.
                    access.AddValueElement( "stream_coding_type", pgTextStStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);
                    
                    // Must use the same test as the validation above, so that the PG path writes
                    // only PG fields and the TextST path only TextST fields.
                    if (pgTextStStream.GetStreamCodingType()[0] == 0x90)
                    {
                        //PGのとき
                        node = access.CreateElement( "PG_stream");
                        DbNode pgStreamnode = access.AddElement( node, selectStreamCodingTypeNode);

                        // PG entries get only a language code, written as text.
                        access.AddTextElement( "PG_language_code", pgTextStStream.GetPgLnguageCode(), pgStreamnode);
                    }
                    else
                    {
                        //TextSTのとき
                        node = access.CreateElement( "textST_stream");
                        // TextST entries get the character code followed by the language code.
                        DbNode textStStreamnode = access.AddElement( node, selectStreamCodingTypeNode);

                        access.AddValueElement( "character_code", pgTextStStream.GetCharacterCode(), textStStreamnode);
                        access.AddTextElement( "textST_language_code", pgTextStStream.GetTextStLanguageCode(), textStStreamnode);
                    }

					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 255-entry cap, a missing
			// container, or any exception.
			return	ret;
		}


		//============================================
		//PiP PG TextSTストリームの情報を追加する
		//============================================
		public bool AddPiPPgTextStStream( PgTextStStream pgTextStStream, String fileName, int playItemIndex)
		{
			// ret becomes true only when the PiP entry has been written.
			bool			ret = false;

			try
			{
                // Validation is the same as AddPgTextStStream: required type flags, then
                // type-specific references, then the PG or TextST fields chosen by the first
                // coding-type byte.
                if( pgTextStStream.IsTypeFlg() == false ||  
                    pgTextStStream.IsStreamCodingTypeFlg() == false )
                {
                    return false;
                }

                if( pgTextStStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( pgTextStStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( pgTextStStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( pgTextStStream.IsRefToSubPathIdFlg() == false || 
                        pgTextStStream.IsRefToSubClipEntryIdFlg() == false || 
                        pgTextStStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( pgTextStStream.IsRefToSubPathIdFlg() == false || 
                        pgTextStStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }

                
                // The same 0x90 first-byte test as the primary method decides which language
                // fields must be present.
                if (pgTextStStream.GetStreamCodingType()[0] == 0x90)
                {
                    //PGのとき
                    if (pgTextStStream.GetPgLnguageCode() == null)
                    {
                        return false;
                    }
                }
                else
                {
                    //TextSTのとき
                    if( pgTextStStream.IsCharacterCodeFlg() == false ||
                        pgTextStStream.GetTextStLanguageCode() == null )
                    {
                        return false;
                    }
                }
                
                
				DbNode node;
                // Resolves the target PlayItem. An unknown file name or an index past the end
                // returns false.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }


                // This method counts in number_of_PiP_PG_textST_stream_entries_plus, not in
                // number_of_PG_textST_stream_entries, so the two counters are kept separately.
                DbNode numOfPipPgTextStStreamNode = access.SearchElement( playItemNode, "number_of_PiP_PG_textST_stream_entries_plus", null, null, null, false);

				int cnt = (int)numOfPipPgTextStStreamNode.GetElementValue(typeof(System.Int32) );
				// Cap of 32 PiP entries. A count of 32 returns false before anything changes.
				if( cnt >= 32 )
				{
					return false;
				}
				// Raised before the entry is built, so it already includes this entry.
				numOfPipPgTextStStreamNode.AddElementValue(1);


                // The entry goes into the same Loop_PG_textST_stream the primary method uses,
                // after whatever entries are already there.
                DbNode loopPgTextStStreamNode = access.SearchElement( playItemNode, "Loop_PG_textST_stream", null, null, null, false);

                if( loopPgTextStStreamNode != null)
                {
                	// The element layout is identical to a primary PG_textST_stream, so an entry's
                	// position in the shared loop is the only difference in the output.
                	node = access.CreateElement( "PG_textST_stream");
					DbNode pgTextStStreamNode = access.AddElement( node, loopPgTextStStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, pgTextStStreamNode);

					access.AddValueElement( "type", pgTextStStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    if (pgTextStStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", pgTextStStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (pgTextStStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", pgTextStStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", pgTextStStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", pgTextStStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", pgTextStStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", pgTextStStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, pgTextStStreamNode);

                    access.AddValueElement( "stream_coding_type", pgTextStStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);
                    
                    // Branches on the first coding-type byte exactly as the validation did.
                    if (pgTextStStream.GetStreamCodingType()[0] == 0x90)
                    {
                        //PGのとき
                        node = access.CreateElement( "PG_stream");
                        DbNode pgStreamnode = access.AddElement( node, selectStreamCodingTypeNode);

                        access.AddTextElement( "PG_language_code", pgTextStStream.GetPgLnguageCode(), pgStreamnode);
                    }
                    else
                    {
                        //TextSTのとき
                        node = access.CreateElement( "textST_stream");
                        DbNode textStStreamnode = access.AddElement( node, selectStreamCodingTypeNode);

                        access.AddValueElement( "character_code", pgTextStStream.GetCharacterCode(), textStStreamnode);
                        access.AddTextElement( "textST_language_code", pgTextStStream.GetTextStLanguageCode(), textStStreamnode);
                    }

					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 32-entry cap, a missing container,
			// or any exception.
			return	ret;
		}



		//============================================
		//IGストリームの情報を追加する
		//============================================
		public bool AddIgStream( IgStream igStream, String fileName, int playItemIndex)
		{
			// ret becomes true only when the IG stream has been written.
			bool			ret = false;

			try
			{
                // Entry type and coding type flags must be set, and the IG language code must be
                // non-null.
                if( igStream.IsTypeFlg() == false ||  
                    igStream.IsStreamCodingTypeFlg() == false ||  
                    igStream.GetIgLanguageCode() == null )
                {
                    return false;
                }

                // Three-way reference validation. Values other than 0x01 and 0x02 are treated as
                // type 3.
                if( igStream.GetStreamEntryType() == 0x01)
                {
                    //type=0x01
                    if( igStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                else if( igStream.GetStreamEntryType() == 0x02)
                {
                    //type=0x02
                    if( igStream.IsRefToSubPathIdFlg() == false || 
                        igStream.IsRefToSubClipEntryIdFlg() == false || 
                        igStream.IsRefToStreamPidOfSubClipFlg() == false )
                    {
                        return false;
                    }
                }
                else
                {
                    //type=0x03
                    if( igStream.IsRefToSubPathIdFlg() == false || 
                        igStream.IsRefToStreamPidOfMainClipFlg() == false )
                    {
                        return false;
                    }
                }
                
				DbNode node;
                // Resolves the PlayItem by file name and zero-based index before any change.
                DbNode playItemNode = SearchNodePlayItem( fileName, playItemIndex);
                if( playItemNode == null)
                {
                    return false;
                }

                DbNode numOfIgStreamNode = access.SearchElement( playItemNode, "number_of_IG_stream_entries", null, null, null, false);

				int cnt = (int)numOfIgStreamNode.GetElementValue(typeof(System.Int32) );
				// Cap of 32 IG streams per PlayItem.
				if( cnt >= 32 )
				{
					return false;
				}
				// Raised before the stream is written, so it already includes this stream.
				numOfIgStreamNode.AddElementValue(1);

                // The container AddPlayItem created. Entries are appended in call order.
                DbNode loopIgStreamNode = access.SearchElement( playItemNode, "Loop_IG_stream", null, null, null, false);

                if( loopIgStreamNode != null)
                {
                	// The outer IG_stream element is the loop entry.
                	node = access.CreateElement( "IG_stream");
					DbNode igStreamNode = access.AddElement( node, loopIgStreamNode);
				
                	node = access.CreateElement( "stream_entry");
                	DbNode streamEntryNode = access.AddElement( node, igStreamNode);

					access.AddValueElement( "type", igStream.GetStreamEntryType(), streamEntryNode);
               
                	node = access.CreateElement( "Select_type");
                	DbNode selectTypeNode = access.AddElement( node, streamEntryNode);

                    if (igStream.GetStreamEntryType() == 0x01)
                    {
                        //type=0x01
                        node = access.CreateElement( "type_1");
                    	DbNode type1Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", igStream.GetRefToStreamPidOfMainClip(), type1Node);
                    }
                    else if (igStream.GetStreamEntryType() == 0x02)
                    {
                        //type=0x02
                        node = access.CreateElement( "type_2");
                    	DbNode type2Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", igStream.GetRefToSubPathId(), type2Node);
                    	access.AddValueElement( "ref_to_SubClip_entry_id", igStream.GetRefToSubClipEntryId(), type2Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_subClip", igStream.GetRefToStreamPidOfSubClip(), type2Node);
                    }
                    else
                    {
                        //type=0x03
                        node = access.CreateElement( "type_3");
                    	DbNode type3Node = access.AddElement( node, selectTypeNode);

                    	access.AddValueElement( "ref_to_SubPath_id", igStream.GetRefToSubPathId(), type3Node);
                    	access.AddValueElement( "ref_to_stream_PID_of_mainClip", igStream.GetRefToStreamPidOfMainClip(), type3Node);
                    }


                    node = access.CreateElement( "stream_attributes");
                    DbNode streamAttriButesNode = access.AddElement( node, igStreamNode);

                    access.AddValueElement( "stream_coding_type", igStream.GetStreamCodingType() , streamAttriButesNode);
                    

                    node = access.CreateElement( "Select_stream_coding_type");
                    DbNode selectStreamCodingTypeNode = access.AddElement( node, streamAttriButesNode);
                    
                    // A second element also named IG_stream is created inside
                    // Select_stream_coding_type as the attribute block, so the name occurs at two
                    // depths.
                    node = access.CreateElement( "IG_stream");
                    DbNode igStreamAttri = access.AddElement( node, selectStreamCodingTypeNode);

                    // The language code checked at the top is the only attribute written.
                    access.AddTextElement( "IG_language_code", igStream.GetIgLanguageCode() , igStreamAttri);
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown PlayItem, the 32-stream cap, a missing
			// container, or any exception.
			return	ret;
		}





		//============================================
		//SubPathの情報を追加する
		//============================================
		public bool AddSubPath( SubPath subPath, String fileName)
		{
			// ret becomes true only when the SubPath and every one of its SubPlayItems have been
			// written.
			bool			ret = false;

			try
			{
                // SubPath type and repeat flag must be marked as set, and the SubPlayItem list
                // must be non-null, because its Count is written below.
                if( subPath.IsSubPathTypeFlg() == false ||  
                    subPath.IsisRepeatSubPathFlg() == false ||  
                    subPath.GetSubPlayItemList() == null )
                {
                    return false;
                }

				DbNode			node;

                // Resolves the PlayList child of the named MPLS. It is null if AddMpls was never
                // called for this file name.
                DbNode mplsNode = SearchNodeInMpls( "PlayList", fileName );
                if( mplsNode == null)
                {
                    return false;
                }

                DbNode numOfSubPathNode = access.SearchElement( mplsNode, "number_of_SubPaths", null, null, null, false);

				int cnt = (int)numOfSubPathNode.GetElementValue(typeof(System.Int32) );
				// Cap of 255 SubPaths per MPLS. A count of 255 returns false before any change.
				if( cnt >= 255 )
				{
					return false;
				}
				// Raised before the SubPath element is appended, so it already includes this
				// SubPath.
				numOfSubPathNode.AddElementValue(1);


                // The container AddMpls created. New SubPaths go at its end.
                DbNode loopSubPathNode = access.SearchElement( mplsNode, "Loop_SubPath", null, null, null, false);

                node = access.CreateElement( "SubPath");
                DbNode subPathNode = access.AddElement( node, loopSubPathNode);
                

                // Type and repeat flag come first, then the SubPlayItem count.
                access.AddValueElement( "SubPath_type", subPath.GetSubPathType(), subPathNode);
                access.AddValueElement( "is_repeat_SubPath", subPath.GetIsRepeatSubPath(), subPathNode);
                // The count is written from the list's Count before any item is added.
                // AddSubPlayItem reads this value for its own cap check.
                access.AddValueElement( "number_of_SubPlayItems", subPath.GetSubPlayItemList().Count, subPathNode);


                // Each SubPlayItem is appended into this container by AddSubPlayItem.
                node = access.CreateElement( "Loop_SubPlayItem");
                DbNode loopSubPlayItemNode = access.AddElement( node, subPathNode);

                IEnumerator subPlayItemEnum = subPath.GetSubPlayItemList().GetEnumerator();
                while(  subPlayItemEnum.MoveNext()  )
                {
                    // Each item is cast to SubPlayItem. A foreign type throws and the method
                    // returns false.
                    SubPlayItem subPlayItem = (SubPlayItem)subPlayItemEnum.Current;
                    
                    // Stops at the first SubPlayItem that AddSubPlayItem rejects and returns
                    // false. Items before it have already been appended.
                    if( AddSubPlayItem( subPlayItem, loopSubPlayItemNode, subPathNode ) == false)
                    {
                        return false;
                    }
                }

				// Reached only after every SubPlayItem was accepted.
				ret = true;
			}
			catch
			{
			}
			return	ret;
		}
        


		//============================================
		//SubPlayItemの情報を追加する
		//============SubPathのあと==================
		private bool AddSubPlayItem( SubPlayItem subPlayItem, DbNode loopSubPlayItemNode, DbNode subPathNode)
		{
			// Called only from AddSubPath. It receives the SubPath element and its
			// Loop_SubPlayItem directly instead of searching for them by file name.
			bool			ret = false;

			try
			{
                // Clip file name and codec identifier must be non-null, and the connection
                // condition, multi-clip flag, STC id, IN/OUT times, sync PlayItem id and sync
                // start PTS must be marked as set.
                if(subPlayItem.GetClipInformationFileName() == null || 
                    subPlayItem.GetClipCodecIdentifier() == null || 
                    subPlayItem.IsSpConnectionCondtionFlg() == false ||  
                    subPlayItem.IsisMultiClipEntriesFlg() == false ||  
                    subPlayItem.IsRefToStcIdFlg() == false ||  
                    subPlayItem.IsSubPlayItemInTimeFlg() == false ||  
                    subPlayItem.IsSubPlayItemOutTimeFlg() == false ||  
                    subPlayItem.IsSyncPlayItemIdFlg() == false ||  
                    subPlayItem.IsSyncStartPtsOfPlayItemFlg() == false )
                {
                    return false;
                }

				DbNode			node;

                // Reads number_of_SubPlayItems, which AddSubPath has already set to the full list
                // size.
                DbNode numOfSubPlayItemNode = access.SearchElement( subPathNode, "number_of_SubPlayItems", null, null, null, false);

				int cnt = (int)numOfSubPlayItemNode.GetElementValue(typeof(System.Int32) );
				// Because the stored value is the list size, the check depends on the list, not on
				// how many items have been appended. Example: a list of 300 SubPlayItems stores
				// 300, the first call reads 300 and returns false, and AddSubPath returns false
				// too. This method never raises the count.
				if( cnt >= 255 )
				{
					return false;
				}
				

                // Each SubPlayItem is appended at the end of the container passed in.
                node = access.CreateElement( "SubPlayItem");
                DbNode subPlayItemNode = access.AddElement( node, loopSubPlayItemNode);
                

                // Fields are written in a fixed order, from the clip name through the sync values.
                access.AddTextElement( "Clip_Information_file_name", subPlayItem.GetClipInformationFileName(), subPlayItemNode);
                access.AddTextElement( "Clip_codec_identifier", subPlayItem.GetClipCodecIdentifier(), subPlayItemNode);
                access.AddValueElement( "sp_connection_condition", subPlayItem.GetSpConnectionCondtion(), subPlayItemNode);
                access.AddValueElement( "is_multi_Clip_entries", subPlayItem.GetIsMultiClipEntries(), subPlayItemNode);
                access.AddValueElement( "ref_to_STC_id", subPlayItem.GetRefToStcId(), subPlayItemNode);
                access.AddValueElement( "SubPlayItem_IN_time", subPlayItem.GetSubPlayItemInTime(), subPlayItemNode);
                access.AddValueElement( "SubPlayItem_OUT_time", subPlayItem.GetSubPlayItemOutTime(), subPlayItemNode);
                access.AddValueElement( "sync_PlayItem_id", subPlayItem.GetSyncPlayItemId(), subPlayItemNode);
                access.AddValueElement( "sync_start_PTS_of_PlayItem", subPlayItem.GetSyncStartPtsOfPlayItem(), subPlayItemNode);


                // Select_is_multi_Clip_entries is always created and stays empty when there are no
                // sub clip entries.
                node = access.CreateElement( "Select_is_multi_Clip_entries");
                DbNode selectIsMultiClipEntriesNode = access.AddElement( node, subPlayItemNode);

                // The list must be non-null. A null list throws on Count, and the catch returns
                // false.
                System.Collections.ArrayList subClipEntryList = subPlayItem.GetSubClipEntry();
                if( subClipEntryList.Count != 0)
                {
                    // These two locals are assigned when the first entry is handled, and every
                    // later entry reuses them.
                    DbNode numOfSubClipDntriesNode = null;
                    DbNode loopSubClipEntryNode = null;

                    for(int i = 0; i < subClipEntryList.Count; i++)
                    {
                        SubClipEntry subClipEntry = (SubClipEntry)subClipEntryList[i];
                
                        // An entry missing its clip name, codec identifier or STC id flag ends the
                        // loop. Entries after it are not written, and the method still goes on to
                        // return true.
                        if(subClipEntry.GetClipInformationFileName() == null || 
                            subClipEntry.GetClipCodecIdentifier() == null || 
                            subClipEntry.IsRefToStcIdFlg() == false )
                        {
                            break;
                        }

                        // The multi_clip_entries container, its number_of_Clip_entries element and
                        // Loop_subClip_entry are created on the first entry only.
                        if( i == 0)
                        {
                            //MultiClip_Entry
                            node = access.CreateElement( "multi_clip_entries");
                            DbNode multiClipEntriesNode = access.AddElement( node, selectIsMultiClipEntriesNode);


                            //先頭のときは
                            //number_of_Clip_entries
                            numOfSubClipDntriesNode = access.AddValueElement( "number_of_Clip_entries", 1, multiClipEntriesNode);

                            //Loop_subClip_entry
                            node = access.CreateElement( "Loop_subClip_entry");
                            loopSubClipEntryNode = access.AddElement( node, multiClipEntriesNode);
                        }

                        numOfSubClipDntriesNode.AddElementValue(1);
                    
                        // One subClip_entry per accepted list item, holding clip name, codec
                        // identifier and STC id.
                        node = access.CreateElement( "subClip_entry");
                        DbNode subClipEntryNode = access.AddElement( node, loopSubClipEntryNode);

                        access.AddTextElement( "Clip_Information_file_name", subClipEntry.GetClipInformationFileName() , subClipEntryNode);
                        access.AddTextElement( "Clip_codec_identifier", subClipEntry.GetClipCodecIdentifier() , subClipEntryNode);
                        access.AddValueElement( "ref_to_STC_id", subClipEntry.GetRefToStcId() , subClipEntryNode);
                    }
                }

				// Set once the SubPlayItem fields are written, whether or not the loop above
				// stopped early.
				ret = true;
			}
			catch
			{
			}
			return	ret;
		}





		//============================================
		//PlayListMarkの情報を追加する
		//============================================
		public bool AddPlMark( PlMark plMark, String fileName)
		{
			// ret becomes true only when the PL_Mark has been appended.
			bool			ret = false;

			try
			{
                // Mark type, PlayItem reference, time stamp, ES PID and duration must all be
                // marked as set. All five are written unconditionally below.
                if( plMark.IsMarkTypeFlg() == false ||  
                    plMark.IsRefToPlayItemIdFlg() == false ||  
                    plMark.IsMarkTimeStampFlg() == false ||  
                    plMark.IsEntryEsPidFlg() == false ||  
                    plMark.IsDurationFlg() == false )
                {
                    return false;
                }

				DbNode			node;

                // Resolves the PlayListMark child of the named MPLS. It is null when the MPLS does
                // not exist.
                DbNode mplsNode = SearchNodeInMpls( "PlayListMark", fileName );
                if( mplsNode == null)
                {
                    return false;
                }

                DbNode numOfPlayListMarkNode = access.SearchElement( mplsNode, "number_of_PlayList_marks", null, null, null, false);

				int cnt = (int)numOfPlayListMarkNode.GetElementValue(typeof(System.Int32) );
				// Cap of 999 marks per MPLS. Example: the 999th mark reads 998 and stores 999; the
				// next call reads 999 and returns false.
				if( cnt >= 999 )
				{
					return false;
				}
				// Raised before the mark element is appended, so it already includes this mark.
				numOfPlayListMarkNode.AddElementValue(1);


                // The container AddMpls created. Marks stay in call order.
                DbNode loopPlayListMarkNode = access.SearchElement( mplsNode, "Loop_PL_Mark", null, null, null, false);

                node = access.CreateElement( "PL_Mark");
                DbNode playListMarkNode = access.AddElement( node, loopPlayListMarkNode);
                

                // The five values, in the order they appear in the output.
                access.AddValueElement( "mark_type", plMark.GetMarkType(), playListMarkNode);
                access.AddValueElement( "ref_to_PlayItem_id", plMark.GetRefToPlayItemId(), playListMarkNode);
                access.AddValueElement( "mark_time_stamp", plMark.GetMarkTimeStamp(), playListMarkNode);
                access.AddValueElement( "entry_ES_PID", plMark.GetEntryEsPid(), playListMarkNode);
                access.AddValueElement( "duration", plMark.GetDuration(), playListMarkNode);

				// Any exception after the count was raised ends in the catch with ret false.
				ret = true;
			}
			catch
			{
			}
			return	ret;
		}





		//============================================
		//ExtensionDataの情報を追加する
		//============================================
		public bool AddExtensionData( ExtensionData extensionData, String fileName)
		{
			// ret becomes true only when the ExtensionData element has been inserted into the
			// MPLS.
			bool			ret = false;

			try
			{
                // Both the entry list and the data-block list must be non-null, because each is
                // counted or walked below.
                if( extensionData.GetExtDataEntriesList() == null || 
                    extensionData.GetdataBlockList() == null )
                {
                    return false;
                }

                //MplsのExtensionDataは<Loop_padding_word_3>の次
                DbNode mplsNode = SearchNodeInMpls( "Loop_padding_word_3", fileName );
                // The element name passed to SearchNodeInMpls makes the helper return the
                // Loop_padding_word_3 node of the MPLS, which is the insertion reference.
                if( mplsNode == null)
                {
                    return false;
                }

               
                // ExtensionData is built detached and is inserted only at the end. An early return
                // from the entry loop therefore leaves the MPLS unchanged.
                DbNode extensionDataNode = access.CreateElement( "ExtensionData");

                if( extensionDataNode != null)
                {
                    // Length and data block start address are optional and written only when their
                    // flags are set.
                    if (extensionData.IsLengthFlg())
                    {
                        access.AddValueElement( "length", extensionData.GetLength(), extensionDataNode);
                    }
                    if (extensionData.IsDataBlockStartAdressFlg())
                    {
                        access.AddValueElement( "data_block_start_address", extensionData.GetDataBlockStartAdress(), extensionDataNode);
                    }
                    // The entry count is taken from the list's Count, and the loop writes one
                    // ext_data_entry per item.
                    access.AddValueElement( "number_of_ext_data_entries", extensionData.GetExtDataEntriesList().Count, extensionDataNode);

                    DbNode loopExtDataEntoriesNode = access.AddTextElement( "Loop_ext_data_entries", null, extensionDataNode );

                    IEnumerator extDataEntriesEnum = extensionData.GetExtDataEntriesList().GetEnumerator();
                    while(  extDataEntriesEnum.MoveNext()  )
                    {
                        ExtDataEntries extDataEntries = (ExtDataEntries)extDataEntriesEnum.Current;
                        
                        // Every entry must have both ID1 and ID2 set. The first entry without them
                        // makes the method return false before the insert, so nothing is added to
                        // the MPLS.
                        if( extDataEntries.IsId1Flg() == false|| extDataEntries.IsId2Flg() == false)
                        {
                            return false;
                        }


                        DbNode extDataEntriesNode = access.AddTextElement( "ext_data_entry", null, loopExtDataEntoriesNode );

                        // ID1 and ID2 are always written. Start address and length follow only
                        // when flagged.
                        access.AddValueElement( "ID1", extDataEntries.GetId1() , extDataEntriesNode );
                        access.AddValueElement( "ID2", extDataEntries.GetId2() , extDataEntriesNode );

                        if( extDataEntries.IsExtDataStartAdressFlg() == true)
                        {
                            access.AddValueElement( "ext_data_start_address", extDataEntries.GetExtDataStartAdress() , extDataEntriesNode );
                        }
                        if( extDataEntries.IsExtDataLengthFlg() == true)
                        {
                            access.AddValueElement( "ext_data_length", extDataEntries.GetExtDataLength() , extDataEntriesNode );
                        }
                    }


                    // An empty padding element separates the entry list from the data blocks.
                    access.AddTextElement( "Loop_padding_word", null, extensionDataNode );

                    DbNode loopDataBlockNode = access.AddTextElement( "Loop_data_block", null, extensionDataNode );

                    // With an empty block list, a single empty data_block placeholder is written.
                    // Otherwise one data_block per item is built by AddDataBlock.
                    if( extensionData.GetdataBlockList().Count == 0 )
                    {
                        access.AddTextElement( "data_block", null, loopDataBlockNode );
                    }
                    else
                    {
                        IEnumerator dataBlockEnum = extensionData.GetdataBlockList().GetEnumerator();
                        while(  dataBlockEnum.MoveNext()  )
                        {
                            DataBlock dataBlock = (DataBlock)dataBlockEnum.Current;

                            // Each item is cast to DataBlock, and AddDataBlock appends its
                            // elements under Loop_data_block.
                            AddDataBlock( dataBlock, loopDataBlockNode );
                        }
                    }


                    // Inserts the finished element relative to Loop_padding_word_3. Per the
                    // existing comment, it goes right after that node.
                    access.InsertElement( extensionDataNode, mplsNode, true );


					// Reached only after the insert.
					ret = true;
				}
			}
			catch
			{
			}
			// False for invalid input, an unknown MPLS, an entry without its IDs, or any
			// exception.
			return	ret;
		}
        


		//============================================
		//DataBlockの情報を追加する(AddExtensionDataのあと)
		//============================================
		public bool AddDataBlock( DataBlock dataBlock, DbNode loopDatablockNode)
		{
			// Public, but its loop node comes from AddExtensionData, which calls it once per
			// DataBlock.
			bool			ret = false;

			try
			{
                // Both the header list and the metadata block list must be non-null, because they
                // are walked and counted below.
                if( dataBlock.GetMetadataBlockHeaderEntriesList() == null || 
                    dataBlock.GetMetadataBlockEntriesList() == null )
                {
                    return false;
                }

                // Each block is a data_block with a single pip_metadata child that holds
                // everything else.
                DbNode dataBlockNode = access.AddTextElement( "data_block", null, loopDatablockNode );
                DbNode pipMetadataNode = access.AddTextElement( "pip_metadata", null, dataBlockNode );

                if (dataBlock.IsLengthFlg())
                {
                    access.AddValueElement( "length", dataBlock.GetLength() , pipMetadataNode );
                }

                // The metadata block count comes from the block-entry list. The header loop below
                // walks the separate header list.
                access.AddValueElement( "number_of_metadata_block_entries", dataBlock.GetMetadataBlockEntriesList().Count , pipMetadataNode );
                

                DbNode loopMetadataBlockHeaderNode = access.AddTextElement( "Loop_metadata_block_header", null, pipMetadataNode );

                IEnumerator metadataBlockHeaderEnum = dataBlock.GetMetadataBlockHeaderEntriesList().GetEnumerator();
                while(  metadataBlockHeaderEnum.MoveNext()  )
                {
                    MetaDataBlockHeader metaDataBlockHeader = (MetaDataBlockHeader)metadataBlockHeaderEnum.Current;
                    
                    // Each header needs its PlayItem reference, secondary video stream reference,
                    // timeline type, luma-key flag and display flag marked as set. The first
                    // header without them makes the method return false, leaving earlier elements
                    // in place.
                    if( metaDataBlockHeader.IsRefToPlayItemIdFlg() == false|| 
                        metaDataBlockHeader.IsRefToSecondartVideoStreamIdFlg() == false||
                        metaDataBlockHeader.IsPipTimelineTypeFlg() == false ||
                        metaDataBlockHeader.IsIsLumaKeyFlg() == false ||
                        metaDataBlockHeader.IsDisplayFlagFlg() == false )
                    {
                        return false;
                    }


                    DbNode metaDataBlockHeaderNode = access.AddTextElement( "metadata_block_header", null, loopMetadataBlockHeaderNode );

                    // The two reference ids and the timeline type come first, then a flags
                    // element.
                    access.AddValueElement( "ref_to_PlayItem_id", metaDataBlockHeader.GetRefToPlayItemId() , metaDataBlockHeaderNode );
                    access.AddValueElement( "ref_to_secondary_video_stream_id", metaDataBlockHeader.GetRefToSecondartVideoStreamId() , metaDataBlockHeaderNode );
                    access.AddValueElement( "pip_timeline_type", metaDataBlockHeader.GetPipTimelineType() , metaDataBlockHeaderNode );
                    DbNode metadataBlockFlagNode = access.AddTextElement( "flags", null, metaDataBlockHeaderNode );
                    access.AddValueElement( "is_luma_key", metaDataBlockHeader.GetIsLumaKey() , metadataBlockFlagNode );
                    // The display flag value is written under the element name trick_playing_flag.
                    access.AddValueElement( "trick_playing_flag", metaDataBlockHeader.GetDisplayFlag() , metadataBlockFlagNode );


                    // Select_luma_key is always created. Its is_luma_key_1 child with the upper
                    // limit appears only when that value is flagged.
                    DbNode selectLumaKeyNode = access.AddTextElement( "Select_luma_key", null, metaDataBlockHeaderNode );
                    if( metaDataBlockHeader.IsUpperLimitLumaKeyFlg() == true)
                    {
                        DbNode lumaKeyNode = access.AddTextElement( "is_luma_key_1", null, selectLumaKeyNode );
                        access.AddValueElement( "upper_limit_luma_key", metaDataBlockHeader.GetUpperLimitLumaKey() , lumaKeyNode );
                    }
                }
                

                // Padding between the header loop and the metadata block loop.
                access.AddTextElement( "Loop_padding_word", null, pipMetadataNode );

                DbNode loopMetadataBlockNode = access.AddTextElement( "Loop_metadata_block", null, pipMetadataNode );

                // One metadata_block per item in the block list, each holding its own list of PiP
                // metadata entries.
                IEnumerator metadataBlockEnum = dataBlock.GetMetadataBlockEntriesList().GetEnumerator();
                while(  metadataBlockEnum.MoveNext()  )
                {
                    MetaDataBlock metaDataBlock = (MetaDataBlock)metadataBlockEnum.Current;

                    DbNode metaDataBlockNode = access.AddTextElement( "metadata_block", null, loopMetadataBlockNode );
                    DbNode metadataBlockDataNode = access.AddTextElement( "metadata_block_data", null, metaDataBlockNode );

                    // The entry count is the list's Count, and one pip_metadata element is written
                    // per entry.
                    access.AddValueElement( "number_of_pip_metadata_entries", metaDataBlock.GetPipMetadataEntriesList().Count , metadataBlockDataNode );
                    
                    DbNode loopPipMetadataNode = access.AddTextElement( "Loop_pip_metadata_entries", null, metadataBlockDataNode );
                    
                    IEnumerator pipMetadataEnum = metaDataBlock.GetPipMetadataEntriesList().GetEnumerator();
                    while(  pipMetadataEnum.MoveNext()  )
                    {
                        PipMetadataEntries pipMetadataEntries = (PipMetadataEntries)pipMetadataEnum.Current;

                        // Each entry needs its time stamp, horizontal and vertical position, and
                        // scale set. A missing one makes the method return false mid-block.
                        if( pipMetadataEntries.IsPipMetadataTimeStamp() == false ||
                            pipMetadataEntries.IsPipHorizontalPositionFlg() == false ||
                            pipMetadataEntries.IsPipVerticalPositionFlg() == false ||
                            pipMetadataEntries.IsPipScaleFlg() == false )
                        {
                            return false;
                        }

                        DbNode pipMetadataNode1 = access.AddTextElement( "pip_metadata", null, loopPipMetadataNode );

                        // Time stamp first, then a pip_composition_metadata element with position
                        // and scale.
                        access.AddValueElement( "pip_metadata_time_stamp", pipMetadataEntries.GetPipMetadataTimeStamp() , pipMetadataNode1 );

                        DbNode pipCompositionMetadataNode = access.AddTextElement( "pip_composition_metadata", null, pipMetadataNode1 );

                        access.AddValueElement( "pip_horizontal_position", pipMetadataEntries.GetPipHorizontalPosition() , pipCompositionMetadataNode );
                        access.AddValueElement( "pip_vertical_position", pipMetadataEntries.GetPipVerticalPosition() , pipCompositionMetadataNode );
                        access.AddValueElement( "pip_scale", pipMetadataEntries.GetPipScale() , pipCompositionMetadataNode );
                    }
                    
                    // Each metadata block ends with its own padding element.
                    access.AddTextElement( "Loop_padding_word", null, metaDataBlockNode );
				}
                
				// Reached only when every header and metadata entry passed its checks.
				ret = true;
			}
			catch
			{
			}
			return	ret;
		}




		//============================================
		//Playlistファイルをファイルに出力する
		//============================================
		public bool WriteMoviePlaylist(String filePath)
		{
			// Unlike the Add methods, there is no catch here, so anything SaveXml throws reaches
			// the caller.
			bool		ret = false;

			// Saves the document in its current state. It can be called more than once, and each
			// call writes whatever has been added so far.
			ret = access.SaveXml( filePath);

			return	ret;
		}
        






        /// <summary>
        /// Finds an MPLS by file name and, when elemName is non-null, a node under it chosen by
        /// evaluating elemName as an XPath relative to that MPLS. Returns null when either step
        /// finds nothing.
        /// </summary>
        private DbNode SearchNodeInMpls( string elemName, string fileName)
        {
            DbNode retNode = null;
            DbNode mplsNode = null;

            // The cache hit avoids an XPath query for every MPLS built by this instance. A null or
            // unknown key gives null and falls through to the query.
            mplsNode = (DbNode)m_nodeTable[fileName];
            if( mplsNode == null)
            {
                string		xpath;
                // Example: for the file name 00001.mpls the query is
                // MoviePlayListFile/MPLS[@FileName='00001.mpls']. ToXpathLiteral picks the quoting
                // so that file names containing quotes still form a valid literal.
                xpath = "MoviePlayListFile/MPLS[@FileName=" + ToXpathLiteral( fileName ) + "]";

                mplsNode = access.SearchElementByXpath( xpath, null);
            }
            
            if( mplsNode != null)
            {
                if( elemName != null)
                {
                    // A plain name such as "PlayList" selects that child. A name for a deeper node
                    // would need a path.
                    mplsNode = access.SearchElementByXpath( elemName, mplsNode);
                }
                
                // With a null elemName the MPLS element itself is returned, which AddMpls uses as
                // its duplicate check.
                retNode = mplsNode;
            }
            
            return retNode;
        }


        /// <summary>
        /// Finds the PlayItem at a zero-based index inside an MPLS's Loop_PlayItem. Returns null
        /// when the MPLS is unknown or the index is past the last PlayItem.
        /// </summary>
        private DbNode SearchNodePlayItem(string fileName, int playItemIndex)
        {
            DbNode retNode = null;
            DbNode mplsNode = null;

            // Same cache-then-XPath lookup of the MPLS as SearchNodeInMpls.
            mplsNode = (DbNode)m_nodeTable[fileName];
            if( mplsNode == null)
            {
                string		xpath;
                xpath = "MoviePlayListFile/MPLS[@FileName=" + ToXpathLiteral( fileName ) + "]";

                mplsNode = access.SearchElementByXpath( xpath, null);
            }
            
            if( mplsNode != null)
            {
                DbNode playItemNode = null;
                // Starts at the first PlayItem. It is null when AddPlayItem has not run for this
                // MPLS.
                playItemNode = access.SearchElementByXpath("PlayList/Loop_PlayItem/PlayItem", mplsNode);
                // Steps once per index value with GetNextElement. Example: index 2 takes two steps
                // from the first PlayItem and returns the third. The uint counter and int index
                // are compared as long values.
                for(uint n=0; n < playItemIndex; n++)
                {
                    playItemNode = access.GetNextElement(playItemNode);

                    // Running out of PlayItems before the index is reached stops the loop with a
                    // null result, which the callers turn into false.
                    if (playItemNode == null)
                    {
                        break;
                    }
                }
                
                retNode = playItemNode;
            }
            
            return retNode;
        }


        //XPathの文字列リテラルを作成する
        private static string ToXpathLiteral( string value)
        {
            // With no single quote in the value, single quotes can wrap it. A null value becomes
            // two adjacent single quotes, because string concatenation treats null as nothing.
            if( value == null || value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            // A value with single quotes but no double quotes is wrapped in double quotes instead.
            // Example: it's becomes "it's".
            if( value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            // A value with both kinds of quote is split at each single quote into a concat() call.
            // Example: a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }
    }
}
