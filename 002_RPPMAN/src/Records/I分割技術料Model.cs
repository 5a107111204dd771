using System;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Records
{
    /// <summary>
    /// Holds one split-dispensing fee record. The point fields pair 分割対象点数 with 分割後点数 for insurance
    /// and for 公費1 to 公費4, and each may be null. In the Calc column mapping, VB6 column 13 is
    /// zero-based column 9 and 33 is 29. The offset is four throughout, with columns stepping by
    /// two.
    /// </summary>
    public interface I分割技術料Model : IReceptModelBase
    {
        /// <summary>
        /// VB6では GetItem{I分割技術料Record}() と ColumnNoをやりくり計算して入出力する
        ///     VB6の列番号13,15,17,19,21,23,25,27,29,31,33は
        ///     システム上の0オリジン列番号（9,11,13,15,17,19,21,23,25,27,29）
        ///     エクセルにエクスポートした場合の1オリジン列番号（列1がA1,B1,C1...）に+1した番号）
        /// </summary>
        /// <param name="受付"></param>
        /// <param name="調剤報酬明細"></param>
        /// <param name="処方せん受付回"></param>
        void Calc(I受付 受付, I調剤報酬明細 調剤報酬明細, int 処方せん受付回);

        /// <summary>
        /// ３１．医師番号を取得および設定します
        /// </summary>
        string 医師番号 { get; set; }

        /// <summary>
        /// ３２．処方月日を取得および設定します
        /// </summary>
        DateTime 処方月日 { get; set; }

        /// <summary>
        /// ３３．調剤月日を取得および設定します
        /// </summary>
        DateTime 調剤月日 { get; set; }

        /// <summary>
        /// ３４．処方せん受付回を取得および設定します
        /// </summary>
        int 処方せん受付回 { get; set; }

        /// <summary>
        /// ３５．分割指示回数を取得および設定します
        /// </summary>
        int 分割指示回数 { get; set; }

        /// <summary>
        /// ３６．保険_分割対象点数
        /// </summary>
        int? 保険_分割対象点数 { get; set; }

        /// <summary>
        /// ３７．保険_分割後点数
        /// </summary>
        int? 保険_分割後点数 { get; set; }

        /// <summary>
        /// ３８．公費1_分割対象点数
        /// </summary>
        int? 公費1_分割対象点数 { get; set; }

        /// <summary>
        /// ３９．公費1_分割後点数
        /// </summary>
        int? 公費1_分割後点数 { get; set; }

        /// <summary>
        /// ３６．公費2_分割対象点数
        /// </summary>
        int? 公費2_分割対象点数 { get; set; }

        /// <summary>
        /// ３７．公費2_分割後点数
        /// </summary>
        int? 公費2_分割後点数 { get; set; }

        /// <summary>
        /// ３８．公費3_分割対象点数
        /// </summary>
        int? 公費3_分割対象点数 { get; set; }

        /// <summary>
        /// ３９．公費3_分割後点数
        /// </summary>
        int? 公費3_分割後点数 { get; set; }

        /// <summary>
        /// ３８．公費4_分割対象点数
        /// </summary>
        int? 公費4_分割対象点数 { get; set; }

        /// <summary>
        /// ３９．公費4_分割後点数
        /// </summary>
        int? 公費4_分割後点数 { get; set; }
    }
}
