/*
 * Works out a reception's patient charge over its full burden list, building the automatic amount
 * in stages. Before the high-cost limit, it adds the 国公費 calculation's 1-yen amount to an
 * insurer-only charge on the insurance-only points, when that calculation has a public-expense
 * entry and nonzero points. Next it caps the amount at the limit minus earlier amounts at the same
 * institution. Last, a matching regional public expense may lower the amount to its share of the
 * total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算;

public class C受付患者負担金額計算 : C受付負担金額計算Base, I受付患者負担金額計算, I受付負担金額計算Base, I受付計算<decimal>
{
	private I公的負担List m_公的負担List;

	public override I受付点数計算Base 点数計算
	{
		get
		{
			return m_受付.全点数計算;
		}
	}

	public override I公的負担List 公的負担List
	{
		get
		{
			if (m_公的負担List == null)
			{
				m_公的負担List = m_受付.全点数計算.公的負担List;
			}
			return m_公的負担List;
		}
	}

	protected override int 自動金額_高額医療費自己負担限度額適用前
	{
		get
		{
			// Uses the plain base amount when no qualifying public expense exists or its points
			// total zero.
			if (m_受付.国公費一部負担金額計算.公的負担List.Get公費(1) == null || m_受付.国公費一部負担金額計算.点数計算.合計 == 0)
			{
				return base.自動金額_高額医療費自己負担限度額適用前;
			}
			int num = m_受付.国公費一部負担金額計算.自動金額_1円単位;
			int 合計 = m_受付.保険単独分点数計算.合計;
			List<I公的負担> list = new List<I公的負担>();
			foreach (I公的負担 item in 公的負担List)
			{
				if (item is I保険者)
				{
					list.Add(item);
				}
			}
			// Rounds halves away from zero, so 12.5 becomes 13.
			int num2 = Convert.ToInt32(Math.Round(Get患者負担金額(合計, list), MidpointRounding.AwayFromZero));
			return num + num2;
		}
	}

	private int 自動金額_地域公費適用前
	{
		get
		{
			if (Is高額医療費自己負担限度額到達)
			{
				// Clamped at zero: a limit of 10000 with 12000 already charged gives 0.
				return Math.Max(高額医療費自己負担限度額 - 前回までの金額_同一医療機関分_10円単位, 0);
			}
			return 自動金額_高額医療費自己負担限度額適用前;
		}
	}

	public C受付患者負担金額計算(I受付 受付)
		: base(受付)
	{
	}

	protected override I調剤計算<decimal> Get調剤計算(I調剤 調剤)
	{
		return 調剤.患者負担金額計算;
	}

	private I公費 Get地域公費()
	{
		foreach (I公的負担 item in 公的負担List)
		{
			if (item is I公費 i公費)
			{
				// A regional candidate lacks a payer number or fails Is国公費, and must also be among
				// the dispensing payers.
				if (string.IsNullOrEmpty(i公費.負担者番号) || !i公費.Is国公費())
				{
					if (Any調剤負担者().Contains<I公的負担>(i公費))
					{
						return i公費;
					}
				}
			}
		}
		return null;
	}

	private IEnumerable<I公的負担> Any調剤負担者()
	{
		if (!this.点数計算.Has調剤())
		{
			return this.点数計算.公的負担List;
		}
		return m_受付.GetAny調剤負担者(this.点数計算.公的負担List);
	}

	public override int 他の回の負担金額(I受付 other)
	{
		return other.患者負担金額計算.患者負担金額_10円単位;
	}

	public override int 自動金額_1円単位
	{
		get
		{
			int num = 自動金額_地域公費適用前;
			I公費 i公費 = Get地域公費();
			if (i公費 != null)
			{
				// 負担割合 is a percentage, while 手動割合 is divided by ten, so 2 gives 0.2.
				decimal d = C地域公費.Get(i公費.負担者番号).負担割合 / 100m;
				if (i公費.手動割合.HasValue)
				{
					d = i公費.手動割合.Value / 10m;
				}
				decimal d2 = Get合計金額(this.点数計算.合計) * d;
				// Only lowers the amount: a total of 5000 at 0.1 gives 500, which replaces 800.
				if (d2 < num)
				{
					num = Convert.ToInt32(Math.Round(d2, MidpointRounding.AwayFromZero));
				}
			}
			return num;
		}
	}
}
