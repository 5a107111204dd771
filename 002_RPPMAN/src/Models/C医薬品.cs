using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// One drug line of a prescription line (処方), over an RPPSTMPHY row. knpplus holds the drug
    /// code (9 digits and a suffix), heft the amount written on the prescription (a day's amount
    /// for internal medicine, a dose for 頓服, the whole amount otherwise), yakcost the price of
    /// yakrate units of it. Master data (drug master, price code, generic name) is looked up as of
    /// the dispensing date of the line.
    /// </summary>
    public class C医薬品 : ModelBase<IRPPSTMPHYRow>, I医薬品, IUseDefaultTypeConverter
    {
        private 形状Types? m_形状;

        public C医薬品(IModelSet modelset) : base(modelset)
        {
        }

        public virtual I処方 処方 => Parent as I処方;

        /// <summary>
        /// The dispensing date of the prescription line; today for a drug not yet on one.
        /// </summary>
        private DateTime 調剤日
        {
            get
            {
                var 調剤 = 処方?.調剤List.FirstOrDefault();
                return 調剤 != null ? 調剤.調剤日 : DateTime.Today;
            }
        }

        #region 行の項目

        /// <summary>
        /// The first 9 characters of knpplus; a null, short or non-numeric value reads as 0. Setting
        /// it keeps the suffix.
        /// </summary>
        public int Code
        {
            get
            {
                var knpplus = DataRow.knpplus;
                if (knpplus == null || knpplus.Length < 9)
                    return 0;
                return int.TryParse(knpplus.Substring(0, 9), out var value) ? value : 0;
            }
            set
            {
                if (value == Code) return;
                var suffix = (DataRow.knpplus != null && DataRow.knpplus.Length > 9) ? DataRow.knpplus.Substring(9, 1) : "";
                DataRow.knpplus = $"{value,9}{suffix,1}";
                OnPropertyChanged();
            }
        }

        public string YJコード => YJMap.ReceptCodeToYJCode(Code);

        public string 名称
        {
            get => DataRow.yakname;
            set
            {
                if (value == 名称) return;
                DataRow.yakname = value;
                OnPropertyChanged();
            }
        }

        public string 一般名
        {
            get => DataRow.ippanname;
            set
            {
                if (value == 一般名) return;
                DataRow.ippanname = value;
                OnPropertyChanged();
            }
        }

        public bool Is一般名処方
        {
            get => DataRow.is_ippan;
            set
            {
                if (value == Is一般名処方) return;
                DataRow.is_ippan = value;
                OnPropertyChanged();
            }
        }

        public bool Is後発品
        {
            get => DataRow.kouflag != 0;
            set
            {
                if (value == Is後発品) return;
                DataRow.kouflag = value ? 1 : 0;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The code of the generic chosen for the line; 0 is stored as null. Negative codes mark
        /// the placeholder choices of the drug dialog.
        /// </summary>
        public int 後発医薬品コード
        {
            get
            {
                var text = DataRow.kouhatu_code;
                if (text == null)
                    return 0;
                if (text.StartsWith("-") && int.TryParse(text, out var negative))
                    return negative;
                if (text.Length < 9)
                    return 0;
                return int.TryParse(text, out var value) ? value : 0;
            }
            set
            {
                if (value == 後発医薬品コード) return;
                DataRow.kouhatu_code = value == 0 ? null : value.ToString();
                OnPropertyChanged();
            }
        }

        public decimal 処方せんに記載の使用量
        {
            get => decimal.TryParse(DataRow.heft, out var value) ? value : decimal.Zero;
            set
            {
                if (value == 処方せんに記載の使用量) return;
                DataRow.heft = value.ToString();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Price of 規格数量 units of the drug.
        /// </summary>
        public decimal 単位薬価
        {
            get => decimal.TryParse(DataRow.yakcost, out var value) ? value : decimal.Zero;
            set
            {
                if (value == 単位薬価) return;
                DataRow.yakcost = value.ToString();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A stored 0 reads as 1.
        /// </summary>
        public int 規格数量 => DataRow.yakrate == 0 ? 1 : DataRow.yakrate;

        public 単位コード? 数量単位
        {
            get => C医薬品マスター.Get数量単位(DataRow.yakunit);
            set
            {
                if (value == 数量単位) return;
                DataRow.yakunit = Get数量単位略称(value);
                OnPropertyChanged();
            }
        }

        public string 数量単位略称 => Get数量単位略称(数量単位);

        /// <summary>
        /// The short unit text stored in yakunit, read back by C医薬品マスター.Get数量単位: letters
        /// and digits half-width, カプセル as Cap and ブリスター as BL (the column takes four
        /// characters). Null for no unit.
        /// </summary>
        public static string Get数量単位略称(単位コード? 数量単位)
        {
            if (数量単位 == null)
                return null;
            var name = 数量単位.Value.ToString();
            switch (name)
            {
                case "カプセル":
                    return "Cap";
                case "ブリスター":
                    return "BL";
            }
            return new string(name.Select(c => ('Ａ' <= c && c <= 'Ｚ') || ('ａ' <= c && c <= 'ｚ') || ('０' <= c && c <= '９') ? (char)(c - 0xFEE0) : c).ToArray());
        }

        /// <summary>
        /// The drug master's class on the dispensing date wins; a drug the master does not hold
        /// reads the stored yakrule (0 none, 1 毒, 2 and 3 向, 4 覚). 麻薬 has no yakrule value, so
        /// setting it leaves the row unchanged.
        /// </summary>
        public 麻毒覚向コード 麻毒覚向
        {
            get
            {
                if (医薬品マスター is C医薬品マスター master)
                    return master.麻薬_毒薬_覚せい剤原料_向精神薬;
                switch (DataRow.yakrule)
                {
                    case 1:
                        return 麻毒覚向コード.毒薬;
                    case 2:
                    case 3:
                        return 麻毒覚向コード.向精神薬;
                    case 4:
                        return 麻毒覚向コード.覚せい剤原料;
                    default:
                        return 麻毒覚向コード.関連しない;
                }
            }
            set
            {
                switch (value)
                {
                    case 麻毒覚向コード.関連しない:
                        DataRow.yakrule = 0;
                        break;
                    case 麻毒覚向コード.毒薬:
                        DataRow.yakrule = 1;
                        break;
                    case 麻毒覚向コード.向精神薬:
                        DataRow.yakrule = 3;
                        break;
                    case 麻毒覚向コード.覚せい剤原料:
                        DataRow.yakrule = 4;
                        break;
                }
                OnPropertyChanged();
            }
        }

        #endregion

        #region マスター

        public I医薬品マスター 医薬品マスター => C医薬品マスター.FromKnpplus(DataRow.knpplus, 調剤日);

        public I薬価基準コード 薬価基準コード => (医薬品マスター as C医薬品マスター)?.薬価基準コード;

        /// <summary>
        /// The generic name entry of the drug, or of the written generic name when the master does
        /// not give one.
        /// </summary>
        public I一般名処方マスタ 一般名マスタ
        {
            get
            {
                var result = 医薬品マスター?.一般名;
                if (result != null)
                    return result;
                return string.IsNullOrEmpty(一般名) ? null : C一般名処方マスタ.FromName(一般名);
            }
        }

        /// <summary>
        /// Form for the prints and the liquid check: a set value wins; otherwise tablets, capsules,
        /// powders (g) and liquids (mL) by unit, else the form letter of the price code.
        /// </summary>
        public 形状Types 形状
        {
            get
            {
                if (m_形状.HasValue)
                    return m_形状.Value;
                switch (数量単位?.ToString())
                {
                    case "錠":
                        return 形状Types.錠剤;
                    case "カプセル":
                        return 形状Types.カプセル;
                    case "ｇ":
                        return 形状Types.散剤;
                    case "ｍＬ":
                        return 形状Types.液剤;
                }
                return (薬価基準コード as C薬価基準コード)?.形状 ?? 形状Types.その他;
            }
            set
            {
                m_形状 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Short marks of the line: 般 (generic-name prescription), 後 (generic), and the narcotic
        /// or poison class.
        /// </summary>
        public string 種別表記
        {
            get
            {
                var text = "";
                if (Is一般名処方) text += "般";
                if (Is後発品) text += "後";
                switch (麻毒覚向)
                {
                    case 麻毒覚向コード.麻薬:
                        text += "麻";
                        break;
                    case 麻毒覚向コード.毒薬:
                        text += "毒";
                        break;
                    case 麻毒覚向コード.覚せい剤原料:
                        text += "覚";
                        break;
                    case 麻毒覚向コード.向精神薬:
                        text += "向";
                        break;
                }
                return text;
            }
        }

        #endregion

        #region 計算

        /// <summary>
        /// The claim takes the amount with at most five decimals.
        /// </summary>
        public decimal 調剤報酬明細に出力する使用量 => Math.Round(処方せんに記載の使用量, 5, MidpointRounding.AwayFromZero);

        /// <summary>
        /// A day's amount divided by the doses a day; a 頓服 amount is already one dose.
        /// </summary>
        public decimal 一回分使用量
        {
            get
            {
                var 処方 = this.処方;
                if (処方 == null || 処方.剤形 == 剤形コード.頓服 || 処方.用法 == null)
                    return 処方せんに記載の使用量;
                var 回数 = 処方.一日に服用する回数;
                if (回数 <= 0)
                    return 処方せんに記載の使用量;
                return 処方せんに記載の使用量 / 回数;
            }
        }

        public int? 配合不適区分 => (処方 != null && 処方.Is配合不適()) ? 1 : (int?)null;

        public bool Is混合 => 処方?.調剤List.FirstOrDefault()?.製剤?.Is混合() ?? false;

        /// <summary>
        /// The preparation of the line's dispensing covers all its drugs.
        /// </summary>
        public 混合区分コード? Get混合区分()
        {
            return 処方?.調剤List.FirstOrDefault()?.Get混合区分();
        }

        /// <summary>
        /// Price of the amount written: 単位薬価 is the price of 規格数量 units.
        /// </summary>
        public decimal Get使用分薬価()
        {
            return 単位薬価 * 処方せんに記載の使用量 / 規格数量;
        }

        /// <summary>
        /// The 選定療養 part (the difference to the price the insurance bears) of the amount written;
        /// 0 for drugs outside 選定療養.
        /// </summary>
        public decimal Get使用分選定療養薬価()
        {
            if (!(医薬品マスター is C医薬品マスター master))
                return decimal.Zero;
            return master.Get選定療養金額(調剤日) * 処方せんに記載の使用量;
        }

        public IEnumerable<I公的負担> Get負担者()
        {
            var 受付 = 処方?.Get受付();
            if (受付 == null)
                return new I公的負担[0];
            return 処方.Get負担者(受付.Get公的負担List());
        }

        /// <summary>
        /// Reprices the drug from the drug or device master of the date; a drug neither master
        /// holds (self-pay, own items) keeps its price.
        /// </summary>
        public void 薬価更新(DateTime 調剤日)
        {
            decimal? 金額 = null;
            var master = C医薬品マスター.FromKnpplus(DataRow.knpplus, 調剤日);
            if (master != null)
            {
                金額 = master.Get金額(調剤日);
            }
            else if (C特定器材マスター.FromKnpplus(DataRow.knpplus) is C特定器材マスター 特定器材)
            {
                金額 = 特定器材.新又は現金額;
            }
            if (金額.HasValue)
                単位薬価 = 金額.Value * 規格数量;
        }

        #endregion

        #region 相互作用

        /// <summary>
        /// Interactions with the drugs of the patient's receptions of the last three months, by
        /// fund code and by the ingredient part of the price code.
        /// </summary>
        public IEnumerable<I相互作用> Get相互作用List()
        {
            var 受付 = 処方?.Get受付();
            if (受付 == null)
                yield break;
            var 薬価基準 = 薬価基準コード as C薬価基準コード;
            var 基金コードList = C相互作用マスター.From基金コード(Code);
            var 厚生省コードList = 薬価基準 == null ? new C相互作用マスター[0] : (IEnumerable<C相互作用マスター>)C相互作用マスター.From厚生省コード先頭(薬価基準);
            foreach (var other受付 in 受付.Get最近の受付List())
            {
                foreach (var other医薬品 in other受付.Get全医薬品())
                {
                    if (ReferenceEquals(other医薬品, this))
                        continue;
                    var data = 基金コードList.FirstOrDefault(item => item.基金コード2 == other医薬品.Code);
                    if (data == null && other医薬品.薬価基準コード is C薬価基準コード other薬価基準)
                        data = 厚生省コードList.FirstOrDefault(item => item.厚生省コード2先頭 == other薬価基準.薬効成分);
                    if (data != null)
                        yield return new C相互作用(this, other受付, other医薬品, data);
                }
            }
        }

        public bool Has相互作用()
        {
            return Get相互作用List().Any();
        }

        #endregion

        #region 薬剤情報

        /// <summary>
        /// For a generic drug, the brand drugs of the same ingredient, one a line.
        /// </summary>
        public string Get先発品情報(DateTime 調剤日)
        {
            if (!Is後発品)
                return "";
            var master = C医薬品マスター.FromKnpplus(DataRow.knpplus, 調剤日);
            if (master == null)
                return "";
            return string.Join("\n", master.Get同一薬効成分先発品List().Select(m => m.漢字名称).Distinct());
        }

        /// <summary>
        /// What the generic availability list says of the drug's price code on the date.
        /// </summary>
        public string Get後発医薬品情報(DateTime 調剤日)
        {
            return C後発品有無マスター.Get後発品有無(薬価基準コード?.ToString(), 調剤日) ?? "";
        }

        #endregion

        /// <summary>
        /// Adds a drug line with the same columns under another prescription line; only its own
        /// key and the link to the line are left to the new row.
        /// </summary>
        public I医薬品 同一内容で新規作成(I処方 dest_処方)
        {
            var result = dest_処方.NewChild();
            var source = (DataRow)(object)DataRow;
            var dest = (DataRow)(object)result.DataRow;
            foreach (DataColumn column in source.Table.Columns)
            {
                if (column.ColumnName == "phycode" || column.ColumnName == "r_infocode")
                    continue;
                dest[column] = source[column];
            }
            return result;
        }

        /// <summary>
        /// Two lines are the same when code, amount, price and unit are.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is I医薬品 other)) return false;
            if (DataRow.knpplus != other.DataRow.knpplus) return false;
            if (処方せんに記載の使用量 != other.処方せんに記載の使用量) return false;
            if (単位薬価 != other.単位薬価) return false;
            if (数量単位 != other.数量単位) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return (DataRow.knpplus ?? "").GetHashCode() ^ 処方せんに記載の使用量.GetHashCode();
        }

        public override string ToString()
        {
            return 名称;
        }

        /// <summary>
        /// The patient's code, by which a patient's drug lines are fetched (RPPSTMPHY.FillByPerson),
        /// as C処方せん and C調剤 write theirs.
        /// </summary>
        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();
            DataRow.p_patcod = DataRow.RPPSTMINFORow.RPPSTMBYOINRow.RPPSTMHISTRow.patcod;
        }

        public override string GetWarningText()
        {
            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }
    }
}
