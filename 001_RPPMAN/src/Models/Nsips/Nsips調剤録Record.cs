/*
 * Declares the dispensing-record fields: 21 numbered amounts with 識別子 fixed at 5, all printed as
 * plain integers through ConvertValue(int).
 */
namespace RPPMAN.Models.Nsips
{
    public class Nsips調剤録Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 5;

        /// <summary>
        /// Nullable amounts print empty when null, so a missing total stays distinct from a printed
        /// 0.
        /// </summary>
        [Field(2, Length = 8)]
        public int? 薬剤料の合計 { get; set; }

        [Field(3, Length = 8)]
        public int? 薬剤調製料の合計 { get; set; }

        [Field(4, Length = 8)]
        public int? 薬学管理料の合計 { get; set; }

        [Field(5, Length = 8)]
        public int? 特定保健医療材料料 { get; set; }

        [Field(6, Length = 8)]
        public int? 保険請求点数 { get; set; }

        [Field(7, Length = 8)]
        public int? 基本加算 { get; set; }

        [Field(8, Length = 8)]
        public int? 調剤基本料 { get; set; }

        [Field(9, Length = 8)]
        public int? 加算の合計 { get; set; }

        [Field(10, Length = 8)]
        public int? 薬歴 { get; set; }

        [Field(11, Length = 8)]
        public int? その他の指導料 { get; set; }

        [Field(12, Length = 8)]
        public int? 加算等 { get; set; }

        /// <summary>
        /// 合計点数 and 一部負担金 are non-nullable, so an unset value prints "0" rather than empty.
        /// </summary>
        [Field(13, Length = 8)]
        public int 合計点数 { get; set; }

        [Field(14, Length = 8)]
        public int 一部負担金 { get; set; }

        [Field(15, Length = 8)]
        public int? 容器金額 { get; set; }

        [Field(16, Length = 8)]
        public int? その他金額 { get; set; }

        [Field(17, Length = 8)]
        public int? 前回迄未収金 { get; set; }

        [Field(18, Length = 8)]
        public int? 今回請求額 { get; set; }

        [Field(19, Length = 8)]
        public int? 合計請求額 { get; set; }

        [Field(20, Length = 8)]
        public int? 今回入金額 { get; set; }

        [Field(21, Length = 8)]
        public int? 未収金 { get; set; }
    }
}
