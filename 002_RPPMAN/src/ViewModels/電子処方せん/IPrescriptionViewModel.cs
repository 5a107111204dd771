using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 電子処方せん管理データビューモデルIF
    /// </summary>
    public interface IPrescriptionViewModel : IViewModel
    {
        /// <summary>
        /// データベースの行オブジェクト
        /// </summary>
        public IPrescriptionDBRow Row { set; }

        /// <summary>
        /// 状態
        /// </summary>
        string Status { get; }

        /// <summary>
        /// 交付年月日
        /// </summary>
        public string 交付日 { get; }

        /// <summary>
        /// 調剤年月日
        /// </summary>
        public string 調剤日 { get; }

        /// <summary>
        /// 調剤結果登録年月日
        /// </summary>
        public string 調剤結果登録日 { get; }

        /// <summary>
        /// 氏名
        /// </summary>
        public string 氏名 { get; }

        /// <summary>
        /// 性別
        /// </summary>
        public string 性別 { get; }

        /// <summary>
        /// 生年月日
        /// </summary>
        public string 生年月日 { get; }

        /// <summary>
        /// 調剤担当医療機関
        /// </summary>
        public string 医療機関 { get; }

        /// <summary>
        /// 調剤担当保険医師
        /// </summary>
        public string 医師 { get; }

        /// <summary>
        /// 明細データ
        /// </summary>
        public IEnumerable<IPrescriptionDetailItemViewModel> Details { get; }

        /// <summary>
        /// 処理中か
        /// </summary>
        public bool Loading { get; }

        /// <summary>
        /// Row-level commands mirror those on the search dialog, so the same action can be bound
        /// per row or to the selection.
        /// </summary>
        public ICommand ShowCommand { get; }

        public ICommand 受付取消Command { get; }

        public ICommand 調剤結果取消Command { get; }

        public ICommand 回収Command { get; }

        public ICommand 回収UndoCommand { get; }

        public ICommand 中断Command { get; }
    }
}
