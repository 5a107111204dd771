/*
 * Turns one joined ReturnReceipt/PATMAS row into a display item. In the constructor it runs a
 * second query on a separate connection to collect every ReturnReason row carrying that receipt's
 * ID. The dispensing month is formatted as a short month string.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace RPPMAN.ViewModels.Input.ReturnReceipt
{
    public class ReturnReceiptViewModel : IReturnReceiptViewModel
    {
        private List<IReturnReasonViewModel> reasons = new List<IReturnReasonViewModel>();

        public ReturnReceiptViewModel(OleDbDataReader reader)
        {
            ID = reader.GetInt32(reader.GetOrdinal("ID"));
            調剤年月 = Util.DateToShortMonthString(reader.GetDateTime(reader.GetOrdinal("調剤年月")));
            検索番号 = reader.GetString(reader.GetOrdinal("検索番号"));
            // patknj comes from the left-joined patient table and may be DBNull; the as cast turns
            // that into a null name instead of throwing.
            氏名 = reader.GetValue(reader.GetOrdinal("patknj")) as string;
            保険者番号等 = reader.GetString(reader.GetOrdinal("保険者番号"));
            string query = @"
                SELECT * FROM ReturnReason
                WHERE ReturnReceiptID = ?
            ";
            using (var connection = new System.Data.OleDb.OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    // The ID is read again from the outer reader, which is still on the same row.
                    command.Parameters.AddWithValue("@ReturnReceiptID", reader.GetInt32(reader.GetOrdinal("ID")));
                    var childReader = command.ExecuteReader();
                    while (childReader.Read())
                    {
                        var item = new ReturnReasonViewModel(childReader);
                        reasons.Add(item);
                    }
                }
            }
        }

        public int ID { get; }
        public string 調剤年月 { get; }
        public string 検索番号 { get; }
        public string 保険者番号等 { get; }
        public string 氏名 { get; }

        public IEnumerable<IReturnReasonViewModel> Reasons { get => reasons; }
    }
}
