/*
 * Moves 他病院負担額.金額 into a new required 国公費金額 column and adds a nullable 患者負担金額. Down moves the
 * amount back into 金額.
 */
namespace RPPMAN
{
    class Add患者負担金額To他病院負担額 : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE 他病院負担額 ADD COLUMN 国公費金額 INTEGER NOT NULL");
            // Each amount is copied before 金額 is dropped, so the stored values survive, and Down
            // copies in the same order the other way.
            Execute("UPDATE 他病院負担額 SET 国公費金額 = 金額");
            Execute("ALTER TABLE 他病院負担額 DROP COLUMN 金額");
            Execute("ALTER TABLE 他病院負担額 ADD COLUMN 患者負担金額 INTEGER");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE 他病院負担額 DROP COLUMN 患者負担金額");
            Execute("ALTER TABLE 他病院負担額 ADD COLUMN 金額 INTEGER NOT NULL");
            Execute("UPDATE 他病院負担額 SET 金額 = 国公費金額");
            Execute("ALTER TABLE 他病院負担額 DROP COLUMN 国公費金額");
        }
    }
}
