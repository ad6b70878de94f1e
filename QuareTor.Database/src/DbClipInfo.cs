/*
 * Holds the attributes of one clip information object. These are scalar values such as the BD-ID,
 * application type, TS recording rate and an extension data reference, two lists of play-item and
 * sub-play-item references, and seven lists of DbClipStreamInfo grouped by stream kind. Every
 * scalar setter stores its value and raises a matching flag, so a reader checks the Is...Flg
 * method before trusting the getter's default. The lists start empty, grow through Add methods in
 * call order and are returned by reference, and the two reference lists can also be replaced
 * whole. Parent ids pass straight through to DbDataObjectBase.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error; 

namespace QuareTor.Database
{
    /// <summary>
    /// ClipInformationクラス
    /// </summary>
    public class DbClipInfo:DbDataObjectBase
    {
        // メンバ変数
        private int m_bdid;
        private int m_applicationType;        
        private long m_tsRecordingRate;        
        private bool m_tsUpdateFlag;        
        /// <summary>
        /// Holds DbRefPlayItemInfo entries when filled by AddRefPlayItemInfo, but
        /// SetRefPlayItemInfo can swap in any ArrayList, so the element type is not enforced.
        /// </summary>
        private ArrayList m_refPlayItemInfoList;
        private ArrayList m_refSubPlayItemInfoList;
        /// <summary>
        /// Each of the seven m_loop... lists collects DbClipStreamInfo entries for one stream kind,
        /// kept apart so each kind keeps its own order and count.
        /// </summary>
        private ArrayList m_loop_VideoStream;
        private ArrayList m_loopPrimaryAudioStream;
        private ArrayList m_loopPGStream;
        private ArrayList m_loopIGStream;
        private ArrayList m_loopTextSTStream;
        private ArrayList m_loopSecondaryAudioStream;
        private ArrayList m_loopSecondaryVideoStream;

        private long m_extensionDataIdRef;

        // Flg on means the attribute is set.
        private Boolean m_extensionDataIdRefFlg ;
        private Boolean m_tsUpdateFlagFlg;
        private Boolean m_bdidFlg;
        private Boolean m_applicationTypeFlg;
        private Boolean m_tsRecordingRateFlg;

        /// <summary>
        /// Null until SetBDSystemUseDescriptor runs. The array is stored by reference, so later
        /// writes into the caller's array show up here.
        /// </summary>
        private byte[] m_bdSystemUseDescriptor;
        private Boolean m_bdSystemUseDescriptorFlg;

        private bool m_isUsedContent;
        private bool m_isUsedContentFlg;

        // コンストラクタ
        public DbClipInfo()
            : base(38)
        {
            // Every list is allocated here so the Add and Get methods never meet a null list,
            // unless a null is later passed to a Set...Info method.
            m_refPlayItemInfoList = new ArrayList();
            m_refSubPlayItemInfoList = new ArrayList();      
 
            m_loop_VideoStream = new ArrayList();
            m_loopPrimaryAudioStream = new ArrayList();
            m_loopPGStream = new ArrayList();
            m_loopIGStream = new ArrayList();
            m_loopTextSTStream = new ArrayList();
            m_loopSecondaryAudioStream = new ArrayList();
            m_loopSecondaryVideoStream = new ArrayList();

            // Flags start false and each is raised only by its own setter. Nothing in this class
            // lowers one again, so a flag once true stays true for the object's life.
            m_bdidFlg = false;
            m_applicationTypeFlg = false;
            m_tsRecordingRateFlg = false;
            m_tsUpdateFlagFlg = false;
            m_extensionDataIdRefFlg = false;
            m_bdSystemUseDescriptorFlg = false;
            // Unlike the other values, this one starts true while its flag starts false.
            // GetIsUsedContent therefore reports true for a clip whose value was never set.
            m_isUsedContent = true;
            m_isUsedContentFlg = false;
        }

        /// <summary>
        /// メンバ値として「BD-ID」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「BD-ID」を返す</returns>
        public int GetBDID()
        {
            // Returns 0 until SetBDID is called; check IsBDIDFlg to tell an unset value from a
            // stored 0.
            return m_bdid;
        }

        /// <summary>
        /// メンバ値として「BD-ID」を設定する
        /// </summary>
        /// <param name="bdid">[Inputs]設定値</param>
        public void SetBDID(int bdid)
        {
            m_bdid = bdid;
            m_bdidFlg = true; 
        }

        /// <summary>
        /// 「BD-ID Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「BD-ID Flg」</returns>
        public Boolean IsBDIDFlg()
        {
            return m_bdidFlg;
        }

        /// <summary>
        /// メンバ値として「Application Type」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「Application Type」を返す</returns>
        public int GetApplicationType()
        {
            return m_applicationType;
        }

        /// <summary>
        /// メンバ値として「Application Type」を設定する
        /// </summary>
        /// <param name="applicationType">[Inputs]設定値</param>
        public void SetApplicationType(int applicationType)
        {
            m_applicationType = applicationType;
            m_applicationTypeFlg = true;
        }

        /// <summary>
        /// 「Application Type Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「Application Type Flg」</returns>
        public Boolean IsApplicationTypeFlg()
        {
            return m_applicationTypeFlg;
        }

        /// <summary>
        /// メンバ値として「TS Recording Rate」を返す
        /// </summary>
        /// <returns>[Outputs]メンバ値として「TS Recording Rate」を返す</returns>
        public long GetTsRecordingRate()
        {
            return m_tsRecordingRate;
        }

        /// <summary>
        /// メンバ値として「TS Recording Rate」を設定する
        /// </summary>
        /// <param name="tsRecordingRate">[Inputs]設定値</param>
        public void SetTsRecordingRate(long tsRecordingRate)
        {
            m_tsRecordingRate = tsRecordingRate;
            m_tsRecordingRateFlg = true;
        }

        /// <summary>
        /// 「TS Recording Rate Flg」を返す
        /// </summary>
        /// <returns> [Outputs]「TS Recording Rate Flg」</returns>
        public Boolean IsTsRecordingRateFlg()
        {
            return m_tsRecordingRateFlg;
        }

        /// <summary>
        /// 再生アイテム参照情報を全て取得する
        /// </summary>
        public ArrayList GetRefPlayItemInfoList()
        {
            // Returns the live list. Code that adds through it bypasses AddRefPlayItemInfo but has
            // the same effect.
            return m_refPlayItemInfoList;
        }

        /// <summary>
        /// 再生アイテム参照情報を追加する
        /// </summary>
        /// <param name="refPlayItemInfo">参照情報</param>
        public void AddRefPlayItemInfo(DbRefPlayItemInfo refPlayItemInfo)
        {
            m_refPlayItemInfoList.Add(refPlayItemInfo);
        }

        /// <summary>
        /// 再生アイテム参照情報のリストを設定する
        /// </summary>
        public void SetRefPlayItemInfo(ArrayList list)
        {
            // Replaces the list reference without copying, so later AddRefPlayItemInfo calls
            // append into the caller's ArrayList, and passing null makes a later Add throw
            // NullReferenceException. No flag is tracked for lists, so an empty list and a
            // never-set list look the same.
            m_refPlayItemInfoList = list;
        }

        /// <summary>
        /// サブ再生アイテム参照情報のリストを設定する
        /// </summary>
        /// <param name="list">参照情報のリスト</param>
        public void SetRefSubPlayItemInfo(ArrayList list)
        {
            // Same replace-by-reference rule as SetRefPlayItemInfo: the caller's list becomes this
            // clip's list, and later AddRefSubPlayItemInfo calls write into it.
            m_refSubPlayItemInfoList = list;
        }

        /// <summary>
        /// サブ再生アイテム参照情報を全て取得する
        /// </summary>
        /// <returns>一覧</returns>
        public ArrayList GetRefSubPlayItemInfoList()
        {
            return m_refSubPlayItemInfoList;
        }

        /// <summary>
        /// サブ再生アイテム参照情報を追加する
        /// </summary>
        /// <param name="refSubPlayItemInfo">参照情報</param>
        public void AddRefSubPlayItemInfo(DbRefSubPlayItemInfo refSubPlayItemInfo)
        {
            m_refSubPlayItemInfoList.Add(refSubPlayItemInfo);
        }

        /// <summary>
        /// ビデオストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoop_VideoStream()
        {
            // Returns the live list of video stream entries in the order AddLoop_VideoStream added
            // them. It is empty, not null, when none were added.
            return m_loop_VideoStream;
        }

        /// <summary>
        /// Videoのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoop_VideoStream(DbClipStreamInfo clipStreamInfo)
        {
            // Appends without checking for duplicates. Adding the same DbClipStreamInfo twice
            // stores two references to one object, so a change through either shows in both
            // places.
            m_loop_VideoStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// PrimaryAudioストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopPrimaryAudioStream()
        {
            return m_loopPrimaryAudioStream;
        }

        /// <summary>
        /// PrimaryAudioのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopPrimaryAudioStream(DbClipStreamInfo clipStreamInfo)
        {
            m_loopPrimaryAudioStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// PGストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopPGStream()
        {
            return m_loopPGStream;
        }

        /// <summary>
        /// PGのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopPGStream(DbClipStreamInfo clipStreamInfo)
        {
            m_loopPGStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// IGストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopIGStream()
        {
            return m_loopIGStream;
        }

        /// <summary>
        /// IGのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopIGStream(DbClipStreamInfo clipStreamInfo)
        {
            m_loopIGStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// TextSTストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopTextSTStream()
        {
            return m_loopTextSTStream;
        }

        /// <summary>
        /// TextSTのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopTextSTStream(DbClipStreamInfo clipStreamInfo)
        {
            m_loopTextSTStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// セカンダリオーディオストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopSecondaryAudioStream()
        {
            return m_loopSecondaryAudioStream;
        }

        /// <summary>
        /// セカンダリオーディオのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopSecondaryAudioStream(DbClipStreamInfo clipStreamInfo)
        {
            // Same append-in-order rule as the other stream lists; secondary audio entries never
            // mix with the primary audio list.
            m_loopSecondaryAudioStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// セカンダリビデオストリーム情報を全て取得する
        /// </summary>
        public ArrayList GetLoopSecondaryVideoStream()
        {
            return m_loopSecondaryVideoStream;
        }

        /// <summary>
        /// セカンダリビデオのストリーム情報を追加する
        /// </summary>
        /// <param name="clipStreamInfo">ストリーム情報</param>
        public void AddLoopSecondaryVideoStream(DbClipStreamInfo clipStreamInfo)
        {
            m_loopSecondaryVideoStream.Add(clipStreamInfo);
        }

        /// <summary>
        /// 親フォルダIDを設定する
        /// </summary>
        /// <param name="parentFolderId">[Inputs] 設定値</param>
        public new void SetParentFolderId(long parentFolderId)
        {
            // Forwards to DbDataObjectBase.SetParentFolderId. Because of the new modifier, the
            // call ends in the base implementation whether made through a DbClipInfo or a
            // base-typed reference.
            base.SetParentFolderId(parentFolderId);
        }

        /// <summary>
        /// 親オブジェクトIDを設定する
        /// </summary>
        /// <param name="parentObjectId">[Inputs] 設定値</param>
        public new void SetParentObjectId(long parentObjectId)
        {
            // Forwards unchanged to the base setter, with the same hiding rule as
            // SetParentFolderId above.
            base.SetParentObjectId(parentObjectId);

        }

        // 追加項目
        /// <summary>
        /// ＴＳの抽出総数を移動した時に更新が必要になったかのフラグを返す
        /// </summary>
        /// <returns>更新フラグ</returns>
        public bool GetTsUpdateFlag()
        {
            // The value is meaningful only once IsTsUpdateFlagFlg is true. Before that it is the
            // bool default false, the same as an explicit false.
            return m_tsUpdateFlag;
        }

        /// <summary>
        /// ＴＳの抽出総数を移動した時に更新が必要になったかのフラグを設定する
        /// </summary>
        /// <param name="tsUpdateFlag">更新フラグ</param>
        public void SetTsUpdateFlag(bool tsUpdateFlag)
        {
            // Sets the value and its presence flag together, so SetTsUpdateFlag(false) still marks
            // the attribute as set.
            m_tsUpdateFlag = tsUpdateFlag;
            m_tsUpdateFlagFlg = true;
        }

        /// <summary>
        /// フラグの状態を返す
        /// </summary>
        /// <returns>フラグの状態</returns>
        public bool IsTsUpdateFlagFlg()
        {
            return m_tsUpdateFlagFlg;
        }

        /// <summary>
        /// メンバ値としてExtensionData_Id_Refを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてExtensionData_Id_Refを返す</returns>
        public long GetExtensionDataIdRef()
        {
            return m_extensionDataIdRef;
        }

        /// <summary>
        /// メンバ値としてExtensionData_Id_Refを設定する,親がextensionListの時のみ設定
        /// </summary>
        /// <param name="extensionDataIdRef">[Inputs]設定値</param>
        public void SetExtensionDataIdRef(long extensionDataIdRef)
        {
            // The setter itself stores any value. Keeping to the parent rule in the summary above
            // is up to the caller.
            m_extensionDataIdRef = extensionDataIdRef;
            m_extensionDataIdRefFlg = true;

        }

        /// <summary>
        /// メンバ値としてExtensionData_Id_Refフラグを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてExtensionData_Id_Refフラグを返す</returns>
        public Boolean IsExtensionDataIdRefFlg()
        {
            return m_extensionDataIdRefFlg;
        }

        /// <summary>
        /// 「BDSystemUseDescriptor」を返す
        /// </summary>
        /// <returns>[Outputs]「BDSystemUseDescriptor」を返す</returns>
        public byte[] GetBDSystemUseDescriptor()
        {
            // Returns the stored array itself, or null if the setter never ran; changing its bytes
            // changes this clip's descriptor.
            return m_bdSystemUseDescriptor;
        }

        /// <summary>
        /// 「BDSystemUseDescriptor」を設定する
        /// </summary>
        /// <param name="bdSystemUseDescriptor">[Inputs]設定値</param>
        public void SetBDSystemUseDescriptor(byte[] bdSystemUseDescriptor)
        {
                // Passing null still raises the flag, so IsBDSystemUseDescriptorFlg can be true
                // while GetBDSystemUseDescriptor returns null.
                m_bdSystemUseDescriptor = bdSystemUseDescriptor;
                m_bdSystemUseDescriptorFlg = true;
        }

        /// <summary>
        /// 「BDSystemUseDescriptor」のフラグを返す
        /// </summary>
        /// <returns> [Outputs]「BDSystemUseDescriptor」</returns>
        public Boolean IsBDSystemUseDescriptorFlg()
        {
            return m_bdSystemUseDescriptorFlg;
        }

        /// <summary>
        /// 「IsUsedContent」を返す
        /// </summary>
        /// <returns>[Outputs]「IsUsedContent」を返す</returns>
        public bool GetIsUsedContent()
        {
            // Returns true for a new clip because of the constructor default. IsIsUsedContentFlg
            // shows whether that true was actually set.
            return m_isUsedContent;
        }

        /// <summary>
        /// 「IsUsedContent」を設定する
        /// </summary>
        /// <param name="isUsedContent">[Inputs]設定値</param>
        public void SetIsUsedContent(bool isUsedContent)
        {
                m_isUsedContent = isUsedContent;
                m_isUsedContentFlg = true;
        }

        /// <summary>
        /// 「IsUsedContent」のフラグを返す
        /// </summary>
        /// <returns> [Outputs]「IsUsedContent」</returns>
        public Boolean IsIsUsedContentFlg()
        {
            return m_isUsedContentFlg;
        }
    }
}
