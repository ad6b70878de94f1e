/*
 * Defines the fixed names of the mux parameter XML files, their XSD schemas, the output folder
 * tree and the file-system image outputs, and provides static helpers that copy, delete, create
 * and check those names beneath a caller-given directory. Each bulk helper tries every name in its
 * list, catches the exception of any item that fails and keeps going, then returns the collected
 * exceptions in a MuxFileUtilResult instead of throwing. Callers read HasErrors and Exceptions
 * afterwards, and can combine several results with MergeResult. Folder cleanup uses a
 * reverse-sorted copy of the folder list so that nested folders are removed before the folders
 * that contain them.
 */
using System;
using System.IO;

using QuareTor.Objects;

namespace QuareTor.External.MuxControl
{
	public sealed class MuxFileUtil
	{
		public const string IndexTableFile			= "IndexTable.xml";
		public const string MovieObjectFile			= "MovieObject.xml";
		public const string MoviePlayListFile			= "MoviePlayList.xml";
		public const string CLIPDescriptorFile			= "CLIPDescriptor.xml";
		public const string FSDescriptorFile			= "FSDescriptor.xml";
		public const string ProjectDefinitionFile		= "ProjectDefinition.xml";
		public const string IndexTableSchema			= "IndexTable.xsd";
		public const string MovieObjectSchema			= "MovieObject.xsd";
		public const string MoviePlayListSchema		= "MoviePlayList.xsd";
		public const string CLIPDescriptorSchema		= "CLIPDescriptor.xsd";
		public const string FSDescriptorSchema			= "FSDescriptor.xsd";
		public const string ProjectDefinitionSchema		= "ProjectDefinition.xsd";
		public const string TSIntermediateFolder		= @"TSIntermediate";
		public const string DBIntermediateFolder		= @"DBIntermediate";
		public const string DBFolder					= @"DB";
		/// <summary>
		/// Relative paths with Windows separators, joined under a base path by Path.Combine; each
		/// nested entry also has its parent entry in OutputFolders.
		/// </summary>
		public const string BDMVFolder					= @"DB\BDMV";
		public const string STREAMFolder				= @"DB\BDMV\STREAM";
		public const string PLAYLISTFolder				= @"DB\BDMV\PLAYLIST";
		public const string CLIPINFFolder				= @"DB\BDMV\CLIPINF";

		public const string FSImageLayer0File			= "FSImage0.img";
		public const string FSImageLayer1File			= "FSImage1.img";
		public const string MDCFSImageLayer0File		= "MDC_Image0.dat";
		public const string MDCFSImageLayer1File		= "MDC_Image1.dat";
		public const string PicInfoMuxFile				= "Pic_info_mux.dat";
		public const string FileAddrMapFile				= "file_addr.map";
		public const string UCD0File					= "ucd0.dat";
		public const string UCD1File					= "ucd1.dat";
		public const string CPTBL0File					= "cptbl0.dat";
		public const string CPTBL1File					= "cptbl1.dat";
		public const string CPTBL0SHAFile				= "cptbl0.dat.SHA";
		public const string CPTBL1SHAFile				= "cptbl1.dat.SHA";
		public const string UCD0SHAFile					= "ucd0.dat.SHA";
		public const string UCD1SHAFile					= "ucd1.dat.SHA";
		public const string FAIDataFile					= "FAI.DAT";
		public const string FAISHAFile					= "FAI.DAT.SHA";
		public const string BDCMFInfoFile				= "INFOforBDCMF.dat";

		public const string BDCMFFile					= "BDCMF.CMF";

		public static readonly string[] ParameterFiles =
		{
			IndexTableFile,
			MovieObjectFile,
			MoviePlayListFile,
			CLIPDescriptorFile,
			FSDescriptorFile,
			ProjectDefinitionFile,
		};

		public static readonly string[] SchemaFiles =
		{
			IndexTableSchema,
			MovieObjectSchema,
			MoviePlayListSchema,
			CLIPDescriptorSchema,
			FSDescriptorSchema,
			ProjectDefinitionSchema,
		};

		/// <summary>
		/// Parents are listed before their children, which is the order SetUpOutputFolders creates
		/// them in.
		/// </summary>
		public static readonly string[] OutputFolders =
		{
			TSIntermediateFolder,
			DBIntermediateFolder,
			DBFolder,
			BDMVFolder,
			STREAMFolder,
			PLAYLISTFolder,
			CLIPINFFolder,
		};

