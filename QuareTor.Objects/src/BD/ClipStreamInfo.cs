/*
 * Describes one stream of a clip: its clip stream type, the stream asset behind it and its timing.
 * The asset is cached on first read; while it is missing, each read raises the static
 * StreamAssetRequired event, and the handler supplies the asset through the event argument. Timing
 * is worked out on the first TimeInf read from the asset's own data, by a rule chosen per clip
 * stream type, unless a caller has already supplied it through SetTimeInfo(StreamTimeInf).
 * InitTimeInfo stores the offset values and arms that lazy computation again. An IG stream whose
 * end would not be after its start gets an end of start plus 2.
 */
namespace QuareTor.Objects.BD
{
    using System;
    using QuareTor.Objects.Asset;
    using QuareTor.Common.Error;
    using QuareTor.Library;
    using QuareTor.Common;
    using QuareTor.Common.Interface;

    [Serializable]
    public class ClipStreamInfo : IAssetObject
    {
        /// ***************************************************************************
        #region StreamTimeInformation

        [Serializable]
        public struct StreamTimeInf
        {
            /// <summary>
            /// Filled either by lazy initialization from the asset or by
            /// SetTimeInfo(StreamTimeInf), which copies it as given.
            /// </summary>
            public ulong StartTime;
            public ulong Offset;
            /// <summary>
            /// Zero means not set. Lazy initialization fills it with EndTime minus StartTime only
            /// when it is zero, so a nonzero value set earlier survives that step.
            /// </summary>
            public ulong Duration;
            public ulong OffsetFromVideo;
            /// <summary>
            /// SetTimeInfo(StreamTimeInf) also copies it as given, after which an IG stream gets
            /// the start-plus-2 adjustment.
            /// </summary>
            public ulong EndTime;    // computed in InitStreamTimeInf.
        };

        #endregion StreamTimeInformation


        /// ***************************************************************************
        #region StreamAssetRequired

        public delegate void StreamAssetRequiredEventHandler(object sender, StreamAssetRequiredEventArgs e);
        /// <summary>
        /// Static, so one set of handlers serves every ClipStreamInfo. A handler learns which
        /// instance is asking from e.ClipStreamInfo and supplies the asset by setting
        /// e.StreamAsset.
        /// </summary>
        public static event StreamAssetRequiredEventHandler StreamAssetRequired;

        /// <summary>
        /// StreamAssetRequiredイベントの引数
        /// </summary>
        public class StreamAssetRequiredEventArgs : System.EventArgs
        {
            #region メンバ変数

            /// <summary>自分自身（このオブジェクト）</summary>
            private ClipStreamInfo m_clipStreamInfo;
            /// <summary>アセットデータ</summary>
            private object m_asset;

            #endregion メンバ変数


            #region プロパティ

            /// <summary>自分自身（このオブジェクト）を返す</summary>
            public ClipStreamInfo ClipStreamInfo { get { return this.m_clipStreamInfo; } }
            /// <summary>アセットデータ</summary>
            public object StreamAsset
            {
                get { return this.m_asset; }
                set { this.m_asset = value; }
            }

            #endregion プロパティ


            #region public メソッド

            /// <summary>コンストラクタ</summary>
            /// <param name="clipStreamInfo">自分自身</param>
            public StreamAssetRequiredEventArgs(ClipStreamInfo clipStreamInfo)
            {
                this.m_clipStreamInfo = clipStreamInfo;
                this.m_asset = null;            // アセットはイベント処理
            }

            #endregion public メソッド
        };

        #endregion StreamAssetRequired


        #region メンバ変数

        /// <summary>ストリーム情報ID<summary>
        private long m_ID;
        /// <summary>親オブジェクトデータベース上の固有ID（ストリーム情報を指すオブジェクトのID）</summary>
        private long m_parentObjectID;
        /// <summary>親フォルダデータベース上の固有ID（ストリーム情報を指すオブジェクトのフォルダID）</summary>
        private long m_parentFolderID;
        /// <summary>仮想属性</summary>
        private bool m_isVirtual;
        /// <summary>ストリーム名</summary>
        private string m_name;
        /// <summary>オブジェクトタイプ</summary>
        private ObjectType m_objectType;

