/*
 * Contract for reception-wide point calculation. It merges I受付点数計算Base with integer I受付計算 totals,
 * then adds reception-level flags, 一包化 data, the full dispensing list in two priority orders, the
 * 調剤基本料 adjustments, and text breakdowns.
 */
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// 受付点数計算には受付のすべての調剤に適用した計算が求められます
    /// </summary>
    public interface I受付全点数計算 : I受付点数計算Base, I受付計算<int>
    {

        bool Is日時が必要 { get; }
        bool Is時刻が必要 { get; }
        bool Is特記事項が必要 { get; }
        /// <summary>
        /// Non-nullable here, unlike the per-dispensing 一包化日数 in I調剤全点数計算, which is int?.
        /// </summary>
        int 一包化日数 { get; }
        IEnumerable<I調剤> 一包化調剤List { get; }
        bool Is一包化(int v);
        IEnumerable<I調剤> 全調剤 { get; }

        /// <summary>
        /// 病院で二剤目以降が12点となる順番で並んでいる処方一覧
        /// </summary>
        IEnumerable<I調剤> 全調剤_薬剤調製料算定優先順 { get; }

        /// <summary>
        /// 日数が長い処方から算定優先とする順に並んだ処方一覧
        /// </summary>
        IEnumerable<I調剤> 全調剤_調剤管理料算定優先順 { get; }
        bool 公費併用 { get; }
        /// <summary>
        /// 調剤基本料の加算料予算
        /// </summary>
        int 時間外加算基本点数_調剤基本料 { get; }
        /// <summary>
        /// 調剤基本料の減算基本点数
        /// </summary>
        int 減算基本点数_調剤基本料 { get; }
        /// <summary>
        /// 特定医療保険材料点数
        /// </summary>
        int 特定医療保険材料点数 { get; }
        string 調剤基本料内訳 { get; }
        string 加算料内訳 { get; }
    }
}
