/************************************************************/
/*                                                          */
/*    Emergency Breakデータ（1Unit分）                      */
/*                                                          */
/************************************************************/
using System;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Emergency Breakデータ（1Unit分）
	/// </summary>
	public class EbData
	{
		/// <summary>ドライブメーカー ID</summary>
		protected byte[] m_driveManufacturerID;
		/// <summary>ドライブ機種情報</summary>
		protected byte[] m_driveModel;
		/// <summary>ドライブ ファームウェアバージョン情報</summary>
		protected byte[] m_firmwareVersion;
		/// <summary>ドライブメーカアクション</summary>
		protected byte[] m_driveManufacturerActions;
		/// <summary>はみ出し部分!</summary>
		protected UInt32 m_field;
		/// <summary>はみ出し部分!</summary>
		protected bool m_fieldFlg;
		/// <summary>
		/// Emergency Breakデータ生成クラス（データ部の初期化）
		/// </summary>
		public EbData()
		{
			// All four fields start as 2 zero bytes, and each setter only accepts arrays of
			// exactly 2 bytes.
			m_driveManufacturerID = new byte[2];
			m_driveModel = new byte[2];
			m_firmwareVersion = new byte[2];
			m_driveManufacturerActions = new byte[2];
			// The flag tells an explicit SetField call apart from the default value 0, which is
			// otherwise indistinguishable.
			m_fieldFlg = false;
		}
		/// <summary>
		/// ドライブメーカー IDを設定する
		/// </summary>
		/// <param name="driveManufacturerID">ドライブメーカー IDを設定</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetDriveManufacturerID(byte[] driveManufacturerID)
		{
			bool ret = false;
			// A null array throws instead of returning false, and an accepted array is stored by
			// reference.
			if (driveManufacturerID.Length != 2)
			{
				// 2バイト固定長
			}
			else
			{
				m_driveManufacturerID = driveManufacturerID;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ドライブメーカー IDを返す
		/// </summary>
		/// <returns>ドライブメーカー ID</returns>
		public byte[] GetDriveManufacturerID()
		{
			return m_driveManufacturerID;
		}
		/// <summary>
		/// ドライブ機種情報を設定する
		/// </summary>
		/// <param name="driveModel">ドライブ機種情報を設定</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetDriveModel(byte[] driveModel)
		{
			bool ret = false;
			if (driveModel.Length != 2)
			{
				// 2バイト固定長
			}
			else
			{
				m_driveModel = driveModel;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ドライブ機種情報を返す
		/// </summary>
		/// <returns>ドライブ機種情報</returns>
		public byte[] GetDriveModel()
		{
			return m_driveModel;
		}
		/// <summary>
		/// ドライブ ファームウェアバージョンを設定する
		/// </summary>
		/// <param name="firmwareVersion">ドライブ ファームウェアバージョン</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetFirmwareVersion(byte[] firmwareVersion)
		{
			bool ret = false;
			if (firmwareVersion.Length != 2)
			{
				// 2バイト固定長
			}
			else
			{
				m_firmwareVersion = firmwareVersion;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ドライブ ファームウェアバージョンを返す
		/// </summary>
		/// <returns>ドライブ ファームウェアバージョン</returns>
		public byte[] GetFirmwareVersion()
		{
			return m_firmwareVersion;
		}
		/// <summary>
		/// ドライブメーカアクションをセットする
		/// </summary>
		/// <param name="driveManufacturerActions">ドライブメーカアクション</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetDriveManufacturerActions(byte[] driveManufacturerActions)
		{
			bool ret = false;
			if (driveManufacturerActions.Length != 2)
			{
				// 2バイト固定長
			}
			else
			{
				m_driveManufacturerActions = driveManufacturerActions;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ドライブメーカアクション
		/// </summary>
		/// <returns>ドライブメーカアクション</returns>
		public byte[] GetDriveManufacturerActions()
		{
			return m_driveManufacturerActions;
		}
		/// <summary>
		/// SetField
		/// </summary>
		/// <param name="field">field</param>
		public void SetField(UInt32 field)
		{
			this.m_field = field;
			// The flag stays true once set; no method here clears it again.
			m_fieldFlg = true;
		}
		/// <summary>
		/// GetField
		/// </summary>
		/// <returns>field</returns>
		public UInt32 GetField()
		{
			return m_field;
		}
		/// <summary>
		/// IsFieldFlg
		/// </summary>
		/// <returns>fieldFlg</returns>
		public bool IsFieldFlg()
		{
			return m_fieldFlg;
		}
	}
}
