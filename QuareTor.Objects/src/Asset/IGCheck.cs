/*
 * Static checks and measurements for buttons in display sets. Page and palette counts are capped
 * per display set. A button's size and rectangle come from the first image of its first non-empty
 * state, and all images of a button must share that size. Cross-group checks compare each button
 * overlap group with every later group and throw InvalidDataException with a localized message
 * when button rectangles overlap or numeric select values clash; 65535 means a button has no
 * numeric select value. Other helpers count buttons, bump page versions and pull a resized button
 * back inside the video area.
 */
namespace QuareTor.Objects.Asset {

	using System;
	using QuareTor.Common;
	using QuareTor.Common.Exceptions;
	using QuareTor.Resource;
	using System.Collections;

	/// <summary>
	/// Every member is static, and the public constructor sets up no state.
	/// </summary>
	public abstract class IGCheck {
		public IGCheck() {
		}

		/// <summary>
		/// DispaySetに対して、Pageデータを追加できるかを確認する
		/// </summary>
		/// <param name="displ">Page数を調べたいdisplay set</param>
		/// <param name="count">新規に追加したいPage数</param>
		public static bool CanAddPagesToDisplaySet(IGDisplaySet displ, int count){
			int nPageCount = 0;

			ArrayList pages = displ.Pages;
			if(pages!=null) nPageCount = pages.Count;
			
			// A missing page list counts as zero, and the total after adding may reach 255 but not
			// pass it: 250 existing plus 5 is accepted, plus 6 is rejected.
			if(nPageCount + count>255) return false;
			return true;
		}

		/// <summary>
		/// DispaySetに対して、Paletteデータを追加できるかを確認する
		/// </summary>
		/// <param name="displ">Palette数を調べたいdisplay set</param>
		/// <param name="count">新規に追加したいPalette数</param>
		public static bool CanAddPalettesToDisplaySet(IGDisplaySet displ, int count){
			int nPaletteCount = 0;

			ArrayList palettes = displ.Palettes;
			if(palettes!=null) nPaletteCount = palettes.Count;
			
			// The palette limit is one higher than the page limit: 256 in total is accepted, 257
			// is rejected.
			if(nPaletteCount + count>256) return false;
			return true;
		}

		/// <summary>
		/// ボタンのサイズを取得する
		/// </summary>
		/// <param name="btn">取得するボタン</param>
		/// <param name="nWidth">ボタンの横サイズ</param>
		/// <param name="nHeight">ボタンの縦サイズ</param>
		public static void GetButtonSize(Button btn, out int nWidth, out int nHeight){
			// Only the first normal-state image is read, with no fallback to other states, so the
			// normal state must hold at least one StillImage.
			nWidth = (int)((StillImage)btn.GetNormalStateInfo().ObjectRef[0]).Width;
			nHeight = (int)((StillImage)btn.GetNormalStateInfo().ObjectRef[0]).Height;
		}

		/// <summary>
		/// ボタンのサイズをビット数で取得する
		/// </summary>
		/// <param name="btn">取得するボタン</param>
		public static int GetButtonSizeInBits(Button btn){
			int btn_w;
			int btn_h;

			IGCheck.GetButtonSize(btn, out btn_w, out btn_h);
			// Eight bits per pixel are assumed, so a 100 by 50 button gives 100 * 50 * 8 = 40000
			// bits.
			return (btn_w * btn_h * 8);
		}

