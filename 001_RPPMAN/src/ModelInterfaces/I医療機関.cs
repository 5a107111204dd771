/*
 * Exposes a medical institution model over IRPPSTMBYOINRow. Only ID is settable, and 点数表 and 都道府県
 * are nullable codes, so either may be absent.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface I医療機関: IModelBase<IRPPSTMBYOINRow>, IComparable<I医療機関>
    {
        string Fax { get; }
        int ID { get; set; }
        string Tel { get; }
        string フリガナ { get; }
        string 医療機関コード { get; }
        string 名称 { get; }
        string 郵便番号 { get; }
        string 所在地 { get; }
        点数表コード? 点数表 { get; }
        都道府県コード? 都道府県 { get; }
    }
}
