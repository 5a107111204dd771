/*
 * Receipt print document that keeps the calculation-result layout of its base class and changes
 * only the page width (725) and the indent unit (DOS_PCPR_PRINTER).
 */
using System;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Enums;

namespace RPPMAN.Print
{
    class 領収書Document : 計算結果Document
    {
        protected override float PAGE_WIDTH { get { return 725; } }

        internal 領収書Document(I受付 受付, ReceptDataSet.PRINTRow[] template, 印刷日付種別Types 日付種別, DateTime ユーザー日付, int? 負担割合) : base(受付, template, 日付種別, ユーザー日付, 負担割合)
        {
        }

        protected override RPPPrintDocument.IndentUnits IndentUnit { get { return RPPPrintDocument.IndentUnits.DOS_PCPR_PRINTER; } }
    }
}
