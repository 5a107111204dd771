/*
 * Reads a 連番, an optional 種別 code and free text from indexes 1 to 3 into an immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 備考レコードモデルの具体的実装です.
    /// </summary>
    public class 備考Record : I備考Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="備考Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 備考Record(RecordFields fields)
        {
            // Unlike 種別 below, this field is mandatory, and int.Parse throws if it is blank or
            // non-numeric.
            this.連番 = int.Parse(fields[1]);
            // TryParse makes the type field optional: "" or "x" gives null instead of an
            // exception, while "2" gives (備考種別コード)2 without checking that the value is defined.
            this.種別 = int.TryParse(fields[2], out int v)
                ? (備考種別コード)v
                : (備考種別コード?)null;
            // The text is stored exactly as given, with no trimming or conversion.
            this.備考 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 連番を取得または設定します.
        /// </summary>
        public int 連番 { get; private set; }

        /// <summary>
        /// 種別を取得または設定します.
        /// </summary>
        public 備考種別コード? 種別 { get; private set; }

        /// <summary>
        /// 備考を取得または設定します.
        /// </summary>
        public string 備考 { get; private set; }
    }
}
