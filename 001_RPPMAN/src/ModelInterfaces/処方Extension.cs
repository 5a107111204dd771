/*
 * Unit drug cost overloads for a prescription. Each public-funding variant picks the n-th public
 * fund from the statement's burden list and passes the instance Get単位薬剤料 a filter that checks
 * whether a burden list contains that fund.
 */
#nullable disable

using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.ModelInterfaces
{
	public static class 処方Extension
	{
		public static int Get単位薬剤料(this I処方 self)
		{
			// A null filter is passed when no public fund is selected.
			return self.Get単位薬剤料(null);
		}

		public static int Get単位薬剤料_第一公費(this I処方 self, I調剤報酬明細 調剤報酬明細)
		{
			return self.Get単位薬剤料_公費(調剤報酬明細, 1);
		}

		public static int Get単位薬剤料_第二公費(this I処方 self, I調剤報酬明細 調剤報酬明細)
		{
			return self.Get単位薬剤料_公費(調剤報酬明細, 2);
		}

		public static int Get単位薬剤料_第三公費(this I処方 self, I調剤報酬明細 調剤報酬明細)
		{
			return self.Get単位薬剤料_公費(調剤報酬明細, 3);
		}

		public static int Get単位薬剤料_第四公費(this I処方 self, I調剤報酬明細 調剤報酬明細)
		{
			return self.Get単位薬剤料_公費(調剤報酬明細, 4);
		}

		public static int Get単位薬剤料_公費(this I処方 self, I調剤報酬明細 明細, int n)
		{
			return self.Get単位薬剤料_公費(明細.Get公的負担List(), n);
		}

		public static int Get単位薬剤料_公費(this I処方 self, IEnumerable<I公的負担> 公的負担List, int n)
		{
			// n is 1-based and counts only I公費 entries, skipping other burden types; if fewer than
			// n exist, i is null and the filter tests Contains(null).
			I公費 i = 公的負担List.OfType<I公費>().Skip(n - 1).FirstOrDefault();
			return self.Get単位薬剤料((IEnumerable<I公的負担> t) => t.Contains(i));
		}
	}
}
