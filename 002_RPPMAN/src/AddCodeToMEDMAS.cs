/*
 * Adds three nullable varchar columns to MEDMAS: prefcode, kindcode and orgcode, with widths 2, 1
 * and 7. Down drops the same three, losing any values stored in them.
 */
namespace RPPMAN
{
    class AddCodeToMEDMAS : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE MEDMAS ADD COLUMN prefcode varchar(2)");
            Execute("ALTER TABLE MEDMAS ADD COLUMN kindcode varchar(1)");
            Execute("ALTER TABLE MEDMAS ADD COLUMN orgcode varchar(7)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE MEDMAS DROP COLUMN prefcode");
            Execute("ALTER TABLE MEDMAS DROP COLUMN kindcode");
            Execute("ALTER TABLE MEDMAS DROP COLUMN orgcode");
        }
    }
}
