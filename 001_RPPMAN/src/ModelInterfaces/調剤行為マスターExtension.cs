/*
 * Overloads of Get点数 that wrap a day count and base points in Lazy values for the master's core
 * point calculation. Unless given, the base points default to Get親点数, evaluated only when read.
 */
#nullable disable

using System;

namespace RPPMAN.ModelInterfaces
{
	public static class 調剤行為マスターExtension
	{
		public static int Get点数(this I調剤行為マスター self)
		{
			// Because Lazy defers the delegate, the exception is thrown only if the calculation
			// actually reads the day count.
			return self.Get点数(new Lazy<int>(delegate
			{
				throw new NotSupportedException("きざみ値計算・整数倍点数には対応していません");
			}));
		}

		public static int Get点数(this I調剤行為マスター self, int 日数)
		{
			return self.Get点数(new Lazy<int>(() => 日数));
		}

		public static int Get点数(this I調剤行為マスター self, Lazy<int> 日数)
		{
			return self.Get点数(日数, new Lazy<int>(() => self.Get親点数()));
		}
		public static int Get点数(this I調剤行為マスター self, int 日数, int 基本点数)
		{
			return self.Get点数(new Lazy<int>(() => 日数), new Lazy<int>(() => 基本点数));
		}
	}
}
