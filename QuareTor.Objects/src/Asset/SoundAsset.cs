/*
 * Abstract base for sound assets that stores audio format values in plain read/write properties,
 * with no validation in any accessor. Subclasses such as SoundWave fill these fields while parsing
 * a file and override DataTime. The constructor with arguments marks the object as a sound.
 */
using System;
using QuareTor.Common;		//外部パラメータクラス

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public abstract class SoundAsset : AbstractAsset
    {
        #region ■■メンバ変数■■
        //音声データのID
        protected uint m_SoundID;
        //チャンネル数
        protected ushort m_Channel;
        //サンプリングレート[Hz]
        protected ulong m_SamplingRate;
        //量子化ビット数
        protected ushort m_BitsPerSample;
        //データオフセット ヘッダを読み飛ばした位置
        protected uint m_DataOffset;
        //データサイズ
        protected uint m_DataSize;
        /// <summary>
        /// Starts true for every instance; the shown code only reads and writes it through
        /// UpdateFlag.
        /// </summary>
        protected bool m_updateFlag = true;
        #endregion

        #region ■■コンストラクタ■■
        /// <summary>
        /// 初期化
        /// </summary>
        public SoundAsset()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SoundAsset(long id, string name, CodingType codingType, bool isVirtualAsset, string filePath) :
            base(id, name, codingType, isVirtualAsset, filePath)
        {
            // Only this constructor sets the object type; the parameterless one leaves
            // m_objectType as the base class sets it.
            m_objectType = ObjectType.Sound;
        }
        #endregion

        #region ■■プロパティ■■
        public uint SoundID
        {
            get
            {
                return m_SoundID;
            }
            set
            {
                m_SoundID = value;
            }
        }
        public ushort Channel
        {
            get
            {
                return m_Channel;
            }
            set
            {
                m_Channel = value;
            }
        }

        /// <summary>
        /// Wider than the 4-byte rate a WAVE header stores; SoundWave assigns its parsed rate to it
        /// unchanged.
        /// </summary>
        public ulong SamplingRate
        {
            get
            {
                return m_SamplingRate;
            }
            set
            {
                m_SamplingRate = value;
            }
        }
        public ushort BitsPerSample
        {
            get
            {
                return m_BitsPerSample;
            }
            set
            {
                m_BitsPerSample = value;
            }
        }
        public uint DataOffset
        {
            get
            {
                return m_DataOffset;
            }
            set
            {
                m_DataOffset = value;
            }
        }
        public uint DataSize
        {
            get
            {
                return m_DataSize;
            }
            set
            {
                m_DataSize = value;
            }
        }
        public bool UpdateFlag
        {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }
        #endregion

        #region ★★仮想メソッド★★
        /// <summary>
        /// The base returns 0; SoundWave overrides it with a length in whole seconds.
        /// </summary>
        public virtual uint DataTime
        {
            get { return 0; }
        }
        #endregion
    }
}
