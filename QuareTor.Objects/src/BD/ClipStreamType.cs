namespace QuareTor.Objects.BD
{
	public enum ClipStreamType
	{
		/// <summary>
		/// Num, FirstStreamType, EndStreamType and Else alias real values to bound loops: iterate
		/// from 0 to EndStreamType inclusive, and Num = 7 is the count.
		/// </summary>
		Unknown = -1,
		Video = 0x00,
		PrimaryAudio = 0x01,
		PG = 0x02,
		IG = 0x03,
		TextST = 0x04,
		SecondaryAudio = 0x05,
		SecondaryVideo = 0x06,
		Num = 0x07,
		FirstStreamType = 0x00,
		EndStreamType = 0x06,
		Else = 0x07,
		/// Slots StreamEditorEngine (033) also looks an asset up in; they lie past Num, so ClipInfo
		/// holds no stream under them.
		UserData = 0x08,
		CLIPSTREAM_GRAPHICS_IMAGES = 0x09
	}
}
