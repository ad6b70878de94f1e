/*
 * Converts palettes, interactive-graphics (IG) and presentation-graphics (PG) pages, and IG/PG
 * display sets between in-memory objects and database records, and creates and removes them. Each
 * Set method builds an empty Db record, fills the common asset fields through SetAssetSubordinate,
 * copies the type-specific fields, saves through access and, only on success, marks the object
 * updated. Each Get method checks the record type and its required presence flags, then builds the
 * object and fills the common fields through GetAssetSubordinate. It copies only the fields whose
 * Is...Flg check is true and loads referenced assets by id through GetAsset. Palette entries and
 * IG display set pages are not loaded by the Get methods; FetchContentsOfPalette fills palette
 * entries separately. Each Remove method deletes the asset and, on success, hands its id back
 * through ReturnUsedId.
 */
namespace QuareTor.Client.ProjectManager {
    using QuareTor.Common.Error;
    using QuareTor.Objects.Asset;
    using QuareTor.Objects.BD;
    using QuareTor.Database;
    using QuareTor.Common;
    using QuareTor.Library;
    using System.Collections;

    public partial class ProjectMngCore {

        /// <summary>
        /// Setter method.<br>
        /// </summary>
        /// <param name="obj">Object</param>
        protected AuthAppResult SetTextStPalette(object obj) {

            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error);

            // The cast is outside any try block, so an argument that is not a TextSTPalette throws
            // to the caller instead of producing an error result.
            TextSTPalette tsp = (TextSTPalette)obj;

            DbTextStPalette dbtsp = new DbTextStPalette();
            
            // one level super.
            result = this.SetAssetSubordinate(obj, dbtsp);
            // If the common fields cannot be stored, the method returns that failure before any
            // palette entry is copied or saved.
            if (!result.IsResultSuccess) return result;

            // Only a new palette exists.(YUV).
            ArrayList dbypList = new ArrayList();
            // The palette indexer takes a byte, so each loop index is cast. For a count of 3,
            // entries 0, 1 and 2 are copied in that order, and FetchContentsOfPalette later reads
            // them back in the same order.
            for (int i = 0; i < tsp.NumberOfPalette; i++) {
                DbYUVPalette dbyp = new DbYUVPalette();
                dbyp.SetEntryId(tsp[(byte)i].entry_id);
                dbyp.SetCb(tsp[(byte)i].Cb);
                dbyp.SetCr(tsp[(byte)i].Cr);
                dbyp.SetT(tsp[(byte)i].T);
                dbyp.SetY(tsp[(byte)i].Y);
                dbypList.Add(dbyp);
            }
            // The entry list and the entry count are stored separately. FetchContentsOfPalette
            // sizes its array from the stored count, so the two must agree.
            dbtsp.SetPaletteListToPalettesValue(dbypList);
            dbtsp.SetPaletteEntryCount(tsp.NumberOfPalette);

            // This methods is saved at the DB.
            result = access.SetTextStPalette(dbtsp);
            if (result.IsResultSuccess) {
                // The update flag is set only after the database save succeeds. A failed save
                // leaves the flag untouched.
                this.SetUpdateFlag(tsp.ID, ObjectType.TextSTPalette, true);
            }
            return result;
        }

        /// <summary>
        /// Loads the IG/PG palette record together with its entries and rebuilds the palette's YUV
        /// table. The array is sized from the stored entry count, and the entries are filled in
        /// list order, with list item n going to index n. For example, a stored count of 2 gives a
        /// two-slot array filled from the first two list items. An entry field whose presence flag
        /// is false is left as it was in the new entry. If no DbIgPgPalette comes back, the palette
        /// object is not changed.
        /// </summary>
        public void FetchContentsOfPalette(IGPGPalette palette) {
            DbIgPgPalette dip = this.access.GetIgPgPaletteWithContents(palette.ID) as DbIgPgPalette;

            if (dip != null) {
                YUVPalette cip;
                cip = new YUVPalette();
                cip.EntryCount = (ushort)dip.GetPaletteEntryCount();
                cip.entries = new YUVPaletteEntry[cip.EntryCount];
                int i = 0;
                foreach(DbYUVPalette dypt in dip.GetPaletteListFromPalettesValue()) {
                    if (dypt.IsCbFlg()) cip.entries[i].Cb = dypt.GetCb();
                    if (dypt.IsCrFlg()) cip.entries[i].Cr = dypt.GetCr();
                    if (dypt.IsTFlg()) cip.entries[i].T = dypt.GetT();
                    if (dypt.IsYFlg()) cip.entries[i].Y = dypt.GetY();
                    if (dypt.IsEntryIdFlg()) cip.entries[i].entry_id = dypt.GetEntryId();
                    i++;
                }
                palette.YUVPalette = cip;
            }
        }

