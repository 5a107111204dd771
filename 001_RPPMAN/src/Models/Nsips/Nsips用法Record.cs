/*
 * Declares the dosage record: 22 numbered fields with 識別子 fixed at 3. A helper stores a comment
 * object's text into one of the five comment slots.
 */
using RPPMAN.ModelInterfaces;
using System;

namespace RPPMAN.Models.Nsips
{
    public class Nsips用法Record : NsipsRecord
    {
        [Field(1, Length = 1)]
        public int 識別子 => 3;

        [Field(2, Length = 3)]
        public int RP番号 { get; set; }

        [Field(3, Length = 15)]
        public string 用法コード1 { get; set; }

        [Field(4, Length = 80)]
        public string 用法名1 { get; set; }

        [Field(5, Length = 15)]
        public string 用法コード2 { get; set; }

        [Field(6, Length = 80)]
        public string 用法名2 { get; set; }

        [Field(7, Length = 15)]
        public string 用法コード3 { get; set; }

        [Field(8, Length = 80)]
        public string 用法名3 { get; set; }

        [Field(9, Length = 1)]
        public NsipsRP区分 RP区分 { get; set; }

        [Field(10, Length = 1)]
        public Nsips日回区分 日回区分 { get; set; }

        [Field(11, Length = 3)]
        public int 日回数 { get; set; }

        [Field(12, Length = 3)]
        public int 服用回数 { get; set; }

        /// <summary>
        /// Null prints empty; otherwise the date prints as yyyyMMdd.
        /// </summary>
        [Field(13, Length = 8)]
        public DateTime? 服用開始日 { get; set; }

        [Field(14, Length = 3)]
        public int 薬品明細数 { get; set; }

        [Field(15, Length = 1)]
        public Nsips一包化区分 一包化RP区分 { get; set; }

        [Field(16, Length = 1)]
        public bool 粉砕RP区分 { get; set; }

        [Field(17, Length = 120)]
        public string 用法コメント1 { get; set; }

        [Field(18, Length = 120)]
        public string 用法部予備 { get; set; }

        [Field(19, Length = 120)]
        public string 用法コメント2 { get; set; }

        [Field(20, Length = 120)]
        public string 用法コメント3 { get; set; }

        [Field(21, Length = 120)]
        public string 用法コメント4 { get; set; }

        [Field(22, Length = 120)]
        public string 用法コメント5 { get; set; }

        /// <summary>
        /// i from 1 to 5 picks 用法コメント1 to 用法コメント5, and any other i is ignored. Slot 1 is field 17
        /// while slots 2 to 5 are fields 19 to 22, since 用法部予備 sits at 18. A null comment throws
        /// when 文字データ is read, before i is checked.
        /// </summary>
        public void Set用法コメント(int i, Iコメント comment)
        {
            var text = comment.文字データ;
            switch (i)
            {
                case 1: 用法コメント1 = text; break;
                case 2: 用法コメント2 = text; break;
                case 3: 用法コメント3 = text; break;
                case 4: 用法コメント4 = text; break;
                case 5: 用法コメント5 = text; break;
                default: break;
            }
        }
    }
}
