/*
 * Checks whether an outpatient medication support fee 2 add-on is counted, across all dispensings
 * of a reception or within one dispensing. Reception-level overloads delegate to the
 * dispensing-level ones and stop at the first match.
 */
#nullable disable

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.ModelInterfaces
{
	public static class 外来服薬支援料２Extensions
	{
		public static bool Has外来服薬支援料２(this I受付 self)
		{
			foreach (var item in self.Get全調剤())
			{
				if (item.Has外来服薬支援料２())
				{
					return true;
				}
			}
			return false;
		}

		public static bool Has外来服薬支援料２(this I調剤 self)
		{
			// Only add-ons in the counted list are checked; either of two type-2 codes qualifies.
			foreach (I加算料 item in self.全点数計算.加算料List_算定分)
			{
				調剤行為種類2コード? code = item.調剤行為.調剤行為種類2;
				if (code == 調剤行為種類2コード.外来服薬支援料２ || code == 調剤行為種類2コード.外来服薬支援料２_在宅基幹薬局)
				{
					return true;
				}
			}
			return false;
		}

		public static bool Has外来服薬支援料２(this I受付 self, I調剤行為マスター 調剤行為)
		{
			foreach (var item in self.Get全調剤())
			{
				if (item.Has外来服薬支援料２(調剤行為))
				{
					return true;
				}
			}
			return false;
		}

		public static bool Has外来服薬支援料２(this I調剤 self, I調剤行為マスター 調剤行為)
		{
			foreach (I加算料 item in self.全点数計算.加算料List_算定分)
			{
				// This overload matches on the exact action code of the given master rather than
				// on the type-2 code.
				if (item.調剤行為.調剤行為コード == 調剤行為.調剤行為コード)
				{
					return true;
				}
			}
			return false;
		}
	}
}