        /// <summary>クリップストリームタイプ</summary>
        private ClipStreamType m_clipStreamType;
        /// <summary>対応するストリームアセットデータベース上の固有ID(取得にイベント発生)</summary>
        private long m_streamAssetID;
        /// <summary>対応するストリームアセットのタイプ</summary>
        private ObjectType m_streamObjectType;
        /// <summary>対応するストリームアセット</summary>
        private object m_streamAsset;
        /// <summary>ストリーム時間情報</summary>
        private StreamTimeInf m_streamTimeInf;
        /// <summary>ストリーム時間情報初期化状態：初期化実行で値がセットされる</summary>
        private bool m_streamTimeInfInitialized;

        #endregion メンバ変数

        
        #region プロパティ

        /// <summary>ストリーム情報ID<summary>
        public long ID { get { return 0; } set { } }
        /// <summary>ストリーム名</summary>
        public string Name { get { return null; } }
        /// <summary>オブジェクトタイプ</summary>
        public ObjectType ObjectType { get { return this.m_objectType; } }
        /// <summary>親オブジェクトID</summary>
        public long ParentObjectID
        {
            get { return this.m_parentObjectID; }
            set { this.m_parentObjectID = value; }
        }
        /// <summary>親オブジェクトのフォルダID</summary>
        public long ParentFolderID
        {
            get { return this.m_parentFolderID; }
            set { this.m_parentFolderID = value; }
        }
        /// <summary>仮想属性</summary>
        public bool IsVirtual { get { return this.m_isVirtual; } }

        /// <summary>対応するストリームアセットのID</summary>
        public long StreamAssetID
        {
            // Changing the ID leaves the cached asset in place; ClearStreamAsset is what makes the
            // next StreamAsset read ask the handlers again.
            get { return this.m_streamAssetID; }
            set { this.m_streamAssetID = value; }
        }
        /// <summary>対応するストリームアセットのタイプ</summary>
        public ObjectType StreamObjectType { get { return this.m_streamObjectType; } }
        /// <summary>クリップストリームタイプ</summary>
        public ClipStreamType ClipStreamType { get { return this.m_clipStreamType; } }
        /// <summary>対応するストリームアセットへのアクセス</summary>
        public object StreamAsset 
        { 
            get 
            {
                // While the cache is null, every read raises the event. This repeats until a
                // handler supplies a non-null asset, which is then kept until the setter or
                // ClearStreamAsset replaces it.
                if (this.m_streamAsset == null)
                {
                    StreamAssetRequiredEventArgs e = new StreamAssetRequiredEventArgs(this);
                    OnStreamAssetRequired(e);
                    this.m_streamAsset = e.StreamAsset;
                }
                return this.m_streamAsset;
            }
            set
            {
                // Assigning null has the same effect as ClearStreamAsset: the next read raises the
                // event again.
                this.m_streamAsset = value;
            }
        }
        /// <summary>ストリーム時間情報</summary>
        public StreamTimeInf TimeInf
        { 
            get 
            {
                // The asset is read through StreamAsset, so this read may raise
                // StreamAssetRequired. Once initialized, later reads return the stored values and
                // never consult the asset again.
                if (!m_streamTimeInfInitialized)
                {
                    // 遅延初期化： Init StreamTimeInf 
                    InitStreamTimeInf(this.m_clipStreamType, this.StreamAsset);
                }

                return this.m_streamTimeInf; 
            }
        }

        public CodingType CodingTypeOfStreamAsset
        {
            get
            {
                // Reads through StreamAsset, so it may raise StreamAssetRequired, and it needs the
                // asset to be an AbstractAsset.
                return this.GetCodingTypeOfStreamAsset();
            }
        }

        /// <summary>Holds information to be used by the Simulator</summary>
        private object m_simulatorExtension = null;

        #endregion プロパティ


        #region public メソッド

