/*
 * Declares the view model of a search dialog. The user picks a Status from StatusList and up to
 * three date ranges, and SearchCommand runs the search. Matches appear in 電子処方せんList, with one
 * SelectedItem and Loading and StatusText to show progress.
 */
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public interface I電子処方せんDialogViewModel : IViewModel
    {
        /// <summary>
        /// 状態リスト
        /// </summary>
        IEnumerable<C選択肢<PrescriptionStatus?>> StatusList { get; }

        /// <summary>
        /// 状態
        /// </summary>
        PrescriptionStatus? Status { get; set; }

        /// <summary>
        /// Issue, dispensing and registration dates each get a separate range view model, all of
        /// the same interface.
        /// </summary>
        IDateRangeControlViewModel IssueDateRange { get; }

        IDateRangeControlViewModel DispensingDateRange { get; }

        IDateRangeControlViewModel RegisterDateRange { get; }

        /// <summary>
        /// 検索実行
        /// </summary>
        ICommand SearchCommand { get; }

        /// <summary>
        /// ダイアログ閉じる
        /// </summary>
        ICommand CloseCommand { get; }

        /// <summary>
        /// 検索結果
        /// </summary>
        IEnumerable<IPrescriptionViewModel> 電子処方せんList { get; }

        /// <summary>
        /// 選択中アイテム
        /// </summary>
        IPrescriptionViewModel SelectedItem { get; set; }

        /// <summary>
        /// 処理中か
        /// </summary>
        bool Loading { get; }

        /// <summary>
        /// 状態テキスト
        /// </summary>
        string StatusText { get; }

        /// <summary>
        /// These six commands carry the same names as those on IPrescriptionViewModel, which each
        /// row of 電子処方せんList also exposes.
        /// </summary>
        public ICommand ShowCommand { get; }

        public ICommand 受付取消Command { get; }

        public ICommand 調剤結果取消Command { get; }

        public ICommand 回収Command { get; }

        public ICommand 回収UndoCommand { get; }

        public ICommand 中断Command { get; }
    }
}
