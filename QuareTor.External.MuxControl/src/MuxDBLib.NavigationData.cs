/*
 * Collects Blu-ray navigation objects and turns them into mux-interface XML objects. Titles, movie
 * objects, playlists, first playback and top menu are registered through the Set methods. The
 * GetMUXIF_ methods read those stored lists in index order and convert them, filling gaps in title
 * and movie-object IDs with placeholder entries so the output is contiguous.
 * GatherPartialMuxInformation checks UpdateFlag on the same lists and on project-manager assets.
 * It matches the BDIDs of changed objects against the names in a mux file list to decide whether
 * the database and, for disc output, the file system must be rebuilt. The Set methods must run
 * before the matching getters, and the index getters throw when first playback or top menu is
 * unset.
 */
using System;
using System.Collections;

using QuareTor.Xml.MuxMaker;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.Objects.CPS;
using static QuareTor.Objects.MUXInfo;
using QuareTor.Library.BD;
using QuareTor.Client.ProjectManager;

using Title = QuareTor.Objects.BD.Title;
using MovieObject = QuareTor.Objects.BD.MovieObject;
using PlayItem = QuareTor.Objects.BD.PlayItem;
using ClipInfo = QuareTor.Objects.BD.ClipInfo;
using SubPath = QuareTor.Objects.BD.SubPath;
using SubPlayItem = QuareTor.Objects.BD.SubPlayItem;




namespace QuareTor.External.MuxControl
{
    public partial class MuxDBLib
    {
        /// <summary>
        /// Builds updateInfo in three phases. First it collects the BDIDs of changed playlists,
        /// movie objects, titles, clips, BD-J objects and JARs. Then it raises bdinfoType for
        /// layout, metadata and font changes. Last it walks muxFileList and raises IndxType or
        /// records clip IDs only for files whose names match a changed BDID. Missing
        /// interleave-grouping, layout-file-entry or virtual-package assets throw
        /// InvalidDataException before the file list is examined.
        /// </summary>
        public void GatherPartialMuxInformation(MuxOutputType	outputType,
                                                ArrayList        muxFileList,
                                            out MuxUpdateObjectInfo	updateInfo)
        {
            // Each update list holds BDIDs. Every Contains check before Add keeps a BDID from
            // being listed twice when several child objects of the same parent are flagged.
            ArrayList updateMpls = new ArrayList();
            ArrayList updateClip = new ArrayList();
            ArrayList updateIndx = new ArrayList();
            ArrayList updateMobj = new ArrayList();
            ArrayList updateBDJO = new ArrayList();
            ArrayList updateJAR = new ArrayList();
            ArrayList updatedFont = new ArrayList();
            ArrayList updatedSound = new ArrayList();
            ArrayList muxClipAraray = new ArrayList();
            // IndxType marks changes that need the database regenerated; bdinfoType marks changes
            // that only require the file system image to be rebuilt.
            bool IndxType = false;
            bool bdinfoType = false;

            // updateInfo starts with both flags false and an empty clip list, so a call that finds
            // nothing to update still returns a fully initialised object.
            updateInfo = new MuxUpdateObjectInfo();
            updateInfo.ClipFileIDList = new ArrayList();
            updateInfo.bUpdateDB = false;
            updateInfo.bUpdateFS = false;

            //--------------------------------------------------------
            // Mux出力フラグ
            //--------------------------------------------------------
            bool bOnDisc;
            // Only file-list entries whose IsDisc equals this flag are inspected later, so
            // non-disc output ignores disc entries and vice versa.
            if (outputType == MuxOutputType.BDDisc)
                bOnDisc = true;
            else
                bOnDisc = false;

            //---------------------------
            // Playlit情報取得
            //---------------------------
            for (int i = 0; i < this.m_listPlayList.Count; i++) {
                PlayList objPlayList = (PlayList)m_listPlayList.GetByIndex(i);
                // A playlist counts as changed if it is flagged itself or if any of its play
                // items, sub paths or sub play items is flagged; the nested checks only run when
                // the playlist's own flag is clear.
                if (objPlayList.UpdateFlag) {
                    if (updateMpls.Contains(objPlayList.BDID) == false)
                        updateMpls.Add(objPlayList.BDID);
                }else{
                    for (int j = 0; j < objPlayList.Number_of_PlayItems; j++) {
                        PlayItem objPlayItem = objPlayList.GetPlayItemByIdx(j);
                        if (objPlayItem.UpdateFlag) {
                            if (updateMpls.Contains(objPlayList.BDID) == false)
                                updateMpls.Add(objPlayList.BDID);
                            // One flagged play item is enough to list the playlist, so the rest of
                            // the play items are skipped.
                            break;
                        }
                    }
                    for (int j = 0; j < objPlayList.Number_of_SubPaths; j++) {
                        SubPath objSubPath = objPlayList.GetSubPathByIdx(j);
                        if (objSubPath.UpdateFlag) {
                            if (updateMpls.Contains(objPlayList.BDID) == false)
                                updateMpls.Add(objPlayList.BDID);
                            // This break leaves the whole sub-path loop, so later sub paths are
                            // not checked, which is harmless because the playlist is already
                            // listed.
                            break;
                        }
                        for (int k = 0; k < objSubPath.Number_of_SubPlayItems; k++) {
                            SubPlayItem objSubPlayItem = objSubPath.GetSubPlayItemByIdx(k);
                            if (objSubPlayItem.UpdateFlag) {
                                if (updateMpls.Contains(objPlayList.BDID) == false)
                                    updateMpls.Add(objPlayList.BDID);
                                // This break only leaves the sub-play-item loop; the outer
                                // sub-path loop keeps going, and the Contains guard stops a second
                                // Add of the same playlist.
                                break;
                            }
                        }
                    }
                }
            }

            //---------------------------
            // Movie Object information check
            //---------------------------
            for (int i = 0; i < this.m_listMObj.Count; i++) {
                MovieObject objMObj = (MovieObject)m_listMObj.GetByIndex(i);
                // Nested ifs without braces: the BDID is added only when the object is flagged and
                // not yet in the list.
                if (objMObj.UpdateFlag)
                    if (updateMobj.Contains(objMObj.BDID) == false)
                        updateMobj.Add(objMObj.BDID);
            }
            //---------------------------
            // Title information check
            //---------------------------
            for (int i = 0; i < m_listTitle.Count; i++) {
                Title objTitle = (Title)m_listTitle.GetByIndex(i);
                if (objTitle.UpdateFlag)
                    if (updateIndx.Contains(objTitle.BDID) == false)
                        updateIndx.Add(objTitle.BDID);
            }

            // A single ClipStreamLib is reused for every clip; SetClipInfo must be called before
            // each IsClipUpdated, IsFontUpdated and IsSoundUpdated query so they test the current
            // clip.
            ClipStreamLib clipStreamLib = new ClipStreamLib(m_prjMgr);

            //---------------------------
            // Clip 情報取得
            //---------------------------
            ArrayList list = m_prjMgr.GetAllClipInfo();
            for (int i = 0; i < list.Count; i++) {
                ClipInfo clip = (ClipInfo)list[i];

                clipStreamLib.SetClipInfo(clip);
                // Clips whose stream content changed are collected here; updateClip is later
                // matched against .clpi and .m2ts names.
                if (clipStreamLib.IsClipUpdated()) {
                    if (updateClip.Contains(clip.BDID) == false)
                        updateClip.Add(clip.BDID);
                }
                if (clipStreamLib.IsFontUpdated()) {
                    // A font change is recorded without a duplicate check and, by itself, only
                    // forces a file-system rebuild through bdinfoType.
                    updatedFont.Add(clip.BDID);
                    bdinfoType = true;
                }
                // Sound changes are collected per clip, but they count only if a sound.bdmv entry
                // appears in the file list.
                if (clipStreamLib.IsSoundUpdated())
                    updatedSound.Add(clip.BDID);

                //---------------------------
                //CPSUnit更新チェック
                //---------------------------
                //Clip のCPSUnit情報取得
                CPSUnitInfoAsset objCPSUnitInfo = m_aacsInfo.GetCPSUnitInfoAssetFromClipBDID(clip.BDID);
                // A changed CPS unit marks the clip as updated even when its streams are
                // unchanged; a clip with no CPS unit (null) is skipped here.
                if (objCPSUnitInfo != null && objCPSUnitInfo.UpdateFlag)
                    if (updateClip.Contains(clip.BDID) == false)
                        updateClip.Add(clip.BDID);
            }

            InterleaveGroupingAsset objInterleavGrouping = m_prjMgr.GetInterleaveGroupingAsset();

            // The three project assets are required. Their absence stops the whole gathering with
            // an InvalidDataException carrying a localized message.
            if (objInterleavGrouping == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("CouldNotInterleavGroupingAsset"));
            }

