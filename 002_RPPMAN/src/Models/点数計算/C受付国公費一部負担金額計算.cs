/*
 * Works out a reception's patient charge counting only insurer entries and those public-expense
 * entries that have a payer number and pass Is国公費. A nested wrapper filters the reception's full
 * burden list lazily on each enumeration, and 公的負担List builds it once and caches it. 点数計算 uses the
 * last such public-expense entry to choose the per-payer point calculation, or falls back to the
 * whole reception.
 */
using RPPMAN;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models.点数計算;

public class C受付国公費一部負担金額計算 : C受付負担金額計算Base, I受付国公費一部負担金額計算, I受付負担金額計算Base, I受付計算<decimal>
{
	/// <summary>
	/// Re-filters on every enumeration, so changes in the wrapped list show through.
	/// </summary>
	private class C国公費公的負担List : I公的負担List, IEnumerable<I公的負担>, IEnumerable, IUseDefaultTypeConverter
	{
		private readonly I公的負担List baseList;

		internal C国公費公的負担List(I公的負担List baseList)
		{
			this.baseList = baseList;
		}

		public IEnumerator<I公的負担> GetEnumerator()
		{
            var baseList = this.baseList as IEnumerable<I公的負担>;
            foreach (I公的負担 item in baseList)
			{
				if (item is I保険者)
				{
					yield return item;
				}
				else if (item is I公費 i公費 && !string.IsNullOrEmpty(i公費.負担者番号) && i公費.Is国公費())
				{
					yield return i公費;
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public I保険者 保険
		{
			get
			{
				return baseList.保険;
			}
		}

		/// <summary>
		/// n is 1-based: n=1 returns the first qualifying entry, while n&lt;=0 is never decremented
		/// to zero and yields null.
		/// </summary>
		public I公費 Get公費(int n)
		{
            var baseList = this.baseList as IEnumerable<I公的負担>;
            foreach (I公的負担 item in baseList)
			{
				if (item is I公費 i公費 && !string.IsNullOrEmpty(i公費.負担者番号) && i公費.Is国公費())
				{
					n--;
					if (n == 0)
					{
						return i公費;
					}
				}
			}
			return null;
		}

		public int Count
		{
			get
			{
				// Counts insurer entries as well as qualifying public-expense entries.
				return System.Linq.Enumerable.Count(this, (I公的負担 item) => true);
			}
		}
	}

	private I公的負担List m_公的負担List;

	public override I受付点数計算Base 点数計算
	{
		get
		{
			I公費 i公費 = (公的負担List.OfType<I公費>()).LastOrDefault();
			if (i公費 == null)
			{
				return m_受付.全点数計算;
			}
			return m_受付.Get負担者別点数計算(i公費);
		}
	}

	public override I公的負担List 公的負担List
	{
		get
		{
			if (m_公的負担List == null)
			{
				m_公的負担List = new C国公費公的負担List(m_受付.全点数計算.公的負担List);
			}
			return m_公的負担List;
		}
	}

	public C受付国公費一部負担金額計算(I受付 受付)
		: base(受付)
	{
	}

	protected override I調剤計算<decimal> Get調剤計算(I調剤 調剤)
	{
		return 調剤.国公費一部負担金額計算;
	}

	public override decimal Get患者負担金額(int 点数, IEnumerable<I公的負担> 負担者)
	{
		// An empty payer list also returns zero, while null goes to the base calculation.
		if (負担者 != null && !(負担者.OfType<I公費>()).Any())
		{
			return 0m;
		}
		return base.Get患者負担金額(点数, 負担者);
	}

	public override int 他の回の負担金額(I受付 other)
	{
		return other.国公費一部負担金額計算.患者負担金額_10円単位;
	}
}
