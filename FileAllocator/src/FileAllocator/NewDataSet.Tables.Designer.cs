namespace FileAllocator {
    using System;
    
    
    /// <summary>
    ///The tables of the FSDescriptor that NewDataSet.Designer.cs and NewDataSet.RowChangeEvents.Designer.cs do not hold,
    ///and the data set itself: each table nested in its parent as in FSDescriptor.xml.
    ///</summary>
    public partial class NewDataSet : global::System.Data.DataSet {
        
        private FSDescriptorDataTable tableFSDescriptor;
        
        private ApplicationInfoDataTable tableApplicationInfo;
        
        private VolumeDataTable tableVolume;
        
        private Layer_InfoDataTable tableLayer_Info;
        
        private Layer_breakDataTable tableLayer_break;
        
        private M2TSFileDataTable tableM2TSFile;
        
        private Metadata_mirrorDataTable tableMetadata_mirror;
        
        private FS_OutputFilenameDataTable tableFS_OutputFilename;
        
        private BDCMF_FilenameDataTable tableBDCMF_Filename;
        
        private SonyCMF_FilenameDataTable tableSonyCMF_Filename;
        
        private ForBDCMFCreatorDataTable tableForBDCMFCreator;
        
        private CP_InfoDataTable tableCP_Info;
        
        private BDCMF_CP_InfoDataTable tableBDCMF_CP_Info;
        
        private SonyCMF_CP_InfoDataTable tableSonyCMF_CP_Info;
        
        private CPS_FileDataTable tableCPS_File;
        
        private Logical_dir_structDataTable tableLogical_dir_struct;
        
        private directoryDataTable tabledirectory;
        
        private File_entryDataTable tableFile_entry;
        
        private File_attributesDataTable tableFile_attributes;
        
        private Physical_dir_structDataTable tablePhysical_dir_struct;
        
        private Sequence_unitDataTable tableSequence_unit;
        
        private Sequence_File_IDDataTable tableSequence_File_ID;
        
        private Interleaved_unitDataTable tableInterleaved_unit;
        
        private Interleaved_File_IDDataTable tableInterleaved_File_ID;
        
        private Seamless_connection_unitDataTable tableSeamless_connection_unit;
        
        private PreviousDataTable tablePrevious;
        
        private Current_File_IDDataTable tableCurrent_File_ID;
        
        private global::System.Data.DataRelation relationFSDescriptor_ApplicationInfo;
        
        private global::System.Data.DataRelation relationFSDescriptor_Volume;
        
        private global::System.Data.DataRelation relationFSDescriptor_Layer_Info;
        
        private global::System.Data.DataRelation relationFSDescriptor_Layer_break;
        
        private global::System.Data.DataRelation relationLayer_break_M2TSFile;
        
        private global::System.Data.DataRelation relationFSDescriptor_Metadata_mirror;
        
        private global::System.Data.DataRelation relationFSDescriptor_FS_OutputFilename;
        
        private global::System.Data.DataRelation relationFS_OutputFilename_BDCMF_Filename;
        
        private global::System.Data.DataRelation relationFS_OutputFilename_SonyCMF_Filename;
        
        private global::System.Data.DataRelation relationFSDescriptor_ForBDCMFCreator;
        
        private global::System.Data.DataRelation relationFSDescriptor_CP_Info;
        
        private global::System.Data.DataRelation relationCP_Info_BDCMF_CP_Info;
        
        private global::System.Data.DataRelation relationCP_Info_SonyCMF_CP_Info;
        
        private global::System.Data.DataRelation relationSonyCMF_CP_Info_CPS_File;
        
        private global::System.Data.DataRelation relationFSDescriptor_Logical_dir_struct;
        
        private global::System.Data.DataRelation relationLogical_dir_struct_directory;
        
        private global::System.Data.DataRelation relationdirectory_File_entry;
        
        private global::System.Data.DataRelation relationFile_entry_File_attributes;
        
        private global::System.Data.DataRelation relationFSDescriptor_Physical_dir_struct;
        
        private global::System.Data.DataRelation relationPhysical_dir_struct_Sequence_unit;
        
        private global::System.Data.DataRelation relationSequence_unit_Sequence_File_ID;
        
        private global::System.Data.DataRelation relationPhysical_dir_struct_Interleaved_unit;
        
        private global::System.Data.DataRelation relationInterleaved_unit_Interleaved_File_ID;
        
        private global::System.Data.DataRelation relationPhysical_dir_struct_Seamless_connection_unit;
        
        private global::System.Data.DataRelation relationSeamless_connection_unit_Previous;
        
        private global::System.Data.DataRelation relationPrevious_Current_File_ID;
        
        public NewDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FSDescriptorDataTable FSDescriptor {
            get {
                return this.tableFSDescriptor;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ApplicationInfoDataTable ApplicationInfo {
            get {
                return this.tableApplicationInfo;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public VolumeDataTable Volume {
            get {
                return this.tableVolume;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Layer_InfoDataTable Layer_Info {
            get {
                return this.tableLayer_Info;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Layer_breakDataTable Layer_break {
            get {
                return this.tableLayer_break;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public M2TSFileDataTable M2TSFile {
            get {
                return this.tableM2TSFile;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Metadata_mirrorDataTable Metadata_mirror {
            get {
                return this.tableMetadata_mirror;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FS_OutputFilenameDataTable FS_OutputFilename {
            get {
                return this.tableFS_OutputFilename;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BDCMF_FilenameDataTable BDCMF_Filename {
            get {
                return this.tableBDCMF_Filename;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SonyCMF_FilenameDataTable SonyCMF_Filename {
            get {
                return this.tableSonyCMF_Filename;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ForBDCMFCreatorDataTable ForBDCMFCreator {
            get {
                return this.tableForBDCMFCreator;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CP_InfoDataTable CP_Info {
            get {
                return this.tableCP_Info;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BDCMF_CP_InfoDataTable BDCMF_CP_Info {
            get {
                return this.tableBDCMF_CP_Info;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SonyCMF_CP_InfoDataTable SonyCMF_CP_Info {
            get {
                return this.tableSonyCMF_CP_Info;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CPS_FileDataTable CPS_File {
            get {
                return this.tableCPS_File;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Logical_dir_structDataTable Logical_dir_struct {
            get {
                return this.tableLogical_dir_struct;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public directoryDataTable directory {
            get {
                return this.tabledirectory;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public File_entryDataTable File_entry {
            get {
                return this.tableFile_entry;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public File_attributesDataTable File_attributes {
            get {
                return this.tableFile_attributes;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Physical_dir_structDataTable Physical_dir_struct {
            get {
                return this.tablePhysical_dir_struct;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Sequence_unitDataTable Sequence_unit {
            get {
                return this.tableSequence_unit;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Sequence_File_IDDataTable Sequence_File_ID {
            get {
                return this.tableSequence_File_ID;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Interleaved_unitDataTable Interleaved_unit {
            get {
                return this.tableInterleaved_unit;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Interleaved_File_IDDataTable Interleaved_File_ID {
            get {
                return this.tableInterleaved_File_ID;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Seamless_connection_unitDataTable Seamless_connection_unit {
            get {
                return this.tableSeamless_connection_unit;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PreviousDataTable Previous {
            get {
                return this.tablePrevious;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Current_File_IDDataTable Current_File_ID {
            get {
                return this.tableCurrent_File_ID;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            NewDataSet cln = ((NewDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        internal void InitVars() {
            this.tableFSDescriptor = ((FSDescriptorDataTable)(base.Tables["FSDescriptor"]));
            if ((this.tableFSDescriptor != null)) {
                this.tableFSDescriptor.InitVars();
            }
            this.tableApplicationInfo = ((ApplicationInfoDataTable)(base.Tables["ApplicationInfo"]));
            if ((this.tableApplicationInfo != null)) {
                this.tableApplicationInfo.InitVars();
            }
            this.tableVolume = ((VolumeDataTable)(base.Tables["Volume"]));
            if ((this.tableVolume != null)) {
                this.tableVolume.InitVars();
            }
            this.tableLayer_Info = ((Layer_InfoDataTable)(base.Tables["Layer_Info"]));
            if ((this.tableLayer_Info != null)) {
                this.tableLayer_Info.InitVars();
            }
            this.tableLayer_break = ((Layer_breakDataTable)(base.Tables["Layer_break"]));
            if ((this.tableLayer_break != null)) {
                this.tableLayer_break.InitVars();
            }
            this.tableM2TSFile = ((M2TSFileDataTable)(base.Tables["M2TSFile"]));
            if ((this.tableM2TSFile != null)) {
                this.tableM2TSFile.InitVars();
            }
            this.tableMetadata_mirror = ((Metadata_mirrorDataTable)(base.Tables["Metadata_mirror"]));
            if ((this.tableMetadata_mirror != null)) {
                this.tableMetadata_mirror.InitVars();
            }
            this.tableFS_OutputFilename = ((FS_OutputFilenameDataTable)(base.Tables["FS_OutputFilename"]));
            if ((this.tableFS_OutputFilename != null)) {
                this.tableFS_OutputFilename.InitVars();
            }
            this.tableBDCMF_Filename = ((BDCMF_FilenameDataTable)(base.Tables["BDCMF_Filename"]));
            if ((this.tableBDCMF_Filename != null)) {
                this.tableBDCMF_Filename.InitVars();
            }
            this.tableSonyCMF_Filename = ((SonyCMF_FilenameDataTable)(base.Tables["SonyCMF_Filename"]));
            if ((this.tableSonyCMF_Filename != null)) {
                this.tableSonyCMF_Filename.InitVars();
            }
            this.tableForBDCMFCreator = ((ForBDCMFCreatorDataTable)(base.Tables["ForBDCMFCreator"]));
            if ((this.tableForBDCMFCreator != null)) {
                this.tableForBDCMFCreator.InitVars();
            }
            this.tableCP_Info = ((CP_InfoDataTable)(base.Tables["CP_Info"]));
            if ((this.tableCP_Info != null)) {
                this.tableCP_Info.InitVars();
            }
            this.tableBDCMF_CP_Info = ((BDCMF_CP_InfoDataTable)(base.Tables["BDCMF_CP_Info"]));
            if ((this.tableBDCMF_CP_Info != null)) {
                this.tableBDCMF_CP_Info.InitVars();
            }
            this.tableSonyCMF_CP_Info = ((SonyCMF_CP_InfoDataTable)(base.Tables["SonyCMF_CP_Info"]));
            if ((this.tableSonyCMF_CP_Info != null)) {
                this.tableSonyCMF_CP_Info.InitVars();
            }
            this.tableCPS_File = ((CPS_FileDataTable)(base.Tables["CPS_File"]));
            if ((this.tableCPS_File != null)) {
                this.tableCPS_File.InitVars();
            }
            this.tableLogical_dir_struct = ((Logical_dir_structDataTable)(base.Tables["Logical_dir_struct"]));
            if ((this.tableLogical_dir_struct != null)) {
                this.tableLogical_dir_struct.InitVars();
            }
            this.tabledirectory = ((directoryDataTable)(base.Tables["directory"]));
            if ((this.tabledirectory != null)) {
                this.tabledirectory.InitVars();
            }
            this.tableFile_entry = ((File_entryDataTable)(base.Tables["File_entry"]));
            if ((this.tableFile_entry != null)) {
                this.tableFile_entry.InitVars();
            }
            this.tableFile_attributes = ((File_attributesDataTable)(base.Tables["File_attributes"]));
            if ((this.tableFile_attributes != null)) {
                this.tableFile_attributes.InitVars();
            }
            this.tablePhysical_dir_struct = ((Physical_dir_structDataTable)(base.Tables["Physical_dir_struct"]));
            if ((this.tablePhysical_dir_struct != null)) {
                this.tablePhysical_dir_struct.InitVars();
            }
            this.tableSequence_unit = ((Sequence_unitDataTable)(base.Tables["Sequence_unit"]));
            if ((this.tableSequence_unit != null)) {
                this.tableSequence_unit.InitVars();
            }
            this.tableSequence_File_ID = ((Sequence_File_IDDataTable)(base.Tables["Sequence_File_ID"]));
            if ((this.tableSequence_File_ID != null)) {
                this.tableSequence_File_ID.InitVars();
            }
            this.tableInterleaved_unit = ((Interleaved_unitDataTable)(base.Tables["Interleaved_unit"]));
            if ((this.tableInterleaved_unit != null)) {
                this.tableInterleaved_unit.InitVars();
            }
            this.tableInterleaved_File_ID = ((Interleaved_File_IDDataTable)(base.Tables["Interleaved_File_ID"]));
            if ((this.tableInterleaved_File_ID != null)) {
                this.tableInterleaved_File_ID.InitVars();
            }
            this.tableSeamless_connection_unit = ((Seamless_connection_unitDataTable)(base.Tables["Seamless_connection_unit"]));
            if ((this.tableSeamless_connection_unit != null)) {
                this.tableSeamless_connection_unit.InitVars();
            }
            this.tablePrevious = ((PreviousDataTable)(base.Tables["Previous"]));
            if ((this.tablePrevious != null)) {
                this.tablePrevious.InitVars();
            }
            this.tableCurrent_File_ID = ((Current_File_IDDataTable)(base.Tables["Current_File_ID"]));
            if ((this.tableCurrent_File_ID != null)) {
                this.tableCurrent_File_ID.InitVars();
            }
            this.relationFSDescriptor_ApplicationInfo = this.Relations["FSDescriptor_ApplicationInfo"];
            this.relationFSDescriptor_Volume = this.Relations["FSDescriptor_Volume"];
            this.relationFSDescriptor_Layer_Info = this.Relations["FSDescriptor_Layer_Info"];
            this.relationFSDescriptor_Layer_break = this.Relations["FSDescriptor_Layer_break"];
            this.relationLayer_break_M2TSFile = this.Relations["Layer_break_M2TSFile"];
            this.relationFSDescriptor_Metadata_mirror = this.Relations["FSDescriptor_Metadata_mirror"];
            this.relationFSDescriptor_FS_OutputFilename = this.Relations["FSDescriptor_FS_OutputFilename"];
            this.relationFS_OutputFilename_BDCMF_Filename = this.Relations["FS_OutputFilename_BDCMF_Filename"];
            this.relationFS_OutputFilename_SonyCMF_Filename = this.Relations["FS_OutputFilename_SonyCMF_Filename"];
            this.relationFSDescriptor_ForBDCMFCreator = this.Relations["FSDescriptor_ForBDCMFCreator"];
            this.relationFSDescriptor_CP_Info = this.Relations["FSDescriptor_CP_Info"];
            this.relationCP_Info_BDCMF_CP_Info = this.Relations["CP_Info_BDCMF_CP_Info"];
            this.relationCP_Info_SonyCMF_CP_Info = this.Relations["CP_Info_SonyCMF_CP_Info"];
            this.relationSonyCMF_CP_Info_CPS_File = this.Relations["SonyCMF_CP_Info_CPS_File"];
            this.relationFSDescriptor_Logical_dir_struct = this.Relations["FSDescriptor_Logical_dir_struct"];
            this.relationLogical_dir_struct_directory = this.Relations["Logical_dir_struct_directory"];
            this.relationdirectory_File_entry = this.Relations["directory_File_entry"];
            this.relationFile_entry_File_attributes = this.Relations["File_entry_File_attributes"];
            this.relationFSDescriptor_Physical_dir_struct = this.Relations["FSDescriptor_Physical_dir_struct"];
            this.relationPhysical_dir_struct_Sequence_unit = this.Relations["Physical_dir_struct_Sequence_unit"];
            this.relationSequence_unit_Sequence_File_ID = this.Relations["Sequence_unit_Sequence_File_ID"];
            this.relationPhysical_dir_struct_Interleaved_unit = this.Relations["Physical_dir_struct_Interleaved_unit"];
            this.relationInterleaved_unit_Interleaved_File_ID = this.Relations["Interleaved_unit_Interleaved_File_ID"];
            this.relationPhysical_dir_struct_Seamless_connection_unit = this.Relations["Physical_dir_struct_Seamless_connection_unit"];
            this.relationSeamless_connection_unit_Previous = this.Relations["Seamless_connection_unit_Previous"];
            this.relationPrevious_Current_File_ID = this.Relations["Previous_Current_File_ID"];
        }
        
        private void InitClass() {
            this.DataSetName = "NewDataSet";
            this.Locale = new global::System.Globalization.CultureInfo("");
            this.tableFSDescriptor = new FSDescriptorDataTable();
            base.Tables.Add(this.tableFSDescriptor);
            this.tableApplicationInfo = new ApplicationInfoDataTable();
            base.Tables.Add(this.tableApplicationInfo);
            this.tableVolume = new VolumeDataTable();
            base.Tables.Add(this.tableVolume);
            this.tableLayer_Info = new Layer_InfoDataTable();
            base.Tables.Add(this.tableLayer_Info);
            this.tableLayer_break = new Layer_breakDataTable();
            base.Tables.Add(this.tableLayer_break);
            this.tableM2TSFile = new M2TSFileDataTable();
            base.Tables.Add(this.tableM2TSFile);
            this.tableMetadata_mirror = new Metadata_mirrorDataTable();
            base.Tables.Add(this.tableMetadata_mirror);
            this.tableFS_OutputFilename = new FS_OutputFilenameDataTable();
            base.Tables.Add(this.tableFS_OutputFilename);
            this.tableBDCMF_Filename = new BDCMF_FilenameDataTable();
            base.Tables.Add(this.tableBDCMF_Filename);
            this.tableSonyCMF_Filename = new SonyCMF_FilenameDataTable();
            base.Tables.Add(this.tableSonyCMF_Filename);
            this.tableForBDCMFCreator = new ForBDCMFCreatorDataTable();
            base.Tables.Add(this.tableForBDCMFCreator);
            this.tableCP_Info = new CP_InfoDataTable();
            base.Tables.Add(this.tableCP_Info);
            this.tableBDCMF_CP_Info = new BDCMF_CP_InfoDataTable();
            base.Tables.Add(this.tableBDCMF_CP_Info);
            this.tableSonyCMF_CP_Info = new SonyCMF_CP_InfoDataTable();
            base.Tables.Add(this.tableSonyCMF_CP_Info);
            this.tableCPS_File = new CPS_FileDataTable();
            base.Tables.Add(this.tableCPS_File);
            this.tableLogical_dir_struct = new Logical_dir_structDataTable();
            base.Tables.Add(this.tableLogical_dir_struct);
            this.tabledirectory = new directoryDataTable();
            base.Tables.Add(this.tabledirectory);
            this.tableFile_entry = new File_entryDataTable();
            base.Tables.Add(this.tableFile_entry);
            this.tableFile_attributes = new File_attributesDataTable();
            base.Tables.Add(this.tableFile_attributes);
            this.tablePhysical_dir_struct = new Physical_dir_structDataTable();
            base.Tables.Add(this.tablePhysical_dir_struct);
            this.tableSequence_unit = new Sequence_unitDataTable();
            base.Tables.Add(this.tableSequence_unit);
            this.tableSequence_File_ID = new Sequence_File_IDDataTable();
            base.Tables.Add(this.tableSequence_File_ID);
            this.tableInterleaved_unit = new Interleaved_unitDataTable();
            base.Tables.Add(this.tableInterleaved_unit);
            this.tableInterleaved_File_ID = new Interleaved_File_IDDataTable();
            base.Tables.Add(this.tableInterleaved_File_ID);
            this.tableSeamless_connection_unit = new Seamless_connection_unitDataTable();
            base.Tables.Add(this.tableSeamless_connection_unit);
            this.tablePrevious = new PreviousDataTable();
            base.Tables.Add(this.tablePrevious);
            this.tableCurrent_File_ID = new Current_File_IDDataTable();
            base.Tables.Add(this.tableCurrent_File_ID);
            this.relationFSDescriptor_ApplicationInfo = new global::System.Data.DataRelation("FSDescriptor_ApplicationInfo", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableApplicationInfo.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_ApplicationInfo.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_ApplicationInfo);
            this.relationFSDescriptor_Volume = new global::System.Data.DataRelation("FSDescriptor_Volume", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Volume.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Volume);
            this.relationFSDescriptor_Layer_Info = new global::System.Data.DataRelation("FSDescriptor_Layer_Info", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLayer_Info.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Layer_Info.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Layer_Info);
            this.relationFSDescriptor_Layer_break = new global::System.Data.DataRelation("FSDescriptor_Layer_break", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLayer_break.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Layer_break.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Layer_break);
            this.relationLayer_break_M2TSFile = new global::System.Data.DataRelation("Layer_break_M2TSFile", new global::System.Data.DataColumn[] {
                        this.tableLayer_break.Layer_break_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableM2TSFile.Layer_break_IdColumn}, false);
            this.relationLayer_break_M2TSFile.Nested = true;
            this.Relations.Add(this.relationLayer_break_M2TSFile);
            this.relationFSDescriptor_Metadata_mirror = new global::System.Data.DataRelation("FSDescriptor_Metadata_mirror", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableMetadata_mirror.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Metadata_mirror.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Metadata_mirror);
            this.relationFSDescriptor_FS_OutputFilename = new global::System.Data.DataRelation("FSDescriptor_FS_OutputFilename", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFS_OutputFilename.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_FS_OutputFilename.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_FS_OutputFilename);
            this.relationFS_OutputFilename_BDCMF_Filename = new global::System.Data.DataRelation("FS_OutputFilename_BDCMF_Filename", new global::System.Data.DataColumn[] {
                        this.tableFS_OutputFilename.FS_OutputFilename_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBDCMF_Filename.FS_OutputFilename_IdColumn}, false);
            this.relationFS_OutputFilename_BDCMF_Filename.Nested = true;
            this.Relations.Add(this.relationFS_OutputFilename_BDCMF_Filename);
            this.relationFS_OutputFilename_SonyCMF_Filename = new global::System.Data.DataRelation("FS_OutputFilename_SonyCMF_Filename", new global::System.Data.DataColumn[] {
                        this.tableFS_OutputFilename.FS_OutputFilename_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSonyCMF_Filename.FS_OutputFilename_IdColumn}, false);
            this.relationFS_OutputFilename_SonyCMF_Filename.Nested = true;
            this.Relations.Add(this.relationFS_OutputFilename_SonyCMF_Filename);
            this.relationFSDescriptor_ForBDCMFCreator = new global::System.Data.DataRelation("FSDescriptor_ForBDCMFCreator", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableForBDCMFCreator.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_ForBDCMFCreator.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_ForBDCMFCreator);
            this.relationFSDescriptor_CP_Info = new global::System.Data.DataRelation("FSDescriptor_CP_Info", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCP_Info.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_CP_Info.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_CP_Info);
            this.relationCP_Info_BDCMF_CP_Info = new global::System.Data.DataRelation("CP_Info_BDCMF_CP_Info", new global::System.Data.DataColumn[] {
                        this.tableCP_Info.CP_Info_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBDCMF_CP_Info.CP_Info_IdColumn}, false);
            this.relationCP_Info_BDCMF_CP_Info.Nested = true;
            this.Relations.Add(this.relationCP_Info_BDCMF_CP_Info);
            this.relationCP_Info_SonyCMF_CP_Info = new global::System.Data.DataRelation("CP_Info_SonyCMF_CP_Info", new global::System.Data.DataColumn[] {
                        this.tableCP_Info.CP_Info_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSonyCMF_CP_Info.CP_Info_IdColumn}, false);
            this.relationCP_Info_SonyCMF_CP_Info.Nested = true;
            this.Relations.Add(this.relationCP_Info_SonyCMF_CP_Info);
            this.relationSonyCMF_CP_Info_CPS_File = new global::System.Data.DataRelation("SonyCMF_CP_Info_CPS_File", new global::System.Data.DataColumn[] {
                        this.tableSonyCMF_CP_Info.SonyCMF_CP_Info_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCPS_File.SonyCMF_CP_Info_IdColumn}, false);
            this.relationSonyCMF_CP_Info_CPS_File.Nested = true;
            this.Relations.Add(this.relationSonyCMF_CP_Info_CPS_File);
            this.relationFSDescriptor_Logical_dir_struct = new global::System.Data.DataRelation("FSDescriptor_Logical_dir_struct", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLogical_dir_struct.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Logical_dir_struct.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Logical_dir_struct);
            this.relationLogical_dir_struct_directory = new global::System.Data.DataRelation("Logical_dir_struct_directory", new global::System.Data.DataColumn[] {
                        this.tableLogical_dir_struct.Logical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tabledirectory.Logical_dir_struct_IdColumn}, false);
            this.relationLogical_dir_struct_directory.Nested = true;
            this.Relations.Add(this.relationLogical_dir_struct_directory);
            this.relationdirectory_File_entry = new global::System.Data.DataRelation("directory_File_entry", new global::System.Data.DataColumn[] {
                        this.tabledirectory.directory_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFile_entry.directory_IdColumn}, false);
            this.relationdirectory_File_entry.Nested = true;
            this.Relations.Add(this.relationdirectory_File_entry);
            this.relationFile_entry_File_attributes = new global::System.Data.DataRelation("File_entry_File_attributes", new global::System.Data.DataColumn[] {
                        this.tableFile_entry.File_entry_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFile_attributes.File_entry_IdColumn}, false);
            this.relationFile_entry_File_attributes.Nested = true;
            this.Relations.Add(this.relationFile_entry_File_attributes);
            this.relationFSDescriptor_Physical_dir_struct = new global::System.Data.DataRelation("FSDescriptor_Physical_dir_struct", new global::System.Data.DataColumn[] {
                        this.tableFSDescriptor.FSDescriptor_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePhysical_dir_struct.FSDescriptor_IdColumn}, false);
            this.relationFSDescriptor_Physical_dir_struct.Nested = true;
            this.Relations.Add(this.relationFSDescriptor_Physical_dir_struct);
            this.relationPhysical_dir_struct_Sequence_unit = new global::System.Data.DataRelation("Physical_dir_struct_Sequence_unit", new global::System.Data.DataColumn[] {
                        this.tablePhysical_dir_struct.Physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSequence_unit.Physical_dir_struct_IdColumn}, false);
            this.relationPhysical_dir_struct_Sequence_unit.Nested = true;
            this.Relations.Add(this.relationPhysical_dir_struct_Sequence_unit);
            this.relationSequence_unit_Sequence_File_ID = new global::System.Data.DataRelation("Sequence_unit_Sequence_File_ID", new global::System.Data.DataColumn[] {
                        this.tableSequence_unit.Sequence_unit_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSequence_File_ID.Sequence_unit_IdColumn}, false);
            this.relationSequence_unit_Sequence_File_ID.Nested = true;
            this.Relations.Add(this.relationSequence_unit_Sequence_File_ID);
            this.relationPhysical_dir_struct_Interleaved_unit = new global::System.Data.DataRelation("Physical_dir_struct_Interleaved_unit", new global::System.Data.DataColumn[] {
                        this.tablePhysical_dir_struct.Physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterleaved_unit.Physical_dir_struct_IdColumn}, false);
            this.relationPhysical_dir_struct_Interleaved_unit.Nested = true;
            this.Relations.Add(this.relationPhysical_dir_struct_Interleaved_unit);
            this.relationInterleaved_unit_Interleaved_File_ID = new global::System.Data.DataRelation("Interleaved_unit_Interleaved_File_ID", new global::System.Data.DataColumn[] {
                        this.tableInterleaved_unit.Interleaved_unit_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterleaved_File_ID.Interleaved_unit_IdColumn}, false);
            this.relationInterleaved_unit_Interleaved_File_ID.Nested = true;
            this.Relations.Add(this.relationInterleaved_unit_Interleaved_File_ID);
            this.relationPhysical_dir_struct_Seamless_connection_unit = new global::System.Data.DataRelation("Physical_dir_struct_Seamless_connection_unit", new global::System.Data.DataColumn[] {
                        this.tablePhysical_dir_struct.Physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSeamless_connection_unit.Physical_dir_struct_IdColumn}, false);
            this.relationPhysical_dir_struct_Seamless_connection_unit.Nested = true;
            this.Relations.Add(this.relationPhysical_dir_struct_Seamless_connection_unit);
            this.relationSeamless_connection_unit_Previous = new global::System.Data.DataRelation("Seamless_connection_unit_Previous", new global::System.Data.DataColumn[] {
                        this.tableSeamless_connection_unit.Seamless_connection_unit_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePrevious.Seamless_connection_unit_IdColumn}, false);
            this.relationSeamless_connection_unit_Previous.Nested = true;
            this.Relations.Add(this.relationSeamless_connection_unit_Previous);
            this.relationPrevious_Current_File_ID = new global::System.Data.DataRelation("Previous_Current_File_ID", new global::System.Data.DataColumn[] {
                        this.tablePrevious.Previous_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCurrent_File_ID.Previous_IdColumn}, false);
            this.relationPrevious_Current_File_ID.Nested = true;
            this.Relations.Add(this.relationPrevious_Current_File_ID);
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FSDescriptorDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnCommon_date_time;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal FSDescriptorDataTable() : 
                    base("FSDescriptor") {
                this.InitClass();
            }
            
            internal FSDescriptorDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Common_date_timeColumn {
                get {
                    return this.columnCommon_date_time;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public FSDescriptorRow this[int index] {
                get {
                    return ((FSDescriptorRow)(this.Rows[index]));
                }
            }
            
            public event FSDescriptorRowChangeEventHandler FSDescriptorRowChanged;
            
            public event FSDescriptorRowChangeEventHandler FSDescriptorRowChanging;
            
            public event FSDescriptorRowChangeEventHandler FSDescriptorRowDeleted;
            
            public event FSDescriptorRowChangeEventHandler FSDescriptorRowDeleting;
            
            public FSDescriptorRow AddFSDescriptorRow(System.DateTime Common_date_time) {
                FSDescriptorRow rowFSDescriptorRow = ((FSDescriptorRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Common_date_time,
                        null};
                rowFSDescriptorRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFSDescriptorRow);
                return rowFSDescriptorRow;
            }
            
            public void AddFSDescriptorRow(FSDescriptorRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                FSDescriptorDataTable cln = ((FSDescriptorDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new FSDescriptorDataTable();
            }
            
            internal void InitVars() {
                this.columnCommon_date_time = base.Columns["Common_date_time"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnCommon_date_time = new global::System.Data.DataColumn("Common_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCommon_date_time);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnFSDescriptor_Id}, false));
                this.columnFSDescriptor_Id.AutoIncrement = true;
                this.columnFSDescriptor_Id.AllowDBNull = false;
                this.columnFSDescriptor_Id.Unique = true;
            }
            
            public FSDescriptorRow NewFSDescriptorRow() {
                return ((FSDescriptorRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new FSDescriptorRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(FSDescriptorRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FSDescriptorRowChanged != null)) {
                    this.FSDescriptorRowChanged(this, new FSDescriptorRowChangeEvent(((FSDescriptorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FSDescriptorRowChanging != null)) {
                    this.FSDescriptorRowChanging(this, new FSDescriptorRowChangeEvent(((FSDescriptorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FSDescriptorRowDeleted != null)) {
                    this.FSDescriptorRowDeleted(this, new FSDescriptorRowChangeEvent(((FSDescriptorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FSDescriptorRowDeleting != null)) {
                    this.FSDescriptorRowDeleting(this, new FSDescriptorRowChangeEvent(((FSDescriptorRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveFSDescriptorRow(FSDescriptorRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FSDescriptorRow : global::System.Data.DataRow {
            
            private FSDescriptorDataTable tableFSDescriptor;
            
            internal FSDescriptorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFSDescriptor = ((FSDescriptorDataTable)(this.Table));
            }
            
            public System.DateTime Common_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableFSDescriptor.Common_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Common_date_time\' in table \'FSDescriptor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFSDescriptor.Common_date_timeColumn] = value;
                }
            }
            
            public bool IsCommon_date_timeNull() {
                return this.IsNull(this.tableFSDescriptor.Common_date_timeColumn);
            }
            
            public void SetCommon_date_timeNull() {
                this[this.tableFSDescriptor.Common_date_timeColumn] = global::System.Convert.DBNull;
            }
            
            public ApplicationInfoRow[] GetApplicationInfoRows() {
                if ((this.Table.ChildRelations["FSDescriptor_ApplicationInfo"] == null)) {
                    return new ApplicationInfoRow[0];
                }
                else {
                    return ((ApplicationInfoRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_ApplicationInfo"])));
                }
            }
            
            public VolumeRow[] GetVolumeRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Volume"] == null)) {
                    return new VolumeRow[0];
                }
                else {
                    return ((VolumeRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Volume"])));
                }
            }
            
            public Layer_InfoRow[] GetLayer_InfoRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Layer_Info"] == null)) {
                    return new Layer_InfoRow[0];
                }
                else {
                    return ((Layer_InfoRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Layer_Info"])));
                }
            }
            
            public Layer_breakRow[] GetLayer_breakRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Layer_break"] == null)) {
                    return new Layer_breakRow[0];
                }
                else {
                    return ((Layer_breakRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Layer_break"])));
                }
            }
            
            public Metadata_mirrorRow[] GetMetadata_mirrorRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Metadata_mirror"] == null)) {
                    return new Metadata_mirrorRow[0];
                }
                else {
                    return ((Metadata_mirrorRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Metadata_mirror"])));
                }
            }
            
            public FS_OutputFilenameRow[] GetFS_OutputFilenameRows() {
                if ((this.Table.ChildRelations["FSDescriptor_FS_OutputFilename"] == null)) {
                    return new FS_OutputFilenameRow[0];
                }
                else {
                    return ((FS_OutputFilenameRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_FS_OutputFilename"])));
                }
            }
            
            public ForBDCMFCreatorRow[] GetForBDCMFCreatorRows() {
                if ((this.Table.ChildRelations["FSDescriptor_ForBDCMFCreator"] == null)) {
                    return new ForBDCMFCreatorRow[0];
                }
                else {
                    return ((ForBDCMFCreatorRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_ForBDCMFCreator"])));
                }
            }
            
            public CP_InfoRow[] GetCP_InfoRows() {
                if ((this.Table.ChildRelations["FSDescriptor_CP_Info"] == null)) {
                    return new CP_InfoRow[0];
                }
                else {
                    return ((CP_InfoRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_CP_Info"])));
                }
            }
            
            public Logical_dir_structRow[] GetLogical_dir_structRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Logical_dir_struct"] == null)) {
                    return new Logical_dir_structRow[0];
                }
                else {
                    return ((Logical_dir_structRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Logical_dir_struct"])));
                }
            }
            
            public Physical_dir_structRow[] GetPhysical_dir_structRows() {
                if ((this.Table.ChildRelations["FSDescriptor_Physical_dir_struct"] == null)) {
                    return new Physical_dir_structRow[0];
                }
                else {
                    return ((Physical_dir_structRow[])(base.GetChildRows(this.Table.ChildRelations["FSDescriptor_Physical_dir_struct"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ApplicationInfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal ApplicationInfoDataTable() : 
                    base("ApplicationInfo") {
                this.InitClass();
            }
            
            internal ApplicationInfoDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public ApplicationInfoRow this[int index] {
                get {
                    return ((ApplicationInfoRow)(this.Rows[index]));
                }
            }
            
            public event ApplicationInfoRowChangeEventHandler ApplicationInfoRowChanged;
            
            public event ApplicationInfoRowChangeEventHandler ApplicationInfoRowChanging;
            
            public event ApplicationInfoRowChangeEventHandler ApplicationInfoRowDeleted;
            
            public event ApplicationInfoRowChangeEventHandler ApplicationInfoRowDeleting;
            
            public ApplicationInfoRow AddApplicationInfoRow(FSDescriptorRow parentFSDescriptorRowByFSDescriptor_ApplicationInfo) {
                ApplicationInfoRow rowApplicationInfoRow = ((ApplicationInfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        parentFSDescriptorRowByFSDescriptor_ApplicationInfo[1]};
                rowApplicationInfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowApplicationInfoRow);
                return rowApplicationInfoRow;
            }
            
            public void AddApplicationInfoRow(ApplicationInfoRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                ApplicationInfoDataTable cln = ((ApplicationInfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new ApplicationInfoDataTable();
            }
            
            internal void InitVars() {
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
            }
            
            public ApplicationInfoRow NewApplicationInfoRow() {
                return ((ApplicationInfoRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ApplicationInfoRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ApplicationInfoRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ApplicationInfoRowChanged != null)) {
                    this.ApplicationInfoRowChanged(this, new ApplicationInfoRowChangeEvent(((ApplicationInfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ApplicationInfoRowChanging != null)) {
                    this.ApplicationInfoRowChanging(this, new ApplicationInfoRowChangeEvent(((ApplicationInfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ApplicationInfoRowDeleted != null)) {
                    this.ApplicationInfoRowDeleted(this, new ApplicationInfoRowChangeEvent(((ApplicationInfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ApplicationInfoRowDeleting != null)) {
                    this.ApplicationInfoRowDeleting(this, new ApplicationInfoRowChangeEvent(((ApplicationInfoRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveApplicationInfoRow(ApplicationInfoRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ApplicationInfoRow : global::System.Data.DataRow {
            
            private ApplicationInfoDataTable tableApplicationInfo;
            
            internal ApplicationInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableApplicationInfo = ((ApplicationInfoDataTable)(this.Table));
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_ApplicationInfo"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_ApplicationInfo"]);
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class VolumeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnVolume_ID;
            
            private global::System.Data.DataColumn columnVolume_Set_ID;
            
            private global::System.Data.DataColumn columnLogical_Volume_ID;
            
            private global::System.Data.DataColumn columnFile_Set_ID;
            
            private global::System.Data.DataColumn columnApplication_ID;
            
            private global::System.Data.DataColumn columnImplementation_ID;
            
            private global::System.Data.DataColumn columnImplementation_Use;
            
            private global::System.Data.DataColumn columnRecording_date_time;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal VolumeDataTable() : 
                    base("Volume") {
                this.InitClass();
            }
            
            internal VolumeDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Volume_IDColumn {
                get {
                    return this.columnVolume_ID;
                }
            }
            
            internal global::System.Data.DataColumn Volume_Set_IDColumn {
                get {
                    return this.columnVolume_Set_ID;
                }
            }
            
            internal global::System.Data.DataColumn Logical_Volume_IDColumn {
                get {
                    return this.columnLogical_Volume_ID;
                }
            }
            
            internal global::System.Data.DataColumn File_Set_IDColumn {
                get {
                    return this.columnFile_Set_ID;
                }
            }
            
            internal global::System.Data.DataColumn Application_IDColumn {
                get {
                    return this.columnApplication_ID;
                }
            }
            
            internal global::System.Data.DataColumn Implementation_IDColumn {
                get {
                    return this.columnImplementation_ID;
                }
            }
            
            internal global::System.Data.DataColumn Implementation_UseColumn {
                get {
                    return this.columnImplementation_Use;
                }
            }
            
            internal global::System.Data.DataColumn Recording_date_timeColumn {
                get {
                    return this.columnRecording_date_time;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public VolumeRow this[int index] {
                get {
                    return ((VolumeRow)(this.Rows[index]));
                }
            }
            
            public event VolumeRowChangeEventHandler VolumeRowChanged;
            
            public event VolumeRowChangeEventHandler VolumeRowChanging;
            
            public event VolumeRowChangeEventHandler VolumeRowDeleted;
            
            public event VolumeRowChangeEventHandler VolumeRowDeleting;
            
            public VolumeRow AddVolumeRow(string Volume_ID, string Volume_Set_ID, string Logical_Volume_ID, string File_Set_ID, string Application_ID, string Implementation_ID, string Implementation_Use, System.DateTime Recording_date_time, FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Volume) {
                VolumeRow rowVolumeRow = ((VolumeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Volume_ID,
                        Volume_Set_ID,
                        Logical_Volume_ID,
                        File_Set_ID,
                        Application_ID,
                        Implementation_ID,
                        Implementation_Use,
                        Recording_date_time,
                        parentFSDescriptorRowByFSDescriptor_Volume[1]};
                rowVolumeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowVolumeRow);
                return rowVolumeRow;
            }
            
            public void AddVolumeRow(VolumeRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                VolumeDataTable cln = ((VolumeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new VolumeDataTable();
            }
            
            internal void InitVars() {
                this.columnVolume_ID = base.Columns["Volume_ID"];
                this.columnVolume_Set_ID = base.Columns["Volume_Set_ID"];
                this.columnLogical_Volume_ID = base.Columns["Logical_Volume_ID"];
                this.columnFile_Set_ID = base.Columns["File_Set_ID"];
                this.columnApplication_ID = base.Columns["Application_ID"];
                this.columnImplementation_ID = base.Columns["Implementation_ID"];
                this.columnImplementation_Use = base.Columns["Implementation_Use"];
                this.columnRecording_date_time = base.Columns["Recording_date_time"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnVolume_ID = new global::System.Data.DataColumn("Volume_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolume_ID);
                this.columnVolume_Set_ID = new global::System.Data.DataColumn("Volume_Set_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolume_Set_ID);
                this.columnLogical_Volume_ID = new global::System.Data.DataColumn("Logical_Volume_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogical_Volume_ID);
                this.columnFile_Set_ID = new global::System.Data.DataColumn("File_Set_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_Set_ID);
                this.columnApplication_ID = new global::System.Data.DataColumn("Application_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnApplication_ID);
                this.columnImplementation_ID = new global::System.Data.DataColumn("Implementation_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnImplementation_ID);
                this.columnImplementation_Use = new global::System.Data.DataColumn("Implementation_Use", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnImplementation_Use);
                this.columnRecording_date_time = new global::System.Data.DataColumn("Recording_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecording_date_time);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
            }
            
            public VolumeRow NewVolumeRow() {
                return ((VolumeRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new VolumeRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(VolumeRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.VolumeRowChanged != null)) {
                    this.VolumeRowChanged(this, new VolumeRowChangeEvent(((VolumeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.VolumeRowChanging != null)) {
                    this.VolumeRowChanging(this, new VolumeRowChangeEvent(((VolumeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.VolumeRowDeleted != null)) {
                    this.VolumeRowDeleted(this, new VolumeRowChangeEvent(((VolumeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.VolumeRowDeleting != null)) {
                    this.VolumeRowDeleting(this, new VolumeRowChangeEvent(((VolumeRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveVolumeRow(VolumeRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class VolumeRow : global::System.Data.DataRow {
            
            private VolumeDataTable tableVolume;
            
            internal VolumeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableVolume = ((VolumeDataTable)(this.Table));
            }
            
            public string Volume_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Volume_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Volume_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Volume_IDColumn] = value;
                }
            }
            
            public string Volume_Set_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Volume_Set_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Volume_Set_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Volume_Set_IDColumn] = value;
                }
            }
            
            public string Logical_Volume_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Logical_Volume_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Logical_Volume_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Logical_Volume_IDColumn] = value;
                }
            }
            
            public string File_Set_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.File_Set_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'File_Set_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.File_Set_IDColumn] = value;
                }
            }
            
            public string Application_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Application_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Application_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Application_IDColumn] = value;
                }
            }
            
            public string Implementation_ID {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Implementation_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Implementation_ID\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Implementation_IDColumn] = value;
                }
            }
            
            public string Implementation_Use {
                get {
                    try {
                        return ((string)(this[this.tableVolume.Implementation_UseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Implementation_Use\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Implementation_UseColumn] = value;
                }
            }
            
            public System.DateTime Recording_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableVolume.Recording_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Recording_date_time\' in table \'Volume\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableVolume.Recording_date_timeColumn] = value;
                }
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Volume"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Volume"]);
                }
            }
            
            public bool IsVolume_IDNull() {
                return this.IsNull(this.tableVolume.Volume_IDColumn);
            }
            
            public void SetVolume_IDNull() {
                this[this.tableVolume.Volume_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsVolume_Set_IDNull() {
                return this.IsNull(this.tableVolume.Volume_Set_IDColumn);
            }
            
            public void SetVolume_Set_IDNull() {
                this[this.tableVolume.Volume_Set_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLogical_Volume_IDNull() {
                return this.IsNull(this.tableVolume.Logical_Volume_IDColumn);
            }
            
            public void SetLogical_Volume_IDNull() {
                this[this.tableVolume.Logical_Volume_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFile_Set_IDNull() {
                return this.IsNull(this.tableVolume.File_Set_IDColumn);
            }
            
            public void SetFile_Set_IDNull() {
                this[this.tableVolume.File_Set_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsApplication_IDNull() {
                return this.IsNull(this.tableVolume.Application_IDColumn);
            }
            
            public void SetApplication_IDNull() {
                this[this.tableVolume.Application_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsImplementation_IDNull() {
                return this.IsNull(this.tableVolume.Implementation_IDColumn);
            }
            
            public void SetImplementation_IDNull() {
                this[this.tableVolume.Implementation_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsImplementation_UseNull() {
                return this.IsNull(this.tableVolume.Implementation_UseColumn);
            }
            
            public void SetImplementation_UseNull() {
                this[this.tableVolume.Implementation_UseColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsRecording_date_timeNull() {
                return this.IsNull(this.tableVolume.Recording_date_timeColumn);
            }
            
            public void SetRecording_date_timeNull() {
                this[this.tableVolume.Recording_date_timeColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Layer_InfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnLayer_max_size;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal Layer_InfoDataTable() : 
                    base("Layer_Info") {
                this.InitClass();
            }
            
            internal Layer_InfoDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Layer_max_sizeColumn {
                get {
                    return this.columnLayer_max_size;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public Layer_InfoRow this[int index] {
                get {
                    return ((Layer_InfoRow)(this.Rows[index]));
                }
            }
            
            public event Layer_InfoRowChangeEventHandler Layer_InfoRowChanged;
            
            public event Layer_InfoRowChangeEventHandler Layer_InfoRowChanging;
            
            public event Layer_InfoRowChangeEventHandler Layer_InfoRowDeleted;
            
            public event Layer_InfoRowChangeEventHandler Layer_InfoRowDeleting;
            
            public Layer_InfoRow AddLayer_InfoRow(uint Layer_max_size, FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Layer_Info) {
                Layer_InfoRow rowLayer_InfoRow = ((Layer_InfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Layer_max_size,
                        parentFSDescriptorRowByFSDescriptor_Layer_Info[1]};
                rowLayer_InfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowLayer_InfoRow);
                return rowLayer_InfoRow;
            }
            
            public void AddLayer_InfoRow(Layer_InfoRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Layer_InfoDataTable cln = ((Layer_InfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Layer_InfoDataTable();
            }
            
            internal void InitVars() {
                this.columnLayer_max_size = base.Columns["Layer_max_size"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnLayer_max_size = new global::System.Data.DataColumn("Layer_max_size", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLayer_max_size);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
            }
            
            public Layer_InfoRow NewLayer_InfoRow() {
                return ((Layer_InfoRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Layer_InfoRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Layer_InfoRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Layer_InfoRowChanged != null)) {
                    this.Layer_InfoRowChanged(this, new Layer_InfoRowChangeEvent(((Layer_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Layer_InfoRowChanging != null)) {
                    this.Layer_InfoRowChanging(this, new Layer_InfoRowChangeEvent(((Layer_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Layer_InfoRowDeleted != null)) {
                    this.Layer_InfoRowDeleted(this, new Layer_InfoRowChangeEvent(((Layer_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Layer_InfoRowDeleting != null)) {
                    this.Layer_InfoRowDeleting(this, new Layer_InfoRowChangeEvent(((Layer_InfoRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveLayer_InfoRow(Layer_InfoRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Layer_breakDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnbreak_before_File_ID;
            
            private global::System.Data.DataColumn columnLayer_break_Id;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal Layer_breakDataTable() : 
                    base("Layer_break") {
                this.InitClass();
            }
            
            internal Layer_breakDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn break_before_File_IDColumn {
                get {
                    return this.columnbreak_before_File_ID;
                }
            }
            
            internal global::System.Data.DataColumn Layer_break_IdColumn {
                get {
                    return this.columnLayer_break_Id;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public Layer_breakRow this[int index] {
                get {
                    return ((Layer_breakRow)(this.Rows[index]));
                }
            }
            
            public event Layer_breakRowChangeEventHandler Layer_breakRowChanged;
            
            public event Layer_breakRowChangeEventHandler Layer_breakRowChanging;
            
            public event Layer_breakRowChangeEventHandler Layer_breakRowDeleted;
            
            public event Layer_breakRowChangeEventHandler Layer_breakRowDeleting;
            
            public Layer_breakRow AddLayer_breakRow(uint break_before_File_ID, FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Layer_break) {
                Layer_breakRow rowLayer_breakRow = ((Layer_breakRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        break_before_File_ID,
                        null,
                        parentFSDescriptorRowByFSDescriptor_Layer_break[1]};
                rowLayer_breakRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowLayer_breakRow);
                return rowLayer_breakRow;
            }
            
            public void AddLayer_breakRow(Layer_breakRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Layer_breakDataTable cln = ((Layer_breakDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Layer_breakDataTable();
            }
            
            internal void InitVars() {
                this.columnbreak_before_File_ID = base.Columns["break_before_File_ID"];
                this.columnLayer_break_Id = base.Columns["Layer_break_Id"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnbreak_before_File_ID = new global::System.Data.DataColumn("break_before_File_ID", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbreak_before_File_ID);
                this.columnLayer_break_Id = new global::System.Data.DataColumn("Layer_break_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnLayer_break_Id);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnLayer_break_Id}, false));
                this.columnLayer_break_Id.AutoIncrement = true;
                this.columnLayer_break_Id.AllowDBNull = false;
                this.columnLayer_break_Id.Unique = true;
            }
            
            public Layer_breakRow NewLayer_breakRow() {
                return ((Layer_breakRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Layer_breakRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Layer_breakRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Layer_breakRowChanged != null)) {
                    this.Layer_breakRowChanged(this, new Layer_breakRowChangeEvent(((Layer_breakRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Layer_breakRowChanging != null)) {
                    this.Layer_breakRowChanging(this, new Layer_breakRowChangeEvent(((Layer_breakRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Layer_breakRowDeleted != null)) {
                    this.Layer_breakRowDeleted(this, new Layer_breakRowChangeEvent(((Layer_breakRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Layer_breakRowDeleting != null)) {
                    this.Layer_breakRowDeleting(this, new Layer_breakRowChangeEvent(((Layer_breakRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveLayer_breakRow(Layer_breakRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Layer_breakRow : global::System.Data.DataRow {
            
            private Layer_breakDataTable tableLayer_break;
            
            internal Layer_breakRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLayer_break = ((Layer_breakDataTable)(this.Table));
            }
            
            public uint break_before_File_ID {
                get {
                    try {
                        return ((uint)(this[this.tableLayer_break.break_before_File_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'break_before_File_ID\' in table \'Layer_break\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLayer_break.break_before_File_IDColumn] = value;
                }
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Layer_break"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Layer_break"]);
                }
            }
            
            public bool Isbreak_before_File_IDNull() {
                return this.IsNull(this.tableLayer_break.break_before_File_IDColumn);
            }
            
            public void Setbreak_before_File_IDNull() {
                this[this.tableLayer_break.break_before_File_IDColumn] = global::System.Convert.DBNull;
            }
            
            public M2TSFileRow[] GetM2TSFileRows() {
                if ((this.Table.ChildRelations["Layer_break_M2TSFile"] == null)) {
                    return new M2TSFileRow[0];
                }
                else {
                    return ((M2TSFileRow[])(base.GetChildRows(this.Table.ChildRelations["Layer_break_M2TSFile"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class M2TSFileDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columnstc_id;
            
            private global::System.Data.DataColumn columnLayer_break_PTS;
            
            private global::System.Data.DataColumn columnPermission_scope;
            
            private global::System.Data.DataColumn columnLayer_break_Id;
            
            internal M2TSFileDataTable() : 
                    base("M2TSFile") {
                this.InitClass();
            }
            
            internal M2TSFileDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }
            
            internal global::System.Data.DataColumn stc_idColumn {
                get {
                    return this.columnstc_id;
                }
            }
            
            internal global::System.Data.DataColumn Layer_break_PTSColumn {
                get {
                    return this.columnLayer_break_PTS;
                }
            }
            
            internal global::System.Data.DataColumn Permission_scopeColumn {
                get {
                    return this.columnPermission_scope;
                }
            }
            
            internal global::System.Data.DataColumn Layer_break_IdColumn {
                get {
                    return this.columnLayer_break_Id;
                }
            }
            
            public M2TSFileRow this[int index] {
                get {
                    return ((M2TSFileRow)(this.Rows[index]));
                }
            }
            
            public event M2TSFileRowChangeEventHandler M2TSFileRowChanged;
            
            public event M2TSFileRowChangeEventHandler M2TSFileRowChanging;
            
            public event M2TSFileRowChangeEventHandler M2TSFileRowDeleted;
            
            public event M2TSFileRowChangeEventHandler M2TSFileRowDeleting;
            
            public M2TSFileRow AddM2TSFileRow(uint File_ID, uint stc_id, uint Layer_break_PTS, uint Permission_scope, Layer_breakRow parentLayer_breakRowByLayer_break_M2TSFile) {
                M2TSFileRow rowM2TSFileRow = ((M2TSFileRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        stc_id,
                        Layer_break_PTS,
                        Permission_scope,
                        parentLayer_breakRowByLayer_break_M2TSFile[1]};
                rowM2TSFileRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowM2TSFileRow);
                return rowM2TSFileRow;
            }
            
            public void AddM2TSFileRow(M2TSFileRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                M2TSFileDataTable cln = ((M2TSFileDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new M2TSFileDataTable();
            }
            
            internal void InitVars() {
                this.columnFile_ID = base.Columns["File_ID"];
                this.columnstc_id = base.Columns["stc_id"];
                this.columnLayer_break_PTS = base.Columns["Layer_break_PTS"];
                this.columnPermission_scope = base.Columns["Permission_scope"];
                this.columnLayer_break_Id = base.Columns["Layer_break_Id"];
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_ID);
                this.columnstc_id = new global::System.Data.DataColumn("stc_id", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnstc_id);
                this.columnLayer_break_PTS = new global::System.Data.DataColumn("Layer_break_PTS", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLayer_break_PTS);
                this.columnPermission_scope = new global::System.Data.DataColumn("Permission_scope", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermission_scope);
                this.columnLayer_break_Id = new global::System.Data.DataColumn("Layer_break_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnLayer_break_Id);
            }
            
            public M2TSFileRow NewM2TSFileRow() {
                return ((M2TSFileRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new M2TSFileRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(M2TSFileRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.M2TSFileRowChanged != null)) {
                    this.M2TSFileRowChanged(this, new M2TSFileRowChangeEvent(((M2TSFileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.M2TSFileRowChanging != null)) {
                    this.M2TSFileRowChanging(this, new M2TSFileRowChangeEvent(((M2TSFileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.M2TSFileRowDeleted != null)) {
                    this.M2TSFileRowDeleted(this, new M2TSFileRowChangeEvent(((M2TSFileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.M2TSFileRowDeleting != null)) {
                    this.M2TSFileRowDeleting(this, new M2TSFileRowChangeEvent(((M2TSFileRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveM2TSFileRow(M2TSFileRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class M2TSFileRow : global::System.Data.DataRow {
            
            private M2TSFileDataTable tableM2TSFile;
            
            internal M2TSFileRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableM2TSFile = ((M2TSFileDataTable)(this.Table));
            }
            
            public uint File_ID {
                get {
                    try {
                        return ((uint)(this[this.tableM2TSFile.File_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'File_ID\' in table \'M2TSFile\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableM2TSFile.File_IDColumn] = value;
                }
            }
            
            public uint stc_id {
                get {
                    try {
                        return ((uint)(this[this.tableM2TSFile.stc_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'stc_id\' in table \'M2TSFile\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableM2TSFile.stc_idColumn] = value;
                }
            }
            
            public uint Layer_break_PTS {
                get {
                    try {
                        return ((uint)(this[this.tableM2TSFile.Layer_break_PTSColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Layer_break_PTS\' in table \'M2TSFile\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableM2TSFile.Layer_break_PTSColumn] = value;
                }
            }
            
            public uint Permission_scope {
                get {
                    try {
                        return ((uint)(this[this.tableM2TSFile.Permission_scopeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Permission_scope\' in table \'M2TSFile\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableM2TSFile.Permission_scopeColumn] = value;
                }
            }
            
            public Layer_breakRow Layer_breakRow {
                get {
                    return ((Layer_breakRow)(this.GetParentRow(this.Table.ParentRelations["Layer_break_M2TSFile"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Layer_break_M2TSFile"]);
                }
            }
            
            public bool IsFile_IDNull() {
                return this.IsNull(this.tableM2TSFile.File_IDColumn);
            }
            
            public void SetFile_IDNull() {
                this[this.tableM2TSFile.File_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool Isstc_idNull() {
                return this.IsNull(this.tableM2TSFile.stc_idColumn);
            }
            
            public void Setstc_idNull() {
                this[this.tableM2TSFile.stc_idColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLayer_break_PTSNull() {
                return this.IsNull(this.tableM2TSFile.Layer_break_PTSColumn);
            }
            
            public void SetLayer_break_PTSNull() {
                this[this.tableM2TSFile.Layer_break_PTSColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsPermission_scopeNull() {
                return this.IsNull(this.tableM2TSFile.Permission_scopeColumn);
            }
            
            public void SetPermission_scopeNull() {
                this[this.tableM2TSFile.Permission_scopeColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Metadata_mirrorDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnmirror_before_File_ID;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal Metadata_mirrorDataTable() : 
                    base("Metadata_mirror") {
                this.InitClass();
            }
            
            internal Metadata_mirrorDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn mirror_before_File_IDColumn {
                get {
                    return this.columnmirror_before_File_ID;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public Metadata_mirrorRow this[int index] {
                get {
                    return ((Metadata_mirrorRow)(this.Rows[index]));
                }
            }
            
            public event Metadata_mirrorRowChangeEventHandler Metadata_mirrorRowChanged;
            
            public event Metadata_mirrorRowChangeEventHandler Metadata_mirrorRowChanging;
            
            public event Metadata_mirrorRowChangeEventHandler Metadata_mirrorRowDeleted;
            
            public event Metadata_mirrorRowChangeEventHandler Metadata_mirrorRowDeleting;
            
            public Metadata_mirrorRow AddMetadata_mirrorRow(int mirror_before_File_ID, FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Metadata_mirror) {
                Metadata_mirrorRow rowMetadata_mirrorRow = ((Metadata_mirrorRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        mirror_before_File_ID,
                        parentFSDescriptorRowByFSDescriptor_Metadata_mirror[1]};
                rowMetadata_mirrorRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowMetadata_mirrorRow);
                return rowMetadata_mirrorRow;
            }
            
            public void AddMetadata_mirrorRow(Metadata_mirrorRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Metadata_mirrorDataTable cln = ((Metadata_mirrorDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Metadata_mirrorDataTable();
            }
            
            internal void InitVars() {
                this.columnmirror_before_File_ID = base.Columns["mirror_before_File_ID"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnmirror_before_File_ID = new global::System.Data.DataColumn("mirror_before_File_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmirror_before_File_ID);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
            }
            
            public Metadata_mirrorRow NewMetadata_mirrorRow() {
                return ((Metadata_mirrorRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Metadata_mirrorRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Metadata_mirrorRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Metadata_mirrorRowChanged != null)) {
                    this.Metadata_mirrorRowChanged(this, new Metadata_mirrorRowChangeEvent(((Metadata_mirrorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Metadata_mirrorRowChanging != null)) {
                    this.Metadata_mirrorRowChanging(this, new Metadata_mirrorRowChangeEvent(((Metadata_mirrorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Metadata_mirrorRowDeleted != null)) {
                    this.Metadata_mirrorRowDeleted(this, new Metadata_mirrorRowChangeEvent(((Metadata_mirrorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Metadata_mirrorRowDeleting != null)) {
                    this.Metadata_mirrorRowDeleting(this, new Metadata_mirrorRowChangeEvent(((Metadata_mirrorRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveMetadata_mirrorRow(Metadata_mirrorRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Metadata_mirrorRow : global::System.Data.DataRow {
            
            private Metadata_mirrorDataTable tableMetadata_mirror;
            
            internal Metadata_mirrorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableMetadata_mirror = ((Metadata_mirrorDataTable)(this.Table));
            }
            
            public int mirror_before_File_ID {
                get {
                    try {
                        return ((int)(this[this.tableMetadata_mirror.mirror_before_File_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'mirror_before_File_ID\' in table \'Metadata_mirror\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMetadata_mirror.mirror_before_File_IDColumn] = value;
                }
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Metadata_mirror"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Metadata_mirror"]);
                }
            }
            
            public bool Ismirror_before_File_IDNull() {
                return this.IsNull(this.tableMetadata_mirror.mirror_before_File_IDColumn);
            }
            
            public void Setmirror_before_File_IDNull() {
                this[this.tableMetadata_mirror.mirror_before_File_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FS_OutputFilenameDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnIMAGE;
            
            private global::System.Data.DataColumn columnIMAGE_0;
            
            private global::System.Data.DataColumn columnIMAGE_1;
            
            private global::System.Data.DataColumn columnMDC_IMAGE;
            
            private global::System.Data.DataColumn columnMDC_IMAGE_0;
            
            private global::System.Data.DataColumn columnMDC_IMAGE_1;
            
            private global::System.Data.DataColumn columnUCD;
            
            private global::System.Data.DataColumn columnUCD_0;
            
            private global::System.Data.DataColumn columnUCD_1;
            
            private global::System.Data.DataColumn columnFile_addr_map;
            
            private global::System.Data.DataColumn columnPIC_info_mux;
            
            private global::System.Data.DataColumn columnFS_OutputFilename_Id;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal FS_OutputFilenameDataTable() : 
                    base("FS_OutputFilename") {
                this.InitClass();
            }
            
            internal FS_OutputFilenameDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn IMAGEColumn {
                get {
                    return this.columnIMAGE;
                }
            }
            
            internal global::System.Data.DataColumn IMAGE_0Column {
                get {
                    return this.columnIMAGE_0;
                }
            }
            
            internal global::System.Data.DataColumn IMAGE_1Column {
                get {
                    return this.columnIMAGE_1;
                }
            }
            
            internal global::System.Data.DataColumn MDC_IMAGEColumn {
                get {
                    return this.columnMDC_IMAGE;
                }
            }
            
            internal global::System.Data.DataColumn MDC_IMAGE_0Column {
                get {
                    return this.columnMDC_IMAGE_0;
                }
            }
            
            internal global::System.Data.DataColumn MDC_IMAGE_1Column {
                get {
                    return this.columnMDC_IMAGE_1;
                }
            }
            
            internal global::System.Data.DataColumn UCDColumn {
                get {
                    return this.columnUCD;
                }
            }
            
            internal global::System.Data.DataColumn UCD_0Column {
                get {
                    return this.columnUCD_0;
                }
            }
            
            internal global::System.Data.DataColumn UCD_1Column {
                get {
                    return this.columnUCD_1;
                }
            }
            
            internal global::System.Data.DataColumn File_addr_mapColumn {
                get {
                    return this.columnFile_addr_map;
                }
            }
            
            internal global::System.Data.DataColumn PIC_info_muxColumn {
                get {
                    return this.columnPIC_info_mux;
                }
            }
            
            internal global::System.Data.DataColumn FS_OutputFilename_IdColumn {
                get {
                    return this.columnFS_OutputFilename_Id;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public FS_OutputFilenameRow this[int index] {
                get {
                    return ((FS_OutputFilenameRow)(this.Rows[index]));
                }
            }
            
            public event FS_OutputFilenameRowChangeEventHandler FS_OutputFilenameRowChanged;
            
            public event FS_OutputFilenameRowChangeEventHandler FS_OutputFilenameRowChanging;
            
            public event FS_OutputFilenameRowChangeEventHandler FS_OutputFilenameRowDeleted;
            
            public event FS_OutputFilenameRowChangeEventHandler FS_OutputFilenameRowDeleting;
            
            public FS_OutputFilenameRow AddFS_OutputFilenameRow(string IMAGE, string IMAGE_0, string IMAGE_1, string MDC_IMAGE, string MDC_IMAGE_0, string MDC_IMAGE_1, string UCD, string UCD_0, string UCD_1, string File_addr_map, string PIC_info_mux, FSDescriptorRow parentFSDescriptorRowByFSDescriptor_FS_OutputFilename) {
                FS_OutputFilenameRow rowFS_OutputFilenameRow = ((FS_OutputFilenameRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        IMAGE,
                        IMAGE_0,
                        IMAGE_1,
                        MDC_IMAGE,
                        MDC_IMAGE_0,
                        MDC_IMAGE_1,
                        UCD,
                        UCD_0,
                        UCD_1,
                        File_addr_map,
                        PIC_info_mux,
                        null,
                        parentFSDescriptorRowByFSDescriptor_FS_OutputFilename[1]};
                rowFS_OutputFilenameRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFS_OutputFilenameRow);
                return rowFS_OutputFilenameRow;
            }
            
            public void AddFS_OutputFilenameRow(FS_OutputFilenameRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                FS_OutputFilenameDataTable cln = ((FS_OutputFilenameDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new FS_OutputFilenameDataTable();
            }
            
            internal void InitVars() {
                this.columnIMAGE = base.Columns["IMAGE"];
                this.columnIMAGE_0 = base.Columns["IMAGE_0"];
                this.columnIMAGE_1 = base.Columns["IMAGE_1"];
                this.columnMDC_IMAGE = base.Columns["MDC_IMAGE"];
                this.columnMDC_IMAGE_0 = base.Columns["MDC_IMAGE_0"];
                this.columnMDC_IMAGE_1 = base.Columns["MDC_IMAGE_1"];
                this.columnUCD = base.Columns["UCD"];
                this.columnUCD_0 = base.Columns["UCD_0"];
                this.columnUCD_1 = base.Columns["UCD_1"];
                this.columnFile_addr_map = base.Columns["File_addr_map"];
                this.columnPIC_info_mux = base.Columns["PIC_info_mux"];
                this.columnFS_OutputFilename_Id = base.Columns["FS_OutputFilename_Id"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnIMAGE = new global::System.Data.DataColumn("IMAGE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMAGE);
                this.columnIMAGE_0 = new global::System.Data.DataColumn("IMAGE_0", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMAGE_0);
                this.columnIMAGE_1 = new global::System.Data.DataColumn("IMAGE_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIMAGE_1);
                this.columnMDC_IMAGE = new global::System.Data.DataColumn("MDC_IMAGE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMDC_IMAGE);
                this.columnMDC_IMAGE_0 = new global::System.Data.DataColumn("MDC_IMAGE_0", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMDC_IMAGE_0);
                this.columnMDC_IMAGE_1 = new global::System.Data.DataColumn("MDC_IMAGE_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMDC_IMAGE_1);
                this.columnUCD = new global::System.Data.DataColumn("UCD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUCD);
                this.columnUCD_0 = new global::System.Data.DataColumn("UCD_0", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUCD_0);
                this.columnUCD_1 = new global::System.Data.DataColumn("UCD_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUCD_1);
                this.columnFile_addr_map = new global::System.Data.DataColumn("File_addr_map", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_addr_map);
                this.columnPIC_info_mux = new global::System.Data.DataColumn("PIC_info_mux", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPIC_info_mux);
                this.columnFS_OutputFilename_Id = new global::System.Data.DataColumn("FS_OutputFilename_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFS_OutputFilename_Id);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnFS_OutputFilename_Id}, false));
                this.columnFS_OutputFilename_Id.AutoIncrement = true;
                this.columnFS_OutputFilename_Id.AllowDBNull = false;
                this.columnFS_OutputFilename_Id.Unique = true;
            }
            
            public FS_OutputFilenameRow NewFS_OutputFilenameRow() {
                return ((FS_OutputFilenameRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new FS_OutputFilenameRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(FS_OutputFilenameRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FS_OutputFilenameRowChanged != null)) {
                    this.FS_OutputFilenameRowChanged(this, new FS_OutputFilenameRowChangeEvent(((FS_OutputFilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FS_OutputFilenameRowChanging != null)) {
                    this.FS_OutputFilenameRowChanging(this, new FS_OutputFilenameRowChangeEvent(((FS_OutputFilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FS_OutputFilenameRowDeleted != null)) {
                    this.FS_OutputFilenameRowDeleted(this, new FS_OutputFilenameRowChangeEvent(((FS_OutputFilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FS_OutputFilenameRowDeleting != null)) {
                    this.FS_OutputFilenameRowDeleting(this, new FS_OutputFilenameRowChangeEvent(((FS_OutputFilenameRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveFS_OutputFilenameRow(FS_OutputFilenameRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FS_OutputFilenameRow : global::System.Data.DataRow {
            
            private FS_OutputFilenameDataTable tableFS_OutputFilename;
            
            internal FS_OutputFilenameRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFS_OutputFilename = ((FS_OutputFilenameDataTable)(this.Table));
            }
            
            public string IMAGE {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.IMAGEColumn)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.IMAGEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IMAGE\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.IMAGEColumn] = value;
                }
            }
            
            public string IMAGE_0 {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.IMAGE_0Column)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.IMAGE_0Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IMAGE_0\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.IMAGE_0Column] = value;
                }
            }
            
            public string IMAGE_1 {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.IMAGE_1Column)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.IMAGE_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IMAGE_1\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.IMAGE_1Column] = value;
                }
            }
            
            public string MDC_IMAGE {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.MDC_IMAGEColumn)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.MDC_IMAGEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MDC_IMAGE\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.MDC_IMAGEColumn] = value;
                }
            }
            
            public string MDC_IMAGE_0 {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.MDC_IMAGE_0Column)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.MDC_IMAGE_0Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MDC_IMAGE_0\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.MDC_IMAGE_0Column] = value;
                }
            }
            
            public string MDC_IMAGE_1 {
                get {
                    // Absent names (e.g. IMAGE_0 of a one-layer disc) read as null.
                    if (this.IsNull(this.tableFS_OutputFilename.MDC_IMAGE_1Column)) {
                        return null;
                    }
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.MDC_IMAGE_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MDC_IMAGE_1\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.MDC_IMAGE_1Column] = value;
                }
            }
            
            public string UCD {
                get {
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.UCDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UCD\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.UCDColumn] = value;
                }
            }
            
            public string UCD_0 {
                get {
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.UCD_0Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UCD_0\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.UCD_0Column] = value;
                }
            }
            
            public string UCD_1 {
                get {
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.UCD_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UCD_1\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.UCD_1Column] = value;
                }
            }
            
            public string File_addr_map {
                get {
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.File_addr_mapColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'File_addr_map\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.File_addr_mapColumn] = value;
                }
            }
            
            public string PIC_info_mux {
                get {
                    try {
                        return ((string)(this[this.tableFS_OutputFilename.PIC_info_muxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PIC_info_mux\' in table \'FS_OutputFilename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFS_OutputFilename.PIC_info_muxColumn] = value;
                }
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_FS_OutputFilename"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_FS_OutputFilename"]);
                }
            }
            
            public bool IsIMAGENull() {
                return this.IsNull(this.tableFS_OutputFilename.IMAGEColumn);
            }
            
            public void SetIMAGENull() {
                this[this.tableFS_OutputFilename.IMAGEColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsIMAGE_0Null() {
                return this.IsNull(this.tableFS_OutputFilename.IMAGE_0Column);
            }
            
            public void SetIMAGE_0Null() {
                this[this.tableFS_OutputFilename.IMAGE_0Column] = global::System.Convert.DBNull;
            }
            
            public bool IsIMAGE_1Null() {
                return this.IsNull(this.tableFS_OutputFilename.IMAGE_1Column);
            }
            
            public void SetIMAGE_1Null() {
                this[this.tableFS_OutputFilename.IMAGE_1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsMDC_IMAGENull() {
                return this.IsNull(this.tableFS_OutputFilename.MDC_IMAGEColumn);
            }
            
            public void SetMDC_IMAGENull() {
                this[this.tableFS_OutputFilename.MDC_IMAGEColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsMDC_IMAGE_0Null() {
                return this.IsNull(this.tableFS_OutputFilename.MDC_IMAGE_0Column);
            }
            
            public void SetMDC_IMAGE_0Null() {
                this[this.tableFS_OutputFilename.MDC_IMAGE_0Column] = global::System.Convert.DBNull;
            }
            
            public bool IsMDC_IMAGE_1Null() {
                return this.IsNull(this.tableFS_OutputFilename.MDC_IMAGE_1Column);
            }
            
            public void SetMDC_IMAGE_1Null() {
                this[this.tableFS_OutputFilename.MDC_IMAGE_1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsUCDNull() {
                return this.IsNull(this.tableFS_OutputFilename.UCDColumn);
            }
            
            public void SetUCDNull() {
                this[this.tableFS_OutputFilename.UCDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsUCD_0Null() {
                return this.IsNull(this.tableFS_OutputFilename.UCD_0Column);
            }
            
            public void SetUCD_0Null() {
                this[this.tableFS_OutputFilename.UCD_0Column] = global::System.Convert.DBNull;
            }
            
            public bool IsUCD_1Null() {
                return this.IsNull(this.tableFS_OutputFilename.UCD_1Column);
            }
            
            public void SetUCD_1Null() {
                this[this.tableFS_OutputFilename.UCD_1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsFile_addr_mapNull() {
                return this.IsNull(this.tableFS_OutputFilename.File_addr_mapColumn);
            }
            
            public void SetFile_addr_mapNull() {
                this[this.tableFS_OutputFilename.File_addr_mapColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsPIC_info_muxNull() {
                return this.IsNull(this.tableFS_OutputFilename.PIC_info_muxColumn);
            }
            
            public void SetPIC_info_muxNull() {
                this[this.tableFS_OutputFilename.PIC_info_muxColumn] = global::System.Convert.DBNull;
            }
            
            public BDCMF_FilenameRow[] GetBDCMF_FilenameRows() {
                if ((this.Table.ChildRelations["FS_OutputFilename_BDCMF_Filename"] == null)) {
                    return new BDCMF_FilenameRow[0];
                }
                else {
                    return ((BDCMF_FilenameRow[])(base.GetChildRows(this.Table.ChildRelations["FS_OutputFilename_BDCMF_Filename"])));
                }
            }
            
            public SonyCMF_FilenameRow[] GetSonyCMF_FilenameRows() {
                if ((this.Table.ChildRelations["FS_OutputFilename_SonyCMF_Filename"] == null)) {
                    return new SonyCMF_FilenameRow[0];
                }
                else {
                    return ((SonyCMF_FilenameRow[])(base.GetChildRows(this.Table.ChildRelations["FS_OutputFilename_SonyCMF_Filename"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_FilenameRow : global::System.Data.DataRow {
            
            private BDCMF_FilenameDataTable tableBDCMF_Filename;
            
            internal BDCMF_FilenameRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBDCMF_Filename = ((BDCMF_FilenameDataTable)(this.Table));
            }
            
            public string BDCMF {
                get {
                    try {
                        return ((string)(this[this.tableBDCMF_Filename.BDCMFColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BDCMF\' in table \'BDCMF_Filename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBDCMF_Filename.BDCMFColumn] = value;
                }
            }
            
            public string FAI {
                get {
                    try {
                        return ((string)(this[this.tableBDCMF_Filename.FAIColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FAI\' in table \'BDCMF_Filename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBDCMF_Filename.FAIColumn] = value;
                }
            }
            
            public FS_OutputFilenameRow FS_OutputFilenameRow {
                get {
                    return ((FS_OutputFilenameRow)(this.GetParentRow(this.Table.ParentRelations["FS_OutputFilename_BDCMF_Filename"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FS_OutputFilename_BDCMF_Filename"]);
                }
            }
            
            public bool IsBDCMFNull() {
                return this.IsNull(this.tableBDCMF_Filename.BDCMFColumn);
            }
            
            public void SetBDCMFNull() {
                this[this.tableBDCMF_Filename.BDCMFColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFAINull() {
                return this.IsNull(this.tableBDCMF_Filename.FAIColumn);
            }
            
            public void SetFAINull() {
                this[this.tableBDCMF_Filename.FAIColumn] = global::System.Convert.DBNull;
            }
        }
        
        public partial class SonyCMF_FilenameDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnCPTBL_1;
            internal global::System.Data.DataColumn CPTBL_1Column {
                get {
                    return this.columnCPTBL_1;
                }
            }

            private global::System.Data.DataColumn columnCPTBL_0;
            internal global::System.Data.DataColumn CPTBL_0Column {
                get {
                    return this.columnCPTBL_0;
                }
            }

            private global::System.Data.DataColumn columnCPTBL;
            internal global::System.Data.DataColumn CPTBLColumn {
                get {
                    return this.columnCPTBL;
                }
            }

            
            private global::System.Data.DataColumn columnFS_OutputFilename_Id;
            
            private SonyCMF_FilenameRowChangeEventHandler sk;
            
            private SonyCMF_FilenameRowChangeEventHandler sl;
            
            private SonyCMF_FilenameRowChangeEventHandler sm;
            
            private SonyCMF_FilenameRowChangeEventHandler sn;
            
            internal SonyCMF_FilenameDataTable() : 
                    base("SonyCMF_Filename") {
                this.InitClass();
            }
            
            internal SonyCMF_FilenameDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn FS_OutputFilename_IdColumn {
                get {
                    return this.columnFS_OutputFilename_Id;
                }
            }
            
            public SonyCMF_FilenameRow this[int index] {
                get {
                    return ((SonyCMF_FilenameRow)(this.Rows[index]));
                }
            }
            
            public SonyCMF_FilenameRow AddSonyCMF_FilenameRow(FS_OutputFilenameRow parentFS_OutputFilenameRowByFS_OutputFilename_SonyCMF_Filename) {
                SonyCMF_FilenameRow rowSonyCMF_FilenameRow = ((SonyCMF_FilenameRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        parentFS_OutputFilenameRowByFS_OutputFilename_SonyCMF_Filename[11]};
                rowSonyCMF_FilenameRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSonyCMF_FilenameRow);
                return rowSonyCMF_FilenameRow;
            }
            
            public void AddSonyCMF_FilenameRow(SonyCMF_FilenameRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                SonyCMF_FilenameDataTable cln = ((SonyCMF_FilenameDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new SonyCMF_FilenameDataTable();
            }
            
            internal void InitVars() {
                this.columnFS_OutputFilename_Id = base.Columns["FS_OutputFilename_Id"];
                this.columnCPTBL = base.Columns["CPTBL"];
                this.columnCPTBL_0 = base.Columns["CPTBL_0"];
                this.columnCPTBL_1 = base.Columns["CPTBL_1"];
            }
            
            private void InitClass() {
                this.columnFS_OutputFilename_Id = new global::System.Data.DataColumn("FS_OutputFilename_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFS_OutputFilename_Id);
                this.columnCPTBL = new global::System.Data.DataColumn("CPTBL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCPTBL);
                this.columnCPTBL_0 = new global::System.Data.DataColumn("CPTBL_0", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCPTBL_0);
                this.columnCPTBL_1 = new global::System.Data.DataColumn("CPTBL_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCPTBL_1);
            }
            
            public SonyCMF_FilenameRow NewSonyCMF_FilenameRow() {
                return ((SonyCMF_FilenameRow)(this.NewRow()));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class SonyCMF_FilenameRow : global::System.Data.DataRow {
            public string CPTBL_1 {
                get {
                    try {
                        return ((string)(this[this.tableSonyCMF_Filename.CPTBL_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CPTBL_1\' in table \'SonyCMF_Filename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_Filename.CPTBL_1Column] = value;
                }
            }
            public bool IsCPTBL_1Null() {
                return this.IsNull(this.tableSonyCMF_Filename.CPTBL_1Column);
            }

            public string CPTBL_0 {
                get {
                    try {
                        return ((string)(this[this.tableSonyCMF_Filename.CPTBL_0Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CPTBL_0\' in table \'SonyCMF_Filename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_Filename.CPTBL_0Column] = value;
                }
            }
            public bool IsCPTBL_0Null() {
                return this.IsNull(this.tableSonyCMF_Filename.CPTBL_0Column);
            }

            public string CPTBL {
                get {
                    try {
                        return ((string)(this[this.tableSonyCMF_Filename.CPTBLColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CPTBL\' in table \'SonyCMF_Filename\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_Filename.CPTBLColumn] = value;
                }
            }
            public bool IsCPTBLNull() {
                return this.IsNull(this.tableSonyCMF_Filename.CPTBLColumn);
            }

            
            private SonyCMF_FilenameDataTable tableSonyCMF_Filename;
            
            internal SonyCMF_FilenameRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSonyCMF_Filename = ((SonyCMF_FilenameDataTable)(this.Table));
            }
            
            public FS_OutputFilenameRow FS_OutputFilenameRow {
                get {
                    return ((FS_OutputFilenameRow)(this.GetParentRow(this.Table.ParentRelations["FS_OutputFilename_SonyCMF_Filename"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FS_OutputFilename_SonyCMF_Filename"]);
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ForBDCMFCreatorDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal ForBDCMFCreatorDataTable() : 
                    base("ForBDCMFCreator") {
                this.InitClass();
            }
            
            internal ForBDCMFCreatorDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public ForBDCMFCreatorRow this[int index] {
                get {
                    return ((ForBDCMFCreatorRow)(this.Rows[index]));
                }
            }
            
            public event ForBDCMFCreatorRowChangeEventHandler ForBDCMFCreatorRowChanged;
            
            public event ForBDCMFCreatorRowChangeEventHandler ForBDCMFCreatorRowChanging;
            
            public event ForBDCMFCreatorRowChangeEventHandler ForBDCMFCreatorRowDeleted;
            
            public event ForBDCMFCreatorRowChangeEventHandler ForBDCMFCreatorRowDeleting;
            
            public ForBDCMFCreatorRow AddForBDCMFCreatorRow(FSDescriptorRow parentFSDescriptorRowByFSDescriptor_ForBDCMFCreator) {
                ForBDCMFCreatorRow rowForBDCMFCreatorRow = ((ForBDCMFCreatorRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        parentFSDescriptorRowByFSDescriptor_ForBDCMFCreator[1]};
                rowForBDCMFCreatorRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowForBDCMFCreatorRow);
                return rowForBDCMFCreatorRow;
            }
            
            public void AddForBDCMFCreatorRow(ForBDCMFCreatorRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                ForBDCMFCreatorDataTable cln = ((ForBDCMFCreatorDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new ForBDCMFCreatorDataTable();
            }
            
            internal void InitVars() {
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
            }
            
            public ForBDCMFCreatorRow NewForBDCMFCreatorRow() {
                return ((ForBDCMFCreatorRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ForBDCMFCreatorRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ForBDCMFCreatorRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ForBDCMFCreatorRowChanged != null)) {
                    this.ForBDCMFCreatorRowChanged(this, new ForBDCMFCreatorRowChangeEvent(((ForBDCMFCreatorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ForBDCMFCreatorRowChanging != null)) {
                    this.ForBDCMFCreatorRowChanging(this, new ForBDCMFCreatorRowChangeEvent(((ForBDCMFCreatorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ForBDCMFCreatorRowDeleted != null)) {
                    this.ForBDCMFCreatorRowDeleted(this, new ForBDCMFCreatorRowChangeEvent(((ForBDCMFCreatorRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ForBDCMFCreatorRowDeleting != null)) {
                    this.ForBDCMFCreatorRowDeleting(this, new ForBDCMFCreatorRowChangeEvent(((ForBDCMFCreatorRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveForBDCMFCreatorRow(ForBDCMFCreatorRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ForBDCMFCreatorRow : global::System.Data.DataRow {
            
            private ForBDCMFCreatorDataTable tableForBDCMFCreator;
            
            internal ForBDCMFCreatorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableForBDCMFCreator = ((ForBDCMFCreatorDataTable)(this.Table));
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_ForBDCMFCreator"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_ForBDCMFCreator"]);
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CP_InfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnCP_Info_Id;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal CP_InfoDataTable() : 
                    base("CP_Info") {
                this.InitClass();
            }
            
            internal CP_InfoDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn CP_Info_IdColumn {
                get {
                    return this.columnCP_Info_Id;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public CP_InfoRow this[int index] {
                get {
                    return ((CP_InfoRow)(this.Rows[index]));
                }
            }
            
            public event CP_InfoRowChangeEventHandler CP_InfoRowChanged;
            
            public event CP_InfoRowChangeEventHandler CP_InfoRowChanging;
            
            public event CP_InfoRowChangeEventHandler CP_InfoRowDeleted;
            
            public event CP_InfoRowChangeEventHandler CP_InfoRowDeleting;
            
            public CP_InfoRow AddCP_InfoRow(FSDescriptorRow parentFSDescriptorRowByFSDescriptor_CP_Info) {
                CP_InfoRow rowCP_InfoRow = ((CP_InfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentFSDescriptorRowByFSDescriptor_CP_Info[1]};
                rowCP_InfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowCP_InfoRow);
                return rowCP_InfoRow;
            }
            
            public void AddCP_InfoRow(CP_InfoRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                CP_InfoDataTable cln = ((CP_InfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new CP_InfoDataTable();
            }
            
            internal void InitVars() {
                this.columnCP_Info_Id = base.Columns["CP_Info_Id"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnCP_Info_Id = new global::System.Data.DataColumn("CP_Info_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnCP_Info_Id);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnCP_Info_Id}, false));
                this.columnCP_Info_Id.AutoIncrement = true;
                this.columnCP_Info_Id.AllowDBNull = false;
                this.columnCP_Info_Id.Unique = true;
            }
            
            public CP_InfoRow NewCP_InfoRow() {
                return ((CP_InfoRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CP_InfoRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(CP_InfoRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CP_InfoRowChanged != null)) {
                    this.CP_InfoRowChanged(this, new CP_InfoRowChangeEvent(((CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CP_InfoRowChanging != null)) {
                    this.CP_InfoRowChanging(this, new CP_InfoRowChangeEvent(((CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CP_InfoRowDeleted != null)) {
                    this.CP_InfoRowDeleted(this, new CP_InfoRowChangeEvent(((CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CP_InfoRowDeleting != null)) {
                    this.CP_InfoRowDeleting(this, new CP_InfoRowChangeEvent(((CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveCP_InfoRow(CP_InfoRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CP_InfoRow : global::System.Data.DataRow {
            
            private CP_InfoDataTable tableCP_Info;
            
            internal CP_InfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCP_Info = ((CP_InfoDataTable)(this.Table));
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_CP_Info"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_CP_Info"]);
                }
            }
            
            public BDCMF_CP_InfoRow[] GetBDCMF_CP_InfoRows() {
                if ((this.Table.ChildRelations["CP_Info_BDCMF_CP_Info"] == null)) {
                    return new BDCMF_CP_InfoRow[0];
                }
                else {
                    return ((BDCMF_CP_InfoRow[])(base.GetChildRows(this.Table.ChildRelations["CP_Info_BDCMF_CP_Info"])));
                }
            }
            
            public SonyCMF_CP_InfoRow[] GetSonyCMF_CP_InfoRows() {
                if ((this.Table.ChildRelations["CP_Info_SonyCMF_CP_Info"] == null)) {
                    return new SonyCMF_CP_InfoRow[0];
                }
                else {
                    return ((SonyCMF_CP_InfoRow[])(base.GetChildRows(this.Table.ChildRelations["CP_Info_SonyCMF_CP_Info"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_CP_InfoRow : global::System.Data.DataRow {
            
            private BDCMF_CP_InfoDataTable tableBDCMF_CP_Info;
            
            internal BDCMF_CP_InfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBDCMF_CP_Info = ((BDCMF_CP_InfoDataTable)(this.Table));
            }
            
            public bool Bus_Encryption_Enabled {
                get {
                    try {
                        return ((bool)(this[this.tableBDCMF_CP_Info.Bus_Encryption_EnabledColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bus_Encryption_Enabled\' in table \'BDCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBDCMF_CP_Info.Bus_Encryption_EnabledColumn] = value;
                }
            }
            
            public CP_InfoRow CP_InfoRow {
                get {
                    return ((CP_InfoRow)(this.GetParentRow(this.Table.ParentRelations["CP_Info_BDCMF_CP_Info"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CP_Info_BDCMF_CP_Info"]);
                }
            }
            
            public bool IsBus_Encryption_EnabledNull() {
                return this.IsNull(this.tableBDCMF_CP_Info.Bus_Encryption_EnabledColumn);
            }
            
            public void SetBus_Encryption_EnabledNull() {
                this[this.tableBDCMF_CP_Info.Bus_Encryption_EnabledColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class SonyCMF_CP_InfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnRegion_Code;
            internal global::System.Data.DataColumn Region_CodeColumn {
                get {
                    return this.columnRegion_Code;
                }
            }

            private global::System.Data.DataColumn columnBCA_Flag;
            internal global::System.Data.DataColumn BCA_FlagColumn {
                get {
                    return this.columnBCA_Flag;
                }
            }

            private global::System.Data.DataColumn columnUnique_ID;
            internal global::System.Data.DataColumn Unique_IDColumn {
                get {
                    return this.columnUnique_ID;
                }
            }

            private global::System.Data.DataColumn columnCP_Mode;
            internal global::System.Data.DataColumn CP_ModeColumn {
                get {
                    return this.columnCP_Mode;
                }
            }

            private global::System.Data.DataColumn columnVersion;
            internal global::System.Data.DataColumn VersionColumn {
                get {
                    return this.columnVersion;
                }
            }

            
            private global::System.Data.DataColumn columnSonyCMF_CP_Info_Id;
            
            private global::System.Data.DataColumn columnCP_Info_Id;
            
            internal SonyCMF_CP_InfoDataTable() : 
                    base("SonyCMF_CP_Info") {
                this.InitClass();
            }
            
            internal SonyCMF_CP_InfoDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn SonyCMF_CP_Info_IdColumn {
                get {
                    return this.columnSonyCMF_CP_Info_Id;
                }
            }
            
            internal global::System.Data.DataColumn CP_Info_IdColumn {
                get {
                    return this.columnCP_Info_Id;
                }
            }
            
            public SonyCMF_CP_InfoRow this[int index] {
                get {
                    return ((SonyCMF_CP_InfoRow)(this.Rows[index]));
                }
            }
            
            public event SonyCMF_CP_InfoRowChangeEventHandler SonyCMF_CP_InfoRowChanged;
            
            public event SonyCMF_CP_InfoRowChangeEventHandler SonyCMF_CP_InfoRowChanging;
            
            public event SonyCMF_CP_InfoRowChangeEventHandler SonyCMF_CP_InfoRowDeleted;
            
            public event SonyCMF_CP_InfoRowChangeEventHandler SonyCMF_CP_InfoRowDeleting;
            
            public SonyCMF_CP_InfoRow AddSonyCMF_CP_InfoRow(CP_InfoRow parentCP_InfoRowByCP_Info_SonyCMF_CP_Info) {
                SonyCMF_CP_InfoRow rowSonyCMF_CP_InfoRow = ((SonyCMF_CP_InfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentCP_InfoRowByCP_Info_SonyCMF_CP_Info[0]};
                rowSonyCMF_CP_InfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSonyCMF_CP_InfoRow);
                return rowSonyCMF_CP_InfoRow;
            }
            
            public void AddSonyCMF_CP_InfoRow(SonyCMF_CP_InfoRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                SonyCMF_CP_InfoDataTable cln = ((SonyCMF_CP_InfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new SonyCMF_CP_InfoDataTable();
            }
            
            internal void InitVars() {
                this.columnSonyCMF_CP_Info_Id = base.Columns["SonyCMF_CP_Info_Id"];
                this.columnCP_Info_Id = base.Columns["CP_Info_Id"];
                this.columnVersion = base.Columns["Version"];
                this.columnCP_Mode = base.Columns["CP_Mode"];
                this.columnUnique_ID = base.Columns["Unique_ID"];
                this.columnBCA_Flag = base.Columns["BCA_Flag"];
                this.columnRegion_Code = base.Columns["Region_Code"];
            }
            
            private void InitClass() {
                this.columnSonyCMF_CP_Info_Id = new global::System.Data.DataColumn("SonyCMF_CP_Info_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSonyCMF_CP_Info_Id);
                this.columnCP_Info_Id = new global::System.Data.DataColumn("CP_Info_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnCP_Info_Id);
                this.columnVersion = new global::System.Data.DataColumn("Version", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVersion);
                this.columnCP_Mode = new global::System.Data.DataColumn("CP_Mode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCP_Mode);
                this.columnUnique_ID = new global::System.Data.DataColumn("Unique_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnique_ID);
                this.columnBCA_Flag = new global::System.Data.DataColumn("BCA_Flag", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBCA_Flag);
                this.columnRegion_Code = new global::System.Data.DataColumn("Region_Code", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRegion_Code);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnSonyCMF_CP_Info_Id}, false));
                this.columnSonyCMF_CP_Info_Id.AutoIncrement = true;
                this.columnSonyCMF_CP_Info_Id.AllowDBNull = false;
                this.columnSonyCMF_CP_Info_Id.Unique = true;
            }
            
            public SonyCMF_CP_InfoRow NewSonyCMF_CP_InfoRow() {
                return ((SonyCMF_CP_InfoRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SonyCMF_CP_InfoRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(SonyCMF_CP_InfoRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SonyCMF_CP_InfoRowChanged != null)) {
                    this.SonyCMF_CP_InfoRowChanged(this, new SonyCMF_CP_InfoRowChangeEvent(((SonyCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SonyCMF_CP_InfoRowChanging != null)) {
                    this.SonyCMF_CP_InfoRowChanging(this, new SonyCMF_CP_InfoRowChangeEvent(((SonyCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SonyCMF_CP_InfoRowDeleted != null)) {
                    this.SonyCMF_CP_InfoRowDeleted(this, new SonyCMF_CP_InfoRowChangeEvent(((SonyCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SonyCMF_CP_InfoRowDeleting != null)) {
                    this.SonyCMF_CP_InfoRowDeleting(this, new SonyCMF_CP_InfoRowChangeEvent(((SonyCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveSonyCMF_CP_InfoRow(SonyCMF_CP_InfoRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class SonyCMF_CP_InfoRow : global::System.Data.DataRow {
            public byte Region_Code {
                get {
                    try {
                        return ((byte)(this[this.tableSonyCMF_CP_Info.Region_CodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Region_Code\' in table \'SonyCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_CP_Info.Region_CodeColumn] = value;
                }
            }
            public bool IsRegion_CodeNull() {
                return this.IsNull(this.tableSonyCMF_CP_Info.Region_CodeColumn);
            }

            public byte BCA_Flag {
                get {
                    try {
                        return ((byte)(this[this.tableSonyCMF_CP_Info.BCA_FlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BCA_Flag\' in table \'SonyCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_CP_Info.BCA_FlagColumn] = value;
                }
            }
            public bool IsBCA_FlagNull() {
                return this.IsNull(this.tableSonyCMF_CP_Info.BCA_FlagColumn);
            }

            public string Unique_ID {
                get {
                    try {
                        return ((string)(this[this.tableSonyCMF_CP_Info.Unique_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unique_ID\' in table \'SonyCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_CP_Info.Unique_IDColumn] = value;
                }
            }
            public bool IsUnique_IDNull() {
                return this.IsNull(this.tableSonyCMF_CP_Info.Unique_IDColumn);
            }

            public byte CP_Mode {
                get {
                    try {
                        return ((byte)(this[this.tableSonyCMF_CP_Info.CP_ModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CP_Mode\' in table \'SonyCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_CP_Info.CP_ModeColumn] = value;
                }
            }
            public bool IsCP_ModeNull() {
                return this.IsNull(this.tableSonyCMF_CP_Info.CP_ModeColumn);
            }

            public string Version {
                get {
                    try {
                        return ((string)(this[this.tableSonyCMF_CP_Info.VersionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Version\' in table \'SonyCMF_CP_Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSonyCMF_CP_Info.VersionColumn] = value;
                }
            }
            public bool IsVersionNull() {
                return this.IsNull(this.tableSonyCMF_CP_Info.VersionColumn);
            }

            
            private SonyCMF_CP_InfoDataTable tableSonyCMF_CP_Info;
            
            internal SonyCMF_CP_InfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSonyCMF_CP_Info = ((SonyCMF_CP_InfoDataTable)(this.Table));
            }
            
            public CP_InfoRow CP_InfoRow {
                get {
                    return ((CP_InfoRow)(this.GetParentRow(this.Table.ParentRelations["CP_Info_SonyCMF_CP_Info"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CP_Info_SonyCMF_CP_Info"]);
                }
            }
            
            public CPS_FileRow[] GetCPS_FileRows() {
                if ((this.Table.ChildRelations["SonyCMF_CP_Info_CPS_File"] == null)) {
                    return new CPS_FileRow[0];
                }
                else {
                    return ((CPS_FileRow[])(base.GetChildRows(this.Table.ChildRelations["SonyCMF_CP_Info_CPS_File"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CPS_FileDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFileID;
            
            private global::System.Data.DataColumn columnCPS_Unit_No;
            
            private global::System.Data.DataColumn columnSKB_No;
            
            private global::System.Data.DataColumn columnSegment_No;
            
            private global::System.Data.DataColumn columnVariation_No;
            
            private global::System.Data.DataColumn columnIs_Plain_File;
            
            private global::System.Data.DataColumn columnSonyCMF_CP_Info_Id;
            
            internal CPS_FileDataTable() : 
                    base("CPS_File") {
                this.InitClass();
            }
            
            internal CPS_FileDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn FileIDColumn {
                get {
                    return this.columnFileID;
                }
            }
            
            internal global::System.Data.DataColumn CPS_Unit_NoColumn {
                get {
                    return this.columnCPS_Unit_No;
                }
            }
            
            internal global::System.Data.DataColumn SKB_NoColumn {
                get {
                    return this.columnSKB_No;
                }
            }
            
            internal global::System.Data.DataColumn Segment_NoColumn {
                get {
                    return this.columnSegment_No;
                }
            }
            
            internal global::System.Data.DataColumn Variation_NoColumn {
                get {
                    return this.columnVariation_No;
                }
            }
            
            internal global::System.Data.DataColumn Is_Plain_FileColumn {
                get {
                    return this.columnIs_Plain_File;
                }
            }
            
            internal global::System.Data.DataColumn SonyCMF_CP_Info_IdColumn {
                get {
                    return this.columnSonyCMF_CP_Info_Id;
                }
            }
            
            public CPS_FileRow this[int index] {
                get {
                    return ((CPS_FileRow)(this.Rows[index]));
                }
            }
            
            public event CPS_FileRowChangeEventHandler CPS_FileRowChanged;
            
            public event CPS_FileRowChangeEventHandler CPS_FileRowChanging;
            
            public event CPS_FileRowChangeEventHandler CPS_FileRowDeleted;
            
            public event CPS_FileRowChangeEventHandler CPS_FileRowDeleting;
            
            public CPS_FileRow AddCPS_FileRow(uint FileID, ushort CPS_Unit_No, byte SKB_No, byte Segment_No, byte Variation_No, bool Is_Plain_File, SonyCMF_CP_InfoRow parentSonyCMF_CP_InfoRowBySonyCMF_CP_Info_CPS_File) {
                CPS_FileRow rowCPS_FileRow = ((CPS_FileRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        FileID,
                        CPS_Unit_No,
                        SKB_No,
                        Segment_No,
                        Variation_No,
                        Is_Plain_File,
                        parentSonyCMF_CP_InfoRowBySonyCMF_CP_Info_CPS_File[0]};
                rowCPS_FileRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowCPS_FileRow);
                return rowCPS_FileRow;
            }
            
            public void AddCPS_FileRow(CPS_FileRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                CPS_FileDataTable cln = ((CPS_FileDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new CPS_FileDataTable();
            }
            
            internal void InitVars() {
                this.columnFileID = base.Columns["FileID"];
                this.columnCPS_Unit_No = base.Columns["CPS_Unit_No"];
                this.columnSKB_No = base.Columns["SKB_No"];
                this.columnSegment_No = base.Columns["Segment_No"];
                this.columnVariation_No = base.Columns["Variation_No"];
                this.columnIs_Plain_File = base.Columns["Is_Plain_File"];
                this.columnSonyCMF_CP_Info_Id = base.Columns["SonyCMF_CP_Info_Id"];
            }
            
            private void InitClass() {
                this.columnFileID = new global::System.Data.DataColumn("FileID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFileID);
                this.columnCPS_Unit_No = new global::System.Data.DataColumn("CPS_Unit_No", typeof(ushort), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCPS_Unit_No);
                this.columnSKB_No = new global::System.Data.DataColumn("SKB_No", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSKB_No);
                this.columnSegment_No = new global::System.Data.DataColumn("Segment_No", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSegment_No);
                this.columnVariation_No = new global::System.Data.DataColumn("Variation_No", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVariation_No);
                this.columnIs_Plain_File = new global::System.Data.DataColumn("Is_Plain_File", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs_Plain_File);
                this.columnSonyCMF_CP_Info_Id = new global::System.Data.DataColumn("SonyCMF_CP_Info_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSonyCMF_CP_Info_Id);
            }
            
            public CPS_FileRow NewCPS_FileRow() {
                return ((CPS_FileRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CPS_FileRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(CPS_FileRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CPS_FileRowChanged != null)) {
                    this.CPS_FileRowChanged(this, new CPS_FileRowChangeEvent(((CPS_FileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CPS_FileRowChanging != null)) {
                    this.CPS_FileRowChanging(this, new CPS_FileRowChangeEvent(((CPS_FileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CPS_FileRowDeleted != null)) {
                    this.CPS_FileRowDeleted(this, new CPS_FileRowChangeEvent(((CPS_FileRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CPS_FileRowDeleting != null)) {
                    this.CPS_FileRowDeleting(this, new CPS_FileRowChangeEvent(((CPS_FileRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveCPS_FileRow(CPS_FileRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CPS_FileRow : global::System.Data.DataRow {
            
            private CPS_FileDataTable tableCPS_File;
            
            internal CPS_FileRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCPS_File = ((CPS_FileDataTable)(this.Table));
            }
            
            public uint FileID {
                get {
                    try {
                        return ((uint)(this[this.tableCPS_File.FileIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FileID\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.FileIDColumn] = value;
                }
            }
            
            public ushort CPS_Unit_No {
                get {
                    try {
                        return ((ushort)(this[this.tableCPS_File.CPS_Unit_NoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CPS_Unit_No\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.CPS_Unit_NoColumn] = value;
                }
            }
            
            public byte SKB_No {
                get {
                    try {
                        return ((byte)(this[this.tableCPS_File.SKB_NoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SKB_No\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.SKB_NoColumn] = value;
                }
            }
            
            public byte Segment_No {
                get {
                    try {
                        return ((byte)(this[this.tableCPS_File.Segment_NoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Segment_No\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.Segment_NoColumn] = value;
                }
            }
            
            public byte Variation_No {
                get {
                    try {
                        return ((byte)(this[this.tableCPS_File.Variation_NoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Variation_No\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.Variation_NoColumn] = value;
                }
            }
            
            public bool Is_Plain_File {
                get {
                    try {
                        return ((bool)(this[this.tableCPS_File.Is_Plain_FileColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Is_Plain_File\' in table \'CPS_File\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCPS_File.Is_Plain_FileColumn] = value;
                }
            }
            
            public SonyCMF_CP_InfoRow SonyCMF_CP_InfoRow {
                get {
                    return ((SonyCMF_CP_InfoRow)(this.GetParentRow(this.Table.ParentRelations["SonyCMF_CP_Info_CPS_File"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["SonyCMF_CP_Info_CPS_File"]);
                }
            }
            
            public bool IsFileIDNull() {
                return this.IsNull(this.tableCPS_File.FileIDColumn);
            }
            
            public void SetFileIDNull() {
                this[this.tableCPS_File.FileIDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsCPS_Unit_NoNull() {
                return this.IsNull(this.tableCPS_File.CPS_Unit_NoColumn);
            }
            
            public void SetCPS_Unit_NoNull() {
                this[this.tableCPS_File.CPS_Unit_NoColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSKB_NoNull() {
                return this.IsNull(this.tableCPS_File.SKB_NoColumn);
            }
            
            public void SetSKB_NoNull() {
                this[this.tableCPS_File.SKB_NoColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSegment_NoNull() {
                return this.IsNull(this.tableCPS_File.Segment_NoColumn);
            }
            
            public void SetSegment_NoNull() {
                this[this.tableCPS_File.Segment_NoColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsVariation_NoNull() {
                return this.IsNull(this.tableCPS_File.Variation_NoColumn);
            }
            
            public void SetVariation_NoNull() {
                this[this.tableCPS_File.Variation_NoColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsIs_Plain_FileNull() {
                return this.IsNull(this.tableCPS_File.Is_Plain_FileColumn);
            }
            
            public void SetIs_Plain_FileNull() {
                this[this.tableCPS_File.Is_Plain_FileColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Logical_dir_structDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnLogical_dir_struct_Id;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal Logical_dir_structDataTable() : 
                    base("Logical_dir_struct") {
                this.InitClass();
            }
            
            internal Logical_dir_structDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Logical_dir_struct_IdColumn {
                get {
                    return this.columnLogical_dir_struct_Id;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public Logical_dir_structRow this[int index] {
                get {
                    return ((Logical_dir_structRow)(this.Rows[index]));
                }
            }
            
            public event Logical_dir_structRowChangeEventHandler Logical_dir_structRowChanged;
            
            public event Logical_dir_structRowChangeEventHandler Logical_dir_structRowChanging;
            
            public event Logical_dir_structRowChangeEventHandler Logical_dir_structRowDeleted;
            
            public event Logical_dir_structRowChangeEventHandler Logical_dir_structRowDeleting;
            
            public Logical_dir_structRow AddLogical_dir_structRow(FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Logical_dir_struct) {
                Logical_dir_structRow rowLogical_dir_structRow = ((Logical_dir_structRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentFSDescriptorRowByFSDescriptor_Logical_dir_struct[1]};
                rowLogical_dir_structRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowLogical_dir_structRow);
                return rowLogical_dir_structRow;
            }
            
            public void AddLogical_dir_structRow(Logical_dir_structRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Logical_dir_structDataTable cln = ((Logical_dir_structDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Logical_dir_structDataTable();
            }
            
            internal void InitVars() {
                this.columnLogical_dir_struct_Id = base.Columns["Logical_dir_struct_Id"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnLogical_dir_struct_Id = new global::System.Data.DataColumn("Logical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnLogical_dir_struct_Id);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnLogical_dir_struct_Id}, false));
                this.columnLogical_dir_struct_Id.AutoIncrement = true;
                this.columnLogical_dir_struct_Id.AllowDBNull = false;
                this.columnLogical_dir_struct_Id.Unique = true;
            }
            
            public Logical_dir_structRow NewLogical_dir_structRow() {
                return ((Logical_dir_structRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Logical_dir_structRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Logical_dir_structRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Logical_dir_structRowChanged != null)) {
                    this.Logical_dir_structRowChanged(this, new Logical_dir_structRowChangeEvent(((Logical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Logical_dir_structRowChanging != null)) {
                    this.Logical_dir_structRowChanging(this, new Logical_dir_structRowChangeEvent(((Logical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Logical_dir_structRowDeleted != null)) {
                    this.Logical_dir_structRowDeleted(this, new Logical_dir_structRowChangeEvent(((Logical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Logical_dir_structRowDeleting != null)) {
                    this.Logical_dir_structRowDeleting(this, new Logical_dir_structRowChangeEvent(((Logical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveLogical_dir_structRow(Logical_dir_structRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Logical_dir_structRow : global::System.Data.DataRow {
            
            private Logical_dir_structDataTable tableLogical_dir_struct;
            
            internal Logical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLogical_dir_struct = ((Logical_dir_structDataTable)(this.Table));
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Logical_dir_struct"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Logical_dir_struct"]);
                }
            }
            
            public directoryRow[] GetdirectoryRows() {
                if ((this.Table.ChildRelations["Logical_dir_struct_directory"] == null)) {
                    return new directoryRow[0];
                }
                else {
                    return ((directoryRow[])(base.GetChildRows(this.Table.ChildRelations["Logical_dir_struct_directory"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class directoryDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnFile_ID;
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }

            
            private global::System.Data.DataColumn columndirectory_Id;
            
            private global::System.Data.DataColumn columnLogical_dir_struct_Id;
            
            internal directoryDataTable() : 
                    base("directory") {
                this.InitClass();
            }
            
            internal directoryDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn directory_IdColumn {
                get {
                    return this.columndirectory_Id;
                }
            }
            
            internal global::System.Data.DataColumn Logical_dir_struct_IdColumn {
                get {
                    return this.columnLogical_dir_struct_Id;
                }
            }
            
            public directoryRow this[int index] {
                get {
                    return ((directoryRow)(this.Rows[index]));
                }
            }
            
            public event directoryRowChangeEventHandler directoryRowChanged;
            
            public event directoryRowChangeEventHandler directoryRowChanging;
            
            public event directoryRowChangeEventHandler directoryRowDeleted;
            
            public event directoryRowChangeEventHandler directoryRowDeleting;
            
            public directoryRow AdddirectoryRow(Logical_dir_structRow parentLogical_dir_structRowByLogical_dir_struct_directory) {
                directoryRow rowdirectoryRow = ((directoryRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentLogical_dir_structRowByLogical_dir_struct_directory[0]};
                rowdirectoryRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowdirectoryRow);
                return rowdirectoryRow;
            }
            
            public void AdddirectoryRow(directoryRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                directoryDataTable cln = ((directoryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new directoryDataTable();
            }
            
            internal void InitVars() {
                this.columndirectory_Id = base.Columns["directory_Id"];
                this.columnLogical_dir_struct_Id = base.Columns["Logical_dir_struct_Id"];
                this.columnFile_ID = base.Columns["File_ID"];
            }
            
            private void InitClass() {
                this.columndirectory_Id = new global::System.Data.DataColumn("directory_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                this.columnLogical_dir_struct_Id = new global::System.Data.DataColumn("Logical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnLogical_dir_struct_Id);
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columndirectory_Id}, false));
                this.columndirectory_Id.AutoIncrement = true;
                this.columndirectory_Id.AllowDBNull = false;
                this.columndirectory_Id.Unique = true;
            }
            
            public directoryRow NewdirectoryRow() {
                return ((directoryRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new directoryRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(directoryRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.directoryRowChanged != null)) {
                    this.directoryRowChanged(this, new directoryRowChangeEvent(((directoryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.directoryRowChanging != null)) {
                    this.directoryRowChanging(this, new directoryRowChangeEvent(((directoryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.directoryRowDeleted != null)) {
                    this.directoryRowDeleted(this, new directoryRowChangeEvent(((directoryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.directoryRowDeleting != null)) {
                    this.directoryRowDeleting(this, new directoryRowChangeEvent(((directoryRow)(e.Row)), e.Action));
                }
            }
            
            public void RemovedirectoryRow(directoryRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class directoryRow : global::System.Data.DataRow {
            public uint File_ID {
                get {
                    try {
                        return ((uint)(this[this.tabledirectory.File_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'File_ID\' in table \'directory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledirectory.File_IDColumn] = value;
                }
            }
            public bool IsFile_IDNull() {
                return this.IsNull(this.tabledirectory.File_IDColumn);
            }

            
            private directoryDataTable tabledirectory;
            
            internal directoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledirectory = ((directoryDataTable)(this.Table));
            }
            
            public Logical_dir_structRow Logical_dir_structRow {
                get {
                    return ((Logical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Logical_dir_struct_directory"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Logical_dir_struct_directory"]);
                }
            }
            
            public File_entryRow[] GetFile_entryRows() {
                if ((this.Table.ChildRelations["directory_File_entry"] == null)) {
                    return new File_entryRow[0];
                }
                else {
                    return ((File_entryRow[])(base.GetChildRows(this.Table.ChildRelations["directory_File_entry"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_entryDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnTS_Intermediatefile_dir;
            internal global::System.Data.DataColumn TS_Intermediatefile_dirColumn {
                get {
                    return this.columnTS_Intermediatefile_dir;
                }
            }

            private global::System.Data.DataColumn columnis_dir;
            internal global::System.Data.DataColumn is_dirColumn {
                get {
                    return this.columnis_dir;
                }
            }

            private global::System.Data.DataColumn columnFilename;
            internal global::System.Data.DataColumn FilenameColumn {
                get {
                    return this.columnFilename;
                }
            }

            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columnSourcepath;
            
            private global::System.Data.DataColumn columnFile_entry_Id;
            
            private global::System.Data.DataColumn columndirectory_Id;
            
            internal File_entryDataTable() : 
                    base("File_entry") {
                this.InitClass();
            }
            
            internal File_entryDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }
            
            internal global::System.Data.DataColumn SourcepathColumn {
                get {
                    return this.columnSourcepath;
                }
            }
            
            internal global::System.Data.DataColumn File_entry_IdColumn {
                get {
                    return this.columnFile_entry_Id;
                }
            }
            
            internal global::System.Data.DataColumn directory_IdColumn {
                get {
                    return this.columndirectory_Id;
                }
            }
            
            public File_entryRow this[int index] {
                get {
                    return ((File_entryRow)(this.Rows[index]));
                }
            }
            
            public event File_entryRowChangeEventHandler File_entryRowChanged;
            
            public event File_entryRowChangeEventHandler File_entryRowChanging;
            
            public event File_entryRowChangeEventHandler File_entryRowDeleted;
            
            public event File_entryRowChangeEventHandler File_entryRowDeleting;
            
            public File_entryRow AddFile_entryRow(uint File_ID, string Sourcepath, directoryRow parentdirectoryRowBydirectory_File_entry) {
                File_entryRow rowFile_entryRow = ((File_entryRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        Sourcepath,
                        null,
                        parentdirectoryRowBydirectory_File_entry[0]};
                rowFile_entryRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFile_entryRow);
                return rowFile_entryRow;
            }
            
            public void AddFile_entryRow(File_entryRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                File_entryDataTable cln = ((File_entryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new File_entryDataTable();
            }
            
            internal void InitVars() {
                this.columnFile_ID = base.Columns["File_ID"];
                this.columnSourcepath = base.Columns["Sourcepath"];
                this.columnFile_entry_Id = base.Columns["File_entry_Id"];
                this.columndirectory_Id = base.Columns["directory_Id"];
                this.columnFilename = base.Columns["Filename"];
                this.columnis_dir = base.Columns["is_dir"];
                this.columnTS_Intermediatefile_dir = base.Columns["TS_Intermediatefile_dir"];
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.columnSourcepath = new global::System.Data.DataColumn("Sourcepath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSourcepath);
                this.columnFile_entry_Id = new global::System.Data.DataColumn("File_entry_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFile_entry_Id);
                this.columndirectory_Id = new global::System.Data.DataColumn("directory_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                this.columnFilename = new global::System.Data.DataColumn("Filename", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename);
                this.columnis_dir = new global::System.Data.DataColumn("is_dir", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnis_dir);
                this.columnTS_Intermediatefile_dir = new global::System.Data.DataColumn("TS_Intermediatefile_dir", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTS_Intermediatefile_dir);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnFile_entry_Id}, false));
                this.columnFile_entry_Id.AutoIncrement = true;
                this.columnFile_entry_Id.AllowDBNull = false;
                this.columnFile_entry_Id.Unique = true;
            }
            
            public File_entryRow NewFile_entryRow() {
                return ((File_entryRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new File_entryRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(File_entryRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.File_entryRowChanged != null)) {
                    this.File_entryRowChanged(this, new File_entryRowChangeEvent(((File_entryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.File_entryRowChanging != null)) {
                    this.File_entryRowChanging(this, new File_entryRowChangeEvent(((File_entryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.File_entryRowDeleted != null)) {
                    this.File_entryRowDeleted(this, new File_entryRowChangeEvent(((File_entryRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.File_entryRowDeleting != null)) {
                    this.File_entryRowDeleting(this, new File_entryRowChangeEvent(((File_entryRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveFile_entryRow(File_entryRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_entryRow : global::System.Data.DataRow {
            public string TS_Intermediatefile_dir {
                get {
                    try {
                        return ((string)(this[this.tableFile_entry.TS_Intermediatefile_dirColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TS_Intermediatefile_dir\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.TS_Intermediatefile_dirColumn] = value;
                }
            }
            public bool IsTS_Intermediatefile_dirNull() {
                return this.IsNull(this.tableFile_entry.TS_Intermediatefile_dirColumn);
            }

            public bool is_dir {
                get {
                    try {
                        return ((bool)(this[this.tableFile_entry.is_dirColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'is_dir\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.is_dirColumn] = value;
                }
            }
            public bool Isis_dirNull() {
                return this.IsNull(this.tableFile_entry.is_dirColumn);
            }

            public string Filename {
                get {
                    try {
                        return ((string)(this[this.tableFile_entry.FilenameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Filename\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.FilenameColumn] = value;
                }
            }
            public bool IsFilenameNull() {
                return this.IsNull(this.tableFile_entry.FilenameColumn);
            }

            
            private File_entryDataTable tableFile_entry;
            
            internal File_entryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFile_entry = ((File_entryDataTable)(this.Table));
            }
            
            public uint File_ID {
                get {
                    try {
                        return ((uint)(this[this.tableFile_entry.File_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'File_ID\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.File_IDColumn] = value;
                }
            }
            
            public string Sourcepath {
                get {
                    try {
                        return ((string)(this[this.tableFile_entry.SourcepathColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sourcepath\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.SourcepathColumn] = value;
                }
            }
            
            public directoryRow directoryRow {
                get {
                    return ((directoryRow)(this.GetParentRow(this.Table.ParentRelations["directory_File_entry"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["directory_File_entry"]);
                }
            }
            
            public bool IsFile_IDNull() {
                return this.IsNull(this.tableFile_entry.File_IDColumn);
            }
            
            public void SetFile_IDNull() {
                this[this.tableFile_entry.File_IDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSourcepathNull() {
                return this.IsNull(this.tableFile_entry.SourcepathColumn);
            }
            
            public void SetSourcepathNull() {
                this[this.tableFile_entry.SourcepathColumn] = global::System.Convert.DBNull;
            }
            
            public File_attributesRow[] GetFile_attributesRows() {
                if ((this.Table.ChildRelations["File_entry_File_attributes"] == null)) {
                    return new File_attributesRow[0];
                }
                else {
                    return ((File_attributesRow[])(base.GetChildRows(this.Table.ChildRelations["File_entry_File_attributes"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_attributesDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFile_entry_Id;
            
            internal File_attributesDataTable() : 
                    base("File_attributes") {
                this.InitClass();
            }
            
            internal File_attributesDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn File_entry_IdColumn {
                get {
                    return this.columnFile_entry_Id;
                }
            }
            
            public File_attributesRow this[int index] {
                get {
                    return ((File_attributesRow)(this.Rows[index]));
                }
            }
            
            public event File_attributesRowChangeEventHandler File_attributesRowChanged;
            
            public event File_attributesRowChangeEventHandler File_attributesRowChanging;
            
            public event File_attributesRowChangeEventHandler File_attributesRowDeleted;
            
            public event File_attributesRowChangeEventHandler File_attributesRowDeleting;
            
            public File_attributesRow AddFile_attributesRow(File_entryRow parentFile_entryRowByFile_entry_File_attributes) {
                File_attributesRow rowFile_attributesRow = ((File_attributesRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        parentFile_entryRowByFile_entry_File_attributes[2]};
                rowFile_attributesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFile_attributesRow);
                return rowFile_attributesRow;
            }
            
            public void AddFile_attributesRow(File_attributesRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                File_attributesDataTable cln = ((File_attributesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new File_attributesDataTable();
            }
            
            internal void InitVars() {
                this.columnFile_entry_Id = base.Columns["File_entry_Id"];
            }
            
            private void InitClass() {
                this.columnFile_entry_Id = new global::System.Data.DataColumn("File_entry_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFile_entry_Id);
            }
            
            public File_attributesRow NewFile_attributesRow() {
                return ((File_attributesRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new File_attributesRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(File_attributesRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.File_attributesRowChanged != null)) {
                    this.File_attributesRowChanged(this, new File_attributesRowChangeEvent(((File_attributesRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.File_attributesRowChanging != null)) {
                    this.File_attributesRowChanging(this, new File_attributesRowChangeEvent(((File_attributesRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.File_attributesRowDeleted != null)) {
                    this.File_attributesRowDeleted(this, new File_attributesRowChangeEvent(((File_attributesRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.File_attributesRowDeleting != null)) {
                    this.File_attributesRowDeleting(this, new File_attributesRowChangeEvent(((File_attributesRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveFile_attributesRow(File_attributesRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_attributesRow : global::System.Data.DataRow {
            
            private File_attributesDataTable tableFile_attributes;
            
            internal File_attributesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFile_attributes = ((File_attributesDataTable)(this.Table));
            }
            
            public File_entryRow File_entryRow {
                get {
                    return ((File_entryRow)(this.GetParentRow(this.Table.ParentRelations["File_entry_File_attributes"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["File_entry_File_attributes"]);
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Physical_dir_structDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnPhysical_dir_struct_Id;
            
            private global::System.Data.DataColumn columnFSDescriptor_Id;
            
            internal Physical_dir_structDataTable() : 
                    base("Physical_dir_struct") {
                this.InitClass();
            }
            
            internal Physical_dir_structDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Physical_dir_struct_IdColumn {
                get {
                    return this.columnPhysical_dir_struct_Id;
                }
            }
            
            internal global::System.Data.DataColumn FSDescriptor_IdColumn {
                get {
                    return this.columnFSDescriptor_Id;
                }
            }
            
            public Physical_dir_structRow this[int index] {
                get {
                    return ((Physical_dir_structRow)(this.Rows[index]));
                }
            }
            
            public event Physical_dir_structRowChangeEventHandler Physical_dir_structRowChanged;
            
            public event Physical_dir_structRowChangeEventHandler Physical_dir_structRowChanging;
            
            public event Physical_dir_structRowChangeEventHandler Physical_dir_structRowDeleted;
            
            public event Physical_dir_structRowChangeEventHandler Physical_dir_structRowDeleting;
            
            public Physical_dir_structRow AddPhysical_dir_structRow(FSDescriptorRow parentFSDescriptorRowByFSDescriptor_Physical_dir_struct) {
                Physical_dir_structRow rowPhysical_dir_structRow = ((Physical_dir_structRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentFSDescriptorRowByFSDescriptor_Physical_dir_struct[1]};
                rowPhysical_dir_structRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowPhysical_dir_structRow);
                return rowPhysical_dir_structRow;
            }
            
            public void AddPhysical_dir_structRow(Physical_dir_structRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Physical_dir_structDataTable cln = ((Physical_dir_structDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Physical_dir_structDataTable();
            }
            
            internal void InitVars() {
                this.columnPhysical_dir_struct_Id = base.Columns["Physical_dir_struct_Id"];
                this.columnFSDescriptor_Id = base.Columns["FSDescriptor_Id"];
            }
            
            private void InitClass() {
                this.columnPhysical_dir_struct_Id = new global::System.Data.DataColumn("Physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPhysical_dir_struct_Id);
                this.columnFSDescriptor_Id = new global::System.Data.DataColumn("FSDescriptor_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFSDescriptor_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnPhysical_dir_struct_Id}, false));
                this.columnPhysical_dir_struct_Id.AutoIncrement = true;
                this.columnPhysical_dir_struct_Id.AllowDBNull = false;
                this.columnPhysical_dir_struct_Id.Unique = true;
            }
            
            public Physical_dir_structRow NewPhysical_dir_structRow() {
                return ((Physical_dir_structRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Physical_dir_structRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Physical_dir_structRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Physical_dir_structRowChanged != null)) {
                    this.Physical_dir_structRowChanged(this, new Physical_dir_structRowChangeEvent(((Physical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Physical_dir_structRowChanging != null)) {
                    this.Physical_dir_structRowChanging(this, new Physical_dir_structRowChangeEvent(((Physical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Physical_dir_structRowDeleted != null)) {
                    this.Physical_dir_structRowDeleted(this, new Physical_dir_structRowChangeEvent(((Physical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Physical_dir_structRowDeleting != null)) {
                    this.Physical_dir_structRowDeleting(this, new Physical_dir_structRowChangeEvent(((Physical_dir_structRow)(e.Row)), e.Action));
                }
            }
            
            public void RemovePhysical_dir_structRow(Physical_dir_structRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Physical_dir_structRow : global::System.Data.DataRow {
            
            private Physical_dir_structDataTable tablePhysical_dir_struct;
            
            internal Physical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePhysical_dir_struct = ((Physical_dir_structDataTable)(this.Table));
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Physical_dir_struct"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Physical_dir_struct"]);
                }
            }
            
            public Sequence_unitRow[] GetSequence_unitRows() {
                if ((this.Table.ChildRelations["Physical_dir_struct_Sequence_unit"] == null)) {
                    return new Sequence_unitRow[0];
                }
                else {
                    return ((Sequence_unitRow[])(base.GetChildRows(this.Table.ChildRelations["Physical_dir_struct_Sequence_unit"])));
                }
            }
            
            public Interleaved_unitRow[] GetInterleaved_unitRows() {
                if ((this.Table.ChildRelations["Physical_dir_struct_Interleaved_unit"] == null)) {
                    return new Interleaved_unitRow[0];
                }
                else {
                    return ((Interleaved_unitRow[])(base.GetChildRows(this.Table.ChildRelations["Physical_dir_struct_Interleaved_unit"])));
                }
            }
            
            public Seamless_connection_unitRow[] GetSeamless_connection_unitRows() {
                if ((this.Table.ChildRelations["Physical_dir_struct_Seamless_connection_unit"] == null)) {
                    return new Seamless_connection_unitRow[0];
                }
                else {
                    return ((Seamless_connection_unitRow[])(base.GetChildRows(this.Table.ChildRelations["Physical_dir_struct_Seamless_connection_unit"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_unitDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnType;
            
            private global::System.Data.DataColumn columnGroup_ID;
            
            private global::System.Data.DataColumn columnSequence_unit_Id;
            
            private global::System.Data.DataColumn columnPhysical_dir_struct_Id;
            
            internal Sequence_unitDataTable() : 
                    base("Sequence_unit") {
                this.InitClass();
            }
            
            internal Sequence_unitDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn TypeColumn {
                get {
                    return this.columnType;
                }
            }
            
            internal global::System.Data.DataColumn Group_IDColumn {
                get {
                    return this.columnGroup_ID;
                }
            }
            
            internal global::System.Data.DataColumn Sequence_unit_IdColumn {
                get {
                    return this.columnSequence_unit_Id;
                }
            }
            
            internal global::System.Data.DataColumn Physical_dir_struct_IdColumn {
                get {
                    return this.columnPhysical_dir_struct_Id;
                }
            }
            
            public Sequence_unitRow this[int index] {
                get {
                    return ((Sequence_unitRow)(this.Rows[index]));
                }
            }
            
            public event Sequence_unitRowChangeEventHandler Sequence_unitRowChanged;
            
            public event Sequence_unitRowChangeEventHandler Sequence_unitRowChanging;
            
            public event Sequence_unitRowChangeEventHandler Sequence_unitRowDeleted;
            
            public event Sequence_unitRowChangeEventHandler Sequence_unitRowDeleting;
            
            public Sequence_unitRow AddSequence_unitRow(string Type, uint Group_ID, Physical_dir_structRow parentPhysical_dir_structRowByPhysical_dir_struct_Sequence_unit) {
                Sequence_unitRow rowSequence_unitRow = ((Sequence_unitRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Type,
                        Group_ID,
                        null,
                        parentPhysical_dir_structRowByPhysical_dir_struct_Sequence_unit[0]};
                rowSequence_unitRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSequence_unitRow);
                return rowSequence_unitRow;
            }
            
            public void AddSequence_unitRow(Sequence_unitRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Sequence_unitDataTable cln = ((Sequence_unitDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Sequence_unitDataTable();
            }
            
            internal void InitVars() {
                this.columnType = base.Columns["Type"];
                this.columnGroup_ID = base.Columns["Group_ID"];
                this.columnSequence_unit_Id = base.Columns["Sequence_unit_Id"];
                this.columnPhysical_dir_struct_Id = base.Columns["Physical_dir_struct_Id"];
            }
            
            private void InitClass() {
                this.columnType = new global::System.Data.DataColumn("Type", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnType);
                this.columnGroup_ID = new global::System.Data.DataColumn("Group_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGroup_ID);
                this.columnSequence_unit_Id = new global::System.Data.DataColumn("Sequence_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSequence_unit_Id);
                this.columnPhysical_dir_struct_Id = new global::System.Data.DataColumn("Physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPhysical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnSequence_unit_Id}, false));
                this.columnSequence_unit_Id.AutoIncrement = true;
                this.columnSequence_unit_Id.AllowDBNull = false;
                this.columnSequence_unit_Id.Unique = true;
            }
            
            public Sequence_unitRow NewSequence_unitRow() {
                return ((Sequence_unitRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Sequence_unitRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Sequence_unitRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Sequence_unitRowChanged != null)) {
                    this.Sequence_unitRowChanged(this, new Sequence_unitRowChangeEvent(((Sequence_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Sequence_unitRowChanging != null)) {
                    this.Sequence_unitRowChanging(this, new Sequence_unitRowChangeEvent(((Sequence_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Sequence_unitRowDeleted != null)) {
                    this.Sequence_unitRowDeleted(this, new Sequence_unitRowChangeEvent(((Sequence_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Sequence_unitRowDeleting != null)) {
                    this.Sequence_unitRowDeleting(this, new Sequence_unitRowChangeEvent(((Sequence_unitRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveSequence_unitRow(Sequence_unitRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_unitRow : global::System.Data.DataRow {
            
            private Sequence_unitDataTable tableSequence_unit;
            
            internal Sequence_unitRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSequence_unit = ((Sequence_unitDataTable)(this.Table));
            }
            
            public string Type {
                get {
                    try {
                        return ((string)(this[this.tableSequence_unit.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'Sequence_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_unit.TypeColumn] = value;
                }
            }
            
            public uint Group_ID {
                get {
                    try {
                        return ((uint)(this[this.tableSequence_unit.Group_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Group_ID\' in table \'Sequence_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_unit.Group_IDColumn] = value;
                }
            }
            
            public Physical_dir_structRow Physical_dir_structRow {
                get {
                    return ((Physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Physical_dir_struct_Sequence_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Physical_dir_struct_Sequence_unit"]);
                }
            }
            
            public bool IsTypeNull() {
                return this.IsNull(this.tableSequence_unit.TypeColumn);
            }
            
            public void SetTypeNull() {
                this[this.tableSequence_unit.TypeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsGroup_IDNull() {
                return this.IsNull(this.tableSequence_unit.Group_IDColumn);
            }
            
            public void SetGroup_IDNull() {
                this[this.tableSequence_unit.Group_IDColumn] = global::System.Convert.DBNull;
            }
            
            public Sequence_File_IDRow[] GetSequence_File_IDRows() {
                if ((this.Table.ChildRelations["Sequence_unit_Sequence_File_ID"] == null)) {
                    return new Sequence_File_IDRow[0];
                }
                else {
                    return ((Sequence_File_IDRow[])(base.GetChildRows(this.Table.ChildRelations["Sequence_unit_Sequence_File_ID"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_File_IDDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnSequence_File_ID_text;
            
            private global::System.Data.DataColumn columnSeq_ID;
            
            private global::System.Data.DataColumn columnSequence_unit_Id;
            
            internal Sequence_File_IDDataTable() : 
                    base("Sequence_File_ID") {
                this.InitClass();
            }
            
            internal Sequence_File_IDDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Sequence_File_ID_textColumn {
                get {
                    return this.columnSequence_File_ID_text;
                }
            }
            
            internal global::System.Data.DataColumn Seq_IDColumn {
                get {
                    return this.columnSeq_ID;
                }
            }
            
            internal global::System.Data.DataColumn Sequence_unit_IdColumn {
                get {
                    return this.columnSequence_unit_Id;
                }
            }
            
            public Sequence_File_IDRow this[int index] {
                get {
                    return ((Sequence_File_IDRow)(this.Rows[index]));
                }
            }
            
            public event Sequence_File_IDRowChangeEventHandler Sequence_File_IDRowChanged;
            
            public event Sequence_File_IDRowChangeEventHandler Sequence_File_IDRowChanging;
            
            public event Sequence_File_IDRowChangeEventHandler Sequence_File_IDRowDeleted;
            
            public event Sequence_File_IDRowChangeEventHandler Sequence_File_IDRowDeleting;
            
            public Sequence_File_IDRow AddSequence_File_IDRow(uint Sequence_File_ID_text, uint Seq_ID, Sequence_unitRow parentSequence_unitRowBySequence_unit_Sequence_File_ID) {
                Sequence_File_IDRow rowSequence_File_IDRow = ((Sequence_File_IDRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Sequence_File_ID_text,
                        Seq_ID,
                        parentSequence_unitRowBySequence_unit_Sequence_File_ID[2]};
                rowSequence_File_IDRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSequence_File_IDRow);
                return rowSequence_File_IDRow;
            }
            
            public void AddSequence_File_IDRow(Sequence_File_IDRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Sequence_File_IDDataTable cln = ((Sequence_File_IDDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Sequence_File_IDDataTable();
            }
            
            internal void InitVars() {
                this.columnSequence_File_ID_text = base.Columns["Sequence_File_ID_text"];
                this.columnSeq_ID = base.Columns["Seq_ID"];
                this.columnSequence_unit_Id = base.Columns["Sequence_unit_Id"];
            }
            
            private void InitClass() {
                this.columnSequence_File_ID_text = new global::System.Data.DataColumn("Sequence_File_ID_text", typeof(uint), null, global::System.Data.MappingType.SimpleContent);
                base.Columns.Add(this.columnSequence_File_ID_text);
                this.columnSeq_ID = new global::System.Data.DataColumn("Seq_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSeq_ID);
                this.columnSequence_unit_Id = new global::System.Data.DataColumn("Sequence_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSequence_unit_Id);
            }
            
            public Sequence_File_IDRow NewSequence_File_IDRow() {
                return ((Sequence_File_IDRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Sequence_File_IDRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Sequence_File_IDRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Sequence_File_IDRowChanged != null)) {
                    this.Sequence_File_IDRowChanged(this, new Sequence_File_IDRowChangeEvent(((Sequence_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Sequence_File_IDRowChanging != null)) {
                    this.Sequence_File_IDRowChanging(this, new Sequence_File_IDRowChangeEvent(((Sequence_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Sequence_File_IDRowDeleted != null)) {
                    this.Sequence_File_IDRowDeleted(this, new Sequence_File_IDRowChangeEvent(((Sequence_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Sequence_File_IDRowDeleting != null)) {
                    this.Sequence_File_IDRowDeleting(this, new Sequence_File_IDRowChangeEvent(((Sequence_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveSequence_File_IDRow(Sequence_File_IDRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_File_IDRow : global::System.Data.DataRow {
            
            private Sequence_File_IDDataTable tableSequence_File_ID;
            
            internal Sequence_File_IDRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSequence_File_ID = ((Sequence_File_IDDataTable)(this.Table));
            }
            
            public uint Sequence_File_ID_text {
                get {
                    try {
                        return ((uint)(this[this.tableSequence_File_ID.Sequence_File_ID_textColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sequence_File_ID_text\' in table \'Sequence_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_File_ID.Sequence_File_ID_textColumn] = value;
                }
            }
            
            public uint Seq_ID {
                get {
                    try {
                        return ((uint)(this[this.tableSequence_File_ID.Seq_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Seq_ID\' in table \'Sequence_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_File_ID.Seq_IDColumn] = value;
                }
            }
            
            public Sequence_unitRow Sequence_unitRow {
                get {
                    return ((Sequence_unitRow)(this.GetParentRow(this.Table.ParentRelations["Sequence_unit_Sequence_File_ID"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Sequence_unit_Sequence_File_ID"]);
                }
            }
            
            public bool IsSequence_File_ID_textNull() {
                return this.IsNull(this.tableSequence_File_ID.Sequence_File_ID_textColumn);
            }
            
            public void SetSequence_File_ID_textNull() {
                this[this.tableSequence_File_ID.Sequence_File_ID_textColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSeq_IDNull() {
                return this.IsNull(this.tableSequence_File_ID.Seq_IDColumn);
            }
            
            public void SetSeq_IDNull() {
                this[this.tableSequence_File_ID.Seq_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_unitDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnLength;
            
            private global::System.Data.DataColumn columnSeamless_Angle_Change;
            
            private global::System.Data.DataColumn columnGroup_ID;
            
            private global::System.Data.DataColumn columnInterleaved_unit_Id;
            
            private global::System.Data.DataColumn columnPhysical_dir_struct_Id;
            
            internal Interleaved_unitDataTable() : 
                    base("Interleaved_unit") {
                this.InitClass();
            }
            
            internal Interleaved_unitDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn LengthColumn {
                get {
                    return this.columnLength;
                }
            }
            
            internal global::System.Data.DataColumn Seamless_Angle_ChangeColumn {
                get {
                    return this.columnSeamless_Angle_Change;
                }
            }
            
            internal global::System.Data.DataColumn Group_IDColumn {
                get {
                    return this.columnGroup_ID;
                }
            }
            
            internal global::System.Data.DataColumn Interleaved_unit_IdColumn {
                get {
                    return this.columnInterleaved_unit_Id;
                }
            }
            
            internal global::System.Data.DataColumn Physical_dir_struct_IdColumn {
                get {
                    return this.columnPhysical_dir_struct_Id;
                }
            }
            
            public Interleaved_unitRow this[int index] {
                get {
                    return ((Interleaved_unitRow)(this.Rows[index]));
                }
            }
            
            public event Interleaved_unitRowChangeEventHandler Interleaved_unitRowChanged;
            
            public event Interleaved_unitRowChangeEventHandler Interleaved_unitRowChanging;
            
            public event Interleaved_unitRowChangeEventHandler Interleaved_unitRowDeleted;
            
            public event Interleaved_unitRowChangeEventHandler Interleaved_unitRowDeleting;
            
            public Interleaved_unitRow AddInterleaved_unitRow(uint Length, bool Seamless_Angle_Change, uint Group_ID, Physical_dir_structRow parentPhysical_dir_structRowByPhysical_dir_struct_Interleaved_unit) {
                Interleaved_unitRow rowInterleaved_unitRow = ((Interleaved_unitRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Length,
                        Seamless_Angle_Change,
                        Group_ID,
                        null,
                        parentPhysical_dir_structRowByPhysical_dir_struct_Interleaved_unit[0]};
                rowInterleaved_unitRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowInterleaved_unitRow);
                return rowInterleaved_unitRow;
            }
            
            public void AddInterleaved_unitRow(Interleaved_unitRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Interleaved_unitDataTable cln = ((Interleaved_unitDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Interleaved_unitDataTable();
            }
            
            internal void InitVars() {
                this.columnLength = base.Columns["Length"];
                this.columnSeamless_Angle_Change = base.Columns["Seamless_Angle_Change"];
                this.columnGroup_ID = base.Columns["Group_ID"];
                this.columnInterleaved_unit_Id = base.Columns["Interleaved_unit_Id"];
                this.columnPhysical_dir_struct_Id = base.Columns["Physical_dir_struct_Id"];
            }
            
            private void InitClass() {
                this.columnLength = new global::System.Data.DataColumn("Length", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLength);
                this.columnSeamless_Angle_Change = new global::System.Data.DataColumn("Seamless_Angle_Change", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSeamless_Angle_Change);
                this.columnGroup_ID = new global::System.Data.DataColumn("Group_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGroup_ID);
                this.columnInterleaved_unit_Id = new global::System.Data.DataColumn("Interleaved_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnInterleaved_unit_Id);
                this.columnPhysical_dir_struct_Id = new global::System.Data.DataColumn("Physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPhysical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnInterleaved_unit_Id}, false));
                this.columnInterleaved_unit_Id.AutoIncrement = true;
                this.columnInterleaved_unit_Id.AllowDBNull = false;
                this.columnInterleaved_unit_Id.Unique = true;
            }
            
            public Interleaved_unitRow NewInterleaved_unitRow() {
                return ((Interleaved_unitRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Interleaved_unitRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Interleaved_unitRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Interleaved_unitRowChanged != null)) {
                    this.Interleaved_unitRowChanged(this, new Interleaved_unitRowChangeEvent(((Interleaved_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Interleaved_unitRowChanging != null)) {
                    this.Interleaved_unitRowChanging(this, new Interleaved_unitRowChangeEvent(((Interleaved_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Interleaved_unitRowDeleted != null)) {
                    this.Interleaved_unitRowDeleted(this, new Interleaved_unitRowChangeEvent(((Interleaved_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Interleaved_unitRowDeleting != null)) {
                    this.Interleaved_unitRowDeleting(this, new Interleaved_unitRowChangeEvent(((Interleaved_unitRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveInterleaved_unitRow(Interleaved_unitRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_unitRow : global::System.Data.DataRow {
            
            private Interleaved_unitDataTable tableInterleaved_unit;
            
            internal Interleaved_unitRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInterleaved_unit = ((Interleaved_unitDataTable)(this.Table));
            }
            
            public uint Length {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_unit.LengthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Length\' in table \'Interleaved_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.LengthColumn] = value;
                }
            }
            
            public bool Seamless_Angle_Change {
                get {
                    try {
                        return ((bool)(this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Seamless_Angle_Change\' in table \'Interleaved_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn] = value;
                }
            }
            
            public uint Group_ID {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_unit.Group_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Group_ID\' in table \'Interleaved_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.Group_IDColumn] = value;
                }
            }
            
            public Physical_dir_structRow Physical_dir_structRow {
                get {
                    return ((Physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Physical_dir_struct_Interleaved_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Physical_dir_struct_Interleaved_unit"]);
                }
            }
            
            public bool IsLengthNull() {
                return this.IsNull(this.tableInterleaved_unit.LengthColumn);
            }
            
            public void SetLengthNull() {
                this[this.tableInterleaved_unit.LengthColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSeamless_Angle_ChangeNull() {
                return this.IsNull(this.tableInterleaved_unit.Seamless_Angle_ChangeColumn);
            }
            
            public void SetSeamless_Angle_ChangeNull() {
                this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsGroup_IDNull() {
                return this.IsNull(this.tableInterleaved_unit.Group_IDColumn);
            }
            
            public void SetGroup_IDNull() {
                this[this.tableInterleaved_unit.Group_IDColumn] = global::System.Convert.DBNull;
            }
            
            public Interleaved_File_IDRow[] GetInterleaved_File_IDRows() {
                if ((this.Table.ChildRelations["Interleaved_unit_Interleaved_File_ID"] == null)) {
                    return new Interleaved_File_IDRow[0];
                }
                else {
                    return ((Interleaved_File_IDRow[])(base.GetChildRows(this.Table.ChildRelations["Interleaved_unit_Interleaved_File_ID"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_File_IDDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnInterleaved_File_ID_text;
            
            private global::System.Data.DataColumn columnSeq_ID;
            
            private global::System.Data.DataColumn columnInterleaved_unit_Id;
            
            internal Interleaved_File_IDDataTable() : 
                    base("Interleaved_File_ID") {
                this.InitClass();
            }
            
            internal Interleaved_File_IDDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Interleaved_File_ID_textColumn {
                get {
                    return this.columnInterleaved_File_ID_text;
                }
            }
            
            internal global::System.Data.DataColumn Seq_IDColumn {
                get {
                    return this.columnSeq_ID;
                }
            }
            
            internal global::System.Data.DataColumn Interleaved_unit_IdColumn {
                get {
                    return this.columnInterleaved_unit_Id;
                }
            }
            
            public Interleaved_File_IDRow this[int index] {
                get {
                    return ((Interleaved_File_IDRow)(this.Rows[index]));
                }
            }
            
            public event Interleaved_File_IDRowChangeEventHandler Interleaved_File_IDRowChanged;
            
            public event Interleaved_File_IDRowChangeEventHandler Interleaved_File_IDRowChanging;
            
            public event Interleaved_File_IDRowChangeEventHandler Interleaved_File_IDRowDeleted;
            
            public event Interleaved_File_IDRowChangeEventHandler Interleaved_File_IDRowDeleting;
            
            public Interleaved_File_IDRow AddInterleaved_File_IDRow(uint Interleaved_File_ID_text, uint Seq_ID, Interleaved_unitRow parentInterleaved_unitRowByInterleaved_unit_Interleaved_File_ID) {
                Interleaved_File_IDRow rowInterleaved_File_IDRow = ((Interleaved_File_IDRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Interleaved_File_ID_text,
                        Seq_ID,
                        parentInterleaved_unitRowByInterleaved_unit_Interleaved_File_ID[3]};
                rowInterleaved_File_IDRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowInterleaved_File_IDRow);
                return rowInterleaved_File_IDRow;
            }
            
            public void AddInterleaved_File_IDRow(Interleaved_File_IDRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Interleaved_File_IDDataTable cln = ((Interleaved_File_IDDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Interleaved_File_IDDataTable();
            }
            
            internal void InitVars() {
                this.columnInterleaved_File_ID_text = base.Columns["Interleaved_File_ID_text"];
                this.columnSeq_ID = base.Columns["Seq_ID"];
                this.columnInterleaved_unit_Id = base.Columns["Interleaved_unit_Id"];
            }
            
            private void InitClass() {
                this.columnInterleaved_File_ID_text = new global::System.Data.DataColumn("Interleaved_File_ID_text", typeof(uint), null, global::System.Data.MappingType.SimpleContent);
                base.Columns.Add(this.columnInterleaved_File_ID_text);
                this.columnSeq_ID = new global::System.Data.DataColumn("Seq_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSeq_ID);
                this.columnInterleaved_unit_Id = new global::System.Data.DataColumn("Interleaved_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnInterleaved_unit_Id);
            }
            
            public Interleaved_File_IDRow NewInterleaved_File_IDRow() {
                return ((Interleaved_File_IDRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Interleaved_File_IDRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Interleaved_File_IDRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Interleaved_File_IDRowChanged != null)) {
                    this.Interleaved_File_IDRowChanged(this, new Interleaved_File_IDRowChangeEvent(((Interleaved_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Interleaved_File_IDRowChanging != null)) {
                    this.Interleaved_File_IDRowChanging(this, new Interleaved_File_IDRowChangeEvent(((Interleaved_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Interleaved_File_IDRowDeleted != null)) {
                    this.Interleaved_File_IDRowDeleted(this, new Interleaved_File_IDRowChangeEvent(((Interleaved_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Interleaved_File_IDRowDeleting != null)) {
                    this.Interleaved_File_IDRowDeleting(this, new Interleaved_File_IDRowChangeEvent(((Interleaved_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveInterleaved_File_IDRow(Interleaved_File_IDRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_File_IDRow : global::System.Data.DataRow {
            
            private Interleaved_File_IDDataTable tableInterleaved_File_ID;
            
            internal Interleaved_File_IDRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInterleaved_File_ID = ((Interleaved_File_IDDataTable)(this.Table));
            }
            
            public uint Interleaved_File_ID_text {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Interleaved_File_ID_text\' in table \'Interleaved_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn] = value;
                }
            }
            
            public uint Seq_ID {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_File_ID.Seq_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Seq_ID\' in table \'Interleaved_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_File_ID.Seq_IDColumn] = value;
                }
            }
            
            public Interleaved_unitRow Interleaved_unitRow {
                get {
                    return ((Interleaved_unitRow)(this.GetParentRow(this.Table.ParentRelations["Interleaved_unit_Interleaved_File_ID"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Interleaved_unit_Interleaved_File_ID"]);
                }
            }
            
            public bool IsInterleaved_File_ID_textNull() {
                return this.IsNull(this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn);
            }
            
            public void SetInterleaved_File_ID_textNull() {
                this[this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsSeq_IDNull() {
                return this.IsNull(this.tableInterleaved_File_ID.Seq_IDColumn);
            }
            
            public void SetSeq_IDNull() {
                this[this.tableInterleaved_File_ID.Seq_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Seamless_connection_unitDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnSeamless_connection_unit_Id;
            
            private global::System.Data.DataColumn columnPhysical_dir_struct_Id;
            
            internal Seamless_connection_unitDataTable() : 
                    base("Seamless_connection_unit") {
                this.InitClass();
            }
            
            internal Seamless_connection_unitDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Seamless_connection_unit_IdColumn {
                get {
                    return this.columnSeamless_connection_unit_Id;
                }
            }
            
            internal global::System.Data.DataColumn Physical_dir_struct_IdColumn {
                get {
                    return this.columnPhysical_dir_struct_Id;
                }
            }
            
            public Seamless_connection_unitRow this[int index] {
                get {
                    return ((Seamless_connection_unitRow)(this.Rows[index]));
                }
            }
            
            public event Seamless_connection_unitRowChangeEventHandler Seamless_connection_unitRowChanged;
            
            public event Seamless_connection_unitRowChangeEventHandler Seamless_connection_unitRowChanging;
            
            public event Seamless_connection_unitRowChangeEventHandler Seamless_connection_unitRowDeleted;
            
            public event Seamless_connection_unitRowChangeEventHandler Seamless_connection_unitRowDeleting;
            
            public Seamless_connection_unitRow AddSeamless_connection_unitRow(Physical_dir_structRow parentPhysical_dir_structRowByPhysical_dir_struct_Seamless_connection_unit) {
                Seamless_connection_unitRow rowSeamless_connection_unitRow = ((Seamless_connection_unitRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        parentPhysical_dir_structRowByPhysical_dir_struct_Seamless_connection_unit[0]};
                rowSeamless_connection_unitRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSeamless_connection_unitRow);
                return rowSeamless_connection_unitRow;
            }
            
            public void AddSeamless_connection_unitRow(Seamless_connection_unitRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Seamless_connection_unitDataTable cln = ((Seamless_connection_unitDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Seamless_connection_unitDataTable();
            }
            
            internal void InitVars() {
                this.columnSeamless_connection_unit_Id = base.Columns["Seamless_connection_unit_Id"];
                this.columnPhysical_dir_struct_Id = base.Columns["Physical_dir_struct_Id"];
            }
            
            private void InitClass() {
                this.columnSeamless_connection_unit_Id = new global::System.Data.DataColumn("Seamless_connection_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSeamless_connection_unit_Id);
                this.columnPhysical_dir_struct_Id = new global::System.Data.DataColumn("Physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPhysical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnSeamless_connection_unit_Id}, false));
                this.columnSeamless_connection_unit_Id.AutoIncrement = true;
                this.columnSeamless_connection_unit_Id.AllowDBNull = false;
                this.columnSeamless_connection_unit_Id.Unique = true;
            }
            
            public Seamless_connection_unitRow NewSeamless_connection_unitRow() {
                return ((Seamless_connection_unitRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Seamless_connection_unitRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Seamless_connection_unitRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Seamless_connection_unitRowChanged != null)) {
                    this.Seamless_connection_unitRowChanged(this, new Seamless_connection_unitRowChangeEvent(((Seamless_connection_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Seamless_connection_unitRowChanging != null)) {
                    this.Seamless_connection_unitRowChanging(this, new Seamless_connection_unitRowChangeEvent(((Seamless_connection_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Seamless_connection_unitRowDeleted != null)) {
                    this.Seamless_connection_unitRowDeleted(this, new Seamless_connection_unitRowChangeEvent(((Seamless_connection_unitRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Seamless_connection_unitRowDeleting != null)) {
                    this.Seamless_connection_unitRowDeleting(this, new Seamless_connection_unitRowChangeEvent(((Seamless_connection_unitRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveSeamless_connection_unitRow(Seamless_connection_unitRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Seamless_connection_unitRow : global::System.Data.DataRow {
            
            private Seamless_connection_unitDataTable tableSeamless_connection_unit;
            
            internal Seamless_connection_unitRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSeamless_connection_unit = ((Seamless_connection_unitDataTable)(this.Table));
            }
            
            public Physical_dir_structRow Physical_dir_structRow {
                get {
                    return ((Physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Physical_dir_struct_Seamless_connection_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Physical_dir_struct_Seamless_connection_unit"]);
                }
            }
            
            public PreviousRow[] GetPreviousRows() {
                if ((this.Table.ChildRelations["Seamless_connection_unit_Previous"] == null)) {
                    return new PreviousRow[0];
                }
                else {
                    return ((PreviousRow[])(base.GetChildRows(this.Table.ChildRelations["Seamless_connection_unit_Previous"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class PreviousDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columnPrevious_Id;
            
            private global::System.Data.DataColumn columnSeamless_connection_unit_Id;
            
            internal PreviousDataTable() : 
                    base("Previous") {
                this.InitClass();
            }
            
            internal PreviousDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }
            
            internal global::System.Data.DataColumn Previous_IdColumn {
                get {
                    return this.columnPrevious_Id;
                }
            }
            
            internal global::System.Data.DataColumn Seamless_connection_unit_IdColumn {
                get {
                    return this.columnSeamless_connection_unit_Id;
                }
            }
            
            public PreviousRow this[int index] {
                get {
                    return ((PreviousRow)(this.Rows[index]));
                }
            }
            
            public event PreviousRowChangeEventHandler PreviousRowChanged;
            
            public event PreviousRowChangeEventHandler PreviousRowChanging;
            
            public event PreviousRowChangeEventHandler PreviousRowDeleted;
            
            public event PreviousRowChangeEventHandler PreviousRowDeleting;
            
            public PreviousRow AddPreviousRow(uint File_ID, Seamless_connection_unitRow parentSeamless_connection_unitRowBySeamless_connection_unit_Previous) {
                PreviousRow rowPreviousRow = ((PreviousRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        null,
                        parentSeamless_connection_unitRowBySeamless_connection_unit_Previous[0]};
                rowPreviousRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowPreviousRow);
                return rowPreviousRow;
            }
            
            public void AddPreviousRow(PreviousRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                PreviousDataTable cln = ((PreviousDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new PreviousDataTable();
            }
            
            internal void InitVars() {
                this.columnFile_ID = base.Columns["File_ID"];
                this.columnPrevious_Id = base.Columns["Previous_Id"];
                this.columnSeamless_connection_unit_Id = base.Columns["Seamless_connection_unit_Id"];
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.columnPrevious_Id = new global::System.Data.DataColumn("Previous_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPrevious_Id);
                this.columnSeamless_connection_unit_Id = new global::System.Data.DataColumn("Seamless_connection_unit_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSeamless_connection_unit_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnPrevious_Id}, false));
                this.columnPrevious_Id.AutoIncrement = true;
                this.columnPrevious_Id.AllowDBNull = false;
                this.columnPrevious_Id.Unique = true;
            }
            
            public PreviousRow NewPreviousRow() {
                return ((PreviousRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PreviousRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(PreviousRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PreviousRowChanged != null)) {
                    this.PreviousRowChanged(this, new PreviousRowChangeEvent(((PreviousRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PreviousRowChanging != null)) {
                    this.PreviousRowChanging(this, new PreviousRowChangeEvent(((PreviousRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PreviousRowDeleted != null)) {
                    this.PreviousRowDeleted(this, new PreviousRowChangeEvent(((PreviousRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PreviousRowDeleting != null)) {
                    this.PreviousRowDeleting(this, new PreviousRowChangeEvent(((PreviousRow)(e.Row)), e.Action));
                }
            }
            
            public void RemovePreviousRow(PreviousRow row) {
                this.Rows.Remove(row);
            }
        }
        
        public partial class PreviousRow : global::System.Data.DataRow {
            
            public Current_File_IDRow[] GetCurrent_File_IDRows() {
                if ((this.Table.ChildRelations["Previous_Current_File_ID"] == null)) {
                    return new Current_File_IDRow[0];
                }
                else {
                    return ((Current_File_IDRow[])(base.GetChildRows(this.Table.ChildRelations["Previous_Current_File_ID"])));
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Current_File_IDDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnCurrent_File_ID_text;
            
            private global::System.Data.DataColumn columnPrevious_Id;
            
            internal Current_File_IDDataTable() : 
                    base("Current_File_ID") {
                this.InitClass();
            }
            
            internal Current_File_IDDataTable(global::System.Data.DataTable table) : 
                    base(table.TableName) {
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal global::System.Data.DataColumn Current_File_ID_textColumn {
                get {
                    return this.columnCurrent_File_ID_text;
                }
            }
            
            internal global::System.Data.DataColumn Previous_IdColumn {
                get {
                    return this.columnPrevious_Id;
                }
            }
            
            public Current_File_IDRow this[int index] {
                get {
                    return ((Current_File_IDRow)(this.Rows[index]));
                }
            }
            
            public event Current_File_IDRowChangeEventHandler Current_File_IDRowChanged;
            
            public event Current_File_IDRowChangeEventHandler Current_File_IDRowChanging;
            
            public event Current_File_IDRowChangeEventHandler Current_File_IDRowDeleted;
            
            public event Current_File_IDRowChangeEventHandler Current_File_IDRowDeleting;
            
            public Current_File_IDRow AddCurrent_File_IDRow(uint Current_File_ID_text, PreviousRow parentPreviousRowByPrevious_Current_File_ID) {
                Current_File_IDRow rowCurrent_File_IDRow = ((Current_File_IDRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Current_File_ID_text,
                        parentPreviousRowByPrevious_Current_File_ID[1]};
                rowCurrent_File_IDRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowCurrent_File_IDRow);
                return rowCurrent_File_IDRow;
            }
            
            public void AddCurrent_File_IDRow(Current_File_IDRow row) {
                this.Rows.Add(row);
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                Current_File_IDDataTable cln = ((Current_File_IDDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Current_File_IDDataTable();
            }
            
            internal void InitVars() {
                this.columnCurrent_File_ID_text = base.Columns["Current_File_ID_text"];
                this.columnPrevious_Id = base.Columns["Previous_Id"];
            }
            
            private void InitClass() {
                this.columnCurrent_File_ID_text = new global::System.Data.DataColumn("Current_File_ID_text", typeof(uint), null, global::System.Data.MappingType.SimpleContent);
                base.Columns.Add(this.columnCurrent_File_ID_text);
                this.columnPrevious_Id = new global::System.Data.DataColumn("Previous_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnPrevious_Id);
            }
            
            public Current_File_IDRow NewCurrent_File_IDRow() {
                return ((Current_File_IDRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Current_File_IDRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Current_File_IDRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Current_File_IDRowChanged != null)) {
                    this.Current_File_IDRowChanged(this, new Current_File_IDRowChangeEvent(((Current_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Current_File_IDRowChanging != null)) {
                    this.Current_File_IDRowChanging(this, new Current_File_IDRowChangeEvent(((Current_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Current_File_IDRowDeleted != null)) {
                    this.Current_File_IDRowDeleted(this, new Current_File_IDRowChangeEvent(((Current_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Current_File_IDRowDeleting != null)) {
                    this.Current_File_IDRowDeleting(this, new Current_File_IDRowChangeEvent(((Current_File_IDRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveCurrent_File_IDRow(Current_File_IDRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FSDescriptorRowChangeEvent : global::System.EventArgs {
            
            private FSDescriptorRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public FSDescriptorRowChangeEvent(FSDescriptorRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public FSDescriptorRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ApplicationInfoRowChangeEvent : global::System.EventArgs {
            
            private ApplicationInfoRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public ApplicationInfoRowChangeEvent(ApplicationInfoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public ApplicationInfoRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class VolumeRowChangeEvent : global::System.EventArgs {
            
            private VolumeRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public VolumeRowChangeEvent(VolumeRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public VolumeRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Layer_InfoRowChangeEvent : global::System.EventArgs {
            
            private Layer_InfoRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Layer_InfoRowChangeEvent(Layer_InfoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Layer_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Layer_breakRowChangeEvent : global::System.EventArgs {
            
            private Layer_breakRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Layer_breakRowChangeEvent(Layer_breakRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Layer_breakRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class M2TSFileRowChangeEvent : global::System.EventArgs {
            
            private M2TSFileRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public M2TSFileRowChangeEvent(M2TSFileRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public M2TSFileRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Metadata_mirrorRowChangeEvent : global::System.EventArgs {
            
            private Metadata_mirrorRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Metadata_mirrorRowChangeEvent(Metadata_mirrorRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Metadata_mirrorRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class FS_OutputFilenameRowChangeEvent : global::System.EventArgs {
            
            private FS_OutputFilenameRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public FS_OutputFilenameRowChangeEvent(FS_OutputFilenameRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public FS_OutputFilenameRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_FilenameRowChangeEvent : global::System.EventArgs {
            
            private BDCMF_FilenameRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public BDCMF_FilenameRowChangeEvent(BDCMF_FilenameRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public BDCMF_FilenameRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class SonyCMF_FilenameRowChangeEvent : global::System.EventArgs {
            
            private SonyCMF_FilenameRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public SonyCMF_FilenameRowChangeEvent(SonyCMF_FilenameRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public SonyCMF_FilenameRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class ForBDCMFCreatorRowChangeEvent : global::System.EventArgs {
            
            private ForBDCMFCreatorRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public ForBDCMFCreatorRowChangeEvent(ForBDCMFCreatorRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public ForBDCMFCreatorRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CP_InfoRowChangeEvent : global::System.EventArgs {
            
            private CP_InfoRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public CP_InfoRowChangeEvent(CP_InfoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public CP_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class SonyCMF_CP_InfoRowChangeEvent : global::System.EventArgs {
            
            private SonyCMF_CP_InfoRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public SonyCMF_CP_InfoRowChangeEvent(SonyCMF_CP_InfoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public SonyCMF_CP_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class CPS_FileRowChangeEvent : global::System.EventArgs {
            
            private CPS_FileRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public CPS_FileRowChangeEvent(CPS_FileRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public CPS_FileRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Logical_dir_structRowChangeEvent : global::System.EventArgs {
            
            private Logical_dir_structRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Logical_dir_structRowChangeEvent(Logical_dir_structRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Logical_dir_structRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class directoryRowChangeEvent : global::System.EventArgs {
            
            private directoryRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public directoryRowChangeEvent(directoryRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public directoryRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_entryRowChangeEvent : global::System.EventArgs {
            
            private File_entryRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public File_entryRowChangeEvent(File_entryRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public File_entryRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class File_attributesRowChangeEvent : global::System.EventArgs {
            
            private File_attributesRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public File_attributesRowChangeEvent(File_attributesRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public File_attributesRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Physical_dir_structRowChangeEvent : global::System.EventArgs {
            
            private Physical_dir_structRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Physical_dir_structRowChangeEvent(Physical_dir_structRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Physical_dir_structRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_unitRowChangeEvent : global::System.EventArgs {
            
            private Sequence_unitRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Sequence_unitRowChangeEvent(Sequence_unitRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Sequence_unitRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Sequence_File_IDRowChangeEvent : global::System.EventArgs {
            
            private Sequence_File_IDRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Sequence_File_IDRowChangeEvent(Sequence_File_IDRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Sequence_File_IDRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_unitRowChangeEvent : global::System.EventArgs {
            
            private Interleaved_unitRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Interleaved_unitRowChangeEvent(Interleaved_unitRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Interleaved_unitRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Interleaved_File_IDRowChangeEvent : global::System.EventArgs {
            
            private Interleaved_File_IDRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Interleaved_File_IDRowChangeEvent(Interleaved_File_IDRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Interleaved_File_IDRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Seamless_connection_unitRowChangeEvent : global::System.EventArgs {
            
            private Seamless_connection_unitRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Seamless_connection_unitRowChangeEvent(Seamless_connection_unitRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Seamless_connection_unitRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class PreviousRowChangeEvent : global::System.EventArgs {
            
            private PreviousRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public PreviousRowChangeEvent(PreviousRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public PreviousRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Current_File_IDRowChangeEvent : global::System.EventArgs {
            
            private Current_File_IDRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public Current_File_IDRowChangeEvent(Current_File_IDRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public Current_File_IDRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
