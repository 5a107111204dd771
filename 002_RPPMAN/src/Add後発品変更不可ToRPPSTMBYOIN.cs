/*
 * Adds a required yesno 後発品変更不可 flag to RPPSTMBYOIN and sets any NULL left in existing rows to no.
 * Down drops it.
 */
namespace RPPMAN
{
    class Add後発品変更不可ToRPPSTMBYOIN : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMBYOIN ADD COLUMN 後発品変更不可 yesno NOT NULL DEFAULT no");
            Execute("UPDATE RPPSTMBYOIN SET 後発品変更不可 = no WHERE 後発品変更不可 IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMBYOIN DROP COLUMN 後発品変更不可");
        }
    }
}
