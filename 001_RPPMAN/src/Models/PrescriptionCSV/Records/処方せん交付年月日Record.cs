/*
 * Copies the date at field index 1 of a row into an immutable 交付年月日 through the fields' GetDate
 * helper.
 */
using System;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 処方せん交付年月日レコードモデルの具体的実装です.
    /// </summary>
    public class 処方せん交付年月日Record : I処方せん交付年月日Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="処方せん交付年月日Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 処方せん交付年月日Record(RecordFields fields)
        {
            // Parsing rules and behaviour on a blank or bad date belong to GetDate and are not
            // handled in this constructor.
            this.交付年月日 = fields.GetDate(1);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 交付年月日を取得または設定します.
        /// </summary>
        public DateTime 交付年月日 { get; private set; }
    }
}
