/*
 * One prescription item: parsed and selected text, a tooltip, a warning flag and an edit command.
 */
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    /// <summary>処方せん内容項目ビューモデル。</summary>
    public interface I処方せんItemViewModel
        : IViewModel
    {
        string Parsed { get; }
        string Selected { get; }
        string ToolTip { get; }
        bool HasWarnings { get; }
        ICommand EditCommand { get; }
    }
}
