/*
 * Public-expense payer entry: payer and recipient numbers, an optional manual ratio, and queries
 * for national status, abbreviation and benefit ratio.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface I公費 : I公的負担
    {
        string 乳_障_母_傷 { get; set; }

        string 受給者番号 { get; set; }

        string 負担者番号 { get; set; }

        decimal? 手動割合 { get; set; }

        bool Is国公費();

        bool Is一部負担金額の出力が必要(改定 改定);

        string Get略称();

        decimal Get給付割合(bool is医療保険なし, DateTime 調剤日);
    }
}
