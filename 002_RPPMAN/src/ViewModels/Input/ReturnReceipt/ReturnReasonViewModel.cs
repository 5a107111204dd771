/*
 * Wraps one return-reason row, copying its 返戻事由コード, 返戻理由 and 補足事項 columns into read-only strings
 * from a reader positioned on that row.
 */
using System.Data.OleDb;

namespace RPPMAN.ViewModels.Input.ReturnReceipt
{
    public class ReturnReasonViewModel : IReturnReasonViewModel
    {
        public ReturnReasonViewModel(OleDbDataReader reader)
        {
            返戻事由コード = reader.GetString(reader.GetOrdinal("返戻事由コード"));
            返戻理由 = reader.GetString(reader.GetOrdinal("返戻理由"));
            補足事項 = reader.GetString(reader.GetOrdinal("補足事項"));
        }


        public string 返戻事由コード { get; }
        public string 返戻理由 { get; }
        public string 補足事項 { get; }
    }
}
