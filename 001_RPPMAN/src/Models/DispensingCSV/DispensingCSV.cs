/*
 * Builds medication record text in one of two layouts. The reception constructor emits every
 * prescription of the reception with a JAHISTC06 header, remark number 1 and CRLF line ends; the
 * prescription constructor emits only that prescription with a CJ1 header, an empty remark number,
 * an insurance record 6, inquiry records 511 and LF line ends. ToString writes records in a fixed
 * order: patient, date, insurance, pharmacy, config name, medical institution, then per
 * prescription a doctor record followed by drug, usage and note records for each dispensing.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models.DispensingCSV
{
	public class DispensingCSV
	{
		private readonly IConfig config;
		private readonly I受付? 受付;
		private readonly I処方せん? 処方せん;

		public bool Is電子処方せん => 処方せん != null;

		/// <summary>
		/// Optional override of each drug's code and name; only the prescription constructor sets
		/// it.
		/// </summary>
		private readonly IDispensingCSVDrugCodeNameMapper? mapper;

		/// <summary>
		/// Defaults to true, so the reception constructor always asks for record 51.
		/// </summary>
		private readonly bool 医療機関レコードを含める = true;

		public DispensingCSV(I受付 受付, IConfig config)
		{
			this.受付 = 受付;
			処方せん = null;
			this.config = config;
		}

		public DispensingCSV(I処方せん 処方せん, IConfig config, IDispensingCSVDrugCodeNameMapper? mapper, bool 医療機関レコードを含める)
		{
			this.処方せん = 処方せん;
			受付 = 処方せん.処方せん受付;
			this.config = config;
			this.mapper = mapper;
			this.医療機関レコードを含める = 医療機関レコードを含める;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			string 備考番号;
			if (Is電子処方せん)
			{
				sb.Append("CJ1,\r\n");
				備考番号 = "";
			}
			else
			{
				sb.Append("JAHISTC06,1\r\n");
				備考番号 = "1";
			}

			// The name is widened and the kana narrowed to half-width katakana with the Japanese
			// locale; address newlines become spaces, and the address is left empty for electronic
			// prescriptions.
			sb.AppendFormat(
				"1,{0},{1:d},{2},{3},{4},{5},{6},{7},{8},{9}\r\n",
				Microsoft.VisualBasic.Strings.StrConv(受付.氏名, Microsoft.VisualBasic.VbStrConv.Wide, 0x411 /*日本語*/),
				受付.性別,
				FormatDate(受付.生年月日),
				"",
				Is電子処方せん ? "" : 受付.住所.Replace("\n", " "),
				"",
				"",
				"",
				"",
				Microsoft.VisualBasic.Strings.StrConv(受付.フリガナ, Microsoft.VisualBasic.VbStrConv.Narrow | Microsoft.VisualBasic.VbStrConv.Katakana, 0x411 /*日本語*/));

			sb.AppendFormat("5,{0},{1}\r\n", FormatDate(受付.調剤日), 備考番号);

			if (Is電子処方せん)
			{
				string 保険者番号 = "";
				string 被保険者記号 = "";
				string 被保険者番号 = "";
				string 枝番 = "";

				// Without an insurer number, the first of slots 1 to 4 whose 公費負担者 starts with
				// "12" supplies the insurer and recipient numbers, leaving 記号 and 枝番 empty.
				if (!String.IsNullOrEmpty(受付.保険者番号))
				{
					保険者番号 = 受付.保険者番号;
					被保険者記号 = 受付.被保険者記号;
					被保険者番号 = 受付.被保険者番号;
					枝番 = 受付.枝番;
				}
				else if (受付.公費負担者1?.StartsWith("12") ?? false)
				{
					保険者番号 = 受付.公費負担者1;
					被保険者番号 = 受付.公費受給者1;
				}
				else if (受付.公費負担者2?.StartsWith("12") ?? false)
				{
					保険者番号 = 受付.公費負担者2;
					被保険者番号 = 受付.公費受給者2;
				}
				else if (受付.公費負担者3?.StartsWith("12") ?? false)
				{
					保険者番号 = 受付.公費負担者3;
					被保険者番号 = 受付.公費受給者3;
				}
				else if (受付.公費負担者4?.StartsWith("12") ?? false)
				{
					保険者番号 = 受付.公費負担者4;
					被保険者番号 = 受付.公費受給者4;
				}
				sb.AppendFormat("6,{0},{1},{2},{3},{4}\r\n",
					1, // カードの種類
					保険者番号,
					被保険者記号,
					被保険者番号,
					枝番);
			}

			// Same digit stripping as Get医療機関コード, so a YkkCode without digits makes int.Parse
			// throw.
			int ykk_code = int.Parse(Regex.Replace(config.YkkCode, @"\D", ""));
			sb.AppendFormat("11,{0},{1},{2},{3:0000000},{4},{5},{6},{7}\r\n", Escape(config.YkkName),
				Format都道府県コード(config.KENcode),
				4,
				ykk_code, "", config.Jusho, config.YTel, 備考番号);
			sb.AppendFormat("15,{0},{1},{2}\r\n", Escape(config.Name), "", 備考番号);

			// Record 51 uses the reception's first prescription even when a single prescription
			// was passed in, and is omitted when the reception has none.
			I処方せん? firstChild = 受付.Children.FirstOrDefault();
			if (firstChild != null && 医療機関レコードを含める)
			{
				var 医療機関 = firstChild.医療機関;
				sb.AppendFormat("51,{0},{1:d},{2:d},{3:0000000},{4}\r\n", Escape(医療機関.名称),
					Format都道府県コード(医療機関.都道府県),
					医療機関.点数表,
					Escape(医療機関.医療機関コード), 備考番号);
			}

			// sno counts dispensings across all prescriptions; the 201, 301 and 311 records of one
			// dispensing share the same number.
			int sno = 1;
			foreach (var 処方せん in Is電子処方せん ? new[] { this.処方せん! } : (IEnumerable<I処方せん>)受付.Children)
			{
				var 医師 = 処方せん.医師;
				sb.AppendFormat("55,{0},{1},{2}\r\n", 医師.氏名, "", 備考番号);

				foreach (var 調剤 in 処方せん.Children)
				{
					var 処方 = 調剤.処方;
					foreach (var 医薬品 in 処方.Children)
					{
						// MS Code
						String MSCode = String.Format("{0:000000000}", 医薬品.Code);
						// The code is zero-padded to nine digits; codes not starting with 6 or 7
						// are blanked and reported with holder code 1 instead of 2.
						int MSCodeSyokiti保有者コード = 2;
						if (!MSCode.StartsWith("6") && !MSCode.StartsWith("7"))
						{
							MSCode = "";
							MSCodeSyokiti保有者コード = 1;
						}

						// 単位
						string? 単位;
						// Uses the enum name when the unit is set, otherwise the raw unit text of
						// the data row.
						if (医薬品.数量単位.HasValue) { 単位 = 医薬品.数量単位.Value.ToString(); } else { 単位 = 医薬品.DataRow.yakunit; }

						// This one code is swapped for another on dispensing dates from a fixed
						// cutoff onwards.
						if (MSCode == "710010094" && 受付.調剤日 >= new DateTime(2018, 4, 1))
						{
							MSCode = "710010093";
						}


						MSCode = Escape(MSCode);
						String Name = Escape(医薬品.名称);

						// The mapper runs after escaping and may replace both code and name, given
						// the dispensing date.
						if (mapper != null)
						{
							(MSCode, Name) = mapper.MapCodeName(MSCode, Name, 受付.調剤日);
						}

						sb.AppendFormat("201,{0},{1},{2},{3},{4},{5},{6}\r\n",
							sno,
							Name, // 名称
							医薬品.処方せんに記載の使用量, // 数量
							Escape(単位!), // 単位
							MSCodeSyokiti保有者コード,
							MSCode,
							備考番号);
					}

					// Electronic prescriptions use dispensing code 3 with a fixed usage code;
					// otherwise code 1 and an empty usage field.
					int 調剤コード = 1;
					String 用法 = "";
					if (Is電子処方せん)
					{
						調剤コード = 3;
						用法 = Get電子処方せん用法(処方.用法);
					}

					sb.AppendFormat("301,{0},{1},{2},{3},{4},{5},{6},{7}\r\n",
						sno,
						Escape(処方.用法.ToString()),
						調剤.処方せん上の数量,
						Escape(調剤単位(処方.剤形)), // 単位
						お薬手帳剤形コード(処方.剤形),
						調剤コード,
						用法,
						備考番号);

					// One-pack dispensing adds a 311 note reading 一包化, written before any print
					// memo note.
					if (処方.剤形 == RPPMAN.Enums.剤形コード.一包)
					{
						sb.AppendFormat("311,{0},一包化,{1}\r\n",
							sno,
							備考番号);
					}

					if (!String.IsNullOrEmpty(調剤.印刷用メモ))
					{
						sb.AppendFormat("311,{0},{1},{2}\r\n",
							sno,
							Escape(調剤.印刷用メモ),
							備考番号);
					}

					sno++;
				}

				// Each non-empty CRLF or LF line of the inquiry result becomes its own 511 record with
				// fixed number 999.
				if (Is電子処方せん && !String.IsNullOrWhiteSpace(処方せん.疑義照会結果))
				{
					foreach (var item in 処方せん.疑義照会結果.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
					{
						sb.AppendFormat("511,{0},{1}\r\n",
							999,
							Escape(item));
					}
				}
			}

			string result = sb.ToString();

			// Records are built with CRLF and converted here, so every line of an electronic
			// prescription ends in LF.
			if (Is電子処方せん)
			{
				result = result.Replace("\r\n", "\n");
			}

			return result;
		}
		private string Format都道府県コード(都道府県コード? code)
		{
			if (code == null)
			{
				return "";
			}
			// The enum value is padded to two digits, so 1 becomes 01; an unset code gives an
			// empty field.
			return $"{(int)code.Value:00}";
		}
		private string Format都道府県コード(string str)
		{
			都道府県コード code;
			// Accepts an enum name or numeric text; anything unparsable yields an empty field.
			if (!Enum.TryParse(str, out code))
			{
				return "";
			}
			return Format都道府県コード(code);
		}
		private string Escape(string text)
		{
			// Replacing ASCII commas with full-width ones keeps text from splitting a CSV field.
			return text.Replace(',', '，');
		}

		private static CultureInfo? _西暦Culture;

		public String FormatDate(DateTime d)
		{
			// DateTime.MinValue marks an unset date and yields an empty field.
			if (d == DateTime.MinValue)
			{
				return "";
			}
			return String.Format(Get西暦Culture(), "{0:yyyyMMdd}", d);
		}

		public String 調剤単位(剤形コード code)
		{
			switch (code)
			{
				case 剤形コード.None:
				case 剤形コード.内服:
				case 剤形コード.浸煎:
				case 剤形コード.湯:
				case 剤形コード.一包:
					return "日分";
				case 剤形コード.屯服:
					return "回分";

				default:
					return "調剤";
			}
		}
		public int お薬手帳剤形コード(剤形コード code)
		{
			// None (0) and 一包 both map to 1; every other form uses its enum value.
			return (code == 0 || code == 剤形コード.一包) ? 1 : (int)code;
		}

		private String Get電子処方せん用法(I用法 用法)
		{
			return "0X0XXXXXXXXX0000";
		}

		internal static CultureInfo Get西暦Culture()
		{
			// Built once and cached in a static field, so all instances share one ja-JP culture
			// with the Gregorian calendar.
			if (_西暦Culture == null)
			{
				_西暦Culture = new CultureInfo("ja-JP", useUserOverride: true);
				_西暦Culture.DateTimeFormat.Calendar = new GregorianCalendar();
			}
			return _西暦Culture;
		}
	}
}
