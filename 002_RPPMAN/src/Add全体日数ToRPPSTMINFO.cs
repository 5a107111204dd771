/*
 * Divides each RPPSTMINFO days value by the 分割指示回数 recorded in RPPSTMBYOIN for its paycode, and
 * keeps the undivided value in the new 全体日数 column. Up first reads all paycode and count pairs
 * into a list, and only after the reader is closed runs one parameterized UPDATE per pair on the
 * same m_conn. Down reads the same pairs again, restores days, and only then drops the column.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace RPPMAN
{
    class Add全体日数ToRPPSTMINFO : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMINFO ADD COLUMN 全体日数 INTEGER");
            var infos = CreateEmptyList(new { paycode = 0, 分割指示回数 = 0 });
            using (OleDbCommand getCmd = new OleDbCommand())
            {
                getCmd.Connection = m_conn;
                // The query skips NULL counts, so RPPSTMINFO rows whose paycode has no split count
                // are left unchanged.
                getCmd.CommandText = "SELECT paycode, 分割指示回数 FROM RPPSTMBYOIN WHERE 分割指示回数 IS NOT NULL";
                using (OleDbDataReader reader = getCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        infos.Add(new
                        {
                            paycode = reader.GetInt32(0),
                            分割指示回数 = reader.GetInt32(1),
                        });
                    }
                }
            }
            foreach (var item in infos)
            {
                using (OleDbCommand updateCmd = new OleDbCommand())
                {
                    updateCmd.Connection = m_conn;
                    // OleDb binds ? by position, so the count must be added before paycode, and
                    // the parameter names are not matched. For example, days 28 with count 3
                    // leaves 全体日数 at 28 and days at 28 / 3.
                    updateCmd.CommandText = "UPDATE RPPSTMINFO set 全体日数 = days, days = days / ? WHERE r_paycode = ?";
                    updateCmd.Parameters.AddWithValue("@分割指示回数", item.分割指示回数);
                    updateCmd.Parameters.AddWithValue("@paycode", item.paycode);
                    updateCmd.ExecuteNonQuery();
                }
            }
        }

        internal override void Down()
        {
            // Days are restored from the saved total before the column is dropped, so the integer
            // remainder is kept: 28 stays 28, not 9 times 3.
            var infos = CreateEmptyList(new { paycode = 0, 分割指示回数 = 0 });
            using (OleDbCommand getCmd = new OleDbCommand())
            {
                getCmd.Connection = m_conn;
                getCmd.CommandText = "SELECT paycode, 分割指示回数 FROM RPPSTMBYOIN WHERE 分割指示回数 IS NOT NULL";
                using (OleDbDataReader reader = getCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        infos.Add(new
                        {
                            paycode = reader.GetInt32(0),
                            分割指示回数 = reader.GetInt32(1),
                        });
                    }
                }
            }
            foreach (var item in infos)
            {
                using (OleDbCommand updateCmd = new OleDbCommand())
                {
                    updateCmd.Connection = m_conn;
                    // Rows whose 全体日数 is NULL have days multiplied back instead, so 9 with count 3
                    // becomes 27.
                    updateCmd.CommandText = "UPDATE RPPSTMINFO set days = IIF(全体日数 IS NULL, days * ?, 全体日数) WHERE r_paycode = ?";
                    updateCmd.Parameters.AddWithValue("@分割指示回数", item.分割指示回数);
                    updateCmd.Parameters.AddWithValue("@paycode", item.paycode);
                    updateCmd.ExecuteNonQuery();
                }
            }
            // The column is dropped only after the UPDATEs because they read 全体日数.
            Execute("ALTER TABLE RPPSTMINFO DROP COLUMN 全体日数");
        }

        /// <summary>
        /// The template's value is never used. It only lets the compiler infer T as the anonymous
        /// pair type, so an empty list can be declared before the reader loop.
        /// </summary>
        private List<T> CreateEmptyList<T>(T template)
        {
            return new List<T>();
        }
    }
}
