/*
 * Holds one effect's settings. SetType, SetFadeType and SetAnchor turn strings into enum values by
 * lowercasing and comparing, and on an unknown string they log through BdnError and throw
 * InvalidDataException. Durations and offset times are kept twice, as a working value and an Org
 * value, so one can change while the other stays as read. Each effect owns its own Crop, Position,
 * Color and Fade objects. Steps is checked only later, when BdnGraphicTextCommon.AddEffect accepts
 * the effect.
 */
using System;
using QuareTor.Common.Error;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnEffect の概要の説明です。
	/// </summary>
	public class BdnEffect
	{

		// イベント分割状態
		public enum EffectStatusInfo
		{
			/// <summary>
			/// Values run 0 to 3 in declaration order, and a new effect starts as NoDivide.
			/// </summary>
			NoDivide = 0,
			DivideStart,
			DivideContinue,
			DivideEnd
		}

		private EffectType m_type = EffectType.Else;
		private ulong m_duration = 0;
		private AnchorType m_anchor = AnchorType.Else;
		/// <summary>
		/// A new effect counts as inclusive until told otherwise.
		/// </summary>
		private bool m_inclusive = true;
		/// <summary>
		/// Starts at 0, which AddEffect rejects. AddEffect accepts only 2 to 255, or -1, which it
		/// turns into 255, so the reader must set Steps before adding the effect.
		/// </summary>
		private int m_steps = 0;

		// エフェクトの保存用
		private ulong m_orgDuration = 0;
		/// <summary>
		/// These are the working offsets, separate from the Org pair below, so changing one leaves
		/// the value read from the XML intact.
		/// </summary>
		private ulong m_offsetStartTC = 0;
		private ulong m_offsetEndTC = 0;
		private ulong m_OrgOffsetStartTC = 0;
		private ulong m_OrgOffsetEndTC = 0;
		/// <summary>
		/// Null until assigned, and nothing here checks it for uniqueness.
		/// </summary>
		private string m_effectID = null;

		// Initial値の時間
		private ulong m_interval_minimum = 0;
		
		/// <summary>
		/// Created per effect, so two effects never share these objects unless a setter assigns the
		/// same instance to both.
		/// </summary>
		private Crop m_crop = new Crop();
		private Position m_position = new Position();
		private Color m_color = new Color();
		private Fade m_fade = new Fade();
		
		private ulong m_orgEventInTc = 0;
		private ulong m_orgEventOutTc = 0;
		
		// イベント分割状態
		private EffectStatusInfo m_EffectStatusInfo = EffectStatusInfo.NoDivide;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BdnEffect()
		{
		}

		/// <summary>
		/// 初期値の時間
		/// </summary>
		public ulong IntervalMinimum
		{
			get 
			{
				return m_interval_minimum;
			}
			set 
			{
				m_interval_minimum = value;
			}
		}

		/// <summary>
		/// BDNXMLからのInTc
		/// </summary>
		public ulong OrgEventInTc
		{
			get 
			{
				return m_orgEventInTc;
			}
			set 
			{
				m_orgEventInTc = value;
			}
		}

		/// <summary>
		/// BDNXMLからのOutTc
		/// </summary>
		public ulong OrgEventOutTc
		{
			get 
			{
				return m_orgEventOutTc;
			}
			set 
			{
				m_orgEventOutTc = value;
			}
		}

		/// <summary>
		/// 分割状態
		/// </summary>
		public EffectStatusInfo EffectStatus
		{
			get 
			{
				return m_EffectStatusInfo;
			}
			set 
			{
				m_EffectStatusInfo = value;
			}
		}

		/// <summary>
		/// エフェクトタイプ
		/// </summary>
		public EffectType Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

		/// <summary>
		/// エフェクトタイプセット
		/// </summary>
		public void SetType(string type)
		{
			// Matching ignores case, so "FADE" and "Fade" both give EffectType.Fade. A null
			// argument throws NullReferenceException at ToLower before any branch runs.
			if(string.Compare(type.ToLower(), "fade") == 0)
			{
				m_type = EffectType.Fade;
			}
			else if(string.Compare(type.ToLower(), "position") == 0)
			{
				m_type = EffectType.Position;
			}
			else if(string.Compare(type.ToLower(), "crop") == 0)
			{
				m_type = EffectType.Crop;
			}
			else if(string.Compare(type.ToLower(), "color") == 0)
			{
				m_type = EffectType.Color;
			}
			else
			{
				// Invalid effect type
				BdnError.ErrorOutput(AuthAppResultCode.BdnNotSupportedEffect, type);
				// The error is logged before the throw, so it reaches the output even if the
				// caller catches the exception; m_type keeps its earlier value.
				throw new QuareTor.Common.Exceptions.InvalidDataException(type);
			}
		}

		/// <summary>
		/// フェードタイプセット
		/// </summary>
		public void SetFadeType(string fadeType)
		{
			// Writes into the Fade object held now, so assigning a new Fade afterwards loses this
			// setting.
			if(string.Compare(fadeType.ToLower(), "fadein") == 0)
			{
				m_fade.FadeType = FadeType.FadeIn;
			}
			else if(string.Compare(fadeType.ToLower(), "fadeout") == 0)
			{
				m_fade.FadeType = FadeType.FadeOut;
			}
			else
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnUnKnownFadeType, fadeType);
				throw new QuareTor.Common.Exceptions.InvalidDataException(fadeType);
			}
		}

		/// <summary>
		/// エフェクトの継続時間
		/// </summary>
		public ulong Duration
		{
			get
			{
				return m_duration;
			}
			set
			{
				m_duration = value;
			}
		}
		
		/// <summary>
		/// エフェクトの継続時間（BDNXMLからのもの）
		/// </summary>
		public ulong OrgDuration
		{
			get
			{
				return m_orgDuration;
			}
			set
			{
				m_orgDuration = value;
			}
		}

		/// <summary>
		/// 継続時間の計算の方法
		/// </summary>
		public AnchorType Anchor
		{
			get
			{
				return m_anchor;
			}
			set
			{
				m_anchor = value;
			}
		}

		/// <summary>
		/// AnchorNomber をセット
		/// </summary>
		public void SetAnchor(string anchor)
		{
			// Only "start" and "end" are accepted, in any case; anything else is logged and
			// thrown, and Anchor keeps its earlier value.
			if(string.Compare(anchor.ToLower(), "start") == 0)
			{
				m_anchor = AnchorType.Start;
			}
			else if(string.Compare(anchor.ToLower(), "end") == 0)
			{
				m_anchor = AnchorType.End;
			}
			else
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnUnKnownAnchorType, anchor);
				throw new QuareTor.Common.Exceptions.InvalidDataException(anchor);
			}
		}

		/// <summary>
		/// 継続時間に最終時刻流無限大が含まれるか
		/// </summary>
		/// <value><c>true</c> if inclusive; otherwise, <c>false</c>.</value>
		public bool Inclusive
		{
			get
			{
				return m_inclusive;
			}
			set
			{
				m_inclusive = value;
			}
		}

		/// <summary>
		/// 前後に存在する値の引く時間
		/// </summary>
		public int Steps
		{
			get
			{
				return m_steps;
			}
			set
			{
				m_steps = value;
			}
		}

		/// <summary>
		/// エフェクトID
		/// </summary>
		public string EffectID
		{
			get
			{
				return m_effectID;
			}
			set
			{
				m_effectID = value;
			}
		}

		/// <summary>
		/// エフェクトのオフセット時間
		/// </summary>
		public ulong OffsetStartTC
		{
			get
			{
				return m_offsetStartTC;
			}
			set
			{
				m_offsetStartTC = value;
			}
		}

		/// <summary>
		/// エフェクトのオフセット時間
		/// </summary>
		public ulong OffsetEndTC
		{
			get
			{
				return m_offsetEndTC;
			}
			set
			{
				m_offsetEndTC = value;
			}
		}


		/// <summary>
		/// エフェクトのオフセット時間（BDNXMLからのもの）
		/// </summary>
		public ulong OrgOffsetStartTC
		{
			get
			{
				return m_OrgOffsetStartTC;
			}
			set
			{
				m_OrgOffsetStartTC = value;
			}
		}

		/// <summary>
		/// エフェクトのオフセット時間（BDNXMLからのもの）
		/// </summary>
		public ulong OrgOffsetEndTC
		{
			get
			{
				return m_OrgOffsetEndTC;
			}
			set
			{
				m_OrgOffsetEndTC = value;
			}
		}

		/// <summary>
		/// Crop Class
		/// </summary>
		public Crop Crop
		{
			get
			{
				return m_crop;
			}
			set
			{
				m_crop = value;
			}
		}

		/// <summary>
		/// Position クラス
		/// </summary>
		public Position Position
		{
			get
			{
				return m_position;
			}
			set
			{
				m_position = value;
			}
		}

		/// <summary>
		/// Color Class
		/// </summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		/// <summary>
		/// Fade クラス
		/// </summary>
		public Fade Fade
		{
			get
			{
				return m_fade;
			}
			set
			{
				m_fade = value;
			}
		}
	}
}
