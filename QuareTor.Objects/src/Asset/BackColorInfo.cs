using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// PGASet에서 사용하는 Background 정보.
	/// Player 파일이 Background 이미지 파일을 참조할 때와 이미지 없이 형광색을 배경으로 사용할 때(참조정보 없이 이미지 없음만 정보로 있는 경우)에 PGASet은 background frame이라 부르고,
	/// IGPGAsset에서는 background asset, background image라고 부른다.
	/// </summary>
	[Serializable]
	public class BackColorInfo
	{
		/// <summary>
		/// Background Image 없이 형광색(0xFF, 203, 98, 138)으로 표현하거나, Image영역의 모든 픽셀을 설정된 backcolor Yuv값으로 설정.
		/// </summary>
		private YUVPaletteEntry				m_backColor;
		
		/// <summary>
		/// ambigious timestamp를 이 값으로 설정할 때, 
		///  각 파일에 정의된 방식으로 파일을 생성하는 쪽에 판단할 수 있는 시간을 미리 정해져야한다.
		/// 이 시간은 '-1'을 제외한다.	// PTS의 정의에 의해 background가 화면에 계산된 시점까지 제한한다.
		/// core.pes에 나오는 PTS값이 broadcasting시작 시간으로 하고 이 값이 ambigious timestamp로 default로 사용된다.
		/// 01.25 ambigious timestamp는 없고, SetPTS라는 새 값을 만들어서 사용한다.
		/// 이값은 0보다 큰 값으로 한다.
		/// </summary>
		private UInt64						m_SetPTS;

		private UInt64						m_DefaultPTS;
				
		/// <summary>
		/// Background Image의 형태.(video의 reference frame인지 still image asset frame인지를 나타낸다.)
		/// </summary>
		private BackColorImageType			m_ImageType = BackColorImageType.None;

		/// <summary>
		/// Background image의 이름. 같은 이름이 있는지 비교해서 default를 찾을 때 사용.
		///</summary>
		private string						m_ImageName = null;
		
		/// <summary>
		/// Still Image Asset을 참조
		/// </summary>
		private StillImage					m_ImageRef	= null;

		/// <summary>
		/// Video(Audio는 제외)를 참조.
		/// </summary>
		private VideoAsset					m_VideoRef	= null;

		/// <summary>
		/// IGPGBackground Class 초기화.
		/// </summary>
		public BackColorInfo()
		{
			// The default is the keying colour with T set to 255.
			m_backColor = new YUVPaletteEntry();
			//Keying Color로 설정함.
			m_backColor.Y = 203;
			m_backColor.Cr = 98;
			m_backColor.Cb = 138;
			m_backColor.T = 255;
		}

		/// <summary>
		/// Texture가 없을 때 backbackColor값을 이용한다.
		/// </summary>
		public YUVPaletteEntry BackColor
		{
			get 
			{
				return m_backColor; 
			}
			set 
			{ 
				m_backColor = value;
			}
		}

		/// <summary>
		/// Background Image의 형태
		/// </summary>
		public BackColorImageType ImageType
		{
			get {return m_ImageType;}
			set {m_ImageType = value;}
		}

		/// <summary>
		/// Still Image Asset 참조 프로퍼티
		/// </summary>
		public StillImage	StillImageRef
		{
			get {return m_ImageRef;}
			set {m_ImageRef = value;}
		}

		/// <summary>
		/// Video(Audio는 제외) 참조 프로퍼티
		/// </summary>
		public VideoAsset	VideoRef
		{
			get {return m_VideoRef;}
			set {m_VideoRef = value;}
		}

		/// <summary>
		/// Background Image 이름 프로퍼티
		/// </summary>
		public string ImageName
		{
			get {return m_ImageName;}
			set {m_ImageName = value;}
		}
	
		/// <summary>
		/// ambigious timestamp를 이 값으로 설정할 때, 
		///  각 파일에 정의된 방식으로 파일을 생성하는 쪽에 판단할 수 있는 시간을 미리 정해져야한다.
		/// 이 시간은 '-1'을 제외한다.	// PTS의 정의에 의해 background가 화면에 계산된 시점까지 제한한다.
		/// core.pes에 나오는 PTS값이 broadcasting시작 시간으로 하고 이 값이 ambigious timestamp로 default로 사용된다.
		/// </summary>
		public UInt64 SetPTS
		{
			get {return m_SetPTS;}
			set {
				m_SetPTS = value;
			}
		}
		
		public UInt64 DefaultPTS
		{
			get {return m_DefaultPTS;}
			set 
			{
				m_DefaultPTS = value;
			}
		}		
				
		/// <summary>
		/// 이 클래스의 멤버에 세팅함.
		/// </summary>
		/// <param name="asset">BackgroundImage</param>
		/// <param name="time">시간 변환에 사용하는 멤버(LIBRARY/ODSLib/TIMECONV.H를 쓰는 방법으로 구현)를 가진 클래스.</param>
		public void SetImageInfo(AbstractAsset asset, ConvertTime time)
		{
			// Only Video and StillImage set a type and reference; any other asset type keeps the
			// previous type and references.
			switch(asset.ObjectType)
			{
				case ObjectType.Video:
					m_ImageType = BackColorImageType.VideoAsset;
					m_VideoRef = (VideoAsset)asset;
					break;
				case ObjectType.StillImage:
					m_ImageType = BackColorImageType.StillImageAsset;
					m_ImageRef = (StillImage) asset;
					break;
			}
	
			// The name is taken even when the asset type is not recognised.
			m_ImageName = asset.Name;
		}
		/// <summary>
		/// 파일에 이미지 파일의 name을 쓸 때, 이미지 asset예 대한 정보를 갖고있어야 할 때, 이 함수를 호출.
		/// </summary>
		/// <returns>Background image Asset의 이미지 종류(Still image/Video)에 맞는 Name을 리턴</returns>
		public string GetImageName()
		{
			// Reads the stored reference for the current type, so it throws if that reference is
			// null.
			if( m_ImageType == BackColorImageType.StillImageAsset)
				return m_ImageRef.Name;
			else if( m_ImageType == BackColorImageType.VideoAsset )
				return m_VideoRef.Name;
			else 
				return null;
		}
	}
}
