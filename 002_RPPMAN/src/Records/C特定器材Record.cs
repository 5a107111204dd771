/*
 * Defines the TO special-material record in the same pattern as the drug record. 項目 attributes
 * give each item's position, mode, length and format, every setter stores the value and calls
 * OnTextChanged, and Accept dispatches to the visitor. Item 7 is reserved and always reads as
 * null.
 */
using System.Collections.Generic;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;
using List = System.Collections.Generic.List<RPPMAN.RecordInterfaces.IRecordBase>;

namespace RPPMAN.Records
{
	[レコード識別情報("TO")]
	public class C特定器材Record : ReceptRecord, I特定器材Record
	{
		/// <summary>
		/// The value 777770000 has nine digits, matching the nine-digit numeric item 3.
		/// </summary>
		internal const int その他の特定器材 = 7_7777_0000;

		private I負担区分 m_負担区分;
		private int m_特定器材コード;
		private decimal m_使用量;
		private 単位コード? m_単位コード;
		private decimal? m_単価;

		[項目(2, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定, true)]
		public I負担区分 負担区分 { get { return m_負担区分; } set { m_負担区分 = value; OnTextChanged(); } }
		[項目(3, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定, true)]
		public int 特定器材コード { get { return m_特定器材コード; } set { m_特定器材コード = value; OnTextChanged(); } }
		[項目(4, 項目Attribute.Modes.英数, 9, 項目Attribute.項目形式Types.可変, true)]
		public decimal 使用量 { get { return m_使用量; } set { m_使用量 = value; OnTextChanged(); } }
		[項目(5, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.固定)]
		public 単位コード? 単位コード { get { return m_単位コード; } set { m_単位コード = value; OnTextChanged(); } }
		[項目(6, 項目Attribute.Modes.英数, 11, 項目Attribute.項目形式Types.可変)]
		public decimal? 単価 { get { return m_単価; } set { m_単価 = value; OnTextChanged(); } }
		[項目(7, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
		public object 予備1 { get { return null; } }

		public override void Accept(IReceptRecordVisitor visitor) { visitor.Visit(this); }
	}
}
