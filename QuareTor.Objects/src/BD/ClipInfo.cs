/*
 * Holds one clip's data: its asset ID, BDID, name, parent IDs, application type, TS recording
 * rate, the play items and sub play items that use it, and its streams grouped by ClipStreamType.
 * Streams are kept in m_streamArray, with one ArrayList per stream type. A stream's position in
 * its list also serves as its stream PID: GetStreamPID and GetStreamIdx convert between the two
 * using a fixed base value per type, so inserting or removing a stream renumbers the later streams
 * of that type. Reference lists are filled either by AddPlayItemRef/AddSubPlayItemRef, which skip
 * duplicates by full field equality, or by the ForDB variants, which skip duplicates through side
 * hashtables that ClearAddRefInfo resets. All three constructors call InitClipInfo, which creates
 * every list that the stream and reference methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Resource;

namespace QuareTor.Objects.BD
{
#pragma warning disable 1591
    //---------------------------------------
    [Serializable]
    public class ClipInfo : AssetObject, QuareTor.Common.Interface.IAssetObject
    {
        #region "定数(csファイル用定数含む)"

        /// <summary>
        /// Upper bound for TSRecordingRate, the largest unsigned 32-bit value. The setter stores -1
        /// for anything above this or below zero.
        /// </summary>
        const long MAX_TS_RECORDING_RATE = 0xFFFFFFFFL;

        /// <summary>
        /// Value that InitClipInfo assigns to m_clipStreamType. The field initializer uses it too.
        /// </summary>
        const byte CLIP_AV_STREAM_OF_BD_AUDIO_MPEG_2_TS = 0x01;

        /// <summary>
        /// Application type that the constructors without an appType argument pass to InitClipInfo.
        /// </summary>
        const ApplicationTypes DEFAULT_APPLICATION_TYPE = ApplicationTypes.Unknown;

        #endregion

        #region "列挙定義"

        /// <summary>
        /// Numeric values stored in m_applicationType. The class only stores and returns them and
        /// does not branch on any of them.
        /// </summary>
        public enum ApplicationTypes
        {
            Unknown = 0,
            MovieApplication = 0x01,
            TimebaseSlideshow = 0x02,
            BrowsableSlideshow = 0x03,
            MusicForBrowsableSlideShow = 0x04,
            PopupMenu = 0x05,
            TextSubtitle = 0x06,
            OneOrMoreElementaryStreamsPath = 0x07,
            /// <summary>BonusView clips the simulator counts as main path clips (ESGroupInfo.IsMainPathClip).</summary>
            BonusView_2D = 0x08,
            BonusView_3D_LeftViewOnly = 0x09,
            OneSubpath = 0x0A,
            ChapterMovie = 0x0B,
            Karaoke = 0x0C,
            /// <summary>Seamless-angle and variable-speed clips StreamEditorEngine (033) tests for.</summary>
            SeamlessAngle = 0x0D,
            VAR_SPEED = 0x0E,
        }

        /// <summary>
        /// Base stream PID for each stream type. GetStreamPID adds a stream's list index to this
        /// base, and GetStreamIdx subtracts it. Unknown is 0, and callers treat 0 as "no mapping".
        /// </summary>
        private enum PID_Offset : ushort
        {
            Unknown = 0,
            PriVideo = 0x1011,
            PriAudio = 0x1100,
            PG = 0x1200,
            IG = 0x1400,
            TextST = 0x1800,
            SecAudio = 0x1A00,
            SecVideo = 0x1B00
        }

        /// <summary>
        /// Inclusive upper PID of each type's range, paired with PID_Offset in GetClipStreamType.
        /// PriVideo and TextST have equal first and last values, so only index 0 of those types can
        /// be resolved from a PID. The other ranges span 32 PIDs, for example 0x1100 to 0x111F for
        /// primary audio.
        /// </summary>
        private enum PID_Last : ushort
        {
            Unknown = 0,
            PriVideo = 0x1011,
            PriAudio = 0x111F,
            PG = 0x121F,
            IG = 0x141F,
            TextST = 0x1800,
            SecAudio = 0x1A1F,
            SecVideo = 0x1B1F
        };

        public enum PID_Value
        {
            Unknown = 0,
        }

        #endregion

        #region "メンバ変数"

        //AssetID
        private long m_ID; //AssetID

        //BDID
        private int m_BDID;//<BDID> : 該当Codingの、BD検査、BDCMP用ID

        //BD名
        private string m_name;

        //内容
        private long m_parentFolderID = -1; //親FolderのAssetID(ルートAssetはFolderがないので-1を設定)

        //親AssetID
        private long m_parentObjectID = -1; // parent_object_id

        //更新フラグ
        private bool m_updateFlag = true;
        /// <summary>
        /// Second update flag, kept separately from m_updateFlag. Both start true, and this class
        /// only exposes them through properties.
        /// </summary>
        private bool m_tsUpdateFlag = true;

        // 仮想ストリームフラグ
        private bool m_isVirtual = false;

        //アプリケーション分類
        private ApplicationTypes m_applicationType
        	= ApplicationTypes.Unknown;

        // TS Recording Rate
        private long m_TSRecordingRate = -1;

        /// <summary>
        /// Clip stream type byte. InitClipInfo resets it to the same constant.
        /// </summary>
        private byte m_clipStreamType = CLIP_AV_STREAM_OF_BD_AUDIO_MPEG_2_TS;

        // 親PlaylistのAssetID、再生位置情報
        private ArrayList m_refPlayItemInfo = null;

        // 親PlaylistのAssetID、再生位置情報
        private ArrayList m_refSubPlayItemInfo = null;

        //ストリームArray
        private ArrayList[] m_streamArray;

        /// <summary>
        /// Start and end times are not read or written by any method shown here.
        /// </summary>
        private ulong m_Start_time = 0;
        private ulong m_End_time = 0;

        private uint m_presentation_start_time = 0;
        private uint m_presentation_end_time = 0;

        /// <summary>
        /// Extension data object, exposed unchanged through the ExtensionData property. It stays
        /// null until a caller sets it.
        /// </summary>
        private ExtensionData m_extensionData = null;

        /// <summary>
        /// Raw byte buffer, exposed through BDSystemUseDescriptor without copying or validation.
        /// </summary>
        private byte[] m_bdSystemUseDescriptor = null;

        //シミュレーターが使用するアプリケーション固有のデータ
        private object m_simulatorExtension = null;

        // 通常使う用
        private bool m_isUsedContent = true;

        // Addで使う用
        private Hashtable m_playItemRefTable = new Hashtable();
        /// <summary>
        /// The ForDB add methods use these two tables as duplicate filters. m_playItemRefTable maps
        /// a PlayItemID to an ArrayList of the angle IDs already added, and m_subPlayItemRefTable
        /// maps a SubPathID to an ArrayList of the SubPlayItemIDs already added. ClearAddRefInfo
        /// empties both.
        /// </summary>
        private Hashtable m_subPlayItemRefTable = new Hashtable();

        //---以上Clip情報---

        #endregion

        #region "プロパティ定義"

        public long ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public int BDID
        {
            get { return m_BDID; }
            set { m_BDID = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public long ParentObjectID
        {
            get { return m_parentObjectID; }
            set { m_parentObjectID = value; }
        }

        public long ParentFolderID
        {
            get { return m_parentFolderID; }
            set { m_parentFolderID = value; }
        }

        public bool IsVirtual
        {
            get { return m_isVirtual; }
        }

        public ApplicationTypes ApplicationType
        {
            get { return m_applicationType; }
            set { m_applicationType = value; }
        }

        public long TSRecordingRate
        {
            get { return m_TSRecordingRate; }
            set
            {
                // Out-of-range input is not rejected. It is stored as -1, the same value
                // InitClipInfo uses for "not set". Example: 0x100000000 exceeds 0xFFFFFFFF, so the
                // rate becomes -1, while 48000000 is stored as given.
                if ( value < 0
                 || MAX_TS_RECORDING_RATE < value ) {
                    m_TSRecordingRate = -1;
                } else {
                    m_TSRecordingRate = value;
                }
            }
        }

        public bool UpdateFlag
        {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        public bool TSUpdateFlag
        {
            get { return m_tsUpdateFlag; }
            set { m_tsUpdateFlag = value; }
        }

        public ArrayList AllPlayItemRefs
        {
            // Returns the live list that AddPlayItemRef, RemovePlayItemRef and IsUsed work on. A
            // list assigned through the setter replaces the one that InitClipInfo created.
            get { return m_refPlayItemInfo; }
            set { m_refPlayItemInfo = value; }
        }

        public ArrayList AllSubPlayItemRefs
        {
            get { return m_refSubPlayItemInfo; }
            set { m_refSubPlayItemInfo = value; }
        }

        public bool IsUsed
        {
            get
            {
                // True when the clip is referenced by at least one play item or one sub play item.
                // It depends only on the two reference lists, not on the streams.
                return IsExistPlayItemAndSubPlayItemRefInf();
            }
        }

        //どちらかのPlayItem、SubPlayItem他で使用されている
        public bool IsUsedByPlayItem
        {
            get
            {
                return IsExistPlayItemRefInf();
            }
        }

        public bool IsUsedBySubPlayItem
        {
            get
            {
                return IsExistSubPlayItemRefInf();
            }
        }

        //ストリームがあるか 1つでもあるか
        public bool HasAnyStream
        {
            get
            {
                // Scans every stream type list and stops at the first non-empty one.
                return IsExistAnyStream();
            }
        }

        //下記は確認用　必須じゃない

        //ビデオストリームの数
        public int VideoStreamNum
        {
            get
            {
                // Each of these count properties returns the length of one list in m_streamArray.
                return GetStreamNum(ClipStreamType.Video);
            }

        }

        //プライマリオーディオストリームの数
        public int PrimaryAudioStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.PrimaryAudio);
            }

        }

        //PGストリームの数
        public int PGStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.PG);
            }

        }
        //IGストリームの数
        public int IGStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.IG);
            }

        }
        //TextSTストリームの数
        public int TextSTStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.TextST);
            }

        }
        //セカンダリオーディオストリームの数
        public int SecondaryAudioStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.SecondaryAudio);
            }

        }
        //セカンダリビデオストリームの数
        public int SecondaryVideoStreamNum
        {
            get
            {
                return GetStreamNum(ClipStreamType.SecondaryVideo);
            }

        }


        //クリップにビデオストリームが存在するかどうか
        public bool HasVideoStream
        {
            get
            {
                return IsExistAnyStream(ClipStreamType.Video);
            }
        }

        public ClipStreamInfo VideoStream
        {
            get
            {
                // Returns the first primary video stream, or null when the clip has none. The int
                // literal 0 selects the index overload of GetClipStreamInfo, not the asset-ID
                // overload.
                return GetClipStreamInfo(ClipStreamType.Video, 0);
            }
        }

        //クリップファイル名(BDID に5桁のゼロ詰めを当てる)
        public string ClipFileName
        {
            get
            {
                // Built from BDID, not from Name. For example, BDID 12 gives "00012.clpi".
                return GetClipFileName();
            }
        }

        //m2tsファイル名

        public string M2TSFileName
        {
            get
            {
                return GetM2TSFileFileName();
            }
        }

        //拡張データ
        public ExtensionData ExtensionData
        {
            get { return m_extensionData; }
            set { m_extensionData = value; }
        }

        //クリップシステムバッファ
        public byte[] BDSystemUseDescriptor
        {
            get { return m_bdSystemUseDescriptor; }
            set { m_bdSystemUseDescriptor = value; }
        }

        public uint PresentationStartTime
        {
            get { return m_presentation_start_time; }
            set { m_presentation_start_time = value; }
        }

        public uint PresentationEndTime
        {
            get { return m_presentation_end_time; }
            set { m_presentation_end_time = value; }
        }

        //シミュレーター独自情報
        public object SimulatorExtension
        {
            get { return m_simulatorExtension; }
            set { m_simulatorExtension = value; }
        }

        public bool IsUsedContent
        {
            // Plain flag that InitClipInfo resets to true. This class does not read it anywhere
            // else.
            get { return m_isUsedContent; }
            set { m_isUsedContent = value; }
        }

        #endregion

        //コンストラクタ
        public ClipInfo(long id, int bdid)
        {
            // The name is null here, so InitClipInfo falls back to the zero-padded BDID as the
            // name.
            InitClipInfo(id, bdid, null, DEFAULT_APPLICATION_TYPE);
        }

        public ClipInfo(long id, int bdid, string name)
        {
            InitClipInfo(id, bdid, name, DEFAULT_APPLICATION_TYPE);
        }
        /// <summary>
        /// Only this constructor sets an application type other than DEFAULT_APPLICATION_TYPE.
        /// </summary>
        public ClipInfo(long id, int bdid, string name, ApplicationTypes appType)
        {
            InitClipInfo(id, bdid, name, appType);
        }

        //MethodID:CC_P_020
        // operator
        // プレイリスト情報と再生位置情報（PID、PlayItemの場合はStreamIdx）を追加する
        // 第1引数 親プレイリストのAssetID
        // 第2引数 PlayItemのAssetID
        // 第3引数 PlayItemの再生位置情報
        // 戻り値:ステータス(正常はAuthAPPResultCode.UnknownErrHasOccurred以上) 
        public AuthAppResult AddPlayItemRef(long playListID, long playItemID, int angleID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            RefPlayItemInfo refInf = new RefPlayItemInfo();
            refInf.PlayListID = playListID;
            refInf.PlayItemID = playItemID;
            refInf.AngleID = angleID;

            // ArrayList.Contains compares entries through RefPlayItemInfo.Equals, so a reference
            // is a duplicate only when the playlist, play item and angle all match. The check is a
            // linear scan of the list.
            if (!m_refPlayItemInfo.Contains(refInf))
            {
                m_refPlayItemInfo.Add(refInf);
            }
            // The result is always Success, whether the entry was added or was already present.
            return result;
        }

        // operator
        // プレイリスト情報と再生位置情報（PID、PlayItemの場合はStreamIdx）を追加する
        // 第1引数 親プレイリストのAssetID
        // 第2引数 SubPathのAssetID
        // 第3引数 SubPlayItemのAssetID
        // 戻り値:ステータス(正常はAuthAPPResultCode.UnknownErrHasOccurred以上) 
        public AuthAppResult AddSubPlayItemRef(long playListID, long subPathID, long subPlayItemID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            RefSubPlayItemInfo refInf = new RefSubPlayItemInfo();
            refInf.PlayListID = playListID;
            refInf.SubPathID = subPathID;
            refInf.SubPlayItemID = subPlayItemID;

            // Same duplicate rule as AddPlayItemRef: the playlist, sub path and sub play item must
            // all match.
            if (!m_refSubPlayItemInfo.Contains(refInf))
            {
                m_refSubPlayItemInfo.Add(refInf);
            }
            return result;
        }

        /// <summary>
        /// Only resets the ForDB duplicate tables. The reference lists themselves keep their
        /// entries, so a later ForDB call can append a reference that is already in
        /// m_refPlayItemInfo or m_refSubPlayItemInfo.
        /// </summary>
        public void ClearAddRefInfo()
        {
            // Each inner angle or sub play item list is cleared before the table is cleared. Any
            // list obtained earlier from the table is therefore emptied as well.
            foreach (ArrayList al in m_playItemRefTable.Values)
            {
                al.Clear();
            }
            m_playItemRefTable.Clear();

            foreach (ArrayList al in m_subPlayItemRefTable.Values)
            {
                al.Clear();
            }
            m_subPlayItemRefTable.Clear();
        }

        /// <summary>
        /// Faster alternative to AddPlayItemRef for bulk loading. Instead of scanning
        /// m_refPlayItemInfo, it keeps one angle list per PlayItemID in m_playItemRefTable. The
        /// playlist ID is not part of that key. Example: adding (playlist 1, item 7, angle 0) and
        /// then (playlist 2, item 7, angle 0) stores only the first reference.
        /// </summary>
        public AuthAppResult AddPlayItemRefForDB(long playListID, long playItemID, int angleID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Hashtable lookup on the boxed long key. A missing key yields null, and a new list is
            // then created.
            ArrayList angleList = (ArrayList)m_playItemRefTable[playItemID];
            if (angleList == null)
            {
                angleList = new ArrayList();
            }

            // The boxed int angle ID is compared by value, so repeated angles for the same play
            // item are skipped.
            if (!angleList.Contains(angleID))
            {
                RefPlayItemInfo refInf = new RefPlayItemInfo();
                refInf.PlayListID = playListID;
                refInf.PlayItemID = playItemID;
                refInf.AngleID = angleID;

                m_refPlayItemInfo.Add(refInf);
                angleList.Add(angleID);
                // The table entry is written only when something was added. A freshly created list
                // for a duplicate-free miss is therefore always stored here.
                m_playItemRefTable[playItemID] = angleList;
            }
            return result;
        }

        public AuthAppResult AddSubPlayItemRefForDB(long playListID, long subPathID, long subPlayItemID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // The key is the SubPathID, and the value lists the SubPlayItemIDs already added for
            // it. The playlist ID does not take part in the duplicate check.
            ArrayList subPlayItemIDList = (ArrayList)m_subPlayItemRefTable[subPathID];
            if (subPlayItemIDList == null)
            {
                subPlayItemIDList = new ArrayList();
            }

            if (!subPlayItemIDList.Contains(subPlayItemID))
            {
                RefSubPlayItemInfo refInf = new RefSubPlayItemInfo();
                refInf.PlayListID = playListID;
                refInf.SubPathID = subPathID;
                refInf.SubPlayItemID = subPlayItemID;

                m_refSubPlayItemInfo.Add(refInf);
                subPlayItemIDList.Add(subPlayItemID);
                m_subPlayItemRefTable[subPathID] = subPlayItemIDList;
            }
            return result;
        }

        // operator
        // プレイリスト情報と再生位置情報（PID、PlayItemの場合はStreamIdx）を削除する
        // 第1引数 親プレイリストのAssetID
        // 第2引数 PlayItemのAssetID
        // 第3引数 PlayItemの再生位置情報
        // 戻り値:ステータス(正常はAuthAPPResultCode.UnknownErrHasOccurred以上) 
        public AuthAppResult RemovePlayItemRef(long playListID, long playItemID, int angleID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            RefPlayItemInfo refInf = new RefPlayItemInfo();
            refInf.PlayListID = playListID;
            refInf.PlayItemID = playItemID;
            refInf.AngleID = angleID;

            // ArrayList.Remove removes only the first entry equal by all three fields. A missing
            // entry is ignored, and the result is still Success.
            m_refPlayItemInfo.Remove(refInf);
            return result;
        }

        // operator
        // プレイリスト情報と再生位置情報（PID、PlayItemの場合はStreamIdx）を削除する
        // 第1引数 親プレイリストのAssetID
        // 第2引数 SubPathのID
        // 第3引数 SubPlayItemのID
        // 戻り値:ステータス(正常はAuthAPPResultCode.UnknownErrHasOccurred以上) 
        public AuthAppResult RemoveSubPlayItemRef(long playListID, long subPathID, long subPlayItemID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            RefSubPlayItemInfo refInf = new RefSubPlayItemInfo();
            refInf.PlayListID = playListID;
            refInf.SubPathID = subPathID;
            refInf.SubPlayItemID = subPlayItemID;

            // Same as RemovePlayItemRef: it removes the first equal entry, and the result is
            // Success even when nothing matched.
            m_refSubPlayItemInfo.Remove(refInf);
            return result;
        }

        //ストリームを追加するとき、ゼロから情報を入れるとき
        public AuthAppResult AddStream(long assetID, object streamAsset, bool isSecVideo)
        {
            // The result starts as Error and is switched to Success only after the stream has been
            // appended.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // The `is` test is also false for null. The separate null check therefore only makes
            // that case explicit.
            if ((streamAsset == null) || !(streamAsset is AbstractAsset))
            {
                return result;
            }

            // The stream type comes from the asset's coding type. isSecVideo only matters for
            // video codings, where it picks SecondaryVideo over Video.
            ClipStreamType streamType = GetStreamType((CodingType)((AbstractAsset)streamAsset).CodingType, isSecVideo);

            // GetStreamType returns Num for coding types that match no category. Num is not a
            // valid index into m_streamArray, so the method stops here.
            if (streamType == ClipStreamType.Num)
            {
                return result;
            }

            try
            {
                ClipStreamInfo csi = new ClipStreamInfo(streamType, this.m_ID, assetID, GetObjectType(streamType), streamAsset);
                // Appending gives the new stream the next PID of its type. Example: with two
                // primary audio streams already present, this one gets index 2 and PID 0x1102.
                m_streamArray[(int)streamType].Add(csi);
                result.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
                return result;
            }

            return result;

        }

        // ストリームユーティリティ

        //クリップストリームを追加する
        public AuthAppResult AddStream(ClipStreamInfo clipStreamInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Only Unknown is rejected explicitly. A type of Num or above would index past
            // m_streamArray and is turned into the Error result by the catch below.
            if ((clipStreamInfo == null) || (clipStreamInfo.ClipStreamType == ClipStreamType.Unknown))
            {
                return result;
            }

            try
            {
                // The ClipStreamInfo object is added as given. This clip's ID is not applied to it
                // here, unlike in the other AddStream overloads.
                m_streamArray[(int)clipStreamInfo.ClipStreamType].Add(clipStreamInfo);
                result.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }

        //クリップストリームを特定の位置に追加する
        // ClipInfo内の有効なフィールドを使用してストリームを追加する
        public AuthAppResult AddStream(ClipStreamType clipStreamType, int clipStreamIdx, long streamID, object streamAsset)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Range check on the numeric type value, so that m_streamArray cannot be indexed out
            // of range.
            if ((int)clipStreamType < 0 || (int)clipStreamType > ((int)ClipStreamType.Num - 1))
            {
                return result;
            }

            ArrayList clipStreamList = m_streamArray[(int)clipStreamType];

            try
            {
                ClipStreamInfo csi = new ClipStreamInfo(clipStreamType, ID, streamID, GetObjectType(clipStreamType), streamAsset);
                // ArrayList.Insert accepts 0 through Count. Any other index throws and ends in the
                // Error result. Inserting shifts the later streams of the same type up by one
                // index, and therefore up by one PID.
                clipStreamList.Insert(clipStreamIdx, csi);
            }
            catch (Exception)
            {
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        //外部から実行可
        //ストリームを削除
        //内部ストリームを削除（クリップ単位のストリープにのみ影響）
        public AuthAppResult RemoveStream(long assetID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Types are searched in enum order, and only the first stream whose asset ID matches
            // is removed. Streams of the same asset in other type lists stay in place.
            for (int i = 0; i <= (int)ClipStreamType.Num - 1; i++)
            {
                ArrayList clipStreamList = m_streamArray[i];

                for (int j = 0; j < clipStreamList.Count; j++)
                {
                    ClipStreamInfo csi = (ClipStreamInfo)clipStreamList[j];

                    if (csi.StreamAssetID == assetID)
                    {
                        // Removing shifts the following streams down one index, so their PIDs drop
                        // by one.
                        clipStreamList.RemoveAt(j);
                        result.Code = AuthAppResultCode.Success;
                        return result;
                    }
                }
            }
            return result;
        }

        //ストリームタイプでストリーム削除を行う
        public AuthAppResult RemoveStream(ClipStreamType streamType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Enum comparison on the underlying integer values, with the same valid range as the
            // other stream methods: 0 to Num - 1.
            if (streamType < 0 || streamType > (ClipStreamType.Num - 1))
            {
                return result;
            }

            if (m_streamArray == null || m_streamArray[(int)streamType] == null)
            {
                return result;
            }

            ArrayList clipStreamList = m_streamArray[(int)streamType];

            // Removes the last stream of the type. On an empty list the index is -1;
            // IsExistStreamInClip rejects -1, so the error result is returned.
            int clipStreamIdx = clipStreamList.Count - 1;
            result = RemoveStream(streamType, clipStreamIdx);

            return result;
        }



        //指定したクリップストリームを持っているかを調べる
        public bool HasStream(ClipStreamType streamType, int streamIdx)
        {

            // Equivalent to returning IsExistStreamInClip directly. It is true only when the type
            // list exists and the index lies within it.
            if (IsExistStreamInClip(streamType, streamIdx))
            {
                return true;
            }

            return false;
        }

        //クリップストリームの配列をクリップストリームの種類指定で取得する
        public ArrayList GetClipStreamInfoArrayByStreamType(ClipStreamType streamType)
        {
            // For an out-of-range type, the caller gets a new empty list rather than null.
            ArrayList result = new ArrayList();

            if (streamType < 0 || streamType > (ClipStreamType.Num - 1))
            {
                return result;
            }

            try
            {
                // Returns the internal list itself, not a copy. Adding to or removing from it
                // changes this clip's streams and their PIDs.
                result = m_streamArray[(int)streamType];
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }

        //指定したクリップストリームを取得する
        public ClipStreamInfo GetClipStreamInfo(ClipStreamType streamType, int streamIdx)
        {
            if (streamType < 0 || streamType > (ClipStreamType.Num - 1))
            {
                return null;
            }

            // The bounds check up front means the cast and indexer below only fail if an element
            // is not a ClipStreamInfo.
            if (!IsExistStreamInClip(streamType, streamIdx))
            {
                return null;
            }

            ClipStreamInfo result = null;

            try
            {
                ArrayList list = m_streamArray[(int)streamType];
                result = (ClipStreamInfo)list[streamIdx];
            }
            catch (Exception)
            {
                return null;
            }


            return result;
        }

        //AssetIDを指定して、クリップストリームを取得する
        public ClipStreamInfo GetClipStreamInfo(ClipStreamType streamType, long clipStreamID)
        {
            // Looks up by stream asset ID rather than by position. Overload resolution picks this
            // version only when the second argument is a long; an int argument selects the index
            // overload above.
            if (streamType < 0 || streamType > (ClipStreamType.Num - 1))
            {
                return null;
            }

            ArrayList list = m_streamArray[(int)streamType];

            for (int i = 0; i < list.Count; i++)
            {
                ClipStreamInfo csi = (ClipStreamInfo)list[i];
                if (clipStreamID == csi.StreamAssetID)
                {
                    return csi;
                }
            }

            return null;
        }

        //指定したクリップストリームをStreamPIDで取得する
        public ClipStreamInfo GetClipStreamInfo(ushort StreamPID)
        {
            // Resolves a PID to its stream. Example: PID 0x1203 falls in the PG range, the index
            // becomes 0x1203 - 0x1200 = 3, and the fourth PG stream is returned, or null if fewer
            // exist.
            ClipStreamType clipStreamType = GetClipStreamType(StreamPID);

            if (clipStreamType == ClipStreamType.Num)
            {
                return null;
            }

            PID_Offset offset = GetPID_Offset(clipStreamType);

            if ((ushort)offset == (ushort)0)
            {
                return null;
            }

            // The index is never negative here, because GetClipStreamType only returns a type
            // whose range starts at that type's offset.
            int clipStreamIdx = (StreamPID - (ushort)offset);

            return GetClipStreamInfo(clipStreamType, clipStreamIdx);
        }

        //指定したストリームの数を取得する
        public int GetStreamNum(ClipStreamType streamType)
        {
            // The null checks run before the range check. Both paths return 0.
            if (m_streamArray == null || m_streamArray[(int)streamType] == null)
            {
                return 0;
            }

            if (streamType < 0 || streamType > (ClipStreamType.Num - 1))
            {
                return 0;
            }

            return m_streamArray[(int)streamType].Count;
        }

        //ストリームアセットに対しての、StreamPIDを取得する
        public ushort GetStreamPID(ClipStreamInfo streamInfo)
        {
            if (streamInfo.ClipStreamType < 0 ||
                streamInfo.ClipStreamType > (ClipStreamType.Num - 1))
            {
                return 0;
            }

            PID_Offset offset = GetPID_Offset(streamInfo.ClipStreamType);

            if ((ushort)offset == 0)
            {
                return 0;
            }

            ArrayList clipStreamList = this.m_streamArray[(int)streamInfo.ClipStreamType];

            if (clipStreamList == null || clipStreamList.Count < 0)
            {
                return 0;
            }

            int idx = 0;
            // The PID is computed from the list position of the stream whose asset ID matches, not
            // from the object passed in. A stream that is not in this clip yields 0.
            foreach (ClipStreamInfo csi in clipStreamList)
            {
                if (csi.StreamAssetID == streamInfo.StreamAssetID)
                {
                    // Example: a matching IG stream at position 1 gives 0x1400 + 1 = 0x1401.
                    return (ushort)((ushort)offset + (ushort)idx);
                }
                idx++;
            }

            return 0;
        }

        //StreamPIDを返す、失敗の場合は0を返す
        public ushort GetStreamPID(ClipStreamType streamType, int streamIdx)
        {
            // The result object is created but not used. The method reports failure only by
            // returning 0.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if ((streamType < 0) || (streamType > (ClipStreamType.Num - 1)))
            {
                return 0;
            }

            PID_Offset offset = GetPID_Offset(streamType);
            if ((ushort)offset == 0)
            {
                return 0;
            }

            // Pure arithmetic: the stream list is not consulted. Type IG with index 4 gives 0x1404
            // whether or not that stream exists.
            return (ushort)((ushort)offset + streamIdx);
        }

        //引数で指定したストリームpid配下のストリームインデックスを返します
        public int GetStreamIdx(ushort streamPID)
        {
            // The inverse of GetStreamPID(type, index). Any PID outside every defined range
            // returns -1.
            ClipStreamType type
                = GetClipStreamType(streamPID);

            if (ClipStreamType.Num == type)
            {
                return -1;
            }

            //引数で指定したストリームにあるオフセットを返却する
            PID_Offset offset = GetPID_Offset(type);
            if ((ushort)offset == 0)
            {
                return -1;
            }

            // Example: PID 0x1A05 is secondary audio, so the index is 0x1A05 - 0x1A00 = 5. The
            // index is not checked against the number of streams actually present.
            int streamIdx = streamPID - (ushort)offset;

            if (0 > streamIdx)
            {
                return -1;
            }

            return streamIdx;
        }

        public int GetStreamIdx(ClipStreamType clipStreamType, long streamID)
        {
            // An out-of-range type gives an empty list here, so the method returns -1 in that case
            // as well.
            ArrayList clipStreamList
                = GetClipStreamInfoArrayByStreamType(clipStreamType);

            if (clipStreamList.Count == 0)
            {
                return -1;
            }

            int index = -1;

            for (int i = 0; i < clipStreamList.Count; i++)
            {
                ClipStreamInfo csi = (ClipStreamInfo)clipStreamList[i];
                if (csi.StreamAssetID == streamID)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// クリップストリームタイプからローカルで使用しているAssetOffsetタイプに変換する処理
        /// </summary>
        private PID_Offset GetPID_Offset(ClipStreamType streamType)
        {
            // Only the seven stream types with a PID range map to a nonzero offset. Every other
            // value returns Unknown (0), which every caller treats as failure.
            PID_Offset rt;
            switch (streamType)
            {
                case ClipStreamType.Video:
                    rt = PID_Offset.PriVideo;
                    break;
                case ClipStreamType.PrimaryAudio:
                    rt = PID_Offset.PriAudio;
                    break;
                case ClipStreamType.PG:
                    rt = PID_Offset.PG;
                    break;
                case ClipStreamType.IG:
                    rt = PID_Offset.IG;
                    break;
                case ClipStreamType.TextST:
                    rt = PID_Offset.TextST;
                    break;
                case ClipStreamType.SecondaryAudio:
                    rt = PID_Offset.SecAudio;
                    break;
                case ClipStreamType.SecondaryVideo:
                    rt = PID_Offset.SecVideo;
                    break;
                default:
                    rt = PID_Offset.Unknown;
                    break;
            }
            return rt;
        }


        private ClipStreamType GetClipStreamType(ushort StreamPID)
        {
            // Each range is checked in turn against its PID_Offset and PID_Last pair, and the
            // ranges do not overlap. For PriVideo and TextST the range is a single PID.
            if (StreamPID >= (ushort)PID_Offset.PriVideo
                && StreamPID <= (ushort)PID_Last.PriVideo)
            {
                return ClipStreamType.Video;
            }
            if (StreamPID >= (ushort)PID_Offset.PriAudio
                && StreamPID <= (ushort)PID_Last.PriAudio)
            {
                return ClipStreamType.PrimaryAudio;
            }
            if (StreamPID >= (ushort)PID_Offset.PG
                && StreamPID <= (ushort)PID_Last.PG)
            {
                return ClipStreamType.PG;
            }
            if (StreamPID >= (ushort)PID_Offset.IG
                && StreamPID <= (ushort)PID_Last.IG)
            {
                return ClipStreamType.IG;
            }
            if (StreamPID >= (ushort)PID_Offset.TextST
                && StreamPID <= (ushort)PID_Last.TextST)
            {
                return ClipStreamType.TextST;
            }
            if (StreamPID >= (ushort)PID_Offset.SecAudio
                && StreamPID <= (ushort)PID_Last.SecAudio)
            {
                return ClipStreamType.SecondaryAudio;
            }
            if (StreamPID >= (ushort)PID_Offset.SecVideo
                && StreamPID <= (ushort)PID_Last.SecVideo)
            {
                return ClipStreamType.SecondaryVideo;
            }
            // Num is this method's "not a stream PID" value, checked by GetClipStreamInfo(ushort)
            // and GetStreamIdx.
            return ClipStreamType.Num;
        }

        /// <summary>
        /// Lists the stream types under which this clip holds the stream with asset ID objId. The
        /// list is never empty: when nothing matches, it holds only Unknown, which
        /// IsExistStreamInClip(ObjectType, ...) treats as absent.
        /// </summary>
        public ArrayList GetClipStreamType(ObjectType objType, long objId, CodingType codingType)
        {
            ArrayList retArrayList = new ArrayList();

            switch (objType)
            {
            
                // A video asset can be registered both as primary and as secondary video, so both
                // types may be returned.
                case ObjectType.Video:

                    if (null != GetClipStreamInfo(ClipStreamType.Video, objId))
                        retArrayList.Add(ClipStreamType.Video);

                    if (null != GetClipStreamInfo(ClipStreamType.SecondaryVideo, objId))
                        retArrayList.Add(ClipStreamType.SecondaryVideo);

                    break;

                // A known coding type decides between primary and secondary audio, and only that
                // list is searched.
                case ObjectType.Audio:

                    if (codingType != CodingType.Unknown)
                    {
                        if (!IsSecondaryAudioStream(codingType))
                        {
                            if (null != GetClipStreamInfo(ClipStreamType.PrimaryAudio, objId))
                                retArrayList.Add(ClipStreamType.PrimaryAudio);
                        }
                        else
                        {
                            if (null != GetClipStreamInfo(ClipStreamType.SecondaryAudio, objId))
                                retArrayList.Add(ClipStreamType.SecondaryAudio);
                        }
                    }
                    else
                    {
                        // For an Unknown coding type, primary audio is searched first, and
                        // secondary audio only when the primary search fails. At most one audio
                        // type is returned.
                        if (null != GetClipStreamInfo(ClipStreamType.PrimaryAudio, objId))
                            retArrayList.Add(ClipStreamType.PrimaryAudio);
                        else if (null != GetClipStreamInfo(ClipStreamType.SecondaryAudio, objId))
                            retArrayList.Add(ClipStreamType.SecondaryAudio);
                    }

                    break;

            
                case ObjectType.PG:

                    if (null != GetClipStreamInfo(ClipStreamType.PG, objId))
                        retArrayList.Add(ClipStreamType.PG);

                    break;

            
                case ObjectType.IG:

                    if (null != GetClipStreamInfo(ClipStreamType.IG, objId))
                        retArrayList.Add(ClipStreamType.IG);

                    break;

            
                case ObjectType.TextST:

                    if (null != GetClipStreamInfo(ClipStreamType.TextST, objId))
                        retArrayList.Add(ClipStreamType.TextST);

                    break;
            }

            // 該当無しはUnknown
            if (0 == retArrayList.Count)
                retArrayList.Add(ClipStreamType.Unknown);

            // Other object types fall through the switch without adding anything, so they produce
            // the Unknown entry.
            return retArrayList;
        }

        //#ファイル名#
        private string GetClipFileName()
        {
            // Zero-pads to at least five digits. BDID 7 gives "00007.clpi"; a value over 99999
            // keeps all its digits, and a negative BDID keeps its minus sign.
            return this.m_BDID.ToString("00000") + ".clpi";
        }

        //#ファイル名#
        private string GetM2TSFileFileName()
        {
            // Same padding as GetClipFileName, with the .m2ts extension, so both files share the
            // same base name.
            return this.m_BDID.ToString("00000") + ".m2ts";
        }

        //指定したクリップストリームのオフセットを設定する
        public AuthAppResult SetOffset(ClipStreamType streamType, int streamIdx, ulong offset)
        {
            // Returns Error when the type list or index does not exist. Otherwise the stream is
            // fetched by position and updated in place.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (!IsExistStreamInClip(streamType, streamIdx))
            {
                return result;
            }

            // Cannot be null here, because IsExistStreamInClip has already confirmed the index.
            ClipStreamInfo csi = GetClipStreamInfo(streamType, streamIdx);

            csi.SetOffset(offset);

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        //指定したクリップストリームのビデオからのオフセット値を設定する
        public AuthAppResult SetOffsetFromVideo(ClipStreamType streamType, int streamIdx, ulong offsetFromVideo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Primary video is rejected outright, because an offset from video is only set on
            // non-video streams.
            if (streamType == ClipStreamType.Video)
            {
                return result;
            }

            if (!IsExistStreamInClip(streamType, streamIdx))
            {
                return result;
            }

            ClipStreamInfo csi = GetClipStreamInfo(streamType, streamIdx);

            csi.SetOffsetFromVideo(offsetFromVideo);

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        //指定したクリップストリームの持続時間を設定する
        public AuthAppResult SetDuration(ClipStreamType streamType, int streamIdx, ulong duration)
        {
            // Same lookup pattern as SetOffset: bounds check, fetch by position, then set the
            // duration in place.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (!IsExistStreamInClip(streamType, streamIdx))
            {
                return result;
            }

            ClipStreamInfo csi = GetClipStreamInfo(streamType, streamIdx);

            csi.SetDuration(duration);

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        #region "#内部使用メソッドは、PRIVATEで定義##########"

        //ClipInfoを初期化する
        private void InitClipInfo(long id, int bdid, string name, ApplicationTypes appType)
        {
            // All constructors end here. Besides setting the fields, it creates the reference
            // lists and the stream lists that the add, remove and count methods index into.
            this.m_ID = id;
            this.m_BDID = bdid;
            //名前がnullの場合はデフォルトの名前を担当
            this.m_name = (name != null) ? name : this.m_BDID.ToString("00000");
            this.m_applicationType = appType;
            this.m_TSRecordingRate = -1;
            this.m_refPlayItemInfo = new ArrayList();
            this.m_refSubPlayItemInfo = new ArrayList();

            // Must run before any stream method. Those methods index m_streamArray directly.
            InitClipStreamInfoArray();

            // m_objectType is inherited from AssetObject and marks this asset as a ClipInfo.
            m_objectType = ObjectType.ClipInfo;
            m_isVirtual = false;
            m_clipStreamType = CLIP_AV_STREAM_OF_BD_AUDIO_MPEG_2_TS;

            m_isUsedContent = true;
        }

        //ClipStreamInfo配列を初期化する
        private void InitClipStreamInfoArray()
        {
            // One slot per ClipStreamType value below Num, each holding an empty ArrayList, so no
            // slot is null after construction.
            m_streamArray = new ArrayList[(int)ClipStreamType.Num];

            for (int i = 0; i < (int)ClipStreamType.Num; i++)
            {
                m_streamArray[i] = new ArrayList();
            }
        }

        //クリップストリームを削除する
        //ClipInfo内の有効なフィールドを使用してストリームを削除する
        public AuthAppResult RemoveStream(ClipStreamType streamType, int streamIdx)
        {
            // Removes one stream by type and position. The streams after it move down, and so do
            // their PIDs.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if ((int)streamType < 0 || (int)streamType > (int)ClipStreamType.Num - 1)
            {
                return result;
            }

            if (!IsExistStreamInClip(streamType, streamIdx))
            {
                return result;
            }

            ArrayList list = m_streamArray[(int)streamType];

            try
            {
                // The index was already checked, so the catch only guards against a failure inside
                // RemoveAt.
                list.RemoveAt(streamIdx);
            }
            catch (Exception)
            {
                return result;
            }

            result.Code = AuthAppResultCode.Success;

            return result;
        }

        public bool IsExistStreamInClip(ObjectType objType, long objId, CodingType codingType)
        {
            // Resolves the object to its stream types first. Any Unknown entry means no matching
            // stream.
            ArrayList clipStreamTypeList = GetClipStreamType(objType, objId, codingType);
            if (null == clipStreamTypeList || clipStreamTypeList.Count == 0)
                return false;

            // GetClipStreamType returns either only real stream types or a single Unknown, so this
            // loop decides the result from the first entry.
            for(int i = 0; i < clipStreamTypeList.Count; i++)
            {
                ClipStreamType t = (ClipStreamType)clipStreamTypeList[i];
                if (ClipStreamType.Unknown == t)
                    return false;
            }

            return true;
        }

        //指定したクリップストリームを持つかを調べる
        private bool IsExistStreamInClip(ClipStreamType streamType, int streamIdx)
        {
            // Both bounds of the index are checked here.
            if (m_streamArray == null || m_streamArray[(int)streamType] == null)
            {
                return false;
            }

            // Example: with 3 PG streams, indexes 0, 1 and 2 pass, while -1 and 3 fail.
            if (streamIdx < 0 || m_streamArray[(int)streamType].Count <= streamIdx)
            {
                return false;
            }

            return true;
        }

        //プレイリスト情報と再生位置情報を保持しているかを調べる
        private bool IsExistPlayItemAndSubPlayItemRefInf()
        {
            // False only when both reference lists are empty.
            if (m_refPlayItemInfo.Count == 0
                && m_refSubPlayItemInfo.Count == 0)
            {
                return false;
            }

            return true;
        }

        //プレイリスト情報と再生位置情報を保持しているかを調べる
        private bool IsExistPlayItemRefInf()
        {
            if (m_refPlayItemInfo.Count == 0)
            {
                return false;
            }

            return true;
        }

        //プレイリスト情報と再生位置情報を保持しているかを調べる
        private bool IsExistSubPlayItemRefInf()
        {
            if (m_refSubPlayItemInfo.Count == 0)
            {
                return false;
            }

            return true;
        }

        //ストリーム情報を持っているかを調べる
        private bool IsExistAnyStream()
        {

            // Walks every type slot, stopping at the first non-empty list.
            for (int i = 0; i <= (int)ClipStreamType.Num - 1; i++)
            {
                if (m_streamArray[i].Count != 0)
                {
                    return true;
                }
            }
            return false;
        }

        //ストリーム情報を持っているかを調べる
        private bool IsExistAnyStream(ClipStreamType type)
        {
            // No range check is done here. Its only caller in this class passes
            // ClipStreamType.Video.
            if (m_streamArray[(int)type].Count != 0)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Static Util Method

        /// <summary>
        /// The order of the checks sets the priority, video first. The coding groups tested below
        /// do not overlap, so each coding type maps to at most one stream type.
        /// </summary>
        public static ClipStreamType GetStreamType(CodingType coding_type, bool isSecVideo)
        {
            if (IsVideoStream(coding_type))
            {
                if (isSecVideo)
                {
                    return ClipStreamType.SecondaryVideo;
                }
                else
                {
                    return ClipStreamType.Video;
                }
            }

            if (IsPrimaryAudioStream(coding_type))
            {
                return ClipStreamType.PrimaryAudio;
            }

            if (IsSecondaryAudioStream(coding_type))
            {
                return ClipStreamType.SecondaryAudio;
            }

            if (IsPGStream(coding_type))
            {
                return ClipStreamType.PG;
            }

            if (IsTextSTStream(coding_type))
            {
                return ClipStreamType.TextST;
            }

            if (IsIGStream(coding_type))
            {
                return ClipStreamType.IG;
            }

            // Num means no matching category. AddStream treats it as an Error.
            return ClipStreamType.Num;
        }

        public static ClipStreamType GetStreamType(ObjectType objType, bool isSecondary)
        {
            // Num is the default for object types other than Video, Audio, PG, IG and TextST.
            // isSecondary only affects video and audio.
            ClipStreamType cst = ClipStreamType.Num;

            switch (objType)
            {
                case global::QuareTor.Common.ObjectType.Video:
                    if (isSecondary == true)
                    {
                        cst = ClipStreamType.SecondaryVideo;
                    }
                    else
                    {
                        cst = ClipStreamType.Video;
                    }
                    break;

                case global::QuareTor.Common.ObjectType.Audio:
                    if (isSecondary == true)
                    {
                        cst = ClipStreamType.SecondaryAudio;
                    }
                    else
                    {
                        cst = ClipStreamType.PrimaryAudio;
                    }
                    break;

                case global::QuareTor.Common.ObjectType.PG:
                    cst = ClipStreamType.PG;
                    break;

                case global::QuareTor.Common.ObjectType.IG:
                    cst = ClipStreamType.IG;
                    break;

                case global::QuareTor.Common.ObjectType.TextST:
                    cst = ClipStreamType.TextST;
                    break;
            }

            return cst;
        }

        public static ObjectType GetObjectType(ClipStreamType streamType)
        {
            // Inverse direction of GetStreamType(ObjectType, bool). Primary and secondary variants
            // collapse to the same object type, and Unknown, Num or other values give
            // ObjectType.Unknown.
            ObjectType rt;
            switch (streamType)
            {
                case ClipStreamType.Video:
                case ClipStreamType.SecondaryVideo:
                    rt = ObjectType.Video;
                    break;
                case ClipStreamType.PrimaryAudio:
                case ClipStreamType.SecondaryAudio:
                    rt = ObjectType.Audio;
                    break;
                case ClipStreamType.PG:
                    rt = ObjectType.PG;
                    break;
                case ClipStreamType.IG:
                    rt = ObjectType.IG;
                    break;
                case ClipStreamType.TextST:
                    rt = ObjectType.TextST;
                    break;
                default:
                    rt = ObjectType.Unknown;
                    break;
            }
            return rt;
        }

        /// <summary>
        /// 引数で指定したCodingTypeが、ビデオかどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:ビデオ、false:ビデオではない。</returns>
        public static bool IsVideoStream(CodingType coding_type)
        {
            // Only these three codings count as video.
            if (coding_type == CodingType.Video_MPEG2
                || coding_type == CodingType.Video_MPEG4AVC
                || coding_type == CodingType.Video_VC1
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 引数で指定したCodingTypeが、プライマリオーディオの音声コーデックかどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:プライマリオーディオ、false:プライマリオーディオではない。</returns>
        public static bool IsPrimaryAudioStream(CodingType coding_type)
        {
            // Primary and secondary audio use separate coding values, so a coding type can never
            // satisfy both audio tests.
            if (coding_type == CodingType.Audio_AC3
                || coding_type == CodingType.Audio_Wave
                || coding_type == CodingType.Audio_DTS
                || coding_type == CodingType.Audio_DTSHD
                || coding_type == CodingType.Audio_DolbyDigitalPlus_Primary
                || coding_type == CodingType.Audio_DolbyLossless
            )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 引数で指定したCodingTypeが、セカンダリオーディオの音声コーデックかどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:セカンダリオーディオ、false:セカンダリオーディオではない。</returns>
        public static bool IsSecondaryAudioStream(CodingType coding_type)
        {
            // The only two codings that route to SecondaryAudio in GetStreamType and in the audio
            // branch of GetClipStreamType.
            if (coding_type == CodingType.Audio_DTSHDLBR_Secondary
                || coding_type == CodingType.Audio_DolbyDigitalPlus_Secondary
            )
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 引数で指定したCodingTypeが、グラフィック字幕かどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:グラフィック字幕、false:グラフィック字幕ではない。</returns>
        public static bool IsPGStream(CodingType coding_type)
        {
            if (coding_type == CodingType.PresentionGraphics)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 引数で指定したCodingTypeが、テキスト字幕かどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:テキスト字幕、false:テキスト字幕ではない。</returns>
        public static bool IsTextSTStream(CodingType coding_type)
        {
            if (coding_type == CodingType.TextSubtitle)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 引数で指定したCodingTypeが、インタラクティブグラフィックスかどうかを返す。
        /// </summary>
        /// <param name="coding_type">コーディングタイプ。</param>
        /// <returns>true:インタラクティブグラフィックス、false:インタラクティブグラフィックスではない。</returns>
        public static bool IsIGStream(CodingType coding_type)
        {
            if (coding_type == CodingType.InteractiveGraphics)
            {
                return true;
            }
            return false;
        }

        #endregion

        public ArrayList[] GetClipStreamInfList()
        {
            // Exposes the internal per-type array itself. Changes to its lists alter this clip's
            // streams and their PIDs directly.
            return m_streamArray;
        }

        /// <summary>
        /// ClipStreamがもっているAssetをロードする
        /// </summary>
        public void FetchAllStreamAssets()
        {
            foreach (ArrayList alStream in m_streamArray)
            {
                foreach(ClipStreamInfo cs in alStream)
                {
                    // The value is discarded. Reading StreamAsset on each stream is the whole
                    // effect, so any loading happens inside that property's getter.
                    object asset = cs.StreamAsset;
                }
            }
        }

        /// <summary>
        /// Identifies one use of the clip: a play item within a playlist, together with its angle.
        /// </summary>
        [Serializable]
        public struct RefPlayItemInfo
        {
            public long PlayListID;
            public long PlayItemID;
            public int AngleID;

            /// <summary>
            /// Field-by-field equality. ArrayList.Contains and Remove in AddPlayItemRef and
            /// RemovePlayItemRef rely on it to find entries.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is RefPlayItemInfo)) return false;
                RefPlayItemInfo info2 = (RefPlayItemInfo)obj;

                return (PlayListID == info2.PlayListID)
                    && (PlayItemID == info2.PlayItemID)
                    && (AngleID == info2.AngleID);
            }
            public override int GetHashCode()
            {
                // The shifts bind tighter than the XOR, so this is (PlayListID hash << 8) ^
                // (PlayItemID hash << 4) ^ AngleID hash. Equal values always produce equal hashes.
                return PlayListID.GetHashCode() << 8 ^
                       PlayItemID.GetHashCode() << 4 ^
                       AngleID.GetHashCode();
            }
        }

        /// <summary>
        /// Identifies one use of the clip by a sub play item: the playlist, the sub path and the
        /// sub play item.
        /// </summary>
        [Serializable]
        public struct RefSubPlayItemInfo
        {
            public long PlayListID;
            public long SubPathID;
            public long SubPlayItemID;

            public override bool Equals(object obj)
            {
                // Equality over all three fields, used by AddSubPlayItemRef and
                // RemoveSubPlayItemRef through ArrayList.Contains and Remove.
                if (!(obj is RefSubPlayItemInfo)) return false;
                RefSubPlayItemInfo info2 = (RefSubPlayItemInfo)obj;

                return (PlayListID == info2.PlayListID)
                    && (SubPathID == info2.SubPathID)
                    && (SubPlayItemID == info2.SubPlayItemID);
            }
            public override int GetHashCode()
            {
                // Same combining scheme as RefPlayItemInfo: the playlist hash is shifted by 8 and
                // the sub path hash by 4, then both are XORed with the sub play item hash.
                return PlayListID.GetHashCode() << 8 ^
                       SubPathID.GetHashCode() << 4 ^
                       SubPlayItemID.GetHashCode();
            }
        }
    }
#pragma warning restore 1591
}
