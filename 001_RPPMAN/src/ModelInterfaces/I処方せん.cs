/*
 * Describes a prescription-form model whose children are I調剤 items, tied to an I医療機関, an I医師 and
 * an owning I受付.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I処方せん: ICompositeModelBase<IRPPSTMBYOINRow, IRPPSTMINFORow, I調剤>, IComparable<I処方せん>
    {
        I医療機関 医療機関 { get; set; }
        I医師 医師 { get; set; }
        DateTime 処方日 { get; set; }
        bool 後発品変更不可 { get; set; }

        Enums.指示種別コード 指示種別 { get; set; }
        int? 分割指示回数 { get; set; }
        int? 分割回 { get; set; }
        I受付 処方せん受付 { get; }
        IEnumerable<I調剤> Get調剤List_自動生成込み();
        /// <summary>
        /// 電子処方せんID is declared nullable, so callers must allow for null.
        /// </summary>
        string? 電子処方せんID { get; set; } 
        string 疑義照会結果 { get; set; }

        void 薬価更新(DateTime 調剤日);
        /// <summary>
        /// The destination I受付 is a parameter, so the copy can belong to a reception other than
        /// 処方せん受付.
        /// </summary>
        I処方せん 同一内容で新規作成(I受付 dest);
    }
}
