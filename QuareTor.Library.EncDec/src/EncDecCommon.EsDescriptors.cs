using System;
using System.Collections;
using System.Diagnostics;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using ACroppingRect = QuareTor.Objects.Asset.ACroppingRect;
using AWindow = QuareTor.Objects.Asset.AWindow;
using BasePalette = QuareTor.Objects.Asset.BasePalette;
using CodingType = QuareTor.Objects.Asset.CodingType;
using CompositionObject = QuareTor.Objects.Asset.CompositionObject;
using CompositionPosition = QuareTor.Objects.Asset.CompositionPosition;
using EpochFlag = QuareTor.Objects.Asset.EpochFlag;
using GraphBaseAsset = QuareTor.Objects.Asset.GraphBaseAsset;
using VideoFrameRate = QuareTor.Objects.Asset.VideoFrameRate;
using Window = QuareTor.Objects.Asset.Window;

namespace QuareTor.Library.EncDec
{
	public class ESSegmentDescriptor
	{
		public static void Encode(ESSegmentType type, UInt32 length, byte[] pDst, ref ulong offset)
		{
			// • セグメント・タイプ = Display Setセグメント(0x80)   1 byte
			pDst[offset++] = (byte)type;
			// • セグメント長（Length）   2 byte
			pDst[offset++] = (byte)(length >> 8);
			// Big-endian 16-bit length; any bits above 16 are dropped.
			pDst[offset++] = (byte)(length);
		}
		public static void Decode(ref ESSegmentType type, ref UInt32 length, ODS.CBitAccess bitAccess)
		{
			// • セグメント・タイプ UINT(8) = Display Setセグメント(0x80) 	1 byte
			type = (ESSegmentType)(byte)bitAccess.GetValue(8);

			// • セグメント長（Length）UINT(16) 	2 byte
			length = (uint)bitAccess.GetValue(16);
		}
	}

	/// <summary>
	/// 再エンコードを行わないと、ここのオフセット値が崩れてしまうので、親が管理する
	/// </summary>
	public class ESCompositionDescriptor
	{
		public static void Encode(ushort composition_number, EpochFlag composition_state, byte[] pDst, ref ulong offset)
		{
			// • composition_number	2byte
			pDst[offset++] = (byte)(composition_number >> 8);
			pDst[offset++] = (byte)(composition_number);

			// • composition_state  1byte
			pDst[offset++] = (byte)composition_state;
		}

		/// <summary>
		/// Reads what Encode writes: composition_number (2 bytes) and composition_state (1 byte).
		/// </summary>
		public static void Decode(ref ushort composition_number, ref EpochFlag composition_state, ODS.CBitAccess bitAccess)
		{
			// • composition_number	2byte
			composition_number = (ushort)bitAccess.GetValue(16);

			// • composition_state  1byte
			composition_state = (EpochFlag)bitAccess.GetValue(8);
		}
	}

	/// <summary>
	/// 再エンコードを行わないと、ここのオフセット値が崩れてしまうので、親が管理する
	/// </summary>
	public class ESSecuenceDescriptor
	{
		public static void Encode(byte first_in_sequence_flag, byte last_in_sequence_flag, byte[] pDst, ref ulong offset
			)
		{
			byte res = 0;

			// • first_in_sequence_flag  1bit
			// • last_in_sequence_flag  1bit
			// • reserved              6bit
			res |= (byte)(first_in_sequence_flag << 7);     // 0x80
			res |= (byte)(last_in_sequence_flag << 6);      // 0x40
			pDst[offset++] = res;
		}
	}

	/// <summary>
	/// Videoサイズのエンコードを行う
	/// </summary>
	public class ESVideoDescriptor
	{
		public static void Encode(GraphBaseAsset graphic, byte[] pDst, ref ulong offset)
		{
			// • video_width   2byte
			pDst[offset++] = (byte)(graphic.VideoWidth >> 8);
			pDst[offset++] = (byte)(graphic.VideoWidth);

			// • video_heidht  2byte
			pDst[offset++] = (byte)(graphic.VideoHeight >> 8);
			pDst[offset++] = (byte)(graphic.VideoHeight);

			// • frame_rate    1byte
			pDst[offset++] = (byte)(((byte)graphic.FrameRate << 4) & 0xf0);
		}

		public static void Decode(GraphBaseAsset asset, ODS.CBitAccess bitAccess)
		{
			asset.VideoWidth = (UInt16)bitAccess.GetValue(16);
			asset.VideoHeight = (UInt16)bitAccess.GetValue(16);
			asset.FrameRate = (VideoFrameRate)((int)bitAccess.GetValue(4));
			bitAccess.AddStartBit(4);
		}
	}

