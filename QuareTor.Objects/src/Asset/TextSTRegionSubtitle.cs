/*
 * Wraps the text bytes of one region subtitle. The TextData setter rejects null, but the field
 * starts null and is public, so it can still be null.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset {
	#region TextSTRegionSubtitle
	[Serializable]
	public class TextSTRegionSubtitle : DataAsset {
		//list
		public byte[] m_bTextData = null;

		public TextSTRegionSubtitle(long lID, string strName) : base(lID, strName) {
			ObjectType = ObjectType.TextSTRegionSubtitle;
		}
		public byte[] TextData {
			get {
				return m_bTextData; 
			}
			set {
				if(value == null) {
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
				}
				m_bTextData = value; 
			}
		}
	}
	#endregion
}
