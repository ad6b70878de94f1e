/*
 * Serializable window rectangle: a one-byte ID with 16-bit position and size.
 */
using System;

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public struct AWindow
	{
		public byte WindowID;
		public UInt16 HorizontalPosition;
		public UInt16 VerticalPosition;
		public UInt16 Width;
		public UInt16 Height;
	}
}
