using System.Windows;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels;

namespace RPPMAN.Views
{
    /// <summary>
    /// マスター管理。診療報酬情報提供サービスのマスターファイルの更新・強制更新・復元と、改定分のダウンロード。
    /// ビューモデルに閉じるコマンドがないので、閉じるボタンで自分を閉じる。
    /// </summary>
    public partial class ManageMasterWindow : Window
    {
        public ManageMasterWindow(ManageMasterViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            FontSize = RPPCFG.Instance.FontSizeInDIP();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
