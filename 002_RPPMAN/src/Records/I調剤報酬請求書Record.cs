using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 調剤報酬請求書レコードを表すインターフェース
    /// </summary>
    public interface I調剤報酬請求書Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
        /// <summary>
        /// 総件数
        /// </summary>
        int 総件数 { get; set; }

        /// <summary>
        /// 総合計点数
        /// </summary>
        int 総合計点数 { get; set; }

        /// <summary>
        /// マルチボリューム識別情報
        /// </summary>
        string マルチボリューム識別情報 { get; }
    }
}
