/*
 * Shared integer base for reception point calculations, exposing 公的負担, 薬学管理料 and 調剤基本料加算 lists;
 * I受付負担金額計算Base links back to it through 点数計算.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RPPMAN.ModelInterfaces.点数計算
{
    public interface I受付点数計算Base : I受付計算<int>
    {
        bool Is医療保険なし { get; }
        I公的負担List 公的負担List { get; }
        ReadOnlyCollection<I薬学管理料> 薬学管理料List { get; }
        IEnumerable<I調剤基本料加算> 調剤基本料加算List { get; }
        bool Has調剤();
    }
}
