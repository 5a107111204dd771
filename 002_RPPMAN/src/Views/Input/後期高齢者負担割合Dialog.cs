/*
 * Two dialogs share a base that asks the user to confirm a patient's co-payment ratio. Each
 * subclass passes the ratios it allows, and the base builds one radio button per ratio.
 * LoadFromModel shows the patient's name, birth date and age and checks the button for the stored
 * ratio. SaveToModel writes back the checked ratio and marks the ratio as confirmed. OK stays
 * disabled until some button is checked.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 後期高齢者(75歳以上)の患者の一部負担金の割合(1割・2割・3割)を確認するダイアログ。
    /// </summary>
    public class 後期高齢者負担割合Dialog : 負担割合確認DialogBase
    {
        public 後期高齢者負担割合Dialog()
            : base("後期高齢者負担割合", "後期高齢者の一部負担金の割合を確認してください。", new[] { 1m, 2m, 3m })
        {
        }
    }

    /// <summary>
    /// 高齢受給者(70歳から74歳)の患者の一部負担金の割合(2割・3割)を確認するダイアログ。
    /// </summary>
    public class 高齢者負担割合Dialog : 負担割合確認DialogBase
    {
        public 高齢者負担割合Dialog()
            : base("高齢者負担割合", "高齢受給者の一部負担金の割合を確認してください。", new[] { 2m, 3m })
        {
        }
    }

    /// <summary>
    /// 患者の一部負担金の割合を選んで確認済にするダイアログ。
    /// </summary>
    public abstract class 負担割合確認DialogBase : InputDialogBase<I患者>
    {
        private Label labelMessage;
        private Label label患者;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button buttonOK;
        private Button buttonCancel;
        private readonly RadioButton[] m_radioButtons;
        private readonly decimal[] m_割合List;

        protected 負担割合確認DialogBase(string title, string message, decimal[] 割合List)
        {
            m_割合List = 割合List;
            // The buttons must exist before InitializeComponent runs, because it adds this array
            // to the flow panel with AddRange. The list {1m, 2m, 3m} gives buttons captioned "1割",
            // "2割" and "3割".
            m_radioButtons = 割合List.Select(割合 => new RadioButton
            {
                AutoSize = true,
                Name = "radioButton" + 割合 + "割",
                Text = 割合 + "割",
                UseVisualStyleBackColor = true,
            }).ToArray();
            InitializeComponent();
            Text = title;
            labelMessage.Text = message;
            foreach (var radioButton in m_radioButtons)
            {
                // Each change re-checks all buttons, so OK is enabled exactly while one of them is
                // checked.
                radioButton.CheckedChanged += (_, e) => buttonOK.Enabled = m_radioButtons.Any(r => r.Checked);
            }
            // Nothing is checked yet, so OK starts disabled until LoadFromModel or the user checks
            // a button.
            buttonOK.Enabled = false;
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I患者 model)
        {
            label患者.Text = string.Format("{0}  {1}生 ({2}歳)", model.氏名, Util.DateToShortString(model.生年月日), Util.CalcAge(model.生年月日, DateTime.Today));
            // IndexOf gives -1 when the stored ratio is not offered. For example, 1 in the {2, 3}
            // dialog leaves every button unchecked and OK disabled.
            var index = Array.IndexOf(m_割合List, model.一部負担金の割合);
            for (var i = 0; i < m_radioButtons.Length; i++)
            {
                m_radioButtons[i].Checked = i == index;
            }
        }

        public override void SaveToModel(I患者 model)
        {
            // The position of the checked button is also the position of its ratio, because both
            // arrays come from the same list in the same order.
            var index = Array.FindIndex(m_radioButtons, r => r.Checked);
            model.一部負担金の割合 = m_割合List[index];
            // The ratio is marked confirmed on every save, even if it did not change.
            model.高齢者負担割合確認済 = true;
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.label患者 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new Point(12, 12);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(0, 12);
            this.labelMessage.TabIndex = 0;
            // 
            // label患者
            // 
            this.label患者.AutoSize = true;
            this.label患者.Location = new Point(12, 36);
            this.label患者.Name = "label患者";
            this.label患者.Size = new Size(0, 12);
            this.label患者.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.AddRange(this.m_radioButtons);
            this.flowLayoutPanel1.Location = new Point(12, 60);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(300, 28);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(156, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(237, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 負担割合確認DialogBase
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(324, 135);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.label患者);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "負担割合確認DialogBase";
            this.StartPosition = FormStartPosition.CenterParent;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
