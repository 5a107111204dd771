/*
 * Picks the quantity used for summing: the whole-period day count when set, otherwise the
 * pre-merge quantity.
 */
#nullable disable

namespace RPPMAN.ModelInterfaces.点数計算
{
	public static class 調剤全点数計算Extensions
	{
		public static int Get調剤数量_合算対象(this I調剤全点数計算 self)
		{
			if (self.調剤数量_全体日数.HasValue)
			{
				return self.調剤数量_全体日数.Value;
			}
			return self.調剤数量_合算前;
		}
	}
}
