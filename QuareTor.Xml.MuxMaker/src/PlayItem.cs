/*
 * Keeps the settings of one play item and any extra angles, which other code reads back through
 * getters. Each optional value has a flag that the constructor clears and its setter raises. No
 * method here lowers a flag again, so a caller can tell an explicit false or zero from a value
 * never given. The clip name, codec identifier, refToStcId and angle setters check their input and
 * return false on failure; the other setters store whatever they receive. GetNumberOfAngles
 * reports the stored Angle objects plus one.
 */
using System.Collections;

namespace QuareTor.Xml.MuxMaker
{
	public class PlayItem
	{
		protected string	clipInformationFileName;
		protected string	clipCodecIdentifier;
		protected bool		isMultiAngle;
		protected byte		connectionCondition;
		protected byte		refToStcId;
		protected ulong		InTime;
		protected ulong		OutTime;
		protected bool		playItemRandomAccessFlag;
		protected byte[]	stillMode;
		protected ushort	stillTime;
		protected bool		isSeamlessAngleChange;
		/// <summary>
		/// Extra angles added through SetAngle, in the order added. It is created in the
		/// constructor, so it is never null for a constructed item.
		/// </summary>
		protected ArrayList	angle;
		//*************************************************************
		//flag
		protected bool	isMultiAngleFlg;
		protected bool	connectionConditionFlg;
		protected bool	refToStcIdFlg;
		protected bool	InTimeFlg;
		protected bool	OutTimeFlg;
		protected bool	playItemRandomAccessFlagFlg;
		protected bool	stillModeFlg;
		protected bool	stillTimeFlg;
		protected bool	isSeamlessAngleChangeFlg;
		//Additional info
		protected bool m_isDifferentAudios;
		protected bool m_isDifferentAudiosFlg;
		protected bool m_isDifferentSecondaryVideo;
		protected bool m_isDifferentSecondaryVideoFlg;

		/// <summary>
		/// Constructor
		/// </summary>
		public PlayItem()
		{
			// An unset clip name shows as null, because this field has no flag of its own.
			clipInformationFileName		= null;
			clipCodecIdentifier			= "M2TS";
			// A one-byte array, so GetStillMode can return the value as bytes. SetStillMode writes
			// into this same array rather than replacing it.
			stillMode					= new byte[1];
			angle						= new ArrayList();

			isMultiAngleFlg				= false;
			connectionConditionFlg		= false;
			refToStcIdFlg				= false;
			InTimeFlg					= false;
			OutTimeFlg					= false;
			playItemRandomAccessFlagFlg	= false;
			stillModeFlg				= false;
			stillTimeFlg				= false;
			isSeamlessAngleChangeFlg	= false;
			//Additional info
			m_isDifferentAudiosFlg			= false;
			m_isDifferentSecondaryVideoFlg	= false;
		}

		/// <summary>
		/// Set/Get the clipInformationFileName.
		/// </summary>
		public bool SetClipInformationFileName(string clipInformationFileName){
			if(clipInformationFileName != null){
				// Accepts null or exactly five characters. Any other length returns false and
				// keeps the previous name.
				if(clipInformationFileName.Length != 5){
					return false;
				}
			}
			this.clipInformationFileName = clipInformationFileName;
			return true;
		}
		public string GetClipInformationFileName(){
			return clipInformationFileName;
		}

		/// <summary>
		/// Set/Get the clipCodecIdentifier
		/// </summary>
		public bool SetClipCodecIdentifier(string clipCodecIdentifier){
			if(clipCodecIdentifier != null){
				// Accepts null or exactly four characters, which the default "M2TS" meets.
				// Otherwise it returns false and keeps the old identifier.
				if(clipCodecIdentifier.Length != 4){
					return false;
				}
			}
			this.clipCodecIdentifier = clipCodecIdentifier;
			return true;
		}
		public string GetClipCodecIdentifier(){
			return clipCodecIdentifier;
		}

		/// <summary>
		/// Set/Get the isMultiAngle
		/// </summary>
		public void SetIsMultiAngle(bool isMultiAngle){
			// This value is separate from the angle list. Setting it true adds no Angle, and
			// GetNumberOfAngles does not read it.
			this.isMultiAngle	= isMultiAngle;
			isMultiAngleFlg		= true;
		}
		public bool GetIsMultiAngle(){
			return isMultiAngle;
		}
		public bool IsisMultiAngleFlg(){
			return isMultiAngleFlg;
		}

		/// <summary>
		/// Set/Get the connectionCondition
		/// </summary>
		public void SetConnectionCondition(byte connectionCondition){
			// Stores any byte with no range check, unlike refToStcId below.
			this.connectionCondition	= connectionCondition;
			connectionConditionFlg		= true;
		}
		public byte GetConnectionCondition(){
			return connectionCondition;
		}
		public bool IsConnectionConditionFlg(){
			return connectionConditionFlg;
		}

		/// <summary>
		/// Set/Get the refToStcId
		/// </summary>
		public bool SetRefToStcId(byte refToStcId){
			// Rejects only 255. Both value and flag change only on success, so a rejected call
			// leaves an earlier value in place.
			if(refToStcId > 254 ){
				return false;
			}
			this.refToStcId = refToStcId;
			refToStcIdFlg	= true;
			return true;
		}
		public byte GetRefToStcId(){
			return refToStcId;
		}
		public bool IsRefToStcIdFlg(){
			return refToStcIdFlg;
		}

