/*
 * Manages the object definition segments (ODS) of a graphics stream through a working list of
 * Segment_ODS for the current display set. Each entry carries a Used flag that marks whether it
 * takes part, and a cursor walks the list for GetNextODS. The base class decodes ODS from
 * elementary-stream data, looks entries up by index or object ID, assigns relative DTS/PTS and
 * checks the decoded object buffer size; subclasses supply GetNewODS. ODSManager_PG adds an
 * epoch-wide table keyed by object ID, so object IDs and version numbers can be reused across
 * display sets of one epoch. RegistODS fills the working list, SetIDAndVersionNumber maps each
 * used entry onto the epoch table, and SetOmittInf then reads the CanOmitt values that mapping
 * set.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Placement data of one ODS; Initialyze sets every field back to null, Direction.None or zero.
	/// </summary>
	public struct PartialContainInf
	{
		public ODSIDSequence	idSequence;
		public Direction		direction_src;
		public Direction		direction_dst;
		public Segment_ODS_IG	continuaousODS;
		public Segment_ODS_IG	startODS;
		public int				numberOfContain;

		public void Initialyze()
		{
			this.idSequence			= null;
			this.direction_src		= Direction.None;
			this.direction_dst		= Direction.None;
			this.continuaousODS		= null;
			this.startODS			= null;
			this.numberOfContain	= 0;
		}	
	}


	public class ODSManager
	{
		/// <summary>
		/// One byte per pixel of a 1920x1080 frame, 2,073,600 bytes; the same array is passed to
		/// every Segment_ODS this manager creates.
		/// </summary>
		protected const uint	DATABUFF_SIZE = 1920 * 1080 * 1;

		/// <summary>
		/// m_odsList is the working list of Segment_ODS; m_odsAssetList maps an image ID to the
		/// first encoded OdsAsset recorded for it by ReplaceImageToODS.
		/// </summary>
		protected ArrayList		m_odsList = null;
		protected SortedList	m_odsAssetList = null;
		/// <summary>
		/// Position of the next entry GetNextODS examines; Rewind and both initialisers set it back
		/// to 0.
		/// </summary>
		protected ushort		m_currentODS = 0;
		protected AssetFactory	m_assetFactory = null;
		protected CodingType	m_codingType = CodingType.Unknown;
		protected string		m_esFileName = null;
		protected byte[]		m_segmentDataBuff = null;
		protected int			m_maxNumberOfODSs = 0;
		/// <summary>
		/// While true, NumberOfODS reports 0 without clearing the list, so every loop and lookup
		/// bounded by NumberOfODS sees an empty manager.
		/// </summary>
		protected bool			m_isEmpty = false;
		protected uint			m_decodedObjectBufferSize = 0;
		protected string		m_prevESFilePath = null;

		public ODSManager(QuareTor.Objects.Asset.CodingType codingType, AssetFactory assetFactory, string esFileName)
		{
			this.m_assetFactory	= assetFactory;
			this.m_odsList		= new ArrayList();
			this.m_odsAssetList	= new SortedList();
			m_codingType		= codingType;
			m_esFileName		= esFileName;
			m_segmentDataBuff	= new byte[DATABUFF_SIZE];
		}

		/// <summary>
		/// Drops both lists and the buffer, so most other members fail with a
		/// NullReferenceException afterwards.
		/// </summary>
		public void Dispose()
		{
			this.m_segmentDataBuff = null;
			this.m_odsList.Clear();
			this.m_odsList = null;
			this.m_odsAssetList.Clear();
			this.m_odsAssetList = null;
		}

		/// <summary>
		/// Starts a fresh working list and clears ForceEmpty; m_odsAssetList is kept.
		/// </summary>
		virtual public void Initialyze()
		{
			this.m_odsList = new ArrayList();
			this.m_currentODS = 0;
			m_isEmpty = false;
		}

		public void Rewind()
		{
			this.m_currentODS = 0;
		}

		public void ResetUsedFlag()
		{
			for(int i = 0; i < this.m_odsList.Count; i++)
			{
				Segment_ODS ods = (Segment_ODS)this.m_odsList[i];
				ods.Used = false;
			}
		}

		public void SetUsedFlag()
		{
			for(int i = 0; i < this.m_odsList.Count; i++)
			{
				Segment_ODS ods = (Segment_ODS)this.m_odsList[i];
				ods.Used = true;
			}
		}

		public ushort NumberOfODS
		{
			get { 
				ushort number = 0;
				if(m_isEmpty == false)
				{
					number = (ushort)this.m_odsList.Count; 
				}
				return number;
			}
		}

		public ArrayList ODSList{
			get {return this.m_odsList;}
		}

		public bool ForceEmpty{
			get{ return m_isEmpty;}
			set{ m_isEmpty = value;}

		}

		/// <summary>
		/// Replaces the list but leaves m_currentODS, so call Rewind before iterating again.
		/// </summary>
		public void RemoveODS()
		{
			this.m_odsList = new ArrayList();
		}

		/// <summary>
		/// Scans from the end and returns the last Used entry, or null; with Used flags [T, F, T,
		/// F] it returns index 2.
		/// </summary>
		public Segment_ODS GetLastODS()
		{
			Segment_ODS ods = null;
			if(this.NumberOfODS != 0)
			{
				Segment_ODS currentODS = null;
				for(int i = this.NumberOfODS; i > 0; i--)
				{
					currentODS = (Segment_ODS)this.m_odsList[i-1];
					if(currentODS.Used == true)
					{
						ods = currentODS;					
						break;
					}
				}
			}
			return ods;
		}

		/// <summary>
		/// Lays used entries back to back from time 0: durations 10 and 20 give DTS 0 / PTS 10,
		/// then DTS 10 / PTS 30. Unused entries keep their old times.
		/// </summary>
		public void SetODSRelativePTS()
		{
			ulong pts = 0;
			for(int i = 0; i < this.NumberOfODS; i++)
			{
				Segment_ODS ods = (Segment_ODS)this.m_odsList[i];
				if(ods.Used == true)
				{
					ods.DTS = pts;
					pts += ods.GetDecodeDuration();
					ods.PTS = pts;
				}
			}
		}

		public void  RegistODS(ODSManager odsManager)
		{
			CopyODS(odsManager.ODSList);
		}

		/// <summary>
		/// ODSManager_PG.GetNewODS already appends the new entry, so the explicit Add is only for
		/// InteractiveGraphics.
		/// </summary>
		public void CopyODS(ArrayList srcArray)
		{
			m_odsList = new ArrayList();
			for(int i = 0; i < srcArray.Count; i++)
			{	
				Segment_ODS ods = GetNewODS();
				Segment_ODS src = (Segment_ODS)srcArray[i];
				ods.Copy(src);
				if(m_codingType == CodingType.InteractiveGraphics)
				{
					m_odsList.Add(ods);
				}
			}
		}

		/// <summary>
		/// Points every used entry showing the image at the encoded asset. For presentation
		/// graphics, only the first asset per image ID is cached for GetOdsAssetByImageAssetID.
		/// </summary>
		public void ReplaceImageToODS(StillImage image, OdsAsset odsAsset)
		{
			for(int i = 0; i < this.NumberOfODS; i++)
			{
				Segment_ODS ods = (Segment_ODS)m_odsList[i];
				if(ods.Asset.ID == image.ID && ods.Used == true)
				{
					ods.Asset = odsAsset;
					ods.IsEncoded = true;
				}
			}
			if( m_codingType == CodingType.PresentionGraphics 
				&& m_odsAssetList.Contains(image.ID) == false)
			{
				m_odsAssetList.Add(image.ID, odsAsset);
			}
		}

		/// <summary>
		/// Returns null for any idx at or above NumberOfODS, which includes every idx while
		/// ForceEmpty is set.
		/// </summary>
		public Segment_ODS GetODSByIdx(int idx)
		{
			Segment_ODS ods = null;
			if(idx < this.NumberOfODS)
			{
				ods = (Segment_ODS)this.m_odsList[idx];
			}
			return ods;
		}

		/// <summary>
		/// Returns the first entry with the ID, whether or not it is Used.
		/// </summary>
		public Segment_ODS GetODSByObjectID(ushort objectID)
		{
			Segment_ODS getODS = null;
			for(int i = 0; i < this.NumberOfODS; i++)
			{
				Segment_ODS ods = (Segment_ODS)m_odsList[i];
				if(ods.ID == objectID)
				{
					getODS = ods;
					break;
				}
			}
			return getODS;
		}

		/// <summary>
		/// Reads the segment descriptor, then a 16-bit object ID and an 8-bit version. It reuses
		/// the entry with that ID or creates one, and lets Segment_ODS decode the body from byte 6
		/// of dataBuff; the ID and version are three of those bytes.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult DecodeODS(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong esFileOffset)
		{
			AuthAppResult result = null;
			OdsAsset odsAsset = null;
			ODS.CBitAccess bitAccess = new ODS.CBitAccess();
			bitAccess.Init(dataBuff, 0);

			//Not Used
			ESSegmentType segmentType = ESSegmentType.UnKnown;
			uint segmentSize = 0;
			result = Decoder.DecodeSegmentDescriptor(ESSegmentType.ODS, muiItem.segment_size-3, ref segmentType, ref segmentSize, bitAccess);
			if(result.IsResultSuccess == false)
			{
				return result;
			}

			//Object ID
			ushort objectID = (ushort)bitAccess.GetValue(16);
			byte versionNumber = (byte)bitAccess.GetValue(8);
			Segment_ODS ods = GetODSByObjectID(objectID);
			if(ods == null)
			{
				ods = GetNewODS();
				ods.ID = objectID;
			}
			else
			{
				odsAsset = (OdsAsset)ods.Asset;
			}
			ods.VersionNumber = versionNumber;

			// A new OdsAsset, recording this segment's offset, length and ES file, is made only
			// when the version changed; otherwise the existing entry keeps its asset.
			if(ods.IsVersionNumberUpdated)
			{
				if((result = m_assetFactory.NewODS(ref odsAsset)).IsResultSuccess == false)
				{
					return result;
				}
				odsAsset.IsVirtual = false;
				ods.Asset = odsAsset;
				odsAsset.DataOffset = esFileOffset;
				odsAsset.DataLength = (ulong)muiItem.segment_size;
				odsAsset.FilePath = m_esFileName;
			}

			return ods.Decode(muiItem, dataBuff, 6);
		}

		/// <summary>
		/// Skips unused entries and leaves the cursor just past the returned one. With Used flags
		/// [F, T, T], successive calls return index 1, index 2, then null.
		/// </summary>
		public Segment GetNextODS()
		{
			if(m_currentODS < this.NumberOfODS)
			{
				Segment_ODS ods = null;
				while(m_currentODS < this.NumberOfODS)
				{
					Segment_ODS currentODS = (Segment_ODS)m_odsList[m_currentODS];
					if(currentODS.Used == true)
					{
						ods =currentODS;
						m_currentODS++;
						break;
					}
					else
					{
						m_currentODS++;
					}
				}
				return ods;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The base creates nothing; each subclass decides how entries are built and whether they
		/// join the list.
		/// </summary>
		virtual public Segment_ODS GetNewODS()
		{
			return null;
		}

		public int MaxNumberOfODSs
		{
			get{ return this.m_maxNumberOfODSs;}
		}

		/// <summary>
		/// Sums width times height, one byte per pixel, over used entries. If the sum exceeds
		/// m_decodedObjectBufferSize, it logs and returns SizeOverFlow; the PG override instead
		/// returns Success and sets a flag.
		/// </summary>
		virtual public QuareTor.Common.Error.AuthAppResult CheckDecodedObjectBufferSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			uint totalSize = 0;

			ArrayList odsList = m_odsList;
			for(int i = 0; i < odsList.Count; i++)
			{
				Segment_ODS ods = (Segment_ODS)odsList[i];
				if(ods.Used == true)
				{
					StillImage image = (StillImage)ods.Asset;
					totalSize += image.Width * image.Height;
				}
			}

			if(m_decodedObjectBufferSize < totalSize)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheDecodedObjectBufferOverflows", m_decodedObjectBufferSize, totalSize);
				result.Code = AuthAppResultCode.SizeOverFlow;
			}

			return result;
		}

		public string PrevESFilePath
		{
			set{ m_prevESFilePath = value;}
		}
	}

	///////////////////////////////////////////////////////////////////////
	////ODSManagerClass
	///////////////////////////////////////////////////////////////////////
	public class ODSManager_PG : ODSManager
	{
		/// <summary>
		/// At most 64 entries in the working list and 64 object IDs, 0 to 63, per epoch.
		/// </summary>
		private const ushort	MAX_NUMBER_OF_ODS = 64;
		/// <summary>
		/// 4,194,304 bytes: two 1920x1080 objects (4,147,200 bytes) fit, three do not.
		/// </summary>
		private	const uint		SIZEOF_DECODED_OBJECT_BUFFER = 1024*1024*4;

		private PGValidDisplaySetManager	m_validDisplaySetmanager = null;
		/// <summary>
		/// One Segment_ODS per object ID allocated in the current epoch, keyed by int ID. Keys are
		/// always 0 to Count-1, because GetODSWithinEpoch only adds the key equal to Count.
		/// </summary>
		private SortedList					m_epochODSList = null;
		private bool						m_isDecodedObjectBufferSizeOverFlow = false;

		public ODSManager_PG(AssetFactory assetFactory, string esFileName, PGValidDisplaySetManager validDisplaySetmanager)
				:base(CodingType.PresentionGraphics, assetFactory, esFileName)
		{
			m_maxNumberOfODSs				= MAX_NUMBER_OF_ODS;
			m_decodedObjectBufferSize		= SIZEOF_DECODED_OBJECT_BUFFER;
			m_validDisplaySetmanager		= validDisplaySetmanager;
			m_epochODSList					= new SortedList();
		}

		public void Dispose()
		{
			base.Dispose();
			m_epochODSList.Clear();
			m_epochODSList = null;
		}

		/// <summary>
		/// Also starts a new epoch table, unlike Initialyze2.
		/// </summary>
		override public void Initialyze()
		{
			base.Initialyze();
			m_epochODSList = new SortedList();
		}


		/// <summary>
		/// Starts a new display set inside the same epoch: resets the cursor and ForceEmpty but
		/// keeps both lists.
		/// </summary>
		public void Initialyze2()
		{
			this.m_currentODS = 0;
			m_isEmpty = false;
		}

		/// <summary>
		/// RegistODS reads CompositionObjectIdx == -1 as a slot not yet tied to a composition
		/// object, so this must run before registering a display set's images.
		/// </summary>
		public void Initialyze_CompositionObjectInf()
		{
			for(int i = 0 ; i < NumberOfODS ; i ++ )
			{
				Segment_ODS ods = GetODSByIdx(i);
				ods.CompositionObjectIdx = -1;
				ods.CompositionObjectIdx2 = -1;
				ods.ODSAsset_CompositionObjectIdx2 = null;
			}
		}

		public void ResetEpochODSListUsedFlag()
		{
			for(int i = 0;i<m_epochODSList.Count;i++)
			{
				Segment_ODS ods = (Segment_ODS)m_epochODSList.GetByIndex(i);
				ods.Used = false;
			}
		}

		/// <summary>
		/// Returns null once the working list holds 64 entries.
		/// </summary>
		override public Segment_ODS GetNewODS()
		{
			if(NumberOfODS == m_maxNumberOfODSs)
			{
				return null;
			}

			Segment_ODS odsPG = new Segment_ODS(m_codingType, null, m_segmentDataBuff);
			if(odsPG != null)
			{
				this.m_odsList.Add(odsPG);
			}
			return odsPG;
		}


		//for only ODS in a display set
		public QuareTor.Common.Error.AuthAppResult RegistODS(Objects.Asset.StillImage image, int compositionObjectIdx, int displaySetIdx)
		{
			// Uses at most slots 0 and 1. Composition object 0 takes slot 0. A later object reuses
			// slot 0 when its image has the same ID, or the same size and hash; otherwise it takes
			// slot 1, creating an entry when none exists. Slot 0 must already exist for any index
			// other than 0.
			Segment_ODS odsPG = null;

			if(compositionObjectIdx == 0)
			{
				odsPG = GetODSByIdx(0);
			}
			else
			{
				Segment_ODS tmpODS = GetODSByIdx(0);
				StillImage tmpImage = (StillImage)tmpODS.Asset;
				if( tmpImage.ID == image.ID )
				{
					odsPG = tmpODS;
				}
				else if(tmpImage.Width == image.Width && tmpImage.Height == image.Height && ObjectHash.HashCmp(tmpImage.HashValue, image.HashValue))
				{
					odsPG = tmpODS;
				}
					
				if(odsPG == null)
				{
					odsPG = GetODSByIdx(1);
				}
			}

			if(odsPG != null)
			{
				// An OSD image does not overwrite the ImageAssetID of a reused slot.
				if(image.CodingType != CodingType.Still_OSDImage)
				{
					odsPG.ImageAssetID = image.ID;
				}
			}
			else
			{
				odsPG = GetNewODS();
				odsPG.ImageAssetID = image.ID;
			}

			// ID and version are placeholders until SetIDAndVersionNumber assigns epoch values.
			odsPG.ID = 0;
			odsPG.VersionNumber = 0;
			odsPG.Asset = image;
			odsPG.IsEncoded = false;
			odsPG.Used = true;

			// An OSD image is already an OdsAsset, so its position in the source data is kept.
			if(image.CodingType == CodingType.Still_OSDImage)
			{
				odsPG.DataOffset_org	= ((Objects.Asset.OdsAsset)image).DataOffset;
			}
			else
			{
				odsPG.DataOffset_org	= 0;
			}

			// The first composition object showing this slot goes to CompositionObjectIdx, a
			// second one to CompositionObjectIdx2; a further one would overwrite
			// CompositionObjectIdx2.
			if(odsPG.CompositionObjectIdx == -1)
			{
				odsPG.CompositionObjectIdx = compositionObjectIdx;
			}
			else
			{
				odsPG.CompositionObjectIdx2 = compositionObjectIdx;
				if(image.CodingType == CodingType.Still_OSDImage)
				{
					odsPG.ODSAsset_CompositionObjectIdx2 = (OdsAsset)image;
				}
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// For each used entry, an epoch object with identical content lends its ID and version
		/// unchanged, which is what allows omitting the data. Otherwise GetODSWithinEpoch supplies
		/// a new ID at version 0 or a same-size ID with its version raised. The chosen ID is then
		/// written into each composition object that shows the entry.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult SetIDAndVersionNumber(Segment_PCS pcs, EpochFlag compositionState)
		{
			PGDisplaySet puDisplaySet = (PGDisplaySet)pcs.Asset;
			ArrayList validDisplaySetList = new ArrayList();
			// Collects the display sets whose composition-object ID references GetODSWithinEpoch
			// must not take over.
			this.m_validDisplaySetmanager.GetNumberOfValidDisplaySet(pcs, validDisplaySetList);

			//search a image data in epoch ODSList
			for(int idx = 0; idx < this.NumberOfODS; idx++)
			{
				Segment_ODS odsPG = this.GetODSByIdx(idx);
				if(odsPG.Used)
				{
					Segment_ODS omittODS = GetODSByObjectContentsDuringEpoch((StillImage)odsPG.Asset);
					if(omittODS != null)
					{
						odsPG.ID = omittODS.ID;
						odsPG.VersionNumber = omittODS.VersionNumber;
						omittODS.Used = true;
						omittODS.CanOmitt = true;
					}
					else
					{
						AuthAppResult result;
						Segment_ODS epockODS = null;
                        if((result = GetODSWithinEpoch(pcs, (StillImage)odsPG.Asset, validDisplaySetList, ref epockODS)).IsResultSuccess == false)
						{
							return result;	//< erro log has been showed in function GetODSWithinEpoch
						}

						odsPG.ID = epockODS.ID;
						odsPG.VersionNumber = epockODS.VersionNumber;

						epockODS.Asset = odsPG.Asset;
						epockODS.Used = true;
						epockODS.CanOmitt = true;
					}

					CompositionObject co = (CompositionObject)puDisplaySet.CompositionObject[odsPG.CompositionObjectIdx];
					co.ObjectIDRef = odsPG.ID;
					if(odsPG.CompositionObjectIdx2 != -1)
					{
						co = (CompositionObject)puDisplaySet.CompositionObject[odsPG.CompositionObjectIdx2];
						co.ObjectIDRef = odsPG.ID;
					}
				}
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Outside EpochFlag.NormalCase every epoch entry and every working entry is marked not
		/// omittable. In NormalCase, a working entry copies CanOmitt from the epoch entry with the
		/// same content.
		/// </summary>
		public void SetOmittInf(Segment_PCS pcs, EpochFlag compositionState)
		{
			PGDisplaySet puDisplaySet = (PGDisplaySet)pcs.Asset;
			if(compositionState != EpochFlag.NormalCase)
			{
				//all ods in epoch is canOmitt = false
				SetAllODSCanNotOmitt();
			}

			for(int idx = 0; idx < this.NumberOfODS; idx++)
			{
				Segment_ODS odsPG = this.GetODSByIdx(idx);
				if(odsPG.Used)
				{
					odsPG.CanOmitt = false;

					Segment_ODS epockODS = GetODSByObjectContentsDuringEpoch((StillImage)odsPG.Asset);
					if( epockODS != null &&
						compositionState == EpochFlag.NormalCase)
					{	
						odsPG.CanOmitt = epockODS.CanOmitt;
					}
				}
			}
		}

		/// <summary>
		/// Clears CanOmitt on the whole epoch table, then sets it for each ID used in odsList_ap;
		/// an ID missing from the table throws InvalidDataException.
		/// </summary>
		public void SetLastPrecedingAP(ArrayList odsList_ap)
		{
			//all ods in epoch is canOmitt = false
			SetAllODSCanNotOmitt();

			for(int listCount = 0 ; listCount < odsList_ap.Count ; listCount++)
			{
				Segment_ODS ods = (Segment_ODS)odsList_ap[listCount];
				if(ods.Used)
				{
					if(m_epochODSList.Contains((int)ods.ID) )
					{
						Segment_ODS epockODS = (Segment_ODS)m_epochODSList[(int)ods.ID];
						epockODS.CanOmitt = true;
					}
					else
					{
						//here is unreachable.
						string errMsg = QuareTor.Resource.MessageResourceAccessor.GetMessage("InternalError_CanNotFindODSAsset_SetLastPrecedingAP");
						throw new QuareTor.Common.Exceptions.InvalidDataException(errMsg);
					}
				}
			}
		}

		private void SetAllODSCanNotOmitt()
		{
			for(int idx = 0; idx < this.m_epochODSList.Count; idx++)
			{
                Segment_ODS ods = (Segment_ODS)this.m_epochODSList.GetByIndex(idx);
				ods.CanOmitt = false;
			}
		}

		/// <summary>
		/// Outputs are zeroed first, then filled from the epoch entry with the same ID; a missing
		/// ID throws InvalidDataException.
		/// </summary>
		public void GetOmittedODSDataLengthAndOffset(Segment_ODS ods, out ulong dataLength, out ulong dataOffset)
		{
			dataLength = 0;
			dataOffset = 0;
			if(m_epochODSList.Contains((int)ods.ID))
			{
				Segment_ODS epockODS = (Segment_ODS)m_epochODSList[(int)ods.ID];
				dataLength = epockODS.Length;
				dataOffset = epockODS.ESFileOffset;
			}
			else
			{
				//here is unreachable.
				string errMsg = QuareTor.Resource.MessageResourceAccessor.GetMessage("InternalError_CanNotFindODSAsset_GetOmittedODSDataLengthAndOffset");
				throw new QuareTor.Common.Exceptions.InvalidDataException(errMsg);
			}
		}

		/// <summary>
		/// The length is cast to uint when stored.
		/// </summary>
		public void SetEpochODSDataLengthAndOffset(Segment_ODS ods, ulong dataLength, ulong dataOffset)
		{
			if(m_epochODSList.Contains((int)ods.ID))
			{
				Segment_ODS epochODS = (Segment_ODS)m_epochODSList[(int)ods.ID];
				epochODS.Length = (uint)dataLength;
				epochODS.ESFileOffset = dataOffset;
			}
			else
			{
				//here is unreachable.
				string errMsg = QuareTor.Resource.MessageResourceAccessor.GetMessage("InternalError_CanNotFindODSAsset_SetEpochODSDataLengthAndOffset");
				throw new QuareTor.Common.Exceptions.InvalidDataException(errMsg);
			}
		}

		/// <summary>
		/// Picks the first free ID. An ID at or beyond the table's Count is new. An existing ID
		/// qualifies if its entry is unused, its image has the same width and height, its version
		/// is below 255, and no composition object of the collected display sets refers to it.
		/// Example: IDs 0 and 1 are Used, so ID 2 is created at version 0; if ID 1 were instead
		/// unused, same-size, version 3 and unreferenced, it would be returned at version 4.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult GetODSWithinEpoch(Segment_PCS pcs, StillImage image, ArrayList validDisplaySetList, ref Segment_ODS ods)
		{
			int	numberOfValidDisplaySet = validDisplaySetList.Count;

			int index = -1;
			for(int idx = 0; idx < MAX_NUMBER_OF_ODS; idx++)
			{
				if(m_epochODSList.Count <= idx)
				{
					index = idx;
					break;
				}

				// An indexer lookup by key idx, which exists here because keys run 0 to Count-1.
				Segment_ODS epochODS = (Segment_ODS)m_epochODSList[idx];
				if( epochODS.Used == false )
				{
					StillImage epochImage = (StillImage)epochODS.Asset;

					//an image size must be the same
					if(epochImage.Width == image.Width && epochImage.Height == image.Height)
					{
						//for version number of ods
						if(epochODS.VersionNumber < 255)
						{
							bool isUsableID = true;
							for(int i = 0; i < numberOfValidDisplaySet && isUsableID != false; i++)
							{
								PGDisplaySet tmpPGDisplaySet = (PGDisplaySet)validDisplaySetList[i];
								if(tmpPGDisplaySet.CompositionObject != null)
								{
									for(int j = 0; j < tmpPGDisplaySet.CompositionObject.Count; j++)
									{
										CompositionObject compositionObj = (CompositionObject)tmpPGDisplaySet.CompositionObject[j];
										if(compositionObj.ObjectIDRef == idx)
										{
											isUsableID = false;
											break;
										}
									}
								}
							}
							if(isUsableID == true)
							{
								index = idx;
								break;
							}
						}
					}
				}
			}

			//error number of ods exceded
			if(index == -1)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfDifferentSizeImagesInAEpochExceedsMaximum");
				return new AuthAppResult(AuthAppResultCode.ExceedMaxNumberOfObject);
			}

			//CheckObjectVersionNumber
            if(m_epochODSList.Contains(index) == false)
			{
				ods = new Segment_ODS(CodingType.PresentionGraphics, null, m_segmentDataBuff);
                ods.ID = (ushort)index;
				ods.VersionNumber = 0;
				m_epochODSList.Add(index, ods);
			}
			else
			{
				ods = (Segment_ODS)m_epochODSList[index];
				++ods.VersionNumber;
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Returns the first epoch entry, in ID order, whose image has the same ID, or the same
		/// size and hash, whatever its Used flag.
		/// </summary>
		public Segment_ODS GetODSByObjectContentsDuringEpoch(StillImage image)
		{
			Segment_ODS ods = null;
			for(int idx = 0; idx < m_epochODSList.Count; idx++)
			{
				Segment_ODS currentODS = (Segment_ODS)m_epochODSList.GetByIndex(idx);
				StillImage tmpImage = (StillImage)currentODS.Asset;
				if(tmpImage.ID == image.ID)
				{
					ods = currentODS;
	                break;
				}
				else if (tmpImage.Width == image.Width && tmpImage.Height == image.Height
	                && ObjectHash.HashCmp(tmpImage.HashValue, image.HashValue))
				{
					ods = currentODS;
					break;
				}
			}
			return ods;
		}

        /// <summary>
        /// A missing key makes the SortedList indexer return null, which triggers the size and hash
        /// search; the result is null when nothing matches.
        /// </summary>
        public OdsAsset GetOdsAssetByImageAssetID(StillImage image)
        {
            OdsAsset odsAsset = (OdsAsset)m_odsAssetList[image.ID];
            if (odsAsset == null)
            {
                for (int i = 0; i < m_odsAssetList.Count; i++)
                {
                    OdsAsset tmpODS = (OdsAsset)m_odsAssetList.GetByIndex(i);

                    if (image.Width == tmpODS.Width && image.Height == tmpODS.Height
                        && ObjectHash.HashCmp(image.HashValue, tmpODS.HashValue))
                    {
                        odsAsset = tmpODS;
                        break;
                    }
                }

            }
            return odsAsset;
        }

		/// <summary>
		/// Returns the first used entry whose first or second composition index matches.
		/// </summary>
		public Segment_ODS GetODSByCompositionObjectIdx(long compositionObjectIdx)
		{
			Segment_ODS tmpODS = null;
			for(int idx = 0; idx < m_odsList.Count; idx++)
			{
				Segment_ODS currentODS = (Segment_ODS)m_odsList[idx];
				if(currentODS.Used)
				{
					if(currentODS.CompositionObjectIdx == compositionObjectIdx || currentODS.CompositionObjectIdx2 == compositionObjectIdx)
					{
						tmpODS = currentODS;
						break;
					}
				}
			}
			return tmpODS;
		}

		/// <summary>
		/// Sums every epoch entry, used or not, since all of them occupy decoder memory. No member
		/// here clears the flag once it is set.
		/// </summary>
		override public QuareTor.Common.Error.AuthAppResult CheckDecodedObjectBufferSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			uint totalSize = 0;

			for(int i = 0; i < m_epochODSList.Count; i++)
			{
				Segment_ODS ods = (Segment_ODS)m_epochODSList[i];
				StillImage image = (StillImage)ods.Asset;
				totalSize += image.Width * image.Height; 
			}

			if(m_decodedObjectBufferSize < totalSize)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheDecodedObjectBufferOverflows", m_decodedObjectBufferSize, totalSize);
				m_isDecodedObjectBufferSizeOverFlow = true;
			}

			return result;
		}

		public bool IsDecodedObjectBufferSizeOverFlow{
			get{ return m_isDecodedObjectBufferSizeOverFlow;}
		}
	}
}
