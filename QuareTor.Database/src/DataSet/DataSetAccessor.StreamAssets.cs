/*
 * Gives typed read, write and remove access to the in-memory data set held in m_dataSet, covering
 * file paths, named objects, timecodes, ISRCs, closed captions, AVC descriptors, video and audio
 * assets and interactive graphics parts. Getters look a row up by primary key with Rows.Find and
 * return null when none exists; otherwise they build a new object and hand it to a matching
 * FillParamsOf method together with the row. Most setters first test the object's IsIdFlg or
 * IsHourFlg, then pass it to a ToDataSet or Core method, and return false when the test fails. The
 * video and audio entry points read EncodeType from a shared table and dispatch to the per-codec
 * getter or remover with the same ID. The last three methods walk link tables, whose rows carry a
 * ChildIdList of keys into the next table, to gather compositions, buttons and navigation command
 * lists for one IG or PG.
 */
using System;
using System.Collections;
using System.Data;

namespace QuareTor.Database.DataSet
{
	/// <summary>Class responsible for accessing the data set </summary>
	public partial class DataSetAccessor
	{
		#region IMPLEMENT
		
		/// <summary>Gets a file path from the files table by the file resource ID</summary>
		public string GetFilePathByID( long id)
		{
			// Starts as null and stays null when the row is missing or its FilePath is DBNull,
			// null or an empty string, so callers see null for all of these cases rather than an
			// empty path.
			string filePath = null;

			// Rows.Find searches by the table's primary key and gives null when no row has this
			// ID; it throws if the table has no primary key defined.
			DataRow dbRow = m_dataSet.FileResourcesTable.Rows.Find(id);
			if (dbRow != null && dbRow["FilePath"] != DBNull.Value 
					&& dbRow["FilePath"] != null 
					&& !dbRow["FilePath"].Equals(string.Empty))
			{
				// Reached only for a value that passed all three checks; the cast expects the
				// column to hold a string.
				filePath = (string)dbRow["FilePath"];
			}

			return filePath;
		}
		
		/// <summary>Collects the data objects with the given name, optionally filtered by object type</summary> 
		public bool GetObjectByName( string name, DbDataObjectType type, ArrayList foundObjects)
		{ 
			// SelectDataRows is called with the objects table, the Name column and the given name;
			// each row it returns is filtered one by one below.
			ArrayList foundDataRows = SelectDataRows( m_dataSet.DbObjectsTable, "Name", name);

			foreach( DataRow aRow in foundDataRows)
			{
				bool filter = true;
				// UNKNOWN works as a wildcard and lets every row through; any other type keeps a
				// row only when its DataObjectType byte equals the type's byte value. For example,
				// asking for UNKNOWN keeps every named row, while asking for a specific type keeps
				// only rows stored with that type.
				if(type != DbDataObjectType.UNKNOWN &&
					(Byte)aRow["DataObjectType"] != (Byte)type)
				{
					filter = false;
				}
				
				if(filter)
				{
					long objectID = (long)aRow["ID"];
					// Rows with an ID of zero or below are skipped. IDs for which
					// GetDbDataObjectByID gives null are skipped too, so foundObjects receives
					// only objects that were actually built.
					if(objectID > 0)
					{	
					    object dataObj = GetDbDataObjectByID(objectID);
						if(dataObj != null)
						{
					        // Results are appended to the caller's list, not replacing it, so
					        // earlier entries stay in place and nothing removes duplicates.
					        foundObjects.Add(dataObj);
						}
					}// END if object found
				}			    
			}// EDN foreach
			// True is returned whenever the loop finishes, even when nothing matched; callers must
			// look at foundObjects to learn whether anything was found.
			return true;	
		}
		
		/// <summary>Collects the data objects with the given name whose parent folder or parent object has the given ID</summary> 
		public bool GetObjectByName( string name, long parenteID, ArrayList foundObjects)
		{ 
			// Same name query as the type-filtered overload; here the filter is the parent ID
			// instead of the object type.
			ArrayList foundDataRows = SelectDataRows( m_dataSet.DbObjectsTable, "Name", name);

			foreach( DataRow aRow in foundDataRows)
			{
				// The try covers one row at a time, so a row whose parent column or ID fails the
				// cast to long is skipped and the loop moves on to the next row.
				try
				{
					// A match on either parent column is enough. ParentFolderID is tested first
					// and ParentObjectID only when the folder test fails. Null and DBNull are
					// checked before each cast, because casting DBNull to long throws. Example:
					// ParentFolderID DBNull, ParentObjectID 12 and parenteID 12 keeps the row.
					bool filter = false;
					// check parent folder
					if(aRow["ParentFolderID"] != null && 
						aRow["ParentFolderID"] != System.DBNull.Value &&
						(long)aRow["ParentFolderID"] == parenteID)
					{
						filter =  true;
					}
					else if(aRow["ParentObjectID"] != null && 
						aRow["ParentObjectID"] != System.DBNull.Value &&
						(long)aRow["ParentObjectID"] == parenteID)
					{
						filter =  true;
					}
				
					if(filter)
					{
						long objectID = (long)aRow["ID"];
						if(objectID > 0)
						{
							object dataObj = GetDbDataObjectByID(objectID);
							if(dataObj != null)
							{
								foundObjects.Add(dataObj);
							}
						}// END if object found
					}
				}
				catch
				{}
			}// EDN foreach
			// As in the other overload, true is returned whenever the method finishes; rows
			// skipped by the catch do not change the result.
			return true;	
		}
		
