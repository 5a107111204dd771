/*
 * Patient picker contract. It has Search text, an I患者ViewModel List, a nullable Selected, and a
 * Windows Forms EditControl with an IsEditing flag. Commands are named 新規, 編集, 登録 and 中止,
 * alongside Edit, Cancel and Close. It acts as IInputControl<I受付> and IDisposable, and 患者マスタ and
 * PrescriptionFile are settable by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I処方せん取込患者選択DialogViewModel
        : IInputControl<I受付>, IDisposable, IViewModel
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

        /// <summary>処方箋CSVファイル。</summary>
        IPrescriptionCSV? PrescriptionFile { get; set; }

    }
}
