using System;
using System.Xml.Serialization;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// IGPGAsset에서 사용하는 Palette을 표현한 Class.
	/// </summary>
	[Serializable]
	public class IGPGPalette : BasePalette
	{	
		/// <summary>
		/// IGPGPalette2개가 InObjectDefinition에 XML로 encoding될 수 있으므로
		/// 이를 구별하기 위한 Palette ID.
		/// </summary>
		private ushort m_bPalID = 0;

		/// <summary>
		/// Palette Version Number
		/// </summary>
		private byte m_bPaletteVerNum = 0;
		
		/// <summary>
		/// IGPGPalette을 초기화함.
		/// </summary>
		public IGPGPalette(long lID, String strName) : base(lID, strName, CodingType.InteractiveGraphics)
		{	
			// Overrides the ObjectType set by the base constructors.
			this.ObjectType = ObjectType.IGPGPalette;
		}

		/// <summary>
		/// 맴버 변수 m_bPalID에 값을 설정하고, 그값을 읽어들이는 프로터빝.
		/// 한 IGPGAsset에 팔레트를 2개 사용하는 경우가 있을 수 있으므로
		/// 이 ID로 구별함.이 값이 DB의 IGPG_PALETTEPAGE Table의 m_bPalID 칼럼에 저장됨.
		/// setter에서 이 m_bPalID를 Inout Object Definitiond의 Palette ID로 COMPLETION_SEGMENT COMMON DEFINE에 저장함.
		/// </summary>
		public ushort PaletteID
		{
			get
			{
				return m_bPalID;
			}
			set
			{
				// Two palettes in one asset should use different IDs here.
				m_bPalID = value;
			}
		}

		/// <summary>
		/// m_bPaletteVerNum 멤버에 설정함.
		/// </summary>
		/// <param name="bPaletteVerNum">0 ~ 255</param>
		public void SetPaletteVersionNumber(byte bPaletteVerNum)
		{
			m_bPaletteVerNum = bPaletteVerNum;
		}

		/// <summary>
		/// m_bPaletteVerNum 멤버에서 읽음.
		/// </summary>
		/// <returns></returns>
		public byte GetPaletteVersionNumber()
		{
			return m_bPaletteVerNum;
		}

		/// <summary>
		/// Dataset Version Number
		/// </summary>
		public byte PaletteVersionNumberDB
		{
			// The DB path uses the same field as the get and set methods.
			get	{	return m_bPaletteVerNum;	}
			set { m_bPaletteVerNum = value;	}
		}
	}
}
