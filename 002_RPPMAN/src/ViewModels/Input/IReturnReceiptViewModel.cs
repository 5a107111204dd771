/*
 * Dialog listing IReturnReceiptViewModel rows for a chosen 調剤年月. The calendar's open state and
 * mode are bound as settable values. SelectedItem is nullable, so the dialog may have nothing
 * selected. Load, delete and close are exposed as commands.
 */
using System.Collections.Generic;

namespace RPPMAN.ViewModels.Input
{
    public interface IReturnReceiptDialogViewModel
        : ViewModels.IViewModel
    {
        System.DateTime 調剤年月 { get; set; }
        bool Is調剤年月Open { get; set; }
        System.Windows.Controls.CalendarMode 調剤年月CalendarMode { get; set; }

        IEnumerable<IReturnReceiptViewModel?> ReturnReceiptList { get; }

        string StatusText { get; }

        IReturnReceiptViewModel? SelectedItem { get; set; }

        System.Windows.Input.ICommand DeleteCommand { get; }
        System.Windows.Input.ICommand LoadCommand { get; }
        System.Windows.Input.ICommand CloseCommand { get; }
    }

    public interface IReturnReceiptViewModel
    {
        int ID { get; }
        /// <summary>
        /// A string here, unlike the dialog's DateTime 調剤年月.
        /// </summary>
        string 調剤年月 { get; }
        string 検索番号 { get; }
        string 保険者番号等 { get; }
        string 氏名 { get; }

        IEnumerable<IReturnReasonViewModel?> Reasons { get; }
    }
}
