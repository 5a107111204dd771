/*
 * Builds an editable medicine entry from imported prescription medicine data and keeps nearly all
 * of its values in a backing row object, which the properties read and write. The constructor
 * resolves the medicine from its code type, a medicine master, a generic-name master, or a name
 * lookup, and then fills the row. For generic-name entries, Find使用薬 picks a concrete product from
 * the Sub master list, using the patient's latest dispensing record when several products share
 * the generic code. 同一内容で新規作成 copies the row-backed values into a new child of another
 * prescription. Many interface members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.Properties;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models.PrescriptionCSV
{
    public class 医薬品ForEdit : I医薬品, IUseDefaultTypeConverter
    {
        private readonly I薬品情報 薬品情報;
        /// <summary>
        /// Constructing has side effects: the new entry registers itself in parent.Children, and it
        /// may copy a master item into YAKMASList.Sub.
        /// </summary>
        public 医薬品ForEdit(I薬品情報 薬品情報, DateTime 調剤日, I処方 parent)
        {
            this.薬品情報 = 薬品情報;
            // The row must exist before any property is assigned, because Code, 名称, 単位薬価 and the
            // other setters below write straight into DataRow.
            datarow = new RPPSTMPHYRowForEdit(this);
            Parent = parent;
            parent.Children.Add(this);
            YAKMASItem 医薬品情報 = null;
            C一般名処方マスタ 一般名情報 = null;

            Is一般名処方 = false;
            // Code types other than these two leave both lookups null, so the name-based fallback
            // below always runs for them.
            switch (薬品情報.薬品コード種別)
            {
                case 薬品コード種別コード.MEDICINECODE:
                    // A non-numeric medicine code skips the master lookup, and the name fallback
                    // below handles the entry.
                    if (int.TryParse(薬品情報.薬品コード, out int code_int))
                    {
                        this.Code = code_int;
                        医薬品情報 = YAKMASList.Master.FindByCode(Code);
                    }
                    break;
                case 薬品コード種別コード.GENERIC_MEDICINECODE:
                    // Code 0 is written as the right-aligned text "        0" into knpplus; it may
                    // be replaced later by a product chosen through Find使用薬.
                    this.Code = 0;
                    Is一般名処方 = true;
                    一般名情報 = C一般名処方マスタ.From薬価基準コード(薬品情報.薬品コード);
                    break;

            }
            // Neither master matched: the name is tried against the medicine master for the price
            // revision of the dispensing date, and only when that fails is the entry treated as a
            // generic-name prescription and looked up in the generic master by name.
            if(医薬品情報 == null && 一般名情報 == null)
            {
                var 医薬品 = C医薬品マスター.FromName(薬品情報.薬品名称, Util.Get改定(調剤日));
                if (医薬品 != null)
                {
                    this.Code = 医薬品.医薬品コード;                
                    医薬品情報 = YAKMASList.Master.FindByCode(Code);
                } else
                {
                    Is一般名処方 = true;
                    一般名情報 = C一般名処方マスタ.FromName(薬品情報.薬品名称);
                }
            }
            // Sets the defaults; the master branch below may replace 薬価基準コード.
            規格数量 = 1;
            薬価基準コード = new C薬価基準コード("");

            if (医薬品情報 != null)
            {                
                this.名称 = 医薬品情報.yakname;
                this.単位薬価 = Convert.ToDecimal(医薬品情報.GetYakcost(調剤日));
                this.麻毒覚向 = 医薬品情報.Get麻毒覚向();
                this.Is後発品 = 医薬品情報.GetYakflag(調剤日) != 0;
                this.数量単位 = C医薬品マスター.Get数量単位(医薬品情報.yakunit);
                this.薬価基準コード = new C薬価基準コード(医薬品情報.manyvol);
            } else if (一般名情報 != null)
            {
               
                Is一般名処方 = true;
                this.一般名 = 一般名情報.名称;
                var 使用薬 = Find使用薬(一般名情報, parent, 調剤日);
                if (使用薬 != null)
                {
                    this.Code = 使用薬.Code;
                    this.名称 = 使用薬.yakname;
                    this.薬価基準コード = new C薬価基準コード(使用薬.manyvol);
                }
                else
                {
                    this.名称 = 一般名情報.一般名処方の記載例;
                }
                // Takes the trailing run of characters that are not full-width digits from the
                // generic spec, e.g. "５ｍｇ" gives "ｍｇ"; if the spec ends in a digit there is no
                // match, and the unit name from the input is used instead.
                var regexp = new Regex("[^０-９]+$");
                var match = regexp.Match(一般名情報.規格);
                this.数量単位 = C医薬品マスター.Get数量単位(match.Success ? match.Value : 薬品情報.単位名);
            } else
            {
                this.名称 = 薬品情報.薬品名称;
                // The 【般】 prefix is added only once, so a name that already carries it is left
                // unchanged.
                if(Is一般名処方 && !名称.StartsWith("【般】"))
                {
                    this.名称 = "【般】" + 名称;
                }
                this.数量単位 = C医薬品マスター.Get数量単位(薬品情報.単位名);
            }
            // Stored as text in heft; e.g. 用量 3 with 単位変換係数 0.5 gives 1.5.
            this.処方せんに記載の使用量 = 薬品情報.用量 * 薬品情報.単位変換係数;
            // When Code came from Find使用薬, 医薬品情報 is null, so nothing is copied in that case.
            if(YAKMASList.Sub.FindByCode(Code) == null && 医薬品情報 != null)
            {
                YAKMASList.CopyToSub(医薬品情報);
            }
            return;
        }

        /// <summary>
        /// Returns the Sub-list item whose knpplus maps to the same generic code. One match is
        /// returned directly and none gives null. With several matches, the patient's most recent
        /// dispensing record among the candidates decides, and null is returned when the patient or
        /// a matching record is missing.
        /// </summary>
        private static YAKMASItem Find使用薬(C一般名処方マスタ 一般名, I処方 処方, DateTime 調剤日)
        {
            var list = from item in YAKMASList.Sub
                       where C医薬品マスター.FromKnpplus(item.knpplus, 調剤日)?.一般名 is I一般名処方マスタ 該当一般名 && 該当一般名.一般名コード == 一般名.一般名コード
                       select item;
            
            if (list.Count() == 1)
            {
                return list.First();
            }

            if (list.Count() == 0)
            {
                return null;
            }
            // A null anywhere in the prescription, reception or patient chain leaves 患者ID empty,
            // and no history query is made.
            var 患者ID = 処方?.Get受付()?.患者?.ID; 
            if (!患者ID.HasValue)
            {
                return null;
            }

            
            using (var conn = new OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                conn.Open();
                // Candidate codes are the first 9 characters of knpplus, the same part that the
                // Code getter parses.
                var 候補コード = list.Select((item) => item.knpplus.Substring(0, 9)).ToList();
                // One "?" is generated for each candidate, e.g. three candidates give "in
                // (?,?,?)". The newest row by stmday, then by phycode, wins.
                using (var cmd = new OleDbCommand($@"
                        select top 1 knpplus 
                            from RPPALL
                            where patcod = ?
                            and mid(knpplus, 1, 9) in ({string.Join(",", 候補コード.Select((コード) => "?"))})
                            order by stmday desc, phycode desc", conn))
                {                    
                    // OleDb parameters are positional, so patcod must be added before the codes,
                    // in the same order as the placeholders.
                    cmd.Parameters.AddWithValue("@patcod", 患者ID.Value);
                    foreach (var コード in 候補コード)
                    {
                        cmd.Parameters.AddWithValue("@knpplus", コード);
                    }
                    // ExecuteScalar gives null when no row matches, which falls through to return
                    // null.
                    var 医薬品名 = (string)cmd.ExecuteScalar();
                    if (医薬品名 != null)
                    {
                        // Maps the stored code back to the candidate with the same 9-character
                        // prefix.
                        return list.First(item => item.knpplus.Substring(0, 9) == 医薬品名.Substring(0, 9));
                    }
                }
            }
            
            return null;
        }

        private readonly IRPPSTMPHYRow datarow;

        public IRPPSTMPHYRow DataRow => datarow;

        /// <summary>
        /// Parses the first 9 characters of knpplus. A null value, a value shorter than 9
        /// characters, or non-numeric text all give 0.
        /// </summary>
        public int Code
        {
            get
            {
                if (DataRow.knpplus == null)
                {
                    return 0;
                }
                if (DataRow.knpplus.Length < 9)
                {
                    return 0;
                }

                if (int.TryParse(DataRow.knpplus.Substring(0, 9), out int value))
                {
                    return value;
                }
                return 0;
            }
            // Keeps the 10th character of the previous knpplus, if there is one, and right-aligns
            // the value in 9 characters, e.g. "123456789A" set to 42 becomes "       42A". A
            // previous value of exactly 9 characters loses no suffix because it has none.
            set
            {
                string suffix = "";
                if (DataRow.knpplus != null && DataRow.knpplus.Length > 9)
                {
                    suffix = DataRow.knpplus.Substring(9, 1);
                }
                DataRow.knpplus = $"{value,9}{suffix,1}";
            }
        }

        public string YJコード => YJMap.ReceptCodeToYJCode(Code);
        

        /// <summary>
        /// A value starting with "-" parses as a negative code at any length; otherwise a value
        /// under 9 characters reads as 0, e.g. "-1" gives -1 but "12345" gives 0.
        /// </summary>
        public int 後発医薬品コード
        {
            get
            {
                if (DataRow.kouhatu_code == null)
                {
                    return 0;
                }
                if (DataRow.kouhatu_code.StartsWith("-") && int.TryParse(DataRow.kouhatu_code, out int value))
                {
                    return value;
                }
                if (DataRow.kouhatu_code.Length < 9)
                {
                    return 0;
                }
                if (int.TryParse(DataRow.kouhatu_code, out value))
                {
                    return value;
                }
                return 0;
            }
            set {
                // 0 is stored as null, which the getter reads back as 0.
                if(value == 0)
                {
                    DataRow.kouhatu_code = null;
                } else
                {
                    DataRow.kouhatu_code = value.ToString();
                }
            }
        }

        public string 名称
        {
            get => DataRow.yakname;
            set { DataRow.yakname = value; }
        }

        /// <summary>
        /// Stored as text; unparseable or missing text reads as 0.
        /// </summary>
        public decimal 単位薬価
        {
            get
            {
                if (!decimal.TryParse(DataRow.yakcost, out decimal value))
                {
                    return decimal.Zero;
                }
                return value;
            }
            set => DataRow.yakcost = value.ToString();
        }

        /// <summary>
        /// A stored 0 reads as 1, so the getter never returns 0.
        /// </summary>
        public int 規格数量
        {
            get
            {
                if (DataRow.yakrate == 0)
                {
                    return 1;
                }
                return DataRow.yakrate;
            }
            set => DataRow.yakrate = value;
        }

        /// <summary>
        /// yakrule holds 0 to 4. 麻 has no stored code: setting it leaves yakrule unchanged, and the
        /// getter never returns 麻.
        /// </summary>
        public 麻毒覚向コード 麻毒覚向
        {
            get
            {
                switch (DataRow.yakrule)
                {
                    case 1:
                        return 麻毒覚向コード.毒;
                    case 2:
                        return 麻毒覚向コード.劇;
                    case 3:
                        return 麻毒覚向コード.向;
                    case 4:
                        return 麻毒覚向コード.習;
                    default:
                        return 麻毒覚向コード.NONE;
                }
            }
            set {
                switch (value)
                {
                    case 麻毒覚向コード.麻:
                        break;
                    case 麻毒覚向コード.NONE:
                        DataRow.yakrule = 0;
                        break;
                    case 麻毒覚向コード.毒:
                        DataRow.yakrule = 1;
                        break;
                    case 麻毒覚向コード.劇:
                        DataRow.yakrule = 2;
                        break;
                    case 麻毒覚向コード.向:
                        DataRow.yakrule = 3;
                        break;
                    case 麻毒覚向コード.習:
                        DataRow.yakrule = 4;
                        break;
                }
            }
        }

        public bool Is後発品
        {
            get => DataRow.kouflag != 0;
            set => DataRow.kouflag = value ? 1 : 0;
        }

        /// <summary>
        /// Stored as the unit's abbreviation and converted back through the medicine master on each
        /// read.
        /// </summary>
        public 単位コード? 数量単位
        {
            get => C医薬品マスター.Get数量単位(DataRow.yakunit);
            set => DataRow.yakunit = C医薬品.Get数量単位略称(value);
        }

        public bool Is一般名処方
        {
            get => DataRow.is_ippan;
            set => DataRow.is_ippan = value;
        }
        public string 一般名
        {
            get => DataRow.ippanname;
            set => DataRow.ippanname = value;
        }

        public string 数量単位略称 => C医薬品.Get数量単位略称(数量単位);

        public decimal 処方せんに記載の使用量
        {
            get
            {
                if (!decimal.TryParse(DataRow.heft, out decimal value))
                {
                    return decimal.Zero;
                }
                return value;
            }
            set => DataRow.heft = value.ToString();
        }
        /// <summary>
        /// Unlike the other properties, this one is not kept in DataRow, and 同一内容で新規作成 does not
        /// copy it.
        /// </summary>
        public I薬価基準コード 薬価基準コード { get; set; }

        #region 未実装のプロパティ

        public I医薬品マスター 医薬品マスター => throw new NotImplementedException();

        public I一般名処方マスタ 一般名マスタ => throw new NotImplementedException();

        public bool Is混合 => throw new NotImplementedException();

        public decimal 調剤報酬明細に出力する使用量 => throw new NotImplementedException();

        public 形状Types 形状 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public int? 配合不適区分 => throw new NotImplementedException();

        public decimal 一回分使用量 => throw new NotImplementedException();

        public string 種別表記 => throw new NotImplementedException();

        public I処方 処方 => throw new NotImplementedException();

        public IModelSet ModelSet => throw new NotImplementedException();

        /// <summary>
        /// Set by the constructor to the owning prescription.
        /// </summary>
        public IModelBase Parent { get ; set ; }
        #endregion

        #region プロパティ変更通知

        /// <summary>
        /// None of the setters in this class call OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        #endregion

        #region 未実装のメソッド

        public void Calc依存フィールド()
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string Dump()
        {
            throw new NotImplementedException();
        }

        public string GetWarningText()
        {
            throw new NotImplementedException();
        }

        public string GetErrorText()
        {
            throw new NotImplementedException();
        }

        public decimal Get使用分薬価()
        {
            throw new NotImplementedException();
        }

        public decimal Get使用分選定療養薬価()
        {
            throw new NotImplementedException();
        }

        public string Get先発品情報(DateTime 調剤日)
        {
            throw new NotImplementedException();
        }

        public string Get後発医薬品情報(DateTime 調剤日)
        {
            throw new NotImplementedException();
        }

        public 混合区分コード? Get混合区分()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Yields an empty sequence instead of throwing, so callers can enumerate interactions
        /// safely.
        /// </summary>
        public IEnumerable<I相互作用> Get相互作用List()
        {
            yield break;
        }

        public IEnumerable<I公的負担> Get負担者()
        {
            throw new NotImplementedException();
        }

        public bool Has相互作用()
        {
            throw new NotImplementedException();
        }

        public void Load(IRPPSTMPHYRow row)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The copy comes from dest_処方.NewChild(), so it belongs to the destination prescription.
        /// Code is assigned first. 規格数量 and 薬価基準コード are not copied.
        /// </summary>
        public I医薬品 同一内容で新規作成(I処方 dest_処方)
        {
            I医薬品 copy = dest_処方.NewChild();
            copy.Code = Code;
            copy.一般名 = 一般名;
            copy.名称 = 名称;
            copy.単位薬価 = 単位薬価;
            copy.麻毒覚向 = 麻毒覚向;
            copy.Is後発品 = Is後発品;
            copy.処方せんに記載の使用量 = 処方せんに記載の使用量;
            copy.数量単位 = 数量単位;
            copy.Is一般名処方 = Is一般名処方;
            copy.後発医薬品コード = 後発医薬品コード;
            return copy;
        }

        public void 薬価更新(DateTime 調剤日)
        {
            throw new NotImplementedException();
        }

        #endregion

    }

}
