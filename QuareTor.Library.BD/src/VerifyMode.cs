using System;

using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;


namespace QuareTor.Library.BD
{
	/// <summary>
	/// Enum type of VerifyMode
	/// </summary>
	public enum VerifyMode
	{
		/// <summary>Executing the Normal Verification</summary>
		Normal,
		/// <summary>Executing the Verification checking without unused resources</summary>
		CheckWithoutUnusedContent
	}
}
