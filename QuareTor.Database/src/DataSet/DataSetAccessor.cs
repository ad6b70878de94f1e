using System;
using System.Data;
using System.Collections;
using QuareTor.Common;
using QuareTor.Library;

namespace QuareTor.Database.DataSet
{
    public partial class DataSetAccessor
    {
        /// <summary>
        /// Upper bound on the number of IDs a single table may use.
        /// </summary>
        private const long MaxIDCoutPerTable = 16000000;

        // members for file record
        private AuthDBDataSet m_dataSet;
        private AuthDBFileRecordsDataSet m_fileRecordsDataSet;

        public AuthDBDataSet AuthDBDataSet
        {
            get { return m_dataSet; }
        }

        public AuthDBFileRecordsDataSet AuthDBFileRecordsDataSet
        {
            get { return m_fileRecordsDataSet; }
        }

        /// <summary>
        /// Next ID to hand out. It starts at 0.
        /// </summary>
        private long m_assignableID = 0;

        // hash table for cashed DataViews
        // Get SelectDataRows() to speed up
        private Hashtable m_dataViewTableForSelect = new Hashtable();
        private Hashtable m_dataViewTableForUniqueIDSearch = new Hashtable();

        public DataSetAccessor(AuthDBDataSet dataSet, AuthDBFileRecordsDataSet fileRecordsDataSet)
        {
            m_dataSet = dataSet;
            m_fileRecordsDataSet = fileRecordsDataSet;
        }

        /// <summary>
        /// With this constructor the file-records data set stays null.
        /// </summary>
        public DataSetAccessor(AuthDBDataSet dataSet)
        {
            m_dataSet = dataSet;
        }

