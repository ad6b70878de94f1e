/*
 * These classes are XML models, marked up for XmlSerializer, for the disc-information and
 * book-reference sections of a BDCMF asset. extDiscInfo.SetAssetDataToInf copies a BDCMF_DiscInfo
 * into the children it created in its constructor: extDiscType, extLayerInfo and the extBDInfo
 * held in Item, which in turn fills its own extBCAInfo. Along the way, source enums and numbers
 * are translated into the ext* enums. Validate then walks the same tree and returns false as soon
 * as a child fails. The three book-reference classes copy strings from a BDCMF_General_BookRef and
 * require each one to be non-empty and at most 256 characters. The GetStringOf helpers turn enum
 * values into display text.
 */
using System;
using QuareTor.Library.BD;
using QuareTor.Objects.BDCMF;

namespace QuareTor.Xml.BDCMFMaker
{
	/// <summary>
	/// Model for the BD9Info element, which can stand in extDiscInfo.Item in place of extBDInfo;
	/// nothing in this class fills it from an asset.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extBD9Info {
		
		private extBD9InfoTrackPath trackPathField;
		private extBD9InfoROMMark rOMMarkField;
		private fUSEorNONE bCAField;
		/// <summary>
		/// XmlText collects any character content of the element as an array of strings; no
		/// SetAssetDataToInf in this code sets it.
		/// </summary>
		private string[] textField;

