/*
 * Reads a return file line by line into a ReceptFileModel, then writes each receipt and its return
 * reasons to the database. LoadFromFile has to run before SaveToDB, which reads the model that
 * LoadFromFile stored. SaveToDB inserts a ReturnReceipt row for each receipt and reads back its
 * ID. It uses that ID as the key for the receipt's ReturnReason rows, all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using RPPMAN.Views.Recept;

namespace RPPMAN.Records
{
    /// <summary>
    /// 返戻ファイル（RECEIPTY*.HEN、RECEIPTY*.SAH）。返戻薬局（HY）、返戻されたレセプト（RE とその下、返戻理由 HR）、
    /// 返戻合計（HG）のレコードを読み、返戻レセプト（ReturnReceipt）と返戻理由（ReturnReason）の表に保存する。
    /// </summary>
    public class ReturnReceiptFile
    {
        private ReceptFileModel m_file = new ReceptFileModel();

        /// <summary>
        /// 返戻されたレセプトの調剤年月（月の1日）。最初のレセプトのもの、レセプトがなければ返戻薬局レコードの請求年月
        /// </summary>
        public DateTime 調剤年月 { get; private set; }

        /// <summary>
        /// 返戻ファイルを読む。レコードの書式は請求ファイルと同じ（Shift_JIS、1行1レコード、項目はカンマ区切り）
        /// </summary>
        public void LoadFromFile(string path)
        {
            // The new model replaces m_file only after the whole file is read, so a failed read
            // keeps the earlier contents.
            var file = new ReceptFileModel();
            // レセプト種別・特記事項・負担区分の項目は、型の変換を登録している間だけ読める
            using (var provider = new CALCCSVTypeDescriptionProvider())
            {
                provider.AddProviders();
                foreach (var line in File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Lines for which Build gives null are skipped.
                    var record = ReceptRecord.Build(line.Trim());
                    if (record != null)
                    {
                        file.Add(record);
                    }
                }
            }
            m_file = file;

            // Takes the first receipt's month, else the pharmacy record's billing month, else
            // MinValue.
            var month = file.レセプトList.Select(レセプト => (DateTime?)レセプト.調剤年月).FirstOrDefault()
                ?? file.返戻薬局?.請求年月
                ?? DateTime.MinValue;
            // MinValue is kept as the no-data marker; any other month gets its day set to 1.
            調剤年月 = month == DateTime.MinValue ? month : new DateTime(month.Year, month.Month, 1);
        }

        /// <summary>
        /// 読んだ返戻レセプトを、返戻理由とともにデータベースに追加する。
        /// 調剤録番号等に記録した患者番号の患者がいれば、その患者の返戻として保存する
        /// </summary>
        public void SaveToDB()
        {
            using (var conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                conn.Open();
                // Every insert runs in this transaction; an exception before Commit leaves nothing
                // committed.
                using (var transaction = conn.BeginTransaction())
                {
                    foreach (Iレセプト共通Model レセプト in m_file.レセプトList)
                    {
                        var id = InsertReturnReceipt(conn, transaction, レセプト);
                        foreach (I返戻理由Model 返戻理由 in レセプト.返戻理由List)
                        {
                            // OleDb binds ? parameters by position, so the AddWithValue order must
                            // match the column list; the names are not used.
                            using (var cmd = new OleDbCommand("INSERT INTO ReturnReason (ReturnReceiptID, 返戻事由コード, 返戻理由, 補足事項) VALUES (?, ?, ?, ?)", conn, transaction))
                            {
                                cmd.Parameters.AddWithValue("@ReturnReceiptID", id);
                                cmd.Parameters.AddWithValue("@返戻事由コード", (返戻理由.返戻事由コード ?? "").Trim());
                                cmd.Parameters.AddWithValue("@返戻理由", 返戻理由.返戻理由 ?? "");
                                cmd.Parameters.AddWithValue("@補足事項", 返戻理由.補足事項 ?? "");
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        private static int InsertReturnReceipt(OleDbConnection conn, OleDbTransaction transaction, Iレセプト共通Model レセプト)
        {
            using (var cmd = new OleDbCommand("INSERT INTO ReturnReceipt (調剤年月, 患者ID, 検索番号, 医療機関都道府県コード, 医療機関点数表コード, 医療機関コード, 医療機関名称, 保険者番号) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", conn, transaction))
            {
                cmd.Parameters.AddWithValue("@調剤年月", new DateTime(レセプト.調剤年月.Year, レセプト.調剤年月.Month, 1));
                // A receipt with no matching patient stores DBNull.
                cmd.Parameters.AddWithValue("@患者ID", (object)Find患者ID(conn, transaction, レセプト.調剤録番号等) ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@検索番号", (レセプト.検索番号 ?? "").Trim());
                cmd.Parameters.AddWithValue("@医療機関都道府県コード", (レセプト.医療機関名称_所在地_コード_都道府県 ?? "").Trim());
                cmd.Parameters.AddWithValue("@医療機関点数表コード", (レセプト.医療機関名称_所在地_コード_点数表 ?? "").Trim());
                cmd.Parameters.AddWithValue("@医療機関コード", (レセプト.医療機関名称_所在地_コード_医療機関コード ?? "").Trim());
                cmd.Parameters.AddWithValue("@医療機関名称", (レセプト.医療機関名称_所在地_名称 ?? "").Trim());
                cmd.Parameters.AddWithValue("@保険者番号", (レセプト.保険者?.保険者番号 ?? "").Trim());
                cmd.ExecuteNonQuery();
            }
            // 追加した行のIDは、この接続のトランザクションで最後に付いたもの
            using (var cmd = new OleDbCommand("SELECT MAX(ID) FROM ReturnReceipt", conn, transaction))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        private static int? Find患者ID(OleDbConnection conn, OleDbTransaction transaction, string 調剤録番号等)
        {
            int patcod;
            // Text that is not a whole number, after trimming, cannot be a patient number.
            if (!int.TryParse((調剤録番号等 ?? "").Trim(), out patcod))
            {
                return null;
            }
            using (var cmd = new OleDbCommand("SELECT COUNT(*) FROM PATMAS WHERE patcod = ?", conn, transaction))
            {
                cmd.Parameters.AddWithValue("@patcod", patcod);
                // The number is returned only when a PATMAS row with that patcod exists.
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0 ? patcod : (int?)null;
            }
        }
    }
}
