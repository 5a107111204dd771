using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input.患者選択;
using System;
using System.Collections.Generic;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 資格確認患者選択ダイアログのview
    /// </summary>
    public interface I資格確認患者選択Dialog : IDisposable
    {
        /// <summary>
        /// 患者マスタ
        /// </summary>
        I患者マスタ 患者マスタ { get;set; }

        /// <summary>
        /// 資格確認結果を設定する
        /// </summary>
        /// <param name="res"></param>
        /// <param name="resultList"></param>
        void Set資格確認結果(資格確認Response res, List<ResultOfQualificationConfirmation> resultList);

        /// <summary>
        /// 選択した患者
        /// </summary>
        I患者 Selected { get; }

        /// <summary>
        /// ダイアログ表示処理
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();
    }
}
