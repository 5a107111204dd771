/*
 * Defines the IY drug record. Each property carries a 項目 attribute giving its item position,
 * character mode, length and fixed or variable format, and every setter stores the value and then
 * calls OnTextChanged. Items 5 and 6 are reserved and always read as null. Accept passes this
 * record to the visitor's Visit overload for its type.
 */
using System.Collections.Generic;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;
using List = System.Collections.Generic.List<RPPMAN.RecordInterfaces.IRecordBase>;

namespace RPPMAN.Records
{
	[レコード識別情報("IY")]
	public class C医薬品Record : ReceptRecord, I医薬品Record
	{
		/// <summary>
		/// These are the codes that C医薬品Model.Calc医薬品 substitutes for drug codes beginning with 9,
		/// chosen by dosage form.
		/// </summary>
		internal const int 薬評_内服薬 = 630010011;
		internal const int 薬評_注射薬 = 630010012;
		internal const int 薬評_外用薬 = 630010013;

		private I負担区分 m_負担区分;
		private int m_医薬品コード;
		private decimal m_使用量;
		private 混合区分コード? m_混合区分_コード;
		private int? m_混合区分_枝;
		private int? m_配合不適区分;
		private decimal? m_一回用量;

		/// <summary>
		/// Only items 2 to 4 pass the trailing true argument to 項目.
		/// </summary>
		[項目(2, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定, true)]
		public I負担区分 負担区分 { get { return m_負担区分; } set { m_負担区分 = value; OnTextChanged(); } }
		[項目(3, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定, true)]
		public int 医薬品コード { get { return m_医薬品コード; } set { m_医薬品コード = value; OnTextChanged(); } }
		[項目(4, 項目Attribute.Modes.英数, 11, 項目Attribute.項目形式Types.可変, true)]
		public decimal 使用量 { get { return m_使用量; } set { m_使用量 = value; OnTextChanged(); } }
		[項目(5, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public object 予備1 { get { return null; } }
		[項目(6, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public object 予備2 { get { return null; } }
		[項目(7, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public 混合区分コード? 混合区分_コード { get { return m_混合区分_コード; } set { m_混合区分_コード = value; OnTextChanged(); } }
		[項目(8, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public int? 混合区分_枝 { get { return m_混合区分_枝; } set { m_混合区分_枝 = value; OnTextChanged(); } }
		[項目(9, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public int? 配合不適区分 { get { return m_配合不適区分; } set { m_配合不適区分 = value; OnTextChanged(); } }
		[項目(10, 項目Attribute.Modes.英数, 11, 項目Attribute.項目形式Types.可変)]
		public decimal? 一回用量 { get { return m_一回用量; } set { m_一回用量 = value; OnTextChanged(); } }

		public override void Accept(IReceptRecordVisitor visitor) { visitor.Visit(this); }
	}
}
