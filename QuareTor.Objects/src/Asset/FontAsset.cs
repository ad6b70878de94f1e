/*
 * Reads the header tables of an OpenType, TrueType or TrueType Collection file and keeps its sfnt
 * version, font count, table directory, cmap subtable list and a font name for the asset. ReadFile
 * picks the file type from the extension and opens one BinaryReader. It passes that reader in turn
 * to OffsetTable, which builds one TableDirectory per entry, then to CmapTable and then to
 * NameTable. Each of these seeks to an absolute position before reading, so the stream position
 * left by one step carries nothing into the next. The nested classes report failure through a
 * Status value rather than an exception, and ReadFile maps that value to an AuthAppResult.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// このクラスは、フォントアセットを表すクラスです。
    /// フォントアセットアセットは各フォントファイル内の.name情報を保持する
    /// フォントファイルを記録する
    /// </summary>
    [Serializable]
    public class FontAsset : AbstractAsset
    {
        /// <summary>エラー定義</summary>
        public enum EnumError
        {
            /// <summary>エラーなし</summary>
            EnumErrorNone = 0,
            /// <summary>ファイルオープンエラー</summary>
            EnumFileOpenError = 1,
            /// <summary>ファイル読み込みエラー</summary>
            EnumFileReadError = 2,
            /// <summary>ファイル形式エラー</summary>
            EnumFileFormatError = 3,
            /// <summary>ファイルがオープンされていない</summary>
            EnumNoneFileOpen = 4,
            /// <summary>メモリエラー</summary>
            EnumMemoryError = 5,
            /// <summary>Microsoftプラットフォームのネーム情報が見つからない</summary>
            EnumMicrosoftPlatformNameIsNotFound = 6,
            /// <summary>英訳ネーム情報が見つからない</summary>
            EnumWarningEnglishNameIsNotFound = 7
        };

        /// <summary>ファイルタイプ</summary>
        public enum EnumFileType
        {
            /// <summary>OpenType</summary>
            EnumFileOTF = 0,
            /// <summary>TrueType</summary>
            EnumFileTTF = 1,
            /// <summary>TrueTypeCollection</summary>
            EnumFileTTC = 2,
            /// <summary>処理できないファイル</summary>
            EnumFileUnknown = 3
        }

        /// <summary>
        /// 拡張子は小文字で指定してください
        /// OpenType
        /// </summary>
        public const string CONST_EXTENSION_OTF = ".otf";

        /// <summary>
        /// 拡張子は小文字で指定してください
        /// TrueType
        /// </summary>
        public const string CONST_EXTENSION_TTF = ".ttf";

        /// <summary>
        /// 拡張子は小文字で指定してください
        /// TrueTypeCollection
        /// </summary>
        public const string CONST_EXTENSION_TTC = ".ttc";

        /// <summary>
        /// cmapテーブルのタグ
        /// </summary>
        protected const string CONST_TAG_CMAP = "cmap";

        /// <summary>
        /// nameテーブルのタグ
        /// </summary> 
        protected const string CONST_TAG_NAME = "name";

        /// <summary>
        /// フォントファイルネームのダミーIDです。
        /// デコードワーカを介して設定します。HWID管理用です。
        /// </summary>
        public const uint DummyFontFileNameID = 0xFFFFFFFF;

        /// <summary>ステ</summary>
        protected int m_status = (int)EnumError.EnumNoneFileOpen;

        /// <summary>ファイルタイプ</summary>
        protected EnumFileType m_fileType = 0;

        /// <summary>ファイルからとったネーム名</summary>
        protected string m_fontName;

        /// <summary>sfnt version</summary>
        protected uint m_sfntVersion;

        /// <summary>オフセットテーブルの情報</summary>
        protected OffsetTable m_offsetTable = null;

        /// <summary>Cmapテーブルの情報</summary>
        protected CmapTable m_cmapTable = null;

        /// <summary>フォントの数：TTCのみ使用する</summary>
        protected short m_fontCount = 1;

        /// <summary>フォントファイルネームのアセットIDです。
        /// デコードワーカを介して設定します。HWID管理用です。
        /// </summary>
        protected uint m_fontFileNameID = DummyFontFileNameID;

        /// <summary>変更通知フラグ</summary>
        protected bool m_updateFlag = true;

        /// <summary>コンストラクタ</summary>
        public FontAsset()
        {
            // Unlike the other constructor, this one does not set ObjectType. Status reports
            // EnumNoneFileOpen until a ReadFile call ends in success or failure.
            this.m_status = (int)EnumError.EnumNoneFileOpen;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="id">固有ID</param>
        /// <param name="name">名称</param>
        /// <param name="codingType">コーディングタイプ</param>
        /// <param name="isVirtualAsset">仮想アセット指定</param>
        /// <param name="filePath">登録されたファイルパス</param>
        public FontAsset(
            long id,
            string name,
            CodingType codingType,
            bool isVirtualAsset,
            string filePath
        )
            : base(id, name, codingType, isVirtualAsset, filePath)
        {
            // Marks the asset as a font. Like the parameterless constructor, it starts in the
            // not-opened state, so isExistTable and isExistCmapTable return false until ReadFile
            // has filled the tables.
            this.ObjectType = ObjectType.Font;
            this.m_status = (int)EnumError.EnumNoneFileOpen;
        }

        /// <summary>読み込み</summary>
        /// <param name="filePath">フルパスで指定されたファイル</param>
        public override AuthAppResult ReadFile(string filePath)
        {
            // オフセットテーブル情報の初期化
            m_offsetTable = null;

            // ファイル有無のチェック
            if(!File.Exists(filePath))
            {
                // ファイルオープンエラー
                m_status = (int)EnumError.EnumFileOpenError;
                // ファイルオープンエラー
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }

            // 拡張子によってファイルタイプを設定する
            switch (filePath.Substring(filePath.Length - 4, 4).ToLower())
            {
                // The type comes only from the last four characters of the path, lowercased, so
                // "sample.TTC" selects TTC. The content is not inspected at this point.
                case CONST_EXTENSION_OTF:
                    m_fileType = EnumFileType.EnumFileOTF;
                    break;
                case CONST_EXTENSION_TTF:
                    m_fileType = EnumFileType.EnumFileTTF;
                    break;
                case CONST_EXTENSION_TTC:
                    m_fileType = EnumFileType.EnumFileTTC;
                    break;
                // Any other ending, such as ".woff", stops here with a format error before the
                // file is opened, and m_fileType keeps its earlier value.
                default:
                    // ファイル形式エラー
                    m_status = (int)EnumError.EnumFileFormatError;
                    // ファイル形式エラー
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
            }

            // バイナリでファイルの読み込みを行う
            FileStream fileOpenStream = null;
            // Both are declared before the try so the finally block can close whichever of them
            // was created, even when a constructor or a read throws.
            BinaryReader binaryReader = null;
            // Every exception raised while parsing lands in the catch below, which returns
            // ReadFileError and sets m_status to EnumFileOpenError. This includes exceptions from
            // the NameTable constructor, which has no try block of its own.
            try
            {
                // ファイルを読み込みモードで開く
                fileOpenStream = new FileStream(
                    this.FilePath,
                    FileMode.Open,
                    FileAccess.Read
                );
                // バイナリリーダーを初期化
                binaryReader = new BinaryReader(fileOpenStream);
                // The offset table of an OTF or TTF file is at 0; that of a TTC's first font is
                // at the offset its header gives.
                uint fontOffset = 0;
                // ファイルタイプによって処理を切り分ける
                switch (m_fileType)
                {
                    // Only a TTC reads a collection header before its offset table. The stream is
                    // at byte 0 here because it was just opened.
                    case EnumFileType.EnumFileTTC:
                        // A TTC header is the tag "ttcf", a version, the number of fonts and then
                        // the offset of each font's offset table; FontCount keeps the number.
                        binaryReader.ReadBytes(8);
                        // The font count is read as a big-endian 32-bit value and narrowed to
                        // short. Only the first entry of the offset list is read after it, so only
                        // the first font of a collection is parsed.
                        m_fontCount = (short)IPAddress.NetworkToHostOrder(binaryReader.ReadInt32());
                        fontOffset = (uint)IPAddress.NetworkToHostOrder(binaryReader.ReadInt32());
                        // C# does not allow falling through from a case that has statements, so
                        // goto case passes control to the shared OTF/TTF path with fontOffset now
                        // pointing at the first font.
                        goto case EnumFileType.EnumFileOTF;
                    // For OTF and TTF, fontOffset is still 0, so the offset table is read from the
                    // start of the file.
                    case EnumFileType.EnumFileOTF:
                    case EnumFileType.EnumFileTTF:
                        // オフセットテーブルを初期化
                        m_offsetTable = new OffsetTable(binaryReader, fontOffset);
                        // ステータスチェック
                        if (m_offsetTable.Status != (int)EnumError.EnumErrorNone)
                        {
                            // コード変更
                            m_status = m_offsetTable.Status;
                            // 初期化に失敗したら、獲得したエラーステータスを返す
                            m_offsetTable = null;
                            // A failed offset table returns a read error; Status holds the offset
                            // table's error code (-1).
                            return new AuthAppResult(AuthAppResultCode.ReadFileError);
                        }
                        // 呼ばれる可能性は低いが、break;は書いておく
                        break;
                }
                // sfntversionを設定する
                this.m_sfntVersion = m_offsetTable.SfntVersion;

                // "cmap"テーブルが見つかるかどうかをチェック
                // 見つかっていないか
                bool isFoundTable = false;
                // オフセットテーブル内を1件ずつ見る
                int tableIndex;
                // tableIndex is declared outside the loop so that, after the break, it still
                // points at the cmap entry whose Offset and Length are passed to CmapTable below.
                // The comparison is exact and case-sensitive on the four ASCII characters, so a
                // null Tag from a failed directory entry never matches.
                for (tableIndex = 0; tableIndex < m_offsetTable.TableCount; tableIndex++)
                {
                    // 見つかったら抜ける
                    if (m_offsetTable.tableDirectory[tableIndex].Tag == CONST_TAG_CMAP)
                    {
                        // フラグを上げる
                        isFoundTable = true;
                        break;
                    }
                }
                // cmapテーブルが見つからないか
                if (isFoundTable == false)
                {
                    // フォーマットエラー
                    m_status = (int)EnumError.EnumFileFormatError;
                    // ファイル形式エラー
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }
                // Cmapテーブル初期化
                m_cmapTable = new CmapTable(
                    binaryReader,
                    (uint)m_offsetTable.tableDirectory[tableIndex].Offset,
                    (uint)m_offsetTable.tableDirectory[tableIndex].Length
                );
                // ステータスチェック
                if (m_cmapTable.Status != (int)EnumError.EnumErrorNone)
                {
                    // 生成に失敗したらステータスを獲得する
                    m_status = m_cmapTable.Status;
                    // ファイル読み込みエラー
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }

                // nameテーブルが見つかるかどうかをチェック
                // 見つかっていないか
                bool isFoundNameTable = false;
                // オフセットテーブル内を1件ずつ見る
                int index;
                // This is the same linear search for the name table, with its own index used by
                // the NameTable call. A font that has a cmap table but no name table still fails
                // here with a format error.
                for (index = 0; index < m_offsetTable.TableCount; index++)
                {
                    // 見つかったら抜ける
                    if (m_offsetTable.tableDirectory[index].Tag == CONST_TAG_NAME)
                    {
                        // フラグを上げる
                        isFoundNameTable = true;
                        break;
                    }
                }
                // nameテーブルが見つからないか
                if (isFoundNameTable == false)
                {
                    // フォーマットエラー
                    m_status = (int)EnumError.EnumFileFormatError;
                    // ファイル形式エラー
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }
                // Nameテーブル初期化
                NameTable nameTable = new NameTable(
                    binaryReader,
                    (uint)m_offsetTable.tableDirectory[index].Offset,
                    (uint)m_offsetTable.tableDirectory[index].Length
                );
                // ステータスチェック
                if (nameTable.Status != (int)EnumError.EnumErrorNone)
                {
                    // 生成に失敗したらステータスを獲得する
                    int nameStatus = nameTable.Status;
                    // The decoded name is discarded along with the object. FontName and m_status
                    // keep whatever values they had before this call, so only the returned code
                    // tells the caller which name case occurred.
                    nameTable = null;
                    AuthAppResultCode resultCode;
                    // EnumError列挙型かを確認
                    switch (nameStatus)
                    {
                        // This case applies when the file has no name record with platform 3 and
                        // encoding 1 at all.
                        case (int)EnumError.EnumMicrosoftPlatformNameIsNotFound:
                            // "Microsoft platformNameがありません"が発生
                            resultCode = AuthAppResultCode.FontNamingTable_MicrosoftPlatformEntryIsNotFound;
                            break;
                        // A platform 3, encoding 1 record was found, but none with language 0x0409
                        // and name ID 1. NameTable decoded a fallback name, but it is not copied
                        // to FontName.
                        case (int)EnumError.EnumWarningEnglishNameIsNotFound:
                            // "英訳ネーム情報がありませんでした"が発生
                            resultCode = AuthAppResultCode.FontNamingTable_Warning_EnglishEntryIsNotFound;
                            break;
                        // Any other non-zero status maps to a general format error.
                        default:
                            // ファイル形式エラー
                            resultCode = AuthAppResultCode.ESFileFormatError;
                            break;
                    }
                    return new AuthAppResult(resultCode);
                }
                // フォントネームを設定
                this.m_fontName = nameTable.FontName;
            }
            catch
            {
                // ファイル読み込みエラー
                m_status = (int)EnumError.EnumFileOpenError;
                // ファイル読み込みエラー
                return new AuthAppResult(AuthAppResultCode.ReadFileError);
            }
            finally
            {
                // バイナリリーダのクローズ
                if (binaryReader != null)
                {
                    // Closing the reader also closes the FileStream it wraps. The Close on the
                    // stream below then does nothing more, because a stream may be closed more
                    // than once.
                    binaryReader.Close();
                }

                // ファイルクローズ
                if (fileOpenStream != null)
                {
                    fileOpenStream.Close();
                }
            }
            // 正常完了
            m_status = (int)EnumError.EnumErrorNone;
            // 正常完了
            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// フォント名プロパティ
        /// </summary>
        public string FontName
        {
            // The getter returns the name decoded from the preferred name record. ReadFile
            // overwrites this value only when NameTable reports EnumErrorNone.
            get
            {
                return m_fontName;
            }
            set
            {
                // The setter lets callers replace the name read from the file. A later successful
                // ReadFile replaces it again.
                m_fontName = value;
            }
        }


        /// <summary>
        /// 指定したプラットフォームID/エンコードID/テーブルフォーマットのテーブルを持っているかを返します。
        /// </summary>
        /// <param name="platformID"></param>
        /// <param name="encodingID"></param>
        /// <param name="tableFormat"></param>
        /// <returns></returns>
        public bool isExistCmapTable(ushort platformID, ushort encodingID, ushort tableFormat)
        {
            // cmapテーブルが無い場合はエラー（登録できるフォントファイルはチェック済み）
            if (this.m_cmapTable == null)
                return false;

            // cmapテーブルリストをチェックする
            for (int i = 0; i < this.m_cmapTable.CmapTableList.Length; i++)
            {
                // A match requires all three values, platform ID, encoding ID and subtable format,
                // and the loop returns at the first hit. For example, (3, 1, 4) asks whether the
                // font has a Windows Unicode subtable in format 4.
                if (this.m_cmapTable.CmapTableList[i].platformID == platformID
                    && this.m_cmapTable.CmapTableList[i].encodingID == encodingID
                    && this.m_cmapTable.CmapTableList[i].tableFormat == tableFormat
                )
                {
                    // 存在した
                    return true;
                }
            }

            // 存在していない
            return false;
        }



        /// <summary>
        /// 指定したテーブル名を持っているかを返します。
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool isExistTable(string tableName)
        {
            // cmapテーブルが無い場合はエラー（登録できるフォントファイルはチェック済み）
            if (this.m_offsetTable == null)
                return false;

            // cmapテーブルリストをチェックする
            for (int i = 0; i < this.m_offsetTable.tableDirectory.Length; i++)
            {
                // Table tags are four characters and shorter ones are padded with trailing spaces,
                // so TrimEnd lets a caller ask for "CFF" and match the stored "CFF ". Apart from
                // that, the comparison is exact and case-sensitive.
                if (this.m_offsetTable.tableDirectory[i].Tag.TrimEnd() == tableName)
                {
                    // 存在した
                    return true;
                }
            }

            // 存在していない
            return false;
        }



        /// <summary>
        /// sfnt versionプロパティ
        /// </summary>
        public uint SfntVersion
        {
            // ReadFile copies this from the offset table once the header has been read. It stays 0
            // until a read reaches that point.
            get
            {
                return m_sfntVersion;
            }
        }
       

        /// <summary>
        /// フォント数取得プロパティ
        /// </summary>
        public short FontCount
        {
            // This stays 1 for OTF and TTF. For a TTC it is the count from the collection header,
            // set before the offset table is parsed, so it is kept even if a later step fails.
            get
            {
                return m_fontCount;
            }
        }
        

        /// <summary>
        /// ステータスプロパティ
        /// </summary>
        public int Status
        {
            // Holds an EnumError value as an int, or -1 copied from a failed OffsetTable. It
            // becomes EnumErrorNone only when ReadFile runs to its end.
            get
            {
                return m_status;
            }
        }


        /// <summary>
        /// フォントファイルネームのアセットIDプロパティ
        /// </summary>
        public uint FontFileNameID
        {
            // Starts at DummyFontFileNameID. It changes only through this setter, and ReadFile
            // never touches it.
            get
            {
                return m_fontFileNameID;
            }
            // 設定・獲得
            set
            {
                m_fontFileNameID = value;
            }
        }

        /// <summary>
        /// 変更通知フラグ
        /// </summary>
        public bool UpdateFlag
        {
            // Starts true. Nothing in this class changes it except this setter.
            get
            {
                return m_updateFlag;
            }
            // 設定・獲得
            set
            {
                m_updateFlag = value;
            }
        }


        /// <summary>
        /// オフセットテーブルクラス
        /// </summary>
        [Serializable]
        public class OffsetTable
        {
            /// <summary>テーブルの長さ</summary>
            public const uint CONST_TABLE_LENGTH = 12;

            /// <summary>ステータスエラー</summary>
            protected int m_status = -1;
            /// <summary>sfnt version</summary>
            protected uint m_sfntVersion;
            /// <summary>テーブル数</summary>
            protected ushort m_tableCount;
            /// <summary>serchRange</summary>
            protected ushort m_searchRange;
            /// <summary>entrySelector</summary>
            protected ushort m_entrySelector;
            /// <summary>rangeshift</summary>
            protected ushort m_rangeShift = 0;
            /// <summary>テーブルディレクトリ</summary>
            protected TableDirectory[] m_tableDirectory = null;


            /// <summary>
            /// パラメータなしコンストラクタ
            /// </summary>
            protected internal OffsetTable()
            {
                // ステータス初期化
                m_status = -1;
            }


            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="binaryReader"></param>
            /// <param name="offset"></param>
            protected internal OffsetTable(BinaryReader binaryReader, uint offset)
            {
                // ファイルを読み込む
                try
                {
                    // シークを先頭へ
                    binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
                    // オフセットの位置へ移動
                    binaryReader.BaseStream.Seek(offset, SeekOrigin.Current);
                    // 32bitか？
                    m_sfntVersion = (uint)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt32()
                    );
                    // テーブル数
                    m_tableCount = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // サーチレンジ
                    m_searchRange = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // エントリセレクタ
                    m_entrySelector = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // レンジシフト
                    m_rangeShift = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // 正常完了
                    this.m_status = (int)EnumError.EnumErrorNone;
                }
                catch
                {
                    // エラー
                    this.m_status = -1;
                    // If the 12-byte header cannot be read, the constructor stops before building
                    // the directory. m_tableDirectory stays null and m_status stays -1, so every
                    // accessor below returns 0 or null.
                    return;
                }

                // テーブルディレクトリ
                m_tableDirectory = new TableDirectory[m_tableCount];

                // The status is already EnumErrorNone at this point, so an entry that fails to
                // read does not fail the offset table. That entry just reports a null Tag and zero
                // CheckSum, Offset and Length.
                for (int index = 0; index < m_tableCount; index++)
                {
                    // Each entry's position is computed rather than taken from the stream: 16-byte
                    // records follow the 12-byte header. With offset 0, the entry at index 2
                    // starts at 0 + 12 + 2 × 16 = 44. In a TTC the same layout is shifted by the
                    // font's offset.
                    m_tableDirectory[index] = new TableDirectory(
                        binaryReader,
                        (uint)(offset + CONST_TABLE_LENGTH + (index * TableDirectory.CONST_TABLE_LENGTH))
                    );
                }
            }


            /// <summary>
            /// sfntversionプロパティ
            /// </summary>
            public uint SfntVersion
            {
                // 獲得
                get
                {
                    // Every header accessor returns 0 instead of the stored field unless the
                    // constructor finished reading the header, so a failed table never exposes
                    // partly read values.
                    if (m_status == (int)EnumError.EnumErrorNone)
                    {
                        return m_sfntVersion;
                    }
                    return 0;
                }
            }


            /// <summary>
            /// テーブル数プロパティ
            /// </summary>
            public ushort TableCount
            {
                // 獲得
                get
                {
                    // The searches in ReadFile bound their loops by this count, while isExistTable
                    // uses the length of the directory array.
                    if (m_status == (int)EnumError.EnumErrorNone)
                    {
                        return m_tableCount;
                    }
                    return 0;
                }
            }


            /// <summary>
            /// serchRangeプロパティ
            /// </summary>
            public ushort SearchRange
            {
                // 獲得
                get
                {
                    if (m_status == (int)EnumError.EnumErrorNone)
                    {
                        return m_searchRange;
                    }
                    return 0;
                }
            }


            /// <summary>
            /// entrySelector
            /// </summary>
            public ushort EntrySelector
            {
                // 獲得
                get
                {
                    if (m_status == (int)EnumError.EnumErrorNone)
                    {
                        return m_entrySelector;
                    }
                    return 0;
                }
            }


            /// <summary>
            /// rangeShiftプロパティ
            /// </summary>
            public ushort RangeShift
            {
                // 獲得
                get
                {
                    if (m_status == (int)EnumError.EnumErrorNone)
                    {
                        return m_rangeShift;
                    }
                    return 0;
                }
            }


            /// <summary>
            /// ステータスプロパティ
            /// </summary>
            public int Status
            {
                // -1 means the header could not be read. Otherwise the value is EnumErrorNone,
                // even if some directory entries failed.
                get
                {
                    return m_status;
                }
            }


            /// <summary>
            /// テーブルディレクトリ
            /// </summary>
            public TableDirectory[] tableDirectory
            {
                get
                {
                    // Returns the array itself, not a copy. It is null after a failed header read
                    // and has TableCount entries otherwise.
                    return m_tableDirectory;
                }
            }
        }


        /// <summary>
        /// テーブルディレクトリを管理するクラス
        /// </summary>
        [Serializable]
        public class TableDirectory
        {
            /// <summary>テーブルの長さ</summary>
            public const uint CONST_TABLE_LENGTH = 16;

            /// <summary>ステータスエラー</summary>
            protected bool m_status = false;
            /// <summary>テーブルタグ名</summary>
            protected string m_tag;
            /// <summary>チェックサム</summary>
            protected uint m_checkSum;
            /// <summary>テーブルのオフセット</summary>
            protected uint m_offset;
            /// <summary>テーブルの長さ</summary>
            protected uint m_length;

            /// <summary>パラメータなしコンストラクタ</summary>
            protected internal TableDirectory()
            {
                // ステータス初期化
                this.m_status = false;
            }

            /// <summary>コンストラクタ</summary>
            /// <param name="binaryReader">バイナリリーダ</param>
            /// <param name="offset">テーブルオフセットの値</param>
            protected internal TableDirectory(BinaryReader binaryReader, uint offset)
            {
                // ファイルを読み込む
                try
                {
                    // シークを先頭へ
                    binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
                    // オフセットの位置へ移動
                    binaryReader.BaseStream.Seek(offset, SeekOrigin.Current);
                    // エンコード方式はASCIIとする
                    Encoding encoding = Encoding.ASCII;
                    // 4文字のタグ名を抜き出す
                    byte[] readBytes = binaryReader.ReadBytes(4);
                    // 文字列に置き替える
                    this.m_tag = encoding.GetString(readBytes, 0, 4);

                    // チェックサムを獲得する
                    this.m_checkSum = (uint)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt32()
                    );
                    // テーブルのオフセットを獲得する
                    this.m_offset = (uint)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt32()
                    );
                    // テーブルの長さ
                    this.m_length = (uint)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt32()
                    );
                    // 正常完了
                    this.m_status = true;
                }
                catch
                {
                    // エラー
                    this.m_status = false;
                    // A failed entry keeps m_status false, so its accessors below return null or 0
                    // instead of partly read values.
                    return;
                }
            }


            /// <summary>tagプロパティ</summary>
            public string Tag
            {
                // 獲得
                get
                {
                    // The tag is the four raw bytes decoded as ASCII, so any byte above 0x7F
                    // becomes '?'. For a failed entry it is null.
                    if (m_status)
                    {
                        return m_tag;
                    }
                    return null;
                }
            }

            /// <summary>checkSumプロパティ</summary>
            public uint CheckSum
            {
                // 獲得
                get
                {
                    if (m_status)
                    {
                        return m_checkSum;
                    }
                    return 0;
                }
            }


            /// <summary>offsetプロパティ</summary>
            public uint Offset
            {
                // 獲得
                get
                {
                    // The offset counts from the start of the file, even for a font inside a TTC.
                    // This is why CmapTable and NameTable seek to it from SeekOrigin.Begin.
                    if (m_status)
                    {
                        return m_offset;
                    }
                    return 0;
                }
            }


            /// <summary>lengthプロパティ</summary>
            public uint Length
            {
                // 獲得
                get
                {
                    if (m_status)
                    {
                        return m_length;
                    }
                    return 0;
                }
            }
        }


        /// <summary>
        /// Cmapテーブルのデータ内容を管理するクラス
        /// </summary>
        [Serializable]
        public class CmapTable
        {
            /// <summary>cmapバージョン</summary>
            protected ushort m_cmapVarsion;
            /// <summary>テーブル数</summary>
            protected ushort m_numTables;

            /// <summary>ステータス</summary>
            protected int m_status;
            /// <summary>テーブルリスト</summary>
            protected TableList[] m_tableList;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="binaryReader">バイナリリーダ</param>
            /// <param name="cmapOffset">cmapテーブルのオフセット</param>
            /// <param name="length">テーブルの長さ</param>
            public CmapTable(BinaryReader binaryReader, uint cmapOffset, uint length)
            {
                // ファイルを読み込む
                try
                {
                    // cmapテーブルのオフセットに移動
                    binaryReader.BaseStream.Seek(cmapOffset, SeekOrigin.Begin);
                    // cmapバージョンを読み込む
                    this.m_cmapVarsion = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // テーブル数を読み込み
                    this.m_numTables = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // テーブル数分のリストを生成する
                    this.m_tableList = new TableList[m_numTables];
                    // テーブルデータのオフセット
                    uint[] offset = new uint[m_numTables];
                    // テーブル数分取得する
                    for (int index = 0; index < m_numTables; index++)
                    {
                        // ベンダーIDを取得//プラットフォームID
                        m_tableList[index].platformID = (ushort)IPAddress.NetworkToHostOrder(
                            binaryReader.ReadInt16()
                        );
                        // エンコードオブジェクトを取得
                        m_tableList[index].encodingID = (ushort)IPAddress.NetworkToHostOrder(
                            binaryReader.ReadInt16()
                        );
                        // 後で読み込むテーブルデータのオフセットを取得する
                        offset[index] = (uint)IPAddress.NetworkToHostOrder(
                            binaryReader.ReadInt32()
                        );
                    }
                    // テーブル数分取得する
                    for (int index = 0; index < m_numTables; index++)
                    {
                        // テーブルデータの部分へ移動
                        binaryReader.BaseStream.Seek(offset[index] + cmapOffset, SeekOrigin.Begin);
                        // テーブルフォーマットの値を取得
                        m_tableList[index].tableFormat = (ushort)IPAddress.NetworkToHostOrder(
                            binaryReader.ReadInt16()
                        );
                    }
                }
                catch
                {
                    // エラー終了
                    this.m_status = (int)EnumError.EnumFileReadError;
                    // An exception, such as reading past the end of the file, keeps any records
                    // already read and sets EnumFileReadError. ReadFile then reports a format
                    // error but keeps this object in m_cmapTable.
                    return;
                }
                // 正常完了
                this.m_status = (int)EnumError.EnumErrorNone;
            }

            /// <summary>cmapVarsionプロパティ</summary>
            public ushort CmapVarsion
            {
                // 獲得
                get
                {
                    return m_cmapVarsion;
                }
            }


            /// <summary>テーブルリストプロパティ</summary>
            public TableList[] CmapTableList
            {
                // 獲得
                get
                {
                    // Each element holds one encoding record's platform and encoding IDs plus the
                    // format word read at the start of its subtable. Subtable offsets are relative
                    // to the start of the cmap table, so offset 12 in a cmap table at byte 1000 is
                    // read at byte 1012. Elements are structs inside the returned array, so
                    // changing them through this property changes the table.
                    return m_tableList;
                }
            }


            /// <summary>ステータスプロパティ</summary>
            public int Status
            {
                // 獲得
                get
                {
                    // Until the constructor finishes, this holds its default of 0, which equals
                    // EnumErrorNone. After construction it is either EnumErrorNone or
                    // EnumFileReadError.
                    return m_status;
                }
            }


            /// <summary>テーブルリスト構造体</summary>
            [Serializable]
            public struct TableList
            {
                /// <summary>プラットフォームID</summary>
                public ushort platformID;
                /// <summary>エンコーディングID</summary>
                public ushort encodingID;
                /// <summary>テーブルフォーマット</summary>
                public ushort tableFormat;
            }
        }


        /// <summary>
        /// Nameテーブルに記録されているデータを管理するクラス
        /// </summary>
        public class NameTable
        {
            /// <summary>エンコードタイプ定義</summary>
            protected enum EnumEncodeType
            {
                /// <summary>ASCII</summary>
                EnumAscii = 0,
                /// <summary>Unicode</summary>
                EnumUnicode = 1
            }

            /// <summary>フォント名ID</summary>
            private const ushort CONST_NAME_ID = 0x0001;
            /// <summary>フォント名ID</summary>
            private const string CONST_NO_NEAME = "Unkown";

            /// <summary>検索条件プラットフォームID</summary>
            private const int SEARCH_PLATFORM_ID = 3;
            /// <summary>エンコードID</summary>
            private const int SEARCH_ENCODING_ID = 1;
            /// <summary>言語ID:英語</summary>
            private const int SEARCH_LANGUAGE_ID = 0x0409;
            /// <summary>検索条件名称ID</summary>
            private const int SEARCH_NAME_ID = 1;

            /// <summary>フォント名</summary>
            protected string m_fontName;
            
            /// <summary>ステータス</summary>
            protected int m_status;
            /// <summary>ステータス文字列</summary>
            protected string m_statusString;


            /// <summary>コンストラクタ</summary>
            /// <param name="binaryReader">バイナリリーダ</param>
            /// <param name="tableOffset">nameテーブルのオフセット</param>
            /// <param name="length">テーブルの長さ</param>
            public NameTable(BinaryReader binaryReader, uint tableOffset, uint length)
            {
                // name テーブルのオフセットに移動
                binaryReader.BaseStream.Seek(tableOffset, SeekOrigin.Begin);
                // バージョン
                IPAddress.NetworkToHostOrder(
                    binaryReader.ReadInt16()
                );
                // name テーブルで定義されるネームレコード
                // ありうるネームレコードの個数
                ushort count = (ushort)IPAddress.NetworkToHostOrder(
                    binaryReader.ReadInt16()
                );
                // ストレージの位置
                ushort offset = (ushort)IPAddress.NetworkToHostOrder(
                    binaryReader.ReadInt16()
                );
                // 見つけたか
                bool find = false;
                // 見つけたか
                bool msFind = false;
                // 該当テーブル
                NameRecord candidate;
                // C# requires every field of a struct local to be assigned before the whole value
                // is used, so candidate is zeroed field by field. These zeros are never used as a
                // name, because the constructor returns early when no record was chosen. The loop
                // below reads each 12-byte name record in sequence right after the 6-byte table
                // header.
                candidate.offset = 0;
                candidate.platformID = 0;
                candidate.encodingID = 0;
                candidate.length = 0;
                candidate.nameID = 0;
                candidate.languageID = 0;

                // カウント数ループ
                for (int index = 0; index < count; index++)
                {
                    // ank name テーブルで定義されるネームレコード
                    NameRecord nameRecordTable;
                    // プラットフォームID
                    nameRecordTable.platformID = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // エンコードID
                    nameRecordTable.encodingID = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // 言語ID
                    nameRecordTable.languageID = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // ネームID
                    nameRecordTable.nameID = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // 文字列の長さ
                    nameRecordTable.length = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // ストレージ開始位置からのオフセット
                    nameRecordTable.offset = (ushort)IPAddress.NetworkToHostOrder(
                        binaryReader.ReadInt16()
                    );
                    // プラットフォームIDと
                    // エンコードIDが検索条件にあっているか
                    if ((SEARCH_PLATFORM_ID == nameRecordTable.platformID) &&
                        (SEARCH_ENCODING_ID == nameRecordTable.encodingID)
                    )
                    {
                        // 英語であるか
                        if ((SEARCH_LANGUAGE_ID == nameRecordTable.languageID) &&
                            (SEARCH_NAME_ID == nameRecordTable.nameID)
                        )
                        {
                            // 候補とする
                            candidate = nameRecordTable;
                            // 見つけたフラグ
                            find = true;
                            // ループを抜ける
                            break;
                        }

                        // マイクロソフトのネームが出ていないか
                        if (!msFind)
                        {
                            // 候補とする
                            candidate = nameRecordTable;
                            // マイクロソフトのネーム見つけたフラグ
                            msFind = true;
                        }
                    }

                }
                // 選択対象のネーム情報があるか
                if (!find && !msFind)
                {
                    // 見つからなかった事を記録
                    m_fontName = CONST_NO_NEAME;
                    // 警告コード
                    m_status = (int)EnumError.EnumMicrosoftPlatformNameIsNotFound;
                    // 終了
                    return;
                }
                // ネーム情報を文字列化するためにオフセットストレージの位置へ移動する
                binaryReader.BaseStream.Seek(candidate.offset + tableOffset + offset, SeekOrigin.Begin);
                // ネームの文字列バイト数分読み込む
                byte[] nameRecordByte = binaryReader.ReadBytes(candidate.length);
                // エンコードタイプエンディアン
                Encoding encodeDataResult = Encoding.BigEndianUnicode;
                // フォント名プロパティに設定する
                m_fontName = encodeDataResult.GetString(nameRecordByte, 0, candidate.length);
                // find is set only by a record with platform 3, encoding 1, language 0x0409 and
                // name ID 1, and that record ends the scan. Otherwise candidate is the first
                // platform 3, encoding 1 record seen, whatever its language or name ID. For
                // example, if the only such record has language 0x0411 and name ID 4, its text is
                // decoded but this warning is returned.
                if (!find)
                {
                    // 警告コード
                    m_status = (int)EnumError.EnumWarningEnglishNameIsNotFound;
                    // In both outcomes the text is decoded as UTF-16 big-endian starting at
                    // tableOffset + storage offset + record offset. For example, a table at byte
                    // 500 with storage offset 78 and record offset 20 is read from byte 598. If
                    // the file ends early, ReadBytes returns fewer bytes and GetString throws,
                    // which ReadFile reports as ReadFileError.
                    return;
                }

                // 正常に完了した
                m_status = (int)EnumError.EnumErrorNone;
            }

            /// <summary>ネーム名プロパティ</summary>
            public string FontName
            {
                // Holds "Unkown" when no platform 3, encoding 1 record exists, and otherwise the
                // decoded text of the chosen record.
                get
                {
                    return m_fontName;
                }
            }


            /// <summary>ステータスプロパティ</summary>
            public int Status
            {
                // One of EnumErrorNone, EnumMicrosoftPlatformNameIsNotFound or
                // EnumWarningEnglishNameIsNotFound, as an int.
                get
                {
                    return m_status;
                }
            }


            /// <summary>ステータス文字列プロパティ</summary>
            public string StatusString
            {
                get
                {
                    return m_statusString;
                }
            }


            /// <summary>外部公開していない構造体</summary>
            protected struct NameRecord
            {
                /// <summary>プラットフォームID</summary>
                public ushort platformID;
                /// <summary>エンコードID</summary>
                public ushort encodingID;
                /// <summary>言語ID</summary>
                public ushort languageID;
                /// <summary>ネームID</summary>
                public ushort nameID;
                /// <summary>文字列の長さ</summary>
                public ushort length;
                /// <summary>ストレージ開始位置からのオフセット</summary>
                public ushort offset;
            }
        }
    }
}
