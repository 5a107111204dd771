/*
 * Per-dispensing point calculation contract, linked back to its reception through 受付計算. It reports
 * whether 薬剤調製料 and 調剤管理料 are charged, the 加算料 lists counted for billing versus those used in
 * calculation, quantities before and after aggregation, and the same-drug group with its priority
 * orderings.
 */
using RPPMAN.Enums;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RPPMAN.ModelInterfaces.点数計算
{
    public interface I調剤全点数計算 : I調剤点数計算Base, I調剤計算<int>
    {
        bool Is薬剤調製料算定 { get; }
        bool Is調剤管理料算定 { get; }
        int? 一包化日数 { get; }
        /// <summary>
        /// The 調剤管理料 算定区分 is nullable, while the 薬剤調製料 one below is always set.
        /// </summary>
        算定区分コード? 調剤管理料_算定区分_算定分 { get; }
        算定区分コード 薬剤調製料_算定区分_算定分 { get; }
        IEnumerable<I加算料> 加算料List_算定分 { get; }
        IEnumerable<I加算料> 加算料List_計算上 { get; }
        IEnumerable<I加算料> 調剤管理料加算List_算定分 { get; }
        剤形コード 剤形_算定 { get; }
        int Get加算料対象数量(I加算料 加算料);
        int Get加算料対象数量_前回まで(I加算料 加算料);

        int 日数_合算前 { get; }


        /// <summary>
        /// 所定の調剤行為を、時間外1号(時間内の場合は時間外加算0)の点数で行われたものとみなした場合の点数
        /// </summary>
        int 時間外基本点数 { get; }
        int 薬剤調製料点数_計算上 { get; }
        
        int 薬剤調製料算定基準点数 { get; }
        /// <summary>
        /// 調剤数量の合算後の薬剤調製料算定先
        /// </summary>
        I処方 薬剤調製料_合算算定先 { get; }
        /// <summary>
        /// 調剤管理料の基準点数(有効成分同一性と剤形の同一性を同時に満たさないもの)
        /// </summary>
        int 調剤管理料算定基準点数 { get; }

        IEnumerable<I調剤> 同一剤List { get; }

        ReadOnlyCollection<I調剤> 同一剤List_薬剤調製料算定優先順 { get; }

        I調剤 同一剤のうち薬剤調製料最優先調剤 { get; }

        I処方 薬剤調製料_同一有効成分剤形算定先 { get; }

        I調剤 同一剤のうち調剤管理料最優先調剤 { get; }

        int 調剤数量_今回まで { get; }

        /// <summary>
        /// Only this quantity is nullable; 前回まで, 今回まで, 合算前 and 合算後 are always integers.
        /// </summary>
        int? 調剤数量_全体日数 { get; }

        int 調剤数量_前回まで { get; }
        int 調剤数量_合算前 { get; }
        int 調剤数量_合算後 { get; }


        /// <summary>
        /// Back-reference to the reception-wide calculation, which exposes 全調剤 and the reception
        /// priority orders.
        /// </summary>
        I受付全点数計算 受付計算 { get; }

        string 加算料内訳 { get; }

        string 調剤管理料内訳 { get; }

    }
}
