/*
 * Turns field index 1 of a row into a 職務上の事由コード held by an immutable record.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 職務上の事由レコードモデルの具体的実装です.
    /// </summary>
    public class 職務上の事由Record : I職務上の事由Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="職務上の事由Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 職務上の事由Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text, and the enum cast keeps any integer
            // without a range check.
            this.職務上の事由 = (職務上の事由コード)int.Parse(fields[1]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 職務上の事由を取得または設定します.
        /// </summary>
        public 職務上の事由コード 職務上の事由 { get; private set; }
    }
}
