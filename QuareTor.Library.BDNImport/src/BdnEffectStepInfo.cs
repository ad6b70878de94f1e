using System;
using QuareTor.Objects.Asset;
namespace QuareTor.Library.BDNImport
{
	public class BdnEffectStepInfo
	{
		#if LIBRARY_CODEANALYSIS_ENABLED
		#pragma warning disable 1591
		#endif
		private ulong m_StartTime = 0;
		private ulong m_EndTime = 0;
		private ulong m_MinInterval = 0;

		private IGPGPalette m_Palette = null;
		private CompositionObject m_CompositionObject = null;

		private EffectType m_EffectType = EffectType.None;
		private byte m_GraphicNum = 0;
		#if LIBRARY_CODEANALYSIS_ENABLED
		#pragma warning restore 1591
		#endif
		/// <Property category="Attribute">
		/// Get or set the start time of the graphic.
		/// </Porperty>
		public ulong StartTime
		{
			get{ return m_StartTime; }
			set{ m_StartTime = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the end time of the graphic.
		/// </Porperty>
		public ulong EndTime
		{
			get{ return m_EndTime; }
			set{ m_EndTime = value; }
		}
		/// <Property category="Data">
		/// Get or set the palette object of the graphic.
		/// </Porperty>
		public IGPGPalette Palette
		{
			get{ return m_Palette; }
			set{ m_Palette = value; }
		}
		/// <Property category="Data">
		/// Get or set the composition object.
		/// </Porperty>
		public CompositionObject CompositionObject
		{
			get{ return m_CompositionObject; }
			set{ m_CompositionObject = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the minimum interval between the start time of the graphic and the last end time.
		/// </Porperty>
		public ulong MinimumInterval
		{
			get{ return m_MinInterval; }
			set{ m_MinInterval = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the effect type.
		/// </Porperty>
		public EffectType EffectType
		{
			get{ return m_EffectType; }
			set{ m_EffectType = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the graphic number.
		/// </Porperty>
		public byte GraphicNum
		{
			get{ return m_GraphicNum; }
			set{ m_GraphicNum = value; }
		}
	}
}
