/*
 * Builds a text and CSV report of drugs used per patient over a period from a CHKModel. Calc keeps
 * the model and groups its items by patcod into PersonList, whose SortedList emits patients in key
 * order. Each patient keeps items in the model's list order. ToString and WriteCSV print a period
 * header, then each patient's lines with a subtotal, then the model's Total. They read m_model, so
 * Calc must run first. SearchableResult reuses the grouping but prints only items whose drug name
 * contains Filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class KANResult : CHKResult
    {
        /// <summary>
        /// Set by Calc and read by every output method; it stays null until Calc has run.
        /// </summary>
        protected CHKModel m_model;

        internal override float PAGE_WIDTH
        {
            get { return 630f; }
        }

        internal override void Calc(CHKModel model, Enums.改定 改定)
        {
            m_model = model;

            // Cleared first so that calling Calc again does not mix in patients from an earlier
            // model.
            m_data.Clear();
            foreach (CHKModel.CHKItem item in model.List)
            {
                m_data.Add(item);
            }
            // Calls each patient's Sort, which leaves items in the order they were added.
            m_data.Sort();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The day-level header is used only when both days are positive. If either day is 0,
            // the header falls back to year and month.
            if ((m_model.GetBeginDay() > 0) && (m_model.GetEndDay() > 0))
            {
                sb.AppendFormat("{0}{1,2}年{2,2}月{3,2}日から                                           \n",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(), m_model.GetBeginDay());
                sb.AppendFormat("{0}{1,2}年{2,2}月{3,2}日まで                                               \n",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(), m_model.GetEndDay());
            }
            else
            {
                sb.AppendFormat("{0}{1,2}年{2,2}月から                                                   \n",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth());
                sb.AppendFormat("{0}{1,2}年{2,2}月まで                                                   \n",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth());
            }
            sb.Append(m_data.ToString());
            sb.Append("                                                                   \n");
            sb.Append("-------------------------------------------------------------------\n");
            // "###,###,###" groups digits, so 1234567 prints as "  1,234,567" right-aligned to 11
            // characters. A total of 0 prints no digits.
            sb.AppendFormat("                                                合計  {0,11:###,###,###}円\n", m_model.Total);
            return sb.ToString();
        }

        internal override void WriteCSV(CSV csv)
        {
            if ((m_model.GetBeginDay() > 0) && (m_model.GetEndDay() > 0))
            {
                csv.Add(string.Format("{0}{1,2}年{2,2}月{3,2}日から",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(), m_model.GetBeginDay()));
                csv.NextRow();
                csv.Add(string.Format("{0}{1,2}年{2,2}月{3,2}日まで",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(), m_model.GetEndDay()));
                csv.NextRow();
            }
            else
            {
                csv.Add(string.Format("{0}{1,2}年{2,2}月から",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth()));
                csv.NextRow();
                csv.Add(string.Format("{0}{1,2}年{2,2}月まで",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth()));
                csv.NextRow();
            }
            m_data.WriteCSV(csv);

            csv.NextRow();
            // Three blank cells put "合計" in the fourth column and the amount in the fifth, under
            // the "小  計" column of each patient's rows.
            csv.Add("");
            csv.Add("");
            csv.Add("");
            csv.Add("合計");
            csv.Add(string.Format("{0,11:###,###,###}円", m_model.Total));
        }
        /// <summary>
        /// Protected so SearchableResult can run its search over the same grouping.
        /// </summary>
        protected PersonList m_data = new PersonList();

        /// <summary>
        /// Holds the items of a single patient. It is created only when the first item for that
        /// patient is added, so index 0 always exists.
        /// </summary>
        class PersonData
        {
            ArrayList m_data = new ArrayList();

            internal void Add(CHKModel.CHKItem item)
            {
                m_data.Add(item);
            }

            internal void Sort()
            {
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();

                // The patient number and name come from the first item; all items in a PersonData
                // share patcod.
                CHKModel.CHKItem item0 = m_data[0] as CHKModel.CHKItem;
                sb.AppendFormat(Util.DisplayWidthFormatter, "患者番号 ={0,5} 患者氏名 {1:-34}\n", item0.patcod, item0.patknj);
                sb.Append("+-------- 薬  品  名---------- 薬  価 -- 数  量 -- 倍率 -- 小  計 -\n");
                decimal total = 0M;
                foreach (CHKModel.CHKItem item in m_data)
                {
                    // Quantity and amount are scaled by days. For example, heft 1.5 over 14 days
                    // prints 21.0, and sum 120 over 14 days prints 1,680円.
                    sb.AppendFormat("{0}{1,6:###0.0} * {2,7:####0.0} {3}/{4,3} ={5,9:#,###,##0}円\n",
                        string.Format(Util.DisplayWidthFormatter, "{0:-30}", item.yakname), item.yakcost,
                        item.heft * item.days, string.Format(Util.DisplayWidthFormatter, "{0:-3}", item.yakunit),
                        item.yakrate, item.sum * item.days);
                    total += item.sum * item.days;
                }
                sb.Append("-------------------------------------------------------------------\n");
                sb.AppendFormat("                                                  小計{0,11:###,###,###}円 \n", total);
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                CHKModel.CHKItem item0 = m_data[0] as CHKModel.CHKItem;
                csv.Add(string.Format(Util.DisplayWidthFormatter, "患者番号 ={0,5} 患者氏名 {1}", item0.patcod, item0.patknj));
                csv.NextRow();

                csv.Add("薬  品  名");
                csv.Add("薬  価");
                csv.Add("数  量");
                csv.Add("倍率");
                csv.Add("小  計");
                csv.Add("基金コード");
                csv.NextRow();

                decimal total = 0M;
                foreach (CHKModel.CHKItem item in m_data)
                {
                    csv.Add(item.yakname);
                    csv.Add(string.Format("{0,6:###0.0}", item.yakcost));
                    // Quantity and unit share one cell, matching the single "数  量" header column.
                    csv.Add(string.Format("{0,7:####0.0}", item.heft * item.days) + string.Format(Util.DisplayWidthFormatter, "{0:-3}", item.yakunit));
                    csv.Add(string.Format("{0,3}", item.yakrate));
                    csv.Add(string.Format("{0,9:#,###,##0}円", item.sum * item.days));
                    var knpplus = "";
                    // Only the first nine characters are written; a null value or one shorter than
                    // nine gives an empty cell.
                    if ((item.knpplus != null) && (item.knpplus.Length >= 9))
                    {
                        knpplus = item.knpplus.Substring(0, 9);
                    }
                    csv.Add(knpplus);
                    csv.NextRow();

                    total += item.sum * item.days;
                }
                // Three blanks put "小計" in the fourth column and the subtotal in the fifth, the "小
                // 計" column.
                csv.Add("");
                csv.Add("");
                csv.Add("");
                csv.Add("小計");
                csv.Add(string.Format("{0,11:###,###,###}円", total));
                csv.NextRow();
            }

            /// <summary>
            /// One line per matching item, giving patient, drug, price and scaled quantity; it
            /// returns an empty string when nothing matches.
            /// </summary>
            internal string Search使用薬(string filter)
            {
                StringBuilder sb = new StringBuilder();
                foreach (CHKModel.CHKItem item in m_data)
                {
                    if (IsMatch(item, filter))
                    {
                        sb.AppendFormat("{0,5} {1} {2}{3,6:###0.0} {4,7:####0.0} {5}\n",
                        item.patcod,
                        string.Format(Util.DisplayWidthFormatter, "{0:-34}", item.patknj),
                        string.Format(Util.DisplayWidthFormatter, "{0:-30}", item.yakname),
                        item.yakcost,
                        item.heft * item.days,
                        string.Format(Util.DisplayWidthFormatter, "{0:-3}", item.yakunit));
                    }
                }
                return sb.ToString();
            }

            private bool IsMatch(CHKModel.CHKItem item, string filter)
            {
                string name = item.yakname;
                if (name == null)
                {
                    return false;
                }

                // Hyphens are unified before matching. An ASCII "-" in the name, and an ASCII or
                // full-width "－" in the filter, all become "ｰ", so a dash typed either way finds
                // the same drugs.
                name = name.Replace("-", "ｰ");
                filter = filter.Replace("-", "ｰ");
                filter = filter.Replace("－", "ｰ");
                return Util.Contains(name, filter);
            }
        }

        /// <summary>
        /// Groups items by patcod. The non-generic SortedList orders keys by their default
        /// comparer, so all patcod values must be mutually comparable.
        /// </summary>
        internal class PersonList
        {
            readonly SortedList m_data = new SortedList();

            internal void Clear()
            {
                m_data.Clear();
            }

            internal void Add(CHKModel.CHKItem item)
            {
                // A patient's group is created on their first item; later items join it.
                if (m_data.ContainsKey(item.patcod) == false)
                {
                    m_data.Add(item.patcod, new PersonData());
                }
                (m_data[item.patcod] as PersonData).Add(item);
            }

            internal void Sort()
            {
                foreach (object pd in m_data.Values)
                {
                    (pd as PersonData).Sort();
                }
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                foreach (object pd in m_data.Values)
                {
                    sb.Append(pd.ToString());
                }
                return sb.ToString();
            }

            internal void WriteCSV(CSV csv)
            {
                foreach (object pd in m_data.Values)
                {
                    (pd as PersonData).WriteCSV(csv);
                }
            }

            internal string Search使用薬(string cond)
            {
                StringBuilder sb = new StringBuilder();
                // The column header is written even when no item matches.
                sb.Append("+---- 患  者  氏  名 ---------------------------- 薬  品  名 ---------- 薬  価 -- 数  量\n");
                foreach (object pd in m_data.Values)
                {
                    sb.Append((pd as PersonData).Search使用薬(cond));
                }
                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Same Calc and CSV output as KANResult. Only the text output is replaced by a search over
    /// drug names, with a wider page.
    /// </summary>
    class SearchableResult : KANResult
    {
        internal override float PAGE_WIDTH
        {
            get { return 810f; }
        }

        internal string Filter { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if ((m_model.GetBeginDay() > 0) && (m_model.GetEndDay() > 0))
            {
                sb.AppendFormat("{0}{1,2}年{2,2}月{3,2}日から                                           \n",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(), m_model.GetBeginDay());
                sb.AppendFormat("{0}{1,2}年{2,2}月{3,2}日まで                                               \n",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(), m_model.GetEndDay());
            }
            else
            {
                sb.AppendFormat("{0}{1,2}年{2,2}月から                                                   \n",
                    m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth());
                sb.AppendFormat("{0}{1,2}年{2,2}月まで                                                   \n",
                    m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth());
            }
            // Filter must be set before calling. No total line is printed, unlike the base report.
            sb.Append(m_data.Search使用薬(Filter));

            return sb.ToString();
        }

    }
}
