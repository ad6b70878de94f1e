/*
 * Decodes a stored PG asset again from its ES file, with a null project manager and temp decode
 * on, so that its epochs can be rebuilt on demand; the outcome arrives through NoticeResult into a
 * static field.
 */
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.ProgressBar;

using QuareTor.Common;

namespace QuareTor.Library.EncDec
{
	public class PGDecoder_NoDB
	{
		/// <summary>
		/// ESファイルからPGを一時的に復号する
		/// </summary>
		/// <param name="pmng">Project Manager</param>
		/// <param name="id">PG Asset ID</param>
		/// <param name="pg_out">PG Asset</param>
		/// <returns>処理結果</returns>
		public static AuthAppResult GetPGFromESFile( ProjectMng pmng, long id, out PGAsset pg_out)
		{

			PGAsset pg = (PGAsset)pmng.GetAsset(id, ObjectType.PG);
			pg_out = pg;
			if (pg == null)
			{
				m_result.Code = AuthAppResultCode.Error;
				return m_result;
			}

			// Saved because decoding overwrites APInterval on the asset, and restored on success.
			ulong api = pg.APInterval;

			// Refuses unless the asset is marked as having non-displayed children and holds no
			// epochs yet.
			if (pg.NonDisplayChildrenFlag == false || ( pg.Epochs != null && pg.Epochs.Count != 0 ))
			{
				m_result.Code = AuthAppResultCode.Error;
				return m_result;
			}


			PGDecoder decoder = new PGDecoder(null, pg, pg.FilePath, pg.FilePath + ".mui");

			decoder.NoticeResult += new NoticeResultHandler(NoticeResult);
			decoder.IsTempDecode = true;
			decoder.Decode();
			
			if(m_result.IsResultSuccess)
			{
				pg.APInterval = api;
				pg.UpdateStartEndTime();
				pg.NonDisplayChildrenFlag = true;
			}
			
			decoder.Dispose();
			decoder = null;
			return m_result;
		}
	
		/// <summary>
		/// Shared by all calls; it holds whatever the decoder last passed to NoticeResult.
		/// </summary>
		static AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);
		public static void NoticeResult(AuthAppResult result)
		{
			m_result = result;
		}

	}
}
