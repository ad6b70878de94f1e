/*
 * Serializable crop rectangle of four ushort values: horizontal and vertical position, width,
 * height.
 */
using System;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	///  ACroppingRect の概要の説明です。
	/// </summary>
	[Serializable]
	public struct ACroppingRect
	{
		public ushort HorizontalPosition;
		public ushort VerticalPosition;
		public ushort Width;
		public ushort Height;
	}
}
