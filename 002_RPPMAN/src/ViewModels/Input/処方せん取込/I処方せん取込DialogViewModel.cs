/*
 * Prescription import dialog contract. It exposes the 処方せん, its item rows, status and title text,
 * and commands to load through LoadFaceCommand or LoadFromAccessCodeCommand, to show duplicates or
 * accepting entries, and to 中断. 患者マスタ and 受付 are settable, so the caller can supply them.
 * AccessCode is settable text, with a separate CanExecuteLoadFromAccessCodeCommand flag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input.患者選択;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    /// <summary>電子処方せん取込。</summary>
    public interface I処方せん取込DialogViewModel
        : IViewModel
    {
        I処方せん 処方せん { get; }
        IEnumerable<I処方せんItemViewModel> Items { get; }
        string Status { get; }
        ICommand EditItemCommand { get; }
        ICommand CloseCommand { get; }

        /// <summary>患者マスタ。</summary>
        Input.患者選択.I患者マスタ 患者マスタ { get; set; }

        /// <summary>現在の受付。</summary>
        I受付 受付 { get; set; }

        /// <summary>HIDの読み込みであるかどうか。</summary>
        bool IsHID { get; }

        /// <summary>電子処方せん取込が使用可能であればtrue。</summary>
        bool Is電子処方せんEnabled { get; }

        string Title { get; }

        ICommand LoadFaceCommand { get; }
        ICommand LoadFromAccessCodeCommand { get; }
        bool CanExecuteLoadFromAccessCodeCommand { get; }
        ICommand ShowDupeCommand { get; }
        ICommand ShowAcceptingCommand { get; }
        ICommand 中断Command { get; }

        string AccessCode { get; set; }
        bool Loading { get; }

        void ViewLoaded();

        /// <summary>
        /// The QR group's header, margin and border thickness are bound values rather than fixed in
        /// the view.
        /// </summary>
        string QRGroupHeader { get; }
        Thickness QRGroupMargin { get; }
        Thickness QRGroupBorderThickness { get; }
    }
}
