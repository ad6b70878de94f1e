/*
 * Maps rows of the typed data set held in m_dataSet to Db* objects and back, with one group of
 * methods for each kind of record. Most Set methods write the object through a matching
 * ...ToDataSet helper only when its IsIdFlg check passes. Each Get method finds the row by primary
 * key and fills a new object with a FillParamsOf... helper, and most Remove methods hand the ID to
 * a Delete...FromDataSetByID helper. Still images and sounds are read and removed by first reading
 * the EncodeType column of a shared table, then calling the type-specific method with the same ID.
 * Folder methods treat the DbObjects table's ParentFolderID column as a tree, and the region style
 * lookup follows references from a text subtitle row through its dialog style to a list of region
 * style IDs.
 */
using System;
using System.Collections;
using System.Data;
using QuareTor.Common.Error;

namespace QuareTor.Database.DataSet
{
	public partial class DataSetAccessor
	{
        /// <summary>
        /// Appends to the caller's list rather than replacing it. It follows the TextSTs row's
        /// DialogStyleIDRef to the dialog style, uses that style's ID as the key into
        /// RegionStyleToDialogStyle, then turns each ID in its ChildIdList into a DbRegionStyle. An
        /// ID with no RegionStyles row adds null, since GetDbRegionStyleByID returns null for a
        /// missing row. Any exception leaves the Error code, and styles added before it stay in the
        /// list.
        /// </summary>
        public AuthAppResult GetRegionStyleListByTextSTId(long id, ref ArrayList regionStyleList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                DataRow textStRow = this.m_dataSet.TextSTsTable.Rows.Find(id);

                if (textStRow != null)
                {
                    DataRow DStRow = this.m_dataSet.DialogStylesTable.Rows.Find(textStRow["DialogStyleIDRef"]);
                    if (DStRow != null)
                    {
                        DataRow rSTTRow = this.m_dataSet.RegionStyleToDialogStyleTable.Rows.Find(DStRow["ID"]);

                        // ChildIdList is stored in the column as an ArrayList object, and each
                        // element is unboxed as long, so it must hold boxed long values.
                        foreach (long regionStyleId in (ArrayList)rSTTRow["ChildIdList"])
                        {
                            regionStyleList.Add(this.GetDbRegionStyleByID(regionStyleId));
                        }
                    }
                }
                // Reached whenever no exception is thrown, including when the text subtitle or
                // dialog style row is missing, so the zero code alone does not mean anything was
                // added.
                result.Code = 0;
            }
            catch
            {
            }

            return result;
        }

		#region DbComposition
        /// <summary>
        /// Like most Remove methods here, this only forwards the ID to its delete helper, so what
        /// happens for an ID with no row is decided there.
        /// </summary>
        public void RemoveDbCompositionByID(long id)
        {
            this.DeleteDbCompositionFromDataSetByID(id);
        }

        /// <summary>
        /// Builds one DbComposition for each Compositions row whose ObjectDataIDRef equals
        /// referenceId; the list is empty when none match.
        /// </summary>
        public ArrayList GetDbCompositionObjectByReferenceId(long referenceId)
        {
            ArrayList dbCompositionList = new ArrayList();

            ArrayList compositionsRows = this.SelectDataRows(this.m_dataSet.CompositionsTable, "ObjectDataIDRef", referenceId);

            foreach (DataRow row in compositionsRows)
            {
                DbComposition dbc = new DbComposition();
                FillParamsOfDbComposition(dbc, row);
                dbCompositionList.Add(dbc);
            }

            return dbCompositionList;
        }

		#endregion

		#region DbIgPgPalette

