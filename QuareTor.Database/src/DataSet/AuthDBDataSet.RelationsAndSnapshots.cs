/*
 * Defines the parent-child DataRelations among the dataset's tables and implements the snapshot
 * part of undo and redo. Each relation method adds links to the DataSet it is given and keeps each
 * DataRelation in a field, so rows can later be navigated with GetChildRows or GetParentRow. Calls
 * that pass false create no constraints, so those links are for navigation only. On the snapshot
 * side, UndoRedoTargetTables chooses the tables, and AppendPackedDeltaToFile writes every row of
 * them in chunks to a temp file named by process ID and revision. InternalLoadSnapshot clears
 * those tables and replays the chunks. InternalRejectChanges compares m_currentRevision with
 * m_lastRollbackPoint to choose between reloading that file and calling DataSet.RejectChanges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace QuareTor.Database.DataSet
{
    public partial class AuthDBDataSet : IAuthDBDataSet
    {
        // UserControlStyle
        protected		void	CreateUserControlStylesRelations(System.Data.DataSet dataSet)
        {
            // No createConstraints flag is passed, so constraints are created: DbObjectsTable.ID
            // gets a unique constraint and UserControlStylesTable.ID gets a foreign key. While
            // EnforceConstraints is on, a style row can only be added after a DbObjects row with
            // the same ID exists. The default cascade rules then delete or rekey the style row
            // together with that DbObjects row.
            m_userControlStylesToDbObjectsRelation = dataSet.Relations.Add("UserControlStylesToDbObjectsRelation",
                                                                            DbObjectsTable.Columns["ID"],
                                                                            UserControlStylesTable.Columns["ID"]);
            // With false, no UniqueConstraint or ForeignKeyConstraint is made, and the relation
            // only serves navigation. A RegionRectID with no matching RegionRects row is accepted,
            // and deleting a RegionRects row leaves the style rows untouched. The font size, text
            // box rect and line space links below behave the same way.
            m_regionRectOfUserControlStylesToRegionRectsRelation = dataSet.Relations.Add("RegionRectOfUserControlStylesToRegionRectsRelation",
                                                                            RegionRectsTable.Columns["RegionRectID"],
                                                                            UserControlStylesTable.Columns["RegionRectID"],
                                                                            false );//Nullを許容する
            m_fontSizeOfUserControlStylesToFontSizesRelation = dataSet.Relations.Add("FontSizeOfUserControlStylesToFontSizesRelation",
                                                                            FontSizesTable.Columns["FontSizeID"],
                                                                            UserControlStylesTable.Columns["FontSizeID"],
                                                                            false );//Nullを許容する
            m_textBoxRectOfUserControlStylesToTextBoxRectsRelation = dataSet.Relations.Add("TextBoxRectOfUserControlStylesToTextBoxRectsRelation",
                                                                            TextBoxRectsTable.Columns["TextBoxRectID"],
                                                                            UserControlStylesTable.Columns["TextBoxRectID"],
                                                                            false );//Nullを許容する
            m_lineSpaceOfUserControlStylesToLineSpacesRelation = dataSet.Relations.Add("LineSpaceOfUserControlStylesToLineSpacesRelation",
                                                                            LineSpacesTable.Columns["LineSpaceID"],
                                                                            UserControlStylesTable.Columns["LineSpaceID"],
                                                                            false );//Nullを許容する
        }

        // RegionSubtitleオブジェクト
        protected		void	CreateRegionSubtitlesRelations(System.Data.DataSet dataSet)
        {
            // Same constrained one-to-one pattern as the style link: a subtitle row shares its ID
            // with a DbObjects row and is cascaded with it. Calling this twice on one DataSet
            // throws, because a relation with this name already exists.
            m_regionSubtitlesToDbObjectsRelation = dataSet.Relations.Add("RegionSubtitlesToDbObjectsRelation",
                                                                          DbObjectsTable.Columns["ID"],
                                                                          RegionSubtitlesTable.Columns["ID"]);
        }

        // TextSTPaletteオブジェクト
        protected		void	CreateTextSTPalettesRelations(System.Data.DataSet dataSet)
        {
            // The string passed is the relation's key in dataSet.Relations, so code that fetches
            // the relation by name must use exactly this spelling.
            m_textSTPalettesToDbObjectsRelation = dataSet.Relations.Add("TextSTPalettesToDbOBjectsRelation",
                                                                         DbObjectsTable.Columns["ID"],
                                                                         TextSTPalettesTable.Columns["ID"]);
        }

        // StillImageオブジェクト
        protected		void	CreateStillImagesRelations(System.Data.DataSet dataSet)
        {
            // StillImages rows hang off DbObjects, and the Tiff, Png and Ods tables below hang off
            // StillImages, which forms a constrained chain. Deleting a DbObjects row cascades
            // through its StillImages row to the matching Tiff, Png or Ods row.
            m_stillImagesToDbObjectsRelation = dataSet.Relations.Add("StillImagesToDbObjectsRelation",
                                                                      DbObjectsTable.Columns["ID"],
                                                                      StillImagesTable.Columns["ID"]);
        }

        // TiffオブジェクトとStillImageオブジェクトのRelation
        protected		void	CreateTiffsRelations(System.Data.DataSet dataSet)
        {
            // StillImagesTable.ID is the parent here and also the child column of the DbObjects
            // link, so it carries both a foreign key and a unique constraint.
            m_tiffsToStillImagesRelation = dataSet.Relations.Add("TiffsToStillImagesRelation",
                                                                  StillImagesTable.Columns["ID"],
                                                                  TiffsTable.Columns["ID"]);
        }

        // PngオブジェクトとStillImageオブジェクトのRelation
        protected		void	CreatePngsRelations(System.Data.DataSet dataSet)
        {
            // Same shape as the Tiff link. These three relations are separate, so nothing here
            // stops one still image ID from also having rows in more than one of the Tiff, Png and
            // Ods tables.
            m_pngsToStillImagesRelation = dataSet.Relations.Add("PngsToStillImagesRelation",
                                                                 StillImagesTable.Columns["ID"],
                                                                 PngsTable.Columns["ID"]);
        }

        // OdsオブジェクトとStillImageオブジェクトのRelation
        protected		void	CreateOdsesRelations(System.Data.DataSet dataSet)
        {
            m_odsesToStillImagesRelation = dataSet.Relations.Add("OdsesToStillImagesRelation",
                                                                  StillImagesTable.Columns["ID"],
                                                                  OdsesTable.Columns["ID"]);
        }

        // SoundオブジェクトリレーションのSoundsTableをセットアップする
        protected		void	CreateSoundsRelations(System.Data.DataSet dataSet)
        {
            // Sounds gets two constrained parents on the same ID column. A sound row can only be
            // added when both a DbObjects row and a SoundIDs row carry that ID, and deleting
            // either parent row cascades to it.
            m_soundsToDbObjectsRelation = dataSet.Relations.Add("SoundsToDbObjectsRelation",
                                                                 DbObjectsTable.Columns["ID"],
                                                                 SoundsTable.Columns["ID"]);
            m_soundsToSoundIDsRelation = dataSet.Relations.Add("SoundsToSoundIDsRelation",
                                                                SoundIDsTable.Columns["ID"],
                                                                SoundsTable.Columns["ID"]);
        }

        /// <summary>
        /// Same two-parent pattern as sounds: a font row needs matching IDs in both DbObjectsTable
        /// and FontFileNameIDsTable while constraints are enforced.
        /// </summary>
        protected		void	CreateFontsRelations(System.Data.DataSet dataSet)
        {
            m_fontsToDbObjectsRelation = dataSet.Relations.Add("FontsToDbObjectsRelation",
                                                                DbObjectsTable.Columns["ID"],
                                                                FontsTable.Columns["ID"]);
            m_fontsToFontFileNameIDsRelation = dataSet.Relations.Add("FontsToFontFileNameIDsRelation",
                                                                      FontFileNameIDsTable.Columns["ID"],
                                                                      FontsTable.Columns["ID"]);
        }

        protected		void	CreateFoldersRelations(System.Data.DataSet dataSet)
        {
            m_foldersToDbObjectsRelation = dataSet.Relations.Add("FoldersToDbObjectsRelation",
                                                                  DbObjectsTable.Columns["ID"],
                                                                  FoldersTable.Columns["ID"]);
        }

        // PlayList
        protected		void	CreatePlayListsRelations(System.Data.DataSet dataSet)
        {
            // Constrained like the other DbObjects links, so a play list row is removed when its
            // DbObjects row is deleted.
            m_playListsToDbObjectsRelation = dataSet.Relations.Add("PlayListsToDbObjectsRelation",
                                                                    DbObjectsTable.Columns["ID"],
                                                                    PlayListsTable.Columns["ID"]);
        }

        // UserOperationMask
        protected		void	CreateUoMaskTablesRelations(System.Data.DataSet dataSet)
        {
            m_uoMaskTablesToDbObjectsRelation = dataSet.Relations.Add("UoMaskTablesToDbObjectsRelation",
                                                                       DbObjectsTable.Columns["ID"],
                                                                       UoMaskTablesTable.Columns["ID"]);
        }

        // PiPMetadataBlock
        protected		void	CreatePiPMetadataBlockRelations(System.Data.DataSet dataSet)
        {
            // Unlike most DbObjects links this one creates no constraints, so PiP metadata header
            // rows are not deleted with their DbObjects row, and their ID need not exist there.
            m_pipMetadataHeaderToDbObjectsRelation = dataSet.Relations.Add("PiPMetadataHeaderToDbObjectsRelation",
                                                                            DbObjectsTable.Columns["ID"],
                                                                            PiPMetadataHeaderTable.Columns["ID"],
                                                                            false);//nullを許容する
        }
        protected		void	CreatePiPMetadataDataToMetadataHeaderRelations(System.Data.DataSet dataSet)
        {
            // The header is matched on its MetadataHeaderID column rather than its ID, so the
            // OwnerID of a data row holds a MetadataHeaderID value.
            m_pipMetadataDataToMetadataHeaderRelation = dataSet.Relations.Add("PiPMetadataDataToMetadataHeaderRelation",
                                                                               PiPMetadataHeaderTable.Columns["MetadataHeaderID"],
                                                                               PiPMetadataDataTable.Columns["OwnerID"],
                                                                               false );//nullを許容する
        }

        // SecondaryGraphicsBlock
        protected		void	CreateSKBToSkInfoRelation(System.Data.DataSet dataSet)
        {
            // Secondary graphics form an unconstrained chain SkInfo, SKB, Segment, Variant,
            // MultiAngle, where each child points at its parent through OwnerID. Nothing cascades,
            // so removing a parent row leaves its descendants in place.
            m_skbToSkInfoRelation = dataSet.Relations.Add("SKBToSkInfoRelation", SkInfoTable.Columns["ID"], SKBTable.Columns["OwnerID"], false);//nullを許容する
        }
        protected		void	CreateSegmentToSKBRelation(System.Data.DataSet dataSet)
        {
            // The SKB row's ID is the parent key here, so a segment's OwnerID holds an SKB ID.
            m_segmentToSKBRelation = dataSet.Relations.Add("SegmentToSKBRelation", SKBTable.Columns["ID"], SegmentTable.Columns["OwnerID"], false);//nullを許容する
        }
        protected		void	CreateVariantToSegmentRelation(System.Data.DataSet dataSet)
        {
            // From this link the parent key switches away from ID: a variant's OwnerID holds a
            // SegmentID value, and in the next link a multi angle's OwnerID holds a VariantID
            // value.
            m_variantToSegmentRelation = dataSet.Relations.Add("VariantToSegmentRelation", SegmentTable.Columns["SegmentID"], VariantTable.Columns["OwnerID"], false);//nullを許容する
        }
        protected		void	CreateMultiAngleToVariantRelation(System.Data.DataSet dataSet)
        {
            m_multiAngleToVariantRelation = dataSet.Relations.Add("MultiAngleToVariantRelation", VariantTable.Columns["VariantID"], MultiAngleTable.Columns["OwnerID"], false);//nullを許容する
        }

        // PlMark
        protected		void	CreatePlMarksRelations(System.Data.DataSet dataSet)
        {
            m_plMarksToDbObjectsRelation = dataSet.Relations.Add("PlMarksToDbObjectsRelation",
                                                                  DbObjectsTable.Columns["ID"],
                                                                  PlMarksTable.Columns["ID"]);
        }

        // PlayItem
        protected		void	CreatePlayItemsRelations(System.Data.DataSet dataSet)
        {
            // Constrained, so each play item row must share its ID with a DbObjects row and is
            // cascaded with it.
            m_playItemsToDbObjectsRelation = dataSet.Relations.Add("PlayItemsToDbObjectsRelation",
                                                                    DbObjectsTable.Columns["ID"],
                                                                    PlayItemsTable.Columns["ID"]);
            // Here the play item's own ID is the child column. A play item whose ID matches a
            // MultiAngleBlocks row can reach that block through this relation. With no
            // constraints, play items whose ID has no block are allowed.
            m_playItemsToMultiAngleBlocksRelation = dataSet.Relations.Add("PlayItemsToMultiAngleBlocksRelation",
                                                                           MultiAngleBlocksTable.Columns["ID"],
                                                                           PlayItemsTable.Columns["ID"],
                                                                           false);//nullを許容する
            // Each loop stream table points back at a play item through OwnerID, which gives a
            // separate child list per stream type through GetChildRows on a play item row. None of
            // these links cascade.
            m_playItemsToLoopVideoStreamRelation = dataSet.Relations.Add("PlayItemsToLoopVideoStreamRelation",
                                                                          PlayItemsTable.Columns["ID"],
                                                                          LoopVideoStreamTable.Columns["OwnerID"],
                                                                          false);//nullを許容する
            m_playItemsToLoopPrimaryAudioStreamRelation = dataSet.Relations.Add("PlayItemsToLoopPrimaryAudioStreamRelation",
                                                                                 PlayItemsTable.Columns["ID"],
                                                                                 LoopPrimaryAudioStreamTable.Columns["OwnerID"],
                                                                                 false);//nullを許容する
            m_playItemsToLoopPgTextStStreamRelation = dataSet.Relations.Add("PlayItemsToLoopPgTextStStreamRelation",
                                                                             PlayItemsTable.Columns["ID"],
                                                                             LoopPgTextStStreamTable.Columns["OwnerID"],
                                                                             false);//nullを許容する
            m_playItemsToLoopIgStreamRelation = dataSet.Relations.Add("PlayItemsToLoopIgStreamRelation",
                                                                       PlayItemsTable.Columns["ID"],
                                                                       LoopIgStreamTable.Columns["OwnerID"],
                                                                       false);//nullを許容する
            m_playItemsToLoopSecondaryAudioStreamRelation = dataSet.Relations.Add("PlayItemsToLoopSecondaryAudioStreamRelation",
                                                                                   PlayItemsTable.Columns["ID"],
                                                                                   LoopSecondaryAudioStreamTable.Columns["OwnerID"],
                                                                                   false);//nullを許容する
            m_playItemsToLoopSecondaryVideoStreamRelation = dataSet.Relations.Add("PlayItemsToLoopSecondaryVideoStreamRelation",
                                                                                   PlayItemsTable.Columns["ID"],
                                                                                   LoopSecondaryVideoStreamTable.Columns["OwnerID"],
                                                                                   false);//nullを許容する
            // Combination tables hang off individual loop stream rows, matched on
            // PlayItemStreamInfID rather than on ID. Their OwnerID therefore holds that stream
            // row's PlayItemStreamInfID.
            m_combSecAudioPriAudioToSecAudioRelation = dataSet.Relations.Add("CombSecAudioPriAudioToSecAudioRelation",
                                                                              LoopSecondaryAudioStreamTable.Columns["PlayItemStreamInfID"],
                                                                              CombInfoSecAudioPriAudioTable.Columns["OwnerID"],
                                                                              false);//nullを許容する
            // This relation and the next share LoopSecondaryVideoStreamTable.PlayItemStreamInfID
            // as their parent column, which gives two separate child lists from the same secondary
            // video stream row.
            m_combSecVideoSecAudioForPiPToSecVideoRelation = dataSet.Relations.Add("CombSecVideoSecAudioForPiPToSecVideoRelation",
                                                                                    LoopSecondaryVideoStreamTable.Columns["PlayItemStreamInfID"],
                                                                                    CombInfoSecVideoSecAudioForPiPTable.Columns["OwnerID"],
                                                                                    false);//nullを許容する
            m_combSecVideoPgTextStForPiPToSecVideoRelation = dataSet.Relations.Add("CombSecVideoPgTextStForPiPToSecVideoRelation",
                                                                                    LoopSecondaryVideoStreamTable.Columns["PlayItemStreamInfID"],
                                                                                    CombInfoSecVideoPGTextSTForPiPTable.Columns["OwnerID"],
                                                                                    false) ;//nullを許容する
        }

        // MultiAngleBlock
        // 2008.04.04 for DB代表初号機出荷
        protected		void	CreateAngleToMultiAngleBlockRelations(System.Data.DataSet dataSet)
        {
            // Constrained, so an angle row's OwnerID must name an existing MultiAngleBlocks ID,
            // and angle rows are deleted with their block.
            m_anglesToOwnerMultiAngleBlockRelation = dataSet.Relations.Add("AnglesToOwnerMultiAngleBlockRelation",
                                                                            MultiAngleBlocksTable.Columns["ID"],
                                                                            AngleToMultiAngleBlockTable.Columns["OwnerID"]);
        }

        // 2008.04.04 for DB代表初号機出荷
        protected		void	CreateAnglesRelations(System.Data.DataSet dataSet)
        {
        }
        // SubPath
        protected       void    CreateSubPathsRelations(System.Data.DataSet dataSet)
        {
            // Constrained one-to-one link: a sub path shares its ID with a DbObjects row.
            m_subPathsToDbObjectsRelation = dataSet.Relations.Add("SubPathsToDbObjectsRelation",
                                                                   DbObjectsTable.Columns["ID"],
                                                                   SubPathsTable.Columns["ID"]);
        }

        // 2008.04.04 for DB代表初号機出荷
        protected       void    CreateSubPlayItemToSubPathRelations(System.Data.DataSet dataSet)
        {
            // Constrained, so sub play item link rows need an existing sub path ID in OwnerID and
            // are cascaded when that sub path is deleted.
            m_subPlayItemsToOwnerSubPathRelation = dataSet.Relations.Add("SubPlayItemsToOwnerSubPathRelation",
                                                                          SubPathsTable.Columns["ID"],
                                                                          SubPlayItemToSubPathTable.Columns["OwnerID"]);
        }

        protected       void    CreateSubPlayItemRelations(System.Data.DataSet dataSet)
        {
            // The relation name used here differs from the field name, so a lookup by name must
            // use the string given, not the field name.
            m_subPlayItemToDbObjectsRelation = dataSet.Relations.Add("SubPlayItemsToDbObjectsRelation",
                                                                      DbObjectsTable.Columns["ID"],
                                                                      SubPlayItemTable.Columns["ID"]);
        }

        // 2008.04.04 for DB代表初号機出荷
        protected       void    CreateSubClipEntryToSubPlayItemRelations(System.Data.DataSet dataSet)
        {
            // Unlike the sub play item to sub path link, this one is unconstrained, so clip entry
            // rows survive deletion of their sub play item.
            m_subClipEntriesToOwnerSubPlayItemRelation = dataSet.Relations.Add("SubClipEntriesToOwnerSubPlayItemRelation",
                                                                                SubPlayItemTable.Columns["ID"], 
                                                                                SubClipEntryToSubPlayItemTable.Columns["OwnerID"],
                                                                                false);//nullを許容する
        }

        // ClipInfo
        protected		void	CreateClipInfosRelations(System.Data.DataSet dataSet)
        {
            // Constrained one-to-one link between a clip info and its DbObjects row.
            m_clipInfosToDbObjectsRelation = dataSet.Relations.Add("ClipInfosToDbObjectsRelation",
                                                                    DbObjectsTable.Columns["ID"],
                                                                    ClipInfosTable.Columns["ID"]);
        }
        protected		void	CreateRefPlayItemInfoRelation(System.Data.DataSet dataSet)
        {
            // Each ClipInfo child link from here on is constrained on OwnerID. Once a link is
            // created, deleting a ClipInfos row cascades to its rows in that child table, and a
            // child row cannot name a missing clip info.
            m_refPlayItemInfosToOwnerClipInfoRelation = dataSet.Relations.Add("RefPlayItemInfosToOwnerClipInfoRelation",
                                                                               ClipInfosTable.Columns["ID"],
                                                                               RefPlayItemInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateRefSubPlayItemInfoRelation(System.Data.DataSet dataSet)
        {
            m_refSubPlayItemInfosToOwnerClipInfoRelation = dataSet.Relations.Add("RefSubPlayItemInfosToOwnerClipInfoRelation",
                                                                                  ClipInfosTable.Columns["ID"],
                                                                                  RefSubPlayItemInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateVideoStreamInfoRelation(System.Data.DataSet dataSet)
        {
            // Same constrained OwnerID pattern; a clip info may own any number of video stream
            // info rows.
            m_videoStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("VideoStreamInfosToOwnerClipInfoRelation",
                                                                               ClipInfosTable.Columns["ID"],
                                                                               VideoStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreatePrimaryAudioStreamInfoRelation(System.Data.DataSet dataSet)
        {
            m_primaryAudioStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("PrimaryAudioStreamInfosToOwnerClipInfoRelation",
                                                                                      ClipInfosTable.Columns["ID"],
                                                                                      PrimaryAudioStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreatePGStreamInfoRelation(System.Data.DataSet dataSet)
        {
            m_pGStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("PGStreamInfosToOwnerClipInfoRelation",
                                                                            ClipInfosTable.Columns["ID"],
                                                                            PGStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateIGStreamInfoRelation(System.Data.DataSet dataSet)
        {
            m_iGStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("IGStreamInfosToOwnerClipInfoRelation",
                                                                            ClipInfosTable.Columns["ID"],
                                                                            IGStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateTextSTStreamInfoRelation(System.Data.DataSet dataSet)
        {
            m_textSTStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("TextSTStreamInfosToOwnerClipInfoRelation",
                                                                                ClipInfosTable.Columns["ID"],
                                                                                TextSTStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateSecondaryAudioStreamInfoRelation(System.Data.DataSet dataSet)
        {
            // Same pattern for secondary audio; the parent column is again ClipInfosTable.ID,
            // which already carries the unique constraint from the earlier links.
            m_secondaryAudioStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("SecondaryAudioStreamInfosToOwnerClipInfoRelation",
                                                                                        ClipInfosTable.Columns["ID"],
                                                                                        SecondaryAudioStreamInfoTable.Columns["OwnerID"] );
        }
        protected		void	CreateSecondaryVideoStreamInfoRelation(System.Data.DataSet dataSet)
        {
            m_secondaryVideoStreamInfosToOwnerClipInfoRelation = dataSet.Relations.Add("SecondaryVideoStreamInfosToOwnerClipInfoRelation",
                                                                                        ClipInfosTable.Columns["ID"],
                                                                                        SecondaryVideoStreamInfoTable.Columns["OwnerID"] );
        }

        // ClipInfo Coeff
        protected		void	CreateCoeffsToDbObjectsRelation(System.Data.DataSet dataSet)
        {
            // Unconstrained, so a coefficient set keeps its rows even when no DbObjects row
            // carries its ID.
            m_coeffsToDbObjectsRelation = dataSet.Relations.Add("CoeffsToDbObjectsRelation",
                                                                DbObjectsTable.Columns["ID"],
                                                                CoeffsTable.Columns["ID"],
                                                                false );// Nullを許容する
        }
        protected		void	CreateCoeffEntriesToOwnerCoeffRelation(System.Data.DataSet dataSet)
        {
            // Entries point at a coefficient set through OwnerID without cascade.
            m_coeffEntriesToOwnerCoeffRelation = dataSet.Relations.Add("CoeffEntriesToOwnerCoeffRelation",
                                                                        CoeffsTable.Columns["ID"],
                                                                        CoeffEntriesTable.Columns["OwnerID"],
                                                                        false );//Nullを許容する
        }
        protected		void	CreateCoeffInfosToOwnerCoeffEntryRelation(System.Data.DataSet dataSet)
        {
            // The parent key is CoeffEntryID rather than ID, so a coefficient info's OwnerID holds
            // a CoeffEntryID value.
            m_coeffInfosToOwnerCoeffEntryRelation = dataSet.Relations.Add("CoeffInfosToOwnerCoeffEntryRelation",
                                                                           CoeffEntriesTable.Columns["CoeffEntryID"],
                                                                           CoeffInfosTable.Columns["OwnerID"],
                                                                           false );//Nullを許容する
        }

        // IndexBaseオブジェクトリレーションのIndexBasesTable
        /// <summary>
        /// IndexBaseオブジェクトリレーションのIndexBasesTableテーブルをセットアップする
        /// </summary>
        /// <param name="dataSet"></param>
        protected		void	CreateIndexBasesRelations(System.Data.DataSet dataSet)
        {
            // The relation is held in a local first and then stored in the field. The name string
            // is the exact key for lookups by name.
            DataRelation	dataRelation = dataSet.Relations.Add("IndexBasesToDbObjectRalation", 
                                                                  DbObjectsTable.Columns["ID"],
                                                                  IndexBasesTable.Columns["ID"] );
            m_indexBasesToDbObjectsRelation = dataRelation;
        }

        // FirstPlaybackオブジェクトリレーションのFirstPlaybacksTable
        protected		void	CreateFirstPlaybacksRelations(System.Data.DataSet dataSet)
        {
            // IndexBases is itself a constrained child of DbObjects, so first playback rows sit at
            // the end of a cascading chain DbObjects, IndexBases, FirstPlaybacks.
            DataRelation	dataRelation = dataSet.Relations.Add("FirstPlaybadkToIndexBasesRalation",
                                                                  IndexBasesTable.Columns["ID"],
                                                                  FirstPlaybacksTable.Columns["ID"] );
            m_firstPlaybacksToIndexBasesRelation = dataRelation;
        }

        // TopMenuオブジェクトリレーションのTopMenusTable
        /// <summary>
        /// TopMenuオブジェクトリレーションのTopMenuTableテーブルをセットアップする
        /// </summary>
        /// <param name="dataSet"></param>
        protected		void	CreateTopMenusRelations(System.Data.DataSet dataSet)
        {
            // No name is passed, so the DataSet generates a default name that depends on the
            // relations added before it. Changing the order of the Create calls changes that name,
            // so this relation is best reached through its field.
            DataRelation	dataRelation = dataSet.Relations.Add(IndexBasesTable.Columns["ID"], TopMenusTable.Columns["ID"]);
            m_topMenusToIndexBasesRelation = dataRelation;
        }

        // TitleオブジェクトリレーションのTitlesTable
        /// <summary>
        /// TitleオブジェクトリレーションのTitleTableテーブルをセットアップする
        /// </summary>
        /// <param name="dataSet"></param>
        protected		void	CreateTitlesRelations(System.Data.DataSet dataSet)
        {
            // Unnamed and constrained: each title row shares its ID with a DbObjects row and is
            // cascaded with it.
            DataRelation	dataRelation = dataSet.Relations.Add(DbObjectsTable.Columns["ID"], TitlesTable.Columns["ID"]);
            m_titlesToDbObjectsRelation = dataRelation;
        }

        // MovieObjectオブジェクトリレーションのMovieObjectsTable
        /// <summary>
        /// MovieObjectオブジェクトリレーションのMovieObjectTableテーブルをセットアップする
        /// </summary>
        /// <param name="dataSet"></param>
        protected		void	CreateMovieObjectsRelations(System.Data.DataSet dataSet)
        {
            // Same unnamed constrained pattern for movie objects.
            DataRelation	dataRelation = dataSet.Relations.Add(DbObjectsTable.Columns["ID"], MovieObjectsTable.Columns["ID"]);
            m_movieObjectsToDbObjectsRelation = dataRelation;
        }
        
        // NaviCmdListオブジェクトリレーションのNaviCmdTable
        protected		void	CreateNaviCmdListsRelations(System.Data.DataSet dataSet)
        {
            // Unnamed constrained link; the two NaviCmdList child links below need
            // NaviCmdListsTable.ID, which this link makes unique.
            DataRelation	dataRelation = dataSet.Relations.Add(DbObjectsTable.Columns["ID"], NaviCmdListsTable.Columns["ID"]);
            m_naviCmdListsToDbObjectsRelation = dataRelation;
        }
        // 2008.04.04 for DB代表初号機
        protected		void	CreateLabelInfoToNaviCmdListRelations(System.Data.DataSet dataSet)
        {
            // Constrained on OwnerID, so label info rows go away when their command list row is
            // deleted.
            m_labelInfoToNaviCmdListRelation = dataSet.Relations.Add(NaviCmdListsTable.Columns["ID"], LabelInfoToNaviCmdListTable.Columns["OwnerID"]);
        }
        protected		void	CreateNaviCmdsToNaviCmdListRelations(System.Data.DataSet dataSet)
        {
            // Command rows are tied to their list the same way, with cascade on delete.
            m_naviCmdsToNaviCmdListRelation = dataSet.Relations.Add(NaviCmdListsTable.Columns["ID"], NaviCmdsToNaviCmdListTable.Columns["OwnerID"]);
        }

        protected		void	CreateSelectedIGToOwnerScenarioObjectInfoRelations(System.Data.DataSet dataSet)
        {
            // Both sides use a column named ScenarioObjectInfoID. Constraints are created, so
            // ScenarioObjectInfosTable.ScenarioObjectInfoID becomes unique, and selected IG rows
            // are cascaded with their scenario object info.
            m_selectedIGToOwnerScenarioObjectInfoRelation = dataSet.Relations.Add("SelectedIGToOwnerScenarioObjectInfoRelation",
                                                                                   ScenarioObjectInfosTable.Columns["ScenarioObjectInfoID"],
                                                                                   SelectedIGToScenarioObjectInfoTable.Columns["ScenarioObjectInfoID"]);
        }
        protected       void    CreateRequestTsFileToMuxRequestInfoRelations(System.Data.DataSet dataSet)
        {
            // The five request tables all point at MuxRequestInfoID through OwnerID with
            // constraints. One mux request row therefore owns its TS, ES path, CLPI, MPLS and FS
            // file rows, and deleting it removes them all.
            m_requestTsFileToMuxRequestInfoRelation = dataSet.Relations.Add("RequestTsFileToMuxRequestInfoRelation",
                                                                             MuxRequestInfoTable.Columns["MuxRequestInfoID"], 
                                                                             RequestTsFilesTable.Columns["OwnerID"]);
        }
        protected       void    CreateRequestEsPathToMuxRequestInfoRelations(System.Data.DataSet dataSet)
        {
            m_requestEsPathToMuxRequestInfoRelation = dataSet.Relations.Add("RequestEsPathToMuxRequestInfoRelation",
                                                                             MuxRequestInfoTable.Columns["MuxRequestInfoID"],
                                                                             RequestEsPathsTable.Columns["OwnerID"]);
        }
        protected       void    CreateRequestCLPIFileToMuxRequestInfoRelations(System.Data.DataSet dataSet)
        {
            m_requestCLPIFileToMuxRequestInfoRelation = dataSet.Relations.Add("RequestCLPIFileToMuxRequestInfoRelation",
                                                                               MuxRequestInfoTable.Columns["MuxRequestInfoID"],
                                                                               RequestCLPIFilesTable.Columns["OwnerID"]);
        }
        protected       void    CreateRequestMPLSFileToMuxRequestInfoRelations(System.Data.DataSet dataSet)
        {
            m_requestMPLSFileToMuxRequestInfoRelation = dataSet.Relations.Add("RequestMPLSFileToMuxRequestInfoRelation",
                                                                               MuxRequestInfoTable.Columns["MuxRequestInfoID"],
                                                                               RequestMPLSFilesTable.Columns["OwnerID"]);
        }
        protected       void    CreateRequestFSFileToMuxRequestInfoRelations(System.Data.DataSet dataSet)
        {
            m_requestFSFileToMuxRequestInfoRelation = dataSet.Relations.Add("RequestFSFileToMuxRequestInfoRelation",
                                                                             MuxRequestInfoTable.Columns["MuxRequestInfoID"],
                                                                             RequestFSFilesTable.Columns["OwnerID"]);
        }

        // BD-J
        protected void CreateBDJObjectsToDbObjectsRelations(System.Data.DataSet dataSet)
        {
            // Each BD-J table below is a constrained one-to-one extension of DbObjects, keyed on
            // ID and cascaded with it.
            m_bdjObjectsToDbObjectsRelation = dataSet.Relations.Add("BDJObjectsToDbObjectsRelation",
                                                                     DbObjectsTable.Columns["ID"],
                                                                     BDJObjectsTable.Columns["ID"]);
        }
        protected void CreateBDJApplicationsToDbObjectsRelations(System.Data.DataSet dataSet)
        {
            m_bdjApplicationsToDbObjectsRelation = dataSet.Relations.Add("BDJApplicationsToDbObjectsRelation",
                                                                          DbObjectsTable.Columns["ID"],
                                                                          BDJApplicationsTable.Columns["ID"]);
        }
        protected void CreateBDJProfilesToDbObjectsRelations(System.Data.DataSet dataSet)
        {
            m_bdjProfilesToDbObjectsRelation = dataSet.Relations.Add("BDJProfilesToDbObjectsRelation",
                                                                      DbObjectsTable.Columns["ID"],
                                                                      BDJProfilesTable.Columns["ID"]);
        }
        // 2008.04.04 for DB代表初号機
        protected void CreateBDJAppNamesToDbObjectsRelations(System.Data.DataSet dataSet)
        {
            m_bdjAppNamesToDbObjectsRelation = dataSet.Relations.Add("BDJAppNamesToDbObjectsRelation",
                                                                      DbObjectsTable.Columns["ID"],
                                                                      BDJApplicationNamesTable.Columns["ID"]);
        }
        protected void CreateJarsToDbObjectsRelations(System.Data.DataSet dataSet)
        {
            // Same constrained pattern for jar rows.
            m_jarsToDbObjectsRelation = dataSet.Relations.Add("JarsToDbObjectsRelation",
                                                               DbObjectsTable.Columns["ID"],
                                                               JarsTable.Columns["ID"]);
        }

        // UndoRedoの対象テーブル集をつくる
        protected		DataTable[]		UndoRedoTargetTables
        {
            // The getter builds the table list lazily and reuses it on every later access.
            get
            {
                // The list is built only once. Tables added to m_dataSet, or entries added to
                // m_undoRedoExclusionTables, after that point are not reflected while the cached
                // array is non-null.
                if ( m_undoRedoTargetTables == null )
                {
                    // This copies the table collection in its own order. ArrayList.Remove drops
                    // the first match and ignores tables that are not present, so an exclusion not
                    // in the DataSet has no effect. For example, 12 tables with 3 excluded give a
                    // 9-element array.
                    ArrayList	loopList = new ArrayList( m_dataSet.Tables );
                    foreach ( DataTable table in m_undoRedoExclusionTables )
                    {
                        loopList.Remove( table );
                    }

                    // The snapshot writer and loader both iterate this typed array, so its order
                    // is the order of tables in a snapshot file.
                    m_undoRedoTargetTables = new DataTable[ loopList.Count ];
                    loopList.CopyTo( m_undoRedoTargetTables, 0 );
                }
                return m_undoRedoTargetTables;
            }
        }


        // SnapShot ファイルのパスを生成する
        protected		string		GetSnapshotFilePath(int revision)
        {
            //Snapshotファイルのパスヘッダを生成
            if ( m_snapShotFilePathHeader == null )
            {
                // The process ID goes into the name so that two running processes writing the same
                // revision use different files in the shared temp folder.
                Process process = Process.GetCurrentProcess();
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("{0}_snapshot_", process.Id );
                // With process ID 4321 the header becomes the temp folder plus 4321_snapshot_, and
                // revision 7 then yields 4321_snapshot_7.tmp in that folder. The header is
                // computed once and reused for every revision.
                m_snapShotFilePathHeader = Path.Combine( Path.GetTempPath(), stringBuilder.ToString() );
            }
            // path のヘッダにRevision Numberを連結してフルパスにして返す
            return m_snapShotFilePathHeader + revision + ".tmp";
        }

        // Snapshot ファイルを作る
        protected		void		InternalCreateSnapshot(int revision)
        {
            // FileMode.Create truncates any existing file for the same revision, so recreating a
            // snapshot replaces it rather than appending.
            FileStream		file = File.Open( GetSnapshotFilePath(revision), FileMode.Create, FileAccess.ReadWrite );
            using ( file )
            {
                // The using block closes the stream even if writing throws. In that case the
                // rollback point is not updated, because that assignment runs after the block. On
                // success the rollback point becomes m_currentRevision, not the revision argument.
                AppendPackedDeltaToFile( file );
            }

            // Rollback_pointを更新する
            m_lastRollbackPoint = m_currentRevision;
        }

        // Snapshot ファイルをロードして内容をデータセットに反映させる
        protected		void		InternalLoadSnapshot(int revision)
        {
            // まずUnDoの対象となるテーブルの内容をClearする
            foreach ( DataTable table in UndoRedoTargetTables )
            {
                // Rows are cleared before the file is opened, so a missing snapshot file leaves
                // these tables empty. InternalRejectChanges turns EnforceConstraints off around
                // this call, so related tables can be cleared and refilled in any order.
                table.Rows.Clear();
            }
    
            // データセットの内容を復活させる
            FileStream		file = File.Open( GetSnapshotFilePath(revision), FileMode.Open, FileAccess.Read );
            using ( file )
            {
                // The file is a sequence of separately serialized object[] chunks, one per
                // Serialize call in the Append methods. Deserializing repeatedly until the end of
                // the stream yields them one at a time.
                BinaryFormatter		formatter = new BinaryFormatter();
                while( file.Position < file.Length )
                {
                    try
                    {
                        // The cast matches ArrayList.ToArray(), which returns object[]. A stream
                        // holding anything else throws InvalidCastException, which this catch does
                        // not handle.
                        object[]	packedDelta = ( object[] ) formatter.Deserialize( file );
                        ApplyPackedDeltaSnapshot( packedDelta );
                    }
                    catch( SerializationException )
                    {
                        // A chunk that cannot be deserialized ends the load and keeps the chunks
                        // already applied, so rows from later chunks are absent.
                        break;
                    }
                }
            }
        }

        // 現在保持している変更済み内容を棄却し、最新のSnapShot時点の状態に戻す
        protected		void		InternalRejectChanges()
        {
            // 最後にSnaihotを取ったリビジョンに対応するSnapshotファイルをロードする
            if ( m_currentRevision == m_lastRollbackPoint )
            {
                // m_dataSetがゴミデータで一杯になっている場合があるので、一度クリアして
                // DbXmlデータベースが保持している最新のデータセットで上書きする
                m_dataSet.EnforceConstraints = false;
                // With constraints off, the cleared and reloaded rows are not checked until the
                // finally block turns checking back on. That step validates the whole DataSet and
                // throws ConstraintException if the loaded rows break a constraint.
                try
                {
                    // This loads the file of the last rollback point, which matches the current
                    // revision in this branch.
                    InternalLoadSnapshot(m_lastRollbackPoint);
                    // AcceptChanges marks every loaded row Unchanged, so a later RejectChanges or
                    // snapshot starts from this reloaded state.
                    m_dataSet.AcceptChanges();
                }
                finally
                {
                    m_dataSet.EnforceConstraints = true;
                }
            }
            else
            {
                // When the revisions differ, DataSet.RejectChanges returns every row to its state
                // at the last AcceptChanges, dropping added rows and restoring deleted and
                // modified ones, without reading any snapshot file.
                m_dataSet.RejectChanges();
            }
        }


        // データセットの差分を更新差分圧縮データオブジェクトに変換する
        protected		object[]		MakePackedDelta(System.Data.DataSet delta)
        {
            //      3つのテーブル（ Added Deleted Modified ）の
            //      すべてに渡って順に更新差分圧縮データレコードを生成する
            ArrayList arrayList = new ArrayList();
            // This walks every table of the delta DataSet, not only UndoRedoTargetTables, and
            // flattens all records into one array. An empty DataSet gives an empty array.
            foreach ( DataTable table in delta.Tables )
            {
                MakePackedDeltaOfTable( table, arrayList );
            }
            return arrayList.ToArray();
        }

        // テーブルから更新差分圧縮データレコードを生成する
        protected		void		MakePackedDeltaOfTable(DataTable table, ArrayList packedDeltaList)
        {
            // テーブルの内容からAdded Deelted Modified各対象データの個別のビューを生成し、
            // データ差分があるテーブルからビューを抽出して更新差分圧縮データレコード配列を作る
  
            // Added Deleted Modifiedのビューを生成し
            DataView dvAdded = new DataView( table, null, null, DataViewRowState.Added );
            // Each row of the table appears in exactly one of these four row-state views, so the
            // records cover every row, unchanged ones included. ModifiedOriginal selects the
            // modified rows.
            DataView dvDeleted = new DataView( table, null, null, DataViewRowState.Deleted );
            DataView dvModified = new DataView( table, null, null, DataViewRowState.ModifiedOriginal );
            DataView dvUnchanged = new DataView( table, null, null, DataViewRowState.Unchanged );

            // データ差分があるテーブルについて更新差分圧縮データレコードを生成する
            if ( dvAdded.Count > 0 )
            {
                // For each table, records are appended in the order Added, Deleted, Modified,
                // Unchanged, and views with no rows add nothing.
                packedDeltaList.AddRange( MakePackedDeltaOfAdded( dvAdded ) );
            }
            if ( dvDeleted.Count > 0 )
            {
                packedDeltaList.AddRange( MakePackedDeltaOfDeleted( dvDeleted ) );
            }
            if ( dvModified.Count > 0 )
            {
                packedDeltaList.AddRange( MakePackedDeltaOfModified( dvModified ) );
            }
            if ( dvUnchanged.Count > 0 )
            {
                packedDeltaList.AddRange( MakePackedDeltaOfUnchanged( dvUnchanged ) );
            }

        }

        // File に 現在のデータセットの差分を更新差分圧縮データレコードとして出力する
        protected		void		AppendPackedDeltaToFile(FileStream file)
        {
            // One formatter instance serves all four Append methods and every table, so each chunk
            // in the file is written with the same settings.
            BinaryFormatter bf = new BinaryFormatter();

            // Added Deleted Modified各対象データのビューを生成する
            foreach ( DataTable table in UndoRedoTargetTables )
            {
                // These are the same four views as in MakePackedDeltaOfTable, but over
                // UndoRedoTargetTables and written straight to the file. Because unchanged rows
                // are included, the file holds every row of each target table, which is why
                // InternalLoadSnapshot can clear the tables before replaying it.
                DataView dvAdded = new DataView( table, null, null, DataViewRowState.Added );
                DataView dvDeleted = new DataView( table, null, null, DataViewRowState.Deleted );
                DataView dvModified = new DataView( table, null, null, DataViewRowState.ModifiedOriginal );
                DataView dvUnchanged = new DataView( table, null, null, DataViewRowState.Unchanged );

                // データ差分があるテーブルの1レコードずつのビューを生成し、更新差分圧縮データレコードを生成し、
                // jagged 配列にしておいて、シリアライズする
                if ( dvAdded.Count > 0 )
                {
                    AppendPackedDeltaOfAdded( file, dvAdded, bf );
                }
                if ( dvDeleted.Count > 0 )
                {
                    AppendPackedDeltaOfDeleted( file, dvDeleted, bf );
                }
                if ( dvModified.Count > 0 )
                {
                    AppendPackedDeltaOfModified( file, dvModified, bf );
                }
                if ( dvUnchanged.Count > 0 )
                {
                    AppendPackedDeltaOfUnchanged( file, dvUnchanged, bf );
                }
            }
        }

        // [Added]状態の もビューデータを更新差分圧縮データレコード化して output へ出力する
        protected		void	AppendPackedDeltaOfAdded(FileStream file, DataView dvAdded, BinaryFormatter bf)
        {
            // 配列サイズを決定する
            int count = dvAdded.Count;
            // count only sets the initial ArrayList capacity. It is capped at MaxPackedDeltaCnt
            // because no chunk holds more records than that.
            if ( MaxPackedDeltaCnt < count ) count = MaxPackedDeltaCnt;

            // [Added] 状態にあるのレコードを1つの更新差分圧縮データレコードとして表現し、存在する該当テーブルすべてについて
            // 更新差分圧縮データレコードを生成して、それをオブジェクト配列へ格納する

            // 出力回数は、返還前の行数を MaxPackedDeltaCnt で割った数プラス 1 になる
            ArrayList packedDeltaList = new ArrayList( count );
            // Worked example with MaxPackedDeltaCnt 100: 250 added rows give 250/100+1 = 3 chunks
            // of 100, 100 and 50 records. 100 rows give 1+1 = 2, which the next line reduces to 1.
            // 40 rows give 0+1 = 1 chunk.
            int outputCnt = dvAdded.Count / MaxPackedDeltaCnt + 1;
            // もし 返還前の行数が MaxPackedDeltaCnt と等しい場合は出力回数を 1 回減らす
            if ( dvAdded.Count == MaxPackedDeltaCnt ) outputCnt--;

            // index is declared outside the chunk loop, so each chunk resumes at the row where the
            // previous one stopped.
            int index = 0;
            for ( int j = 0; j < outputCnt; j++ )
            {
                // 現在の処理回数に処理対象のビューのレコードがこれで最後なら、終了位置までループさせる
                int idxEnd = dvAdded.Count;
                // idxEnd is the end of the current chunk, or the view's row count for the last
                // chunk. For j = 1 with 250 rows and a cap of 100, 200 < 250, so this chunk covers
                // rows 100 to 199.
                if ( ( j + 1 ) * MaxPackedDeltaCnt < dvAdded.Count )
                    idxEnd = ( j + 1 ) * MaxPackedDeltaCnt;
                
                // ビューの行に終わりまで1つの更新差分圧縮データレコードに詰めこむ
                for ( ; index < idxEnd ; index++ )
                {
                    // 更新差分圧縮データレコードを生成し
                    byte status = 0;
                    // Added rows have only a Current version, so their current values are captured
                    // as the new values. Status 0 marks the record as an addition, and no old
                    // values are stored.
                    object[] newValues = GetItemArray( dvAdded[ index ].Row, DataRowVersion.Current );
                    packedDeltaList.Add( CreatePackedDeltaRecord( dvAdded.Table.TableName, status, newValues, null ) );
                }

                // オブジェクト配列に超えた場合は、そこ迄で出力し、出力前にArrayList（更新差分圧縮データレコードのjagged配列）をクリアする
                bf.Serialize( file, packedDeltaList.ToArray() );
                // Clearing after each Serialize call keeps chunks from repeating records. Each
                // chunk is its own object[] in the file and is read back by one Deserialize call
                // in InternalLoadSnapshot.
                packedDeltaList.Clear();
            }
        }

        // [Deleted]状態のビューデータを更新差分圧縮データレコード化してoutputへ出力する
        protected		void			AppendPackedDeltaOfDeleted(FileStream file, DataView dvDeleted, BinaryFormatter bf)
        {
            // 配列サイズを決定
            int count = dvDeleted.Count;
            // The capacity cap follows the same rule as for added rows.
            if ( MaxPackedDeltaCnt < count ) count = MaxPackedDeltaCnt;

            // [Deleted] 状態にある行のレコードを1つの更新差分圧縮データレコードとして表現し、存在する該当テーブルすべてについて
            // 更新差分圧縮データレコードを生成して、それをオブジェクト配列へ格納する

            // 出力回数は、変換前の行数を MaxPackedDeltaCntで割った数プラス 1 になる
            ArrayList packedDeltaList = new ArrayList( count );
            // The chunk count follows the same rule as for added rows; for example, 30 deleted
            // rows with a cap of 100 give a single chunk.
            int outputCnt = dvDeleted.Count / MaxPackedDeltaCnt + 1;
            // もし 返還前の行数が MaxPackedDeltaCnt と等しい場合は 出力回数を 1 回減らす
            if ( dvDeleted.Count == MaxPackedDeltaCnt ) outputCnt--;

            int index = 0;
            for ( int j = 0; j < outputCnt; j++ )
            {
                // 現在の処理回数に処理対象のビューのレコードがこれで最後なら 終了位置までループさせる
                int idxEnd = dvDeleted.Count;
                if ( ( j + 1 ) * MaxPackedDeltaCnt < dvDeleted.Count )
                    idxEnd = ( j + 1 ) * MaxPackedDeltaCnt;

                // ビューの行が終わりまで、1つの更新差分圧縮データレコードに詰め込む
                for ( ; index < idxEnd; index++ )
                {
                    //　更新差分圧縮データレコードを生成し
                    byte status = 1;
                    // A deleted row has no Current version, so its values must be read as
                    // Original. Status 1 marks a deletion, and the record carries only old values.
                    object[] oldValues = GetItemArray( dvDeleted[ index ].Row, DataRowVersion.Original );
                    packedDeltaList.Add( CreatePackedDeltaRecord( dvDeleted.Table.TableName, status, null, oldValues  ) );
                }

                // オブジェクト配列に超えた場合は、そこ迄で出力し、出力前にArrayList（更新差分圧縮データレコードの jagged配列)をクリアする
                bf.Serialize( file, packedDeltaList.ToArray() );
                // As with added rows, each chunk is serialized separately, so one table's
                // deletions may span several arrays in the file.
                packedDeltaList.Clear();
            }
        }
    }
}
