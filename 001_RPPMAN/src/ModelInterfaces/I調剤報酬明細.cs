/*
 * Defines the billing statement for one patient: Load takes the I患者 and I医療機関, and Add takes each
 * I受付. The other members read back totals, lists, numbering and many sort keys, and IComparable
 * lets statements be ordered.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.RecordInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I調剤報酬明細: IComparable<I調剤報酬明細>, IUseDefaultTypeConverter
    {
        IEnumerable<I受付> 処方せん受付List { get; }
        DateTime 患者生年月日 { get; }
        I患者 患者 { get; }
        string 患者氏名 { get; }
        IModelSet ModelSet { get; }
        int 主保険合計点数 { get; }
        IEnumerable<I処方> 処方List { get; }
        IEnumerable<I医師> 医師List { get; }
        I医療機関 医療機関 { get; }
        string 患者フリガナ { get; }
        男女区分コード 患者性別 { get; }
        本人_家族コード Get本人_家族();
        DateTime Get調剤年月();
        IEnumerable<I公的負担> Get公的負担List();
        審査支払機関コード Get提出先();
        保険種別Order Get保険種別Order();
        社保レセプト種別Order Get社保レセプト種別Order();
        国保Order Get国保Order();
        所在地Order Get所在地Order();
        string Get保険者Order();
        国保2Order Get国保2Order();
        国保レセプト種別Order Get国保レセプト種別Order();
        退職者レセプト種別Order Get退職者レセプト種別Order();
        国保公費Order Get国保公費Order();
        /// <summary>
        /// These numbering calls map a reception, doctor or prescription to its number within this
        /// statement.
        /// </summary>
        int Get処方せん受付回(I受付 処方せん受付);
        int Get医師番号(I医師 医師);
        void Add(I受付 受付);
        void Load(I患者 患者, I医療機関 医療機関);
        bool Contains(I調剤 調剤);
        int Getレセプト件数();
        Iレセプト種別 Getレセプト種別();
        int Get処方番号(I処方 処方);
        int Get受付回数(I公的負担 公的負担);
        /// <summary>
        /// Get給付割合 returns int?, so a statement may have no benefit ratio.
        /// </summary>
        int? Get給付割合();
        string Get麻薬免許番号();
    }
}
