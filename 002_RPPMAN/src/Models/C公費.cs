/*
 * Models a public-expense payer on a claim and works out its benefit ratio and whether a
 * co-payment amount must be output. The payer is keyed by payer number, recipient number and
 * 乳_障_母_傷, and both its category and its prefecture are derived from the payer number. National
 * categories follow fixed rules in switch statements, while other categories are looked up in the
 * C地域公費 table. A manual ratio applies only to non-national payers. Compare公費 sorts by priority
 * first, then by the same three identifiers that Equals and GetHashCode use.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;

namespace RPPMAN.Models
{
    public class C公費 : C公的負担, I公費, IUseDefaultTypeConverter
    {
        public virtual string 負担者番号 { get; set; }
        public virtual string 受給者番号 { get; set; }
        public string 乳_障_母_傷 { get; set; }
        /// <summary>
        /// Null means no manual override, so the category rules decide the ratio.
        /// </summary>
        public decimal? 手動割合 { get; set; } //10分率

        public C公費()
        {
            負担者番号 = "";
            受給者番号 = "";
            乳_障_母_傷 = "";
            手動割合 = null;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            if (this.負担者番号 != null)
                hash ^= this.負担者番号.GetHashCode();
            if (this.受給者番号 != null)
                hash ^= this.受給者番号.GetHashCode();
            if (this.乳_障_母_傷 != null)
                hash ^= this.乳_障_母_傷.GetHashCode();
            return hash;
        }

        public override bool Equals(object obj)
        {
            I公費 item = obj as I公費;
            if (item == null)
                return false;
            if (this.負担者番号 != item.負担者番号)
                return false;
            if (this.受給者番号 != item.受給者番号)
                return false;
            if (this.乳_障_母_傷 != item.乳_障_母_傷)
                return false;
            return true;
        }

        public override 法別番号Types Get種別()
        {
            return this.負担者番号.Get法別番号();
        }

        internal 都道府県コード Get都道府県()
        {
            return this.負担者番号.Get都道府県();
        }

        /// <summary>
        /// Regional payers get a fixed label. Others use the enum's numeric value, so a value of 54
        /// yields "54公費".
        /// </summary>
        public string Get略称()
        {
            var type = Get種別();
            if (type == 法別番号Types.地方公費)
                return "地域公費";
            else
                return $"{(int)type}公費";
        }

        public decimal Get給付割合(bool is医療保険なし, DateTime 調剤日)
        {
            return Get給付割合(Get種別(), Get都道府県(), is医療保険なし, 調剤日, 手動割合);
        }

        static internal decimal Get給付割合(string 負担者番号, bool is医療保険なし, DateTime 調剤日, decimal? 手動割合)
        {
            return Get給付割合(負担者番号.Get法別番号(), 負担者番号.Get都道府県(), is医療保険なし, 調剤日, 手動割合);
        }

        static internal decimal Get給付割合(法別番号Types 種別, 都道府県コード 都道府県, bool is医療保険なし, DateTime 調剤日, decimal? 手動割合)
        {
            // A manual ratio is in tenths and overrides everything for non-national payers: 2
            // gives 1.0 - 0.2 = 0.8. National payers ignore it.
            if (!Is国公費(種別) && 手動割合 != null)
                return 1.0m - (decimal)手動割合 / 10;

            // 改定 is the revision period that contains the dispensing date, and the 原爆 cases
            // compare its integer values.
            var 改定 = RPPMAN.Util.Get改定(調剤日);

            switch (種別)
            {
                case 法別番号Types.看護師等養成給付: //5/100負担
                    return 0.95m;
                case 法別番号Types.肝炎治療指定医療機関: //10/100負担
                case 法別番号Types.肝炎治療指定医療機関介護者: //10/100負担
                case 法別番号Types.指定難病: //10/100負担
                    if (is医療保険なし)
                        return 1m;
                    else
                        return 0.9m;
                case 法別番号Types.国家公務員労災:
                    return 0;
                case 法別番号Types.原爆一般:
                    // From 令和03年度 on, the payer covers everything. Between 平成27年度 and then, it
                    // covers everything only without medical insurance and 0.8 otherwise. Earlier
                    // periods are covered in full.
                    if ((int)改定 >= (int)改定.令和03年度)
                        return 1m;

                    if ((int)改定 >= (int)改定.平成27年度) //15：平成27年度改正～
                    {
                        if (is医療保険なし)
                            return 1m;
                        else
                            return 0.8m;
                    }

                    return 1m;
                case 法別番号Types.原爆一般認定疾病:
                case 法別番号Types.広島市等被爆者一般疾病:
                    if ((int)改定 >= (int)改定.平成27年度) //15：平成27年度改正～
                    {
                        if (is医療保険なし)
                            return 1m;
                        else
                            return 0.8m;
                    }

                    return 1m;
                case 法別番号Types.感染症:
                    // Dispensing on or after the fixed cutoff date yields 0, and earlier
                    // dispensing yields full coverage.
                    if (調剤日 >= new DateTime(2023, 10, 1))
                        return 0;
                    return 1m;
                default:
                    // 負担割合 is a percentage: 10 gives 1 - 10/100 = 0.9.
                    return 1 - C地域公費.Get(都道府県, 種別).負担割合 / 100; //地域公費
            }
        }

        static internal bool Is国公費(string 負担者番号)
        {
            // Payer numbers with this prefix count as national whatever their derived category.
            if (負担者番号.StartsWith("8213"))
                return true;

            return Is国公費(負担者番号.Get法別番号());
        }

        static bool Is国公費(法別番号Types type)
        {
            // A category is national when its declared enum name starts with "公費".
            return type.宣言名().StartsWith("公費");
        }

        public bool Is国公費()
        {
            return Is国公費(負担者番号);
        }

        static public int Compare公費(I公費 a, I公費 b)
        {
            int com;

            // 優先順位の比較
            com = a.Get優先順位().CompareTo(b.Get優先順位());
            if (com != 0)
                return com;

            // 負担者番号の比較
            com = a.負担者番号.CompareTo(b.負担者番号);
            if (com != 0)
                return com;

            // 受給者番号の比較
            com = a.受給者番号.CompareTo(b.受給者番号);
            if (com != 0)
                return com;

            // 乳_障_母_傷の比較
            com = a.乳_障_母_傷.CompareTo(b.乳_障_母_傷);

            return com;
        }

        public virtual bool Is一部負担金額の出力が必要(RPPMAN.Enums.改定 改定)
        {
            var 種別 = Get種別();
            switch (種別)
            {
                case 法別番号Types.看護師等養成給付:
                    return false;
                case 法別番号Types.肝炎治療指定医療機関:
                case 法別番号Types.肝炎治療指定医療機関介護者:
                case 法別番号Types.指定難病:
                case 法別番号Types.感染症:
                case 法別番号Types.感染症対策:
                case 法別番号Types.国家公務員労災:
                    return true;
                case 法別番号Types.原爆一般://51
                case 法別番号Types.原爆一般認定疾病://52
                case 法別番号Types.広島市等被爆者一般疾病://54
                    // Compares by enum order, so every revision from 平成27年度 on returns true.
                    if (改定 >= 改定.平成27年度)
                        return true;
                    return false;
                default:
                    // Regional payers need the amount only when a table entry exists and its 負担割合
                    // is positive; a missing entry gives false.
                    var data = C地域公費.Get(負担者番号);
                    if (data == null)
                        return false;
                    return data.負担割合 > 0;
            }
        }
    }
}
