/*
 * Declares one label and text pair shown as a check result detail row.
 */
namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// チェック結果詳細データビューモデルIF
    /// </summary>
    public interface ICheckResultDetailItemViewModel : IViewModel
    {
        public string Label { get; }

        public string Text { get; }
    }
}
