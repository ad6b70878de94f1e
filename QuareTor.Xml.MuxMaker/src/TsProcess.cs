using System;
using System.Collections;

namespace QuareTor.Xml.MuxMaker {
/// <summary>
/// Settings for the transport-stream step. AddTsProcess requires the AllM2ts and copy permission
/// flags to be set. Each of the four log flags is written only if its own flag was set.
/// </summary>
public class TsProcess
{
	/// <summary>
	/// TS_process.M2TS_List.CLIP_id要素
	/// 任意、文字列型
	/// </summary>
	protected ArrayList clipId;

	/// <summary>
	/// TS_process.M2TS_List Attribute: All_M2TS
	/// 必須、ブール値
	/// </summary>
	protected bool allM2ts;

	/// <summary>
	/// TS_process.TP_extra_header.copy_permission_indicator要素
	/// atts mask through 0x03
	/// 必須、バイト
	/// </summary>
	protected byte copyPermissionIndicator;

	/// <summary>
	/// TS_process.Log_file_flags.Buffer要素
	/// atts mask through 0x01
	/// 必須、ブール値
	/// </summary>
	protected bool buffer;

	/// <summary>
	/// TS_process.Log_file_flags.Packet要素
	/// atts mask through 0x02
	/// 必須、ブール値
	/// </summary>
	protected bool packet;

	/// <summary>
	/// TS_process.Log_file_flags.General要素
	/// atts mask through 0x04
	/// 必須、ブール値
	/// </summary>
	protected bool general;

	/// <summary>
	/// TS_process.Log_file_flags.Aui要素
	/// atts mask through 0x08
	/// 必須、ブール値
	/// </summary>
	protected bool aui;

	/// <summary>
	/// TP_extra_headerのAll_M2TSの有効性を情報
	/// </summary>
	protected bool allM2tsFlag;

	/// <summary>
	/// TP_extra_headerのcopy_permission_indicatorの有効性を情報
	/// </summary>
	protected bool copyPermissionIndicatorFlag;

	/// <summary>
	/// TP_extra_headerのbufferの有効性を情報
	/// </summary>
	protected bool bufferFlag;

	/// <summary>
	/// TP_extra_headerのpacketの有効性を情報
	/// </summary>
	protected bool packetFlag;

	/// <summary>
	/// TP_extra_headerのgeneralの有効性を情報
	/// </summary>
	protected bool generalFlag;

	/// <summary>
	/// TP_extra_headerのauiの有効性を情報
	/// </summary>
	protected bool auiFlag;

	public TsProcess()
	{
			// Clip ids accumulate in this list, which is separate from the one in DbProcess.
			clipId = new ArrayList();
			allM2ts = false;
			// Zero is only the starting value; it is not written unless SetCopyPermissionIndicator
			// raises the flag.
			copyPermissionIndicator = 0x00;
			allM2tsFlag = false;
			copyPermissionIndicatorFlag = false;
			buffer = false;
			packet = false;
			general = false;
			aui = false;
			bufferFlag = false;
			packetFlag = false;
			generalFlag = false;
			auiFlag = false;
	}

	/**
	* 文字列型のClipIdメンバーに値を追加します
	* @param clipId	ビデオ処理情報のAll_ClipIds
	*/
	public bool SetClipId(string clipId) {
		// Appends only ids of exactly 5 characters, or null; any other length returns false.
		// Repeated calls add repeated M2TS CLIP_id elements.
		bool fRetVal = false;
			if(clipId == null) {
				this.clipId.Add(null);
				fRetVal = true;
			} else if (clipId.Length == 5) {
				this.clipId.Add(clipId);
				fRetVal = true;
			}
			return fRetVal;
	}

	/**
	* 文字列型のClipIdメンバーの値を返します
	* @return ArrayList ビデオ処理情報のClipId
	*/
	public ArrayList GetClipId() {
			return clipId;
	}

	/**
	* ブール値のAllM2tsメンバーに引数の値を設定します
	* @param allM2ts	ビデオ処理情報のAllM2ts
	*/
	public void SetAllM2ts(bool allM2ts) {
			this.allM2ts = allM2ts;
			allM2tsFlag = true;
	}

	/**
	* ブール値のAll_M2tsメンバーの値を返します
	* @return boolean ビデオ処理情報のAll_M2ts
	*/
	public bool GetAllM2ts() {
			return allM2ts;
	}

	/**
	* ビデオ処理情報のAllM2ts有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsAllM2tsFlag() {
			return allM2tsFlag;
	}

	/**
	* バイト型のCopyPermissionIndicatorメンバーに引数の値を設定します
	* @param copyPermissionIndicator	ビデオ処理情報のCopyPermissionIndicator
	*/
	public void SetCopyPermissionIndicator(byte copyPermissionIndicator) {
			// The full byte is stored; no masking is applied here.
			this.copyPermissionIndicator = copyPermissionIndicator;
			copyPermissionIndicatorFlag = true;
	}

	/**
	* バイト型のCopyPermissionIndicatorメンバーの値を返します
	* @return byte ビデオ処理情報のCopyPermissionIndicator
	*/
	public byte GetCopyPermissionIndicator() {
			return copyPermissionIndicator;
	}

	/**
	* ビデオ処理情報のCopyPermissionIndicator有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsCopyPermissionIndicatorFlag() {
			return copyPermissionIndicatorFlag;
	}

	/**
	* ブール値のBufferメンバーに引数の値を設定します
	* @param buffer	ビデオ処理情報のBuffer
	*/
	public void SetBuffer(bool buffer) {
			// Each log flag setter marks the value as set, even when the value is false, so false
			// is still written as an element.
			this.buffer = buffer;
			bufferFlag = true;
	}

	/**
	* ブール値のBufferメンバーの値を返します
	* @return boolean ビデオ処理情報のBuffer
	*/
	public bool GetBuffer() {
			return buffer;
	}

	/**
	* ビデオ処理情報のBuffer有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsBufferFlag() {
			return bufferFlag;
	}

	/**
	* ブール値のPacketメンバーに引数の値を設定します
	* @param packet	ビデオ処理情報のPacket
	*/
	public void SetPacket(bool packet) {
			this.packet = packet;
			packetFlag = true;
	}

	/**
	* ブール値のPacketメンバーの値を返します
	* @return boolean ビデオ処理情報のPacket
	*/
	public bool GetPacket() {
			return packet;
	}

	/**
	* ビデオ処理情報のPacket有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsPacketFlag() {
			return packetFlag;
	}

	/**
	* ブール値のGeneralメンバーに引数の値を設定します
	* @param general	ビデオ処理情報のGeneral
	*/
	public void SetGeneral(bool general) {
			this.general = general;
			generalFlag = true;
	}

	/**
	* ブール値のGeneralメンバーの値を返します
	* @return boolean ビデオ処理情報のGeneral
	*/
	public bool GetGeneral() {
			return general;
	}

	/**
	* ビデオ処理情報のGeneral有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsGeneralFlag() {
			return generalFlag;
	}

	/**
	* ブール値のAuiメンバーに引数の値を設定します
	* @param aui	ビデオ処理情報のAui
	*/
	public void SetAui(bool aui) {
			this.aui = aui;
			auiFlag = true;
	}

	/**
	* ブール値のAuiメンバーの値を返します
	* @return boolean ビデオ処理情報のAui
	*/
	public bool GetAui() {
			return aui;
	}

	/**
	* ビデオ処理情報のAui有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsAuiFlag() {
			return auiFlag;
	}
}
}
