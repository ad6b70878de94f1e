/*
 * Holds the attributes of one video asset (picture size, aspect ratio, bit rate, frame rate, start
 * and end time codes, frame count) and answers time, picture-search and thumbnail queries about
 * it. Time values move between time codes and 90 kHz PTS through TimeConverter and ConvertTime,
 * always after mapping the frame-rate enum to a TCFrameMode. Picture searches and the stream
 * duration read a lazily opened MUI.MUIVESInfo reader, while ES file lists, video type and
 * slideshow units use a separately cached MuiXuiVesInfo that must be released with
 * DisposeMuiXuiVesInfo. Thumbnails come from an overridable extractor, are halved in size until
 * narrower than 720 pixels, and are kept in a static per-file cache of weak references keyed by
 * PTS. Most file-reading paths return early for virtual assets.
 */
using System;
using System.Drawing;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
   /// <summary>
   /// Serializable lets the runtime's formatter store the instance fields; the static thumbnail
   /// cache belongs to no instance and is never part of the serialized state.
   /// </summary>
   [Serializable]
    public class VideoAsset : AbstractAsset
    {

        #region private property

        protected int m_horizontalSize;
        protected int m_verticalSize;
        protected AspectRatio m_aspectRatioCode;
        protected UInt64 m_bitRate;
        protected VideoFrameRate m_frameRateCode;
        protected VideoFormatCode m_videoFormatCode;
        /// <summary>
        /// Start time code of the data; FindPicture, StartPtsToMuiPts, GetBrowsingUnitInfo and the
        /// slideshow branch of Duration all use its PTS as the offset between client times and
        /// stream-relative times.
        /// </summary>
        protected TimeCode m_dataStartTime;
        protected TimeCode m_dataEndTime;
        /// <summary>
        /// Drop-frame flag passed to every TimeConverter call in this class; it must match the
        /// frame rate for time code and PTS conversions to agree.
        /// </summary>
        protected bool m_isDropFrame = false;
        /// <summary>
        /// Frame count read by GetPlayTimePTS, which treats any value below 1 as no duration.
        /// </summary>
        protected Int64 m_numOfFrames;
        protected bool m_closedCaptionInsertFlag;
        /// <summary>
        /// Set to true by the time-code checks below when they zero the start time, so callers can
        /// tell the stored start time was replaced.
        /// </summary>
        protected bool m_isStartTimeReseted = false;
        protected bool m_updateFlag = true;
        protected VideoType m_videoType = VideoType.VideoType_Unknown;
        /// <summary>
        /// ES file paths of the asset; while this list is empty, thumbnail extraction and cache
        /// checks return null or false without touching the file.
        /// </summary>
        protected ArrayList m_EsFilePathList = new ArrayList();
		protected bool m_MultiEsFlag = false;

        protected ISRC m_ISRC;
        protected string m_MUIFile;
        protected ClosedCaptionInfoStruct m_ccInfo;

        /// <summary>
        /// Shared by every VideoAsset: maps a file path to an inner Hashtable that maps a UInt64
        /// PTS to a WeakReference holding a Bitmap.
        /// </summary>
        private static Hashtable _thumbnailCaches;

		/// <summary>
		/// The getter returns null while m_filePath is null; otherwise it creates the wrapper and,
		/// when none is held, opens a new reader on m_filePath, so after a release the next read
		/// reopens the file.
		/// </summary>
		protected MUI.MUIVESInfo m_muiVesInfo {
			get {
				if ( m_filePath == null ) {
					return null;
				}

				if ( m_muiWrapper == null ) {
					m_muiWrapper = new MUIWrapper();
				}

				MUI.MUIVESInfo muiVesInfo = m_muiWrapper.muiVesInfo;
				if ( muiVesInfo == null ) {
					m_muiWrapper.muiVesInfo = new MUI.MUIVESInfo( m_filePath );
				}

				return m_muiWrapper.muiVesInfo;
			}
			// Assigning a value disposes the reader held before it; assigning null is how
			// FindPicture and ReadFile release the file after each use.
			set {
				if ( m_muiWrapper == null ) {
					m_muiWrapper = new MUIWrapper();
				}
				// Disposing before replacing keeps the old reader from staying open once nothing
				// refers to it.
				if ( m_muiWrapper.muiVesInfo != null ) {
					// オブジェクトを破棄する
					m_muiWrapper.muiVesInfo.Dispose();
					m_muiWrapper.muiVesInfo = null;
				}
				m_muiWrapper.muiVesInfo = value;
			}
		}

        /// <summary>
        /// Creates the shared table on first access so the static field needs no initializer.
        /// </summary>
        private static Hashtable ThumbnailCaches {
            get {
                if ( _thumbnailCaches == null )
                    _thumbnailCaches = new Hashtable();

                return _thumbnailCaches;
            }
        }

		/// <summary>
		/// Cached by GetMuiXuiVesInfo and released by DisposeMuiXuiVesInfo; while it is set,
		/// GetMuiXuiVesInfo hands back this same object whatever path it is given.
		/// </summary>
		private QuareTor.Library.Mui.MuiXuiVesInfo m_muiXuiVesInfo = null;
		private MUIWrapper m_muiWrapper = null;
        #endregion

        #region constructor
        /// <summary>
        /// コンストラクタ (ランタイム動作用)
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="name">素材名称</param>
        /// <param name="codingType">エンコード形式</param>
        /// <param name="isVirtualAsset">仮想アクセスフラグ</param>
        /// <param name="esFile">素材ファイルへのパス</param>
        public VideoAsset( Int64 id, string name, CodingType codingType, bool isVirtualAsset, string esFile )
            : base( id, name, codingType, isVirtualAsset, esFile )
        {
            
            // Runs after the base constructor has stored id, name, coding type, virtual flag and
            // file path, and marks this asset's ObjectType as Video.
            this.ObjectType = ObjectType.Video;
        }

        #endregion

        #region public method
        /// <summary>
        /// 再生時間取得
        /// get track play time.
        /// </summary>
        /// <returns>track play time.</returns>
        public TimeCode GetPlayTime()
        {

            TimeCode outCode = new TimeCode();
            // Duration is a PTS value; the frame mode and drop-frame flag decide how it is split
            // into hours, minutes, seconds and frames.
            TCFrameMode tcFrameMode = VideoAsset.ConvertToTCFrameMode( this.FrameRateCode );
            outCode = TimeConverter.PTSToTimeCode( this.Duration, tcFrameMode, this.m_isDropFrame );

            return outCode;
        }

        /// <summary>
        /// Derives a PTS length from the frame count alone, using whole-number frame rates and the
        /// 90 kHz clock.
        /// </summary>
        private UInt64 GetPlayTimePTS()
        {
            UInt64 endPTS = 0;
            double frameRate = 0;

            // frame数がなければ、0を返す
            if ( m_numOfFrames < 1 )
            {
                return 0;
            }
            // Fractional NTSC-style rates are rounded up to the next whole rate (23.97 to 24,
            // 29.97 to 30, 59.94 to 60); reserved or unknown rates give 0.
            switch ( m_frameRateCode )
            {
                case VideoFrameRate.Rate_23_97:
                    // 24fpsと考える
                    frameRate = 24;
                    break;

                case VideoFrameRate.Rate_24_00:
                    frameRate = 24;
                    break;

                case VideoFrameRate.Rate_25_00:
                    frameRate = 25;
                    break;

                case VideoFrameRate.Rate_29_97:
                    frameRate = 30;
                    break;

                case VideoFrameRate.Rate_30_00:
                    frameRate = 30;
                    break;

                case VideoFrameRate.Rate_50_00:
                    frameRate = 50;
                    break;

                case VideoFrameRate.Rate_59_94:
                    frameRate = 60;
                    break;

                case VideoFrameRate.Rate_60_00:
                    frameRate = 60;
                    break;

                default:
                    return 0;
            }

            // Frame count over frame rate gives seconds, times 90000 gives PTS ticks; for example
            // 300 frames at Rate_29_97 is 300 / 30 = 10 s, returning 900000.
            endPTS = (UInt64)( m_numOfFrames / frameRate * 90000 );

            return endPTS;
        }

        /// <summary>
        /// Returns how long the data runs according to its start and end time codes, converted to
        /// PTS with the same frame mode and drop-frame flag.
        /// </summary>
        private UInt64 GetDiffPTSBetweenStartTimeToEndTime()
        {
            TCFrameMode tcFrameMode = VideoAsset.ConvertToTCFrameMode( this.FrameRateCode );
            UInt64 startPTS = TimeConverter.TimeCodeToPTS( this.m_dataStartTime, tcFrameMode, IsDropFrame );
            UInt64 endPTS = TimeConverter.TimeCodeToPTS( this.m_dataEndTime, tcFrameMode, IsDropFrame );

            // Both values are unsigned, so an end before the start would wrap to a huge number; it
            // is reported as 0 instead.
            if ( startPTS > endPTS )
            {
                return 0;
            }

            return endPTS - startPTS;
        }


        /// <summary>
        /// フレームレートからTCFrameMode形式を返す
        /// </summary>
        /// <param name="frameRate">フレームレート</param>
        /// <returns>変換したm_frameRateCode</returns>
        public static TCFrameMode ConvertToTCFrameMode( VideoFrameRate frameRate )
        {
            // Maps the stream frame-rate enum to the time-code mode; 29.97 and 59.94 map to their
            // drop-frame modes, 23.97 to 23.976, and reserved or unknown rates to TC_Rate_Unknown.
            TCFrameMode outMode;

            switch ( frameRate )
            {
                case VideoFrameRate.Rate_23_97:
                    outMode = TCFrameMode.TC_Rate_23_976;
                    break;
                case VideoFrameRate.Rate_24_00:
                    outMode = TCFrameMode.TC_Rate_24;
                    break;
                case VideoFrameRate.Rate_25_00:
                    outMode = TCFrameMode.TC_Rate_25;
                    break;
                case VideoFrameRate.Rate_29_97:
                    outMode = TCFrameMode.TC_Rate_29_97DF;
                    break;
                case VideoFrameRate.Rate_30_00:
                    outMode = TCFrameMode.TC_Rate_30;
                    break;
                case VideoFrameRate.Rate_50_00:
                    outMode = TCFrameMode.TC_Rate_50;
                    break;
                case VideoFrameRate.Rate_59_94:
                    outMode = TCFrameMode.TC_Rate_59_94DF;
                    break;
                case VideoFrameRate.Rate_60_00:
                    outMode = TCFrameMode.TC_Rate_60;
                    break;
                default:
                    outMode = TCFrameMode.TC_Rate_Unknown;
                    break;
            }

            return outMode;
        }

		/// <summary>
		/// ＶＥＳファイルを読み込んで各属性情報を取得し保存する
		/// </summary>
		/// <param name="vesFilePath">ＶＥＳファイルのパス</param>
		/// <returns>AuthAppResult型の値を返す。エラー発生の場合、AuthAppResultCode.PARAM_ERROR を返す。それ以外の場合は AuthAppResultCode.OK を返す。</returns>
		public override AuthAppResult ReadFile( string vesFilePath ) {
			// A virtual asset has no file to read, so it fails at once with an Error result.
			if ( this.IsVirtual ) {
				return new AuthAppResult( AuthAppResultCode.Error );
			}

			// 引数のチェック
			if ( vesFilePath == null )
				return new AuthAppResult( AuthAppResultCode.Error );

			// Setting the property to null disposes the MUI reader, and clearing m_muiXuiVesInfo
			// makes GetMuiXuiVesInfo build a new one, so later queries open the file again instead
			// of reusing old readers.
			m_muiVesInfo = null;
			m_muiXuiVesInfo = null;

			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// サムネイル画像キャッシュの取得
		/// </summary>
		/// <param name="filePath">サムネイル画像キャッシュのファイル名</param>
		/// <param name="pts">サムネイルの取得タイミング</param>
		/// <returns>サムネイル画像</returns>
		private Bitmap getThumbnailCache( string filePath, UInt64 pts ) {
			// Looks up the bitmap stored for this file and PTS; a null path or no entry gives
			// null, which callers treat as a cache miss.
			if ( filePath == null ) {
				return null;
			}

			if ( ThumbnailCaches.ContainsKey( filePath ) ) {
				Hashtable thumbnailCache = (Hashtable)ThumbnailCaches[filePath];
				WeakReference thumbnailRef = thumbnailCache[pts] as WeakReference;
				if ( thumbnailRef != null ) {
					// If the bitmap has been collected the dead entry is removed so the inner
					// table does not keep growing; if it is collected between IsAlive and Target,
					// the cast yields null and the call is still a miss.
					if ( thumbnailRef.IsAlive ) {
						Bitmap bitmap = thumbnailRef.Target as Bitmap;
						return bitmap;
					}
					else {
						thumbnailCache.Remove( pts );
					}
				}
			}

			return null;
		}

		/// <summary>
		/// サムネイル画像キャッシュの書き出し
		/// </summary>
		/// <param name="thumbnail">サムネイル画像</param>
		/// <param name="filePath">サムネイル画像のファイル名</param>
		/// <param name="pts">サムネイルの取得タイミング</param>
		private void setThumbnailCache( Bitmap thumbnail, string filePath, UInt64 pts ) {
			// A null thumbnail or a null path stores nothing; otherwise the inner table for the
			// path is created on first use and the entry for this PTS is replaced.
			if ( thumbnail != null ) {
				if ( filePath == null ) {
					return;
				}

				Hashtable thumbnailCache = ThumbnailCaches[filePath] as Hashtable;
				if ( thumbnailCache == null ) {
					thumbnailCache = new Hashtable();
					ThumbnailCaches.Add( filePath, thumbnailCache );
				}

				// A short weak reference does not keep the bitmap alive, so the cache only returns
				// an image while some other reference to it exists.
				thumbnailCache[pts] = new WeakReference( thumbnail, false );
			}
		}

		/// <summary>
		/// サムネイル画像キャッシュの存在チェック
		/// </summary>
		/// <param name="pts">サムネイル画像キャッシュの取得タイミング</param>
		/// <returns>
		/// サムネイル画像キャッシュの存在 true:キャッシュが存在 false:キャッシュが存在しない
		/// </returns>
		public bool IsExistThumbnailCache( UInt64 pts ) {
			// Uses the same preconditions as getThumbnailProc, so the answer matches whether a
			// reduced-size request would be served from the cache.
			try {
				// 仮想アクセスフラグ、ＥＳファイルリストの存在チェック
				if ( this.IsVirtual || this.EsFilePathList.Count == 0 ) {
					return false;
				}
				if ( this.getThumbnailCache( this.m_filePath, pts ) == null ) {
					return false;
				}
				return true;
			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// サムネイル画像キャッシュをファイル単位にキャッシュから削除
		/// </summary>
		/// <param name="filePath">サムネイル画像キャッシュのファイル名</param>
		/// <returns>処理結果。true:処理成功 false:処理失敗</returns>
		public static bool ClearThumbnailCaches( string filePath ) {
			// Static, so it affects every VideoAsset that uses the same file path; it returns true
			// only when the path had an entry, and the bitmaps themselves are not disposed here.
			bool retecd = false;
			if ( filePath == null ) {
				return retecd;
			}

			if ( ThumbnailCaches.ContainsKey( filePath ) ) {
				Hashtable thumbnailCache = (Hashtable)ThumbnailCaches[filePath];
				if ( thumbnailCache != null ) {
					thumbnailCache.Clear();
				}
				ThumbnailCaches.Remove( filePath );

				retecd = true;
			}

			return retecd;
		}

		/// <summary>
		/// サムネイル抽出処理
		/// </summary>
		/// <param name="pts">サムネイル抽出タイミング</param>
		/// <returns>サムネイル画像</returns>
		/// <remarks>Virtual属性のとき、ＥＳファイルが存在しないときは null を返す</remarks>
		public Bitmap GetThumbnail( UInt64 pts ) {
			// Reduced-size request: goes through the cache and the 720-pixel shrink in
			// getThumbnailProc.
			return this.getThumbnailProc( pts, false );
		}

		/// <summary>
		/// サムネイル抽出処理
		/// </summary>
		/// <param name="pts">サムネイル抽出タイミング</param>
		/// <param name="fullSized">サムネイルのサイズ true:ビデオのサイズそのまま取得する false:縮小サイズで取得する</param> 
		/// <returns>サムネイル画像</returns>
		/// <remarks>Virtual属性のとき、ＥＳファイルが存在しないときは null を返す</remarks>
		public Bitmap GetThumbnail( UInt64 pts, bool fullSized ) {
			// With fullSized true the image is extracted at the video's own size, never shrunk and
			// never cached.
			return this.getThumbnailProc( pts, fullSized );
		}

		/// <summary>
		/// サムネイル抽出処理の本体
		/// </summary>
		/// <param name="pts">サムネイル抽出タイミング</param>
		/// <param name="fullSized">サムネイルのサイズ true:ビデオのサイズそのまま取得する false:縮小サイズで取得する</param>
		/// <returns>サムネイル画像</returns>
		protected virtual Bitmap getThumbnailProc( UInt64 pts, bool fullSized ) {
			// Flow: precondition check, cache lookup for reduced size, extraction via
			// getThumbnail, halving below 720 pixels wide, then caching the reduced result.
			Bitmap thumbnail = null;

			// 仮想アクセスフラグ、ＥＳファイルリストの存在チェック
			if ( this.IsVirtual || this.EsFilePathList.Count == 0 ) {
				return null;
			}

			// fullSizedのときはキャッシュからではなく getThumbnail で取得する
			if ( !fullSized ) {
				// The cache is keyed by m_filePath and PTS; a hit returns the same Bitmap instance
				// handed out earlier for that PTS.
				thumbnail = this.getThumbnailCache( this.m_filePath, pts );

				// キャッシュが存在したらここで終了
				if ( thumbnail != null ) {
					return thumbnail;
				}
			}

			// サムネイル抽出本体
			thumbnail = this.getThumbnail( pts );
			// Extraction failing, or the base getThumbnail that always returns null, ends here
			// with null and nothing cached.
			if ( thumbnail == null ) {
				return null;
			}

			// fullSizedの時は縮小しない
			if ( !fullSized ) {
				// 横幅が720未満になるまで1/2ずつ縮小する
				int divScale = 1;
				// Halves the width until it is below 720 and doubles the scale each time; for a
				// 1920 by 1080 frame the width goes 1920, 960, 480, so divScale is 4 and the
				// result is 480 by 270, while a 704-wide frame is left as is.
				int divisor = thumbnail.Width;
				while ( divisor >= 720 ) {
					divisor = divisor / 2;
					divScale = divScale * 2;
				}
				if ( divScale > 1 ) {
					// GetThumbnailImage makes a new image, so the full-size bitmap is disposed and
					// only the reduced one is cached and returned.
					Bitmap temp = thumbnail.GetThumbnailImage( thumbnail.Width / divScale, thumbnail.Height / divScale, null, System.IntPtr.Zero ) as Bitmap;
					thumbnail.Dispose();
					thumbnail = temp;
				}
				this.setThumbnailCache( thumbnail, this.m_filePath, pts );
			}

			return thumbnail;
		}

        /// <summary>
        /// サムネイル抽出 派生先で実装されるはず
        /// </summary>
        /// <param name="pts">サムネイル抽出タイミング</param>
        /// <returns>サムネイル画像</returns>
        protected virtual Bitmap getThumbnail( UInt64 pts )
        {
            // Base extractor returns null, so getThumbnailProc returns null for this class unless
            // a derived class overrides it.
            return null;
        }

		/// <summary>
		/// クライアントAPIのPTSからデマルチ専用PTSへ変換する
		/// </summary>
		/// <param name="pts">クライアントAPIのPTS値</param>
		/// <returns>デマルチ専用PTSのPTS値</returns>
		protected virtual UInt64 StartPtsToMuiPts( UInt64 pts ) {
			// hours:minutes:seconds:frames --> PTS
			TCFrameMode mode = ConvertToTCFrameMode( this.m_frameRateCode );
			// Assigning PTSClock fills in the hours, minutes, seconds and frames of the client
			// time in this asset's frame mode.
			ConvertTime makePTS = new ConvertTime( mode );
			makePTS.PTSClock = pts;

			// The start time code is loaded field by field so its PTSClock can be read in the same
			// mode as the client time.
			ConvertTime fromPTS = new ConvertTime( mode );
			fromPTS.Hour = this.m_dataStartTime.Hours;
			fromPTS.Minute = this.m_dataStartTime.Minutes;
			fromPTS.Second = this.m_dataStartTime.Seconds;
			fromPTS.Frame = this.m_dataStartTime.Frames;

			// Times before the start time are clamped to 0; otherwise the result is the distance
			// from the start, e.g. a client time one second after the start time gives one second
			// of PTS.
			if ( makePTS.PTSClock < fromPTS.PTSClock ) {
				return 0;
			}
			else {
				UInt64 startMuiPTS = makePTS.PTSClock - fromPTS.PTSClock;
				return startMuiPTS;
			}
		}

		/// <summary>
		/// タイトル(VOB)で指定時間以前の最初のI/P/Bを探す
		/// </summary>
		/// <param name="mode">検索モード</param>
		/// <param name="type">検索するピクチャタイプ</param>
		/// <param name="pts">検索時間[90kHz]</param>
		/// <returns>指定時間以前のI/P/Bピクチャの時間を返す</returns>
		public virtual ConvertTime FindPicture( PictureSearchMode mode, PictureType type, UInt64 pts ) {
			// Searching needs the stream file, so virtual assets always get null.
			if ( this.IsVirtual ) {
				return null;		// この関数はVirtualにしてはいけない
			}

			ConvertTime inputTime = null;
			ConvertTime outputTime = null;
			// Any exception in the search is caught below and turns the result into null.
			try {
				// hours:minutes:seconds:frames --> PTS
				inputTime = new ConvertTime( VideoAsset.ConvertToTCFrameMode( this.FrameRateCode ) );
				outputTime = new ConvertTime( VideoAsset.ConvertToTCFrameMode( this.FrameRateCode ) );
				inputTime.PTSClock = pts;

				TCFrameMode tcmode = VideoAsset.ConvertToTCFrameMode( this.FrameRateCode );
				// PTS of the start time code, subtracted from the input to make it stream-relative
				// and added back to every result.
				UInt64 startPTS = TimeConverter.TimeCodeToPTS( this.m_dataStartTime, tcmode, this.m_isDropFrame );
				// Input before the start time gives null, except 0, which is kept as 0 so a search
				// from the very beginning still works.
				if ( inputTime.PTSClock < startPTS ) {
					if ( inputTime.PTSClock != 0 ) {
						// 開始時刻より前は対象外
						return null;
					}
					// 0のときはそのまま
				}
				else {
					// ok そのまま
					inputTime.PTSClock -= startPTS;
				}

				// Rebuilding from hours, minutes, seconds and frames carries only whole frames
				// forward, and workTime.PTS is the value compared with the units' PTS below.
				ConvertTime workTime = new ConvertTime( inputTime.Hour,
					inputTime.Minute, inputTime.Second, inputTime.Frame,
					VideoAsset.ConvertToTCFrameMode( this.FrameRateCode ) );
				UInt64 searchPTS = workTime.PTS;

				MUI.MUIFrameType frameType = MUI.MUIFrameType.FR_UNKNOWN;

				// IPB, and any type not listed, leave FR_UNKNOWN, which later selects the search
				// by sorted PTS within the surrounding GOPs.
				switch ( type ) {
					case PictureType.PictureType_I:
						frameType = MUI.MUIFrameType.FR_I;
						break;
					case PictureType.PictureType_P:
						frameType = MUI.MUIFrameType.FR_P;
						break;
					case PictureType.PictureType_B:
						frameType = MUI.MUIFrameType.FR_B;
						break;
					case PictureType.PictureType_IPB:
						frameType = MUI.MUIFrameType.FR_UNKNOWN;
						break;
					default:
						break;
				}
				bool isNext = true;

				// mui驱动处理
				MUI.MUIVESInfo muiInfo = this.m_muiVesInfo;
				// For backward searches, a time past the end of the stream is clamped to the
				// stream duration so the search starts from the last picture.
				if ( mode == PictureSearchMode.Mode_PTS_Prev || mode == PictureSearchMode.Mode_Prev ) {
					if ( searchPTS > (UInt64)muiInfo.Duration ) {
						searchPTS = (UInt64)muiInfo.Duration;
					}
				}
				// Adds the reader's own StartPTS so searchPTS is on the same scale as the unit PTS
				// values; results subtract it again before startPTS is added.
				searchPTS += (UInt64)muiInfo.StartPTS;
				Int32 unitNo = muiInfo.FindUnit( (Int64)searchPTS, frameType, muiInfo.Duration );

				// A negative unit number means no unit was found for this time and type.
				if ( unitNo < 0 ) {
					this.m_muiVesInfo = null;
					return null;
				}

				MUI.MUIUnitInfo unitInfo = muiInfo.GetUnitInfo( unitNo );
				// A unit whose type casts to 0xFF ends exact and forward searches with null;
				// backward searches carry on from it.
				if ( (int)unitInfo.Type == 0xFF ) {
					if ( mode == PictureSearchMode.Mode_PTS || mode == PictureSearchMode.Mode_Next ) {
						this.m_muiVesInfo = null;
						return null;
					}
				}
				else if ( mode == PictureSearchMode.Mode_PTS || mode == PictureSearchMode.Mode_PTS_Prev ) {
					// 時刻が一致したら、ここでリターン
					if ( muiInfo.GetUnitInfo( unitNo ).PTS == (Int64)searchPTS ||
						mode == PictureSearchMode.Mode_PTS && pts == 0 ) {
						outputTime.PTS = (UInt64)( muiInfo.GetUnitInfo( unitNo ).PTS - muiInfo.StartPTS );
						outputTime.PTSClock += startPTS;
						this.m_muiVesInfo = null;
						return outputTime;
					}
				}

				// Outcomes of the unit FindUnit returned: Mode_PTS without an exact hit fails, and
				// the other modes either accept the unit when it lies on the required side of
				// searchPTS or set the direction for stepping onward.
				switch ( mode ) {
					case PictureSearchMode.Mode_PTS:
						// No such PTS.
						this.m_muiVesInfo = null;
						return null;
					case PictureSearchMode.Mode_PTS_Prev:
					case PictureSearchMode.Mode_Prev:
						// 再生時間より過去ならＯＫ
						if ( (UInt64)unitInfo.PTS < searchPTS ) {
							outputTime.PTS = (UInt64)( unitInfo.PTS - muiInfo.StartPTS );
							outputTime.PTSClock += startPTS;
							this.m_muiVesInfo = null;
							return outputTime;
						}

						// 最初のピクチャか？
						if ( unitNo == 0 ) {
							this.m_muiVesInfo = null;
							return null;
						}
						isNext = false;
						break;
					case PictureSearchMode.Mode_Next:
						// 再生時間より未来ならＯＫ
						if ( (UInt64)unitInfo.PTS > searchPTS ) {
							outputTime.PTS = (UInt64)( unitInfo.PTS - muiInfo.StartPTS );
							outputTime.PTSClock += startPTS;
							this.m_muiVesInfo = null;
							return outputTime;
						}

						// 最後のピクチャか？
						if ( unitNo == muiInfo.UnitCount - 1 ) {
							this.m_muiVesInfo = null;
							return null;
						}
						isNext = true;
						break;
				}

				// GOP内で探す場合
				if ( frameType == MUI.MUIFrameType.FR_UNKNOWN ) {
					int startIndex = unitNo;
					int count = 0;
					while ( startIndex > 0 ) {
						startIndex--;
						MUI.MUIUnitInfo muiInfoUnit = muiInfo.GetUnitInfo( startIndex );
						if ( muiInfoUnit == null ) {
							this.m_muiVesInfo = null;
							return null;
						}
						// A unit counts as a boundary if it begins a GOP or its type equals the
						// enum's default value; the unit the search found is never counted because
						// scanning starts next to it.
						if ( muiInfoUnit.BeginningOfGop || muiInfoUnit.Type == default( MUI.MUIFrameType ) ) {
							if ( ++count == 2 ) {
								break;
							}
						}
					}

					int endIndex = unitNo;
					count = 0;
					while ( endIndex < muiInfo.UnitCount - 1 ) {
						endIndex++;
						MUI.MUIUnitInfo muiInfoUnit = muiInfo.GetUnitInfo( endIndex );
						if ( muiInfoUnit == null ) {
							this.m_muiVesInfo = null;
							return null;
						}
						if ( muiInfoUnit.BeginningOfGop || muiInfoUnit.Type == default( MUI.MUIFrameType ) ) {
							if ( ++count == 2 ) {
								break;
							}
						}
					}

					// Only when a second boundary ahead was reached is it dropped from the window;
					// running into the last unit keeps that unit.
					if ( count == 2 ) {
						endIndex--;
					}
					ArrayList sortUnitList = new ArrayList();
					for ( int index = startIndex; index <= endIndex; index++ ) {
						SortUnit sortUnit = new SortUnit();
						sortUnit.unitNo = index;
						sortUnit.pts = (UInt64)muiInfo.GetUnitInfo( index ).PTS;
						sortUnit.type = muiInfo.GetUnitInfo( index ).Type;
						sortUnitList.Add( sortUnit );
					}
					// Units are numbered in stored order; sorting by PTS through
					// SortUnit.CompareTo puts the window in time order, so nearest earlier and
					// nearest later can be read off directly.
					sortUnitList.Sort();
					unitNo = -1;
					// Backward: the latest PTS below searchPTS wins, and a PTS equal to searchPTS
					// is taken only in Mode_PTS_Prev; forward: the first PTS above searchPTS wins.
					if ( !isNext ) {
						for ( int index = sortUnitList.Count - 1; index >= 0; index-- ) {
							SortUnit sortUnit = (SortUnit)sortUnitList[index];

							// 時刻が一致したら、ここでリターン
							if ( sortUnit.pts == searchPTS ) {
								// 期待しているモードじゃないときはスルー
								if ( mode != PictureSearchMode.Mode_PTS_Prev ) {
									continue;
								}
								unitNo = sortUnit.unitNo;
								break;
							}

							if ( sortUnit.pts < searchPTS ) {
								unitNo = sortUnit.unitNo;
								break;
							}
						}
					}
					else {
						foreach ( SortUnit sortUnit in sortUnitList ) {
							if ( sortUnit.pts > searchPTS ) {
								unitNo = sortUnit.unitNo;
								break;
							}
						}
					}

					if ( unitNo < 0 ) {
						this.m_muiVesInfo = null;
						return null;
					}

					MUI.MUIFrameType ft = muiInfo.GetUnitInfo( unitNo ).Type;
					// A chosen unit whose type casts to 0xFF is not returned.
					if ( (int)ft == 0xFF ) {
						this.m_muiVesInfo = null;
						return null;
					}

					// 正しいフレームが取得できたら、ここでリターン
					outputTime.PTS = (UInt64)( muiInfo.GetUnitInfo( unitNo ).PTS - muiInfo.StartPTS );
					outputTime.PTSClock += startPTS;
					this.m_muiVesInfo = null;
					return outputTime;
				} // GOP内で探す場合 終わり

				// 指定のフレームを前後検索する
				do {
					if ( !isNext ) {
						unitNo = muiInfo.GetPrevUnit( unitNo, frameType );
					}
					else {
						unitNo = muiInfo.GetNextUnit( unitNo, frameType );
					}

					if ( unitNo < 0 ) {
						this.m_muiVesInfo = null;
						return null;
					}
				} while ( mode != PictureSearchMode.Mode_PTS_Prev && muiInfo.GetUnitInfo( unitNo ).PTS == (Int64)searchPTS );

				// 見つかったフレームの時刻を返す
				outputTime.PTS = (UInt64)( muiInfo.GetUnitInfo( unitNo ).PTS - muiInfo.StartPTS );
				outputTime.PTSClock += startPTS;
				this.m_muiVesInfo = null;
			}
			catch {
				outputTime = null;
			}
			return outputTime;
		}
        /// <summary>Browsable スライドショー再生に必要なPTS取得</summary>
        /// <returns>Browsable スライドショー再生に必要なPTS</returns>
        public virtual ArrayList GetBrowsingUnitInfo()
        {
            // Only a non-virtual browsable slideshow has browsing units; other assets get null.
            if ( this.IsVirtual || (this.VideoType!= VideoType.VideoType_BrowsableSlideShow)) {
                return null;
            }

            ArrayList array = new ArrayList();
            try {
                // Mui<-XUI
                QuareTor.Library.Mui.MuiXuiVesInfo vesInfo = this.GetMuiXuiVesInfo(this.FilePath);
                if (null == vesInfo) {
                    return null;
                }
                // get Mui info.
                Library.Mui.UnitInfo startInfo = vesInfo.GetMUIUnitInfoFromUnitNo(0);
                if (startInfo == null) {
                    if (vesInfo != null) this.DisposeMuiXuiVesInfo();
                    return null;
                }
				TCFrameMode mode = VideoAsset.ConvertToTCFrameMode(this.m_frameRateCode);
                ulong startPTS = TimeConverter.TimeCodeToPTS(this.DataStartTime, mode, this.m_isDropFrame);

                bool isBefore = false;
                // ここからGOP単位で出力
                int unitCount = vesInfo.GetAccessUnitNum();
                for (int i = 0; i < unitCount; i++) {
                    QuareTor.Library.Mui.UnitInfo info = vesInfo.GetMUIUnitInfoFromUnitNo(i);
                    if (info == null) {
                        if (vesInfo != null) this.DisposeMuiXuiVesInfo();
                        return null;
                    }
                    // For example, with units I, B, I, end, I, end, only the first and fifth units
                    // are recorded, each as its offset from unit 0 plus the start time's PTS.
                    if (QuareTor.Library.Mui.MuiXuiVesInfo.Frametype.FR_I == info.FrameType && !isBefore) {
                        info.PTS -= startInfo.PTS;
                        // Passing the offset through hours, minutes, seconds and frames carries it
                        // forward in whole frames before the start time's PTS is added.
                        ConvertTime convPTS = new ConvertTime(mode);
                        convPTS.PTS = (ulong)info.PTS;
                        ConvertTime convPTS2 = new ConvertTime(
                            convPTS.Hour, convPTS.Minute, convPTS.Second, convPTS.Frame, mode);
                        convPTS2.PTSClock += startPTS;

                        array.Add(convPTS2.PTSClock);
                        isBefore = true;
                    }
                    if (info.SequenceEndCode) {
                        if (!isBefore) {
                            if (vesInfo != null) this.DisposeMuiXuiVesInfo();
                            return null;
                        }
                        isBefore = false;
                    }
                }
                if (vesInfo != null) this.DisposeMuiXuiVesInfo();
            }
            catch (Exception) {
                return null;
            }

            return array;
        }

        /// <summary>
        /// Base version reports -1.
        /// </summary>
        public virtual int GetStreamInfoFromESFile()
        {
            return -1;
        }

        /// <summary>
        /// Reads the first four bytes as a big-endian unsigned value, e.g. {0x12, 0x34, 0x56, 0x78}
        /// gives 0x12345678; the array needs at least four elements.
        /// </summary>
        protected UInt32 ConvertEndian32( Byte[] array )
        {
            return ( (UInt32)array[0] << 0x18 ) + ( (UInt32)array[1] << 0x10 ) + ( (UInt32)array[2] << 0x08 ) + array[3];
        }

        /// <summary>
        /// Codes 0 to 4 each map to their own value; anything higher maps to AspectRatio_Unknown
        /// rather than throwing.
        /// </summary>
        protected AspectRatio ConvertAspectRatioCode( Byte codeValue )
        {
            AspectRatio outValue;

            switch ( codeValue )
            {
                case 0x00:
                    outValue = AspectRatio.AspectRatio_Reserved_0;
                    break;
                case 0x01:
                    outValue = AspectRatio.AspectRatio_Reserved_1;
                    break;
                case 0x02:
                    outValue = AspectRatio.AspectRatio_4_3;
                    break;
                case 0x03:
                    outValue = AspectRatio.AspectRatio_16_9;
                    break;
                case 0x04:
                    outValue = AspectRatio.AspectRatio_221_1;
                    break;
                default:
                    outValue = AspectRatio.AspectRatio_Unknown;
                    break;
            }
            return outValue;
        }

        /// <summary>
        /// Code 0 maps to a reserved rate and 1 to 8 to the listed rates; codes from 9 upward give
        /// Rate_Unknown.
        /// </summary>
        protected VideoFrameRate ConvertFrameRateCode( Byte codeValue )
        {
            VideoFrameRate outValue;

            switch ( codeValue )
            {
                case 0x00:
                    outValue = VideoFrameRate.Rate_Reserved_0;
                    break;
                case 0x01:
                    outValue = VideoFrameRate.Rate_23_97;
                    break;
                case 0x02:
                    outValue = VideoFrameRate.Rate_24_00;
                    break;
                case 0x03:
                    outValue = VideoFrameRate.Rate_25_00;
                    break;
                case 0x04:
                    outValue = VideoFrameRate.Rate_29_97;
                    break;
                case 0x05:
                    outValue = VideoFrameRate.Rate_30_00;
                    break;
                case 0x06:
                    outValue = VideoFrameRate.Rate_50_00;
                    break;
                case 0x07:
                    outValue = VideoFrameRate.Rate_59_94;
                    break;
                case 0x08:
                    outValue = VideoFrameRate.Rate_60_00;
                    break;
                default:
                    outValue = VideoFrameRate.Rate_Unknown;
                    break;
            }
            return outValue;
        }

        /// <summary>
        /// The format is chosen from vertical size and scan type: 480, 576 and 1080 lines have
        /// interlaced and progressive forms, 720 only progressive, and any other size or 720
        /// interlaced gives Format_Unknown.
        /// </summary>
        protected static VideoFormatCode GetVideoFormat( VideoFrameRate frameRate, int verticalSize, bool bProgressive )
        {
            VideoFormatCode outValue = VideoFormatCode.Format_Unknown;

            switch ( verticalSize )
            {
                case 480:
                    if ( bProgressive )
                    {
                        outValue = VideoFormatCode.Format_480p;
                    }
                    else
                    {
                        outValue = VideoFormatCode.Format_480i;
                    }
                    break;
                case 576:
                    if ( bProgressive )
                    {
                        outValue = VideoFormatCode.Format_576p;
                    }
                    else
                    {
                        outValue = VideoFormatCode.Format_576i;
                    }
                    break;
                case 720:
                    if ( bProgressive )
                    {
                        outValue = VideoFormatCode.Foramt_720p;
                    }
                    break;
                case 1080:
                    if ( bProgressive )
                    {
                        outValue = VideoFormatCode.Format_1080p;
                    }
                    else
                    {
                        outValue = VideoFormatCode.Format_1080i;
                    }
                    break;
                default:
                    break;
            }

            return outValue;
        }

        /// <summary>
        /// Appends the reader's ES paths to the caller's list without clearing it and sets
        /// videoType from the reader; with no reader the list is untouched and the type becomes
        /// unknown.
        /// </summary>
        protected void GetVesInfo( string vesFilePath, ref System.Collections.ArrayList esFilePathList, ref VideoType videoType )
        {
            Library.Mui.MuiXuiVesInfo vesInfo = this.GetMuiXuiVesInfo(vesFilePath);
            if (vesInfo == null) {
                videoType = VideoType.VideoType_Unknown;
                return;
            }

            ArrayList list = vesInfo.EsFilePathList;
            foreach (string str in list) {
                esFilePathList.Add(str);
            }

            QuareTor.Library.Mui.MuiXuiVesInfo.VesInfoVideoType type = vesInfo.GetVideoType();
            if (QuareTor.Library.Mui.MuiXuiVesInfo.VesInfoVideoType.Movie == type) {
                videoType = VideoType.VideoType_Movie;
            }
            else if (QuareTor.Library.Mui.MuiXuiVesInfo.VesInfoVideoType.BrowsableSlideShow == type) {
                videoType = VideoType.VideoType_BrowsableSlideShow;
            }
            else if (QuareTor.Library.Mui.MuiXuiVesInfo.VesInfoVideoType.TimebaseSlideShow == type) {
                videoType = VideoType.VideoType_TimebaseSlideShow;
            }
            else {
                videoType = VideoType.VideoType_Unknown;
            }

            // Releases the cached reader so a later GetMuiXuiVesInfo call opens a fresh one.
            this.DisposeMuiXuiVesInfo();
        }

        /// <summary>
        /// Opens a reader on first call and caches it; vesFilePath is only used for that first
        /// open, and the caller must release it with DisposeMuiXuiVesInfo.
        /// </summary>
        public QuareTor.Library.Mui.MuiXuiVesInfo GetMuiXuiVesInfo(string vesFilePath)
        {
            if (this.m_muiXuiVesInfo == null) {
                this.m_muiXuiVesInfo = new Library.Mui.MuiXuiVesInfo(vesFilePath);
            }

            return this.m_muiXuiVesInfo;
        }
        /// <summary>
        /// Disposes and forgets the cached reader; with nothing cached the call does nothing.
        /// </summary>
        public void DisposeMuiXuiVesInfo()
        {
            if (this.m_muiXuiVesInfo != null) {
                this.m_muiXuiVesInfo.Dispose();
                this.m_muiXuiVesInfo = null;
            }
        }

        /// <summary>
        /// Returns true when the start time code is out of range, and in that case zeros it and
        /// sets m_isStartTimeReseted.
        /// </summary>
        protected bool CheckInvaldStartTimeCode()
        {
            bool retecd = false;

            // Rejects negative fields, hours of 24 or more, and minutes or seconds above 59.
            if ( m_dataStartTime.Hours < 0 || m_dataStartTime.Minutes < 0 ||
                 m_dataStartTime.Seconds < 0 || m_dataStartTime.Frames < 0 ||
                 m_dataStartTime.Hours >= 24 || m_dataStartTime.Minutes > 59 ||
                 m_dataStartTime.Seconds > 59 )
            {
                retecd = true;
            }
            else
            {
                int i_max_frame = 0;

                // Frames must be below the whole-number rate, e.g. at Rate_29_97 frame 29 passes
                // and 30 fails; an unknown rate gives a limit of 0, so every start time is
                // rejected.
                switch ( m_frameRateCode )
                {
                    case VideoFrameRate.Rate_23_97:
                        i_max_frame = 24;
                        break;

                    case VideoFrameRate.Rate_24_00:
                        i_max_frame = 24;
                        break;

                    case VideoFrameRate.Rate_25_00:
                        i_max_frame = 25;
                        break;

                    case VideoFrameRate.Rate_29_97:
                        i_max_frame = 30;
                        break;

                    case VideoFrameRate.Rate_30_00:
                        i_max_frame = 30;
                        break;

                    case VideoFrameRate.Rate_50_00:
                        i_max_frame = 50;
                        break;

                    case VideoFrameRate.Rate_59_94:
                        i_max_frame = 60;
                        break;

                    case VideoFrameRate.Rate_60_00:
                        i_max_frame = 60;
                        break;

                    default:
                        i_max_frame = 0;
                        break;
                }

                if ( m_dataStartTime.Frames >= i_max_frame )
                {
                    retecd = true;
                }
            }

            if ( retecd )
            {
                m_dataStartTime.Hours = 0;
                m_dataStartTime.Minutes = 0;
                m_dataStartTime.Seconds = 0;
                m_dataStartTime.Frames = 0;

                m_isStartTimeReseted = true;
            }

            return retecd;
        }

        /// <summary>
        /// Checks the end time code by the same range rules as the start time code and returns true
        /// when it is out of range.
        /// </summary>
        protected bool CheckInvaldEndTimeCode()
        {
            bool retecd = false;

            if ( m_dataEndTime.Hours < 0 || m_dataEndTime.Minutes < 0 ||
                 m_dataEndTime.Seconds < 0 || m_dataEndTime.Frames < 0 ||
                 m_dataEndTime.Hours >= 24 || m_dataEndTime.Minutes > 59 ||
                 m_dataEndTime.Seconds > 59 )
            {
                retecd = true;
            }
            else
            {
                int i_max_frame = 0;

                // Same frame limits per rate as for the start time; an unknown rate again makes
                // every end time invalid.
                switch ( m_frameRateCode )
                {
                    case VideoFrameRate.Rate_23_97:
                        i_max_frame = 24;
                        break;

                    case VideoFrameRate.Rate_24_00:
                        i_max_frame = 24;
                        break;

                    case VideoFrameRate.Rate_25_00:
                        i_max_frame = 25;
                        break;

                    case VideoFrameRate.Rate_29_97:
                        i_max_frame = 30;
                        break;

                    case VideoFrameRate.Rate_30_00:
                        i_max_frame = 30;
                        break;

                    case VideoFrameRate.Rate_50_00:
                        i_max_frame = 50;
                        break;

                    case VideoFrameRate.Rate_59_94:
                        i_max_frame = 60;
                        break;

                    case VideoFrameRate.Rate_60_00:
                        i_max_frame = 60;
                        break;

                    default:
                        i_max_frame = 0;
                        break;
                }

                if ( m_dataEndTime.Frames >= i_max_frame )
                {
                    retecd = true;
                }
            }

            if ( retecd )
            {
                m_dataStartTime.Hours = 0;
                m_dataStartTime.Minutes = 0;
                m_dataStartTime.Seconds = 0;
                m_dataStartTime.Frames = 0;

                m_isStartTimeReseted = true;
            }

            return retecd;
        }

        #endregion
        #region public property
        public Int32 HorizontalSize
        {
            get { return m_horizontalSize; } 
            set { m_horizontalSize = value; }
        }

        public Int32 VerticalSize
        {
            get { return m_verticalSize; }
            set { m_verticalSize = value; }
        }


        public AspectRatio AspectRatioCode
        {
            get { return m_aspectRatioCode; }
            set { m_aspectRatioCode = value; }
        }

        public UInt64 BitRate
        {
            get { return m_bitRate; }
            set { m_bitRate = value; }
        }

        public VideoFrameRate FrameRateCode
        {
            get { return m_frameRateCode; }
            set { m_frameRateCode = value; }
        }

        public bool ClosedCaptionInsertFlag
        {
            get { return m_closedCaptionInsertFlag; }
            set { m_closedCaptionInsertFlag = value; }
        }

        /// <summary>MUIファイル</summary>
        public string MUIFile
        {
            get { return m_MUIFile; }
            set { m_MUIFile = value; }
        }

        /// <summary>ISRC取得</summary>
        public ISRC Isrc
        {
            get { return m_ISRC; }
            set { m_ISRC = value; }
        }

        /// <summary>クローズドキャプション情報</summary>
        public ClosedCaptionInfoStruct ClosedCaptionInfo
        {
            get { return m_ccInfo; }
            set { m_ccInfo = value; }
        }

        /// <summary>ドロップフレームフラグ</summary>
        public bool IsDropFrame 
        {
            // Read by every time-code and PTS conversion in this class.
            get { return m_isDropFrame; }
            set { m_isDropFrame = value; }
        }
        
        /// <summary>ビデオのフレーム数</summary>
        public Int64 NumOfFrames 
        {
            get { return m_numOfFrames; }
            set { m_numOfFrames = value; }
        }

        /// <summary>開始時間</summary>
        public TimeCode DataStartTime 
        {
            get { return m_dataStartTime; }
            set { m_dataStartTime = value; }
        }

        /// <summary>終了時間</summary>
        public TimeCode DataEndTime 
        {
            get { return m_dataEndTime; }
            set { m_dataEndTime = value; }
        }

        /// <summary>フォーマットフラグ</summary>
        public VideoFormatCode VideoFormat 
        {
            get { return m_videoFormatCode; } 
            set { m_videoFormatCode = value; } 
        }

		/// <summary>アップデートアクセス</summary>
		public bool UpdateFlag
		{
			// Starts as true for a new asset.
			get { return m_updateFlag; }
			set { m_updateFlag = value; }
		}
        /// <summary>ビデオの種類</summary>
        public VideoType VideoType 
        {
            get { return m_videoType; }
            set { m_videoType = value; }
        }
        /// <summary>ES ファイルのリストを取得</summary>
        public ArrayList EsFilePathList {
            // The thumbnail methods read the count of this list, so a null assigned here makes
            // them fail or return false.
            get { return m_EsFilePathList; }
            set { m_EsFilePathList = value; }
        }
		/// <summary>複数ESフラグ</summary>
		public bool MultiEsFlag
		{
			get { return m_MultiEsFlag; }
			set { m_MultiEsFlag = value; }
		}

        /// <summary>ビデオの再生時間 </summary>
        public virtual UInt64 Duration
        {
            // Slideshows and virtual assets take their length from the start and end time codes;
            // movies read the stream duration from the MUI reader.
            get
            {
                //タイムベーススライドショーが再生する期間を求める　2005.05.30
                if( this.IsVirtual || this.VideoType == VideoType.VideoType_TimebaseSlideShow ||
					this.VideoType == VideoType.VideoType_BrowsableSlideShow ) {
					UInt64 durationL = this.GetDiffPTSBetweenStartTimeToEndTime();	// ブラウズ
					return durationL;
                }

                // ここからMuiVesInfo
				try {
					// The property getter already opens a reader when m_filePath is set, so this
					// construction only runs when the getter returned null.
					if ( this.m_muiVesInfo == null ) {
						this.m_muiVesInfo = new MUI.MUIVESInfo( this.m_filePath );
					}

					Int64 duration = this.m_muiVesInfo.Duration;
					this.DisposeMuiXuiVesInfo();

					// The reader's duration is handed to ConvertTime as PTS and read back as
					// PTSClock, the same scale used for the slideshow branch.
					ConvertTime time = new ConvertTime( VideoAsset.ConvertToTCFrameMode( this.m_frameRateCode ) );
					time.PTS = (UInt64)duration;
					return time.PTSClock;
				}
				catch {
					return 0;
				}
            }
        }

		/// <summary>
		/// 開始時刻クリアフラグ
		/// </summary>
		public bool IsStartTimeReseted
		{
			// Set by the time-code checks; callers may also clear it.
			get { return m_isStartTimeReseted; }
			set { m_isStartTimeReseted = value; }
		}

		/// <summary>MUI情報ソートクラス</summary>
		public class SortUnit : IComparable {
			/// <summary>
			/// Sort key used by FindPicture's GOP window; unitNo maps the sorted entry back to the
			/// reader's unit.
			/// </summary>
			public UInt64 pts;
			public Int32 unitNo;
			public MUI.MUIFrameType type;

			/// <summary>
			/// Orders by PTS only, so equal PTS values compare as 0; obj must be a SortUnit or the
			/// cast throws InvalidCastException.
			/// </summary>
			public Int32 CompareTo( object obj ) {
				if ( pts < ( (SortUnit)obj ).pts ) {
					return -1;
				}
				if ( pts > ( (SortUnit)obj ).pts ) {
					return 1;
				}
				return 0;
			}
		}
        #endregion
    }
}
