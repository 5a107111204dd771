using System.ComponentModel;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 医薬品レコードを表すインターフェース
    /// </summary>
    public interface I医薬品Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
        /// <summary>
        /// 負担区分
        /// </summary>
        I負担区分 負担区分 { get; set; }

        /// <summary>
        /// 医薬品コード
        /// </summary>
        int 医薬品コード { get; set; }

        /// <summary>
        /// 使用量
        /// </summary>
        decimal 使用量 { get; set; }

        /// <summary>
        /// 予備1
        /// </summary>
        object 予備1 { get; }

        /// <summary>
        /// 予備2
        /// </summary>
        object 予備2 { get; }

        /// <summary>
        /// 混合区分 コード
        /// </summary>
        混合区分コード? 混合区分_コード { get; set; }

        /// <summary>
        /// 混合区分 枝
        /// </summary>
        int? 混合区分_枝 { get; set; }

        /// <summary>
        /// 配合不適区分
        /// </summary>
        int? 配合不適区分 { get; set; }

        /// <summary>
        /// 一回用量
        /// </summary>
        decimal? 一回用量 { get; set; }
    }
}
