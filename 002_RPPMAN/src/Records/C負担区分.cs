/*
 * Maps which payers bear one item, the medical insurance and up to four public fundings, to a flag
 * set and to its one-character burden code. Get hands out one shared instance per flag value, so
 * equal flags give the same object. The overload taking payer lists sets a public funding's flag
 * by its position among the claim's public fundings. ToString and FromCode translate between flags
 * and code through two parallel tables that must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// Which payers of a claim bear one item: the insurance and the public funding by their place
    /// (first to fourth) among the claim's public funding. One instance per flag value.
    /// </summary>
    public class C負担区分 : I負担区分
    {
        /// <summary>
        /// Cache of the shared instances; every read and write happens under a lock on this
        /// dictionary, so concurrent Get calls still create only one instance per value.
        /// </summary>
        private static readonly Dictionary<負担区分Flags, C負担区分> s_instances = new Dictionary<負担区分Flags, C負担区分>();

        /// <summary>
        /// Position 0 to 3 maps a public funding's place to its flag; both IsSet公費 and the
        /// payer-list Get rely on this order.
        /// </summary>
        private static readonly 負担区分Flags[] 公費Flags =
        {
            負担区分Flags.第一公費, 負担区分Flags.第二公費, 負担区分Flags.第三公費, 負担区分Flags.第四公費,
        };

        private C負担区分(負担区分Flags flags)
        {
            Flags = flags;
        }

        public 負担区分Flags Flags { get; }

        public static C負担区分 Get(負担区分Flags flags)
        {
            lock (s_instances)
            {
                if (!s_instances.TryGetValue(flags, out var result))
                {
                    result = new C負担区分(flags);
                    s_instances.Add(flags, result);
                }
                return result;
            }
        }

        /// <summary>
        /// 全体 is the payer list of the claim, 負担者 those bearing the item; a public funding not
        /// among the claim's first four sets no flag.
        /// </summary>
        public static C負担区分 Get(IEnumerable<I公的負担> 全体, IEnumerable<I公的負担> 負担者)
        {
            負担区分Flags flags = 0;
            var 公費List = 全体.OfType<I公費>().ToList();
            foreach (var item in 負担者)
            {
                if (item is I保険者)
                {
                    flags = Set(flags, 負担区分Flags.医療保険);
                }
                else if (item is I公費 公費)
                {
                    // A funding not in the claim's list gives -1 and is skipped, as is a fifth or
                    // later one. Example: the claim's third public funding gives index 2, so 第三公費
                    // is set.
                    var index = 公費List.IndexOf(公費);
                    if (0 <= index && index < 公費Flags.Length)
                        flags = Set(flags, 公費Flags[index]);
                }
            }
            return Get(flags);
        }

        public static bool IsSet(負担区分Flags flags, 負担区分Flags flag)
        {
            // A zero flag never counts as set; without this check, (flags & 0) == 0 would be true
            // for any flags.
            return flag != 0 && (flags & flag) == flag;
        }

        public static 負担区分Flags Set(負担区分Flags flags, 負担区分Flags flag)
        {
            return flags | flag;
        }

        public bool IsSet(負担区分Flags flag)
        {
            return IsSet(Flags, flag);
        }

        /// <summary>
        /// n is the place of the public funding, 1 to 4.
        /// </summary>
        public bool IsSet公費(int n)
        {
            // Example: n = 2 checks 第二公費; any n outside 1 to 4 gives false.
            return 1 <= n && n <= 公費Flags.Length && IsSet(公費Flags[n - 1]);
        }

        /// <summary>
        /// 負担区分コード（1文字）。医療保険と第一～第四公費のうち負担するものの組み合わせを表す
        /// </summary>
        public override string ToString()
        {
            // Bits outside the mask are dropped before the lookup, and a combination missing from
            // the table, such as no payer at all, gives an empty string.
            var i = Array.IndexOf(s_組み合わせ, Flags & 組み合わせMask);
            return i < 0 ? "" : s_コード[i].ToString();
        }

        /// <summary>
        /// 負担区分コード（1文字）から作る。表にないコードは例外になる
        /// </summary>
        public static C負担区分 FromCode(string code)
        {
            var i = s_コード.IndexOf(code.Trim().ToUpperInvariant());
            // The length check is needed because IndexOf matches substrings: "12" or an empty code
            // would be found at position 0 and accepted.
            if (code.Trim().Length != 1 || i < 0)
            {
                throw new FormatException(string.Format("負担区分コード「{0}」は正しくありません。", code));
            }
            return Get(s_組み合わせ[i]);
        }

        private const 負担区分Flags 組み合わせMask = 負担区分Flags.医療保険 | 負担区分Flags.第一公費 | 負担区分Flags.第二公費 | 負担区分Flags.第三公費 | 負担区分Flags.第四公費;

        // 記録条件仕様の負担区分コードの表の並び（Oは使わない）
        private const string s_コード = "1234567" + "89ABCDEF" + "GHIJKLMNPQRSTUVW";

        private static readonly 負担区分Flags[] s_組み合わせ = Build組み合わせ();

        private static 負担区分Flags[] Build組み合わせ()
        {
            const 負担区分Flags 保 = 負担区分Flags.医療保険, 一 = 負担区分Flags.第一公費, 二 = 負担区分Flags.第二公費, 三 = 負担区分Flags.第三公費, 四 = 負担区分Flags.第四公費;
            // Entry i pairs with character i of s_コード; both hold 31 items. Example: code "4" is
            // the fourth entry, insurance with the first and second public funding.
            return new[]
            {
                保, 保 | 一, 保 | 二, 保 | 一 | 二, 一, 二, 一 | 二,
                保 | 三, 保 | 一 | 三, 保 | 二 | 三, 保 | 一 | 二 | 三, 一 | 三, 二 | 三, 一 | 二 | 三, 三,
                保 | 四, 保 | 一 | 四, 保 | 二 | 四, 保 | 一 | 二 | 四, 保 | 三 | 四, 保 | 一 | 三 | 四, 保 | 二 | 三 | 四, 保 | 一 | 二 | 三 | 四,
                一 | 四, 二 | 四, 一 | 二 | 四, 三 | 四, 一 | 三 | 四, 二 | 三 | 四, 一 | 二 | 三 | 四, 四,
            };
        }
    }
}
