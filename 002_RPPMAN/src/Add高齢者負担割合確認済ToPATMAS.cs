/*
 * Adds a required yesno 高齢者負担割合確認済 flag to PATMAS and sets NULLs in existing rows to no. Down
 * drops it.
 */
namespace RPPMAN
{
    class Add高齢者負担割合確認済ToPATMAS : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PATMAS ADD COLUMN 高齢者負担割合確認済 yesno NOT NULL DEFAULT no");
            Execute("UPDATE PATMAS SET 高齢者負担割合確認済 = no WHERE 高齢者負担割合確認済 IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE PATMAS DROP COLUMN 高齢者負担割合確認済");
        }
    }
}
