/*
 * Creates 自己負担限度額, keyed by id with a required 年月 and patcod and an optional 金額. It also creates
 * 他病院負担額, whose 金額 is later replaced by Add患者負担金額To他病院負担額, and Down drops both tables.
 */
namespace RPPMAN
{
    class Create公費上限管理 : OldMigration
    {
        internal override void Up()
        {
			Execute(@"
				CREATE TABLE 自己負担限度額 (
                    id INTEGER PRIMARY KEY,
					年月 DATETIME NOT NULL,
					patcod INTEGER NOT NULL,
                    金額 INTEGER
				)
			");

            Execute(@"
                CREATE TABLE 他病院負担額 (
                    id INTEGER PRIMARY KEY,
                    日付 DATETIME NOT NULL,
                    patcod INTEGER NOT NULL,
                    金額 INTEGER NOT NULL
                )
            ");
        }

        internal override void Down()
        {
            Execute("DROP TABLE 他病院負担額");
            Execute("DROP TABLE 自己負担限度額");
        }
    }
}
