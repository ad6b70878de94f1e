/*
 * Both directions walk one byte buffer with CBitAccess. The header holds two four-character
 * strings and six 32-bit section start addresses, and each section is then reached by seeking to
 * its address, not by following the one before it. Sections with a 32-bit length field have it
 * skipped on reading and computed on writing. The key interest table and file access info have no
 * length field and are read and written at their address itself. Descriptors, padding and
 * fixed-width strings go through shared helpers, so any layout change has to be made in both the
 * read and the write path.
 */
using System;
using System.IO;
using System.Text;
using QuareTor.Common.Error;
using QuareTor.Objects.BD;

namespace QuareTor.Library.BDJO
{
	/// <summary>
	/// Reads a BDJO file into a BDJObject and writes a BDJObject out as a BDJO file. The layout is
	/// the one the BDJObject classes describe (their SizeOf... fields, start addresses,
	/// DescriptorLength and GetFileSize), so a written file reads back into the same object.
	/// </summary>
	public class BDJOFileIO
	{
		/// <summary>
		/// Files shorter than this many bytes are rejected before any field is read.
		/// </summary>
		private const int SizeOfHeader = 48;

		public BDJOFileIO()
		{
		}

		/// <summary>
		/// Fills bdjo (a new BDJObject) from the file. A missing file gives FileNotFound, a file
		/// that can not be read or parsed gives ReadFileError.
		/// </summary>
		public AuthAppResult ReadBDJOFile(BDJObject bdjo, string filePath)
		{
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			// A null path is reported as FileNotFound, the same as a missing file.
			if (filePath == null || File.Exists(filePath) == false) {
				apprt.Code = AuthAppResultCode.FileNotFound;
				return apprt;
			}
			try {
				byte[] data = File.ReadAllBytes(filePath);
				if (data.Length < SizeOfHeader) {
					apprt.Code = AuthAppResultCode.ReadFileError;
					return apprt;
				}
				// Fields are read in order from bit 0: two strings of 4 bytes each, then six
				// 32-bit addresses.
				CBitAccess bits = new CBitAccess(data);
				bdjo.TypeIndicator = ReadString(bits, 4);
				bdjo.VersionNumber = ReadString(bits, 4);
				int terminalInfoStart = (int)bits.GetValue(32);
				int appCacheInfoStart = (int)bits.GetValue(32);
				int tableOfAccessiblePlayListsStart = (int)bits.GetValue(32);
				int applicationManagementTableStart = (int)bits.GetValue(32);
				int keyInterestTableStart = (int)bits.GetValue(32);
				int fileAccessInfoStart = (int)bits.GetValue(32);

				// TerminalInfo
				bits.SetStartBit(terminalInfoStart * 8 + 32);
				bdjo.TerminalInfo.DefaultFontFileNameString = ReadString(bits, 5);
				bdjo.TerminalInfo.InitialHAViConfigurationID = (byte)bits.GetValue(4);
				bdjo.TerminalInfo.MenuCallMask = (bits.GetValue(1) == 1);
				bdjo.TerminalInfo.TitleSearchMask = (bits.GetValue(1) == 1);

				// AppCacheInfo
				bits.SetStartBit(appCacheInfoStart * 8 + 32);
				// An entry is 12 bytes: 8-bit type, 5-byte name, 3-byte language code and 24
				// reserved bits. The 8 bits after the count are reserved.
				int numberOfEntries = (int)bits.GetValue(8);
				bits.AddStartBit(8);
				for (int i = 0; i < numberOfEntries; i++) {
					BDJEntry entry = new BDJEntry();
					entry.EntryType = (BDJEntryType)bits.GetValue(8);
					entry.RefToNameString = ReadString(bits, 5);
					entry.LanguageCode = ReadString(bits, 3);
					bits.AddStartBit(24);
					bdjo.AppCacheInfo.AddEntry(entry);
				}

				// TableOfAccessiblePlayLists
				bits.SetStartBit(tableOfAccessiblePlayListsStart * 8 + 32);
				// The count (11 bits), the two flags and 19 reserved bits fill 32 bits. Each play
				// list that follows takes 6 bytes: a 5-byte name and one reserved byte.
				int numberOfAccPlayLists = (int)bits.GetValue(11);
				bdjo.TableOfAccessiblePlayLists.AccessToAllFlag = (bits.GetValue(1) == 1);
				bdjo.TableOfAccessiblePlayLists.AutostartFirstPlayListFlag = (bits.GetValue(1) == 1);
				bits.AddStartBit(19);
				for (int i = 0; i < numberOfAccPlayLists; i++) {
					BDJAccessiblePlayList playList = new BDJAccessiblePlayList();
					playList.PlayListFileNameString = ReadString(bits, 5);
					bits.AddStartBit(8);
					bdjo.TableOfAccessiblePlayLists.AddAccessiblePlayList(playList);
				}

				// ApplicationManagementTable
				bits.SetStartBit(applicationManagementTableStart * 8 + 32);
				// Before its descriptor, each application has 8-bit control code, 4-bit type, 4
				// reserved bits, 32-bit organization ID, 16-bit application ID, 8-bit tag, 8
				// reserved bits and a 32-bit descriptor length.
				int numberOfApplications = (int)bits.GetValue(8);
				bits.AddStartBit(8);
				for (int i = 0; i < numberOfApplications; i++) {
					BDJApplication app = new BDJApplication();
					app.ApplicationControlCode = (BDJApplicationControlCode)bits.GetValue(8);
					app.ApplicationType = (BDJApplicationType)bits.GetValue(4);
					bits.AddStartBit(4);
					app.ApplicationIdentifier.OrganizationID = (uint)bits.GetValue(32);
					app.ApplicationIdentifier.ApplicationID = (ushort)bits.GetValue(16);
					app.ApplicationDescriptor.DescriptorTag = (byte)bits.GetValue(8);
					bits.AddStartBit(8);
					int descriptorLength = (int)bits.GetValue(32);
					int descriptorStart = bits.GetStartBit();
					ReadDescriptor(bits, app.ApplicationDescriptor, descriptorStart);
					// The next application follows the descriptor length read from the file.
					bits.SetStartBit(descriptorStart + descriptorLength * 8);
					bdjo.ApplicationManagementTable.AddBDJApplication(app);
				}

				// KeyInterestTable
				bits.SetStartBit(keyInterestTableStart * 8);
				bdjo.KeyInterestTable.KeyInterestTableValue = (uint)bits.GetValue(32);

				// FileAccessInfo
				bits.SetStartBit(fileAccessInfoStart * 8);
				int directoryPathsLength = (int)bits.GetValue(16);
				// The paths string is read with the 16-bit byte count just before it.
				bdjo.FileAccessInfo.DirectoryPaths = ReadString(bits, directoryPathsLength);
			}
			catch {
				apprt.Code = AuthAppResultCode.ReadFileError;
			}
			return apprt;
		}

