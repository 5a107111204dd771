using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20230126000001
    /// </summary>
    class Add疑義照会結果ToRPPSTMBYOIN : RPPMAN.Migration
    {
        internal override string Version => "20230126000001";

        /// <summary>
        /// The result of the 疑義照会 on the prescription, one line per inquiry; it is sent with the
        /// dispensing result of a 電子処方せん. Null where there was no inquiry.
        /// </summary>
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMBYOIN ADD COLUMN 疑義照会結果 longtext");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMBYOIN DROP COLUMN 疑義照会結果");
        }
    }
}
