/*
 * Saves each RPPSTMINFO row's days in the new seizai_days column, then sets days to 1 where
 * takemode contains 注, 外, 滴 or 材. Down copies seizai_days back for those rows and drops the
 * column.
 */
namespace RPPMAN
{
    class AddSeizaiDaysToRPPSTMINFO : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMINFO ADD COLUMN seizai_days INTEGER");
            // For example, a row whose takemode contains 外 and whose days is 14 ends with
            // seizai_days 14 and days 1.
            Execute("UPDATE RPPSTMINFO SET seizai_days = days");
            Execute(@"UPDATE RPPSTMINFO SET days = 1
                        WHERE takemode like '%注%'
                           OR takemode like '%外%'
                           OR takemode like '%滴%'
                           OR takemode like '%材%'");
        }

        internal override void Down()
        {
            Execute(@"UPDATE RPPSTMINFO SET days = seizai_days
                        WHERE takemode like '%注%'
                           OR takemode like '%外%'
                           OR takemode like '%滴%'
                           OR takemode like '%材%'");
            Execute("ALTER TABLE RPPSTMINFO DROP COLUMN seizai_days");
        }
    }
}
