using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Views.Controls
{
    /// <summary>
    /// レセプト特記事項のコードを、チェックを付けて選ぶコントロール。
    /// </summary>
    public class レセプト特記事項Control : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// A code of the list with its two-digit number, e.g. "28 区ウ".
        /// </summary>
        private class Item
        {
            internal readonly レセプト特記事項コード Code;

            internal Item(レセプト特記事項コード code)
            {
                Code = code;
            }

            public override string ToString()
            {
                // A number not declared in the enum shows by number only, e.g. "05 ".
                var name = Enum.IsDefined(typeof(レセプト特記事項コード), Code) ? Code.宣言名() : "";
                return string.Format("{0:00} {1}", (int)Code, name);
            }
        }

        /// <summary>
        /// The codes of the 特記事項 table. NONE and the numbers above it (77 and up), which only the
        /// calculations name, are not offered.
        /// </summary>
        private static readonly レセプト特記事項コード[] 選択肢 = Enum.GetValues(typeof(レセプト特記事項コード))
            .Cast<レセプト特記事項コード>()
            .Where(code => code != レセプト特記事項コード.NONE && (int)code < 77)
            .Distinct()
            .ToArray();

        private CheckedListBox checkedListBox1;
        /// <summary>
        /// True while SetItems refills the list, so the ItemCheck raised by adding checked items
        /// reports no change.
        /// </summary>
        private bool m_loading;

        public レセプト特記事項Control()
        {
            InitializeComponent();
            SetItems(new レセプト特記事項コード[0]);
        }

        /// <summary>
        /// 選ばれている特記事項。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Iレセプト特記事項List Value
        {
            get
            {
                // Checked codes come back in list order: table codes first, then any extra codes.
                return new Cレセプト特記事項List(checkedListBox1.CheckedItems.Cast<Item>().Select(item => item.Code));
            }
            set
            {
                // null is read as no codes.
                var codes = value == null ? new レセプト特記事項コード[0] : value.Cast<レセプト特記事項コード>().ToArray();
                SetItems(codes);
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Offers the table's codes, plus any other code the value holds so that it is kept.
        /// </summary>
        private void SetItems(IList<レセプト特記事項コード> codes)
        {
            m_loading = true;
            try
            {
                checkedListBox1.Items.Clear();
                // Codes outside the table are appended after it, so an existing value is not lost
                // when it is read back.
                foreach (var code in 選択肢.Concat(codes.Where(code => !選択肢.Contains(code))))
                {
                    checkedListBox1.Items.Add(new Item(code), codes.Contains(code));
                }
            }
            finally
            {
                m_loading = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Value の変更(データバインドで使う)。
        /// </summary>
        public event EventHandler ValueChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_loading)
            {
                return;
            }
            // ItemCheck comes before the check changes, so the change is told afterwards.
            BeginInvokeIfCreated(() => OnPropertyChanged(nameof(Value)));
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated)
            {
                // BeginInvoke defers the notice until the message loop runs, when CheckedItems
                // holds the new state. Without a handle the action runs at once, before the check
                // changes.
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void InitializeComponent()
        {
            this.checkedListBox1 = new CheckedListBox();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Dock = DockStyle.Fill;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.IntegralHeight = false;
            this.checkedListBox1.Location = new Point(0, 0);
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.ColumnWidth = 72;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new Size(219, 136);
            this.checkedListBox1.TabIndex = 0;
            this.checkedListBox1.ItemCheck += new ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // レセプト特記事項Control
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkedListBox1);
            this.Name = "レセプト特記事項Control";
            this.Size = new Size(219, 136);
            this.ResumeLayout(false);
        }
    }
}