		/// <summary>
		/// Writes bdjo to the file, laid out by the start addresses and the file size the object
		/// computes. A failure to write gives Error.
		/// </summary>
		public AuthAppResult WriteBDJOFile(BDJObject bdjo, string filePath)
		{
			AuthAppResult apprt = new AuthAppResult(AuthAppResultCode.Success);
			try {
				// The buffer is sized by the object itself. An address or length that runs past it
				// throws, which the catch turns into Error, and because File.WriteAllBytes is the
				// last step, nothing is then written.
				byte[] data = new byte[bdjo.GetFileSize()];
				CBitAccess bits = new CBitAccess(data);
				WriteString(bits, bdjo.TypeIndicator, 4);
				WriteString(bits, bdjo.VersionNumber, 4);
				bits.SetValue(bdjo.TerminalInfoStartAddress, 32);
				bits.SetValue(bdjo.AppCacheInfoStartAddress, 32);
				bits.SetValue(bdjo.TableOfAccessiblePlayListsStartAddress, 32);
				bits.SetValue(bdjo.ApplicationManagementTableStartAddress, 32);
				bits.SetValue(bdjo.KeyInterestTableStartAddress, 32);
				bits.SetValue(bdjo.FileAccessInfoStartAddress, 32);

				// TerminalInfo (the length field counts the bytes after it)
				bits.SetStartBit((int)bdjo.TerminalInfoStartAddress * 8);
				// The length counts the bytes from after this 4-byte field to the next section.
				// For example, a TerminalInfo at 40 and an AppCacheInfo at 52 gives 52 - 40 - 4 =
				// 8.
				bits.SetValue(bdjo.AppCacheInfoStartAddress - bdjo.TerminalInfoStartAddress - 4, 32);
				WriteString(bits, bdjo.TerminalInfo.DefaultFontFileNameString, 5);
				bits.SetValue(bdjo.TerminalInfo.InitialHAViConfigurationID, 4);
				bits.SetValue(bdjo.TerminalInfo.MenuCallMask ? 1UL : 0UL, 1);
				bits.SetValue(bdjo.TerminalInfo.TitleSearchMask ? 1UL : 0UL, 1);

				// AppCacheInfo
				bits.SetStartBit((int)bdjo.AppCacheInfoStartAddress * 8);
				bits.SetValue(bdjo.AppCacheInfo.Length, 32);
				bits.SetValue(bdjo.AppCacheInfo.NumberOfEntries, 8);
				bits.AddStartBit(8);
				// Only Length and NumberOfEntries come from the object; the loop writes every
				// entry in Entries, so the count has to match the list for a reader to see every
				// entry.
				foreach (BDJEntry entry in bdjo.AppCacheInfo.Entries) {
					bits.SetValue((ulong)entry.EntryType, 8);
					WriteString(bits, entry.RefToNameString, 5);
					WriteString(bits, entry.LanguageCode, 3);
					bits.AddStartBit(24);
				}

				// TableOfAccessiblePlayLists
				bits.SetStartBit((int)bdjo.TableOfAccessiblePlayListsStartAddress * 8);
				bits.SetValue(bdjo.TableOfAccessiblePlayLists.Length, 32);
				bits.SetValue(bdjo.TableOfAccessiblePlayLists.NumberOfAccPlayLists, 11);
				bits.SetValue(bdjo.TableOfAccessiblePlayLists.AccessToAllFlag ? 1UL : 0UL, 1);
				bits.SetValue(bdjo.TableOfAccessiblePlayLists.AutostartFirstPlayListFlag ? 1UL : 0UL, 1);
				bits.AddStartBit(19);
				foreach (BDJAccessiblePlayList playList in bdjo.TableOfAccessiblePlayLists.AccessiblePlayLists) {
					WriteString(bits, playList.PlayListFileNameString, 5);
					bits.AddStartBit(8);
				}

				// ApplicationManagementTable
				bits.SetStartBit((int)bdjo.ApplicationManagementTableStartAddress * 8);
				bits.SetValue(bdjo.ApplicationManagementTable.Length, 32);
				bits.SetValue(bdjo.ApplicationManagementTable.NumberOfApplications, 8);
				bits.AddStartBit(8);
				foreach (BDJApplication app in bdjo.ApplicationManagementTable.Applications) {
					bits.SetValue((ulong)app.ApplicationControlCode, 8);
					bits.SetValue((ulong)app.ApplicationType, 4);
					bits.AddStartBit(4);
					bits.SetValue(app.ApplicationIdentifier.OrganizationID, 32);
					bits.SetValue(app.ApplicationIdentifier.ApplicationID, 16);
					bits.SetValue(app.ApplicationDescriptor.DescriptorTag, 8);
					bits.AddStartBit(8);
					// The object's own DescriptorLength decides where the next application starts.
					// WriteDescriptor has to fill no more than that, or the next application
					// overwrites its tail.
					uint descriptorLength = app.ApplicationDescriptor.DescriptorLength;
					bits.SetValue(descriptorLength, 32);
					int descriptorStart = bits.GetStartBit();
					WriteDescriptor(bits, app.ApplicationDescriptor, descriptorStart);
					bits.SetStartBit(descriptorStart + (int)descriptorLength * 8);
				}

				// KeyInterestTable
				bits.SetStartBit((int)bdjo.KeyInterestTableStartAddress * 8);
				bits.SetValue(bdjo.KeyInterestTable.KeyInterestTableValue, 32);

				// FileAccessInfo
				bits.SetStartBit((int)bdjo.FileAccessInfoStartAddress * 8);
				// The 16-bit length both sets how many bytes are written and is stored for the
				// reader. A longer string is cut to that length, and a shorter one is padded with
				// zero bytes.
				bits.SetValue(bdjo.FileAccessInfo.DirectoryPathsLength, 16);
				WriteString(bits, bdjo.FileAccessInfo.DirectoryPaths, bdjo.FileAccessInfo.DirectoryPathsLength);

				File.WriteAllBytes(filePath, data);
			}
			catch {
				apprt.Code = AuthAppResultCode.Error;
			}
			return apprt;
		}

