using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 摘要欄レコードを表すインターフェース
    /// </summary>
    public interface I摘要欄Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// 摘要欄の計算を行う
        /// </summary>
        /// <param name="摘要">元となる值</param>
        void Calc摘要(I摘要 摘要);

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
