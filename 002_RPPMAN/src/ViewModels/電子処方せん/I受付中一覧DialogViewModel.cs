using RPPMAN.Models.PrescriptionProtocol;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 受付中一覧ダイアログビューモデルIF
    /// </summary>
    public interface I受付中一覧DialogViewModel : IViewModel
    {
        /// <summary>
        /// 検索結果データをセットする
        /// </summary>
        /// <param name="response"></param>
        void LoadResponse(処方箋ID検索Response response);

        /// <summary>
        /// 受付中処方箋一覧
        /// </summary>
        IEnumerable<I受付中処方箋ViewModel> List { get; }

        /// <summary>
        /// 選択中アイテム
        /// </summary>
        I受付中処方箋ViewModel SelectedItem { get; set; }

        /// <summary>
        /// 処理中か
        /// </summary>
        bool Loading { get; }

        /// <summary>
        /// 状態テキスト
        /// </summary>
        string StatusText { get; }

        /// <summary>
        /// 受付取消コマンド
        /// </summary>
        public ICommand 受付取消Command { get; }

        /// <summary>
        /// 中断コマンド
        /// </summary>
        public ICommand 中断Command { get; }

        /// <summary>
        /// Closeコマンド
        /// </summary>
        ICommand CloseCommand { get; }
    }
}
