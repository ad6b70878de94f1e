/*
 * Static geometry helpers that test and adjust windows and composition objects inside a video
 * frame, so that windows do not overlap each other and each composition object's pixels stay
 * within the window it refers to. Window rectangles come from GetWindowRect and are written back
 * with SetWindowRect. A composition object is measured by its position plus either its crop
 * rectangle, when ObjectCroppingFlag is set, or its StillImage size. Overlap tests convert both
 * sides to System.Drawing.Rectangle and report true when they do not intersect. The placement
 * methods move a newly added window or object beside an existing one, and the correction methods
 * clamp positions or shrink crop rectangles until an object fits its window.
 */
using System.Collections;
using System.Drawing;

using QuareTor.Common;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Carries no state; every member except the empty constructor is static.
	/// </summary>
	public class IGPGCheck
	{
		public IGPGCheck()
		{
		}

		#region ConvertCompositionPosition

		/// <summary>
		/// Moves a composition object when its window changes from before to after, keeping its
		/// offset as a fraction of the window size. For example, before at x=100 width 200 with the
		/// object at x=150 gives wRate 0.25, so with after at x=300 width 400 the new x is
		/// 300+400*0.25=400.
		/// </summary>
		public static void ConvertCompositionPosition(
			Window before,
			Window after,
			CompositionObject com)
		{
			// A null before, or the same window ID, leaves the position untouched; after is
			// dereferenced, so it must not be null.
			if (before == null || before.ID == after.ID)
				return;

			AWindow beforeWin = before.GetWindowRect();
			AWindow afterWin = after.GetWindowRect();

			CompositionPosition newPos = new CompositionPosition();
			// When the object did not lie legally inside the old window, scaling is skipped and
			// the object is put at the new window's top-left corner.
			if (!CheckCompositionPosition(before, com))
			{
				newPos.HorizontalPosition = afterWin.HorizontalPosition;
				newPos.VerticalPosition = afterWin.VerticalPosition;
				com.CompositionPosition = newPos;
				return;
			}

			double wRate = (double)(com.CompositionPosition.HorizontalPosition - beforeWin.HorizontalPosition)
				/ (double)beforeWin.Width;
			double hRate = (double)(com.CompositionPosition.VerticalPosition - beforeWin.VerticalPosition)
				/ (double)beforeWin.Height;
			// For these positive values the ushort cast drops the fractional part of the scaled
			// sums.
			newPos.HorizontalPosition = (ushort)(afterWin.HorizontalPosition + afterWin.Width * wRate);
			newPos.VerticalPosition = (ushort)(afterWin.VerticalPosition + afterWin.Height * hRate);
			com.CompositionPosition = newPos;
		}
		#endregion

		#region CulcAdditionWindowArea
		#region public methods
		/// <summary>
		/// Decides whether obj can be added beside the existing windows: yes when there are none,
		/// yes when there is one and CulcWindowArea manages to fit obj next to it, and no for two
		/// or more. The video height comes before the width in this signature.
		/// </summary>
		public static bool CulcAdditionWindowArea(
			Window obj,
			ArrayList windowList,
			ushort videoHeight,
			ushort videoWidth)
		{
			bool ret = false;
			if (windowList.Count == 0)
			{
				ret = true;
			}
			else if (windowList.Count == 1 && CulcWindowArea((Window)windowList[0], obj, videoHeight, videoWidth))
			{
				ret = true;
			}

			return ret;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Resizes and, if needed, moves outObj so it fits in the room inObj leaves in a width by
		/// height frame. Returns true once outObj has been adjusted, and false when both leftovers
		/// are 0 or any step throws.
		/// </summary>
		private static bool CulcWindowArea(Window inObj, Window outObj, ushort height, ushort width)
		{
			bool ret = false;

			try
			{
				AWindow inWin = inObj.GetWindowRect();
				AWindow outWin = outObj.GetWindowRect();

				// Leftover room on each axis; for example, a frame 1920 wide with inObj 1000 wide
				// leaves rCw = 920.
				ushort rRw = (ushort)(height - inWin.Height);
				ushort rCw = (ushort)(width - inWin.Width);
				// With 920 columns left and outObj 1200 wide, the width becomes 920/2 = 460. A
				// leftover of exactly 1 sets the size to 1, and a leftover bigger than outObj's
				// size leaves it unchanged.
				if (rRw >= 1 || rCw >= 1)
				{
					// Change outObj Width & Height
					if ((1 < rCw) && (rCw <= outWin.Width))
					{
						outWin.Width = (ushort)(rCw / 2);
					}
					else if (rCw == 1)
					{
						outWin.Width = 1;
					}
					// Height uses a strict less-than where width uses less-or-equal, so a leftover
					// equal to outObj's height keeps that height.
					if ((1 < rRw) && (rRw < outWin.Height))
					{
						outWin.Height = (ushort)(rRw / 2);
					}
					else if (rRw == 1)
					{
						outWin.Height = 1;
					}

					// The resized rect must be written before CheckWindowArea, which reads it back
					// through GetWindowRect.
					outObj.SetWindowRect(outWin, width, height);

					// If the windows still intersect, outObj is moved directly right of inObj. If
					// inObj ends at the frame's right edge, outObj goes to column 0 just below
					// inObj instead. The size chosen above is kept.
					if (!CheckWindowArea(inObj, outObj))
					{
						rCw = (ushort)(inWin.HorizontalPosition + inWin.Width);
						if (width - rCw == 0)
						{
							outWin.HorizontalPosition = 0;
							rRw = (ushort)(inWin.VerticalPosition + inWin.Height);
							outWin.VerticalPosition = rRw;
						}
						else
						{
							outWin.HorizontalPosition = rCw;
						}
						outObj.SetWindowRect(outWin, width, height);
					}
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}
		#endregion
		#endregion

		#region CulcAdditionCompositionArea
		#region public methods
		/// <summary>
		/// Decides whether obj can be placed among the existing composition objects. Returns true
		/// when there are none; with one or two it defers to CulcCompositionArea against a list
		/// entry; it returns false for three or more.
		/// </summary>
		public static bool CulcAdditionCompositionArea(
			CompositionObject obj,
			ArrayList compositionList,
			AWindow win)
		{
			bool ret = false;

			if (compositionList.Count == 0)
			{
				// no composition object exist.
				ret = true;
			}
			else if (compositionList.Count == 1)
			{
				// a composition object exist.
				if (CulcCompositionArea((CompositionObject)compositionList[0], obj, win))
				{
					ret = true;
				}
			}
			else if (compositionList.Count == 2)
			{
				// two composition object exist.
				CompositionObject c = obj.ID == ((CompositionObject)compositionList[0]).ID
					? (CompositionObject)compositionList[1] : (CompositionObject)compositionList[0];
				// With two entries the list is taken to include obj, so c is whichever entry has a
				// different ID; if neither matches, the first entry is used.
				if (CulcCompositionArea(c, obj, win))
				{
					ret = true;
				}
			}
			return ret;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Moves outObj next to inObj inside win when the two share pixels. Returns true only when
		/// outObj's position was set, and false when there is no room, no overlap, or a null
		/// reference makes a step throw.
		/// </summary>
		private static bool CulcCompositionArea(CompositionObject inObj, CompositionObject outObj, AWindow win)
		{
			bool ret = false;
			try
			{
				ushort w, h, x, y;
				// inObj's extent is its crop size when cropped, otherwise its full image size.
				if (!inObj.ObjectCroppingFlag)
				{
					w = (ushort)inObj.ObjectRef.Width;
					h = (ushort)inObj.ObjectRef.Height;
					x = inObj.CompositionPosition.HorizontalPosition;
					y = inObj.CompositionPosition.VerticalPosition;
				}
				else
				{
					w = inObj.CroppingRect.Width;
					h = inObj.CroppingRect.Height;
					x = inObj.CompositionPosition.HorizontalPosition;
					y = inObj.CompositionPosition.VerticalPosition;
				}
				// Room on either axis is enough to continue, but outObj is measured by its full
				// image size, not its crop.
				if (win.Height - h >= outObj.ObjectRef.Height
					|| win.Width - w >= outObj.ObjectRef.Width)
				{
					// CheckCompositionObjectPixelsOverlap returns true when the objects do not
					// intersect, so this branch runs only when they share pixels in the same
					// window.
					if (!CheckCompositionObjectPixelsOverlap(inObj, outObj))
					{
						CompositionPosition newPos = new CompositionPosition();
						// The space right of inObj is tried first, keeping the row. For example,
						// win width 1920, inObj at x=100 and 800 wide, and outObj 600 wide give
						// 1920-800-100 = 1020 >= 600, so outObj moves to x=900. Below inObj,
						// keeping the column, is the fallback.
						if (win.Width - w - x >= outObj.ObjectRef.Width
							&& win.Height >= outObj.ObjectRef.Height)
						{
							// CompositionObject right side is possible to move.
							newPos.VerticalPosition = y;
							newPos.HorizontalPosition = !inObj.ObjectCroppingFlag
								? (ushort)(x + inObj.ObjectRef.Width) : (ushort)(x + inObj.CroppingRect.Width);
							ret = true;
						}
						else if (win.Height - h - y >= outObj.ObjectRef.Height
							&& win.Width >= outObj.ObjectRef.Width)
						{
							// CompositionObject lower side is possible to move.
							newPos.VerticalPosition = !inObj.ObjectCroppingFlag
								? (ushort)(y + inObj.ObjectRef.Height) : (ushort)(y + inObj.CroppingRect.Height);
							newPos.HorizontalPosition = x;
							ret = true;
						}
						// The position is assigned only when one of the branches matched.
						if (ret)
							outObj.CompositionPosition = newPos;
					}
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}
		#endregion
		#endregion

		#region CheckWindowArea
		public static bool CheckWindowArea(Window obj1, Window obj2)
		{
			AWindow w1 = obj1.GetWindowRect();
			AWindow w2 = obj2.GetWindowRect();
			Rectangle rect1 = new Rectangle((int)w1.HorizontalPosition, (int)w1.VerticalPosition, (int)w1.Width, (int)w1.Height);
			Rectangle rect2 = new Rectangle((int)w2.HorizontalPosition, (int)w2.VerticalPosition, (int)w2.Width, (int)w2.Height);
			return CheckWindowArea(rect1, rect2);
		}

		/// <summary>
		/// Rectangle.IntersectsWith counts only shared area, so rectangles that merely touch, such
		/// as (0,0,100,100) and (100,0,50,50), give true.
		/// </summary>
		public static bool CheckWindowArea(Rectangle rect1, Rectangle rect2)
		{
			bool ret = false;

			if (!rect1.IntersectsWith(rect2))
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Compares obj with the other window of its PGEpoch or EffectSequence. With fewer than two
		/// windows, or any other parent type, there is nothing to compare and the result is true.
		/// </summary>
		public static bool CheckWindowArea(Window obj, AbstractAsset parent)
		{
			bool ret = false;

			Window compObj = null;
			if (parent is PGEpoch)
			{
				PGEpoch epo = (PGEpoch)parent;
				if (epo.Windows.Count > 1)
				{
					// If the first window is obj the second is compared, otherwise the first;
					// windows past the second are not looked at.
					int idx = ((Window)epo.Windows[0]).ID == obj.ID ? 1 : 0;
					compObj = (Window)epo.Windows[idx];
				}
			}
			else if (parent is EffectSequence)
			{
				EffectSequence eff = (EffectSequence)parent;
				if (eff.Windows.Count > 1)
				{
					int idx = ((Window)eff.Windows[0]).ID == obj.ID ? 1 : 0;
					compObj = (Window)eff.Windows[idx];
				}
			}
			if (compObj == null)
			{
				ret = true;
			}
			else
			{
				ret = CheckWindowArea(obj, compObj);
			}

			return ret;
		}

		/// <summary>
		/// After a window move, checks that every composition object under the parent which refers
		/// to obj still lies inside it, stopping at the first that does not. Unknown parent types
		/// give false.
		/// </summary>
		public static bool CheckWindowMovement(Window obj, AbstractAsset parent)
		{
			if (parent is PGEpoch)
			{
				PGEpoch comSeq = (PGEpoch)parent;
				for (int iSet = 0; iSet < comSeq.DisplaySets.Count; iSet++)
				{
					PGDisplaySet dSet = (PGDisplaySet)comSeq.DisplaySets[iSet];
					for (int iCom = 0; iCom < dSet.CompositionObject.Count; iCom++)
					{
						CompositionObject cObj = (CompositionObject)dSet.CompositionObject[iCom];
						// PGEpoch objects without a still image pass this check unconditionally.
						if (!CheckCompositionPosition(obj, cObj))
						{
							return false;
						}
					}
				}

			}
			else if (parent is EffectSequence)
			{
				EffectSequence effSeq = (EffectSequence)parent;
				for (int iEff = 0; iEff < effSeq.Effects.Count; iEff++)
				{
					Effect effect = (Effect)effSeq.Effects[iEff];
					for (int iCom = 0; iCom < effect.CompositionObjects.Count; iCom++)
					{
						CompositionObject cObj = (CompositionObject)effect.CompositionObjects[iCom];
						// The _IG variant also tests objects without a still image, requiring only
						// their position to lie inside the window.
						if (!CheckCompositionPosition_IG(obj, cObj))
						{
							return false;
						}
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same check as the overload above, except that composition objects whose ID is listed in
		/// noCheckList are skipped.
		/// </summary>
		public static bool CheckWindowMovement(Window obj, AbstractAsset parent, ArrayList noCheckList)
		{
			if (parent is PGEpoch)
			{
				PGEpoch comSeq = (PGEpoch)parent;
				for (int iSet = 0; iSet < comSeq.DisplaySets.Count; iSet++)
				{
					PGDisplaySet dSet = (PGDisplaySet)comSeq.DisplaySets[iSet];
					for (int iCom = 0; iCom < dSet.CompositionObject.Count; iCom++)
					{
						CompositionObject cObj = (CompositionObject)dSet.CompositionObject[iCom];
						bool bNoCheckTarget = true;
						// foreach unboxes each entry as long, so noCheckList must hold boxed long
						// values; an entry of another type throws InvalidCastException. The scan
						// runs over the whole list even after a match.
						foreach (long l in noCheckList)
						{
							if (l == cObj.ID)
							{
								bNoCheckTarget = false;
							}
						}
						if ((bNoCheckTarget == true)
							&& (!CheckCompositionPosition(obj, cObj)))
						{
							return false;
						}
					}
				}

			}
			else if (parent is EffectSequence)
			{
				EffectSequence effSeq = (EffectSequence)parent;
				for (int iEff = 0; iEff < effSeq.Effects.Count; iEff++)
				{
					Effect effect = (Effect)effSeq.Effects[iEff];
					for (int iCom = 0; iCom < effect.CompositionObjects.Count; iCom++)
					{
						CompositionObject cObj = (CompositionObject)effect.CompositionObjects[iCom];
						bool bNoCheckTarget = true;
						foreach (long l in noCheckList)
						{
							if (l == cObj.ID)
							{
								bNoCheckTarget = false;
							}
						}
						if ((bNoCheckTarget == true)
							&& (!CheckCompositionPosition_IG(obj, cObj)))
						{
							return false;
						}
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// This method checks whether a WINDOW has legal position of its interior element.
		/// </summary>
		/// <param name="obj">Window object</param>
		/// <param name="com">CompositionObject object which has a reference of obj as Parameter WINDOW</param>
		public static bool CheckCompositionPosition(Window obj, CompositionObject com)
		{
			// True unless com refers to obj and has a still image; in that case the result comes
			// from CheckCompositionObjectPixelsInsideWindow. A null com passes.
			bool ret = true;

			obj.GetWindowRect();
			if (com != null
				&& com.WindowRef != null && com.ObjectRef != null
				&& com.WindowRef.ID == obj.ID)
			{
				ret = CheckCompositionObjectPixelsInsideWindow(com.CompositionPosition, com.ObjectCroppingFlag, com.ObjectRef, obj, com.CroppingRect);
			}

			return ret;
		}

		/// <summary>
		/// This method checks whether a WINDOW has legal position of its interior element.
		/// </summary>
		/// <param name="obj">Window object</param>
		/// <param name="com">CompositionObject object which has a reference of obj as Parameter WINDOW</param>
		public static bool CheckCompositionPosition_IG(Window obj, CompositionObject com)
		{
			// Differs only in not requiring an ObjectRef: an imageless object is judged by its
			// top-left point alone.
			bool ret = true;

			obj.GetWindowRect();
			if (com != null
				&& com.WindowRef != null
				&& com.WindowRef.ID == obj.ID)
			{
				ret = CheckCompositionObjectPixelsInsideWindow(com.CompositionPosition, com.ObjectCroppingFlag, com.ObjectRef, obj, com.CroppingRect);
			}

			return ret;
		}
		#endregion

		#region CheckCompositionObjectPixelsOverlap
		/// <summary>
		/// True means the two do not share pixels. Objects without a window, or in different
		/// windows, give true, and false comes only from two intersecting rectangles in the same
		/// window.
		/// </summary>
		public static bool CheckCompositionObjectPixelsOverlap(CompositionObject compObj1, CompositionObject compObj2)
		{
			if (compObj1.WindowRef == null || compObj2.WindowRef == null)
				return true;
			if (compObj1.WindowRef.ID != compObj2.WindowRef.ID)
				return true;
			Rectangle rect1 = GetCompObjRectangle(compObj1);
			Rectangle rect2 = GetCompObjRectangle(compObj2);
			return CheckWindowArea(rect1, rect2);
		}

		/// <summary>
		/// Builds the object's rectangle at its composition position, sized by its crop when
		/// cropped, else by its image, else 0 by 0.
		/// </summary>
		public static Rectangle GetCompObjRectangle(CompositionObject compObj)
		{
			int x = 0;
			int y = 0;
			int w = 0;
			int h = 0;
			if (!compObj.ObjectCroppingFlag)
			{
				x = compObj.CompositionPosition.HorizontalPosition;
				y = compObj.CompositionPosition.VerticalPosition;
				if (compObj.ObjectRef != null)
				{
					w = (int)compObj.ObjectRef.Width;
					h = (int)compObj.ObjectRef.Height;
				}
				else
				{
					w = 0;
					h = 0;
				}
			}
			else
			{
				x = compObj.CompositionPosition.HorizontalPosition;
				y = compObj.CompositionPosition.VerticalPosition;
				w = compObj.CroppingRect.Width;
				h = compObj.CroppingRect.Height;
			}
			return new Rectangle(x, y, w, h);
		}

		/// <summary>
		/// Same as above, but the position and crop are passed in rather than read from obj;
		/// Rectangle.Empty as cropRect means uncropped.
		/// </summary>
		public static Rectangle GetCompObjRectangle(CompositionObject obj, Point pos, Rectangle cropRect)
		{
			int x = 0;
			int y = 0;
			int w = 0;
			int h = 0;
			if (cropRect == Rectangle.Empty)
			{
				x = pos.X;
				y = pos.Y;
				StillImage still =  obj.ObjectRef;
				if (still != null)
				{
					w = (int)still.Width;
					h = (int)still.Height;
				}
				else
				{
					w = 0;
					h = 0;
				}
			}
			else
			{
				x = pos.X;
				y = pos.Y;
				w = cropRect.Width;
				h = cropRect.Height;
			}
			return new Rectangle(x, y, w, h);
		}
		#endregion

		#region CheckCompositionObjectPixelsInsideWindow
		public static bool CheckCompositionObjectPixelsInsideWindow(CompositionObject compObj)
		{
			return CheckCompositionObjectPixelsInsideWindow(compObj.CompositionPosition, compObj.ObjectCroppingFlag, compObj.ObjectRef, compObj.WindowRef, compObj.CroppingRect);
		}

		public static bool CheckCompositionObjectPixelsInsideWindow(int x, int y, CompositionObject compObj)
		{
			return CheckCompositionObjectPixelsInsideWindow(new CompositionPosition() { HorizontalPosition = (ushort)x, VerticalPosition = (ushort)y }, compObj.ObjectCroppingFlag, compObj.ObjectRef, compObj.WindowRef, compObj.CroppingRect);
		}

		/// <summary>
		/// Tests that the object's top-left point lies inside win and that its far edges do not
		/// pass win's right and bottom; a null window fails.
		/// </summary>
		public static bool CheckCompositionObjectPixelsInsideWindow(
			CompositionPosition pos,
			bool cropFlag,
			StillImage image,
			Window win,
			ACroppingRect crop)
		{
			if (win == null)
			{
				return false;
			}
			uint horPix = 0;
			uint vertPix = 0;
			AWindow w = win.GetWindowRect();
			if (image == null)
			{
				// Both window edges are inclusive here, so a point exactly at x + Width still
				// counts as inside.
				if (pos.HorizontalPosition >= w.HorizontalPosition
					&& pos.HorizontalPosition <= (w.HorizontalPosition + w.Width)
					&& pos.VerticalPosition >= w.VerticalPosition
					&& pos.VerticalPosition <= (w.VerticalPosition + w.Height))
				{
					return true;
				}
				return false;
			}
			if (!cropFlag)
			{
				if (pos.HorizontalPosition >= w.HorizontalPosition
					&& pos.HorizontalPosition <= (w.HorizontalPosition + w.Width)
					&& pos.VerticalPosition >= w.VerticalPosition
					&& pos.VerticalPosition <= (w.VerticalPosition + w.Height))
				{
					// The far edge is position plus image size, or plus crop size when cropped;
					// for example, at x=150 with width 150 it is 300.
					horPix = (uint)(pos.HorizontalPosition + image.Width);
					vertPix = (uint)(pos.VerticalPosition + image.Height);
				}
				else
				{
					return false;
				}
			}
			else
			{
				if (pos.HorizontalPosition >= w.HorizontalPosition
					&& pos.HorizontalPosition <= (w.HorizontalPosition + w.Width)
					&& pos.VerticalPosition >= w.VerticalPosition
					&& pos.VerticalPosition <= (w.VerticalPosition + w.Height))
				{
					horPix = (uint)pos.HorizontalPosition + (uint)crop.Width;
					vertPix = (uint)pos.VerticalPosition + (uint)crop.Height;
				}
				else
				{
					return false;
				}
			}
			// The extent test reads WindowRectDB rather than the rect from GetWindowRect, and the
			// sums are widened to ulong so they cannot wrap. With a window at x=100 and width 200,
			// winRight is 300, so an object ending at 300 fits and one ending at 301 does not.
			ulong winRight = (ulong)(win.WindowRectDB.HorizontalPosition) + (ulong)(win.WindowRectDB.Width);
			ulong winBottom = (ulong)(win.WindowRectDB.VerticalPosition) + (ulong)(win.WindowRectDB.Height);
			if (horPix <= winRight && vertPix <= winBottom)
			{
				return true;
			}

			return false;
		}

		#endregion

		/// <summary>
		/// Correct the composition position so that it lies within its WINDOW
		/// </summary>
		private static bool CorrectCompositionPosition(System.Drawing.Rectangle rect,
			ref CompositionPosition pos, CompositionObject obj)
		{
			// Clamps rect's top-left to non-negative values, copies it into pos, then pulls pos
			// into obj's window. Returns true if any value changed; without a window only the zero
			// clamp applies.
			bool bRet = false;

			if (rect.Left < 0)
			{
				rect.X = 0;
				bRet = true;
			}
			if (rect.Top < 0)
			{
				rect.Y = 0;
				bRet = true;
			}

			pos.HorizontalPosition = (ushort)rect.Left;
			pos.VerticalPosition = (ushort)rect.Top;

			if (obj != null && obj.WindowRef != null)
			{
				AWindow win = obj.WindowRef.GetWindowRect();

				// Without an image, only the point is kept inside, in the range x to x+Width-1.
				if (obj.ObjectRef == null)
				{
					// Inner Still image has not been associated.
					if (pos.HorizontalPosition < win.HorizontalPosition)
					{
						pos.HorizontalPosition = win.HorizontalPosition;
						bRet = true;
					}
					if (pos.HorizontalPosition > (win.HorizontalPosition + win.Width - 1))
					{
						pos.HorizontalPosition = (ushort)(win.HorizontalPosition + win.Width - 1);
						bRet = true;
					}
					if (pos.VerticalPosition < win.VerticalPosition)
					{
						pos.VerticalPosition = win.VerticalPosition;
						bRet = true;
					}
					if (pos.VerticalPosition > (win.VerticalPosition + win.Height - 1))
					{
						pos.VerticalPosition = (ushort)(win.VerticalPosition + win.Height - 1);
						bRet = true;
					}
				}
				else if (!obj.ObjectCroppingFlag)
				{
					// Inner Still image has not been cropped.
					if (pos.HorizontalPosition < win.HorizontalPosition)
					{
						pos.HorizontalPosition = win.HorizontalPosition;
						bRet = true;
					}
					// The right-edge clamp runs after the left one. For example, with a window at
					// x=100 width 200, a 50-wide image at x=280 ends at 330 > 300, so x becomes
					// 250.
					if ((pos.HorizontalPosition + (ushort)obj.ObjectRef.Width)
						> (win.HorizontalPosition + win.Width))
					{
						pos.HorizontalPosition = (ushort)(win.HorizontalPosition + win.Width
							- (ushort)obj.ObjectRef.Width);
						bRet = true;
					}
					if (pos.VerticalPosition < win.VerticalPosition)
					{
						pos.VerticalPosition = win.VerticalPosition;
						bRet = true;
					}
					if ((pos.VerticalPosition + (ushort)obj.ObjectRef.Height)
						> (win.VerticalPosition + win.Height))
					{
						pos.VerticalPosition = (ushort)(win.VerticalPosition + win.Height
							- (ushort)obj.ObjectRef.Height);
						bRet = true;
					}
				}
				else
				{
					// Inner Still image has been cropped.
					if (pos.HorizontalPosition < win.HorizontalPosition)
					{
						pos.HorizontalPosition = win.HorizontalPosition;
						bRet = true;
					}
					// Same clamps as the uncropped branch, using the crop size instead of the
					// image size.
					if ((pos.HorizontalPosition + obj.CroppingRect.Width)
						> (win.HorizontalPosition + win.Width))
					{
						pos.HorizontalPosition = (ushort)(win.HorizontalPosition + win.Width
							- obj.CroppingRect.Width);
						bRet = true;
					}
					if (pos.VerticalPosition < win.VerticalPosition)
					{
						pos.VerticalPosition = win.VerticalPosition;
						bRet = true;
					}
					if ((pos.VerticalPosition + obj.CroppingRect.Height)
						> (win.VerticalPosition + win.Height))
					{
						pos.VerticalPosition = (ushort)(win.VerticalPosition + win.Height
							- obj.CroppingRect.Height);
						bRet = true;
					}
				}
			}

			return bRet;
		}

		/// <summary>
		/// Fits a composition object proposed at rect into its window. If it misses the window
		/// entirely, it is moved via CorrectCompositionPosition. If it overlaps only partly, it
		/// stays at rect's top-left and its crop is shrunk to the visible part. Returns true when a
		/// clamp or crop change happened; a null object or window returns false with pos untouched.
		/// </summary>
		public static bool CorrectCompositionObject(System.Drawing.Rectangle rect, ref
			CompositionPosition pos, CompositionObject obj)
		{
			bool bRet = false;
			if (obj == null)
			{
				return bRet;
			}

			if (obj.WindowRef == null)
			{
				return bRet;
			}

			if (rect.Left < 0)
			{
				rect.X = 0;
				bRet = true;
			}
			if (rect.Top < 0)
			{
				rect.Y = 0;
				bRet = true;
			}

			Rectangle compRect;
			// The object's extent is its image or crop size at rect's top-left; without an image,
			// rect's own size is used.
			if (obj.ObjectRef == null)
			{
				// StillImage has not been associated.
				compRect = rect;
			}
			else if (!obj.ObjectCroppingFlag)
			{
				// StillImage has not been cropped.
				compRect = new Rectangle(rect.Left, rect.Top, (int)obj.ObjectRef.Width, (int)obj.ObjectRef.Height);
			}
			else
			{
				// StillImage has been cropped.
				compRect = new Rectangle(rect.Left, rect.Top, (int)obj.CroppingRect.Width, (int)obj.CroppingRect.Height);
			}
			AWindow win = obj.WindowRef.GetWindowRect();
			Rectangle winRect = new Rectangle((int)win.HorizontalPosition, (int)win.VerticalPosition, (int)win.Width, (int)win.Height);

			ACroppingRect newCrop;
			if (!winRect.IntersectsWith(compRect))
			{
				// CompositionObject lies outside the Window.
				bRet = CorrectCompositionPosition(rect, ref pos, obj);
			}
			else
			{
				// CompositionObject overlaps the Window.
				if (!CheckCompositionObjectPixelsInsideWindow(rect.Left, rect.Top, obj))
				{
					// Keeps only the part inside the window; for example, a window
					// (100,100,200,200) and a 100x100 image at (250,120) leave (250,120,50,100).
					compRect.Intersect(winRect);

					newCrop = new ACroppingRect();
					// For an uncropped image, the crop offset is how far the visible part starts
					// from rect's corner, (0,0) in the example. A cropped image keeps its old
					// offset, and only its width and height shrink.
					if (!obj.ObjectCroppingFlag)
					{
						// StillImage has not been cropped.
						newCrop.HorizontalPosition = (ushort)(compRect.Left - rect.Left);
						newCrop.VerticalPosition = (ushort)(compRect.Top - rect.Top);
					}
					else
					{
						// StillImage has been cropped.
						newCrop.HorizontalPosition = obj.CroppingRect.HorizontalPosition;
						newCrop.VerticalPosition = obj.CroppingRect.VerticalPosition;
					}
					newCrop.Width = (ushort)compRect.Width;
					newCrop.Height = (ushort)compRect.Height;
					// With the flag set, later checks measure the object by this crop instead of
					// the full image.
					obj.ObjectCroppingFlag = true;
					obj.CroppingRect = newCrop;
					bRet = true;
				}

				// pos gets rect's top-left in every overlapping case, including when a crop was
				// made.
				pos.HorizontalPosition = (ushort)rect.Left;
				pos.VerticalPosition = (ushort)rect.Top;
			}

			return bRet;
		}

		/// <summary>
		/// Moves rect, without resizing it, into a videoW by videoH frame. Negative coordinates go
		/// to 0, then an edge past the frame is pulled back; for example, videoW 1920 with X=1800
		/// and Width=200 gives X=1720.
		/// </summary>
		public static Rectangle CorrectWindowPos(Rectangle rect, ushort videoW, ushort videoH)
		{
			if (rect.X < 0)
			{
				rect.X = 0;
			}
			if (rect.Y < 0)
			{
				rect.Y = 0;
			}
			if (rect.X + rect.Width > videoW)
			{
				rect.X = videoW - rect.Width;
			}
			if (rect.Y + rect.Height > videoH)
			{
				rect.Y = videoH - rect.Height;
			}

			return rect;
		}

		/// <summary>
		/// Shrinks rect instead of moving it. A negative X cuts the overhang off the width;
		/// otherwise the width is capped at videoW - X. For example, X=-30 and Width=200 give X=0
		/// and Width=170, and X=1800 with Width=200 in a 1920 frame gives Width=120. Height is
		/// handled the same way.
		/// </summary>
		public static Rectangle CorrectWindowSize(Rectangle rect, ushort videoW, ushort videoH)
		{
			if (rect.X < 0)
			{
				rect.Width = rect.Width + rect.X;
				rect.X = 0;
			}
			else
			{
				if (rect.Width > (videoW - rect.X))
				{
					rect.Width = (ushort)(videoW - rect.X);
				}
			}
			if (rect.Y < 0)
			{
				rect.Height = rect.Height + rect.Y;
				rect.Y = 0;
			}
			else
			{
				if (rect.Height > (videoH - rect.Y))
				{
					rect.Height = (ushort)(videoH - rect.Y);
				}
			}

			return rect;
		}

		/// <summary>
		/// Adjusts com after its still image changes to size. A crop larger than the new image is
		/// replaced, and a crop or image reaching outside the window is cut to the visible part,
		/// setting the cropping flag. Returns true when the crop changed.
		/// </summary>
		public static bool CorrectCompositionObjectForObjectRefResize(
			CompositionObject com,
			Size size)
		{
			bool bRet = false;
			AWindow win = new AWindow();
			Rectangle winRect = new Rectangle();
			Rectangle comRect = new Rectangle();
			ACroppingRect newCrop;
			if (com.ObjectCroppingFlag)
			{
				// The replacement crop covers the whole new size, and its offsets are left as a
				// fresh ACroppingRect has them.
				if ((com.CroppingRect.Height > (ushort)size.Height)
					|| (com.CroppingRect.Width > (ushort)size.Width))
				{
					// CroppingRectangle protrudes on the resized still image.
					newCrop = new ACroppingRect();
					newCrop.Width = (ushort)size.Width;
					newCrop.Height = (ushort)size.Height;
					com.CroppingRect = newCrop;
					bRet = true;
				}
				else if (!CheckCompositionObjectPixelsInsideWindow(com))
				{
					// CroppingRectangle protrudes on the Window.
					win = com.WindowRef.GetWindowRect();
					winRect = new Rectangle((int)win.HorizontalPosition,
						(int)win.VerticalPosition,
						(int)win.Width,
						(int)win.Height);
					// The old crop is intersected here, so the new crop keeps its offset into the
					// still image and is never larger than the old one.
					comRect = new Rectangle(
						(int)com.CompositionPosition.HorizontalPosition,
						(int)com.CompositionPosition.VerticalPosition,
						(int)com.CroppingRect.Width,
						(int)com.CroppingRect.Height);
					comRect.Intersect(winRect);

					newCrop = new ACroppingRect();
					// The crop offset moves by as much as the visible edge moved; for example,
					// crop x 10, object at x=50 and window at x=100 give 10+100-50 = 60.
					newCrop.HorizontalPosition = (ushort)(com.CroppingRect.HorizontalPosition + comRect.Left - com.CompositionPosition.HorizontalPosition);
					newCrop.VerticalPosition = (ushort)(com.CroppingRect.VerticalPosition + comRect.Top - com.CompositionPosition.VerticalPosition);
					newCrop.Width = (ushort)comRect.Width;
					newCrop.Height = (ushort)comRect.Height;
					com.CroppingRect = newCrop;
					bRet = true;
				}
			}
			else
			{
				// Uncropped objects are measured by ObjectRef's current size; the size argument is
				// not used in this branch.
				if (!CheckCompositionObjectPixelsInsideWindow(com))
				{
					// CompositionObject protrudes given Window.
					win = com.WindowRef.GetWindowRect();
					winRect = new Rectangle((int)win.HorizontalPosition,
						(int)win.VerticalPosition,
						(int)win.Width,
						(int)win.Height);
					comRect = new Rectangle(
						(int)com.CompositionPosition.HorizontalPosition,
						(int)com.CompositionPosition.VerticalPosition,
						(int)com.ObjectRef.Width,
						(int)com.ObjectRef.Height);
					comRect.Intersect(winRect);

					newCrop = new ACroppingRect();
					// Offsets are relative to the object's position, as in
					// CorrectCompositionObject.
					newCrop.HorizontalPosition = (ushort)(comRect.Left - com.CompositionPosition.HorizontalPosition);
					newCrop.VerticalPosition = (ushort)(comRect.Top - com.CompositionPosition.VerticalPosition);
					newCrop.Width = (ushort)comRect.Width;
					newCrop.Height = (ushort)comRect.Height;
					com.ObjectCroppingFlag = true;
					com.CroppingRect = newCrop;
					bRet = true;
				}
			}

			return bRet;
		}
	}
}
