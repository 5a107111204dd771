/*
 * Turns field index 1 of a row into a 男女区分コード held by an immutable record.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 患者性別レコードモデルの具体的実装です.
    /// </summary>
    public class 患者性別Record : I患者性別Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="患者性別Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 患者性別Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text, and the cast accepts any integer as a
            // 男女区分コード.
            this.性別 = (男女区分コード)int.Parse(fields[1]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 性別を取得または設定します.
        /// </summary>
        public 男女区分コード 性別 { get; private set; }
    }
}
