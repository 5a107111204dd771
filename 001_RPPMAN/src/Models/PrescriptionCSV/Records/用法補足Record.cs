/*
 * Reads a usage-supplement row from indexes 1 to 6. RP番号 and 連番 are mandatory integers. 区分, 補足方法
 * and 部位 are optional codes that become null when they do not parse. 情報 is free text.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 用法補足レコードモデルの具体的実装です.
    /// </summary>
    public class 用法補足Record : I用法補足Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="用法補足Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 用法補足Record(RecordFields fields)
        {
            // Both identifiers use int.Parse and throw on blank or non-numeric text.
            this.RP番号 = int.Parse(fields[1]);
            this.連番 = int.Parse(fields[2]);
            // An empty field gives null, and "1" gives (用法補足区分コード)1. No check is made that the
            // value is a defined member.
            this.区分 = int.TryParse(fields[3], out int v1)
                ? (用法補足区分コード?)v1
                : (用法補足区分コード?)null;
            // Kept verbatim.
            this.情報 = fields[4];
            // Same optional pattern as 区分: a blank field gives null instead of an exception.
            this.補足方法 = int.TryParse(fields[5], out int v3)
                ? (補足用法コード?)v3
                : (補足用法コード?)null;
            // Same optional pattern again, so a row may leave any or all of 区分, 補足方法 and 部位 empty.
            this.部位 = int.TryParse(fields[6], out int v4)
                ? (部位コード?)v4
                : (部位コード?)null;
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// 連番を取得または設定します.
        /// </summary>
        public int 連番 { get; private set; }

        /// <summary>
        /// 区分を取得または設定します.
        /// </summary>
        public 用法補足区分コード? 区分 { get; private set; }

        /// <summary>
        /// 情報を取得または設定します.
        /// </summary>
        public string 情報 { get; private set; }

        /// <summary>
        /// 補足方法を取得または設定します.
        /// </summary>
        public 補足用法コード? 補足方法 { get; private set; }

        /// <summary>
        /// 部位を取得または設定します.
        /// </summary>
        public 部位コード? 部位 { get; private set; }
    }
}
