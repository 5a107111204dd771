/*
 * Reads the optional 患者一部負担金区分コード from field index 1 into an immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 患者情報（一部負担）レコードモデルの具体的実装です.
    /// </summary>
    public class 患者一部負担区分Record : I患者一部負担区分Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="患者一部負担区分Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 患者一部負担区分Record(RecordFields fields)
        {
            // A blank or non-numeric field yields null instead of throwing. "3" yields
            // (患者一部負担金区分コード)3 without checking that the value is a defined member.
            this.一部負担金区分 = int.TryParse(fields[1], out int v)
                ? (患者一部負担金区分コード?)v
                : (患者一部負担金区分コード?)null;

        }

        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 一部負担金区分を取得または設定します.
        /// </summary>
        public 患者一部負担金区分コード? 一部負担金区分 { get; private set; }
    }
}
