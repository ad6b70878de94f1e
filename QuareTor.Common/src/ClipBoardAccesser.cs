using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuareTor.Common
{
	/// <summary>
	/// These classes are representations of IOleDataObject structs. It used only clipbord read.
	/// </summary>
	public class ClipBoardAccesser
	{
		[DllImport("ole32.dll")]
		private static extern int OleGetClipboard( ref IOleDataObject oleDataObject);

		// Data Type Enum
		private const string FORMAT_AUTHAPP    = "QuareTorObject";

		// Constructor
		public ClipBoardAccesser()
		{
		}

		/// <summary>
		/// Convert ClipBoardFormat enum to format name string.
		/// Do your extension after this line.
		/// </summary>
		/// <param name="fmt">ClipBoardFormat type value</param>
		/// <returns>format name string</returns>
		private static string ConvFormatTypeToString(ClipBoardFormat fmt)
		{
			// Only these two formats are mapped; any other value gives null, and every public
			// method then returns early with no clipboard access.
			if(fmt == ClipBoardFormat.CLIPBOARD_FORMAT_AUTHAPP)
			{
				return FORMAT_AUTHAPP;
			}
			else if(fmt == ClipBoardFormat.CLIPBOARD_FORMAT_TEXT)
			{
				return DataFormats.Text;
			}
			return null;
		}


		/// <summary>
		/// Set object data to OLE clipboard.
		/// </summary>
		/// <param name="fmt">data format</param>
		/// <param name="obj">copy data object</param>
		public static void WriteObject( ClipBoardFormat fmt, object obj)
		{
			// A null object or an unmapped format leaves the clipboard untouched, with no
			// exception.
			if(obj == null)
			{
				return;
			}
			string strType = ConvFormatTypeToString(fmt);
			if(strType == null)
			{
				return;
			}

			// GetFormat registers the custom name with Windows if needed, so every process asking
			// for "QuareTorObject" gets the same format ID.
			DataFormats.Format format = DataFormats.GetFormat(strType);
			DataObject data = new DataObject( format.Name, obj);
			// The data is put on the clipboard without being kept after exit, so it disappears
			// when this process ends; the custom-format object must be serializable to cross
			// processes.
			Clipboard.SetDataObject( data);
		}

		/// <summary>
		/// Check whether there is object data or not.
		/// </summary>
		/// <param name="fmt">ClipBoardFormat</param>
		/// <returns>return true if the data exists</returns>
		public static bool IsExistObject(ClipBoardFormat fmt)
		{
			string strType = ConvFormatTypeToString(fmt);
			if(strType == null)
			{
				return false;
			}
		
			// Any failure while reading the clipboard, such as when it is held by another process,
			// is reported as "no data" rather than thrown.
			try
			{
                IDataObject ido = Clipboard.GetDataObject();
				return ido.GetDataPresent(strType);
			}
			catch(Exception)
			{
                // avoid known exception in Framework 1.0
                // for example, if there is a copy data, the exception that It can not have to treat occurs.

				return false;
			}
		}

		/// <summary>
		/// Get object data from OLE clipboard.
		/// </summary>
		/// <param name="fmt">data format</param>
		/// <returns>specified data object</returns>
		public static object ReadObject( ClipBoardFormat fmt )
		{
			string strType = ConvFormatTypeToString(fmt);
			if(strType == null)
			{
				return null;
			}
			// Unlike IsExistObject this has no try/catch, so a clipboard access failure reaches
			// the caller.
			IDataObject ido = Clipboard.GetDataObject();
			if( ido.GetDataPresent(strType ) )
			{
				return ido.GetData(strType);
			}
			return null;
		}

		/// <summary>
		/// Clear clipboard
		/// </summary>
		public static void ClearClipboard()
		{
			// Replacing the content with a bare object clears both the custom format and any text
			// the tool placed there.
			Clipboard.SetDataObject(new object());
		}


		// IDs enumerations.
		[ComImport]
			[Guid("00000103-0000-0000-C000-000000000046")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			public interface IEnumFORMATETC
		{
			[PreserveSig]
			int Next([In, MarshalAs(UnmanagedType.U4)] int celt,
				[Out] FORMATETC rgelt,
				[In, Out, MarshalAs(UnmanagedType.LPArray)] int[] pceltFetched);
			[PreserveSig]
			int Skip([In, MarshalAs(UnmanagedType.U4)] int celt);
			[PreserveSig]
			int Reset();
			[PreserveSig]
			int Clone([Out, MarshalAs(UnmanagedType.LPArray)] IEnumFORMATETC[] ppenum);
		}

		/* COM Wrapper c# class */

		// FORMATETC Sruct
		[StructLayout(LayoutKind.Sequential)]
		public sealed class FORMATETC
		{
			/// <summary>
			/// The field order and sizes must match the native FORMATETC layout, since the class is
			/// passed by reference to COM.
			/// </summary>
			public short cfFormat;
			/// <summary>
			/// Padding after the 16-bit cfFormat so that ptd lines up as in the native struct.
			/// </summary>
			public short dummy;
			public IntPtr ptd;
			public int dwAspect;
			public int lindex;
			public int tymed;
		}

		// STGMEDIUM Struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class STGMEDIUM
		{
			public int tymed;
			public IntPtr unionmember;
			public IntPtr pUnkForRelease;
		}

		// IOleDataObject Interface.
		[ComImport]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			[Guid("0000010E-0000-0000-C000-000000000046")]
			public interface IOleDataObject
		{
			[PreserveSig]
			int OleGetData(
				FORMATETC pFormatetc,
				[Out] STGMEDIUM pMedium );
			[PreserveSig]
			int OleGetDataHere(
				FORMATETC pFormatetc,
				[In, Out] STGMEDIUM pMedium );
			[PreserveSig]
			int OleQueryGetData(
				FORMATETC pFormatetc );
			[PreserveSig]
			int OleGetCanonicalFormatEtc(
				FORMATETC pformatectIn,
				[Out] FORMATETC pformatetcOut );
			[PreserveSig]
			int OleSetData(
				FORMATETC pFormatectIn,
				STGMEDIUM pmedium,
				int fRelease );
			/// <summary>
			/// The only method without PreserveSig: a failing HRESULT is turned into an exception
			/// rather than returned.
			/// </summary>
			[return: MarshalAs(UnmanagedType.Interface)]
				IEnumFORMATETC OleEnumFormatEtc(
				[In, MarshalAs(UnmanagedType.U4)] int dwDirection );
			[PreserveSig]
			int OleDAdvise(
				FORMATETC pFormatetc,
				[In, MarshalAs(UnmanagedType.U4)] int advf,
				[In, MarshalAs(UnmanagedType.Interface)] object pAdvSink,
				[Out, MarshalAs(UnmanagedType.LPArray)] int[] pdwConnection );
			[PreserveSig]
			int OleDUnadvise(
				[In, MarshalAs(UnmanagedType.U4)] int dwConnection );
			[PreserveSig]
			int OleEnumDAdvise(
				[Out, MarshalAs(UnmanagedType.LPArray)] object[] ppenumAdvise );
		}

		// other OLE Interfaces.
		// IDataObject, IAdviseSink ...omit.
		
		/// <summary>
		/// Get OLE IDataObject Identifier
		/// </summary>
		/// <returns>If it can't get it, -1. If it can get it, it returns value HashCode.</returns>
		public static Int32 GetClipboardStateCode()
		{
			// The result of OleGetClipboard is 0 (S_OK) on success; any other HRESULT is mapped to
			// -1.
			IOleDataObject clipObj = null;
			// Get Clipboard data object
			int ret = OleGetClipboard(ref clipObj);
			if(ret == 0 )
			{	// Can access HashCode to cache current OLE clipboard state.
				// In comparing ClipObject, access does not occur because this value is hold until OLE IDataObject object is disposed.
				return clipObj.GetHashCode();
			}
			else
			{	// Error at OleGetClipboard().
				// A -1 return can also come from a valid hash, so callers cannot tell an error
				// from such a hash by value alone.
				return -1;
			}
		}
	}
}
