/*
 * Insurer coverage as a public-burden entry. It holds insured-person numbers, income and age
 * flags, and an optional reduction kind, ratio and amount. Its methods derive the standard
 * co-payment ratio, the benefit ratio and the national special burden ratio.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface I保険者 : I公的負担
    {
        bool Is現役並み所得者 { get; set; }

        bool Is被保険者本人 { get; set; }

        bool Is高齢受給者 { get; set; }

        string 保険者番号 { get; set; }
        
        減免区分コード? 減免区分 { get; set; }
        
        int? 減免割合 { get; set; }
        
        int? 減免金額 { get; set; }
        
        string 被保険者証の番号 { get; set; }
        
        string 被保険者証の記号 { get; set; }
        
        string 枝番 { get; set; }

        decimal Get標準一部負担金の割合(DateTime 生年月日, DateTime 調剤年月);

        decimal Get給付割合(I調剤報酬明細 調剤報酬明細);

        decimal Get国庫特別負担割合(I調剤報酬明細 調剤報酬明細);
    }
}
