using System;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using QuareTor.UI.ProgressBar;

namespace QuareTor.External.SimulatorEncoder
{
	/// <summary>
	/// Encodes one graphics asset (PG, IG or TextST) for the simulator into its ES file
	/// (asset.FilePath) and MUI file (asset.FilePath + ".mui"), next to the ES assets before and
	/// after it. The encoder's progress is shown as one transaction out of the caller's total.
	/// </summary>
	public class SimulatorAssetEncoder
	{
		private ProjectMng m_pmng = null;
		private SimulatorProgressBar.SimulatorProgressBar m_progressBar = null;
		private int m_numberOfDoneTransaction = 0;
		private int m_numberOfTotalTransaction = 0;
		private AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);

		public SimulatorAssetEncoder(ProjectMng pmng, SimulatorProgressBar.SimulatorProgressBar progressBar)
		{
			m_pmng = pmng;
			m_progressBar = progressBar;
		}

		/// <summary>
		/// Encodes the asset. The result is the one the encoder reports; a cancel on the progress
		/// bar ends it with Cancel.
		/// </summary>
		/// <param name="asset">エンコードするアセット</param>
		/// <param name="prevESAsset">前のES</param>
		/// <param name="nextESAsset">後のES</param>
		/// <param name="numberOfDoneTransaction">トランザクションが完了した数</param>
		/// <param name="numberOfTotalTransaction">トランザクションの総数</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult Encode(AbstractAsset asset, AbstractAsset prevESAsset, AbstractAsset nextESAsset, int numberOfDoneTransaction, int numberOfTotalTransaction)
		{
			m_numberOfDoneTransaction = numberOfDoneTransaction;
			m_numberOfTotalTransaction = numberOfTotalTransaction;
			m_result = new AuthAppResult(AuthAppResultCode.Success);

			ESPTSAdjuster encoder = new ESPTSAdjuster(m_pmng, asset, asset.FilePath, asset.FilePath + ".mui");
			encoder.NoticeProgress += new NoticeProgressAndStatusHandler(UpdateProgress);
			encoder.InquireCancel += new InquireCancelHandler(m_progressBar.IsCancel);
			encoder.NoticeResult += new NoticeResultHandler(NoticeResult);
			encoder.EnableCancel += new ProgressEnableCancelHandler(m_progressBar.ProgressEnableCancel);
			encoder.PrevESAsset = prevESAsset;
			encoder.NextESAsset = nextESAsset;

			encoder.Encode();

			encoder.Dispose();
			encoder = null;

			if (m_result.IsResultSuccess && m_progressBar.IsCancel())
			{
				m_result = new AuthAppResult(AuthAppResultCode.Cancel);
			}
			return m_result;
		}

		/// <summary>
		/// Shows the encoder's percentage as part of the caller's transactions: with 2 of 4 done,
		/// 50% of this encode shows as 62%.
		/// </summary>
		private void UpdateProgress(string status, int percentage)
		{
			int total = percentage;
			if (m_numberOfTotalTransaction > 0)
			{
				total = (m_numberOfDoneTransaction * 100 + percentage) / m_numberOfTotalTransaction;
			}
			m_progressBar.UpdateProgressAndStatus(status, total);
		}

		private void NoticeResult(AuthAppResult result)
		{
			m_result = result;
		}
	}
}
