/*
 * Two payment calculators for a single dispensing that take the dispensing's full score
 * calculation and pair it with either the insurance or the receipt partial-payment calculator of
 * its reception. Their selected-treatment drug fee is always 0, and 受付計算 is null when the
 * dispensing has no reception.
 */
namespace RPPMAN.Models.点数計算;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;


internal class C調剤保険一部負担金額計算 : C調剤負担金額計算Base
{
	#region Constructors

	internal C調剤保険一部負担金額計算(I調剤 調剤) : base(調剤)
	{
	}
	#endregion


	protected override I調剤点数計算Base 点数計算 => m_調剤.全点数計算;
	protected override I受付負担金額計算Base 受付計算 { get => m_調剤.Get受付()?.保険一部負担金額計算; }
	public override decimal 選定療養薬剤料 => 0;
}

internal class C調剤レセプト一部負担金額計算 : C調剤負担金額計算Base
{
	internal C調剤レセプト一部負担金額計算(I調剤 調剤) : base(調剤){}

	protected override I調剤点数計算Base 点数計算 => m_調剤.全点数計算;
	protected override I受付負担金額計算Base 受付計算 { get => m_調剤.Get受付()?.レセプト一部負担金額計算;}
	public override decimal 選定療養薬剤料 => 0;
}
