/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace RPPMAN.Views.電子処方せん
{
    /// <summary>
    /// 日付範囲の入力。DataContextはIDateRangeControlViewModel。
    /// </summary>
    public partial class DateRangeControl : UserControl
    {
        public DateRangeControl()
        {
            InitializeComponent();
        }
    }
}