	/// <summary>
	/// ウインドウ管理用
	/// </summary>
	public class ESWindow
	{
		/// <summary>
		/// One window is 1 + 2 + 2 + 2 + 2 = 9 bytes, matching what Encode writes.
		/// </summary>
		public const uint SIZEOF_WINDOW = 9;

		public static uint GetSize()
		{
			return SIZEOF_WINDOW;
		}

		public static void Encode(byte windowID, Window window, byte[] pDst, ref ulong offset)
		{
			AWindow rect = window.GetWindowRect();
			// • window_id  1byte
			pDst[offset++] = windowID;

			// • window_horizontal_position 2byte
			pDst[offset++] = (byte)(rect.HorizontalPosition >> 8);
			pDst[offset++] = (byte)(rect.HorizontalPosition);

			// • window_vertical_position   2byte  
			pDst[offset++] = (byte)(rect.VerticalPosition >> 8);
			pDst[offset++] = (byte)(rect.VerticalPosition);

			// • window_width           2byte  
			pDst[offset++] = (byte)(rect.Width >> 8);
			pDst[offset++] = (byte)(rect.Width);

			// • window_height          2byte  
			pDst[offset++] = (byte)(rect.Height >> 8);
			pDst[offset++] = (byte)(rect.Height);
		}

		public static void Decode(ref byte window_id, ref AWindow rect, ODS.CBitAccess bitAccess)
		{
			// • window_id UINT(8) 		1byte
			window_id = (byte)bitAccess.GetValue(8);

			// • window_horizontal_position UINT(16) 	2byte
			rect.HorizontalPosition = (ushort)bitAccess.GetValue(16);

			// • window_vertical_position UINT(16) 	2byte
			rect.VerticalPosition = (ushort)bitAccess.GetValue(16);

			// • window_width UINT(16) 		2byte
			rect.Width = (ushort)bitAccess.GetValue(16);

			// • window_height UINT(16) 		2byte
			rect.Height = (ushort)bitAccess.GetValue(16);
		}

		public static bool IsSame(AWindow window, AWindow window_prev)
		{
			if (window.HorizontalPosition != window_prev.HorizontalPosition) { return false; }
			if (window.VerticalPosition != window_prev.VerticalPosition) { return false; }
			if (window.Width != window_prev.Width) { return false; }
			if (window.Height != window_prev.Height) { return false; }

			return true;
		}
	}

