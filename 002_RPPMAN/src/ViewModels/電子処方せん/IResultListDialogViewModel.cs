using RPPMAN.Models.PrescriptionProtocol;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 結果リストダイアログ用ビューモデルIF
    /// </summary>
    public interface IResultListDialogViewModel : IViewModel
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// ダイアログタイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 結果一覧
        /// </summary>
        public IEnumerable<IResultItemViewModel> ResultList { get; }

        /// <summary>
        /// OKコマンド
        /// </summary>
        public ICommand CloseCommand { get; }

        /// <summary>
        /// 結果データとメッセージをセットする
        /// </summary>
        /// <param name="resultList"></param>
        /// <param name="message"></param>
        /// <param name="title"></param>
        void SetData(IEnumerable<ResultItem> resultList, string message, string title);
    }
}
