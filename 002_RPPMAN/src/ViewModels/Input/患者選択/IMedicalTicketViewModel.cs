/*
 * A ticket entry whose IMedicalTicketFieldViewModel Fields are its only addition to IViewModel.
 */
using System.Collections.Generic;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    /// <summary>資格確認結果の処方箋情報の表示用ビューモデル。</summary>
    public interface IMedicalTicketViewModel
        : ViewModels.IViewModel
    {
        IEnumerable<IMedicalTicketFieldViewModel> Fields { get; }
    }
}
