/*
 * Declares the prescription-level record: 45 numbered fields, the first of which, 識別子, is fixed at
 * 2. Values print through FieldAttribute.ConvertValue: dates with Length 8 as yyyyMMdd, bools as
 * "1" or "0", ints without padding, and enums as their CodeText or number. Nullable properties
 * print empty when null, while non-nullable ones always print a value.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.Models.Nsips
{
    public class Nsips処方箋情報Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 2;

        [Field(2, Length = 15)]
        public string 処方箋番号 { get; set; }

        /// <summary>
        /// With no Format the number is not zero-padded to Length 5: 受付番号 7 prints as "7".
        /// </summary>
        [Field(3, Length = 5)]
        public int 受付番号 { get; set; }

        [Field(4, Length = 1)]
        public Nsips更新区分 更新区分 { get; set; }

        /// <summary>
        /// Unlike the nullable dates below, an unset 処方箋交付年月日 holds default(DateTime) and still
        /// prints a date instead of empty text.
        /// </summary>
        [Field(5, Length = 8)]
        public DateTime 処方箋交付年月日 { get; set; }

        /// <summary>
        /// Null prints as empty; a set value prints as yyyyMMdd because Length is 8.
        /// </summary>
        [Field(6, Length = 8)]
        public DateTime? 使用期限年月日 { get; set; }

        [Field(7, Length = 8)]
        public DateTime? 受付年月日 { get; set; }

        [Field(8, Length = 8)]
        public DateTime 調剤年月日 { get; set; }

        [Field(9, Length = 1)]
        public Nsips妊娠授乳区分 妊娠授乳区分 { get; set; }

        /// <summary>
        /// Prints "1" when true and "0" when false, so an unset flag prints "0".
        /// </summary>
        [Field(10, Length = 1)]
        public bool 強制監査指示フラグ { get; set; }

        /// <summary>
        /// Null prints as empty; a value goes through the Enum overload.
        /// </summary>
        [Field(11, Length = 1)]
        public Nsips医療機関コード種別? 医療機関コード種別 { get; set; }

        [Field(12, Length = 15)]
        public string 医療機関コード { get; set; }

        [Field(13, Length = 15)]
        public string 医療機関レセプトコード { get; set; }

        [Field(14, Length = 2)]
        public 都道府県コード? 医療機関都道府県コード { get; set; }

        [Field(15, Length = 80)]
        public string 医療機関名 { get; set; }

        [Field(16, Length = 7)]
        public string 医療機関郵便番号 { get; set; }

        [Field(17, Length = 80)]
        public string 医療機関所在地 { get; set; }

        [Field(18, Length = 15)]
        public string 医療機関電話番号 { get; set; }

        [Field(19, Length = 15)]
        public string 診療科コード { get; set; }

        [Field(20, Length = 40)]
        public string 診療科名 { get; set; }

        [Field(21, Length = 15)]
        public string 病棟コード { get; set; }

        [Field(22, Length = 40)]
        public string 病棟名 { get; set; }

        [Field(23, Length = 15)]
        public string 医師コード { get; set; }

        [Field(24, Length = 40)]
        public string 医師カナ氏名 { get; set; }

        [Field(25, Length = 40)]
        public string 医師漢字氏名 { get; set; }

        [Field(26, Length = 15)]
        public string 薬剤師コード { get; set; }

        [Field(27, Length = 40)]
        public string 薬剤師名 { get; set; }

        [Field(28, Length = 400)]
        public string 医師同意変更内容 { get; set; }

        [Field(29, Length = 400)]
        public string 医師疑義回答内容 { get; set; }

        [Field(30, Length = 15)]
        public string 麻薬施用者免許番号 { get; set; }

        [Field(31, Length = 80)]
        public string 麻薬施用患者住所 { get; set; }

        [Field(32, Length = 15)]
        public string 麻薬施用患者電話番号 { get; set; }

        [Field(33, Length = 120)]
        public string 処方箋コメント { get; set; }

        [Field(34, Length = 120)]
        public string 処方箋情報部予備 { get; set; }

        /// <summary>
        /// Each of the eight issue flags, fields 35 to 42, uses the same enum type and prints
        /// through the Enum overload.
        /// </summary>
        [Field(35, Length = 1)]
        public Nsips発行フラグ 薬袋発行フラグ { get; set; }

        [Field(36, Length = 1)]
        public Nsips発行フラグ 薬情発行フラグ { get; set; }

        [Field(37, Length = 1)]
        public Nsips発行フラグ 服薬手帳発行フラグ { get; set; }

        [Field(38, Length = 1)]
        public Nsips発行フラグ 領収書発行フラグ { get; set; }

        [Field(39, Length = 1)]
        public Nsips発行フラグ 帳票A発行フラグ { get; set; }

        [Field(40, Length = 1)]
        public Nsips発行フラグ 帳票B発行フラグ { get; set; }

        [Field(41, Length = 1)]
        public Nsips発行フラグ 帳票C発行フラグ { get; set; }

        [Field(42, Length = 1)]
        public Nsips発行フラグ 明細書発行フラグ { get; set; }

        /// <summary>
        /// Null prints as empty, so an absent count stays distinct from a printed 0.
        /// </summary>
        [Field(43, Length = 1)]
        public int? 総使用回数 { get; set; }

        [Field(44, Length = 1)]
        public int? 調剤実施回数 { get; set; }

        [Field(45, Length = 8)]
        public DateTime? 次回調剤予定日 { get; set; }
    }
}
