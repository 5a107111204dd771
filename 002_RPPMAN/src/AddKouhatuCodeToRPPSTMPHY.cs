/*
 * Adds a nullable kouhatu_code text column of up to 10 characters to RPPSTMPHY, and Down drops it.
 */
namespace RPPMAN
{
    class AddKouhatuCodeToRPPSTMPHY : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMPHY ADD COLUMN kouhatu_code nvarchar(10)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMPHY DROP COLUMN kouhatu_code");
        }
    }
}