	/// <summary>
	/// 合成オブジェクト管理用
	/// </summary>
	public class ESCompositionObject
	{
		/// <summary>
		/// 8 bytes without cropping and 16 with cropping, in line with what Decode reads.
		/// </summary>
		public static uint GetSize(CompositionObject compositionObject)
		{
			uint size = 0;

			// 合成オブジェクト (composition_object)
			//  • object_id ： UINT(16) 
			//  • window_id ： UINT(8) 
			//  • object_cropping_flag： UINT(1)   0x80
			//  • forced_on_flag： UINT(1)          0x40
			//  • reserved     ： UINT(6)  0x3F
			//  • composition_object_horizontal_position ： UINT(16)
			//  • composition_object_vertical_position ： UINT(16)
			//  if (object_cropping_flag)
			//  {
			//      • object_cropping_horizontal_position ： UINT(16)
			//      • object_cropping_vertical_position ： UINT(16)
			//      • object_cropping_width ： UINT(16)
			//      • object_cropping_height ： UINT(16)
			//  }

			// 基本サイズ
			// object_id ： UINT(16) 
			// window_id ： UINT(8)
			// object_cropping_flag～reserved
			// composition_object_horizontal_position 
			// composition_object_vertical_position 
			size = 8;   // 2 + 1 + 1 + 2 + 2

			// トリミングありの場合
			//  object_cropping_horizontal_position 
			//  object_cropping_vertical_position 
			//  object_cropping_width 
			//  object_cropping_height 
			if (compositionObject.ObjectCroppingFlag)
			{
				size += 8; // 2 + 2 + 2 + 2
			}

			return size;
		}
		public static bool IsSame(CompositionObject compObj, CompositionObject compObj_prev)
		{
			// ID比較
			if (compObj.ObjectRef.ID != compObj_prev.ObjectRef.ID &&
				!ObjectHash.HashCmp(compObj.ObjectRef.HashValue, compObj_prev.ObjectRef.HashValue))
			{
				return false;
			}

			// WindowRef
			if (compObj.WindowRef.ID != compObj_prev.WindowRef.ID)
			{
				AWindow rect = compObj.WindowRef.GetWindowRect();
				AWindow rect_prev = compObj_prev.WindowRef.GetWindowRect();

				if (rect.VerticalPosition != rect_prev.VerticalPosition ||
					rect.HorizontalPosition != rect_prev.HorizontalPosition ||
					rect.Height != rect_prev.Height ||
					rect.Width != rect_prev.Width)
				{
					return false;
				}
			}

			// object_cropping_flag ： UINT(1)   0x80
			if (compObj.ObjectCroppingFlag != compObj_prev.ObjectCroppingFlag)
			{
				return false;
			}

			// • forced_on_flag          0x40
			if (compObj.ForcedOnFlag != compObj_prev.ForcedOnFlag)
			{
				return false;
			}

			// • composition_object_horizontal_position
			// • composition_object_vertical_position
			if (compObj.CompositionPosition.VerticalPosition != compObj_prev.CompositionPosition.VerticalPosition ||
				compObj.CompositionPosition.HorizontalPosition != compObj_prev.CompositionPosition.HorizontalPosition)
			{
				return false;
			}

			// Cropping rectangles are compared only when cropping is on; both flags are already
			// known to be equal at this point.
			if (compObj.ObjectCroppingFlag)
			{
				ACroppingRect rect = compObj.CroppingRect;
				ACroppingRect rect_prev = compObj_prev.CroppingRect;

				// object_cropping_horizontal_position
				// object_cropping_vertical_position
				// object_cropping_width
				// object_cropping_height 
				if (rect.HorizontalPosition != rect_prev.HorizontalPosition ||
					rect.VerticalPosition != rect_prev.VerticalPosition ||
					rect.Width != rect_prev.Width ||
					rect.Height != rect_prev.Height)
				{
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Writes the fields Decode reads, in the same order: 8 bytes without cropping and 16 with
		/// cropping (see GetSize). As in Decode, forced_on is only used for PG streams.
		/// </summary>
		public static void Encode(SegmentManager segmentManager, CompositionObject compositionObject, byte windowID, byte[] pDst, ref ulong offset)
		{
			// • Object_id 2byte
			pDst[offset++] = (byte)(compositionObject.ObjectIDRef >> 8);
			pDst[offset++] = (byte)(compositionObject.ObjectIDRef);

			// • Window_id 1byte
			pDst[offset++] = windowID;

			// object_cropping_flag	1bit
			// forced_on_flag   1bit
			// reserved     6bit
			byte flag = 0;
			if (compositionObject.ObjectCroppingFlag)
			{
				flag |= 0x80;
			}
			if (compositionObject.ForcedOnFlag && segmentManager.StreamAsset.CodingType == CodingType.PresentionGraphics)
			{
				flag |= 0x40;
			}
			pDst[offset++] = flag;

			// • compositionImagePosition  4Byte
			CompositionPosition compPos = compositionObject.CompositionPositionDB;
			pDst[offset++] = (byte)(compPos.HorizontalPosition >> 8);
			pDst[offset++] = (byte)(compPos.HorizontalPosition);
			pDst[offset++] = (byte)(compPos.VerticalPosition >> 8);
			pDst[offset++] = (byte)(compPos.VerticalPosition);

			if (compositionObject.ObjectCroppingFlag)
			{
				// • croppedImagePosition      4Byte
				// • croppedImageWidth         2Byte
				// • croppedImageHeight        2Byte
				ACroppingRect cropping = compositionObject.CroppingRectDB;
				pDst[offset++] = (byte)(cropping.HorizontalPosition >> 8);
				pDst[offset++] = (byte)(cropping.HorizontalPosition);
				pDst[offset++] = (byte)(cropping.VerticalPosition >> 8);
				pDst[offset++] = (byte)(cropping.VerticalPosition);
				pDst[offset++] = (byte)(cropping.Width >> 8);
				pDst[offset++] = (byte)(cropping.Width);
				pDst[offset++] = (byte)(cropping.Height >> 8);
				pDst[offset++] = (byte)(cropping.Height);
			}
		}

		public static AuthAppResult Decode(CompositionObject asset, ODS.CBitAccess bitAccess, SegmentManager segmentManager, ArrayList windows)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// • Object_id 2byte
			asset.ObjectIDRef = (UInt16)bitAccess.GetValue(16);

			// The window index is read before the flag byte because that is the field order in the
			// stream.
			byte idx = (byte)bitAccess.GetValue(8);
			// • Window_id 1byte
			Window window;
			if (windows != null)
			{
				if (idx < windows.Count)
				{
					asset.WindowRef = (Window)windows[idx];
				}
				else
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidWindowIdWasFoundInCompositionObject");
					return new AuthAppResult(AuthAppResultCode.InvalidValue_WindowRef);
				}
			}
			else
			{
				window = null;
				// With no window list given, the window is resolved or created by index through
				// the segment manager.
				if (!(result = segmentManager.AddWindow(idx, ref window)).IsResultSuccess)
				{
					return result;
				}
				asset.WindowRef = window;
			}


			// object_cropping_flag	1bit
			byte flag = (byte)bitAccess.GetValue(8);
			if ((flag & 0x80) != 0)
			{
				asset.ObjectCroppingFlag = true;
			}
			else
			{
				asset.ObjectCroppingFlag = false;
			}

			// forced_on_flag   1bit
			// reserved     6bit
			if ((flag & 0x40) != 0)
			{
				// forced_on is set only for PG streams; for other coding types the asset's
				// previous value is kept when the bit is set.
				if (segmentManager.StreamAsset.CodingType == CodingType.PresentionGraphics)
				{
					asset.ForcedOnFlag = true;
				}
			}
			else
			{
				asset.ForcedOnFlag = false;
			}

			// • compositionImagePosition  4Byte
			CompositionPosition compPos;
			compPos.HorizontalPosition = (UInt16)bitAccess.GetValue(16);
			compPos.VerticalPosition = (UInt16)bitAccess.GetValue(16);

			asset.CompositionPositionDB = compPos;

			if (asset.ObjectCroppingFlag)
			{
				// • croppedImagePosition      4Byte
				// • croppedImageWidth         2Byte
				// • croppedImageHeight        2Byte
				ACroppingRect cropping;
				cropping.HorizontalPosition = (UInt16)bitAccess.GetValue(16);
				cropping.VerticalPosition = (UInt16)bitAccess.GetValue(16);
				cropping.Width = (UInt16)bitAccess.GetValue(16);
				cropping.Height = (UInt16)bitAccess.GetValue(16);
				asset.CroppingRectDB = cropping;
			}

			return result;
		}
	}

