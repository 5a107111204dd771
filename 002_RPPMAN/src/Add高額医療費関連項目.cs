/*
 * Adds 一部負担金区分 (integer, default 0) and 多数回該当 (yesno, default False) to both PATMAS and
 * RPPSTMHIST, and Down drops them in reverse order. Fix高額医療費関連項目 later sets any NULLs these
 * columns hold to 0 and False.
 */
namespace RPPMAN
{
    class Add高額医療費関連項目 : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PATMAS ADD COLUMN 一部負担金区分 integer NOT NULL DEFAULT 0");
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN 一部負担金区分 integer NOT NULL DEFAULT 0");
            Execute("ALTER TABLE PATMAS ADD COLUMN 多数回該当 yesno NOT NULL DEFAULT False");
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN 多数回該当 yesno NOT NULL DEFAULT False");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN 多数回該当");
            Execute("ALTER TABLE PATMAS DROP COLUMN 多数回該当");
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN 一部負担金区分");
            Execute("ALTER TABLE PATMAS DROP COLUMN 一部負担金区分");
        }
    }
}
