/*
 * Produces the per-institution patient listing as a three-level tree. DIINMedList keys a
 * DIINDayList by medcode, each DIINDayList keys a DIINDayData by stmday, and each DIINDayData
 * holds that day's items sorted by patcod. Calc fills the tree from every model item and then
 * sorts the innermost lists; the SortedList keys already order institutions and days. ToString and
 * WriteCSV walk down the same path, printing each institution's name and total, then each day with
 * its patients and count. Calc also stores the model that WriteCSV needs for the period and grand
 * total, so it must run first.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class DIINResult : DASNResult
    {
        private readonly DIINMedList m_data = new DIINMedList();
        private DASNModel m_model;
        internal override float PAGE_WIDTH => 570f;

        internal override void Calc(DASNModel model)
        {
            m_model = model;
            m_data.Clear();
            foreach (DASNModel.DASNItem item in model.List)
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
            csv.Add("医院毎の患者");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.Add("病医院名");
            csv.Add("受付年月日");
            csv.Add("患者氏名");
            csv.Add("本日の枚数");
            csv.Add("総枚数");
            csv.NextRow();
            m_data.WriteCSV(csv);
            csv.Add("枚数の総合計");
            csv.Add("");
            csv.Add("");
            // The grand total is taken from the model, not summed from the tree.
            csv.Add(string.Format("{0}枚", m_model.GetTotalCount()));
            csv.Add(string.Format("{0}枚", m_model.GetTotalCount()));
        }

        /// <summary>
        /// One reception date within one institution, which sorts its own items through IComparer.
        /// </summary>
        private class DIINDayData : IComparer
        {
            private readonly ArrayList m_data = new ArrayList();
            private string m_stmday;
            internal DIINDayData(string stmday)
            {
                m_stmday = stmday;
            }
            internal void Add(DASNModel.DASNItem item)
            {
                m_data.Add(item);
            }
            internal void Sort()
            {
                this.m_data.Sort(this);
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(" {0}                               \n",
                    DASNModel.KanjiDate(this.m_stmday));
                foreach (DASNModel.DASNItem obj in this.m_data)
                {
                    sb.AppendFormat("          {0,-16}                      \n",
                        obj.patknj);
                }
                sb.AppendFormat(" 本日の処方箋枚数 ={0,4}枚                       \n",
                    m_data.Count);
                sb.Append("                                                \n");
                return sb.ToString();
            }
            /// <summary>
            /// Writes no row break after its last patient; the caller starts the next row and
            /// appends the institution total. Every patient row repeats the date, and later rows
            /// open with a blank institution cell. The day's count lands on that day's last patient
            /// row.
            /// </summary>
            internal void WriteCSV(CSV csv)
            {
                bool first = true;
                foreach (DASNModel.DASNItem obj in this.m_data)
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
                    csv.AddDate(this.m_stmday);
                    csv.Add(obj.patknj);
                }
                csv.Add(this.m_data.Count);
            }
            public int Compare(object x, object y)
            {
                DASNModel.DASNItem item1 = (DASNModel.DASNItem)x;
                DASNModel.DASNItem item2 = (DASNModel.DASNItem)y;
                return item1.patcod.CompareTo(item2.patcod);
            }
        }

        /// <summary>
        /// All days of one institution, with m_total counting every item added across them.
        /// </summary>
        private class DIINDayList
        {
            private readonly SortedList m_data = new SortedList();
            private string m_medname;
            private int m_total;

            /// <summary>
            /// The name comes from whichever item first created this entry for its medcode. Later
            /// items under the same code with a different medname do not change it.
            /// </summary>
            internal DIINDayList(string medname)
            {
                m_medname = medname;
                m_total = 0;
            }

            internal void Add(DASNModel.DASNItem item)
            {
                if (!m_data.ContainsKey(item.stmday))
                {
                    m_data.Add(item.stmday, new DIINDayData(item.stmday));
                }
                ((DIINDayData)m_data[item.stmday]).Add(item);
                ++m_total;
            }

            internal void Sort()
            {
                foreach (DIINDayData obj in this.m_data.Values)
                {
                    obj.Sort();
                }
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("                                                \n");
                sb.AppendFormat("{0,-30}                  \n",
                    m_medname);
                sb.AppendFormat(" 処方箋総枚数 {0,4}枚                            \n",
                    m_total);
                foreach (DIINDayData diinDayData in m_data.Values)
                {
                    sb.Append(diinDayData.ToString());
                }
                return sb.ToString();
            }

            /// <summary>
            /// Writes the rows for one institution, with its name only in the first cell of its
            /// first row. After the last day the total is appended and the row is closed. For
            /// example, two days with 2 and 1 patients give three rows: day count 2 on the second
            /// row, and day count 1 plus total 3 on the third.
            /// </summary>
            internal void WriteCSV(CSV csv)
            {
                var first = true;
                csv.Add(m_medname);
                foreach (DIINDayData obj in this.m_data.Values)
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
                    obj.WriteCSV(csv);
                }
                csv.Add(this.m_total);
                csv.NextRow();
            }
        }

        private class DIINMedList
        {
            /// <summary>
            /// Keyed by medcode, so institutions are listed in code order rather than by name.
            /// </summary>
            private readonly SortedList m_data = new SortedList();

            internal void Clear()
            {
                this.m_data.Clear();
            }

            /// <summary>
            /// Creates the institution on its first item and then passes every item, including that
            /// first one, down to it.
            /// </summary>
            internal void Add(DASNModel.DASNItem item)
            {
                if (!this.m_data.ContainsKey(item.medcode))
                {
                    this.m_data.Add(item.medcode, new DIINDayList(item.medname));
                }
                ((DIINDayList)this.m_data[item.medcode]).Add(item);
            }

            internal void Sort()
            {
                foreach (DIINDayList diinDayList in this.m_data.Values)
                {
                    diinDayList.Sort();
                }
            }

            public override string ToString()
            {
                StringBuilder StringBuilder = new StringBuilder();
                foreach (DIINDayList obj in this.m_data.Values)
                {
                    StringBuilder.Append(obj.ToString());
                }
                return StringBuilder.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                foreach (DIINDayList DIINDayList in this.m_data.Values)
                {
                    DIINDayList.WriteCSV(csv);
                }
            }
        }
    }
}