        /// <summary>
        /// Does the same as the IG/PG overload, but for a text-subtitle palette, through
        /// GetTextStPaletteWithContents. This is the read-side counterpart of the entry list
        /// written by SetTextStPalette.
        /// </summary>
        public void FetchContentsOfPalette(TextSTPalette palette) {
            DbTextStPalette dip = this.access.GetTextStPaletteWithContents(palette.ID) as DbTextStPalette;

            if (dip != null) {
                YUVPalette cip;
                cip = new YUVPalette();
                cip.EntryCount = (ushort)dip.GetPaletteEntryCount();
                cip.entries = new YUVPaletteEntry[cip.EntryCount];
                int i = 0;
                foreach(DbYUVPalette dypt in dip.GetPaletteListFromPalettesValue()) {
                    if (dypt.IsCbFlg()) cip.entries[i].Cb = dypt.GetCb();
                    if (dypt.IsCrFlg()) cip.entries[i].Cr = dypt.GetCr();
                    if (dypt.IsTFlg()) cip.entries[i].T = dypt.GetT();
                    if (dypt.IsYFlg()) cip.entries[i].Y = dypt.GetY();
                    if (dypt.IsEntryIdFlg()) cip.entries[i].entry_id = dypt.GetEntryId();
                    i++;
                }
                palette.YUVPalette = cip;
            }
        }

        /// <summary>
        /// Getter method.<br>
        /// </summary>
        /// <param name="dbObj">Object</param>
        /// <returns>Object</returns>
        protected object GetPalette(object dbObj) {
            // Chooses the palette reader by record type. Any other type, or any exception thrown
            // by the chosen reader, gives null.
            object retObj = null;
            try {
                if (dbObj is DbIgPgPalette) {
                    retObj = this.GetIgPgPalette(dbObj);
                } else if (dbObj is DbTextStPalette) {
                    retObj = this.GetTextStPalette(dbObj);
                }
            } catch {}
            return retObj;
        }
        
        /// <summary>
        /// Getter method.<br>
        /// </summary>
        /// <param name="dbObj">Object</param>
        /// <returns>Object</returns>
        protected object GetIgPgPalette(object dbObj) {
            // Returns null when the record is not a DbIgPgPalette, has no id, or any step throws.
            // Otherwise it builds the palette from the id and name.
            IGPGPalette igpg = null;
            try {
            if (dbObj is DbIgPgPalette) {

                DbIgPgPalette dip= (DbIgPgPalette)dbObj;
                if (dip.IsIdFlg()) {
                    igpg = new IGPGPalette(dip.GetId(), dip.GetName());

                    this.GetAssetSubordinate(igpg, dip);

                    // The version number and palette id are optional in the record and are copied
                    // only when their flags are set.
                    if (dip.IsPaletteVersionNumberFlg()) igpg.PaletteVersionNumberDB = dip.GetPaletteVersionNumber();
                    if (dip.IsPaletteIdFlg()) igpg.PaletteID = dip.GetPaletteId();

                    // Entries are not read here. Only their count is recorded and the late-binding
                    // flag is set; FetchContentsOfPalette is the method in this file that fills
                    // the entries.
                    igpg.SetNumberOfPalettes(dip.GetPaletteEntryCount());
                    igpg.SetLateBindingFlag(true);

                } else {
                    return null;
                }
            } 
            } catch { return null; }
            return igpg;
        }
        
