using RPPMAN.Enums;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 返戻合計レコードを表すインターフェース
    /// </summary>
    public interface I返戻合計Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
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
