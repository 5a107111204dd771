/*
 * Turns one receipt's common-record model into print-ready data for a paper dispensing fee
 * statement. It produces symbols and point totals for the base fee, the after-hours additions and
 * the pharmaceutical management fees, OCR lines from the insurer and public-expense records, and
 * the detail section split into pages. CalcPages calls Get処方Lines once per prescription and packs
 * the resulting rows onto pages. Fee symbols, and whether points are subtracted, come from
 * C調剤行為マスター lookups keyed by code and date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.RecordInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Print
{
	/// <summary>
	/// 調剤報酬明細書（紙のレセプト）1件分のデータ。請求ファイルのレセプト1件（レセプト共通レコードとその下の
	/// 保険者・公費・処方基本・調剤情報・医薬品・特定器材・コメント・摘要・基本料/薬学管理料レコード）から読む。
	/// どこに何を書くかは 調剤報酬明細書Document が決める。
	/// </summary>
	public class C調剤報酬明細書Item
	{
		public C調剤報酬明細書Item(Cレセプト共通Model レセプト共通)
		{
			this.レセプト共通 = レセプト共通;
		}

		public Cレセプト共通Model レセプト共通 { get; }

		/// <summary>
		/// 印刷でこのレセプトの1枚目になった用紙の通し番号。印刷するときに 調剤報酬明細書Document が設定する
		/// </summary>
		public int PageNum { get; set; }

		public DateTime 調剤年月 => レセプト共通.調剤年月;

		/// <summary>
		/// 請求ファイルの薬局情報レコードの審査支払機関
		/// </summary>
		public 審査支払機関コード 提出先 => レセプト共通.FileModel?.薬局情報?.審査支払機関 ?? 審査支払機関コード.その他;

		public I保険者Model 保険者 => レセプト共通.保険者;

		/// <summary>
		/// n番目（1から）の公費レコード。ないときはnull
		/// </summary>
		public I公費Model Get公費(int n)
		{
			// Skip(n - 1) turns the 1-based n into a skip count, so n = 2 skips the first record;
			// past the end, FirstOrDefault gives null.
			return レセプト共通.公費List.Skip(n - 1).FirstOrDefault();
		}

		/// <summary>
		/// 公費のあるレセプトで、公費の負担しない医薬品・特定器材があるか（あるときは公費の対象に下線を引く）
		/// </summary>
		public bool Is公費対象外の薬剤あり()
		{
			var 公費数 = レセプト共通.公費List.Count;
			// One medicine or material whose category is null or names none of the public expenses
			// is enough to return true.
			return 公費数 > 0 && レセプト共通.処方List.Any(処方 => Get薬剤の負担区分(処方).Any(負担区分 => !Is公費対象(負担区分, 公費数)));
		}

		private static IEnumerable<I負担区分> Get薬剤の負担区分(I処方基本Model 処方)
		{
			return 処方.医薬品List.Select(医薬品 => 医薬品.負担区分).Concat(処方.特定器材List.Select(器材 => 器材.負担区分));
		}

		private static bool Is公費対象(I負担区分 負担区分, int 公費数)
		{
			// Tests slots 1 to 公費数, e.g. 公費数 = 2 checks IsSet公費(1) and IsSet公費(2); a null category
			// is never covered.
			return 負担区分 != null && System.Linq.Enumerable.Range(1, 公費数).Any(負担区分.IsSet公費);
		}

		#region 基本料・時間外等加算・薬学管理料（基本料・薬学管理料レコード）

		/// <summary>
		/// 調剤基本料と、時間外等加算でない調剤基本料加算の記号
		/// </summary>
		public string Get基本料記号()
		{
			// Base-fee symbols come first, then additions; Join記号 keeps each symbol once, at its
			// first position.
			return Join記号(Get基本料().Select(基本料 => Get記号(基本料.調剤基本料_コード))
				.Concat(Get調剤基本料加算(false).Select(加算 => Get記号(加算.コード))));
		}

		/// <summary>
		/// 時間外・休日・深夜・夜間休日等の加算の記号
		/// </summary>
		public string Get時間外等記号()
		{
			return Join記号(Get調剤基本料加算(true).Select(加算 => Get記号(加算.コード)));
		}

		public string Get薬学管理料記号()
		{
			// コード.Value cannot throw here because Get薬学管理料 drops entries without a code.
			return Join記号(Get薬学管理料().Select(管理料 => Get記号(管理料.コード.Value, 調剤年月)));
		}

		/// <summary>
		/// 負担区分に 対象 を含む調剤基本料と、時間外等加算でない調剤基本料加算の点数の合計（減算は引く）
		/// </summary>
		public int Get基本料点数(負担区分Flags 対象)
		{
			// Base-fee points are never negated, but additions pass through Get点数, so reductions
			// subtract: base 45 with a 10-point reduction gives 35.
			return Get基本料().Where(基本料 => Is対象(基本料.調剤基本料_負担区分, 対象)).Sum(基本料 => 基本料.調剤基本料_点数.Value)
				+ Get調剤基本料加算(false).Where(加算 => Is対象(加算.負担区分, 対象)).Sum(加算 => Get点数(加算.コード, 加算.点数));
		}

		public int Get時間外点数(負担区分Flags 対象)
		{
			return Get調剤基本料加算(true).Where(加算 => Is対象(加算.負担区分, 対象)).Sum(加算 => Get点数(加算.コード, 加算.点数));
		}

		public int Get薬学管理料点数(負担区分Flags 対象)
		{
			return Get薬学管理料().Where(管理料 => Is対象(管理料.負担区分, 対象)).Sum(管理料 => Get点数(管理料.コード, 管理料.点数));
		}

		/// <summary>
		/// 調剤基本料を算定した受付（処方せんの調剤のない受付には調剤基本料がない）
		/// </summary>
		private IEnumerable<I基本料_薬学管理料Model> Get基本料()
		{
			return レセプト共通.基本料_薬学管理料List.Where(基本料 => 基本料.調剤基本料_点数.HasValue);
		}

		private IEnumerable<C基本料_薬学管理料Record.調剤基本料加算> Get調剤基本料加算(bool is時間外等)
		{
			// The is時間外等 flag splits additions into two disjoint sets, so Get基本料点数 and Get時間外点数
			// never count the same addition. A code missing from the master is treated as not
			// after-hours and lands in the base group.
			return レセプト共通.基本料_薬学管理料List
				.SelectMany(基本料 => 基本料.調剤基本料加算List)
				.Where(加算 => 加算 != null && 加算.コード.HasValue && Is時間外等加算(加算.コード.Value) == is時間外等);
		}

		private IEnumerable<C基本料_薬学管理料Record.薬学管理料> Get薬学管理料()
		{
			return レセプト共通.基本料_薬学管理料List
				.SelectMany(基本料 => 基本料.薬学管理料List.Concat(基本料.摘要薬学管理料List))
				.Where(管理料 => 管理料 != null && 管理料.コード.HasValue);
		}

		/// <summary>
		/// 調剤行為マスターの時間加算区分が時間外・休日・深夜・時間外特例・夜間休日等のもの
		/// </summary>
		private bool Is時間外等加算(調剤基本料加算コード コード)
		{
			var 区分 = C調剤行為マスター.FromCode(コード, 調剤年月)?.時間加算区分;
			// A code with no master entry gives a null 区分 and counts as not after-hours.
			return 区分.HasValue && 区分 != 時間加算区分コード.時間加算以外 && 区分 != 時間加算区分コード.基本項目_注加算項目以外の調剤行為;
		}

		private static bool Is対象(I負担区分 負担区分, 負担区分Flags 対象)
		{
			return 負担区分 != null && 負担区分.IsSet(対象);
		}

		/// <summary>
		/// レコードの点数は減算でも正の値なので、調剤行為マスターで減算のものは負にする
		/// </summary>
		private int Get点数(Enum コード, int? 点数)
		{
			// With 点数 10 and a reduction type, the result is -10; a null 点数 gives 0, and a code
			// missing from the master stays positive.
			switch (C調剤行為マスター.FromCode(コード, 調剤年月)?.新又は現点数点数識別)
			{
				case 点数種別コード.点数_マイナス:
				case 点数種別コード.パーセント減算:
				case 点数種別コード.分数減算:
					return -(点数 ?? 0);
				default:
					return 点数 ?? 0;
			}
		}

		private string Get記号(Enum コード)
		{
			return C調剤行為マスター.FromCode(コード, 調剤年月)?.Get記号();
		}

		/// <summary>
		/// 薬学管理料の記号は期間で変わるものがあるため 薬学管理料Extension による（調剤行為マスターにないコードは記号なし）
		/// </summary>
		private static string Get記号(薬学管理料コード コード, DateTime 調剤日)
		{
			return C調剤行為マスター.FromCode(コード, 調剤日) != null ? コード.Get記号(調剤日) : null;
		}

		/// <summary>
		/// 同じ記号は一度だけ、並びの順に続けて書く
		/// </summary>
		private static string Join記号(IEnumerable<string> 記号List)
		{
			// Distinct keeps first-seen order and drops null or empty symbols, so "A", "B", "A"
			// becomes "AB".
			return string.Concat(記号List.Where(記号 => !string.IsNullOrEmpty(記号)).Distinct());
		}

		#endregion

		#region OCR欄

		/// <summary>
		/// 用紙下部のOCR欄の i 行目（0から）。保険者レコード、公費レコードの順に、そのレコードの記録内容を1行ずつ
		/// </summary>
		public string GetOCRText(int i)
		{
			// Row 0 is the insurer record when one exists; otherwise the first public-expense
			// record moves up to row 0. Rows past the end are empty strings.
			var 負担者Records = new List<IReceptRecord>();
			if (保険者 != null)
			{
				負担者Records.Add(保険者.Record);
			}
			負担者Records.AddRange(レセプト共通.公費List.Select(公費 => 公費.Record));
			return i < 負担者Records.Count ? 負担者Records[i].Text : "";
		}

		#endregion

		#region 明細部（処方基本レコードとその下）

		/// <summary>
		/// 処方を 明細部行数 の行に収まる分ずつ用紙に分ける。1枚に収まらない処方は行の区切りで分ける。
		/// 処方がなくても1枚は返す
		/// </summary>
		public IEnumerable<Page> CalcPages(int 明細部行数)
		{
			var 公費数 = レセプト共通.公費List.Count;
			var page = new Page();
			foreach (I処方基本Model 処方 in レセプト共通.処方List)
			{
				var lines = Get処方Lines(処方, 公費数);
				// Lines are cut into chunks of at most 明細部行数 rows. With 10 rows, a 23-line
				// prescription becomes chunks of 10, 10 and 3.
				for (int start = 0; start < lines.Count; start += 明細部行数)
				{
					var item = new C処方Item(lines.Skip(start).Take(明細部行数).ToList());
					// A chunk that does not fit in the remaining space starts a new page. The
					// first chunk always fits an empty page, so no empty page is emitted before
					// it.
					if (page.LineCount + item.LineCount > 明細部行数)
					{
						yield return page;
						page = new Page();
					}
					page.Add(item);
				}
			}
			// The last page is always yielded, so a receipt with no prescriptions still gives one
			// blank page.
			yield return page;
		}

		/// <summary>
		/// 処方1件の行。処方欄には医薬品・特定器材・コメントを1行ずつと最後に剤形・用法を、
		/// 調剤報酬点数欄には1行目に単位薬剤料を、調剤情報ごとに薬剤調製料の行と、調剤管理料があればその行を並べる
		/// </summary>
		private List<Line> Get処方Lines(I処方基本Model 処方, int 公費数)
		{
			var lines = new List<Line>();
			// Grows the list with blank rows on demand, which lets the left-column pass and the
			// right-column pass write to the same row indexes independently.
			Line At(int i)
			{
				while (lines.Count <= i)
				{
					lines.Add(new Line());
				}
				return lines[i];
			}

			// Master lookups use the first dispensing's date, or the receipt month when the
			// prescription has no dispensing records.
			var 調剤日 = 処方.調剤List.Select(調剤 => (DateTime?)調剤.調剤月日).FirstOrDefault() ?? 調剤年月;
			var 行 = 0;
			foreach (I医薬品Model 医薬品 in 処方.医薬品List)
			{
				var マスター = C医薬品マスター.FromCode(医薬品.医薬品コード, 調剤日);
				var line = At(行++);
				line.処方 = マスター?.漢字名称 ?? 医薬品.医薬品コード.ToString();
				line.使用量 = Format使用量(医薬品.使用量);
				line.使用量単位 = マスター?.単位_漢字名称 ?? "";
				line.Is公費対象薬 = Is公費対象(医薬品.負担区分, 公費数);
			}
			foreach (I特定器材Model 器材 in 処方.特定器材List)
			{
				var マスター = C特定器材マスター.FromCode(器材.特定器材コード);
				var line = At(行++);
				line.処方 = マスター?.漢字名称 ?? 器材.特定器材コード.ToString();
				line.使用量 = Format使用量(器材.使用量);
				line.使用量単位 = マスター?.単位_漢字名称 ?? "";
				line.Is公費対象薬 = Is公費対象(器材.負担区分, 公費数);
			}
			foreach (IコメントModel コメント in 処方.コメントList)
			{
				At(行++).処方 = コメント.コメントコード == コメントコード.未分類 ? コメント.文字データ : $"{コメント.コメントコード.GetLabel()} {コメント.文字データ}";
			}
			var 用法 = TypeDescriptor.GetConverter(処方.用法_用法コード).ConvertToString(処方.用法_用法コード);
			// 行 is not incremented, so the dosage row is the row after the last comment; Trim
			// drops the spaces left by empty parts.
			At(行).処方 = $"{処方.剤形コード.宣言名()} {用法} {処方.用法_特別指示}".Trim();

			// 処方の医薬品がみな公費の対象なら単位薬剤料も公費の対象
			var is公費対象 = 公費数 > 0 && Get薬剤の負担区分(処方).Any() && Get薬剤の負担区分(処方).All(負担区分 => Is公費対象(負担区分, 公費数));
			At(0).単位薬剤料 = (is公費対象 ? "*" : "") + 処方.単位薬剤料_合計;
			var 公費単位薬剤料 = new[] { 処方.単位薬剤料_第一公費, 処方.単位薬剤料_第二公費 };

			// Reset so the dispensing columns start on row 0, beside the medicine names.
			行 = 0;
			foreach (I調剤情報Model 調剤 in 処方.調剤List)
			{
				var line = At(行++);
				line.医師番号 = 調剤.医師番号.ToString();
				line.処方月日 = 調剤.処方月日.ToString("MM.dd", CultureInfo.InvariantCulture);
				line.調剤月日 = 調剤.調剤月日.ToString("MM.dd", CultureInfo.InvariantCulture);
				line.調剤数量 = 調剤.調剤数量.ToString();
				line.薬剤調製料_調剤管理料 = Format点数(調剤.薬剤調製料_点数, 調剤.薬剤調製料_負担区分, 公費数);
				line.薬剤料 = 調剤.薬剤料_点数.ToString();
				var 加算料List = 調剤.加算料List.Where(加算 => 加算 != null && 加算.コード.HasValue)
					.Select(加算 => (記号: Get記号(加算.コード.Value), 加算.点数, 加算.負担区分)).ToList();
				if (調剤.外来服薬支援料２_コード.HasValue)
				{
					加算料List.Add((Get記号(調剤.外来服薬支援料２_コード.Value, 調剤.調剤月日), 調剤.外来服薬支援料２_点数, 調剤.外来服薬支援料２_負担区分));
				}
				line.加算料 = string.Concat(加算料List.Select(加算 => 加算.記号 + 加算.点数));
				// Only the first two public expenses get point columns, however many exist.
				for (int n = 1; n <= 2 && n <= 公費数; n++)
				{
					// Adds the preparation fee if it is covered by expense n, plus that expense's
					// unit drug fee times the quantity, plus the covered additions. For example,
					// 24 + 10 × 3 = 54 equals the row total 24 + 30, so the column stays blank.
					var 公費点数 = Get公費点数(調剤.薬剤調製料_点数, 調剤.薬剤調製料_負担区分, n)
						+ (公費単位薬剤料[n - 1] ?? 0) * 調剤.調剤数量
						+ 加算料List.Sum(加算 => Get公費点数(加算.点数, 加算.負担区分, n));
					Set公費点数(line, n, 公費点数, (調剤.薬剤調製料_点数 ?? 0) + 調剤.薬剤料_点数 + 加算料List.Sum(加算 => 加算.点数 ?? 0));
				}

				// The management fee takes its own row after the dispensing row, so each
				// dispensing uses one or two rows.
				if (調剤.調剤管理料_点数.HasValue)
				{
					var 管理料line = At(行++);
					管理料line.薬剤調製料_調剤管理料 = Format点数(調剤.調剤管理料_点数, 調剤.調剤管理料_負担区分, 公費数);
					if (調剤.調剤管理料_時間外加算_コード.HasValue)
					{
						管理料line.加算料 = Get記号(調剤.調剤管理料_時間外加算_コード.Value, 調剤.調剤月日) + 調剤.調剤管理料_時間外加算_点数;
					}
					for (int n = 1; n <= 2 && n <= 公費数; n++)
					{
						var 公費点数 = Get公費点数(調剤.調剤管理料_点数, 調剤.調剤管理料_負担区分, n)
							+ Get公費点数(調剤.調剤管理料_時間外加算_点数, 調剤.調剤管理料_時間外加算_負担区分, n);
						Set公費点数(管理料line, n, 公費点数, 調剤.調剤管理料_点数.Value + (調剤.調剤管理料_時間外加算_点数 ?? 0));
					}
				}
			}
			return lines;
		}

		/// <summary>
		/// 使用量は単位の欄（8桁あと）の手前に右詰めにする
		/// </summary>
		private static string Format使用量(decimal 使用量)
		{
			// Up to five decimals with trailing zeros dropped, right-aligned in eight characters:
			// 1.5 becomes "     1.5".
			return string.Format("{0,8}", 使用量.ToString("0.#####", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// 公費の対象の点数は先頭に * を付ける（公費の対象外の薬剤があるとき下線を引く印）
		/// </summary>
		private static string Format点数(int? 点数, I負担区分 負担区分, int 公費数)
		{
			if (!点数.HasValue)
			{
				return "";
			}
			// The star is added only when public expenses exist and the category covers one of
			// them: 32 becomes "*32".
			return (公費数 > 0 && Is公費対象(負担区分, 公費数) ? "*" : "") + 点数.Value;
		}

		private static int Get公費点数(int? 点数, I負担区分 負担区分, int n)
		{
			// Points count only when the category sets expense n; a null category or null points
			// give 0.
			return 負担区分 != null && 負担区分.IsSet公費(n) ? 点数 ?? 0 : 0;
		}

		/// <summary>
		/// 公費分点数は医療保険の点数（その行の点数の計）と違うときだけ書く
		/// </summary>
		private static void Set公費点数(Line line, int n, int 公費点数, int 点数)
		{
			if (公費点数 == 点数)
			{
				return;
			}
			if (n == 1)
			{
				line.公費1点数 = 公費点数.ToString();
			}
			else
			{
				line.公費2点数 = 公費点数.ToString();
			}
		}

		/// <summary>
		/// 用紙1枚の明細部
		/// </summary>
		public class Page
		{
			private readonly List<C処方Item> m_処方List = new List<C処方Item>();

			/// <summary>
			/// Total rows of the chunks already placed, used by CalcPages to decide when a chunk
			/// must go to a new page.
			/// </summary>
			internal int LineCount => m_処方List.Sum(処方 => 処方.LineCount);

			internal void Add(C処方Item 処方)
			{
				m_処方List.Add(処方);
			}

			public IEnumerable<C処方Item> Get処方List()
			{
				return m_処方List;
			}
		}

		/// <summary>
		/// 処方1件（1枚に収まらない処方はその一部）の行
		/// </summary>
		public class C処方Item
		{
			private readonly List<Line> m_lines;

			internal C処方Item(List<Line> lines)
			{
				m_lines = lines;
			}

			internal int LineCount => m_lines.Count;

			public IEnumerable<Line> GetLines()
			{
				return m_lines;
			}
		}

		/// <summary>
		/// 明細部の1行。書かない欄は空文字
		/// </summary>
		public class Line
		{
			/// <summary>
			/// Every text column defaults to an empty string, so columns that no pass writes print
			/// blank.
			/// </summary>
			public string 医師番号 { get; internal set; } = "";
			public string 処方月日 { get; internal set; } = "";
			public string 調剤月日 { get; internal set; } = "";
			public string 処方 { get; internal set; } = "";
			public string 使用量 { get; internal set; } = "";
			public string 使用量単位 { get; internal set; } = "";
			public string 単位薬剤料 { get; internal set; } = "";
			public string 調剤数量 { get; internal set; } = "";
			public string 薬剤調製料_調剤管理料 { get; internal set; } = "";
			public string 薬剤料 { get; internal set; } = "";
			public string 加算料 { get; internal set; } = "";
			public string 公費1点数 { get; internal set; } = "";
			public string 公費2点数 { get; internal set; } = "";
			public bool Is公費対象薬 { get; internal set; }
		}

		#endregion
	}
}
