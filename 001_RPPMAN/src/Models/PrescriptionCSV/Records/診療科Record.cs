/*
 * Reads a clinical-department row from indexes 1 to 3. A blank 種別 falls back to 1, a 診療科コード is
 * optional, and 名 is free text.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 診療科レコードモデルの具体的実装です.
    /// </summary>
    public class 診療科Record : I診療科Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="診療科Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 診療科Record(RecordFields fields)
        {
            // When the type field is blank or non-numeric the value 1 is used instead of throwing.
            // For example, "" becomes (診療科コード種別)1.
            this.種別 = (診療科コード種別)(int.TryParse(fields[1], out int v) ? v : 1);
            // The same variable v is reused here; TryParse overwrites it, so the fallback above
            // does not leak. A blank field gives null.
            this.コード = int.TryParse(fields[2], out v)
                ? (診療科コード?)v
                : (診療科コード?)null;

            // The name is stored verbatim, even when コード is null.
            this.名 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 種別を取得または設定します.
        /// </summary>
        public 診療科コード種別 種別 { get; private set; }

        /// <summary>
        /// コードを取得または設定します.
        /// </summary>
        public 診療科コード? コード { get; private set; }

        /// <summary>
        /// 名を取得または設定します.
        /// </summary>
        public string 名 { get; private set; }
    }
}
