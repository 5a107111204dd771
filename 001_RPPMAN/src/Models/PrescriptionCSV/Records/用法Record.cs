/*
 * Reads a usage row from indexes 1 to 5 into an immutable record. RP番号 and コード種別 are mandatory
 * integers, コード and 名称 are text, and 一日回数 is an optional integer.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 用法レコードモデルの具体的実装です.
    /// </summary>
    public class 用法Record : I用法Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="用法Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 用法Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text.
            this.RP番号 = int.Parse(fields[1]);
            // Mandatory too. The cast accepts any integer as a 用法コード種別コード.
            this.コード種別 = (用法コード種別コード)int.Parse(fields[2]);
            // The code is kept as text, since its format depends on the code type and is not
            // parsed here.
            this.コード = fields[3];
            this.名称 = fields[4];
            // Optional: "3" gives 3, while a blank or non-numeric field gives null instead of
            // throwing.
            this.一日回数 = int.TryParse(fields[5], out int v)
                ? v
                : (int?)null;
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// コード種別を取得または設定します.
        /// </summary>
        public 用法コード種別コード コード種別 { get; private set; }

        /// <summary>
        /// コードを取得または設定します.
        /// </summary>
        public string コード { get; private set; }

        /// <summary>
        /// 名称を取得または設定します.
        /// </summary>
        public string 名称 { get; private set; }

        /// <summary>
        /// 一日回数を取得または設定します.
        /// </summary>
        public int? 一日回数 { get; private set; }
    }
}
