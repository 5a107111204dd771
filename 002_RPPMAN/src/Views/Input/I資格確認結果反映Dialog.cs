using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input.患者選択;
using System;
using System.Collections.Generic;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 資格確認結果反映ダイアログのview
    /// </summary>
    public interface I資格確認結果反映Dialog : IDisposable
    {
        /// <summary>
        /// 資格確認結果を設定する
        /// </summary>
        /// <param name="res"></param>
        /// <param name="resultList"></param>
        void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation> resultList);

        /// <summary>
        /// 患者
        /// </summary>
        I患者 患者 { get; set; }

        /// <summary>
        /// 反映される差異を一覧で渡す
        /// </summary>
        IEnumerable<I患者DiffViewModel> ApplyDiffList { get; }

        /// <summary>
        /// 差異があるか
        /// </summary>
        bool HasDiff { get; }

        /// <summary>
        /// ダイアログ表示処理
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();
    }
}
