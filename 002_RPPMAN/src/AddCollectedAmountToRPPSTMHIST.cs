namespace RPPMAN
{
    class AddCollectedAmountToRPPSTMHIST : OldMigration
    {
        internal override void Up()
        {
            // Existing rows get -1, which tells them apart from a collected amount of 0.
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN collected_amount integer DEFAULT -1");
            // Jet's DEFAULT fills only rows added later, so the rows already there are set here.
            Execute("UPDATE RPPSTMHIST SET collected_amount = @", -1);
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN collected_amount");
        }
    }
}
