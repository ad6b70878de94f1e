/*
 * Answers authoring queries against a ProjectMng by turning IDs found in navigation command
 * operands into project objects or display names. These IDs are the BD-IDs of titles, movie
 * objects and playlists, page and button numbers, register IDs and label IDs. Most methods forward
 * to ProjectMng, while others combine steps, such as walking up from a list's parent button to its
 * page or display set, or mapping a BD-ID to an object ID before reading a name. Lookups report
 * absence with null or -1. The only state kept is the first playback and top menu names, cached on
 * first use for the life of the instance.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.BD
{
    public class NcLibAssetInf
    {
        /// <summary>
        /// アセットタイプ
        /// </summary>
        private enum AssetType
        {
            Title = 0,      /* Title */
            MovieObject,    /* MovieObject */
            PlayList        /* PlayList */
        };
        /// <summary>
        /// Set by the constructor and used by every lookup here and in the NcLibCmdListMng
        /// subclass.
        /// </summary>
        protected ProjectMng m_pmg;

        /// <summary>
        /// Cache for GetFirstPlaybackName; null means not fetched yet.
        /// </summary>
        String m_firstPlaybackName = null;
        /// <summary>
        /// Cache for GetTopMenuName; null means not fetched yet.
        /// </summary>
        String m_topMenuName = null;

        public NcLibAssetInf(ProjectMng pmg)
        {
            m_pmg = pmg;
        }

        /// <summary>
        /// 全タイトル情報をHashtableで取得
        /// </summary>
        /// <returns>全タイトル情報</returns>
        public Hashtable GetAllTitleInfoTable()
        {
            return m_pmg.GetAllTitleInfoTable();
        }

        /// <summary>
        /// 全タイトルBD-ID配列を取得
        /// </summary>
        /// <returns></returns>        
        public ArrayList GetAllTitleBDIDArray()
        {
            return m_pmg.GetTitleBDIDList();
        }

        /// <summary>
        /// NaviCmd.OP1のタイトルID(実際はTitle.TITLE_ID)からTitleオブジェクト取得
        /// </summary>
        /// <param name="TitleID_inNaviCmd">NaviCmd.OP1のタイトルID(実際はTitle.TITLE_ID)</param>
        /// <returns>Titleオブジェクト 取得できない場合：null</returns>
        public Title GetTitle(int TitleID_inNaviCmd)
        {
            int titleBDID = (int)TitleID_inNaviCmd;
            // A null from ProjectMng stays null through the cast, while an object of another type
            // would throw InvalidCastException.
            return (Title)m_pmg.GetTitleByBDID(titleBDID);
        }

        /// <summary>
        /// 全ムービーオブジェクト情報をHashtableで取得
        /// </summary>
        /// <returns>全ムービーオブジェクト情報</returns>
        public Hashtable GetAllMovieObjectInfoTable()
        {
            return m_pmg.GetAllMovieObjectInfoTable();
        }

        /// <summary>
        /// 全ムービーオブジェクトBD-ID配列を取得
        /// </summary>
        /// <returns></returns>        
        public ArrayList GetAllMovieObjectBDIDArray()
        {
            return m_pmg.GetMovieObjectBDIDList();
        }

        /// <summary>
        /// NaviCmd.OP1のムービーオブジェクトID(実際は MovieObject.MOVIE_OBJECT_ID)からMovieObjectオブジェクト取得
        /// </summary>
        /// <param name="MOID_inNaviCmd">NaviCmd.OP1のムービーオブジェクトID(実際はMovieObject.MOVIE_OBJECT_ID)</param>
        /// <returns>MovieObjectオブジェクト 取得できない場合：null</returns>
        public MovieObject GetMovieObject(int MOID_inNaviCmd)
        {
            int bdid = (int)MOID_inNaviCmd;
            // Same cast rule as GetTitle: null passes through, and any other type throws.
            return (MovieObject)m_pmg.GetMovieObjectByBDID(bdid);
        }

        /// <summary>
        /// 全PlayList情報をHashtableで取得
        /// </summary>
        /// <returns>全PlayList情報</returns>
        public Hashtable GetAllPlayListInfoTable()
        {
            return m_pmg.GetAllPlayListInfoTable();
        }

        /// <summary>
        /// 全プレイリストBD-ID配列を取得
        /// </summary>
        /// <returns></returns>        
        public ArrayList GetAllPlayListBDIDArray()
        {
            return m_pmg.GetPlayListBDIDList();
        }

        /// <summary>
        /// NaviCmd.OP1のプレイリストID(実際はPlayList.PLAY_LIST_ID)からPlayListオブジェクト取得
        /// </summary>
        /// <param name="PLID_inNaviCmd">NaviCmd.OP1のプレイリストID(実際はPlayList.PLAY_LIST_ID)</param>
        /// <returns>PlayListオブジェクト 取得できない場合：null</returns>
        public PlayList GetPlayList(int PLID_inNaviCmd)
        {
            int bdid = (int)PLID_inNaviCmd;
            // Same cast rule as GetTitle: null passes through, and any other type throws.
            return (PlayList)m_pmg.GetPlayListByBDID(bdid);
        }

        /// <summary>
        /// プレイリストの配下のプレイアイテム名リストを取得
        /// </summary>
        /// <param name="playListId">プレイリストのオブジェクトID</param>
        /// <returns>指定プレイリストの配下のプレイアイテム名リスト</returns>
        public ArrayList GetChildPlayItemNameList(long playListId)
        {
            // Takes the project object ID, not the BD-ID; ConvertPlayListBDIDToID turns a
            // command's playlist BD-ID into this form.
            return m_pmg.GetChildPlayItemNameList(playListId);
        }

        /// <summary>
        /// プレイリストの配下のPLマーク名リストを取得
        /// </summary>
        /// <param name="playListId">プレイリストのオブジェクトID</param>
        /// <returns>指定プレイリストの配下のPLマーク名リスト</returns>
        public ArrayList GetChildPlMarkNameList(long playListId)
        {
            return m_pmg.GetChildPlMarkNameList(playListId);
        }
        
        /// <summary>
        ///プレイリストのBD-IDからオブジェクトIDを取得
        /// </summary>
        /// <param name="playListId">プレイリストのBD-ID</param>
        /// <returns></returns>
        public long ConvertPlayListBDIDToID(int playListId)
        {
            // GetPlayListName, GetPlayItemName and GetPlayListMarkName call the same ProjectMng
            // method and treat a negative value as no matching playlist.
            return m_pmg.ConvertPlayListBDIDToID(playListId);
        }

        /// <summary>
        ///NaviCmdList を実行可能なページがあるかを調べる
        /// </summary>
        /// <param name="naviCmdList"></param>
        /// <returns>ページが取得できるならTAG_PAGE オブジェクト、取得できないならNULL</returns>
        public IGPage GetPage(NaviCmdList naviCmdList)
        {
            //parentObjectId == 0 はありえない。
            if (null == naviCmdList)
            {
                return null;
            }

            // A list with no owner kind, like a null list, has no page.
            if (MovieOrButton.UnDefined == naviCmdList.MovieOrButton)
            {
                return null;
            }

            // Stays null for lists owned by a movie object, since only button-owned lists are
            // searched for a page.
            IGPage page = null;
            // ムービーオブジェクトを引く
            if (MovieOrButton.MovieObject == naviCmdList.MovieOrButton)
            {
                object tmp = m_pmg.GetMovieObject(naviCmdList.ParentObjectID);
                MovieObject mo = (MovieObject)tmp;
                // ムービーオブジェクトからPage は引かない
                page = null;
            }
            else
            {
                // pageを引く
                object tmp = m_pmg.GetUpstreamAssetObject(naviCmdList.ParentObjectID, ObjectType.IGButton, ObjectType.IGPage);

                // GetUpstreamAssetObject searches from the list's parent button toward an IGPage;
                // no result, or a result that is not an IGPage, gives null.
                if (tmp == null) return null;

                if (tmp is IGPage)
                {
                    page = (IGPage)tmp;
                }
            }

            return page;
        }


        /// <summary>
        /// NaviCmdList を実行可能なページがあるかを調べる
        /// </summary>
        /// <param name="naviCmdList"></param>
        /// <param name="PageId_inNaviCmd">NaviCmd.OP1のページID(実際はPage.PAGE_ID)</param>
        /// <returns>ページが取得できるならTAG_PAGE オブジェクト、取得できないならNULL</returns>
        public IGPage GetPage(NaviCmdList naviCmdList, int PageId_inNaviCmd)
        {
            if (null == naviCmdList)
            {
                return null;
            }

            // pageId is later cast to byte, so values outside 0 to 255 are rejected here instead
            // of wrapping; 300, for example, would otherwise become page 44.
            int pageId = (int)PageId_inNaviCmd;

            if (pageId < 0 || pageId > 255)
            {
                return null;
            }

            if (MovieOrButton.UnDefined == naviCmdList.MovieOrButton)
            {
                return null;
            }

            // Lists owned by a movie object have no pages, as in the one-argument GetPage.
            if (MovieOrButton.MovieObject == naviCmdList.MovieOrButton)
            {
                object tmp = m_pmg.GetMovieObject(naviCmdList.ParentObjectID);
                MovieObject mo = (MovieObject)tmp;

                return null;
            }

            // pageを引く
            object tmp1 = m_pmg.GetUpstreamAssetObject(
                naviCmdList.ParentObjectID,
                ObjectType.IGButton,
                ObjectType.IGDisplaySet);
            
            if (tmp1 == null)
                return null;
            
            IGDisplaySet parentDS = null;
            // The button's upstream object must be an IGDisplaySet, because the page is looked up
            // by number inside that display set.
            if (tmp1 is IGDisplaySet)
            {
                parentDS = (IGDisplaySet)tmp1;
            }
            else
            {
                return null;
            }
            
            //Page ページを検索
            object page = m_pmg.GetIGPageByPageID(((AbstractAsset)parentDS).ID, (byte)pageId);
            if(page is IGPage)
            {
                return (IGPage)page;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// NaviCmdList を実行可能なページがあるかを調べる
        /// </summary>
        /// <param name="naviCmdList"></param>
        /// <returns></returns>
        public ArrayList GetPageAll(NaviCmdList naviCmdList)
        {
            if (null == naviCmdList)
            {
                return null;
            }

            if (MovieOrButton.UnDefined == naviCmdList.MovieOrButton)
            {
                return null;
            }

            if (MovieOrButton.MovieObject == naviCmdList.MovieOrButton)
            {
                object tmp = m_pmg.GetMovieObject(naviCmdList.ParentObjectID);
                MovieObject mo = (MovieObject)tmp;

                return null;
            }

            // pageを引く
            object tmp1 = m_pmg.GetUpstreamAssetObject(
                naviCmdList.ParentObjectID,
                ObjectType.IGButton,
                ObjectType.IGDisplaySet);

            if (tmp1 == null)
                return null;

            IGDisplaySet parentDS = null;
            if (tmp1 is IGDisplaySet)
            {
                parentDS = (IGDisplaySet)tmp1;
            }
            else
            {
                return null;
            }

            // Returns every page of the display set that holds the list's button. Null is returned
            // when the chain from the button to the display set cannot be followed.
            return parentDS.Pages;
        }

        /// <summary>
        /// ページオブジェクトからボタンオブジェクトを返す
        /// </summary>
        /// <param name="page">ボタンを持つページ</param>
        /// <param name="ButtonID_inNaviCmd">NaviCmd.OP1のボタンID(実際はButton.BUTTON_ID)</param>
        /// <param name="parentBog">ボタンの親</param>
        /// <returns>ボタンオブジェクト</returns>
        public Button GetButtonObject(IGPage page, int ButtonID_inNaviCmd, out ButtonOverlapGroup parentBog)
        {
            // parentBog is assigned before any return, so the out parameter is always set, and it
            // stays null when no button matches.
            parentBog = null;
            int buttonIDInNaviCmd = ButtonID_inNaviCmd;

            if (null == page)
            {
                return null;
            }

            // Groups and their buttons are searched in order, and the first button with a matching
            // ID wins, together with its group.
            foreach (ButtonOverlapGroup bog in page.ButtonOverlapGroup)
            {
                foreach (Button button in bog.Buttons)
                {
                    if (button.ButtonID == buttonIDInNaviCmd)
                    {
                        parentBog = bog;
                        return button;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ページオブジェクトからボタンオブジェクトを返す
        /// </summary>
        /// <param name="page">ボタンを持つページ</param>
        /// <param name="ButtonID_inNaviCmd">NaviCmd.OP1のボタンID(実際はButton.BUTTON_ID)</param>
        /// <returns>ボタンオブジェクト</returns>
        public Button GetButtonObject(IGPage page, int ButtonID_inNaviCmd)
        {
            int buttonIDInNaviCmd = ButtonID_inNaviCmd;

            if (null == page)
            {
                return null;
            }

            // Same search as the overload above, without reporting the owning group.
            foreach (ButtonOverlapGroup bog in page.ButtonOverlapGroup)
            {
                foreach (Button button in bog.Buttons)
                {
                    if (button.ButtonID == buttonIDInNaviCmd)
                    {
                        return button;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// NaviRegisterItemオブジェクトを取得
        /// </summary>
        /// <param name="GPRID_inNaviCmd">NaviCmd.OP1のGPR_ID(実際はNaviRegisterItem.ID)</param>
        /// <returns></returns>
        public NaviRegisterItem GetGPR(int GPRID_inNaviCmd)
        {
            int idInNaviCmd = GPRID_inNaviCmd;
                                    
            // A new NaviRegisterLib is built on every call, so nothing is cached between lookups
            // in this class.
            NaviRegisterLib naviRegLib = new NaviRegisterLib(m_pmg);
            ArrayList gprArray = naviRegLib.GetGprListArray();

            // An empty list returns null here, the same result the loop would give.
            if (gprArray.Count == 0)
            {
                return null;
            }
            // Linear search; the first register whose ID matches is returned.
            foreach (NaviRegisterItem gpr in gprArray)
            {
                if (gpr.ID == idInNaviCmd)
                {
                    return gpr;
                }
            }

            return null;
        }

        /// <summary>
        /// NaviRegisterItemオブジェクトを取得
        /// </summary>
        /// <param name="PSRID_inNaviCmd">NaviCmd.OP1のPSR_ID(実際はNaviRegisterItem.ID)</param>
        /// <returns></returns>
        public NaviRegisterItem GetPSR(int PSRID_inNaviCmd)
        {
            int idInNaviCmd;
            idInNaviCmd = (int)PSRID_inNaviCmd;

            // Same steps as GetGPR, over the PSR list.
            NaviRegisterLib naviRegLib = new NaviRegisterLib(m_pmg);
            ArrayList psrArray = naviRegLib.GetPsrListArray();

            if (psrArray.Count == 0)
            {
                return null;
            }
            foreach (NaviRegisterItem psr in psrArray)
            {
                if (psr.ID == idInNaviCmd)
                {
                    return psr;
                }
            }

            return null;
        }

        /// <summary>
        /// NaviRegisterItemの配列を取得
        /// </summary>
        /// <returns></returns>
        public ArrayList GetGPRAll()
        {
            NaviRegisterLib naviRegLib = new NaviRegisterLib(m_pmg);
            // Unlike GetGPR, this returns the whole list with no filtering.
            ArrayList gprArray = naviRegLib.GetGprListArray();
            return gprArray;
        }

        /// <summary>
        /// NaviRegisterItemの配列を取得
        /// </summary>
        /// <returns></returns>
        public ArrayList GetPSRAll()
        {
            NaviRegisterLib naviRegLib = new NaviRegisterLib(m_pmg);
            ArrayList psrArray = naviRegLib.GetPsrListArray();
            return psrArray;
        }


        /// <summary>
        /// NaviRegisterItemオブジェクトを取得し、名前を返す
        /// </summary>
        /// <param name="GPRID_inNaviCmd">NaviCmd.OP1のGPR_ID(実際はNaviRegisterItem.ID)</param>
        /// <returns></returns>
        public string GetGprName(int GPRID_inNaviCmd)
        {
            // Null covers an unknown ID, and through GetGPR also an empty register list.
            NaviRegisterItem gpr = GetGPR(GPRID_inNaviCmd);
            if (null == gpr)
            {
                return null;
            }
            return gpr.Name;
        }

        /// <summary>
        /// NaviRegisterItemを取得し、名前を返す
        /// </summary>
        /// <param name="PSRID_inNaviCmd">NaviCmd.OP1のPSR_ID(実際はNaviRegisterItem.ID)</param>
        /// <returns></returns>
        public string GetPsrName(int PSRID_inNaviCmd)
        {
            // Null covers an unknown ID, and through GetPSR also an empty register list.
            NaviRegisterItem psr = GetPSR(PSRID_inNaviCmd);
            if (null == psr)
            {
                return null;
            }
            return psr.Name;
        }

        // プロジェクトから取得
        public FirstPlayback GetFirstPlayback()
        {
            // Cast without a type check; GetFirstPlaybackName reads its Name to fill the cache.
            return (FirstPlayback)m_pmg.GetFirstPlayback();
        }
        public TopMenu GetTopMenu()
        {
            return (TopMenu)m_pmg.GetTopMenu();
        }

        // 名前変更はプロジェクト自体の保存必要
        public String GetFirstPlaybackName()
        {
            // The name is fetched once and reused for this instance's lifetime, so a later rename
            // in the project is not seen here. A null Name leaves the cache empty, so the next
            // call fetches again, and a null from GetFirstPlayback would throw at .Name.
            if(m_firstPlaybackName==null )
            {
               m_firstPlaybackName = GetFirstPlayback().Name;
            }

            return m_firstPlaybackName;
        }
        public String GetTopMenuName()
        {
            // Same caching rule as GetFirstPlaybackName, applied to the top menu.
            if (m_topMenuName == null)
            {
                m_topMenuName = GetTopMenu().Name;
            }

            return m_topMenuName;
        }

        /// <summary>
        /// タイトル名を取得
        /// </summary>
        /// <param name="TitleId_inNaviCmd">NaviCmd.OP1のタイトルID(実際はTitle.TITLE_ID)</param>
        /// <returns>タイトル名</returns>
        public string GetTitleName(int TitleId_inNaviCmd)
        {
            // The BD-ID from the command is first mapped to a project object ID. A negative value
            // means there is no such title and gives null; otherwise the name is read by object
            // ID.
            long objectId = m_pmg.ConvertTitleBDIDToID(TitleId_inNaviCmd);
            if (objectId < 0)
            {
                return null;
            }
            return m_pmg.GetObjectName(objectId);
        }

        /// <summary>
        /// ムービーオブジェクト名を取得
        /// </summary>
        /// <param name="MO_inNaviCmd">NaviCmd.OP1のムービーオブジェクトID(実際はMovieObject.MOVIE_OBJECT_ID)</param>
        /// <returns>ムービーオブジェクト名</returns>
        public string GetMovieObjectName(int MO_inNaviCmd)
        {
            // Same two steps as GetTitleName, using the movie object BD-ID mapping.
            long objectId = m_pmg.ConvertMovieObjectBDIDToID(MO_inNaviCmd);
            if (objectId < 0)
            {
                return null;
            }
            return m_pmg.GetObjectName(objectId);
        }

        /// <summary>
        /// プレイリスト名を取得
        /// </summary>
        /// <param name="srchPlayListID">NaviCmd.OP1のプレイリストID(実際はPlayList.PLAY_LIST_ID)</param>
        /// <returns>プレイリスト名</returns>
        public string GetPlayListName(int srchPlayListID)
        {
            // Same two steps as GetTitleName, using the playlist BD-ID mapping.
            long objectId = m_pmg.ConvertPlayListBDIDToID(srchPlayListID);
            if (objectId < 0)
            {
                return null;
            }
            return m_pmg.GetObjectName(objectId);
        }

        /// <summary>
        /// プレイアイテム名を取得
        /// </summary>
        /// <param name="PLId_inNaviCmd">NaviCmd.OP1のプレイリストID(実際はPlayList.PLAY_LIST_ID)</param>
        /// <param name="PIId_inNaviCmd">NaviCmd.OP2のプレイアイテムID(実際は、プレイアイテム番号:[0-n])</param>
        /// <param name="playItemName">プレイアイテム名</param>
        /// <returns></returns>
        public int GetPlayItemName(int PLId_inNaviCmd, int PIId_inNaviCmd, ref string playItemName)
        {
            // Returns 0 on success and -1 if either the playlist BD-ID or the item index does not
            // resolve. playItemName is written only on success, so on failure it keeps the
            // caller's value.
            long playListObjectId = m_pmg.ConvertPlayListBDIDToID(PLId_inNaviCmd);
            if (playListObjectId < 0)
            {
                return -1;
            }
            // The index is resolved inside the playlist found above, so the same index names
            // different items in different playlists.
            long playItemObjectId = m_pmg.GetPlayItemIDFromIndex(playListObjectId, PIId_inNaviCmd);
            if (playItemObjectId < 0)
            {
                return -1;
            }
            playItemName = m_pmg.GetObjectName(playItemObjectId);
            return 0;
        }

        /// <summary>
        /// プレイリストマーク名を取得
        /// </summary>
        /// <param name="PLId_inNaviCmd">NaviCmd.OP4のプレイリストID(実際はPlayList.PLAY_LIST_ID)</param>
        /// <param name="PLMarkId_inNaviCmd">NaviCmd.OP5のプレイリストマークID(実際は、プレイリストマーク番号:[0-n])</param>
        /// <param name="PLMarkName">プレイリストマーク名</param>
        /// <returns></returns>
        public int GetPlayListMarkName(int PLId_inNaviCmd, int PLMarkId_inNaviCmd, ref string PLMarkName)
        {
            // Same two-step resolution as GetPlayItemName, with the mark index resolved inside the
            // playlist; PLMarkName is written only when both steps succeed.
            long playListObjectId = m_pmg.ConvertPlayListBDIDToID(PLId_inNaviCmd);
            if (playListObjectId < 0)
            {
                return -1;
            }
            long playListMarkObjectId = m_pmg.GetPlmarkIDFromIndex(playListObjectId, PLMarkId_inNaviCmd);
            if (playListMarkObjectId < 0)
            {
                return -1;
            }
            PLMarkName = m_pmg.GetObjectName(playListMarkObjectId);
            return 0;
        }

        /// <summary>
        /// ラベルオブジェクトの配列を取得
        /// </summary>
        /// <param name="naviCmdList"></param>
        /// <returns></returns>
        public ArrayList GetLabelInfAll(NaviCmdList naviCmdList)
        {
            // Reads labels straight from the given list, without going through the project.
            return naviCmdList.GetLabelInfArray();
        }

        /// <summary>
        /// IDからラベルオブジェクトの名前を取得
        /// </summary>
        /// <param name="naviCmdList"></param>
        /// <param name="cmdId"></param>
        /// <returns></returns>
        public string GetLabelInfName(NaviCmdList naviCmdList, int cmdId)
        {
            LabelInf label = null;
            // cmdId goes to the int overload of GetLabelInf, the same lookup that resolves GoTo
            // operands in CmdErrorCheck. Both a failed result and a successful one with no label
            // give null.
            AuthAppResult retAppResult = naviCmdList.GetLabelInf(cmdId, ref label);
            if (false == retAppResult.IsResultSuccess)
            {
                return null;
            }
            if (null == label)
            {                
                return null;
            }
            return label.Name;
        }

        /// <summary>
        /// 使用しているSKBリストを取得
        /// </summary>
        /// <returns>SKBArray</returns>
        public ArrayList GetUsedSKBArray()
        {
            ArrayList SkbArray = new ArrayList();
            // SKB numbers 1 through 6 are probed, and a number counts as used when its start
            // playlist BD-ID is not -1. If only 2 and 5 have one, the result holds 2 and 5 as
            // boxed ints, in that order.
            for (int i = 1; i <= 6; i++)
            {
                if (-1 != m_pmg.GetStartSKPlayListBDID(i))
                {
                    SkbArray.Add(i);
                }
            }
            return SkbArray;
        }

        /// <summary>
        /// startSKplayListIDを取得
        /// </summary>
        /// <param name="skbNum">SKB番号</param>
        /// <returns>startSKPlayListId</returns>
        public int GetStartSKPlayListBDID(uint skbNum)
        {
            // No range check is made here; the number goes straight to ProjectMng, which gives the
            // -1 that GetUsedSKBArray checks for.
            return m_pmg.GetStartSKPlayListBDID((int)skbNum);
        }
    }
}
