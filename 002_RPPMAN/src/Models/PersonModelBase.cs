/*
 * Base for patient models that wrap an IPersonRow. Each property converts a raw column (sex and
 * role codes, a combined symbol･number string, rates kept in tenths) to a typed value, and most
 * setters return early when the value is unchanged before writing and raising OnPropertyChanged.
 * Age checks for 後期高齢者, 高齢受給者 and the 75th-birthday month use 生年月日 and the subclass-supplied
 * 判定基準日. Get保険 and Get公費1–4 turn the fields into insurer and public-expense objects, and
 * Get公的負担List gathers them in order. Calc依存フィールド fills default rates and derived codes, and
 * SetPersonData copies the person fields between models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using static RPPMAN.ReceptDataSet;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Models
{
    public abstract class PersonModelBase<TDataRow, TChild, TChildDataRow, TChildInterface> : CompositeModelBase<TDataRow, TChild, TChildDataRow, TChildInterface>, IPersonModelBase, IUseDefaultTypeConverter
        where TDataRow : IPersonRow
        where TChild : ModelBase<TChildDataRow>, TChildInterface
        where TChildDataRow : IDataRow
        where TChildInterface : IModelBase
    {
        public abstract DateTime 生年月日 { get; set; }

        public abstract int 情報レベル { get; set; }

        public abstract bool 先発品印字 { get; set; }

        public abstract string 資格確認Text { get; }
        /// <summary>
        /// 判定基準日 is the reference date that the instance age checks (Is後期高齢者, Is高齢受給者, Is七十五歳到達月
        /// and the こども医療 test) are measured against.
        /// </summary>
        public abstract DateTime 判定基準日 { get; }

        protected PersonModelBase(IModelSet modelset) : base(modelset)
        {

        }

        /// <summary>
        /// Copies through the public setters, so each changed value is written to this row and
        /// notified. 保険者番号 is copied just before 保険者名 because the 保険者番号 setter clears the stored
        /// name whenever the number changes.
        /// </summary>
        public void SetPersonData(IPersonModelBase from)
        {
            フリガナ = from.フリガナ;
            氏名 = from.氏名;
            性別 = from.性別;
            生年月日 = from.生年月日;
            Tel = from.Tel;
            住所1 = from.住所1;
            住所2 = from.住所2;

            Is被保険者 = from.Is被保険者;
            Is被扶養者 = from.Is被扶養者;

            保険者番号 = from.保険者番号;
            保険者名 = from.保険者名;
            被保険者記号 = from.被保険者記号;
            被保険者番号 = from.被保険者番号;
            枝番 = from.枝番;

            公費負担者1 = from.公費負担者1;
            公費受給者1 = from.公費受給者1;
            公費負担割合1 = from.公費負担割合1;

            公費負担者2 = from.公費負担者2;
            公費受給者2 = from.公費受給者2;
            公費負担割合2 = from.公費負担割合2;

            公費負担者3 = from.公費負担者3;
            公費受給者3 = from.公費受給者3;
            公費負担割合3 = from.公費負担割合3;

            公費負担者4 = from.公費負担者4;
            公費受給者4 = from.公費受給者4;
            公費負担割合4 = from.公費負担割合4;

            乳障母傷 = from.乳障母傷;

            一部負担金の割合 = from.一部負担金の割合;

            レセプト特記事項 = from.レセプト特記事項;

            //ここに項目追加すると、いろんな患者を編集（患者区分の変更）した時に
            //値を継承するかどうか個別に判定できなくなる
            一部負担金区分 = from.一部負担金区分;
            多数回該当 = from.多数回該当;
            減免区分 = from.減免区分;
            減免割合 = from.減免割合;
            減免金額 = from.減免金額;
        }

        #region 患者データ項目
        #region パブリックプロパティ

        public string フリガナ
        {
            get { return DataRow.patank; }
            set
            {
                // Comparing with the getter first means that assigning the same text again neither
                // touches the row nor raises a notification; the other simple setters follow the
                // same pattern.
                if (value == フリガナ) return;
                DataRow.patank = value;
                OnPropertyChanged("フリガナ");
            }
        }

        public string 氏名
        {
            get { return DataRow.patknj; }
            set
            {
                if (value == 氏名) return;
                DataRow.patknj = value;
                OnPropertyChanged("氏名");
            }

        }

        /// <summary>
        /// 画面に表示するための入出力をする
        /// </summary>
        public String 生年月日String
        {
            get
            {
                return DataRow.patbdy;
            }
        }

        public 男女区分コード 性別
        {
            get
            {
                // patsex "0" reads as 男 and "1" as 女; null or any other text reads as 不明.
                switch (DataRow.patsex)
                {
                    case "0":
                        return 男女区分コード.男;
                    case "1":
                        return 男女区分コード.女;
                }
                return 男女区分コード.不明;
            }
            set
            {
                if (value == 性別) return;
                // Assigning 不明 matches no case, so patsex keeps its old text.
                switch (value)
                {
                    case 男女区分コード.男:
                        DataRow.patsex = "0";
                        break;

                    case 男女区分コード.女:
                        DataRow.patsex = "1";
                        break;
                }
                OnPropertyChanged("性別");
            }
        }

        public string 住所
        {
            get
            {
                // Joins patad1 and patad2 with a newline and drops the newline when patad2 is null
                // or empty, so a stored "A" with an empty second line reads back as "A".
                if (string.IsNullOrEmpty(DataRow.patad2))
                    return (DataRow.patad1);
                else
                    return (DataRow.patad1 + "\n" + DataRow.patad2);
            }
            set
            {
                if (value == 住所) return;

                // Splits at the first newline only: "A\nB\nC" stores patad1 "A" and patad2 "B\nC",
                // and null is treated as empty text, giving two empty columns.
                string[] separete = (value??"").Split(new[] { '\n' }, 2);
                DataRow.patad1 = separete[0];
                if (separete.Length >= 2)
                    DataRow.patad2 = separete[1];
                else
                    DataRow.patad2 = string.Empty;
                OnPropertyChanged("住所");
            }
        }

        public string 本人_家族
        {
            // Any ntekbn other than "0", including null, reads as 家族, the same rule Is被扶養者 uses.
            get { return (DataRow.ntekbn == "0") ? ("本人") : ("家族"); }
        }

        public string 保険者名
        {
            get
            {
                // An empty stored knpnam falls back to the name of the insurer type chosen from
                // 保険者番号 and 公費負担者1, so the name follows number changes once the stored name has
                // been cleared.
                return !string.IsNullOrEmpty(DataRow.knpnam) ? DataRow.knpnam : C保険者種別.Get種別(保険者番号, 公費負担者1).Name;
            }
            set
            {
                Logger.DebugFormat("{0}#保険者名:{1}→{2}", GetType().Name, 保険者名, value);
                var v = value;
                // When the row is a System.Data.DataRow, the text is cut to the knpnam column's
                // MaxLength before the comparison, so an over-long name that truncates to the
                // current one writes nothing.
                if (DataRow is System.Data.DataRow row)
                {
                    var column = row.Table.Columns["knpnam"];
                    if (v != null && v.Length > column.MaxLength) v = v.Substring(0, column.MaxLength);
                }

                // Because this compares with the getter, assigning the fallback type name while
                // knpnam is empty returns early and leaves knpnam empty.
                if (v == 保険者名) return;
                DataRow.knpnam = v;
                OnPropertyChanged("保険者名");
            }
        }

        public string 保険者番号
        {
            get
            {
                // Spaces are removed on both read and write: "06 13 0012" is stored and returned
                // as "06130012". A null column reads as null.
                return DataRow.kennum?.Replace(" ", "");
            }
            set
            {
                value = value?.Replace(" ", "");
                Logger.DebugFormat("{0}#保険者番号:{1}→{2}", GetType().Name, 保険者番号, value);
                if (value == 保険者番号) return;
                DataRow.kennum = value;
                OnPropertyChanged("保険者番号");
                // Clearing the stored name makes the 保険者名 getter fall back to the insurer type
                // derived from the new number.
                保険者名 = "";
            }
        }

        public string 被保険者記号
        {
            get
            {
                // ntenum holds "記号･番号", and either the half-width ･ or the full-width ・ is
                // accepted as the separator. For "12･345" this returns "12"; without a separator
                // the symbol is empty.
                string n = DataRow.ntenum;
                if (string.IsNullOrEmpty(n)) return "";
                if (n.Contains("･")) return n.Split('･')[0];
                if (n.Contains("・")) return n.Split('・')[0];
                return "";
            }
            set
            {
                if (value == 被保険者記号) return;
                // The half-width separator is written even for an empty symbol, giving "･345",
                // which still reads back as symbol "" and number "345".
                DataRow.ntenum = value + "･" + 被保険者番号;
                OnPropertyChanged("被保険者記号");
            }
        }

        public string 被保険者番号
        {
            get
            {
                // Returns the part after the first separator, or the whole ntenum when there is
                // none, so a value without a separator counts entirely as the number.
                string n = DataRow.ntenum;
                if (string.IsNullOrEmpty(n)) return n;
                if (n.Contains("･")) return n.Split('･')[1];
                if (n.Contains("・")) return n.Split('・')[1];
                return n;
            }
            set
            {
                if (value == 被保険者番号) return;
                // Without a symbol the number is stored alone, so no leading separator is added.
                if (string.IsNullOrEmpty(被保険者記号)) DataRow.ntenum = value;
                else DataRow.ntenum = 被保険者記号 + "･" + value;
                OnPropertyChanged("被保険者番号");
            }
        }

        public string 枝番
        {
            get { return DataRow.eda; }
            set
            {
                if (value == 枝番) return;
                DataRow.eda = value;
                OnPropertyChanged("枝番");
            }
        }

        public string 公費負担者1
        {
            get { return DataRow.pbcpy1; }
            set
            {
                if (value == 公費負担者1) return;
                DataRow.pbcpy1 = value;
                OnPropertyChanged("公費負担者1");
                // Changing 公費負担者1 also clears the stored insurer name, because the fallback name
                // depends on this value.
                保険者名 = "";
            }
        }

        public string 公費受給者1
        {
            get { return DataRow.pbcrv1; }
            set
            {
                if (value == 公費受給者1) return;
                DataRow.pbcrv1 = value;
                OnPropertyChanged("公費受給者1");
            }
        }

        public decimal? 公費負担割合1
        {
            get
            {
                // Rates are kept as tenths in a byte: a stored 15 reads as 1.5, and a null column
                // reads as null.
                if (DataRow.Ispbcpayrte1Null()) return null;
                return (decimal)DataRow.pbcpayrte1 / 10;
            }
            set
            {
                if (value == 公費負担割合1) return;
                // Convert.ToByte rounds the tenths value and throws OverflowException outside
                // 0–255; for example 30 becomes 300 tenths and throws.
                if (value != null) DataRow.pbcpayrte1 = Convert.ToByte(value * 10);
                else DataRow.Setpbcpayrte1Null();
            }
        }

        public string 公費負担者2
        {
            get { return DataRow.pbcpy2; }
            set
            {
                if (value == 公費負担者2) return;
                DataRow.pbcpy2 = value;
                OnPropertyChanged("公費負担者2");
            }
        }

        public string 公費受給者2
        {
            get { return DataRow.pbcrv2; }
            set
            {
                if (value == 公費受給者2) return;
                DataRow.pbcrv2 = value;
                OnPropertyChanged("公費受給者2");
            }
        }

        public decimal? 公費負担割合2
        {
            get
            {
                if (DataRow.Ispbcpayrte2Null()) return null;
                return (decimal)DataRow.pbcpayrte2 / 10;
            }
            set
            {
                if (value == 公費負担割合2) return;
                if (value != null) DataRow.pbcpayrte2 = Convert.ToByte(value * 10);
                else DataRow.Setpbcpayrte2Null();
            }
        }

        public string 公費負担者3
        {
            get { return DataRow.pbcpy3; }
            set
            {
                if (value == 公費負担者3) return;
                DataRow.pbcpy3 = value;
                OnPropertyChanged("公費負担者3");
            }
        }

        public string 公費受給者3
        {
            get { return DataRow.pbcrv3; }
            set
            {
                if (value == 公費受給者3) return;
                DataRow.pbcrv3 = value;
                OnPropertyChanged("公費受給者3");
            }
        }

        public decimal? 公費負担割合3
        {
            get
            {
                if (DataRow.Ispbcpayrte3Null()) return null;
                return (decimal)DataRow.pbcpayrte3 / 10;
            }
            set
            {
                if (value == 公費負担割合3) return;
                if (value != null) DataRow.pbcpayrte3 = Convert.ToByte(value * 10);
                else DataRow.Setpbcpayrte3Null();
            }
        }

        public string 公費負担者4
        {
            get { return DataRow.pbcpy4; }
            set
            {
                if (value == 公費負担者4) return;
                DataRow.pbcpy4 = value;
                OnPropertyChanged("公費負担者4");
            }
        }

        public string 公費受給者4
        {
            get { return DataRow.pbcrv4; }
            set
            {
                if (value == 公費受給者4) return;
                DataRow.pbcrv4 = value;
                OnPropertyChanged("公費受給者4");
            }
        }

        public decimal? 公費負担割合4
        {
            get
            {
                if (DataRow.Ispbcpayrte4Null()) return null;
                return (decimal)DataRow.pbcpayrte4 / 10;
            }
            set
            {
                if (value == 公費負担割合4) return;
                if (value != null) DataRow.pbcpayrte4 = Convert.ToByte(value * 10);
                else DataRow.Setpbcpayrte4Null();
            }
        }

        public string 乳障母傷
        {
            get { return DataRow.pbcbab; }
            set
            {
                if (value == 乳障母傷) return;
                DataRow.pbcbab = value;
                OnPropertyChanged("乳障母傷");
            }
        }

        public string Tel
        {
            get { return DataRow.pattel; }
            set
            {
                if (value == Tel) return;
                DataRow.pattel = value;
                OnPropertyChanged("Tel");
            }
        }

        public string 住所1
        {
            get { return DataRow.patad1; }
            set
            {
                if (value == 住所1) return;
                DataRow.patad1 = value;
                OnPropertyChanged("住所1");
            }
        }

        public string 住所2
        {
            get { return DataRow.patad2; }
            set
            {
                if (value == 住所2) return;
                DataRow.patad2 = value;
                OnPropertyChanged("住所2");
            }
        }

        public bool Is男
        {
            get { return 性別 == 男女区分コード.男; }
            // Setting false selects the opposite sex rather than 不明, and Is女 mirrors this.
            set { 性別 = (value ? 男女区分コード.男 : 男女区分コード.女); }
        }

        public bool Is女
        {
            get { return 性別 == 男女区分コード.女; }
            set { 性別 = (value ? 男女区分コード.女 : 男女区分コード.男); }
        }

        public bool Is被保険者
        {
            // Both flags share ntekbn ("0" insured, "1" dependent), so each setter raises
            // notifications for both names.
            get { return DataRow.ntekbn == "0"; }
            set
            {
                if (value == Is被保険者) return;
                DataRow.ntekbn = (value ? "0" : "1");
                OnPropertyChanged("Is被保険者");
                OnPropertyChanged("Is被扶養者");
            }
        }

        public bool Is被扶養者
        {
            get { return DataRow.ntekbn != "0"; }
            set
            {
                if (value == Is被扶養者) return;
                DataRow.ntekbn = (value ? "1" : "0");
                OnPropertyChanged("Is被保険者");
                OnPropertyChanged("Is被扶養者");
            }
        }

        public virtual Iレセプト特記事項List レセプト特記事項
        {
            // The list is re-parsed from the tokki text on every read. The setter detects changes
            // with Equals against that parsed list and stores null as an empty string.
            get { return Cレセプト特記事項List.FromString(DataRow.tokki); }
            set
            {
                if (レセプト特記事項.Equals(value)) return;
                if (value == null) DataRow.tokki = "";
                else DataRow.tokki = value.ToString();
                OnPropertyChanged("レセプト特記事項");
            }
        }

        /// <summary>
        /// This setter and the next three write and notify without comparing to the old value.
        /// </summary>
        public virtual 一部負担金区分コード 一部負担金区分
        {
            get { return (一部負担金区分コード)DataRow.一部負担金区分; }
            set { DataRow.一部負担金区分 = (int)value; OnPropertyChanged("一部負担金区分"); }
        }

        public virtual bool 多数回該当
        {
            get { return DataRow.多数回該当; }
            set { DataRow.多数回該当 = value; OnPropertyChanged("多数回該当"); }
        }

        public virtual 減免区分コード 減免区分
        {
            get { return (減免区分コード)DataRow.減免区分; }
            set { DataRow.減免区分 = (int)value; OnPropertyChanged("減免区分"); }
        }

        public virtual string 減免割合
        {
            get
            {
                if (DataRow.Is減免割合Null()) return "";
                return DataRow.減免割合.ToString();
            }
            set
            {
                // Text that does not parse as an int, including empty or null text, stores a null
                // column, which reads back as ""; "10" stores 10.
                if (int.TryParse(value, out var i))
                    DataRow.減免割合 = i;
                else DataRow.Set減免割合Null();
            }
        }

        public virtual string 減免金額
        {
            get
            {
                if (DataRow.Is減免金額Null()) return "";
                return DataRow.減免金額.ToString();
            }
            set
            {
                // Uses the same parsing as 減免割合: text that does not parse as an int sets the
                // column to null.
                if (int.TryParse(value, out var i))
                    DataRow.減免金額 = i;
                else DataRow.Set減免金額Null();
            }
        }

        #endregion
        #region パブリックメソッド

        public decimal 一部負担金の割合
        {
            get
            {
                // For 高齢受給者 a positive ropayrte wins, so "3" returns 3. A value of 2 is lowered to
                // 1 only when this model is also an I受付 whose 調剤日 falls before the cutoff in the
                // code and who is 後期高齢者.
                if (Is高齢受給者())
                {
                    if (decimal.TryParse(DataRow.ropayrte, out var p)
                        && p > 0)
                    {
                        // Casting to IModelBase lets the pattern test check whether the concrete
                        // subclass implements I受付.
                        var me = this as IModelBase;
                        if (p == 2 && me is I受付 recept
                            && recept.調剤日 < new DateTime(2022, 10, 1)
                            && recept.Is後期高齢者())
                            p = 1;
                        return p;
                    }
                }

                // For こども医療 with both payrte1 and payrte2 at 30, the result is 2 regardless of
                // role.
                if (Cレセプト種別.Isこども医療(生年月日, 判定基準日))
                {
                    if (DataRow.payrte1 == 30 && DataRow.payrte2 == 30)
                        return 2m;
                }
                // Otherwise the role picks the column: an insured person with payrte1 30 gets 3,
                // and a dependent with payrte2 20 gets 2.
                if (Is被保険者)
                    return (decimal)DataRow.payrte1 / 10;
                else
                    return (decimal)DataRow.payrte2 / 10;
            }
            set
            {
                if (value == 一部負担金の割合) return;
                // Both role columns get the same tenths value (3 becomes 30), so the plain result
                // no longer depends on Is被保険者.
                DataRow.payrte1 = Convert.ToInt16(value * 10);
                DataRow.payrte2 = Convert.ToInt16(value * 10);

                // ropayrte gets the rounded whole value as text, for example "3"; text longer than
                // two characters leaves ropayrte unchanged.
                var s = Convert.ToInt16(value).ToString();
                if (s.Length <= 2)
                    DataRow.ropayrte = s;

                OnPropertyChanged("一部負担金の割合");
            }
        }

        internal decimal Get標準一部負担金の割合(DateTime 調剤年月)
        {
            // Without an insurer (empty 保険者番号) this returns the current 一部負担金の割合 unchanged.
            // Otherwise it multiplies the insurer's standard ratio for the birth date and 調剤年月 by
            // 10.
            var hk = Get保険();
            if (hk == null) return 一部負担金の割合;
            return hk.Get標準一部負担金の割合(生年月日, 調剤年月) * 10;
        }

        /// <summary>
        /// この患者のデータレベルを参照しているのでDataLevelIsOtherの患者で呼び出すと意味がなくなる。
        /// </summary>
        /// <returns></returns>
        public bool Is後期高齢者()
        {
            // This uses the raw kennum column, so any spaces that 保険者番号 would strip are still
            // present here.
            return Is後期高齢者(DataRow.kennum, 生年月日, 判定基準日);
        }

        internal static bool Is後期高齢者(string 保険者番号, DateTime 生年月日, DateTime 判定基準日)
        {
            // An insurer number whose 法別番号 is the prefectural 後期高齢者 type qualifies regardless of
            // age.
            if (保険者番号.Get法別番号() == 法別番号Types.後期高齢者医療都道府県) return true;

            // endday is the day before the 75th birthday, so the age test is true from the
            // birthday itself onward.
            DateTime endday = 生年月日.AddYears(75).AddDays(-1);
            return 判定基準日 > endday;
        }

        public virtual bool Is現役並み所得者()
        {
            return 一部負担金の割合 == 3;
        }

        public virtual bool Is高齢受給者()
        {
            return Is高齢受給者(DataRow.kennum, 生年月日, this.判定基準日);
        }

        public bool Is高齢受給者(DateTime 判定基準日)
        {
            return Is高齢受給者(DataRow.kennum, 生年月日, 判定基準日);
        }

        internal static bool Is高齢受給者(string 保険者番号, DateTime 生年月日, DateTime 判定基準日)
        {
            // Every 後期高齢者 also counts as 高齢受給者.
            if (Is後期高齢者(保険者番号, 生年月日, 判定基準日)) return true;
            DateTime endday = 生年月日.AddYears(70).AddDays(-1);
            // Comparing the first day of the reference month with the day before the 70th birthday
            // starts the status in the month after the birthday month, or in the birthday month
            // itself when the birthday falls on the 1st.
            var _判定基準日 = new DateTime(判定基準日.Year, 判定基準日.Month, 1);
            return _判定基準日 > endday;
        }

        /// <summary>
        /// 患者のデータレベルを見ずに、フィールドで直接計算するので、
        /// Is高齢受給者とは挙動が異なる。
        /// </summary>
        /// <returns></returns>
        public virtual bool Is七十五歳到達月()
        {
            return Is七十五歳到達月(生年月日, this.判定基準日);
        }

        internal static bool Is七十五歳到達月(DateTime 生年月日, DateTime 判定基準日)
        {
            // A birthday on the 1st always gives false. Otherwise the result is true only when
            // 判定基準日 falls in the year and month of the 75th birthday.
            if (生年月日.Day == 1) return false;
            var bd = 生年月日.AddYears(75);
            return bd.Year == 判定基準日.Year && bd.Month == 判定基準日.Month;
        }

        public virtual bool Is後期高齢者窓口負担２割()
        {
            return Is後期高齢者() && 一部負担金の割合 == 2;
        }

        public IGrpcod GetGrpcod()
        {
            return new Grpcod(this);
        }

        public I保険者 Get保険()
        {
            // No insurer object is built without an insurer number, which also keeps Get公的負担List
            // from adding one.
            if (string.IsNullOrEmpty(保険者番号)) return null;

            // A new insurer from the model set is filled from this patient's fields, including the
            // age and income flags computed against 判定基準日.
            var res = ModelSet.Create保険者();
            res.保険者番号 = 保険者番号;
            res.被保険者証の記号 = 被保険者記号;
            res.被保険者証の番号 = 被保険者番号;
            res.枝番 = 枝番;
            res.Is被保険者本人 = Is被保険者;
            res.Is高齢受給者 = Is高齢受給者();
            res.Is現役並み所得者 = Is現役並み所得者();
            res.減免区分 = Get減免区分();
            res.減免割合 = this.Get減免割合();
            res.減免金額 = this.Get減免金額();
            return res;
        }

        private 減免区分コード? Get減免区分()
        {
            // An explicit 減免区分 wins. Otherwise either of the two 特記事項 codes yields the same 77 区分,
            // and with neither code present the result is null.
            if (減免区分 != 減免区分コード.設定無し) return 減免区分;
            if (レセプト特記事項.Contains(レセプト特記事項コード.区分減額認定証_又は_限度額適用認定証及び標準負担額減額認定証の交付77_78_准用)) return 減免区分コード.区分又は限度額適用及び標準額減免証交付77省略;
            if (レセプト特記事項.Contains(レセプト特記事項コード.区分及び所得区分又は限度額適用及び標準負担額減額認定証の交付88_89_准用)) return 減免区分コード.区分又は限度額適用及び標準額減免証交付77省略;
            return null;
        }

        public I公費 Get公費1()
        {
            if (string.IsNullOrEmpty(公費負担者1)) return null;

            var res = ModelSet.Create公費();
            res.負担者番号 = 公費負担者1;
            res.受給者番号 = 公費受給者1;
            // 乳障母傷 is attached to 公費1 only when its payer is not a national 公費; Get公費4 handles the
            // other case.
            if (!C公費.Is国公費(公費負担者1))
                res.乳_障_母_傷 = 乳障母傷;
            res.手動割合 = 公費負担割合1;
            return res;
        }

        public I公費 Get公費2()
        {
            return Get公費(公費負担者2, 公費受給者2, 公費負担割合2);
        }

        public I公費 Get公費3()
        {
            return Get公費(公費負担者3, 公費受給者3, 公費負担割合3);
        }

        public I公費 Get公費4()
        {
            var res = Get公費(公費負担者4, 公費受給者4, 公費負担割合4);
            if (res != null) return res;

            // If slot 4 has no payer, a 乳障母傷 value becomes a payer-less 公費 here when 公費負担者1 is
            // empty or national, so the value never lands in both 公費1 and 公費4. When slot 4 has a
            // payer, this fallback is skipped.
            if (string.IsNullOrEmpty(乳障母傷) == false)
            {
                if (string.IsNullOrEmpty(公費負担者1) || C公費.Is国公費(公費負担者1))
                {
                    var res_i = ModelSet.Create公費();
                    res_i.乳_障_母_傷 = 乳障母傷;
                    return res_i;
                }
            }

            return null;
        }

        private I公費 Get公費(string 負担者, string 受給者, decimal? 手動割合)
        {
            // A slot counts only when its payer number is non-empty; a receiver number on its own
            // yields null.
            if (string.IsNullOrEmpty(負担者) == false)
            {
                var res_i = ModelSet.Create公費();
                res_i.負担者番号 = 負担者;
                res_i.受給者番号 = 受給者;
                res_i.手動割合 = 手動割合;
                return res_i;
            }

            return null;
        }

        public virtual I公的負担List Get公的負担List()
        {
            // Entries are added in a fixed order (insurer, then 公費1, 公費2, 公費3 and 公費4), null ones
            // are skipped, and Lock is called only after all adds.
            var list = new C公的負担List();
            var i = (IList<I公的負担>)list;
            var hoken = Get保険();
            if (hoken != null) i.Add(hoken);
            var kouhi1 = Get公費1();
            if (kouhi1 != null) i.Add(kouhi1);
            var kouhi2 = Get公費2();
            if (kouhi2 != null) i.Add(kouhi2);
            var kouhi3 = Get公費3();
            if (kouhi3 != null) i.Add(kouhi3);
            var kouhi4 = Get公費4();
            if (kouhi4 != null) i.Add(kouhi4);
            list.Lock();
            return list;
        }

        public override string GetWarningText()
        {
            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }

        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();
            var 保険種別 = C保険者種別.Get種別(保険者番号, 公費負担者1);
            // Negative rates, such as the -1 that C新規患者 sets, are treated as unset and replaced by
            // the insurer type's default rates for insured persons and dependents; rates that are
            // already set are kept.
            if (DataRow.payrte1 < 0) DataRow.payrte1 = (short)保険種別.被保険者負担率;
            if (DataRow.payrte2 < 0) DataRow.payrte2 = (short)保険種別.被扶養者負担率;
            if (string.IsNullOrEmpty(保険者名)) 保険者名 = 保険種別.Name;

            // grpcod and papcod are both derived from one Grpcod built over this model after the
            // rates have been filled.
            var Grpcod = new Grpcod(this);
            DataRow.grpcod = Grpcod.ToString();
            DataRow.papcod = Grpcod.GetPapCode().ToString();
        }

        #endregion
        #endregion
    }
}
