/*
 * Holds one composition segment (m_cs), a window segment, PDS and ODS managers and an end segment,
 * and hands them out one at a time in the order CS, WDS, PDS, ODS, END through GetNextSegment,
 * tracked by m_stage. Rewind restarts that sequence at CS and rewinds both managers, while
 * Initialyze parks it at END and clears the managers' used flags. The composition-related members
 * cast m_cs to ISegment_CS, and the PDS and ODS members forward to the managers, so those must be
 * set before use. The virtual encode, decode and add-window entry points return an Error result
 * unless overridden.
 */
using System.Collections;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Common;
using MUI;
using QuareTor.UI.ProgressBar;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.EncDec
{
	public class SegmentManager
	{
		/// <summary>
		/// Values follow the order in which GetNextSegment emits segments; NoMoreSegments is
		/// terminal and yields only null.
		/// </summary>
		public enum	Stage	{CS=0, WDS, PDS, ODS, END, NoMoreSegments};
		private QuareTor.Objects.Asset.CodingType	m_codingType	= default(QuareTor.Objects.Asset.CodingType);
		protected Segment			m_cs		= null;
		protected Segment_WDS		m_wds		= null;
		protected PDSManager		m_pdsManager	= null;
		protected ODSManager		m_odsManager	= null;
		protected Segment_END		m_end		= null;
		/// <summary>
		/// Starting at END means GetNextSegment returns the END segment, then null, until Rewind is
		/// called.
		/// </summary>
		protected Stage				m_stage		= Stage.END;
		/// <summary>
		/// When zero, GetNextSegment skips the WDS stage entirely; CopyWDS sets it to 1.
		/// </summary>
		protected ushort			m_numberOfWDS = 0;

		protected AssetFactory		m_assetFactory	= null;
		protected string			m_esFileName	= null;
		protected QuareTor.Objects.Asset.VideoFrameRate	m_frameRate	= default(QuareTor.Objects.Asset.VideoFrameRate);
		protected VideoFrameGrid	m_videoFrameGrid	= null;

		public SegmentManager(QuareTor.Objects.Asset.CodingType codingType, QuareTor.Objects.Asset.VideoFrameRate frameRate, AssetFactory assetFactory, string esFileName)
		{
			m_esFileName = esFileName;
			m_assetFactory = assetFactory;
			m_codingType = codingType;
			m_frameRate = frameRate;
			m_wds = new Segment_WDS(codingType, this);
			m_end = new Segment_END(codingType, this);
		}
		/// <summary>
		/// Only the WDS and END references are dropped; the CS and both managers keep whatever was
		/// assigned.
		/// </summary>
		public void Dispose()
		{
			m_wds	= null;
			m_end	= null;
		}
		public ODSManager ODSManager
		{
			get	{	return m_odsManager;	}
			set	{	m_odsManager = value;	}
		}
		public PDSManager PDSManager
		{
			get	{	return m_pdsManager;	}
			set	{	m_pdsManager = value;	}
		}
		public ushort CompositionNumber
		{
			get	{	return ((ISegment_CS)m_cs).CompositionNumber;}
			set	{	((ISegment_CS)m_cs).CompositionNumber = value;}
		}
		public QuareTor.Objects.Asset.EpochFlag CompositionState
		{
			get	{	return ((ISegment_CS)m_cs).CompositionState;}
		}

		public QuareTor.Objects.Asset.GraphBaseAsset StreamAsset
		{
			get	{	return ((ISegment_CS)m_cs).StreamAsset;		}
			set	{	((ISegment_CS)m_cs).StreamAsset = value;		}
		}

		public VideoFrameGrid VideoFrameGrid
		{
			set	{	m_videoFrameGrid = value;	}
		}

		/// <summary>
		/// Call before a GetNextSegment pass so CS comes first and the managers restart their PDS
		/// and ODS iteration.
		/// </summary>
		public void Rewind()
		{
			m_stage = Stage.CS;
			m_pdsManager.Rewind();
			m_odsManager.Rewind();
		}

		public void AddCompositionNumber()
		{
			((ISegment_CS)m_cs).AddCompositionNumber();
		}

		public ulong GetVideoInitializeDuration()
		{
			return ((ISegment_CS)m_cs).GetVideoInitializeDuration();
		}

		public Stage stage
		{
			get	{	return m_stage;		}
			set	{	m_stage = value;	}
		}

		public AssetFactory AssetFactory
		{
			get	{	return m_assetFactory;	}
		}

		public string ESFileName
		{
			get	{	return m_esFileName;	}
		}

		#region EncDec
		/// <summary>
		/// Leaves the stage at END, so until Rewind only the END segment is produced.
		/// </summary>
		public virtual void Initialyze(bool isNewEpoch)
		{
			m_stage = Stage.END;
			m_cs.Initialyze();
			m_pdsManager.ResetUsedFlag();
			m_odsManager.ResetUsedFlag();
		}
		
		public virtual AuthAppResult SetSegmentConstruction(bool isCheckOnly, bool isNewEpoch, uint totalDisplaySetCount, QuareTor.Objects.Asset.IGPGDisplaySet displaySet
			, QuareTor.Objects.Asset.IGPGDisplaySet displaySet_prev
			, QuareTor.Objects.Asset.IGPGEpoch epoch)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}

		public virtual AuthAppResult DecodeSegment(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong esFileOffset)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}
		public Segment GetCS()
		{
			return m_cs;
		}
		public Segment_WDS WDS
		{
			get	{	return m_wds;	}
			set	{	m_wds = value;	}
		}
		public Segment_END END
		{
			get { return m_end; }
		}
		public ushort NumberOfWDS
		{
			get	{	return m_numberOfWDS;	}
			set { m_numberOfWDS = value; }
		}
		/// <summary>
		/// The PDS manager's ForceEmpty flag, seen through this segment manager (Encoder clears and
		/// restores it around the acquisition point display sets).
		/// </summary>
		public bool ForceEmpty
		{
			get	{	return m_pdsManager.ForceEmpty;	}
			set	{	m_pdsManager.ForceEmpty = value;	}
		}
		public ushort NumberOfPDS
		{
			get	{	return m_pdsManager.NumberOfPDS;	}
		}
		public ushort NumberOfODS
		{
			get	{	return m_odsManager.NumberOfODS;	}
		}
		public ArrayList PDSArray
		{
			get	{	return m_pdsManager.PDSArray;	}
		}
		public ArrayList ODSArray
		{
			get	{	return m_odsManager.ODSList;	}
		}

		/// <summary>
		/// Loops until a stage yields a segment. Example: no WDS, two PDS and one ODS gives CS,
		/// PDS, PDS, ODS, END, then null on every later call.
		/// </summary>
		public Segment GetNextSegment()
		{
			Segment segment = null;
			while(true)
			{
				if (m_stage == Stage.CS)
				{
					segment = m_cs;
					m_stage = Stage.WDS;
					break;
				}
				else if (m_stage == Stage.WDS)
				{
					m_stage = Stage.PDS;
					// Continuing re-enters the loop at the PDS stage instead of returning null for
					// a missing window.
					if(m_numberOfWDS == 0) 
						continue;

					segment = m_wds;
					break;
				}
				else if (m_stage == Stage.PDS)
				{
					// The stage advances to ODS once the count is zero or the manager returns
					// null.
					if(NumberOfPDS != 0)
					{
						segment = m_pdsManager.GetNextPDS();
						if(segment != null)
							break;
					}
					m_stage = Stage.ODS;
				}
				else if (m_stage == Stage.ODS)
				{
					if(NumberOfODS != 0)
					{
						segment = m_odsManager.GetNextODS();
						if(segment != null)
							break;
					}
					m_stage = Stage.END;
				}
				else if (m_stage == Stage.END)
				{
					segment = m_end;
					m_stage = Stage.NoMoreSegments;
					break;
				}
				else if (m_stage == Stage.NoMoreSegments)
				{
					// Segment is still null here, which tells the caller the set is finished.
					break;
				}
			}
			return segment;
		}

		/// <summary>
		/// True when an epoch-start set follows an earlier set, or when a non-epoch-start set
		/// differs from the previous one. An epoch start with no previous set gives false.
		/// </summary>
		protected bool IsNeedIncrementCompositionNumber(QuareTor.Objects.Asset.IGPGDisplaySet displaySet, QuareTor.Objects.Asset.IGPGDisplaySet displaySet_prev)
		{
			bool needInc = false;
			if( displaySet.EpochFlag == QuareTor.Objects.Asset.EpochFlag.EpochStart)
			{
				if(displaySet_prev != null)
				{
					needInc = true;
				}
			}
			else
			{
				// IsSameDisplaySet answers "same", so the branches below invert it: same means no
				// increment.
				needInc = ((ISegment_CS)m_cs).IsSameDisplaySet(displaySet_prev);
				if( needInc)
				{
					needInc = false;
				}
				else
				{
					needInc = true;
				}
			}
			return needInc;
		}
		#endregion

		#region Add segment
		public virtual AuthAppResult AddWindow(byte window_id, ref QuareTor.Objects.Asset.Window window)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}

		/// <summary>
		/// Setting the count to one makes GetNextSegment emit the copied WDS.
		/// </summary>
		public void CopyWDS(Segment_WDS wds)
		{
			m_numberOfWDS = 1;
			m_wds.Copy(wds);
		}

		public Segment_PDS GetPDSByPaletteID(byte paletteID)
		{
			return m_pdsManager.GetPDSByPaletteID(paletteID);
		}

		public void CopyPDS(ArrayList pdsArray)
		{
			m_pdsManager.CopyPDS(pdsArray);
		}

		public Segment_ODS GetODSByObjectID(ushort objectID)
		{
			return m_odsManager.GetODSByObjectID(objectID);
		}

		public void CopyODS(ArrayList srcArray)
		{
			m_odsManager.CopyODS(srcArray);
		}
		#endregion
	}
}
