/*
 * Reads three mandatory integers from indexes 1 to 3: the RP番号, the per-division quantity and the
 * total quantity.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 分割指示調剤数量レコードモデルの具体的実装です.
    /// </summary>
    public class 分割指示調剤数量Record : I分割指示調剤数量Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="分割指示調剤数量Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 分割指示調剤数量Record(RecordFields fields)
        {
            // Each field goes through int.Parse, so a blank, non-numeric or out-of-range value
            // throws and no record is built.
            this.RP番号 = int.Parse(fields[1]);
            // No relation between the per-division quantity and the total is checked here. For
            // example, 3 and 10 are stored exactly as read.
            this.分割回ごと調剤数量 = int.Parse(fields[2]);
            this.総調剤数量 = int.Parse(fields[3]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// 分割回ごと調剤数量を取得または設定します.
        /// </summary>
        public int 分割回ごと調剤数量 { get; private set; }

        /// <summary>
        /// 総調剤数量を取得または設定します.
        /// </summary>
        public int 総調剤数量 { get; private set; }
    }
}
