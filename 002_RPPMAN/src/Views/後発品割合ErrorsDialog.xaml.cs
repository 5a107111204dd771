/*
 * Code-behind for a WPF dialog that takes its font size from the configuration; the close button
 * sets DialogResult to true, which closes a window opened with ShowDialog.
 */
using System.Windows;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Views
{
    /// <summary>
    /// 後発品割合の計算で問題のあった薬品の一覧。DataContextは後発品割合Errors。
    /// </summary>
    public partial class 後発品割合ErrorsDialog : Window
    {
        public 後発品割合ErrorsDialog()
        {
            InitializeComponent();
            FontSize = RPPCFG.Instance.FontSizeInDIP();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