		/// <summary>
		/// ボタンサイズの確認
		/// </summary>
		/// <param name="btn">確認するボタン</param>
		public static bool CheckButtonSize(Button btn){
			// The base size comes from the first image of the first state whose list is non-null
			// and non-empty, tried in the order normal, selected, activated.
			int nButtonWidth = 0;
			int nButtonHeight = 0;

			//基準となるサイズを決める
			if(btn.GetNormalStateInfo().ObjectRef!=null &&
				btn.GetNormalStateInfo().ObjectRef.Count>0 ){
				nButtonWidth = (int)((StillImage)btn.GetNormalStateInfo().ObjectRef[0]).Width;
				nButtonHeight = (int)((StillImage)btn.GetNormalStateInfo().ObjectRef[0]).Height;
			}else if(btn.GetSelectedStateInfo().ObjectRef!=null &&
				btn.GetSelectedStateInfo().ObjectRef.Count>0 ){
				nButtonWidth = (int)((StillImage)btn.GetSelectedStateInfo().ObjectRef[0]).Width;
				nButtonHeight = (int)((StillImage)btn.GetSelectedStateInfo().ObjectRef[0]).Height;
			}else if(btn.GetActivatedStateInfo().ObjectRef!=null &&
				btn.GetActivatedStateInfo().ObjectRef.Count>0 ){
				nButtonWidth = (int)((StillImage)btn.GetActivatedStateInfo().ObjectRef[0]).Width;
				nButtonHeight = (int)((StillImage)btn.GetActivatedStateInfo().ObjectRef[0]).Height;
			}else{
				// A button with no image in any state has nothing to compare and passes.
				return true;
			}

			// normal state のサイズをチェックする
			if(checkButtonSizeOnNormalState(btn, nButtonWidth, nButtonHeight)==false)
				return false;

			// selected state のサイズをチェックする
			if(checkButtonSizeOnSelectedState(btn, nButtonWidth, nButtonHeight)==false)
				return false;

			// activated state のサイズをチェックする
			if(checkButtonSizeOnActivatedState(btn, nButtonWidth, nButtonHeight)==false)
				return false;


			return true;
		}
		/// <summary>
		/// This and the two helpers below differ only in which state list they read: a null list
		/// passes, and the first image whose width or height differs from the base size gives
		/// false.
		/// </summary>
		private static bool checkButtonSizeOnNormalState(Button btn, int baseWidth, int baseHeight){
			StillImage img = null;
			if(btn.GetNormalStateInfo().ObjectRef==null)
				return true;
			for(int i=0; i<btn.GetNormalStateInfo().ObjectRef.Count; i++){
				img = (StillImage)btn.GetNormalStateInfo().ObjectRef[i];

				if( (baseWidth!=img.Width) ||
					(baseHeight!=img.Height) )
					return false;
			}
			return true;
		}
		private static bool checkButtonSizeOnSelectedState(Button btn, int baseWidth, int baseHeight){
			StillImage img = null;
			if(btn.GetSelectedStateInfo().ObjectRef==null)
				return true;
			for(int i=0; i<btn.GetSelectedStateInfo().ObjectRef.Count; i++){
				img = (StillImage)btn.GetSelectedStateInfo().ObjectRef[i];

				if( (baseWidth!=img.Width) ||
					(baseHeight!=img.Height) )
					return false;
			}
			return true;
		}
		private static bool checkButtonSizeOnActivatedState(Button btn, int baseWidth, int baseHeight){
			StillImage img = null;
			if(btn.GetActivatedStateInfo().ObjectRef==null)
				return true;
			for(int i=0; i<btn.GetActivatedStateInfo().ObjectRef.Count; i++){
				img = (StillImage)btn.GetActivatedStateInfo().ObjectRef[i];

				if( (baseWidth!=img.Width) ||
					(baseHeight!=img.Height) )
					return false;
			}
			return true;
		}


		/// <summary>
		/// 指定された DisplaySet 群の中に存在する Button 数を数える
		/// </summary>
		public static int GetButtonQuantityInDisplaySets(ArrayList bDispSets){
			int nNumButton = 0;

			// Each entry must be an IGDisplaySet, and the result is the sum of the per-set counts.
			for(int i=0; i<bDispSets.Count; i++){
				nNumButton += IGCheck.GetButtonQuantityInDisplaySet((IGDisplaySet)bDispSets[i]);
			}

			return nNumButton;
		}

		/// <summary>
		/// 指定された DisplaySet の中に存在する Button 数を数える
		/// </summary>
		public static int GetButtonQuantityInDisplaySet(IGDisplaySet bDispSet){
			int nNumButton = 0;

			// Pages is read without a null check, so each display set passed here needs a page
			// list.
			for(int i=0; i<bDispSet.Pages.Count; i++){
				nNumButton += IGCheck.GetButtonQuantityInPage((IGPage)bDispSet.Pages[i]);
			}

			return nNumButton;
		}

		/// <summary>
		/// 指定された Page の中に存在する Button 数を数える
		/// </summary>
		public static int GetButtonQuantityInPage(IGPage bPage){
			int nNumButton = 0;

			for(int i=0; i<bPage.ButtonOverlapGroup.Count; i++){
				// The count adds the buttons of every overlap group on the page, so groups of 2
				// and 3 buttons give 5.
				nNumButton += ((ButtonOverlapGroup)bPage.ButtonOverlapGroup[i]).Buttons.Count;
			}

			return nNumButton;
		}

