/*
 * Changes KOUMODE.enabled from yesno to a required integer by copying it into temp, recreating
 * enabled with the new type and copying the values back. Down does the same in the other
 * direction.
 */
namespace RPPMAN
{
    class ModifyKOUMODE : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE KOUMODE ADD COLUMN temp yesno NOT NULL");
            // The copy into temp must come before enabled is dropped, or the values are lost. An
            // Access yes is stored as -1, so it arrives in the integer column as -1.
            Execute("UPDATE KOUMODE SET temp = enabled");
            Execute("ALTER TABLE KOUMODE DROP COLUMN enabled");
            Execute("ALTER TABLE KOUMODE ADD COLUMN enabled integer NOT NULL");
            Execute("UPDATE KOUMODE SET enabled = temp");
            Execute("ALTER TABLE KOUMODE DROP COLUMN temp");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE KOUMODE ADD COLUMN temp integer NOT NULL");
            Execute("UPDATE KOUMODE SET temp = enabled");
            Execute("ALTER TABLE KOUMODE DROP COLUMN enabled");
            Execute("ALTER TABLE KOUMODE ADD COLUMN enabled yesno NOT NULL");
            Execute("UPDATE KOUMODE SET enabled = temp");
            Execute("ALTER TABLE KOUMODE DROP COLUMN temp");

        }
    }
}