        /// <summary>
        /// check whether ID exists.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="type">DbDataType</param>
        /// <returns>true: exist false:not exist</returns>
        public bool IsExistAsset(long id, DbDataObjectType type)
        {
            DataRow drAsset;
            try
            {
                drAsset = null;
                switch (type)
                {
                    case DbDataObjectType.VIDEO:
                        drAsset = m_dataSet.VideosTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.AUDIO:
                        drAsset = m_dataSet.AudiosTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.PG:
                        drAsset = m_dataSet.PGsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.IG:
                        drAsset = m_dataSet.IGsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.TEXT_SUBTITLE:
                        drAsset = m_dataSet.TextSTsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.FOLDER:
                        drAsset = m_dataSet.FoldersTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.STILL_IMAGE:
                        drAsset = m_dataSet.StillImagesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.FONT:
                        drAsset = m_dataSet.FontsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.SOUND:
                        drAsset = m_dataSet.SoundsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.FIRST_PLAYBACK:
                        // First-playback and top-menu ignore id and read row 0. If the table is
                        // empty the indexer throws, and the catch then turns that into false.
                        drAsset = m_dataSet.FirstPlaybacksTable.Rows[0];
                        break;

                    case DbDataObjectType.TOP_MENU:
                        drAsset = m_dataSet.TopMenusTable.Rows[0];
                        break;

                    case DbDataObjectType.PLAYITEM:
                        drAsset = m_dataSet.PlayItemsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.SUB_PLAYITEM:
                        drAsset = m_dataSet.SubPlayItemTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.SUB_PATH:
                        drAsset = m_dataSet.SubPathsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.PLAYLIST:
                        drAsset = m_dataSet.PlayListsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.PLMARK:
                        drAsset = m_dataSet.PlMarksTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.MOVIE_OBJECT:
                        drAsset = m_dataSet.MovieObjectsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.TITLE:
                        drAsset = m_dataSet.TitlesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.CMD_LIST:
                        drAsset = m_dataSet.NaviCmdListsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.UO_MASK_TABLE:
                        drAsset = m_dataSet.UoMaskTablesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.CLIP_INFO:
                        drAsset = m_dataSet.ClipInfosTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.IG_EPOCH:
                        drAsset = m_dataSet.IGEpochsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.IG_DISPLAY_SET:
                        drAsset = m_dataSet.IGDisplaySetsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.IG_PAGE:
                        drAsset = m_dataSet.IGPagesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.EFFECT:
                        drAsset = m_dataSet.IGEffectsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.BOG:
                        drAsset = m_dataSet.IGBogsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.BO:
                        drAsset = m_dataSet.IGButtonsTable.Rows.Find(id);
                        break;

					case DbDataObjectType.EFFECT_SEQUENCE:
						drAsset = m_dataSet.IGEffectSequencesTable.Rows.Find(id);
						break;

                    case DbDataObjectType.PG_EPOCH:
                        drAsset = m_dataSet.PGEpochsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.PG_DISPLAY_SET:
                        drAsset = m_dataSet.PGDisplaySetsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.PG_PAGE:
                        drAsset = m_dataSet.PGPagesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.TEXTST_PALETTE:
                        drAsset = m_dataSet.TextSTPalettesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.DIALOG_STYLE:
                        drAsset = m_dataSet.DialogStylesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.REGION_STYLE:
                        drAsset = m_dataSet.RegionStylesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.USER_CONTROL_STYLE:
                        drAsset = m_dataSet.UserControlStylesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.DIALOG_PRESENTATION:
                        drAsset = m_dataSet.DialogPresentationsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.DIALOG_REGION:
                        drAsset = m_dataSet.DialogRegionsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.REGION_SUBTITLE:
                        drAsset = m_dataSet.RegionSubtitlesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.IGPG_PALETTE:
                        drAsset = m_dataSet.IGPGPalettesTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.COMPOSITION_OBJECT:
                        drAsset = m_dataSet.CompositionsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.WINDOW:
                        drAsset = (DataRow)m_dataSet.IGPGWindowsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.BDJO:
                        drAsset = (DataRow)m_dataSet.BDJObjectsTable.Rows.Find(id);
                        break;

                    case DbDataObjectType.JAR:
                        drAsset = (DataRow)m_dataSet.JarsTable.Rows.Find(id);
                        break;

                    default:
                        // Types not listed here always report false.
                        drAsset = null;
                        break;
                }
                if (null == drAsset)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method verifies as to whether an asset is being
        /// used by the clipinfo or substreamsdata and as
        /// such cannot be deleted from the library
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :Asset cannot be deleted,
        ///          false:Asset can be deleted</returns>
        public bool IsAssetRefByClipStreamInfo(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.ClipStreamInfoTable, "StreamAssetId", id);
            if (0 != rows.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method verifies as to whether an audio asset
        /// is being used by the Playlist or Subpath and as
        /// such cannot be deleted from the library
        /// </summary>
        /// <param name="id">unique ID for the Audio asset</param>
        /// <returns>true :Audio asset cannot be deleted,
        ///          false:Audio asset can be deleted</returns>
        public bool IsAssetRefByPlayItem(long id)
        {
            ArrayList childRows = SelectDataRows(m_dataSet.ClipStreamInfoTable, "StreamAssetId", id);
            if (0 != childRows.Count)
            {
                // Select() with no arguments returns only current rows, so deleted play items are
                // not counted.
                DataRow[] playitemRows = m_dataSet.PlayItemsTable.Select();
                DataRow[] subplayitemRows = m_dataSet.SubPlayItemTable.Select();

                // The Hashtable is used as a set of clip info IDs that some play item or sub play
                // item points to. The Contains check before Add is needed because Hashtable.Add
                // throws on a duplicate key.
                Hashtable clipInfos = new Hashtable();

                foreach (DataRow row in playitemRows)
                {
                    if (!clipInfos.Contains(
                            row["ClipInfoIDRef"]))
                    {
                        clipInfos.Add(
                            row["ClipInfoIDRef"], null);
                    }
                }

                foreach (DataRow row in subplayitemRows)
                {
                    if (!clipInfos.Contains(
                            row["ClipInfoIDRef"]))
                    {
                        clipInfos.Add(
                            row["ClipInfoIDRef"], null);
                    }
                }

                // A stream row counts as a reference only if its parent clip info is reachable
                // from a play item or a sub play item. Stream rows belonging to unused clip infos
                // do not block deletion.
                foreach (DataRow row in childRows)
                {
                    if (clipInfos.Contains(
                            row["ParentObjectID"]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This method verifies as to whether an asset is being
        /// used by the button and as such cannot be deleted
        /// from the library
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :Asset cannot be deleted,
        ///          false:Asset can be deleted</returns>
        public bool IsAssetRefByButton(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.ButtonStateInfosTable, "SoundIDRef", id);
            if (0 != rows.Count)
            {
                return true;
            }

            rows = SelectDataRows(m_dataSet.ObjectDatasTable, "ObjectDataIDRef", id);
            if (0 != rows.Count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method verifies whether an asset is being
        /// used by the composition object(IG) and as such
        /// cannot be deleted from library.
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :Asset cannot be deleted,
        ///          false:Asset cam be deleted</returns>
        public bool IsAssetRefByCompositionObject(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.CompositionsTable, "ObjectDataIDRef", id);
            if (0 != rows.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method verifies as to whether an asset(font)
        /// being used by the RegionStyle cannot be deleted from
        /// library
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :Asset cannot be deleted,
        ///          false:Asset can be deleted</returns>
        public bool IsAssetRefByRegionStyle(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.FontInfosTable, "FontIDRef", id);
            if (0 != rows.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method will verify whether a font asset
        /// is being referenced by a region subtitle.
        /// </summary>
        /// <param name="id">font asset ID</param>
        /// <returns>true:can not delete, false: can delete</returns>
        public bool IsAssetRefByRegionSubTitle(long id)
        {
            // Only font assets are checked. For any other type the result is always false,
            // whatever id is passed.
            if (DbDataObjectType.FONT == GetDbDataObjectTypeByID(id))
            {
                foreach (DataRow regionSubtitleRow in m_dataSet.RegionSubtitlesTable.Rows)
                {
                    // Deleted and detached rows are skipped, since their values cannot be read as
                    // current. Rows with a null TextData are also skipped.
                    if (DataRowState.Deleted != regionSubtitleRow.RowState
                        && DataRowState.Detached != regionSubtitleRow.RowState
                        && DBNull.Value != regionSubtitleRow["TextData"])
                    {
                        byte[] dbRegionSubtitleData = (byte[])regionSubtitleRow["TextData"];
                        ArrayList iDList = RegionSubTitleLib.GetFontAssetIDList(dbRegionSubtitleData);
                        foreach (long fountAssetId in iDList)
                        {
                            if (id == fountAssetId)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This method verifies as to whether a video is being
        /// referenced by the back color info.
        /// </summary>
        /// <param name="id">unique ID for the video</param>
        /// <returns>true :Video cannot be deleted,
        ///          false:Video can be deleted</returns>
        public bool IsVideoRefByBackColorInfo(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.BackColorInfosTable, "VideoRef", id);
            if (0 != rows.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method verifies as to whether an asset is being
        /// used by the BDJO and as such cannot be deleted
        /// from the library
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :Asset cannot be deleted,
        ///          false:Asset can be deleted</returns>
        public bool IsAssetRefByBDJO(long id)
        {
            bool ret = false;
            DbDataObjectType dataType = GetDbDataObjectTypeByID(id);
            DataRow row;
            long bdid;
            DataRow row1;
            int plbdid;
            DbTableOfAccessiblePlayLists tblAccPlayLists;
            DataRow row2;
            uint fonBdid = 0;
            DbTerminalInfo terminalInfo;
            uint refFileNameId;

            // Each asset kind is matched to its own reference inside a BD-J object: a jar by entry
            // name, a playlist by the accessible-playlists table, and a font by the default font
            // file name in the terminal info. Any other type returns false.
            if (DbDataObjectType.JAR == dataType)
            {
                row = this.SearchUniqueIDRowByID(m_dataSet.JarBDIDsTable, id);
                if (null != row)
                {
                    // The jar's BDID column is unboxed as long here, while the playlist BDID below
                    // is unboxed as int and the font ID as uint. Each cast must match the column's
                    // stored type or it throws.
                    bdid = (long)row["BDID"];
                    if (IsJarRefByBDJO(bdid))
                    {
                        return true;
                    }
                }
            }
            else if (DbDataObjectType.PLAYLIST == dataType)
            {
                row1 = this.SearchUniqueIDRowByID(m_dataSet.PlayListBDIDsTable, id);
                if (null != row1)
                {
                    plbdid = (int)row1["BDID"];
                    foreach (DataRow row3 in m_dataSet.BDJObjectsTable.Rows)
                    {
                        if (DataRowState.Deleted != row3.RowState
                           && DataRowState.Detached != row3.RowState)
                        {
                            tblAccPlayLists = (DbTableOfAccessiblePlayLists)row3["TableOfAccessiblePlayLists"];
                            // A match against any one entry in the accessible playlists is enough
                            // to block deletion.
                            foreach (int value in tblAccPlayLists.GetAccessiblePlayLists())
                            {
                                if (plbdid.Equals(value))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else if (DbDataObjectType.FONT == dataType)
            {
                row2 = this.SearchUniqueIDRowByID(m_dataSet.FontFileNameIDsTable, id);
                if (null != row2)
                {
                    fonBdid = (uint)row2["FontFileNameID"];
                    foreach (DataRow row3 in m_dataSet.BDJObjectsTable.Rows)
                    {
                        if (DataRowState.Deleted != row3.RowState
                            && DataRowState.Detached != row3.RowState
                            && null != row3["TerminalInfo"]
                            && DBNull.Value != row3["TerminalInfo"])
                        {
                            terminalInfo = (DbTerminalInfo)row3["TerminalInfo"];
                            refFileNameId = (uint)0;
                            // Only BD-J objects that actually define a default font file name can
                            // match. When that value is missing, the call returns false and the
                            // object is skipped.
                            if (terminalInfo.GetDefaultFontFileNameValue(ref refFileNameId)
                                && fonBdid.Equals(refFileNameId))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns true if a live BD-J object has an entry of type 1 that refers by name to the
        /// given jar BDID.
        /// </summary>
        public bool IsJarRefByBDJO(long jarBDID)
        {
            bool ret = false;
            foreach (DataRow row in m_dataSet.BDJObjectsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                   && DataRowState.Detached != row.RowState)
                {
                    foreach (DbEntry entry in (ArrayList)row["EntryList"])
                    {
                        // The entry type is compared as uint 1. Only entries that have the
                        // refer-to-name flag set are compared against the BDID.
                        if ((uint)1 == entry.GetEntryType()
                            && entry.IsRefToNameFlg()
                            && jarBDID.Equals(entry.GetRefToNameValue()))
                        {
                            return true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This method verifies as to whether an asset is being
        /// used by the background image(display mode info) and
        /// as such cannot be deleted from the library
        /// </summary>
        /// <param name="id">unique ID for the asset</param>
        /// <returns>true :background image(display mode info) cannot be deleted,
        ///          false:background image(display mode info) can be deleted</returns>
        public bool IsAssetRefByOdsOrigImage(long id)
        {
            ArrayList rows = SelectDataRows(m_dataSet.OdsesTable, "OrigImageID", id);
            if (0 != rows.Count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method will find out wether there is a same
        /// name play list in current volume.
        /// </summary>
        /// <param name="id">play list id</param>
        /// <returns>true: a new PLT, false: a exist PLT</returns>
        public bool IsNewPlayList(long id)
        {
            // Rows.Find needs a primary key on the table. It returns null when there is no row
            // with this key.
            DataRow playListRow = m_dataSet.PlayListsTable.Rows.Find(id);

            if (null != playListRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether playitem exist.
        /// </summary>
        /// <param name="id">playitem id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewPlayItem(long id)
        {
            DataRow playItemRow = m_dataSet.PlayItemsTable.Rows.Find(id);

            if (null != playItemRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether subpath exist.
        /// </summary>
        /// <param name="id">subpath id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewSubPath(long id)
        {
            DataRow subpathRow = m_dataSet.SubPathsTable.Rows.Find(id);

            if (null != subpathRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will check whether the subplayitem is new item or not
        /// it will check into the database.
        /// </summary>
        /// <param name="id">subplayitem id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewSubPlayItem(long id)
        {
            DataRow subplayItemRow = m_dataSet.SubPlayItemTable.Rows.Find(id);

            if (null != subplayItemRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will check whether the plmark is new mark or not
        /// it will check into the database.
        /// </summary>
        /// <param name="id">plmark id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewPLMark(long id)
        {
            DataRow plmarkRow = m_dataSet.PlMarksTable.Rows.Find(id);

            if (null != plmarkRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether there is a same
        /// name title exist
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewTitle(long id)
        {
            DataRow titleRow = m_dataSet.TitlesTable.Rows.Find(id);

            if (null != titleRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether there is a same
        /// movie object name exist
        /// </summary>
        /// <param name="id">movieObjectId</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewMovieObject(long id)
        {
            DataRow movieObjectRow = m_dataSet.MovieObjectsTable.Rows.Find(id);

            if (null != movieObjectRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether there is a same
        /// BDJO name in current database
        /// </summary>
        /// <param name="id">bdjo id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewBDJObject(long id)
        {
            DataRow bdjObjectRow = m_dataSet.BDJObjectsTable.Rows.Find(id);

            if (null != bdjObjectRow)
            {
                return false;
            }
            return true;
        }

        public bool IsNewBDJApplication(long id)
        {
            DataRow bdjApplicationRow = m_dataSet.BDJApplicationsTable.Rows.Find(id);

            if (null != bdjApplicationRow)
            {
                return false;
            }
            return true;
        }

        public bool IsNewBDJProfile(long id)
        {
            DataRow bdjProfileRow = m_dataSet.BDJProfilesTable.Rows.Find(id);

            if (null != bdjProfileRow)
            {
                return false;
            }
            return true;
        }

        public bool IsNewBDJApplicationName(long id)
        {
            DataRow bdjApplicationNameRow = m_dataSet.BDJApplicationNamesTable.Rows.Find(id);

            if (null != bdjApplicationNameRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether there is a same
        /// bdmv jar name in current database
        /// </summary>
        /// <param name="id">jar id</param>
        /// <returns>true: no exist, false: exist</returns>
        public bool IsNewJar(long id)
        {
            DataRow jarRow = m_dataSet.JarsTable.Rows.Find(id);

            if (null != jarRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method will verify whether there is a same
        /// ClipInfo in current database
        /// </summary>
        /// <param name="id">ClipInfo Id</param>
        /// <returns>true:new ClipInfo; false:exist ClipInfo</returns>
        public bool IsNewClipInfo(long id)
        {
            DataRow clipInfoRow = m_dataSet.ClipInfosTable.Rows.Find(id);

            if (null != clipInfoRow)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This methos will calculate number of ClipInfo items
        /// except rows with state deleted and detached state
        /// </summary>
        /// <returns>number of ClipInfo items</returns>
        public long GetNumberOfClipInfos()
        {
            long cnt = 0;

            foreach (DataRow row in m_dataSet.ClipInfosTable.Rows)
            {
                // Deleted and detached rows are still present in Rows, so they are filtered out to
                // count only live clip infos.
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This methos will calculate number of PlayList items
        /// except rows with state deleted and detached state
        /// </summary>
        /// <returns>number of PlayList items</returns>
        public int GetNumberOfPlayLists()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.PlayListsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This methos will calculate number of PlayItem items
        /// except rows with state deleted and detached state
        /// </summary>
        /// <returns>number of PlayItem items</returns>
        public int GetNumberOfPlayItems()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.PlayItemsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This methos will calculate number of SubPath items
        /// except rows with state deleted and detached state
        /// </summary>
        /// <returns>number of SubPath items</returns>
        public int GetNumberOfSubPaths()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.SubPathsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This methos will calculate number of PlMark items
        /// except rows with state deleted and detached state
        /// </summary>
        /// <returns>number of PlMark items</returns>
        public int GetNumberOfPlMarks()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.PlMarksTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will return the PlayItem numbers in the Playlist referenced by passed ID
        /// </summary>
        /// <param name="playListId">ID of the Playlist for counting Playitem</param>
        /// <returns>
        /// -1                     : no ID is not used,
        ///  n(0+positive number)  : the number of PlayItem is n.
        /// </returns>
        public int GetNumberOfPlayItems(long playListId)
        {
            int cnt = -1;

            DataRow row = m_dataSet.PlayItemToPlayListTable.Rows.Find(playListId);
            // A playlist with no mapping row gives -1, while a mapping row with a null child list
            // gives 0. This lets the caller tell an unknown playlist apart from an empty one.
            if (null != row)
            {
                Object playItemList = row["ChildIdList"];
                if (playItemList != null)
                {
                    ArrayList tmplist = (ArrayList)playItemList;
                    cnt = tmplist.Count;
                }
                else
                {
                    cnt = 0;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will return the SubPath numbers in the Playlist referenced by passed ID
        /// </summary>
        /// <param name="playListId">ID of the Playlist for counting SubPath</param>
        /// <returns>
        /// -1                     : no ID is not used,
        ///  n(0+positive number)  : the number of SubPath is n.
        /// </returns>
        public int GetNumberOfSubPaths(long playListId)
        {
            int cnt = -1;

            DataRow row = m_dataSet.SubPathToPlayListTable.Rows.Find(playListId);
            if (null != row)
            {
                Object subpathList = row["ChildIdList"];
                if (subpathList != null)
                {
                    ArrayList tmplist = (ArrayList)subpathList;
                    cnt = tmplist.Count;
                }
                else
                {
                    cnt = 0;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will return the number of mark items in the referenced playlist by passed ID
        /// </summary>
        /// <param name="playListId">The id of the playlist for counting mark</param>
        /// <returns>
        /// -1                     : invalid ,
        ///  n(0+positive number)  : the number of mark
        /// </returns>
        public int GetNumberOfPlMarks(long playListId)
        {
            int cnt = -1;

            DataRow row = m_dataSet.PlmarkToPlayListTable.Rows.Find(playListId);
            if (null != row)
            {
                Object playMarkList = row["ChildIdList"];
                if (playMarkList != null)
                {
                    ArrayList tmplist = (ArrayList)playMarkList;
                    cnt = tmplist.Count;
                }
                else
                {
                    cnt = 0;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will count the number of titles.
        /// </summary>
        /// <returns>
        /// the number of titles.
        /// </returns>
        public int GetNumberOfTitles()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.TitlesTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will count the number of movie objects.
        /// </summary>
        /// <returns>
        /// the number of movie objects
        /// </returns>
        public int GetNumberOfMovieObjects()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.MovieObjectsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }


        /// <summary>
        /// This method will count the number of BDJO objects.
        /// </summary>
        /// <returns>
        /// the number of BDJO objects.
        /// </returns>
        public int GetNumberOfBDJObjects()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.BDJObjectsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will count the number of jar.
        /// </summary>
        /// <returns>
        /// the number of jar
        /// </returns>
        public int GetNumberOfJars()
        {
            int cnt = 0;

            foreach (DataRow row in m_dataSet.JarsTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState
                    && DataRowState.Detached != row.RowState)
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        /// <summary>
        /// This method will check whether a same name asset has been created in a specific folder.
        /// </summary>
        /// <param name="parentFolderId">ID of parent folder.</param>
        /// <param name="str">name of item</param>
        /// <param name="assetId">ID of asset.</param>
        /// <returns>true: exist a same name asset. false: no same name asset in that folder.</returns>
        public bool ContainsSameNameAssetInFolder(long parentFolderId, string str, long assetId)
        {
            bool bFlg = false;
            ArrayList IDArray = GetChildObjectIDListInDbFolder(parentFolderId);

            // Names are compared case-insensitively by lowercasing both sides, and the asset's own
            // ID is skipped so that renaming it to its current name does not count as a clash.
            str = str.ToLower();

            foreach (long ID in IDArray)
            {
                if (assetId != ID)
                {
                    // Find returns null for an ID that is not in DbObjectsTable, and indexing that
                    // null row throws.
                    DataRow drChild = m_dataSet.DbObjectsTable.Rows.Find(ID);
                    string chileName = ConvertRowValueToString(drChild["Name"]);
                    if (null != chileName)
                    {
                        chileName = chileName.ToLower();
                    }

                    if (str == chileName)
                    {
                        bFlg = true;
                        break;
                    }
                }
            }

            return bFlg;
        }

        /// <summary>
        /// This method will check whether a same name asset has been created in a specific object.
        /// </summary>
        /// <param name="parentObjectId">ID of parent object.</param>
        /// <param name="str">name of item</param>
        /// <param name="assetId">ID of asset.</param>
        /// <returns>true: exist a same name asset. false: no same name asset in that object.</returns>
        public bool ContainsSameNameAssetInObject(long parentObjectId, string str, long assetId)
        {
            bool bFlg = false;
            str = str.ToLower();
            string chileName = GetDbObjectName(assetId);
            if (null != chileName)
            {
                chileName = chileName.ToLower();
            }
            // If the new name equals the asset's current name, ignoring case, this returns false
            // at once without looking at its siblings.
            if (str == chileName)
            {
                return bFlg;
            }

            ArrayList IDArray = GetChildObjectIDListInParentObject(parentObjectId);
            foreach (long ID in IDArray)
            {
                if (assetId != ID)
                {
                    chileName = GetDbObjectName(ID);

                    if (null != chileName)
                    {
                        chileName = chileName.ToLower();
                    }

                    if (str == chileName)
                    {
                        bFlg = true;
                        break;
                    }
                }
            }

            return bFlg;
        }

        /// <summary>
        /// This method will get all IDs of child objects in a specific object.
        /// </summary>
        /// <param name="id">ID of parent dbobject</param>
        /// <returns>ID list.</returns>
        public ArrayList GetChildObjectIDListInParentObject(long id)
        {
            ArrayList IDArray = new ArrayList(0);

            // Returns direct children only, through ParentObjectID. Deleted rows are excluded by
            // the cached view.
            ArrayList rows = SelectDataRows(m_dataSet.DbObjectsTable, "ParentObjectID", id);

            foreach (DataRow row in rows)
            {
                IDArray.Add(row["ID"]);
            }

            return IDArray;
        }

        /// <summary>
        /// This method will get all the current rows in the specified table (using cached DataView).
        /// </summary>
        /// <param name="dt">The specified table.</param>
        /// <returns>row array.</returns>
        private DataRow[] SelectAllDataRows(DataTable dt)
        {
            // This view has no filter and no sort and is keyed on the table's hash alone. It holds
            // CurrentRows, so deleted rows are left out, and because the view is live, later edits
            // to the table show up without rebuilding it.
            DataView dv = m_dataViewTableForSelect[dt.GetHashCode()] as DataView;
            if (null == dv)
            {
                dv = new DataView(
                        dt,
                        null,
                        null,
                        DataViewRowState.CurrentRows);
                m_dataViewTableForSelect.Add(dt.GetHashCode(), dv);
            }

            // The rows are copied into a new array so the caller holds a snapshot rather than the
            // live view.
            DataRow[] rows = new DataRow[dv.Count];
            for (int cnt = 0; cnt < rows.Length; cnt++)
            {
                rows[cnt] = dv[cnt].Row;
            }

            return rows;
        }

        /// <summary>
        /// This method will get rows according to criterion (using cached DataView).
        /// </summary>
        /// <param name="dt">The specified table.</param>
        /// <param name="columnName">The column on which criterion is applied.</param>
        /// <param name="value">The value used to filter.</param>
        /// <returns>list of matching rows.</returns>
        private ArrayList SelectDataRows(DataTable dt, string columnName, object value)
        {
            ArrayList IDArray = new ArrayList(0);
            // The cache key is the table's hash XOR the column's hash, so one DataView sorted on
            // that column is reused for every later lookup on the same table and column. Two
            // different table and column pairs could in principle share a key, and the cast with
            // "as" would then return a view sorted on the wrong column.
            DataView dv = m_dataViewTableForSelect[dt.GetHashCode() ^ columnName.GetHashCode()] as DataView;

            if (null == dv)
            {
                dv = new DataView(
                        dt,
                        null,
                        columnName,
                        DataViewRowState.CurrentRows);

                m_dataViewTableForSelect.Add(dt.GetHashCode() ^ columnName.GetHashCode(), dv);
            }

            // FindRows searches on the view's sort column, so the view must stay sorted on
            // columnName. The view shows only current rows, which means deleted rows are never
            // returned.
            DataRowView[] foundRows = dv.FindRows(value);

            foreach (DataRowView foundRow in foundRows)
            {
                if (null != foundRow)
                {
                    IDArray.Add(foundRow.Row);
                }
                else /* try to use Find() API instead */
                {
                    // Setting Sort to null and then back to the column rebuilds the view's index
                    // before searching again. Any rows found on this second pass are added on top
                    // of those already collected.
                    dv.Sort = null;
                    dv.Sort = columnName;
                    DataRowView[] foundRowsByFind = dv.FindRows(value);
                    foreach (DataRowView foundRowByFind in foundRowsByFind)
                    {
                        if (null != foundRowByFind)
                        {
                            IDArray.Add(foundRowByFind.Row);
                        }
                    }
                }
            }

            return IDArray;
        }

        /// <summary>
        /// This method will get dbobject name.
        /// </summary>
        /// <param name="id">ID of a dbobject</param>
        /// <returns>string of name</returns>
        public string GetDbObjectName(long id)
        {
            DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
            // Deleted rows, missing rows and null names all give null. Detached rows are not
            // excluded here.
            if (null == row || DataRowState.Deleted == row.RowState
                || DBNull.Value == row["Name"]
                || null == row["Name"])
            {
                return null;
            }

            return (string)row["Name"];
        }

        /// <summary>
        /// Maps a disc-level identifier of the given kind to the internal object ID, returning -1
        /// when there is no match.
        /// </summary>
        public long ConvertUniqueIDToID(object uniqueId, UniqueIDType idType)
        {
            // If the type is not listed, or no row is found, the result is -1.
            long assetId = -1;
            DataRow row = null;
            switch (idType)
            {
                case UniqueIDType.PlayListBDID:
                    row = m_dataSet.PlayListBDIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.TitleBDID:
                    // Convert.ToInt32 throws if uniqueId cannot be converted. Only this case
                    // converts the key; every other case passes uniqueId through to Find
                    // unchanged.
                    int bdid = System.Convert.ToInt32(uniqueId);
                    // A title BDID equal to UInt16.MaxValue (65535) means the first-playback
                    // object, and 0 means the top menu. Both of these come from row 0 of their
                    // tables, so those tables must not be empty or the indexer throws.
                    if (UInt16.MaxValue == bdid)
                    {
                        row = m_dataSet.FirstPlaybacksTable.Rows[0];
                    }
                    else if (bdid == 0)
                    {
                        row = m_dataSet.TopMenusTable.Rows[0];
                    }
                    else
                    {
                        row = (DataRow)m_dataSet.TitleBDIDsTable.Rows.Find(bdid);
                    }
                    break;
                case UniqueIDType.MovieObjectBDID:
                    row = m_dataSet.MovieObjectBDIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.ClipInfoBDID:
                    row = m_dataSet.ClipInfoBDIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.SoundID:
                    row = m_dataSet.SoundIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.FontFileNameID:
                    row = m_dataSet.FontFileNameIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.BDJObjectBDID:
                    row = m_dataSet.BDJObjectBDIDsTable.Rows.Find(uniqueId);
                    break;
                case UniqueIDType.JarBDID:
                    row = m_dataSet.JarBDIDsTable.Rows.Find(uniqueId);
                    break;
            }

            if (null != row)
            {
                // The ID column is unboxed straight to long, so it must hold a long or the cast
                // throws.
                assetId = (long)row["ID"];
            }
            return assetId;
        }

        /// <summary>
        /// This method will return the ID of the PlayItem in the referenced PlayList by passed Index
        /// </summary>
        /// <param name="playListId">ID of the PlayList to which the PlayItem belongs to</param>
        /// <param name="playItemIndex">Index of the PlayItem whose ID is required</param>
        /// <returns>
        /// -1                     : invalid or no such ID.,
        ///  n(0+positive number)  : the ID of the PlayItem
        /// </returns>
        public long GetPlayItemIDFromIndex(long playListId, long playItemIndex)
        {
            long id = -1;

            DataRow parentIdRow = m_dataSet.PlayItemToPlayListTable.Rows.Find(playListId);
            if (null != parentIdRow)
            {
                object playItemList = parentIdRow["ChildIdList"];
                // The index must fall in the range 0 to Count-1. It is cast to int only after that
                // check, so an out-of-range long returns -1 instead of throwing.
                if (null != playItemList
                    && 0 <= playItemIndex
                    && playItemIndex < ((ArrayList)playItemList).Count)
                {
                    id = (long)((ArrayList)playItemList)[(int)playItemIndex];
                }
            }

            return id;
        }

        /// <summary>
        /// This method will return the ID of the PlMark in the referenced PlayList by passed Index
        /// </summary>
        /// <param name="playListId">ID of the PlayList to which the PlMark belongs to</param>
        /// <param name="plmarkIndex">Index of the PlMark whose ID is required</param>
        /// <returns>
        ///  -1                    : no such ID.,
        ///  n(0+positive number)  : the ID of the PlMark
        /// </returns>
        public long GetPlmarkIDFromIndex(long playListId, long plmarkIndex)
        {
            long id = -1;

            DataRow parentIdRow = m_dataSet.PlmarkToPlayListTable.Rows.Find(playListId);
            if (null != parentIdRow)
            {
                object plmarkList = parentIdRow["ChildIdList"];
                if (null != plmarkList
                    && 0 <= plmarkIndex
                    && plmarkIndex < ((ArrayList)plmarkList).Count)
                {
                    id = (long)((ArrayList)plmarkList)[(int)plmarkIndex];
                }
            }

            return id;
        }

        /// <summary>
        /// This method will return the Index for the PlayItem in the referenced PlayList by passed ID
        /// </summary>
        /// <param name="playListId">ID of the PlayList to which the PlayItem belongs to</param>
        /// <param name="playItemId">ID of the PlayItem whose Index is required</param>
        /// <returns>
        /// -1                     : invalid or no such ID.,
        ///  n(0+positive number)  : the Index of the PlayItem
        /// </returns>
        public int GetPlayItemIndexFromID(long playListId, long playItemId)
        {
            int index = -1;

            DataRow parentIdRow = m_dataSet.PlayItemToPlayListTable.Rows.Find(playListId);
            if (null != parentIdRow)
            {
                Object playItemList = parentIdRow["ChildIdList"];
                if (playItemList != null)
                {
                    ArrayList tmplist = (ArrayList)playItemList;
                    // IndexOf boxes playItemId as a long, so it matches only if the list holds
                    // boxed longs. It returns -1 when the item is absent.
                    index = tmplist.IndexOf(playItemId);
                }
            }

            return index;
        }

        /// <summary>
        /// This method will return the Index for the SubPath in the referenced PlayList by passed ID
        /// </summary>
        /// <param name="playListId">ID of the PlayList to which the SubPath belongs to</param>
        /// <param name="subPathId">ID of the SubPath whose Index is required</param>
        /// <returns>
        /// -1                     : invalid or no such ID.,
        ///  n(0+positive number)  : the Index of the SubPath
        /// </returns>
        public int GetSubPathIndexFromID(long playListId, long subPathId)
        {
            int index = -1;

            DataRow parentIdRow = m_dataSet.SubPathToPlayListTable.Rows.Find(playListId);
            if (null != parentIdRow)
            {
                Object subPathList = parentIdRow["ChildIdList"];
                if (subPathList != null)
                {
                    ArrayList tmplist = (ArrayList)subPathList;

                    index = tmplist.IndexOf(subPathId);
                }
            }

            return index;
        }

        /// <summary>
        /// This method will return the Index for the PlMark in the referenced PlayList by passed ID
        /// </summary>
        /// <param name="playListId">ID of the PlayList to which the PlMark belongs to</param>
        /// <param name="plmarkId">ID of the PlMark whose Index is required</param>
        /// <returns>
        /// -1                     : invalid or no such ID.,
        ///  n(0+positive number)  : the Index of the PlMark
        /// </returns>
        public int GetPlMarkIndexFromID(long playListId, long plmarkId)
        {
            int index = -1;
            DataRow row = m_dataSet.PlmarkToPlayListTable.Rows.Find(playListId);

            if (null != row)
            {
                Object plmarkList = row["ChildIdList"];
                if (null != plmarkList)
                {
                    ArrayList tmplist = (ArrayList)plmarkList;
                    index = tmplist.IndexOf(plmarkId);
                }
            }

            return index;
        }

        /// <summary>
        /// This method will get the parent's ID of the object
        /// </summary>
        /// <param name="id">ID of the retrieved object</param>
        /// <param name="parentId">ID of the parent object</param>
        /// <returns>
        /// true:Successfully obtain the parent ID,
        /// false:Can not get the parent ID
        /// </returns>
        public bool GetParentID(long id, out long parentId)
        {
            bool ret = false;
            Object parentObject = null;
            parentId = -1;

            // IDs of zero or less are treated as having no parent. A parent object, when present,
            // takes precedence over a parent folder.
            if (id > 0)
            {
                DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);

                if (null != row)
                {
                    if (row["ParentObjectID"] != System.DBNull.Value)
                    {
                        parentObject = row["ParentObjectID"];
                    }
                    else if (row["ParentFolderID"] != System.DBNull.Value)
                    {
                        parentObject = row["ParentFolderID"];
                    }
                }

                if (null != parentObject && parentObject != System.DBNull.Value)
                {
                    parentId = System.Convert.ToInt64(parentObject);
                    ret = true;
                }

            }

            return ret;
        }

        /// <summary>
        /// Get the parent object ID with specified type by reflexive search
        /// </summary>
        /// <param name="id">id of current object</param>
        /// <param name="parentType">object type of target parent object when reflexive search</param>
        /// <param name="parentId">id of the target parent object</param>
        /// <returns>
        /// true  : find target parent object<br/>
        /// false : not find target parent object<br/>
        /// </returns>
        public bool GetParentObjectIDReflexive(long id, DbDataObjectType parentType, out long parentId)
        {
            long currentObj = id;
            bool ret = false;
            parentId = -1;

            try
            {
                Byte dataType = (Byte)parentType;
                DataRow row = m_dataSet.DbObjectsTable.Rows.Find(currentObj);

                // The walk starts at the object itself, so if the object's own type matches, its
                // own ID is returned. It then climbs through ParentObjectID only, ignoring
                // folders.
                while (null != row)
                {
                    if (dataType.Equals((Byte)row["DataObjectType"]))
                    {
                        parentId = (long)row["ID"];
                        ret = true;
                        break;
                    }
                    else
                    {
                        // When a row has no parent object, the DBNull cast throws, and the catch
                        // returns false. The loop has no guard against a cycle in the parent
                        // chain.
                        currentObj = (long)row["ParentObjectID"];
                        row = m_dataSet.DbObjectsTable.Rows.Find(currentObj);
                    }
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Get child names of object/folder.
        /// </summary>
        /// <param name="id">id of object/folder</param>
        /// <returns>array of children's names.</returns>
        public string[] GetChildNames(long id)
        {
            return GetChildNames(id, true);
        }
        /// <summary>
        /// Get child names of object/folder
        /// </summary>
        /// <param name="id">id of object/folder</param>
        /// <param name="searchInFolder">true : search in folder , false : search in object</param>
        /// <returns>array of children's names.</returns>
        public string[] GetChildNames(long id, bool searchInFolder)
        {
            ArrayList strAL = new ArrayList(0);
            string childName = null;
            if (searchInFolder)
            {
                ArrayList childIDArray = GetChildObjectIDListInDbFolder(id);

                foreach (long childID in childIDArray)
                {
                    childName = GetDbDataObjectNameByID(childID);
                    if (null != childName)
                    {
                        strAL.Add(childName);
                    }
                }
            }
            else
            {
                ArrayList childIDArray = GetChildObjectIDListInParentObject(id);

                foreach (long childID in childIDArray)
                {
                    childName = GetDbDataObjectNameByID(childID);

                    if (null != childName)
                    {
                        strAL.Add(childName);
                    }
                }
            }

            // Children with no name are left out, so the array can be shorter than the number of
            // children.
            string[] childNames = new string[strAL.Count];
            strAL.CopyTo(childNames, 0);
            return childNames;
        }

		public ArrayList GetAllVideo()
		{
			ArrayList videoArray = new ArrayList(0);
			foreach (DataRow row in m_dataSet.VideosTable.Rows)
			{
				// Only deleted rows are skipped here, so detached rows are still passed to the
				// lookup. Lookups that return null are left out of the result.
				if (DataRowState.Deleted != row.RowState)
				{
					DbVideo dbVideo = GetDbVideoByID((long)row["ID"]);
					if (null != dbVideo)
					{
						videoArray.Add(dbVideo);
					}
				}
			}
			return videoArray;
		}
		
		public ArrayList GetAllStillImage()
		{
            ArrayList stillImageArray = new ArrayList(0);
			foreach (DataRow row in m_dataSet.StillImagesTable.Rows)
			{
				if (DataRowState.Deleted != row.RowState)
				{
					DbStillImage dbStillImage = GetDbStillImageByID((long)row["ID"]);
					if (null != dbStillImage)
					{
						stillImageArray.Add(dbStillImage);
					}
				}
			}
			return stillImageArray;
		}

        public ArrayList GetAllActualVideo()
        {
            ArrayList videoArray = new ArrayList(0);

            foreach (DataRow row in m_dataSet.VideosTable.Rows)
            {
                if (DataRowState.Deleted != row.RowState)
                {
                    DbVideo dbVideo = GetDbVideoByID((long)row["ID"]);
                    // Videos flagged as virtual are excluded, leaving only actual video assets.
                    if (null != dbVideo && (!dbVideo.GetIsVirtual()))
                    {
                        videoArray.Add(dbVideo);
                    }
                }
            }

            return videoArray;
        }
    }
}