		/// <summary>
		/// 指定された ButtonOverlapGroup の中に存在する Button 数を返す
		/// </summary>
		public static int GetButtonQuantityInBOG(ButtonOverlapGroup bBog){
			return bBog.Buttons.Count;
		}

		/// <summary>
		/// Page の Version を返す
		/// </summary>
		/// <param name="bPrevDispSet">前のDisplaySet</param>
		/// <param name="bThisDispSet">現在のDisplaySet</param>
		/// <param name="bPagePos">Subdisplay Setの位置</param>
		public static byte GetPageVersionNumber(IGDisplaySet bPrevDispSet, IGDisplaySet bThisDispSet, byte bPagePos){
			// With no previous display set the version is 0 and no page is touched.
			if(bPrevDispSet==null) return 0;

			// bPagePos indexes both display sets, so each must have a page at that position.
			IGPage prevPage = (IGPage)bPrevDispSet.Pages[bPagePos];
			IGPage thisPage = (IGPage)bThisDispSet.Pages[bPagePos];

			// page id は同じか？
			if(prevPage.PageID == thisPage.PageID){
				// The page was updated: its version is bumped, and the caller gets the bumped value
				// the page keeps. With a stored 3, the call returns 4 and the page then holds 4.
				return ++thisPage.PageVersionNumber;
			}else{
				// A different PageID returns the stored version unchanged.
				return thisPage.PageVersionNumber;
			}
		}

		/// <summary>
		/// ButtonOverlap群がボタン重複エリアを持たないかどうか確認する
		/// </summary>
		public static void CheckButtonAreaOverlap(ArrayList bogList){
			// With fewer than two groups there is no pair to compare.
			if(bogList.Count<=1)
				return;

			// Each group is compared only with later groups, so the outer loop stops one short of
			// the end, and buttons in the same group are never compared with each other.
			for(int i=0; i<bogList.Count-1; i++){
				ButtonOverlapGroup bog = (ButtonOverlapGroup)bogList[i];
				foreach(Button b in bog.Buttons){
					// Buttonの矩形を得る
					System.Drawing.Rectangle btnRect = IGCheck.GetButtonRectangle(b);
					// A zero width means the button has no image in any state, and such a button
					// is left out of the comparison.
					if(btnRect.Width == 0)
						continue;

					for(int j=i+1; j<bogList.Count; j++){
						ButtonOverlapGroup cmpBOG = (ButtonOverlapGroup)bogList[j];
						try{
							CheckButtonAreaOverlapInThisBOG(btnRect, cmpBOG);
						}
						catch(System.Exception e){
							// The inner check names only the conflicting button, so the error is
							// wrapped again to name this group and button as well, with the inner
							// message as the third argument; any exception type is caught here.
							string tmp = string.Format(MessageResourceAccessor.GetMessage("ButtonError_MSG"), bog.Name, b.Name, e.Message);
 							throw new InvalidDataException(tmp);
						}
					}
				}
			}
		}
		private static bool CheckButtonAreaOverlapInThisBOG(System.Drawing.Rectangle rect, ButtonOverlapGroup bog){
			bool ret = true;

			foreach(Button b in bog.Buttons){
				System.Drawing.Rectangle bRect = IGCheck.GetButtonRectangle(b);
				if(bRect.Width == 0)
					continue;

				// A false result from IGPGCheck.CheckWindowArea counts as a conflict and throws,
				// so a normal return always yields true.
				bool r = IGPGCheck.CheckWindowArea(rect, bRect);
				if(r == false){
					ret = false;
					string tmp = string.Format(MessageResourceAccessor.GetMessage("ButtonError"), bog.Name, b.Name);
					throw new InvalidDataException( tmp );
				}
			}

			return ret;
		}

