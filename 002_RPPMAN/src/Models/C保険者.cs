/*
 * Models a health-insurer entry on a claim and derives benefit and co-payment ratios from it. The
 * entry is identified by insurer number, card symbol and card number, and Equals, GetHashCode and
 * Compare保険者 all use those same three strings, so entries with equal identifiers collapse in sets
 * and sort together. The legal category comes from the insurer number. The ratio methods combine a
 * standard benefit table with an extra state share for older family members.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Enums;
using System;
using System.Linq;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    public class C保険者 : C公的負担, I保険者, IUseDefaultTypeConverter
    {
        public virtual string 保険者番号 { get; set; }
        public virtual string 被保険者証の記号 { get; set; }
        public virtual string 被保険者証の番号 { get; set; }
        public virtual string 枝番 { get; set; }
        public bool Is被保険者本人 { get; set; }
        public bool Is高齢受給者 { get; set; }
        public bool Is現役並み所得者 { get; set; }
        public 減免区分コード? 減免区分 { get; set; }
        public int? 減免割合 { get; set; }
        public int? 減免金額 { get; set; }

        public C保険者()
        {
            保険者番号 = "";
            被保険者証の記号 = "";
            被保険者証の番号 = "";
            減免区分 = null;
        }

        /// <summary>
        /// XORs the three identifier strings that Equals compares, so equal entries always hash
        /// alike; null fields are skipped.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            if (this.保険者番号 != null)
                hash ^= this.保険者番号.GetHashCode();
            if (this.被保険者証の記号 != null)
                hash ^= this.被保険者証の記号.GetHashCode();
            if (this.被保険者証の番号 != null)
                hash ^= this.被保険者証の番号.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Accepts any I保険者, not only this class, and compares identifiers with ordinal string
        /// equality; 枝番 and the flags are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            I保険者 item = obj as I保険者;
            if (item == null)
                return false;
            if (this.保険者番号 != item.保険者番号)
                return false;
            if (this.被保険者証の記号 != item.被保険者証の記号)
                return false;
            if (this.被保険者証の番号 != item.被保険者証の番号)
                return false;
            return true;
        }

        /// <summary>
        /// Orders by insurer number, then card symbol, then card number, the same fields Equals
        /// uses.
        /// </summary>
        public static int Compare保険者(I保険者 a, I保険者 b)
        {
            // 保険者番号
            int com = a.保険者番号.CompareTo(b.保険者番号);
            if (com != 0)
                return com;
            // 被保険者証の記号
            com = a.被保険者証の記号.CompareTo(b.被保険者証の記号);
            if (com != 0)
                return com;
            // 被保険者証の番号
            com = a.被保険者証の番号.CompareTo(b.被保険者証の番号);
            if (com != 0)
                return com;

            return 0;
        }

        public override 法別番号Types Get種別()
        {
            return this.保険者番号.Get法別番号();
        }

        public virtual decimal Get国庫特別負担割合(I調剤報酬明細 明細)
        {
            return Get国庫特別負担割合(this.Get種別(), 明細.Get本人_家族(), 明細.Get調剤年月(), 明細.患者生年月日);
        }

        /// <summary>
        /// Returns 0.1 only for a non-_39 category, a family member, and a birth date on or before
        /// the fixed cutoff; 調剤年月 is accepted but not consulted.
        /// </summary>
        static internal decimal Get国庫特別負担割合(法別番号Types 種別, 本人_家族コード 本人_家族, DateTime 調剤年月, DateTime 生年月日)
        {
            if (種別 != 法別番号Types._39 //後期高齢者でない
                && 本人_家族 == 本人_家族コード.家族 //家族
                && 生年月日 <= new DateTime(1944, 4, 1) //1944年4月1日以前生まれ
                )
                return 0.1m;
            else
                return 0;
        }

        public virtual decimal Get給付割合(I調剤報酬明細 明細)
        {
            // 一部負担金の割合 is in tenths and is taken from the first reception in the list, which must
            // exist. Example: 3 gives 1 - 0.3 - 0 = 0.7, and a qualifying older family member with
            // 2 gives 1 - 0.2 - 0.1 = 0.7.
            return 1 - ((IPersonModelBase)明細.処方せん受付List.First()).一部負担金の割合 / 10 - Get国庫特別負担割合(明細);
        }

        /// <summary>
        /// 療養担当規則 別表第十一（第二十一条、第二十二条及び第六十六条（第三項を除く。）関係）
        /// </summary>
        static internal decimal Get標準給付割合(法別番号Types 種別, 本人_家族コード 本人_家族)
        {
            if (種別 == 法別番号Types._39)
            {
                switch (本人_家族)
                {
                    case 本人_家族コード.本人:
                        return 0.7m;
                    case 本人_家族コード.家族:
                        return 0.9m;
                    // Unhandled codes show an error dialog and yield a ratio of 0.
                    default:
                        ErrorDialog.Show("後期高齢者の本人・家族コード「{0}」に対する給付割合が実装されていません", 本人_家族);
                        return 0;
                }
            }
            else
            {
                switch (本人_家族)
                {
                    case 本人_家族コード.本人:
                    case 本人_家族コード.六歳未満:
                    case 本人_家族コード.非現役:
                        return 0.7m;
                    case 本人_家族コード.家族:
                    case 本人_家族コード.高齢受給者:
                        return 0.8m;
                    default:
                        ErrorDialog.Show("本人・家族コード「{0}」に対する給付割合が実装されていません", 本人_家族);
                        return 0;
                }
            }
        }

        public decimal Get標準一部負担金の割合(DateTime 生年月日, DateTime 調剤年月)
        {
            var 種別 = this.Get種別();
            var 本人_家族 = Cレセプト種別.Get本人_家族(this, 生年月日, 調剤年月);
            // Example: a non-_39 family member born on or before the cutoff gives 1 - 0.8 - 0.1 =
            // 0.1, and one born later gives 1 - 0.8 - 0 = 0.2.
            return 1 - Get標準給付割合(種別, 本人_家族) - Get国庫特別負担割合(種別, 本人_家族, 調剤年月, 生年月日);
        }
    }
}
