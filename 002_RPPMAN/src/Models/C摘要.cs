/*
 * Wraps a summary row whose comment column stores a numeric comment code and free text joined by a
 * tab, and exposes them as two properties. Setting either property rewrites the whole column from
 * both values. Load cuts text that exceeds a limit read from a record attribute and logs a
 * warning. ToString shows the code's label before the text and reformats date-coded entries.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Records;
using System;
using System.Linq;

namespace RPPMAN.Models
{
    public class C摘要 : ModelBase<IRPPSTMTEKIYOURow>, I摘要, IUseDefaultTypeConverter
    {
        private string _comment => DataRow.comment;
        public コメントコード コメントコード
        {
            // With no tab, or a first part that is not an integer, the code falls back to 未分類;
            // e.g. "foo" gives 未分類 and "x\tfoo" gives 未分類.
            get => _comment.Split('\t') is var ss && ss.Length < 2 ? コメントコード.未分類 : int.TryParse(ss[0], out int code) ? (コメントコード)code : コメントコード.未分類;
            set => DataRow.comment = $"{(int)value}\t{文字データ}";
        }
        public string 文字データ
        {
            // Without a tab the whole column is the text; otherwise only the part after the first
            // tab is returned, so anything after a second tab is dropped.
            get => _comment.Split('\t') is var ss && ss.Length < 2 ? _comment : ss[1];
            set
            {
                if (_comment == value) return;

                DataRow.comment = $"{(int)コメントコード}\t{value}";
            }
        }

        public C摘要(IModelSet modelset) : base(modelset) { }

        public override int GetHashCode()
        {
            return 0 ^ コメントコード.GetHashCode() ^ 文字データ.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is I摘要 item)) return false;
            if (コメントコード != item.コメントコード) return false;
            if (文字データ != item.文字データ) return false;
            return true;
        }

        private static int 摘要最大文字数()
        {
            // The attribute gives a byte limit, and halving it assumes two bytes per character, so
            // a limit of 100 bytes allows 50 characters.
            return (typeof(C摘要欄Record).GetProperty(nameof(C摘要欄Record.文字データ)).GetCustomAttributes(typeof(項目Attribute), false)[0] as 項目Attribute).最大バイト数 / 2;
        }

        public I摘要 同一内容で新規作成(I受付 dest_受付)
        {
            var result = dest_受付.New摘要();
            var source = (System.Data.DataRow)(object)DataRow;
            var dest = (System.Data.DataRow)(object)((IModelBase<IRPPSTMTEKIYOURow>)result).DataRow;
            // id and stmcode are skipped so the copy keeps the key and parent link that New摘要 gave
            // it.
            var columns = source.Table.Columns.Cast<System.Data.DataColumn>().Where(c => c.ColumnName != "id" && c.ColumnName != "stmcode");
            foreach (var c in columns)
            {
                dest[c] = source[c];
            }
            return result;
        }

        public override string GetWarningText()
        {
            return "";
        }
        public override string GetErrorText()
        {
            return "";
        }

        public override void Load(IRPPSTMTEKIYOURow tekiyou)
        {
            base.Load(tekiyou);
            var max = 摘要最大文字数();
            if (文字データ.Length > max)
            {
                文字データ = 文字データ.Substring(0, max);
                // The warning quotes the text after it was cut.
                ModelSet.AddWarning($"摘要「{文字データ}」が{max}文字を超えています。", tekiyou);
            }
        }

        public override string ToString()
        {
            if (コメントコード == コメントコード.未分類) return 文字データ;
            var text = 文字データ;
            // Codes whose decimal form starts with 850 hold dates: the text is narrowed to
            // half-width with the Japanese locale, parsed as a date code and shortened.
            if (((int)コメントコード).ToString().StartsWith("850"))
            {
                text = Util.DateToShortString(Util.CodeStringToDate(Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041)));
            }
            return $"{コメントコード.GetLabel()} {text}";
        }
    }
}
