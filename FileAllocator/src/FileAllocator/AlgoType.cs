using MuxBase;

namespace FileAllocator
{
	/// <summary>
	/// 配置アルゴリズム
	/// The layout used for a placement group. The values are the group attributes CAllocateThread
	/// hands to CAllocator.AddPhysicalFileGroup.
	/// </summary>
	public enum AlgoType : byte
	{
		/// <summary>通常配置 (Sequence_unit)</summary>
		NORMAL				= (byte)GROUP_ATTR.ST_DEFAULT,
		/// <summary>Browsable Slide Show (Sequence_unit of type BS): files packed one after another</summary>
		DIRECT_INTERLEAVE	= (byte)GROUP_ATTR.ST_BS,
		/// <summary>シームレスアングル (Interleaved_unit with Seamless_Angle_Change): extents from extent.ifo</summary>
		MULTI_ANGLE			= (byte)GROUP_ATTR.ST_SEAMLESS_CON_UNIT,
		/// <summary>マルチストーリー (other Interleaved_unit): extents worked out by CMultiStoryManager</summary>
		INTERLEAVE			= (byte)GROUP_ATTR.ST_NOT_SEAMLESS_CON_UNIT,
	}
}
