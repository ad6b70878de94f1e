/*
 * Answers reference questions over the in-memory DataSet m_dataSet: it lists live still-image and
 * text-subtitle objects, builds BDID-to-name tables, and names the children held in relation rows
 * whose ChildIdList column carries an ArrayList of ids. Most methods answer which objects point at
 * a given id: each takes the referenced id plus a caller-owned Hashtable, walks the referencing
 * rows through Rows.Find, SelectDataRows and DataRelations, and adds each referrer's id with an
 * ObjectType tag. They check ContainsKey before each Add, so several of these calls can fill one
 * table without Hashtable.Add throwing on a repeated key. The button, BOG, palette and
 * region-style walks require every row along their owner chain to exist, since each Find result is
 * indexed directly. The last group reads the type, name and flag columns of DbObjectsTable and
 * uses the stored type to dispatch GetDbDataObjectByID to a per-type getter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;

namespace QuareTor.Database.DataSet
{
    public partial class DataSetAccessor
    {

        /// <summary>
        /// Builds the list by walking StillImagesTable in row order and turning each live row into
        /// a DbStillImage through GetDbStillImageByID, so the list order follows the table's row
        /// order.
        /// </summary>
        public System.Collections.ArrayList GetAllActualStillImage()
        {
            System.Collections.ArrayList stillImageList = new System.Collections.ArrayList();
            foreach (DataRow row in m_dataSet.StillImagesTable.Rows)
            {
                // Reading a column of a Deleted row throws DeletedRowInaccessibleException, so
                // such rows are skipped before row["ID"] is read; this guard recurs in the other
                // full-table scans below.
                if (row.RowState != DataRowState.Deleted)
                {
                    DbStillImage dbStillImage = GetDbStillImageByID((long)row["ID"]);
                    // Rows for which the getter returns null are dropped, as are images whose
                    // GetIsVirtual() is true; only the remaining images reach the list.
                    if (dbStillImage != null && !dbStillImage.GetIsVirtual())
                    {
                        stillImageList.Add(dbStillImage);
                    }
                }
            }
            return stillImageList;
        }

        /// <summary>
        /// Same walk as the still-image list but over TextSTsTable, keeping every non-null
        /// DbTextSubtitle with no virtual filter; the local is named stillImageList but holds text
        /// subtitles.
        /// </summary>
        public System.Collections.ArrayList GetAllTextST()
        {
            System.Collections.ArrayList stillImageList = new System.Collections.ArrayList();
            foreach (DataRow row in m_dataSet.TextSTsTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    DbTextSubtitle dbTextSubtitle = GetDbTextSubtitleByID((long)row["ID"]);
                    if (dbTextSubtitle != null)
                    {
                        stillImageList.Add(dbTextSubtitle);
                    }
                }
            }
            return stillImageList;
        }

        /// <summary>
        /// Maps each live row's BDID (an int) to the name GetDbObjectName gives for the row's ID;
        /// rows with a null ID are left out, so a BDID can be present in the table yet absent from
        /// the result.
        /// </summary>
        public System.Collections.Hashtable GetAllMovieObjectInfoTable()
        {
            System.Collections.Hashtable movieObjectHashtable = new System.Collections.Hashtable();
            foreach (DataRow row in m_dataSet.MovieObjectBDIDsTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    // The key is read before the ID check, so every live row must hold an int in
                    // BDID even when its ID is null, or the unboxing cast throws
                    // InvalidCastException.
                    int key = (int)row["BDID"];
                    if (row["ID"] != System.DBNull.Value && row["ID"] != null)
                    {
                        long movieObjectId = (long)row["ID"];
                        string movieObjectName = this.GetDbObjectName(movieObjectId);
                        // Hashtable.Add throws ArgumentException on a repeated key, so each BDID
                        // must appear on at most one live row with an ID; for example, rows (BDID
                        // 1, ID 40) and (BDID 2, ID 41) give {1: name of 40, 2: name of 41}.
                        movieObjectHashtable.Add(key, movieObjectName);
                    }
                }
            }
            return movieObjectHashtable;
        }

        /// <summary>
        /// Same BDID-to-name mapping as the movie-object table, read from TitleBDIDsTable; the
        /// keying and duplicate rules are identical.
        /// </summary>
        public System.Collections.Hashtable GetAllTitleInfoTable()
        {
            System.Collections.Hashtable titleHashtable = new System.Collections.Hashtable();
            foreach (DataRow row in m_dataSet.TitleBDIDsTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    int key = (int)row["BDID"];
                    if (row["ID"] != System.DBNull.Value && row["ID"] != null)
                    {
                        long movieObjectId = (long)row["ID"];
                        string movieObjectName = this.GetDbObjectName(movieObjectId);
                        titleHashtable.Add(key, movieObjectName);
                    }
                }
            }
            return titleHashtable;
        }

        /// <summary>
        /// Same BDID-to-name mapping again, read from PlayListBDIDsTable.
        /// </summary>
        public System.Collections.Hashtable GetAllPlayListInfoTable()
        {
            System.Collections.Hashtable playListHashtable = new System.Collections.Hashtable();
            foreach (DataRow row in m_dataSet.PlayListBDIDsTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    int key = (int)row["BDID"];
                    if (row["ID"] != System.DBNull.Value && row["ID"] != null)
                    {
                        long movieObjectId = (long)row["ID"];
                        string movieObjectName = this.GetDbObjectName(movieObjectId);
                        playListHashtable.Add(key, movieObjectName);
                    }
                }
            }
            return playListHashtable;
        }

        /// <summary>
        /// Returns the names of the ids stored in the play list's PlayItemToPlayList relation row,
        /// in the order of its ChildIdList; an unknown play list gives an empty list rather than
        /// null.
        /// </summary>
        public System.Collections.ArrayList GetChildPlayItemNameList(long playListId)
        {
            System.Collections.ArrayList nameList = new System.Collections.ArrayList();

            // Find looks up the relation row by its primary key, the play list id, and returns
            // null when no row matches.
            DataRow rowPlayListRelation = m_dataSet.PlayItemToPlayListTable.Rows.Find(playListId);
            if (rowPlayListRelation != null)
            {
                object playListObj = rowPlayListRelation["ChildIdList"];
                if (playListObj != null)
                {
                    // ChildIdList holds a boxed ArrayList of ids, and the foreach casts each
                    // element to long, so the list may contain only long values.
                    ArrayList playIdList = (ArrayList)playListObj;
                    foreach (long playId in playIdList)
                    {
                        string name = GetDbObjectName(playId);
                        nameList.Add(name);
                    }
                }
            }
            return nameList;
        }

        /// <summary>
        /// Same lookup as the play-item names but through PlmarkToPlayListTable, returning one name
        /// per mark id in stored order, or an empty list when the play list has no relation row.
        /// </summary>
        public System.Collections.ArrayList GetChildPlMarkNameList(long playListId)
        {
            System.Collections.ArrayList nameList = new System.Collections.ArrayList();

            DataRow rowPlListRelation = m_dataSet.PlmarkToPlayListTable.Rows.Find(playListId);
            if (rowPlListRelation != null)
            {
                object plMarkObj = rowPlListRelation["ChildIdList"];
                if (plMarkObj != null)
                {
                    ArrayList plMarkIdList = (ArrayList)plMarkObj;
                    foreach (long plMarkId in plMarkIdList)
                    {
                        string name = GetDbObjectName(plMarkId);
                        nameList.Add(name);
                    }
                }
            }
            return nameList;
        }

        /// <summary>
        /// Finds the clip infos that own a stream using the given asset: each ClipStreamInfo row
        /// selected on StreamAssetId names a stream type and a StreamInfoID, and the clip info is
        /// reached as the parent of that stream-info row.
        /// </summary>
        public void GetClipInfoIDsByRefAssetId(long referenceId, Hashtable idList)
        {
            ArrayList rowArray = this.SelectDataRows(m_dataSet.ClipStreamInfoTable, "StreamAssetId", referenceId);
            foreach (DataRow row in rowArray)
            {
                DataRow rowClipInfo = null;
                DataRow rowStreamInfo = null;
                // ClipStreamType is stored as a long and cast to the enum to pick which
                // stream-info table and owner relation apply; for example, type Video finds the
                // row in VideoStreamInfoTable and takes its parent through
                // VideoStreamInfosToOwnerClipInfoRelation.
                long clipStreamType = (long)row["ClipStreamType"];
                switch ((QuareTor.Objects.BD.ClipStreamType)clipStreamType)
                {
                    case QuareTor.Objects.BD.ClipStreamType.Video:
                        rowStreamInfo = m_dataSet.VideoStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            // GetParentRow returns null when the stream-info row has no parent in
                            // that relation, which leaves rowClipInfo null and adds nothing.
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.VideoStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.PrimaryAudio:
                        rowStreamInfo = m_dataSet.PrimaryAudioStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.PrimaryAudioStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.PG:
                        rowStreamInfo = m_dataSet.PGStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.PGStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.IG:
                        rowStreamInfo = m_dataSet.IGStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.IGStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.TextST:
                        rowStreamInfo = m_dataSet.TextSTStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.TextSTStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.SecondaryAudio:
                        rowStreamInfo = m_dataSet.SecondaryAudioStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.SecondaryAudioStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    case QuareTor.Objects.BD.ClipStreamType.SecondaryVideo:
                        rowStreamInfo = m_dataSet.SecondaryVideoStreamInfoTable.Rows.Find(row["StreamInfoID"]);
                        if (rowStreamInfo != null)
                        {
                            rowClipInfo = rowStreamInfo.GetParentRow(m_dataSet.SecondaryVideoStreamInfosToOwnerClipInfoRelation);
                        }
                        break;
                    // Stream types not listed leave rowClipInfo null, so their rows contribute
                    // nothing.
                    default:
                        break;
                }

                // One clip can own several streams using the same asset; the ContainsKey check
                // keeps the clip info to a single entry.
                if (rowClipInfo != null && !idList.ContainsKey(rowClipInfo["ID"]))
                {
                    idList.Add(rowClipInfo["ID"], QuareTor.Common.ObjectType.ClipInfo);
                }
            }
        }

        /// <summary>
        /// Starts from the ButtonStateInfos rows whose SoundIDRef equals the sound id and adds
        /// their child rows in two relations, tagging every child as an IGButton.
        /// </summary>
        public void GetButtonIDsByRefSoundId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.ButtonStateInfosTable, "SoundIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                // Child rows through the selected-state relation are collected first.
                DataRow[] rowChildArray = row.GetChildRows(m_dataSet.SelectedStateInfoToButtonStateInfoRelation);
                foreach (DataRow rowChild in rowChildArray)
                {
                    if (!idList.ContainsKey(rowChild["ID"]))
                    {
                        idList.Add(rowChild["ID"], QuareTor.Common.ObjectType.IGButton);
                    }
                }
                // Then child rows through the activated-state relation; a child found by both
                // relations is added once because of the ContainsKey guard.
                rowChildArray = row.GetChildRows(m_dataSet.ActivatedStateInfoToButtonStateInfoRelation);
                foreach (DataRow rowChild in rowChildArray)
                {
                    if (!idList.ContainsKey(rowChild["ID"]))
                    {
                        idList.Add(rowChild["ID"], QuareTor.Common.ObjectType.IGButton);
                    }
                }
            }
        }

        /// <summary>
        /// Finds BackColorInfos rows whose VideoRef is the video id and tags each by the DbObjects
        /// type recorded under the row's own ID.
        /// </summary>
        public void GetBackColorRefIDsByRefVideoId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.BackColorInfosTable, "VideoRef", objectID);
            foreach (DataRow row in rowArray)
            {
                long backColorInfoId = (long)row["ID"];
                // The duplicate test is done before the type lookup, so an id already in idList is
                // neither looked up nor retagged.
                if (!idList.ContainsKey(backColorInfoId))
                {
                    // GetDbDataObjectTypeByID returns UNKNOWN when DbObjectsTable has no row for
                    // this ID; UNKNOWN and any type not in the switch fall through, so the id is
                    // left out.
                    DbDataObjectType parentType = GetDbDataObjectTypeByID((long)row["ID"]);
                    // Each case maps one DbDataObjectType to its ObjectType tag; for example, a
                    // row whose ID is stored as IG_PAGE is added as ObjectType.IGPage.
                    switch (parentType)
                    {
                        case DbDataObjectType.IG:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IG);
                            break;
                        case DbDataObjectType.PG:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.PG);
                            break;
                        case DbDataObjectType.PG_DISPLAY_SET:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.PGDisplaySet);
                            break;
                        case DbDataObjectType.IG_PAGE:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IGPage);
                            break;
                        case DbDataObjectType.TEXT_SUBTITLE:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.TextST);
                            break;
                        case DbDataObjectType.EFFECT:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IGEffect);
                            break;
                        case DbDataObjectType.DIALOG_PRESENTATION:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.TextSTDialogPresentation);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Two-step search: FontInfos rows that reference the font give FontInfoID values, and
        /// every RegionStyles row carrying one of those FontInfoID values is added as a region
        /// style.
        /// </summary>
        public void GetRegionStyleIDsByRefFontId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.FontInfosTable, "FontIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                // The second select keys on the font-info row's FontInfoID, not its ID.
                ArrayList styleRowArray = SelectDataRows(m_dataSet.RegionStylesTable, "FontInfoID", (long)row["FontInfoID"]);
                foreach (DataRow styleRow in styleRowArray)
                {
                    if (!idList.ContainsKey(styleRow["ID"]))
                    {
                        idList.Add(styleRow["ID"], QuareTor.Common.ObjectType.TextSTRegionStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other lookups, region subtitles keep their font references inside the binary
        /// TextData, so every subtitle row is parsed and its font asset ids compared with fontId.
        /// </summary>
        public void GetRegionSubTitleIDsByRefFontId(long fontId, Hashtable idList)
        {
            DbDataObjectType parentType = GetDbDataObjectTypeByID(fontId);
            // Ids whose DbObjects type is not FONT skip the scan, which avoids parsing every
            // subtitle's TextData for a non-font id.
            if (parentType == DbDataObjectType.FONT)
            {
                foreach (DataRow row in m_dataSet.RegionSubtitlesTable.Rows)
                {
                    // Detached and Deleted rows are skipped, and a DBNull TextData cannot be cast
                    // to byte[], so such rows are skipped as well.
                    if (row.RowState != DataRowState.Detached &&
                        row.RowState != DataRowState.Deleted && row["TextData"] != System.DBNull.Value)
                    {
                        byte[] textData = (byte[])row["TextData"];
                        // RegionSubTitleLib.GetFontAssetIDList extracts the font asset ids from
                        // the text data; the foreach casts each one to long.
                        ArrayList fontAssetIDList = QuareTor.Library.RegionSubTitleLib.GetFontAssetIDList(textData);
                        foreach (long id in fontAssetIDList)
                        {
                            if (fontId == id)
                            {
                                // The same font can appear several times in one subtitle's text;
                                // the loop keeps going after a match, and this guard keeps a
                                // single entry for the row.
                                if (!idList.ContainsKey(row["ID"]))
                                {
                                    idList.Add(row["ID"], QuareTor.Common.ObjectType.TextSTRegionSubtitle);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds every ObjectDatas row whose ObjectDataIDRef equals the still-image id directly,
        /// tagged as an IGButton.
        /// </summary>
        public void GetButtonIDsByRefStillImageId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.ObjectDatasTable, "ObjectDataIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["ID"]))
                {
                    idList.Add(row["ID"], QuareTor.Common.ObjectType.IGButton);
                }
            }
        }

        /// <summary>
        /// Adds every Compositions row whose ObjectDataIDRef equals the still-image id directly,
        /// tagged as a composition object.
        /// </summary>
        public void GetCompositionObjectIDsByRefStillImageId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.CompositionsTable, "ObjectDataIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["ID"]))
                {
                    idList.Add(row["ID"], QuareTor.Common.ObjectType.IGPGCompositionObject);
                }
            }
        }

        /// <summary>
        /// Indirect variant of the two direct lookups: first the ODS rows built from the image
        /// (OrigImageID) are gathered, then Compositions and ObjectDatas rows whose ObjectDataIDRef
        /// names one of those ODS ids are added.
        /// </summary>
        public void GetGraphicObjectIDsByRefStillImageId(long objectID, Hashtable idList)
        {
            ArrayList odsIdList = new ArrayList();
            // Example: if ODS rows 20 and 21 have OrigImageID 7, odsIdList becomes [20, 21], and
            // later a composition with ObjectDataIDRef 21 is added while one with 30 is not.
            ArrayList rowArray = SelectDataRows(m_dataSet.OdsesTable, "OrigImageID", objectID);
            foreach (DataRow row in rowArray)
            {
                // Contains keeps each ODS id once; the list is searched linearly, so the later
                // scans cost about rows times ODS count.
                if (!odsIdList.Contains(row["ID"]))
                {
                    odsIdList.Add(row["ID"]);
                }
            }

            // With no ODS built from the image, both full-table scans are skipped and idList is
            // unchanged.
            if (odsIdList.Count > 0)
            {
                foreach (DataRow row in m_dataSet.CompositionsTable.Rows)
                {
                    // As in the earlier loops, deleted rows are skipped before any column is read.
                    if (row != null && row.RowState != DataRowState.Deleted && row["ObjectDataIDRef"] != System.DBNull.Value)
                    {
                        long odsId = Convert.ToInt64(row["ObjectDataIDRef"]);
                        if (odsIdList.Contains(odsId))
                        {
                            if (!idList.ContainsKey(row["ID"]))
                            {
                                idList.Add(row["ID"], QuareTor.Common.ObjectType.IGPGCompositionObject);
                            }
                        }
                    }
                }

                // ObjectDatas rows matching an ODS are tagged IGButton, mirroring the direct
                // still-image lookup; rows already added by the composition pass keep their first
                // tag.
                foreach (DataRow row in m_dataSet.ObjectDatasTable.Rows)
                {
                    if (row != null && row.RowState != DataRowState.Deleted && row["ObjectDataIDRef"] != System.DBNull.Value)
                    {
                        long odsId = Convert.ToInt64(row["ObjectDataIDRef"]);
                        if (odsIdList.Contains(odsId))
                        {
                            if (!idList.ContainsKey(row["ID"]))
                            {
                                idList.Add(row["ID"], QuareTor.Common.ObjectType.IGButton);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the video-based back-color lookup but matching BackColorInfos on ImageRef; the
        /// type switch and the skipping of unlisted types are identical.
        /// </summary>
        public void GetBackColorRefIDsByRefStillImageId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.BackColorInfosTable, "ImageRef", objectID);
            foreach (DataRow row in rowArray)
            {
                long backColorInfoId = (long)row["ID"];
                if (!idList.ContainsKey(backColorInfoId))
                {
                    // The tag comes from DbObjectsTable under the back-color row's own ID, with
                    // UNKNOWN and unlisted types left out.
                    DbDataObjectType parentType = GetDbDataObjectTypeByID((long)row["ID"]);
                    switch (parentType)
                    {
                        case DbDataObjectType.IG:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IG);
                            break;
                        case DbDataObjectType.PG:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.PG);
                            break;
                        case DbDataObjectType.PG_DISPLAY_SET:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.PGDisplaySet);
                            break;
                        case DbDataObjectType.IG_PAGE:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IGPage);
                            break;
                        case DbDataObjectType.TEXT_SUBTITLE:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.TextST);
                            break;
                        case DbDataObjectType.EFFECT:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.IGEffect);
                            break;
                        case DbDataObjectType.DIALOG_PRESENTATION:
                            idList.Add(row["ID"], QuareTor.Common.ObjectType.TextSTDialogPresentation);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects everything that references any button of the BOG by calling GetIDsByRefButtonId
        /// once per member button into the same idList.
        /// </summary>
        public void GetIDsByRefBogId(long bogId, Hashtable idList)
        {
            DataRow bogRow = m_dataSet.IGButtonToIGBogTable.Rows.Find(bogId);
            // The BOG must have a relation row here, since the result of Find is indexed directly,
            // and its ChildIdList must be an ArrayList of long button ids.
            ArrayList buttonIdList = (ArrayList)bogRow["ChildIdList"];
            foreach (long buttonId in buttonIdList)
            {
                this.GetIDsByRefButtonId(buttonId, idList);
            }

            // A member button that is the BOG's DefaultValidButtonIDRef makes GetIDsByRefButtonId
            // add the BOG itself; removing bogId keeps the BOG out of its own result, and also
            // removes it if the caller had put it there before.
            if (idList.ContainsKey(bogId))
            {
                idList.Remove(bogId);
            }
        }

        /// <summary>
        /// Walks button to BOG to page through the OwnerID columns, then gathers the page's
        /// default-button references, the BOG's default-valid reference and the neighbouring-button
        /// references; each of the three Finds must succeed.
        /// </summary>
        public void GetIDsByRefButtonId(long objectID, Hashtable idList)
        {
            DataRow currentButtonRow = m_dataSet.IGButtonsTable.Rows.Find(objectID);
            DataRow currentBogRow = m_dataSet.IGBogsTable.Rows.Find(currentButtonRow["OwnerID"]);
            DataRow currentPageRow = m_dataSet.IGPagesTable.Rows.Find(currentBogRow["OwnerID"]);

            // The page is checked first; its two default-button columns are compared inside
            // GetPageIDsByRefButtonId.
            this.GetPageIDsByRefButtonId(objectID, idList, currentPageRow);

            // check DefaultValidButtonIDRef, add to idList
            if (currentBogRow["DefaultValidButtonIDRef"] != null &&
                currentBogRow["DefaultValidButtonIDRef"] != System.DBNull.Value &&
                objectID == (long)currentBogRow["DefaultValidButtonIDRef"] &&
                !idList.ContainsKey(currentBogRow["ID"]))
            {
                idList.Add(currentBogRow["ID"], QuareTor.Common.ObjectType.IGButtonOverlapGroup);
            }

            // The page row found above is passed on, so the neighbour search covers only buttons
            // on the same page.
            this.GetButtonIDsByRefButtonId(objectID, idList, currentPageRow);
        }

        /// <summary>
        /// Adds the page when the button is its default selected or default activated button; a
        /// page matching both is added once, because the second check also requires that the ID be
        /// absent.
        /// </summary>
        public void GetPageIDsByRefButtonId(long buttonID, Hashtable idList, DataRow rowPage)
        {
            // check DefaultSelectedButtonIDRef, add to idList
            if (rowPage["DefaultSelectedButtonIDRef"] != null &&
                rowPage["DefaultSelectedButtonIDRef"] != System.DBNull.Value &&
                buttonID == (long)rowPage["DefaultSelectedButtonIDRef"] &&
                !idList.ContainsKey(rowPage["ID"]))
            {
                idList.Add(rowPage["ID"], QuareTor.Common.ObjectType.IGPage);
            }

            // check DefaultActivatedButtonIDRef, add to idList
            if (rowPage["DefaultActivatedButtonIDRef"] != null &&
                rowPage["DefaultActivatedButtonIDRef"] != System.DBNull.Value &&
                buttonID == (long)rowPage["DefaultActivatedButtonIDRef"] &&
                !idList.ContainsKey(rowPage["ID"]))
            {
                idList.Add(rowPage["ID"], QuareTor.Common.ObjectType.IGPage);
            }
        }

        /// <summary>
        /// Here row is a page row: every BOG of the page is listed through IGBogToIGPage and every
        /// button of each BOG through IGButtonToIGBog, and each button that names objectID as a
        /// neighbour is added.
        /// </summary>
        public void GetButtonIDsByRefButtonId(long objectID, Hashtable idList, DataRow row)
        {
            // The page must have a relation row and each BOG id must have a button relation row,
            // since the Find results are indexed directly.
            DataRow rowIGBogToIGPage = m_dataSet.IGBogToIGPageTable.Rows.Find(row["ID"]);
            foreach (long bogId in (ArrayList)rowIGBogToIGPage["ChildIdList"])
            {
                DataRow rowIGButtonToIGBog = m_dataSet.IGButtonToIGBogTable.Rows.Find(bogId);
                foreach (long buttonId in (ArrayList)rowIGButtonToIGBog["ChildIdList"])
                {
                    DataRow rowButton = m_dataSet.IGButtonsTable.Rows.Find(buttonId);
                    // The four neighbour columns are tested in the order upper, lower, left,
                    // right, and the first match adds the button; the button being searched is
                    // never added, so self-links are ignored; for example, button 5 with
                    // LeftButtonIDRef 9 is added when objectID is 9.
                    if (rowButton["UpperButtonIDRef"] != null &&
                        rowButton["UpperButtonIDRef"] != System.DBNull.Value &&
                        objectID == (long)rowButton["UpperButtonIDRef"] &&
                        objectID != (long)rowButton["ID"])
                    {
                        if (!idList.ContainsKey(rowButton["ID"]))
                        {
                            idList.Add(rowButton["ID"], QuareTor.Common.ObjectType.IGButton);
                        }
                    }
                    else if (rowButton["LowerButtonIDRef"] != null &&
                             rowButton["LowerButtonIDRef"] != System.DBNull.Value &&
                             objectID == (long)rowButton["LowerButtonIDRef"] &&
                             objectID != (long)rowButton["ID"])
                    {
                        if (!idList.ContainsKey(rowButton["ID"]))
                        {
                            idList.Add(rowButton["ID"], QuareTor.Common.ObjectType.IGButton);
                        }
                    }
                    else if (rowButton["LeftButtonIDRef"] != null &&
                             rowButton["LeftButtonIDRef"] != System.DBNull.Value &&
                              objectID == (long)rowButton["LeftButtonIDRef"] &&
                             objectID != (long)rowButton["ID"])
                    {
                        if (!idList.ContainsKey(rowButton["ID"]))
                        {
                            idList.Add(rowButton["ID"], QuareTor.Common.ObjectType.IGButton);
                        }
                    }
                    else if (rowButton["RightButtonIDRef"] != null &&
                             rowButton["RightButtonIDRef"] != System.DBNull.Value &&
                             objectID == (long)rowButton["RightButtonIDRef"] &&
                             objectID != (long)rowButton["ID"])
                    {
                        if (!idList.ContainsKey(rowButton["ID"]))
                        {
                            idList.Add(rowButton["ID"], QuareTor.Common.ObjectType.IGButton);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Limits the search to the text subtitle that owns the style: region style to dialog style
        /// to TextST via OwnerID, then each dialog presentation of that TextST and each of its
        /// dialog regions, adding regions whose RegionStyleIDRef equals regionStyleId.
        /// </summary>
        public void GetDialogRegionIDsByRefRegionStyleId(long regionStyleId, Hashtable idList)
        {
            //find rowRegionStyle
            DataRow rowRegionStyle = m_dataSet.RegionStylesTable.Rows.Find(regionStyleId);
            // Each Find in this chain must return a row, since its columns are read directly.
            DataRow rowDialogStyle = m_dataSet.DialogStylesTable.Rows.Find(rowRegionStyle["OwnerID"]);
            DataRow rowTextSt = m_dataSet.TextSTsTable.Rows.Find(rowDialogStyle["OwnerID"]);
            DataRow rowDialogPresentationRelation = m_dataSet.DialogPresentationToTextSTTable.Rows.Find(rowTextSt["ID"]);
            // Outer ids are dialog presentations and inner ids are dialog regions, both taken from
            // ArrayList ChildIdList columns of long values.
            foreach (long childId in (ArrayList)rowDialogPresentationRelation["ChildIdList"])
            {
                DataRow rowDialogRegionRelation = m_dataSet.DialogRegionToDialogPresentationTable.Rows.Find(childId);
                foreach (long drId in (ArrayList)rowDialogRegionRelation["ChildIdList"])
                {
                    DataRow rowDialogRegion = m_dataSet.DialogRegionsTable.Rows.Find(drId);
                    if (rowDialogRegion["RegionStyleIDRef"] != null &&
                        rowDialogRegion["RegionStyleIDRef"] != System.DBNull.Value &&
                        regionStyleId == (long)rowDialogRegion["RegionStyleIDRef"])
                    {
                        if (!idList.ContainsKey(rowDialogRegion["ID"]))
                        {
                            idList.Add(rowDialogRegion["ID"], QuareTor.Common.ObjectType.TextSTDialogRegion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the display set that owns the palette: for each of its pages, the page
        /// itself and the effects in its in and out effect sequences are added when their
        /// PaletteIDRef equals paletteId.
        /// </summary>
        public void GetIDsByRefPaletteId(long paletteId, Hashtable idList)
        {
            DataRow rowPalette = m_dataSet.IGPGPalettesTable.Rows.Find(paletteId);
            // The palette's OwnerID is taken as an IG display set id, and that display set must
            // exist and have a page relation row.
            DataRow rowDisplaySet = m_dataSet.IGDisplaySetsTable.Rows.Find(rowPalette["OwnerID"]);
            DataRow rowPageRelation = m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(rowDisplaySet["ID"]);

            foreach (long pageId in (ArrayList)rowPageRelation["ChildIdList"])
            {
                DataRow rowPage = m_dataSet.IGPagesTable.Rows.Find(pageId);

                // check PaletteIDRef, add to idList
                if (rowPage["PaletteIDRef"] != null &&
                    rowPage["PaletteIDRef"] != System.DBNull.Value &&
                    paletteId == (long)rowPage["PaletteIDRef"])
                {
                    if (!idList.ContainsKey(rowPage["ID"]))
                    {
                        idList.Add(rowPage["ID"], QuareTor.Common.ObjectType.IGPage);
                    }
                }

                // check InEffectIDRef, add to idList
                DataRow rowInEffectRelation = m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(rowPage["InEffectIDRef"]);
                // The page's InEffectIDRef is used as the key of an effect-sequence relation row,
                // which must exist; its ChildIdList gives the effect ids to check.
                foreach (long igEffectId in (ArrayList)rowInEffectRelation["ChildIdList"])
                {
                    DataRow effectRow = m_dataSet.IGEffectsTable.Rows.Find(igEffectId);
                    if (effectRow["PaletteIDRef"] != null &&
                        effectRow["PaletteIDRef"] != System.DBNull.Value &&
                        paletteId == (long)effectRow["PaletteIDRef"])
                    {
                        if (!idList.ContainsKey(effectRow["ID"]))
                        {
                            idList.Add(effectRow["ID"], QuareTor.Common.ObjectType.IGEffect);
                        }
                    }
                }

                // check OutEffectIDRef
                DataRow rowOutEffectRelation = m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(rowPage["OutEffectIDRef"]);
                // Same check for the out-effect sequence; an effect present in both sequences is
                // added once.
                foreach (long igEffectId in (ArrayList)rowOutEffectRelation["ChildIdList"])
                {
                    DataRow effectRow = m_dataSet.IGEffectsTable.Rows.Find(igEffectId);
                    if (effectRow["PaletteIDRef"] != null &&
                        effectRow["PaletteIDRef"] != System.DBNull.Value &&
                        paletteId == (long)effectRow["PaletteIDRef"])
                    {
                        if (!idList.ContainsKey(effectRow["ID"]))
                        {
                            idList.Add(effectRow["ID"], QuareTor.Common.ObjectType.IGEffect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the play items recorded in RefPlayItemInfo rows owned by the clip; the key is the
        /// row's PlayItemId value, not the row's own ID.
        /// </summary>
        public void GetPlayItemIDsByRefClipId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.RefPlayItemInfoTable, "OwnerID", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["PlayItemId"]))
                {
                    idList.Add(row["PlayItemId"], QuareTor.Common.ObjectType.PlayItem);
                }
            }
        }

        /// <summary>
        /// Same as the play-item lookup but reading RefSubPlayItemInfo rows and keying on
        /// SubPlayItemId.
        /// </summary>
        public void GetSubPlayItemIDsByRefClipId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.RefSubPlayItemInfoTable, "OwnerID", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["SubPlayItemId"]))
                {
                    idList.Add(row["SubPlayItemId"], QuareTor.Common.ObjectType.SubPlayItem);
                }
            }
        }

        /// <summary>
        /// Adds the Compositions rows whose WindowIDRef equals the window id, tagged as composition
        /// objects.
        /// </summary>
        public void GetCompositionObjectIDsByRefWindowId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.CompositionsTable, "WindowIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["ID"]))
                {
                    idList.Add(row["ID"], QuareTor.Common.ObjectType.IGPGCompositionObject);
                }
            }
        }

        /// <summary>
        /// Adds the DialogPresentations rows whose PaletteIDRef equals the palette id; this matches
        /// presentations only, not the pages and effects covered by GetIDsByRefPaletteId.
        /// </summary>
        public void GetDialogPresentationIDsByRefPaletteId(long objectID, Hashtable idList)
        {
            ArrayList rowArray = SelectDataRows(m_dataSet.DialogPresentationsTable, "PaletteIDRef", objectID);
            foreach (DataRow row in rowArray)
            {
                if (!idList.ContainsKey(row["ID"]))
                {
                    idList.Add(row["ID"], QuareTor.Common.ObjectType.TextSTDialogPresentation);
                }
            }
        }

        /// <summary>
        /// Reads from the separate m_fileRecordsDataSet and returns the FilePath of each live row
        /// in table order; an empty table gives an empty array.
        /// </summary>
        public string[] GetFilePathsOfFileRecords()
        {
            System.Collections.ArrayList pathList = new ArrayList();
            foreach (DataRow row in m_fileRecordsDataSet.FileRecordsTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    pathList.Add(row["FilePath"]);
                }
            }

            // ArrayList.CopyTo into a string[] needs every stored FilePath to be a string; any
            // other value, DBNull included, makes the copy throw InvalidCastException.
            string[] pathArray = new string[pathList.Count];
            pathList.CopyTo(pathArray);
            return pathArray;
        }

        /// <summary>
        /// Builds a DataTable expression of the form column = 'value', comparing against a string
        /// literal whatever the value's type.
        /// </summary>
        protected string MakeExpressionStr(string columnStr, object value)
        {
            StringBuilder str = new StringBuilder();
            // Doubling each single quote keeps the value inside the literal; for example, column
            // Name with value it's gives Name = 'it''s'.
            str.AppendFormat("{0} = '{1}'", columnStr, Convert.ToString(value).Replace("'", "''"));
            return str.ToString();
        }

        /// <summary>
        /// Returns UNKNOWN both when DbObjectsTable has no row for the id and when its
        /// DataObjectType is null, so callers cannot tell the two cases apart.
        /// </summary>
        public DbDataObjectType GetDbDataObjectTypeByID(long id)
        {
            DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
            if (row != null && row["DataObjectType"] != System.DBNull.Value)
            {
                return (DbDataObjectType)row["DataObjectType"];
            }
            return DbDataObjectType.UNKNOWN;
        }

        /// <summary>
        /// Returns null when the id has no DbObjects row; otherwise the Name value, null or not, is
        /// passed through ConvertRowValueToString.
        /// </summary>
        public string GetDbDataObjectNameByID(long id)
        {
            DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
            if (row != null)
            {
                return this.ConvertRowValueToString(row["Name"]);
            }
            return null;
        }

        /// <summary>
        /// Reads as false unless a row exists and holds a non-null true IsVirtual.
        /// </summary>
        public bool GetDbDataObjectIsVirtualByID(long id)
        {
            DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
            return (row != null && row["IsVirtual"] != System.DBNull.Value && (bool)row["IsVirtual"]);
        }

        /// <summary>
        /// Returns false without change when the id has no DbObjects row; otherwise stores the flag
        /// and returns true.
        /// </summary>
        public bool SetVirtualFlagByAssetID(long id, bool virtualFlag)
        {
            DataRow curRow = m_dataSet.DbObjectsTable.Rows.Find(id);
            if (curRow != null)
            {
                // Assigning a column on an Unchanged row moves its RowState to Modified.
                curRow["IsVirtual"] = virtualFlag;
                return true;
            }
            return false;
        }

        /// <summary>
        /// IsUpdate defaults the opposite way to IsVirtual: a missing row or a null value reads as
        /// true, and false is returned only for a stored false.
        /// </summary>
        public bool GetDbDataObjectIsUpdateByID(long id)
        {
            DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
            return (row == null || row["IsUpdate"] == System.DBNull.Value || (bool)row["IsUpdate"]);
        }

        /// <summary>
        /// Looks up the stored type first and then calls the matching per-type getter, so the
        /// returned object's class depends on the DataObjectType column.
        /// </summary>
        public Object GetDbDataObjectByID(long id)
        {
            Object dbObject = null;

            // An UNKNOWN type, whether from a missing row or a null type value, matches no case,
            // so the method returns null.
            DbDataObjectType dataObjType = GetDbDataObjectTypeByID(id);
            switch (dataObjType)
            {
                case DbDataObjectType.VIDEO:
                    dbObject = this.GetDbVideoByID(id);
                    break;
                case DbDataObjectType.AUDIO:
                    dbObject = this.GetDbAudioByID(id);
                    break;
                case DbDataObjectType.PG:
                    dbObject = this.GetDbPresentationGraphicsByID(id);
                    break;
                case DbDataObjectType.IG:
                    dbObject = this.GetDbInteractiveGraphicsByID(id);
                    break;
                case DbDataObjectType.TEXT_SUBTITLE:
                    dbObject = this.GetDbTextSubtitleByID(id);
                    break;
                case DbDataObjectType.FOLDER:
                    dbObject = this.GetDbFolderByID(id);
                    break;
                case DbDataObjectType.STILL_IMAGE:
                    dbObject = this.GetDbStillImageByID(id);
                    break;
                case DbDataObjectType.FONT:
                    dbObject = this.GetDbFontByID(id);
                    break;
                case DbDataObjectType.SOUND:
                    dbObject = this.GetDbSoundByID(id);
                    break;
                // FIRST_PLAYBACK and TOP_MENU call getters that take no id, so any id stored with
                // those types yields the same object.
                case DbDataObjectType.FIRST_PLAYBACK:
                    dbObject = this.GetDbFirstPlayback();
                    break;
                case DbDataObjectType.TOP_MENU:
                    dbObject = this.GetDbTopMenu();
                    break;
                case DbDataObjectType.PLAYITEM:
                    dbObject = this.GetDbPlayItemByID(id);
                    break;
                case DbDataObjectType.SUB_PLAYITEM:
                    dbObject = this.GetDbSubPlayItemByID(id);
                    break;
                case DbDataObjectType.SUB_PATH:
                    dbObject = this.GetDbSubPathByID(id);
                    break;
                case DbDataObjectType.PLAYLIST:
                    dbObject = this.GetDbPlayListByID(id);
                    break;
                case DbDataObjectType.PLMARK:
                    dbObject = this.GetDbPlMarkByID(id);
                    break;
                case DbDataObjectType.MOVIE_OBJECT:
                    dbObject = this.GetDbMovieObjectByID(id);
                    break;
                case DbDataObjectType.TITLE:
                    dbObject = this.GetDbTitleByID(id);
                    break;
                case DbDataObjectType.CMD_LIST:
                    dbObject = this.GetCmdListByID(id);
                    break;
                case DbDataObjectType.UO_MASK_TABLE:
                    dbObject = this.GetDbUoMaskTableByID(id);
                    break;
                case DbDataObjectType.CLIP_INFO:
                    dbObject = this.GetDbClipInfoByID(id);
                    break;
                case DbDataObjectType.IG_EPOCH:
                    dbObject = this.GetDbIgEpochByID(id);
                    break;
                case DbDataObjectType.IG_DISPLAY_SET:
                    dbObject = this.GetDbIgDisplaySetByID(id);
                    break;
                case DbDataObjectType.IG_PAGE:
                    dbObject = this.GetDbIgPageByID(id);
                    break;
                case DbDataObjectType.EFFECT:
                    dbObject = this.GetDbEffectByID(id);
                    break;
                case DbDataObjectType.BOG:
                    dbObject = this.GetDbBogByID(id);
                    break;
                case DbDataObjectType.BO:
                    dbObject = this.GetDbButtonByID(id);
                    break;
                case DbDataObjectType.EFFECT_SEQUENCE:
                    dbObject = this.GetDbEffectSequenceByID(id);
                    break;
                case DbDataObjectType.PG_EPOCH:
                    dbObject = this.GetDbPgEpochByID(id);
                    break;
                case DbDataObjectType.PG_DISPLAY_SET:
                    dbObject = this.GetDbPgDisplaySetByID(id);
                    break;
                case DbDataObjectType.PG_PAGE:
                    dbObject = this.GetDbPgPageByID(id);
                    break;
                case DbDataObjectType.TEXTST_PALETTE:
                    dbObject = this.GetDbTextStPaletteByID(id);
                    break;
                case DbDataObjectType.DIALOG_STYLE:
                    dbObject = this.GetDbDialogStyleByID(id);
                    break;
                case DbDataObjectType.REGION_STYLE:
                    dbObject = this.GetDbRegionStyleByID(id);
                    break;
                case DbDataObjectType.USER_CONTROL_STYLE:
                    dbObject = this.GetDbUserControlStyleByID(id);
                    break;
                case DbDataObjectType.DIALOG_PRESENTATION:
                    dbObject = this.GetDbDialogPresentationByID(id);
                    break;
                case DbDataObjectType.DIALOG_REGION:
                    dbObject = this.GetDbDialogRegionByID(id);
                    break;
                case DbDataObjectType.REGION_SUBTITLE:
                    dbObject = this.GetDbRegionSubtitleByID(id);
                    break;
                case DbDataObjectType.IGPG_PALETTE:
                    dbObject = this.GetDbIgPgPaletteByID(id);
                    break;
                case DbDataObjectType.COMPOSITION_OBJECT:
                    dbObject = this.GetDbCompositionByID(id);
                    break;
                case DbDataObjectType.WINDOW:
                    dbObject = this.GetDbWindowByID(id);
                    break;
                case DbDataObjectType.BDJO:
                    dbObject = this.GetDbBDJObjectByID(id);
                    break;
                case DbDataObjectType.JAR:
                    dbObject = this.GetDbJarByID(id);
                    break;
            }

            // Types not listed in the switch also return null, like UNKNOWN.
            return dbObject;
        }

    }
}
