/*
 * Declares the drug record: 41 numbered fields with 識別子 fixed at 4. Decimals print through 0.####
 * and bools as "1" or "0". The exception is 一般名処方フラグ, which names FalseEmpty as its converter and
 * so prints "1" or nothing.
 */
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models.Nsips
{
    public class Nsips薬品Record : NsipsRecord
    {
        /// <summary>
        /// 表示区分 starts true, so a new record prints "1" for field 24 until a caller clears it.
        /// </summary>
        public Nsips薬品Record()
        {
            表示区分 = true;
        }

        [Field(1, Length = 1)]
        public int 識別子 => 4;

        [Field(2, Length = 3)]
        public int 薬品番号 { get; set; }

        [Field(3, Length = 3)]
        public int RP番号 { get; set; }

        [Field(4, Length = 1)]
        public Nsips薬品情報区分 情報区分 { get; set; }

        [Field(5, Length = 15)]
        public string YJコード { get; set; }

        [Field(6, Length = 15)]
        public string レセ電算コード { get; set; }

        [Field(7, Length = 15)]
        public string HOTコード { get; set; }

        [Field(8, Length = 15)]
        public string 明細コード { get; set; }

        [Field(9, Length = 80)]
        public string 薬品名 { get; set; }

        [Field(10, Length = 80)]
        public string 薬品一般名 { get; set; }

        /// <summary>
        /// Decimal fields with no Format print through 0.####: 0 prints "0" and 0.5 prints "0.5".
        /// </summary>
        [Field(11, Length = 10)]
        public decimal 不均等分割服用量_起床時 { get; set; }

        [Field(12, Length = 10)]
        public decimal 不均等分割服用量_朝 { get; set; }

        [Field(13, Length = 10)]
        public decimal 不均等分割服用量_昼 { get; set; }

        [Field(14, Length = 10)]
        public decimal 不均等分割服用量_夕 { get; set; }

        [Field(15, Length = 10)]
        public decimal 不均等分割服用量_寝る前 { get; set; }

        [Field(16, Length = 10)]
        public decimal 不均等分割服用量_予備 { get; set; }

        [Field(17, Length = 10)]
        public decimal 服用量 { get; set; }

        [Field(18, Length = 1)]
        public Nsips力価フラグ 力価フラグ { get; set; }

        [Field(19, Length = 12)]
        public string 服用単位 { get; set; }

        [Field(20, Length = 1)]
        public Nsips一包化区分 一包化区分 { get; set; }

        [Field(21, Length = 1)]
        public bool 粉砕区分 { get; set; }

        [Field(22, Length = 1)]
        public Nsips画像区分 画像区分 { get; set; }

        [Field(23, Length = 1)]
        public Nsips別包区分 別包区分 { get; set; }

        [Field(24, Length = 1)]
        public bool 表示区分 { get; set; }

        [Field(25, Length = 10)]
        public decimal 薬価 { get; set; }

        [Field(26, Length = 15)]
        public string 棚番号 { get; set; }

        [Field(27, Length = 15)]
        public string ロット番号 { get; set; }

        [Field(28, Length = 120)]
        public string 薬品コメント1 { get; set; }

        [Field(29, Length = 15)]
        public string 後発品変更前薬品_YJコード { get; set; }

        [Field(30, Length = 15)]
        public string 後発品変更前薬品_レセ電算コード { get; set; }

        [Field(31, Length = 15)]
        public string 後発品変更前薬品_HOTコード { get; set; }

        [Field(32, Length = 15)]
        public string 後発品変更前薬品名 { get; set; }

        [Field(33, Length = 1)]
        public bool 混合区分 { get; set; }

        /// <summary>
        /// This is the only nullable decimal here; null prints as empty rather than "0".
        /// </summary>
        [Field(34, Length = 9)]
        public decimal? 後発品変更前薬品_服用量 { get; set; }

        [Field(35, Length = 12)]
        public string 後発品変更前薬品_服用単位 { get; set; }

        [Field(36, Length = 10)]
        public decimal 一回服用量 { get; set; }

        [Field(37, Length = 120)]
        public string 薬品コメント2 { get; set; }

        [Field(38, Length = 120)]
        public string 薬品コメント3 { get; set; }

        [Field(39, Length = 120)]
        public string 薬品コメント4 { get; set; }

        [Field(40, Length = 120)]
        public string 薬品コメント5 { get; set; }

        /// <summary>
        /// NsipsField.Text looks up FalseEmpty by this name on the record type and calls it with
        /// the bool. Its result skips Escape.
        /// </summary>
        [Field(41, Length = 1, ConverterName = nameof(FalseEmpty))]
        public bool 一般名処方フラグ { get; set; }

        /// <summary>
        /// Must stay public, with one bool parameter and no overloads, for the reflection lookup.
        /// For false it returns an empty string where ConvertValue(bool) would return "0".
        /// </summary>
        public static string FalseEmpty(bool v) => v ? "1" : "";
    }
}
