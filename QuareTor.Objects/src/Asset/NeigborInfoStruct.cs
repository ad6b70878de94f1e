/*
 * Serializable links from a button to its four neighbours, held both as Button values and as
 * 16-bit button ID references.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct NeigborInfoStruct
    {
		/// <summary>
		/// 仕様書通りの64bit情報(未使用)
		/// </summary>
        public Button UpperButtonRef;
		/// <summary>
		/// 仕様書通りの64bit情報(未使用)
		/// </summary>
        public Button LowerButtonRef;
		/// <summary>
		/// 仕様書通りの64bit情報(未使用)
		/// </summary>
        public Button LeftButtonRef;
		/// <summary>
		/// 仕様書通りの64bit情報(未使用)
		/// </summary>
        public Button RightButtonRef;

        /// <summary>
        /// The 16-bit IDs stand apart from the Button fields; nothing here keeps the two in step.
        /// </summary>
        public UInt16 upper_button_id_ref;
        public UInt16 lower_button_id_ref;
        public UInt16 left_button_id_ref;
        public UInt16 right_button_id_ref;
    }
}
