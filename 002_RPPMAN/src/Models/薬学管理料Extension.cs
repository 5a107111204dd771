/*
 * Resolves the receipt symbol and point value for pharmacy management fees. Get記号 gives certain
 * fee codes a fixed display symbol during date-bounded special cases and otherwise uses the action
 * master's symbol for that date. C薬学管理料 pairs a reception, a master entry and a count. It computes
 * points from the master with a few date-dependent fixed overrides and filters which public payers
 * the fee is charged to.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.Models
{
    public static class 薬学管理料Extension
    {
        public static string Get記号(this 薬学管理料コード code, DateTime 調剤日)
        {
            switch (code)
            {
                case 薬学管理料コード.地域支援体制加算:
                case 薬学管理料コード.連携強化加算:
                    // Both codes share one special case that shows the Ａ001 symbol for the
                    // revision in force on the dispensing date.
                    if (C調剤基本料加算.Is地域支援体制加算特例対象(調剤日))
                    {
                        return レセプト表示用記号コード.Ａ001.GetName(調剤日.Get改定());
                    }
                    break;
                case 薬学管理料コード.服用薬剤調整支援料２:
                case 薬学管理料コード.服用薬剤調整支援料１:
                    if (Is医療情報取得加算数字付(調剤日))
                    {
                        return レセプト表示用記号コード.処方箋受付元への情報提供料.GetName(調剤日.Get改定());
                    }
                    break;
            }
            return C調剤行為マスター.FromCode(code, 調剤日).Get記号();
        }

        internal static bool Is医療情報取得加算数字付(DateTime 調剤日)
        {
            // True only from the 令和6年度改定 revision up to the cutoff date in the code.
            return 調剤日.Get改定() >= 改定.令和6年度改定 && 調剤日 < new DateTime(2024, 12, 1);
        }
    }


    // 薬学管理料
    public class C薬学管理料 : I薬学管理料, IUseDefaultTypeConverter
    {
        private readonly I受付 受付;

        public C薬学管理料(I受付 受付, I調剤行為マスター 調剤行為, int 回数)
        {
            this.受付 = 受付;
            this.調剤行為 = 調剤行為;
            this.回数 = 回数;
        }
        public I調剤行為マスター 調剤行為 { get; }
        public int 回数 { get; }
        public 薬学管理料コード コード => (薬学管理料コード)調剤行為.調剤行為コード;
        public int 点数
        {
            get
            {
                // The fixed values returned here are not multiplied by 回数, unlike the master-based
                // result below.
                switch (コード)
                {
                    case 薬学管理料コード.乳幼児服薬支援加算２:
                    case 薬学管理料コード.乳幼児服薬支援加算３:
                        if (受付.調剤日 < new DateTime(2021, 10, 1))
                        {
                            return 12;
                        }
                        break;
                    case 薬学管理料コード.地域支援体制加算:
                    case 薬学管理料コード.連携強化加算:
                        if (C調剤基本料加算.Is地域支援体制加算特例対象(受付))
                        {
                            return 4;
                        }
                        break;
                }
                // The medication period is wrapped in Lazy so Get服薬期間 runs only if the master's
                // point rule asks for it.
                return 調剤行為.Get点数(new Lazy<int>(() => 受付.Get服薬期間())) * 回数;
            }
        }

        internal static IEnumerable<I公的負担> Get負担者(I受付 受付, IEnumerable<I公的負担> 公的負担List)
        {
            return 受付.Get負担者(公的負担List, 公費 => Is算定対象(受付, 公費));
        }
        public static bool Is算定対象(I受付 受付, I公費 公費)
        {
            // 公費 is cast to I公的負担, so any argument not implementing it throws
            // InvalidCastException.
            var 種別 = ((I公的負担)公費).Get種別();
            switch (種別)
            {
                case 法別番号Types.国の負担する療養及び入院時食事療養標準負担額の減額に係る公費負担医療:
                case 法別番号Types.国の負担する高齢者の医療の確保に関する法律の規定に基づく療養に係る公費負担医療:
                    return false;
                default:
                    // Tuberculosis care payers count only for dispensing dates before the cutoff;
                    // the two national payer types above never count, and every other type does.
                    if (種別 == 法別番号Types.感染症の予防及び感染症の患者に対する医療に関する法律の規定による結核患者の適正医療の給付)
                    {
                        return 受付.調剤日 < new DateTime(2023, 5, 8);
                    }
                    return true;
            }
        }

        public string 記号 => 薬学管理料Extension.Get記号(コード, 受付.調剤日);

    }
}
