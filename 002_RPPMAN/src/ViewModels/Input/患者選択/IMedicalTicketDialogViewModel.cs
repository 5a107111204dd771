/*
 * Dialog contract filled by SetData with MedicalTicketInfo items, where null is allowed. It
 * exposes them as List with ListVisible, a nullable SelectedItem and nullable Fields.
 */
using System.Collections.Generic;
using System.Windows.Input;
using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    /// <summary>資格確認 限度額適用認定証等提供情報画面。</summary>
    public interface IMedicalTicketDialogViewModel
        : ViewModels.IViewModel
    {
        void SetData(IEnumerable<MedicalTicketInfo>? data);

        bool ListVisible { get; }

        IEnumerable<IMedicalTicketViewModel> List { get; }

        IMedicalTicketViewModel? SelectedItem { get; }

        IEnumerable<IMedicalTicketFieldViewModel>? Fields { get; }

        ICommand CloseCommand { get; }
    }

}
