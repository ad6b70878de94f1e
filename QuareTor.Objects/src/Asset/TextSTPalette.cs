/*
 * Text subtitle palette that is built with two entries: entry_id 0x00 with T 0xff, added in the
 * constructor, and entry_id 0xfe with T 0x00, added through AddTransparentPaletteEntry. The coding
 * type passed to the base is TextSubtitle.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Library;
using QuareTor.Objects.Asset.GraphAsset;

namespace QuareTor.Objects.Asset {
	#region TextSTPalette
	[Serializable]
	public class TextSTPalette : BasePalette {
		#region Access interface
		public TextSTPalette(long lID, string strName) : base(lID, strName, CodingType.TextSubtitle) {
			ObjectType = ObjectType.TextSTPalette;
			//New palette data comes with "transparent" data by default.
			YUVPaletteEntry colorinfo = new YUVPaletteEntry();
			colorinfo.entry_id = 0x00;
			colorinfo.Y = 0xeb;
			colorinfo.Cr = 0x80;
			colorinfo.Cb = 0x80;
			colorinfo.T = 0xff;
			base.Add(colorinfo);
			AddTransparentPaletteEntry();
		}

		public void AddTransparentPaletteEntry(){
			//remove old transparent color entry
			if(FindPaletteByEntryId((int)0xfe) != -1) {
				Remove((int)0xfe); //ignore return
			}
			YUVPaletteEntry colorinfo = new YUVPaletteEntry();
			colorinfo.entry_id = 0xfe;
			colorinfo.Y = 0x10;
			colorinfo.Cr = 0x80;
			colorinfo.Cb = 0x80;
			colorinfo.T = 0x00;
			base.Add(colorinfo);
		}
		#endregion
	}
	#endregion
}
