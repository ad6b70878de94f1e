/*
 * Builds the binary sound.bdmv file from a project's sound assets, or computes its size without
 * writing it. CreateFile and GetFileSize run the same checks. There must be at least one
 * non-virtual asset, each non-virtual asset must hold mono or stereo 16-bit 48000 Hz data, there
 * may be at most 128 entries, and the total may not exceed 2 MB. Both sort the assets by SoundID
 * with SoundIDSortClass and make one entry per ID from 0 to the highest, so gaps become empty
 * stereo entries. CreateFile then writes a header, an entry table of offsets and sizes, and the
 * sound data, byte-swapped by ConvertSoundDataToBigEndian.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Resource;


namespace QuareTor.Library.BD
{
    public class SoundBdmv
    {
        /// <summary>
        /// Appended to the output folder to form the target path.
        /// </summary>
        private const string SOUND_BDMV_FILENAME = "sound.bdmv";
        /// <summary>
        /// 2 * 1024 * 1024 = 2,097,152 bytes; the limit is inclusive, since only a larger size is
        /// rejected.
        /// </summary>
        private const long MAX_FILESIZE = 2 * 1024 * 1024; // 2MB
        /// <summary>
        /// The entry count is written as a single byte and equals the highest SoundID plus one, so
        /// an asset with SoundID 128 already fails.
        /// </summary>
        private const int MAX_NUM_OF_SOUND_ENTRIES = 128;

        /// <summary>
        /// Each non-virtual asset must match these values exactly; virtual assets are not checked.
        /// </summary>
        private const ushort SOUNDBDMV_BITS_PER_SAMPLE = 16;
        private const ulong SOUNDBDMV_SAMPLING_RATE = 48000;

        /// <summary>
        /// Generates a sound.bdmv file
        /// </summary>
        /// <param name="projectMgr">Instance of the project that is to be generated into a BD workspace</param>
        /// <param name="outputFolder">Path of destination workspace</param>
        public static QuareTor.Common.Error.AuthAppResult CreateFile(ProjectMng projectMgr, string outputFolder)
        {
            // Starts as Error, so each early return that sets no code reports Error.
            AuthAppResult result =
            	new AuthAppResult(AuthAppResultCode.Error);

            byte zero = 0;
            int intZero = 0;
            long totalSoundDataSize = 0;

            if (projectMgr == null) return result;
            // An empty folder is rejected here, which also keeps the trailing-backslash check
            // below from indexing an empty string.
            if (outputFolder == null || outputFolder.Length == 0) return result;

            #region pre-flight error checking
            ArrayList soundList = projectMgr.GetSoundAll();
            int numOfSoundObjects = soundList.Count;

            if (numOfSoundObjects == 0)
            {
                result.Code = AuthAppResultCode.NumOfSoundWaveZeroError;
                return result;
            }

            bool invalidWaveParam = false;
            int numOfVirtualSoundAsset = 0;
            // Virtual assets are only counted: they skip the format checks and add nothing to the
            // data size. The first invalid asset stops the loop.
            foreach (SoundWave asset in soundList)
            {
                if (asset.IsVirtual)
                {
                    numOfVirtualSoundAsset++;
                    continue;
                }
                if (asset.Channel != 1 && asset.Channel != 2)
                {
                    invalidWaveParam = true;
                    break;
                }
                // Stereo sound always have even number of datas
                if (asset.Channel == 2 && asset.DataSize % 2 != 0)
                {
                    invalidWaveParam = true;
                    break;
                }
                if (asset.BitsPerSample != SOUNDBDMV_BITS_PER_SAMPLE)
                {
                    invalidWaveParam = true;
                    break;
                }
                if (asset.SamplingRate != SOUNDBDMV_SAMPLING_RATE)
                {
                    invalidWaveParam = true;
                    break;
                }
                totalSoundDataSize += asset.DataSize;
                // Pads each asset by DataSize % 4 bytes, the same amount the entry table and the
                // data loop add, so a DataSize of 10 counts as 12.
                if (asset.DataSize % 4 != 0) totalSoundDataSize += asset.DataSize % 4;
            }
            if (invalidWaveParam)
            {
                result.Code = AuthAppResultCode.InvalidParamOfSoundData;
                return result;
            }

            // check if all sound assets are virtual assets
            if (numOfSoundObjects - numOfVirtualSoundAsset == 0)
            {
                result.Code = AuthAppResultCode.NumOfSoundWaveZeroError;
                return result;
            }

            // Both write loops walk IDs upward and expect the next matching asset at the current
            // index, so this sort must come first.
            soundList.Sort(new SoundIDSortClass());
            // After sorting, the last element holds the highest SoundID, so the entry count is
            // that ID plus one: IDs 0, 2 and 5 give 6 entries, three of them empty.
            numOfSoundObjects = (int)((SoundAsset)(SoundWave)soundList[soundList.Count - 1]).SoundID + 1;
            if (numOfSoundObjects > MAX_NUM_OF_SOUND_ENTRIES)
            {
                result.Code = AuthAppResultCode.MaxNumOfSoundWaveError;
                return result;
            }
            // A fixed 46 bytes plus 10 per entry, so 6 entries give 46 + 60 = 106. The 10 matches
            // the four writes per entry below (1 + 1 + 4 + 4). The 46 matches the bytes written
            // before the first entry when BDROMVersion is four ASCII characters (4 + 4 + 4 + 28 +
            // 4 + 1 + 1).
            long totalSize = 6 + 36 + 4 + numOfSoundObjects * 10;
            // The padded sound data counts toward the limit, but the header size field written
            // later holds only totalSize.
            if (totalSize + totalSoundDataSize > MAX_FILESIZE)
            {
                result.Code = AuthAppResultCode.MaxSizeOfSoundBdmvError;
                return result;
            }
            #endregion

            string targetPath = outputFolder;
            // Adds a backslash separator if the folder does not already end in one; the file name
            // follows.
            if (!targetPath[targetPath.Length - 1].Equals('\\'))
            {
                targetPath += "\\";
            }
            targetPath += SOUND_BDMV_FILENAME;

            FileStream fs = null;
            BinaryWriter bw = null;
            try
            {
                uint uintValue;
                byte byteValue;
                int tmpInteger;

                // These four ASCII bytes are the first bytes written to the file.
                byte[] tmpData = new byte[] { (byte)'B', (byte)'C', (byte)'L', (byte)'K' };
                byte[] tmpVersionData = new byte[4];

                // Read after validation but before the file is opened, so missing project info
                // returns Error without creating a file.
                ProjectInfoAsset projectInfo = (ProjectInfoAsset)projectMgr.GetProjectInfo();

                if (projectInfo == null)
                {
                    return result;
                }
                // The array from GetBytes replaces the four-byte buffer, so the header gets as
                // many version bytes as the string has characters.
                tmpVersionData = Encoding.ASCII.GetBytes(projectInfo.BDROMVersion);

                // FileMode.Create replaces any existing sound.bdmv.
                fs = new FileStream(targetPath, FileMode.Create);
                bw = new BinaryWriter(fs, Encoding.ASCII);
                // write header part
                bw.Write(tmpData);
                bw.Write(tmpVersionData);
                // The size field covers the header and entry table only, without sound data: 106
                // for the six-entry example.
                uintValue = ConvertTypes.SwapUInt32((uint)totalSize);
                bw.Write(uintValue);

                // reserved 28 bytes
                for (tmpInteger = 0; tmpInteger < 7; tmpInteger++)
                {
                    // BinaryWriter writes each int as four bytes, so seven writes give the 28
                    // reserved bytes.
                    bw.Write(intZero);
                }

                // write SoundData block header part
                uintValue = (uint)((numOfSoundObjects * 10) + 2);
                // The block length counts the zero byte and the count byte plus 10 per entry, so 6
                // entries give 62.
                uintValue = ConvertTypes.SwapUInt32(uintValue);
                bw.Write(uintValue);
                bw.Write(zero);
                // Fits in a byte because the count was capped at 128 above.
                byteValue = (byte)numOfSoundObjects;
                // Offset of each asset's data from the start of the data part; it grows by each
                // padded size.
                uint dataOffset = 0;
                bw.Write(byteValue);

                int index = 0;
                // Walks every ID from 0 to the highest. index advances only when the asset at
                // index has the current ID, so with sorted, distinct IDs it reaches the last asset
                // on the final pass.
                for (int currentSoundId = 0; currentSoundId < numOfSoundObjects; currentSoundId++)
                {
                    SoundWave asset = (SoundWave)soundList[index];
                    int chanConf;
                    uint size;
                    if (((SoundAsset)asset).SoundID == currentSoundId)
                    {
                        // Virtual assets get a stereo entry of size 0 and write no data.
                        if (asset.IsVirtual)
                        {
                            chanConf = 3;
                            size = 0;
                        }
                        else
                        {
                            // Mono gives 1 and stereo gives 3, which go into the high nibble of
                            // the first entry byte.
                            chanConf = (asset.Channel == 1) ? 1 : 3;
                            size = asset.DataSize;
                        }
                        index++;
                    }
                    else
                    {
                        // if no sound found, allocate space for stereo mute
                        chanConf = 3;
                        size = 0;
                    }
                    int samplingFreq = 1; // fixed value is 48KHz
                    int bitRate = 1; // fixed value is 16bits
                    // For stereo (3 << 4) + 1 = 0x31, for mono 0x11; the next byte is 1 << 6 =
                    // 0x40.
                    byteValue = (byte)((chanConf << 4) + (samplingFreq & 0x0F));
                    bw.Write(byteValue);
                    byteValue = (byte)(bitRate << 6);
                    bw.Write(byteValue);
                    uintValue = ConvertTypes.SwapUInt32(dataOffset);
                    bw.Write(uintValue);
                    // Uses the same padding as the pre-flight total: a size of 10 is written as 12
                    // and moves dataOffset by 12, so the next entry's offset is 12.
                    if (size % 4 != 0) size += (size % 4);
                    uintValue = ConvertTypes.SwapUInt32(size);
                    bw.Write(uintValue);
                    dataOffset += size;
                }

                // write sound data part
                index = 0;
                // A second pass in the same ID order, so the data lands at the offsets written in
                // the table. Gaps and virtual assets write nothing, matching their size of 0.
                for (int currentSoundId = 0; currentSoundId < numOfSoundObjects; currentSoundId++)
                {
                    SoundWave asset = (SoundWave)soundList[index];
                    byte[] data = null;
                    if (((SoundAsset)asset).SoundID == currentSoundId)
                    {
                        if (!asset.IsVirtual)
                        {
                            // A null result returns Error at once; finally still closes the
                            // writer, and the partly written file stays on disk.
                            asset.ReadWaveData(out data);
                            if (data == null)
                            {
                                result.Code = AuthAppResultCode.Error;
                                return result;
                            }

                            // Swaps the bytes in place before they are written.
                            ConvertSoundDataToBigEndian(ref data);
                            bw.Write(data);

                            if (data.Length % 4 != 0)
                            {
                                // The pad length is DataSize % 4, the same amount added to this
                                // entry's size in the table.
                                byte tmp = (byte)(asset.DataSize % 4);
                                byte[] tmpdata = new byte[tmp];
                                bw.Write(tmpdata);
                            }
                        }
                        index++;
                    }
                }

                // Adds one zero byte when the total data length is odd.
                if (dataOffset % 2 != 0) bw.Write(zero);

                // Reached only after every write has completed.
                result.Code = AuthAppResultCode.Success;
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException, DirectoryNotFoundException and PathTooLongException
                // derive from IOException, so they must be caught before it. Each sets its own
                // code, while a plain IOException leaves the result as Error.
                result.Code = AuthAppResultCode.FileNotFound;
#pragma warning disable 168
                string msg =
                    String.Format(
                    MessageResourceAccessor.GetMessage(
                    "FileNotFoundExeption_SoundBdmv"),
                    e.Message);
#pragma warning restore 168
            }
            catch (DirectoryNotFoundException e)
            {
                result.Code = AuthAppResultCode.DirectoryNotFound;
#pragma warning disable 168
                string msg =
                    String.Format(
                    MessageResourceAccessor.GetMessage(
                    "DirectoryNotFoundExeption_SoundBdmv"),
                    e.Message);
#pragma warning restore 168
            }
            catch (PathTooLongException e)
            {
                // A path that is too long reports the DirectoryNotFound code.
                result.Code = AuthAppResultCode.DirectoryNotFound;
#pragma warning disable 168
                string msg =
                    String.Format(
                    MessageResourceAccessor.GetMessage(
                    "DirectoryNotFoundExeption_SoundBdmv"),
                    e.Message);
#pragma warning restore 168
            }
            catch (IOException e)
            {
#pragma warning disable 168
                string msg =
                    String.Format(
                    MessageResourceAccessor.GetMessage(
                    "IOException_SoundBdmv"),
                    e.Message);
#pragma warning restore 168
            }
            finally
            {
                // Runs on every exit from the try, including the early returns inside it;
                // exceptions not caught above still propagate after this.
                if (bw != null) bw.Close();
                if (fs != null) fs.Close();
            }

            return result;
        }

        /// <summary>
        /// Gets sound.bdmv file size
        /// </summary>
        /// <param name="projectMgr">Instance of the project</param>
        public static QuareTor.Common.Error.AuthAppResult GetFileSize(ProjectMng projectMgr, out long fileSize)
        {
            // The checks mirror CreateFile step by step, so a rule changed in one method needs the
            // same change in the other.
            AuthAppResult result =
            	new AuthAppResult(AuthAppResultCode.Error);

            long totalSoundDataSize = 0;
            // Stays zero on every early return before the size is computed.
            fileSize = 0;
            if (projectMgr == null)
                return result;

            #region pre-flight error checking
            ArrayList soundList = projectMgr.GetSoundAll();
            int numOfSoundAssets = soundList.Count;

            if (numOfSoundAssets == 0)
            {
                result.Code = AuthAppResultCode.NumOfSoundWaveZeroError;
                return result;
            }

            bool invalidWaveParam = false;
            int numOfVirtualSoundAsset = 0;
            foreach (SoundWave asset in soundList)
            {
                if (asset.IsVirtual)
                {
                    numOfVirtualSoundAsset++;
                    continue;
                }
                if (asset.Channel != 1 && asset.Channel != 2)
                {
                    invalidWaveParam = true;
                    break;
                }
                // Stereo sound always have even number of datas
                if (asset.Channel == 2 && asset.DataSize % 2 != 0)
                {
                    invalidWaveParam = true;
                    break;
                }
                if (asset.BitsPerSample != SOUNDBDMV_BITS_PER_SAMPLE)
                {
                    invalidWaveParam = true;
                    break;
                }
                if (asset.SamplingRate != SOUNDBDMV_SAMPLING_RATE)
                {
                    invalidWaveParam = true;
                    break;
                }
                // As in CreateFile, this total has the per-asset padding of DataSize % 4 added,
                // so the size reported matches the size of the written file.
                totalSoundDataSize += asset.DataSize;
                if (asset.DataSize % 4 != 0) totalSoundDataSize += asset.DataSize % 4;
            }
            if (invalidWaveParam)
            {
                result.Code = AuthAppResultCode.InvalidParamOfSoundData;
                return result;
            }

            // check if all sound assets are virtual assets
            if (numOfSoundAssets - numOfVirtualSoundAsset == 0)
            {
                result.Code = AuthAppResultCode.NumOfSoundWaveZeroError;
                return result;
            }

            soundList.Sort(new SoundIDSortClass());
            // The entry count is the highest SoundID plus one, as in CreateFile.
            numOfSoundAssets = (int)((SoundAsset)(SoundWave)soundList[soundList.Count - 1]).SoundID + 1;
            if (numOfSoundAssets > MAX_NUM_OF_SOUND_ENTRIES)
            {
                result.Code = AuthAppResultCode.MaxNumOfSoundWaveError;
                return result;
            }
            long totalSize = 6 + 36 + 4 + numOfSoundAssets * 10;
            // Set before the limit check, so a caller still gets the computed size along with
            // MaxSizeOfSoundBdmvError. Six entries with 1000 bytes of padded data give 106 + 1000
            // = 1106.
            fileSize = totalSize + totalSoundDataSize;
            if (fileSize > MAX_FILESIZE)
            {
                result.Code = AuthAppResultCode.MaxSizeOfSoundBdmvError;
            }
            else
            {
                result.Code = AuthAppResultCode.Success;
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Converts Sound data Big-Endian
        /// </summary>
        /// <param name="buf">Bytes to be converted</param>
        private static void ConvertSoundDataToBigEndian(ref byte[] buf)
        {
            byte tmp;
            int index = 0;
            // Swaps each pair of bytes in place, so 0x34 0x12 becomes 0x12 0x34. count is Length /
            // 2, so a trailing odd byte is left as it is and an empty array is unchanged.
            int count = buf.Length / 2;

            for (int ii = 0; ii < count; ii++)
            {
                tmp = buf[index];
                buf[index] = buf[index + 1];
                buf[index + 1] = tmp;

                index += 2; // next word
            }
            return;
        }

        /// <summary>SoundIDSortClass</summary>
        private class SoundIDSortClass : IComparer
        {
            /// <summary>
            /// Orders by SoundID ascending, and equal IDs compare as 0; ArrayList.Sort does not
            /// keep the original order of equal elements. Each element must be a SoundWave, or the
            /// cast throws.
            /// </summary>
            int IComparer.Compare(Object x, Object y)
            {
                uint a = ((SoundAsset)(SoundWave)x).SoundID;
                uint b = ((SoundAsset)(SoundWave)y).SoundID;

                if (a < b)
                {
                    return -1;
                }
                else if (a > b)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
