/*
 * Computes default presentation timestamps for an effect within an effect sequence, counted from
 * the start or from the end of the sequence and offset by the display set's PTS. It also decides
 * whether a background colour setting has changed, comparing only the fields that matter for the
 * current image type. The three serializable classes below hold per-state button data: an object
 * ID range, an untyped list of object references, and, for the selected and activated states, a
 * sound ID together with its SoundAsset reference.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Resource;
using QuareTor.Objects.Asset;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
    public abstract class BackColorInfoCheck
    {
        /// <summary>
        /// エフェクトをあてられる最初のDefaultPTS値を求める
        /// </summary>
        /// <param name="disp"></param>
        /// <param name="seq"></param>
        /// <param name="effect"></param>
        /// <returns></returns>
        public static ulong GetInEffectDefaultPTS(IGDisplaySet disp, EffectSequence seq, Effect effect)
        {
            // Sums the durations of the effects before the first one whose ID matches, walking
            // forward. For example, durations 10, 20 and 30 with the third as target give pos =
            // 30. If no ID matches, pos is the total of every duration.
            ulong pos = 0;
            for (int i = 0; i < seq.Effects.Count; i++)
			{
                if ( ((Effect)seq.Effects[i]).ID == effect.ID)
                    break;
                pos += ((Effect)seq.Effects[i]).GetEffectDuration();
			}

            // The offset is relative to the display set, so the result is an absolute PTS.
            return pos + disp.GetPts();
        }

        /// <summary>
        /// エフェクトをあてられるラスののDefaultPTS値を求める
        /// </summary>
        /// <param name="disp"></param>
        /// <param name="seq"></param>
        /// <param name="effect"></param>
        /// <returns></returns>
        public static ulong GetOutEffectDefaultPTS(IGDisplaySet disp, EffectSequence seq, Effect effect)
        {
            ulong pos = 0;

            // Walks backward from the last effect and sums the durations of the effects after the
            // matching one. For example, durations 10, 20 and 30 with the first as target give pos
            // = 50.
            for (int i = seq.Effects.Count - 1; i >= 0; i--)
			{
                if (((Effect)seq.Effects[i]).ID == effect.ID)
                    break;
                pos += ((Effect)seq.Effects[i]).GetEffectDuration();
        }

            return pos + disp.GetPts();
    }


        /// <summary>
        /// 更新を比較する。
        /// true=更新有りです。
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        /// <returns></returns>
        public static bool IsUpdate(BackColorInfo before, BackColorInfo after)
        {
            // Returns false when either side is null, so a missing value never counts as a change.
            bool bret = false;

            if (before != null && after != null)
            {
                // A change of image type is an update no matter what the other fields hold.
                if (before.ImageType != after.ImageType)
                {
                    bret = true;
                }
                else
                {
                    switch (after.ImageType)
                    {
                        case BackColorImageType.None:
                            // For a plain colour, all four components (Y, Cr, Cb, T) are compared,
                            // and a difference in any one of them is an update.
                            if (before.BackColor.Y != after.BackColor.Y ||
                                before.BackColor.Cr != after.BackColor.Cr ||
                                before.BackColor.Cb != after.BackColor.Cb ||
                                before.BackColor.T != after.BackColor.T)
                            {
                                bret = true;
                            }
                            break;
                        case BackColorImageType.StillImageAsset:
                            // Only the reference IDs are compared, so StillImageRef must be set on
                            // both objects when the type is StillImageAsset.
                            if (before.StillImageRef.ID != after.StillImageRef.ID)
                            {
                                bret = true;
                            }
                            break;
                        case BackColorImageType.VideoAsset:
                            // For a video background, the reference ID, SetPTS and DefaultPTS are
                            // each checked, and any one difference sets the result.
                            if (before.VideoRef.ID != after.VideoRef.ID) 
                            {
                                bret = true;
                            }
                            if (before.SetPTS != after.SetPTS) 
                            {
                                bret = true;
                            }
                            if (before.DefaultPTS != after.DefaultPTS) 
                            {
                                bret = true;
                            }
                            break;
                        // Image types not listed are never reported as updated when the type
                        // itself is unchanged.
                        default:
                            break;
                    }
                }
            }
            return bret;
        }
    }

    #region ユーザー制御情報　格納用クラス
    /// <summary>
    /// Normalstate
    /// </summary>
    [Serializable]
    public class NormalStateInfoStruct
    {
        /// <summary>
        /// Start and end object IDs bound the range of objects used in the normal state, and
        /// ObjectRef holds the referenced objects in an untyped list.
        /// </summary>
        public ushort start_object_id_ref = 0;
        public ushort end_object_id_ref = 0;
        public System.Collections.ArrayList ObjectRef = new System.Collections.ArrayList();
        public ButtonRepeatFlag RepeatFlag = ButtonRepeatFlag.NonRepeat;

        public NormalStateInfoStruct()
        {
        }
    }

    [Serializable]
    public class SelectedStateInfoStruct
    {
        /// <summary>
        /// sound_id_ref stores the sound's numeric ID, and SoundRef holds the asset object itself;
        /// null means no asset is attached.
        /// </summary>
        public byte sound_id_ref = 0;
        public SoundAsset SoundRef = null;
        public ushort start_object_id_ref = 0;
        public ushort end_object_id_ref = 0;
        public System.Collections.ArrayList ObjectRef = new System.Collections.ArrayList();
        public ButtonRepeatFlag RepeatFlag = ButtonRepeatFlag.NonRepeat;

        public SelectedStateInfoStruct()
        {
        }
    }

    [Serializable]
    public class ActivatedStateInfoStruct
    {
        /// <summary>
        /// The activated state has the same object ID range and sound pair as the selected state
        /// but has no repeat flag.
        /// </summary>
        public ushort start_object_id_ref = 0;
        public ushort end_object_id_ref = 0;
        public byte sound_id_ref = 0;
        public SoundAsset SoundRef = null;
        public System.Collections.ArrayList ObjectRef = new System.Collections.ArrayList();

        public ActivatedStateInfoStruct()
        {
        }
    }
    #endregion
}
