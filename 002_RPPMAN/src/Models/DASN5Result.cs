/*
 * Builds the per-institution share report. Calc keeps each model item for which Is調剤基本料判定から除外
 * returns false, adds it to a MedList and sorts that list. Calc also stores the model, which
 * supplies the period and month count. ToString and WriteCSV read both the list and the model, so
 * Calc has to run first. Totals come from the MedList sums, and monthly averages are those sums
 * divided by the model's month count.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class DASN5Result : DASNResult
    {
        private readonly MedList m_data = new MedList();
        private DASNModel m_model;
        internal override float PAGE_WIDTH => 530f;

        internal override void Calc(DASNModel model)
        {
            m_model = model;
            // Cleared so that calling Calc again replaces the previous run's items instead of
            // adding to them.
            m_data.Clear();
            foreach(DASNModel.DASNItem item in model.List)
            {
                if (!item.Is調剤基本料判定から除外())
                {
                    m_data.Add(item);
                }
            }
            m_data.Sort();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("------------------------------------------------------\n");
            sb.Append("病医院名   ･･････････････････   処方せん枚数    割合％\n");
            sb.Append("------------------------------------------------------\n");
            // The per-institution rows are formatted by MedList itself for the DASN5 layout; this
            // method only adds the frame, the period line and the totals.
            sb.Append(m_data.ToString(DASNTypes.DASN5));
            sb.Append("------------------------------------------------------\n");
            sb.AppendFormat("   {0}{1:00}年{2:00}月から{3}{4:00}年{5:00}月  迄の{6,2}ヶ月で         \n",
                m_model.GetBeginEra(), m_model.GetBeginYear(), m_model.GetBeginMonth(),
                m_model.GetEndEra(), m_model.GetEndYear(), m_model.GetEndMonth(),
                m_model.GetMonthCount());
            sb.AppendFormat("   処方箋総枚数{0,5}枚            月平均枚数{1,2}枚   \n",
                GetTotalCount(), GetPerMonth());
            return sb.ToString();
        }

        internal override void WriteCSV(CSV csv)
        {
            csv.Add("医院毎の平均割合");
            csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.Add("病医院名");
            csv.Add("処方箋枚数");
            csv.Add("後発枚数");
            csv.Add("割合％");
            csv.Add("後発％");
            csv.NextRow();
            m_data.WriteCSV(csv, DASNTypes.DASN5);
            csv.Add("合計");
            csv.Add(GetTotalCount());
            csv.Add(GetTotalKouCount());
            // The share column of the total row is the fixed text 100.0. The generic share is all
            // generic sheets over all sheets: 30 of 120 gives 0.25, which formats as 25.00% and is
            // then stripped of its percent sign.
            csv.Add("100.0");
            csv.Add(string.Format("{0,6:##0.00%}", ((double)GetTotalKouCount()) / GetTotalCount()).Replace("%",""));
            csv.NextRow();
            csv.Add("月平均");
            csv.Add(GetPerMonth());
            csv.Add(GetPerMonthKou());
            csv.Add("");
            // The monthly row repeats the ratio taken from the full totals, not from the
            // rounded-down monthly figures.
            csv.Add(string.Format("{0,6:##0.00%}", ((double)GetTotalKouCount()) / GetTotalCount()).Replace("%",""));
            csv.NextRow();
        }

        private int GetTotalCount()
        {
            return m_data.GetTotalCount(); 
        }

        private int GetTotalKouCount()
        {
            return m_data.GetTotalKouCount();
        }

        private int GetPerMonth()
        {
            // Integer division rounds the average down, so 125 sheets over 12 months gives 10.
            return GetTotalCount() / m_model.GetMonthCount();
        }

        private int GetPerMonthKou()
        {
            return GetTotalKouCount() / m_model.GetMonthCount();
        }
    }
}
