/*
 * Provides the abstract base for still-image assets: header properties, the palette-indexed pixels
 * and YUV palette, and a static thumbnail cache shared by all instances. GetThumbnail searches the
 * cache under a ReaderWriterLock. On a miss it calls the subclass's InternalCreateThumbnail, may
 * shrink the result with NormalizeThumbnail, stores it with FillInCache and then calls FreeData.
 * Cache keys combine the file path's hash with the content hash in HashValue, which HashCalc fills
 * with SHA-1 digests. Helpers read header values with optional byte swapping and crop or rescale
 * images into palette indices. The nested ConvBitmap turns BMP streams into PixelData and
 * PixelData into ARGB bitmaps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// Subclasses supply the decoding through InternalCreateThumbnail and the GetImageData and
    /// GetPaletteData overloads. Everything else here works on the protected m_ fields that those
    /// methods and ConvBitmap fill.
    /// </summary>
    [Serializable]
    public abstract class StillImage : AbstractAsset
    {
        /// <summary>
        /// Palette-indexed pixels, one byte per pixel, stored row by row from the top; DataLength
        /// is width × height.
        /// </summary>
        [Serializable]
        public struct PixelData
        {
            public ulong DataLength;
            public ushort width;
            public ushort height;
            /// <summary>
            /// The buffer is null when nothing is decoded. FreeData sets it back to null and zeroes
            /// the three size fields, so a zero DataLength together with a null buffer marks an
            /// unloaded image.
            /// </summary>
            public byte[] data;

            /// <summary>
            /// Has no buffer and a size of zero.
            /// </summary>
            public static readonly PixelData Empty = new PixelData(0, 0, 0, null);            

            /// <summary>
            /// Because this constructor is private, only Empty uses it. Other code builds a
            /// PixelData with the default constructor and then assigns the fields one by one.
            /// </summary>
            private PixelData(ulong dataLength, ushort width, ushort height, byte[] data)
            {
                DataLength = dataLength;
                this.width = width;
                this.height = height;
                this.data = data;
            }
        }

        /// <summary>
        /// Names for the raw values held in m_Compression and returned by Compression. The property
        /// exposes the plain ushort, not this enum.
        /// </summary>
        public enum EnumCompressionType
        {
            EnumUnCompressed = 0,
            EnumLZW = 1,
            EnumLZ77 = 2,
            EnumUnknown = 3
        }

        /// <summary>
        /// Error codes stored as an int in m_Status. ConvBitmap and the reading helpers set one of
        /// these before returning false, and callers read it back through Status.
        /// </summary>
        public enum EnumError
        {
            EnumErrorNone = 0,
            EnumFileOpenError = 1,
            EnumFileReadError = 2,
            EnumFileFormatError = 3,
            EnumNoneFileOpen = 4,
            EnumMemoryError = 5,
        }

		#region Member Variable

		/// <summary>
		/// These are the header dimensions and can differ from the width and height inside
		/// m_PixelData. ComputeHash and GetAutoCropPixelData_Slow read these fields, not the pixel
		/// data's own size, so both must agree for those methods to index correctly.
		/// </summary>
		protected uint m_Width;
		protected uint m_Height;
		protected ushort m_BitPerPixel;
		protected ushort m_Compression;
		/// <summary>
		/// Selects the coefficients ColorCoefficient uses for every RGB and YUV conversion in
		/// ConvBitmap. The same palette bytes therefore give different colours under a different
		/// mode.
		/// </summary>
		protected Library.ColorMode m_ColorMode;
        /// <summary>
        /// Failing helpers store an EnumError value here as an int before returning false. Only the
        /// constructor, the ConvBitmap constructors and a successful pixel-to-bitmap conversion
        /// reset it.
        /// </summary>
        protected int m_Status;
		protected bool m_isPropatyRead = false;
		protected bool m_isFileRead = false;

		/// <summary>
		/// When true, both GetValue overloads swap byte order after reading. ConvBitmap saves this
		/// flag, clears it while parsing little-endian BMP data, and restores it in a finally
		/// block.
		/// </summary>
		protected bool m_isBigEndian = false;

		/// <summary>
		/// These hold the decoded palette and pixels. FreeData empties both, and ConvBitmap writes
		/// straight into them, replacing whatever an earlier decode left.
		/// </summary>
		protected Library.YUVPalette m_Palette;
		protected PixelData m_PixelData;
		/// <summary>
		/// Set by the ConvBitmap constructors that render PixelData to a 32-bit ARGB bitmap.
		/// </summary>
		protected Bitmap m_Bitmap;
        /// <summary>
        /// The stream position ReadFileRowData believes the reader is at. A read whose offset
        /// equals it skips the seek, so it stays correct only while nothing else moves the stream
        /// between calls.
        /// </summary>
        protected long m_SeekValue = 0;

		#endregion

		#region Constructor, Destructor Method

        /// <summary>
        /// Leaves m_Status at 0, which is EnumErrorNone. The full constructor instead marks the
        /// asset as having no file read yet.
        /// </summary>
        protected StillImage()
            : base()
        {
        }

        protected StillImage(long id, string name, CodingType codingType, bool isVirtualAsset, string filePath)
            : base(id, name, codingType, isVirtualAsset, filePath)
        {
            ObjectType = Common.ObjectType.StillImage;
            // 4 is EnumNoneFileOpen: no file has been read yet.
            m_Status = 4;	//파일읽기전
            m_isPropatyRead = false;
            m_isFileRead = false;
        }

		#endregion

		#region Abstract Function

		/// <summary>
		/// GetThumbnail calls this with the writer lock held and calls FreeData afterwards, so
		/// decoded data left in m_PixelData and m_Palette is released after each build. A null
		/// return means nothing is cached and the next request tries again.
		/// </summary>
		protected abstract Bitmap InternalCreateThumbnail(Library.YUVPalette yuvPalette);

		/// <summary>
		/// HashCalc_StillImage treats any return other than 0 as failure and skips the image,
		/// leaving its previous HashValue in place.
		/// </summary>
		public abstract int GetImageData(out PixelData PixelData);

        public abstract int GetImageData(out PixelData PixelData, bool b_Rereading);

		public abstract int GetImageData(out PixelData PixelData, out Library.YUVPalette PaletteData);

		public abstract int GetPaletteData(out Library.YUVPalette PaletteData);

        /// <summary>
        /// The obsolete GetBitmap overloads are still abstract, so every subclass must implement
        /// them.
        /// </summary>
        [Obsolete]
		public abstract Int32 GetBitmap(out Bitmap BitmapObj);

        [Obsolete]
        public abstract Int32 GetBitmap(out Bitmap BitmapObj, Library.YUVPalette PaletteData);

        [Obsolete]
        public abstract Int32 GetBitmap(out Bitmap BitmapObj, Library.YUVPalette PaletteData, ushort width, ushort height);

		#endregion

        #region Thumbnail cache

        /// <summary>
        /// One cached image for one palette. It holds a weak reference to the bitmap and a flag for
        /// whether it is unreduced; SearchThumbnailInCache uses the flag to decide whether the
        /// record can answer a full-size request.
        /// </summary>
        private class CacheRecord
        {
            /// <summary>
            /// A weak reference, so cached thumbnails never keep bitmaps alive by themselves.
            /// </summary>
            WeakReference m_imageRef;
            bool m_isFullSize;
            internal WeakReference ImageRef
            {
                get { return m_imageRef; }
            }
            internal bool IsFullSize
            {
                get { return m_isFullSize; }
            }
            internal CacheRecord(Bitmap bmp, bool isFullSize)
            {
                this.m_imageRef = new WeakReference(bmp);
                this.m_isFullSize = isFullSize;
            }
        }

        /// <summary>
        /// Lazily created without synchronisation; two threads arriving at the same time could each
        /// create a lock.
        /// </summary>
        static ReaderWriterLock _thumbnailCacheLock;
        protected static ReaderWriterLock ThumbnailCacheLock
        {
            get
            {
                if (_thumbnailCacheLock == null)
                {
                    _thumbnailCacheLock = new ReaderWriterLock();
                }
                return _thumbnailCacheLock;
            }
        }
        /// <summary>
        /// The outer table maps a GetFirstKey value (file path and content hash) to an inner
        /// Hashtable, which maps a palette's hash code to a CacheRecord. It is created on first
        /// use, like the lock.
        /// </summary>
        static Hashtable _thumbnailCache;
        protected static Hashtable ThumbnailCache
        {
            get
            {
                if (_thumbnailCache == null)
                {
                    _thumbnailCache = new Hashtable();
                }
                return _thumbnailCache;
            }
        }

        //! 디코딩 캐쉬 키는 파일명 + Hashtable.
        protected int GetFirstKey()
        {
            // The key XORs the path's string hash with the hash string's hash; with illustrative
            // hash codes 0x1234 and 0x00FF the key is 0x12CB. A null path leaves the path part 0,
            // but the cache methods here only ask for a key when m_filePath is set.
            int key = 0;
            if (m_filePath != null)
            {
                key = m_filePath.GetHashCode();
            }
            // With no content hash, the key depends on the file path alone.
            if ((m_hash != null) && (m_hash.Length > 0))
            {
                // The hex string is built once per hash value and reused until HashValue is
                // assigned again, which resets it to null.
                if (m_hashString == null)
                {
                    StringBuilder build = new StringBuilder();
                    for (int i = 0; i < m_hash.Length; i++)
                    {
                        // "{0:X}" has no padding, so bytes 0x01,0x23 and 0x12,0x03 both give
                        // "123"; the string is therefore not a unique rendering of the hash.
                        build.AppendFormat("{0:X}", m_hash[i]);
                    }
                    m_hashString = build.ToString();
                }
                key ^= m_hashString.GetHashCode();
            }
            return key;
        }		

        /// <summary>
        /// SHA-1 digest set by ComputeHash through HashValue. It is null when hashing failed or has
        /// not run. It is serialized, while the derived hex string is not.
        /// </summary>
        private byte[] m_hash = null;

        [NonSerialized]
        private string m_hashString = null;

        [NonSerialized]
        static Hashtable _thumbnailCacheIndex;
        /// <summary>
        /// Maps a file path to the list of outer cache keys stored for it. ClearThumbnailCaches can
        /// then find every bucket for a path even after HashValue has changed and GetFirstKey would
        /// give a different key.
        /// </summary>
        protected static Hashtable ThumbnailCacheIndex
        {
            get
            {
                if (_thumbnailCacheIndex == null)
                {
                    _thumbnailCacheIndex = new Hashtable();
                }
                return _thumbnailCacheIndex;
            }
        }
        /// <summary>
        /// Records which cache keys belong to a file path so ClearThumbnailCaches can drop every
        /// entry for that file; a key is stored once per path.
        /// </summary>
        protected void AddThumbnailCacheIndex(int hashCode)
        {
            if (m_filePath != null)
            {
                // Any exception while updating the index is swallowed. By this point FillInCache
                // has already stored the cache entry itself.
                try
                {
                    //! 로딩실패일 경우에 캐쉬위치정보를 남기는것이 문제가 됨.
                    if (ThumbnailCacheIndex.ContainsKey(m_filePath))
                    {
                        ArrayList list = (ArrayList)ThumbnailCacheIndex[m_filePath];
                        if (!list.Contains(hashCode))
                        {
                            list.Add(hashCode);
                        }
                    }
                    else
                    {
                        ArrayList list = new ArrayList();
                        list.Add(hashCode);
                        ThumbnailCacheIndex.Add(m_filePath, list);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Expects the caller to hold ThumbnailCacheLock. A full-size record can serve either kind
        /// of request, but a reduced record only serves requests that are not for full size. A
        /// record whose bitmap has been collected counts as a miss.
        /// </summary>
        protected Bitmap SearchThumbnailInCache(Library.YUVPalette yuvPalette, bool fullSized)
        {
            // Assets without a path are never served from the cache. Every lookup for them returns
            // null, and FillInCache never stores them.
            if (m_filePath != null)
            {
                // The Hashtable indexer returns null for a missing key rather than throwing, so a
                // first request for a file falls through to the null return.
                Object o = ThumbnailCache[GetFirstKey()];
                if (o != null)
                {
                    Hashtable imageCache = o as Hashtable;
                    if (imageCache != null)
                    {
                        // Entries inside a file's bucket are keyed by the palette's hash code, so
                        // one file can cache a separate image for each palette.
                        CacheRecord cr = imageCache[yuvPalette.GetHashCode()] as CacheRecord;
                        if (cr != null)
                        {
                            if (cr.IsFullSize || (!fullSized))
                            {
                                // A record whose bitmap has been collected stays in the inner
                                // table until FillInCache overwrites it for the same palette or
                                // ClearThumbnailCaches removes the bucket.
                                if (cr.ImageRef.IsAlive)
                                {
                                    return (Bitmap)cr.ImageRef.Target;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Expects the caller to hold the writer lock. It replaces any record for the same palette,
        /// and the bitmap is held only weakly, so it may disappear from the cache after a
        /// collection.
        /// </summary>
        protected void FillInCache(Bitmap thumbnail, Library.YUVPalette yuvPalette, bool fullSized)
        {
            if (m_filePath != null)
            {
                // GetFirstKey is called three times in this method. Each call gives the same value
                // because nothing here changes the path or the hash.
                Hashtable imageCache = ThumbnailCache[GetFirstKey()] as Hashtable;
                if (imageCache == null)
                {
                    imageCache = new Hashtable();
                    ThumbnailCache[GetFirstKey()] = imageCache;
                }
                imageCache[yuvPalette.GetHashCode()] = new CacheRecord(thumbnail, fullSized);
                // The index records the outer key under this path, so ClearThumbnailCaches can
                // later drop the bucket without recomputing the key.
                AddThumbnailCacheIndex(GetFirstKey());
            }
        }

        public bool IsThumbnailInCache(Library.YUVPalette yuvPalette, bool fullSized)
        {
            // The reader lock is taken here because SearchThumbnailInCache expects the caller to
            // hold it. -1 waits with no timeout, and the finally releases it even if the search
            // throws.
            ThumbnailCacheLock.AcquireReaderLock(-1);
            try
            {
                return SearchThumbnailInCache(yuvPalette, fullSized) != null;
            }
            finally
            {
                ThumbnailCacheLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Only a full-size record counts here, and only if it is at least width × height. A cached
        /// 1920×1080 image answers true for 720×480, while a reduced 480×270 record never does.
        /// </summary>
        public bool IsThumbnailInCache(Library.YUVPalette yuvPalette, ushort width, ushort height)
        {
            ThumbnailCacheLock.AcquireReaderLock(-1);
            try
            {
                Bitmap thumbnail = SearchThumbnailInCache(yuvPalette, true);
                if (thumbnail != null)
                {
                    return (thumbnail.Width >= width) && (thumbnail.Height >= height);
                }
                return false;
            }
            finally
            {
                ThumbnailCacheLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The cache lookup runs under the reader lock and upgrades to the writer lock only on a
        /// miss; the upgrade can let other writers run first, and the image is then built without a
        /// second lookup.
        /// </summary>
        public Bitmap GetThumbnail(Library.YUVPalette yuvPalette, bool fullSized)
        {
            ThumbnailCacheLock.AcquireReaderLock(-1);
            try
            {
                Bitmap result = SearchThumbnailInCache(yuvPalette, fullSized);
                if (result == null)
                {
                    ThumbnailCacheLock.UpgradeToWriterLock(-1);
                    try
                    {
						// The decode runs with the writer lock held, so every other cache reader
						// and writer in the process waits for the whole build.
						result = InternalCreateThumbnail(yuvPalette);
                        if (result != null)
                        {
                            // A full-size request caches the image unreduced. Otherwise
                            // NormalizeThumbnail may replace the image with a smaller copy and
                            // dispose the original before it is cached.
                            if (!fullSized)
                            {
                                result = NormalizeThumbnail(result);
                            }
                            // FillInCache is reached only for a non-null result, so a failed build
                            // leaves no record and the next call tries again.
                            FillInCache(result, yuvPalette, fullSized);
                        }
                        // Decoded pixel and palette data are released after every build, even when
                        // no thumbnail was produced.
                        FreeData();
                    }
                    finally
                    {
                        ThumbnailCacheLock.ReleaseWriterLock();
                    }
                }
                // The caller receives the same Bitmap object that the cache refers to, not a copy,
                // so disposing it also affects later cache hits for this palette.
                return result;
            }
            finally
            {
                // Once the writer lock is released, the upgrade has also handed back the reader
                // lock, so the lock is only released here if it is still held.
                if (ThumbnailCacheLock.IsReaderLockHeld)
                {
                    ThumbnailCacheLock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Returns an image of exactly width × height, scaled from a cached image that is at least
        /// that large.
        /// </summary>
        public Bitmap GetThumbnail(Library.YUVPalette yuvPalette, ushort width, ushort height)
        {
            ThumbnailCacheLock.AcquireReaderLock(-1);
            try
            {
                // Searching with false lets both reduced and full-size records serve this request,
                // as long as they are big enough.
                Bitmap result = SearchThumbnailInCache(yuvPalette, false);
                if (result != null)
                {
                    // A cached image smaller than the request counts as a miss and is rebuilt. For
                    // example, a reduced 480×270 record cannot serve 720×480.
                    if ((result.Width < width) || (result.Height < height))
                    {
                        result = null;
                    }
                }
                if (result == null)
                {
                    ThumbnailCacheLock.UpgradeToWriterLock(-1);
                    try
                    {
						result = InternalCreateThumbnail(yuvPalette);
                        if (result != null)
                        {
                            // A reduced image is cached only if it still covers the requested
                            // size; otherwise the full-size image is cached as a full-size record.
                            Size normalSize = NormalizeSize(result.Size);
                            if ((normalSize.Width >= width) && (normalSize.Height >= height))
                            {
                                result = NormalizeThumbnail(result);
                                FillInCache(result, yuvPalette, false);
                            }
                            else
                            {
                                // For example, a 1920×1080 source asked for at 720×480 normalises
                                // to 480×270, which is too small. The whole 1920×1080 image is
                                // therefore cached as a full-size record and scaled below.
                                FillInCache(result, yuvPalette, true);
                            }
                        }
                        FreeData();
                    }
                    finally
                    {
                        ThumbnailCacheLock.ReleaseWriterLock();
                    }
                }
                // The rescaled copy is new on each call and is never cached.
                if ((result != null) && ((result.Width != width) || (result.Height != height)))
                {
                    // GetThumbnailImage scales to exactly width × height without keeping the
                    // aspect ratio. A 1920×1080 image asked for at 720×480 is scaled by 0.375
                    // across and about 0.444 down.
                    result = result.GetThumbnailImage(width, height, null, IntPtr.Zero) as Bitmap;
                }
                return result;
            }
            finally
            {
                if (ThumbnailCacheLock.IsReaderLockHeld)
                {
                    ThumbnailCacheLock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Halves repeatedly until the width is below 720, and the height shrinks by the same
        /// factor, e.g. 1920×1080 gives 1920 → 960 → 480, factor 4, result 480×270.
        /// </summary>
        protected Size NormalizeSize(Size originalSize)
        {
            const int MIN_SIZE = 720;
            Size rslt = originalSize;
            int ratiox = 1;
            // halve the size until the width is below MIN_SIZE
            int x = rslt.Width;
            // A width already below 720 leaves the size unchanged, so 640×480 stays 640×480. A
            // width of exactly 720 is halved to 360 with factor 2.
            while (x >= MIN_SIZE)
            {
                x = x / 2;
                ratiox *= 2;
            }
            if (ratiox > 1)
            {
                // Integer division truncates: 1000×333 with factor 2 gives 500×166.
                rslt.Width /= ratiox;
                rslt.Height /= ratiox;
            }
            return rslt;
        }

        /// <summary>
        /// Disposes the input bitmap when it returns a resized copy, so callers must not use the
        /// argument afterwards.
        /// </summary>
        protected Bitmap NormalizeThumbnail(Bitmap thumbnail)
        {
            Size normalSize = NormalizeSize(thumbnail.Size);

            // NormalizeSize changes the width whenever it reduces at all, so comparing widths
            // detects any reduction.
            if (normalSize.Width != thumbnail.Width)
            {
                Bitmap resizedbitmap = (Bitmap)thumbnail.GetThumbnailImage(normalSize.Width, normalSize.Height, null, IntPtr.Zero);
                thumbnail.Dispose();
                thumbnail = resizedbitmap;
            }
            return thumbnail;
        }

        /// <summary>
        /// Takes only the reader lock although it changes both tables, so it does not exclude the
        /// readers in GetThumbnail. Returns true if at least one cached bucket was removed.
        /// </summary>
        public static bool ClearThumbnailCaches(string filePath)
        {
            bool result = false;
            ThumbnailCacheLock.AcquireReaderLock(-1);
            try
            {
                if (filePath != null)
                {
                    ArrayList keys = null;
                    // The path's index entry is removed before its buckets, so a later FillInCache
                    // for the same path starts a fresh key list.
                    if (ThumbnailCacheIndex.ContainsKey(filePath))
                    {
                        keys = (ArrayList)ThumbnailCacheIndex[filePath];
                        ThumbnailCacheIndex.Remove(filePath);
                    }
                    if (keys != null)
                    {
                        foreach (Int32 key in keys)
                        {
                            Object o = ThumbnailCache[key];
                            if (o != null)
                            {
                                Hashtable imageCache = o as Hashtable;
                                if (imageCache != null)
                                {
                                    // Clearing the inner table before removing it empties the
                                    // bucket even for code that already holds a reference to it.
                                    imageCache.Clear();
                                }
                                // The result becomes true only for a bucket that still existed. A
                                // path whose listed keys no longer have buckets returns false.
                                ThumbnailCache.Remove(key);
                                result = true;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (ThumbnailCacheLock.IsReaderLockHeld)
                {
                    ThumbnailCacheLock.ReleaseReaderLock();
                }
            }
            return result;
        }
        #endregion

		#region Public Method


        /// <summary>
        /// Clears the decoded palette and pixels and marks the file as not read; the properties
        /// read from the header stay.
        /// </summary>
        public int FreeData()
        {
            m_Palette.entries = null;
            m_Palette.EntryCount = 0;

            m_PixelData.data = null;
            m_PixelData.DataLength = 0;
            m_PixelData.width = 0;
            m_PixelData.height = 0;

            m_isFileRead = false;

            return 0;
        }

		#endregion

		#region Protected Method

		/// <summary>
		/// Only 2- and 4-byte values are supported; any other length sets EnumFileFormatError.
		/// </summary>
		protected bool ReadValue(System.IO.BinaryReader br, UInt32 offset, Int32 paramLength, ref UInt32 val)
		{
			// The buffer is exactly paramLength bytes, so the length check in ReadFileRowData
			// passes. If the stream ends early, ReadBytes returns a shorter array and GetValue
			// then fails with EnumFileReadError.
			byte[] tempData = new byte[paramLength];

			if (!ReadFileRowData(br, offset, paramLength, ref tempData)) {
				return false;
			}

			// For example, a 4-byte read of 01 00 00 00 gives 1, or 16777216 when m_isBigEndian is
			// set on a little-endian host.
			switch (paramLength) {
				case 2:
					UInt16 temp16 = 0;
					if (!GetValue(tempData, 0, ref temp16)) {
						return false;
					}
					val = temp16;
					break;
				case 4:
					if (!GetValue(tempData, 0, ref val)) {
						return false;
					}
					break;
				default:
					// A length such as 1 or 3 is rejected only after the bytes were read, so the
					// stream and m_SeekValue have already advanced.
					m_Status = (int)EnumError.EnumFileFormatError;
					return false;
			}

			return true;
		}


        /// <summary>
        /// An offset of 0 means keep reading at the current position; any other offset seeks
        /// absolutely. ReadBytes may return fewer bytes than asked near the end of the stream, with
        /// no error.
        /// </summary>
        protected bool ReadFileRowData(System.IO.BinaryReader br, UInt32 offset, Int32 length, ref byte[] outputData)
		{
			// outputData is replaced, not filled. This check only rejects a caller buffer shorter
			// than length, and the array handed back has whatever length ReadBytes produced.
			if (outputData.Length < length)
			{
				return false ;
            }

            try
            {
                // Skipping the seek depends on m_SeekValue matching the stream. After 4 bytes are
                // read at offset 10, m_SeekValue is 14, so a read at 14 continues without seeking.
                if (offset != 0 && offset != m_SeekValue)
                {
                    // Seeking to the start and then moving by the offset is an absolute seek done
                    // in two steps.
                    br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                    br.BaseStream.Seek(offset, System.IO.SeekOrigin.Current);
                    m_SeekValue = offset;
                }
                outputData = br.ReadBytes(length);
		        // m_SeekValue advances by the requested length, even when ReadBytes returned fewer
		        // bytes.
		        m_SeekValue += length;
            }
            catch
            {
                m_Status = (int)EnumError.EnumFileReadError;
				return false;
			}
			return true;
		}

		protected bool GetValue(byte[] inputData, Int32 startIndex, ref UInt16 outdata)
		{
			try {
				// BitConverter throws when fewer than 2 bytes remain from startIndex, and that is
				// reported as EnumFileReadError. Bytes 34 12 give 0x1234 on a little-endian host,
				// or 0x3412 in big-endian mode.
				outdata = BitConverter.ToUInt16(inputData, startIndex);
				// BitConverter uses host order, so big-endian input is swapped with
				// NetworkToHostOrder.
				if (m_isBigEndian)
					outdata = (UInt16) System.Net.IPAddress.NetworkToHostOrder((Int16) outdata);
			} catch {
				m_Status = (int)EnumError.EnumFileReadError;
				return false;
			}
			return true;
		}

		protected bool GetValue(byte[] inputData, Int32 startIndex, ref UInt32 outdata)
		{
			try {
				// Works like the 16-bit overload: 00 00 01 00 reads as 65536, or as 256 when
				// m_isBigEndian is set on a little-endian host.
				outdata = BitConverter.ToUInt32(inputData, startIndex);
				if (m_isBigEndian)
					outdata = (UInt32)System.Net.IPAddress.NetworkToHostOrder((Int32)outdata);
			} catch {
				m_Status = (int)EnumError.EnumFileReadError;
				return false;
			}
			return true;
		}

		#endregion

		#region Public Property

		/// <summary>
		/// The setters change only the header values. They do not touch m_PixelData or the cache,
		/// but ComputeHash and GetAutoCropPixelData_Slow read these values.
		/// </summary>
		public uint Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public uint Height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		public Library.ColorMode ColorMode
		{
			get { return m_ColorMode; }
			set { m_ColorMode = value; }
		}

		public ushort BitPerPixel
		{
			get { return m_BitPerPixel; }
		}

		public ushort Compression
		{
			get { return m_Compression; }
		}

		public Int32 Status
		{
			get { return m_Status; }
		}
        /// <summary>
        /// Setting a new hash drops the cached hex string so the next cache key is built from the
        /// new value.
        /// </summary>
        public Byte[] HashValue
        {
            get { return m_hash; }
            set
            {
                m_hash = value;
                m_hashString = null;
            }
        }
				
        /// <summary>
        /// Any exception from the file check is reported as a missing file.
        /// </summary>
        public bool IsFileExist()
        {
            try
            {
                if (System.IO.File.Exists(this.FilePath))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }         
        }

        /// <summary>
        /// Returns Name unless a subclass overrides it.
        /// </summary>
        public virtual string GetName()
        {
            return this.Name;
        }

		#endregion

        #region Public Method : ADI Crop

        /// <summary>
        /// Bounding-box crop over palette indices: a pixel counts as content when its palette entry
        /// has T != 0, and an index missing from the palette fails the crop.
        /// </summary>
        public Common.Error.AuthAppResult GetAutoCropPixelData_Slow(StillImage.PixelData orginalPixelData, IGPGPalette refPalette, ref StillImage.PixelData editPixelData)
        {
            Common.Error.AuthAppResult ret = new Common.Error.AuthAppResult(Common.Error.AuthAppResultCode.Success);

            try
            {
                int minx = 0;
                int miny = 0;
                bool found = false;

                int maxx = 0;
                int maxy = 0;
                // These counters are kept beside the loop variables and always equal x and y.
                int currentPixelSequence = 0;
                int currentLineSequence = 0;
                // Every pixel is checked with a linear search of the palette, so the cost is width
                // × height × palette entries.
                for (int y = 0; y < orginalPixelData.height; y++)
                {
                    currentPixelSequence = 0;
                    for (int x = 0; x < orginalPixelData.width; x++)
                    {
                        byte pixel = orginalPixelData.data[y * orginalPixelData.width + x];

                        int movingPal = -1;

                        Library.YUVPalette yuvPalette = refPalette.YUVPalette;
                        // The first entry whose entry_id equals the pixel byte decides, through
                        // its T, which ConvBitmap uses as alpha. A null entries array throws here,
                        // and the catch reports PaletteNotDefined.
                        foreach (Library.YUVPaletteEntry paletteEntry in yuvPalette.entries)
                        {
                            if (pixel == paletteEntry.entry_id)
                            {
                                movingPal = paletteEntry.T;
                                break;
                            }
                        }

                        if (movingPal == -1)
                        {
                            ret.Code = Common.Error.AuthAppResultCode.PaletteNotDefined;
                            return ret;
                        }

                        // The first content pixel sets both minimums; later hits only lower them.
                        if (movingPal != 0)
                        {
                            if (!found)
                            {
                                minx = currentPixelSequence;
                            }
                            else
                            {
                                if (minx > currentPixelSequence)
                                {
                                    minx = currentPixelSequence;
                                }
                            }

                            if(!found)
                            {
                                miny = currentLineSequence;
                            }
                            else
                            {
                                if (miny > currentLineSequence)
                                {
                                    miny = currentLineSequence;
                                }
                            }

                            found = true;
                            // maxx and maxy hold one past the last content column and row, so
                            // content in column 5 makes maxx 6.
                            if(maxx < currentPixelSequence + 1)
                            {
                                maxx = currentPixelSequence + 1;
                            }
                            if(maxy < currentLineSequence + 1)
                            {
                                maxy = currentLineSequence + 1;
                            }
                        }

                        currentPixelSequence++;
                    }
                    currentLineSequence++;
                }

                // The maximum is recorded one past the last content row and column, so the
                // exclusive copy below keeps them, e.g. content spanning x 2..5 gives a width of 4.
                int newTotalpixelCount = (maxy-miny)*(maxx-minx);
                // If no pixel is content, all four bounds stay 0, so the buffer is empty, width
                // and height become 0, and Success is still returned.
                editPixelData.data = new byte[newTotalpixelCount];
                
                ulong orginalIndex = 0;
                for (int y = miny; y < maxy; y++)
                {
                    for (int x = minx; x < maxx; x++)
                    {
                        // The row stride here is the Width property, not the width stored in the
                        // pixel data.
                        ulong tempOriginalIndex = (ulong)y * Width + (ulong)x;

                        editPixelData.data[orginalIndex] = orginalPixelData.data[tempOriginalIndex];

                        orginalIndex++;
                    }
                }

                // The casts to ushort cannot lose bits, because the bounds never exceed the
                // source's ushort width and height.
                editPixelData.width = (ushort)(maxx - minx);
                editPixelData.height = (ushort)(maxy - miny);
            }
            catch
            {
                // Any exception, including an index past either buffer, is reported as
                // PaletteNotDefined; there is no separate read error.
                ret.Code = Common.Error.AuthAppResultCode.PaletteNotDefined;
                return ret;
            }

            return ret;
        }


        /// <summary>
        /// Reads the box from the alpha of the source file on disk, but copies from the passed
        /// pixel data; the two must have the same layout. The top-left corner is returned through
        /// refMinX and refMinY.
        /// </summary>
        public Common.Error.AuthAppResult GetAutoCropPixelData(StillImage.PixelData orginalPixelData, IGPGPalette refPalette, ref StillImage.PixelData editPixelData, ref int refMinX, ref int refMinY)
        {
            Common.Error.AuthAppResult ret = new Common.Error.AuthAppResult(Common.Error.AuthAppResultCode.Success);

            try
            {
                // The file at m_filePath is decoded through GDI+ so alpha can be read per pixel. A
                // missing or unreadable file throws, and the catch reports PaletteNotDefined.
                Bitmap tempBitmap = new Bitmap(m_filePath);

                int maxX = 0;
                int minX = 0;
                int maxY = 0;
                bool found = false;

                // miniLine counts rows and nextLine counts columns, so they equal y and x.
                // miniSequence ends as the topmost row with nonzero alpha.
                int miniSequence = 0;
                int miniLine = 0;
                for (int y = 0; y < tempBitmap.Height; y++)
                {
                    int nextLine = 0;
                    for (int x = 0; x < tempBitmap.Width; x++)
                    {
                        Color color = tempBitmap.GetPixel(x, y);

                        // Any nonzero alpha counts as content, so a pixel with alpha 1 still
                        // widens the box.
                        if(color.A != 0)
                        {
                            if(!found)
                            {
                                minX = nextLine;
                            }
                            else
                            {
                                if(minX > nextLine)
                                {
                                    minX = nextLine;
                                }
                            }

                            if(!found)
                            {
                                miniSequence = miniLine;
                            }
                            else
                            {
                                if(miniSequence > miniLine)
                                {
                                    miniSequence = miniLine;
                                }
                            }

                            found = true;
                            if(maxX < nextLine + 1)
                            {
                                maxX = nextLine + 1;
                            }

                            if(maxY < miniLine + 1)
                            {
                                maxY = miniLine + 1;
                            }
                        }
                        nextLine++;
                    }
                    miniLine++;
                }

                // The corner is stored before the copy starts, so the caller receives it even if
                // the copy then throws.
                refMinX = minX;
                refMinY = miniSequence;

                int newTotalpixelCount = (maxY - miniSequence) * (maxX - minX);
                editPixelData.data = new byte[newTotalpixelCount];

                ulong orginalIndex = 0;
                for (int y = miniSequence; y < maxY; y++)
                {
                    for (int x = minX; x < maxX; x++)
                    {
                        // Rows are indexed with the pixel data's own width. With a width of 720,
                        // point (10, 2) is index 2 × 720 + 10 = 1450.
                        ulong tempOriginalIndex = (ulong)((ulong)(y * orginalPixelData.width) + (ulong)x);

                        editPixelData.data[orginalIndex] = orginalPixelData.data[tempOriginalIndex];

                        orginalIndex++;
                    }
                }

                editPixelData.width = (ushort)(maxX - minX);
                editPixelData.height = (ushort)(maxY - miniSequence);

            }
            catch
            {
                ret.Code = Common.Error.AuthAppResultCode.PaletteNotDefined;
                return ret;
            }

            return ret;
        }
        #endregion

        #region Public Method : AutoSize

        /// <summary>
        /// Scales the source (optionally cropped to its non-transparent box) to autoSizeWidth ×
        /// autoSizeHeight and builds a palette of at most 255 exact RGBA colours, id 255 being the
        /// reserved transparent entry; more colours fail with Error.
        /// </summary>
        public Common.Error.AuthAppResult GetAutoSizePixelDataAndPalette(
            Library.ColorMode colormode,
            int autoSizeWidth,
            int autoSizeHeight,
            ref StillImage.PixelData editPixelData,
            ref IGPGPalette palette,
            ref int refMinX,
            ref int refMinY,
            System.Drawing.Drawing2D.InterpolationMode interpolationMode,
            bool cropFlag)
        {
            Common.Error.AuthAppResult ret = new Common.Error.AuthAppResult(Common.Error.AuthAppResultCode.Success);

            try
            {
                // The source comes from m_filePath, not m_PixelData, so this does not depend on
                // GetImageData having run.
                Bitmap tempBitmap = new Bitmap(m_filePath);

                // Bitmap(int, int) creates a 32-bit ARGB target, so alpha from the source survives
                // the scaling and ends up in the palette colours.
                Bitmap changedBitmap = new Bitmap(autoSizeWidth, autoSizeHeight);

                Graphics graphics = Graphics.FromImage(changedBitmap);

                // Invalid cannot be set on Graphics, so it is replaced by NearestNeighbor, which
                // also keeps the number of distinct colours low.
                if (interpolationMode == System.Drawing.Drawing2D.InterpolationMode.Invalid)
                {
                    interpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                }

                graphics.InterpolationMode = interpolationMode;

                // With cropFlag, the non-transparent bounding box is found in the same way as in
                // GetAutoCropPixelData and copied pixel by pixel into a new bitmap before scaling.
                // Without it, the whole source is scaled.
                if (cropFlag)
                {
                    int maxCropX = 0;

                    int maxCropY = 0;

                    int minX = 0;

                    int minY = 0;

                    bool found = false;

                    int miniLine = 0;
                    for (int y = 0; y < tempBitmap.Height; y++)
                    {
                        int nextLine = 0;
                        for (int x = 0; x < tempBitmap.Width; x++)
                        {
                            Color color = tempBitmap.GetPixel(x, y);

                            if (color.A != 0)
                            {
                                if (!found)
                                {
                                    minX = nextLine;
                                }
                                else
                                {
                                    if (minX > nextLine)
                                    {
                                        minX = nextLine;
                                    }
                                }

                                if (!found)
                                {
                                    minY = miniLine;
                                }
                                else
                                {
                                    if (minY > miniLine)
                                    {
                                        minY = miniLine;
                                    }
                                }

                                found = true;

                                if (maxCropX < nextLine + 1)
                                {
                                    maxCropX = nextLine + 1;
                                }

                                if (maxCropY < miniLine + 1)
                                {
                                    maxCropY = miniLine + 1;
                                }
                            }
                            nextLine++;
                        }
                        miniLine++;
                    }

                    // refMinX and refMinY are set only on the crop path. Without cropFlag they
                    // keep the values the caller passed in.
                    refMinX = minX;
                    refMinY = minY;

                    Bitmap tempCroppedImage = new Bitmap(maxCropX - minX, maxCropY - minY);

                    int nextLine1 = 0;

                    for (int y = minY; y < maxCropY; y++)
                    {
                        int nextLine = 0;
                        for (int x = minX; x < maxCropX; x++)
                        {
                            // GetPixel and SetPixel copy one pixel at a time, keeping the full
                            // ARGB value including partial alpha.
                            Color color = tempBitmap.GetPixel(x, y);

                            tempCroppedImage.SetPixel(nextLine, nextLine1, color);

                            nextLine++;
                        }
                        nextLine1++;
                    }

                    // Drawing into the rectangle (0, 0, autoSizeWidth, autoSizeHeight) stretches
                    // the cropped image to fill the target regardless of its aspect ratio.
                    graphics.DrawImage(tempCroppedImage, 0, 0, autoSizeWidth, autoSizeHeight);

                    tempCroppedImage.Dispose();
                    tempCroppedImage = null;
                }
                else
                {
                    graphics.DrawImage(tempBitmap, 0, 0, autoSizeWidth, autoSizeHeight);

                    tempBitmap.Dispose();
                    tempBitmap = null;
                }

                // Each distinct RGBA value gets the next id. Pixels red, blue, red give indices 0,
                // 1, 0 and a two-entry list.
                SortedList sortedList = new SortedList();

                editPixelData.data = new byte[autoSizeWidth * autoSizeHeight];

                ulong nextEntryID = 0;

                ulong pixelIndex = 0;

                // changedBitmap is exactly autoSizeWidth × autoSizeHeight, so pixelIndex walks
                // editPixelData.data from start to end in row order.
                for (int y = 0; y < changedBitmap.Height; y++)
                {
                    for (int x = 0; x < changedBitmap.Width; x++)
                    {
                        Color color = changedBitmap.GetPixel(x, y);

                        Library.RGBPaletteEntry entry = new QuareTor.Library.RGBPaletteEntry();

                        entry.R = color.R;
                        entry.G = color.G;
                        entry.B = color.B;
                        entry.A = color.A;

                        bool isExistColor = false;
                        byte existColorId = 0;
                        // Colour ids equal the insertion order, so the position in the list is the
                        // palette index.
                        for (int i = 0; i < sortedList.Values.Count; i++)
                        {
                            // The byte cast cannot change i, because the list never holds more
                            // than 255 colours.
                            Library.RGBPaletteEntry colorEntry = (Library.RGBPaletteEntry)sortedList.GetByIndex((byte)i);

                            if (colorEntry.R == entry.R && colorEntry.G == entry.G && colorEntry.B == entry.B && colorEntry.A == entry.A)
                            {
                                isExistColor = true;
                                existColorId = (byte)i;
                                break;
                            }
                        }

                        // A new colour is added only under an unused id; since ids always advance
                        // with the count, the key is always free.
                        if (!isExistColor)
                        {
                            if (!sortedList.ContainsKey(nextEntryID))
                            {
                                // The 256th distinct colour fails the whole call with Error.
                                // editPixelData.data has already been replaced by the partly
                                // filled buffer, and nothing has been added to palette yet.
                                if (sortedList.Count == 255)
                                {
                                    ret.Code = Common.Error.AuthAppResultCode.Error;
                                    return ret;
                                }
                                sortedList.Add(nextEntryID, entry);
                                // nextEntryID equals sortedList.Count at this point, so the byte
                                // cast stays within 0..254.
                                editPixelData.data[pixelIndex] = (byte)nextEntryID;
                                nextEntryID++;
                            }
                        }
                        else
                        {
                            editPixelData.data[pixelIndex] = existColorId;
                        }
                        pixelIndex++;
                    }
                }

                for (int i = 0; i < sortedList.Count; i++)
                {
                    // Id 255 is the palette's reserved transparent entry, which no colour takes
                    // (a 256th colour is refused above); only ids 0..254 are sent.
                    if (i == 255)
                        break;

                    // Each colour is copied into temprgb and converted by RGBtoYUV into entry
                    // under colormode. Y, Cb, Cr and T, plus the id, are then copied into tempYUV
                    // before it is added.
                    Library.YUVPaletteEntry entry = new QuareTor.Library.YUVPaletteEntry();



                    Library.RGBPaletteEntry temprgb = new QuareTor.Library.RGBPaletteEntry();
                    temprgb.A = ((Library.RGBPaletteEntry)sortedList.GetByIndex(i)).A;
                    temprgb.B = ((Library.RGBPaletteEntry)sortedList.GetByIndex(i)).B;
                    temprgb.G = ((Library.RGBPaletteEntry)sortedList.GetByIndex(i)).G;
                    temprgb.R = ((Library.RGBPaletteEntry)sortedList.GetByIndex(i)).R;

                    
                    // A conversion failure stops the loop, and entries already added to palette
                    // remain there.
                    if (!QuareTor.Library.ColorCoefficient.RGBtoYUV(colormode, temprgb, ref entry))
                    {
                        ret.Code = Common.Error.AuthAppResultCode.PaletteNotDefined;
                        return ret;
                    }

                    Library.YUVPaletteEntry tempYUV = new QuareTor.Library.YUVPaletteEntry();

                    tempYUV.Y = entry.Y;
                    tempYUV.Cb = entry.Cb;
                    tempYUV.Cr = entry.Cr;
                    tempYUV.T = entry.T;
                    // entry_id is the list position, which is the same byte written into
                    // editPixelData for that colour.
                    tempYUV.entry_id = (byte)i;

                    palette.Add(tempYUV);
                }

                changedBitmap.Dispose();
                changedBitmap = null;

                editPixelData.width = (ushort)autoSizeWidth;
                editPixelData.height = (ushort)autoSizeHeight;

                // The asset is marked as read even though the output went to editPixelData and
                // palette, not to m_PixelData.
                m_isFileRead = true;

            }
            catch
            {
                ret.Code = Common.Error.AuthAppResultCode.PaletteNotDefined;
                return ret;
            }

            return ret;
        }

        #endregion

        #region Public Method : 해시생성

        /// <summary>
        /// OSD images are grouped by file path and hashed together by OdsAsset; all other images
        /// are hashed one at a time. The buffer fits a 1920×1080 8-bit image plus a 4-byte size
        /// trailer.
        /// </summary>
        public static void HashCalc(ArrayList list)
        {
            // One SHA-1 instance and one work buffer serve every image in the list, so the images
            // are hashed one after another.
            SHA1 sha1 = new SHA1CryptoServiceProvider();

            // ComputeHash copies each image's pixel array into this buffer. An image hashed this
            // way must have at most 1920 × 1080 = 2073600 pixel bytes; a larger array makes CopyTo
            // throw, and the image ends up with no hash.
            Byte[] workBuff = new Byte[1920 * 1080 + 4];


            Hashtable odsList = new Hashtable();            
            foreach (StillImage image in list)
            {
                if (image.CodingType != CodingType.Still_OSDImage)
                {
                    HashCalc_StillImage(sha1, image, workBuff);
                }
                else
                {
                    ArrayList lst = null;
                    // OSD images that share a path are gathered into one list under that path, in
                    // their order in the input list.
                    if(odsList.Contains(image.FilePath))
                    {
                        lst = (ArrayList)odsList[image.FilePath];
                    }
                    else
                    {
                        lst = new ArrayList();
                        odsList.Add(image.FilePath, lst);
                    }
                    lst.Add(image);
                }
            }

            if (odsList.Count != 0)
            {
                // OdsAsset receives the grouping, the shared SHA-1 and buffer, and the full input
                // list.
                OdsAsset.HashCalc_ODSList(odsList, sha1, workBuff, list);
            }

            workBuff = null;
        }

        /// <summary>
        /// Decodes one image through its own GetImageData, frees the asset's references to the
        /// data, and hashes the pixels with the shared SHA-1 and work buffer.
        /// </summary>
        public static void HashCalc_StillImage(SHA1 sha1, StillImage image, Byte[] workBuff)
        {
            try
            {
                StillImage.PixelData pixelData;
                // A nonzero status skips the image without touching HashValue, so any earlier hash
                // stays in place.
                if (image.GetImageData(out pixelData) != 0)
                {
                    return;
                }
                // FreeData clears the asset's own buffer reference, but the local pixelData still
                // holds the array, so it can be hashed afterwards.
                image.FreeData();

                ComputeHash(sha1, image, pixelData.data, workBuff);
            }
            catch
            {
                // A failure leaves no hash, so the image never counts as identical to another.
                image.HashValue = null;
            }
        }

        /// <summary>
        /// The hash covers the Width × Height pixel bytes followed by width and height as 16-bit
        /// big-endian values. For example 720×480 appends 02 D0 01 E0, so images with the same
        /// pixels but a different shape get different hashes. Without workBuff the caller's array
        /// is written past its pixels and must have 4 spare bytes.
        /// </summary>
        public static void ComputeHash(SHA1 sha1, StillImage image, Byte[] pixelData, Byte[] workBuff)
        {
            Byte[] input = null;
            if (workBuff == null)
            {
                input = pixelData;
            }
            else
            {
                // CopyTo copies the whole pixel array, so workBuff must be at least that long.
                // Only the first Width × Height + 4 bytes are hashed.
                pixelData.CopyTo(workBuff, 0);
                input = workBuff;
            }

            // Width × Height is computed in uint and cast to int. A 720×480 image puts the size
            // trailer at index 345600.
            int index = (int)(image.Width * image.Height);
            input[index] = (Byte)(image.Width>>8);
            input[index + 1] = (Byte)(image.Width);

            input[index + 2] = (Byte)(image.Height>>8);
            input[index + 3] = (Byte)(image.Height);

            // Only the first 4 bytes after the pixels are hashed, so anything left in workBuff
            // from an earlier, larger image has no effect.
            int hashLength = ((int)(image.Width * image.Height)) + 4;// hash input length 

            // Assigning HashValue also clears the cached hex string, so this asset's thumbnail
            // cache key changes from now on. Buckets stored under the old key are then reached
            // only through ClearThumbnailCaches.
            image.HashValue = sha1.ComputeHash(input, 0, hashLength);
        }
        #endregion

        #region Class : 비트맵 <--> PixelData 변경

        /// <summary>
        /// Converts between BMP streams and PixelData with a YUV palette, and from PixelData back
        /// to 32-bit ARGB bitmaps. The object's state (status, palette, pixels) is written into the
        /// StillImage it is given.
        /// </summary>
        public class ConvBitmap
        {
            /// <summary>
            /// Follows the 14-byte BMP file header. bfType, bfSize and bfOffBits are read from the
            /// stream, and the two reserved fields are set to 0.
            /// </summary>
            public struct BitmapFileHeader
            {
                public UInt16 bfType;
                public UInt32 bfSize;
                public UInt16 bfReserved1;
                public UInt16 bfReserved2;
                public UInt32 bfOffBits;
            }

            /// <summary>
            /// Follows the 40-byte BMP info header. The width, height and resolution fields are
            /// signed; they are read as unsigned and then cast.
            /// </summary>
            public struct BitmapInfoHeader
            {
                public UInt32 biSize;
                public Int32 biWidth;
                public Int32 biHeight;
                public UInt16 biPlanes;
                public UInt16 biBitCount;
                public UInt32 biCompression;
                public UInt32 biSizeImage;
                public Int32 biXPixPerMeter;
                public Int32 biYPixPerMeter;
                public UInt32 biClrUsed;
                public UInt32 biClrImporant;
            }


            /// <summary>
            /// The maximum palette size, and the number of recent matches SearchIndex remembers.
            /// </summary>
            private const int CONST_MAX_PALLET_COUNT = 256;
            private const int CONST_PALETTE_CACHE_SIZE = 5;
            private const Byte CONST_UNKNOWN_COLOR_R = 0;
            private const Byte CONST_UNKNOWN_COLOR_G = 0;
            private const Byte CONST_UNKNOWN_COLOR_B = 0;
            private const Byte CONST_UNKNOWN_COLOR_A = 255;
            private const Int32 CONST_BITMAP_FILE_HEADER_LEN = 14;
            private const Int32 CONST_BITMAP_TYPE_LEN = 2;
            private const String CONST_BITMAP_TYPE = "BM";
            private const Int32 CONST_BITMAP_TYPE_OFFSET = 0;
            private const Int32 CONST_BITMAP_OFFBITS_OFFSET = 10;
            private const Int32 CONST_BITMAP_INFO_HEADER_LEN = 40;
            private const Int32 CONST_RGBQUAD_LEN = 4;
            /// <summary>
            /// Each row is {offset, length} of one header field; column 0 is indexed with
            /// EnumBitmapToObj and column 1 with EnumObjToBitmap, which are 0 and 1.
            /// </summary>
            private static Int32[,] FormatBitmapFileHeader = {{0, 2}, {2, 4}, {6, 2}, {8, 2}, {10, 4}};
            /// <summary>
            /// The same {offset, length} layout for the 11 info-header fields, in the order of
            /// EnumBitmapInfoHeader. Row 4, the bit count, is 2 bytes at offset 14.
            /// </summary>
            private static Int32[,] FormatBitmapInfoHeader = {{0, 4}, {4, 4}, {8, 4}, {12, 2}, {14, 2},{16, 4}, {20, 4}, {24, 4}, {28, 4}, {32, 4}, {36, 4}};



            /// <summary>
            /// The field order B, G, R, A matches the byte order of a BMP RGBQUAD and of
            /// Format32bppArgb pixels in memory.
            /// </summary>
            protected struct RGBA
            {
                public Byte B;
                public Byte G;
                public Byte R;
                public Byte A;
            }

            protected enum EnumBitmapFileHeader
            {
                EnumType = 0,
                EnumSize = 1,
                EnumReserved1 = 2,
                EnumReserved2 = 3,
                EnumOffBits = 4,
            }

            protected enum EnumBitmapInfoHeader
            {
                EnumSize = 0,
                EnumWidth = 1,
                EnumHeight = 2,
                EnumPlanes = 3,
                EnumBitCount = 4,
                EnumCompression = 5,
                EnumSizeImage = 6,
                EnumXPixPerMeter = 7,
                EnumYPixPerMeter = 8,
                EnumClrUsed = 9,
                EnumClrImporant = 10
            }

            private enum EnumBitmapInfoHeaderOffset
            {
                EnumSize = 0,
                EnumWidth = 4,
                EnumHeight = 8,
                EnumPlanes = 12,
                EnumBitCount = 14,
                EnumCompression = 16,
                EnumSizeImage = 20,
                EnumXPelsPerMeter = 24,
                EnumYPelsPerMeter = 28,
                EnumClrUsed = 32,
                EnumClrImportant = 36
            }

            protected enum EnumInputType
            {
                EnumBitmapToObj = 0,
                EnumObjToBitmap = 1
            }

            private enum EnumRGBQuadOffset
            {
                EnumBlue = 0,
                EnumGreen = 1,
                EnumRed = 2,
                EnumAlpha = 3
            }

            //DataMember
            protected EnumInputType m_InputType;
            protected UInt32 m_WidthDataSize;
            /// <summary>
            /// Set from the sign of biHeight by the pixel readers. True means the first stored row
            /// is the top of the image.
            /// </summary>
            protected Boolean m_isTopDown;
            protected UInt32 m_HeightSize;
            protected BitmapFileHeader m_BitmapFileHeader;
            protected BitmapInfoHeader m_BitmapInfoHeader;
            protected StillImage m_StillImage;
            protected Boolean m_isTempBigEndian;
            protected bool m_isFullColor;	//16비트이상 Full칼라 지원.

            /// <summary>
            /// The whole parse runs inside the constructor. Results go into stillImageObj's palette
            /// and pixels, and success or failure is visible only through its Status.
            /// </summary>
            public ConvBitmap(System.IO.MemoryStream BitmapStream, StillImage stillImageObj)
            {
                m_StillImage = stillImageObj;

                // Bitmap fields are little-endian, so byte swapping is turned off while parsing
                // and the caller's setting is restored in finally, even on failure.
                m_isTempBigEndian = m_StillImage.m_isBigEndian;
                m_StillImage.m_isBigEndian = false;

                try
                {
                    m_InputType = EnumInputType.EnumObjToBitmap;
                    // Status is reset first so that a successful parse ends as EnumErrorNone. The
                    // first step that returns false stops the chain.
                    m_StillImage.m_Status = (Int32)EnumError.EnumErrorNone;

                    Boolean nextStep = false;

                    nextStep = ReadBitmapFileHeader(BitmapStream);
                    if (nextStep)
                        nextStep = ReadBitmapInfoHeader(BitmapStream);
                    if (nextStep)
                    {
                        if (m_isFullColor)
                        {
                            nextStep = CreateFullColorData(BitmapStream);
                        }
                        else
                        {
                            // The full-colour and indexed paths are exclusive: full colour builds
                            // both the pixels and the palette from the stream in one pass.
                            if (nextStep)
                                nextStep = ReadBitmapPalette(BitmapStream);
                            if (nextStep)
                                nextStep = ReadBitmapPixel(BitmapStream);
                        }
                    }
                }
                finally
                {
                    m_StillImage.m_isBigEndian = m_isTempBigEndian;
                    // The reference is dropped so the ConvBitmap object no longer holds the asset
                    // once construction ends.
                    m_StillImage = null;
                }
            }

            /// <summary>
            /// Follows the same flow as the stream constructor, but the palette comes from the
            /// caller. Indexed files take it as their YUV palette, and full-colour pixels must each
            /// match one of its colours exactly.
            /// </summary>
            public ConvBitmap(System.IO.MemoryStream BitmapStream, QuareTor.Library.RGBPaletteEntry[] palette, StillImage stillImageObj)
            {
                m_StillImage = stillImageObj;

                m_isTempBigEndian = m_StillImage.m_isBigEndian;
                m_StillImage.m_isBigEndian = false;

                try
                {
                    m_InputType = EnumInputType.EnumObjToBitmap;
                    m_StillImage.m_Status = (Int32)EnumError.EnumErrorNone;

                    Boolean nextStep = false;

                    nextStep = ReadBitmapFileHeader(BitmapStream);
                    if (nextStep)
                        nextStep = ReadBitmapInfoHeader(BitmapStream);
                    if (nextStep)
                    {
                        if (m_isFullColor)
                        {
                            nextStep = CreateFullColorData(BitmapStream, palette);
                        }
                        else
                        {
                            if (nextStep)
                                nextStep = ReadBitmapPalette(palette);
                            if (nextStep)
                                nextStep = ReadBitmapPixel(BitmapStream);
                        }
                    }
                }
                finally
                {
                    m_StillImage.m_isBigEndian = m_isTempBigEndian;
                    m_StillImage = null;
                }
            }


            /// <summary>
            /// Renders palette-indexed pixels into a new 32-bit ARGB bitmap stored in
            /// stillImageObj.m_Bitmap. On success Status becomes EnumErrorNone.
            /// </summary>
            public ConvBitmap(StillImage.PixelData pixelData, QuareTor.Library.YUVPalette palette, StillImage stillImageObj)
            {
                m_StillImage = stillImageObj;

                Byte[] pixelBuf = null;

                if (!CreatePixelData32ARGB(pixelData, palette, out pixelBuf))
                {
                    return;
                }

                try
                {
                    // The bitmap is replaced only after the ARGB buffer has been built; if
                    // building it fails, m_Bitmap and m_Status are left as the helper set them.
                    stillImageObj.m_Bitmap = new Bitmap(pixelData.width, pixelData.height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    Rectangle rect = new Rectangle(0, 0, pixelData.width, pixelData.height);

                    System.Drawing.Imaging.BitmapData srcData = stillImageObj.m_Bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    // The copy assumes the locked stride equals width × 4, which holds for
                    // Format32bppArgb.
                    Library.Unsafe.UnsafeCopy.CopyToPtr(pixelBuf, srcData.Scan0, (uint)pixelBuf.Length);
                    // UnlockBits must follow the copy so the written pixels are committed to the
                    // bitmap.
                    stillImageObj.m_Bitmap.UnlockBits(srcData);
                }
                catch
                {
                    stillImageObj.m_Status = (Int32)EnumError.EnumMemoryError;
                    return;
                }
                stillImageObj.m_Status = (Int32)EnumError.EnumErrorNone;
            }

            //### POL 용 파일정규화 
            public ConvBitmap(StillImage.PixelData pixelData, QuareTor.Library.YUVPalette palette, StillImage stillImageObj, ushort width, ushort height)
            {
                m_StillImage = stillImageObj;

                Byte[] pixelBuf = null;
                   
                // The target size may differ from the pixel data; the pixels are resampled to
                // width × height.
                if (!CreatePixelData32ARGB(pixelData, palette, width, height, out pixelBuf))
                {
                    return;
                }

                try
                {
                    // The bitmap takes the requested size, which matches the width × height buffer
                    // the resampling helper built.
                    stillImageObj.m_Bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    Rectangle rect = new Rectangle(0, 0, width, height);

                    System.Drawing.Imaging.BitmapData srcData = stillImageObj.m_Bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Library.Unsafe.UnsafeCopy.CopyToPtr(pixelBuf, srcData.Scan0, (uint)pixelBuf.Length);
                    stillImageObj.m_Bitmap.UnlockBits(srcData);
                }
                catch
                {
                    stillImageObj.m_Status = (Int32)EnumError.EnumMemoryError;
                    return;
                }
                stillImageObj.m_Status = (Int32)EnumError.EnumErrorNone;
            }


            //Operation
            protected Boolean ReadStream(System.IO.MemoryStream BitmapStream, Int32 offset, Int32 dataSize, out Byte[] dateBuf)
            {
                // Allocation and reading fail separately. A failed allocation sets
                // EnumMemoryError, while a short or failed read sets EnumFileReadError.
                try
                {
                    dateBuf = new Byte[dataSize];
                }
                catch
                {
                    dateBuf = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumMemoryError;
                    return false;
                }
                try
                {
                    // Each call seeks from the start of the stream, so reads can happen in any
                    // order. MemoryStream.Read returns fewer bytes only at the end of the data, so
                    // a short count means the stream is truncated.
                    BitmapStream.Seek(offset, System.IO.SeekOrigin.Begin);
                    if (BitmapStream.Read(dateBuf, 0, dataSize) != dataSize)
                    {
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileReadError;
                        return false;
                    }
                }
                catch
                {
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileReadError;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Fills m_BitmapFileHeader from the first 14 bytes. GetValue reads them as
            /// little-endian because the constructor cleared m_isBigEndian.
            /// </summary>
            protected Boolean ReadBitmapFileHeader(System.IO.MemoryStream BitmapStream)
            {
                // The file header occupies bytes 0..13: the OffBits row gives offset 10 plus
                // length 4, so 10 + 4 = 14 bytes are read from the start of the stream.
                Int32 headerLen = FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumBitmapToObj] + FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumObjToBitmap];
                // ReadStream replaces this array with its own buffer.
                Byte[] buf = new Byte[headerLen];
                if (!ReadStream(BitmapStream, 0, headerLen, out buf))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumType, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapFileHeader.bfType))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumSize, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapFileHeader.bfSize))
                {
                    return false;
                }
                m_BitmapFileHeader.bfReserved1 = 0;
                m_BitmapFileHeader.bfReserved2 = 0;
                if (!m_StillImage.GetValue(buf, FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapFileHeader.bfOffBits))
                {
                    return false;
                }
                buf = null;
                return true;
            }

            protected Boolean ReadBitmapInfoHeader(System.IO.MemoryStream BitmapStream)
            {
                // The info header starts right after the 14-byte file header; its length is the
                // last field's offset plus size, 36 + 4 = 40 bytes.
                Int32 startPos = FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumBitmapToObj] + FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumObjToBitmap];
                Int32 readLen = FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumClrImporant, (int)EnumInputType.EnumBitmapToObj] + FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumClrImporant, (int)EnumInputType.EnumObjToBitmap];
                Byte[] buf = new Byte[readLen];
                if (!ReadStream(BitmapStream, startPos, readLen, out buf))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumSize, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biSize))
                {
                    return false;
                }
                UInt32 temp = 0;
                // Width and height are read as uint and reinterpreted as int. A stored FFFFFF6A
                // becomes -150.
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumWidth, (int)EnumInputType.EnumBitmapToObj], ref temp))
                {
                    return false;
                }
                m_BitmapInfoHeader.biWidth = (Int32)temp;
                // A negative height such as -150 passes the range check and later marks a top-down
                // image of 150 rows.
                UInt32 signedBit = 0;
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumHeight, (int)EnumInputType.EnumBitmapToObj], ref signedBit))
                {
                    return false;
                }
                m_BitmapInfoHeader.biHeight = (Int32)signedBit;
                // Width and height must fit in the ushort fields of PixelData; height may be
                // negative down to -65535.
                if (m_BitmapInfoHeader.biWidth < 0 || m_BitmapInfoHeader.biWidth > UInt16.MaxValue
                    || m_BitmapInfoHeader.biHeight < -UInt16.MaxValue || m_BitmapInfoHeader.biHeight > UInt16.MaxValue)
                {
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumPlanes, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biPlanes))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumBitCount, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biBitCount))
                {
                    return false;
                }
                // 8 bits or fewer takes the palette path; anything wider is quantised to an
                // exact-colour palette.
                if (m_BitmapInfoHeader.biBitCount <= 8)
                {
                    m_isFullColor = false;
                }
                else
                {
                    m_isFullColor = true;
                }

                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumCompression, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biCompression))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumSizeImage, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biSizeImage))
                {
                    return false;
                }
                // The resolution fields share one temporary. They are stored but not used by the
                // readers below.
                UInt32 signedPix = 0;
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumXPixPerMeter, (int)EnumInputType.EnumBitmapToObj], ref signedPix))
                {
                    return false;
                }
                m_BitmapInfoHeader.biXPixPerMeter = (Int32)signedPix;
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumYPixPerMeter, (int)EnumInputType.EnumBitmapToObj], ref signedPix))
                {
                    return false;
                }
                m_BitmapInfoHeader.biYPixPerMeter = (Int32)signedPix;
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumClrUsed, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biClrUsed))
                {
                    return false;
                }
                if (!m_StillImage.GetValue(buf, FormatBitmapInfoHeader[(int)EnumBitmapInfoHeader.EnumClrImporant, (int)EnumInputType.EnumBitmapToObj], ref m_BitmapInfoHeader.biClrImporant))
                {
                    return false;
                }
                buf = null;
                return true;
            }

            protected Boolean ReadBitmapPalette(System.IO.MemoryStream BitmapStream)
            {
                Int32 paletteEntry = 0;

                // Only 1-, 4- and 8-bit images read a table. An 8-bit file with biClrUsed 16 reads
                // 16 × 4 = 64 bytes.
                switch (m_BitmapInfoHeader.biBitCount)
                {
                    case 1:
                    case 4:
                    case 8:
                        // A biClrUsed of 0 means the full table for the bit depth, e.g. 1 << 4 =
                        // 16 entries for 4 bpp.
                        if (m_BitmapInfoHeader.biClrUsed == 0)
                        {
                            paletteEntry = 1 << m_BitmapInfoHeader.biBitCount;
                        }
                        else
                        {
                            paletteEntry = (int)m_BitmapInfoHeader.biClrUsed;
                        }
                        break;
                    case 16:
                    case 24:
                    case 32:
                        // Direct-colour formats carry no palette table, so the palette is cleared
                        // and the read succeeds.
                        m_StillImage.m_Palette.EntryCount = 0;
                        m_StillImage.m_Palette.entries = null;
                        return true;
                    default:
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                }

                Byte[] paletteBuf = new Byte[paletteEntry * CONST_RGBQUAD_LEN];
                // The palette is read from just after both headers, at 14 plus the info header
                // size given in biSize.
                Int32 startPos = FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumBitmapToObj] + FormatBitmapFileHeader[(int)EnumBitmapFileHeader.EnumOffBits, (int)EnumInputType.EnumObjToBitmap]
                    + (Int32)m_BitmapInfoHeader.biSize;
                if (!ReadStream(BitmapStream, startPos, paletteEntry * CONST_RGBQUAD_LEN, out paletteBuf))
                {
                    return false;
                }
                if (!RGBtoPalette(paletteBuf, paletteEntry, out m_StillImage.m_Palette))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Builds the YUV palette from caller-supplied colours. On this path the file's own
            /// colour table is not read.
            /// </summary>
            protected Boolean ReadBitmapPalette(QuareTor.Library.RGBPaletteEntry[] palette)
            {
                if (!RGBtoPalette(palette, out m_StillImage.m_Palette))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Reads the whole padded pixel block at once, then unpacks each stored row into one
            /// index byte per pixel, writing the asset's PixelData from top to bottom.
            /// </summary>
            protected Boolean ReadBitmapPixel(System.IO.MemoryStream BitmapStream)
            {
                // Bytes per row are rounded up to whole bytes and then to a multiple of 4, e.g. 10
                // pixels at 4 bpp = (40 + 7) / 8 = 5 bytes, padded to 8.
                Int32 width = (m_BitmapInfoHeader.biWidth * m_BitmapInfoHeader.biBitCount + 7) / 8;
                if (width % 4 != 0)
                {
                    width = (width / 4 + 1) * 4;
                }
                // A negative height marks rows stored top to bottom; a positive height means the
                // last stored row is the top of the image.
                if (m_BitmapInfoHeader.biHeight < 0)
                {
                    m_HeightSize = (UInt32)(m_BitmapInfoHeader.biHeight * -1);
                    m_isTopDown = true;
                }
                else
                {
                    m_HeightSize = (UInt32)m_BitmapInfoHeader.biHeight;
                    m_isTopDown = false;
                }
                // readLength is the full padded block. A 10×3 image at 4 bpp needs 8 × 3 = 24
                // bytes from bfOffBits.
                long readLength = width * (long)m_HeightSize;
                // Both checks keep the pixel block inside the stream before the int cast on the
                // next line; the subtraction is only done once bfOffBits is known not to exceed
                // the length.
                if (m_BitmapFileHeader.bfOffBits > BitmapStream.Length || readLength > BitmapStream.Length - m_BitmapFileHeader.bfOffBits)
                {
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileReadError;
                    return false;
                }
                Int32 readSize = (Int32)readLength;
                Byte[] pixelBuf = new Byte[readSize];
                if (!ReadStream(BitmapStream, (Int32)m_BitmapFileHeader.bfOffBits, readSize, out pixelBuf))
                {
                    return false;
                }
                m_StillImage.m_PixelData.width = (UInt16)m_BitmapInfoHeader.biWidth;
                m_StillImage.m_PixelData.height = (UInt16)m_HeightSize;
                // DataLength is the unpadded width × height, so a 10×3 image gives 30 index bytes.
                m_StillImage.m_PixelData.DataLength = (ulong)m_BitmapInfoHeader.biWidth * m_HeightSize;
                m_StillImage.m_PixelData.data = new byte[m_StillImage.m_PixelData.DataLength];
                Int32 startLine;
                Int32 step;
                // Rows are always written to PixelData top to bottom, so a bottom-up file is read
                // starting from its last stored row.
                if (!m_isTopDown)
                {
                    startLine = (Int32)m_HeightSize - 1;
                    step = -1;
                }
                else
                {
                    startLine = 0;
                    step = 1;
                }
                Int32 dataIndex = 0;
                UInt32 fi = 0;
                while (fi < m_HeightSize)
                {
                    Byte[] pixelLine = null;
                    // startLine × width is the byte offset of a stored row in pixelBuf. For a
                    // bottom-up file the first row copied is stored row height − 1.
                    if (!getBitmapPixelLine(pixelBuf, startLine * width, width, m_BitmapInfoHeader.biWidth, out pixelLine))
                    {
                        return false;
                    }
                    for (Int32 i = 0; i < m_BitmapInfoHeader.biWidth; i++)
                    {
                        // Only biWidth indices per row are copied, so the padding bytes are
                        // dropped.
                        m_StillImage.m_PixelData.data[dataIndex++] = pixelLine[i];
                    }
                    fi++;
                    startLine += step;
                }
                return true;
            }

            protected Boolean getBitmapPixelLine(byte[] pixelBuf, Int32 offset, Int32 lineSize, Int32 PixelWidth, out byte[] pixelLine)
            {
                // Unpacks one stored row into one palette index per pixel, stopping once
                // PixelWidth indices exist so that padding bits are ignored.
                Int32 curPX = 0;
                pixelLine = new Byte[PixelWidth];
                switch (m_BitmapInfoHeader.biBitCount)
                {
                    case 1:
                        {
                            Int32 fi = 0;
                            while (fi < lineSize)
                            {
                                // For example, byte 0xA0 with a width of 3 gives indices 1, 0, 1.
                                Byte p = pixelBuf[fi + offset];
                                for (Int32 j = 7; j >= 0; j--)
                                {
                                    // Bits are unpacked from the most significant end, so the
                                    // leftmost pixel of each byte is bit 7.
                                    pixelLine[curPX++] = (Byte)((p >> j) & 1);
                                    if (PixelWidth <= curPX)
                                    {
                                        break;
                                    }
                                }
                                if (PixelWidth <= curPX)
                                {
                                    break;
                                }
                                fi++;
                            }
                            break;
                        }
                    case 4:
                        {
                            Int32 fi = 0;
                            // The "fi == 0" term lets the first byte be read even when lineSize is
                            // 0; the loop then ends as soon as PixelWidth pixels have been
                            // unpacked.
                            while (fi < lineSize || fi == 0)
                            {
                                // The high nibble comes first, so byte 0x3C gives indices 3 and
                                // then 12.
                                Byte p = pixelBuf[fi + offset];
                                pixelLine[curPX++] = (Byte)((p >> 4) & 0x0F);
                                if (PixelWidth <= curPX)
                                {
                                    break;
                                }
                                pixelLine[curPX++] = (Byte)(p & 0x0F);
                                if (PixelWidth <= curPX)
                                {
                                    break;
                                }
                                fi++;
                            }
                            break;
                        }
                    case 8:
                        {
                            Int32 fi = 0;
                            while (fi < lineSize)
                            {
                                pixelLine[curPX++] = pixelBuf[fi + offset];
                                if (PixelWidth <= curPX)
                                {
                                    break;
                                }
                                fi++;
                            }
                            break;
                        }
                    // Direct-colour depths do not reach this method, because the constructors send
                    // them to CreateFullColorData. These cases still fail with
                    // EnumFileFormatError.
                    case 16:
                    case 24:
                    case 32:
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                    default:
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                }


                return true;
            }



            // 16비트 24비트 지원가능하도록 변경
            protected Boolean CreateFullColorData(System.IO.MemoryStream BitmapStream)
            {
                // Reads a 16-, 24- or 32-bit image row by row and builds its own palette from the
                // colours it meets, in first-seen order, storing one index per pixel.
                switch (m_BitmapInfoHeader.biBitCount)
                {
                    case 16:
                    case 24:
                    case 32:
                        {
                            // Bytes per pixel: 16 → 2, 24 → 3, 32 → 4; the row stride is then
                            // padded to a multiple of 4 bytes.
                            Int32 firstbitCount = m_BitmapInfoHeader.biBitCount / 8;
                            Int32 width = firstbitCount * m_BitmapInfoHeader.biWidth;
                            if (width % 4 != 0)
                            {
                                width = (width / 4 + 1) * 4;
                            }


                            if (m_BitmapInfoHeader.biHeight < 0)
                            {
                                m_HeightSize = (UInt32)(m_BitmapInfoHeader.biHeight * -1);
                                m_isTopDown = true;
                            }
                            else
                            {
                                m_HeightSize = (UInt32)m_BitmapInfoHeader.biHeight;
                                m_isTopDown = false;
                            }

                            // The whole padded block must fit after bfOffBits before any row is
                            // read. A 100×50 image at 24 bpp needs 300 × 50 = 15000 bytes.
                            if (m_BitmapFileHeader.bfOffBits > BitmapStream.Length || (long)width * m_HeightSize > BitmapStream.Length - m_BitmapFileHeader.bfOffBits)
                            {
                                m_StillImage.m_Status = (Int32)EnumError.EnumFileReadError;
                                return false;
                            }

                            {
                                m_StillImage.m_PixelData.height = (UInt16)m_HeightSize;
                                m_StillImage.m_PixelData.width = (UInt16)m_BitmapInfoHeader.biWidth;
                                // The product of the two ushort values is computed in int, so
                                // 65535 × 65535 would overflow before the cast to ulong.
                                m_StillImage.m_PixelData.DataLength = (ulong)(m_StillImage.m_PixelData.height * m_StillImage.m_PixelData.width);
                                m_StillImage.m_PixelData.data = new Byte[m_StillImage.m_PixelData.DataLength];
                            }

                            Int32 RGBAIndex = 0;    //RGBABuf의 사용 크기.
                            // Full-colour input is reduced to at most 256 distinct RGBA colours; a
                            // 257th distinct colour makes updatePalette fail with
                            // EnumFileFormatError.
                            RGBA[] RGBABuf = new RGBA[CONST_MAX_PALLET_COUNT];
                            RGBA tempRGBA;
                            tempRGBA.R = 0;
                            tempRGBA.G = 0;
                            tempRGBA.B = 0;
                            tempRGBA.A = 0;
                            // paletteIndex is a byte, but updatePalette hands out at most 256
                            // indices, 0..255, so it cannot wrap.
                            Byte paletteIndex = 0;

                            Int32 startLine;
                            Int32 step;
                            if (!m_isTopDown)
                            {
                                startLine = (Int32)m_HeightSize - 1;
                                step = -1;
                            }
                            else
                            {
                                startLine = 0;
                                step = 1;
                            }

                            Int32 dataIndex = 0;
                            UInt32 fi = 0;
                            while (fi < m_HeightSize)
                            {
                                Byte[] rowPixelBuf = new Byte[width];
                                // Each row is read on its own at bfOffBits + startLine × stride,
                                // so rows need not be read in stream order.
                                if (!ReadStream(BitmapStream, (Int32)(m_BitmapFileHeader.bfOffBits + (startLine * width)), width, out rowPixelBuf))
                                {
                                    return false;
                                }

                                for (Int32 i = 0; i < m_BitmapInfoHeader.biWidth; i++)
                                {
                                    // i × bytes per pixel locates pixel i within the row, so pixel
                                    // 5 at 24 bpp starts at byte 15.
                                    if (!ConvRowToRGBA(rowPixelBuf, (i * firstbitCount), (UInt16)m_BitmapInfoHeader.biBitCount, ref tempRGBA))
                                    {
                                        return false;
                                    }

                                    if (!updatePalette(tempRGBA, RGBABuf, ref RGBAIndex, ref paletteIndex))
                                    {
                                        return false;
                                    }
                                    m_StillImage.m_PixelData.data[dataIndex] = paletteIndex;
                                    dataIndex++;
                                }
                                fi++;
                                startLine += step;
                            }

                            // The palette holds only the colours actually seen, in order of first
                            // appearance, and each entry_id equals its array index.
                            m_StillImage.m_Palette.EntryCount = (UInt16)RGBAIndex;
                            m_StillImage.m_Palette.entries = new Library.YUVPaletteEntry[m_StillImage.m_Palette.EntryCount];
                            for (Int32 i = 0; i < m_StillImage.m_Palette.EntryCount; i++)
                            {
                                if (!RGBAtoYUV(RGBABuf[i], ref m_StillImage.m_Palette.entries[i]))
                                {
                                    return false;
                                }
                                m_StillImage.m_Palette.entries[i].entry_id = (Byte)i;
                            }
                        }
                        break;
                    default:
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                }


                return true;
            }

            // 16비트 24비트 지원가능하도록 변경
            protected Boolean CreateFullColorData(System.IO.MemoryStream BitmapStream, Library.RGBPaletteEntry[] palette)
            {
                // The caller's palette is copied into RGBA so SearchIndex can compare all four
                // channels. Its order fixes the indices written to the pixels.
                RGBA[] color = new RGBA[palette.Length];
                for(int i =0 ; i < color.Length ; ++i)
                {
                    color[i].R = palette[i].R;
                    color[i].G = palette[i].G;
                    color[i].B = palette[i].B;
                    color[i].A = palette[i].A;
                }

                switch (m_BitmapInfoHeader.biBitCount)
                {
                    case 16:
                    case 24:
                    case 32:
                        {
                            Int32 firstbitCount = m_BitmapInfoHeader.biBitCount / 8;
                            Int32 width = firstbitCount * m_BitmapInfoHeader.biWidth;
                            if (width % 4 != 0)
                            {
                                width = (width / 4 + 1) * 4;
                            }


                            if (m_BitmapInfoHeader.biHeight < 0)
                            {
                                m_HeightSize = (UInt32)(m_BitmapInfoHeader.biHeight * -1);
                                m_isTopDown = true;
                            }
                            else
                            {
                                m_HeightSize = (UInt32)m_BitmapInfoHeader.biHeight;
                                m_isTopDown = false;
                            }

                            if (m_BitmapFileHeader.bfOffBits > BitmapStream.Length || (long)width * m_HeightSize > BitmapStream.Length - m_BitmapFileHeader.bfOffBits)
                            {
                                m_StillImage.m_Status = (Int32)EnumError.EnumFileReadError;
                                return false;
                            }

                            {
                                m_StillImage.m_PixelData.height = (UInt16)m_HeightSize;
                                m_StillImage.m_PixelData.width = (UInt16)m_BitmapInfoHeader.biWidth;
                                m_StillImage.m_PixelData.DataLength = (ulong)(m_StillImage.m_PixelData.height * m_StillImage.m_PixelData.width);
                                m_StillImage.m_PixelData.data = new Byte[m_StillImage.m_PixelData.DataLength];
                            }


                            Int32 startLine;
                            Int32 step;
                            if (!m_isTopDown)
                            {
                                startLine = (Int32)m_HeightSize - 1;
                                step = -1;
                            }
                            else
                            {
                                startLine = 0;
                                step = 1;
                            }

                            RGBA tempRGBA;
                            tempRGBA.R = 0;
                            tempRGBA.G = 0;
                            tempRGBA.B = 0;
                            tempRGBA.A = 0;
                            // Holds up to CONST_PALETTE_CACHE_SIZE recently matched palette
                            // indices, most recent first; -1 marks an empty slot.
                            int[] orderBuf = new int[CONST_PALETTE_CACHE_SIZE]; // LRU cache
                            for (int i = 0; i < orderBuf.Length; ++i)
                            {
                                orderBuf[i] = -1;
                            }

                            Int32 dataIndex = 0;
                            UInt32 fi = 0;
                            int paletteIndex;
                            while (fi < m_HeightSize)
                            {
                                Byte[] rowPixelBuf = new Byte[width];
                                if (!ReadStream(BitmapStream, (Int32)(m_BitmapFileHeader.bfOffBits + (startLine * width)), width, out rowPixelBuf))
                                {
                                    return false;
                                }

                                for (Int32 i = 0; i < m_BitmapInfoHeader.biWidth; i++)
                                {
                                    if (!ConvRowToRGBA(rowPixelBuf, (i * firstbitCount), (UInt16)m_BitmapInfoHeader.biBitCount, ref tempRGBA))
                                    {
                                        return false;
                                    }


                                    // Every pixel must match a palette colour exactly; a colour
                                    // missing from the given palette fails the whole conversion.
                                    if (!SearchIndex(tempRGBA, color, ref orderBuf, out paletteIndex))
                                    {//적당한 Palette Index 찾기
                                        return false;
                                    }

                                    m_StillImage.m_PixelData.data[dataIndex] = (Byte)paletteIndex;
                                    dataIndex++;
                                }
                                fi++;
                                startLine += step;
                            }

                            //Palette생성
                            m_StillImage.m_Palette.EntryCount = (UInt16)color.Length;
                            m_StillImage.m_Palette.entries = new Library.YUVPaletteEntry[m_StillImage.m_Palette.EntryCount];
                            for (Int32 i = 0; i < m_StillImage.m_Palette.EntryCount; i++)
                            {
                                if (!RGBAtoYUV(color[i], ref m_StillImage.m_Palette.entries[i]))
                                {
                                    return false;
                                }
                                m_StillImage.m_Palette.entries[i].entry_id = (Byte)i;
                            }
                        }
                        break;
                    default:
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                }


                return true;
            }


            /// <summary>
            /// Decodes the pixel that starts at byte Offset of a row into B, G, R and A.
            /// </summary>
            private Boolean ConvRowToRGBA(byte[] buf, Int32 Offset, UInt16 bitCount, ref RGBA tempRGBA)
            {

                if(bitCount == 16)
                {
                    UInt16 temp = 0;

                    // GetValue reads this word as little-endian here, because the constructor
                    // cleared m_isBigEndian.
                    if (!m_StillImage.GetValue(buf, Offset, ref temp))
                    {
                        return false;
                    }
                    // The 16-bit word is decoded as three 5-bit fields at bits 0, 5 and 10, each
                    // shifted left by 3; e.g. a field value of 31 becomes 248.
                    tempRGBA.B = (Byte)((temp & 0x1f) << 3);
                    tempRGBA.G = (Byte)((temp >> 5 & 0x1f) << 3);
                    tempRGBA.R = (Byte)((temp >> 10 & 0x1f) << 3);
                    // The top bit of a 16-bit pixel is ignored and alpha is always 255, so 0x7FFF
                    // and 0xFFFF both give opaque 248, 248, 248.
                    tempRGBA.A = 0xff;

                    return true;
                }

                // 24- and 32-bit pixels are stored B, G, R(, A); 24-bit pixels get a fully opaque
                // alpha of 255.
                tempRGBA.B = buf[Offset];
                tempRGBA.G = buf[Offset + 1];
                tempRGBA.R = buf[Offset + 2];

                if (bitCount == 32)
                {
                    tempRGBA.A = buf[Offset + 3];
                }
                else
                {
                    tempRGBA.A = (Byte)255;
                }
                return true;
            }

            private bool SearchIndex(RGBA sourceRGBA, RGBA[] palette, ref int[] cacheIndex, out int index)
            {
                // Looks first in the recent-match list, then scans the palette from index 0. If a
                // colour appears twice, the lower index is the one returned and remembered.
                index = -1; //초기화
                int tempIndex = -1;
                int atOnceIndex = - 1;

                int i;

                //Cache내 Search
                for (i = 0; i < cacheIndex.Length ; i++) 
                {
                    // Filled slots sit together at the front, so the first -1 ends the search.
                    if(cacheIndex[i] < 0)
                        break;

                    //cache내 색감 일치하면 index = cahche값, break;
                    if (palette[cacheIndex[i]].R == sourceRGBA.R
                        && palette[cacheIndex[i]].G == sourceRGBA.G
                        && palette[cacheIndex[i]].B == sourceRGBA.B
                        && palette[cacheIndex[i]].A == sourceRGBA.A)
                    {
                        tempIndex = i;
                        break;
                    }
                    //cache내 색감 불일치시 pass
                }

                if (tempIndex >= 0)
                {
                    index = cacheIndex[tempIndex];
                }
                else
                {
                    //palette내 Search
                    for (int j = 0 ; j < palette.Length ; j++) 
                    {
                        //palette 내 색감 일치 index = palette_index, atOnceIndex = paletteIndex, break;
                        if (palette[j].R == sourceRGBA.R
                            && palette[j].G == sourceRGBA.G
                            && palette[j].B == sourceRGBA.B
                            && palette[j].A == sourceRGBA.A)
                        {
                            atOnceIndex = j;
                            index = j;
                            break;
                        }
                        //palette 색감 불일치시 pass
                    }
                }

                //cache내에 색감이 없고 palette내에 색감이 없으면 오류.
                if ((tempIndex < 0)&&(atOnceIndex < 0))
                {
                    return false;
                }


                int tempSaveIndex;
                int oldSaveIndex;
                // A cache hit moves the found index to the front and shifts the entries ahead of
                // it back by one, e.g. [3,7,5] with 5 found becomes [5,3,7].
                if (tempIndex >= 0) //cache내에서 찾았으면
                {
                    tempSaveIndex = cacheIndex[ tempIndex ];	//index번째 cache값을 temp로 담고
                    // go lru 알고리즘으로 변경
                    for (int j = 0; j < cacheIndex.Length; j++)
                    {
                        if (cacheIndex[j] == tempSaveIndex)
                        {
                            break;
                        }
                        oldSaveIndex = cacheIndex[j];
                        cacheIndex[j] = tempSaveIndex;
                        tempSaveIndex = oldSaveIndex;
                    }
                }
                else	//palette내에서 찾았으면 
                {
                    tempSaveIndex = atOnceIndex;	//tempIndex번째 palette값을 temp로 담고
                    // go lru 알고리즘으로 변경
                    for (int j = 0; j < cacheIndex.Length; j++)
                    {
                        oldSaveIndex = cacheIndex[j];
                        cacheIndex[j] = tempSaveIndex;
                        tempSaveIndex = oldSaveIndex;
                    }
                }
                return true;

            }

            private Boolean updatePalette(RGBA tempRGBA, RGBA[] RGBABuf, ref Int32 RGBALength, ref Byte paletteIndex)
            {
                // This is a linear search over the colours collected so far, so the cost grows
                // with the palette size for every pixel.
                for (Int32 i = 0; i < RGBALength; i++)
                {
                    if (tempRGBA.R == RGBABuf[i].R && tempRGBA.G == RGBABuf[i].G && tempRGBA.B == RGBABuf[i].B && tempRGBA.A == RGBABuf[i].A)
                    {
                        paletteIndex = (Byte)i;
                        return true;
                    }
                }
                // The buffer is full once RGBALength reaches its length, which is 256 from the
                // caller.
                if (RGBABuf.Length <= RGBALength)
                {
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                    return false;
                }

                // A new colour takes the next free slot. With 3 colours known, a fourth gets index
                // 3 and RGBALength becomes 4.
                RGBABuf[RGBALength] = tempRGBA;
                paletteIndex = (Byte)RGBALength;
                RGBALength++;

                return true;
            }

            protected Boolean CreatePalette(QuareTor.Library.YUVPalette palette, out Byte[] paletteBuf)
            {
                // Always 256 RGBQUADs; entries at or beyond EntryCount are zero-filled.
                paletteBuf = new Byte[CONST_RGBQUAD_LEN * CONST_MAX_PALLET_COUNT];  // 256 * 4 byte(RGBQUAD)

                Byte R = 0, G = 0, B = 0;
                Int32 index = 0;

                for (Int32 i = 0; i < CONST_MAX_PALLET_COUNT; i++)
                {
                    if (i < palette.EntryCount)
                    {
                        // Entries are placed by their position in entries, not by entry_id. Each
                        // is converted under the asset's colour mode and written as B, G, R with T
                        // in the fourth byte.
                        if (!QuareTor.Library.ColorCoefficient.YUVtoRGB(m_StillImage.m_ColorMode, palette.entries[i].Y, palette.entries[i].Cr, palette.entries[i].Cb, ref R, ref G, ref B))
                        {
                            m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                            return false;
                        }
                        paletteBuf[index++] = B;
                        paletteBuf[index++] = G;
                        paletteBuf[index++] = R;
                        paletteBuf[index++] = palette.entries[i].T;
                    }
                    else
                    {
                        paletteBuf[index++] = 0;
                        paletteBuf[index++] = 0;
                        paletteBuf[index++] = 0;
                        paletteBuf[index++] = 0;
                    }
                }
                return true;
            }

            protected Boolean CreatePixelData(StillImage.PixelData pixelData, out Byte[] pixelBuf)
            {
                Int32 width = pixelData.width;
                if (width % 4 != 0)
                {
                    // Rows are padded to a multiple of 4 bytes, e.g. a width of 10 becomes 12.
                    width = width + 4 - (width % 4);	// padding은 4바이트로 정렬이 기본
                }
                // A 10×3 image gives a 12 × 3 = 36-byte buffer.
                pixelBuf = new Byte[width * pixelData.height];

                Int32 srcIndex = 0;
                // Destination rows are filled from the bottom up, giving the bottom-up order of a
                // positive-height bitmap.
                for (Int32 i = pixelData.height - 1; i >= 0; i--)
                {
                    for (Int32 j = 0; j < width; j++)
                    {
                        if (j < pixelData.width)
                        {
                            // Padding columns beyond the image width receive index 0.
                            pixelBuf[i * width + j] = pixelData.data[srcIndex++];
                        }
                        else
                        {
                            pixelBuf[i * width + j] = 0;
                        }
                    }
                }

                return true;
            }

            protected Boolean CreatePixelData32ARGB(StillImage.PixelData pixelData, QuareTor.Library.YUVPalette paletteData, out Byte[] pixelBuf)
            {
                RGBA[] RGBAPalette = null;
                // A failure here ends as EnumMemoryError, because the EnumFileFormatError set
                // inside PaletteToRGBA is overwritten.
                if (!PaletteToRGBA(paletteData, out RGBAPalette))
                {
                    pixelBuf = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumMemoryError;
                    return false;
                }

                // Four bytes per pixel in B, G, R, A order with no row padding, matching the
                // Format32bppArgb stride used by the caller.
                Int32 width = pixelData.width * 4;

                // A 720×480 image gives 720 × 4 × 480 = 1382400 bytes.
                pixelBuf = new Byte[width * pixelData.height];

                try
                {
                    Int32 srcIndex = 0;
                    for (Int32 i = 0; i < pixelData.height; i++)
                    {
                        for (Int32 j = 0; j < pixelData.width; j++)
                        {
                            // A pixel index beyond the palette is drawn as opaque black; since
                            // RGBAPalette always has 256 entries, a byte index always passes this
                            // test.
                            if (pixelData.data[srcIndex] < RGBAPalette.Length)
                            {
                                pixelBuf[i * width + j * 4] = RGBAPalette[pixelData.data[srcIndex]].B;
                                pixelBuf[i * width + j * 4 + 1] = RGBAPalette[pixelData.data[srcIndex]].G;
                                pixelBuf[i * width + j * 4 + 2] = RGBAPalette[pixelData.data[srcIndex]].R;
                                pixelBuf[i * width + j * 4 + 3] = RGBAPalette[pixelData.data[srcIndex]].A;
                            }
                            else
                            {
                                pixelBuf[i * width + j * 4] = 0x00;
                                pixelBuf[i * width + j * 4 + 1] = 0x00;
                                pixelBuf[i * width + j * 4 + 2] = 0x00;
                                pixelBuf[i * width + j * 4 + 3] = 0xff;
                            }
                            srcIndex++;
                        }
                    }
                }
                catch
                {
                    pixelBuf = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumMemoryError;
                    return false;
                }
                return true;
            }

            protected Boolean CreatePixelData32ARGB(StillImage.PixelData pixelData, QuareTor.Library.YUVPalette paletteData, ushort width, ushort height, out byte[] pixelBuf)
            {
                RGBA[] RGBAPalette = null;
                if (!PaletteToRGBA(paletteData, out RGBAPalette))
                {
                    pixelBuf = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumMemoryError;
                    return false;
                }

                Int32 tempWidth = width * 4;

                pixelBuf = new Byte[tempWidth * height];

                try
                {
                    Int32 srcIndex = 0;

                    // This is a nearest-neighbour scale: source = floor(dest × ratio), e.g. a
                    // 720-wide source scaled to 360 samples every second column.
                    double ratioX = ((double)pixelData.width) / ((double)width);
                    double ratioY = ((double)pixelData.height) / ((double)height);

                    for (Int32 i = 0; i < height; i++)
                    {
                        for (Int32 j = 0; j < width; j++)
                        {
                            // The scaled row and column are truncated before indexing. With ratios
                            // of 2, destination (1, 3) reads source row 2, column 6; a ratio of
                            // 0.5 maps columns 0 and 1 to source column 0.
                            srcIndex = (Int32)(i * ratioY) * pixelData.width + (Int32)(j * ratioX);

                            if (pixelData.data[srcIndex] < RGBAPalette.Length)
                            {
                                pixelBuf[i * tempWidth + j * 4] = RGBAPalette[pixelData.data[srcIndex]].B;
                                pixelBuf[i * tempWidth + j * 4 + 1] = RGBAPalette[pixelData.data[srcIndex]].G;
                                pixelBuf[i * tempWidth + j * 4 + 2] = RGBAPalette[pixelData.data[srcIndex]].R;
                                pixelBuf[i * tempWidth + j * 4 + 3] = RGBAPalette[pixelData.data[srcIndex]].A;
                            }
                            else
                            {
                                pixelBuf[i * tempWidth + j * 4] = 0x00;
                                pixelBuf[i * tempWidth + j * 4 + 1] = 0x00;
                                pixelBuf[i * tempWidth + j * 4 + 2] = 0x00;
                                pixelBuf[i * tempWidth + j * 4 + 3] = 0xff;
                            }
                        }
                    }
                }
                catch
                {
                    pixelBuf = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumMemoryError;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// The first entry's T comes from the colour's alpha; each entry_id equals its index.
            /// </summary>
            protected Boolean RGBtoPalette(System.Drawing.Imaging.ColorPalette RGBAPalette, out QuareTor.Library.YUVPalette yuvPalette)
            {
                Int32 length = RGBAPalette.Entries.GetLength(0);
                yuvPalette = new Library.YUVPalette();
                yuvPalette.EntryCount = (UInt16)length;
                yuvPalette.entries = new QuareTor.Library.YUVPaletteEntry[length];
                for (Int32 i = 0; i < length; i++)
                {
                    // Only R, G and B go through the conversion, and alpha is stored as T
                    // separately.
                    if (!QuareTor.Library.ColorCoefficient.RGBtoYUV(m_StillImage.m_ColorMode, RGBAPalette.Entries[i].R, RGBAPalette.Entries[i].G, RGBAPalette.Entries[i].B, ref yuvPalette.entries[i].Y, ref yuvPalette.entries[i].Cr, ref yuvPalette.entries[i].Cb))
                    {
                        yuvPalette.EntryCount = 0;
                        yuvPalette.entries = null;
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                    }
                    yuvPalette.entries[i].T = RGBAPalette.Entries[i].A;
                    yuvPalette.entries[i].entry_id = (Byte)i;
                }
                yuvPalette.EntryCount = (UInt16)length;
                return true;
            }

            /// <summary>
            /// Converts a raw RGBQUAD table into a YUV palette under the asset's colour mode. On
            /// any failure the out palette is left empty and Status is EnumFileFormatError.
            /// </summary>
            protected Boolean RGBtoPalette(Byte[] rowPaletteData, Int32 paletteLen, out QuareTor.Library.YUVPalette Palette)
            {
                // More than 256 entries is rejected, so every index fits into a byte entry_id.
                if (CONST_MAX_PALLET_COUNT < paletteLen)
                {
                    Palette.EntryCount = 0;
                    Palette.entries = null;
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                    return false;
                }

                Palette = new Library.YUVPalette();
                Palette.EntryCount = (UInt16)paletteLen;
                Palette.entries = new QuareTor.Library.YUVPaletteEntry[paletteLen];
                Byte B = 0;
                Byte G = 0;
                Byte R = 0;
                Byte A = 0;
                Int32 BIndex = 0;
                Int32 GIndex = 1;
                Int32 RIndex = 2;
                Int32 AIndex = 3;
                for (Int32 i = 0; i < paletteLen; i++)
                {
                    // Entry i is read from bytes 4i to 4i+3 in B, G, R, A order, so entry 2 starts
                    // at byte 8.
                    B = (Byte)(rowPaletteData.GetValue(BIndex + i * CONST_RGBQUAD_LEN));	//rgbq_blue
                    G = (Byte)(rowPaletteData.GetValue(GIndex + i * CONST_RGBQUAD_LEN));	//rgbq_green
                    R = (Byte)(rowPaletteData.GetValue(RIndex + i * CONST_RGBQUAD_LEN));	//rgbq_red
                    A = (Byte)(rowPaletteData.GetValue(AIndex + i * CONST_RGBQUAD_LEN));	//rgbq_reserved
                    if (!QuareTor.Library.ColorCoefficient.RGBtoYUV(m_StillImage.m_ColorMode, R, G, B, ref Palette.entries[i].Y, ref Palette.entries[i].Cr, ref Palette.entries[i].Cb))
                    {
                        Palette.EntryCount = 0;
                        Palette.entries = null;
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                    }
                    Palette.entries[i].T = A;
                    Palette.entries[i].entry_id = (Byte)i;
                }
                // The count is assigned again here so it holds after the conversion loop
                // completes.
                Palette.EntryCount = (UInt16)paletteLen;
                return true;
            }

            /// <summary>
            /// Converts caller colours to YUV under the asset's colour mode. A failed conversion
            /// empties the palette and sets EnumFileFormatError.
            /// </summary>
            protected Boolean RGBtoPalette(QuareTor.Library.RGBPaletteEntry[] RGBAPalette, out QuareTor.Library.YUVPalette Palette)
            {
                Palette = new Library.YUVPalette();
                Palette.EntryCount = (UInt16)RGBAPalette.Length;
                Palette.entries = new QuareTor.Library.YUVPaletteEntry[Palette.EntryCount];

                for (Int32 i = 0; i < Palette.EntryCount; i++)
                {
                    if (!QuareTor.Library.ColorCoefficient.RGBtoYUV(m_StillImage.m_ColorMode, RGBAPalette[i].R, RGBAPalette[i].G, RGBAPalette[i].B, ref Palette.entries[i].Y, ref Palette.entries[i].Cr, ref Palette.entries[i].Cb))
                    {
                        Palette.EntryCount = 0;
                        Palette.entries = null;
                        m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                        return false;
                    }
                    Palette.entries[i].T = RGBAPalette[i].A;
                    // PaletteToRGBA looks colours up by entry_id, so every entry needs its id.
                    Palette.entries[i].entry_id = (byte)i;  //!!YUV Palette의 entry_id를 초기화하지 않으면 문제가 됨!!
                }
                return true;
            }

            protected Boolean PaletteToRGBA(QuareTor.Library.YUVPalette yuvPalette, out RGBA[] RGBAPalette)
            {
                // The table is indexed by entry_id, not by position in entries; ids that are never
                // listed become opaque black.
                RGBAPalette = new RGBA[CONST_MAX_PALLET_COUNT];
                Boolean Checked;

                // For each of the 256 ids the entries are scanned for the first match, so a
                // repeated id resolves to the earlier entry. A palette with ids 0 and 1 fills two
                // slots and leaves 254 opaque black.
                for (int i = 0; i < RGBAPalette.Length; i++) //CONST_MAX_PALLET_COUNT
                {
                    Checked = false;
                    for(int j = 0; j < yuvPalette.EntryCount ; j++)
                    {
                        if (i == (int)yuvPalette.entries[j].entry_id) 
                        {
                            if (!QuareTor.Library.ColorCoefficient.YUVtoRGB(m_StillImage.m_ColorMode, yuvPalette.entries[j].Y, yuvPalette.entries[j].Cr, yuvPalette.entries[j].Cb, ref RGBAPalette[i].R, ref RGBAPalette[i].G, ref RGBAPalette[i].B))
                            {
                                RGBAPalette = null;
                                m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                                return false;
                            }

                            RGBAPalette[i].A = yuvPalette.entries[j].T;
                            Checked = true;
                            break;
                        }
                    }
                    if(Checked == false)
                    {
                        RGBAPalette[i].R = 0;
                        RGBAPalette[i].G = 0;
                        RGBAPalette[i].B = 0;
                        RGBAPalette[i].A = 0xFF;
                    }
                }
                // Index 255 is always made fully transparent, overriding whatever the palette
                // assigned to it.
                RGBAPalette[255].A = (byte)0;
                return true;
            }

            protected Boolean RGBAtoYUV(RGBA RGBAData, ref QuareTor.Library.YUVPaletteEntry YUVData)
            {
                // Y, Cr and Cb come from RGBtoYUV under the asset's colour mode and T takes the
                // alpha. entry_id is left for the caller, which sets it to the array index.
                if (!QuareTor.Library.ColorCoefficient.RGBtoYUV(m_StillImage.m_ColorMode, RGBAData.R, RGBAData.G, RGBAData.B, ref YUVData.Y, ref YUVData.Cr, ref YUVData.Cb))
                {
                    m_StillImage.m_Status = (Int32)EnumError.EnumFileFormatError;
                    return false;
                }
                YUVData.T = RGBAData.A;
                return true;
            }
        }

        #endregion
    }
}
