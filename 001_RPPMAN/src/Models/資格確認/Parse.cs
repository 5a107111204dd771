using System;
using System.Globalization;
using System.Reflection;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 電文の値の読み書き
	/// Dates are Gregorian: yyyyMMdd, yyyyMMddHHmmss and yyyyMM. An enum is written as its [Code]
	/// or, when the member has none, as its number, and is read back from either.
	/// </summary>
	public static class Parse
	{
		#region 列挙型
		/// <summary>
		/// An empty or unknown value gives the enum's [Default] (e.g. 性別.未設定 for an absent
		/// Sex2); an enum without one throws FormatException.
		/// </summary>
		public static T Enum<T>(string text) where T : struct, System.Enum
		{
			if (!string.IsNullOrEmpty(text))
			{
				foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					if (field.GetCustomAttribute<CodeAttribute>()?.Code == text)
					{
						return (T)field.GetValue(null);
					}
				}
				if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
				{
					var value = (T)System.Enum.ToObject(typeof(T), number);
					if (System.Enum.IsDefined(typeof(T), value))
					{
						return value;
					}
				}
			}
			var defaultValue = typeof(T).GetCustomAttribute<DefaultAttribute>();
			if (defaultValue != null)
			{
				return (T)defaultValue.Value;
			}
			throw new FormatException($"{typeof(T).Name} に '{text}' はありません。");
		}

		/// <summary>
		/// 省略可能な列挙値。空はnull
		/// </summary>
		public static T? OptionEnum<T>(string text) where T : struct, System.Enum
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			return Enum<T>(text);
		}

		/// <summary>
		/// 列挙値を電文の文字列にする([Code]、無ければ数値)
		/// </summary>
		public static string Format<T>(T value) where T : struct, System.Enum
		{
			var field = typeof(T).GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
			var code = field?.GetCustomAttribute<CodeAttribute>();
			if (code != null)
			{
				return code.Code;
			}
			return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}
		#endregion

		#region 日付
		/// <summary>
		/// 年月日(yyyyMMdd)
		/// </summary>
		public static System.DateTime Date(string text)
		{
			return System.DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
		}

		public static System.DateTime? OptionDate(string text)
		{
			return string.IsNullOrEmpty(text) ? (System.DateTime?)null : Date(text);
		}

		/// <summary>
		/// 日時(yyyyMMddHHmmss)
		/// </summary>
		public static System.DateTime DateTime(string text)
		{
			return System.DateTime.ParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		}

		public static System.DateTime? OptionDateTime(string text)
		{
			return string.IsNullOrEmpty(text) ? (System.DateTime?)null : DateTime(text);
		}

		/// <summary>
		/// 年月(yyyyMM)。その月の1日になる
		/// </summary>
		public static System.DateTime Month(string text)
		{
			return System.DateTime.ParseExact(text, "yyyyMM", CultureInfo.InvariantCulture);
		}

		public static System.DateTime? OptionMonth(string text)
		{
			return string.IsNullOrEmpty(text) ? (System.DateTime?)null : Month(text);
		}
		#endregion

		/// <summary>
		/// 省略可能な整数。空はnull
		/// </summary>
		public static int? OptionInt(string text)
		{
			return string.IsNullOrEmpty(text) ? (int?)null : int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
	}
}
