// stubs/Yakutai: a stand-in for the maker's separate 薬袋 (medicine-bag) program, which is not in
// the code. The main menu's 薬袋 command calls WindowsApplication1.Program.MainFormShowDialog();
// this shows the stand-in's window modally and returns when it is closed.
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public static class Program
    {
        /// <summary>
        /// 薬袋のウィンドウをモーダルで表示し、閉じられたら戻る。
        /// </summary>
        public static void MainFormShowDialog()
        {
            using (var form = new MainForm())
            {
                form.ShowDialog();
            }
        }
    }

    /// <summary>
    /// 薬袋プログラムの代わりのウィンドウ
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            var label = new Label
            {
                Text = "薬袋プログラムはこの環境にはありません。",
                AutoSize = true,
                Location = new Point(12, 15),
            };
            var closeButton = new Button
            {
                Text = "閉じる",
                DialogResult = DialogResult.Cancel,
                Location = new Point(197, 45),
                Size = new Size(75, 23),
            };
            this.Text = "薬袋";
            this.ClientSize = new Size(284, 80);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = closeButton;
            this.Controls.Add(label);
            this.Controls.Add(closeButton);
        }
    }
}
