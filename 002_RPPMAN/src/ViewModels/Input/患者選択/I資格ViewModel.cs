/*
 * One qualification entry: IsValid, display Text and the nullable result Data.
 */
using RPPMAN.Models.資格確認;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I資格ViewModel
    {
        bool IsValid { get; }

        string Text { get; }

        ResultOfQualificationConfirmation? Data { get; }
    }
}
