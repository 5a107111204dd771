/*
 * Edits a per-month setting stored in the KOUMODE table and shows computed quantities, rates and a
 * grade mark with points for each month. On load, the table is filled and a row for the current
 * month is created and saved if it is missing. A background thread then runs Calc on each row,
 * newest month first, and repaints the grid after each one. Cell formatting reads the row values
 * directly, so the grid shows whatever Calc has set so far. OK writes all changes and resets a map
 * in C受付, while Cancel rejects them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views
{
    public partial class 後発品調剤体制加算Dialog : Form
    {
        /// <summary>
        /// Factory for a fresh error collector, so the errors from each pass are gathered and shown
        /// together.
        /// </summary>
        private readonly Func<I後発品割合Errors> createErrors;

        public 後発品調剤体制加算Dialog(Func<I後発品割合Errors> createErrors)
        {
            InitializeComponent();
            this.createErrors = createErrors;
            // The combo column stores each option's Value in the enabled field and displays its
            // Label.
            enabled.ValueMember = "Value";
            enabled.DisplayMember = "Label";
        }

        private void 後発品調剤体制加算Dialog_Load(object sender, EventArgs e)
        {
            kOUMODETableAdapter.Fill(receptDataSet.KOUMODE);

            //今月分のレコードが無かったら
            var thisMonth = DateTime.Today;
            // Months are keyed by their first day, so any date in a month maps to day 1 of that
            // month.
            thisMonth = new DateTime(thisMonth.Year, thisMonth.Month, 1);
            if (receptDataSet.KOUMODE.FindByyear_month(thisMonth) == null)
            {
                //新規レコードを作る
                var row = receptDataSet.KOUMODE.NewKOUMODERow();
                row.year_month = thisMonth;
                var errors = createErrors();
                // The new month's setting is derived by CalcEnabled, and any errors it reports are
                // shown before the row is saved.
                row.enabled = row.CalcEnabled(errors);
                errors.Show();
                receptDataSet.KOUMODE.AddKOUMODERow(row);
                // The row is saved immediately, so the new month persists even if the dialog is
                // later cancelled.
                kOUMODETableAdapter.Update(receptDataSet);
            }

            // Calculation runs off the UI thread, so the dialog appears before all months are
            // computed.
            var thread = new System.Threading.Thread(CalcData);
            thread.Start();
        }


        void CalcData()
        {
            var errors = createErrors();
            foreach (var row in receptDataSet.KOUMODE.OrderByDescending(r => r.year_month))
            {
                row.Calc(errors);
                try
                {
                    // Invoke needs a window handle, so the repaint is skipped until one exists. An
                    // InvalidOperationException from Invoke is ignored so that the remaining rows
                    // are still computed.
                    if (IsHandleCreated)
                    {
                        Invoke(new Action(() =>
                        {
                            kOUMODEDataGridView.Invalidate();
                        }));
                    }
                }
                catch (InvalidOperationException)
                {
                    //継続する
                }
            }
            // Errors from all rows are shown once, after the loop ends.
            errors.Show();
        }


        /// <summary>
        /// Header cells, rows beyond the binding source and rows not backed by a KOUMODERow are
        /// left unformatted.
        /// </summary>
        private void kOUMODEDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.RowIndex >= kOUMODEBindingSource.Count)
            {
                return;
            }

            if (!(kOUMODEBindingSource[e.RowIndex] is DataRowView view))
            {
                return;
            }

            if (!(view.Row is ReceptDataSet.KOUMODERow row))
            {
                return;
            }

            switch (kOUMODEDataGridView.Columns[e.ColumnIndex].Name)
            {
                case "dataGridViewTextBoxColumn1":
                    {
                        var date = (DateTime)e.Value;
                        var culture = Util.Get和暦Culture();
                        var era = date.ToString("%g", culture);
                        var year = date.ToString("%y", culture);
                        var month = date.ToString("%M", culture);
                        // The era year and month come back as strings without leading zeros and
                        // are padded to width 2, so year 5 and month 4 become " 5年 4月" after the
                        // era.
                        e.Value = $"{era}{year,2:##}年{month,2:##}月";
                    }
                    break;
                case "後発品数量":
                    e.Value = $"{row.後発品数量:0.00}";
                    break;
                case "対象数量":
                    e.Value = $"{row.対象数量:0.00}";
                    break;
                case "全数量":
                    e.Value = $"{row.全数量:0.00}";
                    break;
                case "対象割合":
                    e.Value = $"{row.対象割合 * 100:0.00}%";
                    break;
                case "後発品割合":
                    // Rates are fractions shown as percentages, so 0.8523 shows as "85.23%". A
                    // null rate formats as just "%".
                    e.Value = $"{row.CalcedRate * 100:0.00}%";
                    break;
                case "判定":
                    {
                        // Until Calc sets a rate, this cell is not formatted.
                        if (row.CalcedRate != null)
                        {
                            var point = 0;
                            var mark = ' ';
                            var errors = createErrors();
                            // The setting is recomputed and combined with the month into a code
                            // that selects a master entry. The rate is truncated to whole percent
                            // for the points lookup, so 0.8567 gives 85.
                            var m = C調剤行為マスター.FromCode(ReceptDataSet.KOUMODERow.EnabledToCode(row.CalcEnabled(errors), row.year_month), row.year_month);
                            if (m != null)
                            {
                                mark = m.GetGradeMark();
                                point = m.Get点数((int)(row.CalcedRate.Value * 100));
                            }
                            // With no master entry, the cell shows a blank mark and 0 points.
                            e.Value = $"{mark} {point}点";
                            // Errors from CalcEnabled are shown every time this cell is formatted.
                            errors.Show();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate and EndEdit commit pending cell edits to the DataSet before UpdateAll
            // writes them.
            this.Validate();
            this.kOUMODEBindingSource.EndEdit();
            this.tableAdapterManager.UpdateAll(receptDataSet);
            C受付.Reset後発品調剤体制Map();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // This undoes unsaved edits only; the current-month row added on load was already
            // written.
            receptDataSet.RejectChanges();
            Close();
        }

        private void kOUMODEDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Conversion errors are shown on the cell itself instead of being raised further.
            kOUMODEDataGridView[e.ColumnIndex, e.RowIndex].ErrorText = e.Exception.Message;
        }

        private void kOUMODEDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (kOUMODEDataGridView.Columns[e.ColumnIndex].Name == "enabled")
            {
                // F4 opens the drop-down list as soon as the setting cell is entered.
                SendKeys.Send("{F4}");
            }
        }

        private void button使用割合_Click(object sender, EventArgs e)
        {
            // The period dialog receives the same error factory and font.
            var d = new 後発医薬品使用割合Dialog(createErrors) { Font = this.Font };
            d.ShowDialog();
        }

        private void kOUMODEBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            ErrorDialog.Show(e.Exception);
        }

        public class CEnabledColumn : DataGridViewComboBoxColumn
        {
            public CEnabledColumn()
            {
                CellTemplate = new CEnabledCell();
            }
        }

        public class CEnabledCell : DataGridViewComboBoxCell
        {
            /// <summary>
            /// Each cell takes its options from its own row, so the choices can differ by month.
            /// Without a bound data row, the full list is returned, and the setter only passes the
            /// value to the base class.
            /// </summary>
            public override object DataSource
            {
                get
                {
                    if (OwningRow == null)
                    {
                        return ReceptDataSet.KOUMODERow.Get全選択肢List();
                    }
                    if (!(OwningRow.DataBoundItem is DataRowView view))
                    {
                        return ReceptDataSet.KOUMODERow.Get全選択肢List();
                    }
                    var row = view.Row as ReceptDataSet.KOUMODERow;
                    return row.Get選択肢List();
                }
                set
                {
                    base.DataSource = value;
                }
            }
        }
    }
}
