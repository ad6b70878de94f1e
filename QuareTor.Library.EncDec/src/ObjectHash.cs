using System;
using System.Collections;
using System.Security.Cryptography;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;
using QuareTor.Objects.Asset;
using QuareTor.Resource;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Described computing hash value of the object.
	/// </summary>
	public class ObjectHash
	{
		#region private members

		/// <summary> The handle of ProjectManager object. </summary>
		private ProjectMng m_pmng = null;

		/// <summary> List of object that compute hash value. </summary>
		private SortedList	m_list = null;

		#endregion

		#region constructor and destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ObjectHash( ProjectMng pmng)
		{
			m_list = new SortedList();
			m_pmng = pmng;
		}


		/// <summary> 
		/// Clean up any calced resources.
		/// </summary>
		public void Dispose()
		{
			m_list.Clear();
			m_list = null;
		}

		#endregion

		#region public method

		/// <summary> 
		/// Get Compute Hash Image List Count.
		/// </summary>
		/// <value> List Count. </value>
		public int NumberOfNeedComputeHashImage
		{
			get
			{
				return m_list.Count;
			}
		}

		/// <summary> 
		/// Register the image that need compute hash value.
		/// </summary>
		/// <param name="image"> Still Image Asset. </param>
		public void RegistComputeHashList( StillImage image)
		{
			// Images are keyed by ID. Registering the same ID again is ignored, and the first
			// registered instance is the one that gets hashed.
			if( !m_list.Contains( image.ID))
			{
				m_list.Add( image.ID, image);
			}
		}

		/// <summary> 
		/// Get hash value of this object.
		/// </summary>
		/// <param name="ID"> ID of Object. </param>
		/// <returns> hash value. </returns>
		public byte[] GetHash( long ID)
		{
			// The ID must already be registered through RegistComputeHashList. The value is
			// whatever ComputeHash stored on the image.
			StillImage image = (StillImage) m_list[ID];
			return image.HashValue;
		}


		/// <summary> 
		/// Compute Hash Value.
		/// </summary>
		/// <param name="encoder"> The Encoder. </param>
		/// <returns> The result code. </returns>
		public AuthAppResult ComputeHash( Encoder encoder)
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			// With an empty list, success is returned without starting the progress display.
			if( m_list.Count == 0)
			{
				return ret;
			}

			encoder.StartProgress( MessageResourceAccessor.GetMessage("EncodePreparing"), (uint)m_list.Count);

			StillImage.PixelData pixel_data = new StillImage.PixelData();
			// One scratch buffer is allocated once and reused for every image, so its size is not
			// reallocated per image.
			byte[] seed = new byte[ 1920 * 1080 + 604];
			for( int i = 0; i < m_list.Count; i++)
			{
				// Cancellation is checked before each image. Images hashed earlier in the loop
				// keep their new hash values.
				if( encoder.IsCancel())
				{
					ret.Code = AuthAppResultCode.Cancel;
					break;
				}
				StillImage still_image = (StillImage) m_list.GetByIndex(i);

				// A read failure stops the whole run. The remaining images are left without new
				// hashes.
				if( still_image.GetImageData( out pixel_data) != 0)
				{
					LogCtrl.OutPutByKey( 
						LogWindowType.Result, 
						LogType.Error, 
						"AnErrorOccurredWhenReadingTheImageFile", 
						still_image.Name );
					ret.Code = AuthAppResultCode.ImageFileReadError;
					break;
				}
				// The image's own data is released before hashing; the hash is taken from
				// pixel_data.data.
				still_image.FreeData();

				SHA1 sha = new SHA1CryptoServiceProvider();
				StillImage.ComputeHash( sha, still_image, pixel_data.data, seed);
				// The reference is dropped so the pixel buffer of one image is not held while the
				// next is read.
				pixel_data.data = null;

				// With NoUpdateDB the hash is still set on the asset but not written back to the
				// project.
				if( !encoder.NoUpdateDB)
				{
					if( !(ret = m_pmng.SetAsset(still_image)).IsResultSuccess)
					{
						break;
					}
				}

				// Progress advances only for images that were read, hashed and saved.
				encoder.AddProgress();
			}// for
			seed = null;
			return ret;
		}

		/// <summary>
		/// Comparing Hash value.
		/// </summary>
		/// <param name="hash">Hash value is 20byte. </param>
		/// <param name="hash2">Hash value is 20byte. </param>
		/// <returns> Result of comparing. </returns>
		public static bool HashCmp( byte[] hash, byte[] hash2)
		{
			// Compares the first hash.Length bytes, so hash2 must be at least as long as hash. An
			// empty hash compares equal.
			bool ret = true;
			for( int i = 0; i < hash.Length; i++)
			{
				if( hash[i] != hash2[i])
				{
					ret = false;
					break;
				}
			}
			return ret;
		}
		#endregion
	}
}
