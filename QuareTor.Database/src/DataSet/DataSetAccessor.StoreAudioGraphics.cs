/*
 * Copies media description objects into the typed tables of m_dataSet, one row per object, keyed
 * by its ID. These objects are AVC timing/HRD descriptors, VC-1 video, WAV, AC-3, DTS and their
 * extended audio variants, and interactive-graphics structures. Each SetXxxCore method upserts a
 * row: it looks the key up with Rows.Find, creates a detached row when none matches, has an
 * UpdateRowOfXxx method fill the columns, and only then adds a new row to the table. The
 * SetXxxToDataSet wrappers call the base data-object writer first, and for IG and audio objects
 * also the file-resource and shared graphics or Audio writers, before the format-specific writer,
 * so one object is spread over several tables under the same ID. The IG writers also maintain link
 * tables of child IDs, back-colour info keyed by the owner's ID, and nullable reference columns
 * whose presence is decided by the object's flag methods.
 */
using System;
using System.Data;
using System.Collections;
using QuareTor.Library;
using QuareTor.Common.Error;
using QuareTor.Resource;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// データセットアクセッサのクラス
    /// </summary>
    public partial class DataSetAccessor
    {
        /// <summary>
        /// データセットAviTimingAndHrdDescに対して新規、変更情報を設定する
        /// 内部処理
        /// </summary>
        /// <param name="timeAndHrdDesc"></param>
        /// <param name="timeAndHrdDescID"></param>
        protected void SetAvcTimingAndHrdDescriptorCore(AvcTimingAndHrdDescriptor timeAndHrdDesc, ref long timeAndHrdDescID)
        {
            // The descriptor is looked up by the caller's timeAndHrdDescID. Rows.Find needs the
            // table to have a primary key, and it returns null when no row matches, which leads to
            // the create path below.
            DataTable table = m_dataSet.AvcTimingAndHrdDescriptorTable;
            DataRow row = table.Rows.Find(timeAndHrdDescID);

            if (row == null)
            {
                row = table.NewRow();
                // Unlike the other Core writers, the ID is not taken from an object but read back
                // from the freshly created row, so it is whatever default the table's schema gives
                // that column at NewRow time. Writing it into the ref parameter hands the new ID
                // back to the caller so it can be stored as a link, in the same ref style
                // UpdateRowOfAudios uses for IsrcID.
                timeAndHrdDescID = (long)row["TimeAndHrdDescID"];
            }

            // Columns are filled while a new row is still detached, so the table receives a
            // complete row when it is added. For a row found by Find, the same call edits it in
            // place, and ADO.NET marks it Modified if it was Unchanged.
            UpdateRowOfAvcTimingAndHrdDescriptor(row, timeAndHrdDesc);

            // Only a row created above is Detached; a row returned by Find already belongs to the
            // table, and adding it again would throw. For example, two calls with the same ID add
            // one row on the first call and only rewrite its columns on the second.
            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットAVCTimingDescのＩＤに新規、変更情報を設定する
        /// </summary>
        /// <param name="row">新規、変更行</param>
        /// <param name="timeAndHrdDesc">設定値</param>
        protected void UpdateRowOfAvcTimingAndHrdDescriptor(DataRow row, AvcTimingAndHrdDescriptor timeAndHrdDesc)
        {
            // Every name here must match a column of the descriptor table, or the DataRow indexer
            // throws ArgumentException. Each getter's value must also be convertible to its
            // column's type.
            row["HrdManagementValidFlag"] = timeAndHrdDesc.GetHrdManagementValidFlag();
            row["PictureAndTimingPreset"] = timeAndHrdDesc.GetPictureAndTimingInfoPreset();
            row["90kHzFlag"] = timeAndHrdDesc.Get90kHzFlag();
            row["N"] = timeAndHrdDesc.GetN();
            row["K"] = timeAndHrdDesc.GetK();
            row["NumUnitsInTick"] = timeAndHrdDesc.GetNumUnitsInTick();
            row["FixedFrameRateFlag"] = timeAndHrdDesc.GetFixedFrameRateFlag();
            row["TemporalPocFlag"] = timeAndHrdDesc.GetTemporalPocFlag();
            row["PictureToDisplayConventionFlag"] = timeAndHrdDesc.GetPictureToDisplayConversionFlag();
        }



        /// <summary>
        /// DataSetのVC1テーブルにVC1データを追加
        /// </summary>
        /// <param name="dbVC1">DBVC1</param>
        protected void SetDbVC1ToDataSetCore(DbVC1 dbVC1)
        {
            // Here the key comes from the object itself, so the row's ID column always equals
            // dbVC1.GetId(), whether the row was found or created.
            DataTable table = m_dataSet.VideoVC1Table;
            DataRow row = table.Rows.Find(dbVC1.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbVC1.GetId();
            }

            UpdateRowOfVideoVC1(row, dbVC1);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットVideoVC1テーブルの行に各フィールドのデータを設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbVC1">設定値</param>
        protected void UpdateRowOfVideoVC1(DataRow row, DbVC1 dbVC1)
        {
            // All ten VC-1 columns are overwritten on every call, so a value the object holds at
            // its default replaces whatever the row held before.
            row["Profile"] = dbVC1.GetProfile();
            row["Level"] = dbVC1.GetLevel();
            row["LongEPS"] = dbVC1.GetLongEPS();
            row["AspectRatio"] = dbVC1.GetAspectRatioVC1();
            row["MaxCodecHeight"] = dbVC1.GetMaxCodecHeight();
            row["MaxCodecWidth"] = dbVC1.GetMaxCodecWidth();
            row["FrameRateNR"] = dbVC1.GetFrameRateNR();
            row["FrameRateDR"] = dbVC1.GetFrameRateDR();
            row["Interlace"] = dbVC1.GetInterlace();
            row["BufferSize"] = dbVC1.GetBufferSize();
        }





        /// <summary>
        /// データセットAudioWavesテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioWave">追加情報</param>
        protected void SetDbAudioWaveToDataSet(DbAudioWave dbAudioWave)
        {
            // The object is written layer by layer, each into its own table under the same
            // GetId(): base data-object data, file resource, the common Audio row, and finally the
            // AudioWaves row with the WAV-only columns.
            SetDbDataObjectBaseToDataSet(dbAudioWave);
            SetFileResource(dbAudioWave);
            SetDbAudioToDataSet(dbAudioWave);
            SetDbAudioWaveToDataSetCore(dbAudioWave);
        }



        /// <summary>
        /// データセットAc3テーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioAc3">追加情報</param>
        /// <returns>追加データセットのDataRow</returns>
        protected DataRow SetDbAudioAc3ToDataSet(DbAudioAc3 dbAudioAc3)
        {
            // Same layering as the WAV path. The AC-3 row is returned so that the DD Lossless and
            // DD Plus writers can add their own columns to it.
            SetDbDataObjectBaseToDataSet(dbAudioAc3);
            SetFileResource(dbAudioAc3);
            SetDbAudioToDataSet(dbAudioAc3);
            DataRow row = SetDbAudioAc3ToDataSetCore(dbAudioAc3);
            return row;
        }


        /// <summary>
        /// データセットAc3テーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDDLossless">追加情報</param>
        protected void SetDbAudioDDLosslessToDataSet(DbAudioDDLossless dbAudioDDLossless)
        {
            // A DD Lossless object is accepted as a DbAudioAc3, so it first gets the whole AC-3
            // chain of writes. Its own columns then go onto that same AudioAc3 row rather than
            // into a separate table.
            DataRow row = SetDbAudioAc3ToDataSet(dbAudioDDLossless);

            if (row != null)
            {
                UpdateRowOfAudioDDLossless(row, dbAudioDDLossless);
            }
        }

        /// <summary>
        /// データセットAc3テーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDDPlus">追加情報</param>
        protected void SetDbAudioDDPlusToDataSet(DbAudioDDPlus dbAudioDDPlus)
        {
            // As with DD Lossless, the DD Plus sub-stream columns are stored on the AudioAc3 row
            // that the AC-3 chain has just written for this ID.
            DataRow row = SetDbAudioAc3ToDataSet(dbAudioDDPlus);

            if (row != null)
            {
                UpdateRowOfAudioDDPlus(row, dbAudioDDPlus);
            }
        }


        /// <summary>
        /// データセットDTS-HDテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDtsHD">追加情報</param>
        protected void SetDbAudioDtsHDToDataSet(DbAudioDtsHD dbAudioDtsHD)
        {
            // A DTS-HD object is first written as a complete DTS object (base, file resource,
            // Audio and AudioDts rows). It then gets an extra AudioDtsHD row with the same ID for
            // the extension fields.
            SetDbAudioDtsToDataSet(dbAudioDtsHD);
            SetDbAudioDtsHDToDataSetCore(dbAudioDtsHD);
        }


        /// <summary>
        /// データセットDTSオーディオテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDts">追加情報</param>
        protected void SetDbAudioDtsToDataSet(DbAudioDts dbAudioDts)
        {
            SetDbDataObjectBaseToDataSet(dbAudioDts);
            SetFileResource(dbAudioDts);
            SetDbAudioToDataSet(dbAudioDts);

            // This Core writer is reached from both the plain DTS path and the DTS-HD path, so a
            // change to the AudioDts columns affects both kinds of object.
            SetDbAudioDtsToDataSetCore(dbAudioDts);
        }


        /// <summary>
        /// データセットAudioテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudio">追加情報</param>
        protected void SetDbAudioToDataSet(DbAudio dbAudio)
        {
            // The Audio table holds the columns common to every audio format. Each audio wrapper
            // in this file reaches this method before writing its format-specific table.
            DataTable table = m_dataSet.AudiosTable;
            DataRow row = table.Rows.Find(dbAudio.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudio.GetId();
            }

            UpdateRowOfAudios(row, dbAudio);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットAudioテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudio">追加情報</param>
        protected void UpdateRowOfAudios(DataRow row, DbAudio dbAudio)
        {
            // String values go through ConvertStringToRowValue instead of being assigned directly,
            // as do EsFilePath below and the AC-3 Text column.
            ConvertStringToRowValue(row, "LanguageCode", dbAudio.GetLanguageCode());
            row["BitRate"] = dbAudio.GetBitRate();
            row["FrameRate"] = dbAudio.GetFrameRate();
            row["DataStartTime"] = dbAudio.GetDataStartTime();
            row["SamplingFrequency"] = dbAudio.GetSamplingFrequency();

            // When the object has no ISRC, IsrcID is cleared, so an earlier link does not remain.
            if (dbAudio.GetIsrc() != null)
            {
                // The row's current IsrcID is converted and passed by ref to SetDbIsrcCore, and
                // whatever ID that call leaves in isrcId is written back, keeping the link column
                // in step with the ISRC data. On a newly created row, the column still holds its
                // schema default when ConvertToID reads it.
                long isrcId = ConvertToID(row["IsrcID"]);
                SetDbIsrcCore(dbAudio.GetIsrc(), ref isrcId);
                row["IsrcID"] = isrcId;
            }
            else
            {
                row["IsrcID"] = DBNull.Value;
            }

            row["NumOfChannel"] = dbAudio.GetNumOfChannel();
            row["Duration"] = dbAudio.GetDuration();
            row["EncodeType"] = dbAudio.GetDbEncodeType();
            ConvertStringToRowValue(row, "EsFilePath", dbAudio.GetEsFilePath());
            row["IsCreateAUMap"] = dbAudio.GetIsCreateAUMap();
        }


        protected void SetDbAudioWaveToDataSetCore(DbAudioWave dbAudioWave)
        {
            // Only BitsPerSample and ChannelAssignment are kept in this table; the rest of a WAV
            // object's data sits in the Audio row with the same ID.
            DataTable table = m_dataSet.AudioWavesTable;
            DataRow row = table.Rows.Find(dbAudioWave.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudioWave.GetId();
            }

            UpdateRowOfAudioWaves(row, dbAudioWave);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットAudioWavesテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioWave">追加情報</param>
        protected void UpdateRowOfAudioWaves(DataRow row, DbAudioWave dbAudioWave)
        {
            row["BitsPerSample"] = dbAudioWave.GetBitsPerSample();
            row["ChannelAssignment"] = dbAudioWave.GetChannelAssignment();
        }



        /// <summary>
        /// データセットAC3オーディオテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioAc3">追加情報</param>
        /// <returns>追加データセットのDataRow</returns>
        protected DataRow SetDbAudioAc3ToDataSetCore(DbAudioAc3 dbAudioAc3)
        {
            // This table is shared by plain AC-3, DD Lossless and DD Plus objects, so one AudioAc3
            // row per ID carries the AC-3 columns plus any extension columns the derived writers
            // add.
            DataTable table = m_dataSet.AudioAc3Table;
            DataRow row = table.Rows.Find(dbAudioAc3.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudioAc3.GetId();
            }

            UpdateRowOfAudioAc3(row, dbAudioAc3);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }

            // The returned row is already attached to AudioAc3Table, whether it was found or just
            // added, so columns the caller sets afterwards change the table directly.
            return row;
        }


        /// <summary>
        /// データセットAudioAC3テーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioAc3">追加情報</param>
        protected void UpdateRowOfAudioAc3(DataRow row, DbAudioAc3 dbAudioAc3)
        {
            // Each call rewrites all sixteen AC-3 columns. Text is the only one passed through
            // ConvertStringToRowValue; the rest are stored as their getters return them.
            row["SampleRateCode"] = dbAudioAc3.GetSampleRateCode();
            row["Bsid"] = dbAudioAc3.GetBsid();
            row["BitRateCode"] = dbAudioAc3.GetBitRateCode();
            row["Dsurmod"] = dbAudioAc3.GetDsurmod();
            row["Bsmod"] = dbAudioAc3.GetBsmod();
            row["FullSvc"] = dbAudioAc3.GetFullSvc();
            row["Langcod"] = dbAudioAc3.GetLangcod();
            row["Langcod2"] = dbAudioAc3.GetLangcod2();
            row["Mainid"] = dbAudioAc3.GetMainid();
            row["Asvcflags"] = dbAudioAc3.GetAsvcflags();
            row["TextCode"] = dbAudioAc3.GetTextCode();
            ConvertStringToRowValue(row, "Text", dbAudioAc3.GetText());
            row["Acmod"] = dbAudioAc3.GetAcmod();
            row["Lfeon"] = dbAudioAc3.GetLfeon();
            row["Numchannels"] = dbAudioAc3.GetNumchannels();
            row["FrameSizeCode"] = dbAudioAc3.GetFrameSizeCode();
        }


        /// <summary>
        /// データセットAC3オーディオテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioDDLossless">追加情報</param>
        protected void UpdateRowOfAudioDDLossless(DataRow row, DbAudioDDLossless dbAudioDDLossless)
        {
            // The path list is put into the column as the ArrayList object itself, so the
            // SubMLPFilePaths column must accept that type.
            ArrayList subMLPFilePaths = dbAudioDDLossless.GetSubMLPFilePaths();

            // A null list and an empty list both become DBNull, so an empty list is never stored.
            // For example, a list of two paths is stored, while a list of zero paths clears the
            // column.
            if ((subMLPFilePaths != null) && (subMLPFilePaths.Count > 0))
            {
                // TrimToSize drops spare capacity so that Capacity equals Count; for example, a
                // list with capacity 16 holding 3 paths is cut to capacity 3. It acts on the list
                // that GetSubMLPFilePaths returned.
                subMLPFilePaths.TrimToSize();
                row["SubMLPFilePaths"] = subMLPFilePaths;
            }
            else
            {
                row["SubMLPFilePaths"] = DBNull.Value;
            }

            // The three sub-stream codes are written whether or not any sub-MLP paths exist.
            row["SubSamplingFrequencyCode"] = dbAudioDDLossless.GetSubSamplingFrequencyCode();
            row["SubNumberOfSubstreams"] = dbAudioDDLossless.GetSubNumberOfSubStream();
            row["SubChannelAssignmentCode"] = dbAudioDDLossless.GetSubChannelAssignmentCode();
        }


        /// <summary>
        /// データセットDDPlusオーディオテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDDPlus">追加情報</param>
        protected void SetDbAudioDDPlusToDataSetCore(DbAudioDDPlus dbAudioDDPlus)
        {
            // This writer targets AudioAc3Table, the same table as SetDbAudioAc3ToDataSetCore, but
            // sets only the three DD Plus columns. A row it finds keeps its AC-3 columns
            // untouched, and a row it creates gets no AC-3 values from here.
            DataTable table = m_dataSet.AudioAc3Table;
            DataRow row = table.Rows.Find(dbAudioDDPlus.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudioDDPlus.GetId();
            }

            UpdateRowOfAudioDDPlus(row, dbAudioDDPlus);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットAudioDDPlusテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioDDPlus">データ</param>
        protected void UpdateRowOfAudioDDPlus(DataRow row, DbAudioDDPlus dbAudioDDPlus)
        {
            // Only the sub-stream columns are touched, so the AC-3 values already on the row stay
            // as UpdateRowOfAudioAc3 wrote them.
            row["SubFrameSize"] = dbAudioDDPlus.GetSubFrameSize();
            row["SubAcmod"] = dbAudioDDPlus.GetSubAcmod();
            row["SubChannelMap"] = dbAudioDDPlus.GetSubChannelMap();
        }



        /// <summary>
        /// データセットDTS-HDオーディオテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDtsHD">追加情報</param>
        protected void SetDbAudioDtsHDToDataSetCore(DbAudioDtsHD dbAudioDtsHD)
        {
            // The DTS-HD row sits beside the AudioDts row with the same ID and holds only the five
            // extension columns below.
            DataTable table = m_dataSet.AudioDtsHDTable;
            DataRow row = table.Rows.Find(dbAudioDtsHD.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudioDtsHD.GetId();
            }

            UpdateRowOfAudioDtsHD(row, dbAudioDtsHD);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットAudioDtsHDテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioDtsHD">データ</param>
        protected void UpdateRowOfAudioDtsHD(DataRow row, DbAudioDtsHD dbAudioDtsHD)
        {
            row["ExSamplingFrequency"] = dbAudioDtsHD.GetExSamplingFrequency();
            row["ExNumberOfChannels"] = dbAudioDtsHD.GetExNumberOfChannels();
            row["ExChannelArrangement"] = dbAudioDtsHD.GetExChannelArrangement();
            row["ExtensionAssignment1"] = dbAudioDtsHD.GetExtensionAssignment1();
            row["ExtensionAssignment2"] = dbAudioDtsHD.GetExtensionAssignment2();
        }


        /// <summary>
        /// データセットDTSオーディオテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbAudioDts">追加情報</param>
        protected void SetDbAudioDtsToDataSetCore(DbAudioDts dbAudioDts)
        {
            DataTable table = m_dataSet.AudioDtsTable;
            DataRow row = table.Rows.Find(dbAudioDts.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbAudioDts.GetId();
            }

            UpdateRowOfAudioDts(row, dbAudioDts);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットAudioDtsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbAudioDts">データ</param>
        protected void UpdateRowOfAudioDts(DataRow row, DbAudioDts dbAudioDts)
        {
            // IsUsedCoreEXTAudio and the three CoreEXT columns are always written together, so the
            // CoreEXT values are stored even when the flag is off.
            row["NumberOfPCMSampleBlocks"] = dbAudioDts.GetNumberOfPCMSampleBlocks();
            row["ChannelArrangement"] = dbAudioDts.GetChannelArrangement();
            row["LowFrequencyEffectsFlag"] = dbAudioDts.GetLowFrequencyEffectsFlag();
            row["IsUsedCoreEXTAudio"] = dbAudioDts.GetIsUsedCoreEXTAudio();
            row["CoreEXTAudioType"] = dbAudioDts.GetCoreEXTAudioType();
            row["CoreEXTChannelArrangement"] = dbAudioDts.GetCoreEXTChannelArrangement();
            row["CoreEXTSamplingFrequency"] = dbAudioDts.GetCoreEXTSamplingFrequency();
        }



        /// <summary>
        /// データセットIGsテーブルに各フィールド、子アイテム(EpochID)のデータを設定する
        /// </summary>
        /// <param name="dbIG">DbInteractiveGraphics</param>
        protected void SetDbInteractiveGraphicsToDataSet(DbInteractiveGraphics dbIG)
        {
            // Besides the base and file-resource data, an IG object passes through
            // SetGraphicsBaseToDataSet before its own IGs row, which also writes the epoch links
            // and back-colour info.
            SetDbDataObjectBaseToDataSet(dbIG);
            SetFileResource(dbIG);
            SetGraphicsBaseToDataSet(dbIG);
            SetDbInteractiveGraphicsToDataSetCore(dbIG);
        }

        /// <summary>
        /// データセットIGEpochsテーブルに各フィールド、子アイテム(DisplaySetID)のデータを設定する
        /// </summary>
        /// <param name="igEpoch">DbIgEpoch</param>
        protected void SetDbIgEpochToDataSet(DbIgEpoch igEpoch)
        {
            // The wrappers for epochs, display sets, pages, effect sequences, windows, effects,
            // compositions, palettes, BOGs and buttons write no file resource. Each writes the
            // base data-object data and then its own table.
            SetDbDataObjectBaseToDataSet(igEpoch);
            SetDbIgEpochToDataSetCore(igEpoch);
        }


        /// <summary>
        /// データセットIGDisplaySetsテーブルに各フィールド、子アイテム(PageID)
        /// 子アイテム(IGPGPaletteToIGDisplaySetTableのID)のデータを設定する
        /// </summary>
        /// <param name="igDisplaySet">DbIgDisplaySet</param>
        protected void SetDbIgDisplaySetToDataSet(DbIgDisplaySet igDisplaySet)
        {
            SetDbDataObjectBaseToDataSet(igDisplaySet);
            SetDbIgDisplaySetToDataSetCore(igDisplaySet);
        }


        /// <summary>
        /// データセットIGSPagesテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="igPage">DbIgPage</param>
        protected void SetDbIgPageToDataSet(DbIgPage igPage)
        {
            SetDbDataObjectBaseToDataSet(igPage);
            SetDbIgPageToDataSetCore(igPage);
        }



        /// <summary>
        /// データセットIGEffectSequencesテーブルに各フィールド、子アイテム(EffectID,)
        /// 子アイテム(IGPGWindowToIGEffectSequenceTableのID)を設定する
        /// </summary>
        /// <param name="dbEffectSequence">DbEffectSequence</param>
        protected void SetDbEffectSequenceToDataSet(DbEffectSequence dbEffectSequence)
        {
            SetDbDataObjectBaseToDataSet(dbEffectSequence);
            SetDbEffectSequenceToDataSetCore(dbEffectSequence);
        }


        /// <summary>
        /// データセットIGPGWindowテーブルに各フィールドを設定する 
        /// </summary>
        /// <param name="dbWindow">DbWindow</param>
        protected void SetDbWindowToDataSet(DbWindow dbWindow)
        {
            SetDbDataObjectBaseToDataSet(dbWindow);
            SetDbWindowToDataSetCore(dbWindow);
        }

        /// <summary>
        /// データセットIGEffectsテーブルに各フィールド、子アイテム(CompositionID)
        /// 子アイテム(CompositionToIGEffectTableのID)を設定する
        /// </summary>
        /// <param name="dbEffect">DbEffect</param>
        protected void SetDbEffectToDataSet(DbEffect dbEffect)
        {
            SetDbDataObjectBaseToDataSet(dbEffect);
            SetDbEffectToDataSetCore(dbEffect);
        }

        /// <summary>
        /// データセットIGCompositionsテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbComposition">DbComposition</param>
        protected void SetDbCompositionToDataSet(DbComposition dbComposition)
        {
            SetDbDataObjectBaseToDataSet(dbComposition);
            SetDbCompositionToDataSetCore(dbComposition);
        }


        /// <summary>
        /// データセットIGPGPalettesテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="igpgPalette">DbIgPgPalette</param>
        protected void SetDbIgPgPaletteToDataSet(DbIgPgPalette igpgPalette)
        {
            SetDbDataObjectBaseToDataSet(igpgPalette);
            SetDbIgPgPaletteToDataSetCore(igpgPalette);
        }



        /// <summary>
        /// データセットIGBogsテーブルに各フィールド、子アイテム(ButtonID)を設定する
        /// </summary>
        /// <param name="dbBog">DbBog</param>
        protected void SetDbBogToDataSet(DbBog dbBog)
        {
            SetDbDataObjectBaseToDataSet(dbBog);
            SetDbBogToDataSetCore(dbBog);
        }


        /// <summary>
        /// データセットIGButtonsテーブルに各フィールド
        /// </summary>
        /// <param name="dbButton">DbButton</param>
        protected void SetDbButtonToDataSet(DbButton dbButton)
        {
            SetDbDataObjectBaseToDataSet(dbButton);
            SetDbButtonToDataSetCore(dbButton);
        }




        /// <summary>
        /// データセットIGsテーブルに各フィールド、子アイテム(EpochID)のデータを設定する
        /// </summary>
        /// <param name="dbIG">DbInteractiveGraphics</param>
        protected void SetDbInteractiveGraphicsToDataSetCore(DbInteractiveGraphics dbIG)
        {
            // Same upsert as the other Core writers, keyed by dbIG.GetId(); UpdateRowOfIGs also
            // writes into the link and back-colour tables.
            DataTable table = m_dataSet.IGsTable;
            DataRow row = table.Rows.Find(dbIG.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbIG.GetId();
            }

            UpdateRowOfIGs(row, dbIG);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// テーブルIGと関連テーブルにデータを設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbIG">設定値</param>
        protected void UpdateRowOfIGs(DataRow row, DbInteractiveGraphics dbIG)
        {
            row["ApInterval"] = dbIG.GetAPInterval();
            row["BitRateAdjustment"] = dbIG.GetBitRateAdjustment();

            // The IG's epoch IDs are recorded in IGEpochToIGTable against this IG's ID. The epoch
            // rows themselves are written separately through SetDbIgEpochToDataSet.
            UpdateRowOfChildList(m_dataSet.IGEpochToIGTable, dbIG.GetId(), dbIG.GetEpochIdList());

            // Back-colour info is keyed by the owning object's ID, the same scheme that pages and
            // effects use below. When the object has none, RemoveDbBackColorInfos is called with
            // that ID instead, mirroring how IsrcID is cleared for audio.
            DbBackColorInfo dbbInfo = dbIG.GetBackColorInfo();
            if (dbbInfo != null)
            {
                SetDbBackColorInfoToDataSetCore(dbbInfo, dbIG.GetId());
            }
            else
            {
                RemoveDbBackColorInfos(dbIG.GetId());
            }
        }

        /// <summary>
        /// データセットIGEpochsテーブルに各フィールド、子アイテム(DisplaySetID)のデータを設定する
        /// </summary>
        /// <param name="igEpoch">DbIgEpoch</param>
        protected void SetDbIgEpochToDataSetCore(DbIgEpoch igEpoch)
        {
            // An epoch row gets no data columns of its own from this file; UpdateRowOfIGEpochs
            // only maintains its display-set links, so this upsert chiefly makes sure the row
            // exists.
            DataTable table = m_dataSet.IGEpochsTable;
            DataRow row = table.Rows.Find(igEpoch.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = igEpoch.GetId();
            }

            UpdateRowOfIGEpochs(row, igEpoch);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットIGEpochsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="igEpoch">データ</param>
        protected void UpdateRowOfIGEpochs(DataRow row, DbIgEpoch igEpoch)
        {
            // 子アイテムの登録
            UpdateRowOfChildList(m_dataSet.IGDisplaySetToIGEpochTable, igEpoch.GetId(), igEpoch.GetDisplaySetIdList());
        }


        /// <summary>
        /// データセットIGDisplaySetsテーブルに各フィールド、子アイテム(PageID)
        /// 子アイテム(IGPGPaletteToIGDisplaySetTableのID)のデータを設定する
        /// </summary>
        /// <param name="igDisplaySet">DbIgDisplaySet</param>
        protected void SetDbIgDisplaySetToDataSetCore(DbIgDisplaySet igDisplaySet)
        {
            DataTable table = m_dataSet.IGDisplaySetsTable;
            DataRow row = table.Rows.Find(igDisplaySet.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = igDisplaySet.GetId();
            }

            UpdateRowOfIGDisplaySets(row, igDisplaySet);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットIGDisplaySetテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="igDisplaySet">データ</param>
        protected void UpdateRowOfIGDisplaySets(DataRow row, DbIgDisplaySet igDisplaySet)
        {
            // The seven scalar columns are overwritten first, then the two child lists are
            // written.
            row["StreamModel"] = igDisplaySet.GetStreamModel();
            row["UserInterfaceModel"] = igDisplaySet.GetUserInterfaceModel();
            row["CompositionTimeOutPts"] = igDisplaySet.GetCompositionTimeOutPts();
            row["SelectionTimeOutPts"] = igDisplaySet.GetSelectionTimeOutPts();
            row["UserTimeoutDuration"] = igDisplaySet.GetUserTimeoutDuration();
            row["EpochFlag"] = igDisplaySet.GetEpochFlag();
            row["Pts"] = igDisplaySet.GetPts();

            // Page IDs go to IGPageToIGDisplaySetTable and palette IDs to
            // IGPGPaletteToParentTable, both keyed by this display set's ID.
            UpdateRowOfChildList(m_dataSet.IGPageToIGDisplaySetTable, igDisplaySet.GetId(), igDisplaySet.GetPageIdList());
            UpdateRowOfChildList(m_dataSet.IGPGPaletteToParentTable, igDisplaySet.GetId(), igDisplaySet.GetPaletteIdList());
        }



        /// <summary>
        /// データセットIGSPagesテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="igPage">DbIgPage</param>
        protected void SetDbIgPageToDataSetCore(DbIgPage igPage)
        {
            DataTable table = m_dataSet.IGPagesTable;
            DataRow row = table.Rows.Find(igPage.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = igPage.GetId();
            }

            UpdateRowOfIGPages(row, igPage);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットIGPagesテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="igPage">データ</param>
        protected void UpdateRowOfIGPages(DataRow row, DbIgPage igPage)
        {
            // Each optional column is decided by its Is...Flg() method rather than by the value.
            // For example, if IsPageIdFlg() is false, PageID becomes DBNull even when GetPageId()
            // returns 3. The (object) cast gives both branches of ?: a common type, because the
            // getter's type and DBNull have no conversion between them.
            row["PageID"] = igPage.IsPageIdFlg() ? (object)igPage.GetPageId() : DBNull.Value;
            row["PageVersionNumber"] = igPage.GetPageVersionNumber();
            row["UoMaskTableID"] = igPage.IsUoMaskTableIdFlg() ? (object)igPage.GetUoMaskTableId() : DBNull.Value;
            // IDRef values go through ConvertFromIDRef, whose result already shares a type with
            // DBNull.Value, so no cast is needed.
            row["InEffectIDRef"] = igPage.IsInEffectIdRefFlg() ? ConvertFromIDRef(igPage.GetInEffectIdRef()) : DBNull.Value;
            row["OutEffectIDRef"] = igPage.IsOutEffectIdRefFlg() ? ConvertFromIDRef(igPage.GetOutEffectIdRef()) : DBNull.Value;
            row["AnimationFrameRateCode"] = igPage.GetAnimationFrameRateCode();
            row["DefaultSelectedButtonIDRef"] = igPage.IsDefaultSelectedButtonIdRefFlg() ? ConvertFromIDRef(igPage.GetDefaultSelectedButtonIdRef()) : DBNull.Value;
            // DefaultActivatedButtonState has no presence flag and is always written through
            // ConvertFromIDRef.
            row["DefaultActivatedButtonState"] = ConvertFromIDRef(igPage.GetDefaultActivatedButtonState());
            row["DefaultActivatedButtonIDRef"] = igPage.IsDefaultActivatedButtonIdRefFlg() ? ConvertFromIDRef(igPage.GetDefaultActivatedButtonIdRef()) : DBNull.Value;
            row["PaletteIDRef"] = igPage.IsPalletIdRefFlg() ? ConvertFromIDRef(igPage.GetPalletIdRef()) : DBNull.Value;

            // Same set-or-remove handling of back-colour info as for IGs, keyed by the page's ID.
            DbBackColorInfo dbBackColorInfo = igPage.GetBackColorInfo();

            if ( dbBackColorInfo != null )
            {
                SetDbBackColorInfoToDataSetCore(dbBackColorInfo, igPage.GetId());
            }
            else 
            {
                RemoveDbBackColorInfos(igPage.GetId());
            }

            // The page's BOG IDs are recorded in IGBogToIGPageTable; the BOG rows themselves come
            // from SetDbBogToDataSet.
            UpdateRowOfChildList(m_dataSet.IGBogToIGPageTable, igPage.GetId(), igPage.GetBOGIdList());
        }



        /// <summary>
        /// データセットIGEffectSequencesテーブルに各フィールド、子アイテム(EffectID,)
        /// 子アイテム(IGPGWindowToIGEffectSequenceTableのID)を設定する
        /// </summary>
        /// <param name="dbEffectSequence">DbEffectSequence</param>
        protected void SetDbEffectSequenceToDataSetCore(DbEffectSequence dbEffectSequence)
        {
            // The effect-sequence row carries no scalar columns from this file; its content lives
            // in the two link tables written by UpdateRowOfIGEffectSequences.
            DataTable table = m_dataSet.IGEffectSequencesTable;
            DataRow row = table.Rows.Find(dbEffectSequence.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbEffectSequence.GetId();
            }

            UpdateRowOfIGEffectSequences(row, dbEffectSequence);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットIGEffectSequencesテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbEffectSequence">データ</param>
        protected void UpdateRowOfIGEffectSequences(DataRow row, DbEffectSequence dbEffectSequence)
        {
            // An effect sequence is stored as two link lists, effects and windows, both under the
            // sequence's ID.
            UpdateRowOfChildList(m_dataSet.IGEffectToIGEffectSequenceTable, dbEffectSequence.GetId(), dbEffectSequence.GetEffectIdList());
            UpdateRowOfChildList(m_dataSet.IGPGWindowToParentTable, dbEffectSequence.GetId(), dbEffectSequence.GetWindowIdList());
        }

        /// <summary>
        /// IGPGWindowテーブルに各フィールドを設定する
        /// </summary>
        /// <param name="dbWindow">DbWindow</param>
        protected void SetDbWindowToDataSetCore(DbWindow dbWindow)
        {
            DataTable table = m_dataSet.IGPGWindowsTable;
            DataRow row = table.Rows.Find(dbWindow.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbWindow.GetId();
            }

            UpdateRowOfIGPGWindows(row, dbWindow);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットIGPGWindowsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbWindow">ウィンドウデータ</param>
        protected void UpdateRowOfIGPGWindows(DataRow row, DbWindow dbWindow)
        {
            // All window columns come from the inner object returned by GetAWindow().
            // GetWindowVarticalPos feeds the WindowVerticalPos column, and WindowID is DBNull when
            // IsWindowIdFlg() is false.
            DbAWindow window = dbWindow.GetAWindow();
            row["WindowID"] = window.IsWindowIdFlg() ? (object)window.GetWindowId() : DBNull.Value;
            row["WindowHorizontalPos"] = window.GetWindowHorizontalPos();
            row["WindowVerticalPos"] = window.GetWindowVarticalPos();
            row["WindowWidth"] = window.GetWindowWidth();
            row["WindowHeight"] = window.GetWindowHeight();
        }




        /// <summary>
        /// データセットIGEffectsテーブルに各フィールド、子アイテム(CompositionID)
        /// 子アイテム(CompositionToIGEffectTableのID)を設定する
        /// </summary>
        /// <param name="dbEffect">DbEffect</param>
        protected void SetDbEffectToDataSetCore(DbEffect dbEffect)
        {
            DataTable table = m_dataSet.IGEffectsTable;
            DataRow row = table.Rows.Find(dbEffect.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbEffect.GetId();
            }

            UpdateRowOfIGEffects(row, dbEffect);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットIGEffectsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbEffect">dbEffectデータ</param>
        protected void UpdateRowOfIGEffects(DataRow row, DbEffect dbEffect)
        {
            row["EffectDuration"] = dbEffect.GetEffectDuration();
            // PaletteIDRef is made nullable by IsPalletIdRefFlg(), as it is on pages.
            row["PaletteIDRef"] = dbEffect.IsPalletIdRefFlg() ? ConvertFromIDRef(dbEffect.GetPalletIdRef()) : DBNull.Value;

            // Effects follow the same back-colour set-or-remove scheme, keyed by the effect's ID.
            DbBackColorInfo dbBackColorInfo = dbEffect.GetBackColorInfo();

            if (dbBackColorInfo != null)
            {
                SetDbBackColorInfoToDataSetCore(dbBackColorInfo, dbEffect.GetId());
            }
            else
            {
                RemoveDbBackColorInfos(dbEffect.GetId());
            }

            // Composition IDs are linked through CompositionToParentTable, with this effect's ID
            // as the parent key.
            UpdateRowOfChildList(m_dataSet.CompositionToParentTable, dbEffect.GetId(), dbEffect.GetCompositionObjectIdList());
        }


        /// <summary>
        /// データセットIGCompositionsテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="dbComposition">DbComposition</param>
        protected void SetDbCompositionToDataSetCore(DbComposition dbComposition)
        {
            DataTable table = m_dataSet.CompositionsTable;
            DataRow row = table.Rows.Find(dbComposition.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbComposition.GetId();
            }

            UpdateRowOfCompositions(row, dbComposition);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }


        /// <summary>
        /// データセットIGCompositionsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbComposition">dbComposition</param>
        protected void UpdateRowOfCompositions(DataRow row, DbComposition dbComposition)
        {
            // The object and window references are optional through their flags. The cropping,
            // position, size and forced-on columns below are always overwritten.
            row["ObjectDataIDRef"] = dbComposition.IsObjectIdRefFlg() ? ConvertFromIDRef(dbComposition.GetObjectIdRef()) : DBNull.Value;
            row["WindowIDRef"] = dbComposition.IsWindowIdRefFlg() ? ConvertFromIDRef(dbComposition.GetWindowIdRef()) : DBNull.Value;
            row["CroppingFlag"] = dbComposition.GetCroppingFlag();
            row["ObjectHorizontalPosition"] = dbComposition.GetObjectHorizontalPosition();
            row["ObjectVerticalPosition"] = dbComposition.GetObjectVerticalPosition();
            row["HorizontalPosition"] = dbComposition.GetHorizontalPosition();
            row["VerticalPosition"] = dbComposition.GetVerticalPosition();
            row["Width"] = dbComposition.GetWidth();
            row["Height"] = dbComposition.GetHeight();
            row["ForcedOnFlag"] = dbComposition.GetForcedOnFlag();
        }


        /// <summary>
        /// データセットIGPGPalettesテーブルに各フィールドのデータを設定する
        /// </summary>
        /// <param name="igpgPalette">DbIgPgPalette</param>
        protected void SetDbIgPgPaletteToDataSetCore(DbIgPgPalette igpgPalette)
        {
            DataTable table = m_dataSet.IGPGPalettesTable;
            DataRow row = table.Rows.Find(igpgPalette.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = igpgPalette.GetId();
            }

            UpdateRowOfIGPGPalettes(row, igpgPalette);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// IGPGPalettesテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="igpgPalette">パレットデータ</param>
        protected void UpdateRowOfIGPGPalettes(DataRow row, DbIgPgPalette igpgPalette)
        {
            // OwnerID is set from GetParentObjectId(), so a palette row names its owner directly,
            // in addition to any link row written from an owner's palette list, such as a display
            // set's.
            row["PaletteVersionNumber"] = igpgPalette.GetPaletteVersionNumber();
            row["PaletteID"] = igpgPalette.IsPaletteIdFlg() ? (object)igpgPalette.GetPaletteId() : DBNull.Value;
            row["PaletteEntryCount"] = igpgPalette.GetPaletteEntryCount();
            // The whole value from GetPalettesValue() goes into the single YuvPaletteInfo column,
            // and PaletteEntryCount is stored separately from it.
            row["YuvPaletteInfo"] = igpgPalette.GetPalettesValue();
            row["OwnerID"] = igpgPalette.GetParentObjectId();
        }



        /// <summary>
        /// データセットIGBogsテーブルに各フィールド、子アイテム(ButtonID)を設定する
        /// </summary>
        /// <param name="dbBog">DbBog</param>
        protected void SetDbBogToDataSetCore(DbBog dbBog)
        {
            DataTable table = m_dataSet.IGBogsTable;
            DataRow row = table.Rows.Find(dbBog.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbBog.GetId();
            }

            UpdateRowOfIGBogs(row, dbBog);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// データセットIGBogsテーブルに値を設定する
        /// </summary>
        /// <param name="row">更新行</param>
        /// <param name="dbBog">dbBogデータ</param>
        protected void UpdateRowOfIGBogs(DataRow row, DbBog dbBog)
        {
            // DefaultValidButtonIDRef is DBNull when its flag is off. OwnerID records the parent
            // object the same way palettes do.
            row["DefaultValidButtonIDRef"] = dbBog.IsDefaultValidButtonIdRefFlg() ? ConvertFromIDRef(dbBog.GetDefaultValidButtonIdRef()) : DBNull.Value;
            row["OwnerID"] = dbBog.GetParentObjectId();

            // Button IDs go to IGButtonToIGBogTable under this BOG's ID; the button rows come from
            // SetDbButtonToDataSet.
            UpdateRowOfChildList(m_dataSet.IGButtonToIGBogTable, dbBog.GetId(), dbBog.GetButtonIdList());
        }


        /// <summary>
        /// データセットIGButtonsテーブルに各フィールド
        /// </summary>
        /// <param name="dbButton">DbButton</param>
        protected void SetDbButtonToDataSetCore(DbButton dbButton)
        {
            DataTable table = m_dataSet.IGButtonsTable;
            DataRow row = table.Rows.Find(dbButton.GetId());

            if (row == null)
            {
                row = table.NewRow();
                row["ID"] = dbButton.GetId();
            }

            // UpdateRowOfIGButtons fills the button columns before a new row is added, the same
            // order every Core writer keeps.
            UpdateRowOfIGButtons(row, dbButton);

            if (row.RowState == DataRowState.Detached)
            {
                table.Rows.Add(row);
            }
        }
    }
 }
