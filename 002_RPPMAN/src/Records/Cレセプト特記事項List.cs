using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Records
{
    /// <summary>
    /// The レセプト特記事項 of a patient or reception: up to five two-digit codes, kept as the
    /// concatenated text the tokki column and the claim record hold ("2602" for 区ア and 長). The
    /// list does not change; editing makes a new one.
    /// </summary>
    public class Cレセプト特記事項List : Iレセプト特記事項List, IEnumerable<レセプト特記事項コード>
    {
        private readonly List<レセプト特記事項コード> m_list;

        public Cレセプト特記事項List() : this(new レセプト特記事項コード[0])
        {
        }

        public Cレセプト特記事項List(IEnumerable<レセプト特記事項コード> codes)
        {
            m_list = codes.Distinct().ToList();
        }

        /// <summary>
        /// Reads the text two characters at a time; blank or non-numeric pairs are skipped, and
        /// null reads as an empty list.
        /// </summary>
        public static Cレセプト特記事項List FromString(string text)
        {
            var codes = new List<レセプト特記事項コード>();
            if (text != null)
            {
                for (var i = 0; i + 2 <= text.Length; i += 2)
                {
                    if (int.TryParse(text.Substring(i, 2), out var code))
                        codes.Add((レセプト特記事項コード)code);
                }
            }
            return new Cレセプト特記事項List(codes);
        }

        /// <summary>
        /// The list after an online qualification check: the income class of the limit certificate
        /// (限度額適用認定証) replaces the income-class codes, keeping 多数回該当 (多ア … 多キ) where the old
        /// list had it, and a 特定疾病療養受療証 replaces 長/長２ (長２ for the 20,000 yen limit). What the
        /// result does not carry stays as it was.
        /// </summary>
        public static Cレセプト特記事項List From資格確認(ResultOfQualificationConfirmation result, Iレセプト特記事項List oldValue)
        {
            var codes = oldValue == null ? new List<レセプト特記事項コード>() : oldValue.Cast<レセプト特記事項コード>().ToList();

            var limit = result.LimitApplicationCertificateRelatedInfo;
            if (limit != null && Get所得区分(limit.LimitApplicationCertificateClassificationFlag) is レセプト特記事項コード 区分)
            {
                var 多数回 = codes.Any(code => 多数回Map.ContainsValue(code));
                codes.RemoveAll(code => 所得区分Codes.Contains(code));
                codes.Add(多数回 && 多数回Map.ContainsKey(区分) ? 多数回Map[区分] : 区分);
            }

            var 特定疾病 = result.SpecificDiseasesCertificateList?.FirstOrDefault();
            if (特定疾病 != null)
            {
                codes.RemoveAll(code => code == レセプト特記事項コード.長 || code == レセプト特記事項コード.長２);
                codes.Add(特定疾病.SpecificDiseasesSelfPay >= 20000 ? レセプト特記事項コード.長２ : レセプト特記事項コード.長);
            }
            return new Cレセプト特記事項List(codes);
        }

        /// <summary>
        /// 限度額適用認定証適用区分 (A: under 70, B: 70 and over) to the 区 code of the claim.
        /// </summary>
        private static レセプト特記事項コード? Get所得区分(限度額適用認定証適用区分 flag)
        {
            switch (flag)
            {
                case 限度額適用認定証適用区分.現役ア:
                case 限度額適用認定証適用区分.高齢者現役並み3:
                    return レセプト特記事項コード.区ア;
                case 限度額適用認定証適用区分.現役イ:
                case 限度額適用認定証適用区分.高齢者現役並み2:
                    return レセプト特記事項コード.区イ;
                case 限度額適用認定証適用区分.現役ウ:
                case 限度額適用認定証適用区分.高齢者現役並み1:
                    return レセプト特記事項コード.区ウ;
                case 限度額適用認定証適用区分.現役エ:
                case 限度額適用認定証適用区分.高齢者一般:
                    return レセプト特記事項コード.区エ;
                case 限度額適用認定証適用区分.現役オ:
                case 限度額適用認定証適用区分.現役オ境:
                case 限度額適用認定証適用区分.高齢者低所得2:
                case 限度額適用認定証適用区分.高齢者低所得1:
                case 限度額適用認定証適用区分.高齢者低所得1老福:
                case 限度額適用認定証適用区分.高齢者低所得1境:
                    return レセプト特記事項コード.区オ;
                case 限度額適用認定証適用区分.高齢者一般2:
                    return レセプト特記事項コード.区カ;
                case 限度額適用認定証適用区分.高齢者一般1:
                    return レセプト特記事項コード.区キ;
            }
            return null;
        }

        private static readonly レセプト特記事項コード[] 所得区分Codes =
        {
            レセプト特記事項コード.上位, レセプト特記事項コード.一般, レセプト特記事項コード.低所,
            レセプト特記事項コード.多上, レセプト特記事項コード.多一, レセプト特記事項コード.多低,
            レセプト特記事項コード.区ア, レセプト特記事項コード.区イ, レセプト特記事項コード.区ウ,
            レセプト特記事項コード.区エ, レセプト特記事項コード.区オ, レセプト特記事項コード.区カ,
            レセプト特記事項コード.区キ,
            レセプト特記事項コード.多ア, レセプト特記事項コード.多イ, レセプト特記事項コード.多ウ,
            レセプト特記事項コード.多エ, レセプト特記事項コード.多オ, レセプト特記事項コード.多カ,
            レセプト特記事項コード.多キ,
        };

        private static readonly Dictionary<レセプト特記事項コード, レセプト特記事項コード> 多数回Map =
            new Dictionary<レセプト特記事項コード, レセプト特記事項コード>
        {
            { レセプト特記事項コード.区ア, レセプト特記事項コード.多ア },
            { レセプト特記事項コード.区イ, レセプト特記事項コード.多イ },
            { レセプト特記事項コード.区ウ, レセプト特記事項コード.多ウ },
            { レセプト特記事項コード.区エ, レセプト特記事項コード.多エ },
            { レセプト特記事項コード.区オ, レセプト特記事項コード.多オ },
            { レセプト特記事項コード.区カ, レセプト特記事項コード.多カ },
            { レセプト特記事項コード.区キ, レセプト特記事項コード.多キ },
        };

        public レセプト特記事項コード this[int index] => m_list[index];

        public int Count => m_list.Count;

        public bool Contains(レセプト特記事項コード code)
        {
            return m_list.Contains(code);
        }

        /// <summary>
        /// Local codes are those the code list of the program does not name (kept in the tokki
        /// column by the pharmacy, not defined for the claim).
        /// </summary>
        public Iレセプト特記事項List ExcludeLocal()
        {
            return new Cレセプト特記事項List(m_list.Where(code => Enum.IsDefined(typeof(レセプト特記事項コード), code)));
        }

        public IEnumerator<レセプト特記事項コード> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Concat(m_list.Select(code => ((int)code).ToString("00")));
        }

        /// <summary>
        /// Equal to any list holding the same codes in the same order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Iレセプト特記事項List other) || other.Count != Count)
                return false;
            for (var i = 0; i < Count; i++)
            {
                if (other[i] != this[i])
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
