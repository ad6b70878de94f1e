/*
 * Checks the disc-library metadata in a project's layout. It gathers the files under the layout
 * directory named DL and sorts them into metadata XML files (bdmt_ plus a known language code) and
 * other files, which are treated as thumbnails. Each metadata file is then checked for existence,
 * size, schema conformance, title references and thumbnail image pairs. VerifyMetadata delegates
 * all of this to VerifyMetadataDiscLib and merges its error list. Under LogoutAndContinue a
 * failure is recorded as an ErrorStatus and checking goes on, while Interrupt returns at the first
 * failure; OutPutLog later writes the recorded errors to a log window.
 */
using System;
using System.Collections;

using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;

using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Environment;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;
using static QuareTor.Library.BD.BDSpecVerifier;

using QuareTor.Objects.Layout;
using QuareTor.Objects.BD;

using QuareTor.Xml.MetadataMaker;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Front for VerifyMetadataDiscLib: the constructor builds one disc-library checker with the
	/// same project and option, and the check, the log output and the error list all go through it.
	/// </summary>
	public class VerifyMetadata
	{
		private LogWindowType m_logWindowType = default(LogWindowType);

		private ProjectMng m_pMng = null;
		private ArrayList m_errorList = null;
		private VerifyErrorOption m_option;

		private VerifyMetadataDiscLib m_vefiryDiscLib = null;

		public VerifyMetadata(ProjectMng prjMng, VerifyErrorOption option)
		{
			this.m_pMng = prjMng;
			this.m_errorList = new ArrayList();
			this.m_option = option;

			m_vefiryDiscLib = new VerifyMetadataDiscLib(m_pMng, m_option);
		}

		public AuthAppResult VerifyMetadataAll()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			result = m_vefiryDiscLib.VerifyDiscLibAll();

			// Under Interrupt a failed result is replaced by the cancel code; a passed check, and
			// any result under other options, is returned as is.
			if (!result.IsResultSuccess && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
			{
				result.Code = AuthAppResultCode.Cancel;
				return result;
			}

			return result;
		}

		/// <summary>
		/// The window type is copied down at each call, so OutputLogWindowType must be set on this
		/// object before OutPutLog; setting it afterwards only affects the next call.
		/// </summary>
		public void OutPutLog()
		{
			m_vefiryDiscLib.OutputLogWindowType = m_logWindowType;
			m_vefiryDiscLib.OutPutLog();
		}

		public ArrayList ErrorList
		{
			get 
			{
				// Each read returns a new list of this checker's errors followed by the disc-library
				// errors, so reading it twice returns every disc-library error once each time.
				ArrayList errorList = new ArrayList(m_errorList);
				errorList.AddRange(m_vefiryDiscLib.ErrorList);
				return errorList;
			}
		}

		public LogWindowType OutputLogWindowType
		{
			get {return m_logWindowType;}
			set {this.m_logWindowType = value;}
		}
	}

	/// <summary>
	/// Does the actual work: fills four lookup tables from the layout, then checks each metadata
	/// file against them, collecting ErrorStatus entries in m_errorList. The tables are filled with
	/// Hashtable.Add and never cleared, so VerifyDiscLibAll can run once per instance; a second run
	/// would throw on repeated keys.
	/// </summary>
	public class VerifyMetadataDiscLib
	{
		private LogWindowType m_logWindowType = default(LogWindowType);

		private ProjectMng m_pMng = null;
		private ArrayList m_errorList = null;
		private VerifyErrorOption m_option;
		/// <summary>
		/// Metadata files keyed by FileID; VerifyDiscLibAll checks each value.
		/// </summary>
		private Hashtable m_metaFileTable = null;
		private Hashtable m_thumbnailFileTable = null;
		/// <summary>
		/// Non-metadata files keyed by their entry path (the parent path plus the file name), which
		/// is how thumbnail hrefs are resolved to files.
		/// </summary>
		private Hashtable m_thumbnailFileEntryPathTable = null;
		/// <summary>
		/// Entry path of the directory that holds each metadata file, keyed by FileID; that file's
		/// thumbnail hrefs are resolved relative to it.
		/// </summary>
		private Hashtable m_metaFileEntryPathTable = null;

		/// <summary>
		/// Source path of the metadata file currently being checked; VerifyDiscLib sets it and the
		/// title and thumbnail checks put it in their error messages.
		/// </summary>
		private string m_trueFilePath = null;

		public VerifyMetadataDiscLib (ProjectMng prjMng, VerifyErrorOption option)
		{
			this.m_pMng = prjMng;
			this.m_errorList = new ArrayList();
			this.m_option = option;
			this.m_metaFileTable = new Hashtable();
			this.m_thumbnailFileTable = new Hashtable();
			this.m_thumbnailFileEntryPathTable = new Hashtable();
			this.m_metaFileEntryPathTable = new Hashtable();
		}

		/// <summary>
		/// If building the tables returns a failure, no metadata file is checked and that failure
		/// is returned. With no metadata files found, the result is Success.
		/// </summary>
		public AuthAppResult VerifyDiscLibAll()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			result = CreateFileEntryTables();
			if (result.IsResultSuccess)
			{
				// Hashtable enumeration order is not defined, so metadata files are checked, and
				// their errors recorded, in no set order.
				foreach (LayoutFileEntry entry in this.m_metaFileTable.Values)
				{
					// Only Success counts as passing. A file's specific failure code is collapsed
					// to plain Error, so the detail is kept only in the error list, and the loop
					// goes on to the next file even under Interrupt.
					if(VerifyDiscLib(entry).Code != AuthAppResultCode.Success)
					{
						result.Code = AuthAppResultCode.Error;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Runs the checks for one file in order: existence, size, schema load, title references,
		/// thumbnails. Under LogoutAndContinue a failure is recorded and later steps still run; the
		/// returned code is that of the last step, so a recorded failure can be followed by a
		/// Success return. Under Interrupt a failure ends the check at once, mostly unrecorded.
		/// </summary>
		private AuthAppResult VerifyDiscLib(LayoutFileEntry entry)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			string trueFilePath = entry.SourcePath;
			m_trueFilePath = trueFilePath;

			// File Check ----------------->
			if(!File.Exists(trueFilePath))
			{
				result.Code = AuthAppResultCode.VRFY_Metadata_File_NotFound;
				if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
				{
					SetErrorCode(ObjectType.Unknown, 0, result.Code, m_trueFilePath);
					return result;
				}
				else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return result;
				}
			}
			else
			{
				// VerifyFileSize accepts up to 0x20000 bytes, that is 131072; a file of 131073
				// bytes fails.
				result = VerifyFileSize(trueFilePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.VRFY_Metadata_SizeOfMetadadtaFile_TooLarge;
					if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
					{
						SetErrorCode(ObjectType.Unknown, 0, result.Code, m_trueFilePath);
					}
					else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
				}
				else
				{
					// XML Validation
					try
					{
						DiscLib discLib = null;
						string errMsg = null;
						// Even when the file does not conform, the parsed DiscLib is kept, and the
						// title and thumbnail checks still run on it under any option but
						// Interrupt.
						result = LoadDiscLib(trueFilePath, ref discLib, ref errMsg);
						if(!result.IsResultSuccess)
						{
							if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
							{
								SetErrorCode(ObjectType.Unknown, 0, result.Code, errMsg);
							}
							else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
						}

						// Title check
						result = CheckTitleInfo(discLib);
						if(!result.IsResultSuccess && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							return result;
						}

						// Thumbnail File Validation
						result = VefifyThumbnailFile((string)this.m_metaFileEntryPathTable[entry.FileID], discLib);
						if(!result.IsResultSuccess &&
							result.Code != AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound)
						{
							if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
						}
					}
					catch (Exception)
					{
						// Exceptions from any of the three steps land here as plain Error with no
						// entry in the error list. Examples are Hashtable.Add on a duplicate BDID,
						// or Remove on an href shorter than two characters.
						result.Code = AuthAppResultCode.Error;
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Parses the file with DiscLibReader. Any element in the reader's error list marks the
		/// file as non-conforming and puts the file path in errMsg for the log; discLib is set from
		/// the reader either way.
		/// </summary>
		private AuthAppResult LoadDiscLib(string filePath, ref DiscLib discLib, ref string errMsg)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			DiscLibReader discLibReader = new DiscLibReader();
			discLibReader.Read(filePath);
			discLib = discLibReader.DiscLib;
			if(0 < discLibReader.ErrorElementList.Count)
			{
				errMsg = filePath;
				result.Code = AuthAppResultCode.VRFY_MetadataFile_DoesNotConform;
			}

			return result;
		}

		/// <summary>
		/// Starts at directory entry 8 of the virtual package and looks among its direct children
		/// for the first directory named exactly DL. Only that directory is walked, under the entry
		/// path META combined with DL; if none matches, the tables stay empty and Success is
		/// returned.
		/// </summary>
		private AuthAppResult CreateFileEntryTables()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			LayoutFileEntryListAsset fileList = m_pMng.GetLayoutFileEntryListAsset();
			VirtualPackageAsset vpAsset = m_pMng.GetVirtualPackageAsset();
			LayoutDirEntry rootEntry = vpAsset.GetDirEntry(8);
			foreach (LayoutDirEntry dirEntry in rootEntry.DirList)
			{
				LayoutFileEntry entry = fileList[dirEntry.DirID];
				if (entry.IsDir && "DL".Equals(entry.FileName))
				{
					result = AddFileEntryTable(fileList, dirEntry, MakeEntryPath("META", "DL"));
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Walks the layout tree depth first. A directory gives each child the path it received
		/// combined with its own name. A file is stored under the path it received, the same prefix
		/// VefifyThumbnailFile combines with an href, so lookups match. Duplicate FileIDs or entry
		/// paths make Hashtable.Add throw, and nothing here catches it.
		/// </summary>
		private AuthAppResult AddFileEntryTable(LayoutFileEntryListAsset fileList, LayoutDirEntry dirEntry, string parentEntryPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			LayoutFileEntry entry = fileList[dirEntry.DirID];
			if (entry.IsDir)
			{
				foreach (LayoutDirEntry de in dirEntry.DirList)
				{
					result = AddFileEntryTable(fileList, de, MakeEntryPath(parentEntryPath, entry.FileName));
					// Outside Interrupt the walk goes on after a failed child, and a directory
					// returns its last child's result. An earlier missing file can therefore
					// vanish from the return value, though under LogoutAndContinue it stays in the
					// error list.
					if(!result.IsResultSuccess && (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt))
					{
						return result;
					}
				}
			}
			else
			{
				// A missing source file is put in no table, so a missing metadata file is never
				// checked and a missing image later shows as not found.
				if(!File.Exists(entry.SourcePath))
				{
					result.Code = AuthAppResultCode.VRFY_Metadata_File_NotFound;
					if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
					{
						SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_File_NotFound, entry.SourcePath);
					}
					else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
					return result;
				}
				// Example: bdmt_eng.xml is metadata when eng is in the language code resource;
				// cover.jpg, or any name that fails the pattern, goes to the thumbnail tables.
				if(IsMetadataFile(entry.SourcePath))
				{
					this.m_metaFileTable.Add(entry.FileID, entry);
					this.m_metaFileEntryPathTable.Add(entry.FileID, parentEntryPath);
				}
				else
				{
					this.m_thumbnailFileTable.Add(entry.FileID, entry);
					this.m_thumbnailFileEntryPathTable.Add(
						MakeEntryPath(parentEntryPath, entry.FileName),
						entry);
				}
			}
			return result;
		}
		private bool IsMetadataFile(string filePath)
		{
			string languageCode = SarchExistenceLanguageCode(filePath);
			if(CheckExistenceLanguageCode(languageCode))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Path.Combine uses the platform separator, and an absolute addEntryName replaces the
		/// parent, so stored and looked-up keys match only when built the same way.
		/// </summary>
		private string MakeEntryPath(string parentEntryPath, string addEntryName)
		{
			return Path.Combine(parentEntryPath, addEntryName);
		}

		/// <summary>
		/// Collects the BDIDs of every project title, the first playback and the top menu, then
		/// requires each title number in the disc description's table of contents to be among them.
		/// Once a not-found code is set it is never reset, so it is returned even if later lookups
		/// pass.
		/// </summary>
		private AuthAppResult CheckTitleInfo(DiscLib discLib)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			Hashtable bdidTable = new Hashtable();
			string addTionalInfo;
			
			foreach (Title title in m_pMng.GetTitleAll())
			{
				if (title == null)
				{
					result.Code = AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound;
					if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
					{
						addTionalInfo = String.Format("[File:{0} Name:{1} BDID:{2}]", m_trueFilePath, title.Name, title.BDID);
						SetErrorCode(ObjectType.Unknown, title.BDID, result.Code, addTionalInfo);
					}
					else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
				}
				// Hashtable.Add throws when two objects share a BDID; the catch in VerifyDiscLib
				// turns that into plain Error.
				bdidTable.Add(title.BDID, title);
			}

			// first play back
			FirstPlayback fpb = m_pMng.GetFirstPlayback() as FirstPlayback;
			if (fpb != null)
			{
				// If there is a first playback, it is added to BDID check Hashtable
				bdidTable.Add(fpb.BDID, fpb);
			}
			else
			{
				result.Code = AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound;
				if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
				{
					addTionalInfo = String.Format("[File:{0}]", m_trueFilePath);
					SetErrorCode(ObjectType.Unknown, 0, result.Code, addTionalInfo);
				}
				else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return result;
				}
			}

			// top menu
			TopMenu tm = m_pMng.GetTopMenu() as TopMenu;
			if (tm != null)
			{
				// If there is a topmenu, it is added to BDID check Hashtable
				bdidTable.Add(tm.BDID, tm);
			}
			else
			{
				result.Code = AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound;
				if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
				{
					addTionalInfo = String.Format("[File:{0}]", m_trueFilePath);
					SetErrorCode(ObjectType.Unknown, 0, result.Code, addTionalInfo);
				}
				else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return result;
				}
			}

			DiscInfo discInfo = discLib.GetDiscInfo();
			DescriptionType descrip = discInfo.GetDescription();
			// Example: with project BDIDs 1 and 2 only, a table-of-contents entry numbered 5 is
			// recorded with asset ID 5 and the text Unused BDID:5.
			foreach(TableOfContentsType toc in descrip.GetTableOfContents())
			{
				int titleNum = toc.GetTitleNumber();
				if (!bdidTable.ContainsKey(titleNum))
				{
					result.Code = AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound;
					if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
					{
						SetErrorCode(ObjectType.Unknown, titleNum, result.Code, String.Format("[File:{0} Unused BDID:{1}]", m_trueFilePath, titleNum));
					}
					else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Checks thumbnail hrefs in two passes: the disc description, then every description of
		/// every title. Hrefs are taken in pairs, the first listed as large and the second as
		/// small. A missing image ends that pass or that description's list; a complete pair is
		/// ordered by width and checked by VefifyThumbnailFileCore. The returned code is that of
		/// the last pair or miss handled.
		/// </summary>
		private AuthAppResult VefifyThumbnailFile(string parentEntryPath, DiscLib discLib)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			string large = null, small = null;
			string titleLarge = null, titleSmall = null;
			string largePath = null, smallPath = null;
			string setcounter = null;

			DiscInfo discInfo = discLib.GetDiscInfo();
			DescriptionType descrip = discInfo.GetDescription();
			
			// ii counts hrefs in the current pair: 0 waits for the large one, 1 for the small one.
			// It is reset only after a checked pair, so a trailing odd href is never checked.
			int ii = 0;
			foreach (ThumbnailType th in descrip.GetThumbnail())
			{
				string href = (string)th.GetHref();
				if (ii == 0)
				{
					large = href;
					ii++;
				}
				else if (ii == 1)
				{
					small = href;
					// Each href loses its first two characters before joining the entry path; for
					// example ./cover_l.jpg becomes cover_l.jpg under the metadata file's
					// directory path.
					largePath = Path.Combine(
						parentEntryPath,
						large.Remove(0, 2));
					smallPath = Path.Combine(
						parentEntryPath,
						small.Remove(0, 2));
					LayoutFileEntry largeEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[largePath];
					LayoutFileEntry smallEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[smallPath];
					// Both lookups are done before either is reported, so two entries are recorded
					// when both images are missing. These SetErrorCode calls run under every
					// option, unlike those in the other checks.
					if (largeEntry == null)
					{
						setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, largePath);
						SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
						result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
						if (smallEntry != null)
						{
							break;
						}
						else
						{
							setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, smallPath);
							SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
							result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
							break;
						}
					}
					else if(smallEntry == null)
					{
						setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, smallPath);
						SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
						result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
						break;
					}
					else
					{
						string srcLargePath = largeEntry.SourcePath;
						string srcSmallPath = smallEntry.SourcePath;
						FileStream fsLarge = null,fsSmall = null;
						
						string largeLogicalFilePath = null;
						string smallLogicalFilePath = null;
						Image largeImage = null, smallImage = null;
						// No catch guards decoding in this pass, so an unreadable image ends in
						// VerifyDiscLib's catch as plain Error.
						try
						{
							fsLarge = new FileStream(srcLargePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
							largeImage = System.Drawing.Image.FromStream(fsLarge);

							fsSmall = new FileStream(srcSmallPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
							smallImage = System.Drawing.Image.FromStream(fsSmall);
							// Widths decide which file is really the large one, whatever order the
							// metadata lists them in. The narrower image's logical path ends up as
							// the first argument of VefifyThumbnailFileCore. Equal widths keep the
							// listed order, and the combination check rejects them.
							if (largeImage.Width > smallImage.Width)
							{
								largeLogicalFilePath = smallPath;
								smallLogicalFilePath = largePath;
							}
							else
							{
								largeLogicalFilePath = largePath;
								smallLogicalFilePath = smallPath;
							}
						}
						finally
						{
							if (fsLarge != null)
							{
								fsLarge.Close();
							}
							if (fsSmall != null)
							{
								fsSmall.Close();
							}
							if (largeImage != null)
							{
								largeImage.Dispose();
							}
							if (smallImage != null)
							{
								smallImage.Dispose();
							}
						}
						
						// The core receives logical entry paths and looks the entries up again to
						// get their source paths.
						result = VefifyThumbnailFileCore(largeLogicalFilePath, smallLogicalFilePath);
						if (result.Code != AuthAppResultCode.Success && m_option != BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
						{
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
						}

						if (result.Code != AuthAppResultCode.Success && m_option != BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
						{
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
						}
						ii = 0;
					}
				}
			}

			// Each title description's thumbnails are paired on their own, so a thumbnail left
			// without a partner, or a pair cut short by a missing file, does not carry over.
			foreach (TitleInfo title in discLib.GetTitleInfo())
			{
				foreach (DescriptionType desc in title.GetDescription())
				{
					ii = 0;
					foreach (ThumbnailType th in desc.GetThumbnail())
					{
						string href = (string)th.GetHref();
						if (ii == 0)
						{
							titleLarge = href;
							ii++;
						}
						else if (ii == 1)
						{
							titleSmall = href;
							largePath = Path.Combine(
								parentEntryPath,
								titleLarge.Remove(0, 2));
							smallPath = Path.Combine(
								parentEntryPath,
								titleSmall.Remove(0, 2));
							LayoutFileEntry largeEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[largePath];
							LayoutFileEntry smallEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[smallPath];
							if (largeEntry == null)
							{
								setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, largePath);
								SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
								result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
								if (smallEntry != null)
								{
									break;
								}
								else
								{
									setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, smallPath);
									SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
									result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
									break;
								}
							}
							else if(smallEntry == null)
							{
								setcounter = string.Format("MetadataFile:{0},ImageFile:{1}.", m_trueFilePath, smallPath);
								SetErrorCode(ObjectType.Unknown, 0, AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound, setcounter);
								result.Code = AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound;
								break;
							}
							else
							{
								string srcLargePath = largeEntry.SourcePath;
								string srcSmallPath = smallEntry.SourcePath;
								FileStream fsLarge = null, fsSmall = null;
								try
								{
									Image largeImage = null, smallImage = null;
									try
									{
										fsLarge = new FileStream(srcLargePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
										largeImage = System.Drawing.Image.FromStream(fsLarge);

										fsSmall = new FileStream(srcSmallPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
										smallImage = System.Drawing.Image.FromStream(fsSmall);
										// Same width-based ordering as the disc-level pair. Equal
										// widths keep the listed order, and the combination check
										// rejects them.
										if (largeImage.Width > smallImage.Width)
										{
											result = VefifyThumbnailFileCore(smallPath, largePath);
										}
										else
										{
											result = VefifyThumbnailFileCore(largePath, smallPath);
										}
										if (result.Code != AuthAppResultCode.Success && m_option != BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
										{
											if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
											{
												return result;
											}
										}
									}
									catch
									{
										// An image that cannot be decoded is an invalid thumbnail,
										// as VerifyThumbnailCombination treats it.
										result.Code = AuthAppResultCode.VRFY_Metadata_Invalid_Thumbnail_Combination;
										if (m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
										{
											SetErrorCode(ObjectType.Unknown, 0, result.Code, m_trueFilePath);
										}
										else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
										{
											return result;
										}
									}
								}
								finally
								{
									if (fsLarge != null)
									{
										fsLarge.Close();
									}
									if (fsSmall != null)
									{
										fsSmall.Close();
									}
								}
							}
							ii = 0;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Starts from Error, so if either path is absent from the table the pair fails with plain
		/// Error and nothing is recorded. Otherwise the result is VerifyThumbnailCombination's on
		/// the two source paths, recorded under LogoutAndContinue.
		/// </summary>
		private AuthAppResult VefifyThumbnailFileCore(string smallLogicalPath, string largeLogicalPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			LayoutFileEntry smallEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[smallLogicalPath];
			LayoutFileEntry largeEntry = (LayoutFileEntry)this.m_thumbnailFileEntryPathTable[largeLogicalPath];

			if (smallEntry != null && largeEntry != null)
			{
				string smallPath = smallEntry.SourcePath;
				string largePath = largeEntry.SourcePath;

				result = VerifyThumbnailCombination(smallPath, largePath);
				if(!result.IsResultSuccess)
				{
					if(m_option == BDSpecVerifier.VerifyErrorOption.LogoutAndContinue)
					{
						SetErrorCode(ObjectType.Unknown, 0, result.Code, m_trueFilePath);
					}
					else if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Passes only when the file exists and its length is at most max; min is never compared,
		/// and with both limits at -1 the file fails. File.Exists returns false for a null path, so
		/// null fails too, and an error while reading the length gives false.
		/// </summary>
		private bool CheckFileSize(string filePath, long min, long max)
		{
			bool isOk = false;
			if(filePath == null)
			{
				isOk = false;
			}
			if(File.Exists(filePath))
			{
				FileInfo fileInfo = null;
				try
				{
					fileInfo = new FileInfo(filePath);
					if(min != -1 || max != -1)
					{
						if (fileInfo.Length <= max)
						{
							isOk = true;
						}
						else
						{
							isOk = false;
						}
					}
				}
				catch (Exception)
				{
					return false;
				}
			}

			return isOk;
		}

		/// <summary>
		/// Starts from the too-large code, so a missing or unreadable file also reports too large;
		/// VerifyDiscLib checks existence before calling it.
		/// </summary>
		public AuthAppResult VerifyFileSize(string filePath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.VRFY_Metadata_SizeOfMetadadtaFile_TooLarge);
			long max = 0x20000L;
			if (CheckFileSize(filePath, -1L, max))
			{
				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// Accepts only two size pairs: small 320x240 with large 480x360, or small 416x240 with
		/// large 640x360. Other sizes, a missing file, an empty path or an image that fails to
		/// decode give the invalid-combination code. Example: a pair listed as 320x240 then 480x360
		/// keeps its order after width sorting, arrives with small 320x240, and passes.
		/// </summary>
		public AuthAppResult VerifyThumbnailCombination(string smallPath, string largePath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.VRFY_Metadata_Invalid_Thumbnail_Combination);
			if (smallPath.Length > 0 && largePath.Length > 0)
			{
				if (File.Exists(smallPath) && File.Exists(largePath))
				{
					Image imgLarge = null;
					Image imgSmall = null;
					try
					{
						FileStream fs = null;
						try
						{
							if (File.Exists(largePath))
							{
								fs = new FileStream(largePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
								imgLarge = Image.FromStream(fs);
							}
							if (File.Exists(smallPath))
							{
								if (fs != null)
								{
									fs.Close();
								}
								fs = new FileStream(smallPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
								imgSmall = Image.FromStream(fs);
							}
						}
						finally
						{
							if (fs != null)
							{
								fs.Close();
							}
						}
						if (imgSmall.Size.Width == 320)
						{
							if (imgSmall.Size.Height == 240)
							{
								if (imgLarge.Size.Width == 480 &&
									imgLarge.Size.Height == 360)
								{
									result.Code = AuthAppResultCode.Success;
								}
							}
						}
						if (imgSmall.Size.Width == 416)
						{
							if (imgSmall.Size.Height == 240)
							{
								if (imgLarge.Size.Width == 640)
								{
									if (imgLarge.Size.Height == 360)
									{
										result.Code = AuthAppResultCode.Success;
									}
								}
							}
						}
					}
					catch (Exception)
					{
						return result;
					}
					finally
					{
						if (imgLarge != null)
						{
							imgLarge.Dispose();
						}
						if (imgSmall != null)
						{
							imgSmall.Dispose();
						}				
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the letters after bdmt_ when the name without extension is exactly eight
		/// characters and the extension is lower-case .xml, otherwise null. Example: bdmt_eng.xml
		/// gives eng, while bdmt_eng.XML and bdmt_english.xml give null. The regex is unanchored,
		/// so bdmt_ may start anywhere in the name, and the code is at most three lower-case
		/// letters.
		/// </summary>
		public string SarchExistenceLanguageCode(string filePath)
		{
			string pattern = @"bdmt_[a-z]+";
			string langCode = null;
			string fileName = Path.GetFileNameWithoutExtension(filePath);
			string extension = Path.GetExtension(filePath);
			if(fileName.Length == 8 && extension == ".xml")
			{
				Match mt = Regex.Match(fileName, pattern);
				if(mt.Success)
				{
					langCode = mt.Value;
					langCode = langCode.Remove(0, 5);
				}
			}
			return langCode;
		}

		/// <summary>
		/// Loads the language code resource from the resource folder on every call, once per file
		/// in the layout walk. A null code from the name check is passed straight to
		/// ContainsLanguageCode.
		/// </summary>
		public bool CheckExistenceLanguageCode(string languageCode)
		{
			bool result = true;
			LangCodeResource langCode_table = new LangCodeResource(AppEnv.ResourceFolderPath);
			if (!langCode_table.ContainsLanguageCode(languageCode))
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Writes each recorded error, in recording order, to the window type set through
		/// OutputLogWindowType. The list is not cleared, so a second call writes the same errors
		/// again.
		/// </summary>
		public void OutPutLog()
		{
			foreach (ErrorStatus error in m_errorList)
			{
				// Output the Window ------->
				OutputLogWindow(error);
			}
		}

		/// <summary>
		/// Picks a message resource by error code and fills in the additional info. A missing
		/// title, top menu or first playback is logged as Info, every other code as Error. Unknown
		/// codes are shown by their integer value, with the info only when it is non-empty.
		/// </summary>
		private void OutputLogWindow(ErrorStatus error)
		{
			string message;
			string stringInfo = "";
			bool hasStr = false;
			if (error.addtionalInfo != null)
			{
				if (0 < error.addtionalInfo.Length)
				{
					hasStr = true;
					stringInfo = error.addtionalInfo;
				}
			}

			LogType errorTy = LogType.Error;

			switch (error.errCode)
			{
				case AuthAppResultCode.VRFY_Metadata_File_NotFound:
					message = string.Format(MessageResourceAccessor.GetMessage("MetadataFileIsNotFound_WithInfo"), stringInfo);
					break;
				case AuthAppResultCode.VRFY_Metadata_Invalid_Thumbnail_Combination:
					message = String.Format(MessageResourceAccessor.GetMessage("InvalidCombinationOfThumbnail_WithInfo"), stringInfo);
					break;
				case AuthAppResultCode.VRFY_Metadata_SizeOfMetadadtaFile_TooLarge:
					message = string.Format(MessageResourceAccessor.GetMessage("SizeOfMetadadtaFileIsTooLarge_WithInfo"), stringInfo);
					break;
				case AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound:
					message = string.Format(MessageResourceAccessor.GetMessage("TitleOrTopMenuOrFirstPlayBackIsNotFound_WithInfo"), stringInfo);
					errorTy = LogType.Info;
					break;
				case AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound:
					message = string.Format(MessageResourceAccessor.GetMessage("ImageFileIsNotFound_WithInfo"), stringInfo);
					break;
				case AuthAppResultCode.VRFY_MetadataFile_DoesNotConform:
					message = string.Format(MessageResourceAccessor.GetMessage("MetadataFileDoesNotConformToSchema"), stringInfo);
					break;
				default:
					if(hasStr)
					{
						message = string.Format(MessageResourceAccessor.GetMessage("UnknownErrorCode_WithInfo"), Convert.ToInt32(error.errCode), stringInfo);
					}
					else
					{
						message = string.Format(MessageResourceAccessor.GetMessage("UnknownErrorCode"), Convert.ToInt32(error.errCode));
					}
					break;
			}

			LogCtrl.OutPut(this.m_logWindowType, errorTy, message);
			// <------------		
		}

		/// <summary>
		/// Appends rather than replaces, so errors from every metadata file and both thumbnail
		/// passes build up in one list in the order found. The message becomes the additional info
		/// shown in the log.
		/// </summary>
		private void SetErrorCode(ObjectType objectType, long assetID, AuthAppResultCode errCode, string message)
		{
			ErrorStatus error = new ErrorStatus();
			error.objectType = objectType;
			error.assetID = assetID;
			error.errCode = errCode;
			error.addtionalInfo = message;
			m_errorList.Add(error);
		}

		/// <summary>
		/// Returns the live list, not a copy; VerifyMetadata.ErrorList copies it into a new list.
		/// </summary>
		public ArrayList ErrorList
		{
			get {return m_errorList;}
		}
		public LogWindowType OutputLogWindowType
		{
			get {return m_logWindowType;}
			set {this.m_logWindowType = value;}
		}
	}
}
