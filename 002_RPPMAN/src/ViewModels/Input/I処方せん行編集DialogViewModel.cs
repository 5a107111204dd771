/*
 * Contract for the prescription row editor. State moves among the five values of
 * 処方せん行編集DialogViewModelStates, and the read-only Is…Enabled flags come from the implementation.
 * 医療機関 and 医師 each get a search text, a search command, a result list, a selected item, and
 * commands named 新規, 編集, 登録 and 中止; 医師 also has 削除. NewData takes the parent I受付. The editor also
 * acts as IInputControl<I処方せん> and IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input
{
    public enum 処方せん行編集DialogViewModelStates
    {
        基本情報編集,
        医療機関選択,
        医療機関編集,
        医師選択,
        医師編集
    }

    public interface I処方せん行編集DialogViewModel :
        IInputControl<I処方せん>, IDisposable, IViewModel
    {
        処方せん行編集DialogViewModelStates State { get; set; }
        bool Is基本情報編集Enabled { get; }

        string 交付日 { get; set; }
        bool 後発品への変更不可 { get; set; }

        IEnumerable<I指示種別ViewModel> 指示種別List { get; }
        I指示種別ViewModel 指示種別 { get; set; }

        bool Is指示内容編集Enabled { get; }

        /// <summary>
        /// Both nullable, so an empty entry is distinct from zero.
        /// </summary>
        int? 分割指示回数 { get; set; }
        int? 分割指示回 { get; set; }
        string 疑義照会結果 { get; set; }

        bool Is医療機関Enabled { get; }

        string 医療機関検索 { get; set; }
        ICommand 医療機関検索Command { get; }
        IEnumerable<I医療機関ViewModel> 医療機関List { get; }
        I医療機関ViewModel Selected医療機関 { get; set; }


        bool Is医療機関編集Enabled { get; }

        ICommand 医療機関新規Command { get; }
        ICommand 医療機関編集Command { get; }
        ICommand 医療機関登録Command { get; }
        ICommand 医療機関中止Command { get; }

        string 医師検索 { get; set; }
        ICommand 医師検索Command { get; }
        IEnumerable<I医師ViewModel> 医師List { get; }
        I医師ViewModel Selected医師 { get; set; }

        bool Is医師編集Enabled { get; }

        ICommand 医師新規Command { get; }
        ICommand 医師編集Command { get; }
        ICommand 医師削除Command { get; }
        ICommand 医師登録Command { get; }
        ICommand 医師中止Command { get; }

        ICommand CloseCommand { get; }

        /// <summary>
        /// Settable doubles, so positions written by the view can be read back.
        /// </summary>
        double Split1Distance { get; set; }
        double Split2Distance { get; set; }
        double Split3Distance { get; set; }

        string 疑義照会結果Header { get; }
        bool Is疑義照会結果Expanded { get; set; }

        void NewData(I受付 parent);
        ICommand NewCommand { get; }
        ICommand EditCommand { get; }
        ICommand CancelCommand { get; }

        string StatusText { get; }

        /// <summary>
        /// Nullable: the row may have no prescription CSV attached.
        /// </summary>
        RPPMAN.ModelInterfaces.PrescriptionCSV.IPrescriptionCSV? PrescriptionFile { get; set; }
    }
}
