/*
 * Widens RPPSTMHIST.info from 32 to 64 characters. Down narrows it back to 32, and longer values
 * may not fit.
 */
namespace RPPMAN
{
    class ChangeRPPSTMHISTinfoLength : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMHIST ALTER COLUMN info varchar(64)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST ALTER COLUMN info varchar(32)");
        }
    }
}
