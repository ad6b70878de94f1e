/*
 * Orders content hash items by LayerNo, then by ClipNo, both ascending, using the sign of each
 * difference.
 */
using System;
using System.Collections;

public class CContentHashTableCompare : IComparer
{
	int IComparer.Compare(Object x, Object y)
	{
		int rv;

		FileAllocator.CContentHashItem a = null;
		FileAllocator.CContentHashItem b = null;

		a = x as FileAllocator.CContentHashItem;
		b = y as FileAllocator.CContentHashItem;

		rv = 0;
		rv = a.LayerNo - b.LayerNo;
		if (rv == 0)
		{
			rv = (int)(a.ClipNo - b.ClipNo);
		}

		return (rv);
	}
}