		/// <summary>
		/// This is the pattern most Set methods here share: when IsIdFlg returns false nothing is
		/// written and false is returned, otherwise the helper writes the object and true is
		/// returned.
		/// </summary>
		public bool SetDbIgPgPalette (DbIgPgPalette igpgPalette)
		{
			bool retVal = false;
			if (true == igpgPalette.IsIdFlg ())
			{
				this.SetDbIgPgPaletteToDataSet (igpgPalette);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Shortcut that passes false for withContents.
		/// </summary>
		public DbIgPgPalette GetDbIgPgPaletteByID (long id)
		{
			return this.GetDbIgPgPaletteByID (id, false);
		}

		/// <summary>
		/// Returns null when IGPGPalettes has no row for id; otherwise withContents is passed
		/// straight through to the fill helper.
		/// </summary>
		public DbIgPgPalette GetDbIgPgPaletteByID (long id, bool withContents)
		{
			DataRow row = this.m_dataSet.IGPGPalettesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbIgPgPalette igpgPalette = new DbIgPgPalette ();
			FillParamsOfIGPGPalette (igpgPalette, row, withContents);
			return igpgPalette;
		}

		public void RemoveDbIgPgPaletteByID(long id)
		{
			this.DeleteDbIgPgPaletteFromDataSetByID(id);
		}
		#endregion

		#region DbBog

		public bool SetDbBog (DbBog bog)
		{
			bool retVal = false;
			if (true == bog.IsIdFlg ())
			{				
				this.SetDbBogToDataSet (bog);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// As with the other single-row getters, a missing key gives null rather than an exception,
		/// and each call builds a new DbBog.
		/// </summary>
		public DbBog GetDbBogByID (long id)
		{
			DataRow row = this.m_dataSet.IGBogsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbBog bog = new DbBog ();
			FillParamsOfDbBog (bog, row);
			return bog;
		}

		public void RemoveDbBogByID(long id)
		{
			this.DeleteDbBogFromDataSetByID(id);
		}
		#endregion

		#region DbButton

		public bool SetDbButton(DbButton button)
		{
			bool retVal = false;
            if (true == button.IsIdFlg())
            {
                this.SetDbButtonToDataSet(button);
                retVal = true;
            }
            return retVal;
		}

		public DbButton GetDbButtonByID(long id)
		{
			DataRow row = this.m_dataSet.IGButtonsTable.Rows.Find(id);
			if (null == row)
			{
				return null;
			}			

			DbButton button = new DbButton();
			FillParamsOfDbButton(button, row);

			return button;
		}
		
		/// <summary>
		/// Reads the ButtonID column of the IGButtons row keyed by buttonObjectID; the unboxing
		/// cast needs the stored value to be a UInt16.
		/// </summary>
		public UInt16 GetDbButtonIDByID(long buttonObjectID)
		{
			DataRow row = this.m_dataSet.IGButtonsTable.Rows.Find(buttonObjectID);

			UInt16 buttonID = (UInt16)row["ButtonID"];

			return buttonID;
		}

        public void RemoveDbButtonByID(long id)
        {
            this.DeleteDbButtonFromDataSetByID(id);
        }

        /// <summary>
        /// Rows are selected from ObjectDatas by ObjectDataIDRef, and each row's own ID is then the
        /// key into IGButtons, so a button shares its ID with its ObjectDatas row.
        /// </summary>
        public ArrayList GetDbButtonObjectByReferenceId(long referenceId)
		{
			ArrayList dbButtonList = new ArrayList();

			ArrayList objectDataRows = this.SelectDataRows(this.m_dataSet.ObjectDatasTable, "ObjectDataIDRef", referenceId);

			foreach (DataRow row in objectDataRows)
			{
				DataRow buttonRow = m_dataSet.IGButtonsTable.Rows.Find(row["ID"]);
				DbButton dbButton = new DbButton();
				FillParamsOfDbButton(dbButton, buttonRow);
				dbButtonList.Add(dbButton);
			}

			return dbButtonList;
		}
		#endregion		

		#region DbPresentationGraphics	
		public bool SetDbPresentationGraphics (DbPresentationGraphics pg)
		{
			bool retVal = false;
			if (true == pg.IsIdFlg ())
			{				
				this.SetDbPresentationGraphicsToDataSet (pg);
				retVal = true;
			}
			return retVal;
		}
		public DbPresentationGraphics GetDbPresentationGraphicsByID (long id)
		{
			DataRow row = this.m_dataSet.PGsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPresentationGraphics pg = new DbPresentationGraphics ();
			FillParamsOfDbPresentationGraphics (pg, row);
			return pg;
		}

        public void RemoveDbPresentationGraphicsByID(long id)
        {
            this.DeleteDbPresentationGraphicsFromDataSetByID(id);
        }

        /// <summary>
        /// DataTable.Select() with no arguments returns the rows in their current state and leaves
        /// out deleted ones, so only live PG IDs are listed; the cast needs ID stored as long.
        /// </summary>
        public ArrayList GetDbPGIdList()
        {
            ArrayList pgIdList = new ArrayList();

            DataRow[] pgRows = this.m_dataSet.PGsTable.Select();
            if (null != pgRows)
            {
                foreach (DataRow pgRow in pgRows)
                {
                    pgIdList.Add((long)pgRow["ID"]);
                }
            }
            return pgIdList;
        }
		#endregion

		#region DbPgEpoch
		public bool SetDbPgEpoch (DbPgEpoch pgEpoch)
		{
			bool retVal = false;
			if (true == pgEpoch.IsIdFlg ())
			{				
				this.SetDbPgEpochToDataSet (pgEpoch);
				retVal = true;
			}
			return retVal;
		}

		public DbPgEpoch GetDbPgEpochByID (long id)
		{
			DataRow row = this.m_dataSet.PGEpochsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPgEpoch pgEpoch = new DbPgEpoch ();
			FillParamsOfDbPgEpoch (pgEpoch, row);
			return pgEpoch;
		}

		public void RemoveDbPgEpochByID(long id)
		{
			this.DeleteDbPgEpochFromDataSetByID(id);
		}
		#endregion

		#region DbPgDisplaySet
		public bool SetDbPgDisplaySet (DbPgDisplaySet pgDisplaySet)
		{
			bool retVal = false;
			if (true == pgDisplaySet.IsIdFlg ())
			{				
				this.SetDbPgDisplaySetToDataSet (pgDisplaySet);
				retVal = true;
			}
			return retVal;
		}
		public DbPgDisplaySet GetDbPgDisplaySetByID (long id)
		{
			DataRow row = this.m_dataSet.PGDisplaySetsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPgDisplaySet pgDisplaySet = new DbPgDisplaySet ();
			FillParamsOfDbPgDisplaySet (pgDisplaySet, row);
			return pgDisplaySet;
		}

		public void RemoveDbPgDisplaySetByID(long id)
		{
			this.DeleteDbPgDisplaySetFromDataSetByID(id);
		}
		#endregion

		#region DbPgPage
		public bool SetDbPgPage (DbPgPage pgPage)
		{
			bool retVal = false;
			if ( true == pgPage.IsIdFlg () )
			{				
				this.SetDbPgPageToDataSet (pgPage);
				retVal = true;
			}
			return retVal;
		}
		public DbPgPage GetDbPgPageByID (long id)
		{
			DataRow row = this.m_dataSet.PGPagesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPgPage pgPage = new DbPgPage ();
			FillParamsOfDbPgPage (pgPage, row);
			return pgPage;
		}

		public void RemoveDbPgPageByID(long id)
		{
			this.DeleteDbPgPageFromDataSetByID(id);
		}
		#endregion

		#region DbTextSubtitle
		public bool SetDbTextSubtitle (DbTextSubtitle textST)
		{
			bool retVal = false;
			if (true == textST.IsIdFlg ())
			{				
				this.SetDbTextSubtitleToDataSet (textST);
				retVal = true;
			}
			return retVal;
		}

		public DbTextSubtitle GetDbTextSubtitleByID (long id)
		{
			DataRow row = this.m_dataSet.TextSTsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbTextSubtitle textST = new DbTextSubtitle ();
			FillParamsOfDbTextSubtitle (textST, row);
			return textST;
		}

		public void RemoveDbTextSubtitleByID(long id)
		{
			this.DeleteDbTextSubtitleFromDataSetByID(id);
		}

        /// <summary>
        /// Same approach as GetDbPGIdList, applied to the TextSTs table.
        /// </summary>
        public ArrayList GetDbTextSTIdList()
        {
            ArrayList textSTIdList = new ArrayList();

            DataRow[] textSTRows = this.m_dataSet.TextSTsTable.Select();
            if (null != textSTRows)
            {
                foreach (DataRow textSTRow in textSTRows)
                {
                    textSTIdList.Add((long)textSTRow["ID"]);
                }
            }
            return textSTIdList;
        }

		#endregion

		#region DbDialogStyle
		public bool SetDbDialogStyle (DbDialogStyle dialogStyle)
		{
			bool retVal = false;
			if (true == dialogStyle.IsIdFlg ())
			{
				this.SetDbDialogStyleToDataSet (dialogStyle);
				retVal = true;
			}
			return retVal;
		}

		public DbDialogStyle GetDbDialogStyleByID (long id)
		{
			DataRow row = this.m_dataSet.DialogStylesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbDialogStyle dialogStyle = new DbDialogStyle ();
			FillParamsOfDbDialogStyle (dialogStyle, row);
			return dialogStyle;
		}

		public void RemoveDbDialogStyleByID (long id)
		{
            this.DeleteDbDialogStyleFromDataSetByID(id);
		}
		#endregion
		#region DbRegionStyle
		public bool SetDbRegionStyle (DbRegionStyle regionStyle)
		{
			bool retVal = false;
			if (true == regionStyle.IsIdFlg ())
			{
				this.SetDbRegionStyleToDataSet (regionStyle);
				retVal = true;
			}
			return retVal;
		}

		public DbRegionStyle GetDbRegionStyleByID (long id)
		{
			DataRow row = this.m_dataSet.RegionStylesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbRegionStyle regionStyle = new DbRegionStyle ();
			FillParamsOfDbRegionStyle (regionStyle, row);
			return regionStyle;
		}

		public void RemoveDbRegionStyleByID (long id)
		{
			this.DeleteDbRegionStyleFromDataSetByID(id);
		}
		#endregion

		#region DbUserControlStyle
		public bool	SetDbUserControlStyle(DbUserControlStyle userControlStyle)
		{
			bool retVal = false;
			if (true == userControlStyle.IsIdFlg ())
			{
				this.SetDbUserControlStyleToDataSet (userControlStyle);
				retVal = true;
			}
			return retVal;
		}

		public DbUserControlStyle GetDbUserControlStyleByID (long id)
		{
			DataRow row = this.m_dataSet.UserControlStylesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbUserControlStyle userControlStyle = new DbUserControlStyle ();
			FillParamsOfDbUserControlStyle (userControlStyle, row);
			return userControlStyle;
		}

		public void RemoveDbUserControlStyleByID (long id)
		{
            this.DeleteDbUserControlStyleFromDataSetByID(id);
		}
		#endregion

		#region DbDialogPresentation
		public bool SetDbDialogPresentation (DbDialogPresentation dialogPresentation)
		{
			bool retVal = false;
			if (true == dialogPresentation.IsIdFlg ())
			{
				this.SetDbDialogPresentationToDataSet (dialogPresentation);
				retVal = true;
			}
			return retVal;
		}

		public DbDialogPresentation GetDbDialogPresentationByID (long id)
		{
			DataRow row = this.m_dataSet.DialogPresentationsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbDialogPresentation dialogPresentation = new DbDialogPresentation ();
			FillParamsOfDbDialogPresentation (dialogPresentation, row);
			return dialogPresentation;
		}

		public void RemoveDbDialogPresentationByID (long id)
		{
			this.DeleteDbDialogPresentationFromDataSetByID(id);
		}
		#endregion

		#region DbDialogRegion
		public bool SetDbDialogRegion (DbDialogRegion dialogRegion)
		{
			bool retVal = false;
			if (true == dialogRegion.IsIdFlg ())
            {
				this.SetDbDialogRegionToDataSet (dialogRegion);
				retVal = true;
			}
			return retVal;
		}

		public DbDialogRegion GetDbDialogRegionByID (long id)
		{
			DataRow row = this.m_dataSet.DialogRegionsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbDialogRegion dialogRegion = new DbDialogRegion ();
			FillParamsOfDbDialogRegion (dialogRegion, row);

			return dialogRegion;
		}

		public void RemoveDbDialogRegionByID (long id)
		{
			this.DeleteDbDialogRegionFromDataSetByID(id);
		}
		#endregion

		#region DbRegionSubtitle

		public bool SetDbRegionSubtitle (DbRegionSubtitle regionSubtitle)
		{
			bool retVal = false;
			if (true == regionSubtitle.IsIdFlg ())
			{
				this.SetDbRegionSubtitleToDataSet (regionSubtitle);
				retVal = true;
			}
			return retVal;
		}

		public DbRegionSubtitle GetDbRegionSubtitleByID (long id)
		{
			DataRow row = this.m_dataSet.RegionSubtitlesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbRegionSubtitle regionSt = new DbRegionSubtitle ();
			FillParamsOfDbRegionSubtitle (regionSt, row);
			return regionSt;
		}

		public void RemoveDbRegionSubtitleByID (long id)
		{
			this.DeleteDbRegionSubtitleFromDataSetByID(id);
		}
		#endregion
		#region DbTextSTPalette

		public bool SetDbTextStPalette (DbTextStPalette textSTPalette)
		{
			bool retVal = false;
			if (true == textSTPalette.IsIdFlg ())
			{
				this.SetDbTextStPaletteToDataSet (textSTPalette);
				retVal = true;
			}
			return retVal;
		}

				/// <summary>
				/// Shortcut that passes false for withContents, matching the IGPG palette getter.
				/// </summary>
				public DbTextStPalette GetDbTextStPaletteByID (long id)
		{
			return this.GetDbTextStPaletteByID (id, false);
		}

		public DbTextStPalette GetDbTextStPaletteByID (long id, bool withContents)
		{
			DataRow row = this.m_dataSet.TextSTPalettesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbTextStPalette dbTextStPalette = new DbTextStPalette ();
			FillParamsOfDbTextStPalette (dbTextStPalette, row, withContents);
			return dbTextStPalette;
		}

		public void RemoveDbTextStPaletteByID(long id)
		{
			this.DeleteDbTextStPaletteFromDataSetByID(id);
		}
		#endregion

		#region DbStillImage
		/// <summary>
		/// Picks the Set method by the object's runtime type, testing TIFF, then PNG, then ODS; any
		/// other type, or null, returns false without writing anything.
		/// </summary>
		public bool SetDbStillImage (DbStillImage dbStillImage)
		{
			bool retVal = false;
			if (dbStillImage is DbTiff)
			{
				retVal = this.SetDbTiff ((DbTiff)dbStillImage);
			}
			else if (dbStillImage is DbPng)
			{
				retVal = this.SetDbPng ((DbPng)dbStillImage);
			}
			else if (dbStillImage is DbOds)
			{
				retVal = this.SetDbOds ((DbOds)dbStillImage);
			}
			return retVal;
		}

		/// <summary>
		/// The StillImages row supplies EncodeType, and the image itself is then read from the
		/// TIFF, PNG or ODS table under the same ID. Any other encode type, or a missing row in the
		/// type table, gives null even though the StillImages row exists.
		/// </summary>
		public DbStillImage GetDbStillImageByID (long id)
		{
			DataRow row = this.m_dataSet.StillImagesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbStillImage dbStillImage = null;
			DbEncodeType encodeType = (DbEncodeType)row["EncodeType"];
			switch (encodeType)
			{
				case (DbEncodeType.Still_TIFF):
					dbStillImage = this.GetDbTiffByID (id);
					break;
				case (DbEncodeType.Still_PNG):
					dbStillImage = this.GetDbPngByID (id);
					break;
				case (DbEncodeType.Still_ODSImage):
					dbStillImage = this.GetDbOdsByID (id);
					break;
				default:
					break;
			}
			return dbStillImage;
		}

		/// <summary>
		/// Mirrors GetDbStillImageByID: the encode type decides which type-specific remove runs,
		/// and a missing row or any other encode type does nothing.
		/// </summary>
		public void RemoveDbStillImageByID(long id)
		{
			DataRow row = this.m_dataSet.StillImagesTable.Rows.Find(id);
			if (null == row)
			{
				return;
			}

			DbEncodeType encodeType = (DbEncodeType)row["EncodeType"];
			switch (encodeType)
			{
				case (DbEncodeType.Still_TIFF):
					this.RemoveDbTiffByID(id);
					break;
				case (DbEncodeType.Still_PNG):
					this.RemoveDbPngByID(id);
					break;
				case (DbEncodeType.Still_ODSImage):
					this.RemoveDbOdsByID(id);
					break;
				default:
					break;
			}
			return;
		}
		#endregion

		#region DbTiff
		public bool SetDbTiff (DbTiff dbTiff)
		{
			bool retVal = false;
			if ( true == dbTiff.IsIdFlg ())
			{				
				this.SetDbTiffToDataSet (dbTiff);
				retVal = true;
			}
			return retVal;
		}

		public DbTiff GetDbTiffByID (long id)
		{
			DataRow row = this.m_dataSet.TiffsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbTiff dbTiff = new DbTiff ();
			FillParamsOfDbTiff (dbTiff, row);
			return dbTiff;
		}

		public void RemoveDbTiffByID(long id)
		{
			this.DeleteDbTiffFromDataSetByID(id);
		}
		#endregion

		#region DbPng
		public bool SetDbPng (DbPng dbPng)
		{
			bool retVal = false;
			if (true == dbPng.IsIdFlg ())
			{				
				this.SetDbPngToDataSet (dbPng);
				retVal = true;
			}
			return retVal;
		}

		public DbPng GetDbPngByID (long id)
		{
			DataRow row = this.m_dataSet.PngsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPng dbPng = new DbPng ();
			FillParamsOfDbPng (dbPng, row);
			return dbPng;
		}

		public void RemoveDbPngByID(long id)
		{
			this.DeleteDbPngFromDataSetByID(id);
		}
		#endregion

		#region DbOds
		public bool SetDbOds (DbOds dbOds)
		{
			bool retVal = false;
			if (true == dbOds.IsIdFlg ())
			{				
				this.SetDbOdsToDataSet (dbOds);
				retVal = true;
			}
			return retVal;
		}

		public DbOds GetDbOdsByID (long id)
		{
			DataRow row = this.m_dataSet.OdsesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbOds dbOds = new DbOds ();
			FillParamsOfDbOds (dbOds, row);
			return dbOds;
		}

		public void RemoveDbOdsByID(long id)
		{
			this.DeleteDbOdsFromDataSetByID(id);
		}
		#endregion

		#region DbSound
		public bool SetDbSound (DbSound dbSound)
		{
			bool retVal = false;
			if (true == dbSound.IsIdFlg ())
			{
				this.SetDbSoundToDataSet (dbSound);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Only Sound_Wave is handled; any other encode type returns null even though the Sounds
		/// row exists.
		/// </summary>
		public DbSound GetDbSoundByID (long id)
		{
			DataRow row = this.m_dataSet.SoundsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbSound dbSound = null;
			DbEncodeType encodeType = (DbEncodeType)row["EncodeType"];
			if (DbEncodeType.Sound_Wave == encodeType)
			{
				dbSound = this.GetDbWaveByID (id);
			}

			return dbSound;
		}

		/// <summary>
		/// A row with any encode type other than Sound_Wave is left in place and nothing is
		/// removed.
		/// </summary>
		public void RemoveDbSoundByID(long id)
		{
			DataRow row = this.m_dataSet.SoundsTable.Rows.Find(id);
			if (null == row)
			{
				return;
			}

			DbEncodeType encodeType = (DbEncodeType)row["EncodeType"];
			if (DbEncodeType.Sound_Wave != encodeType)
			{
				return;
			}

			this.RemoveDbWaveByID(id);
			return;
		}
		#endregion

		#region DbWave
		/// <summary>
		/// Reads the same Sounds table as GetDbSoundByID and does not check EncodeType itself; a
		/// call that comes through GetDbSoundByID has already matched Sound_Wave.
		/// </summary>
		public DbWave GetDbWaveByID (long id)
		{
			DataRow row = this.m_dataSet.SoundsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbWave dbWave = new DbWave ();
			FillParamsOfDbWave (dbWave, row);
			return dbWave;
		}

		public void RemoveDbWaveByID(long id)
		{
			this.DeleteDbWaveFromDataSetByID(id);
		}
		#endregion
		#region DbFont
		public bool SetDbFont (DbFont dbFont)
		{
			bool retVal = false;
			if (true == dbFont.IsIdFlg ())
			{
				this.SetDbFontToDataSet (dbFont);
				retVal = true;
			}
			return retVal;
		}

		public DbFont GetDbFontByID (long id)
		{
			DataRow row = this.m_dataSet.FontsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbFont dbFont = new DbFont ();
			FillParamsOfDbFont (dbFont, row);
			return dbFont;
		}

		public void RemoveDbFontByID(long id)
		{
			this.DeleteDbFontFromDataSetByID(id);
		}
		#endregion

		#region DbFolder
		public bool SetDbFolder (DbFolder folder)
		{
			bool retVal = false;
			if (true == folder.IsIdFlg ())
			{				
				this.SetDbFolderToDataSet (folder);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Negative IDs return null before any lookup; GetChildObjectIDListInDbFolder also drops
		/// negative IDs, so such rows never appear as folder contents.
		/// </summary>
		public DbFolder GetDbFolderByID (long id)
		{
			if (0 > id)
			{
				return null;
			}

			DataRow row = this.m_dataSet.FoldersTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbFolder folder = new DbFolder ();
			FillParamsOfDbFolder (folder, row);
			return folder;
		}

		public void RemoveDbFolderByID(long id)
		{
			this.DeleteDbFolderFromDataSetByID(id);
		}

		/// <summary>
		/// Looks up any DbObjects row, not only folders, and returns false with parentFolderId
		/// unchanged when the row is missing.
		/// </summary>
		public bool GetParentDbFolderId (long id, ref long parentFolderId)
		{
			DataRow row = this.m_dataSet.DbObjectsTable.Rows.Find (id);
			if (null == row)
			{
				return false;
			}

			// The unboxing cast needs ParentFolderID stored as long, whereas MoveDbFolder converts
			// it with Convert.ToInt64.
			parentFolderId = (long)row["ParentFolderID"];
			return true;
		}

		/// <summary>
		/// Collects the names of sibling folders: every child of parentFolderId except folderId
		/// itself whose DataObjectType is FOLDER. For example, with folderId 5 and children 3 (a
		/// folder named A), 4 (not a folder) and 5, the result is just A. Names that
		/// ConvertRowValueToString returns as null are skipped.
		/// </summary>
		public ArrayList GetDbBrosFolderNameListInDbFolder (long folderId, long parentFolderId)
		{
			ArrayList brosFolderNameList = new ArrayList ();

			ArrayList childObjectIDList = GetChildObjectIDListInDbFolder (parentFolderId);

			foreach (long objectId in childObjectIDList)
			{
				if (objectId != folderId)
				{
					DataRow objectRow = this.m_dataSet.DbObjectsTable.Rows.Find (objectId);
					// The byte cast needs DataObjectType stored as a byte.
					if ((byte)objectRow["DataObjectType"] != (byte)DbDataObjectType.FOLDER)
					{
						continue;
					}

					string objectName = ConvertRowValueToString (objectRow ["Name"]);
					if (null != objectName)
					{
						brosFolderNameList.Add (objectName);
					}
				}
			}

			return brosFolderNameList;
		}

		/// <summary>
		/// The counterpart of the folder version: it keeps siblings whose DataObjectType is
		/// anything but FOLDER, again leaving out the object itself and null names.
		/// </summary>
		public ArrayList GetDbBrosAssetNameListInDbFolder (long assetId, long parentFolderId)
		{
			ArrayList brosAssetNameList = new ArrayList ();

			ArrayList childObjectIDList = GetChildObjectIDListInDbFolder (parentFolderId);

			foreach (long objectId in childObjectIDList)
			{
				if (objectId != assetId)
				{
					DataRow objectRow = this.m_dataSet.DbObjectsTable.Rows.Find (objectId);
					if ((byte)objectRow["DataObjectType"] == (byte)DbDataObjectType.FOLDER)
					{
						continue;
					}

					string objectName = ConvertRowValueToString (objectRow ["Name"]);
					if (null != objectName)
					{
						brosAssetNameList.Add (objectName);
					}
				}
			}

			return brosAssetNameList;
		}

		/// <summary>
		/// Elements are the raw boxed ID values, and callers iterate them as long, so ID must be
		/// stored as long; Convert.ToInt64 is used only to drop negative IDs.
		/// </summary>
		public ArrayList GetChildObjectIDListInDbFolder (long folderId)
		{
			ArrayList childObjectIDList = new ArrayList ();

			ArrayList objectRows = this.SelectDataRows (this.m_dataSet.DbObjectsTable, "ParentFolderID", folderId);

			foreach (DataRow row in objectRows)
			{
				if (0 <= System.Convert.ToInt64 (row["ID"]))
				{
					childObjectIDList.Add (row["ID"]);
				}
			}

			return childObjectIDList;
		}

		public AuthAppResult MoveDbFolder (long folderId, long parentFolderId)
		{
			AuthAppResult result = new AuthAppResult (AuthAppResultCode.Error);

			// Moving a folder into itself is refused here, because the ancestor walk below
			// compares only the target's ancestors and would not catch this case.
			if (parentFolderId == folderId)
			{
				result.Code = AuthAppResultCode.MoveErrorSelfDirectory;
				return result;
			}

			// The ancestor walk starts at the target and stops at the first parent ID of zero or
			// below, or at a missing row. For example, with folder 5 and target 9, where 9's
			// parent is 7 and 7's parent is 5, the walk reads 7 and then 5 and returns
			// MoveErrorLowerLayerDirectory.
			long parentId = parentFolderId;
			while (0 < parentId)
			{
				DataRow row = this.m_dataSet.DbObjectsTable.Rows.Find (parentId);
				// A missing ancestor ends the walk without an error, and the move goes ahead.
				if (null == row)
				{
					break;
				}

				parentId = System.Convert.ToInt64 (row["ParentFolderID"]);
				if (parentId == folderId)
				{
					result.Code = AuthAppResultCode.MoveErrorLowerLayerDirectory;
					return result;
				}
			}

			// Only the moved folder's ParentFolderID changes; its children still point at it, so
			// the whole subtree moves with it. A folderId with no DbObjects row returns the
			// initial Error code.
			DataRow actionRow = this.m_dataSet.DbObjectsTable.Rows.Find (folderId);
			if (null == actionRow)
			{
				return result;
			}

			// For example, moving folder 5 under 9, where 9's ancestors are 7 and 2, passes the
			// walk, and row 5 then gets ParentFolderID 9.
			actionRow["ParentFolderID"] = parentFolderId;
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion

		#region DbPlayList
		public bool SetDbPlayList (DbPlayList playList)
		{
			bool retVal = false;
			if (true == playList.IsIdFlg ())
			{				
				this.SetDbPlayListToDataSet (playList);
				retVal = true;
			}
			return retVal;
		}

		public DbPlayList GetDbPlayListByID (long id)
		{
			DataRow row = this.m_dataSet.PlayListsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPlayList dbPlayList = new DbPlayList ();
			FillParamsOfDbPlayList (dbPlayList, row);
			return dbPlayList;
		}

		public void RemoveDbPlayListByID(long id)
		{
			this.DeleteDbPlayListFromDataSetByID(id);
		}
		
		/// <summary>
		/// Returns false and leaves playListType unchanged when the row is missing or PlayListType
		/// is DBNull; otherwise Convert.ToInt32 accepts any numeric storage type.
		/// </summary>
		public bool GetPlayListTypeByID(long id, ref int playListType)
		{
			DataRow row = this.m_dataSet.PlayListsTable.Rows.Find(id);
			if (null == row)
			{
				return false;
			}

			if (row["PlayListType"] != System.DBNull.Value)
			{
				playListType = System.Convert.ToInt32(row["PlayListType"]);
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region DbUoMaskTable
		public bool SetDbUoMaskTable (DbUoMaskTable uoMaskTable)
		{
			bool retVal = false;
			if (true == uoMaskTable.IsIdFlg ())
			{				
				this.SetDbUoMaskTableToDataSet (uoMaskTable);
				retVal = true;
			}
			return retVal;
		}

		public DbUoMaskTable GetDbUoMaskTableByID (long id)
		{
			DataRow row = this.m_dataSet.UoMaskTablesTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbUoMaskTable uoMaskTable = new DbUoMaskTable ();
			FillParamsOfDbUoMaskTable (uoMaskTable, row);
			return uoMaskTable;
		}

		public void RemoveDbUoMaskTableByID(long id)
		{
			this.DeleteDbUoMaskTableFromDataSetByID(id);
		}
		#endregion

		#region DbPiPMetadataBlock
		/// <summary>
		/// Cleanup for the block's ID runs before the IsIdFlg check, so a block that fails the
		/// check still has its existing entries cleaned up, and false is returned.
		/// </summary>
		public bool SetDbPiPMetadataBlock (DbPiPMetadataBlock pipMetadataBlock)
		{
			bool retVal = false;

			this.CleanupDbPiPMetadataBlockFromDataSetByID(pipMetadataBlock.GetId());

			if (true == pipMetadataBlock.IsIdFlg ())
			{				
				this.SetPiPMetadataBlockToDataSet (pipMetadataBlock);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Every PiPMetadataHeader row with a matching ID is passed to the fill helper on the same
		/// object, in the order SelectDataRows returns them; null comes back only when no row
		/// matches.
		/// </summary>
		public DbPiPMetadataBlock GetDbPiPMetadataBlockByID (long id)
		{
			bool blockFlg = false;
			DbPiPMetadataBlock dbpipMetadataBlock = new DbPiPMetadataBlock ();

			ArrayList rows = this.SelectDataRows (this.m_dataSet.PiPMetadataHeaderTable, "ID", id);

			foreach (DataRow row in rows)
			{
				this.FillParamsOfDbPiPMetadataBlock (dbpipMetadataBlock, row);

				blockFlg = true;
			}

			if (false == blockFlg)
			{
				return null;
			}

			return dbpipMetadataBlock;
		}

		public void RemoveDbPiPMetadataBlockByID(long id)
		{
			this.DeleteDbPiPMetadataBlockFromDataSetByID(id);
		}
		#endregion

		#region DbSkInfo
		/// <summary>
		/// Removes the stored info first, so passing null clears it and returns false.
		/// </summary>
		public bool SetDbSkInfo (DbSkInfo skInfo)
		{
			bool retVal = false;

			this.RemoveDbSkInfo ();

			if (null != skInfo)
			{
				this.SetSkInfoToDataSet (skInfo);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Each current row replaces the result, so with several rows the last one wins; with none,
		/// null is returned.
		/// </summary>
		public DbSkInfo GetDbSkInfo ()
		{
			DbSkInfo dbSkInfo = null;

			foreach (DataRow row in this.m_dataSet.SkInfoTable.Select ())
			{
				if (DataRowState.Deleted != row.RowState)
				{
					dbSkInfo = new DbSkInfo ();
					this.FillParamsOfDbSkInfo (dbSkInfo, row);
				}
			}

			return dbSkInfo;
		}

		public void RemoveDbSkInfo ()
		{
			this.DeleteDbSkInfo ();
		}

		/// <summary>
		/// The SKB ID is the 1-based position, in Select() order, of the first row whose
		/// SkbFolderIdRef equals folderID, not a stored column. For example, if the third row
		/// matches, 3 is returned; 0 means no row matched.
		/// </summary>
		public int GetSKBIDbyFolderID (long folderID)
		{
			int skbId = 1;

			foreach (DataRow row in this.m_dataSet.SKBTable.Select ())
			{
				// The cast needs SkbFolderIdRef stored as long.
				if (folderID == (long)row["SkbFolderIdRef"])
				{
					return skbId;
				}
				skbId++;
			}

			return 0;
		}

		/// <summary>
		/// Returns -1 when no row is found; the unboxing cast needs StartSkPlaylistIdRef stored as
		/// int.
		/// </summary>
		public int GetStartSKPlayListBDID (int skbID)
		{
			DataRow row = this.m_dataSet.SKBTable.Rows.Find (skbID);
			if (null != row)
			{
				return (int)row["StartSkPlaylistIdRef"];
			}

			return -1;
		}

		/// <summary>
		/// Iterates Rows, which still includes rows marked Deleted, so the state check must come
		/// first: reading values from a deleted row throws. A row counts only if BasePlaylistIdRef
		/// holds a boxed long other than -1, so DBNull and other types are skipped.
		/// </summary>
		public byte GetSkbNumber ()
		{
			byte skbNumber = 0;

			foreach (DataRow row in this.m_dataSet.SKBTable.Rows)
			{
				if (DataRowState.Deleted != row.RowState)
				{
					object basePlaylistIdRef = row["BasePlaylistIdRef"];
					if (basePlaylistIdRef is long && -1 != (long)basePlaylistIdRef)
					{
						skbNumber++;
					}
				}
			}

			return skbNumber;
		}
		#endregion

		#region DbPlMark
		public bool SetDbPlMark (DbPlMark plmark)
		{
			bool retVal = false;
			if (true == plmark.IsIdFlg ())
			{				
				this.SetDbPlMarkToDataSet (plmark);
				retVal = true;
			}
			return retVal;
		}

		public DbPlMark GetDbPlMarkByID (long id)
		{
			DataRow row = this.m_dataSet.PlMarksTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPlMark dbPlMark = new DbPlMark ();
			FillParamsOfDbPlMark (dbPlMark, row);
			return dbPlMark;
		}

		public void RemoveDbPlMarkByID(long id)
		{
			this.DeleteDbPlMarkFromDataSetByID(id);
		}
		#endregion

		#region DbPlayItem
		public bool SetDbPlayItem (DbPlayItem playItem)
		{
			bool retVal = false;
			if (true == playItem.IsIdFlg ())
			{				
				this.SetDbPlayItemToDataSet (playItem);
				retVal = true;
			}
			return retVal;
		}

		public DbPlayItem GetDbPlayItemByID (long id)
		{
			DataRow row = this.m_dataSet.PlayItemsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbPlayItem dbPlayItem = new DbPlayItem ();
			FillParamsOfDbPlayItem (dbPlayItem, row);
			return dbPlayItem;
		}

		public void RemoveDbPlayItemByID(long id)
		{
            this.DeleteDbPlayItemFromDataSetByID(id);
		}

		public void RemoveMultiAngleBlockByID (long id)
		{
			this.DeleteDbMultiAngleBlockFromDataSetByID(id);
		}

		public void RemoveAngleByAngleID (long angleID)
		{
            this.DeleteDbAngleFromDataSetByAngleID(angleID);
		}
		#endregion

		#region DbSubPath
		public bool SetDbSubPath (DbSubPath subPath)
		{
			bool retVal = false;
			if (true == subPath.IsIdFlg ())
			{				
				this.SetDbSubPathToDataSet (subPath);
				retVal = true;
			}
			return retVal;
		}

		public DbSubPath GetDbSubPathByID (long id)
		{
			DataRow row = this.m_dataSet.SubPathsTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbSubPath dbSubPath = new DbSubPath ();
			FillParamsOfDbSubPath (dbSubPath, row);
			return dbSubPath;
		}

		public void RemoveDbSubPathByID(long id)
		{
			this.DeleteDbSubPathFromDataSetByID(id);
		}
		#endregion

		#region DbSubPlayItem
		public bool SetDbSubPlayItem (DbSubPlayItem subPlayItem)
		{
			bool retVal = false;
			if (true == subPlayItem.IsIdFlg ())
			{				
				this.SetDbSubPlayItemToDataSet (subPlayItem);
				retVal = true;
			}
			return retVal;
		}

		public DbSubPlayItem GetDbSubPlayItemByID (long id)
		{
			DataRow row = this.m_dataSet.SubPlayItemTable.Rows.Find (id);
			if (null == row)
			{
				return null;
			}

			DbSubPlayItem dbSubPlayItem = new DbSubPlayItem ();
			FillParamsOfDbSubPlayItem (dbSubPlayItem, row);
			return dbSubPlayItem;
		}

		/// <summary>
		/// Builds one DbSubPlayItem for each current SubPlayItem row; the list is empty when the
		/// table has none.
		/// </summary>
		public ArrayList GetDbSubPlayItemAll ()
		{
			ArrayList dbSubPlayItem = new ArrayList ();
			foreach (DataRow row in this.m_dataSet.SubPlayItemTable.Select ())
			{
				DbSubPlayItem dbItem = new DbSubPlayItem ();
				this.FillParamsOfDbSubPlayItem (dbItem, row);
				dbSubPlayItem.Add (dbItem);
			}

			return dbSubPlayItem;
		}

        public void RemoveDbSubPlayItemByID(long id)
        {
            this.DeleteDbSubPlayItemFromDataSetByID(id);
        }
		#endregion

		#region DbSubClipEntry
		/// <summary>
		/// Unlike the other Set methods, no IsIdFlg check is made: the entry is always written with
		/// the given sub play item ID and entry ID, and true is always returned.
		/// </summary>
		public bool SetSubClipEntry (SubClipEntry dbSubClipEntry, long subPlayItemID, UInt16 subClipEntryID)
		{
			bool retVal = false;

			this.SetDbSubClipEntryToDataSet (dbSubClipEntry, subPlayItemID, subClipEntryID);
			retVal = true;

			return retVal;
		}
		#endregion
	}
}
