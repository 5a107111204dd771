/*
 * Queries history rows joined to their medical-institution rows for a date range, caches them in a
 * DataTable, and renders filtered, sorted views of that table as a text report or as CSV. Calc
 * must run first, because it sets the dates and m_result that every other method reads. Each view
 * either lists every matching row or keeps only the first row per patient code in the chosen
 * order. The note type selects the flag character tested in info and the label used in headings
 * and file names.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;

namespace RPPMAN.Models {
	class NoteModel : IDisposable {
		private DataTable m_result;
		private DateTime m_begin_date;
		private DateTime m_end_date;

		internal void Calc(String begin_date, String end_date) {
			// A six-character value is taken as year and month only, and "/01" makes it the first
			// day of that month.
			if (begin_date.Length == 6) {
				// 開始日付が年月だけなら、月初日。
				begin_date += "/01";
			}

			Util.TryParseShortDate(begin_date, out m_begin_date);
			Util.TryParseShortDate(end_date, out m_end_date);

			// The end month is parsed as given, and stepping one month forward and one day back
			// turns April 1 into April 30; the string is then rewritten so the query bound agrees.
			if (end_date.Length == 6) {
				// 終了日付が年月だけなら、月末日。
				m_end_date = m_end_date.AddMonths(1).AddDays(-1);
				end_date = Util.DateToShortString(m_end_date); // SQL向け。
			}

			try {
				using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString)) {
					connection.Open();

					// DISTINCT drops identical rows that the join can repeat, and stmday is
					// compared with the two date strings.
					OleDbCommand command = new OleDbCommand(@"
						SELECT DISTINCT RPPSTMHIST.stmday, RPPSTMHIST.info,
										RPPSTMHIST.patcod, RPPSTMHIST.patknj, RPPSTMHIST.patad1, RPPSTMHIST.pattel,
									    RPPSTMBYOIN.medcode, RPPSTMBYOIN.medname
				  		  FROM RPPSTMHIST, RPPSTMBYOIN
						 WHERE RPPSTMHIST.stmday >= @BeginDate
						   AND RPPSTMHIST.stmday <= @EndDate
						   AND RPPSTMBYOIN.r_stmcode = RPPSTMHIST.stmcode
					", connection);
					// OleDb binds parameters by position, so they must be added in the order they
					// appear in the query.
					command.Parameters.AddWithValue("@BeginDate", begin_date);
					command.Parameters.AddWithValue("@EndDate", end_date);

					OleDbDataAdapter adapter = new OleDbDataAdapter(command);
					m_result = new DataTable();
					adapter.Fill(m_result);
				}
			} catch (Exception e) {
				Logger.Debug(e);
				throw e;
			}
		}

		internal String GetResult(bool is_all, NoteTypes type, NoteSortTypes sort_type) {
			// Text and CSV output share this filter and sort, so both list the same rows.
			DataRow[] rows = GetRows(type, sort_type);

			if (is_all) {
				return GetResultAll(rows);
			} else {
				return GetResultByPerson(rows);
			}
		}

		internal void WriteCSV(CSV csv, bool is_all, NoteTypes type, NoteSortTypes sort_type) {
			DataRow[] rows = GetRows(type, sort_type);

			if (is_all) {
				WriteCSVAll(csv, rows, type);
			} else {
				WriteCSVByPerson(csv, rows, type);
			}
		}

		internal String GetCSVFileName(bool is_all, NoteTypes type, NoteSortTypes sort_type) {
			String result = "";
			switch (type) {
				case NoteTypes.LONG: result = "長期投与"; break;
				case NoteTypes.BOOK: result = "お薬手帳"; break;
				case NoteTypes.GUIDE: result = "服薬指導"; break;
			}

			// Years are cut to two digits, so LONG from 2023-04-01 to 2023-04-30 gives
			// 長期投与230401_230430.CSV; an unmatched type leaves the prefix empty.
			result += String.Format("{0:00}{1:00}{2:00}_{3:00}{4:00}{5:00}",
				m_begin_date.Year % 100, m_begin_date.Month, m_begin_date.Day,
				m_end_date.Year % 100, m_end_date.Month, m_end_date.Day);

			result += ".CSV";

			return result;
		}

		private DataRow[] GetRows(NoteTypes type, NoteSortTypes sort_type) {
			String filter = "";
			switch (type) {
				// DataTable SUBSTRING counts from 1, so LONG keeps rows whose info has '1' at
				// character 4 or 15; an unmatched type leaves the filter empty, which keeps every
				// row.
				case NoteTypes.LONG: filter = "SUBSTRING(info, 4, 1) = '1' OR SUBSTRING(info, 15, 1) = '1'"; break;
				case NoteTypes.BOOK: filter = "SUBSTRING(info, 8, 1) = '1'"; break;
				case NoteTypes.GUIDE: filter = "SUBSTRING(info, 10, 1) = '1'"; break;
			}

			String sort = "";
			switch (sort_type) {
				case NoteSortTypes.ADDR:  sort = "patad1"; break;
				case NoteSortTypes.NAME:  sort = "patknj"; break;
				case NoteSortTypes.DATE:  sort = "stmday"; break;
			}

			// Throws if Calc has not filled m_result.
			return m_result.Select(filter, sort);
		}

		internal String GetResultAll(DataRow[] rows) {
			StringBuilder builder = new StringBuilder();

			builder.Append("  No ＩＤ   患 者 名   　   調 剤 年 月 日     診  療  所  名\n");
			builder.Append("------------------------------------------------------------------------------\n");

			int index = 1;

			foreach (DataRow row in rows) {
				// {1:0000} pads a numeric patient code to four digits, and the name goes through
				// Util.DisplayWidthFormatter with format -16 to keep the columns aligned.
				builder.AppendFormat("{0,3}) {1:0000} {2} {3}  {4}\n",
					index, row["patcod"], String.Format(Util.DisplayWidthFormatter, "{0:-16}", row["patknj"]), DateShortStringToLongString(row["stmday"].ToString()), row["medname"]);
				++index;
			}

			builder.Append("------------------------------------------------------------------------------\n");
			builder.AppendFormat("-----  集計期間 {0} ～ {1}  該当件数 ={2,4:###0}  -----\n",
				DateToLongString(m_begin_date), DateToLongString(m_end_date), rows.Length);

			return builder.ToString();
		}

		private void WriteCSVAll(CSV csv, DataRow[] rows, NoteTypes type) {
			csv.Add(GetTypeLabel(type));
			csv.Add(GetTermString());
			csv.NextRow();

			csv.Add("No");
			csv.Add("ID");
			csv.Add("患者名");
			csv.Add("調剤年月日");
			csv.Add("病医院名");
			csv.NextRow();

			int index = 1;
			foreach (DataRow row in rows) {
				// The number cell reads like "12)", the same numbering as the text report.
				csv.Add(String.Format("{0:###})", index));
				csv.Add(row["patcod"]);
				csv.Add(row["patknj"]);
				csv.AddDate(row["stmday"]);
				csv.Add(row["medname"]);
				csv.NextRow();
				++index;
			}

			// The closing total row holds the row count in its third cell and is not ended with
			// NextRow.
			csv.Add("合計");
			csv.Add("");
			csv.Add(rows.Length);
		}

		internal String GetResultByPerson(DataRow[] rows) {
			StringBuilder builder = new StringBuilder();

			builder.Append("番号 ＩＤ   患   者   名   　    住      所                       Ｔ  Ｅ  Ｌ\n");
			builder.Append("------------------------------------------------------------------------------\n");

			// Keys are patient codes, and only the first row for each patient in the chosen order
			// is printed, so rows for patients 5, 5 and 7 give two lines and a count of 2.
			Hashtable exists = new Hashtable();

			int index = 1;

			foreach (DataRow row in rows) {
				if (!exists.ContainsKey(row["patcod"])) {
					exists[row["patcod"]] = true;
					builder.AppendFormat("{0,3}) {1:0000}  {2} {3} {4}\n",
						index, row["patcod"], String.Format(Util.DisplayWidthFormatter, "{0:-20}", row["patknj"]), String.Format(Util.DisplayWidthFormatter, "{0:-33}", row["patad1"]), row["pattel"]);
					++index;
				}
			}

			builder.Append("------------------------------------------------------------------------------\n");
			builder.AppendFormat("-----  集計期間 {0} ～ {1}  該当件数 ={2,4:###0}  -----\n",
				DateToLongString(m_begin_date), DateToLongString(m_end_date), index - 1);

			return builder.ToString();
		}

		private void WriteCSVByPerson(CSV csv, DataRow[] rows, NoteTypes type) {
			csv.Add(GetTypeLabel(type));
			csv.Add(GetTermString());
			csv.NextRow();

			csv.Add("No");
			csv.Add("ID");
			csv.Add("患者名");
			csv.Add("調剤年月日");
			csv.Add("病医院名");
			csv.NextRow();

			// Same first-row-per-patient rule as the text view, but the columns are the date and
			// institution of that first row instead of address and phone.
			Hashtable exists = new Hashtable();

			int index = 1;

			foreach (DataRow row in rows) {
				if (!exists.ContainsKey(row["patcod"])) {
					exists[row["patcod"]] = true;
					csv.Add(String.Format("{0:###})", index));
					csv.Add(row["patcod"]);
					csv.Add(row["patknj"]);
					csv.AddDate(row["stmday"]);
					csv.Add(row["medname"]);
					csv.NextRow();
					++index;
				}
			}

			csv.Add("合計");
			csv.Add("");
			csv.Add(index - 1);
		}

		private String GetTermString() {
			return String.Format("{0}から　　{1}まで",
				DateToLongString(m_begin_date), DateToLongString(m_end_date));
		}

		private static String GetTypeLabel(NoteTypes type) {
			switch (type) {
				case NoteTypes.LONG: return "長期投与";
				case NoteTypes.BOOK: return "お薬手帳";
				case NoteTypes.GUIDE: return "服薬指導";
				default: throw new ArgumentException("NodeTypes不正:" + type.ToString());
			}
		}

		private String DateShortStringToLongString(String text) {
			DateTime date;
			Util.TryParseShortDate(text, out date);
			return DateToLongString(date);
		}

		private static String DateToLongString(DateTime d) {
			// Under the culture from Util, %g, %y, %M and %d give era, year, month and day as
			// strings, so only the width of 2 takes effect and a 5 becomes " 5".
			CultureInfo ci = Util.Get和暦Culture();
			return String.Format("{0}{1,2:##}年{2,2:##}月{3,2:##}日",
				d.ToString("%g", ci), d.ToString("%y", ci), d.ToString("%M", ci), d.ToString("%d", ci));
		}

		public void Dispose() {
			// Calc must have run, because m_result is only created there.
			m_result.Dispose();
		}
	}
}