		/// <summary>
		/// Reads the application descriptor body; descriptorStart is the bit after its length
		/// field. Padding brings each variable part to a 16-bit boundary, as DescriptorLength
		/// counts it.
		/// </summary>
		private void ReadDescriptor(CBitAccess bits, BDJApplicationDescriptor descriptor, int descriptorStart)
		{
			// Both reader and writer skip 32 bits at the descriptor start. The 4-bit profile count
			// then takes 16 bits with its 12 reserved bits, and each profile takes 6 bytes: 16-bit
			// profile, three 8-bit version parts and one reserved byte.
			bits.AddStartBit(32);
			int profilesCount = (int)bits.GetValue(4);
			bits.AddStartBit(12);
			for (int i = 0; i < profilesCount; i++) {
				BDJApplicationProfileInfo profile = new BDJApplicationProfileInfo();
				profile.ApplicationProfile = (ushort)bits.GetValue(16);
				profile.VersionMajor = (byte)bits.GetValue(8);
				profile.VersionMinor = (byte)bits.GetValue(8);
				profile.VersionMicro = (byte)bits.GetValue(8);
				bits.AddStartBit(8);
				descriptor.AddApplicationProfileInfo(profile);
			}
			// Priority (8 bits), binding (2), visibility (2) and 4 reserved bits fill 16 bits, so
			// the name block starts on a 16-bit boundary.
			descriptor.ApplicationPriority = (byte)bits.GetValue(8);
			descriptor.ApplicationBinding = (BDJApplicationBinding)bits.GetValue(2);
			descriptor.Visibility = (byte)bits.GetValue(2);
			bits.AddStartBit(4);
			int numberOfApplicationNameBytes = (int)bits.GetValue(16);
			// Names are read until the byte count is used up, not by an entry count. Each name is
			// 3 language bytes, 1 length byte and the name itself.
			int namesEnd = bits.GetStartBit() + numberOfApplicationNameBytes * 8;
			while (bits.GetStartBit() < namesEnd) {
				BDJApplicationNameInfo nameInfo = new BDJApplicationNameInfo();
				nameInfo.ApplicationLanguageCode = ReadString(bits, 3);
				int nameLength = (int)bits.GetValue(8);
				nameInfo.ApplicationName = ReadString(bits, nameLength);
				descriptor.AddApplicationNameInfo(nameInfo);
			}
			// Every field up to this point is a whole number of bytes, so Align16 adds at most one
			// pad byte. For example, a length byte plus a 4-character icon locator is 5 bytes,
			// which is odd, so one byte of padding follows.
			Align16(bits, descriptorStart);
			int iconLocatorLength = (int)bits.GetValue(8);
			descriptor.ApplicationIconLocator = ReadString(bits, iconLocatorLength);
			Align16(bits, descriptorStart);
			descriptor.ApplicationIconFlags = (ushort)bits.GetValue(16);
			int baseDirectoryLength = (int)bits.GetValue(8);
			descriptor.BaseDirectory = ReadString(bits, baseDirectoryLength);
			Align16(bits, descriptorStart);
			int classpathExtensionLength = (int)bits.GetValue(8);
			descriptor.ClasspathExtension = ReadString(bits, classpathExtensionLength);
			Align16(bits, descriptorStart);
			int initialClassNameLength = (int)bits.GetValue(8);
			descriptor.InitialClassName = ReadString(bits, initialClassNameLength);
			Align16(bits, descriptorStart);
			// Parameters have an 8-bit count but no padding: each is a length byte followed by
			// that many bytes.
			int numberOfParameters = (int)bits.GetValue(8);
			for (int i = 0; i < numberOfParameters; i++) {
				BDJParameterInfo parameter = new BDJParameterInfo();
				int parameterLength = (int)bits.GetValue(8);
				parameter.Parameter = ReadString(bits, parameterLength);
				descriptor.AddBDJParameterInfo(parameter);
			}
		}

