/*
 * Adds a yesno is_ippan flag and an ippanname text column to RPPSTMPHY. Down drops them in the
 * reverse order of creation, losing their values.
 */
namespace RPPMAN
{
    class AddIppanToRPPSTMPHY : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMPHY ADD COLUMN is_ippan yesno");
            Execute("ALTER TABLE RPPSTMPHY ADD COLUMN ippanname nvarchar(255)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMPHY DROP COLUMN ippanname");
            Execute("ALTER TABLE RPPSTMPHY DROP COLUMN is_ippan");
        }
    }
}
