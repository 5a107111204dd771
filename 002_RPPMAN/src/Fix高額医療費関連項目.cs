/*
 * Sets NULLs in 一部負担金区分 and 多数回該当 of PATMAS and RPPSTMHIST to 0 and False, the defaults that
 * Add高額医療費関連項目 declared. Down changes nothing.
 */
namespace RPPMAN
{
    class Fix高額医療費関連項目 : OldMigration
    {
        internal override void Up()
        {
            Execute("UPDATE PATMAS SET 一部負担金区分 = 0 WHERE 一部負担金区分 IS NULL");
            Execute("UPDATE PATMAS SET 多数回該当 = False WHERE 多数回該当 IS NULL");
            Execute("UPDATE RPPSTMHIST SET 一部負担金区分 = 0 WHERE 一部負担金区分 IS NULL");
            Execute("UPDATE RPPSTMHIST SET 多数回該当 = False WHERE 多数回該当 IS NULL");
        }

        internal override void Down()
        {
        }
    }
}
