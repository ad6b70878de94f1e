/*
 * Stores one volume id string, null until set; it has no set flag and no length check.
 */
namespace QuareTor.Database
{
    using System.Security.Cryptography;
    
	
	public class VolumeInfo : DbLayoutObjectBase
	{
		protected string volumeId;
		public VolumeInfo()
		{
			volumeId = null;
		}
		public void SetVolumeId(string volumeId)
		{
			this.volumeId = volumeId;
		}
		public string GetVolumeId()
		{
			return volumeId;
		}
	}
}
