/*
 * Holds one dialog region of a text subtitle presentation: a continuous-present flag, a region
 * style reference kept both as a byte ID and as an object, the region's subtitle text object, and
 * a forced-on flag. Every member is plain storage with no validation.
 */
using System;
using QuareTor.Common;
using QuareTor.Objects.Asset.GraphAsset;

namespace QuareTor.Objects.Asset {
	#region TextSTDialogRegion
	[Serializable]
	public class TextSTDialogRegion : DataAsset {
		#region Member variable

		bool m_bContinuousPresentFlag = false; 
		// 6.2.18.7
		byte m_bRegionStyleIDRef = 0;     
		TextSTRegionStyle m_bRegionStyleRef = null;
		// 6.2.18.8
		TextSTRegionSubtitle m_bRegionSubtitle = null;
		//new command (forced only)
		bool m_forced_on_flag = false;
		#endregion
		public TextSTDialogRegion(long lID, string strName) : base(lID, strName) {
			ObjectType = ObjectType.TextSTDialogRegion;
		}
		public bool ContinuousPresentFlag  {
			get {
				return m_bContinuousPresentFlag;
			}
			set {
				m_bContinuousPresentFlag = value;
			}
		}
		public byte RegionStyleIDRef {
			//opt
			get {
				// RegionStyleIDRef and RegionStyleRef are set independently, and neither setter
				// updates the other, so callers must keep them consistent.
				return m_bRegionStyleIDRef;
			}
			set {
				m_bRegionStyleIDRef = value;
			}
		}
		public TextSTRegionStyle RegionStyleRef {
			//opt
			get {
				return m_bRegionStyleRef; 
			}
			set {
				m_bRegionStyleRef = value;
			}
		}
		public TextSTRegionSubtitle RegionSubtitle {
			get {
				return m_bRegionSubtitle;
			}
			set {
				m_bRegionSubtitle = value;
			}
		}

		//new command (forced only)
		public bool ForcedOnFlag {
			get { return m_forced_on_flag; }
			set { m_forced_on_flag = value; }
		}
	}
	#endregion
}
