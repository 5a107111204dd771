using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 履歴管理情報レコードを表すインターフェース
    /// </summary>
    public interface I履歴管理情報Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
        /// <summary>
        /// 履歴情報をセットする
        /// </summary>
        /// <param name="text">編集内容</param>
        void SetText(string text);
    }
}
