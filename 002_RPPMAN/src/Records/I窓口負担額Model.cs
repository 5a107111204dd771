using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 窓口負担額レコードを表すインターフェース
    /// </summary>
    public interface I窓口負担額Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {

        /// <summary>
        /// Calculates the copayment row from the whole statement; the parameter is named as a
        /// receipt but typed as the statement, so callers pass the statement. Apart from the
        /// copayment category, every field on this type is a read-only reserved slot, so this
        /// category is the only value that can be edited or calculated here.
        /// </summary>
        void Calc窓口負担額(I調剤報酬明細 受付);

        /// <summary>
        /// 窓口負担額区分
        /// </summary>
        窓口負担額区分コード 窓口負担額区分 { get; set; }
        /// <summary>
        /// 予備1
        /// </summary>
        object 予備1 { get; }

        /// <summary>
        /// 予備2
        /// </summary>
        object 予備2 { get; }

        /// <summary>
        /// 予備3
        /// </summary>
        object 予備3 { get; }

        /// <summary>
        /// 予備4
        /// </summary>
        object 予備4 { get; }

        /// <summary>
        /// 予備5
        /// </summary>
        object 予備5 { get; }

        /// <summary>
        /// 予備6
        /// </summary>
        object 予備6 { get; }

        /// <summary>
        /// 予備7
        /// </summary>
        object 予備7 { get; }

        /// <summary>
        /// 予備8
        /// </summary>
        object 予備8 { get; }

        /// <summary>
        /// 予備9
        /// </summary>
        object 予備9 { get; }

        /// <summary>
        /// 予備10
        /// </summary>
        object 予備10 { get; }

        /// <summary>
        /// 予備11
        /// </summary>
        object 予備11 { get; }

        /// <summary>
        /// 予備12
        /// </summary>
        object 予備12 { get; }

        /// <summary>
        /// 予備13
        /// </summary>
        object 予備13 { get; }

        /// <summary>
        /// 予備14
        /// </summary>
        object 予備14 { get; }

        /// <summary>
        /// 予備15
        /// </summary>
        object 予備15 { get; }

        /// <summary>
        /// 予備16
        /// </summary>
        object 予備16 { get; }

        /// <summary>
        /// 予備17
        /// </summary>
        object 予備17 { get; }

        /// <summary>
        /// 予備18
        /// </summary>
        object 予備18 { get; }

        /// <summary>
        /// 予備19
        /// </summary>
        object 予備19 { get; }

        /// <summary>
        /// 予備20
        /// </summary>
        object 予備20 { get; }

        /// <summary>
        /// 予備21
        /// </summary>
        object 予備21 { get; }

        /// <summary>
        /// 予備22
        /// </summary>
        object 予備22 { get; }

        /// <summary>
        /// 予備23
        /// </summary>
        object 予備23 { get; }

        /// <summary>
        /// 予備24
        /// </summary>
        object 予備24 { get; }

        /// <summary>
        /// 予備25
        /// </summary>
        object 予備25 { get; }

        /// <summary>
        /// 予備26
        /// </summary>
        object 予備26 { get; }

        /// <summary>
        /// 予備27
        /// </summary>
        object 予備27 { get; }

        /// <summary>
        /// 予備28
        /// </summary>
        object 予備28 { get; }

        /// <summary>
        /// 予備29
        /// </summary>
        object 予備29 { get; }

        /// <summary>
        /// 予備30
        /// </summary>
        object 予備30 { get; }

        /// <summary>
        /// 予備31
        /// </summary>
        object 予備31 { get; }
    }
}
