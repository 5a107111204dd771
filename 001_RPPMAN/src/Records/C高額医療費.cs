/*
 * Picks the monthly self-pay cap for a person and computes it for a given medical cost. 自己負担限度額
 * returns null for dates before 2012-04-01. Otherwise it sends elderly recipients to 高齢者自己負担限度額
 * and others to 現役自己負担限度額. Both of those need an insurer in the person's public payer list and
 * send 法別12 public assistance to a low-income cap. Both then use the code from Get所得区分 to choose a
 * shared static limit or an entry of the period-keyed map. Is限度額半額 can then swap the result for a
 * halved copy, and the caller applies C自己負担限度額.Calc to the month's cost.
 */
using RPPMAN.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Records
{
    static public class C高額医療費
    {
        /// <summary>
        /// Tells Calc how cost above a threshold adds to the base limit: not at all, 1% of the
        /// excess, or 10% of the excess up to 超過分限度額.
        /// </summary>
        public enum 限度額超過分負担
        {
            なし,
            あり_1パーセント,
            あり_10パーセント,
        }

        /// <summary>
        /// Immutable, because the setters are private, so the static instances below can be handed
        /// to every caller and shared.
        /// </summary>
        public class C自己負担限度額
        {
            /// <summary>
            /// 超過分限度額 defaults to decimal.MaxValue, so only the 10% rule, the only one that reads
            /// it, has a real cap.
            /// </summary>
            public C自己負担限度額
                (decimal 限度額
                , 限度額超過分負担 超過分
                , decimal 超過分限度額 = decimal.MaxValue)
            {
                this.限度額 = 限度額;
                this.超過分 = 超過分;
                this.超過分限度額 = 超過分限度額;
            }

            public decimal 限度額 { get; private set; }
            public 限度額超過分負担 超過分 { get; private set; }
            public decimal 超過分限度額 { get; private set; }

            /// <summary>
            /// Returns the cap in yen for the month's total cost; the threshold is derived from 限度額
            /// itself, so a halved base also halves the threshold.
            /// </summary>
            public decimal Calc( int 医療費)
            {
                switch (超過分)
                {
                    case C高額医療費.限度額超過分負担.なし:
                        return 限度額;
                    case C高額医療費.限度額超過分負担.あり_1パーセント:
                        {
                            // The threshold is 10/3 of the base. For 80100 that is 267000, so a
                            // cost of 300000 gives 80100 + 33000 × 1% = 80430, and any cost up to
                            // 267000 gives 80100.
                            var 基準額 = 限度額 * 10 / 3;
                            if (医療費 <= 基準額) return 限度額;

                            return 限度額 + (医療費 - 基準額) * ((decimal)1 / 100);
                        }
                    case C高額医療費.限度額超過分負担.あり_10パーセント:
                        {
                            // The threshold is five times the base. For 6000 it is 30000: a cost
                            // of 100000 gives 6000 + 7000 = 13000, while 200000 gives 23000, which
                            // the next check caps to 超過分限度額 (18000).
                            var 基準額 = 限度額 * 10 / 2;
                            if (医療費 <= 基準額) return 限度額;

                            var 医療費超過分限度額 = 限度額 + (医療費 - 基準額) * ((decimal)1 / 10);

                            if (医療費超過分限度額 <= 超過分限度額) return 医療費超過分限度額;

                            return 超過分限度額;
                        }
                    default:
                        // Any new 限度額超過分負担 member needs a case here and in ToString, or both
                        // throw.
                        throw new NotImplementedException($"{超過分}に対する判定がありません");
                }
            }

            /// <summary>
            /// Renders, for example, "80,100円 (超過分 1%)". For the 10% rule it leads with the cap and
            /// puts the base inside, giving "18,000円 (6,000円 以上1割負担)".
            /// </summary>
            public override string ToString()
            {
                var result = $"{限度額:#,0}円 ";

                switch (超過分)
                {
                    case C高額医療費.限度額超過分負担.なし:
                        return result;
                    case C高額医療費.限度額超過分負担.あり_1パーセント:
                        return result + "(超過分 1%)";
                    case C高額医療費.限度額超過分負担.あり_10パーセント:
                        return $"{超過分限度額:#,0}円 ({result}以上1割負担)";
                    default:
                        throw new NotImplementedException();

                }
            }
        }

        /// <summary>
        /// The lookup methods return these instances directly rather than copies; 限度額半額 builds a
        /// new object, so halving never touches them.
        /// </summary>
        static readonly public C自己負担限度額 上位自己負担限度額 = new C自己負担限度額(
              150000
            , 限度額超過分負担.あり_1パーセント);

        static readonly public C自己負担限度額 一般自己負担限度額 = new C自己負担限度額(
              80100
            , 限度額超過分負担.あり_1パーセント);

        static readonly public C自己負担限度額 低所自己負担限度額 = new C自己負担限度額(
              35400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 上位多数回該当自己負担限度額 = new C自己負担限度額(
              83400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 一般多数回該当自己負担限度額 = new C自己負担限度額(
              44400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 低所多数回該当自己負担限度額 = new C自己負担限度額(
              24600
            , 限度額超過分負担.なし);

        /// <summary>
        /// 長 and 長２ are flat caps; 現役自己負担限度額 checks them before any 公費 or other income class, and
        /// 高齢者自己負担限度額 checks 長 the same way.
        /// </summary>
        static readonly public C自己負担限度額 長2自己負担限度額 = new C自己負担限度額(
              20000
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 長自己負担限度額 = new C自己負担限度額(
              10000
            , 限度額超過分負担.なし);

        /// <summary>
        /// Base 6000, 10% of cost above 30000, capped at 18000; only chosen for 区カ or 多カ with no 公費
        /// before 2025-10-01.
        /// </summary>
        static readonly public C自己負担限度額 後期高齢者2割配慮措置自己負担限度額
            = new C自己負担限度額(6000, 限度額超過分負担.あり_10パーセント, 18000);

        /// <summary>
        /// Elderly caps keyed by 時期, then by income code. Only the newest period holds 区 and 多
        /// codes, so in earlier periods those codes miss and the fallbacks in 高齢者自己負担限度額 apply. 上位,
        /// 一般 and 低所 exist in every period, which is why they are indexed without ContainsKey.
        /// </summary>
        static readonly public Dictionary<時期, Dictionary<レセプト特記事項コード, C自己負担限度額>> 高齢者自己負担限度額Map = new()
        {
            {
                時期.平成29年7月まで, new() {
                    {
                        レセプト特記事項コード.上位, new(44400, 限度額超過分負担.なし)
                    },
                    {
                        レセプト特記事項コード.一般, new(12000, 限度額超過分負担.なし)
                    },
                    {
                        レセプト特記事項コード.低所, new(8000, 限度額超過分負担.なし)
                    }
                }
            },
            {
                時期.平成29年8月から平成30年7月まで, new () {
                    {
                        レセプト特記事項コード.上位, new(57600, 限度額超過分負担.なし)
                    },
                    {
                        レセプト特記事項コード.一般, new(14000, 限度額超過分負担.なし)
                    },
                    {
                        レセプト特記事項コード.低所, new(8000, 限度額超過分負担.なし)
                    }
                }
            },
            {
                時期.平成30年8月から, new ()
                {
                    { レセプト特記事項コード.上位, new(252600, 限度額超過分負担.あり_1パーセント)},
                    { レセプト特記事項コード.一般, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.低所, new(8000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.区ア, new(252600, 限度額超過分負担.あり_1パーセント)},
                    { レセプト特記事項コード.区イ, new(167400, 限度額超過分負担.あり_1パーセント)},
                    { レセプト特記事項コード.区ウ, new(80100, 限度額超過分負担.あり_1パーセント)},
                    { レセプト特記事項コード.区エ, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.区オ, new(8000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.区カ, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.区キ, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多ア, new(140100, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多イ, new(93000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多ウ, new(44400, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多エ, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多オ, new(8000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多カ, new(18000, 限度額超過分負担.なし)},
                    { レセプト特記事項コード.多キ, new(18000, 限度額超過分負担.なし)}
                }
            }
        };

        /// <summary>
        /// Working-age caps for 区ア to 区オ. The 多 variants below are returned for explicit 多 codes or
        /// when 多数回該当 is set without 公費.
        /// </summary>
        static readonly public C自己負担限度額 区分ア自己負担限度額 = new C自己負担限度額(
             252600
            , 限度額超過分負担.あり_1パーセント);

        static readonly public C自己負担限度額 区分イ自己負担限度額 = new C自己負担限度額(
             167400
            , 限度額超過分負担.あり_1パーセント);

        static readonly public C自己負担限度額 区分ウ自己負担限度額 = new C自己負担限度額(
             80100
            , 限度額超過分負担.あり_1パーセント);

        static readonly public C自己負担限度額 区分エ自己負担限度額 = new C自己負担限度額(
             57600
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分オ自己負担限度額 = new C自己負担限度額(
             35400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分ア多数回該当自己負担限度額 = new C自己負担限度額(
             140100
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分イ多数回該当自己負担限度額 = new C自己負担限度額(
             93000
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分ウ多数回該当自己負担限度額 = new C自己負担限度額(
             44400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分エ多数回該当自己負担限度額 = new C自己負担限度額(
             44400
            , 限度額超過分負担.なし);

        static readonly public C自己負担限度額 区分オ多数回該当自己負担限度額 = new C自己負担限度額(
             24600
            , 限度額超過分負担.なし);



        /// <summary>
        /// Null passes through. Under the 10% rule only the cap is halved: 18000 becomes 9000 and
        /// the 6000 base stays. Otherwise the base is halved, so 80100 becomes 40050 and its 1%
        /// threshold drops to 133500; the cap reverts to the default decimal.MaxValue.
        /// </summary>
        static public C自己負担限度額 限度額半額(C自己負担限度額 calc)
        {
            if (calc == null) return null;

            if (calc.超過分 == 限度額超過分負担.あり_10パーセント)
            {
                return new C自己負担限度額(calc.限度額, calc.超過分, calc.超過分限度額 * ((decimal)5 / 10));
            }
            else
            {
                return new C自己負担限度額(calc.限度額 * ((decimal)5 / 10), calc.超過分);
            }
        }

        /// <summary>
        /// Keys of 高齢者自己負担限度額Map, chosen from 判定基準日 in 高齢者自己負担限度額.
        /// </summary>
        public enum 時期
        {
            平成29年7月まで,
            平成29年8月から平成30年7月まで,
            平成30年8月から,
        }

        /// <summary>
        /// Returns null when no insurer is present or no class matches, as well as for the early
        /// date; halving is applied after selection.
        /// </summary>
        static public C自己負担限度額 自己負担限度額(ModelInterfaces.IPersonModelBase person, ModelInterfaces.I公費 公費)
        {
            C自己負担限度額 calc = null;

            if (person.判定基準日 < new DateTime(2012, 4, 1))
            {
                //平成24年4月から  
                return null;
            }

            // Is高齢受給者 alone decides which of the two lookups runs; each checks for an insurer and
            // for public assistance on its own.
            if (person.Is高齢受給者())
            {
                calc = 高齢者自己負担限度額(person, 公費);

            }
            else
            {
                calc = 現役自己負担限度額(person, 公費);
            }

            // Applied after selection, so a 75th-birthday month or a 高半 note halves whichever cap
            // was chosen; null stays null.
            if (Is限度額半額(person))
            {
                return 限度額半額(calc);
            }

            return calc;
        }

        //合算
        static public C自己負担限度額 合算自己負担限度額(ModelInterfaces.IPersonModelBase person, ModelInterfaces.I公費 公費)
        {
            // 公費 is forwarded only for 区カ before 2025-10-01. Otherwise the lookup runs without 公費,
            // which skips the 公費-type branches and, on the working-age path, lets the 多数回該当 flag
            // count.
            if (Get所得区分(person) == レセプト特記事項コード.区カ 
                && person.判定基準日 < new DateTime(2025, 10, 1))
            {
                return 自己負担限度額(person, 公費);
            }

            return 自己負担限度額(person, null);
        }

        /// <summary>
        /// Checks in a fixed order: insurer present, public assistance, 長/長２, 公費 type, explicit 多
        /// codes, then the 多数回該当 flag, then the plain class; the first match wins.
        /// </summary>
        static C自己負担限度額 現役自己負担限度額(ModelInterfaces.IPersonModelBase person, ModelInterfaces.I公費 公費)
        {
            var 公的負担 = person.Get公的負担List();
            // Public programs alone, with no I保険者, give null, so no cap applies.
            if (!公的負担.Any(f => f is ModelInterfaces.I保険者))
            {
                //保険なし
                return null;
            }

            // 法別12 anywhere in the list gives the flat 35400 cap whatever the income code.
            if (公的負担.Any(f => f.Get種別() == 法別番号Types.公費_12_生活保護法１５条医療扶助))
            {
                return 低所自己負担限度額;
            }

            var 所得区分 = Get所得区分(person);

            if (所得区分 == レセプト特記事項コード.長)
            {
                return 長自己負担限度額;

            }
            else if (所得区分 == レセプト特記事項コード.長２)
            {
                return 長2自己負担限度額;

            }
            else
            {
                // Any 公費 other than 51, 52 or 54 forces the 一般 cap (80100 with 1%) regardless of
                // income code; those three fall through to class-based selection.
                if (公費 != null)
                {
                    switch (公費.Get種別())
                    {
                        case 法別番号Types.公費_51_措置入院者:
                        case 法別番号Types.公費_52_精神通院医療:
                        case 法別番号Types.公費_54_難病法:
                            break;
                        default:
                            return 一般自己負担限度額;
                    }
                }

                switch (所得区分)
                {
                    case レセプト特記事項コード.多上: return 上位多数回該当自己負担限度額;
                    case レセプト特記事項コード.多一: return 一般多数回該当自己負担限度額;
                    // 多低 maps to the repeat-case low-income limit 24600, as the flag path does
                    // for 低所.
                    case レセプト特記事項コード.多低: return 低所多数回該当自己負担限度額;
                    case レセプト特記事項コード.多ア: return 区分ア多数回該当自己負担限度額;
                    case レセプト特記事項コード.多イ: return 区分イ多数回該当自己負担限度額;
                    case レセプト特記事項コード.多ウ: return 区分ウ多数回該当自己負担限度額;
                    case レセプト特記事項コード.多エ: return 区分エ多数回該当自己負担限度額;
                    case レセプト特記事項コード.多オ: return 区分オ多数回該当自己負担限度額;
                    default:
                        // The 多数回該当 flag counts only when no 公費 is passed; with 公費 51 and the flag
                        // set, the plain cap is used.
                        if (person.多数回該当 && 公費 == null)
                        {
                            switch (所得区分)
                            {
                                case レセプト特記事項コード.上位: return 上位多数回該当自己負担限度額;
                                case レセプト特記事項コード.一般: return 一般多数回該当自己負担限度額;
                                case レセプト特記事項コード.低所: return 低所多数回該当自己負担限度額;
                                case レセプト特記事項コード.区ア: return 区分ア多数回該当自己負担限度額;
                                case レセプト特記事項コード.区イ: return 区分イ多数回該当自己負担限度額;
                                case レセプト特記事項コード.区ウ: return 区分ウ多数回該当自己負担限度額;
                                case レセプト特記事項コード.区エ: return 区分エ多数回該当自己負担限度額;
                                case レセプト特記事項コード.区オ: return 区分オ多数回該当自己負担限度額;
                                // Codes not listed, such as NONE, 区カ or 区キ, give null.
                                default: return null;

                            }

                        }
                        else
                        {
                            switch (所得区分)
                            {
                                case レセプト特記事項コード.上位: return 上位自己負担限度額;
                                case レセプト特記事項コード.一般: return 一般自己負担限度額;
                                case レセプト特記事項コード.低所: return 低所自己負担限度額;
                                case レセプト特記事項コード.区ア: return 区分ア自己負担限度額;
                                case レセプト特記事項コード.区イ: return 区分イ自己負担限度額;
                                case レセプト特記事項コード.区ウ: return 区分ウ自己負担限度額;
                                case レセプト特記事項コード.区エ: return 区分エ自己負担限度額;
                                case レセプト特記事項コード.区オ: return 区分オ自己負担限度額;
                                // NONE and elderly-only codes such as 区カ reach here and give null.
                                default: return null;

                            }
                        }
                }
            }
        }

        /// <summary>
        /// Uses the same insurer and public assistance checks as the working-age path, but the caps
        /// come from the map entries for the person's period.
        /// </summary>
        static C自己負担限度額 高齢者自己負担限度額(ModelInterfaces.IPersonModelBase person, ModelInterfaces.I公費 公費)
        {
            Dictionary<レセプト特記事項コード, C自己負担限度額> limitMap;

            // 判定基準日 is compared as a full DateTime, so 2017-08-01 at midnight already falls in the
            // second period.
            if (person.判定基準日 < new DateTime(2017, 8, 1))
            {
                //平成29年7月31日まで 
                limitMap = 高齢者自己負担限度額Map[時期.平成29年7月まで];
            }
            else if (person.判定基準日 < new DateTime(2018, 8, 1))
            {
                //平成29年8月1日から平成30年7月31日まで
                limitMap = 高齢者自己負担限度額Map[時期.平成29年8月から平成30年7月まで];
            }
            else
            {
                //平成30年8月から
                limitMap = 高齢者自己負担限度額Map[時期.平成30年8月から];
            }

            var 公的負担 = person.Get公的負担List();
            if (!公的負担.Any(f => f is ModelInterfaces.I保険者))
            {
                //保険なし
                return null;
            }

            if (公的負担.Any(f => f.Get種別() == 法別番号Types.公費_12_生活保護法１５条医療扶助))
            {
                // Public assistance takes the period's 低所 entry, which is 8000 in every period.
                return limitMap[レセプト特記事項コード.低所];
            }

            var 所得区分 = Get所得区分(person);

            // 長 returns the shared 10000 cap before 公費 is looked at. 長２ has no branch here and
            // falls through to the map lookups.
            if (所得区分 == レセプト特記事項コード.長)
            {
                return 長自己負担限度額;
            }
            else if (公費 != null)
            {
                // Under 公費, 区カ is treated as 区エ, so the 2割 consideration cap never applies with
                // 公費.
                if (所得区分 == レセプト特記事項コード.区カ)
                {
                    所得区分 = レセプト特記事項コード.区エ;
                }

                switch (公費.Get種別())
                {
                    case 法別番号Types.公費_51_措置入院者:
                    case 法別番号Types.公費_52_精神通院医療:
                    case 法別番号Types.公費_54_難病法:
                        // For 51, 52 and 54 an exact map entry wins; otherwise 上位 and 低所 use their
                        // base entries and every other code uses 一般. For example, 区ア before
                        // 2018-08-01 gets 一般 (12000 or 14000).
                        if (limitMap.ContainsKey(所得区分))
                        {
                            return limitMap[所得区分];
                        }
                        else
                        {
                            switch (所得区分)
                            {
                                case レセプト特記事項コード.上位: return limitMap[レセプト特記事項コード.上位];
                                case レセプト特記事項コード.低所: return limitMap[レセプト特記事項コード.低所];
                                default: return limitMap[レセプト特記事項コード.一般];
                            }
                        }
                    default:
                        return limitMap[レセプト特記事項コード.一般];
                }
            }
            else
            {
                // On or after 2025-10-01, 区カ resolves through the map to 18000 instead; 多カ does
                // the same.
                if ((所得区分 == レセプト特記事項コード.区カ || 所得区分 == レセプト特記事項コード.多カ) 
                    && person.判定基準日 < new DateTime(2025, 10, 1))
                {
                    return 後期高齢者2割配慮措置自己負担限度額;
                }

                // Fallback order when the code is not in the map: 現役並み gets 上位, then 低所, else 一般.
                // For example, 区ア in 2018-07 with 現役並み gives 57600.
                if (limitMap.ContainsKey(所得区分))
                {
                    return limitMap[所得区分];
                }

                if (person.Is現役並み所得者())
                {
                    return limitMap[レセプト特記事項コード.上位];
                }

                if (所得区分 == レセプト特記事項コード.低所)
                {
                    return limitMap[レセプト特記事項コード.低所];
                }

                return limitMap[レセプト特記事項コード.一般];
            }
        }

        /// <summary>
        /// 低所得者１/２ in 一部負担金区分 outranks any note and gives 低所. Null notes return NONE without the
        /// elderly automatic class; that class is used only when the notes exist but hold none of
        /// the listed codes.
        /// </summary>
        static レセプト特記事項コード Get所得区分(ModelInterfaces.IPersonModelBase person)
        {
            switch (person.一部負担金区分)
            {
                case 一部負担金区分コード.低所得者２:
                case 一部負担金区分コード.低所得者１:
                    return レセプト特記事項コード.低所;
            }

            var lst = person.レセプト特記事項;
            if (lst == null) return レセプト特記事項コード.NONE;

            // Array order is the priority: if the notes hold both 一般 and 区ア, 一般 is returned
            // because it comes first.
            foreach (レセプト特記事項コード f in new レセプト特記事項コード[]{
                レセプト特記事項コード.長,
                レセプト特記事項コード.長２,
                レセプト特記事項コード.上位,
                レセプト特記事項コード.一般,
                レセプト特記事項コード.低所,
                レセプト特記事項コード.多一,
                レセプト特記事項コード.多上,
                レセプト特記事項コード.多低,
                レセプト特記事項コード.区ア,
                レセプト特記事項コード.区イ,
                レセプト特記事項コード.区ウ,
                レセプト特記事項コード.区エ,
                レセプト特記事項コード.区オ,
                レセプト特記事項コード.区カ,
                レセプト特記事項コード.区キ,
                レセプト特記事項コード.多ア,
                レセプト特記事項コード.多イ,
                レセプト特記事項コード.多ウ,
                レセプト特記事項コード.多エ,
                レセプト特記事項コード.多オ,
                レセプト特記事項コード.多カ,
                レセプト特記事項コード.多キ,
            })
            {
                if (lst.Contains(f)) return f;
            }

            if (person.Is高齢受給者())
            {
                return Get高齢者自動所得区分(person);
            }

            return レセプト特記事項コード.NONE;
        }

        /// <summary>
        /// Tried in order: low income gives 区オ, 現役並み gives 区ア, 後期 2割 gives 区カ, other 後期 from
        /// 2022-10-01 give 区キ, and the rest 区エ. Through Get所得区分, low-income people already got 低所,
        /// so the 区オ branch is reached only by direct callers.
        /// </summary>
        static public レセプト特記事項コード Get高齢者自動所得区分(ModelInterfaces.IPersonModelBase person)
        {
            switch (person.一部負担金区分)
            {
                case 一部負担金区分コード.低所得者２:
                case 一部負担金区分コード.低所得者１:
                    return レセプト特記事項コード.区オ;
            }

            if (person.Is現役並み所得者())
            {
                return レセプト特記事項コード.区ア;
            }
            else if (person.Is後期高齢者窓口負担２割())
            {
                return レセプト特記事項コード.区カ;
            }
            else if (person.Is後期高齢者() && person.判定基準日 >= new DateTime(2022, 10, 1))
            {
                return レセプト特記事項コード.区キ;
            }
            else
            {
                return レセプト特記事項コード.区エ;
            }
        }

        /// <summary>
        /// A 75th-birthday month halves the cap even when the notes are null; otherwise only a 高半
        /// note does.
        /// </summary>
        static bool Is限度額半額(ModelInterfaces.IPersonModelBase person)
        {
            if (person.Is七十五歳到達月()) return true;

            var lst = person.レセプト特記事項;
            if (lst == null) return false;

            return lst.Contains(レセプト特記事項コード.高半);
        }
    }
}
