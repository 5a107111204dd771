using System.IO;
using System.Runtime.CompilerServices;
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
            try
            {
                var result = ShowOnWpfThread(text, caption, buttons, icon, defaultButton);
                if (result != null)
                {
                    return result.Value;
                }
            }
            catch (FileNotFoundException)
            {
                // WPFのない環境(Mono)。WPFのUIスレッドもないので、このスレッドで表示する。
            }
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// WPFアプリケーションのUIスレッド以外から呼ばれたとき、そのスレッドで表示した結果。それ以外はnull。
        /// WPFの型はこのメソッドだけが参照する(WPFのない環境では呼び出しがFileNotFoundExceptionになる)。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogResult? ShowOnWpfThread(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var application = System.Windows.Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                return application.Dispatcher.Invoke(() => MessageBox.Show(text, caption, buttons, icon, defaultButton));
            }
            return null;
        }
    }
}