		/// <summary>
		/// Writes only when IsHourFlg returns true. Otherwise nothing is stored, timeCodeID is not
		/// passed on and false is returned. The ID goes to SetTimecodeCore by ref, so any value
		/// that method assigns reaches the caller.
		/// </summary>
		public bool SetTimecode( Timecode timecode, ref long timeCodeID)
		{
			bool setSucceeded = false;
			
			if(timecode.IsHourFlg())
			{
			    SetTimecodeCore(timecode, ref timeCodeID);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }

		/// <summary>Get the Timecode referenced by id.</summary>
		/// <param name="id">timeCodeID</param>
		public Timecode GetTimecodeByTimeCodeID( long id)
	    {
			// A missing ID gives null rather than an empty Timecode, so callers can tell the two
			// apart.
			DataRow timeCodeRow = m_dataSet.TimeCodesTable.Rows.Find(id);
			if( timeCodeRow == null) return null;
			
			Timecode retTimecode = new Timecode();
			FillParamsOfTimecode( retTimecode, timeCodeRow);
			return retTimecode;
	    }

		/// <summary>Remove the Timecode referenced by id.</summary>
		/// <param name="id">timeCodeID</param>
		public void RemoveTimecodeByTimeCodeID( long id)
		{
			DataRow timeCodeRow = m_dataSet.TimeCodesTable.Rows.Find(id);
			if( timeCodeRow != null)
			{
				// DataRow.Delete marks the row Deleted, or removes it at once if it was added and
				// never accepted; a marked row leaves the table when AcceptChanges runs. An
				// unknown ID is a silent no-op.
				timeCodeRow.Delete();
			}
			return;
		}

		
		
		/// <summary>
		/// Unlike SetTimecode there is no precondition, so the result is true whenever
		/// SetDbIsrcCore returns without throwing; false is never returned here.
		/// </summary>
		public bool SetDbIsrc( DbIsrc isrc, ref long isrcID)
		{
			bool setSucceeded = false;
			
			SetDbIsrcCore(isrc, ref isrcID);
			setSucceeded = true;
			
			return setSucceeded;
	    }

		/// <summary>Get the ISRC referenced by id.</summary>
		/// <param name="id">isrcID</param>
		public DbIsrc GetDbIsrcByIsrcID( long id)
	    {
			// Null when no ISRC row has this ID; otherwise a fresh DbIsrc is filled from the row.
			DataRow isrcRow = m_dataSet.IsrcsTable.Rows.Find(id);
			if( isrcRow == null) return null;
			
			DbIsrc retDbIsrc = new DbIsrc();
			FillParamsOfDbIsrc( retDbIsrc, isrcRow);
			return retDbIsrc;
	    }

		/// <summary>Remove the ISRC referenced by id.</summary>
		/// <param name="id">isrcID</param>
		public void RemoveDbIsrcByIsrcID( long id)
		{
			DataRow isrcRow = m_dataSet.IsrcsTable.Rows.Find(id);
			if( isrcRow != null)
			{
				// Same Delete rules as for timecodes: an unknown ID does nothing, and the row is
				// only marked until changes are accepted.
				isrcRow.Delete();
			}
			return;
		}

		//videos
		public DbVideo GetDbVideoByID( long id)
		{
			// The shared Videos row gives the encode type, and the same ID is then looked up in
			// the table for that codec. A missing row, or an encode type other than the three
			// listed, gives null.
			DataRow row = m_dataSet.VideosTable.Rows.Find(id);
			if( row != null)
			{
				switch((DbEncodeType)row["EncodeType"])
				{
					case DbEncodeType.Video_MPEG2:
						// The ID is passed through unchanged, so a codec row must share its key
						// with its Videos row for this lookup to find it.
						return GetDbMpeg2ByID( id);
					case DbEncodeType.Video_MPEG4AVC:
						return GetDbMpeg4AvcByID( id);
					case DbEncodeType.Video_VC1:
						return GetDbVC1ByID( id);
				}// end switch video encode
			}// end if row not null
			
			return null;
		}
			
		/// <summary>
		/// Dispatches by the object's runtime type, not by any stored encode type. An object that
		/// is none of the three classes, including null, returns false and nothing is written.
		/// </summary>
		public bool SetDbVideo( object dbVideoAsset)
		{
			bool setSucceeded = false;
				
			if( dbVideoAsset is DbMpeg2)
			{
				setSucceeded = SetDbMpeg2( (DbMpeg2)dbVideoAsset);
			}
			else if( dbVideoAsset is DbMpeg4Avc)
			{
				setSucceeded = SetDbMpeg4Avc( (DbMpeg4Avc)dbVideoAsset);
			}
			else if( dbVideoAsset is DbVC1)
			{
				setSucceeded = SetDbVC1( (DbVC1)dbVideoAsset);
			}
				
			return setSucceeded;
		}

		/// <summary>
		/// Uses the same EncodeType lookup as GetDbVideoByID. A missing Videos row or an unlisted
		/// encode type leaves the data set unchanged.
		/// </summary>
		public void RemoveDbVideoByID( long id)
		{
			DataRow row = m_dataSet.VideosTable.Rows.Find(id);
			if( row != null)
			{
				switch((DbEncodeType)row["EncodeType"])
				{
					case DbEncodeType.Video_MPEG2:
						RemoveDbMpeg2ByID( id);
						break;
					case DbEncodeType.Video_MPEG4AVC:
						RemoveDbMpeg4AvcByID( id);
						break;
					case DbEncodeType.Video_VC1:
						RemoveDbVC1ByID( id);
						break;
				}// end switch video encode
			}
			return;
		}

		// DbMpeg2s
		public bool SetDbMpeg2( DbMpeg2 dbMpeg2)
		{
			bool setSucceeded = false;
			
			// IsIdFlg gates the write; when it is false the object is not stored and false is
			// returned. The other codec setters below follow the same pattern.
			if(dbMpeg2.IsIdFlg())
			{
			    SetDbMpeg2ToDataSet(dbMpeg2);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }
		
		public DbMpeg2 GetDbMpeg2ByID( long id)
	    {
			// Looked up by the ID that GetDbVideoByID passes straight through from the Videos
			// table.
			DataRow dbMpeg2Row = m_dataSet.VideoMpeg2Table.Rows.Find(id);
			if( dbMpeg2Row == null) return null;
			
			DbMpeg2 retDbMpeg2 = new DbMpeg2();
			FillParamsOfDbMpeg2( retDbMpeg2, dbMpeg2Row);
			return retDbMpeg2;
	    }
		
		public void RemoveDbMpeg2ByID( long id)
		{
			// No row check here; what happens for an unknown ID is decided by
			// DeleteDbMpeg2FromDataSetByID.
			DeleteDbMpeg2FromDataSetByID(id);
			return;
		}
		
		// DbMpeg4Avcs
		public bool SetDbMpeg4Avc( DbMpeg4Avc dbMpeg4Avc)
		{
			bool setSucceeded = false;
			
			// Same IsIdFlg gate as SetDbMpeg2.
			if(dbMpeg4Avc.IsIdFlg())
			{
			    SetDbMpeg4AvcToDataSet(dbMpeg4Avc);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }
		
		public DbMpeg4Avc GetDbMpeg4AvcByID( long id)
	    {
			// Null when the AVC table has no row with this ID.
			DataRow dbMpeg4AvcRow = m_dataSet.VideoMpeg4AvcTable.Rows.Find(id);
			if( dbMpeg4AvcRow == null) return null;
			
			DbMpeg4Avc retDbMpeg4Avc = new DbMpeg4Avc();
			FillParamsOfDbMpeg4Avc( retDbMpeg4Avc, dbMpeg4AvcRow);
			return retDbMpeg4Avc;
	    }
		
		public void RemoveDbMpeg4AvcByID( long id)
	    {
			DeleteDbMpeg4AvcFromDataSetByID(id);
			return;
	    }
		
		// DbVC1s
		public bool SetDbVC1( DbVC1 dbVC1)
		{
			bool setSucceeded = false;
			
			// Same IsIdFlg gate as the other video setters.
			if(dbVC1.IsIdFlg())
			{
			    SetDbVC1ToDataSet(dbVC1);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }
		
		public DbVC1 GetDbVC1ByID( long id)
	    {
			// Null when the VC1 table has no row with this ID.
			DataRow dbVC1Row = m_dataSet.VideoVC1Table.Rows.Find(id);
			if( dbVC1Row == null) return null;
			
			DbVC1 retDbVC1 = new DbVC1();
			FillParamsOfDbVC1( retDbVC1, dbVC1Row);
			return retDbVC1;
	    }
		
		public void RemoveDbVC1ByID( long id)
	    {
			DeleteDbVC1FromDataSetByID(id);
			return;
	    }

		/// <summary>
		/// Like SetDbIsrc there is no check first, so true comes back whenever SetClosedCaptionCore
		/// returns; ccID is passed by ref and may be updated there.
		/// </summary>
		public bool SetClosedCaption(ClosedCaption closedCaption, ref long ccID)
		{
			bool setSucceeded = false;
			
			SetClosedCaptionCore(closedCaption, ref ccID);
			setSucceeded = true;
			
			return setSucceeded;
	    }

		/// <summary>Get the closed caption referenced by ccID.</summary>
		/// <param name="ccID">closed caption ID</param>
		public ClosedCaption GetClosedCaptionByCCID( long ccID)
	    {
			// Null when no closed caption row has this key.
			DataRow ClosedCaptionsTableRow = m_dataSet.ClosedCaptionsTable.Rows.Find(ccID);
			if( ClosedCaptionsTableRow == null) return null;
			
			ClosedCaption closedCaption = new ClosedCaption();
			FillParamsOfClosedCaption( closedCaption, ClosedCaptionsTableRow);
			return closedCaption;
	    }

		/// <summary>Remove the closed caption referenced by ccID.</summary>
		/// <param name="ccID">closed caption ID</param>
		public void RemoveClosedCaptionByCCID( long ccID)
		{
			DataRow ClosedCaptionsTableRow = m_dataSet.ClosedCaptionsTable.Rows.Find(ccID);
			if( ClosedCaptionsTableRow != null)
			{
				// Marks or removes the row as described for timecodes; an unknown ID is ignored.
				ClosedCaptionsTableRow.Delete();
			}
			return;
		}

		/// <summary>
		/// No check precedes the write, so the result is true whenever SetAvcVideoDescriptorCore
		/// returns; videoDescID is handed on by ref.
		/// </summary>
		public bool SetAvcVideoDescriptor(AvcVideoDescriptor avcVideoDesc, ref long videoDescID)
		{
			bool setSucceeded = false;
			
			SetAvcVideoDescriptorCore(avcVideoDesc, ref videoDescID);
			setSucceeded = true;
			
			return setSucceeded;
	    }

		/// <summary>Get the AVC video descriptor referenced by videoDescID.</summary>
		/// <param name="videoDescID">video descriptor ID</param>
		public AvcVideoDescriptor GetAvcVideoDescriptorByVideoDescID( long videoDescID)
	    {
			// Null when no descriptor row has this ID.
			DataRow AvcVideoDescriptorTableRow = m_dataSet.AvcVideoDescriptorTable.Rows.Find(videoDescID);
			if( AvcVideoDescriptorTableRow == null) return null;
			
			AvcVideoDescriptor avcVideoDesc = new AvcVideoDescriptor();
			FillParamsOfAvcVideoDescriptor( avcVideoDesc, AvcVideoDescriptorTableRow);
			return avcVideoDesc;
	    }

		/// <summary>Remove the AVC video descriptor referenced by videoDescID.</summary>
		/// <param name="videoDescID">video descriptor ID</param>
		public void RemoveAvcVideoDescriptorByVideoDescID( long videoDescID)
		{
			DataRow AvcVideoDescriptorTableRow = m_dataSet.AvcVideoDescriptorTable.Rows.Find(videoDescID);
			if( AvcVideoDescriptorTableRow != null)
			{
				AvcVideoDescriptorTableRow.Delete();
			}
			return;
		}

		/// <summary>
		/// Same unconditional pattern: true whenever SetAvcTimingAndHrdDescriptorCore returns, with
		/// the ID passed by ref.
		/// </summary>
		public bool SetAvcTimingAndHrdDescriptor(AvcTimingAndHrdDescriptor avcTimingAndHrdDesc, ref long timeAndHrdDescID)
		{
			bool setSucceeded = false;
			
			SetAvcTimingAndHrdDescriptorCore(avcTimingAndHrdDesc, ref timeAndHrdDescID);
			setSucceeded = true;
			
			return setSucceeded;
	    }

		/// <summary>Get the AVC timing and HRD descriptor referenced by timeAndHrdDescID.</summary>
		/// <param name="timeAndHrdDescID">timing and HRD descriptor ID</param>
		public AvcTimingAndHrdDescriptor GetAvcTimingAndHrdDescriptorByTimeAndHrdDescID(long timeAndHrdDescID)
	    {
			// Null when no timing and HRD descriptor row has this ID.
			DataRow AvcTimingAndHrdDescriptorTableRow = m_dataSet.AvcTimingAndHrdDescriptorTable.Rows.Find(timeAndHrdDescID);
			if( AvcTimingAndHrdDescriptorTableRow == null) return null;
			
			AvcTimingAndHrdDescriptor avcTimingAndHrdDesc = new AvcTimingAndHrdDescriptor();
			FillParamsOfAvcTimingAndHrdDescriptor( avcTimingAndHrdDesc, AvcTimingAndHrdDescriptorTableRow);
			return avcTimingAndHrdDesc;
	    }

		/// <summary>Remove the AVC timing and HRD descriptor referenced by timeAndHrdDescID.</summary>
		/// <param name="timeAndHrdDescID">timing and HRD descriptor ID</param>
		public void RemoveAvcTimingAndHrdDescriptorByTimeAndHrdDescID( long timeAndHrdDescID)
		{
			DataRow AvcTimingAndHrdDescriptorTableRow = m_dataSet.AvcTimingAndHrdDescriptorTable.Rows.Find(timeAndHrdDescID);
			if( AvcTimingAndHrdDescriptorTableRow != null)
			{
				AvcTimingAndHrdDescriptorTableRow.Delete();
			}
			return;
		}

		//audios
		public DbAudio GetDbAudioByID( long id)
		{
			// The shared Audios row supplies the encode type that picks the codec getter. A
			// missing row or an unlisted encode type gives null.
			DataRow row = m_dataSet.AudiosTable.Rows.Find(id);
			if( row != null)
			{
				switch((DbEncodeType)row["EncodeType"])
				{
					case DbEncodeType.Audio_Wave:
						return GetDbAudioWaveByID( id);
					case DbEncodeType.Audio_AC3:
						return GetDbAudioAc3ByID( id);
					case DbEncodeType.Audio_DTS:
						return GetDbAudioDtsByID( id);
					case DbEncodeType.Audio_DolbyLossless:
						return GetDbAudioDDLosslessByID( id);
					case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
					case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
						// One class serves both Dolby Digital Plus variants, so the encode type
						// read from the row is passed on. Example: a row with
						// Audio_DolbyDigitalPlus_Secondary calls GetDbAudioDDPlusByID(id,
						// Audio_DolbyDigitalPlus_Secondary). The DTS-HD case below works the same
						// way.
						return GetDbAudioDDPlusByID( id, (DbEncodeType)row["EncodeType"]);
					case DbEncodeType.Audio_DTSHD:
					case DbEncodeType.Audio_DTSHDLBR_Secondary:
						return GetDbAudioDtsHDByID( id, (DbEncodeType)row["EncodeType"]);
				}// end switch audio encode
			}// end if row not null
			
			return null;
		}
			
		public bool SetDbAudio( object dbAudioAsset)
		{
			bool setSucceeded = false;
				
			// Unlike SetDbVideo, the branch follows the encode type the object reports, and the
			// cast to the codec class follows that choice. Null, a non-DbAudio object or an
			// unlisted encode type returns false.
			if( dbAudioAsset is DbAudio)
			{
				// An object whose reported encode type does not fit its class makes the cast throw
				// InvalidCastException rather than return false.
				switch( ((DbAudio)dbAudioAsset).GetDbEncodeType())
				{
					case DbEncodeType.Audio_Wave:
						setSucceeded = SetDbAudioWave( (DbAudioWave)dbAudioAsset);
						break;
					case DbEncodeType.Audio_AC3:
						setSucceeded = SetDbAudioAc3( (DbAudioAc3)dbAudioAsset);
						break;
					case DbEncodeType.Audio_DolbyLossless:
						setSucceeded = SetDbAudioDDLossless( (DbAudioDDLossless)dbAudioAsset);
						break;
					case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
					case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
						setSucceeded = SetDbAudioDDPlus( (DbAudioDDPlus)dbAudioAsset);
						break;
					case DbEncodeType.Audio_DTS:
						setSucceeded = SetDbAudioDts( (DbAudioDts)dbAudioAsset);
						break;
					case DbEncodeType.Audio_DTSHD:
					case DbEncodeType.Audio_DTSHDLBR_Secondary:
						setSucceeded = SetDbAudioDtsHD( (DbAudioDtsHD)dbAudioAsset);
						break;
				}
			}
				
			return setSucceeded;
		}

		public void RemoveDbAudioByID( long id)
		{
			// Same EncodeType lookup as GetDbAudioByID. The two-variant encode types share one
			// remover each, and a missing row or unlisted type changes nothing.
			DataRow row = m_dataSet.AudiosTable.Rows.Find(id);
			if( row != null)
			{
				switch((DbEncodeType)row["EncodeType"])
				{
					case DbEncodeType.Audio_Wave:
						RemoveDbAudioWaveByID( id);
						break;
					case DbEncodeType.Audio_AC3:
						RemoveDbAudioAc3ByID( id);
						break;
					case DbEncodeType.Audio_DTS:
						RemoveDbAudioDtsByID( id);
						break;
					case DbEncodeType.Audio_DolbyLossless:
						RemoveDbAudioDDLosslessByID( id);
						break;
					case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
					case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
						RemoveDbAudioDDPlusByID( id);
						break;
					case DbEncodeType.Audio_DTSHD:
					case DbEncodeType.Audio_DTSHDLBR_Secondary:
						RemoveDbAudioDtsHDByID( id);
						break;
				}
			}
			return;
		}

		// DbAudioWaves
		public bool SetDbAudioWave( DbAudioWave dbAudioWave)
		{
			bool setSucceeded = false;
			
			// IsIdFlg gates the write, as for the video setters; every audio setter below follows
			// the same pattern.
			if(dbAudioWave.IsIdFlg())
			{
			    SetDbAudioWaveToDataSet(dbAudioWave);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }
		
		public DbAudioWave GetDbAudioWaveByID( long id)
	    {
			// Null when the wave table has no row with this ID.
			DataRow dbAudioWaveRow = m_dataSet.AudioWavesTable.Rows.Find(id);
			if( dbAudioWaveRow == null) return null;
			
			DbAudioWave retDbAudioWave = new DbAudioWave();
			FillParamsOfDbAudioWave( retDbAudioWave, dbAudioWaveRow);
			return retDbAudioWave;
	    }
		
		public void RemoveDbAudioWaveByID( long id)
		{
			DeleteDbAudioWaveFromDataSetByID(id);
			return;
		}

		// DbAudioAc3
		public bool SetDbAudioAc3( DbAudioAc3 dbAudioAc3)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true; otherwise false and no change.
			if(dbAudioAc3.IsIdFlg())
			{
			    SetDbAudioAc3ToDataSet(dbAudioAc3);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }

		public DbAudioAc3 GetDbAudioAc3ByID( long id)
	    {
			// Null when the AC3 table has no row with this ID.
			DataRow dbAudioAc3Row = m_dataSet.AudioAc3Table.Rows.Find(id);
			if( dbAudioAc3Row == null) return null;
			
			DbAudioAc3 retDbAudioAc3 = new DbAudioAc3();
			FillParamsOfDbAudioAc3( retDbAudioAc3, dbAudioAc3Row);
			return retDbAudioAc3;
	    }
		
		public void RemoveDbAudioAc3ByID( long id)
	    {
			DeleteDbAudioAc3FromDataSetByID(id);
			return;
	    }

		// DbAudioDDLossless
		public bool SetDbAudioDDLossless( DbAudioDDLossless dbAudioDDLossless)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(dbAudioDDLossless.IsIdFlg())
			{
			    SetDbAudioDDLosslessToDataSet(dbAudioDDLossless);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }

		public DbAudioDDLossless GetDbAudioDDLosslessByID( long id)
	    {
			DataRow dbAudioDDLosslessRow = m_dataSet.AudioAc3Table.Rows.Find(id);
			if( dbAudioDDLosslessRow == null) return null;
			
			DbAudioDDLossless retDbAudioDDLossless = new DbAudioDDLossless();
			FillParamsOfDbAudioDDLossless( retDbAudioDDLossless, dbAudioDDLosslessRow);
			return retDbAudioDDLossless;
	    }
		
		public void RemoveDbAudioDDLosslessByID( long id)
	    {
			DeleteDbAudioDDLosslessFromDataSetByID(id);
			return;
	    }

		// DbAudioDDPlus
		public bool SetDbAudioDDPlus( DbAudioDDPlus dbAudioDDPlus)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true, for either Dolby Digital Plus variant.
			if(dbAudioDDPlus.IsIdFlg())
			{
			    SetDbAudioDDPlusToDataSet(dbAudioDDPlus);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }

		public DbAudioDDPlus GetDbAudioDDPlusByID( long id, DbEncodeType dbEncodeType)
	    {
			DataRow dbAudioDDPlusRow = m_dataSet.AudioAc3Table.Rows.Find(id);
			if( dbAudioDDPlusRow == null) return null;
			
			// The variant is set through the constructor from the caller's encode type, because it
			// is not taken from this row.
			DbAudioDDPlus retDbAudioDDPlus = new DbAudioDDPlus( dbEncodeType);
			FillParamsOfDbAudioDDPlus( retDbAudioDDPlus, dbAudioDDPlusRow);
			
			return retDbAudioDDPlus;
	    }
		
		public void RemoveDbAudioDDPlusByID( long id)
	    {
			DeleteDbAudioDDPlusFromDataSetByID(id);
			return;
	    }

		// DbAudioDtsHD
		public bool SetDbAudioDtsHD( DbAudioDtsHD dbAudioDtsHD)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true, for either DTS-HD variant.
			if(dbAudioDtsHD.IsIdFlg())
			{
			    SetDbAudioDtsHDToDataSet(dbAudioDtsHD);
				setSucceeded = true;
			}
			
			return setSucceeded;
	    }

		public DbAudioDtsHD GetDbAudioDtsHDByID( long id, DbEncodeType dbEncodeType)
	    {
			DataRow dbAudioDtsHDRow = m_dataSet.AudioDtsHDTable.Rows.Find(id);
			if( dbAudioDtsHDRow == null) return null;
			
			// As with Dolby Digital Plus, the caller's encode type picks the variant at
			// construction.
			DbAudioDtsHD retDbAudioDtsHD = new DbAudioDtsHD( dbEncodeType);
			FillParamsOfDbAudioDtsHD( retDbAudioDtsHD, dbAudioDtsHDRow);
			return retDbAudioDtsHD;
	    }
		
		public void RemoveDbAudioDtsHDByID( long id)
	    {
			DeleteDbAudioDtsHDFromDataSetByID(id);
			return;
	    }

		// DbAudioDts
		public DbAudioDts GetDbAudioDtsByID( long id)
		{
			// Null when the DTS table has no row with this ID.
			DataRow dbAudioDtsRow = m_dataSet.AudioDtsTable.Rows.Find(id);
			if( dbAudioDtsRow == null) return null;
			
			DbAudioDts retDbAudioDts = new DbAudioDts();
			FillParamsOfDbAudioDts( retDbAudioDts, dbAudioDtsRow);
			return retDbAudioDts;
		}
		
		public bool SetDbAudioDts( DbAudioDts dbAudioDts)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(dbAudioDts.IsIdFlg())
			{
			    SetDbAudioDtsToDataSet(dbAudioDts);
				setSucceeded = true;
			}
			
			return setSucceeded;
		}
		
		public void RemoveDbAudioDtsByID( long id)
		{
			DeleteDbAudioDtsFromDataSetByID(id);
			return;
		}

		//igs
		public bool SetDbInteractiveGraphics( DbInteractiveGraphics dbIG)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true; otherwise false and no change.
			if(dbIG.IsIdFlg())
			{
				SetDbInteractiveGraphicsToDataSet( dbIG);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbInteractiveGraphics GetDbInteractiveGraphicsByID( long id)
		{
			// Null when the IG table has no row with this ID.
			DataRow igRow = m_dataSet.IGsTable.Rows.Find(id);
			if( igRow == null) return null;
			
			DbInteractiveGraphics retDbIG = new DbInteractiveGraphics();
			FillParamsOfDbInteractiveGraphics( retDbIG, igRow);
			return retDbIG;
		}
		
		public void RemoveDbInteractiveGraphicsByID( long id)
		{
			DeleteDbInteractiveGraphicsFromDataSetByID(id);
			return;
		}

		public ArrayList GetDbIGIdList()
		{
			ArrayList retIdList = new ArrayList();
			// DataTable.Select with no arguments returns the current rows, so rows already marked
			// Deleted are not listed.
			DataRow[] igRows = m_dataSet.IGsTable.Select();

			if( igRows != null)
			{
				foreach(DataRow row in igRows)
				{
					// Each ID is unboxed to long, so the ID column must hold long values; the list
					// holds one boxed long per row.
					retIdList.Add( (long)row["ID"]);
				}
			}
			return retIdList;
		}

		//igEpochs
		public bool SetDbIgEpoch( DbIgEpoch igEpoch)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(igEpoch.IsIdFlg())
			{
				SetDbIgEpochToDataSet( igEpoch);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbIgEpoch GetDbIgEpochByID( long id)
		{
			// Null when no epoch row has this ID.
			DataRow igEpochRow = m_dataSet.IGEpochsTable.Rows.Find(id);
			if( igEpochRow == null) return null;
			
			DbIgEpoch retDbIgEpoch = new DbIgEpoch();
			FillParamsOfDbIgEpoch( retDbIgEpoch, igEpochRow);
			return retDbIgEpoch;
		}
		
		public void RemoveDbIgEpochByID( long id)
		{
			DeleteDbIgEpochFromDataSetByID(id);
			return;
		}
			
		//igDisplaySets
		public bool SetDbIgDisplaySet( DbIgDisplaySet igDisplaySet)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(igDisplaySet.IsIdFlg())
			{
				SetDbIgDisplaySetToDataSet( igDisplaySet);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbIgDisplaySet GetDbIgDisplaySetByID( long id)
		{
			// Null when no display set row has this ID.
			DataRow igDisplaySetRow = m_dataSet.IGDisplaySetsTable.Rows.Find(id);
			if( igDisplaySetRow == null) return null;
			
			DbIgDisplaySet retDbIgDisplaySet = new DbIgDisplaySet();
			FillParamsOfDbIgDisplaySet( retDbIgDisplaySet, igDisplaySetRow);
			return retDbIgDisplaySet;
		}
		
		public void RemoveDbIgDisplaySetByID( long id)
		{
			DeleteDbIgDisplaySetFromDataSetByID(id);
			return;
		}
			
		//igPages
		public bool SetDbIgPage( DbIgPage igPage)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(igPage.IsIdFlg())
			{
				SetDbIgPageToDataSet( igPage);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbIgPage GetDbIgPageByID( long id)
		{
			// Null when no page row has this ID.
			DataRow igPageRow = m_dataSet.IGPagesTable.Rows.Find(id);
			if( igPageRow == null) return null;
			
			DbIgPage retDbIGPage = new DbIgPage();
			FillParamsOfIGPage( retDbIGPage, igPageRow);
			return retDbIGPage;
		}
		
		public DbIgPage GetDbIgPageByPageID( long dispaySetId, Byte pageId)
		{
			// The link row keyed by the display set ID holds a ChildIdList of page row IDs. Each
			// one is looked up in the page table, and the first page whose PageID byte equals
			// pageId is returned. Child IDs with no page row are skipped, and a missing link row
			// or no match gives null.
			DataRow igDispaySetRow = m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(dispaySetId);

			if( igDispaySetRow != null)
			{
				foreach( long pageChildID in (ArrayList)igDispaySetRow["ChildIdList"])
				{
					DataRow igPageRow = m_dataSet.IGPagesTable.Rows.Find(pageChildID);
					if(igPageRow != null && (Byte)igPageRow["PageID"] == pageId)
					{
						DbIgPage retDbIGPage = new DbIgPage();
						FillParamsOfIGPage( retDbIGPage, igPageRow);
						return retDbIGPage;
					}
				}
			}

			return null;
		}

		public DbIgPage GetDbIgPageByChildButtonID( long buttonID)
		{
			// Follows the ownership chain upward: the button's OwnerID gives its BOG row, and that
			// row's OwnerID gives the page row that is returned.
			DataRow igButtonRow = m_dataSet.IGButtonsTable.Rows.Find(buttonID);
			DataRow igBogRow = m_dataSet.IGBogsTable.Rows.Find(igButtonRow["OwnerID"]);
			DataRow igPageRow = m_dataSet.IGPagesTable.Rows.Find(igBogRow["OwnerID"]);

			if(igPageRow != null)
			{
				DbIgPage retDbIGPage = new DbIgPage();
				FillParamsOfIGPage( retDbIGPage, igPageRow);
				return retDbIGPage;
			}

			return null;
		}

		public void RemoveDbIgPageByID( long id)
		{
			DeleteDbIgPageFromDataSetByID(id);
			return;
		}
			
		//windows
		public bool SetDbWindow( DbWindow window)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(window.IsIdFlg())
			{
				SetDbWindowToDataSet( window);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbWindow GetDbWindowByID( long id)
		{
			// Null when the window table has no row with this ID.
			DataRow windowRow = m_dataSet.IGPGWindowsTable.Rows.Find(id);
			if( windowRow == null) return null;
			
			DbWindow retDbWindow = new DbWindow();
			FillParamsOfDbWindow( retDbWindow, windowRow);
			return retDbWindow;
		}
		
		public void RemoveDbWindowByID( long id)
		{
			DeleteDbWindowFromDataSetByID(id);
			return;
		}
					
		//igEffectSequences
		public bool SetDbEffectSequence( DbEffectSequence effectSequence)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(effectSequence.IsIdFlg())
			{
				SetDbEffectSequenceToDataSet( effectSequence);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbEffectSequence GetDbEffectSequenceByID( long id)
		{
			// Null when no effect sequence row has this ID.
			DataRow effectSeqRow = m_dataSet.IGEffectSequencesTable.Rows.Find(id);
			if( effectSeqRow == null) return null;
			
			DbEffectSequence retDbWindow = new DbEffectSequence();
			FillParamsOfDbEffectSequence( retDbWindow, effectSeqRow);
			return retDbWindow;
		}
		
		public void RemoveDbEffectSequenceByID( long id)
		{
			DeleteDbEffectSequenceFromDataSetByID(id);
			return;
		}
			
		//igEffects
		public bool SetDbEffect( DbEffect effect)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(effect.IsIdFlg())
			{
				SetDbEffectToDataSet( effect);
				setSucceeded = true;
			}
			return setSucceeded;
		}
		
		public DbEffect GetDbEffectByID( long id)
		{
			// Null when no effect row has this ID.
			DataRow effectRow = m_dataSet.IGEffectsTable.Rows.Find(id);
			if( effectRow == null) return null;
			
			DbEffect retDbEffect = new DbEffect();
			FillParamsOfDbEffect( retDbEffect, effectRow);
			return retDbEffect;
		}
		
		public void RemoveDbEffectByID( long id)
		{
			DeleteDbEffectFromDataSetByID(id);
			return;
		}
					
		//compositions
		public bool SetDbComposition( DbComposition composition)
		{
			bool setSucceeded = false;
			
			// Written only when IsIdFlg is true.
			if(composition.IsIdFlg())
			{
				SetDbCompositionToDataSet( composition);
				setSucceeded = true;
			}

			return setSucceeded;
		}

		public DbComposition GetDbCompositionByID( long id)
		{
			// Null when no composition row has this ID; the object walks below add that result to
			// their lists as it comes.
			DataRow compositionRow = m_dataSet.CompositionsTable.Rows.Find(id);
			if( compositionRow == null) return null;
			
			DbComposition retDbComposition = new DbComposition();
			FillParamsOfDbComposition( retDbComposition, compositionRow);
			return retDbComposition;
		}

		/// <summary>Gets all the compositions and buttons that a certain IG has</summary>
		/// <param name="id"></param>
		/// <param name="compositionList"></param>
		/// <param name="buttonList"></param>
		/// <returns>success</returns>
		public QuareTor.Common.Error.AuthAppResult GetDbIGObjectRefList(long id, ref ArrayList compositionList, ref ArrayList buttonList)
		{
			// The result starts as Error and becomes Success only if the whole walk below finishes.
			// Any exception, such as a missing link row or a failed cast, is swallowed and leaves
			// Error. The lists keep whatever was added before that point.
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error);
			try
			{
				// Walks down from the IG's epoch link row through display sets and pages, using
				// each link row's ChildIdList as keys into the next table. If there is no link row
				// for id, nothing is added and the result is still Success.
				DataRow igEpochRow = m_dataSet.IGEpochToIGTable.Rows.Find(id);
				if(igEpochRow != null)
				{
					foreach( long displaySetId in (ArrayList)igEpochRow["ChildIdList"])
					{
						DataRow displaySetRow = m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(displaySetId);
						foreach( long pageId in (ArrayList)displaySetRow["ChildIdList"])
						{
							DataRow pageRow = m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(pageId);
							foreach( long igPageId in (ArrayList)pageRow["ChildIdList"])
							{
								DataRow igPageRow = m_dataSet.IGPagesTable.Rows.Find(igPageId);
								// Each page carries an in-effect and an out-effect reference, and
								// both are followed the same way. For each page, compositions
								// reached through the in effect are added before those reached
								// through the out effect.
								long igPageEffctInId = (long)igPageRow["InEffectIDRef"];
								DataRow effectRow = m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(igPageEffctInId);

								foreach( long effectId in (ArrayList)effectRow["ChildIdList"])
								{
									DataRow effectSequenceRow = m_dataSet.CompositionToParentTable.Rows.Find(effectId);
									foreach( long compId in (ArrayList)effectSequenceRow["ChildIdList"])
									{
										// Whatever GetDbCompositionByID returns, null included, is
										// added as it is; a composition reached through several
										// effects appears once for each path.
										compositionList.Add( GetDbCompositionByID( compId));
									}
								}

								long igPageEffctOutId = (long)igPageRow["OutEffectIDRef"];
								effectRow = m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(igPageEffctOutId);
								foreach( long effectId in (ArrayList)effectRow["ChildIdList"])
								{
									DataRow effectSequenceRow = m_dataSet.CompositionToParentTable.Rows.Find(effectId);
									foreach( long compId in (ArrayList)effectSequenceRow["ChildIdList"])
									{
										compositionList.Add( GetDbCompositionByID( compId));
									}
								}

								// Buttons for the page are gathered after both effect walks,
								// through the BOG link row and each BOG's button link row;
								// GetDbButtonByID results are added unchecked.
								DataRow bogRow = m_dataSet.IGBogToIGPageTable.Rows.Find(igPageId);
								foreach( long bogId in (ArrayList)bogRow["ChildIdList"])
								{
									DataRow ButtonRow = m_dataSet.IGButtonToIGBogTable.Rows.Find(bogId);
									foreach( long buttonId in (ArrayList)ButtonRow["ChildIdList"])
									{
										buttonList.Add( GetDbButtonByID( buttonId));
									}
								}
							}	
						}
					}
				}

				result.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
			}

			catch
			{
			}

			return result;
		}

		/// <summary>Gets all the compositions that a certain PG has</summary>
		/// <param name="id"></param>
		/// <param name="compositionList"></param>
		/// <returns>success</returns>
		public QuareTor.Common.Error.AuthAppResult GetDbPGObjectRefList(long id, ref ArrayList compositionList)
		{
			// As with the IG walk, Success is set only if the full epoch, display set and composition
			// walk completes. Otherwise the code stays Error and compositionList may be partly
			// filled.
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error);
			try
			{
				// The PG chain is shorter than the IG one: epoch link row, then display set link
				// rows, then composition link rows. A missing epoch link row for id leaves the
				// list untouched and still yields Success.
				DataRow pgEpochRow = m_dataSet.PGEpochToPGTable.Rows.Find(id);
				if(pgEpochRow != null)
				{
					foreach( long displaySetId in (ArrayList)pgEpochRow["ChildIdList"])
					{
						DataRow displaySetRow = m_dataSet.PGDisplaySetToPGEpochTable.Rows.Find(displaySetId);
						foreach( long compositionLinkId in (ArrayList)displaySetRow["ChildIdList"])
						{
							DataRow compositionLinkRow = m_dataSet.CompositionToParentTable.Rows.Find(compositionLinkId);
							foreach( long compId in (ArrayList)compositionLinkRow["ChildIdList"])
							{
								// Compositions are appended in walk order, and a null from
								// GetDbCompositionByID is added as well.
								compositionList.Add( GetDbCompositionByID( compId));
							}
						}
					}
				}

				result.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
			}

			catch
			{
			}

			return result;
		}

		public QuareTor.Common.Error.AuthAppResult GetAllNaviCmdListByIGID(long id, ref ArrayList naviCmdList)
		{
			// Success is set only after a complete walk. Any exception leaves the code Error, with
			// naviCmdList holding the commands collected so far.
			QuareTor.Common.Error.AuthAppResult result = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error);
			try
			{
				// Follows the same epoch, display set, page, BOG and button link chain as the IG
				// reference walk, but skips the effects and reads only buttons. No link row for id
				// means Success with nothing added.
				DataRow igEpochRow = m_dataSet.IGEpochToIGTable.Rows.Find(id);
				if(igEpochRow != null)
				{
					foreach( long displaySetId in (ArrayList)igEpochRow["ChildIdList"])
					{
						DataRow displaySetRow = m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(displaySetId);
						foreach( long pageID in (ArrayList)displaySetRow["ChildIdList"])
						{
							DataRow pageRow = m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(pageID);
							foreach( long bogId in (ArrayList)pageRow["ChildIdList"])
							{
								DataRow bogRow = m_dataSet.IGBogToIGPageTable.Rows.Find(bogId);
								foreach( long buttonLinkId in (ArrayList)bogRow["ChildIdList"])
								{
									DataRow buttonLinkRow = m_dataSet.IGButtonToIGBogTable.Rows.Find(buttonLinkId);
									foreach( long buttonId in (ArrayList)buttonLinkRow["ChildIdList"])
									{
										DataRow buttonRow = m_dataSet.IGButtonsTable.Rows.Find(buttonId);
										// Each button's NaviCmdListIDRef is passed to
										// GetCmdListByID, and the returned value goes in as one
										// element, so naviCmdList gets one entry per button in
										// walk order rather than a flattened list of commands.
										naviCmdList.Add( GetCmdListByID((long)buttonRow["NaviCmdListIDRef"]));
									}
								}
							}
						}
					}
				}

				result.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
			}

			catch
			{
			}

			return result;
		}

		#endregion
	}// END class
}// END namespace
