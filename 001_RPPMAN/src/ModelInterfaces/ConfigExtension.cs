/*
 * Extension helpers on the configuration and SIPS targets: display font sizes derived from a named
 * size setting, daily sequence codes that are read from and written back to the config, and a
 * medical institution code built from the prefecture and the pharmacy code.
 */
#nullable disable

using System;
using System.Text.RegularExpressions;

namespace RPPMAN.ModelInterfaces
{
	public static class ConfigExtension
	{
		public static double FontSizeInDIP(this IConfig config)
		{
			// A null or unrecognised size falls through to the default branch and gets the M value
			// of 12.
			switch (config.FontSize)
			{
				case "M":
				default:
					return 12.0;
				case "L":
					return 13.0;
				case "LL":
					return 16.0;
			}
		}
		public static float FontSizeInPoint(this IConfig config)
		{
			// A DIP is 1/96 inch and a point 1/72 inch, so 12 DIP becomes 9 points.
			return (float)(config.FontSizeInDIP() * 72.0 / 96.0);
		}

		public static String Next資格確認RequestCode(this IConfig config)
		{
			var last = config.資格確認_LastRequestCode;

			var _西暦Culture = new System.Globalization.CultureInfo("ja-JP", useUserOverride: true);
			_西暦Culture.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

			var today = DateTime.Today.ToString("yyyyMMdd", _西暦Culture);
			int sno = 1;
			// The counter continues only when the stored code starts with today's date; a new day
			// restarts at 1, and past 9999 the number simply widens to five digits.
			if (last != null && last.StartsWith(today))
			{
				if (int.TryParse(last.Substring(8), out int lastno))
				{
					sno = lastno + 1;
				}
			}
			var result = $"{today}{sno:0000}";
			// Writing the issued code back is what advances the sequence, so every call uses up
			// one number.
			config.資格確認_LastRequestCode = result;
			return result;
		}

		public static String Get医療機関コード(this IConfig config)
		{
			// Only the digits of YkkCode are kept; if none remain, int.Parse throws
			// FormatException.
			int ykk_code = int.Parse(Regex.Replace(config.YkkCode, @"\D", ""));
			// Two-digit prefecture, a literal 4, then seven digits: prefecture value 13 with
			// YkkCode "12-345" gives 1340012345.
			return $"{(int)config.都道府県:00}{4}{ykk_code:0000000}";
		}
		public static String GetFolder(this INsipsTarget target)
		{
			// The index is zero-based, so index 0 maps to folder SIPS1.
			return $"SIPS{target.Index + 1}";
		}

		public static String NextNsipsCode(this IConfig config)
		{
			var last = config.LastNsipsCode;
			var today = DateTime.Today.ToString("yyyyMMdd");
			int sno = 1;
			// The stored code carries a "00" prefix, so the counter starts after 10 characters and
			// is padded to five digits.
			if (last != null && last.StartsWith("00" + today))
			{
				if (int.TryParse(last.Substring(10), out int lastno))
				{
					sno = lastno + 1;
				}
			}
			var result = $"00{today}{sno:00000}";
			config.LastNsipsCode = result;
			return result;
		}
	}
}
