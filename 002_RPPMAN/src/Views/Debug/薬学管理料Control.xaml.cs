/*
 * Code-behind for a WPF user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace RPPMAN.Views.Debug
{
    /// <summary>
    /// 薬学管理料Control.xaml の相互作用ロジック
    /// </summary>
    public partial class 薬学管理料Control : UserControl
    {
        public 薬学管理料Control() => InitializeComponent();
    }
}
