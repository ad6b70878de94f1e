using System;
using QuareTor.Objects.Asset;
namespace QuareTor.Library.BDNImport
{
	public class PrevGraphicInfo
	{
		#if LIBRARY_CODEANALYSIS_ENABLED
		#pragma warning disable 1591
		#endif
		private Position m_OrgPosition = null;
		private CompositionObject m_CompositioinObject = null;
		private EffectType m_LastEffectType = EffectType.None;

		private IGPGPalette m_PrevPalette = null;
		private StillImage m_PrevStillImage = null;
		private ulong m_EventOrgInTc = 0;
		private ulong m_EventOrgOutTc = 0;
		#if LIBRARY_CODEANALYSIS_ENABLED
		#pragma warning restore 1591
		#endif

		/// <Property category="Attribute">
		/// Get or set the IN_TC of the original event for the graphic.
		/// The graphic of the event can be splited to several composition objects and windows.
		/// </Porperty>
		public ulong EventOrgInTc 
		{
			get{ return m_EventOrgInTc; }
			set{ m_EventOrgInTc = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the OUT_TC of the original event for the graphic.
		/// The graphic of the event can be splited to several composition objects and windows.
		/// </Porperty>
		public ulong EventOrgOutTc 
		{
			get{ return m_EventOrgOutTc; }
			set{ m_EventOrgOutTc = value; }
		}

		public PrevGraphicInfo()
		{
			m_OrgPosition = new Position();
			m_OrgPosition.X = -100;
			m_OrgPosition.Y = -100;
		}
		/// <Property category="Data">
		/// Get or set the previous graphic.
		/// </Porperty>
		public StillImage PrevStillImage
		{
			get{ return m_PrevStillImage; }
			set{ m_PrevStillImage = value; }
		}
		/// <Property category="Data">
		/// Get or set the previous palette.
		/// </Porperty>
		public IGPGPalette PrevPalette
		{
			get{ return m_PrevPalette; }
			set{ m_PrevPalette = value; }
		}
		/// <Property category="Data">
		/// Get or set the original position of the graphic.
		/// </Porperty>
		public Position OrgPosition
		{
			get{ return m_OrgPosition; }
			set{ m_OrgPosition = value; }
		}
		/// <Property category="Attribute">
		/// Get or set the last effect type.
		/// </Porperty>
		public EffectType EffectType
		{
			get{ return m_LastEffectType; }
			set{ m_LastEffectType = value; }
		}

		/// <Property category="Data">
		/// Get or set the composition object.
		/// </Porperty>
		public CompositionObject CompositionObject
		{
			get{ return m_CompositioinObject; }
			set{ m_CompositioinObject = value; }
		}
	}
}
