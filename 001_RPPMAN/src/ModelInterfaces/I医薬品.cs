/*
 * Describes one drug line inside an I処方, built over IRPPSTMPHYRow. It holds codes, quantities and
 * unit price, links to optional masters, and offers price and product lookups that depend on a
 * date.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I医薬品: IModelBase<IRPPSTMPHYRow>
    {
        int Code { get; set; }
        string YJコード { get; }
        bool Is一般名処方 { get; set; }
        bool Is後発品 { get; set; }
        bool Is混合 { get; }
        decimal 処方せんに記載の使用量 { get; set; }
        decimal 単位薬価 { get; set; }
        string 名称 { get; set; }
        単位コード? 数量単位 { get; set; }
        /// <summary>
        /// These three master links are nullable, so each one must be checked before use.
        /// </summary>
        I薬価基準コード? 薬価基準コード { get; }
        I医薬品マスター? 医薬品マスター { get; }
        I一般名処方マスタ? 一般名マスタ { get; }
        麻毒覚向コード 麻毒覚向 { get; set; }
        decimal 調剤報酬明細に出力する使用量 { get; }
        int 規格数量 { get; }
        形状Types 形状 { get; set; }
        int? 配合不適区分 { get; }
        decimal 一回分使用量 { get; }
        int 後発医薬品コード { get; set; }
        string 一般名 { get; set; }
        string 種別表記 { get; }
        string 数量単位略称 { get; }
        I処方 処方 { get; }
        /// <summary>
        /// The target I処方 is a parameter, so the copy can be attached to a prescription other than
        /// 処方.
        /// </summary>
        I医薬品 同一内容で新規作成(I処方 処方);
        IEnumerable<I公的負担> Get負担者();
        IEnumerable<I相互作用> Get相互作用List();
        decimal Get使用分薬価();
        decimal Get使用分選定療養薬価();
        混合区分コード? Get混合区分();

        /// <summary>
        /// 薬価更新 and the two product-info lookups below each take 調剤日, so their results depend on
        /// the date passed.
        /// </summary>
        void 薬価更新(DateTime 調剤日);

        bool Has相互作用();

        string Get先発品情報(DateTime 調剤日);

        string Get後発医薬品情報(DateTime 調剤日);
    }
}
