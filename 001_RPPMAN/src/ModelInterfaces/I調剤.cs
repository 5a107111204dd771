/*
 * Defines one dispensing item over IRPPSTMINFORow, linked upward to its I処方, its I処方せん and,
 * through Get受付, to the reception. It carries quantities, dates, split-dispensing data and
 * preparation days, has per-item point and burden calculators like those on I受付, and picks which
 * I公的負担 entries pay each charge. 分割調剤_前回 refers to an earlier I調剤, so split dispensing links items
 * back one step at a time.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I調剤: IModelBase<IRPPSTMINFORow>, IComparable<I調剤>
    {
        I処方 処方 { get; set; }
        int 処方せん上の数量 { get; set; }
        string 印刷用メモ { get; set; }
        int 調剤数量_入力値 { get; }
        DateTime 調剤日 { get; set; }
        /// <summary>
        /// The split-dispensing division and kind are nullable, so either may be absent.
        /// </summary>
        int? 分割調剤_分割区分 { get; set; }
        分割調剤種類コード? 分割調剤_種類 { get; set; }
        I調剤 分割調剤_前回 { get; set; }
        加算料コード? 製剤 { get; set; }
        int 全体日数 { get; set; }
        int 製剤日数 { get; set; }
        bool 公費併用 { get; }
        string 管理用メモ { get; set; }
        I処方せん 処方せん { get; }
        I調剤全点数計算 全点数計算 { get; }
        I調剤負担金額計算Base レセプト一部負担金額計算 { get; }
        I調剤負担金額計算Base 保険一部負担金額計算 { get; }
        I調剤負担金額計算Base 国公費一部負担金額計算 { get; }
        I調剤負担金額計算Base 患者負担金額計算 { get; }
        I調剤保険単独分点数計算 保険単独分点数計算 { get; }
        I受付 Get受付();
        bool Is医薬品を同一処方欄にまとめられる(I調剤 other調剤);
        IEnumerable<I公的負担> Get薬剤調製料_負担者(IEnumerable<I公的負担> enumerable);
        IEnumerable<I公的負担> Get薬剤料_負担者(IEnumerable<I公的負担> enumerable);
        薬剤調製料コード? Get薬剤調製料_コード();
        I公費 Get公費(int v);
        bool Is算定可能数判定において同一種別扱い(I調剤 other_調剤);

        void 薬価更新(DateTime 調剤日);
        混合区分コード? Get混合区分();

        void ResetCalc();
        string Get数量単位();

        /// <summary>
        /// Clone takes no destination, while 同一内容で新規作成 takes the I処方せん the new item belongs to.
        /// </summary>
        I調剤 Clone();
        I調剤 同一内容で新規作成(I処方せん dest);
        bool Is同一剤のうちこの調剤で薬剤調製料算定(I加算料 加算料);
        I調剤負担者別点数計算 Get負担者別点数計算(I公的負担 対象負担者);
        /// <summary>
        /// Both 算定先No lookups take the I調剤報酬明細 being billed. This one returns a plain int, while
        /// the 調剤管理料 variant returns int? and may give null.
        /// </summary>
        int Get薬剤調製料_算定先No(I調剤報酬明細 調剤報酬明細);
        bool Is負担対象(I公的負担 対象負担者);
        公費除外Flags 公費除外 { get; set; }
        int Get公費数();
        IEnumerable<I公的負担> Get負担者();
        IEnumerable<I公的負担> Get調剤管理料_負担者(IEnumerable<I公的負担> enumerable);
        薬学管理料コード? Get調剤管理料_コード();
        int? Get調剤管理料_算定先No(I調剤報酬明細 調剤報酬明細);
    }
}
