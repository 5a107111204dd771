/*
 * Adds a nullable datetime deleted_at column to MEDDOC, and Down drops it together with any stored
 * times.
 */
namespace RPPMAN
{
    class AddDeletedAtToMEDDOC : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE MEDDOC ADD COLUMN deleted_at datetime");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE MEDDOC DROP COLUMN deleted_at");
        }
    }
}
