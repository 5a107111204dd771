/*
 * Reads two mandatory integers from indexes 1 and 2: 患者負担率 and 保険給付率.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 負担（給付）率レコードモデルの具体的実装です.
    /// </summary>
    public class 負担_給付率Record : I負担_給付率Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="負担_給付率Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 負担_給付率Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text. The two rates are not checked against
            // each other, so 3 and 7 are stored as read.
            this.患者負担率 = int.Parse(fields[1]);
            // Same rule: a decimal such as "7.5" makes int.Parse throw.
            this.保険給付率 = int.Parse(fields[2]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 患者負担率を取得または設定します.
        /// </summary>
        public int 患者負担率 { get; private set; }

        /// <summary>
        /// 保険給付率を取得または設定します.
        /// </summary>
        public int 保険給付率 { get; private set; }
    }
}
