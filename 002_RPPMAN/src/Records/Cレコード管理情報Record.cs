/*
 * Defines the RC record: one variable-length 英数 item, 管理情報, whose setter raises OnTextChanged, and
 * an Accept that passes nothing to the visitor.
 */
namespace RPPMAN.Records
{
	/// <summary>
	/// レコード管理情報（RC）レコード
	/// </summary>
	[レコード識別情報("RC")]
	public class Cレコード管理情報Record : ReceptRecord
	{
		private string? m_管理情報;

		[項目(2, 項目Attribute.Modes.英数, 100, 項目Attribute.項目形式Types.可変)]
		public string? 管理情報
		{
			get => m_管理情報;
			set
			{
				m_管理情報 = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// ビジターにはレコード管理情報の訪問先がないため、何もしない
		/// </summary>
		public override void Accept(IReceptRecordVisitor visitor)
		{
		}
	}
}
