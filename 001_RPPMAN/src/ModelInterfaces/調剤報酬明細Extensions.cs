/*
 * Finds a national public fund whose total points equal a given value; when several match, the
 * last one in list order is returned, and null when none do.
 */
#nullable disable

namespace RPPMAN.ModelInterfaces
{
	public static class 調剤報酬明細Extensions
	{
		public static I公費? Get同点数公費(this I調剤報酬明細 self, int 保険点数)
		{
			I公費? r = null;
			foreach (I公的負担 item in self.Get公的負担List())
			{
				var 公費 = item as I公費;
				if (公費 != null && 公費.Is国公費() && 公費.Get合計点数(self) == 保険点数)
				{
					r = 公費;
				}
			}
			return r;
		}
	}
}
