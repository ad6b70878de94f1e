using System;
using System.Windows.Forms;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Library.ODS;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;

using MUI;

namespace QuareTor.Library.EncDec
{
	#region 列挙型

	public enum EncDecMode : int
	{
		UnKnown		= 0x00,
		Enc			= 0x01,
		Dec			= 0x02
	};

	public enum Direction : int
	{
		None		= 0x00,
		Forward		= 0x01,
		Backward	= 0x02
	};

	public enum StreamType : byte
	{
		UnKnown		= 0x00,
		Graphic		= 0x03,
		TextST		= 0x04
	};

	//< Odsフラグメントタイプ
	public enum ESSegmentType : byte
	{
		UnKnown		= 0x00,
		PDS			= 0x14,		//< パレットデータ(Palette Definition Segment)
		ODS			= 0x15,		//< インタラクティブオブジェクトデータ(Object Definition Segment)
		PCS			= 0x16,		//< プレゼンテーションコンポジションセグメント(Presentation Composition Segment)
		WDS			= 0x17,		//< ウィンドウ定義セグメント(Window Definition Segment)
		ICS			= 0x18,		//< インタラクティブコンポジションセグメント(Interactive Composition Segment)
		END			= 0x80,		//< ODSストリーム終端セグメント(End Of Display Set Segment)
		DSS			= 0x81,		//< ダイアログスタイルセグメント(Dialog Style Segment)
		DPS			= 0x82,		//< ダイアログプレゼンテーションセグメント(Dialog Presentation Segment)
		TRM			= 0xFF		//< トリックモードインフォメーションセグメント（TextST独自)
	};
	#endregion

}
