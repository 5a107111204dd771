/*
 * Turns text into one or more QR symbols through the native qrcodelib.dll and draws them. Encode
 * cuts the text into chunks of at most MaxBytes Shift_JIS bytes, makes one version 13, level L,
 * 8-bit input per chunk, joins the inputs with structured-append headers, and copies each symbol's
 * modules into a managed array. Width, Count and the indexer expose those arrays, and DrawTo
 * paints one of them, so Encode must run first.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using RPPMAN.Print;
using System.Drawing;

namespace RPPMAN.Models {
	/// <summary>
	/// QRCodeライブラリを用いたQRCode変換クラス
	/// </summary>
	public class QRCode {
		#region 内部定数
		/// <summary>
		/// デフォルトバージョン
		/// </summary>
		private const int Version = 13;
		/// <summary>
		/// 誤り訂正レベル
		/// </summary>
		private const QRencLevel EncodeLevel = QRencLevel.QR_ENCLEVEL_L;
		/// <summary>
		/// モード
		/// </summary>
		private const QRencodeMode Mode = QRencodeMode.QR_MODE_8;
		/// <summary>
		/// バイト可能数
		/// </summary>
		private const int MaxBytes = 422;

		#endregion
		#region 内部変数
		/// <summary>
		/// QRCode変換されたデータ(モジュール)
		/// </summary>
		private List<byte[]> datas = new List<byte[]>();
		/// <summary>
		/// QRCodeの幅
		/// </summary>
		private int width;
		#endregion

		#region インポート関数
		// Input structure
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern IntPtr QRinput_new2(int version, QRencLevel level);
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern int QRinput_append(IntPtr input, QRencodeMode mode, int size, IntPtr data);

		// Structured Input structure
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern IntPtr QRinput_Struct_new();
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern int QRinput_Struct_insertStructuredAppendHeaders(IntPtr s);
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern int QRinput_Struct_appendInput(IntPtr s, IntPtr input);
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern void QRinput_Struct_free(IntPtr s);

		// Encode function
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern IntPtr QRcode_encodeInputStructured(IntPtr s);

		// QRcode_List functions
		[DllImport("qrcodelib.dll", CallingConvention = CallingConvention.Cdecl)]
		static private extern void QRcode_List_free(IntPtr qrlist);
		#endregion

		#region QRCode変換処理
		/// <summary>
		/// 文字列をQRコードに変換します。<para />
		/// </summary>
		/// <param name="text"></param>
		public void Encode(string text) {
			// Clears the previous result so that Count and the pages reflect only this text.
			datas.Clear();

			IntPtr s = QRinput_Struct_new();

			foreach (string split in Split(text)) {
				IntPtr input = QRinput_new2(Version, EncodeLevel);

				// Uses Shift_JIS, the same encoding Split measured with, so each chunk stays
				// within MaxBytes.
				byte[] bytes = Encoding.GetEncoding("Shift_JIS").GetBytes(split);
				IntPtr pData = Marshal.AllocHGlobal(bytes.Length);
				Marshal.Copy(bytes, 0, pData, bytes.Length);

				QRinput_append(input, Mode, bytes.Length, pData);
				// The unmanaged copy is released as soon as the append call returns.
				Marshal.FreeHGlobal(pData);

				QRinput_Struct_appendInput(s, input);
			}
			QRinput_Struct_insertStructuredAppendHeaders(s);

			IntPtr _qrlist = QRcode_encodeInputStructured(s);

			QRinput_Struct_free(s);

			// 構造分解
			IntPtr next = _qrlist;
			while (next != IntPtr.Zero) {
				// Walks the native list of symbols until next is zero, one entry per page.
				QRcode_List sList = (QRcode_List)Marshal.PtrToStructure(next, typeof(QRcode_List));
				QRcode symbol = (QRcode)Marshal.PtrToStructure(sList.code, typeof(QRcode));

				// Width keeps the last symbol's value, and DrawTo uses it for every page.
				width = symbol.width;
				byte[] data = new byte[width * width];
				Marshal.Copy(symbol.data, data, 0, width * width);

				datas.Add(data);

				next = sList.next;
			}

			// The native list is freed only after all module bytes are copied out, so datas holds
			// managed copies only.
			QRcode_List_free(_qrlist);
		}

		private IEnumerable<String> Split(String text) {
			int start = 0;
			int length = 0;

			while (true) {
				// Stops when the chunk reaches the end of the text; empty text yields no chunk.
				if (start + length == text.Length) {
					if (length > 0) {
						yield return text.Substring(start);
					}
					yield break;
				}

				// Grows the chunk one character at a time while it fits: for 300 two-byte
				// Shift_JIS characters, 211 fit in 422 bytes and the 212th would need 424, so
				// chunks of 211 and 89 come out.
				if (Encoding.GetEncoding("Shift_JIS").GetByteCount(text.Substring(start, length + 1)) <= MaxBytes) {
					++length;
				} else {
					yield return text.Substring(start, length);
					start += length;
					length = 0;
				}
			}
		}

		/// <summary>
		/// Sequential layout keeps the fields in the order version, width, data, matching the
		/// memory that PtrToStructure reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct QRcode {
			internal int version;
			internal int width;
			internal IntPtr data;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct QRcode_List {
			internal IntPtr code;
			internal IntPtr next;
		}

		#endregion

		#region 内部列挙型

		/// <summary>
		/// These values are passed to the native calls as plain integers, so the numbering must
		/// stay as it is.
		/// </summary>
		private enum QRencLevel {
			QR_ENCLEVEL_L = 0,
			QR_ENCLEVEL_M = 1,
			QR_ENCLEVEL_Q = 2,
			QR_ENCLEVEL_H = 3,
		}
		private enum QRencodeMode {
			QR_MODE_NUL = -1,
			QR_MODE_NUM = 0,
			QR_MODE_AN = 1,
			QR_MODE_8 = 2,
			QR_MODE_KANJI = 3,
			QR_MODE_STRUCTURE = 4,
			QR_MODE_ECI = 5,
			QR_MODE_FNC1FIRST = 6,
			QR_MODE_FNC1SECOND = 7
		}
		#endregion

		#region QRCodeの幅プロパティ
		/// <summary>
		/// QRCodeの幅を取得します。
		/// </summary>
		public int Width {
			get {
				return width;
			}
		}

		public int Count {
			get {
				return datas.Count;
			}
		}

		/// <summary>
		/// QRCodeの要素を取得します
		/// </summary>
		/// <param name="index">要素インデックス番号</param>
		public byte[] this[int index] {
			get {
				return datas[index];
			}
		}
		#endregion

		public void DrawTo(IGraphics g, float left, float top, float zoom, int page) {
			// page indexes the encoded symbols and must be below Count.
			byte[] data = datas[page];

			for (int y = 0; y < width; y++) {
				for (int x = 0; x < width; x++) {
					// Only the lowest bit of each module byte marks a dark module.
					if ((data[y * width + x] & 1) != 0) {
						// Each module becomes a zoom-sized square, so with zoom 2 the module at x
						// = 3 starts at left + 6.
						g.FillRectangle(Brushes.Black, left + x * zoom, top + y * zoom, zoom, zoom);
					} else {
						g.FillRectangle(Brushes.White, left + x * zoom, top + y * zoom, zoom, zoom);
					}
				}
			}
		}

	}
}
