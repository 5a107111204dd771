using RPPMAN.ModelInterfaces;
using System;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 処方箋取込画面のインターフェース
    /// </summary>
    public interface I処方せん行編集Dialog : IDisposable, IInputControl<I処方せん>
    {
        /// <summary>
        /// CSV元ファイル
        /// </summary>
        ModelInterfaces.PrescriptionCSV.IPrescriptionCSV PrescriptionFile { get; set; }

        /// <summary>
        /// ダイアログを画面表示する
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();

        /// <summary>
        /// 受付保険情報を引数として、処方せん情報を作る
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        void NewData(I受付 parent);
    }
}
