using System;

namespace RPPMAN.Records
{
	/// <summary>
	/// レセプトレコードのレコード識別情報を表す属性クラス
	/// </summary>
	/// <remarks>Attributeサブクラス</remarks>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class レコード識別情報Attribute : Attribute
	{
		/// <summary>
		/// レコード識別番号の文字列を格納するコンポーネント
		/// </summary>
		private readonly string m_mark;

		/// <summary>
		/// レコード識別番号の文字列を取得するアクセッサ
		/// </summary>
		internal string Mark {
			get { return m_mark; }
		}

		/// <summary>
		/// レコード識別番号の文字列を保持するコンストラクタ
		/// </summary>
		/// <param name="mark">レコード識別番号の文字列</param>
		internal レコード識別情報Attribute(string mark) {
			// Mark is the key ReceptRecord.Build matches against the first column, so it must be
			// unique across record classes.
			m_mark = mark;
		}
	}
}
