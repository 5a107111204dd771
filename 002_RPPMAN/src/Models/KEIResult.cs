/*
 * Shared base for the per-drug reports. Calc feeds every model item into KEIList, which merges
 * items with the same knpplus into one row made by the subclass's NewRow, and then sorts. Each row
 * adds that item's quantity and amount times days. Subclasses supply only the row type, its
 * ordering and its layouts.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Text;
using Microsoft.VisualBasic;
using RPPMAN.Enums;

namespace RPPMAN.Models {

	/// <summary>
	/// 薬剤別集計結果基底クラス
	/// </summary>
	internal abstract class KEIResult : CHKResult {

		// フィールド
		protected CHKModel m_model;
		protected KEIList m_data;

		#region 集計処理
		internal override void Calc(CHKModel model, 改定 改定) {
			// The open connection is handed to each new row for its fallback code lookup, so it
			// stays open for the whole loop.
			using (OleDbConnection conn = new OleDbConnection(Properties.Settings.Default.ReceptMasterConnectionString)) {
				conn.Open();
				m_model = model;
				// Only the per-knpplus map is cleared here; Sort below rebuilds the sorted copy.
				m_data.Clear();
				foreach (CHKModel.CHKItem item in model.List) {
					m_data.Add(item, conn, 改定);
				}
				m_data.Sort();
			}
		}
		#endregion

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			// ヘッダ部
			if (m_model.GetBeginDay() > 0 && m_model.GetEndDay() > 0) {
				sb.AppendFormat(" {0}{1,2}年{2,2}月{3,2}日から{4}{5,2}年{6,2}月{7,2}日迄合計{8,10:##,###,##0}円\n",
					m_model.GetBeginEra(), m_model.GetBeginYear(),
					m_model.GetBeginMonth(), m_model.GetBeginDay(),
					m_model.GetEndEra(), m_model.GetEndYear(),
					m_model.GetEndMonth(), m_model.GetEndDay(),
					m_model.Total);
			} else {
				sb.AppendFormat(" {0}{1,2}年{2,2}月から{3}{4,2}年{5,2}月迄合計金額{6,10:##,###,##0}円\n",
					m_model.GetBeginEra(), m_model.GetBeginYear(),
					m_model.GetBeginMonth(),
					m_model.GetEndEra(), m_model.GetEndYear(),
					m_model.GetEndMonth(), m_model.Total);
			}
			// 明細部
			sb.Append(m_data.ToString());
			// 小計部
			sb.AppendFormat("                   使用薬品数合計{0,6:##,###}品目        \n",
					m_data.Count);
			return sb.ToString();
		}

		/// <summary>
		/// 集計行基底クラス
		/// </summary>
		protected abstract class KEIRow : IComparable {

			// フィールド
			protected string m_yakname;
			protected string m_yakunit;
			protected decimal m_heft_sum;
			protected decimal m_total;
			protected string m_manyvol;
			protected string m_基金コード;

			// コンストラクタ
			protected KEIRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				m_yakname = item.yakname;
				// The first nine characters of knpplus; shorter values leave this null.
				if (item.knpplus != null && item.knpplus.Length >= 9)
					m_基金コード = item.knpplus.Substring(0, 9);
				C医薬品マスター x = C医薬品マスター.FromKnpplus(item.knpplus, 改定);
				if (x != null) {
					// A master hit supplies the code and replaces the name with its narrow-width
					// form under locale 1041.
					m_yakname = Strings.StrConv(x.漢字名称, VbStrConv.Narrow, 1041);
					m_manyvol = x.薬価基準コード.ToString();
				}
				m_yakunit = item.yakunit;
				m_total = 0;
				m_heft_sum = 0;
				// Without a master hit, the code is read from YAKMAS. A missing row or a
				// non-string value ends as an empty string.
				if (m_manyvol == null) {
					OleDbCommand cmd = new OleDbCommand("select manyvol from YAKMAS where knpplus = @Knpplus", conn);
					cmd.Parameters.AddWithValue("@Knpplus", item.knpplus);
					m_manyvol = cmd.ExecuteScalar() as string;
					if (m_manyvol == null)
						m_manyvol = "";
				}
			}

			#region IComparable メンバ
			public abstract int CompareTo(object obj);
			#endregion

			/// <summary>
			/// CSV書き込み
			/// </summary>
			internal abstract void WriteCSV(CSV csv);

			/// <summary>
			/// 集計行加算
			/// </summary>
			/// <param name="item"></param>
			internal void Add(CHKModel.CHKItem item) {
				// For example, an item with heft 2, sum 30 and 7 days adds 14 to the quantity and
				// 210 to the amount.
				m_heft_sum += item.heft * item.days;
				m_total += item.sum * item.days;
			}
		}

		/// <summary>
		/// 集計リスト基底クラス
		/// </summary>
		protected abstract class KEIList {

			// フィールド
			private readonly SortedList m_data = new();
			private readonly ArrayList m_result = new();

			protected abstract KEIRow NewRow(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定);

			#region メソッド

			/// <summary>
			/// 集計リストクリア
			/// </summary>
			internal void Clear() {
				m_data.Clear();
			}
			/// <summary>
			/// 集計行追加
			/// </summary>
			/// <param name="item"></param>
			/// <param name="conn"></param>
			internal void Add(CHKModel.CHKItem item, OleDbConnection conn, 改定 改定) {
				// One row per distinct knpplus. The constructor does not add the item, so Add
				// below counts the first item exactly once.
				if (!m_data.ContainsKey(item.knpplus)) {
					m_data.Add(item.knpplus, NewRow(item, conn, 改定));
				}
				((KEIRow)m_data[item.knpplus]).Add(item);
			}
			/// <summary>
			/// ソート
			/// </summary>
			internal void Sort() {
				// Count, ToString and WriteCSV read only this sorted copy, so they see nothing
				// until Sort runs.
				m_result.Clear();
				foreach (KEIRow row in m_data.Values) {
					m_result.Add(row);
				}
				m_result.Sort();
			}
			/// <summary>
			/// カウント取得
			/// </summary>
			internal int Count {
				get { return m_result.Count; }
			}

			#endregion

			public override string ToString() {
				StringBuilder sb = new StringBuilder();
				foreach (KEIRow d in m_result) {
					sb.Append(d.ToString());
				}
				return sb.ToString();
			}

			/// <summary>
			/// CSV書き込み
			/// </summary>
			/// <param name="csv"></param>
			internal void WriteCSV(CSV csv) {
				foreach (KEIRow d in m_result) {
					d.WriteCSV(csv);
				}
			}
		}
	}
}
