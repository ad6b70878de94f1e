/*
 * Holds the attributes of one video stream entry: an entry type, stream PID references into a main
 * clip or into a sub clip under a sub path, a coding type, a frame rate and a video format. Each
 * value has a flag that its setter raises, so a reader can tell a set value from a default. The
 * frame rate and video format setters reject values above 15 and leave both value and flag
 * unchanged. The other setters store any value they receive.
 */
namespace QuareTor.Xml.MuxMaker
{
	public class VideoStream
	{
		//member variable
		protected byte		streamEntryType;
		protected ushort	refToStreamPidOfMainClip;
		protected byte		refToSubPathId;
		protected byte		refToSubClipEntryId;
		protected ushort	refToStreamPidOfSubClip;
		
		/// <summary>
		/// Kept as a one-byte array so GetStreamCodingType can hand it out as bytes.
		/// SetStreamCodingType writes element zero in place.
		/// </summary>
		protected byte[]	streamCodingType;
		protected byte		frameRate;
		//flag
		protected bool		typeFlg;
		protected bool		refToStreamPidOfMainClipFlg;
		protected bool		refToSubPathIdFlg;
		protected bool		refToSubClipEntryIdFlg;
		protected bool		refToStreamPidOfSubClipFlg;
		
		protected bool		streamCodingTypeFlg;
		protected bool		frameRateFlg;
		
		//Additional info
		protected byte videoFormat;
		/// <summary>
		/// Not assigned in the constructor, so it starts false like the other flags.
		/// </summary>
		protected bool videoFormatFlg;

		public VideoStream(){
			streamCodingType	= new byte[1];
			typeFlg				= false;
			refToStreamPidOfMainClipFlg	= false;
			refToSubPathIdFlg			= false;
			refToSubClipEntryIdFlg		= false;
			refToStreamPidOfSubClipFlg	= false;
			
			streamCodingTypeFlg	= false;
			frameRateFlg		= false;
			//Additional info
			videoFormatFlg		= false;
		}

		/// <summary>
		/// Set/Get the streamEntryType.
		/// </summary>
		public void SetStreamEntryType(byte streamEntryType){
			this.streamEntryType	= streamEntryType;
			// The presence flag for streamEntryType is named typeFlg and read through IsTypeFlg.
			typeFlg					= true;
		}
		public byte GetStreamEntryType(){
			return streamEntryType;
		}
		public bool IsTypeFlg(){
			return typeFlg;
		}

		/// <summary>
		/// Set/Get the refToStreamPidOfMainClip.
		/// </summary>
		public void SetRfToStreamPidOfMainClip(ushort refToStreamPidOfMainClip){
			// Main-clip and sub-clip references are stored independently. Setting one kind does
			// not clear or flag the other.
			this.refToStreamPidOfMainClip	= refToStreamPidOfMainClip;
			refToStreamPidOfMainClipFlg		= true;
		}
		public ushort GetRefToStreamPidOfMainClip(){
			return refToStreamPidOfMainClip;
		}
		public bool IsRefToStreamPidOfMainClipFlg(){
			return refToStreamPidOfMainClipFlg;
		}

		/// <summary>
		/// Set/Get the refToSubPathId.
		/// </summary>
		public void SetRefToSubPathId(byte refToSubPathId){
			// Any byte is accepted here, with no range check.
			this.refToSubPathId	= refToSubPathId;
			refToSubPathIdFlg	= true;
		}
		public byte GetRefToSubPathId(){
			return refToSubPathId;
		}
		public bool IsRefToSubPathIdFlg(){
			return refToSubPathIdFlg;
		}

		/// <summary>
		/// Set/Get the refToSubClipEntryId.
		/// </summary>
		public void SetRefToSubClipEntryId(byte refToSubClipEntryId){
			this.refToSubClipEntryId	= refToSubClipEntryId;
			refToSubClipEntryIdFlg		= true;
		}
		public byte GetRefToSubClipEntryId(){
			return refToSubClipEntryId;
		}
		public bool IsRefToSubClipEntryIdFlg(){
			return refToSubClipEntryIdFlg;
		}

		/// <summary>
		/// Set/Get the refToStreamPidOfSubClip.
		/// </summary>
		public void SetRefToStreamPidOfSubClip(ushort refToStreamPidOfSubClip){
			// Stored with no check against refToSubPathId or refToSubClipEntryId. Each of the
			// three has its own flag.
			this.refToStreamPidOfSubClip = refToStreamPidOfSubClip;
			refToStreamPidOfSubClipFlg	 = true;
		}
		public ushort GetRefToStreamPidOfSubClip(){
			return refToStreamPidOfSubClip;
		}
		public bool IsRefToStreamPidOfSubClipFlg(){
			return refToStreamPidOfSubClipFlg;
		}

		/// <summary>
		/// Set/Get the streamCodingType.
		/// </summary>
		public void SetStreamCodingType(byte streamCodingType){
			// Updates the existing array, so an array returned earlier by GetStreamCodingType sees
			// the new value.
			this.streamCodingType[0]	= streamCodingType;
			streamCodingTypeFlg			= true;
		}
		public byte[] GetStreamCodingType(){
			// Returns the stored array, not a copy. Writing through it changes this stream's value
			// without raising the flag.
			return streamCodingType;
		}
		public bool IsStreamCodingTypeFlg(){
			return streamCodingTypeFlg;
		}

		/// <summary>
		/// Set/Get the frameRate.
		/// </summary>
		public bool SetFrameRate(byte frameRate){
			// Accepts 0 through 15, the range of four bits. For example, 16 returns false and
			// leaves any earlier frame rate and its flag as they were.
			if(frameRate > 15){
				return false;
			}
			this.frameRate	= frameRate;
			frameRateFlg	= true;
			return true;
		}
		public byte GetFrameRate(){
			return frameRate;
		}
		public bool IsFrameRateFlg(){
			return frameRateFlg;
		}
		/// <summary>
		/// Get/Set the videoFormat.
		/// </summary>
		public byte GetVideoFormat(){
			// Returns 0 until SetVideoFormat succeeds, since the constructor leaves the field at
			// its default.
			return this.videoFormat;
		}
		public bool SetVideoFormat(byte videoFormat){
			// Same 0 to 15 range as frameRate. An out-of-range call returns false before anything
			// is written.
			if(videoFormat > 15){
				return false;
			}
			this.videoFormat		= videoFormat;
			this.videoFormatFlg	= true;
			
			return true;
		}
		public bool IsVideoFormatFlg(){
			return this.videoFormatFlg;
		}
	}
}
