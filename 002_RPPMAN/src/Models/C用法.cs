/*
 * Turns dosage-direction text, made of a daily-frequency part and a timing part, into usage
 * objects. The result is either a canonical coded entry from a table that Cコード化用法's static
 * constructor builds once, or a free-text C未コード化用法 when no code fits. FromInput first tries an
 * explicit code, then widens the text, rewrites 分N and NＸ shorthand as １日N回, and splits off the
 * frequency. From服用回数と使用時期 then classifies both parts with Get用法コード, which first checks Is服用, and
 * looks the code up in the shared table. The abstract base routes every public property to a
 * per-subclass getter.
 */
using Microsoft.VisualBasic;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RPPMAN.Models
{
	public abstract class C用法 : I用法, IUseDefaultTypeConverter
	{
		#region パターン別実装用のメソッド
		protected abstract 用法コード GetCode();
		protected abstract decimal Get一日に服用する回数();
		protected abstract string GetText();
		protected abstract string Get特別指示();
		protected abstract string Get服用回数();
		protected abstract string Get使用時期();
		#endregion

		#region プロパティの実装はパターン別実装用メソッドへ投げるだけ
		public 用法コード Code { get => GetCode(); }
		public decimal 一日に服用する回数 { get => Get一日に服用する回数(); }
		public string Text { get => this.GetText(); }
		public string 特別指示 { get => Get特別指示(); }
		public string 服用回数 { get => Get服用回数(); }
		public string 使用時期 { get => Get使用時期(); }
		#endregion

		#region ヘルパ
		public override string ToString() => this.Text;
		#endregion

		#region 新規作成

		#region さよならReadAPC
		internal static C用法 FromInfoRow(IRPPSTMINFORow row)
		{
			return Zain.Get用法(row);
		}
		#endregion

		#region

		/// <summary>
		/// Decides whether the timing text reads as a timed dose at all; Get用法コード answers 不明
		/// whenever this returns false.
		/// </summary>
		private static bool Is服用(剤形コード 剤形, string taketime)
		{
			taketime = taketime.Trim();
			if (string.IsNullOrEmpty(taketime))
			{
				return false;
			}
			// A trailing 服用 is accepted before the dosage-form check below, so "朝食後服用" passes even
			// for 外用.
			if (taketime.EndsWith("服用"))
			{
				return true;
			}
			// A trailing に is dropped so that "朝食後に" is judged by 後; if に was the whole text,
			// nothing is left and the answer is false.
			if (taketime.EndsWith("に"))
			{
				taketime = taketime.Substring(0, taketime.Length - "に".Length);
				if (string.IsNullOrEmpty(taketime))
				{
					return false;
				}
			}
			// Only these final characters are accepted; a text ending in any other character, such
			// as 回, is rejected.
			switch (taketime.Substring(taketime.Length - 1))
			{
				case "前":
				case "夕":
				case "後":
				case "昼":
				case "時":
				case "朝":
				case "毎":
				case "間":
					// OK
					break;
				default:
					return false;
			}

			// The forms 注射, 外用, 坐剤 and 頓用 are rejected here even when the timing suffix is valid.
			switch (剤形)
			{
				case 剤形コード.注射:
				case 剤形コード.外用:
				case 剤形コード.坐剤:
				case 剤形コード.頓用:
					return false;
			}

			return true;
		}
		/// <summary>
		/// The frequency must match one of the listed spellings after trimming, while the timing is
		/// searched with Contains, so the order of the tests decides overlapping cases; anything
		/// unmatched falls through to 不明.
		/// </summary>
		private static 用法コード Get用法コード(剤形コード 剤形, string taketimes, string taketime)
		{
			if (taketime == null)
			{
				// 起きない筈だが…
				return 用法コード.不明;
			}
			// Rewriting ねる as 寝 lets "ねる前" hit the 寝 tests, and it still ends in 前 for Is服用.
			taketime = taketime.Replace("ねる", "寝");

			if (Is服用(剤形, taketime) == false)
			{
				return 用法コード.不明;
			}

			switch (taketimes.Trim())
			{
				case "１日１回":
				case "分１":
				case "１Ｘ":
					// 起 and 授乳 are tested before the meal words, and 昼 wins over 朝 and 夕 through
					// the else-if chain, so "朝昼食後" with one daily dose gives 昼食後.
					if (taketime.Contains("起"))
					{
						return 用法コード.起床時;
					}
					if (taketime.Contains("授乳"))
					{
						return 用法コード.授乳時;
					}
					if (taketime.Contains("午　後"))
					{
						return 用法コード.昼;
					}
					if (taketime.Contains("寝"))
					{
						return 用法コード.就寝前;
					}
					if (taketime.Contains("昼"))
					{
						if (taketime.Contains("後"))
						{
							return 用法コード.昼食後;
						}
						if (taketime.Contains("前"))
						{
							return 用法コード.昼食前;
						}
					}
					else if (taketime.Contains("朝"))
					{
						if (taketime.Contains("後"))
						{
							return 用法コード.朝食後;
						}
						if (taketime.Contains("前"))
						{
							return 用法コード.朝食前;
						}
					}
					else if (taketime.Contains("夕"))
					{
						if (taketime.Contains("後"))
						{
							return 用法コード.夕食後;
						}
						if (taketime.Contains("前"))
						{
							return 用法コード.夕食前;
						}
					}
					break;

				case "１日２回":
				case "２Ｘ":
				case "分２":
					// Example: "分２" with "朝夕食後" has no 寝 and no 昼, reaches the 朝-and-夕 test, and
					// returns 朝夕食後.
					if (taketime.Contains("寝"))
					{
						if (taketime.Contains("昼"))
						{
							if (taketime.Contains("後"))
							{
								return 用法コード.昼食後と就寝前;
							}
							return 用法コード.昼食前と就寝前;
						}
						if (taketime.Contains("朝"))
						{
							if (taketime.Contains("後"))
							{
								return 用法コード.朝食後と就寝前;
							}
							return 用法コード.朝食前と就寝前;
						}
						if (taketime.Contains("夕"))
						{
							if (taketime.Contains("後"))
							{
								return 用法コード.夕食後と就寝前;
							}
							return 用法コード.夕食前と就寝前;
						}
					}
					else
					{
						if (taketime.Contains("昼"))
						{
							if (taketime.Contains("夕"))
							{
								if (taketime.Contains("後"))
								{
									return 用法コード.昼夕食後;
								}
								if (taketime.Contains("前"))
								{
									return 用法コード.昼夕食前;
								}
							}
							if (taketime.Contains("朝"))
							{
								if (taketime.Contains("後"))
								{
									return 用法コード.朝昼食後;
								}
								if (taketime.Contains("前"))
								{
									return 用法コード.朝昼食前;
								}
							}
						}
						if (taketime.Contains("朝") && taketime.Contains("夕"))
						{
							if (taketime.Contains("後"))
							{
								return 用法コード.朝夕食後;
							}
							if (taketime.Contains("前"))
							{
								return 用法コード.朝夕食前;
							}
						}
						if (taketime.Contains("１２時間"))
						{
							return 用法コード._12時間毎;
						}
					}
					break;

				case "１日３回":
				case "３Ｘ":
				case "分３":
					if (taketime.Contains("寝"))
					{
						if (taketime.Contains("昼"))
						{
							if (taketime.Contains("夕"))
							{
								if (taketime.Contains("後"))
								{
									return 用法コード.昼夕食後と就寝前;
								}
								return 用法コード.昼夕食前と就寝前;
							}
							if (taketime.Contains("朝"))
							{
								if (taketime.Contains("後"))
								{
									return 用法コード.朝昼食後と就寝前;
								}
								return 用法コード.朝昼食前と就寝前;
							}
						}
						if (taketime.Contains("朝") && taketime.Contains("夕"))
						{
							if (taketime.Contains("後"))
							{
								return 用法コード.朝夕食後と就寝前;
							}
							return 用法コード.朝夕食前と就寝前;
						}
					}
					else
					{
						// The interval test runs before the 間 test because "８時間" itself contains
						// 間.
						if (taketime.Contains("８時間"))
						{
							return 用法コード._8時間毎;
						}
						if (taketime.Contains("間"))
						{
							return 用法コード.毎食間;
						}
						if (taketime.Contains("後"))
						{
							return 用法コード.毎食後;
						}
						if (taketime.Contains("前"))
						{
							return 用法コード.毎食前;
						}
					}
					break;

				case "１日４回":
				case "分４":

					// With 寝, any named meal leaves through break and ends as 不明; 後 gives 毎食後と就寝前,
					// 間 gives 不明, and anything else gives 毎食前と就寝前.
					if (taketime.Contains("寝"))
					{
						if (taketime.Contains("朝") || taketime.Contains("昼") || taketime.Contains("夕"))
						{
							// 不整合
							break;
						}
						if (taketime.Contains("後"))
						{
							return 用法コード.毎食後と就寝前;
						}
						if (taketime.Contains("間"))
						{
							return 用法コード.不明;
						}
						return 用法コード.毎食前と就寝前;
					}
					else
					{
						if (taketime.Contains("６時間"))
						{
							return 用法コード._6時間毎;
						}
					}
					break;

				case "時間毎":
				case "毎時間":
				case "毎":
					// Longer intervals are tested first because Contains overlaps: "１２時間" also
					// contains "２時間", and "２４時間" contains "４時間".
					if (taketime.Contains("２４時間"))
					{
						return 用法コード._24時間毎;
					}
					if (taketime.Contains("１２時間"))
					{
						return 用法コード._12時間毎;
					}
					if (taketime.Contains("１１時間"))
					{
						return 用法コード._11時間毎;
					}
					if (taketime.Contains("１０時間"))
					{
						return 用法コード._10時間毎;
					}
					if (taketime.Contains("９時間"))
					{
						return 用法コード._9時間毎;
					}
					if (taketime.Contains("８時間"))
					{
						return 用法コード._8時間毎;
					}
					if (taketime.Contains("７時間"))
					{
						return 用法コード._7時間毎;
					}
					if (taketime.Contains("６時間"))
					{
						return 用法コード._6時間毎;
					}
					if (taketime.Contains("５時間"))
					{
						return 用法コード._5時間毎;
					}
					if (taketime.Contains("４時間"))
					{
						return 用法コード._4時間毎;
					}
					if (taketime.Contains("３時間"))
					{
						return 用法コード._3時間毎;
					}
					if (taketime.Contains("２時間"))
					{
						return 用法コード._2時間毎;
					}
					if (taketime.Contains("１時間"))
					{
						return 用法コード._1時間毎;
					}
					// These meal words are reached only when no hour interval matched above.
					if (taketime.Contains("食間"))
					{
						return 用法コード.毎食間;
					}
					if (taketime.Contains("食後"))
					{
						return 用法コード.毎食後;
					}
					if (taketime.Contains("食前"))
					{
						return 用法コード.毎食前;
					}
					break;
			}


			return 用法コード.不明;
		}

		public void ToInfoRow(IRPPSTMINFORow row)
		{
			// Writes this usage into the row through Zain; it is the counterpart of FromInfoRow.
			Zain.Set用法(row, this);
		}
		public static C用法 From服用回数と使用時期(剤形コード 剤形, string 服用回数, string 使用時期)
		{
			// The table registers no 不明 entry, so FromCode returns null for unrecognised text and
			// control moves to the uncoded branch. Example: "１日３回" with "毎食後" gives 毎食後, and
			// because the table's timing is "毎食後服用", a variant carrying "毎食後" is returned.
			var c = Cコード化用法.FromCode(Get用法コード(剤形, 服用回数, 使用時期), 使用時期);
			if (c != null)
			{
				return c;
			}

			// 薬歴チェック用に無理矢理作成
			if (string.IsNullOrEmpty(使用時期))
			{
				return new C未コード化用法(服用回数);
			}
			else
			{
				// VerySimpleSerializeの１行あたり最大長は28文字
				if (服用回数.Length >= 14)
				{
					return new C未コード化用法(服用回数 + 使用時期);
				}
				else
				{
					return new C未コード化用法(服用回数 + "　" + 使用時期);
				}
			}
		}
		public static C用法 FromInput(剤形コード 剤形, 用法コード code, string text)
		{
			// An explicit code that exists in the table takes priority; the text is used only when
			// the code has no table entry.
			C用法 c = Cコード化用法.FromCode(code);
			if (c != null)
			{
				return c;
			}

			// Converting to wide form turns "2X" into "２Ｘ", so the patterns below need only the
			// full-width spellings.
			text = Strings.StrConv(text, VbStrConv.Wide, 0);
			if (text != null)
			{
				// Example: "分3毎食後" becomes "分３毎食後" and then "１日３回毎食後"; "2X朝夕食後" becomes
				// "１日２回朝夕食後".
				var re1 = new Regex("^分(.)");
				text = re1.Replace(text, "１日$1回");
				var re2 = new Regex("^(.)Ｘ");
				text = re2.Replace(text, "１日$1回");


				// A leading 毎 or １日N回 is split from the rest, and the result is kept only if it
				// produced a real code; otherwise the text is retried by its first full-width
				// space.
				var re3 = new Regex("^(毎|１日.回)(.+)$");
				var m = re3.Match(text);
				if (m.Success)
				{
					c = C用法.From服用回数と使用時期(剤形, m.Groups[1].Value, m.Groups[2].Value);
					if (c.Code != 用法コード.不明)
					{
						return c;
					}
				}
				if (text.Contains("　"))
				{
					// The split limit of 2 keeps any later spaces inside the timing part.
					var tt = text.Split(new char[] { '　' }, 2);

					return C用法.From服用回数と使用時期(剤形, tt[0], tt[1]);
				}
			}
			// Text with no usable split is passed with an empty timing, which Is服用 rejects, so the
			// result is an uncoded usage holding the whole text.
			return C用法.From服用回数と使用時期(剤形, text, "");
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// Equality and hashing use only the code, so a variant with different timing text compares
	/// equal to its table entry.
	/// </summary>
	public class Cコード化用法 : C用法
	{
		private readonly 用法コード m_code;
		private readonly decimal m_回数;
		private readonly string m_服用回数;
		private readonly string m_使用時期;

		/// <summary>
		/// Maps each code to its canonical instance, which is the first one constructed for that
		/// code.
		/// </summary>
		private static readonly Dictionary<用法コード, Cコード化用法> m_map = new Dictionary<用法コード, Cコード化用法>();
		/// <summary>
		/// Distinct frequency texts in the order the static constructor first uses them: １日１回,
		/// １日２回, １日３回, １日４回, 時間毎.
		/// </summary>
		private static readonly List<string> m_服用回数List = new List<string>();
		/// <summary>
		/// For each frequency text, the canonical instances in registration order.
		/// </summary>
		private static readonly Dictionary<string, List<C用法>> m_服用回数Map = new Dictionary<string, List<C用法>>();

		private Cコード化用法(
			用法コード code,
			decimal 回数,
			string 服用回数,
			string 使用時期
			)
		{
			this.m_code = code;
			this.m_回数 = 回数;
			this.m_服用回数 = 服用回数;
			this.m_使用時期 = 使用時期;
			// Only the table's own instance of a code registers itself; the variants that
			// FromCode(code, 使用時期) builds for another timing text stay out of the shared table
			// and the frequency lists.
			if (m_map.ContainsKey(code))
			{
				return;
			}
			m_map[code] = this;
			if (m_服用回数List.Contains(this.m_服用回数) == false)
			{
				m_服用回数List.Add(this.m_服用回数);
				m_服用回数Map[this.m_服用回数] = new List<C用法>();
			}
			m_服用回数Map[this.m_服用回数].Add(this);
		}
		protected override 用法コード GetCode()
		{
			return this.m_code;
		}
		protected override decimal Get一日に服用する回数()
		{
			return this.m_回数;
		}

		protected override string GetText()
		{
			return this.m_服用回数 + "　" + this.m_使用時期;
		}
		protected override string Get特別指示()
		{
			return "";
		}
		protected override string Get服用回数()
		{
			return this.m_服用回数;
		}
		protected override string Get使用時期()
		{
			return this.m_使用時期;
		}
		/// <summary>
		/// Returns null for any code with no table entry, such as 不明 or 設定なし.
		/// </summary>
		public static Cコード化用法 FromCode(用法コード code)
		{
			if (m_map.ContainsKey(code))
			{
				return m_map[code];
			}
			return null;
		}

		/// <summary>
		/// Returns the canonical instance when the timing text matches; otherwise it builds a copy
		/// with the same code, count and frequency but the given timing, and the constructor's
		/// guard keeps that copy out of the table.
		/// </summary>
		internal static C用法 FromCode(用法コード code, string 使用時期)
		{
			var c = FromCode(code);
			if (c == null)
			{
				return null;
			}
			if (使用時期 == c.使用時期)
			{
				return c;
			}

			return new Cコード化用法(code, c.一日に服用する回数, c.服用回数, 使用時期);

		}

		#region インスタンス
		public override int GetHashCode() => this.m_code.GetHashCode();
		public override bool Equals(object obj)
		{
			if ((obj is Cコード化用法) == false)
			{
				return false;
			}

			var other = (Cコード化用法)obj;
			return this.m_code == other.m_code;
		}
		#endregion

		/// <summary>
		/// Exposes the list through a read-only wrapper, so callers cannot add frequencies.
		/// </summary>
		internal static IList<string> 服用回数List => m_服用回数List.AsReadOnly();

		/// <summary>
		/// Returns null rather than an empty list when the frequency is unknown.
		/// </summary>
		internal static IList<C用法> FindAllBy服用回数(string 服用回数)
		{
			if (m_服用回数Map.ContainsKey(服用回数))
			{
				return m_服用回数Map[服用回数].AsReadOnly();
			}
			return null;
		}

		#region 静的初期化
		/// <summary>
		/// Static field initializers run before this body, so the collections exist when each call
		/// registers itself. For the interval codes, the count is 24 divided by the hours, e.g. 7
		/// hours gives 24/7 ≈ 3.43 and 5 hours gives 4.8. The order of entries sets the order of
		/// 服用回数List and of each FindAllBy服用回数 result.
		/// </summary>
		static Cコード化用法()
		{
			new Cコード化用法(用法コード.朝                 , 1M, "１日１回", "朝服用");
			new Cコード化用法(用法コード.朝食前             , 1M, "１日１回", "朝食前服用");
			new Cコード化用法(用法コード.朝食後             , 1M, "１日１回", "朝食後服用");
			new Cコード化用法(用法コード.昼                 , 1M, "１日１回", "昼服用");
			new Cコード化用法(用法コード.昼食前             , 1M, "１日１回", "昼食前服用");
			new Cコード化用法(用法コード.昼食後             , 1M, "１日１回", "昼食後服用");
			new Cコード化用法(用法コード.夕                 , 1M, "１日１回", "夕服用");
			new Cコード化用法(用法コード.夕食前             , 1M, "１日１回", "夕食前服用");
			new Cコード化用法(用法コード.夕食後             , 1M, "１日１回", "夕食後服用");
			new Cコード化用法(用法コード.就寝前             , 1M, "１日１回", "就寝前服用");
			new Cコード化用法(用法コード.授乳時             , 1M, "１日１回", "授乳時服用");
			new Cコード化用法(用法コード.朝昼食前           , 2M, "１日２回", "朝昼食前服用");
			new Cコード化用法(用法コード.朝昼食後           , 2M, "１日２回", "朝昼食後服用");
			new Cコード化用法(用法コード.朝夕食前           , 2M, "１日２回", "朝夕食前服用");
			new Cコード化用法(用法コード.朝夕食後           , 2M, "１日２回", "朝夕食後服用");
			new Cコード化用法(用法コード.昼夕食前           , 2M, "１日２回", "昼夕食前服用");
			new Cコード化用法(用法コード.昼夕食後           , 2M, "１日２回", "昼夕食後服用");
			new Cコード化用法(用法コード.毎食前             , 3M, "１日３回", "毎食前服用");
			new Cコード化用法(用法コード.毎食間             , 3M, "１日３回", "毎食間服用");
			new Cコード化用法(用法コード.毎食後             , 3M, "１日３回", "毎食後服用");
			new Cコード化用法(用法コード.毎食後と就寝前     , 4M, "１日４回", "毎食後と就寝前服用");
			new Cコード化用法(用法コード._1時間毎           , 24M, "時間毎", "１時間毎");
			new Cコード化用法(用法コード._2時間毎           , 12M, "時間毎", "２時間毎");
			new Cコード化用法(用法コード._3時間毎           , 8M, "時間毎", "３時間毎");
			new Cコード化用法(用法コード._4時間毎           , 6M, "時間毎", "４時間毎");
			new Cコード化用法(用法コード._5時間毎           , 4.8M, "時間毎", "５時間毎");
			new Cコード化用法(用法コード._6時間毎           , 4M, "時間毎", "６時間毎");
			new Cコード化用法(用法コード._7時間毎           , 3.4285714285714285714285714286M, "時間毎", "７時間毎");
			new Cコード化用法(用法コード._8時間毎           , 3M, "時間毎", "８時間毎");
			new Cコード化用法(用法コード._9時間毎           , 2.6666666666666666666666666667M, "時間毎", "９時間毎");
			new Cコード化用法(用法コード._10時間毎          , 2.4M, "時間毎", "１０時間毎");
			new Cコード化用法(用法コード._11時間毎          , 2.1818181818181818181818181818M, "時間毎", "１１時間毎");
			new Cコード化用法(用法コード._12時間毎          , 2M, "時間毎", "１２時間毎");
			new Cコード化用法(用法コード._24時間毎          , 1M, "時間毎", "２４時間毎");
			new Cコード化用法(用法コード.朝食前と就寝前     , 2M, "１日２回", "朝食前と就寝前服用");
			new Cコード化用法(用法コード.朝食後と就寝前     , 2M, "１日２回", "朝食後と就寝前服用");
			new Cコード化用法(用法コード.昼食前と就寝前     , 2M, "１日２回", "昼食前と就寝前服用");
			new Cコード化用法(用法コード.昼食後と就寝前     , 2M, "１日２回", "昼食後と就寝前服用");
			new Cコード化用法(用法コード.夕食前と就寝前     , 2M, "１日２回", "夕食前と就寝前服用");
			new Cコード化用法(用法コード.夕食後と就寝前     , 2M, "１日２回", "夕食後と就寝前服用");
			new Cコード化用法(用法コード.朝昼食前と就寝前   , 3M, "１日３回", "朝昼食前と就寝前服用");
			new Cコード化用法(用法コード.朝昼食後と就寝前   , 3M, "１日３回", "朝昼食後と就寝前服用");
			new Cコード化用法(用法コード.朝夕食前と就寝前   , 3M, "１日３回", "朝夕食前と就寝前服用");
			new Cコード化用法(用法コード.朝夕食後と就寝前   , 3M, "１日３回", "朝夕食後と就寝前服用");
			new Cコード化用法(用法コード.昼夕食前と就寝前   , 3M, "１日３回", "昼夕食前と就寝前服用");
			new Cコード化用法(用法コード.昼夕食後と就寝前   , 3M, "１日３回", "昼夕食後と就寝前服用");
			new Cコード化用法(用法コード.毎食前と就寝前     , 4M, "１日４回", "毎食前と就寝前服用");
			new Cコード化用法(用法コード.起床時             , 1M, "１日１回", "起床時服用");
		}
		#endregion
	}

	/// <summary>
	/// Holds free-text directions that matched no code; all of its properties are derived from the
	/// single stored text.
	/// </summary>
	public class C未コード化用法 : C用法, IConvertible
	{
		private readonly string m_text;

		public C未コード化用法(string text)
		{
			// Widening with the Japanese locale (1041) stores half-width input in full-width form
			// before normalisation.
			this.m_text = Util.全角項目正規化(Strings.StrConv(text, VbStrConv.Wide, 1041));
		}
		protected override decimal Get一日に服用する回数()
		{
			var m = Regex.Match(Strings.StrConv(this.m_text, VbStrConv.Narrow, 1041), @"1日(\d+)回");
			if (m.Success == false)
			{
				return 1; //全量が判らんときは1
			}

			return int.Parse(m.Groups[1].Value);
		}
		/// <summary>
		/// Only empty text maps to 設定なし; any other text is 不明.
		/// </summary>
		protected override 用法コード GetCode()
		{
			if (string.IsNullOrEmpty(this.m_text))
			{
				return 用法コード.設定なし;
			}
			return 用法コード.不明;
		}

		protected override string GetText()
		{
			return this.m_text;
		}

		protected override string Get特別指示()
		{
			return this.m_text;
		}

		protected override string Get服用回数()
		{
			// Splits at the first full-width space only when both sides fit in 14 characters;
			// otherwise it returns the first 14 characters of the whole text.
			if (this.m_text.Contains("　"))
			{
				var tt = this.m_text.Split(new char[] { '　' }, 2);
				if (tt[0].Length <= 14 && tt[1].Length <= 14)
				{
					return tt[0];
				}
			}
			if (m_text.Length > 14) { return this.m_text.Substring(0, 14); }
			else return this.m_text;
		}

		protected override string Get使用時期()
		{
			// Mirrors Get服用回数: it returns the part after the space when both parts fit, otherwise
			// characters 14 to 27. With 30 characters and no usable space, the last two characters
			// appear in neither property, though Text keeps them.
			if (this.m_text.Contains("　"))
			{
				var tt = this.m_text.Split(new char[] { '　' }, 2);
				if (tt[0].Length <= 14 && tt[1].Length <= 14)
				{
					return tt[1];
				}
			}
			if (m_text.Length > 28) { return this.m_text.Substring(14, 14); }
			else if (m_text.Length > 14) { return this.m_text.Substring(14); }
			else return "";
		}


		#region インスタンス
		/// <summary>
		/// Equality and hashing use the stored normalised text, so two uncoded usages with the same
		/// text are interchangeable.
		/// </summary>
		public override int GetHashCode() => this.m_text.GetHashCode();

		public override bool Equals(object obj)
		{
			if ((obj is C未コード化用法) == false)
			{
				return false;
			}

			var other = (C未コード化用法)obj;
			return this.m_text == other.m_text;
		}
		#endregion

		#region IConvertible
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			// Returns itself only when conversionType is a strict base class of C未コード化用法, such as
			// C用法 or object; any other target throws.
			if (typeof(C未コード化用法).IsSubclassOf(conversionType))
			{
				return this;
			}

			throw new InvalidCastException();
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// Returns the stored text; every conversion other than ToType and ToString throws
		/// InvalidCastException.
		/// </summary>
		string IConvertible.ToString(IFormatProvider provider)
		{
			return this.m_text;
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}
		#endregion
	}
}
