/*
 * Loads the records for a date range and fills the report objects built from them. Calc stores the
 * begin and end strings, loads matching rows through CHKList, and passes this model to each
 * registered CHKResult, which reads List and the date getters; it then sums Total over all items.
 * Either end can be a month or a specific day, and the date getters, the term text and the CSV
 * file name all branch on which it is. Total and the report outputs are only meaningful after Calc
 * has run.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Text;


namespace RPPMAN.Models {

	/// <summary>
	/// 集計モデルクラス
	/// </summary>
	class CHKModel {

		// フィールド
		string m_begin_date;
		/// <summary>
		/// Raw strings as passed to Calc; a length of 9 marks a value with a day, and any other
		/// length is treated as month-only.
		/// </summary>
		string m_end_date;
		decimal m_total;
		readonly CHKList m_list = new();
		/// <summary>
		/// Keyed by CHKTypes, so Values, and the order in which Calc runs the results, follow the
		/// sorted key order.
		/// </summary>
		readonly SortedList m_results = new();

		// プロパティ
		internal CHKList List {
			get { return m_list; }
		}
		internal DateTime BeginDate {
			get {
				string date = m_begin_date;
				// Month-only values get the first of the month appended so Util.ParseShortDate
				// gets a full date.
				if (!BeginDateHasDay)
					date += "/01";
				return Util.ParseShortDate(date);
			}
		}
		internal bool BeginDateHasDay {
			get { return (m_begin_date.Length == 9); }
		}
		internal DateTime EndDate {
			get {
				string date = m_end_date;
				if (!EndDateHasDay)
					date += "/01";
				DateTime d = Util.ParseShortDate(date);
				// A month-only end moves from the first to the last day of that month, e.g. March
				// 1 becomes March 31, so the whole month is included.
				if (!EndDateHasDay)
					d = d.AddMonths(1).AddDays(-1);
				return d;
			}
		}
		internal bool EndDateHasDay {
			get { return m_end_date.Length == 9;}
		}
		internal decimal Total {
			get { return m_total;}
		}



		// コンストラクタ
		internal CHKModel(){
			// One result per report type; GetResult finds only these keys.
			m_results.Add(CHKTypes.KEI1, new KEI1Result());
			m_results.Add(CHKTypes.KEI2, new KEI2Result());
			m_results.Add(CHKTypes.KEI3, new KEI3Result());
			m_results.Add(CHKTypes.KEI4, new KEI4Result());
			m_results.Add(CHKTypes.KAN, new KANResult());
			m_results.Add(CHKTypes.SEARCH, new SearchableResult());
		}

		// メソッド
		/// <summary>
		/// 改定取得
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		RPPMAN.Enums.改定 Get改定(string date) {
			// Only a six-character value gets a day here, and an unparsable date falls back to
			// today's date instead of throwing.
			if (date.Length == 6) {
				date += "/01";
			}
			DateTime d;
			if (Util.TryParseShortDate(date, out d)) {
				return Util.Get改定(d);
			} else {
				return Util.Get改定(DateTime.Today);
			}
		}
		/// <summary>
		/// 集計
		/// </summary>
		internal void Calc(string begin_date, string end_date, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax) {
			try {
				// These must be set before Load, because BeginDate and EndDate are recomputed from
				// them on every read.
				m_begin_date = begin_date;
				m_end_date = end_date;
				SetStatusText("読み込み中...");
				m_list.Load(BeginDate, EndDate);
				SetProgressMax(m_results.Values.Count);
				SetStatusText("集計中...");
				int i = 0;
				foreach (CHKResult result in m_results.Values) {
					// Each result rebuilds its data from List.
					result.Calc(this, Get改定(begin_date));
					i++;
					SetProgressValue(i);
				}
				// Reset, then each item adds sum times days, e.g. a sum of 150 over 7 days adds
				// 1050.
				m_total = 0;
				foreach (CHKItem item in m_list) {
					m_total += (item.sum * item.days);
				}
				SetProgressMax(0);
				SetStatusText("完了");
			} catch (Exception ex) {
				Logger.Debug(ex);
				throw ex;
			}
		}
		internal CHKResult GetResult(CHKTypes type) {
			// The non-generic SortedList indexer returns null for a missing key, so an
			// unregistered type yields null.
			return (CHKResult)m_results[type];
		}
		/// <summary>
		/// CSV書き込み
		/// </summary>
		internal void WriteCSV(CSV csv, CHKTypes type){
			GetResult(type).WriteCSV(csv);
		}
		/// <summary>
		/// CSVファイル名取得
		/// </summary>
		/// <param name="type">CHKTypes</param>
		/// <returns>CSVファイル名</returns>
		internal string GetCSVFileName(CHKTypes type){
			string fname = "";
			int yy = BeginDate.Year % 100;
			int yy2 = EndDate.Year % 100;
			// The day form needs both ends to carry a day. For example, 2023-04-05 to 2023-05-10
			// gives 230405_230510.CSV, April 2023 alone gives 2304.CSV, and April to June 2023
			// gives 2304_2306.CSV.
			if (GetBeginDay() > 0 && GetEndDay() > 0) {
				fname += string.Format("{0:00}{1:00}{2:00}_{3:00}{4:00}{5:00}", yy, GetBeginMonth(),GetBeginDay(),yy2, GetEndMonth(),GetEndDay());
			} else {
				if (GetMonthCount() == 1) {
					fname += string.Format("{0:00}{1:00}", yy, GetBeginMonth());
				} else {
					fname += string.Format("{0:00}{1:00}_{2:00}{3:00}", yy, GetBeginMonth(), yy2, GetEndMonth());
				}
			}
			fname += ".CSV";
			return fname;
		}
		/// <summary>
		/// 元号取得
		/// </summary>
		/// <returns>String</returns>
		internal string GetBeginEra(){
			return GetEra(BeginDate);
		}
		/// <summary>
		/// 年取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetBeginYear(){
			return GetYear(BeginDate);
		}
		/// <summary>
		/// 月取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetBeginMonth(){
			return GetMonth(BeginDate);
		}
		/// <summary>
		/// 日取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetBeginDay(){
			return GetDay(BeginDate, BeginDateHasDay);
		}
		/// <summary>
		/// 元号取得
		/// </summary>
		/// <returns>String</returns>
		internal string GetEndEra() {
			return GetEra(EndDate);
		}
		/// <summary>
		/// 年取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetEndYear() {
			return GetYear(EndDate);
		}
		/// <summary>
		/// 月取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetEndMonth() {
			return GetMonth(EndDate);
		}
		/// <summary>
		/// 日取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetEndDay() {
			return GetDay(EndDate, EndDateHasDay);
		}
		/// <summary>
		/// 開始月と終了月の差取得
		/// </summary>
		/// <returns>int</returns>
		internal int GetMonthCount() {
			// Inclusive month count: April to June 2023 gives 0*12+2+1 = 3, and December 2023 to
			// January 2024 gives 12+(1-12)+1 = 2.
			return (EndDate.Year - BeginDate.Year) * 12 +
				(EndDate.Month - BeginDate.Month) + 1;
		}
		/// <summary>
		/// 集計期間取得
		/// </summary>
		/// <returns>開始月と終了</returns>
		internal string GetTermString() {
			// Same three-way choice as GetCSVFileName, but written with the era and era year.
			if (GetBeginDay() > 0 && GetEndDay() > 0) {
				return string.Format(
					"{0}{1,2}年{2,2}月{3,2}日から　　{4}{5,2}年{6,2}月{7,2}日まで",
					GetBeginEra(), GetBeginYear(), GetBeginMonth(), GetBeginDay(),
					GetEndEra(), GetEndYear(), GetEndMonth(), GetEndDay());
			}
            if (GetMonthCount() == 1) {
				return string.Format(
					"{0}{1,2}年{2,2}月",
					GetBeginEra(), GetBeginYear(), GetBeginMonth());
			}

            return string.Format(
					"{0}{1,2}年{2,2}月から　　{3}{4,2}年{5,2}月まで",
					GetBeginEra(), GetBeginYear(), GetBeginMonth(),
					GetEndEra(), GetEndYear(), GetEndMonth());
		}

		/// <summary>
		/// 元号文字列取得
		/// </summary>
		/// <param name="d">月</param>
		/// <returns>String</returns>
		internal static string GetEra(DateTime d) {
			// The % prefix makes the lone g a custom specifier, which prints the era name of the
			// culture's calendar.
			return d.ToString("%g", Util.Get和暦Culture());
		}
		/// <summary>
		/// 年取得
		/// </summary>
		/// <param name="d">月</param>
		/// <returns>int</returns>
		internal static int GetYear(DateTime d) {
			// Two-digit year in that calendar, parsed so that "05" becomes 5.
			return int.Parse(d.ToString("yy", Util.Get和暦Culture()));
		}
		/// <summary>
		/// 月取得
		/// </summary>
		/// <param name="d">月</param>
		/// <returns>int</returns>
		internal static int GetMonth(DateTime d) {
			return d.Month;
		}
		/// <summary>
		/// 日取得
		/// </summary>
		/// <param name="d">日</param>
		/// <returns>int</returns>
		internal static int GetDay(DateTime d, bool hasDay) {
			// Callers test for a positive day, so -1 selects the month-only formats.
			if (!hasDay)
				return -1;
			return d.Day;
		}

		/// <summary>
		/// 集計項目クラス
		/// </summary>
		internal class CHKItem {

			// フィールド
			int m_patcod;
			string m_patknj;
			string m_yakname;
			decimal m_heft;
			decimal m_yakcost;
			int m_yakrate;
			string m_yakunit;
			string m_knpplus;
			int m_days;

			// プロパティ
			internal int patcod {
				get { return m_patcod; }
			}
			internal string patknj {
				get { return m_patknj; }
			}
			internal string yakname {
				get { return m_yakname; }
			}
			internal decimal heft {
				get { return m_heft; }
			}
			internal decimal yakcost {
				get { return m_yakcost; }
			}
			internal int yakrate {
				get { return m_yakrate; }
			}
			internal string yakunit {
				get { return m_yakunit; }
			}
			internal string knpplus {
				get { return m_knpplus; }
			}
			internal int days {
				get { return m_days; }
			}
			internal decimal sum {
				// For example, cost 100, quantity 3 and yakrate 2 give 150. The constructor turns
				// a yakrate of 0 into 1, so this never divides by zero.
				get { return yakcost * heft / yakrate; }
			}
			// コンストラクタ
			internal CHKItem(OleDbDataReader reader) {
				// int2 patcod  レセプトNO
				m_patcod = -1;
				// Columns are read by ordinal 0 to 8, so they must match the SELECT order in
				// CHKList.Load; a null column keeps the default set above it.
				if ( ! reader.IsDBNull(0))
					m_patcod = reader.GetInt16(0);
				// text 11 patknj 患者名
				m_patknj = "";
				if ( ! reader.IsDBNull(1))
					m_patknj = reader.GetString(1);
				// text 50 yakname 薬品名
				m_yakname = "";
				if ( ! reader.IsDBNull(2))
					m_yakname = reader.GetString(2);
				// text 6 heft 投薬数量
				m_heft = 0;
				if ( ! reader.IsDBNull(3)) {
					try {
						// Stored as text; a value that is not a valid decimal stays 0 instead of
						// failing the load.
						m_heft = decimal.Parse(reader.GetString(3));
					} catch (FormatException) {}
				}
				// text 8 yakcost 薬品金額
				m_yakcost = 0;
				if ( ! reader.IsDBNull(4)) {
					try {
						m_yakcost = decimal.Parse(reader.GetString(4));
					} catch (FormatException) {}
				}
				// int2 yakrate 薬品数量
				m_yakrate = 0;
				if ( ! reader.IsDBNull(5))
					m_yakrate = reader.GetInt32(5);
				if (m_yakrate == 0)
					m_yakrate = 1;
				// text 10 yakunit 投薬単位
				m_yakunit = "";
				if ( ! reader.IsDBNull(6))
					m_yakunit = reader.GetString(6);
				// text 14 knpplus 基金コード
				m_knpplus = "";
				if ( ! reader.IsDBNull(7))
					m_knpplus = reader.GetString(7);
				// int2 days
				m_days = 1;
				// A null days value keeps 1, so the row still counts once in sum times days.
				if (!reader.IsDBNull(8))
					m_days = reader.GetInt32(8);
			}
			public override string ToString() {
				return string.Format(
					"{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}\n", m_patcod, m_patknj,
					m_yakname, m_heft, m_yakcost, m_yakrate, m_yakunit, m_knpplus,
					m_days);
			}
		}

		/// <summary>
		/// 集計項目リストクラス
		/// </summary>
		internal class CHKList {

			// フィールド
			ArrayList m_data;

			// メソッド

			/// <summary>
			/// 集計リスト読み込み
			/// </summary>
			/// <param name="beginDate">開始日</param>
			/// <param name="endDate">終了日</param>
			internal void Load(DateTime beginDate, DateTime endDate) {
				// Both bounds are compared as strings against stmday, inclusive at each end.
				string begin = Util.DateToShortString(beginDate);
				string end = Util.DateToShortString(endDate);
				// A fresh list replaces any earlier load, so repeated Calc calls do not accumulate
				// rows. Before the first Load this field is null.
				m_data = new ArrayList();

				using (OleDbConnection conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString)) {
					conn.Open();
					string sql =@"
						SELECT patcod, patknj, yakname, heft, yakcost, yakrate, yakunit, knpplus, days
						  FROM RPPALL
						 WHERE stmday >= @BeginDate
						   AND stmday <= @EndDate
						 ORDER BY phycode;
						";

					OleDbCommand cmd = new OleDbCommand(sql, conn);
					// OleDb binds parameters by position, so they must be added in the order the
					// placeholders appear.
					cmd.Parameters.AddWithValue("@BeginDate", begin);
					cmd.Parameters.AddWithValue("@EndDate", end);
					OleDbDataReader reader = cmd.ExecuteReader();
					while (reader.Read()) m_data.Add(new CHKItem(reader));
				}
			}
			/// <summary>
			/// エンメレーター取得
			/// </summary>
			/// <returns>IEnumerator</returns>
			public IEnumerator GetEnumerator() {
				return m_data.GetEnumerator();
			}
		}
	}
}