		/// <summary>
		/// Writes the application descriptor body in the layout ReadDescriptor reads.
		/// </summary>
		private void WriteDescriptor(CBitAccess bits, BDJApplicationDescriptor descriptor, int descriptorStart)
		{
			bits.AddStartBit(32);
			bits.SetValue(descriptor.ApplicationProfilesCount, 4);
			bits.AddStartBit(12);
			foreach (BDJApplicationProfileInfo profile in descriptor.ApplicationProfileInfos) {
				bits.SetValue(profile.ApplicationProfile, 16);
				bits.SetValue(profile.VersionMajor, 8);
				bits.SetValue(profile.VersionMinor, 8);
				bits.SetValue(profile.VersionMicro, 8);
				bits.AddStartBit(8);
			}
			bits.SetValue(descriptor.ApplicationPriority, 8);
			bits.SetValue((ulong)descriptor.ApplicationBinding, 2);
			bits.SetValue(descriptor.Visibility, 2);
			bits.AddStartBit(4);
			// The byte count is computed before the names are written because the reader uses it
			// as the end of the name block. For example, language "eng" and the name "Menu" give 3
			// + 1 + 4 = 8 bytes.
			int numberOfApplicationNameBytes = 0;
			foreach (BDJApplicationNameInfo nameInfo in descriptor.ApplicationNameInfos) {
				numberOfApplicationNameBytes += 3 + 1 + nameInfo.ApplicationNameLength;
			}
			bits.SetValue((ulong)numberOfApplicationNameBytes, 16);
			foreach (BDJApplicationNameInfo nameInfo in descriptor.ApplicationNameInfos) {
				WriteString(bits, nameInfo.ApplicationLanguageCode, 3);
				// ApplicationNameLength gives the stored length byte and the number of bytes
				// written, so the name is padded or cut to it.
				bits.SetValue(nameInfo.ApplicationNameLength, 8);
				WriteString(bits, nameInfo.ApplicationName, nameInfo.ApplicationNameLength);
			}
			// Padding is measured from descriptorStart, the same reference the reader uses, so
			// both sides insert the same pad bytes.
			Align16(bits, descriptorStart);
			bits.SetValue(descriptor.ApplicationIconLocatorLength, 8);
			WriteString(bits, descriptor.ApplicationIconLocator, descriptor.ApplicationIconLocatorLength);
			Align16(bits, descriptorStart);
			bits.SetValue(descriptor.ApplicationIconFlags, 16);
			bits.SetValue(descriptor.BaseDirectoryLength, 8);
			WriteString(bits, descriptor.BaseDirectory, descriptor.BaseDirectoryLength);
			Align16(bits, descriptorStart);
			bits.SetValue(descriptor.ClasspathExtensionLength, 8);
			WriteString(bits, descriptor.ClasspathExtension, descriptor.ClasspathExtensionLength);
			Align16(bits, descriptorStart);
			bits.SetValue(descriptor.InitialClassNameLength, 8);
			WriteString(bits, descriptor.InitialClassName, descriptor.InitialClassNameLength);
			Align16(bits, descriptorStart);
			bits.SetValue(descriptor.NumberOfOverallParameters, 8);
			foreach (BDJParameterInfo parameter in descriptor.ParameterInfos) {
				// NumberOfParameters is used here as the byte length of each parameter string, and
				// the reader takes it as that length.
				bits.SetValue(parameter.NumberOfParameters, 8);
				WriteString(bits, parameter.Parameter, parameter.NumberOfParameters);
			}
		}

