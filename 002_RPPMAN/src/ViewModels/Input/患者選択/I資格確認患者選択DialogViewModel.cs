/*
 * Patient picker with the same search, edit and command members as the import picker, but without
 * IInputControl. It adds qualification members. Set資格確認結果 takes a 資格確認Response and an optional
 * result list. 資格List, Validity, IsValid, IsMultiple and a nullable Selected資格 are exposed with
 * it. ShowTicketCommand sits beside them, and 患者マスタ is settable by the caller.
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
    public interface I資格確認患者選択DialogViewModel
        : IViewModel, IDisposable
    {
        string? Search { get; set; }
        IEnumerable<I患者ViewModel> List { get; }
        I患者ViewModel? Selected { get; }
        System.Windows.Forms.Control EditControl { get; }
        bool IsEditing { get; set; }

        ICommand 患者新規Command { get; }
        ICommand 患者編集Command { get; }
        ICommand 患者登録Command { get; }
        ICommand 患者中止Command { get; }

        ICommand EditCommand { get; }
        ICommand CancelCommand { get; }
        ICommand CloseCommand { get; }

        /// <summary>患者マスタ。</summary>
        Input.患者選択.I患者マスタ 患者マスタ { get; set; }

        IEnumerable<I資格ViewModel> 資格List { get; }

        /// <summary>資格確認結果を設定します。</summary>
        void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation>? resultList);

        string Validity { get; }
        bool IsValid { get; }
        bool IsMultiple { get; }

        I資格ViewModel? Selected資格 { get; set; }

        ICommand ShowTicketCommand { get; }

    }
}
