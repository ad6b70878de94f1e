using System.Reflection;
using System.IO;
using System.Text;

namespace MUI
{
	/// <summary>
	/// Helper class for paths and strings
	/// </summary>
	internal class Staff
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Staff()
		{
		}

		/// <summary>
		/// Acquire my DLL folder
		/// </summary>
		/// <returns>Folder path</returns>
		public static string GetMyFolder()
		{
			string path = GetMyPath();
			return Path.GetDirectoryName(path);
		}

		/// <summary>
		/// Acquire path of my DLL
		/// </summary>
		/// <returns>DLL path</returns>
		public static string GetMyPath()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			// Location is the file this assembly was loaded from, so the folder is relative to the
			// DLL and not to the process.
			return asm.Location;
		}
		
		/// <summary>
		/// Create a unique strings from a string
		/// </summary>
		public static string MakeString(string src)
		{
			// Builds a new string instance with the same text; a null src throws.
			StringBuilder stb = new StringBuilder(src, src.Length);
			return stb.ToString();
		}

		/// <summary>
		/// Acquire folder path
		/// </summary>
		/// <param name="src">File path</param>
		/// <returns>The folder path of the file</returns>
		/// <remarks>
		/// The same as Path.GetDirectoryName
		/// </remarks>
		public static string GetFolderPath(string src)
		{
			return Path.GetDirectoryName(src);
		}
	}
}
