/*
 * Builds the cumulative table per medical institution. Calc clears RuikeiList, which also creates
 * a fresh grand-total RuikeiItem. Each model item is then added both to the entry for its medname
 * and to that total. Finally the entries are copied into a list sorted by name. ToString and
 * WriteCSV print the sorted rows followed by the total row, and each row's concentration rate is
 * its reception count over the total's.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class RuikeiResult : DASNResult
    {
        private readonly RuikeiList m_data = new RuikeiList();
        private DASNModel m_model;
        internal override float PAGE_WIDTH => 820f;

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
            var sb = new StringBuilder();
            sb.Append("                                    累計表（医療機関別）\n");
            sb.AppendFormat("                          {0}\n",
                m_model.GetTermString());
            sb.Append("\n");
            sb.Append("医療機関名                        合計点数 患者負担金額   処方箋枚数     受付回数    集中率(%)\n");
            sb.Append("━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
            sb.Append(m_data.ToString());
            sb.Append("==============================================================================================\n");
            sb.Append(m_data.合計.ToString());
            return sb.ToString();
        }

        internal override void WriteCSV(CSV csv)
        {
            csv.Add("累計表");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.Add("医療機関名");
            csv.Add("合計点数");
            csv.Add("患者負担金額");
            csv.Add("処方箋枚数");
            csv.Add("受付回数");
            csv.Add("集中率(%)");
            csv.NextRow();
            m_data.WriteCSV(csv);
            m_data.合計.WriteCSV(csv);
        }

        private class RuikeiList
        {
            /// <summary>
            /// Entries are keyed by medname, so institutions sharing a name are merged. m_sorted is
            /// the name-ordered copy that the outputs read.
            /// </summary>
            private readonly Dictionary<string, RuikeiItem> m_data = new Dictionary<string, RuikeiItem>();
            private readonly List<RuikeiItem> m_sorted = new List<RuikeiItem>();
            private RuikeiItem m_total;

            internal RuikeiItem 合計 
            {
                get
                {
                    return m_total;
                }
            }
            internal void Clear()
            {
                m_data.Clear();
                m_sorted.Clear();
                // The total is created here with no parent, which makes it its own total. Add
                // needs it, so Clear must run before any Add.
                m_total = new RuikeiItem("総合計", null);
            }
            internal void Add(DASNModel.DASNItem item)
            {
                if (!m_data.ContainsKey(item.medname))
                {
                    // Each new entry gets the current total as the reference for its rate.
                    m_data[item.medname] = new RuikeiItem(item.medname, m_total);
                }
                m_data[item.medname].Add(item);
                m_total.Add(item);
            }

            internal void Sort()
            {
                // Rebuilt from scratch, so entries added after the last Sort are not printed until
                // Sort runs again.
                m_sorted.Clear();
                foreach(var i in m_data.Values)
                {
                    m_sorted.Add(i);
                }
                m_sorted.Sort();
            }

            public override string ToString()
            {
                var sb = new StringBuilder();
                foreach(var i in m_sorted)
                {
                    sb.Append(i.ToString());
                }
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                foreach(var i in m_sorted)
                {
                    i.WriteCSV(csv);
                }
            }
        }

        private class RuikeiItem : IComparable<RuikeiItem>
        {
            private readonly RuikeiItem _合計;
            private readonly string _医療機関名;
            private int _合計点数;
            private int _患者負担金額;
            private int _処方箋枚数;
            private int _受付回数;

            internal RuikeiItem(string name, RuikeiItem 合計)
            {
                _医療機関名 = name;
                if(合計 == null)
                {
                    _合計 = this;
                }
                else
                {
                    _合計 = 合計;
                }
            }

            /// <summary>
            /// Gives the share of receptions: 30 of a total of 120 yields 0.25, printed as 25.00.
            /// The total row divides by itself and shows 100.00, and a zero total yields 0.
            /// </summary>
            private decimal 集中率
            {
                get
                {
                    if (_合計._受付回数 == 0) return 0;
                    return ((decimal)_受付回数) / ((decimal)(_合計._受付回数));
                }
            }
            internal void Add(DASNModel.DASNItem item)
            {
                _合計点数 += item.合計点数;
                _患者負担金額 += item.患者一部負担金額;
                _処方箋枚数 += item.処方箋枚数;
                // Counts one reception per item, whereas 処方箋枚数 sums the item's own sheet field.
                _受付回数++;
            }

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendFormat(Util.DisplayWidthFormatter,
                    "{0:-30}", _医療機関名);
                sb.AppendFormat("{0,12:###,###,##0} {1,12:###,###,##0} {2,12:###,###,##0} {3,12:###,###,##0}      {4,6:##0.00}\n",
                    _合計点数, _患者負担金額, _処方箋枚数, _受付回数, 集中率 * 100.0m);
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                csv.Add(this._医療機関名);
                csv.Add(this._合計点数);
                csv.Add(this._患者負担金額);
                csv.Add(this._処方箋枚数);
                csv.Add(this._受付回数);
                csv.Add(string.Format("{0:0.00}", this.集中率 * 100.0m));
                csv.NextRow();
            }

            public int CompareTo(RuikeiItem other)
            {
                // A plain string comparison of names, which sets the row order.
                return this._医療機関名.CompareTo(other._医療機関名);
            }
        }
    }
}
