/*
 * Copies the date at field index 1 of a row into an immutable record through the fields' GetDate
 * helper.
 */
using System;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 使用期限年月日レコードモデルの具体的実装です.
    /// </summary>
    public class 使用期限年月日Record : I使用期限年月日Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="使用期限年月日Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 使用期限年月日Record(RecordFields fields)
        {
            // How the text becomes a DateTime, and what a blank or malformed date does, is decided
            // inside GetDate and not in this constructor.
            this.使用期限年月日 = fields.GetDate(1);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 使用期限年月日を取得または設定します.
        /// </summary>
        public DateTime 使用期限年月日 { get; private set; }
    }
}
