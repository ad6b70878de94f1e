namespace FileAllocator
{
    public partial class CStaff
    {
        /// <summary>
        /// The BDCProtect.cmf path of the FSDescriptor's output file names, or "" when none is given.
        /// </summary>
        public static string GetBDCmfPath(NewDataSet root)
        {
            NewDataSet.BDCMF_FilenameRow row = GetBDCMF_FilenameRow(root);
            if (row == null || row.IsBDCMFNull())
            {
                return "";
            }
            return row.BDCMF;
        }

        /// <summary>
        /// The FileAddressInfo.tbl path of the FSDescriptor's output file names, or "" when none is given.
        /// </summary>
        public static string GetBDCmfFaiPath(NewDataSet root)
        {
            NewDataSet.BDCMF_FilenameRow row = GetBDCMF_FilenameRow(root);
            if (row == null || row.IsFAINull())
            {
                return "";
            }
            return row.FAI;
        }

        /// <summary>
        /// The Unit Control file path: layer -1 for a single-layer disc, 0 and 1 for the files of
        /// the two layers; "" when none is given.
        /// </summary>
        public static string GetUCDPath(NewDataSet root, int layer)
        {
            if (root.FS_OutputFilename.Count == 0)
            {
                return "";
            }
            NewDataSet.FS_OutputFilenameRow row = root.FS_OutputFilename[0];
            if (layer < 0)
            {
                return row.IsUCDNull() ? "" : row.UCD;
            }
            else if (layer == 0)
            {
                return row.IsUCD_0Null() ? "" : row.UCD_0;
            }
            else
            {
                return row.IsUCD_1Null() ? "" : row.UCD_1;
            }
        }

        private static NewDataSet.BDCMF_FilenameRow GetBDCMF_FilenameRow(NewDataSet root)
        {
            if (root.FS_OutputFilename.Count == 0)
            {
                return null;
            }
            NewDataSet.BDCMF_FilenameRow[] rows = root.FS_OutputFilename[0].GetBDCMF_FilenameRows();
            if (rows.Length == 0)
            {
                return null;
            }
            return rows[0];
        }
    }
}