		/// <summary>
		/// Buttonの矩形を返す
		/// </summary>
		public static System.Drawing.Rectangle GetButtonRectangle(Button button){
			// The position comes from ButtonPositionDB, and the size uses the same state order as
			// CheckButtonSize, read through the DB properties; with no images the rectangle has
			// zero width and height.
			int L = button.ButtonPositionDB.HorizontalPosition;
			int T = button.ButtonPositionDB.VerticalPosition;

			int w = 0;
			int h = 0;
			if(button.NormalStateInfoDB.ObjectRef!=null && button.NormalStateInfoDB.ObjectRef.Count!=0){
				w = (int)((StillImage)button.NormalStateInfoDB.ObjectRef[0]).Width;
				h = (int)((StillImage)button.NormalStateInfoDB.ObjectRef[0]).Height;
			}else if(button.SelectedStateInfoDB.ObjectRef!=null && button.SelectedStateInfoDB.ObjectRef.Count!=0){
				w = (int)((StillImage)button.SelectedStateInfoDB.ObjectRef[0]).Width;
				h = (int)((StillImage)button.SelectedStateInfoDB.ObjectRef[0]).Height;
			}else if(button.ActivatedStateInfoDB.ObjectRef!=null && button.ActivatedStateInfoDB.ObjectRef.Count!=0){
				w = (int)((StillImage)button.ActivatedStateInfoDB.ObjectRef[0]).Width;
				h = (int)((StillImage)button.ActivatedStateInfoDB.ObjectRef[0]).Height;
			}

			return new System.Drawing.Rectangle(L, T, w, h);
		}

