/*
 * Reads a drug-supplement row from indexes 1 to 6. RP番号, RP内連番 and 連番 are mandatory integers. 区分
 * and 補足用法 are optional codes that become null when they do not parse. 情報 is free text.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 薬品補足レコードモデルの具体的実装です.
    /// </summary>
    public class 薬品補足Record : I薬品補足Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="薬品補足Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 薬品補足Record(RecordFields fields)
        {
            // These three use int.Parse and throw on blank or non-numeric text, so any one of them
            // can reject the row.
            this.RP番号 = int.Parse(fields[1]);
            this.RP内連番 = int.Parse(fields[2]);
            this.連番 = int.Parse(fields[3]);
            // A blank field gives null instead of throwing, and "1" gives (薬品補足区分コード)1 without
            // checking that the member exists.
            this.区分 = int.TryParse(fields[4], out int v)
                ? (薬品補足区分コード?)v
                : (薬品補足区分コード?)null;
            // Stored as given.
            this.情報 = fields[5];
            // Same optional pattern as 区分. A row carrying only 情報 leaves both codes null.
            this.補足用法 = int.TryParse(fields[6], out int v1)
                ? (補足用法コード?)v1
                : (補足用法コード?)null;
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// RP内連番を取得または設定します.
        /// </summary>
        public int RP内連番 { get; private set; }

        /// <summary>
        /// 連番を取得または設定します.
        /// </summary>
        public int 連番 { get; private set; }

        /// <summary>
        /// 区分を取得または設定します.
        /// </summary>
        public 薬品補足区分コード? 区分 { get; private set; }

        /// <summary>
        /// 情報を取得または設定します.
        /// </summary>
        public string 情報 { get; private set; }

        /// <summary>
        /// 補足用法を取得または設定します.
        /// </summary>
        public 補足用法コード? 補足用法 { get; private set; }
    }
}
