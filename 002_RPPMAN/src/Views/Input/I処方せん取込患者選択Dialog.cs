using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input.患者選択;
using System;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 処方箋取込患者選択ダイアログのview
    /// </summary>
    public interface I処方せん取込患者選択Dialog : IDisposable, IInputControl<RPPMAN.ModelInterfaces.I受付>
    {
        /// <summary>
        /// 患者マスタ
        /// </summary>
        I患者マスタ 患者マスタ { get;set; }

        /// <summary>
        /// 処方せん情報
        /// </summary>
        ModelInterfaces.PrescriptionCSV.IPrescriptionCSV PrescriptionFile { get; set; }

        /// <summary>
        /// ダイアログ表示処理
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();
    }
}
