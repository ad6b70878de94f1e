namespace FileAllocator {
    using System;
    
    
    public partial class NewDataSet : global::System.Data.DataSet {
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class BDCMF_CP_InfoRowChangeEvent : global::System.EventArgs {
            
            private BDCMF_CP_InfoRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            public BDCMF_CP_InfoRowChangeEvent(BDCMF_CP_InfoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public BDCMF_CP_InfoRow Row {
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
        ///Represents the method that will handle the <see cref="BDCMF_CP_InfoRowChangeEvent"/> event .
        ///</summary>
        public delegate void BDCMF_CP_InfoRowChangeEventHandler(object sender, BDCMF_CP_InfoRowChangeEvent e);

        /// <summary>
        ///Represents the method that will handle the <see cref="ApplicationInfoRowChangeEvent"/> event .
        ///</summary>
        public delegate void ApplicationInfoRowChangeEventHandler(object sender, ApplicationInfoRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="BDCMF_FilenameRowChangeEvent"/> event .
        ///</summary>
        public delegate void BDCMF_FilenameRowChangeEventHandler(object sender, BDCMF_FilenameRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="CPS_FileRowChangeEvent"/> event .
        ///</summary>
        public delegate void CPS_FileRowChangeEventHandler(object sender, CPS_FileRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="CP_InfoRowChangeEvent"/> event .
        ///</summary>
        public delegate void CP_InfoRowChangeEventHandler(object sender, CP_InfoRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Current_File_IDRowChangeEvent"/> event .
        ///</summary>
        public delegate void Current_File_IDRowChangeEventHandler(object sender, Current_File_IDRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="FSDescriptorRowChangeEvent"/> event .
        ///</summary>
        public delegate void FSDescriptorRowChangeEventHandler(object sender, FSDescriptorRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="FS_OutputFilenameRowChangeEvent"/> event .
        ///</summary>
        public delegate void FS_OutputFilenameRowChangeEventHandler(object sender, FS_OutputFilenameRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="File_attributesRowChangeEvent"/> event .
        ///</summary>
        public delegate void File_attributesRowChangeEventHandler(object sender, File_attributesRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="File_entryRowChangeEvent"/> event .
        ///</summary>
        public delegate void File_entryRowChangeEventHandler(object sender, File_entryRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="ForBDCMFCreatorRowChangeEvent"/> event .
        ///</summary>
        public delegate void ForBDCMFCreatorRowChangeEventHandler(object sender, ForBDCMFCreatorRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Interleaved_File_IDRowChangeEvent"/> event .
        ///</summary>
        public delegate void Interleaved_File_IDRowChangeEventHandler(object sender, Interleaved_File_IDRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Interleaved_unitRowChangeEvent"/> event .
        ///</summary>
        public delegate void Interleaved_unitRowChangeEventHandler(object sender, Interleaved_unitRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Layer_InfoRowChangeEvent"/> event .
        ///</summary>
        public delegate void Layer_InfoRowChangeEventHandler(object sender, Layer_InfoRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Layer_breakRowChangeEvent"/> event .
        ///</summary>
        public delegate void Layer_breakRowChangeEventHandler(object sender, Layer_breakRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Logical_dir_structRowChangeEvent"/> event .
        ///</summary>
        public delegate void Logical_dir_structRowChangeEventHandler(object sender, Logical_dir_structRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="M2TSFileRowChangeEvent"/> event .
        ///</summary>
        public delegate void M2TSFileRowChangeEventHandler(object sender, M2TSFileRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Metadata_mirrorRowChangeEvent"/> event .
        ///</summary>
        public delegate void Metadata_mirrorRowChangeEventHandler(object sender, Metadata_mirrorRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Physical_dir_structRowChangeEvent"/> event .
        ///</summary>
        public delegate void Physical_dir_structRowChangeEventHandler(object sender, Physical_dir_structRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="PreviousRowChangeEvent"/> event .
        ///</summary>
        public delegate void PreviousRowChangeEventHandler(object sender, PreviousRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Seamless_connection_unitRowChangeEvent"/> event .
        ///</summary>
        public delegate void Seamless_connection_unitRowChangeEventHandler(object sender, Seamless_connection_unitRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Sequence_File_IDRowChangeEvent"/> event .
        ///</summary>
        public delegate void Sequence_File_IDRowChangeEventHandler(object sender, Sequence_File_IDRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="Sequence_unitRowChangeEvent"/> event .
        ///</summary>
        public delegate void Sequence_unitRowChangeEventHandler(object sender, Sequence_unitRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="SonyCMF_CP_InfoRowChangeEvent"/> event .
        ///</summary>
        public delegate void SonyCMF_CP_InfoRowChangeEventHandler(object sender, SonyCMF_CP_InfoRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="SonyCMF_FilenameRowChangeEvent"/> event .
        ///</summary>
        public delegate void SonyCMF_FilenameRowChangeEventHandler(object sender, SonyCMF_FilenameRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="VolumeRowChangeEvent"/> event .
        ///</summary>
        public delegate void VolumeRowChangeEventHandler(object sender, VolumeRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="directoryRowChangeEvent"/> event .
        ///</summary>
        public delegate void directoryRowChangeEventHandler(object sender, directoryRowChangeEvent e);
    }
}
