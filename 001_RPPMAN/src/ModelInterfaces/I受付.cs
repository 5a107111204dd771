/*
 * Defines the reception model at the centre of the hierarchy. It belongs to an I患者, holds I処方せん
 * children and exposes get-only calculators for total points, insurance-only points and the
 * receipt, insurance, public-fund and patient burden amounts. Many members take the 公的負担 list or a
 * single I公的負担 and answer for that burden holder. ResetCalc and 薬価更新 are the calls for resetting
 * the calculations and refreshing prices, and 同一内容で新規作成 produces a copy.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces; 
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RPPMAN.ModelInterfaces
{
    public interface I受付: ICompositeModelBase<IRPPSTMHISTRow, IRPPSTMBYOINRow, I処方せん>, IUseDefaultTypeConverter, IPersonModelBase, IComparable<I受付>
    {
        int ID { get; }
        DateTime 調剤日 { get; set; }
        時間加算区分コード 受付時間区分 { get; set; }
        BindingList<I摘要> 摘要List { get; }
        int 患者負担金額_入力値 { get; set; }
        コメントコード 先発理由Code { get; set; }
        string 先発理由Text { get; set; }
        /// <summary>
        /// 時間加算日時 is nullable, so a reception may carry no time-addition timestamp.
        /// </summary>
        DateTime? 時間加算日時 { get; set; }
        I調剤行為マスター 調剤基本料 { get; }
        /// <summary>
        /// Every calculator property is get-only, so the implementation supplies these objects and
        /// callers reach the amounts through them.
        /// </summary>
        I受付レセプト一部負担金額計算 レセプト一部負担金額計算 { get; }
        I受付患者負担金額計算 患者負担金額計算 { get; }
        I受付国公費一部負担金額計算 国公費一部負担金額計算 { get; }
        I受付全点数計算 全点数計算 { get; }
        I受付保険一部負担金額計算 保険一部負担金額計算 { get; }
        I患者 患者 { get; }
        I受付保険単独分点数計算 保険単独分点数計算 { get; }

        int 基準調剤種別 { get; set; }
        調剤基本料加算コード 後発医薬品調剤体制 { get; set; }
        int 合計金額 { get; }
        ReadOnlyCollection<I薬学管理料> 薬学管理料List { get; }
        服薬管理指導料種別 服薬管理指導料種別 { get; }
        string NsipsCode { get; set; }
        /// <summary>
        /// Children is a BindingList, so adding or removing an I処方せん raises list-change
        /// notifications for any bound view.
        /// </summary>
        BindingList<I処方せん> Children { get; }
        I摘要 New摘要();
        int Get合計点数(I公的負担 公的負担);
        /// <summary>
        /// The return type is nullable, so null is a normal result here.
        /// </summary>
        包括管理料等コード? 包括管理料等();
        DateTime Get前回使用日(string knpplus);
        IEnumerable<I受付> Get最近の受付List();
        void ResetCalc();

        int 前回までの月内居宅療養管理指導回数();
        void 薬価更新();
        bool Has居宅療養管理指導();
        I摘要 Find摘要(IRPPSTMTEKIYOURow tekiyou);

        IEnumerable<I調剤> Get全調剤_自動生成込み();

        IEnumerable<I調剤> Get全調剤();
        bool Is先発理由摘要が必要();
        int Get服薬期間();
        int? Get分割指示回数();
        IEnumerable<I公的負担> Get調剤基本料_負担者(IEnumerable<I公的負担> 公的負担List);
        DateTime 前回居宅療養管理指導日();
        IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List, Predicate<I公費> pred);
        I受付負担者別点数計算 Get負担者別点数計算(I公的負担 負担者);
        IEnumerable<I公的負担> GetAny調剤負担者(IEnumerable<I公的負担> 公的負担List);
        bool Is同一医療機関(I受付 other);
        IEnumerable<I医薬品> Get全医薬品();
        /// <summary>
        /// The getter and setter pair reads and writes a count for each 薬学管理料Types value.
        /// </summary>
        int Get薬学管理料回数(薬学管理料Types type);
        void Set薬学管理料回数(薬学管理料Types type, int 回数);
        DateTime Get前回調剤日(I薬価基準コード 薬価基準);
        bool Has相互作用();
        IEnumerable<I相互作用> Get全相互作用();
        bool Is公費上限額入力が必要();
        bool Is受付回数にカウント(I公的負担 公的負担);
        I受付 同一内容で新規作成();
        string Get先発理由簡略Text();
        bool Is後期高齢者点数適用();
        string Get薬学管理料記号(薬学管理料Types type);
        IEnumerable<I公的負担> 公費上限金額対象();
        /// <summary>
        /// MEDMAS and MEDDOC give direct data-table access alongside the model properties.
        /// </summary>
        IMEDMASDataTable MEDMAS { get; }
        IMEDDOCDataTable MEDDOC { get; }
    }
}
