using System;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 介護の記録に内容を写す処方せんを、患者の受付から選ぶ。
    /// OKなら SaveToModel で、選んだ処方せんの内容を記録簿・計画書・報告書に写す。
    /// </summary>
    public class 処方せん選択Dialog : Form
    {
        private readonly ListBox listBox処方せん = new ListBox();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonCancel = new Button();

        public 処方せん選択Dialog()
        {
            Text = "処方せん選択";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 360);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.AutoSize = true;
            buttonCancel.Text = "キャンセル";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.AutoSize = true;
            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
            };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);

            listBox処方せん.Dock = DockStyle.Fill;
            listBox処方せん.IntegralHeight = false;
            listBox処方せん.SelectedIndexChanged += (_, e) => buttonOK.Enabled = listBox処方せん.SelectedItem != null;
            listBox処方せん.DoubleClick += (_, e) =>
            {
                if (listBox処方せん.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            Controls.Add(listBox処方せん);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            buttonOK.Enabled = false;
        }

        /// <summary>
        /// 患者の全受付の処方せんを、調剤日の新しい順に並べる。
        /// </summary>
        public void LoadFromModel(C介護 model)
        {
            listBox処方せん.Items.Clear();
            if (model.患者 == null)
            {
                return;
            }
            foreach (I処方せん 処方せん in model.患者.Children.SelectMany(受付 => 受付.Children).OrderByDescending(x => x.処方せん受付.調剤日))
            {
                listBox処方せん.Items.Add(new Item(処方せん));
            }
            if (listBox処方せん.Items.Count > 0)
            {
                listBox処方せん.SelectedIndex = 0;
            }
        }

        public void SaveToModel(C介護 model)
        {
            model.Set処方せん内容((listBox処方せん.SelectedItem as Item)?.処方せん);
        }

        private class Item
        {
            public Item(I処方せん 処方せん)
            {
                this.処方せん = 処方せん;
            }

            public I処方せん 処方せん { get; }

            public override string ToString()
            {
                return $"{Util.DateToShortString(処方せん.処方せん受付.調剤日)}  {処方せん.医療機関?.名称}  {処方せん.医師?.氏名}";
            }
        }
    }
}
