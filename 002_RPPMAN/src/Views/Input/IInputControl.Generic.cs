using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 入力画面 基礎IF
    /// </summary>
    public interface IInputControl<TModel> : IInputControl where TModel : IModelBase
    {
        /// <summary>
        /// モデルからビューモデルへ読み込む。
        /// </summary>
        void LoadFromModel(TModel model);

        /// <summary>
        /// ビューモデルからモデルへ保存する。
        /// </summary>
        void SaveToModel(TModel model);
    }
}