            LayoutFileEntryListAsset objLayoutFileEntryList = m_prjMgr.GetLayoutFileEntryListAsset();

            if (objLayoutFileEntryList == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("CouldNotLayoutFileEntryListAsset"));
            }

            VirtualPackageAsset vpImageList = m_prjMgr.GetVirtualPackageAsset();
            if (vpImageList == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("CouldNotVirtualPackageAsset"));
            }

            // A change to any of the layer, volume, virtual package image, layout file entry list
            // or interleave grouping forces a file-system rebuild regardless of which files are
            // listed.
            if (this.m_layoutLayer.UpdateFlag || 
                this.m_layoutVol.UpdateFlag   ||
                vpImageList.UpdateFlag        || // VP image add in IG check
                objLayoutFileEntryList.UpdateFlag ||
                objInterleavGrouping.UpdateFlag) {
                bdinfoType = true;
            }

            //---------------------------
            // Meti情報取得
            //---------------------------
            if (m_cpCmfInfo.UpdateFlag) {
                // A change in m_cpCmfInfo likewise only affects the file system, not the database.
                bdinfoType = true;
            }

            //---------------------------
            // BDJO取得
            //---------------------------
            foreach (BDJObject bdjo in this.m_listBDJObject) {
                // BD-J object BDIDs are collected so matching .bdjo files can be found in the file
                // list below.
                if (bdjo.UpdateFlag)
                    if (updateBDJO.Contains(bdjo.BDID) == false)
                        updateBDJO.Add(bdjo.BDID);
            }

            //---------------------------
            // JAR取得
            //---------------------------
            foreach (QuareTor.Objects.BD.Jar jar in this.m_listJAR) {
                // JAR BDIDs are collected for the .jar file match below.
                if (jar.UpdateFlag)
                    if (updateJAR.Contains(jar.BDID) == false)
                        updateJAR.Add(jar.BDID);
            }

            string ext;
            string name;
            string file;

            // Each element of muxFileList is cast to LayoutFileEntry by the foreach, so an element
            // of another type throws InvalidCastException.
            foreach (LayoutFileEntry entry in muxFileList) {
                if (bOnDisc == entry.IsDisc) {

                    // For "00012.clpi" this gives ext ".clpi", name "00012" and file "00012.clpi";
                    // ext keeps its leading dot, which the comparisons below rely on.
                    ext = System.IO.Path.GetExtension(entry.FileName);
                    name = System.IO.Path.GetFileNameWithoutExtension(entry.FileName);
                    file = System.IO.Path.GetFileName(entry.FileName);

                    // Extensions are compared case-insensitively, but the base name is compared
                    // case-sensitively with the BDID padded to five digits, e.g. BDID 12 gives
                    // "00012".
                    if (String.Compare(ext, ".clpi", true) == 0) {
                        foreach (int bdid in updateClip) {
                            if (String.Compare(name, bdid.ToString("00000")) == 0) {
                                // A listed clip-information file for a changed clip requires
                                // database regeneration; one match is enough, so the search stops.
                                IndxType = true;
                                break;
                            }
                        }
                    }
                    else if (String.Compare(ext, ".mpls", true) == 0) {
                        // A listed playlist file for a changed playlist also requires database
                        // regeneration.
                        foreach (int bdid in updateMpls) {
                            if (String.Compare(name, bdid.ToString("00000")) == 0) {
                                IndxType = true;
                                break;
                            }
                        }
                    }
                    else if (String.Compare(ext, ".m2ts", true) == 0) {
                        foreach (int bdid in updateClip) {
                            if (String.Compare(name, bdid.ToString("00000")) == 0) {
                                // Matching stream files are not treated as index changes; their
                                // clip BDIDs are collected and become ClipFileIDList. A stream
                                // file listed twice adds its BDID twice.
                                muxClipAraray.Add(bdid);
                                break;
                            }
                        }
                    }
                    else if (String.Compare(ext, ".bdjo", true) == 0) {
                        // BD-J object and JAR matches only set bdinfoType, so they trigger a
                        // file-system rebuild but not a database rebuild.
                        foreach (long bdid in updateBDJO) {
                            if (String.Compare(name, bdid.ToString("00000")) == 0) {
                                bdinfoType = true;
                                break;
                            }
                        }
                    }
                    else if (String.Compare(ext, ".jar", true) == 0) {
                        foreach (long bdid in updateJAR) {
                            if (String.Compare(name, bdid.ToString("00000")) == 0) {
                                bdinfoType = true;
                                break;
                            }
                        }
                    }
                    else if (String.Compare(file, "index.bdmv", true) == 0) {
                        // index.bdmv counts as changed only when the first playback or top menu
                        // object is flagged, so SetFirstPlayback and SetTopMenu must have been
                        // called before this point.
                        if (m_objFirstPlayback.UpdateFlag || m_objTopMenu.UpdateFlag)
                            IndxType = true;
                    }
                    else if (String.Compare(file, "MovieObject.bdmv", true) == 0) {
                        // MovieObject.bdmv counts as changed when any movie object or title was
                        // flagged, because titles refer to movie objects by ID.
                        if (updateMobj.Count > 0 || updateIndx.Count > 0) {
                            IndxType = true;
                        }
                    }
                    else if (String.Compare(file, "sound.bdmv", true) == 0) {
                        // sound.bdmv only matters when at least one clip reported a sound change.
                        if (updatedSound.Count > 0)
                            bdinfoType = true;
                    }
                }
            }

            // The list contains only stream-file BDIDs that appear in both updateClip and the
            // filtered file list.
            updateInfo.ClipFileIDList = muxClipAraray;

            // The database must be rebuilt when a changed stream file is in the list or an
            // index-type file matched.
            if (muxClipAraray.Count > 0 || 
                IndxType == true) {
                updateInfo.bUpdateDB = true;
            }

            // bUpdateFS is only ever set for disc output and also covers bdinfoType. For example,
            // a font change alone on disc output gives bUpdateDB false and bUpdateFS true; the
            // same change on other output leaves both false.
            if (outputType == MuxOutputType.BDDisc) {
                if (muxClipAraray.Count > 0 || 
                    IndxType == true || 
                    bdinfoType == true) {
                    updateInfo.bUpdateFS = true;
                }
            }
        }

        /// <summary>
        /// Stores the first-playback object used by GetMUXIF_Indexes and by the index.bdmv check; a
        /// later call replaces the earlier object, and null throws.
        /// </summary>
        public void SetFirstPlayback(FirstPlayback objFirstPlayback)
        {
            if (objFirstPlayback == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("FirstPlaybackObjectIsNull"));
            }
            m_objFirstPlayback = objFirstPlayback;
        }
        /// <summary>
        /// Stores the top-menu object under the same rules as SetFirstPlayback.
        /// </summary>
        public void SetTopMenu(TopMenu objTopMenu)
        {
            if (objTopMenu == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("TopMenuObjectIsNull"));
            }

            m_objTopMenu = objTopMenu;
        }
        /// <summary>
        /// Builds the index-table file header from the MUXInfo constants and project info. First
        /// playback and top menu are checked here even though only the header is filled, so a
        /// missing one throws before any header is built.
        /// </summary>
        public IndexTableFile GetMUXIF_IndexTableFile()
        {
            if (m_objFirstPlayback == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("FirstPlaybackObjectIsNull"));
            }

            if (m_objTopMenu == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("TopMenuObjectIsNull"));
            }

            IndexTableFile fileIndx = new IndexTableFile();

            fileIndx.SetVersion( MUXIF_XMLVER);
            fileIndx.SetSchemaLocation( MUXIF_INDEXXSD);
            fileIndx.SetTypeIndicator( MUXIF_TYPE_INDX);
            fileIndx.SetVersionNumber( m_prjInfo.BDROMVersion);
            // The provider identifier falls back to an empty string when no project info is set.
            string strProvider = "";
            if (m_prjInfo != null) {
                strProvider = m_prjInfo.ContentsOwner;
            }
            fileIndx.SetProviderIdentifier( strProvider);

            return fileIndx;
        }
        /// <summary>
        /// Converts the first-playback and top-menu objects into the Indexes element. Each one
        /// yields an HDMV entry (object type 0x01 with a movie-object reference) or a BD-J entry
        /// (object type 0x10 with a BDJO file name).
        /// </summary>
        public Indexes GetMUXIF_Indexes()
        {
            if (m_objFirstPlayback == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("FirstPlaybackObjectIsNull"));
            }

            if (m_objTopMenu == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("TopMenuObjectIsNull"));
            }

            Indexes indexes = new Indexes();

            // A first playback whose referenced movie object or BD-J object is missing is written
            // as an HDMV entry with reference 0xFFFF and playback type 0x00, instead of failing.
            if ((m_objFirstPlayback.IndexObjectType == IndexObjectType.MovieObject && m_objFirstPlayback.MO == null)
                || (m_objFirstPlayback.IndexObjectType == IndexObjectType.BDJObject && m_objFirstPlayback.BDJO == null)) {
                indexes.SetFirstPlaybackObjectType( (byte)0x01);
                indexes.SetFirstPlaybackMobjIdRef( (ushort)0xFFFF);
                indexes.SetFirstPlaybackHdmvTitlePlaybackType( (byte)0x00);
            }else if (m_objFirstPlayback.IndexObjectType == IndexObjectType.MovieObject) {
                indexes.SetFirstPlaybackObjectType( (byte)0x01);
                indexes.SetFirstPlaybackMobjIdRef( (ushort)m_objFirstPlayback.MO.BDID);
                // MovieTitle maps to 0x00 and any other HDMV playback type to 0x01.
                byte bPlaybacktype = (byte)((m_objFirstPlayback.HDMVTitlePlaybackType == TitlePlaybackType.MovieTitle) ? 0x00 : 0x01);
                indexes.SetFirstPlaybackHdmvTitlePlaybackType( (byte)bPlaybacktype);
            }else{ //HDMV_JAVA
                indexes.SetFirstPlaybackObjectType( (byte)0x10);
                // BDJ_MovieTitle maps to 0x10 and any other BD-J playback type to 0x11.
                byte bPlaybacktype = (byte)((m_objFirstPlayback.BDJTitlePalybackType == TitlePlaybackType.BDJ_MovieTitle) ? 0x10: 0x11);
                indexes.SetFirstPlaybackBdjTitlePlaybackType( (byte)bPlaybacktype);
                indexes.SetFirstPlaybackBdjoFileName( m_objFirstPlayback.BDJO.GetBDJOFileName());
            }

            // The top-menu fallback mirrors the first-playback one, except that its playback type
            // is 0x01 rather than 0x00.
            if ((m_objTopMenu.IndexObjectType == IndexObjectType.MovieObject && m_objTopMenu.MO == null) 
                || (m_objTopMenu.IndexObjectType == IndexObjectType.BDJObject && m_objTopMenu.BDJO == null)) {
                indexes.SetTopMenuObjectType( (byte)0x01);
                indexes.SetTopMenuMobjIdRef( (ushort)0xFFFF);
                indexes.SetTopMenuHdmvTitlePlaybackType( (byte)0x01);
            }else if (m_objTopMenu.IndexObjectType == IndexObjectType.MovieObject) {
                indexes.SetTopMenuObjectType( (byte)0x01);
                indexes.SetTopMenuMobjIdRef( (ushort)m_objTopMenu.MO.BDID);
                // The HDMV top menu is always written with playback type 0x01, whatever playback
                // type the object carries.
                byte bPlaybacktype = (byte)0x01;
                indexes.SetTopMenuHdmvTitlePlaybackType( ( byte)bPlaybacktype);
            }else{ //HDMV_JAVA
                indexes.SetTopMenuObjectType( (byte)0x10);
                // The BD-J top menu is likewise always written with playback type 0x11.
                indexes.SetTopMenuBdjTitlePlaybackType( (byte)0x11);
                indexes.SetTopMenuBdjoFileName( m_objTopMenu.BDJO.GetBDJOFileName());
            }

            return indexes;
        }

        /// <summary>
        /// Titles are keyed by BDID; when a BDID is already present the first registered title is
        /// kept and the new one is dropped without error.
        /// </summary>
        public void SetTitle(Title objTitle)
        {
            if (objTitle == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("TitleObjectIsNull"));
            }
            if (m_listTitle.ContainsKey(objTitle.BDID) == false)
                m_listTitle.Add(objTitle.BDID, objTitle);
        }
        /// <summary>
        /// Produces one MuxMaker title per ID from 1 upward, in stored index order. This assumes
        /// entries come back in ascending, unique BDID order, because gaps are detected by
        /// comparing each BDID with a running counter.
        /// </summary>
        public ArrayList GetMUXIF_Title()
        {
            if (m_listTitle == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("TitleObjectIsNull"));
            }

            ArrayList title = new ArrayList();

            // 連続する番号で作成を行なう。
			int nTmpTitleID = 1;
			for (int i=0; i<m_listTitle.Count; i++) {
				Title objTitle = (Title)m_listTitle.GetByIndex(i);
				
				// A title with BDID 0 is reported in a modal message box and skipped. The counter
				// does not advance, so the next title still fills from the current position.
				if (objTitle.BDID == 0) {
					// 原因不明のエラー回避
                    System.Windows.Forms.MessageBox.Show("Title BD.ID=0 ignoded");
					continue;
				}

                // Gap filling, e.g. titles with BDIDs 1 and 4: after title 1 the counter is 2, so
                // placeholders for IDs 2 and 3 are added before title 4 and the counter ends at 5.
                // A BDID lower than the counter adds no placeholder, but the title is still
                // appended.
                if (nTmpTitleID < objTitle.BDID) {
					while(nTmpTitleID < objTitle.BDID) {
						QuareTor.Xml.MuxMaker.Title tmptitle = new QuareTor.Xml.MuxMaker.Title();

						// Placeholder titles are HDMV titles with playback type 0x00, access type
						// 0x11 and movie-object reference 0.
						tmptitle.SetTitleObjectType( (byte)0x01);
						tmptitle.SetHdmvTitlePlaybackType( (byte)0x00);
						tmptitle.SetTitleAccessType( (byte)0x11);
						tmptitle.SetTitleMobjIdRef( (ushort)0x0000);

						title.Add(tmptitle);

						// Every placeholder title is also added to CPS unit 1, so the AACS info
						// gains an entry for each generated gap ID.
						m_aacsInfo.TitleAddToCpsUnit(1, nTmpTitleID);
						nTmpTitleID++;
					}
				}

				QuareTor.Xml.MuxMaker.Title Mpls_title = new QuareTor.Xml.MuxMaker.Title();

				// Access type 2 maps to 0x10 and 3 to 0x11; every other value, including 0 and 1,
				// maps to 0 (0x010 and 0x011 are just 0x10 and 0x11).
				byte work = (byte)(int)objTitle.Title_access_type;
				switch (work) {
					case 0x02:	work = 0x010;	break;	// Code2Code
					case 0x03:	work = 0x011;	break;	// Code3Code
					default:	work = 0x000;	break;	// default
				}

				// An HDMV title gets playback type 0x00 for MovieTitle and 0x01 otherwise, plus
				// the referenced movie object's BDID cast to ushort.
				if (objTitle.IndexObjectType == IndexObjectType.MovieObject) {
					Mpls_title.SetTitleObjectType( (byte)0x01);					
					if (objTitle.Title_playback_type == TitlePlaybackType.MovieTitle)
						Mpls_title.SetHdmvTitlePlaybackType( (byte)0x00);
					else
						Mpls_title.SetHdmvTitlePlaybackType( (byte)0x01);
					Mpls_title.SetTitleAccessType( (byte)work);
					Mpls_title.SetTitleMobjIdRef( (ushort)objTitle.MO.BDID);
				}else{ //BD_J
					Mpls_title.SetTitleObjectType( (byte)0x10);
					Mpls_title.SetTitleAccessType( (byte)work);
					if (objTitle.Title_playback_type == TitlePlaybackType.BDJ_MovieTitle) {
						Mpls_title.SetBdjTitlePlaybackType( (byte)0x10);
					}else{
						Mpls_title.SetBdjTitlePlaybackType( (byte)0x11);
					}

					Mpls_title.SetTitleBdjoFileName(objTitle.BDJO.GetBDJOFileName());
				}
				title.Add(Mpls_title);
				// The counter advances past the real title so the next BDID is compared with the
				// ID after it.
				nTmpTitleID++;
			}
			return title;
        }
        /// <summary>
        /// Movie objects are keyed by BDID with the same first-wins rule as SetTitle.
        /// </summary>
        public void SetMObj(MovieObject objMObj)
        {
            if (objMObj == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("MovieObjectObjectIsNull"));
            }
            if (m_listMObj.ContainsKey(objMObj.BDID) == false)
                m_listMObj.Add(objMObj.BDID, objMObj);
        }
        /// <summary>
        /// Builds only the movie-object file header; the objects themselves come from
        /// GetMUXIF_MovieObject.
        /// </summary>
        public MovieObjectFile GetMUXIF_MovieObjectFile()
        {
            if (m_listMObj == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("MovieObjectObjectIsNull"));
            }
            MovieObjectFile fileMObj = new MovieObjectFile();
            fileMObj.SetVersion( MUXIF_XMLVER);
            fileMObj.SetSchemaLocation( MUXIF_MOBJXSD);
            fileMObj.SetTypeIndicator( MUXIF_TYPE_MOBJ);
            fileMObj.SetVersionNumber( m_prjInfo.BDROMVersion);

            return fileMObj;
        }

        /// <summary>
        /// Produces one MuxMaker movie object per ID from 0 upward, unlike titles, which start at
        /// 1. It relies on the same ascending BDID order assumption and running counter as
        /// GetMUXIF_Title.
        /// </summary>
        public ArrayList GetMUXIF_MovieObject()
        {
            if (m_listMObj == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("MovieObjectObjectIsNull"));
            }

            ArrayList MobjList = new ArrayList();

            int nTmpMObjID = 0;
            // 連続する番号で作成を行なう。
            for (int i = 0; i < m_listMObj.Count; i++) {
                MovieObject objMobj = (MovieObject)m_listMObj.GetByIndex(i);

                // For movie objects with BDIDs 0 and 3, placeholders for IDs 1 and 2 are inserted.
                // Each placeholder carries only a NOP command with all flags false.
                if (nTmpMObjID < objMobj.BDID)
                {
                    while (nTmpMObjID < objMobj.BDID)
                    {
                        QuareTor.Xml.MuxMaker.MovieObject tmpMobj = new QuareTor.Xml.MuxMaker.MovieObject();

                        tmpMobj.SetResumeIntentionFlag(false);
                        tmpMobj.SetMenuCallMask(false);
                        tmpMobj.SetTitleSearchMask(false);
                        tmpMobj.SetNavigationCommand(MUXIF_NOPCMD);

                        MobjList.Add(tmpMobj);

                        nTmpMObjID++;
                    }
                }

                QuareTor.Xml.MuxMaker.MovieObject Mpls_Mobj = new QuareTor.Xml.MuxMaker.MovieObject();
                bool bResumeIntentionFlag = false;
                bool MenuCallMask = false;
                bool TitleSearchMask = false;

                // Suspended resume intention and Prohibited masks become true; every other enum
                // value becomes false.
                if (objMobj.Resume_intention_flag == ResumeIntentionFlag.Suspended)
                {
                    bResumeIntentionFlag = true;
                }
                if (objMobj.Menu_call_mask == Mask.Prohibited)
                {
                    MenuCallMask = true;
                }
                if (objMobj.Title_search_mask == Mask.Prohibited)
                {
                    TitleSearchMask = true;
                }
                Mpls_Mobj.SetResumeIntentionFlag(bResumeIntentionFlag);
                Mpls_Mobj.SetMenuCallMask(MenuCallMask);
                Mpls_Mobj.SetTitleSearchMask(TitleSearchMask);

                int j = 0;
                // Navigation commands are appended in list order, each converted by
                // GetNaviCmd_MuxPara.
                for (j = 0; j < objMobj.NaviCmdList.Number_of_NaviCmd; j++)
                {
                    Mpls_Mobj.SetNavigationCommand(objMobj.NaviCmdList.GetNaviCmd_MuxPara(j));
                }
                // If the object has no commands, j is still 0 and a single NOP command is written,
                // so no movie object is emitted without a command.
                if (j == 0)
                {
                    Mpls_Mobj.SetNavigationCommand(MUXIF_NOPCMD);
                }

                MobjList.Add(Mpls_Mobj);

                nTmpMObjID++;
            }

            // With no registered movie objects, one NOP placeholder is added as soon as a title
            // BDID exceeds its expected position. Placeholder titles from GetMUXIF_Title refer to
            // movie-object ID 0, so this supplies that ID. If the title IDs are contiguous from 1,
            // the list stays empty.
            if (m_listMObj.Count == 0)
            {
                int nTmpTitleID = 1;
                for (int i = 0; i < m_listTitle.Count; i++)
                {
                    Title objTitle = (Title)m_listTitle.GetByIndex(i);

                    if (nTmpTitleID < objTitle.BDID)
                    {
                        QuareTor.Xml.MuxMaker.MovieObject tmpMobj = new QuareTor.Xml.MuxMaker.MovieObject();

                        tmpMobj.SetResumeIntentionFlag(false);
                        tmpMobj.SetMenuCallMask(false);
                        tmpMobj.SetTitleSearchMask(false);
                        tmpMobj.SetNavigationCommand(MUXIF_NOPCMD);

                        MobjList.Add(tmpMobj);
                        break;
                    }
                    nTmpTitleID++;
                }
            }

            return MobjList;
        }
        /// <summary>
        /// Returns an Error result for null or unused playlists and stores nothing. Playlists are
        /// keyed by ID rather than BDID, and an already present ID still yields Success.
        /// </summary>
        public AuthAppResult SetPlayList(PlayList objPlayList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (objPlayList == null) {
                return result;
            }

            if (!objPlayList.IsUsedContent) {
                return result;
            }

            if (m_listPlayList.ContainsKey(objPlayList.ID) == false)
                m_listPlayList.Add(objPlayList.ID, objPlayList);

            result.Code = AuthAppResultCode.Success;
            return result;
        }
        /// <summary>
        /// Clips follow the same rules as playlists and are keyed by ID.
        /// GatherPartialMuxInformation reads clips from m_prjMgr rather than from this list.
        /// </summary>
        public AuthAppResult SetClipInfo(ClipInfo objClip)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (objClip == null) {
                return result;
            }

            if (!objClip.IsUsedContent) {
                return result;
            }

            if (m_listClip.ContainsKey(objClip.ID) == false)
                m_listClip.Add(objClip.ID, objClip);

            result.Code = AuthAppResultCode.Success;
            return result;

        }
        /// <summary>
        /// Builds the playlist file header with only version and schema location; type indicator
        /// and version number are set on each Mpls entry instead.
        /// </summary>
        public MoviePlaylistFile GetMUXIF_MoviePlaylistFile()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            MoviePlaylistFile fileMpls = new MoviePlaylistFile();
            fileMpls.SetVersion( MUXIF_XMLVER);
            fileMpls.SetSchemaLocation( MUXIF_MPLSXSD);

            return fileMpls;
        }

        /// <summary>
        /// Returns null rather than an empty list when no playlist is registered, so callers must
        /// check for null. Each entry is wrapped in MuxDBMpls tagged with the playlist BDID.
        /// </summary>
        public ArrayList GetMUXIF_Mpls()
        {
            if (m_listPlayList == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
            }

            if (m_listPlayList.Count == 0) {
                return null;
            }

            ArrayList array = new ArrayList();
            for (int i = 0; i < m_listPlayList.Count; i++) {
                PlayList objPlayList = (PlayList)m_listPlayList.GetByIndex(i);
				
                Mpls mpls = new Mpls();
                // The playlist file name is the BDID padded to five digits, the same form
                // GatherPartialMuxInformation matches against .mpls names.
                string strFileName = objPlayList.BDID.ToString("00000");
                mpls.SetFileName( strFileName);
                mpls.SetTypeIndicator( MUXIF_TYPE_MPLS);
                mpls.SetVersionNumber( m_prjInfo.BDROMVersion);
                // Each Mask-valued playlist flag is written as true only when it is Prohibited.
                mpls.SetAudioMixAppFlag( (objPlayList.PlayList_audio_mix_app_flag == Mask.Prohibited) ? true : false);
                mpls.SetLosslessMayBypassMixerFlag( (objPlayList.PlayList_lossless_may_bypass_mixer_flag == Mask.Prohibited) ? true : false);
                mpls.SetPlayListPlaybackType( (byte)objPlayList.PlayList_playback_type);
                // The playback count is written only for Random or Shuffle playback types;
                // sequential playlists leave it unset.
                if (objPlayList.PlayList_playback_type == PlayListPlaybackType.Random ||
                    objPlayList.PlayList_playback_type == PlayListPlaybackType.Shuffle) {
                    mpls.SetPlaybackCount( objPlayList.Playback_count);
                }
                mpls.SetPlayListRandomAccessFlag( (objPlayList.PlayList_random_access_flag == Mask.Prohibited) ? true : false);

                MuxDBMpls mplsInfo = new MuxDBMpls(objPlayList.BDID);
                mplsInfo.mpls = mpls;

                array.Add(mplsInfo);
            }

            return array;
        }

        /// <summary>
        /// Returns UO masks in the same playlist order as GetMUXIF_Mpls, each tagged with its
        /// playlist BDID, or null when there are no playlists.
        /// </summary>
        public ArrayList GetMUXIF_AppUoMask()
        {
            if (m_listPlayList == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
            }

            if (m_listPlayList.Count == 0) {
                return null;
            }

            ArrayList muxList = new ArrayList();

            for (int i = 0; i < this.m_listPlayList.Count; i++) {
                PlayList objPlayList = (PlayList) m_listPlayList.GetByIndex(i);

                MuxDBUoMask uoMask = new MuxDBUoMask(objPlayList.BDID);
                uoMask.uoMask = ConvertMuxUOmask(objPlayList.UO_mask_table);

                muxList.Add(uoMask);
            }
            return muxList;
        }

        /// <summary>
        /// Flattens the play items of every playlist into one list. Each entry is tagged with the
        /// playlist BDID and the item's position j inside that playlist, and the result is null
        /// when no playlist is registered.
        /// </summary>
        public ArrayList GetMUXIF_PlayItem()
        {
            if (m_listPlayList == null) {
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
            }

            if (m_listPlayList.Count == 0) {
                return null;
            }

            ArrayList array = new ArrayList();

            for (int i = 0; i < m_listPlayList.Count; i++) {
                PlayList objPlayList = (PlayList)m_listPlayList.GetByIndex(i);

                for (int j = 0; j < objPlayList.Number_of_PlayItems; j++) {
                    PlayItem objPlayItem = objPlayList.GetPlayItemByIdx(j);

                    QuareTor.Xml.MuxMaker.PlayItem item = new QuareTor.Xml.MuxMaker.PlayItem();
                    MuxDBPlayItem playItemInfo = new MuxDBPlayItem(objPlayList.BDID, j);

                    ClipInfo objClipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
                    // A play item whose clip is not found stops the conversion with a message
                    // carrying the play item ID and the clip ID.
                    if (objClipInfo == null) {
                        string strMessage = string.Format(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound_PI_CL"), objPlayItem.ID, objPlayItem.ClipInfoID);
                        throw new InvalidDataException(strMessage);
                    }
                    string strBDID = objClipInfo.BDID.ToString("00000");
                    item.SetClipInformationFileName(strBDID);
                    item.SetClipCodecIdentifier(MUXIF_TYPE_M2TS);

                    bool is_multi_angle = objPlayItem.Is_multi_angle;
                    // The multi-angle flag is forced off when the item has fewer than one angle,
                    // whatever Is_multi_angle says.
                    if (objPlayItem.Number_of_angles < 1)
                    {
                        is_multi_angle = false;
                    }
                    item.SetIsMultiAngle(is_multi_angle);  
                    item.SetConnectionCondition((byte)objPlayItem.Connection_condition);
                    item.SetRefToStcId((byte)objPlayItem.Ref_to_STC_id);
                    item.SetInTime( (ulong)objPlayItem.IN_time );
                    item.SetOutTime( (ulong)objPlayItem.OUT_time );
                    item.SetPlayItemRandomAccessFlag( (objPlayItem.PlayItem_random_access_flag == Mask.Prohibited) ? true : false);
                    item.SetStillMode( (byte)(int)objPlayItem.Still_mode );
                    // Still time is written only for finite-duration stills; other still modes
                    // leave it unset.
                    if (objPlayItem.Still_mode == StillMode.StillFinitDuration) {
                        item.SetstillTime( objPlayItem.Still_time );
                    }
                    item.SetIsSeamlessAngleChange(objPlayItem.Is_seamless_angle_change);

                    // is_seamless_angle_change が True の場合は, is_different_audio を設定する.
                    bool is_different_audio = false;
                    // Different-audio detection runs only for seamless angle changes; otherwise
                    // the flag is written as false.
                    if (objPlayItem.Is_seamless_angle_change == true)
                    {
                        objClipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
                        ArrayList defaultAudioClipStreamInfoAry
                            = objClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
                        // Default なAngleが同じ Audio を含んでいないか調べる.
                        for (int n = 0; n < objPlayItem.Number_of_angles; ++n)
                        {
                            PlayItem.Angle chkPlayItemAngle = objPlayItem.GetAngle(n);
                            // The angle scan stops at the first missing angle, so later angles are
                            // not compared.
                            if (chkPlayItemAngle == null)
                                break;
                            objClipInfo = (ClipInfo)m_prjMgr.GetClipInfo(chkPlayItemAngle.ClipInfoID);
                            ArrayList chkClipStreamInfoAry
                                = objClipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
                            // The loop runs over the default clip's stream count, so extra streams
                            // in an angle's clip are not compared. For example, default [A, B]
                            // against angle [A, C] sets the flag, but [A] against [A, C] does not.
                            for (int s = 0; s < defaultAudioClipStreamInfoAry.Count; ++s)
                            {
                                // Audio streams are compared position by position between the
                                // default clip and each angle's clip. A stream missing from the
                                // angle's clip counts as a mismatch.
                                // One mismatch at any angle sets the flag.
                                if (s >= chkClipStreamInfoAry.Count ||
                                    (((ClipStreamInfo)defaultAudioClipStreamInfoAry[s]).StreamAssetID !=
                                    ((ClipStreamInfo)chkClipStreamInfoAry[s]).StreamAssetID))
                                {
                                    is_different_audio = true;
                                }
                            }
                        }
                    }
                    item.SetIsDifferentAudios(is_different_audio);

                    bool is_different_svideo
                        = ClipStreamLib.IsDifferentSecondaryVideo(objPlayItem, m_prjMgr);
                    // The secondary-video flag is set only when it is true; otherwise its setter
                    // is never called.
                    if (is_different_svideo == true)
                        item.SetIsDifferentSecondaryVideo(is_different_svideo);

                    //---------------------------
                    // angle infomation
                    //---------------------------
                    for (int k = 0; k < objPlayItem.Number_of_angles; k++) {
                        // One Angle element is built for each angle in index order, pointing at
                        // its clip by five-digit BDID and carrying the angle's STC id.
                        Angle angle = new Angle();
                        angle.SetClipCodecIdentifier(MUXIF_TYPE_M2TS);
                        PlayItem.Angle objAngle = objPlayItem.GetAngle(k);
                        ClipInfo obgClip = (ClipInfo)m_prjMgr.GetClipInfo(objAngle.ClipInfoID);
                        string strID = obgClip.BDID.ToString("00000");
                        angle.SetClipInformationFileName(strID);
                        angle.SetRefToStcId(objAngle.ref_to_STC_id);
                        item.SetAngle(angle);
                    }

                    // The converted play item is attached to its wrapper only after all angles
                    // have been added.
                    playItemInfo.playItem = item;
                    array.Add(playItemInfo);
                }
            }
            return array;
        }
    }

}
