/*
 * Builds the quantity-ordered report. After KEIResult's Calc merges items per drug, KEI2List holds
 * KEI2Row objects, which sort by accumulated quantity, largest first. The CSV leads with quantity
 * and unit, then amount, name and codes, followed by a summary with the model's Total and the row
 * count.
 */
using System.Data.OleDb;
using Microsoft.VisualBasic;
using RPPMAN.Enums;

namespace RPPMAN.Models {
	/// <summary>
	/// 数量順集計結果クラス(薬価基準 第２表)
	/// </summary>
	internal class KEI2Result : KEIResult {

		// プロパティ
		internal override float PAGE_WIDTH {
			get { return 550; }
		}

		// コンストラクタ
		internal KEI2Result() {
			m_data = new KEI2List();
		}

		#region CSVファイル作成処理
		internal override void WriteCSV(CSV csv) {
			// ヘッダ
			csv.Add("数量順");
			csv.Add(m_model.GetTermString());
			csv.NextRow();
			// 詳細
			csv.Add("薬剤数量");
			csv.Add("薬剤金額");
			csv.Add("薬剤名");
			csv.Add("薬効コード");
			csv.Add("基金コード");
			csv.NextRow();
			m_data.WriteCSV(csv);
			// サマリ
			csv.Add("");
			csv.Add(string.Format("合計 {0:###,###}円", m_model.Total));
			csv.Add(string.Format("合計{0:##,###}品目", m_data.Count));
		}
		#endregion

		private class KEI2Row : KEIRow {

			// コンストラクタ
			internal KEI2Row(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) :
				base(item, conn, 改定) { }
			#region IComparable メンバ
			public override int CompareTo(object obj) {
				KEI2Row o = (KEI2Row) obj;

				// The other row's quantity comes first in the comparison, so the order is
				// descending; ArrayList.Sort is not stable, so equal quantities may come out in
				// any order.
				return o.m_heft_sum.CompareTo(this.m_heft_sum);
			}
			#endregion

			public override string ToString() {
				return string.Format("{0,9:###,##0.0}{1}{2,9:#,###,##0}円{3}\n", m_heft_sum,
					string.Format(Util.DisplayWidthFormatter, "{0:-3}", m_yakunit), m_total,
					string.Format(Util.DisplayWidthFormatter, "{0:-28}", m_yakname));
			}
			internal override void WriteCSV(CSV csv) {
				// One decimal place with the unit appended, e.g. a quantity of 14 with unit U is
				// written as 14.0U.
				csv.Add(string.Format("{0:####0.0}{1}", m_heft_sum, m_yakunit));
				csv.Add(m_total);
				csv.Add(m_yakname);
				csv.Add(m_manyvol);
				csv.Add(m_基金コード);
				csv.NextRow();
			}
		}

		private class KEI2List : KEIList {
			#region Overrides of KEIList
			protected override KEIRow NewRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				return new KEI2Row(item, conn, 改定);
			}
			#endregion
		}
	}
}
