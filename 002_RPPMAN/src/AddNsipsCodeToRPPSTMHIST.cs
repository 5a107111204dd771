using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20240601000000
    /// </summary>
    class AddNsipsCodeToRPPSTMHIST : RPPMAN.Migration
    {
        internal override string Version => "20240601000000";

        /// <summary>
        /// The 処方箋番号 a dispensing was sent to NSIPS under ("00", date, five-digit number); empty
        /// until it is sent.
        /// </summary>
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN nsips_code varchar(15) NOT NULL DEFAULT ''");
            Execute("UPDATE RPPSTMHIST SET nsips_code = ? WHERE nsips_code IS NULL", "");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN nsips_code");
        }
    }
}
