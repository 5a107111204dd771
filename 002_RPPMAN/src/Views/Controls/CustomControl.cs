/*
 * Windows Forms input controls: a text box for Japanese-era dates, a tool strip host for it,
 * decimal and integer text boxes, an owner-drawn list box, and a user control that reads a start
 * and end period. The era date box filters keystrokes to digits, slashes, backspace and era
 * letters. FormatDate checks the text against its pattern and rewrites it to a padded form such as
 * "R03/05/01". Value, IsValid, Validate and OnValidated all go through FormatDate, so Mode and
 * IsInputEra decide what each of them accepts. The period control relies on this: when focus
 * leaves a box it calls Validate, which rewrites the text or leaves it for an error mark.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RPPMAN.Views.Controls
{
    /// <summary>
    /// Text box for era dates typed either as bare digits ("030501") or as an era letter with
    /// slashes ("R3/5/1"), shown in padded form.
    /// </summary>
    public class 和暦DateTimeControl : TextBox
    {
        /// <summary>
        /// MaxLength 9 fits the longest padded form FormatDate produces, e.g. "R03/05/31".
        /// </summary>
        public 和暦DateTimeControl()
        {
            this.MaxLength = 9;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
        }

        /// <summary>
        /// 年月日, 年月, どちらでも可
        /// </summary>
        public enum Modes
        {
            /// <summary>
            /// 年月日
            /// </summary>
            Date,
            /// <summary>
            /// 年月
            /// </summary>
            Month,
            /// <summary>
            /// 年月日, 年月
            /// </summary>
            DateOrMonth
        }

        /// <summary>
        /// 年月日or年月
        /// </summary>
        public Modes Mode { get; set; }

        /// <summary>
        /// Returns DateTime.MinValue when FormatDate rejects the text; otherwise the result comes
        /// from Util.TryParseShortDate on the padded text.
        /// </summary>
        public DateTime Value
        {
            get
            {
                DateTime dateTime = DateTime.MinValue;
                string fmtDateText = FormatDate(this.Text);
                if (fmtDateText == null) { return dateTime; }
                Util.TryParseShortDate(fmtDateText, out dateTime);
                return dateTime;
            }
            set
            {
                // A MinValue assignment leaves the text unchanged, so the designer's new
                // DateTime(0), which equals MinValue, keeps the box blank.
                if (value == DateTime.MinValue) { return; }
                this.Text = Util.DateToShortString(value);
            }
        }
        /// <summary>
        /// 元号の入力有効
        /// </summary>
        [DefaultValue(false)]
        public bool IsInputEra
        {
            get; set;
        }

        /// <summary>
        /// Hidden from the property grid; reads and writes go straight to the base text box.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
            }
        }
        
        /// <summary>
        /// Lowercase era letters are swapped for uppercase and kept, the listed characters pass
        /// unchanged, and every other key is swallowed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            switch (e.KeyChar)
            {
                //回避
                case 'm'://大文字に変更
                    // The swap matters because the pattern in FormatDate accepts only uppercase
                    // era letters.
                    e.KeyChar = 'M'; return;
                case 't'://大文字に変更
                    e.KeyChar = 'T'; return;
                case 's':
                    e.KeyChar = 'S'; return;
                case 'h':
                    e.KeyChar = 'H'; return;
                case 'r':
                    e.KeyChar = 'R'; return;

                //許可
                case (char)0x08://BackSpace
                case '/':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case 'H':
                case 'M':
                case 'R':
                case 'S':
                case 'T':
                    return;

                //禁止
                default:
                    // Setting Handled stops the character from reaching the text.
                    e.Handled = true;
                    return;
            }
        }

        /// <summary>
        /// Valid means three things: FormatDate accepts the text, Util.TryParseShortDate accepts
        /// the padded result, and, when IsInputEra is false, the date falls in 平成 or 令和.
        /// </summary>
        internal bool IsValid()
        {
            string fmtDateText = FormatDate(Text);
            if (fmtDateText == null)
            {
                return false;
            }

            DateTime dt;
            if (!Util.TryParseShortDate(fmtDateText, out dt))
            {
                return false;
            }

            //元号useがfalseなら平成or令和しか通さない
            if (!IsInputEra)
            {
                // This tests the era the parsed date falls in under the era culture, not the
                // letter that was typed.
                string gengou = dt.ToString("gg", Util.Get和暦Culture());
                if (gengou != "平成" && gengou != "令和")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Normalizes Text to the padded form only when it is valid; invalid text is left as typed
        /// so the user can correct it.
        /// </summary>
        internal bool Validate()
        {
            if(!IsValid())
            {
                return false;
            }
            this.Text = FormatDate(this.Text);
            return true;
        }

        /// <summary>
        /// The base call comes first so that Validating handlers run before the check;
        /// TermInputControl's handler copies the start date into an empty end box there.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Cancelling keeps focus in the box while the text is invalid, including when it is
            // empty, since an empty string fails the pattern.
            e.Cancel = !IsValid();
        }

        /// <summary>
        /// Validated is raised only when Validating was not cancelled, so FormatDate has already
        /// accepted this text.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            this.Text = FormatDate(this.Text);
        }

        /// <summary>
        /// Returns the padded text or null. Null means the pattern failed, or the era and form
        /// clash with IsInputEra, or the presence of a day does not fit Mode.
        /// </summary>
        internal string FormatDate(string text)
        {
            // Group 1 is the all-digit form (2 = year, 3 = month, optional 4 = day); groups 6, 7
            // and 8 are the era letter, year and month of the slash form, and group 10 is its
            // optional day.
            const string datePtnText = @"^(?:((\d{2})(\d{2})(\d{2})?)|(([MTSHR])(\d{1,2})/(\d{1,2})(/(\d{1,2}))?))$";
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(datePtnText);
            var matchCollection = rgx.Match(text);
            if (!matchCollection.Success)
            {
                return null;
            }

            string gengou;
            int year, month;
            int day = -1;

            // Bare digits carry no era letter, so they are refused when IsInputEra is true.
            if (matchCollection.Groups[1].Success)
            {
                if (IsInputEra) { return null; } //元号を有効にしているのに元号なし入力
                gengou = "H";
                year = int.Parse(matchCollection.Groups[2].Value);
                // Two-digit years below 20 become 令和, others 平成: "0305" gives "R03/05" and
                // "310430" gives "H31/04/30".
                if (year < 20) { gengou = "R"; }
                month = int.Parse(matchCollection.Groups[3].Value);
                if (matchCollection.Groups[4].Success)
                {
                    day = int.Parse(matchCollection.Groups[4].Value);
                }
            }
            else
            {
                gengou = matchCollection.Groups[6].Value;
                year = int.Parse(matchCollection.Groups[7].Value);
                month = int.Parse(matchCollection.Groups[8].Value);
                if (matchCollection.Groups[10].Success)
                {
                    day = int.Parse(matchCollection.Groups[10].Value);
                }
            }

            // With IsInputEra off, only H and R pass here; "S5/1/2" returns null, but with it on
            // the result is "S05/01/02".
            if (!IsInputEra && gengou != "H" && gengou != "R")
            {
                return null; //元号を無効にしているのに、元号に非対応の入力
            }

            // A typed day of 0 or 00 leaves day at zero, so the text takes the year-month path and
            // the day is dropped.
            if (day > 0)
            {
                if (this.Mode == Modes.Month)
                {
                    return null; //月までのみ対応しているのに、年月日入力
                }
                return string.Format("{0}{1:00}/{2:00}/{3:00}", gengou, year, month, day);
            }
            else //day <= 0
            {
                if (this.Mode == Modes.Date)
                {
                    return null; //年月日までしか対応していないのに、年月入力
                }
                return string.Format("{0}{1:00}/{2:00}", gengou, year, month);
            }
        }
    }

    /// <summary>
    /// Tool strip item that hosts a 和暦DateTimeControl and forwards Value and IsInputEra to it.
    /// </summary>
    class ToolStrip和暦DateTime : ToolStripControlHost
    {
        internal ToolStrip和暦DateTime() : base(new 和暦DateTimeControl())
        {
        }

        public 和暦DateTimeControl 和暦DateTimeControl
        {
            get
            {
                return Control as 和暦DateTimeControl;
            }
        }

        public DateTime Value
        {
            get
            {
                return this.和暦DateTimeControl.Value;
            }
            set
            {
                this.和暦DateTimeControl.Value = value;
            }
        }

        public bool IsInputEra
        {
            get
            {
                return this.和暦DateTimeControl.IsInputEra;
            }
            set
            {
                this.和暦DateTimeControl.IsInputEra = value;
            }
        }
    }

    /// <summary>
    /// Text box for decimals; typed keys are limited to digits, periods and control characters such
    /// as backspace.
    /// </summary>
    public class DecimalTextBox : TextBox
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char keyChar = e.KeyChar;

            // ピリオドは許可
            if (keyChar == '.')
            {
                return;
            }

            // 数字は許可
            if (char.IsDigit(keyChar))
            {
                return;
            }

            // BackSpace
            if (char.IsControl(keyChar))
            {
                return;
            }

            // 禁止
            e.Handled = true;
        }

        /// <summary>
        /// Unparsable text, including an empty box, reads as 0. Assigning 0 empties the box, so
        /// blank and zero display the same.
        /// </summary>
        public decimal Value
        {
            get
            {
                decimal num = 0;
                decimal.TryParse(this.Text, out num);
                return num;
            }
            set
            {
                if (value == decimal.Zero)
                {
                    this.Text = "";
                    return;
                }

                this.Text = value.ToString();
            }
        }
    }

    /// <summary>
    /// Integer text box whose Text setter removes every non-digit character.
    /// </summary>
    public class IntTextBox : TextBox
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char keyChar = e.KeyChar;

            // 数字は許可
            if (char.IsDigit(keyChar))
            {
                return;
            }

            // BackSpace
            if (char.IsControl(keyChar))
            {
                return;
            }

            // 禁止
            e.Handled = true;
        }

        /// <summary>
        /// Text that will not parse, for example a value too large for int, reads as 0. Assigning 0
        /// shows an empty box.
        /// </summary>
        public int Value
        {
            get
            {
                var value = 0;
                int.TryParse(this.Text, out value);
                return value;
            }
            set
            {
                if (value == 0)
                {
                    this.Text = "";
                    return;
                }

                this.Text = value.ToString();
            }
        }

        internal bool IsEmpty()
        {
            return this.Text.Trim() == "";
        }

        /// <summary>
        /// Unlike assigning Value, passing 0 here shows "0". This lets GetNullableValue tell zero
        /// from null.
        /// </summary>
        internal void SetNullableValue(int? v)
        {
            if (v != null)
            {
                this.Text = v.Value.ToString();
            }
            else
            {
                this.Text = "";
            }
        }

        /// <summary>
        /// Whitespace-only or empty text gives null; anything else goes through Value.
        /// </summary>
        internal int? GetNullableValue()
        {
            if (this.IsEmpty())
            {
                return null;
            }

            return this.Value;
        }

        /// <summary>
        /// 数字以外を除去する
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                if (value == null) {
                    base.Text = null;
                    return;
                }
                // Assigned text keeps only digit characters, so "1,234" is stored as "1234".
                base.Text = System.Text.RegularExpressions.Regex.Replace(value, @"\D", "");
            }
        }
    }

    /// <summary>
    /// List box drawn by hand, with taller rows and its own colours for unfocused selection and for
    /// the disabled state.
    /// </summary>
    public class RPPListBox : ListBox
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            this.DrawMode = DrawMode.OwnerDrawFixed;
            // Rows are 1.67 times the font height, truncated: a FontHeight of 12 gives 20.
            this.ItemHeight = (int)(this.FontHeight * 1.67);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color foreColor = e.ForeColor;
            Color backColor = e.BackColor;

            // フォーカスがなくて選択されていたら
            if ((e.State & DrawItemState.Focus) == 0 &&
                (e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // A selected row in an unfocused list is drawn in plain control colours instead of
                // the highlight colours.
                foreColor = System.Drawing.SystemColors.ControlText;
                backColor = System.Drawing.SystemColors.Control;
            }

            // Disableなら
            if (this.Enabled == false)
            {
                // The disabled check comes second, so it overrides the selection colours.
                foreColor = System.Drawing.SystemColors.GrayText;
                backColor = System.Drawing.SystemColors.Control;
            }

            // 背景を描画
            using (var brush = new System.Drawing.SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            // 文字列を描画
            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                // The text shown comes from the item's DisplayMember value, converted to a string
                // by its type converter when one is found.
                var item = this.FilterItemOnProperty(this.Items[e.Index], this.DisplayMember);
                var converter = TypeDescriptor.GetConverter(item);
                var item_text = "";
                if (converter != null)
                {
                    item_text = converter.ConvertToString(item);
                }
                else
                {
                    item_text = item.ToString();
                }

                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                using (var brush = new System.Drawing.SolidBrush(foreColor))
                {
                    e.Graphics.DrawString(item_text, e.Font, brush, e.Bounds, sf);
                }
            }

            // フォーカスを描画
            e.DrawFocusRectangle(); // フォーカスの枠線を描画する
        }

        /// <summary>
        /// The back colour follows Enabled so the empty area matches the Control-coloured rows
        /// drawn while disabled.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Enabled)
            {
                this.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                this.BackColor = System.Drawing.SystemColors.Control;
            }
        }
    }
    /// <summary>
    /// User control with a start and an end era-date box, both accepting a date or a year and
    /// month. Format errors are flagged with an error provider.
    /// </summary>
    public class TermInputControl : UserControl
    {
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private 和暦DateTimeControl txtBeginDate;
        private 和暦DateTimeControl txtEndDate;
        /// <summary>
        /// The error provider is bound to this control and shows an error mark beside whichever box
        /// failed Validate.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.ComponentModel.IContainer components;

        public TermInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These return the raw box text, which is in padded form once Validate or OnValidated has
        /// run.
        /// </summary>
        public string BeginDate
        {
            get { return this.txtBeginDate.Text; }
        }
        public string EndDate
        {
            get { return this.txtEndDate.Text; }
        }

        /// <summary>
        /// 終わりの年月日が初めの年月日より過去か（日付として比べる。年月だけの終わりは月末まで）
        /// </summary>
        public bool IsEndBeforeBegin
        {
            get
            {
                DateTime begin, end;
                Util.TryParseShortDate(BeginDate, out begin);
                Util.TryParseShortDate(EndDate, out end);
                // Length 6 matches a year-month end such as "R03/05". AddMonths(1).AddDays(-1)
                // moves the 1st to the month's last day, e.g. 2021-05-01 becomes 2021-05-31. A
                // year-month start is not moved.
                if (EndDate.Length == 6 && end != DateTime.MinValue) end = end.AddMonths(1).AddDays(-1);
                return end < begin;
            }
        }

        private void txtBeginDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl(this.ActiveControl, true, true, true, true);
                e.Handled = true;
            }
        }

        private void txtEndDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.Parent.SelectNextControl(this.ActiveControl, true, true, true, true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leave runs before Validating, so a valid entry is already padded and its error cleared
        /// before the date box checks itself.
        /// </summary>
        private void txtBeginDate_Leave(object sender, EventArgs e)
        {
            if (this.txtBeginDate.Validate())
            {
                this.errorProvider1.SetError(this.txtBeginDate, "");
            }
            else
            {
                this.errorProvider1.SetError(this.txtBeginDate, "書式エラー");
            }
        }

        private void txtEndDate_Leave(object sender, EventArgs e)
        {
            // An empty end box takes the start text, matching the label's instruction to leave it
            // blank for a single date.
            if (string.IsNullOrEmpty(this.txtEndDate.Text))
            {
                this.txtEndDate.Text = this.txtBeginDate.Text;
            }
            if (this.txtEndDate.Validate())
            {
                this.errorProvider1.SetError(this.txtEndDate, "");
            }
            else
            {
                this.errorProvider1.SetError(this.txtEndDate, "書式エラー");
            }
        }

        /// <summary>
        /// This runs inside the box's own OnValidating before IsValid. Filling the empty box here
        /// keeps an empty end box from blocking focus.
        /// </summary>
        private void txtEndDate_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtEndDate.Text))
            {
                this.txtEndDate.Text = this.txtBeginDate.Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both boxes are set to DateOrMonth. Assigning DateTime(0) has no effect because the
        /// setter ignores MinValue. Leave is wired on both boxes, and Validating only on the end
        /// box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtEndDate = new 和暦DateTimeControl();
            this.txtBeginDate = new 和暦DateTimeControl();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 63);
            this.label2.TabIndex = 2;
            this.label2.Text = "終わりの年月日を和暦で入れて下さい\r\n    例:R03/05/31\r\n年月のみの指定も可\r\n    例:R03/05\r\n始めの年月（日）と同じなら空欄";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 52);
            this.label1.TabIndex = 0;
            this.label1.Text = "始めの年月日を和暦で入れて下さい\r\n    例:R03/05/01\r\n年月のみの指定も可\r\n    例:R03/05";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtEndDate
            // 
            this.txtEndDate.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtEndDate.Location = new System.Drawing.Point(0, 160);
            this.txtEndDate.MaxLength = 9;
            this.txtEndDate.Mode = 和暦DateTimeControl.Modes.DateOrMonth;
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Size = new System.Drawing.Size(100, 19);
            this.txtEndDate.TabIndex = 3;
            this.txtEndDate.Value = new System.DateTime(((long)(0)));
            this.txtEndDate.Leave += new System.EventHandler(this.txtEndDate_Leave);
            this.txtEndDate.Validating += new System.ComponentModel.CancelEventHandler(this.txtEndDate_Validating);
            // 
            // txtBeginDate
            // 
            this.txtBeginDate.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtBeginDate.Location = new System.Drawing.Point(3, 55);
            this.txtBeginDate.MaxLength = 9;
            this.txtBeginDate.Mode = 和暦DateTimeControl.Modes.DateOrMonth;
            this.txtBeginDate.Name = "txtBeginDate";
            this.txtBeginDate.Size = new System.Drawing.Size(100, 19);
            this.txtBeginDate.TabIndex = 1;
            this.txtBeginDate.Value = new System.DateTime(((long)(0)));
            this.txtBeginDate.Leave += new System.EventHandler(this.txtBeginDate_Leave);
            // 
            // TermInputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtEndDate);
            this.Controls.Add(this.txtBeginDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "TermInputControl";
            this.Size = new System.Drawing.Size(200, 191);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
