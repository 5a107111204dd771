using System.Windows.Forms;

namespace RPPMAN.Views
{
    /// <summary>
    /// MessageBox.Showと同じ引数のメッセージボックス。
    /// ワーカースレッドから呼ばれたときはアプリケーションのUIスレッドで表示し、閉じられるまで待つ。
    /// </summary>
    public static class RPPMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "");
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var application = System.Windows.Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                return application.Dispatcher.Invoke(() => MessageBox.Show(text, caption, buttons, icon, defaultButton));
            }
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
