/*
 * Classifies a person's insurance situation into three enum values: a 保険区分, a 医療制度 and 本人 or 家族.
 * The 保険区分 comes from the insurer number's 法別番号 and digit count. The 医療制度 starts at 公費併用 and is
 * overridden from the 公費 and 乳障母傷 numbers. All three values are fixed at construction. GetPapCode
 * maps them to an integer through nested switches, falling back to 99, and ToString joins their
 * enum numbers into one digit string.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.GrpcodEnums;

using System;
using System.Text;

namespace RPPMAN.Models
{
    public class Grpcod: IGrpcod, IUseDefaultTypeConverter
    {
        private readonly 保険区分Types m_保険区分;
        public 保険区分Types 保険区分 { get { return m_保険区分; } }
        private readonly 医療制度Types m_医療制度;
        private readonly 本人家族Types m_本人家族;
        /// <summary>
        /// Appends each enum's integer value with no separator; for example, values 1, 2 and 1
        /// would give "121".
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append((int)m_保険区分);
            builder.Append((int)m_医療制度);
            builder.Append((int)m_本人家族);
            return builder.ToString();
        }
        /// <summary>
        /// Passes the person's first 公費 number, insurer number and 乳障母傷 number on; Is被保険者 true
        /// gives 本人, false gives 家族.
        /// </summary>
        internal Grpcod(IPersonModelBase model)
            : this(model.公費負担者1, model.保険者番号, model.乳障母傷, model.Is被保険者 ? 本人家族Types.本人 : 本人家族Types.家族)
        {
        }
        internal Grpcod(string 公費負担者番号, string 保険者番号,string 乳障母傷番号, 本人家族Types 本人家族)
        {
            m_保険区分 = KennumTo保険区分(保険者番号);
            m_医療制度 = 医療制度Types.公費併用;   // いったんデフォルトの設定にして
            m_本人家族 = 本人家族;
            // Is乳障母傷 returns false for numbers shorter than two characters, whatever their digits.
            bool is乳障母傷 = Is乳障母傷(公費負担者番号);
            // The prefix is the first two characters, or the only character of a one-character
            // number, parsed as an integer; "12345678" gives 12 and "5" gives 5. int.Parse throws
            // FormatException if those characters are not digits.
            int 負担者番号上二桁 = 0;
            if (string.IsNullOrEmpty(公費負担者番号))
            {
                負担者番号上二桁 = 0;
            }
            else if (公費負担者番号.Length >= 2)
            {
                負担者番号上二桁 = int.Parse(公費負担者番号.Substring(0, 2));
            }
            else if (公費負担者番号.Length == 1)
            {
                負担者番号上二桁 = int.Parse(公費負担者番号.Substring(0, 1));
            }

            // Any 公費 number whose prefix is above zero moves the default 公費併用 to 公費乳幼母傷; an empty
            // number or a "00" prefix keeps 公費併用.
            if (負担者番号上二桁 > 0)
            {
                m_医療制度 = 医療制度Types.公費乳幼母傷;
            }
            // A 乳障母傷 number counts when it is non-empty and does not start with a space. It, or an
            // Is乳障母傷 prefix, leads into the check below, which can replace the value set above
            // with 公費以外医私賛.
            if ((!string.IsNullOrEmpty(乳障母傷番号) && !乳障母傷番号.Substring(0, 1).Equals(" ")) | is乳障母傷)
            {
                if (m_保険区分 != 保険区分Types.後期高齢 || m_保険区分 != 保険区分Types.健保 )
                {
                    m_医療制度 = 医療制度Types.公費以外医私賛;
                }
            }

        }
        /// <summary>
        /// 指定した番号が乳幼、母子、スモンであるかどうかを判定する。
        /// </summary>
        internal static bool Is乳障母傷(string 公費負担者番号)
        {
            if (string.IsNullOrEmpty(公費負担者番号))
            {
                return false;
            }
            // 長さが0または1である場合に対応できない場合への対処。
            if (公費負担者番号.Length < 2)
            {// チェック対象外数文字以内
                return false;
            }
            // Only the two-digit prefixes listed below return true; a prefix that is not digits
            // makes int.Parse throw.
            int 負担者番号上二桁 = int.Parse(公費負担者番号.Substring(0, 2));
            switch (負担者番号上二桁)
            {
                case 61:
                case 63:
                case 65:
                case 81:
                case 82:
                case 83:
                case 84:
                case 90:
                    return true;
                default:
                    return false;
            }
        }
        private static 保険区分Types KennumTo保険区分(string kennum)
        {
            // The 法別番号 check comes first and wins over the length rules: a 国保組合 法別番号 gives 国保, and
            // 特別療養費 gives 公費のみ.
            switch (公的負担Extensions.Get法別番号(kennum))
            {
                case 法別番号Types.国保組合:
                    return 保険区分Types.国保;
                case 法別番号Types.特別療養費:
                    return 保険区分Types.公費のみ;
            }
            if (string.IsNullOrEmpty(kennum))
            {
                return 保険区分Types.その他;
            }

            // Otherwise the length decides. 4 or 8 characters give 後期高齢. 6 characters give 国保組合
            // when the third character is "3", as in "063xxx", and 健保 otherwise. Any other length,
            // and an empty number, give その他.
            switch (kennum.Length)
            {
                case 4:
                    return 保険区分Types.後期高齢;
                case 6:
                    if (kennum.Substring(2, 1).Equals("3"))
                    {
                        return 保険区分Types.国保組合;
                    }
                    return 保険区分Types.健保;
                case 8:
                    return 保険区分Types.後期高齢;
                default:
                    return 保険区分Types.その他;
            }
        }
        /// <summary>
        /// Switches on 保険区分, then 医療制度, then 本人家族. Any combination without its own case breaks out
        /// of the switches and returns 99 at the end; for example, 健保, 公費併用 and 家族 give 22.
        /// </summary>
        public int GetPapCode()
        {
            switch (m_保険区分)
            {
                // その他 ignores 本人家族: 19 for 公費乳幼母傷, 99 for every other 医療制度.
                case 保険区分Types.その他:
                    if (m_医療制度 == 医療制度Types.公費乳幼母傷)
                    {
                        return 19;
                    }
                    else
                    {
                        return 99;
                    }
                // 後期高齢 uses 10 to 14, and 公費以外医私賛 shares 11 and 12 with 公費併用.
                case 保険区分Types.後期高齢:
                    switch (m_医療制度)
                    {
                        case 医療制度Types.公費以外:
                            return 10;
                        case 医療制度Types.公費単独:
                            return 10;
                        case 医療制度Types.公費併用:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 11;
                                case 本人家族Types.家族:
                                    return 12;
                            }
                            break;
                        case 医療制度Types.公費乳幼母傷:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 13;
                                case 本人家族Types.家族:
                                    return 14;
                            }
                            break;
                        case 医療制度Types.公費以外医私賛:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 11;
                                case 本人家族Types.家族:
                                    return 12;
                            }
                            break;
                    }
                    break;
                // 健保 uses 20 to 24, and 27 or 28 for 公費以外医私賛.
                case 保険区分Types.健保:
                    switch (m_医療制度)
                    {
                        case 医療制度Types.公費以外:
                            return 20;
                        case 医療制度Types.公費単独:
                            return 20;
                        case 医療制度Types.公費併用:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 21;
                                case 本人家族Types.家族:
                                    return 22;
                            }
                            break;
                        case 医療制度Types.公費乳幼母傷:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 23;
                                case 本人家族Types.家族:
                                    return 24;
                            }
                            break;
                        case 医療制度Types.公費以外医私賛:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 27;
                                case 本人家族Types.家族:
                                    return 28;
                            }
                            break;
                    }
                    break;
                // 国保 has no case for 公費以外 or 公費単独, so those reach 99; 公費併用 and 公費乳幼母傷 both give 25
                // or 26.
                case 保険区分Types.国保:
                    switch (m_医療制度)
                    {
                        case 医療制度Types.公費併用:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 25;
                                case 本人家族Types.家族:
                                    return 26;
                            }
                            break;
                        case 医療制度Types.公費乳幼母傷:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 25;
                                case 本人家族Types.家族:
                                    return 26;
                            }
                            break;
                        case 医療制度Types.公費以外医私賛:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 29;
                                case 本人家族Types.家族:
                                    return 30;
                            }
                            break;
                    }
                    break;
                // 国保組合 returns the same codes as 健保 for every combination.
                case 保険区分Types.国保組合:
                    switch (m_医療制度)
                    {
                        case 医療制度Types.公費以外:
                            return 20;
                        case 医療制度Types.公費単独:
                            return 20;
                        case 医療制度Types.公費併用:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 21;
                                case 本人家族Types.家族:
                                    return 22;
                            }
                            break;
                        case 医療制度Types.公費乳幼母傷:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 23;
                                case 本人家族Types.家族:
                                    return 24;
                            }
                            break;
                        case 医療制度Types.公費以外医私賛:
                            switch (m_本人家族)
                            {
                                case 本人家族Types.本人:
                                    return 27;
                                case 本人家族Types.家族:
                                    return 28;
                            }
                            break;
                    }
                    break;
                // 公費のみ gives 20 for the three 医療制度 values listed and ignores 本人家族; 公費以外 and 公費単独
                // fall through to 99.
                case 保険区分Types.公費のみ:
                    switch (m_医療制度)
                    {
                        case 医療制度Types.公費併用:
                            return 20;
                        case 医療制度Types.公費乳幼母傷:
                            return 20;
                        case 医療制度Types.公費以外医私賛:
                            return 20;
                    }
                    break;
            }
            // Reached by any combination not returned above, including a 本人家族 value other than 本人
            // or 家族.
            return 99;
        }
    }
}