        /// <summary>コンストラクタ</summary>
        /// <param name="clipStreamType">クリップストリームタイプ</param>
        /// <param name="parentID">親オブジェクトID（このオブジェクトを指すオブジェクトのID）</param>
        /// <param name="streamAssetID">対応するストリームアセットのID</param>
        /// <param name="streamObjectType">対応するストリームアセットのタイプ</param>
        public ClipStreamInfo(ClipStreamType clipStreamType, long parentID, long streamAssetID, ObjectType streamObjectType, object streamAsset)
        {
            // The time information starts all zero and uninitialized, so the first TimeInf read
            // computes it from the asset unless SetTimeInfo(StreamTimeInf) runs first.
            this.m_parentObjectID = parentID;
            this.m_clipStreamType = clipStreamType;
            this.m_streamAssetID = streamAssetID;
            this.m_streamAsset = streamAsset;
            this.m_streamObjectType = streamObjectType;
            this.m_objectType = ObjectType.ClipStreamInfo;
            this.m_ID = 0;
            this.m_name = null;
            this.m_parentFolderID = 0;
            this.m_isVirtual = false;
        }

        /// <summary>タイムインフォメーションのセット</summary>
        /// <param name="timeInf">タイムインフォメーション</param>
        public AuthAppResult SetTimeInfo(StreamTimeInf timeInf)
        {
            // Copies all five fields and marks the information initialized, so a later TimeInf
            // read returns these values instead of recomputing them from the asset.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            this.m_streamTimeInf.StartTime = timeInf.StartTime;
            this.m_streamTimeInf.EndTime = timeInf.EndTime;
            this.m_streamTimeInf.Offset = timeInf.Offset;
            this.m_streamTimeInf.Duration = timeInf.Duration;
            this.m_streamTimeInf.OffsetFromVideo = timeInf.OffsetFromVideo;

            // set flag
            if (!this.m_streamTimeInfInitialized)
            {
                this.m_streamTimeInfInitialized = true;
            }

            // Runs after the copy so the IG rule applies to caller-supplied values as well. For
            // example, StartTime 500 with EndTime 500 becomes EndTime 502.
            TreatTimeInfo();

            return result;
        }

        /// <summary>タイムインフォメーションのセット</summary>
        /// <param name="offset">offset</param>
        /// <param name="duration">duration</param>
        /// <param name="offsetFromVideo">offsetFromVideo</param>
        public AuthAppResult SetTimeInfo(ulong offset, ulong duration, ulong offsetFromVideo)
        {
            // Changes only the three offset fields and leaves the initialized flag as it is. If
            // lazy initialization has not run yet, it later fills StartTime and EndTime and keeps
            // this Duration when it is nonzero.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            this.m_streamTimeInf.Offset = offset;
            this.m_streamTimeInf.Duration = duration;
            this.m_streamTimeInf.OffsetFromVideo = offsetFromVideo;

            return result;
        }


        /// <summary>タイムインフォメーションのオフセットセット</summary>
        /// <param name="offset">offset</param>
        public AuthAppResult SetOffset(ulong offset)
        {
            // Like the three-value overload, this touches neither the initialized flag nor the
            // computed start and end times.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            this.m_streamTimeInf.Offset = offset;

            return result;
        }

        /// <summary>タイムインフォメーションのデュレーションセット</summary>
        /// <param name="duration">duration</param>
        public AuthAppResult SetDuration(ulong duration)
        {
            // A nonzero duration set before the first TimeInf read is kept by lazy initialization;
            // zero lets it be recomputed as EndTime minus StartTime.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            this.m_streamTimeInf.Duration = duration;

            return result;
        }

        /// <summary>タイムインフォメーションのオフセットフロムビデオセット</summary>
        /// <param name="offsetFromVideo">offsetFromVideo</param>
        public AuthAppResult SetOffsetFromVideo(ulong offsetFromVideo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            this.m_streamTimeInf.OffsetFromVideo = offsetFromVideo;

            return result;
        }

