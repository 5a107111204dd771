/*
 * A dialog that edits the copayment amounts of one receipt in a hosted WPF control. Setting Target
 * wraps each insurer or subsidy child of the receipt in an Item that copies its amounts, and the
 * control binds to Items and 患者情報. Edits stay in those copies until SaveData writes each one back
 * to its model, so Target must be set before SaveData does anything. ProcessCmdKey maps keyboard
 * shortcuts onto the OK and Cancel buttons and onto focus moves.
 */
using RPPMAN.Models;
using RPPMAN.Records;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

namespace RPPMAN.Views.Input
{
    public partial class レセプト負担金額編集Dialog : Form, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Target is first set; 患者情報 checks for that case.
        /// </summary>
        private Cレセプト共通Model target;
        /// <summary>
        /// The same collection instance lives as long as the form, so the binding made in the
        /// constructor keeps seeing its changes.
        /// </summary>
        private readonly ObservableCollection<Item> items = new ObservableCollection<Item>();

        public レセプト負担金額編集Dialog()
        {
            // Must run before the next statement, which binds the hosted WPF control to this
            // form's Items and 患者情報.
            this.InitializeComponent();
            (this.elementHost1.Child as レセプト負担金額編集Control).DataContext = this;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var enhancer = new UIStyle(this);
            // The style helper lives as long as the form.
            Disposed += (_, e2) => enhancer.Dispose();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Runs before the focused control sees the key. Plain Enter is consumed when focus
            // moves, so it reaches AcceptButton only when EmulateTabKey returns false.
            switch (keyData)
            {
                // Ctrl+Enter and Ctrl+S both press OK; returning true marks the key as handled,
                // and without an AcceptButton the key falls through to base processing.
                case Keys.Control | Keys.Return:
                case Keys.Control | Keys.S:
                    // MessageBoxでOKを選択してEnterを押したとき Keys.ControlKey > Keys.S でこっちに来るようだ
                    if (AcceptButton != null)
                    {
                        AcceptButton.PerformClick();
                        return true;
                    }
                    break;
                // Escape and Ctrl+Q both press Cancel when a CancelButton is set.
                case Keys.Escape:
                case Keys.Control | Keys.Q:
                    if (CancelButton != null)
                    {
                        CancelButton.PerformClick();
                        return true;
                    }
                    break;
                case Keys.Return:
                    if (this.EmulateTabKey(true))
                        return true;
                    break;
                // Shift+Enter moves focus backward, mirroring plain Enter.
                case Keys.Shift | Keys.Return:
                    if (this.EmulateTabKey(false))
                        return true;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public Cレセプト共通Model Target
        {
            get => target;
            set
            {
                // A null value throws on Children. Items are rebuilt from scratch, and children
                // that are neither insurer nor subsidy models are dropped.
                target = value;
                items.Clear();
                // Child order is kept: for children of insurer, other and subsidy kinds, Items
                // holds two rows, insurer first, then subsidy.
                foreach (var it in target.Children)
                {
                    var item = Item.Create(it);
                    if (item != null)
                        items.Add(item);
                }
                // 患者情報 is computed, so it needs its own notification. Items keeps the same
                // collection instance and notifies by itself.
                OnPropertyChanged(() => 患者情報);
            }
        }

        /// <summary>
        /// Edits live only in the Item copies until this runs, so a caller that skips it after
        /// Cancel leaves the models unchanged.
        /// </summary>
        public void SaveData()
        {
            foreach (var it in items)
            {
                // Each item writes only into the model it wraps, so after Target changes, only the
                // new receipt's children are written.
                it.Save();
            }
        }

        public string 患者情報
        {
            get
            {
                // An empty string lets the bound text show nothing before Target is set, instead
                // of throwing.
                if (target == null)
                    return "";
                var rec = target.Record;
                if (rec == null)
                    return "";
                // Age is taken at 調剤年月, not today.
                return $"氏名: {rec.氏名}\n生年月日: {rec.生年月日.DateToShortString()} ({Util.CalcAge(rec.生年月日, rec.調剤年月)}歳)\n医療機関:{rec.医療機関名称_所在地_名称}";
            }
        }

        public IEnumerable<Item> Items => items;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called as OnPropertyChanged(() =&gt; 患者情報), this raises PropertyChanged with the name
        /// "患者情報", so renaming the property keeps the notification in step.
        /// </summary>
        private void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentException("propertyExpression");
            
            // Only a bare property access such as () => 患者情報 passes, and its name becomes the
            // binding key.
            if (!(propertyExpression.Body is System.Linq.Expressions.MemberExpression member))
                throw new ArgumentException("ラムダ式の内容がプロパティになっていません", "propertyExpression");

            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(member.Member.Name));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.レセプト負担金額編集Control1 = new RPPMAN.Views.Input.レセプト負担金額編集Control();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(55, 14);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(136, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 224);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 49);
            this.panel1.TabIndex = 1;
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(223, 224);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.レセプト負担金額編集Control1;
            // 
            // レセプト負担金額編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(223, 273);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "レセプト負担金額編集Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "患者負担金額";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private レセプト負担金額編集Control レセプト負担金額編集Control1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// One editable row per child model. A null amount stands for a blank value and is written
        /// back as null by Save.
        /// </summary>
        public abstract class Item
        {
            public abstract Visibility 公費給付対象一部負担金Visibility { get; }
            public abstract string Kind { get; }
            public int? 公費給付対象一部負担金 { get; set; }
            public int? 一部負担金 { get; set; }

            /// <summary>
            /// Example: a child that implements only I公費Model becomes a C公費Item; one that
            /// implements neither interface gives null.
            /// </summary>
            internal static Item Create(IReceptModelBase model)
            {
                // Returns null for null and unsupported models, so callers must skip nulls. The
                // insurer check comes first, so a model of both kinds becomes a C保険者Item.
                if (model == null)
                    return null;
                if (model is I保険者Model hoken)
                    return new C保険者Item(hoken);
                if (model is I公費Model koui)
                    return new C公費Item(koui);
                return null;
            }

            public abstract void Save();
        }
        public class C保険者Item : Item
        {
            /// <summary>
            /// Only 一部負担金 is copied, so 公費給付対象一部負担金 keeps its default of null.
            /// </summary>
            public C保険者Item(I保険者Model model)
            {
                this.model = model;
                this.一部負担金 = model.一部負担金;
            }

            private readonly I保険者Model model;
            public override void Save()
            {
                model.一部負担金 = 一部負担金;
            }

            /// <summary>
            /// Insurer rows hide the subsidy column. Its value stays null and Save never writes it.
            /// </summary>
            public override Visibility 公費給付対象一部負担金Visibility => Visibility.Collapsed;
            public override string Kind => "保険";
        }
        public class C公費Item : Item
        {
            public C公費Item(I公費Model model)
            {
                this.model = model;
                // The subsidy model names this field 一部負担金額.
                this.一部負担金 = model.一部負担金額;
                this.公費給付対象一部負担金 = model.公費給付対象一部負担金;
            }
            private readonly I公費Model model;
            /// <summary>
            /// Both fields are written on every save, even if the user left them unchanged.
            /// </summary>
            public override void Save()
            {
                model.一部負担金額 = 一部負担金;
                model.公費給付対象一部負担金 = 公費給付対象一部負担金;
            }

            public override Visibility 公費給付対象一部負担金Visibility => Visibility.Visible;
            /// <summary>
            /// The label is derived from the model's current payer number each time it is read, by
            /// taking its 法別番号 and then that value's 宣言名.
            /// </summary>
            public override string Kind => model.公費負担医療_負担者番号.Get法別番号().宣言名();
        }
    }
}
