/*
 * Reads 記号, 番号 and 枝番 as text, plus a mandatory 被保険者_被扶養者コード, from indexes 1 to 4 into an
 * immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 記号番号レコードモデルの具体的実装です.
    /// </summary>
    public class 記号番号Record : I記号番号Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="記号番号Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 記号番号Record(RecordFields fields)
        {
            // 記号 and 番号 stay strings, so leading zeros and non-digit characters are preserved.
            this.記号 = fields[1];
            this.番号 = fields[2];
            // int.Parse throws on blank or non-numeric text, and the cast accepts any integer
            // without a range check.
            this.被保険者_被扶養者 = (被保険者_被扶養者コード)int.Parse(fields[3]);
            // 枝番 is also kept as text, so a value such as "01" keeps its leading zero.
            this.枝番 = fields[4];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 記号を取得または設定します.
        /// </summary>
        public string 記号 { get; private set; }

        /// <summary>
        /// 番号を取得または設定します.
        /// </summary>
        public string 番号 { get; private set; }

        /// <summary>
        /// 被保険者、被扶養者を取得または設定します.
        /// </summary>
        public 被保険者_被扶養者コード 被保険者_被扶養者 { get; private set; }

        /// <summary>
        /// 枝番を取得または設定します.
        /// </summary>
        public string 枝番 { get; private set; }
    }
}
