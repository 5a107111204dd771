using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 分割指示レコードモデルの具体的実装です.
    /// </summary>
    public class 分割指示Record : I分割指示Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="分割指示Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 分割指示Record(RecordFields fields)
        {
            // Both the count in field 1 and the current split in field 2 must be integers, or the
            // constructor throws. Nothing here checks that the split is within the count.
            this.分割回数 = int.Parse(fields[1]);
            this.分割回 = int.Parse(fields[2]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 分割回数を取得または設定します.
        /// </summary>
        public int 分割回数 { get; private set; }

        /// <summary>
        /// 分割回を取得または設定します.
        /// </summary>
        public int 分割回 { get; private set; }
    }
}
