/*
 * Defines the contract every report result implements, plus the DASN1 result, which lists
 * receptions per patient and counts per medical institution. Calc copies the model's items into a
 * patient list, sorted by patient number and then dispensing date, and into a MedList. ToString
 * and WriteCSV format these lists together with the model's period and totals, so both need Calc
 * to have run first.
 */
using System;
using System.Collections;
using System.Text;
using RPPMAN;

namespace RPPMAN.Models
{
	abstract class DASNResult
	{
		protected DASNResult() { }

		internal abstract void Calc(DASNModel model);
		internal abstract void WriteCSV(CSV csv);

		internal abstract float PAGE_WIDTH { get; }
	}

	class DASN1Result : DASNResult
	{
        /// <summary>
        /// Sorts by patient number, then by the stmday string, so each patient's visits stay
        /// together.
        /// </summary>
        class PersonList : IComparer
        {
            private readonly ArrayList	m_data = new ArrayList();
            internal void Clear()		{	m_data.Clear();					}
			internal void Add(DASNModel.DASNItem item)	{	m_data.Add(item);	}
			internal void Sort()		{	m_data.Sort(this);				}

			public int Compare( object x, object y )
			{
				DASNModel.DASNItem lx = (DASNModel.DASNItem)x;
				DASNModel.DASNItem ly = (DASNModel.DASNItem)y;
				if (lx.patcod != ly.patcod)
				{
					return lx.patcod - ly.patcod;
				}
				else
				{
					return lx.stmday.CompareTo(ly.stmday);
				}
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
                
				foreach( DASNModel.DASNItem item in m_data )
				{
					sb.AppendFormat(
						Util.DisplayWidthFormatter,
						"患者番号={0,5} {1:-16}{2} {3:-30}\n",
						item.patcod, item.patknj, item.GetStmDayKanji(), item.medname
					);
				}
				return sb.ToString();
			}
        }

        readonly PersonList m_person_list = new PersonList();
        readonly MedList	m_med_list = new MedList();
        DASNModel m_model;

		internal override float PAGE_WIDTH { get { return 770; } }

		internal override void Calc(DASNModel model)
		{
			// Kept for the period and total queries made later by ToString and WriteCSV.
			m_model = model;

			m_person_list.Clear();
			foreach (DASNModel.DASNItem item in model.List)
			{
				m_person_list.Add(item);
			}
			m_person_list.Sort();

			m_med_list.Clear();
			foreach (DASNModel.DASNItem item in model.List)
			{
				m_med_list.Add(item);
			}
			m_med_list.Sort();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("患者番号        患者氏名       処方箋受付年月日   医院名                      \n");
			sb.Append("------------------------------------------------------------------------------\n");
			sb.Append(m_person_list.ToString());
			sb.Append("------------------------------------------------------------------------------\n");
			sb.Append("   病医院名    ･･････････････････     処方せん枚数                            \n");
			sb.Append("---------------------------------------------------                           \n");
			sb.Append(m_med_list.ToString(DASNTypes.DASN1));
			sb.Append("---------------------------------------------------                           \n");

            // Mirrors DASNModel.GetTermString's three cases: days on both ends, a single month, or
            // a month range.
            if (m_model.GetBeginDay() > 0 && m_model.GetEndDay() > 0)
			{
				sb.AppendFormat("{0} {1,2}年 {2,2}月 {3,2}日から                                                       \n", m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(), m_model.GetBeginDay());
				sb.AppendFormat("{0} {1,2}年 {2,2}月 {3,2}日までの処方せんの合計 {4,4}枚                                \n", m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(), m_model.GetEndDay(), m_model.GetTotalCount());
			}
			else if (m_model.GetMonthCount() == 1)
			{
				sb.AppendFormat("{0} {1,2}年 {2,2}月の処方せん枚数の合計       ･･･{3,4}枚                              \n",
					m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(), m_model.GetTotalCount()
				);
			}
			else
			{
				sb.AppendFormat("{0} {1,2}年 {2,2}月から                                                            \n",
					m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth()
				);
				sb.AppendFormat("{0} {1,2}年 {2,2}月までの処方せんの合計･･･{3,4}枚                                   \n",
					m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(), m_model.GetTotalCount()
				);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes a title row with the period, a column-header row, one row per institution from
		/// MedList, and then the totals row.
		/// </summary>
		internal override void WriteCSV(CSV csv)
        {
            csv.Add("医院毎の枚数");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.Add("病医院名");
            csv.Add("処方せん枚数");
			csv.Add("後発枚数");
			csv.Add("割合％");
			csv.Add("後発％");
            csv.NextRow();
			m_med_list.WriteCSV(csv, DASNTypes.DASN1);
			csv.Add("枚数の総合計");
			csv.Add(m_model.GetTotalCount());		// 処方せん枚数
			csv.Add(m_model.GetTotalKouCount());		// 後発枚数
			// The grand-total row's share is fixed at 100.
			csv.Add("100.0");	// 割合
			// The share is formatted as a percentage and the sign dropped. 30 generic of 120 gives
			// 0.25, formatted as "25.00%" and written as "25.00".
			csv.Add(String.Format("{0,6:##0.00%}", (double)m_model.GetTotalKouCount() / (double)m_model.GetTotalCount()).Replace("%", ""));	// 後発％
			csv.NextRow();
		}
	}
}
