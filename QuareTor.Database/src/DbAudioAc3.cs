/*
 * Extends the audio record with fields for an AC-3 stream. All fields except textCode and text are
 * Byte codes, stored exactly as given with no range check. Every field except text follows the
 * base pattern of a value plus a flag that only its setter turns true. Getters therefore return 0
 * or false for unset fields, and callers check the matching Is...Flg first. The public constructor
 * fixes the encode type to Audio_AC3. The protected one lets derived records such as DbAudioDDPlus
 * and DbAudioDDLossless pass their own type and still get the same initialization.
 */
using System;
using QuareTor.Common;


namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報＜AC3＞
	/// </summary>
	public class DbAudioAc3 : DbAudio
	{
		
		/// <summary>
		/// The Byte fields from here down hold their codes unchanged as passed to their setters. No
		/// setter checks a range, so any value from 0 to 255 is accepted.
		/// </summary>
		protected Byte sampleRateCode;

		protected Byte bsid;

		protected Byte bitRateCode;

		protected Byte dsurmod;
		
		protected Byte bsmod;

		protected Byte fullSvc;

		protected Byte langcod;

		protected Byte langcod2;
		
		protected Byte mainid;

		protected Byte asvcflags;

		/// <summary>
		/// textCode has its own flag, but text below does not.
		/// </summary>
		protected Boolean textCode;

		/// <summary>
		/// Null until SetText is called. It has no flag, so a null check is the only way to see
		/// whether text was given.
		/// </summary>
		protected String text;

		protected Byte acmod;

		protected Byte lfeon;

		protected Byte numchannels;

		protected Byte frameSizeCode;
		
		/// <summary>
		/// サンプリング周波数の比較フラグ
		/// </summary>
		protected Boolean sampleRateCodeFlg;

		/// <summary>
		/// Ac-3 ビットストリーム識別子 の比較フラグ
		/// </summary>
		protected Boolean bsidFlg;

		/// <summary>
		/// ビットレートの比較フラグ
		/// </summary>
		protected Boolean bitRateCodeFlg;

		/// <summary>
		/// サラウンド  の比較フラグ
		/// </summary>
		protected Boolean dsurmodFlg;

		/// <summary> 
		/// bsmod の比較フラグ
		/// </summary>
		protected Boolean bsmodFlg;

		/// <summary>
		/// fullSvc の比較フラグ
		/// </summary>
		protected Boolean fullSvcFlg;

		/// <summary>
		/// 言語コード の比較フラグ
		/// </summary>
		protected Boolean langcodFlg;

		/// <summary>
		/// 言語コード の比較フラグ
		/// </summary>
		protected Boolean langcod2Flg;

		/// <summary>
		/// mainid  の比較フラグ
		/// </summary>
		protected Boolean mainidFlg;

		/// <summary>
		/// asvcflags の比較フラグ
		/// </summary>
		protected Boolean asvcflagsFlg;

		/// <summary>
		/// textCode の比較フラグ
		/// </summary>
		protected Boolean textCodeFlg;

		/// <summary>
		/// acmod の比較フラグ
		/// </summary>
		protected Boolean acmodFlg;

		/// <summary> 
		/// lfeon の比較フラグ
		/// </summary>
		protected Boolean lfeonFlg;

		/// <summary>
		/// numchannels の比較フラグ
		/// </summary>
		protected Boolean numchannelsFlg;

		/// <summary>
		/// frameSizeCode の比較フラグ
		/// </summary>
		protected Boolean frameSizeCodeFlg;

		
		/// <summary>
		/// Runs the shared initialization after the DbAudio constructor has finished, so the base
		/// fields and flags are already reset when the AC-3 ones are set.
		/// </summary>
		public DbAudioAc3() : 
			base( DbEncodeType.Audio_AC3)
		{
			InitParams_Ac3();
		}
		/// <summary>
		/// Used by derived records that pass their own encode type. It runs the same
		/// initialization, so the AC-3 fields start unset there too.
		/// </summary>
		protected DbAudioAc3( DbEncodeType dbEncodeType) : 
			base(dbEncodeType)
		{
			InitParams_Ac3();
		}
		/// <summary>
		/// Clears text and the AC-3 flags. Any flag not listed still starts false, the C# default
		/// for a Boolean field.
		/// </summary>
		private void InitParams_Ac3(){
			text		= null;

			bsidFlg				= false;
			dsurmodFlg			= false;
			bsmodFlg			= false;
			fullSvcFlg			= false;
			langcodFlg			= false;
			langcod2Flg			= false;
			mainidFlg			= false;
			asvcflagsFlg		= false;
			textCodeFlg			= false;
			acmodFlg			= false;
			lfeonFlg			= false;
			numchannelsFlg		= false;
			frameSizeCodeFlg	= false;
		}

		/// <summary> サンプリング周波数コードを設定するメソッドです。
		/// </summary>
		public void SetSampleRateCode(Byte sampleRateCode)
		{
			// Storing the code and raising the flag together keeps the flag true once a value has
			// been set. Later calls overwrite the value and leave the flag true.
			this.sampleRateCode = sampleRateCode;
			sampleRateCodeFlg = true;
		}

		/// <summary> サンプリング周波数コードを取得するメソッドです。
		/// </summary>
		public Byte GetSampleRateCode()
		{
			return sampleRateCode;
		}

		/// <summary> サンプリング周波数コードに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSampleRateCodeFlg()
		{
			return sampleRateCodeFlg;
		}

		/// <summary> bsidを設定するメソッドです。
		/// </summary>
		public void SetBsid(Byte bsid)
		{
			this.bsid = bsid;
			bsidFlg = true;
		}

		/// <summary> bsidを取得するメソッドです。
		/// </summary>
		public Byte GetBsid()
		{
			return bsid;
		}

		/// <summary> bsidに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsBsidFlg()
		{
			return bsidFlg;
		}

		/// <summary> ビットレートコードを設定するメソッドです。
		/// </summary>
		public void SetBitRateCode(Byte bitRateCode)
		{
			this.bitRateCode = bitRateCode;
			bitRateCodeFlg = true;
		}

		/// <summary> ビットレートコードを取得するメソッドです。
		/// </summary>
		public Byte GetBitRateCode()
		{
			return bitRateCode;
		}

		/// <summary> ビットレートコードに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsBitRateCodeFlg()
		{
			return bitRateCodeFlg;
		}

		/// <summary> 
		/// サラウンドモードを設定します。
		/// </summary>
		public void SetDsurmod(Byte dsurmod)
		{
			this.dsurmod = dsurmod;
			dsurmodFlg = true;
		}

		/// <summary> サラウンドモードを取得します。
		/// </summary>
		public Byte GetDsurmod()
		{
			return dsurmod;
		}

		/// <summary> サラウンドモードに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsDsurmodFlg()
		{
			return dsurmodFlg;
		}

		/// <summary> 
		/// bsmodを設定します。
		/// </summary>
		public void SetBsmod(Byte bsmod)
		{
			this.bsmod = bsmod;
			bsmodFlg = true;
		}

		/// <summary> 
		/// bsmodを取得します。
		/// </summary>
		public Byte GetBsmod()
		{
			return bsmod;
		}

		/// <summary> 
		/// bsmodに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsBsmodFlg()
		{
			return bsmodFlg;
		}

		public void SetFullSvc(Byte fullSvc)
		{
			this.fullSvc = fullSvc;
			fullSvcFlg = true;
		}

		public Byte GetFullSvc()
		{
			return this.fullSvc;
		}

		public Boolean IsFullSvcFlg()
		{
			return this.fullSvcFlg;
		}

		public void SetLangcod(Byte langcod)
		{
			this.langcod = langcod;
			langcodFlg = true;
		}

		public Byte GetLangcod()
		{
			return this.langcod;
		}

		public Boolean IsLangcodFlg()
		{
			return this.langcodFlg;
		}

		public void SetLangcod2(Byte langcod2)
		{
			this.langcod2 = langcod2;
			langcod2Flg = true;
		}

		public Byte GetLangcod2()
		{
			return this.langcod2;
		}

		public Boolean IsLangcod2Flg()
		{
			return this.langcod2Flg;
		}

		public void SetMainid(Byte mainid)
		{
			this.mainid = mainid;
			mainidFlg = true;
		}

		public Byte GetMainid()
		{
			return this.mainid;
		}

		public Boolean IsMainidFlg()
		{
			return this.mainidFlg;
		}

		public void SetAsvcflags(Byte asvcflags)
		{
			this.asvcflags = asvcflags;
			asvcflagsFlg = true;
		}

		public Byte GetAsvcflags()
		{
			return this.asvcflags;
		}

		public Boolean IsAsvcflagsFlg()
		{
			return this.asvcflagsFlg;
		}

		/// <summary>
		/// textCode is a Boolean, so GetTextCode returns false both when false was set and when
		/// nothing was set. IsTextCodeFlg separates the two cases.
		/// </summary>
		public void SetTextCode(Boolean textCode)
		{
			this.textCode = textCode;
			textCodeFlg = true;
		}

		public Boolean GetTextCode()
		{
			return this.textCode;
		}

		public Boolean IsTextCodeFlg()
		{
			return this.textCodeFlg;
		}

		/// <summary>
		/// Unlike the other setters, this stores the string without raising any flag. Passing null
		/// returns the field to its starting state.
		/// </summary>
		public void SetText(String text)
		{
			this.text = text;
		}

		public String GetText()
		{
			return this.text;
		}

		public void SetAcmod(Byte acmod)
		{
			this.acmod = acmod;
			acmodFlg = true;
		}

		public Byte GetAcmod()
		{
			return this.acmod;
		}

		public Boolean IsAcmodFlg()
		{
			return this.acmodFlg;
		}

		public void SetLfeon(Byte lfeon)
		{
			this.lfeon = lfeon;
			lfeonFlg = true;
		}

		public Byte GetLfeon()
		{
			return this.lfeon;
		}

		public Boolean IsLfeonFlg()
		{
			return this.lfeonFlg;
		}

		/// <summary>
		/// numchannels is stored apart from the NumOfChannel value in DbAudio, with its own flag.
		/// Setting one does not set the other.
		/// </summary>
		public void SetNumchannels(Byte numchannels)
		{
			this.numchannels = numchannels;
			numchannelsFlg = true;
		}

		public Byte GetNumchannels()
		{
			return this.numchannels;
		}

		public Boolean IsNumchannelsFlg()
		{
			return this.numchannelsFlg;
		}

		public void SetFrameSizeCode(Byte frameSizeCode)
		{
			this.frameSizeCode = frameSizeCode;
			frameSizeCodeFlg = true;
		}

		public Byte GetFrameSizeCode()
		{
			return this.frameSizeCode;
		}

		public Boolean IsFrameSizeCodeFlg()
		{
			return this.frameSizeCodeFlg;
		}
	}
}