        /// <summary>タイムインフォメーションの初期値セット(Simulatorでタイムインフォメーションの変更を行うため)</summary>
        /// <param name="offset">offset</param>
        /// <param name="duration">duration</param>
        /// <param name="offsetFromVideo">offsetFromVideo</param>
        public AuthAppResult InitTimeInfo(ulong offset, ulong duration, ulong offsetFromVideo)
        {
            // Stores the offsets, then clears the initialized flag so the next TimeInf read
            // recomputes StartTime and EndTime from the asset. Example: InitTimeInfo(0, 900000, 0)
            // on an audio stream whose asset has DataStartTime 1000 and duration 5000 gives
            // StartTime 1000 and EndTime 6000, while Duration stays 900000 because it is nonzero.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set time information
            SetTimeInfo(offset, duration, offsetFromVideo);

            // set flag for lazy-initialization
            this.m_streamTimeInfInitialized = false;

            return result;
        }

        #endregion public メソッド


        /// ***************************************************************************
        #region Private method

        /// <summary>ストリームのタイムインフォメーションを求める</summary>
        /// <param name="clipStreamType">クリップストリームのタイプ</param>
        private void InitStreamTimeInf(ClipStreamType clipStreamType, object streamAsset)
        {            
            // The asset is cast to the class that matches the clip stream type, so it must be
            // present and of that class. Any clip stream type not listed leaves StartTime and
            // EndTime as they were.
            switch (clipStreamType)
            {
                case ClipStreamType.Video:
                case ClipStreamType.SecondaryVideo:

                    // The asset's start time code is converted to a PTS value using its frame rate
                    // code, mapped through ObjectCommonLib.ConvFrameRate, and its drop-frame flag.
                    // The asset's Duration is then added to that start as it is.
                    QuareTor.Objects.Asset.VideoFrameRate frameRate = ((QuareTor.Objects.Asset.VideoAsset)streamAsset).FrameRateCode;

                    // take care of the 1080p24/p25/p50/60
                    // convert Tick to STC(PTS clock) Method changed
                    this.m_streamTimeInf.StartTime = this.ConvertTimeCodeToPTSClock(
                        ((VideoAsset)streamAsset).DataStartTime, ObjectCommonLib.ConvFrameRate(frameRate),
                        ((VideoAsset)streamAsset).IsDropFrame);

                    // calc EndTime
                    this.m_streamTimeInf.EndTime = this.m_streamTimeInf.StartTime + ((QuareTor.Objects.Asset.VideoAsset)streamAsset).Duration;
                    break;

                case ClipStreamType.PrimaryAudio:
                case ClipStreamType.SecondaryAudio:

                    // Audio takes its start value directly, with no time code conversion.
                    this.m_streamTimeInf.StartTime = ((QuareTor.Objects.Asset.AudioAsset)streamAsset).DataStartTime;

                    // modify to reflect simulator feature(onvirtual)
                    this.m_streamTimeInf.EndTime =
                        ((QuareTor.Objects.Asset.AudioAsset)streamAsset).DataStartTime + ((AudioAsset)streamAsset).duration;
                    break;

                case ClipStreamType.PG:
                    // PG start and end are copied straight from the asset.
                    m_streamTimeInf.StartTime = ((PGAsset)streamAsset).StartTime;
                    m_streamTimeInf.EndTime = ((PGAsset)streamAsset).EndTime;
                    break;

                case ClipStreamType.IG:
                    // GetIGStartEndTime already applies the start-plus-2 rule, so the check below
                    // repeats it.
                    this.GetIGStartEndTime((IGAsset)streamAsset, ref m_streamTimeInf.StartTime, ref m_streamTimeInf.EndTime);
		            if(m_streamTimeInf.StartTime >= m_streamTimeInf.EndTime)
		            {
			            // set default
			            m_streamTimeInf.EndTime = m_streamTimeInf.StartTime + 2;
		            }
                    break;

                case ClipStreamType.TextST:
                    // TextST has no minimum span, so a TextST stream can end up with equal start
                    // and end.
                    this.GetTextSTStartEndTime((TextSTAsset)streamAsset, ref m_streamTimeInf.StartTime, ref m_streamTimeInf.EndTime);

                    break;
            }

            // modify to reflect simulator feature(onvirtual)
            // init only when the duration is not set(when it's the first case)
            if (this.m_streamTimeInf.Duration == 0)
                this.m_streamTimeInf.Duration = this.m_streamTimeInf.EndTime - this.m_streamTimeInf.StartTime;

            // The flag is set last, after every field is written. If a step above throws, for
            // example on a failed cast, the information stays uninitialized and the next TimeInf
            // read tries again.
            this.m_streamTimeInfInitialized = true;
        }