		/// <summary>
		/// Moves the position on by 8 bits when it is not on a 16-bit boundary from start.
		/// </summary>
		private void Align16(CBitAccess bits, int start)
		{
			// The offset is measured from start, not from the beginning of the file, so alignment
			// depends only on the descriptor's own content.
			if (((bits.GetStartBit() - start) % 16) != 0) {
				bits.AddStartBit(8);
			}
		}

		/// <summary>
		/// Reads length one-byte characters; trailing zero bytes are dropped.
		/// </summary>
		private string ReadString(CBitAccess bits, int length)
		{
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++) {
				bytes[i] = (byte)bits.GetValue(8);
			}
			// ASCII decoding with trailing zero bytes trimmed: a padded 5-byte field "ab\0\0\0"
			// reads as "ab". A string that really ends in zero bytes does not come back unchanged.
			return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
		}

		/// <summary>
		/// Writes length one-byte characters of str; a shorter or null string is padded with zero
		/// bytes.
		/// </summary>
		private void WriteString(CBitAccess bits, string str, int length)
		{
			// Encoding.ASCII turns each non-ASCII character into '?', and characters past length
			// are dropped, so such strings do not read back the same.
			byte[] bytes = (str == null) ? new byte[0] : Encoding.ASCII.GetBytes(str);
			for (int i = 0; i < length; i++) {
				bits.SetValue((i < bytes.Length) ? bytes[i] : (ulong)0, 8);
			}
		}
	}
}
