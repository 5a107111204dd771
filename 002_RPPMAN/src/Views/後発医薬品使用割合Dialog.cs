/*
 * Lets the user pick a date range and shows generic-drug usage figures for it, plus the share of
 * receptions with a notebook, with shortfalls against target lines. Loading the form and the CLEAR
 * button both empty every result field. The calculate button puts the two dates in order and
 * writes the period text. It then makes one error collector from the injected factory and runs the
 * generic-drug and notebook calculations. The collected errors are shown only after both have
 * finished. The calculations share no state apart from the form's controls and that factory.
 */
using RPPMAN.Enums;
using RPPMAN.Models;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RPPMAN.Views
{
    /// <summary>
    /// 後発医薬品使用割合のダイアログ
    /// </summary>
    public partial class 後発医薬品使用割合Dialog : Form
    {
        /// <summary>
        /// Factory for the error collector, called once per calculate click so each run starts with
        /// its own collector.
        /// </summary>
        private readonly Func<I後発品割合Errors> createErrors;

        public 後発医薬品使用割合Dialog(Func<I後発品割合Errors> createErrors)
        {
            InitializeComponent();
            this.createErrors = createErrors;
            // The style object is captured by the Disposed handler, so it lives as long as the
            // form and is disposed with it.
            var style = new UIStyle(this);
            this.Disposed += (_, e) => style.Dispose();
        }

        private void 後発医薬品使用割合Dialog_Load(object sender, EventArgs e)
        {
            ClearFields();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            ClearFields();
        }

        /// <summary>
        /// Puts the four target labels back to generic placeholder text so that threshold labels
        /// from an earlier calculation do not stay on screen after a reset.
        /// </summary>
        private void ClearFields()
        {
            dateTimePicker開始日.ResetText();
            dateTimePicker終了日.ResetText();
            textBox開始日.ResetText();
            textBox終了日.ResetText();
            textBox使用割合.ResetText();
            textBox対象割合.ResetText();
            textBox後発品使用数量.ResetText();
            textBox対象医薬品使用数量.ResetText();
            textBox総医薬品使用数量.ResetText();
            textBox後発1目標.ResetText();
            textBox後発2目標.ResetText();
            textBox後発3目標.ResetText();
            textBox対象割合目標.ResetText();
            textBox手帳あり割合.ResetText();
            textBox手帳あり受付回数.ResetText();
            textBox対象受付回数.ResetText();
            label後発1.Text = "後発1ライン:";
            label後発2.Text = "後発2ライン:";
            label後発3.Text = "後発3ライン:";
            label対象割合.Text = "対象割合 :";

        }

        private void buttonCalc_Click(object sender, EventArgs e)
        {
            // Using .Date drops the time of day, so the comparisons below are between calendar
            // days only.
            var 開始日 = dateTimePicker開始日.Value.Date;
            var 終了日 = dateTimePicker終了日.Value.Date;
            // If the range was entered backwards the dates are swapped and written back to the
            // pickers, so the screen shows the range that was actually computed.
            if (終了日 < 開始日)
            {
                var tmp = 開始日;
                開始日 = 終了日;
                終了日 = tmp;
                dateTimePicker開始日.Value = 開始日;
                dateTimePicker終了日.Value = 終了日;
            }
            // A one-day range shows only the start date, without the "より" suffix, and leaves the
            // end field empty.
            if (開始日 == 終了日)
            {
                textBox開始日.Text = Util.DateToFullString(開始日);
                textBox終了日.ResetText();
            }
            else
            {
                textBox開始日.Text = Util.DateToFullString(開始日) + "より";
                textBox終了日.Text = Util.DateToFullString(終了日) + " 迄 ";
            }

            // One collector is passed to all three calculations inside Calc後発品使用数量; the notebook
            // calculation does not report into it.
            var errors = createErrors();
            Calc後発品使用数量(開始日, 終了日,errors);
            Calc手帳あり割合(開始日, 終了日);
            errors.Show();
        }

        private void Calc後発品使用数量(DateTime 開始日, DateTime 終了日, I後発品割合Errors errors)
        {
            // Create臨時 and Create臨時カットオフ may return null, and the ?. then leaves that result null;
            // the branches below choose the layout from which results exist.
            var result = C後発品割合.Create(開始日, 終了日).Calc(errors);
            var result臨時 = C後発品割合.Create臨時(開始日, 終了日)?.Calc(errors);
            var resultトバシあり = C後発品割合.Create臨時カットオフ(開始日, 終了日)?.Calc(errors);
            // A target quantity under 0.001 is treated as no data: every quantity and target field
            // is cleared and the labels go back to their placeholders.
            if (result.対象数量 < 0.001)
            {
                textBox使用割合.Text = "NO DATA";
                textBox後発品使用数量.ResetText();
                textBox対象医薬品使用数量.ResetText();
                textBox総医薬品使用数量.ResetText();
                textBox後発1目標.ResetText();
                textBox後発2目標.ResetText();
                textBox後発3目標.ResetText();
                textBox対象割合.ResetText();
                textBox対象割合目標.ResetText();
                label臨時.Text = "";
                label後発1.Text = "後発1ライン:";
                label後発2.Text = "後発2ライン:";
                label後発3.Text = "後発3ライン:";
                label対象割合.Text = "対象割合 :";
            }
            else
            {
                // With the cutoff variant present, each rate shows the normal and the special
                // value. The target quantity shows all three values, in a box widened to 191.
                // result臨時 is read here without a null check, so this branch relies on it being
                // non-null whenever resultトバシあり is.
                if (resultトバシあり != null)
                {
                    label臨時.Text = "括弧内は臨時取扱の数値です";
                    textBox使用割合.Width = 130;
                    // Flooring at four decimals makes the two-decimal percent round down rather
                    // than to nearest; 0.12349 gives 0.1234, shown as "12.34%" instead of
                    // "12.35%".
                    textBox使用割合.Text = string.Format("{0:##0.00%} ({1:##0.00%})",
                        Math.Floor(result.Rate * 10000) / 10000,
                        Math.Floor(result臨時.Rate * 10000) / 10000);
                    textBox対象割合.Width = 130;
                    textBox対象割合.Text = string.Format("{0:##0.00%} ({1:##0.00%})",
                        Math.Floor(result.対象割合 * 10000) / 10000,
                        Math.Floor(resultトバシあり.対象割合 * 10000) / 10000);
                    textBox後発品使用数量.Width = 130;
                    textBox後発品使用数量.Text = string.Format("{0:#####0.00} ({1:#####0.00})",
                        result.後発品数量, result臨時.後発品数量);
                    textBox対象医薬品使用数量.Width = 191;
                    textBox対象医薬品使用数量.Text = string.Format("{0:#####0.00} ({1:#####0.00}) ({2:#####0.00})",
                        result.対象数量, result臨時.対象数量,resultトバシあり.対象数量);
                }
                else if (result臨時 != null)
                {
                    label臨時.Text = "括弧内は臨時取扱の数値です";
                    textBox使用割合.Width = 130;
                    textBox使用割合.Text = string.Format("{0:##0.00%} ({1:##0.00%})",
                        Math.Floor(result.Rate * 10000) / 10000,
                        Math.Floor(result臨時.Rate * 10000) / 10000);
                    textBox対象割合.Width = 69;
                    textBox対象割合.Text = string.Format("{0:##0.00%}",
                        Math.Floor(result.対象割合 * 10000) / 10000);
                    textBox後発品使用数量.Width = 130;
                    textBox後発品使用数量.Text = string.Format("{0:#####0.00} ({1:#####0.00})",
                        result.後発品数量, result臨時.後発品数量);
                    textBox対象医薬品使用数量.Width = 130;
                    textBox対象医薬品使用数量.Text = string.Format("{0:#####0.00} ({1:#####0.00})",
                        result.対象数量, result臨時.対象数量);
                }
                else
                {
                    label臨時.Text = "";
                    textBox使用割合.Width = 69;
                    textBox使用割合.Text = string.Format("{0:##0.00%}", Math.Floor(result.Rate * 10000) / 10000);
                    textBox対象割合.Width = 69;
                    textBox対象割合.Text = string.Format("{0:##0.00%}",
                        Math.Floor(result.対象割合 * 10000) / 10000);
                    textBox後発品使用数量.Width = 69;
                    textBox後発品使用数量.Text = string.Format("{0:#####0.00}", result.後発品数量);
                    textBox対象医薬品使用数量.Width = 69;
                    textBox対象医薬品使用数量.Text = string.Format("{0:#####0.00}", result.対象数量);
                }


                textBox総医薬品使用数量.Text = string.Format("{0:#####0.00} ", result.全数量);
                // The revision is looked up for the date three months after the start, not for the
                // start itself. It picks the percentage lines and decides whether a target-ratio
                // goal is shown.
                switch (Util.Get改定(開始日.AddMonths(3)))
                {
                    case 改定.H24:
                    case 改定.H26:
                        label後発1.Text = "20%ライン:";
                        label後発2.Text = "25%ライン:";
                        label後発3.Text = "30%ライン:";
                        label対象割合.Text = "";
                        SetPerLine(result, 0.2, textBox後発1目標);
                        SetPerLine(result, 0.25, textBox後発2目標);
                        SetPerLine(result, 0.3, textBox後発3目標);
                        textBox対象割合目標.Text = "";
                        break;
                    case 改定.H28:
                        label後発1.Text = "22%ライン:";
                        label後発2.Text = "30%ライン:";
                        label後発3.Text = "35%ライン:";
                        label対象割合.Text = "";
                        SetPerLine(result, 0.22, textBox後発1目標);
                        SetPerLine(result, 0.3, textBox後発2目標);
                        SetPerLine(result, 0.35, textBox後発3目標);
                        textBox対象割合目標.Text = "";
                        break;
                    // From this group on, the target ratio is checked against 50% of all drugs.
                    // These two eras have only two generic lines, so the third label and box are
                    // blanked.
                    case 改定.H30:
                    case 改定.H00:
                        label後発1.Text = "55%ライン:";
                        label後発2.Text = "65%ライン:";
                        label後発3.Text = "";
                        label対象割合.Text = "対象割合 :";
                        SetPerLine(result, 0.55, textBox後発1目標);
                        SetPerLine(result, 0.65, textBox後発2目標);
                        textBox後発3目標.Text = "";
                        Set対象割合目標(result,0.5,textBox対象割合目標);
                        break;
                    case 改定.R2:
                        label後発1.Text = "65%ライン:";
                        label後発2.Text = "75%ライン:";
                        label後発3.Text = "";
                        label対象割合.Text = "対象割合 :";
                        SetPerLine(result, 0.65, textBox後発1目標);
                        SetPerLine(result, 0.75, textBox後発2目標);
                        textBox後発3目標.Text = "";
                        Set対象割合目標(result, 0.5, textBox対象割合目標);
                        break;
                    case 改定.R4:
                    case 改定.R6:
                    case 改定.R8:
                    case 改定.R10:
                        label後発1.Text = "75%ライン:";
                        label後発2.Text = "80%ライン:";
                        label後発3.Text = "85%ライン:";
                        label対象割合.Text = "対象割合 :";
                        SetPerLine(result, 0.75, textBox後発1目標);
                        SetPerLine(result, 0.80, textBox後発2目標);
                        SetPerLine(result, 0.85, textBox後発3目標);
                        Set対象割合目標(result, 0.5, textBox対象割合目標);
                        break;
                    // Any revision not listed above gets the 80/85/90% lines and the target-ratio
                    // goal.
                    default:
                        label後発1.Text = "80%ライン:";
                        label後発2.Text = "85%ライン:";
                        label後発3.Text = "90%ライン:";
                        label対象割合.Text = "対象割合 :";
                        SetPerLine(result, 0.8, textBox後発1目標);
                        SetPerLine(result, 0.85, textBox後発2目標);
                        SetPerLine(result, 0.9, textBox後発3目標);
                        Set対象割合目標(result, 0.5, textBox対象割合目標);
                        break;
                }
            }
        }

        private void Calc手帳あり割合(DateTime 開始日, DateTime 終了日)
        {
            var result = C手帳あり割合.Create(開始日, 終了日).Calc();
            // Fewer than one target reception means zero, so the rate shows NO DATA and both count
            // fields are cleared.
            if (result.対象回数 < 1)
            {
                textBox手帳あり割合.Text = "NO DATA";
                textBox手帳あり受付回数.ResetText();
                textBox対象受付回数.ResetText();
            }
            else
            {
                textBox手帳あり割合.Text = string.Format("{0:##0.00%}", Math.Floor(result.Rate * 10000) / 10000);
                textBox手帳あり受付回数.Text = string.Format("{0:#####0} ", result.手帳あり回数);
                // The same special-variant test as in the quantity calculation decides whether the
                // total reception count is added in brackets.
                if (C後発品割合.Create臨時(開始日, 終了日) != null)
                {
                    textBox対象受付回数.Width = 130;
                    textBox対象受付回数.Text = string.Format("{0:#####0} (全受付回数:{1:#####0})", result.対象回数, result.全受付回数);
                }
                else
                {
                    textBox対象受付回数.Width = 69;
                    textBox対象受付回数.Text = string.Format("{0:#####0} ", result.対象回数);
                }
            }
        }

        /// <summary>
        /// Shortfall is the target quantity times the line rate minus the generic quantity. It is
        /// rounded up, so 1000 × 0.75 − 742.3 = 7.7 is shown as 8 in red. A shortfall of zero or
        /// less shows a blue "OK".
        /// </summary>
        private void SetPerLine(C後発品割合.Result result, double rate, TextBox textBox)
        {
            var 不足後発品数量 = result.対象数量 * rate - result.後発品数量;
            if (不足後発品数量 <= 0)
            {
                textBox.ForeColor = Color.Blue;
                textBox.Text = "OK";
            }
            else
            {
                textBox.ForeColor = Color.Red;
                textBox.Text = string.Format("{0:######}", Math.Ceiling(不足後発品数量));
            }
        }

        /// <summary>
        /// Same rule applied to the target ratio: all-drug quantity times rate minus target
        /// quantity. With 2000 × 0.5 − 900 = 100, the box shows 100 in red.
        /// </summary>
        private void Set対象割合目標(C後発品割合.Result result, double rate, TextBox textBox)
        {
            var 不足対象医薬品数量 = result.全数量 * rate - result.対象数量;
            if (不足対象医薬品数量 <= 0)
            {
                textBox.ForeColor = Color.Blue;
                textBox.Text = "OK";
            }
            else
            {
                textBox.ForeColor = Color.Red;
                textBox.Text = string.Format("{0:######}", Math.Ceiling(不足対象医薬品数量));
            }
        }

        /// <summary>
        /// Opens the specification settings dialog modally with this form's font, so no calculation
        /// can start until it is closed.
        /// </summary>
        private void 医薬品規格設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (new 医薬品規格設定Dialog() { Font = this.Font }).ShowDialog();
        }


    }
}
