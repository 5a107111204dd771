/*
 * Defines two fixed-layout NSIPS record types as NsipsRecord subclasses, each property tagged with
 * a Field attribute that gives its position and width. Both start with a constant 識別子 at position
 * 1, 6 and 7 respectively, which tells the record types apart. The 明細 record holds ten numbered
 * pairs of a code slot and a content slot, which the two Set methods fill by slot number.
 */
using RPPMAN.Enums;

namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Field widths sum to 1010: 1 + 3 + six 8-wide amounts (48) + ten 15-wide codes and 80-wide
    /// texts (950) + the final 8.
    /// </summary>
    public class Nsips調剤録明細Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 6;
        [Field(2, Length = 3)]
        public int RP番号 { get; set; }
        /// <summary>
        /// Amounts are int?, so a record can carry no value rather than 0.
        /// </summary>
        [Field(3, Length = 8)]
        public int? 薬剤調製料 { get; set; }
        [Field(4, Length = 8)]
        public int? 薬剤料 { get; set; }
        [Field(5, Length = 8)]
        public int? 数量 { get; set; }
        [Field(6, Length = 8)]
        public int? 小計 { get; set; }
        [Field(7, Length = 8)]
        public int? 薬剤加算 { get; set; }
        [Field(8, Length = 8)]
        public int? 合計 { get; set; }
        /// <summary>
        /// Slot 01; the ten slots alternate code (positions 9, 11, …, 27) and content (10, 12, …,
        /// 28).
        /// </summary>
        [Field(9, Length = 15)]
        public 加算料コード? 薬剤加算コード01 { get; set; }
        [Field(10, Length = 80)]
        public string 薬剤加算の内容01 { get; set; }
        [Field(11, Length = 15)]
        public 加算料コード? 薬剤加算コード02 { get; set; }
        [Field(12, Length = 80)]
        public string 薬剤加算の内容02 { get; set; }
        [Field(13, Length = 15)]
        public 加算料コード? 薬剤加算コード03 { get; set; }
        [Field(14, Length = 80)]
        public string 薬剤加算の内容03 { get; set; }
        [Field(15, Length = 15)]
        public 加算料コード? 薬剤加算コード04 { get; set; }
        [Field(16, Length = 80)]
        public string 薬剤加算の内容04 { get; set; }
        [Field(17, Length = 15)]
        public 加算料コード? 薬剤加算コード05 { get; set; }
        [Field(18, Length = 80)]
        public string 薬剤加算の内容05 { get; set; }
        [Field(19, Length = 15)]
        public 加算料コード? 薬剤加算コード06 { get; set; }
        [Field(20, Length = 80)]
        public string 薬剤加算の内容06 { get; set; }
        [Field(21, Length = 15)]
        public 加算料コード? 薬剤加算コード07 { get; set; }
        [Field(22, Length = 80)]
        public string 薬剤加算の内容07 { get; set; }
        [Field(23, Length = 15)]
        public 加算料コード? 薬剤加算コード08 { get; set; }
        [Field(24, Length = 80)]
        public string 薬剤加算の内容08 { get; set; }
        [Field(25, Length = 15)]
        public 加算料コード? 薬剤加算コード09 { get; set; }
        [Field(26, Length = 80)]
        public string 薬剤加算の内容09 { get; set; }
        [Field(27, Length = 15)]
        public 加算料コード? 薬剤加算コード10 { get; set; }
        [Field(28, Length = 80)]
        public string 薬剤加算の内容10 { get; set; }
        [Field(29, Length = 8)]
        public int? 調剤管理料 { get; set; }

        /// <summary>
        /// Stores code in slot i, counted from 1; any i outside 1–10 matches no case and changes
        /// nothing, without raising an error.
        /// </summary>
        public void Set薬剤加算コード(int i, 加算料コード code)
        {
            switch (i)
            {
                case 1:
                    this.薬剤加算コード01 = code;
                    break;
                case 2:
                    this.薬剤加算コード02 = code;
                    break;
                case 3:
                    this.薬剤加算コード03 = code;
                    break;
                case 4:
                    this.薬剤加算コード04 = code;
                    break;
                case 5:
                    this.薬剤加算コード05 = code;
                    break;
                case 6:
                    this.薬剤加算コード06 = code;
                    break;
                case 7:
                    this.薬剤加算コード07 = code;
                    break;
                case 8:
                    this.薬剤加算コード08 = code;
                    break;
                case 9:
                    this.薬剤加算コード09 = code;
                    break;
                case 10:
                    this.薬剤加算コード10 = code;
                    break;
            }
        }

        /// <summary>
        /// Same slot numbering as Set薬剤加算コード, for the content text; call both with the same i to
        /// keep a code and its content in one pair.
        /// </summary>
        public void Set薬剤加算の内容(int i, string text)
        {
            switch (i)
            {
                case 1:
                    this.薬剤加算の内容01 = text;
                    break;
                case 2:
                    this.薬剤加算の内容02 = text;
                    break;
                case 3:
                    this.薬剤加算の内容03 = text;
                    break;
                case 4:
                    this.薬剤加算の内容04 = text;
                    break;
                case 5:
                    this.薬剤加算の内容05 = text;
                    break;
                case 6:
                    this.薬剤加算の内容06 = text;
                    break;
                case 7:
                    this.薬剤加算の内容07 = text;
                    break;
                case 8:
                    this.薬剤加算の内容08 = text;
                    break;
                case 9:
                    this.薬剤加算の内容09 = text;
                    break;
                case 10:
                    this.薬剤加算の内容10 = text;
                    break;
            }
        }
    }

    /// <summary>
    /// Field widths sum to 115. Unlike the 明細 slots, 算定コード, 回数 and 点数 are non-nullable, so a record
    /// always carries a value, defaulting to 0 or the enum's zero value.
    /// </summary>
    public class Nsips基本料_薬学管理料情報Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 7;
        [Field(2, Length = 3)]
        public int 加算番号 { get; set; }
        [Field(3, Length = 15)]
        public 加算料コード 算定コード { get; set; }
        [Field(4, Length = 80)]
        public string 算定名称 { get; set; }
        [Field(5, Length = 8)]
        public int 回数 { get; set; }
        [Field(6, Length = 8)]
        public int 点数 { get; set; }
    }
}
