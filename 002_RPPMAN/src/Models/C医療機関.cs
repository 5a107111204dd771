/*
 * A medical-institution model over an IRPPSTMBYOINRow. ID and name come from the row, while phone,
 * address and code values come from its linked MEDMAS row. Those values return null when there is
 * no MEDMAS row, except 医療機関コード, which returns "". Load warns when MEDMAS is missing. It also cuts
 * 名称 down to a length taken from the 項目Attribute on Cレセプト共通Record, warning when it does so.
 */
using System.Data;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Records;
using System;
using RPPMAN.Enums;

namespace RPPMAN.Models
{
    public class C医療機関 : ModelBase<IRPPSTMBYOINRow>,I医療機関
    {
        /// <summary>
        /// Null means 名称 falls back to the row's medname; Load sets it when truncating.
        /// </summary>
        string _名称 = null;

        public IMEDMASRow Medmas {
            get
            {
                return DataRow.MEDMASRow;
            }
            set
            {
                DataRow.MEDMASRow = value;
                // Setting Medmas also overwrites the row's medname with medknj.
                DataRow.medname = value.medknj;
            }
        }

        public int ID {  get { return DataRow.medcode; } set { DataRow.medcode = value; } }
        public string フリガナ { get { return Medmas?.medank; } }
        public virtual string 名称 { get{ return _名称 ?? Util.全角項目正規化(DataRow.medname); } set { _名称 = value; } }

        public string Tel { get { return Medmas?.telnum; } }
        public string Fax { get { return Medmas?.faxnum; } }
        public string 郵便番号 { get { return Medmas?.郵便番号; } }
        public virtual string 所在地 { get { return Medmas == null ? null : Util.全角項目正規化(Medmas.medad1 + "\u3000" + Medmas.medad2); } }
        /// <summary>
        /// prefcode is parsed as an int and cast to the enum without a range check; non-numeric
        /// text gives null.
        /// </summary>
        public virtual 都道府県コード? 都道府県 { get { if (Medmas == null) return null; int i; if (!int.TryParse(Medmas.prefcode, out i)) return null; return (都道府県コード)i; } }
        public virtual 点数表コード? 点数表 { get { if (Medmas == null) return null; int i; if (!int.TryParse(Medmas.kindcode, out i)) return null; return (点数表コード)i; } }
        public virtual string 医療機関コード { get { if (Medmas == null) return ""; return Medmas.orgcode; } }

        public C医療機関(ModelSet modelset):base(modelset)
        {

        }

        public override string GetWarningText()
        {
            return "";
        }
        public override string GetErrorText()
        {
            return "";
        }

        public int CompareTo(I医療機関 other)
        {
            return ID.CompareTo(other.ID);
        }


        public override void Load(IRPPSTMBYOINRow byoin)
        {
            base.Load(byoin);

            if(Medmas == null)
            {
                ModelSet.AddWarning($"医療機関:{byoin.medcode}:{byoin.medname}のマスターデータがありません。", byoin);
            }
            //医療機関名の文字数チェック
            var maxlen = 医療機関名最大文字数();
            // E.g. a 最大バイト数 of 40 allows 20 characters, so a 25-character name keeps its first 20,
            // and the warning quotes the full original.
            if(名称.Length  > maxlen)
            {
                var name = 名称;
                //補正する
                名称 = name.Substring(0, maxlen);

                ModelSet.AddWarning($"医療機関名「{name}」が{maxlen}文字を超えています。", byoin);
            }
        }

        public override string Dump()
        {
            return $"{ID} {名称}\r\n";
        }

        private static int 医療機関名最大文字数()
        {
            // Reflection runs on every call; dividing bytes by 2 treats each character as two
            // bytes.
            return (typeof(Cレセプト共通Record).GetProperty("医療機関名称_所在地_名称").GetCustomAttributes(typeof(項目Attribute), false)[0] as 項目Attribute).最大バイト数 / 2;
        }
    }
}
