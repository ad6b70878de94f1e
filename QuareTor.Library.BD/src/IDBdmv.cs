/*
 * Writes a BD-ROM id.bdmv file into an output folder from the project info a ProjectMng supplies.
 * After checking inputs and building the target path, it writes the fields in a fixed order
 * through a BinaryWriter: the BDID tag, version text, reserved zeros, organization ID, disc ID and
 * more reserved zeros. Any failed check or caught exception returns Error; only a complete write
 * sets Success.
 */
using System;
using System.IO;
using System.Text;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Project;

namespace QuareTor.Library.BD
{
    public class IDBdmv
    {
        private const string ID_BDMV_FILENAME = "id.bdmv";
        /// <summary>
        /// Disc ID size counts hex characters, which become 16 bytes on disk; the reserved sizes
        /// count bytes.
        /// </summary>
        private const int SIZE_OF_DISC_ID = 32;
        private const int SIZE_OF_RESERVED_FOR_FUTURE_USE1 = 32;
        private const int SIZE_OF_RESERVED_FOR_FUTURE_USE2 = 44;

        public static AuthAppResult CreateFile(ProjectMng prjMng, string outputFolder)
        {
            // Starts as Error so every early return reports failure.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            byte[] strBDMid = new byte[] { (byte)'B', (byte)'D', (byte)'I', (byte)'D' };
            byte[] strBDMVersion = new byte[4];
            byte empty = 0x00;

            if (prjMng == null)
            {
                return ret;
            }

            if (outputFolder == null || outputFolder.Length == 0)
            {
                return ret;
            }

            ProjectInfoAsset prjInfo = (ProjectInfoAsset)prjMng.GetProjectInfo();
            if (prjInfo == null)
            {
                return ret;
            }
            // No length check, so this field is four bytes only when BDROMVersion has four ASCII
            // characters.
            strBDMVersion = ASCIIEncoding.ASCII.GetBytes(prjInfo.BDROMVersion);

            // Creates the folder Path.GetDirectoryName yields: for "out\" that is "out" itself,
            // for "out" its parent. Exceptions here escape the try below.
            if (Directory.Exists(Path.GetDirectoryName(outputFolder)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outputFolder));
            }
            string targetIdBdmvFile = outputFolder;
            // Both "C:\out" and "C:\out\" give "C:\out\id.bdmv".
            if (targetIdBdmvFile[targetIdBdmvFile.Length - 1].Equals('\\') == false)
            {
                targetIdBdmvFile += "\\";
            }
            targetIdBdmvFile += IDBdmv.ID_BDMV_FILENAME;

            try
            {
                FileStream outFile = new FileStream(targetIdBdmvFile, FileMode.Create);
                if (outFile == null)
                {
                    return ret;
                }

                BinaryWriter outfilebw = new BinaryWriter(outFile, ASCIIEncoding.ASCII);

                if (outfilebw == null)
                {
                    return ret;
                }

                //1) Write "BDID" (4 bytes)
                outfilebw.Write(strBDMid);

                //2) Write BD-ROM version (4 bytes)
                outfilebw.Write(strBDMVersion);

                //3) Write empty (32 bytes)
                for (int i = 0; i < IDBdmv.SIZE_OF_RESERVED_FOR_FUTURE_USE1; i++)
                {
                    outfilebw.Write(empty);
                }

                //4) Write OrganizationID (4 bytes)
                ProjectInfoAsset info = (ProjectInfoAsset)prjMng.GetProjectInfo();
                if (info == null)
                {
                    return ret;
                }

                // A non-hex OrganizationID makes Parse throw, which the catch turns into Error.
                uint orgID = ConvertTypes.SwapUInt32(UInt32.Parse(
                    info.OrganizationID, System.Globalization.NumberStyles.HexNumber));

                outfilebw.Write(orgID);

                //5) Write DiscID (32 bytes)
                string strDiscID = null;
                // Left-pads with '0' to 32 characters: "ABC" becomes 29 zeros plus "ABC".
                if (info.DiscID.Length < IDBdmv.SIZE_OF_DISC_ID)
                {
                    for (int i = 0; i < (IDBdmv.SIZE_OF_DISC_ID - info.DiscID.Length); i++)
                    {
                        strDiscID += "0";
                    }
                    strDiscID += info.DiscID;
                }
                else
                {
                    strDiscID = info.DiscID;
                }

                // Each 8-character group is one 32-bit value, so 32 characters give four values; a
                // length not a multiple of 8 makes Substring throw, ending in Error.
                for (int i = 0; i < strDiscID.Length; i += 8)
                {
                    string part = strDiscID.Substring(i, 8);
                    UInt32 val = ConvertTypes.SwapUInt32(UInt32.Parse(
                        part, System.Globalization.NumberStyles.HexNumber));
                    outfilebw.Write(val);
                }


                //6) Write empty (44 bytes)
                for (int i = 0; i < IDBdmv.SIZE_OF_RESERVED_FOR_FUTURE_USE2; i++)
                {
                    outfilebw.Write(empty);
                }

                outfilebw.Close();
                outFile.Close();
            }
            catch (Exception)
            {
                return ret;
            }

            ret.Code = AuthAppResultCode.Success;
            return ret;
        }
    }
}