        /// <summary>
        /// Getter method.<br>
        /// </summary>
        /// <param name="dbObj">Object</param>
        /// <returns>Object</returns>
        protected object GetTextStPalette(object dbObj) {
            // Like GetIgPgPalette but for text-subtitle palettes, which carry no version number or
            // palette id here. It records the entry count and sets the late-binding flag without
            // reading any entries.
            TextSTPalette textst = null;
            try {
            if (dbObj is DbTextStPalette) {
                DbTextStPalette dip= (DbTextStPalette)dbObj;
                if (dip.IsIdFlg()) {
                    textst = new TextSTPalette(dip.GetId(), dip.GetName());

                    this.GetAssetSubordinate(textst, dip);

                    textst.SetNumberOfPalettes(dip.GetPaletteEntryCount());
                    textst.SetLateBindingFlag(true);

                } else {
                    return null;
                }
            }
            } catch { return null; }
            return textst;
        }

        /// <summary>
        /// The argument is cast to IGPGPalette inside the try block. A failed cast, like any other
        /// exception, ends up as a converted error code in the result instead of being thrown.
        /// </summary>
        protected AuthAppResult RemovePalette(object obj) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {
                IGPGPalette igpgp = (IGPGPalette)obj;
                result = access.RemoveAsset(igpgp.ID, igpgp.ObjectType);
                if (result.IsResultSuccess) {
                    // The id goes back for reuse only after the database removal succeeds. This
                    // keeps a failed removal from releasing an id that is still stored.
                    this.ReturnUsedId(igpgp.ID);
                }
            } catch(System.Exception e) {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }
            return result;
        }


        /// <summary>
        /// Builds a new IG page with the caller-supplied id and a placeholder name. Three fresh
        /// application ids are allocated for its UO mask table, in-effect and out-effect, and each
        /// child is linked back to the page through ParentObjectID.
        /// </summary>
        protected object NewIgPage(CodingType codingType, bool isVirtual, string filePath, long id) {
            IGPage igp = null;
            long magId = -1;
            long inEid = -1;
            long outEid = -1;

            try {
                magId = this.GetNewId(NumberingType.ApplicationId);
                inEid = this.GetNewId(NumberingType.ApplicationId);
                outEid = this.GetNewId(NumberingType.ApplicationId);

                UOMaskTable uoMask = new UOMaskTable(magId, "UOMask");
                EffectSequence inEffect = new EffectSequence(inEid, "InEffect");
                EffectSequence outEffect = new EffectSequence(outEid, "OutEffect");
                igp = new IGPage(id, "Page#?");
                igp.UOMaskTable = uoMask;
                igp.UOMaskTable.ParentObjectID = id;
                igp.InEffect = inEffect;
                igp.InEffect.ParentObjectID = id;
                igp.OutEffect = outEffect;
                igp.OutEffect.ParentObjectID = id;
            } catch {
                // On failure, all three child ids are handed back and null is returned. The page's
                // own id came from the caller and is not returned here.
                this.ReturnUsedId(magId);
                this.ReturnUsedId(inEid);
                this.ReturnUsedId(outEid);
                igp = null;
            }
            return igp;
        }

        /// <summary>
        /// Setter method.<br>
        /// </summary>
        /// <param name="obj">Object</param>
        protected AuthAppResult SetIgPage(object obj) {

            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error);

            IGPage igp = (IGPage)obj;

            DbIgPage db_igp = new DbIgPage();
            
            // one level super.
            result = this.SetAssetSubordinate(obj, db_igp);
            // If the common fields fail, the method stops before the UO mask table or the page is
            // written.
            if (!result.IsResultSuccess) return result;

            // Only Page new that belongs.
            foreach (ButtonOverlapGroup bog in igp.ButtonOverlapGroup) {
                // Button overlap groups are stored only as their ids, in the page's list order.
                // GetIgPage resolves them back through GetAsset.
                db_igp.AddBOGId(bog.ID);
            }
            db_igp.SetAnimationFrameRateCode(igp.AnimationFrameRateCode);
            
            db_igp.SetDefaultActivatedButtonState((int)igp.DefaultActivatedButtonState);
            
            // Each button, effect and palette reference is stored as an id only when it is set. A
            // missing reference leaves that field unset in the record, so GetIgPage skips it.
            if (igp.ActivatedButtonRef != null) {
                db_igp.SetDefaultActivatedButtonIdRef(igp.ActivatedButtonRef.ID);
            }
            
            if (igp.SelectedButtonRef != null) {
                db_igp.SetDefaultSelectedButtonIdRef(igp.SelectedButtonRef.ID);
            }
            
            if (igp.InEffect != null) {
                db_igp.SetInEffectIdRef(igp.InEffect.ID);
            }
            
            if (igp.OutEffect != null) {
                db_igp.SetOutEffectIdRef(igp.OutEffect.ID);
            }
            db_igp.SetPageVersionNumber(igp.PageVersionNumber);
            
            if (igp.PaletteRef != null) {
                db_igp.SetPalletIdRef(igp.PaletteRef.ID);
            }
            db_igp.SetPageId(igp.PageID);

            // The UO mask table is saved before the page. If that save fails, the page is not
            // saved at all. The page must already hold a UO mask table, as NewIgPage provides,
            // because its id is read next.
            result = this.SetUoMaskTable(igp.UOMaskTable);
            if (!result.IsResultSuccess) return result;
            db_igp.SetUoMaskTableId(igp.UOMaskTable.ID);
            
            if (igp.BackColorInfo != null) {
                // The back color is stored only when the page has one and the conversion returns a
                // record.
                DbBackColorInfo dbi = ConvertBackColorInfo(igp.BackColorInfo);
                if(dbi != null) {
                    db_igp.SetBackColorInfo(dbi);
                }
            }
            // This methods is saved at the DB.
            result = access.SetIgPage(db_igp);
            if (result.IsResultSuccess) {
                // The page is marked updated only when the page record itself was saved.
                this.SetUpdateFlag(igp.ID, ObjectType.IGPage, true);
            }
            return result;
        }

        /// <summary>
        /// Chooses the page reader by record type. Other types and exceptions give null.
        /// </summary>
        protected object GetPage(object dbObj) {
            object retObj = null;
            try {
                if (dbObj is DbIgPage) {
                    retObj = this.GetIgPage(dbObj);
                } else if (dbObj is DbPgPage) {
                    retObj = this.GetPgPage(dbObj);
                } 
            } catch {}
            return retObj;
        }

        public object GetIgPageByPageID(long dispaySetId, byte pageId) {
            // Looks up the page record by display set id and page id. Anything that is not a
            // DbIgPage, including no record, makes GetIgPage return null.
            return this.GetIgPage(this.access.GetIgPageByPageID(dispaySetId, pageId));
        }


        /// <summary>
        /// Rebuilds an IG page from its record and resolves each referenced object by id and type
        /// through GetAsset. An exception from any of these lookups makes the whole result null.
        /// </summary>
        protected object GetIgPage(object dbObj) {
            IGPage igp = null;
            try {
            if (dbObj is DbIgPage) {
                
                DbIgPage dip= (DbIgPage)dbObj;
                if (dip.IsIdFlg()) {
                    igp = new IGPage(dip.GetId(), dip.GetName());
                    
                    this.GetAssetSubordinate(igp, dip);
 
                    if (dip.IsUoMaskTableIdFlg()) {
                        // The UO mask table is loaded through its own reader rather than GetAsset.
                        igp.UOMaskTable = (UOMaskTable)this.GetUoMaskTable(dip.GetUoMaskTableId());
                    }

                    if (dip.IsAnimationFrameRateCodeFlg()) {
                        igp.AnimationFrameRateCode = dip.GetAnimationFrameRateCode();
                    }

                    if (dip.IsDefaultActivatedButtonStateFlg()) {
                        // The stored integer is cast straight to the enum, mirroring the int cast
                        // in SetIgPage.
                        igp.DefaultActivatedButtonState = (DefaultActivatedButtonState)dip.GetDefaultActivatedButtonState();
                    }

                    if (dip.IsDefaultActivatedButtonIdRefFlg()) {
                        igp.ActivatedButtonRef = (Button)this.GetAsset( dip.GetDefaultActivatedButtonIdRef(), ObjectType.IGButton);
                    }

                    if (dip.IsDefaultSelectedButtonIdRefFlg()) {
                        igp.SelectedButtonRef = (Button)this.GetAsset( dip.GetDefaultSelectedButtonIdRef(), ObjectType.IGButton);
                    }

                    if (dip.IsInEffectIdRefFlg()) {
                        igp.InEffect = (EffectSequence)this.GetAsset( dip.GetInEffectIdRef(), ObjectType.IGEffectSequence);
                    }

                    if (dip.IsOutEffectIdRefFlg()) {
                        igp.OutEffect = (EffectSequence)this.GetAsset( dip.GetOutEffectIdRef(), ObjectType.IGEffectSequence);
                    }

                    if (dip.IsPageVersionNumberFlg()) {
                        igp.PageVersionNumber = dip.GetPageVersionNumber();
                    }

                    if (dip.IsPalletIdRefFlg()) {
                        igp.PaletteRef = (IGPGPalette)this.GetAsset( dip.GetPalletIdRef(), ObjectType.IGPGPalette);
                    }

                    if (dip.IsPageIdFlg()) {
                        igp.PageID = dip.GetPageId();
                    }

                    foreach (long bogId in dip.GetBOGIdList()) {
                        // Button overlap groups are loaded in the order their ids were stored, so
                        // the page's group order survives a save and load.
                        igp.AddBOG((ButtonOverlapGroup)this.GetAsset( bogId, ObjectType.IGButtonOverlapGroup));
                    }

                    DbBackColorInfo dbi = dip.GetBackColorInfo();
                    if(dbi != null ) {
                        // The back color is set only when the record has one and the conversion
                        // succeeds. Otherwise the page keeps its default.
                        BackColorInfo bi = this.ConvertBackColorInfo(dbi);
                        if (bi != null) {
                            igp.BackColorInfo = bi;
                        }
                    }

                } else {
                    return null;
                }
            } 
            } catch { return null; }

            return igp;
        }

        protected AuthAppResult RemoveIgPage(object obj) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {
                IGPage igp = (IGPage)obj;
                result = access.RemoveAsset(igp.ID, igp.ObjectType);
                if (result.IsResultSuccess) {
                    // Only the page's own id is handed back here. The ids of its UO mask table and
                    // effects are not handled by this method.
                    this.ReturnUsedId(igp.ID);
                }
            } catch(System.Exception e) {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }
            return result;
        }
      
        /// <summary>
        /// Creates a PG page with the given id and placeholder name. Any exception is swallowed and
        /// null is returned.
        /// </summary>
        protected object NewPgPage(CodingType codingType, bool isVirtual, string filePath, long id) {
            object pgp = null;
            
            try {
                pgp = new PGPage(id, "Page#?");
            } catch {
            }

            return pgp;
        }

        /// <summary>
        /// Setter method.<br>
        /// </summary>
        /// <param name="obj">Object</param>
        protected AuthAppResult SetPgPage(object obj) {

            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error);

            PGPage pgp = (PGPage)obj;

            DbPgPage dbpp = new DbPgPage();

            // one level super.
            result = this.SetAssetSubordinate(obj, dbpp);
            // Returns the common-field failure before the start and end times are copied or saved.
            if (!result.IsResultSuccess) return result;

            // A PG page stores only its start and end time beyond the common asset fields.
            dbpp.SetStartTime(pgp.StartTime);
            dbpp.SetEndTime(pgp.EndTime);

            // This methods is saved at the DB.
            result = access.SetPgPage(dbpp);
            if (result.IsResultSuccess) {
                this.SetUpdateFlag(pgp.ID, ObjectType.PGPage, true);
            }
            return result;
        }
        

        /// <summary>
        /// Returns null unless the record is a DbPgPage with an id. Start and end times are copied
        /// only when their flags are set.
        /// </summary>
        protected object GetPgPage(object dbObj) {

            PGPage pgp = null;

            try {
            if (dbObj is DbPgPage) {
                
                DbPgPage dbp= (DbPgPage)dbObj;
                if (dbp.IsIdFlg()) {
                    pgp = new PGPage(dbp.GetId(), dbp.GetName());
                    
                    this.GetAssetSubordinate(pgp, dbp);

                    if (dbp.IsStartTimeFlg()) pgp.StartTime = dbp.GetStartTime();
                    if (dbp.IsEndTimeFlg()) pgp.EndTime = dbp.GetEndTime();

                } else {
                    return null;
                }
            } 
            } catch { return null; }

            return pgp;
        }


        protected AuthAppResult RemovePgPage(object obj) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {
                PGPage pgp = (PGPage)obj;
                result = access.RemoveAsset(pgp.ID, pgp.ObjectType);
                if (result.IsResultSuccess) {
                    // The id goes back for reuse only after a successful removal. Exceptions are
                    // converted into the result code.
                    this.ReturnUsedId(pgp.ID);
                }
            } catch(System.Exception e) {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }
            return result;
        }


        /// <summary>
        /// Creates the child PG page first through NewAsset. Only if that succeeds is the display
        /// set built, with EpochStart and that page, and the page linked back through
        /// ParentObjectID. A failed page creation or any exception returns null.
        /// </summary>
        protected object NewPgDisplaySet(CodingType codingType, bool isVirtual, string filePath, long id) {
            PGDisplaySet pgds = null;
            try {
                object page = null;
                if (this.NewAsset(ObjectType.PGPage, default(CodingType), true, null, null, ref page).IsResultSuccess) {
                    pgds = new PGDisplaySet(id, "DisplaySet#?", EpochFlag.EpochStart, (PGPage)page);
                    pgds.Page.ParentObjectID = id;               
                }
            } catch {}

            return pgds;
        }
        
        /// <summary>
        /// Setter method.<br>
        /// </summary>
        /// <param name="obj">Object</param>
        protected AuthAppResult SetPgDisplaySet(object obj) {

            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error);

            PGDisplaySet pgds = (PGDisplaySet)obj;

            DbPgDisplaySet dbpds = new DbPgDisplaySet();
             
            // one level super.
            result = this.SetAssetSubordinate(obj, dbpds);
            // Stops before any display-set field is written when the common fields fail.
            if (!result.IsResultSuccess) return result;
           
            // Only a new displaySet exists.  
            dbpds.SetPaletteUpdateFlag((byte)pgds.PaletteUpdateFlag);

            // Only PaletteUpdateFlag is DisplaySetRef
            if (pgds.PaletteRef != null) {
                // The palette reference is stored as an id and only when present. GetPgDisplaySet
                // treats it as optional.
                dbpds.SetPalletIdRef(pgds.PaletteRef.ID);
            }

            // Only a new displaySet exists.  
            dbpds.SetEpochFlag((byte)((IGPGDisplaySet)pgds).EpochFlag);
            
            // Only a new displaySet exists.  
            dbpds.SetPageIdRef(pgds.Page.ID);
            
            // The back color is stored only when set and converted to a non-null record.
            if (pgds.BackColorInfo != null) {
                DbBackColorInfo dbi = ConvertBackColorInfo(pgds.BackColorInfo);
                if(dbi != null) {
                    dbpds.SetBackColorInfo(dbi);
                }
            }
            
            // Parent and child relation is stored at the DB.
            if (pgds.HasValidCompositions) {
                // The case of a new display set. Use the tree structure in the memory.
                foreach (CompositionObject co in pgds.CompositionObject) {
                    // Composition object ids are written in the in-memory order of the display
                    // set's list.
                    dbpds.AddCompositionObjectId(co.ID);
                }
            } else {
                // During editing of the existing DS.
                ArrayList idList = null;
                // Reads the current child composition ids of this display set. The list is stored
                // only when GetChildIDList reports success; otherwise the record's composition
                // list is left as created.
                if ( this.GetChildIDList(
                        pgds.ID, 
                        ObjectType.PGDisplaySet, 
                        ObjectType.IGPGCompositionObject,
                        out idList)) {
                    dbpds.SetCompositionObjectIdList(idList);
                }
            }

            // This methods is saved at the DB.
            result = access.SetPgDisplaySet(dbpds);
            if (result.IsResultSuccess) {
                // The update flag is set only after the display set record is saved.
                this.SetUpdateFlag(pgds.ID, ObjectType.PGDisplaySet, true);
            }
            return result;
        }

        /// <summary>
        /// The id, epoch flag and page reference must all be present, or null is returned. The page
        /// is loaded through GetAsset before the display set is constructed, because the
        /// constructor takes it.
        /// </summary>
        protected object GetPgDisplaySet(object dbObj) {
            PGDisplaySet pgds = null;
            try {
            if (dbObj is DbPgDisplaySet) {
                
                DbPgDisplaySet dbds= (DbPgDisplaySet)dbObj;

                if (dbds.IsIdFlg() &&
                    dbds.IsEpochFlagFlg() &&
                    dbds.IsPageIdRefFlg()
                ) {

                    pgds = new PGDisplaySet(
                        dbds.GetId(),
                        dbds.GetName(),
                        (EpochFlag)dbds.GetEpochFlag(),
                        (PGPage)this.GetAsset( dbds.GetPageIdRef(), ObjectType.PGPage)

                        );

                    this.GetAssetSubordinate(pgds, dbds);

                    if (dbds.IsPalletIdRefFlg()) {
                        // The palette reference and palette update flag are optional and are
                        // restored only when flagged. Composition objects are not loaded here.
                        pgds.PaletteRef = (IGPGPalette)this.GetAsset( dbds.GetPalletIdRef(), ObjectType.IGPGPalette);
                    }

                    if (dbds.IsPaletteUpdateFlagFlg()) {
                        pgds.PaletteUpdateFlag = (PaletteUpdateFlagType)dbds.GetPaletteUpdateFlag();
                    }

                    DbBackColorInfo dbi = dbds.GetBackColorInfo();
                    if(dbi != null ) {
                        BackColorInfo bi = this.ConvertBackColorInfo(dbi);
                        if (bi != null) {
                            pgds.BackColorInfo = bi;
                        }
                    }

                } else {
                    return null;
                }
            } 
            } catch { return null; }

            return pgds;
        }


        protected AuthAppResult RemovePgDisplaySet(object obj) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {
                PGDisplaySet pgds = (PGDisplaySet)obj;
                result = access.RemoveAsset(pgds.ID, pgds.ObjectType);
                if (result.IsResultSuccess) {
                    // The id goes back for reuse only after the database removal succeeds.
                    this.ReturnUsedId(pgds.ID);
                }
            } catch(System.Exception e) {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }
            return result;
        }



        /// <summary>
        /// Creates an empty IG display set with the given id, a placeholder name and EpochStart.
        /// Unlike NewPgDisplaySet, no child objects are created, and any exception yields null.
        /// </summary>
        protected object NewIgDisplaySet(CodingType codingType, bool isVirtual, string filePath, long id) {
            object igds = null;
            
            try {
                igds = new IGDisplaySet(id, "DisplaySet#?", EpochFlag.EpochStart);
            } catch {
            }
            return igds;
        }
        
        /// <summary>
        /// Setter method.<br>
        /// </summary>
        /// <param name="obj">Object</param>
        protected AuthAppResult SetIgDisplaySet(object obj) {

            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error);

            IGDisplaySet igds = (IGDisplaySet)obj;

            DbIgDisplaySet dbigds = new DbIgDisplaySet();

            // one level super.
            result = this.SetAssetSubordinate(obj, dbigds);
            // Stops before pages, timeouts or palettes are written when the common fields fail.
            if (!result.IsResultSuccess) return result;
           
            // Only Page new that belongs.
            foreach (IGPage page in igds.Pages) {
                    // Only page ids are stored, in list order. The pages themselves are saved
                    // through their own Set method, not here.
                    dbigds.AddPageIdList(page.ID);
            }

            // Timeouts, PTS and user timeout are taken from the ...DB properties, which
            // GetIgDisplaySet sets back from the same record fields.
            dbigds.SetCompositionTimeOutPts(igds.CompositionTimeoutPtsDB);
            dbigds.SetSelectionTimeOutPts(igds.SelectionTimeoutPtsDB);
            // The stream and user interface models are stored as bytes, and GetIgDisplaySet casts
            // them back to their enums.
            dbigds.SetStreamModel((byte)igds.StreamModel);
            dbigds.SetUserInterfaceModel((byte)igds.UserInterfaceModel);
            dbigds.SetUserTimeoutDuration(igds.UserTumeoutDurationDB);

            // Only new IGDisplaySet that belongs.
            dbigds.SetEpochFlag((byte)((IGPGDisplaySet)igds).EpochFlag);
            dbigds.SetPts(igds.PtsDB);
            foreach (IGPGPalette palette in igds.Palettes) {
                // Palettes are stored as ids in list order. GetIgDisplaySet reloads each one
                // through GetAsset in the same order.
                dbigds.AddPaletteIdList(palette.ID);
            }

            // This methods is saved at the DB.
            result = access.SetIgDisplaySet(dbigds);
            if (result.IsResultSuccess) {
                this.SetUpdateFlag(igds.ID, ObjectType.IGDisplaySet, true);
            }
            return result;
        }

        /// <summary>
        /// Chooses the display set reader by record type. Other types and exceptions give null.
        /// </summary>
        protected object GetDisplaySet(object dbObj) {
            object retObj = null;
            try {
                if (dbObj is DbIgDisplaySet) {
                    retObj = this.GetIgDisplaySet(dbObj);
                } else if (dbObj is DbPgDisplaySet) {
                    retObj = this.GetPgDisplaySet(dbObj);
                } 
            } catch {}
            return retObj;
        }

        /// <summary>
        /// Returns null unless the record is a DbIgDisplaySet with both an id and an epoch flag.
        /// Timeout, model and PTS fields are copied only when their flags are set.
        /// </summary>
        protected object GetIgDisplaySet(object dbObj) {

            IGDisplaySet igds = null;

            try {
            if (dbObj is DbIgDisplaySet) {
                
                DbIgDisplaySet dbigds = (DbIgDisplaySet)dbObj;

                if (dbigds.IsIdFlg() &&
                    dbigds.IsEpochFlagFlg()) {

                    igds = new IGDisplaySet(
                        dbigds.GetId(),
                        dbigds.GetName(),
                        (EpochFlag)dbigds.GetEpochFlag()
                        );

                    this.GetAssetSubordinate(igds, dbigds);

                    if (dbigds.IsCompositionTimeOutPtsFlg()) igds.CompositionTimeoutPtsDB = dbigds.GetCompositionTimeOutPts();                
                    if (dbigds.IsSelectionTimeOutPtsFlg()) igds.SelectionTimeoutPtsDB = dbigds.GetSelectionTimeOutPts();
                    if (dbigds.IsUserTimeoutDurationFlg()) igds.UserTumeoutDurationDB = dbigds.GetUserTimeoutDuration();
                    if (dbigds.IsUserInterfaceModelFlg()) igds.UserInterfaceModel = (UserInterfaceModelType)dbigds.GetUserInterfaceModel();
                    if (dbigds.IsStreamModelFlg()) igds.StreamModel = (StreamModelType)dbigds.GetStreamModel();
                    if (dbigds.IsPtsFlg()) igds.PtsDB = dbigds.GetPts();                

                    foreach(long palettId in dbigds.GetPaletteIdList()) {
                        // Palettes are loaded now through GetAsset, one per stored id. An
                        // exception in any lookup makes the whole result null.
                        igds.AddPalette((IGPGPalette)this.GetAsset(palettId, ObjectType.IGPGPalette));
                    }

                    // Pages are not loaded; only their number is recorded. For example, three
                    // stored page ids give SetPageCount(3).
                    igds.SetPageCount(dbigds.GetPageIdList().Count);

                } else {
                    return null;
                }
            } 
            } catch { return null; }

            return igds;
        }


        protected AuthAppResult RemoveIgDisplaySet(object obj) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {
                IGDisplaySet igds = (IGDisplaySet)obj;
                result = access.RemoveAsset(igds.ID, igds.ObjectType);
                if (result.IsResultSuccess) {
                    // Only the display set's own id is handed back, and only after the removal
                    // succeeds. Any exception is turned into the result code.
                    this.ReturnUsedId(igds.ID);
                }
            } catch(System.Exception e) {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }
            return result;
        }
    }
}
