/*
 * Holds the state shared by interactive and presentation graphics assets, centred on an ordered
 * list of epochs plus video and timing settings. The constructor derives ObjectType from the
 * coding type. The epoch methods add, insert, remove and clear items in one ArrayList that stores
 * the caller's references without copying them. That list starts null and is created by AddEpoch,
 * InsertEpoch, ClearEpochs or a non-empty AddEpochs call, or assigned through Epochs. The indexer,
 * NumberOfEpochs and the remove methods expect it to exist already. GetEndTimeFromMui reads a
 * sibling .mui file and converts its largest PTS into a clock value using FrameRate.
 */
using System;
using System.Collections;
using System.IO;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library;
using QuareTor.Library.Mui;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Resource;
using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// このクラスは、グラフィック広範囲アセット（IGS、PGS、IGS・PGS共通基底クラス）のクラスです。
    /// </summary>
    [Serializable]
    public class GraphBaseAsset : AbstractAsset
    {
        /// <summary>横幅</summary>
        protected ushort m_sVideoWidth;
        /// <summary>縦幅</summary>
        protected ushort m_sVideoHeight;
        /// <summary>Video Frame Rate (0x0:forbidden 0x1:24000/1001 0x2:24 0x3:25 0x4:30 0x5:30000/1001 0x6:50 0x7:60000/1001 0x8:60)</summary>
        protected VideoFrameRate m_bFrameRate;
        /// <summary>drop frame flag</summary>
        protected bool m_bDropFrame;
        /// <summary>ISRC</summary>
        protected ISRC m_ISRC;
        /// <summary>MUIファイルの存在情報</summary>
        protected string m_MUIFile;
        /// <summary>言語キーワード</summary>
        protected string m_sLangCode;
        /// <summary>Import元ファイルのパス情報</summary>
        protected string m_sImportFilePath;
        /// <summary>エポックオブジェクト配列</summary>
        protected ArrayList m_bEpochs = null;
        /// <summary>変更通知フラグ</summary>
        protected bool m_UpdateFlag = true;
        /// <summary>絵出し単位間隔</summary>
        protected ulong m_ap_interval = 0;
        /// <summary>背景色情報</summary>
        protected BackColorInfo m_BackColorInfo = new BackColorInfo();
        /// <summary>ストリームプレゼンテーションタイムスタンプ開始時刻</summary>
        /// <remarks>ポータークレードルのイベント発生時刻計算用</remarks>
        protected ulong m_streamPresentationStartTime = 0;

        //================================================================================
        // 独自拡張用のメンバー変数およびプロパティ定義
        private object m_extension = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">固有ID</param>
        /// <param name="name">名称</param>
        /// <param name="isVirtualAsset">仮想アセット指定</param>
        /// <param name="filePath">登録されたファイルパス</param>
        /// <param name="codingType">コーディングタイプ</param>
        public GraphBaseAsset(long id, string name, bool isVirtualAsset, string filePath, CodingType codingType)
            : base(id, name, codingType, isVirtualAsset, filePath)
        {
            // コーディングタイプによってオブジェクトタイプを設定する
            if (codingType == CodingType.InteractiveGraphics)
            {
                // Interactive graphics become IG and return early, and presentation graphics
                // become PG below. Any other coding type keeps whatever ObjectType the base
                // constructor set.
                this.ObjectType = QuareTor.Common.ObjectType.IG;
                return;
            }
            if (codingType == CodingType.PresentionGraphics)
            {
                this.ObjectType = QuareTor.Common.ObjectType.PG;
            }
        }

        /// <summary>
        /// Holds any object a caller attaches. This class stores it without reading it. Because it
        /// is an ordinary field of a [Serializable] class, it is included when the asset is
        /// serialized.
        /// </summary>
        public object Extension
        {
            get
            {
                return m_extension;
            }
            set
            {
                m_extension = value;
            }
        }

        /// <summary>
        /// 編集ワークで作成されたファイルの先頭ディスプレイセットを返す
        /// </summary>
        /// <returns>先頭ディスプレイセットがあればそれ、なければnull</returns>
        public IGPGDisplaySet GetFirstDisplaySet()
        {
            // Looks only at the first epoch's first display set. An empty first epoch yields null
            // even when later epochs have display sets.
            IGPGDisplaySet retDSet = null;

            // エポックリストがあるか
            if (m_bEpochs != null && m_bEpochs.Count != 0)
            {
                // The cast throws InvalidCastException if the first item is not an IGPGEpoch,
                // because AddEpochs(ArrayList) accepts items of any type.
                IGPGEpoch top = (IGPGEpoch)m_bEpochs[0];
                if (top.DisplaySets != null && top.DisplaySets.Count != 0)
                {
                    retDSet = (IGPGDisplaySet)top.DisplaySets[0];
                }
            }

            return retDSet;
        }

        /// <summary>
        /// プロパティ BackColorInfo
        /// </summary>
        public virtual BackColorInfo BackColorInfo
        {
            get { return m_BackColorInfo; }
            set { m_BackColorInfo = value; }
        }

        /// <summary>
        /// プロパティ StreamPresentationStartTime
        /// </summary>
        public virtual ulong StreamPresentationStartTime
        {
            get { return m_streamPresentationStartTime; }
            set { m_streamPresentationStartTime = value; }
        }

        /// <summary>
        /// プロパティ LanguageCode
        /// </summary>
        public virtual string LanguageCode
        {
            get { return m_sLangCode; }
            set { m_sLangCode = value; }
        }

        /// <summary>
        /// プロパティ Epochs
        /// </summary>
        public virtual ArrayList Epochs
        {
            // Returns the list itself, not a copy, so changes made through it go straight into
            // this asset.
            get { return m_bEpochs; }
            set
            {
                // Null is refused, so this setter can replace the list but never remove it.
                // ClearEpochs empties it instead.
                if (value == null)
                {
                    throw new InvalidDataException(
                        MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
                }
                m_bEpochs = value;
            }
        }

        /// <summary>
        /// 名前を指定してエポックオブジェクトを獲得する
        /// </summary>
        /// <param name="strEpochName">エポック名称</param>
        /// <returns>指定されたエポックオブジェクト 未指定の場合  NULLを返却する</returns>
        public virtual IGPGEpoch GetNamedEpoch(string strEpochName)
        {
            // Whatever FindNamedChild returns is cast with as, so a result that is not an
            // IGPGEpoch comes back as null, the same as no match.
            return FindNamedChild(m_bEpochs, strEpochName) as IGPGEpoch;
        }

        /// <summary>
        /// プロパティ this[]
        /// </summary>
        /// <remarks>エポックオブジェクトを直接アクセスする</remarks>
        public virtual IGPGEpoch this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. With 3 epochs, index 3 fails the 3 > 2
                // test and throws, with the message filled with 2 and 3.
                if (index < 0 || index > m_bEpochs.Count - 1)
                {
                    throw new OutOfRangeException(
                                String.Format(
                                    MessageResourceAccessor.GetMessage(
                                        "OutOfRange_0_MAX_ERRVALUE"), m_bEpochs.Count - 1, index));
                }
                return (IGPGEpoch)m_bEpochs[index];
            }
            set
            {
                // The setter can only replace an existing slot and cannot append. Adding at index
                // Count goes through AddEpoch or InsertEpoch.
                if (index < 0 || index > m_bEpochs.Count - 1)
                {
                    throw new OutOfRangeException(
                                String.Format(
                                    MessageResourceAccessor.GetMessage(
                                        "OutOfRange_0_MAX_ERRVALUE"), m_bEpochs.Count - 1, index));
                }
                m_bEpochs[index] = value;
            }
        }

        /// <summary>
        /// プロパティ NumberOfEpochs
        /// </summary>
        public virtual int NumberOfEpochs
        {
            get { return m_bEpochs.Count; }
        }

        /// <summary>
        /// プロパティ NumberOfTotalPages
        /// </summary>
        public virtual int NumberOfTotalPages
        {
            get { return 0; }
        }

        /// <summary>
        /// プロパティ VideoWidth
        /// </summary>
        public virtual ushort VideoWidth
        {
            get { return (m_sVideoWidth); }
            set { m_sVideoWidth = value; }
        }

        /// <summary>
        /// プロパティ VideoHeight
        /// </summary>
        public virtual ushort VideoHeight
        {
            get { return (m_sVideoHeight); }
            set { m_sVideoHeight = value; }
        }

        /// <summary>
        /// プロパティ FrameRate
        /// </summary>
        public virtual VideoFrameRate FrameRate
        {
            get { return m_bFrameRate; }
            set { m_bFrameRate = value; }
        }

        /// <summary>
        /// プロパティ DropFrame
        /// </summary>
        public virtual bool DropFrame
        {
            get { return m_bDropFrame; }
            set { m_bDropFrame = value; }
        }

        /// <summary>
        /// プロパティ MUIFile 
        /// </summary>
        public virtual string MUIFile
        {
            get { return m_MUIFile; }
            set { m_MUIFile = value; }
        }

        /// <summary>
        /// プロパティ ISRC
        /// </summary>
        public virtual ISRC Isrc
        {
            get { return m_ISRC; }
            set { m_ISRC = value; }
        }

        /// <summary>
        /// プロパティ ImportFilePath
        /// </summary>
        public virtual string ImportFilePath
        {
            get { return m_sImportFilePath; }
            set { m_sImportFilePath = value; }
        }

        /// <summary>
        /// プロパティ UpdateFlag
        /// </summary>
        public bool UpdateFlag
        {
            get { return m_UpdateFlag; }
            set { m_UpdateFlag = value; }
        }

        /// <summary>
        /// プロパティ IsVirual
        /// </summary>
        /// <remarks>仮想データ状態が変化したときに、UpdateFlagがtrueになるようにオーバーライド</remarks>
        public new bool IsVirtual
        {
            // The property is declared with new rather than override, so this setter runs only
            // through a reference typed as GraphBaseAsset or a subclass. Through an AbstractAsset
            // reference the base property is used and UpdateFlag is not touched.
            get { return base.IsVirtual; }
            set
            {
                // Only setting the value to true raises UpdateFlag. Setting it to false leaves the
                // flag unchanged.
                if (value)
                {
                    m_UpdateFlag = true;
                }
                base.IsVirtual = value;
            }
        }

        /// <summary>
        /// プロパティ APInterval
        /// </summary>
        public ulong APInterval
        {
            get { return m_ap_interval; }
            set { m_ap_interval = value; }
        }

        /// <summary>
        /// ファイルから読み込む
        /// </summary>
        /// <param name="FilePath">ファイルパスを与えなかった場合は自身のパス</param>
        public override AuthAppResult ReadFile(string FilePath)
        {
            return base.ReadFile(FilePath);
        }

        /// <summary>
        /// 指定した成分のEpochを削除する
        /// </summary>
        /// <param name="lID">削除するアセットID</param>
        /// <returns>TRUE:成功 FALSE:失敗</returns>
        public virtual bool RemoveEpochByAssetID(long lID)
        {
            // The list itself is passed, so whatever SortByAsset removes from the argument is
            // removed from this asset's epochs.
            return (SortByAsset.RemoveItemByAssetID(lID, m_bEpochs));
        }

        /// <summary>
        /// 外部エポックオブジェクトを本アセットに追加する
        /// </summary>
        /// <param name="epoch">外部エポックデータSeg</param>
        /// <remarks>外部エポックのポインタを本アセットに記録（同一ポインタを保持）するのみなので、
        /// 呼び出し元での値編集は本アセットへも反映される    AddEpochの呼び出し元では値の変更をしないこと</remarks>
        public virtual bool AddEpoch(IGPGEpoch epoch)
        {
            // A null epoch is refused here, while the AddEpochs overloads do not check their
            // individual elements.
            if (epoch == null)
            {
                throw new InvalidDataException(
                            MessageResourceAccessor.GetMessage(
                                "InvalidData_MustNotBeNullData"));
            }

            if (m_bEpochs == null)
            {
                m_bEpochs = new ArrayList();
            }

            m_bEpochs.Add(epoch);

            return true;
        }

        /// <summary>
        /// 外部エポックオブジェクトを本アセットに複数追加する
        /// </summary>
        /// <param name="epochs">外部エポックデータSegの配列</param>
        /// <remarks>外部エポックのポインタを本アセットに記録（同一ポインタを保持）するのみなので、
        /// 呼び出し元での値編集は本アセットへも反映される    AddEpochの呼び出し元では値の変更をしないこと</remarks>
        public virtual bool AddEpochs(IGPGEpoch[] epochs)
        {
            if (epochs == null)
            {
                throw new InvalidDataException(
                            MessageResourceAccessor.GetMessage(
                                "InvalidData_MustNotBeNullData"));
            }

            // The list is created inside the loop, so an empty array leaves a null list null and
            // still returns true.
            for (int idx = 0; idx < epochs.Length; idx++)
            {
                if (m_bEpochs == null)
                {
                    m_bEpochs = new ArrayList();
                }

                m_bEpochs.Add(epochs[idx]);
            }

            return true;
        }

        /// <summary>
        /// 外部エポックオブジェクトを本アセットに複数追加する
        /// </summary>
        /// <param name="aryEpochs">外部エポックデータSegの配列</param>
        /// <remarks>外部エポックのポインタを本アセットに記録（同一ポインタを保持）するのみなので、
        /// 呼び出し元での値編集は本アセットへも反映される    AddEpochの呼び出し元では値の変更をしないこと</remarks>
        public virtual bool AddEpochs(ArrayList aryEpochs)
        {
            if (aryEpochs == null)
            {
                throw new InvalidDataException(
                            MessageResourceAccessor.GetMessage(
                                "InvalidData_MustNotBeNullData"));
            }

            // Behaves like the array overload, including leaving a null list null when aryEpochs
            // is empty. Items are added as plain objects with no type check.
            for (int idx = 0; idx < aryEpochs.Count; idx++)
            {
                if (m_bEpochs == null)
                {
                    m_bEpochs = new ArrayList();
                }

                m_bEpochs.Add(aryEpochs[idx]);
            }

            return true;
        }

        /// <summary>
        /// 外部エポックオブジェクトを本アセットに挿入する
        /// </summary>
        /// <param name="nPos">挿入位置</param>
        /// <param name="epoch">外部エポックデータSeg</param>
        /// <remarks>外部エポックのポインタを本アセットに記録（同一ポインタを保持）するのみなので、
        /// 呼び出し元での値編集は本アセットへも反映される    InsertEpochの呼び出し元では値の変更をしないこと</remarks>
        public virtual bool InsertEpoch(int nPos, IGPGEpoch epoch)
        {
            if (epoch == null)
            {
                throw new InvalidDataException(
                            MessageResourceAccessor.GetMessage(
                                "InvalidData_MustNotBeNullData"));
            }

            if (m_bEpochs == null)
            {
                m_bEpochs = new ArrayList();
            }

            // Unlike the remove methods, nPos may equal Count, which appends. With 2 epochs,
            // positions 0, 1 and 2 are accepted and 3 throws, with Count reported as the maximum.
            if (nPos < 0 || nPos > m_bEpochs.Count)
            {
                throw new OutOfRangeException(
                                String.Format(
                                    MessageResourceAccessor.GetMessage(
                                        "OutOfRange_0_MAX_ERRVALUE"), m_bEpochs.Count, nPos));
            }

            m_bEpochs.Insert(nPos, epoch);

            return true;
        }

        /// <summary>
        /// エポックオブジェクトを本アセットから削除する
        /// </summary>
        /// <param name="nPos">削除位置</param>
        /// <remarks>本アセットから削除するだけで、オブジェクトの破棄はしないので、
        /// 呼び出し元ではオブジェクトの破棄を行うこと</remarks>
        public virtual bool RemoveEpoch(int nPos)
        {
            // Valid positions run from 0 to Count - 1, so an empty list rejects every position.
            // Only the reference is dropped, and other holders of the epoch keep it.
            if (nPos < 0 || nPos > m_bEpochs.Count - 1)
            {
                throw new OutOfRangeException(
                                String.Format(
                                    MessageResourceAccessor.GetMessage(
                                        "OutOfRange_0_MAX_ERRVALUE"), m_bEpochs.Count - 1, nPos));
            }

            m_bEpochs.RemoveAt(nPos);

            return true;
        }


        /// <summary>
        /// エポックオブジェクトを本アセットから複数削除する
        /// </summary>
        /// <param name="nPos">削除位置</param>
        /// <param name="nCount">削除数</param>
        /// <remarks>本アセットから削除するだけで、オブジェクトの破棄はしない。</remarks>
        public virtual bool RemoveEpochs(int nPos, int nCount)
        {
            // All nCount items starting at nPos must lie inside the list. With 5 epochs, nPos 3
            // and nCount 2 removes items 3 and 4, while nCount 3 gives 6 > 5 and throws. A
            // negative nCount passes this check and is left to ArrayList.RemoveRange, which throws
            // ArgumentOutOfRangeException.
            if (nPos < 0 || nPos > m_bEpochs.Count - 1 || nPos + nCount > m_bEpochs.Count)
            {
                throw new OutOfRangeException(
                                String.Format(
                                    MessageResourceAccessor.GetMessage(
                                        "OutOfRange_0_MAX_ERRVALUE"), m_bEpochs.Count - 1, nPos));
            }

            m_bEpochs.RemoveRange(nPos, nCount);

            return true;
        }


        /// <summary>
        /// エポックオブジェクトの配列を本アセットから破棄する
        /// </summary>
        /// <remarks>本アセットから削除するだけで、オブジェクトの破棄はしない。</remarks>
        public virtual bool ClearEpochs()
        {
            // エポックオブジェクトのクリア
            if (m_bEpochs == null)
            {
                // After this call the list is always non-null and empty, so it also serves to
                // create the list before the indexer or the remove methods are used.
                m_bEpochs = new ArrayList();
            }
            else
            {
                m_bEpochs.Clear();
            }

            return true;
        }

        /// <summary>
        /// ムーブイメージサイズを短命.muiから獲得します
        /// </summary>
        /// <returns></returns>
        public ulong GetEndTimeFromMui()
        {
            // 0 is returned for every failure: a missing or unreadable .mui file, a Load that
            // returns false, or no maximum PTS found.
            ulong retVal = 0;

            // ムーブイメージサイズを短命.muiファイルから獲得する
            string readPath = FilePath + ".mui";

            // ファイルをロードする
            FileStream readFileStream = null;
            byte[] muiLoadArray = null;

            // The file read is the asset's FilePath with ".mui" appended, so "menu.ig" is read
            // from "menu.ig.mui". The file is opened with read sharing, so other readers can keep
            // it open at the same time.
            try
            {
                // ファイルストリームのオープン
                readFileStream = new FileStream(readPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                // ストリームの長さでバイト配列を確保する
                int readLength = (int)readFileStream.Length;

                // バイナリでロードする
                using (BinaryReader binaryReader = new BinaryReader(readFileStream))
                {
                    // 先頭からデータ長分
                    muiLoadArray = binaryReader.ReadBytes(readLength);
                }

                // ここまでくれば何かしらのデータがあると見なし、
                // PTSから時刻を計算する

                // ムーブイメージファイルを初期化
                MuiManager muiManager = new MuiManager();

                // The whole file is handed to MuiManager in one buffer. A time is computed only
                // when both Load and GetMaximumValuePts return true.
                if (muiManager.Load(muiLoadArray, 0, readLength))
                {
                    // MUIファイルからPTSの最大値を取得
                    ulong lEndPts = 0;
                    // The largest PTS is converted using FrameRate as currently set on this asset,
                    // so the same file gives different results under different frame rates.
                    if (muiManager.GetMaximumValuePts(ref lEndPts))
                    {
                        // 成功した場合は、ムーブイメージサイズを求める
                        retVal = ObjectCommonLib.ConvertPTSToPTSClock(lEndPts, this.FrameRate);
                    }

                    // 終了処理
                    muiManager = null;
                    muiLoadArray = null;
                }
            }
            catch (System.Exception) 
            {
                // 失敗時は0を返す
            }
            finally
            {
                // ファイルクローズ
                if (readFileStream != null)
                {
                    // On the normal path, disposing the BinaryReader has already closed the
                    // stream. This Close covers an exception thrown before the reader was created,
                    // and closing the stream again does nothing.
                    readFileStream.Close();
                }
            }

            // 計算結果を返す
            return retVal;
        }
    }
}  