		/// <summary>
		///  Button number select value を確認する
		/// </summary>
		public static bool CheckNewButtonNumericSelectValue(ushort val, ButtonOverlapGroup parent, ArrayList bogList){
			// The value is tested for a button of parent: one group or fewer, or the value 65535,
			// always passes, and only buttons in groups with a different ID are compared.
			if(bogList.Count<=1)
				return true;
			if(val == 65535)
				return true;

			foreach(ButtonOverlapGroup bog in bogList){
				if(bog.ID != parent.ID){
					foreach(Button b in bog.Buttons){
						if( (b.ButtonNumericSelectValue != 65535) &&
							(b.ButtonNumericSelectValue == val) )
							return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Button number select value を確認する
		/// </summary>
		public static void CheckButtonNumericSelectValue(ArrayList bogList){
			if(bogList.Count<=1)
				return;


			// The same pairwise scheme as CheckButtonAreaOverlap, with buttons set to 65535
			// skipped on both sides.
			for(int i=0; i<bogList.Count-1; i++){
				ButtonOverlapGroup bog = (ButtonOverlapGroup)bogList[i];
				foreach(Button b in bog.Buttons){
					if(b.ButtonNumericSelectValue!=65535){
						for(int j=i+1; j<bogList.Count; j++){
							ButtonOverlapGroup cmpBOG = (ButtonOverlapGroup)bogList[j];
							try{
								CheckButtonNumericSelectValueInThisBOG(b.ButtonNumericSelectValue, cmpBOG);
							}
							catch(System.Exception e){
								string tmp = string.Format(MessageResourceAccessor.GetMessage("ButtonError_MSG"), bog.Name, b.Name, e.Message);
 								throw new InvalidDataException(tmp);
							}
						}
					}
				}
			}
		}
		private static void CheckButtonNumericSelectValueInThisBOG(ushort button_numeric_select_value, ButtonOverlapGroup bog){
			foreach(Button b in bog.Buttons){
				if(b.ButtonNumericSelectValue!=65535){
					if(button_numeric_select_value == b.ButtonNumericSelectValue){
						string tmp = string.Format(MessageResourceAccessor.GetMessage("ButtonError"), bog.Name, b.Name);
						throw new InvalidDataException( tmp );
					}
				}
			}
		}

		/// <summary>
		/// StillImageIDが、Buttonのいずれかのステートで使用されているかどうかを確認する
		/// </summary>
		public static bool IsButtonImageRefID(long id, Button button){
			// All three states are scanned without stopping early, and the result is true if the
			// ID appears in any of them; each state list is enumerated directly, so none may be
			// null.
			bool ret = false;
			foreach(AbstractAsset aa in button.NormalStateInfoDB.ObjectRef)
				if(aa.ID == id)	ret = true;
			foreach(AbstractAsset aa in button.SelectedStateInfoDB.ObjectRef)
				if(aa.ID == id)	ret = true;
			foreach(AbstractAsset aa in button.ActivatedStateInfoDB.ObjectRef)
				if(aa.ID == id)	ret = true;

			return ret;
		}

		/// <summary>
		/// The maximum starts at 0 and is carried through the normal, selected and activated lists;
		/// a 40-wide normal image and a 60-wide selected image give 60.
		/// </summary>
		public static uint GetButtonImageMaxWidth(Button btn){
			uint max = 0;
			ArrayList normal = btn.GetNormalStateInfo().ObjectRef;
			max = GetMaxImageWidth(max, normal);
			ArrayList selected = btn.GetSelectedStateInfo().ObjectRef;
			max = GetMaxImageWidth(max, selected);
			ArrayList activated = btn.GetActivatedStateInfo().ObjectRef;
			max = GetMaxImageWidth(max, activated);

			return max;
		}

		public static uint GetButtonImageMaxHeight(Button btn){
			uint max = 0;
			ArrayList normal = btn.GetNormalStateInfo().ObjectRef;
			max = GetMaxImageHeight(max, normal);
			ArrayList selected = btn.GetSelectedStateInfo().ObjectRef;
			max = GetMaxImageHeight(max, selected);
			ArrayList activated = btn.GetActivatedStateInfo().ObjectRef;
			max = GetMaxImageHeight(max, activated);

			return max;
		}

		/// <summary>
		/// The running maximum is passed in and returned raised to the widest image in the list,
		/// with null entries skipped.
		/// </summary>
		protected static uint GetMaxImageWidth(uint max, ArrayList list){
			foreach(StillImage img in list){
				if(img==null)	continue;
				if(img.Width>max)
					max = img.Width;
			}

			return max;
		}

		/// <summary>
		/// The running maximum is returned raised to the tallest image in the list.
		/// </summary>
		protected static uint GetMaxImageHeight(uint max, ArrayList list){
			foreach(StillImage img in list){
				if(img.Height>max)
					max = img.Height;
			}

			return max;
		}

		/// <summary>
		/// Buttonのサイズが変わった場合に、ボタンが画面から見切れる場合は
		/// ボタンの位置を変更する
		/// </summary>
		/// <param name="b">ポジションを変更するボタン</param>
		/// <param name="size">Buttonの新しいサイズ</param>
		/// <param name="videoWidth">Videoの横サイズ</param>
		/// <param name="videoHeight">Videoの縦サイズ</param>
		/// <returns>ボタンのポジションが変更された場合にはtrue、変更されなかった場合にはfalse</returns>
		public static bool CorrectButtonPositionForObjectSizeUpdate(Button b, System.Drawing.Size size, ushort videoWidth, ushort videoHeight){
			// The button is moved only when the new size fits the video and is larger in some
			// direction than every current image; if the images are already at least as tall and
			// as wide, it returns false.
			bool ret = false;

			// A size larger than the video in either direction cannot fit at any position, so
			// nothing changes.
			if((videoWidth < size.Width) || (videoHeight < size.Height))
				return ret;

			//Buttonのサイズが変わったかどうかを取得する
			if(IGCheck.GetButtonImageMaxHeight(b)>=(uint)size.Height && IGCheck.GetButtonImageMaxWidth(b)>=(uint)size.Width)
				return ret;

			//ボタンのポジションを取得
			ButtonPositionStruct pos = b.GetButtonPosition();

			//ボタンが画面から見切れるかどうか
			if(videoWidth < pos.HorizontalPosition + size.Width){
				// The right edge is placed on the video edge: with a video width of 1920, a new
				// width of 200 and a position of 1800, the sum 2000 passes 1920, so the position
				// becomes 1720.
				pos.HorizontalPosition = (ushort)(videoWidth - size.Width);
				ret = true;
			}
			// The vertical edge is handled the same way, and the new position is stored only if
			// either direction moved.
			if(videoHeight < pos.VerticalPosition + size.Height){
				pos.VerticalPosition = (ushort)(videoHeight - size.Height);
				ret = true;
			}

			//Positionの再設定
			if(ret)
				b.SetButtonPosition(pos, videoWidth, videoHeight);

			return ret;
		}

		/// <summary>
		/// StillImage が Video Descriptor に指定された範囲に収まらなければ false を返す
		/// </summary>
		public static bool IsStillImageInVideoArea(Button btn, System.Drawing.Size size, ushort videoWidth, ushort videoHeight){
			// A button counts as inside when position plus size stays within the video; exactly
			// touching the edge, as in 1720 + 200 = 1920, still returns true.
			ButtonPositionStruct pos = btn.GetButtonPosition();

			if( (pos.HorizontalPosition+size.Width >videoWidth) || 
				(pos.VerticalPosition+size.Height > videoHeight) )
				return false;
			else
				return true;
		}
	}
}
