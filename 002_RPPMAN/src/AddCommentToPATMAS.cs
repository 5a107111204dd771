/*
 * Adds a required longtext Comment column to PATMAS, and the UPDATE gives existing rows left NULL
 * an empty string. Down drops the column.
 */
namespace RPPMAN
{
    class AddCommentToPATMAS : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PATMAS ADD COLUMN Comment longtext NOT NULL DEFAULT ''");
            Execute("UPDATE PATMAS SET Comment = '' WHERE Comment IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE PATMAS DROP COLUMN Comment");
        }
    }
}