		/// <summary>
		/// Set/Get the InTime
		/// </summary>
		public void SetInTime(ulong InTime){
			// InTime and OutTime are stored independently, with no check on their order.
			this.InTime		= InTime;
			InTimeFlg		= true;
		}
		public ulong GetInTime(){
			return InTime;
		}
		public bool IsInTimeFlg(){
			return InTimeFlg;
		}

		/// <summary>
		/// Set/Get the OutTime
		/// </summary>
		public void SetOutTime(ulong OutTime){
			this.OutTime	= OutTime;
			OutTimeFlg		= true;
		}
		public ulong GetOutTime(){
			return OutTime;
		}
		public bool IsOutTimeFlg(){
			return OutTimeFlg;
		}

		/// <summary>
		/// Set/Get the playItemRandomAccessFlag
		/// </summary>
		public void SetPlayItemRandomAccessFlag(bool playItemRandomAccessFlag){
			this.playItemRandomAccessFlag	= playItemRandomAccessFlag;
			playItemRandomAccessFlagFlg		= true;
		}
		public bool GetPlayItemRandomAccessFlag(){
			return playItemRandomAccessFlag;
		}
		public bool IsPlayItemRandomAccessFlagFlg(){
			return playItemRandomAccessFlagFlg;
		}

		/// <summary>
		/// Set/Get the stillMode
		/// </summary>
		public void SetStillMode(byte stillMode){
			// Writes element zero of the existing array, so an array got earlier from GetStillMode
			// sees the new value.
			this.stillMode[0]	= stillMode;
			stillModeFlg		= true;
		}
		public byte[] GetStillMode(){
			// Returns the stored array itself, not a copy. Writing its element changes this item's
			// stillMode without raising stillModeFlg.
			return stillMode;
		}
		public bool IsStillModeFlg(){
			return stillModeFlg;
		}

		/// <summary>
		/// Set/Get the stillTime
		/// </summary>
		public void SetstillTime(ushort stillTime){
			// Any ushort from 0 to 65535 is accepted; the flag becomes true even for 0.
			this.stillTime		= stillTime;
			stillTimeFlg		= true;
		}
		public ushort GetStillTime(){
			return stillTime;
		}
		public bool IsStillTimeFlg(){
			return stillTimeFlg;
		}

		/// <summary>
		/// (angle size + 1)
		/// </summary>
		public byte GetNumberOfAngles(){
			// Counts the stored angles plus one. With no SetAngle calls this gives 1, and with the
			// eight SetAngle allows it gives 9. The byte cast would only wrap if the list held
			// more than 254 entries.
			return ((byte)(angle.Count + 1));
		}
		
		/// <summary>
		/// Set/Get the isSeamlessAngleChange
		/// </summary>
		public void SetIsSeamlessAngleChange(bool isSeamlessAngleChange){
			this.isSeamlessAngleChange	= isSeamlessAngleChange;
			isSeamlessAngleChangeFlg	= true;
		}
		public bool GetIsSeamlessAngleChange(){
			return isSeamlessAngleChange;
		}
		public bool IsisSeamlessAngleChangeFlg(){
			return isSeamlessAngleChangeFlg;
		}

		/// <summary>
		/// Set/Get the Angle
		/// </summary>
		public bool SetAngle(Angle angle){
			// Caps the list at eight entries. The ninth call returns false and adds nothing.
			if(this.angle.Count >= 8){
				return false;
			}
			this.angle.Add(angle);
			return true;
		}
		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it also show in
		/// GetNumberOfAngles.
		/// </summary>
		public ArrayList GetAngle(){
			return angle;
		}
		/* Additional info
		 * @since 2006.08.29
		 */
		/// <summary>
		/// Get the isDifferentAudios
		/// </summary>
		/// <returns>isDifferentAudios</returns>
		public bool GetIsDifferentAudios(){
			return m_isDifferentAudios;
		}
		/// <summary>
		/// Set the isDifferentAudios
		/// </summary>
		/// <param name="isDifferentAudios">isDifferentAudios</param>
		public void SetIsDifferentAudios(bool isDifferentAudios){
			// Raises the flag on every call, so IsIsDifferentAudiosFlg can tell an explicit false
			// from a value never set.
			this.m_isDifferentAudios = isDifferentAudios;
			this.m_isDifferentAudiosFlg = true;
		}
		/// <summary>
		/// Extract the truth with isDifferentAudios
		/// </summary>
		/// <returns>True if you set isDifferentAudios</returns>
		public bool IsIsDifferentAudiosFlg(){
			return m_isDifferentAudiosFlg;
		}

		/* Additional info
		 * @since 2006.08.29
		 */
		/// <summary>
		/// Get the isDifferentSecondaryVideo
		/// </summary>
		/// <returns>isDifferentSecondaryVideo</returns>
		public bool GetIsDifferentSecondaryVideo(){
			return m_isDifferentSecondaryVideo;
		}
		/// <summary>
		/// Set the isDifferentSecondaryVideo
		/// </summary>
		/// <param name="isDifferentSecondaryVideo">isDifferentSecondaryVideo</param>
		public void SetIsDifferentSecondaryVideo(bool isDifferentSecondaryVideo){
			// Same pattern as isDifferentAudios. A fresh item reads false from both the getter and
			// the flag check until this is called.
			this.m_isDifferentSecondaryVideo = isDifferentSecondaryVideo;
			this.m_isDifferentSecondaryVideoFlg = true;
		}
		/// <summary>
		/// Extract the truth with isDifferentSecondaryVideo
		/// </summary>
		/// <returns>True if you set isDifferentSecondaryVideo</returns>
		public bool IsIsDifferentSecondaryVideoFlg(){
			return m_isDifferentSecondaryVideoFlg;
		}

	}
}