	public class ESPalette
	{
		public static void Encode(BasePalette palette, byte[] pDst, ref ulong offset)
		{
			// paletteをエンコードする目的により、パレットのテーブルの有効なデータを数える

			// パレット定義セグメント（Palette Definition Segment）
			// • palette_id				1byte
			// • palette_version_number	1byte
			// • palette_entry数個分
			#region コーディング
			// paletteの中身が入っているエントリの分、有効データをエンコードする
			for (int i = 0; i < palette.NumberOfPalette; ++i)
			{
				// palette_entry_id					uimsbf 8
				YUVPaletteEntry entry = palette[(byte)i];
				// An entry_id of 255 marks an unused slot, which is skipped so that only filled
				// entries are written.
				if (entry.entry_id != 255)
				{
					EncodePaletteEntry(entry, pDst, ref offset);
				}
			}
			#endregion
		}

		public static void EncodePaletteEntry(YUVPaletteEntry entry, byte[] pDst, ref ulong offset)
		{
			// • palette_entry_id 1byte 
			// • Y                1byte
			// • Cr               1byte
			// • Cb               1byte
			// • T                1byte
			pDst[offset++] = entry.entry_id;
			pDst[offset++] = entry.Y;
			pDst[offset++] = entry.Cr;
			pDst[offset++] = entry.Cb;
			pDst[offset++] = entry.T;
		}

		public static void DecodePaletteEntry(ref YUVPaletteEntry entry, ODS.CBitAccess bitAccess)
		{
			// • palette_entry_id  1byte 
			// • Y                 1byte
			// • Cr                1byte
			// • Cb                1byte
			// • T                 1byte
			entry.entry_id = (byte)bitAccess.GetValue(8);
			entry.Y = (byte)bitAccess.GetValue(8);
			entry.Cr = (byte)bitAccess.GetValue(8);
			entry.Cb = (byte)bitAccess.GetValue(8);
			entry.T = (byte)bitAccess.GetValue(8);
		}

		public static bool IsSame(BasePalette palette, BasePalette palette_prev)
		{
			bool result = true;

			// Checks only the current palette's table size; entries are then compared by index up
			// to EntryCount, and the IDs themselves are not compared.
			Debug.Assert(palette.YUVPalette.entries.Length == 256);

			if (palette.YUVPalette.EntryCount != palette_prev.YUVPalette.EntryCount)
			{
				return false;
			}

			for (int i = 0; i < palette.YUVPalette.EntryCount; ++i)
			{
				if (palette.YUVPalette.entries[i].Y != palette_prev.YUVPalette.entries[i].Y ||
					palette.YUVPalette.entries[i].Cr != palette_prev.YUVPalette.entries[i].Cr ||
					palette.YUVPalette.entries[i].Cb != palette_prev.YUVPalette.entries[i].Cb ||
					palette.YUVPalette.entries[i].T != palette_prev.YUVPalette.entries[i].T		)
				{
					result = false;
					break;
				}
			}

			return result;
		}
	}
}
