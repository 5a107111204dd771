/*
 * Edits a reception's time class and its optional time-addition date and time. The list box is
 * bound to the six fixed choices. LoadFromModel selects the stored class and fills the picker. The
 * checkbox decides whether a date is kept, and the picker is enabled only while the checkbox is
 * ticked. SaveToModel writes back the selected class and either the picker value or null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 受付の時間区分(時間外・休日・深夜等の加算)と、その日時を編集するダイアログ。
    /// </summary>
    public class 時間区分編集Dialog : InputDialogBase<I受付>
    {
        /// <summary>
        /// The six kinds the reception stores (timfg "0" to "5"), in that order.
        /// </summary>
        private static readonly C選択肢<時間加算区分コード>[] 時間区分選択肢 = {
            new C選択肢<時間加算区分コード>(時間加算区分コード.時間内, "なし"),
            new C選択肢<時間加算区分コード>(時間加算区分コード.休日時間外, "時間外加算"),
            new C選択肢<時間加算区分コード>(時間加算区分コード.休日, "休日加算"),
            new C選択肢<時間加算区分コード>(時間加算区分コード.夜間, "時間外加算の特例"),
            new C選択肢<時間加算区分コード>(時間加算区分コード.夜間等, "夜間・休日等加算"),
            new C選択肢<時間加算区分コード>(時間加算区分コード.深夜, "深夜加算"),
        };

        private Label label1;
        private ListBox 時間区分ListBox;
        private CheckBox 日時CheckBox;
        private DateTimePicker 日時DateTimePicker;
        private Button buttonOK;
        private Button buttonCancel;

        public 時間区分編集Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();

            // Each item shows its Label, and its Value is the code that is saved.
            時間区分ListBox.DisplayMember = "Label";
            時間区分ListBox.ValueMember = "Value";
            時間区分ListBox.DataSource = 時間区分選択肢;
        }

        public override void LoadFromModel(I受付 model)
        {
            var 区分 = model.受付時間区分;
            // A stored class that is not among the choices gives -1, which Math.Max turns into
            // index 0 ("なし").
            時間区分ListBox.SelectedIndex = Math.Max(0, Array.FindIndex(時間区分選択肢, c => c.Value == 区分));

            日時CheckBox.Checked = model.時間加算日時 != null;
            // With no stored date, the picker shows the dispensing date at the current time of
            // day. This value is saved only if the user ticks the checkbox.
            日時DateTimePicker.Value = model.時間加算日時 ?? model.調剤日.Date.Add(DateTime.Now.TimeOfDay);
            // CheckedChanged fires only when the value changes, so the picker's state is set here
            // directly.
            日時DateTimePicker.Enabled = 日時CheckBox.Checked;
        }

        public override void SaveToModel(I受付 model)
        {
            model.受付時間区分 = ((C選択肢<時間加算区分コード>)時間区分ListBox.SelectedItem).Value;
            // An unticked box saves null, whatever the picker shows.
            model.時間加算日時 = 日時CheckBox.Checked ? 日時DateTimePicker.Value : (DateTime?)null;
        }

        private void 日時CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            日時DateTimePicker.Enabled = 日時CheckBox.Checked;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.時間区分ListBox = new ListBox();
            this.日時CheckBox = new CheckBox();
            this.日時DateTimePicker = new DateTimePicker();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "時間区分";
            // 
            // 時間区分ListBox
            // 
            this.時間区分ListBox.IntegralHeight = false;
            this.時間区分ListBox.ItemHeight = 12;
            this.時間区分ListBox.Location = new Point(12, 24);
            this.時間区分ListBox.Name = "時間区分ListBox";
            this.時間区分ListBox.Size = new Size(200, 100);
            this.時間区分ListBox.TabIndex = 1;
            // 
            // 日時CheckBox
            // 
            this.日時CheckBox.AutoSize = true;
            this.日時CheckBox.Location = new Point(12, 136);
            this.日時CheckBox.Name = "日時CheckBox";
            this.日時CheckBox.Size = new Size(48, 16);
            this.日時CheckBox.TabIndex = 2;
            this.日時CheckBox.Text = "日時";
            this.日時CheckBox.UseVisualStyleBackColor = true;
            this.日時CheckBox.CheckedChanged += new EventHandler(this.日時CheckBox_CheckedChanged);
            // 
            // 日時DateTimePicker
            // 
            this.日時DateTimePicker.CustomFormat = "yyyy/MM/dd HH:mm";
            this.日時DateTimePicker.Format = DateTimePickerFormat.Custom;
            this.日時DateTimePicker.Location = new Point(66, 134);
            this.日時DateTimePicker.Name = "日時DateTimePicker";
            this.日時DateTimePicker.Size = new Size(146, 19);
            this.日時DateTimePicker.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(56, 166);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(137, 166);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 時間区分編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(224, 201);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.時間区分ListBox);
            this.Controls.Add(this.日時CheckBox);
            this.Controls.Add(this.日時DateTimePicker);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "時間区分編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "時間区分";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
