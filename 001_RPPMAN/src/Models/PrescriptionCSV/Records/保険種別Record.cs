/*
 * Turns field index 1 of a row into a 保険種別コード value held by an immutable record.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 保険種別レコードモデルの具体的実装です.
    /// </summary>
    public class 保険種別Record : I保険種別Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="保険種別Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 保険種別Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text. The cast accepts any integer, even
            // one that names no member of 保険種別コード.
            this.保険種別 = (保険種別コード)int.Parse(fields[1]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 保険種別を取得または設定します.
        /// </summary>
        public 保険種別コード 保険種別 { get; private set; }
    }
}
