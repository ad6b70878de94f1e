/*
 * Finds a position for a button in a destination button overlap group. If the group already has
 * buttons, the first button's position is reused. Otherwise the video area is scanned row by row,
 * left to right, for the first point not inside a button of any other group on the page. The
 * public overload writes the result into pos, and when no free point exists it returns false and
 * leaves pos unchanged.
 */
using System.Drawing;

namespace QuareTor.Objects.Asset
{
    public abstract class IGUtil
    {
        public static bool GetNewButtonPosition(IGAsset ig, IGPage parentPage,
                                                ButtonOverlapGroup dstBog, ref ButtonPositionStruct pos)
        {
            if ((dstBog.Buttons != null) && (dstBog.Buttons.Count > 0))
            {
                ButtonPositionStruct _tmppos;
                Button _tmpbtn = (Button)dstBog.Buttons[0];
                _tmppos = _tmpbtn.GetButtonPosition();
                pos.HorizontalPosition = _tmppos.HorizontalPosition;
                pos.VerticalPosition = _tmppos.VerticalPosition;
                return true;
            }

            ushort _x = 0x00;
            ushort _y = 0x00;
            if (IGUtil.GetNewButtonPosition(ig, parentPage, dstBog, ref _x, ref _y))
            {
                pos.HorizontalPosition = _x;
                pos.VerticalPosition = _y;
            }
            else
            {
                return false;
            }

            return true;
        }

        protected static bool GetNewButtonPosition(IGAsset ig, IGPage parentPage,
                                                   ButtonOverlapGroup dstBog, ref ushort x, ref ushort y)
        {
            ushort width = 0x00, height = 0x00;

            // The scan is row-major, so the first free point is the topmost, then leftmost one.
            // With one other-group button covering 0 ≤ x < 100 and 0 ≤ y < 50, the result is (100,
            // 0). A zero VideoWidth or VideoHeight finds nothing and returns false.
            for (ushort _y = 0x00; _y < ig.VideoHeight; _y++)
            {
                for (ushort _x = 0x00; _x < ig.VideoWidth; _x++)
                {
                    if (IsHitButtonArea(parentPage, dstBog, _x, _y, ref width, ref height) == false)
                    {
                        x = _x;
                        y = _y;
                        return true;
                    }
                    x = (ushort)(x + width);
                }
            }
            return false;
        }

        protected static bool IsHitButtonArea(IGPage parentPage,
                                            ButtonOverlapGroup dstBog, ushort x, ushort y,
                                            ref ushort right, ref ushort bottom)
        {
            Rectangle _rc;
            foreach (ButtonOverlapGroup _bog in parentPage.ButtonOverlapGroup)
            {
                // Buttons of the destination group, matched by ID, are ignored, as are groups with
                // no button list; containment is half-open, so a point on a button's right or
                // bottom edge counts as free.
                if ((_bog.ID != dstBog.ID) && (_bog.Buttons != null))
                {
                    foreach (Button _btn in _bog.Buttons)
                    {
                        _rc = IGCheck.GetButtonRectangle(_btn);
                        if ((x >= _rc.Left) && (x < _rc.Right) && (y >= _rc.Top) && (y < _rc.Bottom))
                        {
                            right = (ushort)_rc.Right;
                            bottom = (ushort)_rc.Bottom;
                            return true;
                        }
                    }
                }
            }

            right = 0x00;
            bottom = 0x00;

            return false;
        }
    }
}
