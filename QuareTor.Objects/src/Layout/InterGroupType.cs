/*
 * Layout between groups: sequential 1, interleaved 2, 0 unknown.
 */
namespace QuareTor.Objects.Layout
{
	public enum InterGroupType
	{
		Unknown=0,

		Sequence = 1,	//シーケンシャルレイアウト
		Interleave = 2	//39-1参照
	}
}
