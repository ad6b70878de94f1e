/*
 * Describes one stream entry: a PID with a presence flag, a one-byte coding type kept in a
 * single-element array, and slots for different stream objects, all null at first. Each slot has
 * its own getter and setter that store the given reference. Nothing ties the slots together, so
 * setting one leaves the others unchanged and several can be filled at once. The coding type is
 * written in place into the array made by the constructor, and its getter returns that array
 * itself.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：StreamsInPs.cs
    /// 文件功能描述：关于Clpi文件定义StreamsInPs类
    /// </summary>
    public class StreamsInPs
    {
        #region 私有变量

        private UInt16              streamPid;          // 流Pid
        /// <summary>
        /// The constructor fixes the length at 1 and SetStreamCodingType writes only index 0, so
        /// the array never grows.
        /// </summary>
        private byte[]              streamCodingType;   // 流编码类型
        private Boolean             streamPidFlg;       // 流Pid是否存在标志
        /// <summary>
        /// Typed as the base class, so it can hold an Mpeg2VideoStreamCL or an Mpeg4VideoStreamCL.
        /// It is stored separately from mpeg2videoStream and mpeg4VideoStream, so setting one does
        /// not fill the other.
        /// </summary>
        private VideoStreamBase     videoStream;        // 视频流
        private Mpeg2VideoStreamCL  mpeg2videoStream;   // mpeg2视频流
        private VC1VideoStreamCL    vc1videoStream;     // VC1视频流
        private AudioStreamCL       audioStream;        // 音频流
        private PgStream            pgStream;           // pg流
        private IgStreamCL          igStream;           // 交互式图形流
        private TextStStream        textStStream;       // 字文流
        private Mpeg4VideoStreamCL  mpeg4VideoStream;   // Mpeg4AVCVideo流
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public StreamsInPs()
        {
            // Allocated here so that SetStreamCodingType can write element 0 without a null check.
            streamCodingType = new byte[1];
            videoStream = null;
            mpeg2videoStream = null;
            vc1videoStream = null;
            audioStream = null;
            pgStream = null;
            igStream = null;
            textStStream = null;
            mpeg4VideoStream = null;
            // The coding type has no presence flag, and its byte reads 0 until set.
            streamPidFlg = false;
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取属性值：streamPid
        /// </summary>
        /// <returns>UInt16类型：属性值</returns>
        public UInt16 GetStreamPid()
        {
            return streamPid;
        }

        /// <summary>
        /// 设置属性值：streamPid
        /// </summary>
        /// <param name="streamPid">UInt16类型：属性streamPid值</param>
        public void SetStreamPid(UInt16 streamPid)
        {
            this.streamPid = streamPid;
            streamPidFlg = true;
        }

        /// <summary>
        /// 获取属性值：streamPid的值是否存在
        /// </summary>
        public bool IsStreamPid()
        {
            // Returns the presence flag set by SetStreamPid, not the PID.
            return streamPidFlg;
        }

        /// <summary>
        /// 获取属性streamCodingType的值
        /// </summary>
        /// <returns>Byte类型：streamCodingType属性值</returns>
        public byte[] GetStreamCodingType()
        {
            // Returns the internal one-element array, so a caller writing to element 0 changes
            // this object's coding type directly. For example, GetStreamCodingType()[0] = 2 has
            // the same effect as SetStreamCodingType(2).
            return streamCodingType;
        }

        /// <summary>
        /// 设置属性值：streamCodingType的值
        /// </summary>
        /// <param name="streamCodingType">byte类型：streamCodingType的值</param>
        public void SetStreamCodingType(byte streamCodingType)
        {
            // Overwrites the single stored byte in place rather than making a new array, so arrays
            // previously returned by GetStreamCodingType see the new value.
            this.streamCodingType[0] = streamCodingType;
        }

        /// <summary>
        /// 获取类成员：mpeg2VideoStream类的值
        /// </summary>
        public Mpeg2VideoStreamCL GetMpeg2VideoStream()
        {
            return mpeg2videoStream;
        }

        /// <summary>
        /// 设置类成员：mpeg2VideoStream类值
        /// </summary>
        /// <param name="mpeg2VideoStream">mpeg2VideoStream类的值</param>
        public void SetMpeg2VideoStream(Mpeg2VideoStreamCL mpeg2VideoStream)
        {
            // Stores the reference without checking it against videoStream or the coding type, and
            // null clears the slot.
            mpeg2videoStream = mpeg2VideoStream;
        }

        /// <summary>
        /// 获取类成员：vc1VideoStream类的值
        /// </summary>
        public VC1VideoStreamCL GetVC1VideoStream()
        {
            return vc1videoStream;
        }

        /// <summary>
        /// 设置类成员：vc1VideoStream类值
        /// </summary>
        /// <param name="vc1VideoStream">vc1VideoStream类的值</param>
        public void SetVC1VideoStream(VC1VideoStreamCL vc1VideoStream)
        {
            vc1videoStream = vc1VideoStream;
        }

        /// <summary>
        /// 获取类成员：videoStream类的值
        /// </summary>
        public VideoStreamBase GetVideoStream()
        {
            // Returns only what SetVideoStream stored, with no fallback to the mpeg2videoStream,
            // vc1videoStream or mpeg4VideoStream slots.
            return videoStream;
        }

        /// <summary>
        /// 设置类成员：videoStream类值
        /// </summary>
        /// <param name="videoStream">videoStream类的值</param>
        public void SetVideoStream(VideoStreamBase videoStream)
        {
            this.videoStream = videoStream;
        }

        /// <summary>
        /// 获取类成员：audioStream类的值
        /// </summary>
        public AudioStreamCL GetAudioStream()
        {
            return audioStream;
        }

        /// <summary>
        /// 设置类成员：audioStream类值
        /// </summary>
        /// <param name="audioStream">audioStream类的值</param>
        public void SetAudioStream(AudioStreamCL audioStream)
        {
            // Null clears the audio slot, and the other stream slots keep their contents.
            this.audioStream = audioStream;
        }

        /// <summary>
        /// 获取类成员：pgStream类的值
        /// </summary>
        public PgStream GetPgStream()
        {
            return pgStream;
        }

        /// <summary>
        /// 设置类成员：pgStream类值
        /// </summary>
        /// <param name="pgStream">pgStream类的值</param>
        public void SetPgStream(PgStream pgStream)
        {
            this.pgStream = pgStream;
        }

        /// <summary>
        /// 获取类成员：igStream类的值
        /// </summary>
        public IgStreamCL GetIgStream()
        {
            return igStream;
        }

        /// <summary>
        /// 设置类成员：igStream类值
        /// </summary>
        /// <param name="igStream">igStream类的值</param>
        public void SetIgStream(IgStreamCL igStream)
        {
            this.igStream = igStream;
        }

        /// <summary>
        /// 获取类成员：textStStream类的值
        /// </summary>
        public TextStStream GetTextStStream()
        {
            return textStStream;
        }

        /// <summary>
        /// 设置类成员：textStStream类值
        /// </summary>
        /// <param name="textStStream">textStStream类的值</param>
        public void SetTextStStream(TextStStream textStStream)
        {
            this.textStStream = textStStream;
        }

        /// <summary>
        /// 获取类成员：mpeg4VideoStream类的值
        /// </summary>
        public Mpeg4VideoStreamCL GetMpeg4VideoStream()
        {
            return mpeg4VideoStream;
        }

        /// <summary>
        /// 设置类成员：mpeg4VideoStream类值
        /// </summary>
        /// <param name="mpeg4VideoStream">mpeg4VideoStream类的值</param>
        public void SetMpeg4VideoStream(Mpeg4VideoStreamCL mpeg4VideoStream)
        {
            // Like the other slot setters, a later call replaces the earlier object instead of
            // adding to a list.
            this.mpeg4VideoStream = mpeg4VideoStream;
        }
        #endregion // 公有方法
    }
}
