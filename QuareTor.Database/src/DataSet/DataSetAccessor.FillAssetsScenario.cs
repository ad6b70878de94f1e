/*
 * Copies column values from the rows of `m_dataSet` into model objects by calling their `Set*`
 * methods. Most nullable columns are checked for `DBNull` and skipped, so the object keeps
 * whatever value it had; other columns are unboxed directly. For types built on a shared base, a
 * method first finds the parent row through a `DataRelation` and fills the base part
 * (`FillParamsOfDbObject`, `FillParamsOfDbAssetBase`, `FillParamsOfDbStillImage`), then the row's
 * own columns. Nested structures (PiP metadata, SK info, multi-angle blocks) are built by creating
 * a child object for each child row, filling it recursively and attaching it to the owner. Two
 * public methods find the start and end times of dialog presentations, and of the text subtitle
 * that groups them.
 */
using System;
using System.Data;
using System.Collections;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// DataSet経由によるアクセサクラス
    /// DataSetからのCreateメソッドを保護して、相互参照を辿り、
    /// データベースの構造によらず必要なデータを返す。
    /// 生成済みのDataSetを移動するだけで別ファイルにDatabaseを構築し直せるメリットがある。
    /// また、WriteXmlの中間ファイルを経由させることで他の圧縮アルゴリズムのDataFormatに移せる利点がある。
    /// </summary>
    public partial class DataSetAccessor
    {
        /// <summary>
        /// Fills a text box from its own row and from the rect-base row it refers to. `Rows.Find`
        /// looks the rect base up by the primary key in the `RectBaseID` column. When no rect-base
        /// row matches, position and size are left untouched and only the text settings below are
        /// applied.
        /// </summary>
        protected void FillParamsOfTextBox(TextBox textBox, DataRow row)
        {
            DataRow parentRow = m_dataSet.RectBasesTable.Rows.Find(row["RectBaseID"]);

            if (parentRow != null)
            {
                this.FillParamsOfRectBase(textBox, parentRow);
            }
            // Every optional column is compared with `DBNull.Value` before it is unboxed. The
            // `(byte)` unboxing only succeeds when the stored object is exactly a `Byte`; any
            // other numeric type throws `InvalidCastException`.
            if (row["TextFlow"] != DBNull.Value)
            {
                textBox.SetTextFlow((byte)row["TextFlow"]);
            }
            if (row["HorizontalAlignment"] != DBNull.Value)
            {
                textBox.SetHorizontalAlignment((byte)row["HorizontalAlignment"]);
            }
            if (row["VerticalAlignment"] != DBNull.Value)
            {
                textBox.SetVerticalAlignment((byte)row["VerticalAlignment"]);
            }
        }

        /// <summary>
        /// RectBaseのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfRectBase(RectBase rectBase, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.RectBase.Rows[i])の生成</para>
            /// </remarks>
            if (row["HorizontalPosition"] != DBNull.Value)
            {
                // The position and size columns must hold boxed `UInt16` values for these
                // `(ushort)` unboxings to succeed. A `DBNull` column leaves the matching property
                // as it was.
                rectBase.SetHorizontalPosition((ushort)row["HorizontalPosition"]);
            }
            if (row["VerticalPosition"] != DBNull.Value)
            {
                rectBase.SetVerticalPosition((ushort)row["VerticalPosition"]);
            }
            if (row["Width"] != DBNull.Value)
            {
                rectBase.SetWidth((ushort)row["Width"]);
            }
            if (row["Height"] != DBNull.Value)
            {
                rectBase.SetHeight((ushort)row["Height"]);
            }
        }

        /// <summary>
        /// FontInfoのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfFontInfo(FontInfo fontInfo, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FontInfo.Rows[i])の生成</para>
            /// </remarks>
            if (row["FontIDRef"] != DBNull.Value)
            {
                // `FontIDRef` is unboxed as `long`, while every other column in this method is
                // unboxed as `byte`. The stored column types have to match exactly.
                fontInfo.SetFontIdRef((long)row["FontIDRef"]);
            }
            if (row["FontStyle"] != DBNull.Value)
            {
                fontInfo.SetFontStyle((byte)row["FontStyle"]);
            }
            if (row["FontSize"] != DBNull.Value)
            {
                fontInfo.SetFontSize((byte)row["FontSize"]);
            }
            if (row["PaletteEntryIDRef"] != DBNull.Value)
            {
                fontInfo.SetPaletteEntryIdRef((byte)row["PaletteEntryIDRef"]);
            }
            if (row["OutLinePaletteEntryIDRef"] != DBNull.Value)
            {
                fontInfo.SetOutLinePaletteEntryIDRef((byte)row["OutLinePaletteEntryIDRef"]);
            }
            if (row["OutLineThickness"] != DBNull.Value)
            {
                fontInfo.SetOutLineThickness((byte)row["OutLineThickness"]);
            }
        }

        /// <summary>
        /// DbUserControlStyleCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbUserControlStyleCore(DbUserControlStyle userControlStyle, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbButton.Rows[i])の生成</para>
            /// </remarks>
            if (row["UserStyleID"] != DBNull.Value)
            {
                // `UserStyleID` is optional. The four sub-objects below come from parent rows
                // reached through separate relations, and each one is independent of the others.
                userControlStyle.SetUserStyleId((byte)row["UserStyleID"]);
            }
            // Each parent row is fetched with `GetParentRow`, which returns null when the relation
            // has no parent for this row. In that case the matching sub-object is never created or
            // set, rather than being set to an empty instance.
            DataRow parentRow;
            DataRow parentRow2;
            DataRow parentRow3;
            DataRow parentRow4;
            parentRow = row.GetParentRow(m_dataSet.RegionRectOfUserControlStylesToRegionRectsRelation);
            if (parentRow != null)
            {
                // A fresh `RegionRect` is built only when a parent row exists. It is filled from
                // that parent row before being handed to the style, so the style never receives a
                // half-filled object.
                RegionRect regionRect = new RegionRect();
                FillParamsOfRegionRect(regionRect, parentRow);
                userControlStyle.SetRegionRect(regionRect);
            }

            // Same pattern for the font-size adjustment: create the object, fill it from the
            // parent row, then attach it.
            parentRow2 = row.GetParentRow(m_dataSet.FontSizeOfUserControlStylesToFontSizesRelation);
            if (parentRow2 != null)
            {
                FontSize fontSize = new FontSize();
                FillParamsOfFontSize(fontSize, parentRow2);
                userControlStyle.SetFontSize(fontSize);
            }
            // Same pattern for the text-box rectangle.
            parentRow3 = row.GetParentRow(m_dataSet.TextBoxRectOfUserControlStylesToTextBoxRectsRelation);
            if (parentRow3 != null)
            {
                TextBoxRect textBoxRect = new TextBoxRect();
                FillParamsOfTextBoxRect(textBoxRect, parentRow3);
                userControlStyle.SetTextBoxRect(textBoxRect);
            }
            // Same pattern for the line spacing, the last of the four optional sub-objects.
            parentRow4 = row.GetParentRow(m_dataSet.LineSpaceOfUserControlStylesToLineSpacesRelation);
            if (parentRow4 != null)
            {
                LineSpace lineSpace = new LineSpace();
                FillParamsOfLineSpace(lineSpace, parentRow4);
                userControlStyle.SetLineSpace(lineSpace);
            }
        }

        /// <summary>
        /// RegionRectのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfRegionRect(RegionRect regionRect, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.RegionRects.Rows[i])の生成</para>
            /// </remarks>
            if (row["HorizontalPositionDirection"] != DBNull.Value)
            {
                // Each axis is stored as a direction byte plus a `UInt16` delta. Either part may
                // be absent independently of the other.
                regionRect.SetHorizontalPositionDirection((byte)row["HorizontalPositionDirection"]);
            }
            if (row["HorizontalPositionDelta"] != DBNull.Value)
            {
                regionRect.SetHorizontalPositionDelta((ushort)row["HorizontalPositionDelta"]);
            }
            if (row["VerticalPositionDirection"] != DBNull.Value)
            {
                regionRect.SetVerticalPositionDirection((byte)row["VerticalPositionDirection"]);
            }
            if (row["VerticalPositionDelta"] != DBNull.Value)
            {
                regionRect.SetVerticalPositionDelta((ushort)row["VerticalPositionDelta"]);
            }
        }

        /// <summary>
        /// FontSizeのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfFontSize(FontSize fontSize, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FontSizes.Rows[i])の生成</para>
            /// </remarks>
            if (row["SizeIncDec"] != DBNull.Value)
            {
                // Font size is stored as a direction-like `SizeIncDec` byte and a `SizeDelta`
                // byte. Both are optional.
                fontSize.SetSizeIncDec((byte)row["SizeIncDec"]);
            }
            if (row["SizeDelta"] != DBNull.Value)
            {
                fontSize.SetSizeDelta((byte)row["SizeDelta"]);
            }
        }

        /// <summary>
        /// TextBoxRectのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfTextBoxRect(TextBoxRect textBoxRect, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.TextBoxRects.Rows[i])の生成</para>
            /// </remarks>
            if (row["HorizontalPositionDirection"] != DBNull.Value)
            {
                // Has the same position columns as `FillParamsOfRegionRect`, plus width and height
                // adjustments that each use the inc/dec byte and `UInt16` delta pairing.
                textBoxRect.SetHorizontalPositionDirection((byte)row["HorizontalPositionDirection"]);
            }
            if (row["HorizontalPositionDelta"] != DBNull.Value)
            {
                textBoxRect.SetHorizontalPositionDelta((ushort)row["HorizontalPositionDelta"]);
            }
            if (row["VerticalPositionDirection"] != DBNull.Value)
            {
                textBoxRect.SetVerticalPositionDirection((byte)row["VerticalPositionDirection"]);
            }
            if (row["VerticalPositionDelta"] != DBNull.Value)
            {
                textBoxRect.SetVerticalPositionDelta((ushort)row["VerticalPositionDelta"]);
            }
            // Width and height follow the same scheme as position: an inc/dec byte selects how the
            // `UInt16` delta is applied.
            if (row["WidthIncDec"] != DBNull.Value)
            {
                textBoxRect.SetWidthIncDec((byte)row["WidthIncDec"]);
            }
            if (row["WidthDelta"] != DBNull.Value)
            {
                textBoxRect.SetWidthDelta((ushort)row["WidthDelta"]);
            }
            if (row["HeightIncDec"] != DBNull.Value)
            {
                textBoxRect.SetHeightIncDec((byte)row["HeightIncDec"]);
            }
            if (row["HeightDelta"] != DBNull.Value)
            {
                textBoxRect.SetHeightDelta((ushort)row["HeightDelta"]);
            }
        }

        /// <summary>
        /// LineSpaceのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfLineSpace(LineSpace lineSpace, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.LineSpaces.Rows[i])の生成</para>
            /// </remarks>
            if (row["SpaceIncDec"] != DBNull.Value)
            {
                // Line spacing uses the same two-column inc/dec and delta pairing as font size,
                // both stored as bytes.
                lineSpace.SetSpaceIncDec((byte)row["SpaceIncDec"]);
            }
            if (row["SpaceDelta"] != DBNull.Value)
            {
                lineSpace.SetSpaceDelta((byte)row["SpaceDelta"]);
            }
        }

        /// <summary>
        /// DbRegionSubtitleCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbRegionSubtitleCore(DbRegionSubtitle regionSubtitle, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbRegionSubtitle.Rows[i])の生成</para>
            /// </remarks>
            if (row["TextData"] != DBNull.Value)
            {
                // The text payload is stored as a byte array and is passed to the subtitle as it
                // is, only when the column is not `DBNull`.
                regionSubtitle.SetTextData((byte[])row["TextData"]);
            }
        }

        /// <summary>
        /// DbTextStPaletteCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbTextStPaletteCore(DbTextStPalette textSTPalette, DataRow row, Boolean withContents)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbTextSTPalette.Rows[i])の生成</para>
            /// </remarks>
            textSTPalette.SetPaletteEntryCount((int)row["PaletteEntryCount"]);

            // `PaletteEntryCount` above is read with no `DBNull` check, so that column must always
            // hold a boxed `Int32`. The palette bytes in `YuvPaletteInfo` are read only when
            // `withContents` is true, so callers that just need the count avoid loading the byte
            // array.
            if (withContents)
            {
                textSTPalette.SetPalettesValue((byte[])row["YuvPaletteInfo"]);
            }
        }

        /// <summary>
        /// 指定されたIDのDialogPresetationからdialogPresentationsの開始表示時間及び終了表示時間に挟まれた
        /// subtitleの開始表示時間及び終了表示時間を返す。
        /// </summary>
        public Boolean GetStartAndEndTimeOfTextST(Int64 id, ref UInt64 startTime, ref UInt64 endTime)
        {
            // Finds the text-subtitle row by primary key. Its `ChildIdList` holds the IDs of the
            // dialog presentations that belong to it. If the row is missing, the method returns
            // false and `startTime`/`endTime` keep their incoming values.
            DataRow dialogPresentationRow = m_dataSet.DialogPresentationToTextSTTable.Rows.Find(id);
            if (dialogPresentationRow != null)
            {
                // These two are reused across iterations. `GetStartAndEndTimeOfDialogPresentation`
                // writes them only when it returns true, and they are read only in that case, so a
                // stale value from an earlier child is never used.
                UInt64 dialogStartTime = 0, dialogEndTime = 0;
                Int32 i = 0;
                // Each element of the `ArrayList` is unboxed as `Int64`, so the list must contain
                // boxed `Int64` IDs. A `DBNull` in `ChildIdList` would fail the cast to
                // `ArrayList`.
                foreach (Int64 dialogPresetationId in (ArrayList)dialogPresentationRow["ChildIdList"])
                {
                    if (this.GetStartAndEndTimeOfDialogPresentation(dialogPresetationId, ref dialogStartTime, ref dialogEndTime))
                    {
                        i++;
                        // `i` counts only children that have both times, so `i == 1` marks the
                        // first child with valid times, which need not be list index 0. Example:
                        // children with (100,200), no times, and (50,150) give start 50 and end
                        // 200, and the method returns true.
                        if (i == 1) // indexが0番目なら
                        {
                            startTime = dialogStartTime;
                            endTime = dialogEndTime;
                        }
                        else
                        {
                            // After the first valid child, the range is widened to cover every
                            // valid child: the earliest start and the latest end.
                            startTime = Math.Min(startTime, dialogStartTime);
                            endTime = Math.Max(endTime, dialogEndTime);
                        }

                    }
                }
                // If no child had both times, the method returns false even though the row exists.
                // The ref parameters are then left exactly as the caller passed them.
                if (i > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定されたIDのDialogPresentationの開始表示時間及び終了表示時間を返す。
        /// </summary>
        public Boolean GetStartAndEndTimeOfDialogPresentation(Int64 id, ref UInt64 startTime, ref UInt64 endTime)
        {
            // Looks up a single dialog presentation by primary key. It succeeds only when the row
            // exists and both `StartPts` and `EndPts` are non-null. Both must be boxed `UInt64`
            // values.
            DataRow targetRow = m_dataSet.DialogPresentationsTable.Rows.Find(id);
            if (targetRow != null)
            {
                Object startObject = targetRow["StartPts"];
                Object endObject = targetRow["EndPts"];
                // Both timestamps are assigned together or not at all, so callers never see a
                // start paired with an end left over from an earlier call.
                if (startObject != DBNull.Value && endObject != DBNull.Value)
                {
                    startTime = (UInt64)startObject;
                    endTime = (UInt64)endObject;
                    return true;
                }
            }
            return false;
        }

        #region DbId
        /// <summary>
        /// DbFolderのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbFolder(DbFolder dbFolder, DataRow row)
        {
            // A folder has no columns of its own here. Everything comes from its parent row in the
            // DbObjects table.
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FoldersTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.FoldersToDbObjectsRelation);
            // `parentRow` is passed on without a null check, so the folder row is expected to
            // always have its DbObjects parent.
            this.FillParamsOfDbObject(dbFolder, parentRow);
        }

        /// <summary>
        /// DbStillImageのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbStillImage(DbStillImage dbStillImage, DataRow row)
        {
            // Still images combine three sources: the DbObjects parent row, the first
            // file-resource child of that parent, and the image's own columns.
            DataRow parentRow;
            DataRow[] resourceRowArray;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.StillImagesTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.StillImagesToDbObjectsRelation);
            // The file resources are children of the DbObjects row, not of the image row. Only
            // element 0 is used. An empty array throws `IndexOutOfRangeException`, and a null
            // `parentRow` throws `NullReferenceException`.
            resourceRowArray = parentRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);
            // Order: common object fields first, then asset fields from the file resource, then
            // the image-specific width, height and hash below.
            this.FillParamsOfDbObject(dbStillImage, parentRow);
            this.FillParamsOfDbAssetBase(dbStillImage, resourceRowArray[0]);
            if (row["ImageWidth"] != DBNull.Value)
            {
                // Width and height are unboxed as `UInt32`. Each is applied only when present.
                dbStillImage.SetImageWidth((UInt32)row["ImageWidth"]);
            }
            if (row["ImageHeight"] != DBNull.Value)
            {
                dbStillImage.SetImageHeight((UInt32)row["ImageHeight"]);
            }
            if (row["Hash"] != DBNull.Value)
            {
                dbStillImage.SetHash((byte[])row["Hash"]);
            }
        }

        /// <summary>
        /// DbTiffのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbTiff(DbTiff dbTiff, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.TiffsTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.TiffsToStillImagesRelation);
            // A TIFF row carries no columns of its own. Its parent row in the still-images table
            // is filled as a still image, which in turn reaches DbObjects and the file resource.
            this.FillParamsOfDbStillImage(dbTiff, parentRow);
        }

        /// <summary>
        /// DbPngのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPng(DbPng dbPng, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.PngsTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.PngsToStillImagesRelation);
            // PNG works exactly like TIFF: it delegates to the still-image parent row, which must
            // exist.
            this.FillParamsOfDbStillImage(dbPng, parentRow);
        }

        /// <summary>
        /// DbOdsのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbOds(DbOds dbOds, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.OdsesTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.OdsesToStillImagesRelation);
            // ODS first takes all still-image fields from its parent row, then adds its own
            // optional offset, length and original-image reference.
            this.FillParamsOfDbStillImage(dbOds, parentRow);
            // `DataOffset` and `DataLength` are `UInt64` here. `OrigImageID` is a `long` reference
            // to another image's ID.
            if (row["DataOffset"] != DBNull.Value)
                dbOds.SetDataOffset((UInt64)row["DataOffset"]);
            if (row["DataLength"] != DBNull.Value)
                dbOds.SetDataLength((UInt64)row["DataLength"]);
            if (row["OrigImageID"] != DBNull.Value)
                dbOds.SetOrigImageId((long)row["OrigImageID"]);

        }

        /// <summary>
        /// DbSoundのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSound(DbSound dbSound, DataRow row)
        {
            DataRow parentRow;
            DataRow[] resourceRowArray;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.SoundsTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.SoundsToDbObjectsRelation);
            // As with still images, the file resource is taken from the children of the DbObjects
            // parent row. At least one such child row must exist.
            resourceRowArray = parentRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            this.FillParamsOfDbObject(dbSound, parentRow);
            this.FillParamsOfDbAssetBase(dbSound, resourceRowArray[0]);
            // Sound-format columns are each optional. Their unbox types differ: `UInt16` for
            // channel and bits per sample, `UInt64` for sampling rate, `UInt32` for offset and
            // size.
            if (row["Channel"] != DBNull.Value)
                dbSound.SetChannel((UInt16)row["Channel"]);
            if (row["SamplingRate"] != DBNull.Value)
                dbSound.SetSamplingRate((UInt64)row["SamplingRate"]);
            if (row["BitsPerSample"] != DBNull.Value)
                dbSound.SetBitsPerSample((UInt16)row["BitsPerSample"]);
            if (row["DataOffset"] != DBNull.Value)
                dbSound.SetDataOffset((UInt32)row["DataOffset"]);
            if (row["DataSize"] != DBNull.Value)
                dbSound.SetDataSize((UInt32)row["DataSize"]);
            // `parentRow` is reused for a second relation, to the SoundIDs table. The null test is
            // on the sound row's own `SoundID` column, but the value written comes from the parent
            // row. `Convert.ToUInt32` accepts any convertible numeric type, and throws
            // `OverflowException` for values outside the `UInt32` range.
            parentRow = row.GetParentRow(m_dataSet.SoundsToSoundIDsRelation);
            if (row["SoundID"] != DBNull.Value)
                dbSound.SetSoundId(Convert.ToUInt32(parentRow["SoundID"]));

        }

        /// <summary>
        /// DbWaveのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbWave(DbWave dbWave, DataRow row)
        {
            // A wave has nothing beyond a generic sound. The same sounds-table row is passed
            // through, so callers must supply a row from that table.
            this.FillParamsOfDbSound(dbWave, row);
        }

        /// <summary>
        /// DbFontのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbFont(DbFont dbFont, DataRow row)
        {
            DataRow parentRow;
            DataRow[] resourceRowArray;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FontsTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.FontsToDbObjectsRelation);
            resourceRowArray = parentRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            this.FillParamsOfDbObject(dbFont, parentRow);
            // Font fill follows the same three-step order as images and sounds: DbObjects fields,
            // then the first file resource, then font-specific data.
            this.FillParamsOfDbAssetBase(dbFont, resourceRowArray[0]);
            dbFont.SetFontName(ConvertRowValueToString(row["FontName"]));
            // The font file name ID lives in a separate parent table reached by relation. There is
            // no null check, so every font row must have that parent.
            parentRow = row.GetParentRow(m_dataSet.FontsToFontFileNameIDsRelation);
            dbFont.SetFontFileNameId(Convert.ToUInt32(parentRow["FontFileNameID"]));
        }
        #endregion DbId

        #region TitleContents
        /// <summary>
        /// VolumeInfoのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfVolumeInfo(VolumeInfo dbVolumeInfo, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.VolumeInfoTable.Rows[i])の生成</para>
            /// </remarks>
            dbVolumeInfo.SetVolumeId(ConvertRowValueToString(row["VolumeID"]));
        }

        /// <summary>
        /// FileEntryのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfFileEntry(FileEntry dbFileEntry, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FilesTable.Rows[i])の生成</para>
            /// </remarks>
            dbFileEntry.SetFileId((UInt32)row["FileID"]);
            // `FileID` and the three flags below are unboxed with no `DBNull` check and must
            // always be set. The string columns go through `ConvertRowValueToString`.
            dbFileEntry.SetFilename(ConvertRowValueToString(row["Filename"]));
            dbFileEntry.SetBindingUnitName(ConvertRowValueToString(row["BindingUnitName"]));
            dbFileEntry.SetSourcepath(ConvertRowValueToString(row["Sourcepath"]));
            // `IsDir`, `IsUser` and `IsDisc` must be boxed `Boolean` values. A `DBNull` would
            // throw `InvalidCastException`.
            dbFileEntry.SetIsDir((Boolean)row["IsDir"]);
            dbFileEntry.SetIsUser((Boolean)row["IsUser"]);
            dbFileEntry.SetIsDisc((Boolean)row["IsDisc"]);
        }

        /// <summary>
        /// DirEntryのDirEntryToVirtualメソッド。
        /// </summary>
        protected void FillParamsOfDirEntryToVirtual(DirEntry dirEntry, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FileIdGroupToVfsStructureTable.Rows[i])の生成</para>
            /// </remarks>
            dirEntry.SetDirId((UInt32)row["DirID"]);
            // `ChildDirIDs` holds an `ArrayList` object rather than a scalar. Both null and
            // `DBNull` mean no children. Each element is unboxed as `UInt32` and passed to
            // `SetDirIdList` one at a time, in list order.
            if (row["ChildDirIDs"] != null && row["ChildDirIDs"] != DBNull.Value)
            {
                ArrayList childDirIds = (ArrayList)row["ChildDirIDs"];
                foreach (UInt32 childDirId in childDirIds)
                {
                    dirEntry.SetDirIdList(childDirId);
                }
            }
        }

        /// <summary>
        /// DirEntryのDirEntryToBindingメソッド。
        /// </summary>
        protected void FillParamsOfDirEntryToBinding(DirEntry dirEntry, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.TitleToBindingStructureTable.Rows[i])の生成</para>
            /// </remarks>
            dirEntry.SetDirId((UInt32)row["DirID"]);
            // Same logic as the virtual-file-system variant, applied to a row of the
            // binding-structure table.
            if (row["ChildDirIDs"] != null && row["ChildDirIDs"] != DBNull.Value)
            {
                ArrayList childDirIds = (ArrayList)row["ChildDirIDs"];
                foreach (UInt32 childDirId in childDirIds)
                {
                    dirEntry.SetDirIdList(childDirId);
                }
            }
        }

        /// <summary>
        /// GroupUnitのFillParamsメソッド。
        /// </summary>
        protected GroupUnit FillParamsOfGroupUnitToSequenceUnit(DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FileIdGroupToVfsStructureTable.Rows[i])の生成</para>
            /// </remarks>
            GroupUnit groupUnit = new GroupUnit((byte)row["GroupType"]);
            // Unlike most fill methods, this one builds and returns the `GroupUnit` itself,
            // because its constructor needs the `GroupType` byte from the row.
            groupUnit.SetGroupId((UInt32)row["GroupID"]);
            // Child file IDs are handled like `ChildDirIDs`: null and `DBNull` both skip the loop,
            // and each element must be a boxed `UInt32`.
            if (row["ChildFileIDs"] != null && row["ChildFileIDs"] != DBNull.Value)
            {
                ArrayList childFileIds = (ArrayList)row["ChildFileIDs"];
                foreach (UInt32 childFileId in childFileIds)
                {
                    groupUnit.SetFileIdList(childFileId);
                }
            }
            return groupUnit;
        }

        /// <summary>
        /// GroupUnitのFillParamsメソッド。
        /// </summary>
        protected GroupUnit FillParamsOfGroupUnitToInterleaveUnit(DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.FileIdGroupToVfsStructureTable.Rows[i])の生成</para>
            /// </remarks>
            GroupUnit groupUnit = new GroupUnit((byte)row["GroupType"]);
            // Code identical to `FillParamsOfGroupUnitToSequenceUnit`. The sequence/interleave
            // distinction comes only from the `GroupType` value stored in the row.
            groupUnit.SetGroupId((UInt32)row["GroupID"]);
            if (row["ChildFileIDs"] != null && row["ChildFileIDs"] != DBNull.Value)
            {
                ArrayList childFileIds = (ArrayList)row["ChildFileIDs"];
                foreach (UInt32 childFileId in childFileIds)
                {
                    groupUnit.SetFileIdList(childFileId);
                }
            }
            return groupUnit;
        }

        /// <summary>
        /// TitleContentsのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfContentsFileIdToTitleContents(TitleContents titleContents, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.ContentsFileIdToBindingStructureTable.Rows[i])の生成</para>
            /// </remarks>
            titleContents.SetTitleId((Int32)row["TitleID"]);
            // `TitleID` is a required `Int32`. The child file IDs are added one by one, in list
            // order, with the same null and `DBNull` handling as the group-unit methods.
            if (row["ChildFileIDs"] != null && row["ChildFileIDs"] != DBNull.Value)
            {
                ArrayList childFileIds = (ArrayList)row["ChildFileIDs"];
                foreach (UInt32 childFileId in childFileIds)
                {
                    titleContents.SetContentsFileId(childFileId);
                }
            }
        }
        #endregion TitleContents

        #region ProgressivePlayList
        /// <summary>
        /// ProgressivePlayListのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfProgressivePlayList(ProgressivePlayList progressivePlayList, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.PlayListsTable.Rows[i])の生成</para>
            /// </remarks>
            DataRow[] playListRowArray = m_dataSet.ProgressivePlayListTable.Select(); //Selectで検索したデータは、行順序を考慮せず取り出されるので、
            // The `row` parameter is not used. Every row of `ProgressivePlayListTable` is read, so
            // the result describes the whole table, not one record.
            Object[] playListObjectArray = GetObjectsWithSortedByOrder(playListRowArray, "PlayListFileID"); //行順序をソート
            // Each object returned for `PlayListFileID` must be a boxed `UInt32`. IDs are passed
            // to `SetPlayListFileId` in the order the helper returns them.
            for (Int32 i = 0; i < playListObjectArray.Length; i++)
            {
                progressivePlayList.SetPlayListFileId((UInt32)playListObjectArray[i]);
            }
        }

        /// <summary>
        /// LayerInfoのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfLayerInfo(LayerInfo dbLayerInfo, DataRow row)
        {
            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.LayerInfoTable.Rows[i])の生成</para>
            /// </remarks>
            dbLayerInfo.SetLayerMaxSize((UInt64)row["LayerMaxSize"]);
            // Every layer-info column is required and unboxed to an exact type, so a missing value
            // in any column throws `InvalidCastException`.
            dbLayerInfo.SetNumberOfLayer((byte)row["NumberOfLayer"]);
            dbLayerInfo.SetBreakBeforeFileId((UInt32)row["BreakBeforeFileID"]);
            dbLayerInfo.SetIsLayerBreakPTS((Boolean)row["IsLayerBreakPTS"]);
            dbLayerInfo.SetStcId((UInt16)row["StcID"]);
            dbLayerInfo.SetLayerBreakPTS((UInt32)row["LayerBreakPTS"]);
            dbLayerInfo.SetLayerBreakPTSTolerance((UInt32)row["LayerBreakPTSTolerance"]);
            // The `MetadataMirrorFileID` column feeds `SetMirrorBeforeFileId`. The column name and
            // setter name differ, but they are paired here.
            dbLayerInfo.SetMirrorBeforeFileId((UInt32)row["MetadataMirrorFileID"]);
            dbLayerInfo.SetDiscType((Int32)row["DiscType"]);
        }
        #endregion PlayList

        #region Playlist
        /// <summary>
        /// DbPlayListのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlayList(DbPlayList playList, DataRow row)
        {
            // Play lists follow the two-stage pattern used for the remaining objects: the wrapper
            // fills the common DbObjects fields from the parent row, and the Core method fills
            // play-list data from the row itself.
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbPlayList.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.PlayListsToDbObjectsRelation);
            // This must run before `FillParamsOfDbPlayListCore`, because the Core method looks up
            // related tables with `playList.GetId()`.
            this.FillParamsOfDbObject(playList, parentRow);
            this.FillParamsOfDbPlayListCore(playList, row);
        }

        /// <summary>
        /// DbPlayListのCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlayListCore(DbPlayList playList, DataRow row)
        {
            // The application-info block is rebuilt on each call from required columns, then
            // attached as one object.
            AppInfoPlayList appInfoPlayList = new AppInfoPlayList();
            appInfoPlayList.SetPlaybackCount((UInt16)row["PlaybackCount"]);
            appInfoPlayList.SetPlayListPlaybackType((byte)row["PlayListPlaybackType"]);
            appInfoPlayList.SetPlayListRandomAccessFlag((Boolean)row["PlayListRandomAccessFlag"]);
            appInfoPlayList.SetPlayListAudioMixAppFlag((Boolean)row["PlayListAudioMixAppFlag"]);
            appInfoPlayList.SetPlayListLosslessMayBypassMixerFlag((Boolean)row["PlayListLosslessMayBypassMixerFlag"]);
            appInfoPlayList.SetUoMaskTableId((Int64)row["UoMaskTableID"]);
            playList.SetAppInfoPlayList(appInfoPlayList);

            // The BD number is found by the play list's own ID through `SearchUniqueIDRowByID`.
            // `uniqueIdRow` is indexed without a null check, and `BDID` is converted with
            // `Convert.ToInt32`.
            DataRow uniqueIdRow = SearchUniqueIDRowByID(m_dataSet.PlayListBDIDsTable, playList.GetId());
            playList.SetNumber(Convert.ToInt32(uniqueIdRow["BDID"]));

            // The play-item, mark and sub-path lookup tables are keyed by the play-list ID. A
            // missing row leaves that list unset. When present, the `ChildIdList` `ArrayList` is
            // passed straight to the setter.
            DataRow targetRow = m_dataSet.PlayItemToPlayListTable.Rows.Find(playList.GetId());
            if (targetRow != null)
            {
                playList.SetPlayItemIdList((ArrayList)targetRow["ChildIdList"]);
            }
            targetRow = m_dataSet.PlmarkToPlayListTable.Rows.Find(playList.GetId());
            if (targetRow != null)
            {
                playList.SetPlMarkIdList((ArrayList)targetRow["ChildIdList"]);
            }
            targetRow = m_dataSet.SubPathToPlayListTable.Rows.Find(playList.GetId());
            if (targetRow != null)
            {
                playList.SetSubPathIdList((ArrayList)targetRow["ChildIdList"]);
            }
            // These three optional columns use `Convert` rather than unboxing, so any convertible
            // numeric or boolean storage type is accepted.
            if (row["ExtensionDataIdRef"] != DBNull.Value)
            {
                playList.SetExtensionDataIdRef(Convert.ToInt64(row["ExtensionDataIdRef"]));
            }
            if (row["PlayListType"] != DBNull.Value)
            {
                playList.SetPlayListType(Convert.ToInt32(row["PlayListType"]));
            }
            if (row["IsUsedContent"] != DBNull.Value)
            {
                playList.SetIsUsedContent(Convert.ToBoolean(row["IsUsedContent"]));
            }
        }

        /// <summary>
        /// DbUoMaskTableのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbUoMaskTable(DbUoMaskTable uoMask, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbUoMaskTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.UoMaskTablesToDbObjectsRelation);
            // Fills the common object fields first, then the mask value, using the same two-stage
            // order as play lists.
            this.FillParamsOfDbObject(uoMask, parentRow);
            this.FillParamsOfDbUoMaskTableCore(uoMask, row);
        }

        /// <summary>
        /// DbUoMaskTableCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbUoMaskTableCore(DbUoMaskTable uoMask, DataRow row)
        {
            // The mask value is one required `UInt64` column.
            uoMask.SetUoMaskTableValue((UInt64)row["UoMaskTableValue"]);
        }

        /// <summary>
        /// DbPiPMetadataBlockのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPiPMetadataBlock(DbPiPMetadataBlock pipMetadata, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbPiPMetadataHeader.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.PiPMetadataHeaderToDbObjectsRelation);
            // The block's common fields come from the DbObjects parent row. The Core method then
            // adds the header built from this row.
            this.FillParamsOfDbObject(pipMetadata, parentRow);
            this.FillParamsOfDbPiPMetadataBlockCore(pipMetadata, row);
        }

        /// <summary>
        /// DbPiPMetadataBlockのCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPiPMetadataBlockCore(DbPiPMetadataBlock pipMetadata, DataRow row)
        {
            ///<remarks>
            /// <para>Includeプロパティの子テーブルデータもいっしょにFillParamsする</para>
            /// </remarks>
            if (!pipMetadata.IsIdFlg())
            {
                // The row's ID and parent ID are written only when the matching `Is...Flg` method
                // returns false, so values already on the object are kept rather than overwritten.
                pipMetadata.SetId((Int64)row["ID"]);
            }
            if (!pipMetadata.IsParentObjectIdFlg())
            {
                pipMetadata.SetParentObjectId((Int64)row["ParentObjectID"]);
            }

            // Each call appends one new header built from this row. Calling Core twice on the same
            // object therefore adds two headers.
            DbPiPMetadataBlockHeader pipMetadataHeader = new DbPiPMetadataBlockHeader();
            pipMetadataHeader.SetRefToPlayItemId((Int32)row["RefToPlayItemID"]);
            pipMetadataHeader.SetRefToSecVideoStreamId((Int32)row["RefToSecVideoStreamId"]);
            pipMetadataHeader.SetPiPTimeLineType((byte)row["PiPTimeLineType"]);
            pipMetadataHeader.SetIsLumaKey((Boolean)row["IsLumaKey"]);
            pipMetadataHeader.SetTrickPlayingFlag((Boolean)row["TrickPlayingFlag"]);
            pipMetadataHeader.SetUpperLimitLumaKey((byte)row["UpperLimitLumaKey"]);

            // Each child row of the header becomes one data entry, appended in the order
            // `GetChildRows` returns them.
            foreach (DataRow childrow in row.GetChildRows(m_dataSet.PiPMetadataDataToMetadataHeaderRelation))
            {
                DbPiPMetadataBlockData pipMetadataData = new DbPiPMetadataBlockData();
                this.FillParamsOfDbPiPMetadataData(pipMetadataData, childrow);
                pipMetadataHeader.AddLoopPiPMetadataBlockData(pipMetadataData);
            }

            pipMetadata.AddLoopPiPMetadataBlockHeader(pipMetadataHeader);
        }

        /// <summary>
        /// DbPiPMetadataBlockDataのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPiPMetadataData(DbPiPMetadataBlockData data, DataRow row)
        {
            this.FillParamsOfDbPiPMetadataDataCore(data, row);
        }

        /// <summary>
        /// DbPiPMetadataBlockDataCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPiPMetadataDataCore(DbPiPMetadataBlockData data, DataRow row)
        {
            // Timestamp, position and scale type are all required. Each is unboxed to its exact
            // stored type.
            data.SetPiPMetadataTimeStamp((UInt32)row["PiPMetadataTimeStamp"]);
            data.SetPiPHorizontalPosition((UInt16)row["PiPHorizontalPosition"]);
            data.SetPiPVerticalPosition((UInt16)row["PiPVerticalPosition"]);
            data.SetPiPScaleType((byte)row["PiPScaleType"]);
        }

        /// <summary>
        /// DbSkInfoのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSkInfo(DbSkInfo skInfo, DataRow row)
        {
            this.FillParamsOfDbSkInfoCore(skInfo, row);
        }

        /// <summary>
        /// DbSkInfoCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSkInfoCore(DbSkInfo skInfo, DataRow row)
        {
            // `SkMap` is cast to `String` with no `DBNull` check, so the column must always hold
            // text.
            skInfo.SetSkMap((String)row["SkMap"]);

            // Builds a nested tree: SK info → SKB → segment → variant → multi-angle clip
            // references. Each level creates one object per child row and recurses before
            // attaching it.
            foreach (DataRow childrow in row.GetChildRows(m_dataSet.SKBToSkInfoRelation))
            {
                DbSkb skb = new DbSkb();
                this.FillParamsOfDbSkb(skb, childrow);
                skInfo.AddSkbList(skb);
            }
        }

        /// <summary>
        /// DbSkbのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSkb(DbSkb data, DataRow row)
        {
            this.FillParamsOfDbSkbCore(data, row);
        }

        /// <summary>
        /// DbSkbCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSkbCore(DbSkb data, DataRow row)
        {
            data.SetId((Int32)row["ID"]);
            data.SetBasePlaylistIdRef((Int64)row["BasePlaylistIdRef"]);
            data.SetStartSkPlaylistIdRef((Int32)row["StartSkPlaylistIdRef"]);
            data.SetSkbFolderIdRef((Int64)row["SkbFolderIdRef"]);

            // Segments are children of this SKB row through `SegmentToSKBRelation`. Each is filled
            // completely, including its variants, before it is added.
            foreach (DataRow childrow in row.GetChildRows(m_dataSet.SegmentToSKBRelation))
            {
                DbSegment segment = new DbSegment();
                this.FillParamsOfDbSegment(segment, childrow);
                data.AddSegmentList(segment);
            }
        }

        /// <summary>
        /// DbSegmentのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSegment(DbSegment data, DataRow row)
        {
            this.FillParamsOfDbSegmentCore(data, row);
        }

        /// <summary>
        /// DbSegmentCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbSegmentCore(DbSegment data, DataRow row)
        {
            data.SetId((Int32)row["ID"]);
            data.SetBasePlayitemIdRef((Int64)row["BasePlayitemIdRef"]);

            // Variants are added in `GetChildRows` order. Each carries its own multi-angle
            // references.
            foreach (DataRow childrow in row.GetChildRows(m_dataSet.VariantToSegmentRelation))
            {
                DbVariant variant = new DbVariant();
                this.FillParamsOfDbVariant(variant, childrow);
                data.AddVariantList(variant);
            }
        }

        /// <summary>
        /// DbVariantのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbVariant(DbVariant data, DataRow row)
        {
            this.FillParamsOfDbVariantCore(data, row);
        }

        /// <summary>
        /// DbVariantCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbVariantCore(DbVariant data, DataRow row)
        {
            data.SetId((Int32)row["ID"]);
            data.SetClipInfoIdRef((Int64)row["ClipInfoIDRef"]);

            // No object is created for a multi-angle row. Each child row only contributes its
            // `ClipInfoIDRef` to the owning variant's list.
            foreach (DataRow childrow in row.GetChildRows(m_dataSet.MultiAngleToVariantRelation))
            {
                this.FillParamsOfDbMultiAngle(data, childrow);
            }
        }

        /// <summary>
        /// DbMultiAngleのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbMultiAngle(DbVariant data, DataRow row)
        {
            this.FillParamsOfDbMultiAngleCore(data, row);
        }

        /// <summary>
        /// DbMultiAngleCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbMultiAngleCore(DbVariant data, DataRow row)
        {
            // The clip reference must be a boxed `Int64`. One entry is added per child row, so
            // duplicate rows produce duplicate entries.
            data.AddMultiAngleList((Int64)row["ClipInfoIDRef"]);
        }

        /// <summary>
        /// DbPlMarkのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlMark(DbPlMark plmark, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbPlMarkToDbIDsRelationTable.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.PlMarksToDbObjectsRelation);
            // Common fields from the DbObjects parent row first, then the mark's own columns.
            this.FillParamsOfDbObject(plmark, parentRow);
            this.FillParamsOfDbPlMarkCore(plmark, row);
        }

        /// <summary>
        /// DbPlMarkCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlMarkCore(DbPlMark plmark, DataRow row)
        {
            plmark.SetMarkType((byte)row["MarkType"]);
            // Only `RefToPlayItemID` is optional. Type, timestamp, PID and duration must be
            // present with their exact types.
            if (row["RefToPlayItemID"] != DBNull.Value)
            {
                plmark.SetRefToPlayItemId((Int64)row["RefToPlayItemID"]);
            }
            plmark.SetMarkTimeStamp((UInt64)row["MarkTimeStamp"]);
            plmark.SetEntryEsPid((UInt16)row["EntryEsPid"]);
            plmark.SetDuration((UInt64)row["Duration"]);
        }

        /// <summary>
        /// DbPlayItemのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlayItem(DbPlayItem playItem, DataRow row)
        {
            DataRow parentRow;

            ///<remarks>
            /// <para>参照さきのDataRow(DataSet.DbPlayItem.Rows[i])の生成</para>
            /// </remarks>
            parentRow = row.GetParentRow(m_dataSet.PlayItemsToDbObjectsRelation);
            // Common fields first, then the play item's own data, including its stream table and
            // multi-angle block.
            this.FillParamsOfDbObject(playItem, parentRow);
            this.FillParamsOfDbPlayItemCore(playItem, row);
        }

        /// <summary>
        /// DbPlayItemのCoreのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfDbPlayItemCore(DbPlayItem playItem, DataRow row)
        {
            playItem.SetIsMultiAngle((Boolean)row["IsMultiAngle"]);
            playItem.SetConnectionCondition((byte)row["ConnectionCondition"]);
            // `RefToStcID` and `ClipInfoIDRef` are the only optional columns. Every other column
            // is unboxed directly and must be present.
            if (row["RefToStcID"] != DBNull.Value)
            {
                playItem.SetRefToStcId((byte)row["RefToStcID"]);
            }
            playItem.SetInTime((UInt64)row["InTime"]);
            playItem.SetOutTime((UInt64)row["OutTime"]);
            playItem.SetUoMaskTableId((Int64)row["UoMaskTableID"]);
            playItem.SetPlayItemRandomAccessFlag((Boolean)row["PlayItemRandomAccessFlag"]);
            playItem.SetStillMode((byte)row["StillMode"]);
            playItem.SetStillTime((UInt16)row["StillTime"]);
            if (row["ClipInfoIDRef"] != DBNull.Value)
            {
                playItem.SetClipInfoIdRef((Int64)row["ClipInfoIDRef"]);
            }
            playItem.SetIsDifferentAudios((Boolean)row["IsDifferentAudios"]);

            // The stream-number table is filled from this same play-item row, then attached as one
            // block.
            DbStnTableBlock stnTableBlock = new DbStnTableBlock();
            this.FillParamsOfStnTableBlock(stnTableBlock, row);
            playItem.SetStnTableBlock(stnTableBlock);

            // The multi-angle block is looked up by the play item's `ID` and always created. A
            // missing block row gives `FillParamsOfMultiAngleBlock` a null row, and its first
            // column access then throws `NullReferenceException`.
            DataRow targetRow = m_dataSet.MultiAngleBlocksTable.Rows.Find(row["ID"]);
            MultiAngleBlock multiAngleBlock = new MultiAngleBlock();
            this.FillParamsOfMultiAngleBlock(multiAngleBlock, targetRow);
            playItem.SetMultiAngleBlock(multiAngleBlock);
        }

        /// <summary>
        /// MultiAngleBlockのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfMultiAngleBlock(MultiAngleBlock multiAngleBlock, DataRow row)
        {
            multiAngleBlock.SetIsSeamlessAngleChange((Boolean)row["IsSeamlessAngleChange"]);

            // The child rows are link rows carrying an `AngleID`, not angle data. They are sorted
            // only when at least one exists, and each is then resolved to its row in
            // `AnglesTable`.
            DataRow[] childRowsArray = row.GetChildRows(m_dataSet.AnglesToOwnerMultiAngleBlockRelation);
            if (childRowsArray.Length > 0)
            {
                childRowsArray = GetRowsWithSortedByOrder(childRowsArray);
                foreach (DataRow rowCandidate in childRowsArray)
                {
                    DataRow targetRow = m_dataSet.AnglesTable.Rows.Find(rowCandidate["AngleID"]);
                    // Links whose `AngleID` has no matching angle row are skipped. Every resolved
                    // angle is passed to `SetAngle` in the sorted order.
                    if (targetRow != null)
                    {
                        Angle angle = new Angle();
                        this.FillParamsOfAngle(angle, targetRow);
                        multiAngleBlock.SetAngle(angle);
                    }
                }
            }
        }
        /// <summary>
        /// AngleのFillParamsメソッド。
        /// </summary>
        protected void FillParamsOfAngle(Angle angle, DataRow row)
        {
            // Here `RefToStcID` is required, unlike the optional column of the same name on the
            // play item. Both columns must hold exact `Byte` and `Int64` values.
            angle.SetRefToStcId((byte)row["RefToStcID"]);
            angle.SetClipInfoIdRef((Int64)row["ClipInfoIDRef"]);
        }
        #endregion PlayList
    }
}
