using System;
using System.Collections;
using System.IO;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// プロジェクトマネージャのデータベース管理インターフェースクラス
	/// </summary>
	public partial class ProjectMngDataSetIF : IProjectMngDBIF
	{
		#region-----GetIDリスト関連-------

		/// <summary>
		/// PG ID リストを取得する
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPGIdList()
		{
			ArrayList IDList;
			// Every access to m_accessor is made under a lock on that object, so calls from
			// different threads are serialized. The returned list is handed back as the accessor
			// gave it, after the lock is released.
			lock( m_accessor )
			{
				IDList = m_accessor.GetDbPGIdList();
			}
			return IDList;
		}

		/// <summary>
		/// IG Objectリストを取得する
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="compositionList">コンポジションリスト</param>
		/// <param name="buttonList">ボタンリスト</param>
		/// <returns>AuthAppResult</returns>
		public QuareTor.Common.Error.AuthAppResult GetIGObjectRefList( long id, ref ArrayList compositionList, ref ArrayList buttonList )
		{
			QuareTor.Common.Error.AuthAppResult retResult;
			lock( m_accessor )
			{
				// Both lists are filled inside the same lock, so they come from one consistent
				// state of the accessor.
				retResult = m_accessor.GetDbIGObjectRefList( id, ref compositionList, ref buttonList );
			}
			return retResult;
		}

		/// <summary>
		/// PG Objectリストを取得する
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="compositionList">コンポジションリスト</param>
		/// <returns>AuthAppResult</returns>
		public QuareTor.Common.Error.AuthAppResult GetPGObjectRefList( long id, ref ArrayList compositionList )
		{
			QuareTor.Common.Error.AuthAppResult retResult;
			lock( m_accessor )
			{
				retResult = m_accessor.GetDbPGObjectRefList( id, ref compositionList );
			}
			return retResult;
		}

		/// <summary>
		/// IDに紐付いている全てのナビゲーションコマンドを取得する
		/// </summary>
		/// <param name="id"></param>
		/// <param name="naviCmdList"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult GetAllNaviCmdListByIGID( long id, ref ArrayList naviCmdList )
		{
			QuareTor.Common.Error.AuthAppResult retResult;
			lock( m_accessor )
			{
				retResult = m_accessor.GetAllNaviCmdListByIGID( id, ref naviCmdList );
			}
			return retResult;
		}

		/// <summary>
		/// TextST ID リストを取得する
		/// </summary>
		/// <returns></returns>
		public ArrayList GetTextSTIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetDbTextSTIdList();
			}
			return IDList;
		}

		/// <summary>
		/// TextSTに紐づくRegionStyleリストを取得する
		/// </summary>
		/// <param name="id">TextSTのID</param>
		/// <param name="regionStyleList">RegionStyleリスト</param>
		/// <returns>AuthAppResult</returns>
		public QuareTor.Common.Error.AuthAppResult GetRegionStyleListByTextSTId( long id, ref ArrayList regionStyleList )
		{
			QuareTor.Common.Error.AuthAppResult retResult;
			lock( m_accessor )
			{
				retResult = m_accessor.GetRegionStyleListByTextSTId( id, ref regionStyleList );
			}
			return retResult;
		}

		/// <summary>
		/// ProjectMngDBIF.GetAssetIdListByDbDataObjectTypes の実装
		/// </summary>
		/// <param name="dbObjectTypes"></param>
		/// <returns></returns>
		public ArrayList GetAssetIdListByDbDataObjectTypes( QuareTor.Database.DbDataObjectType[] dbObjectTypes )
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetAssetIdListByDbDataObjectTypes( dbObjectTypes );
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetFontIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetFontIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetFontIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetFontByBDID の実装
		/// </summary>
		/// <param name="bdid"></param>
		/// <returns></returns>
		public QuareTor.Database.DbFont GetFontByBDID( long bdid )
		{
			long id;

			QuareTor.Database.DbFont font;
			// The ID conversion and the font lookup share one lock, so no other access can change
			// the mapping between the two steps.
			lock( m_accessor )
			{
				id = m_accessor.ConvertUniqueIDToID( bdid, QuareTor.Database.UniqueIDType.FontFileNameID );
				font = m_accessor.GetDbFontByID( id );
			}
			return font;
		}

		/// <summary>
		/// ProjectMngDBIF.GetSoundIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSoundIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetSoundIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPlayListIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPlayListIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetPlayListIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPlayItemIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPlayItemIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetPlayItemIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetUoMaskTableIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetUoMaskTableIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetUoMaskTableIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPlMarkIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPlMarkIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetPlMarkIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetSubPathIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSubPathIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetSubPathIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetSubPlayItemIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSubPlayItemIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetSubPlayItemIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetTitleIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetTitleIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetTitleIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetMovieObjectIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMovieObjectIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetMovieObjectIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetNaviCmdListIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetNaviCmdListIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetNaviCmdListIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetNaviRegisterIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetNaviRegisterIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetNaviRegisterIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPlayListBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPlayListBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetPlayListBDIDList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetTitleBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetTitleBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetTitleBDIDList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetMovieObjectBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMovieObjectBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetMovieObjectBDIDList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetSoundIDIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSoundIDIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetSoundIDIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetFontFileNameIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetFontFileNameIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetFontFileNameIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetClipInfoIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetClipInfoIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetClipInfoIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetClipInfoBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetClipInfoBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetClipInfoBDIDList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetBDJObjectIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetBDJObjectIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetBDJObjectIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetJarIdList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetJarIdList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetJarIdList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetBDJObjectBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetBDJObjectBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetBDJObjectBDIDList();
			}
			return IDList;
		}

		/// <summary>
		/// ProjectMngDBIF.GetJarBDIDList の実装
		/// </summary>
		/// <returns></returns>
		public ArrayList GetJarBDIDList()
		{
			ArrayList IDList;
			lock( m_accessor )
			{
				IDList = m_accessor.GetJarBDIDList();
			}
			return IDList;
		}

		#endregion

		#region-----共通関連-------

		/// <summary>
		/// ProjectMngDBIF.SetUniqueAssetName の実装
		/// </summary>
		/// <param name="id">設定対象 ID</param>
		/// <param name="parentId">設定対象 の'フォルダ'に対する ID</param>
		/// <param name="isFolder">設定対象 が'フォルダ'であるか</param>
		/// <param name="exclusionNames">除外リスト</param>
		/// <param name="name">設定する名前</param>
		/// <returns></returns>
		public bool SetUniqueAssetName( long id, long parentId, bool isFolder, ArrayList exclusionNames, ref string name )
		{
			if( name == null )
			{
				return false;
			}

			// Names already used by the siblings under parentId. Candidates are checked against
			// these and against exclusionNames.
			string[] childNames = GetChildNames( parentId, isFolder );

			// A false return here means the name needed no check and is left as passed in. A true
			// return further down means a free name was written to name, and it may equal the
			// input.
			if( exclusionNames == null || exclusionNames.Count == 0 )
			{
				if( childNames == null || childNames.Length == 0 )
				{
					// 除外対象も無いし、同一フォルダ内に存在しないので、修正の必要は無い。
					return false;
				}
			}

			ArrayList retExclustionNames = null;
			if( exclusionNames != null )
			{
				// Work on a copy, because matched candidates are removed from this list below. The
				// caller's exclusionNames list is never modified.
				retExclustionNames = new ArrayList( exclusionNames );
			}
			else
			{
				retExclustionNames = new ArrayList();
			}

			//拡張子抜きにして、対象の文字列が一致しているものを絞る
			string upper = name;
			// Sibling names are filtered by the base name without its extension. For "Clip.m2ts"
			// the base is "Clip", so "Clip.m2ts", "Clip(2).m2ts" and "Clip.txt" are kept as
			// possible collisions.
			if( name.LastIndexOf( "." ) != -1 )
			{
				upper = Path.GetFileNameWithoutExtension( name );
			}

			if( childNames != null )
			foreach( string child in childNames )
			{
				// This compares only the first upper.Length characters, with case and culture
				// rules. A child shorter than the base never matches.
				if( String.Compare( upper, 0, child, 0, upper.Length ) == 0 )
				{
					retExclustionNames.Add( child );
				}
			}

			bool	retBool		= false;
			bool	sybolEnable	= false;
			string	newName		= name;
			// The first pass (i == 0) tries the name unchanged. Each later pass appends "(i+1)",
			// so the first suffix tried is "(2)". For example, if "Clip.m2ts" is taken, the
			// candidates are "Clip(2).m2ts", then "Clip(3).m2ts", and so on.
			for( int i = 0; i < Int32.MaxValue; i++ )
			{
				// A name longer than 256 characters is never tried unchanged. It gets a suffix and
				// is shortened on the first pass, where that suffix is "(1)".
				if( i != 0 || name.Length > 256 )
				{
					string	symbol			= String.Format( "({0})", i + 1 );
					int		nExtentionPos	= newName.LastIndexOf( "." );
					string	mainText		= null;	// 拡張子を除く文字列部分	ex. 'AAAAA'     in 'AAAAA.txt'
					string	extention		= null;	// '.'+拡張子              ex. '.txt'     in 'AAAAA.txt'
					int		nMainLen		= 0;
					int		nExtLen			= 0;

					// There are three shapes. With no '.', the whole name is the main text. With a
					// leading '.', the whole name counts as the extension. Otherwise the name is
					// split at the last '.'.
					if( nExtentionPos == -1 )
					{
						mainText	= newName;
						extention	= null;

						nMainLen	= mainText.Length;
						nExtLen		= 0;
					}
					else if( nExtentionPos == 0 )
					{
						mainText	= null;
						extention	= newName;

						nMainLen	= 0;
						nExtLen		= extention.Length;
					}
					else
					{
						mainText	= newName.Substring( 0, nExtentionPos );
						extention	= newName.Substring( nExtentionPos );

						nMainLen	= mainText.Length;
						nExtLen		= extention.Length;
					}

					// From the second suffixed pass on, newName already carries the previous
					// "(n)". It is cut off at the last '(' before the new suffix is added, so
					// "Clip(2).m2ts" becomes "Clip(3).m2ts" and not "Clip(2)(3).m2ts". The first
					// suffixed pass only sets the flag, because the name has no suffix yet.
					if( sybolEnable == true )
					{
						//除去対象を整形する。
						int nSymbolStartPos	= newName.LastIndexOf( "(" );
						if( mainText != null )
						{
							mainText		= newName.Substring( 0, nSymbolStartPos );
							nMainLen		= mainText.Length;
						}
						else
						{
							// For a name with only an extension, the old suffix sits after the
							// extension (".cfg(2)"), so it is cut from that part instead.
							extention		= newName.Substring( 0, nSymbolStartPos );
							nExtLen			= extention.Length;
						}
					}
					else
					{
						sybolEnable = true;
					}

					// The result is kept within 256 characters. For example, with a 250-character
					// main text, ".txt" (4) and "(2)" (3), the total is 257. The main text is then
					// cut to 256 - 3 - 4 = 249, which gives exactly 256.
					if( 256 < nMainLen + symbol.Length + nExtLen )
					{
						// A long main text (over 20 characters) is shortened first. Only when the
						// suffix and extension alone reach 256 is the main text cut to 20
						// characters and the extension cut to fit the remainder.
						if( 20 < nMainLen )
						{
							int maxLen = 256 - symbol.Length - nExtLen;
							if( 0 < maxLen )
							{
								mainText = mainText.Substring( 0, maxLen );
							}
							else
							{
								mainText = mainText.Substring( 0, 20 );
								extention = extention.Substring( 0, 256 - mainText.Length - symbol.Length );
								nExtLen = extention.Length;
							}
							nMainLen = mainText.Length;
						}
						else
						{
							// When the main text is 20 characters or fewer, only the last
							// character of the extension part is kept to make room.
							extention = extention.Substring( nExtLen - 1 );
							nExtLen = extention.Length;
						}
					}

					// With an empty main text the suffix goes after the extension, as in ".cfg"
					// becoming ".cfg(2)".
					if( 0 < nMainLen )
					{
						newName = String.Format(
							"{0}{1}{2}",
							mainText,
							symbol,
							extention
						);
					}
					else
					{
						newName = String.Format(
							"{0}{1}",
							extention,
							symbol
						);
					}
				}

				// A taken candidate is removed so the list shrinks as numbering moves on. The
				// first candidate not in the list ends the loop and is written back to name.
				if( retExclustionNames.Contains( newName ) )
				{
					retExclustionNames.Remove( newName );
				}
				else
				{
					retBool = true;
					name = newName;
					break;
				}
			}

			return retBool;
		}

		/// <summary>
		/// ProjectMngDBIF.SetUniqueAssetName の実装
		/// </summary>
		/// <param name="id">設定対象 ID</param>
		/// <param name="parentId">設定対象 の'フォルダ'に対する ID</param>
		/// <param name="isFolder">設定対象 が'フォルダ'であるか</param>
		/// <param name="name">設定する名前</param>
		/// <returns></returns>
		public bool SetUniqueAssetName( long id, long parentId, bool isFolder, ref string name )
		{
			// The same as the full overload with no extra excluded names. Only sibling names can
			// force a suffix.
			return SetUniqueAssetName( id, parentId, isFolder, null, ref name );
		}

		/// <summary>
		/// ProjectMngDBIF.SetUniqueAssetNameAndFilePath の実装
		/// </summary>
		/// <param name="id">設定対象 ID</param>
		/// <param name="parentId">設定対象 の'フォルダ'に対する ID</param>
		/// <param name="isFolder">設定対象 が'フォルダ'であるか</param>
		/// <param name="name">設定する名前</param>
		/// <param name="filePath">設定するパス</param>
		/// <returns></returns>
		public bool SetUniqueAssetNameAndFilePath( long id, long parentId, bool isFolder, ref string name, ref string filePath )
		{
			bool isSetted = false;
			ArrayList exclusionNames = new ArrayList();
			// Files that already sit in the target folder on disk are also treated as taken names.
			// This only happens when filePath points to an existing file.
			if( File.Exists( filePath ) )
			{
				string folder = System.IO.Path.GetDirectoryName( filePath );
				if( Directory.Exists( folder ) )
				{
					System.IO.DirectoryInfo info = new DirectoryInfo( folder );
					System.IO.FileInfo[] infos = info.GetFiles();
					foreach( System.IO.FileInfo fileInfo in infos )
					{
						// A file whose name cannot be read is skipped and does not stop the scan.
						try
						{
							string fileName = fileInfo.Name;
							if( fileName != null && !fileName.Equals( String.Empty ) )
							{
								exclusionNames.Add( fileName );
							}
						}
						catch { }
					}
				}
			}

			isSetted = SetUniqueAssetName( id, parentId, isFolder, exclusionNames, ref name );
			if( isSetted == true )
			{
				// Only the file name part of filePath is replaced. The directory stays the same,
				// so the path and the asset name remain in step.
				filePath = Path.Combine( Path.GetDirectoryName( filePath ), name );
			}

			return isSetted;
		}

		#endregion

		#region-----共通関連-------

		/// <summary>
		/// ProjectMngDBIF.GetTextSubtitle の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public QuareTor.Database.DbTextSubtitle GetTextSubtitle( long id )
		{
			QuareTor.Database.DbTextSubtitle retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbTextSubtitleByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgEpoch の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetIgEpoch( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbIgEpochByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgDisplaySet の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetIgDisplaySet( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbIgDisplaySetByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgPage の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetIgPage( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbIgPageByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgPageByPageID の実装
		/// </summary>
		/// <param name="dispaySetId">Ig Display Set ID</param>
		/// <param name="pageId">Ig Page ID</param>
		/// <returns>IgPage object</returns>
		public object GetIgPageByPageID( long dispaySetId, byte pageId )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbIgPageByPageID( dispaySetId, pageId );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPgEpoch の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetPgEpoch( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbPgEpochByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPgDisplaySet の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetPgDisplaySet( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbPgDisplaySetByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetPgPage の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetPgPage( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbPgPageByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgPgPalette の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetIgPgPalette( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbIgPgPaletteByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetTextStPalette の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetTextStPalette( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbTextStPaletteByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetIgPgPaletteWithContents の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetIgPgPaletteWithContents( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				// The true argument asks the accessor for the palette together with its contents.
				// GetIgPgPalette leaves this out.
				retObject = m_accessor.GetDbIgPgPaletteByID( id, true );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetTextStPaletteWithContents の実装
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public object GetTextStPaletteWithContents( long id )
		{
			object retObject;
			lock( m_accessor )
			{
				// The true argument asks the accessor for the palette together with its contents.
				// GetTextStPalette leaves this out.
				retObject = m_accessor.GetDbTextStPaletteByID( id, true );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetBog の実装
		/// </summary>
		/// <param name="id">BOG ID</param>
		/// <returns>DbBog</returns>
		public QuareTor.Database.DbBog GetBog( long id )
		{
			QuareTor.Database.DbBog retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbBogByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetButton の実装
		/// </summary>
		/// <param name="id">Button ID</param>
		/// <returns>DbButton</returns>
		public QuareTor.Database.DbButton GetButton( long id )
		{
			QuareTor.Database.DbButton retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbButtonByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetButtonIDByID の実装
		/// </summary>
		/// <param name="buttonObjectID">button object ID</param>
		/// <returns>ボタンID</returns>
		public ushort GetButtonIDByID( long buttonObjectID )
		{
			ushort retButtonID;
			lock( m_accessor )
			{
				retButtonID = m_accessor.GetDbButtonIDByID( buttonObjectID );
			}
			return retButtonID;
		}

		/// <summary>
		/// ProjectMngDBIF.GetEffectSequence の実装
		/// </summary>
		/// <param name="id">Effect シーケンス ID</param>
		/// <returns>DbEffectSequence</returns>
		public QuareTor.Database.DbEffectSequence GetEffectSequence( long id )
		{
			QuareTor.Database.DbEffectSequence retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbEffectSequenceByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetEffect の実装
		/// </summary>
		/// <param name="id">Effect ID</param>
		/// <returns>DbEffect</returns>
		public QuareTor.Database.DbEffect GetEffect( long id )
		{
			QuareTor.Database.DbEffect retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbEffectByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetWindow の実装
		/// </summary>
		/// <param name="id">Window ID</param>
		/// <returns>DbWindow</returns>
		public QuareTor.Database.DbWindow GetWindow( long id )
		{
			QuareTor.Database.DbWindow retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbWindowByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetComposition の実装
		/// </summary>
		/// <param name="id">DbComposition ID</param>
		/// <returns>DbComposition</returns>
		public QuareTor.Database.DbComposition GetComposition( long id )
		{
			QuareTor.Database.DbComposition retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbCompositionByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetDialogStyle の実装
		/// </summary>
		/// <param name="id">DbDialogStyle ID</param>
		/// <returns>DbDialogStyle</returns>
		public QuareTor.Database.DbDialogStyle GetDialogStyle( long id )
		{
			QuareTor.Database.DbDialogStyle retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbDialogStyleByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetRegionStyle の実装
		/// </summary>
		/// <param name="id">DbRegionStyle ID</param>
		/// <returns>DbRegionStyle</returns>
		public QuareTor.Database.DbRegionStyle GetRegionStyle( long id )
		{
			QuareTor.Database.DbRegionStyle retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbRegionStyleByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetUserControlStyle の実装
		/// </summary>
		/// <param name="id">DbUserControlStyle ID</param>
		/// <returns>DbUserControlStyle</returns>
		public QuareTor.Database.DbUserControlStyle GetUserControlStyle( long id )
		{
			QuareTor.Database.DbUserControlStyle retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbUserControlStyleByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetDialogPresentation の実装
		/// </summary>
		/// <param name="id">DbDialogPresentation ID</param>
		/// <returns>DbDialogPresentation</returns>
		public QuareTor.Database.DbDialogPresentation GetDialogPresentation( long id )
		{
			QuareTor.Database.DbDialogPresentation retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbDialogPresentationByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetDialogRegion の実装
		/// </summary>
		/// <param name="id">DbDialogRegion ID</param>
		/// <returns>DbDialogRegion</returns>
		public QuareTor.Database.DbDialogRegion GetDialogRegion( long id )
		{
			QuareTor.Database.DbDialogRegion retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbDialogRegionByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.GetRegionSubtitle の実装
		/// </summary>
		/// <param name="id">DbRegionSubtitle ID</param>
		/// <returns>DbRegionSubtitle</returns>
		public QuareTor.Database.DbRegionSubtitle GetRegionSubtitle( long id )
		{
			QuareTor.Database.DbRegionSubtitle retObject;
			lock( m_accessor )
			{
				retObject = m_accessor.GetDbRegionSubtitleByID( id );
			}
			return retObject;
		}

		/// <summary>
		/// ProjectMngDBIF.SetTextSubtitle の実装
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult SetTextSubtitle( object obj )
		{
			// The result starts as Failure and becomes Success only when the accessor reports that
			// the store succeeded.
			QuareTor.Common.Error.AuthAppResult retResult = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error );
			try
			{
				lock( m_accessor )
				{
					// If obj is not a DbTextSubtitle, the cast throws. That exception, like any
					// exception from the accessor, is swallowed and Failure is returned.
					if( m_accessor.SetDbTextSubtitle( ( QuareTor.Database.DbTextSubtitle ) obj ) )
					{
						retResult.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
					}
				}
			}
			catch { }
			return retResult;
		}

		/// <summary>
		/// ProjectMngDBIF.SetIgEpoch の実装
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult SetIgEpoch( object obj )
		{
			QuareTor.Common.Error.AuthAppResult retResult = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error );
			try
			{
				lock( m_accessor )
				{
					// A wrong object type or an accessor exception gives Failure instead of an
					// exception.
					if( m_accessor.SetDbIgEpoch( ( QuareTor.Database.DbIgEpoch ) obj ) )
					{
						retResult.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
					}
				}
			}
			catch { }
			return retResult;
		}

		/// <summary>
		/// ProjectMngDBIF.SetPgEpoch の実装
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult SetPgEpoch( object obj )
		{
			QuareTor.Common.Error.AuthAppResult retResult = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error );
			try
			{
				lock( m_accessor )
				{
					// A wrong object type or an accessor exception gives Failure instead of an
					// exception.
					if( m_accessor.SetDbPgEpoch( ( QuareTor.Database.DbPgEpoch ) obj ) )
					{
						retResult.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
					}
				}
			}
			catch { }
			return retResult;
		}

		/// <summary>
		/// ProjectMngDBIF.SetIgPgPalette の実装
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult SetIgPgPalette( object obj )
		{
			QuareTor.Common.Error.AuthAppResult retResult = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error );
			try
			{
				lock( m_accessor )
				{
					// A wrong object type or an accessor exception gives Failure instead of an
					// exception.
					if( m_accessor.SetDbIgPgPalette( ( QuareTor.Database.DbIgPgPalette ) obj ) )
					{
						retResult.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
					}
				}
			}
			catch { }
			return retResult;
		}

		/// <summary>
		/// ProjectMngDBIF.SetTextStPalette の実装
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult SetTextStPalette( object obj )
		{
			QuareTor.Common.Error.AuthAppResult retResult = new QuareTor.Common.Error.AuthAppResult( QuareTor.Common.Error.AuthAppResultCode.Error );
			try
			{
				lock( m_accessor )
				{
					// A wrong object type or an accessor exception gives Failure instead of an
					// exception.
					if( m_accessor.SetDbTextStPalette( ( QuareTor.Database.DbTextStPalette ) obj ) )
					{
						retResult.Code = QuareTor.Common.Error.AuthAppResultCode.Success;
					}
				}
			}
			catch { }
			return retResult;
		}

		#endregion
	}
}
