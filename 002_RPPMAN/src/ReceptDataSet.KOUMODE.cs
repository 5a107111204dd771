using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Models;

namespace RPPMAN
{
    public partial class ReceptDataSet
    {
        /// <summary>
        /// One month of 後発医薬品調剤体制加算: enabled is the 加算 (or 減算) claimed in year_month, chosen
        /// from the 後発医薬品 share of the three months before it.
        /// </summary>
        partial class KOUMODERow
        {
            // The values of enabled. -1 is the "yes" of the former yes/no column (ModifyKOUMODE),
            // from the time when there was a single 加算.
            private const int 旧加算あり = -1;
            private const int なし = 0;
            private const int 加算1 = 1;
            private const int 加算2 = 2;
            private const int 加算3 = 3;
            private const int 減算 = 4;

            /// <summary>
            /// The share of 後発医薬品 (後発品数量 / 対象数量); null until Calc has run.
            /// </summary>
            public double? CalcedRate { get; private set; }

            /// <summary>
            /// The cut-off share (対象数量 / 全数量); null until Calc has run.
            /// </summary>
            public double? 対象割合 { get; private set; }

            public double? 後発品数量 { get; private set; }

            public double? 対象数量 { get; private set; }

            public double? 全数量 { get; private set; }

            /// <summary>
            /// The code of the 加算 that enabled stands for in this month.
            /// </summary>
            public Enums.調剤基本料加算コード Code => EnabledToCode(enabled, year_month);

            /// <summary>
            /// Works out the quantities of the three months before year_month.
            /// </summary>
            public void Calc(I後発品割合Errors errors)
            {
                var result = C後発品割合.Create(year_month).Calc(errors);
                後発品数量 = result.後発品数量;
                対象数量 = result.対象数量;
                全数量 = result.全数量;
                対象割合 = result.対象割合;
                CalcedRate = result.Rate;
            }

            /// <summary>
            /// The enabled value that the shares reach in this month (Calc runs first when it has not).
            /// The shares are cut to four decimals, so a line not reached is never taken as reached.
            /// </summary>
            public int CalcEnabled(I後発品割合Errors errors)
            {
                if (CalcedRate == null)
                {
                    Calc(errors);
                }
                if (対象数量 == 0)
                {
                    return なし;
                }
                var rate = Math.Floor(CalcedRate.Value * 10000) / 10000;
                var cutoff = Math.Floor(対象割合.Value * 10000) / 10000;
                var lines = Get加算Lines(year_month);
                if (!Isカットオフ(year_month) || cutoff >= 0.5)
                {
                    for (int i = lines.Length - 1; i >= 0; i--)
                    {
                        if (rate >= lines[i])
                        {
                            return 加算1 + i;
                        }
                    }
                }
                var line減算 = Get減算Line(year_month);
                if (line減算 != null && rate <= line減算.Value)
                {
                    return 減算;
                }
                return なし;
            }

            /// <summary>
            /// The choices of this month: なし, the 加算 the month has, and 減算 where there is one.
            /// </summary>
            public List<C選択肢<int>> Get選択肢List()
            {
                var list = new List<C選択肢<int>> { new C選択肢<int>(なし, "なし") };
                for (int i = 0; i < Get加算Lines(year_month).Length; i++)
                {
                    list.Add(new C選択肢<int>(加算1 + i, "加算" + (i + 1)));
                }
                if (Get減算Line(year_month) != null)
                {
                    list.Add(new C選択肢<int>(減算, "減算"));
                }
                if (enabled == 旧加算あり)
                {
                    list.Add(new C選択肢<int>(旧加算あり, "加算"));
                }
                return list;
            }

            /// <summary>
            /// Every choice of any month.
            /// </summary>
            public static List<C選択肢<int>> Get全選択肢List()
            {
                return new List<C選択肢<int>>
                {
                    new C選択肢<int>(なし, "なし"),
                    new C選択肢<int>(加算1, "加算1"),
                    new C選択肢<int>(加算2, "加算2"),
                    new C選択肢<int>(加算3, "加算3"),
                    new C選択肢<int>(減算, "減算"),
                    new C選択肢<int>(旧加算あり, "加算"),
                };
            }

            /// <summary>
            /// The 調剤基本料 加算 code of an enabled value in the given month.
            /// </summary>
            public static Enums.調剤基本料加算コード EnabledToCode(int enabled, DateTime year_month)
            {
                switch (enabled)
                {
                    case 旧加算あり:
                    case 加算1:
                        return Enums.調剤基本料加算コード.後発医薬品調剤体制加算１;
                    case 加算2:
                        return Enums.調剤基本料加算コード.後発医薬品調剤体制加算２;
                    case 加算3:
                        return year_month >= new DateTime(2018, 4, 1)
                            ? Enums.調剤基本料加算コード.後発医薬品調剤体制加算３
                            : Enums.調剤基本料加算コード.後発医薬品調剤体制加算３_旧コード;
                    case 減算:
                        return Enums.調剤基本料加算コード.調剤基本料減算_後発医薬品減算;
                    default:
                        return default(Enums.調剤基本料加算コード);
                }
            }

            /// <summary>
            /// The shares that 加算1, 2 (and 3) need in the month, by the revision in force.
            /// </summary>
            private static double[] Get加算Lines(DateTime year_month)
            {
                if (year_month >= new DateTime(2022, 4, 1)) return new[] { 0.80, 0.85, 0.90 };
                if (year_month >= new DateTime(2018, 4, 1)) return new[] { 0.75, 0.80, 0.85 };
                if (year_month >= new DateTime(2016, 4, 1)) return new[] { 0.65, 0.75 };
                if (year_month >= new DateTime(2014, 4, 1)) return new[] { 0.55, 0.65 };
                if (year_month >= new DateTime(2012, 4, 1)) return new[] { 0.22, 0.30, 0.35 };
                if (year_month >= new DateTime(2010, 4, 1)) return new[] { 0.20, 0.25, 0.30 };
                return new[] { 0.30 };
            }

            /// <summary>
            /// The share at or below which 調剤基本料 is reduced (減算); null before there was one.
            /// </summary>
            private static double? Get減算Line(DateTime year_month)
            {
                if (year_month >= new DateTime(2022, 4, 1)) return 0.50;
                if (year_month >= new DateTime(2020, 4, 1)) return 0.40;
                if (year_month >= new DateTime(2018, 4, 1)) return 0.20;
                return null;
            }

            /// <summary>
            /// Since 2014 a 加算 also needs the cut-off share (対象割合) of at least 50%.
            /// </summary>
            private static bool Isカットオフ(DateTime year_month)
            {
                return year_month >= new DateTime(2014, 4, 1);
            }
        }
    }
}
