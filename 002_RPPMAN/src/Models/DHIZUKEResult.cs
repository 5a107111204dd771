/*
 * Produces the by-date patient listing. Calc feeds every model item into a DateList, which groups
 * the items into one DayData per stmday string held in a SortedList, so days come out in key
 * order. Sort then orders each day's items by medcode and then by patcod. ToString and WriteCSV
 * walk the days in that order, and each day prints its items followed by its sheet count and sums.
 * Calc must run before either output, because it also stores the model used for the period and the
 * grand total.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class DHIZUKEResult : DASNResult
    {
        private readonly DateList m_data = new DateList();
        private DASNModel m_model;
        internal override float PAGE_WIDTH => 610f;

        internal override void Calc(DASNModel model)
        {
            m_model = model;
            m_data.Clear();
            foreach(DASNModel.DASNItem item in model.List)
            {
                m_data.Add(item);
            }
            m_data.Sort();
        }

        public override string ToString()
        {
            return m_data.ToString();
        }

        internal override void WriteCSV(CSV csv)
        {
            csv.Add("日付毎の患者");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.Add("受付年月日");
            csv.Add("病医院名");
            csv.Add("患者氏名");
            csv.Add("合計点数");
            csv.Add("患者一部負担金額");
            csv.Add("本日の枚数");
            csv.Add("本日の合計点数");
            csv.Add("本日の合計金額");
            csv.Add("本日の患者一部負担金額合計");
            csv.NextRow();
            m_data.WriteCSV(csv);
            csv.Add("枚数の総合計");
            csv.Add("");
            csv.Add("");
            csv.Add("");
            csv.Add("");
            // The grand total comes from the model's own count, not from adding up the day lists.
            csv.Add(string.Format("{0}枚", m_model.GetTotalCount()));
        }

        /// <summary>
        /// Maps each stmday to its DayData. The non-generic SortedList keeps its keys ordered, so
        /// days are emitted in order without a separate sort.
        /// </summary>
        private class DateList
        {
            private readonly SortedList m_data = new SortedList();
            internal void Clear()
            {
                m_data.Clear();
            }
            internal void Add(DASNModel.DASNItem item)
            {
                // A DayData is created only when its first item arrives, so no day is ever empty.
                if (!m_data.ContainsKey(item.stmday))
                {
                    m_data.Add(item.stmday, new DayData(item.stmday));
                }
                ((DayData)m_data[item.stmday]).Add(item);
            }

            /// <summary>
            /// Orders items only within each day, because day order is already fixed by the keys.
            /// </summary>
            internal void Sort()
            {
                foreach(DayData data in m_data.Values)
                {
                    data.Sort();
                }
            }

            public override string ToString()
            {
                string s = "";
                foreach(DayData data in m_data.Values)
                {
                    s += data.ToString();
                }
                return s;
            }

            internal void WriteCSV(CSV csv)
            {
                foreach(DayData data in m_data.Values)
                {
                    data.WriteCSV(csv);
                }
            }
        }

        /// <summary>
        /// Holds the items of one reception date and acts as its own comparer when sorting them.
        /// </summary>
        private class DayData : IComparer
        {
            private readonly ArrayList m_data = new ArrayList();
            private string m_stmday;
            internal DayData(string stmday)
            {
                m_stmday = stmday;
            }

            internal void Add(DASNModel.DASNItem item)
            {
                m_data.Add(item);
            }

            internal void Sort()
            {
                m_data.Sort(this);
            }

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.Append("                                                \n");
                sb.AppendFormat("{0}                                \n",
                    DASNModel.KanjiDate(m_stmday));

                // Running sums for the day's summary lines. 合計金額 is summed and reported only as a
                // day total, never per item.
                var 合計点数 = 0;
                var 合計金額 = 0;
                var 合計一部負担金額 = 0;

                foreach (DASNModel.DASNItem item in m_data)
                {
                    sb.AppendFormat(Util.DisplayWidthFormatter, " {0:-30} {1:-16} {2,6}点 {3,6}円\n",
                        item.medname,
                        item.patknj,
                        item.合計点数,
                        item.患者一部負担金額);
                    合計点数 += item.合計点数;
                    合計金額 += item.合計金額;
                    合計一部負担金額 += item.患者一部負担金額;
                }
                // The day's sheet count is the number of items in the day, not a sum of any
                // per-item field.
                sb.AppendFormat("本日の処方箋枚数 ={0,4}枚\n",
                    this.m_data.Count);
                sb.AppendFormat("本日の合計点数 ={0,6}点\n",
                    合計点数);
                sb.AppendFormat("本日の合計金額 ={0,6}円\n",
                    合計金額);
                sb.AppendFormat("本日の患者一部負担金額 ={0,6}円\n",
                    合計一部負担金額);
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                // The date fills the first cell of the first row only, and each later item starts
                // a new row with a blank date cell. The count and sums are appended to the last
                // item's row. With items A and B the rows are date,A… and blank,B…,count,sums.
                var first = true;
                csv.AddDate(m_stmday);
                var 合計点数 = 0;
                var 合計金額 = 0;
                var 合計一部負担金額 = 0;
                foreach(DASNModel.DASNItem item in m_data)
                {
                    if (first)
                    {
                        first = false;
                    }

                    else
                    {
                        csv.NextRow();
                        csv.Add("");
                    }
                    csv.Add(item.medname);
                    csv.Add(item.patknj);
                    csv.Add(item.合計点数);
                    csv.Add(item.患者一部負担金額);
                    合計点数 += item.合計点数;
                    合計金額 += item.合計金額;
                    合計一部負担金額 += item.患者一部負担金額;

                }
                csv.Add(m_data.Count);
                csv.Add(合計点数);
                csv.Add(合計金額);
                csv.Add(合計一部負担金額);
                csv.NextRow();
            }
            public int Compare(object x, object y)
            {
                var item1 = (DASNModel.DASNItem)x;
                var item2 = (DASNModel.DASNItem)y;
                // Items are ordered by medcode, and only items with the same medcode fall back to
                // patcod.
                if (item1.medcode != item2.medcode)
                {
                    return item1.medcode.CompareTo(item2.medcode);
                }
                else
                {
                    return item1.patcod.CompareTo(item2.patcod);
                }
            }
        }
    }
}
