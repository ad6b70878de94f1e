namespace FileAllocator {
    using System;
    
    
    public partial class NewDataSet : System.Data.DataSet {
        public partial class SonyCMF_FilenameDataTable : global::System.Data.DataTable, System.Collections.IEnumerable {

            public event NewDataSet.SonyCMF_FilenameRowChangeEventHandler SonyCMF_FilenameRowChanged {
                add {
                    this.sk = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Combine(this.sk, value)));
                }
                remove {
                    this.sk = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Remove(this.sk, value)));
                }
            }
            
            public event NewDataSet.SonyCMF_FilenameRowChangeEventHandler SonyCMF_FilenameRowChanging {
                add {
                    this.sl = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Combine(this.sl, value)));
                }
                remove {
                    this.sl = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Remove(this.sl, value)));
                }
            }
            
            public event NewDataSet.SonyCMF_FilenameRowChangeEventHandler SonyCMF_FilenameRowDeleted {
                add {
                    this.sm = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Combine(this.sm, value)));
                }
                remove {
                    this.sm = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Remove(this.sm, value)));
                }
            }
            
            public event NewDataSet.SonyCMF_FilenameRowChangeEventHandler SonyCMF_FilenameRowDeleting {
                add {
                    this.sn = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Combine(this.sn, value)));
                }
                remove {
                    this.sn = ((NewDataSet.SonyCMF_FilenameRowChangeEventHandler)(System.Delegate.Remove(this.sn, value)));
                }
            }

            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                FileAllocator.NewDataSet.SonyCMF_FilenameRow res = new FileAllocator.NewDataSet.SonyCMF_FilenameRow(builder);
				return res;
            }
            
            protected override System.Type GetRowType() {
                System.Type res = typeof(FileAllocator.NewDataSet.SonyCMF_FilenameRow);
				return res;
            }
            
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.sk != null)) {
                    this.sk(this, new SonyCMF_FilenameRowChangeEvent(((NewDataSet.SonyCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.sl != null)) {
                    this.sl(this, new SonyCMF_FilenameRowChangeEvent(((NewDataSet.SonyCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.sm != null)) {
                    this.sm(this, new SonyCMF_FilenameRowChangeEvent(((NewDataSet.SonyCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.sn != null)) {
                    this.sn(this, new SonyCMF_FilenameRowChangeEvent(((NewDataSet.SonyCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveSonyCMF_FilenameRow(SonyCMF_FilenameRow row) {
                this.Rows.Remove(row);
            }
            
        }
        
        [System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_FilenameDataTable : global::System.Data.DataTable, System.Collections.IEnumerable {
            
            private System.Data.DataColumn columnBDCMF;
            
            private System.Data.DataColumn columnFAI;

            private System.Data.DataColumn columnFS_OutputFilename_Id;
            
            internal BDCMF_FilenameDataTable(System.Data.DataTable table) : 
                    base(table.TableName) {
                
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (((table.Locale.ToString() == table.DataSet.Locale.ToString()) 
                            == false)) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }
            
            internal BDCMF_FilenameDataTable() : 
                    base("BDCMF_Filename") {
                this.InitClass();
            }
            
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal System.Data.DataColumn BDCMFColumn {
                get {
                    return this.columnBDCMF;
                }
            }
            
            internal System.Data.DataColumn FAIColumn {
                get {
                    return this.columnFAI;
                }
            }

            internal System.Data.DataColumn FS_OutputFilename_IdColumn {
                get {
                    return this.columnFS_OutputFilename_Id;
                }
            }
            
            public BDCMF_FilenameRow this[int index] {
                get {
                    return ((BDCMF_FilenameRow)(this.Rows[index]));
                }
            }
            
            public event BDCMF_FilenameRowChangeEventHandler BDCMF_FilenameRowChanged;
            
            public event BDCMF_FilenameRowChangeEventHandler BDCMF_FilenameRowChanging;
            
            public event BDCMF_FilenameRowChangeEventHandler BDCMF_FilenameRowDeleted;
            
            public event BDCMF_FilenameRowChangeEventHandler BDCMF_FilenameRowDeleting;
            
            public BDCMF_FilenameRow AddBDCMF_FilenameRow(string BDCMF, string FAI, FS_OutputFilenameRow parentFS_OutputFilenameRowByFS_OutputFilename_BDCMF_Filename) {
                BDCMF_FilenameRow rowBDCMF_FilenameRow = ((BDCMF_FilenameRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        BDCMF,
                        FAI,
                        parentFS_OutputFilenameRowByFS_OutputFilename_BDCMF_Filename[11]};
                rowBDCMF_FilenameRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowBDCMF_FilenameRow);
                return rowBDCMF_FilenameRow;
            }
            
            public void AddBDCMF_FilenameRow(BDCMF_FilenameRow row) {
                this.Rows.Add(row);
            }
            
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override System.Data.DataTable Clone() {
                BDCMF_FilenameDataTable cln = ((BDCMF_FilenameDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new BDCMF_FilenameDataTable();
            }
            
            internal void InitVars() {
                this.columnBDCMF = base.Columns["BDCMF"];
                this.columnFAI = base.Columns["FAI"];
                this.columnFS_OutputFilename_Id = base.Columns["FS_OutputFilename_Id"];
            }
            
            private void InitClass() {
                this.columnBDCMF = new System.Data.DataColumn("BDCMF", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnBDCMF);
                this.columnFAI = new System.Data.DataColumn("FAI", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFAI);
                this.columnFS_OutputFilename_Id = new System.Data.DataColumn("FS_OutputFilename_Id", typeof(int), null, System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnFS_OutputFilename_Id);
                this.columnBDCMF.AllowDBNull = false;
                this.columnBDCMF.MaxLength = 512;
                this.columnFAI.AllowDBNull = false;
                this.columnFAI.MaxLength = 512;
            }
            
            public BDCMF_FilenameRow NewBDCMF_FilenameRow() {
                return ((BDCMF_FilenameRow)(this.NewRow()));
            }
            
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new BDCMF_FilenameRow(builder);
            }
            
            protected override System.Type GetRowType() {
                return typeof(BDCMF_FilenameRow);
            }
            
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.BDCMF_FilenameRowChanged != null)) {
                    this.BDCMF_FilenameRowChanged(this, new BDCMF_FilenameRowChangeEvent(((BDCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.BDCMF_FilenameRowChanging != null)) {
                    this.BDCMF_FilenameRowChanging(this, new BDCMF_FilenameRowChangeEvent(((BDCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.BDCMF_FilenameRowDeleted != null)) {
                    this.BDCMF_FilenameRowDeleted(this, new BDCMF_FilenameRowChangeEvent(((BDCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.BDCMF_FilenameRowDeleting != null)) {
                    this.BDCMF_FilenameRowDeleting(this, new BDCMF_FilenameRowChangeEvent(((BDCMF_FilenameRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveBDCMF_FilenameRow(BDCMF_FilenameRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_CP_InfoDataTable : global::System.Data.DataTable, System.Collections.IEnumerable {
            
            private System.Data.DataColumn columnBus_Encryption_Enabled;
            
            private System.Data.DataColumn columnCP_Info_Id;
            
            internal BDCMF_CP_InfoDataTable(System.Data.DataTable table) : 
                    base(table.TableName) {
                
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (((table.Locale.ToString() == table.DataSet.Locale.ToString()) 
                            == false)) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
                this.DisplayExpression = table.DisplayExpression;
            }
            
            internal BDCMF_CP_InfoDataTable() : 
                    base("BDCMF_CP_Info") {
                this.InitClass();
            }
            
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal System.Data.DataColumn Bus_Encryption_EnabledColumn {
                get {
                    return this.columnBus_Encryption_Enabled;
                }
            }
            
            internal System.Data.DataColumn CP_Info_IdColumn {
                get {
                    return this.columnCP_Info_Id;
                }
            }
            
            public BDCMF_CP_InfoRow this[int index] {
                get {
                    return ((BDCMF_CP_InfoRow)(this.Rows[index]));
                }
            }
            
            public event BDCMF_CP_InfoRowChangeEventHandler BDCMF_CP_InfoRowChanged;
            
            public event BDCMF_CP_InfoRowChangeEventHandler BDCMF_CP_InfoRowChanging;
            
            public event BDCMF_CP_InfoRowChangeEventHandler BDCMF_CP_InfoRowDeleted;
            
            public event BDCMF_CP_InfoRowChangeEventHandler BDCMF_CP_InfoRowDeleting;
            
            public BDCMF_CP_InfoRow AddBDCMF_CP_InfoRow(bool Bus_Encryption_Enabled, CP_InfoRow parentCP_InfoRowByCP_Info_BDCMF_CP_Info) {
                BDCMF_CP_InfoRow rowBDCMF_CP_InfoRow = ((BDCMF_CP_InfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Bus_Encryption_Enabled,
                        parentCP_InfoRowByCP_Info_BDCMF_CP_Info[0]};
                rowBDCMF_CP_InfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowBDCMF_CP_InfoRow);
                return rowBDCMF_CP_InfoRow;
            }
            
            public void AddBDCMF_CP_InfoRow(BDCMF_CP_InfoRow row) {
                this.Rows.Add(row);
            }
            
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override System.Data.DataTable Clone() {
                BDCMF_CP_InfoDataTable cln = ((BDCMF_CP_InfoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new BDCMF_CP_InfoDataTable();
            }
            
            internal void InitVars() {
                this.columnBus_Encryption_Enabled = base.Columns["Bus_Encryption_Enabled"];
                this.columnCP_Info_Id = base.Columns["CP_Info_Id"];
            }
            
            private void InitClass() {
                this.columnBus_Encryption_Enabled = new System.Data.DataColumn("Bus_Encryption_Enabled", typeof(bool), null, System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBus_Encryption_Enabled);
                this.columnCP_Info_Id = new System.Data.DataColumn("CP_Info_Id", typeof(int), null, System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnCP_Info_Id);
                this.columnBus_Encryption_Enabled.Namespace = "";
                this.columnBus_Encryption_Enabled.DefaultValue = false;
            }
            
            public BDCMF_CP_InfoRow NewBDCMF_CP_InfoRow() {
                return ((BDCMF_CP_InfoRow)(this.NewRow()));
            }
            
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new BDCMF_CP_InfoRow(builder);
            }
            
            protected override System.Type GetRowType() {
                return typeof(BDCMF_CP_InfoRow);
            }
            
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.BDCMF_CP_InfoRowChanged != null)) {
                    this.BDCMF_CP_InfoRowChanged(this, new BDCMF_CP_InfoRowChangeEvent(((BDCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.BDCMF_CP_InfoRowChanging != null)) {
                    this.BDCMF_CP_InfoRowChanging(this, new BDCMF_CP_InfoRowChangeEvent(((BDCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.BDCMF_CP_InfoRowDeleted != null)) {
                    this.BDCMF_CP_InfoRowDeleted(this, new BDCMF_CP_InfoRowChangeEvent(((BDCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.BDCMF_CP_InfoRowDeleting != null)) {
                    this.BDCMF_CP_InfoRowDeleting(this, new BDCMF_CP_InfoRowChangeEvent(((BDCMF_CP_InfoRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveBDCMF_CP_InfoRow(BDCMF_CP_InfoRow row) {
                this.Rows.Remove(row);
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        public class Layer_InfoRow : global::System.Data.DataRow {
            
            private Layer_InfoDataTable tableLayer_Info;
            
            internal Layer_InfoRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLayer_Info = ((Layer_InfoDataTable)(this.Table));
            }
            
            public uint Layer_max_size {
                get {
                    return ((uint)(this[this.tableLayer_Info.Layer_max_sizeColumn]));
                }
                set {
                    this[this.tableLayer_Info.Layer_max_sizeColumn] = value;
                }
            }
            
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Layer_Info"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Layer_Info"]);
                }
            }
        }
        
        [System.Diagnostics.DebuggerStepThrough()]
        public class Current_File_IDRow : global::System.Data.DataRow {
            
            private Current_File_IDDataTable tableCurrent_File_ID;
            
            internal Current_File_IDRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCurrent_File_ID = ((Current_File_IDDataTable)(this.Table));
            }
            
            public uint Current_File_ID_text {
                set {
                    this[this.tableCurrent_File_ID.Current_File_ID_textColumn] = value;
                }
            }
            
            public PreviousRow PreviousRow {
                get {
                    return ((PreviousRow)(this.GetParentRow(this.Table.ParentRelations["Previous_Current_File_ID"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Previous_Current_File_ID"]);
                }
            }
        }
        
        [System.Diagnostics.DebuggerStepThrough()]
        public partial class PreviousRow : global::System.Data.DataRow {
            
            private PreviousDataTable tablePrevious;
            
            internal PreviousRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePrevious = ((PreviousDataTable)(this.Table));
            }
            
            public uint File_ID {
                set {
                    this[this.tablePrevious.File_IDColumn] = value;
                }
            }
            
            public Seamless_connection_unitRow Seamless_connection_unitRow {
                get {
                    return ((Seamless_connection_unitRow)(this.GetParentRow(this.Table.ParentRelations["Seamless_connection_unit_Previous"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Seamless_connection_unit_Previous"]);
                }
            }
        }
    }
}

#pragma warning restore 1591
