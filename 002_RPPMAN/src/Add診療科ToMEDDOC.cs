using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20230401000001
    /// </summary>
    class Add診療科ToMEDDOC : RPPMAN.Migration
    {
        internal override string Version => "20230401000001";

        /// <summary>
        /// The doctor's 診療科 (code and name), as the prescription CSV gives it and NSIPS sends it.
        /// These columns allow null, so existing doctors need no backfill.
        /// </summary>
        internal override void Up()
        {
            Execute("ALTER TABLE MEDDOC ADD COLUMN 診療科コード varchar(2)");
            Execute("ALTER TABLE MEDDOC ADD COLUMN 診療科名 varchar(30)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE MEDDOC DROP COLUMN 診療科名");
            Execute("ALTER TABLE MEDDOC DROP COLUMN 診療科コード");
        }
    }
}
