/*
 * Turns field index 1 of a row into a 残薬確認コード held by an immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 残薬確認欄の情報レコードモデルの具象実装です。
    /// </summary>
    public class 残薬確認欄Record : I残薬確認欄Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="残薬確認欄Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 残薬確認欄Record(RecordFields fields)
        {
            // This field is mandatory: int.Parse throws on blank or non-numeric text, and the cast
            // does not validate the resulting value.
            this.残薬確認 = (残薬確認コード)int.Parse(fields[1]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 残薬確認を取得または設定します.
        /// </summary>
        public 残薬確認コード 残薬確認 { get; private set; }
    }
}