		/// <summary>
		/// Built lazily by OutputFoldersByReverseOrder and then reused for the life of the process.
		/// </summary>
		private static string[] _outputFoldersByReverseOrder = null;
		public static string[] OutputFoldersByReverseOrder
		{
			get
			{
				// The culture of the thread that first reads the property decides the order that
				// is cached.
				if (_outputFoldersByReverseOrder == null)
				{
					System.Collections.ArrayList foldersByReverseOrder = new System.Collections.ArrayList(
						(System.Collections.ICollection) OutputFolders);
					ReverseComparer revComparer = new ReverseComparer();
					// Sorting in descending order puts every path after any longer path that
					// begins with it, for example DB\BDMV\STREAM, DB\BDMV\PLAYLIST and
					// DB\BDMV\CLIPINF, then DB\BDMV, then DB. This way each recursive delete still
					// finds its folder in place.
					foldersByReverseOrder.Sort(revComparer);

					// create array
					string[] reverseOrderArray = new String[foldersByReverseOrder.Count];
					foldersByReverseOrder.CopyTo(reverseOrderArray);
					_outputFoldersByReverseOrder = reverseOrderArray;
				}

				return _outputFoldersByReverseOrder;
			}
		}

		/// <summary>
		/// These are the names CleanUpFSImageFiles deletes and the FSImage existence checks test.
		/// FAI.DAT, its SHA file and BDCMF.CMF are not in the list.
		/// </summary>
		public static readonly string[] FSImageFiles =
		{
			FSImageLayer0File,
			FSImageLayer1File,
			MDCFSImageLayer0File,
			MDCFSImageLayer1File,
			PicInfoMuxFile,
			FileAddrMapFile,
			UCD0File,
			UCD1File,
			CPTBL0File,
			CPTBL1File,
			CPTBL0SHAFile,
			CPTBL1SHAFile,
			UCD0SHAFile,
			UCD1SHAFile,
			BDCMFInfoFile,
		};

		/// <summary>
		/// Inverts the culture-aware comparer so that ArrayList.Sort gives a descending order.
		/// </summary>
		internal class ReverseComparer : System.Collections.IComparer
		{
			private System.Collections.Comparer m_internalComparer;
			internal ReverseComparer()
			{
				// use current culture of current thread
				m_internalComparer = new System.Collections.Comparer(
					System.Threading.Thread.CurrentThread.CurrentCulture);
			}

			public int Compare(object x, object y)
			{
				// Negating the result swaps less and greater, while zero stays equal.
				return - m_internalComparer.Compare(x, y);
			}
		}

		private MuxFileUtil()
		{
		}

		/// <summary>
		/// Sets only the six image, MDC, picture-info and address-map names. Any other fields of
		/// FSOutputFiles keep their current values.
		/// </summary>
		public static void FillInFSOutputFilesAsDefaultOf(MUXInfo muxInfo)
		{
			// set
			MUXInfo.FSOutputFilesStruct fsOutputFiles = muxInfo.FSOutputFiles;
			fsOutputFiles.FSImageLayer0File		= FSImageLayer0File;
			fsOutputFiles.FSImageLayer1File		= FSImageLayer1File;
			fsOutputFiles.MDCFSImageLayer0File	= MDCFSImageLayer0File;
			fsOutputFiles.MDCFSImageLayer1File	= MDCFSImageLayer1File;
			fsOutputFiles.PicInfoMuxFile		= PicInfoMuxFile;
			fsOutputFiles.FileAddrMapFile		= FileAddrMapFile;

			// write back
			muxInfo.FSOutputFiles				= fsOutputFiles;
		}

		public static MuxFileUtilResult CopySchemaFiles(
			string srcPath,
			string destPath,
			bool overwrite)
		{
			return CopyFiles(srcPath, destPath, SchemaFiles, overwrite);
		}

