/*
 * Widens PILSUB.knpplus from 10 to 64 characters. Down narrows it back, and values longer than 10
 * may not fit.
 */
namespace RPPMAN
{
    class ChangePILSUBknpplusLength : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PILSUB ALTER COLUMN knpplus varchar(64)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE PILSUB ALTER COLUMN knpplus varchar(10)");
        }
    }
}
