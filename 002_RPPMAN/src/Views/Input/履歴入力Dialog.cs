using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 介護の記録の入力欄に、同じ欄へこれまでに入力した内容(患者の他の記録のもの)を選んで入れるダイアログ。
    /// </summary>
    public class 履歴入力Dialog : Form
    {
        private ListBox listBox1;
        private Panel panel1;
        private Button buttonOK;
        private Button buttonCancel;

        public 履歴入力Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        /// <summary>
        /// 入力先(介護の記録の画面でフォーカスのある要素)。null もある。
        /// </summary>
        public System.Windows.IInputElement Target { get; set; }

        /// <summary>
        /// The field's XML element name is the XPath of its binding; every element of that name in
        /// the patient's care file is a past entry.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            listBox1.Items.Clear();
            var textBox = Target as System.Windows.Controls.TextBox;
            var name = textBox == null ? null : System.Windows.Data.BindingOperations.GetBinding(textBox, System.Windows.Controls.TextBox.TextProperty)?.XPath;
            var document = (textBox?.DataContext as System.Windows.Data.XmlDataProvider)?.Document;
            if (name == null || document == null)
            {
                RPPMessageBox.Show("履歴入力できる入力欄を選択してください。", "履歴入力", MessageBoxButtons.OK, MessageBoxIcon.Information);
                BeginInvoke(new Action(Close));
                return;
            }
            var values = document.GetElementsByTagName(name).OfType<XmlElement>()
                .Select(element => element.InnerText)
                .Where(text => !string.IsNullOrWhiteSpace(text) && text != textBox.Text)
                .Distinct();
            foreach (var value in values)
            {
                listBox1.Items.Add(value);
            }
            if (listBox1.Items.Count > 0)
            {
                listBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The chosen entry goes in at the caret (replacing a selection).
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK && listBox1.SelectedItem is string value && Target is System.Windows.Controls.TextBox textBox)
            {
                textBox.SelectedText = value;
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            this.panel1 = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(484, 280);
            this.listBox1.TabIndex = 0;
            this.listBox1.DoubleClick += new EventHandler(this.listBox1_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(484, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(316, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(397, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 履歴入力Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(484, 321);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "履歴入力Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "履歴入力";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
