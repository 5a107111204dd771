/*
 * Builds the report ordered by the code held in m_manyvol. KEI4List creates KEI4Row objects, which
 * KEIResult's Calc merges per knpplus and then sorts by that code. Its page width is wider than
 * that of the other three reports, and the CSV leads with the code, then name, quantity, amount
 * and 基金コード.
 */
using System.Data.OleDb;
using Microsoft.VisualBasic;
using RPPMAN.Enums;

namespace RPPMAN.Models {
	/// <summary>
	/// 薬効順集計結果クラス(薬効分類１３４薬効中前)
	/// </summary>
	class KEI4Result : KEIResult {

		// プロパティ
		internal override float PAGE_WIDTH {
			get { return 629; }
		}

		// コンストラクタ
		internal KEI4Result() {
			m_data = new KEI4List();
		}

		#region CSVファイル作成処理
		internal override void WriteCSV(CSV csv) {
			// ヘッダ
			csv.Add("薬効順");
			csv.Add(m_model.GetTermString());
			csv.NextRow();
			// 詳細
			csv.Add("薬効コード");
			csv.Add("薬剤名");
			csv.Add("薬剤数量");
			csv.Add("薬剤金額");
			csv.Add("基金コード");
			csv.NextRow();
			m_data.WriteCSV(csv);
			// サマリ
			csv.Add("");
			csv.Add(string.Format("合計{0:##,###}品目", m_data.Count));
			csv.Add("");
			csv.Add(string.Format("合計 {0:###,###}円", m_model.Total));
		}
		#endregion
	
		private class KEI4Row : KEIRow {

			internal KEI4Row(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) : base(item, conn, 改定) { }
			#region Implementation of IComparable
			public override int CompareTo(object obj) {
				KEI4Row o = (KEI4Row) obj;

				// Ascending string comparison. Rows where no code was found hold an empty string
				// and so sort before all others.
				return m_manyvol.CompareTo(o.m_manyvol);
			}
			#endregion

			public override string ToString() {
			// The -12 alignment left-justifies the code and pads it to twelve characters.
			return string.Format("{0,-12} {1}{2,9:###,##0.0}{3}{4,9:#,###,##0}円\n",
				m_manyvol, string.Format(Util.DisplayWidthFormatter, "{0:-28}", m_yakname),
				m_heft_sum, string.Format(Util.DisplayWidthFormatter, "{0:-3}",m_yakunit), m_total);
			}
			internal override void WriteCSV(CSV csv) {
				csv.Add(m_manyvol);
				csv.Add(m_yakname);
				csv.Add(string.Format("{0:####0.0}{1}", m_heft_sum, m_yakunit));
				csv.Add(m_total);
				csv.Add(m_基金コード);
				csv.NextRow();
			}
		}

		/// <summary>
		/// 薬効順集計リストクラス
		/// </summary>
		private class KEI4List : KEIList {
			#region Overrides of KEIList
			protected override KEIRow NewRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				return new KEI4Row(item, conn, 改定);
			}
			#endregion
		}
	}
}
