/*
 * Reads RP番号, RP内連番 and four flags from indexes 1 to 6. The two integers are mandatory. Each flag
 * is true only when its field is exactly "1", so the flags never throw.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 負担区分レコードモデルの具体的実装です.
    /// </summary>
    public class 負担区分Record : I負担区分Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="負担区分Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 負担区分Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text, for both identifiers.
            this.RP番号 = int.Parse(fields[1]);
            this.RP内連番 = int.Parse(fields[2]);
            // An ordinal string comparison: "1" gives true, while "0", "", " 1" and "01" all give
            // false.
            this.第一公費負担 = fields[3] == "1";
            this.第二公費負担 = fields[4] == "1";
            this.第三公費負担 = fields[5] == "1";
            // Independent of the three flags above, so any combination of the four, including all
            // false, is kept.
            this.特殊公費負担 = fields[6] == "1";
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// RP内連番を取得または設定します.
        /// </summary>
        public int RP内連番 { get; private set; }

        /// <summary>
        /// 第一公費負担を取得または設定します.
        /// </summary>
        public bool 第一公費負担 { get; private set; }

        /// <summary>
        /// 第二公費負担を取得または設定します.
        /// </summary>
        public bool 第二公費負担 { get; private set; }

        /// <summary>
        /// 第三公費負担を取得または設定します.
        /// </summary>
        public bool 第三公費負担 { get; private set; }

        /// <summary>
        /// 特殊公費負担を取得または設定します.
        /// </summary>
        public bool 特殊公費負担 { get; private set; }
    }
}
