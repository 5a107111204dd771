using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 調剤行編集画面のインターフェース
    /// </summary>
    public interface I調剤行編集Dialog : IInputControl<I調剤>
    {
        /// <summary>
        /// ダイアログを画面表示する
        /// </summary>
        /// <returns></returns>
        System.Windows.Forms.DialogResult ShowDialog();
    }
}
