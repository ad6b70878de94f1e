/*
 * Parses a PNG file's chunk layout and header in a nested reader, then uses the platform's Bitmap
 * decoder to turn the image into this asset's pixel data. PngReader.ReadFile checks the signature,
 * records every chunk in m_ChunkArray, and then reads IHDR, PLTE and tRNS from the offsets it
 * recorded. Its m_Status stays non-zero unless every step succeeds, and its header getters report
 * 0 until then. The outer ReadFile copies the header values into the asset. GetImageData builds a
 * fresh reader, decodes the file through Bitmap into an in-memory BMP, and hands that BMP and the
 * reader's RGB palette to ConvBitmap. The decoded result is cached behind m_isFileRead, and the
 * GetBitmap overloads that take a YUV palette reuse the cached m_PixelData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using QuareTor.Common.Error;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// Header fields come from PngReader and pixels come from decoding the file with
    /// System.Drawing; both reopen the file by path, so the file must still be readable whenever
    /// GetImageData or GetBitmap has to decode.
    /// </summary>
    [Serializable]
    public class PngAsset : StillImage
	{
        /// <summary>
        /// Reads bytes and values only through its owner's ReadFileRowData and GetValue. Both
        /// callers set the owner's m_isBigEndian to true before constructing it, and both create a
        /// new instance for every parse.
        /// </summary>
        [Serializable]
        public class PngReader
        {
            /// <summary>
            /// ReadChunk reads this field and the next as one 8-byte header: the 4-byte length at
            /// header offset 0, then the 4-byte ASCII chunk type.
            /// </summary>
            protected const int CONST_DATA_SIZE_LEN = 4;		//データサイズフィールド長
            protected const int CONST_CHUNK_SIZE_LEN = 4;		//チャンクサイズフィールド長
            /// <summary>
            /// Four CRC bytes follow each chunk's data; ReadChunk steps over them when computing
            /// the next header position and does not check them.
            /// </summary>
            protected const int CONST_CRC_SIZE_LEN = 4;			//CRCフィールド長

            /// <summary>
            /// Names are compared with == against the ASCII-decoded type, so the match is
            /// case-sensitive, which matters because PNG chunk names such as tRNS mix cases.
            /// </summary>
            protected const string CONST_CHUNK_IHDR = "IHDR";		//"IHDR"チャンク名
            protected const string CONST_CHUNK_IDAT = "IDAT";		//"IDAT"チャンク名
            protected const string CONST_CHUNK_IEND = "IEND";		//"IEND"チャンク名
            protected const string CONST_CHUNK_TRNS = "tRNS";		//"tRNS"チャンク名
            protected const string CONST_CHUNK_PLTE = "PLTE";		//"PLTE"チャンク名
            /// <summary>
            /// Offsets within the 13-byte IHDR data; UpdateIHDR reads width and height as 4-byte
            /// values and the bytes at 8, 9 and 10, and leaves the filter and interlace bytes
            /// unread.
            /// </summary>
            protected const int CONST_WIDTH_OFFSET = 0;		//幅データオフセット
            protected const int CONST_HEIGHT_OFFSET = 4;			//高さデータオフセット
            protected const int CONST_BIT_PER_PIXEL_OFFSET = 8;		//BPPデータオフセット
            protected const int CONST_COLOR_TYPE_OFFSET = 9;		//色形式データオフセット
            protected const int CONST_COMPRESSION_OFFSET = 10;		//圧縮フォーマットデータオフセット
            protected const int CONST_FILTER_OFFSET = 11;			//フィルタ形式オフセット
            protected const int CONST_INTERLACE_OFFSET = 12;		//インターレース形式オフセット
            protected const int CONST_IHDR_DATA_SIZE = 13;		//"IHDR"チャンクデータ長

            /// <summary>
            /// Filled only by UpdateIHDR; since each caller makes a new reader, values from an
            /// earlier file never carry over.
            /// </summary>
            protected uint m_Width;									//画像の幅
            protected uint m_Height;								//画像の高さ
            /// <summary>
            /// Holds IHDR byte 8, which PNG defines as the bit depth per sample or palette index,
            /// not per pixel: an 8-bit RGB image stores 8 here.
            /// </summary>
            protected byte m_BitPerPixel;							//1ピクセルあたりのビット数
            protected byte m_ColorType;
                                        //色形式
                                        //0	：モノクロ/グレースケール
                                        //1	：予約フィールド
                                        //2	：RGB3要素
                                        //3	：256色/パレット
                                        //4	：αチャネル付きグレースケール
                                        //5	：予約フィールド
                                        //6	：RGB4要素(b, g, r, α)
            protected byte m_Compression;							//圧縮フォーマット
            //確認用
            protected int m_Status;								//ファイル状態

            //拡張
            //RAWデータ取得用パレット
            protected RGBPaletteEntry[] m_palette;

            //チャンクデータ構造体
            public struct ChunkData
            {
                /// <summary>
                /// ChunkSize counts the data alone, without the 8-byte header or the 4-byte CRC;
                /// DataOffset is the stream position right after the header, and the Update methods
                /// read chunk data from these two values.
                /// </summary>
                public string ChunkType;    //チャンクタイプ
                public uint ChunkSize;      //チャンクサイズ
                public uint DataOffset;     //チャンクデータオフセット
            }

            //呼び出し元
            protected PngAsset m_PngAssetObj;
            //チャンク属性配列
            protected ArrayList m_ChunkArray;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="pngAssetObj">呼び出し元オブジェクト</param>
            public PngReader(PngAsset pngAssetObj)
            {
                m_PngAssetObj = pngAssetObj;
                // The owner's seek value is reset before any ReadFileRowData call is made on this
                // reader's behalf.
                m_PngAssetObj.m_SeekValue = 0;
                // Status 4 means no step has yet reported a failure; ReadFile's catch relies on it
                // to tell an exception from a check that already failed.
                m_Status = 4;   //未処理
            }

            /// <summary>
            /// Runs the signature check, the chunk scan and the data extraction in that order and
            /// stops at the first false. A step that rejects the file sets m_Status itself: 3 for a
            /// bad structure, 2 when a palette read fails. A false from ReadFileRowData or GetValue
            /// leaves 4, and only full success sets 0.
            /// </summary>
            public bool ReadFile(string FilePath)
            {
                FileStream fs = null;
                try
                {
                    // FileMode.Open throws for a missing file, and the catch below handles it.
                    fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    //ファイルを初めから読み込む
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        //署名読み込み
                        if (!ReadSignature(br))
                        {
                            return false;
                        }

                        //チャンク属性を解析
                        if (!ReadChunk(br))
                        {
                            return false;
                        }

                        //データを取得
                        if (!UpdateData(br))
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    // Any exception reaches this point, not only a missing file. It becomes status
                    // 1 only while no step has set a status, so a 2 or 3 that was already recorded
                    // is kept.
                    if (m_Status == 4)
                    {
                        //ファイルなし
                        m_Status = 1;
                    }
                    return false;
                }
                finally
                {
                    // The using block has usually closed the stream already, and closing it again
                    // has no effect; this also covers an exit before the using block ran.
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                // Status 0 is what makes Width, Height, BitPerPixel, ColorType and Compression
                // return real values.
                m_Status = 0;
                return true;
            }

            #region 署名

            //署名の解析
            protected bool ReadSignature(BinaryReader br)
            {
                byte[] FileSig = new byte[Signature.Length];

                //データを読み込む
                if (!m_PngAssetObj.ReadFileRowData(br, 0, Signature.Length, ref FileSig))
                {
                    return false;
                }

                // Compares byte by byte, and the first mismatch sets status 3. A false from
                // ReadFileRowData returns before the comparison without touching the status.
                for (int i = 0; i < Signature.Length; i++)
                {
                    if (Signature[i] != FileSig[i])
                    {
                        //シグネチャ一致しなければ、エラー
                        m_Status = 3;
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// The fixed leading bytes a PNG file must start with; ReadSignature reads exactly this
            /// many bytes and compares all of them.
            /// </summary>
            static byte[] Signature = new byte[]{
													(byte)0x89, (byte)0x50, (byte)0x4E, (byte)0x47,
													(byte)0x0D, (byte)0x0A, (byte)0x1A, (byte)0x0A,
												};
            #endregion

            //チャンク属性取得
            protected bool ReadChunk(BinaryReader br)
            {
                // Records every chunk from the first header through IEND in file order, unknown
                // chunks included; the Update methods later search this list by name and take the
                // first match. A new list on each call keeps an earlier read's chunks out.
                m_ChunkArray = new ArrayList();

                //ASCII文字列変換オブジェクト作成
                Encoding ChunkTypeString = System.Text.Encoding.ASCII;
                //チャンク開始アドレス
                long ChunkPos = 0;

                ChunkData OneChunk;
                //"IEND"チャンクまでループ
                do
                {
                    OneChunk = new ChunkData();
                    //データ長フィールドかつチャンクタイプフィールドの大きさ
                    int size = (CONST_DATA_SIZE_LEN + CONST_CHUNK_SIZE_LEN);
                    //チャンク大きさとチャンクタイプを格納する配列
                    byte[] chunkHeader = new byte[size];
                    // Reads length and type together; the stream position after this read is taken
                    // below as the chunk's data start.
                    if (!m_PngAssetObj.ReadFileRowData(br, (uint)ChunkPos, (int)size, ref chunkHeader))
                    {
                        return false;
                    }
                    uint tempChunkSize =0;
                    // The 4-byte length at header offset 0 is converted by the owner's GetValue,
                    // after the caller has set m_isBigEndian to true.
                    if (!m_PngAssetObj.GetValue(chunkHeader, 0, ref tempChunkSize))
                    {
                        return false;
                    }
                    // The next header position is DataOffset + ChunkSize + 4 CRC bytes, computed
                    // as long: data starting at position 16 with size 13 puts the next header at
                    // 33. The loop ends only after a chunk named IEND has been added; otherwise a
                    // false from a read or conversion, or an exception, ends it.
                    OneChunk.ChunkSize = tempChunkSize;
                    //チャンクタイプをASCII文字列に
                    OneChunk.ChunkType = ChunkTypeString.GetString(chunkHeader, CONST_DATA_SIZE_LEN, CONST_CHUNK_SIZE_LEN);

                    //チャンク大きさとチャンクタイプを格納する配列削除
                    chunkHeader = null;

                    //チャンクデータ格納領域の先頭アドレス
                    OneChunk.DataOffset = (uint)br.BaseStream.Position;

                    //次のチャンク開始位置
                    ChunkPos = (long)OneChunk.DataOffset + OneChunk.ChunkSize + CONST_CRC_SIZE_LEN;

                    //ArrayListに保持
                    m_ChunkArray.Add(OneChunk);
                }
                while (OneChunk.ChunkType != CONST_CHUNK_IEND);
                // IEND itself is the last entry in the list.
                return true;
            }

            //データ解析
            protected virtual bool UpdateData(BinaryReader br)
            {
                //IHDRチャンクから取得
                if (!UpdateIHDR(br))
                {
                    // IHDR is required and read first. PLTE is read before tRNS because UpdateTRNS
                    // writes alpha into the palette that UpdatePLTE builds.
                    return false;
                }

                //PLTEチャンクから取得
                if (!UpdatePLTE(br))
                {
                    return false;
                }

                //tRNSチャンクから取得
                if (!UpdateTRNS(br))
                {
                    return false;
                }
                return true;
            }

            //IHDRチャンクから取得
            protected bool UpdateIHDR(BinaryReader br)
            {
                // Finds the first IHDR; after the break the enumerator's Current still points at
                // that chunk, and the code below reads it from there.
                bool isFound = false;
                IEnumerator enumChunk = m_ChunkArray.GetEnumerator();
                while (enumChunk.MoveNext())
                {
                    if (((ChunkData)enumChunk.Current).ChunkType == CONST_CHUNK_IHDR)
                    {
                        isFound = true;
                        break;
                    }
                }

                //IHDRチャンクが見つからなければエラー
                if (!isFound)
                {
                    // A missing IHDR, or one whose data is not exactly 13 bytes long, sets status
                    // 3.
                    m_Status = 3;
                    return false;
                }

                //IHDRチャンクのデータ長が規定外なら、エラー
                if (((ChunkData)enumChunk.Current).ChunkSize != CONST_IHDR_DATA_SIZE)
                {
                    m_Status = 3;
                    return false;
                }

                //データを取得
                byte[] IHDR = new byte[CONST_IHDR_DATA_SIZE];
                // Reads from the recorded data offset, so it does not depend on where the chunk
                // walk left the stream.
                if (!m_PngAssetObj.ReadFileRowData(br, ((ChunkData)enumChunk.Current).DataOffset, CONST_IHDR_DATA_SIZE, ref IHDR))
                {
                    return false;
                }

                //幅・高さ取得
                uint tempWidth = 0;
                // Width and height are 4-byte values at offsets 0 and 4 converted through
                // GetValue; the other fields are single bytes taken directly from the buffer.
                if (!m_PngAssetObj.GetValue(IHDR, CONST_WIDTH_OFFSET, ref tempWidth))
                {
                    return false;
                }
                m_Width = tempWidth;
                uint tempHeight = 0;
                if (!m_PngAssetObj.GetValue(IHDR, CONST_HEIGHT_OFFSET, ref tempHeight))
                {
                    return false;
                }
                m_Height = tempHeight;
                //1ピクセルあたりのビット数
                m_BitPerPixel = IHDR[CONST_BIT_PER_PIXEL_OFFSET];
                //圧縮フォーマット
                m_Compression = IHDR[CONST_COMPRESSION_OFFSET];
                //色形式
                m_ColorType = IHDR[CONST_COLOR_TYPE_OFFSET];
                // The values are stored without range checks; the outer UpdateData validates only
                // the compression byte.
                return true;
            }

            //PLTEチャンクから取得
            protected bool UpdatePLTE(BinaryReader br)
            {
                // A missing PLTE is not an error: the method returns true and m_palette stays
                // null. UpdateTRNS and then ConvBitmap, through Palette, receive that null.
                bool isFound = false;
                IEnumerator enumChunk = m_ChunkArray.GetEnumerator();
                while (enumChunk.MoveNext())
                {
                    if (((ChunkData)enumChunk.Current).ChunkType == CONST_CHUNK_PLTE)
                    {
                        isFound = true;
                        break;
                    }
                }

                //PLTEチャンクが見つからなければ、正常に終了
                if (!isFound)
                {
                    return true;
                }

                //PLTEチャンク各フィールド取得
                int dataSize = ((int)((ChunkData)enumChunk.Current).ChunkSize);
                // Both fields are uint. Cast to int, a value of 2^31 or more becomes negative, and
                // the bounds check below rejects it.
                int dataOffset = ((int)((ChunkData)enumChunk.Current).DataOffset);

                //PLTEチャンクのデータ長が3の倍数でなければ、エラー
                if (dataSize % 3 != 0)
                {
                    // Each entry takes 3 bytes (R, G, B), so a length such as 10 is rejected with
                    // status 3.
                    m_Status = 3;
                    return false;
                }
                //PLTEチャンクのデータ長がファイルの残りより大きければ、エラー
                if (dataSize < 0 || dataOffset < 0 || dataSize > br.BaseStream.Length - dataOffset)
                {
                    // The palette must fit in the bytes the stream holds after its data offset: in
                    // a 1000-byte file, data at offset 900 may be at most 100 bytes long.
                    m_Status = 3;
                    return false;
                }
                //エントリ度数（エントリ度数=データ長／３）
                int EntryCount = dataSize / 3;

                byte[] PLTE = new byte[dataSize];
                if (!m_PngAssetObj.ReadFileRowData(br, (uint)dataOffset, dataSize, ref PLTE))
                {
                    // A read failure here sets status 2, unlike the structural checks, which set
                    // 3.
                    m_Status = 2;
                    return false;
                }

                //パレット分だけ確保
                int offset = 0;
                // A length of 768 gives 256 entries, and a length of zero passes the checks and
                // gives an empty palette. Every entry's alpha starts at 0xFF, and tRNS may lower
                // it afterwards.
                m_palette = new RGBPaletteEntry[EntryCount];
                for (int i = 0; i < EntryCount; i++)
                {
                    m_palette[i].R = PLTE[offset];
                    m_palette[i].G = PLTE[offset + 1];
                    m_palette[i].B = PLTE[offset + 2];
                    m_palette[i].A = 0xFF;
                    offset += 3;
                }
                return true;
            }

            //tRNSチャンクから取得
            protected bool UpdateTRNS(BinaryReader br)
            {
                bool isFound = false;
                IEnumerator enumChunk = m_ChunkArray.GetEnumerator();
                while (enumChunk.MoveNext())
                {
                    if (((ChunkData)enumChunk.Current).ChunkType == CONST_CHUNK_TRNS)
                    {
                        isFound = true;
                        break;
                    }
                }

                //tRNSチャンクが見つからなければ、正常に終了
                if (!isFound)
                {
                    return true;
                }
                //tRNSチャンク各フィールド取得
                int dataSize = ((int)((ChunkData)enumChunk.Current).ChunkSize);
                int dataOffset = ((int)((ChunkData)enumChunk.Current).DataOffset);
                //パレットがなければ、正常に終了
                if (m_palette == null)
                {
                    // tRNS is ignored unless a PLTE was read, so transparency data for grayscale
                    // or RGB images is not applied here.
                    return true;
                }
                //PLTEチャンクのデータ長より長いなら、エラー
                if (dataSize > m_palette.Length)
                {
                    // tRNS may have fewer entries than the palette but not more: with 256 palette
                    // entries, 257 bytes set status 3.
                    m_Status = 3;
                    return false;
                }
                byte[] tRNS = new byte[dataSize];
                if (!m_PngAssetObj.ReadFileRowData(br, (uint)dataOffset, dataSize, ref tRNS))
                {
                    m_Status = 2;
                    return false;
                }

                //α値上書き
                for (int i = 0; i < dataSize; i++)
                {
                    // Only the first dataSize entries change: a 4-byte tRNS over 256 entries sets
                    // the alpha of entries 0 to 3, and entries 4 to 255 stay 0xFF.
                    m_palette[i].A = ((byte)tRNS[i]);
                }
                return true;
            }

            //取得・外部公開
            public uint Width
            {
                // Each header getter returns 0 unless the last ReadFile fully succeeded, so a
                // failed read never exposes partly filled values.
                get
                {
                    if (m_Status == 0)
                    {
                        return m_Width;
                    }
                    return 0;
                }
            }
            public uint Height
            {
                get
                {
                    if (m_Status == 0)
                    {
                        return m_Height;
                    }
                    return 0;
                }
            }
            public byte BitPerPixel
            {
                get
                {
                    if (m_Status == 0)
                    {
                        return m_BitPerPixel;
                    }
                    return 0;
                }
            }
            public byte ColorType
            {
                get
                {
                    if (m_Status == 0)
                    {
                        return m_ColorType;
                    }
                    return 0;
                }
            }
            public byte Compression
            {
                get
                {
                    if (m_Status == 0)
                    {
                        return m_Compression;
                    }
                    return 0;
                }
            }

            //RAWデータ取得用パレット
            public RGBPaletteEntry[] Palette
            {
                // Not gated by status: it can return a palette built before a later step failed,
                // or null when no PLTE was found.
                get { return m_palette; }
            }

            //ファイル状態
            public int Status
            {
                // Reads 0 after success. Otherwise it is 4 before a read or after an unreported
                // false, 1 after an exception while still 4, 2 after a palette read failure, and 3
                // after a failed structural check.
                get { return m_Status; }
            }
        }

        //色形式
        protected byte m_ColorType;

        /// <summary>
        /// Replaced by a new reader on each ReadFile and on each GetImageData that decodes, so it
        /// holds the palette from the latest parse.
        /// </summary>
        protected PngReader m_PngReader;

        //コンストラクタ
        public PngAsset()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PngAsset(long id, string name, bool isVirtualAsset, string filePath)
            : base(id, name, CodingType.Still_PNG, isVirtualAsset, filePath)
        {
            // Starting as unread makes the first GetImageData parse and decode the file.
            m_isFileRead = false;
            m_PngReader = null;
        }

        #region 内部状態へのアクセス

        /// <summary>
        /// PNGファイルを内部データに設定する
        /// </summary>
        /// <param name="FilePath"> 設定するファイルのパス </param>
        /// <returns>実行結果</returns>
        public override AuthAppResult ReadFile(string FilePath)
        {
            // Set before the reader exists, because the reader converts PNG's big-endian length
            // and size fields through this object's GetValue.
            m_isBigEndian = true;
            m_PngReader = new PngReader(this);
            //ファイルを読み込む
            if (!m_PngReader.ReadFile(FilePath))
            {
                // The reader's status is always non-zero on this path; copying it lets callers see
                // which check failed.
                m_Status = m_PngReader.Status;
                return new AuthAppResult(AuthAppResultCode.ImageFileReadError);
            }
            //すぐに呼び出されることがなさそうなのでm_isFileReadはセットしない

            //各データ更新
            bool ret = UpdateData();
            // UpdateData fails only on a non-zero compression byte, and by then width, height and
            // bit depth have already been copied.
            if (!ret)
            {
                //画像ではない
                return new AuthAppResult(AuthAppResultCode.ImageFileReadError);
            }
            m_Status = 0;
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// データを更新する
        /// </summary>
        protected bool UpdateData()
        {
            //幅・高さ取得
            m_Height = m_PngReader.Height;
            // The reader has succeeded at this point, so its getters return the parsed values
            // rather than 0.
            m_Width = m_PngReader.Width;
            m_BitPerPixel = m_PngReader.BitPerPixel;

            //圧縮フォーマット取得
            if (m_PngReader.Compression != 0)
            {
                //正常な形式ではないので終了
                m_Compression = 3;
                // PNG defines only compression method 0, so any other byte fails. The asset's
                // m_Compression becomes 3 in that case and 2 on success.
                m_Status = 3;
                return false;
            }
            //圧縮形式設定
            m_Compression = 2;

            //色フォーマットを取得
            m_ColorType = m_PngReader.ColorType;
            // ColorType is copied last, so after a failure it keeps its earlier value.
            return true;
        }

        /// <summary>
        /// 画像データを取得する
        /// </summary>
        /// <param name="PixelData"> ピクセルのデータ</param>
        /// <returns> 実行結果 </returns>
        public override int GetImageData(out PixelData PixelData)
        {
            return (GetImageData(out PixelData, false));
        }
        /// <summary>
        /// 画像データを取得する
        /// </summary>
        /// <param name="PixelData"> ピクセルのデータ</param>
        /// <param name="b_Rereading">ファイルが読み込まれていても、再度読みこなかを設定する 時短設定で使用</param>
        /// <returns> 実行結果 </returns>
        public override int GetImageData(out PixelData PixelData, bool b_Rereading)
        {
            // Decodes only on the first call or when b_Rereading is true; later calls return the
            // cached m_PixelData without touching the file.
            if ((!m_isFileRead) || b_Rereading)
            {
                m_isBigEndian = true;
                m_PngReader = new PngReader(this);
                //ファイルを読み込む
                if (!m_PngReader.ReadFile(FilePath))
                {
                    // On failure PixelData is an empty value with DataLength 0, and the reader's
                    // non-zero status is returned.
                    PixelData = new PixelData();
                    PixelData.DataLength = 0;
                    m_Status = m_PngReader.Status;
                    return m_Status;
                }

                //Bitmap画像に変換(この時点では、まだPixelDataに変換されていない)
                Bitmap image = new Bitmap(m_filePath);
                //メモリストリームにbmp画像データを保存
                //(メモリ上で高速に処理するため、FileStreamで一度ファイルに保存するのを回避)
                MemoryStream ms = new MemoryStream();
                // System.Drawing decodes the whole file and it is re-encoded as BMP in memory; of
                // the chunk parse above, only the palette is passed on.
                image.Save(ms, ImageFormat.Bmp);

                //RAWデータへ変換（このタイミングでPixelDataに変換される）
                new ConvBitmap(ms, m_PngReader.Palette, this);

                // The ConvBitmap instance is not kept, and this method returns this asset's
                // m_PixelData, so the flag is set only after that conversion has run. This path
                // does not call UpdateData, so m_Width, m_Height and m_ColorType are not
                // refreshed.
                m_isFileRead = true;

                //Bitmapオブジェクトの解体
                image.Dispose();

                ms = null;
                image = null;
            }
            // When the cache is used, this is the data from an earlier call.
            PixelData = m_PixelData;
            return 0;
        }

        /// <summary>
        /// 画像データを取得する
        /// </summary>
        /// <param name="PixelData"> ピクセルのデータ</param>
        /// <param name="PaletteData"> パレットのデータ </param>
        /// <returns> 実行結果 </returns>
        public override int GetImageData(out PixelData PixelData, out YUVPalette PaletteData)
        {
            int ret = GetImageData(out PixelData);
            if (ret != 0)
            {
                // On failure the out palette is emptied field by field and the status is passed
                // on.
                PaletteData.EntryCount = 0;
                PaletteData.entries = null;
                return ret;
            }

            // This is the asset's YUV m_Palette, not the reader's RGB Palette.
            PaletteData = m_Palette;
            return 0;
        }

        /// <summary>
        /// パレットデータを取得する。
        /// </summary>
        /// <param name="PaletteData"> パレットデータ</param>
        /// <returns> 実行結果 </returns>
        public override int GetPaletteData(out YUVPalette PaletteData)
        {
            PixelData temp;
            // Decodes if needed and passes on its status; the pixel data is discarded.
            int ret = GetImageData(out temp, out PaletteData);
            if (ret != 0)
            {
                return ret;
            }
            PaletteData = m_Palette;
            return 0;
        }

        /// <summary>
        /// サムネイル 画像を作成する
        /// </summary>
        /// <returns> 作成されたビットマップ オブジェクト </returns>
        protected override Bitmap InternalCreateThumbnail(YUVPalette yuvPalette)
        {
            // A non-empty palette renders through GetBitmap from the decoded pixels. Its return
            // code is not checked, so when decoding fails tmp is null and null is returned. An
            // empty palette loads the file directly.
            if (yuvPalette.Equals(YUVPalette.Empty) == false)
            {
                Bitmap tmp;
                GetBitmap(out tmp, yuvPalette);
                return tmp;
            }
            else
            {
                return new Bitmap(m_filePath);
            }
        }
        #endregion
        #region ビットマップ オブジェクトへのキャスト
        /// <summary>
        /// イメージの Bitmap オブジェクトを取得する。
        /// </summary>
        /// <param name="BitmapObj"> Bitmap オブジェクトへのポインタ </param>
        /// <returns> 実行結果 </returns>
        public override int GetBitmap(out Bitmap BitmapObj)
        {
            // Loads straight from the file without the reader or the cached pixels, so it returns
            // 0 whenever the Bitmap constructor does not throw.
            BitmapObj = new Bitmap(m_filePath);
            return 0;
        }
        /// <summary>
        /// 使用するパレットを変更する
        /// </summary>
        /// <param name="PaletteData"> 変更されたパレット情報</param>
        /// <returns> 実行結果 </returns>
        public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData)
        {
            PixelData tmpData;
            // Makes sure decoded pixels exist, then lets ConvBitmap render them with the given
            // palette; the result is read back from this asset's m_Bitmap.
            int ret = GetImageData(out tmpData);
            if (ret != 0)
            {
                BitmapObj = null;
                return ret;
            }
            //パレットデータの変更
            new ConvBitmap(m_PixelData, PaletteData, this);
            BitmapObj = m_Bitmap;
            return 0;
        }

        /// <summary>
        /// 使用するパレットと、width、heightを指定して変更する
        /// </summary>
        /// <param name="PaletteData"> 変更されたパレット情報</param>
        /// <param name="width"> ピクセルデーターの横幅</param>
        /// <param name="height"> ピクセルデーターの縦幅</param>
        /// <returns> 実行結果 </returns>
        public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData, ushort width, ushort height)
        {

            PixelData tmpData;
            // Same as the overload above, except that width and height are also passed to
            // ConvBitmap.
            int ret = GetImageData(out tmpData);
            if (ret != 0)
            {
                BitmapObj = null;
                return ret;
            }
            //パレットデータの変更
            new ConvBitmap(m_PixelData, PaletteData, this, width, height);
            BitmapObj = m_Bitmap;
            return 0;
        }

        #endregion	//ビットマップ オブジェクトへのキャスト

        /// <summary>
        /// 色形式を取得
        /// </summary>
        public byte ColorType
        {
            get
            {
                // Only UpdateData sets it, so it keeps its default of 0 until a ReadFile has
                // succeeded.
                return m_ColorType;
            }
        }

    }
}
