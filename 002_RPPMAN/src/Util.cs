/*
 * Static helpers shared across the application. They cover conversion between dates and Gregorian
 * or Japanese-era text and numeric codes, display-width handling based on Shift_JIS, and
 * normalising and loosely comparing strings. They also cover WinForms focus and binding, pausing
 * DataSet constraints, and finding medicine images. The date helpers share two lazily built ja-JP
 * cultures, one Gregorian and one using JapaneseCalendar. The era name, letter and digit mappings
 * they apply must stay consistent, so that formatted text parses back. WithoutConstraints and
 * EnforceConstraints work as a pair: the first switches constraint checking off around an action,
 * and the second switches it back on and reports rows that still violate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Data;
using System.ComponentModel;
using System.Deployment.Application;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms.Integration;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Enums;
using RPPMAN.Views;

namespace RPPMAN
{
	public static class Util
	{
		#region アプリケーション関連ユーティリティ

		/// <summary>
		/// AppDataフォルダのパスを取得する。
		/// </summary>
		/// <returns>AppDataフォルダのパス</returns>
		public static string GetDataDirectory()
		{
			// Reads the AppDomain "DataDirectory" slot, the value ADO.NET substitutes for
			// |DataDirectory| in connection strings; the result is null until SetDataDirectory has
			// stored a string.
			return AppDomain.CurrentDomain.GetData("DataDirectory") as string;
		}

		public static string GetAppDirectory()
		{
			// The result ends with a backslash, so callers can append a file name directly.
			return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
		}

		/// <summary>
		/// AppDataフォルダのパスを設定する。
		/// </summary>
		public static void SetDataDirectory(string dir)
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", dir);
		}

		/// <summary>
		/// Created lazily by the getters below and reused on every later call, so all callers share
		/// one instance and must not alter it.
		/// </summary>
		static CultureInfo _和暦Culture = null;
		static CultureInfo _西暦Culture = null;

		internal static readonly byte[] Key = new byte[32];
		internal static readonly byte[] IV = new byte[16];

		/// <summary>
		/// A ja-JP culture whose calendar is JapaneseCalendar, so "g" patterns produce era names
		/// such as 平成 and years are counted within the era.
		/// </summary>
		internal static CultureInfo Get和暦Culture()
		{
			if (_和暦Culture == null)
			{
				_和暦Culture = new CultureInfo("ja-JP", true);
				_和暦Culture.DateTimeFormat.Calendar = new JapaneseCalendar();
			}
			return _和暦Culture;
		}

		/// <summary>
		/// The same ja-JP culture with GregorianCalendar, so formatting and parsing use Western
		/// years.
		/// </summary>
		internal static CultureInfo Get西暦Culture()
		{
			if (_西暦Culture == null)
			{
				_西暦Culture = new CultureInfo("ja-JP", true);
				_西暦Culture.DateTimeFormat.Calendar = new GregorianCalendar();
			}
			return _西暦Culture;
		}

		/// <summary>
		/// Maps one era letter, case-insensitively, to its era name; any other text yields null,
		/// which TryParseShortDate takes to mean "not a Japanese-era string".
		/// </summary>
		static string 年号記号To名称(string era)
		{
			switch (era.ToUpper())
			{
				case "M": return "明治";
				case "T": return "大正";
				case "S": return "昭和";
				case "H": return "平成";
				case "R": return "令和";
				default: return null;
			}
		}

		public static string DateTo西暦CodeString(DateTime d, string format)
		{
			// DateTime.MinValue stands for "no date" and becomes an empty string.
			if (d == DateTime.MinValue) return "";
			return d.ToString(format, Get西暦Culture());
		}

		public static string DateTo和暦CodeString(DateTime d, string format)
		{
			if (d == DateTime.MinValue) return "";
			// Era names are replaced by digits 1 to 5, the era numbers JapaneseCalendar uses and
			// 和暦CodeStringToDate reads back; with format "gyyMMdd", H27/12/31 becomes "4271231".
			return d.ToString(format, Get和暦Culture())
				.Replace("明治", "1")
				.Replace("大正", "2")
				.Replace("昭和", "3")
				.Replace("平成", "4")
				.Replace("令和", "5");
		}

		internal static string DateToFullString(this DateTime d)
		{
			try
			{
				// Produces e.g. "平成 27年 12月 31日", where {1,2} right-aligns month and day in two
				// columns; a date outside the Japanese calendar's range makes formatting throw
				// ArgumentOutOfRangeException, which becomes the error text.
				return string.Format("{0}年 {1,2}月 {2,2}日", d.ToString("gg yy", Get和暦Culture()), d.Month, d.Day);
			}
			catch (ArgumentOutOfRangeException)
			{
				return "日付エラー";
			}
		}

		internal static string DateToMonthString(DateTime d)
		{
			try
			{
				return string.Format("{0}年{1,2}月", d.ToString("gg yy", Get和暦Culture()), d.Month);
			}
			catch (ArgumentOutOfRangeException)
			{
				return "日付エラー";
			}
		}

		internal static DateTime CodeStringToDate(string str)
		{
			// Length picks the form: 6 or 8 characters are Gregorian yyyyMM or yyyyMMdd, and
			// anything else is read as an era code; era codes shorter than 5 characters throw in
			// Substring.
			int len = str.Length;
			if (len == 6 || len == 8)
			{
				return 西暦CodeStringToDate(str);
			}
			else
			{
				return 和暦CodeStringToDate(str);
			}
		}

		internal static DateTime 西暦CodeStringToDate(string str)
		{
			var year = int.Parse(str.Substring(0, 4));
			var month = int.Parse(str.Substring(4, 2));
			// Month-only codes resolve to the first day of the month.
			var day = 1;
			if (str.Length >= 8)
			{
				day = int.Parse(str.Substring(6, 2));
			}
			return new GregorianCalendar().ToDateTime(year, month, day, 0, 0, 0, 0);
		}

		internal static DateTime 和暦CodeStringToDate(string str)
		{
			// The layout is era digit, two-digit era year, month and optional day, so "4271231"
			// gives era 4 (平成), year 27, December 31; the era digit goes straight into
			// JapaneseCalendar.ToDateTime.
			var era = int.Parse(str.Substring(0, 1));
			var year = int.Parse(str.Substring(1, 2));
			var month = int.Parse(str.Substring(3, 2));
			var day = 1;
			if (str.Length >= 7)
			{
				day = int.Parse(str.Substring(5, 2));
			}
			return new JapaneseCalendar().ToDateTime(year, month, day, 0, 0, 0, 0, era);
		}

		/// <summary>
		/// The inverse of 年号記号To名称: it shortens era names to the letters that TryParseShortDate
		/// accepts.
		/// </summary>
		internal static string EraLongToShort(string text)
		{
			text = text.Replace("明治", "M");
			text = text.Replace("大正", "T");
			text = text.Replace("昭和", "S");
			text = text.Replace("平成", "H");
			text = text.Replace("令和", "R");
			return text;
		}



		/// <summary>
		/// 和暦文字列(例:H27/12/31)を返す。
		/// </summary>
		/// <param name="d">日付</param>
		/// <returns>和暦文字列</returns>
		public static string DateToShortString(this DateTime d)
		{
			if (d == DateTime.MinValue) return "";
			// Formats as "平成27/12/31" and then shortens it to "H27/12/31", which TryParseShortDate
			// parses back.
			return EraLongToShort(d.ToString("gyy/MM/dd", Get和暦Culture()));
		}

		/// <summary>
		/// 和暦文字列(例:H27/12)を返す。
		/// </summary>
		/// <param name="d">日付</param>
		/// <returns>和暦文字列</returns>
		public static string DateToShortMonthString(DateTime d)
		{
			if (d == DateTime.MinValue) return "";
			return EraLongToShort(d.ToString("gyy/MM", Get和暦Culture()));
		}

		/// <summary>
		/// 和暦文字列(例:H27/12/31)をDateTime型に変換する。変換できない場合はfalseを返す。
		/// </summary>
		/// <param name="d">和暦文字列</param>
		/// <param name="result">変換結果</param>
		/// <returns>変換できた場合はtrue</returns>
		public static bool TryParseShortDate(string d, out DateTime result)
		{
			// result is MinValue whenever false is returned.
			result = DateTime.MinValue;
			if (d == null) return false;
			CultureInfo culture = Get和暦Culture();
			if (d.Length < 1) { return false; }
			// Only a leading era letter triggers the Japanese-era attempts; a string starting with
			// a digit goes straight to the Gregorian formats.
			string era = 年号記号To名称(d.Substring(0, 1));
			if (era != null)
			{
				// "H27/12/31" becomes "平成27/12/31" so the "gg" pattern can match the era name; the
				// single y accepts one- or two-digit era years.
				d = era + d.Substring(1);
				if (DateTime.TryParseExact(d, "ggy/M/d", culture, DateTimeStyles.AssumeLocal, out result)) { return true; }
				// A month-only string such as "H27/12" parses to the first day of that month.
				if (DateTime.TryParseExact(d, "ggy/M", culture, DateTimeStyles.AssumeLocal, out result)) { return true; }
			}
			// The fallback accepts a four-digit Western year, then a month and an optional day.
			culture = Get西暦Culture();
			if (DateTime.TryParseExact(d, "yyyy/M/d", culture, DateTimeStyles.AssumeLocal, out result)) { return true; }
			if (DateTime.TryParseExact(d, "yyyy/M", culture, DateTimeStyles.AssumeLocal, out result)) { return true; }
			return false;
		}

		/// <summary>
		/// 和暦文字列(例:H27/12/31)をDateTime型に変換する。変換できない場合はFormatExceptionがスローされる。
		/// </summary>
		/// <param name="d">和暦文字列</param>
		/// <returns>DateTime型</returns>
		public static DateTime ParseShortDate(string d)
		{
			DateTime result;
			if (!TryParseShortDate(d, out result))
			{
				throw new FormatException();
			}
			return result;
		}

		#endregion

		#region 全角／半角処理

		/// <summary>
		/// 文字列の表示幅を返す。
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		internal static int Get表示幅(string str)
		{
			// Width is the byte count in Shift_JIS (the ANSI code page of the Japanese Windows the
			// program is made for): a full-width character counts as 2 and a half-width one as 1.
			return Encoding.GetEncoding("Shift_JIS").GetByteCount(str);
		}
		/// <summary>
		/// 文字列の左のB部分を返す。全角文字列の途中で切らない。
		/// </summary>
		/// <param name="str"></param>
		/// <param name="len"></param>
		/// <returns></returns>
		internal static string LeftB(string str, int len)
		{
			// len is a Shift_JIS byte count, so it measures the same display width as Get表示幅; a
			// string that already fits is returned unchanged.
			byte[] b = Encoding.GetEncoding("Shift_JIS").GetBytes(str);
			if (b.Length <= len)
			{
				return str;
			}
			var result = Encoding.GetEncoding("Shift_JIS").GetString(b, 0, len);

			// 途中で途切れている場合、置換文字になるため、切り捨てる。
			if (result.Length > 0 && result[result.Length - 1] == '\u30fb')
			{
				result = result.Substring(0, result.Length - 1);
			}

			return result;
		}

		/// <summary>
		/// 表示幅表示方法。"{0:DWF}"のように使う。
		/// </summary>
		public class DisplayWidthFormat : ICustomFormatter, IFormatProvider
		{
			/// <summary>
			/// Returns itself only for ICustomFormatter, so String.Format routes every placeholder
			/// through Format below.
			/// </summary>
			public object GetFormat(Type formatType)
			{
				if (formatType == typeof(ICustomFormatter))
					return this;
				else
					return null;
			}
			/// <summary>
			/// Pads to a display width: "{0:10}" right-aligns and "{0:-10}" left-aligns within 10
			/// Shift_JIS columns. The pad length is reduced by the extra bytes of full-width
			/// characters; "あい" has 2 chars and 4 bytes, so n=10 pads to length 8, giving 6 spaces
			/// plus 4 columns of text.
			/// </summary>
			public string Format(string format, object arg, IFormatProvider formatProvider)
			{
				string Value = "";
				if (arg != null)
					Value = arg.ToString();
				if (format == null)
					return Value;

				// 0で始まる場合接頭辞扱い
				if (format.StartsWith("0"))
				{
					// A leading 0 marks an ordinary numeric pattern such as "000", so it is
					// formatted normally instead of being read as a width.
					return string.Format("{0:" + format + "}", arg);
				}

				int n;
				if (!int.TryParse(format, out n))
				{
					// Any pattern that is not an integer also falls back to normal formatting of
					// arg.
					return string.Format("{0:" + format + "}", arg);
				}

				int 拡張差 = Encoding.GetEncoding("Shift_JIS").GetBytes(Value).Length - Value.Length;

				if (n > 0)
				{
					// Text already as wide as requested, or wider, is returned whole and never
					// truncated.
					if (n - 拡張差 <= 0)
						return Value;
					else
						return Value.PadLeft(n - 拡張差, ' ');
				}
				else
				{
					if (-n - 拡張差 <= 0)
						return Value;
					else
						return Value.PadRight(-n - 拡張差, ' ');
				}
			}
		}
		/// <summary>
		/// Shared instance to pass as the provider to String.Format.
		/// </summary>
		public static readonly DisplayWidthFormat DisplayWidthFormatter = new DisplayWidthFormat();

		#endregion

		#region 文字列処理

		/// <summary>
		/// 空白区切りの項目列に対し、全角スペース区切り化などの処理を行う。
		/// </summary>
		/// <param name="text">項目列</param>
		/// <returns></returns>
		internal static string 全角項目正規化(string text)
		{
			var list = new List<string>();
			foreach (string s in text.Replace('\u3000', ' ').Split(' '))
			{
				if (string.IsNullOrEmpty(s.Trim()))
				{
					continue;
				}
				list.Add(s.Trim());
			}
			return string.Join("\u3000", list.ToArray());
		}

		/// <summary>
		/// カタカナ項目列に対し、カタカナ以外を取り除く。
		/// </summary>
		/// <param name="text">項目列</param>
		/// <returns></returns>
		public static string カタカナ項目正規化(string text)
		{
			// 全角、かつ半角カタカナを全角に変換
			text = Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Wide | Microsoft.VisualBasic.VbStrConv.Katakana, 1041);
			// カタカナ以外を取り除く。
			text = Regex.Replace(text, "[^ァ-ロワ-ヴー]", "");

			// The result holds only full-width katakana and the long vowel mark; half-width kana
			// and hiragana were converted first, so "ﾔﾏﾀﾞ たろう" becomes "ヤマダタロウ" with the space
			// dropped.
			return text;
		}

		/// <summary>
		/// Computes a check digit. Digits are weighted 2,1,2,... from the rightmost, the digits of
		/// each product are summed, and the result is (10 − sum mod 10) mod 10. For "12": 2×2=4 and
		/// 1×1=1 give a sum of 5, so the digit is "5". Non-numeric input gives "0", and so do zero
		/// and negative numbers, because the loop never runs.
		/// </summary>
		internal static string 検証番号(string input)
		{
			int num;
			if (!int.TryParse(input, out num))
			{
				return "0";
			}
			int check = 0;
			int rate = 2;
			while (num > 0)
			{
				int x = (num % 10) * rate;
				check += (x / 10) + (x % 10);
				num = num / 10;
				if (rate  == 2)
				{
					rate = 1;
				}
				else
				{
					rate = 2;
				}
			}
			// The outer % 10 turns 10, which comes from a sum divisible by 10, into 0.
			check = (10 - check % 10);
			return (check % 10).ToString();
		}

		public static string CalcPassword(都道府県コード KENcode, string ykkcode)
		{
			// Non-digits are stripped from ykkcode before it is added to the numeric prefecture
			// code; an empty remainder makes int.Parse throw.
			double b = Math.Log10(((int)KENcode) + int.Parse(Regex.Replace(ykkcode, @"\D", "")));
			string c = b.ToString();
			int dotLocation = c.LastIndexOf('.');
			string e = "";

			// Needs at least seven characters after the last '.': three are taken, the fourth is
			// skipped and three more follow, joined as "ddd-ddd"; a shorter fraction yields an
			// empty string.
			if (dotLocation + 1 + 7 <= c.Length)
			{
				e = c.Substring((dotLocation + 1), 3) + "-" + c.Substring((dotLocation + 1 + 4), 3);
			}

			return e;
		}

		public static int CalcAge(DateTime birthday, DateTime targetday)
		{
			// Both dates are encoded as yyyymmdd integers, and the floored difference divided by
			// 10000 counts completed years, since month and day only affect the lower four digits.
			// A target one day before the 30th birthday differs by 299999 and gives 29; on the
			// birthday the difference is 300000, giving 30.
			decimal value_date_int = (decimal)(birthday.Year * 10000 + birthday.Month * 100 + birthday.Day);
			return Decimal.ToInt32(Decimal.Floor(((targetday.Year * 10000 + targetday.Month * 100 + targetday.Day) - value_date_int) / 10000));
		}

		internal static void Assert(bool cond, ReceptDataSet dataset)
		{
			if (cond)
			{
				return;
			}
			// When the condition fails, the raw dataset is shown modally and execution then
			// continues normally.
			C生データ表示Form form = new C生データ表示Form(dataset);
			form.ShowDialog();
		}

		internal static string[] SplitByWidth(string str, int width)
		{
			string part = "";
			int partLength = 0;
			System.Collections.Specialized.StringCollection parts = new System.Collections.Specialized.StringCollection();

			foreach (char c in str)
			{
				// Each character's width is its Shift_JIS byte count, 1 or 2.
				int charLength = Encoding.GetEncoding("Shift_JIS").GetByteCount(new char[] { c });
				partLength += charLength;
				// A character that would overflow starts the next part, so no character is split:
				// width 4 and "abあい" give "abあ" and "い". An empty input yields a single empty
				// string.
				if (partLength > width)
				{
					parts.Add(part);
					part = "";
					partLength = charLength;
				}
				part += c.ToString();
			}
			parts.Add(part);
			string[] result = new string[parts.Count];
			parts.CopyTo(result, 0);
			return result;
		}

		#endregion

		public static bool DirectoryExists(string path)
		{
			try
			{
				// Directory.Exists runs on a pool thread and the wait gives up after 3000 ms, so
				// an unreachable path holds the caller for about three seconds at most; a timeout
				// surfaces as OperationCanceledException and is reported as false.
				CancellationTokenSource cancel = new CancellationTokenSource();
				cancel.CancelAfter(3000);
				Task<bool> task = Task.Run(
					() => Directory.Exists(path),
					cancel.Token
				);
				task.Wait(cancel.Token);
				return task.Result;
			}
			catch (OperationCanceledException)
			{
				return false;
			}
		}

		/// <summary>
		/// 文字列を半角全角やひらがなカタカナの違いに寛容に、文字列が含まれるか調査する。
		/// </summary>
		/// <param name="source"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool Contains(string source, string value)
		{
			// Both sides are widened before the culture-aware search, which then ignores case,
			// hiragana versus katakana and width, so "ｶﾀ" is found in "かたち".
			source = Microsoft.VisualBasic.Strings.StrConv(source, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			value = Microsoft.VisualBasic.Strings.StrConv(value, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			return CultureInfo.CurrentCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) >= 0;
		}

		/// <summary>
		/// 文字列を半角全角やひらがなカタカナの違いに寛容に文字列を比較する。
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool EqualsIgnoreKind(this string a, string b)
		{
			// Same normalisation as Contains, but the whole strings must compare equal.
			a = Microsoft.VisualBasic.Strings.StrConv(a, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			b = Microsoft.VisualBasic.Strings.StrConv(b, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			return CultureInfo.CurrentCulture.CompareInfo.Compare(a, b, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0;
		}

		/// <summary>
		/// Font オブジェクトのフォントサイズを変更した新しい Font オブジェクトを作成する。
		/// </summary>
		/// <param name="base_font"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		internal static System.Drawing.Font CreateFont(System.Drawing.Font base_font, float size)
		{
			// Copies family, style, unit, GDI charset and vertical flag and changes only the size;
			// the caller owns the new Font and must dispose it.
			return new System.Drawing.Font(base_font.FontFamily, size, base_font.Style, base_font.Unit, base_font.GdiCharSet, base_font.GdiVerticalFont);
		}

		/// <summary>
		/// 安定ソートを提供する。
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="comparison"></param>
		internal static void StableSort<T>(this List<T> list, Comparison<T> comparison)
		{
			// List.Sort is not stable, so each item is paired with its original index, and ties
			// under comparison fall back to that index, keeping equal items in input order.
			var wrapped = new List<KeyValuePair<int, T>>();
			for (int i = 0; i < list.Count; i++)
			{
				wrapped.Add(new KeyValuePair<int, T>(i, list[i]));
			}

			wrapped.Sort(delegate(KeyValuePair<int, T> x, KeyValuePair<int, T> y)
			{
				int result = comparison(x.Value, y.Value);
				if (result != 0)
				{
					return result;
				}
				return x.Key.CompareTo(y.Key);
			});

			for (int i = 0; i < list.Count; i++)
			{
				// The sorted values are written back into the same list, so the caller's reference
				// sees the result.
				list[i] = wrapped[i].Value;
			}
		}

		/// <summary>
		/// Linq に足りないメソッドを補う。
		/// </summary>
		/// <typeparam name="N"></typeparam>
		/// <param name="values"></param>
		/// <returns></returns>
		public static N Sum<N>(params N[] values) where N : struct
		{
			return values.Sum(n => n);
		}

		/// <summary>
		/// Linq に足りないメソッドを補う。
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static int Max(params int[] values)
		{
			// An empty call returns int.MinValue instead of throwing; Min likewise returns
			// int.MaxValue.
			return values.DefaultIfEmpty(int.MinValue).Max(n => n);
		}

		/// <summary>
		/// Linq に足りないメソッドを補う。
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static int Min(params int[] values)
		{
			return values.DefaultIfEmpty(int.MaxValue).Min(n => n);
		}

		internal static void SetToolTip<T>(ToolTip toolTip, ListBox listBox, IList<C選択肢<T>> 選択肢, MouseEventArgs e)
		{
			// The row index comes from the mouse position and is used directly as an index into
			// 選択肢, so the list's items must be in the same order.
			int row = listBox.IndexFromPoint(e.X, e.Y);
			// Outside any item, or when the item has no tooltip text, the tooltip is switched off
			// so no stale text stays visible.
			if (row < 0 || row >= 選択肢.Count)
			{
				toolTip.Active = false;
				return;
			}
			var text = 選択肢[row].ToolTip;
			if (string.IsNullOrEmpty(text))
			{
				toolTip.Active = false;
				return;
			}
			toolTip.SetToolTip(listBox, text);
			toolTip.Active = true;
		}

		internal static void EnforceConstraints(ReceptDataSet receptDataSet)
		{
			try
			{
				// Turning constraints back on re-checks every row and throws ConstraintException
				// if any still violate; the offending rows then carry RowError text.
				receptDataSet.EnforceConstraints = true;
			}
			catch (ConstraintException)
			{
				var builder = new StringBuilder();
				builder.AppendLine("以下のデータベース不整合が修正できませんでした。");
				foreach (DataTable table in receptDataSet.Tables)
				{
					foreach (DataRow row in table.Rows)
					{
						if (string.IsNullOrEmpty(row.RowError))
						{
							continue;
						}
						builder.Append(table.TableName);
						foreach (DataColumn column in table.PrimaryKey)
						{
							// Each report line holds the table name, the primary-key column values
							// and the row error, e.g. "Table ID:5 message".
							builder.AppendFormat(" {0}:{1}", column.ColumnName, row[column]);
						}
						builder.Append(" ");
						builder.AppendLine(row.RowError);
					}
				}
				ErrorDialog.Show(builder.ToString());
				Logger.Warn(builder.ToString());
			}
		}

		internal static void WithoutConstraints(IDataRow row, Action action)
		{
			// Resolves the row to its table and the table to its ReceptDataSet; if either step
			// fails, the action simply runs with constraints as they are.
			DataRow dataRow = row as DataRow;
			if (dataRow != null)
			{
				WithoutConstraints(dataRow.Table, action);
				return;
			}
			action();
		}
		internal static void WithoutConstraints(DataTable table, Action action)
		{
			ReceptDataSet receptDataSet = table.DataSet as ReceptDataSet;
			if (receptDataSet != null)
			{
				WithoutConstraints(receptDataSet, action);
				return;
			}
			action();
		}

		internal static void WithoutConstraints(ReceptDataSet receptDataSet, Action action)
		{
			// When checking is already off, e.g. inside an enclosing WithoutConstraints, the
			// action runs without touching the flag, so only the outermost call turns it back on.
			if (!receptDataSet.EnforceConstraints)
			{
				action();
				return;
			}

			receptDataSet.EnforceConstraints = false;
			// If action throws, EnforceConstraints is not called and checking stays off.
			action();
			EnforceConstraints(receptDataSet);
		}

		internal static void DumpTrace()
		{
			Logger.Debug("DumpTrace:");
			var stack = new System.Diagnostics.StackTrace(true);
			foreach (var frame in stack.GetFrames())
			{
				var method = frame.GetMethod();
				var module = method.Module;
				// Frames from other assemblies, such as framework code, are skipped;
				// GetCallingAssembly names the assembly that called DumpTrace.
				if (module.Assembly != Assembly.GetCallingAssembly())
				{
					continue;
				}
				var paramArray = method.GetParameters();
				Logger.DebugFormat("    {0}#{1}({2}) {3}:{4}:{5}",
					module.Name,
					method.Name,
					paramArray,
					frame.GetFileName(),
					frame.GetFileLineNumber(),
					frame.GetFileColumnNumber()
				);
			}
		}

		public static T GetCurrentRow<T>(this BindingSource bindingSource) where T : DataRow
		{
			return GetRow<T>(bindingSource.Current);
		}

		public static T GetRow<T>(object v) where T : DataRow
		{
			DataRowView rowView = v as DataRowView;
			// Returns null when the item is not a DataRowView, e.g. when there is no current row,
			// or when its row is not of type T.
			return rowView == null ? null : rowView.Row as T;
		}

		/// <summary>
		/// Returns true when the key was consumed, for use as the result of a form's ProcessCmdKey.
		/// </summary>
		public static bool ProcessCmdKey(Form form, ref Message a, Keys keyData)
		{
			//コントロール＋Qでキャンセル相当の処理を行う。
			switch (keyData)
			{
				// Enter moves focus forward and Shift+Enter backward, like Tab and Shift+Tab; when
				// EmulateTabKey declines, the key passes on.
				case Keys.Return:
					if (form.EmulateTabKey(true))
					{
						return true;
					}
					break;
				case Keys.Shift | Keys.Return:
					if (form.EmulateTabKey(false))
					{
						return true;
					}
					break;
				default:
					// Ctrl+Q clicks the form's cancel button, if one is assigned.
					if (keyData == (Keys.Q | Keys.Control) && form.CancelButton != null)
					{
						form.CancelButton.PerformClick();
						return true;
					}
					break;
			}
			return false;
		}

		public static bool EmulateTabKey(this Form form, bool forward)
		{
			return form.EmulateTabKey(forward, c => true);
		}

		public static bool EmulateTabKey(this Form form, bool forward, Func<Control, bool> isTarget)
		{
			Control control = GetActiveLeafControl(form);
			if (control == null)
			{
				return false;
			}
			// Buttons, multiline text boxes and controls rejected by isTarget return false, so
			// Enter keeps its usual effect there: clicking, or inserting a new line.
			if (control is Button)
			{
				return false;
			}
			TextBoxBase textBoxBase = control as TextBoxBase;
			if (textBoxBase != null && textBoxBase.Multiline)
			{
				return false;
			}
			if (!isTarget(control))
			{
				return false;
			}

			// For a hosted WPF element, focus moves between WPF controls through MoveFocus from
			// the keyboard-focused element; the result is false if that element is not a WPF
			// Control.
			if (control is ElementHost)
			{
				System.Windows.Controls.Control ec = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.Control;
				if (ec == null)
				{
					return false;
				}
				System.Windows.Input.FocusNavigationDirection d = forward ? System.Windows.Input.FocusNavigationDirection.Next : System.Windows.Input.FocusNavigationDirection.Previous;
				ec.MoveFocus(new System.Windows.Input.TraversalRequest(d));
				return true;
			}

			// Only tab-stop controls are chosen, nested containers are searched, and selection
			// wraps from the last control to the first.
			form.SelectNextControl(control, forward, true, true, true);
			return true;
		}

		public static Control GetActiveLeafControl(this ContainerControl parent)
		{
			// Descends through nested containers such as UserControls via ActiveControl until it
			// reaches a control that is not a container; the result is null when nothing is
			// active.
			Control next = parent.ActiveControl;
			ContainerControl containerControl = next as ContainerControl;
			return (containerControl != null) ? GetActiveLeafControl(containerControl) : next;
		}

		/// <summary>
		/// バージョン文字列を返す。
		/// </summary>
		/// <returns></returns>
		internal static string GetVersion()
		{
			// A network-deployed install reports its deployment version; otherwise a date is
			// rebuilt from the assembly version.
			if (ApplicationDeployment.IsNetworkDeployed)
			{
				return ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
			}
			var assembly = Assembly.GetEntryAssembly();
			if (assembly == null)
			{
				// このアプリケーションはマネージドコードからは起動していない。(WinForms以外のアプリケーションなど)
				return Application.ProductVersion;
			}
			var asmv = assembly.GetName().Version;
			// Build counts days and Revision counts seconds after the base date; ToLocalTime
			// treats the unspecified-kind value as UTC and adds the local offset, and the result
			// is formatted as yyyyMMdd followed by 版.
			var y2k = new DateTime(2000, 1, 1);
			y2k = y2k.AddDays(asmv.Build);
			y2k = y2k.AddSeconds(asmv.Revision);
			var dt = y2k.ToLocalTime();
			return dt.ToString("yyyyMMdd版", Get西暦Culture());
		}

		internal static bool CreateBackupDirectory(string dirName)
		{
			// An existing directory counts as usable; creation errors are shown to the user with
			// their message and return false instead of propagating.
			if (Directory.Exists(dirName)) return true;
			try
			{
				Directory.CreateDirectory(dirName);
				return true;
			}
			catch (Exception e)
			{
				RPPMessageBox.Show(
					"指定されたバックアップ先は使用できません。\n\n" + e.Message,
					"ALREMEX",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}
		}

		internal static string Indent(string str)
		{
			if (str == null)
			{
				return "";
			}

			var builder = new StringBuilder();
			// Splits on '\n' only and ends every line with a newline, so "a\nb" becomes "\ta" and
			// "\tb" on separate lines; a trailing '\n' in the input adds one more line holding
			// just a tab.
			string[] a = str.Split('\n');
			foreach (var _str in a)
			{
				builder.AppendLine("\t" + _str);
			}
			return builder.ToString();
		}

		internal static void SetEnabled(Control control, bool enabled)
		{
			// Labels are left unchanged.
			if (control is Label)
			{
				return;
			}
			// TabStop follows the state on every other control, containers included, so disabled
			// fields are skipped by Tab and by EmulateTabKey.
			control.TabStop = enabled;
			// Text boxes and up-down controls become read-only instead of disabled, so their
			// contents stay visible and selectable.
			if (control is TextBoxBase)
			{
				(control as TextBoxBase).ReadOnly = !enabled;
				return;
			}
			if (control is UpDownBase)
			{
				(control as UpDownBase).ReadOnly = !enabled;
				return;
			}
			// Containers are not disabled themselves; the state is applied to each child
			// recursively.
			if (control is ContainerControl || control is GroupBox || control is Panel)
			{
				foreach (Control c in control.Controls)
				{
					SetEnabled(c, enabled);
				}
				return;
			}
			control.Enabled = enabled;
		}

		internal static void SetDataSource(Control control, BindingSource source)
		{
			// The bindings are copied out first because the collection is cleared before the new
			// ones are added.
			var bindings = new List<Binding>();
			foreach (Binding b in control.DataBindings)
			{
				bindings.Add(b);
			}
			control.DataBindings.Clear();
			foreach (Binding b in bindings)
			{
				// Only property name, data member and FormattingEnabled carry over, and the new
				// binding points at source; child controls are rebound the same way below.
				Binding b1 = new Binding(b.PropertyName, source, b.BindingMemberInfo.BindingMember, b.FormattingEnabled);
				control.DataBindings.Add(b1);
			}
			foreach (Control c in control.Controls)
			{
				SetDataSource(c, source);
			}
		}

		/// <summary>
		/// アカデミック版かどうかを返す。
		/// </summary>
		public static bool IsAcademic
		{
			get
			{
				// The application setting wins; otherwise a Grade value in a per-user registry key
				// decides, and a missing key or empty value means false.
				if (Properties.Settings.Default.IsAcademic)
				{
					return true;
				}

				using (var reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\WELTERA\RPPMANv3"))
				{
					if (reg == null)
					{
						return false;
					}
					string grade = reg.GetValue("Grade") as string;
					if (string.IsNullOrEmpty(grade))
					{
						return false;
					}
					return grade.Contains("アカデミック版");
				}
			}
		}


		/// <summary>
		/// 医薬品の画像ファイル名を返す。
		/// </summary>
		/// <param name="医薬品"></param>
		/// <returns></returns>
		internal static string Get薬品画像FileName(I医薬品 医薬品)
		{
			var manyvol = 医薬品.薬価基準コード.ToString();
			// 13桁コードを14桁化する。
			var knpplus = 医薬品.Code.ToString() + "0";
			return Get薬品画像FileName(manyvol, knpplus);
		}

		/// <summary>
		/// 該当画像ディレクトリから指定情報にマッチする画像を探す。
		/// </summary>
		/// <param name="manyvol"></param>
		/// <param name="knpplus"></param>
		/// <returns></returns>
		internal static string Get薬品画像FileName(string manyvol, string knpplus)
		{
			// When the master entry's 選定療養区分 is 長期収載品薬剤, its 長期収載品関連 code, padded with a trailing
			// 0, replaces knpplus for every later lookup.
			var m = C医薬品マスター.FromKnpplus(knpplus, DateTime.Today);
			if (m != null && m.選定療養区分 == 選定療養区分コード.長期収載品薬剤)
			{
				knpplus = string.Format("{0}0", m.長期収載品関連);
			}
			// 個別指定を優先する。
			var x = MasterAndSubList<YAKMASList, YAKMASItem>.Sub.Find特定器材ByKnpplusStrict(knpplus);
			if (x != null && !string.IsNullOrEmpty(x.image_path))
			{
				return x.image_path;
			}
			// Search order is the explicit image_path, then the data directory's YAKIMG_OVERRIDE
			// and YAKIMG_NOW folders, then YAKIMG beside the executable; the first hit wins, and
			// null means no image was found.
			foreach (string imageDir in new[] { "YAKIMG_OVERRIDE", "YAKIMG_NOW", })
			{
				string result = Get薬品画像FileName(string.Format("{0}\\{1}", GetDataDirectory(), imageDir), manyvol, knpplus);
				if (result != null)
				{
					return result;
				}
			}
			var assembly = Assembly.GetEntryAssembly();
			if (assembly == null)
			{
				// このアプリケーションはマネージドコードからは起動していない。(WinForms以外のアプリケーションなど)
				return null;
			}
			string appPath = System.IO.Path.GetDirectoryName(assembly.Location);
			string imageDir1 = appPath + "\\" + "YAKIMG";
			return Get薬品画像FileName(imageDir1, manyvol, knpplus);
		}

		internal static string Get薬品画像FileName(string directory, string manyvol, string knpplus)
		{
			// A missing directory counts as no match.
			if (!Directory.Exists(directory))
			{
				return null;
			}
			// Tries <manyvol>.jpg, then <knpplus>.jpg, then any file named with the first 9
			// characters of knpplus plus exactly one more character. The last step returns
			// whichever match Directory.GetFiles lists first, and codes shorter than 9 characters
			// skip it.
			string path = directory + "\\" + manyvol + ".jpg";
			if (File.Exists(path)) return path;
			path = directory + "\\" + knpplus + ".jpg";
			if (File.Exists(path)) return path;
			if (knpplus.Length < 9) return null;
			foreach (var file in Directory.GetFiles(directory, knpplus.Substring(0, 9) + "?.jpg"))
			{
				return file;
			}
			return null;
		}

		/// <summary>
		/// 文字列の英数字半角カナ文字を全角に、全角英数字を半角に変換する。
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string 英数字半角カナ全角(this string str)
		{
			// Everything is widened first, then runs of full-width digits, Latin letters and ：－％．
			// are narrowed back, so "ｱｲＡ1" becomes "アイA1".
			string result = Microsoft.VisualBasic.Strings.StrConv(str, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			var pattern = new Regex(@"[０-９Ａ-Ｚａ-ｚ：－％．]+");
			return pattern.Replace(result, m => { return Microsoft.VisualBasic.Strings.StrConv(m.Value, Microsoft.VisualBasic.VbStrConv.Narrow, 1041); });
		}

		/// <summary>
		/// 指定された各型のプロパティの PropertyDescriptor を返す。
		/// </summary>
		/// <param name="types"></param>
		/// <returns></returns>
		public static PropertyDescriptorCollection ConcatProperties(params Type[] types)
		{
			// Every public property of every type becomes one descriptor, in the given order;
			// duplicate names are kept, and each descriptor reports types[0] as its component
			// type.
			var list = new List<PropertyDescriptor>();
			foreach (var type in types)
			{
				foreach (var property in type.GetProperties())
				{
					list.Add(new PropertyInfoDescriptor(types[0], property));
				}
			};
			return new PropertyDescriptorCollection(list.ToArray());
		}

		/// <summary>
		/// A PropertyDescriptor backed by reflection: get and set go straight to the PropertyInfo,
		/// it is read-only when the property has no setter, and reset is not supported.
		/// </summary>
		private class PropertyInfoDescriptor : PropertyDescriptor
		{
			private readonly Type componentType;
			private readonly PropertyInfo info;

			internal PropertyInfoDescriptor(Type componentType, PropertyInfo info)
				: base(info.Name, null)
			{
				this.componentType = componentType;
				this.info = info;
			}

			public override Type ComponentType
			{
				get
				{
					return componentType;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return !info.CanWrite;
				}
			}

			public override Type PropertyType
			{
				get
				{
					return info.PropertyType;
				}
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override void ResetValue(object component)
			{
			}

			public override object GetValue(object component)
			{
				return info.GetValue(component, null);
			}

			public override void SetValue(object component, object value)
			{
				info.SetValue(component, value, null);
			}

			public override bool ShouldSerializeValue(object component)
			{
				// Always true, so serializers treat every value as worth persisting.
				return true;
			}
		}

		/// <summary>
		/// DateTime値に対応する改定を返す。
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static RPPMAN.Enums.改定 Get改定(DateTime d)
		{
			return LibUtil.Get改定(d);
		}

		/// <summary>
		/// 動的にDoubleBufferingを有効にする。
		/// </summary>
		/// <param name="control"></param>
		public static void EnableDoubleBuffering(Control control)
		{
			// DoubleBuffered is a protected property, so it is set through reflection with
			// NonPublic binding; this works on any Control subclass without deriving from it.
			control.GetType().InvokeMember("DoubleBuffered",
				BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null,
				control, new object[] { true });
		}
	}
}
