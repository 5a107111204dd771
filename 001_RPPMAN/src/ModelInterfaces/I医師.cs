/*
 * Declares a doctor model read from IRPPSTMBYOINRow data and its key type; both are comparable.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface I医師: IModelBase<IRPPSTMBYOINRow>, IComparable<I医師>
    {
        I医師PrimaryKey ID { get; }
        string フリガナ { get; set; }
        string 氏名 { get; set; }
        string 診療科コード { get; set; }
        string 診療科名 { get; set; }
    }
    /// <summary>
    /// The key holds two settable ints, medcode and doccode, and has its own
    /// IComparable&lt;I医師PrimaryKey&gt;.
    /// </summary>
    public interface I医師PrimaryKey: IComparable<I医師PrimaryKey>, IUseDefaultTypeConverter
    {
        int medcode { get; set; }
        int doccode { get; set; }
    }
}
