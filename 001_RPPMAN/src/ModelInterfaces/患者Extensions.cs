/*
 * Tells whether a patient has a reception within a recent window.
 */
#nullable disable

using System;
using System.Linq;

namespace RPPMAN.ModelInterfaces
{
	public static class 患者Extensions
	{
		public static bool Is3月以内受付あり(this I患者 self)
		{
			DateTime 判定日 = DateTime.Today.AddMonths(-3);
			// Before a fixed cutoff date the window is six months instead of three.
			if (DateTime.Today < new DateTime(2020, 4, 1))
			{
				判定日 = DateTime.Today.AddMonths(-6);
			}
			// The comparison is strict, so a reception dated exactly on the boundary day does not
			// count; no receptions gives false.
			return self.Children.Any((I受付 x) => x.調剤日 > 判定日);
		}
	}
}