        /// <summary>TimeCodeをPTSに変換して返す</summary>
        /// <param name="timeCode">CPC上編集点となるTick</param>
        /// <param name="frameMode">FrameModeの種類</param>
        /// <param name="isDropFrame">drop frameか否かを識別</param>
        /// <returns>timeCodeに対応するPTS</returns>
        private ulong ConvertTimeCodeToPTSClock(TimeCode timeCode, TCFrameMode frameMode, bool isDropFrame)
        {
            // Hands the whole conversion to TimeConverter.TimeCodeToPTS.
            ulong pts = TimeConverter.TimeCodeToPTS(timeCode, frameMode, isDropFrame);

            return pts;
        }

        /// <summary>IGストリームの時間情報を計算する</summary>
        /// <param name="igAsset">IGアセットデータ</param>
        /// <returns>IGストリームの再生開始時間(90kHzの倍数)</returns>
        private ulong GetIGStartTime(IGAsset igAsset)
	    {
		    // Starts from the first display set of the first epoch. For a virtual asset it then
		    // scans every display set in every epoch and keeps the smallest PTS. With no epochs,
		    // or an empty first epoch, the result is 0.
		    ulong startTime = 0;

		    if(igAsset.Epochs.Count > 0)
		    {
			    IGEpoch epoch = (IGEpoch)igAsset.Epochs[0];
			    if(epoch.DisplaySets.Count > 0)
			    {
				    IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[0];	    
				    startTime = displaySet.GetPts();
                    if (igAsset.IsVirtual)
                    {
                        for (int index = 0; index < igAsset.Epochs.Count; index++)
                        {
                            epoch = (IGEpoch)igAsset.Epochs[index];
                            for (int count = 0; count < epoch.DisplaySets.Count; count++)
                            {
                                displaySet = (IGDisplaySet)epoch.DisplaySets[count]; 
                                ulong temp = displaySet.GetPts();
                                if (startTime > temp)
                                {
                                    startTime = temp;
                                }
                            }
                        }
                    }
			    }
		    }		    
		    return startTime;
	    }

        /// <summary>IGストリームの時間情報を計算する</summary>
        /// <param name="igAsset">IGアセットデータ</param>
        /// <returns>IGストリームの再生終了時間(90kHzの倍数)</returns>
        private ulong GetIGEndTime(IGAsset igAsset)
	    {
		    // A virtual asset yields the largest end candidate over all display sets; any other
		    // asset uses only the last display set of the last epoch. With no epochs the result is
		    // 0.
		    ulong endTime = 0;
		
		    if(igAsset.Epochs.Count > 0)
		    {

                if (igAsset.IsVirtual)
                {
                    foreach (IGEpoch epoch in igAsset.Epochs)
                    {
                        foreach (IGDisplaySet dSet in epoch.DisplaySets)
                        {
                            ulong temp = 0;
                            // Only Multiplexed display sets have a composition timeout; a
                            // zero timeout falls back to the display set's PTS.
                            if (dSet.StreamModel == StreamModelType.Multiplexed)
                            {
                                temp = dSet.GetCompositionTimeoutPts();
                            }
                            if (temp == 0)
                            {
                                temp = dSet.GetPts();
                            }
                            if (endTime < temp)
                            {
                                endTime = temp;
                            }
                        }
                    }
                }
                else
                {
                    // If the last epoch has no display sets, the result is 0 even when earlier
                    // epochs have some.
                    IGEpoch epoch = (IGEpoch)igAsset.Epochs[igAsset.Epochs.Count - 1];
                    if (epoch.DisplaySets.Count > 0)
                    {
                        IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count - 1];

                        if (displaySet.StreamModel == StreamModelType.Multiplexed)
                        {
                            endTime = displaySet.GetCompositionTimeoutPts();
                        }
                        if (endTime == 0)
                        {
                            endTime = displaySet.GetPts();
                        }
                    }
                }
		    }

