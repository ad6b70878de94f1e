namespace FileAllocator
{
	/// <summary>
	/// One item of the content hash table: the layer and the clip it belongs to, by which
	/// CContentHashTableCompare orders the items.
	/// </summary>
	public class CContentHashItem
	{
		private int		m_layerNo;
		private uint	m_clipNo;

		public int LayerNo
		{
			get{ return m_layerNo; }
			set{ m_layerNo = value; }
		}

		public uint ClipNo
		{
			get{ return m_clipNo; }
			set{ m_clipNo = value; }
		}
	}
}
