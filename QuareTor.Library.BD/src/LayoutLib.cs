/*
 * Lays out a BD-ROM disc image from the project held by a ProjectMng. It decides whether layout
 * files need rebuilding, builds paths and split directory trees, collects the file IDs that a
 * playlist, movie object or BD-J object depends on, and orders physical files into interleave
 * groups. SortingPhysicalFileEntry drives the ordering. It tags each file with its base directory
 * in a DataTable, appends groups in a fixed order and, when Layer 0 overflows, switches to two
 * layers and searches for a layer-break PTS inside one stream file. File sizes come from
 * GetFileSizeByFileEntry, which estimates creator files from project objects and measures user
 * files on disk. The layer-size methods sum these sizes along the physical file sequence and split
 * the break file by PTS.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;
using System.Data;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.CPS;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library.EncDec;
using QuareTor.Library.CPS;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// Layout関連の共通処理ライブラリ
    /// </summary>
    public class LayoutLib
    {
        /// <summary>
        /// Factor applied to the summed elementary-stream sizes in GetInferentialTSFileSize. For
        /// example, streams totalling 1,000,000 bytes give an estimated 1,050,000-byte transport
        /// stream file.
        /// </summary>
        private const decimal MUX_INFERENTIAL_UP = 1.05M;

        /// <summary>
        /// Index FileのSIZE
        ///  Reference : Basic Format Spec for BD-ROM
        /// </summary>
        private const ulong m_indexFileSize = 4096;
        
        /// <summary>
        /// MovieObject FileのSIZE（1File固定）
        ///  Reference : Basic Format Spec for BD-ROM
        /// </summary>
        private const ulong m_movieObjectFileSize = 4096;
        
        /// <summary>
        /// PlayList FileのSIZE
        ///  Reference : Basic Format Spec for BD-ROM
        /// </summary>
        private const ulong m_playListFileSize = 4096;
        
        /// <summary>
        /// ClipInfo FileのSIZE
        ///  Reference : Basic Format Spec for BD-ROM
        /// </summary>
        private const ulong m_clipInfoFileSize = 4096;
        
        /// <summary>
        /// bd_id.datファイルのサイズ
        /// </summary>
        private const ulong m_idFileSize = 1024;

        /// <summary>
        /// AACS settings passed to CPSFile.GetAACSFileSize, both when sizing AACS entries and when
        /// the second-layer certificate and hash-table entries are added. Either constructor sets
        /// it once; nothing here replaces it later.
        /// </summary>
        private AACSInfoAsset m_aacsInfoAsset;
        /// <summary>
        /// Source of every project object this class reads: clip infos, playlists, fonts, jars,
        /// BD-J objects, layout assets and update flags. Every method uses it without a null check,
        /// so it must be set by the constructor.
        /// </summary>
        private ProjectMng m_projectMng = null;

        /// <summary>
        /// Takes the AACS info from the project once, here, instead of on each size calculation.
        /// </summary>
        public LayoutLib( ProjectMng projectMng )
        {
            m_projectMng = projectMng;
            m_aacsInfoAsset = m_projectMng.GetAACSInfo();
        }

        /// <summary>
        /// Stores the supplied AACS info as is, instead of asking the project for it, so AACS sizes
        /// follow the caller's asset.
        /// </summary>
        public LayoutLib( ProjectMng projectMng, AACSInfoAsset aacsInfoAsset )
        {
            m_projectMng = projectMng;
            m_aacsInfoAsset = aacsInfoAsset;
        }

        /// <summary>
        /// Sets IsUpdateFlg when the project object behind a layout file entry is flagged as
        /// updated. It asks ProjectMng.GetUpdateFlag with an ID and ObjectType chosen by FileType.
        /// The returned result is always Success; only IsUpdateFlg carries the answer, and file
        /// types without a case leave it false. For playlist, clip, font, BD-J object and jar
        /// entries, TitleName must parse as an int, or int.Parse throws before any lookup.
        /// </summary>
        public AuthAppResult GetUpdateFlagByFileEntry( LayoutFileEntry FileEntry, out bool IsUpdateFlg )
        {
            AuthAppResult authResult = new AuthAppResult( AuthAppResultCode.Success );
            IsUpdateFlg = false;

            switch ( FileEntry.FileType )
            {
                case BDROM_FILETYPE.INDEX:
                    // The index file depends on first playback, top menu and every title, checked
                    // in that order; the first set flag ends the search. First playback is looked
                    // up under unique ID 65535 and top menu under 0, each converted to a title
                    // BD-ID.
                    long uniqueID = m_projectMng.ConvertUniqueIDToID( 65535, NumberingType.TitleBDID );
                    long latestUpdateTime = 0;
                    ObjectType latestUpdateObjectType = ObjectType.Unknown;
                    // The time and type are reset before each call so every lookup starts from 0
                    // and Unknown rather than from the previous object's values.
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( uniqueID, ObjectType.FirstPlayback, ref latestUpdateTime, ref latestUpdateObjectType );

                    if ( ! IsUpdateFlg )
                    {
                        uniqueID = m_projectMng.ConvertUniqueIDToID( 0, NumberingType.TitleBDID );
                        latestUpdateTime = 0;
                        latestUpdateObjectType = ObjectType.Unknown;

                        IsUpdateFlg = m_projectMng.GetUpdateFlag( uniqueID, ObjectType.TopMenu, ref latestUpdateTime, ref latestUpdateObjectType );
                        if ( ! IsUpdateFlg )
                        {
                            // Stops at the first title whose flag is set; an empty title list
                            // leaves the flag false.
                            ArrayList titleIDList = m_projectMng.GetTitleIDList();
                            foreach ( long ID in titleIDList)
                            {
                                latestUpdateTime = 0;
                                latestUpdateObjectType = ObjectType.Unknown;
                                IsUpdateFlg = m_projectMng.GetUpdateFlag( ID, ObjectType.Title, ref latestUpdateTime, ref latestUpdateObjectType );
                                if ( IsUpdateFlg )   break;
                            }
                        }
                    }
                    break;
                case BDROM_FILETYPE.MOVIEOBJECT:
                    // One movie object file holds all movie objects, so any one updated object
                    // marks it, and the loop ends at the first. An empty list leaves the flag
                    // false.
                    ArrayList movieObjectIDList = m_projectMng.GetMovieObjectIDList();
                    foreach ( long ID in movieObjectIDList )
                    {
                        // These locals were declared in the INDEX case; all cases of a switch
                        // share one scope, so they are reused here without a new declaration.
                        latestUpdateTime = 0;
                        latestUpdateObjectType = ObjectType.Unknown;
                        IsUpdateFlg = m_projectMng.GetUpdateFlag( ID, ObjectType.MovieObject, ref latestUpdateTime, ref latestUpdateObjectType );
                        if ( IsUpdateFlg )   break;
                    }
                    break;
                case BDROM_FILETYPE.PLAYLIST:
                    // The entry's TitleName holds the playlist number as text. It is converted to
                    // a playlist BD-ID before the flag lookup.
                    long BDID = m_projectMng.ConvertUniqueIDToID( int.Parse( FileEntry.TitleName ), NumberingType.PlayListBDID );
                    latestUpdateTime = 0;
                    latestUpdateObjectType = ObjectType.Unknown;
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( BDID, ObjectType.PlayList, ref latestUpdateTime, ref latestUpdateObjectType );
                    break;
                case BDROM_FILETYPE.CLIPINF :
                // Clip info and stream entries both ask the ClipInfo object's flag, so a .clpi
                // file and a .m2ts file with the same number always get the same answer.
                case BDROM_FILETYPE.M2TS :
                    long uniqueID2 = m_projectMng.ConvertUniqueIDToID( int.Parse( FileEntry.TitleName ), NumberingType.ClipInfoBDID );
                    // New names are needed because latestUpdateTime and latestUpdateObjectType
                    // already exist in the switch's shared scope and cannot be declared again. The
                    // same reason gives the numbered names in the font, BD-J object and jar cases.
                    long latestUpdateTime2 = 0;
                    ObjectType latestUpdateObjectType2 = ObjectType.Unknown;
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( uniqueID2, ObjectType.ClipInfo, ref latestUpdateTime2, ref latestUpdateObjectType2 );
                    break;
                case BDROM_FILETYPE.SOUND:
                    // All sounds go into one sound file, so any updated sound marks it; the first
                    // hit ends the loop.
                    ArrayList soundIDList = m_projectMng.GetSoundIDList();
                    foreach ( long ID in soundIDList )
                    {
                        latestUpdateTime = 0;
                        latestUpdateObjectType = ObjectType.Unknown;
                        IsUpdateFlg = m_projectMng.GetUpdateFlag( ID, ObjectType.Sound, ref latestUpdateTime, ref latestUpdateObjectType );
                        if ( IsUpdateFlg )   break;
                    }
                    break;
                case BDROM_FILETYPE.FONT:
                    // The font entry's number is converted through FontFileNameID numbering, not
                    // through a BD-ID numbering, before the Font flag lookup.
                    long FontFileID = m_projectMng.ConvertUniqueIDToID( int.Parse( FileEntry.TitleName ), NumberingType.FontFileNameID );
                    long latestUpdateTime3 = 0;
                    ObjectType latestUpdateObjectType3 = ObjectType.Unknown;
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( FontFileID, ObjectType.Font, ref latestUpdateTime3, ref latestUpdateObjectType3 );
                    break;
                case BDROM_FILETYPE.BDJO:
                    // BD-J object entries map their number through BDJObjectBDID numbering and ask
                    // the BDJObject flag.
                    long BDJID = m_projectMng.ConvertUniqueIDToID( int.Parse( FileEntry.TitleName ), NumberingType.BDJObjectBDID );
                    long latestUpdateTime4 = 0;
                    ObjectType latestUpdateObjectType4 = ObjectType.Unknown;
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( BDJID, ObjectType.BDJObject, ref latestUpdateTime4, ref latestUpdateObjectType4 );
                    break;
                case BDROM_FILETYPE.JAR:
                    // Jar entries map their number through JarBDID numbering and ask the Jar flag.
                    long JarID = m_projectMng.ConvertUniqueIDToID( int.Parse( FileEntry.TitleName ), NumberingType.JarBDID );
                    long latestUpdateTime5 = 0;
                    ObjectType latestUpdateObjectType5 = ObjectType.Unknown;
                    IsUpdateFlg = m_projectMng.GetUpdateFlag( JarID, ObjectType.Jar, ref latestUpdateTime5, ref latestUpdateObjectType5 );
                    break;
            }

            // Success is returned even when no case matched or no flag was set.
            return authResult;
        }

        /// <summary>
        /// ディスクフォルダディレクトリ情報取得（BD-ROM/）
        /// </summary>
        /// <param name="discDirEntry"></param>
        /// <returns></returns>
        public string GetDiscFullPathName( int fileID , LayoutDirEntry discDirEntry , LayoutFileEntryListAsset fileEntryList )
        {
            // Builds a '/'-joined path from the chain of directory IDs that GetSeekDirEntry finds
            // between discDirEntry and fileID. Node 0 is discDirEntry itself and is skipped, so
            // the path starts at its first child. Each later node ID indexes fileEntryList for its
            // FileName. Example: nodes [r, a, b, f] for entries named A, B and F give "A/B/F".
            ArrayList dirNodeList = new ArrayList();
            string pathName = "";

            // Only a tree whose first child has the BDMV ID is accepted; any other first child
            // gives null. DirList must hold at least one entry for this index to work.
            LayoutDirEntry rootDirEntry = (LayoutDirEntry)discDirEntry.DirList[0];
            if ( rootDirEntry.DirID != (int)DefaultDiscEntryID.BDMV )  return null;

            // Null also when fileID is found nowhere under discDirEntry.
            if ( ! GetSeekDirEntry( fileID, discDirEntry , dirNodeList ) )  return null;

            for ( int i = 1 ; i < dirNodeList.Count ; i ++ )
            {
                int ID = (int)dirNodeList[i];
                LayoutFileEntry fileEntry = fileEntryList[ID];

                pathName += fileEntry.FileName;
                // No separator follows the last node, so the path has no trailing '/'. If fileID
                // is discDirEntry's own ID the list holds one node and the result is empty.
                if ( i < dirNodeList.Count - 1 )
                {
                    pathName += "/";
                }
            }

            return pathName;
        }

        /// <summary>
        /// /NET/VOL_nnn/フォルダディレクトリ情報取得（/NET/VOL_nnn/）
        /// </summary>
        /// <param name="discDirEntry"></param>
        /// <returns></returns>
        public string GetBindingFullPathName( int fileID , LayoutDirEntry bindingDirEntry , LayoutFileEntryListAsset fileEntryList )
        {
            // Same walk as GetDiscFullPathName, but the first child must have the ORG_ID
            // local-storage ID and each segment uses BindingFileName instead of FileName, giving
            // the binding-side path.
            ArrayList dirNodeList = new ArrayList();
            string pathName = "";

            LayoutDirEntry netDirEntry = (LayoutDirEntry)bindingDirEntry.DirList[0];
            if ( netDirEntry.DirID != (int)DefaultLocalEntryID.ORG_ID )  return null;

            if ( ! GetSeekDirEntry( fileID, bindingDirEntry , dirNodeList ) )  return null;

            for ( int i = 1 ; i < dirNodeList.Count ; i ++ )
            {
                int ID = (int)dirNodeList[i];
                LayoutFileEntry fileEntry = fileEntryList[ID];

                // BindingFileName is the name used under the binding tree, which may differ from
                // the disc FileName of the same entry.
                pathName += fileEntry.BindingFileName;
                if ( i < dirNodeList.Count - 1 )
                {
                    pathName += "/";
                }
            }

            return pathName;
        }

        public LayoutDirEntry GetDiscDir( LayoutDirEntry vpDirEntry , LayoutFileEntryListAsset fileEntryList )
        {
            // Keeps the fixed base directories plus entries whose file is a disc file; see
            // ExtractDirEntry.
            return ExtractDirEntry( vpDirEntry , fileEntryList, true );
        }

        public LayoutDirEntry GetLocalStorageDir( LayoutDirEntry vpDirEntry , LayoutFileEntryListAsset fileEntryList )
        {
            // Keeps the fixed base directories plus entries whose file is not a disc file, giving
            // the local-storage side of the same VP tree.
            return ExtractDirEntry( vpDirEntry, fileEntryList , false );
        }

        public string GetBindingUnitDataDirUniqueName( LayoutDirEntry dirEntry , string setName , LayoutFileEntryListAsset fileEntryList )
        {
            // Returns setName, or setName with "(n)" appended, so the result differs from the
            // binding names of the non-disc children of dirEntry. Names equal to setName count as
            // number 0 and names like setName(n) as n. If 0 is absent, setName is returned
            // unchanged. Otherwise the first gap in 2, 3, 4, ... is used, or the number after the
            // last one. Example: "Set", "Set(2)" and "Set(4)" give "Set(3)"; "Set" and "Set(2)"
            // give "Set(3)".
            ArrayList bindNameList = new ArrayList();
            string uniqueName = setName;
            LayoutFileEntry fileEntry;

            foreach ( LayoutDirEntry entry in dirEntry.DirList )
            {
                // Each child's DirID doubles as its file ID. Only non-disc entries count, because
                // only they carry binding names.
                fileEntry = fileEntryList[entry.DirID];
                if ( ! fileEntry.IsDisc )
                {
                    bindNameList.Add( fileEntry.BindingFileName );
                }
            }

            // 数字リストを用意する
            SortedList setNameOrgList = new SortedList();
            // The prefix is anchored with "^" and escaped, so characters such as '(' or '.' in
            // setName match literally. Only names starting with setName are considered.
            string serchSetName = "^" + ( null == setName ? "" : Regex.Escape( setName ) );
            //name(n)のnをリストに入力
            foreach ( string bindingName in bindNameList )
            {
                Match match = Regex.Match(bindingName, serchSetName);
                if(!match.Success){
                    continue;
                }
                // Replace removes every occurrence of setName, leaving the suffix to test. For
                // example, "Set(3)" becomes "(3)".
                string extractionSetName = bindingName.Replace(setName, "");
                // LastIndexOf returning 0 means the only '(' is the first character, so "(3)"
                // passes while "x(3)" and "(3)(4)" do not.
                if ( extractionSetName.LastIndexOf("(") == 0 ) 
                {// 「(」で始まっていればとる
                    int extractionSetNameLength = extractionSetName.Length;
                    // The suffix must also end in ')', so "(3)abc" is ignored.
                    if ( extractionSetNameLength - 1 != extractionSetName.LastIndexOf(")") )
                    { // 「(」があって「)」で終わっていないときはとらない
                        continue;
                    }

                    // "(12)" becomes "12". A non-numeric suffix such as "(ab)" makes int.Parse
                    // throw, and the catch below skips that name.
                    extractionSetName = extractionSetName.Replace("(", "");
                    extractionSetName = extractionSetName.Replace(")", "");

                    try 
                    {
                        setNameOrgList.Add(int.Parse(extractionSetName), null);	// 重複したキーを入れると、すでに入っているので例外になり新しいキーは入らない
                    } 
                    catch 
                    {
                        // 何もしない
                    }
                }  
                else if (extractionSetName == "")
                {// 「name」のみの場合は0とみなす
                    // The plain name is key 0, which marks the base name as taken and makes a
                    // numbered suffix necessary.
                    setNameOrgList.Add(0, null);
                }
            }
            
            // 0の次は2から始まる連番に抜けがないかどうかを調べ、
            // 抜けている番号、または最後の次の番号を新しい名前の番号とする
            if ( setNameOrgList.Count != 0 && (int)(setNameOrgList.GetKey(0)) == 0 ) 
            {
                // 抜けのない値を調べる
                int nameNumber = 2;
                // listCount starts at 1 because key 0, the plain name, was checked above.
                // SortedList keeps its keys ascending, so the keys are read in numeric order.
                int listCount = 1;
                for (  ;  listCount < setNameOrgList.Count   ;   listCount++  ) 
                {
                    int currentConntent = (int)(setNameOrgList.GetKey(listCount));
                    // The first key that differs from the expected number marks a gap, and that
                    // number becomes the suffix.
                    if ( nameNumber != currentConntent )
                    {
                        uniqueName = uniqueName + "(" + nameNumber + ")";
                        break;
                    }
                    nameNumber++;
                }
                // Reached when the loop found no gap. nameNumber is then one past the last key of
                // the unbroken run, for example 4 after keys 0, 2 and 3.
                if (setNameOrgList.Count == listCount) 
                {
                    uniqueName = uniqueName + "(" + nameNumber + ")";
                }
            }
            // If no existing name started with setName, or none was the plain name, setName comes
            // back unchanged.
            return uniqueName;
        }

        public ArrayList GetProgressiveContentsList(LayoutFileEntry FileEntry, LayoutFileEntryListAsset FileEntryList, VirtualPackageAsset vpAsset )
        {
            // PlayList以外はnullを返す
            if ( BDROM_FILETYPE.PLAYLIST != FileEntry.FileType )
            {
                // Only playlist entries have related stream files; every other type yields null
                // rather than an empty list.
                return null;
            }

            // Collects every file ID the playlist needs through GetPlayListRelationObject, then
            // keeps only the .m2ts entries, in the order they were added. A missing playlist or
            // any missing related file gives null, so the caller can tell failure from an empty
            // result.
            ArrayList contentsList = new ArrayList();
            // TitleName carries the playlist BD-ID as text; a non-numeric value makes int.Parse
            // throw.
            PlayList playList = (PlayList)m_projectMng.GetPlayListByBDID( int.Parse( FileEntry.TitleName ) );
            if ( null == playList )  return null;

            // contentsList comes back filled with file IDs, not entries; they are resolved below.
            if ( ! GetPlayListRelationObject( playList , FileEntryList , ref contentsList, vpAsset ) )  return null;

            // ソート用の配列を用意する
            ArrayList contentsListClip = new ArrayList();

            // クリップ(*.m2ts)を取得する
            LayoutFileEntry entry;
            // Each collected ID is looked up again so that only stream files are returned; clip
            // info, playlist, font and sound entries are dropped.
            foreach (int key in contentsList)
            {
                entry = FileEntryList[key];
                if ( BDROM_FILETYPE.M2TS == entry.FileType )
                {
                    contentsListClip.Add( entry );
                }
            }

            // 取得値を返す
            return contentsListClip;
        }

        public bool GetMoRelationObject( MovieObject mo , LayoutFileEntryListAsset fileEntryList , ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            // File ID 3 is always recorded as needed, without a lookup. After that come the
            // related files of every playlist that the movie object's navigation commands play
            // with an immediate operand. A false return leaves any IDs already added in
            // ContentsList.
            if ( ! ContentsList.Contains( 3 ) ) ContentsList.Add( 3 );

            // NaviCmdLibのインスタンスを作成
            NaviCmdLib naviCmdLib = new NaviCmdLib( m_projectMng );
            // A scenario helper built from the movie object's command list extracts the jump
            // information used below.
            NcLibScenario ncScenario = naviCmdLib.CreateLib_Scenario();

            // NaviCmdListをセットする。
            ncScenario.SetNaviCmdList( mo.NaviCmdList);

            ArrayList jumpList = new ArrayList();

            // PlayListへのジャンプの情報を取得し、関係オブジェクトに追加する。
            jumpList = ncScenario.GetScenarioJumpInf();

            // PlayPL, PlayPLatPI and PlayPLatMK all name a playlist, so each of them pulls in that
            // playlist's files.
            foreach ( NaviCmdUIInf jumpObj in jumpList )
            {
                if (    ( NaviCmdType.PlayPL == jumpObj.type ) || 
                        ( NaviCmdType.PlayPLatPI == jumpObj.type ) ||
                        ( NaviCmdType.PlayPLatMK == jumpObj.type ) )
                {
                    // Other operand types carry no fixed playlist number at layout time and are
                    // skipped without failing.
                    if ( NaviCmdOperandType.ImmediateValue == jumpObj.operand1.OperandType )
                    {
                        // The operand value is the playlist BD-ID. A number with no playlist in
                        // the project makes the whole movie object fail.
                        PlayList playList = (PlayList)m_projectMng.GetPlayListByBDID( (int)jumpObj.operand1.Val );
                        if ( null == playList )  return false;

                        if ( ! GetPlayListRelationObject( playList, fileEntryList, ref ContentsList, vpAsset ) ) 
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public bool GetBdjoRelationObject( BDJObject bdjo, LayoutFileEntryListAsset fileEntryList , ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            // Adds to ContentsList the file IDs of the BD-J object file, its default font, each
            // referenced jar and the files of each accessible playlist. Each file is found by its
            // five-digit name, for example BD-ID 7 gives "00007.bdjo", and resolved with
            // GetOrignalFileEntry. The first missing object or file returns false; IDs added
            // before that stay in the list.
            LayoutFileEntryListAsset listAsset = fileEntryList;
            ArrayList ary;
            LayoutFileEntry fileEntry, fileEntryOrignal;

            // BD-J Object File (*.bdjo) のチェック
            ary = listAsset.GetBDFileEntryByName( bdjo.BDID.ToString( "00000" ) + ".bdjo" );
            // No entry with the expected name means the BD-J object has no layout file, which
            // fails the whole lookup.
            if ( 0 == ary.Count )
            {
                return false;
            }
            // Several entries can share a name; GetOrignalFileEntry keeps the one placed in the
            // BD-J object directory.
            fileEntry = GetOrignalFileEntry( ary, BDROM_FILETYPE.BDJO , vpAsset );
            if ( null == fileEntry )
            {
                return false;
            }

            if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );

            // Font File (*.otf)のチェック
            if ( -1 != bdjo.TerminalInfo.DefaultFontFileNameValue )
            {
                // Reached only when the default font value is not -1. The font is found by that
                // value as a BD-ID, but its file name comes from FontFileNameID, for example 3
                // gives "00003.otf".
                FontAsset fontAsset = (FontAsset)m_projectMng.GetFontByBDID( bdjo.TerminalInfo.DefaultFontFileNameValue );
                if ( null == fontAsset ) 
                {
                    return false;
                }
                // The font file is named from FontFileNameID, not from the BD-ID used to find the
                // font.
                ary = listAsset.GetBDFileEntryByName( 
                    fontAsset.FontFileNameID.ToString("00000") + ".otf" );
                if ( 0 == ary.Count )
                {
                    return false;
                }
                fileEntryOrignal = GetOrignalFileEntry( ary, BDROM_FILETYPE.FONT , vpAsset );
                if ( null == fileEntryOrignal )
                {
                    return false;
                }

                if ( ! ContentsList.Contains( fileEntryOrignal.FileID ) ) ContentsList.Add( fileEntryOrignal.FileID );
            }

            // Java Archive (*.jar)のチェック
            foreach ( long jarBDID in bdjo.AppCacheInfo.GetRefJarBDIDs() )
            {
                // Each jar named by the application cache must exist in the project and have a
                // "nnnnn.jar" entry, or the BD-J object fails.
                Jar jar = (Jar)m_projectMng.GetJarByBDID( jarBDID );
                if ( null == jar )
                {
                    return false;
                }

                ary = listAsset.GetBDFileEntryByName( 
                    jar.BDID.ToString("00000") + ".jar" );
                if ( 0 == ary.Count )
                {
                    return false;
                }
                fileEntry = GetOrignalFileEntry( ary, BDROM_FILETYPE.JAR, vpAsset );
                if ( null == fileEntry )
                {
                    return false;
                }

                if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );
            }

            // PlayList (*.mpls) のチェック
            foreach ( long playListBDID in bdjo.TableOfAccessiblePlayLists.GetRefPlayListBDIDs() )
            {
                // Accessible playlists are walked like movie-object jumps, so their clips, sound
                // and font files are added too.
                PlayList playList = (PlayList)m_projectMng.GetPlayListByBDID( (int)playListBDID );
                if ( null == playList )
                {
                    return false;
                }
                // A false result here stops the loop; playlists after the failing one are not
                // visited.
                if ( ! GetPlayListRelationObject( playList, fileEntryList , ref ContentsList, vpAsset ) )
                {
                    return false;
                }
            }

            return true;
        }

        public FontAsset GetFontAsset( string FontFileName, long ID )
        {
            // Returns the first font in project order whose FontFileNameID equals the parsed
            // FontFileName or, failing that test, whose ID equals ID. An empty FontFileName leaves
            // only the ID test. A non-numeric name makes uint.Parse throw. Because both tests run
            // per font in one pass, a font matching ID that comes earlier wins over a later one
            // matching the name.
            ArrayList fontAssetList = new ArrayList();
            fontAssetList = m_projectMng.GetFontAll();
            if ( null == fontAssetList )   return null;

            uint fontFileNameInt = 0;
            // An empty string skips parsing; fontFileNameInt then stays 0 but is not compared,
            // thanks to the repeated empty check below.
            if ( "" != FontFileName )
            {
                fontFileNameInt = uint.Parse( FontFileName );
            }

            // A null font list returned null above; an empty one falls through to null after this
            // loop.
            foreach ( FontAsset fontAsset in fontAssetList )
            {
                if ( "" != FontFileName && fontAsset.FontFileNameID == fontFileNameInt )
                {
                    return fontAsset;
                }
                else if ( fontAsset.ID == ID )
                {
                    return fontAsset;
                }
            }
            return null;
        }

        /// <summary>
        /// 旧ORIGINALエントリを取得する
        /// </summary>
        /// <param name="fileList">物理ファイルエントリのリスト</param>
        /// <returns>旧ORIGINALエントリ</returns>
        public LayoutFileEntry GetOrignalFileEntry( ArrayList fileList , BDROM_FILETYPE fileType , VirtualPackageAsset vpAsset )
        {
            // Picks, among layout entries sharing one file name, the one placed in the fixed
            // directory for fileType. A single candidate is returned as is, without checking its
            // directory. Returns null for a null vpAsset, a null or empty list, or an UNKNOWN
            // type.
            LayoutFileEntry currentEntry = null;

            // VirtualPackageAssetのインスタンスが存在しない場合はnullを返す
            if ( null == vpAsset )
            {
                return currentEntry;
            }

            // 引数チェック
            if ( null == fileList || 0 == fileList.Count || BDROM_FILETYPE.UNKNOWN == fileType )
            {
                return currentEntry;
            }

            // With exactly one candidate there is nothing to choose, so even types with no
            // directory case, such as M2TS, SOUND or FONT, succeed here.
            if ( 1 == fileList.Count )
            {
                currentEntry = (LayoutFileEntry)fileList[0];
            }
            else
            {
                LayoutDirEntry rootFileEntry;
                // Each type is mapped to the VP directory whose children are compared. Types
                // without a case give null when several candidates exist.
                switch ( fileType )
                {
                    case BDROM_FILETYPE.INDEX:
                    case BDROM_FILETYPE.MOVIEOBJECT:
                        rootFileEntry = vpAsset.GetDirEntry( (int)DefaultDiscEntryID.BDMV );
                        break;
                    case BDROM_FILETYPE.PLAYLIST:
                        rootFileEntry = vpAsset.GetDirEntry( 4 );
                        break;
                    case BDROM_FILETYPE.CLIPINF:
                        rootFileEntry = vpAsset.GetDirEntry( 5 );
                        break;
                    case BDROM_FILETYPE.BDJO:
                        rootFileEntry = vpAsset.GetDirEntry( 9 );
                        break;
                    case BDROM_FILETYPE.JAR:
                        rootFileEntry = vpAsset.GetDirEntry( 10 );
                        break;
                    default :
                        return null;
                }

                // A candidate is chosen when its FileID equals the DirID of a child of that
                // directory. The break leaves only the inner loop, so when several children match,
                // the last matching child decides. No match leaves null.
                foreach ( LayoutDirEntry dirEntry in rootFileEntry.DirList )
                {
                    foreach ( LayoutFileEntry fileEntry in fileList )
                    {
                        if ( dirEntry.DirID == fileEntry.FileID )
                        {
                            currentEntry = fileEntry;
                            break;
                        }
                    }
                }
            }

            return currentEntry;
        }

        /// <summary>
        /// 物理ファイルエントリソート
        /// </summary>
        /// <param name="interGroupAsset"></param>
        /// <param name="virtualPackageAsset"></param>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="layoutLayerAsset"></param>
        /// <returns></returns>
        public AuthAppResult SortingPhysicalFileEntry
            ( InterleaveGroupingAsset interGroupAsset , 
            VirtualPackageAsset virtualPackageAsset , 
            LayoutFileEntryListAsset layoutFileEntryListAsset , 
            LayoutLayerAsset layoutLayerAsset )
        {
            // Rebuilds interGroupAsset so physical files appear in a fixed category order. If the
            // result exceeds one layer, it switches to two layers and places the layer break. It
            // always returns Success; a failure during the break search is swallowed. The asset is
            // first forced to one layer, which removes second-layer AACS entries left from an
            // earlier run, so each call starts from the same state.
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
            DataTable physicalFileEntryTable =  new DataTable();
            // A DataTable lets files be picked by base directory and sorted by name through Select
            // filters. FileID is the primary key so that Rows.Find works in
            // SetParentDefaultDiscEntryID; a file listed in two groups makes Rows.Add throw a
            // constraint error.
            DataColumn fileIDColumn = physicalFileEntryTable.Columns.Add( "FileID" , typeof(int) );
            fileIDColumn.Unique = true;
            physicalFileEntryTable.PrimaryKey = new DataColumn[] { fileIDColumn };
            physicalFileEntryTable.Columns.Add( "FileName" , typeof(string) );
            physicalFileEntryTable.Columns.Add( "DiscEntryID" , typeof(int) );
            physicalFileEntryTable.Columns.Add( "IsUser" , typeof(bool) );

            // レイヤー数を1Layerに設定
            SetNumOfLayersValue( 1, layoutLayerAsset, layoutFileEntryListAsset, virtualPackageAsset, interGroupAsset );
            
            // 物理ファイル登録
            // InterleaveGroupを参照し、物理ファイルのみテーブルに設定する
            ArrayList fileIDList = new ArrayList();
            // Only files already in an interleave group count as physical files. Their entries are
            // read now, before the groups are cleared and rebuilt below.
            ArrayList interGroupList = interGroupAsset.InterleaveGroupList;
            foreach ( LayoutGroupEntry groupEntry in interGroupList )
            {
                ArrayList aryInterBox = groupEntry.FileIDList;
                foreach ( int ID in aryInterBox )
                {
                    fileIDList.Add( layoutFileEntryListAsset[ID] );
                }
            }

            foreach ( LayoutFileEntry fileEntry in fileIDList )
            {
                // DiscEntryID is left empty here and filled by SetParentDefaultDiscEntryID. Rows
                // for files missing from the VP tree stay DBNull and match none of the DiscEntryID
                // filters below.
                DataRow row = physicalFileEntryTable.NewRow();
                row["FileID"] = fileEntry.FileID;
                row["FileName"] = fileEntry.FileName;
                row["IsUser"] = fileEntry.IsUser;

                physicalFileEntryTable.Rows.Add( row );
            }

            // VirtualPackageからDiscDirEntryを取得
            LayoutDirEntry discDirEntry = virtualPackageAsset.VirtualPackageDir;

            // 各物理ファイルエントリに親ディレクトリのDiscEntryIDを設定する。
            SetParentDefaultDiscEntryID( DefaultDiscEntryID.UNKNOWN , discDirEntry , ref physicalFileEntryTable );

            // InterleaveGrouping初期化
            interGroupAsset.InterleaveGroupList.Clear();

            // index.bdmv / MovieObject.bdmv
            ArrayList bdmvList = new ArrayList();
            // From here the groups are rebuilt from scratch out of the category lists. The two
            // BDMV files are taken by the fixed FileIDs 2 and then 3, so their order does not
            // depend on names. Most other lists are sorted by FileName through Select's sort
            // argument.
            DataRow[] rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BDMV + " and FileID=" + 2 );
            foreach ( DataRow row in rows )
            {
                bdmvList.Add( row["FileID"] );
            }
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BDMV + " and FileID=" + 3 );
            foreach ( DataRow row in rows )
            {
                bdmvList.Add( row["FileID"] );
            }

            // PlayList File
            ArrayList playListList = new ArrayList();
            // Name order puts playlists in number order, for example "00001.mpls" before
            // "00002.mpls", because the names are zero-padded.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.PLAYLIST , "FileName" );
            foreach ( DataRow row in rows )
            {
                playListList.Add( row["FileID"] );
            }

            // ClipInfo File
            ArrayList clipInfoList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.CLIPINF , "FileName" );
            foreach ( DataRow row in rows )
            {
                clipInfoList.Add( row["FileID"] );
            }

            // Stream File
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.STREAM , "FileName" );
            // Stream files are not kept as one flat list. GetStreamFileEntryList turns them into
            // ready-made groups that follow clip relations such as angles and seamless
            // connections.
            ArrayList streamList = GetStreamFileEntryList( layoutFileEntryListAsset, rows );

            // FontIndex
            ArrayList FontIndexList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.AUXDATA , "FileName" );
            foreach ( DataRow row in rows )
            {
                // "dvb.fontindex" is moved to the front of the AUXDATA files; the rest keep name
                // order behind it.
                if ( "dvb.fontindex" == (string)row["FileName"] )
                {
                    FontIndexList.Insert( 0 , row["FileID"] );
                }
                else
                {
                    FontIndexList.Add( row["FileID"] );
                }
            }

            // META
            ArrayList metaList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.META , "FileName" );
            foreach ( DataRow row in rows )
            {
                metaList.Add( row["FileID"] );
            }

            // BD-J Object
            ArrayList bdjList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BDJO , "FileName" );
            foreach ( DataRow row in rows )
            {
                bdjList.Add( row["FileID"] );
            }

            // JAR
            ArrayList jarList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.JAR , "FileName" );
            foreach ( DataRow row in rows )
            {
                jarList.Add( row["FileID"] );
            }

            // CERTIFICATE
            ArrayList certificateList = new ArrayList();
            // FileID 12 is placed first among the certificate files, then the rest by name. The
            // same ID is sized as the 1024-byte id file in GetFileSizeByFileEntry.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.CERTIFICATES + 
                                                    " and FileID=" + 12 );
            foreach ( DataRow row in rows )
            {
                certificateList.Add( row["FileID"] );
            }
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.CERTIFICATES +
                                                    " and FileID<>" + 12, "FileName" );
            foreach ( DataRow row in rows )
            {
                certificateList.Add( row["FileID"] );
            }

            // AACS (CPS Unit、Content Certificate、Content Hash Table以外)
            ArrayList AACSList = new ArrayList();
            // The Content000/Content001 certificates, their hash tables and every "CPSUnit" file
            // are kept out of this list. The 000 files and CPSUnit files go into metaListCPS
            // below, and the 001 files are placed only when two layers are needed.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.AACS + 
                                                    " and FileName<>'Content000.cer' and FileName<>'ContentHash000.tbl'" +
                                                    " and FileName<>'Content001.cer' and FileName<>'ContentHash001.tbl'" +
                                                    " and FileName NOT LIKE 'CPSUnit%'", "FileName" );
            foreach ( DataRow row in rows )
            {
                AACSList.Add( row["FileID"] );
            }

            // BACKUP
            ArrayList backupList = new ArrayList();
            // The backup files are taken by the fixed FileIDs 16 and then 17, keeping that order
            // regardless of names.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP + " and FileID=" + 16 );
            foreach ( DataRow row in rows )
            {
                backupList.Add( row["FileID"] );
            }
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP + " and FileID=" + 17 );
            foreach ( DataRow row in rows )
            {
                backupList.Add( row["FileID"] );
            }

            // BACKUP PlayList
            ArrayList backupPlayListList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP_PLAYLIST , "FileName" );
            foreach ( DataRow row in rows )
            {
                backupPlayListList.Add( row["FileID"] );
            }

            // BACKUP ClipInfo
            ArrayList backupClipInfoList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP_CLIPINF , "FileName" );
            foreach ( DataRow row in rows )
            {
                backupClipInfoList.Add( row["FileID"] );
            }

            // BACKUP BD-J Object
            ArrayList backupBdjList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP_BDJO , "FileName" );
            foreach ( DataRow row in rows )
            {
                backupBdjList.Add( row["FileID"] );
            }

            // BACKUP JAR
            ArrayList backupJarList = new ArrayList();
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.BACKUP_JAR , "FileName" );
            foreach ( DataRow row in rows )
            {
                backupJarList.Add( row["FileID"] );
            }

            // BACKUP CERTIFICATE
            ArrayList backupCertificateList = new ArrayList();
            // Same scheme as the main certificates: FileID 14 first, then the rest by name.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.CERTIFICATES_BACKUP + 
                                                    " and FileID=" + 14 );
            foreach ( DataRow row in rows )
            {
                backupCertificateList.Add( row["FileID"] );
            }
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.CERTIFICATES_BACKUP +
                                                    " and FileID<>" + 14, "FileName" );
            foreach ( DataRow row in rows )
            {
                backupCertificateList.Add( row["FileID"] );
            }

            // AACSMetadata (CPS Unit、Content Certificate、Content Hash Table以外)
            ArrayList AACSMetadataList = new ArrayList();
            // The DUPLICATE directory gets the same split as AACS, giving a second copy of the
            // AACS layout at the end of the disc order.
            rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.DUPLICATE + 
                                                    " and FileName<>'Content000.cer' and FileName<>'ContentHash000.tbl'" +
                                                    " and FileName<>'Content001.cer' and FileName<>'ContentHash001.tbl'" +
                                                    " and FileName NOT LIKE 'CPSUnit%'", "FileName" );
            foreach ( DataRow row in rows )
            {
                AACSMetadataList.Add( row["FileID"] );
            }

            // ユーザーファイル
            ArrayList userFileList = new ArrayList();
            // User files outside the META, AUXDATA and JAR directories form their own group after
            // the navigation files.
            rows = physicalFileEntryTable.Select( "IsUser=true and DiscEntryID<>" + (int)DefaultDiscEntryID.META +
                                                    " and DiscEntryID<>" + (int)DefaultDiscEntryID.AUXDATA +
                                                    "and DiscEntryID<>" + (int)DefaultDiscEntryID.JAR );
            foreach ( DataRow row in rows )
            {
                userFileList.Add( row["FileID"] );
            }

            // AACS (CPS Unit、Content Certificate、Content Hash Table)
            ArrayList metaListCPS = new ArrayList();
            // "CPSUnit%" is a LIKE pattern, so every name starting with "CPSUnit" matches.
            // Together with Content000.cer and ContentHash000.tbl these are the AACS files placed
            // ahead of everything else.
            rows = physicalFileEntryTable.Select(
                "DiscEntryID=" + (int)DefaultDiscEntryID.AACS +
                " and (FileName='Content000.cer' or " +
                "FileName='ContentHash000.tbl' or " +
                "FileName LIKE 'CPSUnit%')", "FileName" );
            foreach ( DataRow row in rows )
            {
                metaListCPS.Add( row["FileID"] );
            }

            // AACSMetadata (CPS Unit、Content Certificate、Content Hash Table)
            ArrayList metaListAACSMetadata = new ArrayList();
            rows = physicalFileEntryTable.Select(
                "DiscEntryID=" + (int)DefaultDiscEntryID.DUPLICATE +
                " and (FileName='Content000.cer' or " +
                "FileName='ContentHash000.tbl' or " +
                "FileName LIKE 'CPSUnit%')", "FileName" );
            foreach ( DataRow row in rows )
            {
                metaListAACSMetadata.Add( row["FileID"] );
            }

            // AACS
            if ( metaListCPS.Count > 0 || AACSList.Count > 0 )
            {
                // Groups are appended in this order: AACS, navigation files, user files, stream
                // groups, backup, then the AACS metadata copy. A category with no files adds no
                // group. The layer sums below read files in group order, so this order decides
                // what lands on Layer 0 first.
                LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                entry.AddFileEntries( (int[])metaListCPS.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])AACSList.ToArray( typeof( int ) ) );
            }
            // BDMV、PlayList、ClipInfo、FontIndex、META、BD-J Object、JAR、CERTIFICATE
            if ( bdmvList.Count > 0 || playListList.Count > 0 ||
                 clipInfoList.Count > 0 || FontIndexList.Count > 0 ||
                 metaList.Count > 0 || bdjList.Count > 0 ||
                 jarList.Count > 0 || certificateList.Count > 0 )
            {
                // Navigation files share one group, in the order the lists were built: BDMV,
                // playlists, clip infos, font index, META, BD-J objects, jars, certificates.
                LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                entry.AddFileEntries( (int[])bdmvList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])playListList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])clipInfoList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])FontIndexList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])metaList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])bdjList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])jarList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])certificateList.ToArray( typeof( int ) ) );
            }
            // ユーザーファイル
            if ( userFileList.Count > 0 )
            {
                // All user files go into a single group, in the order Select returned them.
                LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                entry.AddFileEntries( (int[])userFileList.ToArray( typeof( int ) ) );
            }
            // Stream File
            if ( streamList.Count > 0 )
            {
                LayoutGroupEntry entry = null;
                foreach ( LayoutGroupEntry grpEntry in streamList )
                {
                    // Each stream group keeps the group type chosen in GetGroupUnitEntryList, and
                    // its file order is copied as is.
                    entry = interGroupAsset.AddGroup( grpEntry.GroupType );
                    entry.AddFileEntries( (int[])grpEntry.FileIDList.ToArray( typeof( int ) ) );
                }
            }
            // BACKUP
            if ( backupList.Count > 0 || backupPlayListList.Count > 0 ||
                 backupClipInfoList.Count > 0 || backupBdjList.Count > 0 ||
                 backupJarList.Count > 0 || backupCertificateList.Count > 0 )
            {
                // The backup lists share one group, mirroring the order of the main navigation
                // group.
                LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                entry.AddFileEntries( (int[])backupList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])backupPlayListList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])backupClipInfoList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])backupBdjList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])backupJarList.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])backupCertificateList.ToArray( typeof( int ) ) );
            }
            // AACSMetadata
            if ( AACSMetadataList.Count > 0 || metaListAACSMetadata.Count > 0 )
            {
                // The DUPLICATE Content000/CPSUnit files come before the other DUPLICATE files in
                // this group, as in the AACS group.
                LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                entry.AddFileEntries( (int[])metaListAACSMetadata.ToArray( typeof( int ) ) );
                entry.AddFileEntries( (int[])AACSMetadataList.ToArray( typeof( int ) ) );
            }

            // レイヤーサイズ値チェック
            ulong size = GetFileSizeByLayer1( layoutFileEntryListAsset , interGroupAsset , layoutLayerAsset , false );

            // ２レイヤーの場合
            if ( layoutLayerAsset.LayerMaxSize < size )
            {
                // Switching to two layers adds Content001.cer and ContentHash001.tbl under both
                // AACS and DUPLICATE through SetNumOfLayersValue. These new entries are not in the
                // table yet, so rows are added for them next.
                SetNumOfLayersValue( 2 , layoutLayerAsset , layoutFileEntryListAsset , virtualPackageAsset , interGroupAsset );

                // Layer1用のAACSファイルの情報をテーブルに追加
                ArrayList fileEntryList = new ArrayList();
                // Both copies of each name are found, because GetBDFileEntryByName matches by name
                // across directories.
                fileEntryList.AddRange( layoutFileEntryListAsset.GetBDFileEntryByName( "Content001.cer" ) );
                fileEntryList.AddRange( layoutFileEntryListAsset.GetBDFileEntryByName( "ContentHash001.tbl" ) );

                foreach ( LayoutFileEntry fileEntry in fileEntryList )
                {
                    DataRow row = physicalFileEntryTable.NewRow();

                    row["FileID"]     = fileEntry.FileID;
                    row["FileName"]   = fileEntry.FileName;
                    row["IsUser"]     = fileEntry.IsUser;

                    physicalFileEntryTable.Rows.Add( row );
                }

                // Only the AACS directory is re-tagged here; the copies in its DUPLICATE folder
                // take the DUPLICATE DiscEntryID on the way.
                SetParentDefaultDiscEntryID( DefaultDiscEntryID.AACS , virtualPackageAsset.GetDirEntry( (int)DefaultDiscEntryID.AACS ) , ref physicalFileEntryTable );

                // AACS Layer 1への配置
                ArrayList contentCertList = new ArrayList();
                // The new AACS 001 files are taken out of whatever group the project put them in,
                // so they can be placed explicitly below.
                rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.AACS +
                                                        " and (FileName='Content001.cer' or " +
                                                        "FileName='ContentHash001.tbl')" , "FileName" );
                foreach ( DataRow row in rows )
                {
                    contentCertList.Add( row["FileID"] );
                    interGroupAsset.RemoveFileEntryGroup( (int)row["FileID"] );
                }

                // AACSMetadata Layer 1への配置
                ArrayList contentCertListAACSMetadata = new ArrayList();
                rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.DUPLICATE +
                                                        " and (FileName='Content001.cer' or " +
                                                        "FileName='ContentHash001.tbl')" , "FileName" );
                foreach ( DataRow row in rows )
                {
                    contentCertListAACSMetadata.Add( row["FileID"] );
                    interGroupAsset.RemoveFileEntryGroup( (int)row["FileID"] );
                }

                // The DUPLICATE 001 copies go into a group ahead of the stream files moved below;
                // the AACS 001 copies go into a group after them.
                if ( contentCertListAACSMetadata.Count > 0 )
                {
                    LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                    entry.AddFileEntries( (int[])contentCertListAACSMetadata.ToArray( typeof( int ) ) );
                }

                // Layer 1へ移すStream File用のグループ
                LayoutGroupEntry sortGroup = null;
                // An empty group is created only when there are stream files. Files are moved into
                // it one at a time until the two layers balance.
                if ( streamList.Count > 0 )
                {
                    sortGroup = interGroupAsset.AddGroup( InterGroupType.Interleave );
                }

                // This group follows sortGroup, so the AACS 001 files end up on Layer 1 after the
                // moved streams.
                if ( contentCertList.Count > 0 )
                {
                    LayoutGroupEntry entry = interGroupAsset.AddGroup( InterGroupType.Interleave );
                    entry.AddFileEntries( (int[])contentCertList.ToArray( typeof( int ) ) );
                }

                // The DUPLICATE copy of Content001.cer becomes the provisional break file, so
                // Layer 0 ends just before it until a stream file is chosen. The query must find
                // that copy, or indexing rows[0] throws.
                rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.DUPLICATE +
                                                        " and (FileName='Content001.cer')" , "FileName" );
                layoutLayerAsset.LayerBreakFileID = (uint)(int)rows[0]["FileID"];

                if ( null != sortGroup )
                {
                    // Stream rows are walked from the last name backward. Each file is moved to
                    // the front of sortGroup, which was added after the provisional break, so
                    // sortGroup keeps name order while Layer 0 loses files from its end.
                    rows = physicalFileEntryTable.Select( "DiscEntryID=" + (int)DefaultDiscEntryID.STREAM, "FileName" );
                    if ( rows.Length > 0 )
                    {
                        ulong size2 = 0;
                        for ( int intRow = rows.Length - 1; intRow >= 0; intRow-- )
                        {
                            DataRow row = rows[intRow];

                            // A stream file with no group is skipped and Layer 0 keeps its current
                            // size.
                            LayoutGroupEntry streamGroup = interGroupAsset.GetGroupEntryByFileID( (int)row["FileID"] );
                            if ( null != streamGroup )
                            {
                                interGroupAsset.RemoveFileEntryGroup( streamGroup.GroupType, streamGroup.GroupID, (int)row["FileID"] );
                                sortGroup.AddFileEntry( 0, (int)row["FileID"] );

                                // Both sums are read again after each move, because a move changes
                                // both layers.
                                size = GetFileSizeByLayer1( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );
                                size2 = GetFileSizeByLayer2( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );

                                // offset is the margin by which Layer 0 must exceed Layer 1. It is
                                // 8388608 bytes only when LayerMaxSizeGB is 0, otherwise 0.
                                ulong offset = ( layoutLayerAsset.LayerMaxSizeGB == 0F ) ? 8388608UL : 0UL;
                                // Moving stops once Layer 0 fits and is larger than Layer 1 by
                                // more than offset.
                                if ( size < layoutLayerAsset.LayerMaxSize && size > size2 + offset )
                                {
                                    break;
                                }
                                else if ( size < layoutLayerAsset.LayerMaxSize )
                                {
                                    // Layer 0 fits, but moving whole files can no longer balance
                                    // the layers: Layer 1 is already larger, or it is over the
                                    // limit. The break is then placed inside this stream file by
                                    // PTS. When Layer 0 does not fit yet, the walk simply moves
                                    // the next file.
                                    if ( size < size2 || size2 > layoutLayerAsset.LayerMaxSize )
                                    {
                                        // The entry's TitleName is the clip BD-ID. A missing clip
                                        // ends the search and leaves the provisional whole-file
                                        // break in place.
                                        LayoutFileEntry fileEntry = GetLayoutFileEntry( layoutFileEntryListAsset, (int)row["FileID"] );
                                        ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfoByBDID(int.Parse(fileEntry.TitleName));
                                        if ( null == clipInfo ) break;

                                        // The clip helper gives the frame rate and presentation
                                        // range needed to turn byte counts into PTS values.
                                        ClipStreamLib clipLib = new ClipStreamLib( m_projectMng, clipInfo );

                                        try
                                        {
                                            TCFrameMode VSFrameRate = clipLib.GetVideoStreamFrameRate();
                                            ulong startPTS = clipLib.GetPresentationStartPTS();
                                            ulong endPTS = clipLib.GetPresentationEndPTS();
                                            ulong fileSize = GetFileSizeByFileEntry( fileEntry );

                                            // レイヤーブレイクとなるStream FileをAACSMetadataのグループへ移す
                                            LayoutGroupEntry metadataGroup = interGroupAsset.GetGroupEntryByFileID( (int)contentCertListAACSMetadata[0] );
                                            // The file leaves sortGroup for the front of the
                                            // DUPLICATE metadata group and becomes the break file
                                            // with IsLayerBreakByPTS set, so the layer sums split
                                            // it by PTS from now on. contentCertListAACSMetadata
                                            // must hold at least one ID here.
                                            interGroupAsset.RemoveFileEntryGroup( sortGroup.GroupType, sortGroup.GroupID, (int)row["FileID"] );
                                            metadataGroup.AddFileEntry( 0, (int)row["FileID"] );
                                            layoutLayerAsset.LayerBreakFileID = (uint)(int)row["FileID"];
                                            layoutLayerAsset.IsLayerBreakByPTS = true;

                                            // size excludes this file and size2 includes it. (size
                                            // + size2) / 2 - size is the number of bytes that
                                            // would move from Layer 1 to Layer 0 to even the
                                            // layers, and 38797312 is then added. Example: size
                                            // 20,000,000,000 and size2 30,000,000,000 give
                                            // 5,000,000,000 + 38,797,312 = 5,038,797,312.
                                            ulong insertLayertBreakSTC = ( size + size2 ) / 2 - size + 38797312UL;

                                            // The byte offset is raised to at least two thirds of
                                            // the room left on Layer 0. Example: LayerMaxSize
                                            // 25,000,000,000 and size 20,000,000,000 give
                                            // 3,333,333,333, which is below 5,038,797,312, so the
                                            // larger value stays.
                                            insertLayertBreakSTC = Math.Max( insertLayertBreakSTC, ( layoutLayerAsset.LayerMaxSize - size ) * 2 / 3 );
                                            // Turns a byte count into a PTS offset by assuming
                                            // bytes are spread evenly over the presentation time,
                                            // and adds it to the clip's presentation start, as the
                                            // break PTS is the clip's own PTS.
                                            // Example: a 90,000,000-tick clip of 10,000,000,000
                                            // bytes with 3,333,333,333 bytes before the break
                                            // gives startPTS + 30,000,000 ticks. The multiplication
                                            // is done before the division so that whole-tick
                                            // precision is kept.
                                            ulong layerBreakPTS = startPTS + ( endPTS - startPTS ) * insertLayertBreakSTC / fileSize;
                                            // The PTS is turned into a timecode and snapped to a
                                            // valid one for the clip's frame rate before
                                            // SetPTSTimeCode stores it.
                                            TimeCode timeCode = TimeConverter.PTSToTimeCode( layerBreakPTS, VSFrameRate, false );
                                            timeCode = TimeConverter.ConvertToValidTimeCode( timeCode, VSFrameRate, false );

                                            // SetPTSTimeCode clamps the value to the clip's
                                            // presentation start and end and writes it into
                                            // LayerBreakPTS, which the layer sums then read.
                                            SetPTSTimeCode( layoutFileEntryListAsset, ref layoutLayerAsset, timeCode, false );

                                            size = GetFileSizeByLayer1( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );
                                            size2 = GetFileSizeByLayer2( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );

                                            // Nudge the break until Layer 0 is larger than Layer 1
                                            // by at least offset and neither layer exceeds
                                            // LayerMaxSize. Each pass re-reads both sizes, because
                                            // the snapped timecode moves the break by whole
                                            // frames, not by exact bytes. A step against the
                                            // previous one comes back to a break already tried, so
                                            // no break meets the condition (as when the content is
                                            // larger than both layers): the nudging ends there, and
                                            // the callers' size check reports what does not fit.
                                            bool isMovedLater = false;
                                            bool isMovedEarlier = false;
                                            while ( size < size2 + offset || ( size2 > layoutLayerAsset.LayerMaxSize || size > layoutLayerAsset.LayerMaxSize ) )
                                            {
                                                // Each step moves the break by the PTS span of
                                                // 8388608 bytes at the clip's average rate. Example:
                                                // a 90,000,000-tick clip of 10,000,000,000 bytes
                                                // gives 90,000,000 * 8,388,608 / 10,000,000,000 =
                                                // 75,497 ticks per step after integer division.
                                                ulong addSeamlessLayerBreakSize = 8388608UL;
                                                //Layer_size = 0GBの場合はoffset単位で調整
                                                if ( 0F == layoutLayerAsset.LayerMaxSizeGB )
                                                {
                                                    addSeamlessLayerBreakSize = offset;
                                                    // With LayerMaxSizeGB 0 the step equals offset, and
                                                    // the loop ends once the margin is met, so the layer
                                                    // limits alone do not keep it going.
                                                    if ( size > size2 + offset )
                                                    {
                                                        break;
                                                    }
                                                }

                                                // While Layer 0 has room, the break moves later,
                                                // which grows Layer 0; otherwise it moves earlier,
                                                // which shrinks it.
                                                if ( layoutLayerAsset.LayerMaxSize > size )
                                                {
                                                    if ( isMovedEarlier ) break;
                                                    isMovedLater = true;
                                                    layerBreakPTS += ( endPTS - startPTS ) * addSeamlessLayerBreakSize / fileSize;
                                                }
                                                else
                                                {
                                                    // Moving earlier after a later move would revisit a
                                                    // break already tried, so the loop stops.
                                                    if ( isMovedLater ) break;
                                                    isMovedEarlier = true;
                                                    // Not below PTS 0: a wrapped value would put the
                                                    // break at the clip's end, to move earlier for ever.
                                                    layerBreakPTS -= Math.Min( layerBreakPTS, ( endPTS - startPTS ) * addSeamlessLayerBreakSize / fileSize );
                                                }

                                                timeCode = TimeConverter.PTSToTimeCode( layerBreakPTS, VSFrameRate, false );
                                                timeCode = TimeConverter.ConvertToValidTimeCode( timeCode, VSFrameRate, false );
                                                SetPTSTimeCode( layoutFileEntryListAsset, ref layoutLayerAsset, timeCode, false );

                                                size = GetFileSizeByLayer1( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );
                                                size2 = GetFileSizeByLayer2( layoutFileEntryListAsset, interGroupAsset, layoutLayerAsset, false );
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // Only one stream file is ever split. The backward walk
                                        // ends after it, whether the search met its targets,
                                        // stopped, or threw into the empty catch.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The table and its key column are disposed on the normal path; an exception above
            // skips this step.
            if ( null != physicalFileEntryTable )           physicalFileEntryTable.Dispose();
            if ( null != fileIDColumn )                     fileIDColumn.Dispose();

            return result;
        }

        /// <summary>
        /// レイヤー枚数情報設定処理
        /// </summary>
        /// <param name="NumOfLayers"></param>
        /// <param name="layerAsset"></param>
        /// <param name="fileEntryListAsset"></param>
        /// <param name="vpAsset"></param>
        /// <param name="interGroupAsset"></param>
        public void SetNumOfLayersValue( uint NumOfLayers, LayoutLayerAsset layerAsset , LayoutFileEntryListAsset fileEntryListAsset , VirtualPackageAsset vpAsset , InterleaveGroupingAsset interGroupAsset)
        {
            // Adds or removes the second-layer AACS files (Content001.cer and ContentHash001.tbl
            // under both AACS and DUPLICATE) only when the count actually changes, then stores the
            // count. A count other than 1 or 2 changes no entries but is still stored.
            if ( NumOfLayers != layerAsset.NumberOfLayer )
            {
                if ( 1 == NumOfLayers ) 
                {
                    // Removal also repairs LayerBreakFileID when it pointed at a removed file; see
                    // the remove helper.
                    RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.AACS , "Content001.cer" , layerAsset , fileEntryListAsset , vpAsset , interGroupAsset );
                    RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.AACS , "ContentHash001.tbl" , layerAsset , fileEntryListAsset , vpAsset , interGroupAsset );
                    RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.DUPLICATE, "Content001.cer" , layerAsset , fileEntryListAsset , vpAsset , interGroupAsset );
                    RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.DUPLICATE, "ContentHash001.tbl" , layerAsset , fileEntryListAsset , vpAsset , interGroupAsset );
                }
                else if ( 2 == NumOfLayers )
                {
                    // The DUPLICATE pair is added before the AACS pair. Each new file gets an
                    // entry, a VP directory slot and a group.
                    AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.DUPLICATE, "Content001.cer" , fileEntryListAsset , vpAsset , interGroupAsset );
                    AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.DUPLICATE, "ContentHash001.tbl" , fileEntryListAsset , vpAsset , interGroupAsset );
                    AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.AACS , "Content001.cer" , fileEntryListAsset , vpAsset , interGroupAsset );
                    AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( (int)DefaultDiscEntryID.AACS , "ContentHash001.tbl" , fileEntryListAsset , vpAsset , interGroupAsset );
                }
            }
            // Stored even when unchanged, so the caller's value always ends up in the asset.
            layerAsset.NumberOfLayer = NumOfLayers;
        }

        private void AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( int parentDirEntry , string fileName , LayoutFileEntryListAsset fileEntryListAsset , VirtualPackageAsset vpAsset , InterleaveGroupingAsset interGroupAsset)
        {
            // ファイルエントリ追加
            LayoutFileEntry fileEntry = fileEntryListAsset.AddFileEntry( fileName , null , null, false, false, true );
            // The size comes from the AACS info held by this instance, keyed by file name.
            fileEntry.FileSize = CPSFile.GetAACSFileSize( fileEntry.FileName, m_aacsInfoAsset );

            // vpディレクトリに追加
            vpAsset.AddDirEntry( parentDirEntry , new LayoutDirEntry( fileEntry.FileID , null ) );
            // The project places the new file into an interleave group. SortingPhysicalFileEntry
            // later takes it out again and places it itself.
            m_projectMng.SetInterleaveGrouping(fileEntry.FileID, ref interGroupAsset);

            // ファイルエントリ更新
            fileEntryListAsset[fileEntry.FileID] = fileEntry ;
        }

        private void RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile( int parentDirEntryID , string fileName , LayoutLayerAsset layerAsset , LayoutFileEntryListAsset fileEntryListAsset , VirtualPackageAsset vpAsset , InterleaveGroupingAsset interGroupAsset)
        {
            // ファイルエントリ削除
            ArrayList array = fileEntryListAsset.GetBDFileEntryByName( fileName );
            LayoutDirEntry parentDirEntry;
            // Only entries whose parent directory has parentDirEntryID are removed, so the same
            // name in the other directory survives this call. Each removal drops the file from the
            // entry list, the VP tree and its interleave group.
            foreach ( LayoutFileEntry fileEntry in array )
            {
                parentDirEntry = vpAsset.GetParentDirEntry( fileEntry.FileID );

                // vpから削除
                if ( parentDirEntry.DirID == parentDirEntryID )
                {
                    fileEntryListAsset.RemoveFileEntryByID( fileEntry.FileID );
                    vpAsset.RemoveDirEntry( fileEntry.FileID );
                    interGroupAsset.RemoveFileEntryGroup( fileEntry.FileID );
                }
            }

            // A removed ID is expected to read back as null here. When the break file is gone, the
            // break moves to the first physical file; with no physical files left, the asset falls
            // back to one layer with break ID 0.
            if ( null == fileEntryListAsset[ (int)layerAsset.LayerBreakFileID ] )
            {
                ArrayList resultFileEntryList = GetPhysicalFileEntryList( interGroupAsset , fileEntryListAsset );
                if ( 0 == resultFileEntryList.Count )
                {
                    layerAsset.NumberOfLayer = 1;
                    layerAsset.LayerBreakFileID = 0;
                }
                else
                {
                    layerAsset.LayerBreakFileID = (uint)((LayoutFileEntry)resultFileEntryList[0]).FileID;
                }
            }
        }

        private ArrayList GetPhysicalFileEntryList( InterleaveGroupingAsset interGroupAsset , LayoutFileEntryListAsset fileEntryListAsset )
        {
            // Flattens the groups into entries, in group order and then file order within each
            // group. Each group ID is looked up in fileEntryListAsset.
            ArrayList resultPhysicalFileEntryList = new ArrayList();
            ArrayList interGroupList = interGroupAsset.InterleaveGroupList;
            foreach ( LayoutGroupEntry groupEntry in interGroupList )
            {
                ArrayList aryInterBox = groupEntry.FileIDList;
                foreach ( int ID in aryInterBox )
                {
                    resultPhysicalFileEntryList.Add( GetLayoutFileEntry( fileEntryListAsset , ID ) );
                }
            }
            return resultPhysicalFileEntryList;
        }

        private ArrayList GetStreamFileEntryList( LayoutFileEntryListAsset layoutFileEntryListAsset, DataRow[] streamTable )
        {
            // Returns stream groups built from clip relations. When the project yields no relation
            // info, the list stays empty and SortingPhysicalFileEntry adds no stream group.
            ArrayList streamEntriesList = new ArrayList();
            
            // Stream files data - relevance-stream information
            ArrayList relevanceStreamFileEntriesList = GetRelevanceStreamFileEntryList();

            // A null or empty relation list skips grouping, so the rows passed in are not read at
            // all.
            if ( null != relevanceStreamFileEntriesList && 0 < relevanceStreamFileEntriesList.Count )
            {
                streamEntriesList = GetGroupUnitEntryList( layoutFileEntryListAsset, streamTable, relevanceStreamFileEntriesList );
            }

            return streamEntriesList;
        }

        private ArrayList GetRelevanceStreamFileEntryList()
        {
            // Builds one RelevanceStreamInfo per clip BD-ID, holding the clips that must sit with
            // it (CurrentClipList: angles and multi-clip entries) and the clips that follow it
            // seamlessly (NextClipList). Clips used by no play item or sub play item come first,
            // in clip ID order. Playlists then add main-path and sub-path clips in play order,
            // merged by BD-ID through AddRelevanceStreamInfo, and a final pass joins entries that
            // lead to the same next clip.
            ArrayList relevanceStreamFileEntriesList = new ArrayList();

            //// Get and sort the Clip-info objects
            ArrayList allClipInfoObjectList = m_projectMng.GetAllClipInfo();

            //// Sorted Clip-info list
            //// Key = ClipInfo ID
            SortedList clipInfoObjectSortedList = new SortedList();

            foreach ( ClipInfo clipInfoObject in allClipInfoObjectList )
            {
                // Keyed by the project ID that play items refer to through ClipInfoID. A repeated
                // ID makes SortedList.Add throw.
                clipInfoObjectSortedList.Add( clipInfoObject.ID, clipInfoObject );
            }

            allClipInfoObjectList = null;

            //// Get the single clip-info objects (single stream files)
            //
            // A Clip-Info that is referred to from neither PlayItem nor SubPlayItem
            // stands alone, so extract it only by referring to Clip-Info.
            //
            for ( int clipIndex = 0; clipIndex < clipInfoObjectSortedList.Count; clipIndex++ )
            {
                ClipInfo clipInfoObject = (ClipInfo)clipInfoObjectSortedList.GetByIndex( clipIndex );

                // A clip referenced by any play item or sub play item is handled by the playlist
                // passes instead.
                if ( 0 != clipInfoObject.AllPlayItemRefs.Count || 0 != clipInfoObject.AllSubPlayItemRefs.Count ) continue;

                RelevanceStreamInfo relevStreamInfObject = new RelevanceStreamInfo( clipInfoObject.BDID );

                AddRelevanceStreamInfo( relevStreamInfObject, ref relevanceStreamFileEntriesList );
            }

            //// Get the relevance clip-info objects (interleave stream files)
            //
            //  + AddRelevanceStreamInfo(RelevanceStreamInfo , ArrayList)Method
            //    Entries with the same bd-id are merged.
            //
            ArrayList allPlayListObjectList = m_projectMng.GetPlayListAll();
            
            foreach ( PlayList playListObject in allPlayListObjectList )
            {
                //// Mark the relevance clip-info file entries belongs to main path
                for ( int playItemIndex = 0; playItemIndex < playListObject.Number_of_PlayItems; playItemIndex++ )
                {
                    // The info stays null for a play item without a clip, and
                    // AddRelevanceStreamInfo ignores null, so such items add nothing.
                    RelevanceStreamInfo relevStreamInfObject = null;
                    PlayItem playItemObject = playListObject.GetPlayItemByIdx( playItemIndex );

                    if ( playItemObject.HasClip )
                    {
                        // The SortedList is indexed by key, so ClipInfoID must name a clip present
                        // in the project.
                        ClipInfo clipInfoObject = (ClipInfo)clipInfoObjectSortedList[playItemObject.ClipInfoID];
                        relevStreamInfObject = new RelevanceStreamInfo( clipInfoObject.BDID );

                        // Every angle clip is added to CurrentClipList and the entry is marked
                        // Interleave, so the angles are later grouped together.
                        if ( playItemObject.Is_multi_angle )
                        {
                            for ( int angleCount = 0; angleCount < playItemObject.Number_of_angles; angleCount++ )
                            {
                                PlayItem.Angle angleObject = playItemObject.GetAngle( angleCount );

                                ClipInfo angleClipInfoObject = (ClipInfo)clipInfoObjectSortedList[angleObject.ClipInfoID];
                                relevStreamInfObject.CurrentClipList.Add( angleClipInfoObject.BDID );
                                relevStreamInfObject.GroupType = InterGroupType.Interleave;
                            }
                        }

                        // Only a following item joined by a Seamless or SeamlessConcatenated
                        // connection is recorded as next. The next clip is left out when it is the
                        // same clip, so a clip never lists itself.
                        if ( playItemIndex + 1 < playListObject.Number_of_PlayItems )
                        {
                            PlayItem nextItemObject = playListObject.GetPlayItemByIdx( playItemIndex + 1 );

                            if ( nextItemObject.HasClip )
                            {
                                // Other connection conditions leave NextClipList unchanged, so
                                // chains in GetGroupUnitEntryList end there.
                                if ( ConnectionCondition.Seamless == nextItemObject.Connection_condition || ConnectionCondition.SeamlessConcatenated == nextItemObject.Connection_condition )
                                {
                                    ClipInfo nextClipInfoObject = (ClipInfo)clipInfoObjectSortedList[nextItemObject.ClipInfoID];
                                    if ( nextClipInfoObject.BDID != clipInfoObject.BDID )
                                    {
                                        relevStreamInfObject.NextClipList.Add( nextClipInfoObject.BDID );
                                    }

                                    // The next item's angle clips are appended to NextClipList
                                    // after its own clip. GetGroupUnitEntryList follows index 0
                                    // and turns the rest into current clips of the next entry.
                                    if ( nextItemObject.Is_multi_angle )
                                    {
                                        for ( int angleCount = 0; angleCount < nextItemObject.Number_of_angles; angleCount++ )
                                        {
                                            PlayItem.Angle angleObject = nextItemObject.GetAngle( angleCount );

                                            ClipInfo angleClipInfoObject = (ClipInfo)clipInfoObjectSortedList[angleObject.ClipInfoID];
                                            relevStreamInfObject.NextClipList.Add( angleClipInfoObject.BDID );
                                        }
                                    }
                                }
                            }
                        }
                    }

                    AddRelevanceStreamInfo( relevStreamInfObject, ref relevanceStreamFileEntriesList );
                }

                //// Mark the relevance clip-info file entries belongs to sub path
                for ( int subPathCount = 0; subPathCount < playListObject.Number_of_SubPaths; subPathCount++ )
                {
                    SubPath subPathObject = playListObject.GetSubPathByIdx( subPathCount );

                    // exclude text ST sub path
                    if ( SubPathType.OutOfMux_Sync_PiP_MoreES != subPathObject.SubPathType )
                    {
                        // Sub paths of type OutOfMux_Sync_PiP_MoreES are skipped. For the rest,
                        // each sub play item is handled like a play item, with its multi-clip
                        // entries in place of angles.
                        for ( int subPlayItemIndex = 0; subPlayItemIndex < subPathObject.Number_of_SubPlayItems; subPlayItemIndex++ )
                        {
                            RelevanceStreamInfo relevStreamInfObject = null;
                            SubPlayItem subPlayItemObject = subPathObject.GetSubPlayItemByIdx( subPlayItemIndex );

                            if ( subPlayItemObject.HasClip )
                            {
                                ClipInfo clipInfoObject = (ClipInfo)clipInfoObjectSortedList[subPlayItemObject.ClipInfoID];
                                relevStreamInfObject = new RelevanceStreamInfo( clipInfoObject.BDID );

                                if ( subPlayItemObject.IsMultiClipEntries )
                                {
                                    // The loop stops at Number_of_Clip_entries - 1; for example,
                                    // with 3 clip entries, indexes 0 and 1 are read.
                                    for ( int entryCount = 0; entryCount < subPlayItemObject.Number_of_Clip_entries - 1; entryCount++ )
                                    {
                                        SubPlayItem.MultiClipEntries multiClipObject = subPlayItemObject.GetMultiClipEntriesByIdx( entryCount );

                                        ClipInfo multiClipInfoObject = (ClipInfo)clipInfoObjectSortedList[multiClipObject.ClipInfoID];
                                        relevStreamInfObject.CurrentClipList.Add( multiClipInfoObject.BDID );
                                    }
                                }

                                // Sub play items record a next clip only, never the next item's
                                // multi-clip entries.
                                if ( subPlayItemIndex + 1 < subPathObject.Number_of_SubPlayItems )
                                {
                                    SubPlayItem nextItemObject = subPathObject.GetSubPlayItemByIdx( subPlayItemIndex + 1 );

                                    if ( nextItemObject.HasClip )
                                    {
                                        if ( SpConnectionCondition.Seamless == nextItemObject.Sp_Connection_Condition || SpConnectionCondition.SeamlessConcatenated == nextItemObject.Sp_Connection_Condition )
                                        {
                                            ClipInfo nextClipInfoObject = (ClipInfo)clipInfoObjectSortedList[nextItemObject.ClipInfoID];
                                            if ( nextClipInfoObject.BDID != clipInfoObject.BDID )
                                            {
                                                relevStreamInfObject.NextClipList.Add( nextClipInfoObject.BDID );
                                            }
                                        }
                                    }
                                }
                            }

                            AddRelevanceStreamInfo( relevStreamInfObject, ref relevanceStreamFileEntriesList );
                        }
                    }
                }
            }

            //// Update the inteleave groups
            for ( int relevCount = 0; relevCount < relevanceStreamFileEntriesList.Count; relevCount++ )
            {
                // Each entry is compared with later entries that share a next clip with it. Their
                // clip and current clips join its CurrentClipList and it becomes Interleave. Only
                // later entries are compared, so of two such entries the earlier one takes in the
                // later. Example: A and B both followed by C give A.CurrentClipList containing B.
                RelevanceStreamInfo relevStreamInfObject = (RelevanceStreamInfo)relevanceStreamFileEntriesList[relevCount];

                for ( int nextCount = 0; nextCount < relevStreamInfObject.NextClipList.Count; nextCount++ )
                {
                    int nextBDID = (int)relevStreamInfObject.NextClipList[nextCount];
                    for ( int relevCount1 = relevCount + 1; relevCount1 < relevanceStreamFileEntriesList.Count; relevCount1++ )
                    {
                        RelevanceStreamInfo relevStreamInfObject1 = (RelevanceStreamInfo)relevanceStreamFileEntriesList[relevCount1];

                        for ( int nextCount1 = 0; nextCount1 < relevStreamInfObject1.NextClipList.Count; nextCount1++ )
                        {
                            int nextBDID1 = (int)relevStreamInfObject1.NextClipList[nextCount1];

                            if ( nextBDID == nextBDID1 )
                            {
                                // The other entry's own clip is added once; its current clips are
                                // appended without a duplicate check.
                                if ( relevStreamInfObject.ClipBDID != relevStreamInfObject1.ClipBDID && !relevStreamInfObject.CurrentClipList.Contains( relevStreamInfObject1.ClipBDID ) )
                                {
                                    relevStreamInfObject.CurrentClipList.Add( relevStreamInfObject1.ClipBDID );
                                }

                                relevStreamInfObject.CurrentClipList.AddRange( relevStreamInfObject1.CurrentClipList );

                                // The list can only be empty here when both entries are for the
                                // same clip and neither has current clips; the type is then left
                                // as it was.
                                if ( 0 >= relevStreamInfObject.CurrentClipList.Count ) break;

                                relevStreamInfObject.GroupType = InterGroupType.Interleave;

                                // break leaves only the loop over that entry's next clips; the
                                // scan goes on with the next later entry.
                                break;
                            }
                        }
                    }
                }
            }

            allPlayListObjectList = null;
            clipInfoObjectSortedList = null;

            return relevanceStreamFileEntriesList;
        }

        private void AddRelevanceStreamInfo( RelevanceStreamInfo relevStreamInf, ref ArrayList relevStreamList )
        {
            // Merges by ClipBDID. An existing entry gains the current and next clips it lacks,
            // keeping its order, and becomes Interleave if the new one is; otherwise the new entry
            // is appended. Interleave is never turned back into another type here.
            if ( null == relevStreamInf || null == relevStreamList ) return;

            RelevanceStreamInfo updateRelevStreamInf = GetRelevanceStreamInfoByClipBDID( relevStreamList, relevStreamInf.ClipBDID );

            // When merged, the passed object itself is discarded; only its lists and type are
            // copied into the stored entry.
            if ( null != updateRelevStreamInf )
            {
                for ( int count = 0; count < relevStreamInf.CurrentClipList.Count; count++ )
                {
                    int bdID = (int)relevStreamInf.CurrentClipList[count];

                    if ( updateRelevStreamInf.CurrentClipList.Contains( bdID ) ) continue;

                    updateRelevStreamInf.CurrentClipList.Add( bdID );
                }

                for ( int count = 0; count < relevStreamInf.NextClipList.Count; count++ )
                {
                    int bdID = (int)relevStreamInf.NextClipList[count];

                    if ( updateRelevStreamInf.NextClipList.Contains( bdID ) ) continue;

                    updateRelevStreamInf.NextClipList.Add( bdID );
                }
                
                // Only Interleave is carried over, so merging a plain entry never changes the
                // stored type.
                if ( InterGroupType.Interleave == relevStreamInf.GroupType )
                {
                    updateRelevStreamInf.GroupType = relevStreamInf.GroupType;
                }
            }
            else
            {
                relevStreamList.Add( relevStreamInf );
            }
        }

        private RelevanceStreamInfo GetRelevanceStreamInfoByClipBDID( ArrayList relevStreamList, int clipBDID )
        {
            // Linear search; returns the first entry with that ClipBDID, or null when none matches
            // or the list is null.
            RelevanceStreamInfo relevStreamInf = null;

            if ( null != relevStreamList )
            {
                foreach ( RelevanceStreamInfo relevStreamObject in relevStreamList )
                {
                    if ( clipBDID != relevStreamObject.ClipBDID ) continue;

                    relevStreamInf = relevStreamObject;

                    break;
                }
            }

            return relevStreamInf;
        }

        private ArrayList GetGroupUnitEntryList( LayoutFileEntryListAsset fileEntryListAsset, DataRow[] streamTable, ArrayList relevStreamList )
        {
            // Turns relation entries into groups of stream file IDs. Disc stream files are indexed
            // by clip BD-ID, and each file is removed from that index when placed, so no file
            // lands in two groups. For each entry with relations, its clip and current clips form
            // a group; then NextClipList[0] is followed as a chain. Files never placed form one
            // last group in BD-ID order.
            ArrayList groupEntries = new ArrayList();

            // Create a stream file list
            // Key = Clip BD-ID
            SortedList fileEntrySortedList = new SortedList();

            foreach ( DataRow streamFileObject in streamTable )
            {
                LayoutFileEntry fileEntryObject = fileEntryListAsset[(int)streamFileObject["FileID"]];

                // Non-disc stream entries are left out, so they get no stream group here.
                if ( null == fileEntryObject || false == fileEntryObject.IsDisc ) continue;

                // int.Parse(TitleName) is the clip BD-ID. Two disc stream files with the same
                // number make SortedList.Add throw.
                fileEntrySortedList.Add( int.Parse( fileEntryObject.TitleName ), fileEntryObject );
            }

            if ( 0 < fileEntrySortedList.Count )
            {
                //// Create interleave group
                //
                // The interleave group is created based on the relevance stream information
                //
                RelevanceStreamInfo relevStreamObject = null;

                for ( int relevIndex = 0; relevIndex < relevStreamList.Count; relevIndex++ )
                {
                    relevStreamObject = (RelevanceStreamInfo)relevStreamList[relevIndex];

                    // An entry with neither current nor next clips is a lone clip. It is not
                    // grouped here and falls into the last leftover group.
                    if ( 0 >= relevStreamObject.CurrentClipList.Count && 0 >= relevStreamObject.NextClipList.Count ) continue;

                    ArrayList interleaveEntries = new ArrayList();

                    // The SortedList indexer returns null for a missing key, so a clip already
                    // placed or not on disc adds nothing.
                    LayoutFileEntry fileEntryObject = (LayoutFileEntry)fileEntrySortedList[relevStreamObject.ClipBDID];

                    if ( null != fileEntryObject )
                    {
                        interleaveEntries.Add( fileEntryObject.FileID );
                        fileEntrySortedList.Remove( relevStreamObject.ClipBDID );
                    }

                    foreach ( int bdID in relevStreamObject.CurrentClipList )
                    {
                        fileEntryObject = (LayoutFileEntry)fileEntrySortedList[bdID];

                        if ( null != fileEntryObject )
                        {
                            interleaveEntries.Add( fileEntryObject.FileID );
                            fileEntrySortedList.Remove( bdID );
                        }
                    }

                    if ( 0 < interleaveEntries.Count )
                    {
                        InterGroupType groupType = relevStreamObject.GroupType;

                        if ( InterGroupType.Interleave == relevStreamObject.GroupType && 1 == interleaveEntries.Count )
                        {
                            //
                            // A single file is not interleaved,
                            // so it is grouped as a normal interleave group.
                            //
                            groupType = InterGroupType.Interleave;
                        }

                        // Group ID 0 is passed here; SortingPhysicalFileEntry re-adds these groups
                        // through AddGroup rather than using them directly.
                        LayoutGroupEntry groupEntry = new LayoutGroupEntry( 0, groupType, interleaveEntries );
                        groupEntries.Add( groupEntry );
                    }

                    // Next infomation
                    RelevanceStreamInfo nextRelevStreamObject = null;

                    // The chain ends when the next clip's file was already placed or is absent.
                    // Because placed files are removed, a loop of seamless clips stops after one
                    // round.
                    while ( 0 < relevStreamObject.NextClipList.Count )
                    {
                        int bdID = (int)relevStreamObject.NextClipList[0];

                        if ( null == fileEntrySortedList[bdID] ) break;

                        // For an Interleave entry, the next clips of its current clips, such as
                        // angle clips, are appended, so the next entry also receives those
                        // parallel clips.
                        if ( InterGroupType.Interleave == relevStreamObject.GroupType )
                        {
                            for ( int currentCount = 0; currentCount < relevStreamObject.CurrentClipList.Count; currentCount++ )
                            {
                                int currentBdID = (int)relevStreamObject.CurrentClipList[currentCount];

                                RelevanceStreamInfo currentRelevStreamInf = GetRelevanceStreamInfoByClipBDID( relevStreamList, currentBdID );

                                if ( null != currentRelevStreamInf )
                                {
                                    relevStreamObject.NextClipList.AddRange( currentRelevStreamInf.NextClipList );
                                }
                            }
                        }

                        nextRelevStreamObject = GetRelevanceStreamInfoByClipBDID( relevStreamList, bdID );

                        // Every next clip after the first becomes a current clip of the next entry
                        // and makes it Interleave, so the followed clip is grouped with its
                        // parallel clips.
                        if ( 1 < relevStreamObject.NextClipList.Count )
                        {
                            nextRelevStreamObject.CurrentClipList.AddRange( relevStreamObject.NextClipList.GetRange(
                                1, relevStreamObject.NextClipList.Count - 1 ) );
                            nextRelevStreamObject.GroupType = InterGroupType.Interleave;
                        }

                        interleaveEntries = new ArrayList();

                        // The next entry's clip and its current clips are collected the same way
                        // as the first entry's.
                        fileEntryObject = (LayoutFileEntry)fileEntrySortedList[nextRelevStreamObject.ClipBDID];

                        if ( null != fileEntryObject )
                        {
                            interleaveEntries.Add( fileEntryObject.FileID );
                            fileEntrySortedList.Remove( nextRelevStreamObject.ClipBDID );
                        }

                        foreach ( int bdID1 in nextRelevStreamObject.CurrentClipList )
                        {
                            fileEntryObject = (LayoutFileEntry)fileEntrySortedList[bdID1];

                            if ( null != fileEntryObject )
                            {
                                interleaveEntries.Add( fileEntryObject.FileID );
                                fileEntrySortedList.Remove( bdID1 );
                            }
                        }

                        // Nothing new is added when all of these files were already placed.
                        if ( 0 < interleaveEntries.Count )
                        {
                            LayoutGroupEntry lastGroupEntry = (LayoutGroupEntry)groupEntries[groupEntries.Count - 1];

                            // Joins the previous group when both it and this entry are Interleave,
                            // so a seamless run of interleaved clips stays in one group.
                            if ( InterGroupType.Interleave == lastGroupEntry.GroupType &&
                                InterGroupType.Interleave == nextRelevStreamObject.GroupType )
                            {
                                lastGroupEntry.AddFileEntries( (int[])interleaveEntries.ToArray( typeof( int ) ) );
                            }
                            else
                            {
                                LayoutGroupEntry groupEntry = new LayoutGroupEntry( 0, nextRelevStreamObject.GroupType, interleaveEntries );

                                if ( InterGroupType.Interleave == nextRelevStreamObject.GroupType && 1 == interleaveEntries.Count )
                                {
                                    //
                                    // A single file is not interleaved,
                                    // so it is grouped as a normal interleave group.
                                    //
                                    groupEntry.GroupType = InterGroupType.Interleave;
                                }

                                groupEntries.Add( groupEntry );
                            }
                        }

                        // The walk continues from the entry just placed, following its first next
                        // clip.
                        relevStreamObject = nextRelevStreamObject;
                    }
                }

                // Files not reached by any relation, such as lone clips, end up here in ascending
                // BD-ID order.
                ArrayList fileIDs = new ArrayList();

                for ( int index = 0; index < fileEntrySortedList.Count; index++ )
                {
                    LayoutFileEntry fileEntry = (LayoutFileEntry)fileEntrySortedList.GetByIndex( index );
                    fileIDs.Add( fileEntry.FileID );
                }

                if ( 0 < fileIDs.Count )
                {
                    groupEntries.Add( new LayoutGroupEntry( 0, InterGroupType.Interleave, fileIDs ) );
                }
            }

            fileEntrySortedList = null;

            return groupEntries;
        }

        private void AddGoupUnitEntry( RelevanceStreamInfo relevStreamInf, ref ArrayList groupList, ref SortedList streamList, bool isSeamless )
        {
            // Places the clip of relevStreamInf and its current clips, removing each from
            // streamList as GetGroupUnitEntryList does.
            ArrayList interleaveEntries = new ArrayList();

            LayoutFileEntry fileEntry = (LayoutFileEntry)streamList[relevStreamInf.ClipBDID];

            if ( null != fileEntry )
            {
                interleaveEntries.Add( fileEntry.FileID );
                streamList.Remove( relevStreamInf.ClipBDID );
            }

            foreach ( int bdID in relevStreamInf.CurrentClipList )
            {
                fileEntry = (LayoutFileEntry)streamList[bdID];

                if ( null != fileEntry )
                {
                    interleaveEntries.Add( fileEntry.FileID );
                    streamList.Remove( bdID );
                }
            }

            if ( 0 < interleaveEntries.Count )
            {
                InterGroupType groupType = relevStreamInf.GroupType;

                if ( InterGroupType.Interleave == relevStreamInf.GroupType && 1 == interleaveEntries.Count )
                {
                    //
                    // A single file is not interleaved,
                    // so it is grouped as a normal interleave group.
                    //
                    groupType = InterGroupType.Interleave;
                }

                if ( isSeamless )
                {
                    LayoutGroupEntry lastGroupEntry = (LayoutGroupEntry)groupList[groupList.Count - 1];
                }
                else
                {
                    // When isSeamless is false, the collected files form a new group appended to
                    // groupList.
                    LayoutGroupEntry groupEntry = new LayoutGroupEntry( 0, groupType, interleaveEntries );

                    groupList.Add( groupEntry );
                }
            }

            interleaveEntries = null;
        }

        private bool BdmvStreamInterleaveFileIDssContains( ArrayList bdmvStreamInterleaveFileIDss, int fileID )
        {
            // True when fileID appears in any of the inner lists; an empty outer list gives false.
            bool result = false;

            foreach ( ArrayList bdmvStreamInterleaveFileIDs in bdmvStreamInterleaveFileIDss )
            {
                result = bdmvStreamInterleaveFileIDs.Contains(fileID);
                if ( result )   return true;
            }

            return false;
        }

        /// <summary>
        /// 1Layerファイルサイズの加算
        /// </summary>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="interGroupAsset"></param>
        /// <param name="layerAsset"></param>
        /// <returns></returns>
        public ulong GetFileSizeByLayer1( LayoutFileEntryListAsset layoutFileEntryListAsset, InterleaveGroupingAsset interleaveGroupingAsset, LayoutLayerAsset layerAsset, bool isDropFrame )
        {
            // Sums file sizes along the physical file sequence. With one layer every file counts.
            // With two, files count up to the break file, which adds only its part before the
            // break PTS when it is a stream file split by PTS, and nothing otherwise. A break ID
            // missing from the sequence makes every file count.
            ulong size = 0;

            ArrayList idList = interleaveGroupingAsset.GetPhysicalFileSequence();

            // Layerが1Layerの場合
            if ( 1 == layerAsset.NumberOfLayer )
            {
                foreach ( int id in idList )
                {
                    size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset[ id ] );
                }
            }
            else
            {
                foreach ( int id in idList )
                {
                    // LayerBreakFileID is stored as uint and compared as int.
                    if ( (int)layerAsset.LayerBreakFileID == id )
                    {
                        // A non-stream break file, or one not split by PTS, starts Layer 1 as a
                        // whole file and adds nothing here.
                        if ( layerAsset.IsLayerBreakByPTS && BDROM_FILETYPE.M2TS == layoutFileEntryListAsset[id].FileType )
                        {
                            // NumLayer 1 asks for the share of the clip before the break PTS.
                            size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset, layoutFileEntryListAsset[id], layerAsset, 1, isDropFrame );
                        }
                        break;
                    }
                    size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset[id] );
                }
            }

            return size;
        }

        /// <summary>
        /// ２LayerのサイズをLayerBreakのFileIDから計算
        /// </summary>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="interleaveGroupingAsset"></param>
        /// <param name="layerAsset"></param>
        /// <returns></returns>
        public ulong GetFileSizeByLayer2( LayoutFileEntryListAsset layoutFileEntryListAsset, InterleaveGroupingAsset interleaveGroupingAsset, LayoutLayerAsset layerAsset, bool isDropFrame )
        {
            ulong size = 0;
            // With two layers, counts the break file and every file after it. The break file adds
            // only its share after the break PTS when it is a stream file split by PTS, and its
            // whole size otherwise. With one layer, or a break ID missing from the sequence, the
            // result is 0.
            ArrayList idList = interleaveGroupingAsset.GetPhysicalFileSequence();
            // Layerが1Layerの場合はレイヤーブレイクは起こらない
            if ( 2 == layerAsset.NumberOfLayer )
            {
                bool addFlag = false;
                foreach ( int id in idList )
                {
                    // addFlag switches on at the break file and stays on, so files before the
                    // break are skipped.
                    if ( (int)layerAsset.LayerBreakFileID == id )
                    {
                        if ( BDROM_FILETYPE.M2TS == layoutFileEntryListAsset[id].FileType )
                        {
                            size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset, layoutFileEntryListAsset[id], layerAsset, 2, isDropFrame );
                        }
                        else
                        {
                            size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset[id] );
                        }
                        // From here on every later file in the sequence is counted whole.
                        addFlag = true;
                    }
                    else if ( addFlag )
                    {
                        size += this.GetFileSizeByFileEntry( layoutFileEntryListAsset[id] );
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// バックアップJARファイルサイズ分の算出処理
        /// </summary>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="virtualPackage"></param>
        /// <returns></returns>
        public ulong GetFileSizeByBackJar( LayoutFileEntryListAsset layoutFileEntryListAsset, VirtualPackageAsset virtualPackage )
        {
            ulong fileSize = 0;
            // The directory with ID 21 is searched from the VP root. Its DirList holds the
            // entries of its files, each named by its file ID.
            LayoutDirEntry jarDir = virtualPackage.GetSeekDirEntry( virtualPackage.VirtualPackageDir,
                                                                     21 );
            // Each child's DirID indexes the entry list and its size is added. Only direct
            // children are read; nested directories are not walked.
            foreach ( LayoutDirEntry jarEntry in jarDir.DirList )
            {
                fileSize += this.GetFileSizeByFileEntry( layoutFileEntryListAsset[jarEntry.DirID] );
            }

            return fileSize;
        }

        /// <summary>
        /// ファイルサイズの算出処理
        /// </summary>
        /// <param name="FileEntry"></param>
        /// <returns></returns>
        public ulong GetFileSizeByFileEntry( LayoutFileEntry FileEntry )
        {
            // Whole-file size. A null list and layer asset with NumLayer 0 rule out the PTS split,
            // so isDropFrame has no effect.
            return GetFileSizeByFileEntry( null, FileEntry, null, 0, true );
        }

        /// <summary>
        /// ファイルサイズの算出処理
        /// </summary>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="FileEntry"></param>
        /// <returns></returns>
        public ulong GetFileSizeByFileEntry( LayoutFileEntryListAsset layoutFileEntryListAsset, LayoutFileEntry FileEntry,
                                            LayoutLayerAsset layerAsset, int NumLayer, bool isDropFrame )
        {
            // Sizes creator files from project data and user files from SourcePath on disk. File
            // types with no case give 0. A failed lookup throws InvalidOperationException or
            // FileNotFoundException with the entry's title or file name as message, so callers
            // learn which file could not be sized.
            ulong size = 0;

            // ファイルの出所がCreatorか、Userかで処理が異なる。
            if ( ! FileEntry.IsUser )       // Creatorからの場合(プロジェクト情報から算出)
            {
                switch ( FileEntry.FileType )
                {
                    case BDROM_FILETYPE.INDEX:		// index.bdmvの場合
                    case BDROM_FILETYPE.MOVIEOBJECT:	// MovieObject.bdmvの場合
                    case BDROM_FILETYPE.PLAYLIST:	// xxx.mplsの場合
                    case BDROM_FILETYPE.CLIPINF:	// xxx.clpiの場合
                        {
                            // All four navigation types are sized as 4096 bytes through
                            // m_indexFileSize.
                            size = m_indexFileSize;
                            break;
                        }
                    case BDROM_FILETYPE.M2TS:     // xxx.m2tsの場合
                        {
                            // A stream file must have a clip info under its TitleName BD-ID, or
                            // sizing fails.
                            ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfoByBDID( int.Parse( FileEntry.TitleName ) );
                            if ( null == clipInfo )   throw new InvalidOperationException( FileEntry.TitleName );

                            try
                            {
                                // The estimate for the whole clip comes first. If this is the PTS
                                // break file, the share before the break is (break PTS -
                                // presentation start) times the bytes per tick: Layer 1 gets that
                                // share and Layer 2 the rest. Example: 10,000,000,000 bytes over
                                // 90,000,000 ticks, break 30,000,000 ticks in, gives 3,333,333,333
                                // and 6,666,666,667.
                                size = GetInferentialTSFileSize( clipInfo );

                                // NumLayer is tested first, so the null layerAsset from the
                                // one-argument overload is never read.
                                if ( 0 != NumLayer && layerAsset.IsLayerBreakByPTS && FileEntry.FileID == GetLayerBreakFileEntry( layoutFileEntryListAsset, layerAsset ).FileID )
                                {
                                    ulong timecode = GetLayerbreakPTS( layoutFileEntryListAsset, layerAsset, isDropFrame ) - GetLayerbreakPTSMin( layoutFileEntryListAsset, layerAsset, isDropFrame );

                                    if ( 1 == NumLayer )
                                    {
                                        size = GetInferentialTSFileSizeByPTS( clipInfo, timecode, size, isDropFrame );
                                    }
                                    else if ( 2 == NumLayer )
                                    {
                                        size -= GetInferentialTSFileSizeByPTS( clipInfo, timecode, size, isDropFrame );
                                    }
                                }
                            }
                            catch
                            {
                                // Any failure, including one from the split, is reported as
                                // InvalidOperationException carrying the title name.
                                throw new InvalidOperationException( FileEntry.TitleName );
                            }
                            break;
                        }
                    case BDROM_FILETYPE.SOUND:	// sound.bdmvの場合
                        {
                            long maxSize = 0;
                            // The sound file size comes from SoundBdmv.GetFileSize over the whole
                            // project, not from this entry.
                            SoundBdmv.GetFileSize( m_projectMng, out maxSize );
                            size = (ulong)maxSize;

                            break;
                        }
                    case BDROM_FILETYPE.FONT:	// xxxxx.otf(フォントファイル)の場合
                        {
                            // TitleName is passed as the font file name and 0 as the ID, so when
                            // no name matches, a font with ID 0 can still be returned.
                            FontAsset fontAsset = GetFontAsset( FileEntry.TitleName, 0 );
                            if ( null != fontAsset )
                            {
                                size = (ulong)fontAsset.FileSize;
                                break;
                            }

                            throw new InvalidOperationException( FileEntry.FileName );
                        }
                    case BDROM_FILETYPE.CERTIFICATES:
                    	try
                    	{
                            // FileIDs 12 and 14 are sized as 1024 bytes without reading a file;
                            // other certificates are read from SourcePath.
                            if ( 12 == FileEntry.FileID || 14 == FileEntry.FileID )
                            {
                                size = m_idFileSize;
                            }
                            else
                            {
                                // A missing or unreadable source file is rethrown as
                                // FileNotFoundException named after FileName.
                                System.IO.FileInfo fileInfo = new FileInfo( FileEntry.SourcePath );
                                size = (ulong)fileInfo.Length;
                            }
                        }
                        catch
                        {
                            throw new System.IO.FileNotFoundException( FileEntry.FileName );
                        }
                        break;
                    case BDROM_FILETYPE.BDJO:	// xxx.bdjoファイルの場合
                        {
                            BDJObject bdjo = (BDJObject)m_projectMng.GetBDJObjectByBDID( long.Parse( FileEntry.TitleName ) );
                            if ( null == bdjo )      throw new InvalidOperationException( FileEntry.FileName );

                            size = bdjo.GetFileSize();
                            break;
                        }
                    case BDROM_FILETYPE.JAR:	// xxx.jarファイルの場合
                        {
                            Jar jar = (Jar)m_projectMng.GetJarByBDID( long.Parse( FileEntry.TitleName ) );
                            if ( null == jar )      throw new InvalidOperationException( FileEntry.FileName );

                            size = (ulong)jar.FileSize;
                            break;
                        }
                    case BDROM_FILETYPE.AACS:	// AACSファイルの場合
                        // AACS files take their size from the AACS info held by this instance.
                        size = CPSFile.GetAACSFileSize( FileEntry.FileName , m_aacsInfoAsset );
                        break;
                }
            }
            else    // Userからの場合
            {
                try
                {
                    // User files are always measured on disk, whatever their type; a read failure
                    // becomes FileNotFoundException named after FileName.
                    System.IO.FileInfo fileInfo = new FileInfo( FileEntry.SourcePath );
                    size = (ulong)fileInfo.Length;
                }
                catch
                {
                    throw new System.IO.FileNotFoundException( FileEntry.FileName );
                }
            }

            return size;
        }

        /// <summary>
        /// レイヤーブレイクのPTSを返す。
        /// </summary>
        /// <param name="layoutFileEntryListAsset"></param>
        /// <param name="layerAsset"></param>
        /// <returns></returns>
        public ulong GetLayerbreakPTS( LayoutFileEntryListAsset layoutFileEntryListAsset, LayoutLayerAsset layerAsset, bool isDropFrame )
        {
            // Turns the stored LayerBreakPTS, kept as an STC value, into a timecode at the break
            // clip's frame rate and then into a PTS. Returns 0 when the break file is not a stream
            // file, its clip is unknown, or a conversion throws.
            ulong rtn = 0;
            LayoutFileEntry fileEntry = GetLayerBreakFileEntry( layoutFileEntryListAsset, layerAsset );
            if ( BDROM_FILETYPE.M2TS != fileEntry.FileType )   return rtn;

            ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfoByBDID( int.Parse( fileEntry.TitleName ) );
            if ( null == clipInfo )   return rtn;

            ClipStreamLib clipStreamLib = new ClipStreamLib( m_projectMng, clipInfo );
            try
            {
                TCFrameMode frameMode = clipStreamLib.GetVideoStreamFrameRate();
                // The stored value goes through a timecode, so the PTS returned matches what
                // SetPTSTimeCode wrote.
                TimeCode timeCode = TimeConverter.STCToTimeCode( layerAsset.LayerBreakPTS, frameMode, isDropFrame );
                rtn = TimeConverter.TimeCodeToPTS( timeCode, frameMode, isDropFrame );
            }
            catch
            {
                return 0;
            }

            return rtn;
        }

        public LayoutFileEntry GetLayoutFileEntry( LayoutFileEntryListAsset layoutFileEntryListAsset, int FileID )
        {
            return layoutFileEntryListAsset[FileID];
        }

        public LayoutFileEntry GetLayerBreakFileEntry( LayoutFileEntryListAsset layoutFileEntryListAsset, LayoutLayerAsset layerAsset )
        {
            // LayerBreakFileID is stored as uint and cast to int for the indexer.
            return GetLayoutFileEntry( layoutFileEntryListAsset, (int)layerAsset.LayerBreakFileID );
        }

        public AuthAppResult SetPTSTimeCode( LayoutFileEntryListAsset layoutFileEntryListAsset, ref LayoutLayerAsset layerAsset, TimeCode ptsTimeCode, bool isDropFrame )
        {
            // Stores a layer-break position given as a timecode. It snaps the timecode to a valid
            // one, converts it to PTS, clamps it to the break clip's presentation start and end,
            // and writes the result into LayerBreakPTS as an STC value. It returns Error without
            // writing when the break file is not a stream file or its clip is unknown, and returns
            // Error but still writes the clamped value when the input was out of range.
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
            ClipStreamLib clipStreamLib = new ClipStreamLib( m_projectMng );
            TCFrameMode frameMode;
            try
            {
                // Any exception while resolving the clip or its frame rate is turned into an Error
                // result, with no write.
                LayoutFileEntry fileEntry = GetLayerBreakFileEntry( layoutFileEntryListAsset, layerAsset );
                if ( BDROM_FILETYPE.M2TS != fileEntry.FileType )
                {
                    AuthAppResult resulttmp = new AuthAppResult( AuthAppResultCode.Error );
                    return resulttmp;
                }

                ClipInfo clipinfo = (ClipInfo)m_projectMng.GetClipInfoByBDID( int.Parse( fileEntry.TitleName ) );
                if ( null == clipinfo )   
                {
                    AuthAppResult resulttmp = new AuthAppResult( AuthAppResultCode.Error );
                    return resulttmp;
                }

                clipStreamLib.SetClipInfo( clipinfo );
                frameMode = clipStreamLib.GetVideoStreamFrameRate();
            }
            catch
            {
                AuthAppResult resulttmp = new AuthAppResult( AuthAppResultCode.Error );
                return resulttmp;
            }

            TimeCode validTimeCode;
            ulong newPtsNum;
            TimeCode newPtsCode;
            TimeCode newValidTimeCode;

            // PTS範囲チェック
            validTimeCode = TimeConverter.ConvertToValidTimeCode( ptsTimeCode, frameMode, isDropFrame );
            newPtsNum = TimeConverter.TimeCodeToPTS( validTimeCode, frameMode, isDropFrame );
            // Example: with presentation start 1,000 and an input of 500, 1,000 is written and the
            // result is Error.
            if ( newPtsNum < GetLayerbreakPTSMin( layoutFileEntryListAsset, layerAsset, isDropFrame ) )
            {
                result.Code = AuthAppResultCode.Error;
                newPtsNum = GetLayerbreakPTSMin( layoutFileEntryListAsset, layerAsset, isDropFrame );
            }
            else if ( GetLayerbreakPTSMax( layoutFileEntryListAsset, layerAsset, isDropFrame ) < newPtsNum )
            {
                result.Code = AuthAppResultCode.Error;
                newPtsNum = GetLayerbreakPTSMax( layoutFileEntryListAsset, layerAsset, isDropFrame );
            }
            newPtsCode = TimeConverter.PTSToTimeCode( newPtsNum, frameMode, isDropFrame );
            newValidTimeCode = TimeConverter.ConvertToValidTimeCode( newPtsCode, frameMode, isDropFrame );
            // The clamped PTS is snapped again and stored as STC; GetLayerbreakPTS reverses this
            // conversion.
            layerAsset.LayerBreakPTS = TimeConverter.TimeCodeToSTC( newValidTimeCode, frameMode, isDropFrame );
            return result;
        }

        public ulong GetLayerbreakPTSMax( LayoutFileEntryListAsset layoutFileEntryList, LayoutLayerAsset layerAsset, bool isDropFrame )
        {
            // Upper bound for the break: the break clip's presentation end PTS. Returns 0 when the
            // break file is not a stream file, its clip is unknown, or the helper throws.
            ulong rtn = 0;
            LayoutFileEntry fileEntry = GetLayerBreakFileEntry( layoutFileEntryList, layerAsset );
            if ( BDROM_FILETYPE.M2TS != fileEntry.FileType )   return rtn;

            ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfoByBDID( int.Parse( fileEntry.TitleName ) );
            if ( null == clipInfo )   return rtn;

            try 
            {
                ClipStreamLib clipStreamLib = new ClipStreamLib( m_projectMng, clipInfo );
                rtn = clipStreamLib.GetPresentationEndPTS();
            }
            catch
            {
                return 0;
            }

            return rtn;
        }

        public ulong GetLayerbreakPTSMin( LayoutFileEntryListAsset layoutFileEntryList, LayoutLayerAsset layerAsset, bool isDropFrame )
        {
            // Lower bound for the break: the break clip's presentation start PTS, with the same 0
            // results as the upper bound. Layer sizes measure the break from this value.
            ulong rtn = 0;
            LayoutFileEntry fileEntry = GetLayerBreakFileEntry( layoutFileEntryList, layerAsset );
            if ( BDROM_FILETYPE.M2TS != fileEntry.FileType )   return rtn;

            ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfoByBDID( int.Parse( fileEntry.TitleName ) );
            if ( null == clipInfo )   return rtn;

            try 
            {
                ClipStreamLib clipStreamLib = new ClipStreamLib( m_projectMng, clipInfo );
                rtn = clipStreamLib.GetPresentationStartPTS();
            }
            catch
            {
                return 0;
            }

            return rtn;
        }

        //***  以下Private ***
        private bool GetPlayListRelationObject( PlayList playList, LayoutFileEntryListAsset fileEntryList , ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            // Adds the playlist's .mpls file, for example BD-ID 12 gives "00012.mpls", then walks
            // every play item and sub path, adding their files. The first missing object or file
            // returns false, leaving IDs added so far in ContentsList. Contains checks keep each
            // ID once even when several playlists share clips.
            ArrayList ary = fileEntryList.GetBDFileEntryByName( playList.BDID.ToString("00000") + ".mpls" );
            if ( 0 == ary.Count ) return false;
            LayoutFileEntry fileEntry = GetOrignalFileEntry( ary, BDROM_FILETYPE.PLAYLIST , vpAsset );
            if ( null == fileEntry )  return false;

            // 旧ファイルエントリチェック
            if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );

            // PlayItemのチェック
            int cnt;
            PlayItem playItem;
            // A null play item at a valid index fails the whole playlist.
            for ( cnt = 0 ; cnt < playList.Number_of_PlayItems ; cnt++ )
            {
                playItem = playList.GetPlayItemByIdx(cnt);
                if( null == playItem ) return false;
                
                if ( ! GetPlayItemRelationObject( playItem , fileEntryList , ref ContentsList, vpAsset ) ) return false;
            }

            // SubPathのチェック
            int cNumPath;
            SubPath subPath;
            // Sub paths follow the play items, so their clip IDs come after the main path's in
            // ContentsList.
            for ( cNumPath = 0 ; cNumPath < playList.Number_of_SubPaths ; cNumPath++ )
            {
                subPath = playList.GetSubPathByIdx(cNumPath);
                if( null == subPath ) return false;
                
                if ( ! GetSubPathRelationObject( subPath , fileEntryList , ref ContentsList, vpAsset ) ) return false;
            }
            
            return true;
        }		
		
        private bool GetPlayItemRelationObject( PlayItem playItem, LayoutFileEntryListAsset fileEntryList , ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            // Adds the clip info and stream file of the play item's clip, the sound file needed by
            // its first IG stream, and the fonts of its first TextST stream that resolves. It then
            // repeats this for each angle's clip. Any missing clip, clip info file or stream file
            // returns false.
            ClipInfo clipInfo = (ClipInfo)m_projectMng.GetClipInfo( playItem.ClipInfoID );
            if ( null == clipInfo )  return false;

            // The clip info and stream files share the five-digit clip BD-ID, for example
            // "00005.clpi" and "00005.m2ts".
            ArrayList ary = fileEntryList.GetBDFileEntryByName( clipInfo.BDID.ToString("00000") + ".clpi" );
            if ( 0 == ary.Count ) return false;
            LayoutFileEntry fileEntry = GetOrignalFileEntry( ary, BDROM_FILETYPE.CLIPINF , vpAsset );
            if ( null == fileEntry )  return false;

            // 旧ファイルエントリチェック
            if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );

            // Clip *.m2tsのチェック
            ary = fileEntryList.GetBDFileEntryByName( clipInfo.BDID.ToString("00000") + ".m2ts" );
            if ( 0 == ary.Count ) return false;
            LayoutFileEntry fileEntry2 = GetOrignalFileEntry( ary, BDROM_FILETYPE.M2TS , vpAsset );
            if ( null == fileEntry2 )  return false;

            // 旧ファイルエントリチェック
            if ( ! ContentsList.Contains( fileEntry2.FileID ) ) ContentsList.Add( fileEntry2.FileID );

            // IGのチェック
            int cnt;
            ClipStreamInfo clipStreamInfo;
            // Only the first IG-typed stream is checked: a failure returns false and a success
            // ends the loop.
            for ( cnt = 0 ; cnt < clipInfo.IGStreamNum ; cnt ++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, cnt );
                if(clipStreamInfo.StreamObjectType == ObjectType.IG)
                {
                    if(!GetIGRelationObject( (IGAsset)clipStreamInfo.StreamAsset, fileEntryList , ref ContentsList, vpAsset ))
                        return false;
                    else 
                        break;
                }
            }

            // TextSTのチェック
            int cntTextST;
            ClipStreamInfo clipStreamInfoTextST;
            // TextST streams are tried in order until one resolves its fonts; a stream that fails
            // does not fail the play item.
            for ( cntTextST = 0 ; cntTextST < clipInfo.TextSTStreamNum ; cntTextST ++ )
            {
                clipStreamInfoTextST = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, cntTextST );
                if(
                    clipStreamInfoTextST.StreamObjectType == ObjectType.TextST && GetTextSTRelationObject( (TextSTAsset)clipStreamInfoTextST.StreamAsset, fileEntryList , ref ContentsList, vpAsset ) 
                )
                {
                    break;
                }
            }

            PlayItem.Angle angleObjName;
            ClipInfo clipInfoM;
            int cnt2;
            ClipStreamInfo clipStreamInfo2;
            int cntM;
            // Each angle repeats the clip checks for its own clip. The loop runs over
            // Number_of_angles, so an item with 0 angles skips it.
            for ( cntM = 0 ; cntM < playItem.Number_of_angles ; cntM++ )
            {
                // アングル取得
                angleObjName = playItem.GetAngle( cntM );
                if ( null == angleObjName )  return false;

                // ClipInfo取得
                clipInfoM = (ClipInfo)m_projectMng.GetClipInfo( angleObjName.ClipInfoID );
                if ( null == clipInfoM )  return false;

                // Clipinfoのチェック
                ary = fileEntryList.GetBDFileEntryByName( clipInfoM.BDID.ToString("00000") + ".clpi" );
                if ( 0 == ary.Count ) return false;

                fileEntry = GetOrignalFileEntry( ary, BDROM_FILETYPE.CLIPINF , vpAsset );
                if ( null == fileEntry )  return false;

                // 旧ファイルエントリチェック
                if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );

                // Clip *.m2tsのチェック
                ary = fileEntryList.GetBDFileEntryByName( clipInfoM.BDID.ToString("00000") + ".m2ts" );
                if ( 0 == ary.Count ) return false;
                fileEntry2 = GetOrignalFileEntry( ary, BDROM_FILETYPE.M2TS , vpAsset );
                if ( null == fileEntry2 )  return false;

                // 旧ファイルエントリチェック
                if ( ! ContentsList.Contains( fileEntry2.FileID ) ) ContentsList.Add( fileEntry2.FileID );

                // IGのチェック
                for ( cnt2 = 0 ; cnt2 < clipInfoM.IGStreamNum ; cnt2 ++ )
                {
                    clipStreamInfo2 = clipInfoM.GetClipStreamInfo( ClipStreamType.IG, cnt2 );
                    if(clipStreamInfo2.StreamObjectType == ObjectType.IG)
                    {
                        if(!GetIGRelationObject( (IGAsset)clipStreamInfo2.StreamAsset, fileEntryList , ref ContentsList, vpAsset ) )
                            return false;
                        else 
                            break;
                    }
                }

                // TextSTのチェック
                int cntTextSTM;
                ClipStreamInfo clipStreamInfoTextSTM;
                for ( cntTextSTM = 0 ; cntTextSTM < clipInfoM.TextSTStreamNum ; cntTextSTM ++ )
                {
                    clipStreamInfoTextSTM = clipInfoM.GetClipStreamInfo( ClipStreamType.TextST, cntTextSTM );
                    if(
                        clipStreamInfoTextSTM.StreamObjectType == ObjectType.TextST && GetTextSTRelationObject( (TextSTAsset)clipStreamInfoTextSTM.StreamAsset, fileEntryList , ref ContentsList, vpAsset ) 
                    )
                    {
                        break;
                    }
                }
            }

            return true;
        }

        private bool GetSubPathRelationObject( SubPath subPath, LayoutFileEntryListAsset fileEntryList, ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            int cnt;
            SubPlayItem subPlayItem;
            ClipInfo clipInfo;
            ArrayList arr;
            LayoutFileEntry fileEntry;

            // Each sub play item goes through the same checks as a play item's clip: clip info
            // file, stream file, first IG stream, first TextST stream that resolves. There is no
            // angle loop here.
            for ( cnt = 0 ; cnt < subPath.Number_of_SubPlayItems ; cnt++ )
            {
                subPlayItem = subPath.GetSubPlayItemByIdx(cnt);
                if( null == subPlayItem ) return false;
               
                // ClipInfo取得
                clipInfo = (ClipInfo)m_projectMng.GetClipInfo( subPlayItem.ClipInfoID );
                if ( null == clipInfo )  return false;

                // Clipinfoのチェック
                arr = fileEntryList.GetBDFileEntryByName( clipInfo.BDID.ToString("00000") + ".clpi" );
                if ( 0 == arr.Count ) return false;
                fileEntry = GetOrignalFileEntry( arr, BDROM_FILETYPE.CLIPINF , vpAsset );
                if ( null == fileEntry )  return false;

                // 旧ファイルエントリチェック
                if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );
               
                // Clip *.m2tsのチェック
                arr = fileEntryList.GetBDFileEntryByName( clipInfo.BDID.ToString("00000") + ".m2ts" );
                if ( 0 == arr.Count ) return false;
                LayoutFileEntry fileEntry2 = GetOrignalFileEntry( arr, BDROM_FILETYPE.M2TS , vpAsset );
                if ( null == fileEntry2 )  return false;

                // 旧ファイルエントリチェック
                if ( ! ContentsList.Contains( fileEntry2.FileID ) ) ContentsList.Add( fileEntry2.FileID );

                // IGのチェック
                int cntIG;
                ClipStreamInfo clipStreamInfo;
                // As with play items, the first IG-typed stream decides: a failure fails the sub
                // path and a success ends the loop.
                for ( cntIG = 0 ; cntIG < clipInfo.IGStreamNum ; cntIG ++ )
                {
                    clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, cntIG );
                    if(clipStreamInfo.StreamObjectType == ObjectType.IG)
                    {
                        if(!GetIGRelationObject( (IGAsset)clipStreamInfo.StreamAsset, fileEntryList , ref ContentsList, vpAsset ))
                            return false;
                        else 
                            break;
                    }
                }

                // TextSTのチェック
                int cntTextST;
                ClipStreamInfo clipStreamInfoTextST;
                // A TextST stream whose fonts cannot be resolved is skipped here, not reported.
                for ( cntTextST = 0 ; cntTextST < clipInfo.TextSTStreamNum ; cntTextST ++ )
                {
                    clipStreamInfoTextST = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, cntTextST );
                    if(
                        clipStreamInfoTextST.StreamObjectType == ObjectType.TextST && GetTextSTRelationObject( (TextSTAsset)clipStreamInfoTextST.StreamAsset, fileEntryList , ref ContentsList, vpAsset ) 
                    )
                    {
                        break;
                    }
                }
            }

            return true;
        }

        private bool GetIGRelationObject( IGAsset ig, LayoutFileEntryListAsset fileEntryList , ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            ArrayList arr;

            // Walks epochs, display sets, pages, overlap groups and buttons. A button with a sound
            // reference in its activated or selected state requires sound.bdmv. Without any sound
            // reference nothing is added and true is returned.
            ArrayList ig_epo = new ArrayList();
            ig_epo = ig.Epochs;
            foreach (IGEpoch igepo in ig_epo) 
            {
                ArrayList ig_diso = new ArrayList();
                // Each epoch is cast to IGPGEpoch to reach its display sets.
                ig_diso =((IGPGEpoch)igepo).DisplaySets;
                foreach (IGDisplaySet igdipso in ig_diso) 
                {
                    ArrayList ig_pg = new ArrayList();
                    ig_pg =igdipso.Pages;
                    foreach (IGPage igpg in ig_pg) 
                    {
                        ArrayList ig_btg = new ArrayList();
                        ig_btg =igpg.ButtonOverlapGroup;
                        foreach (ButtonOverlapGroup igbtg in ig_btg) 
                        {
                            ArrayList ig_btns = new ArrayList();
                            ig_btns =igbtg.Buttons ;
                            foreach (Button igbtn in ig_btns )
                            {
                                ActivatedStateInfoStruct ai = igbtn.GetActivatedStateInfo();
                                SelectedStateInfoStruct si = igbtn.GetSelectedStateInfo();
                                // A missing sound.bdmv entry, or one GetOrignalFileEntry cannot
                                // resolve, fails the IG stream.
                                if ( ai.SoundRef != null || si.SoundRef != null )
                                {
                                    arr = fileEntryList.GetBDFileEntryByName( "sound.bdmv" );
                                    if ( 0 == arr.Count ) return false;

                                    LayoutFileEntry fileEntry = GetOrignalFileEntry( arr, BDROM_FILETYPE.SOUND , vpAsset );
                                    if ( null == fileEntry )  return false;

                                    // 旧ファイルエントリチェック
                                    if ( ! ContentsList.Contains( fileEntry.FileID ) ) 
                                    {
                                        // Once sound.bdmv is added the method returns. If it was
                                        // already in ContentsList the walk goes on and the same
                                        // lookup repeats for later buttons.
                                        ContentsList.Add( fileEntry.FileID );
                                        return true;
                                    }								
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// TextSTが使用するフォントファイルの関連オブジェクト取得
        /// </summary>
        /// <param name="textST"></param>
        /// <param name="fileEntryList"></param>
        /// <param name="ContentsList"></param>
        /// <param name="vpAsset"></param>
        /// <returns></returns>
        private bool GetTextSTRelationObject( TextSTAsset textST, LayoutFileEntryListAsset fileEntryList, ref ArrayList ContentsList, VirtualPackageAsset vpAsset )
        {
            ArrayList arr;

            //TextSTFontList をもとに、フォント一覧を取得する。
            TextSTFontList fontLib = new TextSTFontList( m_projectMng );
            // TextSTFontList works out the fonts the TextST uses; a failed result fails the stream
            // before any file is looked up.
            AuthAppResult result = fontLib.MakeFontList(textST);

            if( ! result.IsResultSuccess )
                return false;

            SortedList fontList = new SortedList();
            // The font list is keyed by font asset ID, so each font is visited once.
            fontList = fontLib.FontAssetArray;
            // SortedList key=>Font.FontAsset.ID,value=>Font.FontAsset)
            foreach (FontAsset fontAsset in fontList.Values)
            {
                // The .otf name comes from FontFileNameID, for example 3 gives "00003.otf"; a
                // missing file returns false at once.
                arr = fileEntryList.GetBDFileEntryByName( fontAsset.FontFileNameID.ToString("00000") + ".otf" );
                if ( 0 == arr.Count )  return false;

                LayoutFileEntry fileEntry = GetOrignalFileEntry( arr, BDROM_FILETYPE.FONT , vpAsset );
                if ( null == fileEntry )  return false;

                // 旧ファイルエントリチェック
                if ( ! ContentsList.Contains( fileEntry.FileID ) ) ContentsList.Add( fileEntry.FileID );
            }
            return true;
        }

        private bool GetSeekDirEntry( int FileID , LayoutDirEntry dirEntry , ArrayList DirNodeList )
        {
            // Depth-first search that keeps in DirNodeList the chain of IDs from dirEntry down to
            // FileID. Each call pushes its own ID and pops it when nothing below matches. On true
            // the list is exactly the chain, and on false it is as the call found it. Example:
            // root 0 with child 1 holding leaf 30 gives [0, 1, 30] for FileID 30.
            DirNodeList.Add( dirEntry.DirID );

            if ( dirEntry.DirID == FileID )     return true;

            foreach ( LayoutDirEntry subEntry in dirEntry.DirList )
            {
                // Children with their own entries are searched recursively. Children with an empty
                // list are compared directly and pushed only on a match.
                if ( 0 != subEntry.DirList.Count )
                {
                    if ( GetSeekDirEntry( FileID , subEntry , DirNodeList ) )    return true;
                }
                else
                {
                    if( subEntry.DirID == FileID )
                    {
                        DirNodeList.Add( subEntry.DirID );
                        return true;
                    }
                }
            }

            // No match below: this call's own ID is removed so the caller's chain stays correct.
            int index = DirNodeList.Count - 1;
            DirNodeList.RemoveAt( index );
            return false;
        }

        private LayoutDirEntry ExtractDirEntry( LayoutDirEntry vpDirEntry , LayoutFileEntryListAsset fileEntryList, bool isDisc )
        {
            // Copies the VP tree, keeping an entry when it is the root (0), BDMV or one of the
            // fixed IDs 4, 5, 6, 7, 9 or 10, or when its file's IsDisc equals isDisc. A dropped
            // entry drops its whole subtree. The copy is built from new LayoutDirEntry objects, so
            // the source tree is not changed. The fixed IDs are tested first, so fileEntry is read
            // only for other entries.
            LayoutDirEntry retDirEntry = null;
            LayoutFileEntry fileEntry = fileEntryList[vpDirEntry.DirID];

            ArrayList ary = new ArrayList();

            // ルートと基本ディレクトリは常に対象
            if (    vpDirEntry.DirID == 0  || (int)DefaultDiscEntryID.BDMV == vpDirEntry.DirID     ||
                    4 == vpDirEntry.DirID || 5 == vpDirEntry.DirID     || 6 == vpDirEntry.DirID       ||
                    7 == vpDirEntry.DirID || 9 == vpDirEntry.DirID   ||
                    10 == vpDirEntry.DirID || isDisc == fileEntry.IsDisc )
            {
                // Only the ID is copied; a new list of kept children replaces the source list.
                retDirEntry = new LayoutDirEntry( vpDirEntry.DirID , null );

                // サブディレクトリが存在すれば、分析する。
                if ( null != vpDirEntry.DirList )
                {
                    LayoutDirEntry dirEntry;
                    foreach ( LayoutDirEntry subDirEntry in vpDirEntry.DirList )
                    {
                        dirEntry = ExtractDirEntry( subDirEntry , fileEntryList, isDisc );
                        if ( null != dirEntry )
                        {
                            ary.Add( dirEntry );
                        }
                    }
                }
                else
                {
                    // A null source list stays null in the copy, so a leaf stays a leaf rather
                    // than becoming an empty directory.
                    ary = null;
                }

                retDirEntry.DirList = ary;
            }
            return retDirEntry;
        }

        private void SetParentDefaultDiscEntryID( DefaultDiscEntryID parentDefaultDirEntryID , LayoutDirEntry dirEntry , ref DataTable physicalFileEntryTable )
        {
            // Walks the tree and writes into each row found by FileID the DefaultDiscEntryID of
            // its nearest base-directory ancestor. Entering a base directory switches the value to
            // that directory's ID for everything below it; other directories pass the current
            // value down. A base directory's own row gets its parent's value, not its own.
            foreach ( LayoutDirEntry entry in dirEntry.DirList )
            {
                // Rows.Find relies on FileID being the table's primary key; directories and files
                // missing from the table are skipped.
                DataRow row = physicalFileEntryTable.Rows.Find( entry.DirID );
                if ( null != row )
                {
                    row["DiscEntryID"] = parentDefaultDirEntryID;
                }

                // The listed IDs are the base directories whose children are selected by
                // DiscEntryID in SortingPhysicalFileEntry.
                if (    entry.DirID == (int)DefaultDiscEntryID.UNKNOWN || entry.DirID == (int)DefaultDiscEntryID.BDMV ||
                        entry.DirID == (int)DefaultDiscEntryID.PLAYLIST || entry.DirID == (int)DefaultDiscEntryID.CLIPINF ||
                        entry.DirID == (int)DefaultDiscEntryID.STREAM || entry.DirID == (int)DefaultDiscEntryID.AUXDATA ||
                        entry.DirID == (int)DefaultDiscEntryID.META || entry.DirID == (int)DefaultDiscEntryID.BDJO ||
                        entry.DirID == (int)DefaultDiscEntryID.JAR || entry.DirID == (int)DefaultDiscEntryID.BACKUP ||
                        entry.DirID == (int)DefaultDiscEntryID.BACKUP_PLAYLIST || entry.DirID == (int)DefaultDiscEntryID.BACKUP_CLIPINF ||
                        entry.DirID == (int)DefaultDiscEntryID.BACKUP_BDJO || entry.DirID == (int)DefaultDiscEntryID.BACKUP_JAR ||
                        entry.DirID == (int)DefaultDiscEntryID.CERTIFICATES || entry.DirID == (int)DefaultDiscEntryID.CERTIFICATES_BACKUP ||
                        entry.DirID == (int)DefaultDiscEntryID.AACS || entry.DirID == (int)DefaultDiscEntryID.DUPLICATE )
                {   // 基本ディレクトリ配下はそのディレクトリのDiscEntryIDを設定する
                    SetParentDefaultDiscEntryID( (DefaultDiscEntryID)entry.DirID , entry , ref physicalFileEntryTable );
                    continue;
                }

                // Any other directory is transparent: its contents keep the ancestor's
                // base-directory ID.
                SetParentDefaultDiscEntryID( parentDefaultDirEntryID , entry , ref physicalFileEntryTable );
            }
        }

        private ulong GetInferentialTSFileSize( ClipInfo clipInfo )
        {
            // Estimates a stream file's size as the sum of the sizes of its streams of every type,
            // times 1.05, rounded to the nearest byte by adding 0.5 before truncating. Example:
            // streams of 600,000,000 and 400,000,001 bytes give 1,050,000,001.05 + 0.5, so
            // 1,050,000,001.
            ClipStreamInfo clipStreamInfo = null;
            decimal fileSize = new decimal();

            // VIDEO
            for ( int count = 0; count < clipInfo.VideoStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.Video, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            // PRIMARY AUDIO
            for ( int count = 0; count < clipInfo.PrimaryAudioStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio, count );

                fileSize += GetAssetFileSize( clipStreamInfo );

            }

            // SECONDARY VIDEO
            for ( int count = 0; count < clipInfo.SecondaryVideoStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryVideo, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            // SECONDARY AUDIO
            for ( int count = 0; count < clipInfo.SecondaryAudioStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryAudio, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            // PG
            for ( int count = 0; count < clipInfo.PGStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PG, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            // IG
            for ( int count = 0; count < clipInfo.IGStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            //TEXTST
            for ( int count = 0; count < clipInfo.TextSTStreamNum; count++ )
            {
                clipStreamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, count );

                fileSize += GetAssetFileSize( clipStreamInfo );
            }

            // The sum is kept as decimal so that the fractional sizes from GetAssetFileSize are
            // not rounded per stream.
            return (ulong)( fileSize * MUX_INFERENTIAL_UP + 0.5M );
        }

        private decimal GetAssetFileSize( ClipStreamInfo streamInfo )
        {
            // Audio, sound and video assets are scaled to the part the clip uses: their size per
            // unit of (EndTime - StartTime), times Duration. IG, PG and TextST assets count whole,
            // and any other asset type gives 0. Example: a 1,000,000-byte audio asset spanning 100
            // units with Duration 25 gives 250,000.
            ulong fileSize = 0;
            bool isSubPath = false;

            // アセットファイルサイズで確認
            object obj = streamInfo.StreamAsset;

            // AudioAsset
            if ( obj is AudioAsset )
            {
                AudioAsset audioAsset = obj as AudioAsset;
                fileSize = (ulong)audioAsset.FileSize;
                isSubPath = true;
            }
                // SoundAsset 
            else if ( obj is SoundAsset ) 
            {
                SoundAsset sndAsset = obj as SoundAsset;
                fileSize = (ulong)sndAsset.FileSize;
                isSubPath = true;
            }
                // VideoAsset
            else if ( obj is VideoAsset ) 
            {
                VideoAsset vdAsset = obj as VideoAsset;
                fileSize = (ulong)vdAsset.FileSize;
                isSubPath = true;
            }
                // IGAsset
            else if ( obj is IGAsset ) 
            {
                IGAsset igAsset = obj as IGAsset;
                fileSize = (ulong)igAsset.FileSize;
            }
                // PGAsset
            else if ( obj is PGAsset )
            {
                PGAsset pgAsset = obj as PGAsset;
                fileSize = (ulong)pgAsset.FileSize;
            }
                // TextSTAsset
            else if ( obj is TextSTAsset )
            {
                TextSTAsset TextSTAsset = obj as TextSTAsset;
                fileSize = (ulong)TextSTAsset.FileSize;
            }

            // For the scaled types, EndTime must differ from StartTime, or the decimal division
            // throws DivideByZeroException.
            if ( isSubPath )
            {
                // Dividing before multiplying keeps decimal precision; the result may have a
                // fraction, added as is by the caller.
                return ( (decimal)fileSize / 
                                    ( streamInfo.TimeInf.EndTime - streamInfo.TimeInf.StartTime) ) *
                                        streamInfo.TimeInf.Duration;

            }
            else
            {
                return (decimal)fileSize;
            }
        }

        public ClipStreamInfo GetClipTime( ClipInfo clipInfo )
        {
            // Chooses the stream whose time span stands for the clip. Movie clips use the video
            // stream. Slideshows and unknown clips use the longest stream from Video through
            // SecondaryVideo. The single-stream types use stream 0 of primary audio, IG or TextST.
            // The elementary-stream path type uses the longest stream from PrimaryAudio through
            // SecondaryVideo. Returns null when nothing qualifies or the type has no case.
            ulong time = 0;
            ArrayList[] streamArray = null;

            // Clipに含まれるストリーム情報から、一番長い時間を持つ情報を探す
            ClipStreamInfo streamTimeInfo = null;
            ClipStreamInfo clipStreamInf = null;

            // The longest-span loops use a strict '<', so on a tie the first stream found is kept
            // and a stream with span 0 is never chosen.
            switch ( clipInfo.ApplicationType )
            {
                case ClipInfo.ApplicationTypes.MovieApplication:

                    // Video Check
                    if ( 0 < clipInfo.VideoStreamNum )
                    {
                        streamTimeInfo = clipInfo.VideoStream;
                    }
                    break;

                case ClipInfo.ApplicationTypes.TimebaseSlideshow:
                case ClipInfo.ApplicationTypes.BrowsableSlideshow:

                    if ( clipInfo.HasAnyStream )
                    {
                        streamArray = clipInfo.GetClipStreamInfList();

                        // The loop uses the enum values from Video to SecondaryVideo as indexes
                        // into the per-type arrays from GetClipStreamInfList.
                        for ( int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.SecondaryVideo; i++ )
                        {
                            for ( int j = 0; j < streamArray[i].Count; j++ )
                            {
                                clipStreamInf = (ClipStreamInfo)streamArray[i][j];
                                // ストリーム情報より再生時間を確認
                                // 最大再生時間のストリーム情報を保持する
                                if ( time < clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime )
                                {
                                    streamTimeInfo = clipStreamInf;
                                    time = clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime;
                                }
                            }
                        }
                    }

                    break;

                // Music clips take primary audio stream 0 directly, without comparing spans.
                case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
                    {
                        // AudioAsset用
                        streamTimeInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio, 0 );
                    }
                    break;

                case ClipInfo.ApplicationTypes.PopupMenu:
                    {
                        // IGAsset用
                        streamTimeInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, 0 );
                    }
                    break;

                case ClipInfo.ApplicationTypes.TextSubtitle:
                    {
                        // TextSTAsset用
                        streamTimeInfo = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, 0 );
                    }
                    break;

                case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
                    {
                        streamArray = clipInfo.GetClipStreamInfList();

                        // Video is left out of the range here; the search starts at PrimaryAudio.
                        for ( int i = (int)ClipStreamType.PrimaryAudio; i <= (int)ClipStreamType.SecondaryVideo; i++ )
                        {
                            for ( int j = 0; j < streamArray[i].Count; j++ )
                            {
                                clipStreamInf = (ClipStreamInfo)streamArray[i][j];
                                // ストリーム情報より再生時間を確認
                                // 最大再生時間のストリーム情報を保持する
                                if ( time < clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime )
                                {
                                    streamTimeInfo = clipStreamInf;
                                    time = clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime;
                                }
                            }
                        }
                    }

                    break;

                // Unknown clips are searched like slideshows, but without the HasAnyStream check.
                case ClipInfo.ApplicationTypes.Unknown:

                    streamArray = clipInfo.GetClipStreamInfList();

                    for ( int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.SecondaryVideo; i++ )
                    {
                        for ( int j = 0; j < streamArray[i].Count; j++ )
                        {
                            clipStreamInf = (ClipStreamInfo)streamArray[i][j];
                            // ストリーム情報より再生時間を確認
                            // 最大再生時間のストリーム情報を保持する
                            if ( time < clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime )
                            {
                                streamTimeInfo = clipStreamInf;
                                time = clipStreamInf.TimeInf.EndTime - clipStreamInf.TimeInf.StartTime;
                            }
                        }
                    }
                    break;
            }
            return streamTimeInfo;
        }

        private ulong GetInferentialTSFileSizeByPTS( ClipInfo clipInfo, ulong timecode, ulong FileSize, bool isDropFrame )
        {
            // Converts a PTS length into bytes at the clip's average rate: FileSize over (end -
            // start) PTS, times timecode. Example: 10,000,000,000 bytes over 90,000,000 ticks with
            // timecode 30,000,000 gives 3,333,333,333.
            ClipStreamLib clipStreamLib = new ClipStreamLib( m_projectMng, clipInfo );
            
            clipStreamLib.GetVideoStreamFrameRate();
            ulong startPTS   = clipStreamLib.GetPresentationStartPTS();
            ulong endPTS     = clipStreamLib.GetPresentationEndPTS();
            // Computed in double, so the bytes per tick can be fractional; the final cast to ulong
            // truncates.
            double frameSize = ( double)FileSize / ( double)( endPTS - startPTS );

            return (ulong)( frameSize * (double)timecode );
        }

        public AuthAppResult GetLayerBreakPTSClipBDID(out int bdID) 
        {
            // Gives in bdID the clip BD-ID of the PTS layer-break file, or -1 when the break is
            // not by PTS or the break file is not a stream file. Returns Error only when the layer
            // asset, entry list or break entry is missing, and Success otherwise, including the -1
            // cases.
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
            bdID = -1;

            LayoutLayerAsset layoutLayerAsset = (LayoutLayerAsset)m_projectMng.GetLayoutLayer();
            if ( null == layoutLayerAsset )
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // A whole-file break has no clip to report, so bdID stays -1 with a Success result.
            if ( ! layoutLayerAsset.IsLayerBreakByPTS ) 
            {
                return result;
            }

            LayoutFileEntryListAsset layoutFileEntryListAsset = m_projectMng.GetLayoutFileEntryListAsset();
            if ( null == layoutFileEntryListAsset )
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            LayoutFileEntry fileEntry = GetLayoutFileEntry( layoutFileEntryListAsset, (int)layoutLayerAsset.LayerBreakFileID );
            if ( null == fileEntry )
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            if ( BDROM_FILETYPE.M2TS == fileEntry.FileType )
            {
                // The stream entry's TitleName is its clip BD-ID; Convert.ToInt32 throws on a
                // non-numeric value.
                bdID = Convert.ToInt32(fileEntry.TitleName);
            }
            return result;
        }
    }
}
