/*
 * Classifies a reception into a receipt category made of three values: the insurance kind, the
 * number of payers counted, and the insured-person, family or age class. The constructor taking 受付
 * derives all three from the reception's payer list, using the first insurer found, or none when
 * only public-expense payers remain. The static helpers can also be called on their own. Instances
 * are immutable and compare by value on the three fields, so they can serve as grouping or
 * dictionary keys. Get提出先 separately picks which review and payment body a claim goes to.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models
{
    public class Cレセプト種別 : Iレセプト種別
    {
        private readonly 保険種別1コード m_保険種別1;
        private readonly int m_公的負担者数;
        private readonly 本人_家族コード m_本人_家族;
        public 保険種別1コード 保険種別1 { get => m_保険種別1; }
        public int 公的負担者数 { get => m_公的負担者数; }
        public 本人_家族コード 本人_家族 { get => m_本人_家族; }
        
        public Cレセプト種別(保険種別1コード 保険種別1, int 公的負担者数, 本人_家族コード 本人_家族)
        {
            m_保険種別1 = 保険種別1;
            m_公的負担者数 = 公的負担者数;
            m_本人_家族 = 本人_家族;
        }


        public Cレセプト種別(I受付 受付)
        {
            // Public-expense entries with an empty 負担者番号 are dropped, so they neither count toward
            // 公的負担者数 nor affect the other values. The sequence is lazy and is enumerated once for
            // OfType and again for Count.
            var 公的負担List = Get公的負担List(受付);
            // Only the first insurer is used; with none, 保険 is null and the helpers return 公費 and
            // 本人.
            var 保険 = 公的負担List.OfType<I保険者>().FirstOrDefault();
            m_保険種別1 = Get保険種別1(保険);
            m_公的負担者数 = 公的負担List.Count();
            m_本人_家族 = Get本人_家族(保険, 受付.生年月日, 受付.調剤日);
        }

        public override string ToString()
        {
            return this.GetText();
        }

        /// <summary>
        /// XORs the three field hashes; the leading 0 has no effect. It stays consistent with
        /// Equals, which compares the same three fields.
        /// </summary>
        public override int GetHashCode()
        {
            return 0
                ^ m_保険種別1.GetHashCode()
                ^ m_公的負担者数.GetHashCode()
                ^ m_本人_家族.GetHashCode();

        }
        public override bool Equals(object? obj)
        {
            // A null argument or one of another type is unequal.
            var other = obj as Cレセプト種別;
            if (other == null)
                return false;
            if (m_保険種別1 != other.m_保険種別1)
                return false;
            if (m_公的負担者数 != other.m_公的負担者数)
                return false;
            if (m_本人_家族 != other.m_本人_家族)
                return false;
            return true;
        }

        /// <summary>
        /// With no insurer, routing depends on the entry Get公費(1) returns: none, or type 13, goes
        /// to その他, and anything else goes to the fund. With an insurer, a benefit ratio of zero or
        /// less from the caller's function sends the claim to その他 before the type is checked. After
        /// that, types 00, 39 and 67 go to the federation, 99 goes to その他, and every other type
        /// goes to the fund.
        /// </summary>
        public static 審査支払機関コード Get提出先(I公的負担List 公的負担, Func<I保険者, decimal> get給付割合)
        {
            var 保険 = 公的負担.保険;
            if (保険 is null)
            {
                var 公費 = 公的負担.Get公費(1);
                if (公費 is null)
                    return 審査支払機関コード.その他;
                if (公費.Get種別() == 法別番号Types.公費_13_戦傷病者特別援護法１０条療養の給付)
                    return 審査支払機関コード.その他;
                return 審査支払機関コード.社会保険診療報酬支払基金;
            }
            else
            {
                if (get給付割合.Invoke(保険) <= 0)
                    return 審査支払機関コード.その他;
                switch (保険.Get種別())
                {
                    case 法別番号Types.保険_00_国民健康保険:
                    case 法別番号Types.保険_39_後期高齢者:
                    case 法別番号Types.保険_67_国民健康保険法による退職者医療:
                        return 審査支払機関コード.国保連合会;
                    case 法別番号Types.不詳_99:
                        return 審査支払機関コード.その他;
                    default:
                        return 審査支払機関コード.社会保険診療報酬支払基金;
                }
            }
        }

        private static IEnumerable<I公的負担> Get公的負担List(I受付 受付)
        {
            foreach (var 公的負担 in 受付.Get公的負担List())
            {
                if (公的負担 is I公費 公費 && string.IsNullOrEmpty(公費.負担者番号))
                    continue;
                yield return 公的負担;
            }
        }
        /// <summary>
        /// No insurer means a public-expense-only claim. Otherwise type 39 maps to 後期, 67 to 退職,
        /// and any other type, including 99, to 医保.
        /// </summary>
        public static 保険種別1コード Get保険種別1(I保険者? 保険)
        {
            if (保険 == null)
            {
                return 保険種別1コード.公費;
            }
            else
            {
                switch (保険.Get種別())
                {
                    case 法別番号Types.保険_39_後期高齢者:
                        return 保険種別1コード.後期;
                    case 法別番号Types.保険_67_国民健康保険法による退職者医療:
                        return 保険種別1コード.退職;
                    default:
                        return 保険種別1コード.医保;
                }
            }
        }
        /// <summary>
        /// Checks run in a fixed order: no insurer gives 本人, the elderly test wins over the
        /// preschool test, and only then does the insured flag pick 本人 or 家族. An elderly holder is
        /// therefore never classed by that flag.
        /// </summary>
        public static 本人_家族コード Get本人_家族(I保険者? 保険, DateTime 生年月日, DateTime 調剤年月)
        {
            if (保険 == null)
            {
                return 本人_家族コード.本人;
            }
            if (Is老人医療(保険))
            {
                if (保険.Is現役並み所得者)
                    return 本人_家族コード.高齢者_現役なみ所得者;
                else
                    return 本人_家族コード.高齢者_一般;
            }
            if (Isこども医療(生年月日, 調剤年月))
            {
                return 本人_家族コード.未就学者;
            }
            if (保険.Is被保険者本人)
                return 本人_家族コード.本人;
            else
                return 本人_家族コード.家族;
        }

        /// <summary>
        /// Returns true while the dispensing date is before the April 1 that starts the school year
        /// after the day before the sixth birthday. Born May 10 of year Y: that day is May 9 of
        /// Y+6, month 5 &gt; 3, so the cutoff is April 1 of Y+7. Born April 1 of Y: the day is
        /// March 31 of Y+6, month 3, so the cutoff is April 1 of Y+6, one year earlier than for a
        /// child born April 2.
        /// </summary>
        public static bool Isこども医療(DateTime 生年月日, DateTime 調剤年月)
        {
            var 小学生になる年月日 = 生年月日.AddYears(6).AddDays(-1);
            DateTime 年度開始月日;
            if (小学生になる年月日.Month <= 3)
                年度開始月日 = new DateTime(小学生になる年月日.Year, 4, 1);
            else
                年度開始月日 = new DateTime(小学生になる年月日.Year + 1, 4, 1);
            return 調剤年月 < 年度開始月日;
        }

        /// <summary>
        /// Counts as elderly when the insurer is type 39 or is flagged 高齢受給者.
        /// </summary>
        private static bool Is老人医療(I保険者 保険)
        {
            if (保険.Get種別() == 法別番号Types.保険_39_後期高齢者)
                return true;
            if (保険.Is高齢受給者)
                return true;
            return false;
        }

    }
}
