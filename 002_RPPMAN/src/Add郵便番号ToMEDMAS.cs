using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20230401000000
    /// </summary>
    class Add郵便番号ToMEDMAS : RPPMAN.Migration
    {
        internal override string Version => "20230401000000";

        /// <summary>
        /// The 医療機関's postal code, as the prescription CSV gives it. It allows null, so existing
        /// rows need no backfill.
        /// </summary>
        internal override void Up()
        {
            Execute("ALTER TABLE MEDMAS ADD COLUMN 郵便番号 varchar(8)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE MEDMAS DROP COLUMN 郵便番号");
        }
    }
}
