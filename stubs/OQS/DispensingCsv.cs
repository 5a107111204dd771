using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace OQS
{
	/// <summary>
	/// 調剤結果のCSV(電子お薬手帳の形式、先頭は CJ1 または JAHISTC)を読む。使うのは調剤日(5)、
	/// 保険(6)、薬局(11)、医療機関(51)、薬品(201)とその用法(301)。読めない所は Problems に
	/// チェック結果(コードがEで終わるものはエラー)として残す
	/// </summary>
	class DispensingCsv
	{
		public class Drug
		{
			public int Rp;
			public string Name;
			public decimal Quantity;
			public string Unit;
			public string CodeType;
			public string Code;
			public string Usage;
			public decimal Days;
			public string DaysUnit;
		}

		public DateTime? DispensingDate;
		public string InsurerNumber = "";
		public string Symbol = "";
		public string Number = "";
		public string Branch = "";
		public string PharmacyName = "";
		public string InstitutionName = "";
		public string InstitutionCode = "";
		public readonly List<Drug> Drugs = new List<Drug>();
		public readonly List<KeyValuePair<string, string>> Problems = new List<KeyValuePair<string, string>>();

		public bool HasError => Problems.Any(x => x.Key.EndsWith("E"));

		public static DispensingCsv Parse(string text)
		{
			var csv = new DispensingCsv();
			var lines = (text ?? "").Replace("\r\n", "\n").Split('\n').Where(x => x.Trim().Length > 0).ToList();
			if (lines.Count == 0)
			{
				csv.Problem("C0001E", "調剤結果CSVが空です。");
				return csv;
			}
			var electronic = lines[0].StartsWith("CJ1");
			if (!electronic && !lines[0].StartsWith("JAHISTC"))
			{
				csv.Problem("C0002E", "先頭がバージョンレコード(CJ1 または JAHISTC)ではありません。");
				return csv;
			}
			var usages = new Dictionary<int, string[]>();
			var hasCard = false;
			for (int i = 1; i < lines.Count; i++)
			{
				var f = lines[i].Split(',');
				if (!int.TryParse(f[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var record))
				{
					csv.Problem("C0003E", $"{i + 1}行目: レコード番号が数字ではありません。");
					continue;
				}
				switch (record)
				{
					case 5:
						if (f.Length > 1 && DateTime.TryParseExact(f[1], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
							csv.DispensingDate = date;
						break;
					case 6:
						if (f.Length > 4)
						{
							hasCard = true;
							csv.InsurerNumber = f[2].Trim();
							csv.Symbol = f[3].Trim();
							csv.Number = f[4].Trim();
							csv.Branch = f.Length > 5 ? f[5].Trim() : "";
						}
						break;
					case 11:
						csv.PharmacyName = Field(f, 1);
						break;
					case 51:
						csv.InstitutionName = Field(f, 1);
						csv.InstitutionCode = Field(f, 4);
						break;
					case 201:
						if (f.Length < 7 || !int.TryParse(f[1], out var rp) || !decimal.TryParse(f[3], NumberStyles.Number, CultureInfo.InvariantCulture, out var quantity))
						{
							csv.Problem("C0005E", $"{i + 1}行目: 薬品レコードの項目が足りないか、数値が読めません。");
							break;
						}
						var drug = new Drug { Rp = rp, Name = f[2], Quantity = quantity, Unit = f[4], CodeType = f[5], Code = f[6].Trim() };
						if (drug.Code.Length == 0)
						{
							csv.Problem("C0101W", $"{i + 1}行目: {drug.Name} に薬品コードがありません。");
						}
						csv.Drugs.Add(drug);
						break;
					case 301:
						if (f.Length > 4 && int.TryParse(f[1], out var usageRp))
							usages[usageRp] = f;
						break;
				}
			}
			if (csv.DispensingDate == null)
			{
				csv.Problem("C0004E", "調剤日(レコード5)がありません。");
			}
			if (electronic && !hasCard)
			{
				csv.Problem("C0007E", "保険の情報(レコード6)がありません。");
			}
			foreach (var drug in csv.Drugs)
			{
				if (!usages.TryGetValue(drug.Rp, out var u))
				{
					csv.Problem("C0006E", $"{drug.Name} (RP{drug.Rp}) に用法レコード(301)がありません。");
					continue;
				}
				drug.Usage = u[2];
				decimal.TryParse(u[3], NumberStyles.Number, CultureInfo.InvariantCulture, out drug.Days);
				drug.DaysUnit = u[4];
			}
			return csv;
		}

		/// <summary>
		/// この日から服用する最後の日(日分でないものは調剤日だけ)
		/// </summary>
		public DateTime LastDay(Drug drug)
		{
			var days = (drug.DaysUnit == "日分" && drug.Days > 0) ? (int)Math.Ceiling(drug.Days) : 1;
			return DispensingDate.Value.AddDays(days - 1);
		}

		static string Field(string[] f, int i) => f.Length > i ? f[i].Trim() : "";

		void Problem(string code, string message) => Problems.Add(new KeyValuePair<string, string>(code, message));
	}
}
