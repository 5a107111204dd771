/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using RPPMAN.Records;
using System.Windows.Controls;

namespace RPPMAN.Views.Input
{
    public partial class レセプト負担金額編集Control : UserControl
    {
        public レセプト負担金額編集Control()
        {
            this.InitializeComponent();
        }
    }
}
