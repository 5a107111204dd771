/*
 * Dialog contract that takes a 資格確認Response and optional results through Set資格確認結果. It offers
 * 資格List with its visibility flag and a nullable Selected資格. A 患者差分ControlViewModel is held beside
 * the settable 患者, and ApplyDiffList with HasDiff expose the differences. Close, cancel and ticket
 * commands end or extend it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I資格確認結果反映DialogViewModel
        : IViewModel, IDisposable
    {
        /// <summary>資格確認結果を設定します。</summary>
        void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation>? resultList);

        string Validity { get; }
        bool IsValid { get; }
        bool IsMultiple { get; }

        IEnumerable<I資格ViewModel> 資格List { get; }
        bool 資格ListVisible { get; }

        I患者差分ControlViewModel 患者差分ControlViewModel { get; }

        I患者 患者 { get; set; }

        I資格ViewModel? Selected資格 { get; set; }

        IEnumerable<I患者DiffViewModel?> ApplyDiffList { get; }
        bool HasDiff { get; }

        ICommand CloseCommand { get; }
        ICommand CancelCommand { get; }

        ICommand ShowTicketCommand { get; }
    }
}