		    return endTime;
	    }

	    /// <summary>TextSTストリームの再生開始時間を求める</summary>
        /// <param name="tstAsset">TextSTアセットデータ</param>
        /// <returns>TextSTストリームの再生開始時間(90kHzの倍数)</returns>
	    public ulong GetTextSTStartTime(TextSTAsset tstAsset)
	    {
		    // A non-virtual asset takes the start of the first dialog presentation; a virtual one
		    // also scans the rest for a smaller start. Example: starts of 900, 300 and 600 give
		    // 900 when not virtual and 300 when virtual.
		    ulong startTime = 0;

		    if(tstAsset.DialogPresentations.Count > 0)
		    {
			    TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[0];
			    startTime = dialogPresentation.StartTime;
       
                if (tstAsset.IsVirtual)
                {
                    for (int index = 1; index < tstAsset.DialogPresentations.Count; index++)
                    {
                        dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[index];
                        if (startTime > dialogPresentation.StartTime)
                        {
                            startTime = dialogPresentation.StartTime;
                        }
                    }
                }
            }

		    return startTime;
	    }

        /// <summary>TextSTストリームの再生終了時間を求める</summary>
        /// <param name="tstAsset">TextSTアセットデータ</param>
        /// <returns>TextSTストリームの再生終了時間(90kHzの倍数)</returns>
	    public ulong GetTextSTEndTime(TextSTAsset tstAsset)
	    {
		    // A virtual asset yields the largest EndTime over all presentations; any other asset
		    // yields the last presentation's EndTime. An empty collection gives 0.
		    ulong endTime = 0;

		    if(tstAsset.DialogPresentations.Count > 0)
		    {
                if (tstAsset.IsVirtual)
                { 
                    foreach (TextSTDialogPresentation dialogPresentation in tstAsset.DialogPresentations)
                    {
                        if (endTime < dialogPresentation.EndTime)
                        {
                            endTime = dialogPresentation.EndTime;
                        }
                    }
                }
                else
                {
                     TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[tstAsset.DialogPresentations.Count - 1];
                     endTime = dialogPresentation.EndTime;
                }
		    }
		    return endTime;
	    }

        /// <summary>
        /// Works out both bounds in one pass. A display set's end candidate is its composition
        /// timeout PTS when it is Multiplexed and that value is nonzero, and otherwise its PTS. A
        /// virtual asset takes the smallest PTS and the largest end candidate over all display
        /// sets. Any other asset takes the first display set of the first epoch and the last
        /// display set of the last epoch.
        /// </summary>
        public void GetIGStartEndTime(IGAsset igAsset, ref ulong startTime, ref ulong endTime)
        {
            startTime = 0;
            endTime = 0;
            if (igAsset.IsVirtual)
            {
                for (int index = 0; index < igAsset.Epochs.Count; index++)
                {
                    IGEpoch epoch = (IGEpoch)igAsset.Epochs[index];
                    for (int count = 0; count < epoch.DisplaySets.Count; count++)
                    {
                        IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[count];
                        ulong pts = 0;
                        ulong timeout = 0;

                        pts = displaySet.GetPts();
                        if (displaySet.StreamModel == StreamModelType.Multiplexed)
                        {
                            timeout = displaySet.GetCompositionTimeoutPts();
                        }
                        if (timeout == 0)
                        {
                            timeout = displaySet.GetPts();
                        }

                        // The first display set seeds both bounds, so the minimum does not stay at
                        // the initial 0. Example: a set with PTS 900 and no timeout, followed by a
                        // Multiplexed set with PTS 450 and timeout 2700, gives start 450 and end
                        // 2700.
                        if (index == 0 && count == 0)
                        {
                            startTime = pts;
                            endTime = timeout;
                        }
                        else
                        {
                            startTime = Math.Min(startTime, pts);
                            endTime = Math.Max(endTime, timeout);
                        }
                    }
                }
            }
            else if (igAsset.Epochs.Count > 0)
            {
                // If the first epoch has no display sets, startTime stays 0.
                IGEpoch epoch = (IGEpoch)igAsset.Epochs[0];
                if (epoch.DisplaySets.Count > 0)
                {
                    IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[0];

                    startTime = displaySet.GetPts();
                }
                epoch = (IGEpoch)igAsset.Epochs[igAsset.Epochs.Count - 1];
                if (epoch.DisplaySets.Count > 0)
                {
                    IGDisplaySet displaySet = (IGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count - 1];
                    if (displaySet.StreamModel == StreamModelType.Multiplexed)
                    {
                        endTime = displaySet.GetCompositionTimeoutPts();
                    }
                    if (endTime == 0)
                    {
                        endTime = displaySet.GetPts();
                    }
                }
            }
            // Makes EndTime greater than StartTime. A single display set with PTS 1000 and no
            // timeout yields start 1000 and end 1002; an asset with no epochs yields 0 and 2.
            if (startTime >= endTime)
            {
                endTime = startTime + 2;
            }
        }