		/// <summary>
		/// Performs no checks and returns true, so an extBD9Info in extDiscInfo.Item passes
		/// validation as long as the sibling sections pass.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			return ret;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extBD9InfoTrackPath TrackPath {
			get {
				return this.trackPathField;
			}
			set {
				this.trackPathField = value;
			}
		}
		
		/// <summary>
		/// The XML attribute name contains a hyphen, which a C# identifier cannot, so the name is
		/// given explicitly.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("ROM-Mark")]
		public extBD9InfoROMMark ROMMark {
			get {
				return this.rOMMarkField;
			}
			set {
				this.rOMMarkField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public fUSEorNONE BCA {
			get {
				return this.bCAField;
			}
			set {
				this.bCAField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the BCAInfo element nested in BDInfo; it is filled through
	/// extBDInfo.SetAssetDataToInf.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extBCAInfo {
		
		private fUSEorNONE bDIField;
		private extBCAInfoPMSN pMSNField;
		private extBCAInfoBCAIDSN bCAIDSNField;
		private extBCAInfoBCAIDUD bCAIDUDField;
		private string[] textField;
		
		/// <summary>
		/// Each source enum is mapped onto its ext counterpart, and any value not matched
		/// explicitly falls through to NONE. For example, PMSN USE_UG becomes USEUG, while any
		/// value other than USE_NORM or USE_UG becomes NONE.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_DiscInfo_BDInfo_BCAInfo asset)
		{
			// Only UseNone.USE yields USE; every other value, including any added later to the
			// source enum, yields NONE.
			if (asset.BDI == BDCMFAsset.UseNoneFlg.UseNone.USE)
			{
				this.bDIField = fUSEorNONE.USE;
			}
			else
			{
				this.bDIField = fUSEorNONE.NONE;
			}
			
			if (asset.PMSN == BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNType.USE_NORM)
			{
				this.pMSNField = extBCAInfoPMSN.USENORM;
			}
			else if (asset.PMSN == BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNType.USE_UG)
			{
				this.pMSNField = extBCAInfoPMSN.USEUG;
			}
			else
			{
				this.pMSNField = extBCAInfoPMSN.NONE;
			}
			
			// BCAID_SN and BCAID_UD share the source type BCAIDType but map to separate ext enums,
			// so each is translated on its own.
			if (asset.BCAID_SN == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.USE16)
			{
				this.bCAIDSNField = extBCAInfoBCAIDSN.USE16;
			}
			else if (asset.BCAID_SN == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.USE32)
			{
				this.bCAIDSNField = extBCAInfoBCAIDSN.USE32;
			}
			else
			{
				this.bCAIDSNField = extBCAInfoBCAIDSN.NONE;
			}
			
			if (asset.BCAID_UD == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.USE16)
			{
				this.bCAIDUDField = extBCAInfoBCAIDUD.USE16;
			}
			else if (asset.BCAID_UD == BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.USE32)
			{
				this.bCAIDUDField = extBCAInfoBCAIDUD.USE32;
			}
			else
			{
				this.bCAIDUDField = extBCAInfoBCAIDUD.NONE;
			}

		}
		
		/// <summary>
		/// Returns true with no checks; extBDInfo.Validate passes this result through.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			return ret;
		}
		
		/// <summary>
		/// Returns the display text for the three listed values; any other value returns an empty
		/// string instead of throwing.
		/// </summary>
		public string GetStringOfBCAInfoPMSN(extBCAInfoPMSN dataBCAInfoPMSN)
		{
			string ret = "";
			switch(dataBCAInfoPMSN)
			{
				case extBCAInfoPMSN.NONE:
					ret = "NONE";
					break;
				case extBCAInfoPMSN.USENORM:
					ret = "USE-NORM";
					break;
				case extBCAInfoPMSN.USEUG:
					ret = "USE-UG";
					break;
			}
			return ret;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public fUSEorNONE BDI {
			get {
				return this.bDIField;
			}
			set {
				this.bDIField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extBCAInfoPMSN PMSN {
			get {
				return this.pMSNField;
			}
			set {
				this.pMSNField = value;
			}
		}
		
		/// <summary>
		/// Explicit hyphenated attribute name; BCAID-UD below follows the same pattern.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("BCAID-SN")]
		public extBCAInfoBCAIDSN BCAIDSN {
			get {
				return this.bCAIDSNField;
			}
			set {
				this.bCAIDSNField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute("BCAID-UD")]
		public extBCAInfoBCAIDUD BCAIDUD {
			get {
				return this.bCAIDUDField;
			}
			set {
				this.bCAIDUDField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the BDInfo element, the default content of extDiscInfo.Item; it owns an extBCAInfo
	/// child.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extBDInfo {
		
		private extBCAInfo bCAInfoField;
		private string[] textField;
		private extBDInfoDensity densityField;
		private extBDInfoROMMark rOMMarkField;
		
		/// <summary>
		/// Creating BCAInfo here lets SetAssetDataToInf delegate to it without allocating one
		/// first.
		/// </summary>
		public extBDInfo()
		{
			this.bCAInfoField = new extBCAInfo();
		}
		
		/// <summary>
		/// Translates density, fixes ROM-Mark, then hands the BCA sub-asset to the child; Text is
		/// left untouched.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_DiscInfo_BDInfo asset)
		{
			// Only exactly 25 maps to Item25G; any other number, such as 50 or 0, maps to Item27G.
			if (asset.Density == 25)
			{
				this.densityField = extBDInfoDensity.Item25G;
			}
			else
			{
				this.densityField = extBDInfoDensity.Item27G;
			}
			
			// ROM-Mark is always USE, whatever the asset holds.
			this.rOMMarkField = extBDInfoROMMark.USE;
						
			this.bCAInfoField.SetAssetDataToInf(asset.BCAInfo);
		}
		
		public bool Validate()
		{
			bool ret = true;
			
			// A null BCAInfo, for example one cleared through the setter, is treated as valid and
			// ret stays true.
			if (this.bCAInfoField != null)
			{
				ret = this.bCAInfoField.Validate();
			}
			
			return ret;
		}
		
		/// <summary>
		/// Gives "25G" or "27G"; any unlisted value gives an empty string.
		/// </summary>
		public string GetStringOfBDInfoDensity(extBDInfoDensity dataBDInfoDensity)
		{
			string ret = "";
			switch(dataBDInfoDensity)
			{
				case extBDInfoDensity.Item25G:
					ret = "25G";
					break;
				case extBDInfoDensity.Item27G:
					ret = "27G";
					break;
			}
			return ret;
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public extBCAInfo BCAInfo {
			get {
				return this.bCAInfoField;
			}
			set {
				this.bCAInfoField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extBDInfoDensity Density {
			get {
				return this.densityField;
			}
			set {
				this.densityField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute("ROM-Mark")]
		public extBDInfoROMMark ROMMark {
			get {
				return this.rOMMarkField;
			}
			set {
				this.rOMMarkField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the LayerInfo element holding layer counts and the layer-0 sector size.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extLayerInfo {
		
		private int totalField;
		private int bdField;
		private ulong l0SectorSizeField;
		private string[] textField;
		
		/// <summary>
		/// Total and BD are both taken from lib.NumberOfLayers, so they are equal after this call.
		/// L0SectorSize is not set here and keeps its previous value, which is 0 on a new instance.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_DiscInfo_LayerInfo asset, BDCMFLib lib)
		{
			this.totalField = lib.NumberOfLayers;
			this.bdField = lib.NumberOfLayers;
		}
		
		/// <summary>
		/// Total must be 1 to 3 and BD 1 to 2. With NumberOfLayers 3, Total passes but BD fails, so
		/// the result is false; 0 fails both checks.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			if (totalField < 1 || totalField > 3)
			{
				ret = false;
			}

			if (bdField < 1 || bdField > 2)
			{
				ret = false;
			}
			
			return ret;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Total {
			get {
				return this.totalField;
			}
			set {
				this.totalField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int BD {
			get {
				return this.bdField;
			}
			set {
				this.bdField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ulong L0SectorSize {
			get {
				return this.l0SectorSizeField;
			}
			set {
				this.l0SectorSizeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the DiscType element, filled from BDCMF_DiscInfo_DiscType.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extDiscType {
		
		private extDiscTypeGeneralType generalTypeField;
		private extDiscTypeBDType bDTypeField;
		private extDiscTypeHybridType hybridTypeField;
		private extDiscTypeDiscSize discSizeField;
		private string[] textField;
		
		/// <summary>
		/// GeneralType is fixed to BDROM. BDType is BD only for a BD source, otherwise BD9.
		/// HybridType maps NOHYBRID and CD_RO explicitly and sends any other value to DVDRO.
		/// DiscSize 12 gives Item12cm, and any other number, such as 8 or 0, gives Item8cm.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_DiscInfo_DiscType asset, BDCMFLib BDCMFLib)
		{
			this.generalTypeField = extDiscTypeGeneralType.BDROM;
				
			if (asset.BDType == BDCMF_DiscInfo_DiscType.BDTypeType.BD)
			{
				this.bDTypeField = extDiscTypeBDType.BD;
			}
			else
			{
				this.bDTypeField = extDiscTypeBDType.BD9;
			}
			
			if (asset.HybridType == BDCMF_DiscInfo_DiscType.HybridTypeType.NOHYBRID)
			{
				this.hybridTypeField = extDiscTypeHybridType.NOHYBRID;
			}
			else if (asset.HybridType == BDCMF_DiscInfo_DiscType.HybridTypeType.CD_RO)
			{
				this.hybridTypeField = extDiscTypeHybridType.CDRO;
			}
			else
			{
				this.hybridTypeField = extDiscTypeHybridType.DVDRO;
			}
			
			if (asset.DiscSize == 12)
			{
				this.discSizeField = extDiscTypeDiscSize.Item12cm;
			}
			else
			{
				this.discSizeField = extDiscTypeDiscSize.Item8cm;
			}
		}
		
		/// <summary>
		/// Returns true with no checks.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			return ret;
		}

		/// <summary>
		/// Display strings use a space ("CD RO", "DVD RO"); unlisted values give an empty string.
		/// </summary>
		public string GetStringOfDiscTypeHybridType(extDiscTypeHybridType dataDiscTypeHybridType)
		{
			string ret = "";
			switch(dataDiscTypeHybridType)
			{
				case extDiscTypeHybridType.CDRO:
					ret = "CD RO";
					break;
				case extDiscTypeHybridType.DVDRO:
					ret = "DVD RO";
					break;
				case extDiscTypeHybridType.NOHYBRID:
					ret = "NOHYBRID";
					break;
			}
			return ret;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extDiscTypeGeneralType GeneralType {
			get {
				return this.generalTypeField;
			}
			set {
				this.generalTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extDiscTypeBDType BDType {
			get {
				return this.bDTypeField;
			}
			set {
				this.bDTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extDiscTypeHybridType HybridType {
			get {
				return this.hybridTypeField;
			}
			set {
				this.hybridTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public extDiscTypeDiscSize DiscSize {
			get {
				return this.discSizeField;
			}
			set {
				this.discSizeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Root of the disc-information section; it owns the disc type, the layer info, the BD or BD9
	/// item and an optional note.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extDiscInfo {
		
		private extDiscType discTypeField;
		private extLayerInfo layerInfoField;
		/// <summary>
		/// Holds either an extBDInfo or an extBD9Info; the XmlElement attributes on Item choose the
		/// element name from the runtime type.
		/// </summary>
		private object itemField;
		private string noteField;
		
		/// <summary>
		/// Creates all three children so SetAssetDataToInf can write into them; Item defaults to
		/// extBDInfo.
		/// </summary>
		public extDiscInfo()
		{
			this.discTypeField = new extDiscType();
			this.layerInfoField = new extLayerInfo();
			this.itemField = new extBDInfo();
		}
		
		/// <summary>
		/// Fills the children in order: disc type, layer info, BD info, then the note. Item must
		/// still be an extBDInfo, because the cast throws InvalidCastException if it holds an
		/// extBD9Info or any other type.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_DiscInfo asset, BDCMFLib lib)
		{
			this.discTypeField.SetAssetDataToInf(asset.DiscType, lib);
			this.layerInfoField.SetAssetDataToInf(asset.LayerInfo, lib);
			
			((extBDInfo)(this.itemField)).SetAssetDataToInf(asset.BDInfo);
			
			this.noteField = asset.Note;
		}
		
		/// <summary>
		/// Checks run in sequence, and once ret is false the later child checks are skipped. The
		/// note check runs regardless, but it can only turn true into false.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			
			if (this.discTypeField == null)
			{
				ret = false;
			}
			else
			{
				ret = this.discTypeField.Validate();
			}

			if (ret)
			{
				if (this.layerInfoField == null)
				{
					ret = false;
				}
				else
				{
					ret = this.layerInfoField.Validate();
				}
			}
			// Item must be one of the two known types; null or any other object makes validation
			// fail.
			if (ret)
			{
				// check BD or BD9Info
				if (this.itemField is extBDInfo)
				{
					ret = ((extBDInfo)(this.itemField)).Validate();
				}
				else if (this.itemField is extBD9Info)
				{
					ret = ((extBD9Info)(this.itemField)).Validate();
				}
				else
				{
					ret = false;
				}
			}
			
			// A null or empty note is accepted; only a note longer than 4096 characters fails.
			if (this.noteField != null && this.noteField != "" && this.noteField.Length > 4096)
			{
				ret = false;
			}
						
			
			return ret;
		}

		/// <summary>
		/// Only BDROM has display text; any other value returns an empty string.
		/// </summary>
		public string GetStringOfDiscTypeGeneralType(extDiscTypeGeneralType dataDiscTypeGeneralType)
		{
			string ret = "";
			
			if (dataDiscTypeGeneralType == extDiscTypeGeneralType.BDROM)
			{
				ret = "BD-ROM";
			}
			return ret;
		}
		
		/// <summary>
		/// Gives "12cm" or "8cm"; unlisted values give an empty string.
		/// </summary>
		public string GetStringOfDiscTypeDiscSize(extDiscTypeDiscSize dataDiscTypeDiscSize)
		{
			string ret = "";
			switch(dataDiscTypeDiscSize)
			{
				case extDiscTypeDiscSize.Item12cm:
					ret = "12cm";
					break;
				case extDiscTypeDiscSize.Item8cm:
					ret = "8cm";
					break;
			}
			return ret;
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public extDiscType DiscType {
			get {
				return this.discTypeField;
			}
			set {
				this.discTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public extLayerInfo LayerInfo {
			get {
				return this.layerInfoField;
			}
			set {
				this.layerInfoField = value;
			}
		}
		
		/// <summary>
		/// Serialized as a BD9Info element when Item holds an extBD9Info and as a BDInfo element
		/// when it holds an extBDInfo.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("BD9Info", typeof(extBD9Info), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlElementAttribute("BDInfo", typeof(extBDInfo), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public object Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		/// <summary>
		/// Written as a child element, not as an attribute like most other values here.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Note {
			get {
				return this.noteField;
			}
			set {
				this.noteField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the AACS book-reference attributes, filled from BDCMF_General_BookRef.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extAACSBookRef {
		
		private string commonField;
		private string prerecordedField;
		private string bDPrerecordedField;
		private string[] textField;
		
		/// <summary>
		/// BDPrerecorded is assigned through its property and the other two through their fields;
		/// because the setter only stores the value, the effect is the same.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_General_BookRef asset)
		{
			this.commonField = asset.AACSBookRef_Common;
			this.prerecordedField = asset.AACSBookRef_PreRecorded;
			this.BDPrerecorded = asset.AACSBookRef_BDPreRecorded;
		}
		
		/// <summary>
		/// All three strings must be non-null, non-empty and at most 256 characters. A single
		/// failure, such as a 257-character Common, makes the result false.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			if (this.commonField == null || this.commonField == "" || this.commonField.Length > 256 ||
			    this.prerecordedField == null || this.prerecordedField == "" || this.prerecordedField.Length > 256 ||
			    this.bDPrerecordedField == null || this.bDPrerecordedField == "" || this.bDPrerecordedField.Length > 256)
			{
				ret = false;
			}
			
			return ret;
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Common {
			get {
				return this.commonField;
			}
			set {
				this.commonField = value;
			}
		}
		
		/// <summary>
		/// Explicit hyphenated attribute names, as with BDPre-recorded below.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("Pre-recorded")]
		public string Prerecorded {
			get {
				return this.prerecordedField;
			}
			set {
				this.prerecordedField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute("BDPre-recorded")]
		public string BDPrerecorded {
			get {
				return this.bDPrerecordedField;
			}
			set {
				this.bDPrerecordedField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the BD+ book reference, which has a single attribute.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extBDPlusBookRef {
		
		private string bDPlusField;
		private string[] textField;
		
		/// <summary>
		/// Copies only the BD+ reference string; Text is left untouched.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_General_BookRef asset)
		{
			this.bDPlusField = asset.BDPlusBookRef;
		}
		
		/// <summary>
		/// The same rule as the other book references: non-null, non-empty and at most 256
		/// characters.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			
			if (this.bDPlusField == null || this.bDPlusField == "" || this.bDPlusField.Length > 256)
			{
				ret = false;
			}
			
			return ret;
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string BDPlus {
			get {
				return this.bDPlusField;
			}
			set {
				this.bDPlusField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	/// <summary>
	/// Model for the BD book-reference attributes Part1, Part2, Part3 and Hybrid.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.SerializableAttribute()]
	public class extBDBookRef {
		
		private string part1Field;
		private string part2Field;
		private string part3Field;
		private string hybridField;
		private string[] textField;
		
		/// <summary>
		/// Copies the four strings one-to-one from the asset.
		/// </summary>
		public void SetAssetDataToInf(BDCMF_General_BookRef asset)
		{
			this.part1Field = asset.BDBookRef_Part1;
			this.part2Field = asset.BDBookRef_Part2;
			this.part3Field = asset.BDBookRef_Part3;
			this.hybridField = asset.BDBookRef_Hybrid;
		}
		
		/// <summary>
		/// Every one of the four parts must be non-null, non-empty and at most 256 characters; an
		/// empty Hybrid alone makes the whole result false.
		/// </summary>
		public bool Validate()
		{
			bool ret = true;
			if (this.part1Field == null || this.part1Field == "" || this.part1Field.Length > 256 ||
			    this.part2Field == null || this.part2Field == "" || this.part2Field.Length > 256 ||
			    this.part3Field == null || this.part3Field == "" || this.part3Field.Length > 256 ||
			    this.hybridField == null || this.hybridField == "" || this.hybridField.Length > 256)
			{
				ret = false;
			}
			
			return ret;
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Part1 {
			get {
				return this.part1Field;
			}
			set {
				this.part1Field = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Part2 {
			get {
				return this.part2Field;
			}
			set {
				this.part2Field = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Part3 {
			get {
				return this.part3Field;
			}
			set {
				this.part3Field = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Hybrid {
			get {
				return this.hybridField;
			}
			set {
				this.hybridField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
}
