/*
 * Builds the amount-ordered drug report. KEIResult's Calc fills a KEI1List, whose NewRow creates
 * KEI1Row objects, so rows are sorted by their accumulated amount. WriteCSV writes a title row, a
 * column header row and one row per drug, then a summary with the model's Total and the drug
 * count.
 */
using Microsoft.VisualBasic;
using System.Data.OleDb;
using RPPMAN.Enums;

namespace RPPMAN.Models {
	/// <summary>
	/// 金額順集計結果クラス
	/// </summary>
	internal class KEI1Result : KEIResult {

		// プロパティ
		internal override float PAGE_WIDTH {
			get { return 550; }
		}

		// コンストラクタ
		internal KEI1Result() {
			m_data = new KEI1List();
		}

		#region CSVファイル作成処理
		internal override void WriteCSV(CSV csv) {
			// ヘッダ
			csv.Add("金額順");
			csv.Add(m_model.GetTermString());
			csv.NextRow();
			// 詳細
			csv.Add("薬剤金額");
			csv.Add("薬剤数量");
			csv.Add("薬剤名");
			csv.Add("薬効コード");
			csv.Add("基金コード");
			csv.NextRow();
			m_data.WriteCSV(csv);
			// サマリ
			csv.Add(string.Format("合計 {0:###,###}円", m_model.Total));
			csv.Add("");
			csv.Add(string.Format("合計{0:##,###}品目", m_data.Count));
		}
		#endregion

		/// <summary>
		/// 金額順集計行クラス
		/// </summary>
		class KEI1Row : KEIRow {

			internal KEI1Row(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) :
				base(item, conn, 改定) { }
			#region IComparable メンバ
			public override int CompareTo(object obj) {
				KEI1Row o = (KEI1Row) obj;

				// Comparing the other row's total against this one reverses the order, so with
				// totals of 500 and 300 the 500 row is listed first.
				return o.m_total.CompareTo(this.m_total);
			}
			#endregion

			public override string ToString() {
				return string.Format("{0,9:#,###,##0}円{1,9:###,##0.0}{2}\n",
					m_total, m_heft_sum, string.Format(Util.DisplayWidthFormatter,
					"{0:-3}{1:-28}", m_yakunit, m_yakname));
			}
			internal override void WriteCSV(CSV csv) {
				csv.Add(m_total);
				csv.Add(string.Format("{0:####0.0}{1}", m_heft_sum, m_yakunit));
				csv.Add(m_yakname);
				csv.Add(m_manyvol);
				csv.Add(m_基金コード);
				csv.NextRow();
			}
		}

		/// <summary>
		/// 金額順集計リストクラス
		/// </summary>
		class KEI1List : KEIList {
			#region Overrides of KEIList
			protected override KEIRow NewRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				return new KEI1Row(item, conn, 改定);
			}
			#endregion
		}
	}
}
