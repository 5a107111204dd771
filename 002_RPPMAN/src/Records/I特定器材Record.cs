using System.ComponentModel;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 特定器具レコードを表すインターフェース
    /// </summary>
    public interface I特定器材Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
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
