using System;

namespace RPPMAN.Records
{
	/// <summary>
	/// レセプトレコードの記録項目の位置・モード・最大バイト数・形式・記録必須を表す属性
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class 項目Attribute : Attribute
	{
		/// <summary>
		/// 記録項目の位置
		/// </summary>
		private readonly int m_index;
		/// <summary>
		/// 記録項目のモード
		/// </summary>
		private readonly Modes m_mode;
		/// <summary>
		/// 記録項目の最大バイト数
		/// </summary>
		private readonly int m_max_bytes;
		/// <summary>
		/// 記録項目の形式
		/// </summary>
		private readonly 項目形式Types m_項目形式;
		/// <summary>
		/// 記録(レコード)の必須項目 
		/// </summary>
		private readonly bool m_need;

		/// <summary>
		/// モード：入出力モードを設定します。
		/// 現在設定されているモードで項目の出力・入力が可能になります。
		/// </summary>
		public enum Modes {

			/// <summary>
			/// 指定なし
			/// </summary>
			NONE,
			/// <summary>
			/// 数字
			/// </summary>
			数字, 
			/// <summary>
			/// 英数
			/// </summary>
			英数,
			/// <summary>
			/// 漢字
			/// </summary>
			漢字,
			/// <summary>
			/// 英数または漢字
			/// </summary>
			英数または漢字
		}

		/// <summary>
		/// 項目形式：記録項目が固定長か可変長かを指定します。
		/// </summary>
		public enum 項目形式Types {

			/// <summary>
			/// 指定なし
			/// </summary>
			NONE,
			/// <summary>
			/// 規定の長さを定める桁数の上の桁を半角0埋めする(左ゼロ詰め)設定します
			/// </summary>
			固定,
			/// <summary>
			/// 規定の長さを超えない桁数内であれば、文字数設定を超え書きを行うことを許可する
			/// </summary>
			可変
		}

		/// <summary>
		/// 記録項目の項目を取得する
		/// </summary>
		internal int Index { get { return m_index; } }

		/// <summary>
		/// 記録項目モードの表示を取得する
		/// </summary>
		internal Modes モード { get { return m_mode; } }

		/// <summary>
		/// 記録項目の最大バイト数を取得する
		/// </summary>
		internal int 最大バイト数 { get { return m_max_bytes; } }

		/// <summary>
		/// 記録項目の形式を取得する
		/// </summary>
		internal 項目形式Types 項目形式 { get { return m_項目形式; } }

		/// <summary>
		/// 記録項目の記録必須を取得する
		/// </summary>
		internal bool 記録必須 { get { return m_need; } }

		/// <summary>
		/// 記録必須の記録項目の文字列をつくる
		/// </summary>
		/// <param name="index">記録項目の項目</param>
		/// <param name="mode">記録項目のモード</param>
		/// <param name="max_bytes">記録項目の最大バイト数</param>
		/// <param name="項目形式">記録項目の形式</param>
		/// <param name="need">記録必須かそれ以外か</param>
		internal 項目Attribute(int index, Modes mode, int max_bytes, 項目形式Types 項目形式, bool need) {
			// Index 1 is taken by the record identifier. Top-level properties number from 2, and
			// list element properties from 1. For fixed fields, 最大バイト数 is the output width, and a
			// mode other than 数字 or 英数 throws when the field is read or written.
			m_index = index;
			m_mode = mode;
			m_max_bytes = max_bytes;
			m_項目形式 = 項目形式;
			m_need = need;
		}

		/// <summary>
		/// 任意の記録項目の文字列をつくる
		/// </summary>
		/// <param name="index">記録項目の項目</param>
		/// <param name="mode">記録項目のモード</param>
		/// <param name="max_bytes">記録項目の最大バイト数</param>
		/// <param name="項目形式">記録項目の形式</param>
		internal 項目Attribute(int index, Modes mode, int max_bytes, 項目形式Types 項目形式)
			: this(index, mode, max_bytes, 項目形式, false) {
		}

		/// <summary>
		/// マップの記録項目の行番号を割り振る
		/// </summary>
		/// <param name="index">記録項目の行番号</param>
		internal 項目Attribute(int index) : this(index, Modes.NONE,  -1, 項目形式Types.NONE) {
		}

		/// <summary>
		/// マップの記録項目の行番号 + 記録必須項目を文字列で出力する
		/// </summary>
		/// <returns>マップの記録項目</returns>
		public override string ToString()
		{
			// Required fields end with ※. For example, "3:数字,5,固定,※".
			return string.Format("{0}:{1},{2},{3},{4}", Index, モード, 最大バイト数, 項目形式, 記録必須 ? "※" : "");
		}
	}
}
