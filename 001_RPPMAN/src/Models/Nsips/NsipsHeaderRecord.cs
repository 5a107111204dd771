/*
 * Declares the header record's twelve numbered fields. バージョン情報 and 点数表 are read-only constants, so
 * every header prints the same text for them, while the rest are settable. 送信日時 has Length 14, so
 * with no Format it prints as yyyyMMddHHmmss.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.Models.Nsips
{
    public class NsipsHeaderRecord : NsipsRecord
    {
        [Field(1, Length = 9)]
        public string バージョン情報 => "VER010601";

        [Field(2, Length = 14)]
        public DateTime 送信日時 { get; set; }

        [Field(3, Length = 120)]
        public string 備考 { get; set; }

        [Field(4, Length = 256)]
        public string 送信端末識別情報 { get; set; }

        [Field(5, Length = 2)]
        public 都道府県コード 都道府県番号 { get; set; }

        [Field(6, Length = 1)]
        public 点数表コード 点数表 => 点数表コード.調剤;

        [Field(7, Length = 7)]
        public string 薬局コード { get; set; }

        [Field(8, Length = 40)]
        public string 薬局名 { get; set; }

        [Field(9, Length = 7)]
        public string 薬局郵便番号 { get; set; }

        [Field(10, Length = 80)]
        public string 薬局所在地 { get; set; }

        [Field(11, Length = 15)]
        public string 薬局電話番号 { get; set; }

        [Field(12, Length = 21)]
        public string 旧ファイル名 { get; set; }
    }
}
