/*
 * Holds one angle entry: a clip information file name, a clip codec identifier and a refToStcId
 * byte. Each has a checked setter that returns false and leaves the field unchanged when the value
 * is out of range. Only refToStcId has a presence flag. The file name uses null for unset, and the
 * codec identifier starts as "M2TS".
 */
namespace QuareTor.Xml.MuxMaker
{
	public class Angle
	{
		//Member variable
		protected string	clipInformationFileName;
		protected string	clipCodecIdentifier;
		protected byte		refToStcId;
		//***********************************************
		//Flag
		protected bool		refToStcIdFlg;

		public Angle(){
			clipInformationFileName		= null;
			clipCodecIdentifier			= "M2TS";
			refToStcIdFlg				= false;
		}

		/// <summary>
		/// Set/Get the clipInformationFileName.
		/// </summary>
		public bool SetClipInformationFileName(string clipInformationFileName){
			// Null passes and clears the name. Otherwise only exactly five characters are kept, so
			// "00001" is stored and "0001" returns false.
			if(clipInformationFileName != null){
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
				// Same rule as the file name but with four characters, which the default "M2TS"
				// meets.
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
		/// Set/Get the refToStcId
		/// </summary>
		public bool SetRefToStcId(byte refToStcId){
			// A byte tops out at 255, so only 255 is rejected. The flag is raised only when a
			// value is stored, so IsRefToStcIdFlg stays false after a failed call.
			if(refToStcId > 254){
				return false;
			}
			this.refToStcId	= refToStcId;
			refToStcIdFlg	= true;
			return true;
		}
		public byte GetRefToStcId(){
			return refToStcId;
		}
		public bool IsRefToStcIdFlg(){
			return refToStcIdFlg;
		}

	}
}
