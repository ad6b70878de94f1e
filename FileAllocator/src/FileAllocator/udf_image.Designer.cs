namespace FileAllocator {
    using System;
    
    
    /// <summary>
    ///The UDF description that CAllocator.CreateUdfXml writes: the volume, its identifiers, the logical
    ///directory tree, the extents of every file, the metadata and UID mapping areas and the output
    ///names. Its schema is udf_image.xsd beside the assembly. Only what CAllocator uses is here.
    ///</summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    public partial class udf_image : global::System.Data.DataSet {
        
        private volumeDataTable tablevolume;
        
        private layer_break_pointDataTable tablelayer_break_point;
        
        private partitionDataTable tablepartition;
        
        private identifierDataTable tableidentifier;
        
        private logical_dir_structDataTable tablelogical_dir_struct;
        
        private directoryDataTable tabledirectory;
        
        private file_entryDataTable tablefile_entry;
        
        private physical_dir_structDataTable tablephysical_dir_struct;
        
        private fileDataTable tablefile;
        
        private file_extentDataTable tablefile_extent;
        
        private metadataDataTable tablemetadata;
        
        private metadata_extentDataTable tablemetadata_extent;
        
        private metadata_mirrorDataTable tablemetadata_mirror;
        
        private metadata_mirror_extentDataTable tablemetadata_mirror_extent;
        
        private outputDataTable tableoutput;
        
        private alloc_logDataTable tablealloc_log;
        
        private Common_dataDataTable tableCommon_data;
        
        private UID_mapping_dataDataTable tableUID_mapping_data;
        
        private UID_mapping_data_extentDataTable tableUID_mapping_data_extent;
        
        private global::System.Data.DataRelation relationlogical_dir_struct_directory;
        
        private global::System.Data.DataRelation relationdirectory_file_entry;
        
        private global::System.Data.DataRelation relationphysical_dir_struct_file;
        
        private global::System.Data.DataRelation relationfile_file_extent;
        
        private global::System.Data.DataRelation relationmetadata_metadata_extent;
        
        private global::System.Data.DataRelation relationmetadata_mirror_metadata_mirror_extent;
        
        private global::System.Data.DataRelation relationUID_mapping_data_UID_mapping_data_extent;
        
        public udf_image() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public volumeDataTable volume {
            get {
                return this.tablevolume;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public layer_break_pointDataTable layer_break_point {
            get {
                return this.tablelayer_break_point;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public partitionDataTable partition {
            get {
                return this.tablepartition;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public identifierDataTable identifier {
            get {
                return this.tableidentifier;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public logical_dir_structDataTable logical_dir_struct {
            get {
                return this.tablelogical_dir_struct;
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
        public file_entryDataTable file_entry {
            get {
                return this.tablefile_entry;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public physical_dir_structDataTable physical_dir_struct {
            get {
                return this.tablephysical_dir_struct;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public fileDataTable file {
            get {
                return this.tablefile;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public file_extentDataTable file_extent {
            get {
                return this.tablefile_extent;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public metadataDataTable metadata {
            get {
                return this.tablemetadata;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public metadata_extentDataTable metadata_extent {
            get {
                return this.tablemetadata_extent;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public metadata_mirrorDataTable metadata_mirror {
            get {
                return this.tablemetadata_mirror;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public metadata_mirror_extentDataTable metadata_mirror_extent {
            get {
                return this.tablemetadata_mirror_extent;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public outputDataTable output {
            get {
                return this.tableoutput;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public alloc_logDataTable alloc_log {
            get {
                return this.tablealloc_log;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Common_dataDataTable Common_data {
            get {
                return this.tableCommon_data;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UID_mapping_dataDataTable UID_mapping_data {
            get {
                return this.tableUID_mapping_data;
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UID_mapping_data_extentDataTable UID_mapping_data_extent {
            get {
                return this.tableUID_mapping_data_extent;
            }
        }
        
        private void InitClass() {
            this.DataSetName = "udf_image";
            this.Locale = new global::System.Globalization.CultureInfo("");
            this.tablevolume = new volumeDataTable();
            base.Tables.Add(this.tablevolume);
            this.tablelayer_break_point = new layer_break_pointDataTable();
            base.Tables.Add(this.tablelayer_break_point);
            this.tablepartition = new partitionDataTable();
            base.Tables.Add(this.tablepartition);
            this.tableidentifier = new identifierDataTable();
            base.Tables.Add(this.tableidentifier);
            this.tablelogical_dir_struct = new logical_dir_structDataTable();
            base.Tables.Add(this.tablelogical_dir_struct);
            this.tabledirectory = new directoryDataTable();
            base.Tables.Add(this.tabledirectory);
            this.tablefile_entry = new file_entryDataTable();
            base.Tables.Add(this.tablefile_entry);
            this.tablephysical_dir_struct = new physical_dir_structDataTable();
            base.Tables.Add(this.tablephysical_dir_struct);
            this.tablefile = new fileDataTable();
            base.Tables.Add(this.tablefile);
            this.tablefile_extent = new file_extentDataTable();
            base.Tables.Add(this.tablefile_extent);
            this.tablemetadata = new metadataDataTable();
            base.Tables.Add(this.tablemetadata);
            this.tablemetadata_extent = new metadata_extentDataTable();
            base.Tables.Add(this.tablemetadata_extent);
            this.tablemetadata_mirror = new metadata_mirrorDataTable();
            base.Tables.Add(this.tablemetadata_mirror);
            this.tablemetadata_mirror_extent = new metadata_mirror_extentDataTable();
            base.Tables.Add(this.tablemetadata_mirror_extent);
            this.tableoutput = new outputDataTable();
            base.Tables.Add(this.tableoutput);
            this.tablealloc_log = new alloc_logDataTable();
            base.Tables.Add(this.tablealloc_log);
            this.tableCommon_data = new Common_dataDataTable();
            base.Tables.Add(this.tableCommon_data);
            this.tableUID_mapping_data = new UID_mapping_dataDataTable();
            base.Tables.Add(this.tableUID_mapping_data);
            this.tableUID_mapping_data_extent = new UID_mapping_data_extentDataTable();
            base.Tables.Add(this.tableUID_mapping_data_extent);
            this.relationlogical_dir_struct_directory = new global::System.Data.DataRelation("logical_dir_struct_directory", new global::System.Data.DataColumn[] {
                        this.tablelogical_dir_struct.logical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tabledirectory.logical_dir_struct_IdColumn}, false);
            this.relationlogical_dir_struct_directory.Nested = true;
            this.Relations.Add(this.relationlogical_dir_struct_directory);
            this.relationdirectory_file_entry = new global::System.Data.DataRelation("directory_file_entry", new global::System.Data.DataColumn[] {
                        this.tabledirectory.directory_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile_entry.directory_IdColumn}, false);
            this.relationdirectory_file_entry.Nested = true;
            this.Relations.Add(this.relationdirectory_file_entry);
            this.relationphysical_dir_struct_file = new global::System.Data.DataRelation("physical_dir_struct_file", new global::System.Data.DataColumn[] {
                        this.tablephysical_dir_struct.physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile.physical_dir_struct_IdColumn}, false);
            this.relationphysical_dir_struct_file.Nested = true;
            this.Relations.Add(this.relationphysical_dir_struct_file);
            this.relationfile_file_extent = new global::System.Data.DataRelation("file_file_extent", new global::System.Data.DataColumn[] {
                        this.tablefile.file_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile_extent.file_IdColumn}, false);
            this.relationfile_file_extent.Nested = true;
            this.Relations.Add(this.relationfile_file_extent);
            this.relationmetadata_metadata_extent = new global::System.Data.DataRelation("metadata_metadata_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata.metadata_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_extent.metadata_IdColumn}, false);
            this.relationmetadata_metadata_extent.Nested = true;
            this.Relations.Add(this.relationmetadata_metadata_extent);
            this.relationmetadata_mirror_metadata_mirror_extent = new global::System.Data.DataRelation("metadata_mirror_metadata_mirror_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror.metadata_mirror_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror_extent.metadata_mirror_IdColumn}, false);
            this.relationmetadata_mirror_metadata_mirror_extent.Nested = true;
            this.Relations.Add(this.relationmetadata_mirror_metadata_mirror_extent);
            this.relationUID_mapping_data_UID_mapping_data_extent = new global::System.Data.DataRelation("UID_mapping_data_UID_mapping_data_extent", new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data.UID_mapping_data_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn}, false);
            this.relationUID_mapping_data_UID_mapping_data_extent.Nested = true;
            this.Relations.Add(this.relationUID_mapping_data_UID_mapping_data_extent);
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class volumeDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnvolume_space_length;
            
            internal volumeDataTable() : 
                    base("volume") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn volume_space_lengthColumn {
                get {
                    return this.columnvolume_space_length;
                }
            }
            
            public volumeRow AddvolumeRow(uint volume_space_length) {
                volumeRow rowvolumeRow = ((volumeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        volume_space_length};
                rowvolumeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowvolumeRow);
                return rowvolumeRow;
            }
            
            private void InitClass() {
                this.columnvolume_space_length = new global::System.Data.DataColumn("volume_space_length", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvolume_space_length);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new volumeRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(volumeRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class layer_break_pointDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnLBN;
            
            internal layer_break_pointDataTable() : 
                    base("layer_break_point") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn LBNColumn {
                get {
                    return this.columnLBN;
                }
            }
            
            public layer_break_pointRow Addlayer_break_pointRow(uint LBN) {
                layer_break_pointRow rowlayer_break_pointRow = ((layer_break_pointRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LBN};
                rowlayer_break_pointRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowlayer_break_pointRow);
                return rowlayer_break_pointRow;
            }
            
            private void InitClass() {
                this.columnLBN = new global::System.Data.DataColumn("LBN", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLBN);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new layer_break_pointRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(layer_break_pointRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class partitionDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnnum_of_partitions;
            
            internal partitionDataTable() : 
                    base("partition") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn num_of_partitionsColumn {
                get {
                    return this.columnnum_of_partitions;
                }
            }
            
            public partitionRow AddpartitionRow(uint num_of_partitions) {
                partitionRow rowpartitionRow = ((partitionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        num_of_partitions};
                rowpartitionRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowpartitionRow);
                return rowpartitionRow;
            }
            
            private void InitClass() {
                this.columnnum_of_partitions = new global::System.Data.DataColumn("num_of_partitions", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnnum_of_partitions);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new partitionRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(partitionRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class identifierDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnvolume_id;
            
            private global::System.Data.DataColumn columnvolume_set_id;
            
            private global::System.Data.DataColumn columnapplication_id;
            
            private global::System.Data.DataColumn columnimplementation_id;
            
            private global::System.Data.DataColumn columnimplementation_use;
            
            private global::System.Data.DataColumn columnlogical_volume_id;
            
            private global::System.Data.DataColumn columnfile_set_id;
            
            private global::System.Data.DataColumn columnRecording_date_time;
            
            internal identifierDataTable() : 
                    base("identifier") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn volume_idColumn {
                get {
                    return this.columnvolume_id;
                }
            }
            
            internal global::System.Data.DataColumn volume_set_idColumn {
                get {
                    return this.columnvolume_set_id;
                }
            }
            
            internal global::System.Data.DataColumn application_idColumn {
                get {
                    return this.columnapplication_id;
                }
            }
            
            internal global::System.Data.DataColumn implementation_idColumn {
                get {
                    return this.columnimplementation_id;
                }
            }
            
            internal global::System.Data.DataColumn implementation_useColumn {
                get {
                    return this.columnimplementation_use;
                }
            }
            
            internal global::System.Data.DataColumn logical_volume_idColumn {
                get {
                    return this.columnlogical_volume_id;
                }
            }
            
            internal global::System.Data.DataColumn file_set_idColumn {
                get {
                    return this.columnfile_set_id;
                }
            }
            
            internal global::System.Data.DataColumn Recording_date_timeColumn {
                get {
                    return this.columnRecording_date_time;
                }
            }
            
            private void InitClass() {
                this.columnvolume_id = new global::System.Data.DataColumn("volume_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvolume_id);
                this.columnvolume_set_id = new global::System.Data.DataColumn("volume_set_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvolume_set_id);
                this.columnapplication_id = new global::System.Data.DataColumn("application_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnapplication_id);
                this.columnimplementation_id = new global::System.Data.DataColumn("implementation_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnimplementation_id);
                this.columnimplementation_use = new global::System.Data.DataColumn("implementation_use", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnimplementation_use);
                this.columnlogical_volume_id = new global::System.Data.DataColumn("logical_volume_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlogical_volume_id);
                this.columnfile_set_id = new global::System.Data.DataColumn("file_set_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfile_set_id);
                this.columnRecording_date_time = new global::System.Data.DataColumn("Recording_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecording_date_time);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new identifierRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(identifierRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class logical_dir_structDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnlogical_dir_struct_Id;
            
            internal logical_dir_structDataTable() : 
                    base("logical_dir_struct") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn logical_dir_struct_IdColumn {
                get {
                    return this.columnlogical_dir_struct_Id;
                }
            }
            
            public logical_dir_structRow Addlogical_dir_structRow() {
                logical_dir_structRow rowlogical_dir_structRow = ((logical_dir_structRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null};
                rowlogical_dir_structRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowlogical_dir_structRow);
                return rowlogical_dir_structRow;
            }
            
            private void InitClass() {
                this.columnlogical_dir_struct_Id = new global::System.Data.DataColumn("logical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnlogical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnlogical_dir_struct_Id}, false));
                this.columnlogical_dir_struct_Id.AutoIncrement = true;
                this.columnlogical_dir_struct_Id.AllowDBNull = false;
                this.columnlogical_dir_struct_Id.Unique = true;
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new logical_dir_structRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(logical_dir_structRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class directoryDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columndirectory_Id;
            
            private global::System.Data.DataColumn columnlogical_dir_struct_Id;
            
            internal directoryDataTable() : 
                    base("directory") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }
            
            internal global::System.Data.DataColumn directory_IdColumn {
                get {
                    return this.columndirectory_Id;
                }
            }
            
            internal global::System.Data.DataColumn logical_dir_struct_IdColumn {
                get {
                    return this.columnlogical_dir_struct_Id;
                }
            }
            
            public directoryRow AdddirectoryRow(uint File_ID, logical_dir_structRow parentlogical_dir_structRowBylogical_dir_struct_directory) {
                directoryRow rowdirectoryRow = ((directoryRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        null,
                        parentlogical_dir_structRowBylogical_dir_struct_directory[0]};
                rowdirectoryRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowdirectoryRow);
                return rowdirectoryRow;
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.columndirectory_Id = new global::System.Data.DataColumn("directory_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                this.columnlogical_dir_struct_Id = new global::System.Data.DataColumn("logical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnlogical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columndirectory_Id}, false));
                this.columndirectory_Id.AutoIncrement = true;
                this.columndirectory_Id.AllowDBNull = false;
                this.columndirectory_Id.Unique = true;
                this.columnFile_ID.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new directoryRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(directoryRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class file_entryDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columnFilename;
            
            private global::System.Data.DataColumn columnis_dir;
            
            private global::System.Data.DataColumn columnFile_size;
            
            private global::System.Data.DataColumn columnCreation_date_time;
            
            private global::System.Data.DataColumn columnModification_date_time;
            
            private global::System.Data.DataColumn columnAccess_date_time;
            
            private global::System.Data.DataColumn columnFile_attributes;
            
            private global::System.Data.DataColumn columnFile_attributes_mask;
            
            private global::System.Data.DataColumn columndirectory_Id;
            
            internal file_entryDataTable() : 
                    base("file_entry") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn File_IDColumn {
                get {
                    return this.columnFile_ID;
                }
            }
            
            internal global::System.Data.DataColumn FilenameColumn {
                get {
                    return this.columnFilename;
                }
            }
            
            internal global::System.Data.DataColumn is_dirColumn {
                get {
                    return this.columnis_dir;
                }
            }
            
            internal global::System.Data.DataColumn File_sizeColumn {
                get {
                    return this.columnFile_size;
                }
            }
            
            internal global::System.Data.DataColumn Creation_date_timeColumn {
                get {
                    return this.columnCreation_date_time;
                }
            }
            
            internal global::System.Data.DataColumn Modification_date_timeColumn {
                get {
                    return this.columnModification_date_time;
                }
            }
            
            internal global::System.Data.DataColumn Access_date_timeColumn {
                get {
                    return this.columnAccess_date_time;
                }
            }
            
            internal global::System.Data.DataColumn File_attributesColumn {
                get {
                    return this.columnFile_attributes;
                }
            }
            
            internal global::System.Data.DataColumn File_attributes_maskColumn {
                get {
                    return this.columnFile_attributes_mask;
                }
            }
            
            internal global::System.Data.DataColumn directory_IdColumn {
                get {
                    return this.columndirectory_Id;
                }
            }
            
            public file_entryRow Addfile_entryRow(uint File_ID, string Filename, bool is_dir, long File_size, directoryRow parentdirectoryRowBydirectory_file_entry) {
                file_entryRow rowfile_entryRow = ((file_entryRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        Filename,
                        is_dir,
                        File_size,
                        null,
                        null,
                        null,
                        null,
                        null,
                        parentdirectoryRowBydirectory_file_entry[1]};
                rowfile_entryRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowfile_entryRow);
                return rowfile_entryRow;
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.columnFilename = new global::System.Data.DataColumn("Filename", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename);
                this.columnis_dir = new global::System.Data.DataColumn("is_dir", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnis_dir);
                this.columnFile_size = new global::System.Data.DataColumn("File_size", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_size);
                this.columnCreation_date_time = new global::System.Data.DataColumn("Creation_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreation_date_time);
                this.columnModification_date_time = new global::System.Data.DataColumn("Modification_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModification_date_time);
                this.columnAccess_date_time = new global::System.Data.DataColumn("Access_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccess_date_time);
                this.columnFile_attributes = new global::System.Data.DataColumn("File_attributes", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_attributes);
                this.columnFile_attributes_mask = new global::System.Data.DataColumn("File_attributes_mask", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFile_attributes_mask);
                this.columndirectory_Id = new global::System.Data.DataColumn("directory_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                this.columnFile_ID.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new file_entryRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(file_entryRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class physical_dir_structDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnphysical_dir_struct_Id;
            
            internal physical_dir_structDataTable() : 
                    base("physical_dir_struct") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn physical_dir_struct_IdColumn {
                get {
                    return this.columnphysical_dir_struct_Id;
                }
            }
            
            public physical_dir_structRow Addphysical_dir_structRow() {
                physical_dir_structRow rowphysical_dir_structRow = ((physical_dir_structRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null};
                rowphysical_dir_structRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowphysical_dir_structRow);
                return rowphysical_dir_structRow;
            }
            
            private void InitClass() {
                this.columnphysical_dir_struct_Id = new global::System.Data.DataColumn("physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnphysical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnphysical_dir_struct_Id}, false));
                this.columnphysical_dir_struct_Id.AutoIncrement = true;
                this.columnphysical_dir_struct_Id.AllowDBNull = false;
                this.columnphysical_dir_struct_Id.Unique = true;
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new physical_dir_structRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(physical_dir_structRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class fileDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnFile_ID;
            
            private global::System.Data.DataColumn columnSourcepath;
            
            private global::System.Data.DataColumn columnfile_Id;
            
            private global::System.Data.DataColumn columnphysical_dir_struct_Id;
            
            internal fileDataTable() : 
                    base("file") {
                this.InitClass();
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
            
            internal global::System.Data.DataColumn file_IdColumn {
                get {
                    return this.columnfile_Id;
                }
            }
            
            internal global::System.Data.DataColumn physical_dir_struct_IdColumn {
                get {
                    return this.columnphysical_dir_struct_Id;
                }
            }
            
            public fileRow AddfileRow(uint File_ID, string Sourcepath, physical_dir_structRow parentphysical_dir_structRowByphysical_dir_struct_file) {
                fileRow rowfileRow = ((fileRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        File_ID,
                        Sourcepath,
                        null,
                        parentphysical_dir_structRowByphysical_dir_struct_file[0]};
                rowfileRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowfileRow);
                return rowfileRow;
            }
            
            private void InitClass() {
                this.columnFile_ID = new global::System.Data.DataColumn("File_ID", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFile_ID);
                this.columnSourcepath = new global::System.Data.DataColumn("Sourcepath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSourcepath);
                this.columnfile_Id = new global::System.Data.DataColumn("file_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnfile_Id);
                this.columnphysical_dir_struct_Id = new global::System.Data.DataColumn("physical_dir_struct_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnphysical_dir_struct_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnfile_Id}, false));
                this.columnfile_Id.AutoIncrement = true;
                this.columnfile_Id.AllowDBNull = false;
                this.columnfile_Id.Unique = true;
                this.columnFile_ID.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new fileRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(fileRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class file_extentDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnLBN;
            
            private global::System.Data.DataColumn columnlength;
            
            private global::System.Data.DataColumn columnfile_Id;
            
            internal file_extentDataTable() : 
                    base("file_extent") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn LBNColumn {
                get {
                    return this.columnLBN;
                }
            }
            
            internal global::System.Data.DataColumn lengthColumn {
                get {
                    return this.columnlength;
                }
            }
            
            internal global::System.Data.DataColumn file_IdColumn {
                get {
                    return this.columnfile_Id;
                }
            }
            
            public file_extentRow Addfile_extentRow(uint LBN, uint length, fileRow parentfileRowByfile_file_extent) {
                file_extentRow rowfile_extentRow = ((file_extentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LBN,
                        length,
                        parentfileRowByfile_file_extent[2]};
                rowfile_extentRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowfile_extentRow);
                return rowfile_extentRow;
            }
            
            private void InitClass() {
                this.columnLBN = new global::System.Data.DataColumn("LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLBN);
                this.columnlength = new global::System.Data.DataColumn("length", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnlength);
                this.columnfile_Id = new global::System.Data.DataColumn("file_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnfile_Id);
                this.columnLBN.Namespace = "";
                this.columnlength.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new file_extentRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(file_extentRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadataDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnfile_entry_LBN;
            
            private global::System.Data.DataColumn columnmetadata_Id;
            
            internal metadataDataTable() : 
                    base("metadata") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn file_entry_LBNColumn {
                get {
                    return this.columnfile_entry_LBN;
                }
            }
            
            internal global::System.Data.DataColumn metadata_IdColumn {
                get {
                    return this.columnmetadata_Id;
                }
            }
            
            public metadataRow AddmetadataRow(uint file_entry_LBN) {
                metadataRow rowmetadataRow = ((metadataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        file_entry_LBN,
                        null};
                rowmetadataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowmetadataRow);
                return rowmetadataRow;
            }
            
            private void InitClass() {
                this.columnfile_entry_LBN = new global::System.Data.DataColumn("file_entry_LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnfile_entry_LBN);
                this.columnmetadata_Id = new global::System.Data.DataColumn("metadata_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnmetadata_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnmetadata_Id}, false));
                this.columnmetadata_Id.AutoIncrement = true;
                this.columnmetadata_Id.AllowDBNull = false;
                this.columnmetadata_Id.Unique = true;
                this.columnfile_entry_LBN.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new metadataRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(metadataRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_extentDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnLBN;
            
            private global::System.Data.DataColumn columnsectors;
            
            private global::System.Data.DataColumn columnmetadata_Id;
            
            internal metadata_extentDataTable() : 
                    base("metadata_extent") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn LBNColumn {
                get {
                    return this.columnLBN;
                }
            }
            
            internal global::System.Data.DataColumn sectorsColumn {
                get {
                    return this.columnsectors;
                }
            }
            
            internal global::System.Data.DataColumn metadata_IdColumn {
                get {
                    return this.columnmetadata_Id;
                }
            }
            
            public metadata_extentRow Addmetadata_extentRow(uint LBN, uint sectors, metadataRow parentmetadataRowBymetadata_metadata_extent) {
                metadata_extentRow rowmetadata_extentRow = ((metadata_extentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LBN,
                        sectors,
                        parentmetadataRowBymetadata_metadata_extent[1]};
                rowmetadata_extentRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowmetadata_extentRow);
                return rowmetadata_extentRow;
            }
            
            private void InitClass() {
                this.columnLBN = new global::System.Data.DataColumn("LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLBN);
                this.columnsectors = new global::System.Data.DataColumn("sectors", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnsectors);
                this.columnmetadata_Id = new global::System.Data.DataColumn("metadata_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnmetadata_Id);
                this.columnLBN.Namespace = "";
                this.columnsectors.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new metadata_extentRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(metadata_extentRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_mirrorDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnfile_entry_LBN;
            
            private global::System.Data.DataColumn columnmetadata_mirror_Id;
            
            internal metadata_mirrorDataTable() : 
                    base("metadata_mirror") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn file_entry_LBNColumn {
                get {
                    return this.columnfile_entry_LBN;
                }
            }
            
            internal global::System.Data.DataColumn metadata_mirror_IdColumn {
                get {
                    return this.columnmetadata_mirror_Id;
                }
            }
            
            public metadata_mirrorRow Addmetadata_mirrorRow(uint file_entry_LBN) {
                metadata_mirrorRow rowmetadata_mirrorRow = ((metadata_mirrorRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        file_entry_LBN,
                        null};
                rowmetadata_mirrorRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowmetadata_mirrorRow);
                return rowmetadata_mirrorRow;
            }
            
            private void InitClass() {
                this.columnfile_entry_LBN = new global::System.Data.DataColumn("file_entry_LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnfile_entry_LBN);
                this.columnmetadata_mirror_Id = new global::System.Data.DataColumn("metadata_mirror_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnmetadata_mirror_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnmetadata_mirror_Id}, false));
                this.columnmetadata_mirror_Id.AutoIncrement = true;
                this.columnmetadata_mirror_Id.AllowDBNull = false;
                this.columnmetadata_mirror_Id.Unique = true;
                this.columnfile_entry_LBN.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new metadata_mirrorRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(metadata_mirrorRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_mirror_extentDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnLBN;
            
            private global::System.Data.DataColumn columnsectors;
            
            private global::System.Data.DataColumn columnmetadata_mirror_Id;
            
            internal metadata_mirror_extentDataTable() : 
                    base("metadata_mirror_extent") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn LBNColumn {
                get {
                    return this.columnLBN;
                }
            }
            
            internal global::System.Data.DataColumn sectorsColumn {
                get {
                    return this.columnsectors;
                }
            }
            
            internal global::System.Data.DataColumn metadata_mirror_IdColumn {
                get {
                    return this.columnmetadata_mirror_Id;
                }
            }
            
            public metadata_mirror_extentRow Addmetadata_mirror_extentRow(uint LBN, uint sectors, metadata_mirrorRow parentmetadata_mirrorRowBymetadata_mirror_metadata_mirror_extent) {
                metadata_mirror_extentRow rowmetadata_mirror_extentRow = ((metadata_mirror_extentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LBN,
                        sectors,
                        parentmetadata_mirrorRowBymetadata_mirror_metadata_mirror_extent[1]};
                rowmetadata_mirror_extentRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowmetadata_mirror_extentRow);
                return rowmetadata_mirror_extentRow;
            }
            
            private void InitClass() {
                this.columnLBN = new global::System.Data.DataColumn("LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLBN);
                this.columnsectors = new global::System.Data.DataColumn("sectors", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnsectors);
                this.columnmetadata_mirror_Id = new global::System.Data.DataColumn("metadata_mirror_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnmetadata_mirror_Id);
                this.columnLBN.Namespace = "";
                this.columnsectors.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new metadata_mirror_extentRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(metadata_mirror_extentRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class outputDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnFilename_Image;
            
            private global::System.Data.DataColumn columnFilename_Image_digest;
            
            private global::System.Data.DataColumn columnFilename_Image0;
            
            private global::System.Data.DataColumn columnFilename_Image0_digest;
            
            private global::System.Data.DataColumn columnFilename_Image1;
            
            private global::System.Data.DataColumn columnFilename_Image1_digest;
            
            internal outputDataTable() : 
                    base("output") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn Filename_ImageColumn {
                get {
                    return this.columnFilename_Image;
                }
            }
            
            internal global::System.Data.DataColumn Filename_Image_digestColumn {
                get {
                    return this.columnFilename_Image_digest;
                }
            }
            
            internal global::System.Data.DataColumn Filename_Image0Column {
                get {
                    return this.columnFilename_Image0;
                }
            }
            
            internal global::System.Data.DataColumn Filename_Image0_digestColumn {
                get {
                    return this.columnFilename_Image0_digest;
                }
            }
            
            internal global::System.Data.DataColumn Filename_Image1Column {
                get {
                    return this.columnFilename_Image1;
                }
            }
            
            internal global::System.Data.DataColumn Filename_Image1_digestColumn {
                get {
                    return this.columnFilename_Image1_digest;
                }
            }
            
            public outputRow this[int index] {
                get {
                    return ((outputRow)(this.Rows[index]));
                }
            }
            
            public outputRow AddoutputRow(string Filename_Image, string Filename_Image_digest, string Filename_Image0, string Filename_Image0_digest, string Filename_Image1, string Filename_Image1_digest) {
                outputRow rowoutputRow = ((outputRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Filename_Image,
                        Filename_Image_digest,
                        Filename_Image0,
                        Filename_Image0_digest,
                        Filename_Image1,
                        Filename_Image1_digest};
                rowoutputRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowoutputRow);
                return rowoutputRow;
            }
            
            private void InitClass() {
                this.columnFilename_Image = new global::System.Data.DataColumn("Filename_Image", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image);
                this.columnFilename_Image_digest = new global::System.Data.DataColumn("Filename_Image_digest", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image_digest);
                this.columnFilename_Image0 = new global::System.Data.DataColumn("Filename_Image0", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image0);
                this.columnFilename_Image0_digest = new global::System.Data.DataColumn("Filename_Image0_digest", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image0_digest);
                this.columnFilename_Image1 = new global::System.Data.DataColumn("Filename_Image1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image1);
                this.columnFilename_Image1_digest = new global::System.Data.DataColumn("Filename_Image1_digest", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilename_Image1_digest);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new outputRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(outputRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class alloc_logDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnlogical_volume_space_length;
            
            private global::System.Data.DataColumn columnmetadata_mirror_length;
            
            private global::System.Data.DataColumn columnreserved;
            
            internal alloc_logDataTable() : 
                    base("alloc_log") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn logical_volume_space_lengthColumn {
                get {
                    return this.columnlogical_volume_space_length;
                }
            }
            
            internal global::System.Data.DataColumn metadata_mirror_lengthColumn {
                get {
                    return this.columnmetadata_mirror_length;
                }
            }
            
            internal global::System.Data.DataColumn reservedColumn {
                get {
                    return this.columnreserved;
                }
            }
            
            public alloc_logRow Addalloc_logRow(uint logical_volume_space_length, uint metadata_mirror_length, uint reserved) {
                alloc_logRow rowalloc_logRow = ((alloc_logRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        logical_volume_space_length,
                        metadata_mirror_length,
                        reserved};
                rowalloc_logRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowalloc_logRow);
                return rowalloc_logRow;
            }
            
            private void InitClass() {
                this.columnlogical_volume_space_length = new global::System.Data.DataColumn("logical_volume_space_length", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlogical_volume_space_length);
                this.columnmetadata_mirror_length = new global::System.Data.DataColumn("metadata_mirror_length", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmetadata_mirror_length);
                this.columnreserved = new global::System.Data.DataColumn("reserved", typeof(uint), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnreserved);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new alloc_logRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(alloc_logRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Common_dataDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnCommon_date_time;
            
            internal Common_dataDataTable() : 
                    base("Common_data") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn Common_date_timeColumn {
                get {
                    return this.columnCommon_date_time;
                }
            }
            
            public Common_dataRow AddCommon_dataRow(System.DateTime Common_date_time) {
                Common_dataRow rowCommon_dataRow = ((Common_dataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Common_date_time};
                rowCommon_dataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowCommon_dataRow);
                return rowCommon_dataRow;
            }
            
            private void InitClass() {
                this.columnCommon_date_time = new global::System.Data.DataColumn("Common_date_time", typeof(System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCommon_date_time);
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Common_dataRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(Common_dataRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class UID_mapping_dataDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnUID_mapping_data_Id;
            
            internal UID_mapping_dataDataTable() : 
                    base("UID_mapping_data") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn UID_mapping_data_IdColumn {
                get {
                    return this.columnUID_mapping_data_Id;
                }
            }
            
            public UID_mapping_dataRow AddUID_mapping_dataRow() {
                UID_mapping_dataRow rowUID_mapping_dataRow = ((UID_mapping_dataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null};
                rowUID_mapping_dataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowUID_mapping_dataRow);
                return rowUID_mapping_dataRow;
            }
            
            private void InitClass() {
                this.columnUID_mapping_data_Id = new global::System.Data.DataColumn("UID_mapping_data_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnUID_mapping_data_Id);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnUID_mapping_data_Id}, false));
                this.columnUID_mapping_data_Id.AutoIncrement = true;
                this.columnUID_mapping_data_Id.AllowDBNull = false;
                this.columnUID_mapping_data_Id.Unique = true;
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UID_mapping_dataRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(UID_mapping_dataRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class UID_mapping_data_extentDataTable : global::System.Data.DataTable {
            
            private global::System.Data.DataColumn columnLBN;
            
            private global::System.Data.DataColumn columnlength;
            
            private global::System.Data.DataColumn columnUID_mapping_data_Id;
            
            internal UID_mapping_data_extentDataTable() : 
                    base("UID_mapping_data_extent") {
                this.InitClass();
            }
            
            internal global::System.Data.DataColumn LBNColumn {
                get {
                    return this.columnLBN;
                }
            }
            
            internal global::System.Data.DataColumn lengthColumn {
                get {
                    return this.columnlength;
                }
            }
            
            internal global::System.Data.DataColumn UID_mapping_data_IdColumn {
                get {
                    return this.columnUID_mapping_data_Id;
                }
            }
            
            public UID_mapping_data_extentRow AddUID_mapping_data_extentRow(uint LBN, uint length, UID_mapping_dataRow parentUID_mapping_dataRowByUID_mapping_data_UID_mapping_data_extent) {
                UID_mapping_data_extentRow rowUID_mapping_data_extentRow = ((UID_mapping_data_extentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LBN,
                        length,
                        parentUID_mapping_dataRowByUID_mapping_data_UID_mapping_data_extent[0]};
                rowUID_mapping_data_extentRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowUID_mapping_data_extentRow);
                return rowUID_mapping_data_extentRow;
            }
            
            private void InitClass() {
                this.columnLBN = new global::System.Data.DataColumn("LBN", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLBN);
                this.columnlength = new global::System.Data.DataColumn("length", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnlength);
                this.columnUID_mapping_data_Id = new global::System.Data.DataColumn("UID_mapping_data_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnUID_mapping_data_Id);
                this.columnLBN.Namespace = "";
                this.columnlength.Namespace = "";
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UID_mapping_data_extentRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(UID_mapping_data_extentRow);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class volumeRow : global::System.Data.DataRow {
            
            private volumeDataTable tablevolume;
            
            internal volumeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablevolume = ((volumeDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class layer_break_pointRow : global::System.Data.DataRow {
            
            private layer_break_pointDataTable tablelayer_break_point;
            
            internal layer_break_pointRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablelayer_break_point = ((layer_break_pointDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class partitionRow : global::System.Data.DataRow {
            
            private partitionDataTable tablepartition;
            
            internal partitionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablepartition = ((partitionDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class identifierRow : global::System.Data.DataRow {
            
            private identifierDataTable tableidentifier;
            
            internal identifierRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableidentifier = ((identifierDataTable)(this.Table));
            }
            
            public string volume_id {
                set {
                    this[this.tableidentifier.volume_idColumn] = value;
                }
            }
            
            public string volume_set_id {
                set {
                    this[this.tableidentifier.volume_set_idColumn] = value;
                }
            }
            
            public string application_id {
                set {
                    this[this.tableidentifier.application_idColumn] = value;
                }
            }
            
            public string implementation_id {
                set {
                    this[this.tableidentifier.implementation_idColumn] = value;
                }
            }
            
            public string implementation_use {
                set {
                    this[this.tableidentifier.implementation_useColumn] = value;
                }
            }
            
            public string logical_volume_id {
                set {
                    this[this.tableidentifier.logical_volume_idColumn] = value;
                }
            }
            
            public string file_set_id {
                set {
                    this[this.tableidentifier.file_set_idColumn] = value;
                }
            }
            
            public System.DateTime Recording_date_time {
                set {
                    this[this.tableidentifier.Recording_date_timeColumn] = value;
                }
            }
            
            public void SetRecording_date_timeNull() {
                this[this.tableidentifier.Recording_date_timeColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class logical_dir_structRow : global::System.Data.DataRow {
            
            private logical_dir_structDataTable tablelogical_dir_struct;
            
            internal logical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablelogical_dir_struct = ((logical_dir_structDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class directoryRow : global::System.Data.DataRow {
            
            private directoryDataTable tabledirectory;
            
            internal directoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledirectory = ((directoryDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class file_entryRow : global::System.Data.DataRow {
            
            private file_entryDataTable tablefile_entry;
            
            internal file_entryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile_entry = ((file_entryDataTable)(this.Table));
            }
            
            public System.DateTime Creation_date_time {
                set {
                    this[this.tablefile_entry.Creation_date_timeColumn] = value;
                }
            }
            
            public System.DateTime Modification_date_time {
                set {
                    this[this.tablefile_entry.Modification_date_timeColumn] = value;
                }
            }
            
            public System.DateTime Access_date_time {
                set {
                    this[this.tablefile_entry.Access_date_timeColumn] = value;
                }
            }
            
            public uint File_attributes {
                set {
                    this[this.tablefile_entry.File_attributesColumn] = value;
                }
            }
            
            public uint File_attributes_mask {
                set {
                    this[this.tablefile_entry.File_attributes_maskColumn] = value;
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class physical_dir_structRow : global::System.Data.DataRow {
            
            private physical_dir_structDataTable tablephysical_dir_struct;
            
            internal physical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablephysical_dir_struct = ((physical_dir_structDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class fileRow : global::System.Data.DataRow {
            
            private fileDataTable tablefile;
            
            internal fileRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile = ((fileDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class file_extentRow : global::System.Data.DataRow {
            
            private file_extentDataTable tablefile_extent;
            
            internal file_extentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile_extent = ((file_extentDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadataRow : global::System.Data.DataRow {
            
            private metadataDataTable tablemetadata;
            
            internal metadataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata = ((metadataDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_extentRow : global::System.Data.DataRow {
            
            private metadata_extentDataTable tablemetadata_extent;
            
            internal metadata_extentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_extent = ((metadata_extentDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_mirrorRow : global::System.Data.DataRow {
            
            private metadata_mirrorDataTable tablemetadata_mirror;
            
            internal metadata_mirrorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_mirror = ((metadata_mirrorDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class metadata_mirror_extentRow : global::System.Data.DataRow {
            
            private metadata_mirror_extentDataTable tablemetadata_mirror_extent;
            
            internal metadata_mirror_extentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_mirror_extent = ((metadata_mirror_extentDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class outputRow : global::System.Data.DataRow {
            
            private outputDataTable tableoutput;
            
            internal outputRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableoutput = ((outputDataTable)(this.Table));
            }
            
            public string Filename_Image {
                set {
                    this[this.tableoutput.Filename_ImageColumn] = value;
                }
            }
            
            public string Filename_Image_digest {
                set {
                    this[this.tableoutput.Filename_Image_digestColumn] = value;
                }
            }
            
            public string Filename_Image0 {
                set {
                    this[this.tableoutput.Filename_Image0Column] = value;
                }
            }
            
            public string Filename_Image0_digest {
                set {
                    this[this.tableoutput.Filename_Image0_digestColumn] = value;
                }
            }
            
            public string Filename_Image1 {
                set {
                    this[this.tableoutput.Filename_Image1Column] = value;
                }
            }
            
            public string Filename_Image1_digest {
                set {
                    this[this.tableoutput.Filename_Image1_digestColumn] = value;
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class alloc_logRow : global::System.Data.DataRow {
            
            private alloc_logDataTable tablealloc_log;
            
            internal alloc_logRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablealloc_log = ((alloc_logDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class Common_dataRow : global::System.Data.DataRow {
            
            private Common_dataDataTable tableCommon_data;
            
            internal Common_dataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCommon_data = ((Common_dataDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class UID_mapping_dataRow : global::System.Data.DataRow {
            
            private UID_mapping_dataDataTable tableUID_mapping_data;
            
            internal UID_mapping_dataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUID_mapping_data = ((UID_mapping_dataDataTable)(this.Table));
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class UID_mapping_data_extentRow : global::System.Data.DataRow {
            
            private UID_mapping_data_extentDataTable tableUID_mapping_data_extent;
            
            internal UID_mapping_data_extentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUID_mapping_data_extent = ((UID_mapping_data_extentDataTable)(this.Table));
            }
        }
    }
}
