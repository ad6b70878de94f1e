using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// One stream entry (video, audio, PG/TextST or IG) of a play item for the MoviePlayList XML.
	/// The kind of entry follows from the type of stream; IsSecondary and IsForPiP are set by the
	/// maker.
	/// </summary>
	public class MuxDBItemStream
	{
		public int playList_id;
		public int playItem_id;
		public object stream;
		public QuareTor.Objects.BD.StreamCodingType StreamCodingType;
		public bool IsSecondary;
		public bool IsForPiP;

		public MuxDBItemStream(int playListID, int playItemIdx)
		{
			playList_id = playListID;
			playItem_id = playItemIdx;
		}

		/// <summary>
		/// VideoStream or SecondaryVideoStream.
		/// </summary>
		public bool IsVideo
		{
			get { return stream is VideoStream; }
		}

		/// <summary>
		/// AudioStream or SecondaryAudioStream.
		/// </summary>
		public bool IsAudio
		{
			get { return stream is AudioStream; }
		}

		public bool IsPG_TextST
		{
			get { return stream is PgTextStStream; }
		}

		public bool IsIG
		{
			get { return stream is IgStream; }
		}
	}
}
