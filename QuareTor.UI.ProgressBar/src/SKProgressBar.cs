using System;

namespace QuareTor.UI.SKProgress
{
	/// <summary>
	/// Progress window of the sequence-key generation.
	/// </summary>
	public class SKProgressBar : QuareTor.UI.ProgressBar.ProgressBar
	{
		public SKProgressBar()
		{
		}

		//
		// プログレスバー更新
		//
		public void UpdateProgressWappar(int percentage)
		{
			UpdateProgress(percentage);
		}
	}
}
