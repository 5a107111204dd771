/*
 * Creates Y_rate, with one required integer rate per knpplus of up to 10 characters, knpplus being
 * the primary key. Down drops the table with its rates.
 */
namespace RPPMAN
{
    class CreateYRate : OldMigration
    {
        internal override void Up()
        {
            Execute(@"
                CREATE TABLE Y_rate (
                    knpplus nvarchar(10) not null,
                    rate integer not null,
                    PRIMARY KEY(knpplus)
                );
            ");
        }

        internal override void Down()
        {
            Execute("DROP TABLE Y_rate");
        }
    }
}
