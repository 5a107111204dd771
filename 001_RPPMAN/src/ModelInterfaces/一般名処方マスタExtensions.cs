/*
 * Derives a quantity unit from the strength text of a generic-name master entry.
 */
#nullable disable

using System;
using System.Text.RegularExpressions;

namespace RPPMAN.ModelInterfaces
{
	public static class 一般名処方マスタExtensions
	{
		public static string Get数量単位(this I一般名処方マスタ self)
		{
			var 規格 = self.規格;

			// 末尾の括弧書きを除去
			Regex regex = new Regex("（.+）$");
			// The pattern runs from the first full-width opening parenthesis to the end, so
			// "５ｍｇ１錠（ＯＤ）" becomes "５ｍｇ１錠" and the result is "錠".
			規格 = regex.Replace(規格, "");

			if (規格.Contains("ニューニット"))
			{
				// Text containing ニューニット has no unit and returns an empty string.
				return "";
			}

			foreach (string candidate in new[] { "カプセル", "ｍＬ", "ｍｇ", "セット", "キット" })
			{
				if (規格.EndsWith(candidate))
				{
					return candidate;
				}
			}

			return 規格[規格.Length - 1].ToString() ?? "";
		}
	}
}
