/*
 * Builds the report grouped by public-funding category. Calc passes every model item to KouhiList,
 * which files the item once under each category found in its 公費List. One item can therefore appear
 * in several groups, and an item with an empty list appears in none. Groups sit in a
 * SortedDictionary whose comparer puts category -1 last, and Sort orders each group by patient,
 * date and institution. ToString and WriteCSV print each group with a header, its rows and sums of
 * points and co-payment; Calc must run first so the model for the period line is set.
 */
using RPPMAN.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{

    class KouhiResult : DASNResult
    {
        private readonly KouhiList m_data = new KouhiList();
        private DASNModel m_model;
        internal override float PAGE_WIDTH => 910f;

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
            sb.Append("                                    公費別集計\n");
            sb.AppendFormat("                          {0}\n",
                m_model.GetTermString());
            sb.Append("\n");
            sb.Append(m_data.ToString());
            return sb.ToString();
        }

        internal override void WriteCSV(CSV csv)
        {
            csv.Add("公費別集計");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            m_data.WriteCSV(csv);
        }

        private class KouhiList
        {
            private readonly SortedDictionary<法別番号Types, ItemList> m_data
                = new SortedDictionary<法別番号Types, ItemList>(new 法別番号昇順_ただし番号なしは末尾に());
            internal void Clear()
            {
                m_data.Clear();
            }

            internal void Add(DASNModel.DASNItem item)
            {
                // Adds one entry per funding in the item's list, so two entries of the same
                // category add the item twice to that group.
                foreach(var i in item.公費List)
                {
                    Add公費(i, item);
                }
            }

            private void Add公費(ModelInterfaces.I公費 公費, DASNModel.DASNItem item)
            {
                // Relies on each I公費 entry also implementing I公的負担, which supplies the category
                // used as the group key.
                var i公的負担 = (ModelInterfaces.I公的負担)公費;
                var kind = i公的負担.Get種別();
                ItemList list = null;
                // Looks up the group and creates it on first use, so each category has exactly one
                // ItemList.
                if(!m_data.TryGetValue(kind, out list))
                {
                    list = new ItemList(kind);
                    m_data[kind] = list;
                }
                list.Add(item);
            }

            internal void Sort()
            {
                foreach (var i in m_data.Values)
                {
                    i.Sort();
                }
            }

            public override string ToString()
            {
                var sb = new StringBuilder();
                foreach(var i in m_data.Values)
                {
                    sb.Append(i.ToString());
                }
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                foreach (var i in m_data.Values)
                {
                    i.WriteCSV(csv);
                }
            }
        }

        /// <summary>
        /// Orders categories by integer value but treats -1 as int.MaxValue so it sorts last. For
        /// example, 12, -1, 21 become 12, 21, -1.
        /// </summary>
        private class 法別番号昇順_ただし番号なしは末尾に : IComparer<法別番号Types>
        {
            public int Compare(法別番号Types x, 法別番号Types y)
            {
                var xx = (int)x;
                var yy = (int)y;
                if((int)x == -1)
                {
                    xx = int.MaxValue;
                }
                if((int)y== -1)
                {
                    yy = int.MaxValue;
                }

                return xx.CompareTo(yy);
            }
        }

        private class ItemList
        {
            private readonly List<KouhiItem> m_data = new List<KouhiItem>();
            private readonly 法別番号Types m_法別番号;
            internal ItemList(法別番号Types 法別番号)
            {
                m_法別番号 = 法別番号;
            }

            internal void Add(DASNModel.DASNItem item)
            {
                m_data.Add(new KouhiItem(item));
            }

            internal void Sort()
            {
                m_data.Sort();
            }

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendFormat("公費: {0,2} {1}\n",
                    公費番号(),
                    公費名称());
                sb.Append("患者No 氏名             フリガナ         受付年月日       医院名                           点数 一部負担金\n");
                sb.Append("━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                foreach (var i in m_data)
                {
                    sb.Append(i.ToString());
                }
                // Pads the totals here with thousands separators, e.g. 1234567 becomes "
                // 1,234,567". The plain AppendFormat below receives strings, for which its :9 and
                // :10 specifiers are ignored, so the width comes from this step.
                var 点数 = string.Format("{0,9:#,###,##0}", 総点数());
                var 金額 = string.Format("{0,10:##,###,##0}", 総金額());
                sb.AppendFormat("  合計                                                                                {0:9} {1:10}\n",
                    点数, 金額);
                sb.Append("\n");
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                csv.Add("公費");
                csv.Add(公費番号());
                csv.Add(公費名称());
                csv.NextRow();
                csv.Add("患者番号");
                csv.Add("氏名");
                csv.Add("フリガナ");
                csv.Add("受付年月日");
                csv.Add("医院名");
                csv.Add("点数");
                csv.Add("一部負担金");
                csv.NextRow();
                foreach (var item in m_data)
                {
                    item.WriteToCSV(csv);
                }
                csv.Add("合計");
                csv.Add("");
                csv.Add("");
                csv.Add("");
                csv.Add("");
                csv.Add(総点数());
                csv.Add(総金額());
                csv.NextRow();
                csv.NextRow();
            }

            /// <summary>
            /// Sums over the group's entries, so an item filed under several categories counts in
            /// each group's total.
            /// </summary>
            internal int 総点数()
            {
                return m_data.Select(item => item.合計点数).Sum();
            }
            internal int 総金額()
            {
                return m_data.Select(item => item.患者一部負担金額).Sum();
            }

            /// <summary>
            /// Gives a two-digit code, so 5 becomes "05"; category -1 prints an empty code.
            /// </summary>
            private string 公費番号()
            {
                if ((int)m_法別番号 == -1)
                {
                    return "";
                }
                else
                {
                    return string.Format("{0:00}", (int)m_法別番号);
                }
            }

            private string 公費名称()
            {
                if ((int)m_法別番号 == -1)
                {
                    return "(地域公費)";
                }
                else
                {
                    // Drops the first two underscore-separated parts of the declared name and
                    // joins the rest with spaces. A name shaped P_Q_R_S yields "R S".
                    var s = m_法別番号.宣言名();
                    return string.Join(" ", s.Split('_').Skip(2).ToArray());
                }
            }
        }

        /// <summary>
        /// Wraps one model item for a group and compares by patcod, then stmday, then medcode.
        /// </summary>
        private class KouhiItem : IComparable<KouhiItem>
        {
            private readonly DASNModel.DASNItem m_data;
            internal KouhiItem(DASNModel.DASNItem data)
            {
                m_data = data;
            }

            public int CompareTo(KouhiItem other)
            {
                if(this.m_data.patcod != other.m_data.patcod)
                {
                    return this.m_data.patcod.CompareTo(other.m_data.patcod);
                }
                else if(this.m_data.stmday != other.m_data.stmday)
                {
                    return this.m_data.stmday.CompareTo(other.m_data.stmday);
                }
                else
                {
                    return this.m_data.medcode.CompareTo(other.m_data.medcode);
                }
            }

            public override string ToString()
            {
                var 点数 = string.Format("{0,9:#,###,##0}", 合計点数);
                var 金額 = string.Format("{0,10:##,###,##0}", 患者一部負担金額);

                // The field specifiers are handed to Util.DisplayWidthFormatter to interpret. The
                // kana reading is converted to narrow characters under the Japanese locale 1041,
                // and the date is shown through KanjiDate.
                return string.Format(Util.DisplayWidthFormatter,
                    "{0:6} {1:-16} {2:-16} {3} {4:-27} {5:9} {6:10}\n",
                    m_data.patcod, m_data.patknj,
                    Microsoft.VisualBasic.Strings.StrConv(m_data.patank, Microsoft.VisualBasic.VbStrConv.Narrow, 1041),
                    DASNModel.KanjiDate(m_data.stmday),
                    m_data.medname, 点数, 金額);
            }

            /// <summary>
            /// Unlike the text row, the CSV row writes patank and stmday unconverted.
            /// </summary>
            internal void WriteToCSV(CSV csv)
            {
                csv.Add(m_data.patcod);
                csv.Add(m_data.patknj);
                csv.Add(m_data.patank);
                csv.Add(m_data.stmday);
                csv.Add(m_data.medname);
                csv.Add(this.m_data.合計点数);
                csv.Add(this.m_data.患者一部負担金額);
                csv.NextRow();
            }

            internal int 合計点数
            {
                get
                {
                    return m_data.合計点数;
                }
            }

            internal int 患者一部負担金額
            {
                get
                {
                    return m_data.患者一部負担金額;
                }
            }
        }
    }
}
