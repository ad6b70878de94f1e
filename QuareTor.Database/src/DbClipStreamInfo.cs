/*
 * Describes one clip stream as a set of optional attributes: a parent object id, a stream type, an
 * asset id, an object type, and a DbStreamTimeInfo with offset, duration and offset-from-video
 * times. Each attribute has a getter, a setter that also raises a matching presence flag, and an
 * Is...Flg query. The nested time object follows the same pattern for its own three values.
 * DbClipInfo gathers these objects in its per-kind stream lists.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    /// <summary>
    /// ClipStreamの情報クラス
    /// </summary>
    public class DbClipStreamInfo
    {
        /// <summary>
        /// Unlike DbClipInfo, this class does not derive from DbDataObjectBase and keeps its own
        /// parent object id and flag.
        /// </summary>
        private long m_parentObjectId;
        private long m_clipStreamType;
        private long m_streamAssetId;
        private long m_streamObjectType;

        /// <summary>
        /// Never null on a new object, because the constructor creates an empty DbStreamTimeInfo
        /// that callers can fill in place.
        /// </summary>
        private DbStreamTimeInfo m_streamTimeInfo;

        private Boolean m_parentObjectIdFlg;
        private Boolean m_clipStreamTypeFlg;
        private Boolean m_streamAssetIdFlg;
        private Boolean m_streamObjectTypeFlg;
        private Boolean m_streamTimeInfoFlg;

        public DbClipStreamInfo()
        {
            // Creating the time object here means GetStreamTimeInfo returns a usable object at
            // once, but its flag stays false until SetStreamTimeInfo is called.
            m_streamTimeInfo = new DbStreamTimeInfo();
            
            m_parentObjectIdFlg = false;
            m_clipStreamTypeFlg = false;
            m_streamAssetIdFlg = false;
            m_streamObjectTypeFlg = false;
            m_streamTimeInfoFlg = false;
        }

        /// <summary>
        /// 「m_parentObjectId」を返す
        /// </summary>
        /// <returns>[Outputs]「m_parentObjectId」を返す</returns>
        public long GetParentObjectId()
        {
            return m_parentObjectId;
        }

        /// <summary>
        /// 「m_parentObjectId」を設定する
        /// </summary>
        /// <param name="parentObjectId">[Inputs]設定値</param>
        public void SetParentObjectId(long parentObjectId)
        {
            // Stores the id and raises the flag in one step. No method lowers the flag again, so
            // an attribute once set stays reported as set.
            m_parentObjectId = parentObjectId;
            m_parentObjectIdFlg = true;
        }

        /// <summary>
        /// 「m_parentObjectIdFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_parentObjectIdFlg」</returns>
        public Boolean IsParentObjectIdFlg()
        {
            return m_parentObjectIdFlg;
        }


        /// <summary>
        /// 「m_clipStreamType」を返す
        /// </summary>
        /// <returns>[Outputs]「m_clipStreamType」を返す</returns>
        public long GetClipStreamType()
        {
            // Returns 0 until SetClipStreamType has run; IsClipStreamTypeFlg separates that
            // default from a stored 0.
            return m_clipStreamType;
        }

        /// <summary>
        /// 「m_clipStreamType」を設定する
        /// </summary>
        /// <param name="clipStreamType">[Inputs]設定値</param>
        public void SetClipStreamType(long clipStreamType)
        {
            m_clipStreamType = clipStreamType;
            m_clipStreamTypeFlg = true;
        }

        /// <summary>
        /// 「m_clipStreamTypeFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_clipStreamTypeFlg」</returns>
        public Boolean IsClipStreamTypeFlg()
        {
            return m_clipStreamTypeFlg;
        }


        /// <summary>
        /// 「m_streamAssetId」を返す
        /// </summary>
        /// <returns>[Outputs]「m_streamAssetId」を返す</returns>
        public long GetStreamAssetId()
        {
            return m_streamAssetId;
        }

        /// <summary>
        /// 「m_streamAssetId」を設定する
        /// </summary>
        /// <param name="streamAssetId">[Inputs]設定値</param>
        public void SetStreamAssetId(long streamAssetId)
        {
            // Like the other setters, it overwrites any earlier asset id and leaves the flag true.
            m_streamAssetId = streamAssetId;
            m_streamAssetIdFlg = true;
        }

        /// <summary>
        /// 「m_streamAssetIdFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_streamAssetIdFlg」</returns>
        public Boolean IsStreamAssetIdFlg()
        {
            return m_streamAssetIdFlg;
        }


        /// <summary>
        /// 「m_streamObjectType」を返す
        /// </summary>
        /// <returns>[Outputs]「m_streamObjectType」を返す</returns>
        public long GetStreamObjectType()
        {
            return m_streamObjectType;
        }

        /// <summary>
        /// 「m_streamObjectType」を設定する
        /// </summary>
        /// <param name="streamObjectType">[Inputs]設定値</param>
        public void SetStreamObjectType(long streamObjectType)
        {
            // Any long is accepted, with no range check on the type code.
            m_streamObjectType = streamObjectType;
            m_streamObjectTypeFlg = true;
        }

        /// <summary>
        /// 「m_streamObjectTypeFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_streamObjectTypeFlg」</returns>
        public Boolean IsStreamObjectTypeFlg()
        {
            return m_streamObjectTypeFlg;
        }


        /// <summary>
        /// 「m_streamTimeInfo」を返す
        /// </summary>
        /// <returns>[Outputs]「m_streamTimeInfo」を返す</returns>
        public DbStreamTimeInfo GetStreamTimeInfo()
        {
            // Returns the held object by reference. Setting offset or duration on it updates this
            // stream's times but does not raise m_streamTimeInfoFlg, which only SetStreamTimeInfo
            // does.
            return m_streamTimeInfo;
        }

        /// <summary>
        /// 「m_streamTimeInfo」を設定する
        /// </summary>
        /// <param name="streamTimeInfo">[Inputs]設定値</param>
        public void SetStreamTimeInfo(DbStreamTimeInfo streamTimeInfo)
        {
            // Replaces the default made in the constructor. The given object is kept by reference
            // and null is accepted, after which GetStreamTimeInfo returns null with the flag true.
            m_streamTimeInfo = streamTimeInfo;
            m_streamTimeInfoFlg = true;
        }

        /// <summary>
        /// 「m_streamTimeInfoFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_streamTimeInfoFlg」</returns>
        public Boolean IsStreamTimeInfoFlg()
        {
            return m_streamTimeInfoFlg;
        }
    }


    /// <summary>
    /// Holds three unsigned 64-bit times, each with its own presence flag. All read 0 until set, so
    /// the flags are the only way to tell a set zero from no value.
    /// </summary>
    public class DbStreamTimeInfo
    {

        private UInt64 m_offset;
        private UInt64 m_duration;
        private UInt64 m_offsetFromVideo;

        private Boolean m_offsetFlg;
        private Boolean m_durationFlg;
        private Boolean m_offsetFromVideoFlg;

        public DbStreamTimeInfo()
        {
            m_offsetFlg = false;
            m_durationFlg = false;
            m_offsetFromVideoFlg = false;
        }

        /// <summary>
        /// 「Offset」を返す
        /// </summary>
        /// <returns>[Outputs]「Offset」を返す</returns>
        public UInt64 GetOffset()
        {
            return m_offset;
        }


        /// <summary>
        /// 「Offset」を設定する
        /// </summary>
        /// <param name="offset">[Inputs]設定値</param>
        public void SetOffset(UInt64 offset)
        {
            // Stores the offset and raises its flag together, so SetOffset(0) counts as set.
            m_offset = offset;
            m_offsetFlg = true;
        }

        /// <summary>
        /// 「m_offsetFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_offsetFlg」</returns>
        public Boolean IsOffsetFlg()
        {
            return m_offsetFlg;
        }


        /// <summary>
        /// 「Duration」を返す
        /// </summary>
        /// <returns>[Outputs]「Duration」を返す</returns>
        public UInt64 GetDuration()
        {
            // Returns 0 until SetDuration runs; IsDurationFlg tells whether that 0 is real.
            return m_duration;
        }


        /// <summary>
        /// 「Duration」を設定する
        /// </summary>
        /// <param name="duration">[Inputs]設定値</param>
        public void SetDuration(UInt64 duration)
        {
            m_duration = duration;
            m_durationFlg = true;
        }

        /// <summary>
        /// 「m_durationFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_durationFlg」</returns>
        public Boolean IsDurationFlg()
        {
            return m_durationFlg;
        }



        /// <summary>
        /// 「OffsetFromVideo」を返す
        /// </summary>
        /// <returns>[Outputs]「OffsetFromVideo」を返す</returns>
        public UInt64 GetOffsetFromVideo()
        {
            return m_offsetFromVideo;
        }


        /// <summary>
        /// 「OffsetFromVideo」を設定する
        /// </summary>
        /// <param name="offsetFromVideo">[Inputs]設定値</param>
        public void SetOffsetFromVideo(UInt64 offsetFromVideo)
        {
            // Independent of m_offset: setting one leaves the other and its flag untouched.
            m_offsetFromVideo = offsetFromVideo;
            m_offsetFromVideoFlg = true;
        }

        /// <summary>
        /// 「m_offsetFromVideoFlg」を返す
        /// </summary>
        /// <returns> [Outputs]「m_offsetFromVideoFlg」</returns>
        public Boolean IsOffsetFromVideoFlg()
        {
            return m_offsetFromVideoFlg;
        }
    }
}
