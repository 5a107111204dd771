/*
 * Prompt dialog contract: a settable Message, an optional Title and Input, and a close command.
 */
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input
{
    public interface IPromptDialogViewModel
        : ViewModels.IViewModel
    {
        string Message { get; set; }
        new string? Title { get; set; }
        string? Input { get; set; }

        ICommand CloseCommand { get; }
    }
}
