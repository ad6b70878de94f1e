// Stand-in for the VC++ COM support class _bstr_t (comutil.h) and its shared string block Data_t.
// Only plain declarations: the code reaches them through pointers and byte offsets and uses none of
// their members.
internal struct _bstr_t
{
	internal struct Data_t
	{
	}
}
