using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models.PrescriptionCSV
{
    /// <summary>
    /// The rest of the prescription line under edit: it follows the rules of C処方 on its own
    /// drugs, belongs to no model set, and gets its drugs only from the imported file.
    /// </summary>
    public partial class 処方ForEdit
    {
        private readonly BindingList<Iコメント> コメントs = new BindingList<Iコメント>();
        private BindingList<I調剤> m_調剤List;

        private 処方ForEdit(I調剤 調剤, 剤形コード 剤形, I用法 用法, 剤判定Types 剤判定)
        {
            this.調剤 = 調剤;
            this.剤形 = 剤形;
            this.用法 = 用法;
            this.剤判定 = 剤判定;
        }

        public IModelSet ModelSet => null;

        public IModelBase Parent { get; set; }

        public BindingList<Iコメント> コメントList => コメントs;

        public BindingList<I調剤> 調剤List => m_調剤List ?? (m_調剤List = new BindingList<I調剤> { 調剤 });

        public decimal 一日に服用する回数 => 用法.一日に服用する回数;

        public IEnumerable<I医薬品> 医薬品List_同一処方欄にまとめられるものを含む => Children;

        /// <summary>
        /// Days only count for 頓服, as in C処方.
        /// </summary>
        public int 投薬日数
        {
            get => 剤形 == 剤形コード.頓服 ? DataRow.days : 0;
            set => DataRow.days = value;
        }

        public bool Is合算あり() => 剤判定 == 剤判定Types.合算あり;

        public bool Is配合不適() => 剤判定 == 剤判定Types.配合不適;

        public bool Is継続() => 剤判定 == 剤判定Types.継続;

        public bool Is液剤を含む() => Children.Any(医薬品 => 医薬品.Is液剤());

        /// <summary>
        /// Internal medicine lines with the same usage are one preparation unless marked
        /// incompatible or continued.
        /// </summary>
        public bool Is同一剤(I処方 other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;
            if (剤形 != 剤形コード.内服薬 && 剤形 != 剤形コード.調剤) return false;
            if (other.剤形 != 剤形コード.内服薬 && other.剤形 != 剤形コード.調剤) return false;
            return 用法.Equals(other.用法) && Is液剤を含む() == other.Is液剤を含む() && !Is配合不適() && !Is継続();
        }

        /// <summary>
        /// The insurer always, and each public funding the dispensing does not exclude.
        /// </summary>
        public IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List)
        {
            var 保険 = 公的負担List.OfType<I保険者>().FirstOrDefault();
            if (保険 != null)
                yield return 保険;
            var flags = new[] { 公費除外Flags.F公費除外_1, 公費除外Flags.F公費除外_2, 公費除外Flags.F公費除外_3, 公費除外Flags.F公費除外_4 };
            var i = 0;
            foreach (var 公費 in 公的負担List.OfType<I公費>())
            {
                if (i < flags.Length && (調剤.公費除外 & flags[i]) == 0)
                    yield return 公費;
                i++;
            }
        }

        /// <summary>
        /// Drug price units of the line, as in C処方: up to 15 yen is 1, then one a started 10 yen.
        /// </summary>
        public int Get単位薬剤料(Predicate<IEnumerable<I公的負担>> check)
        {
            var sum = decimal.Zero;
            foreach (var 医薬品 in Children)
            {
                if (check == null || check(医薬品.Get負担者()))
                    sum += 医薬品.Get使用分薬価();
            }
            return 単位薬剤料(sum);
        }

        public int Get選定療養単位薬剤料()
        {
            var sum = decimal.Zero;
            foreach (var 医薬品 in Children)
                sum += 医薬品.Get使用分選定療養薬価();
            return 単位薬剤料(sum);
        }

        private static int 単位薬剤料(decimal sum)
        {
            if (sum == decimal.Zero) return 0;
            if (sum <= 15) return 1;
            return decimal.ToInt32(decimal.Ceiling((sum - 15) / 10 + 1));
        }

        public 薬剤料の算定単位Types Get薬剤料の算定単位(DateTime 調剤日)
        {
            switch (剤形)
            {
                case 剤形コード.none:
                case 剤形コード.内服薬:
                case 剤形コード.調剤:
                    return 薬剤料の算定単位Types.錠;
                case 剤形コード.頓服:
                    return Util.Get改定(調剤日) == 改定._2022_04_01 ? 薬剤料の算定単位Types.剤 : 薬剤料の算定単位Types.錠;
            }
            return 薬剤料の算定単位Types.剤;
        }

        public void 薬価更新(DateTime 調剤日)
        {
            foreach (var 医薬品 in Children)
                医薬品.薬価更新(調剤日);
        }

        /// <summary>
        /// A copy sharing drugs and comments, with no dispensing yet.
        /// </summary>
        public I処方 Clone()
        {
            var result = new 処方ForEdit(調剤, 剤形, 用法, 剤判定);
            result.m_調剤List = new BindingList<I調剤>();
            foreach (var 医薬品 in Children)
                result.Children.Add(医薬品);
            foreach (var コメント in コメントList)
                result.コメントList.Add(コメント);
            return result;
        }

        /// <summary>
        /// Lines compare in the order of the prescription.
        /// </summary>
        public int CompareTo(I処方 other)
        {
            var list = 調剤.処方せん.Children;
            return list.IndexOfRef(調剤).CompareTo(list.IndexOfRef(other.調剤List.FirstOrDefault()));
        }

        public I医薬品 FindChild(IRPPSTMPHYRow row)
        {
            return Children.FirstOrDefault(医薬品 => ReferenceEquals(医薬品.DataRow, row));
        }

        /// <summary>
        /// The drugs of an imported line come from its file, through EditDataFactory.
        /// </summary>
        public I医薬品 NewChild()
        {
            throw new NotSupportedException("取込中の処方に医薬品を追加できるのは処方せんファイルからだけです");
        }

        /// <summary>
        /// An imported line is built from its file, not from a row.
        /// </summary>
        public void Load(IRPPSTMINFORow row)
        {
            throw new NotSupportedException("取込中の処方は処方せんファイルから作ります");
        }

        /// <summary>
        /// The form and usage go to the row's zain and usage columns.
        /// </summary>
        public void Calc依存フィールド()
        {
            Zain.Set剤形(DataRow, 剤形);
            Zain.Set用法(DataRow, 用法);
        }

        public void Delete()
        {
            DataRow.Delete();
        }

        public string Dump()
        {
            return 剤形 + " " + 用法?.ToString() + "\r\n";
        }

        public string GetWarningText() => "";

        public string GetErrorText() => "";
    }
}
