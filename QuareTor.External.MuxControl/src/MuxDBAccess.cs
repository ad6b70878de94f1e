/*
 * Builds the XML writer objects that drive a disc-mux run, creates the output folder tree, and
 * keeps the project's update flags in step with what was produced. Each instance holds a project
 * manager and a MuxDBLib built from that same manager; the writer-building methods pull their data
 * from the library, while the flag methods read and write objects through the manager.
 * GetProjectDefinitionInfo fills the project definition by calling GetTSProcess, GetDBProcess and
 * GetFSProcess in that order, and GetDBProcess creates the DB folders as a side effect. After a
 * run, ClearUpdateFlags resets flags for the stages marked done, and the static
 * IsDiscPackageUpdate reports whether any disc-side object still carries an update flag.
 */
using System;
using System.Collections;
using System.IO;

using QuareTor.Objects;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Xml.MuxMaker;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BDCMF;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using QuareTor.Library.BD;
using QuareTor.Library.CPS;
using QuareTor.Resource;
using QuareTor.UI.Log;

using BD = QuareTor.Objects.BD;
using Directory = System.IO.Directory;
using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;


namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Summary description for MuxDBAccess.
	/// </summary>
	public class MuxDBAccess
	{
		//-----< constants >-----
		/// <summary>
		/// Version of XML files
		/// </summary>
		private const string XML_FILE_VERSION			= "0099";

		/// <summary>
		/// The folder name of xml output.
		/// </summary>
		private const string XML_OUTPUT_FOLDER			= "Xml";


		/// <summary>
		/// DB intermediate file folder name
		/// </summary>
		private const string DB_INTERMEDIATE_FOLDER		= "DBIntermediate";
		/// <summary>
		/// DB file output folder name
		/// </summary>
		private const string DB_OUTPUT_FOLDER			= "DB";

	
		/// <summary>
		/// TS intermediate file folder name
		/// </summary> 
		private const string TS_INTERMEDIATE_FOLDER		= "TSIntermediate";
		/// <summary>
		/// DB BDMV folder name
		/// </summary>
		private const string DB_BDMV_FOLDER				= "BDMV";


		/// <summary>
		/// Data folder name for EU BD folder.
		/// </summary>
		private const string DISC_FOLDER				= "Disc";
		/// <summary>
		/// Data folder name for EU BD Local Storage folder.
		/// </summary>
		private const string LOCAL_FOLDER				= "Local";
		/// <summary>
		/// Data folder name for EU BD Image folder.
		/// </summary>
		private const string IMAGE_FOLDER				= "image";
		/// <summary>
		/// Data folder name for RE BD Disc folder.
		/// </summary>
		private const string RE_DISC_FOLDER				= "TestData";

		/// <summary>
		/// Base folder name of AUXDATA
		/// </summary>
		private const string AUXDATA_FOLDER				= "AUXDATA";

		/// <summary>
		/// Base folder name of CERTIFICATE
		/// </summary>
		private const string CERTIFICATE_FOLDER			= "CERTIFICATE";

		/// <summary>
		/// Base folder name of BDJO
		/// </summary>
		private const string BDJO_FOLDER				= "BDJO";

		/// <summary>
		/// Base folder name of JAR
		/// </summary>
		private const string JAR_FOLDER					= "JAR";

		/// <summary>
		/// 0b0001
		/// Disc folder flag
		/// </summary>
		public const int DISC_OUTPUT_FLAG   = 1;

		/// <summary>
		/// 0b0010
		/// Local Storage folder flag
		/// </summary>
		public const int LOCAL_OUTPUT_FLAG  = 2;

		/// <summary>
		/// 0b0011
		/// Disc and Local Storage flag
		/// </summary>
		public const int BOTH_OUTPUT_FLAG   = 3;


		/// <summary>
		/// Upper bound on font count, checked in GetCLIPDescriptorInfo. That check counts the fonts
		/// whose IsVirtual is false, and only a count strictly above this value raises
		/// InvalidDataException. With 255 such fonts the method goes on; with 256 it throws before
		/// any clip data is added.
		/// </summary>
		private const int FONT_MAX_NUM =255;

		/// <summary>
		/// Copy permission indicator 'copying is permitted'.
		/// </summary>
		private const byte COPY_PERMISSION_INDICATOR_ON		= 3;

		/// <summary>
		/// 0b0000
		/// Copy permission indicator 'no restriction'.
		/// </summary>
		private const byte COPY_PERMISSION_INDICATOR_OFF	= 0;


		/// <summary>
		/// MUX folder name
		/// </summary>
		private const string MUX_FOLDER					= "MUX";


		
		//-----< private data >-----
		private ProjectMng		m_projectMgr;
		/// <summary>
		/// Built in the constructor from the same project manager as m_projectMgr and never
		/// replaced, so every delegating member and every GetMUXIF_ call below reads through this
		/// one instance. Values passed to SetCreateImageFileOfEachLayer and SetOutputDiscType are
		/// stored on it and stay set for later calls on this object.
		/// </summary>
		private MuxDBLib		m_muxDBLib;



		/// <summary>
		/// Gets a BDCMFLib.
		/// </summary>
		/// <value> A BDCMFLib that defines general information in the BDCMF Processing tab. </value>
		public BDCMFLib BDCMFLib
		{
			get
			{
				// Passes straight through to the library; no copy or caching happens here.
				return m_muxDBLib.BDCMFLib;
			}
		}


		/// <summary>
		/// Gets a BDCMFAsset.
		/// </summary>
		/// <value> A BDCMFAsset that defines general information in the BDCMF Processing tab. </value>
		public BDCMFAsset BDCMFAsset
		{
			get
			{
				// Passes straight through to the library in the same way as BDCMFLib.
				return m_muxDBLib.BDCMFAsset;
			}
		}


		//--------------------------------------------
		// Public methods
		//--------------------------------------------
		/// <summary>
		/// Constructor of MuxDBAccess class.
		/// </summary>
		/// <param name="projectManager">A project manager.</param>
		public MuxDBAccess(ProjectMng projectManager) 
		{
			m_projectMgr = projectManager;
			// The library receives the same manager, so both fields see one project state, and
			// changes made through one are visible through the other.
			m_muxDBLib = new MuxDBLib(projectManager);
		}


		/// <summary>
		/// Gets the MUX Output settings.
		/// </summary>
		/// <returns> A MUX Output settings. </returns>
		public MUXInfo GetMuxInfo()
		{
			// The manager's result is cast to MUXInfo. When it returns null, a default MUXInfo is
			// built, so callers never receive null from this method.
			MUXInfo muxInfo = (MUXInfo)m_projectMgr.GetMuxInfo();
			if (null == muxInfo)
			{
				muxInfo = new MUXInfo();
			}

			return muxInfo;
		}


		/// <summary>
		/// Sets the MUX Output settings.
		/// </summary>
		/// <param name="muxInfo"> A MUX Output settings. </param>
		public int SetMuxInfo(MUXInfo muxInfo)
		{
			// Only success or failure is reported. The AuthAppResult detail is discarded, and
			// callers get -1 on failure and 0 on success.
			AuthAppResult result = m_projectMgr.SetMuxInfo(muxInfo);
			if (!result.IsResultSuccess)
			{
				return -1;
			}

			return 0;
		}


		public void SetCreateImageFileOfEachLayer(bool val)
		{
			// Stored on the shared library object, so it applies to whatever library calls follow
			// on this instance.
			m_muxDBLib.CreateImageOfEachLayer = val;
		}


		public void SetOutputDiscType(MUXInfo.MuxDiscType type)
		{
			// Stored on the shared library object in the same way as the per-layer image setting.
			m_muxDBLib.OutputDiscType = type;
		}


		/// <summary>
		/// Gets the project definition information.
		/// </summary>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		/// <param name="updateInfo"> An update information using build.</param>
		/// <param name="fileList"> An output file list.</param>
		/// <param name="xmlList"> An Xml list.</param>
		/// <param name="muxFileInfo"> An MUX file information.</param>
		/// <returns> A project definition information. </returns>
		public ProjectDefinitionWriter GetProjectDefinitionInfo(MUXInfo muxInfo, MuxUpdateObjectInfo updateInfo, ArrayList fileList, out XmlList xmlList, ref MuxFileInfo muxFileInfo )
		{
			// Assembles the project definition in a fixed order: version and schema, then project
			// information, then the five XML file paths, then the TS, DB and FS process sections.
			// xmlList is an out parameter built here and also added to the writer, so the caller
			// holds the same list of paths that the writer records.
			ProjectDefinitionWriter writer = new ProjectDefinitionWriter();
	
			xmlList = new XmlList();

			ProjectDefinition proDef = new ProjectDefinition();
			proDef.SetVersion(XML_FILE_VERSION);
			proDef.SetSchemaLocation("ProjectDefinition.xsd");
			writer.AddProjectDefinition(proDef);

			// <Information>
			Information info = new Information();
			ProjectInfoAsset projectInfoAsset = (ProjectInfoAsset)m_projectMgr.GetProjectInfo();
			info.SetProjectName(projectInfoAsset.ProjectName);
			info.SetAuthor(projectInfoAsset.AuthorName);
			info.SetManufacturer(projectInfoAsset.ManufacturerName);

			LayoutLayerAsset layoutLayerAsset = (LayoutLayerAsset)m_projectMgr.GetLayoutLayer();
			// Only LayoutDiscType.BD_9 gives "BD9"; every other disc type on the layout layer is
			// written as "BD25/50".
			string  driveType = (layoutLayerAsset.DiscType==LayoutDiscType.BD_9) ?  "BD9" : "BD25/50";
			info.SetDriveType(driveType);

			writer.AddInformation(info);

			// <XmlList>
			string outputRootFolder = muxInfo.OutputRootFolder;
			// Appends a trailing backslash when it is missing, so "C:\Out" becomes "C:\Out\" and
			// the index table path becomes "C:\Out\IndexTable.xml". OutputRootFolder must be
			// non-empty, because its last character is read directly.
			if ( !outputRootFolder[outputRootFolder.Length-1].Equals(@"\"[0]) )
			{
				outputRootFolder = outputRootFolder + @"\";
			}
			
			xmlList.SetIndexTableFile(outputRootFolder + "IndexTable.xml" );
			xmlList.SetMovieObjectFile(outputRootFolder + "MovieObject.xml" );
			xmlList.SetMoviePlayListFile(outputRootFolder + "MoviePlayList.xml" );
			xmlList.SetClipDescriptorFile(outputRootFolder + "CLIPDescriptor.xml" );
			xmlList.SetFsDescriptorFile(outputRootFolder + "FSDescriptor.xml" );

			writer.AddXmlList(xmlList);

			// Process states info.
			muxFileInfo.NumOfTSProcessingFile = this.GetTSProcess(muxInfo, updateInfo, fileList, writer );
			// Runs after GetTSProcess has already added its section to the writer. GetDBProcess
			// can throw FileOrFolderCannotCreateException while creating folders, which leaves the
			// writer partly filled. The three counts are written into the caller's muxFileInfo
			// through the ref parameter.
			muxFileInfo.NumOfDBProcessFile = this.GetDBProcess(muxInfo, updateInfo, fileList, writer );
			muxFileInfo.NumOfFSImageFile = this.GetFSProcess(muxInfo, updateInfo, writer );


			return writer;
		}


		/// <summary>
		/// Creates DB folder.
		/// </summary>
		/// <param name="intermediateDir"> Path of the DBIntermediate folder. </param>
		/// <param name="outputDir"> Path of the DB folder. </param>
		private void CreateDBDirectory(string intermediateDir, string outputDir)
		{
			// Holds the path being worked on, so the error message names whichever folder failed:
			// the intermediate folder or the output folder. An IOException maps to the
			// "_IOException" message key and any other exception to the "_OtherException" key.
			// Both cases surface as FileOrFolderCannotCreateException.
			string createDir = null;
			try
			{
				//-----------
				// Creates DBIntermediate folder.
				//-----------
				createDir = intermediateDir;			
				// Creates the folder only when it is absent, so calling this again on existing
				// folders does nothing.
				if ( !Directory.Exists(createDir) ) 
				{
					Directory.CreateDirectory(createDir);
				}
				//-----------
				// Creates DB/BDMV folder.
				//-----------
				createDir = outputDir;			
				if ( !Directory.Exists(createDir) ) 
				{
					Directory.CreateDirectory(createDir);
				}
			}
			catch (System.IO.IOException)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_IOException"), createDir ) );
			}
			catch (Exception)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_OtherException"), createDir ) );
			}
		}


		/// <summary>
		/// Gets the index table information.
		/// </summary>
		/// <returns> An index table information.</returns>
		public IndexTableWriter GetIndexTableInfo( )
		{
			// Builds the index table writer from the library: the file header with its schema
			// location, then the indexes, then each Title in the order the library returns them.
			IndexTableWriter writer = new IndexTableWriter();
			
			try
			{
				IndexTableFile indexTableFile = m_muxDBLib.GetMUXIF_IndexTableFile() ;		
				indexTableFile.SetSchemaLocation("IndexTable.xsd");
				writer.AddIndexTableFile(m_muxDBLib.GetMUXIF_IndexTableFile());
				
				writer.AddIndexes(m_muxDBLib.GetMUXIF_Indexes() );
				
				ArrayList titles = m_muxDBLib.GetMUXIF_Title() ;
				foreach( QuareTor.Xml.MuxMaker.Title t in titles )
				{
					writer.AddTitle(t);
				}
			}
			catch(InvalidDataException)
			{
				// Rethrows the same exception unchanged, so an InvalidDataException from the
				// library reaches the caller with its original stack.
				throw;
			}

			return writer;
		}


		/// <summary>
		/// Gets the clip descriptor information.
		/// </summary>
		/// <param name="outputRootFolder"> A path of MUX output folder.</param>
		/// <returns> A clip descriptor information. </returns>
		public ClipDescriptorWriter GetCLIPDescriptorInfo( string outputRootFolder )
		{
			// Validates playlists and clips, checks the font limit, then adds every per-clip
			// section to the writer. Last, it creates the TS folders for each clip. Any failure
			// throws, and nothing is returned in that case.
			ClipDescriptorWriter writer = new ClipDescriptorWriter();
			
			try
			{
				//---------------------------------------------
				// Check folder paths of MPLS and CLPI.
				//---------------------------------------------
				AuthAppResult mvResult = MuxAnalyze.MuxMoviePlayListCheck(m_muxDBLib.PlayListList,m_muxDBLib.ClipList, m_projectMgr);
				// Runs the playlist/clip consistency check before anything is written. A
				// non-success code becomes an InvalidDataException carrying the message that
				// MuxAnalyze builds from the result.
				if(mvResult.Code != AuthAppResultCode.Success)
				{
					string message = MuxAnalyze.SetMuxAnalyzeErrorMessage(mvResult);
					throw new InvalidDataException(message);
				}

				ArrayList fontAll = m_projectMgr.GetFontAll();
				int numOfVirtual = 0;
				// Despite its name, numOfVirtual counts the fonts whose IsVirtual is false. Each
				// element is cast with "as", so the list is expected to hold FontAsset objects
				// only.
				for ( int k = 0 ; k<fontAll.Count ; k++)
				{
					FontAsset fontAsset = fontAll[k] as FontAsset;
					if( !fontAsset.IsVirtual )
					{
						numOfVirtual++;
					}
				}
				
				if( numOfVirtual > FONT_MAX_NUM )
				{
					throw new InvalidDataException( MessageResourceAccessor.GetMessage("NumberOfFontsIsMoreThanUpperBoundValue_255") );
				}

				// Drops the reference to the font list once the count is done; the list is not
				// used again in this method.
				fontAll = null;


				ClipDescriptorFile clipDescriptorFile = m_muxDBLib.GetMUXIF_ClipDescriptorFile() ;		
				clipDescriptorFile.SetSchemaLocation("CLIPDescriptor.xsd");
				writer.AddClipDescriptorFile(clipDescriptorFile);
				
				// The CLPI entries are added without a key. Every section after this one is keyed
				// by its clip_id.
				ArrayList clpiList = m_muxDBLib.GetMUXIF_Clpi() ;
				foreach( object o in clpiList )
				{
					MuxDBClpi muxDBClpi = (MuxDBClpi)o;
					writer.AddClpi(muxDBClpi.Clpi);
				}

				ArrayList clipInfoList = m_muxDBLib.GetMUXIF_ClipInfo() ;
				foreach( object o in clipInfoList )
				{
					MuxDBClipInfo muxDBClipInfo = (MuxDBClipInfo)o;
					// The clip_id is formatted with "00000", which pads it to five digits: clip 12
					// gives "00012". Every per-clip section below uses the same format, so their
					// keys line up for the same clip.
					string key = (muxDBClipInfo.clip_id ).ToString("00000");
					writer.AddClipInfo(muxDBClipInfo.ClipInfo, key );
				}

				ArrayList tsTypeInfoList = m_muxDBLib.GetMUXIF_TsTypeInfo() ;
				foreach( object o in tsTypeInfoList )
				{
					MuxDBTsTypeInfo muxDBTsTypeInfo = (MuxDBTsTypeInfo)o;
					string key = (muxDBTsTypeInfo.clip_id ).ToString("00000");

					writer.AddTsTypeInfoBlock(muxDBTsTypeInfo.TsTypeInfoBlock, key );
				}

				ArrayList ATCDeltaEntryList = m_muxDBLib.GetMUXIF_ATCDeltaEntry() ;
				foreach( object o in ATCDeltaEntryList )
				{
					MuxDBATCDeltaEntry muxDBATCDeltaEntry = (MuxDBATCDeltaEntry)o;
					string key = (muxDBATCDeltaEntry.clip_id).ToString("00000");

					writer.AddAtcDeltaEntries(muxDBATCDeltaEntry.AtcDeltaEntries, key );
				}

				ArrayList appTypeTextSTList = m_muxDBLib.GetMUXIF_AppTypeTextST() ;
				foreach( object o in appTypeTextSTList )
				{
					MuxDBAppTextST muxDBAppTextST = (MuxDBAppTextST)o;
					string key = (muxDBAppTextST.clip_id).ToString("00000");
					writer.AddApplicationTypeTextSt(muxDBAppTextST.ApplicationTypeTextSt, key );
				}


				// Each STC sequence is added under its clip key. GetEsDataTs is then called on the
				// same object; its return value is not kept.
				ArrayList StcSequenceList = m_muxDBLib.GetMUXIF_STCSequence() ;
				foreach( object o in StcSequenceList )
				{
					MuxDBSTCSequence muxDBStcSequence = (MuxDBSTCSequence)o;
					string key = (muxDBStcSequence.clip_id ).ToString("00000");

					// Header info of CLPI.
					writer.AddStcSequence(muxDBStcSequence.StcSequence, key );

					muxDBStcSequence.StcSequence.GetEsDataTs();		
				}

				ArrayList PrgSequenceList = m_muxDBLib.GetMUXIF_PrgSequence() ;
				foreach( object o in PrgSequenceList )
				{
					MuxDBPrgSequences muxDBPrgSequence = (MuxDBPrgSequences)o;
					string key = (muxDBPrgSequence.clip_id).ToString("00000");

					// Program sequenceInfo of CLPI.
					writer.AddProgramSequences(muxDBPrgSequence.ProgramSequences, key );
					
				}

				ArrayList StreamsInPsList = m_muxDBLib.GetMUXIF_StreamsInPs() ;
				foreach( object o in StreamsInPsList )
				{
					MuxDBStreamsInPs list = (MuxDBStreamsInPs)o;
					string key = (list.clip_id).ToString("00000");

					writer.AddStreamsInPs(list.StreamsInPs, key );
				}
			
				ArrayList CpiList = m_muxDBLib.GetMUXIF_CPI() ;
				foreach( object o in CpiList )
				{
					MuxDBCpi muxDBCpi = (MuxDBCpi)o;
					string key = (muxDBCpi.clip_id).ToString("00000");
					writer.AddCpi(muxDBCpi.Cpi, key );
					// The clip mark is added with the same key right after the CPI, so one mark
					// section is created per CPI entry.
					writer.AddClipMark(key);
				}


				ArrayList CLPIExtensionDataList = m_muxDBLib.GetMUXIF_CLPIExtensionData() ;
				foreach( object o in CLPIExtensionDataList )
				{
					MuxCLPIExtensionData muxCLPIExtensionData = (MuxCLPIExtensionData)o;
					string key = (muxCLPIExtensionData.clip_id ).ToString("00000");

					writer.AddExtensionData(muxCLPIExtensionData.extensionData, key );
				}


				ArrayList HDMVTSDescriptorList = m_muxDBLib.GetMUXIF_HDMVTSDescriptor() ;
				foreach( object o in HDMVTSDescriptorList )
				{
					MuxCLPIHDMVTSDescriptor muxCLPIHDMVTSDescriptor = (MuxCLPIHDMVTSDescriptor)o;
					string key = (muxCLPIHDMVTSDescriptor.clip_id ).ToString("00000");

					writer.AddHdmvTSDescriptor(muxCLPIHDMVTSDescriptor.hdmvTSDescriptor, key );
				}


				ArrayList TPExtraHeaderList = m_muxDBLib.GetMUXIF_TPExtraHeader() ;
				foreach( object o in TPExtraHeaderList )
				{
					MuxCLPITPExtraHeader muxCLPITPExtraHeader = (MuxCLPITPExtraHeader)o;
					string key = (muxCLPITPExtraHeader.clip_id ).ToString("00000");

					writer.AddTPExtraHeader(muxCLPITPExtraHeader.tpExtraHeader, key );
				}


				ArrayList CLPIMuxOptionList = m_muxDBLib.GetMUXIF_CLPIMuxOption() ;
				foreach( object o in CLPIMuxOptionList )
				{
					MuxCLPIMuxOption muxCLPIMuxOption = (MuxCLPIMuxOption)o;
					string key = (muxCLPIMuxOption.clip_id ).ToString("00000");

					writer.AddMuxOption(muxCLPIMuxOption.muxOption, key );
				}


				//m2ts default directory path		
				string DB_BDMVPath			= GetDBBDMVPath(outputRootFolder);

				// The DB\BDMV and TSIntermediate paths are derived from the same root that was
				// passed in. Both are empty when the root is empty, because the path helpers
				// return an empty root unchanged.
				string TS_IntermediatePath	= GetTSIntermediatePath(outputRootFolder);

				// Each M2TS directory entry is added and its folders are created before the next
				// entry. If creating a folder fails, the writer is left holding the entries
				// processed so far, and FileOrFolderCannotCreateException propagates.
				ArrayList M2tsDirList = m_muxDBLib.GetMUXIF_M2TsDir(DB_BDMVPath, TS_IntermediatePath, outputRootFolder);
				foreach( object o in M2tsDirList )
				{
					MuxDBM2TsDir muxM2tsDir = (MuxDBM2TsDir)o;
					string key = (muxM2tsDir.clip_id ).ToString("00000");

					writer.AddM2TsDirectoryList(muxM2tsDir.M2TsDirectoryList, key );

					this.CreateTSDirectory(muxM2tsDir.M2TsDirectoryList);
				}
			}
			catch(InvalidDataException)
			{
				// Only these three exception types are caught, and each is rethrown unchanged; any
				// other exception also propagates.
				throw;
			}
			catch(FileOrFolderCannotCreateException)
			{
				throw;
			}
			catch(System.IO.FileNotFoundException)
			{
				throw;
			}

			return writer;
		}


		/// <summary>
		/// Gets the clip ann file list.
		/// </summary>
		/// <returns> An array of ClipAnn file list. </returns>
		public SortedList GetClipList()
		{
			// Returns the library's SortedList itself, so changes made by the caller reach the
			// library.
			return m_muxDBLib.ClipList;
		}


		/// <summary>
		/// Creates TS default folders.
		/// </summary>
		/// <param name="dirList"> A M2ts directory list.</param>
		private void CreateTSDirectory( M2TsDirectoryList dirList )
		{
			// Starts as an empty string rather than null. The error message therefore shows an
			// empty path if GetTsIntermediatefileDir itself throws.
			string createDir = "";
			try
			{
				//-----------
				// Creates TSIntermediate/CLPI(numbered) folder.
				//-----------
				createDir = dirList.GetTsIntermediatefileDir();			
				// Creates the TS intermediate folder for this clip. The STREAM output folder
				// follows, and each one is created only when it is missing.
				if ( !Directory.Exists(createDir) ) 
				{
					Directory.CreateDirectory(createDir);
				}

				//-----------
				// Creates DB/BDMV/STREAM(numbered) folder.
				//-----------
				createDir = dirList.GetTsM2TsOutputDir();			
				if ( !Directory.Exists(createDir) ) 
				{
					Directory.CreateDirectory(createDir);
				}
			}
			catch (System.IO.IOException)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_IOException"), createDir ) );
			}
			catch (Exception)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_OtherException"), createDir ) );
			}	
		}


		/// <summary>
		/// Gets the movie object information.
		/// </summary>
		/// <returns> A movie object information. </returns>
		public MovieObjectFileWriter GetMovieObjectInfo( )
		{
			// Builds the movie object writer: the file header with its schema location, then each
			// MovieObject in the order the library returns them.
			MovieObjectFileWriter writer = new MovieObjectFileWriter();
			
			try
			{
				MovieObjectFile movieObjectFile = m_muxDBLib.GetMUXIF_MovieObjectFile() ;		
				movieObjectFile.SetSchemaLocation("MovieObject.xsd");
				writer.AddMovieObjectFile(movieObjectFile);
				
				ArrayList movieObjects = m_muxDBLib.GetMUXIF_MovieObject() ;
				foreach( QuareTor.Xml.MuxMaker.MovieObject m in movieObjects )
				{
					writer.AddMovieObject(m );
				}
			}
			catch(InvalidDataException)
			{
				throw;
			}

			return writer;
		}


		/// <summary>
		/// Gets the movie play list information.
		/// </summary>
		/// <returns> A movie play list information. </returns>
		public MoviePlaylistWriter GetMoviePlayListInfo( )
		{
			// Runs the same playlist/clip check as GetCLIPDescriptorInfo. It then adds the
			// playlist file, the MPLS entries, UO masks, play items, streams, sub paths, marks and
			// extension data, each keyed by the five-digit playlist id.
			MoviePlaylistWriter writer = new MoviePlaylistWriter();
			
			try
			{
				//---------------------------------------------
				// Check folder paths of MPLS and CLPI.
				//---------------------------------------------
				AuthAppResult mvResult = MuxAnalyze.MuxMoviePlayListCheck(m_muxDBLib.PlayListList,m_muxDBLib.ClipList, m_projectMgr);
				if(mvResult.Code != AuthAppResultCode.Success)
				{
					string message = MuxAnalyze.SetMuxAnalyzeErrorMessage(mvResult);
					throw new InvalidDataException(message);
				}


				MoviePlaylistFile moviePlaylistFile = m_muxDBLib.GetMUXIF_MoviePlaylistFile() ;
				// Returns null rather than a writer when the library has no playlist file, so
				// callers must handle a null result.
				if( null == moviePlaylistFile ) return null;

				moviePlaylistFile.SetSchemaLocation("MoviePlayList.xsd");
				writer.AddMoviePlayListFile(moviePlaylistFile);
				
				ArrayList mpls = m_muxDBLib.GetMUXIF_Mpls() ;
				// A null MPLS list returns a writer holding only the file header; the later
				// sections are skipped.
				if(null == mpls ) return writer;
				foreach( object o in mpls )
				{
					MuxDBMpls muxMpls = (MuxDBMpls)o;
					writer.AddMpls(muxMpls.mpls );
				}


				ArrayList appUoMaskList = m_muxDBLib.GetMUXIF_AppUoMask() ;
				foreach( object o in appUoMaskList )
				{
					MuxDBUoMask muxAppUoMask = (MuxDBUoMask)o;
					string key = (muxAppUoMask.playList_id).ToString("00000");

					writer.AddAppInfoUoMaskTable(muxAppUoMask.uoMask, key );
				}

				ArrayList playItemList = m_muxDBLib.GetMUXIF_PlayItem() ;
				foreach( object o in playItemList )
				{
					MuxDBPlayItem muxDBPlayItem = (MuxDBPlayItem)o;

					// "{0:D5}" gives the same five-digit text as ToString("00000") for these ids,
					// so playlist 7 is keyed "00007" in every section.
					string key = String.Format( "{0:D5}", muxDBPlayItem.playList_id );

					// A false return from AddPlayItem means the writer rejected the item. The
					// method then stops with an InvalidDataException instead of writing an
					// incomplete playlist.
					if( !writer.AddPlayItem(muxDBPlayItem.playItem, key ) )
					{
						throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidPlayItemData"));
					}
				}

				ArrayList playItemUoList = m_muxDBLib.GetMUXIF_PlayItemUoMask() ;
				foreach( object o in playItemUoList )
				{
					MuxDBUoMask uoMask = (MuxDBUoMask)o;
					// Play item masks are keyed by both the playlist id and the play item id,
					// unlike the playlist-level masks above, which use the playlist key only.
					writer.AddPlayItemUoMaskTable(uoMask.uoMask, uoMask.playList_id.ToString("00000"), uoMask.playItem_id);
				}


				//--------------------------------------------------
				// VideoStream/AduioStream/PGStream/IGStream
				//--------------------------------------------------
				ArrayList itemStreamList = m_muxDBLib.GetMUXIF_ItemStream() ;
				// The stream kind is tested in the order video, audio, PG/TextST, IG, so an entry
				// flagged as several kinds goes to the first match. An entry with none of these
				// flags is skipped without error. Video and audio split on IsSecondary, while PG
				// splits on IsForPiP.
				foreach( object o in itemStreamList )
				{
					MuxDBItemStream muxDBItemStream = (MuxDBItemStream)o;

					string playListId	= String.Format( "{0:D5}", muxDBItemStream.playList_id );
					int itemId			= muxDBItemStream.playItem_id;

					// Main Path Stream
					if( muxDBItemStream.IsVideo )
					{
						// VIDEO
						if( !muxDBItemStream.IsSecondary )
						{
							// Main
							writer.AddVideoStream((VideoStream)muxDBItemStream.stream, playListId, itemId);
						}
						else
						{
							// sub
							writer.AddSecondaryVideoStream((SecondaryVideoStream)muxDBItemStream.stream, playListId, itemId);
						}

					}				
					else if( muxDBItemStream.IsAudio)
					{
						// AUDIO
						if( !muxDBItemStream.IsSecondary )
						{
							// Main
							writer.AddAudioStream((AudioStream)muxDBItemStream.stream, playListId, itemId);
						}
						else
						{
							// sub
							writer.AddSecondaryAudioStream((SecondaryAudioStream)muxDBItemStream.stream, playListId, itemId);
						}
					}				
					else if( muxDBItemStream.IsPG_TextST )
					{
						// PG
						if( !muxDBItemStream.IsForPiP)
						{
							// Main
							writer.AddPgTextStStream((PgTextStStream)muxDBItemStream.stream, playListId, itemId);
						}
						else
						{
							// sub
							writer.AddPiPPgTextStStream((PgTextStStream)muxDBItemStream.stream, playListId, itemId);
						}
					}
					else if( muxDBItemStream.IsIG )
					{
						// IG
						writer.AddIgStream((IgStream)muxDBItemStream.stream, playListId, itemId);
					}
				}

				// Sub paths are keyed by the five-digit playlist id only.
				ArrayList subPathList = m_muxDBLib.GetMUXIF_SubPath() ;
				foreach( object o in subPathList )
				{
					MuxDBSubPath muxDBSubPath = (MuxDBSubPath)o;
					writer.AddSubPath(muxDBSubPath.subPath , muxDBSubPath.playList_id.ToString("00000"));
				}

				// Playlist marks are keyed by the five-digit playlist id, the same way as sub
				// paths.
				ArrayList markList = m_muxDBLib.GetMUXIF_PLMark() ;
				foreach( object o in markList )
				{
					MuxDBPLMark muxDBMark = (MuxDBPLMark)o;
					writer.AddPlMark(muxDBMark.plMark, muxDBMark.playList_id.ToString("00000"));
				}

				// Extension data is keyed by playlist id. This is a separate writer from the
				// per-clip extension data in GetCLIPDescriptorInfo.
				ArrayList extensionDataList = m_muxDBLib.GetMUXIF_PlayListExtensionData() ;
				foreach( object o in extensionDataList )
				{
					MuxPlayListExtensionData muxExtensionData = (MuxPlayListExtensionData)o;
					writer.AddExtensionData(muxExtensionData.extensionData, muxExtensionData.playList_id.ToString("00000"));
				}
			}
			catch(InvalidDataException)
			{
				throw;
			}

			return writer;
		}


		/// <summary>
		/// Gets the FSDescriptor information.
		/// </summary>
		/// <param name="FSOutputFolder"> A FSDescriptor output folder.</param>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		/// <param name="numOfFSImageFile"> A number of Image file.</param>
		/// <param name="fsFiles"> A file name of Image file.</param>
		/// <returns> A FSDescriptor information. </returns>
		public FSDescriptorWriter GetFSDescriptorInfo( string FSOutputFolder, MUXInfo muxInfo, out int numOfFSImageFile, ref FsOutputFilename fsFiles )
		{
			// Assembles the FS descriptor: header, creator, volume, directories, units, seamless
			// connection, layer data, output file names and copy-protection info. It also reports
			// the image count and hands the output file names back through fsFiles.
			FSDescriptorWriter writer = new FSDescriptorWriter();

			try
			{
				FsDescriptor descripter = m_muxDBLib.GetMUXIF_FsDescriptor() ;
				descripter.SetSchemaLocation("FSDescriptor.xsd");
				writer.AddFsDescriptor(descripter);


				ForBDCMFCreator bdcmfcreator = m_muxDBLib.GetMUXIF_FsBDCMFCreator();
				writer.AddForBDCMFCreator(bdcmfcreator);

				Volume volume = m_muxDBLib.GetMUXIF_FsVolume();
				writer.AddVolume(volume);

				// The library receives the "DB" folder name, the FS output folder and the root
				// folder to build the logical and physical directory lists.
				MuxDBFsDir muxDBFsDir = m_muxDBLib.GetMUXIF_FsDir(DB_OUTPUT_FOLDER, FSOutputFolder, muxInfo.OutputRootFolder);

				// MakeDirectory
				if ( !muxInfo.DisableFSProcessing )
				{
					// The FS output folder is created only when FS processing is enabled. The
					// descriptor content below is still built either way.
					this.CreateFSDirectory(FSOutputFolder);
				}


				// The logical directory list is written only when the library marks it valid. Each
				// element is cast to the MuxMaker Directory type.
				if (muxDBFsDir.IsValidLogicalDir)
				{
					for ( int i=0;i< muxDBFsDir.logicalDir.Count ; i++)
					{	
						writer.AddDirectory((QuareTor.Xml.MuxMaker.Directory)muxDBFsDir.logicalDir[i]);
					}
				}
				
				if (muxDBFsDir.IsValidPhysicalDir)
				{					
					for ( int  j=0 ; j<muxDBFsDir.physicalDir.Count ; j ++)
					{
						MuxDBPhysicalDir dir = (MuxDBPhysicalDir)muxDBFsDir.physicalDir[j];
						
						// The isSequenceUint flag decides, per physical directory, whether its
						// whole list is read as SequenceUnit or as InterleavedUnit objects; a
						// single directory never mixes the two.
						if (dir.isSequenceUint)
						{
							for (int i=0 ; i<dir.list.Count ; i++)
							{
								SequenceUnit unit = (SequenceUnit)dir.list[i];
								writer.AddSequenceUnit(unit);	
							}
						}
						else
						{
							for (int i=0 ; i<dir.list.Count ; i++)
							{
								InterleavedUnit unit = (InterleavedUnit)dir.list[i];
								writer.AddInterleavedUnit(unit);	
							}
						}
					}
				}

				// The seamless connection unit is optional; a null result adds nothing.
				SeamlessConnectionUnit seamless = m_muxDBLib.GetMUXIF_FsSeamless();
				if(null!=seamless)
				{
					writer.AddSeamlessConnectionUnit(seamless);	
				}

				MuxDBFsLayer layerBreak= m_muxDBLib.GetMUXIF_FsLayer();
				//Update LayerBreakUnit	(Layer End)
				if (layerBreak.IsValidLayerBreak)
				{
					LayerBreak unit = layerBreak.LayerBreak;
					writer.AddLayerBreak(unit);	
				}

				LayerInfo layerInfo = m_muxDBLib.GetMUXIF_FsLayerInfo();
				// The layer info is added only when its max-size flag is set.
				if(layerInfo.IsLayerMaxSizeFlg())
				{
					writer.AddLayerInfo(layerInfo);
				}

				FsOutputFilename fsoutputfile = m_muxDBLib.GetMUXIF_FsOutputFile( muxInfo.DiskImageFolder );
				writer.AddFsOutputFilename(fsoutputfile);
				// The caller's ref variable receives the same file-name object that was added to
				// the writer.
				fsFiles = fsoutputfile;

				// Copy-protection info is skipped only when test output is enabled and the
				// selected disc type is BDRE. This is the same condition under which GetTSProcess
				// turns the copy permission indicator off.
				if( !m_projectMgr.IsEnableTestOutput || muxInfo.SelectedOutputDiscType != MUXInfo.MuxDiscType.BDRE)
				{
					CpInfo cpInfo = m_muxDBLib.GetMUXIF_FsCPInfo();
					if(null!=cpInfo)
					{
						writer.AddCpInfo(cpInfo);
					}
				}
				
				// An empty first-layer image name means a single image file. Any other value
				// counts as two files, one per layer.
				if ( fsoutputfile.GetImage1() == "")
				{
					numOfFSImageFile = 1;
				}
				else
				{
				    numOfFSImageFile = 2;
				}
			}
			catch
			{
				// The bare catch rethrows every exception unchanged. When that happens,
				// numOfFSImageFile is never assigned and no writer is returned.
				throw;
			}

			return writer;
		}


		/// <summary>
		/// Creates FS default folders.
		/// </summary>
		/// <param name="fsOutputDir"> Path of the DB folder. </param>
		private void CreateFSDirectory(  string fsOutputDir )
		{
			// Creates only the single FS output folder and uses the same error mapping as
			// CreateDBDirectory.
			string createDir = null;
			try
			{
				//-----------
				// Creates DB folder.
				//-----------
				createDir = fsOutputDir;			
				if ( !Directory.Exists(createDir) ) 
				{
					Directory.CreateDirectory(createDir);
				}
			}
			catch (System.IO.IOException)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_IOException"), createDir ) );
			}
			catch (Exception)
			{
				throw new FileOrFolderCannotCreateException( string.Format( MessageResourceAccessor.GetMessage("CouldNotCreateDirectory_OtherException"), createDir ) );
			}
		}


		/// <summary>
		/// Clears the update flags.
		/// </summary>
		/// <param name="bDisc"> True puts a disc folder, False puts a local storage folder.</param>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		public void ClearUpdateFlags( bool bDisc, MUXInfo muxInfo )
		{
			// Without a layout file entry list there is nothing to match files against, so a
			// warning is logged and no flags are changed.
			LayoutFileEntryListAsset layoutFileEntryListAsset = m_projectMgr.GetLayoutFileEntryListAsset();
			if (null == layoutFileEntryListAsset)
			{
				LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearUpdateFlags" );
				return;
			}

			ArrayList alFileList = layoutFileEntryListAsset.LayoutFileEntryList;
			
			// Disc output and local storage output keep separate done-flags and entry filters.
			// Each branch clears only the objects tied to its own side.
			if (bDisc)
			{
				this.ClearDiscUpdateFlags( alFileList, muxInfo );
			}
			else
			{
				this.ClearLocalStorageUpdateFlags( alFileList, muxInfo );
			}
		}

		
		/// <summary>
		/// Clears flags in three stages, each gated by its done-flag: TS for clips and CPS units,
		/// DB for index, movie objects, playlists and clip info, and FS for layout assets, fonts,
		/// sounds, BDJO and JAR. The final block can then set the layout flags back to true.
		/// </summary>
		private void ClearDiscUpdateFlags( ArrayList fileList, MUXInfo muxInfo )
		{
			if (muxInfo.IsDoneTS)
			{
				// Clip stream flags are cleared only for completed BDMV-use files. Other entries
				// in CompletedFiles are ignored.
				ClipStreamLib clipLib = new ClipStreamLib( m_projectMgr );

				if (muxInfo.CompletedFiles.Count > 0)
				{
					
					AACSInfoAsset aacsInfo = m_projectMgr.GetAACSInfo();

					foreach (MUXInfo.OutputFileInfoStruct oFileInfo in muxInfo.CompletedFiles)
					{
						if (oFileInfo.FileUse == MUXInfo.FileUseType.BDMV)
						{
							// The clip id is taken from the file name without its extension.
							// "…\00012.m2ts" has Name "00012.m2ts" and Extension ".m2ts", so index
							// is 10 - 5 = 5, the name becomes "00012", and the id is 12. A
							// non-numeric name makes Convert.ToInt32 throw a FormatException.
							System.IO.FileInfo fileInfo = new System.IO.FileInfo( oFileInfo.FilePath);
                            
							string outfilename = fileInfo.Name;
							int index = fileInfo.Name.Length - fileInfo.Extension.Length;
							outfilename = outfilename.Substring(0, index );
							int fileId = Convert.ToInt32( outfilename );

							BD.ClipInfo clipInfo = (BD.ClipInfo)m_projectMgr.GetClipInfoByBDID(fileId);
							clipLib.SetClipInfo(clipInfo);
							clipLib.SetUpdateFlagOfAllAssociatedStream(false);

							// The CPS unit flag is cleared on the AACS object fetched before the
							// loop. A clip without a CPS unit is skipped for this step.
							CPSUnitInfoAsset cpsUnit = aacsInfo.GetCPSUnitInfoAssetFromClipBDID(clipInfo.BDID);
							if (null != cpsUnit)
								cpsUnit.UpdateFlag = false;
						}
					}
					// The AACS info is written back once, after all completed files are handled,
					// so every CPS flag change is stored together.
					m_projectMgr.SetAACSInfo(aacsInfo);
				}
			}

			if (muxInfo.IsDoneDB)
			{
				foreach ( LayoutFileEntry lFileEntry in fileList )
				{
					if ( lFileEntry.IsDisc)
					{
						string filename = System.IO.Path.GetFileName( lFileEntry.FileName );
						string fileExt = System.IO.Path.GetExtension( lFileEntry.FileName );
						string fileNoExt = System.IO.Path.GetFileNameWithoutExtension( lFileEntry.FileName );

						// string.Compare with ignoreCase true matches "INDEX.BDMV" as well. This
						// file clears the flags on all titles, the first playback and the top
						// menu.
						if ( string.Compare(filename, "index.bdmv", true) == 0 )
						{
							ArrayList alTitles = m_projectMgr.GetTitleAll();
							for ( int i=0 ; i < alTitles.Count; i++)
							{
								BD.Title title = (BD.Title)alTitles[i];
								m_projectMgr.SetUpdateFlag( title.ID, ObjectType.Title, false );
							}

							FirstPlayback first = (FirstPlayback)m_projectMgr.GetFirstPlayback();
							m_projectMgr.SetUpdateFlag( first.ID, ObjectType.FirstPlayback, false );
							TopMenu top = (TopMenu)m_projectMgr.GetTopMenu();
							m_projectMgr.SetUpdateFlag( top.ID, ObjectType.TopMenu, false );
						}
						else if ( string.Compare(filename, "MovieObject.bdmv", true) == 0 )
						{
							ArrayList alMovieObjects = m_projectMgr.GetMovieObjectAll();
							for ( int i=0 ; i < alMovieObjects.Count ; i++)
							{
								BD.MovieObject mo = (BD.MovieObject)alMovieObjects[i];
							
								m_projectMgr.SetUpdateFlag( mo.ID, ObjectType.MovieObject, false );
							}
						}
						else if ( string.Compare(fileExt, ".mpls", true) == 0 )
						{
							// The playlist number comes from the file name: "00003.mpls" gives 3.
							// An unknown number logs a warning and moves on to the next entry,
							// leaving that playlist's flags unchanged.
							int nPlayListNumber = Convert.ToInt32( fileNoExt );
							BD.PlayList playList = (BD.PlayList)m_projectMgr.GetPlayListByBDID( nPlayListNumber );
							if (null == playList)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearPlayListUpdateFlag", nPlayListNumber );
								continue;
							}

							// Play items, sub paths and sub play items are cleared inside the
							// outer loop. A playlist with zero play items therefore keeps those
							// flags, and only its own playlist flag is cleared below.
							for (int i=0; i<playList.Number_of_PlayItems; i++)
							{
								for (int j=0; j<playList.Number_of_PlayItems; j++)
								{
									BD.PlayItem item = playList.GetPlayItemByIdx( j );
									m_projectMgr.SetUpdateFlag( item.ID, ObjectType.PlayItem, false );
								}

								for (int j=0; j<playList.Number_of_SubPaths; j++)
								{
									BD.SubPath subPath = playList.GetSubPathByIdx(j);
									m_projectMgr.SetUpdateFlag( subPath.ID, ObjectType.SubPath, false );

									for( int k=0; k<subPath.Number_of_SubPlayItems; k++)
									{
										BD.SubPlayItem item = subPath.GetSubPlayItemByIdx(k);
										m_projectMgr.SetUpdateFlag( item.ID, ObjectType.SubPlayItem, false );
									}
								}
							}

							m_projectMgr.SetUpdateFlag( playList.ID, ObjectType.PlayList, false );
						}
						else if ( string.Compare(fileExt, ".clpi", true) == 0)
						{
							// A .clpi entry clears only the ClipInfo flag. The stream flags are
							// cleared in the TS stage from completed files.
							int nClipInfoNumber = Convert.ToInt32( fileNoExt );
							BD.ClipInfo clipInfo = (BD.ClipInfo)m_projectMgr.GetClipInfoByBDID( nClipInfoNumber );
							if (null == clipInfo)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearClipInfoUpdateFlag", nClipInfoNumber );
								continue;
							}

							m_projectMgr.SetUpdateFlag( clipInfo.ID, ObjectType.ClipInfo, false );
						}
					}
				}
			}

			if (muxInfo.IsDoneFS)
			{
				// Each layout-level asset is optional. A missing one is skipped rather than
				// treated as an error.
				LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectMgr.GetLayoutLayer();
				if (null != layoutLayer)
					m_projectMgr.SetUpdateFlag( layoutLayer.ID, ObjectType.LayoutLayer, false );

				LayoutVolumeAsset volume = (LayoutVolumeAsset)m_projectMgr.GetLayoutVolume();
				if (null != volume)
					m_projectMgr.SetUpdateFlag( volume.ID, ObjectType.LayoutVolue, false );

				CPCMFAsset cpcmfAsset = m_projectMgr.GetCPCMF();
				if (null != cpcmfAsset)
				{
					// The CPCMF flag is set on the object and then stored back with SetCPCMF, not
					// through SetUpdateFlag.
					cpcmfAsset.UpdateFlag = false;
					m_projectMgr.SetCPCMF( cpcmfAsset );
				}

				InterleaveGroupingAsset asset = m_projectMgr.GetInterleaveGroupingAsset();
				if (null != asset)
					m_projectMgr.SetUpdateFlag( asset.ID, ObjectType.InterleaveGrouping, false );

				LayoutFileEntryListAsset layoutFileEntryListAsset = m_projectMgr.GetLayoutFileEntryListAsset();
				if (null != layoutFileEntryListAsset)
					m_projectMgr.SetUpdateFlag( layoutFileEntryListAsset.ID, ObjectType.LayoutFileEntryList, false );
				
				VirtualPackageAsset virtualPackageAsset = m_projectMgr.GetVirtualPackageAsset();
				if (null != virtualPackageAsset)
					m_projectMgr.SetUpdateFlag( virtualPackageAsset.ID, ObjectType.VirtualPackage, false );

				ArrayList fonts = m_projectMgr.GetFontAll(); 
				// Every font and every sound in the project is cleared, whether or not the file
				// list refers to it.
				foreach (FontAsset fontAsset in fonts)
				{
					m_projectMgr.SetUpdateFlag( fontAsset.ID, ObjectType.Font, false  );
				}

				ArrayList sounds = m_projectMgr.GetSoundAll();
				foreach (SoundAsset soundAsset in sounds)
				{
					m_projectMgr.SetUpdateFlag( soundAsset.ID, ObjectType.Sound, false );
				}

				foreach ( LayoutFileEntry lFileEntry in fileList )
				{
					if ( lFileEntry.IsDisc)
					{
						string filename = System.IO.Path.GetFileName( lFileEntry.FileName );
						string fileExt = System.IO.Path.GetExtension( lFileEntry.FileName );
						string fileNoExt = System.IO.Path.GetFileNameWithoutExtension( lFileEntry.FileName );

						if ( string.Compare(fileExt, ".bdjo", true) == 0
							)
						{
							// BDJO and JAR numbers come from the file name, as with playlists. A
							// missing object logs a warning and moves on to the next entry.
							int nObjectNumber = Convert.ToInt32(fileNoExt);
							BDJObject bdj = (BDJObject)m_projectMgr.GetBDJObjectByBDID( nObjectNumber );
							if (null == bdj)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearBDJObjectUpdateFlag", nObjectNumber );
								continue;
							}
							m_projectMgr.SetUpdateFlag( bdj.ID, ObjectType.BDJObject, false );
						}
						else if ( string.Compare(fileExt, ".jar", true) == 0 )
						{
							int nJarNumber = Convert.ToInt32(fileNoExt);
							Jar jar = (Jar)m_projectMgr.GetJarByBDID( nJarNumber );
							if (null == jar)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearJARUpdateFlag", nJarNumber );
								continue;
							}
							m_projectMgr.SetUpdateFlag( jar.ID, ObjectType.Jar, false );
						}
					}
				}
			}

			// Possible to make FS only.
			if (!muxInfo.RequestFSProcess)
			{
				// When FS was not requested but any earlier stage was, the layout, volume,
				// grouping, file entry list and virtual package flags are set back to true. This
				// block runs after the IsDoneFS block, so it overrides any clearing done there,
				// and IsDiscPackageUpdate will then report a pending FS update.
				if ( muxInfo.RequestIndexProcess || muxInfo.RequestMOProcess ||
						muxInfo.RequestMPLSProcess || muxInfo.RequestCLPIProcess ||
						muxInfo.RequestTSProcess )
				{
					LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectMgr.GetLayoutLayer();
					if (null != layoutLayer)
						m_projectMgr.SetUpdateFlag( layoutLayer.ID, ObjectType.LayoutLayer, true );

					LayoutVolumeAsset volume = (LayoutVolumeAsset)m_projectMgr.GetLayoutVolume();
					if (null != volume)
						m_projectMgr.SetUpdateFlag( volume.ID, ObjectType.LayoutVolue, true );

					InterleaveGroupingAsset asset = m_projectMgr.GetInterleaveGroupingAsset();
					if (null != asset)
						m_projectMgr.SetUpdateFlag( asset.ID, ObjectType.InterleaveGrouping, true );

					LayoutFileEntryListAsset layoutFileEntryListAsset = m_projectMgr.GetLayoutFileEntryListAsset();
					if (null != layoutFileEntryListAsset)
						m_projectMgr.SetUpdateFlag( layoutFileEntryListAsset.ID, ObjectType.LayoutFileEntryList, true );
				
					VirtualPackageAsset virtualPackageAsset = m_projectMgr.GetVirtualPackageAsset();
					if (null != virtualPackageAsset)
						m_projectMgr.SetUpdateFlag( virtualPackageAsset.ID, ObjectType.VirtualPackage, true );
				}
			}
		}

		/// <summary>
		/// Mirrors ClearDiscUpdateFlags for local storage. It uses the "_2nd" done-flags,
		/// OnBoard-use completed files and entries whose IsDisc is false. Unlike the disc path, it
		/// clears BDJO, JAR, file entry list and virtual package flags on every call, whatever the
		/// done-flags say.
		/// </summary>
		private void ClearLocalStorageUpdateFlags( ArrayList fileList, MUXInfo muxInfo )
		{
			if (muxInfo.IsDoneTS_2nd)
			{
				ClipStreamLib clipLib = new ClipStreamLib( m_projectMgr );

				if (muxInfo.CompletedFiles.Count > 0)
				{
					AACSInfoAsset aacsInfo = m_projectMgr.GetAACSInfo();

					foreach (MUXInfo.OutputFileInfoStruct oFileInfo in muxInfo.CompletedFiles)
					{
						if (oFileInfo.FileUse == MUXInfo.FileUseType.OnBoard)
						{
							// The clip id is derived from the file name without its extension, the
							// same way as in ClearDiscUpdateFlags: "00012.m2ts" gives 12.
							System.IO.FileInfo fileInfo = new System.IO.FileInfo( oFileInfo.FilePath);
                            
							string outfilename = fileInfo.Name;
							int index = fileInfo.Name.Length - fileInfo.Extension.Length;
							outfilename = outfilename.Substring(0, index );
							int fileId = Convert.ToInt32( outfilename );

							BD.ClipInfo clipInfo = (BD.ClipInfo)m_projectMgr.GetClipInfoByBDID(fileId);
							clipLib.SetClipInfo(clipInfo);
							clipLib.SetUpdateFlagOfAllAssociatedStream(false);

							CPSUnitInfoAsset cpsUnit = aacsInfo.GetCPSUnitInfoAssetFromClipBDID(clipInfo.BDID);
							if (null != cpsUnit)
								cpsUnit.UpdateFlag = false;
						}
					}
					m_projectMgr.SetAACSInfo(aacsInfo);
				}
			}

			if (muxInfo.IsDoneDB_2nd)
			{
				foreach ( LayoutFileEntry lFileEntry in fileList )
				{
					if ( !lFileEntry.IsDisc)
					{
						string filename = System.IO.Path.GetFileName( lFileEntry.FileName );
						string fileExt = System.IO.Path.GetExtension( lFileEntry.FileName );
						string fileNoExt = System.IO.Path.GetFileNameWithoutExtension( lFileEntry.FileName );

						if ( string.Compare(filename, "index.bdmv", true) == 0 )
						{
							ArrayList alTitles = m_projectMgr.GetTitleAll();
							for ( int i=0 ; i < alTitles.Count; i++)
							{
								BD.Title title = (BD.Title)alTitles[i];
								m_projectMgr.SetUpdateFlag( title.ID, ObjectType.Title, false );
							}

							FirstPlayback first = (FirstPlayback)m_projectMgr.GetFirstPlayback();
							m_projectMgr.SetUpdateFlag( first.ID, ObjectType.FirstPlayback, false );
							TopMenu top = (TopMenu)m_projectMgr.GetTopMenu();
							m_projectMgr.SetUpdateFlag( top.ID, ObjectType.TopMenu, false );
						}
						else if ( string.Compare(filename, "MovieObject.bdmv", true) == 0 )
						{
							ArrayList alMovieObjects = m_projectMgr.GetMovieObjectAll();
							for ( int i=0 ; i < alMovieObjects.Count ; i++)
							{
								BD.MovieObject mo = (BD.MovieObject)alMovieObjects[i];
							
								m_projectMgr.SetUpdateFlag( mo.ID, ObjectType.MovieObject, false );
							}
						}
						else if ( string.Compare(fileExt, ".mpls", true) == 0 )
						{
							int nPlayListNumber = Convert.ToInt32( fileNoExt );
							BD.PlayList playList = (BD.PlayList)m_projectMgr.GetPlayListByBDID( nPlayListNumber );
							if (null == playList)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearPlayListUpdateFlag", nPlayListNumber );
								continue;
							}

							for (int i=0; i<playList.Number_of_PlayItems; i++)
							{
								for (int j=0; j<playList.Number_of_PlayItems; j++)
								{
									BD.PlayItem item = playList.GetPlayItemByIdx( j );
									m_projectMgr.SetUpdateFlag( item.ID, ObjectType.PlayItem, false );
								}

								for (int j=0; j<playList.Number_of_SubPaths; j++)
								{
									BD.SubPath subPath = playList.GetSubPathByIdx(j);
									m_projectMgr.SetUpdateFlag( subPath.ID, ObjectType.SubPath, false );

									for( int k=0; k<subPath.Number_of_SubPlayItems; k++)
									{
										BD.SubPlayItem item = subPath.GetSubPlayItemByIdx(k);
										m_projectMgr.SetUpdateFlag( item.ID, ObjectType.SubPlayItem, false );
									}
								}
							}

							m_projectMgr.SetUpdateFlag( playList.ID, ObjectType.PlayList, false );
						}
						else if ( string.Compare(fileExt, ".clpi", true) == 0)
						{
							int nClipInfoNumber = Convert.ToInt32( fileNoExt );
							BD.ClipInfo clipInfo = (BD.ClipInfo)m_projectMgr.GetClipInfoByBDID( nClipInfoNumber );
							if (null == clipInfo)
							{
								LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearClipInfoUpdateFlag", nClipInfoNumber );
								continue;
							}

							m_projectMgr.SetUpdateFlag( clipInfo.ID, ObjectType.ClipInfo, false );
						}
					}
				}
			}

			// This loop sits outside any done-flag check, so BDJO and JAR flags for local entries
			// are cleared on every call.
			foreach ( LayoutFileEntry lFileEntry in fileList )
			{
				if ( !lFileEntry.IsDisc)
				{
					string filename = System.IO.Path.GetFileName( lFileEntry.FileName );
					string fileExt = System.IO.Path.GetExtension( lFileEntry.FileName );
					string fileNoExt = System.IO.Path.GetFileNameWithoutExtension( lFileEntry.FileName );

					if ( string.Compare(fileExt, ".bdjo", true) == 0
						)
					{
						int nObjectNumber = Convert.ToInt32(fileNoExt);
						BDJObject bdj = (BDJObject)m_projectMgr.GetBDJObjectByBDID( nObjectNumber );
						if (null == bdj)
						{
							LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearBDJObjectUpdateFlag", nObjectNumber );
							continue;
						}
						m_projectMgr.SetUpdateFlag( bdj.ID, ObjectType.BDJObject, false );
					}
					else if ( string.Compare(fileExt, ".jar", true) == 0 )
					{
						int nJarNumber = Convert.ToInt32(fileNoExt);
						Jar jar = (Jar)m_projectMgr.GetJarByBDID( nJarNumber );
						if (null == jar)
						{
							LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Warning, "CouldNotClearJARUpdateFlag", nJarNumber );
							continue;
						}
						m_projectMgr.SetUpdateFlag( jar.ID, ObjectType.Jar, false );
					}
				}
			}

			// Cleared on every local storage call. The disc path clears these two flags only when
			// IsDoneFS is set.
			LayoutFileEntryListAsset layoutFileEntryListAsset = m_projectMgr.GetLayoutFileEntryListAsset();
			if (null != layoutFileEntryListAsset)
				m_projectMgr.SetUpdateFlag( layoutFileEntryListAsset.ID, ObjectType.LayoutFileEntryList, false );
				
			VirtualPackageAsset virtualPackageAsset = m_projectMgr.GetVirtualPackageAsset();
			if (null != virtualPackageAsset)
				m_projectMgr.SetUpdateFlag( virtualPackageAsset.ID, ObjectType.VirtualPackage, false );
		}



		/// <summary>
		/// MuxOjebectの情報を全部取得。
		/// </summary>
		public void GetAllMuxInfo()
		{
			// Tells the library to load all mux data from the project. The GetMUXIF_ results used
			// by the writer methods come from that library.
			m_muxDBLib.GetAllMuxInfoFromDB();
		}

		/// <summary>
		/// Verify the PresentationTime and Duration infomartion
		/// </summary>
		public AuthAppResult VerifyPresentationTime()
		{
			// Returns the library's AuthAppResult unchanged; this class adds no checking of its
			// own.
			return m_muxDBLib.VerifyPresentationTime( );
		}

		/// <summary>
		/// Verify the BrowsableSlideShow
		/// </summary>
		public void VerifyBrowsableSlideShow()
		{
			m_muxDBLib.VerifyBrowsableSlideShow();
		}


		public bool IsBDMVDiscContentsFileByFileName( string fileName)
		{
			// The decision comes entirely from the library.
			return m_muxDBLib.IsBDMVDiscContentsFileByFileName(fileName);
		}


		/// <summary>
		/// Gets all font files.
		/// </summary>
		/// <returns> An array of font files. </returns>
		public ArrayList GetAllFontFiles()
		{
			// Returns the project manager's list directly rather than a copy made here.
			return m_projectMgr.GetFontAll();
		}


		/// <summary>
		/// Gets the output type.
		/// </summary>
		public int GetOutputType()
		{
			// No file entry list means no output, so 0 is returned.
			LayoutFileEntryListAsset  layoutFileEntryListAsset  = m_projectMgr.GetLayoutFileEntryListAsset();
			if (null == layoutFileEntryListAsset )
				return 0;

			int outputType = 0;

			ArrayList alFileList = layoutFileEntryListAsset.LayoutFileEntryList;
			foreach ( LayoutFileEntry lFileEntry in alFileList )
			{
				// Entries with an empty name are skipped. Directories count only when IsUser is
				// set. Disc entries set bit 1 and other entries set bit 2, so one disc file and
				// one local file give 1 | 2 = 3, which is BOTH_OUTPUT_FLAG.
				if ( lFileEntry.FileName != "" && (lFileEntry.IsDir == false || lFileEntry.IsUser == true) )
				{
					if ( lFileEntry.IsDisc)
					{
						outputType = outputType | DISC_OUTPUT_FLAG;
					}
					else
					{
						outputType = outputType | LOCAL_OUTPUT_FLAG;
					}
				}
			}

			return outputType;
		}


		/// <summary>
		/// Gets all BDJO.
		/// </summary>
		/// <returns> An array of BDJO file. </returns>
		public ArrayList GetAllBDJObject()
		{
			return m_projectMgr.GetBDJObjectAll();
		}

		/// <summary>
		/// Gets all JAR.
		/// </summary>
		/// <returns> An array of JAR file. </returns>
		public ArrayList GetAllJARObject()
		{
			return m_projectMgr.GetJarAll();
		}







		/// <summary>
		/// Gets the path of Disc folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <param name="bREDiscOutput"> True puts a RE Disc Output folder ( PROJECT\MUX\TestData\Disc),
		///	False prints an EU Disc Output folder (PROJECT\MUX\Disc)</param>
		/// <returns> A Disc Output folder.</returns>
		public static string GetDiscFolder(string baseFolder, bool bREDiscOutput)
		{
			// An empty base folder is returned unchanged. Otherwise a backslash is ensured:
			// "C:\Proj" gives "C:\Proj\MUX\TestData\Disc\" for RE output and "C:\Proj\MUX\Disc\"
			// otherwise.
			string discFolder = baseFolder;
			if (discFolder.Length > 0)
			{
				if (discFolder[discFolder.Length-1] != '\\')
				{
					discFolder += @"\";
				}

				if (bREDiscOutput)
				{
					discFolder  += MUX_FOLDER + @"\" + RE_DISC_FOLDER + @"\" + DISC_FOLDER + @"\";
				}
				else
				{
					discFolder  += MUX_FOLDER + @"\" + DISC_FOLDER + @"\";
				}
			}

			return discFolder;
		}


		/// <summary>
		/// Gets the path of LocalStorage folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A Local Storage Output folder.</returns>
		public static string GetLocalFolder(string baseFolder)
		{
			// "C:\Proj" gives "C:\Proj\MUX\Local\". An empty base folder is returned unchanged.
			string localFolder = baseFolder;
			if (localFolder.Length > 0)
			{
				if (localFolder[localFolder.Length-1] != '\\')
				{
					localFolder += @"\";
				}

				localFolder += MUX_FOLDER + @"\" + LOCAL_FOLDER + @"\";
			}

			return localFolder;
		}

		/// <summary>
		/// Gets the path of Image folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A Image Output folder.</returns>
		public static string GetImageFolder(string baseFolder)
		{
			// The image folder sits directly under the base folder, not under MUX: "C:\Proj" gives
			// "C:\Proj\image\".
			string imageFolder = baseFolder;
			if (imageFolder.Length > 0)
			{
				if (imageFolder[imageFolder.Length-1] != '\\')
				{
					imageFolder += @"\";
				}

                imageFolder += IMAGE_FOLDER + @"\";
			}

			return imageFolder;
		}


		public string GetAuxDataFolder(string baseFolder)
		{
			// Has no empty-string check, so the base folder must be non-empty. "C:\Out" gives
			// "C:\Out\DB\BDMV\AUXDATA\".
			string auxDataFolder = baseFolder;
			if (auxDataFolder[auxDataFolder.Length-1] != '\\')
			{
				auxDataFolder += @"\";
			}

			auxDataFolder += DB_OUTPUT_FOLDER + @"\" + DB_BDMV_FOLDER + @"\" + AUXDATA_FOLDER + @"\";

			return auxDataFolder;
		}


		public string GetCertificateFolder(string baseFolder)
		{
			string certificateFolder = baseFolder;
			// Null or empty returns "". Otherwise the result is DB\CERTIFICATE\ under the base
			// folder, beside BDMV rather than inside it.
			if (null == certificateFolder || certificateFolder.Length == 0 ) return "";

			if (certificateFolder[certificateFolder.Length-1] != '\\')
			{
				certificateFolder += @"\";
			}

			certificateFolder += DB_OUTPUT_FOLDER + @"\" + CERTIFICATE_FOLDER + @"\";

			return certificateFolder;
		}


		public string GetBDJOFolderPath( string baseFolder)
		{
			// The base folder must be non-empty. "C:\Out" gives "C:\Out\DB\BDMV\BDJO\".
			string bdjoFolder = baseFolder;
			if (bdjoFolder[bdjoFolder.Length-1] != '\\')
			{
				bdjoFolder += @"\";
			}
			bdjoFolder +=   DB_OUTPUT_FOLDER + @"\"+ DB_BDMV_FOLDER + @"\" + BDJO_FOLDER + @"\";

			return bdjoFolder;
		}
	
	
		public string GetJarFolderPath( string baseFolder)
		{
			// The base folder must be non-empty. "C:\Out" gives "C:\Out\DB\BDMV\JAR\".
			string jarFolder = baseFolder;
			if (jarFolder[jarFolder.Length-1] != '\\')
			{
				jarFolder += @"\";
			}
			jarFolder += DB_OUTPUT_FOLDER + @"\"+ DB_BDMV_FOLDER + @"\" + JAR_FOLDER + @"\" ;

			return jarFolder;
		}


		/// <summary>
		/// Gets the path of TSIntermediate folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A TS Intermediate Output folder. </returns>
		public static string GetTSIntermediatePath(string  baseFolder)
		{
			// "C:\Out" gives "C:\Out\TSIntermediate\"; an empty base folder is returned unchanged.
			string tsFolderPath = baseFolder;

			if (tsFolderPath.Length > 0)
			{
				if (tsFolderPath[tsFolderPath.Length-1] != '\\')
				{
					tsFolderPath += @"\";
				}

				tsFolderPath += TS_INTERMEDIATE_FOLDER  + @"\";
			}

			return tsFolderPath;
		}


		/// <summary>
		/// Gets the path of DBIntermediate folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A DB Intermediate Output folder. </returns>
		public static string GetDBIntermediatePath(string baseFolder)
		{
			// "C:\Out" gives "C:\Out\DBIntermediate\"; an empty base folder stays empty.
			string dbIntermediatePath = baseFolder;
			if (dbIntermediatePath.Length > 0)
			{
				if (dbIntermediatePath[dbIntermediatePath.Length-1] != '\\')
				{
					dbIntermediatePath += @"\";
				}

				dbIntermediatePath += DB_INTERMEDIATE_FOLDER  + @"\";
			}

			return dbIntermediatePath;
		}


		/// <summary>
		/// Gets the path of DB folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A DB Ooutput folder.</returns>
		public static string GetDBRootPath(string baseFolder)
		{
			// "C:\Out" gives "C:\Out\DB\"; an empty base folder stays empty.
			string dbRootPath = baseFolder;
			if (dbRootPath.Length > 0)
			{
				if (dbRootPath[dbRootPath.Length-1] != '\\')
				{
					dbRootPath += @"\";
				}

				dbRootPath += DB_OUTPUT_FOLDER  + @"\";
			}

			return dbRootPath;
		}

		/// <summary>
		/// Gets the path of DB/BDMV folder.
		/// </summary>
		/// <param name="baseFolder"> A MUX output folder.</param>
		/// <returns> A DB/BDFOLDER folder.</returns>
		public static string GetDBBDMVPath(string baseFolder)
		{
			// "C:\Out" gives "C:\Out\DB\BDMV\", which GetDBProcess uses as the DB output folder
			// and GetCLIPDescriptorInfo uses for M2TS directories.
			string dbBDMVPath = baseFolder;
			if (dbBDMVPath.Length >0 )
			{
				if (dbBDMVPath[dbBDMVPath.Length-1] != '\\')
				{
					dbBDMVPath += @"\";
				}

				dbBDMVPath += DB_OUTPUT_FOLDER + @"\"+ DB_BDMV_FOLDER + @"\";
			}

			return dbBDMVPath;
		}

		public AACSInfoAsset GetAACSInfoAsset()
		{
			return m_muxDBLib.AACSInfoAsset;
		}



		public void GatherPartialMuxInformation(MUXInfo.MuxOutputType outputType, ArrayList muxFileList, out MuxUpdateObjectInfo info )
		{
			// The library fills the out parameter. Its ClipFileIDList and bUpdateDB/bUpdateFS are
			// what GetTSProcess, GetDBProcess and GetFSProcess read in partial processing.
			m_muxDBLib.GatherPartialMuxInformation( outputType, muxFileList, out info );
		}


		public bool IsVirtualAssetsExist(out ArrayList virtualAssets )
		{
			// The library sets both the result and the out list.
			return m_muxDBLib.IsVirtualAssetsExist( out virtualAssets );
		}


		public void CheckClipConsistency()
		{
			m_muxDBLib.CheckClipConsistency();
		}


		/// <summary>
		/// Gets the TS process settings.
		/// </summary>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		/// <param name="updateInfo"> An update information using build.</param>
		/// <param name="fileList"> An output file list.</param>
		/// <param name="writer"> A project definition writer.</param>
		/// <returns> A number of M2ts file.  </returns>
		private int GetTSProcess( MUXInfo muxInfo, MuxUpdateObjectInfo updateInfo, ArrayList fileList, ProjectDefinitionWriter writer )
		{
			// number of M2ts
			int numOfTSProcessing_file = 0;

			// Partial processing takes clip ids from updateInfo, formatted to five digits (5 gives
			// "00005"). Full processing takes .m2ts entries from the file list on the chosen side.
			// The return value is the number of SetClipId calls made.
			TsProcess ts = new TsProcess();
			
			//--------------------------
			// M2ts
			//--------------------------
			if( muxInfo.ProcessingType == (ushort)MUXInfo.MuxProcessType.PARTIAL_PROCESSING )
			{
				ts.SetAllM2ts(false);

				for (int i=0; i<updateInfo.ClipFileIDList.Count; ++i)
				{
					// Each element of ClipFileIDList is unboxed as int before formatting.
					int id = (int)updateInfo.ClipFileIDList[i];
					ts.SetClipId(id.ToString("00000"));
					numOfTSProcessing_file++;
				}
			}
			else
			{
				ts.SetAllM2ts(false);

				bool bDisc;
				// When both bits are set, as in OutputType 3, the disc side wins and local entries
				// are ignored. With neither bit set the method returns 0 before AddTsProcess, so
				// no TS section reaches the writer.
				if ( ((int)muxInfo.OutputType & DISC_OUTPUT_FLAG) == DISC_OUTPUT_FLAG )
				{
					// disc
					bDisc = true;
				}
				else if ( ((int)muxInfo.OutputType & LOCAL_OUTPUT_FLAG) == LOCAL_OUTPUT_FLAG )
				{
					// local
					bDisc = false;
				}
				else
				{
					// no process
					return numOfTSProcessing_file;
				}

				foreach (LayoutFileEntry lFileEntry in fileList)
				{
					// The extension test uses == and is case-sensitive, unlike the
					// case-insensitive compares used elsewhere in this class.
					if( lFileEntry.IsDisc == bDisc 
						&& ( Path.GetExtension(lFileEntry.FileName) == ".m2ts" )
						)
					{
						ts.SetClipId(Path.GetFileNameWithoutExtension(lFileEntry.FileName));
						numOfTSProcessing_file++;
					}
				}
			}



			//-----------------
			// Copy permission
			//-----------------
			if( m_projectMgr.IsEnableTestOutput && muxInfo.SelectedOutputDiscType == MUXInfo.MuxDiscType.BDRE )
			{
				// The indicator is 0 only for test output to a BDRE disc; every other case writes
				// 3. The same condition decides whether GetFSDescriptorInfo adds CpInfo.
				ts.SetCopyPermissionIndicator(COPY_PERMISSION_INDICATOR_OFF);
			}
			else
			{
				ts.SetCopyPermissionIndicator(COPY_PERMISSION_INDICATOR_ON);
			}

			writer.AddTsProcess(ts);
			
			return numOfTSProcessing_file;
		}



		/// <summary>
		/// Gets the DB process settings.
		/// </summary>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		/// <param name="updateInfo"> An update information using build.</param>
		/// <param name="fileList"> An output file list.</param>
		/// <param name="writer"> A project definition writer.</param>
		/// <returns> 
		/// The editional numbers.
		///		Index / MO : + 1
		///		One MPLS   : + 1
		///		One Clpi   : + 1
		/// </returns>
		private int GetDBProcess( MUXInfo muxInfo, MuxUpdateObjectInfo updateInfo, ArrayList fileList, ProjectDefinitionWriter writer )
		{
			// number of increasing
			int numOfDBProcessing_file = 0;

			// Marks whether at least one new clip or playlist id was added; each adds only 1 to
			// the count, however many files matched.
			bool bIsNewClip		= false;
			bool bIsNewPlayList	= false;

			// Disc wins when both bits are set. With neither bit set, the method returns 0 before
			// creating folders or adding a DbProcess to the writer.
			bool bFMP;
			// which disc type database will be created?
			if ( ((int)muxInfo.OutputType & DISC_OUTPUT_FLAG) == DISC_OUTPUT_FLAG )
			{
				// disc
				bFMP = true;
			}
			else if ( ((int)muxInfo.OutputType & LOCAL_OUTPUT_FLAG) == LOCAL_OUTPUT_FLAG )
			{
				// local clips
				bFMP = false;
			}
			else
			{
				// no process
				return numOfDBProcessing_file;
			}

			// Full processing always updates the DB; partial processing follows
			// updateInfo.bUpdateDB.
			bool updateDB = true;
			DbProcess dbp = new DbProcess();
			if ( muxInfo.ProcessingType == (ushort)MUXInfo.MuxProcessType.PARTIAL_PROCESSING )
			{
				updateDB = updateInfo.bUpdateDB;
			}

			bool bIndexUpated = false;
			bool bMOUpdated = false;
			if ( updateDB )
			{
				// Index and MovieObject are matched against the whole FileName, ignoring case, and
				// each match adds 1 to the count.
				foreach (LayoutFileEntry lFileEntry in fileList)
				{
					if ( lFileEntry.IsDisc == bFMP 
						&& 	(string.Compare( lFileEntry.FileName, "index.bdmv", true) == 0)
						)
					{
						bIndexUpated = true;
						++numOfDBProcessing_file;
					}
					else if ( lFileEntry.IsDisc == bFMP 
						&& 	(string.Compare( lFileEntry.FileName, "MovieObject.bdmv", true) == 0)
						)
					{
						bMOUpdated = true;
						++numOfDBProcessing_file;
					}
				}
			}
			// Both flags are set even when updateDB is false, in which case they stay false.
			dbp.SetIndexTableProcess(bIndexUpated);
			dbp.SetMovieObjectProcess(bMOUpdated);


			if ( updateDB )
			{
				dbp.SetAllClpi(false);
				dbp.SetAllPlayLists(false);

				// The .clpi and .mpls names on the chosen side are added once each, with
				// duplicates skipped. With index.bdmv, MovieObject.bdmv, three .clpi and two .mpls
				// files, the total is 1 + 1 + 1 + 1 = 4.
				foreach (LayoutFileEntry lFileEntry in fileList)
				{
					// muxOutputType has bothfile informations
					if ( lFileEntry.IsDisc == bFMP )
					{
						// Only clpi and PlayLists read. Updated index and MO are none.
						if( Path.GetExtension(lFileEntry.FileName) == ".clpi" )
						{
							string playlistId = Path.GetFileNameWithoutExtension(lFileEntry.FileName);

							ArrayList alExistingClpiFileKeyList = dbp.GetClipId();
							if( !alExistingClpiFileKeyList.Contains(playlistId) )
							{
								dbp.SetClipId(playlistId);
								bIsNewClip = true;
							}
						}
						else if( Path.GetExtension(lFileEntry.FileName) == ".mpls" )
						{
							string nameString = Path.GetFileNameWithoutExtension(lFileEntry.FileName);

							ArrayList alExistingPlayListFileKeyList = dbp.GetPlayListId();
							if( !alExistingPlayListFileKeyList.Contains(nameString) )
							{
								dbp.SetPlayListId(nameString);
								bIsNewPlayList = true;
							}
						}
					}
				}
			}
			else
			{
				// Reached only when updateDB is false, so both calls pass false and no clip or
				// playlist is processed.
				dbp.SetAllClpi(updateDB);
				dbp.SetAllPlayLists(updateDB);
			}

			if ( bIsNewPlayList)
			{
				++numOfDBProcessing_file;
			}

			if ( bIsNewClip )
			{
				++numOfDBProcessing_file;
			}




			string outputRootFolder = muxInfo.OutputRootFolder;
			// Same trailing-backslash step as in GetProjectDefinitionInfo, and OutputRootFolder
			// must again be non-empty.
			if ( !outputRootFolder[outputRootFolder.Length-1].Equals(@"\"[0]) )
			{
				outputRootFolder = outputRootFolder + @"\";
			}
			
			//Path
			string DB_intermediatefilePath	= GetDBIntermediatePath(outputRootFolder);
			string DB_outputFilePath			= GetDBBDMVPath(outputRootFolder);


			//Creating output folder
			dbp.SetDbIntermediatefileDir(DB_intermediatefilePath);
			dbp.SetDbOutputDir(DB_outputFilePath);
			// Folders are created whenever an output bit is set, even when updateDB is false. A
			// failure throws FileOrFolderCannotCreateException before the DB section is added.
			this.CreateDBDirectory(DB_intermediatefilePath, DB_outputFilePath);

			writer.AddDbProcess(dbp);

			return numOfDBProcessing_file;
		}




		/// <summary>
		/// Gets the FS process settings.
		/// </summary>
		/// <param name="muxInfo"> A MUX Output settings.</param>
		/// <param name="updateInfo"> An update information using build.</param>
		/// <param name="writer"> A project definition writer.</param>
		/// <returns> A number of Image file.  </returns>
		private int GetFSProcess( MUXInfo muxInfo, MuxUpdateObjectInfo updateInfo, ProjectDefinitionWriter writer )
		{
			// number of Images
			int numOfFSProcessingFile = 0;
			
			// FS is on by default. DisableFSProcessing turns it off; otherwise partial processing
			// follows bUpdateFS, and an OutputType equal to LocalStorage forces it off.
			bool updateFS = true;
			// which outputType all/bd/local?)
			if ( muxInfo.DisableFSProcessing)
			{
				updateFS = false;
			}
			else
			{
				if ( muxInfo.ProcessingType == (ushort)MUXInfo.MuxProcessType.PARTIAL_PROCESSING )
				{
					updateFS = updateInfo.bUpdateFS;
				}
				if( muxInfo.OutputType == MUXInfo.MuxOutputType.LocalStorage )
				{
					updateFS = false;
				}
			}

			// The FS section is always added, carrying the final on/off value, unlike the TS and
			// DB sections, which can be skipped.
			writer.AddFsProcess(updateFS);
			if (updateFS)
			{
				// With FS on, per-layer output and a non-empty layer-1 file name give 2 images,
				// and any other case gives 1. With FS off the result is 0.
				if (muxInfo.CreateFileOfEachLayer)
				{
					if (muxInfo.FSOutputFiles.FSImageLayer1File != "")
					{
						numOfFSProcessingFile = 2;
					}
					else
					{
						numOfFSProcessingFile = 1;
					}
				}
				else
				{
					numOfFSProcessingFile = 1;
				}
			}

			return numOfFSProcessingFile;
		}

		public static bool IsDiscPackageUpdate( ProjectMng projectMgr )
		{
			// Scans the project without changing it and gathers the ids of updated playlists,
			// movie objects, titles, clips, BDJOs and JARs. Those ids are then matched against
			// disc-side file entries by five-digit name. The method returns true when an M2TS, DB
			// or FS output would change.
			ArrayList alUpdatedClipList				= new ArrayList();;
			ArrayList alUpdatedPlayListMap			= new ArrayList();
			ArrayList alUpdatedMovieObjectIDList	= new ArrayList();
			ArrayList alUpdatedTitleIDList			= new ArrayList();
			ArrayList alUpdatedBDJObjectIDList		= new ArrayList();
			ArrayList alUpdatedJARIDList			= new ArrayList();
			ArrayList alUpdatedFontClipIDList		= new ArrayList();
			ArrayList alUpdatedSoundClipIDList		= new ArrayList();
			ArrayList alUpdatedM2TSClipIDList		= new ArrayList();

			bool bDBUpdated		= false;
			bool bFSUpdated		= false;
			
			//------
			// PlayLists
			//------
			ArrayList alPlayListList = projectMgr.GetPlayListAll();
			// A playlist counts as updated when its own flag is set, or when any play item, sub
			// path or sub play item is flagged. The Contains checks keep each BDID in the list
			// once, even when several children are flagged.
			for (int i=0 ;i<alPlayListList.Count ; i++)
			{
				BD.PlayList playList = (BD.PlayList)alPlayListList[i];
				if ( playList.UpdateFlag )
				{
					if (!alUpdatedPlayListMap.Contains(playList.BDID))
					{
						alUpdatedPlayListMap.Add(playList.BDID);
					}
				}
				else
				{
					for (int j=0 ; j<playList.Number_of_PlayItems ; j++)
					{
						BD.PlayItem item = playList.GetPlayItemByIdx(j);
						if (item.UpdateFlag)
						{
							if (alUpdatedPlayListMap.Contains(playList.BDID))
								break;
							alUpdatedPlayListMap.Add( playList.BDID );
							break;
						}
					}

					for (int j=0 ; j<playList.Number_of_SubPaths ; j++)
					{
						BD.SubPath subpath = playList.GetSubPathByIdx( j );
						if (subpath.UpdateFlag)
						{
							if (alUpdatedPlayListMap.Contains(playList.BDID))
								break;
							alUpdatedPlayListMap.Add( playList.BDID );
							break;
						}

						for (int k=0 ; k<subpath.Number_of_SubPlayItems ; k++)
						{
							BD.SubPlayItem item = subpath.GetSubPlayItemByIdx(k);
							if (item.UpdateFlag)
							{
								if (alUpdatedPlayListMap.Contains(playList.BDID))
									break;
								alUpdatedPlayListMap.Add( playList.BDID );
								break;
							}
						}
					}
				}
			}



			//------
			// MovieObjects
			//------
			ArrayList alMovieObjectList = projectMgr.GetMovieObjectAll();
			// Only movie objects with UpdateFlag set are collected, and each BDID is kept once.
			for (int i=0 ; i<alMovieObjectList.Count ; i++)
			{
				BD.MovieObject movieObject = (BD.MovieObject)alMovieObjectList[i];
				if (movieObject.UpdateFlag)
				{
					if (!alUpdatedMovieObjectIDList.Contains( movieObject.BDID ))
						alUpdatedMovieObjectIDList.Add( movieObject.BDID );
				}
			}


			//------
			// Titles
			//------
			ArrayList alTitleList = projectMgr.GetTitleAll();
			// Titles are collected the same way. They affect the result only through the
			// MovieObject.bdmv check below.
			for (int i=0 ; i<alTitleList.Count ; i++)
			{
				BD.Title title = (BD.Title)alTitleList[i];
				if (title.UpdateFlag)
				{
					if (!alUpdatedTitleIDList.Contains( title.BDID ))
						alUpdatedTitleIDList.Add( title.BDID );
				}
			}


			// Both objects are read only for their flags, checked against index.bdmv below.
			FirstPlayback firstPlayback = (FirstPlayback)projectMgr.GetFirstPlayback();
			TopMenu topMenu				= (TopMenu)projectMgr.GetTopMenu();



			//-------
			// Clip (depends on Font, Sound, PlayLists, CLPIs, M2TSs)
			//-------
			ClipStreamLib clipStreamLib		= new ClipStreamLib( projectMgr );
			ArrayList allClipInfo			= projectMgr.GetAllClipInfo();
			AACSInfoAsset aacsInfo			= projectMgr.GetAACSInfo();
			
			// A clip counts as updated when ClipStreamLib reports a change or when its CPS unit
			// flag is set. A font change marks FS as updated directly, while a sound change
			// matters only if the disc has a sound.bdmv entry.
			for (int i=0 ; i<allClipInfo.Count ; i++)
			{
				BD.ClipInfo clipInfo = (BD.ClipInfo)allClipInfo[i];
				clipStreamLib.SetClipInfo( clipInfo );

				if ( clipStreamLib.IsClipUpdated() )
				{
					if (!alUpdatedClipList.Contains( clipInfo.BDID ))
						alUpdatedClipList.Add( clipInfo.BDID );
				}

				CPSUnitInfoAsset cpsUnit = aacsInfo.GetCPSUnitInfoAssetFromClipBDID( clipInfo.BDID );
				if (null != cpsUnit)
				{
					if (cpsUnit.UpdateFlag)
					{
						if (!alUpdatedClipList.Contains( clipInfo.BDID ))
							alUpdatedClipList.Add( clipInfo.BDID );
					}
				}
			
				if ( clipStreamLib.IsFontUpdated() )
				{
					// Font assets
					// Virtual font assets ( Logical name based disc indicates REAL font asset name. )
					alUpdatedFontClipIDList.Add( clipInfo.BDID );
					bFSUpdated = true;
				}

				if ( clipStreamLib.IsSoundUpdated() )
				{
					// Virtual sound assets ( Logical name based disc indicates REAL sound asset name. )
					alUpdatedSoundClipIDList.Add( clipInfo.BDID );
				}
			}

			// The six layout-level assets are required. A missing one throws InvalidDataException
			// with its own message key instead of returning a result.
			InterleaveGroupingAsset iGroupingAsset = projectMgr.GetInterleaveGroupingAsset();
			if (null == iGroupingAsset)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotInterleavGroupingAsset") );
			}

			LayoutFileEntryListAsset layoutFileEntryListAsset = projectMgr.GetLayoutFileEntryListAsset();
			if (null == layoutFileEntryListAsset)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotLayoutFileEntryListAsset") );
			}

			VirtualPackageAsset virtualPackageAsset = projectMgr.GetVirtualPackageAsset();
			if (null == virtualPackageAsset)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotVirtualPackageAsset") );
			}

			LayoutLayerAsset layerAsset = (LayoutLayerAsset)projectMgr.GetLayoutLayer();
			if (null == layerAsset)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotLayoutLayerAsset") );
			}
			CPCMFAsset cpcmf = projectMgr.GetCPCMF();
			if (null == cpcmf)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotCPCMFAsset") );
			}
			LayoutVolumeAsset volumeAsset = (LayoutVolumeAsset)projectMgr.GetLayoutVolume();
			if (null == volumeAsset)
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage("CouldNotLayoutVolumeAsset") );
			}

			// Any one of these asset flags marks FS as updated; no file entry needs to match.
			if (layerAsset.UpdateFlag || volumeAsset.UpdateFlag || cpcmf.UpdateFlag ||
				virtualPackageAsset.UpdateFlag || layoutFileEntryListAsset.UpdateFlag || iGroupingAsset.UpdateFlag)
			{
				bFSUpdated = true;
			}


			//------
			// BDJOs
			//------
			ArrayList alBdJList = projectMgr.GetBDJObjectAll();
			// BDJO objects with UpdateFlag set are collected, each BDID once.
			foreach (BDJObject bdj in alBdJList)
			{
				if (bdj.UpdateFlag)
				{
					if (!alUpdatedBDJObjectIDList.Contains(bdj.BDID))
						alUpdatedBDJObjectIDList.Add(bdj.BDID);
				}
			}


			//------
			// JARs
			//------
			ArrayList alJarList = projectMgr.GetJarAll();
			// JARs with UpdateFlag set are collected the same way.
			foreach ( Jar jar in alJarList)
			{
				if (jar.UpdateFlag)
				{
					if (!alUpdatedJARIDList.Contains( jar.BDID ))
						alUpdatedJARIDList.Add( jar.BDID );
				}
			}


			//-------------------
			// Check associations of DB-indicating files
			//-------------------
			LayoutFileEntryListAsset iLayoutFileEntryListAsset = projectMgr.GetLayoutFileEntryListAsset();


			// Only disc entries are examined, so local storage entries never affect the result.
			// All comparisons ignore case.
			foreach ( LayoutFileEntry iLayoutFileEntry in iLayoutFileEntryListAsset.LayoutFileEntryList )
			{
				if ( iLayoutFileEntry.IsDisc )
				{
					string fileExt = Path.GetExtension(iLayoutFileEntry.FileName);
					string fileNoExt = Path.GetFileNameWithoutExtension(iLayoutFileEntry.FileName);
					string filenameNoDir = Path.GetFileName( iLayoutFileEntry.FileName );

					//------------
					// CLIP
					//------------
					if ( string.Compare( fileExt, ".clpi", true) == 0 )
					{
						// Matching uses the five-digit form: clip 12 matches "00012.clpi" but not
						// "12.clpi".
						foreach (int clipID in alUpdatedClipList)
						{
							if ( fileNoExt == clipID.ToString("00000") )
							{
								bDBUpdated = true;
								break;
							}
						}
					}
					//------------
					// M2TS
					//------------
					else if ( string.Compare( fileExt, ".m2ts", true) == 0 )
					{
						// An updated clip with a matching .m2ts entry is recorded, and any such
						// record makes the method return true.
						foreach (int clipID in alUpdatedClipList)
						{
							if ( fileNoExt == clipID.ToString("00000") )
							{
								alUpdatedM2TSClipIDList.Add( clipID );
								break;
							}
						}
					}
					//------------
					// MPLS
					//------------
					else if ( string.Compare( fileExt, ".mpls", true) == 0 )
					{
						// Playlist ids are matched against .mpls names in the same five-digit form
						// as clips.
						foreach (int id in alUpdatedPlayListMap)
						{
							if ( fileNoExt == id.ToString("00000") )
							{
								bDBUpdated = true;
								break;
							}
						}
					}
					//------------
					// INDEX / MO
					//------------
					else if (  string.Compare( filenameNoDir, "index.bdmv", true) == 0  )
					{
						// index.bdmv counts as updated only when the first playback or top menu is
						// flagged.
						if (firstPlayback.UpdateFlag || topMenu.UpdateFlag)
						{
							bDBUpdated = true;
						}
					}
					else if (  string.Compare( filenameNoDir, "MovieObject.bdmv", true) == 0  )
					{
						// MovieObject.bdmv counts as updated when any movie object or any title is
						// flagged.
						if (alUpdatedMovieObjectIDList.Count > 0 || alUpdatedTitleIDList.Count >0)
						{
							bDBUpdated = true;
						}
					}
					else if (  string.Compare( filenameNoDir, "sound.bdmv", true) == 0 && alUpdatedSoundClipIDList.Count > 0)
					{
						bFSUpdated = true;
					}
					//------------
					// FS associates
					//------------
					else if ( string.Compare( fileExt, ".bdjo", true) == 0)
					{
						// BDJO and JAR matches mark FS as updated, not DB.
						foreach(long id in alUpdatedBDJObjectIDList)
						{
							if ( fileNoExt == id.ToString("00000") )
							{
								bFSUpdated = true;
								break;
							}
						}
					}
					else if ( string.Compare( fileExt, ".jar", true) == 0)
					{
						foreach(long id in alUpdatedJARIDList)
						{
							if ( fileNoExt == id.ToString("00000") )
							{
								bFSUpdated = true;
								break;
							}
						}
					}
				}
			}


			// Any one of the three conditions is enough: a matched M2TS clip, a DB change or an FS
			// change.
			if ( alUpdatedM2TSClipIDList.Count > 0 || bDBUpdated || bFSUpdated )
				return true;


			return false;
		}
	} // end of class

}
