/*
 * Adds the nullable fields eda, confirm_date and confirm_result to PATMAS, and eda to RPPSTMHIST.
 * Down drops all four, so any values stored in them are lost.
 */
namespace RPPMAN
{
    class Add資格確認関連項目 : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE PATMAS ADD COLUMN eda varchar(2)");
            Execute("ALTER TABLE PATMAS ADD COLUMN confirm_date datetime");
            Execute("ALTER TABLE PATMAS ADD COLUMN confirm_result integer");
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN eda varchar(2)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE PATMAS DROP COLUMN eda");
            Execute("ALTER TABLE PATMAS DROP COLUMN confirm_date");
            Execute("ALTER TABLE PATMAS DROP COLUMN confirm_result");
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN eda");
        }
    }
}
