/*
 * Adds a required text column 時間加算日時 of up to 30 characters to RPPSTMHIST and turns NULLs in
 * existing rows into empty strings. Down drops it.
 */
namespace RPPMAN
{
    class Add時間加算日時ToRPPSTMHIST : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN 時間加算日時 nvarchar(30) NOT NULL DEFAULT ''");
            Execute("UPDATE RPPSTMHIST SET 時間加算日時 = '' WHERE 時間加算日時 IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN 時間加算日時");
        }
    }
}
