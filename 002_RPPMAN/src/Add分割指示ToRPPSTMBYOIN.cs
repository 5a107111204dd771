/*
 * Adds the nullable integer columns 分割指示回数 and 分割回 to RPPSTMBYOIN. Add全体日数ToRPPSTMINFO reads
 * 分割指示回数 when dividing days.
 */
namespace RPPMAN
{
    class Add分割指示ToRPPSTMBYOIN : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMBYOIN ADD COLUMN 分割指示回数 INTEGER");
            Execute("ALTER TABLE RPPSTMBYOIN ADD COLUMN 分割回 INTEGER");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMBYOIN DROP COLUMN 分割回");
            Execute("ALTER TABLE RPPSTMBYOIN DROP COLUMN 分割指示回数");
        }
    }
}