        /// <summary>
        /// A virtual asset takes the smallest start and the largest end over all presentations,
        /// seeded from the first one. Any other asset takes the first presentation's start and the
        /// last one's end. Empty collections return 0 for both, and no minimum span is applied.
        /// </summary>
        public void GetTextSTStartEndTime(TextSTAsset tstAsset, ref ulong startTime, ref ulong endTime)
        {
            startTime = 0;
            endTime = 0;
            if (tstAsset.IsVirtual)
            {
                for (int index = 0; index < tstAsset.DialogPresentations.Count; index++)
                {
                    TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[index];
                    if (index == 0)
                    {
                        startTime = dialogPresentation.StartTime;
                        endTime = dialogPresentation.EndTime;
                    }
                    else
                    {
                        startTime = Math.Min(startTime, dialogPresentation.StartTime);
                        endTime = Math.Max(endTime, dialogPresentation.EndTime);
                    }
                }
                return;
            }

            if (tstAsset.DialogPresentations.Count > 0)
            {
                TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[0];
                TextSTDialogPresentation dialogPresentation1 = (TextSTDialogPresentation)tstAsset.DialogPresentations[tstAsset.DialogPresentations.Count - 1];

                startTime = dialogPresentation.StartTime;
                endTime = dialogPresentation1.EndTime;
            }
        }

        private CodingType GetCodingTypeOfStreamAsset()
        {
            // Reads through StreamAsset, which may raise StreamAssetRequired. A non-null asset
            // derived from AbstractAsset is needed to reach CodingType.
            AbstractAsset streamAsset = (AbstractAsset)StreamAsset;
            return streamAsset.CodingType;
        }

        #endregion Private method


        /// ***************************************************************************
        #region Event handling method

        private static void OnStreamAssetRequired(StreamAssetRequiredEventArgs e)
        {
            // With no subscribers nothing happens, e.StreamAsset stays null, and the caller caches
            // nothing. The sender is always null.
            if (null != ClipStreamInfo.StreamAssetRequired)
            {
                ClipStreamInfo.StreamAssetRequired(null, e);
            }
        }

        #endregion Event handling method

        /// <summary>
        /// Applies per-type fixes to caller-supplied time information. Only IG has one: the same
        /// start-plus-2 rule that GetIGStartEndTime applies.
        /// </summary>
        private void TreatTimeInfo()
        {
            switch (m_clipStreamType)
            {
                case ClipStreamType.IG:
                    {
                        if (m_streamTimeInf.StartTime >= m_streamTimeInf.EndTime)
                        {
                            // set default
                            m_streamTimeInf.EndTime = m_streamTimeInf.StartTime + 2;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>Holds information to be used by the Simulator</summary>
        public object SimulatorExtension { get { return this.m_simulatorExtension; } set { this.m_simulatorExtension = value; } }

        /// <summary>Clears the StreamAsset for a call to StreamAssetRequired event.</summary>
        public void ClearStreamAsset()
        {
            // The next StreamAsset read raises StreamAssetRequired again. Time information that is
            // already initialized is not recomputed by this.
            this.m_streamAsset = null;
        }
    }
}
