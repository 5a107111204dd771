using System.ComponentModel;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// 摘要欄レコードを表すインターフェース
    /// </summary>
    public interface I摘要欄Record : 
        IReceptRecord, 
        INotifyPropertyChanged
    { 
        /// <summary>
        /// コメントコード
        /// </summary>
        コメントコード コメントコード { get; set; }

        /// <summary>
        /// 文字データ
        /// </summary>
        string 文字データ { get; set; }
    }
}
