/*
 * Adds a required yesno 先発品印字 flag to PATMAS and sets NULLs in existing rows to no. Down drops the
 * flag.
 */
namespace RPPMAN
{
    class Add先発品印字ToPATMAS : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PATMAS ADD COLUMN 先発品印字 yesno NOT NULL DEFAULT no");
            Execute("UPDATE PATMAS SET 先発品印字 = no WHERE 先発品印字 IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE PATMAS DROP COLUMN 先発品印字");
        }
    }
}
