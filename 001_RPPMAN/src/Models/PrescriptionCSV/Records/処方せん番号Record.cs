/*
 * Reads a numeric 種別 code from index 1 and the 番号 text from index 2 into an immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 処方せん番号レコードモデルの具体的実装です.
    /// </summary>
    public class 処方せん番号Record : I処方せん番号Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="処方せん番号Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 処方せん番号Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text. The enum cast accepts any integer
            // without a range check.
            this.種別 = (処方せん番号種別コード)int.Parse(fields[1]);
            // The number stays a string, so leading zeros and any non-digit characters are kept as
            // written.
            this.番号 = fields[2];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 種別を取得または設定します.
        /// </summary>
        public 処方せん番号種別コード 種別 { get; private set; }

        /// <summary>
        /// 番号を取得または設定します.
        /// </summary>
        public string 番号 { get; private set; }
    }
}
