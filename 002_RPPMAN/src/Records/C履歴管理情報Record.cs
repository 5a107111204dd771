using System;

namespace RPPMAN.Records
{
	/// <summary>
	/// 履歴管理情報レコード
	/// </summary>
	public class C履歴管理情報Record : ReceptRecord, I履歴管理情報Record
	{
		#region ヘルパー関数
		/// <summary>
		/// GetValues と SetValues で使用するフィールド値の配列
		/// </summary>
		private string[]? fields;

		/// <summary>
		/// フィールド値の配列を返す
		/// GetText で使用される
		/// </summary>
		/// <returns>フィールド値の配列</returns>
		protected override string[]? GetValues()
		{
			// Null until SetValues or SetText has run.
			return fields;
		}

		/// <summary>
		/// フィールド値の配列を受け取る
		/// SetText で使用される
		/// </summary>
		/// <param name="data">フィールド値の配列</param>
		protected override void SetValues(string[] data)
		{
			// Stores the array as given without checking the field count.
			fields = data;
			OnTextChanged();
		}
		/// <summary>
		/// 文字列から値を設定する
		/// </summary>
		/// <param name="text">文字列（項目区切り：半角,）</param>
		public void SetText(string text)
		{
			// Splits on every comma with no quoting, so a value that itself holds a comma becomes
			// two fields. An empty string yields one empty field.
			SetValues(text.Split(','));
		}
		#endregion

		/// <summary>
		/// ビジター
		/// </summary>
		/// <param name="visitor">ビジター</param>
		public override void Accept(IReceptRecordVisitor visitor)
		{
			// Double dispatch to the visitor's overload for this history record.
			visitor.Visit(this);
		}
	}

}
