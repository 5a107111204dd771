/*
 * One read-only Name and Text pair inside a ticket's Fields.
 */
#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    /// <summary>資格確認結果の表示フィールドのビューモデル。</summary>
    public interface IMedicalTicketFieldViewModel
        : ViewModels.IViewModel
    {
        string Name { get; }
        string Text { get; }
    }
}
