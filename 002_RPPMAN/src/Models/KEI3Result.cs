/*
 * Builds the name-ordered report. KEI3List creates KEI3Row objects, and after KEIResult's Calc
 * merges items per drug they are sorted by name. KEIRow may replace the name from the drug master,
 * so the order follows the final name. The CSV starts with the name column and ends with the row
 * count and Total.
 */
using System.Data.OleDb;
using Microsoft.VisualBasic;
using RPPMAN.Enums;

namespace RPPMAN.Models {
	/// <summary>
	/// 五十音順集計結果クラス(薬価収載医薬品)
	/// </summary>
	internal class KEI3Result : KEIResult {

		// プロパティ
		internal override float PAGE_WIDTH {
			get { return 550; }
		}

		// コンストラクタ
		internal KEI3Result() {
			m_data = new KEI3List();
		}

		#region CSVファイル作成処理
		internal override void WriteCSV(CSV csv) {
			// ヘッダ
			csv.Add("５０音順");
			csv.Add(m_model.GetTermString());
			csv.NextRow();
			// 詳細
			csv.Add("薬剤名");
			csv.Add("薬剤数量");
			csv.Add("薬剤金額");
			csv.Add("薬効コード");
			csv.Add("基金コード");
			csv.NextRow();
			m_data.WriteCSV(csv);
			// サマリ
			csv.Add(string.Format("合計{0:##,###}品目", m_data.Count));
			csv.Add("");
			csv.Add(string.Format("合計 {0:###,###}円", m_model.Total));
		}
		#endregion

		private class KEI3Row : KEIRow {

			internal KEI3Row(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) :
				base(item, conn, 改定) { }
			#region IComparable メンバ
			public override int CompareTo(object obj) {
				KEI3Row o = (KEI3Row) obj;

				// Ascending order through string.CompareTo, which compares using the current
				// culture, so the sequence depends on that culture's rules.
				return m_yakname.CompareTo(o.m_yakname);
			}
			#endregion

			public override string ToString() {
				return string.Format("{0}{1,9:###,##0.0}{2}{3,9:#,###,##0}円\n",
					string.Format(Util.DisplayWidthFormatter, "{0:-28}", m_yakname),
					m_heft_sum, string.Format(Util.DisplayWidthFormatter, "{0:-3}",m_yakunit),
					m_total);
			}
			internal override void WriteCSV(CSV csv) {
				// Name comes first, matching the column headers written by WriteCSV.
				csv.Add(m_yakname);
				csv.Add(string.Format("{0:####0.0}{1}", m_heft_sum, m_yakunit));
				csv.Add(m_total);
				csv.Add(m_manyvol);
				csv.Add(m_基金コード);
				csv.NextRow();
			}
		}

		/// <summary>
		/// 五十音順集計リストクラス
		/// </summary>
		private class KEI3List : KEIList {
			#region Overrides of KEIList
			protected override KEIRow NewRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				return new KEI3Row(item, conn, 改定);
			}
			#endregion
		}
	}
}
