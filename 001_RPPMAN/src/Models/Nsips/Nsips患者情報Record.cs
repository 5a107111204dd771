/*
 * Declares the patient record: 50 numbered fields with 識別子 fixed at 1. Fields 23 to 25 are
 * read-only constants, two empty strings and a null date, so they always print as empty text.
 * Every other field except 識別子 is settable and prints through the FieldAttribute.ConvertValue
 * overloads.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System;

namespace RPPMAN.Models.Nsips
{
    public class Nsips患者情報Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 1;

        [Field(2, Length = 15)]
        public string 患者コード { get; set; }

        [Field(3, Length = 40)]
        public string 患者カナ氏名 { get; set; }

        [Field(4, Length = 40)]
        public string 患者漢字氏名 { get; set; }

        /// <summary>
        /// Enum fields print the member's CodeText if it carries one, else its underlying number.
        /// </summary>
        [Field(5, Length = 1)]
        public Nsips性別 性別 { get; set; }

        [Field(6, Length = 8)]
        public DateTime 生年月日 { get; set; }

        [Field(7, Length = 7)]
        public string 郵便番号 { get; set; }

        [Field(8, Length = 80)]
        public string 住所 { get; set; }

        [Field(9, Length = 15)]
        public string 自宅電話番号 { get; set; }

        [Field(10, Length = 15)]
        public string 勤務先電話番号 { get; set; }

        [Field(11, Length = 15)]
        public string 緊急連絡先 { get; set; }

        [Field(12, Length = 15)]
        public string メールアドレス { get; set; }

        [Field(13, Length = 1)]
        public Nsips一部負担金区分 一部負担金区分 { get; set; }

        [Field(14, Length = 1)]
        public Nsips保険種別 保険種別 { get; set; }

        [Field(15, Length = 15)]
        public string 保険者番号 { get; set; }

        [Field(16, Length = 8)]
        public DateTime? 保険者番号取得日 { get; set; }

        [Field(17, Length = 40)]
        public string 被保険者証記号 { get; set; }

        [Field(18, Length = 40)]
        public string 被保険者証番号 { get; set; }

        [Field(19, Length = 1)]
        public Nsips被保険者被扶養者 被保険者被扶養者 { get; set; }

        /// <summary>
        /// Ints without Format print plainly, e.g. 30 prints as "30" and an unset value as "0".
        /// </summary>
        [Field(20, Length = 3)]
        public int 患者負担率 { get; set; }

        [Field(21, Length = 3)]
        public int 保険給付率 { get; set; }

        [Field(22, Length = 1)]
        public Nsips職務上の事由 職務上の事由 { get; set; }

        [Field(23, Length = 15)]
        public string 老人保険市町村番号 => "";

        [Field(24, Length = 15)]
        public string 老人保健受給者番号 => "";

        [Field(25, Length = 8)]
        public DateTime? 老人保健市町村番号取得日 => null;

        /// <summary>
        /// Each of the four groups from here to field 37 is two strings and a nullable date; an
        /// unset date prints empty.
        /// </summary>
        [Field(26, Length = 15)]
        public string 第一公費負担者番号 { get; set; }

        [Field(27, Length = 15)]
        public string 第一公費受給者番号 { get; set; }

        [Field(28, Length = 8)]
        public DateTime? 第一公費負担者番号取得日 { get; set; }

        [Field(29, Length = 15)]
        public string 第二公費負担者番号 { get; set; }

        [Field(30, Length = 15)]
        public string 第二公費受給者番号 { get; set; }

        [Field(31, Length = 8)]
        public DateTime? 第二公費負担者番号取得日 { get; set; }

        [Field(32, Length = 15)]
        public string 第三公費負担者番号 { get; set; }

        [Field(33, Length = 15)]
        public string 第三公費受給者番号 { get; set; }

        [Field(34, Length = 8)]
        public DateTime? 第三公費負担者番号取得日 { get; set; }

        [Field(35, Length = 15)]
        public string 特殊公費負担者番号 { get; set; }

        [Field(36, Length = 15)]
        public string 特殊公費受給者番号 { get; set; }

        [Field(37, Length = 8)]
        public DateTime? 特殊公費負担者番号取得日 { get; set; }

        [Field(38, Length = 1)]
        public Nsips一包化区分 一包化指示 { get; set; }

        /// <summary>
        /// Fields 39 to 48 are bools that print "1" or "0"; an unset one prints "0".
        /// </summary>
        [Field(39, Length = 1)]
        public bool 粉砕指示 { get; set; }

        [Field(40, Length = 1)]
        public bool 注意薬あり { get; set; }

        [Field(41, Length = 1)]
        public bool 相互作用チェック { get; set; }

        [Field(42, Length = 1)]
        public bool 相互作用チェック_他薬局 { get; set; }

        [Field(43, Length = 1)]
        public bool 投与量オーバー_劇毒 { get; set; }

        [Field(44, Length = 1)]
        public bool 投与量オーバー_向 { get; set; }

        [Field(45, Length = 1)]
        public bool 投与量オーバー_他 { get; set; }

        [Field(46, Length = 1)]
        public bool 長禁 { get; set; }

        [Field(47, Length = 1)]
        public bool 重複投与 { get; set; }

        [Field(48, Length = 1)]
        public bool 重複投与_他薬局 { get; set; }

        /// <summary>
        /// A non-null value whose runtime type implements Iレセプト種別 is routed to that overload, which
        /// returns GetText(). A null value prints empty without any call.
        /// </summary>
        [Field(49, Length = 4)]
        public Iレセプト種別 保険種別コード { get; set; }

        /// <summary>
        /// ConvertValue and Escape do not cut strings to Length, so a value longer than 2
        /// characters still prints in full.
        /// </summary>
        [Field(50, Length = 2)]
        public string 被保険者証枝番 { get; set; }
    }
}
