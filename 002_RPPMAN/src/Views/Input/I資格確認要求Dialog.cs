using RPPMAN.Models.資格確認;
using RPPMAN.ViewModels.Input.患者選択;
using System;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 患者要求ダイアログのview
    /// </summary>
    public interface I資格確認要求Dialog : IDisposable
    {
        /// <summary>
        /// 資格確認を行う患者の検索情報
        /// </summary>
        QualificationConfirmSearchInfo SearchInfo { get; set; }

        /// <summary>
        /// 要求種別
        /// </summary>
        要求種別 要求種別 { get; set; } 


        /// <summary>
        /// 要求種別を表示状態にするか
        /// </summary>
        bool 要求種別Visible { get; set; }

        /// <summary>
        /// ダイアログ表示処理
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();
    }
}
