using System;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using AWindow = QuareTor.Objects.Asset.AWindow;
using CodingType = QuareTor.Objects.Asset.CodingType;
using GraphBaseAsset = QuareTor.Objects.Asset.GraphBaseAsset;
using Window = QuareTor.Objects.Asset.Window;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Window definition segment, which holds at most two windows together with the window_id each
	/// was decoded under.
	/// </summary>
	public class Segment_WDS : Segment
	{
		/// <summary>
		/// Windows
		/// </summary>
		private Window[] m_window = null;

		private byte[] m_window_id = null;

		/// <summary>
		/// Window数
		/// </summary>
		private byte m_numberOfWindows = 0;

		/// <summary>
		/// 転送レート
		/// </summary>
		private double m_rd = 0.0;

		public Segment_WDS(CodingType codingType, SegmentManager segmentManager)
			: base(codingType, segmentManager)
		{
			m_segmentType = ESSegmentType.WDS;
			m_numberOfWindows = 0;
			m_window = new Window[2];
			m_window_id = new byte[2];
			// Transfer rate used as the divisor for decode durations, 256e6.
			m_rd = 256 * Math.Pow(10, 6);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialyze()
		{
			m_numberOfWindows = 0;
			m_window[0] = null;
			m_window[1] = null;
			m_window_id[0] = 0;
			m_window_id[1] = 0;
			base.Initialyze();
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="src"></param>
		public void Copy(Segment_WDS src)
		{
			m_numberOfWindows = src.m_numberOfWindows;
			// Only the used slots are copied; the slots after m_numberOfWindows keep whatever they
			// held.
			for (int i = 0; i < m_numberOfWindows; ++i)
			{
				m_window[i] = src.m_window[i];
				m_window_id[i] = src.m_window_id[i];
			}
		}

		/// <summary>
		/// デコード時間
		/// </summary>
		/// <returns></returns>
		public override ulong GetDecodeDuration(IAssetObject asset)
		{
			double duration = 0;

			Window window = (Window)asset;

			// With no window given, the durations of all windows are summed; otherwise only the
			// matching window's area counts, and an unknown window gives 0.
			if (window == null)
			{
				for (int i = 0; i < m_numberOfWindows; i++)
				{
					AWindow rect = m_window[i].GetWindowRect();
					duration += 720000d * rect.Width * rect.Height;
				}
			}
			else
			{
				for (int i = 0; i < m_numberOfWindows; i++)
				{
					if (m_window[i].ID == window.ID)
					{
						AWindow rect = m_window[i].GetWindowRect();
						// Example: a 1920x100 window gives 192000 x 720000 / 256e6 = 540.
						duration = 720000d * rect.Width * rect.Height;
					}
				}
			}

			return (ulong)Math.Ceiling(duration / m_rd);
		}

		public byte NumberOfWindows
		{
			get { return m_numberOfWindows; }
		}

		public Window this[int idx]
		{
			get { return idx >= m_numberOfWindows ? null : m_window[idx]; }
			set
			{
				// Only appends, at index m_numberOfWindows or lower; once two windows are held,
				// further sets are ignored. The window_id slot is not set here.
				if (idx > m_numberOfWindows ||
					m_numberOfWindows >= 2)
				{
					return;
				}

				// 既に登録済みなら登録しない
				for (int i = 0; i < m_numberOfWindows; i++)
				{
					// A window whose ID is already held is not added a second time.
					if (m_window[i].ID == value.ID)
					{
						return;
					}
				}
				
				m_window[m_numberOfWindows++] = value;
			}
		}

		public byte GetWindowID(Window window)
		{
			// An unknown window gives 0, which cannot be told apart from the first slot.
			byte id = 0;

			for (int i = 0; i < m_numberOfWindows; i++)
			{
				if (m_window[i].ID == window.ID)
				{
					id = (byte)i;
					break;
				}
			}

			return id;
		}

		public Window GetWindow(byte window_id)
		{
			Window videoSize = null;
			for (int i = 0; i < m_numberOfWindows; ++i)
			{
				if (m_window_id[i] == window_id)
				{
					videoSize = m_window[i];
					break;
				}
			}
			return videoSize;
		}

		/// <summary>
		/// No bounds check is made: a third call overflows the two-slot arrays.
		/// </summary>
		public void AddWindow(Window window, byte window_id)
		{
			m_window[m_numberOfWindows] = window;
			m_window_id[m_numberOfWindows] = window_id;
			++m_numberOfWindows;
		}

		/// <summary>
		/// Window定義セグメントのデータ部をコードする
		/// </summary>
		/// <returns></returns>
		public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
		{
			#region // コーディング
			ulong startOffset = offset;

			offset += 3;

			// number_of_Windows
			dataBuff[offset++] = m_numberOfWindows;   // Window Max = 2
			// Window
			for (int i = 0; i < m_numberOfWindows; ++i)
			{
				// window i
				ESWindow.Encode((byte)i, m_window[i], dataBuff, ref offset);
			}

			// セグメントサイズを計算する
			m_length = (uint)(offset - startOffset);

			// セグメント・ディスクリプタ
			ESSegmentDescriptor.Encode(ESSegmentType.WDS, m_length - 3, dataBuff, ref startOffset);
			#endregion コーディング

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public override AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong offset)
		{
			AuthAppResult result = null;

			// ------ Decode ------
			m_bitAccess.Init(dataBuff, (int)offset);
			ESSegmentType segment_type = ESSegmentType.UnKnown;
			uint segment_length = 0;

			// セグメント・ディスクリプタ
			result = Decoder.DecodeSegmentDescriptor(ESSegmentType.WDS, muiItem.segment_size - 3, ref segment_type, ref segment_length, m_bitAccess);
			if (!result.IsResultSuccess)
			{
				return result;
			}

			// number_of_Windows;
			byte number_of_Windows = (byte)m_bitAccess.GetValue(8);

			for (int i = 0; i < number_of_Windows; ++i)
			{
				// window_id;
				// window_horizontal_position;
				// window_vertical_position;
				// window_width;
				// window_height;
				AWindow rect = new AWindow();
				byte window_id = 0;
				ESWindow.Decode(ref window_id, ref rect, m_bitAccess);

				#region // Create Asset
				// Windows are looked up by the decoded window_id, and a new one is created on
				// first sight, so repeated IDs update the same window.
				Window window = ((PGSegmentManager)m_segmentManager).GetWindow(window_id);
				if (window == null)
				{
					((PGSegmentManager)m_segmentManager).AddWindow(window_id, ref window);
				}
				GraphBaseAsset streamAsset = m_segmentManager.StreamAsset;
				window.SetWindowRect(rect, streamAsset.VideoWidth, streamAsset.VideoHeight);
				#endregion
			}

			m_PTS = muiItem.PTS;
			m_DTS = muiItem.DTS;
			return result;
		}
	}

	public class WindowRect
	{
		private ushort m_X;
		private ushort m_Y;
		private ushort m_width;
		private ushort m_height;
		private Window m_windowAsset = null;

		public WindowRect(ushort X, ushort Y, ushort width, ushort height)
		{
			m_X = X;
			m_Y = Y;
			m_width = width;
			m_height = height;
		}
		public WindowRect(WindowRect rect)
		{
			Copy(rect);
		}

		/// <summary>
		/// X
		/// </summary>
		public ushort X
		{
			get { return m_X; }
			set { m_X = value; }
		}
		/// <summary>
		/// Y
		/// </summary>
		public ushort Y
		{
			get { return m_Y; }
			set { m_Y = value; }
		}
		/// <summary>
		/// Width
		/// </summary>
		public ushort Width
		{
			get { return m_width; }
			set { m_width = value; }
		}
		/// <summary>
		/// Height
		/// </summary>
		public ushort Height
		{
			get { return m_height; }
			set { m_height = value; }
		}
		/// <summary>
		/// サイズ
		/// </summary>
		public int Size
		{
			// Returns int so that the product of two ushorts cannot overflow; the maximum is 65535
			// x 65535.
			get { return m_width * m_height; }
		}

		/// <summary>
		/// GetSet Window Asset
		/// </summary>
		public Window WindowAsset
		{
			set { m_windowAsset = value; }
			get { return m_windowAsset; }
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="rect"></param>
		public void Copy(WindowRect rect)
		{
			m_X = rect.X;
			m_Y = rect.Y;
			m_width = rect.Width;
			m_height = rect.Height;
		}
	}
}