		/// <summary>
		/// Each name keeps its file name and is copied from srcPath to destPath, and the
		/// destination folder must already exist. When overwrite is false, an existing target
		/// raises an exception that is collected, and the loop moves on to the next file.
		/// </summary>
		public static MuxFileUtilResult CopyFiles(
			string srcPath,
			string destPath,
			string[] files,
			bool overwrite)
		{
			System.Collections.ArrayList exceptions = new System.Collections.ArrayList();
			foreach (string file in files)
			{
				try
				{
					System.IO.File.Copy(
						System.IO.Path.Combine(srcPath, file),
						System.IO.Path.Combine(destPath, file),
						overwrite);
				}
				catch (Exception e)
				{
					exceptions.Add(e);
				}
			}

			return new MuxFileUtilResult(exceptions);
		}

		/// <summary>
		/// Uses the reverse-sorted list; see OutputFoldersByReverseOrder for why that order
		/// matters.
		/// </summary>
		public static MuxFileUtilResult CleanUpOutputFolders(
			string path)
		{
			return CleanUpFolders(path, OutputFoldersByReverseOrder);
		}
		public static MuxFileUtilResult CleanUpOutputFolders(
			string path,
			string[] folders)
		{
			return CleanUpFolders(path, folders);
		}
		/// <summary>
		/// Directory.Delete throws when a folder is absent, so a folder that is already gone shows
		/// up as an exception in the result.
		/// </summary>
		public static MuxFileUtilResult CleanUpFolders(
			string path,
			string[] folders)
		{
			System.Collections.ArrayList exceptions = new System.Collections.ArrayList();
			foreach (string folder in folders)
			{
				try{
					// recursive deletion
					System.IO.Directory.Delete(System.IO.Path.Combine(path, folder), true);
				}
				catch(Exception e)
				{
					exceptions.Add(e);
				}
			}

			return new MuxFileUtilResult(exceptions);
		}
		/// <summary>
		/// Goes depth-first, emptying subfolders before the files of this folder. It deletes files
		/// only and leaves every directory in place.
		/// </summary>
		internal static void CleanUpFilesInFolderRecursively(string path)
		{
			// delete all files, recursively
			foreach(string subdir in System.IO.Directory.GetDirectories(path))
			{
				CleanUpFilesInFolderRecursively(subdir);
			}

            {
                // delete files in this directory
                foreach (string file in System.IO.Directory.GetFiles(path))
                {
                    // A file that cannot be deleted is skipped silently and is not reported. An
                    // exception from GetDirectories or GetFiles, such as for a missing path, still
                    // reaches the caller.
                    try
                    {
                        System.IO.File.Delete(file);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
		}

		public static MuxFileUtilResult CleanUpParameterFiles(string path)
		{
			return CleanUpFiles(path, ParameterFiles);
		}
		public static MuxFileUtilResult CleanUpSchemaFiles(string path)
		{
			return CleanUpFiles(path, SchemaFiles);
		}

		/// <summary>
		/// The image files are removed first so the folder can then be deleted.
		/// </summary>
		public static MuxFileUtilResult CleanUpFSImageFiles(string path)
		{
			// delete all files
			MuxFileUtilResult result = CleanUpFiles(path, FSImageFiles);
			// delete directory
			try
			{
				// A non-recursive delete, so it only succeeds if no other entries are left. A
				// failure is swallowed and is not added to the result returned.
				System.IO.Directory.Delete(path);
			}
			catch(Exception){}

			return result;
		}

		/// <summary>
		/// File.Delete does not throw for a file that does not exist, so missing files are not
		/// errors here, unlike missing folders in CleanUpFolders.
		/// </summary>
		public static MuxFileUtilResult CleanUpFiles(
			string path,
			string[] files)
		{
			System.Collections.ArrayList exceptions = new System.Collections.ArrayList();
			foreach (string file in files)
			{
				try{
					System.IO.File.Delete(System.IO.Path.Combine(path, file));
				}
				catch(Exception e)
				{
					exceptions.Add(e);
				}
			}

			return new MuxFileUtilResult(exceptions);
		}
		public static MuxFileUtilResult SetUpOutputFolders(string path)
		{
			System.Collections.ArrayList exceptions = new System.Collections.ArrayList();
			foreach (string folder in OutputFolders)
			{
				// check existence
				if (!System.IO.Directory.Exists(System.IO.Path.Combine(path, folder))) // if not exists
				{
					try{
						// create directory
						System.IO.Directory.CreateDirectory(System.IO.Path.Combine(path, folder));
					}
					catch(Exception e)
					{
						exceptions.Add(e);
					}
				}
			}

			return new MuxFileUtilResult(exceptions);
		}
		public static bool CheckExistingOutputFoldersAll(string path)
		{
			return CheckExistingFoldersAll(path, OutputFolders);
		}
		public static bool CheckExistingOutputFoldersAny(string path)
		{
			return CheckExistingFoldersAny(path, OutputFolders);
		}

		public static bool CheckExistingParameterFilesAll(string path)
		{
			return CheckExistingFilesAll(path, ParameterFiles);
		}
		public static bool CheckExistingParameterFilesAny(string path)
		{
			return CheckExistingFilesAny(path, ParameterFiles);
		}

		public static bool CheckExistingSchemaFilesAll(string path)
		{
			return CheckExistingFilesAll(path, SchemaFiles);
		}
		public static bool CheckExistingSchemaFilesAny(string path)
		{
			return CheckExistingFilesAny(path, SchemaFiles);
		}

		public static bool CheckExistingFSImageFilesAll(string path)
		{
			return CheckExistingFilesAll(path, FSImageFiles);
		}
		public static bool CheckExistingFSImageFilesAny(string path)
		{
			return CheckExistingFilesAny(path, FSImageFiles);
		}

		/// <summary>
		/// Stops at the first missing folder. An empty array returns true.
		/// </summary>
		public static bool CheckExistingFoldersAll(
			string path,
			string[] folders)
		{
			foreach (string folder in folders)
			{
				if (!System.IO.Directory.Exists(System.IO.Path.Combine(path, folder)))	// if not exists
					return false;
			}

			return true;
		}
		/// <summary>
		/// Stops at the first folder found. An empty array returns false.
		/// </summary>
		public static bool CheckExistingFoldersAny(
			string path,
			string[] folders)
		{
			foreach (string folder in folders)
			{
				if (System.IO.Directory.Exists(System.IO.Path.Combine(path, folder)))	// if exists
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true as soon as one file exists, and false for an empty array.
		/// </summary>
		public static bool CheckExistingFilesAny(
			string path,
			string[] files)
		{
			foreach (string file in files)
			{
				if (System.IO.File.Exists(System.IO.Path.Combine(path, file)))	// if exists
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false as soon as one file is missing, and true for an empty array.
		/// </summary>
		public static bool CheckExistingFilesAll(
			string path,
			string[] files)
		{
			foreach (string file in files)
			{
				if (!System.IO.File.Exists(System.IO.Path.Combine(path, file)))	// if not exists
					return false;
			}

			return true;
		}
	}

	public class MuxFileUtilResult
	{
		/// <summary>
		/// Must not be null, because HasErrors reads its Length.
		/// </summary>
		private System.Exception[] m_exceptions;
		public bool HasErrors
		{
			get
			{
				return m_exceptions.Length > 0;
			}
		}
		public System.Exception[] Exceptions
		{
			get
			{
				// Returns the stored array itself, so a change made through it alters this result.
				return m_exceptions;
			}
		}

		/// <summary>
		/// Keeps a reference to the caller's array rather than copying it.
		/// </summary>
		public MuxFileUtilResult(System.Exception[] exceptions)
		{
			m_exceptions = exceptions;
		}

		public MuxFileUtilResult()
			: this( new System.Exception[0] )
		{
		}

		/// <summary>
		/// Copies the items into a new array, and every item must be an Exception for CopyTo to
		/// succeed. An empty collection gives a result with no errors.
		/// </summary>
		public MuxFileUtilResult(System.Collections.ICollection exceptions)
		{
			m_exceptions = new Exception[exceptions.Count];
			exceptions.CopyTo(m_exceptions, 0);
		}

		public void MergeResult(MuxFileUtilResult otherResult)
		{
			// Merging a result into itself would double its exceptions, so that case is skipped.
			if (this == otherResult) return;

			// Builds a new array with this result's exceptions first. For example, 2 own plus 3
			// others gives 5, with the others at indexes 2 to 4. The other result is left
			// unchanged.
			System.Exception[] exceptions = new System.Exception[m_exceptions.Length + otherResult.Exceptions.Length];
			m_exceptions.CopyTo(exceptions, 0);
			Array.Copy(otherResult.Exceptions, 0, exceptions, m_exceptions.Length, otherResult.Exceptions.Length);

			m_exceptions = exceptions;
		}
	}
}
