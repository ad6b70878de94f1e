/*
 * Runs the encoder that matches the asset's coding type, after handing it the video-sync adjust
 * values held in inherited fields. For presentation graphics, the full PG asset is loaded first,
 * and so is the previous asset when one is set. After a successful encode, the adjusted
 * presentation start, start and end times are copied back into the caller's asset. Interactive
 * graphics and TextST assets are encoded as given. This object's progress, cancel and result
 * delegates are attached to each inner encoder, so its listeners also receive the inner encoder's
 * notifications.
 */
using System.Text;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Library.ODS;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;

using MUI;

using QuareTor.UI.ProgressBar;
using QuareTor.Library;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// ES/PTS調整用のクラスです。動画とのPTS同期などが必要な際にこちらのクラスを使用すると良い。
	/// </summary>
	public class ESPTSAdjuster : Encoder
	{
		/// <summary>
		/// Only the asset is kept here; its coding type goes to the base constructor, which Encode
		/// later branches on.
		/// </summary>
		public ESPTSAdjuster(ProjectMng pmng, AbstractAsset asset, string esFileName, string muiFileName)
			: base(pmng, asset.CodingType, esFileName, muiFileName)
		{
			m_asset	= asset;
		}

		/// <summary>
		/// Takes the project manager, file names, delegates and neighbouring assets from an
		/// existing encoder, so this adjuster reports through the same listeners as that encoder.
		/// </summary>
		public ESPTSAdjuster(Encoder encoder, AbstractAsset asset)
			: base(encoder.ProjectMng, asset.CodingType, encoder.ESFileName, encoder.MUIFileName)
		{
			m_asset					= asset;
			NoticeProgress			+= encoder.GetNoticeProgress();
			InquireCancel			+= encoder.GetInquireCancel();
			NoticeResult			+= encoder.GetNoticeResult();
			EnableCancel			+= encoder.GetEnableCancel();
			PrevESAsset				= encoder.PrevESAsset;
			NextESAsset				= encoder.NextESAsset;
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// エンコード
		/// </summary>
		public void Encode()
		{
			// PG takes the longest path because the asset passed in may not hold its epochs, so a
			// full copy is built before encoding.
			if(((AbstractAsset)m_asset).CodingType == CodingType.PresentionGraphics)			//< グラフィック
			{
				AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
				PGAsset pgAsset = null;

				//< 本体ファイルのIDで本体のPGを取得する
				if(! (result = GetFullPGAsset((PGAsset)m_asset, out pgAsset)).IsResultSuccess)
				{
					// A failed load ends the run through Finished with that result, and no encoder
					// is created.
					base.Finished(result);
					return;
				}
				PGAsset prevPGAssetFull = null;
				// The previous asset is swapped for its full copy so the PG encoder sees its
				// complete content when it is passed on below.
				if(PrevESAsset != null)
				{
					if(! (result = GetFullPGAsset((PGAsset)PrevESAsset, out prevPGAssetFull)).IsResultSuccess)
					{
						base.Finished(result);
						return;
					}
					PrevESAsset = prevPGAssetFull;
				}

				PGEncoder encoder = new PGEncoder(m_pmng, pgAsset, m_esFileName, m_muiFileName);

				encoder.NoticeProgress			+= base.GetNoticeProgress();
				encoder.InquireCancel			+= base.GetInquireCancel();
				encoder.NoticeResult			+= base.GetNoticeResult();
				encoder.EnableCancel			+= base.GetEnableCancel();
				encoder.PrevESAsset				= PrevESAsset;
				encoder.NextESAsset				= NextESAsset;
				// The same adjust values are passed to all three encoder types, so one set of
				// video-sync settings covers any stream.
				encoder.SetAdjustParam(m_videoAsset, m_vesInfo_video, m_videoOffset, m_presentationStartTime, m_presentationEndTime, m_syncStartPTSOfPlayItem);

				//< エンコード
				encoder.Encode();

				// The encoder worked on pgAsset, which is a separate object returned by
				// GetFullPGAsset, so the adjusted times reach m_asset only through these copies
				// and only on success.
				if(encoder.Result.IsResultSuccess)
				{
					//< Adjust後のStreamPresentationStartTimeとPSのスタートをリストア
					((GraphBaseAsset)(PGAsset)m_asset).StreamPresentationStartTime = pgAsset.StreamPresentationStartTime;
					((PGAsset)m_asset).StartTime = pgAsset.StartTime;
					((PGAsset)m_asset).EndTime = pgAsset.EndTime;
				}

				pgAsset = null;
				prevPGAssetFull = null;
				encoder.Dispose();
				encoder = null;
			}
			else if(((AbstractAsset)m_asset).CodingType == CodingType.InteractiveGraphics)			//< IG
			{
				// IG encodes m_asset itself, so there is no copy-back step.
				IGEncoder encoder = new IGEncoder(m_pmng, (IGAsset)m_asset, m_esFileName, m_muiFileName);

				encoder.NoticeProgress			+= base.GetNoticeProgress();
				encoder.InquireCancel			+= base.GetInquireCancel();
				encoder.NoticeResult			+= base.GetNoticeResult();
				encoder.EnableCancel			+= base.GetEnableCancel();
				encoder.PrevESAsset				= PrevESAsset;
				encoder.NextESAsset				= NextESAsset;
				encoder.SetAdjustParam(m_videoAsset, m_vesInfo_video, m_videoOffset, m_presentationStartTime, m_presentationEndTime, m_syncStartPTSOfPlayItem);

				//< エンコード
				encoder.Encode();

				encoder.Dispose();
				encoder = null;
			}
			else				//< TextST
			{
				// Unlike the other branches, TextST gets no previous or next asset.
				TextSTEncoder encoder = new TextSTEncoder(m_pmng, (TextSTAsset)m_asset, m_esFileName, m_muiFileName);

				encoder.NoticeProgress			+= base.GetNoticeProgress();
				encoder.InquireCancel			+= base.GetInquireCancel();
				encoder.NoticeResult			+= base.GetNoticeResult();
				encoder.EnableCancel			+= base.GetEnableCancel();
				encoder.SetAdjustParam(m_videoAsset, m_vesInfo_video, m_videoOffset, m_presentationStartTime, m_presentationEndTime, m_syncStartPTSOfPlayItem);

				//< エンコード
				encoder.Encode();

				encoder.Dispose();
				encoder = null;
			}
		}
		/// <summary>
		/// 本体のアセットを取得
		/// </summary>
		/// <param name="pgAsset_in"></param>
		/// <param name="pgAsset_out"></param>
		/// <returns></returns>
		private AuthAppResult GetFullPGAsset(PGAsset pgAsset_in, out PGAsset pgAsset_out)
		{
			// Builds a full PG asset in one of two ways, depending on the input's
			// NonDisplayChildrenFlag, and returns it through pgAsset_out.
			AuthAppResult	result	= new AuthAppResult(AuthAppResultCode.Success);

			pgAsset_out	= null;

			// With the flag set, the asset is rebuilt from the ES file through PGDecoder_NoDB.
			// Otherwise it is fetched with its instances from the project manager.
			if(pgAsset_in.NonDisplayChildrenFlag)
			{
				result = PGDecoder_NoDB.GetPGFromESFile(m_pmng, pgAsset_in.ID, out pgAsset_out);
			}
			else
			{
				pgAsset_out	= (PGAsset)m_pmng.GetAssetWithInstance(pgAsset_in.ID, ObjectType.PG, 3);	// nestLevel 3: epochs, display sets and compositions
				if(pgAsset_out == null)
				{
					// A missing asset becomes an Error code. pgAsset_out stays null, so callers
					// must check the result before using it.
					result.Code = AuthAppResultCode.Error;
				}
			}

			if(result.IsResultSuccess)
			{
				// Only on success, the input's file path is copied onto the loaded asset.
				pgAsset_out.FilePath	= pgAsset_in.FilePath;
			}
			return result;
		}
	}
}
