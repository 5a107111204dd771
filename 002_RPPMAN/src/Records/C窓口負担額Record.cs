using RPPMAN.Enums;
using static RPPMAN.Records.項目Attribute;

namespace RPPMAN.Records;

/// <summary>
/// 窓口負担額レセプト情報
/// </summary>
[レコード識別情報("MF")]
public class C窓口負担額Record : ReceptRecord, I窓口負担額Record
{

	///<summary>窓口負担額区分</summary>
	[項目(2, Modes.数字, 2, 項目形式Types.固定, true)]
	public 窓口負担額区分コード 窓口負担額区分 { get => m_窓口負担額区分; set { m_窓口負担額区分 = value; OnTextChanged(); } }
	/// <summary>
	/// Setting 窓口負担額区分 raises OnTextChanged so the record text is rebuilt; the 負担額 fields from 項目 3
	/// to 33 always yield null and have no setter.
	/// </summary>
	private 窓口負担額区分コード m_窓口負担額区分;

	///<summary>負担額（１）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(3, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備1 { get => null; }

	///<summary>負担額（２）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(4, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備2 { get => null; }

	///<summary>負担額（３）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(5, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備3 { get => null; }

	///<summary>負担額（４）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(6, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備4 { get => null; }

	///<summary>負担額（５）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(7, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備5 { get => null; }

	///<summary>負担額（６）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(8, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備6 { get => null; }

	///<summary>負担額（７）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(9, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備7 { get => null; }

	///<summary>負担額（８）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(10, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備8 { get => null; }

	///<summary>負担額（９）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(11, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備9 { get => null; }

	///<summary>負担額（10）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(12, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備10 { get => null; }

	///<summary>負担額（11）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(13, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備11 { get => null; }

	///<summary>負担額（12）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(14, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備12 { get => null; }

	///<summary>負担額（13）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(15, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備13 { get => null; }

	///<summary>負担額（14）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(16, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備14 { get => null; }

	///<summary>負担額（15）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(17, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備15 { get => null; }

	///<summary>負担額（16）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(18, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備16 { get => null; }

	///<summary>負担額（17）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(19, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備17 { get => null; }

	///<summary>負担額（18）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(20, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備18 { get => null; }

	///<summary>負担額（19）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(21, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備19 { get => null; }

	///<summary>負担額（20）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(22, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備20 { get => null; }

	///<summary>負担額（21）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(23, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備21 { get => null; }

	///<summary>負担額（22）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(24, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備22 { get => null; }

	///<summary>負担額（23）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(25, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備23 { get => null; }

	///<summary>負担額（24）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(26, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備24 { get => null; }

	///<summary>負担額（25）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(27, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備25 { get => null; }

	///<summary>負担額（26）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(28, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備26 { get => null; }

	///<summary>負担額（27）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(29, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備27 { get => null; }

	///<summary>負担額（28）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(30, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備28 { get => null; }

	///<summary>負担額（29）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(31, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備29 { get => null; }

	///<summary>負担額（30）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(32, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備30 { get => null; }

	///<summary>負担額（31）</summary>
	///<remarks>
	///<para>NULL　可</para>
	///</remarks>
	[項目(33, Modes.数字, 9, 項目形式Types.可変)]
	public object 予備31 { get => null; }

	///<summary>
	///訪問者を受け入れます。
	///</summary>
	///<param name="visitor">訪問者</param>
	public override void Accept(IReceptRecordVisitor visitor) { visitor.Visit(this); }
}/* end of class */
