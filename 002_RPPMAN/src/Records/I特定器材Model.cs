using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 特定器具レコードを表すインターフェース
    /// </summary>
    public interface I特定器材Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// Calculates the device row from a drug entry and its statement, taking the same two
        /// arguments as the drug calculation, so a device line is derived from the drug entry it
        /// belongs to rather than standing alone.
        /// </summary>
        void Calc特定器材(I医薬品 医薬品, I調剤報酬明細 調剤報酬明細);
        /// <summary>
        /// 負担区分
        /// </summary>
        I負担区分 負担区分 { get; set; }

        /// <summary>
        /// 特定器材コード
        /// </summary>
        int 特定器材コード { get; set; }

        /// <summary>
        /// 使用量
        /// </summary>
        decimal 使用量 { get; set; }

        /// <summary>
        /// 単位コード
        /// </summary>
        単位コード? 単位コード { get; set; }

        /// <summary>
        /// 単価
        /// </summary>
        decimal? 単価 { get; set; }

        /// <summary>
        /// 予備1
        /// </summary>
        object 予備1 { get; }
    }
}
