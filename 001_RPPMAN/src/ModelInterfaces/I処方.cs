/*
 * Declares a prescription model whose children are I医薬品 drugs, which exposes its owning I受付 and
 * can be ordered through IComparable<I処方>. Its price, burden-holder and comparison calls take the
 * dispensing date or the other I処方 as an argument.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.RecordInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I処方: ICompositeModelBase<IRPPSTMINFORow, IRPPSTMPHYRow, I医薬品>, IComparable<I処方>
    {
        decimal 一日に服用する回数 { get; }
        Enums.剤形コード 剤形 { get; set; }
        I用法 用法 { get; set; }
        IEnumerable<I医薬品> 医薬品List_同一処方欄にまとめられるものを含む { get; }
        Enums.剤判定Types 剤判定 { get; set; }
        int 投薬日数 { get; set; }
        System.ComponentModel.BindingList<Iコメント> コメントList { get; }
        System.ComponentModel.BindingList<I調剤> 調剤List { get; }
        Enums.薬剤料の算定単位Types Get薬剤料の算定単位(DateTime 調剤日);
        bool Is配合不適();
        IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List);
        bool Is合算あり();
        /// <summary>
        /// The caller supplies the predicate over I公的負担 sequences, so the caller chooses the test
        /// applied to burden sets.
        /// </summary>
        int Get単位薬剤料(Predicate<IEnumerable<I公的負担>> check);
        int Get選定療養単位薬剤料();
        void 薬価更新(DateTime 調剤日);
        bool Is継続();
        bool Is同一剤(I処方 処方);
        bool Is液剤を含む();
        I処方 Clone();
        I受付 Get受付();
    }
}
