/*
 * Copies, deletes and checks for fixed sets of XML parameter files and XSD schema files inside a
 * given folder. The copy and delete methods try every listed file on its own, catch each failure
 * and pass the collected exceptions to DWFileUtilResult. That result's HasErrors reports whether
 * any file failed, and several results can be merged into one. The existence checks short-circuit:
 * the "All" forms stop at the first missing entry, and the "Any" forms stop at the first entry
 * found.
 */
using System;
using System.IO;
using System.Collections;

namespace QuareTor.External.DWControl
{
	public sealed class DWFileUtil
	{
		/// <summary>
		/// These arrays can refer to the constants declared further down because constants are
		/// fixed at compile time, so the arrays never hold nulls.
		/// </summary>
		public static readonly string[] ParameterFiles = new string[] {DLDefinitionFile, IGDefinitionFile, DWDefinitionFile};
		public static readonly string[] SchemaFiles = new string[] {DLDefinitionSchema, IGDefinitionSchema, DWDefinitionSchema};

		/// <summary>
		/// The private constructor leaves only the static members usable.
		/// </summary>
		private DWFileUtil()
		{
		}

		// copy all
		public static DWFileUtilResult CopySchemaFiles(string srcPath, string destPath, bool overwrite)
		{
			return CopyFiles(srcPath, destPath, SchemaFiles, overwrite);
		}

		public static DWFileUtilResult CopyFiles(string srcPath, string destPath, String[] files, bool overwrite)
		{
			// copy each one, put exceptions in list
			ArrayList excList = new ArrayList();

			// One failed file does not stop the loop. If the second of three sources is missing,
			// the other two are still copied and the result holds one exception.
			foreach (String file in files)
			{
				try
				{
					File.Copy(Path.Combine(srcPath, file), Path.Combine(destPath, file), overwrite);
				}
				catch (Exception exc)
				{
					excList.Add(exc);
				}
			}

			return new DWFileUtilResult(excList);
		}

		internal static void CleanUpFilesInFolderRecursively(String path)
		{
			// Subfolders are cleared before this folder's own files. Folders are never removed,
			// and errors from listing a folder are not caught.
			foreach (String subPath in Directory.GetDirectories(path))
			{
				CleanUpFilesInFolderRecursively(subPath);
			}

			{
				foreach (String file in Directory.GetFiles(path))
				{
					try
					{
						File.Delete(file);
					}
					catch (Exception)
					{
					}
				}
			}
			
		}

		public static DWFileUtilResult CleanUpParameterFiles(string path)
		{
			return CleanUpFiles(path, ParameterFiles);
		}

		public static DWFileUtilResult CleanUpSchemaFiles(string path)
		{
			return CleanUpFiles(path, SchemaFiles);
		}

		public static DWFileUtilResult CleanUpFiles(string path, String[] files)
		{
			// clean up each one, put exceptions in list
			ArrayList excList = new ArrayList();

			foreach (String file in files)
			{
				try
				{
					// File.Delete does not throw for a file that is absent, so missing files add
					// no exception here. A missing folder or denied access does add one.
					File.Delete(Path.Combine(path, file));
				}
				catch (Exception exc)
				{
					excList.Add(exc);
				}
			}

			return new DWFileUtilResult(excList);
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

		/// <summary>
		/// An empty folder list gives true here, while the Any form below gives false for the same
		/// list.
		/// </summary>
		public static bool CheckExistingFoldersAll(string path, String[] folders)
		{
			foreach (String folder in folders)
			{
				if (!Directory.Exists(Path.Combine(path, folder)))
				{
					return false;
				}
			}

			return true;
		}

		public static bool CheckExistingFoldersAny(string path, String[] folders)
		{
			foreach (String folder in folders)
			{
				if (Directory.Exists(Path.Combine(path, folder)))
				{
					return true;
				}
			}

			return false;
		}

		public static bool CheckExistingFilesAny(string path, String[] files)
		{
			foreach (String file in files)
			{
				if (File.Exists(Path.Combine(path, file)))
				{
					return true;
				}
			}

			return false;
		}

		public static bool CheckExistingFilesAll(string path, String[] files)
		{
			foreach (String file in files)
			{
				if (!File.Exists(Path.Combine(path, file)))
				{
					return false;
				}
			}

			return true;
		}

		public const string DLDefinitionFile = "DLDefinition.xml";
		public const string IGDefinitionFile = "IG.xml";
		public const string DWDefinitionFile = "DW.xml";
		public const string DLDefinitionSchema = "DLDefinition.xsd";
		public const string IGDefinitionSchema = "IGDefinition.xsd";
		public const string DWDefinitionSchema = "DW.xsd";
	}

	public class DWFileUtilResult
	{
		public DWFileUtilResult(Exception[] exceptions)
		{
			m_exceptions = exceptions;
		}

		public DWFileUtilResult() : this(new Exception[] { })
		{
		}

		/// <summary>
		/// Every element must be an Exception for the copy into the typed array to succeed.
		/// </summary>
		public DWFileUtilResult(ICollection exceptions)
		{
			m_exceptions = new Exception[exceptions.Count];
			exceptions.CopyTo(m_exceptions, 0);
		}


		public void MergeResult(DWFileUtilResult otherResult)
		{
			// Merging a result with itself does nothing, so its errors are not doubled.
			if (Object.ReferenceEquals(this, otherResult)) return;

			// For example, 2 own exceptions plus 3 others give 5 slots. The other result's
			// exceptions start at index 2.
			Exception[] excs = new Exception[m_exceptions.Length + otherResult.Exceptions.Length];
			m_exceptions.CopyTo(excs, 0);
			
			Array.Copy(otherResult.Exceptions, 0, excs, m_exceptions.Length, otherResult.Exceptions.Length);

			m_exceptions = excs;
		}

		public bool HasErrors
		{
			get
			{
				return m_exceptions.Length > 0;
			}
		}

		public Exception[] Exceptions
		{
			get
			{
				// This returns the internal array itself, so any change a caller makes to it also
				// shows up in HasErrors.
				return m_exceptions;
			}
		}

		private Exception[] m_exceptions = null;
	}

}
