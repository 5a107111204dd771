/*
 * Adds a nullable integer 先発理由code and a required 先発理由text to RPPSTMHIST, and existing rows' NULL
 * text becomes an empty string. Down drops both.
 */
namespace RPPMAN
{
    class Add先発理由ToRPPSTMHIST : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN 先発理由code integer");
            Execute("ALTER TABLE RPPSTMHIST ADD COLUMN 先発理由text nvarchar(80) NOT NULL DEFAULT ''");
            Execute("UPDATE RPPSTMHIST SET 先発理由text = '' WHERE 先発理由text IS NULL");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN 先発理由text");
            Execute("ALTER TABLE RPPSTMHIST DROP COLUMN 先発理由code");
        }
    }
}
