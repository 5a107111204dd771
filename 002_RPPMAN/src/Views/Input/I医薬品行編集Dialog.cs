using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 医薬品行編集画面のインターフェース
    /// </summary>
    public interface I医薬品行編集Dialog : IInputControl<I医薬品>
    {
        /// <summary>
        /// ダイアログを画面表示する
        /// </summary>
        /// <returns></returns>
        System.Windows.Forms.DialogResult ShowDialog();
    }
}
